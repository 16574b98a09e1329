/*
 * Exercises the XMP date conversions and the Dublin Core and rights helpers on documents from the
 * test data. Dates go in as Unix seconds and come back as text in the local zone, in UTC with a Z,
 * or in four numbered formats. Text converts back to seconds with either a local or a UTC meaning.
 * The Dublin Core test writes titles, descriptions, creators, keywords, subjects and rights, then
 * saves to a temporary file. It reopens that file to check values, order and language fallback
 * before deleting some of them. The other tests check the codes for bad dates, missing properties
 * and out-of-range indexes.
 */
using System;
using System.IO;
using System.Text;
using TalvoDor.PdfStructure.Constants;
using Xunit;

namespace TalvoDor.PdfStructure.Tests
{
    /// <summary>XMP dates, Dublin Core and rights through Structure.OpenXmpInterface().</summary>
    public class XmpDateAndDublinCoreTests
    {
        /// <summary>
        /// The round trips below compare their seconds against this value.
        /// </summary>
        const long Noon = 1577880000;  // 2020-01-01T12:00:00Z

        /// <summary>
        /// Unix seconds of the given hour on 2020-01-01 in the machine's zone. DateTimeOffset
        /// applies the local offset to an unspecified DateTime, so Local(12) equals Noon only when
        /// that offset is zero.
        /// </summary>
        static long Local(int hour) => new DateTimeOffset(new DateTime(2020, 1, 1, hour, 0, 0)).ToUnixTimeSeconds();

        [Fact]
        public void DatesRoundTripAsLocalTimeAsUtcAndInTheFourFormats()
        {
            using var structure = new Structure();
            Assert.Equal(0, structure.OpenFile(TestData.Path("sample.pdf")));
            var xmp = structure.OpenXmpInterface();
            Assert.Equal(0, xmp.SetSimpleLocalDate(kXMP_NS.XMP, "ModifyDate", Noon));
            string local = xmp.GetSimpleProperty(kXMP_NS.XMP, "ModifyDate");
            var instant = DateTimeOffset.FromUnixTimeSeconds(Noon);
            // The local setter writes the machine's offset for that day. Parsing the text back
            // must give the same instant at that offset, and EqualsExact compares the offset as
            // well as the instant.
            Assert.True(DateTimeOffset.Parse(local).EqualsExact(instant.ToOffset(TimeZoneInfo.Local.GetUtcOffset(instant))));
            // ConvertLocalDateToStr returns the length of the text it builds, which must match the
            // stored property.
            Assert.Equal(local.Length, xmp.ConvertLocalDateToStr(Noon, out string converted));
            Assert.Equal(local, converted);
            // The local text carries its offset, so reading it as UTC gives Noon again.
            Assert.Equal(0, xmp.GetSimpleUtcDate(kXMP_NS.XMP, "ModifyDate", out long back));
            Assert.Equal(Noon, back);

            Assert.Equal(0, xmp.SetSimpleUtcDate(kXMP_NS.XMP, "CreateDate", Noon));
            Assert.Equal("2020-01-01T12:00:00Z", xmp.GetSimpleProperty(kXMP_NS.XMP, "CreateDate"));
            // The Z text is absolute, so the local reader returns the same seconds.
            Assert.Equal(0, xmp.GetSimpleLocalDate(kXMP_NS.XMP, "CreateDate", out back));
            Assert.Equal(Noon, back);

            // A text without a zone is local time, or UTC for the UTC calls; a date alone is midnight.
            string[] texts = { "20200101", "2020-01-01", "20200101T173000.25+0530", "2020-01-01T17:30:00.25+05:30" };
            for (int format = 1; format <= 4; format++)
            {
                // Each format gets the same instant, 250000000 nanoseconds, sign 1 and a 5:30
                // offset. Formats 1 and 2 keep only the date. Formats 3 and 4 add the time in
                // basic and extended form, with 17:30 being 12:00 UTC plus 5:30 and .25 being the
                // nanoseconds.
                Assert.Equal(0, xmp.SetSimpleDateFmt(kXMP_NS.XMP, "MetadataDate", Noon, 250000000, format, 1, 5, 30));
                Assert.Equal(texts[format - 1], xmp.GetSimpleProperty(kXMP_NS.XMP, "MetadataDate"));
                Assert.Equal(0, xmp.ConvertToFmtDate(texts[format - 1], out int f, out long unix, out int nano, out int sign, out int hour, out int minute));
                // Date-only texts read back as local midnight, Local(0). For the timed formats,
                // 17:30 minus +05:30 is 12:00 UTC, so their seconds equal Noon.
                Assert.Equal((format, format > 2 ? Noon : Local(0)), (f, unix));
                // Only the timed texts carry a fraction and an offset, so only they are checked
                // for them.
                if (format > 2) Assert.Equal((250000000, 1, 5, 30), (nano, sign, hour, minute));
            }
            Assert.Equal(0, xmp.ConvertStrDateToUtc("2020-01-01T12:00:00", out back));
            Assert.Equal(Noon, back);
            // With no zone, 12:00 read as UTC is Noon itself. Read as local it is Local(12), which
            // equals Noon only on a machine in UTC.
            Assert.Equal(0, xmp.ConvertStrDateToLocal("2020-01-01T12:00:00", out back));
            Assert.Equal(Local(12), back);
        }

        [Fact]
        public void TextsThatAreNoDatesAndMissingDatesGiveTheirCodes()
        {
            using var structure = new Structure();
            Assert.Equal(0, structure.OpenFile(TestData.Path("sample.pdf")));
            var xmp = structure.OpenXmpInterface();
            // February 2020 has 29 days, so the 30th fails just like a text that is no date at
            // all.
            Assert.Equal((int)error.STC_XMP_INVALID_DATE, xmp.ConvertToFmtDate("2020-02-30", out _, out long _, out _, out _, out _, out _));
            Assert.Equal((int)error.STC_XMP_INVALID_DATE, xmp.ConvertToFmtDate("soon", out _, out long _, out _, out _, out _, out _));
            Assert.Equal((int)error.STC_XMP_INVALID_DATE, xmp.ConvertStrDateToLocal("soon", out DateTime _));
            Assert.Equal((int)error.STC_XMP_INVALID_DATE, xmp.ConvertStrDateToUtc("2020-02-30", out DateTime _));
            // Format 9 lies outside 1 to 4, which gives an argument error and an empty text.
            Assert.Equal((int)error.MLP_INVALID_ARG_VALUE, xmp.ConvertFmtDateToStr(Noon, 0, 9, 0, 0, 0, out string text));
            Assert.Equal("", text);
            // The plain setter stores any text; the failure only appears when the date reader
            // parses it.
            Assert.Equal(0, xmp.SetSimpleProperty(kXMP_NS.XMP, "ModifyDate", "soon"));
            Assert.Equal((int)error.STC_XMP_INVALID_DATE, xmp.GetSimpleLocalDate(kXMP_NS.XMP, "ModifyDate", out long _));
            // This opening of sample.pdf has no xmp:CreateDate, so the UTC reader reports a
            // missing property rather than an invalid date.
            Assert.Equal((int)error.STC_XMP_PROPERTY_NOT_EXIST, xmp.GetSimpleUtcDate(kXMP_NS.XMP, "CreateDate", out long _));
        }

        [Fact]
        public void DublinCoreAndRightsAreSavedAndReadBack()
        {
            string output = TestData.TempFile();
            try
            {
                using (var structure = new Structure())
                {
                    Assert.Equal(0, structure.OpenFile(TestData.Path("sample.pdf")));
                    var xmp = structure.OpenXmpInterface();
                    // After reopening, x-default holds "Sample" alongside en-US and de-DE, which
                    // gives the three titles counted below.
                    Assert.Equal(0, xmp.SetTitle("en", "en-US", "Sample"));
                    Assert.Equal(0, xmp.SetTitle("de", "de-DE", "Beispiel"));
                    Assert.Equal(0, xmp.SetDescription("en", "en-US", "A sample"));
                    Assert.Equal(0, xmp.SetDescription("de", "de-DE", "Ein Beispiel"));
                    Assert.Equal(0, xmp.SetCreator("Second"));
                    // Inserting at index 1 puts First before Second; indexes are 1-based, as the
                    // read order shows.
                    Assert.Equal(0, xmp.InsertCreator(1, "First"));
                    Assert.Equal(0, xmp.SetKeywords("pdf"));
                    // A second SetKeywords adds to the first instead of replacing it, which gives
                    // "pdf; xmp".
                    Assert.Equal(0, xmp.SetKeywords("xmp"));
                    Assert.Equal(0, xmp.SetSubject("pdf"));
                    // Inserting at 1 moves "pdf" to index 2, which is the item GetSubjectIndex(2)
                    // reads back.
                    Assert.Equal(0, xmp.InsertSubjectIndex(1, "xmp"));
                    Assert.Equal(0, xmp.SetRights("Public domain"));
                    Assert.Equal(0, xmp.RightsWebStatement("https://example.com/rights"));
                    Assert.Equal(0, xmp.ReplaceRightsMarked(true));
                    // Everything goes to the temporary file, and this engine ends before the next
                    // block opens that file in a fresh one.
                    Assert.Equal(0, xmp.DocumentToFile(output));
                }
                using (var structure = new Structure())
                {
                    Assert.Equal(0, structure.OpenFile(output));
                    var xmp = structure.OpenXmpInterface();
                    // No de-AT item exists, so the lookup falls back to de-DE through the generic
                    // language de.
                    Assert.True(xmp.GetTitle("de", "de-AT", out string lang, out string title) > 0);
                    Assert.Equal(("de-DE", "Beispiel"), (lang, title));
                    // Neither fr nor fr-FR matches, so the x-default item is returned.
                    Assert.True(xmp.GetTitle("fr-FR", out lang, out title) > 0);
                    Assert.Equal(("x-default", "Sample"), (lang, title));
                    Assert.Equal(3, xmp.CountTitles());
                    Assert.True(xmp.GetDescriptionItem("de-DE", out string description) > 0);
                    Assert.Equal("Ein Beispiel", description);
                    Assert.Equal(2, xmp.GetCreator(out string creators));
                    // Creators come back joined with "; " in array order, and the return value is
                    // their count.
                    Assert.Equal("First; Second", creators);
                    Assert.True(xmp.GetKeywords(out string keywords) > 0);
                    Assert.Equal("pdf; xmp", keywords);
                    Assert.Equal(2, xmp.CountSubjectItems());
                    Assert.True(xmp.GetSubjectIndex(2, out string subject) > 0);
                    Assert.Equal("pdf", subject);
                    Assert.Equal("https://example.com/rights", xmp.GetSimpleProperty(kXMP_NS.XMP_Rights, "WebStatement"));
                    string metadata = Encoding.UTF8.GetString(structure.DocumentInterface.Metadata);
                    // Rights are checked in the saved metadata text: SetRights wrote an x-default
                    // language item and ReplaceRightsMarked(true) wrote True.
                    Assert.Contains("<rdf:li xml:lang=\"x-default\">Public domain</rdf:li>", metadata);
                    Assert.Contains("<xmpRights:Marked>True</xmpRights:Marked>", metadata);

                    Assert.Equal(0, xmp.DeleteTitleItem("de-DE"));
                    // The default description goes with the item of the same text; de-DE stays.
                    Assert.Equal(0, xmp.DeleteDescriptionItem());
                    Assert.Equal(0, xmp.ReplaceCreator("Only"));
                    // The deletes leave two titles, the de-DE description alone and the single
                    // creator Only.
                    Assert.Equal((2, 1, 1), (xmp.CountTitles(), xmp.CountDescription(), xmp.CountCreatorItems()));
                    Assert.Equal(0, xmp.OmitRightsMarked());
                    // DoesPropertyExist returns 0 for an absent property, so Marked is gone.
                    Assert.Equal(0, xmp.DoesPropertyExist(kXMP_NS.XMP_Rights, "Marked"));
                }
            }
            finally { File.Delete(output); }
        }

        [Fact]
        public void MissingDublinCoreGivesItsCodesAndDeleteSubjectRemovesTheSubjects()
        {
            using var structure = new Structure();
            Assert.Equal(0, structure.OpenFile(TestData.Path("plain.pdf")));
            var xmp = structure.OpenXmpInterface();
            // plain.pdf has no Dublin Core, so each reader returns its own NO_ code. The language
            // out value stays null while the text values are empty.
            Assert.Equal((int)error.STC_XMP_NO_TITLE, xmp.GetTitle("x-default", out string lang, out string value));
            Assert.Equal((null, ""), (lang, value));
            Assert.Equal((int)error.STC_XMP_NO_DESCRIPTION, xmp.GetDescriptionItem("x-default", out value));
            Assert.Equal("", value);
            Assert.Equal((int)error.STC_XMP_NO_CREATOR, xmp.GetCreator(out value));
            Assert.Equal("", value);
            Assert.Equal((int)error.STC_XMP_NO_KEYWORDS, xmp.GetKeywords(out value));
            Assert.Equal("", value);
            Assert.Equal((int)error.STC_XMP_NO_SUBJECT, xmp.GetSubjectIndex(1, out value));
            Assert.Equal("", value);
            Assert.Equal(0, xmp.CountTitles());

            Assert.Equal(0, xmp.SetCreator("Alone"));
            // With one creator, index 2 is past the end, and here the value is null rather than
            // empty.
            Assert.Equal((int)error.STC_XMP_TOO_BIG_ARRAY_INDEX, xmp.GetCreatorIndex(2, out value));
            Assert.Null(value);
            Assert.Equal(0, xmp.SetSubject("pdf"));
            Assert.Equal(0, xmp.ReplaceKeywords("pdf"));
            // DeleteSubject also removes the keywords written just before, as the final
            // GetKeywords shows.
            Assert.Equal(0, xmp.DeleteSubject());
            Assert.Equal(0, xmp.CountSubjectItems());
            Assert.Equal((int)error.STC_XMP_NO_KEYWORDS, xmp.GetKeywords(out value));
        }
    }
}
