/*
 * Covers SecurityInterface and the Security.Misc utilities: counting a file's revisions, the
 * licence and index checks of GetHierarchyInformation, decoding a native revision record into
 * DocumentHierarchyInfo, refusal of signing without a licence, BinaryToString's formats and the
 * certificate and CRL viewers. The decoding test lays a DocumentHierarchyInfo_i out in unmanaged
 * memory so that its pointers to byte blocks and size tables are followed as for a record from the
 * engine, and frees each block in a finally. Closing the document, or calling SignCloseInterface,
 * leaves the interface answering MLP_FILE_NOT_OPENED.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using TalvoDor.PdfStructure.Security;
using TalvoDor.PdfStructure.Security.Misc;
using Xunit;
using Flag = TalvoDor.PdfStructure.Security.Misc.Utility.CryptStringFlag;

namespace TalvoDor.PdfStructure.Tests
{
    /// <summary>Signature revisions, signing and the security utilities.</summary>
    public class SecurityInterfaceTests
    {
        [Fact]
        public void CountsTheRevisionsOfTheFile()
        {
            using var structure = new Structure();
            structure.OpenFile(TestData.Path("sample.pdf"));
            using (var sec = structure.OpenSecurityInterface())
                Assert.Equal(2, sec.DocumentHierarchyCount);
            structure.CloseFile();
            structure.OpenFile(TestData.Path("plain.pdf"));
            using (var sec = structure.OpenSecurityInterface())
                Assert.Equal(1, sec.DocumentHierarchyCount);
        }

        [Fact]
        public void HierarchyInformationNeedsALicenceAndAValidIndex()
        {
            using var structure = new Structure("some licence key");
            structure.OpenFile(TestData.Path("sample.pdf"));
            using var sec = structure.OpenSecurityInterface();
            // The licence check throws a plain Exception carrying this message.
            Assert.Equal("ライセンスが必要です", Assert.Throws<Exception>(() => sec.GetHierarchyInformation(0)).Message);
            Assert.Throws<Exception>(() => sec.GetHierarchyInformation());
            // Out-of-range indexes throw ArgumentException, not the licence exception, so the
            // index is expected to be checked first; the sample has revisions 0 and 1.
            Assert.Throws<ArgumentException>(() => sec.GetHierarchyInformation(5));
            Assert.Throws<ArgumentException>(() => sec.GetHierarchyInformation(-1));
            // An interface made without a native handle has no document to read.
            using var none = new SecurityInterface();
            Assert.Throws<DocumentHasNoDataException>(() => none.GetHierarchyInformation());
            // Closing the document closes the interface.
            structure.CloseFile();
            // The count property returns error codes as its value.
            Assert.Equal((int)error.MLP_FILE_NOT_OPENED, sec.DocumentHierarchyCount);
        }

        /// <summary>The decoding behind the licence check, from a record laid out in native memory.</summary>
        [Fact]
        public void DecodesARevisionRecord()
        {
            // Sixteen bytes serve as certificate, CRL and OCSP data, sizes holds two ints and crls
            // two revoked-data records.
            IntPtr bytes = Marshal.AllocHGlobal(16), sizes = Marshal.AllocHGlobal(8);
            IntPtr crls = Marshal.AllocHGlobal(2 * Marshal.SizeOf<EachRevokedData_i>());
            try
            {
                Marshal.Copy(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 }, 0, bytes, 16);
                // Sizes 3 and 5 cut the block into consecutive pieces, bytes 1 to 3 and 4 to 8.
                Marshal.Copy(new[] { 3, 5 }, 0, sizes, 2);
                // Each CRL record has its own pointer and length, here bytes 9 to 10 and 13 to 16
                // of the same block.
                Marshal.StructureToPtr(new EachRevokedData_i { data = bytes + 8, len = 2 }, crls, false);
                Marshal.StructureToPtr(new EachRevokedData_i { data = bytes + 12, len = 4 }, crls + Marshal.SizeOf<EachRevokedData_i>(), false);
                var signed = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc);
                // The FILETIME is stored as high and low 32-bit halves.
                long ft = signed.ToFileTimeUtc();
                // rawFlag 0x0D is binary 1101, and the expected values read has_DSS from bit 0,
                // has_VRI from bit 1 and has_SIG as the two-bit value 3 from bits 2 and 3; the
                // GenTm fields count the year from 1900 and the month from 0, as a C tm does.
                var d = new DocumentHierarchyInfo_i
                {
                    rawFlag = 0x0D, ByteRange = new long[] { 0, 10, 20, 30 }, Title = "Revision", TsaName = "TSA",
                    VRI_Certs = bytes, VRI_Cert_size = sizes, VRI_Certs_len = 2,
                    VRI_CRLs = bytes, VRI_CRL_size = sizes, VRI_CRLs_len = 2,
                    cms_CRLs_nData = 2, cms_CRLs_d = crls,
                    SigningTime_High = (uint)(ft >> 32), SigningTime_Low = (uint)ft,
                    GenTime = "20240506070809Z", GenTm_year = 124, GenTm_mon = 4, GenTm_mday = 6, GenTm_hour = 7, GenTm_min = 8, GenTm_sec = 9,
                };
                var info = Read(d);
                Assert.Equal((true, false, 3, false, false), (info.has_DSS, info.has_VRI, info.has_SIG, info.sig_verified, info.SignerCertIsCurrValid));
                Assert.Equal(new long[] { 0, 10, 20, 30 }, info.ByteRange);
                Assert.Equal(("Revision", "TSA"), (info.Title, info.TsaName));
                Assert.Equal(new[] { new byte[] { 1, 2, 3 }, new byte[] { 4, 5, 6, 7, 8 } }, info.VRI_Certs);
                Assert.Equal(new[] { new byte[] { 9, 10 }, new byte[] { 13, 14, 15, 16 } }, info.cms_CRLs);
                Assert.Equal(info.VRI_Certs, info.VRI_CRLs);
                // With no OCSP count set, the list is empty rather than null.
                Assert.Empty(info.VRI_OCSPs);
                Assert.Empty(info.RangeDifference);
                // SigningTime comes back as local time, so it is compared after conversion to UTC.
                Assert.Equal(signed, info.SigningTime.ToUniversalTime());
                Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), info.GenTm);

                // Each field of the flags is read with its own width.
                d.rawFlag = 0x2A50;
                d.VRI_OCSPs = bytes; d.VRI_OCSP_size = sizes; d.VRI_OCSPs_len = 2;
                info = Read(d);
                Assert.Equal(new[] { new byte[] { 1, 2, 3 }, new byte[] { 4, 5, 6, 7, 8 } }, info.VRI_OCSPs);
                // 0x2A50 sets bits 4, 6, 9, 11 and 13, giving sig_verified, has_resource_obj,
                // hash_is_matched_sign, the two-bit SignerCertIsNotRevoked as 1 and
                // SignerCertIsCurrValid, and leaving the rest false or 0.
                Assert.Equal((false, false, 0, true, false, true, false, false, true, false, 1, true),
                    (info.has_DSS, info.has_VRI, info.has_SIG, info.sig_verified, info.has_page_obj, info.has_resource_obj,
                     info.has_annotation_obj, info.TamperingElm, info.hash_is_matched_sign, info.hash_is_matched_ts,
                     info.SignerCertIsNotRevoked, info.SignerCertIsCurrValid));
            }
            finally
            {
                Marshal.FreeHGlobal(bytes);
                Marshal.FreeHGlobal(sizes);
                Marshal.FreeHGlobal(crls);
            }
        }

        // As GetHierarchyInformation does: the record in native memory, read back, then decoded.
        static DocumentHierarchyInfo Read(DocumentHierarchyInfo_i d)
        {
            // The block is sized for the sequential native layout so StructureToPtr can write
            // strings and arrays into it.
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf<DocumentHierarchyInfo_i>());
            try
            {
                Marshal.StructureToPtr(d, p, false);
                // Reading the record back, instead of passing d as it is, runs the
                // native-to-managed marshaling the decoder sees.
                var info = new DocumentHierarchyInfo(Marshal.PtrToStructure<DocumentHierarchyInfo_i>(p));
                // DestroyStructure frees what StructureToPtr allocated for marshaled fields; the
                // IntPtr members are left alone, and their blocks are freed by the caller.
                Marshal.DestroyStructure<DocumentHierarchyInfo_i>(p);
                return info;
            }
            finally { Marshal.FreeHGlobal(p); }
        }

        [Fact]
        public void SigningIsRefusedWithoutALicence()
        {
            string output = TestData.TempFile();
            using var structure = new Structure("some licence key");
            structure.OpenFile(TestData.Path("sample.pdf"));
            using var sec = structure.OpenSecurityInterface();
            Assert.Equal(-4, sec.SetTimestampAuthority("http://tsa.example/"));
            Assert.Equal(-4, sec.SetSignerCertificateSubject("CN=TalvoDor Test"));
            Assert.Equal(-4, sec.SetSignerCertificate("CN=TalvoDor Test", "O=TalvoDor"));
            Assert.Equal(-4, sec.SetOutputFileName(output));
            Assert.Equal(-4, sec.SignCloseInterface(output));
            // Without a valid licence every setter and the signing call return -4, and no output
            // file is created.
            Assert.False(File.Exists(output));
            // SignCloseInterface() closes the interface.
            sec.SignCloseInterface();
            Assert.Equal((int)error.MLP_FILE_NOT_OPENED, sec.DocumentHierarchyCount);
        }

        [Fact]
        public void BinaryToStringEncodesTheBytes()
        {
            byte[] data = Encoding.ASCII.GetBytes("TalvoDor");
            // BASE64HEADER wraps the Base64 text in certificate header and footer lines, each
            // ended by CRLF.
            Assert.Equal("-----BEGIN CERTIFICATE-----\r\nVGFsdm9Eb3I=\r\n-----END CERTIFICATE-----\r\n",
                Utility.BinaryToString(data, Flag.CRYPT_STRING_BASE64HEADER));
            // HEX writes each byte as two lowercase digits and a space, and ends the line with
            // CRLF.
            Assert.Equal("54 61 6c 76 6f 44 6f 72 \r\n", Utility.BinaryToString(data, Flag.CRYPT_STRING_HEX));
        }

        [Fact]
        public void BinaryToStringBreaksLinesAsTheFlagsSay()
        {
            // 49 bytes: 48 zeros, then 0xff.
            var data = new byte[49];
            data[48] = 0xff;
            // 48 bytes encode to exactly 64 Base64 characters, one full line, so the last byte
            // starts a second, padded line.
            string base64 = new string('A', 64) + "\r\n/w==\r\n";
            Assert.Equal(base64, Utility.BinaryToString(data, Flag.CRYPT_STRING_BASE64));
            // NOCR drops only the carriage returns; NOCRLF drops both, even around the CRL header
            // and footer.
            Assert.Equal(base64.Replace("\r", ""), Utility.BinaryToString(data, Flag.CRYPT_STRING_BASE64 | Flag.CRYPT_STRING_NOCR));
            Assert.Equal("-----BEGIN X509 CRL-----" + base64.Replace("\r\n", "") + "-----END X509 CRL-----",
                Utility.BinaryToString(data, Flag.CRYPT_STRING_BASE64X509CRLHEADER | Flag.CRYPT_STRING_NOCRLF));
            string hex = Utility.BinaryToString(data, Flag.CRYPT_STRING_HEX);
            // Sixteen bytes per line gives four lines (16, 16, 16 and 1), and the trailing CRLF
            // makes the split yield five parts.
            Assert.Equal(5, hex.Split("\r\n").Length);
            Assert.EndsWith("\r\nff \r\n", hex);
            // HEXRAW has no spaces or breaks, so 48 zeros give 96 digits.
            Assert.Equal(new string('0', 96) + "ff", Utility.BinaryToString(data, Flag.CRYPT_STRING_HEXRAW));
            // BINARY is read up to the first zero byte.
            Assert.Equal("", Utility.BinaryToString(data, Flag.CRYPT_STRING_BINARY));
            // A full line is 16 bytes in hex, two spaces, then 16 dots for the unprintable zeros.
            string zeros = string.Concat(System.Linq.Enumerable.Repeat("00 ", 16)) + "  " + new string('.', 16) + "\r\n";
            // The last line's 47 spaces pad the 15 absent bytes at three columns each plus the
            // two-space gap, so its ASCII column lines up with the others.
            Assert.Equal("0000    " + zeros + "0010    " + zeros + "0020    " + zeros + "0030    ff " + new string(' ', 47) + ".\r\n",
                Utility.BinaryToString(data, Flag.CRYPT_STRING_HEXASCIIADDR));
        }

        [Fact]
        public void ViewsCertificatesAndCrls()
        {
            byte[] cert = File.ReadAllBytes(TestData.Path("cert.der"));
            byte[] crl = File.ReadAllBytes(TestData.Path("crl.der"));
            Assert.True(Utility.ViewCertificate(cert));
            Assert.True(Utility.ViewCRL(crl));
            // Each viewer rejects the other kind of data.
            Assert.False(Utility.ViewCertificate(crl));
            Assert.False(Utility.ViewCRL(cert));
            // Dropping the last byte truncates the certificate, and the viewer rejects it.
            Assert.False(Utility.ViewCertificate(cert[..^1]));
        }
    }
}
