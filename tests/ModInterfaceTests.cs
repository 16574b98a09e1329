/*
 * Drives ModInterface on sample.pdf and checks the exact content operators it writes for page 1.
 * Each test registers a font or image, sets fill, stroke, path and image state, paints, then calls
 * CloseInterface. SaveAndReadPage1 then saves a copy, reopens it in the same Structure and returns
 * page 1's last content stream, the place where the committed drawing is expected. The expected
 * strings pin the order and formatting of every operator, including state that is written only
 * when it changes.
 */
using System.IO;
using System.Text;
using TalvoDor.PdfStructure.Constants;
using Xunit;

namespace TalvoDor.PdfStructure.Tests
{
    /// <summary>Drawing on pages through Structure.OpenModInterface().</summary>
    public class ModInterfaceTests
    {
        // Saves the open document, reopens the copy and gives page 1's last content stream.
        static string SaveAndReadPage1(Structure structure)
        {
            string output = TestData.TempFile();
            try
            {
                // Saving, closing and reopening makes the stream under test the one read back from
                // disk rather than the in-memory object.
                Assert.Equal(0, structure.OpenPrimitiveInterface().DocumentToFile(output));
                Assert.Equal(0, structure.CloseFile());
                Assert.Equal(0, structure.OpenFile(output));
                var contents = structure.OpenPrimitiveInterface().ObjectHandlePage(1).DictionaryByString("Contents");
                // With several content streams the last one is taken, since that is where an
                // appended drawing is expected.
                if (contents.type == PrmObjectType.PRM_ARRAY_OBJ)
                    contents = contents.ObjectHandleArrayValue((uint)contents.ArrayLength - 1);
                // The array element or the /Contents value may be a reference, so it is resolved
                // before the bytes are read.
                if (contents.type == PrmObjectType.PRM_INDIRECT_OBJ)
                    contents = contents.ObjectHandleReferenceToObject;
                return Encoding.ASCII.GetString(contents.Stream);
            }
            finally { File.Delete(output); }
        }

        static ModInterface Open(Structure structure)
        {
            Assert.Equal(0, structure.OpenFile(TestData.Path("sample.pdf")));
            return structure.OpenModInterface();
        }

        [Fact]
        public void DrawsTextShapesAndAnImageOnPage1()
        {
            using var structure = new Structure();
            var mod = Open(structure);
            // The sample's pages already use F1, so the new font is F2.
            Assert.Equal(0, mod.RegisterFont("Helvetica-Bold", out string font));
            Assert.Equal("F2", font);
            Assert.Equal(0, mod.RegisterImage(TestData.Path("tiny.jpg"), out string image));
            // The first registered image is named Im1.
            Assert.Equal("Im1", image);
            mod.FillColor = ColorName.Red;
            mod.StrokeColor = ColorName.Blue;
            Assert.Equal(0, mod.PaintText(1, 72, 600, 20, "Hello"));
            // Mode 2 fills and strokes, so the rectangle and the ellipse end in B, while the line
            // still ends in S.
            mod.PathRenderingMode = 2;
            Assert.Equal(0, mod.PaintRectangle(1, 72, 400, 200, 100));
            Assert.Equal(0, mod.PaintLine(1, 72, 380, 400, 380));
            // The expected ellipse spans x 10 to 30 and y 20 to 30, centre (20, 25), radii 10 and
            // 5; each quarter is a Bézier curve with control points 0.55228 of a radius from its
            // ends, e.g. 25 + 5 × 0.55228 = 27.7614 and 20 + 10 × 0.55228 = 25.5228.
            Assert.Equal(0, mod.PaintEllipsePos(1, 10, 20, -20, 10));
            // Without a size the image is scaled 16 by 8 and moved to (72, 200), inside its own
            // q/Q pair.
            Assert.Equal(0, mod.PaintImage(1, 72, 200));
            Assert.Equal(0, mod.CloseInterface(true));
            // The text object opens by setting font, spacing, leading, render mode, both colours
            // and line width; '[] 0 d' resets the dash before the first path.
            Assert.Equal(
                "Q\nq\nBT\n/F2 20 Tf\n0 Tc\n0 TL\n0 Tr\n1 0 0 rg\n0 0 1 RG\n1 w\n1 0 0 1 72 600 Tm\n(Hello) Tj\nET\n" +
                "[] 0 d\n72 400 200 100 re B\n72 380 m 400 380 l S\n" +
                "30 25 m\n30 27.7614 25.5228 30 20 30 c\n14.4772 30 10 27.7614 10 25 c\n" +
                "10 22.2386 14.4772 20 20 20 c\n25.5228 20 30 22.2386 30 25 c h B\n" +
                "q 16 0 0 8 72 200 cm /Im1 Do Q\nQ\n",
                SaveAndReadPage1(structure));
        }

        [Fact]
        public void CloseWithFalseLeavesThePagesAsTheyWere()
        {
            using var structure = new Structure();
            var mod = Open(structure);
            mod.RegisterFont("Courier");
            Assert.Equal(0, mod.PaintText(1, 10, 10, "dropped"));
            Assert.Equal(0, mod.PaintRectangle(1, 0, 0, 5, 5));
            Assert.Equal(0, mod.CloseInterface(false));
            // Nothing was committed, so page 1's last stream is still the sample's own.
            Assert.Equal("BT /F1 24 Tf 72 700 Td (Page one) Tj ET", SaveAndReadPage1(structure));
        }

        [Fact]
        public void StateSettersWriteTheirOperators()
        {
            using var structure = new Structure();
            var mod = Open(structure);
            // Times-Roman also becomes F2, and the first text below, given no size, is written at
            // 12.
            mod.RegisterFont("Times-Roman");
            // Two values give gray, five give CMYK of the first four; the array form takes 1, 3 or 4.
            mod.FillColor = new[] { 0.5, 0.7 };
            mod.StrokeColor = new[] { 0.1, 0.2, 0.3, 0.4, 0.9 };
            // The setter method rejects the two-value array that the property accepted.
            Assert.Equal((int)error.MLP_INVALID_ARG_VALUE, mod.SetFillColor(new[] { 0.5, 0.7 }));
            // Successive texts share one text object; WinAnsi lacks the CJK character.
            mod.PaintText(1, 10, 20, "Caf\u00e9 \u4e2d (x)");
            // Size 12 equals the current one, so no Tf is written; spacing 2 and leading 14 become
            // Tc and TL, and the line break becomes T*.
            mod.PaintText(1, 10, 40, 12, 2, 14, "a\nb");
            // EndText closes the shared text object, so ET comes before the path operators.
            Assert.Equal(0, mod.EndText(1));
            mod.PathLineWidth = 2;
            mod.SetPathDash(new[] { 3.0, 1.0 }, 1);
            // Mode 1 only strokes, so the rectangle ends in S.
            mod.PathRenderingMode = 1;
            mod.PaintRectangle(1, 1, 2, 3, 4);
            // A null pattern resets the dash to '[] 0 d'.
            mod.SetPathDash(null);
            // The transparency values are written as a graphics state resource and selected with
            // /GS1 gs.
            mod.SetTransparent(0.5, 0.25);
            mod.PaintLine(1, 0, 0, 9, 9);
            // The image matrix scales the drawn size and moves the position.
            mod.RegisterImage(TestData.Path("tiny.jpg"));
            mod.ImageMatrix = new ImageMatrix { a = 2, b = 0.5f, c = 0.25f, d = 3, e = 5, f = 6 };
            // Width 4 and height 5 scale the matrix, a·4 = 8, b·4 = 2, c·5 = 1.25, d·5 = 15, and e
            // and f shift the position to 10 + 5 = 15 and 10 + 6 = 16, giving '8 2 1.25 15 15 16
            // cm'.
            mod.PaintImage(1, 10, 10, 4, 5);
            Assert.Equal(0, mod.CloseInterface(true));
            Assert.Equal(
                "Q\nq\nBT\n/F2 12 Tf\n0 Tc\n0 TL\n0 Tr\n0.5 g\n0.1 0.2 0.3 0.4 K\n1 w\n" +
                "1 0 0 1 10 20 Tm\n(Caf\\351 ? \\(x\\)) Tj\n" +
                "2 Tc\n14 TL\n1 0 0 1 10 40 Tm\n(a) Tj T* (b) Tj\nET\n" +
                "2 w\n[3 1] 1 d\n1 2 3 4 re S\n[] 0 d\n/GS1 gs\n0 0 m 9 9 l S\nq 8 2 1.25 15 15 16 cm /Im1 Do Q\nQ\n",
                SaveAndReadPage1(structure));
        }

        [Fact]
        public void ErrorsAreReported()
        {
            using var structure = new Structure();
            // The interface opens without a file, but its calls then answer MLP_FILE_NOT_OPENED.
            Assert.Equal((int)error.MLP_FILE_NOT_OPENED, structure.OpenModInterface().RegisterFont("Helvetica"));
            var mod = Open(structure);
            Assert.Equal((int)error.MLP_FONT_NOT_FOUND, mod.PaintText(1, 0, 0, "no font yet"));
            Assert.Equal((int)error.MLP_FONT_FILE_NOT_OPENED, mod.RegisterFont("Helvetica", TestData.Path("missing.ttf")));
            Assert.Equal((int)error.MLP_FILE_NOT_EXISTS, mod.RegisterImage(TestData.Path("missing.jpg")));
            // A file that exists but is not an image gives MLP_INVALID_DATA, unlike a missing one.
            Assert.Equal((int)error.MLP_INVALID_DATA, mod.RegisterImage(TestData.Path("sample.pdf")));
            Assert.Equal(0, mod.RegisterFont("Helvetica", TestData.Path("tiny.jpg"), out string font));
            Assert.Equal(0, mod.RegisterImage(TestData.Path("tiny.jpg")));
            // Pages count from 1 and the sample has two, so 3 and 0 are both out of range.
            Assert.Equal((int)error.MLP_INVALID_PAGE_NUMBER, mod.PaintText(3, 0, 0, "page 3"));
            Assert.Equal((int)error.MLP_INVALID_PAGE_NUMBER, mod.PaintImage(0, 0, 0));
            // An image's name is no font's.
            mod.FontName = "Im1";
            // A name that belongs to no registered font leaves the current font unchanged.
            Assert.Equal(font, mod.FontName);
            Assert.Equal((int)error.MLP_INVALID_ARG_VALUE, mod.SetPathRenderingMode(3));
            Assert.Equal(0, mod.CloseInterface(true));
            // After CloseInterface the interface refuses further drawing.
            Assert.Equal((int)error.MLP_FILE_NOT_OPENED, mod.PaintLine(1, 0, 0, 1, 1));
        }
    }
}
