/* gdi32.c - GDI part of the Win32 stand-in (libwin32.so).
 *
 * A plain stand-in for the Win32 DLLs (user32, gdi32, comctl32, kernel32, advapi32, uxtheme, imm32,
 * winspool.drv, version), not Windows; it renders nothing. Device contexts, stock objects, fonts,
 * brushes and palettes are small handles that keep their attributes; text is measured from the
 * selected font's height (each character tmAveCharWidth wide); drawing is not done.
 */
#include "win32.h"
#include <string.h>
#include <strings.h>

enum { OBJ_FREE, OBJ_DC, OBJ_FONT, OBJ_BRUSH, OBJ_PEN, OBJ_PAL };

typedef struct {
	int kind, stock;
	union {
		LOGFONT lf;
		LOGBRUSH lb;
		struct { uint32_t style, width, color; } lp;
		int entries;
		struct { uint32_t hwnd, font, brush, pen, textcolor, bkcolor; int32_t bkmode, rop2; POINT pos; } dc;
	} u;
} GObj;

#define GDI_BASE 0x00A00000u
#define GDI_MAX 8192
static GObj objs[GDI_MAX];
static uint32_t stock[20];

static uint32_t obj_new(int kind)
{
	for (int i = 1; i < GDI_MAX; i++)
		if (objs[i].kind == OBJ_FREE) { memset(&objs[i], 0, sizeof objs[i]); objs[i].kind = kind; return GDI_BASE + i; }
	return 0;
}

static GObj *obj_get(uint32_t h, int kind)
{
	if (h <= GDI_BASE || h >= GDI_BASE + GDI_MAX) return NULL;
	GObj *o = &objs[h - GDI_BASE];
	return o->kind != OBJ_FREE && (kind == 0 || o->kind == kind) ? o : NULL;
}

void default_logfont(LOGFONT *lf, int32_t height, const char *face)
{
	memset(lf, 0, sizeof *lf);
	lf->lfHeight = height;
	lf->lfWeight = 400;
	strncpy(lf->lfFaceName, face, sizeof lf->lfFaceName - 1);
}

static void stock_init(void)
{
	static const uint32_t brush_colors[] = { 0xFFFFFF, 0xC0C0C0, 0x808080, 0x404040, 0x000000 };
	if (stock[0]) return;
	for (int i = 0; i <= 5; i++) {
		uint32_t h = obj_new(OBJ_BRUSH);
		objs[h - GDI_BASE].stock = 1;
		objs[h - GDI_BASE].u.lb.lbStyle = i == 5 ? 1 : 0;   /* NULL_BRUSH is BS_NULL */
		objs[h - GDI_BASE].u.lb.lbColor = i < 5 ? brush_colors[i] : 0;
		stock[i] = h;
	}
	for (int i = 6; i <= 8; i++) {
		uint32_t h = obj_new(OBJ_PEN);
		objs[h - GDI_BASE].stock = 1;
		objs[h - GDI_BASE].u.lp.style = i == 8 ? 5 : 0;    /* NULL_PEN is PS_NULL */
		objs[h - GDI_BASE].u.lp.width = 1;
		objs[h - GDI_BASE].u.lp.color = i == 6 ? 0xFFFFFF : 0;
		stock[i] = h;
	}
	static const struct { int index; int32_t height; uint8_t pitch; const char *face; } fonts[] = {
		{ 10, 12, 1, "Terminal" }, { 11, 12, 1, "Courier" }, { 12, 13, 2, "MS Sans Serif" },
		{ 13, 16, 2, "System" }, { 14, 16, 2, "System" }, { 16, 16, 1, "Fixedsys" }, { 17, -11, 2, "MS Shell Dlg" },
	};
	for (size_t i = 0; i < sizeof fonts / sizeof *fonts; i++) {
		uint32_t h = obj_new(OBJ_FONT);
		objs[h - GDI_BASE].stock = 1;
		default_logfont(&objs[h - GDI_BASE].u.lf, fonts[i].height, fonts[i].face);
		objs[h - GDI_BASE].u.lf.lfPitchAndFamily = fonts[i].pitch;
		stock[fonts[i].index] = h;
	}
	uint32_t h = obj_new(OBJ_PAL);
	objs[h - GDI_BASE].stock = 1;
	objs[h - GDI_BASE].u.entries = 20;
	stock[15] = h;
	stock[18] = stock[0];
	stock[19] = stock[7];
}

API uint32_t GetStockObject(int32_t i)
{
	stock_init();
	return i >= 0 && i < 20 ? stock[i] : 0;
}

/* ---- device contexts ---- */

API uint32_t GetDC(uint32_t hwnd)
{
	stock_init();
	if (hwnd && !wnd_get(hwnd)) return 0;
	uint32_t h = obj_new(OBJ_DC);
	if (!h) return 0;
	GObj *o = &objs[h - GDI_BASE];
	o->u.dc.hwnd = hwnd;
	o->u.dc.font = stock[13];
	o->u.dc.brush = stock[0];
	o->u.dc.pen = stock[7];
	o->u.dc.textcolor = 0;
	o->u.dc.bkcolor = 0xFFFFFF;
	o->u.dc.bkmode = 2;   /* OPAQUE */
	o->u.dc.rop2 = 13;    /* R2_COPYPEN */
	return h;
}

API uint32_t GetDCEx(uint32_t hwnd, uint32_t rgn, uint32_t flags) { (void)rgn; (void)flags; return GetDC(hwnd); }

API int32_t ReleaseDC(uint32_t hwnd, uint32_t hdc)
{
	GObj *o = obj_get(hdc, OBJ_DC);
	(void)hwnd;
	if (!o) return 0;
	o->kind = OBJ_FREE;
	return 1;
}

API int32_t GetDeviceCaps(uint32_t hdc, int32_t index)
{
	if (!obj_get(hdc, OBJ_DC)) return 0;
	switch (index) {
	case 2: return 1;                                 /* TECHNOLOGY: DT_RASDISPLAY */
	case 4: return screen_metric(0) * 254 / 960;      /* HORZSIZE in mm */
	case 6: return screen_metric(1) * 254 / 960;      /* VERTSIZE */
	case 8: return screen_metric(0);                  /* HORZRES */
	case 10: return screen_metric(1);                 /* VERTRES */
	case 12: return 32;                               /* BITSPIXEL */
	case 14: return 1;                                /* PLANES */
	case 24: return -1;                               /* NUMCOLORS: more than 256 */
	case 38: return 0x7E99;                           /* RASTERCAPS (no RC_PALETTE) */
	case 88: case 90: return 96;                      /* LOGPIXELSX/Y */
	default: return 0;                                /* SIZEPALETTE 104 included: no palette device */
	}
}

API uint32_t SelectObject(uint32_t hdc, uint32_t obj)
{
	GObj *d = obj_get(hdc, OBJ_DC), *o = obj_get(obj, 0);
	uint32_t old, *slot;
	if (!d || !o) return 0;
	switch (o->kind) {
	case OBJ_FONT: slot = &d->u.dc.font; break;
	case OBJ_BRUSH: slot = &d->u.dc.brush; break;
	case OBJ_PEN: slot = &d->u.dc.pen; break;
	default: return 0;
	}
	old = *slot;
	*slot = obj;
	return old;
}

API uint32_t SetTextColor(uint32_t hdc, uint32_t c)
{
	GObj *d = obj_get(hdc, OBJ_DC);
	if (!d) return 0xFFFFFFFF;
	uint32_t old = d->u.dc.textcolor; d->u.dc.textcolor = c; return old;
}

API uint32_t SetBkColor(uint32_t hdc, uint32_t c)
{
	GObj *d = obj_get(hdc, OBJ_DC);
	if (!d) return 0xFFFFFFFF;
	uint32_t old = d->u.dc.bkcolor; d->u.dc.bkcolor = c; return old;
}

API int32_t SetBkMode(uint32_t hdc, int32_t mode)
{
	GObj *d = obj_get(hdc, OBJ_DC);
	if (!d || (mode != 1 && mode != 2)) return 0;
	int32_t old = d->u.dc.bkmode; d->u.dc.bkmode = mode; return old;
}

API int32_t SetROP2(uint32_t hdc, int32_t mode)
{
	GObj *d = obj_get(hdc, OBJ_DC);
	if (!d || mode < 1 || mode > 16) return 0;
	int32_t old = d->u.dc.rop2; d->u.dc.rop2 = mode; return old;
}

/* The current position: kept, and moved by MoveToEx (nothing is drawn). */
API int32_t MoveToEx(uint32_t hdc, int32_t x, int32_t y, POINT *old)
{
	GObj *d = obj_get(hdc, OBJ_DC);
	if (!d) return 0;
	if (old) *old = d->u.dc.pos;
	d->u.dc.pos.x = x; d->u.dc.pos.y = y;
	return 1;
}

API int32_t GetCurrentPositionEx(uint32_t hdc, POINT *p)
{
	GObj *d = obj_get(hdc, OBJ_DC);
	if (!d || !p) return 0;
	*p = d->u.dc.pos;
	return 1;
}

/* ---- objects ---- */

API int32_t UnrealizeObject(uint32_t h) { return obj_get(h, 0) != NULL; }   /* brush origins are not kept */

API uint32_t CreateFontIndirect(const LOGFONT *lf)
{
	if (!lf) return 0;
	uint32_t h = obj_new(OBJ_FONT);
	if (h) objs[h - GDI_BASE].u.lf = *lf;
	return h;
}

API uint32_t CreateBrushIndirect(const LOGBRUSH *lb)
{
	if (!lb) return 0;
	uint32_t h = obj_new(OBJ_BRUSH);
	if (h) objs[h - GDI_BASE].u.lb = *lb;
	return h;
}

API uint32_t CreatePenIndirect(const uint32_t *lp)   /* LOGPEN: style, POINT width, color */
{
	if (!lp) return 0;
	uint32_t h = obj_new(OBJ_PEN);
	if (h) { objs[h - GDI_BASE].u.lp.style = lp[0]; objs[h - GDI_BASE].u.lp.width = lp[1]; objs[h - GDI_BASE].u.lp.color = lp[3]; }
	return h;
}

API uint32_t CreatePalette(const void *logpal)   /* LOGPALETTE: WORD palVersion, WORD palNumEntries, entries */
{
	if (!logpal) return 0;
	uint16_t n;
	memcpy(&n, (const char *)logpal + 2, 2);
	if (n == 0) return 0;
	uint32_t h = obj_new(OBJ_PAL);
	if (h) objs[h - GDI_BASE].u.entries = n;
	return h;
}

API int32_t DeleteObject(uint32_t obj)
{
	GObj *o = obj_get(obj, 0);
	if (!o || o->kind == OBJ_DC) return 0;
	if (!o->stock) o->kind = OBJ_FREE;
	return 1;
}

API int32_t GetObject(uint32_t obj, int32_t cb, void *out)
{
	GObj *o = obj_get(obj, 0);
	const void *src;
	int32_t size;
	uint16_t entries;
	if (!o) return 0;
	switch (o->kind) {
	case OBJ_FONT: src = &o->u.lf; size = sizeof(LOGFONT); break;
	case OBJ_BRUSH: src = &o->u.lb; size = sizeof(LOGBRUSH); break;
	case OBJ_PEN: src = &o->u.lp; size = 16; break;   /* LOGPEN: style, POINT width, color */
	case OBJ_PAL: entries = (uint16_t)o->u.entries; src = &entries; size = 2; break;
	default: return 0;
	}
	if (!out) return size;
	if (o->kind == OBJ_PEN) {
		uint32_t lp[4] = { o->u.lp.style, o->u.lp.width, 0, o->u.lp.color };
		memcpy(out, lp, cb < size ? cb : size);
	} else memcpy(out, src, cb < size ? cb : size);
	return cb < size ? cb : size;
}

/* ---- text measurement ---- */

void font_metrics(const LOGFONT *lf, TEXTMETRIC *tm)
{
	int32_t h = lf->lfHeight, em;
	memset(tm, 0, sizeof *tm);
	if (h < 0) { em = -h; h = em + (em + 4) / 6; }     /* character height -> cell height (-11 -> 13) */
	else { if (h == 0) h = 16; em = h - (h + 4) / 7; }
	tm->tmHeight = h;
	tm->tmDescent = h / 6;
	tm->tmAscent = h - tm->tmDescent;
	tm->tmInternalLeading = h - em;
	tm->tmAveCharWidth = lf->lfWidth > 0 ? lf->lfWidth : (em / 2 > 0 ? em / 2 : 1);
	tm->tmMaxCharWidth = 2 * tm->tmAveCharWidth;
	tm->tmWeight = lf->lfWeight ? lf->lfWeight : 400;
	tm->tmDigitizedAspectX = tm->tmDigitizedAspectY = 96;
	tm->tmFirstChar = 0x20; tm->tmLastChar = (char)0xFF; tm->tmDefaultChar = '?'; tm->tmBreakChar = ' ';
	tm->tmItalic = lf->lfItalic; tm->tmUnderlined = lf->lfUnderline; tm->tmStruckOut = lf->lfStrikeOut;
	tm->tmPitchAndFamily = (lf->lfPitchAndFamily & 3) == 1 ? 0 : 1;   /* TMPF_FIXED_PITCH set = variable */
	tm->tmCharSet = lf->lfCharSet;
}

static int dc_metrics(uint32_t hdc, TEXTMETRIC *tm)
{
	GObj *d = obj_get(hdc, OBJ_DC), *f;
	if (!d) return 0;
	f = obj_get(d->u.dc.font, OBJ_FONT);
	LOGFONT lf;
	if (f) lf = f->u.lf; else default_logfont(&lf, 16, "System");
	font_metrics(&lf, tm);
	return 1;
}

API int32_t GetTextMetrics(uint32_t hdc, TEXTMETRIC *tm)
{
	return tm ? dc_metrics(hdc, tm) : 0;
}

API int32_t GetTextExtentPoint32(uint32_t hdc, const char *s, int32_t count, SIZE *size)
{
	TEXTMETRIC tm;
	if (!size || !dc_metrics(hdc, &tm)) return 0;
	int32_t n = s ? (int32_t)strlen(s) : 0;
	if (count >= 0 && count < n) n = count;
	size->cx = n * tm.tmAveCharWidth;
	size->cy = tm.tmHeight;
	return 1;
}

/* DrawText: draws nothing; DT_CALCRECT sets the rectangle to the text's extent. Returns the height. */
API int32_t DrawText(uint32_t hdc, const char *s, int32_t count, RECT *r, uint32_t fmt)
{
	enum { DT_WORDBREAK = 0x10, DT_SINGLELINE = 0x20, DT_CALCRECT = 0x400, DT_NOPREFIX = 0x800 };
	TEXTMETRIC tm;
	if (!r || !dc_metrics(hdc, &tm)) return 0;
	int32_t n = s ? (int32_t)strlen(s) : 0;
	if (count >= 0 && count < n) n = count;
	int32_t cw = tm.tmAveCharWidth, avail = r->right - r->left, lines = 1, width = 0, col = 0, wordcol = 0;
	int multi = !(fmt & DT_SINGLELINE), wrap = multi && (fmt & DT_WORDBREAK);
	for (int32_t i = 0; i < n; i++) {
		char c = s[i];
		if (c == '&' && !(fmt & DT_NOPREFIX)) {          /* "&x" underlines x, "&&" shows one '&' */
			if (i + 1 < n && s[i + 1] == '&') i++; else continue;
		}
		if (multi && c == '\r') continue;
		if (multi && c == '\n') {
			if (col * cw > width) width = col * cw;
			lines++;
			col = wordcol = 0;
			continue;
		}
		col++;
		if (c == ' ') wordcol = col;
		if (wrap && col * cw > avail && wordcol > 0) {
			if ((wordcol - 1) * cw > width) width = (wordcol - 1) * cw;
			lines++;
			col -= wordcol;
			wordcol = 0;
		}
	}
	if (col * cw > width) width = col * cw;
	if (fmt & DT_CALCRECT) {
		r->right = r->left + width;
		r->bottom = r->top + lines * tm.tmHeight;
	}
	return lines * tm.tmHeight;
}

/* the classic Windows colour scheme, as COLORREF 0x00BBGGRR */
API uint32_t GetSysColor(int32_t i)
{
#define RGB(r, g, b) ((uint32_t)(r) | (uint32_t)(g) << 8 | (uint32_t)(b) << 16)
	static const uint32_t colors[31] = {
		RGB(212, 208, 200), RGB(58, 110, 165), RGB(10, 36, 106), RGB(128, 128, 128), RGB(212, 208, 200),
		RGB(255, 255, 255), RGB(0, 0, 0), RGB(0, 0, 0), RGB(0, 0, 0), RGB(255, 255, 255),
		RGB(212, 208, 200), RGB(212, 208, 200), RGB(128, 128, 128), RGB(10, 36, 106), RGB(255, 255, 255),
		RGB(212, 208, 200), RGB(128, 128, 128), RGB(128, 128, 128), RGB(0, 0, 0), RGB(212, 208, 200),
		RGB(255, 255, 255), RGB(64, 64, 64), RGB(212, 208, 200), RGB(0, 0, 0), RGB(255, 255, 225),
		RGB(181, 181, 181), RGB(0, 0, 128), RGB(166, 202, 240), RGB(192, 192, 192), RGB(49, 106, 197),
		RGB(212, 208, 200),
	};
#undef RGB
	return i >= 0 && i < 31 ? colors[i] : 0;
}
