namespace TalvoDor.PdfStructure
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// 画像の変換行列 [a b c d e f] (PDF の cm と同じ並び)。値渡しでネイティブへ渡す
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct ImageMatrix
	{
		public float a;
		public float b;
		public float c;
		public float d;
		public float e;
		public float f;

		/// <summary>
		/// 単位行列で初期化 (a = d = 1, 他は 0)
		/// </summary>
		public ImageMatrix()
		{
			a = 1; b = 0; c = 0; d = 1; e = 0; f = 0;
		}
	}
}
