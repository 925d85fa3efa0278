/*
 * Provides the static helpers for menus: converting between packed key-plus-modifier shortcuts and
 * their display text, handling '&' hotkey markers in captions, walking two menus merged by group
 * index, handing out command IDs from a shared bit pool, choosing colors for owner-drawn items,
 * and finding the control under a popup point. The static constructor fills lookup tables that map
 * booleans and enum ordinals to Win32 menu, text and popup flags. It then forces the dependent
 * units' class constructors to run, registers Finalization and calls Initialization.
 * Initialization creates the shared pool, popup list and shortcut stack, which Finalization frees.
 * TextToShortCut relies on ShortCutToText and on the localized key captions.
 */
namespace Elrevia.Vcl.Menus
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Security;
	using System.Text;

	using Elrevia.Delphi;

	using Elrevia.Vcl;
	using Elrevia.Vcl.Types;
	using Elrevia.Vcl.SysUtils;
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.Contnrs;
	using Elrevia.Vcl.Windows;
	using Elrevia.Vcl.Messages;
	using Elrevia.Vcl.Graphics;
	using Elrevia.Vcl.ImgList;
	using Elrevia.Vcl.ActnList;
	using Elrevia.Vcl.Variants;
	using Elrevia.Vcl.Controls;
	using Elrevia.Vcl.Forms;
	using Elrevia.Vcl.WinUtils;
	using Elrevia.Vcl.StrUtils;
	using Elrevia.Vcl.Consts;
	public class Unit
	{
		/// <summary>
		/// These shared objects are created by Initialization and freed by Finalization, and they
		/// are null until Initialization has run.
		/// </summary>
		public static TPopupList PopupList = null;
		public static TMenuItemStack ShortCutItems = null;
		public static string ValidMenuHotkeys = "1234567890ABCDEFGHIJKLMNOPQRSTUVWXYZ";
		/// <summary>
		/// These tables are indexed by enum ordinal, or by a boolean (0 for false, 1 for true), and
		/// translate between the menu-level and item-level auto flags. The third item flag maps
		/// back like maAutomatic, and false and true map to maManual and maAutomatic.
		/// </summary>
		internal static readonly TMenuItemAutoFlag[] cMenuAutoFlagToItem;
		internal static readonly TMenuAutoFlag[] cItemAutoFlagToMenu;
		internal static readonly TMenuItemAutoFlag[] cBooleanToItemAutoFlag;
		internal static readonly bool[] cItemAutoFlagToBoolean;
		/// <summary>
		/// Holds the localized key captions. ShortCutToText and TextToShortCut use entries 0-14 for
		/// named keys and entries 15-17 for the Shift, Ctrl and Alt prefixes, so the order of the
		/// entries must stay as the static constructor builds it.
		/// </summary>
		internal static string[] MenuKeyCaps;
		/// <summary>
		/// Holds one bit per menu command ID, where a set bit marks that ID as taken (see
		/// UniqueCommand).
		/// </summary>
		internal static TBits CommandPool = null;
		/// <summary>
		/// These are boolean-indexed Win32 flag tables, with index 0 for false and 1 for true.
		/// Enables maps false to both the grayed and disabled states, while IEnables maps false to
		/// grayed only. Breaks and IBreaks take a three-valued index: none, menu break and menu bar
		/// break.
		/// </summary>
		internal static readonly uint[] Checks;
		internal static readonly uint[] Enables;
		internal static readonly uint[] Breaks;
		internal static readonly uint[] Separators;
		internal static readonly uint[] IBreaks;
		internal static readonly uint[] IChecks;
		internal static readonly uint[] IDefaults;
		internal static readonly uint[] IEnables;
		internal static readonly uint[] IRadios;
		internal static readonly uint[] ISeparators;
		internal static readonly uint[] IRTL;
		internal static readonly uint[] IOwnerDraw;
		/// <summary>
		/// Alignments is indexed left, right, center, and EdgeStyle picks a raised-inner or
		/// sunken-outer border. Row 1 of Flags swaps the left and right popup alignments of row 0.
		/// Buttons maps index 0 to the right mouse button and index 1 to the left.
		/// </summary>
		internal static readonly ushort[] Alignments;
		internal static readonly int[] EdgeStyle;
		internal static readonly ushort[,] Flags;
		internal static readonly ushort[] Buttons;
		[DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint="SendMessage"), SuppressUnmanagedCodeSecurity]
		internal static extern int SendMessage([Elrevia.Vcl.Windows.HWND] uint hWnd, uint Msg, int wParam, int lParam);
		[DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint="DefWindowProc"), SuppressUnmanagedCodeSecurity]
		internal static extern int DefWindowProc([Elrevia.Vcl.Windows.HWND] uint hWnd, uint Msg, int wParam, int lParam);
		/// <summary>
		/// Fills every lookup table first, then forces the dependent units' static constructors to
		/// run. Next it registers Finalization with the system unit, and last it calls
		/// Initialization, so the tables are already filled when the shared objects are created.
		/// </summary>
		static Unit()
		{
			TMenuItemAutoFlag[] menuAutoFlagToItem = new TMenuItemAutoFlag[2];
			menuAutoFlagToItem[0] = TMenuItemAutoFlag.maAutomatic;
			menuAutoFlagToItem[1] = TMenuItemAutoFlag.maManual;
			cMenuAutoFlagToItem = menuAutoFlagToItem;
			TMenuAutoFlag[] itemAutoFlagToMenu = new TMenuAutoFlag[3];
			itemAutoFlagToMenu[0] = TMenuAutoFlag.maAutomatic;
			itemAutoFlagToMenu[1] = TMenuAutoFlag.maManual;
			itemAutoFlagToMenu[2] = TMenuAutoFlag.maAutomatic;
			cItemAutoFlagToMenu = itemAutoFlagToMenu;
			TMenuItemAutoFlag[] booleanToItemAutoFlag = new TMenuItemAutoFlag[2];
			booleanToItemAutoFlag[0] = TMenuItemAutoFlag.maManual;
			booleanToItemAutoFlag[1] = TMenuItemAutoFlag.maAutomatic;
			cBooleanToItemAutoFlag = booleanToItemAutoFlag;
			bool[] itemAutoFlagToBoolean = new bool[3];
			itemAutoFlagToBoolean[0] = true;
			itemAutoFlagToBoolean[1] = false;
			itemAutoFlagToBoolean[2] = true;
			cItemAutoFlagToBoolean = itemAutoFlagToBoolean;
			// The entries follow the key-code mapping in ShortCutToText: backspace, tab, escape,
			// enter, then space through down arrow (the contiguous codes 32-40), then insert and
			// delete, then the three modifier prefixes.
			string[] keyCaps = new string[18];
			keyCaps[0] = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SmkcBkSp");
			keyCaps[1] = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SmkcTab");
			keyCaps[2] = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SmkcEsc");
			keyCaps[3] = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SmkcEnter");
			keyCaps[4] = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SmkcSpace");
			keyCaps[5] = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SmkcPgUp");
			keyCaps[6] = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SmkcPgDn");
			keyCaps[7] = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SmkcEnd");
			keyCaps[8] = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SmkcHome");
			keyCaps[9] = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SmkcLeft");
			keyCaps[10] = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SmkcUp");
			keyCaps[11] = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SmkcRight");
			keyCaps[12] = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SmkcDown");
			keyCaps[13] = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SmkcIns");
			keyCaps[14] = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SmkcDel");
			keyCaps[15] = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SmkcShift");
			keyCaps[16] = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SmkcCtrl");
			keyCaps[17] = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SmkcAlt");
			MenuKeyCaps = keyCaps;
			uint[] checks = new uint[2];
			checks[0] = 0;
			checks[1] = Elrevia.Vcl.Windows.Unit.MFS_CHECKED;
			Checks = checks;
			uint[] enables = new uint[2];
			enables[0] = Elrevia.Vcl.Windows.Unit.MFS_GRAYED | Elrevia.Vcl.Windows.Unit.MFS_DISABLED;
			enables[1] = 0;
			Enables = enables;
			uint[] breaks = new uint[3];
			breaks[0] = 0;
			breaks[1] = Elrevia.Vcl.Windows.Unit.MFT_MENUBREAK;
			breaks[2] = Elrevia.Vcl.Windows.Unit.MFT_MENUBARBREAK;
			Breaks = breaks;
			uint[] separators = new uint[2];
			separators[0] = 0;
			separators[1] = Elrevia.Vcl.Windows.Unit.MFT_SEPARATOR;
			Separators = separators;
			uint[] iBreaks = new uint[3];
			iBreaks[0] = 0;
			iBreaks[1] = Elrevia.Vcl.Windows.Unit.MFT_MENUBREAK;
			iBreaks[2] = Elrevia.Vcl.Windows.Unit.MFT_MENUBARBREAK;
			IBreaks = iBreaks;
			uint[] iChecks = new uint[2];
			iChecks[0] = 0;
			iChecks[1] = Elrevia.Vcl.Windows.Unit.MFS_CHECKED;
			IChecks = iChecks;
			uint[] iDefaults = new uint[2];
			iDefaults[0] = 0;
			iDefaults[1] = Elrevia.Vcl.Windows.Unit.MFS_DEFAULT;
			IDefaults = iDefaults;
			uint[] iEnables = new uint[2];
			iEnables[0] = Elrevia.Vcl.Windows.Unit.MFS_GRAYED;
			iEnables[1] = 0;
			IEnables = iEnables;
			uint[] iRadios = new uint[2];
			iRadios[0] = 0;
			iRadios[1] = Elrevia.Vcl.Windows.Unit.MFT_RADIOCHECK;
			IRadios = iRadios;
			uint[] iSeparators = new uint[2];
			iSeparators[0] = 0;
			iSeparators[1] = Elrevia.Vcl.Windows.Unit.MFT_SEPARATOR;
			ISeparators = iSeparators;
			uint[] iRtl = new uint[2];
			iRtl[0] = 0;
			iRtl[1] = Elrevia.Vcl.Windows.Unit.MFT_RIGHTORDER | Elrevia.Vcl.Windows.Unit.MFT_RIGHTJUSTIFY;
			IRTL = iRtl;
			uint[] iOwnerDraw = new uint[2];
			iOwnerDraw[0] = 0;
			iOwnerDraw[1] = Elrevia.Vcl.Windows.Unit.MFT_OWNERDRAW;
			IOwnerDraw = iOwnerDraw;
			ushort[] alignments = new ushort[3];
			alignments[0] = Elrevia.Vcl.Windows.Unit.DT_LEFT;
			alignments[1] = Elrevia.Vcl.Windows.Unit.DT_RIGHT;
			alignments[2] = Elrevia.Vcl.Windows.Unit.DT_CENTER;
			Alignments = alignments;
			int[] edgeStyle = new int[2];
			edgeStyle[0] = Elrevia.Vcl.Windows.Unit.BDR_RAISEDINNER;
			edgeStyle[1] = Elrevia.Vcl.Windows.Unit.BDR_SUNKENOUTER;
			EdgeStyle = edgeStyle;
			ushort[,] flags = new ushort[2, 3];
			flags[0,0] = Elrevia.Vcl.Windows.Unit.TPM_LEFTALIGN;
			flags[0,1] = Elrevia.Vcl.Windows.Unit.TPM_RIGHTALIGN;
			flags[0,2] = Elrevia.Vcl.Windows.Unit.TPM_CENTERALIGN;
			flags[1,0] = Elrevia.Vcl.Windows.Unit.TPM_RIGHTALIGN;
			flags[1,1] = Elrevia.Vcl.Windows.Unit.TPM_LEFTALIGN;
			flags[1,2] = Elrevia.Vcl.Windows.Unit.TPM_CENTERALIGN;
			Flags = flags;
			ushort[] buttons = new ushort[2];
			buttons[0] = Elrevia.Vcl.Windows.Unit.TPM_RIGHTBUTTON;
			buttons[1] = Elrevia.Vcl.Windows.Unit.TPM_LEFTBUTTON;
			Buttons = buttons;
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Types.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Contnrs.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Graphics.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ImgList.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ActnList.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.WinUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StrUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Consts.Unit).TypeHandle);
			Elrevia.Delphi.System.Unit.AddFinalization(new Elrevia.Delphi.System._FinalizeHandler(Finalization));
Initialization();
		}
		/// <summary>
		/// Returns the innermost control under a screen point. It finds the VCL window at that
		/// point, then looks for a child control at the same point in the window's client
		/// coordinates. If no child is hit it returns the window itself, and if the point is over
		/// no VCL window it returns null.
		/// </summary>
		internal static TControl FindPopupControl([In] TPoint Pos)
		{
			TControl Result;
			TWinControl Wnd;
			Result = null;
			Wnd = Elrevia.Vcl.Controls.Unit.FindVCLWindow(Pos);
			if (Wnd != null)
			{
				Result = Wnd.ControlAtPos(Wnd.ScreenToClient(Pos), false, false);
				if (Result == null)
				{
					Result = Wnd;
				}
			}
			return Result;
		}
		/// <summary>
		/// Raises EMenuError with the given message and never returns normally.
		/// </summary>
		internal static void Error([In] string Value)
		{
			throw new EMenuError(Value);
		}
		/// <summary>
		/// Packs a virtual-key code and modifiers into one 16-bit value: the key goes in the low
		/// byte, Shift adds 0x2000, Ctrl adds 0x4000 and Alt adds 0x8000. A key with any bit set in
		/// its high byte yields 0. Example: key 65 with Shift and Ctrl gives 65 + 0x2000 + 0x4000 =
		/// 0x6041.
		/// </summary>
		public static TShortCut ShortCut(ushort Key, TShiftState Shift)
		{
			TShortCut Result = default(TShortCut);
			Result = (TShortCut)0;
			if ((Key & 0xff00) == 0)
			{
				Result = (TShortCut)Key;
				if ((Shift & TShiftState.ssShift) != 0)
					Result = (TShortCut)((ushort)Result + 0x2000);
				if ((Shift & TShiftState.ssCtrl) != 0)
					Result = (TShortCut)((ushort)Result + 0x4000);
				if ((Shift & TShiftState.ssAlt) != 0)
					Result = (TShortCut)((ushort)Result + 0x8000);
			}
			return Result;
		}
		/// <summary>
		/// Looks up a name for keys that ShortCutToText does not map itself. The virtual key in the
		/// low byte is translated to a scan code and shifted left by 16, because GetKeyNameText
		/// expects the scan code in bits 16-23 of its argument. The result is empty when the key
		/// has no scan code.
		/// </summary>
		internal static string GetSpecialName(TShortCut ShortCut)
		{
			int ScanCode;
			StringBuilder Name;
			string Result = "";
			ScanCode = (int)Elrevia.Vcl.Windows.Unit.MapVirtualKey((uint)((ushort)ShortCut & 0xff), 0) << 16;
			if (ScanCode != 0)
			{
				Name = new StringBuilder(256);
				// The name is whatever the system writes into the 256-character buffer, and a
				// longer name is cut off there.
				Elrevia.Vcl.Windows.Unit.GetKeyNameText(ScanCode, Name, Name.Capacity);
				Result = Name.ToString();
			}
			return Result;
		}
		/// <summary>
		/// Turns a packed shortcut into display text. The low byte selects a key name, and the
		/// Shift, Ctrl and Alt captions are put in front in that fixed order. Example: 0x4053 has
		/// key 83, which gives "S", and bit 0x4000, which adds the Ctrl caption in front of "S".
		/// When no key name is found, the result is empty even if modifier bits are set.
		/// </summary>
		public static string ShortCutToText(TShortCut ShortCut)
		{
			byte Key;
			string KeyName = default(string);
			string Result = default(string);
			Key = (byte)((ushort)ShortCut & 0xff);
			switch (Key)
			{
				case 8:
				case 9:
				// Backspace (8) and tab (9) use entries 0 and 1.
				KeyName = MenuKeyCaps[(byte)(0 + Key - 8)];
				break;
				case 13:
				KeyName = MenuKeyCaps[3];
				break;
				case 27:
				KeyName = MenuKeyCaps[2];
				break;
				case 32:
				case 33:
				case 34:
				case 35:
				case 36:
				case 37:
				case 38:
				case 39:
				case 40:
				// Codes 32-40 map to entries 4-12; for example, 37 gives entry 9.
				KeyName = MenuKeyCaps[(byte)(4 + Key - 32)];
				break;
				case 45:
				case 46:
				KeyName = MenuKeyCaps[(byte)(13 + Key - 45)];
				break;
				case 48:
				case 49:
				case 50:
				case 51:
				case 52:
				case 53:
				case 54:
				case 55:
				case 56:
				case 57:
				// Digit and letter keys use their own code as the character, so 65 gives "A".
				KeyName = ((char)(Key - 48 + 48)).ToString();
				break;
				case 65:
				case 66:
				case 67:
				case 68:
				case 69:
				case 70:
				case 71:
				case 72:
				case 73:
				case 74:
				case 75:
				case 76:
				case 77:
				case 78:
				case 79:
				case 80:
				case 81:
				case 82:
				case 83:
				case 84:
				case 85:
				case 86:
				case 87:
				case 88:
				case 89:
				case 90:
				KeyName = ((char)(Key - 65 + 65)).ToString();
				break;
				case 96:
				case 97:
				case 98:
				case 99:
				case 100:
				case 101:
				case 102:
				case 103:
				case 104:
				case 105:
				// Numeric-keypad codes 96-105 are shown as the plain digits 0-9, so 100 gives "4".
				KeyName = ((char)(Key - 96 + 48)).ToString();
				break;
				case 112:
				case 113:
				case 114:
				case 115:
				case 116:
				case 117:
				case 118:
				case 119:
				case 120:
				case 121:
				case 122:
				case 123:
				case 124:
				case 125:
				case 126:
				case 127:
				case 128:
				case 129:
				case 130:
				case 131:
				case 132:
				case 133:
				case 134:
				case 135:
				// Codes 112-135 become F1-F24, so 123 gives "F12".
				KeyName = "F" + Elrevia.Vcl.SysUtils.Unit.IntToStr(Key - 111);
				break;
				default:
				KeyName = GetSpecialName(ShortCut);
				break;
			}
			if (KeyName != "")
			{
				Result = "";
				if ((ShortCut & (TShortCut)0x2000) != 0)
					Result = Result + MenuKeyCaps[15];
				if ((ShortCut & (TShortCut)0x4000) != 0)
					Result = Result + MenuKeyCaps[16];
				if ((ShortCut & (TShortCut)0x8000) != 0)
					Result = Result + MenuKeyCaps[17];
				Result = Result + KeyName;
			}
			else
			{
				Result = "";
			}
			return Result;
		}
		internal static bool ExtractText(ref string Text, [In] string Front)
		{
			bool Result = false;
			string localText;
			localText = Text;
			// Front is matched at the start of Text, ignoring case. On a match, the prefix is
			// removed from Text in place with the 1-based Delete and true is returned; otherwise
			// Text is left as it was.
			if (((localText != null ? localText.Length : 0) >= (Front != null ? Front.Length : 0)) && Elrevia.Vcl.StrUtils.Unit.StartsText(Front, Text))
			{
				Result = true;
				Elrevia.Delphi.System.Unit.Delete(ref Text, 1, Front != null ? Front.Length : 0);
			}
			return Result;
		}
		/// <summary>
		/// Parses display text back into a packed shortcut. Modifier prefixes are stripped
		/// repeatedly, in any order, and their bits combined; "^" is accepted as a second Ctrl
		/// prefix. What remains must equal, ignoring case, the text that ShortCutToText produces
		/// for some bare key code, and the result is 0 when no code matches.
		/// </summary>
		public static TShortCut TextToShortCut(string Text)
		{
			TShortCut i = default(TShortCut);
			TShortCut Result = default(TShortCut);
			TShortCut Shift = default(TShortCut);
			Result = (TShortCut)0;
			Shift = (TShortCut)0;
			while (true)
				if (ExtractText(ref Text, MenuKeyCaps[15]))
					Shift = (TShortCut)((ushort)Shift | 0x2000);
				else
					if (ExtractText(ref Text, "^"))
						Shift = (TShortCut)((ushort)Shift | 0x4000);
					else
						if (ExtractText(ref Text, MenuKeyCaps[16]))
							Shift = (TShortCut)((ushort)Shift | 0x4000);
						else
							if (ExtractText(ref Text, MenuKeyCaps[17]))
								Shift = (TShortCut)((ushort)Shift | 0x8000);
							else
					{
						break;
					}
			if ((Text != null ? Text.Length : 0) != 0)
			{
				// Tries each candidate code from 8 upward, stopping at 0x256, and takes the first
				// one whose generated text equals the remaining text. The candidates carry no
				// modifier bits, so the collected Shift value is OR-ed in only after a match.
				i = (TShortCut)8;
				do
				{
					if (Elrevia.Vcl.SysUtils.Unit.AnsiCompareText(Text, ShortCutToText(i)) == 0)
					{
						Result = i | Shift;
						break;
					}
					i = (TShortCut)((ushort)i + 1);
				}
				while (i != (TShortCut)0x256);
			}
			return Result;
		}
		/// <summary>
		/// Allocates a command ID by taking the lowest clear bit in CommandPool and setting it, so
		/// that ID is not handed out again while its bit stays set. CommandPool must already have
		/// been created by Initialization.
		/// </summary>
		internal static ushort UniqueCommand()
		{
			ushort Result;
			Result = (ushort)CommandPool.OpenBit();
			CommandPool[Result] = true;
			return Result;
		}
		internal static bool DoSelectItem([In] ref IteratorState Data, ref int I, TMenuItem MenuItem, TIterator AFunc)
		{
			TMenuItem AItem;
			bool Result = false;
			if (MenuItem != null)
				while (!(Result || I >= MenuItem.Count))
				{
					AItem = MenuItem[I];
					if ((uint)AItem.GroupIndex > (uint)Data.IIndex)
					{
						break;
					}
					Result = Data.Func(AItem);
					I++;
				}
			return Result;
		}
		/// <summary>
		/// Walks the items of two menus merged by GroupIndex, lowest group first. Each round reads
		/// the group number at both cursors, using 0xff for a menu that is exhausted, and visits
		/// the run of items from the menu with the lower number, with Menu1 winning a tie. It then
		/// skips every item in both menus whose group is not above that number, so a group present
		/// in Menu1 hides Menu2's items in the same group. Example: groups [0,2] and [1,2] visit
		/// Menu1's 0, then Menu2's 1, then Menu1's 2, and Menu2's group-2 item is skipped. The walk
		/// stops early once Func returns true.
		/// </summary>
		internal static void IterateMenus(TIterator Func, TMenuItem Menu1, TMenuItem Menu2)
		{
			IteratorState Data = default(IteratorState);
			int i;
			int C1;
			int C2;
			int C;
			byte I;
			bool Result;
			Data.Func = Func;
			C1 = 0;
			C2 = 0;
			i = 0;
			C = 0;
			if (Menu1 != null)
				C1 = Menu1.Count;
			if (Menu2 != null)
				C2 = Menu2.Count;
			Result = false;
			while (!(Result || (i >= C1 && C >= C2)))
			{
				Data.IIndex = 0xff;
				I = 0xff;
				if (i < C1)
					Data.IIndex = Menu1[i].GroupIndex;
				if (C < C2)
					I = Menu2[C].GroupIndex;
				if ((uint)Data.IIndex <= (uint)I)
				{
					Result = DoSelectItem(ref Data, ref i, Menu1, Data.Func);
				}
				else
				{
					Data.IIndex = I;
					Result = DoSelectItem(ref Data, ref C, Menu2, Data.Func);
				}
				while (i < C1 && (uint)Menu1[i].GroupIndex <= (uint)Data.IIndex)
					i++;
				while (C < C2 && (uint)Menu2[C].GroupIndex <= (uint)Data.IIndex)
					C++;
			}
		}
		/// <summary>
		/// Calls UpdateItem on each item of the merged menu and of MenuItem in group order, so the
		/// walk recurses into every submenu, and then reports a change of MenuItem through
		/// SubItemChanged. It returns false every time, so IterateMenus never stops early on its
		/// result.
		/// </summary>
		internal static bool UpdateItem(TMenuItem MenuItem )
		{
			bool Result = false;
			IterateMenus( new TIterator(UpdateItem),
MenuItem.FMerged, MenuItem);
			MenuItem.SubItemChanged(MenuItem, MenuItem, true);
			return Result;
		}
		/// <summary>
		/// Compares two byte arrays by length and then element by element. A null array counts as
		/// empty, so two null or empty arrays are equal.
		/// </summary>
		internal static bool ImageEqual([In] byte[] OldImage, [In] byte[] NewImage)
		{
			int i;
			int C;
			bool Result = false;
			if ((OldImage != null ? OldImage.Length : 0) - 1 == (NewImage != null ? NewImage.Length : 0) - 1)
			{
				i = 0;
				C = (OldImage != null ? OldImage.Length : 0) - 1;
				if (C >= i)
				{
					C = C + 1;
					do
					{
						if (OldImage[i] != NewImage[i])
						{
							return Result;
						}
						i++;
					}
					while (!(i == C));
				}
				Result = true;
			}
			return Result;
		}
		/// <summary>
		/// Creates a menu item with no owner and a single hyphen as its caption; because there is
		/// no owner, no owning component frees it.
		/// </summary>
		public static TMenuItem NewLine()
		{
			TMenuItem Result;
			Result = new TMenuItem(null);
			Result.Caption = "-";
			return Result;
		}
		/// <summary>
		/// Chooses canvas colors for an owner-drawn item, then hands the drawing to
		/// AdvancedDrawItem. Enabled is true only on Windows versions above 4.0. On those versions
		/// a selected main-menu item is not highlighted, and an inactive item gets gray text. On
		/// 4.0 and earlier every selected item is highlighted and the inactive state is ignored.
		/// </summary>
		public static void DrawMenuItem (TMenuItem MenuItem, TCanvas ACanvas, TRect ARect, TOwnerDrawState State)
		{
			bool Enabled;
			bool IsMainMenu;
			if (Elrevia.Vcl.SysUtils.Unit.Win32MajorVersion > 4 || (Elrevia.Vcl.SysUtils.Unit.Win32MajorVersion == 4 && Elrevia.Vcl.SysUtils.Unit.Win32MinorVersion > 0))
				Enabled = true;
			else
				Enabled = false;
			IsMainMenu = (MenuItem.GetParentComponent()) is TMainMenu;
			if (((State & TOwnerDrawState.odSelected) != 0) && (!IsMainMenu || (IsMainMenu && !Enabled)))
			{
				ACanvas.Brush.Color = Elrevia.Vcl.Graphics.Unit.clHighlight;
				ACanvas.Font.Color = Elrevia.Vcl.Graphics.Unit.clHighlightText;
			}
			else
				if (Enabled && ((State & TOwnerDrawState.odInactive) != 0))
			{
				ACanvas.Brush.Color = Elrevia.Vcl.Graphics.Unit.clMenu;
				ACanvas.Font.Color = Elrevia.Vcl.Graphics.Unit.clGrayText;
			}
			else
			{
				ACanvas.Brush.Color = Elrevia.Vcl.Graphics.Unit.clMenu;
				ACanvas.Font.Color = Elrevia.Vcl.Graphics.Unit.clMenuText;
			}
			MenuItem.AdvancedDrawItem(ACanvas, ARect, State, IsMainMenu);
		}
		/// <summary>
		/// Removes '&amp;' hotkey markers from a caption. A doubled "&amp;&amp;" collapses to one
		/// literal '&amp;', because the scan steps past the character that follows a deleted
		/// marker. In a Far East locale, a marker written as (&amp;X) is removed together with its
		/// parentheses and letter, so "File(&amp;F)" becomes "File".
		/// </summary>
		public static string StripHotkey([In] string Text)
		{
			int i;
			string Result;
			Result = Text;
			i = 1;
			while (i <= (Result != null ? Result.Length : 0))
			{
				if (Result[i - 1] == '&')
				{
					// The condition requires one character before the '&' and at least two after
					// it, so the zero-based indexes i-2 and i+1 checked here stay inside the
					// string.
					if (Elrevia.Vcl.SysUtils.Unit.SysLocale.FarEast && i > 1 &&
						(Result != null ? Result.Length : 0) - i >= 2 && Result[i - 1 - 1] == '(' && Result[i + 2 - 1] == ')')
						Elrevia.Delphi.System.Unit.Delete(ref Result, i - 1, 4);
					else
						Elrevia.Delphi.System.Unit.Delete(ref Result, i, 1);
				}
				i++;
			}
			return Result;
		}
		/// <summary>
		/// Returns the character after the last single '&amp;' in Text, or an empty string if there
		/// is none. A "&amp;&amp;" pair is skipped as a literal, and a trailing '&amp;' is ignored
		/// because a character must follow it. Example: "Save &amp;As" gives "A".
		/// </summary>
		public static string GetHotkey([In] string Text)
		{
			int i;
			int L;
			string Result = "";
			i = 1;
			L = Text != null ? Text.Length : 0;
			if (i <= L)
				do
				{
					if (Text[i - 1] == '&' && L - i >= 1)
					{
						i++;
						if (Text[i - 1] != '&' )
							Result = Text[i - 1].ToString();
					}
					i++;
				}
				while (!(i > L));
			return Result;
		}
		/// <summary>
		/// Compares two captions case-insensitively after stripping hotkey markers, so "&amp;Open"
		/// and "open" count as the same caption.
		/// </summary>
		public static bool SameCaption([In] string Text1, [In] string Text2)
		{
bool Result = default(bool);
Result = Elrevia.Vcl.SysUtils.Unit.WideSameText(StripHotkey(Text1), StripHotkey(Text2));
return Result;
		}
		/// <summary>
		/// Frees the three shared objects that Initialization creates; the static constructor
		/// registers it with the system unit.
		/// </summary>
		public static void Finalization()
		{
			try
			{
				ShortCutItems.Free();
				PopupList.Free();
				CommandPool.Free();
			}
			finally
			{
			}
		}
		/// <summary>
		/// Sets up class-group registration for TMenuItem and TMenu alongside TControl and
		/// registers the TMenuItem class. It then creates the command pool, popup list and shortcut
		/// stack that UniqueCommand and the rest of the menu code use.
		/// </summary>
		public static void  Initialization ()
		{
			Elrevia.Vcl.Classes.Unit.StartClassGroup ( TControl.TControlClass.Instance);
			Elrevia.Vcl.Classes.Unit.ActivateClassGroup ( TControl.TControlClass.Instance);
			Elrevia.Vcl.Classes.Unit.GroupDescendentsWith ( TMenuItem.MetaClass.AClass, TControl.TControlClass.Instance);
			Elrevia.Vcl.Classes.Unit.GroupDescendentsWith ( TMenu.MetaTMenu.Instance, TControl.TControlClass.Instance);
			Elrevia.Vcl.Classes.Unit.RegisterClass ( TMenuItem.MetaClass.AClass);
			CommandPool = new TBits ();
			PopupList = new TPopupList();
			ShortCutItems = new TMenuItemStack();
		}
    }
}
