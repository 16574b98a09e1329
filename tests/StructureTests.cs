/*
 * Checks the life of one engine instance. A document opens and closes with 0, and a second open
 * needs a close first. The error codes before and during the start are checked, and disposing ends
 * the engine so that a new one can start.
 */
using System.IO;
using Xunit;

namespace TalvoDor.PdfStructure.Tests
{
    /// <summary>Starting the engine, opening and closing a document, and the start's errors.</summary>
    public class StructureTests
    {
        [Fact]
        public void OpensAndClosesADocument()
        {
            using var structure = new Structure();
            Assert.Equal(0, structure.OpenFile(TestData.Path("sample.pdf")));
            // Closing returns 0 and frees the single open slot, so the next OpenFile succeeds.
            Assert.Equal(0, structure.CloseFile());
            Assert.Equal(0, structure.OpenFile(TestData.Path("plain.pdf")));
        }

        [Fact]
        public void OpenFileReportsTheStartErrors()
        {
            string notPdf = TestData.TempFile(".txt");
            File.WriteAllText(notPdf, "just some text, no PDF here");
            try
            {
                using var structure = new Stamp("some licence key");
                // Before any document is open, both closing and reading the page count return
                // MLP_FILE_NOT_OPENED as a value.
                Assert.Equal((int)error.MLP_FILE_NOT_OPENED, structure.CloseFile());
                Assert.Equal((int)error.MLP_FILE_NOT_OPENED, structure.DocumentInterface.PageCount);
                Assert.Equal((int)error.MLP_FILE_OPEN_ERROR, structure.OpenFile(TestData.Path("missing.pdf")));
                Assert.Equal((int)error.MLP_FILE_IS_NOT_PDF, structure.OpenFile(notPdf));
                Assert.Equal(0, structure.OpenFile(TestData.Path("sample.pdf")));
                Assert.Equal((int)error.MLP_ALREADY_OPENED, structure.OpenFile(TestData.Path("plain.pdf")));
            }
            finally { File.Delete(notPdf); }
        }

        [Fact]
        public void DisposeTerminatesTheEngine()
        {
            var structure = new Imager();
            structure.Dispose();
            // After Dispose the same object answers MLP_NOT_INITIALIZED and does not open the
            // file.
            Assert.Equal((int)error.MLP_NOT_INITIALIZED, structure.OpenFile(TestData.Path("sample.pdf")));
            // A second engine may start once the first has ended.
            using var next = new Structure();
            Assert.Equal(0, next.OpenFile(TestData.Path("sample.pdf")));
        }
    }
}
