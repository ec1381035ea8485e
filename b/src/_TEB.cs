/*
 * Opaque 6024-byte native value, marked as holding an unmanaged buffer that may overflow.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 6024)]
[UnsafeValueType]
[NativeCppClass]
internal struct _TEB
{
    private long _data;
}
