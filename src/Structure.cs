namespace TalvoDor.PdfStructure
{
	using System;
	using System.Runtime.InteropServices;
	using TalvoDor.PdfStructure.Security;


	/// <summary>
	/// エンジンを起動し、PDF を開いて各インターフェイスを渡すクラス
	/// </summary>
	public class Structure : IDisposable
	{
		#region ネイティブ関数

		[DllImport("PdfStructure.dll", CharSet = CharSet.Unicode)]
		private static extern int MlpInitializeW(string license);
		[DllImport("PdfStructure.dll")]
		private static extern int MlpTerminate();
		[DllImport("PdfStructure.dll", CharSet = CharSet.Unicode)]
		private static extern int MlpOpenFileW(string fileName);
		[DllImport("PdfStructure.dll")]
		private static extern int MlpCloseFile();
		[DllImport("PdfStructure.dll")]
		internal static extern int MlpPageCount();
		[DllImport("PdfStructure.dll")]
		internal static extern int MlpGetMetadata(out IntPtr data);
		[DllImport("PdfStructure.dll")]
		internal static extern int MlpGetDocumentInfo(int code, out int value);
		[DllImport("PdfStructure.dll")]
		private static extern IntPtr PrmOpenInterface();
		[DllImport("PdfStructure.dll")]
		private static extern IntPtr ModOpenInterface();
		[DllImport("PdfStructure.dll")]
		private static extern IntPtr XmpOpenInterface();
		[DllImport("PdfStructure.dll")]
		private static extern IntPtr SecOpenInterface();

		#endregion

		#region 拡張メソッド

		// Field
		private bool  _disposed;

		/// <summary>
		/// エンジンの終了
		/// </summary>
		/// <param name="disposing">true : Dispose()からの呼び出し</param>
		protected virtual void Dispose(bool disposing)
		{
			// Only the first call terminates the engine; later calls and the finalizer return here.
			if (this._disposed) return;
			this._disposed = true;
			MlpTerminate();
		}

		/// <summary>
		/// エンジンの終了
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// ライセンスなしで初期化
		/// </summary>
		public Structure() : this(null) {}

		/// <summary>
		/// ライセンスを指定して初期化
		/// </summary>
		/// <param name="license">ライセンス文字列</param>
		public Structure(string license)
		{
			this._disposed = false;
			MlpInitializeW(license);
		}

		/// <summary>
		/// 破棄時のエンジンの終了
		/// </summary>
		~Structure()
		{
			Dispose(false);
		}

		#endregion

		#region パブリック・メソッド

		/// <summary>
		/// PDF ファイルを開く
		/// </summary>
		/// <param name="fileName">ファイルのパス</param>
		/// <returns>0 : 成功, 負数 : エラーコード</returns>
		public int OpenFile(string fileName)
		{
			return MlpOpenFileW(fileName);
		}

		/// <summary>
		/// 開いている PDF ファイルを閉じる
		/// </summary>
		public int CloseFile()
		{
			return MlpCloseFile();
		}

		/// <summary>
		/// ドキュメントの情報
		/// </summary>
		public DocumentInterface DocumentInterface
		{
			get { return new DocumentInterface(); }
		}

		/// <summary>
		/// PDF構成解析インターフェイスを開く
		/// </summary>
		public PrimitiveInterface OpenPrimitiveInterface()
		{
			return new PrimitiveInterface(PrmOpenInterface());
		}

		/// <summary>
		/// 描画インターフェイスを開く
		/// </summary>
		public ModInterface OpenModInterface()
		{
			return new ModInterface(ModOpenInterface());
		}

		/// <summary>
		/// XMP インターフェイスを開く
		/// </summary>
		public XmpInterface OpenXmpInterface()
		{
			return new XmpInterface(XmpOpenInterface());
		}

		/// <summary>
		/// セキュリティインターフェイスを開く
		/// </summary>
		public SecurityInterface OpenSecurityInterface()
		{
			return new SecurityInterface(SecOpenInterface());
		}

		#endregion
	}
}
