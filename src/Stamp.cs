/*
 * Stamp passes both constructors, default and license-taking, straight to Structure.
 */
namespace TalvoDor.PdfStructure
{
    public class Stamp : Structure
    {
        public Stamp() : base() { }
        public Stamp(string license) : base(license) { }
    }
}
