// Stand-in for the native engine PdfStructure.dll (the commercial engine can't be had here):
// the security module, signature revisions, signing and the certificate utilities, on OpenSSL.
// It needs a licence, and the stand-in accepts none: the calls that need one answer MLP_LICENSE_ERROR.
#include "engine.h"

#include <openssl/evp.h>
#include <openssl/x509.h>
#include <cstdint>
#include <cstdio>
#include <fstream>
#include <iterator>

namespace {
struct SecHandle : Handle {};

int last_error = MLP_NO_ERROR;  // what SecGetLastError answers
std::string text;               // the string SecBinaryToStringA hands out

int fail(int code) { return last_error = code; }

// The revisions of the open file: the original and each incremental update end in %%EOF.
int revision_count()
{
    std::ifstream f(engine.path, std::ios::binary);
    if (!f) return MLP_FILE_OPEN_ERROR;
    std::string s((std::istreambuf_iterator<char>(f)), std::istreambuf_iterator<char>());
    int n = 0;
    for (size_t at = s.find("%%EOF"); at != std::string::npos; at = s.find("%%EOF", at + 5)) ++n;
    return n;
}

void print_name(BIO* out, const char* label, const X509_NAME* name)
{
    BIO_printf(out, "%s: ", label);
    X509_NAME_print_ex(out, name, 0, XN_FLAG_ONELINE);
    BIO_printf(out, "\n");
}

void print_time(BIO* out, const char* label, const ASN1_TIME* t)
{
    BIO_printf(out, "%s: ", label);
    if (t) ASN1_TIME_print(out, t); else BIO_printf(out, "-");
    BIO_printf(out, "\n");
}
}

EXPORT void* SecOpenInterface()
{
    try {
        return engine.pdf ? handle_add(new SecHandle) : nullptr;
    } catch (std::exception&) {
        return nullptr;
    }
}

EXPORT void SecCloseInterface(void* h)
{
    handle_close(h);
}

EXPORT int SecGetLastError()
{
    return last_error;
}

// 0 for a zero handle, so that GetHierarchyInformation() finds no data.
EXPORT int SecDocumentHierarchyCount(void* h)
{
    if (!h) return 0;
    if (!handle_as<SecHandle>(h)) return fail(MLP_FILE_NOT_OPENED);
    try {
        int n = revision_count();
        fail(n < 0 ? n : MLP_NO_ERROR);
        return n;
    } catch (std::exception&) {
        return fail(MLP_FILE_OPEN_ERROR);
    }
}

// Always NULL: the revision's data needs a licence. The last error says why.
EXPORT void* SecGetHierarchyInformation(void* h, int index)
{
    if (!handle_as<SecHandle>(h)) { fail(MLP_FILE_NOT_OPENED); return nullptr; }
    int n = SecDocumentHierarchyCount(h);
    fail(index < 0 || index >= n ? MLP_INVALID_ARG_VALUE : MLP_LICENSE_ERROR);
    return nullptr;
}

// Signing needs a licence: each call is refused and keeps nothing.
EXPORT int SecSetTimestampAuthorityW(void*, const char16_t*, const char16_t*, const char16_t*)
{
    return fail(MLP_LICENSE_ERROR);
}

EXPORT int SecSetSignerCertificateSubjectW(void*, const char16_t*, void*)
{
    return fail(MLP_LICENSE_ERROR);
}

EXPORT int SecSetSignerCertificateCs(void*, const char16_t**, int)
{
    return fail(MLP_LICENSE_ERROR);
}

EXPORT int SecSetOutputFileNameW(void*, const char16_t*)
{
    return fail(MLP_LICENSE_ERROR);
}

// Writes nothing, then closes as SecCloseInterface does.
EXPORT void SecSignCloseInterface(void* h)
{
    fail(MLP_LICENSE_ERROR);
    handle_close(h);
}

// The CryptStringFlag encoding in the low byte, with the NOCRLF / NOCR modifiers; NULL for any
// other (the _ANY forms read text back). BINARY gives the bytes themselves; the hex forms write
// 16 bytes a line, "xx " each, HEXADDR and HEXASCIIADDR after the line's offset ("0010    "),
// HEXASCII and HEXASCIIADDR then the bytes as characters ('.' outside 0x20-0x7e) at a full line's width.
EXPORT const char* SecBinaryToStringA(const unsigned char* data, uint32_t length, uint32_t flags)
{
    try {
        if (!data && length) return nullptr;
        const char* eol = flags & 0x40000000 ? "" : flags & 0x80000000 ? "\n" : "\r\n";
        const char* header = nullptr;
        uint32_t kind = flags & 0xFF;
        bool raw = kind == 0x0C, addr = kind == 0x0A || kind == 0x0B, ascii = kind == 0x05 || kind == 0x0B;
        text.clear();
        switch (kind) {
        case 0x00: header = "CERTIFICATE"; break;
        case 0x03: header = "NEW CERTIFICATE REQUEST"; break;
        case 0x09: header = "X509 CRL"; break;
        case 0x01: break;
        case 0x02:  // BINARY
            text.assign(reinterpret_cast<const char*>(data), length);
            return text.c_str();
        case 0x04:  // HEX
        case 0x05:  // HEXASCII
        case 0x0A:  // HEXADDR
        case 0x0B:  // HEXASCIIADDR
        case 0x0C:  // HEXRAW: the digits alone
            for (uint32_t at = 0; at < length; at += 16) {
                uint32_t n = length - at < 16 ? length - at : 16;
                std::string chars;
                char b[16];
                if (addr) { snprintf(b, sizeof b, "%04x    ", at); text += b; }
                for (uint32_t i = at; i < at + n; ++i) {
                    snprintf(b, sizeof b, raw ? "%02x" : "%02x ", data[i]);
                    text += b;
                    chars += data[i] >= 0x20 && data[i] <= 0x7e ? char(data[i]) : '.';
                }
                if (ascii) text += std::string(3 * (16 - n) + 2, ' ') + chars;
                if (!raw) text += eol;
            }
            return text.c_str();
        default: return nullptr;
        }
        std::string b64(4 * ((length + 2) / 3) + 1, '\0');
        b64.resize(EVP_EncodeBlock(reinterpret_cast<unsigned char*>(&b64[0]), data, int(length)));
        if (header) text = std::string("-----BEGIN ") + header + "-----" + eol;
        for (size_t at = 0; at < b64.size(); at += 64) text += b64.substr(at, 64) + eol;
        if (header) text += std::string("-----END ") + header + "-----" + eol;
        return text.c_str();
    } catch (std::exception&) {
        return nullptr;
    }
}

// On Windows the system's certificate dialog; here the certificate's fields on standard output.
// True (1) when the bytes are one DER certificate.
EXPORT int SecViewCertificate(const unsigned char* data, uint32_t length, void*, const char16_t*)
{
    const unsigned char* p = data;
    X509* cert = data ? d2i_X509(nullptr, &p, long(length)) : nullptr;
    if (!cert || p != data + length) { X509_free(cert); return 0; }
    fflush(stdout);
    BIO* out = BIO_new_fp(stdout, BIO_NOCLOSE);
    print_name(out, "Subject", X509_get_subject_name(cert));
    print_name(out, "Issuer", X509_get_issuer_name(cert));
    BIO_printf(out, "Serial number: ");
    i2a_ASN1_INTEGER(out, X509_get0_serialNumber(cert));
    BIO_printf(out, "\n");
    print_time(out, "Not before", X509_get0_notBefore(cert));
    print_time(out, "Not after", X509_get0_notAfter(cert));
    BIO_free(out);
    fflush(stdout);
    X509_free(cert);
    return 1;
}

// The same for a DER CRL: its issuer and update times.
EXPORT int SecViewCRL(const unsigned char* data, uint32_t length, void*, const char16_t*)
{
    const unsigned char* p = data;
    X509_CRL* crl = data ? d2i_X509_CRL(nullptr, &p, long(length)) : nullptr;
    if (!crl || p != data + length) { X509_CRL_free(crl); return 0; }
    fflush(stdout);
    BIO* out = BIO_new_fp(stdout, BIO_NOCLOSE);
    print_name(out, "Issuer", X509_CRL_get_issuer(crl));
    print_time(out, "Last update", X509_CRL_get0_lastUpdate(crl));
    print_time(out, "Next update", X509_CRL_get0_nextUpdate(crl));
    BIO_free(out);
    fflush(stdout);
    X509_CRL_free(crl);
    return 1;
}
