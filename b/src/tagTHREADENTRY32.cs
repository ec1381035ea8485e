/*
 * Opaque 28-byte native value whose private int covers its first four bytes.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
[UnsafeValueType]
internal struct tagTHREADENTRY32
{
    private int _data;
}
