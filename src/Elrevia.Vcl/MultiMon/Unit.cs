/*
 * Wraps the user32 multi-monitor functions so that callers work whether or not the system exports
 * them. The static constructor calls Initialization, which sets MMAvailable by looking for
 * MonitorFromWindow in user32. When it is found, each wrapper forwards to its underscore import.
 * Otherwise the wrappers emulate a single monitor that covers the rectangle from (0,0) to the
 * width and height given by GetSystemMetrics(0) and GetSystemMetrics(1). That monitor is named by
 * the fixed handle 305397826: the MonitorFrom methods hand it out, GetMonitorInfo accepts only it,
 * and EnumDisplayMonitors passes it to the callback.
 */
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Types;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.MultiMon
{
    public partial class Unit
    {
        /// <summary>
        /// Module handle obtained by InitMultiMonStubs and used there to probe for the export.
        /// </summary>
        internal static int User32Dll;
        /// <summary>
        /// Set once during class construction; false selects the single-monitor emulation in every
        /// wrapper.
        /// </summary>
        internal static bool MMAvailable;
        [DllImport("USER32.DLL", EntryPoint = "GetSystemMetrics", CharSet = CharSet.Ansi, SetLastError = true)]
        internal static extern int _GetSystemMetrics(int nIndex);

        [DllImport("USER32.DLL", EntryPoint = "MonitorFromWindow", CharSet = CharSet.Ansi, SetLastError = true)]
        [return: HMONITOR]
        internal static extern int _MonitorFromWindow([HWND] uint hWnd, uint dwFlags);

        [DllImport("USER32.DLL", EntryPoint = "MonitorFromRect", CharSet = CharSet.Ansi, SetLastError = true)]
        [return: HMONITOR]
        internal static extern int _MonitorFromRect([In] ref TRect lprcScreenCoords, uint dwFlags);

        [DllImport("USER32.DLL", EntryPoint = "MonitorFromPoint", CharSet = CharSet.Ansi, SetLastError = true)]
        [return: HMONITOR]
        internal static extern int _MonitorFromPoint(TPoint ptScreenCoords, uint dwFlags);

        [DllImport("USER32.DLL", EntryPoint = "GetMonitorInfo", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool _GetMonitorInfo([HMONITOR] int hMonitor, ref tagMONITORINFO lpMonitorInfo);

        [DllImport("USER32.DLL", EntryPoint = "EnumDisplayMonitors", CharSet = CharSet.Ansi, SetLastError = true)]
        internal static extern bool _EnumDisplayMonitors([HDC] uint hdc, nint lprcIntersect, TMonitorEnumProc lpfnEnumProc, int lData);

        /// <summary>
        /// Initialization runs after the dependency constructors, so MMAvailable is decided before
        /// any wrapper can be called.
        /// </summary>
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Types.Unit).TypeHandle);
            Initialization();
        }

        public static int GetSystemMetrics(int nIndex)
        {
            int result = 0;
            if (MMAvailable)
            {
                result = _GetSystemMetrics(nIndex);
            }
            else
            {
                // -1 means the switch has not answered yet. Indexes 76 and 77 give 0, and 80 and
                // 81 give 1. Indexes 78 and 79 are rewritten to 0 and 1 and, like any other index,
                // stay at -1 so that the plain Windows GetSystemMetrics answers; for example, 78
                // returns the same value as GetSystemMetrics(0).
                result = -1;
                switch (nIndex)
                {
                    case 76:
                    case 77:
                        result = 0;
                        break;
                    case 78:
                        nIndex = 0;
                        break;
                    case 79:
                        nIndex = 1;
                        break;
                    default:
                        if (nIndex == 80 || nIndex == 81)
                        {
                            result = 1;
                        }
                        break;
                }
                if (result == -1)
                {
                    result = Elrevia.Vcl.Windows.Unit.GetSystemMetrics(nIndex);
                }
            }
            return result;
        }

        [return: HMONITOR]
        public static int MonitorFromRect([In] TRect lprcScreenCoords, uint dwFlags)
        {
            int result = 0;
            if (MMAvailable)
            {
                result = _MonitorFromRect(ref lprcScreenCoords, dwFlags);
            }
            else
            {
                result = 0;
                // The fixed handle is returned if either of the two lowest flag bits is set, or if
                // the rectangle overlaps the screen. On a 1024 by 768 screen, a rect with Left
                // 1000 and Right 1200 overlaps, while Left 1024 fails the Left < width test and
                // gives 0.
                if ((dwFlags & 3u) != 0 || (lprcScreenCoords.Right > 0 && lprcScreenCoords.Bottom > 0 && lprcScreenCoords.Left < GetSystemMetrics(0) && lprcScreenCoords.Top < GetSystemMetrics(1)))
                {
                    result = 305397826;
                }
            }
            return result;
        }

        [return: HMONITOR]
        public static int MonitorFromWindow([HWND] uint hWnd, uint dwFlags)
        {
            tagWINDOWPLACEMENT placement = default(tagWINDOWPLACEMENT);
            int result;
            if (MMAvailable)
            {
                result = _MonitorFromWindow(hWnd, dwFlags);
            }
            else if ((dwFlags & 3u) != 0)
            {
                result = 305397826;
            }
            else
            {
                // For a minimized window, the restored rectangle from its placement is tested.
                // Otherwise GetWindowRect writes the current rectangle into the same
                // rcNormalPosition field, so one MonitorFromRect call handles both cases.
                if (Elrevia.Vcl.Windows.Unit.IsIconic(hWnd) != 0)
                {
                    Elrevia.Vcl.Windows.Unit.GetWindowPlacement(hWnd, out placement);
                }
                else
                {
                    Elrevia.Vcl.Windows.Unit.GetWindowRect(hWnd, out placement.rcNormalPosition);
                }
                result = MonitorFromRect(placement.rcNormalPosition, dwFlags);
            }
            return result;
        }

        [return: HMONITOR]
        public static int MonitorFromPoint(TPoint ptScreenCoords, uint dwFlags)
        {
            int result = 0;
            if (MMAvailable)
            {
                result = _MonitorFromPoint(ptScreenCoords, dwFlags);
            }
            else
            {
                result = 0;
                // The test is half-open: X must lie in 0 to width-1 and Y in 0 to height-1. With
                // width 1024, the point (1024, 0) gets 0 unless a low flag bit is set.
                if ((dwFlags & 3u) != 0 || (ptScreenCoords.X >= 0 && ptScreenCoords.X < GetSystemMetrics(0) && ptScreenCoords.Y >= 0 && ptScreenCoords.Y < GetSystemMetrics(1)))
                {
                    result = 305397826;
                }
            }
            return result;
        }

        /// <summary>
        /// Marked unsafe because sizeof on tagMONITORINFO needs an unsafe context.
        /// </summary>
        public unsafe static bool GetMonitorInfo([HMONITOR] int hMonitor, ref tagMONITORINFO lpMonitorInfo)
        {
            bool result;
            if (MMAvailable)
            {
                result = _GetMonitorInfo(hMonitor, ref lpMonitorInfo);
            }
            else
            {
                result = false;
                TRect workArea = default(TRect);
                // The emulation fills the struct only when it gets the fixed handle, a cbSize
                // covering the whole struct, and a successful work-area query. If any check fails,
                // lpMonitorInfo is left unchanged and the result is false.
                if (hMonitor == 305397826 && lpMonitorInfo.cbSize >= sizeof(tagMONITORINFO) && Elrevia.Vcl.Windows.Unit.SystemParametersInfo(48u, 0u, ref workArea, 0u) != 0)
                {
                    lpMonitorInfo.rcMonitor.Left = 0;
                    lpMonitorInfo.rcMonitor.Top = 0;
                    lpMonitorInfo.rcMonitor.Right = GetSystemMetrics(0);
                    lpMonitorInfo.rcMonitor.Bottom = GetSystemMetrics(1);
                    lpMonitorInfo.rcWork = workArea;
                    lpMonitorInfo.dwFlags = 1u;
                    result = true;
                }
            }
            return result;
        }

        public static bool EnumDisplayMonitors([HDC] uint hdc, nint lprcIntersect, TMonitorEnumProc lpfnEnumProc, int lData)
        {
            bool result = false;
            if (MMAvailable)
            {
                result = _EnumDisplayMonitors(hdc, lprcIntersect, lpfnEnumProc, lData);
            }
            else if (lpfnEnumProc != null)
            {
                TRect limit = default(TRect);
                limit.Left = 0;
                limit.Top = 0;
                limit.Right = GetSystemMetrics(0);
                limit.Bottom = GetSystemMetrics(1);
                bool callProc;
                // With a device context, the screen rectangle is shifted by minus the DC origin
                // into DC coordinates, then cut to the clip box and to lprcIntersect if one is
                // given, and the callback runs if anything is left. An empty overlap returns true
                // only when GetClipBox returned 1. A failed GetDCOrgEx returns false with no
                // callback.
                if (hdc != 0)
                {
                    callProc = false;
                    TRect clip;
                    int region = Elrevia.Vcl.Windows.Unit.GetClipBox(hdc, out clip);
                    Elrevia.Vcl.Types.TPoint origin;
                    if (Elrevia.Vcl.Windows.Unit.GetDCOrgEx(hdc, out origin) != 0)
                    {
                        Elrevia.Vcl.Windows.Unit.OffsetRect(ref limit, -origin.X, -origin.Y);
                        if (Elrevia.Vcl.Windows.Unit.IntersectRect(out limit, ref limit, ref clip) != 0 && (lprcIntersect == 0 || Elrevia.Vcl.Windows.Unit.IntersectRect(out limit, ref limit, lprcIntersect) != 0))
                        {
                            callProc = true;
                        }
                        else if (region == 1)
                        {
                            result = true;
                        }
                    }
                }
                else if (lprcIntersect != 0 && Elrevia.Vcl.Windows.Unit.IntersectRect(out limit, ref limit, lprcIntersect) == 0)
                {
                    // Without a DC, a lprcIntersect that misses the screen counts as success with
                    // nothing to enumerate.
                    callProc = false;
                    result = true;
                }
                else
                {
                    callProc = true;
                }
                if (callProc)
                {
                    // The callback runs at most once, for the one emulated monitor, and its return
                    // value becomes the result.
                    result = lpfnEnumProc(305397826, hdc, limit, lData);
                }
            }
            return result;
        }

        internal static void InitMultiMonStubs()
        {
            User32Dll = Elrevia.Vcl.Windows.Unit.GetModuleHandle("USER32.DLL");
            // The presence of this one export decides MMAvailable, and with it the path that every
            // wrapper takes.
            MMAvailable = Elrevia.Vcl.Windows.Unit.GetProcAddress(User32Dll, "MonitorFromWindow") != System.IntPtr.Zero;
        }

        public static void Initialization()
        {
            InitMultiMonStubs();
        }
    }
}
