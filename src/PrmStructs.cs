/*
 * Two internal structs whose MarshalAs attributes fix each field's unmanaged width. One is a
 * cross-reference entry with offset, number, generation and a one-byte type. The other is an
 * object handle carrying a type, a 64-bit pointer value and a number.
 */
using System.Runtime.InteropServices;

namespace TalvoDor.PdfStructure
{
    internal struct PrmDocumentXref_s
    {
        [MarshalAs(UnmanagedType.I4)]
        internal int ofs;
        [MarshalAs(UnmanagedType.I4)]
        internal int num;
        [MarshalAs(UnmanagedType.I4)]
        internal int gen;
        [MarshalAs(UnmanagedType.I1)]
        internal char type;
    }

    internal struct PrmObjectHandle_s
    {
        [MarshalAs(UnmanagedType.I4)]
        internal int type;
        [MarshalAs(UnmanagedType.U8)]
        internal ulong ptr;
        [MarshalAs(UnmanagedType.I4)]
        internal int num;
    }
}
