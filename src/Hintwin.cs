/*
 * Shows hint text in a borderless popup window. The window sizes itself to its caption, is kept on
 * the desktop, and may animate in, depending on the system tooltip settings. While ActivateHint
 * runs, FActivating stops CMTextChanged from auto-sizing the window, so the caller's rectangle
 * wins. FLastActive records when the last hint was shown so that hints shown in quick succession
 * skip the animation. Painting is split: NCPaint draws the raised border through a window DC, and
 * Paint draws the wrapped caption inset by 2 pixels.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Themes;
using Elrevia.Vcl.Controls;

namespace Elrevia.Vcl.Controls
{
	public partial class THintWindow: TCustomControl
	{
		/// <summary>
		/// True only while ActivateHint runs; CMTextChanged reads it to skip its own resizing.
		/// </summary>
		internal bool FActivating;
		/// <summary>
		/// GetTickCount value stored in ActivateHint's finally block, even when showing fails.
		/// </summary>
		internal uint FLastActive;

		[Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Messages.Unit.WM_NCHITTEST)]
		internal virtual void WMNCHitTest(ref TWMPosition Message)
		{
			// Returning -1 (HTTRANSPARENT) for every hit test lets mouse input pass to the window
			// underneath.
			Message.Result = -1;
		}

		[Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Messages.Unit.WM_NCPAINT)]
		internal virtual void WMNCPaint(ref TWMNCPaint Message)
		{
			uint DC;
			// A window DC covers the non-client border, which a client DC cannot reach; the
			// finally block releases it even if NCPaint throws.
			DC = Elrevia.Vcl.Windows.Unit.GetWindowDC(Handle);
			try
			{
				NCPaint(DC);
			}
			finally
			{
				Elrevia.Vcl.Windows.Unit.ReleaseDC(Handle, DC);
			}
		}

		[Elrevia.Delphi.System.MessageMethod(Unit.CM_TEXTCHANGED)]
		internal virtual void CMTextChanged(ref TMessage Message)
		{
			base.CMTextChanged(ref Message);
			if (!FActivating)
			{
				// Sizes to the single-line text extent plus padding, e.g. text measuring 80x13
				// gives an 86x17 window.
				Width = Canvas.TextWidth(Caption) + 6;
				Height = Canvas.TextHeight(Caption) + 4;
			}
		}

		protected internal override void CreateParams(ref TCreateParams Params)
		{
			const uint CS_DROPSHADOW = 0x20000;
			base.CreateParams(ref Params);
			// The style is assigned rather than OR'd, so any base style bits are replaced by a
			// bordered popup.
			Params.Style = Elrevia.Vcl.Windows.Unit.WS_POPUP | Elrevia.Vcl.Windows.Unit.WS_BORDER;
			Params.WindowClass.style = Params.WindowClass.style | Elrevia.Vcl.Windows.Unit.CS_SAVEBITS;
			if (Unit.NewStyleControls)
			{
				Params.ExStyle = (uint)Elrevia.Vcl.Windows.Unit.WS_EX_TOOLWINDOW;
			}
			// The drop-shadow class style is added only on Windows 5.1 or later.
			if (Elrevia.Vcl.SysUtils.Unit.CheckWin32Version(5, 1))
			{
				Params.WindowClass.style = Params.WindowClass.style | CS_DROPSHADOW;
			}
			if (Unit.NewStyleControls)
			{
				Params.ExStyle = (uint)Elrevia.Vcl.Windows.Unit.WS_EX_TOOLWINDOW;
			}
			// Runs after ExStyle is set so that the right-to-left bits are added on top of the
			// tool-window style.
			AddBiDiModeExStyle(ref Params.ExStyle);
		}

		protected internal virtual void NCPaint(uint DC)
		{
			TRect R;
			TThemedElementDetails Details;
			// The rectangle starts at 0,0 because the DC passed in is window-relative.
			R = Types.Unit.Rect(0, 0, Width, Height);
			if (!Themes.Unit.ThemeServices().ThemesEnabled)
			{
				Elrevia.Vcl.Windows.Unit.DrawEdge(DC, ref R, (uint)Elrevia.Vcl.Windows.Unit.BDR_RAISEDOUTER, (uint)Elrevia.Vcl.Windows.Unit.BF_RECT);
			}
			else
			{
				Details = Themes.Unit.ThemeServices().GetElementDetails(TThemedWindow.twWindowRoot);
				Themes.Unit.ThemeServices().DrawEdge(DC, Details, R, (uint)Elrevia.Vcl.Windows.Unit.BDR_RAISEDOUTER, (uint)Elrevia.Vcl.Windows.Unit.BF_RECT);
			}
		}

		protected internal override void Paint()
		{
			TRect R;
			R = ClientRect;
			// The 2-pixel inset matches the padding added in CMTextChanged and CalcHintRect.
			R.Left += 2;
			R.Top += 2;
			Canvas.Font.Color = Forms.Unit.Screen.HintFont.Color;
            // DT_NOPREFIX shows '&' literally, and DT_WORDBREAK wraps within the rectangle.
            Elrevia.Vcl.Windows.Unit.DrawText(Canvas.Handle, Caption, -1, ref R, (uint)(Elrevia.Vcl.Windows.Unit.DT_NOPREFIX | Elrevia.Vcl.Windows.Unit.DT_WORDBREAK |
				DrawTextBiDiModeFlagsReadingOnly()));
		}

		[Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Messages.Unit.WM_PRINT)]
		protected internal virtual void WMPrint(ref TMessage Message)
		{
			// The client area is painted into the DC carried in WParam first, then the border is
			// drawn over it.
			PaintTo((uint)Message.WParam, 0, 0);
			NCPaint((uint)Message.WParam);
		}

		public THintWindow(Component AOwner): base(AOwner)
		{
			Color = (TColor)0x80FFFF;
			Canvas.Font = Forms.Unit.Screen.HintFont;
			// A clear brush keeps DrawText from filling a background behind the text.
			Canvas.Brush.Style = TBrushStyle.bsClear;
		}

		public TBiDiMode get_BiDiMode()
		{
			return base.BiDiMode;
		}
		public void set_BiDiMode(TBiDiMode Value)
		{
			base.BiDiMode = Value;
		}
		public bool stored_BiDiMode()
		{
			return base.stored_BiDiMode();
		}

		[return: TCaption]
		public string get_Caption()
		{
			return base.Caption;
		}
		public void set_Caption([In] [TCaption] string Value)
		{
			base.Caption = Value;
		}
		public bool stored_Caption()
		{
			return base.stored_Caption();
		}

		public TColor get_Color()
		{
			return base.Color;
		}
		public void set_Color(TColor Value)
		{
			base.Color = Value;
		}
		public bool stored_Color()
		{
			return base.stored_Color();
		}

		[Browsable(false)]
		public new TCanvas Canvas
		{
			get
			{
				return base.Canvas;
			}
		}

		public TFont get_Font()
		{
			return base.Font;
		}
		public void set_Font(TFont Value)
		{
			base.Font = Value;
		}
		public bool stored_Font()
		{
			return base.stored_Font();
		}

		public virtual void ActivateHint(TRect Rect, [In] string AHint)
		{
			FActivating = true;
			try
			{
				Caption = AHint;
				// Grows the bottom by 4 pixels before applying it; UpdateBoundsRect then sets the
				// Width and Height that the clamps below use.
				Rect.Bottom += 4;
				UpdateBoundsRect(Rect);
				// The bottom and right edges are clamped first and the left edge last, so the left
				// edge wins when the hint is wider than the desktop. For example, DesktopWidth
				// 1024, Width 200 and Left 900 give Left 824.
				if (Rect.Top + Height > Forms.Unit.Screen.DesktopHeight)
				{
					Rect.Top = Forms.Unit.Screen.DesktopHeight - Height;
				}
				if (Rect.Left + Width > Forms.Unit.Screen.DesktopWidth)
				{
					Rect.Left = Forms.Unit.Screen.DesktopWidth - Width;
				}
				if (Rect.Left < Forms.Unit.Screen.DesktopLeft)
				{
					Rect.Left = Forms.Unit.Screen.DesktopLeft;
				}
				if (Rect.Bottom < Forms.Unit.Screen.DesktopTop)
				{
					Rect.Bottom = Forms.Unit.Screen.DesktopTop;
				}
				// SWP_NOACTIVATE keeps focus where it is.
				Elrevia.Vcl.Windows.Unit.SetWindowPos(Handle, 0xFFFFFFFF, Rect.Left, Rect.Top, Width, Height, (uint)Elrevia.Vcl.Windows.Unit.SWP_NOACTIVATE);
				// Animation is considered only when more than 250 ms have passed since the last
				// activation, and only for hints under 100 characters where AnimateWindow is
				// supported.
				if ((Elrevia.Vcl.Windows.Unit.GetTickCount() - FLastActive) > 250)
				{
					if (((AHint == null) ? 0 : AHint.Length) < 100 && Unit.SupportsAnimateWindow)
					{
						Elrevia.Delphi.System.LongBool Active;
						TAnimationStyle Style;
						IntPtr Buffer;
						// A 4-byte unmanaged buffer receives the BOOL that each
						// SystemParametersInfo query writes. It is reused for both queries and
						// freed in finally.
						Buffer = Marshal.AllocHGlobal(4);
						try
						{
							Elrevia.Vcl.Windows.Unit.SystemParametersInfo((uint)Elrevia.Vcl.Windows.Unit.SPI_GETTOOLTIPANIMATION, 0, Buffer, 0);
							Active = (Elrevia.Delphi.System.LongBool)(-((Marshal.ReadInt32(Buffer) != 0) ? 1 : 0));
							if (((int)Active != 0))
							{
								// With fading enabled the style is a blend; otherwise it slides,
								// negatively when the cursor is below the hint's top edge and
								// positively otherwise.
								Elrevia.Vcl.Windows.Unit.SystemParametersInfo((uint)Elrevia.Vcl.Windows.Unit.SPI_GETTOOLTIPFADE, 0, Buffer, 0);
								Active = (Elrevia.Delphi.System.LongBool)(-((Marshal.ReadInt32(Buffer) != 0) ? 1 : 0));
								if (((int)Active != 0))
								{
									Style = TAnimationStyle.atBlend;
								}
								else if (Unit.Mouse.GetCursorPos().Y > Rect.Top)
								{
									Style = TAnimationStyle.atSlideNeg;
								}
								else
								{
									Style = TAnimationStyle.atSlidePos;
								}
								Elrevia.Vcl.Windows.Unit.AnimateWindow(Handle, 100, (uint)(Unit.AnimationStyle[(int)Style] | Elrevia.Vcl.Windows.Unit.AW_SLIDE));
							}
						}
						finally
						{
							Marshal.FreeHGlobal(Buffer);
						}
					}
				}
				ParentWindow = Forms.Unit.Application.Handle;
				Elrevia.Vcl.Windows.Unit.ShowWindow(Handle, Elrevia.Vcl.Windows.Unit.SW_SHOWNOACTIVATE);
				Invalidate();
			}
			finally
			{
				// Runs even on exceptions, so the animation timer and the sizing guard are always
				// reset.
				FLastActive = Elrevia.Vcl.Windows.Unit.GetTickCount();
				FActivating = false;
			}
		}

		public virtual void ActivateHintData(TRect Rect, [In] string AHint, object AData)
		{
			// AData is ignored.
			ActivateHint(Rect, AHint);
		}

		public virtual TRect CalcHintRect(int MaxWidth, [In] string AHint, object AData)
		{
			TRect __result;
			// DT_CALCRECT only measures and does not draw. Starting from MaxWidth and zero height,
			// it returns the wrapped extent, e.g. 0,0,150,26, which the padding turns into
			// 0,0,156,28.
			__result = Types.Unit.Rect(0, 0, MaxWidth, 0);
            Elrevia.Vcl.Windows.Unit.DrawText(Canvas.Handle, AHint, -1, ref __result, (uint)(Elrevia.Vcl.Windows.Unit.DT_CALCRECT | Elrevia.Vcl.Windows.Unit.DT_WORDBREAK |
				Elrevia.Vcl.Windows.Unit.DT_NOPREFIX | DrawTextBiDiModeFlagsReadingOnly()));
			__result.Right += 6;
			__result.Bottom += 2;
			return __result;
		}

		public virtual bool IsHintMsg(ref tagMSG Msg)
		{
			bool __result;
			// True for key messages, the CM activate, deactivate, appkeydown and appsyscommand
			// messages, WM_COMMAND, mouse messages after WM_MOUSEMOVE up to WM_MOUSELAST, and
			// WM_NCMOUSEMOVE. A plain WM_MOUSEMOVE returns false.
			if (((Msg.message >= Elrevia.Vcl.Messages.Unit.WM_KEYFIRST) && (Msg.message <= Elrevia.Vcl.Messages.Unit.WM_KEYLAST) || (Msg.message == Unit.CM_ACTIVATE) || (Msg.message ==
				Unit.CM_DEACTIVATE) || (Msg.message == Unit.CM_APPKEYDOWN) || (Msg.message == Unit.CM_APPSYSCOMMAND) || (Msg.message == Elrevia.Vcl.Messages.Unit.WM_COMMAND) ||
				(Msg.message > Elrevia.Vcl.Messages.Unit.WM_MOUSEMOVE) && (Msg.message <= Elrevia.Vcl.Messages.Unit.WM_MOUSELAST) || (Msg.message == Elrevia.Vcl.Messages.Unit.WM_NCMOUSEMOVE)))
			{
				__result = true;
			}
			else
			{
				__result = false;
			}
			return __result;
		}

		public void ReleaseHandle()
		{
			// Destroys only the window handle; the object itself stays alive.
			DestroyHandle();
		}
	}
}
