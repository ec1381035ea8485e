/*
 * Opaque 16-byte native-layout value holding one private long, nothing more.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct __crt_locale_pointers
{
    private long _data;
}
