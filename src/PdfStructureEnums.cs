/*
 * Enum code sets for a PDF rendering and structure API: page boxes, callback kinds, canvas origin,
 * glyph handling, document and library queries, open usage, picture options and size units. Every
 * member has a fixed number. Several enums give one number two names, often a plain name beside an
 * MLP_ one. A switch can therefore hold only one of each pair, and ToString on such a value may
 * return either name. One delegate gives the signature for a page-picture callback taking three
 * ints.
 */
namespace TalvoDor.PdfStructure
{
    /// <summary>
    /// The first five names follow the same order as PictureOpt PICTURE_USE_MEDIABOX to
    /// PICTURE_USE_ARTBOX (20 to 24), so value + 20 gives the matching option for those five.
    /// MEDIA_CROP (5) pairs with PICTURE_USE_MEDIA_CROP (43), not with 25, which is PIXEL_SIZE_X.
    /// </summary>
    public enum BoundaryBox
    {
        MEDIA_BOX = 0,
        CROP_BOX = 1,
        BLEED_BOX = 2,
        TRIM_BOX = 3,
        ART_BOX = 4,
        MEDIA_CROP = 5
    }

    /// <summary>
    /// Values 1–3 are kept apart from the 101–104 group and 201.
    /// </summary>
    public enum CallbackMode
    {
        RENDERING_CB = 1,
        PROGRESS_CB = 2,
        RENDERED_CB = 3,
        DRAW_STROKE_PATH_CB = 101,
        DEFINE_IMAGE_TILE_CB = 102,
        DEFINE_MASK_IMAGE_TILE_CB = 103,
        DRAW_TILED_IMAGE_CB = 104,
        PAGE_PICT_CREATED_CB = 201,
        /// <summary>
        /// Aliases restating the numbers above, so MLP_RENDERING_CB == RENDERING_CB and so on.
        /// </summary>
        MLP_RENDERING_CB = 1,
        MLP_PROGRESS_CB = 2,
        MLP_RENDERED_CB = 3,
        MLP_DRAW_STROKE_PATH_CB = 101,
        MLP_DEFINE_IMAGE_TILE_CB = 102,
        MLP_DEFINE_MASK_IMAGE_TILE_CB = 103,
        MLP_DRAW_TILED_IMAGE_CB = 104,
        MLP_PAGE_PICT_CREATED_CB = 201
    }

    public enum CanvasOrigin
    {
        CORIGIN_CENTER = 0,
        CORIGIN_LEFT_TOP = 1,
        CORIGIN_LEFT_BOTTOM = 2,
        CORIGIN_RIGHT_TOP = 3,
        CORIGIN_RIGHT_BOTTOM = 4
    }

    /// <summary>
    /// Each _WO_T3 value is its plain counterpart plus 4 (0→4, 1→5, 2→6), so bit 2 separates the
    /// two groups.
    /// </summary>
    public enum Cid0GlyphMode
    {
        SHOW_NOTDEF_GLYPH = 0,
        REPLACE_TO_BLANK_GLYPH = 1,
        IGNORE_CID_0_GLYPH = 2,
        SHOW_NOTDEF_GLYPH_WO_T3 = 4,
        REPLACE_TO_BLANK_GLYPH_WO_T3 = 5,
        IGNORE_CID_0_GLYPH_WO_T3 = 6
    }

    /// <summary>
    /// MLP_OCG_PROPERTY (1206) is the only code here with no plain-named twin, and no name holds
    /// 1208–1210.
    /// </summary>
    public enum DocumentOpt
    {
        PERMISSION_FLAG = 1201,
        OCG_COUNT = 1202,
        GLYPH_NOT_FOUND_COUNT = 1203,
        PDF_AUTHOR = 1204,
        NEEDS_PASSWORD = 1205,
        PRINT_RESTRICTION = 1207,
        DOCUMENT_TITLE = 1211,
        CREATION_DATE = 1212,
        MODIFICATION_DATE = 1213,
        ENCRYPT_VERSION = 1214,
        ENCRYPT_REVISION = 1215,
        PDF_VERSION = 1216,
        DOCUMENT_TITLE_LEN = 1217,
        DOCUMENT_TITLE_W = 1218,
        MLP_PERMISSION_FLAG = 1201,
        MLP_OCG_COUNT = 1202,
        MLP_GLYPH_NOT_FOUND_COUNT = 1203,
        MLP_PDF_AUTHOR = 1204,
        MLP_NEEDS_PASSWORD = 1205,
        MLP_OCG_PROPERTY = 1206,
        MLP_PRINT_RESTRICTION = 1207,
        MLP_DOCUMENT_TITLE = 1211,
        MLP_CREATION_DATE = 1212,
        MLP_MODIFICATION_DATE = 1213,
        MLP_ENCRYPT_VERSION = 1214,
        MLP_ENCRYPT_REVISION = 1215,
        MLP_PDF_VERSION = 1216,
        MLP_DOCUMENT_TITLE_LEN = 1217,
        MLP_DOCUMENT_TITLE_W = 1218
    }

    /// <summary>
    /// The 101–105 thread codes repeat the same numbers as the thread entries in PictureOpt.
    /// </summary>
    public enum LibraryOpt
    {
        LOGICAL_CPU_COUNT = 101,
        THREAD_SPLIT_PAGE = 102,
        THREAD_SPLIT_PAGE_COUNT = 103,
        THREAD_EACH_PAGE = 104,
        THREAD_EACH_PAGE_COUNT = 105,
        LICENSE_ERROR_INFO = 1201,
        MLP_LICENSE_ERROR_INFO = 1201
    }

    public enum OpenUsage
    {
        OPEN_USAGE_VIEW = 1,
        OPEN_USAGE_PRINT = 2,
        OPEN_USAGE_EXPORT = 3,
        OPEN_USAGE_EXTRACT = 4
    }

    public delegate void PagePictCreatedCB(int index, int pageNumber, int error);

    /// <summary>
    /// Numbers are not contiguous. No names hold 34–35, 39–42, 46, 48–50 or 59, and the groups jump
    /// to 101, 301 and 1001.
    /// </summary>
    public enum PictureOpt
    {
        PICTURE_RGB = 0,
        PICTURE_GRAY = 1,
        PICTURE_DITHER = 2,
        PICTURE_BW = 3,
        PICTURE_FAXG3 = 4,
        PICTURE_FAXG4 = 5,
        COMPRESS_NONE = 6,
        COMPRESS_JPEG = 7,
        COMPRESS_DEFLATE = 8,
        COMPRESS_LZW = 9,
        JPEG_QUALITY = 10,
        RESOLUTION_DPI = 11,
        RESOLUTION_XDPI = 12,
        RESOLUTION_YDPI = 13,
        CANVAS_XY = 14,
        CANVAS_X = 15,
        CANVAS_Y = 16,
        PICTURE_XSIZE = 17,
        PICTURE_YSIZE = 18,
        PICTURE_SIZE_UNIT = 19,
        PICTURE_USE_MEDIABOX = 20,
        PICTURE_USE_CROPBOX = 21,
        PICTURE_USE_BLEEDBOX = 22,
        PICTURE_USE_TRIMBOX = 23,
        PICTURE_USE_ARTBOX = 24,
        PIXEL_SIZE_X = 25,
        PIXEL_SIZE_Y = 26,
        FILL_PATH_AA = 27,
        NOT_DEF_GLYPH = 28,
        /// <summary>
        /// Same value as NOT_DEF_GLYPH. The two names are interchangeable.
        /// </summary>
        CID_0_GLYPH = 28,
        TRUNCATE_PAGE_BBOX = 29,
        PAGE_CLIP_VALUE = 30,
        STROKEPATH_MINIMUM_LINE_WIDTH = 31,
        THRESHOLD_BITONAL = 32,
        THRESHOLD_DITHER = 33,
        PICTURE_CMYK = 36,
        ANTIALIAS_LEVEL = 37,
        DATA_COMPRESSION_LEVEL = 38,
        PICTURE_USE_MEDIA_CROP = 43,
        OCG_USAGE = 44,
        TEXT_ANTIALIAS = 45,
        XY_PIXEL_SIZE_MEM = 47,
        WATERMARK_TEXT_FILL = 51,
        WATERMARK_TEXT_STROKE = 52,
        BITMAP_IMG_FORMAT = 53,
        CANVAS_ORIGIN = 54,
        USE_ZERO_LINE_WIDTH = 55,
        GRAPHIC_ANTIALIAS_LEVEL = 56,
        TEXT_ANTIALIAS_LEVEL = 57,
        BIGTIFF_CREATION_FLAG = 58,
        ROTATE_PAGE_IMAGE = 60,
        AREA_AVERAGE_FOR_IMG = 61,
        CLIP_BBOX_UNION = 62,
        TRANSPARENT_PICT = 63,
        /// <summary>
        /// Same numbers as LibraryOpt LOGICAL_CPU_COUNT to THREAD_EACH_PAGE_COUNT.
        /// </summary>
        LOGICAL_CPU_COUNT = 101,
        THREAD_SPLIT_PAGE = 102,
        THREAD_SPLIT_PAGE_COUNT = 103,
        THREAD_EACH_PAGE = 104,
        THREAD_EACH_PAGE_COUNT = 105,
        PDF_RESOLUTION = 301,
        PDF_RESOLUTION_X = 302,
        PDF_RESOLUTION_Y = 303,
        PDF_IMAGE_FORMAT = 304,
        /// <summary>
        /// The callback-enable switches form their own range, 1001–1008.
        /// </summary>
        STROKEPATH_ENABLE_CALLBACK = 1001,
        TILE_IMAGE_ENABLE_CALLBACK = 1002,
        TILE_MASK_IMG_ENABLE_CALLBACK = 1003,
        TILING_ENABLE_CALLBACK = 1004,
        TILING_IGNORE_PROCESS = 1005,
        SUPPRESS_ALPHA_CHANNEL_ON_CB = 1006,
        PAGE_PICT_CREATED_ENABLE_CALLBACK = 1007,
        ONE_PAGE_CREATED_CALLBACK_ENABLE = 1008
    }

    /// <summary>
    /// Each MLP_ unit equals the plain unit of the same suffix (1 percent, 2 inch, 3 mm).
    /// </summary>
    public enum PictureUnit
    {
        PICTURE_UNIT_PERCENT = 1,
        PICTURE_UNIT_INCH = 2,
        PICTURE_UNIT_MM = 3,
        MLP_PICTURE_UNIT_PERCENT = 1,
        MLP_PICTURE_UNIT_INCH = 2,
        MLP_PICTURE_UNIT_MM = 3
    }
}
