// Example: dotnet run --project example -- INPUT.pdf [OUTPUT.pdf]
using System;
using TalvoDor.PdfStructure;
using TalvoDor.PdfStructure.Constants;
using TalvoDor.PdfStructure.Security.Misc;

// Only the input path is required; the optional second path is where the document is saved at the
// end.
if (args.Length < 1)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- INPUT.pdf [OUTPUT.pdf]");
    // Exit code 2 marks a usage error, kept apart from 1 for a file that cannot be opened.
    return 2;
}

// Disposing at the end of the program terminates the engine, and every interface below is opened
// from this instance.
using var structure = new Structure();
int rc = structure.OpenFile(args[0]);
if (rc != 0)
{
    Console.Error.WriteLine($"cannot open {args[0]}: {(error)rc} ({rc})");
    return 1;
}

var document = structure.DocumentInterface;
Console.WriteLine($"pages: {document.PageCount}");
Console.WriteLine($"permission: {document.Permission}");
Console.WriteLine($"OCGs: {document.OcgCount}");
// Metadata is null for a file without an XMP stream, so the size falls back to 0.
Console.WriteLine($"metadata: {document.Metadata?.Length ?? 0} bytes");

var prm = structure.OpenPrimitiveInterface();
Console.WriteLine($"catalog: {prm.StringCatalog()}");
// XrefTable is null for a file with a cross-reference stream and XrefStream is null for a classic
// table, so the non-null one is listed.
foreach (var entry in prm.XrefTable() ?? prm.XrefStream() ?? new PrmDocumentXref[0])
    Console.WriteLine(entry);

using (var sec = structure.OpenSecurityInterface())
{
    Console.WriteLine($"revisions: {sec.DocumentHierarchyCount}");
    // Without a licence this call throws, so its message is printed instead of a record.
    try { sec.GetHierarchyInformation(0); }
    catch (Exception e) { Console.WriteLine($"revision 0: {e.Message}"); }
}
Console.Write(Utility.BinaryToString(System.Text.Encoding.ASCII.GetBytes("TalvoDor"), Utility.CryptStringFlag.CRYPT_STRING_BASE64HEADER));

var mod = structure.OpenModInterface();
// PaintText needs a registered font and returns MLP_FONT_NOT_FOUND without one.
mod.RegisterFont("Helvetica");
mod.FillColor = ColorName.Blue;
mod.PaintText(1, 72, 72, 18, "Drawn by TalvoDor.PdfStructure");
// Passing true writes the drawing into the page; false drops it.
Console.WriteLine($"drawing: {mod.CloseInterface(true)}");

var xmp = structure.OpenXmpInterface();
xmp.SetTitle("TalvoDor example");
xmp.GetTitle("x-default", out string title);
Console.WriteLine($"XMP title: {title} (update: {xmp.UpdateDocument()})");

// Saving comes after the drawing is committed, so the copy holds the new text.
if (args.Length > 1)
    Console.WriteLine($"saved to {args[1]}: {prm.DocumentToFile(args[1])}");
prm.CloseInterface();
return 0;
