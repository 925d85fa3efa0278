/*
 * Manages one scroll axis of a TScrollingWinControl, and adds message wrappers and interop structs
 * that the scrolling code reads. CalcAutoRange derives a range from the child controls, and Update
 * turns that range into FCalcRange (range minus visible client size) and pushes it to the native
 * scroll bar. FCalcRange then bounds every SetPosition, which scrolls the owning control by the
 * position delta and resyncs the native thumb. ScrollMessage maps scroll codes from a TWMScroll to
 * SetPosition calls, optionally in several timed steps. THwndWrapper keeps a list of callbacks
 * that it invokes once with its handle and then discards.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;
namespace Elrevia.Vcl.Forms
{
	/// <summary>
	/// Holds the position, range, increments and appearance settings for one scroll direction of
	/// FControl; most setters store the value and then ask FControl to refresh its scroll bars.
	/// </summary>
	public class TControlScrollBar : System.MarshalByRefObject, Elrevia.Vcl.Classes.IPersistentVirtuals
	{
		#region class TControlScrollBarClass
		[CLSCompliant(false), ComVisible(false)]
		public class MetaTControlScrollBar : Elrevia.Delphi.System.TMetaClass
		{
			/// <summary>
			/// Single shared metaclass object, created by the static constructor before the class
			/// constructor of TControlScrollBar is forced to run.
			/// </summary>
			public static MetaTControlScrollBar Instance;
			public MetaTControlScrollBar() {
				this.FInstanceTypeHandle = typeof(TControlScrollBar).TypeHandle;
			}
			static MetaTControlScrollBar() {
				Instance = new MetaTControlScrollBar();
				RuntimeHelpers.RunClassConstructor(typeof(TControlScrollBar).TypeHandle);
			}
			/// <summary>
			/// Factory that builds a scroll bar for a given control and kind through the metaclass
			/// rather than a direct constructor call.
			/// </summary>
			internal virtual Object __n44d8890f883820620ec58307(TScrollingWinControl AControl, TScrollBarKind AKind) {
				return new TControlScrollBar(AControl, AKind);
			}
		}
		#endregion
		
		#region TControlScrollBar RTTI/Dispatch/Construction
		static TControlScrollBar() {
			// Forces the unit's class constructor to run first, so that unit-level tables such as
			// SysXConsts and SysYConsts are set up before any instance uses them.
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		/// <summary>
		/// Called once per child by CalcAutoRange for the horizontal axis. Left-aligned children,
		/// and unaligned children anchored left but not right, push NewRange out to their right
		/// edge; right-aligned children add their width to AlignMargin instead. Position is added
		/// because child coordinates are already shifted by the current scroll offset. For example,
		/// with Position 30 and a child at Left 100, Width 50, NewRange becomes at least 180.
		/// </summary>
		private static void ProcessHorz([In]TControlScrollBar Self, [In, Out]ref ScrollRangeState Frame, TControl Control) {
			if (Control.Visible)
				switch (Control.Align) {
					case TAlign.alNone:
					case TAlign.alLeft:
						if ((Control.Align == TAlign.alLeft) || ((Control.Anchors & (TAnchors.akLeft | TAnchors.akRight)) == TAnchors.akLeft)) {
							Frame.NewRange = Elrevia.Vcl.Math.Unit.Max(Frame.NewRange, Self.Position + Control.Left + Control.Width);
						}
						break;
					case TAlign.alRight: Frame.AlignMargin = Frame.AlignMargin + Control.Width; break;
					default: 
						break;
				}
		}
		/// <summary>
		/// Vertical counterpart of ProcessHorz: top-aligned children and children anchored top only
		/// extend NewRange to Position + Top + Height, and bottom-aligned heights accumulate in
		/// AlignMargin; hidden and other-aligned children contribute nothing.
		/// </summary>
		private static void ProcessVert([In]TControlScrollBar Self, [In, Out]ref ScrollRangeState Frame, TControl Control) {
			if (Control.Visible)
				switch (Control.Align) {
					case TAlign.alNone:
					case TAlign.alTop:
						if ((Control.Align == TAlign.alTop) || ((Control.Anchors & (TAnchors.akTop | TAnchors.akBottom)) == TAnchors.akTop)) {
							Frame.NewRange = Elrevia.Vcl.Math.Unit.Max(Frame.NewRange, Self.Position + Control.Top + Control.Height);
						}
						break;
					case TAlign.alBottom: Frame.AlignMargin = Frame.AlignMargin + Control.Height; break;
					default: 
						break;
				}
		}
		/// <summary>
		/// Tests one bit of the window style read from FControl's handle; code 1 selects the flag
		/// that IsScrollBarVisible uses for vertical bars, and any other code selects the flag it
		/// uses for horizontal bars.
		/// </summary>
		private static bool ScrollBarVisible([In]TControlScrollBar Self, ushort Code) {
			int StyleFlag;
			StyleFlag = 1048576;
			if (Code == 1)
				StyleFlag = 2097152;
			return (Elrevia.Vcl.Windows.Unit.GetWindowLong(Self.FControl.Handle, -16) & StyleFlag) != 0;
		}
		/// <summary>
		/// Returns the correction that converts a raw client extent into the extent with or without
		/// the opposite scroll bar. When ControlSB is true no correction is made. Otherwise, if a
		/// bar is assumed but not shown, the metric minus BorderAdjust is subtracted; if no bar is
		/// assumed but one is shown, it is added back. For a metric of 17 and BorderAdjust 1, the
		/// result is -16 or +16.
		/// </summary>
		private static int Adjustment([In]TControlScrollBar Self, [In]ref ScrollBarState Frame, ushort Code, ushort Metric) {
			int Adjust;
			Adjust = 0;
			if (!Frame.ControlSB)
				if ((Frame.AssumeSB) && (!ScrollBarVisible(Self, Code)))
					Adjust = -(Elrevia.Vcl.MultiMon.Unit.GetSystemMetrics(Metric) - Frame.BorderAdjust);
				else
					if ((!Frame.AssumeSB) && (ScrollBarVisible(Self, Code)))
						Adjust = Elrevia.Vcl.MultiMon.Unit.GetSystemMetrics(Metric) - Frame.BorderAdjust;
			// Zero when both cases fail, meaning the assumption already matches the window's
			// actual style.
			return Adjust;
		}
		/// <summary>
		/// Used when the range is too large for the 16-bit Pos field of the message. It asks the
		/// native scroll bar for the position flagged in fMask and falls back to Msg.Pos if
		/// GetScrollInfo returns zero.
		/// </summary>
		private static int GetRealScrollPosition([In]ref TWMScroll Msg, [In]TControlScrollBar Self) {
			int Bar, Pos;
			tagSCROLLINFO Info;
			Info = new tagSCROLLINFO();
			// cbSize must hold the marshalled struct size before the call, and the mask selects
			// which fields GetScrollInfo fills.
			Info.cbSize = (uint)Marshal.SizeOf(typeof(tagSCROLLINFO));
			Info.fMask = 16;
			Bar = 0;
			// Bar index 0 is used for horizontal and 1 for vertical, matching the codes passed
			// elsewhere in this class.
			if (Self.FKind == TScrollBarKind.sbVertical)
				Bar = 1;
			Pos = Msg.Pos;
			if ((int)Elrevia.Vcl.Windows.Unit.GetScrollInfo(Self.FControl.Handle, Bar, ref Info) != 0)
				Pos = Info.nTrackPos;
			return Pos;
		}
		#endregion
		
		/// <summary>
		/// The scrolling control that owns this bar; its handle, client size, children and
		/// UpdateScrollBars are used throughout, so it must be set before any other member runs.
		/// </summary>
		internal TScrollingWinControl FControl;
		internal TScrollBarInc FIncrement;
		internal TScrollBarInc FPageIncrement;
		/// <summary>
		/// Current scroll offset in pixels; outside of component loading it is kept within
		/// 0..FCalcRange.
		/// </summary>
		internal int FPosition;
		internal int FRange;
		/// <summary>
		/// Scrollable distance, equal to Range minus the visible client size and never negative; it
		/// is zero when the bar is hidden or the content fits.
		/// </summary>
		internal int FCalcRange;
		internal TScrollBarKind FKind;
		/// <summary>
		/// Extra pixels that CalcAutoRange adds beyond the furthest child.
		/// </summary>
		internal ushort FMargin;
		internal bool FVisible;
		internal bool FTracking;
		internal bool FScaled;
		internal bool FSmooth;
		internal int FDelay;
		internal int FButtonSize;
		internal TColor FColor;
		internal bool FParentColor;
		internal int FSize;
		internal TScrollBarStyle FStyle;
		internal int FThumbSize;
		/// <summary>
		/// FPageDiv and FLineDiv give the number of timed steps a smooth page or line scroll is
		/// split into.
		/// </summary>
		internal int FPageDiv;
		internal int FLineDiv;
		/// <summary>
		/// Set by every appearance setter and cleared by Update after SetScrollInfo.
		/// </summary>
		internal bool FUpdateNeeded;

		/// <summary>
		/// Defaults give a page increment of 80 and a line increment of 80 / 10 = 8, with smooth
		/// scrolling split into 4 line steps and 12 page steps, each at least FDelay apart.
		/// </summary>
		internal TControlScrollBar(TScrollingWinControl AControl, TScrollBarKind AKind) {
			Elrevia.Vcl.Classes.TPersistentHelper.Create(this);
			FControl = AControl;
			FKind = AKind;
			FPageIncrement = ((TScrollBarInc)(80));
			FIncrement = (TScrollBarInc)(ushort)((ushort)FPageIncrement / 10u);
			FVisible = true;
			FDelay = 10;
			FLineDiv = 4;
			FPageDiv = 12;
			FColor = ((TColor)(-16777196));
			FParentColor = true;
			FUpdateNeeded = true;
		}

		/// <summary>
		/// Only acts when the owner's auto-scroll flag is set. If auto-scroll is enabled on the
		/// control, the range becomes the furthest child extent plus the aligned-edge margin plus
		/// Margin; otherwise it becomes 0. For example, NewRange 180, a right-aligned child of
		/// width 40 and Margin 10 give a range of 230.
		/// </summary>
		internal void CalcAutoRange() {
			if (FControl.FAutoScroll)
				if (FControl.AutoScrollEnabled()) {
					ScrollRangeState Frame = default(ScrollRangeState);
					Frame.NewRange = 0;
					Frame.AlignMargin = 0;
					int Last;
					Last = FControl.ControlCount - 1;
					for (int i = 0; i <= Last; i++) {
						if (Kind == TScrollBarKind.sbHorizontal)
							ProcessHorz(this, ref Frame, FControl.get_Controls(i));
						else
							ProcessVert(this, ref Frame, FControl.get_Controls(i));
					}
					// Goes through DoSetRange, not SetRange, so the control's auto-scroll flag and
					// FScaled are left unchanged.
					DoSetRange(Frame.NewRange + Frame.AlignMargin + Margin);
				} else
					DoSetRange(0);
		}

		/// <summary>
		/// Visible client extent along this axis: height for vertical, width for horizontal. It is
		/// corrected by Adjustment using the other bar's metric and style bit, because that bar
		/// takes space across this axis. ControlSB true returns the raw client size.
		/// </summary>
		internal int ControlSize([In]bool ControlSB, [In]bool AssumeSB) {
			ScrollBarState Frame = new ScrollBarState();
			Frame.AssumeSB = AssumeSB;
			Frame.ControlSB = ControlSB;
			// BorderAdjust is 1 when any bit of the style mask is set, and reduces the metric
			// correction by one pixel.
			Frame.BorderAdjust = ((Elrevia.Vcl.Windows.Unit.GetWindowLong(FControl.Handle, -16) & 8650752) != 0 ? 1 : 0);
			if (Kind == TScrollBarKind.sbVertical)
				return (FControl.ClientHeight + Adjustment(this, ref Frame, 0, 21));
			else
				return (FControl.ClientWidth + Adjustment(this, ref Frame, 1, 20));
		}

		/// <summary>
		/// Negative values are clamped to 0. Every range change triggers a scroll bar refresh on
		/// the owner.
		/// </summary>
		internal void DoSetRange([In]int Value) {
			FRange = Value;
			if (FRange < 0)
				FRange = 0;
			FControl.UpdateScrollBars();
		}

		/// <summary>
		/// A hidden bar reports 0 even if FPosition holds another value.
		/// </summary>
		internal int GetScrollPos() {
			int ScrollPos = 0;
			if (Visible)
				ScrollPos = Position;
			return ScrollPos;
		}

		/// <summary>
		/// Compares the range against the client size measured as if the opposite bar were absent
		/// (no assumed bar, and a shown bar's space added back).
		/// </summary>
		internal bool NeedsScrollBarVisible() {
			return (FRange > ControlSize(false, false));
		}

		/// <summary>
		/// The line increment is not persisted in smooth mode, because Update recomputes it from
		/// the page increment.
		/// </summary>
		internal bool IsIncrementStored() {
			return !Smooth;
		}

		/// <summary>
		/// Codes 0 and 2 decrease the position and 1 and 3 increase it, by a line or by a page.
		/// Codes 4 and 5 move to the thumb position, 6 moves to 0 and 7 moves to FCalcRange. In
		/// smooth mode codes 0 to 3 are animated and then return; all other codes fall through to
		/// the plain switch below.
		/// </summary>
		internal void ScrollMessage(ref TWMScroll Msg) {
			if (FSmooth) {
				int Tick, Elapsed, Passes, NextTick;
				int Step, Remainder;
				switch (Msg.ScrollCode) {
					case 0:
					case 1:
					case 2:
					case 3:
						switch (Msg.ScrollCode) {
							case 0:
							case 1:
								// The line step is split into FLineDiv passes plus a remainder;
								// with increment 8 and FLineDiv 4 that is 4 passes of 2 with no
								// remainder.
								Step = (ushort)FIncrement / FLineDiv;
								Remainder = (ushort)FIncrement % FLineDiv;
								Passes = FLineDiv;
								break;
							case 2:
							case 3:
								// With page increment 80 and FPageDiv 12, there are 12 passes of 6
								// and a final remainder step of 8, for 80 in total.
								Step = (int)((ushort)(FPageIncrement));
								Remainder = (Step % FPageDiv);
								Step = (Step / FPageDiv);
								Passes = FPageDiv;
								break;
							default:
								Passes = 0;
								Step = 0;
								Remainder = 0;
								break;
						}
						// Baseline time for the first pass, so that the first step waits close to
						// the full FDelay.
						NextTick = Elrevia.Vcl.Windows.Unit.GetCurrentTime();
						if (Passes > 0)
							do {
								Tick = Elrevia.Vcl.Windows.Unit.GetCurrentTime();
								Elapsed = Tick - NextTick;
								if (Elapsed < FDelay)
									Elrevia.Vcl.SysUtils.Unit.Sleep((uint)(FDelay - Elapsed));
								NextTick = Tick;
								switch (Msg.ScrollCode) {
									case 0: SetPosition(FPosition - Step); break;
									case 1: SetPosition(FPosition + Step); break;
									case 2: SetPosition(FPosition - Step); break;
									case 3: SetPosition(FPosition + Step); break;
									default: 
										break;
								}
								((TWinControl)FControl).Update();
								Passes--;
							} while (!(Passes <= 0));
						// The remainder lost to integer division is applied as one final step
						// without a delay, so the total movement equals the full increment.
						if (Remainder > 0) {
							switch (Msg.ScrollCode) {
								case 0: SetPosition(FPosition - Remainder); break;
								case 1: SetPosition(FPosition + Remainder); break;
								case 2: SetPosition(FPosition - Remainder); break;
								case 3: SetPosition(FPosition + Remainder); break;
								default: 
									break;
							}
						}
						return;
				}
			}
			switch (Msg.ScrollCode) {
				case 0: SetPosition(FPosition - (ushort)((ushort)(FIncrement))); break;
				case 1: SetPosition(FPosition + ((int)((ushort)(FIncrement)))); break;
				// Non-smooth page moves use the raw visible client extent rather than
				// FPageIncrement.
				case 2: SetPosition(FPosition - ControlSize(true, false)); break;
				case 3: SetPosition(FPosition + ControlSize(true, false)); break;
				case 4:
					// Pos is a signed 16-bit value, so it cannot carry positions above 32767; in
					// that case the true position is read from the native scroll bar.
					if (FCalcRange > 32767)
						SetPosition(GetRealScrollPosition(ref Msg, this));
					else
						SetPosition(Msg.Pos);
					break;
				case 5:
					// Position updates while the thumb is being dragged are applied only when
					// Tracking is on.
					if (Tracking)
						if (FCalcRange > 32767)
							SetPosition(GetRealScrollPosition(ref Msg, this));
						else
							SetPosition(Msg.Pos);
					break;
				case 6: SetPosition(0); break;
				// SetPosition clamps the value, so this lands exactly at the end of the scrollable
				// distance.
				case 7: SetPosition(FCalcRange); break;
				default: 
					break;
			}
		}

		/// <summary>
		/// A value of 0 means the system metric for this kind. The metric is stored only while
		/// UpdateScrollBars runs and is then reset to 0, so the property still reads back as 0.
		/// </summary>
		internal void SetButtonSize([In]int Value) {
			if (Value != ButtonSize) {
				int OriginalValue = Value;
				if (OriginalValue == 0)
					Value = Elrevia.Vcl.MultiMon.Unit.GetSystemMetrics(Unit.SysXConsts[((int)(byte)(Kind))]);
				FButtonSize = Value;
				FUpdateNeeded = true;
				FControl.UpdateScrollBars();
				if (OriginalValue == 0)
					FButtonSize = 0;
			}
		}

		/// <summary>
		/// An explicit color turns off ParentColor, and the bar is refreshed only when the color
		/// actually changes.
		/// </summary>
		internal void SetColor([In]TColor Value) {
			if (Value != Color) {
				FColor = Value;
				FParentColor = false;
				FUpdateNeeded = true;
				FControl.UpdateScrollBars();
			}
		}

		/// <summary>
		/// Setting true assigns the construction default color through the Color setter, which goes
		/// through SetColor.
		/// </summary>
		internal void SetParentColor([In]bool Value) {
			if (ParentColor != Value) {
				FParentColor = Value;
				if (Value)
					Color = ((TColor)(-16777196));
			}
		}

		/// <summary>
		/// While the control is being read from a stream, the value is stored unclamped and nothing
		/// scrolls; Update later calls SetPosition(FPosition), which clamps it and applies it.
		/// Otherwise the value is clamped to 0..FCalcRange, the control scrolls by the difference
		/// and the native thumb is synced.
		/// </summary>
		internal void SetPosition([In]int Value) {
			int PreviousPosition;
			ushort Code;
			if ((TComponentHelper.get_ComponentState(FControl) & TComponentState.csReading) != 0)
				FPosition = Value;
			else {
				if (Value > FCalcRange)
					Value = FCalcRange;
				else
					if (Value < 0)
						Value = 0;
				if ((byte)Kind == 0)
					Code = 0;
				else
					Code = 1;
				if (Value != FPosition) {
					PreviousPosition = FPosition;
					FPosition = Value;
					if ((byte)Kind == 0)
						FControl.ScrollBy(PreviousPosition - Value, 0);
					else
						FControl.ScrollBy(0, PreviousPosition - Value);
					// At design time a position change is reported to the parent form's designer,
					// if it has one, as a modification.
					if ((TComponentHelper.get_ComponentState(FControl) & TComponentState.csDesigning) != 0) {
						TCustomForm ParentForm = Unit.GetParentForm(FControl, false);
						if ((ParentForm != null) && (ParentForm.Designer != null))
							ParentForm.Designer.Modified();
					}
				}
				// Runs even when the position is unchanged, so a native thumb that has drifted is
				// corrected.
				if (Elrevia.Vcl.Windows.Unit.GetScrollPos(FControl.Handle, Code) != FPosition)
					Elrevia.Vcl.Windows.Unit.SetScrollPos(FControl.Handle, Code, FPosition, (Elrevia.Delphi.System.LongBool)(-1));
			}
		}

		/// <summary>
		/// Setting a range explicitly turns off auto-scroll on the owning control and marks the bar
		/// as scaled before storing the value.
		/// </summary>
		internal void SetRange([In]int Value) {
			FControl.FAutoScroll = false;
			FScaled = true;
			DoSetRange(Value);
		}

		/// <summary>
		/// Same temporary-metric scheme as SetButtonSize, using SysYConsts: 0 stands for the system
		/// size only while the refresh runs.
		/// </summary>
		internal void SetSize([In]int Value) {
			if (Value != Size) {
				int OriginalValue;
				OriginalValue = Value;
				if (OriginalValue == 0)
					Value = Elrevia.Vcl.MultiMon.Unit.GetSystemMetrics(Unit.SysYConsts[((int)(byte)(Kind))]);
				FSize = Value;
				FUpdateNeeded = true;
				FControl.UpdateScrollBars();
				if (OriginalValue == 0)
					FSize = 0;
			}
		}

		internal void SetStyle([In]TScrollBarStyle Value) {
			if (Style != Value) {
				FStyle = Value;
				FUpdateNeeded = true;
				FControl.UpdateScrollBars();
			}
		}

		internal void SetThumbSize([In]int Value) {
			if (Value != ThumbSize) {
				FThumbSize = Value;
				FUpdateNeeded = true;
				FControl.UpdateScrollBars();
			}
		}

		/// <summary>
		/// Stores the value and refreshes without comparing, so even an unchanged value triggers a
		/// refresh.
		/// </summary>
		internal void SetVisible([In]bool Value) {
			FVisible = Value;
			FControl.UpdateScrollBars();
		}

		/// <summary>
		/// The range is persisted only when auto-scroll is off; otherwise CalcAutoRange derives it
		/// again.
		/// </summary>
		internal bool IsRangeStored() {
			return !FControl.AutoScroll;
		}

		/// <summary>
		/// Recomputes FCalcRange, pushes min, max, page, position and track position to the native
		/// bar, re-clamps the position, and derives the increments. For example, Range 1000 and a
		/// client size of 300 give FCalcRange 700 and a page increment of 270; in smooth mode the
		/// line increment becomes 27.
		/// </summary>
		internal void Update(bool ControlSB, bool AssumeSB) {
			FCalcRange = 0;
			ushort Code = 0;
			if (Kind == TScrollBarKind.sbVertical)
				Code = 1;
			// A hidden bar keeps FCalcRange at 0, so the following SetPosition forces the position
			// back to 0.
			if (Visible) {
				FCalcRange = Range - ControlSize(ControlSB, AssumeSB);
				if (FCalcRange < 0)
					FCalcRange = 0;
			}
			unsafe
			{
				tagSCROLLINFO Info = default(tagSCROLLINFO);
				Info.cbSize = (uint)sizeof(tagSCROLLINFO);
				Info.fMask = unchecked((uint)(1 | 2 | 4 | 16));
				Info.nMin = 0;
				// When the content fits, nMax is 0 so the native bar has nothing to scroll.
				if (FCalcRange > 0)
					Info.nMax = Range;
				else
					Info.nMax = 0;
				// The page is the client size plus one, with the nMax of Range taken as an
				// inclusive maximum.
				Info.nPage = unchecked((uint)(ControlSize(ControlSB, AssumeSB) + 1));
				Info.nPos = FPosition;
				Info.nTrackPos = FPosition;
				FUpdateNeeded = false;
				Elrevia.Vcl.Windows.Unit.SetScrollInfo(FControl.Handle, Code, ref Info, (Elrevia.Delphi.System.LongBool)(-1));
			}
			SetPosition(FPosition);
			FPageIncrement = (TScrollBarInc)(ushort)(ControlSize(true, false) * 9 / 10);
			if (Smooth)
				FIncrement = (TScrollBarInc)(ushort)((ushort)FPageIncrement / 10u);
		}

		/// <summary>
		/// Copies Visible, then Range, then Position, then Increment from another scroll bar
		/// through their setters, so Range turns off auto-scroll and Position is clamped like any
		/// other assignment. Any other source type is handed to the persistent helper.
		/// </summary>
		public virtual void Assign([In]System.MarshalByRefObject Source) {
			if (Source is TControlScrollBar) {
				Visible = (Source as TControlScrollBar).Visible;
				Range = (Source as TControlScrollBar).Range;
				Position = (Source as TControlScrollBar).Position;
				Increment = (Source as TControlScrollBar).Increment;
			} else
				Elrevia.Vcl.Classes.TPersistentHelper.Assign(this, Source);
		}

		/// <summary>
		/// Applies only to the kind-0 bar when it is shown: the position moves to the start, or to
		/// Range when the control uses a right-to-left scroll bar. SetPosition then clamps Range to
		/// FCalcRange.
		/// </summary>
		public void ChangeBiDiPosition() {
			if (((byte)(Kind) == 0) && (IsScrollBarVisible()))
				if (!FControl.UseRightToLeftScrollBar())
					Position = 0;
				else
					Position = Range;
		}

		public void Free() {
			TObjectHelper.Free(this);
		}

		[System.ComponentModel.Browsable(false)]
		public TScrollBarKind Kind {
			get {
				return FKind;
			}
		}
		/// <summary>
		/// True only when the Visible property is set and the style bit for this kind is present on
		/// the window.
		/// </summary>
		public bool IsScrollBarVisible() {
			int StyleFlag;
			StyleFlag = 1048576;
			if (Kind == TScrollBarKind.sbVertical)
				StyleFlag = 2097152;
			int IsVisible;
			if ((!Visible) || ((Elrevia.Vcl.Windows.Unit.GetWindowLong(FControl.Handle, -16) & StyleFlag) == 0))
				IsVisible = 0;
			else
				IsVisible = 1;
			return IsVisible != 0;
		}
 		[Browsable(false)]
		public int ScrollPos {
			get { return GetScrollPos(); }
		}
 		[DefaultValue(0)]
		[Browsable(true)]
		public int ButtonSize {
			get { return FButtonSize; }
			set { SetButtonSize(value); }
		}
 		[DefaultValue(-16777196)]
		[Browsable(true)]
		public TColor Color {
			get { return FColor; }
			set { SetColor(value); }
		}
		public TScrollBarInc Increment {
			get { return FIncrement; }
			set { FIncrement = value; }
		}
		/// <summary>
		/// Tells the streaming system whether Increment is written out, by delegating to
		/// IsIncrementStored.
		/// </summary>
		public bool stored_Increment() {
			return IsIncrementStored();
		}
 		[DefaultValue((short)0)]
		[Browsable(true)]
		public ushort Margin {
			get { return FMargin; }
			set { FMargin = value; }
		}
 		[DefaultValue((short)(-1))]
		[Browsable(true)]
		public bool ParentColor {
			get { return FParentColor; }
			set { SetParentColor(value); }
		}
 		[DefaultValue(0)]
		[Browsable(true)]
		public int Position {
			get { return FPosition; }
			set { SetPosition(value); }
		}
		public int Range {
			get { return FRange; }
			set { SetRange(value); }
		}
		/// <summary>
		/// Tells the streaming system whether Range is written out, by delegating to IsRangeStored.
		/// </summary>
		public bool stored_Range() {
			return IsRangeStored();
		}
 		[DefaultValue((short)0)]
		[Browsable(true)]
		public bool Smooth {
			get { return FSmooth; }
			set { FSmooth = value; }
		}
 		[DefaultValue(0)]
		[Browsable(true)]
		public int Size {
			get { return FSize; }
			set { SetSize(value); }
		}
 		[DefaultValue((short)0)]
		[Browsable(true)]
		public TScrollBarStyle Style {
			get { return FStyle; }
			set { SetStyle(value); }
		}
 		[DefaultValue(0)]
		[Browsable(true)]
		public int ThumbSize {
			get { return FThumbSize; }
			set { SetThumbSize(value); }
		}
 		[DefaultValue((short)0)]
		[Browsable(true)]
		public bool Tracking {
			get { return FTracking; }
			set { FTracking = value; }
		}
 		[DefaultValue((short)(-1))]
		[Browsable(true)]
		public bool Visible {
			get { return FVisible; }
			set { SetVisible(value); }
		}
		/// <summary>
		/// The persistence virtuals are forwarded to TPersistentHelper and exposed through explicit
		/// interface methods, so the helper can call overrides.
		/// </summary>
		protected internal virtual void AssignTo([In]System.MarshalByRefObject Dest) {
			Elrevia.Vcl.Classes.TPersistentHelper.AssignTo(this, Dest);
		}
		void Elrevia.Vcl.Classes.IPersistentVirtuals.AssignTo([In]System.MarshalByRefObject Dest) {
			this.AssignTo(Dest);
		}
		protected internal virtual void DefineProperties([In]Elrevia.Vcl.Classes.TFiler Filer) {
			Elrevia.Vcl.Classes.TPersistentHelper.DefineProperties(this, Filer);
		}
		void Elrevia.Vcl.Classes.IPersistentVirtuals.DefineProperties([In]Elrevia.Vcl.Classes.TFiler Filer) {
			this.DefineProperties(Filer);
		}
		protected internal virtual System.MarshalByRefObject GetOwner() {
			return Elrevia.Vcl.Classes.TPersistentHelper.GetOwner(this);
		}
		System.MarshalByRefObject Elrevia.Vcl.Classes.IPersistentVirtuals.GetOwner() {
			return this.GetOwner();
		}
		public virtual string GetNamePath() {
			return Elrevia.Vcl.Classes.TPersistentHelper.GetNamePath(this);
		}
		public virtual IDesignerNotify GetRootDesigner() {
			return Elrevia.Vcl.Classes.TPersistentHelper.GetRootDesigner(this);
		}
		[return: TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
		public Elrevia.Delphi.System.TMetaClass ClassType() {
			return TObjectHelper.ClassType((object)this);
		}
		public static string ClassName(MetaTControlScrollBar Self) {
			return TObjectHelper.ClassName((object)Self);
		}
		public static bool ClassNameIs(MetaTControlScrollBar Self, [In]string Name) {
			return TObjectHelper.ClassNameIs((object)Self, Name);
		}
		[return: TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
		public static Elrevia.Delphi.System.TMetaClass ClassParent(MetaTControlScrollBar Self) {
			return TObjectHelper.ClassParent((object)Self);
		}
		public static Type ClassInfo(MetaTControlScrollBar Self) {
			return TObjectHelper.ClassInfo((object)Self);
		}
		public static bool InheritsFrom(MetaTControlScrollBar Self, Elrevia.Delphi.System.TMetaClass AClass) {
			return TObjectHelper.InheritsFrom((object)Self, AClass);
		}
		public static System.Reflection.MemberInfo MethodAddress(MetaTControlScrollBar Self, [In]string AName) {
			return TObjectHelper.MethodAddress((object)Self, AName);
		}
		public static string MethodName(MetaTControlScrollBar Self, System.Reflection.MemberInfo ACode) {
			return TObjectHelper.MethodName((object)Self, ACode);
		}
		public Object FieldAddress([In]string AName) {
			return TObjectHelper.FieldAddress(this, AName);
		}
		public void Dispatch([In, Out]ref Object Message) {
			TObjectHelper.Dispatch(this, ref Message);
		}
	}
}

namespace Elrevia.Vcl.Controls
{
	/// <summary>
	/// Holds a window handle and a lazily created list of finalize callbacks.
	/// </summary>
	public class THwndWrapper
	{
		#region class THwndWrapperClass
		[CLSCompliant(false), ComVisible(false)]
		public class MetaTHwndWrapper : Elrevia.Delphi.System.TMetaClass
		{
			public static MetaTHwndWrapper Instance;
			public MetaTHwndWrapper() {
				this.FInstanceTypeHandle = typeof(THwndWrapper).TypeHandle;
			}
			static MetaTHwndWrapper() {
				Instance = new MetaTHwndWrapper();
				RuntimeHelpers.RunClassConstructor(typeof(THwndWrapper).TypeHandle);
			}
			/// <summary>
			/// Factory used through the metaclass to create a wrapper with no handle and no
			/// callbacks.
			/// </summary>
			public virtual Object __n44d8890f883820620ec58307() {
				return new THwndWrapper();
			}
		}
		#endregion
		
		#region THwndWrapper RTTI/Dispatch/Construction
		static THwndWrapper() {
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		#endregion
		
		/// <summary>
		/// Null until the first registration, and set back to null after CallNotifies runs.
		/// </summary>
		internal Elrevia.Vcl.Classes.TList FNotifies;

		public Elrevia.Vcl.Windows.TFNWndProc FObjInstance;

		public uint Handle;

		public THwndWrapper() {
		}

		/// <summary>
		/// Invokes each registered callback with Handle in registration order, then frees the list
		/// and clears the field. Callbacks therefore run at most once per registration, and a later
		/// registration starts a fresh list.
		/// </summary>
		protected void CallNotifies() {
			if (FNotifies != null) {
				int Last;
				Last = FNotifies.Count - 1;
				for (int i = 0; i <= Last; i++) {
					(FNotifies[i] as TFinalizeHWNDNotify).Invoke(Handle);
				}
				Object OldObject = FNotifies as Object;
				// FreeAndNil takes an object reference, so a temporary is passed and the cleared
				// result is copied back into the field.
				Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref OldObject);
				FNotifies = OldObject as Elrevia.Vcl.Classes.TList;
			}
		}

		/// <summary>
		/// Creates the list on first use; each call adds the callback again.
		/// </summary>
		public void RegisterFinalizeNotify(TFinalizeHWNDNotify Proc) {
			if (FNotifies == null)
				FNotifies = new Elrevia.Vcl.Classes.TList();
			FNotifies.Add(Proc as Object);
		}

		/// <summary>
		/// Does nothing when nothing has been registered or the list has already been cleared.
		/// </summary>
		public void UnregisterFinalizeNotify(TFinalizeHWNDNotify Proc) {
			if (FNotifies != null)
				FNotifies.Remove(Proc as Object);
		}

		public void Free() {
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
		public Elrevia.Delphi.System.TMetaClass ClassType() {
			return TObjectHelper.ClassType((object)this);
		}
		public static string ClassName(MetaTHwndWrapper Self) {
			return TObjectHelper.ClassName((object)Self);
		}
		public static bool ClassNameIs(MetaTHwndWrapper Self, [In]string Name) {
			return TObjectHelper.ClassNameIs((object)Self, Name);
		}
		[return: TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
		public static Elrevia.Delphi.System.TMetaClass ClassParent(MetaTHwndWrapper Self) {
			return TObjectHelper.ClassParent((object)Self);
		}
		public static Type ClassInfo(MetaTHwndWrapper Self) {
			return TObjectHelper.ClassInfo((object)Self);
		}
		public static bool InheritsFrom(MetaTHwndWrapper Self, Elrevia.Delphi.System.TMetaClass AClass) {
			return TObjectHelper.InheritsFrom((object)Self, AClass);
		}
		public static System.Reflection.MemberInfo MethodAddress(MetaTHwndWrapper Self, [In]string AName) {
			return TObjectHelper.MethodAddress((object)Self, AName);
		}
		public static string MethodName(MetaTHwndWrapper Self, System.Reflection.MemberInfo ACode) {
			return TObjectHelper.MethodName((object)Self, ACode);
		}
		public Object FieldAddress([In]string AName) {
			return TObjectHelper.FieldAddress(this, AName);
		}
		public void Dispatch([In, Out]ref Object Message) {
			TObjectHelper.Dispatch(this, ref Message);
		}
	}
}

namespace Elrevia.Vcl.Windows
{
	/// <summary>
	/// Sequential layout with Pack 1 fixes the field order for interop; callers set cbSize and
	/// fMask before each scroll-info call.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct tagSCROLLINFO
	{
		public uint cbSize;
		public uint fMask;
		public int nMin;
		public int nMax;
		public uint nPage;
		public int nPos;
		public int nTrackPos;
		static tagSCROLLINFO() {
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}

namespace Elrevia.Vcl.Messages
{
	/// <summary>
	/// Reads a scroll message: ScrollCode is the low word of WParam and Pos is the high word as a
	/// signed short, so values above 32767 do not fit, which is why ScrollMessage checks the range
	/// against 32767.
	/// </summary>
	public class TWMScroll : TWMNoParams
	{
		#region class TWMScrollClass
		[CLSCompliant(false), ComVisible(false)]
		public class MetaTWMScroll : MetaTWMNoParams
		{
			public static MetaTWMScroll Instance;
			public MetaTWMScroll() {
				this.FInstanceTypeHandle = typeof(TWMScroll).TypeHandle;
				this.FClassParent = MetaTWMNoParams.Instance;
			}
			static MetaTWMScroll() {
				Instance = new MetaTWMScroll();
				RuntimeHelpers.RunClassConstructor(typeof(TWMScroll).TypeHandle);
			}
			public override Object __n44d8890f883820620ec58307() {
				return new TWMScroll();
			}
			/// <summary>
			/// Creates a typed view over an existing raw message, so the cracker properties read
			/// that message's parameters.
			/// </summary>
			public override Object __n44d8890f883820620ec58307(TMessage Message) {
				return new TWMScroll(Message);
			}
		}
		#endregion
		
		#region TWMScroll RTTI/Dispatch/Construction
		static TWMScroll() {
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		#endregion
		
		public TWMScroll() {
		}

		public TWMScroll(TMessage Message) : base(Message) {
		}

		[System.ComponentModel.Browsable(false)]
		public short ScrollCode {
			get { return unchecked(GetWParamLoSmall()); }
			set { SetWParamLoSmall(value); }
		}
		[System.ComponentModel.Browsable(false)]
		public short Pos {
			get { return unchecked(GetWParamHiSmall()); }
			set { SetWParamHiSmall(value); }
		}
		[System.ComponentModel.Browsable(false)]
		public uint ScrollBar {
			[return: HWND]
			get { return GetLParamHWND(); }
			[param: HWND]
			set { SetLParamHWND(value); }
		}
	}
}

namespace Elrevia.Vcl.Messages
{
	/// <summary>
	/// Base for parameter-less message views; the new Msg and Result members only forward to the
	/// base cracker.
	/// </summary>
	public class TWMNoParams : TMessageCracker
	{
		#region class TWMNoParamsClass
		[CLSCompliant(false), ComVisible(false)]
		public class MetaTWMNoParams : MetaTMessageCracker
		{
			public static MetaTWMNoParams Instance;
			public MetaTWMNoParams() {
				this.FInstanceTypeHandle = typeof(TWMNoParams).TypeHandle;
				this.FClassParent = MetaTMessageCracker.Instance;
			}
			static MetaTWMNoParams() {
				Instance = new MetaTWMNoParams();
				RuntimeHelpers.RunClassConstructor(typeof(TWMNoParams).TypeHandle);
			}
			public override Object __n44d8890f883820620ec58307() {
				return new TWMNoParams();
			}
			public override Object __n44d8890f883820620ec58307(TMessage Message) {
				return new TWMNoParams(Message);
			}
		}
		#endregion
		
		#region TWMNoParams RTTI/Dispatch/Construction
		static TWMNoParams() {
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		#endregion
		
		public TWMNoParams() {
		}

		public TWMNoParams(TMessage Message) : base(Message) {
		}

		[System.ComponentModel.Browsable(false)]
		public new uint Msg {
			get { return base.Msg; }
			set { base.Msg = value; }
		}
		[System.ComponentModel.Browsable(false)]
		public new int Result {
			get { return base.Result; }
			set { base.Result = value; }
		}
	}
}

namespace Elrevia.Vcl.Messages
{
	/// <summary>
	/// Reads a size message: SizeType is the whole WParam, and Width and Height are the unsigned
	/// low and high words of LParam, each ranging from 0 to 65535.
	/// </summary>
	public class TWMSize : TWMNoParams
	{
		#region class TWMSizeClass
		[CLSCompliant(false), ComVisible(false)]
		public class MetaTWMSize : MetaTWMNoParams
		{
			public static MetaTWMSize Instance;
			public MetaTWMSize() {
				this.FInstanceTypeHandle = typeof(TWMSize).TypeHandle;
				this.FClassParent = MetaTWMNoParams.Instance;
			}
			static MetaTWMSize() {
				Instance = new MetaTWMSize();
				RuntimeHelpers.RunClassConstructor(typeof(TWMSize).TypeHandle);
			}
			public override Object __n44d8890f883820620ec58307() {
				return new TWMSize();
			}
			public override Object __n44d8890f883820620ec58307(TMessage Message) {
				return new TWMSize(Message);
			}
		}
		#endregion
		
		#region TWMSize RTTI/Dispatch/Construction
		static TWMSize() {
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		#endregion
		
		public TWMSize() {
		}

		public TWMSize(TMessage Message) : base(Message) {
		}

		[System.ComponentModel.Browsable(false)]
		public int SizeType {
			get { return GetWParam(); }
			set { SetWParam(value); }
		}
		[System.ComponentModel.Browsable(false)]
		public ushort Width {
			get { return unchecked(GetLParamLo()); }
			set { SetLParamLo(value); }
		}
		[System.ComponentModel.Browsable(false)]
		public ushort Height {
			get { return unchecked(GetLParamHi()); }
			set { SetLParamHi(value); }
		}
	}
}

namespace Elrevia.Vcl.Windows
{
	/// <summary>
	/// Sequential layout with Pack 1 fixes the field order for the point and rectangle fields;
	/// length is the first field.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct tagWINDOWPLACEMENT
	{
		public uint length;
		public uint flags;
		public uint showCmd;
		public Elrevia.Vcl.Types.TPoint ptMinPosition;
		public Elrevia.Vcl.Types.TPoint ptMaxPosition;
		public Elrevia.Vcl.Types.TRect rcNormalPosition;
		/// <summary>
		/// Like the other types here, runs the unit's class constructor before the struct is first
		/// used.
		/// </summary>
		static tagWINDOWPLACEMENT() {
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
