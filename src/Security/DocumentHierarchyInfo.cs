using System;

using System.Runtime.InteropServices;



namespace TalvoDor.PdfStructure.Security
{
    /// <summary>
    /// Managed snapshot of one revision. Every byte-array field is an empty array rather than null
    /// when the native length is zero.
    /// </summary>
    public class DocumentHierarchyInfo
    {
        /// <summary>
        /// DSSの有無
        /// </summary>
        public readonly bool has_DSS;
        /// <summary>
        /// VRIの有無
        /// </summary>
        public readonly bool has_VRI;
        /// <summary>
        /// ドキュメント階層情報の署名の種類
        /// </summary>
        public readonly int has_SIG;
        /// <summary>
        /// ドキュメント階層情報に付加された署名の検証
        /// </summary>
        public readonly bool sig_verified;
        /// <summary>
        /// 文書にページオブジェクトが含まれているか
        /// </summary>
        public readonly bool has_page_obj;
        /// <summary>
        /// 文書にリソースオブジェクトが含まれているか
        /// </summary>
        public readonly bool has_resource_obj;
        /// <summary>
        /// 文書に注釈オブジェクトが含まれているか
        /// </summary>
        public readonly bool has_annotation_obj;
        /// <summary>
        /// 文書の改変 
        /// </summary>
        public readonly bool TamperingElm;
        /// <summary>
        /// 署名と文書とのハッシュ値の一致
        /// </summary>
        public readonly bool hash_is_matched_sign;
        /// <summary>
        /// タイムスタンプと文書とのハッシュ値の一致
        /// </summary>
        public readonly bool hash_is_matched_ts;
        /// <summary>
        ///  署名証明書の有効性
        /// </summary>
        public readonly int SignerCertIsNotRevoked;
        /// <summary>
        /// 署名証明書の現在の有効性
        /// </summary>
        public readonly bool SignerCertIsCurrValid;
        /// <summary>
        /// ドキュメント階層情報最終位置までのデータサイズ
        /// </summary>
        public readonly long DataSize;
        /// <summary>
        /// ドキュメント階層情報の署名部（"/Contents"）を除き、ドキュメント階層情報最終位置までのデータサイズ。署名対象データの長さ。
        /// distance from the beginning of data to the end of document hierarchy excluding document signature(/Contents)
        /// </summary>
        public readonly long SignedDataSize;
        /// <summary>
        /// [0]: 署名文書の先頭から最後に付加された相対更新データのひとつ前までのバイト長
        /// [1]: 署名文書のMの位置[0]から署名対象データの長さ
        /// [2]: 署名文書の文書終了位置[1]から文書終了位置までのバイト長
        /// [3]: 0
        /// </summary>
        public readonly long[] ByteRange;
        /// <summary>
        /// ドキュメント階層情報の最終位置から、ファイルの終端までのバッファ
        /// </summary> 
        public readonly byte[] RangeDifference;
        /// <summary> 
        /// /Sig辞書のobject reference
        /// </summary>
        public readonly string SigObj;
        /// <summary>
        /// /Sig辞書あるいは/Sig属性のT文字列
        /// </summary>
        public readonly string Title;
        /// <summary>
        /// /Sig辞書あるいは/Sig属性のName文字列
        /// </summary>
        public readonly string Name;
        /// <summary>
        /// /Sig辞書あるいは/Sig属性のM文字列。使用しない場合は、NULLを返す。
        /// </summary>
        public readonly string M;
        /// <summary>
        /// /Sig辞書あるいは/Sig属性のFilter文字列。使用しない場合は、NULLを返す。
        /// </summary>
        public readonly string Filter;
        /// <summary>
        /// /Sig辞書あるいは/Sig属性のSubFilter文字列。使用しない場合は、NULLを返す。
        /// </summary>
        public readonly string SubFilter;
        /// <summary>
        /// 署名生成アプリケーションの名前とそのバージョン
        /// </summary>
        public readonly string PropBuild;

        /// <summary>
        /// VRIに含まれる証明書の一致
        /// array of certificates in /VRI dictionary
        /// </summary>
        public readonly byte[][] VRI_Certs;
        /// <summary>
        /// VRIに含まれるCRLの有無
        /// array of CRLs in /VRI dictionary
        /// </summary>
        public readonly byte[][] VRI_CRLs;
        /// <summary>
        /// VRIに含まれるOCSPの有無
        /// array of OCSPs in /VRI dictionary
        /// </summary>
        public readonly byte[][] VRI_OCSPs;
        /// <summary>
        /// CMSに含まれるCRL
        /// array of CRLs in CMS
        /// </summary>
        public readonly byte[][] cms_CRLs;
        /// <summary>
        /// CMSに含まれるOCSP
        /// array of OCSPs in CMS
        /// </summary>
        public readonly byte[][] cms_OCSPs;
        /// <summary>
        /// DSSに含まれるCRL
        /// CRLs in DSS
        /// </summary>
        public readonly byte[][] dss_CRLs;
        /// <summary>
        /// DSSに含まれるOCSP
        /// OCSPs in DSS
        /// </summary>
        public readonly byte[][] dss_OCSPs;
        /// <summary>
        /// 署名時刻の情報源
        /// Information as source of signing time
        /// </summary>
        public readonly SecKindOfSigningTime SigningTime_source;
        /// <summary>
        /// 署名時刻
        /// Singning Time
        /// </summary>
        public readonly System.DateTime SigningTime;
        /// <summary>
        /// 署名のContents
        /// Contents of signing
        /// </summary>
        public readonly byte[] Contents;
        /// <summary>
        /// Object Identifier of a Message Digest Algorithm
        /// </summary>
        public readonly string DigestAlgorithm;
        /// <summary>
        /// DER表現の署名証明書
        /// DER format of signer's certificate
        /// </summary>
        public readonly byte[] SignerCert;
        /// <summary>
        /// DER表現の証明書の一意のシリアル番号
        /// DER format of serial number of certificate
        /// </summary>
        public readonly byte[] SignerCertSn;
        /// <summary>
        /// 署名証明書の被発行者
        /// Subject of signing certificate
        /// </summary>
        public readonly byte[] SignerCertSubj;
        /// <summary>
        /// DER表現の証明書の発行者名
        /// DER format of name of issuer
        /// </summary>
        public readonly byte[] IssuerName;
        /// <summary>
        /// 署名証明書の鍵アルゴリズムを示すオブジェクト識別子
        /// Object Identifier of an digest encryption algorithm
        /// </summary>
        public readonly string SignatureAlgorithmId;
        /// <summary>
        /// 署名証明書が有効である期間の開始日時
        /// Since time of the validity period of signing certificate
        /// </summary>
        public readonly System.DateTime NotBefore;
        /// <summary>
        /// 署名証明書が有効である期間の終了日時
        /// Until time of the validity period of signing certificate
        /// </summary>
        public readonly System.DateTime NotAfter;
        /// <summary>
        /// 認証局の署名の検証
        /// Verification of CA's signing for certificate
        /// </summary>
        public readonly int SignerCert_err;
        /// <summary>
        /// Object Identifier of the TSTInfo's policy
        /// </summary>
        public readonly string TstPolicyId;
        /// <summary>
        /// Object Identifier of the hash algorithm in TSTInfo's messageImprint
        /// </summary>
        public readonly string HashOid;
        /// <summary>
        /// TSTInfo's message in messageImprint
        /// </summary>
        public readonly byte[] HashMessage;
        /// <summary>
        /// Serial number of Timestamping
        /// </summary>
        public readonly byte[] TstSn;
        /// <summary>
        /// TSTInfo's genTime
        /// </summary>
        public readonly string GenTime;
        /// <summary>
        /// TSTInfo's genTime
        /// </summary>
        public readonly System.DateTime GenTm;
        /// <summary>
        /// TSTInfo's Accuracy(sec)
        /// </summary>
        public readonly int AccuracyySec;
        /// <summary>
        /// TSTInfo's Accuracy(milli)
        /// </summary>
        public readonly int AccuracyyMilli;
        /// <summary>
        /// TSTInfo's Accuracy(micro)
        /// </summary>
        public readonly int AccuracyyMicro;
        /// <summary>
        /// TimestampAuthority name after verification
        /// </summary>
        public readonly string TsaName;
        /// <summary>
        /// Error code
        /// </summary>
        public readonly int error_code;

        internal DocumentHierarchyInfo(DocumentHierarchyInfo_i d)
        {
            // Bits are read from the low end in this order: DSS, VRI, two bits for has_SIG,
            // sig_verified, page, resource, annotation, tampering, sign hash, timestamp hash, two
            // bits for SignerCertIsNotRevoked, then SignerCertIsCurrValid. Example: 0x0D gives DSS
            // true, VRI false, has_SIG 3. Each shift must match the width just read.
            UInt32 flag = d.rawFlag;
            this.has_DSS = (flag & 1) == 1;
            flag >>= 1;
            this.has_VRI = (flag & 1) == 1;
            flag >>= 1;
            this.has_SIG = (int)(flag & 3);
            flag >>= 2;
            this.sig_verified = (flag & 1) == 1;
            flag >>= 1;
            this.has_page_obj = (flag & 1) == 1;
            flag >>= 1;
            this.has_resource_obj = (flag & 1) == 1;
            flag >>= 1;
            this.has_annotation_obj = (flag & 1) == 1;
            flag >>= 1;
            this.TamperingElm = (flag & 1) == 1;
            flag >>= 1;
            this.hash_is_matched_sign = (flag & 1) == 1;
            flag >>= 1;
            this.hash_is_matched_ts = (flag & 1) == 1;
            flag >>= 1;
            this.SignerCertIsNotRevoked = (int)(flag & 3);
            flag >>= 2;
            this.SignerCertIsCurrValid = (flag & 1) == 1;
            this.DataSize = d.DataSize;
            this.SignedDataSize = d.SignedDataSize;
            this.ByteRange = d.ByteRange;
            int n;
            // RangeDifferenceLength is pointer-sized. ToInt32 throws on a 64-bit process when the
            // value is outside Int32 range, so the 64-bit branch reads ToInt64 and casts, which
            // keeps the low 32 bits.
            if (IntPtr.Size == 4)
            {
                n = d.RangeDifferenceLength.ToInt32();
            }
            else
            {
                n = (int)d.RangeDifferenceLength.ToInt64();
            }
            // A zero or negative length gives an empty array and reads nothing.
            if (n > 0)
            {
                this.RangeDifference = new byte[n];
                Marshal.Copy(d.RangeDifference, this.RangeDifference, 0, n);
            }
            else
            {
                this.RangeDifference = new byte[0];
            }
            this.SigObj = d.SigObj;
            this.Title = d.Title;
            this.Name = d.Name;
            this.M = d.M;
            this.Filter = d.Filter;
            this.SubFilter = d.SubFilter;
            this.PropBuild = d.PropBuild;
            // The per-entry byte lengths are copied first, one int per entry, from VRI_Cert_size.
            // The count field sets both array sizes; the entries lie one after another in VRI_Certs.
            if (d.VRI_Certs_len > 0)
            {
                int[] size = new int[d.VRI_Certs_len];
                Marshal.Copy(d.VRI_Cert_size, size, 0, (int)d.VRI_Certs_len);
                this.VRI_Certs = new byte[d.VRI_Certs_len][];
                IntPtr dat = d.VRI_Certs;
                for (int i = 0; i < d.VRI_Certs_len; i++)
                {
                    this.VRI_Certs[i] = new byte[size[i]];
                    Marshal.Copy(dat, this.VRI_Certs[i], 0, size[i]);
                    dat += size[i];
                }
            }
            else
            {
                this.VRI_Certs = new byte[0][];
            }
            // Same pattern as VRI_Certs, with lengths from VRI_CRL_size.
            if (d.VRI_CRLs_len > 0)
            {
                int[] size = new int[d.VRI_CRLs_len];
                Marshal.Copy(d.VRI_CRL_size, size, 0, (int)d.VRI_CRLs_len);
                this.VRI_CRLs = new byte[d.VRI_CRLs_len][];
                IntPtr dat = d.VRI_CRLs;
                for (int i = 0; i < d.VRI_CRLs_len; i++)
                {
                    this.VRI_CRLs[i] = new byte[size[i]];
                    Marshal.Copy(dat, this.VRI_CRLs[i], 0, size[i]);
                    dat += size[i];
                }
            }
            else
            {
                this.VRI_CRLs = new byte[0][];
            }
            // Same pattern as VRI_Certs, with lengths from VRI_OCSP_size.
            if (d.VRI_OCSPs_len > 0)
            {
                int[] size = new int[d.VRI_OCSPs_len];
                Marshal.Copy(d.VRI_OCSP_size, size, 0, (int)d.VRI_OCSPs_len);
                this.VRI_OCSPs = new byte[d.VRI_OCSPs_len][];
                IntPtr dat = d.VRI_OCSPs;
                for (int i = 0; i < d.VRI_OCSPs_len; i++)
                {
                    this.VRI_OCSPs[i] = new byte[size[i]];
                    Marshal.Copy(dat, this.VRI_OCSPs[i], 0, size[i]);
                    dat += size[i];
                }
            }
            else
            {
                this.VRI_OCSPs = new byte[0][];
            }
            #region cms_CRLs
            // Native array of EachRevokedData_i records, each with its own data pointer and
            // length. p steps by the marshaled size of one record to reach the next.
            if (d.cms_CRLs_nData > 0)
            {
                this.cms_CRLs = new byte[d.cms_CRLs_nData][];
                IntPtr p = d.cms_CRLs_d;
                for (int i = 0; i < d.cms_CRLs_nData; i++)
                {
                    EachRevokedData_i s = Marshal.PtrToStructure<EachRevokedData_i>(p);
                    this.cms_CRLs[i] = new byte[s.len];
                    Marshal.Copy(s.data, this.cms_CRLs[i], 0, (int)s.len);
                    p += Marshal.SizeOf<EachRevokedData_i>();
                }
            }
            else
            {
                this.cms_CRLs = new byte[0][];
            }
            #endregion
            #region cms_OCSPs
            // Same record layout as cms_CRLs.
            if (d.cms_OCSPs_nData > 0)
            {
                this.cms_OCSPs = new byte[d.cms_OCSPs_nData][];
                IntPtr p = d.cms_OCSPs_d;
                for (int i = 0; i < d.cms_OCSPs_nData; i++)
                {
                    EachRevokedData_i s = Marshal.PtrToStructure<EachRevokedData_i>(p);
                    this.cms_OCSPs[i] = new byte[s.len];
                    Marshal.Copy(s.data, this.cms_OCSPs[i], 0, (int)s.len);
                    p += Marshal.SizeOf<EachRevokedData_i>();
                }
            }
            else
            {
                this.cms_OCSPs = new byte[0][];
            }
            #endregion
            #region dss_CRLs
            // Same record layout as cms_CRLs.
            if (d.dss_CRLs_nData > 0)
            {
                this.dss_CRLs = new byte[d.dss_CRLs_nData][];
                IntPtr p = d.dss_CRLs_d;
                for (int i = 0; i < d.dss_CRLs_nData; i++)
                {
                    EachRevokedData_i s = Marshal.PtrToStructure<EachRevokedData_i>(p);
                    this.dss_CRLs[i] = new byte[s.len];
                    Marshal.Copy(s.data, this.dss_CRLs[i], 0, (int)s.len);
                    p += Marshal.SizeOf<EachRevokedData_i>();
                }
            }
            else
            {
                this.dss_CRLs = new byte[0][];
            }
            #endregion
            #region dss_OCSPs
            // Same record layout as cms_CRLs.
            if (d.dss_OCSPs_nData > 0)
            {
                this.dss_OCSPs = new byte[d.dss_OCSPs_nData][];
                IntPtr p = d.dss_OCSPs_d;
                for (int i = 0; i < d.dss_OCSPs_nData; i++)
                {
                    EachRevokedData_i s = Marshal.PtrToStructure<EachRevokedData_i>(p);
                    this.dss_OCSPs[i] = new byte[s.len];
                    Marshal.Copy(s.data, this.dss_OCSPs[i], 0, (int)s.len);
                    p += Marshal.SizeOf<EachRevokedData_i>();
                }
            }
            else
            {
                this.dss_OCSPs = new byte[0][];
            }
            #endregion
            // Cast without a range check; a value outside 0–2 stays an unnamed enum value.
            this.SigningTime_source = (SecKindOfSigningTime)d.SigningTime_src;
            // FILETIME comes in two 32-bit halves, joined as (High << 32) + Low and read as 100 ns
            // ticks since 1601 UTC, converted to local time. Example: High 1, Low 0 gives
            // 4294967296 ticks, about 429.5 seconds.
            this.SigningTime = DateTime.FromFileTime((((long)d.SigningTime_High) << 32) + d.SigningTime_Low);
            // Lengths are cast to int for Marshal.Copy. The same zero-length rule applies to every
            // buffer below.
            if (d.Contents_len > 0)
            {
                this.Contents = new byte[d.Contents_len];
                Marshal.Copy(d.Contents, this.Contents, 0, (int)d.Contents_len);
            }
            else
            {
                this.Contents = new byte[0];
            }
            this.DigestAlgorithm = d.DigestAlgorithm;
            if (d.SignerCert_len > 0)
            {
                this.SignerCert = new byte[d.SignerCert_len];
                Marshal.Copy(d.SignerCert, this.SignerCert, 0, (int)d.SignerCert_len);
            }
            else
            {
                this.SignerCert = new byte[0];
            }
            if (d.SignerCertSn_len > 0)
            {
                this.SignerCertSn = new byte[d.SignerCertSn_len];
                Marshal.Copy(d.SignerCertSn, this.SignerCertSn, 0, (int)d.SignerCertSn_len);
            }
            else
            {
                this.SignerCertSn = new byte[0];
            }
            if (d.SignerCertSubj_len > 0)
            {
                this.SignerCertSubj = new byte[d.SignerCertSubj_len];
                Marshal.Copy(d.SignerCertSubj, this.SignerCertSubj, 0, (int)d.SignerCertSubj_len);
            }
            else
            {
                this.SignerCertSubj = new byte[0];
            }
            if (d.IssuerName_len > 0)
            {
                this.IssuerName = new byte[d.IssuerName_len];
                Marshal.Copy(d.IssuerName, this.IssuerName, 0, (int)d.IssuerName_len);
            }
            else
            {
                this.IssuerName = new byte[0];
            }
            this.SignatureAlgorithmId = d.SignatureAlgorithmId;
            // Same FILETIME joining as SigningTime.
            this.NotBefore = DateTime.FromFileTime((((long)d.NotBefore_High) << 32) + d.NotBefore_Low);
            this.NotAfter = DateTime.FromFileTime((((long)d.NotAfter_High) << 32) + d.NotAfter_Low);
            this.SignerCert_err = d.SignerCert_err;
            this.TstPolicyId = d.TstPolicyId;
            this.HashOid = d.HashOid;
            if (d.HashMessageLen > 0)
            {
                this.HashMessage = new byte[d.HashMessageLen];
                Marshal.Copy(d.HashMessage, this.HashMessage, 0, (int)d.HashMessageLen);
            }
            else
            {
                this.HashMessage = new byte[0];
            }
            if (d.TstSnLen > 0)
            {
                this.TstSn = new byte[d.TstSnLen];
                Marshal.Copy(d.TstSn, this.TstSn, 0, (int)d.TstSnLen);
            }
            else
            {
                this.TstSn = new byte[0];
            }
            this.GenTime = d.GenTime;
            // A null GenTime gives GenTm = FromFileTime(0), the 1601 epoch in local time, instead
            // of leaving the field at its default.
            if (d.GenTime == null)
            {
                this.GenTm = DateTime.FromFileTime(0);
            }
            else
            {
                // Fields follow the C struct tm rules: year counts from 1900 and month from 0.
                // tm_year 100 and tm_mon 11 give year 2000, month 12. Out-of-range fields throw
                // ArgumentOutOfRangeException.
                this.GenTm = new DateTime(d.GenTm_year + 1900, d.GenTm_mon + 1, d.GenTm_mday, d.GenTm_hour, d.GenTm_min, d.GenTm_sec, DateTimeKind.Local);
            }
            this.AccuracyySec = d.AccuracySec;
            this.AccuracyyMilli = d.AccuracyMilli;
            this.AccuracyyMicro = d.AccuracyMicro;
            this.TsaName = d.TsaName;
            this.error_code = d.error_code;
        }

    }
}
