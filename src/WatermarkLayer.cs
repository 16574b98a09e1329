/*
 * Numbers watermark layers 0 to 2; WML_NO_PAINT, the default value, is 0.
 */
namespace TalvoDor.PdfStructure;

public enum WatermarkLayer
{
    WML_NO_PAINT,
    WML_FOREGROUND,
    WML_BACKGROUND,
}
