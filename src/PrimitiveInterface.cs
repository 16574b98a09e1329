/*
 * Wraps a native interface handle in managed methods that print, turn into text, inspect and edit
 * parts of a PDF structure: xref, trailer, catalog, document information, page tree, numbered
 * objects and streams. Every method passes the one handle field first to a PrmImport entry point.
 * Bool options become 0 or 1, native text is copied with Marshal.PtrToStringAnsi, and native runs
 * of PrmDocumentXref_s are read record by record into managed arrays. Most String and Xref calls
 * come in two forms: one returns the native status with an out value, the other hides it and gives
 * an empty string or null on failure. The handle is released by CloseInterface, which also
 * suppresses the finalizer, or else by the finalizer.
 */
using System.Runtime.InteropServices;
using System;


namespace TalvoDor.PdfStructure
{
    /// <summary>
    /// Inherits from PrmImport to reach its protected extern entry points, and adds only the handle
    /// as state.
    /// </summary>
    public class PrimitiveInterface : PrmImport
    {
        /// <summary>
        /// Native interface handle, set once by the constructor and passed unchanged to every
        /// native call and into each PrmObjectHandle this class returns.
        /// </summary>
        System.IntPtr handle;

        /// <summary>
        /// Internal, so only code in this assembly that already holds a native handle can create an
        /// instance; the value is stored without any check for zero.
        /// </summary>
        internal PrimitiveInterface(System.IntPtr h)
        {
            handle = h;
        }

        /// <summary>
        /// The finalizer closes the handle unless CloseInterface has already closed it.
        /// </summary>
        ~PrimitiveInterface()
        {
            PrmCloseInterface(handle);
        }

        public void CloseInterface()
        {
            PrmCloseInterface(handle);
            // Suppressing finalization after the close stops the finalizer from calling
            // PrmCloseInterface a second time on the same handle.
            GC.SuppressFinalize(this);
        }

        public int DocumentToFile(string outputFilePath)
        {
            // The path is marshaled as UTF-16 because the import declares CharSet.Unicode; the
            // native status comes back unchanged.
            return PrmDocumentToFileW(handle, outputFilePath);
        }

        public void ShowXref()
        {
            PrmShowXref(handle);
        }

        public void ShowTrailer(bool pretty = false)
        {
            // Like the other void Show methods, this discards the native return value, so the
            // caller gets no status.
            PrmShowTrailer(handle, pretty ? 1 : 0);
        }

        public void ShowCatalog(bool pretty = false)
        {
            PrmShowCatalog(handle, pretty ? 1 : 0);
        }

        public void ShowDocumentInformation(bool pretty = false)
        {
            PrmShowDocumentInformation(handle, pretty ? 1 : 0);
        }

        public void ShowPageTree(bool pretty = false)
        {
            PrmShowPageTree(handle, pretty ? 1 : 0);
        }

        public void ShowNumberedObject(uint objectNumber, bool pretty = false)
        {
            PrmShowNumberedObject(handle, objectNumber, pretty ? 1 : 0);
        }

        public void ShowNumberedObjectWithStream(uint objectNumber, bool pretty = false, bool ascii = false)
        {
            PrmShowNumberedObjectWithStream(handle, objectNumber, pretty ? 1 : 0, ascii ? 1 : 0);
        }

        public void ShowStream(uint objectNumber)
        {
            PrmShowStream(handle, objectNumber);
        }

        public int StringXref(out string data)
        {
            IntPtr dataP;
            // This form copies the native text whatever the status is and returns that status
            // unchanged; a zero pointer becomes null through Marshal.PtrToStringAnsi.
            int result = PrmStringXref(handle, out dataP);
            data = Marshal.PtrToStringAnsi(dataP);
            return result;
        }

        public string StringXref()
        {
            IntPtr dataP;
            // Any status below 1, zero included, counts as failure and yields an empty string, so
            // an error cannot be told apart from empty text: status 0 returns "", status 1 returns
            // the copied text.
            if (PrmStringXref(handle, out dataP) < 1)
                return "";
            return Marshal.PtrToStringAnsi(dataP);
        }

        public int StringTrailer(bool pretty, out string data)
        {
            IntPtr dataP;
            int result = PrmStringTrailer(handle, pretty ? 1 : 0, out dataP);
            data = Marshal.PtrToStringAnsi(dataP);
            return result;
        }

        public string StringTrailer(bool pretty = false)
        {
            IntPtr dataP;
            if (PrmStringTrailer(handle, pretty ? 1 : 0, out dataP) < 1)
                return "";
            return Marshal.PtrToStringAnsi(dataP);
        }

        public int StringCatalog(bool pretty, out string data)
        {
            IntPtr dataP;
            int result = PrmStringCatalog(handle, pretty ? 1 : 0, out dataP);
            data = Marshal.PtrToStringAnsi(dataP);
            return result;
        }

        public string StringCatalog(bool pretty = false)
        {
            IntPtr dataP;
            if (PrmStringCatalog(handle, pretty ? 1 : 0, out dataP) < 1)
                return "";
            return Marshal.PtrToStringAnsi(dataP);
        }

        public int StringDocumentInformation(bool pretty, out string data)
        {
            IntPtr dataP;
            int result = PrmStringDocumentInformation(handle, pretty ? 1 : 0, out dataP);
            data = Marshal.PtrToStringAnsi(dataP);
            return result;
        }

        public string StringDocumentInformation(bool pretty = false)
        {
            IntPtr dataP;
            if (PrmStringDocumentInformation(handle, pretty ? 1 : 0, out dataP) < 1)
                return "";
            return Marshal.PtrToStringAnsi(dataP);
        }

        public int StringPageTree(bool pretty, out string data)
        {
            IntPtr dataP;
            int result = PrmStringPageTree(handle, pretty ? 1 : 0, out dataP);
            data = Marshal.PtrToStringAnsi(dataP);
            return result;
        }

        public string StringPageTree(bool pretty = false)
        {
            IntPtr dataP;
            if (PrmStringPageTree(handle, pretty ? 1 : 0, out dataP) < 1)
                return "";
            return Marshal.PtrToStringAnsi(dataP);
        }

        public int StringNumberedObject(uint objectNumber, bool pretty, out string data)
        {
            IntPtr dataP;
            int result = PrmStringNumberedObject(handle, objectNumber, pretty ? 1 : 0, out dataP);
            data = Marshal.PtrToStringAnsi(dataP);
            return result;
        }

        public int StringNumberedObject(uint objectNumber, out string data, bool pretty = false)
        {
            // Puts the out parameter before pretty so that pretty can default to false, then
            // forwards to the overload above.
            return StringNumberedObject(objectNumber, pretty, out data);
        }

        public string StringNumberedObject(uint objectNumber, bool pretty = false)
        {
            IntPtr dataP;
            if (PrmStringNumberedObject(handle, objectNumber, pretty ? 1 : 0, out dataP) < 1)
                return "";
            return Marshal.PtrToStringAnsi(dataP);
        }

        public int StringStream(uint objectNumber, out string data)
        {
            IntPtr dataP;
            int result = PrmStringStream(handle, objectNumber, out dataP);
            data = Marshal.PtrToStringAnsi(dataP);
            return result;
        }

        public string StringStream(uint objectNumber)
        {
            IntPtr dataP;
            if (PrmStringStream(handle, objectNumber, out dataP) < 1)
                return "";
            return Marshal.PtrToStringAnsi(dataP);
        }

        public bool NumberedObjectHasStream(uint objectNumber)
        {
            // Any positive native result means true; zero and negative results mean false.
            return PrmNumberedObjectHasStream(handle, objectNumber) > 0;
        }

        public int GetXrefOffset()
        {
            return PrmGetXrefOffset(handle);
        }

        public bool IsXrefTable()
        {
            return PrmIsXrefTable(handle) > 0;
        }

        public bool IsXrefStream(out int num, out int gen)
        {
            // num and gen are filled by the native call and are passed back whatever the result
            // is.
            return PrmIsXrefStream(handle, out num, out gen) > 0;
        }

        public bool IsXrefStream(out int num)
        {
            // The generation value is thrown away through a discard.
            return IsXrefStream(out num, out _);
        }

        public bool IsXrefStream()
        {
            return IsXrefStream(out _, out _);
        }

        public int XrefTable(out PrmDocumentXref[] objAry)
        {
            int count;
            IntPtr dataP;

            // The native call returns the entry count and points dataP at that many consecutive
            // PrmDocumentXref_s records; a negative count is an error code, handed back with a
            // null array.
            count = PrmXrefTable(handle, out dataP);
            if (count < 0)
            {
                objAry = null;
                return count;
            }

            // A count of 0 gives an empty array and a return of 0.
            objAry = new PrmDocumentXref[count];
            // Address arithmetic is split by pointer width, so pointers are treated as 64-bit
            // values in a 64-bit process and as 32-bit values otherwise.
            if (IntPtr.Size == 8)
            {
                IntPtr nextP = new IntPtr(dataP.ToInt64());
                for (int i = 0; i < count; i ++)
                {
                    objAry[i] = new PrmDocumentXref();
                    // PtrToStructure copies each record into a managed struct, so later changes to
                    // the native memory do not reach objAry.
                    objAry[i]._handle = Marshal.PtrToStructure<PrmDocumentXref_s>(nextP);
                    // Steps forward by the marshaled size of one record: if a record marshals to
                    // 24 bytes, entry 2 is read at dataP + 48.
                    nextP = new IntPtr(nextP.ToInt64() + Marshal.SizeOf<PrmDocumentXref_s>());
                }
            }
            else
            {
                IntPtr nextP = new IntPtr(dataP.ToInt32());
                for (int i = 0; i < count; i ++)
                {
                    objAry[i] = new PrmDocumentXref();
                    objAry[i]._handle = Marshal.PtrToStructure<PrmDocumentXref_s>(nextP);
                    nextP = new IntPtr(nextP.ToInt32() + Marshal.SizeOf<PrmDocumentXref_s>());
                }
            }

            // Success returns 0 rather than the count, so callers take the size from
            // objAry.Length.
            return 0;
        }

        public PrmDocumentXref[] XrefTable()
        {
            PrmDocumentXref[] objAry;
            // A negative status becomes null, while an empty table still comes back as an empty
            // array.
            if (XrefTable(out objAry) < 0)
                return null;
            return objAry;
        }

        public int XrefStream(out PrmDocumentXref[] objAry)
        {
            int count;
            IntPtr dataP;

            // Reads the same record layout as XrefTable, from the native xref stream call.
            count = PrmXrefStream(handle, out dataP);
            if (count < 0)
            {
                objAry = null;
                return count;
            }

            objAry = new PrmDocumentXref[count];
            if (IntPtr.Size == 8)
            {
                IntPtr nextP = new IntPtr(dataP.ToInt64());
                for (int i = 0; i < count; i ++)
                {
                    objAry[i] = new PrmDocumentXref();
                    objAry[i]._handle = Marshal.PtrToStructure<PrmDocumentXref_s>(nextP);
                    nextP = new IntPtr(nextP.ToInt64() + Marshal.SizeOf<PrmDocumentXref_s>());
                }
            }
            else
            {
                IntPtr nextP = new IntPtr(dataP.ToInt32());
                for (int i = 0; i < count; i ++)
                {
                    objAry[i] = new PrmDocumentXref();
                    objAry[i]._handle = Marshal.PtrToStructure<PrmDocumentXref_s>(nextP);
                    nextP = new IntPtr(nextP.ToInt32() + Marshal.SizeOf<PrmDocumentXref_s>());
                }
            }

            return 0;
        }

        public PrmDocumentXref[] XrefStream()
        {
            PrmDocumentXref[] objAry;
            if (XrefStream(out objAry) < 0)
                return null;
            return objAry;
        }

        // Object handling methods

        public PrmObjectHandle ObjectHandleTrailer()
        {
            // Each handle-returning method wraps the native value in a new PrmObjectHandle and
            // records this interface's handle with it; the native result is wrapped without any
            // check.
            PrmObjectHandle o = new PrmObjectHandle();
            o._handle = PrmObjectHandleTrailer(handle);
            o._interfaceHandle = handle;
            return o;
        }

        public PrmObjectHandle ObjectHandleCatalog()
        {
            PrmObjectHandle o = new PrmObjectHandle();
            o._handle = PrmObjectHandleCatalog(handle);
            o._interfaceHandle = handle;
            return o;
        }

        public PrmObjectHandle ObjectHandleDocumentInformation()
        {
            PrmObjectHandle o = new PrmObjectHandle();
            o._handle = PrmObjectHandleDocumentInfomation(handle);
            o._interfaceHandle = handle;
            return o;
        }

        public PrmObjectHandle ObjectHandlePageTree()
        {
            PrmObjectHandle o = new PrmObjectHandle();
            o._handle = PrmObjectHandlePageTree(handle);
            o._interfaceHandle = handle;
            return o;
        }

        public PrmObjectHandle ObjectHandlePage(int pageNumber)
        {
            PrmObjectHandle o = new PrmObjectHandle();
            o._handle = PrmObjectHandlePage(handle, pageNumber);
            o._interfaceHandle = handle;
            return o;
        }

        public int ObjectHandleGetStream(PrmObjectHandle objectHandle, out byte[] data)
        {
            IntPtr result;
            int length;
            // The native call returns a byte length and points result at the data; a length of 0
            // or below gives null data and returns that length.
            length = PrmObjectHandleGetStream(handle, objectHandle._handle, out result);
            if (length <= 0)
            {
                data = null;
                return length;
            }
            data = new byte[length];
            // Copies exactly length bytes into the managed array, so a length of 5 gives a 5-byte
            // array.
            Marshal.Copy(result, data, 0, length);
            return length;
        }

        public int ObjectHandleSetStream(PrmObjectHandle objectHandle, byte[] data, uint len)
        {
            IntPtr buf;
            int ret;
            try
            {
                // The bytes are staged in unmanaged memory because the import takes a raw pointer;
                // len must not be more than data.Length, or Marshal.Copy throws.
                buf = Marshal.AllocHGlobal((int)len);
            }
            catch (OutOfMemoryException)
            {
                // A failed allocation is turned into the error.STC_MEMORY_ERROR code instead of an
                // exception.
                return (int)error.STC_MEMORY_ERROR;
            }

            Marshal.Copy(data, 0, buf, (int)len);
            ret = PrmObjectHandleSetStream(handle, objectHandle._handle, buf, len);
            // The buffer is freed as soon as the native call returns, so the native side cannot
            // keep using the pointer.
            Marshal.FreeHGlobal(buf);

            return ret;
        }

        public int ObjectHandleSetStream(PrmObjectHandle objectHandle, byte[] data)
        {
            // Sends the whole array; a null array throws here when Length is read.
            return ObjectHandleSetStream(objectHandle, data, (uint)data.Length);
        }

        public PrmObjectHandle ObjectHandleNumberedObject(uint objectNumber)
        {
            PrmObjectHandle o = new PrmObjectHandle();
            o._handle = PrmObjectHandleNumberedObject(handle, objectNumber);
            o._interfaceHandle = handle;
            return o;
        }

        public int ObjectHandleLength(PrmObjectHandle objectHandle)
        {
            return PrmObjectHandleLength(handle, objectHandle._handle);
        }

        public int ObjectHandleDictionaryLength(PrmObjectHandle objectHandle)
        {
            return PrmObjectHandleDictionaryLength(handle, objectHandle._handle);
        }

        public PrmObjectHandle ObjectHandleDictionaryKey(PrmObjectHandle objectHandle, uint index)
        {
            PrmObjectHandle o = new PrmObjectHandle();
            // Keys and values at the same index are fetched by separate native calls, each wrapped
            // in a new handle.
            o._handle = PrmObjectHandleDictionaryKey(handle, objectHandle._handle, index);
            o._interfaceHandle = handle;
            return o;
        }

        public PrmObjectHandle ObjectHandleDictionaryValue(PrmObjectHandle objectHandle, uint index)
        {
            PrmObjectHandle o = new PrmObjectHandle();
            o._handle = PrmObjectHandleDictionaryValue(handle, objectHandle._handle, index);
            o._interfaceHandle = handle;
            return o;
        }

        public PrmObjectHandle ObjectHandleDictionaryByString(PrmObjectHandle objectHandle, string key)
        {
            PrmObjectHandle o = new PrmObjectHandle();
            o._handle = PrmObjectHandleDictionaryByString(handle, objectHandle._handle, key);
            o._interfaceHandle = handle;
            return o;
        }

        public PrmObjectHandle ObjectHandleDictionaryByObject(PrmObjectHandle objectHandle, PrmObjectHandle key)
        {
            PrmObjectHandle o = new PrmObjectHandle();
            o._handle = PrmObjectHandleDictionaryByObject(handle, objectHandle._handle, key._handle);
            o._interfaceHandle = handle;
            return o;
        }

        public int ObjectHandleArrayLength(PrmObjectHandle objectHandle)
        {
            return PrmObjectHandleArrayLength(handle, objectHandle._handle);
        }
        public PrmObjectHandle ObjectHandleArrayValue(PrmObjectHandle objectHandle, uint index)
        {
            PrmObjectHandle o = new PrmObjectHandle();
            o._handle = PrmObjectHandleArrayValue(handle, objectHandle._handle, index);
            o._interfaceHandle = handle;
            return o;
        }

        public PrmObjectHandle ObjectHandleReferenceToObject(PrmObjectHandle objectHandle)
        {
            PrmObjectHandle o = new PrmObjectHandle();
            o._handle = PrmObjectHandleReferenceToObject(handle, objectHandle._handle);
            o._interfaceHandle = handle;
            return o;
        }

        public bool ObjectHandleToBool(PrmObjectHandle objectHandle)
        {
            // Any nonzero native value becomes true.
            return PrmObjectHandleToBool(handle, objectHandle._handle) != 0;
        }

        public int ObjectHandleToInt(PrmObjectHandle objectHandle)
        {
            return PrmObjectHandleToInt(handle, objectHandle._handle);
        }

        public float ObjectHandleToReal(PrmObjectHandle objectHandle)
        {
            return PrmObjectHandleToReal(handle, objectHandle._handle);
        }

        public string ObjectHandleToStr(PrmObjectHandle objectHandle)
        {
            // The native text is copied; a zero pointer gives null, not an empty string.
            return Marshal.PtrToStringAnsi(PrmObjectHandleToStr(handle, objectHandle._handle));
        }

        public string ObjectHandleToName(PrmObjectHandle objectHandle)
        {
            return Marshal.PtrToStringAnsi(PrmObjectHandleToName(handle, objectHandle._handle));
        }

        public int ShowObjectHandle(PrmObjectHandle objectHandle, bool resolve = false, bool stream = false, bool pretty = false)
        {
            // Unlike the void Show methods above, this returns the native status to the caller.
            return PrmShowObjectHandle(handle, objectHandle._handle, resolve ? 1 : 0, stream ? 1 : 0, pretty ? 1 : 0);
        }

        public int StringObjectHandle(PrmObjectHandle objectHandle, bool resolve, bool stream, bool pretty, out string data)
        {
            IntPtr result;
            int r;
            r = PrmStringObjectHandle(handle, objectHandle._handle, resolve ? 1 : 0, stream ? 1 : 0, pretty ? 1 : 0, out result);
            // Only a positive status copies the text; otherwise data is set to "", while the
            // StringXref-style methods copy the text whatever the status.
            if (r > 0)
            {
                data = Marshal.PtrToStringAnsi(result);
                return r;
            }
            data = "";
            return r;
        }

        public int StringObjectHandle(PrmObjectHandle objectHandle, out string data, bool resolve = false, bool stream = false, bool pretty = false)
        {
            // Puts the out parameter first so the three flags can take defaults, then forwards.
            return StringObjectHandle(objectHandle, resolve, stream, pretty, out data);
        }

        public string StringObjectHandle(PrmObjectHandle objectHandle, bool resolve = false, bool stream = false, bool pretty = false)
        {
            string data;
            // A status of 0 or below has already set data to "", so both paths return an empty
            // string on failure.
            if (StringObjectHandle(objectHandle, resolve, stream, pretty, out data) > 0)
                return data;
            return "";
        }
    }
}
