using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Types;

namespace Elrevia.Vcl.Controls
{
	public partial class TControl
	{
		// The window procedure of every control (FWindowProc = WndProc by default; TWinControl.MainWndProc
		// and Perform call it through WindowProc). It lets the designer and the parent form look at
		// the message first, keeps the mouse-button state and the hint timer up to date, then
		// dispatches the message to its [MessageMethod] handler, or to DefaultHandler if none.
		protected internal virtual void WndProc(ref TMessage Message)
		{
			TCustomForm Form;
			// At design time the form designer sees every message first and may consume it.
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
			{
				Form = Elrevia.Vcl.Forms.Unit.GetParentForm(this, true);
				if (Form != null && Form.Designer != null && Form.Designer.IsDesignMsg(this, ref Message))
					return;
			}
			if (Message.Msg >= Elrevia.Vcl.Messages.Unit.WM_KEYFIRST && Message.Msg <= Elrevia.Vcl.Messages.Unit.WM_KEYLAST)
			{
				Form = Elrevia.Vcl.Forms.Unit.GetParentForm(this, true);
				// Key messages go to the parent form first, and processing ends here when
				// WantChildKey returns true.
				if (Form != null && Form.WantChildKey(this, ref Message))
					return;
			}
			else if (Message.Msg >= Elrevia.Vcl.Messages.Unit.WM_MOUSEFIRST && Message.Msg <= Elrevia.Vcl.Messages.Unit.WM_MOUSELAST)
			{
				// a control without csDoubleClicks sees the second click of a double click as a plain click
				if ((FControlStyle & TControlStyle.csDoubleClicks) == 0
					&& (Message.Msg == Elrevia.Vcl.Messages.Unit.WM_LBUTTONDBLCLK
					|| Message.Msg == Elrevia.Vcl.Messages.Unit.WM_RBUTTONDBLCLK
					|| Message.Msg == Elrevia.Vcl.Messages.Unit.WM_MBUTTONDBLCLK))
				{
					// Each double-click code is two above the matching button-down code. The
					// converted message therefore also takes the button-down branch below.
					Message.Msg -= 2;
				}
				if (Message.Msg == Elrevia.Vcl.Messages.Unit.WM_MOUSEMOVE)
				{
					Elrevia.Vcl.Forms.Unit.Application.HintMouseMessage(this, ref Message);
				}
				else if (Message.Msg == Elrevia.Vcl.Messages.Unit.WM_LBUTTONDOWN || Message.Msg == Elrevia.Vcl.Messages.Unit.WM_LBUTTONDBLCLK)
				{
					// In automatic drag mode the button-down starts a drag and returns. No handler
					// sees it, and csLButtonDown stays unset.
					if (FDragMode == TDragMode.dmAutomatic)
					{
						BeginAutoDrag();
						return;
					}
					FControlState = FControlState | TControlState.csLButtonDown;
				}
				else if (Message.Msg == Elrevia.Vcl.Messages.Unit.WM_LBUTTONUP)
				{
					// Cleared on every left-button-up, including the one BeginDrag performs
					// itself.
					FControlState = FControlState & ~TControlState.csLButtonDown;
				}
			}
			else if (Unit.Mouse != null && Unit.Mouse.WheelPresent && Unit.Mouse.RegWheelMessage != 0
				&& Message.Msg == Unit.Mouse.RegWheelMessage)
			{
				// the registered wheel message of old mouse drivers: WParam is the whole delta
				int Delta = Message.WParam;
				TCMMouseWheel WheelMsg = new TCMMouseWheel(Message);
				WheelMsg.ShiftState = Elrevia.Vcl.Forms.Unit.KeyboardStateToShiftState();
				WheelMsg.WheelDelta = (short)Delta;
				MouseWheelHandler(ref Message);
				return;
			}
			else if (Message.Msg == Unit.CM_VISIBLECHANGED)
			{
				// The host dock site is notified before the message handlers act on the change.
				SendDockNotification((uint)Message.Msg, Message.WParam, Message.LParam);
			}
			// Dispatch takes the message as an object by reference, and a handler may hand back
			// another instance. The result is copied back into Message for the caller.
			object BoxedMessage = Message;
			Dispatch(ref BoxedMessage);
			Message = BoxedMessage as TMessage;
		}

		void IControl.WndProc(ref TMessage Msg)
		{
			WndProc(ref Msg);
		}

		[Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Messages.Unit.WM_LBUTTONDOWN)]
		public virtual void WMLButtonDown(ref TWMMouse Message)
		{
			object Msg;

			// Popups and pending states in the parent forms are cancelled before the click is
			// handled.
			SendCancelMode(this);
			Msg = Message;
			DefaultHandler(ref Msg);
			Message = Msg as TWMMouse;
			// With csCaptureMouse, the control keeps receiving mouse messages until the button is
			// released.
			if ((ControlStyle & TControlStyle.csCaptureMouse) != 0)
			{
				MouseCapture = true;
			}

			if ((ControlStyle & TControlStyle.csClickEvents) != 0)
			{
				// csClicked marks a press that may become a Click on release.
				FControlState = FControlState | TControlState.csClicked;
			}

			DoMouseDown(ref Message, TMouseButton.mbLeft, default(TShiftState));
		}

		[Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Messages.Unit.WM_LBUTTONUP)]
		public virtual void WMLButtonUp(ref TWMMouse Message)
		{
			object Msg = Message;
			DefaultHandler(ref Msg);
			Message = Msg as TWMMouse;
			if ((ControlStyle & TControlStyle.csCaptureMouse) != 0)
			{
				MouseCapture = false;
			}

			if ((FControlState & TControlState.csClicked) != 0)
			{
				FControlState = FControlState & ~TControlState.csClicked;
				// Click fires only when the button is released inside the client area.
				if (Elrevia.Vcl.Types.Unit.PtInRect(ClientRect, Elrevia.Vcl.Windows.Unit.SmallPointToPoint(Message.Pos)))
				{
					Click();
				}
			}

			DoMouseUp(ref Message, TMouseButton.mbLeft);
		}

		// FFont.OnChange: the control no longer follows its parent's (or the desktop's) font.
		internal void FontChanged(object Sender)
		{
			// Any change to FFont ends parent and desktop font following. The CM handlers set the
			// flags back after their own changes.
			FParentFont = false;
			FDesktopFont = false;
			// sfFont is set only when the height really changed, and the new height is then
			// remembered.
			if (FFont.Height != FFontHeight)
			{
				FScalingFlags = FScalingFlags | TScalingFlags.sfFont;
				FFontHeight = FFont.Height;
			}
			Perform(Unit.CM_FONTCHANGED, 0, 0);
		}

		// Moves the control into NewDockSite (null: floating on its own; Unit.NullDockSite: out of
		// every site) at ARect, and tells the old and new sites about their changed dock clients.
		public virtual void Dock(TWinControl NewDockSite, TRect ARect)
		{
			// NullDockSite counts as "no host" for the client lists. DoDock still receives the
			// original value, so it can clear the parent.
			TWinControl NewHost = object.Equals(NewDockSite, Unit.NullDockSite) ? null : NewDockSite;
			TWinControl OldHost = FHostDockSite;
			if (!object.Equals(OldHost, NewHost))
			{
				// The client lists change only when the host really changes, so redocking within
				// the same site leaves them untouched.
				if (OldHost != null && OldHost.FDockClients != null)
					OldHost.FDockClients.Remove(this);
				if (NewHost != null && NewHost.FDockClients != null)
					NewHost.FDockClients.Add(this);
			}
			// csDocking stays set through DoDock so that WMWindowPosChanged does not recompute
			// dock sizes from intermediate bounds.
			FControlState = FControlState | TControlState.csDocking;
			try
			{
				DoDock(NewDockSite, ref ARect);
				if (!object.Equals(OldHost, NewHost))
				{
					// FHostDockSite switches only after DoDock has moved the control. The new site
					// is told about its client before the old site loses it.
					FHostDockSite = NewHost;
					if (NewHost != null)
						NewHost.DoAddDockClient(this, ARect);
					if (OldHost != null)
						OldHost.DoRemoveDockClient(this);
				}
			}
			finally
			{
				FControlState = FControlState & ~TControlState.csDocking;
			}
		}

		// The rectangle drawn while the control is dragged for docking: where the target's dock
		// manager would put it, the target's client area, or (no target) the control's undocked
		// size around the mouse, keeping the spot it was grabbed by under the cursor.
		protected internal virtual void PositionDockRect(TDragDockObject DragDockObject)
		{
			TRect NewRect;
			TWinControl Target = DragDockObject.DragTarget as TWinControl;
			if (Target != null && Target.UseDockManager && Target.DockManager != null)
			{
				NewRect = DragDockObject.DockRect;
				Target.DockManager.PositionDockRect(this, DragDockObject.DropOnControl, DragDockObject.DropAlign, ref NewRect);
			}
			else if (Target != null)
			{
				NewRect = Target.ClientRect;
				TPoint P = Target.ClientToScreen(NewRect.TopLeft);
				// The target's client area moved to screen coordinates, keeping its width and
				// height.
				NewRect = Elrevia.Vcl.Types.Unit.Bounds(P.X, P.Y, NewRect.Right - NewRect.Left, NewRect.Bottom - NewRect.Top);
			}
			else
			{
				// A floating control keeps its current size; a docked one is drawn at its undocked
				// size.
				int W = Floating ? Width : UndockWidth;
				int H = Floating ? Height : UndockHeight;
				TPoint P = DragDockObject.DragPos;
				// Keeps the grab point under the cursor. For example, W 200, MouseDeltaX 0.25 and
				// DragPos.X 500 give a left edge of 450.
				NewRect = Elrevia.Vcl.Types.Unit.Bounds(P.X - (int)System.Math.Round(W * DragDockObject.MouseDeltaX),
					P.Y - (int)System.Math.Round(H * DragDockObject.MouseDeltaY), W, H);
			}
			DragDockObject.DockRect = NewRect;
		}

		// Links the control to an action (its caption, hint, enabled state and OnClick follow the
		// action), or unlinks it when Value is null.
		protected internal void SetAction(TBasicAction Value)
		{
			if (Value == null)
			{
				if (ActionLink != null)
					ActionLink.Free();
				ActionLink = null;
				FControlStyle = FControlStyle & ~TControlStyle.csActionClient;
			}
			else
			{
				FControlStyle = FControlStyle | TControlStyle.csActionClient;
				if (ActionLink == null)
					ActionLink = GetActionLinkClass().__n44d8890f883820620ec58307(this) as TControlActionLink;
				// An existing link is reused; only the action it points at changes.
				ActionLink.Action = Value;
				ActionLink.set_OnChange(new TNotifyEvent(DoActionChange));
				// Existing control values are checked against defaults only while the action is
				// still loading.
				ActionChange(Value, (TComponentHelper.get_ComponentState(Value) & TComponentState.csLoading) != 0);
				// When the action is destroyed, Notification is called and sets Action to null.
				TComponentHelper.FreeNotification(Value, this);
			}
		}

		TDragMode IControl.DragMode
		{
			get { return GetDragMode(); }
			set { SetDragMode(value); }
		}

		TPopupMenu IControl.PopupMenu
		{
			get { return GetPopupMenu(); }
			set { SetPopupMenu(value); }
		}

		bool IControl.MouseCapture
		{
			get { return GetMouseCapture(); }
			set { SetMouseCapture(value); }
		}
	}
}
