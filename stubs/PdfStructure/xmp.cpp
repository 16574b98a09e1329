// Stand-in for the native engine PdfStructure.dll (the commercial engine can't be had here):
// the XMP module, the open document's Root /Metadata packet edited with libexempi.
#include "engine.h"

#include <exempi/xmp.h>
#include <cstdio>
#include <ctime>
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
    STC_XMP_INVALID_DATE = -2147483535,
    STC_XMP_NO_TITLE = -2147482347,
    STC_XMP_NO_CREATOR = -2147482346,
    STC_XMP_NO_DESCRIPTION = -2147482345,
    STC_XMP_NO_SUBJECT = -2147482344,
    STC_XMP_NO_KEYWORDS = -2147482343,
};

const std::string DC = "http://purl.org/dc/elements/1.1/", PDF = "http://ns.adobe.com/pdf/1.3/",
                  RIGHTS = "http://ns.adobe.com/xap/1.0/rights/";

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
    case STC_XMP_INVALID_DATE: return "The text is not a date";
    case STC_XMP_NO_TITLE: return "The document has no title";
    case STC_XMP_NO_CREATOR: return "The document has no creator";
    case STC_XMP_NO_DESCRIPTION: return "The document has no description";
    case STC_XMP_NO_SUBJECT: return "The document has no subject";
    case STC_XMP_NO_KEYWORDS: return "The document has no keywords";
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

// Runs f(x, ns, name) for a property call: MLP_INVALID_ARG_VALUE for an empty name,
// STC_XMP_INVALID_NS_URI for an unregistered namespace.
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
int look(Xmp& x, S ns, S path, std::string* value = nullptr, uint32_t* opts = nullptr)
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

bool del(Xmp& x, S ns, S path) { return xmp_delete_property(x.xmp, ns.c_str(), path.c_str()); }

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

int set_item(Xmp& x, S ns, S name, int index, S value, int missing)
{
    int n = count(x, ns, name, missing);
    if (n < 0) return n;
    if (int e = bad_index(index, n)) return e;
    return xmp_set_array_item(x.xmp, ns.c_str(), name.c_str(), index, value.c_str(), 0) ? 0 : toolkit();
}

// Inserts before index (n + 1 or kXMP_ArrayLastItem, -1, append). A missing array is created with
// the array form when one is given, else answers missing.
int insert_item(Xmp& x, S ns, S name, int index, S value, int missing, uint32_t form = 0)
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
int get_lang(Xmp& x, S ns, S name, W generic, W specific, std::string& lang, std::string& value,
             uint32_t& bits, int missing)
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
int set_lang(Xmp& x, S ns, S name, W generic, W specific, W value)
{
    std::string g = utf8(generic), s = language(specific), v = utf8(value);
    bool ok = xmp_set_localized_text(x.xmp, ns.c_str(), name.c_str(), g.c_str(), s.c_str(), v.c_str(), 0);
    return ok ? 0 : toolkit();
}

int delete_lang(Xmp& x, S ns, S name, W generic, W specific, int missing)
{
    int r = need(x, ns, name, XMP_PROP_ARRAY_IS_ALTTEXT, missing, STC_XMP_ARRAY_NOT_ALTERNATE);
    if (r < 0) return r;
    std::string g = utf8(generic), s = language(specific);
    return xmp_delete_localized_text(x.xmp, ns.c_str(), name.c_str(), g.c_str(), s.c_str()) ? 0 : toolkit();
}

// The path of a struct's field: MLP_INVALID_ARG_VALUE for an empty name, STC_XMP_INVALID_NS_URI
// for an unknown namespace.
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
int struct_field(Xmp& x, S ns, S name, W uri, W fieldName, std::string& path, int missing)
{
    if (int e = field(name, uri, fieldName, path)) return e;
    return need(x, ns, name, XMP_PROP_VALUE_IS_STRUCT, missing, STC_XMP_NOT_STRUCT_PROPERTY);
}

// The instant written in the zone (sign -1 west, +1 east, 0 UTC) in format 1 YYYYMMDD, 2 YYYY-MM-DD,
// 3 YYYYMMDDThhmmss[.fraction]+hhmm or 4 YYYY-MM-DDThh:mm:ss[.fraction]+hh:mm; "" for a bad argument.
std::string format_date(int64_t unix, int nano, int format, int sign, int hour, int minute)
{
    if (format < 1 || format > 4 || sign < -1 || sign > 1 || hour < 0 || hour > 23 || minute < 0 ||
        minute > 59 || nano < 0 || nano > 999999999)
        return "";
    if (!sign) hour = minute = 0;
    time_t t = unix + sign * (hour * 3600 + minute * 60);
    tm u;
    if (!gmtime_r(&t, &u)) return "";
    bool ext = format % 2 == 0;
    char buf[64];
    int n = snprintf(buf, sizeof buf, ext ? "%04d-%02d-%02d" : "%04d%02d%02d", u.tm_year + 1900, u.tm_mon + 1,
                     u.tm_mday);
    if (format <= 2) return buf;
    n += snprintf(buf + n, sizeof buf - n, ext ? "T%02d:%02d:%02d" : "T%02d%02d%02d", u.tm_hour, u.tm_min,
                  u.tm_sec);
    if (nano) {
        n += snprintf(buf + n, sizeof buf - n, ".%09d", nano);
        while (buf[n - 1] == '0') buf[--n] = 0;
    }
    if (!sign) return std::string(buf) + "Z";
    snprintf(buf + n, sizeof buf - n, ext ? "%c%02d:%02d" : "%c%02d%02d", sign > 0 ? '+' : '-', hour, minute);
    return buf;
}

// The machine's offset from UTC at the instant: its sign, hours and minutes.
void local_zone(int64_t unix, int& sign, int& hour, int& minute)
{
    time_t t = unix;
    tm l;
    localtime_r(&t, &l);
    long off = l.tm_gmtoff;
    sign = off > 0 ? 1 : off < 0 ? -1 : 0;
    hour = int(labs(off) / 3600);
    minute = int(labs(off) % 3600 / 60);
}

// The instant as local time with the machine's offset, in format 4.
std::string local_date(int64_t unix)
{
    int sign, hour, minute;
    local_zone(unix, sign, hour, minute);
    return format_date(unix, 0, 4, sign, hour, minute);
}

// A date in one of the four formats: its format number, instant, nanoseconds and zone. A text
// without a zone is local time, or UTC when utc is set. False when the text is no such date.
bool parse_date(const std::string& text, bool utc, int& format, int64_t& unix, int& nano, int& sign,
                int& hour, int& minute)
{
    const char* p = text.c_str();
    auto num = [&](int digits) {
        int v = 0;
        for (int i = 0; i < digits; ++i, ++p) {
            if (*p < '0' || *p > '9') return -1;
            v = v * 10 + (*p - '0');
        }
        return v;
    };
    auto sep = [&](char c) { return *p == c ? (++p, true) : false; };
    tm t{};
    t.tm_year = num(4) - 1900;
    bool ext = *p == '-';
    t.tm_mon = (sep('-'), num(2)) - 1;
    t.tm_mday = (ext && !sep('-')) ? -1 : num(2);
    format = ext ? 2 : 1;
    nano = sign = hour = minute = 0;
    bool zone = false;
    if (sep('T')) {
        format += 2;
        t.tm_hour = num(2);
        if (ext && !sep(':')) return false;
        t.tm_min = num(2);
        if (ext && !sep(':')) return false;
        t.tm_sec = num(2);
        if (sep('.')) {
            const char* start = p;
            for (; *p >= '0' && *p <= '9'; ++p)
                if (p - start < 9) nano = nano * 10 + (*p - '0');
            if (p == start) return false;
            for (long i = p - start; i < 9; ++i) nano *= 10;
        }
        if (sep('Z'))
            zone = true;
        else if (*p == '+' || *p == '-') {
            sign = *p++ == '+' ? 1 : -1;
            hour = num(2);
            if (ext && !sep(':')) return false;
            minute = num(2);
            zone = true;
        }
    }
    if (*p || t.tm_year < -1900 || t.tm_mon < 0 || t.tm_mday < 1 || t.tm_hour < 0 || t.tm_min < 0 ||
        t.tm_sec < 0 || t.tm_hour > 23 || t.tm_min > 59 || t.tm_sec > 59 || hour < 0 || hour > 23 ||
        minute < 0 || minute > 59)
        return false;
    tm check = t;
    time_t base = timegm(&check);
    if (check.tm_mon != t.tm_mon || check.tm_mday != t.tm_mday) return false;  // 31 February
    if (zone || utc) {
        unix = int64_t(base) - sign * (hour * 3600 + minute * 60);
    } else {
        t.tm_isdst = -1;
        unix = mktime(&t);
        local_zone(unix, sign, hour, minute);
    }
    return true;
}

// Sets the property to the date text; an empty text means a bad argument.
int set_date(void* h, W uri, W name, const std::string& text)
{
    return prop(h, uri, name, [&](Xmp& x, S ns, S n) {
        return text.empty() ? int(MLP_INVALID_ARG_VALUE) : set_simple(x, ns, n, text, 0);
    });
}

int get_date(void* h, W uri, W name, int64_t* unix, bool utc)
{
    *unix = 0;
    return prop(h, uri, name, [&](Xmp& x, S ns, S n) {
        std::string v;
        int r = look(x, ns, n, &v), format, nano, sign, hour, minute;
        if (r <= 0) return r ? r : STC_XMP_PROPERTY_NOT_EXIST;
        return parse_date(v, utc, format, *unix, nano, sign, hour, minute) ? 0 : STC_XMP_INVALID_DATE;
    });
}

// The date text's length and the text; an empty text means a bad argument.
int date_text(void* h, const std::string& text, W* out)
{
    *out = nullptr;
    return run(h, [&](Xmp& x) {
        if (text.empty()) return int(MLP_INVALID_ARG_VALUE);
        *out = keep(x.out1, text);
        return int(x.out1.size());
    });
}

int parse(void* h, W text, bool utc, int* format, int64_t* unix, int* nano, int* sign, int* hour, int* minute)
{
    *format = *nano = *sign = *hour = *minute = 0;
    *unix = 0;
    return run(h, [&](Xmp&) {
        bool ok = parse_date(utf8(text), utc, *format, *unix, *nano, *sign, *hour, *minute);
        return ok ? 0 : STC_XMP_INVALID_DATE;
    });
}

// The Dublin Core alt-lang properties (title, description, rights).
int alt_set(void* h, const char* name, W generic, W specific, W value, bool replace)
{
    return run(h, [&](Xmp& x) {
        if (replace) del(x, DC, name);
        return set_lang(x, DC, name, generic, specific, value);
    });
}

// A positive result (the item's option bits), the item's language and value.
int alt_get(void* h, const char* name, int missing, W generic, W specific, W* actual, W* value)
{
    *actual = *value = nullptr;
    return run(h, [&](Xmp& x) {
        std::string l, v;
        uint32_t bits = 0;
        int r = get_lang(x, DC, name, generic, specific, l, v, bits, missing);
        if (r < 0) return r;
        *actual = keep(x.out1, l);
        *value = keep(x.out2, v);
        return r;
    });
}

// The item count of the array, 0 when it is missing.
int items(void* h, S ns, const char* name)
{
    return run(h, [&](Xmp& x) { return count(x, ns, name, 0); });
}

// Removes the property: 0, or missing when it isn't there.
int remove(void* h, S ns, const char* name, int missing)
{
    return run(h, [&](Xmp& x) {
        int r = look(x, ns, name);
        return r <= 0 ? (r ? r : missing) : del(x, ns, name) ? 0 : toolkit();
    });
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
    const char* packet;
    int length = MlpGetMetadata(&packet);
    if (length > 0) xmp = xmp_new(packet, length);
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
    return prop(h, uri, name,
                [&](Xmp& x, S ns, S n) { return delete_item(x, ns, n, index, STC_XMP_PROPERTY_NOT_EXIST); });
}

// The item option bits (GetLocalizedText), the language chosen and its value; 0 for the W call.
EXPORT int XmpGetLocalizedTextW(void* h, W uri, W name, W generic, W specific, W* actual, W* value,
                                int64_t* opts)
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

EXPORT int XmpGetArrayAltLangTextW(void* h, W uri, W name, W generic, W specific, W* actual, W* value)
{
    int64_t opts;
    return XmpGetLocalizedTextW(h, uri, name, generic, specific, actual, value, &opts);
}

EXPORT int XmpSetLocalizedTextW(void* h, W uri, W name, W generic, W specific, W value)
{
    return prop(h, uri, name,
                [&](Xmp& x, S ns, S n) { return set_lang(x, ns, n, generic, specific, value); });
}

EXPORT int XmpSetArrayAltLangTextW(void* h, W uri, W name, W generic, W specific, W value)
{
    return XmpSetLocalizedTextW(h, uri, name, generic, specific, value);
}

EXPORT int XmpDeleteArrayAltLangTextW(void* h, W uri, W name, W generic, W specific)
{
    return prop(h, uri, name, [&](Xmp& x, S ns, S n) {
        return delete_lang(x, ns, n, generic, specific, STC_XMP_PROPERTY_NOT_EXIST);
    });
}

// Create...: a new property in place of any old one.
EXPORT int XmpCreatePropertyW(void* h, W uri, W name, W value, int64_t opts)
{
    return prop(h, uri, name,
                [&](Xmp& x, S ns, S n) { return create(x, ns, n, utf8(value), uint32_t(opts)); });
}

EXPORT int XmpCreateSimpleW(void* h, W uri, W name) { return XmpCreatePropertyW(h, uri, name, u"", 0); }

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
EXPORT int XmpCreateStructureFieldW(void* h, W uri, W name, W fieldUri, W fieldName)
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

EXPORT int XmpDoesStructureFieldExistW(void* h, W uri, W name, W fieldUri, W fieldName)
{
    return prop(h, uri, name, [&](Xmp& x, S ns, S n) {
        std::string path;
        int r = struct_field(x, ns, n, fieldUri, fieldName, path, 0);
        return r <= 0 ? r : look(x, ns, path);
    });
}

EXPORT int XmpGetStructureFieldW(void* h, W uri, W name, W fieldUri, W fieldName, W* value)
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
EXPORT int XmpSetStructureFieldW(void* h, W uri, W name, W fieldUri, W fieldName, W value)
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
        int r = need(x, ns, n, XMP_PROP_VALUE_IS_STRUCT, STC_XMP_PROPERTY_NOT_EXIST, STC_XMP_NOT_STRUCT_PROPERTY);
        return r < 0 ? r : del(x, ns, n) ? 0 : toolkit();
    });
}

EXPORT int XmpDeleteStructureFieldW(void* h, W uri, W name, W fieldUri, W fieldName)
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
        int r = need(x, ns, n, XMP_PROP_VALUE_IS_STRUCT, STC_XMP_PROPERTY_NOT_EXIST, STC_XMP_NOT_STRUCT_PROPERTY);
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

// Dates: Unix times, seconds since 1970-01-01T00:00:00Z.
EXPORT int XmpSetSimpleLocalDateW(void* h, W uri, W name, int64_t unix)
{
    return set_date(h, uri, name, local_date(unix));
}

EXPORT int XmpSetSimpleUtcDateW(void* h, W uri, W name, int64_t unix)
{
    return set_date(h, uri, name, format_date(unix, 0, 4, 0, 0, 0));
}

EXPORT int XmpSetSimpleCurrentDateW(void* h, W uri, W name)
{
    return set_date(h, uri, name, local_date(time(nullptr)));
}

EXPORT int XmpSetSimpleDateFmtW(void* h, W uri, W name, int64_t unix, int nano, int format, int sign,
                                int hour, int minute)
{
    return set_date(h, uri, name, format_date(unix, nano, format, sign, hour, minute));
}

EXPORT int XmpGetSimpleLocalDateW(void* h, W uri, W name, int64_t* unix)
{
    return get_date(h, uri, name, unix, false);
}

EXPORT int XmpGetSimpleUtcDateW(void* h, W uri, W name, int64_t* unix)
{
    return get_date(h, uri, name, unix, true);
}

EXPORT int XmpConvertCurrentDateToStrW(void* h, W* text)
{
    return date_text(h, local_date(time(nullptr)), text);
}

EXPORT int XmpConvertLocalDateToStrW(void* h, int64_t unix, W* text)
{
    return date_text(h, local_date(unix), text);
}

EXPORT int XmpConvertFmtDateToStrW(void* h, int64_t unix, int nano, int format, int sign, int hour,
                                   int minute, W* text)
{
    return date_text(h, format_date(unix, nano, format, sign, hour, minute), text);
}

EXPORT int XmpConvertStrDateToFmtW(void* h, W text, int* format, int64_t* unix, int* nano, int* sign,
                                   int* hour, int* minute)
{
    return parse(h, text, false, format, unix, nano, sign, hour, minute);
}

EXPORT int XmpConvertStrDateToLocalW(void* h, W text, int64_t* unix)
{
    int format, nano, sign, hour, minute;
    return parse(h, text, false, &format, unix, &nano, &sign, &hour, &minute);
}

EXPORT int XmpConvertStrDateToUtcW(void* h, W text, int64_t* unix)
{
    int format, nano, sign, hour, minute;
    return parse(h, text, true, &format, unix, &nano, &sign, &hour, &minute);
}

// Dublin Core: dc:title, dc:description and dc:rights are alt-lang arrays; Set sets one
// language's item (x-default when none is given), Replace removes the other items first.
EXPORT int XmpSetTitleW(void* h, W generic, W specific, W value)
{
    return alt_set(h, "title", generic, specific, value, false);
}

EXPORT int XmpReplaceTitleW(void* h, W generic, W specific, W value)
{
    return alt_set(h, "title", generic, specific, value, true);
}

EXPORT int XmpGetTitleW(void* h, W generic, W specific, W* actual, W* value)
{
    return alt_get(h, "title", STC_XMP_NO_TITLE, generic, specific, actual, value);
}

EXPORT int XmpCountTitles(void* h) { return items(h, DC, "title"); }

EXPORT int XmpDeleteTitleItemW(void* h, W generic, W specific)
{
    return run(h, [&](Xmp& x) { return delete_lang(x, DC, "title", generic, specific, STC_XMP_NO_TITLE); });
}

EXPORT int XmpDeleteTitle(void* h) { return remove(h, DC, "title", STC_XMP_NO_TITLE); }

EXPORT int XmpSetDescriptionW(void* h, W generic, W specific, W value)
{
    return alt_set(h, "description", generic, specific, value, false);
}

EXPORT int XmpReplaceDescriptionW(void* h, W generic, W specific, W value)
{
    return alt_set(h, "description", generic, specific, value, true);
}

EXPORT int XmpGetDescriptionItemW(void* h, W generic, W specific, W* actual, W* value)
{
    return alt_get(h, "description", STC_XMP_NO_DESCRIPTION, generic, specific, actual, value);
}

EXPORT int XmpCountDescription(void* h) { return items(h, DC, "description"); }

EXPORT int XmpDeleteDescriptionItemW(void* h, W generic, W specific)
{
    return run(h, [&](Xmp& x) {
        return delete_lang(x, DC, "description", generic, specific, STC_XMP_NO_DESCRIPTION);
    });
}

EXPORT int XmpDeleteDescription(void* h) { return remove(h, DC, "description", STC_XMP_NO_DESCRIPTION); }

EXPORT int XmpSetRightsW(void* h, W generic, W specific, W value)
{
    return alt_set(h, "rights", generic, specific, value, false);
}

EXPORT int XmpReplaceRightsW(void* h, W generic, W specific, W value)
{
    return alt_set(h, "rights", generic, specific, value, true);
}

// dc:creator, an ordered array: Set appends, Replace leaves the one item; 1-based indexes.
EXPORT int XmpSetCreatorW(void* h, W value)
{
    return run(h, [&](Xmp& x) {
        return insert_item(x, DC, "creator", -1, utf8(value), STC_XMP_NO_CREATOR, XMP_PROP_ARRAY_IS_ORDERED);
    });
}

EXPORT int XmpReplaceCreatorW(void* h, W value)
{
    return run(h, [&](Xmp& x) {
        del(x, DC, "creator");
        return insert_item(x, DC, "creator", -1, utf8(value), STC_XMP_NO_CREATOR, XMP_PROP_ARRAY_IS_ORDERED);
    });
}

EXPORT int XmpSetCreatorIndexW(void* h, int index, W value)
{
    return run(h, [&](Xmp& x) { return set_item(x, DC, "creator", index, utf8(value), STC_XMP_NO_CREATOR); });
}

EXPORT int XmpInsertCreatorW(void* h, int index, W value)
{
    return run(h, [&](Xmp& x) {
        return insert_item(x, DC, "creator", index, utf8(value), STC_XMP_NO_CREATOR,
                           XMP_PROP_ARRAY_IS_ORDERED);
    });
}

// The item count and every item joined by "; ".
EXPORT int XmpGetCreatorW(void* h, W* value)
{
    *value = nullptr;
    return run(h, [&](Xmp& x) {
        int n = count(x, DC, "creator", STC_XMP_NO_CREATOR);
        if (n <= 0) return n ? n : STC_XMP_ARRAY_HAS_NO_ITEM;
        std::string all, v;
        for (int i = 1; i <= n; ++i) {
            if (int r = look(x, DC, item("creator", i), &v); r < 0) return r;
            all += (i > 1 ? "; " : "") + v;
        }
        *value = keep(x.out1, all);
        return n;
    });
}

// The index and that item.
EXPORT int XmpGetCreatorIndexW(void* h, int index, W* value)
{
    *value = nullptr;
    return run(h, [&](Xmp& x) {
        std::string v;
        int r = get_item(x, DC, "creator", index, v, STC_XMP_NO_CREATOR);
        if (r < 0) return r;
        *value = keep(x.out1, v);
        return index;
    });
}

EXPORT int XmpCountCreatorItems(void* h) { return items(h, DC, "creator"); }

EXPORT int XmpDeleteCreatorItem(void* h, int index)
{
    return run(h, [&](Xmp& x) { return delete_item(x, DC, "creator", index, STC_XMP_NO_CREATOR); });
}

EXPORT int XmpDeleteCreator(void* h) { return remove(h, DC, "creator", STC_XMP_NO_CREATOR); }

// pdf:Keywords, a simple text: Replace overwrites, Set appends after "; ".
EXPORT int XmpReplaceKeywordsW(void* h, W value)
{
    return run(h, [&](Xmp& x) { return set_simple(x, PDF, "Keywords", utf8(value), 0); });
}

EXPORT int XmpSetKeywordsW(void* h, W value)
{
    return run(h, [&](Xmp& x) {
        std::string old;
        if (int r = look(x, PDF, "Keywords", &old); r < 0) return r;
        return set_simple(x, PDF, "Keywords", old.empty() ? utf8(value) : old + "; " + utf8(value), 0);
    });
}

// 1 and the keywords.
EXPORT int XmpGetKeywordsW(void* h, W* value)
{
    *value = nullptr;
    return run(h, [&](Xmp& x) {
        std::string v;
        int r = need(x, PDF, "Keywords", 0, STC_XMP_NO_KEYWORDS, STC_XMP_NOT_SIMPLE_PROPERTY);
        if (r > 0) r = look(x, PDF, "Keywords", &v);
        if (r < 0) return r;
        *value = keep(x.out1, v);
        return 1;
    });
}

// Removes pdf:Keywords and dc:subject (the library's DeleteSubject calls it too).
EXPORT int XmpDeleteKeywords(void* h)
{
    return run(h, [](Xmp& x) {
        int keywords = look(x, PDF, "Keywords"), subject = look(x, DC, "subject");
        if (keywords < 0 || subject < 0) return keywords < 0 ? keywords : subject;
        if (!keywords && !subject) return int(STC_XMP_NO_KEYWORDS);
        del(x, PDF, "Keywords");
        del(x, DC, "subject");
        return 0;
    });
}

// dc:subject, an unordered array: Set appends; 1-based indexes.
EXPORT int XmpSetSubjectW(void* h, W value)
{
    return run(h, [&](Xmp& x) {
        return insert_item(x, DC, "subject", -1, utf8(value), STC_XMP_NO_SUBJECT, XMP_PROP_VALUE_IS_ARRAY);
    });
}

EXPORT int XmpSetSubjectIndexW(void* h, int index, W value)
{
    return run(h, [&](Xmp& x) { return set_item(x, DC, "subject", index, utf8(value), STC_XMP_NO_SUBJECT); });
}

EXPORT int XmpInsertSubjectW(void* h, int index, W value)
{
    return run(h, [&](Xmp& x) {
        return insert_item(x, DC, "subject", index, utf8(value), STC_XMP_NO_SUBJECT, XMP_PROP_VALUE_IS_ARRAY);
    });
}

// The index and that item.
EXPORT int XmpGetSubjectIndexW(void* h, int index, W* value)
{
    *value = nullptr;
    return run(h, [&](Xmp& x) {
        std::string v;
        int r = get_item(x, DC, "subject", index, v, STC_XMP_NO_SUBJECT);
        if (r < 0) return r;
        *value = keep(x.out1, v);
        return index;
    });
}

EXPORT int XmpDeleteSubjectIndex(void* h, int index)
{
    return run(h, [&](Xmp& x) { return delete_item(x, DC, "subject", index, STC_XMP_NO_SUBJECT); });
}

EXPORT int XmpCountSubjectItems(void* h) { return items(h, DC, "subject"); }

// xmpRights:WebStatement (a text) and xmpRights:Marked (True or False; Omit removes it).
EXPORT int XmpReplaceRightsWebStatementW(void* h, W value)
{
    return run(h, [&](Xmp& x) { return set_simple(x, RIGHTS, "WebStatement", utf8(value), 0); });
}

EXPORT int XmpReplaceRightsMarked(void* h, int flag)
{
    return run(h, [&](Xmp& x) { return set_simple(x, RIGHTS, "Marked", flag ? "True" : "False", 0); });
}

EXPORT int XmpOmitRightsMarked(void* h)
{
    return run(h, [](Xmp& x) {
        del(x, RIGHTS, "Marked");
        return 0;
    });
}
