/*
 * Wraps entry points of uxtheme.dll so callers can use them when the library may be absent. Each
 * public method tests ThemeLibraryAvailable and either forwards to the matching
 * underscore-prefixed DllImport declaration or returns a fixed fallback: a negative HRESULT, zero,
 * a false LongBool, and for out rectangles a default TRect. ThemeLibraryAvailable starts false and
 * within this class is set only by InitThemeLibrary, which probes once by loading and freeing the
 * DLL, so until that has run every wrapper takes the fallback path. UseThemes combines the flag
 * with the two theme-state queries.
 */
namespace Elrevia.Vcl.UxTheme
{
  public class Unit
  {
    /// <summary>
    /// Set true on the first InitThemeLibrary call so the probe runs only once; later calls just
    /// return the cached availability.
    /// </summary>
    internal static bool ThemeLibraryChecked = false;
    /// <summary>
    /// Result of the probe; every public wrapper tests it before any call into the DLL.
    /// </summary>
    internal static bool ThemeLibraryAvailable = false;
    /// <summary>
    /// Each import names the real export through EntryPoint; SetLastError lets callers read the
    /// Win32 error afterwards through Marshal.GetLastWin32Error, and CharSet.Auto marshals string
    /// parameters as Unicode on NT-based Windows.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("uxtheme.dll", 
        EntryPoint="OpenThemeData", CharSet=System.Runtime.InteropServices.CharSet.Auto, 
        SetLastError=true)]
    internal static extern int _OpenThemeData([Elrevia.Vcl.Windows.HWND] uint hwnd, string pszClassList);
    [System.Runtime.InteropServices.DllImport("uxtheme.dll", 
        EntryPoint="CloseThemeData", CharSet=System.Runtime.InteropServices.CharSet.Auto, 
        SetLastError=true)]
    [return: Elrevia.Vcl.Windows.HRESULT]
    internal static extern int _CloseThemeData(int hTheme);
    [System.Runtime.InteropServices.DllImport("uxtheme.dll", 
        EntryPoint="DrawThemeText", CharSet=System.Runtime.InteropServices.CharSet.Auto, 
        SetLastError=true)]
    [return: Elrevia.Vcl.Windows.HRESULT]
    internal static extern int _DrawThemeText(int hTheme, [Elrevia.Vcl.Windows.HDC] uint hdc, int iPartId, int iStateId, string pszText, int iCharCount, uint dwTextFlags, uint dwTextFlags2, [System.Runtime.InteropServices.In] ref Elrevia.Vcl.Types.TRect pRect);
    /// <summary>
    /// pBoundingRect is handed to the native call by reference and pContentRect is filled by it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("uxtheme.dll", 
        EntryPoint="GetThemeBackgroundContentRect", CharSet=System.Runtime.InteropServices.CharSet.Auto, 
        SetLastError=true)]
    [return: Elrevia.Vcl.Windows.HRESULT]
    internal static extern int _GetThemeBackgroundContentRect(int hTheme, [Elrevia.Vcl.Windows.HDC] uint hdc, int iPartId, int iStateId, [System.Runtime.InteropServices.In] ref Elrevia.Vcl.Types.TRect pBoundingRect, out Elrevia.Vcl.Types.TRect pContentRect);
    [System.Runtime.InteropServices.DllImport("uxtheme.dll", 
        EntryPoint="DrawThemeBackground", CharSet=System.Runtime.InteropServices.CharSet.Auto, 
        SetLastError=true)]
    [return: Elrevia.Vcl.Windows.HRESULT]
    internal static extern int _DrawThemeBackground(int hTheme, [Elrevia.Vcl.Windows.HDC] uint hdc, int iPartId, int iStateId, [System.Runtime.InteropServices.In] ref Elrevia.Vcl.Types.TRect pRect, [System.Runtime.InteropServices.In] ref Elrevia.Vcl.Types.TRect pClipRect);
    /// <summary>
    /// Second binding to the same export with the clip rectangle as an IntPtr, so IntPtr.Zero can
    /// be passed in place of a rectangle.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("uxtheme.dll", 
        EntryPoint="DrawThemeBackground", CharSet=System.Runtime.InteropServices.CharSet.Auto, 
        SetLastError=true)]
    [return: Elrevia.Vcl.Windows.HRESULT]
    internal static extern int _DrawThemeBackground(int hTheme, [Elrevia.Vcl.Windows.HDC] uint hdc, int iPartId, int iStateId, [System.Runtime.InteropServices.In] ref Elrevia.Vcl.Types.TRect pRect, System.IntPtr pClipRect);
    [System.Runtime.InteropServices.DllImport("uxtheme.dll", 
        EntryPoint="DrawThemeIcon", CharSet=System.Runtime.InteropServices.CharSet.Auto, 
        SetLastError=true)]
    [return: Elrevia.Vcl.Windows.HRESULT]
    internal static extern int _DrawThemeIcon(int hTheme, [Elrevia.Vcl.Windows.HDC] uint hdc, int iPartId, int iStateId, [System.Runtime.InteropServices.In] ref Elrevia.Vcl.Types.TRect pRect, int himl, int iImageIndex);
    [System.Runtime.InteropServices.DllImport("uxtheme.dll", 
        EntryPoint="IsThemeBackgroundPartiallyTransparent", CharSet=System.Runtime.InteropServices.CharSet.Auto, 
        SetLastError=true)]
    internal static extern Elrevia.Delphi.System.LongBool _IsThemeBackgroundPartiallyTransparent(int hTheme, int iPartId, int iStateId);
    [System.Runtime.InteropServices.DllImport("uxtheme.dll", 
        EntryPoint="DrawThemeEdge", CharSet=System.Runtime.InteropServices.CharSet.Auto, 
        SetLastError=true)]
    [return: Elrevia.Vcl.Windows.HRESULT]
    internal static extern int _DrawThemeEdge(int hTheme, [Elrevia.Vcl.Windows.HDC] uint hdc, int iPartId, int iStateId, [System.Runtime.InteropServices.In] ref Elrevia.Vcl.Types.TRect pDestRect, uint uEdge, uint uFlags, out Elrevia.Vcl.Types.TRect pContentRect);
    /// <summary>
    /// Same export as the overload above, with the content rectangle as an IntPtr so IntPtr.Zero
    /// can be passed when no result rectangle is wanted.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("uxtheme.dll", 
        EntryPoint="DrawThemeEdge", CharSet=System.Runtime.InteropServices.CharSet.Auto, 
        SetLastError=true)]
    [return: Elrevia.Vcl.Windows.HRESULT]
    internal static extern int _DrawThemeEdge(int hTheme, [Elrevia.Vcl.Windows.HDC] uint hdc, int iPartId, int iStateId, [System.Runtime.InteropServices.In] ref Elrevia.Vcl.Types.TRect pDestRect, uint uEdge, uint uFlags, System.IntPtr pContentRect);
    /// <summary>
    /// Returns a colour value directly rather than an HRESULT, which is why its wrapper falls back
    /// to 0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("uxtheme.dll", 
        EntryPoint="GetThemeSysColor", CharSet=System.Runtime.InteropServices.CharSet.Auto, 
        SetLastError=true)]
    internal static extern uint _GetThemeSysColor(int hTheme, int iColorId);
    /// <summary>
    /// Both state queries return LongBool, hence the zero-cast fallbacks and the int comparison in
    /// UseThemes.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("uxtheme.dll", 
        EntryPoint="IsThemeActive", CharSet=System.Runtime.InteropServices.CharSet.Auto, 
        SetLastError=true)]
    internal static extern Elrevia.Delphi.System.LongBool _IsThemeActive();
    [System.Runtime.InteropServices.DllImport("uxtheme.dll", 
        EntryPoint="IsAppThemed", CharSet=System.Runtime.InteropServices.CharSet.Auto, 
        SetLastError=true)]
    internal static extern Elrevia.Delphi.System.LongBool _IsAppThemed();
    [System.Runtime.InteropServices.DllImport("uxtheme.dll", 
        EntryPoint="DrawThemeParentBackground", CharSet=System.Runtime.InteropServices.CharSet.Auto, 
        SetLastError=true)]
    [return: Elrevia.Vcl.Windows.HRESULT]
    internal static extern int _DrawThemeParentBackground([Elrevia.Vcl.Windows.HWND] uint hwnd, [Elrevia.Vcl.Windows.HDC] uint hdc, [System.Runtime.InteropServices.In] ref Elrevia.Vcl.Types.TRect prc);
    /// <summary>
    /// IntPtr overload of the export above, allowing IntPtr.Zero instead of a rectangle.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("uxtheme.dll", 
        EntryPoint="DrawThemeParentBackground", CharSet=System.Runtime.InteropServices.CharSet.Auto, 
        SetLastError=true)]
    [return: Elrevia.Vcl.Windows.HRESULT]
    internal static extern int _DrawThemeParentBackground([Elrevia.Vcl.Windows.HWND] uint hwnd, [Elrevia.Vcl.Windows.HDC] uint hdc, System.IntPtr prc);
    /// <summary>
    /// Does not probe the DLL, and Initialization is empty, so ThemeLibraryAvailable is still false
    /// once type initialization finishes.
    /// </summary>
    static Unit()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.CommCtrl.Unit).TypeHandle);
      Initialization();
    }
    /// <summary>
    /// When the library is unavailable this returns the same negative constant as the HRESULT
    /// wrappers, not zero, so a caller comparing the handle against zero alone will not see the
    /// fallback as a failure.
    /// </summary>
    public static int OpenThemeData([Elrevia.Vcl.Windows.HWND] uint hwnd, string pszClassList)
    {
      if (Unit.ThemeLibraryAvailable)
        return Unit._OpenThemeData(hwnd, pszClassList);
      else
        return -2147467263;
    }
    [return: Elrevia.Vcl.Windows.HRESULT]
    public static int CloseThemeData(int hTheme)
    {
      if (Unit.ThemeLibraryAvailable)
        return Unit._CloseThemeData(hTheme);
      else
        return -2147467263;
    }
    /// <summary>
    /// The rectangle is received by value and handed to the native call by reference.
    /// </summary>
    [return: Elrevia.Vcl.Windows.HRESULT]
    public static int DrawThemeText(int hTheme, [Elrevia.Vcl.Windows.HDC] uint hdc, int iPartId, int iStateId, string pszText, int iCharCount, uint dwTextFlags, uint dwTextFlags2, [System.Runtime.InteropServices.In] Elrevia.Vcl.Types.TRect pRect)
    {
      if (Unit.ThemeLibraryAvailable)
        return Unit._DrawThemeText(hTheme, hdc, iPartId, iStateId, pszText, iCharCount, dwTextFlags, dwTextFlags2, ref pRect);
      else
        return -2147467263;
    }
    [return: Elrevia.Vcl.Windows.HRESULT]
    public static int GetThemeBackgroundContentRect(int hTheme, [Elrevia.Vcl.Windows.HDC] uint hdc, int iPartId, int iStateId, [System.Runtime.InteropServices.In] Elrevia.Vcl.Types.TRect pBoundingRect, out Elrevia.Vcl.Types.TRect pContentRect)
    {
      if (Unit.ThemeLibraryAvailable)
        return Unit._GetThemeBackgroundContentRect(hTheme, hdc, iPartId, iStateId, ref pBoundingRect, out pContentRect);
      else
      {
        // The out rectangle must be assigned on every path, so the fallback sets it to
        // default(TRect) alongside the negative result.
        pContentRect = default(Elrevia.Vcl.Types.TRect);
        return -2147467263;
      }
    }
    [return: Elrevia.Vcl.Windows.HRESULT]
    public static int DrawThemeBackground(int hTheme, [Elrevia.Vcl.Windows.HDC] uint hdc, int iPartId, int iStateId, [System.Runtime.InteropServices.In] Elrevia.Vcl.Types.TRect pRect, [System.Runtime.InteropServices.In] Elrevia.Vcl.Types.TRect pClipRect)
    {
      if (Unit.ThemeLibraryAvailable)
        return Unit._DrawThemeBackground(hTheme, hdc, iPartId, iStateId, ref pRect, ref pClipRect);
      else
        return -2147467263;
    }
    /// <summary>
    /// Overload for calls without a clip rectangle; callers can pass IntPtr.Zero for pClipRect.
    /// </summary>
    [return: Elrevia.Vcl.Windows.HRESULT]
    public static int DrawThemeBackground(int hTheme, [Elrevia.Vcl.Windows.HDC] uint hdc, int iPartId, int iStateId, [System.Runtime.InteropServices.In] Elrevia.Vcl.Types.TRect pRect, System.IntPtr pClipRect)
    {
      if (Unit.ThemeLibraryAvailable)
        return Unit._DrawThemeBackground(hTheme, hdc, iPartId, iStateId, ref pRect, pClipRect);
      else
        return -2147467263;
    }
    [return: Elrevia.Vcl.Windows.HRESULT]
    public static int DrawThemeIcon(int hTheme, [Elrevia.Vcl.Windows.HDC] uint hdc, int iPartId, int iStateId, [System.Runtime.InteropServices.In] Elrevia.Vcl.Types.TRect pRect, int himl, int iImageIndex)
    {
      if (Unit.ThemeLibraryAvailable)
        return Unit._DrawThemeIcon(hTheme, hdc, iPartId, iStateId, ref pRect, himl, iImageIndex);
      else
        return -2147467263;
    }
    /// <summary>
    /// Falls back to a false LongBool, so with no library every background reads as not partially
    /// transparent.
    /// </summary>
    public static Elrevia.Delphi.System.LongBool IsThemeBackgroundPartiallyTransparent(int hTheme, int iPartId, int iStateId)
    {
      if (Unit.ThemeLibraryAvailable)
        return Unit._IsThemeBackgroundPartiallyTransparent(hTheme, iPartId, iStateId);
      else
        return (Elrevia.Delphi.System.LongBool)0;
    }
    [return: Elrevia.Vcl.Windows.HRESULT]
    public static int DrawThemeEdge(int hTheme, [Elrevia.Vcl.Windows.HDC] uint hdc, int iPartId, int iStateId, [System.Runtime.InteropServices.In] Elrevia.Vcl.Types.TRect pDestRect, uint uEdge, uint uFlags, out Elrevia.Vcl.Types.TRect pContentRect)
    {
      if (Unit.ThemeLibraryAvailable)
        return Unit._DrawThemeEdge(hTheme, hdc, iPartId, iStateId, ref pDestRect, uEdge, uFlags, out pContentRect);
      else
      {
        // Same fallback as GetThemeBackgroundContentRect: a default TRect with the negative
        // result.
        pContentRect = default(Elrevia.Vcl.Types.TRect);
        return -2147467263;
      }
    }
    /// <summary>
    /// Overload taking the content rectangle as an IntPtr, for callers that pass IntPtr.Zero.
    /// </summary>
    [return: Elrevia.Vcl.Windows.HRESULT]
    public static int DrawThemeEdge(int hTheme, [Elrevia.Vcl.Windows.HDC] uint hdc, int iPartId, int iStateId, [System.Runtime.InteropServices.In] Elrevia.Vcl.Types.TRect pDestRect, uint uEdge, uint uFlags, System.IntPtr pContentRect)
    {
      if (Unit.ThemeLibraryAvailable)
        return Unit._DrawThemeEdge(hTheme, hdc, iPartId, iStateId, ref pDestRect, uEdge, uFlags, pContentRect);
      else
        return -2147467263;
    }
    /// <summary>
    /// Returns 0 when unavailable; 0 is also a possible colour value, so the result alone does not
    /// show whether the DLL was called.
    /// </summary>
    public static uint GetThemeSysColor(int hTheme, int iColorId)
    {
      if (Unit.ThemeLibraryAvailable)
        return Unit._GetThemeSysColor(hTheme, iColorId);
      else
        return 0;
    }
    /// <summary>
    /// False when unavailable, so a missing library reads as no active theme.
    /// </summary>
    public static Elrevia.Delphi.System.LongBool IsThemeActive()
    {
      if (Unit.ThemeLibraryAvailable)
        return Unit._IsThemeActive();
      else
        return (Elrevia.Delphi.System.LongBool)0;
    }
    public static Elrevia.Delphi.System.LongBool IsAppThemed()
    {
      if (Unit.ThemeLibraryAvailable)
        return Unit._IsAppThemed();
      else
        return (Elrevia.Delphi.System.LongBool)0;
    }
    [return: Elrevia.Vcl.Windows.HRESULT]
    public static int DrawThemeParentBackground([Elrevia.Vcl.Windows.HWND] uint hwnd, [Elrevia.Vcl.Windows.HDC] uint hdc, [System.Runtime.InteropServices.In] Elrevia.Vcl.Types.TRect prc)
    {
      if (Unit.ThemeLibraryAvailable)
        return Unit._DrawThemeParentBackground(hwnd, hdc, ref prc);
      else
        return -2147467263;
    }
    /// <summary>
    /// IntPtr overload, so IntPtr.Zero can be passed for prc.
    /// </summary>
    [return: Elrevia.Vcl.Windows.HRESULT]
    public static int DrawThemeParentBackground([Elrevia.Vcl.Windows.HWND] uint hwnd, [Elrevia.Vcl.Windows.HDC] uint hdc, System.IntPtr prc)
    {
      if (Unit.ThemeLibraryAvailable)
        return Unit._DrawThemeParentBackground(hwnd, hdc, prc);
      else
        return -2147467263;
    }
    /// <summary>
    /// Probes for uxtheme.dll once and caches the answer; later calls return ThemeLibraryAvailable
    /// without loading anything.
    /// </summary>
    public static bool InitThemeLibrary()
    {
      if (!Unit.ThemeLibraryChecked)
      {
        // Marked as checked before the load, so if LoadLibrary throws the probe is not retried and
        // availability stays false.
        Unit.ThemeLibraryChecked = true;
        int H = 0;
        try
        {
          // LoadLibrary returns 0 when the DLL cannot be loaded, which maps to unavailable.
          H = Elrevia.Vcl.Windows.Unit.LoadLibrary("uxtheme.dll");
          Unit.ThemeLibraryAvailable = H != 0;
        }
        finally
        {
          // The handle is released at once because the load only tests presence; the DllImport
          // calls load the DLL themselves when first used.
          Elrevia.Vcl.Windows.Unit.FreeLibrary(H);
        }
      }
      return Unit.ThemeLibraryAvailable;
    }
    /// <summary>
    /// Reads the cached flag without calling InitThemeLibrary, so it is false until the probe has
    /// run; the &amp;&amp; short-circuits, so IsThemeActive is queried only when IsAppThemed
    /// returned non-zero.
    /// </summary>
    public static bool UseThemes()
    {
      if (Unit.ThemeLibraryAvailable)
        return (((int)Unit.IsAppThemed() != 0) && (int)Unit.IsThemeActive() != 0);
      else
        return false;
    }
    public static void Initialization()
    {
    }
  }
}
