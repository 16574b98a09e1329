/*
 * Pairs a native pointer with an unsigned 32-bit length for interop marshaling.
 */
namespace TalvoDor.PdfStructure.Security;

using System;
using System.Runtime.InteropServices;


internal struct EachRevokedData_i
{
    [MarshalAs(UnmanagedType.SysUInt)]
    internal IntPtr data;
    [MarshalAs(UnmanagedType.U4)]
    internal uint len;
}
