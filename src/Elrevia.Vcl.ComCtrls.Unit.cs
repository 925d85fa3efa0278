/*
 * Holds shared state and helpers for the common-control wrappers: tables of style bit values, the
 * window message ids sent to the controls, the list of text and RTF conversion formats, and two
 * current-thread Windows hooks that let a toolbar drive its drop-down menus. The static
 * constructor fills the tables and default message ids, registers Finalization, then runs
 * Initialization, which builds the format list and lets InitializeMessages replace the ids when
 * the default character size is one byte. The menu hook reads and updates static fields
 * (MenuToolBar, MenuButtonIndex, LastMenuItem, StillModal, InitDone, LastMousePos) between
 * InitToolMenuHooks and ReleaseToolMenuHooks, and the key hook uses MenuToolBar2 between
 * InitToolMenuKeyHooks and ReleaseToolMenuKeyHooks.
 */
namespace Elrevia.Vcl.ComCtrls
{
	using System;
	using System.Runtime.InteropServices;
	using Elrevia.Vcl;
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.SysUtils;
	using Elrevia.Vcl.Controls;
	using Elrevia.Vcl.Forms;
	using Elrevia.Vcl.Menus;
	using Elrevia.Vcl.Graphics;
	using Elrevia.Vcl.StdCtrls;
	using Elrevia.Vcl.ToolWin;
	using Elrevia.Vcl.ImgList;
	using Elrevia.Vcl.ExtCtrls;
	using Elrevia.Vcl.Windows;
	using Elrevia.Vcl.CommCtrl;
	using Elrevia.Vcl.Consts;
	using Elrevia.Vcl.Messages;
	using Elrevia.Vcl.Types;
	using Elrevia.Vcl.Variants;
	using Elrevia.Vcl.ActnList;
	using Elrevia.Vcl.ListActns;
	using Elrevia.Vcl.RichEdit;
	using Elrevia.Vcl.ActiveX;
	using Elrevia.Vcl.ComStrs;
	using Elrevia.Vcl.WinUtils;
	using Elrevia.Vcl.ShlObj;
	using Elrevia.Vcl.RTLConsts;
	using Elrevia.Vcl.UxTheme;
	using Elrevia.Vcl.Printers;
	using Elrevia.Vcl.StdActns;
	using Elrevia.Vcl.Themes;
	using Elrevia.Delphi;
	using Elrevia.Delphi.System;
	
	public class Unit
	{
		/// <summary>
		/// Created in the static constructor with extension "rtf"; added to ConversionFormatList
		/// after the text format.
		/// </summary>
		internal static TConversionFormat RTFConversionFormat;
		internal static TConversionFormat TextConversionFormat;
		/// <summary>
		/// Built by Initialization with the text format first and the RTF format second, and freed
		/// by Finalization.
		/// </summary>
		internal static Elrevia.Vcl.Classes.TList ConversionFormatList;
		/// <summary>
		/// Zero means the version has not been read yet; GetComCtlVersion fills it on first use.
		/// </summary>
		internal static int ComCtlVersion;
		internal static THandleWrapper HandleWrapper;
		/// <summary>
		/// Message ids get their default values in the static constructor, and InitializeMessages
		/// replaces them when Marshal.SystemDefaultCharSize is 1, so they must be read only after
		/// the class is initialized.
		/// </summary>
		internal static int _HDM_INSERTITEM;
		internal static int _HDM_SETITEM;
		internal static int _SB_SETTEXT;
		internal static int _TCM_GETITEM;
		internal static int _TCM_SETITEM;
		internal static int _TCM_INSERTITEM;
		internal static int _TB_SAVERESTORE;
		internal static int _TB_ADDSTRING;
		internal static int _TB_SETBUTTONINFO;
		internal static int _TB_INSERTBUTTON;
		internal static int _CBEM_GETITEM;
		internal static int _CBEM_INSERTITEM;
		internal static int _CBEM_SETITEM;
		internal static int _ACM_OPEN;
		internal static int _RB_INSERTBAND;
		internal static int _RB_SETBANDINFO;
		internal static int _RB_GETBANDINFO;
		internal static readonly int[] TabStrRTL;
		internal static readonly uint[,] TabCtrlAlignStyles;
		internal static readonly uint[] TabCtrlStyles;
		internal static readonly uint[] TabCtrlRRStyles;
		internal static readonly int[] SBRTLReading;
		internal static readonly uint[] SBGripStyles;
		internal static readonly uint[] HeaderStyles;
		internal static readonly TAddMode[] cTreeNodeAddMode;
		internal static readonly uint[] TVBorderStyles;
		internal static readonly uint[] TVLineStyles;
		internal static readonly uint[] TVRootStyles;
		internal static readonly uint[] TVButtonStyles;
		internal static readonly uint[] TVEditStyles;
		internal static readonly uint[] TVHideSelections;
		internal static readonly uint[] TVDragStyles;
		internal static readonly uint[] TVRTLStyles;
		internal static readonly uint[] TVToolTipStyles;
		internal static readonly uint[] TVAutoExpandStyles;
		internal static readonly uint[] TVHotTrackStyles;
		internal static readonly uint[] TVRowSelectStyles;
		internal static readonly uint[] TrackBarOrientationStyle;
		internal static readonly uint[,] TrackBarTickStyles;
		internal static readonly uint[] TrackBarTickMarks;
		internal static readonly uint[] REHideScrollBars;
		internal static readonly uint[] REHideSelections;
		internal static bool Painting;
		internal static readonly int[] LIDisplayCodes;
		internal static readonly uint[] LVBorderStyles;
		internal static readonly uint[] LVEditStyles;
		internal static readonly uint[] LVMultiSelections;
		internal static readonly uint[] LVHideSelections;
		internal static readonly uint[] LVArrangements;
		internal static readonly uint[] LVAutoArrange;
		internal static readonly uint[] LVWrapText;
		internal static readonly uint[] LVViewStyles;
		internal static readonly uint[] LVShowColumns;
		internal static readonly uint[] LVColumnClicks;
		internal static readonly int[] LVFullString;
		internal static readonly int[] LVWraps;
		internal static readonly int[] LVDirections;
		internal static readonly int[] LVArrangementCodes;
		internal static readonly int[,] LVIAlignment;
		internal static readonly int[] CommonAVIId;
		internal static readonly uint[] AnimateCenterStyles;
		internal static readonly uint[] AnimateTimerStyles;
		internal static readonly uint[] AnimateTransparentStyles;
		internal static readonly int[] TBtnDownMessage;
		internal static readonly ushort[] ButtonStates;
		internal static readonly ushort[] ButtonStyles;
		internal static readonly uint[] TBListStyles;
		internal static readonly uint[] TBFlatStyles;
		internal static readonly uint[] TBFlatOnXp;
		internal static readonly uint[] TBTransparentStyles;
		internal static readonly uint[] TBCustomizeStyles;
		/// <summary>
		/// Hook handle from SetWindowsHookEx; zero means the menu message hook is not installed,
		/// which ToolMenuKeyMsgHook also checks.
		/// </summary>
		internal static uint ToolMenuHook;
		/// <summary>
		/// The delegate is kept in a static field so it stays reachable, and is not collected, for
		/// as long as the native hook may call it.
		/// </summary>
		internal static Elrevia.Vcl.Windows.TFNMsgHookProc ToolMenuHookProc;
		/// <summary>
		/// Set on the first hook call after installation so the extra key message is posted only
		/// once per hook session; ReleaseToolMenuHooks clears it.
		/// </summary>
		internal static bool InitDone;
		internal static TToolBar MenuToolBar;
		internal static TToolBar MenuToolBar2;
		/// <summary>
		/// Position of the toolbar button whose menu is open; AdjacentMenuButton searches outward
		/// from it, and ReleaseToolMenuHooks resets it to -1.
		/// </summary>
		internal static int MenuButtonIndex;
		internal static Elrevia.Vcl.Menus.TMenuItem LastMenuItem;
		internal static Elrevia.Vcl.Types.TPoint LastMousePos;
		/// <summary>
		/// Set when a key with wParam 27 arrives or when the hook switches to another button, so a
		/// later message 287 with high word 65535 and lParam 0 does not cancel the menu.
		/// </summary>
		internal static bool StillModal;
		/// <summary>
		/// Mirror images of each other: the same two values in opposite order, matching the 37/39
		/// swap the menu hook applies for right-to-left menus.
		/// </summary>
		internal static readonly ushort[] RightArrowKey;
		internal static readonly ushort[] LeftArrowKey;
		internal static uint ToolMenuKeyHook;
		internal static Elrevia.Vcl.Windows.TFNMsgHookProc ToolMenuKeyHookProc;
		internal static readonly uint[] CBBorderStyles;
		internal static readonly uint[] CBBreakStyles;
		internal static readonly uint[] CBFixedBmpStyles;
		internal static readonly uint[] CBFixedSizeStyles;
		internal static readonly uint[] GripperStyles;
		internal static readonly uint[] CBBandBorderStyles;
		internal static readonly uint[] CBFixedStyles;
		internal static readonly uint[] CBHeightStyles;
		internal static readonly uint[] CBVerticalStyles;
		internal static readonly int[] ColorIndex;
		internal static readonly uint[] CCShowTodayFlags;
		internal static readonly uint[] CCShowTodayCircleFlags;
		internal static readonly uint[] CCWeekNumFlags;
		internal static readonly uint[] CCMultiSelFlags;
		internal static readonly uint[] DTPFormats;
		internal static readonly int[] PSButtonPos;
		internal static readonly uint[] PSOrientationStyle;
		internal static readonly uint[] ComboExStyles;
		internal static readonly uint[] ComboBoxExStyles;
		internal static IntPtr CoInitializeExProc;
		internal static bool CoInitExProcLoaded;
		
		/// <summary>
		/// Declared with CharSet.Auto so the runtime chooses the character set, and with the window
		/// handle passed as a uint.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal static extern int SendMessage([Elrevia.Vcl.Windows.HWND] uint hWnd, uint Msg, int wParam, int lParam);
		
		[DllImport("user32.dll", EntryPoint = "DefWindowProc", CharSet = CharSet.Auto)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal static extern int DefWindowProc([Elrevia.Vcl.Windows.HWND] uint hWnd, uint Msg, int wParam, int lParam);
		
		/// <summary>
		/// Fills the size and the CC flag set, then calls InitCommonControlsEx. When that reports
		/// zero, InitCommonControls is still called as a fallback, but the result stays false, so
		/// CheckCommonControl still throws.
		/// </summary>
		public static unsafe bool InitCommonControl(int CC)
		{
			Elrevia.Vcl.CommCtrl.tagINITCOMMONCONTROLSEX icex;
			icex.dwSize = (uint) sizeof(Elrevia.Vcl.CommCtrl.tagINITCOMMONCONTROLSEX);
			icex.dwICC = (uint) CC;
			bool result = Elrevia.Vcl.CommCtrl.Unit.InitCommonControlsEx(ref icex) != 0;
			if (!result) Elrevia.Vcl.CommCtrl.Unit.InitCommonControls();
			return result;
		}
		
		/// <summary>
		/// Throws EComponentError with the sInvalidComCtl32 resource string when InitCommonControl
		/// returns false.
		/// </summary>
		public static void CheckCommonControl(int CC)
		{
			if (!InitCommonControl(CC))   throw new Elrevia.Vcl.Classes.EComponentError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.ComStrs.Unit), "Elrevia.Vcl.ComStrs:sInvalidComCtl32"));
		}
		
		/// <summary>
		/// Caches the comctl32.dll file version in ComCtlVersion. If GetFileVersion returns 0,
		/// nothing is cached and the file is queried again on the next call.
		/// </summary>
		public static int GetComCtlVersion()
		{
			if (ComCtlVersion == 0) ComCtlVersion = (int) Elrevia.Vcl.SysUtils.Unit.GetFileVersion("comctl32.dll");
			return ComCtlVersion;
		}
		
		/// <summary>
		/// Does nothing until the control has a window handle. Otherwise it reads the window long
		/// at index -16, clears the Value bits when UseStyle is false or sets them when it is true,
		/// and writes the result back. Example: Flags 0x0F with Value 0x04 becomes 0x0B when
		/// cleared and stays 0x0F when set.
		/// </summary>
		internal static void SetComCtlStyle(Elrevia.Vcl.Controls.TWinControl Ctl, int Value, bool UseStyle)
		{
			if (Ctl.HandleAllocated())
			{
				int Flags = Elrevia.Vcl.Windows.Unit.GetWindowLong(Ctl.Handle, -16);
				if (!UseStyle)   Flags = Flags & ~Value; else Flags = Flags | Value;
				Elrevia.Vcl.Windows.Unit.SetWindowLong(Ctl.Handle, -16, Flags);
			}
		}
		
		internal static void TreeViewError([In()] string Msg)
		{
			throw new ETreeViewError(Msg);
		}
		
		internal static void TreeViewErrorFmt([In()] string Msg, params object[] Format)
		{
			throw ETreeViewError.CreateFmt(ETreeViewError.MetaClass.Instance, Msg, Format);
		}
		
		/// <summary>
		/// Walks the buttons of MenuToolBar around the ends from MenuButtonIndex and returns the
		/// first one that is visible, enabled and grouped, or null if there is no toolbar or no
		/// match. Example with 5 buttons starting at index 4 going forward: it checks 0, 1, 2, 3,
		/// then 4 itself last.
		/// </summary>
		internal static TToolButton AdjacentMenuButton(bool Forward)
		{
			TToolButton result;
			TToolBar TB;
			int i;
			int L;
			TB = MenuToolBar;
			if (TB != null)
			{
				i = MenuButtonIndex;
				int TmpI = i;
				L = TB.ButtonCount;
				if (Forward)   {
					// Delphi 'repeat'
					do
					{
						if (TmpI == L - 1) TmpI = 0; else TmpI++;
						result = TB[TmpI];
						// Delphi 'until'
						if (result.Visible && result.Enabled && result.Grouped) return result;
					} while(!(TmpI == i));
				}
				else   {
					// Delphi 'repeat'
					do
					{
						if (TmpI == 0) TmpI = L - 1; else TmpI--;
						result = TB[TmpI];
						// Delphi 'until'
						if (result.Visible && result.Enabled && result.Grouped) return result;
					} while(!(TmpI == i));
				}
			}
			result = null;
			return result;
		}
		
		/// <summary>
		/// Menu-filter hook that runs while a toolbar drop-down menu is open: it may swap left and
		/// right keys for right-to-left menus, passes the message on, then tracks the selected menu
		/// item and moves the open menu to another toolbar button on keys or mouse movement.
		/// </summary>
		internal static int ToolMenuGetMsgHook(int Code, int WParam, IntPtr lParam)
		{
			Elrevia.Vcl.Controls.TControl ControlUnderMouse;
			int result;
			TToolButton B;
			Elrevia.Vcl.Menus.TMenu TempMenu;
			Elrevia.Vcl.Types.TPoint MousePos;
			int Ident;
			Elrevia.Vcl.Menus.TFindItemKind Kind;
			// The message is copied out of lParam, so any change meant for later hooks or the menu
			// must also be written back through lParam.
			Elrevia.Vcl.Windows.tagMSG Message = ((Elrevia.Vcl.Windows.tagMSG) (Marshal.PtrToStructure(lParam, typeof(Elrevia.Vcl.Windows.tagMSG))));
			if (LastMenuItem != null)
			{
				TempMenu = LastMenuItem.GetParentMenu();
				// For a right-to-left parent menu, wParam 37 and 39 are exchanged both in the
				// native message and in the local copy, so the switch below sees the swapped key
				// too.
				if (TempMenu != null? TempMenu.IsRightToLeft(): false)
				     if (Message.wParam == 37)   {
					Message.wParam = 39;
					Marshal.WriteInt32(lParam, (int) Marshal.OffsetOf(typeof(Elrevia.Vcl.Windows.tagMSG), "wParam"), Message.wParam);
				}
				else   if (Message.wParam == 39)   {
					Message.wParam = 37;
					Marshal.WriteInt32(lParam, (int) Marshal.OffsetOf(typeof(Elrevia.Vcl.Windows.tagMSG), "wParam"), Message.wParam);
				}
			}
			// The next hook runs first. The hook's own handling below happens only when that call
			// returns 0 and Code is 2.
			result = Elrevia.Vcl.Windows.Unit.CallNextHookEx(ToolMenuHook, Code, WParam, lParam);
			if (result == 0 && Code == 2)   {
				ControlUnderMouse = null;
				if (!InitDone)   {
					InitDone = true;
					// The first message of a hook session posts one extra message 256 with wParam
					// 40 to the message's window.
					Elrevia.Vcl.Windows.Unit.PostMessage(Message.hwnd, 256, 40, 0);
				}
				switch (Message.message)
				{
					case 287: 
					{
						// A high word of 65535 with lParam 0 cancels the toolbar menu unless
						// StillModal is set; in both cases the hook returns without checking for a
						// button switch.
						if (Elrevia.Vcl.Windows.Unit.HiWord((uint) Message.wParam) == 65535 && Message.lParam == 0)   {
							if (StillModal)   return result;
							MenuToolBar.CancelMenu();
							return result;
						}
						StillModal = false;
						Kind = Elrevia.Vcl.Menus.TFindItemKind.fkCommand;
						// Bit 16 of the high word selects a lookup by submenu handle, taken with
						// GetSubMenu at the low-word position; otherwise the low word is used as a
						// command id. The item found becomes LastMenuItem.
						if ((Elrevia.Vcl.Windows.Unit.HiWord((uint) Message.wParam) & 16) != 0)   Kind = Elrevia.Vcl.Menus.TFindItemKind.fkHandle;
						if (Kind == Elrevia.Vcl.Menus.TFindItemKind.fkHandle) Ident = (int) Elrevia.Vcl.Windows.Unit.GetSubMenu((uint) Message.lParam, (ushort) Message.wParam); else Ident = (int) (ushort) Message.wParam;
						LastMenuItem = MenuToolBar.FTempMenu.FindItem(Ident, Kind);
						break;
					}
					
					case 260: 
					{
						if (Message.wParam == 18)   {
							MenuToolBar.CancelMenu();
							return result;
						}
						break;
					}
					
					case 256: 
					{
						if (Message.wParam == 13)   MenuToolBar.FMenuResult = true; else   if (Message.wParam == 27)   StillModal = true; else   if (LastMenuItem != null)   {
							// Key 39 on an item without children moves to the next button, and key
							// 37 on an item whose parent component is a TPopupMenu moves to the
							// previous one; other keys pick no button.
							if (Message.wParam == 39 && LastMenuItem.Count == 0)   ControlUnderMouse = AdjacentMenuButton(true); else   if (Message.wParam == 37 && (LastMenuItem.GetParentComponent() is Elrevia.Vcl.Menus.TPopupMenu))   ControlUnderMouse = AdjacentMenuButton(false); else ControlUnderMouse = null;
							if (ControlUnderMouse != null)   MousePos = ControlUnderMouse.ClientToScreen(Elrevia.Vcl.Types.Unit.Point(0, 0));
						}
						break;
					}
					
					case 512: 
					{
						MousePos = Message.pt;
						// FindDragTarget runs only when the point differs from LastMousePos, so
						// repeated messages at the same point do not switch buttons.
						if (MousePos.X != LastMousePos.X || MousePos.Y != LastMousePos.Y)   {
							ControlUnderMouse = Elrevia.Vcl.Controls.Unit.FindDragTarget(MousePos, false);
							LastMousePos = MousePos;
						}
						break;
					}
					
				}
				if (ControlUnderMouse != null && ControlUnderMouse is TToolButton)   {
					B = (ControlUnderMouse as TToolButton);
					// A switch needs a different, grouped button whose parent has a window handle.
					// StillModal is set and FCaptureChangeCancels is cleared before ClickButton is
					// called.
					if (B.Index != MenuButtonIndex && B.Grouped && B.Parent != null && B.Parent.HandleAllocated())   {
						StillModal = true;
						MenuToolBar.FCaptureChangeCancels = false;
						MenuToolBar.ClickButton((ControlUnderMouse as TToolButton));
						MenuToolBar.ClickButton((ControlUnderMouse as TToolButton));
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Resets StillModal and records the cursor position, so the first mouse message counts
		/// only if the mouse has moved. The hook of type -1 is installed on the current thread only
		/// if none is installed yet.
		/// </summary>
		internal static void InitToolMenuHooks()
		{
			StillModal = false;
			Elrevia.Vcl.Windows.Unit.GetCursorPos(out LastMousePos);
			if (ToolMenuHook == 0)   ToolMenuHook = Elrevia.Vcl.Windows.Unit.SetWindowsHookEx(-1, ToolMenuHookProc, 0, Elrevia.Vcl.Windows.Unit.GetCurrentThreadId());
		}
		
		/// <summary>
		/// Unhooks if installed and clears all menu tracking state, leaving MenuButtonIndex at -1
		/// and InitDone false for the next session.
		/// </summary>
		internal static void ReleaseToolMenuHooks()
		{
			if (ToolMenuHook != 0)   Elrevia.Vcl.Windows.Unit.UnhookWindowsHookEx(ToolMenuHook);
			ToolMenuHook = 0;
			LastMenuItem = null;
			MenuToolBar = null;
			MenuButtonIndex = -1;
			InitDone = false;
		}
		
		/// <summary>
		/// With Code 0, message 45057 cancels MenuToolBar2's menu and message 273 removes this
		/// hook. Any other message, when the menu hook is not installed, has the key messages 256
		/// to 261 listed here readdressed to MenuToolBar2's window. The copy is then written back
		/// so the change reaches the receiver.
		/// </summary>
		internal static int ToolMenuKeyMsgHook(int Code, int WParam, IntPtr lParam)
		{
			Elrevia.Vcl.Windows.tagMSG Message = ((Elrevia.Vcl.Windows.tagMSG) (Marshal.PtrToStructure(lParam, typeof(Elrevia.Vcl.Windows.tagMSG))));
			if (Code == 0)   if (Message.message == 45057)
			MenuToolBar2.CancelMenu(); else   if (Message.message == 273)
			ReleaseToolMenuKeyHooks(); else   {
				if (ToolMenuHook == 0)   if (Message.message == 258 || Message.message == 256 || Message.message == 257 || Message.message == 260 || Message.message == 261)   Message.hwnd = MenuToolBar2.Handle;
				Marshal.StructureToPtr(Message, lParam, false);
			}
			return Elrevia.Vcl.Windows.Unit.CallNextHookEx(ToolMenuKeyHook, Code, WParam, lParam);
		}
		
		/// <summary>
		/// Installs the hook of type 3 on the current thread, once; the zero check keeps repeated
		/// calls from stacking hooks.
		/// </summary>
		internal static void InitToolMenuKeyHooks()
		{
			if (ToolMenuKeyHook == 0)   ToolMenuKeyHook = Elrevia.Vcl.Windows.Unit.SetWindowsHookEx(3, ToolMenuKeyHookProc, 0, Elrevia.Vcl.Windows.Unit.GetCurrentThreadId());
		}
		
		/// <summary>
		/// Unhooks if installed and clears MenuToolBar2, so the key hook and its toolbar are always
		/// released together.
		/// </summary>
		internal static void ReleaseToolMenuKeyHooks()
		{
			if (ToolMenuKeyHook != 0)   Elrevia.Vcl.Windows.Unit.UnhookWindowsHookEx(ToolMenuKeyHook);
			ToolMenuKeyHook = 0;
			MenuToolBar2 = null;
		}
		
		/// <summary>
		/// Replaces the default message ids set by the static constructor when
		/// Marshal.SystemDefaultCharSize is 1, meaning a one-byte default character set; with a
		/// two-byte size the defaults stay.
		/// </summary>
		internal static void InitializeMessages()
		{
			if (Marshal.SystemDefaultCharSize == 1)   {
				_HDM_INSERTITEM = 4609;
				_HDM_SETITEM = 4612;
				_SB_SETTEXT = 1025;
				_TCM_GETITEM = 4869;
				_TCM_SETITEM = 4870;
				_TCM_INSERTITEM = 4871;
				_TB_SAVERESTORE = 1050;
				_TB_ADDSTRING = 1052;
				_TB_SETBUTTONINFO = 1090;
				_TB_INSERTBUTTON = 1045;
				_CBEM_GETITEM = 1028;
				_CBEM_INSERTITEM = 1025;
				_CBEM_SETITEM = 1029;
				_ACM_OPEN = 1124;
				_RB_INSERTBAND = 1025;
				_RB_SETBANDINFO = 1030;
				_RB_GETBANDINFO = 1053;
			}
		}
		
		/// <summary>
		/// Registered by the static constructor through AddFinalization; frees the format list and,
		/// when one exists, the handle wrapper.
		/// </summary>
		public static void Finalization()
		{
			try   {
				ConversionFormatList.Free();
				if (HandleWrapper != null)   HandleWrapper.Free();
			}
			finally
			{
			}
		}
		
		/// <summary>
		/// Runs at the end of the static constructor, after the two formats and default message ids
		/// exist, so the list holds real format objects and InitializeMessages can overwrite the
		/// defaults.
		/// </summary>
		public static void Initialization()
		{
			ConversionFormatList = new Elrevia.Vcl.Classes.TList();
			ConversionFormatList.Add(TextConversionFormat);
			ConversionFormatList.Add(RTFConversionFormat);
			InitializeMessages();
		}
		
		static Unit()
		{
			{
				// Both formats use the same conversion class and differ only in extension.
				TConversionFormat val = new TConversionFormat();
				val.ConversionClass = TConversion.TConversionMeta.Instance;
				val.Extension = "rtf";
				RTFConversionFormat = val;
			}
			{
				TConversionFormat val = new TConversionFormat();
				val.ConversionClass = TConversion.TConversionMeta.Instance;
				val.Extension = "txt";
				TextConversionFormat = val;
			}
			_HDM_INSERTITEM = 4618;
			_HDM_SETITEM = 4620;
			_SB_SETTEXT = 1035;
			_TCM_GETITEM = 4924;
			_TCM_SETITEM = 4925;
			_TCM_INSERTITEM = 4926;
			_TB_SAVERESTORE = 1100;
			_TB_ADDSTRING = 1101;
			_TB_SETBUTTONINFO = 1088;
			_TB_INSERTBUTTON = 1091;
			_CBEM_GETITEM = 1037;
			_CBEM_INSERTITEM = 1035;
			_CBEM_SETITEM = 1036;
			_ACM_OPEN = 1127;
			_RB_INSERTBAND = 1034;
			_RB_SETBANDINFO = 1035;
			_RB_GETBANDINFO = 1052;
			{
				TabStrRTL = new int[2]{0, 4};
			}
			{
				// Two rows of four values; the second row matches the first with the last two
				// values swapped.
				TabCtrlAlignStyles = new uint[2, 4]{{0, 2, 128, 130}, {0, 2, 130, 128}};
			}
			{
				TabCtrlStyles = new uint[3]{0, 256, 264};
			}
			{
				TabCtrlRRStyles = new uint[2]{0, 2048};
			}
			{
				SBRTLReading = new int[2]{0, 1024};
			}
			{
				SBGripStyles = new uint[2]{1, 256};
			}
			{
				HeaderStyles = new uint[2]{2, 0};
			}
			{
				// The first four entries alternate between taAdd and taAddFirst, and the fifth is
				// taInsert.
				cTreeNodeAddMode = new TAddMode[]{TAddMode.taAdd, TAddMode.taAddFirst, TAddMode.taAdd, TAddMode.taAddFirst, TAddMode.taInsert};
			}
			{
				TVBorderStyles = new uint[2]{0, 8388608};
			}
			{
				TVLineStyles = new uint[2]{0, 2};
			}
			{
				TVRootStyles = new uint[2]{0, 4};
			}
			{
				TVButtonStyles = new uint[2]{0, 1};
			}
			{
				TVEditStyles = new uint[2]{8, 0};
			}
			{
				TVHideSelections = new uint[2]{32, 0};
			}
			{
				TVDragStyles = new uint[2]{16, 0};
			}
			{
				TVRTLStyles = new uint[2]{0, 64};
			}
			{
				TVToolTipStyles = new uint[2]{128, 0};
			}
			{
				TVAutoExpandStyles = new uint[2]{0, 1024};
			}
			{
				TVHotTrackStyles = new uint[2]{0, 512};
			}
			{
				TVRowSelectStyles = new uint[2]{0, 4096};
			}
			{
				TrackBarOrientationStyle = new uint[2]{0, 2};
			}
			{
				TrackBarTickStyles = new uint[2, 3]{{16, 1, 0}, {16, 0, 0}};
			}
			{
				TrackBarTickMarks = new uint[3]{0, 4, 8};
			}
			{
				REHideScrollBars = new uint[2]{8192, 0};
			}
			{
				REHideSelections = new uint[2]{256, 0};
			}
			Painting = false;
			{
				LIDisplayCodes = new int[4]{0, 1, 2, 3};
			}
			{
				LVBorderStyles = new uint[2]{0, 8388608};
			}
			{
				LVEditStyles = new uint[2]{512, 0};
			}
			{
				LVMultiSelections = new uint[2]{4, 0};
			}
			{
				LVHideSelections = new uint[2]{8, 0};
			}
			{
				LVArrangements = new uint[2]{0, 2048};
			}
			{
				LVAutoArrange = new uint[2]{0, 256};
			}
			{
				LVWrapText = new uint[2]{128, 0};
			}
			{
				// Four entries whose order is not numeric: position 1 holds 2, position 2 holds 3
				// and position 3 holds 1.
				LVViewStyles = new uint[4]{0, 2, 3, 1};
			}
			{
				LVShowColumns = new uint[2]{16384, 0};
			}
			{
				LVColumnClicks = new uint[2]{32768, 0};
			}
			{
				LVFullString = new int[2]{0, 8};
			}
			{
				LVWraps = new int[2]{0, 32};
			}
			{
				// Five entries: the values 37, 39, 38 and 40, followed by 0.
				LVDirections = new int[5]{37, 39, 38, 40, 0};
			}
			{
				LVArrangementCodes = new int[]{4, 1, 3, 2, 0, 5};
			}
			{
				// The second row is the first with its first two entries swapped.
				LVIAlignment = new int[2, 3]{{0, 1, 2}, {1, 0, 2}};
			}
			{
				CommonAVIId = new int[9]{0, 150, 151, 152, 160, 161, 162, 163, 164};
			}
			{
				AnimateCenterStyles = new uint[2]{0, 1};
			}
			{
				AnimateTimerStyles = new uint[2]{0, 8};
			}
			{
				AnimateTransparentStyles = new uint[2]{0, 2};
			}
			{
				TBtnDownMessage = new int[2]{1027, 1026};
			}
			{
				ButtonStates = new ushort[8]{1, 2, 4, 8, 16, 32, 64, 128};
			}
			{
				ButtonStyles = new ushort[5]{0, 2, 8, 1, 1};
			}
			{
				TBListStyles = new uint[2]{0, 4096};
			}
			{
				TBFlatStyles = new uint[2]{0, 2048};
			}
			{
				TBFlatOnXp = new uint[2]{0, 2048};
			}
			{
				TBTransparentStyles = new uint[2]{0, 32768};
			}
			{
				TBCustomizeStyles = new uint[2]{0, 32};
			}
			// Both hook delegates are created here, before any hook can be installed, and are
			// never replaced afterwards.
			ToolMenuHookProc = new Elrevia.Vcl.Windows.TFNMsgHookProc(ToolMenuGetMsgHook);
			InitDone = false;
			{
				// RightArrowKey holds 37 then 39, and LeftArrowKey holds the same values in
				// reverse order.
				RightArrowKey = new ushort[2]{37, 39};
			}
			{
				LeftArrowKey = new ushort[2]{39, 37};
			}
			ToolMenuKeyHookProc = new Elrevia.Vcl.Windows.TFNMsgHookProc(ToolMenuKeyMsgHook);
			{
				CBBorderStyles = new uint[2]{0, 4};
			}
			{
				CBBreakStyles = new uint[2]{0, 1};
			}
			{
				CBFixedBmpStyles = new uint[2]{0, 32};
			}
			{
				CBFixedSizeStyles = new uint[2]{0, 2};
			}
			{
				GripperStyles = new uint[2]{128, 256};
			}
			{
				CBBandBorderStyles = new uint[2]{0, 1024};
			}
			{
				CBFixedStyles = new uint[2]{0, 2048};
			}
			{
				CBHeightStyles = new uint[2]{512, 0};
			}
			{
				CBVerticalStyles = new uint[2]{0, 128};
			}
			{
				ColorIndex = new int[6]{0, 1, 2, 3, 4, 5};
			}
			{
				CCShowTodayFlags = new uint[2]{16, 0};
			}
			{
				CCShowTodayCircleFlags = new uint[2]{8, 0};
			}
			{
				CCWeekNumFlags = new uint[2]{0, 4};
			}
			{
				CCMultiSelFlags = new uint[2]{0, 2};
			}
			{
				DTPFormats = new uint[2]{0, 4};
			}
			{
				PSButtonPos = new int[2]{0, 1};
			}
			{
				PSOrientationStyle = new uint[2]{1, 0};
			}
			{
				ComboExStyles = new uint[]{16, 1, 2, 8, 4};
			}
			{
				ComboBoxExStyles = new uint[]{2, 1, 3};
			}
			// Finalization is registered before Initialization runs, so the format list is created
			// only after its cleanup is in place.
			Elrevia.Delphi.System.Unit.AddFinalization(new Elrevia.Delphi.System._FinalizeHandler(Finalization));
			Initialization();
		}
	}
}
