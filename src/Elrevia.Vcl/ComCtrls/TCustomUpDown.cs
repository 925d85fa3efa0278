/*
 * Wraps the native up-down common control as a windowed control, holding its range, position,
 * increment and style flags in fields so they survive while no window handle exists. CreateWnd
 * pushes those fields to the window once it exists. Setters store the new value and then either
 * send a UDM message to the live window or detach the buddy and call RecreateWnd, so that
 * CreateParams rebuilds the style bits. User-driven changes arrive as CN_NOTIFY delta
 * notifications, which are vetted through DoCanChange, CanChange and the changing events. They
 * also arrive as scroll messages, which fire Click and resync the cached position.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.ImgList;
using static Elrevia.Vcl.Windows.Unit;
using static Elrevia.Vcl.Messages.Unit;
using static Elrevia.Vcl.Controls.Unit;

namespace Elrevia.Vcl.ComCtrls
{
	using Elrevia.Vcl.ComStrs;
	using Elrevia.Vcl.CommCtrl;
	using Elrevia.Vcl.Dialogs;
	using Elrevia.Vcl.Types;
	using static Elrevia.Vcl.ComCtrls.Unit;
	using static Elrevia.Vcl.CommCtrl.Unit;

	public class TCustomUpDown : TWinControl
	{
		internal bool FArrowKeys;
		internal TWinControl FAssociate;
		internal short FMin;
		internal short FMax;
		internal int FIncrement;
		/// <summary>
		/// FNewValue and FNewValueDelta hold the proposed position and its signed step. DoCanChange
		/// writes them just before CanChange reads them.
		/// </summary>
		internal short FNewValue;
		internal short FNewValueDelta;
		internal short FPosition;
		internal bool FThousands;
		internal bool FWrap;
		internal TUDClickEvent FOnClick;
		internal TUDAlignButton FAlignButton;
		internal TUDOrientation FOrientation;
		internal TUDChangingEvent FOnChanging;
		internal TUDChangingEventEx FOnChangingEx;

		/// <summary>
		/// Records the buddy's width and left, attaches it, then grows it and shifts it by the
		/// opposite of whatever the native control changed. Example: width 100, left 10 becomes
		/// width 84 after attaching, so it is set to 116. Both callers send UDM_SETBUDDY again
		/// right after this, so an equal second shrink brings it back to 100.
		/// </summary>
		internal void UndoAutoResizing(TWinControl Value)
		{
			int LAutoW;
			int LAutoL;
			int LDelta;
			int LDeltaX;
			LAutoW = Value.Width;
			LAutoL = Value.Left;
			SendMessage(Handle, (uint)UDM.UDM_SETBUDDY, (int)Value.Handle, 0);
			LDelta = LAutoW - Value.Width;
			LDeltaX = Value.Left - LAutoL;
			Value.Width = LAutoW + LDelta;
			Value.Left = LAutoL - LDeltaX;
		}

		/// <summary>
		/// Walks the class parent chain comparing names as strings, so descendants of a class with
		/// that name match without a reference to its type.
		/// </summary>
		private static bool IsClass(TMetaClass ClassType, string Name)
		{
			while (ClassType != null)
			{
				if (TObjectHelper.ClassNameIs(ClassType, Name))
					return true;
				ClassType = TObjectHelper.ClassParent(ClassType);
			}
			return false;
		}

		/// <summary>
		/// Parent must be set whenever Value is non-null, because its controls are scanned. A
		/// control already held as associate by a sibling up-down raises an exception before any
		/// state changes.
		/// </summary>
		internal void SetAssociate(TWinControl Value)
		{
			if (Value != null)
			{
				// A control that is already the associate of another TCustomUpDown component
				// cannot be an associate of this TCustomUpDown component
				for (int i = 0, stop = Parent.ControlCount - 1; i <= stop; i++)
					if (((Object)Parent.get_Controls(i) is TCustomUpDown) && !object.Equals(Parent.get_Controls(i), this) && object.Equals(((TCustomUpDown)Parent.get_Controls(i)).Associate, Value))
						throw ExceptionHelper.CreateFmt(Elrevia.Delphi.System.Unit.TypeHandleToClass(typeof(Exception).TypeHandle), Elrevia.Delphi.System.Unit.LoadResString(typeof(ComStrs.Unit), ComStrs.Unit.sUDAssociated), new object[] { Value.Name, Parent.get_Controls(i).Name });
			}
			// The current buddy is always detached first, so a Value rejected below leaves
			// Associate null rather than unchanged.
			if (FAssociate != null)
			{
				if (HandleAllocated())
					SendMessage(Handle, (uint)UDM.UDM_SETBUDDY, 0, 0);
				FAssociate = null;
			}
			// Only a control on the same parent and not of an excluded kind is accepted; any other
			// value is dropped silently.
			if ((Value != null) && object.Equals(Value.Parent, Parent) && !(Value is TCustomUpDown) && !(Value is TCustomTreeView) && !(Value is TCustomListView) && !IsClass(Value.ClassType(), "TDBEdit") && !IsClass(Value.ClassType(), "TDBMemo"))
				{
					if (HandleAllocated())
					{
						UndoAutoResizing(Value);
						SendMessage(Handle, (uint)UDM.UDM_SETBUDDY, (int)Value.Handle, 0);
					}
					FAssociate = Value;
					// Writes the current position into an edit buddy straight away, so it shows
					// the value before any change.
					if (Value is TCustomEdit)
						((TCustomEdit)Value).Text = SysUtils.Unit.IntToStr(FPosition);
				}
		}

		/// <summary>
		/// With a live window the position is read back from the control and cached in FPosition.
		/// The cast keeps only the low 16 bits of the result.
		/// </summary>
		internal short GetPosition()
		{
			short Result;
			if (HandleAllocated())
			{
				Result = (short)(uint)SendMessage(Handle, (uint)UDM.UDM_GETPOS, 0, 0);
				FPosition = Result;
			}
			else
				Result = FPosition;
			return Result;
		}

		/// <summary>
		/// UDM_SETRANGE packs Max into the low word and Min into the high word. For example, Min -5
		/// becomes 0xFFFB in the high word. Nothing here checks that Min is at most Max.
		/// </summary>
		internal void SetMin(short Value)
		{
			if (Value != FMin)
			{
				FMin = Value;
				if (HandleAllocated())
					SendMessage(Handle, (uint)UDM.UDM_SETRANGE, 0, MakeLong((ushort)FMax, (ushort)FMin));
			}
		}

		internal void SetMax(short Value)
		{
			if (Value != FMax)
			{
				FMax = Value;
				if (HandleAllocated())
					SendMessage(Handle, (uint)UDM.UDM_SETRANGE, 0, MakeLong((ushort)FMax, (ushort)FMin));
			}
		}

		/// <summary>
		/// Fetches the first acceleration entry, replaces only its increment and writes it back, so
		/// that entry's time threshold is kept.
		/// </summary>
		internal void SetIncrement(int Value)
		{
			_UDACCEL[] LAccelA = new _UDACCEL[1];
			int I;
			if (Value != FIncrement)
			{
				FIncrement = Value;
				if (HandleAllocated())
				{
					object LAccel = LAccelA[0];
					I = SendGetStructMessage(Handle, (uint)UDM.UDM_GETACCEL, 1, ref LAccel, false);
					LAccelA[0] = (_UDACCEL)LAccel;
					LAccelA[0].nInc = (uint)Value;
					SendStructMessage(Handle, (uint)UDM.UDM_SETACCEL, 1, LAccelA[0]);
				}
			}
		}

		/// <summary>
		/// At design time the change is applied without consulting CanChange. At run time a handler
		/// that refuses the change leaves FPosition untouched.
		/// </summary>
		internal void SetPosition(short Value)
		{
			if ((Value != FPosition) && ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != (TComponentState)0 || DoCanChange(Value, (short)(Value - FPosition))))
			{
				FPosition = Value;
				// Only at design time is an edit buddy's text written directly here.
				if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != (TComponentState)0) && (FAssociate != null) && (FAssociate is TCustomEdit))
					((TCustomEdit)FAssociate).Text = SysUtils.Unit.IntToStr(FPosition);
				if (HandleAllocated())
					SendMessage(Handle, (uint)UDM.UDM_SETPOS, 0, MakeLong((ushort)FPosition, 0));
			}
		}

		/// <summary>
		/// Alignment, orientation, arrow keys, thousands and wrap are window styles chosen in
		/// CreateParams. Each of these setters detaches the buddy and recreates the window, and
		/// CreateWnd then reattaches FAssociate.
		/// </summary>
		internal void SetAlignButton(TUDAlignButton Value)
		{
			if (Value != FAlignButton)
			{
				FAlignButton = Value;
				if (HandleAllocated())
					SendMessage(Handle, (uint)UDM.UDM_SETBUDDY, 0, 0);
				RecreateWnd();
			}
		}

		/// <summary>
		/// Outside loading and updating, width and height are swapped, so a 16 by 24 control
		/// becomes 24 by 16.
		/// </summary>
		internal void SetOrientation(TUDOrientation Value)
		{
			if (Value != FOrientation)
			{
				FOrientation = Value;
				if ((TComponentHelper.get_ComponentState(this) & (TComponentState.csLoading | TComponentState.csUpdating)) == (TComponentState)0)
					SetBounds(Left, Top, Height, Width);
				if (HandleAllocated())
					SendMessage(Handle, (uint)UDM.UDM_SETBUDDY, 0, 0);
				RecreateWnd();
			}
		}

		internal void SetArrowKeys(bool Value)
		{
			if (Value != FArrowKeys)
			{
				FArrowKeys = Value;
				if (HandleAllocated())
					SendMessage(Handle, (uint)UDM.UDM_SETBUDDY, 0, 0);
				RecreateWnd();
			}
		}

		internal void SetThousands(bool Value)
		{
			if (Value != FThousands)
			{
				FThousands = Value;
				if (HandleAllocated())
					SendMessage(Handle, (uint)UDM.UDM_SETBUDDY, 0, 0);
				RecreateWnd();
			}
		}

		internal void SetWrap(bool Value)
		{
			if (Value != FWrap)
			{
				FWrap = Value;
				if (HandleAllocated())
					SendMessage(Handle, (uint)UDM.UDM_SETBUDDY, 0, 0);
				RecreateWnd();
			}
		}

		/// <summary>
		/// On a right-to-left flip, udRight becomes udLeft and any other alignment becomes udRight.
		/// </summary>
		[MessageMethod(CM_ALLCHILDRENFLIPPED)]
		internal virtual void CMAllChildrenFlipped(ref TMessage Message)
		{
			if (FAlignButton == TUDAlignButton.udRight)
				SetAlignButton(TUDAlignButton.udLeft);
			else
				SetAlignButton(TUDAlignButton.udRight);
		}
		/// <summary>
		/// For UDN_DELTAPOS, a result of 0 lets the native control apply the step and 1 cancels it.
		/// The proposed value is iPos plus iDelta; for example, 5 and -1 give 4. Other notification
		/// codes leave Result untouched.
		/// </summary>
		[MessageMethod(CN_NOTIFY)]
		internal virtual void CNNotify(ref TWMNotifyUD Message)
		{
			_NM_UPDOWN LEvent;
			LEvent = Message.NMUpDown;
			if (LEvent.hdr.code == UDN_DELTAPOS)
				if (DoCanChange((short)(LEvent.iPos + LEvent.iDelta), (short)LEvent.iDelta))
					Message.Result = 0;
				else
					Message.Result = 1;
		}
		/// <summary>
		/// The default handler runs first. For scPosition, the new position is then compared with
		/// the cached FPosition to choose the Click direction, and no click fires when they are
		/// equal. The cache is updated afterwards.
		/// </summary>
		[MessageMethod(CN_HSCROLL)]
		internal virtual void WMHScroll(ref TWMScroll Message)
		{
			Object TempObject;
			TempObject = Message as Object;
			DefaultHandler(ref TempObject);
			Message = TempObject as TWMScroll;
			if (Message.ScrollCode == (ushort)TScrollCode.scPosition)
			{
				if (Message.Pos > FPosition)
					Click(TUDBtnType.btNext);
				else if (Message.Pos < FPosition)
					Click(TUDBtnType.btPrev);
				FPosition = Message.Pos;
			}
		}
		/// <summary>
		/// The whole client area is invalidated because CreateParams removes the horizontal and
		/// vertical redraw class styles.
		/// </summary>
		[MessageMethod(WM_SIZE)]
		internal virtual void WMSize(ref TWMSize Message)
		{
			TRect R;
			base.WMSize(ref Message);
			R = ClientRect;
			InvalidateRect(Handle, ref R, (LongBool)0);
		}
		[MessageMethod(CN_VSCROLL)]
		internal virtual void WMVScroll(ref TWMScroll Message)
		{
			Object TempObject;
			TempObject = Message as Object;
			DefaultHandler(ref TempObject);
			Message = TempObject as TWMScroll;
			if (Message.ScrollCode == (ushort)TScrollCode.scPosition)
			{
				if (Message.Pos > FPosition)
					Click(TUDBtnType.btNext);
				else if (Message.Pos < FPosition)
					Click(TUDBtnType.btPrev);
				FPosition = Message.Pos;
			}
		}

		/// <summary>
		/// CanChange takes no parameters, so the proposal is passed through fields that overrides
		/// can read.
		/// </summary>
		protected internal bool DoCanChange(short NewVal, short Delta)
		{
			FNewValue = NewVal;
			FNewValueDelta = Delta;
			return CanChange();
		}

		/// <summary>
		/// The direction is updNone when the step pushes past Min or Max, or when the delta is 0.
		/// Otherwise it follows the sign of the delta. For example, Max 100, value 101 and delta +1
		/// give updNone. Out-of-range values are not refused here. OnChanging runs first, and
		/// OnChangingEx receives its possibly cleared result and may change it.
		/// </summary>
		protected internal virtual bool CanChange()
		{
			TUpDownDirection LDirection;
			bool Result;
			Result = true;
			LDirection = TUpDownDirection.updNone;
			if ((FNewValue < Min) && (FNewValueDelta < 0) || (FNewValue > Max) && (FNewValueDelta > 0))
				LDirection = TUpDownDirection.updNone;
			else if (FNewValueDelta < 0)
				LDirection = TUpDownDirection.updDown;
			else if (FNewValueDelta > 0)
				LDirection = TUpDownDirection.updUp;
			if (FOnChanging != null)
				FOnChanging(this, ref Result);
			if (FOnChangingEx != null)
				FOnChangingEx(this, ref Result, FNewValue, LDirection);
			return Result;
		}

		protected internal override void CreateParams(ref TCreateParams Params)
		{
			// Registers the up-down class before CreateSubClass looks it up.
			InitCommonControl(ICC_UPDOWN_CLASS);
			base.CreateParams(ref Params);
			// Set styles specific to TUpDown
			Params.Style = Params.Style | UDS_SETBUDDYINT;
			if (FAlignButton == TUDAlignButton.udRight)
				Params.Style = Params.Style | UDS_ALIGNRIGHT;
			else
				Params.Style = Params.Style | UDS_ALIGNLEFT;
			if (FOrientation == TUDOrientation.udHorizontal)
				Params.Style = Params.Style | UDS_HORZ;
			if (FArrowKeys)
				Params.Style = Params.Style | UDS_ARROWKEYS;
			if (!FThousands)
				Params.Style = Params.Style | UDS_NOTHOUSANDS;
			if (FWrap)
				Params.Style = Params.Style | UDS_WRAP;
			CreateSubClass(ref Params, WC_UPDOWN);
			Params.WindowClass.style &= ~(CS_HREDRAW | CS_VREDRAW);
			Params.WindowClass.style |= CS_DBLCLKS;
		}

		/// <summary>
		/// The width is saved before the base call and restored after the buddy is attached, since
		/// both can resize this control.
		/// </summary>
		protected internal override void CreateWnd()
		{
			int LWidth;
			_UDACCEL[] LAccelA = new _UDACCEL[1];
			int I;
			LWidth = Width;
			base.CreateWnd();
			if (FAssociate != null)
			{
				UndoAutoResizing(FAssociate);
				SendMessage(Handle, (uint)UDM.UDM_SETBUDDY, (int)FAssociate.Handle, 0);
			}

			Width = LWidth;
			// A fresh window starts without these settings, so range, position and increment are
			// all pushed after the buddy is attached.
			SendMessage(Handle, (uint)UDM.UDM_SETRANGE, 0, MakeLong((ushort)FMax, (ushort)FMin));
			SendMessage(Handle, (uint)UDM.UDM_SETPOS, 0, MakeLong((ushort)FPosition, 0));
			object LAccel = LAccelA[0];
			I = SendGetStructMessage(Handle, (uint)UDM.UDM_GETACCEL, 1, ref LAccel, false);
			LAccelA[0] = (_UDACCEL)LAccel;
			LAccelA[0].nInc = (uint)FIncrement;
			SendStructMessage(Handle, (uint)UDM.UDM_SETACCEL, 1, LAccelA[0]);
		}

		/// <summary>
		/// When the associate is freed, the native buddy link is cut before the field is cleared,
		/// so no freed control stays referenced.
		/// </summary>
		protected internal override void Notification(Component AComponent, TOperation Operation)
		{
			base.Notification(AComponent, Operation);
			if ((Operation == TOperation.opRemove) && object.Equals(AComponent, FAssociate))
			{
				if (HandleAllocated())
					SendMessage(Handle, (uint)UDM.UDM_SETBUDDY, 0, 0);
				FAssociate = null;
			}
		}

		/// <summary>
		/// Fired only from the scroll handlers here, with btNext for a larger position and btPrev
		/// for a smaller one.
		/// </summary>
		protected internal virtual void Click(TUDBtnType Button)
		{
			if (FOnClick != null)
				FOnClick(this, Button);
		}

		protected internal TUDAlignButton AlignButton
		{
			get { return FAlignButton; }
			set { SetAlignButton(value); }
		}

		protected internal bool ArrowKeys
		{
			get { return FArrowKeys; }
			set { SetArrowKeys(value); }
		}

		protected internal TWinControl Associate
		{
			get { return FAssociate; }
			set { SetAssociate(value); }
		}

		protected internal short Min
		{
			get { return FMin; }
			set { SetMin(value); }
		}

		protected internal short Max
		{
			get { return FMax; }
			set { SetMax(value); }
		}

		protected internal int Increment
		{
			get { return FIncrement; }
			set { SetIncrement(value); }
		}

		protected internal TUDOrientation Orientation
		{
			get { return FOrientation; }
			set { SetOrientation(value); }
		}

		/// <summary>
		/// Reads go through GetPosition, so with a window they return the control's live value.
		/// </summary>
		protected internal short Position
		{
			get { return GetPosition(); }
			set { SetPosition(value); }
		}

		protected internal bool Thousands
		{
			get { return FThousands; }
			set { SetThousands(value); }
		}

		protected internal bool Wrap
		{
			get { return FWrap; }
			set { SetWrap(value); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TUDChangingEvent get_OnChanging()
		{
			return FOnChanging;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnChanging(TUDChangingEvent Value)
		{
			FOnChanging = Value;
		}

		/// <summary>
		/// Adding replaces the single stored handler rather than combining with it. Removing clears
		/// it only if the same delegate is passed.
		/// </summary>
		[Browsable(false)]
		protected internal event TUDChangingEvent OnChanging
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnChanging(value); }

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnChanging(), value))
					set_OnChanging(null);
			}

		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TUDChangingEventEx get_OnChangingEx()
		{
			return FOnChangingEx;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnChangingEx(TUDChangingEventEx Value)
		{
			FOnChangingEx = Value;
		}

		[Browsable(false)]
		protected internal event TUDChangingEventEx OnChangingEx
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnChangingEx(value); }

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnChangingEx(), value))
					set_OnChangingEx(null);
			}

		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TUDClickEvent get_OnClick()
		{
			return FOnClick;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnClick(TUDClickEvent Value)
		{
			FOnClick = Value;
		}

		[Browsable(false)]
		protected internal event TUDClickEvent OnClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnClick(value); }

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnClick(), value))
					set_OnClick(null);
			}

		}

		/// <summary>
		/// The size comes from the system scroll-arrow metrics, with height raised by half using
		/// integer division. For example, 17 becomes 25. Defaults are range 0 to 100, step 1,
		/// vertical, right-aligned.
		/// </summary>
		public TCustomUpDown(Component AOwner) : base(AOwner)
		{
			Width = GetSystemMetrics(SM_CXVSCROLL);
			Height = GetSystemMetrics(SM_CYVSCROLL);
			Height += Height / 2;
			FArrowKeys = true;
			FWrap = false;
			FPosition = 0;
			FMin = 0;
			FMax = 100;
			FIncrement = 1;
			FAlignButton = TUDAlignButton.udRight;
			FOrientation = TUDOrientation.udVertical;
			FThousands = true;
			ControlStyle = ControlStyle & ~TControlStyle.csDoubleClicks;
		}
	}
}
