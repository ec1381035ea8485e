/*
 * Opaque 16-byte native value, marked as holding a possibly overflowing unmanaged buffer.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 16)]
[UnsafeValueType]
[NativeCppClass]
internal struct _lldiv_t
{
    private long _data;
}
