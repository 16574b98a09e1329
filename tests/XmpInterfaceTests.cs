/*
 * Drives the general XMP property calls: simple values, ordered arrays, structure fields in a
 * registered custom namespace, and language alternatives. One test writes these, saves to a
 * temporary file and checks them after reopening, both through the readers and in the serialized
 * metadata. Another shows that UpdateDocument writes new metadata into a document that had none.
 * The last maps each kind of missing or mistyped property to its error code.
 */
using System.IO;
using System.Text;
using TalvoDor.PdfStructure.Constants;
using TalvoDor.PdfStructure.XmpConstants;
using Xunit;

namespace TalvoDor.PdfStructure.Tests
{
    /// <summary>XMP properties through Structure.OpenXmpInterface().</summary>
    public class XmpInterfaceTests
    {
        /// <summary>
        /// The Dublin Core namespace URI from the library's constants, used for title, creator and
        /// format.
        /// </summary>
        const string DC = XmpInterfaceContents.kXMP_NS_DC;
        /// <summary>
        /// A custom namespace; a variant of it that is never registered fails below.
        /// </summary>
        const string Job = "http://example.com/ns/job/";

        [Fact]
        public void SetsPropertiesAndSavesThemInTheMetadata()
        {
            string output = TestData.TempFile();
            try
            {
                using (var structure = new Structure())
                {
                    Assert.Equal(0, structure.OpenFile(TestData.Path("sample.pdf")));
                    var xmp = structure.OpenXmpInterface();
                    // An empty generic language plus x-default reads the existing title of
                    // sample.pdf.
                    Assert.Equal(0, xmp.GetArrayAltLangText(DC, "title", "", "x-default", out string lang, out string title));
                    Assert.Equal(("x-default", "Sample"), (lang, title));

                    Assert.Equal(0, xmp.SetSimpleProperty(kXMP_NS.XMP, "CreatorTool", "TalvoDor"));
                    // Creating the ordered array first gives creator the ordered flag that is
                    // checked after reopening.
                    Assert.Equal(0, xmp.CreateOrderedArray(DC, "creator"));
                    Assert.Equal(0, xmp.AppendArrayItem(DC, "creator", "Second"));
                    Assert.Equal(0, xmp.InsertArrayItem(DC, "creator", 1, "First"));
                    // RegisterNamespace returns the prefix it registered, here the one asked for.
                    Assert.Equal("tjob", xmp.RegisterNamespace(Job, "tjob"));
                    Assert.Equal(0, xmp.SetStructureField(Job, "Task", Job, "Name", "Print"));
                    Assert.Equal(0, xmp.SetArrayAltLangText(DC, "title", "de", "de-DE", "Beispiel"));
                    // Saving to the temporary file is what carries these changes to the second
                    // engine.
                    Assert.Equal(0, xmp.DocumentToFile(output));
                }
                using (var structure = new Structure())
                {
                    Assert.Equal(0, structure.OpenFile(output));
                    var xmp = structure.OpenXmpInterface();
                    Assert.Equal("TalvoDor", xmp.GetSimpleProperty(kXMP_NS.XMP, "CreatorTool"));
                    // This overload returns the option flags, showing that creator is both an
                    // array and ordered.
                    Assert.Equal(kXMP_Prop.ValueIsArray | kXMP_Prop.ArrayIsOrdered, xmp.GetProperty(DC, "creator", out long _));
                    Assert.Equal(2, xmp.CountArrayItems(DC, "creator"));
                    Assert.Equal(("First", "Second"), (xmp.GetArrayItem(DC, "creator", 1), xmp.GetArrayItem(DC, "creator", 2)));
                    Assert.Equal("Print", xmp.GetStructureField(Job, "Task", Job, "Name"));
                    Assert.Equal(0, xmp.GetArrayAltLangText(DC, "title", "de", "de-AT", out string lang, out string title));
                    Assert.Equal(("de-DE", "Beispiel"), (lang, title));
                    // There are two title items: the existing x-default one and the added de-DE
                    // one.
                    Assert.Equal(2, xmp.CountArrayItems(DC, "title"));
                    string metadata = Encoding.UTF8.GetString(structure.DocumentInterface.Metadata);
                    Assert.Contains("<rdf:li>First</rdf:li>", metadata);
                    Assert.Contains("<tjob:Name>Print</tjob:Name>", metadata);
                    Assert.Contains("<xmp:CreatorTool>TalvoDor</xmp:CreatorTool>", metadata);
                }
            }
            finally { File.Delete(output); }
        }

        [Fact]
        public void UpdateDocumentCreatesTheMetadataOfAPlainDocument()
        {
            using var structure = new Structure();
            Assert.Equal(0, structure.OpenFile(TestData.Path("plain.pdf")));
            var xmp = structure.OpenXmpInterface();
            Assert.Equal(0, xmp.DoesPropertyExist(DC, "title"));
            // Null languages write the x-default item.
            Assert.Equal(0, xmp.SetArrayAltLangText(DC, "title", null, null, "Plain"));
            // UpdateDocument writes the edited XMP into the open document's Metadata, which is
            // then read back directly.
            Assert.Equal(0, xmp.UpdateDocument());
            string metadata = Encoding.UTF8.GetString(structure.DocumentInterface.Metadata);
            Assert.Contains("<rdf:li xml:lang=\"x-default\">Plain</rdf:li>", metadata);
            // DumpObjectToChar gives the same text as the Metadata bytes decoded as UTF-8.
            Assert.Equal(metadata, xmp.DumpObjectToChar());
        }

        [Fact]
        public void MissingPropertiesItemsAndFieldsGiveTheirCodes()
        {
            using var structure = new Structure();
            Assert.Equal(0, structure.OpenFile(TestData.Path("sample.pdf")));
            var xmp = structure.OpenXmpInterface();
            // An empty property name gives the same code from both the query and the setter.
            Assert.Equal(-0x16, xmp.DoesPropertyExist(DC, ""));
            Assert.Equal(-0x16, xmp.SetSimpleProperty(DC, "", "x"));
            // A namespace URI that was never registered is refused.
            Assert.Equal((int)error.STC_XMP_INVALID_NS_URI, xmp.SetSimpleProperty(Job + "unknown/", "x", "y"));

            Assert.Equal((int)error.STC_XMP_PROPERTY_NOT_EXIST, xmp.GetProperty(DC, "format", out string value));
            Assert.Equal("", value);
            Assert.Equal((int)error.STC_XMP_PROPERTY_NOT_EXIST, xmp.GetArrayItem(DC, "format", 1, out value));
            Assert.Equal("", value);
            // title is an array, so the simple reader refuses it. Array indexes start at 1, so 0
            // is invalid, and with sample.pdf's single title item, 2 is past the end.
            Assert.Equal((int)error.STC_XMP_NOT_SIMPLE_PROPERTY, xmp.GetSimpleProperty(DC, "title", out value));
            Assert.Equal((int)error.STC_XMP_INVALID_ARRAY_INDEX, xmp.GetArrayItem(DC, "title", 0, out value));
            Assert.Equal((int)error.STC_XMP_TOO_BIG_ARRAY_INDEX, xmp.SetArrayItem(DC, "title", 2, "x"));
            // format becomes a simple value, so the array and structure calls below fail on its
            // type.
            Assert.Equal(0, xmp.SetSimpleProperty(DC, "format", "application/pdf"));
            Assert.Equal((int)error.STC_XMP_NOT_ARRAY_PROPERTY, xmp.AppendArrayItem(DC, "format", "x"));
            Assert.Equal((int)error.STC_XMP_NOT_STRUCT_PROPERTY, xmp.SetStructureField(DC, "format", DC, "x", "y"));

            xmp.RegisterNamespace(Job, "tjob");
            Assert.Equal(0, xmp.CreateStructureField(Job, "Task", Job, "Name"));
            // The string overload gives "" for a missing field. The int overload gives the code,
            // which GetLastError then reports along with its message.
            Assert.Equal("", xmp.GetStructureField(Job, "Task", Job, "Id"));
            Assert.Equal((int)error.STC_XMP_FEILD_NOT_EXITS, xmp.GetStructureField(Job, "Task", Job, "Id", out value));
            Assert.Equal(error.STC_XMP_FEILD_NOT_EXITS, (error)(int)xmp.GetLastError(out string message));
            Assert.Equal("The structure field does not exist", message);
        }
    }
}
