/*
 * Opaque 32-byte native-layout value; its one private long covers only eight bytes.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
internal struct BytePattern
{
    private long _data;
}
