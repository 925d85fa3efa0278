/*
 * Holds the lookup tables and startup work for the dialog classes: positional arrays that turn an
 * index into a flag value, caption, icon ID or modal result, plus a helper that positions a window
 * on a monitor. The static constructor first forces the dependency units' static constructors,
 * then calls Initialization. Initialization registers two named window messages through
 * InitGlobals and stores their IDs in TCommonDialog.HelpMsg and FindMsg. It then sets up a class
 * group rooted at TControl and places TCommonDialog in it.
 */
namespace Elrevia.Vcl.Dialogs
{
  public class Unit
  {
    public static bool ForceCurrentDirectory = false;
    /// <summary>
    /// Message ID registered under "commdlg_FindReplace" by InitGlobals; it holds its default 0
    /// until Initialization has run.
    /// </summary>
    internal static uint FindMsg;
    /// <summary>
    /// Positional table of flag values in which every entry is a distinct power of two, so any
    /// selection of entries can be OR-combined without bits overlapping, e.g. entries 0 and 5 give
    /// 1 | 256 = 257.
    /// </summary>
    internal static readonly uint[] OpenOptions = new uint[]
      {1, 2, 4, 8, 16, 256, 512, 1024, 2048, 4096, 8192, 16384, 32768, 65536, 131072, 262144, 524288, 1048576, 4194304, 8388608, 33554432, 268435456};
      
    internal static readonly uint[] OpenOptionsEx = new uint[]
      {1};
    /// <summary>
    /// Five single-bit values, looked up by position like OpenOptions.
    /// </summary>
    internal static readonly uint[] DialogOptions = new uint[]
      {2, 4, 8, 128, 256};
    internal static readonly uint[] FontOptions = new uint[]
      {1024, 262144, 256, 16384, 65536, 524288, 2048, 4096, 2097152, 1048576, 2048
      , 4, 163843, 8192, 131072, 512};
    /// <summary>
    /// Unlike the option tables these are the small sequential values 1, 2 and 3 rather than
    /// distinct bits.
    /// </summary>
    internal static readonly uint[] Devices = new uint[]
      {1, 2, 3};
    /// <summary>
    /// Two-entry tables that map an index to an enum member; index 0 gives the envelope page type
    /// and the portrait orientation.
    /// </summary>
    internal static readonly Elrevia.Vcl.Dialogs.TPageType[] PageType = new Elrevia.Vcl.Dialogs.TPageType[]
      {Elrevia.Vcl.Dialogs.TPageType.ptEnvelope, Elrevia.Vcl.Dialogs.TPageType.ptPaper};
    internal static readonly Elrevia.Vcl.Printers.TPrinterOrientation[] Orientation = new Elrevia.Vcl.Printers.TPrinterOrientation[]
      {Elrevia.Vcl.Printers.TPrinterOrientation.poPortrait, Elrevia.Vcl.Printers.TPrinterOrientation.poLandscape};
    /// <summary>
    /// All thirteen entries are distinct powers of two but are not in numeric order, so the
    /// position, not the value, decides which flag an index maps to.
    /// </summary>
    internal static readonly uint[] FindOptions = new uint[]
      {1, 8, 32768, 65536, 16384, 4, 2048, 1024, 4096, 16, 32, 2, 128};
    /// <summary>
    /// Five captions loaded from resource strings during type initialization, parallel by index to
    /// IconIDs; the fifth caption is empty and pairs with icon ID -1.
    /// </summary>
    internal static string[] Captions = new string[]
      {Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SMsgDlgWarning")
      , Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SMsgDlgError"), 
      Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SMsgDlgInformation")
      , Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SMsgDlgConfirm"), 
      ""};
    internal static int[] IconIDs = new int[]
      {32515, 32513, 32516, 32514, -1};
    /// <summary>
    /// ButtonNames, ButtonCaptions, ModalResults and ButtonWidths all have eleven entries and are
    /// indexed in parallel: index 2 gives the name "OK", the SMsgDlgOK caption and modal result 1,
    /// and index 10 gives "Help" with modal result 0.
    /// </summary>
    internal static string[] ButtonNames = new string[]
      {"Yes", "No", "OK", "Cancel", "Abort", "Retry", "Ignore", "All", "NoToAll", 
      "YesToAll", "Help"};
    internal static string[] ButtonCaptions = new string[]
      {Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SMsgDlgYes"), 
      Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SMsgDlgNo"), 
      Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SMsgDlgOK"), 
      Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SMsgDlgCancel"), 
      Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SMsgDlgAbort"), 
      Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SMsgDlgRetry"), 
      Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SMsgDlgIgnore"), 
      Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SMsgDlgAll"), 
      Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SMsgDlgNoToAll")
      , Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SMsgDlgYesToAll")
      , Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SMsgDlgHelp")};
    internal static int[] ModalResults = new int[]
      {6, 7, 1, 2, 3, 4, 5, 8, 9, 10, 0};
    /// <summary>
    /// Starts as eleven zeros, one per button index, matching the length of the other button
    /// tables.
    /// </summary>
    internal static int[] ButtonWidths = new int[11];
    /// <summary>
    /// Runs each listed unit's static constructor in the order shown before this unit's
    /// Initialization, so their static state is in place when the class group calls are made.
    /// </summary>
    static Unit()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.WinUtils.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.CommDlg.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Printers.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Graphics.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Types.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Dlgs.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Math.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ExtCtrls.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StrUtils.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Consts.Unit).TypeHandle);
      Initialization();
    }
    /// <summary>
    /// Moves Wnd so it is centred horizontally on a chosen monitor and sits one third of the free
    /// height down. The monitor is the active form's when there is a main form and an active form,
    /// the main form's when only the main form exists, and screen monitor 0 when there is no main
    /// form.
    /// </summary>
    internal static void CenterWindow([Elrevia.Vcl.Windows.HWND] uint Wnd)
    {
      Elrevia.Vcl.Types.TRect R;
      Elrevia.Vcl.Windows.Unit.GetWindowRect(Wnd, out R);
      Elrevia.Vcl.Forms.TMonitor M;
      if (Elrevia.Vcl.Forms.Unit.Application.MainForm != null)
        if (Elrevia.Vcl.Forms.Unit.Screen.ActiveForm != null)
          M = Elrevia.Vcl.Forms.Unit.Screen.ActiveForm.Monitor;
        else
          M = Elrevia.Vcl.Forms.Unit.Application.MainForm.Monitor;
      else
        M = Elrevia.Vcl.Forms.Unit.Screen.get_Monitors(0);
      // Integer division: on a 1920x1080 monitor at (0,0), a 400x300 window gets x = (1920 - 400)
      // / 2 = 760 and y = (1080 - 300) / 3 = 260; a window larger than the monitor gets a negative
      // offset and starts left of or above the monitor origin.
      Elrevia.Vcl.Windows.Unit.SetWindowPos(
          Wnd,
          0,
          M.Left + (M.Width - R.Right + R.Left) / 2,
          M.Top + (M.Height - R.Bottom + R.Top) / 3,
          0,
          0,
          21);
    }
    /// <summary>
    /// RegisterWindowMessage returns the same ID for the same string in every process of the
    /// session, so these IDs can be compared with messages from other windows.
    /// </summary>
    internal static void InitGlobals()
    {
      Elrevia.Vcl.Dialogs.TCommonDialog.HelpMsg = Elrevia.Vcl.Windows.Unit.RegisterWindowMessage("commdlg_help");
      FindMsg = Elrevia.Vcl.Windows.Unit.RegisterWindowMessage("commdlg_FindReplace");
    }
    public static void Initialization()
    {
      InitGlobals();
      // The group is started and activated before TCommonDialog is added, so the grouping call
      // targets a group that is already active.
      Elrevia.Vcl.Classes.Unit.StartClassGroup(Elrevia.Vcl.Controls.TControl.TControlClass.Instance);
      Elrevia.Vcl.Classes.Unit.ActivateClassGroup(Elrevia.Vcl.Controls.TControl.TControlClass.Instance);
      // Places TCommonDialog and its descendants in the group rooted at TControl.
      Elrevia.Vcl.Classes.Unit.GroupDescendentsWith(Elrevia.Vcl.Dialogs.TCommonDialog.MetaTCommonDialog.Instance, Elrevia.Vcl.Controls.TControl.TControlClass.Instance);
    }
  }
}
