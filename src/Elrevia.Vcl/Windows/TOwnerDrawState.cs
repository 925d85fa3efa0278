/*
 * Declares Windows callback delegate signatures, with handle arguments passed as uint and tagged
 * HDC or HWND, plus a 16-bit flags enum of owner-draw states.
 */
using System;

namespace Elrevia.Vcl.Windows
{
    public delegate Elrevia.Delphi.System.LongBool TFNAbortProc([HDC] uint DC, int p2);
    public delegate int TFNHookProc(int code, int wparam, int lparam);
    public delegate int TFNMsgHookProc(int code, int wparam, nint lparam);
    public delegate int TFNOldFontEnumProc(ref tagLOGFONT logfont, ref tagTEXTMETRIC textmetric, uint dword, int lparam);
    public delegate uint TFNThreadStartRoutine(nint lpThreadParameter);
    public delegate void TFNTimerProc([HWND] uint p1, uint p2, uint p3, uint p4);
    public delegate Elrevia.Delphi.System.LongBool TFNWndEnumProc([HWND] uint p1, int p2);
    public delegate int TFNWndProc([HWND] uint p1, uint p2, int p3, int p4);

    /// <summary>
    /// Every member is one bit from 1 to 4096, so states combine with |. odComboBoxEdit = 4096 does
    /// not fit in a byte, so the enum needs its ushort base.
    /// </summary>
    [System.Serializable]
    [System.Flags]
    public enum TOwnerDrawState : ushort
    {
        odSelected = 1,
        odGrayed = 2,
        odDisabled = 4,
        odChecked = 8,
        odFocused = 16,
        odDefault = 32,
        odHotLight = 64,
        odInactive = 128,
        odNoAccel = 256,
        odNoFocusRect = 512,
        odReserved1 = 1024,
        odReserved2 = 2048,
        odComboBoxEdit = 4096
    }
}
