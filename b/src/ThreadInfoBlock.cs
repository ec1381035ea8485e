/*
 * Opaque 6200-byte native value, marked as holding an unmanaged buffer that may overflow.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 6200)]
[UnsafeValueType]
[NativeCppClass]
internal struct ThreadInfoBlock
{
    private long _data;
}
