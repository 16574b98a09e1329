/*
 * Owns a native handle and forwards calls on it to PdfStructure.dll. It reads the count and
 * details of a document's hierarchy entries, sets the timestamp authority, signer certificate and
 * output file, and closes the handle. Only the internal constructor supplies a handle; the public
 * one leaves it as IntPtr.Zero. Dispose, the finalizer, CloseInterface and both SignCloseInterface
 * overloads all set _disposed. After any of them, later Dispose or finalizer calls do nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace TalvoDor.PdfStructure.Security
{
    public class SecurityInterface : IDisposable
    {
        /// <summary>
        /// Set only by the internal constructor and reset to IntPtr.Zero by Dispose. The close
        /// methods leave it unchanged.
        /// </summary>
        private IntPtr handle;

        [DllImport("PdfStructure.dll")]
        protected static extern void SecSignCloseInterface(IntPtr h);

        [DllImport("PdfStructure.dll")]
        protected static extern void SecCloseInterface(IntPtr h);

        [DllImport("PdfStructure.dll")]
        protected static extern int SecGetLastError();

        [DllImport("PdfStructure.dll")]
        protected static extern int SecDocumentHierarchyCount(IntPtr h);

        [DllImport("PdfStructure.dll")]
        protected static extern IntPtr SecGetHierarchyInformation(IntPtr h, int index);

        [DllImport("PdfStructure.dll", CharSet = CharSet.Unicode)]
        protected static extern int SecSetTimestampAuthorityW(IntPtr h, string timestampAuthorityUrl, string userName, string userPassWord);

        [DllImport("PdfStructure.dll", CharSet = CharSet.Unicode)]
        protected static extern int SecSetSignerCertificateSubjectW(IntPtr h, string certSubject, IntPtr errMsgPtr);

        [DllImport("PdfStructure.dll", CharSet = CharSet.Unicode)]
        protected static extern int SecSetSignerCertificateCs(IntPtr h, string[] subjs, int length);

        [DllImport("PdfStructure.dll", CharSet = CharSet.Unicode)]
        protected static extern int SecSetOutputFileNameW(IntPtr h, string file_name);

        #region IDisposable の実装
        private bool _disposed;
        /// <summary>
        /// disposing is ignored, so a call from the finalizer (false) and a call from Dispose()
        /// (true) both close the native handle.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // 終了処理
            if (this._disposed)
                return;
            // The _disposed guard closes the handle at most once, whether Dispose runs again or
            // the finalizer runs after it or after CloseInterface or SignCloseInterface.
            SecCloseInterface(handle);
            this.handle = IntPtr.Zero;
            this._disposed = true;
        }
        #endregion

        #region IDisponsable のラッパー
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion IDisponsable のラッパー

        #region コンストラクタ
        internal SecurityInterface(IntPtr h)
        {
            handle = h;
            this._disposed = false;
        }
        public SecurityInterface()
        {
            this._disposed = false;
        }
        #endregion

        #region デストラクタ
        /// <summary>
        /// Runs only if Dispose() was not called, because Dispose() suppresses finalization.
        /// </summary>
        ~SecurityInterface()
        {
            Dispose(false);
        }
        #endregion

        #region 公開メソッド

        /// <summary>
        /// SecurityInterfaceを閉じます
        /// </summary>
        public void CloseInterface()
        {
            // Marks the object disposed so Dispose and the finalizer will not call
            // SecCloseInterface again.
            SecCloseInterface(handle);
            this._disposed = true;
        }

        /// <summary>
        /// Uses the signing close export instead of SecCloseInterface. Setting the flag stops
        /// Dispose from also calling SecCloseInterface.
        /// </summary>
        public void SignCloseInterface()
        {
            SecSignCloseInterface(handle);
            this._disposed = true;
        }

        /// <summary>
        /// Returns the nonzero code from setting the output name without closing, so the object
        /// stays open and Dispose still closes it. It returns 0 only after the signing close.
        /// </summary>
        public int SignCloseInterface(string fileName)
        {
            int ret = SecSetOutputFileNameW(this.handle, fileName);
            if (ret != 0)
            {
                return ret;
            }
            SecSignCloseInterface(this.handle);
            this._disposed = true;
            return 0;
        }

        /// <summary>
        /// 文書階層情報の件数を取得します
        /// </summary>
        public int DocumentHierarchyCount
        {
            get
            {
                // Each read calls the native side again. The count is not cached.
                return SecDocumentHierarchyCount(handle);
            }
        }

        /// <summary>
        /// 文書階層情報を1件取得します
        /// </summary>
        /// <param name="index">
        /// 情報を取得したい文書階層情報のインデックス
        /// 1件めのインデックスは、ゼロを指定する。
        /// </param>
        /// <returns>文書階層情報</returns>
        public DocumentHierarchyInfo GetHierarchyInformation(int index)
        {
            // A zero result is split by SecGetLastError. -4 throws a plain Exception and any other
            // code throws ArgumentException, so a catch for ArgumentException misses the -4 case.
            IntPtr p = SecGetHierarchyInformation(handle, index);
            if (p == IntPtr.Zero)
            {
                if (SecGetLastError() == -4)
                    throw new Exception("ライセンスが必要です");
                else
                    throw new ArgumentException("インデックスが不正です");
            }
            // DocumentHierarchyInfo unpacks the flag bits and copies every buffer into managed
            // arrays.
            return new DocumentHierarchyInfo(Marshal.PtrToStructure<DocumentHierarchyInfo_i>(p));
        }

        /// <summary>
        /// 文書階層情報を全件取得します
        /// </summary>
        /// <returns>文書階層情報の配列</returns>
        public DocumentHierarchyInfo[] GetHierarchyInformation()
        {
            // The count is read once. A count below 1 throws, so this method never returns an
            // empty array.
            int n = DocumentHierarchyCount;
            if (n < 1)
                throw new DocumentHasNoDataException("文書にデータがありません");

            DocumentHierarchyInfo[] r = new DocumentHierarchyInfo[n];
            for (int i = 0; i < n; i++)
            {
                // Any exception from the single-entry overload stops the loop and discards the
                // entries already read.
                r[i] = GetHierarchyInformation(i);
            }
            return r;
        }

        public int SetTimestampAuthority(string uri)
        {
            // Passes null for user name and password. The native return code is returned.
            return SecSetTimestampAuthorityW(handle, uri, null, null);
        }
        public string TimestampAuthority
        {
            set
            {
                // The setter discards the native return code. Use SetTimestampAuthority to see it.
                SecSetTimestampAuthorityW(handle, value, null, null);
            }
        }

        public int SetSignerCertificateSubject(string subject)
        {
            // No buffer is given for an error message (IntPtr.Zero).
            return SecSetSignerCertificateSubjectW(handle, subject, IntPtr.Zero);
        }
        public int SetSignerCertificate(params string[] subjs)
        {
            // With params, a call with no arguments passes an empty array and length 0. An
            // explicit null array throws on subjs.Length.
            return SecSetSignerCertificateCs(handle, subjs, subjs.Length);
        }
        public string SignerCertificateSubject
        {
            set
            {
                // Discards the return code, unlike SetSignerCertificateSubject.
                SecSetSignerCertificateSubjectW(handle, value, IntPtr.Zero);
            }
        }

        public int SetOutputFileName(string fileName)
        {
            return SecSetOutputFileNameW(handle, fileName);
        }

        public string OutputFileName
        {
            set
            {
                // Discards the return code, unlike SetOutputFileName.
                SecSetOutputFileNameW(handle, value);
            }
        }

        #endregion

    }
}
