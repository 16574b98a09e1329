/*
 * Wraps one PDF object from the structure analysis library, pairing the object struct with the
 * interface handle used to query it. Each property and method passes both to imported Prm
 * functions. Each child object (dictionary key or value, array element, resolved reference) comes
 * back as a new wrapper carrying the same interface handle, so an object tree can be walked from
 * one root. Text results arrive as native ANSI pointers, and stream data arrives as a pointer plus
 * a length.
 */
namespace TalvoDor.PdfStructure
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// PDF構成解析モジュールのオブジェクトハンドルを扱うクラス
	/// </summary>
	public class PrmObjectHandle : PrmImport
	{
		#region フィールド

		/// <summary>
		/// PDF構成解析モジュールのオブジェクトハンドル本体
		/// </summary>
		internal PrmObjectHandle_s _handle;

		/// <summary>
		/// PDF構成解析モジュールのインターフェイスハンドル
		/// </summary>
		internal IntPtr _interfaceHandle;

		#endregion

		#region コンストラクタ

		/// <summary>
		/// _interfaceHandle starts as IntPtr.Zero; the child accessors below copy their parent's
		/// handle into each new wrapper.
		/// </summary>
		internal PrmObjectHandle() : base()
		{
			this._interfaceHandle = IntPtr.Zero;
		}

		#endregion

		#region プロパティ

		/// <summary>
		/// オブジェクトのタイプ
		/// </summary>
		public PrmObjectType type
		{
			get { return (PrmObjectType)this._handle.type; }
		}
		#endregion

		#region 文字列変換

		/// <summary>
		/// この構造体に蓄えられているPDFオブジェクトを文字列に変換して返す
		/// </summary>
		public override string ToString()
		{
			// A call to ToString() with no arguments binds to this override rather than the
			// optional-parameter overload, so resolve, stream and pretty are all 1 here but
			// default to 0 there; a non-positive result yields the empty string.
			IntPtr	s;
			if (PrmStringObjectHandle(this._interfaceHandle, this._handle, 1, 1, 1, out s) > 0)
				return Marshal.PtrToStringAnsi(s);
			return "";
		}

		/// <summary>
		/// この構造体に蓄えられているPDFオブジェクトを文字列に変換して返す
		/// </summary>
		/// <param name="resolve">間接オブジェクトの表し方の指定</param>
		/// <param name="stream">ストリームの表し方の指定</param>
		/// <param name="pretty">空白文字の表し方の指定</param>
		/// <returns>変換した文字列。変換できない場合は空文字列</returns>
		public string ToString(bool resolve=false, bool stream=false, bool pretty=false)
		{
			IntPtr s;

			if (PrmStringObjectHandle(this._interfaceHandle, this._handle,
				resolve ? 1 : 0, stream ? 1 : 0, pretty ? 1 : 0, out s) > 0)
				return Marshal.PtrToStringAnsi(s);
			return "";
		}

		#endregion

		#region 追加情報の取り出し用

		public byte[] Stream
		{
			get {
				// The library's stream bytes are copied into a managed array; a length of zero or
				// less returns null rather than an empty array.
				IntPtr	data;
				int length = PrmObjectHandleGetStream(
					_interfaceHandle, _handle, out data);

				if (length <= 0)
					return null;

				byte[] buffer = new byte[length];
				Marshal.Copy(data, buffer, 0, length);
				return buffer;
			}
			set {
				// An empty array returns without calling the library, and a null value throws
				// NullReferenceException.
				if (value.Length == 0) return;
				// If unmanaged memory cannot be allocated, the stream is left unchanged and the
				// exception reaches the caller.
				IntPtr p = Marshal.AllocHGlobal(value.Length);
				Marshal.Copy(value, 0, p, value.Length);
				PrmObjectHandleSetStream(_interfaceHandle, _handle, p, (uint)value.Length);
				Marshal.FreeHGlobal(p);
			}
		}


		public int Length => PrmObjectHandleLength(_interfaceHandle, _handle);

		public int DictionaryLength =>
			PrmObjectHandleDictionaryLength(_interfaceHandle, _handle);

		/// <summary>
		/// Index lookups wrap whatever struct the library returns; no range check is done here.
		/// </summary>
		public PrmObjectHandle DictionaryKey(uint index) =>
			new PrmObjectHandle {
				_handle = PrmObjectHandleDictionaryKey(
					_interfaceHandle, _handle, index),
				_interfaceHandle = this._interfaceHandle
			};

		public PrmObjectHandle DictionaryValue(uint index) =>
			new PrmObjectHandle {
				_handle = PrmObjectHandleDictionaryValue(
					_interfaceHandle, _handle, index),
				_interfaceHandle = this._interfaceHandle};
		public PrmObjectHandle DictionaryByString(string key) =>
			new PrmObjectHandle {
				_handle = PrmObjectHandleDictionaryByString(
					_interfaceHandle, _handle, key),
				_interfaceHandle = this._interfaceHandle};
		public PrmObjectHandle DictionaryByObject(PrmObjectHandle key) =>
			new PrmObjectHandle {
				_handle = PrmObjectHandleDictionaryByObject(
					_interfaceHandle, _handle, key._handle),
				_interfaceHandle = this._interfaceHandle};
		public int ArrayLength => PrmObjectHandleArrayLength(_interfaceHandle, _handle);

		public PrmObjectHandle ObjectHandleArrayValue(uint index) =>
			new PrmObjectHandle {
				_handle = PrmObjectHandleArrayValue(
					_interfaceHandle, _handle, index),
				_interfaceHandle = this._interfaceHandle};

		/// <summary>
		/// Follows an indirect reference to the object it points to, again sharing this interface
		/// handle.
		/// </summary>
		public PrmObjectHandle ObjectHandleReferenceToObject =>
			new PrmObjectHandle {
				_handle = PrmObjectHandleReferenceToObject(
					_interfaceHandle, _handle),
				_interfaceHandle = this._interfaceHandle};

		/// <summary>
		/// Any nonzero native result counts as true.
		/// </summary>
		public bool ToBool => PrmObjectHandleToBool(_interfaceHandle, _handle) != 0;
		public int ToInt => PrmObjectHandleToInt(_interfaceHandle, _handle);
		public float ToReal => PrmObjectHandleToReal(_interfaceHandle, _handle);

		public string ToStr =>
			Marshal.PtrToStringAnsi(
				PrmObjectHandleToStr(_interfaceHandle, _handle));

		public string ToName =>
			Marshal.PtrToStringAnsi(
				PrmObjectHandleToName(_interfaceHandle, _handle));


		/// <summary>
		/// Takes the same three flags as ToString but returns the library's integer code instead of
		/// a string.
		/// </summary>
		public int Show(bool resolve = false, bool stream = false, bool pretty = false) =>
			PrmShowObjectHandle(this._interfaceHandle, this._handle,
				resolve ? 1 : 0, stream ? 1 : 0, pretty ? 1 : 0);

		#endregion

	}
}
