/* user32.c - windows, messages and input of the Win32 stand-in (libwin32.so).
 *
 * A plain stand-in for the Win32 DLLs (user32, gdi32, comctl32, kernel32, advapi32, uxtheme, imm32,
 * winspool.drv, version), not Windows; it renders nothing and never sends WM_PAINT. Windows are
 * records (class, parent/owner, styles, rectangle, text, current window procedure); messages are
 * sent by calling that procedure and posted into one queue. A window has no frame: its client area
 * is its whole rectangle. The screen is 1024 x 768 with one monitor.
 */
#define _GNU_SOURCE
#include "win32.h"
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/syscall.h>
#include <time.h>
#include <unistd.h>

#define SCREEN_W 1024
#define SCREEN_H 768
#define TASKBAR_H 30

/* ---- classes ---- */

struct Cls {
	char name[80];
	uint32_t style, icon, iconsm, cursor, brush;
	uintptr_t proc;
	int32_t hinst, cbCls, cbWnd;
	char *menu;
	uint16_t atom;
};
#define MAXCLS 256
static Cls classes[MAXCLS];
static int nclasses;

static Cls *cls_find(const char *name)
{
	for (int i = 0; i < nclasses; i++) {
		if ((uintptr_t)name < 0x10000 ? classes[i].atom == (uintptr_t)name : !strcasecmp(classes[i].name, name))
			return &classes[i];
	}
	return NULL;
}

static Cls *cls_add(const char *name, uint32_t style, uintptr_t proc, int32_t hinst)
{
	if (!name || (uintptr_t)name < 0x10000 || strlen(name) >= sizeof classes[0].name || nclasses == MAXCLS) return NULL;
	Cls *c = &classes[nclasses];
	memset(c, 0, sizeof *c);
	strcpy(c->name, name);
	c->style = style; c->proc = proc; c->hinst = hinst;
	c->atom = (uint16_t)(0xC000 + nclasses++);
	return c;
}

void register_class(const char *name, uint32_t style, uintptr_t proc, int32_t hinst)
{
	if (!cls_find(name)) cls_add(name, style, proc, hinst);
}

/* ---- window procedures as 32-bit values: tags 0xFFFF0001.. map back to the function ---- */

#define MAXTAGS 4096
static uintptr_t tags[MAXTAGS];
static int ntags;

static int64_t proc_tag(uintptr_t p)
{
	int i;
	if (!p) return 0;
	for (i = 0; i < ntags && tags[i] != p; i++) {}
	if (i == ntags) {
		if (ntags == MAXTAGS) { fprintf(stderr, "libwin32: too many window procedures\n"); return 0; }
		tags[ntags++] = p;
	}
	return (int32_t)(0xFFFF0000u + (uint32_t)i + 1);   /* sign-extended: fits an int and an IntPtr alike */
}

static uintptr_t proc_untag(int64_t v)
{
	uint32_t hi = (uint32_t)((uint64_t)v >> 32), lo = (uint32_t)v;
	if ((hi == 0 || hi == 0xFFFFFFFFu) && (lo >> 16) == 0xFFFF) {
		int i = (int)(lo & 0xFFFF) - 1;
		return i >= 0 && i < ntags ? tags[i] : 0;
	}
	return (uintptr_t)v;
}

/* ---- windows ---- */

#define MAXWND 1024
static Wnd wnds[MAXWND];
static uint32_t serial;
static uint32_t focus_h, active_h, capture_h;
static POINT cursor = { SCREEN_W - 1, SCREEN_H - 1 };

Wnd *wnd_get(uint32_t h)
{
	if (h < 0x10000) return NULL;
	Wnd *w = &wnds[(h - 0x10000) & (MAXWND - 1)];
	return w->h == h ? w : NULL;
}

static Wnd *wnd_new(void)
{
	for (int i = 0; i < MAXWND; i++) {
		if (wnds[i].h) continue;
		memset(&wnds[i], 0, sizeof wnds[i]);
		serial = (serial + 1) & 0x1FFF;
		wnds[i].h = 0x10000 + ((serial << 10) | (uint32_t)i);
		return &wnds[i];
	}
	return NULL;
}

static int is_child(Wnd *w) { return (w->style & WS_CHILD) && w->parent; }

static Wnd *top_of(Wnd *w)
{
	while (w && is_child(w)) w = wnd_get(w->parent);
	return w;
}

static int within(uint32_t anc, uint32_t h)   /* h is anc or one of its descendants */
{
	for (Wnd *w = wnd_get(h); w; w = is_child(w) ? wnd_get(w->parent) : NULL)
		if (w->h == anc) return 1;
	return 0;
}

void wnd_client_origin(Wnd *w, int32_t *x, int32_t *y)
{
	*x = *y = 0;
	for (; w; w = is_child(w) ? wnd_get(w->parent) : NULL) { *x += w->x; *y += w->y; }
}

void wnd_set_text(Wnd *w, const char *s, size_t n)
{
	char *t = malloc(n + 1);
	memcpy(t, s, n);
	t[n] = 0;
	free(w->text);
	w->text = t;
}

static int32_t size_type(Wnd *w) { return (w->style & WS_MINIMIZE) ? 1 : (w->style & WS_MAXIMIZE) ? 2 : 0; }

/* the windows on one level (children of parent, or the top-level windows), top of the Z order first */
static int level(uint32_t parent, Wnd **out)
{
	int n = 0;
	for (int i = 0; i < MAXWND; i++) {
		Wnd *w = &wnds[i];
		if (!w->h || (parent ? !(is_child(w) && w->parent == parent) : is_child(w))) continue;
		int j = n++;
		while (j > 0 && out[j - 1]->z > w->z) { out[j] = out[j - 1]; j--; }
		out[j] = w;
	}
	return n;
}

static void set_z(Wnd *w, uint32_t after)
{
	static Wnd *list[MAXWND];
	int n = level(is_child(w) ? w->parent : 0, list), k = 0, at;
	for (int i = 0; i < n; i++) if (list[i] != w) list[k++] = list[i];
	if (after == 0 || after == 0xFFFFFFFFu || after == 0xFFFFFFFEu) at = 0;   /* HWND_TOP, TOPMOST, NOTOPMOST */
	else if (after == 1) at = k;                                                /* HWND_BOTTOM */
	else {
		for (at = 0; at < k && list[at]->h != after; at++) {}
		if (at == k) return;   /* not a sibling: the order stays */
		at++;
	}
	memmove(list + at + 1, list + at, (k - at) * sizeof *list);
	list[at] = w;
	for (int i = 0; i <= k; i++) list[i]->z = i;
}

/* ---- calling window procedures ---- */

static int32_t call_proc(uintptr_t proc, uint32_t h, uint32_t msg, int32_t wp, int32_t lp)
{
	return proc ? ((WNDPROC)proc)(h, msg, wp, lp) : 0;
}

int32_t send_msg(uint32_t h, uint32_t msg, int32_t wp, int32_t lp)
{
	Wnd *w = wnd_get(h);
	return w ? call_proc(w->proc, h, msg, wp, lp) : 0;
}

/* An lParam that came as a 64-bit pointer (an IntPtr overload) is copied to the low arena for the
 * messages that carry one, so that a procedure taking a 32-bit lParam can use it. */
static int32_t call_wide(uintptr_t proc, uint32_t h, uint32_t msg, int32_t wp, int64_t lp)
{
	uint32_t hi = (uint32_t)((uint64_t)lp >> 32);
	if (hi == 0 || hi == 0xFFFFFFFFu) return call_proc(proc, h, msg, wp, (int32_t)lp);
	char *src = (char *)(uintptr_t)lp;
	size_t in = 0, out = 0;
	uint16_t size;
	switch (msg) {
	case WM_SETTEXT: case EM_REPLACESEL: in = strlen(src) + 1; break;
	case WM_GETTEXT: out = wp > 0 ? (size_t)wp : 0; break;
	case EM_GETLINE: memcpy(&size, src, 2); in = out = size < 2 ? 2 : size; break;
	case UDM_SETACCEL: in = wp > 0 ? (size_t)wp * sizeof(UDACCEL) : 0; break;
	case UDM_GETACCEL: out = wp > 0 ? (size_t)wp * sizeof(UDACCEL) : 0; break;
	case EM_GETSEL: case UDM_GETPOS32: case UDM_GETRANGE32: out = 4; break;
	default:
		fprintf(stderr, "libwin32: message 0x%X: 64-bit lParam %p cut to 32 bits\n", msg, (void *)src);
		return call_proc(proc, h, msg, wp, (int32_t)lp);
	}
	char *low = arena_alloc((in > out ? in : out) + 1);
	memcpy(low, src, in);
	int32_t r = call_proc(proc, h, msg, wp, low_ptr(low));
	memcpy(src, low, out);
	arena_free(low);
	return r;
}

API int32_t SendMessage(uint32_t h, uint32_t msg, int32_t wp, int64_t lp)
{
	Wnd *w = wnd_get(h);
	return w ? call_wide(w->proc, h, msg, wp, lp) : 0;
}

/* proc: a tag from GetWindowLong/SetWindowLong(GWL_WNDPROC), a function pointer (a marshalled
 * delegate or a native procedure from GetClassInfo), or 0. */
API int32_t CallWindowProc(int64_t proc, uint32_t h, uint32_t msg, int32_t wp, int64_t lp)
{
	uintptr_t p = proc_untag(proc);
	return p ? call_wide(p, h, msg, wp, lp) : 0;
}

API int32_t DefWindowProc(uint32_t h, uint32_t msg, int32_t wp, int32_t lp) { return def_proc(h, msg, wp, lp); }

/* ---- focus, activation, capture ---- */

uint32_t get_focus(void) { return focus_h; }
uint32_t get_capture(void) { return capture_h; }

static void set_active(uint32_t h)
{
	uint32_t old = active_h;
	if (h == old) return;
	active_h = h;
	if (wnd_get(old)) {
		send_msg(old, WM_ACTIVATE, 0, (int32_t)h);   /* WA_INACTIVE */
		if (focus_h && within(old, focus_h) && active_h == h) {
			uint32_t f = focus_h;
			focus_h = 0;
			send_msg(f, WM_KILLFOCUS, 0, 0);
		}
	}
	Wnd *w = wnd_get(h);
	if (w && active_h == h) send_msg(h, WM_ACTIVATE, MAKELONG(1, (w->style & WS_MINIMIZE) ? 1 : 0), (int32_t)old);
}

uint32_t set_focus(uint32_t h)
{
	uint32_t old = focus_h;
	Wnd *w = wnd_get(h);
	if (h && !w) return 0;
	if (h == old) return old;
	if (w) {
		Wnd *top = top_of(w);
		if (top && top->h != active_h) set_active(top->h);
		if (!wnd_get(h)) return 0;
		old = focus_h;
		if (h == old) return old;
	}
	focus_h = h;
	if (wnd_get(old)) send_msg(old, WM_KILLFOCUS, (int32_t)h, 0);
	if (h && focus_h == h) send_msg(h, WM_SETFOCUS, (int32_t)old, 0);
	return old;
}

uint32_t set_capture(uint32_t h)
{
	uint32_t old = capture_h;
	if (!wnd_get(h)) return 0;
	capture_h = h;
	if (old != h && wnd_get(old)) send_msg(old, WM_CAPTURECHANGED, 0, (int32_t)h);
	return old;
}

int32_t release_capture(void)
{
	uint32_t old = capture_h;
	capture_h = 0;
	if (wnd_get(old)) send_msg(old, WM_CAPTURECHANGED, 0, 0);
	return 1;
}

API uint32_t GetFocus(void) { return focus_h; }
API uint32_t SetFocus(uint32_t h) { return set_focus(h); }
API uint32_t GetActiveWindow(void) { return active_h; }
API uint32_t SetActiveWindow(uint32_t h)
{
	uint32_t old = active_h;
	Wnd *w = wnd_get(h);
	if (!w || is_child(w)) return 0;
	set_active(h);
	return old;
}
API uint32_t GetCapture(void) { return capture_h; }
API uint32_t SetCapture(uint32_t h) { return set_capture(h); }
API int32_t ReleaseCapture(void) { return release_capture(); }

API int32_t GetCursorPos(POINT *p)
{
	if (!p) return 0;
	*p = cursor;
	return 1;
}

API int16_t GetKeyState(int32_t vk) { (void)vk; return 0; }   /* no key is down */

API int32_t GetKeyboardState(uint8_t *keys)
{
	if (!keys) return 0;
	memset(keys, 0, 256);
	return 1;
}

/* ---- geometry and visibility ---- */

static int set_pos(uint32_t h, uint32_t after, int32_t x, int32_t y, int32_t cx, int32_t cy, uint32_t flags)
{
	Wnd *w = wnd_get(h);
	if (!w) return 0;
	if (flags & SWP_NOMOVE) { x = w->x; y = w->y; }
	if (flags & SWP_NOSIZE) { cx = w->cx; cy = w->cy; }
	WINDOWPOS *p = arena_alloc(sizeof *p);
	*p = (WINDOWPOS){ h, after, x, y, cx < 0 ? 0 : cx, cy < 0 ? 0 : cy, flags };
	if (!(flags & SWP_NOSENDCHANGING)) send_msg(h, WM_WINDOWPOSCHANGING, 0, low_ptr(p));
	if (!(w = wnd_get(h))) { arena_free(p); return 0; }
	flags = p->flags;
	if (!(flags & SWP_NOMOVE) && (p->x != w->x || p->y != w->y)) { w->x = p->x; w->y = p->y; }
	else flags |= SWP_NOMOVE;
	if (!(flags & SWP_NOSIZE) && (p->cx != w->cx || p->cy != w->cy)) {
		w->cx = p->cx < 0 ? 0 : p->cx;
		w->cy = p->cy < 0 ? 0 : p->cy;
	} else flags |= SWP_NOSIZE;
	if (!(flags & SWP_NOZORDER)) set_z(w, p->hwndInsertAfter);
	int hidden = 0;
	if ((flags & SWP_SHOWWINDOW) && !(w->style & WS_VISIBLE)) w->style |= WS_VISIBLE;
	else if ((flags & SWP_HIDEWINDOW) && (w->style & WS_VISIBLE)) { w->style &= ~WS_VISIBLE; hidden = 1; }
	*p = (WINDOWPOS){ h, p->hwndInsertAfter, w->x, w->y, w->cx, w->cy, flags };
	send_msg(h, WM_WINDOWPOSCHANGED, 0, low_ptr(p));
	arena_free(p);
	if (!(w = wnd_get(h)) || is_child(w)) return 1;
	if (hidden && active_h == h) set_active(0);
	else if (!(flags & SWP_NOACTIVATE) && (w->style & WS_VISIBLE)) set_active(h);
	return 1;
}

API int32_t SetWindowPos(uint32_t h, uint32_t after, int32_t x, int32_t y, int32_t cx, int32_t cy, uint32_t flags)
{
	return set_pos(h, after, x, y, cx, cy, flags);
}

API int32_t MoveWindow(uint32_t h, int32_t x, int32_t y, int32_t cx, int32_t cy, int32_t repaint)
{
	(void)repaint;
	return set_pos(h, 0, x, y, cx, cy, SWP_NOZORDER | SWP_NOACTIVATE);
}

API int32_t ShowWindow(uint32_t h, int32_t cmd)
{
	Wnd *w = wnd_get(h);
	if (!w) return 0;
	int was = (w->style & WS_VISIBLE) != 0, show = cmd != 0;
	int activate = !is_child(w) && (cmd == 1 || cmd == 2 || cmd == 3 || cmd == 5 || cmd == 9 || cmd == 10);
	switch (cmd) {
	case 2: case 6: case 7: w->style = (w->style | WS_MINIMIZE) & ~WS_MAXIMIZE; break;   /* minimized */
	case 3: w->style = (w->style | WS_MAXIMIZE) & ~WS_MINIMIZE; break;                    /* maximized */
	case 1: case 9: case 10: w->style &= ~(WS_MINIMIZE | WS_MAXIMIZE); break;             /* normal */
	}
	if (show != was) {
		send_msg(h, WM_SHOWWINDOW, show, 0);
		if (!wnd_get(h)) return was;
	}
	if (show != was || activate)
		set_pos(h, 0, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | (activate ? 0 : SWP_NOZORDER | SWP_NOACTIVATE) |
			(show ? SWP_SHOWWINDOW : SWP_HIDEWINDOW));
	return was;
}

API int32_t IsWindowVisible(uint32_t h)
{
	Wnd *w = wnd_get(h);
	for (; w; w = is_child(w) ? wnd_get(w->parent) : NULL)
		if (!(w->style & WS_VISIBLE)) return 0;
	return wnd_get(h) != NULL;
}

API int32_t IsWindow(uint32_t h) { return wnd_get(h) != NULL; }
API int32_t IsIconic(uint32_t h) { Wnd *w = wnd_get(h); return w && (w->style & WS_MINIMIZE); }
API int32_t IsZoomed(uint32_t h) { Wnd *w = wnd_get(h); return w && (w->style & WS_MAXIMIZE); }
API int32_t IsWindowEnabled(uint32_t h) { Wnd *w = wnd_get(h); return w && !(w->style & WS_DISABLED); }

API int32_t EnableWindow(uint32_t h, int32_t enable)
{
	Wnd *w = wnd_get(h);
	if (!w) return 0;
	int was_disabled = (w->style & WS_DISABLED) != 0;
	if (was_disabled == !enable) return was_disabled;
	if (enable) w->style &= ~WS_DISABLED;
	else {
		w->style |= WS_DISABLED;
		if (focus_h && within(h, focus_h)) set_focus(0);
	}
	send_msg(h, WM_ENABLE, enable != 0, 0);
	return was_disabled;
}

API int32_t GetWindowRect(uint32_t h, RECT *r)
{
	Wnd *w = wnd_get(h);
	int32_t x, y;
	if (!w || !r) return 0;
	wnd_client_origin(w, &x, &y);
	*r = (RECT){ x, y, x + w->cx, y + w->cy };
	return 1;
}

API int32_t GetClientRect(uint32_t h, RECT *r)
{
	Wnd *w = wnd_get(h);
	if (!w || !r) return 0;
	*r = (RECT){ 0, 0, w->cx, w->cy };
	return 1;
}

API int32_t ClientToScreen(uint32_t h, POINT *p)
{
	Wnd *w = wnd_get(h);
	int32_t x, y;
	if (!w || !p) return 0;
	wnd_client_origin(w, &x, &y);
	p->x += x; p->y += y;
	return 1;
}

API int32_t ScreenToClient(uint32_t h, POINT *p)
{
	Wnd *w = wnd_get(h);
	int32_t x, y;
	if (!w || !p) return 0;
	wnd_client_origin(w, &x, &y);
	p->x -= x; p->y -= y;
	return 1;
}

API int32_t MapWindowPoints(uint32_t from, uint32_t to, POINT *pts, uint32_t n)
{
	Wnd *wf = wnd_get(from), *wt = wnd_get(to);
	int32_t fx = 0, fy = 0, tx = 0, ty = 0;
	if ((from && !wf) || (to && !wt)) return 0;
	if (wf) wnd_client_origin(wf, &fx, &fy);
	if (wt) wnd_client_origin(wt, &tx, &ty);
	for (uint32_t i = 0; pts && i < n; i++) { pts[i].x += fx - tx; pts[i].y += fy - ty; }
	return MAKELONG(fx - tx, fy - ty);
}

static int hit(Wnd *w, POINT pt)
{
	int32_t x, y;
	wnd_client_origin(w, &x, &y);
	return (w->style & WS_VISIBLE) && pt.x >= x && pt.y >= y && pt.x < x + w->cx && pt.y < y + w->cy;
}

/* the deepest visible, enabled window under a screen point */
API uint32_t WindowFromPoint(POINT pt)
{
	static Wnd *list[MAXWND];
	uint32_t found = 0, parent = 0;
	for (;;) {
		int n = level(parent, list), i;
		for (i = 0; i < n && !(hit(list[i], pt) && (!parent || !(list[i]->style & WS_DISABLED))); i++) {}
		if (i == n) return found;
		found = parent = list[i]->h;
	}
}

/* ---- hierarchy ---- */

API uint32_t GetParent(uint32_t h)
{
	Wnd *w = wnd_get(h);
	if (!w) return 0;
	if (is_child(w)) return w->parent;
	return (w->style & WS_POPUP) ? w->owner : 0;
}

API uint32_t GetWindow(uint32_t h, uint32_t cmd)
{
	static Wnd *list[MAXWND];
	Wnd *w = wnd_get(h);
	int n, i;
	if (!w) return 0;
	if (cmd == 4) return is_child(w) ? 0 : w->owner;                 /* GW_OWNER */
	if (cmd == 5) return level(h, list) ? list[0]->h : 0;            /* GW_CHILD */
	n = level(is_child(w) ? w->parent : 0, list);
	for (i = 0; i < n && list[i] != w; i++) {}
	switch (cmd) {
	case 0: return list[0]->h;                                       /* GW_HWNDFIRST */
	case 1: return list[n - 1]->h;                                   /* GW_HWNDLAST */
	case 2: return i + 1 < n ? list[i + 1]->h : 0;                   /* GW_HWNDNEXT */
	case 3: return i > 0 ? list[i - 1]->h : 0;                       /* GW_HWNDPREV */
	default: return 0;
	}
}

API int32_t IsChild(uint32_t parent, uint32_t h)
{
	Wnd *w = wnd_get(h);
	return w && parent != h && is_child(w) && within(parent, w->parent);
}

typedef int32_t (*ENUMPROC)(uint32_t, int32_t);

static int descendants(uint32_t parent, uint32_t *out, int n)
{
	Wnd *list[64];
	static Wnd *all[MAXWND];
	int k = level(parent, all);
	if (k > 64) k = 64;
	memcpy(list, all, k * sizeof *list);
	for (int i = 0; i < k; i++) {
		out[n++] = list[i]->h;
		n = descendants(list[i]->h, out, n);
	}
	return n;
}

API int32_t EnumChildWindows(uint32_t parent, ENUMPROC proc, int32_t lp)
{
	static uint32_t hs[MAXWND];
	uint32_t *snap = malloc(MAXWND * sizeof *snap);
	int n = parent ? descendants(parent, hs, 0) : 0;
	memcpy(snap, hs, n * sizeof *snap);
	for (int i = 0; i < n; i++)
		if (wnd_get(snap[i]) && !proc(snap[i], lp)) break;
	free(snap);
	return 1;
}

API int32_t EnumThreadWindows(uint32_t tid, ENUMPROC proc, int32_t lp)
{
	static Wnd *list[MAXWND];
	uint32_t *snap = malloc(MAXWND * sizeof *snap);
	int n = level(0, list), k = 0, done = 1;
	for (int i = 0; i < n; i++) if (list[i]->tid == tid) snap[k++] = list[i]->h;
	for (int i = 0; i < k && done; i++)
		if (wnd_get(snap[i]) && !proc(snap[i], lp)) done = 0;
	free(snap);
	return done;
}

/* owned windows get WM_SHOWWINDOW with SW_PARENTCLOSING / SW_PARENTOPENING; DefWindowProc hides/shows them */
API int32_t ShowOwnedPopups(uint32_t owner, int32_t show)
{
	static Wnd *list[MAXWND];
	uint32_t *snap = malloc(MAXWND * sizeof *snap);
	int n = level(0, list), k = 0;
	for (int i = 0; i < n; i++) {
		Wnd *w = list[i];
		if (w->owner == owner && (show ? w->hidden_by_owner : (w->style & WS_VISIBLE) != 0)) snap[k++] = w->h;
	}
	for (int i = 0; i < k; i++) send_msg(snap[i], WM_SHOWWINDOW, show != 0, show ? 3 : 1);
	free(snap);
	return wnd_get(owner) != NULL;
}

/* ---- window longs ---- */

API int64_t SetWindowLong(uint32_t h, int32_t index, int64_t value)
{
	Wnd *w = wnd_get(h);
	int32_t old, v = (int32_t)value;
	if (!w) return 0;
	switch (index) {
	case -4: { int64_t prev = proc_tag(w->proc); w->proc = proc_untag(value); return prev; }   /* GWL_WNDPROC */
	case -6: old = w->hinst; w->hinst = v; break;                                               /* GWL_HINSTANCE */
	case -8: old = (int32_t)w->owner; if (!is_child(w)) w->owner = (uint32_t)v; break;         /* GWL_HWNDPARENT */
	case -12: old = w->id; w->id = v; break;                                                    /* GWL_ID */
	case -16: old = (int32_t)w->style; w->style = (uint32_t)v; break;                           /* GWL_STYLE */
	case -20: old = (int32_t)w->exstyle; w->exstyle = (uint32_t)v; break;                       /* GWL_EXSTYLE */
	case -21: old = w->userdata; w->userdata = v; break;                                        /* GWL_USERDATA */
	default: return 0;
	}
	return old;
}

API int32_t GetWindowLong(uint32_t h, int32_t index)
{
	Wnd *w = wnd_get(h);
	if (!w) return 0;
	switch (index) {
	case -4: return (int32_t)proc_tag(w->proc);
	case -6: return w->hinst;
	case -8: return (int32_t)(is_child(w) ? w->parent : w->owner);
	case -12: return w->id;
	case -16: return (int32_t)w->style;
	case -20: return (int32_t)w->exstyle;
	case -21: return w->userdata;
	default: return 0;
	}
}

API uint32_t SetClassLong(uint32_t h, int32_t index, int32_t value)
{
	Wnd *w = wnd_get(h);
	uint32_t old, *slot;
	if (!w) return 0;
	switch (index) {
	case -10: slot = &w->cls->brush; break;    /* GCL_HBRBACKGROUND */
	case -12: slot = &w->cls->cursor; break;   /* GCL_HCURSOR */
	case -14: slot = &w->cls->icon; break;     /* GCL_HICON */
	case -26: slot = &w->cls->style; break;    /* GCL_STYLE */
	case -34: slot = &w->cls->iconsm; break;   /* GCL_HICONSM */
	default: return 0;
	}
	old = *slot;
	*slot = (uint32_t)value;
	return old;
}

/* ---- classes ---- */

API uint16_t RegisterClass(const WNDCLASS *wc)
{
	if (!wc || !wc->lpszClassName || cls_find(wc->lpszClassName)) return 0;
	Cls *c = cls_add(wc->lpszClassName, wc->style, (uintptr_t)wc->lpfnWndProc, wc->hInstance);
	if (!c) return 0;
	c->cbCls = wc->cbClsExtra; c->cbWnd = wc->cbWndExtra;
	c->icon = wc->hIcon; c->cursor = wc->hCursor; c->brush = wc->hbrBackground;
	if ((uintptr_t)wc->lpszMenuName >= 0x10000) c->menu = strdup(wc->lpszMenuName);
	return c->atom;
}

/* found by name whatever hInstance is asked (HInstance is -1 under Mono) */
API int32_t GetClassInfo(int32_t hinst, const char *name, WNDCLASS *wc)
{
	Cls *c = cls_find(name);
	(void)hinst;
	if (!c || !wc) return 0;
	*wc = (WNDCLASS){ c->style, (void *)c->proc, c->cbCls, c->cbWnd, c->hinst, c->icon, c->cursor, c->brush, c->menu, c->name };
	return 1;
}

/* ---- creating and destroying ---- */

static uint32_t msg_purge(uint32_t h);
API int32_t DestroyWindow(uint32_t h);

static void wnd_free(Wnd *w)
{
	uint32_t h = w->h;
	free(w->text);
	memset(w, 0, sizeof *w);
	msg_purge(h);
	if (focus_h == h) focus_h = 0;
	if (active_h == h) active_h = 0;
	if (capture_h == h) capture_h = 0;
}

API uint32_t CreateWindowEx(uint32_t exstyle, const char *clsname, const char *name, uint32_t style, int32_t x, int32_t y,
	int32_t cx, int32_t cy, uint32_t parent, uint32_t menu, int32_t hinst, void *param)
{
	static Wnd *list[MAXWND];
	static int cascade;
	Cls *c = clsname ? cls_find(clsname) : NULL;
	Wnd *pw = wnd_get(parent), *w;
	if (!c || (parent && !pw) || ((style & WS_CHILD) && !pw) || !(w = wnd_new())) return 0;
	uint32_t h = w->h;
	int child = (style & WS_CHILD) != 0;
	w->cls = c;
	w->style = style & ~WS_VISIBLE;
	w->exstyle = exstyle;
	w->hinst = hinst;
	w->tid = (uint32_t)syscall(SYS_gettid);
	w->proc = c->proc;
	if (child) { w->parent = parent; w->id = (int32_t)menu; }
	else { w->owner = pw ? top_of(pw)->h : 0; w->menu = menu; }
	if (x == INT32_MIN) { x = y = child ? 0 : 26 * (1 + cascade % 8); cascade += !child; }   /* CW_USEDEFAULT */
	if (cx == INT32_MIN) { cx = child ? 0 : SCREEN_W * 3 / 4; cy = child ? 0 : SCREEN_H * 3 / 4; }
	w->x = x; w->y = y; w->cx = cx < 0 ? 0 : cx; w->cy = cy < 0 ? 0 : cy;
	w->z = INT64_MIN;   /* children go to the bottom of the Z order, top-level windows to the top */
	int n = level(child ? parent : 0, list);
	w->z = n == 1 ? 0 : child ? list[n - 1]->z + 1 : list[1]->z - 1;

	CREATESTRUCT *cs = arena_alloc(sizeof *cs);
	*cs = (CREATESTRUCT){ param, hinst, menu, parent, w->cy, w->cx, w->y, w->x, (int32_t)style, name, c->name, exstyle };
	if (!send_msg(h, WM_NCCREATE, 0, low_ptr(cs))) {
		arena_free(cs);
		if ((w = wnd_get(h))) { send_msg(h, WM_NCDESTROY, 0, 0); if ((w = wnd_get(h))) wnd_free(w); }
		return 0;
	}
	int32_t r = send_msg(h, WM_CREATE, 0, low_ptr(cs));
	arena_free(cs);
	if (r == -1) { DestroyWindow(h); return 0; }
	if (!(w = wnd_get(h))) return 0;
	send_msg(h, WM_SIZE, size_type(w), MAKELONG(w->cx, w->cy));
	if ((w = wnd_get(h))) send_msg(h, WM_MOVE, 0, MAKELONG(w->x, w->y));
	if ((style & WS_VISIBLE) && wnd_get(h)) ShowWindow(h, child ? 5 : 1);
	return wnd_get(h) ? h : 0;
}

static void destroy_tree(uint32_t h)   /* WM_DESTROY, the children, then WM_NCDESTROY */
{
	static Wnd *list[MAXWND];
	uint32_t kids[64];
	send_msg(h, WM_DESTROY, 0, 0);
	int n = level(h, list);
	if (n > 64) n = 64;
	for (int i = 0; i < n; i++) kids[i] = list[i]->h;
	for (int i = 0; i < n; i++) {
		Wnd *k = wnd_get(kids[i]);
		if (k && !k->destroying) { k->destroying = 1; destroy_tree(kids[i]); }
	}
	send_msg(h, WM_NCDESTROY, 0, 0);
	Wnd *w = wnd_get(h);
	if (w) wnd_free(w);
}

API int32_t DestroyWindow(uint32_t h)
{
	static Wnd *list[MAXWND];
	Wnd *w = wnd_get(h);
	if (!w || w->destroying) return 0;
	w->destroying = 1;
	if (!is_child(w)) {   /* owned windows go first */
		uint32_t owned[64];
		int n = level(0, list), k = 0;
		for (int i = 0; i < n && k < 64; i++) if (list[i]->owner == h) owned[k++] = list[i]->h;
		for (int i = 0; i < k; i++) DestroyWindow(owned[i]);
	}
	if ((w = wnd_get(h)) && (w->style & WS_VISIBLE))
		set_pos(h, 0, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOZORDER | SWP_NOACTIVATE | SWP_HIDEWINDOW);
	if (!wnd_get(h)) return 1;
	if (focus_h && within(h, focus_h)) { uint32_t f = focus_h; focus_h = 0; send_msg(f, WM_KILLFOCUS, 0, 0); }
	if (capture_h && within(h, capture_h)) capture_h = 0;
	if (active_h == h) active_h = 0;
	destroy_tree(h);
	return 1;
}

/* ---- text ---- */

int32_t set_window_text(uint32_t h, const char *s)
{
	char *low = arena_strdup(s ? s : "");
	int32_t r = send_msg(h, WM_SETTEXT, 0, low_ptr(low));
	arena_free(low);
	return r != 0;
}

API int32_t SetWindowText(uint32_t h, const char *s) { return wnd_get(h) ? set_window_text(h, s) : 0; }

API int32_t GetWindowText(uint32_t h, char *buf, int32_t n)
{
	if (!buf || n <= 0 || !wnd_get(h)) return 0;
	char *low = arena_alloc(n);
	int32_t r = send_msg(h, WM_GETTEXT, n, low_ptr(low));
	if (r < 0) r = 0;
	if (r > n - 1) r = n - 1;
	memcpy(buf, low, r);
	buf[r] = 0;
	arena_free(low);
	return r;
}

API int32_t GetWindowTextLength(uint32_t h) { return send_msg(h, WM_GETTEXTLENGTH, 0, 0); }

/* ---- DefWindowProc ---- */

int32_t def_proc(uint32_t h, uint32_t msg, int32_t wp, int32_t lp)
{
	Wnd *w = wnd_get(h);
	if (!w) return 0;
	switch (msg) {
	case WM_NCCREATE: {
		CREATESTRUCT *cs = lp_ptr(lp);
		if (cs && (uintptr_t)cs->lpszName >= 0x10000) wnd_set_text(w, cs->lpszName, strlen(cs->lpszName));
		return 1;
	}
	case WM_SETTEXT: {
		const char *s = lp ? lp_ptr(lp) : "";
		wnd_set_text(w, s, strlen(s));
		return 1;
	}
	case WM_GETTEXT: {
		char *b = lp_ptr(lp);
		int32_t n = w->text ? (int32_t)strlen(w->text) : 0;
		if (!b || wp <= 0) return 0;
		if (n > wp - 1) n = wp - 1;
		memcpy(b, w->text ? w->text : "", n);
		b[n] = 0;
		return n;
	}
	case WM_GETTEXTLENGTH: return w->text ? (int32_t)strlen(w->text) : 0;
	case WM_CLOSE: DestroyWindow(h); return 0;
	case WM_WINDOWPOSCHANGED: {
		WINDOWPOS *p = lp_ptr(lp);
		if (!p) return 0;
		uint32_t flags = p->flags;
		if (!(flags & SWP_NOSIZE)) send_msg(h, WM_SIZE, size_type(w), MAKELONG(w->cx, w->cy));
		if (!(flags & SWP_NOMOVE) && (w = wnd_get(h))) send_msg(h, WM_MOVE, 0, MAKELONG(w->x, w->y));
		return 0;
	}
	case WM_ACTIVATE:
		if (LOWORD(wp) && !(w->style & WS_MINIMIZE)) set_focus(h);
		return 0;
	case WM_SETICON: {
		uint32_t *slot = wp == 1 ? &w->icon_big : &w->icon_small, old = *slot;
		*slot = (uint32_t)lp;
		return (int32_t)old;
	}
	case WM_GETICON: return (int32_t)(wp == 1 ? w->icon_big : w->icon_small);
	case WM_SHOWWINDOW:
		if (lp == 1 && (w->style & WS_VISIBLE)) { w->hidden_by_owner = 1; ShowWindow(h, 0); }             /* SW_PARENTCLOSING */
		else if (lp == 3 && w->hidden_by_owner) { w->hidden_by_owner = 0; ShowWindow(h, 4); }            /* SW_PARENTOPENING */
		return 0;
	case WM_SYSCOMMAND:
		switch (wp & 0xFFF0) {
		case 0xF060: send_msg(h, WM_CLOSE, 0, 0); break;   /* SC_CLOSE */
		case 0xF020: ShowWindow(h, 6); break;              /* SC_MINIMIZE */
		case 0xF030: ShowWindow(h, 3); break;              /* SC_MAXIMIZE */
		case 0xF120: ShowWindow(h, 9); break;              /* SC_RESTORE */
		}
		return 0;
	case WM_CANCELMODE:
		if (capture_h == h) release_capture();
		return 0;
	default:
		return 0;
	}
}

/* ---- the message queue ---- */

typedef struct { uint32_t hwnd, msg; int32_t wp, lp; uint32_t time; POINT pt; } QMsg;
#define QMAX 8192
static QMsg queue[QMAX];
static int qlen, quit_pending;
static int32_t quit_code;
static pthread_mutex_t qlock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t qcond = PTHREAD_COND_INITIALIZER;

uint32_t msg_time(void)
{
	struct timespec ts;
	clock_gettime(CLOCK_MONOTONIC, &ts);
	return (uint32_t)(ts.tv_sec * 1000 + ts.tv_nsec / 1000000);
}

static uint32_t msg_purge(uint32_t h)
{
	int k = 0;
	pthread_mutex_lock(&qlock);
	for (int i = 0; i < qlen; i++) if (queue[i].hwnd != h) queue[k++] = queue[i];
	qlen = k;
	pthread_mutex_unlock(&qlock);
	return 0;
}

API int32_t PostMessage(uint32_t h, uint32_t msg, int32_t wp, int32_t lp)
{
	if (h && !wnd_get(h)) return 0;
	pthread_mutex_lock(&qlock);
	int ok = qlen < QMAX;
	if (ok) queue[qlen++] = (QMsg){ h, msg, wp, lp, msg_time(), cursor };
	pthread_cond_broadcast(&qcond);
	pthread_mutex_unlock(&qlock);
	return ok;
}

API void PostQuitMessage(int32_t code)
{
	pthread_mutex_lock(&qlock);
	quit_pending = 1;
	quit_code = code;
	pthread_cond_broadcast(&qcond);
	pthread_mutex_unlock(&qlock);
}

/* posted messages first, in order; WM_QUIT once none is left */
API int32_t PeekMessage(MSG *m, uint32_t h, uint32_t lo, uint32_t hi, uint32_t remove)
{
	int found = 0;
	pthread_mutex_lock(&qlock);
	for (int i = 0; i < qlen; i++) {
		QMsg *q = &queue[i];
		if (h == 0xFFFFFFFFu ? q->hwnd != 0 : h && q->hwnd != h && !IsChild(h, q->hwnd)) continue;
		if ((lo || hi) && (q->msg < lo || q->msg > hi)) continue;
		if (m) *m = (MSG){ q->hwnd, q->msg, q->wp, q->lp, q->time, q->pt };
		if (remove & 1) memmove(q, q + 1, (qlen-- - i - 1) * sizeof *q);
		found = 1;
		break;
	}
	if (!found && quit_pending) {
		if (m) *m = (MSG){ 0, WM_QUIT, quit_code, 0, msg_time(), cursor };
		if (remove & 1) quit_pending = 0;
		found = 1;
	}
	pthread_mutex_unlock(&qlock);
	return found;
}

/* returns at once when a message waits, else after at most 10 ms, so a loop without input keeps turning */
API int32_t WaitMessage(void)
{
	pthread_mutex_lock(&qlock);
	if (!qlen && !quit_pending) {
		struct timespec ts;
		clock_gettime(CLOCK_REALTIME, &ts);
		ts.tv_nsec += 10 * 1000000;
		if (ts.tv_nsec >= 1000000000) { ts.tv_sec++; ts.tv_nsec -= 1000000000; }
		pthread_cond_timedwait(&qcond, &qlock, &ts);
	}
	pthread_mutex_unlock(&qlock);
	return 1;
}

API int32_t GetMessage(MSG *m, uint32_t h, uint32_t lo, uint32_t hi)
{
	while (!PeekMessage(m, h, lo, hi, 1)) WaitMessage();
	return m->message != WM_QUIT;
}

API int32_t TranslateMessage(const MSG *m)
{
	if (!m || (m->message != WM_KEYDOWN && m->message != WM_SYSKEYDOWN && m->message != WM_KEYUP && m->message != 0x105))
		return 0;
	uint32_t vk = (uint32_t)m->wParam;
	int c = -1;
	if ((vk >= '0' && vk <= '9') || vk == ' ' || vk == 8 || vk == 9 || vk == 13 || vk == 27) c = (int)vk;
	else if (vk >= 'A' && vk <= 'Z') c = (int)vk + 32;
	else if (vk >= 0x60 && vk <= 0x69) c = '0' + (int)(vk - 0x60);   /* numeric keypad */
	else if (vk == 0x6D || vk == 0xBD) c = '-';
	else if (vk == 0x6E || vk == 0xBE) c = '.';
	else if (vk == 0xBC) c = ',';
	if (c >= 0 && (m->message == WM_KEYDOWN || m->message == WM_SYSKEYDOWN))
		PostMessage(m->hwnd, m->message == WM_KEYDOWN ? WM_CHAR : WM_SYSCHAR, c, m->lParam);
	return 1;
}

API int32_t DispatchMessage(const MSG *m)
{
	return m ? send_msg(m->hwnd, m->message, m->wParam, m->lParam) : 0;
}

API uint32_t RegisterWindowMessage(const char *name)
{
	static char *names[256];
	static int n;
	int i;
	if (!name || !*name) return 0;
	for (i = 0; i < n && strcasecmp(names[i], name); i++) {}
	if (i == n) {
		if (n == 256) return 0;
		names[n++] = strdup(name);
	}
	return 0xC100 + (uint32_t)i;
}

/* ---- menus: the system menu's items, SetMenu's handle ---- */

#define MENU_BASE 0x00E00000u
static struct { int used, n; uint32_t ids[8]; } menus[256];

API uint32_t GetSystemMenu(uint32_t h, int32_t revert)
{
	static const uint32_t items[] = { 0xF120, 0xF010, 0xF000, 0xF020, 0xF030, 0, 0xF060 };
	Wnd *w = wnd_get(h);
	if (!w) return 0;
	if (revert) {
		if (w->sysmenu) menus[w->sysmenu - MENU_BASE].used = 0;
		w->sysmenu = 0;
		return 0;
	}
	for (uint32_t i = 1; !w->sysmenu && i < 256; i++) {
		if (menus[i].used) continue;
		menus[i].used = 1;
		menus[i].n = sizeof items / sizeof *items;
		memcpy(menus[i].ids, items, sizeof items);
		w->sysmenu = MENU_BASE + i;
	}
	return w->sysmenu;
}

API int32_t DeleteMenu(uint32_t menu, uint32_t pos, uint32_t flags)
{
	uint32_t i = menu - MENU_BASE, k;
	if (i == 0 || i >= 256 || !menus[i].used) return 0;
	if (flags & 0x400) k = pos;   /* MF_BYPOSITION */
	else for (k = 0; k < (uint32_t)menus[i].n && menus[i].ids[k] != pos; k++) {}
	if (k >= (uint32_t)menus[i].n) return 0;
	memmove(&menus[i].ids[k], &menus[i].ids[k + 1], (menus[i].n - k - 1) * sizeof menus[i].ids[0]);
	menus[i].n--;
	return 1;
}

API int32_t SetMenu(uint32_t h, uint32_t menu)
{
	Wnd *w = wnd_get(h);
	if (!w || is_child(w)) return 0;
	w->menu = menu;
	return 1;
}

API uint32_t GetMenu(uint32_t h) { Wnd *w = wnd_get(h); return w && !is_child(w) ? w->menu : 0; }

/* ---- cursors and icons: the system ones exist; the program has no resources of its own ---- */

#define CURSOR_BASE 0x00C00000u
#define ICON_BASE 0x00C10000u

static int system_cursor(int32_t id) { return (id >= 32512 && id <= 32516) || (id >= 32640 && id <= 32651); }

API uint32_t LoadCursor(int32_t hinst, int32_t id)
{
	return hinst == 0 && system_cursor(id) ? CURSOR_BASE + (uint32_t)id : 0;
}

API int32_t DestroyCursor(uint32_t h) { return h >= CURSOR_BASE && system_cursor((int32_t)(h - CURSOR_BASE)); }

API uint32_t LoadIcon(int32_t hinst, int64_t name)   /* name: an IDI_ number, or a resource name */
{
	uint32_t hi = (uint32_t)((uint64_t)name >> 32);
	int32_t id = (int32_t)name;
	if (hi != 0 && hi != 0xFFFFFFFFu) return 0;
	return hinst == 0 && id >= 32512 && id <= 32518 ? ICON_BASE + (uint32_t)id : 0;
}

/* ---- the error message box: printed, answered with its default button ---- */

API int32_t MessageBox(uint32_t h, const char *text, const char *caption, uint32_t type)
{
	static const int32_t buttons[7][3] = { { 1 }, { 1, 2 }, { 3, 4, 5 }, { 6, 7, 2 }, { 6, 7 }, { 4, 2 }, { 2, 10, 11 } };
	static const int count[7] = { 1, 2, 3, 3, 2, 2, 3 };
	(void)h;
	fprintf(stderr, "%s: %s\n", caption ? caption : "Error", text ? text : "");
	fflush(stderr);
	int kind = (type & 0xF) < 7 ? (int)(type & 0xF) : 0, def = (int)((type >> 8) & 0xF);
	return buttons[kind][def < count[kind] ? def : 0];
}

/* ---- system metrics, parameters, keyboard, monitors ---- */

int32_t screen_metric(int i)
{
	switch (i) {
	case 0: case 16: case 78: return SCREEN_W;                 /* SM_CXSCREEN, CXFULLSCREEN, CXVIRTUALSCREEN */
	case 1: case 79: return SCREEN_H;                          /* SM_CYSCREEN, CYVIRTUALSCREEN */
	case 17: return SCREEN_H - TASKBAR_H - 19;                 /* SM_CYFULLSCREEN */
	case 2: case 3: case 9: case 10: case 20: case 21: return 16;   /* scroll bars and thumbs */
	case 4: case 15: return 19;                                /* SM_CYCAPTION, SM_CYMENU */
	case 5: case 6: return 1;                                  /* SM_CXBORDER, SM_CYBORDER */
	case 7: case 8: return 3;                                  /* SM_CXDLGFRAME, SM_CYDLGFRAME */
	case 11: case 12: case 13: case 14: return 32;             /* icons, cursors */
	case 19: case 75: case 80: case 81: return 1;              /* mouse, wheel, one monitor, same format */
	case 28: case 34: return 112;                              /* SM_CXMIN, SM_CXMINTRACK */
	case 29: case 35: return 27;                               /* SM_CYMIN, SM_CYMINTRACK */
	case 30: case 31: case 54: case 55: return 18;             /* caption and menu buttons */
	case 32: case 33: return 4;                                /* SM_CXFRAME, SM_CYFRAME */
	case 36: case 37: case 68: case 69: return 4;              /* double-click and drag rectangles */
	case 38: case 39: return 75;                               /* icon spacing */
	case 43: return 3;                                         /* SM_CMOUSEBUTTONS */
	case 45: case 46: return 2;                                /* SM_CXEDGE, SM_CYEDGE */
	case 49: case 50: return 16;                               /* small icons */
	case 51: return 15;                                        /* SM_CYSMCAPTION */
	case 52: return 12; case 53: return 15;                    /* SM_CXSMSIZE, SM_CYSMSIZE */
	case 59: return SCREEN_W + 12; case 60: return SCREEN_H + 12;   /* max track size */
	case 61: return SCREEN_W + 8; case 62: return SCREEN_H - TASKBAR_H + 8;   /* maximized size */
	default: return 0;
	}
}

API int32_t GetSystemMetrics(int32_t i) { return screen_metric(i); }

static int32_t min_animate;

API int32_t SystemParametersInfo(uint32_t action, uint32_t param, void *pv, uint32_t winini)
{
	(void)winini;
	switch (action) {
	case 31:   /* SPI_GETICONTITLELOGFONT */
		if (!pv || (param && param < sizeof(LOGFONT))) return 0;
		default_logfont(pv, -11, "Tahoma");
		return 1;
	case 41: { /* SPI_GETNONCLIENTMETRICS */
		NONCLIENTMETRICS *m = pv;
		if (!m || m->cbSize != sizeof *m) return 0;
		m->iBorderWidth = 1; m->iScrollWidth = m->iScrollHeight = 16;
		m->iCaptionWidth = m->iCaptionHeight = 18; m->iSmCaptionWidth = 12; m->iSmCaptionHeight = 15;
		m->iMenuWidth = m->iMenuHeight = 18;
		default_logfont(&m->lfCaptionFont, -11, "Tahoma");
		m->lfCaptionFont.lfWeight = 700;
		default_logfont(&m->lfSmCaptionFont, -11, "Tahoma");
		default_logfont(&m->lfMenuFont, -11, "Tahoma");
		default_logfont(&m->lfStatusFont, -11, "Tahoma");
		default_logfont(&m->lfMessageFont, -11, "Tahoma");
		return 1;
	}
	case 48:   /* SPI_GETWORKAREA */
		if (!pv) return 0;
		*(RECT *)pv = (RECT){ 0, 0, SCREEN_W, SCREEN_H - TASKBAR_H };
		return 1;
	case 72: case 73: { /* SPI_GETANIMATION, SPI_SETANIMATION */
		ANIMATIONINFO *a = pv;
		if (!a || a->cbSize != sizeof *a) return 0;
		if (action == 72) a->iMinAnimate = min_animate; else min_animate = a->iMinAnimate;
		return 1;
	}
	case 104:  /* SPI_GETWHEELSCROLLLINES */
		if (!pv) return 0;
		*(int32_t *)pv = 3;
		return 1;
	default:
		return 0;
	}
}

#define KB_LAYOUT 0x04090409u   /* en-US */
API uint32_t GetKeyboardLayout(uint32_t tid) { (void)tid; return KB_LAYOUT; }

API uint32_t GetKeyboardLayoutList(int32_t n, uint32_t *list)
{
	if (n > 0 && list) list[0] = KB_LAYOUT;
	return 1;
}

#define HMONITOR_PRIMARY 0x00650001

static int32_t monitor_for(const RECT *r, uint32_t flags)
{
	if (r->right > 0 && r->bottom > 0 && r->left < SCREEN_W && r->top < SCREEN_H) return HMONITOR_PRIMARY;
	return (flags & 3) ? HMONITOR_PRIMARY : 0;   /* MONITOR_DEFAULTTOPRIMARY / DEFAULTTONEAREST */
}

API int32_t MonitorFromRect(const RECT *r, uint32_t flags) { return r ? monitor_for(r, flags) : 0; }

API int32_t MonitorFromPoint(POINT p, uint32_t flags)
{
	RECT r = { p.x, p.y, p.x + 1, p.y + 1 };
	return monitor_for(&r, flags);
}

API int32_t MonitorFromWindow(uint32_t h, uint32_t flags)
{
	RECT r;
	if (!GetWindowRect(h, &r)) return (flags & 3) ? HMONITOR_PRIMARY : 0;
	if (r.right == r.left) r.right++;
	if (r.bottom == r.top) r.bottom++;
	return monitor_for(&r, flags);
}

API int32_t GetMonitorInfo(int32_t hmon, MONITORINFO *mi)
{
	if (hmon != HMONITOR_PRIMARY || !mi || mi->cbSize < sizeof *mi) return 0;
	mi->rcMonitor = (RECT){ 0, 0, SCREEN_W, SCREEN_H };
	mi->rcWork = (RECT){ 0, 0, SCREEN_W, SCREEN_H - TASKBAR_H };
	mi->dwFlags = 1;   /* MONITORINFOF_PRIMARY */
	if (mi->cbSize >= sizeof *mi + 32) strcpy((char *)(mi + 1), "\\\\.\\DISPLAY1");   /* MONITORINFOEX */
	return 1;
}

typedef int32_t (*MONITORENUMPROC)(int32_t, uint32_t, RECT, int32_t);   /* TMonitorEnumProc takes the TRect by value */

API int32_t EnumDisplayMonitors(uint32_t hdc, const RECT *clip, MONITORENUMPROC proc, int32_t data)
{
	RECT r = { 0, 0, SCREEN_W, SCREEN_H };
	if (!proc) return 0;
	if (clip) {
		if (clip->left > r.left) r.left = clip->left;
		if (clip->top > r.top) r.top = clip->top;
		if (clip->right < r.right) r.right = clip->right;
		if (clip->bottom < r.bottom) r.bottom = clip->bottom;
		if (r.left >= r.right || r.top >= r.bottom) return 1;
	}
	proc(HMONITOR_PRIMARY, hdc, r, data);
	return 1;
}

/* GetProcAddress finds these for the code that checks whether they exist */
API int32_t AnimateWindow(uint32_t h, uint32_t time, uint32_t flags)
{
	(void)time;
	if (!wnd_get(h)) return 0;
	ShowWindow(h, (flags & 0x10000) ? 0 : (flags & 0x20000) ? 5 : 8);   /* AW_HIDE, AW_ACTIVATE */
	return 1;
}

API int32_t SetLayeredWindowAttributes(int32_t h, uint32_t key, uint8_t alpha, uint32_t flags)
{
	Wnd *w = wnd_get((uint32_t)h);
	(void)key; (void)alpha; (void)flags;
	return w && (w->exstyle & 0x80000);   /* WS_EX_LAYERED */
}

API int32_t InvalidateRect(uint32_t h, const RECT *r, int32_t erase) { (void)r; (void)erase; return h == 0 || wnd_get(h) != NULL; }
API int32_t UpdateWindow(uint32_t h) { return wnd_get(h) != NULL; }   /* nothing is ever invalid: no WM_PAINT */

/* the system classes of user32 exist from the start */
__attribute__((constructor)) static void user32_init(void)
{
	uint32_t c;
	register_class("EDIT", 0x88, (uintptr_t)edit_proc, 0);
	register_class("BUTTON", 0x8B, (uintptr_t)button_proc, 0);
	if ((c = LoadCursor(0, 32513))) cls_find("EDIT")->cursor = c;     /* IDC_IBEAM */
	if ((c = LoadCursor(0, 32512))) cls_find("BUTTON")->cursor = c;   /* IDC_ARROW */
}

/* Scroll bars (SB_HORZ 0, SB_VERT 1): the range, page and position a window keeps; nothing is drawn. */
static SCROLLINFO *scroll_bar(uint32_t h, int32_t bar)
{
	Wnd *w = wnd_get(h);
	return w && (bar == 0 || bar == 1) ? &w->bar[bar] : NULL;
}

static int32_t scroll_clamp(SCROLLINFO *b, int32_t pos)
{
	int32_t top = b->nMax - (b->nPage > 0 ? (int32_t)b->nPage - 1 : 0);
	if (pos > top) pos = top;
	return pos < b->nMin ? b->nMin : pos;
}

API int32_t SetScrollInfo(uint32_t h, int32_t bar, const SCROLLINFO *si, int32_t redraw)
{
	SCROLLINFO *b = scroll_bar(h, bar);
	if (!b) return 0;
	if (si->fMask & 1) { b->nMin = si->nMin; b->nMax = si->nMax; }     /* SIF_RANGE */
	if (si->fMask & 2) b->nPage = si->nPage;                           /* SIF_PAGE */
	if (si->fMask & 4) b->nPos = si->nPos;                             /* SIF_POS */
	b->nPos = scroll_clamp(b, b->nPos);
	return b->nPos;
}

API int32_t GetScrollInfo(uint32_t h, int32_t bar, SCROLLINFO *si)
{
	SCROLLINFO *b = scroll_bar(h, bar);
	if (!b) return 0;
	if (si->fMask & 1) { si->nMin = b->nMin; si->nMax = b->nMax; }
	if (si->fMask & 2) si->nPage = b->nPage;
	if (si->fMask & 4) si->nPos = b->nPos;
	if (si->fMask & 0x10) si->nTrackPos = b->nPos;                     /* SIF_TRACKPOS */
	return 1;
}

API int32_t GetScrollPos(uint32_t h, int32_t bar)
{
	SCROLLINFO *b = scroll_bar(h, bar);
	return b ? b->nPos : 0;
}

API int32_t SetScrollPos(uint32_t h, int32_t bar, int32_t pos, int32_t redraw)
{
	SCROLLINFO *b = scroll_bar(h, bar);
	int32_t old;
	if (!b) return 0;
	old = b->nPos;
	b->nPos = scroll_clamp(b, pos);
	return old;
}
