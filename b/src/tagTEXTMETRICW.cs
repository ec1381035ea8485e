/*
 * Opaque 60-byte native value; one private int is its only declared field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 60)]
[NativeCppClass]
[UnsafeValueType]
internal struct tagTEXTMETRICW
{
    private int _data;
}
