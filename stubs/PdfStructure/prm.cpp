// Stand-in for the native engine PdfStructure.dll (the commercial engine can't be had here):
// the primitive module (Prm*): structure dumps, the last cross-reference section, object handles,
// streams and saving, on libqpdf.
#include "engine.h"

#include <qpdf/BufferInputSource.hh>
#include <qpdf/FileInputSource.hh>
#include <qpdf/QPDFTokenizer.hh>
#include <algorithm>
#include <climits>
#include <cstdio>
#include <map>
#include <set>
#include <type_traits>
#include <vector>

namespace {
using Tk = QPDFTokenizer;

// PrmDocumentXref_s: 16 bytes a record.
struct Xref {
    int ofs, num, gen;
    char type, pad[3];
};
static_assert(sizeof(Xref) == 16, "PrmDocumentXref_s");

// PrmObjectHandle_s: type (a PrmObjectType value), ptr (the item's id), num.
struct OH {
    int type = 0;
    uint64_t ptr = 0;
    int num = 0;
};

// An object handed out. ref: an indirect reference met inside a dictionary or array (type 10).
// source: where its dictionaries were parsed (0 the file, n the object stream n, -1 unknown).
struct Item {
    QPDFObjectHandle oh;
    bool ref;
    int source;
};

// The last cross-reference section: the one at startxref.
struct Section {
    bool table = false, stream = false;
    int num = 0, gen = 0;
    std::vector<std::pair<int, int>> subs;   // first object and count of each subsection
    std::vector<Xref> entries;
};

struct Prm : Handle {
    std::vector<Item> items;   // ids are index + 1, stable for the handle's life
    std::string text;          // the last text or bytes handed out
    std::vector<Xref> xref;    // the last records handed out
    std::map<QPDFObjGen, QPDFXRefEntry> table;
    bool table_read = false;
    std::map<int, std::shared_ptr<InputSource>> inputs;

    std::map<QPDFObjGen, QPDFXRefEntry>& xrefs()
    {
        if (!table_read) table = engine.pdf->getXRefTable(), table_read = true;
        return table;
    }
    // 0 when object og was read from the file itself, its object stream's number, -1 when new.
    int source_of(QPDFObjGen og)
    {
        auto it = xrefs().find(og);
        if (it == table.end()) return -1;
        return it->second.getType() == 2 ? it->second.getObjStreamNumber() : 0;
    }
    std::shared_ptr<InputSource> input(int source)
    {
        if (source < 0) return nullptr;
        auto& in = inputs[source];
        if (!in && source == 0) in = std::make_shared<FileInputSource>(engine.path.c_str());
        if (!in) {
            auto buf = engine.pdf->getObject(source, 0).getStreamData(qpdf_dl_generalized);
            in = std::make_shared<BufferInputSource>(
                "", std::string(reinterpret_cast<char*>(buf->getBuffer()), buf->getSize()));
        }
        return in;
    }
    OH add(QPDFObjectHandle o, bool ref, int source)
    {
        static const int types[] = {0, 0, 1, 2, 3, 4, 6, 7, 8, 9, 9};   // by qpdf_object_type_e
        items.push_back({o, ref, source});
        int t = o.getTypeCode();
        return {ref ? 10 : t >= 0 && t <= ot_stream ? types[t] : 0, items.size(), o.getObjectID()};
    }
    // An object met inside another: a reference when indirect.
    OH child(QPDFObjectHandle o, int source) { return add(o, o.isIndirect(), source); }
    // An object handed out by itself.
    OH top(QPDFObjectHandle o)
    {
        if (!o.isInitialized()) return {};
        return add(o, false, o.isIndirect() ? source_of(o.getObjGen()) : 0);
    }
};

QPDFObjectHandle dict_of(QPDFObjectHandle o) { return o.isStream() ? o.getDict() : o; }

// The dictionary's keys in the file's order; keys added since then follow, sorted.
std::vector<std::string> keys(Prm& p, QPDFObjectHandle d, int source)
{
    std::set<std::string> all = d.getKeys();
    std::vector<std::string> out;
    auto in = p.input(source);
    qpdf_offset_t at = d.getParsedOffset();
    if (in && at >= 0) {
        in->seek(at, SEEK_SET);
        Tk t;
        auto next = [&] { return t.readToken(in, "", true); };
        if (next().getType() == Tk::tt_dict_open) {
            auto tok = next();
            while (tok.getType() == Tk::tt_name) {
                if (all.erase(tok.getValue())) out.push_back(tok.getValue());
                tok = next();   // the value
                if (tok.getType() == Tk::tt_dict_open || tok.getType() == Tk::tt_array_open) {
                    for (int depth = 1; depth > 0;) {
                        auto ty = next().getType();
                        if (ty == Tk::tt_eof || ty == Tk::tt_bad) return out;
                        depth += (ty == Tk::tt_dict_open || ty == Tk::tt_array_open) -
                                 (ty == Tk::tt_dict_close || ty == Tk::tt_array_close);
                    }
                } else if (tok.getType() == Tk::tt_integer) {
                    tok = next();   // a key, or the generation of "n g R"
                    if (tok.getType() != Tk::tt_integer) continue;
                    next();
                }
                tok = next();
            }
        }
    }
    out.insert(out.end(), all.begin(), all.end());
    return out;
}

std::string decoded(QPDFObjectHandle o)
{
    std::shared_ptr<Buffer> b;
    try {
        b = o.getStreamData(qpdf_dl_all);
    } catch (std::exception&) {
        b = o.getRawStreamData();   // a filter qpdf can't undo: the data as stored
    }
    return std::string(reinterpret_cast<char*>(b->getBuffer()), b->getSize());
}

std::string ref_text(QPDFObjectHandle o)
{
    return std::to_string(o.getObjectID()) + " " + std::to_string(o.getGeneration()) + " R";
}

// Writes o: top is the object itself, else an indirect o is a reference, written in place by
// resolve (one level deep). pretty: each entry and item on its own indented line.
void write(Prm& p, std::string& out, QPDFObjectHandle o, int source, bool pretty, bool resolve,
           int depth, bool top)
{
    if (!top && o.isIndirect()) {
        if (!resolve) out += ref_text(o);
        else write(p, out, o, p.source_of(o.getObjGen()), pretty, false, depth, true);
        return;
    }
    std::string pad = pretty ? "\n" + std::string(2 * depth + 2, ' ') : " ";
    std::string end = pretty ? "\n" + std::string(2 * depth, ' ') : " ";
    o = dict_of(o);
    if (o.isDictionary()) {
        auto ks = keys(p, o, source);
        out += "<<";
        for (auto& k : ks) {
            out += pad + QPDFObjectHandle::newName(k).unparse() + " ";
            write(p, out, o.getKey(k), source, pretty, resolve, depth + 1, false);
        }
        out += (ks.empty() ? " " : end) + ">>";
    } else if (o.isArray()) {
        out += "[";
        for (auto& item : o.getArrayAsVector()) {
            out += pad;
            write(p, out, item, source, pretty, resolve, depth + 1, false);
        }
        out += (o.getArrayNItems() ? end : " ") + "]";
    } else {
        out += o.unparse();
    }
}

// The text of an item: a reference as "n g R", or with resolve the object it points to; stream
// adds a stream's decoded data.
std::string item_text(Prm& p, Item it, bool resolve, bool stream, bool pretty)
{
    if (it.ref && resolve) it = {it.oh, false, p.source_of(it.oh.getObjGen())}, resolve = false;
    std::string out;
    write(p, out, it.oh, it.source, pretty, resolve, 0, !it.ref);
    if (stream && !it.ref && it.oh.isStream()) out += "\nstream\n" + decoded(it.oh) + "\nendstream";
    return out;
}

std::string hex(const std::string& s)
{
    static const char digits[] = "0123456789ABCDEF";
    std::string out;
    for (unsigned char c : s) out += digits[c >> 4], out += digits[c & 15];
    return out;
}

// Object n with the generation the file gives it; uninitialized when there is none.
QPDFObjectHandle numbered(Prm& p, unsigned n)
{
    if (n == 0 || n > INT_MAX) return {};
    auto& t = p.xrefs();
    auto it = t.lower_bound(QPDFObjGen(int(n), 0));
    bool listed = it != t.end() && it->first.getObj() == int(n);
    QPDFObjectHandle o = engine.pdf->getObject(int(n), listed ? it->first.getGen() : 0);
    return listed || !o.isNull() ? o : QPDFObjectHandle();
}

QPDFObjectHandle info()
{
    QPDFObjectHandle t = engine.pdf->getTrailer();
    return t.hasKey("/Info") ? t.getKey("/Info") : QPDFObjectHandle();
}

QPDFObjectHandle page_tree()
{
    QPDFObjectHandle r = engine.pdf->getRoot();
    return r.hasKey("/Pages") ? r.getKey("/Pages") : QPDFObjectHandle();
}

// The file's startxref value, -1 when it has none.
long long startxref(InputSource& in)
{
    in.seek(0, SEEK_END);
    qpdf_offset_t end = in.tell(), from = std::max<qpdf_offset_t>(0, end - 1024);
    std::string tail(size_t(end - from), '\0');
    in.seek(from, SEEK_SET);
    in.read(tail.data(), tail.size());
    size_t at = tail.rfind("startxref");
    return at == std::string::npos ? -1 : strtoll(tail.c_str() + at + 9, nullptr, 10);
}

// Reads the section at startxref: a classic table, or an xref stream's rows (/W, /Index).
Section section(Prm& p)
{
    Section s;
    auto in = p.input(0);
    long long at = startxref(*in);
    if (at < 0) return s;
    in->seek(at, SEEK_SET);
    Tk t;
    auto next = [&] { return t.readToken(in, "", true); };
    auto num = [](const Tk::Token& tok) { return int(strtoll(tok.getValue().c_str(), nullptr, 10)); };
    auto first = next();
    if (first.getType() == Tk::tt_word && first.getValue() == "xref") {
        s.table = true;
        for (auto tok = next(); tok.getType() == Tk::tt_integer; tok = next()) {
            int start = num(tok), count = num(next());
            s.subs.push_back({start, count});
            for (int i = 0; i < count; ++i) {
                int ofs = num(next()), gen = num(next());
                s.entries.push_back({ofs, start + i, gen, next().getValue()[0]});
            }
        }
        return s;
    }
    auto second = next(), third = next();
    if (first.getType() != Tk::tt_integer || second.getType() != Tk::tt_integer ||
        third.getValue() != "obj")
        return s;
    s.num = num(first), s.gen = num(second);
    QPDFObjectHandle xs = engine.pdf->getObject(s.num, s.gen);
    if (!xs.isStream() || !xs.getDict().getKey("/Type").isNameAndEquals("/XRef")) return s;
    s.stream = true;
    QPDFObjectHandle d = xs.getDict(), w = d.getKey("/W"), index = d.getKey("/Index");
    int width[3];
    for (int i = 0; i < 3; ++i) width[i] = w.getArrayItem(i).getIntValueAsInt();
    for (int i = 0; index.isArray() && i + 1 < index.getArrayNItems(); i += 2)
        s.subs.push_back({index.getArrayItem(i).getIntValueAsInt(),
                          index.getArrayItem(i + 1).getIntValueAsInt()});
    if (!index.isArray()) s.subs.push_back({0, d.getKey("/Size").getIntValueAsInt()});
    std::string rows = decoded(xs);
    size_t pos = 0;
    for (auto [start, count] : s.subs)
        for (int i = 0; i < count && pos + width[0] + width[1] + width[2] <= rows.size(); ++i) {
            long long f[3] = {width[0] ? 0 : 1, 0, 0};   // the type defaults to 1
            for (int k = 0; k < 3; ++k) {
                if (width[k]) f[k] = 0;
                for (int b = 0; b < width[k]; ++b) f[k] = f[k] << 8 | (unsigned char)rows[pos++];
            }
            s.entries.push_back({int(f[1]), start + i, int(f[2]), f[0] == 1 ? 'n' : f[0] == 2 ? 'c' : 'f'});
        }
    return s;
}

std::string xref_text(const Section& s)
{
    std::string out = "xref";
    char line[40];
    size_t e = 0;
    for (auto [start, count] : s.subs) {
        out += "\n" + std::to_string(start) + " " + std::to_string(count);
        for (int i = 0; i < count && e < s.entries.size(); ++i, ++e) {
            const Xref& x = s.entries[e];
            snprintf(line, sizeof line, "\n%010d %05d %c", x.ofs, x.gen, x.type);
            out += line;
        }
    }
    return out;
}

// Runs f(p, text) on the interface and hands the text out: its length, or f's negative code.
template <class F> int dump(void* h, const char** data, F f)
{
    const char* none;
    if (!data) data = &none;
    *data = nullptr;
    Prm* p = handle_as<Prm>(h);
    if (!p || !engine.pdf) return MLP_FILE_NOT_OPENED;
    try {
        p->text.clear();
        int r = f(*p, p->text);
        if (r < 0) return r;
        *data = p->text.c_str();
        return int(p->text.size());
    } catch (std::exception&) {
        return MLP_PDF_PARSE_ERROR;
    }
}

// The same text printed to standard output.
template <class F> int show(void* h, F f)
{
    const char* data;
    int r = dump(h, &data, f);
    if (r > 0) fwrite(data, 1, r, stdout), fputc('\n', stdout), fflush(stdout);
    return r;
}

// A dump of an object handed out by itself (none: MLP_NO_DATA).
auto object_dump(QPDFObjectHandle (*get)(), int pretty)
{
    return [=](Prm& p, std::string& out) {
        QPDFObjectHandle o = get();
        if (!o.isInitialized() || o.isNull()) return int(MLP_NO_DATA);
        write(p, out, o, o.isIndirect() ? p.source_of(o.getObjGen()) : 0, pretty, false, 0, true);
        return 0;
    };
}

auto numbered_dump(unsigned n, int pretty, bool stream, bool ascii)
{
    return [=](Prm& p, std::string& out) {
        QPDFObjectHandle o = numbered(p, n);
        if (!o.isInitialized()) return int(MLP_INVALID_ARG_VALUE);
        std::string sep = pretty ? "\n" : " ";
        out = std::to_string(n) + " " + std::to_string(o.getGeneration()) + " obj" + sep;
        out += item_text(p, {o, false, p.source_of(o.getObjGen())}, false, false, pretty);
        if (stream && o.isStream())
            out += "\nstream\n" + (ascii ? hex(decoded(o)) : decoded(o)) + "\nendstream";
        out += sep + "endobj";
        return 0;
    };
}

auto stream_dump(unsigned n)
{
    return [=](Prm& p, std::string& out) {
        QPDFObjectHandle o = numbered(p, n);
        if (!o.isInitialized()) return int(MLP_INVALID_ARG_VALUE);
        if (!o.isStream()) return int(MLP_NO_DATA);
        out = decoded(o);
        return 0;
    };
}

auto xref_dump()
{
    return [](Prm& p, std::string& out) {
        Section s = section(p);
        if (!s.table && !s.stream) return int(MLP_INVALID_DATA);
        out = xref_text(s);
        return 0;
    };
}

// Runs f(p) on the interface, fail without one or on an error.
template <class R, class F> R with_prm(void* h, R fail, F f)
{
    try {
        Prm* p = handle_as<Prm>(h);
        if (!p || !engine.pdf) {
            if constexpr (std::is_same_v<R, int>) return MLP_FILE_NOT_OPENED;
            return fail;
        }
        return f(*p);
    } catch (std::exception&) {
        return fail;
    }
}

// Runs f(p, item) on the item s names, fail when there is none.
template <class R, class F> R with_item(void* h, OH s, R fail, F f)
{
    return with_prm(h, fail, [&](Prm& p) {
        if (s.ptr == 0 || s.ptr > p.items.size()) return fail;
        return f(p, Item(p.items[s.ptr - 1]));
    });
}

// Runs f(p, item) on the object s names (not a reference), fail otherwise.
template <class R, class F> R with_object(void* h, OH s, R fail, F f)
{
    return with_item(h, s, fail, [&](Prm& p, Item it) { return it.ref ? fail : f(p, it); });
}

// The section's records handed out: their count, or MLP_NO_DATA when it is the other kind.
int records(void* h, const Xref** data, bool stream)
{
    *data = nullptr;
    return with_prm(h, int(MLP_PDF_PARSE_ERROR), [&](Prm& p) {
        Section s = section(p);
        if (s.stream != stream || (!s.stream && !s.table)) return int(MLP_NO_DATA);
        p.xref = s.entries;
        *data = p.xref.data();
        return int(p.xref.size());
    });
}
}

EXPORT void* PrmOpenInterface()
{
    return engine.pdf ? handle_add(new Prm) : nullptr;
}

EXPORT void PrmCloseInterface(void* h)
{
    handle_close(h);
}

EXPORT int PrmDocumentToFileW(void* h, const char16_t* path)
{
    return with_prm(h, int(MLP_FILE_COULDNT_CREATE), [&](Prm&) { return save_document(utf8(path)); });
}

EXPORT int PrmStringXref(void* h, const char** data) { return dump(h, data, xref_dump()); }
EXPORT int PrmShowXref(void* h) { return show(h, xref_dump()); }

EXPORT int PrmStringTrailer(void* h, int pretty, const char** data)
{
    return dump(h, data, object_dump([] { return engine.pdf->getTrailer(); }, pretty));
}
EXPORT int PrmShowTrailer(void* h, int pretty)
{
    return show(h, object_dump([] { return engine.pdf->getTrailer(); }, pretty));
}
EXPORT int PrmStringCatalog(void* h, int pretty, const char** data)
{
    return dump(h, data, object_dump([] { return engine.pdf->getRoot(); }, pretty));
}
EXPORT int PrmShowCatalog(void* h, int pretty)
{
    return show(h, object_dump([] { return engine.pdf->getRoot(); }, pretty));
}
EXPORT int PrmStringDocumentInformation(void* h, int pretty, const char** data)
{
    return dump(h, data, object_dump(info, pretty));
}
EXPORT int PrmShowDocumentInformation(void* h, int pretty) { return show(h, object_dump(info, pretty)); }
EXPORT int PrmStringPageTree(void* h, int pretty, const char** data)
{
    return dump(h, data, object_dump(page_tree, pretty));
}
EXPORT int PrmShowPageTree(void* h, int pretty) { return show(h, object_dump(page_tree, pretty)); }

EXPORT int PrmStringNumberedObject(void* h, unsigned n, int pretty, const char** data)
{
    return dump(h, data, numbered_dump(n, pretty, false, false));
}
EXPORT int PrmShowNumberedObject(void* h, unsigned n, int pretty)
{
    return show(h, numbered_dump(n, pretty, false, false));
}
EXPORT int PrmShowNumberedObjectWithStream(void* h, unsigned n, int pretty, int ascii)
{
    return show(h, numbered_dump(n, pretty, true, ascii == 1));
}
EXPORT int PrmStringStream(void* h, unsigned n, const char** data) { return dump(h, data, stream_dump(n)); }
EXPORT int PrmShowStream(void* h, unsigned n) { return show(h, stream_dump(n)); }

EXPORT int PrmNumberedObjectHasStream(void* h, unsigned n)
{
    return with_prm(h, int(MLP_PDF_PARSE_ERROR), [&](Prm& p) {
        QPDFObjectHandle o = numbered(p, n);
        return o.isInitialized() ? int(o.isStream()) : int(MLP_INVALID_ARG_VALUE);
    });
}

EXPORT int PrmGetXrefOffset(void* h)
{
    return with_prm(h, int(MLP_PDF_PARSE_ERROR), [](Prm& p) {
        long long at = startxref(*p.input(0));
        return at < 0 ? int(MLP_INVALID_DATA) : int(at);
    });
}

EXPORT int PrmIsXrefTable(void* h)
{
    return with_prm(h, int(MLP_PDF_PARSE_ERROR), [](Prm& p) { return int(section(p).table); });
}

EXPORT int PrmIsXrefStream(void* h, int* num, int* gen)
{
    *num = *gen = 0;
    return with_prm(h, int(MLP_PDF_PARSE_ERROR), [&](Prm& p) {
        Section s = section(p);
        if (s.stream) *num = s.num, *gen = s.gen;
        return int(s.stream);
    });
}

EXPORT int PrmXrefTable(void* h, const Xref** data) { return records(h, data, false); }
EXPORT int PrmXrefStream(void* h, const Xref** data) { return records(h, data, true); }

EXPORT OH PrmObjectHandleTrailer(void* h)
{
    return with_prm(h, OH(), [](Prm& p) { return p.top(engine.pdf->getTrailer()); });
}
EXPORT OH PrmObjectHandleCatalog(void* h)
{
    return with_prm(h, OH(), [](Prm& p) { return p.top(engine.pdf->getRoot()); });
}
EXPORT OH PrmObjectHandleDocumentInfomation(void* h)
{
    return with_prm(h, OH(), [](Prm& p) { return p.top(info()); });
}
EXPORT OH PrmObjectHandlePageTree(void* h)
{
    return with_prm(h, OH(), [](Prm& p) { return p.top(page_tree()); });
}
EXPORT OH PrmObjectHandlePage(void* h, int n)
{
    return with_prm(h, OH(), [&](Prm& p) {
        auto& pages = engine.pdf->getAllPages();
        return n >= 1 && size_t(n) <= pages.size() ? p.top(pages[n - 1]) : OH();
    });
}
EXPORT OH PrmObjectHandleNumberedObject(void* h, unsigned n)
{
    return with_prm(h, OH(), [&](Prm& p) { return p.top(numbered(p, n)); });
}

EXPORT int PrmObjectHandleGetStream(void* h, OH s, const char** data)
{
    *data = nullptr;
    return with_object(h, s, int(MLP_INVALID_ARG_VALUE), [&](Prm& p, Item it) {
        if (!it.oh.isStream()) return 0;
        p.text = decoded(it.oh);
        *data = p.text.data();
        return int(p.text.size());
    });
}

EXPORT int PrmObjectHandleSetStream(void* h, OH s, const char* data, unsigned length)
{
    return with_object(h, s, int(MLP_INVALID_ARG_VALUE), [&](Prm&, Item it) {
        if (!it.oh.isStream()) return int(MLP_INVALID_ARG_VALUE);
        it.oh.replaceStreamData(std::string(data ? data : "", data ? length : 0),
                                QPDFObjectHandle::newNull(), QPDFObjectHandle::newNull());
        return 0;
    });
}

// The item count of an array, the entry count of a dictionary, the byte count of a string or
// name (without '/'), else 0; kinds limits which of them count.
static int count(void* h, OH s, int kinds)
{
    return with_object(h, s, int(MLP_INVALID_ARG_VALUE), [&](Prm&, Item it) {
        QPDFObjectHandle o = dict_of(it.oh);
        if (kinds & 1 && o.isArray()) return o.getArrayNItems();
        if (kinds & 2 && o.isDictionary()) return int(o.getKeys().size());
        if (kinds & 4 && o.isString()) return int(o.getStringValue().size());
        if (kinds & 4 && o.isName()) return int(o.getName().size() - 1);
        return 0;
    });
}
EXPORT int PrmObjectHandleLength(void* h, OH s) { return count(h, s, 7); }
EXPORT int PrmObjectHandleArrayLength(void* h, OH s) { return count(h, s, 1); }
EXPORT int PrmObjectHandleDictionaryLength(void* h, OH s) { return count(h, s, 2); }

// Entry idx of the dictionary s (keys in the file's order): its key, or its value.
static OH entry(void* h, OH s, unsigned idx, bool value)
{
    return with_object(h, s, OH(), [&](Prm& p, Item it) {
        QPDFObjectHandle d = dict_of(it.oh);
        if (!d.isDictionary()) return OH();
        auto ks = keys(p, d, it.source);
        if (idx >= ks.size()) return OH();
        return value ? p.child(d.getKey(ks[idx]), it.source)
                     : p.add(QPDFObjectHandle::newName(ks[idx]), false, 0);
    });
}
EXPORT OH PrmObjectHandleDictionaryKey(void* h, OH s, unsigned idx) { return entry(h, s, idx, false); }
EXPORT OH PrmObjectHandleDictionaryValue(void* h, OH s, unsigned idx) { return entry(h, s, idx, true); }

static OH by_key(void* h, OH s, const std::string& key)
{
    return with_object(h, s, OH(), [&](Prm& p, Item it) {
        QPDFObjectHandle d = dict_of(it.oh);
        return d.isDictionary() && d.hasKey(key) ? p.child(d.getKey(key), it.source) : OH();
    });
}
EXPORT OH PrmObjectHandleDictionaryByString(void* h, OH s, const char* key)
{
    return by_key(h, s, "/" + std::string(key ? key : ""));
}
EXPORT OH PrmObjectHandleDictionaryByObject(void* h, OH s, OH key)
{
    std::string name = with_object(h, key, std::string(), [](Prm&, Item it) {
        return it.oh.isName() ? it.oh.getName() : std::string();
    });
    return name.empty() ? OH() : by_key(h, s, name);
}

EXPORT OH PrmObjectHandleArrayValue(void* h, OH s, unsigned idx)
{
    return with_object(h, s, OH(), [&](Prm& p, Item it) {
        return it.oh.isArray() && idx < unsigned(it.oh.getArrayNItems())
                   ? p.child(it.oh.getArrayItem(int(idx)), it.source) : OH();
    });
}

EXPORT int PrmObjectHandleReferenceToNumber(void* h, OH s)
{
    return with_item(h, s, int(MLP_INVALID_ARG_VALUE), [](Prm&, Item it) {
        return it.ref ? it.oh.getObjectID() : int(MLP_INVALID_ARG_VALUE);
    });
}
EXPORT int PrmObjectHandleReferenceToGeneration(void* h, OH s)
{
    return with_item(h, s, int(MLP_INVALID_ARG_VALUE), [](Prm&, Item it) {
        return it.ref ? it.oh.getGeneration() : int(MLP_INVALID_ARG_VALUE);
    });
}
EXPORT OH PrmObjectHandleReferenceToObject(void* h, OH s)
{
    return with_item(h, s, OH(), [](Prm& p, Item it) { return it.ref ? p.top(it.oh) : OH(); });
}

EXPORT int PrmObjectHandleToBool(void* h, OH s)
{
    return with_object(h, s, 0, [](Prm&, Item it) { return it.oh.isBool() ? int(it.oh.getBoolValue()) : 0; });
}
EXPORT int PrmObjectHandleToInt(void* h, OH s)
{
    return with_object(h, s, 0, [](Prm&, Item it) {
        return it.oh.isInteger() ? it.oh.getIntValueAsInt() : 0;
    });
}
EXPORT float PrmObjectHandleToReal(void* h, OH s)
{
    return with_object(h, s, 0.0f, [](Prm&, Item it) {
        return it.oh.isNumber() ? float(it.oh.getNumericValue()) : 0.0f;
    });
}
EXPORT const char* PrmObjectHandleToStr(void* h, OH s)
{
    return with_object(h, s, (const char*)nullptr, [](Prm& p, Item it) {
        if (!it.oh.isString()) return (const char*)nullptr;
        p.text = it.oh.getUTF8Value();
        return p.text.c_str();
    });
}
EXPORT const char* PrmObjectHandleToName(void* h, OH s)
{
    return with_object(h, s, (const char*)nullptr, [](Prm& p, Item it) {
        if (!it.oh.isName()) return (const char*)nullptr;
        p.text = it.oh.getName().substr(1);
        return p.text.c_str();
    });
}

static auto handle_dump(OH s, int resolve, int stream, int pretty)
{
    return [=](Prm& p, std::string& out) {
        if (s.ptr == 0 || s.ptr > p.items.size()) return int(MLP_INVALID_ARG_VALUE);
        out = item_text(p, p.items[s.ptr - 1], resolve == 1, stream == 1, pretty == 1);
        return 0;
    };
}
EXPORT int PrmStringObjectHandle(void* h, OH s, int resolve, int stream, int pretty, const char** data)
{
    return dump(h, data, handle_dump(s, resolve, stream, pretty));
}
EXPORT int PrmShowObjectHandle(void* h, OH s, int resolve, int stream, int pretty)
{
    return show(h, handle_dump(s, resolve, stream, pretty));
}
