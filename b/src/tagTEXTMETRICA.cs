/*
 * Opaque 56-byte native value; one private int is its only declared field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 56)]
[NativeCppClass]
[UnsafeValueType]
internal struct tagTEXTMETRICA
{
    private int _data;
}
