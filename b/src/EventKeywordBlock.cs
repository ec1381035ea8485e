/*
 * Opaque 32-byte native-layout value; nothing beyond its size is exposed.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
internal struct EventKeywordBlock
{
    private long _data;
}
