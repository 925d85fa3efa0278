/*
 * Holds the process-wide state and helper routines behind the forms layer: the global Application
 * and Screen objects, disabling and re-enabling a thread's windows, hint tracking, shift-state
 * conversion and parent-form lookup. The static constructor runs Initialize, which probes User32
 * for SetLayeredWindowAttributes, registers the TaskbarCreated message and installs
 * FindGlobalComponent as the global component lookup. DisableTaskWindows and EnableTaskWindows
 * work as a pair: the first disables the thread's visible, enabled windows except one and returns
 * them as a linked list, and the second re-enables that list. Hint support combines a
 * WH_GETMESSAGE hook, a background thread that checks the cursor every 100 ms, and a done event
 * that stops that thread; HookHintHooks starts all three and UnhookHintHooks tears them down. The
 * window-enumeration callbacks read and write static fields, so each caller sets those fields
 * immediately before enumerating.
 */
namespace Elrevia.Vcl.Forms {
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.ActiveX;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Consts;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.HelpIntfs;
using Elrevia.Vcl.Imm;
using Elrevia.Vcl.Math;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.MultiMon;
using Elrevia.Vcl.Printers;
using Elrevia.Vcl.SysConst;
using Elrevia.Vcl.Themes;
using Elrevia.Vcl.ActnList;
using Elrevia.Vcl.CommCtrl;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.RTLConsts;
using Elrevia.Vcl.StdActns;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.WinHelpViewer;
using Elrevia.Vcl.WinUtils;
using System;
using System.Runtime.InteropServices;
/// <summary>
/// Static-only holder; its static constructor calls Initialize, so the first use of any member
/// registers the taskbar message and the global component lookup.
/// </summary>
public class Unit {
    /// <summary>
    /// Process-wide application object; DoneApplication dereferences it directly, while the timer,
    /// hook and thread callbacks check it for null first.
    /// </summary>
    public static Elrevia.Vcl.Forms.TApplication Application;
    /// <summary>
    /// FindGlobalComponent searches this object's forms and data modules; DoneApplication frees it
    /// and leaves the field null.
    /// </summary>
    public static Elrevia.Vcl.Forms.TScreen Screen;
    [TAliasType(typeof(Elrevia.Vcl.Controls.THintWindowClass))]
    public static Elrevia.Vcl.Controls.THintWindow.MetaTHintWindow HintWindowClass = Elrevia.Vcl.Controls.THintWindow.MetaTHintWindow.Instance;
    /// <summary>
    /// Set by InitProcs to whether user32 exports SetLayeredWindowAttributes; stays false if the
    /// module handle cannot be obtained.
    /// </summary>
    public static bool SupportsLayeredWindowAttributes = false;
    internal static bool FocusMessages = true;
    /// <summary>
    /// SendFocusMessage compares this counter before and after a message; SaveFocusState and
    /// RestoreFocusState snapshot and restore it.
    /// </summary>
    internal static int FocusCount = 0;
    /// <summary>
    /// Message id returned by RegisterWindowMessage("TaskbarCreated") in Initialize.
    /// </summary>
    internal static int RM_TaskbarCreated;
    /// <summary>
    /// Window that the enumeration callbacks skip; DisableTaskWindows and FindTopMostWindow set it
    /// before enumerating.
    /// </summary>
    internal static uint TaskActiveWindow = 0;
    /// <summary>
    /// Outputs of DoFindWindow: the first non-topmost and first topmost candidate met; zero means
    /// none was found.
    /// </summary>
    internal static uint TaskFirstWindow = 0;
    internal static uint TaskFirstTopMost = 0;
    /// <summary>
    /// True only while DisableTaskWindows is enumerating windows.
    /// </summary>
    internal static bool DisablingWindows = false;
    /// <summary>
    /// Head of the list DoDisableWindow is building; new entries are prepended, so the list runs
    /// newest first.
    /// </summary>
    internal static Elrevia.Vcl.Forms.TTaskWindow TaskWindowList = null;
    internal static readonly int[] SysXConsts = new int[]{21, 2};
    internal static readonly int[] SysYConsts = new int[]{3, 20};
    /// <summary>
    /// Indexed in the order normal, minimized, maximized.
    /// </summary>
    internal static readonly int[] ShowCommands = new int[]{Elrevia.Vcl.Windows.Unit.SW_SHOWNORMAL, Elrevia.Vcl.Windows.Unit.SW_MINIMIZE, Elrevia.Vcl.Windows.Unit.SW_SHOWMAXIMIZED};
    /// <summary>
    /// Indexed in the order horizontal, then vertical tiling.
    /// </summary>
    internal static readonly ushort[] TileParams = new ushort[]{(ushort)Elrevia.Vcl.Windows.Unit.MDITILE_HORIZONTAL, (ushort)Elrevia.Vcl.Windows.Unit.MDITILE_VERTICAL};
    /// <summary>
    /// Set by the hint thread itself when it starts; UnhookHintHooks compares against it so the
    /// thread never waits on its own handle.
    /// </summary>
    internal static uint HintThreadID;
    internal static Elrevia.Vcl.Forms.THintDoneEvent HintDoneEvent;
    internal static uint HintHook;
    internal static int HintThread;
    /// <summary>
    /// The delegates are kept in static readonly fields so they stay reachable for as long as
    /// native code may call them; a collected delegate would leave the timer, thread or hook
    /// calling freed code.
    /// </summary>
    internal static readonly Elrevia.Vcl.Windows.TFNTimerProc HintTimerDelegate = new Elrevia.Vcl.Windows.TFNTimerProc(HintTimerProc);
    internal static readonly Elrevia.Vcl.Windows.TFNThreadStartRoutine HintThreadDelegate = new Elrevia.Vcl.Windows.TFNThreadStartRoutine(HintMouseThread);
    internal static readonly Elrevia.Vcl.Windows.TFNHookProc HintHookDelegate = new Elrevia.Vcl.Windows.TFNHookProc(HintGetMsgHook);
    /// <summary>
    /// Indexed in the order nearest, null, primary.
    /// </summary>
    internal static readonly uint[] MonitorDefaultFlags = new uint[]{Elrevia.Vcl.MultiMon.Unit.MONITOR_DEFAULTTONEAREST, Elrevia.Vcl.MultiMon.Unit.MONITOR_DEFAULTTONULL, Elrevia.Vcl.MultiMon.Unit.MONITOR_DEFAULTTOPRIMARY};
    /// <summary>
    /// Zero means no idle timer is pending; IdleTimerProc kills the timer and resets this to zero.
    /// </summary>
    internal static int IdleTimerHandle = 0;
    internal static Elrevia.Vcl.Windows.TFNTimerProc IdleTimerDelegate;
    internal static bool AppVisible = false;
    [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int SendMessage([Elrevia.Vcl.Windows.HWND] uint hWnd, uint Msg, int wParam, int lParam);
    [DllImport("user32.dll", EntryPoint = "DefWindowProc", CharSet = CharSet.Auto)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int DefWindowProc([Elrevia.Vcl.Windows.HWND] uint hWnd, uint Msg, int wParam, int lParam);
    /// <summary>
    /// Two overloads: one marshals a managed delegate, the other passes a raw function pointer
    /// through unchanged.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "CallWindowProc", CharSet = CharSet.Auto)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int CallWindowProc(Elrevia.Vcl.Windows.TFNWndProc lpPrevWndFunc, [Elrevia.Vcl.Windows.HWND] uint hWnd, uint Msg, int wParam, int lParam);
    [DllImport("user32.dll", EntryPoint = "CallWindowProc", CharSet = CharSet.Auto)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int CallWindowProc(IntPtr lpPrevWndFunc, [Elrevia.Vcl.Windows.HWND] uint hWnd, uint Msg, int wParam, int lParam);
    static Unit() {
        Initialize();
    }
    
    /// <summary>
    /// Unwraps RuntimeWrappedException, which the runtime uses for thrown objects that do not
    /// derive from Exception, and returns the original thrown object; any other exception is
    /// returned as is. The handlers store the result in FExceptObject.
    /// </summary>
    internal static object NormalizeException(Exception e) {
        System.Runtime.CompilerServices.RuntimeWrappedException Wrapped = e as System.Runtime.CompilerServices.RuntimeWrappedException;
        if (Wrapped != null) {
            return Wrapped.WrappedException;
        }
        return e;
    }
    
    [return: TFocusState]
    public static int SaveFocusState() {
        return FocusCount;
    }
    
    public static void RestoreFocusState(
                [TFocusState] int FocusState) {
        FocusCount = FocusState;
    }
    
    /// <summary>
    /// Adds or removes WS_EX_CLIENTEDGE on the MDI client. It returns early when the style already
    /// matches, so no redraw happens. SetWindowPos with SWP_FRAMECHANGED is needed because a
    /// changed extended style does not take effect in the non-client area until then. A zero handle
    /// does nothing.
    /// </summary>
    internal static void ShowMDIClientEdge(int ClientHandle, bool ShowEdge) {
        int ExStyle = 0;
        if (ClientHandle != 0) {
            ExStyle = Elrevia.Vcl.Windows.Unit.GetWindowLong((uint)ClientHandle, Elrevia.Vcl.Windows.Unit.GWL_EXSTYLE);
            if (ShowEdge) {
                if ((ExStyle & Elrevia.Vcl.Windows.Unit.WS_EX_CLIENTEDGE) != 0) {
                    return ;
                }
                ExStyle = ExStyle | Elrevia.Vcl.Windows.Unit.WS_EX_CLIENTEDGE;
            }
            else {
                if ((ExStyle & Elrevia.Vcl.Windows.Unit.WS_EX_CLIENTEDGE) == 0) {
                    return ;
                }
                ExStyle = ExStyle & ~Elrevia.Vcl.Windows.Unit.WS_EX_CLIENTEDGE;
            }
            Elrevia.Vcl.Windows.Unit.SetWindowLong((uint)ClientHandle, Elrevia.Vcl.Windows.Unit.GWL_EXSTYLE, ExStyle);
            Elrevia.Vcl.Windows.Unit.SetWindowPos((uint)ClientHandle, 0, 0, 0, 0, 0, Elrevia.Vcl.Windows.Unit.SWP_NOACTIVATE | Elrevia.Vcl.Windows.Unit.SWP_NOMOVE | Elrevia.Vcl.Windows.Unit.SWP_NOSIZE | Elrevia.Vcl.Windows.Unit.SWP_NOZORDER | Elrevia.Vcl.Windows.Unit.SWP_FRAMECHANGED);
        }
    }
    
    /// <summary>
    /// Tears down in order: hides owned popups, stops hints, marks the application as destroying,
    /// frees its components, then releases the library, clears the big window icon (WM_SETICON with
    /// wParam 1 and lParam 0), frees the icon, Screen and Mouse, and finally removes the
    /// CheckIniChange hook.
    /// </summary>
    internal static void DoneApplication() {
        if (Application.Handle != 0) {
            Elrevia.Vcl.Windows.Unit.ShowOwnedPopups(Application.Handle, (Elrevia.Delphi.System.LongBool)0);
        }
        Application.CancelHint();
        Application.ShowHint = false;
        Application.Destroying();
        Application.DestroyComponents();
        if (Application.FTestLib != 0) {
            Elrevia.Vcl.Windows.Unit.FreeLibrary(Application.FTestLib);
            Application.FTestLib = 0;
        }
        if (Application.Handle != 0 && Application.FHandleCreated && Elrevia.Vcl.Controls.Unit.NewStyleControls) {
            SendMessage(Application.Handle, Elrevia.Vcl.Messages.Unit.WM_SETICON, 1, 0);
        }
        // FreeAndNil takes an object by reference, so each field is copied to a temporary, freed
        // through it and assigned back; the temporary is null afterwards, so the field ends up
        // null.
        object _Unit_temp_1 = (object)(Application.FIcon);
        Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref _Unit_temp_1);
        Application.FIcon = (_Unit_temp_1 as Elrevia.Vcl.Graphics.TIcon);
        object _Unit_temp_2 = (object)(Screen);
        Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref _Unit_temp_2);
        Screen = (_Unit_temp_2 as Elrevia.Vcl.Forms.TScreen);
        object _Unit_temp_3 = (object)(Elrevia.Vcl.Controls.Unit.Mouse);
        Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref _Unit_temp_3);
        Elrevia.Vcl.Controls.Unit.Mouse = (_Unit_temp_3 as Elrevia.Vcl.Controls.TMouse);
        Application.UnhookMainWindow(new TWindowHook(Application.CheckIniChange));
    }
    
    /// <summary>
    /// Enumeration callback. It skips the active window and any window that is already hidden or
    /// disabled, so the list only holds windows this pass disabled and EnableTaskWindows re-enables
    /// only those. It always returns nonzero so enumeration continues.
    /// </summary>
    internal static Elrevia.Delphi.System.LongBool DoDisableWindow([Elrevia.Vcl.Windows.HWND] uint Window, 
                int Data) {
        if ((Window != TaskActiveWindow) && (int)Elrevia.Vcl.Windows.Unit.IsWindowVisible(Window) != 0 && (int)Elrevia.Vcl.Windows.Unit.IsWindowEnabled(Window) != 0) {
            Elrevia.Vcl.Forms.TTaskWindow TaskWindow = new Elrevia.Vcl.Forms.TTaskWindow();
            TaskWindow.Next = TaskWindowList;
            TaskWindow.Window = Window;
            TaskWindowList = TaskWindow;
            Elrevia.Vcl.Windows.Unit.EnableWindow(Window, (Elrevia.Delphi.System.LongBool)0);
        }
        return (Elrevia.Delphi.System.LongBool)(-1);
    }
    
    /// <summary>
    /// Passing 0 as the window removes every WM_ENABLE queued for this thread and dispatches it
    /// before DisableTaskWindows reads window states.
    /// </summary>
    internal static void DispatchPendingEnableMessages() {
        Elrevia.Vcl.Windows.tagMSG Msg;
        while ((int)Elrevia.Vcl.Windows.Unit.PeekMessage(out Msg, 0, Elrevia.Vcl.Messages.Unit.WM_ENABLE, Elrevia.Vcl.Messages.Unit.WM_ENABLE, Elrevia.Vcl.Windows.Unit.PM_REMOVE) != 0) {
            Elrevia.Vcl.Windows.Unit.DispatchMessage(ref Msg);
        }
    }
    
    /// <summary>
    /// Saves the outer TaskActiveWindow and list so nested calls each build their own list, then
    /// restores them in finally. Returns the list as an opaque object, or null when nothing was
    /// disabled. If enumeration throws, it re-enables whatever it had disabled so far and rethrows.
    /// </summary>
    public static object DisableTaskWindows([Elrevia.Vcl.Windows.HWND] uint ActiveWindow) {
        object Result = null;
        uint SaveActiveWindow = 0;
        Elrevia.Vcl.Forms.TTaskWindow SaveWindowList = null;
        DispatchPendingEnableMessages();
        SaveActiveWindow = TaskActiveWindow;
        SaveWindowList = TaskWindowList;
        TaskActiveWindow = ActiveWindow;
        TaskWindowList = null;
        Elrevia.Vcl.Windows.TFNWndEnumProc EnumProc = new Elrevia.Vcl.Windows.TFNWndEnumProc(DoDisableWindow);
        try {
            DisablingWindows = true;
            Elrevia.Vcl.Windows.Unit.EnumThreadWindows(Elrevia.Vcl.Windows.Unit.GetCurrentThreadId(), EnumProc, 0);
            // Captured before the finally block puts the outer list back into TaskWindowList.
            Result = TaskWindowList;
        }
        catch (Exception e) {
            Elrevia.Delphi.System.Unit.FExceptObject = NormalizeException(e);
            EnableTaskWindows(TaskWindowList);
            throw ;
        }
        finally {
            {
                DisablingWindows = false;
                TaskWindowList = SaveWindowList;
                TaskActiveWindow = SaveActiveWindow;
            }
        }
        return Result;
    }
    
    /// <summary>
    /// Walks the list returned by DisableTaskWindows. A null or non-list argument does nothing.
    /// Handles that IsWindow no longer accepts are skipped, because a window may be destroyed while
    /// it is disabled.
    /// </summary>
    public static void EnableTaskWindows(object WindowList) {
        Elrevia.Vcl.Forms.TTaskWindow Window = WindowList as Elrevia.Vcl.Forms.TTaskWindow;
        if (Window != null) {
            do {
                if ((int)Elrevia.Vcl.Windows.Unit.IsWindow(Window.Window) != 0) {
                    Elrevia.Vcl.Windows.Unit.EnableWindow(Window.Window, (Elrevia.Delphi.System.LongBool)(-1));
                }
                Window = Window.Next;
            }
            while (!(Window == null));
        }
    }
    
    /// <summary>
    /// Records only the first qualifying non-topmost and the first qualifying topmost window in
    /// enumeration order. It excludes the active window, the application window and hidden or
    /// disabled windows, and always continues enumeration.
    /// </summary>
    internal static Elrevia.Delphi.System.LongBool DoFindWindow([Elrevia.Vcl.Windows.HWND] uint Window, int Param) {
        if (((Window != TaskActiveWindow) && (Window != Application.Handle)) && (int)Elrevia.Vcl.Windows.Unit.IsWindowVisible(Window) != 0 && (int)Elrevia.Vcl.Windows.Unit.IsWindowEnabled(Window) != 0) {
            if ((Elrevia.Vcl.Windows.Unit.GetWindowLong(Window, Elrevia.Vcl.Windows.Unit.GWL_EXSTYLE) & Elrevia.Vcl.Windows.Unit.WS_EX_TOPMOST) == 0) {
                if (TaskFirstWindow == 0) {
                    TaskFirstWindow = Window;
                }
            }
            else {
                if (TaskFirstTopMost == 0) {
                    TaskFirstTopMost = Window;
                }
            }
        }
        return (Elrevia.Delphi.System.LongBool)(-1);
    }
    
    /// <summary>
    /// Prefers a non-topmost window and falls back to a topmost one, or returns 0 if none
    /// qualifies. For example, if enumeration meets topmost T and then normal N, the result is N.
    /// </summary>
    [return: Elrevia.Vcl.Windows.HWND]
    internal static uint FindTopMostWindow([Elrevia.Vcl.Windows.HWND] uint ActiveWindow) {
        Elrevia.Vcl.Windows.TFNWndEnumProc EnumProc = new Elrevia.Vcl.Windows.TFNWndEnumProc(DoFindWindow);
        TaskActiveWindow = ActiveWindow;
        TaskFirstWindow = 0;
        TaskFirstTopMost = 0;
        Elrevia.Vcl.Windows.Unit.EnumThreadWindows(Elrevia.Vcl.Windows.Unit.GetCurrentThreadId(), EnumProc, 0);
        if (TaskFirstWindow != 0) {
            return TaskFirstWindow;
        }
        return TaskFirstTopMost;
    }
    
    /// <summary>
    /// SendMessage is synchronous, so the comparison sees any change to FocusCount made while the
    /// message was handled; true means the counter ended where it started.
    /// </summary>
    internal static bool SendFocusMessage([Elrevia.Vcl.Windows.HWND] uint Window, ushort Msg) {
        bool Result = false;
        int SaveFocusCount = 0;
        SaveFocusCount = FocusCount;
        SendMessage(Window, Msg, 0, 0);
        Result = FocusCount == SaveFocusCount;
        return Result;
    }
    
    /// <summary>
    /// Starts from the active window with Found false, runs Info.CheckTaskWindow over the current
    /// thread's windows, and returns whatever Found ends as.
    /// </summary>
    public static bool ForegroundTask() {
        Elrevia.Vcl.Forms.TCheckTaskInfo Info = new Elrevia.Vcl.Forms.TCheckTaskInfo();
        Elrevia.Vcl.Windows.TFNWndEnumProc EnumProc = new Elrevia.Vcl.Windows.TFNWndEnumProc(Info.CheckTaskWindow);
        Info.FocusWnd = Elrevia.Vcl.Windows.Unit.GetActiveWindow();
        Info.Found = false;
        Elrevia.Vcl.Windows.Unit.EnumThreadWindows(Elrevia.Vcl.Windows.Unit.GetCurrentThreadId(), EnumProc, 0);
        return Info.Found;
    }
    
    /// <summary>
    /// Matches names case-insensitively. It searches forms first, skipping inline (csInline) ones,
    /// then data modules. With duplicate names the first in Screen order wins; it returns null if
    /// nothing matches.
    /// </summary>
    internal static System.ComponentModel.Component FindGlobalComponent([In] string Name) {
        System.ComponentModel.Component Result = null;
        int I = 0;
        for (I = 0; I < Screen.FormCount; I++) {
            Result = Screen.get_Forms(I);
            if (((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(Result) & Elrevia.Vcl.Classes.TComponentState.csInline) == 0) && Elrevia.Vcl.SysUtils.Unit.CompareText(Name, Elrevia.Vcl.Classes.TComponentHelper.get_Name(Result)) == 0) {
                return Result;
            }
        }
        for (I = 0; I < Screen.DataModuleCount; I++) {
            Result = Screen.get_DataModules(I);
            if (Elrevia.Vcl.SysUtils.Unit.CompareText(Name, Elrevia.Vcl.Classes.TComponentHelper.get_Name(Result)) == 0) {
                return Result;
            }
        }
        Result = null;
        return Result;
    }
    
    /// <summary>
    /// Converts mouse-message key flags. Alt has no MK flag, so it is read live through
    /// GetKeyState, where a negative value means the key is down.
    /// </summary>
    public static TShiftState KeysToShiftState(ushort Keys) {
        TShiftState Result = 0;
        if ((Keys & Elrevia.Vcl.Windows.Unit.MK_SHIFT) != 0) {
            Result = (Elrevia.Vcl.Classes.TShiftState.ssShift | Result);
        }
        if ((Keys & Elrevia.Vcl.Windows.Unit.MK_CONTROL) != 0) {
            Result = (Elrevia.Vcl.Classes.TShiftState.ssCtrl | Result);
        }
        if ((Keys & Elrevia.Vcl.Windows.Unit.MK_LBUTTON) != 0) {
            Result = (Elrevia.Vcl.Classes.TShiftState.ssLeft | Result);
        }
        if ((Keys & Elrevia.Vcl.Windows.Unit.MK_RBUTTON) != 0) {
            Result = (Elrevia.Vcl.Classes.TShiftState.ssRight | Result);
        }
        if ((Keys & Elrevia.Vcl.Windows.Unit.MK_MBUTTON) != 0) {
            Result = (Elrevia.Vcl.Classes.TShiftState.ssMiddle | Result);
        }
        if (Elrevia.Vcl.Windows.Unit.GetKeyState(Elrevia.Vcl.Windows.Unit.VK_MENU) < 0) {
            Result = (Elrevia.Vcl.Classes.TShiftState.ssAlt | Result);
        }
        return Result;
    }
    
    /// <summary>
    /// Shift and Ctrl are read live, but Alt comes from bit 29 of the key message data; for
    /// example, KeyData 0x20000000 adds ssAlt.
    /// </summary>
    public static TShiftState KeyDataToShiftState(int KeyData) {
        const int AltMask = 0x20000000;
        TShiftState Result = 0;
        if (Elrevia.Vcl.Windows.Unit.GetKeyState(Elrevia.Vcl.Windows.Unit.VK_SHIFT) < 0) {
            Result = (Elrevia.Vcl.Classes.TShiftState.ssShift | Result);
        }
        if (Elrevia.Vcl.Windows.Unit.GetKeyState(Elrevia.Vcl.Windows.Unit.VK_CONTROL) < 0) {
            Result = (Elrevia.Vcl.Classes.TShiftState.ssCtrl | Result);
        }
        if ((KeyData & AltMask) != 0) {
            Result = (Elrevia.Vcl.Classes.TShiftState.ssAlt | Result);
        }
        return Result;
    }
    
    /// <summary>
    /// The array is indexed by virtual-key code and bit 128 marks a key as down; an array shorter
    /// than the largest code used here throws IndexOutOfRangeException.
    /// </summary>
    public static TShiftState KeyboardStateToShiftState([In] byte[] KeyboardState) {
        TShiftState Result = 0;
        if ((KeyboardState[Elrevia.Vcl.Windows.Unit.VK_SHIFT] & 128) != 0) {
            Result = (Elrevia.Vcl.Classes.TShiftState.ssShift | Result);
        }
        if ((KeyboardState[Elrevia.Vcl.Windows.Unit.VK_CONTROL] & 128) != 0) {
            Result = (Elrevia.Vcl.Classes.TShiftState.ssCtrl | Result);
        }
        if ((KeyboardState[Elrevia.Vcl.Windows.Unit.VK_MENU] & 128) != 0) {
            Result = (Elrevia.Vcl.Classes.TShiftState.ssAlt | Result);
        }
        if ((KeyboardState[Elrevia.Vcl.Windows.Unit.VK_LBUTTON] & 128) != 0) {
            Result = (Elrevia.Vcl.Classes.TShiftState.ssLeft | Result);
        }
        if ((KeyboardState[Elrevia.Vcl.Windows.Unit.VK_RBUTTON] & 128) != 0) {
            Result = (Elrevia.Vcl.Classes.TShiftState.ssRight | Result);
        }
        if ((KeyboardState[Elrevia.Vcl.Windows.Unit.VK_MBUTTON] & 128) != 0) {
            Result = (Elrevia.Vcl.Classes.TShiftState.ssMiddle | Result);
        }
        return Result;
    }
    
    /// <summary>
    /// Takes a 256-byte snapshot of the current thread's keyboard state and converts it.
    /// </summary>
    public static TShiftState KeyboardStateToShiftState() {
        TShiftState Result = 0;
        byte[] KeyState = new byte[256];
        Elrevia.Vcl.Windows.Unit.GetKeyboardState(KeyState);
        Result = KeyboardStateToShiftState(KeyState);
        return Result;
    }
    
    /// <summary>
    /// Casts the key code straight to a character, which gives the right letter only for keys whose
    /// virtual-key code equals the uppercase character code, such as letters and digits. It then
    /// compares that character case-insensitively with the hotkey GetHotkey extracts from Str.
    /// </summary>
    public static bool IsAccel(ushort VK, [In] string Str) {
        return Elrevia.Vcl.SysUtils.Unit.CompareText(Elrevia.Delphi.System.Unit.CharToStr((char)VK), Elrevia.Vcl.Menus.Unit.GetHotkey(Str)) == 0;
    }
    
    /// <summary>
    /// With TopForm true it climbs to the outermost parent and returns it only if it is a form;
    /// with false it stops at the nearest form. For example, for a control on form F placed inside
    /// form G, true gives G and false gives F. A null Control throws NullReferenceException.
    /// </summary>
    public static TCustomForm GetParentForm(Elrevia.Vcl.Controls.TControl Control, [DefaultParameterValue(true)] bool TopForm) {
        while ((TopForm || !(Control is Elrevia.Vcl.Forms.TCustomForm)) && Control.Parent != null) {
            Control = Control.Parent;
        }
        if (Control is Elrevia.Vcl.Forms.TCustomForm) {
            return ((object)Control as TCustomForm);
        }
        return null;
    }
    
    /// <summary>
    /// Same lookup as GetParentForm, but throws EInvalidOperation naming the control instead of
    /// returning null.
    /// </summary>
    public static TCustomForm ValidParentForm(Elrevia.Vcl.Controls.TControl Control, [DefaultParameterValue(true)] bool TopForm) {
        TCustomForm Result = null;
        Result = GetParentForm(Control, TopForm);
        if (Result == null) {
            throw Elrevia.Vcl.Classes.EInvalidOperation.CreateFmt(Elrevia.Vcl.Classes.EInvalidOperation.EInvalidOperationClass.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SParentRequired"), new object [] {Control.Name});
        }
        return Result;
    }
    
    /// <summary>
    /// Climbs to the nearest form ancestor, or to the root if there is none, and sends Msg to it
    /// unless it is Form itself; a null Control does nothing.
    /// </summary>
    internal static void DoNestedActivation(uint Msg, Elrevia.Vcl.Controls.TWinControl Control, Elrevia.Vcl.Forms.TCustomForm Form) {
        if (Control != null) {
            while (Control.Parent != null && !(Control is Elrevia.Vcl.Forms.TCustomForm)) {
                Control = Control.Parent;
            }
            if ((Control != null) && !Object.Equals(Control, Form)) {
                SendMessage(Control.Handle, Msg, 0, 0);
            }
        }
    }
    
    /// <summary>
    /// Uses an unmanaged buffer whose first int32 is the structure size, as SPI_GETNONCLIENTMETRICS
    /// requires. On success the buffer is copied into NCM; on failure NCM is left untouched and
    /// false is returned. The buffer is freed in every case.
    /// </summary>
    public static bool GetNonClientMetrics(ref Elrevia.Vcl.Windows.tagNONCLIENTMETRICS NCM) {
        bool Result = false;
        IntPtr Buffer = new IntPtr();
        int NCMSize = 0;
        NCMSize = Marshal.SizeOf(typeof(Elrevia.Vcl.Windows.tagNONCLIENTMETRICS));
        Buffer = Marshal.AllocHGlobal(NCMSize);
        try {
            Marshal.WriteInt32(Buffer, NCMSize);
            if ((int)Elrevia.Vcl.Windows.Unit.SystemParametersInfo(Elrevia.Vcl.Windows.Unit.SPI_GETNONCLIENTMETRICS, (uint)NCMSize, Buffer, 0) != 0) {
                NCM = (Elrevia.Vcl.Windows.tagNONCLIENTMETRICS)Marshal.PtrToStructure(Buffer, typeof(Elrevia.Vcl.Windows.tagNONCLIENTMETRICS));
                Result = true;
            }
        }
        finally {
            {
                Marshal.FreeHGlobal(Buffer);
            }
        }
        return Result;
    }
    
    /// <summary>
    /// Returns the first non-empty Hint on the control or its ancestors, or an empty string if
    /// there is none or Control is null.
    /// </summary>
    internal static string GetHint(Elrevia.Vcl.Controls.TControl Control) {
        if (Control != null) {
            do {
                if (Elrevia.Delphi.System.Unit.WStrCmp(Control.Hint, "") == 0) {
                    Control = Control.Parent;
                }
                else {
                    return Control.Hint;
                }
            }
            while (!(Control == null));
        }
        return "";
    }
    
    /// <summary>
    /// Returns the nearest ancestor-or-self with ShowHint set, or null if there is none or that
    /// control is in design mode.
    /// </summary>
    internal static Elrevia.Vcl.Controls.TControl GetHintControl(Elrevia.Vcl.Controls.TControl Control) {
        Elrevia.Vcl.Controls.TControl Result = Control;
        while ((Result != null) && (Result.ShowHint == false)) {
            Result = Result.Parent;
        }
        if ((Result != null) && (Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(Result) & Elrevia.Vcl.Classes.TComponentState.csDesigning) != 0) {
            Result = null;
        }
        return Result;
    }
    
    /// <summary>
    /// Timer callback. Exceptions must not escape into the native caller, so they go to
    /// HandleException, with FExceptObject set during the call and cleared afterwards.
    /// </summary>
    internal static void HintTimerProc([Elrevia.Vcl.Windows.HWND] uint Wnd, uint Msg, uint TimerID, uint SysTime) {
        if (Application != null) {
            try {
                Application.HintTimerExpired();
            }
            catch (Exception e) {
                Elrevia.Delphi.System.Unit.FExceptObject = NormalizeException(e);
                Application.HandleException(Application);
                Elrevia.Delphi.System.Unit.FExceptObject = null;
            }
        }
    }
    
    /// <summary>
    /// Runs on its own thread. Each 100 ms timeout, if a hint control is set and the cursor is over
    /// no VCL window, it cancels the hint. Any wait result other than a timeout, including the
    /// signal from UnhookHintHooks, ends the loop.
    /// </summary>
    internal static uint HintMouseThread(System.IntPtr Param) {
        HintThreadID = Elrevia.Vcl.Windows.Unit.GetCurrentThreadId();
        while (Elrevia.Vcl.Windows.Unit.WaitForSingleObject(HintDoneEvent.Handle, 100) == Elrevia.Vcl.Windows.Unit.WAIT_TIMEOUT) {
            if ((Application != null) && Application.FHintControl != null) {
                TPoint P = new TPoint();
                Elrevia.Vcl.Windows.Unit.GetCursorPos(out P);
                if (Elrevia.Vcl.Controls.Unit.FindVCLWindow(P) == null) {
                    Application.CancelHint();
                }
            }
        }
        return 0;
    }
    
    /// <summary>
    /// Calls the next hook first, so the chain runs no matter what. Only a non-negative nCode may
    /// be processed. lParam points to a MSG, which PtrToStructure copies, so changes IsHintMsg
    /// makes go only to the copy.
    /// </summary>
    internal static int HintGetMsgHook(int nCode, int wParam, int LParam) {
        int Result = 0;
        Result = Elrevia.Vcl.Windows.Unit.CallNextHookEx(HintHook, nCode, wParam, LParam);
        if ((nCode >= 0) && (Application != null)) {
            Elrevia.Vcl.Windows.tagMSG Msg = (Elrevia.Vcl.Windows.tagMSG)Marshal.PtrToStructure(new System.IntPtr(LParam), typeof(Elrevia.Vcl.Windows.tagMSG));
            Application.IsHintMsg(ref Msg);
        }
        return Result;
    }
    
    /// <summary>
    /// Acts only while FRunning is false. Each piece is created only if absent, so repeated calls
    /// do not stack hooks or threads. The thread is requested with a 1000-byte stack.
    /// </summary>
    internal static void HookHintHooks() {
        if (!Application.FRunning) {
            if (HintHook == 0) {
                HintHook = Elrevia.Vcl.Windows.Unit.SetWindowsHookEx(Elrevia.Vcl.Windows.Unit.WH_GETMESSAGE, HintHookDelegate, 0, Elrevia.Vcl.Windows.Unit.GetCurrentThreadId());
            }
            if (HintDoneEvent == null) {
                HintDoneEvent = new Elrevia.Vcl.Forms.THintDoneEvent();
            }
            if (HintThread == 0) {
                uint ThreadID = 0;
                HintThread = Elrevia.Vcl.Windows.Unit.CreateThread(System.IntPtr.Zero, 1000, HintThreadDelegate, System.IntPtr.Zero, 0, out ThreadID);
            }
        }
    }
    
    /// <summary>
    /// Signals the done event to end HintMouseThread's loop, then waits for the thread to exit
    /// unless the caller is that thread, which would otherwise wait on itself. Finally it closes
    /// the handle and resets it to zero.
    /// </summary>
    internal static void UnhookHintHooks() {
        if (HintHook != 0) {
            Elrevia.Vcl.Windows.Unit.UnhookWindowsHookEx(HintHook);
        }
        HintHook = 0;
        if (HintThread != 0) {
            Elrevia.Vcl.Windows.Unit.SetEvent(HintDoneEvent.Handle);
            if (Elrevia.Vcl.Windows.Unit.GetCurrentThreadId() != HintThreadID) {
                Elrevia.Vcl.Windows.Unit.WaitForSingleObject(HintThread, Elrevia.Vcl.Windows.Unit.INFINITE);
            }
            Elrevia.Vcl.Windows.Unit.CloseHandle(HintThread);
            HintThread = 0;
        }
    }
    
    /// <summary>
    /// Reads the minimize/restore animation setting; it returns false if the query fails.
    /// </summary>
    unsafe internal static bool GetAnimation() {
        bool Result = false;
        Elrevia.Vcl.Windows.tagANIMATIONINFO Info = new Elrevia.Vcl.Windows.tagANIMATIONINFO();
        Info.cbSize = (uint)(sizeof(Elrevia.Vcl.Windows.tagANIMATIONINFO));
        if ((int)Elrevia.Vcl.Windows.Unit.SystemParametersInfo(Elrevia.Vcl.Windows.Unit.SPI_GETANIMATION, (uint)(sizeof(Elrevia.Vcl.Windows.tagANIMATIONINFO)), ref Info, 0) != 0) {
            Result = Info.iMinAnimate != 0;
        }
        return Result;
    }
    
    /// <summary>
    /// fWinIni is 0, so the change is neither written to the user profile nor broadcast.
    /// </summary>
    unsafe internal static void SetAnimation(bool Value) {
        Elrevia.Vcl.Windows.tagANIMATIONINFO Info = new Elrevia.Vcl.Windows.tagANIMATIONINFO();
        Info.cbSize = (uint)(sizeof(Elrevia.Vcl.Windows.tagANIMATIONINFO));
        Info.iMinAnimate = Value ? -1 : 0;
        Elrevia.Vcl.Windows.Unit.SystemParametersInfo(Elrevia.Vcl.Windows.Unit.SPI_SETANIMATION, (uint)(sizeof(Elrevia.Vcl.Windows.tagANIMATIONINFO)), ref Info, 0);
    }
    
    /// <summary>
    /// Switches off minimize/restore animation around ShowWindow and switches it back on only if it
    /// was on before. The setting is system-wide, so it is off for every process during the call.
    /// </summary>
    internal static void ShowWinNoAnimate([Elrevia.Vcl.Windows.HWND] uint Handle, int CmdShow) {
        bool Animation = false;
        Animation = GetAnimation();
        if (Animation) {
            SetAnimation(false);
        }
        Elrevia.Vcl.Windows.Unit.ShowWindow(Handle, CmdShow);
        if (Animation) {
            SetAnimation(true);
        }
    }
    
    /// <summary>
    /// One-shot idle callback. It kills its timer and zeroes the handle before running the idle
    /// actions, so a new timer can be started during or after them; exceptions are handled as in
    /// HintTimerProc.
    /// </summary>
    internal static void IdleTimerProc([Elrevia.Vcl.Windows.HWND] uint Wnd, uint Msg, uint TimerID, uint SysTime) {
        if (Application != null) {
            try {
                Elrevia.Vcl.Windows.Unit.KillTimer(0, (uint)IdleTimerHandle);
                IdleTimerHandle = 0;
                Application.DoActionIdle();
            }
            catch (Exception e) {
                Elrevia.Delphi.System.Unit.FExceptObject = NormalizeException(e);
                Application.HandleException(Application);
                Elrevia.Delphi.System.Unit.FExceptObject = null;
            }
        }
    }
    
    /// <summary>
    /// Looks up the export's address instead of calling it, so a user32 without
    /// SetLayeredWindowAttributes leaves the flag false.
    /// </summary>
    internal static void InitProcs() {
        int ModHandle = 0;
        ModHandle = Elrevia.Vcl.Windows.Unit.GetModuleHandle("User32.dll");
        if (ModHandle != 0) {
            SupportsLayeredWindowAttributes = Elrevia.Vcl.Windows.Unit.GetProcAddress(ModHandle, "SetLayeredWindowAttributes") != System.IntPtr.Zero;
        }
    }
    
    public static void Initialize() {
        InitProcs();
        RM_TaskbarCreated = (int)Elrevia.Vcl.Windows.Unit.RegisterWindowMessage("TaskbarCreated");
        Elrevia.Vcl.Classes.Unit.RegisterFindGlobalComponentProc(new Elrevia.Vcl.Classes.TFindGlobalComponent(FindGlobalComponent));
        IdleTimerHandle = 0;
    }
}

}
