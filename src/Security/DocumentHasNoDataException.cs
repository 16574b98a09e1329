/*
 * Exception thrown by SecurityInterface.GetHierarchyInformation() when the document reports fewer
 * than one hierarchy entry.
 */
using System;

namespace TalvoDor.PdfStructure.Security
{
    public class DocumentHasNoDataException : Exception
    {
        public DocumentHasNoDataException() { }
        public DocumentHasNoDataException(string msg)
            : base(msg)
        { }
        public DocumentHasNoDataException(string msg, Exception inner)
            : base(msg, inner)
        { }
    }
}
