/*
 * Opaque 80-byte native value, public because the menu callback delegate takes a pointer to it.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 80)]
[NativeCppClass]
[UnsafeValueType]
public struct CPauseMenuInstance
{
    private long _data;
}
