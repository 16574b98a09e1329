// Stand-in for the native engine PdfStructure.dll (the commercial engine can't be had here).
// Shared by the stand-in's modules: the process-wide engine state, the interface handles, the
// error codes (values of TalvoDor.PdfStructure.error) and the string conversions.
#pragma once

#include <qpdf/QPDF.hh>
#include <qpdf/QPDFObjectHandle.hh>
#include <memory>
#include <string>

#define EXPORT extern "C" __attribute__((visibility("default")))

enum {
    MLP_NO_ERROR = 0,
    MLP_ALREADY_INITIALIZED = -1,
    MLP_NOT_INITIALIZED = -2,
    MLP_LICENSE_ERROR = -4,
    MLP_ALREADY_OPENED = -5,
    MLP_FILE_OPEN_ERROR = -6,
    MLP_FILE_IS_NOT_PDF = -7,
    MLP_FILE_NOT_DECRYPTED = -8,
    MLP_FILE_NOT_OPENED = -9,
    MLP_FILE_COULDNT_CREATE = -10,
    MLP_PDF_PARSE_ERROR = -11,
    MLP_INVALID_PAGE_NUMBER = -13,
    MLP_INVALID_ARG_VALUE = -22,
    MLP_NO_DATA = -25,
    MLP_INVALID_DATA = -30,
    MLP_NO_LICENSE_KEY = -31,
    MLP_UNUSABLE_LICENSE = -32,
    MLP_FONT_NOT_FOUND = -41,
    MLP_FONT_FILE_NOT_OPENED = -43,
    MLP_FILE_NOT_EXISTS = -63,
};

// The one engine of the process: initialised or not, at most one open document.
struct Engine {
    bool initialized = false;
    // The stand-in accepts no licence key: a given key is recorded as unusable.
    int license = MLP_NO_LICENSE_KEY;
    std::unique_ptr<QPDF> pdf;     // the open document, or null
    std::string path;              // its file
    std::string metadata;          // the bytes MlpGetMetadata hands out
};
extern Engine engine;

// An interface handle (Prm, Mod, Xmp, Sec). Each module derives its own from this one.
struct Handle {
    virtual ~Handle() = default;
};

// Registers h and returns its id: ids are never reused, so a late close from a C# finalizer
// can't reach a newer handle. Closing the document closes every handle.
void* handle_add(Handle* h);
// The handle with that id, null when it is zero, closed or unknown.
Handle* handle_get(void* id);
// Closes the handle; harmless when it is zero or already closed.
void handle_close(void* id);
template <class T> T* handle_as(void* id) { return dynamic_cast<T*>(handle_get(id)); }

// Writes the open document, with every change made to it, to path: 0 or MLP_FILE_COULDNT_CREATE.
int save_document(const std::string& path);

// The decoded Root /Metadata stream: its length and bytes (kept by the engine), 0 when there is none.
EXPORT int MlpGetMetadata(const char** data);

// UTF-16 (C#'s CharSet.Unicode) to UTF-8 and back; null gives "".
std::string utf8(const char16_t* s);
std::u16string utf16(const std::string& s);
