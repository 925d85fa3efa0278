/* kernel32.c - kernel32, advapi32 and version parts of the Win32 stand-in (libwin32.so).
 *
 * A plain stand-in for the Win32 DLLs (user32, gdi32, comctl32, kernel32, advapi32, uxtheme, imm32,
 * winspool.drv, version), not Windows; it renders nothing. Here: the low arena (memory below 2 GiB
 * for everything handed to managed code through a 32-bit parameter), modules, version and locale
 * answers, and a registry in which no key exists.
 */
#define _GNU_SOURCE
#include "win32.h"
#include <dlfcn.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/mman.h>
#include <sys/syscall.h>
#include <unistd.h>

/* ---- the low arena: a first-fit free list (K&R) over a region mapped below 2 GiB ---- */

typedef struct Blk { struct Blk *next; size_t units; } Blk; /* 16 bytes, keeps 16-byte alignment */
#define ARENA_SIZE (64u << 20)
static char *arena_top, *arena_end;
static Blk arena_base, *arena_freep;
static pthread_mutex_t arena_lock = PTHREAD_MUTEX_INITIALIZER;

static int arena_map(void)
{
	for (uintptr_t hint = 0x10000000; hint + ARENA_SIZE <= 0x80000000u; hint += 0x08000000) {
		void *p = mmap((void *)hint, ARENA_SIZE, PROT_READ | PROT_WRITE,
			MAP_PRIVATE | MAP_ANONYMOUS | MAP_NORESERVE | MAP_FIXED_NOREPLACE, -1, 0);
		if (p == MAP_FAILED) continue;
		if ((uintptr_t)p + ARENA_SIZE <= 0x80000000u) { arena_top = p; arena_end = arena_top + ARENA_SIZE; return 1; }
		munmap(p, ARENA_SIZE);   /* an old kernel took the address as a mere hint */
	}
	fprintf(stderr, "libwin32: cannot map memory below 2 GiB\n");
	return 0;
}

static void arena_free_locked(void *ap)
{
	Blk *bp = (Blk *)ap - 1, *p;
	for (p = arena_freep; !(bp > p && bp < p->next); p = p->next)
		if (p >= p->next && (bp > p || bp < p->next)) break;
	if (bp + bp->units == p->next) { bp->units += p->next->units; bp->next = p->next->next; }
	else bp->next = p->next;
	if (p + p->units == bp) { p->units += bp->units; p->next = bp->next; }
	else p->next = bp;
	arena_freep = p;
}

void *arena_alloc(size_t n)
{
	size_t units = (n + sizeof(Blk) - 1) / sizeof(Blk) + 1;
	void *res = NULL;
	pthread_mutex_lock(&arena_lock);
	if (!arena_freep) {
		arena_base.next = arena_freep = &arena_base;
		arena_base.units = 0;
		if (!arena_map()) goto out;
	}
	for (Blk *prev = arena_freep, *p = prev->next;; prev = p, p = p->next) {
		if (p->units >= units) {
			if (p->units == units) prev->next = p->next;
			else { p->units -= units; p += p->units; p->units = units; }
			arena_freep = prev;
			res = p + 1;
			break;
		}
		if (p == arena_freep) {   /* wrapped around: take more from the mapping */
			size_t more = units < 4096 ? 4096 : units;
			if (!arena_top || (size_t)(arena_end - arena_top) < more * sizeof(Blk)) break;
			Blk *nb = (Blk *)arena_top;
			arena_top += more * sizeof(Blk);
			nb->units = more;
			arena_free_locked(nb + 1);
			p = arena_freep;
		}
	}
out:
	pthread_mutex_unlock(&arena_lock);
	if (res) memset(res, 0, (((Blk *)res - 1)->units - 1) * sizeof(Blk));
	else fprintf(stderr, "libwin32: low arena exhausted (%zu bytes asked)\n", n);
	return res;
}

void arena_free(void *p)
{
	if (!p) return;
	pthread_mutex_lock(&arena_lock);
	arena_free_locked(p);
	pthread_mutex_unlock(&arena_lock);
}

char *arena_strdup(const char *s)
{
	size_t n = s ? strlen(s) : 0;
	char *d = arena_alloc(n + 1);
	if (d && n) memcpy(d, s, n);
	return d;
}

/* LocalAlloc/LocalFree: fixed memory, always below 2 GiB, so that a pointer the C# side puts into
 * a 32-bit lParam survives the trip (LMEM_ZEROINIT or not, the block comes zeroed). */
API void *LocalAlloc(uint32_t flags, size_t bytes) { (void)flags; return arena_alloc(bytes ? bytes : 1); }
API void *LocalFree(void *p) { arena_free(p); return NULL; }

/* ---- modules ---- */

static const struct { const char *name; int32_t handle; } modules[] = {
	{ "user32", 0x7E410000 }, { "gdi32", 0x77F10000 }, { "kernel32", 0x7C800000 }, { "advapi32", 0x77DD0000 },
	{ "comctl32", 0x773D0000 }, { "version", 0x77C00000 },
};

static int32_t module_by_name(const char *name)
{
	char base[64];
	const char *s = strrchr(name, '\\');
	s = s ? s + 1 : name;
	size_t n = strcspn(s, ".");
	if (n >= sizeof base) return 0;
	memcpy(base, s, n); base[n] = 0;
	for (size_t i = 0; i < sizeof modules / sizeof *modules; i++)
		if (!strcasecmp(base, modules[i].name)) return modules[i].handle;
	return 0;
}

static int known_module(int32_t h)
{
	for (size_t i = 0; i < sizeof modules / sizeof *modules; i++)
		if (modules[i].handle == h) return 1;
	return 0;
}

API int32_t GetModuleHandle(const char *name) { return name ? module_by_name(name) : 0x00400000; }

/* The address of this library's own export of that name (MonitorFromWindow, AnimateWindow, ...). */
API void *GetProcAddress(int32_t module, const char *name)
{
	static void *self;
	if (!known_module(module) || (uintptr_t)name < 0x10000) return NULL;
	if (!self) {
		Dl_info info;
		if (dladdr((void *)GetProcAddress, &info)) self = dlopen(info.dli_fname, RTLD_LAZY | RTLD_NOLOAD);
		if (!self) return NULL;
	}
	return dlsym(self, name);
}

/* Modules the stand-in serves are "loaded"; anything else (uxtheme.dll, imm32.dll, ...) is absent,
 * so the code stands themes and the IME aside. */
API int32_t LoadLibrary(const char *name) { return name ? module_by_name(name) : 0; }
API int32_t FreeLibrary(int32_t h) { return known_module(h); }

/* ---- version, locale, process ---- */

#define VER_MAJOR 5
#define VER_MINOR 1
#define VER_BUILD 2600
API uint32_t GetVersion(void) { return (uint32_t)VER_BUILD << 16 | VER_MINOR << 8 | VER_MAJOR; }

API int32_t GetVersionEx(OSVERSIONINFO *vi)
{
	if (!vi || vi->dwOSVersionInfoSize < offsetof(OSVERSIONINFO, szCSDVersion)) return 0;
	vi->dwMajorVersion = VER_MAJOR; vi->dwMinorVersion = VER_MINOR;
	vi->dwBuildNumber = VER_BUILD; vi->dwPlatformId = 2;   /* VER_PLATFORM_WIN32_NT */
	if (vi->dwOSVersionInfoSize >= sizeof *vi) snprintf(vi->szCSDVersion, sizeof vi->szCSDVersion, "Service Pack 3");
	return 1;
}

/* An English (United States), code page 1252 locale, whatever LCID is asked. */
API int32_t GetLocaleInfo(uint32_t lcid, uint32_t lctype, char *buf, int32_t cch)
{
	static const struct { uint32_t type; const char *value; } info[] = {
		{ 0x0001, "0409" }, { 0x0003, "ENU" }, { 0x0005, "1" }, { 0x0006, "United States" },
		{ 0x000B, "437" }, { 0x000C, "," }, { 0x000E, "." }, { 0x000F, "," }, { 0x0014, "$" },
		{ 0x0019, "2" }, { 0x001D, "/" }, { 0x001E, ":" }, { 0x001F, "M/d/yyyy" },
		{ 0x0020, "dddd, MMMM dd, yyyy" }, { 0x0028, "AM" }, { 0x0029, "PM" }, { 0x0059, "en" },
		{ 0x005A, "US" }, { 0x1001, "English" }, { 0x1002, "United States" },
		{ 0x1003, "h:mm:ss tt" }, { 0x1004, "1252" }, { 0x1009, "1" },
	};
	(void)lcid;
	lctype &= ~0x80000000u;   /* LOCALE_NOUSEROVERRIDE */
	for (size_t i = 0; i < sizeof info / sizeof *info; i++) {
		if (info[i].type != lctype) continue;
		int32_t need = (int32_t)strlen(info[i].value) + 1;
		if (cch == 0) return need;
		if (!buf || cch < need) return 0;
		memcpy(buf, info[i].value, need);
		return need;
	}
	return 0;
}

API uint32_t GetACP(void) { return 1252; }

API int32_t GetCPInfo(uint32_t cp, CPINFO *ci)
{
	static const uint8_t lead932[] = { 0x81, 0x9F, 0xE0, 0xFC }, lead_dbcs[] = { 0x81, 0xFE };
	if (!ci) return 0;
	memset(ci, 0, sizeof *ci);
	ci->DefaultChar[0] = '?';
	if (cp == 932) { ci->MaxCharSize = 2; memcpy(ci->LeadByte, lead932, sizeof lead932); }
	else if (cp == 936 || cp == 949 || cp == 950) { ci->MaxCharSize = 2; memcpy(ci->LeadByte, lead_dbcs, sizeof lead_dbcs); }
	else if (cp == 65001) ci->MaxCharSize = 4;
	else if ((cp >= 1250 && cp <= 1258) || cp == 437 || cp == 850 || cp == 0 || cp == 1) ci->MaxCharSize = 1;
	else return 0;
	return 1;
}

API int32_t MulDiv(int32_t a, int32_t b, int32_t c)
{
	if (c == 0) return -1;
	int64_t p = (int64_t)a * b, q = p / c, r = p % c;
	if (r && 2 * (r < 0 ? -r : r) >= (c < 0 ? -(int64_t)c : c)) q += ((p < 0) != (c < 0)) ? -1 : 1;
	if (q > INT32_MAX || q < INT32_MIN) return -1;
	return (int32_t)q;
}

API void GetStartupInfo(STARTUPINFO *si)
{
	if (!si) return;
	memset(si, 0, sizeof *si);
	si->cb = sizeof *si;   /* dwFlags 0: no STARTF_USESHOWWINDOW */
}

API uint32_t GetCurrentThreadId(void) { return (uint32_t)syscall(SYS_gettid); }

static uint32_t error_mode;
API uint32_t SetErrorMode(uint32_t mode) { uint32_t old = error_mode; error_mode = mode; return old; }

/* ---- advapi32: a registry in which no key exists ---- */

static int predefined_key(uint32_t k) { return k >= 0x80000000u && k <= 0x80000006u; }

API int32_t RegOpenKeyEx(uint32_t key, const char *sub, uint32_t opts, uint32_t sam, uint32_t *result)
{
	(void)opts; (void)sam;
	if (result) *result = 0;
	if (!predefined_key(key)) return 6;                 /* ERROR_INVALID_HANDLE */
	if (!sub || !*sub) { if (result) *result = key; return 0; }
	return 2;                                           /* ERROR_FILE_NOT_FOUND */
}

API int32_t RegCloseKey(uint32_t key) { return predefined_key(key) ? 0 : 6; }

/* ---- version: no file carries version information ---- */

API uint32_t GetFileVersionInfoSize(const char *file, uint32_t *handle)
{
	(void)file;
	if (handle) *handle = 0;
	return 0;
}
