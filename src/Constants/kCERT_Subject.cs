/*
 * Provides string keys for certificate subject fields in short codes and longer spellings, and
 * each field's value is exactly its own name.
 */
namespace TalvoDor.PdfStructure.Constants
{
    public class kCERT_Subject
    {
        public kCERT_Subject()
        {
        }

        /// <summary>
        /// These fields are static readonly rather than const, so their values are read at run time
        /// and cannot appear in switch case labels or attribute arguments.
        /// </summary>
        public static readonly string C = "C";
        public static readonly string CN = "CN";
        public static readonly string G = "G";
        public static readonly string I = "I";
        public static readonly string L = "L";
        public static readonly string O = "O";
        public static readonly string Org = "Org";
        public static readonly string OU = "OU";
        public static readonly string S = "S";
        public static readonly string ST = "ST";
        public static readonly string SN = "SN";
        public static readonly string T = "T";

        /// <summary>
        /// Some long forms come in near-duplicate spellings, such as OrganizationUnit and
        /// OrganizationalUnit, or Street and StreetAddress. Each is a distinct string, so a lookup
        /// must test every spelling it wants to accept.
        /// </summary>
        public static readonly string Country = "Country";
        public static readonly string CommonName = "CommonName";
        public static readonly string GivenName = "GivenName";
        public static readonly string Initials = "Initials";
        public static readonly string Locality = "Locality";
        public static readonly string Organization = "Organization";
        public static readonly string OrganizationUnit = "OrganizationUnit";
        public static readonly string OrganizationalUnit = "OrganizationalUnit";
        public static readonly string ProvinceName = "ProvinceName";
        public static readonly string State = "State";
        public static readonly string Street = "Street";
        public static readonly string StreetAddress = "StreetAddress";
        public static readonly string SurName = "SurName";
        public static readonly string Title = "Title";

    }
}
