/*
 * Implements shared behaviour for a combo box control that wraps a native combo window and its
 * child edit and list windows. The constructor creates window-procedure thunks for EditWndProc and
 * ListWndProc, and both pass messages into ComboWndProc. ComboWndProc runs form focus checks, key
 * events, hints and popup handling, then calls the child's saved original procedure. CN_COMMAND
 * notifications raise Change, Select, DropDown and CloseUp, and AdjustDropDown sizes the list
 * after DropDown. While the component loads, ItemIndex is kept in FItemIndex and applied in
 * Loaded; otherwise it is read from and written to the native window.
 */
namespace Elrevia.Vcl.StdCtrls {
	using Elrevia.Vcl;
	using Elrevia.Vcl.Controls;
	using Elrevia.Vcl.Messages;
	using Elrevia.Vcl.Types;
	using Elrevia.Vcl.Graphics;
	using Elrevia.Vcl.Forms;
	using Elrevia.Vcl.Windows;
	using Elrevia.Vcl.StdCtrls;
	using Elrevia.Vcl.SysUtils;
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.WinUtils;
	using Elrevia.Delphi.System;
	using System.Runtime.InteropServices;
	
	public abstract class TCustomCombo : TCustomListControl {
		private const int WM_CREATE = 1;
		private const int WM_SIZE = 5;
		private const int WM_SETFOCUS = 7;
		private const int WM_KILLFOCUS = 8;
		private const int WM_CANCELMODE = 31;
		private const int WM_DRAWITEM = 43;
		private const int WM_MEASUREITEM = 44;
		private const int WM_DELETEITEM = 45;
		private const int WM_SETFONT = 48;
		private const int WM_NCHITTEST = 132;
		private const int WM_GETDLGCODE = 135;
		private const int WM_KEYDOWN = 256;
		private const int WM_KEYUP = 257;
		private const int WM_CHAR = 258;
		private const int WM_SYSKEYDOWN = 260;
		private const int WM_SYSKEYUP = 261;
		private const int WM_SYSCOMMAND = 274;
		private const int WM_CTLCOLORMSGBOX = 306;
		private const int WM_CTLCOLOREDIT = 307;
		private const int WM_CTLCOLORLISTBOX = 308;
		private const int WM_CTLCOLORBTN = 309;
		private const int WM_CTLCOLORDLG = 310;
		private const int WM_CTLCOLORSCROLLBAR = 311;
		private const int WM_CTLCOLORSTATIC = 312;
		private const int WM_MOUSEMOVE = 512;
		private const int WM_LBUTTONDOWN = 513;
		private const int WM_LBUTTONUP = 514;
		private const int WM_LBUTTONDBLCLK = 515;
		private const int WM_RBUTTONUP = 517;
		private const int EM_SETMARGINS = 211;
		private const int CB_GETEDITSEL = 320;
		private const int CB_LIMITTEXT = 321;
		private const int CB_SETEDITSEL = 322;
		private const int CB_GETCURSEL = 327;
		private const int CB_SETCURSEL = 334;
		private const int CB_SHOWDROPDOWN = 335;
		private const int CB_GETDROPPEDSTATE = 343;
		private const int CM_CTL3DCHANGED = 45072;
		private const int CM_CANCELMODE = 45316;
		private const int CN_KEYDOWN = 48384;
		private const int CN_CHAR = 48386;
		private const int CN_SYSKEYDOWN = 48388;
		private const int CN_SYSCHAR = 48390;
		private const int CN_COMMAND = 48401;
		private const int CBN_SELCHANGE = 1;
		private const int CBN_DBLCLK = 2;
		private const int CBN_SETFOCUS = 3;
		private const int CBN_KILLFOCUS = 4;
		private const int CBN_EDITCHANGE = 5;
		private const int CBN_DROPDOWN = 7;
		private const int CBN_CLOSEUP = 8;
		private const int DLGC_WANTALLKEYS = 4;
		private const int HTTRANSPARENT = -1;
		private const int EC_LEFTMARGIN = 1;
		private const int EC_RIGHTMARGIN = 2;
		private const int SWP_NOSIZE = 1;
		private const int SWP_NOMOVE = 2;
		private const int SWP_NOZORDER = 4;
		private const int SWP_NOREDRAW = 8;
		private const int SWP_NOACTIVATE = 16;
		private const int SWP_SHOWWINDOW = 64;
		private const int SWP_HIDEWINDOW = 128;
		/// <summary>
		/// A TControlCanvas bound to this control in the constructor and released with FreeAndNil
		/// in Dispose.
		/// </summary>
		internal TCanvas FCanvas;
		/// <summary>
		/// Character limit for the edit part. SetMaxLength keeps it at zero or above, and CreateWnd
		/// sends it again with CB_LIMITTEXT every time the window is created.
		/// </summary>
		internal int FMaxLength;
		/// <summary>
		/// Maximum number of rows AdjustDropDown sizes the list for; the constructor sets it to 8.
		/// </summary>
		internal int FDropDownCount;
		/// <summary>
		/// Used as the selected index only while csLoading is set; -1 means no selection, and
		/// Loaded applies any other value.
		/// </summary>
		internal int FItemIndex;
		internal TNotifyEvent FOnChange;
		internal TNotifyEvent FOnSelect;
		internal TNotifyEvent FOnDropDown;
		internal TNotifyEvent FOnCloseUp;
		internal int FItemHeight;
		internal TStrings FItems;
		/// <summary>
		/// Child window handles. CreateWnd and DestroyWindowHandle reset them to zero, and Focused
		/// compares GetFocus against the edit and list handles.
		/// </summary>
		protected internal uint FEditHandle;
		protected internal uint FListHandle;
		protected internal uint FDropHandle;
		/// <summary>
		/// Holds the two thunks made in the constructor; Dispose frees them and sets this to null.
		/// </summary>
		protected internal TComboChildren FChildInstances;
		/// <summary>
		/// Original child procedures; ComboWndProc passes unhandled messages to them through
		/// CallWindowProc.
		/// </summary>
		protected internal System.IntPtr FDefEditProc;
		protected internal System.IntPtr FDefListProc;
		/// <summary>
		/// True only during the resizing SetWindowPos in AdjustDropDown, so WndProc sends the
		/// resulting WM_SIZE straight to DefaultHandler.
		/// </summary>
		protected internal bool FDroppingDown;
		/// <summary>
		/// Cleared before DropDown runs and set by CBN_SETFOCUS or CBN_KILLFOCUS, so a true value
		/// afterwards means focus moved during the OnDropDown handler.
		/// </summary>
		protected internal bool FFocusChanged;
		protected internal bool FIsFocused;
		/// <summary>
		/// Reset to -1 by the constructor and by Clear.
		/// </summary>
		protected internal int FSaveIndex;
		/// <summary>
		/// Subclasses supply the strings class, the item height and the item count; ItemHeight,
		/// ItemCount and GetCount read their values through these.
		/// </summary>
		[return: Elrevia.Delphi.System.TAliasType(typeof(TCustomComboBoxStringsClass))]
		protected internal abstract TCustomComboBoxStrings.MetaTCustomComboBoxStrings GetItemsClass();
		protected internal abstract int GetItemHt();
		protected internal abstract int GetItemCount();
		/// <summary>
		/// Returns null once Dispose has cleared FChildInstances.
		/// </summary>
		internal TFNWndProc GetEditInstance() {
			if (FChildInstances != null) return FChildInstances.FEditInstance;
			return null;
		}
		internal TFNWndProc GetListInstance() {
			if (FChildInstances != null) return FChildInstances.FListInstance;
			return null;
		}
		/// <summary>
		/// Lets the default handler create the native window, then copies any non-empty WindowText
		/// into it with SetWindowText.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_CREATE)]
		public virtual void WMCreate(ref Elrevia.Vcl.Messages.TWMCreate Message) {
			{
				// The message is boxed so DefaultHandler can take it by ref, then unboxed so any
				// change made to it reaches the caller's Message.
				object tempRef_ref = (object) Message;
				DefaultHandler(ref tempRef_ref);
				Message = ((Elrevia.Vcl.Messages.TWMCreate) tempRef_ref);
			};
			if (Elrevia.Delphi.System.Unit.WStrCmp(WindowText, "") != 0) Elrevia.Vcl.Windows.Unit.SetWindowText(Handle, WindowText);
		}
		/// <summary>
		/// Closes the drop-down list whenever another control sends cancel mode; a cancel-mode
		/// message sent by this combo itself is ignored.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(CM_CANCELMODE)]
		public virtual void CMCancelMode(ref Elrevia.Vcl.Controls.TCMCancelMode Message) {
			if (!object.Equals(Message.Sender, this)) Perform(CB_SHOWDROPDOWN, 0, 0);
		}
		[Elrevia.Delphi.System.MessageMethod(CM_CTL3DCHANGED)]
		public virtual void CMCtl3DChanged(ref TMessage Message) {
			// With new-style controls the window is recreated so it takes the changed 3D setting.
			if (Elrevia.Vcl.Controls.Unit.NewStyleControls) RecreateWnd();
			base.CMCtl3DChanged(ref Message);
		}
		[Elrevia.Delphi.System.MessageMethod(CN_COMMAND)]
		public virtual void CNCommand(ref Elrevia.Vcl.Messages.TWMCommand Message) {
			switch (Message.NotifyCode) {
				case CBN_DBLCLK:
					DblClick();
					break;
				case CBN_EDITCHANGE:
					Change();
					break;
				// If the OnDropDown handler moved focus, FFocusChanged is now true. WM_CANCELMODE
				// is then posted, and if the combo lost focus, CB_SHOWDROPDOWN with 0 is posted as
				// well to close the list.
				case CBN_DROPDOWN:
					FFocusChanged = false;
					DropDown();
					AdjustDropDown();
					if (FFocusChanged) {
						Elrevia.Vcl.Windows.Unit.PostMessage(Handle, WM_CANCELMODE, 0, 0);
						if (!FIsFocused) Elrevia.Vcl.Windows.Unit.PostMessage(Handle, CB_SHOWDROPDOWN, 0, 0);
					}
					break;
				case CBN_SELCHANGE:
					// Text is copied from Items first, so the Click and Select handlers see the
					// new selection; index -1 raises nothing.
					if (ItemIndex != (-1)) {
						Text = Items.get_Strings(ItemIndex);
						Click();
						Select();
					}
					break;
				case CBN_CLOSEUP:
					CloseUp();
					break;
				// FIsFocused follows the native focus notifications and is what the drop-down case
				// checks.
				case CBN_SETFOCUS:
					FIsFocused = true;
					FFocusChanged = true;
					SetIme();
					break;
				case CBN_KILLFOCUS:
					FIsFocused = false;
					FFocusChanged = true;
					ResetIme();
					break;
			}
		}
		[Elrevia.Delphi.System.MessageMethod(WM_DRAWITEM)]
		public virtual void WMDrawItem(ref Elrevia.Vcl.Messages.TWMDrawItem Message) {
			{
				object tempRef_ref5 = (object) Message;
				DefaultHandler(ref tempRef_ref5);
				Message = ((Elrevia.Vcl.Messages.TWMDrawItem) tempRef_ref5);
			};
		}
		[Elrevia.Delphi.System.MessageMethod(WM_MEASUREITEM)]
		public virtual void WMMeasureItem(ref Elrevia.Vcl.Messages.TWMMeasureItem Message) {
			{
				object tempRef_ref6 = (object) Message;
				DefaultHandler(ref tempRef_ref6);
				Message = ((Elrevia.Vcl.Messages.TWMMeasureItem) tempRef_ref6);
			};
		}
		[Elrevia.Delphi.System.MessageMethod(WM_DELETEITEM)]
		public virtual void WMDeleteItem(ref Elrevia.Vcl.Messages.TWMDeleteItem Message) {
			{
				object tempRef_ref7 = (object) Message;
				DefaultHandler(ref tempRef_ref7);
				Message = ((Elrevia.Vcl.Messages.TWMDeleteItem) tempRef_ref7);
			};
		}
		[Elrevia.Delphi.System.MessageMethod(WM_GETDLGCODE)]
		public virtual void WMGetDlgCode(ref Elrevia.Vcl.Messages.TWMNoParams Message) {
			{
				object tempRef_ref8 = (object) Message;
				DefaultHandler(ref tempRef_ref8);
				Message = ((Elrevia.Vcl.Messages.TWMNoParams) tempRef_ref8);
			};
			// While the list is open, DLGC_WANTALLKEYS is added to the default code so the combo
			// receives every key instead of dialog navigation.
			if (DroppedDown) Message.Result = Message.Result | DLGC_WANTALLKEYS;
		}
		/// <summary>
		/// Clamps the row count between 1 and DropDownCount. For example, with 20 items,
		/// DropDownCount 8, ItemHeight 16 and Height 25, n is 8 and the height is 16*8+25+2 = 155.
		/// With 0 items, n is 1 and the height is 43. The first call resizes the window while
		/// hidden; the second shows it without resizing.
		/// </summary>
		protected internal virtual void AdjustDropDown() {
			int n;
			n = ItemCount;
			if (n > DropDownCount) n = DropDownCount;
			if (n < 1) n = 1;
			FDroppingDown = true;
			try {
				Elrevia.Vcl.Windows.Unit.SetWindowPos(FDropHandle, 0, 0, 0, Width, ItemHeight * n + Height + 2, SWP_NOMOVE | SWP_NOZORDER | SWP_NOACTIVATE | SWP_NOREDRAW | SWP_HIDEWINDOW);
			} finally {FDroppingDown = false;}
			Elrevia.Vcl.Windows.Unit.SetWindowPos(FDropHandle, 0, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOZORDER | SWP_NOACTIVATE | SWP_NOREDRAW | SWP_SHOWWINDOW);
		}
		/// <summary>
		/// Shared by the edit and list subclass procedures. Any case that returns skips the
		/// original child procedure. Exceptions are passed to Application.HandleException, with
		/// FExceptObject set only for the length of that call.
		/// </summary>
		protected internal virtual void ComboWndProc(ref TMessage Message, [Elrevia.Vcl.Windows.HWND] uint ComboWnd, System.IntPtr ComboProc) {
			Elrevia.Vcl.Forms.TCustomForm Form;
			TWMKey KeyMessage;
			TWMMouse MouseMessage;
			Types.TPoint P;
			try {
				switch (Message.Msg) {
					case WM_SETFOCUS:
						// If the parent form refuses to make this the focused control, the message
						// is swallowed.
						Form = Elrevia.Vcl.Forms.Unit.GetParentForm(this, true);
						if (Form != null && !Form.SetFocusedControl(this)) return;
						break;
					case WM_KILLFOCUS:
						// Focus loss is ignored while the control is in the middle of taking
						// focus.
						if ((ControlState & Elrevia.Vcl.Controls.TControlState.csFocusing) != 0) return;
						break;
					case WM_NCHITTEST:
						// At design time, hit tests report transparent, so mouse input goes past
						// the child window.
						if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csDesigning) != 0) {
							Message.Result = HTTRANSPARENT;
							return;
						}
						break;
					case WM_GETDLGCODE:
						if (DroppedDown) {
							Message.Result = DLGC_WANTALLKEYS;
							return;
						}
						break;
					case WM_MOUSEMOVE:
						Elrevia.Vcl.Forms.Unit.Application.HintMouseMessage(this, ref Message);
						break;
					case WM_RBUTTONUP:
						// The click position is mapped from child coordinates to combo
						// coordinates, and the combo's own WndProc handles the message. The child
						// procedure never sees it.
						if (Unit.HasPopup(this)) {
							MouseMessage = (object) Message as TWMMouse;
							P.X = MouseMessage.Pos.X;
							P.Y = MouseMessage.Pos.Y;
							Elrevia.Vcl.Windows.Unit.MapWindowPoints(ComboWnd, Handle, new Types.TPoint[]{P}, 1);
							MouseMessage.Pos = Elrevia.Vcl.Types.Unit.SmallPoint((short) P.X, (short) P.Y);
							WndProc(ref Message);
							return;
						}
						break;
					case WM_KEYDOWN:
					case WM_SYSKEYDOWN:
						KeyMessage = new TWMKey(Message);
						// Key-down from the list window is not offered to DoKeyDown; from other
						// child windows, a handled key stops here.
						if (ComboWnd != FListHandle && DoKeyDown(ref KeyMessage)) return;
						break;
					case WM_CHAR:
						KeyMessage = new TWMKey(Message);
						if (DoKeyPress(ref KeyMessage)) return;
						// When the character is 13 or 27 and the list is open, the list is closed
						// and the character goes no further.
						if ((KeyMessage.CharCode == 13 || KeyMessage.CharCode == 27) && DroppedDown) {
							DroppedDown = false;
							return;
						}
						break;
					case WM_KEYUP:
					case WM_SYSKEYUP:
						KeyMessage = new TWMKey(Message);
						if (DoKeyUp(ref KeyMessage)) return;
						break;
					// Notification messages go to the combo's WndProc and never to the child
					// procedure.
					case CN_KEYDOWN:
					case CN_CHAR:
					case CN_SYSKEYDOWN:
					case CN_SYSCHAR:
						WndProc(ref Message);
						return;
				}
				// Every message not returned above reaches the original child procedure. The
				// double-click event is raised afterwards when csDoubleClicks is set.
				Message.Result = Elrevia.Vcl.Windows.Unit.CallWindowProc(ComboProc, ComboWnd, (System.UInt32) Message.Msg, Message.WParam, Message.LParam);
				if (Message.Msg == WM_LBUTTONDBLCLK && (ControlStyle & Elrevia.Vcl.Controls.TControlStyle.csDoubleClicks) != 0) DblClick();
			} catch (System.Exception __ex) {
				// Non-Exception objects thrown through the runtime arrive wrapped, so the inner
				// object is taken out before it is stored.
				object E = __ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) __ex).WrappedException : (System.Object)__ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				Elrevia.Vcl.Forms.Unit.Application.HandleException(this);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
		}
		protected internal override void CreateWnd() {
			base.CreateWnd();
			// The edit limit is applied again to each new window, because SetMaxLength only sends
			// it when a handle exists.
			Unit.SendMessage(Handle, CB_LIMITTEXT, FMaxLength, 0);
			FEditHandle = 0;
			FListHandle = 0;
		}
		/// <summary>
		/// WM_SYSCOMMAND goes to the combo's WndProc. Messages from 256 to 264, which include the
		/// key and character messages declared above, are first offered to the parent form's
		/// WantChildKey and dropped if it takes them.
		/// </summary>
		protected internal void EditWndProc(ref TMessage Message) {
			if (Message.Msg == WM_SYSCOMMAND) WndProc(ref Message);
			 else {
				Elrevia.Vcl.Forms.TCustomForm Form;
				if (Message.Msg >= 256 && Message.Msg <= 264) {
					Form = Elrevia.Vcl.Forms.Unit.GetParentForm(this, true);
					if (Form != null && Form.WantChildKey(this, ref Message)) return;
				}
				ComboWndProc(ref Message, FEditHandle, FDefEditProc);
				Elrevia.Vcl.Types.TPoint P;
				switch (Message.Msg) {
					case WM_MOUSEMOVE:
						// Mouse moves in the edit are repeated on the combo with Perform, so its
						// own mouse handling sees them.
						Perform((uint) Message.Msg, Message.WParam, Message.LParam);
						break;
					case WM_SETFONT:
						// After a font change with new-style controls, both edit margins are set
						// with EM_SETMARGINS and a value of 0.
						if (Elrevia.Vcl.Controls.Unit.NewStyleControls) Unit.SendMessage(FEditHandle, EM_SETMARGINS, EC_LEFTMARGIN | EC_RIGHTMARGIN, 0);
						break;
					case WM_LBUTTONDOWN:
					case WM_LBUTTONDBLCLK:
						// For automatic dragging, a WM_LBUTTONUP at the cursor's client position
						// is sent to the edit before BeginDrag starts the drag.
						if (DragMode == Elrevia.Vcl.Controls.TDragMode.dmAutomatic) {
							Elrevia.Vcl.Windows.Unit.GetCursorPos(out P);
							Unit.SendMessage(FEditHandle, WM_LBUTTONUP, 0, Elrevia.Vcl.WinUtils.Unit.PointToLParam(ScreenToClient(P)));
							BeginDrag(false, -1);
						}
						break;
				}
			}
		}
		protected internal override void WndProc(ref TMessage Message) {
			TWMKey KeyMessage;
			TWMMouse MouseMessage;
			object MouseEventMessage;
			// At run time, a left click while not dragging with dmAutomatic is dispatched directly
			// with csLButtonDown set, bypassing base.WndProc. If IsControlMouseMsg handles the
			// click, nothing else runs.
			if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csDesigning) == 0) if (Message.Msg == WM_LBUTTONDOWN || Message.Msg == WM_LBUTTONDBLCLK) if (!Dragging() && DragMode == Elrevia.Vcl.Controls.TDragMode.dmAutomatic) {
				MouseMessage = new TWMMouse(Message);
				if (IsControlMouseMsg(ref MouseMessage)) return;
				ControlState = ControlState | Elrevia.Vcl.Controls.TControlState.csLButtonDown;
				MouseEventMessage = (object) Message;
				Dispatch(ref MouseEventMessage);
				Message = MouseEventMessage as Elrevia.Vcl.Messages.TMessage;
				return;
			}
			switch (Message.Msg) {
				case WM_SIZE:
					// The WM_SIZE caused by AdjustDropDown goes only to DefaultHandler; every
					// other WM_SIZE falls through to base.WndProc.
					if (FDroppingDown) {
						{
							object tempRef_ref9 = (object) Message;
							DefaultHandler(ref tempRef_ref9);
							Message = ((Elrevia.Vcl.Messages.TMessage) tempRef_ref9);
						};
						return;
					}
					break;
				case WM_CHAR:
					KeyMessage = new TWMKey(Message);
					if (DoKeyPress(ref KeyMessage)) return;
					if ((KeyMessage.CharCode == 13 || KeyMessage.CharCode == 27) && DroppedDown) {
						DroppedDown = false;
						return;
					}
					break;
				case WM_CTLCOLOREDIT:
				case WM_CTLCOLORSTATIC:
				case WM_CTLCOLORBTN:
				case WM_CTLCOLORDLG:
				case WM_CTLCOLORMSGBOX:
				case WM_CTLCOLORLISTBOX:
				case WM_CTLCOLORSCROLLBAR:
					// WParam is the device context. Text and background colours are taken from
					// Font and Brush, and the Brush handle is returned as the painting brush.
					Elrevia.Vcl.Windows.Unit.SetTextColor((System.UInt32) Message.WParam, (System.UInt32) Elrevia.Vcl.Graphics.Unit.ColorToRGB(Font.Color));
					Elrevia.Vcl.Windows.Unit.SetBkColor((System.UInt32) Message.WParam, (System.UInt32) Elrevia.Vcl.Graphics.Unit.ColorToRGB(Brush.Color));
					Message.Result = (int) Brush.Handle;
					return;
			}
			base.WndProc(ref Message);
		}
		/// <summary>
		/// A value of zero or less is ignored; any other value is stored and the window is
		/// recreated.
		/// </summary>
		protected internal virtual void SetItemHeight(int Value) {
			if (Value > 0) {
				FItemHeight = Value;
				RecreateWnd();
			}
		}
		/// <summary>
		/// During loading, the cached index is returned; otherwise CB_GETCURSEL is queried, which
		/// gives -1 when nothing is selected.
		/// </summary>
		protected internal override int GetItemIndex() {
			if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csLoading) != 0) return FItemIndex;
			return Unit.SendMessage(Handle, CB_GETCURSEL, 0, 0);
		}
		protected internal bool GetDroppedDown() {
			// Any nonzero dropped state becomes true.
			return -(Unit.SendMessage(Handle, CB_GETDROPPEDSTATE, 0, 0) != 0? 1: 0) != 0;
		}
		/// <summary>
		/// Two 4-byte unmanaged buffers receive the start and end positions; finally frees them
		/// even if the send throws.
		/// </summary>
		protected internal void SendGetEditSel(ref int SelStart, ref int SelEnd) {
			System.IntPtr StartIntPtr = Marshal.AllocHGlobal(4);
			System.IntPtr EndIntPtr = Marshal.AllocHGlobal(4);
			try {
				Unit.SendMessage(Handle, CB_GETEDITSEL, (int) StartIntPtr, (int) EndIntPtr);
				SelStart = Marshal.ReadInt32(StartIntPtr);
				SelEnd = Marshal.ReadInt32(EndIntPtr);
			} finally {
				Marshal.FreeHGlobal(EndIntPtr);
				Marshal.FreeHGlobal(StartIntPtr);
			}
		}
		/// <summary>
		/// For example, a selection from 2 to 7 gives a length of 5; it is 0 when only a caret is
		/// present.
		/// </summary>
		protected internal int GetSelLength() {
			int Dummy1 = 0, Dummy2 = 0;
			SendGetEditSel(ref Dummy1, ref Dummy2);
			return Dummy2 - Dummy1;
		}
		protected internal int GetSelStart() {
			int Dummy1 = 0, Dummy2 = 0;
			SendGetEditSel(ref Dummy1, ref Dummy2);
			return Dummy1;
		}
		protected internal void ListWndProc(ref TMessage Message) {
			ComboWndProc(ref Message, FListHandle, FDefListProc);
		}
		protected internal override void Loaded() {
			base.Loaded();
			// Applies the index cached during loading; -1 leaves the selection alone.
			if (FItemIndex != (-1)) SetItemIndex(FItemIndex);
		}
		/// <summary>
		/// Changed runs before the OnChange handler.
		/// </summary>
		protected internal virtual void Change() {
			Changed();
			if (FOnChange != null) FOnChange(this);
		}
		/// <summary>
		/// With no OnSelect handler, Change runs instead, so OnChange also fires when the user
		/// selects an item.
		/// </summary>
		protected internal virtual void Select() {
			if (FOnSelect != null) FOnSelect(this);
			 else Change();
		}
		protected internal virtual void DropDown() {
			if (FOnDropDown != null) FOnDropDown(this);
		}
		protected internal virtual void CloseUp() {
			if (FOnCloseUp != null) FOnCloseUp(this);
		}
		protected internal override void DestroyWindowHandle() {
			base.DestroyWindowHandle();
			FEditHandle = 0;
			FListHandle = 0;
			FDropHandle = 0;
		}
		protected internal void SetDroppedDown(bool Value) {
			// After opening or closing the list, the client area is invalidated with background
			// erasing.
			Unit.SendMessage(Handle, CB_SHOWDROPDOWN, Value ? 1 : 0, 0);
			Types.TRect R;
			R = ClientRect;
			Elrevia.Vcl.Windows.Unit.InvalidateRect(Handle, ref R, (Elrevia.Delphi.System.LongBool) (-1));
		}
		/// <summary>
		/// Keeps the current start and sets the end to start plus Value; both are cut to 16 bits by
		/// MakeLParam. For example, start 3 and Value 4 select 3 to 7.
		/// </summary>
		protected internal void SetSelLength(int Value) {
			TSelection NewSel = new TSelection();
			SendGetEditSel(ref NewSel.StartPos, ref NewSel.EndPos);
			NewSel.EndPos = NewSel.StartPos + Value;
			Unit.SendMessage(Handle, CB_SETEDITSEL, 0, Elrevia.Vcl.Windows.Unit.MakeLParam((System.UInt16) NewSel.StartPos, (System.UInt16) NewSel.EndPos));
		}
		/// <summary>
		/// Collapses the selection to a caret at Value.
		/// </summary>
		protected internal void SetSelStart(int Value) {
			TSelection NewSel;
			NewSel.StartPos = Value;
			NewSel.EndPos = Value;
			Unit.SendMessage(Handle, CB_SETEDITSEL, 0, Elrevia.Vcl.Windows.Unit.MakeLParam((System.UInt16) NewSel.StartPos, (System.UInt16) NewSel.EndPos));
		}
		protected internal void SetMaxLength(int Value) {
			// Negative values become 0. The limit is sent only when a handle exists; otherwise
			// CreateWnd sends it later.
			if (Value < 0) Value = 0;
			if (FMaxLength != Value) {
				FMaxLength = Value;
				if (HandleAllocated()) Unit.SendMessage(Handle, CB_LIMITTEXT, Value, 0);
			}
		}
		protected internal virtual void SetDropDownCount([In()] int Value) {
			FDropDownCount = Value;
		}
		protected internal override void SetItemIndex([In()] int Value) {
			// During loading, the value is only stored. Afterwards, CB_SETCURSEL is sent only when
			// the value differs from the current selection.
			if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csLoading) != 0) FItemIndex = Value;
			 else if (GetItemIndex() != Value) Unit.SendMessage(Handle, CB_SETCURSEL, Value, 0);
		}
		protected internal virtual void SetItems([In()] TStrings Value) {
			// An existing list keeps its own instance and copies the contents with Assign; with no
			// list yet, the given reference is adopted.
			if (FItems != null) FItems.Assign(Value);
			 else FItems = Value;
		}
		/// <summary>
		/// Disposed_ makes repeated calls do nothing. The window is destroyed first, then the
		/// thunks, then the canvas, and base.Dispose runs last.
		/// </summary>
		public override void Dispose() {
			if (!Disposed_) {
				if (HandleAllocated()) DestroyWindowHandle();
				if (FChildInstances != null) {
					if (FListInstance != null) Elrevia.Vcl.WinUtils.Unit.FreeObjectInstance(FListInstance);
					FChildInstances.FListInstance = null;
					if (FEditInstance != null) Elrevia.Vcl.WinUtils.Unit.FreeObjectInstance(FEditInstance);
					FChildInstances.FEditInstance = null;
					System.GC.SuppressFinalize(FChildInstances);
					
					FChildInstances = null;
				}
				{
					object tempRef_FCanvas = FCanvas;
					Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref tempRef_FCanvas);
					FCanvas = ((Elrevia.Vcl.Graphics.TCanvas) tempRef_FCanvas);
				};
				base.Dispose();
				Disposed_  = true;
			}
		}
		public override void AddItem(string Item, object AObject) {
			Items.AddObject(Item, AObject);
		}
		public override void Clear() {
			// Empties the edit text and the items, and resets FSaveIndex to -1.
			SetTextBuf("");
			FItems.Clear();
			FSaveIndex = -1;
		}
		public override void ClearSelection() {
			ItemIndex = -1;
		}
		public override void CopySelection(Elrevia.Vcl.Controls.TCustomListControl Destination) {
			// Copies the selected string and its associated object; with no selection nothing is
			// added.
			if (ItemIndex != (-1)) Destination.AddItem(Items.get_Strings(ItemIndex), Items.get_Objects(ItemIndex));
		}
		public override void DeleteSelected() {
			if (ItemIndex != (-1)) Items.Delete(ItemIndex);
		}
		/// <summary>
		/// True only when keyboard focus is on the edit or list child, not the combo window itself;
		/// always false without a handle.
		/// </summary>
		public override bool Focused() {
			bool Result = false;
			if (HandleAllocated()) {
				uint Focus;
				Focus = Elrevia.Vcl.Windows.Unit.GetFocus();
				Result = Focus == FEditHandle || Focus == FListHandle? true: false;
			}
			return Result;
		}
		public override int GetCount() {
			return GetItemCount();
		}
		public override void SelectAll() {
			// Selects the whole edit text with a single CB_SETEDITSEL.
			Unit.SendMessage(Handle, CB_SETEDITSEL, 0, (-65536));
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public Elrevia.Vcl.Graphics.TCanvas Canvas {
			get {
				return FCanvas;
			}
		}
		/// <summary>
		/// Writes go through the virtual SetDropDownCount, so subclasses can react to a new count.
		/// </summary>
		protected internal int DropDownCount {
			get {
				return FDropDownCount;
			}
			[param: In()]
			set {
				SetDropDownCount(value);
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public bool DroppedDown {
			get {
				return GetDroppedDown();
			}
			set {
				SetDroppedDown(value);
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public TStrings Items {
			get {
				return FItems;
			}
			[param: In()]
			set {
				SetItems(value);
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public int SelLength {
			get {
				return GetSelLength();
			}
			set {
				SetSelLength(value);
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public int SelStart {
			get {
				return GetSelStart();
			}
			set {
				SetSelStart(value);
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public bool TabStop {
			get {
				return base.TabStop;
			}
			set {
				base.TabStop = value;
			}
		}
		protected internal uint EditHandle {
			[return: Elrevia.Vcl.Windows.HWND]
			get {
				return FEditHandle;
			}
		}
		/// <summary>
		/// Synchronized access to the edit thunk; null after Dispose.
		/// </summary>
		protected internal Elrevia.Vcl.Windows.TFNWndProc FEditInstance {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			get {
				return GetEditInstance();
			}
		}
		protected internal int ItemCount {
			get {
				return GetItemCount();
			}
		}
		protected internal int ItemHeight {
			get {
				return GetItemHt();
			}
			set {
				SetItemHeight(value);
			}
		}
		protected internal uint ListHandle {
			[return: Elrevia.Vcl.Windows.HWND]
			get {
				return FListHandle;
			}
		}
		/// <summary>
		/// Synchronized access to the list thunk; null after Dispose.
		/// </summary>
		protected internal Elrevia.Vcl.Windows.TFNWndProc FListInstance {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			get {
				return GetListInstance();
			}
		}
		protected internal int MaxLength {
			get {
				return FMaxLength;
			}
			set {
				SetMaxLength(value);
			}
		}
		protected internal bool ParentColor {
			get {
				return base.ParentColor;
			}
			set {
				base.ParentColor = value;
			}
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnChange() {
			return FOnChange;
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnChange(TNotifyEvent Value) {
			FOnChange = Value;
		}
		/// <summary>
		/// Each of these events holds a single handler: add replaces it, and remove clears it only
		/// when the same handler is passed.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(false)]
		protected internal event TNotifyEvent OnChange {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				set_OnChange(value);
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				if (get_OnChange() == value) set_OnChange(null);
			}
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnDropDown() {
			return FOnDropDown;
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnDropDown(TNotifyEvent Value) {
			FOnDropDown = Value;
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		protected internal event TNotifyEvent OnDropDown {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				set_OnDropDown(value);
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				if (get_OnDropDown() == value) set_OnDropDown(null);
			}
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnSelect() {
			return FOnSelect;
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnSelect(TNotifyEvent Value) {
			FOnSelect = Value;
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		protected internal event TNotifyEvent OnSelect {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				set_OnSelect(value);
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				if (get_OnSelect() == value) set_OnSelect(null);
			}
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnCloseUp() {
			return FOnCloseUp;
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnCloseUp(TNotifyEvent Value) {
			FOnCloseUp = Value;
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		protected internal event TNotifyEvent OnCloseUp {
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				set_OnCloseUp(value);
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				if (get_OnCloseUp() == value) set_OnCloseUp(null);
			}
		}
		/// <summary>
		/// The constructor sets defaults, and csFramed is included only without new-style controls.
		/// The thunks created here are the ones Dispose frees, and both indexes start at -1.
		/// </summary>
		public TCustomCombo(System.ComponentModel.Component AOwner) : base(AOwner) {
			if (Elrevia.Vcl.Controls.Unit.NewStyleControls) ControlStyle = TControlStyle.csCaptureMouse | TControlStyle.csSetCaption | TControlStyle.csDoubleClicks | TControlStyle.csFixedHeight | TControlStyle.csReflector;
			 else ControlStyle = TControlStyle.csCaptureMouse | TControlStyle.csFramed | TControlStyle.csSetCaption | TControlStyle.csDoubleClicks | TControlStyle.csFixedHeight | TControlStyle.csReflector;
			Width = 145;
			Height = 25;
			TabStop = true;
			ParentColor = false;
			FCanvas = new Elrevia.Vcl.Controls.TControlCanvas();
			(FCanvas as TControlCanvas).Control = this;
			FItemHeight = 16;
			FChildInstances = new TComboChildren();
			FChildInstances.FEditInstance = Elrevia.Vcl.WinUtils.Unit.MakeObjectInstance(new TWndMethod(EditWndProc));
			FChildInstances.FListInstance = Elrevia.Vcl.WinUtils.Unit.MakeObjectInstance(new TWndMethod(ListWndProc));
			FDropDownCount = 8;
			FItemIndex = -1;
			FSaveIndex = -1;
		}
		
		[System.CLSCompliantAttribute(false), System.Runtime.InteropServices.ComVisibleAttribute(false)]
		public class MetaClass : Elrevia.Vcl.Controls.TCustomListControl.MetaTCustomListControl {
			public static readonly TCustomCombo.MetaClass Instance = new TCustomCombo.MetaClass();
			public MetaClass() : base() {
				this.FInstanceTypeHandle = typeof(TCustomCombo).TypeHandle;
				this.FClassParent = Elrevia.Vcl.Controls.TCustomListControl.MetaTCustomListControl.Instance;
			}
			public  override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) {
				return System.Activator.CreateInstance(typeof(TCustomCombo), AOwner);
			}
		}
	}
}
