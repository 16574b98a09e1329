/*
 * Wraps a native drawing interface handle so that text, images, lines, rectangles and ellipses can
 * be painted onto numbered pages. ModInterface keeps the one handle given to its internal
 * constructor, and each member forwards to an exported function of PdfStructure.dll with that
 * handle, narrowing doubles to floats and turning managed strings and arrays into native forms.
 * Paint calls take only a page number and geometry; color, font, spacing, line width and rendering
 * settings go through separate setter calls on the same handle. ModTextArg bundles the arguments
 * for placing one text string and normalises its color component count. CloseInterface or the
 * finalizer releases the handle.
 */
namespace TalvoDor.PdfStructure
{
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Holds one text placement: page, color components, position, font name, size and the text; both
/// constructors route through init, which normalises the color count.
/// </summary>
public class ModTextArg {
	public int pageNumber;
	public uint cKind;
	public double[] color;
	public double xTextPos;
	public double yTextPos;
	public string fontName;
	public double fontSize;
	public string text;
	/// <summary>
	/// k is the requested number of color components; init first cuts it down to the array length
	/// and then clamps it to 0..4.
	/// </summary>
	public ModTextArg(int n, int k, double[] c, double x, double y, string f, double s, string t)
	{ init(n, k, c, x, y, f, s, t); }
	/// <summary>
	/// Takes the whole array length as the color count, so a null c throws NullReferenceException
	/// when c.Length is read.
	/// </summary>
	public ModTextArg(int n, double[] c, double x, double y, string f, double s, string t)
	{ init(n, c.Length, c, x, y, f, s, t); }
	/// <summary>
	/// Example: c of length 3 with k = 5 gives cKind 3; c of length 6 with k = 6 gives cKind 4
	/// while color still refers to the full six-element array; an empty c or a negative k gives
	/// cKind 1 and a new one-element array holding 0.0.
	/// </summary>
	private void init(int n, int k, double[] c, double x, double y, string f, double s, string t)
	{
		pageNumber = n;
		// Never claims more components than c actually holds.
		if(c.Length < k) k = c.Length;
		if(k < 0) k = 0; else if(k > 4) k = 4;
		cKind = (uint)k;
		// A zero count is replaced by a single 0.0 component, so cKind is always between 1 and 4
		// once init returns; otherwise color refers to the caller's array itself rather than a
		// copy.
		if(cKind == 0) { color = new double[1]; cKind = 1; }
		else color = c;
		xTextPos = x; yTextPos = y;
		fontName = f; fontSize = s; text = t;
	}
}

public class ModInterface {
	/// <summary>
	/// Entry points of PdfStructure.dll, each taking the native interface handle first. Functions
	/// declared with CharSet.Ansi marshal their strings as ANSI, and those returning IntPtr hand
	/// back native string pointers that the wrappers read with Marshal.PtrToStringAnsi.
	/// </summary>
	[DllImport("PdfStructure.dll")] protected static extern
	int ModCloseInterface(IntPtr h, int f);
	[DllImport("PdfStructure.dll")] protected static extern
	void ModFinishInterface(IntPtr h);
	/// <summary>
	/// The out pointer receives the font name as the library reports it; RegisterFont turns it into
	/// a managed string.
	/// </summary>
	[DllImport("PdfStructure.dll", CharSet=CharSet.Ansi)] protected static extern
	int ModRegisterFontA(IntPtr h, string requestFontName, string fontPath, out IntPtr fontName);
	[DllImport("PdfStructure.dll", CharSet=CharSet.Ansi)] protected static extern
	int ModSetFontNameA(IntPtr h, string fn);
	[DllImport("PdfStructure.dll", CharSet=CharSet.Ansi)] protected static extern
	IntPtr ModGetFontName(IntPtr h);
	/// <summary>
	/// Like ModRegisterFontA, reports the image name through an out pointer that RegisterImage
	/// converts.
	/// </summary>
	[DllImport("PdfStructure.dll", CharSet=CharSet.Ansi)] protected static extern
	int ModRegisterImageA(IntPtr h, string imagePath, out IntPtr imageName);
	[DllImport("PdfStructure.dll", CharSet=CharSet.Ansi)] protected static extern
	int ModSetImageNameA(IntPtr h, string imgn);
	[DllImport("PdfStructure.dll", CharSet=CharSet.Ansi)] protected static extern
	IntPtr ModGetImageName(IntPtr h);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModSetImageMatrix(IntPtr h, ImageMatrix mtx);
	/// <summary>
	/// Array form: v points to c floats in unmanaged memory, prepared by the private
	/// SetFillColor(float[]) helper.
	/// </summary>
	[DllImport("PdfStructure.dll")] protected static extern
	int ModSetFillColorArray(IntPtr h, IntPtr v, byte c);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModSetFillColorGray(IntPtr h, float g);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModSetFillColorRGB(IntPtr h, float r, float g, float b);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModSetFillColorCMYK(IntPtr h, float c, float m, float y, float k);
	/// <summary>
	/// Stroke counterpart of ModSetFillColorArray, fed by the private SetStrokeColor(float[])
	/// helper.
	/// </summary>
	[DllImport("PdfStructure.dll")] protected static extern
	int ModSetStrokeColorArray(IntPtr h, IntPtr v, byte c);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModSetStrokeColorGray(IntPtr h, float g);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModSetStrokeColorRGB(IntPtr h, float r, float g, float b);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModSetStrokeColorCMYK(IntPtr h, float c, float m, float y, float k);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModSetTextRenderingMode(IntPtr h, int r);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModSetPathRenderingMode(IntPtr h, int r);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModGetTextRenderingMode(IntPtr h);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModGetPathRenderingMode(IntPtr h);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModSetTextLineWidth(IntPtr h, float v);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModSetFontSize(IntPtr h, float v);
	[DllImport("PdfStructure.dll")] protected static extern
	float ModGetFontSize(IntPtr h);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModSetTextLeading(IntPtr h, float v);
	[DllImport("PdfStructure.dll")] protected static extern
	float ModGetTextLeading(IntPtr h);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModSetCharSpacing(IntPtr h, float v);
	[DllImport("PdfStructure.dll")] protected static extern
	float ModGetCharSpacing(IntPtr h);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModSetPathLineWidth(IntPtr h, float v);
	[DllImport("PdfStructure.dll")] protected static extern
	float ModGetTextLineWidth(IntPtr h);
	[DllImport("PdfStructure.dll")] protected static extern
	float ModGetPathLineWidth(IntPtr h);
	/// <summary>
	/// a points to len floats forming the dash pattern, and p is the dash phase.
	/// </summary>
	[DllImport("PdfStructure.dll")] protected static extern
	int ModSetPathDash(IntPtr h, IntPtr a, int	len, float p);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModClearPathDash(IntPtr h);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModSetTransparent(IntPtr h, float CA, float ca);
	/// <summary>
	/// Text is marshalled as UTF-16 (CharSet.Unicode), unlike the ANSI font and image names above.
	/// </summary>
	[DllImport("PdfStructure.dll", CharSet=CharSet.Unicode)] protected static extern
	int ModPaintTextCS(IntPtr h, int n, float x, float y, string t);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModEndText(IntPtr h, int n);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModPaintImage(IntPtr h, int n, float x, float y);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModPaintImageSize(IntPtr h, int n, float x, float y, float wi, float he);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModPaintImageScale(IntPtr h, int n, float x, float y, float s);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModPaintRectangle(IntPtr h, int n, float x, float y, float wi, float he);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModPaintLine(IntPtr h, int n, float xf, float yf, float xt, float yt);
	[DllImport("PdfStructure.dll")] protected static extern
	int ModPaintEllipse(IntPtr h, int n, float xc, float yc, float wi, float he);

	/// <summary>
	/// Native interface handle; it becomes IntPtr.Zero once CloseInterface or the finalizer has
	/// released it.
	/// </summary>
	IntPtr	handle;

	/// <summary>
	/// Only code in this assembly can create an instance, from a handle obtained elsewhere.
	/// </summary>
	internal ModInterface(IntPtr h) { handle = h; }
	/// <summary>
	/// Finalizer: closes a handle that CloseInterface never released, passing flag 0; the
	/// IntPtr.Zero check skips handles that are already closed.
	/// </summary>
	~ModInterface() {
		if(handle == IntPtr.Zero) return;
		ModCloseInterface(handle, 0);
		handle = IntPtr.Zero;
	}

////////////////////////////////////////////////////////////////////////////
// CloseInterface
////////////////////////////////////////////////////////////////////////////
	public int CloseInterface(bool flag) {
		// flag is sent as 1 or 0 and the library's code is returned unchanged; the handle is
		// zeroed whatever rc is, so the finalizer will not close it again and any later call on
		// this object passes IntPtr.Zero.
		int rc = ModCloseInterface(handle, flag ? 1 : 0);
		handle = IntPtr.Zero;
		return rc;
	}

////////////////////////////////////////////////////////////////////////////
// RegisterFont
////////////////////////////////////////////////////////////////////////////
	public int RegisterFont(string requestedFontName, string fontPath, out string fontName) {
		// If the library gives back a null name pointer, fontName becomes the empty string; rc is
		// returned either way and is not inspected here.
		IntPtr	n = IntPtr.Zero;
		int rc = ModRegisterFontA(handle, requestedFontName, fontPath, out n);
		if(n != IntPtr.Zero) {
			fontName = Marshal.PtrToStringAnsi(n);
			return rc;
		}
		fontName = "";
		return rc;
	}
	public int RegisterFont(string requestedFontName, string fontPath) {
		// Same call with the assigned font name discarded.
		return ModRegisterFontA(handle, requestedFontName, fontPath, out _);
	}
	public int RegisterFont(string requestedFontName) {
		// Passes an empty string as the font path, as the out overload below also does, so only
		// the requested name is supplied.
		return ModRegisterFontA(handle, requestedFontName, "", out _);
	}
	public int RegisterFont(string requestedFontName, out string fontName) {
		return RegisterFont(requestedFontName, "", out fontName);
	}

////////////////////////////////////////////////////////////////////////////
// RegisterImage
////////////////////////////////////////////////////////////////////////////
	public int RegisterImage(string imagePath, out string imageName) {
		// Same pattern as RegisterFont: a null name pointer yields an empty imageName, and rc is
		// returned without being checked.
		IntPtr	n = IntPtr.Zero;
		int rc = ModRegisterImageA(handle, imagePath, out n);
		if(n != IntPtr.Zero) {
			imageName = Marshal.PtrToStringAnsi(n);
			return rc;
		}
		imageName = "";
		return rc;
	}
	public int RegisterImage(string imagePath) {
		// Same call with the assigned image name discarded.
		return ModRegisterImageA(handle, imagePath, out _);
	}

////////////////////////////////////////////////////////////////////////////
// SetFillColor, SetStrokeColor
////////////////////////////////////////////////////////////////////////////
	int SetFillColor(float[] c) {
		// No more than four components are sent; a five-element array, for example, passes only
		// its first four, and count is cast to byte to match the native parameter.
		byte count = (byte)(c.Length > 4 ? 4 : c.Length);
		// Unmanaged buffer of count floats at 4 bytes each (12 bytes for RGB); it is freed
		// straight after the native call, so the pointer is valid only during that call.
		IntPtr	p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(float)) * count);
		Marshal.Copy(c, 0, p, count);
		int rc = ModSetFillColorArray(handle, p, count);
		Marshal.FreeHGlobal(p);
		return rc;
	}
	/// <summary>
	/// Narrows each double to float and hands off to the private float overload, which applies the
	/// four-component limit.
	/// </summary>
	public int SetFillColor(double[] c) {
		float[]	d = new float[c.Length];
		for(int i = 0; i < c.Length; ++i) d[i] = (float)c[i];
		return SetFillColor(d);
	}
	public int SetFillColor(double gray) {
		// A single value goes to the gray entry point.
		return ModSetFillColorGray(handle, (float)gray);
	}
	public int SetFillColor(double red, double green, double blue) {
		return ModSetFillColorRGB(handle, (float)red, (float)green, (float)blue);
	}
	public int SetFillColor(double cyan, double magenta, double yellow, double key) {
		return ModSetFillColorCMYK(handle, (float)cyan, (float)magenta, (float)yellow, (float)key);
	}
	
	/// <summary>
	/// Stroke mirror of SetFillColor(float[]), with the same four-component limit and temporary
	/// unmanaged buffer.
	/// </summary>
	int SetStrokeColor(float[] c) {
		byte count = (byte)(c.Length > 4 ? 4 : c.Length);
		IntPtr	p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(float)) * count);
		Marshal.Copy(c, 0, p, count);
		int rc = ModSetStrokeColorArray(handle, p, count);
		Marshal.FreeHGlobal(p);
		return rc;
	}
	public int SetStrokeColor(double[] c) {
		float[]	d = new float[c.Length];
		for(int i = 0; i < c.Length; ++i) d[i] = (float)c[i];
		return SetStrokeColor(d);
	}
	public int SetStrokeColor(double gray) {
		return ModSetStrokeColorGray(handle, (float)gray);
	}
	public int SetStrokeColor(double red, double green, double blue) {
		return ModSetStrokeColorRGB(handle, (float)red, (float)green, (float)blue);
	}
	public int SetStrokeColor(double cyan, double magenta, double yellow, double key) {
		return ModSetStrokeColorCMYK(handle, (float)cyan, (float)magenta, (float)yellow, (float)key);
	}

////////////////////////////////////////////////////////////////////////////
// SetTextRenderingMode
// SetPathRenderingMode
// GetTextRenderingMode
// GetPathRenderingMode
////////////////////////////////////////////////////////////////////////////
	public int SetTextRenderingMode(int renderingMode) {
		// Mode values are passed through without checking; the library's return code is the
		// result.
		return ModSetTextRenderingMode(handle, renderingMode);
	}
	public int SetPathRenderingMode(int renderingMode) {
		return ModSetPathRenderingMode(handle, renderingMode);
	}
	public int GetTextRenderingMode(int renderingMode) {
		// Reads the current text rendering mode back from the handle.
		return ModGetTextRenderingMode(handle);
	}
	public int GetPathRenderingMode(int renderingMode) {
		return ModGetPathRenderingMode(handle);
	}

////////////////////////////////////////////////////////////////////////////
// SetTextLineWidth
////////////////////////////////////////////////////////////////////////////
	public int SetTextLineWidth(double lineWidth) {
		return ModSetTextLineWidth(handle, (float)lineWidth);
	}

////////////////////////////////////////////////////////////////////////////
// SetFontSize
////////////////////////////////////////////////////////////////////////////
	public int SetFontSize(double size) {
		return ModSetFontSize(handle, (float)size);
	}

////////////////////////////////////////////////////////////////////////////
// SetTextLeading
////////////////////////////////////////////////////////////////////////////
	public int SetTextLeading(double leading) {
		return ModSetTextLeading(handle, (float)leading);
	}

////////////////////////////////////////////////////////////////////////////
// SetCharSpacing
////////////////////////////////////////////////////////////////////////////
	public int SetCharSpacing(double spacing) {
		return ModSetCharSpacing(handle, (float)spacing);
	}

////////////////////////////////////////////////////////////////////////////
// SetPathLineWidth
////////////////////////////////////////////////////////////////////////////
	public int SetPathLineWidth(double lineWidth) {
		return ModSetPathLineWidth(handle, (float)lineWidth);
	}
////////////////////////////////////////////////////////////////////////////
// GetTextLineWidth
// GetPathLineWidth
////////////////////////////////////////////////////////////////////////////
	public double GetTextLineWidth(double lineWidth) {
		// The library returns a float, which is widened to double.
		return ModGetTextLineWidth(handle);
	}
	public double GetPathLineWidth(double lineWidth) {
		return ModGetPathLineWidth(handle);
	}

////////////////////////////////////////////////////////////////////////////
// SetTransparent
////////////////////////////////////////////////////////////////////////////
	public int SetTransparent(double CA, double ca) {
		// CA and ca are sent in that order as floats, the same order the Transparent property
		// uses.
		return ModSetTransparent(handle, (float)CA, (float)ca);
	}

////////////////////////////////////////////////////////////////////////////
// SetImageMatrix
////////////////////////////////////////////////////////////////////////////
	public int SetImageMatrix(ImageMatrix mtx) {
		// Forwards mtx unchanged; the ImageScale and ImageMatrix setters use the same entry point.
		return ModSetImageMatrix(handle, mtx);
	}
////////////////////////////////////////////////////////////////////////////
// SetPathDash
// ClearPathDash
////////////////////////////////////////////////////////////////////////////
	int SetPathDash(float[] dashArray, float dashPhase = 0) {
		// A null dashArray is caught through the NullReferenceException thrown by Length; the dash
		// is then cleared and 0 is returned instead of a library code.
		int c;
		try { c = dashArray.Length; }
		catch(NullReferenceException) {
			ModClearPathDash(handle);
			return 0;
		}
		// Buffer of c floats, copied from dashArray and freed once ModSetPathDash returns; an
		// empty array sends len 0.
		IntPtr	p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(float)) * c);
		Marshal.Copy(dashArray, 0, p, c);
		int rc = ModSetPathDash(handle, p, c, dashPhase);
		Marshal.FreeHGlobal(p);
		return rc;
	}
	/// <summary>
	/// Converts to float and calls the private overload; a null array throws inside the try, so the
	/// dash is cleared and 0 is returned. Example: {3, 2} with phase 1 sends floats 3 and 2 with
	/// phase 1.
	/// </summary>
	public int SetPathDash(double[] dashArray, double dashPhase = 0) {
		try {
			float[]	d = new float[dashArray.Length];
			for(int i = 0; i < dashArray.Length; ++i) d[i] = (float)dashArray[i];
			return SetPathDash(d, (float)dashPhase);
		} catch(NullReferenceException) {
			ModClearPathDash(handle);
			return 0;
		}
	}
	/// <summary>
	/// Returns the library's code, unlike the null-array path of SetPathDash, which returns 0.
	/// </summary>
	public int ClearPathDash() { return ModClearPathDash(handle); }

////////////////////////////////////////////////////////////////////////////
// PaintText
////////////////////////////////////////////////////////////////////////////
	public int PaintText(int pageNumber, double xpos, double ypos, string text) {
		// Uses whatever text settings are already on the handle; only the library's paint result
		// is returned.
		return ModPaintTextCS(handle, pageNumber, (float)xpos, (float)ypos, text);
	}
	/// <summary>
	/// Equivalent to assigning FontSize and then calling the four-argument PaintText; the size is
	/// not restored afterwards, and the setter's return code is discarded.
	/// </summary>
	public int PaintText(int pageNumber, double xpos, double ypos, double fontSize, string text) {
		ModSetFontSize(handle, (float)fontSize);
		return ModPaintTextCS(handle, pageNumber, (float)xpos, (float)ypos, text);
	}
	/// <summary>
	/// Also sets character spacing before painting; as with font size, setter return codes are
	/// ignored and only ModPaintTextCS's result is returned.
	/// </summary>
	public int PaintText(int pageNumber, double xpos, double ypos, double fontSize, double charSpace, string text) {
		ModSetFontSize(handle, (float)fontSize);
		ModSetCharSpacing(handle, (float)charSpace);
		return ModPaintTextCS(handle, pageNumber, (float)xpos, (float)ypos, text);
	}
	/// <summary>
	/// Adds text leading; the three settings are applied in the order size, spacing, leading, each
	/// with its result discarded.
	/// </summary>
	public int PaintText(int pageNumber, double xpos, double ypos, double fontSize, double charSpace, double textLead, string text) {
		ModSetFontSize(handle, (float)fontSize);
		ModSetCharSpacing(handle, (float)charSpace);
		ModSetTextLeading(handle, (float)textLead);
		return ModPaintTextCS(handle, pageNumber, (float)xpos, (float)ypos, text);
	}

////////////////////////////////////////////////////////////////////////////
// EndText
////////////////////////////////////////////////////////////////////////////
	public int EndText(int pageNumber) {
		// Passes the page number to ModEndText and returns its code.
		return ModEndText(handle, pageNumber);
	}

////////////////////////////////////////////////////////////////////////////
// PaintImage
////////////////////////////////////////////////////////////////////////////
	public int PaintImage(int pageNumber, double xpos, double ypos) {
		// No image is named here; ImageName, RegisterImage and the image matrix setters are the
		// members shown that act on images through the same handle.
		return ModPaintImage(handle, pageNumber, (float)xpos, (float)ypos);
	}
	public int PaintImage(int pageNumber, double xpos, double ypos, double width, double height) {
		// Explicit width and height go to ModPaintImageSize.
		return ModPaintImageSize(handle, pageNumber, (float)xpos, (float)ypos, (float)width, (float)height);
	}
	public int PaintImage(int pageNumber, double xpos, double ypos, double scale) {
		// One scale factor goes to ModPaintImageScale as a float; the ImageScale property instead
		// sets a and d of an image matrix.
		return ModPaintImageScale(handle, pageNumber, (float)xpos, (float)ypos, (float)scale);
	}

////////////////////////////////////////////////////////////////////////////
// PaintRectangle
// PaintLine
// PaintEllipse
// PaintEllipsePos
////////////////////////////////////////////////////////////////////////////
	public int PaintRectangle(int pageNumber, double xpos, double ypos, double width, double height) {
		// Width and height are sent as given, negative values included.
		return ModPaintRectangle(handle, pageNumber, (float)xpos, (float)ypos, (float)width, (float)height);
	}
	public int PaintLine(int pageNumber, double xFrom, double yFrom, double xTo, double yTo) {
		return ModPaintLine(handle, pageNumber, (float)xFrom, (float)yFrom, (float)xTo, (float)yTo);
	}
	public int PaintEllipse(int pageNumber, double xCenter, double yCenter, double width, double height) {
		// xCenter and yCenter mark the centre; width and height are not made positive here, unlike
		// in the Pos and diameter overloads.
		return ModPaintEllipse(handle, pageNumber, (float)xCenter, (float)yCenter, (float)width, (float)height);
	}
	/// <summary>
	/// Treats (xPos, yPos) as a corner and converts it to the centre: xPos 10 with width -20 gives
	/// width 20 and centre x 20.
	/// </summary>
	public int PaintEllipsePos(int pageNumber, double xPos, double yPos, double width, double height) {
		width = Math.Abs(width);
		height = Math.Abs(height);
		return ModPaintEllipse(handle, pageNumber, (float)(xPos+width*0.5), (float)(yPos+height*0.5), (float)width, (float)height);
	}
	/// <summary>
	/// Circle: the absolute diameter is used as both width and height around the given centre.
	/// </summary>
	public int PaintEllipse(int pageNumber, double xCenter, double yCenter, double diameter) {
		diameter = Math.Abs(diameter);
		return ModPaintEllipse(handle, pageNumber, (float)xCenter, (float)yCenter, (float)diameter, (float)diameter);
	}
	/// <summary>
	/// Corner-based circle: xPos 5, yPos 5 and diameter -10 give diameter 10, radius 5 and centre
	/// (10, 10).
	/// </summary>
	public int PaintEllipsePos(int pageNumber, double xPos, double yPos, double diameter) {
		diameter = Math.Abs(diameter);
		float radius = (float)(diameter*0.5);
		return ModPaintEllipse(handle, pageNumber, (float)(xPos+radius), (float)(yPos+radius), (float)diameter, (float)diameter);
	}

///////////////////////////////////////////////////////////////////
// StrokeColor
///////////////////////////////////////////////////////////////////
	public double[] StrokeColor {
		// Chooses the color space from the array length: one or two elements give gray from
		// element 0, with element 1 ignored; three give RGB; four or more give CMYK from the first
		// four. An empty array changes nothing and null throws. Unlike SetStrokeColor(double[]),
		// this uses the gray, RGB and CMYK entry points, not the array one.
		set {
			switch(value.Length) {
			case 1:
			case 2:	ModSetStrokeColorGray(handle, (float)value[0]); break;
			case 3:	ModSetStrokeColorRGB(handle, (float)value[0],
				(float)value[1], (float)value[2]);	break;
			case 4:	ModSetStrokeColorCMYK(handle, (float)value[0],
				(float)value[1], (float)value[2], (float)value[3]);	break;
			// Reached for length 0 and for lengths above 4; only the latter sets a color.
			default:
				if(value.Length > 4)
					ModSetStrokeColorCMYK(handle, (float)value[0],
						(float)value[1], (float)value[2], (float)value[3]);
				break;
			}
		}
	}

///////////////////////////////////////////////////////////////////
// FillColor
///////////////////////////////////////////////////////////////////
	public double[] FillColor {
		// Same length rules as StrokeColor, applied to the fill color through the fill entry
		// points.
		set {
			switch(value.Length) {
			case 1:
			case 2:	ModSetFillColorGray(handle, (float)value[0]); break;
			case 3:	ModSetFillColorRGB(handle, (float)value[0],
				(float)value[1], (float)value[2]);	break;
			case 4:	ModSetFillColorCMYK(handle, (float)value[0],
				(float)value[1], (float)value[2], (float)value[3]);	break;
			default:
				if(value.Length > 4)
					ModSetFillColorCMYK(handle, (float)value[0],
						(float)value[1], (float)value[2], (float)value[3]);
				break;
			}
		}
	}

///////////////////////////////////////////////////////////////////
// TextRenderingMode
///////////////////////////////////////////////////////////////////
	public int TextRenderingMode {
		// Reads and writes the same mode as GetTextRenderingMode and SetTextRenderingMode; the
		// setter discards the library's return code.
		get	{ return ModGetTextRenderingMode(handle); }
		set	{ ModSetTextRenderingMode(handle, value); }
	}

///////////////////////////////////////////////////////////////////
// PathRenderingMode
///////////////////////////////////////////////////////////////////
	public int PathRenderingMode {
		get	{ return ModGetPathRenderingMode(handle); }
		set	{ ModSetPathRenderingMode(handle, value); }
	}

///////////////////////////////////////////////////////////////////
// TextLineWidth
///////////////////////////////////////////////////////////////////
	public double TextLineWidth {
		// The width travels as a float, so a value may read back at float precision: 0.1 set here
		// returns about 0.100000001.
		get	{ return ModGetTextLineWidth(handle); }
		set	{ ModSetTextLineWidth(handle, (float)value); }
	}

///////////////////////////////////////////////////////////////////
// PathLineWidth
///////////////////////////////////////////////////////////////////
	public double PathLineWidth {
		get	{ return ModGetPathLineWidth(handle); }
		set	{ ModSetPathLineWidth(handle, (float)value); }
	}

///////////////////////////////////////////////////////////////////
// FontName
///////////////////////////////////////////////////////////////////
	public string FontName {
		// Reads a native ANSI string; a null pointer from the library comes back as null. The
		// setter marshals value as ANSI and ignores the return code.
		get	{ return Marshal.PtrToStringAnsi(ModGetFontName(handle)); }
		set	{ ModSetFontNameA(handle, value); }
	}
///////////////////////////////////////////////////////////////////
// FontSize
///////////////////////////////////////////////////////////////////
	public double FontSize {
		// Stored as float like the other sizes, so read-back values carry float precision.
		get	{ return ModGetFontSize(handle); }
		set	{ ModSetFontSize(handle, (float)value); }
	}
///////////////////////////////////////////////////////////////////
// TextLeading
///////////////////////////////////////////////////////////////////
	public double TextLeading {
		get	{ return ModGetTextLeading(handle); }
		set	{ ModSetTextLeading(handle, (float)value); }
	}

///////////////////////////////////////////////////////////////////
// CharSpacing
///////////////////////////////////////////////////////////////////
	public double CharSpacing {
		get	{ return ModGetCharSpacing(handle); }
		set	{ ModSetCharSpacing(handle, (float)value); }
	}

///////////////////////////////////////////////////////////////////
// ImageName
///////////////////////////////////////////////////////////////////
	public string ImageName {
		// Same marshalling as FontName: an ANSI string read from a native pointer, with null for a
		// null pointer.
		get	{ return Marshal.PtrToStringAnsi(ModGetImageName(handle)); }
		set	{ ModSetImageNameA(handle, value); }
	}

///////////////////////////////////////////////////////////////////
// ImageScale
///////////////////////////////////////////////////////////////////
	public double ImageScale {
		// Builds a new ImageMatrix and sets only its a and d to value, so x and y are scaled
		// equally; its other members keep the values a new ImageMatrix has.
		set {
			ImageMatrix mtx = new ImageMatrix();
			mtx.a = mtx.d = (float)value;
			ModSetImageMatrix(handle, mtx);
		}
	}

///////////////////////////////////////////////////////////////////
// ImageMatrix
///////////////////////////////////////////////////////////////////
	public ImageMatrix ImageMatrix {
		// Sends the whole matrix; there is no getter.
		set { ModSetImageMatrix(handle, value); }
	}

///////////////////////////////////////////////////////////////////
// Transparent
///////////////////////////////////////////////////////////////////
	public double[] Transparent {
		set {
			// Needs at least two elements: element 0 goes to CA and element 1 to ca. Extra
			// elements are ignored and shorter arrays change nothing.
			if(value.Length >= 2)
				ModSetTransparent(handle, (float)value[0], (float)value[1]);
		}
	}
}
}
