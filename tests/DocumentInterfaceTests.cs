/*
 * Checks the facts that Structure.DocumentInterface reports for three files: page count,
 * permission value, number of optional content groups and the XMP metadata bytes. Each test starts
 * its own engine and opens one file, and reads the facts only after OpenFile has returned 0.
 */
using System.Text;
using Xunit;

namespace TalvoDor.PdfStructure.Tests
{
    /// <summary>The document's facts through Structure.DocumentInterface.</summary>
    public class DocumentInterfaceTests
    {
        [Fact]
        public void ReadsTheFactsOfTheSample()
        {
            using var structure = new Structure();
            Assert.Equal(0, structure.OpenFile(TestData.Path("sample.pdf")));
            var document = structure.DocumentInterface;
            Assert.Equal(2, document.PageCount);
            // The sample's trailer has no /Encrypt entry, and its permission reads -1, the value
            // with every bit set.
            Assert.Equal(-1, document.Permission);
            // Two layers, matching the two OCG references in the sample's catalog.
            Assert.Equal(2, document.OcgCount);
            string metadata = Encoding.UTF8.GetString(document.Metadata);
            // The packet may begin with a byte-order mark, so it is trimmed before the prefix is
            // checked.
            Assert.StartsWith("<?xpacket begin=", metadata.TrimStart('\uFEFF'));
            Assert.Contains("<rdf:li xml:lang=\"x-default\">Sample</rdf:li>", metadata);
            Assert.EndsWith("<?xpacket end=\"w\"?>", metadata);
        }

        [Fact]
        public void APlainDocumentHasNoMetadataAndNoLayers()
        {
            using var structure = new Structure();
            Assert.Equal(0, structure.OpenFile(TestData.Path("plain.pdf")));
            var document = structure.DocumentInterface;
            Assert.Equal(3, document.PageCount);
            // A file without a metadata stream gives null here, not an empty array.
            Assert.Null(document.Metadata);
            Assert.Equal(0, document.OcgCount);
        }

        [Fact]
        public void PermissionIsTheEncryptionDictionarysP()
        {
            using var structure = new Structure();
            Assert.Equal(0, structure.OpenFile(TestData.Path("encrypted.pdf")));
            // The /P integer is reported as stored, so restricted permissions read as a negative
            // number.
            Assert.Equal(-3376, structure.DocumentInterface.Permission);
        }
    }
}
