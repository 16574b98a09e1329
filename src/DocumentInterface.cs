namespace TalvoDor.PdfStructure
{
	using System;
	using System.Runtime.InteropServices;


	/// <summary>
	/// Structure.DocumentInterface クラスのメソッド , プロパティに相当する
	/// </summary>
	public class DocumentInterface : IDisposable
	{
		#region 拡張メソッド

		// Field
		private bool  _disposed;

		/// <summary>
		/// Handleの解放
		/// </summary>
		/// <param name="disposing">true : Dispose()からの呼び出し</param>
		protected virtual void Dispose(bool disposing)
		{
			// Repeat calls return here, so Dispose and the finalizer can both run without harm.
			if (this._disposed) return;
			this._disposed = true;
		}

		/// <summary>
		/// Handleの解放
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			// Dispose(true) has already run, so the finalizer has nothing left to do.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// 初期化
		/// </summary>
		internal DocumentInterface() { this._disposed = false; }

		/// <summary>
		/// 破棄時のHandleの解放
		/// </summary>
		~DocumentInterface()
		{
			Dispose(false);
		}

		#endregion

		#region パブリック・メソッド

		/// <summary>
		/// ページオブジェクトの個数を返す
		/// </summary>
		public int PageCount
		{
			get { return Structure.MlpPageCount(); }
		}

		/// <summary>
		/// ドキュメントのメタデータ
		/// </summary>
		public byte[] Metadata
		{
			get {
				int mdlen = Structure.MlpGetMetadata(out IntPtr data);
				// A zero or negative length gives null rather than an empty array.
				if( mdlen <= 0 ) return null;
				byte[] mdbuf = new byte[mdlen];
				Marshal.Copy(data, mdbuf, 0, mdlen);
				return mdbuf;
			}
		}

		/// <summary>
		/// ドキュメント権限
		/// </summary>
		public int Permission
		{
			get {
				int p = 0;
				// The call's return value is ignored; p starts at 0 and is returned as the native
				// side leaves it.
				Structure.MlpGetDocumentInfo((int)DocumentOpt.PERMISSION_FLAG, out p);
				return p;
			}
		}

		/// <summary>
		/// ドキュメントのオプションコンテントを制御できるか
		/// </summary>
		public int OcgCount
		{
			get {
				int p = 0;
				Structure.MlpGetDocumentInfo((int)DocumentOpt.OCG_COUNT, out p);
				return p;
			}
		}

		#endregion
	}
}
