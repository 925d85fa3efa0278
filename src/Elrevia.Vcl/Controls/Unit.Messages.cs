/*
 * Gives the message numbers that VCL controls send each other (CM_*, counted up from CM_BASE) and
 * the numbers under which a parent reflects a child's Windows notification back to that child
 * (CN_*). All are compile-time constants, so senders and handlers compare against the same values.
 * Two cursor values are also re-exported so they can be reached through Unit.
 */
namespace Elrevia.Vcl.Controls
{
	// VCL control messages (CM_*) and reflected notifications (CN_* = CN_BASE + WM_*).
	// Messages that carry an object (a GCHandle, see TCMObjectMsg) lie 0x100 above their
	// plain place: CM_CANCELMODE, CM_PARENTFONTCHANGED, CM_DRAG, CM_HINTSHOW, CM_DOCKNOTIFICATION ...
	public partial class Unit
	{
		/// <summary>
		/// Every CM_* value is CM_BASE plus an offset, so moving CM_BASE moves the whole range
		/// together. The offsets are not contiguous: nothing is defined at +24, +31 or +32, for
		/// example.
		/// </summary>
		public const int CM_BASE = 0xB000;
		public const int CM_ACTIVATE = CM_BASE + 0;
		public const int CM_DEACTIVATE = CM_BASE + 1;
		/// <summary>
		/// An object-carrying message: 0x104 is plain place 4 plus 0x100, giving 0xB000 + 0x104 =
		/// 0xB104, and place 4 itself stays free between CM_DEACTIVATE (+1) and CM_DIALOGKEY (+5).
		/// </summary>
		public const int CM_CANCELMODE = CM_BASE + 0x104;
		public const int CM_DIALOGKEY = CM_BASE + 5;
		public const int CM_DIALOGCHAR = CM_BASE + 6;
		public const int CM_PARENTFONTCHANGED = CM_BASE + 0x108;
		public const int CM_PARENTCOLORCHANGED = CM_BASE + 9;
		public const int CM_HITTEST = CM_BASE + 10;
		public const int CM_VISIBLECHANGED = CM_BASE + 11;
		public const int CM_ENABLEDCHANGED = CM_BASE + 12;
		public const int CM_COLORCHANGED = CM_BASE + 13;
		public const int CM_FONTCHANGED = CM_BASE + 14;
		public const int CM_CURSORCHANGED = CM_BASE + 15;
		public const int CM_CTL3DCHANGED = CM_BASE + 16;
		public const int CM_PARENTCTL3DCHANGED = CM_BASE + 17;
		public const int CM_TEXTCHANGED = CM_BASE + 18;
		public const int CM_MOUSEENTER = CM_BASE + 19;
		public const int CM_MOUSELEAVE = CM_BASE + 20;
		public const int CM_MENUCHANGED = CM_BASE + 21;
		public const int CM_APPKEYDOWN = CM_BASE + 22;
		public const int CM_APPSYSCOMMAND = CM_BASE + 23;
		public const int CM_SHOWINGCHANGED = CM_BASE + 25;
		public const int CM_ENTER = CM_BASE + 26;
		public const int CM_EXIT = CM_BASE + 27;
		public const int CM_DESIGNHITTEST = CM_BASE + 28;
		public const int CM_ICONCHANGED = CM_BASE + 29;
		public const int CM_WANTSPECIALKEY = CM_BASE + 30;
		public const int CM_RELEASE = CM_BASE + 33;
		public const int CM_SHOWHINTCHANGED = CM_BASE + 34;
		public const int CM_PARENTSHOWHINTCHANGED = CM_BASE + 35;
		public const int CM_SYSCOLORCHANGE = CM_BASE + 36;
		public const int CM_WININICHANGE = CM_BASE + 37;
		public const int CM_FONTCHANGE = CM_BASE + 38;
		public const int CM_TIMECHANGE = CM_BASE + 39;
		public const int CM_TABSTOPCHANGED = CM_BASE + 40;
		public const int CM_UIACTIVATE = CM_BASE + 41;
		public const int CM_UIDEACTIVATE = CM_BASE + 42;
		public const int CM_DOCWINDOWACTIVATE = CM_BASE + 43;
		public const int CM_CHILDKEY = CM_BASE + 46;
		/// <summary>
		/// The same rule holds here: 0x130 is plain place 0x30 (48) plus 0x100, so this is 0xB130.
		/// CM_PARENTFONTCHANGED (place 8) and CM_DOCKNOTIFICATION (place 0x42, 66) are built the
		/// same way.
		/// </summary>
		public const int CM_HINTSHOW = CM_BASE + 0x130;
		public const int CM_RECREATEWND = CM_BASE + 51;
		public const int CM_INVALIDATE = CM_BASE + 52;
		public const int CM_SYSFONTCHANGED = CM_BASE + 53;
		public const int CM_CHANGED = CM_BASE + 55;
		public const int CM_BORDERCHANGED = CM_BASE + 59;
		public const int CM_BIDIMODECHANGED = CM_BASE + 60;
		public const int CM_PARENTBIDIMODECHANGED = CM_BASE + 61;
		public const int CM_ALLCHILDRENFLIPPED = CM_BASE + 62;
		public const int CM_DOCKNOTIFICATION = CM_BASE + 0x142;
		public const int CM_MOUSEWHEEL = CM_BASE + 67;
		public const int CM_ISSHORTCUT = CM_BASE + 68;
		public const int CM_UPDATEACTIONS = CM_BASE + 69;
		public const int CM_SETACTIVECONTROL = CM_BASE + 71;
		public const int CM_POPUPHWNDDESTROY = CM_BASE + 72;
		public const int CM_CREATEPOPUP = CM_BASE + 73;
		public const int CM_DESTROYHANDLE = CM_BASE + 74;

		/// <summary>
		/// Each CN_* is CN_BASE plus the standard Windows message it reflects: 0x0111 is
		/// WM_COMMAND, 0x0100 WM_KEYDOWN, 0x004E WM_NOTIFY, and 0x0132 to 0x0138 the WM_CTLCOLOR*
		/// family. The listing order here is not numeric order.
		/// </summary>
		public const int CN_COMMAND = CN_BASE + 0x0111;
		public const int CN_CTLCOLORBTN = CN_BASE + 0x0135;
		public const int CN_CTLCOLORDLG = CN_BASE + 0x0136;
		public const int CN_CTLCOLOREDIT = CN_BASE + 0x0133;
		public const int CN_CTLCOLORLISTBOX = CN_BASE + 0x0134;
		public const int CN_CTLCOLORMSGBOX = CN_BASE + 0x0132;
		public const int CN_CTLCOLORSCROLLBAR = CN_BASE + 0x0137;
		public const int CN_CTLCOLORSTATIC = CN_BASE + 0x0138;
		public const int CN_DRAWITEM = CN_BASE + 0x002B;
		public const int CN_HSCROLL = CN_BASE + 0x0114;
		public const int CN_VSCROLL = CN_BASE + 0x0115;
		public const int CN_KEYDOWN = CN_BASE + 0x0100;
		public const int CN_KEYUP = CN_BASE + 0x0101;
		public const int CN_CHAR = CN_BASE + 0x0102;
		public const int CN_SYSKEYDOWN = CN_BASE + 0x0104;
		public const int CN_SYSCHAR = CN_BASE + 0x0106;
		public const int CN_NOTIFY = CN_BASE + 0x004E;

		/// <summary>
		/// These equal the TCursor members, so callers can write Unit.crDefault instead of naming
		/// the enum.
		/// </summary>
		public const TCursor crDefault = TCursor.crDefault;
		public const TCursor crArrow = TCursor.crArrow;
	}
}
