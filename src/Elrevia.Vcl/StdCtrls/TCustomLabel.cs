/*
 * Implements a text label control drawn on its parent's canvas. Property setters store their value
 * and repaint, and those that change the text's extent also re-measure through AdjustBounds.
 * AdjustBounds and Paint both draw through DoDrawText: AdjustBounds measures only, while Paint may
 * measure first for vertical layout and then draw. A focus control gets keyboard focus when the
 * caption's accelerator key is pressed, and free notification clears it when that control is
 * removed. Mouse enter and leave messages are passed on to single stored handlers.
 */
using System;
using System.ComponentModel;

using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Messages;

namespace Elrevia.Vcl.StdCtrls
{

	///	<summary>
	///	Base class for components that display text on a form
	///	</summary>
	public  class TCustomLabel : TGraphicControl
	{

		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class MetaTCustomLabel : TGraphicControl.MetaTGraphicControl
		{
			/// <summary>
			/// Shared meta-class object for TCustomLabel.
			/// </summary>
			public static TCustomLabel.MetaTCustomLabel Instance =
				new Elrevia.Vcl.StdCtrls.TCustomLabel.MetaTCustomLabel();

			/// <summary>
			/// Records the instance type and links to the parent meta-class, forming a class chain.
			/// </summary>
			public MetaTCustomLabel()
			{
				FInstanceTypeHandle = typeof(TCustomLabel).TypeHandle;
				FClassParent = TGraphicControl.MetaTGraphicControl.Instance;
			}

			/// <summary>
			/// Forces TCustomLabel's static constructor to run, which in turn runs Unit's static
			/// constructor, before the meta-class is used.
			/// </summary>
			static MetaTCustomLabel()
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCustomLabel
  				).TypeHandle);
			}

			/// <summary>
			/// Creates a new label owned by AOwner.
			/// </summary>
			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)

			{
				return new Elrevia.Vcl.StdCtrls.TCustomLabel(AOwner);
			}
		}

		static TCustomLabel()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		/// <summary>
		/// Control that receives focus on this label's accelerator key; cleared in Notification
		/// when that control is removed.
		/// </summary>
		internal TWinControl FFocusControl;
		internal TAlignment FAlignment;
		/// <summary>
		/// Auto-size and an ellipsis exclude each other: SetEllipsisPosition clears this flag, and
		/// SetAutoSize resets the ellipsis to epNone.
		/// </summary>
		internal bool FAutoSize;
		internal TTextLayout FLayout;
		internal bool FWordWrap;
		internal bool FShowAccelChar;
		internal TNotifyEvent FOnMouseLeave;
		internal TNotifyEvent FOnMouseEnter;
		internal bool FTransparentSet; // True if the Transparent property is set
		internal TEllipsisPosition FEllipsisPosition;
		internal bool GetTransparent()
		{	
			// A label counts as transparent exactly when csOpaque is absent from ControlStyle.
			return !((ControlStyle & TControlStyle.csOpaque) != 0);
		}

		internal void SetAlignment(TAlignment Value)
		{
			if(FAlignment != Value)
			{
				FAlignment = Value;
				Invalidate();
			}
		}

		internal void SetEllipsisPosition(TEllipsisPosition Value)
		{
			if(FEllipsisPosition != Value)
			{
				FEllipsisPosition = Value;
				// Auto-size is switched off without a re-measure, so the current bounds stay as
				// they are and the ellipsis can trim within them.
				FAutoSize = false;
				Invalidate();
			}
		}

		internal void SetFocusControl(TWinControl Value)
		{
			FFocusControl = Value;
			// Asks Value to notify this label when it is freed, so Notification can drop the
			// reference.
			if(Value != null)
				Value.FreeNotification(this);
		}

		internal void SetShowAccelChar(bool Value)
		{
			if(FShowAccelChar != Value)
			{
				FShowAccelChar = Value;
				Invalidate();
			}
		}

		internal void SetTransparent(bool Value)
		{
			if(Transparent != Value)
			{
				if(Value)
					ControlStyle = ControlStyle & ~TControlStyle.csOpaque;
			
				else
					ControlStyle = ControlStyle | TControlStyle.csOpaque;
			
				Invalidate();
			}
			// Set even when the value is unchanged, so stored_Transparent reports the property as
			// explicitly assigned.
			FTransparentSet = true;
		}

		internal void SetLayout(TTextLayout Value)
		{
			if(FLayout != Value)
			{
				FLayout = Value;
				Invalidate();
			}
		}

		internal void SetWordWrap(bool Value)
		{
			if(FWordWrap != Value)
			{
				FWordWrap = Value;
				// Wrapping changes the measured height, so the bounds are recomputed before the
				// repaint.
				AdjustBounds();
				Invalidate();
			}
		}

		[Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_TEXTCHANGED)]
		public virtual void CMTextChanged(ref TMessage Message)
		{
			Invalidate();
			AdjustBounds();
		}

		[Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_FONTCHANGED)]
		public virtual void CMFontChanged(ref TMessage Message)
		{
			base.CMFontChanged(ref Message);
			AdjustBounds();
		}

		[Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_DIALOGCHAR)]
		public virtual void CMDialogChar(ref TWMKey Message)
		{
			// Handled only when a focus control exists, the label is enabled, accelerators are
			// shown, and the key matches the caption's accelerator.
			if(FFocusControl != null && Enabled && ShowAccelChar && Elrevia.Vcl.Forms.Unit.IsAccel(Message.CharCode, Caption))
				if(FFocusControl.CanFocus())
				{
					FFocusControl.SetFocus();
					// A nonzero result tells the sender that the key was consumed.
					Message.Result = 1;
				}
		}

		[Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_MOUSEENTER)]
		public virtual void CMMouseEnter(ref TMessage Message)
		{
			base.CMMouseEnter(ref Message);
			if(FOnMouseEnter != null)
				FOnMouseEnter(this);
		}

		[Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_MOUSELEAVE)]
		public virtual void CMMouseLeave(ref TMessage Message)
		{
			base.CMMouseLeave(ref Message);
			if(FOnMouseLeave != null)
				FOnMouseLeave(this);
		}

		protected internal virtual  void AdjustBounds()
		{
			// Skipped while the component is being read from a stream, and when auto-size is off.
			if(((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csReading) == 0) && FAutoSize)
			{
				uint DC;
				int NewLeft;
				var Rect = ClientRect;

				// Measures against a screen device context, because the label may not be painted
				// yet. The canvas handle is detached again before the context is released.
				DC = Elrevia.Vcl.Windows.Unit.GetDC(0);

				Canvas.Handle = DC;
				DoDrawText(ref Rect, Elrevia.Vcl.Windows.Unit.DT_EXPANDTABS | Elrevia.Vcl.Windows.Unit.DT_CALCRECT | Elrevia.Vcl.StdCtrls.Unit.LabelWordWraps[FWordWrap ? 1 : 0]);
				Canvas.Handle = 0;

				Elrevia.Vcl.Windows.Unit.ReleaseDC(0, DC);

				NewLeft = Left;
				TAlignment at = FAlignment;

				if(UseRightToLeftAlignment())
					Elrevia.Vcl.Controls.Unit.ChangeBiDiModeAlignment(ref at);

				// Right-justified text keeps its right edge in place. For example, with Left 10,
				// Width 65 and a measured width of 40, NewLeft becomes 10 + 65 - 40 = 35, so the
				// right edge stays at 75.
				if(at == TAlignment.taRightJustify)
					NewLeft += Width - Rect.Right;

				// The measured rectangle's Right and Bottom become the new width and height.
				SetBounds(NewLeft, Top, Rect.Right, Rect.Bottom);
			}
		}

		protected internal virtual  void DoDrawText(ref TRect Rect, int Flags)
		{
			int I, J;
			string Text;
			string EndEllipsis;

			Text = GetLabelText();

			// When measuring empty text, or a caption that is only an accelerator '&', a space is
			// appended so the measurement still yields one line of height.
			if((Flags & Elrevia.Vcl.Windows.Unit.DT_CALCRECT) != 0 && ((Elrevia.Delphi.System.Unit.WStrCmp(Text, "") == 0) || ((FShowAccelChar && Text[0] == '&') && (Text.Length == 1 || Text[1] == '\0'))))
				Text = Text + " ";

			if(!FShowAccelChar)
				Flags = Flags | Elrevia.Vcl.Windows.Unit.DT_NOPREFIX;

			// Adds the right-to-left reading flags that match the control's BiDi mode.
			Flags = DrawTextBiDiModeFlags(Flags);
			Canvas.Font = Font;

			EndEllipsis = null;
			if(FEllipsisPosition != Elrevia.Vcl.StdCtrls.TEllipsisPosition.epNone && !FAutoSize)
			{
				Flags = Flags & ~(Elrevia.Vcl.Windows.Unit.DT_EXPANDTABS | Elrevia.Vcl.Windows.Unit.DT_CALCRECT);
				// Picks the ellipsis flag from the Ellipsis table, indexed by the ellipsis
				// position.
				Flags = Flags | Elrevia.Vcl.StdCtrls.Unit.Ellipsis[(int)
  				FEllipsisPosition];
				// A wrapped end or word ellipsis is built by hand: whole words are dropped from
				// the end until the trimmed text plus "..." fits.
				if(FWordWrap && ((FEllipsisPosition >= Elrevia.Vcl.StdCtrls.TEllipsisPosition.epEndEllipsis) && (FEllipsisPosition <= Elrevia.Vcl.StdCtrls.TEllipsisPosition.epWordEllipsis)))
				{
					TRect TmpRect;

					EndEllipsis = Text;

					do
					{
						TmpRect = Rect;
						// Reserves room for the ellipsis before measuring.
						TmpRect.Right = TmpRect.Right - Canvas.TextWidth("...");
						Elrevia.Vcl.Windows.Unit.DrawText(Canvas.Handle, EndEllipsis, EndEllipsis == null ? 0 : 
     EndEllipsis.Length, ref TmpRect, (uint)(Flags | Elrevia.Vcl.Windows.Unit.DT_CALCRECT));

						I = TmpRect.Bottom - TmpRect.Top;
						// Stops once the wrapped height fits the client height or a single font
						// height.
						if(I <= ClientHeight || I <= Canvas.Font.Height)
							break;

						J = Elrevia.Vcl.SysUtils.Unit
 							.LastDelimiter(" \t", Text);

						if(J == 0)
							J = (Text == null ? 0 : Text.Length);

						--J;
						Text = Elrevia.Delphi.System.Unit.Copy(Text, 1, J);
						EndEllipsis = Text + "...";
					}
					while(Elrevia.Delphi.System.Unit.WStrCmp(Text, "") != 0);
				}

				// The ellipsis text is used only if the trimming loop left some text.
				if(EndEllipsis != null && Elrevia.Delphi.System.Unit.WStrCmp(Text, "") != 0)
					Text = EndEllipsis;
			}

			// A disabled label is drawn twice: first in the highlight colour offset by one pixel
			// down and right, then in the shadow colour at the original position, which gives an
			// embossed look.
			if(!Enabled)
			{
				Elrevia.Vcl.Types.Unit.OffsetRect(ref Rect, 1, 1);
				Canvas.Font.Color = Elrevia.Vcl.Graphics.Unit.clBtnHighlight;

				Elrevia.Vcl.Windows.Unit.DrawText(Canvas.Handle, Text, Text == null ? 0 : Text.Length
, ref Rect, (uint)(Flags));

				Elrevia.Vcl.Types.Unit.OffsetRect(ref Rect, -1, -1);
				Canvas.Font.Color = Elrevia.Vcl.Graphics.Unit.clBtnShadow;

				Elrevia.Vcl.Windows.Unit.DrawText(Canvas.Handle, Text, Text == null ? 0 : Text.Length
, ref Rect, (uint)(Flags));
			}

			else
			{
				Elrevia.Vcl.Windows.Unit.DrawText(Canvas.Handle, Text, Text == null ? 0 : 
  				Text.Length, ref Rect, (uint)(Flags));
			}
		}

		/// <summary>
		/// The text to draw; descendants can override this to show something other than Caption.
		/// </summary>
		protected internal virtual  string GetLabelText()
		{
			return Caption;
		}

		protected internal override  void Loaded()
		{
			base.Loaded();
			// Bounds are measured once streaming has finished, since AdjustBounds is skipped while
			// reading.
			AdjustBounds();
		}

		protected internal override  void Notification(System.ComponentModel.Component AComponent, TOperation Operation)
		{
			base.Notification(AComponent, Operation);
			if(Operation == TOperation.opRemove && object.Equals(AComponent, FFocusControl))
				FFocusControl = null;
		}

		protected internal override  void Paint()
		{
			TCanvas Canvas;
			var Rect = new TRect();
			int Flags;

			Canvas = this.Canvas;

			// An opaque label fills its background with Color. The brush is then cleared so the
			// text draws without a background box.
			if(!Transparent)
			{
				Canvas.Brush.Color = Color;
				Canvas.Brush.Style = TBrushStyle.bsSolid;
				Canvas.FillRect(ClientRect);
			}

			Canvas.Brush.Style = TBrushStyle.bsClear;
			Rect = ClientRect;

			Flags = Elrevia.Vcl.Windows.Unit.DT_EXPANDTABS | Elrevia.Vcl.StdCtrls.Unit.LabelWordWraps[FWordWrap ? 1 : 0] | Elrevia.Vcl.StdCtrls.Unit.LabelAlignments[(int)
  				FAlignment];

			// For bottom or centre layout, the text is measured first and the drawing rectangle is
			// shifted down. For example, with Height 17 and a measured bottom of 13, centring
			// shifts it by (17 - 13) / 2 = 2.
			if(FLayout != TTextLayout.tlTop)
			{
				var textBounds = Rect;
				DoDrawText(ref textBounds, Flags | Elrevia.Vcl.Windows.Unit.DT_CALCRECT);

				if(FLayout == TTextLayout.tlBottom)
					Elrevia.Vcl.Types.Unit.OffsetRect(ref Rect, 0, Height - textBounds.Bottom);
				else
					Elrevia.Vcl.Types.Unit.OffsetRect(ref Rect, 0, (Height - textBounds.Bottom) / 2);
			}

			DoDrawText(ref Rect, Flags);
		}

		protected internal override  void SetAutoSize(bool Value)
		{
			if(FAutoSize != Value)
			{
				FAutoSize = Value;
				// Turning auto-size on or off always resets the ellipsis to epNone.
				FEllipsisPosition = Elrevia.Vcl.StdCtrls.TEllipsisPosition.epNone;
				AdjustBounds();
			}
		}

		protected internal new TAlignment Alignment
		{
			get
			{
				return FAlignment;
			}

			set
			{
				SetAlignment(value);
			}
		}
		protected internal new bool AutoSize
		{
			get
			{
				return FAutoSize;
			}

			set
			{
				SetAutoSize(value);
			}
		}
		protected internal TEllipsisPosition EllipsisPosition
		{
			get
			{
				return FEllipsisPosition;
			}

			set
			{
				SetEllipsisPosition(value);
			}
		}
		protected internal TWinControl FocusControl
		{
			get
			{
				return FFocusControl;
			}

			set
			{
				SetFocusControl(value);
			}
		}
		protected internal bool ShowAccelChar
		{
			get
			{
				return FShowAccelChar;
			}

			set
			{
				SetShowAccelChar(value);
			}
		}
		protected internal new bool Transparent
		{
			get
			{
				return GetTransparent();
			}

			set
			{
				SetTransparent(value);
			}
		}
		/// <summary>
		/// Controls streaming: Transparent is written only after it has been explicitly set.
		/// </summary>
		protected internal bool stored_Transparent()
		{
			return FTransparentSet;
		}

		protected internal TTextLayout Layout
		{
			get
			{
				return FLayout;
			}

			set
			{
				SetLayout(value);
			}
		}
		protected internal bool WordWrap
		{
			get
			{
				return FWordWrap;
			}

			set
			{
				SetWordWrap(value);
			}
		}
		public TCustomLabel(System.ComponentModel.Component AOwner)
			: base(AOwner)
		{
			// Defaults to a 65 by 17 label with auto-size and accelerator characters on. It starts
			// transparent when themes are enabled and opaque otherwise.
			ControlStyle = ControlStyle | TControlStyle.csReplicatable;
			Width = 65;
			Height = 17;
			FAutoSize = true;
			FShowAccelChar = true;
			if(Elrevia.Vcl.Themes.Unit.ThemeServices().ThemesEnabled)
				ControlStyle = ControlStyle & ~TControlStyle.csOpaque;
			else
				ControlStyle = ControlStyle | TControlStyle.csOpaque;
		}

		public new string Caption
		{
			get
			{
				return base.Caption;
			}

			set
			{
				base.Caption = value;
			}
		}

		public new bool stored_Caption()
		{
			return base.stored_Caption();
		}


		[System.ComponentModel.Browsable(false)]
		public new TCanvas Canvas
		{
			get
			{
				return base.Canvas;
			}
		}

		/// <summary>
		/// Accessors are synchronized on the instance.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
		public TNotifyEvent get_OnMouseEnter()
		{
			return FOnMouseEnter;
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
		public void set_OnMouseEnter(TNotifyEvent Value)
		{
			FOnMouseEnter = Value;
		}

		/// <summary>
		/// Holds one handler only: adding replaces any earlier handler.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public new event TNotifyEvent OnMouseEnter
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 

			add
			{
				set_OnMouseEnter(value);
			}

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 

			remove
			{
				// Removal clears the handler only if it is the same delegate instance that is
				// stored.
				if(object.ReferenceEquals(get_OnMouseEnter(), value))
					set_OnMouseEnter(null);
			}
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
		public TNotifyEvent get_OnMouseLeave()
		{
			return FOnMouseLeave;
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
		public void set_OnMouseLeave(TNotifyEvent Value)
		{
			FOnMouseLeave = Value;
		}

		/// <summary>
		/// Same single-handler rules as OnMouseEnter.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public new event TNotifyEvent OnMouseLeave
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 

			add
			{
				set_OnMouseLeave(value);
			}

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 

			remove
			{
				if(object.ReferenceEquals(get_OnMouseLeave(), value))
					set_OnMouseLeave(null);
			}
		}
	}
}
