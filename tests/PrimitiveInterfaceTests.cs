/*
 * Exercises PrimitiveInterface, the object-level view of a PDF: text dumps of catalog, trailer,
 * information dictionary and numbered objects, the classic and stream forms of the
 * cross-reference, navigation by object handles, and writing a stream back and saving. sample.pdf
 * has a classic table with an incremental update, xstream.pdf keeps its cross-reference and
 * catalog in streams, and plain.pdf lacks metadata. Handles are followed through
 * DictionaryByString, ObjectHandleArrayValue and ObjectHandleReferenceToObject, and absent entries
 * come back as PRM_UNKNOWN_OBJ handles.
 */
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace TalvoDor.PdfStructure.Tests
{
    /// <summary>Dumps, cross-reference, object handles, streams and saving through PrimitiveInterface.</summary>
    public class PrimitiveInterfaceTests
    {
        /// <summary>
        /// Dumps put single spaces between tokens and keep the file's key order, so the whole line
        /// is compared.
        /// </summary>
        const string Catalog = "<< /Type /Catalog /Pages 2 0 R /Metadata 7 0 R /OCProperties << /OCGs [ 8 0 R 9 0 R ] /D << /Order [ 8 0 R 9 0 R ] >> >> >>";

        [Fact]
        public void DumpsTheCatalogTrailerAndObjects()
        {
            using var structure = new Structure();
            Assert.Equal(0, structure.OpenFile(TestData.Path("sample.pdf")));
            var prm = structure.OpenPrimitiveInterface();
            Assert.Equal(Catalog, prm.StringCatalog());
            // /Prev points at an earlier cross-reference section, so the sample was updated
            // incrementally.
            Assert.Equal("<< /Size 12 /Root 1 0 R /Info 11 0 R /Prev 1338 >>", prm.StringTrailer());
            Assert.Equal("10 0 obj << /Type /Font /Subtype /Type1 /BaseFont /Helvetica >> endobj", prm.StringNumberedObject(10));
            // StringStream gives only the stream's data as text, without dictionary or stream
            // keywords.
            Assert.Equal("BT /F1 24 Tf 72 700 Td (Page one) Tj ET", prm.StringStream(5));
        }

        [Fact]
        public void PrettyPutsEachEntryOnItsOwnLine()
        {
            using var structure = new Structure();
            structure.OpenFile(TestData.Path("sample.pdf"));
            var prm = structure.OpenPrimitiveInterface();
            // With pretty set, each entry and array item goes on its own line, indented two spaces
            // per nesting level.
            Assert.Equal("<<\n  /Title (Sample, updated)\n  /Author (TalvoDor)\n  /ModDate (D:20260801000000Z)\n>>", prm.StringDocumentInformation(true));
            Assert.Equal("2 0 obj\n<<\n  /Type /Pages\n  /Kids [\n    3 0 R\n    4 0 R\n  ]\n  /Count 2\n>>\nendobj", prm.StringNumberedObject(2, true));
        }

        [Fact]
        public void DumpsAnswerNegativeCodesWithoutObjectOrDocument()
        {
            using var structure = new Structure();
            // The out overloads return the status code; before OpenFile it is MLP_FILE_NOT_OPENED.
            Assert.Equal((int)error.MLP_FILE_NOT_OPENED, structure.OpenPrimitiveInterface().StringCatalog(false, out _));
            structure.OpenFile(TestData.Path("plain.pdf"));
            var prm = structure.OpenPrimitiveInterface();
            // A missing object gives a negative code and leaves the out string null.
            Assert.True(prm.StringNumberedObject(99, out string none) < 0);
            Assert.Null(none);
            // Object 1 of plain.pdf has no stream and the file gives no information dictionary, so
            // both dumps fail.
            Assert.True(prm.StringStream(1, out _) < 0);
            Assert.True(prm.StringDocumentInformation(false, out _) < 0);
            Assert.True(prm.NumberedObjectHasStream(6));
            Assert.False(prm.NumberedObjectHasStream(1));
            // Once closed, the interface answers as one opened without a file.
            prm.CloseInterface();
            Assert.Equal((int)error.MLP_FILE_NOT_OPENED, prm.StringCatalog(false, out _));
        }

        [Fact]
        public void ReadsTheClassicXrefTable()
        {
            using var structure = new Structure();
            structure.OpenFile(TestData.Path("sample.pdf"));
            var prm = structure.OpenPrimitiveInterface();
            Assert.True(prm.IsXrefTable());
            Assert.False(prm.IsXrefStream());
            // The offset is that of the latest section, whose table lists only objects 0 and 11.
            Assert.Equal(1752, prm.GetXrefOffset());
            var entries = prm.XrefTable();
            // Each entry prints the object number right-aligned in five columns, a ten-digit
            // offset, a five-digit generation and f or n.
            Assert.Equal(new[] { "    0: 0000000000 65535 f", "   11: 0000001657 00000 n" }, entries.Select(e => e.ToString()));
            Assert.Equal("xref\n0 1\n0000000000 65535 f\n11 1\n0000001657 00000 n", prm.StringXref());
            // A file with a classic table has no stream rows, so this is null, and the reverse
            // holds for xstream.pdf.
            Assert.Null(prm.XrefStream());
        }

        [Fact]
        public void ReadsTheXrefStreamRows()
        {
            using var structure = new Structure();
            structure.OpenFile(TestData.Path("xstream.pdf"));
            var prm = structure.OpenPrimitiveInterface();
            // The out parameters give the cross-reference stream's own object, 7 0.
            Assert.True(prm.IsXrefStream(out int num, out int gen));
            Assert.Equal((7, 0), (num, gen));
            Assert.False(prm.IsXrefTable());
            Assert.Equal(367, prm.GetXrefOffset());
            Assert.Null(prm.XrefTable());
            // The out overload reports the absent table as MLP_NO_DATA.
            Assert.Equal((int)error.MLP_NO_DATA, prm.XrefTable(out _));
            var entries = prm.XrefStream();
            // Object 4 has no row, so rows are listed as stored, not filled in.
            Assert.Equal(new[] { 0, 1, 2, 3, 5, 6, 7 }, entries.Select(e => e.num));
            // f marks a free entry, n one at a byte offset and c one kept inside an object stream.
            Assert.Equal("fnccnnn", new string(entries.Select(e => e.type).ToArray()));
            Assert.Equal((1, 1), (entries[3].ofs, entries[3].gen));   // object stream 1, index 1
            // The cross-reference stream, object 7, sits at 367, the offset GetXrefOffset gives.
            Assert.Equal(367, entries[6].ofs);
            // StringXref renders the rows as a classic table, breaking subsections at the gap, so
            // objects 5 to 7 form '5 3'.
            Assert.Contains("\n5 3\n0000000188 00000 n\n", prm.StringXref());
            // The catalog comes from the object stream, with its keys in the file's order.
            Assert.Equal("<< /Type /Catalog /Pages 3 0 R >>", prm.StringCatalog());
        }

        [Fact]
        public void WalksFromTheCatalogToThePages()
        {
            using var structure = new Structure();
            structure.OpenFile(TestData.Path("sample.pdf"));
            var prm = structure.OpenPrimitiveInterface();
            var catalog = prm.ObjectHandleCatalog();
            // A reference value comes back as PRM_INDIRECT_OBJ and has to be resolved explicitly.
            var pagesRef = catalog.DictionaryByString("Pages");
            Assert.Equal(PrmObjectType.PRM_INDIRECT_OBJ, pagesRef.type);
            var pages = pagesRef.ObjectHandleReferenceToObject;
            Assert.Equal(PrmObjectType.PRM_DICTIONARY_OBJ, pages.type);
            var kids = pages.DictionaryByString("Kids");
            Assert.Equal(2, kids.ArrayLength);
            // Array indexes start at 0, so 1 is the second kid.
            Assert.Equal("Page", kids.ObjectHandleArrayValue(1).ObjectHandleReferenceToObject.DictionaryByString("Type").ToName);
            Assert.Equal(2, pages.DictionaryByString("Count").ToInt);
            // A missing key and an index past the end both give a PRM_UNKNOWN_OBJ handle rather
            // than null or an exception.
            Assert.Equal(PrmObjectType.PRM_UNKNOWN_OBJ, pages.DictionaryByString("Missing").type);
            Assert.Equal(PrmObjectType.PRM_UNKNOWN_OBJ, kids.ObjectHandleArrayValue(2).type);
        }

        [Fact]
        public void DictionaryEntriesKeepTheFilesOrder()
        {
            using var structure = new Structure();
            structure.OpenFile(TestData.Path("sample.pdf"));
            var prm = structure.OpenPrimitiveInterface();
            var catalog = prm.ObjectHandleCatalog();
            Assert.Equal(4, catalog.DictionaryLength);
            // DictionaryKey and DictionaryValue take a zero-based position and walk the entries in
            // file order.
            Assert.Equal(new[] { "Type", "Pages", "Metadata", "OCProperties" }, Enumerable.Range(0, 4).Select(i => catalog.DictionaryKey((uint)i).ToName));
            Assert.Equal(PrmObjectType.PRM_DICTIONARY_OBJ, catalog.DictionaryValue(3).type);
            Assert.Equal(PrmObjectType.PRM_UNKNOWN_OBJ, catalog.DictionaryKey(4).type);
            // A key handle can look up its own value.
            Assert.Equal("Catalog", catalog.DictionaryByObject(catalog.DictionaryKey(0)).ToName);
        }

        [Fact]
        public void ObjectsReadAsValuesAndTexts()
        {
            using var structure = new Structure();
            structure.OpenFile(TestData.Path("sample.pdf"));
            var prm = structure.OpenPrimitiveInterface();
            var title = prm.ObjectHandleDocumentInformation().DictionaryByString("Title");
            // Length counts the characters of the string, 15 for this title.
            Assert.Equal(("Sample, updated", 15), (title.ToStr, title.Length));
            var page = prm.ObjectHandlePage(1);
            // Page 1 is object 3, the first entry of /Kids.
            Assert.Equal(3, page._handle.num);
            // Index 2 of the MediaBox is its upper-right x, 612.
            Assert.Equal(612f, page.DictionaryByString("MediaBox").ObjectHandleArrayValue(2).ToReal);
            Assert.Equal(PrmObjectType.PRM_UNKNOWN_OBJ, prm.ObjectHandlePage(3).type);
            Assert.Equal(PrmObjectType.PRM_UNKNOWN_OBJ, prm.ObjectHandleNumberedObject(99).type);
            var parent = page.DictionaryByString("Parent");
            // With the first flag off a reference prints as written; with it on, the referenced
            // object is printed in its place.
            Assert.Equal("2 0 R", parent.ToString(false, false, false));
            Assert.Equal("<< /Type /Pages /Kids [ 3 0 R 4 0 R ] /Count 2 >>", parent.ToString(true, false, false));
            // Resolving does not bring in stream data, so the page's contents show only their
            // dictionary.
            Assert.Contains("/Contents << /Length 39 >> >>", page.ToString(true, false, false));
            // The second flag adds stream, the data and endstream after the dictionary.
            Assert.Equal("<< /Length 39 >>\nstream\nBT /F1 24 Tf 72 700 Td (Page two) Tj ET\nendstream",
                prm.StringObjectHandle(prm.ObjectHandleNumberedObject(6), false, true, false));
        }

        [Fact]
        public void SetsAStreamAndSavesTheDocument()
        {
            string output = TestData.TempFile();
            try
            {
                // Saved over the open file itself, which is still read while it is written.
                File.Copy(TestData.Path("sample.pdf"), output);
                using var structure = new Structure();
                structure.OpenFile(output);
                var prm = structure.OpenPrimitiveInterface();
                var content = prm.ObjectHandlePage(1).DictionaryByString("Contents").ObjectHandleReferenceToObject;
                Assert.Equal("BT /F1 24 Tf 72 700 Td (Page one) Tj ET", Encoding.ASCII.GetString(content.Stream));
                // Assigning Stream replaces the data and updates /Length, here to 13.
                content.Stream = Encoding.ASCII.GetBytes("0 0 m 9 9 l S");
                // An empty array leaves the earlier data in place, as the next assert shows.
                content.Stream = new byte[0];
                Assert.Equal("<< /Length 13 >>\nstream\n0 0 m 9 9 l S\nendstream", content.ToString(false, true, false));
                Assert.Equal(0, prm.DocumentToFile(output));
                Assert.Equal((int)error.MLP_FILE_COULDNT_CREATE, prm.DocumentToFile("/nonexistent/dir/out.pdf"));
                // The catalog has no stream: reading gives null and writing one returns a negative
                // code.
                Assert.Null(prm.ObjectHandleCatalog().Stream);
                Assert.True(prm.ObjectHandleSetStream(prm.ObjectHandleCatalog(), new byte[] { 1 }) < 0);

                // Reopening checks the saved file: page 1 has the new stream and page 2 is
                // unchanged.
                structure.CloseFile();
                Assert.Equal(0, structure.OpenFile(output));
                prm = structure.OpenPrimitiveInterface();
                content = prm.ObjectHandlePage(1).DictionaryByString("Contents").ObjectHandleReferenceToObject;
                Assert.Equal("0 0 m 9 9 l S", Encoding.ASCII.GetString(content.Stream));
                Assert.Equal("BT /F1 24 Tf 72 700 Td (Page two) Tj ET", Encoding.ASCII.GetString(prm.ObjectHandlePage(2).DictionaryByString("Contents").ObjectHandleReferenceToObject.Stream));
            }
            finally { File.Delete(output); }
        }
    }
}
