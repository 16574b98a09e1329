/*
 * Holds XMP namespace URIs as string constants and, in XMP_Macro, static helpers that read and
 * change bit flags in a long option word using the masks in kXMP_Prop. The URIs are const, so the
 * compiler copies each value into every caller that uses it, and an edit here reaches a caller
 * only once that caller is rebuilt. The helpers keep no state: each takes an option word and
 * returns either a new word or a boolean, and the caller must store the result.
 */
namespace TalvoDor.PdfStructure.Constants
{

    public class kXMP_NS
    {
        /// <summary>
        /// URIs are matched as exact strings, so each trailing slash or hash must stay as written;
        /// the sType entries end in '#', while most others end in '/'.
        /// </summary>
        public const string XMP = "http://ns.adobe.com/xap/1.0/";
        public const string XMP_Rights = "http://ns.adobe.com/xap/1.0/rights/";
        public const string XMP_MM = "http://ns.adobe.com/xap/1.0/mm/";
        public const string XMP_BJ = "http://ns.adobe.com/xap/1.0/bj/";

        public const string PDF = "http://ns.adobe.com/pdf/1.3/";
        public const string Photoshop = "http://ns.adobe.com/photoshop/1.0/";
        public const string PSAlbum = "http://ns.adobe.com/album/1.0/";

        public const string EXIF = "http://ns.adobe.com/exif/1.0/";
        public const string EXIF_Aux = "http://ns.adobe.com/exif/1.0/aux/";
        public const string TIFF = "http://ns.adobe.com/tiff/1.0/";

        public const string PNG = "http://ns.adobe.com/png/1.0/";
        public const string SWF = "http://ns.adobe.com/swf/1.0/";
        public const string JPEG = "http://ns.adobe.com/jpeg/1.0/";
        public const string JP2K = "http://ns.adobe.com/jp2k/1.0/";
        public const string CameraRaw = "http://ns.adobe.com/camera-raw-settings/1.0/";

        public const string DM = "http://ns.adobe.com/xmp/1.0/DynamicMedia/";
        public const string Script = "http://ns.adobe.com/xmp/1.0/Script/";
        public const string ASF = "http://ns.adobe.com/asf/1.0/";
        public const string WAV = "http://ns.adobe.com/xmp/wav/1.0/";
        public const string BWF = "http://ns.adobe.com/bwf/bext/1.0/";
        public const string AEScart = "http://ns.adobe.com/aes/cart/";
        public const string RIFFINFO = "http://ns.adobe.com/riff/info/";
        public const string iXML = "http://ns.adobe.com/ixml/1.0/";

        public const string XMP_Note = "http://ns.adobe.com/xmp/note/";

        public const string AdobeStockPhoto = "http://ns.adobe.com/StockPhoto/1.0/";
        public const string CreatorAtom = "http://ns.adobe.com/creatorAtom/1.0/";
        public const string ExifEX = "http://cipa.jp/exif/1.0/";
        public const string XMP_IdentifierQual = "http://ns.adobe.com/xmp/Identifier/qual/1.0/";
        public const string XMP_Dimensions = "http://ns.adobe.com/xap/1.0/sType/Dimensions#";
        public const string XMP_Text = "http://ns.adobe.com/xap/1.0/t/";
        public const string XMP_PagedFile = "http://ns.adobe.com/xap/1.0/t/pg/";
        public const string XMP_Graphics = "http://ns.adobe.com/xap/1.0/g/";
        public const string XMP_Image = "http://ns.adobe.com/xap/1.0/g/img/";
        public const string XMP_Font = "http://ns.adobe.com/xap/1.0/sType/Font#";
        public const string XMP_ResourceEvent = "http://ns.adobe.com/xap/1.0/sType/ResourceEvent#";
        public const string XMP_ResourceRef = "http://ns.adobe.com/xap/1.0/sType/ResourceRef#";
        public const string XMP_ST_Version = "http://ns.adobe.com/xap/1.0/sType/Version#";
        public const string XMP_ST_Job = "http://ns.adobe.com/xap/1.0/sType/Job#";
        public const string XMP_ManifestItem = "http://ns.adobe.com/xap/1.0/sType/ManifestItem#";

        /// <summary>
        /// XMP_T, XMP_T_PG and XMP_G_IMG repeat the values of XMP_Text, XMP_PagedFile and
        /// XMP_Image, so the two names of each pair give the same URI and compare equal.
        /// </summary>
        public const string XMP_T = "http://ns.adobe.com/xap/1.0/t/";
        public const string XMP_T_PG = "http://ns.adobe.com/xap/1.0/t/pg/";
        public const string XMP_G_IMG = "http://ns.adobe.com/xap/1.0/g/img/";

        public const string DC = "http://purl.org/dc/elements/1.1/";
        public const string IPTCCore = "http://iptc.org/std/Iptc4xmpCore/1.0/xmlns/";
        public const string IPTCExt = "http://iptc.org/std/Iptc4xmpExt/2008-02-29/";
        public const string DICOM = "http://ns.adobe.com/DICOM/";
        public const string PLUS = "http://ns.useplus.org/ldf/xmp/1.0/";

        public const string PDFA_Schema = "http://www.aiim.org/pdfa/ns/schema#";
        public const string PDFA_Property = "http://www.aiim.org/pdfa/ns/property#";
        public const string PDFA_Type = "http://www.aiim.org/pdfa/ns/type#";
        public const string PDFA_Field = "http://www.aiim.org/pdfa/ns/field#";
        public const string PDFA_ID = "http://www.aiim.org/pdfa/ns/id/";
        public const string PDFA_Extension = "http://www.aiim.org/pdfa/ns/extension/";

        public const string PDFX = "http://ns.adobe.com/pdfx/1.3/";
        public const string PDFX_ID = "http://www.npes.org/pdfx/ns/id/";

        public const string RDF = "http://www.w3.org/1999/02/22-rdf-syntax-ns#";
        public const string XML = "http://www.w3.org/XML/1998/namespace";
    }


    /// <summary>
    /// Wraps the bitwise tests on option words; each named check below tests one flag from
    /// kXMP_Prop, or a mask of several.
    /// </summary>
    public class XMP_Macro
    {
        public static long SetOption( long var, long opt )
        {
            // var is passed by value, so the assignment changes only the local copy and the caller
            // must keep the return value. For example, SetOption(0x10, 0x40) returns 0x50.
            return var = (var | opt );
        }

        public static long ClearOption( long var, long opt )
        {
            // Clears every bit of opt in var, so ClearOption(0x50, 0x10) returns 0x40; as with
            // SetOption, the caller's own variable is left untouched.
            return var = ((var) & (~opt) );
        }

        public static bool TestOption( long var, long opt )
        {
            // Returns true when any bit of opt is set, not only when all are: TestOption(0x10,
            // 0x50) is true although 0x40 is clear. OptionIsSet gives the same result.
            return ((var) & (opt)) != 0;
        }

        public static bool OptionIsSet( long var, long opt )
        {
            return ((var) & (opt)) != 0;
        }

        public static bool OptionIsClear( long var, long opt )
        {
            // The inverse of OptionIsSet: true only when none of the bits in opt are set, so
            // OptionIsClear(0x10, 0x50) is false.
            return ((var) & (opt)) == 0;
        }

        // Test for kXMP_PropValueIsStruct covers special Iterate case of an array of 
        // alt-text.
        public static bool IsSimple( long opt )
        {
            // CompositeMask 0x1F00 covers the struct bit 0x100 and the four array-form bits from
            // 0x200 to 0x1000, so a value counts as simple only when all five are clear.
            // HasQualifiers or HasLang alone still leave it simple.
            return ((opt) & kXMP_Prop.CompositeMask) == 0;
        }

        public static bool IsStruct( long opt )
        {
            return ((opt) & kXMP_Prop.ValueIsStruct) != 0;
        }

        public static bool IsArray( long opt )
        {
            return ((opt) & kXMP_Prop.ValueIsArray) != 0;
        }

        // ! Caution: Not IsSet.
        public static bool ArrayIsUnordered( long opt )
        {
            // Returns true for opt = 0 and for any struct or simple value, since only the ordered
            // bit is examined.
            return ((opt) & kXMP_Prop.ArrayIsOrdered) == 0;
        }

        public static bool ArrayIsOrdered( long opt )
        {
            return ((opt) & kXMP_Prop.ArrayIsOrdered) != 0;
        }

        public static bool ArrayIsAlternate( long opt )
        {
            return ((opt) & kXMP_Prop.ArrayIsAlternate) != 0;
        }

        public static bool ArrayIsAltText( long opt )
        {
            return ((opt) & kXMP_Prop.ArrayIsAltText) != 0;
        }

        public static bool HasQualifiers( long opt )
        {
            return ((opt) & kXMP_Prop.HasQualifiers) != 0;
        }

        public static bool IsQualifier( long opt )
        {
            return ((opt) & kXMP_Prop.IsQualifier) != 0;
        }

        public static bool HasLang( long opt )
        {
            return ((opt) & kXMP_Prop.HasLang) != 0;
        }

        public static bool NodeIsSchema(long opt )
        {
            // SchemaNode is 0x80000000, a positive long with only bit 31 set; in a 64-bit option
            // word that bit is an ordinary flag, not the sign bit.
            return ((opt) & kXMP_Prop.SchemaNode) != 0;
        }

        public static bool IsAlias( long opt )
		{
            return ((opt) & kXMP_Prop.IsAlias) != 0;
        }


	}
}
