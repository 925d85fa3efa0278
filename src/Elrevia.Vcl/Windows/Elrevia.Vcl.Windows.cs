/*
 * Declares native Win32 entry points from advapi32, kernel32, version, gdi32 and user32 as static
 * extern members of one partial class, and adds a few managed helpers that pack and unpack words
 * and points. Most handles are passed as uint values marked with handle attributes, a few as int,
 * and many functions report success as a LongBool. Several functions appear as overloads that
 * differ only in how one pointer argument is typed: a struct by ref, an array or a raw IntPtr. The
 * IntPtr forms let callers pass IntPtr.Zero where the API accepts null, or ask for a required size
 * before allocating a buffer. The static constructor forces two other Unit classes to initialize,
 * in a fixed order, before this class's Initialization runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Types;


namespace Elrevia.Vcl.Windows
{
  public partial class Unit 
  {

    /// <summary>
    /// Releases a key handle returned by RegOpenKeyEx, RegCreateKeyEx or RegConnectRegistry, and
    /// each successful open needs one matching close. Like the other registry calls here, it
    /// returns a Win32 error code directly, 0 for success, instead of relying on the thread's
    /// last-error value.
    /// </summary>
    [DllImport("advapi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int RegCloseKey([HKEY] uint hKey);

    /// <summary>
    /// Opens a predefined root key on the machine named by lpMachineName, where a null name means
    /// the local computer. The handle comes back through phkResult and must later be closed with
    /// RegCloseKey.
    /// </summary>
    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int RegConnectRegistry(string lpMachineName, [HKEY] uint hKey, [HKEY] out uint phkResult);

    /// <summary>
    /// Creates the subkey, or opens it if it already exists, and lpdwDisposition reports which of
    /// the two happened. lpClass and lpSecurityAttributes are raw pointers, so IntPtr.Zero selects
    /// the defaults. samDesired limits the returned handle to the access it asks for.
    /// </summary>
    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int RegCreateKeyEx([HKEY] uint hKey, string lpSubKey, uint Reserved, System.IntPtr lpClass, uint dwOptions, uint samDesired, System.IntPtr lpSecurityAttributes, [HKEY] out uint phkResult, out uint lpdwDisposition);

    /// <summary>
    /// The subkey being deleted must have no subkeys of its own, so removing a tree means
    /// enumerating the children and deleting them first, deepest first.
    /// </summary>
    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int RegDeleteKey([HKEY] uint hKey, string lpSubKey);

    /// <summary>
    /// Removes one named value, and a null or empty name targets the key's default value.
    /// </summary>
    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int RegDeleteValue([HKEY] uint hKey, string lpValueName);

    /// <summary>
    /// Returns the subkey at position dwIndex, so callers loop from 0 upward until a nonzero
    /// no-more-items code ends the walk. lpcbName counts characters. On entry it is the builder's
    /// capacity including the terminator, and on return it is the name's length without it, so it
    /// must be reset before every call. Adding or deleting subkeys during the loop can shift the
    /// indices.
    /// </summary>
    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int RegEnumKeyEx([HKEY] uint hKey, uint dwIndex, StringBuilder lpName, ref uint lpcbName, System.IntPtr lpReserved, StringBuilder lpClass, System.IntPtr lpcbClass, System.IntPtr lpftLastWriteTime);

    /// <summary>
    /// Uses the same index-based walk as RegEnumKeyEx, but over value names. Type, data and data
    /// size are raw pointers, so passing IntPtr.Zero for all three lists only the names.
    /// </summary>
    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int RegEnumValue([HKEY] uint hKey, uint dwIndex, StringBuilder lpValueName, ref uint lpcbValueName, System.IntPtr lpReserved, System.IntPtr lpType, System.IntPtr lpData, System.IntPtr lpcbData);

    /// <summary>
    /// Blocks until the key's pending changes are written to disk. Other readers see the changes
    /// without this call, so it only matters for durability.
    /// </summary>
    [DllImport("advapi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int RegFlushKey([HKEY] uint hKey);

    /// <summary>
    /// Mounts a hive file as lpSubKey under hKey, and the hive stays mounted until RegUnLoadKey
    /// detaches it. The calling process needs the backup and restore privileges enabled.
    /// </summary>
    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int RegLoadKey([HKEY] uint hKey, string lpSubKey, string lpFile);

    /// <summary>
    /// Opens only an existing subkey and fails rather than creating it. The handle carries only the
    /// rights requested in samDesired, so a write through a handle opened for reading fails with an
    /// access error.
    /// </summary>
    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int RegOpenKeyEx([HKEY] uint hKey, string lpSubKey, uint ulOptions, uint samDesired, [HKEY] out uint phkResult);

    /// <summary>
    /// Reports the counts and longest lengths for a key in a single call. The subkey count and
    /// longest subkey name come back through ref parameters, which callers must initialize, and the
    /// other results come back through out parameters. Name lengths are in characters and exclude
    /// the terminator, so a reported length of 11 needs a buffer of 12.
    /// </summary>
    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int RegQueryInfoKey([HKEY] uint hKey, System.IntPtr lpClass, System.IntPtr lpcbClass, System.IntPtr lpReserved, ref uint lpcSubKeys, ref uint lpcbMaxSubKeyLen, System.IntPtr lpcbMaxClassLen, out uint lpcValues, out uint lpcbMaxValueNameLen, out uint lpcbMaxValueLen, System.IntPtr lpcbSecurityDescriptor, out _FILETIME lpftLastWriteTime);

    /// <summary>
    /// Reads a value into a byte array the caller has sized. lpcbData is in bytes both ways: on
    /// entry it is the array length, and on return it is the number of bytes written. If the array
    /// is too small, the call fails with a more-data code and lpcbData holds the size needed.
    /// </summary>
    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int RegQueryValueEx([HKEY] uint hKey, string lpValueName, System.IntPtr lpReserved, out uint lpType, [In, Out] byte[] lpData, ref uint lpcbData);

    /// <summary>
    /// Passing IntPtr.Zero for lpData returns only the type and the required byte count, the usual
    /// first step before allocating an array for the byte[] overload.
    /// </summary>
    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int RegQueryValueEx([HKEY] uint hKey, string lpValueName, System.IntPtr lpReserved, out uint lpType, System.IntPtr lpData, ref uint lpcbData);

    /// <summary>
    /// Reads string data straight into a StringBuilder, but lpcbData is still a byte count. Under
    /// the wide entry point, a 10-character string plus its terminator needs 22 bytes, and the
    /// builder's capacity must cover 11 characters. lpType is a raw pointer here, so IntPtr.Zero
    /// skips reporting the type.
    /// </summary>
    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int RegQueryValueEx([HKEY] uint hKey, string lpValueName, System.IntPtr lpReserved, System.IntPtr lpType, [In, Out] StringBuilder lpData, ref int lpcbData);

    /// <summary>
    /// Makes the key's hive use lpNewFile from the next system start and keeps the current file as
    /// lpOldFile. Like RegLoadKey, it needs the restore privilege.
    /// </summary>
    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int RegReplaceKey([HKEY] uint hKey, string lpSubKey, string lpNewFile, string lpOldFile);

    /// <summary>
    /// Overwrites the key's subtree with the contents of a file written by RegSaveKey, and dwFlags
    /// selects variants such as a volatile restore.
    /// </summary>
    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int RegRestoreKey([HKEY] uint hKey, string lpFile, uint dwFlags);

    /// <summary>
    /// Writes the key and its subtree to lpFile. The file must not already exist, and the caller
    /// needs the backup privilege.
    /// </summary>
    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int RegSaveKey([HKEY] uint hKey, string lpFile, System.IntPtr lpSecurityAttributes);

    /// <summary>
    /// Stores cbData bytes of lpData with the type dwType. For string types the count includes the
    /// terminator, so a 5-character string under the wide entry point needs 12 bytes.
    /// </summary>
    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int RegSetValueEx([HKEY] uint hKey, string lpValueName, uint Reserved, uint dwType, [In] byte[] lpData, uint cbData);

    /// <summary>
    /// Detaches a hive that RegLoadKey mounted, using the same root key and subkey name.
    /// </summary>
    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int RegUnLoadKey([HKEY] uint hKey, string lpSubKey);

    /// <summary>
    /// Closes kernel object handles, such as those returned by CreateEvent and CreateThread, which
    /// are passed as int here. Each handle is closed once.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool CloseHandle(int hObject);

    /// <summary>
    /// Returns an event handle as int, or 0 on failure. bManualReset chooses between an event that
    /// stays signaled until it is reset and one that releases a single waiter and then resets
    /// itself. Naming an event that already exists opens it instead of creating a new one.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int CreateEvent(System.IntPtr lpEventAttributes, LongBool bManualReset, LongBool bInitialState, string lpName);

    /// <summary>
    /// Starts a native thread that runs the delegate marshalled as lpStartAddress. The marshaller
    /// only keeps the delegate alive for the call itself, so the caller must hold a reference for
    /// as long as the thread can run. The returned handle needs CloseHandle, and lpThreadId
    /// receives the thread's id.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int CreateThread(System.IntPtr lpThreadAttributes, uint dwStackSize, TFNThreadStartRoutine lpStartAddress, System.IntPtr lpParameter, uint dwCreationFlags, out uint lpThreadId);

    /// <summary>
    /// Turns a message id into text in lpBuffer. nSize is the builder's capacity in characters, and
    /// the return is the number of characters written, or 0 on failure.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern uint FormatMessage(uint dwFlags, System.IntPtr lpSource, uint dwMessageId, uint dwLanguageId, StringBuilder lpBuffer, uint nSize, System.IntPtr Arguments);

    /// <summary>
    /// Drops one reference taken by LoadLibrary. The module unloads only when its count reaches
    /// zero, and at that point any pointer obtained through GetProcAddress becomes invalid.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool FreeLibrary([HMODULE] int hLibModule);

    /// <summary>
    /// Returns the system's active ANSI code page, which GetCPInfo can then describe.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetACP();

    /// <summary>
    /// Fills _cpinfo for CodePage and returns false for an unknown page, in which case the struct's
    /// contents carry no meaning.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool GetCPInfo(uint CodePage, out _cpinfo lpCPInfo);

    /// <summary>
    /// Returns an id rather than a handle, so there is nothing to close.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetCurrentProcessId();

    /// <summary>
    /// Returns the calling thread's id, the kind of value that SetWindowsHookEx, EnumThreadWindows
    /// and GetKeyboardLayout take to limit work to one thread.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetCurrentThreadId();

    /// <summary>
    /// Writes the locale item selected by LCType into lpLCData, with cchData as its capacity in
    /// characters. A cchData of 0 returns the size needed, including the terminator, without
    /// writing anything.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int GetLocaleInfo(uint Locale, uint LCType, StringBuilder lpLCData, int cchData);

    /// <summary>
    /// Writes the module's full path, and an hModule of 0 means the executable. If nSize is too
    /// small the path is truncated and the return equals nSize, which lets callers detect
    /// truncation and retry with a larger builder.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetModuleFileName([HINST] int hModule, StringBuilder lpFilename, uint nSize);

    /// <summary>
    /// Looks up a module that is already loaded without adding a reference, so unlike a LoadLibrary
    /// result, this handle is never passed to FreeLibrary. A null name returns the executable's
    /// handle.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    [return: HMODULE]
    public static extern int GetModuleHandle(string lpModuleName);

    /// <summary>
    /// Uses CharSet.Ansi because exported names are stored as narrow strings and the function has
    /// no wide variant. It returns IntPtr.Zero when the export is missing, which is how callers can
    /// test for an optional function.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern System.IntPtr GetProcAddress([HMODULE] int hModule, string lpProcName);

    /// <summary>
    /// Fills the parameters the process was started with, such as the requested window show state.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern void GetStartupInfo(out _STARTUPINFO lpStartupInfo);

    /// <summary>
    /// Returns milliseconds since system start as a uint, which wraps to 0 after about 49.7 days.
    /// Subtracting two readings as uint still gives the right elapsed time across one wrap: 5 minus
    /// 4294967290 yields 11.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetTickCount();

    /// <summary>
    /// Packs the OS version into one value, with the major version in the low byte and the minor
    /// version in the next byte.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetVersion();

    /// <summary>
    /// The struct's size field must be set before the call, because Windows uses it to tell which
    /// layout it was given. That is why the struct is passed by ref rather than out.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool GetVersionEx(ref _OSVERSIONINFO lpVersionInformation);

    /// <summary>
    /// Loads the module, or adds a reference if it is already loaded, and returns 0 on failure.
    /// Each successful call needs a matching FreeLibrary.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    [return: HMODULE]
    public static extern int LoadLibrary(string lpLibFileName);

    /// <summary>
    /// Multiplies nNumber by nNumerator in 64 bits, divides by nDenominator and rounds to the
    /// nearest integer. For example, MulDiv(96, 120, 72) is 160 and MulDiv(10, 1, 3) is 3. It
    /// returns -1 when nDenominator is 0 or the result does not fit in an int.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int MulDiv(int nNumber, int nNumerator, int nDenominator);

    /// <summary>
    /// Replaces the process error mode and returns the previous mode, so a caller can restore it
    /// after a section where system error dialogs should stay hidden.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint SetErrorMode(uint uMode);

    /// <summary>
    /// Signals an event from CreateEvent. An auto-reset event releases a single WaitForSingleObject
    /// waiter and then clears itself.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool SetEvent(int hEvent);

    /// <summary>
    /// Changes the locale of the calling thread only.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool SetThreadLocale(uint Locale);

    /// <summary>
    /// Blocks the calling thread, and a value of 0 gives the rest of the time slice to other ready
    /// threads.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern void Sleep(uint dwMilliseconds);

    /// <summary>
    /// Waits until hHandle is signaled or dwMilliseconds pass, and returns a code that tells the
    /// two outcomes apart. uint.MaxValue waits without a limit, and 0 only tests the current state.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint WaitForSingleObject(int hHandle, uint dwMilliseconds);

    /// <summary>
    /// Second step of reading version resources: lpData must hold at least the byte count that
    /// GetFileVersionInfoSize reported, and dwLen passes that count.
    /// </summary>
    [DllImport("version.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool GetFileVersionInfo(string lptstrFilename, uint dwHandle, uint dwLen, [Out] byte[] lpData);

    /// <summary>
    /// Returns the byte size of the file's version block, or 0 when the file has none. lpdwHandle
    /// is set to 0 and carries nothing.
    /// </summary>
    [DllImport("version.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetFileVersionInfoSize(string lptstrFilename, out uint lpdwHandle);

    /// <summary>
    /// Looks up a sub-block path inside a buffer filled by GetFileVersionInfo. It returns a pointer
    /// into that buffer and the length of the item found, or false when the path does not exist.
    /// </summary>
    [DllImport("version.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool VerQueryValue([In] byte[] pBlock, string lpSubBlock, out System.IntPtr lplpBuffer, out uint puLen);

    /// <summary>
    /// Cancels a print job started by StartDoc and discards what was spooled. It takes the place of
    /// EndDoc for that job.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int AbortDoc([HDC] uint DC);

    /// <summary>
    /// Draws an elliptical arc inside the bounding box, from the ray through startX,startY to the
    /// ray through endX,endY. It uses the current pen and does not move the current position.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool Arc([HDC] uint hDC, int left, int top, int right, int bottom, int startX, int startY, int endX, int endY);

    /// <summary>
    /// Copies a Width by Height block from SrcDC to DestDC, combining the source, destination and
    /// selected brush according to Rop. A memory DC from CreateCompatibleDC is the usual source for
    /// off-screen buffering.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool BitBlt([HDC] uint DestDC, int X, int Y, int Width, int Height, [HDC] uint SrcDC, int XSrc, int YSrc, uint Rop);

    /// <summary>
    /// Works like Arc, but closes the curve with a straight chord and fills the result with the
    /// current brush.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool Chord([HDC] uint DC, int X1, int Y1, int X2, int Y2, int X3, int Y3, int X4, int Y4);

    /// <summary>
    /// Writes the combination of regions p2 and p3 into p1, which must already exist, for example
    /// from CreateRectRgn. p4 selects the operation, and the return is the resulting region type,
    /// or 0 on error.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int CombineRgn([HRGN] uint p1, [HRGN] uint p2, [HRGN] uint p3, int p4);

    /// <summary>
    /// With IntPtr.Zero as p2 the copy stays in memory. The returned handle is independent of the
    /// source and needs its own DeleteEnhMetaFile.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    [return: HENHMETAFILE]
    public static extern uint CopyEnhMetaFile([HENHMETAFILE] uint Handle, System.IntPtr p2);

    /// <summary>
    /// Creates a device-dependent bitmap of the given size and format. IntPtr.Zero for Bits leaves
    /// the contents uninitialized. The handle must be deselected from any DC before DeleteObject
    /// frees it.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HBITMAP]
    public static extern uint CreateBitmap(int Width, int Height, int Planes, int BitCount, System.IntPtr Bits);

    /// <summary>
    /// Creates a brush from the struct, which is passed by ref but only read. DeleteObject frees
    /// the brush once it is no longer selected.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HBRUSH]
    public static extern uint CreateBrushIndirect([In] ref tagLOGBRUSH p1);

    /// <summary>
    /// Matches the format of the device behind DC. A fresh memory DC holds a one-by-one monochrome
    /// bitmap, so passing one here yields a monochrome bitmap, not a color one.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HBITMAP]
    public static extern uint CreateCompatibleBitmap([HDC] uint DC, int Width, int Height);

    /// <summary>
    /// Creates a memory DC for off-screen drawing. A bitmap must be selected into it with
    /// SelectObject before drawing has any effect, and it is freed with DeleteDC, not ReleaseDC.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HDC]
    public static extern uint CreateCompatibleDC([HDC] uint DC);

    /// <summary>
    /// Opens a DC for a named driver and device, such as a printer, using the given device mode
    /// settings.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    [return: HDC]
    public static extern uint CreateDC(string lpszDriver, string lpszDevice, System.IntPtr lpszOutput, [In]  ref _devicemode lpdvmInit);

    /// <summary>
    /// Same call, but IntPtr.Zero for the device mode applies the device's default settings.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    [return: HDC]
    public static extern uint CreateDC(string lpszDriver, string lpszDevice, System.IntPtr lpszOutput, System.IntPtr lpdvmInit);

    /// <summary>
    /// Creates a bitmap whose pixel memory the program can access directly; p4 receives the address
    /// of the bits, which stays valid until the bitmap is deleted. Calling GdiFlush first makes
    /// sure queued GDI drawing into the bitmap has finished before the bits are read or written.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HBITMAP]
    public static extern uint CreateDIBSection([HDC] uint DC, [In] ref tagBITMAPINFO p2, uint p3, out System.IntPtr p4, int p5, uint p6);

    /// <summary>
    /// Builds a font from the struct, and GDI maps the request to the closest available face when
    /// the font is selected. DeleteObject frees it once it is deselected.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    [return: HFONT]
    public static extern uint CreateFontIndirect([In] ref tagLOGFONT p1);

    /// <summary>
    /// Creates a palette meant for halftone stretching on palette devices. It is selected with
    /// SelectPalette and realized with RealizePalette before drawing.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HPALETTE]
    public static extern uint CreateHalftonePalette([HDC] uint DC);

    /// <summary>
    /// Creates an information context, which answers queries such as GetDeviceCaps and
    /// GetTextMetrics for a device but cannot be drawn on.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    [return: HDC]
    public static extern uint CreateIC(string lpszDriver, string lpszDevice, System.IntPtr lpszOutput, [In]  ref _devicemode lpdvmInit);

    /// <summary>
    /// IntPtr.Zero overload for the device's default settings. Either form of information context
    /// is released with DeleteDC.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    [return: HDC]
    public static extern uint CreateIC(string lpszDriver, string lpszDevice, System.IntPtr lpszOutput, System.IntPtr lpdvmInit);

    /// <summary>
    /// Reads a logical palette; only as many entries as its count field states are used.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HPALETTE]
    public static extern uint CreatePalette([In] ref TMaxLogPalette LogPalette);

    /// <summary>
    /// Creates a pen from the struct. Like every object created in this class, it must be selected
    /// out of any DC before DeleteObject.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HPEN]
    public static extern uint CreatePenIndirect([In] ref tagLOGPEN LogPen);

    /// <summary>
    /// Takes left, top, right and bottom edges, with the right and bottom edges excluded, so (0, 0,
    /// 10, 10) covers pixels 0 through 9 each way.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HRGN]
    public static extern uint CreateRectRgn(int p1, int p2, int p3, int p4);

    /// <summary>
    /// p1 is a color reference with red in the low byte, green in the next and blue in the third,
    /// so 0x0000FF is pure red.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HBRUSH]
    public static extern uint CreateSolidBrush(uint p1);

    /// <summary>
    /// Frees DCs from CreateDC, CreateIC and CreateCompatibleDC. Objects the caller selected into
    /// the DC should be swapped back for the originals first, so that they can be deleted
    /// afterwards.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool DeleteDC([HDC] uint DC);

    /// <summary>
    /// Frees the metafile handle. A disk file behind it, if any, stays in place.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool DeleteEnhMetaFile([HENHMETAFILE] uint Handle);

    /// <summary>
    /// Fails for an object still selected into a DC, which is why callers keep the handle that
    /// SelectObject returned and reselect it first. Stock objects from GetStockObject need no
    /// deletion.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool DeleteObject([HGDIOBJ] uint p1);

    /// <summary>
    /// Outlines the ellipse in the bounding box with the current pen and fills it with the current
    /// brush.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool Ellipse([HDC] uint DC, int X1, int Y1, int X2, int Y2);

    /// <summary>
    /// Finishes a job begun by StartDoc, and each page must already be closed with EndPage.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int EndDoc([HDC] uint DC);

    /// <summary>
    /// Closes the page that StartPage opened and hands it to the spooler. A return of 0 or less
    /// means failure.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int EndPage([HDC] uint DC);

    /// <summary>
    /// Calls p3 once for each font that matches the charset and face name in the struct, and passes
    /// p4 to every callback as its lParam; p5 must be 0. The delegate only has to live for this
    /// call, because enumeration finishes before the call returns.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool EnumFontFamiliesEx([HDC] uint DC, [In] ref tagLOGFONT p2, TFNOldFontEnumProc p3, int p4, uint p5);

    /// <summary>
    /// With IntPtr.Zero for lpszFace, this older enumeration lists one font per face name. LParam
    /// reaches each callback, and a callback returning 0 stops the walk.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int EnumFonts([HDC] uint DC, System.IntPtr lpszFace, TFNOldFontEnumProc fntenmprc, int LParam);

    /// <summary>
    /// Removes the rectangle from the DC's clip region so later drawing skips it. The return is the
    /// remaining region type, which shows whether anything is left to paint.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int ExcludeClipRect([HDC] uint DC, int LeftRect, int TopRect, int RightRect, int BottomRect);

    /// <summary>
    /// Fills from X,Y with the current brush, either up to a border of Color or across every
    /// connected pixel of Color, as FillType selects.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool ExtFloodFill([HDC] uint DC, int X, int Y, uint Color, uint FillType);

    /// <summary>
    /// Draws Count characters of Str and, depending on Options, clips to Rect or fills it as the
    /// background. Dx gives each character's advance, and null uses the font's own spacing.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool ExtTextOut([HDC] uint DC, int X, int Y, int Options, [In] ref TRect Rect, string Str, int Count, [In] int[] Dx);

    /// <summary>
    /// Overload with IntPtr.Zero for Rect, so Options must not request clipping or opaque filling.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool ExtTextOut([HDC] uint DC, int X, int Y, int Options, System.IntPtr Rect, string Str, int Count, [In] int[] Dx);

    /// <summary>
    /// Runs the GDI calls still queued for the current thread. This is needed before touching
    /// DIB-section bits that were just drawn to.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool GdiFlush();

    /// <summary>
    /// Reads the brush origin, the point to which patterned and hatched brushes align.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool GetBrushOrgEx([HDC] uint DC, out TPoint lppt);

    /// <summary>
    /// Returns in Rect the tightest rectangle around the visible clip area, in logical units, and
    /// returns the region type as its result so an empty area can be detected before painting.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int GetClipBox([HDC] uint DC, out TRect Rect);

    /// <summary>
    /// Reads the position that LineTo and PolyBezierTo start from and that MoveToEx sets.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool GetCurrentPositionEx([HDC] uint DC, out TPoint Point);

    /// <summary>
    /// Gives the screen position of the DC's device origin.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool GetDCOrgEx([HDC] uint DC, out TPoint Origin);

    /// <summary>
    /// Reads p3 color-table entries starting at index p2 from the DIB section selected in DC, one
    /// packed uint per entry. Only bitmaps with 8 or fewer bits per pixel have a table, and the
    /// return is the number of entries read.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetDIBColorTable([HDC] uint DC, uint p2, uint p3, [Out] params uint[] RGBQuadStructs);

    /// <summary>
    /// Copies NumScans scan lines starting at StartScan into Bits, in the format described by the
    /// header at BitInfo. Each row is padded to a multiple of 4 bytes, so a 10-pixel row at 24 bits
    /// takes 32 bytes. The bitmap must not be selected into a DC at the time.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int GetDIBits([HDC] uint DC, [HBITMAP] uint Bitmap, uint StartScan, uint NumScans, [Out] byte[] Bits, System.IntPtr BitInfo, uint Usage);

    /// <summary>
    /// With IntPtr.Zero for Bits this overload only fills tagBITMAPINFO, whose header size field
    /// must be set first, so callers learn the size and format before allocating a buffer for the
    /// byte[] form.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int GetDIBits([HDC] uint DC, [HBITMAP] uint Bitmap, uint StartScan, uint NumScans, System.IntPtr Bits, ref tagBITMAPINFO BitInfo, uint Usage);

    /// <summary>
    /// Returns the device capability selected by Index, such as pixels per logical inch.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int GetDeviceCaps([HDC] uint DC, int Index);

    /// <summary>
    /// Copies up to Size bytes of the metafile's contents into p3 and returns how many bytes were
    /// copied.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetEnhMetaFileBits([HENHMETAFILE] uint Handle, uint Size, [Out] params byte[] p3);

    /// <summary>
    /// IntPtr.Zero for p3 returns the byte count needed, which callers use to size the array for
    /// the overload above.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetEnhMetaFileBits([HENHMETAFILE] uint Handle, uint Size, System.IntPtr p3);

    /// <summary>
    /// The byte form receives the raw description: two strings, each ending in a null, with a
    /// second null after the pair. Size is counted in characters.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetEnhMetaFileDescription([HENHMETAFILE] uint Handle, uint Size, [Out] byte[] p3);

    /// <summary>
    /// The StringBuilder form receives the same data, but the builder keeps only the text up to the
    /// first null.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetEnhMetaFileDescription([HENHMETAFILE] uint Handle, uint Size, StringBuilder p3);

    /// <summary>
    /// Size is the byte size of the header struct to fill, and the return is the number of bytes
    /// copied, or 0 on failure.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetEnhMetaFileHeader([HENHMETAFILE] uint Handle, uint Size, out tagENHMETAHEADER p3);

    /// <summary>
    /// Fills up to Size palette entries from the metafile, one packed uint each.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetEnhMetaFilePaletteEntries([HENHMETAFILE] uint Handle, uint Size, [Out] params uint[] p3);

    /// <summary>
    /// IntPtr.Zero for p3 returns the number of palette entries, 0 when the metafile has no
    /// palette.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetEnhMetaFilePaletteEntries([HENHMETAFILE] uint Handle, uint Size, System.IntPtr p3);

    /// <summary>
    /// Each GetObject overload reads one kind of GDI object into a matching struct. cbBuffer must
    /// be the marshalled size of that struct, and the return is the number of bytes written, 0 on
    /// failure.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int GetObject([HGDIOBJ] uint Handle, int cbBuffer, out tagLOGFONT lpvObject);

    /// <summary>
    /// On a bitmap made by CreateDIBSection this form also returns its header and the address of
    /// its bits.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int GetObject([HGDIOBJ] uint Handle, int cbBuffer, out tagDIBSECTION lpvObject);

    /// <summary>
    /// Reads at most cbBuffer bytes, which must not exceed the 4 bytes of an int, into lpvObject.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int GetObject([HGDIOBJ] uint Handle, int cbBuffer, out int lpvObject);

    /// <summary>
    /// Copies NumEntries entries starting at StartIndex into the array, each packed as red, green,
    /// blue and flag bytes from low to high.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetPaletteEntries([HPALETTE] uint Palette, uint StartIndex, uint NumEntries, [Out] params uint[] PaletteEntries);

    /// <summary>
    /// Returns the pixel's color reference, or the all-ones value when the point lies outside the
    /// clip region.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetPixel([HDC] uint DC, int X, int Y);

    /// <summary>
    /// Writes the region's bounding rectangle and returns its type.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int GetRgnBox([HRGN] uint RGN, out TRect p2);

    /// <summary>
    /// Stock pens, brushes, fonts and palettes belong to the system. They can be selected freely
    /// and need no DeleteObject.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HGDIOBJ]
    public static extern uint GetStockObject(int Index);

    /// <summary>
    /// Only meaningful on palette-based displays, and it returns 0 elsewhere.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetSystemPaletteEntries([HDC] uint DC, uint StartIndex, uint NumEntries, [Out] params uint[] PaletteEntries);

    /// <summary>
    /// Measures the first Count characters of Str in the DC's current font, in logical units,
    /// without drawing anything.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool GetTextExtentPoint32([HDC] uint DC, string Str, int Count, out TSize Size);

    /// <summary>
    /// Reports the metrics of the font currently selected in DC, so the intended font must be
    /// selected before the call.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool GetTextMetrics([HDC] uint DC, out tagTEXTMETRIC TM);

    /// <summary>
    /// Converts the enhanced metafile to the older format, with p4 as the mapping mode and p5 as a
    /// reference DC; the return is the number of bytes written.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetWinMetaFileBits([HENHMETAFILE] uint Handle, uint Size, [Out] byte[] p3, int p4, [HDC] uint p5);

    /// <summary>
    /// IntPtr.Zero for p3 returns the size that the byte[] overload's buffer needs.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetWinMetaFileBits([HENHMETAFILE] uint Handle, uint Size, System.IntPtr p3, int p4, [HDC] uint p5);

    /// <summary>
    /// Reads the logical origin that SetWindowOrgEx sets. Together with the viewport origin, it
    /// maps logical coordinates to device coordinates.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool GetWindowOrgEx([HDC] uint DC, out TPoint Point);

    /// <summary>
    /// Shrinks the clip region to its overlap with the rectangle. A SaveDC beforehand and a
    /// RestoreDC afterwards undo the change.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int IntersectClipRect([HDC] uint DC, int X1, int Y1, int X2, int Y2);

    /// <summary>
    /// Draws from the current position to X,Y, leaving out the end point, and moves the current
    /// position there.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool LineTo([HDC] uint DC, int X, int Y);

    /// <summary>
    /// Works like BitBlt, but the monochrome Mask chooses, per pixel, between the foreground and
    /// background operations packed into Rop. That four-byte layout is what MakeROP4 builds.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool MaskBlt([HDC] uint DestDC, int XDest, int YDest, int Width, int Height, [HDC] uint SrcDC, int XScr, int YScr, [HBITMAP] uint Mask, int xMask, int yMask, uint Rop);

    /// <summary>
    /// Sets the current position, and IntPtr.Zero for lpPoint discards the previous one.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool MoveToEx([HDC] uint DC, int X, int Y, System.IntPtr lpPoint);

    /// <summary>
    /// Fills the rectangle from the selected brush and the destination only, with no source DC.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool PatBlt([HDC] uint DC, int X, int Y, int Width, int Height, uint Rop);

    /// <summary>
    /// Works like Chord, but closes the arc with two lines to the ellipse's center.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool Pie([HDC] uint DC, int X1, int Y1, int X2, int Y2, int X3, int Y3, int X4, int Y4);

    /// <summary>
    /// Replays the metafile scaled to fit the rectangle p3.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool PlayEnhMetaFile([HDC] uint DC, [HENHMETAFILE] uint p2, [In] ref TRect p3);

    /// <summary>
    /// Count must be 3n+1: the first point starts the curve, and each further group of three gives
    /// two control points and an end point, so 7 points draw two joined curves.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool PolyBezier([HDC] uint DC, [In] TPoint[] Points, uint Count);

    /// <summary>
    /// Starts from the current position, so Count is a multiple of 3, and leaves the current
    /// position at the last point.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool PolyBezierTo([HDC] uint DC, [In] TPoint[] Points, uint Count);

    /// <summary>
    /// Closes the outline back to the first point and fills it with the current brush.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool Polygon([HDC] uint DC, [In] TPoint[] Points, int Count);

    /// <summary>
    /// Draws connected segments without closing or filling them, and ignores and keeps the current
    /// position.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool Polyline([HDC] uint DC, [In] TPoint[] Points, int Count);

    /// <summary>
    /// Maps the palette chosen with SelectPalette into the system palette and returns how many
    /// entries changed.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint RealizePalette([HDC] uint DC);

    /// <summary>
    /// Returns true when any part of Rect lies inside the clip region, which lets callers skip
    /// drawing that would be clipped away.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool RectVisible([HDC] uint DC, [In] ref TRect Rect);

    /// <summary>
    /// Outlines with the pen and fills with the brush, and the right and bottom edges are excluded,
    /// as with CreateRectRgn.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool Rectangle([HDC] uint DC, int X1, int Y1, int X2, int Y2);

    /// <summary>
    /// SavedDC is either an id from SaveDC or a negative count relative to the newest save, with -1
    /// restoring the latest. States saved after the restored one are discarded.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool RestoreDC([HDC] uint DC, int SavedDC);

    /// <summary>
    /// X3 and Y3 are the width and height of the ellipse used to round the corners.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool RoundRect([HDC] uint DC, int X1, int Y1, int X2, int Y2, int X3, int Y3);

    /// <summary>
    /// Pushes the DC's selected objects, clip region and modes, and returns an id for RestoreDC, or
    /// 0 on failure.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int SaveDC([HDC] uint DC);

    /// <summary>
    /// Puts a pen, brush, font or bitmap into the DC and returns the object it displaced. Selecting
    /// that returned object back before freeing the DC is what allows the new object to be deleted
    /// later. For a region, the result is a region type rather than a handle.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HGDIOBJ]
    public static extern uint SelectObject([HDC] uint DC, [HGDIOBJ] uint p2);

    /// <summary>
    /// Returns the previous palette. With ForceBackground true, the palette is realized as a
    /// background palette.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HPALETTE]
    public static extern uint SelectPalette([HDC] uint DC, [HPALETTE] uint Palette, LongBool ForceBackground);

    /// <summary>
    /// Registers a delegate the spooler calls during printing to ask whether to continue. It is set
    /// before StartDoc and must stay referenced until the job ends.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int SetAbortProc([HDC] uint DC, TFNAbortProc lpAbortProc);

    /// <summary>
    /// Sets the background color used by opaque text, hatched brushes and styled pens, and returns
    /// the previous color.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint SetBkColor([HDC] uint DC, uint Color);

    /// <summary>
    /// Chooses transparent or opaque backgrounds for text and hatched lines, and returns the old
    /// mode, or 0 on error.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int SetBkMode([HDC] uint DC, int BkMode);

    /// <summary>
    /// Moves the pattern origin for the brush selected next, and PrevPt receives the old origin so
    /// it can be restored.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool SetBrushOrgEx([HDC] uint DC, int X, int Y, out TPoint PrevPt);

    /// <summary>
    /// Writes p3 entries from the array, starting at table index p2, into the DIB section selected
    /// in DC, and returns how many entries were set.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint SetDIBColorTable([HDC] uint DC, uint p2, uint p3, [In] params uint[] RGBQuadStructs);

    /// <summary>
    /// Builds an in-memory enhanced metafile from the first p1 bytes of p2. The array must hold at
    /// least that many bytes, and the handle needs DeleteEnhMetaFile.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HENHMETAFILE]
    public static extern uint SetEnhMetaFileBits(uint p1, [In] byte[] p2);

    /// <summary>
    /// Sets one pixel and returns the color actually used, which can differ from Color on devices
    /// with few colors.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint SetPixel([HDC] uint DC, int X, int Y, uint Color);

    /// <summary>
    /// Selects how pen and brush colors combine with the pixels already drawn; an XOR mix, for
    /// example, undoes itself when the same shape is drawn twice. Returns the old mode.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int SetROP2([HDC] uint DC, int p2);

    /// <summary>
    /// Controls how StretchBlt and StretchDIBits drop or blend rows and columns when shrinking.
    /// After choosing halftone, SetBrushOrgEx must be called to realign the brush origin.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int SetStretchBltMode([HDC] uint DC, int StretchMode);

    /// <summary>
    /// Returns the previous text color, which callers can restore afterwards.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint SetTextColor([HDC] uint DC, uint Color);

    /// <summary>
    /// Moves the device origin, and IntPtr.Zero for Point discards the old value.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool SetViewportOrgEx([HDC] uint DC, int X, int Y, System.IntPtr Point);

    /// <summary>
    /// Converts the first p1 bytes of an old-format metafile into an enhanced one, with p3 as the
    /// reference DC and p4 giving the intended size and mapping mode.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HENHMETAFILE]
    public static extern uint SetWinMetaFileBits(uint p1, [In] byte[] p2, [HDC] uint p3, [In] ref tagMETAFILEPICT p4);

    /// <summary>
    /// Sets which logical point maps to the viewport origin: with a window origin of 100,0, drawing
    /// at 100,0 lands at the left edge.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool SetWindowOrgEx([HDC] uint DC, int X, int Y, System.IntPtr Point);

    /// <summary>
    /// Begins a print job on a printer DC and returns a positive job id, or 0 or less on failure.
    /// Between this call and EndDoc, each page sits between StartPage and EndPage.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int StartDoc([HDC] uint DC, [In] ref _DOCINFO p2);

    /// <summary>
    /// Prepares the driver for the next page, and a return of 0 or less means failure.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int StartPage([HDC] uint DC);

    /// <summary>
    /// Copies the source rectangle into a destination of another size, scaling as SetStretchBltMode
    /// selects. A negative width or height mirrors the image.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool StretchBlt([HDC] uint DestDC, int X, int Y, int Width, int Height, [HDC] uint SrcDC, int XSrc, int YSrc, int SrcWidth, int SrcHeight, uint Rop);

    /// <summary>
    /// Draws a device-independent bitmap straight from memory. Bits holds the pixels, BitsInfo
    /// points to the header describing them, and SrcY counts from the bottom for bottom-up bitmaps.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int StretchDIBits([HDC] uint DC, int DestX, int DestY, int DestWidth, int DestHeight, int SrcX, int SrcY, int SrcWidth, int SrcHeight, [In] byte[] Bits, System.IntPtr BitsInfo, uint Usage, uint Rop);

    /// <summary>
    /// Resets a palette so the next RealizePalette maps it afresh. For a brush, it makes the next
    /// selection use the current brush origin.
    /// </summary>
    [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool UnrealizeObject([HGDIOBJ] uint hGDIObj);

    /// <summary>
    /// Makes hkl the calling thread's input layout and returns the previous layout, or 0 on
    /// failure.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HKL]
    public static extern uint ActivateKeyboardLayout([HKL] uint hkl, uint Flags);

    /// <summary>
    /// Grows a client rectangle in place into the window rectangle needed for the given styles and
    /// menu flag. A menu bar that wraps onto several lines is not accounted for.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool AdjustWindowRectEx(ref TRect lpRect, uint dwStyle, LongBool bMenu, uint dwExStyle);

    /// <summary>
    /// Only for paint message handling: fills the struct with the area to redraw, validates it, and
    /// returns a DC clipped to it. Every call needs an EndPaint with the same struct.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HDC]
    public static extern uint BeginPaint([HWND] uint hWnd, out tagPAINTSTRUCT lpPaint);

    /// <summary>
    /// Passes a hook event on to the next hook in the chain. The two overloads differ only in
    /// whether lParam is typed as a value or as a pointer.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int CallNextHookEx([HHOOK] uint hhk, int nCode, int wParam, int lParam);

    /// <summary>
    /// A hook procedure returns this call's result unless it means to stop the event.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int CallNextHookEx([HHOOK] uint hhk, int nCode, int wParam, System.IntPtr lParam);

    /// <summary>
    /// Forwards a message to a window procedure held as a managed delegate.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int CallWindowProc(TFNWndProc lpPrevWndFunc, [HWND] uint hWnd, uint Msg, int wParam, int lParam);

    /// <summary>
    /// Forwards to a procedure held as a raw pointer, such as the previous procedure returned by
    /// the delegate overload of SetWindowLong. Calling through CallWindowProc, rather than the
    /// pointer itself, lets Windows convert between ANSI and wide message forms.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int CallWindowProc(System.IntPtr lpPrevWndFunc, [HWND] uint hWnd, uint Msg, int wParam, int lParam);

    /// <summary>
    /// Returns the item's previous check state, or the all-ones value when the item does not exist.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint CheckMenuItem([HMENU] uint hMenu, uint uIDCheckItem, uint uCheck);

    /// <summary>
    /// Point is in the parent's client coordinates and is passed by value. The result is the parent
    /// itself when the point is inside it but over no child, and 0 when the point is outside the
    /// parent.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HWND]
    public static extern uint ChildWindowFromPoint([HWND] uint hWndParent, TPoint Point);

    /// <summary>
    /// Converts the point from client to screen coordinates in place, and ScreenToClient does the
    /// reverse.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool ClientToScreen([HWND] uint hWnd, ref TPoint lpPoint);

    /// <summary>
    /// The copy is independent of the original and needs its own destroy call.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HICON]
    public static extern uint CopyIcon([HICON] uint hIcon);

    /// <summary>
    /// Count is the number of entries used from the front of the array.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    [return: HACCEL]
    public static extern uint CreateAcceleratorTable([In] tagACCEL[] Accel, int Count);

    /// <summary>
    /// Creates an empty menu bar. Once attached with SetMenu it is destroyed along with its window;
    /// otherwise DestroyMenu frees it.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HMENU]
    public static extern uint CreateMenu();

    /// <summary>
    /// Creates an empty drop-down or shortcut menu, which InsertMenu fills and TrackPopupMenu
    /// shows. A submenu attached to another menu is destroyed along with its parent.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HMENU]
    public static extern uint CreatePopupMenu();

    /// <summary>
    /// This overload passes the client-create struct as creation data, the form that creating an
    /// MDI client window needs.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    [return: HWND]
    public static extern uint CreateWindowEx(uint dwExStyle, string lpClassName, string lpWindowName, uint dwStyle, int X, int Y, int nWidth, int nHeight, [HWND] uint hWndParent, [HMENU] uint hMenu, [HINST] int hInstance, [In] ref tagCLIENTCREATESTRUCT lpParam);

    /// <summary>
    /// Passes lpParam unchanged to the new window's create message, with IntPtr.Zero passing
    /// nothing, and returns 0 when creation fails.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    [return: HWND]
    public static extern uint CreateWindowEx(uint dwExStyle, string lpClassName, string lpWindowName, uint dwStyle, int X, int Y, int nWidth, int nHeight, [HWND] uint hWndParent, [HMENU] uint hMenu, [HINST] int hInstance, System.IntPtr lpParam);

    /// <summary>
    /// Default processing for an MDI frame window. It takes the MDI client's handle so it can route
    /// window-menu and child commands.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int DefFrameProc([HWND] uint hWnd, [HWND] uint hWndMDIClient, uint uMsg, int wParam, int lParam);

    /// <summary>
    /// Default processing for MDI child windows, used in place of DefWindowProc so that maximizing
    /// and activation work within the frame.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int DefMDIChildProc([HWND] uint hWnd, uint uMsg, int wParam, int lParam);

    /// <summary>
    /// Fallback for every message a window procedure does not handle itself.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int DefWindowProc([HWND] uint hWnd, uint Msg, int wParam, int lParam);

    /// <summary>
    /// Removes the item and destroys any submenu it opens, while RemoveMenu keeps the submenu.
    /// uFlags says whether uPosition is an id or a position.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool DeleteMenu([HMENU] uint hMenu, uint uPosition, uint uFlags);

    /// <summary>
    /// Only for cursors the program created. Shared cursors from LoadCursor are not destroyed.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool DestroyCursor([HICON] uint hCursor);

    /// <summary>
    /// Frees a menu that is not attached to a window, together with all its submenus.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool DestroyMenu([HMENU] uint hMenu);

    /// <summary>
    /// Destroys the window and all its children, and must be called on the thread that created the
    /// window.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool DestroyWindow([HWND] uint hWnd);

    /// <summary>
    /// Hands a message taken with PeekMessage to its target's window procedure and returns that
    /// procedure's result.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int DispatchMessage([In] ref tagMSG lpMsg);

    /// <summary>
    /// qrc is passed by ref because flags can ask the call to shrink it to the interior left inside
    /// the drawn edge.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool DrawEdge([HDC] uint hdc, ref TRect qrc, uint edge, uint grfFlags);

    /// <summary>
    /// Draws by XOR, so drawing the same rectangle twice erases it.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool DrawFocusRect([HDC] uint hDC, [In] ref TRect lprc);

    /// <summary>
    /// Draws a standard control part, such as a button or scroll arrow, into Rect; uType and uState
    /// pick the part and its look.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool DrawFrameControl([HDC] uint DC, [In] ref TRect Rect, uint uType, uint uState);

    /// <summary>
    /// Draws the icon at its default size with its top-left corner at X,Y.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool DrawIcon([HDC] uint hDC, int X, int Y, [HICON] uint hIcon);

    /// <summary>
    /// A cxWidth or cyWidth of 0 uses the icon's own size unless diFlags ask for the system
    /// default. A nonzero hbrFlickerFreeDraw draws off-screen first, using that brush as the
    /// background.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool DrawIconEx([HDC] uint hdc, int xLeft, int yTop, [HICON] uint hIcon, int cxWidth, int cyWidth, uint istepIfAniCur, [HBRUSH] uint hbrFlickerFreeDraw, uint diFlags);

    /// <summary>
    /// Must follow any change made through menu calls to a window's menu bar, because the bar is
    /// not repainted on its own.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool DrawMenuBar([HWND] uint hWnd);

    /// <summary>
    /// An nCount of -1 means the string runs to its terminator. With the calculate-rectangle format
    /// flag nothing is drawn and lpRect is resized to fit the text, which is why it is passed by
    /// ref.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int DrawText([HDC] uint hDC, string lpString, int nCount, ref TRect lpRect, uint uFormat);

    /// <summary>
    /// IntPtr.Zero for DTParams keeps the default tab stops and margins.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int DrawTextEx([HDC] uint DC, string lpchText, int cchText, ref TRect p4, uint dwDTFormat, System.IntPtr DTParams);

    /// <summary>
    /// Builder form for format flags that let the call rewrite the text, such as inserting an
    /// ellipsis, so the builder needs spare capacity.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int DrawTextEx([HDC] uint DC, StringBuilder lpchText, int cchText, ref TRect p4, uint dwDTFormat, [In] System.IntPtr DTParams);

    /// <summary>
    /// Returns the item's previous state, or the all-ones value when the item does not exist.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool EnableMenuItem([HMENU] uint hMenu, uint uIDEnableItem, uint uEnable);

    /// <summary>
    /// Returns whether the window was disabled before the call, not whether the call succeeded.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool EnableWindow([HWND] uint hWnd, LongBool bEnable);

    /// <summary>
    /// Ends painting begun by BeginPaint and must receive the same struct that BeginPaint filled.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool EndPaint([HWND] uint hWnd, [In] ref tagPAINTSTRUCT lpPaint);

    /// <summary>
    /// Calls lpEnumFunc for every descendant window, not just direct children, and passes lParam
    /// through; a callback returning false stops the walk.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool EnumChildWindows([HWND] uint hWndParent, TFNWndEnumProc lpEnumFunc, int lParam);

    /// <summary>
    /// Same pattern over the windows belonging to one thread.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool EnumThreadWindows(uint dwThreadId, TFNWndEnumProc lpfn, int lParam);

    /// <summary>
    /// Same pattern over all top-level windows.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool EnumWindows(TFNWndEnumProc lpEnumFunc, int lParam);

    /// <summary>
    /// Fills with the given brush, and the right and bottom edges are excluded.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int FillRect([HDC] uint hDC, [In] ref TRect lprc, [HBRUSH] uint hbr);

    /// <summary>
    /// Finds a top-level window by class name and title; either may be null to match anything. It
    /// returns 0 when no window matches, which HwndMSWheel checks for.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    [return: HWND]
    public static extern uint FindWindow(string lpClassName, string lpWindowName);

    /// <summary>
    /// Draws a one-unit border with a brush instead of a pen.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int FrameRect([HDC] uint hDC, [In] ref TRect lprc, [HBRUSH] uint hbr);

    /// <summary>
    /// Returns the active window of the calling thread's input queue, or 0 when there is none.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HWND]
    public static extern uint GetActiveWindow();

    /// <summary>
    /// Returns the window that holds mouse capture for this thread, or 0; SetCapture and
    /// ReleaseCapture change it.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HWND]
    public static extern uint GetCapture();

    /// <summary>
    /// Returns false when no class of that name is registered for hInstance. Checking this before
    /// RegisterClass avoids a second registration, which would fail.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool GetClassInfo([HINST] int hInstance, string lpClassName, out TWndClassInfo lpWndClass);

    /// <summary>
    /// nMaxCount is the builder's capacity in characters. The return is the count copied without
    /// the terminator, or 0 on failure.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int GetClassName([HWND] uint hWnd, StringBuilder lpClassName, int nMaxCount);

    /// <summary>
    /// Returns the rectangle in client coordinates, so left and top are 0 and right and bottom are
    /// the width and height.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool GetClientRect([HWND] uint hWnd, out TRect lpRect);

    /// <summary>
    /// Valid only while the clipboard is open. The returned handle belongs to the clipboard and
    /// must not be freed.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int GetClipboardData(uint uFormat);

    /// <summary>
    /// Returns the current cursor handle, or 0 when no cursor is set.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HICON]
    public static extern uint GetCursor();

    /// <summary>
    /// Writes the cursor position in screen coordinates.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool GetCursorPos(out TPoint lpPoint);

    /// <summary>
    /// Returns a client-area DC that must go back through ReleaseDC, not DeleteDC. An hWnd of 0
    /// gives a DC for the whole screen.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HDC]
    public static extern uint GetDC([HWND] uint hWnd);

    /// <summary>
    /// Variant whose flags choose how hrgnClip combines with the visible area and whether the DC
    /// covers the window or only its client area.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HDC]
    public static extern uint GetDCEx([HWND] uint hWnd, [HRGN] uint hrgnClip, uint flags);

    /// <summary>
    /// Returns the desktop window, which is the root of all top-level windows.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HWND]
    public static extern uint GetDesktopWindow();

    /// <summary>
    /// Returns the window with keyboard focus on the calling thread's queue, or 0.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HWND]
    public static extern uint GetFocus();

    /// <summary>
    /// Returns the window the user is currently working in, which may belong to another process.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HWND]
    public static extern uint GetForegroundWindow();

    /// <summary>
    /// Takes a key message's lParam, whose scan-code and extended-key bits select the key, and
    /// writes the key's display name.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int GetKeyNameText(int lParam, StringBuilder lpString, int nSize);

    /// <summary>
    /// The high bit is set while the key is down, which makes the short negative, and the low bit
    /// flips with each press of a toggle key. The state is the one recorded when the thread last
    /// read a message, not the live hardware state.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern short GetKeyState(int nVirtKey);

    /// <summary>
    /// dwLayout is a thread id, and 0 means the calling thread.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HKL]
    public static extern uint GetKeyboardLayout(uint dwLayout);

    /// <summary>
    /// With nBuff 0, returns the number of installed layouts without writing any, so callers can
    /// size the array first.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetKeyboardLayoutList(int nBuff, [Out] params uint[] List);

    /// <summary>
    /// Fills one byte per virtual key, so the array must hold 256 bytes. Each byte's bits mean the
    /// same as in GetKeyState.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool GetKeyboardState([Out] byte[] KeyState);

    /// <summary>
    /// Returns the most recently active popup owned by hWnd, or hWnd itself when there is none.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HWND]
    public static extern uint GetLastActivePopup([HWND] uint hWnd);

    /// <summary>
    /// Returns the window's menu bar, or 0 when it has none.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HMENU]
    public static extern uint GetMenu([HWND] uint hWnd);

    /// <summary>
    /// Returns -1 on failure.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int GetMenuItemCount([HMENU] uint hMenu);

    /// <summary>
    /// Returns the all-ones value when the item opens a submenu or nPos is out of range.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetMenuItemID([HMENU] uint hMenu, int nPos);

    /// <summary>
    /// The struct's size and mask fields must be set before the call, and the mask decides which
    /// members are filled. p3 true means p2 is a position rather than an id.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool GetMenuItemInfo([HMENU] uint p1, uint p2, LongBool p3, ref tagMENUITEMINFO p4);

    /// <summary>
    /// uFlags says whether uId is an id or a position. The all-ones value means the item does not
    /// exist.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetMenuState([HMENU] uint hMenu, uint uId, uint uFlags);

    /// <summary>
    /// nMaxCount counts characters including the terminator, and uFlag says whether uIDItem is an
    /// id or a position.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int GetMenuString([HMENU] uint hMenu, uint uIDItem, StringBuilder lpString, int nMaxCount, uint uFlag);

    /// <summary>
    /// Returns the cursor position at the last message retrieved, with x in the low word and y in
    /// the high word. Both words are signed, so HiWord's unsigned y must be cast to short to
    /// recover negative coordinates: 0xFFF6 becomes -10.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetMessagePos();

    /// <summary>
    /// User32 exports no function by this name, so EntryPoint binds it to GetWindow. uCmd selects
    /// the next or previous window in z-order.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "GetWindow", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HWND]
    public static extern uint GetNextWindow([HWND] uint hWnd, uint uCmd);

    /// <summary>
    /// For an owned popup window this can return the owner rather than a parent.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HWND]
    public static extern uint GetParent([HWND] uint hWnd);

    /// <summary>
    /// The caller sets the struct's size and mask of wanted members first, which is why it is
    /// passed by ref.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool GetScrollInfo([HWND] uint hWnd, int BarFlag, ref tagSCROLLINFO ScrollInfo);

    /// <summary>
    /// Returns the thumb position of the bar selected by nBar.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int GetScrollPos([HWND] uint hWnd, int nBar);

    /// <summary>
    /// Returns 0 when the item at nPos opens no submenu.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HMENU]
    public static extern uint GetSubMenu([HMENU] uint hMenu, int nPos);

    /// <summary>
    /// Returns the packed color reference for a display element index.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetSysColor(int nIndex);

    /// <summary>
    /// Returns a cached system brush that is not deleted.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HBRUSH]
    public static extern uint GetSysColorBrush(int nIndex);

    /// <summary>
    /// bRevert false returns the copy of the system menu that the window may modify. True restores
    /// the default menu and returns 0.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HMENU]
    public static extern uint GetSystemMenu([HWND] uint hWnd, LongBool bRevert);

    /// <summary>
    /// Returns the system measurement selected by nIndex, such as a screen or border size.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int GetSystemMetrics(int nIndex);

    /// <summary>
    /// Returns the top child in z-order, or 0 when hWnd has no children.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HWND]
    public static extern uint GetTopWindow([HWND] uint hWnd);

    /// <summary>
    /// Follows the relationship chosen by uCmd, such as owner, first child or next sibling, and
    /// returns 0 when there is none.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HWND]
    public static extern uint GetWindow([HWND] uint hWnd, uint uCmd);

    /// <summary>
    /// Returns a DC covering the whole window, including caption and borders, which ReleaseDC gives
    /// back.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HDC]
    public static extern uint GetWindowDC([HWND] uint hWnd);

    /// <summary>
    /// Reads a 32-bit value from the window's data at nIndex. Negative indexes select predefined
    /// fields such as styles.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int GetWindowLong([HWND] uint hWnd, int nIndex);

    /// <summary>
    /// Reads the restored bounds and show state, so a window's normal position is known even while
    /// it is minimized or maximized.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool GetWindowPlacement([HWND] uint hWnd, out tagWINDOWPLACEMENT WindowPlacement);

    /// <summary>
    /// Returns the window rectangle in screen coordinates, including the frame.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool GetWindowRect([HWND] uint hWnd, out TRect lpRect);

    /// <summary>
    /// nMaxCount counts characters including the terminator, and longer text is truncated to fit.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int GetWindowText([HWND] uint hWnd, StringBuilder lpString, int nMaxCount);

    /// <summary>
    /// Returns the creating thread's id; IntPtr.Zero skips the process id.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetWindowThreadProcessId([HWND] uint hWnd, System.IntPtr lpdwProcessId);

    /// <summary>
    /// Also writes the id of the owning process.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint GetWindowThreadProcessId([HWND] uint hWnd, out uint dwProcessId);

    /// <summary>
    /// Moves every side, so dx 2 widens the rectangle by 4; negative values shrink it.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool InflateRect(ref TRect lprc, int dx, int dy);

    /// <summary>
    /// Inserts before the item given by id or position, per uFlags.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool InsertMenu([HMENU] uint hMenu, uint uPosition, uint uFlags, uint uIDNewItem, string lpNewItem);

    /// <summary>
    /// p3 says whether p2 is a position or an id, and the struct's size and mask must be set.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool InsertMenuItem([HMENU] uint p1, uint p2, LongBool p3, [In] ref tagMENUITEMINFO p4);

    /// <summary>
    /// Writes the overlap of the two rectangles, and returns false with an empty rectangle when
    /// they do not overlap.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool IntersectRect(out TRect lprcDst, [In] ref TRect lprcSrc1, [In] ref TRect lprcSrc2);

    /// <summary>
    /// Same intersection, with the second rectangle passed as a raw pointer.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool IntersectRect(out TRect lprcDst, [In] ref TRect lprcSrc1, System.IntPtr lprcSrc2);

    /// <summary>
    /// Adds Rect to the update region so that a paint message follows later; bErase asks for the
    /// background to be erased first.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool InvalidateRect([HWND] uint hWnd, [In] ref TRect lpRect, LongBool bErase);

    /// <summary>
    /// IntPtr.Zero for lpRect invalidates the whole client area.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool InvalidateRect([HWND] uint hWnd, System.IntPtr lpRect, LongBool bErase);

    /// <summary>
    /// Returns true for any descendant, not only direct children.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool IsChild([HWND] uint hWndParent, [HWND] uint hWnd);

    /// <summary>
    /// Handles Tab, arrow and default-button keys for a dialog-like window. When it returns true
    /// the message is consumed and must not go on to TranslateMessage or DispatchMessage.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool IsDialogMessage([HWND] uint hDlg, [In] ref tagMSG lpMsg);

    /// <summary>
    /// True while the window is minimized.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool IsIconic([HWND] uint hWnd);

    /// <summary>
    /// Returns whether the handle currently names a window. A handle value can be reused after its
    /// window is destroyed, so true does not prove it is the same window.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool IsWindow([HWND] uint hWnd);

    /// <summary>
    /// True when the window accepts mouse and keyboard input.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool IsWindowEnabled([HWND] uint hWnd);

    /// <summary>
    /// True when the window and all its ancestors have the visible style, even if other windows
    /// cover it.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool IsWindowVisible([HWND] uint hWnd);

    /// <summary>
    /// True while the window is maximized.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool IsZoomed([HWND] uint hWnd);

    /// <summary>
    /// Needs the same hWnd and id that were given to SetTimer.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool KillTimer([HWND] uint hWnd, uint uIDEvent);

    /// <summary>
    /// lpBitmapID is a resource id passed as an integer rather than a name. With hInstance 0 it
    /// loads predefined system bitmaps.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    [return: HBITMAP]
    public static extern uint LoadBitmap([HINST] int hInstance, int lpBitmapID);

    /// <summary>
    /// Takes the cursor as a numeric resource id, and with hInstance 0 it loads shared system
    /// cursors that are not destroyed.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    [return: HICON]
    public static extern uint LoadCursor([HINST] int hInstance, int lpCursorId);

    /// <summary>
    /// Loads an icon by resource name.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    [return: HICON]
    public static extern uint LoadIcon([HINST] int hInstance, string lpIconName);

    /// <summary>
    /// Loads an icon by numeric resource id, and with hInstance 0 it loads a shared system icon.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    [return: HICON]
    public static extern uint LoadIcon([HINST] int hInstance, int lpIconId);

    /// <summary>
    /// Returns the handle as int, or 0 on failure. ImageType selects bitmap, icon or cursor, and
    /// Flags control sizing, sharing and loading from a file instead of a resource.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int LoadImage([HINST] int hInst, string ImageName, uint ImageType, int X, int Y, uint Flags);

    /// <summary>
    /// Numeric resource id form.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int LoadImage([HINST] int hInst, int ImageName, uint ImageType, int X, int Y, uint Flags);

    /// <summary>
    /// pwszKLID is the layout id written as an eight-digit hexadecimal string.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    [return: HKL]
    public static extern uint LoadKeyboardLayout(string pwszKLID, uint Flags);

    /// <summary>
    /// Translates between virtual keys, scan codes and characters as uMapType selects, and returns
    /// 0 when no translation exists.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern uint MapVirtualKey(uint uCode, uint uMapType);

    /// <summary>
    /// Converts points from one window's client coordinates to another's, where 0 for either window
    /// means screen coordinates.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int MapWindowPoints([HWND] uint hWndFrom, [HWND] uint hWndTo, [In, Out] TPoint[] lpPoints, uint cPoints);

    /// <summary>
    /// With cPoints 2 both corners of the rectangle are converted. The return packs the horizontal
    /// offset applied in its low word and the vertical offset in its high word.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int MapWindowPoints([HWND] uint hWndFrom, [HWND] uint hWndTo, ref TRect lpPoints, uint cPoints);

    /// <summary>
    /// Runs a modal loop until the box is dismissed and returns the id of the button pressed, or 0
    /// on failure.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int MessageBox([HWND] uint hWnd, string lpText, string lpCaption, uint uType);

    /// <summary>
    /// Moves the rectangle by dx and dy without changing its size.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool OffsetRect(ref TRect lprc, int dx, int dy);

    /// <summary>
    /// Returns at once with whether a message was available; wRemoveMsg decides whether it is taken
    /// off the queue. A filter range of 0 to 0 accepts every message.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool PeekMessage(out tagMSG lpMsg, [HWND] uint hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg);

    /// <summary>
    /// Queues the message and returns at once, so anything the parameters point to must outlive the
    /// call. SendMessage waits for the result instead.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool PostMessage([HWND] uint hWnd, uint Msg, int wParam, int lParam);

    /// <summary>
    /// Posts the quit message that ends a message loop, with nExitCode as its wParam.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern void PostQuitMessage(int nExitCode);

    /// <summary>
    /// Repaints the given rectangle or region, as flags direct.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool RedrawWindow([HWND] uint hWnd, [In] ref TRect lprcUpdate, [HRGN] uint hrgnUpdate, uint flags);

    /// <summary>
    /// IntPtr.Zero for lprcUpdate, together with a region of 0, targets the whole client area.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool RedrawWindow([HWND] uint hWnd, System.IntPtr lprcUpdate, [HRGN] uint hrgnUpdate, uint flags);

    /// <summary>
    /// Returns the class atom, or 0 on failure, including when a class of that name already exists
    /// for the module.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern ushort RegisterClass([In] ref tagWNDCLASS lpWndClass);

    /// <summary>
    /// Returns the same id in every process for the same string during the session, or 0 on
    /// failure. HwndMSWheel depends on this to exchange messages with another program's window.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern uint RegisterWindowMessage(string lpString);

    /// <summary>
    /// Ends mouse capture that SetCapture started.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool ReleaseCapture();

    /// <summary>
    /// Pairs with GetDC and GetWindowDC, and returns 1 when the DC was released.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int ReleaseDC([HWND] uint hWnd, [HDC] uint hDC);

    /// <summary>
    /// Removes the item but keeps any submenu it opened alive.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool RemoveMenu([HMENU] uint hMenu, uint uPosition, uint uFlags);

    /// <summary>
    /// Converts the point from screen to client coordinates in place.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool ScreenToClient([HWND] uint hWnd, ref TPoint lpPoint);

    /// <summary>
    /// With IntPtr.Zero for both rectangles the whole client area scrolls, and the exposed strip is
    /// invalidated for repainting.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool ScrollWindow([HWND] uint hWnd, int XAmount, int YAmount, System.IntPtr Rect, System.IntPtr ClipRect);

    /// <summary>
    /// Calls the target's window procedure and waits for its result. Across threads, the caller
    /// blocks until the owning thread processes the message.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int SendMessage([HWND] uint hWnd, uint Msg, int wParam, int lParam);

    /// <summary>
    /// Returns the previously active window, or 0.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HWND]
    public static extern uint SetActiveWindow([HWND] uint hWnd);

    /// <summary>
    /// Returns the window that held capture before, or 0.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HWND]
    public static extern uint SetCapture([HWND] uint hWnd);

    /// <summary>
    /// Changes data shared by every window of the class, not only hWnd, and returns the previous
    /// value.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern uint SetClassLong([HWND] uint hWnd, int nIndex, int dwNewLong);

    /// <summary>
    /// Returns the previous cursor. A window whose class has a cursor resets it on the next mouse
    /// move.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HICON]
    public static extern uint SetCursor([HICON] uint hCursor);

    /// <summary>
    /// X and Y are screen coordinates.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool SetCursorPos(int X, int Y);

    /// <summary>
    /// Returns the window that had focus before, or 0.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HWND]
    public static extern uint SetFocus([HWND] uint hWnd);

    /// <summary>
    /// The system can refuse, and only flash the taskbar button, when the calling process may not
    /// change the foreground.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool SetForegroundWindow([HWND] uint hWnd);

    /// <summary>
    /// Applies only to windows with the layered extended style. bAlpha 0 is fully transparent and
    /// 255 opaque, and dwFlags selects whether crKey, bAlpha or both apply.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern bool SetLayeredWindowAttributes(int Hwnd, uint crKey, byte bAlpha, uint dwFlags);

    /// <summary>
    /// Replaces the window's menu without destroying the old one, which the caller then owns.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool SetMenu([HWND] uint hWnd, [HMENU] uint hMenu);

    /// <summary>
    /// p3 says whether p2 is a position or an id, and the struct's mask decides which members are
    /// applied.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool SetMenuItemInfo([HMENU] uint p1, uint p2, LongBool p3, [In] ref tagMENUITEMINFO p4);

    /// <summary>
    /// Returns the previous parent, or 0 on failure.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HWND]
    public static extern uint SetParent([HWND] uint hWndChild, [HWND] uint hWndNewParent);

    /// <summary>
    /// Fills the rectangle from four edge values.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool SetRect(out TRect lprc, int xLeft, int yTop, int xRight, int yBottom);

    /// <summary>
    /// Returns the new thumb position; Redraw false defers repainting the bar.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int SetScrollInfo([HWND] uint hWnd, int BarFlag, [In] ref tagSCROLLINFO ScrollInfo, LongBool Redraw);

    /// <summary>
    /// Returns the previous position.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern int SetScrollPos([HWND] uint hWnd, int nBar, int nPos, LongBool bRedraw);

    /// <summary>
    /// Without a delegate the timer posts timer messages to hWnd; with one, the delegate must stay
    /// referenced until KillTimer. Returns the timer id, or 0 on failure.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern uint SetTimer([HWND] uint hWnd, uint nIDEvent, uint uElapse, TFNTimerProc lpTimerFunc);

    /// <summary>
    /// Writes 32-bit window data at nIndex and returns the previous value. Changes to frame styles
    /// show only after SetWindowPos is called with its frame-changed flag.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int SetWindowLong([HWND] uint hWnd, int nIndex, int dwNewLong);

    /// <summary>
    /// Installs a managed window procedure and returns the previous one as a pointer; unhandled
    /// messages reach it through the IntPtr overload of CallWindowProc. The delegate must stay
    /// referenced for as long as the window can receive messages.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern System.IntPtr SetWindowLong([HWND] uint hWnd, int nIndex, TFNWndProc dwNewLong);

    /// <summary>
    /// Restores the bounds and show state saved by GetWindowPlacement.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool SetWindowPlacement([HWND] uint hWnd, [In] ref tagWINDOWPLACEMENT WindowPlacement);

    /// <summary>
    /// uFlags can skip moving, sizing or z-ordering, and the matching arguments are then ignored.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool SetWindowPos([HWND] uint hWnd, [HWND] uint hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

    /// <summary>
    /// Sets the title bar text of a top-level window, or the text of a control.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool SetWindowText([HWND] uint hWnd, string lpString);

    /// <summary>
    /// Installs a hook that stays in place until UnhookWindowsHookEx, and the delegate must remain
    /// referenced until then. A dwThreadId of 0 installs a global hook, which requires the
    /// procedure to live in a DLL.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    [return: HHOOK]
    public static extern uint SetWindowsHookEx(int idHook, TFNHookProc lpfn, [HINST] int hmod, uint dwThreadId);

    /// <summary>
    /// Same call, taking the message-hook delegate type.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    [return: HHOOK]
    public static extern uint SetWindowsHookEx(int idHook, TFNMsgHookProc lpfn, [HINST] int hmod, uint dwThreadId);

    /// <summary>
    /// Shows or hides all popups owned by hWnd.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool ShowOwnedPopups([HWND] uint hWnd, LongBool fShow);

    /// <summary>
    /// Returns whether the window was visible before the call, not whether the call succeeded.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool ShowWindow([HWND] uint hWnd, int nCmdShow);

    /// <summary>
    /// dwTime is in milliseconds, and dwFlags choose showing or hiding and the kind of effect.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool AnimateWindow([HWND] uint hWnd, uint dwTime, uint dwFlags);

    /// <summary>
    /// uiAction decides what pvParam points to, and the overloads type it as a raw pointer,
    /// rectangle, font, animation settings or int. fWinIni can save the change to the user profile
    /// and broadcast it.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool SystemParametersInfo(uint uiAction, uint uiParam, System.IntPtr pvParam, uint fWinIni);

    /// <summary>
    /// Rectangle form, for example the work area that excludes the taskbar.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool SystemParametersInfo(uint uiAction, uint uiParam, ref TRect pvParam, uint fWinIni);

    /// <summary>
    /// Font form, for settings that read or write a tagLOGFONT.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool SystemParametersInfo(uint uiAction, uint uiParam, ref tagLOGFONT pvParam, uint fWinIni);

    /// <summary>
    /// The animation struct's size field must be set before the call.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool SystemParametersInfo(uint uiAction, uint uiParam, ref tagANIMATIONINFO pvParam, uint fWinIni);

    /// <summary>
    /// Form for settings held in a single int.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool SystemParametersInfo(uint uiAction, uint uiParam, ref int pvParam, uint fWinIni);

    /// <summary>
    /// Shows the menu at screen x,y and runs its own modal loop until the menu closes. With the
    /// return-command flag, the chosen id comes back as the result instead of as a posted message.
    /// nReserved must be 0.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool TrackPopupMenu([HMENU] uint hMenu, uint uFlags, int x, int y, int nReserved, [HWND] uint hWnd, System.IntPtr prcRect);

    /// <summary>
    /// In an MDI message loop, handles system-menu shortcut keys for child windows, and true means
    /// the message was consumed.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool TranslateMDISysAccel([HWND] uint hWndClient, [In] ref tagMSG lpMsg);

    /// <summary>
    /// Generates character messages from key messages, so it runs before DispatchMessage in the
    /// loop.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool TranslateMessage([In] ref tagMSG lpMsg);

    /// <summary>
    /// Removes a hook installed by SetWindowsHookEx, after which its delegate may be released.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool UnhookWindowsHookEx([HHOOK] uint hhk);

    /// <summary>
    /// Fails while any window of the class still exists.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool UnregisterClass(string lpClassName, [HINST] int hInstance);

    /// <summary>
    /// Sends the paint message straight to the window, bypassing the queue, when the update region
    /// is not empty.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool UpdateWindow([HWND] uint hWnd);

    /// <summary>
    /// Sleeps until a new message arrives. Messages that PeekMessage has already seen without
    /// removing them do not wake it.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool WaitMessage();

    /// <summary>
    /// dwData's meaning depends on uCommand.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool WinHelp([HWND] uint hWndMain, string lpszHelp, uint uCommand, uint dwData);

    /// <summary>
    /// String overload, for commands whose data is text such as a keyword.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool WinHelp([HWND] uint hWndMain, string lpszHelp, uint uCommand, string dwData);

    /// <summary>
    /// Point is in screen coordinates and is passed by value as one struct.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [return: HWND]
    public static extern uint WindowFromPoint(TPoint Point);

    /// <summary>
    /// User32 exports only CreateWindowEx, so this forwards to its IntPtr overload with an extended
    /// style of 0 and the other arguments unchanged. A result of 0 means creation failed.
    /// </summary>
    [return: HWND]
    public static uint CreateWindow(string lpClassName, string lpWindowName, uint dwStyle, int X, int Y, int nWidth, int nHeight, [HWND] uint hWndParent, [HMENU] uint hMenu, [HINST] int hInstance, System.IntPtr lpParam)
    {
      uint       CreateWindowResult = default;
      CreateWindowResult = CreateWindowEx(0, lpClassName, lpWindowName, dwStyle, X, Y, nWidth, nHeight, hWndParent, hMenu, hInstance, lpParam);
      return CreateWindowResult;
    }

    /// <summary>
    /// Shift binds tighter than or, so this computes a | (b &lt;&lt; 16), with a in the low word
    /// and b in the high word. MakeLong(0x1234, 0x0001) is 0x00011234, and a b of 0x8000 or more
    /// sets the sign bit, so MakeLong(0, 0xFFFF) is -65536.
    /// </summary>
    public static int MakeLong(ushort a, ushort b) => (a | b << 16);

    /// <summary>
    /// Keeps the upper 16 bits, so 0x00051234 gives 5. The result is unsigned, so a signed value
    /// stored there, such as -10 as 0xFFF6, reads as 65526 unless it is cast to short.
    /// </summary>
    public static ushort HiWord(uint l) => (ushort)(l >> 16);

    /// <summary>
    /// Casting the tick count to int turns it negative once uptime passes 2^31 milliseconds, about
    /// 24.8 days. Differences between two readings stay correct under wrapping subtraction.
    /// </summary>
    public static int GetCurrentTime() => (int)GetTickCount();

    /// <summary>
    /// Shift binds before and, so the third byte of back moves into the top byte and fore fills the
    /// low bytes. With back 0x00112233 and fore 0x00445566, back &lt;&lt; 8 is 0x11223300, the mask
    /// leaves 0x11000000, and the result is 0x11445566.
    /// </summary>
    public static uint MakeROP4(uint fore, uint back) => (back << 8 & 0xFF000000) | fore;

    /// <summary>
    /// Widens both 16-bit coordinates to int. Every value fits, so -5 stays -5.
    /// </summary>
    public static TPoint SmallPointToPoint([In] TSmallPoint P)
    {
      TPoint result = default(TPoint);
      result.X = P.X;
      result.Y = P.Y;
      return result;
    }

    /// <summary>
    /// Keeps the low 16 bits of each coordinate under the default unchecked arithmetic, so 300
    /// stays 300, 70000 becomes 4464 and 40000 becomes -25536. Only values from -32768 to 32767
    /// survive a round trip through SmallPointToPoint.
    /// </summary>
    public static TSmallPoint PointToSmallPoint([In] TPoint P)
    {
      TSmallPoint result = default(TSmallPoint);
      result.X = (short)P.X;
      result.Y = (short)P.Y;
      return result;
    }

    /// <summary>
    /// Uses the same packing as MakeLong, with l low and h high, so MakeWParam(1, 2) is 0x00020001,
    /// or 131073.
    /// </summary>
    public static int MakeWParam(ushort l, ushort h) => MakeLong(l, h);

    /// <summary>
    /// Gives the same result as MakeWParam, as an int that fits the lParam of SendMessage and
    /// PostMessage.
    /// </summary>
    public static int MakeLParam(ushort l, ushort h) => MakeLong(l, h);

    /// <summary>
    /// Looks for a helper window by class and title, registers three named messages, and writes
    /// every ref parameter whether or not the window exists. The 3D-support flag is asked of the
    /// window only when both its message id and the window are nonzero; otherwise it is false. The
    /// scroll-line count likewise falls back to 3. The return is the window found, or 0.
    /// </summary>
    [return: HWND]
    public static uint HwndMSWheel(ref uint puiMsh_MsgMouseWheel, ref uint puiMsh_Msg3DSupport, ref uint puiMsh_MsgScrollLines, ref LongBool pf3DSupport, ref int piScrollLines)
    {
      uint       HwndMSWheelResult = default;
      uint       LListViewWindow = default;
      // FindWindow returns 0 when no such window is open, and both later queries check for that.
      LListViewWindow = FindWindow("MouseZ", "Magellan MSWHEEL");
      // The messages are registered even when no window was found, so callers still get ids with
      // which to recognize those messages if they arrive.
      puiMsh_MsgMouseWheel = RegisterWindowMessage("MSWHEEL_ROLLMSG");
      puiMsh_Msg3DSupport = RegisterWindowMessage("MSH_WHEELSUPPORT_MSG");
      puiMsh_MsgScrollLines = RegisterWindowMessage("MSH_SCROLL_LINES_MSG");
      // A nonzero reply is turned into -1, so true is stored with all bits set. A zero reply, or a
      // missing window or message id, stores false as 0.
      if (puiMsh_Msg3DSupport != 0 && LListViewWindow != 0)
        pf3DSupport = (LongBool)(-(SendMessage(LListViewWindow, puiMsh_Msg3DSupport, 0, 0) != 0 ? 1 : 0));
      else
        pf3DSupport = (LongBool)0;
      // The window's reply is taken as the line count without any range check, and 3 is used when
      // the window cannot be asked.
      if (puiMsh_MsgScrollLines != 0 && LListViewWindow != 0)
        piScrollLines = SendMessage(LListViewWindow, puiMsh_MsgScrollLines, 0, 0);
      else
        piScrollLines = 3;
      return LListViewWindow;
    }

    /// <summary>
    /// Forwards to the GetLastError of Elrevia.Delphi.System.Unit and reinterprets the int as uint,
    /// so -1 would come back as 4294967295.
    /// </summary>
    public static uint GetLastError() => (uint)Elrevia.Delphi.System.Unit.GetLastError();

    /// <summary>
    /// Empty, yet the static constructor calls it last, so any setup placed here runs after the two
    /// units below have initialized.
    /// </summary>
    public static void Initialization()
    {
    }

    /// <summary>
    /// RunClassConstructor runs a type's static constructor if it has not run yet and otherwise
    /// does nothing, so this fixes the order: the Elrevia.Delphi.System unit first, then
    /// Elrevia.Vcl.Types, then Initialization.
    /// </summary>
    static Unit()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Types.Unit).TypeHandle);
      Initialization();
    }

  }

}
