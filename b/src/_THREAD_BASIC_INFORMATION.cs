/*
 * Opaque 48-byte native-layout value; only eight bytes are a declared field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
internal struct _THREAD_BASIC_INFORMATION
{
    private long _data;
}
