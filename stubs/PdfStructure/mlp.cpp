// Stand-in for the native engine PdfStructure.dll (the commercial engine can't be had here):
// the engine's start, the open document and its facts, on libqpdf.
#include "engine.h"

#include <qpdf/QPDFExc.hh>
#include <qpdf/QPDFWriter.hh>
#include <cstdio>
#include <cstring>
#include <map>
#include <mutex>

Engine engine;

namespace {
// C# finalizers close handles from their own thread.
std::mutex handles_mutex;
std::map<void*, std::unique_ptr<Handle>> handles;
uintptr_t last_id = 0;

void close_all_handles()
{
    std::lock_guard<std::mutex> lock(handles_mutex);
    handles.clear();
}

// True when the file's first kilobyte holds a PDF header.
bool has_pdf_header(FILE* f)
{
    char head[1025] = {0};
    size_t n = fread(head, 1, 1024, f);
    return memmem(head, n, "%PDF-", 5) != nullptr;
}
}

void* handle_add(Handle* h)
{
    std::lock_guard<std::mutex> lock(handles_mutex);
    void* id = reinterpret_cast<void*>(++last_id);
    handles[id].reset(h);
    return id;
}

Handle* handle_get(void* id)
{
    std::lock_guard<std::mutex> lock(handles_mutex);
    auto it = handles.find(id);
    return it == handles.end() ? nullptr : it->second.get();
}

void handle_close(void* id)
{
    std::lock_guard<std::mutex> lock(handles_mutex);
    handles.erase(id);
}

int save_document(const std::string& path)
{
    if (!engine.pdf) return MLP_FILE_NOT_OPENED;
    // Written beside the path first: the open file is still read while writing, even when it is
    // the path itself.
    std::string tmp = path + ".tmp";
    try {
        QPDFWriter w(*engine.pdf, tmp.c_str());
        w.write();
    } catch (std::exception&) {
        std::remove(tmp.c_str());
        return MLP_FILE_COULDNT_CREATE;
    }
    return std::rename(tmp.c_str(), path.c_str()) == 0 ? MLP_NO_ERROR : MLP_FILE_COULDNT_CREATE;
}

std::string utf8(const char16_t* s)
{
    std::string out;
    if (!s) return out;
    for (; *s; ++s) {
        unsigned long c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*++s - 0xDC00);
        if (c < 0x80) out += char(c);
        else if (c < 0x800) { out += char(0xC0 | c >> 6); out += char(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) {
            out += char(0xE0 | c >> 12); out += char(0x80 | (c >> 6 & 0x3F)); out += char(0x80 | (c & 0x3F));
        } else {
            out += char(0xF0 | c >> 18); out += char(0x80 | (c >> 12 & 0x3F));
            out += char(0x80 | (c >> 6 & 0x3F)); out += char(0x80 | (c & 0x3F));
        }
    }
    return out;
}

std::u16string utf16(const std::string& s)
{
    std::u16string out;
    for (size_t i = 0; i < s.size();) {
        unsigned char b = s[i];
        int n = b < 0x80 ? 0 : b < 0xE0 ? 1 : b < 0xF0 ? 2 : 3;
        unsigned long c = n == 0 ? b : b & (0x3F >> n);
        for (int k = 1; k <= n && i + k < s.size(); ++k) c = c << 6 | (s[i + k] & 0x3F);
        i += n + 1;
        if (c >= 0x10000) {
            out += char16_t(0xD800 + ((c - 0x10000) >> 10));
            out += char16_t(0xDC00 + ((c - 0x10000) & 0x3FF));
        } else out += char16_t(c);
    }
    return out;
}

EXPORT int MlpInitializeW(const char16_t* license)
{
    if (engine.initialized) return MLP_ALREADY_INITIALIZED;
    engine.initialized = true;
    engine.license = (license && *license) ? MLP_UNUSABLE_LICENSE : MLP_NO_LICENSE_KEY;
    return MLP_NO_ERROR;
}

EXPORT int MlpCloseFile()
{
    if (!engine.initialized) return MLP_NOT_INITIALIZED;
    if (!engine.pdf) return MLP_FILE_NOT_OPENED;
    close_all_handles();
    engine.pdf.reset();
    engine.path.clear();
    engine.metadata.clear();
    return MLP_NO_ERROR;
}

EXPORT int MlpTerminate()
{
    if (!engine.initialized) return MLP_NOT_INITIALIZED;
    if (engine.pdf) MlpCloseFile();
    engine.initialized = false;
    return MLP_NO_ERROR;
}

EXPORT int MlpOpenFileW(const char16_t* fileName)
{
    if (!engine.initialized) return MLP_NOT_INITIALIZED;
    if (engine.pdf) return MLP_ALREADY_OPENED;
    std::string path = utf8(fileName);
    FILE* f = fopen(path.c_str(), "rb");
    if (!f) return MLP_FILE_OPEN_ERROR;
    bool pdf_header = has_pdf_header(f);
    fclose(f);
    if (!pdf_header) return MLP_FILE_IS_NOT_PDF;
    auto pdf = std::make_unique<QPDF>();
    pdf->setSuppressWarnings(true);
    try {
        pdf->processFile(path.c_str());
    } catch (QPDFExc& e) {
        return e.getErrorCode() == qpdf_e_password ? MLP_FILE_NOT_DECRYPTED : MLP_PDF_PARSE_ERROR;
    } catch (std::exception&) {
        return MLP_PDF_PARSE_ERROR;
    }
    engine.pdf = std::move(pdf);
    engine.path = path;
    return MLP_NO_ERROR;
}

EXPORT int MlpPageCount()
{
    if (!engine.pdf) return MLP_FILE_NOT_OPENED;
    try {
        return int(engine.pdf->getAllPages().size());
    } catch (std::exception&) {
        return MLP_PDF_PARSE_ERROR;
    }
}

// The decoded Root /Metadata stream: its length and bytes, 0 when there is none.
EXPORT int MlpGetMetadata(const char** data)
{
    *data = nullptr;
    if (!engine.pdf) return MLP_FILE_NOT_OPENED;
    try {
        QPDFObjectHandle md = engine.pdf->getRoot().getKey("/Metadata");
        if (!md.isStream()) return 0;
        auto buf = md.getStreamData(qpdf_dl_all);
        engine.metadata.assign(reinterpret_cast<char*>(buf->getBuffer()), buf->getSize());
        *data = engine.metadata.data();
        return int(engine.metadata.size());
    } catch (std::exception&) {
        return MLP_INVALID_DATA;
    }
}

// 1201: the permission bits /P of the encryption dictionary, -1 when the file isn't encrypted;
// 1202: the number of optional content groups.
EXPORT int MlpGetDocumentInfo(int code, int* value)
{
    if (!engine.pdf) return MLP_FILE_NOT_OPENED;
    try {
        if (code == 1201) {
            QPDFObjectHandle p = engine.pdf->getTrailer().getKey("/Encrypt").getKey("/P");
            *value = p.isInteger() ? int(p.getIntValue()) : -1;
        } else if (code == 1202) {
            QPDFObjectHandle ocgs = engine.pdf->getRoot().getKey("/OCProperties").getKey("/OCGs");
            *value = ocgs.isArray() ? ocgs.getArrayNItems() : 0;
        } else {
            return MLP_INVALID_ARG_VALUE;
        }
        return MLP_NO_ERROR;
    } catch (std::exception&) {
        return MLP_PDF_PARSE_ERROR;
    }
}
