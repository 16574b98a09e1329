using System.IO;
using Xunit;

// The engine is process-wide (one open document), so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalvoDor.PdfStructure.Tests
{
    /// <summary>
    /// Paths of the PDFs in tests/data, copied beside the test assembly.
    /// </summary>
    static class TestData
    {
        public static string Path(string name) => System.IO.Path.Combine(System.AppContext.BaseDirectory, "data", name);

        /// <summary>A new file name in the temporary folder, for a test's output.</summary>
        public static string TempFile(string extension = ".pdf") =>
            System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName() + extension);
    }
}
