/* controls.c - the system control classes of the Win32 stand-in (libwin32.so), and comctl32.
 *
 * A plain stand-in for the Win32 DLLs (user32, gdi32, comctl32, kernel32, advapi32, uxtheme, imm32,
 * winspool.drv, version), not Windows; it renders nothing. EDIT (single- and multi-line; the text is
 * the window text, lines split on "\r\n", indexes in bytes), BUTTON (a left click inside it sends
 * WM_COMMAND/BN_CLICKED to the parent) and msctls_updown32 (a left click on the upper/lower half is
 * the up/down arrow: WM_NOTIFY/UDN_DELTAPOS, new position, buddy text, WM_VSCROLL to the parent).
 * Messages these procs do not know go to DefWindowProc; VCL echoes (CN_*, 0xBC00..) are ignored.
 */
#include "win32.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static int is_echo(uint32_t msg) { return msg >= CN_FIRST && msg <= CN_LAST; }

static void notify_parent(uint32_t h, uint16_t code)   /* WM_COMMAND(MAKELONG(id, code), hwnd) */
{
	Wnd *w = wnd_get(h);
	if (w && w->parent) send_msg(w->parent, WM_COMMAND, MAKELONG(w->id, code), (int32_t)h);
}

/* ---- EDIT ---- */

static const char *text_of(Wnd *w) { return w->text ? w->text : ""; }

static int line_count(const char *t)
{
	int n = 1;
	for (const char *p = t; (p = strstr(p, "\r\n")); p += 2) n++;
	return n;
}

static int line_start(const char *t, int line)   /* index of the line's first char, -1 past the last line */
{
	const char *p = t;
	for (int i = 0; i < line; i++) {
		p = strstr(p, "\r\n");
		if (!p) return -1;
		p += 2;
	}
	return (int)(p - t);
}

static int line_of(const char *t, int index)     /* the line holding char index */
{
	int n = 0, len = (int)strlen(t);
	if (index > len) index = len;
	for (const char *p = t; (p = strstr(p, "\r\n")) && p - t < index; p += 2) n++;
	return n;
}

static int line_end(const char *t, int index)    /* index just past the line holding char index */
{
	const char *e = strstr(t + line_start(t, line_of(t, index)), "\r\n");
	return e ? (int)(e - t) : (int)strlen(t);
}

static void edit_replace(uint32_t h, const char *s)
{
	Wnd *w = wnd_get(h);
	const char *t = text_of(w);
	int len = (int)strlen(t), n = (int)strlen(s);
	if (w->limit > 0 && len - (w->sel1 - w->sel0) + n > w->limit) {
		n = w->limit - (len - (w->sel1 - w->sel0));
		if (n < 0) n = 0;
	}
	char *nt = malloc(len - (w->sel1 - w->sel0) + n + 1);
	memcpy(nt, t, w->sel0);
	memcpy(nt + w->sel0, s, n);
	strcpy(nt + w->sel0 + n, t + w->sel1);
	free(w->text);
	w->text = nt;
	w->sel0 = w->sel1 = w->sel0 + n;
	w->modified = 1;
	notify_parent(h, 0x300);   /* EN_CHANGE */
}

int32_t edit_proc(uint32_t h, uint32_t msg, int32_t wp, int32_t lp)
{
	Wnd *w = wnd_get(h);
	if (!w || is_echo(msg)) return 0;
	const char *t = text_of(w);
	int len = (int)strlen(t), multi = (w->style & ES_MULTILINE) != 0;
	if (w->sel1 > len) w->sel1 = len;
	if (w->sel0 > w->sel1) w->sel0 = w->sel1;
	switch (msg) {
	case WM_SETTEXT:
		def_proc(h, msg, wp, lp);
		w->sel0 = w->sel1 = 0;
		w->modified = 0;
		if (!multi) notify_parent(h, 0x300);   /* EN_CHANGE: not sent by a multi-line edit for WM_SETTEXT */
		return 1;
	case EM_GETLINECOUNT:
		return multi ? line_count(t) : 1;
	case EM_LINEINDEX:
		if (!multi) return wp <= 0 ? 0 : -1;
		return line_start(t, wp == -1 ? line_of(t, w->sel1) : wp);
	case EM_LINELENGTH:
		if (wp == -1)   /* unselected chars on the lines holding the selection */
			return w->sel0 - line_start(t, line_of(t, w->sel0)) + line_end(t, w->sel1) - w->sel1;
		if (wp < 0 || wp > len) return 0;
		return line_end(t, wp) - line_start(t, line_of(t, wp));
	case EM_LINEFROMCHAR:
		return multi ? line_of(t, wp == -1 ? w->sel0 : wp) : 0;
	case EM_GETLINE: {       /* first WORD of the buffer = its size; copies the line without a NUL */
		char *buf = lp_ptr(lp);
		int start = multi ? line_start(t, wp) : 0;
		if (!buf || start < 0) return 0;
		uint16_t size;
		memcpy(&size, buf, 2);
		int n = line_end(t, start) - start;
		if (n > size) n = size;
		memcpy(buf, t + start, n);
		return n;
	}
	case EM_SETSEL: {
		int a = wp, b = lp;
		if (a == -1) { w->sel0 = w->sel1; return 0; }   /* remove the selection */
		if (a < 0 || a > len) a = len;
		if (b < 0 || b > len) b = len;
		w->sel0 = a < b ? a : b;
		w->sel1 = a < b ? b : a;
		return 0;
	}
	case EM_GETSEL: {
		int32_t *ps = lp_ptr(wp), *pe = lp_ptr(lp);
		if (ps) *ps = w->sel0;
		if (pe) *pe = w->sel1;
		return w->sel1 > 0xFFFF ? -1 : MAKELONG(w->sel0, w->sel1);
	}
	case EM_REPLACESEL:
		edit_replace(h, lp ? (const char *)lp_ptr(lp) : "");
		return 0;
	case EM_GETMODIFY: return w->modified;
	case EM_SETMODIFY: w->modified = wp != 0; return 0;
	case EM_LIMITTEXT: w->limit = wp > 0 ? wp : 0; return 0;
	case EM_GETLIMITTEXT: return w->limit > 0 ? w->limit : 0x7FFFFFFE;
	case EM_SETREADONLY:
		if (wp) w->style |= ES_READONLY; else w->style &= ~ES_READONLY;
		return 1;
	case WM_SETREDRAW: return 0;
	case WM_SETFONT: w->font = (uint32_t)wp; return 0;
	case WM_GETFONT: return (int32_t)w->font;
	case WM_GETDLGCODE: return 0x89 | (multi ? 0x04 : 0);   /* WANTARROWS|HASSETSEL|WANTCHARS (+WANTALLKEYS) */
	case WM_LBUTTONDOWN: set_focus(h); return 0;
	default: return def_proc(h, msg, wp, lp);
	}
}

/* ---- BUTTON ---- */

int32_t button_proc(uint32_t h, uint32_t msg, int32_t wp, int32_t lp)
{
	Wnd *w = wnd_get(h);
	if (!w || is_echo(msg)) return 0;
	switch (msg) {
	case BM_SETSTYLE: w->style = (w->style & 0xFFFF0000u) | LOWORD(wp); return 0;
	case BM_GETSTATE: return (w->pushed ? 4 : 0) | (get_focus() == h ? 8 : 0) | (w->pos & 3);
	case BM_SETSTATE: w->pushed = wp != 0; return 0;
	case BM_GETCHECK: return w->pos;
	case BM_SETCHECK: w->pos = wp; return 0;
	case BM_CLICK:       /* the button receives a left click at (0, 0) */
		if (w->style & WS_DISABLED) return 0;
		send_msg(h, WM_LBUTTONDOWN, 1, 0);
		send_msg(h, WM_LBUTTONUP, 0, 0);
		return 0;
	case WM_LBUTTONDOWN: case WM_LBUTTONDBLCLK:
		if (w->style & WS_DISABLED) return 0;
		w->pushed = 1;
		set_capture(h);
		if (get_focus() != h) set_focus(h);
		return 0;
	case WM_LBUTTONUP: {
		int16_t x = (int16_t)LOWORD(lp), y = (int16_t)HIWORD(lp);
		if (!w->pushed) return 0;
		w->pushed = 0;
		int inside = x >= 0 && y >= 0 && x < w->cx && y < w->cy;
		if (get_capture() == h) release_capture();
		if (inside) notify_parent(h, 0);   /* BN_CLICKED */
		return 0;
	}
	case WM_GETDLGCODE:
		if ((w->style & 0xF) > 1) return 0x2000;                  /* DLGC_BUTTON */
		return (w->style & 0xF) == 1 ? 0x2010 : 0x2020;          /* DEFPUSHBUTTON / UNDEFPUSHBUTTON */
	case WM_SETFONT: w->font = (uint32_t)wp; return 0;
	case WM_GETFONT: return (int32_t)w->font;
	default: return def_proc(h, msg, wp, lp);
	}
}

/* ---- msctls_updown32 ---- */

static void ud_init(Wnd *w)
{
	if (w->base) return;
	w->lower = 100; w->upper = 0; w->pos = 0; w->base = 10;   /* Windows' defaults */
	w->naccel = 3;
	w->accel[0] = (UDACCEL){ 0, 1 }; w->accel[1] = (UDACCEL){ 2, 5 }; w->accel[2] = (UDACCEL){ 5, 20 };
}

static int ud_lo(Wnd *w) { return w->lower < w->upper ? w->lower : w->upper; }
static int ud_hi(Wnd *w) { return w->lower < w->upper ? w->upper : w->lower; }
static int ud_clamp(Wnd *w, int v) { return v < ud_lo(w) ? ud_lo(w) : v > ud_hi(w) ? ud_hi(w) : v; }

/* the buddy's text as a position: 0 and *pos set when it reads as a number in range */
static int ud_read_buddy(uint32_t h)
{
	Wnd *w = wnd_get(h), *b = w ? wnd_get(w->buddy) : NULL;
	if (!b || !(w->style & UDS_SETBUDDYINT)) return 0;
	int n = send_msg(w->buddy, WM_GETTEXTLENGTH, 0, 0);
	char *buf = arena_alloc(n + 1), *digits = arena_alloc(n + 1), *end;
	int k = 0, err = 1;
	if (n > 0) send_msg(w->buddy, WM_GETTEXT, n + 1, low_ptr(buf));
	for (char *p = buf; *p; p++) if (*p != ',' && *p != ' ') digits[k++] = *p;   /* thousands separators */
	long v = strtol(digits, &end, (w = wnd_get(h)) && w->base == 16 ? 16 : 10);
	if (w && k > 0 && *end == 0 && v >= ud_lo(w) && v <= ud_hi(w)) { w->pos = (int)v; err = 0; }
	arena_free(buf);
	arena_free(digits);
	return err;
}

static void ud_write_buddy(uint32_t h)
{
	Wnd *w = wnd_get(h);
	char num[32], out[48];
	if (!w || !(w->style & UDS_SETBUDDYINT) || !wnd_get(w->buddy)) return;
	if (w->base == 16) snprintf(out, sizeof out, "0x%04X", (unsigned)w->pos);
	else {
		int n = snprintf(num, sizeof num, "%d", w->pos < 0 ? -w->pos : w->pos), k = 0;
		if (w->pos < 0) out[k++] = '-';
		for (int i = 0; i < n; i++) {
			if (i > 0 && (n - i) % 3 == 0 && !(w->style & UDS_NOTHOUSANDS)) out[k++] = ',';
			out[k++] = num[i];
		}
		out[k] = 0;
	}
	set_window_text(w->buddy, out);
}

static void ud_scroll(uint32_t h, int code)
{
	Wnd *w = wnd_get(h);
	if (w && w->parent)
		send_msg(w->parent, (w->style & UDS_HORZ) ? WM_HSCROLL : WM_VSCROLL, MAKELONG(code, w->pos), (int32_t)h);
}

static void ud_step(uint32_t h, int dir)   /* dir +1: up (toward the upper limit), -1: down */
{
	ud_read_buddy(h);
	Wnd *w = wnd_get(h);
	if (!w) return;
	int inc = w->naccel > 0 ? (int)w->accel[0].nInc : 1;
	int delta = (w->upper >= w->lower ? dir : -dir) * inc;
	int32_t cancel = 0;
	if (w->parent) {
		NMUPDOWN *nm = arena_alloc(sizeof *nm);
		*nm = (NMUPDOWN){ { h, (uint32_t)w->id, -722 }, w->pos, delta };   /* UDN_DELTAPOS */
		cancel = send_msg(w->parent, WM_NOTIFY, w->id, low_ptr(nm));
		arena_free(nm);
	}
	if (cancel || !(w = wnd_get(h))) return;
	int v = w->pos + delta;
	if (v > ud_hi(w)) v = (w->style & UDS_WRAP) ? ud_lo(w) : ud_hi(w);
	if (v < ud_lo(w)) v = (w->style & UDS_WRAP) ? ud_hi(w) : ud_lo(w);
	w->pos = v;
	ud_write_buddy(h);
	ud_scroll(h, 4);   /* SB_THUMBPOSITION */
}

int32_t updown_proc(uint32_t h, uint32_t msg, int32_t wp, int32_t lp)
{
	Wnd *w = wnd_get(h);
	if (!w || is_echo(msg)) return 0;
	ud_init(w);
	switch (msg) {
	case UDM_SETRANGE: w->upper = (int16_t)LOWORD(lp); w->lower = (int16_t)HIWORD(lp); return 0;
	case UDM_GETRANGE: return MAKELONG(w->upper, w->lower);
	case UDM_SETRANGE32: w->lower = wp; w->upper = lp; return 0;
	case UDM_GETRANGE32: {
		int32_t *lo = lp_ptr(wp), *hi = lp_ptr(lp);
		if (lo) *lo = w->lower;
		if (hi) *hi = w->upper;
		return 0;
	}
	case UDM_SETPOS: case UDM_SETPOS32: {
		int old = w->pos;
		w->pos = ud_clamp(w, msg == UDM_SETPOS ? (int16_t)LOWORD(lp) : lp);
		ud_write_buddy(h);
		return old;
	}
	case UDM_GETPOS: {
		int err = ud_read_buddy(h);
		return (w = wnd_get(h)) ? MAKELONG(w->pos, err) : 0;
	}
	case UDM_GETPOS32: {
		int err = ud_read_buddy(h);
		int32_t *perr = lp_ptr(lp);
		if (perr) *perr = err;
		return (w = wnd_get(h)) ? w->pos : 0;
	}
	case UDM_SETBUDDY: { uint32_t old = w->buddy; w->buddy = (uint32_t)wp; return (int32_t)old; }
	case UDM_GETBUDDY: return (int32_t)w->buddy;
	case UDM_SETACCEL: {
		const UDACCEL *a = lp_ptr(lp);
		if (wp <= 0 || !a) return 0;
		w->naccel = wp < 8 ? wp : 8;
		memcpy(w->accel, a, w->naccel * sizeof(UDACCEL));
		return 1;
	}
	case UDM_GETACCEL: {
		UDACCEL *a = lp_ptr(lp);
		int n = wp < w->naccel ? wp : w->naccel;
		if (a && n > 0) memcpy(a, w->accel, n * sizeof(UDACCEL));
		return w->naccel;
	}
	case UDM_SETBASE: {
		int old = w->base;
		if (wp != 10 && wp != 16) return 0;
		w->base = wp;
		ud_write_buddy(h);
		return old;
	}
	case UDM_GETBASE: return w->base;
	case WM_LBUTTONDOWN: case WM_LBUTTONDBLCLK: {
		int16_t x = (int16_t)LOWORD(lp), y = (int16_t)HIWORD(lp);
		if (w->style & WS_DISABLED) return 0;
		w->pushed = (w->style & UDS_HORZ) ? (2 * x >= w->cx ? 1 : -1) : (2 * y < w->cy ? 1 : -1);
		set_capture(h);
		ud_step(h, w->pushed);
		return 0;
	}
	case WM_LBUTTONUP:
		if (!w->pushed) return 0;
		w->pushed = 0;
		if (get_capture() == h) release_capture();
		ud_scroll(h, 8);   /* SB_ENDSCROLL */
		return 0;
	case WM_SETFONT: w->font = (uint32_t)wp; return 0;
	case WM_GETFONT: return (int32_t)w->font;
	default: return def_proc(h, msg, wp, lp);
	}
}

/* ---- comctl32 ---- */

API void InitCommonControls(void)
{
	register_class("msctls_updown32", 0x4003, (uintptr_t)updown_proc, 0);
}

API int32_t InitCommonControlsEx(const INITCOMMONCONTROLSEX *icc)
{
	if (!icc || icc->dwSize != sizeof *icc) return 0;
	if (icc->dwICC & 0x10)   /* ICC_UPDOWN_CLASS */
		register_class("msctls_updown32", 0x4003, (uintptr_t)updown_proc, 0);
	return 1;
}
