/*
 * Declares the P/Invoke entry points of PdfStructure.dll that PrimitiveInterface wraps, each
 * taking the native interface handle h as its first argument. The display, string and xref
 * functions are protected and can be reached only from subclasses, while the object-handle
 * functions are internal and pass PrmObjectHandle_s values by value. Text comes back as raw
 * pointers, through out IntPtr parameters or IntPtr returns, and the caller copies it; option
 * flags are ints holding 0 or 1.
 */
using System.Runtime.InteropServices;
using System;


namespace TalvoDor.PdfStructure
{
    // Class to store all external calling functions used in Primitive.cs
    public class PrmImport
    {

        /// <summary>
        /// The library is located and each function bound on its first call, not when the class
        /// loads, so a missing library or export shows up then as DllNotFoundException or
        /// EntryPointNotFoundException.
        /// </summary>
        [DllImport("PdfStructure.dll")]
        protected extern static void PrmCloseInterface(System.IntPtr h);
        /// <summary>
        /// CharSet.Unicode marshals filePath as a UTF-16 string.
        /// </summary>
        [DllImport("PdfStructure.dll", CharSet = CharSet.Unicode)]
        protected extern static int PrmDocumentToFileW(System.IntPtr h, string filePath);

        /// <summary>
        /// Flags are declared as int and set to 0 or 1 by the wrapper, so their size does not
        /// depend on how bool would be marshaled.
        /// </summary>
        [DllImport("PdfStructure.dll")]
        protected extern static int PrmShowXref(System.IntPtr h);
        [DllImport("PdfStructure.dll")]
        protected extern static int PrmShowTrailer(System.IntPtr h, int pretty);
        [DllImport("PdfStructure.dll")]
        protected extern static int PrmShowCatalog(System.IntPtr h, int pretty);
        [DllImport("PdfStructure.dll")]
        protected extern static int PrmShowDocumentInformation(System.IntPtr h, int pretty);
        [DllImport("PdfStructure.dll")]
        protected extern static int PrmShowPageTree(System.IntPtr h, int pretty);
        [DllImport("PdfStructure.dll")]
        protected extern static int PrmShowNumberedObject(System.IntPtr h, uint objectNumber, int pretty);
        [DllImport("PdfStructure.dll")]
        protected extern static int PrmShowNumberedObjectWithStream(System.IntPtr h, uint objectNumber, int pretty, int ascii);
        [DllImport("PdfStructure.dll")]
        protected extern static int PrmShowStream(System.IntPtr h, uint objectNumber);

        /// <summary>
        /// Each String function writes a pointer to null-terminated text into data and returns a
        /// status that the wrapper treats as failure below 1.
        /// </summary>
        [DllImport("PdfStructure.dll")]
        protected extern static int PrmStringXref(System.IntPtr h, out System.IntPtr data);
        [DllImport("PdfStructure.dll")]
        protected extern static int PrmStringTrailer(System.IntPtr h, int pretty, out System.IntPtr data);
        [DllImport("PdfStructure.dll")]
        protected extern static int PrmStringCatalog(System.IntPtr h, int pretty, out System.IntPtr data);
        [DllImport("PdfStructure.dll")]
        protected extern static int PrmStringDocumentInformation(System.IntPtr h, int pretty, out System.IntPtr data);
        [DllImport("PdfStructure.dll")]
        protected extern static int PrmStringPageTree(System.IntPtr h, int pretty, out System.IntPtr data);
        [DllImport("PdfStructure.dll")]
        protected extern static int PrmStringNumberedObject(System.IntPtr h, uint objectNumber, int pretty, out System.IntPtr data);
        [DllImport("PdfStructure.dll")]
        protected extern static int PrmStringStream(System.IntPtr h, uint objectNumber, out System.IntPtr data);

        /// <summary>
        /// The wrapper reads any positive result as "has a stream".
        /// </summary>
        [DllImport("PdfStructure.dll")]
        protected extern static int PrmNumberedObjectHasStream(System.IntPtr h, uint objectNumber);

        [DllImport("PdfStructure.dll")]
        protected extern static int PrmGetXrefOffset(System.IntPtr h);
        [DllImport("PdfStructure.dll")]
        protected extern static int PrmIsXrefTable(System.IntPtr h);
        /// <summary>
        /// Writes the object and generation numbers into num and gen.
        /// </summary>
        [DllImport("PdfStructure.dll")]
        protected extern static int PrmIsXrefStream(System.IntPtr h, out int num, out int gen);
        /// <summary>
        /// Returns the entry count, or a negative error, and sets data to the first of that many
        /// consecutive PrmDocumentXref_s records.
        /// </summary>
        [DllImport("PdfStructure.dll")]
        protected extern static int PrmXrefTable(System.IntPtr h, out System.IntPtr data);
        [DllImport("PdfStructure.dll")]
        protected extern static int PrmXrefStream(System.IntPtr h, out System.IntPtr data);

        // Object handling functions
        [DllImport("PdfStructure.dll")]
        internal extern static PrmObjectHandle_s PrmObjectHandleTrailer(System.IntPtr h);
        /// <summary>
        /// PrmObjectHandle_s is passed and returned by value, so its managed layout must match the
        /// native struct field for field.
        /// </summary>
        [DllImport("PdfStructure.dll")]
        internal extern static PrmObjectHandle_s PrmObjectHandleCatalog(System.IntPtr h);
        [DllImport("PdfStructure.dll")]
        internal extern static PrmObjectHandle_s PrmObjectHandleDocumentInfomation(System.IntPtr h);
        [DllImport("PdfStructure.dll")]
        internal extern static PrmObjectHandle_s PrmObjectHandlePageTree(System.IntPtr h);
        [DllImport("PdfStructure.dll")]
        internal extern static PrmObjectHandle_s PrmObjectHandlePage(System.IntPtr h, int pageNumber);
        /// <summary>
        /// Returns the stream length and points data at the bytes, which the wrapper then copies.
        /// </summary>
        [DllImport("PdfStructure.dll")]
        internal extern static int PrmObjectHandleGetStream(System.IntPtr h, PrmObjectHandle_s reference, out System.IntPtr data);
        /// <summary>
        /// data must point to at least length readable bytes; the wrapper frees that buffer once
        /// the call returns.
        /// </summary>
        [DllImport("PdfStructure.dll")]
        internal extern static int PrmObjectHandleSetStream(System.IntPtr h, PrmObjectHandle_s reference, System.IntPtr data, uint length);
        [DllImport("PdfStructure.dll")]
        internal extern static PrmObjectHandle_s PrmObjectHandleNumberedObject(System.IntPtr h, uint objectNumber);
        [DllImport("PdfStructure.dll")]
        internal extern static int PrmObjectHandleLength(System.IntPtr h, PrmObjectHandle_s oh);
        [DllImport("PdfStructure.dll")]
        internal extern static int PrmObjectHandleDictionaryLength(System.IntPtr h, PrmObjectHandle_s oh);
        [DllImport("PdfStructure.dll")]
        internal extern static PrmObjectHandle_s PrmObjectHandleDictionaryKey(System.IntPtr h, PrmObjectHandle_s doh, uint idx);
        [DllImport("PdfStructure.dll")]
        internal extern static PrmObjectHandle_s PrmObjectHandleDictionaryValue(System.IntPtr h, PrmObjectHandle_s doh, uint idx);
        [DllImport("PdfStructure.dll", CharSet = CharSet.Ansi)]    // Dictionary key is ANSI string
        internal extern static PrmObjectHandle_s PrmObjectHandleDictionaryByString(System.IntPtr h, PrmObjectHandle_s doh, string key);
        [DllImport("PdfStructure.dll")]
        internal extern static PrmObjectHandle_s PrmObjectHandleDictionaryByObject(System.IntPtr h, PrmObjectHandle_s doh, PrmObjectHandle_s key);
        [DllImport("PdfStructure.dll")]
        internal extern static int PrmObjectHandleArrayLength(System.IntPtr h, PrmObjectHandle_s oh);
        [DllImport("PdfStructure.dll")]
        internal extern static PrmObjectHandle_s PrmObjectHandleArrayValue(System.IntPtr h, PrmObjectHandle_s oh, uint idx);
        [DllImport("PdfStructure.dll")]
        internal extern static int PrmObjectHandleReferenceToNumber(System.IntPtr h, PrmObjectHandle_s oh);
        [DllImport("PdfStructure.dll")]
        internal extern static int PrmObjectHandleReferenceToGeneration(System.IntPtr h, PrmObjectHandle_s oh);
        [DllImport("PdfStructure.dll")]
        internal extern static PrmObjectHandle_s PrmObjectHandleReferenceToObject(System.IntPtr h, PrmObjectHandle_s oh);
        [DllImport("PdfStructure.dll")]
        internal extern static int PrmObjectHandleToBool(System.IntPtr h, PrmObjectHandle_s oh);
        [DllImport("PdfStructure.dll")]
        internal extern static int PrmObjectHandleToInt(System.IntPtr h, PrmObjectHandle_s oh);
        /// <summary>
        /// The return is declared as a 4-byte float, so the native function must return single
        /// precision.
        /// </summary>
        [DllImport("PdfStructure.dll")]
        internal extern static float PrmObjectHandleToReal(System.IntPtr h, PrmObjectHandle_s oh);
        /// <summary>
        /// Declaring IntPtr instead of string keeps the marshaler from freeing the returned
        /// pointer; the wrapper copies the text with PtrToStringAnsi.
        /// </summary>
        [DllImport("PdfStructure.dll")]
        internal extern static System.IntPtr PrmObjectHandleToStr(System.IntPtr h, PrmObjectHandle_s oh);
        [DllImport("PdfStructure.dll")]
        internal extern static System.IntPtr PrmObjectHandleToName(System.IntPtr h, PrmObjectHandle_s oh);
        [DllImport("PdfStructure.dll")]
        internal extern static int PrmShowObjectHandle(System.IntPtr h, PrmObjectHandle_s oh, int resolve, int stream, int pretty);
        /// <summary>
        /// Same contract as the other String functions, with resolve, stream and pretty passed as 0
        /// or 1.
        /// </summary>
        [DllImport("PdfStructure.dll")]
        internal extern static int PrmStringObjectHandle(System.IntPtr h, PrmObjectHandle_s oh, int resolve, int stream, int pretty, out System.IntPtr data);

    }
}
