/* win32.h - shared declarations of the Win32 stand-in (libwin32.so).
 *
 * A plain stand-in for the Win32 DLLs the program imports (user32, gdi32, comctl32, kernel32,
 * advapi32, uxtheme, imm32, winspool.drv, version) so that it runs under Mono on Linux.
 * It is not Windows and it renders nothing: it keeps windows, messages, controls and GDI objects
 * as plain data and answers the calls the program makes from their arguments.
 *
 * Boundary rules (the C# side was written for 32-bit Windows):
 *  - handles are small integers (< 2^31); a window procedure is called as
 *    int32 proc(uint32 hwnd, uint32 msg, int32 wParam, int32 lParam);
 *  - every struct or string handed to managed code through a 32-bit lParam lies in a low arena
 *    mapped below 2 GiB (arena_alloc); window-procedure values returned through
 *    GWL_WNDPROC are small tags 0xFFFF0001.. that CallWindowProc maps back to the function;
 *  - Mono passes C# int arguments sign-extended to 64 bits, so an export that takes an lParam
 *    which may also come as an IntPtr reads it as int64 and tells the two apart.
 */
#ifndef WIN32_STANDIN_H
#define WIN32_STANDIN_H

#include <stdint.h>
#include <stddef.h>

#define API __attribute__((visibility("default")))

typedef int32_t (*WNDPROC)(uint32_t, uint32_t, int32_t, int32_t);

typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct { int32_t x, y; } POINT;
typedef struct { int32_t cx, cy; } SIZE;

#pragma pack(push, 1)
typedef struct { uint32_t hwnd, message; int32_t wParam, lParam; uint32_t time; POINT pt; } MSG; /* 28 */
typedef struct {
	void *lpCreateParams; int32_t hInstance; uint32_t hMenu, hwndParent;
	int32_t cy, cx, y, x, style; const char *lpszName, *lpszClass; uint32_t dwExStyle;
} CREATESTRUCT; /* 60 */
typedef struct { uint32_t hwnd, hwndInsertAfter; int32_t x, y, cx, cy; uint32_t flags; } WINDOWPOS; /* 28 */
typedef struct { uint32_t hwndFrom, idFrom; int32_t code; } NMHDR; /* 12 */
typedef struct { NMHDR hdr; int32_t iPos, iDelta; } NMUPDOWN; /* 20 */
typedef struct {
	uint32_t style; void *lpfnWndProc; int32_t cbClsExtra, cbWndExtra, hInstance;
	uint32_t hIcon, hCursor, hbrBackground; const char *lpszMenuName, *lpszClassName;
} WNDCLASS; /* 52: TWndClassInfo / tagWNDCLASS */
typedef struct {
	int32_t lfHeight, lfWidth, lfEscapement, lfOrientation, lfWeight;
	uint8_t lfItalic, lfUnderline, lfStrikeOut, lfCharSet, lfOutPrecision, lfClipPrecision, lfQuality, lfPitchAndFamily;
	char lfFaceName[32];
} LOGFONT; /* 60 */
typedef struct {
	int32_t tmHeight, tmAscent, tmDescent, tmInternalLeading, tmExternalLeading, tmAveCharWidth, tmMaxCharWidth,
		tmWeight, tmOverhang, tmDigitizedAspectX, tmDigitizedAspectY;
	char tmFirstChar, tmLastChar, tmDefaultChar, tmBreakChar;
	uint8_t tmItalic, tmUnderlined, tmStruckOut, tmPitchAndFamily, tmCharSet;
} TEXTMETRIC; /* 53 */
typedef struct {
	uint32_t cbSize; int32_t iBorderWidth, iScrollWidth, iScrollHeight, iCaptionWidth, iCaptionHeight;
	LOGFONT lfCaptionFont; int32_t iSmCaptionWidth, iSmCaptionHeight; LOGFONT lfSmCaptionFont;
	int32_t iMenuWidth, iMenuHeight; LOGFONT lfMenuFont, lfStatusFont, lfMessageFont;
} NONCLIENTMETRICS; /* 340 */
typedef struct { uint32_t dwOSVersionInfoSize, dwMajorVersion, dwMinorVersion, dwBuildNumber, dwPlatformId; char szCSDVersion[128]; } OSVERSIONINFO; /* 148 */
typedef struct {
	uint32_t cb; void *lpReserved, *lpDesktop, *lpTitle;
	uint32_t dwX, dwY, dwXSize, dwYSize, dwXCountChars, dwYCountChars, dwFillAttribute, dwFlags;
	uint16_t wShowWindow, cbReserved2; void *lpReserved2; int32_t hStdInput, hStdOutput, hStdError;
} STARTUPINFO; /* 84 */
typedef struct { uint32_t MaxCharSize; uint8_t DefaultChar[2]; uint8_t LeadByte[12]; } CPINFO; /* 18 */
typedef struct { uint32_t cbSize; RECT rcMonitor, rcWork; uint32_t dwFlags; } MONITORINFO; /* 40 */
typedef struct { uint32_t nSec, nInc; } UDACCEL;
typedef struct { uint32_t lbStyle, lbColor; int32_t lbHatch; } LOGBRUSH; /* 12 */
typedef struct { uint32_t dwSize, dwICC; } INITCOMMONCONTROLSEX;
typedef struct { uint32_t cbSize; int32_t iMinAnimate; } ANIMATIONINFO;
typedef struct { uint32_t cbSize, fMask; int32_t nMin, nMax; uint32_t nPage; int32_t nPos, nTrackPos; } SCROLLINFO; /* 28 */
#pragma pack(pop)

/* messages */
enum {
	WM_NULL = 0, WM_CREATE = 1, WM_DESTROY = 2, WM_MOVE = 3, WM_SIZE = 5, WM_ACTIVATE = 6, WM_SETFOCUS = 7,
	WM_KILLFOCUS = 8, WM_ENABLE = 0x0A, WM_SETREDRAW = 0x0B, WM_SETTEXT = 0x0C, WM_GETTEXT = 0x0D,
	WM_GETTEXTLENGTH = 0x0E, WM_CLOSE = 0x10, WM_QUIT = 0x12, WM_SHOWWINDOW = 0x18, WM_CANCELMODE = 0x1F,
	WM_WINDOWPOSCHANGING = 0x46, WM_WINDOWPOSCHANGED = 0x47, WM_NOTIFY = 0x4E, WM_SETICON = 0x80,
	WM_GETICON = 0x7F, WM_NCCREATE = 0x81, WM_NCDESTROY = 0x82, WM_GETDLGCODE = 0x87, WM_SETFONT = 0x30,
	WM_GETFONT = 0x31, WM_KEYDOWN = 0x100, WM_KEYUP = 0x101, WM_CHAR = 0x102, WM_SYSKEYDOWN = 0x104,
	WM_SYSCHAR = 0x106, WM_COMMAND = 0x111, WM_SYSCOMMAND = 0x112, WM_HSCROLL = 0x114, WM_VSCROLL = 0x115,
	WM_LBUTTONDOWN = 0x201, WM_LBUTTONUP = 0x202, WM_LBUTTONDBLCLK = 0x203, WM_CAPTURECHANGED = 0x215,
	CN_FIRST = 0xBC00, CN_LAST = 0xBFFF,
	EM_GETSEL = 0xB0, EM_SETSEL = 0xB1, EM_GETMODIFY = 0xB8, EM_SETMODIFY = 0xB9, EM_GETLINECOUNT = 0xBA,
	EM_LINEINDEX = 0xBB, EM_LINELENGTH = 0xC1, EM_REPLACESEL = 0xC2, EM_GETLINE = 0xC4, EM_LIMITTEXT = 0xC5,
	EM_LINEFROMCHAR = 0xC9, EM_SETREADONLY = 0xCF, EM_GETLIMITTEXT = 0xD5,
	BM_GETCHECK = 0xF0, BM_SETCHECK = 0xF1, BM_GETSTATE = 0xF2, BM_SETSTATE = 0xF3, BM_SETSTYLE = 0xF4, BM_CLICK = 0xF5,
	UDM_SETRANGE = 0x465, UDM_GETRANGE = 0x466, UDM_SETPOS = 0x467, UDM_GETPOS = 0x468, UDM_SETBUDDY = 0x469,
	UDM_GETBUDDY = 0x46A, UDM_SETACCEL = 0x46B, UDM_GETACCEL = 0x46C, UDM_SETBASE = 0x46D, UDM_GETBASE = 0x46E,
	UDM_SETRANGE32 = 0x46F, UDM_GETRANGE32 = 0x470, UDM_SETPOS32 = 0x471, UDM_GETPOS32 = 0x472,
};
/* styles */
#define WS_POPUP 0x80000000u
#define WS_CHILD 0x40000000u
#define WS_MINIMIZE 0x20000000u
#define WS_VISIBLE 0x10000000u
#define WS_DISABLED 0x08000000u
#define WS_MAXIMIZE 0x01000000u
#define ES_MULTILINE 0x0004u
#define ES_READONLY 0x0800u
#define UDS_WRAP 0x01u
#define UDS_SETBUDDYINT 0x02u
#define UDS_HORZ 0x40u
#define UDS_NOTHOUSANDS 0x80u
/* SetWindowPos */
#define SWP_NOSIZE 0x1u
#define SWP_NOMOVE 0x2u
#define SWP_NOZORDER 0x4u
#define SWP_NOACTIVATE 0x10u
#define SWP_SHOWWINDOW 0x40u
#define SWP_HIDEWINDOW 0x80u
#define SWP_NOSENDCHANGING 0x400u

#define MAKELONG(lo, hi) ((int32_t)(((uint32_t)(uint16_t)(lo)) | ((uint32_t)(uint16_t)(hi) << 16)))
#define LOWORD(v) ((uint16_t)((uint32_t)(v) & 0xFFFF))
#define HIWORD(v) ((uint16_t)((uint32_t)(v) >> 16))

/* a window */
typedef struct Cls Cls;
typedef struct Wnd {
	uint32_t h;                 /* 0: free slot */
	Cls *cls;
	uint32_t parent, owner, style, exstyle, tid;
	int32_t id, hinst, userdata;
	int32_t x, y, cx, cy;       /* in the parent's client area (child) or on the screen */
	int64_t z;                  /* order among siblings: lower is nearer the top */
	uintptr_t proc;             /* current window procedure */
	char *text;
	uint32_t menu, sysmenu, icon_big, icon_small, font;
	int destroying, hidden_by_owner;
	/* system controls (EDIT, BUTTON, msctls_updown32) */
	int sel0, sel1, modified, limit;
	int pushed;                 /* BUTTON: 1; up-down: +1 up arrow, -1 down arrow */
	int lower, upper, pos, base, naccel;
	uint32_t buddy;
	UDACCEL accel[8];
	SCROLLINFO bar[2];          /* SB_HORZ, SB_VERT: range, page and position */
} Wnd;

/* user32.c */
Wnd *wnd_get(uint32_t h);
int32_t send_msg(uint32_t h, uint32_t msg, int32_t wp, int32_t lp);
int32_t def_proc(uint32_t h, uint32_t msg, int32_t wp, int32_t lp);
void wnd_set_text(Wnd *w, const char *s, size_t n);
int32_t set_window_text(uint32_t h, const char *s);
void wnd_client_origin(Wnd *w, int32_t *x, int32_t *y);
uint32_t get_focus(void);
uint32_t set_focus(uint32_t h);
uint32_t get_capture(void);
uint32_t set_capture(uint32_t h);
int32_t release_capture(void);
uint32_t msg_time(void);
void register_class(const char *name, uint32_t style, uintptr_t proc, int32_t hinst);
int32_t screen_metric(int i);

/* controls.c */
int32_t edit_proc(uint32_t h, uint32_t msg, int32_t wp, int32_t lp);
int32_t button_proc(uint32_t h, uint32_t msg, int32_t wp, int32_t lp);
int32_t updown_proc(uint32_t h, uint32_t msg, int32_t wp, int32_t lp);

/* gdi32.c */
void font_metrics(const LOGFONT *lf, TEXTMETRIC *tm);
void default_logfont(LOGFONT *lf, int32_t height, const char *face);

/* kernel32.c: memory below 2 GiB */
void *arena_alloc(size_t n);   /* zeroed */
void arena_free(void *p);
char *arena_strdup(const char *s);
static inline int32_t low_ptr(const void *p) { return (int32_t)(uintptr_t)p; }
static inline void *lp_ptr(int32_t lp) { return (void *)(uintptr_t)(uint32_t)lp; }

#endif
