/*
 * Structure subclass that adds only constructors forwarding to the base constructors.
 */
namespace TalvoDor.PdfStructure
{
	public class Imager : Structure
	{
		public Imager() : base() {}
		public Imager(string license) : base(license) {}
	}
}
