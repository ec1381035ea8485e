/*
 * Opaque 32-byte native-layout value with one private long and no members.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
internal struct CPauseMenuItem
{
    private long _data;
}
