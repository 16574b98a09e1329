using System;
using System.Runtime.InteropServices;

namespace TalvoDor.PdfStructure
{
    /// <summary>
    /// A class encapsulating the XMP interface instance
    /// </summary>
    public class XmpInterface
    {
        /// <summary>
        /// This is the native XMP object handle. It is passed to every native call and is never
        /// reset by this class.
        /// </summary>
        private IntPtr handle;

        /// <summary>
        /// Constructor; Do never use!
        /// </summary>
        /// <param name="h">The XMP object handle for this class instance</param>
        internal XmpInterface(IntPtr h)
        {
            // The handle is stored as given, and no validity check is done here.
            handle = h;
        }

        /// <summary>
        /// Deconstructor
        /// </summary>
        ~XmpInterface()
        {
            // The finalizer passes the handle to the native close function when the object is
            // collected, unless CloseInterface has already closed it.
            XmpCloseInterface(handle);
        }

        /// <summary>
        /// Closes the XMP interface
        /// </summary>
        public void CloseInterface()
        {
            // The finalizer is suppressed, so the handle is closed only once.
            XmpCloseInterface(handle);
            GC.SuppressFinalize(this);
        }

        /// <summary> 
        /// Writes the XMP metadata object to a file.
        /// </summary>
        /// <param name="fileName">Filename/path of the output file</param>
        /// <returns>0 for successful write, a negative value for any error.</returns>
        public int DocumentToFile(string fileName)
        {
            // The ANSI import marshals fileName as ANSI, so characters outside the current code
            // page may not survive.
            return XmpDocumentToFileA(handle, fileName);
        }

        /// <summary>
        /// Tests whether the given property exists
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <returns>1 if property exists, 0 if property is unknown, a negative error code for any other error</returns>
        public int DoesPropertyExist(string namespaceUri, string propertyName)
        {
            // The guard compares only against string.Empty, so a null argument is not caught and
            // reaches the native call. Only "" gets the fixed negative code.
            if (namespaceUri != string.Empty && propertyName != string.Empty)
            {
                return XmpDoesPropertyExistW(handle, namespaceUri, propertyName);
            }

            // This is the fixed negative code that every empty-name guard in this class returns,
            // so callers can check for one value.
            return (int)error.MLP_INVALID_ARG_VALUE;
        }
        
        /// <summary>
        /// Deletes the given property
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <returns>Zero if the item is not there or a positive value for the property option bits, a negative value for any error.</returns>
        public int DeleteProperty(string namespaceUri, string propertyName)
        {
            return XmpDeletePropertyW(handle, namespaceUri, propertyName);
        }

        /// <summary>
        /// Gets the value and option bits without actual value of the given property 
        /// </summary>
        /// <param name="namespaceUri">The namaspace URI opf the property</param>
        /// <param name="propertyName">The name of the property</param>
        /// <param name="value">Output: The value of the property</param>
        /// <returns>Zero if the item is not there or a positive value for the property option bits, a negative value for any error.</returns>
        public int GetProperty(string namespaceUri, string propertyName, out string value)
        {
            value = "";

            // The outputs are set before the guard, so value is "" (never null) on every path,
            // including the early return.
            if (namespaceUri == string.Empty || propertyName == string.Empty)
            {
                return (int)error.MLP_INVALID_ARG_VALUE;
            }
            IntPtr propertyValue;
            long optionBits;
            int result = XmpGetPropertyW(handle, namespaceUri, propertyName, out propertyValue, out optionBits);
            // The native string is read only when the call reports success and a pointer exists. A
            // zero result with a null pointer still leaves value as "".
            if (result >= 0 && propertyValue != IntPtr.Zero)
            {
                value = Marshal.PtrToStringUni(propertyValue);
            }

            return result;
        }

        /// <summary>
        /// Gets the value and option bits of the given property 
        /// </summary>
        /// <param name="namespaceUri">The namespace URI opf the property</param>
        /// <param name="propertyName">The name of the property</param>
        /// <param name="value">Output: The value of the property</param>
        /// <param name="optionBits">Output: The option bits of the property</param>
        /// <returns>Zero if the item is not there or a positive value for the property option bits, a negative value for any error.</returns>
        public int GetProperty(string namespaceUri, string propertyName, out string value, out long optionBits)
        {
            value = "";
            optionBits = 0;

            if (namespaceUri == string.Empty || propertyName == string.Empty)
            {
                return (int)error.MLP_INVALID_ARG_VALUE;
            }
            IntPtr propertyValue;
            // optionBits is overwritten by the native call, so its earlier 0 only survives the
            // guard's early return.
            int result = XmpGetPropertyW(handle, namespaceUri, propertyName, out propertyValue, out optionBits);
            if (result >= 0 && propertyValue != IntPtr.Zero)
            {
                value = Marshal.PtrToStringUni(propertyValue);
            }

            return result;
        }

        /// <summary>
        /// Gets the value and option bits without actual value of the given property 
        /// </summary>
        /// <param name="namespaceUri">The namaspace URI opf the property</param>
        /// <param name="propertyName">The name of the property</param>
        /// <param name="optionBits">Output: The option bits of the property</param>
        /// <returns>Zero if the item is not there or a positive value for the property option bits, a negative value for any error.</returns>
        public int GetProperty(string namespaceUri, string propertyName, out long optionBits)
        {
            optionBits = 0;

            if (namespaceUri == string.Empty || propertyName == string.Empty)
            {
                return (int)error.MLP_INVALID_ARG_VALUE;
            }
            // The value pointer is required by the native signature but is not read. Only the
            // option bits are returned.
            // If the guard did not return, optionBits comes from the native call, not from the 0
            // set above.
            return XmpGetPropertyW(handle, namespaceUri, propertyName, out _, out optionBits);
        }

        /// <summary>
        /// Sets the value of a property and implicitly creates the property if it does not exist
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">The property name</param>
        /// <param name="simpleValue">The value to be set</param>
        /// <param name="opts">Option bits to be set: If the property name ends with /@xml:lang, it is treated as a multi-language property and the language name must be given in the form xx[;xx], for example fr;fr-FR;de-AT</param>
        /// <returns>Zero for successful insert, a negative value for any error.</returns>
        public int SetProperty(string namespaceUri, string propertyName, string simpleValue, long opts = 0)
        {
            return XmpSetPropertyW(handle, namespaceUri, propertyName, simpleValue, opts);
        }

        /// <summary>
        /// Tests whether the given simple property exists
        /// </summary>
        /// <param name="namespaceUri">>Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <returns>0 or 1 if property exists, 0 if property is unknown, a negative error code for any other error</returns>
        public int DoesSimplePropertyExist(string namespaceUri, string propertyName)
        {
            if (namespaceUri != string.Empty && propertyName != string.Empty)
            {
                return XmpDoesSimplePropertyExistW(handle, namespaceUri, propertyName);
            }

            return (int)error.MLP_INVALID_ARG_VALUE;
        }

        /// <summary>
        /// Gets the value of a simple property string
        /// </summary>
        /// <param name="namespaceUri">The namaspace URI of the property</param>
        /// <param name="propertyName">The full name of the property</param>
        /// <param name="value">Output: The value of the property string</param>
        /// <returns>Zero successful get the value of the property string, a negative value for any error.</returns>
        public int GetSimpleProperty(string namespaceUri, string propertyName, out string value)
        {
            value = "";

            if (namespaceUri == string.Empty || propertyName == string.Empty)
            {
                return (int)error.MLP_INVALID_ARG_VALUE;
            }

            IntPtr simpleValue;
            int result = XmpGetSimplePropertyW(handle, namespaceUri, propertyName, out simpleValue);
            if (result >= 0 && simpleValue != IntPtr.Zero)
            {
                // This copies the UTF-16 text at the native pointer into a managed string. The
                // pointer itself is not freed here.
                value = Marshal.PtrToStringUni(simpleValue);
            }

            return result;
        }

        /// <summary>
        /// Gets the value of a simple property string
        /// </summary>
        /// <param name="namespaceUri">The namaspace URI of the property</param>
        /// <param name="propertyName">The full name of the property</param>
        /// <returns>Zero successful get the value of the property string, a negative value for any error.</returns>
        public string GetSimpleProperty(string namespaceUri, string propertyName)
        {
            // This overload hides every failure as string.Empty, so an empty value cannot be told
            // apart from an error.
            if (namespaceUri == string.Empty || propertyName == string.Empty)
            {
                return string.Empty;
            }

            IntPtr simpleValue;
            int result = XmpGetSimplePropertyW(handle, namespaceUri, propertyName, out simpleValue);
            if (result >= 0 && simpleValue != IntPtr.Zero)
            {
                return Marshal.PtrToStringUni(simpleValue);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Sets the value of a simple property and implicitly creates the property if it does not exist
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">The property name</param>
        /// <param name="value">The value to be set</param>
        /// <returns>Zero for successful insert, a negative value for any error.</returns>
        public int SetSimpleProperty(string namespaceUri, string propertyName, string value)
        {
            return XmpSetSimplePropertyW(handle, namespaceUri, propertyName, value);
        }

        /// <summary>
        /// Deletes the given simple property
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <returns>Zero for successful delete, a negative value for any error.</returns>
        public int DeleteSimpleProperty(string namespaceUri, string propertyName)
        {
            return XmpDeleteSimplePropertyW(handle, namespaceUri, propertyName);
        }

        /// <summary>
        /// Gets the value of a simple property
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="unixTime">output::Date/time value</param>
        /// <returns>Zero for success, a negative value for any error</returns>
        public int GetSimpleLocalDate(string namespaceUri, string propertyName, out long unixTime)
        {
            unixTime = 0;
            // The preset 0 is replaced by whatever the native call writes, even when it fails.
            return XmpGetSimpleLocalDateW(handle, namespaceUri, propertyName, out unixTime);
        }

        /// <summary>
        /// Gets the value of a simple property
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="dateTime">output::Date/time value</param>
        /// <returns>Zero for success, a negative value for any error</returns>
        public int GetSimpleLocalDate(string namespaceUri, string propertyName, out DateTime dateTime)
        {
            // The native value is in Unix seconds; only a zero result is converted.
            int result = XmpGetSimpleLocalDateW(handle, namespaceUri, propertyName, out long unixTime);
            if (result == 0)
            {
                // FromUnixTimeSeconds(0) is 1970-01-01T00:00:00Z. LocalDateTime shifts it by the
                // machine's zone, for example to 02:00 at UTC+2.
                dateTime = DateTimeOffset.FromUnixTimeSeconds(unixTime).LocalDateTime;
                return result;
            }

            // On any non-zero result dateTime is default(DateTime), 0001-01-01.
            dateTime = new DateTime();
            return result;
        }

        /// <summary>
        /// Gets the UTC value of a simple property
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="unixTime">output::Date/time value</param>
        /// <returns>Zero for success, a negative value for any error</returns>
        public int GetSimpleUtcDate(string namespaceUri, string propertyName, out long unixTime)
        {
            unixTime = 0;
            return XmpGetSimpleUtcDateW(handle, namespaceUri, propertyName, out unixTime);
        }

        /// <summary>
        /// Gets the value of a simple property
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="dateTime">output::Date/time value</param>
        /// <returns>Zero for success, a negative value for any error</returns>
        public int GetSimpleUtcDate(string namespaceUri, string propertyName, out DateTime dateTime)
        {
            // The native value is in Unix seconds; only a zero result is converted.
            int result = XmpGetSimpleUtcDateW(handle, namespaceUri, propertyName, out long unixTime);
            if (result == 0)
            {
                // LocalDateTime converts the UTC instant to the machine's zone, so the returned
                // DateTime has Kind Local.
                dateTime = DateTimeOffset.FromUnixTimeSeconds(unixTime).LocalDateTime;
                return result;
            }

            dateTime = new DateTime();
            return result;
        }

        /// <summary>
        /// Set the value of a simple property to the current local date/time
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <returns>Zero for success, a negative value for any error</returns>
        public int SetSimpleCurrentDate(string namespaceUri, string propertyName)
        {
            return XmpSetSimpleCurrentDateW(handle, namespaceUri, propertyName);
        }

        /// <summary>
        /// Sets the value of a simple property from a local date/time value
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="localDateTime">Date/time value</param>
        /// <returns>Zero for success, a negative value for any error</returns>
        public int SetSimpleLocalDate (string namespaceUri, string propertyName, long localDateTime)
        {
            return XmpSetSimpleLocalDateW(handle, namespaceUri, propertyName, localDateTime);
        }

        /// <summary>
        /// Sets the value of a simple property from a local date/time value
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="localDateTime">Date/time value</param>
        /// <returns>Zero for success, a negative value for any error</returns>
        public int SetSimpleLocalDate(string namespaceUri, string propertyName, DateTime localDateTime)
        {
            // A DateTime with Kind Unspecified is treated as local. For example, 2020-01-01 12:00
            // at UTC+1 becomes 11:00Z, which is 1577876400 seconds.
            return XmpSetSimpleLocalDateW(handle, namespaceUri, propertyName, new DateTimeOffset(localDateTime).ToUnixTimeSeconds());
        }

        /// <summary>
        /// Sets the value of a simple property from a UTC value
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="utcDateTime">UTC Date/time value</param>
        /// <returns>Zero for success, a negative value for any error</returns>
        public int SetSimpleUtcDate(string namespaceUri, string propertyName, long utcDateTime)
        {
            return XmpSetSimpleUtcDateW(handle, namespaceUri, propertyName, utcDateTime);
        }

        /// <summary>
        /// Sets the value of a simple property from a UTC value
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="utcDateTime">UTC Date/time value</param>
        /// <returns>Zero for success, a negative value for any error</returns>
        public int SetSimpleUtcDate(string namespaceUri, string propertyName, DateTime utcDateTime)
        {
            // This conversion depends on the Kind: a Utc value keeps its instant, while Local or
            // Unspecified values are shifted by the machine's offset before conversion to seconds.
            return XmpSetSimpleUtcDateW(handle, namespaceUri, propertyName, new DateTimeOffset(utcDateTime).ToUnixTimeSeconds());
        }

        /// <summary>
        /// Sets the value of a simple property from a formatted date/time value
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="zoneTime">Date/time value</param>
        /// <param name="nanosecond">Fractional seconds of the time</param>
        /// <param name="formatNumber">Output format ids: 1=year-month-day_ISO_basic_format; 2=year-dash-month-dash-day_ISO_basic_format; 3=basic_ISO_format; 4=extended_ISO_format</param>
        /// <param name="tzSign">Sign of the timezone</param>
        /// <param name="tzHour">Hour of the timezone</param>
        /// <param name="tzMinute">Minute of the timezone</param>
        /// <returns>Zero for success, a negative value for any error</returns>
        public int SetSimpleDateFmt(string namespaceUri, string propertyName, long zoneTime, int nanosecond, int formatNumber, int tzSign, int tzHour, int tzMinute)
        {
            return XmpSetSimpleDateFmtW(handle, namespaceUri, propertyName, zoneTime, nanosecond, formatNumber, tzSign, tzHour, tzMinute);
        }

        /// <summary>
        /// Sets the value of a simple property from a formatted date/time value
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="zoneDateTime">Date/time value</param>
        /// <param name="nanosecond">Fractional seconds of the time</param>
        /// <param name="formatNumber">Output format ids: 1=year-month-day_ISO_basic_format; 2=year-dash-month-dash-day_ISO_basic_format; 3=basic_ISO_format; 4=extended_ISO_format</param>
        /// <param name="tzSign">Sign of the timezone</param>
        /// <param name="tzHour">Hour of the timezone</param>
        /// <param name="tzMinute">Minute of the timezone</param>
        /// <returns>Zero for success, a negative value for any error</returns>
        public int SetSimpleDateFmt(string namespaceUri, string propertyName, DateTime zoneDateTime, int nanosecond, int formatNumber, int tzSign, int tzHour, int tzMinute)
        {
            // Sub-second precision is dropped by ToUnixTimeSeconds, so fractions must be passed
            // through nanosecond.
            return XmpSetSimpleDateFmtW(handle, namespaceUri, propertyName, new DateTimeOffset(zoneDateTime).ToUnixTimeSeconds(), nanosecond, formatNumber, tzSign, tzHour, tzMinute);
        }

        /// <summary>
        /// Tests whether the given array property exists
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <returns>1 if property exists, 0 if property is unknown, a negative error code for any other error</returns>
        public int DoesArrayPropertyExist(string namespaceUri, string propertyName)
        {
            if (namespaceUri != string.Empty && propertyName != string.Empty)
            {
                return XmpDoesArrayPropertyExistW(handle, namespaceUri, propertyName);
            }
            return (int)error.MLP_INVALID_ARG_VALUE;
        }

        /// <summary>
        /// Tests whether the given array item exists
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="itemIndex">Item index</param>
        /// <returns>1 if item exists, 0 if item is unknown, a negative error code for any other error</returns>
        public int DoesArrayItemExist(string namespaceUri, string propertyName, int itemIndex)
        {
            if (namespaceUri != string.Empty && propertyName != string.Empty)
            {
                return XmpDoesArrayItemExistW(handle, namespaceUri, propertyName, itemIndex);
            }
            return (int)error.MLP_INVALID_ARG_VALUE;
        }

        /// <summary>
        /// Returns the number of items of an array property
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <returns>Number of item, 0 for zero items, a negative value for any error.</returns>
        public int CountArrayItems(string namespaceUri, string propertyName)
        {
            if (namespaceUri != string.Empty && propertyName != string.Empty)
            {
                return XmpCountArrayItemsW(handle, namespaceUri, propertyName);
            }
            return (int)error.MLP_INVALID_ARG_VALUE;
        }

        /// <summary>
        /// Gets the array item value
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="itemIndex">Item index</param>
        /// <param name="value">Output: Value of the array item</param>
        /// <returns>0 or positive for successful get the item value, a negative value for any error.</returns>
        public int GetArrayItem(string namespaceUri, string propertyName, int itemIndex, out string value)
        {
            value = "";
            if (namespaceUri == string.Empty || propertyName == string.Empty)
            {
                return (int)error.MLP_INVALID_ARG_VALUE;
            }
            IntPtr arrayValue;
            int result = XmpGetArrayItemW(handle, namespaceUri, propertyName, itemIndex, out arrayValue);
            if (result >= 0 && arrayValue != IntPtr.Zero)
            {
                value = Marshal.PtrToStringUni(arrayValue);
            }

            return result;
        }

        /// <summary>
        /// Gets the array item value
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="itemIndex">Item index</param>
        /// <returns>Returns the item value string, an empty string for any error or no avaialble item value</returns>
        public string GetArrayItem(string namespaceUri, string propertyName, int itemIndex)
        {
            if (namespaceUri == string.Empty || propertyName == string.Empty)
            {
                return string.Empty;
            }
            IntPtr arrayValue;
            int result = XmpGetArrayItemW(handle, namespaceUri, propertyName, itemIndex, out arrayValue);
            if (result >= 0 && arrayValue != IntPtr.Zero)
            {
                return Marshal.PtrToStringUni(arrayValue);
            }
            return string.Empty;
        }

        /// <summary>
        /// Sets the given array item value
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="itemIndex">Item index</param>
        /// <param name="value">The value to be set</param>
        /// <returns>0 or positive for successful set the item value, a negative value for any error.</returns>
        public int SetArrayItem(string namespaceUri, string propertyName, int itemIndex, string value)
        {
            return XmpSetArrayItemW(handle, namespaceUri, propertyName, itemIndex, value);
        }

        /// <summary>
        /// Inserts an array item value
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="itemIndex">The item index to insert the value, use the constant kXMP_ARRAY_ITEM_LAST_POSITION or the length of the array to append the item</param>
        /// <param name="value">The array item value to be inserted</param>
        /// <returns>0 for successful insert, a negative value for any error.</returns>
        public int InsertArrayItem(string namespaceUri, string propertyName, int itemIndex, string value)
        {
            return XmpInsertArrayItemW(handle, namespaceUri, propertyName, itemIndex, value);
        }

        /// <summary>
        /// Gets the specific language array item value of the given multi-language property
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="genericLang">Generic language code or an empty string or null to ignore</param>
        /// <param name="specificLang">Language code; Should not be empty or null</param>
        /// <param name="actualLang">Output: Property language code</param>
        /// <param name="value">Output: Property value</param>
        /// <returns>0 for successful get the array item value, a negative value for any error</returns>
        public int GetArrayAltLangText(string namespaceUri, string propertyName, string genericLang, string specificLang, out string actualLang, out string value)
        {
            // Both outputs start as "" so they are never null on return.
            actualLang = value = "";
            // specificLang must be non-empty here, while genericLang may be anything, including
            // null, and is passed through as given.
            if (namespaceUri == string.Empty || propertyName == string.Empty || specificLang == string.Empty)
            {
                return (int)error.MLP_INVALID_ARG_VALUE;
            }

            IntPtr xmpActualLang, xmpValue;
            int result = XmpGetArrayAltLangTextW(handle, namespaceUri, propertyName, genericLang, specificLang, out xmpActualLang, out xmpValue);

            // Each output is filled only from its own non-null pointer, so one may stay "" while
            // the other is set.
            if (result >= 0)
            {
                if (xmpActualLang != IntPtr.Zero)
                {
                    actualLang = Marshal.PtrToStringUni(xmpActualLang);
                }
                if (xmpValue != IntPtr.Zero)
                {
                    value = Marshal.PtrToStringUni(xmpValue);
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the specific language array item value of the given multi-language property
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="genericLang">Generic language code or an empty string or null to ignore</param>
        /// <param name="specificLang">Language code; Should not be empty or null</param>
        /// <param name="value">Output: Property value</param>
        /// <returns>0 for successful get the array item value, a negative value for any error</returns>
        public int GetArrayAltLangText(string namespaceUri, string propertyName, string genericLang, string specificLang, out string value)
        {
            // The actual language pointer is required by the native signature but is discarded
            // here.
            value = "";
            if (namespaceUri == string.Empty || propertyName == string.Empty || specificLang == string.Empty)
            {
                return (int)error.MLP_INVALID_ARG_VALUE;
            }

            IntPtr xmpValue;
            int result = XmpGetArrayAltLangTextW(handle, namespaceUri, propertyName, genericLang, specificLang, out _, out xmpValue);

            if (result >= 0)
            {
                if (xmpValue != IntPtr.Zero)
                {
                    value = Marshal.PtrToStringUni(xmpValue);
                }
            }

            return result;
        }

        /// <summary>
        /// Sets the specific language array item value of the given multi-language property
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="genericLang">Generic language code or an empty string or null to ignore</param>
        /// <param name="specificLang">Language code; Should not be empty or null</param>
        /// <param name="value">Property value</param>
        /// <returns>0 for successful set the array item value, a negative value for any error</returns>
        public int SetArrayAltLangText(string namespaceUri, string propertyName, string genericLang, string specificLang, string value)
        {
            return XmpSetArrayAltLangTextW(handle, namespaceUri, propertyName, genericLang, specificLang, value);
        }

        /// <summary>
        /// Deletes a multi-language language alternative text array item, specified by its xml:lang value, genericLang is ignored
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="genericLang">Generic language code or an empty string or null to ignore</param>
        /// <param name="specificLang">Language code; Should not be empty or null</param>
        /// <returns>0 for successful set the array item value, a negative value for any error</returns>
        public int DeleteArrayAltLangText(string namespaceUri, string propertyName, string genericLang, string specificLang)
        {
            return XmpDeleteArrayAltLangTextW(handle, namespaceUri, propertyName, genericLang, specificLang);
        }

        /// <summary>
        /// Appends an array item value
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="value">The array item value to be appended</param>
        /// <returns>0 for successful insert, a negative value for any error.</returns>
        public int AppendArrayItem(string namespaceUri, string propertyName, string value)
        {
            return XmpAppendArrayItemW(handle, namespaceUri, propertyName, value);
        }

        /// <summary>
        /// Deletes the given array item
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="itemIndex">Item index</param>
        /// <returns>Zero for successful delete, a negative value for any error.</returns>
        public int DeleteArrayItem(string namespaceUri, string propertyName, int itemIndex)
        {
            return XmpDeleteArrayItemW(handle, namespaceUri, propertyName, itemIndex);
        }

        /// <summary>
        /// Creates a new property, with the specified value and the option bits.
        /// </summary>
        /// <param name="namespaceUri">Namespace opf the property</param>
        /// <param name="propertyName">The name of the property to create</param>
        /// <param name="propertyValue">The value of the property</param>
        /// <param name="optionBits">Define the value to be created</param>
        /// <returns>Zero for successful creation of the property, a negative value for any error.</returns>
        public int CreateProperty(string namespaceUri, string propertyName, string propertyValue, long optionBits = 0)
        {
            return XmpCreatePropertyW(handle, namespaceUri, propertyName, propertyValue, optionBits);
        }

        /// <summary>
        /// Creates a new simple XMP metadata string property
        /// </summary>
        /// <param name="namespaceUri">Namespace opf the property</param>
        /// <param name="propertyName">The name of the property to create</param>
        /// <returns>Zero for successful creation of the property, a negative value for any error.</returns>
        public int CreateSimple(string namespaceUri, string propertyName)
        {
            return XmpCreateSimpleW(handle, namespaceUri, propertyName);
        }

        /// <summary>
        /// Creates a new unordered array XMP metadata property
        /// </summary>
        /// <param name="namespaceUri">Namespace opf the property</param>
        /// <param name="propertyName">The name of the property to create</param>
        /// <returns>Zero for successful creation of the property, a negative value for any error.</returns>
        public int CreateUnorderedArray(string namespaceUri, string propertyName)
        {
            return XmpCreateUnorderedArrayW(handle, namespaceUri, propertyName);
        }

        /// <summary>
        /// Creates a new ordered array XMP metadata property
        /// </summary>
        /// <param name="namespaceUri">Namespace opf the property</param>
        /// <param name="propertyName">The name of the property to create</param>
        /// <returns>Zero for successful creation of the property, a negative value for any error.</returns>
        public int CreateOrderedArray(string namespaceUri, string propertyName)
        {
            return XmpCreateOrderedArrayW(handle, namespaceUri, propertyName);
        }

        /// <summary>
        /// Creates a new array alternatives XMP metadata property
        /// </summary>
        /// <param name="namespaceUri">Namespace opf the property</param>
        /// <param name="propertyName">The name of the property to create</param>
        /// <returns>Zero for successful creation of the property, a negative value for any error.</returns>
        public int CreateAlternateArray(string namespaceUri, string propertyName)
        {
            return XmpCreateAlternateArrayW(handle, namespaceUri, propertyName);
        }

        /// <summary>
        /// Creates a new struct unordered array metadata property
        /// </summary>
        /// <param name="namespaceUri">Namespace opf the property</param>
        /// <param name="propertyName">The name of the property to create</param>
        /// <returns>Zero for successful creation of the property, a negative value for any error.</returns>
        public int CreateStructure(string namespaceUri, string propertyName)
        {
            return XmpCreateStructureW(handle, namespaceUri, propertyName);
        }

        /// <summary>
        /// Creates a new struct unordered array metadata property with its first field
        /// </summary>
        /// <param name="namespaceUri">Namespace opf the property</param>
        /// <param name="propertyName">The name of the property to create</param>
        /// <param name="fieldUri">Namespace of the field</param>
        /// <param name="fieldName">Name of the field</param>
        /// <returns>Zero for successful creation of the property, a negative value for any error.</returns>
        public int CreateStructureField(string namespaceUri, string propertyName, string fieldUri, string fieldName)
        {
            return XmpCreateStructureFieldW(handle, namespaceUri, propertyName, fieldUri, fieldName);
        }

        /// <summary>
        /// Tests whether the given structure property exists
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <returns>1 if property exists, 0 if property is unknown, a negative error code for any other error</returns>
        public int DoesStructurePropertyExist(string namespaceUri, string propertyName)
        {
            if (namespaceUri != string.Empty && propertyName != string.Empty)
            {
                return XmpDoesStructurePropertyExistW(handle, namespaceUri, propertyName);
            }
            return (int)error.MLP_INVALID_ARG_VALUE;
        }

        /// <summary>
        /// Tests whether the given structure field exists
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="fieldUri">Namespace URI of the field</param>
        /// <param name="fieldName">Field name according to the field name definitions</param>
        /// <returns>1 if field exists, 0 if field is unknown, a negative error code for any other error</returns>
        public int DoesStructureFieldExist(string namespaceUri, string propertyName, string fieldUri, string fieldName)
        {
            if (namespaceUri != string.Empty && propertyName != string.Empty && fieldUri != string.Empty && fieldName != string.Empty)
            {
                return XmpDoesStructureFieldExistW(handle, namespaceUri, propertyName, fieldUri, fieldName);
            }
            return (int)error.MLP_INVALID_ARG_VALUE;
        }

        /// <summary>
        /// Sets the specific language of the given multi-language language alternative text item, specified by its xml:lang value
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="altTextName">Alternate text item value name according to the alternative text item name definitions</param>
        /// <param name="genericLang">Generic language code or an empty string or null to ignore</param>
        /// <param name="specificLang">Language code; Should not be empty or null</param>
        /// <param name="itemValue">Property value</param>
        /// <returns>0 for successful set, a negative value for any error.</returns>
        public int SetLocalizedText(string namespaceUri, string altTextName, string genericLang, string specificLang, string itemValue)
        {
            return XmpSetLocalizedTextW(handle, namespaceUri, altTextName, genericLang, specificLang, itemValue);
        }
        /// <summary>
        /// Gets the specific language of the given multi-language language alternative text item, specified by its genericLang value and specificLnag value.
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="altTextName">Alternate text item value name according to the alternative text item name definitions</param>
        /// <param name="genericLang">Generic language code or an empty string or null to ignore</param>
        /// <param name="specificLang">Language code; Should not be empty or null</param>
        /// <param name="actualLang">Output: Property language code</param>
        /// <param name="itemValue">Output: Property value</param>
        /// <param name="optionBits">Output: Option bits</param>
        /// <returns>0 for successful set, a negative value for any error.</returns>
        public int GetLocalizedText(string namespaceUri, string altTextName, string genericLang, string specificLang, out string actualLang, out string itemValue, out long optionBits)
        {
            // These outputs start as null, not "", unlike the other getters. Callers must handle
            // null when the native call fails or returns no pointer.
            actualLang = itemValue = null;
            optionBits = 0;
            // Only namespaceUri and altTextName are checked. Empty or null language codes pass
            // through to the native call.
            if (namespaceUri == string.Empty || altTextName == string.Empty)
            {
                return (int)error.MLP_INVALID_ARG_VALUE;
            }

            IntPtr xmpActualLang, xmpItemValue;

            int result = XmpGetLocalizedTextW(handle, namespaceUri, altTextName, genericLang, specificLang, out xmpActualLang, out xmpItemValue, out optionBits);
            if (result >= 0)
            {
                if (xmpActualLang != IntPtr.Zero)
                {
                    actualLang = Marshal.PtrToStringUni(xmpActualLang);
                }
                if (xmpItemValue != IntPtr.Zero)
                {
                    itemValue = Marshal.PtrToStringUni(xmpItemValue);
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the value of a structure field
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="fieldUri">Namespace URI of the field</param>
        /// <param name="fieldName">Field name according to the field name definitions</param>
        /// <param name="value">Output: Value of the structure field</param>
        /// <returns>0 or positive for successful get the value, a negative value for any error.</returns>
        public int GetStructureField(string namespaceUri, string propertyName, string fieldUri, string fieldName, out string value)
        {
            value = "";
            if (namespaceUri == string.Empty || propertyName == string.Empty || fieldUri == string.Empty || fieldName == string.Empty)
            {
                return (int)error.MLP_INVALID_ARG_VALUE;
            }
            IntPtr fieldValue;
            int result = XmpGetStructureFieldW(handle, namespaceUri, propertyName, fieldUri, fieldName, out fieldValue);
            if (result >= 0 && fieldValue != IntPtr.Zero)
            {
                value = Marshal.PtrToStringUni(fieldValue);
            }

            return result;
        }

        /// <summary>
        /// Gets the value of a structure field
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="fieldUri">Namespace URI of the field</param>
        /// <param name="fieldName">Field name according to the field name definitions</param>
        /// <returns>String value of the structure field of an empty string if not available</returns>
        public string GetStructureField(string namespaceUri, string propertyName, string fieldUri, string fieldName)
        {
            if (namespaceUri == string.Empty || propertyName == string.Empty || fieldUri == string.Empty || fieldName == string.Empty)
            {
                return string.Empty;
            }
            IntPtr fieldValue;
            // The result code is ignored here. Only a non-null pointer decides whether a value is
            // returned, so an error and a missing field both give string.Empty.
            XmpGetStructureFieldW(handle, namespaceUri, propertyName, fieldUri, fieldName, out fieldValue);
            if (fieldValue != IntPtr.Zero)
            {
                return Marshal.PtrToStringUni(fieldValue);
            }
            return string.Empty;
        }

        /// <summary>
        /// Sets the value of the given structure field
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="fieldUri">Namespace URI of the field</param>
        /// <param name="fieldName">Field name according to the field name definitions</param>
        /// <param name="value">Value of the structure field</param>
        /// <returns>Zero for successful set the value, a negative value for any error.</returns>
        public int SetStructureField(string namespaceUri, string propertyName, string fieldUri, string fieldName, string value)
        {
            return XmpSetStructureFieldW(handle, namespaceUri, propertyName, fieldUri, fieldName, value);
        }

        /// <summary>
        /// Deletes the given structure property
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <returns>Zero for successful delete, a negative value for any error.</returns>
        public int DeleteStructProperty(string namespaceUri, string propertyName)
        {
            return XmpDeleteStructurePropertyW(handle, namespaceUri, propertyName);
        }

        /// <summary>
        /// Deletes the given structure field
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="fieldUri">Namespace URI of the field</param>
        /// <param name="fieldName">Field name according to the field name definitions</param>
        /// <returns>Zero for successful delete, a negative value for any error.</returns>
        public int DeleteStructField(string namespaceUri, string propertyName, string fieldUri, string fieldName)
        {
            return XmpDeleteStructureFieldW(handle, namespaceUri, propertyName, fieldUri, fieldName);
        }

        /// <summary>
        /// Counts the number of subfields of a struct properties
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the property</param>
        /// <param name="propertyName">Property name</param>
        /// <returns>Number of zero or an positive value for successful get the number of subfields, a negative value for any error.</returns>
        public int CountStructFields(string namespaceUri, string propertyName)
        {
            return XmpCountStructureFieldsW(handle, namespaceUri, propertyName);
        }

        /// <summary>
        /// Replaces a localized title language item of the Dublin Core schema
        /// </summary>
        /// <param name="genericLanguage">The generic laguage tag; This parameter is optional</param>
        /// <param name="specificLanguage">The specific language tag, e.g.: en-US, en-UK, en-AT, de-DE; For empty languages or  any language, set to an empty string or null; ATTENTION: There should be always a xml:lang tag!</param>
        /// <param name="titleValue">The title string</param>
        /// <returns>Zero or a positive value for successful replace of the language item; If there is no old language item, this item will be created. A negative value for any error.</returns>
        public int ReplaceTitle(string genericLanguage, string specificLanguage, string titleValue)
        {
            return XmpReplaceTitleW(handle, genericLanguage, specificLanguage, titleValue);
        }

        /// <summary>
        /// Replaces the default localized title language item of the Dublin Core schema
        /// </summary>
        /// <param name="specificLanguage">he specific language tag, e.g.: en-US, en-UK, en-AT, de-DE; ATTENTION: There should be always a xml:lang tag!</param>
        /// <param name="titleValue">The title string</param>
        /// <returns>Zero or a positive value for successful replace of the language item; If there is no old language item, this item will be created. A negative value for any error.</returns>
        public int ReplaceTitle(string specificLanguage, string titleValue)
        {
            return XmpReplaceTitleW(handle, null, specificLanguage, titleValue);
        }

        /// <summary>
        /// Replaces the default title language item of the Dublin Core schema
        /// </summary>
        /// <param name="titleValue">The title string</param>
        /// <returns>Zero or a positive value for successful replace of the language item; If there is no old language item, this item will be created. A negative value for any error.</returns>
        public int ReplaceTitle(string titleValue)
        {
            return XmpReplaceTitleW(handle, null, null, titleValue);
        }

        /// <summary>
        /// Sets a localized title language item of the Dublin Core schema
        /// </summary>
        /// <param name="genericLanguage">The generic laguage tag; This parameter is optional</param>
        /// <param name="specificLanguage">The specific language tag, e.g.: en-US, en-UK, en-AT, de-DE; For empty languages or any language, set to an empty string or null; ATTENTION: There should be always a xml:lang tag!</param>
        /// <param name="titleValue">The title string</param>
        /// <returns>Zero or a positive value for successful progress; A negative value for any error.</returns>
        public int SetTitle(string genericLanguage, string specificLanguage, string titleValue)
        {
            return XmpSetTitleW(handle, genericLanguage, specificLanguage, titleValue);
        }

        /// <summary>
        /// Sets a localized title language item of the Dublin Core schema
        /// </summary>
        /// <param name="specificLanguage">he specific language tag, e.g.: en-US, en-UK, en-AT, de-DE; For empty languages or any language, set to an empty string or null; ATTENTION: There should be always a xml:lang tag!</param>
        /// <param name="titleValue">The title string</param>
        /// <returns>Zero or a positive value for successful progress; A negative value for any error.</returns>
        public int SetTitle(string specificLanguage, string titleValue)
        {
            return XmpSetTitleW(handle, null, specificLanguage, titleValue);
        }

        /// <summary>
        /// Sets the title language item of the Dublin Core schema
        /// </summary>
        /// <param name="titleValue">The title string</param>
        /// <returns>Zero or a positive value for successful change; A negative value for any error.</returns>
        public int SetTitle(string titleValue)
        {
            return XmpSetTitleW(handle, null, null, titleValue);
        }

        /// <summary>
        /// Returns a specific localized title string value, identified by the generic and specific language, as well as the actual title string
        /// </summary>
        /// <param name="genericLanguage">The generic language or null or an empty string to ignore</param>
        /// <param name="specificLanguage">The specific language string; Should not be an empty string or null</param>
        /// <param name="actualLanguage">Output: Returns the identified language tag
        /// <param name="titleValue">Output: Returns the title text
        /// <returns>A positive value or zero for successful get; A negativ value for any error.</returns>
        public int GetTitle(string genericLanguage, string specificLanguage, out string actualLanguage, out string titleValue)
        {
            actualLanguage = null;
            titleValue = null;
            IntPtr xmpActualLanguage, xmpTitleValue;
            int result = XmpGetTitleW(handle, genericLanguage, specificLanguage, out xmpActualLanguage, out xmpTitleValue);
            // A zero result yields an empty title rather than null. This lets callers tell "found,
            // but empty" apart from an error, which leaves titleValue null.
            if (result == 0)
            {
                titleValue = "";
            }
            // Besides positive results, two specific negative codes are treated as carrying usable
            // output pointers, so actualLanguage and titleValue are filled for them too. Any other
            // negative result leaves both outputs null.
            if ((result > 0) || (result == (int)error.STC_XMP_NO_TITLE) || (result == (int)error.STC_XMP_ARRAY_HAS_NO_ITEM))
            {
                if (xmpActualLanguage != IntPtr.Zero)
                {
                    actualLanguage = Marshal.PtrToStringUni(xmpActualLanguage);
                }
                if (xmpTitleValue != IntPtr.Zero)
                {
                    titleValue = Marshal.PtrToStringUni(xmpTitleValue);
                }
                else
                {
                    titleValue = "";
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the default localized title string value, identified by the default generic language and specific language, as well as the actual title string
        /// </summary>
        /// <param name="specificLanguage">The specific language string; Should not be an empty string or null</param>
        /// <param name="actualLang">Output: Returns the identified language tag
        /// <param name="titleValue">Output: Returns the title text
        /// <returns>A positive value or zero for successful get; A negativ value for any error.</returns>
        public int GetTitle(string specificLanguage, out string actualLang, out string titleValue)
        {
            actualLang = null;
            titleValue = null;
            // This passes "" as the generic language, while the description overloads pass null.
            return GetTitle("", specificLanguage, out actualLang, out titleValue);
        }

        /// <summary>
        /// Returns the default localized title string value, identified by the default generic language and specific language
        /// </summary>
        /// <param name="specificLanguage">The specific language string; Should not be an empty string or null</param>
        /// <param name="titleValue">Output: Returns the title text
        /// <returns>A positive value or zero for successful get; A negativ value for any error.</returns>
        public int GetTitle(string specificLanguage, out string titleValue)
        {
            titleValue = null;
            // The actual language output is discarded.
            return GetTitle("", specificLanguage, out string _, out titleValue);
        }

        /// <summary>
        /// Returns the number of title items in multi language alternatives 
        /// </summary>
        /// <returns>The number of title items in multi language alternatives</returns>
        public int CountTitles()
        {
            return XmpCountTitles(handle);
        }

        /// <summary>
        /// Deletes a specific title language item, found by generic language and/or specific language string from the list of titles in multi language alternatives
        /// </summary>
        /// <param name="genericLanguage">The generic title language tag or null or an empty string to ignore it</param>
        /// <param name="specificLanguage">The specific title language tag; Should not be an empty string or null</param>
        /// <returns>A zero value or any positive value for successful delete; A negative value for any error.</returns>
        public int DeleteTitleItem(string genericLanguage, string specificLanguage)
        {
            return XmpDeleteTitleItemW(handle, genericLanguage, specificLanguage);
        }

        /// <summary>
        /// Deletes a specific title language item, found by generic language and/or specific language string from the list of titles in multi language alternatives
        /// </summary>
        /// <param name="specificLanguage">The specific title language tag; Should not be an empty string or null</param>
        /// <returns>A zero value or any positive value for successful delete; A negativ value for any error.</returns>
        public int DeleteTitleItem(string specificLanguage)
        {
            return XmpDeleteTitleItemW(handle, null, specificLanguage);
        }

        /// <summary>
        /// Deletes a the default title language item
        /// </summary>
        /// <returns>A zero value or any positive value for successful delete; A negativ value for any error.</returns>
        public int DeleteTitleItem()
        {
            return XmpDeleteTitleItemW(handle, null, null);
        }

        /// <summary>
        /// Deletes the complete multi language title alternatives
        /// </summary>
        /// <returns>A zero value or any positive value for successful delete; A negativ value for any error.</returns>
        public int DeleteTitle()
        {
            return XmpDeleteTitle(handle);
        }

        /// <summary>
        /// Replaces the first item of the creator list with the specified string value
        /// </summary>
        /// <param name="creatorValue">Text of the first creator item</param>
        /// <returns>A zero value or any positive value for successful replace of the first creator item; A negativ value for any error.</returns>
        public int ReplaceCreator(string creatorValue)
        {
            return XmpReplaceCreatorW(handle, creatorValue);
        }

        /// <summary>
        /// Sets the first item of the creator list with the specified string value
        /// </summary>
        /// <param name="creatorValue">Text of the first creator item</param>
        /// <returns>A zero value or any positive value for successful set of the first creator item; A negativ value for any error.</returns>
        public int SetCreator(string creatorValue)
        {
            return XmpSetCreatorW(handle, creatorValue);
        }

        /// <summary>
        /// Sets the specified item of the creator list with the specified string value
        /// </summary>
        /// <param name="itemIndex">The one-base index of item</param>
        /// <param name="creatorValue">Text of the first creator item</param>
        /// <returns>A zero value or any positive value for successful set the given creator item; A negativ value for any error.</returns>
        public int SetCreatorIndex(int itemIndex, string creatorValue)
        {
            return XmpSetCreatorIndexW(handle, itemIndex, creatorValue);
        }

        /// <summary>
        /// Inserts an item into the creator list with the specified string value
        /// </summary>
        /// <param name="itemIndex">The one-base index of item</param>
        /// <param name="creatorValue">Text of the first creator item</param>
        /// <returns>A zero value or any positive value for successful creator item insert; A negativ value for any error.</returns>
        public int InsertCreator(int itemIndex, string creatorValue)
        {
            return XmpInsertCreatorW(handle, itemIndex, creatorValue);
        }

        /// <summary>
        /// Returns the first creator item string
        /// </summary>
        /// <param name="creators">Output: The first creator item string or null</param>
        /// <returns>A zero value or any positive value for successful creator item get or not available ; A negativ value for any error.</returns>
        public int GetCreator(out string creators)
        {
            creators = null;
            IntPtr xmpValue;
            int result = XmpGetCreatorW(handle, out xmpValue);
            // Every non-negative result and two specific negative codes count as readable here.
            // For any of them, creators becomes "" when no pointer came back, never null. Any
            // other negative code leaves creators null.
            if ((result >= 0) || (result == (int)error.STC_XMP_NO_CREATOR) || (result == (int)error.STC_XMP_ARRAY_HAS_NO_ITEM))
            {
                if (xmpValue == IntPtr.Zero)
                {
                    creators = "";
                }
                else
                {
                    creators = Marshal.PtrToStringUni(xmpValue);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the specified creator item string
        /// </summary>
        /// <param name="itemIndex">The one-base index of item</param>
        /// <param name="creators">Output: The first creator item string or null</param>
        /// <returns>A zero value or any positive value for successful creator item get or not available ; A negativ value for any error.</returns>
        public int GetCreatorIndex(int itemIndex, out string creators)
        {
            creators = null;
            IntPtr xmpValue;
            int result = XmpGetCreatorIndexW(handle, itemIndex, out xmpValue);
            // This accepts the same results and negative codes as GetCreator, so both creator
            // getters fill their output under identical conditions.
            if ((result >= 0) || (result == (int)error.STC_XMP_NO_CREATOR) || (result == (int)error.STC_XMP_ARRAY_HAS_NO_ITEM))
            {
                if (xmpValue == IntPtr.Zero)
                {
                    creators = "";
                }
                else
                {
                    creators = Marshal.PtrToStringUni(xmpValue);
                }
            }
            return result;
        }

        /// <summary>
        /// Counts the number of creator items
        /// </summary>
        /// <returns>Zero for zero items; any positive value counts the number of items; A negative value for any error.</returns>
        public int CountCreatorItems()
        {
            return XmpCountCreatorItems(handle);
        }

        /// <summary>
        /// Deletes the specified item creator item from the ordered creator list
        /// </summary>
        /// <param name="itemIndex">The one-base index of item</param>
        /// <returns>Zero for successful delete, any positive value for successful delete but the list ist empty, a negative value for any error.</returns>
        public int DeleteCreatorItem(int itemIndex)
        {
            return XmpDeleteCreatorItem(handle, itemIndex);
        }

        /// <summary>
        /// Deletes the first creator item from the ordered creator list
        /// </summary>
        /// <returns>Zero for successful delete, any positive value for successful delete but the list ist empty, a negative value for any error.</returns>
        public int DeleteCreatorItem()
        {
            // This calls the same native function as DeleteCreator.
            return XmpDeleteCreator(handle);
        }

        /// <summary>
        /// Deletes the first creator item from the ordered creator list
        /// </summary>
        /// <returns>Zero for successful delete, any positive value for successful delete but the list ist empty, a negative value for any error.</returns>
        public int DeleteCreator()
        {
            return XmpDeleteCreator(handle);
        }

        /// <summary>
        /// Replaces a localized title language item of the Dublin Core schema
        /// </summary>
        /// <param name="genericLanguage">The generic laguage tag; This parameter is optional</param>
        /// <param name="specificLanguage">The specific language tag, e.g.: en-US, en-UK, en-AT, de-DE; For empty languages or any language, set to an empty string; ATTENTION: There should be always a xml:lang tag!</param>
        /// <param name="descriptionValue">The title string</param>
        /// <returns>Zero or a positive value for successful replace of the language item; If there is no old language item, this item will be created. A negative value for any error.</returns>
        public int ReplaceDescription(string genericLanguage, string specificLanguage, string descriptionValue)
        {
            return XmpReplaceDescriptionW(handle, genericLanguage, specificLanguage, descriptionValue);
        }

        /// <summary>
        /// Replaces the default localized title language item of the Dublin Core schema
        /// </summary>
        /// <param name="specificLanguage">he specific language tag, e.g.: en-US, en-UK, en-AT, de-DE; ATTENTION: There should be always a xml:lang tag!</param>
        /// <param name="descriptionValue">The title string</param>
        /// <returns>Zero or a positive value for successful replace of the language item; If there is no old language item, this item will be created. A negative value for any error.</returns>
        public int ReplaceDescription(string specificLanguage, string descriptionValue)
        {
            return XmpReplaceDescriptionW(handle, null, specificLanguage, descriptionValue);
        }

        /// <summary>
        /// Replaces the default title language item of the Dublin Core schema
        /// </summary>
        /// <param name="descriptionValue">The title string</param>
        /// <returns>Zero or a positive value for successful replace of the language item; If there is no old language item, this item will be created. A negative value for any error.</returns>
        public int ReplaceDescription(string descriptionValue)
        {
            return XmpReplaceDescriptionW(handle, null, null, descriptionValue);
        }

        /// <summary>
        /// Sets a localized title language item of the Dublin Core schema
        /// </summary>
        /// <param name="genericLanguage">The generic laguage tag; This parameter is optional</param>
        /// <param name="specificLanguage">The specific language tag, e.g.: en-US, en-UK, en-AT, de-DE; For empty languages or any language, set to an empty string; ATTENTION: There should be always a xml:lang tag!</param>
        /// <param name="descriptionValue">The title string</param>
        /// <returns>Zero or a positive value for successful progress; A negative value for any error.</returns>
        public int SetDescription(string genericLanguage, string specificLanguage, string descriptionValue)
        {
            return XmpSetDescriptionW(handle, genericLanguage, specificLanguage, descriptionValue);
        }

        /// <summary>
        /// Sets a localized title language item of the Dublin Core schema
        /// </summary>
        /// <param name="specificLanguage">he specific language tag, e.g.: en-US, en-UK, en-AT, de-DE; For empty languages or any language, set to an empty string; ATTENTION: There should be always a xml:lang tag!</param>
        /// <param name="descriptionValue">The title string</param>
        /// <returns>Zero or a positive value for successful progress; A negative value for any error.</returns>
        public int SetDescription(string specificLanguage, string descriptionValue)
        {
            return XmpSetDescriptionW(handle, null, specificLanguage, descriptionValue);
        }

        /// <summary>
        /// Sets the title language item of the Dublin Core schema
        /// </summary>
        /// <param name="descriptionValue">The title string</param>
        /// <returns>Zero or a positive value for successful change; A negative value for any error.</returns>
        public int SetDescription(string descriptionValue)
        {
            return XmpSetDescriptionW(handle, null, null, descriptionValue);
        }

        /// <summary>
        /// Returns a specific localized title string value, identified by the generic and specific language, as well as the actual title string
        /// </summary>
        /// <param name="genericLanguage">The generic language or null or an empty string to ignore</param>
        /// <param name="specificLanguage">The specific language string; Should not be an empty string or null</param>
        /// <param name="actualLanguage">Output: Returns the identified language tag
        /// <param name="descriptionValue">Output: Returns the title text
        /// <returns>A positive value or zero for successful get; A negativ value for any error.</returns>
        public int GetDescriptionItem(string genericLanguage, string specificLanguage, out string actualLanguage, out string descriptionValue)
        {
            actualLanguage = null;
            descriptionValue = null;
            IntPtr xmpActualLanguage, xmpDescriptionValue;
            int result = XmpGetDescriptionItemW(handle, genericLanguage, specificLanguage, out xmpActualLanguage, out xmpDescriptionValue);
            if (result == 0)
            {
                descriptionValue = "";
            }
            // This mirrors GetTitle, but the first accepted negative code differs from the title
            // one. Keep each list matched to its own native call rather than sharing one.
            if ((result > 0) || (result == (int)error.STC_XMP_NO_DESCRIPTION) || (result == (int)error.STC_XMP_ARRAY_HAS_NO_ITEM))
            {
                if (xmpActualLanguage != IntPtr.Zero)
                {
                    actualLanguage = Marshal.PtrToStringUni(xmpActualLanguage);
                }
                if (xmpDescriptionValue != IntPtr.Zero)
                {
                    descriptionValue = Marshal.PtrToStringUni(xmpDescriptionValue);
                }
                else
                {
                    descriptionValue = "";
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the default localized title string value, identified by the default generic language and specific language, as well as the actual title string
        /// </summary>
        /// <param name="specificLanguage">The specific language string; Should not be an empty string or null</param>
        /// <param name="actualLanguage">Output: Returns the identified language tag
        /// <param name="descriptionValue">Output: Returns the title text
        /// <returns>A positive value or zero for successful get; A negativ value for any error.</returns>
        public int GetDescriptionItem(string specificLanguage, out string actualLanguage, out string descriptionValue)
        {
            actualLanguage = null;
            descriptionValue = null;
            // This passes null as the generic language, while the title overloads pass "".
            return GetDescriptionItem(null, specificLanguage, out actualLanguage, out descriptionValue);
        }

        /// <summary>
        /// Returns the default localized title string value, identified by the default generic language and specific language
        /// </summary>
        /// <param name="specificLanguage">The specific language string; Should not be an empty string or null</param>
        /// <param name="descriptionValue">Output: Returns the title text
        /// <returns>A positive value or zero for successful get; A negativ value for any error.</returns>
        public int GetDescriptionItem(string specificLanguage, out string descriptionValue)
        {
            descriptionValue = null;
            // The actual language output is discarded.
            return GetDescriptionItem(null, specificLanguage, out _, out descriptionValue);
        }

        /// <summary>
        /// Returns the number of description items in multi language alternatives
        /// </summary>
        /// <returns>The number of title items in multi language alternatives</returns>
        public int CountDescription()
        {
            return XmpCountDescription(handle);
        }

        /// <summary>
        /// Deletes a specific title language item, found by generic language and/or specific language string from the list of titles in multi language alternatives
        /// </summary>
        /// <param name="genericLanguage">The generic title language tag or null or an empty string to ignore it</param>
        /// <param name="specificLanguage">The specific title language tag; Should not be an empty string or null</param>
        /// <returns>A zero value or any positive value for successful delete; A negative value for any error.</returns>
        public int DeleteDescriptionItem(string genericLanguage, string specificLanguage)
        {
            return XmpDeleteDescriptionItemW(handle, genericLanguage, specificLanguage);
        }

        /// <summary>
        /// Deletes a specific title language item, found by generic language and/or specific language string from the list of titles in multi language alternatives
        /// </summary>
        /// <param name="specificLanguage">The specific title language tag; Should not be an empty string or null</param>
        /// <returns>A zero value or any positive value for successful delete; A negativ value for any error.</returns>
        public int DeleteDescriptionItem(string specificLanguage)
        {
            return XmpDeleteDescriptionItemW(handle, null, specificLanguage);
        }

        /// <summary>
        /// Deletes a the default title language item
        /// </summary>
        /// <returns>A zero value or any positive value for successful delete; A negativ value for any error.</returns>
        public int DeleteDescriptionItem()
        {
            // No language selects the default item, as DeleteTitleItem() does.
            return XmpDeleteDescriptionItemW(handle, null, null);
        }

        /// <summary>
        /// Deletes the complete multi language description alternatives
        /// </summary>
        /// <returns>A zero value or any positive value for successful delete; A negativ value for any error.</returns>
        public int DeleteDescription()
        {
            return XmpDeleteDescription(handle);
        }

        /// <summary>
        /// Replaces the default description keywords language item of the Dublin Core schema
        /// </summary>
        /// <param name="keywordsValue">The description keywords to be set (list items are changed to comma separated list; list items should be listed bwtween both brackets "[" and "]"</param>
        /// <returns>Zero or a positive value for successful replace of the language item; If there is no old language item, this item will be created. A negative value for any error.</returns>
        public int ReplaceKeywords(string keywordsValue)
        {
            return XmpReplaceKeywordsW(handle, keywordsValue);
        }

        /// <summary>
        /// Sets the default description keywords language item of the Dublin Core schema
        /// </summary>
        /// <param name="keywordsValue">The description keywords to be set (list items are changed to comma separated list; list items should be listed bwtween both brackets "[" and "]"</param>
        /// <returns>Zero or a positive value for successful change; A negative value for any error.</returns>
        public int SetKeywords(string keywordsValue)
        {
            return XmpSetKeywordsW(handle, keywordsValue);
        }

        /// <summary>
        /// Gets the description item keywords of the Dublin Core schema
        /// </summary>
        /// <param name="keywordsValue">The description keywords formated as list text which fits to most readers</param>
        /// <returns>Zero or a positive value for successful get keywords; A negative value for any error.</returns>
        public int GetKeywords(out string keywordsValue)
        {
            keywordsValue = null;

            IntPtr xmpKeywordsValue;
            int result = XmpGetKeywordsW(handle, out xmpKeywordsValue);
            if (result == 0)
            {
                keywordsValue = "";
            }
            // Keywords accept two extra negative codes plus the shared one. The value is read from
            // the pointer for those as well as for positive results.
            if ((result > 0) || (result == (int)error.STC_XMP_NO_KEYWORDS) || (result == (int)error.STC_XMP_NO_SUBJECT) || (result == (int)error.STC_XMP_ARRAY_HAS_NO_ITEM))
            {
                if (xmpKeywordsValue != IntPtr.Zero)
                {
                    keywordsValue = Marshal.PtrToStringUni(xmpKeywordsValue);
                }
                else
                {
                    keywordsValue = "";
                }
            }
            return result;
        }

        /// <summary>
        /// Deletes keywords item of the Dublin Core schema
        /// </summary>
        /// <returns>Zero or a positive value for successful deletion; A negative value for any error.</returns>
        public int DeleteKeywords()
        {
            return XmpDeleteKeywords(handle);
        }

        /// <summary>
        /// Sets a Subject items of the Dublin Core schema; There are no language alternatives in the current Dublic Core definitions
        /// </summary>
        /// <param name="subjectValue">The list of subject keywords; list items should be listed bwtween both brackets "[" and "]"</param>
        /// <returns>Zero or a positive value for successful progress; A negative value for any error.</returns>
        public int SetSubject(string subjectValue)
        {
            return XmpSetSubjectW(handle, subjectValue);
        }

        /// <summary>
        /// Sets a Subject items of the Dublin Core schema; There are no language alternatives in the current Dublic Core definitions
        /// </summary>
        /// <param name="itemIndex">The item index; set to 1 to get the current/first (and one or multiple) subjects</param>
        /// <param name="subjectValue">The list of subject keywords; list items should be listed bwtween both brackets "[" and "]"</param>
        /// <returns>Zero or a positive value for successful progress; A negative value for any error.</returns>
        public int SetSubjectIndex(int itemIndex, string subjectValue)
        {
            return XmpSetSubjectIndexW(handle, itemIndex, subjectValue);
        }

        /// <summary>
        /// Gets a Subject items of the Dublin Core schema and the Adobe public document sequence
        /// </summary>
        /// <param name="itemIndex">The item index; set to 1 to get the current/first (and one or multiple) subjects</param>
        /// <param name="subjectValue">The list of subject keywords</param>
        /// <returns>Zero or a positive value for successful progress; A negative value for any error.</returns>
        public int GetSubjectIndex(int itemIndex, out string subjectValue)
        {
            subjectValue = null;
            IntPtr xmpSubjectValue;
            int result = XmpGetSubjectIndexW(handle, itemIndex, out xmpSubjectValue);
            if (result == 0)
            {
                subjectValue = "";
            }
            // Only one of the two keyword-specific codes is accepted here, alongside the shared
            // one. The subject and keyword code lists are not interchangeable.
            if ((result > 0) || (result == (int)error.STC_XMP_NO_SUBJECT) || (result == (int)error.STC_XMP_ARRAY_HAS_NO_ITEM))
            {
                if (xmpSubjectValue != IntPtr.Zero)
                {
                    subjectValue = Marshal.PtrToStringUni(xmpSubjectValue);
                }
                else
                {
                    subjectValue = "";
                }
            }
            return result;
        }

        /// <summary>
        /// Inserts a Subject items of the Dublin Core schema and the Adobe public document sequence
        /// </summary>
        /// <param name="itemIndex">The item index; set to 1 to insert the current/first (and one or multiple) subject item</param>
        /// <param name="subjectValue">The subject keywords of this item</param>
        /// <returns>Zero or a positive value for successful insert; A negative value for any error.</returns>
        public int InsertSubjectIndex(int itemIndex, string subjectValue)
        {
            return XmpInsertSubjectW(handle, itemIndex, subjectValue);
        }

        /// <summary>
        /// Deletes a Subject items of the Dublin Core schema; There are no language alternatives in the current Dublic Core definitions
        /// </summary>
        /// <returns>Zero or a positive value for successful delete; A negative value for any error.</returns>
        public int DeleteSubject()
        {
            // This calls the keyword delete function.
            return XmpDeleteKeywords(handle);
        }

        /// <summary>
        /// Deletes a Subject items of the Adobe public document sequence; There are no language alternatives in the current Dublic Core definitions
        /// </summary>
        /// <param name="itemIndex">>The item index; set to 1 to delete the current/first (and one or multiple) subjects</param>
        /// <returns>Zero or a positive value for successful delete; A negative value for any error.</returns>
        public int DeleteSubjectIndex(int itemIndex)
        {
            return XmpDeleteSubjectIndex(handle, itemIndex);
        }

        /// <summary>
        /// Counts the number of Subject items of the Adobe public document sequence
        /// </summary>
        /// <returns>Zero or a positive value the number of items; A negative value for any error.</returns>
        public int CountSubjectItems()
        {
            return XmpCountSubjectItems(handle);
        }

        /// <summary>
        /// Replaces a localized Rights item of the Dublin Core schema
        /// </summary>
        /// <param name="genericLanguage">The generic laguage tag; This parameter is optional</param>
        /// <param name="specificLanguage">The specific language tag, e.g.: en-US, en-UK, en-AT, de-DE; For empty languages or any language, set to an empty string; ATTENTION: There should be always a xml:lang tag!</param>
        /// <param name="rightsValue">The rights string</param>
        /// <returns>Zero or a positive value for successful replace of the language item; If there is no old language item, this item will be created. A negative value for any error.</returns>
        public int ReplaceRights(string genericLanguage, string specificLanguage, string rightsValue)
        {
            return XmpReplaceRightsW(handle, genericLanguage, specificLanguage, rightsValue);
        }

        /// <summary>
        /// Replaces the default localized Rights item of the Dublin Core schema
        /// </summary>
        /// <param name="specificLanguage">he specific language tag, e.g.: en-US, en-UK, en-AT, de-DE; ATTENTION: There should be always a xml:lang tag!</param>
        /// <param name="rightsValue">The rights string</param>
        /// <returns>Zero or a positive value for successful replace of the language item; If there is no old language item, this item will be created. A negative value for any error.</returns>
        public int ReplaceRights(string specificLanguage, string rightsValue)
        {
            return XmpReplaceRightsW(handle, null, specificLanguage, rightsValue);
        }

        /// <summary>
        /// Replaces the default localized Rights item of the Dublin Core schema
        /// </summary>
        /// <param name="rightsValue">The rights string</param>
        /// <returns>Zero or a positive value for successful replace of the language item; If there is no old language item, this item will be created. A negative value for any error.</returns>
        public int ReplaceRights(string rightsValue)
        {
            return XmpReplaceRightsW(handle, null, null, rightsValue);
        }

        /// <summary>
        /// Sets a localized Rights item of the Dublin Core schema
        /// </summary>
        /// <param name="genericLanguage">The generic laguage tag; This parameter is optional</param>
        /// <param name="specificLanguage">The specific language tag, e.g.: en-US, en-UK, en-AT, de-DE; For empty languages or any language, set to an empty string; ATTENTION: There should be always a xml:lang tag!</param>
        /// <param name="rightsValue">Rights string</param>
        /// <returns>Zero or a positive value for successful progress; A negative value for any error.</returns>
        public int SetRights(string genericLanguage, string specificLanguage, string rightsValue)
        {
            return XmpSetRightsW(handle, genericLanguage, specificLanguage, rightsValue);
        }

        /// <summary>
        /// Sets a localized Rights item of the Dublin Core schema
        /// </summary>
        /// <param name="specificLanguage">he specific language tag, e.g.: en-US, en-UK, en-AT, de-DE; For empty languages or any language, set to an empty string; ATTENTION: There should be always a xml:lang tag!</param>
        /// <param name="rightsValue">Rights string</param>
        /// <returns>Zero or a positive value for successful progress; A negative value for any error.</returns>
        public int SetRights(string specificLanguage, string rightsValue)
        {
            return XmpSetRightsW(handle, null, specificLanguage, rightsValue);
        }

        /// <summary>
        /// Sets the Rights language item of the Dublin Core schema
        /// </summary>
        /// <param name="rightsValue">Rights string</param>
        /// <returns>Zero or a positive value for successful change; A negative value for any error.</returns>
        public int SetRights(string rightsValue)
        {
            return XmpSetRightsW(handle, null, null, rightsValue);
        }

        /// <summary>
        /// Replaces a Adobe rights Web statement item ot the Dublic Core Rights items. The given item will be created if it does not exist.
        /// </summary>
        /// <param name="rightsWebStatementValue">The rights Web statement referring an online copy of this documemnt</param>
        /// <returns>A zero value or any positive value for successful item replace or creation; A negative value for any error.</returns>
        public int ReplaceRightsWebStatement(string rightsWebStatementValue)
        {
            return XmpReplaceRightsWebStatementW(handle, rightsWebStatementValue);
        }

        /// <summary>
        /// Adds a Adobe rights Web statement item ot the Dublic Core Rights items. The given item will be created if it does not exist.
        /// </summary>
        /// <param name="rightsWebStatementValue">The rights Web statement referring an online copy of this documemnt</param>
        /// <returns>A zero value or any positive value for successful item replace or creation; A negative value for any error.</returns>
        public int RightsWebStatement(string rightsWebStatementValue)
        {
            // This calls the same native function as ReplaceRightsWebStatement.
            return XmpReplaceRightsWebStatementW(handle, rightsWebStatementValue);
        }

        /// <summary>
        /// Replaces the current state of a Adobe rights marked state ot the Dublic Core Rights items. The given item will be created if it does not exist.
        /// </summary>
        /// <param name="flag">Default: true=marked (copyrighted)</param>
        /// <returns>A zero value or any positive value for successful item replace or creation; A negative value for any error.</returns>
        public int ReplaceRightsMarked(bool flag)
        {
            return XmpReplaceRightsMarked(handle, flag);
        }

        /// <summary>
        /// Omits the Adobe rights marked state of the Dublic Core Rights items
        /// </summary>
        /// <returns>A zero value or any positive value for successful item replace or creation; A negative value for any error.</returns>
        public int ReplaceRightsMarked()
        {
            // The parameterless overload calls the omit function, not the set function.
            return XmpOmitRightsMarked(handle);
        }

        /// <summary>
        /// Omits the Adobe rights marked state of the Dublic Core Rights items
        /// </summary>
        /// <returns>A zero value or any positive value for successful item replace or creation; A negative value for any error.</returns>
        public int OmitRightsMarked()
        {
            return XmpOmitRightsMarked(handle);
        }

        /// <summary>
        /// Dumps an XMP metadata XMP object to the console
        /// </summary>
        /// <returns>Zero for successful write, a negative value for any error.</returns>
        public int DumpObjectToConsole()
        {
            return XmpDumpObjectToConsole(handle);
        }

        /// <summary>
        /// Dumps an XMP metadata XMP object to a file
        /// </summary>
        /// <param name="fileName">The output file name and path</param>
        /// <returns>Zero for successful write, a negative value for any error.</returns>
        public int DumpObjectToFile(string fileName)
        {
            // Only "" is rejected; a null fileName reaches the native call.
            if (fileName != string.Empty)
            {
                return XmpDumpObjectToFileW(handle, fileName);
            }
            return (int)error.MLP_INVALID_ARG_VALUE;
        }

        /// <summary>
        /// Writes the current XMP metadata to an Unicode string value
        /// </summary>
        /// <param name="data">Output: Current XMP metadata as Unicode string value</param>
        /// <returns>Zero for successful write, a negative value for any error.</returns>
        public int DumpObjectToChar(out string data)
        {
            data = "";
            IntPtr pdata;
            int result = XmpDumpObjectToCharW(handle, out pdata);
            // Unlike the other getters, the string is read whenever a pointer is returned, even
            // with a negative result.
            if (pdata != IntPtr.Zero)
            {
                data = Marshal.PtrToStringUni(pdata);
            }
            return result;
        }

        /// <summary>
        /// Writes the current XMP metadata to an Unicode string value
        /// </summary>
        /// <returns>Unicode string value; Empty for any error.</returns>
        public string DumpObjectToChar()
        {
            IntPtr pdata;
            // The string is returned only when the call succeeds and a pointer exists. Any failure
            // gives string.Empty with no error code.
            if (XmpDumpObjectToCharW(handle, out pdata) >= 0 && pdata != IntPtr.Zero)
            {
                return Marshal.PtrToStringUni(pdata);
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the current local date and time in XMP metadat time format
        /// </summary>
        /// <param name="value">The local date and time in XMP metadata time format</param>
        /// <returns>Zero for successful value creation, a negative value for any error.</returns>
        public int ConvertCurrentDateToStr(out string value)
        {
            value = "";
            IntPtr pvalue;
            int result = XmpConvertCurrentDateToStrW(handle, out pvalue);
            // The string is read whenever a pointer came back; without one value stays "". The
            // native result is returned either way.
            if (pvalue == IntPtr.Zero)
            {
                return result;
            }
            value = Marshal.PtrToStringUni(pvalue);
            return result;
        }

        /// <summary>
        /// Returns the local date and time in XMP metadat time format
        /// </summary>
        /// <param name="localTime">The local date and time in Unix time format</param>
        /// <param name="value">The local date and time in XMP metadata time format</param>
        /// <returns>Zero for successful value creation, a negative value for any error.</returns>
        public int ConvertLocalDateToStr(long localTime, out string value)
        {
            value = "";
            IntPtr pvalue;
            int result = XmpConvertLocalDateToStrW(handle, localTime, out pvalue);
            // As in ConvertCurrentDateToStr: a pointer fills value, and the native result is returned.
            if (pvalue == IntPtr.Zero)
            {
                return result;
            }
            value = Marshal.PtrToStringUni(pvalue);
            return result;
        }

        /// <summary>
        /// Returns the local date and time in XMP metadat time format
        /// </summary>
        /// <param name="localDateTime">The local date and time in DateTime format</param>
        /// <param name="value">The local date and time in XMP metadata time format</param>
        /// <returns>Zero for successful value creation, a negative value for any error.</returns>
        public int ConvertLocalDateToStr(DateTime localDateTime, out string value)
        {
            // Seconds are truncated, and Unspecified Kind is interpreted as machine-local time.
            return ConvertLocalDateToStr(new DateTimeOffset(localDateTime).ToUnixTimeSeconds(), out value);
        }

        /// <summary>
        /// Returns the formatted date in XMP metadata time format
        /// </summary>
        /// <param name="zoneTime">Date/time value</param>
        /// <param name="nanosecond">Fractional seconds of the time</param>
        /// <param name="formatNumber">Output format ids: 1=year-month-day_ISO_basic_format; 2=year-dash-month-dash-day_ISO_basic_format; 3=basic_ISO_format; 4=extended_ISO_format</param>
        /// <param name="tzSign">Sign of the timezone</param>
        /// <param name="tzHour">Hour of the timezone</param>
        /// <param name="tzMinute">Minute of the timezone</param>
        /// <param name="value">Formatted date in XMP metadata time format</param>
        /// <returns>Zero for successful value creation, a negative value for any error.</returns>
        public int ConvertFmtDateToStr(long zoneTime, int nanosecond, int formatNumber, int tzSign, int tzHour, int tzMinute, out string value)
        {
            value = "";
            IntPtr pvalue;
            int result = XmpConvertFmtDateToStrW(handle, zoneTime, nanosecond, formatNumber, tzSign, tzHour, tzMinute, out pvalue);
            // As in ConvertCurrentDateToStr: a pointer fills value, and the native result is returned.
            if (pvalue == IntPtr.Zero)
            {
                return result;
            }
            value = Marshal.PtrToStringUni(pvalue);
            return result;
        }

        /// <summary>
        /// Returns the formatted date/time in XMP metadata time format
        /// </summary>
        /// <param name="zoneDateTime">Date/time value as DateTime structure</param>
        /// <param name="nanosecond">Fractional seconds of the time</param>
        /// <param name="formatNumber">Output format ids: 1=year-month-day_ISO_basic_format; 2=year-dash-month-dash-day_ISO_basic_format; 3=basic_ISO_format; 4=extended_ISO_format</param>
        /// <param name="tzSign">Sign of the timezone</param>
        /// <param name="tzHour">Hour of the timezone</param>
        /// <param name="tzMinute">Minute of the timezone</param>
        /// <param name="value">Formatted date in XMP metadata time format</param>
        /// <returns>Zero for successful value creation, a negative value for any error.</returns>
        public int ConvertFmtDateToStr(DateTime zoneDateTime, int nanosecond, int formatNumber, int tzSign, int tzHour, int tzMinute, out string value)
        {
            // Seconds are truncated, and Unspecified Kind is interpreted as machine-local time.
            return ConvertFmtDateToStr(new DateTimeOffset(zoneDateTime).ToUnixTimeSeconds(), nanosecond, formatNumber, tzSign, tzHour, tzMinute, out value);
        }

        /// <summary>
        /// Converts a string date/time value in XMP/ISO 8601 format to a formatted ISO date/time output
        /// </summary>
        /// <param name="dateString">Input XMP/ISO 8601 format</param>
        /// <param name="formatNumber">Output: Date/time format indicator</param>
        /// <param name="zoneTime">Output: Formatted year/year-month/year-month-day (see "formatNumber" for the format id</param>
        /// <param name="nanosecond">Output: Fractional seconds of the time</param>
        /// <param name="tzSign">Output: Sign of the timezone</param>
        /// <param name="tzHour">Output: Hour of the timezone</param>
        /// <param name="tzMinute">Output: Minute of the timezone</param>
        /// <returns>Zero for successful get the formatted date/time value, a negative value for any error.</returns>
        public int ConvertToFmtDate(string dateString, out int formatNumber, out long zoneTime, out int nanosecond, out int tzSign, out int tzHour, out int tzMinute)
        {
            return XmpConvertStrDateToFmtW(handle, dateString, out formatNumber, out zoneTime, out nanosecond, out tzSign, out tzHour, out tzMinute);
        }

        /// <summary>
        /// Converts a string date/time value in XMP/ISO 8601 format to a DateTime structure value
        /// </summary>
        /// <param name="dateString">Input XMP/ISO 8601 format</param>
        /// <param name="formatNumber">Output: Date/time format indicator</param>
        /// <param name="zoneDateTime">Output: Formatted year/year-month/year-month-day (see "formatNumber" for the format id</param>
        /// <param name="nanosecond">Output: Fractional seconds of the time</param>
        /// <param name="tzSign">Output: Sign of the timezone</param>
        /// <param name="tzHour">Output: Hour of the timezone</param>
        /// <param name="tzMinute">Output: Minute of the timezone</param>
        /// <returns>Zero for successful get the formatted date/time value, a negative value for any error.</returns>
        public int ConvertToFmtDate(string dateString, out int formatNumber, out DateTime zoneDateTime, out int nanosecond, out int tzSign, out int tzHour, out int tzMinute)
        {
            // This delegates to the long overload, so the native format number and zone fields are
            // passed through unchanged.
            int result = ConvertToFmtDate(dateString, out formatNumber, out long unixTime, out nanosecond, out tzSign, out tzHour, out tzMinute);
            if (result == 0)
            {
                // Only the seconds are converted. The timezone outputs are returned separately and
                // are not applied to zoneDateTime.
                zoneDateTime = DateTimeOffset.FromUnixTimeSeconds(unixTime).LocalDateTime;
                return result;
            }
            // On failure the output is the current time, not default(DateTime), unlike
            // GetSimpleLocalDate. Check the return value before trusting zoneDateTime.
            zoneDateTime = DateTime.Now;

            return result;
        }

        /// <summary>
        /// Converts a date string to an Unix time value in seconds
        /// </summary>
        /// <param name="dateString">Input: Date string in XMP/ISO 8601 format</param>
        /// <param name="localTime">Output: Unix time in seconds for the given dateString</param>
        /// <returns>Zero for successful get the Unix time value, a negative value for any error. The optional information of the fraction of seconds is ignored.</returns>
        public int ConvertStrDateToLocal(string dateString, out long localTime)
        {
            return XmpConvertStrDateToLocalW(handle, dateString, out localTime);
        }

        /// <summary>
        /// Converts a date string to a local DateTime value
        /// </summary>
        /// <param name="dateString">Input: Date string in XMP/ISO 8601 format</param>
        /// <param name="localDateTime">Output: DateTime structure for the given dateString</param>
        /// <returns>Zero for successful get the Unix time value, a negative value for any error. The optional information of the fraction of seconds is ignored.</returns>
        public int ConvertStrDateToLocal(string dateString, out DateTime localDateTime)
        {
            // The long overload's result decides between the parsed value and the current time.
            int result = ConvertStrDateToLocal(dateString, out long unixTime);
            if (result == 0)
            {
                localDateTime = DateTimeOffset.FromUnixTimeSeconds(unixTime).LocalDateTime;
            }
            else
            {
                localDateTime = DateTime.Now;
            }
            // The conversion's result is returned; on failure localDateTime is DateTime.Now.
            return result;
        }

        /// <summary>
        /// Converts a date string to an UTC time value
        /// </summary>
        /// <param name="dateString">Input: Date string in XMP/ISO 8601 format</param>
        /// <param name="utcTime">Output: UTC time in seconds for the given date string</param>
        /// <returns>Zero for successful get the UTC time value, a negative value for any error. The optional information of the fraction of seconds is ignored.</returns>
        public int ConvertStrDateToUtc(string dateString, out long utcTime)
        {
            return XmpConvertStrDateToUtcW(handle, dateString, out utcTime);
        }

        /// <summary>
        /// Converts a date string to an UTC time value
        /// </summary>
        /// <param name="dateString">Input: Date string in XMP/ISO 8601 format</param>
        /// <param name="utcDateTime">Output: UTC time in a DateTime structure for the given date string</param>
        /// <returns>Zero for successful get the UTC time value, a negative value for any error. The optional information of the fraction of seconds is ignored.</returns>
        public int ConvertStrDateToUtc(string dateString, out DateTime utcDateTime)
        {
            // The long overload's result decides between the parsed value and the current time.
            int result = ConvertStrDateToUtc(dateString, out long utcTime);
            if (result == 0)
            {
                utcDateTime = DateTimeOffset.FromUnixTimeSeconds(utcTime).LocalDateTime;
            }
            else
            {
                utcDateTime = DateTime.Now;
            }
            // The conversion's result is returned; on failure utcDateTime holds DateTime.Now.
            return result;
        }

        /// <summary>
        /// Updates the XMP object xmpDescription and date o the PDF document
        /// </summary>
        /// <returns>Zero for successful update, a negative value for any error.</returns>
        public int UpdateDocument()
        {
            return XmpUpdateDocument(handle);
        }

        /// <summary>
        /// Registers a namespace prefix
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the prefix</param>
        /// <param name="suggestedPrefix">Suggested name of the prefix</param>
        /// <param name="registeredPrefix">Output: The registered name of the prefix</param>
        /// <returns>Zero for successful registration, a negative value for any error.</returns>
        public int RegisterNamespace(string namespaceUri, string suggestedPrefix, out string registeredPrefix)
        {
            IntPtr xmpRegisteredPrefix;
            int result = XmpRegisterNamespaceW(handle, namespaceUri, suggestedPrefix, out xmpRegisteredPrefix);
            // The pointer is converted whatever the result. PtrToStringUni returns null for
            // IntPtr.Zero, so registeredPrefix may be null.
            registeredPrefix = Marshal.PtrToStringUni(xmpRegisteredPrefix);
            return result;
        }

        /// <summary>
        /// Registers a namespace prefix
        /// </summary>
        /// <param name="namespaceUri">Namespace URI of the prefix</param>
        /// <param name="suggestedPrefix">Suggested name of the prefix</param>
        /// <returns>The registered name of the prefix</returns>
        public string RegisterNamespace(string namespaceUri, string suggestedPrefix)
        {
            IntPtr xmpRegisteredPrefix;
            XmpRegisterNamespaceW(handle, namespaceUri, suggestedPrefix, out xmpRegisteredPrefix);
            // The result code is discarded. A failure shows only as a null or unexpected prefix
            // string.
            return Marshal.PtrToStringUni(xmpRegisteredPrefix);
        }

        /// <summary>
        /// Gets the last errors of the current XMP handle
        /// </summary>
        /// <param name="message">Output: Error message</param>
        /// <returns>Zero or positive: The Microsoft Windows error code of the last error; Negative value not defined.</returns>
        public long GetLastError(out string message)
        {
            message = "";
            IntPtr pmessage;
            long result = XmpGetLastErrorA(handle, out pmessage);
            // A zero or positive code with a non-null pointer produces a message. The message is
            // read as ANSI, matching the A-suffixed import, not UTF-16 like the other getters.
            if (result >= 0 && pmessage != IntPtr.Zero)
            {
                message = Marshal.PtrToStringAnsi(pmessage);
            }
            return result;
        }

        /// <summary>
        /// Gets the last errors of the current XMP handle
        /// </summary>
        /// <returns>Error message</returns>
        public string GetLastError()
        {
            IntPtr pmessage;
            long result = XmpGetLastErrorA(handle, out pmessage);
            // This requires result > 0, while the overload with the message output accepts 0 too.
            // So a zero code yields an empty string here even when a message pointer exists.
            if (result > 0 && pmessage != IntPtr.Zero)
            {
                return Marshal.PtrToStringAnsi(pmessage);
            }
            return string.Empty;
        }

        //Access to PdfStructure.dll
        #region Interface_functions

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        static extern int XmpDocumentToFileA(IntPtr h, string fileName);

        /// <summary>
        /// No CharSet is given, because this import takes only the handle and passes no strings.
        /// </summary>
        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall)]
        protected static extern void XmpCloseInterface(IntPtr h);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpDoesPropertyExistW(IntPtr h, string uri, string prop);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpDeletePropertyW(IntPtr h, string namespaceUri, string propertyName);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpDoesSimplePropertyExistW(IntPtr h, string uri, string prop);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpGetPropertyW(IntPtr h, string uri, string prop, out IntPtr value, out long opts);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpSetPropertyW(IntPtr h, string uri, string prop, string value, long opts);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpGetSimplePropertyW(IntPtr h, string uri, string prop, out IntPtr simpleValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpSetSimplePropertyW(IntPtr h, string uri, string prop, string simpleValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpDeleteSimplePropertyW(IntPtr h, string namespaceUri, string propertyName);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpSetSimpleCurrentDateW(IntPtr h, string uri, string prop);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpGetSimpleLocalDateW(IntPtr h, string uri, string prop, out long dt);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpGetSimpleUtcDateW(IntPtr h, string uri, string prop, out long dt);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpSetSimpleLocalDateW(IntPtr h, string uri, string prop, long dt);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpSetSimpleUtcDateW(IntPtr h, string uri, string prop, long dt);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpSetSimpleDateFmtW(IntPtr h, string uri, string prop, long dt, int nanosec, int fmtNum, int tzSign, int tzHour, int tzMinute);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpCountArrayItemsW(IntPtr h, string uri, string prop);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpDoesArrayPropertyExistW(IntPtr h, string uri, string prop);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpDoesArrayItemExistW(IntPtr h, string uri, string prop, int index);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpGetArrayItemW(IntPtr h, string uri, string prop, int index, out IntPtr arrayValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpSetArrayItemW(IntPtr h, string uri, string prop, int index, string arrayValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpInsertArrayItemW(IntPtr h, string uri, string prop, int index, string arrayValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpSetArrayAltLangTextW(IntPtr h, string uri, string prop, string generic, string specific, string arrayValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpGetArrayAltLangTextW(IntPtr h, string uri, string prop, string generic, string specific, out IntPtr actual, out IntPtr value);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpDeleteArrayAltLangTextW(IntPtr h, string uri, string prop, string generic, string specific);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpAppendArrayItemW(IntPtr h, string uri, string prop, string arrayValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpDeleteArrayItemW(IntPtr h, string namespaceUri, string propertyName, int itemIndex);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpCreatePropertyW(IntPtr h, string namespaceUri, string propertyName, string propertyValue, long opts);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpCreateSimpleW(IntPtr h, string namespaceUri, string propertyName);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpCreateUnorderedArrayW(IntPtr h, string namespaceUri, string propertyName);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpCreateOrderedArrayW(IntPtr h, string namespaceUri, string propertyName);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpCreateAlternateArrayW(IntPtr h, string namespaceUri, string propertyName);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpCreateStructureW(IntPtr h, string namespaceUri, string propertyName);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpCreateStructureFieldW(IntPtr h, string namespaceUri, string propertyName, string fieldUri, string fieldName);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpDoesStructurePropertyExistW(IntPtr h, string uri, string prop);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpDoesStructureFieldExistW(IntPtr h, string uri, string prop, string fieldUri, string fieldName);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpSetLocalizedTextW(IntPtr h, string uri, string altText, string genericLang, string specificLang, string itemValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpGetLocalizedTextW(IntPtr h, string uri, string altText, string genericLang, string specificLang, out IntPtr actualLang, out IntPtr itemValue, out long opts);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpGetStructureFieldW(IntPtr h, string uri, string prop, string fieldUri, string fieldName, out IntPtr fieldValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpSetStructureFieldW(IntPtr h, string uri, string prop, string fieldUri, string fieldName, string fieldValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpDeleteStructurePropertyW(IntPtr h, string namespaceUri, string propertyName);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpDeleteStructureFieldW(IntPtr h, string namespaceUri, string propertyName, string fieldUri, string fieldName);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpCountStructureFieldsW(IntPtr h, string namespaceUri, string propertyName);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpReplaceTitleW(IntPtr h, string genericLang, string specificLang, string titleValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpSetTitleW(IntPtr h, string genericLang, string specificLang, string titleValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpGetTitleW(IntPtr h, string genericLang, string specificLang, out IntPtr actualLang, out IntPtr titleValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpCountTitles(IntPtr h);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpDeleteTitleItemW(IntPtr h, string genericLang, string specificLang);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpDeleteTitle(IntPtr h);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpReplaceCreatorW(IntPtr h, string creatorValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpSetCreatorW(IntPtr h, string creatorValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpSetCreatorIndexW(IntPtr h, int index, string creatorValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpInsertCreatorW(IntPtr h, int index, string creatorValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpGetCreatorW(IntPtr h, out IntPtr value);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpGetCreatorIndexW(IntPtr h, int index, out IntPtr value);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpCountCreatorItems(IntPtr h);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpDeleteCreatorItem(IntPtr h, int index);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpDeleteCreator(IntPtr h);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpReplaceDescriptionW(IntPtr h, string genericLang, string specificLang, string descriptionValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpSetDescriptionW(IntPtr h, string genericLang, string specificLang, string descriptionValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpGetDescriptionItemW(IntPtr h, string genericLang, string specificLang, out IntPtr actualLang, out IntPtr descriptionValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpCountDescription(IntPtr h);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpDeleteDescriptionItemW(IntPtr h, string genericLang, string specificLang);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpDeleteDescription(IntPtr h);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpReplaceKeywordsW(IntPtr h, string keywordsValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpSetKeywordsW(IntPtr h, string keywordsValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpGetKeywordsW(IntPtr h, out IntPtr keywordsValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpDeleteKeywords(IntPtr h);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpSetSubjectW(IntPtr h, string subjectValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpSetSubjectIndexW(IntPtr h, int itemIndex, string subjectValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpGetSubjectIndexW(IntPtr h, int itemIndex, out IntPtr subjectValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpInsertSubjectW(IntPtr h, int itemIndex, string subjectValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpDeleteSubjectIndex(IntPtr h, int itemIndex);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpCountSubjectItems(IntPtr h);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpReplaceRightsW(IntPtr h, string genericLang, string specificLang, string rightsValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpSetRightsW(IntPtr h, string genericLang, string specificLang, string rightsValue);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpReplaceRightsWebStatementW(IntPtr h, string rightsWebStatementValue);

        /// <summary>
        /// The bool is marshalled with the default rules for bool, as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpReplaceRightsMarked(IntPtr h, bool value);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpOmitRightsMarked(IntPtr h);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpConvertCurrentDateToStrW(IntPtr h, out IntPtr str);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpConvertLocalDateToStrW(IntPtr h, long dt, out IntPtr str);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpConvertFmtDateToStrW(IntPtr h, long dt, int nanosec, int fmtNum, int tzSign, int tzHour, int tzMinute, out IntPtr str);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpConvertStrDateToFmtW(IntPtr h, string dateString, out int formatNumber, out long unixTime, out int nanosecond, out int tzSign, out int tzHour, out int tzMinute);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpConvertStrDateToLocalW(IntPtr h, string dateString, out long unixTime);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpConvertStrDateToUtcW(IntPtr h, string dateString, out long unixTime);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall)]
        protected static extern int XmpDumpObjectToConsole(IntPtr h);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpDumpObjectToFileW(IntPtr h, string outputFileName);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpDumpObjectToCharW(IntPtr h, out IntPtr data);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall)]
        protected static extern int XmpUpdateDocument(IntPtr h);

        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        protected static extern int XmpRegisterNamespaceW(IntPtr h, string namespaceUri, string suggestedPrefix, out IntPtr registeredPrefix);

        /// <summary>
        /// The native function returns a 64-bit value, and the message is an ANSI string.
        /// </summary>
        [DllImport(@"PdfStructure.dll", CallingConvention = CallingConvention.StdCall)]
        protected static extern long XmpGetLastErrorA(IntPtr h, out IntPtr message);
        #endregion
    }
}
