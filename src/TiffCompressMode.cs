/*
 * Lists TIFF compression choices; each MLP_ member repeats the unprefixed member's value, 0
 * through 3.
 */
namespace TalvoDor.PdfStructure;

public enum TiffCompressMode
{
    TIFF_COMPRESS_NONE,
    TIFF_COMPRESS_JPEG,
    TIFF_COMPRESS_DEFLATE,
    TIFF_COMPRESS_LZW,
    MLP_TIFF_COMPRESS_NONE   = 0,
    MLP_TIFF_COMPRESS_JPEG   = 1,
    MLP_TIFF_COMPRESS_DEFLATE= 2,
    MLP_TIFF_COMPRESS_LZW    = 3,
}
