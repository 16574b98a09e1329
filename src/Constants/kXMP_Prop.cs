/*
 * Defines the bit flags and masks that describe an XMP property's form and options, which the
 * XMP_Macro helpers test against option words.
 */
namespace TalvoDor.PdfStructure.Constants
{
    // =================================================================================================
    // XMP_Property flags and macros

    public class kXMP_Prop
    {
        // =================================================================================================
        // Property option flags, used for the <i>options</i> parameter when getting and
        // setting values.
        public const long ArrayLastItem = -1L;
        /// <summary>
        /// ArrayLastItem and UseNullTermination are both -1, which has every bit set. They are
        /// sentinel values, and passing either to TestOption as a mask would report any flag as
        /// set.
        /// </summary>
        public const long UseNullTermination = -1L;

        public const long NoOptions = 0x00000000L;
        public const long ValueIsURI = 0x00000002L;
        public const long HasQualifiers = 0x00000010L;
        public const long IsQualifier = 0x00000020L;
        public const long HasLang = 0x00000040L;
        public const long HasType = 0x00000080L;
        public const long ValueIsStruct = 0x00000100L;

        public const long ValueIsArray = 0x00000200L;

        /// <summary>
        /// ArrayIsUnordered equals ValueIsArray, so setting it marks an array with none of the
        /// ordering bits, and it adds no separate bit to test.
        /// </summary>
        public const long ArrayIsUnordered = ValueIsArray;
        public const long ArrayIsOrdered = 0x00000400L;
        public const long ArrayIsAlternate = 0x00000800L;
        public const long ArrayIsAltText = 0x00001000L;

        public const long InsertBeforeItem = 0x00004000L;
        public const long InsertAfterItem = 0x00008000L;

        public const long IsAlias = 0x00010000L;
        public const long HasAliases = 0x00020000L;
        public const long IsInternal = 0x00040000L;
        public const long IsStable = 0x00100000L;
        public const long IsDerived = 0x00200000L;

        internal const long SchemaNode = 0x80000000L; // ! Schema nodes are not yet in service.

        /// <summary>
        /// ArrayFormMask 0x1E00 combines ValueIsArray, ArrayIsOrdered, ArrayIsAlternate and
        /// ArrayIsAltText, and CompositeMask adds ValueIsStruct (0x100) to reach 0x1F00.
        /// </summary>
        public const long ArrayFormMask = 0x00001E00L;
        public const long CompositeMask = 0x00001F00L;
        public const long ImplReservedMask = 0x70000000L; // ! For advanced temporary use only.


    }

}
