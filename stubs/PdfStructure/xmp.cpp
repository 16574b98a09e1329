// Stand-in for the native engine PdfStructure.dll (the commercial engine can't be had here):
// the XMP module, the open document's Root /Metadata packet edited with libexempi.
#include "engine.h"

#include <exempi/xmp.h>
#include <cstdio>
#include <string>

namespace {
using S = const std::string&;
using W = const char16_t*;

// Values of TalvoDor.PdfStructure.error that XmpInterface tests.
enum : int {
    STC_XMP_INVALID_NS_URI = -2147483573,
    STC_XMP_PROPERTY_NOT_EXIST = -2147483572,
    STC_XMP_NOT_SIMPLE_PROPERTY = -2147483567,
    STC_XMP_NOT_ARRAY_PROPERTY = -2147483566,
    STC_XMP_ARRAY_HAS_NO_ITEM = -2147483565,
    STC_XMP_TOO_BIG_ARRAY_INDEX = -2147483564,
    STC_XMP_INVALID_ARRAY_INDEX = -2147483563,
    STC_XMP_NOT_STRUCT_PROPERTY = -2147483562,
    STC_XMP_FEILD_NOT_EXITS = -2147483561,
    STC_XMP_ARRAY_NOT_ALTERNATE = -2147483559,
    STC_XMP_ERROR = -2147483557,
};

// An XMP interface: the document's XMP, the strings handed out and the last error.
struct Xmp : Handle {
    XmpPtr xmp;
    std::u16string out1, out2;
    int last = 0;
    std::string message;
    explicit Xmp(XmpPtr x) : xmp(x) {}
    ~Xmp() override { xmp_free(xmp); }
};

// An exempi string, freed on leaving.
struct Str {
    XmpStringPtr p = xmp_string_new();
    ~Str() { xmp_string_free(p); }
    std::string str() const { return xmp_string_cstr(p); }
};

int toolkit_code;  // exempi's code for the last STC_XMP_ERROR

// Answers a failed exempi call: an unknown schema is STC_XMP_INVALID_NS_URI, the rest STC_XMP_ERROR.
int toolkit()
{
    toolkit_code = xmp_get_error();
    return toolkit_code == -101 ? STC_XMP_INVALID_NS_URI : STC_XMP_ERROR;
}

std::string describe(int code)
{
    switch (code) {
    case STC_XMP_INVALID_NS_URI: return "The namespace URI is not registered";
    case STC_XMP_PROPERTY_NOT_EXIST: return "The property does not exist";
    case STC_XMP_NOT_SIMPLE_PROPERTY: return "The property is not a simple property";
    case STC_XMP_NOT_ARRAY_PROPERTY: return "The property is not an array";
    case STC_XMP_ARRAY_HAS_NO_ITEM: return "The array has no item";
    case STC_XMP_TOO_BIG_ARRAY_INDEX: return "The array index is past the last item";
    case STC_XMP_INVALID_ARRAY_INDEX: return "The array index is below 1";
    case STC_XMP_NOT_STRUCT_PROPERTY: return "The property is not a structure";
    case STC_XMP_FEILD_NOT_EXITS: return "The structure field does not exist";
    case STC_XMP_ARRAY_NOT_ALTERNATE: return "The property is not a language alternative";
    case STC_XMP_ERROR: return "XMP toolkit error " + std::to_string(toolkit_code);
    case MLP_INVALID_ARG_VALUE: return "An argument is empty or invalid";
    case MLP_FILE_COULDNT_CREATE: return "The file could not be written";
    }
    return "Error " + std::to_string(code);
}

const char16_t* keep(std::u16string& buf, S s)
{
    buf = utf16(s);
    return buf.c_str();
}

// Runs f on the handle's XMP, turning exceptions into STC_XMP_ERROR and keeping the last error.
template <class F> int run(void* h, F f)
{
    Xmp* x = handle_as<Xmp>(h);
    if (!x) return MLP_FILE_NOT_OPENED;
    int r;
    try {
        r = f(*x);
    } catch (...) {
        toolkit_code = 0;
        r = STC_XMP_ERROR;
    }
    if (r < 0) {
        x->last = r;
        x->message = describe(r);
    }
    return r;
}

bool registered(S ns)
{
    Str prefix;
    return xmp_namespace_prefix(ns.c_str(), prefix.p);
}

// Runs f(x, ns, name) for a property call: -0x16 for an empty name, STC_XMP_INVALID_NS_URI for
// an unregistered namespace.
template <class F> int prop(void* h, W uri, W name, F f)
{
    return run(h, [&](Xmp& x) {
        std::string ns = utf8(uri), n = utf8(name);
        if (ns.empty() || n.empty()) return int(MLP_INVALID_ARG_VALUE);
        if (!registered(ns)) return int(STC_XMP_INVALID_NS_URI);
        return f(x, ns, n);
    });
}

// Looks the path up: 1 with its value and option bits, 0 when it is missing, or an error code.
int look(Xmp& x, S ns, S path, std::string* value = nullptr,
         uint32_t* opts = nullptr)
{
    Str s;
    uint32_t o = 0;
    if (xmp_get_property(x.xmp, ns.c_str(), path.c_str(), s.p, &o)) {
        if (value) *value = s.str();
        if (opts) *opts = o;
        return 1;
    }
    return xmp_get_error() ? toolkit() : 0;
}

// 1 when the property exists with the option bit form (0: simple), else missing or wrong.
int need(Xmp& x, S ns, S name, uint32_t form, int missing, int wrong)
{
    uint32_t o = 0;
    int r = look(x, ns, name, nullptr, &o);
    if (r <= 0) return r ? r : missing;
    return (form ? (o & form) != 0 : (o & XMP_PROP_COMPOSITE_MASK) == 0) ? 1 : wrong;
}

// 1 when the property exists, of that form (0: simple), 0 when it doesn't, or an error code.
int has(Xmp& x, S ns, S name, uint32_t form) { return need(x, ns, name, form, 0, 0); }

bool del(Xmp& x, S ns, S path)
{
    return xmp_delete_property(x.xmp, ns.c_str(), path.c_str());
}

// The number of children (array items, struct fields) of an existing property.
int children(Xmp& x, S ns, S name)
{
    XmpIteratorPtr it = xmp_iterator_new(x.xmp, ns.c_str(), name.c_str(),
                                         XmpIterOptions(XMP_ITER_JUSTCHILDREN | XMP_ITER_OMITQUALIFIERS));
    if (!it) return toolkit();
    Str s, p, v;
    uint32_t o;
    int n = 0;
    while (xmp_iterator_next(it, s.p, p.p, v.p, &o)) ++n;
    xmp_iterator_free(it);
    return n;
}

std::string item(S name, int i) { return name + "[" + std::to_string(i) + "]"; }

// The item count of the array, or missing, STC_XMP_NOT_ARRAY_PROPERTY or another error code.
int count(Xmp& x, S ns, S name, int missing)
{
    int r = need(x, ns, name, XMP_PROP_VALUE_IS_ARRAY, missing, STC_XMP_NOT_ARRAY_PROPERTY);
    return r <= 0 ? r : children(x, ns, name);
}

// 0 when 1 <= index <= last, else the index's error code.
int bad_index(int index, int last)
{
    return index < 1 ? STC_XMP_INVALID_ARRAY_INDEX : index > last ? STC_XMP_TOO_BIG_ARRAY_INDEX : 0;
}

// Array items by 1-based index. get_item answers 0 and the value.
int get_item(Xmp& x, S ns, S name, int index, std::string& value, int missing)
{
    int n = count(x, ns, name, missing);
    if (n < 0) return n;
    if (int e = bad_index(index, n)) return e;
    int r = look(x, ns, item(name, index), &value);
    return r < 0 ? r : 0;
}

int set_item(Xmp& x, S ns, S name, int index, S value,
             int missing)
{
    int n = count(x, ns, name, missing);
    if (n < 0) return n;
    if (int e = bad_index(index, n)) return e;
    return xmp_set_array_item(x.xmp, ns.c_str(), name.c_str(), index, value.c_str(), 0) ? 0 : toolkit();
}

// Inserts before index (n + 1 or kXMP_ArrayLastItem, -1, append). A missing array is created with
// the array form when one is given, else answers missing.
int insert_item(Xmp& x, S ns, S name, int index, S value,
                int missing, uint32_t form = 0)
{
    int n = count(x, ns, name, form ? 0 : missing);
    if (n < 0) return n;
    if (index == -1) index = n + 1;
    if (int e = bad_index(index, n + 1)) return e;
    const char *s = ns.c_str(), *p = name.c_str(), *v = value.c_str();
    bool ok = index <= n ? xmp_set_array_item(x.xmp, s, p, index, v, XMP_PROP_ARRAY_INSERT_BEFORE)
                         : xmp_append_array_item(x.xmp, s, p, form | XMP_PROP_VALUE_IS_ARRAY, v, 0);
    return ok ? 0 : toolkit();
}

int delete_item(Xmp& x, S ns, S name, int index, int missing)
{
    int n = count(x, ns, name, missing);
    if (n < 0) return n;
    if (int e = bad_index(index, n)) return e;
    return del(x, ns, item(name, index)) ? 0 : toolkit();
}

// Replaces the property with a new one: simple or struct, or an array holding value when it isn't "".
int create(Xmp& x, S ns, S name, S value, uint32_t opts)
{
    del(x, ns, name);
    uint32_t form = opts & XMP_PROP_ARRAY_FORM_MASK;
    if (!form) return xmp_set_property(x.xmp, ns.c_str(), name.c_str(), value.c_str(), opts) ? 0 : toolkit();
    if (!xmp_append_array_item(x.xmp, ns.c_str(), name.c_str(), form, value.c_str(), 0)) return toolkit();
    if (value.empty()) del(x, ns, item(name, 1));
    return 0;
}

// Sets a simple property; an existing array or struct answers STC_XMP_NOT_SIMPLE_PROPERTY.
int set_simple(Xmp& x, S ns, S name, S value, uint32_t opts)
{
    if (int r = need(x, ns, name, 0, 1, STC_XMP_NOT_SIMPLE_PROPERTY); r < 0) return r;
    return xmp_set_property(x.xmp, ns.c_str(), name.c_str(), value.c_str(), opts) ? 0 : toolkit();
}

// The language asked for, x-default when none is given.
std::string language(W specific)
{
    std::string s = utf8(specific);
    return s.empty() ? "x-default" : s;
}

// The language item chosen as XMP chooses (specific, generic, x-default, first): its option bits,
// language and value.
int get_lang(Xmp& x, S ns, S name, W generic,
             W specific, std::string& lang, std::string& value, uint32_t& bits, int missing)
{
    uint32_t o = 0;
    int r = look(x, ns, name, nullptr, &o);
    if (r <= 0) return r ? r : missing;
    if (!(o & XMP_PROP_ARRAY_IS_ALTTEXT))
        return o & XMP_PROP_VALUE_IS_ARRAY ? STC_XMP_ARRAY_NOT_ALTERNATE : STC_XMP_NOT_ARRAY_PROPERTY;
    std::string g = utf8(generic), s = language(specific);
    Str l, v;
    if (!xmp_get_localized_text(x.xmp, ns.c_str(), name.c_str(), g.c_str(), s.c_str(), l.p, v.p, &bits))
        return xmp_get_error() ? toolkit() : STC_XMP_ARRAY_HAS_NO_ITEM;
    lang = l.str();
    value = v.str();
    return int(bits);
}

// Sets that language's item (x-default when none is given), creating the alt-lang array.
int set_lang(Xmp& x, S ns, S name, W generic,
             W specific, W value)
{
    std::string g = utf8(generic), s = language(specific), v = utf8(value);
    bool ok = xmp_set_localized_text(x.xmp, ns.c_str(), name.c_str(), g.c_str(), s.c_str(), v.c_str(), 0);
    return ok ? 0 : toolkit();
}

int delete_lang(Xmp& x, S ns, S name, W generic,
                W specific, int missing)
{
    int r = need(x, ns, name, XMP_PROP_ARRAY_IS_ALTTEXT, missing, STC_XMP_ARRAY_NOT_ALTERNATE);
    if (r < 0) return r;
    std::string g = utf8(generic), s = language(specific);
    return xmp_delete_localized_text(x.xmp, ns.c_str(), name.c_str(), g.c_str(), s.c_str()) ? 0 : toolkit();
}

// The path of a struct's field: -0x16 for an empty name, STC_XMP_INVALID_NS_URI for an unknown namespace.
int field(S name, W uri, W fieldName, std::string& path)
{
    std::string ns = utf8(uri), f = utf8(fieldName);
    if (ns.empty() || f.empty()) return MLP_INVALID_ARG_VALUE;
    Str prefix;
    if (!xmp_namespace_prefix(ns.c_str(), prefix.p)) return STC_XMP_INVALID_NS_URI;
    path = name + "/" + prefix.str() + f;
    return 0;
}

// The struct's field path when the struct exists: missing or STC_XMP_NOT_STRUCT_PROPERTY otherwise.
int struct_field(Xmp& x, S ns, S name, W uri,
                 W fieldName, std::string& path, int missing)
{
    if (int e = field(name, uri, fieldName, path)) return e;
    return need(x, ns, name, XMP_PROP_VALUE_IS_STRUCT, missing, STC_XMP_NOT_STRUCT_PROPERTY);
}

bool serialize(Xmp& x, std::string& packet)
{
    Str s;
    if (!xmp_serialize(x.xmp, s.p, 0, 0)) return false;
    packet = s.str();
    return true;
}

// Writes the XMP packet into the document's Root /Metadata stream, creating it when missing.
int update(Xmp& x)
{
    std::string packet;
    if (!serialize(x, packet)) return toolkit();
    QPDFObjectHandle root = engine.pdf->getRoot();
    QPDFObjectHandle md = root.getKey("/Metadata");
    if (!md.isStream()) {
        md = QPDFObjectHandle::newStream(engine.pdf.get());
        root.replaceKey("/Metadata", md);
    }
    md.getDict().replaceKey("/Type", QPDFObjectHandle::newName("/Metadata"));
    md.getDict().replaceKey("/Subtype", QPDFObjectHandle::newName("/XML"));
    md.replaceStreamData(packet, QPDFObjectHandle::newNull(), QPDFObjectHandle::newNull());
    return 0;
}
}

// The open document's XMP, from its Root /Metadata stream, or an empty XMP when it has none.
EXPORT void* XmpOpenInterface()
{
    if (!engine.pdf) return nullptr;
    static bool started = xmp_init();
    if (!started) return nullptr;
    XmpPtr xmp = nullptr;
    try {
        QPDFObjectHandle md = engine.pdf->getRoot().getKey("/Metadata");
        if (md.isStream()) {
            auto buf = md.getStreamData(qpdf_dl_all);
            if (buf->getSize()) xmp = xmp_new(reinterpret_cast<char*>(buf->getBuffer()), buf->getSize());
        }
    } catch (std::exception&) {
    }
    return handle_add(new Xmp(xmp ? xmp : xmp_new_empty()));
}

EXPORT void XmpCloseInterface(void* h) { handle_close(h); }

EXPORT int XmpDoesPropertyExistW(void* h, W uri, W name)
{
    return prop(h, uri, name, [](Xmp& x, S ns, S n) { return look(x, ns, n); });
}

EXPORT int XmpDeletePropertyW(void* h, W uri, W name)
{
    return prop(h, uri, name, [](Xmp& x, S ns, S n) {
        int r = look(x, ns, n);
        return r <= 0 ? (r ? r : STC_XMP_PROPERTY_NOT_EXIST) : del(x, ns, n) ? 0 : toolkit();
    });
}

// The property's option bits (as the result too) and its value ("" for an array or struct).
EXPORT int XmpGetPropertyW(void* h, W uri, W name, W* value, int64_t* opts)
{
    *value = nullptr;
    *opts = 0;
    return prop(h, uri, name, [&](Xmp& x, S ns, S n) {
        std::string v;
        uint32_t o = 0;
        int r = look(x, ns, n, &v, &o);
        if (r <= 0) return r ? r : STC_XMP_PROPERTY_NOT_EXIST;
        *value = keep(x.out1, v);
        *opts = o;
        return int(o);
    });
}

// Sets the property with the kXMP_Prop option bits; array or struct bits make a new one (an array
// holding value when it isn't "").
EXPORT int XmpSetPropertyW(void* h, W uri, W name, W value, int64_t opts)
{
    return prop(h, uri, name, [&](Xmp& x, S ns, S n) {
        uint32_t o = uint32_t(opts);
        std::string v = utf8(value);
        return o & XMP_PROP_COMPOSITE_MASK ? create(x, ns, n, v, o) : set_simple(x, ns, n, v, o);
    });
}

EXPORT int XmpDoesSimplePropertyExistW(void* h, W uri, W name)
{
    return prop(h, uri, name, [](Xmp& x, S ns, S n) { return has(x, ns, n, 0); });
}

EXPORT int XmpGetSimplePropertyW(void* h, W uri, W name, W* value)
{
    *value = nullptr;
    return prop(h, uri, name, [&](Xmp& x, S ns, S n) {
        int r = need(x, ns, n, 0, STC_XMP_PROPERTY_NOT_EXIST, STC_XMP_NOT_SIMPLE_PROPERTY);
        std::string v;
        if (r > 0) r = look(x, ns, n, &v);
        if (r < 0) return r;
        *value = keep(x.out1, v);
        return 0;
    });
}

EXPORT int XmpSetSimplePropertyW(void* h, W uri, W name, W value)
{
    return prop(h, uri, name, [&](Xmp& x, S ns, S n) { return set_simple(x, ns, n, utf8(value), 0); });
}

EXPORT int XmpDeleteSimplePropertyW(void* h, W uri, W name)
{
    return prop(h, uri, name, [](Xmp& x, S ns, S n) {
        int r = need(x, ns, n, 0, STC_XMP_PROPERTY_NOT_EXIST, STC_XMP_NOT_SIMPLE_PROPERTY);
        return r < 0 ? r : del(x, ns, n) ? 0 : toolkit();
    });
}

EXPORT int XmpDoesArrayPropertyExistW(void* h, W uri, W name)
{
    return prop(h, uri, name, [](Xmp& x, S ns, S n) { return has(x, ns, n, XMP_PROP_VALUE_IS_ARRAY); });
}

EXPORT int XmpDoesArrayItemExistW(void* h, W uri, W name, int index)
{
    return prop(h, uri, name, [&](Xmp& x, S ns, S n) {
        int c = count(x, ns, n, 0);
        return c < 0 ? c : int(index >= 1 && index <= c);
    });
}

EXPORT int XmpCountArrayItemsW(void* h, W uri, W name)
{
    return prop(h, uri, name, [](Xmp& x, S ns, S n) { return count(x, ns, n, STC_XMP_PROPERTY_NOT_EXIST); });
}

EXPORT int XmpGetArrayItemW(void* h, W uri, W name, int index, W* value)
{
    *value = nullptr;
    return prop(h, uri, name, [&](Xmp& x, S ns, S n) {
        std::string v;
        int r = get_item(x, ns, n, index, v, STC_XMP_PROPERTY_NOT_EXIST);
        if (r == 0) *value = keep(x.out1, v);
        return r;
    });
}

EXPORT int XmpSetArrayItemW(void* h, W uri, W name, int index, W value)
{
    return prop(h, uri, name, [&](Xmp& x, S ns, S n) {
        return set_item(x, ns, n, index, utf8(value), STC_XMP_PROPERTY_NOT_EXIST);
    });
}

EXPORT int XmpInsertArrayItemW(void* h, W uri, W name, int index, W value)
{
    return prop(h, uri, name, [&](Xmp& x, S ns, S n) {
        return insert_item(x, ns, n, index, utf8(value), STC_XMP_PROPERTY_NOT_EXIST);
    });
}

EXPORT int XmpAppendArrayItemW(void* h, W uri, W name, W value)
{
    return prop(h, uri, name, [&](Xmp& x, S ns, S n) {
        return insert_item(x, ns, n, -1, utf8(value), STC_XMP_PROPERTY_NOT_EXIST);
    });
}

EXPORT int XmpDeleteArrayItemW(void* h, W uri, W name, int index)
{
    return prop(h, uri, name, [&](Xmp& x, S ns, S n) {
        return delete_item(x, ns, n, index, STC_XMP_PROPERTY_NOT_EXIST);
    });
}

// The item option bits (GetLocalizedText), the language chosen and its value; 0 for the W call.
EXPORT int XmpGetLocalizedTextW(void* h, W uri, W name, W generic,
                                W specific, W* actual, W* value, int64_t* opts)
{
    *actual = *value = nullptr;
    *opts = 0;
    return prop(h, uri, name, [&](Xmp& x, S ns, S n) {
        std::string l, v;
        uint32_t bits = 0;
        int r = get_lang(x, ns, n, generic, specific, l, v, bits, STC_XMP_PROPERTY_NOT_EXIST);
        if (r < 0) return r;
        *actual = keep(x.out1, l);
        *value = keep(x.out2, v);
        *opts = bits;
        return 0;
    });
}

EXPORT int XmpGetArrayAltLangTextW(void* h, W uri, W name, W generic,
                                   W specific, W* actual, W* value)
{
    int64_t opts;
    return XmpGetLocalizedTextW(h, uri, name, generic, specific, actual, value, &opts);
}

EXPORT int XmpSetLocalizedTextW(void* h, W uri, W name, W generic,
                                W specific, W value)
{
    return prop(h, uri, name, [&](Xmp& x, S ns, S n) {
        return set_lang(x, ns, n, generic, specific, value);
    });
}

EXPORT int XmpSetArrayAltLangTextW(void* h, W uri, W name, W generic,
                                   W specific, W value)
{
    return XmpSetLocalizedTextW(h, uri, name, generic, specific, value);
}

EXPORT int XmpDeleteArrayAltLangTextW(void* h, W uri, W name, W generic,
                                      W specific)
{
    return prop(h, uri, name, [&](Xmp& x, S ns, S n) {
        return delete_lang(x, ns, n, generic, specific, STC_XMP_PROPERTY_NOT_EXIST);
    });
}

// Create...: a new property in place of any old one.
EXPORT int XmpCreatePropertyW(void* h, W uri, W name, W value, int64_t opts)
{
    return prop(h, uri, name, [&](Xmp& x, S ns, S n) {
        return create(x, ns, n, utf8(value), uint32_t(opts));
    });
}

EXPORT int XmpCreateSimpleW(void* h, W uri, W name)
{
    return XmpCreatePropertyW(h, uri, name, u"", 0);
}

EXPORT int XmpCreateUnorderedArrayW(void* h, W uri, W name)
{
    return XmpCreatePropertyW(h, uri, name, u"", XMP_PROP_VALUE_IS_ARRAY);
}

EXPORT int XmpCreateOrderedArrayW(void* h, W uri, W name)
{
    return XmpCreatePropertyW(h, uri, name, u"", XMP_PROP_ARRAY_IS_ORDERED);
}

EXPORT int XmpCreateAlternateArrayW(void* h, W uri, W name)
{
    return XmpCreatePropertyW(h, uri, name, u"", XMP_PROP_ARRAY_IS_ALT);
}

EXPORT int XmpCreateStructureW(void* h, W uri, W name)
{
    return XmpCreatePropertyW(h, uri, name, u"", XMP_PROP_VALUE_IS_STRUCT);
}

// Adds an empty field, creating the struct when it is missing; an existing field is kept.
EXPORT int XmpCreateStructureFieldW(void* h, W uri, W name, W fieldUri,
                                    W fieldName)
{
    return prop(h, uri, name, [&](Xmp& x, S ns, S n) {
        std::string path;
        int r = struct_field(x, ns, n, fieldUri, fieldName, path, 0);
        if (r >= 0) r = look(x, ns, path);
        if (r != 0) return r < 0 ? r : 0;
        return xmp_set_property(x.xmp, ns.c_str(), path.c_str(), "", 0) ? 0 : toolkit();
    });
}

EXPORT int XmpDoesStructurePropertyExistW(void* h, W uri, W name)
{
    return prop(h, uri, name, [](Xmp& x, S ns, S n) { return has(x, ns, n, XMP_PROP_VALUE_IS_STRUCT); });
}

EXPORT int XmpDoesStructureFieldExistW(void* h, W uri, W name, W fieldUri,
                                       W fieldName)
{
    return prop(h, uri, name, [&](Xmp& x, S ns, S n) {
        std::string path;
        int r = struct_field(x, ns, n, fieldUri, fieldName, path, 0);
        return r <= 0 ? r : look(x, ns, path);
    });
}

EXPORT int XmpGetStructureFieldW(void* h, W uri, W name, W fieldUri,
                                 W fieldName, W* value)
{
    *value = nullptr;
    return prop(h, uri, name, [&](Xmp& x, S ns, S n) {
        std::string path, v;
        int r = struct_field(x, ns, n, fieldUri, fieldName, path, STC_XMP_PROPERTY_NOT_EXIST);
        if (r > 0) r = look(x, ns, path, &v);
        if (r <= 0) return r ? r : STC_XMP_FEILD_NOT_EXITS;
        *value = keep(x.out1, v);
        return 0;
    });
}

// Sets the field, creating the struct when it is missing.
EXPORT int XmpSetStructureFieldW(void* h, W uri, W name, W fieldUri,
                                 W fieldName, W value)
{
    return prop(h, uri, name, [&](Xmp& x, S ns, S n) {
        std::string path;
        int r = struct_field(x, ns, n, fieldUri, fieldName, path, 0);
        if (r < 0) return r;
        return xmp_set_property(x.xmp, ns.c_str(), path.c_str(), utf8(value).c_str(), 0) ? 0 : toolkit();
    });
}

EXPORT int XmpDeleteStructurePropertyW(void* h, W uri, W name)
{
    return prop(h, uri, name, [](Xmp& x, S ns, S n) {
        int r = need(x, ns, n, XMP_PROP_VALUE_IS_STRUCT, STC_XMP_PROPERTY_NOT_EXIST,
                     STC_XMP_NOT_STRUCT_PROPERTY);
        return r < 0 ? r : del(x, ns, n) ? 0 : toolkit();
    });
}

EXPORT int XmpDeleteStructureFieldW(void* h, W uri, W name, W fieldUri,
                                    W fieldName)
{
    return prop(h, uri, name, [&](Xmp& x, S ns, S n) {
        std::string path;
        int r = struct_field(x, ns, n, fieldUri, fieldName, path, STC_XMP_PROPERTY_NOT_EXIST);
        if (r > 0) r = look(x, ns, path);
        if (r <= 0) return r ? r : STC_XMP_FEILD_NOT_EXITS;
        return del(x, ns, path) ? 0 : toolkit();
    });
}

EXPORT int XmpCountStructureFieldsW(void* h, W uri, W name)
{
    return prop(h, uri, name, [](Xmp& x, S ns, S n) {
        int r = need(x, ns, n, XMP_PROP_VALUE_IS_STRUCT, STC_XMP_PROPERTY_NOT_EXIST,
                     STC_XMP_NOT_STRUCT_PROPERTY);
        return r < 0 ? r : children(x, ns, n);
    });
}

// 0 and the prefix registered (the suggested one, or another when that is taken), without its colon.
EXPORT int XmpRegisterNamespaceW(void* h, W uri, W suggested, W* registered)
{
    *registered = nullptr;
    return run(h, [&](Xmp& x) {
        std::string ns = utf8(uri), s = utf8(suggested);
        if (ns.empty() || s.empty()) return int(MLP_INVALID_ARG_VALUE);
        Str p;
        xmp_register_namespace(ns.c_str(), s.c_str(), p.p);
        std::string prefix = p.str();
        if (prefix.empty()) return toolkit();
        if (prefix.back() == ':') prefix.pop_back();
        *registered = keep(x.out1, prefix);
        return 0;
    });
}

// The serialized XMP packet: on the console, into a file, or as UTF-16.
EXPORT int XmpDumpObjectToConsole(void* h)
{
    return run(h, [](Xmp& x) {
        std::string packet;
        if (!serialize(x, packet)) return toolkit();
        fwrite(packet.data(), 1, packet.size(), stdout);
        fflush(stdout);
        return 0;
    });
}

EXPORT int XmpDumpObjectToFileW(void* h, W fileName)
{
    return run(h, [&](Xmp& x) {
        std::string packet, path = utf8(fileName);
        if (path.empty()) return int(MLP_INVALID_ARG_VALUE);
        if (!serialize(x, packet)) return toolkit();
        FILE* f = fopen(path.c_str(), "wb");
        if (!f) return int(MLP_FILE_COULDNT_CREATE);
        bool ok = fwrite(packet.data(), 1, packet.size(), f) == packet.size();
        return fclose(f) == 0 && ok ? 0 : int(MLP_FILE_COULDNT_CREATE);
    });
}

EXPORT int XmpDumpObjectToCharW(void* h, W* data)
{
    *data = nullptr;
    return run(h, [&](Xmp& x) {
        std::string packet;
        if (!serialize(x, packet)) return toolkit();
        *data = keep(x.out1, packet);
        return 0;
    });
}

// The last failed call's code as a 32-bit word (the negative code's bits, so (int) gives it back)
// and its message; 0 when no call has failed.
EXPORT int64_t XmpGetLastErrorA(void* h, const char** message)
{
    *message = nullptr;
    Xmp* x = handle_as<Xmp>(h);
    if (!x) return MLP_FILE_NOT_OPENED;
    if (!x->last) return 0;
    *message = x->message.c_str();
    return int64_t(uint32_t(x->last));
}

EXPORT int XmpUpdateDocument(void* h)
{
    return run(h, [](Xmp& x) { return update(x); });
}

EXPORT int XmpDocumentToFileA(void* h, const char* fileName)
{
    return run(h, [&](Xmp& x) {
        int r = update(x);
        return r < 0 ? r : save_document(fileName ? fileName : "");
    });
}
