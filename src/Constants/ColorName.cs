/*
 * Supplies named colours as red-green-blue triples for drawing code, each one a three-element
 * double array whose parts lie between 0 and 1. Every value is written as an 8-bit channel from 0
 * to 255 divided by 255.0, so the arrays hold fractions rather than byte values. The order is red,
 * green, blue, as Red, Green and Blue show with {1,0,0}, {0,1,0} and {0,0,1}. All members are
 * static, so callers read the fields directly and never need an instance. Several names share
 * identical values, yet each field holds its own separate array.
 */
namespace TalvoDor.PdfStructure.Constants
{
    /// <summary>
    /// The class holds no instance state; all of its colour data sits in static readonly fields,
    /// built once when the type is first initialized and shared by every caller in the process.
    /// </summary>
    public class ColorName
    {
        /// <summary>
        /// Creating an instance gives nothing useful, since no field is per-instance; the
        /// constructor takes no arguments and does no work.
        /// </summary>
        public ColorName()
        {
        }

        /// <summary>
        /// Each channel is divided by 255.0, a double literal, which forces floating-point
        /// division; writing 240 / 255 would use integer division and give 0 for every channel
        /// below 255. For this entry, 240/255.0 ≈ 0.941, 248/255.0 ≈ 0.973 and 255/255.0 = 1.0.
        /// Readonly only stops the reference from being reassigned: any caller can still write
        /// AliceBlue[0] = 0, and every other user of the field would see that change for the rest
        /// of the process. Treat the elements as read-only and copy the array before altering it.
        /// </summary>
        public static readonly double[] AliceBlue = { 240 / 255.0, 248 / 255.0, 255 / 255.0 };
        public static readonly double[] AntiqueWhite = { 250 / 255.0, 235 / 255.0, 215 / 255.0 };
        public static readonly double[] Aquamarine = { 127 / 255.0, 255 / 255.0, 212 / 255.0 };
        public static readonly double[] Azure = { 240 / 255.0, 255 / 255.0, 255 / 255.0 };
        public static readonly double[] Beige = { 245 / 255.0, 245 / 255.0, 220 / 255.0 };
        public static readonly double[] Bisque = { 255 / 255.0, 228 / 255.0, 196 / 255.0 };
        /// <summary>
        /// Zero channels are written here and in a few other rows as the bare literal 0, while most
        /// rows write 0 / 255.0; both give 0.0 in a double array, so the choice changes no value.
        /// </summary>
        public static readonly double[] Black = { 0, 0, 0 };
        public static readonly double[] BlanchedAlmond = { 255 / 255.0, 235 / 255.0, 205 / 255.0 };
        /// <summary>
        /// Blue is {0, 0, 1.0}, so index 2 holds the blue channel; consumers must read every triple
        /// in red, green, blue order.
        /// </summary>
        public static readonly double[] Blue = { 0, 0, 255 / 255.0 };
        public static readonly double[] BlueViolet = { 138 / 255.0, 43 / 255.0, 226 / 255.0 };
        public static readonly double[] Brown = { 165 / 255.0, 42 / 255.0, 42 / 255.0 };
        public static readonly double[] Burlywood = { 222 / 255.0, 184 / 255.0, 135 / 255.0 };
        public static readonly double[] CadetBlue = { 95 / 255.0, 158 / 255.0, 160 / 255.0 };
        public static readonly double[] Chartreuse = { 127 / 255.0, 255 / 255.0, 0 };
        public static readonly double[] Chocolate = { 210 / 255.0, 105 / 255.0, 30 / 255.0 };
        /// <summary>
        /// Coral works out as 255/255.0 = 1.0, 127/255.0 ≈ 0.498 and 80/255.0 ≈ 0.314; a channel of
        /// 127 lands just under one half, since exactly one half would need 127.5.
        /// </summary>
        public static readonly double[] Coral = { 255 / 255.0, 127 / 255.0, 80 / 255.0 };
        public static readonly double[] CornflowerBlue = { 100 / 255.0, 149 / 255.0, 237 / 255.0 };
        public static readonly double[] Cornsilk = { 255 / 255.0, 248 / 255.0, 220 / 255.0 };
        public static readonly double[] Cyan = { 0 / 255.0, 255 / 255.0, 255 / 255.0 };
        public static readonly double[] DarkBlue = { 0 / 255.0, 0 / 255.0, 139 / 255.0 };
        public static readonly double[] DarkCyan = { 0 / 255.0, 139 / 255.0, 139 / 255.0 };
        public static readonly double[] DarkGoldenrod = { 184 / 255.0, 134 / 255.0, 11 / 255.0 };
        /// <summary>
        /// DarkGray and DarkGrey, like the other Gray/Grey spelling pairs below, hold equal values
        /// in two separate array objects. Comparing colours with == or ReferenceEquals on the
        /// arrays finds them unequal, so compare element by element instead. Changing one
        /// spelling's values does not change its twin, so an edit to either must be repeated in the
        /// other to keep them matching.
        /// </summary>
        public static readonly double[] DarkGray = { 169 / 255.0, 169 / 255.0, 169 / 255.0 };
        public static readonly double[] DarkGreen = { 0 / 255.0, 100 / 255.0, 0 / 255.0 };
        public static readonly double[] DarkGrey = { 169 / 255.0, 169 / 255.0, 169 / 255.0 };
        public static readonly double[] DarkKhaki = { 189 / 255.0, 183 / 255.0, 107 / 255.0 };
        public static readonly double[] DarkMagenta = { 139 / 255.0, 0 / 255.0, 139 / 255.0 };
        public static readonly double[] DarkOliveGreen = { 85 / 255.0, 107 / 255.0, 47 / 255.0 };
        public static readonly double[] DarkOrange = { 255 / 255.0, 140 / 255.0, 0 / 255.0 };
        public static readonly double[] DarkOrchid = { 153 / 255.0, 50 / 255.0, 204 / 255.0 };
        public static readonly double[] DarkRed = { 139 / 255.0, 0 / 255.0, 0 / 255.0 };
        public static readonly double[] DarkSalmon = { 233 / 255.0, 150 / 255.0, 122 / 255.0 };
        public static readonly double[] DarkSeaGreen = { 143 / 255.0, 188 / 255.0, 143 / 255.0 };
        public static readonly double[] DarkSlateBlue = { 72 / 255.0, 61 / 255.0, 139 / 255.0 };
        public static readonly double[] DarkSlateGray = { 47 / 255.0, 79 / 255.0, 79 / 255.0 };
        /// <summary>
        /// DarkSlateGray and DarkSlateGrey repeat {47, 79, 79}/255.0 ≈ {0.184, 0.310, 0.310} as two
        /// arrays, so the comparison and editing rule given for DarkGray applies here too.
        /// </summary>
        public static readonly double[] DarkSlateGrey = { 47 / 255.0, 79 / 255.0, 79 / 255.0 };
        public static readonly double[] DarkTurquoise = { 0 / 255.0, 206 / 255.0, 209 / 255.0 };
        public static readonly double[] DarkViolet = { 148 / 255.0, 0 / 255.0, 211 / 255.0 };
        public static readonly double[] DeepPink = { 255 / 255.0, 20 / 255.0, 147 / 255.0 };
        public static readonly double[] DeepSkyBlue = { 0 / 255.0, 191 / 255.0, 255 / 255.0 };
        public static readonly double[] DimGray = { 105 / 255.0, 105 / 255.0, 105 / 255.0 };
        public static readonly double[] DimGrey = { 105 / 255.0, 105 / 255.0, 105 / 255.0 };
        public static readonly double[] DodgerBlue = { 30 / 255.0, 144 / 255.0, 255 / 255.0 };
        public static readonly double[] Firebrick = { 178 / 255.0, 34 / 255.0, 34 / 255.0 };
        public static readonly double[] FloralWhite = { 255 / 255.0, 250 / 255.0, 240 / 255.0 };
        public static readonly double[] ForestGreen = { 34 / 255.0, 139 / 255.0, 34 / 255.0 };
        public static readonly double[] Gainsboro = { 220 / 255.0, 220 / 255.0, 220 / 255.0 };
        public static readonly double[] GhostWhite = { 248 / 255.0, 248 / 255.0, 255 / 255.0 };
        public static readonly double[] Gold = { 255 / 255.0, 215 / 255.0, 0 / 255.0 };
        public static readonly double[] Goldenrod = { 218 / 255.0, 165 / 255.0, 32 / 255.0 };
        /// <summary>
        /// Gray sits at 190 per channel, between DarkGray at 169 and LightGray at 211. Within this
        /// table the Dark prefix gives the lower level and the Light prefix the higher one, and
        /// DimGray at 105 is the lowest gray. For this entry, 190/255.0 ≈ 0.745.
        /// </summary>
        public static readonly double[] Gray = { 190 / 255.0, 190 / 255.0, 190 / 255.0 };
        public static readonly double[] Green = { 0 / 255.0, 255 / 255.0, 0 / 255.0 };
        public static readonly double[] GreenYellow = { 173 / 255.0, 255 / 255.0, 47 / 255.0 };
        public static readonly double[] Grey = { 190 / 255.0, 190 / 255.0, 190 / 255.0 };
        public static readonly double[] Honeydew = { 240 / 255.0, 255 / 255.0, 240 / 255.0 };
        public static readonly double[] HotPink = { 255 / 255.0, 105 / 255.0, 180 / 255.0 };
        public static readonly double[] IndianRed = { 205 / 255.0, 92 / 255.0, 92 / 255.0 };
        public static readonly double[] Ivory = { 255 / 255.0, 255 / 255.0, 240 / 255.0 };
        public static readonly double[] Khaki = { 240 / 255.0, 230 / 255.0, 140 / 255.0 };
        public static readonly double[] Lavender = { 230 / 255.0, 230 / 255.0, 250 / 255.0 };
        public static readonly double[] LavenderBlush = { 255 / 255.0, 240 / 255.0, 245 / 255.0 };
        public static readonly double[] LawnGreen = { 124 / 255.0, 252 / 255.0, 0 / 255.0 };
        public static readonly double[] LemonChiffon = { 255 / 255.0, 250 / 255.0, 205 / 255.0 };
        public static readonly double[] LightBlue = { 173 / 255.0, 216 / 255.0, 230 / 255.0 };
        public static readonly double[] LightCoral = { 240 / 255.0, 128 / 255.0, 128 / 255.0 };
        public static readonly double[] LightCyan = { 224 / 255.0, 255 / 255.0, 255 / 255.0 };
        public static readonly double[] LightGoldenrod = { 238 / 255.0, 221 / 255.0, 130 / 255.0 };
        public static readonly double[] LightGoldenrodYellow = { 250 / 255.0, 250 / 255.0, 210 / 255.0 };
        public static readonly double[] LightGray = { 211 / 255.0, 211 / 255.0, 211 / 255.0 };
        public static readonly double[] LightGreen = { 144 / 255.0, 238 / 255.0, 144 / 255.0 };
        public static readonly double[] LightGrey = { 211 / 255.0, 211 / 255.0, 211 / 255.0 };
        public static readonly double[] LightPink = { 255 / 255.0, 182 / 255.0, 193 / 255.0 };
        public static readonly double[] LightSalmon = { 255 / 255.0, 160 / 255.0, 122 / 255.0 };
        public static readonly double[] LightSeaGreen = { 32 / 255.0, 178 / 255.0, 170 / 255.0 };
        public static readonly double[] LightSkyBlue = { 135 / 255.0, 206 / 255.0, 250 / 255.0 };
        public static readonly double[] LightSlateBlue = { 132 / 255.0, 112 / 255.0, 255 / 255.0 };
        public static readonly double[] LightSlateGray = { 119 / 255.0, 136 / 255.0, 153 / 255.0 };
        public static readonly double[] LightSlateGrey = { 119 / 255.0, 136 / 255.0, 153 / 255.0 };
        public static readonly double[] LightSteelBlue = { 176 / 255.0, 196 / 255.0, 222 / 255.0 };
        public static readonly double[] LightYellow = { 255 / 255.0, 255 / 255.0, 224 / 255.0 };
        public static readonly double[] LimeGreen = { 50 / 255.0, 205 / 255.0, 50 / 255.0 };
        public static readonly double[] Linen = { 250 / 255.0, 240 / 255.0, 230 / 255.0 };
        public static readonly double[] Magenta = { 255 / 255.0, 0 / 255.0, 255 / 255.0 };
        public static readonly double[] Maroon = { 176 / 255.0, 48 / 255.0, 96 / 255.0 };
        public static readonly double[] MediumAquamarine = { 102 / 255.0, 205 / 255.0, 170 / 255.0 };
        public static readonly double[] MediumBlue = { 0 / 255.0, 0 / 255.0, 205 / 255.0 };
        public static readonly double[] MediumOrchid = { 186 / 255.0, 85 / 255.0, 211 / 255.0 };
        public static readonly double[] MediumPurple = { 147 / 255.0, 112 / 255.0, 219 / 255.0 };
        public static readonly double[] MediumSeaGreen = { 60 / 255.0, 179 / 255.0, 113 / 255.0 };
        public static readonly double[] MediumSlateBlue = { 123 / 255.0, 104 / 255.0, 238 / 255.0 };
        public static readonly double[] MediumSpringGreen = { 0 / 255.0, 250 / 255.0, 154 / 255.0 };
        public static readonly double[] MediumTurquoise = { 72 / 255.0, 209 / 255.0, 204 / 255.0 };
        public static readonly double[] MediumVioletRed = { 199 / 255.0, 21 / 255.0, 133 / 255.0 };
        public static readonly double[] MidnightBlue = { 25 / 255.0, 25 / 255.0, 112 / 255.0 };
        public static readonly double[] MintCream = { 245 / 255.0, 255 / 255.0, 250 / 255.0 };
        public static readonly double[] MistyRose = { 255 / 255.0, 228 / 255.0, 225 / 255.0 };
        public static readonly double[] Moccasin = { 255 / 255.0, 228 / 255.0, 181 / 255.0 };
        public static readonly double[] NavajoWhite = { 255 / 255.0, 222 / 255.0, 173 / 255.0 };
        /// <summary>
        /// Navy and NavyBlue are the same triple, {0, 0, 128/255.0 ≈ 0.502}, stored as two distinct
        /// arrays in the same way as the Gray/Grey pairs.
        /// </summary>
        public static readonly double[] Navy = { 0 / 255.0, 0 / 255.0, 128 / 255.0 };
        public static readonly double[] NavyBlue = { 0 / 255.0, 0 / 255.0, 128 / 255.0 };
        public static readonly double[] OldLace = { 253 / 255.0, 245 / 255.0, 230 / 255.0 };
        public static readonly double[] OliveDrab = { 107 / 255.0, 142 / 255.0, 35 / 255.0 };
        public static readonly double[] Orange = { 255 / 255.0, 165 / 255.0, 0 / 255.0 };
        public static readonly double[] OrangeRed = { 255 / 255.0, 69 / 255.0, 0 / 255.0 };
        public static readonly double[] Orchid = { 218 / 255.0, 112 / 255.0, 214 / 255.0 };
        public static readonly double[] PaleGoldenrod = { 238 / 255.0, 232 / 255.0, 170 / 255.0 };
        public static readonly double[] PaleGreen = { 152 / 255.0, 251 / 255.0, 152 / 255.0 };
        public static readonly double[] PaleTurquoise = { 175 / 255.0, 238 / 255.0, 238 / 255.0 };
        public static readonly double[] PaleVioletRed = { 219 / 255.0, 112 / 255.0, 147 / 255.0 };
        public static readonly double[] PapayaWhip = { 255 / 255.0, 239 / 255.0, 213 / 255.0 };
        public static readonly double[] PeachPuff = { 255 / 255.0, 218 / 255.0, 185 / 255.0 };
        public static readonly double[] Peru = { 205 / 255.0, 133 / 255.0, 63 / 255.0 };
        public static readonly double[] Pink = { 255 / 255.0, 192 / 255.0, 203 / 255.0 };
        public static readonly double[] Plum = { 221 / 255.0, 160 / 255.0, 221 / 255.0 };
        public static readonly double[] PowderBlue = { 176 / 255.0, 224 / 255.0, 230 / 255.0 };
        public static readonly double[] Purple = { 160 / 255.0, 32 / 255.0, 240 / 255.0 };
        public static readonly double[] Red = { 255 / 255.0, 0 / 255.0, 0 / 255.0 };
        public static readonly double[] RosyBrown = { 188 / 255.0, 143 / 255.0, 143 / 255.0 };
        public static readonly double[] RoyalBlue = { 65 / 255.0, 105 / 255.0, 225 / 255.0 };
        public static readonly double[] SaddleBrown = { 139 / 255.0, 69 / 255.0, 19 / 255.0 };
        public static readonly double[] Salmon = { 250 / 255.0, 128 / 255.0, 114 / 255.0 };
        public static readonly double[] SandyBrown = { 244 / 255.0, 164 / 255.0, 96 / 255.0 };
        public static readonly double[] SeaGreen = { 46 / 255.0, 139 / 255.0, 87 / 255.0 };
        public static readonly double[] Seashell = { 255 / 255.0, 245 / 255.0, 238 / 255.0 };
        public static readonly double[] Sienna = { 160 / 255.0, 82 / 255.0, 45 / 255.0 };
        public static readonly double[] SkyBlue = { 135 / 255.0, 206 / 255.0, 235 / 255.0 };
        public static readonly double[] SlateBlue = { 106 / 255.0, 90 / 255.0, 205 / 255.0 };
        public static readonly double[] SlateGray = { 112 / 255.0, 128 / 255.0, 144 / 255.0 };
        public static readonly double[] SlateGrey = { 112 / 255.0, 128 / 255.0, 144 / 255.0 };
        public static readonly double[] Snow = { 255 / 255.0, 250 / 255.0, 250 / 255.0 };
        public static readonly double[] SpringGreen = { 0 / 255.0, 255 / 255.0, 127 / 255.0 };
        public static readonly double[] SteelBlue = { 70 / 255.0, 130 / 255.0, 180 / 255.0 };
        public static readonly double[] Tan = { 210 / 255.0, 180 / 255.0, 140 / 255.0 };
        public static readonly double[] Thistle = { 216 / 255.0, 191 / 255.0, 216 / 255.0 };
        public static readonly double[] Tomato = { 255 / 255.0, 99 / 255.0, 71 / 255.0 };
        public static readonly double[] Turquoise = { 64 / 255.0, 224 / 255.0, 208 / 255.0 };
        public static readonly double[] Violet = { 238 / 255.0, 130 / 255.0, 238 / 255.0 };
        public static readonly double[] VioletRed = { 208 / 255.0, 32 / 255.0, 144 / 255.0 };
        public static readonly double[] Wheat = { 245 / 255.0, 222 / 255.0, 179 / 255.0 };
        /// <summary>
        /// White is exactly {1.0, 1.0, 1.0} because 255/255.0 is exact in double arithmetic; with
        /// Black at {0,0,0} it marks the two ends of the range that every other triple lies inside.
        /// </summary>
        public static readonly double[] White = { 255 / 255.0, 255 / 255.0, 255 / 255.0 };
        public static readonly double[] WhiteSmoke = { 245 / 255.0, 245 / 255.0, 245 / 255.0 };
        public static readonly double[] Yellow = { 255 / 255.0, 255 / 255.0, 0 / 255.0 };
        /// <summary>
        /// YellowGreen is {154, 205, 50} over 255.0, about {0.604, 0.804, 0.196}. A new colour
        /// added to the table should keep the same three-element, divide-by-255.0 form, so that
        /// consumers reading indexes 0 to 2 keep working.
        /// </summary>
        public static readonly double[] YellowGreen = { 154 / 255.0, 205 / 255.0, 50 / 255.0 };
    }
}
