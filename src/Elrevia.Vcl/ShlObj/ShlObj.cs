/*
 * Declares COM interop views of the shell autocomplete interfaces so managed code can attach
 * completion to an edit window. PreserveSig returns each HRESULT as an int instead of throwing.
 * IAutoComplete2 repeats Init and Enable ahead of SetOptions and GetOptions because a ComImport
 * interface's method order must match its COM vtable, and base methods are not inherited into that
 * order.
 */
using System;
using System.Windows.Forms;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Windows;
using System.Runtime.InteropServices;
namespace Elrevia.Vcl.ShlObj {
    using WndProc = System.Windows.Forms.Message;


    [ComImport, Guid("00BB2762-6A77-11D0-A535-00C04FD7D062"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAutoComplete {
        [PreserveSig][return: HRESULT]
        int Init([HWND] uint hwndEdit, UCOMIEnumString punkACL, IntPtr pwszRegKeyPath, IntPtr pwszQuickComplete);
        [PreserveSig][return: HRESULT]
        int Enable(LongBool fEnable);
    };
    [ComImport, Guid("EAC04BC0-3791-11d2-BB95-0060977B464C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAutoComplete2 {
        [PreserveSig][return: HRESULT]
        int Init([HWND] uint hwndEdit, UCOMIEnumString punkACL, IntPtr pwszRegKeyPath, IntPtr pwszQuickComplete);
        [PreserveSig][return: HRESULT]
        int Enable(LongBool fEnable);
        [PreserveSig][return: HRESULT]
        int SetOptions(uint dwFlag);
        [PreserveSig][return: HRESULT]
        int GetOptions(ref uint dwFlag);
    };
}
