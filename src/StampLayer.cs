/*
 * Numbers stamp layers 0 to 3 in declaration order, StampLayerUnknown last.
 */
namespace TalvoDor.PdfStructure;

public enum StampLayer
{
    StampLayerAnnotation,
    StampLayerForeground,
    StampLayerBackground,
    StampLayerUnknown,
}
