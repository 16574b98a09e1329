/*
 * Wraps three native exports that take a byte buffer. One converts binary data to a string chosen
 * by a CryptStringFlag, and the other two show a certificate or a CRL. Each public method copies
 * the managed array into memory from AllocHGlobal, calls the export and frees that memory before
 * returning. The native side therefore cannot use the pointer after the call.
 */
using System;
using System.Runtime.InteropServices;

namespace TalvoDor.PdfStructure.Security.Misc
{
    public class Utility
    {
        /// <summary>
        /// The low byte, masked by CRYPT_STRING_ENCODEMASK (0xff), picks one encoding from 0x0 to
        /// 0xd. The higher values are flags to OR onto it.
        /// </summary>
        public enum CryptStringFlag
        {
            CRYPT_STRING_BASE64HEADER = 0x00000000,
            CRYPT_STRING_BASE64 = 0x00000001,
            CRYPT_STRING_BINARY = 0x00000002,
            CRYPT_STRING_BASE64REQUESTHEADER = 0x00000003,
            CRYPT_STRING_HEX = 0x00000004,
            CRYPT_STRING_HEXASCII = 0x00000005,
            CRYPT_STRING_BASE64_ANY = 0x00000006,
            CRYPT_STRING_ANY = 0x00000007,
            CRYPT_STRING_HEX_ANY = 0x00000008,
            CRYPT_STRING_BASE64X509CRLHEADER = 0x00000009,
            CRYPT_STRING_HEXADDR = 0x0000000a,
            CRYPT_STRING_HEXASCIIADDR = 0x0000000b,
            CRYPT_STRING_HEXRAW = 0x0000000c,
            CRYPT_STRING_BASE64URI = 0x0000000d,
            CRYPT_STRING_ENCODEMASK = 0x000000ff,
            CRYPT_STRING_RESERVED100 = 0x00000100,
            CRYPT_STRING_RESERVED200 = 0x00000200,
            CRYPT_STRING_PERCENTESCAPE = 0x08000000,
            CRYPT_STRING_HASHDATA = 0x10000000,
            CRYPT_STRING_STRICT = 0x20000000,
            CRYPT_STRING_NOCRLF = 0x40000000,
            /// <summary>
            /// 0x80000000 exceeds int.MaxValue, so it needs an unchecked cast and is stored as
            /// int.MinValue.
            /// </summary>
            CRYPT_STRING_NOCR = unchecked((int)0x80000000)
        }
        [DllImport("PdfStructure.dll", CharSet = CharSet.Ansi)]
        protected static extern IntPtr SecBinaryToStringA(IntPtr pbBin, UInt32 cbBin, UInt32 dwFlags);

        [DllImport("PdfStructure.dll", CharSet = CharSet.Unicode)]
        protected static extern bool SecViewCertificate(IntPtr pbBin, uint cbBin, IntPtr hwnd, string title);
        [DllImport("PdfStructure.dll", CharSet = CharSet.Unicode)]
        protected static extern bool SecViewCRL(IntPtr pbBin, uint cbBin, IntPtr hwnd, string title);

        /// <summary>
        /// A null array throws on data.Length before anything is allocated.
        /// </summary>
        public static string BinaryToString(byte[] data, CryptStringFlag flag)
        {
            IntPtr p = Marshal.AllocHGlobal(data.Length);
            Marshal.Copy(data, 0, p, data.Length);
            // The cast to UInt32 restores 0x80000000 for CRYPT_STRING_NOCR.
            IntPtr r = SecBinaryToStringA(p, (UInt32)data.Length, (UInt32)flag);
            Marshal.FreeHGlobal(p);
            // Reads a null-terminated ANSI string at r. A zero pointer gives null.
            return Marshal.PtrToStringAnsi(r);
        }

        /*
 *
 * 証明書を参照する
 *
 */
        public static bool ViewCertificate(byte[] data)
        {
            IntPtr p = Marshal.AllocHGlobal(data.Length);
            Marshal.Copy(data, 0, p, data.Length);
            // No owner window (IntPtr.Zero) and a null title are passed. ViewCRL below does the
            // same.
            bool ret = SecViewCertificate(p, (UInt32)data.Length, IntPtr.Zero, null);
            Marshal.FreeHGlobal(p);
            return ret;
        }


        /*
 *
 * CRLを参照する
 *
 */
        public static bool ViewCRL(byte[] data)
        {
            IntPtr p = Marshal.AllocHGlobal(data.Length);
            Marshal.Copy(data, 0, p, data.Length);
            bool ret = SecViewCRL(p, (UInt32)data.Length, IntPtr.Zero, null);
            Marshal.FreeHGlobal(p);
            return ret;
        }



    }
}
