/*
 * Opaque 16-byte native value whose private int covers its first four bytes.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
[UnsafeValueType]
internal struct tagRECT
{
    private int _data;
}
