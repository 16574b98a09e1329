/*
 * Mirrors a native record of signature-related values as one marshaled struct: byte ranges and
 * sizes, dictionary strings, buffers given as bare pointers beside separate length fields, signer
 * certificate fields, timestamp fields and a closing error code. Strings cross as ANSI char
 * pointers except TsaName, which is wide, and ByteRange is embedded inline as four 64-bit values.
 * The native side finds each member by its offset, so field order, field types and MarshalAs
 * attributes must stay exactly as declared.
 */
namespace TalvoDor.PdfStructure.Security;

using System;
using System.Runtime.InteropServices;

/// <summary>
/// A C# struct with no StructLayout attribute uses sequential layout, so inserting, removing or
/// reordering any field shifts the offset of every field after it and the native reader sees the
/// wrong data.
/// </summary>
internal struct DocumentHierarchyInfo_i
{
    [MarshalAs(UnmanagedType.U4)]
    internal uint rawFlag;
    [MarshalAs(UnmanagedType.I8)]
    internal long DataSize;
    [MarshalAs(UnmanagedType.I8)]
    internal long SignedDataSize;
    /// <summary>
    /// ByValArray embeds the four values inside the struct rather than storing a pointer to them;
    /// when marshaling toward native code, a managed array with fewer than four elements makes the
    /// marshaler throw ArgumentException.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    internal long[] ByteRange;
    /// <summary>
    /// SysUInt makes this and the other IntPtr fields pointer-sized, 4 bytes in a 32-bit process
    /// and 8 in a 64-bit one, so the offsets of all later fields differ between the two.
    /// </summary>
    [MarshalAs(UnmanagedType.SysUInt)]
    internal IntPtr RangeDifference;
    [MarshalAs(UnmanagedType.SysUInt)]
    internal IntPtr RangeDifferenceLength;
    /// <summary>
    /// LPStr fields are converted between managed strings and null-terminated ANSI bytes, so
    /// characters outside the ANSI code page may not survive the conversion.
    /// </summary>
    [MarshalAs(UnmanagedType.LPStr)]
    internal string SigObj;
    [MarshalAs(UnmanagedType.LPStr)]
    internal string Title;[MarshalAs(UnmanagedType.LPStr)]
    internal string Name;[MarshalAs(UnmanagedType.LPStr)]
    internal string M;
    [MarshalAs(UnmanagedType.LPStr)]
    internal string Filter;
    [MarshalAs(UnmanagedType.LPStr)]
    internal string SubFilter;
    [MarshalAs(UnmanagedType.LPStr)]
    internal string PropBuild;
    [MarshalAs(UnmanagedType.SysUInt)]
    internal IntPtr VRI_Certs;
    [MarshalAs(UnmanagedType.SysUInt)]
    internal IntPtr VRI_CRLs;
    [MarshalAs(UnmanagedType.SysUInt)]
    internal IntPtr VRI_OCSPs;
    [MarshalAs(UnmanagedType.SysUInt)]
    internal IntPtr VRI_Cert_size;
    [MarshalAs(UnmanagedType.SysUInt)]
    internal IntPtr VRI_CRL_size;
    [MarshalAs(UnmanagedType.SysUInt)]
    internal IntPtr VRI_OCSP_size;
    [MarshalAs(UnmanagedType.U4)]
    internal uint Contents_len;
    [MarshalAs(UnmanagedType.U4)]
    internal uint VRI_Certs_len;
    [MarshalAs(UnmanagedType.U4)]
    internal uint VRI_CRLs_len;
    [MarshalAs(UnmanagedType.U4)]
    internal uint VRI_OCSPs_len;
    [MarshalAs(UnmanagedType.U4)]
    internal int cms_CRLs_nData;
    [MarshalAs(UnmanagedType.SysUInt)]
    internal IntPtr cms_CRLs_d;
    [MarshalAs(UnmanagedType.U4)]
    internal int cms_OCSPs_nData;
    [MarshalAs(UnmanagedType.SysUInt)]
    internal IntPtr cms_OCSPs_d;
    [MarshalAs(UnmanagedType.U4)]
    internal int dss_CRLs_nData;
    [MarshalAs(UnmanagedType.SysUInt)]
    internal IntPtr dss_CRLs_d;
    [MarshalAs(UnmanagedType.U4)]
    internal int dss_OCSPs_nData;
    [MarshalAs(UnmanagedType.SysUInt)]
    internal IntPtr dss_OCSPs_d;
    [MarshalAs(UnmanagedType.I4)]
    internal uint SigningTime_src;
    [MarshalAs(UnmanagedType.U4)]
    internal uint SigningTime_Low;
    [MarshalAs(UnmanagedType.U4)]
    internal uint SigningTime_High;
    /// <summary>
    /// Like the other IntPtr fields this holds only an address; reading the memory behind it with
    /// Marshal.Copy needs an explicit count supplied separately.
    /// </summary>
    [MarshalAs(UnmanagedType.SysUInt)]
    internal IntPtr Contents;
    [MarshalAs(UnmanagedType.LPStr)]
    internal string DigestAlgorithm;[MarshalAs(UnmanagedType.SysUInt)]
    internal IntPtr SignerCert;
    [MarshalAs(UnmanagedType.SysUInt)]
    internal IntPtr SignerCertSn;
    [MarshalAs(UnmanagedType.SysUInt)]
    internal IntPtr SignerCertSubj;
    [MarshalAs(UnmanagedType.SysUInt)]
    internal IntPtr IssuerName;
    [MarshalAs(UnmanagedType.U4)]
    internal uint SignerCert_len;
    [MarshalAs(UnmanagedType.U4)]
    internal uint SignerCertSn_len;
    [MarshalAs(UnmanagedType.U4)]
    internal uint SignerCertSubj_len;
    [MarshalAs(UnmanagedType.U4)]
    internal uint IssuerName_len;
    [MarshalAs(UnmanagedType.LPStr)]
    internal string SignatureAlgorithmId;
    [MarshalAs(UnmanagedType.U4)]
    internal uint NotBefore_Low;
    [MarshalAs(UnmanagedType.U4)]
    internal uint NotBefore_High;
    [MarshalAs(UnmanagedType.U4)]
    internal uint NotAfter_Low;
    [MarshalAs(UnmanagedType.U4)]
    internal uint NotAfter_High;
    [MarshalAs(UnmanagedType.I4)]
    internal int SignerCert_err;
    [MarshalAs(UnmanagedType.LPStr)]
    internal string TstPolicyId;[MarshalAs(UnmanagedType.LPStr)]
    internal string HashOid;[MarshalAs(UnmanagedType.SysUInt)]
    internal nint HashMessage;[MarshalAs(UnmanagedType.U4)]
    internal uint HashMessageLen;
    
    [MarshalAs(UnmanagedType.SysUInt)]
    internal IntPtr TstSn;[MarshalAs(UnmanagedType.U4)]
    internal uint TstSnLen;
    
    [MarshalAs(UnmanagedType.LPStr)]
    internal string GenTime;
    
    /// <summary>
    /// GenTm_sec through GenTm_isdst are nine 32-bit ints in the same order as the members of C's
    /// struct tm.
    /// </summary>
    [MarshalAs(UnmanagedType.I4)]
    internal int GenTm_sec;
    [MarshalAs(UnmanagedType.I4)]
    internal int GenTm_min;
    [MarshalAs(UnmanagedType.I4)]
    internal int GenTm_hour;
    [MarshalAs(UnmanagedType.I4)]
    internal int GenTm_mday;
    [MarshalAs(UnmanagedType.I4)]
    internal int GenTm_mon;
    [MarshalAs(UnmanagedType.I4)]
    internal int GenTm_year;
    [MarshalAs(UnmanagedType.I4)]
    internal int GenTm_wday;
    [MarshalAs(UnmanagedType.I4)]
    internal int GenTm_yday;
    [MarshalAs(UnmanagedType.I4)]
    internal int GenTm_isdst;
    [MarshalAs(UnmanagedType.I4)]
    internal int AccuracySec;
    [MarshalAs(UnmanagedType.I4)]
    internal int AccuracyMilli;
    [MarshalAs(UnmanagedType.I4)]
    internal int AccuracyMicro;
    /// <summary>
    /// TsaName is the only field marshaled as LPWStr, a null-terminated UTF-16 string, unlike the
    /// ANSI strings above.
    /// </summary>
    [MarshalAs(UnmanagedType.LPWStr)]
    internal string TsaName;
    [MarshalAs(UnmanagedType.I4)]
    internal int error_code;
};
