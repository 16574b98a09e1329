/*
 * Read-only view of one cross-reference entry held in the _handle struct.
 */
namespace TalvoDor.PdfStructure
{
	using System;
	/// <summary>
	/// PDF構成解析モジュールのクロスリファレンスの1エントリを表すクラス
	/// </summary>
	public class PrmDocumentXref
	{
		#region Nest

		internal PrmDocumentXref_s _handle;

		#endregion

		#region プロパティ

		/// <summary> IndirectObjectの位置 </summary>
		public int ofs { get { return this._handle.ofs; } }

		/// <summary> IndirectObjectの番号 </summary>
		public int num { get { return this._handle.num; } }

		/// <summary> IndirectObjectの世代 </summary>
		public int gen { get { return this._handle.gen; } }

		/// <summary> IndirectObjectのタイプ </summary>
		public char type { get { return this._handle.type; } }

		public override string ToString()
		{
			// Example: num 12, ofs 345, gen 0 and type 'n' format as "   12: 0000000345 00000 n",
			// with num right-aligned in five columns and the offset and generation zero-padded.
			return String.Format("{0,5:D}: {1,10:D10} {2,5:D5} {3}",
				num, ofs, gen, type);
		}
		#endregion

		#region コンストラクタ

		public PrmDocumentXref()
		{
		}

		#endregion
	}
}
