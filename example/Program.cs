// Example: dotnet run --project example -- INPUT.pdf [OUTPUT.pdf]
using System;
using TalvoDor.PdfStructure;

if (args.Length < 1)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- INPUT.pdf [OUTPUT.pdf]");
    return 2;
}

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
Console.WriteLine($"metadata: {document.Metadata?.Length ?? 0} bytes");
return 0;
