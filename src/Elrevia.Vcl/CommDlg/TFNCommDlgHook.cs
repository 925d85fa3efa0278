/*
 * Declares a hook callback taking an HWND-marked uint, a message and two ints, and returning a
 * uint.
 */
namespace Elrevia.Vcl.CommDlg
{
    public delegate uint TFNCommDlgHook([Elrevia.Vcl.Windows.HWND] uint Wnd, uint Message, int wParam, int lParam);
}
