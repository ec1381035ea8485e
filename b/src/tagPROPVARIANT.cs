/*
 * Opaque 24-byte native value with three nested unions of one shape: a 24-byte explicit union, a
 * 24-byte sequential Layout and a 16-byte Payload union. No member here reads or writes these
 * bytes.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct tagPROPVARIANT
{
    private long _data;

    /// <summary>
    /// Explicit layout with one long at offset 0; its 24 bytes equal the outer struct's size.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct Union0
    {
        [FieldOffset(0)]
        private long _data;

        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct Layout
        {
            private long _data;

            /// <summary>
            /// Payload is 16 bytes, eight fewer than the Layout type that encloses it.
            /// </summary>
            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct Payload
            {
                [FieldOffset(0)]
                private long _data;
            }
        }
    }

    /// <summary>
    /// Same nesting and sizes as Union0.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct Union1
    {
        [FieldOffset(0)]
        private long _data;

        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct Layout
        {
            private long _data;

            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct Payload
            {
                [FieldOffset(0)]
                private long _data;
            }
        }
    }

    /// <summary>
    /// Same shape again; only the order of its attributes differs.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct Union2
    {
        [FieldOffset(0)]
        private long _data;

        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [NativeCppClass]
        internal struct Layout
        {
            private long _data;

            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            internal struct Payload
            {
                [FieldOffset(0)]
                private long _data;
            }
        }
    }
}
