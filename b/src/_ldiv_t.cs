/*
 * Opaque 8-byte native value; its private int covers only half of it.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct _ldiv_t
{
    private int _data;
}
