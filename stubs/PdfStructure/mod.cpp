// Stand-in for the native engine PdfStructure.dll (the commercial engine can't be had here):
// the drawing module (ModInterface), on libqpdf. Painting collects PDF content per page in the
// handle; closing with flag 1 wraps each page's own content in q ... Q (a stream holding q before
// it, Q at the start of the added one) and adds the new content after it, itself in q ... Q.
#include "engine.h"

#include <qpdf/QPDFPageDocumentHelper.hh>
#include <cstdio>
#include <fstream>
#include <iterator>
#include <map>
#include <set>

namespace {
struct ImageMatrix { float a, b, c, d, e, f; };

// A registered font, image or graphics state: its /Resources category and object.
struct Resource {
    std::string category;
    QPDFObjectHandle object;
    int width = 0, height = 0;  // images only
};

// What has been painted on one page, and the state its operators set last.
struct Page {
    std::string ops;
    bool in_text = false;
    std::map<std::string, std::string> state;  // "fill" -> "0 g", ...
    std::set<std::string> used;                // resource names
};

struct ModHandle : Handle {
    std::string fill = "0 g", stroke = "0 G", dash = "[] 0 d";
    float text_width = 1, path_width = 1, font_size = 12, leading = 0, spacing = 0;
    int text_mode = 0, path_mode = 0;
    std::string font, image, gstate;  // current resource names
    ImageMatrix matrix{1, 0, 0, 1, 0, 0};
    std::map<std::string, Resource> resources;
    std::map<std::string, std::string> gstates;  // "CA ca" -> name
    std::map<int, Page> pages;
    std::string out;  // the last name handed out
};

std::string num(double v)
{
    char b[40];
    snprintf(b, sizeof b, "%.4f", v);
    std::string s = b;
    s.erase(s.find_last_not_of('0') + 1);
    if (s.back() == '.') s.pop_back();
    return s == "-0" ? "0" : s;
}

std::string color(const float* v, int n, bool stroke)
{
    static const char* ops[] = {"", "g", "", "rg", "k"};
    std::string s;
    for (int i = 0; i < n; ++i) s += num(v[i]) + " ";
    std::string op = ops[n];
    if (stroke) for (char& c : op) c = char(toupper(c));
    return s + op;
}

// The first name prefix1, prefix2, ... that neither the handle nor any page's resources use.
std::string free_name(ModHandle& m, const char* category, const char* prefix)
{
    auto pages = QPDFPageDocumentHelper(*engine.pdf).getAllPages();
    for (int i = 1;; ++i) {
        std::string name = prefix + std::to_string(i);
        bool used = m.resources.count(name) > 0;
        for (size_t k = 0; k < pages.size() && !used; ++k) {
            auto r = pages[k].getAttribute("/Resources", false);
            auto c = r.isDictionary() ? r.getKey(category) : r;
            used = c.isDictionary() && c.hasKey("/" + name);
        }
        if (!used) return name;
    }
}

// Runs f on the handle, answering bad for an unknown handle and err for any exception.
template <class R, class F> R with(void* h, R bad, R err, F f)
{
    try {
        ModHandle* m = handle_as<ModHandle>(h);
        return m && engine.pdf ? f(*m) : bad;
    } catch (std::exception&) {
        return err;
    }
}
template <class F> int with(void* h, F f) { return with(h, int(MLP_FILE_NOT_OPENED), int(MLP_PDF_PARSE_ERROR), f); }

// The page n (1-based), or null when n is out of range.
Page* page(ModHandle& m, int n)
{
    if (n < 1 || n > int(engine.pdf->getAllPages().size())) return nullptr;
    return &m.pages[n];
}

// Appends op under key unless it is what the page's state already holds.
void set(Page& p, const std::string& key, const std::string& op)
{
    if (op.empty() || p.state[key] == op) return;
    p.state[key] = op;
    p.ops += op + "\n";
}

void end_text(Page& p)
{
    if (p.in_text) p.ops += "ET\n";
    p.in_text = false;
}

void use_gstate(ModHandle& m, Page& p)
{
    if (m.gstate.empty()) return;
    set(p, "gs", "/" + m.gstate + " gs");
    p.used.insert(m.gstate);
}

// Starts a path painting on page n: ends its text, sets the path state. Null for a bad page.
Page* begin_path(ModHandle& m, int n)
{
    Page* p = page(m, n);
    if (!p) return nullptr;
    end_text(*p);
    set(*p, "fill", m.fill);
    set(*p, "stroke", m.stroke);
    set(*p, "w", num(m.path_width) + " w");
    set(*p, "d", m.dash);
    use_gstate(m, *p);
    return p;
}

const char* paint_op(ModHandle& m) { return m.path_mode == 0 ? "f" : m.path_mode == 1 ? "S" : "B"; }

// Unicode to WinAnsiEncoding; '?' for characters it lacks.
unsigned char win_ansi(char16_t c)
{
    static const char16_t high[32] = {
        0x20AC, 0, 0x201A, 0x0192, 0x201E, 0x2026, 0x2020, 0x2021, 0x02C6, 0x2030, 0x0160, 0x2039,
        0x0152, 0, 0x017D, 0, 0, 0x2018, 0x2019, 0x201C, 0x201D, 0x2022, 0x2013, 0x2014,
        0x02DC, 0x2122, 0x0161, 0x203A, 0x0153, 0, 0x017E, 0x0178};
    if ((c >= 0x20 && c < 0x7F) || (c >= 0xA0 && c <= 0xFF)) return (unsigned char)c;
    for (int i = 0; i < 32; ++i)
        if (high[i] && high[i] == c) return (unsigned char)(0x80 + i);
    return '?';
}

int paint_image(void* h, int n, float x, float y, float scale_w, float scale_h, bool natural)
{
    return with(h, [&](ModHandle& m) {
        if (m.image.empty()) return int(MLP_NO_DATA);
        Resource& r = m.resources[m.image];
        float w = natural ? r.width * scale_w : scale_w, hi = natural ? r.height * scale_h : scale_h;
        Page* p = page(m, n);
        if (!p) return int(MLP_INVALID_PAGE_NUMBER);
        end_text(*p);
        use_gstate(m, *p);
        const ImageMatrix& t = m.matrix;
        p->ops += "q " + num(t.a * w) + " " + num(t.b * w) + " " + num(t.c * hi) + " " +
                  num(t.d * hi) + " " + num(x + t.e) + " " + num(y + t.f) + " cm /" + m.image +
                  " Do Q\n";
        p->used.insert(m.image);
        return int(MLP_NO_ERROR);
    });
}

int set_color(void* h, bool stroke, const float* v, int n)
{
    return with(h, [&](ModHandle& m) {
        if (n != 1 && n != 3 && n != 4) return int(MLP_INVALID_ARG_VALUE);
        (stroke ? m.stroke : m.fill) = color(v, n, stroke);
        return int(MLP_NO_ERROR);
    });
}

int set_float(void* h, float ModHandle::*field, float v, bool non_negative)
{
    return with(h, [&](ModHandle& m) {
        if (non_negative && v < 0) return int(MLP_INVALID_ARG_VALUE);
        m.*field = v;
        return int(MLP_NO_ERROR);
    });
}

float get_float(void* h, float ModHandle::*field)
{
    return with(h, float(MLP_FILE_NOT_OPENED), float(MLP_FILE_NOT_OPENED), [&](ModHandle& m) { return m.*field; });
}

// Makes name current in *current when it is a registered resource of that category.
int set_current(void* h, const char* name, const char* category, std::string ModHandle::*current, int err)
{
    return with(h, [&](ModHandle& m) {
        auto it = m.resources.find(name ? name : "");
        if (it == m.resources.end() || it->second.category != category) return err;
        m.*current = it->first;
        return int(MLP_NO_ERROR);
    });
}

const char* get_current(void* h, std::string ModHandle::*current)
{
    return with(h, (const char*)nullptr, (const char*)nullptr, [&](ModHandle& m) {
        m.out = m.*current;
        return m.out.empty() ? nullptr : m.out.c_str();
    });
}
}

EXPORT void* ModOpenInterface()
{
    try {
        return engine.pdf ? handle_add(new ModHandle) : nullptr;
    } catch (std::exception&) {
        return nullptr;
    }
}

// flag 1: each page's collected content becomes a new content stream on that page, after its own
// content, which is wrapped in q ... Q so that the drawing starts from the page's initial graphics
// state; the resources it uses are added to the page's /Resources. flag 0: it is dropped.
EXPORT int ModCloseInterface(void* h, int flag)
{
    int rc = with(h, [&](ModHandle& m) {
        if (!flag) return int(MLP_NO_ERROR);
        auto all = QPDFPageDocumentHelper(*engine.pdf).getAllPages();
        for (auto& [n, p] : m.pages) {
            if (p.ops.empty()) continue;
            end_text(p);
            QPDFPageObjectHelper page = all.at(n - 1);
            page.addPageContents(QPDFObjectHandle::newStream(engine.pdf.get(), "q\n"), true);
            page.addPageContents(QPDFObjectHandle::newStream(engine.pdf.get(), "Q\nq\n" + p.ops + "Q\n"), false);
            auto res = page.getAttribute("/Resources", true);
            if (!res.isDictionary()) {
                res = QPDFObjectHandle::newDictionary();
                page.getObjectHandle().replaceKey("/Resources", res);
            }
            for (auto& name : p.used) {
                Resource& r = m.resources[name];
                auto sub = res.getKey(r.category);
                sub = sub.isDictionary() ? sub.shallowCopy() : QPDFObjectHandle::newDictionary();
                sub.replaceKey("/" + name, r.object);
                res.replaceKey(r.category, sub);
            }
        }
        return int(MLP_NO_ERROR);
    });
    handle_close(h);
    return rc;
}

// A Type1 font dictionary whose /BaseFont is the requested name; a given path must open.
EXPORT int ModRegisterFontA(void* h, const char* requested, const char* path, const char** name)
{
    *name = nullptr;
    return with(h, [&](ModHandle& m) {
        if (!requested || !*requested) return int(MLP_INVALID_ARG_VALUE);
        if (path && *path && !std::ifstream(path)) return int(MLP_FONT_FILE_NOT_OPENED);
        auto font = QPDFObjectHandle::parse("<< /Type /Font /Subtype /Type1 >>");
        font.replaceKey("/BaseFont", QPDFObjectHandle::newName(std::string("/") + requested));
        std::string base = requested;
        if (base != "Symbol" && base != "ZapfDingbats")
            font.replaceKey("/Encoding", QPDFObjectHandle::newName("/WinAnsiEncoding"));
        m.font = free_name(m, "/Font", "F");
        m.resources[m.font] = {"/Font", engine.pdf->makeIndirectObject(font)};
        m.out = m.font;
        *name = m.out.c_str();
        return int(MLP_NO_ERROR);
    });
}

EXPORT int ModSetFontNameA(void* h, const char* fn)
{
    return set_current(h, fn, "/Font", &ModHandle::font, MLP_FONT_NOT_FOUND);
}

EXPORT const char* ModGetFontName(void* h) { return get_current(h, &ModHandle::font); }

// A JPEG file as an image XObject, its size and components read from the SOF marker.
EXPORT int ModRegisterImageA(void* h, const char* path, const char** name)
{
    *name = nullptr;
    return with(h, [&](ModHandle& m) {
        std::ifstream f(path ? path : "", std::ios::binary);
        if (!f) return int(MLP_FILE_NOT_EXISTS);
        std::string data((std::istreambuf_iterator<char>(f)), std::istreambuf_iterator<char>());
        auto byte = [&](size_t i) { return i < data.size() ? (unsigned char)data[i] : 0; };
        if (byte(0) != 0xFF || byte(1) != 0xD8) return int(MLP_INVALID_DATA);
        int width = 0, height = 0, components = 0;
        for (size_t i = 2; i + 9 < data.size() && byte(i) == 0xFF;) {
            int marker = byte(i + 1);
            if (marker == 0xFF) { ++i; continue; }
            if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC) {
                height = byte(i + 5) << 8 | byte(i + 6);
                width = byte(i + 7) << 8 | byte(i + 8);
                components = byte(i + 9);
                break;
            }
            i += 2 + (byte(i + 2) << 8 | byte(i + 3));
        }
        static const char* spaces[] = {"", "/DeviceGray", "", "/DeviceRGB", "/DeviceCMYK"};
        if (width <= 0 || height <= 0 || components < 1 || components > 4 || !*spaces[components])
            return int(MLP_INVALID_DATA);
        auto image = QPDFObjectHandle::newStream(engine.pdf.get());
        image.replaceStreamData(data, QPDFObjectHandle::newName("/DCTDecode"), QPDFObjectHandle::newNull());
        auto dict = image.getDict();
        dict.replaceKey("/Type", QPDFObjectHandle::newName("/XObject"));
        dict.replaceKey("/Subtype", QPDFObjectHandle::newName("/Image"));
        dict.replaceKey("/Width", QPDFObjectHandle::newInteger(width));
        dict.replaceKey("/Height", QPDFObjectHandle::newInteger(height));
        dict.replaceKey("/ColorSpace", QPDFObjectHandle::newName(spaces[components]));
        dict.replaceKey("/BitsPerComponent", QPDFObjectHandle::newInteger(8));
        m.image = free_name(m, "/XObject", "Im");
        m.resources[m.image] = {"/XObject", image, width, height};
        m.out = m.image;
        *name = m.out.c_str();
        return int(MLP_NO_ERROR);
    });
}

EXPORT int ModSetImageNameA(void* h, const char* n)
{
    return set_current(h, n, "/XObject", &ModHandle::image, MLP_NO_DATA);
}

EXPORT const char* ModGetImageName(void* h) { return get_current(h, &ModHandle::image); }

EXPORT int ModSetImageMatrix(void* h, ImageMatrix mtx)
{
    return with(h, [&](ModHandle& m) { m.matrix = mtx; return int(MLP_NO_ERROR); });
}

EXPORT int ModSetFillColorArray(void* h, const float* v, unsigned char c) { return set_color(h, false, v, v ? c : 0); }
EXPORT int ModSetFillColorGray(void* h, float g) { return set_color(h, false, &g, 1); }
EXPORT int ModSetFillColorRGB(void* h, float r, float g, float b)
{
    float v[] = {r, g, b};
    return set_color(h, false, v, 3);
}
EXPORT int ModSetFillColorCMYK(void* h, float c, float m, float y, float k)
{
    float v[] = {c, m, y, k};
    return set_color(h, false, v, 4);
}
EXPORT int ModSetStrokeColorArray(void* h, const float* v, unsigned char c) { return set_color(h, true, v, v ? c : 0); }
EXPORT int ModSetStrokeColorGray(void* h, float g) { return set_color(h, true, &g, 1); }
EXPORT int ModSetStrokeColorRGB(void* h, float r, float g, float b)
{
    float v[] = {r, g, b};
    return set_color(h, true, v, 3);
}
EXPORT int ModSetStrokeColorCMYK(void* h, float c, float m, float y, float k)
{
    float v[] = {c, m, y, k};
    return set_color(h, true, v, 4);
}

// Text: 0..7 (Tr); path: 0 fill, 1 stroke, 2 fill and stroke.
EXPORT int ModSetTextRenderingMode(void* h, int r)
{
    return with(h, [&](ModHandle& m) {
        if (r < 0 || r > 7) return int(MLP_INVALID_ARG_VALUE);
        m.text_mode = r;
        return int(MLP_NO_ERROR);
    });
}
EXPORT int ModSetPathRenderingMode(void* h, int r)
{
    return with(h, [&](ModHandle& m) {
        if (r < 0 || r > 2) return int(MLP_INVALID_ARG_VALUE);
        m.path_mode = r;
        return int(MLP_NO_ERROR);
    });
}
EXPORT int ModGetTextRenderingMode(void* h) { return with(h, [](ModHandle& m) { return m.text_mode; }); }
EXPORT int ModGetPathRenderingMode(void* h) { return with(h, [](ModHandle& m) { return m.path_mode; }); }

EXPORT int ModSetTextLineWidth(void* h, float v) { return set_float(h, &ModHandle::text_width, v, true); }
EXPORT int ModSetPathLineWidth(void* h, float v) { return set_float(h, &ModHandle::path_width, v, true); }
EXPORT float ModGetTextLineWidth(void* h) { return get_float(h, &ModHandle::text_width); }
EXPORT float ModGetPathLineWidth(void* h) { return get_float(h, &ModHandle::path_width); }
EXPORT int ModSetFontSize(void* h, float v) { return set_float(h, &ModHandle::font_size, v, false); }
EXPORT float ModGetFontSize(void* h) { return get_float(h, &ModHandle::font_size); }
EXPORT int ModSetTextLeading(void* h, float v) { return set_float(h, &ModHandle::leading, v, false); }
EXPORT float ModGetTextLeading(void* h) { return get_float(h, &ModHandle::leading); }
EXPORT int ModSetCharSpacing(void* h, float v) { return set_float(h, &ModHandle::spacing, v, false); }
EXPORT float ModGetCharSpacing(void* h) { return get_float(h, &ModHandle::spacing); }

EXPORT int ModSetPathDash(void* h, const float* a, int len, float phase)
{
    return with(h, [&](ModHandle& m) {
        if (len < 0 || (len > 0 && !a)) return int(MLP_INVALID_ARG_VALUE);
        std::string d = "[";
        for (int i = 0; i < len; ++i) d += (i ? " " : "") + num(a[i]);
        m.dash = d + "] " + num(phase) + " d";
        return int(MLP_NO_ERROR);
    });
}

EXPORT int ModClearPathDash(void* h)
{
    return with(h, [&](ModHandle& m) { m.dash = "[] 0 d"; return int(MLP_NO_ERROR); });
}

// Stroking (CA) and non-stroking (ca) alpha, as an ExtGState.
EXPORT int ModSetTransparent(void* h, float CA, float ca)
{
    return with(h, [&](ModHandle& m) {
        if (CA < 0 || CA > 1 || ca < 0 || ca > 1) return int(MLP_INVALID_ARG_VALUE);
        std::string& name = m.gstates[num(CA) + " " + num(ca)];
        if (name.empty()) {
            auto gs = QPDFObjectHandle::parse("<< /Type /ExtGState /CA " + num(CA) + " /ca " + num(ca) + " >>");
            name = free_name(m, "/ExtGState", "GS");
            m.resources[name] = {"/ExtGState", engine.pdf->makeIndirectObject(gs)};
        }
        m.gstate = name;
        return int(MLP_NO_ERROR);
    });
}

// The text at x, y in the current font and text state; it stays in the page's open text object.
EXPORT int ModPaintTextCS(void* h, int n, float x, float y, const char16_t* t)
{
    return with(h, [&](ModHandle& m) {
        Page* p = page(m, n);
        if (!p) return int(MLP_INVALID_PAGE_NUMBER);
        if (m.font.empty()) return int(MLP_FONT_NOT_FOUND);
        if (!p->in_text) p->ops += "BT\n";
        p->in_text = true;
        set(*p, "Tf", "/" + m.font + " " + num(m.font_size) + " Tf");
        set(*p, "Tc", num(m.spacing) + " Tc");
        set(*p, "TL", num(m.leading) + " TL");
        set(*p, "Tr", std::to_string(m.text_mode) + " Tr");
        set(*p, "fill", m.fill);
        set(*p, "stroke", m.stroke);
        set(*p, "w", num(m.text_width) + " w");
        use_gstate(m, *p);
        p->used.insert(m.font);
        p->ops += "1 0 0 1 " + num(x) + " " + num(y) + " Tm\n(";
        for (const char16_t* c = t ? t : u""; *c; ++c) {
            if (*c == '\n') { p->ops += ") Tj T* ("; continue; }
            if (*c >= 0xD800 && *c < 0xDC00 && c[1] >= 0xDC00 && c[1] < 0xE000) ++c;
            unsigned char b = win_ansi(*c);
            char oct[8];
            snprintf(oct, sizeof oct, "\\%03o", b);
            if (b == '(' || b == ')' || b == '\\') p->ops += '\\';
            p->ops += b < 0x80 ? std::string(1, char(b)) : oct;
        }
        p->ops += ") Tj\n";
        return int(MLP_NO_ERROR);
    });
}

EXPORT int ModEndText(void* h, int n)
{
    return with(h, [&](ModHandle& m) {
        Page* p = page(m, n);
        if (!p) return int(MLP_INVALID_PAGE_NUMBER);
        end_text(*p);
        return int(MLP_NO_ERROR);
    });
}

// The current image through the image matrix: at its natural size (a pixel a point), at a given
// size, or at its natural size times a scale.
EXPORT int ModPaintImage(void* h, int n, float x, float y) { return paint_image(h, n, x, y, 1, 1, true); }
EXPORT int ModPaintImageSize(void* h, int n, float x, float y, float wi, float he)
{
    return paint_image(h, n, x, y, wi, he, false);
}
EXPORT int ModPaintImageScale(void* h, int n, float x, float y, float s) { return paint_image(h, n, x, y, s, s, true); }

EXPORT int ModPaintRectangle(void* h, int n, float x, float y, float wi, float he)
{
    return with(h, [&](ModHandle& m) {
        Page* p = begin_path(m, n);
        if (!p) return int(MLP_INVALID_PAGE_NUMBER);
        p->ops += num(x) + " " + num(y) + " " + num(wi) + " " + num(he) + " re " + paint_op(m) + "\n";
        return int(MLP_NO_ERROR);
    });
}

EXPORT int ModPaintLine(void* h, int n, float xf, float yf, float xt, float yt)
{
    return with(h, [&](ModHandle& m) {
        Page* p = begin_path(m, n);
        if (!p) return int(MLP_INVALID_PAGE_NUMBER);
        p->ops += num(xf) + " " + num(yf) + " m " + num(xt) + " " + num(yt) + " l S\n";
        return int(MLP_NO_ERROR);
    });
}

// Four Bezier curves round the centre, from (xc + w/2, yc) counter-clockwise.
EXPORT int ModPaintEllipse(void* h, int n, float xc, float yc, float wi, float he)
{
    return with(h, [&](ModHandle& m) {
        Page* p = begin_path(m, n);
        if (!p) return int(MLP_INVALID_PAGE_NUMBER);
        const double k = 0.5522847498, rx = wi / 2.0, ry = he / 2.0;
        auto pt = [](double x, double y) { return num(x) + " " + num(y) + " "; };
        p->ops += pt(xc + rx, yc) + "m\n" +
                  pt(xc + rx, yc + k * ry) + pt(xc + k * rx, yc + ry) + pt(xc, yc + ry) + "c\n" +
                  pt(xc - k * rx, yc + ry) + pt(xc - rx, yc + k * ry) + pt(xc - rx, yc) + "c\n" +
                  pt(xc - rx, yc - k * ry) + pt(xc - k * rx, yc - ry) + pt(xc, yc - ry) + "c\n" +
                  pt(xc + k * rx, yc - ry) + pt(xc + rx, yc - k * ry) + pt(xc + rx, yc) + "c h " +
                  paint_op(m) + "\n";
        return int(MLP_NO_ERROR);
    });
}
