/*
 * Gathers XMP namespace URIs, property option flags and time-zone sign values under prefixed names
 * in one class, with a nested XMP_Macro that has the same flag helpers as the one in
 * TalvoDor.PdfStructure.Constants. Each URI and flag here has the same value as its counterpart in
 * kXMP_NS or kXMP_Prop, but the two sets are separate constants, so editing one does not change
 * the other. The nested helpers read only this class's kXMP_Prop_ constants, so option words built
 * from either set test the same way as long as the values match.
 */
namespace TalvoDor.PdfStructure.XmpConstants
{
    /// <summary>
    /// Various interfaces to XMP including namespaces
    /// </summary>
    public class XmpInterfaceContents
    {
        /// <summary>
        /// Each URI is const and copied into callers at compile time; matching against them is
        /// exact, so case and the final '/' or '#' must be kept.
        /// </summary>
        public const string kXMP_NS_XMP = "http://ns.adobe.com/xap/1.0/";
        public const string kXMP_NS_XMP_Rights = "http://ns.adobe.com/xap/1.0/rights/";
        public const string kXMP_NS_XMP_MM = "http://ns.adobe.com/xap/1.0/mm/";
        public const string kXMP_NS_XMP_BJ = "http://ns.adobe.com/xap/1.0/bj/";
        public const string kXMP_NS_PDF = "http://ns.adobe.com/pdf/1.3/";
        public const string kXMP_NS_Photoshop = "http://ns.adobe.com/photoshop/1.0/";
        public const string kXMP_NS_PSAlbum = "http://ns.adobe.com/album/1.0/";
        public const string kXMP_NS_EXIF = "http://ns.adobe.com/exif/1.0/";
        public const string kXMP_NS_EXIF_Aux = "http://ns.adobe.com/exif/1.0/aux/";
        public const string kXMP_NS_TIFF = "http://ns.adobe.com/tiff/1.0/";
        public const string kXMP_NS_PNG = "http://ns.adobe.com/png/1.0/";
        public const string kXMP_NS_SWF = "http://ns.adobe.com/swf/1.0/";
        public const string kXMP_NS_JPEG = "http://ns.adobe.com/jpeg/1.0/";
        public const string kXMP_NS_JP2K = "http://ns.adobe.com/jp2k/1.0/";
        public const string kXMP_NS_CameraRaw = "http://ns.adobe.com/camera-raw-settings/1.0/";
        public const string kXMP_NS_DM = "http://ns.adobe.com/xmp/1.0/DynamicMedia/";
        public const string kXMP_NS_Script = "http://ns.adobe.com/xmp/1.0/Script/";
        public const string kXMP_NS_ASF = "http://ns.adobe.com/asf/1.0/";
        public const string kXMP_NS_WAV = "http://ns.adobe.com/xmp/wav/1.0/";
        public const string kXMP_NS_BWF = "http://ns.adobe.com/bwf/bext/1.0/";
        public const string kXMP_NS_AEScart = "http://ns.adobe.com/aes/cart/";
        public const string kXMP_NS_RIFFINFO = "http://ns.adobe.com/riff/info/";
        public const string kXMP_NS_iXML = "http://ns.adobe.com/ixml/1.0/";
        public const string kXMP_NS_XMP_Note = "http://ns.adobe.com/xmp/note/";
        public const string kXMP_NS_AdobeStockPhoto = "http://ns.adobe.com/StockPhoto/1.0/";
        public const string kXMP_NS_CreatorAtom = "http://ns.adobe.com/creatorAtom/1.0/";
        public const string kXMP_NS_ExifEX = "http://cipa.jp/exif/1.0/";
        public const string kXMP_NS_XMP_IdentifierQual = "http://ns.adobe.com/xmp/Identifier/qual/1.0/";
        public const string kXMP_NS_XMP_Dimensions = "http://ns.adobe.com/xap/1.0/sType/Dimensions#";
        public const string kXMP_NS_XMP_Text = "http://ns.adobe.com/xap/1.0/t/";
        public const string kXMP_NS_XMP_PagedFile = "http://ns.adobe.com/xap/1.0/t/pg/";
        public const string kXMP_NS_XMP_Graphics = "http://ns.adobe.com/xap/1.0/g/";
        public const string kXMP_NS_XMP_Image = "http://ns.adobe.com/xap/1.0/g/img/";
        public const string kXMP_NS_XMP_Font = "http://ns.adobe.com/xap/1.0/sType/Font#";
        public const string kXMP_NS_XMP_ResourceEvent = "http://ns.adobe.com/xap/1.0/sType/ResourceEvent#";
        public const string kXMP_NS_XMP_ResourceRef = "http://ns.adobe.com/xap/1.0/sType/ResourceRef#";
        public const string kXMP_NS_XMP_ST_Version = "http://ns.adobe.com/xap/1.0/sType/Version#";
        public const string kXMP_NS_XMP_ST_Job = "http://ns.adobe.com/xap/1.0/sType/Job#";
        public const string kXMP_NS_XMP_ManifestItem = "http://ns.adobe.com/xap/1.0/sType/ManifestItem#";
        /// <summary>
        /// kXMP_NS_XMP_T, kXMP_NS_XMP_T_PG and kXMP_NS_XMP_G_IMG repeat the values of the Text,
        /// PagedFile and Image entries above, so the two names of each pair give the same URI.
        /// </summary>
        public const string kXMP_NS_XMP_T = "http://ns.adobe.com/xap/1.0/t/";
        public const string kXMP_NS_XMP_T_PG = "http://ns.adobe.com/xap/1.0/t/pg/";
        public const string kXMP_NS_XMP_G_IMG = "http://ns.adobe.com/xap/1.0/g/img/";
        public const string kXMP_NS_DC = "http://purl.org/dc/elements/1.1/";
        public const string kXMP_NS_IPTCCore = "http://iptc.org/std/Iptc4xmpCore/1.0/xmlns/";
        public const string kXMP_NS_IPTCExt = "http://iptc.org/std/Iptc4xmpExt/2008-02-29/";
        public const string kXMP_NS_DICOM = "http://ns.adobe.com/DICOM/";
        public const string kXMP_NS_PLUS = "http://ns.useplus.org/ldf/xmp/1.0/";
        public const string kXMP_NS_PDFA_Schema = "http://www.aiim.org/pdfa/ns/schema#";
        public const string kXMP_NS_PDFA_Property = "http://www.aiim.org/pdfa/ns/property#";
        public const string kXMP_NS_PDFA_Type = "http://www.aiim.org/pdfa/ns/type#";
        public const string kXMP_NS_PDFA_Field = "http://www.aiim.org/pdfa/ns/field#";
        public const string kXMP_NS_PDFA_ID = "http://www.aiim.org/pdfa/ns/id/";
        public const string kXMP_NS_PDFA_Extension = "http://www.aiim.org/pdfa/ns/extension/";
        public const string kXMP_NS_PDFX = "http://ns.adobe.com/pdfx/1.3/";
        public const string kXMP_NS_PDFX_ID = "http://www.npes.org/pdfx/ns/id/";
        public const string kXMP_NS_RDF = "http://www.w3.org/1999/02/22-rdf-syntax-ns#";
        public const string kXMP_NS_XML = "http://www.w3.org/XML/1998/namespace";

        // Property option flags, used for the <i>options</i> parameter when getting and setting values.
        public const long kXMP_Prop_ArrayLastItem = -1L;
        /// <summary>
        /// Both -1 sentinels have every bit set, so putting either into an option word sets every
        /// flag at once.
        /// </summary>
        public const long kXMP_Prop_UseNullTermination = -1L;

        public const long kXMP_Prop_NoOptions = 0x00000000L;
        public const long kXMP_Prop_ValueIsURI = 0x00000002L;
        public const long kXMP_Prop_HasQualifiers = 0x00000010L;
        public const long kXMP_Prop_IsQualifier = 0x00000020L;
        public const long kXMP_Prop_HasLang = 0x00000040L;
        public const long kXMP_Prop_HasType = 0x00000080L;
        public const long kXMP_Prop_ValueIsStruct = 0x00000100L;

        public const long kXMP_Prop_ValueIsArray = 0x00000200L;

        /// <summary>
        /// Equal to kXMP_Prop_ValueIsArray, so an unordered array is a plain array with no ordering
        /// bit, and the helpers have no separate unordered bit to find.
        /// </summary>
        public const long kXMP_Prop_ArrayIsUnordered = kXMP_Prop_ValueIsArray;
        public const long kXMP_Prop_ArrayIsOrdered = 0x00000400L;
        public const long kXMP_Prop_ArrayIsAlternate = 0x00000800L;
        public const long kXMP_Prop_ArrayIsAltText = 0x00001000L;

        public const long kXMP_Prop_InsertBeforeItem = 0x00004000L;
        public const long kXMP_Prop_InsertAfterItem = 0x00008000L;

        public const long kXMP_Prop_IsAlias = 0x00010000L;
        public const long kXMP_Prop_HasAliases = 0x00020000L;
        public const long kXMP_Prop_IsInternal = 0x00040000L;
        public const long kXMP_Prop_IsStable = 0x00100000L;
        public const long kXMP_Prop_IsDerived = 0x00200000L;

        /// <summary>
        /// Internal and at bit 31: 0x80000000 is a positive long, so it is an ordinary flag in the
        /// 64-bit option word, used by NodeIsSchema but not reachable by code outside the assembly.
        /// </summary>
        internal const long kXMP_Prop_SchemaNode = 0x80000000L;

        public const long kXMP_Prop_ArrayFormMask = 0x00001E00L;
        /// <summary>
        /// 0x1F00 is 0x100 | 0x200 | 0x400 | 0x800 | 0x1000, the struct bit plus every array-form
        /// bit; kXMP_Prop_ArrayFormMask is the same without the struct bit.
        /// </summary>
        public const long kXMP_Prop_CompositeMask = 0x00001F00L;
        public const long kXMP_Prop_ImplReservedMask = 0x70000000L;

        // Values for the <i>time_zone_sign</i> in <code>XMP_DateTime</code> structure.
        public const int kXMP_TimeEastOfUTC = +1;
        /// <summary>
        /// Three int sign values: +1 for east of UTC, 0 for UTC itself and -1 for west. Being
        /// const, they can be used in switch case labels.
        /// </summary>
        public const int kXMP_TimeIsUTC = 0;
        public const int kXMP_TimeWestOfUTC = -1;


        /// <summary>
        /// Nested inside XmpInterfaceContents, so it is reached as XmpInterfaceContents.XMP_Macro
        /// and does not clash with Constants.XMP_Macro of the same simple name; its methods have
        /// the same bodies but read this class's constants.
        /// </summary>
        public class XMP_Macro
        {
            public static long SetOption(long var, long opt)
            {
                // Assigning to the by-value var has no effect outside the method, so callers must
                // keep the return value; for example, SetOption(0x200, 0x400) returns 0x600, an
                // ordered array.
                return var = (var | opt);
            }

            public static long ClearOption(long var, long opt)
            {
                // ~opt flips every bit of the mask, so the AND keeps all bits of var except those
                // in opt; ClearOption(0x600, 0x400) returns 0x200.
                return var = ((var) & (~opt) );
            }

            public static bool TestOption(long var, long opt)
            {
                // Any overlap returns true, so passing a mask such as kXMP_Prop_CompositeMask asks
                // whether the value is composite at all, not whether every bit in the mask is set.
                return ((var) & (opt)) != 0;
            }

            public static bool OptionIsSet(long var, long opt)
            {
                return ((var) & (opt)) != 0;
            }

            public static bool OptionIsClear(long var, long opt)
            {
                return ((var) & (opt)) == 0;
            }

            // Test for kXMP_PropValueIsStruct covers special Iterate case of an array of
            // alt-text.
            public static bool IsSimple(long opt)
            {
                // A value with qualifiers or a language is still simple, since
                // kXMP_Prop_HasQualifiers (0x10) and kXMP_Prop_HasLang (0x40) lie outside 0x1F00.
                return ((opt) & kXMP_Prop_CompositeMask) == 0;
            }

            public static bool IsStruct(long opt)
            {
                return ((opt) & kXMP_Prop_ValueIsStruct) != 0;
            }

            public static bool IsArray(long opt)
            {
                return ((opt) & kXMP_Prop_ValueIsArray) != 0;
            }

            // ! Caution: Not IsSet.
            public static bool ArrayIsUnordered(long opt)
            {
                // Because only the ordered bit is checked, this returns true for opt = 0 and for
                // structs; pair it with IsArray when the value must also be an array.
                return ((opt) & kXMP_Prop_ArrayIsOrdered) == 0;
            }

            public static bool ArrayIsOrdered(long opt)
            {
                return ((opt) & kXMP_Prop_ArrayIsOrdered) != 0;
            }

            public static bool ArrayIsAlternate(long opt)
            {
                return ((opt) & kXMP_Prop_ArrayIsAlternate) != 0;
            }

            public static bool ArrayIsAltText(long opt)
            {
                return ((opt) & kXMP_Prop_ArrayIsAltText) != 0;
            }

            public static bool HasQualifiers(long opt)
            {
                return ((opt) & kXMP_Prop_HasQualifiers) != 0;
            }

            public static bool IsQualifier(long opt)
            {
                return ((opt) & kXMP_Prop_IsQualifier) != 0;
            }

            public static bool HasLang(long opt)
            {
                return ((opt) & kXMP_Prop_HasLang) != 0;
            }

            public static bool NodeIsSchema(long opt)
            {
                // opt & 0x80000000 keeps only bit 31 of the 64-bit word, so a negative opt such as
                // -1 also reports a schema node, just as -1 passes every other set-bit test here.
                return ((opt) & kXMP_Prop_SchemaNode) != 0;
            }

            public static bool IsAlias(long opt)
            {
                return ((opt) & kXMP_Prop_IsAlias) != 0;
            }


        }
    }
}
