/*
 * Hosts child controls on a scrollable surface whose horizontal and vertical extents are held by
 * two owned TControlScrollBar objects. Size, scroll, bidi-mode and non-client messages arrive
 * through the message handlers; sizing and alignment recompute the scroll ranges through
 * CalcAutoRange, and UpdateScrollBars then pushes the bar state to the window. A nesting counter
 * lets callers batch changes without repeated range recalculation, and a reentrancy flag keeps the
 * bar update from running inside itself. Scaling resets both positions and may rescale fixed
 * ranges, and AdjustClientRect offsets the child layout area by the current positions.
 */
namespace Elrevia.Vcl.Forms {
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Controls;
    using Elrevia.Vcl.Messages;
    using Elrevia.Vcl.Types;
    using Elrevia.Vcl.Windows;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    
    public class TScrollingWinControl : TWinControl {
        
        /// <summary>
        /// Owned by this control from construction and freed in Dispose; the HorzScrollBar setter
        /// copies settings into it rather than replacing it.
        /// </summary>
        internal TControlScrollBar FHorzScrollBar;
        
        internal TControlScrollBar FVertScrollBar;
        
        internal bool FAutoScroll;
        
        /// <summary>
        /// Nesting depth of DisableAutoRange and WMSize; while above zero, CalcAutoRange does
        /// nothing.
        /// </summary>
        internal int FAutoRangeCount;
        
        /// <summary>
        /// Reentrancy guard: while true, UpdateScrollBars returns at once.
        /// </summary>
        internal bool FUpdatingScrollBars;
        
        /// <summary>
        /// Range recalculation is delegated to each bar and is skipped entirely while any
        /// DisableAutoRange or WMSize is still open.
        /// </summary>
        internal void CalcAutoRange() {
            if ((FAutoRangeCount <= 0)) {
                HorzScrollBar.CalcAutoRange();
                VertScrollBar.CalcAutoRange();
            }
        }
        
        /// <summary>
        /// M and D are the scale numerator and denominator. Both positions go back to zero and,
        /// unless AutoScroll recomputes the ranges anyway, each flagged range is scaled; for
        /// example, Range 400 with M 120 and D 96 becomes MulDiv(400, 120, 96) = 500.
        /// </summary>
        internal void ScaleScrollBars(int M, int D) {
            if ((M != D)) {
                // While loading, the FScaled flags are left as they are, so only bars already
                // flagged get scaled.
                if (((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) 
                            == 0)) {
                    HorzScrollBar.FScaled = true;
                    VertScrollBar.FScaled = true;
                }
                HorzScrollBar.Position = 0;
                VertScrollBar.Position = 0;
                if ((!(FAutoScroll))) {
                    TControlScrollBar horzBar = HorzScrollBar;
                    if (horzBar.FScaled) {
                        horzBar.Range = Elrevia.Vcl.Windows.Unit.MulDiv(horzBar.Range, M, D);
                    }
                    TControlScrollBar vertBar = VertScrollBar;
                    if (vertBar.FScaled) {
                        vertBar.Range = Elrevia.Vcl.Windows.Unit.MulDiv(vertBar.Range, M, D);
                    }
                }
            }
            // Runs even when M equals D, so the flags never carry over into the next scaling.
            HorzScrollBar.FScaled = false;
            VertScrollBar.FScaled = false;
        }
        
        /// <summary>
        /// Turning AutoScroll off zeroes both ranges, and turning it on recomputes them; setting
        /// the same value does nothing.
        /// </summary>
        internal void SetAutoScroll(bool Value) {
            if ((FAutoScroll != Value)) {
                FAutoScroll = Value;
                if (Value) {
                    CalcAutoRange();
                }
                else {
                    HorzScrollBar.Range = 0;
                    VertScrollBar.Range = 0;
                }
            }
        }
        
        internal void SetHorzScrollBar(TControlScrollBar Value) {
            // Copies the given bar's settings into the owned instance, keeping the same object.
            FHorzScrollBar.Assign(Value);
        }
        
        internal void SetVertScrollBar(TControlScrollBar Value) {
            FVertScrollBar.Assign(Value);
        }
        
        /// <summary>
        /// Needs a window handle and no update already running. The bar that needs to be visible is
        /// updated second with the arguments (true, false), the other first with (false, true);
        /// vertical is checked first, so it wins when both need showing.
        /// </summary>
        internal void UpdateScrollBars() {
            if (((!(FUpdatingScrollBars) 
                        && HandleAllocated()) 
                        == true)) {
                try {
                    FUpdatingScrollBars = true;
                    if (FVertScrollBar.NeedsScrollBarVisible()) {
                        FHorzScrollBar.Update(false, true);
                        FVertScrollBar.Update(true, false);
                    }
                    else {
                        if (FHorzScrollBar.NeedsScrollBarVisible()) {
                            FVertScrollBar.Update(false, true);
                            FHorzScrollBar.Update(true, false);
                        }
                        else {
                            FVertScrollBar.Update(false, false);
                            FHorzScrollBar.Update(true, false);
                        }
                    }
                }
                finally {
                    // Cleared in finally so an exception cannot leave every later update blocked.
                    FUpdatingScrollBars = false;
                }
            }
        }
        
        /// <summary>
        /// The counter keeps the range fixed while the base handler and Resizing run. The range is
        /// then recomputed once with FUpdatingScrollBars set, so no bar update fires
        /// mid-calculation, and the bars are refreshed afterwards only if one is visible.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Messages.Unit.WM_SIZE)]
        public virtual void WMSize(ref TWMSize Message) {
            FAutoRangeCount++;
            try {
                base.WMSize(ref Message);
                TWindowState NewState = TWindowState.wsNormal;
                // SizeType 1 maps to minimized and 2 to maximized; 0 and any other value leave
                // wsNormal.
                switch (Message.SizeType) {
                    case 0:
                        NewState = TWindowState.wsNormal;
                        break;
                    case 1:
                        NewState = TWindowState.wsMinimized;
                        break;
                    case 2:
                        NewState = TWindowState.wsMaximized;
                        break;
                }
                Resizing(NewState);
            }
            finally {
                FAutoRangeCount--;
            }
            FUpdatingScrollBars = true;
            try {
                CalcAutoRange();
            }
            finally {
                FUpdatingScrollBars = false;
            }
            if ((((FHorzScrollBar.Visible != false) 
                        || (FVertScrollBar.Visible != false)) 
                        == true)) {
                UpdateScrollBars();
            }
        }
        
        /// <summary>
        /// A zero ScrollBar field means the message came from the window's own standard scroll bar
        /// rather than a child scroll-bar control. Only that case, and only while the bar is
        /// visible, is handled here.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Messages.Unit.WM_HSCROLL)]
        public virtual void WMHScroll(ref TWMScroll Message) {
            if (((Message.ScrollBar == 0u) 
                        && FHorzScrollBar.Visible)) {
                FHorzScrollBar.ScrollMessage(ref Message);
            }
            else {
                base.WMHScroll(ref Message);
            }
        }
        
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Messages.Unit.WM_VSCROLL)]
        public virtual void WMVScroll(ref TWMScroll Message) {
            if (((Message.ScrollBar == 0u) 
                        && FVertScrollBar.Visible)) {
                FVertScrollBar.ScrollMessage(ref Message);
            }
            else {
                base.WMVScroll(ref Message);
            }
        }
        
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Messages.Unit.WM_NCCALCSIZE)]
        public virtual void WMNCCalcSize(ref TWMNCCalcSize Message) {
            // The message is boxed so DefaultHandler can take it by reference, then copied back so
            // the caller sees any changes.
            object BoxedMessage = Message as object;
            DefaultHandler(ref BoxedMessage);
            Message = BoxedMessage as TWMNCCalcSize;
        }
        
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_BIDIMODECHANGED)]
        public virtual void CMBiDiModeChanged(ref TMessage Message) {
            // For every control except a TScrollBox, WParam is forced to 1 for the base handler
            // only; the finally restores the caller's value even if the base throws.
            int MessageFix = Message.WParam;
            try {
                if ((!(this is TScrollBox))) {
                    Message.WParam = 1;
                }
                base.CMBiDiModeChanged(ref Message);
            }
            finally {
                Message.WParam = MessageFix;
            }
            // Without a handle there is no scroll bar to reposition, so the bidi update waits
            // until one exists.
            if (HandleAllocated()) {
                HorzScrollBar.ChangeBiDiPosition();
                UpdateScrollBars();
            }
        }
        
        protected internal override void AdjustClientRect(ref TRect Rect) {
            // Children are laid out on a virtual area shifted by the scroll positions and at least
            // as large as the client. For example, position 50, range 800 and ClientWidth 300 give
            // Left -50 and width 800.
            Rect = Elrevia.Vcl.Types.Unit.Bounds(-(HorzScrollBar.Position), -(VertScrollBar.Position), Elrevia.Vcl.Math.Unit.Max(HorzScrollBar.Range, ClientWidth), Elrevia.Vcl.Math.Unit.Max(ClientHeight, VertScrollBar.Range));
            base.AdjustClientRect(ref Rect);
        }
        
        protected internal override void AlignControls(TControl AControl, ref TRect ARect) {
            // The range is refreshed before the base aligns the children.
            CalcAutoRange();
            base.AlignControls(AControl, ref ARect);
        }
        
        protected internal virtual bool AutoScrollEnabled() {
            // Disabled when the control sizes itself, or when it is a dock site that uses a dock
            // manager.
            return (!((AutoSize || (DockSite && UseDockManager))));
        }
        
        protected internal virtual void AutoScrollInView(TControl AControl) {
            // Skipped while either control is still loading, since positions are not final then.
            if ((((AControl != null) 
                        && ((TComponentHelper.get_ComponentState(AControl) & TComponentState.csLoading) 
                        == 0)) 
                        && ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) 
                        == 0))) {
                ScrollInView(AControl);
            }
        }
        
        /// <summary>
        /// Scroll bars are scaled before the base scales the children, so the positions are already
        /// zero when the children move.
        /// </summary>
        protected internal override void ChangeScale(int M, int D) {
            ScaleScrollBars(M, D);
            base.ChangeScale(M, D);
        }
        
        protected internal override void CreateParams(ref TCreateParams Params) {
            base.CreateParams(ref Params);
            const uint CS_VREDRAW = 1;
            const uint CS_HREDRAW = 2;
            // Clearing these well-known class styles stops the whole window being redrawn on every
            // resize.
            Params.WindowClass.style = (Params.WindowClass.style & ~(CS_HREDRAW | CS_VREDRAW));
        }
        
        protected internal override void CreateWnd() {
            base.CreateWnd();
            UpdateScrollBars();
        }
        
        /// <summary>
        /// Mirrors each child left to right across MaxAdjust with Left = MaxAdjust - Width - Left;
        /// for MaxAdjust 300, a child at Left 20 and Width 50 moves to 230.
        /// </summary>
        protected internal override void DoFlipChildren() {
            const uint CM_FLIPCHILDREN = 45118;
            int I;
            TControl Child;
            TList ChildList = new TList();
            try {
                int MaxAdjust;
                MaxAdjust = ClientWidth;
                bool SkipScrollBar;
                // When the content is wider than the client, children are mirrored across the
                // whole range, and the position is reset to zero so their Left values are
                // absolute.
                if (((HorzScrollBar.IsScrollBarVisible() 
                            && (ClientWidth < HorzScrollBar.Range)) 
                            == true)) {
                    MaxAdjust = HorzScrollBar.Range;
                    HorzScrollBar.Position = 0;
                    SkipScrollBar = true;
                }
                else {
                    SkipScrollBar = false;
                }
                {
                    int stop_0 = (ControlCount - 1);
                    for (I = 0; (I <= stop_0); I++) {
                        Child = get_Controls(I);
                        ChildList.Add(get_Controls(I));
                        Child.Left = ((MaxAdjust - Child.Width) 
                                    - Child.Left);
                    }
                }
                {
                    // Children are collected first and told to flip in a second pass, after every
                    // sibling has moved.
                    int stop_1 = (ChildList.Count - 1);
                    for (I = 0; (I <= stop_1); I++) {
                        (ChildList[I] as TControl).Perform(CM_FLIPCHILDREN, 0, 0);
                    }
                }
                if (SkipScrollBar) {
                    HorzScrollBar.ChangeBiDiPosition();
                }
            }
            finally {
                ChildList.Free();
            }
        }
        
        protected internal bool AutoScroll {
            get => FAutoScroll;
            set => SetAutoScroll(value);
        }
        
        /// <summary>
        /// Hook called from WMSize with the new window state; empty here.
        /// </summary>
        protected internal virtual void Resizing(TWindowState State) {
        }
        
        public TScrollingWinControl(Component AOwner) : 
                base(AOwner) {
            ControlStyle = (ControlStyle 
                        | TControlStyle.csNeedsBorderPaint);
            FHorzScrollBar = new TControlScrollBar(this, TScrollBarKind.sbHorizontal);
            FVertScrollBar = new TControlScrollBar(this, TScrollBarKind.sbVertical);
            // Auto scrolling is on by default.
            FAutoScroll = true;
        }
        
        public override void Dispose() {
            // Disposed_ makes a second call do nothing.
            if ((!(Disposed_))) {
                FHorzScrollBar?.Free();
                FVertScrollBar?.Free();
                base.Dispose();
                Disposed_ = true;
            }
        }
        
        /// <summary>
        /// Each call must be matched by EnableAutoRange before ranges are recalculated again.
        /// </summary>
        public void DisableAutoRange() {
            FAutoRangeCount++;
        }
        
        public void EnableAutoRange() {
            // Extra calls at zero are ignored, so the count never goes negative. Reaching zero
            // recalculates only when a bar is visible.
            if ((FAutoRangeCount > 0)) {
                FAutoRangeCount--;
                if ((FAutoRangeCount == 0)) {
                    if (((FHorzScrollBar.Visible != false) 
                                || (FVertScrollBar.Visible != false))) {
                        CalcAutoRange();
                    }
                }
            }
        }
        
        public void ScrollInView(TControl AControl) {
            if ((AControl != null)) {
                // The child's client rectangle is grown by the bar margins, then mapped through
                // screen coordinates into this control's client coordinates.
                TRect R = AControl.ClientRect;
                R.Left = (R.Left - HorzScrollBar.Margin);
                R.Right = (R.Right + HorzScrollBar.Margin);
                R.Top = (R.Top - VertScrollBar.Margin);
                R.Bottom = (R.Bottom + VertScrollBar.Margin);
                R.TopLeft = ScreenToClient(AControl.ClientToScreen(R.TopLeft));
                R.BottomRight = ScreenToClient(AControl.ClientToScreen(R.BottomRight));
                // The left edge takes priority. An overhang on the right scrolls by the excess;
                // for example, Right 350 with ClientWidth 300 adds 50 to the position.
                if ((R.Left < 0)) {
                    {
                        TControlScrollBar horzBar = HorzScrollBar;
                        horzBar.Position = (horzBar.Position + R.Left);
                    }
                }
                else {
                    if ((R.Right > ClientWidth)) {
                        // If the child is wider than the view, Right is clipped so the scroll
                        // brings its left edge to the client's left side.
                        if (((R.Right - R.Left) 
                                    > ClientWidth)) {
                            R.Right = (R.Left + ClientWidth);
                        }
                        {
                            TControlScrollBar horzBar = HorzScrollBar;
                            horzBar.Position = (horzBar.Position + (R.Right - ClientWidth));
                        }
                    }
                }
                if ((R.Top < 0)) {
                    {
                        TControlScrollBar vertBar = VertScrollBar;
                        vertBar.Position = (vertBar.Position + R.Top);
                    }
                }
                else {
                    // Vertical handling mirrors the horizontal case, with the top edge taking
                    // priority.
                    if ((R.Bottom > ClientHeight)) {
                        if (((R.Bottom - R.Top) 
                                    > ClientHeight)) {
                            R.Bottom = (R.Top + ClientHeight);
                        }
                        {
                            TControlScrollBar vertBar = VertScrollBar;
                            vertBar.Position = (vertBar.Position + (R.Bottom - ClientHeight));
                        }
                    }
                }
            }
        }
        
        public new event TAlignInsertBeforeEvent OnAlignInsertBefore {
            // Re-exposes the inherited event; Synchronized makes each add and remove lock this
            // instance.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add => base.OnAlignInsertBefore += value;
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove => base.OnAlignInsertBefore -= value;
        }
        
        public new event TAlignPositionEvent OnAlignPosition {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add => base.OnAlignPosition += value;
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove => base.OnAlignPosition -= value;
        }
        
        [Browsable(true)]
        public TControlScrollBar HorzScrollBar {
            get => FHorzScrollBar;
            set => SetHorzScrollBar(value);
        }
        
        [Browsable(true)]
        public TControlScrollBar VertScrollBar {
            get => FVertScrollBar;
            set => SetVertScrollBar(value);
        }
        
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public class MetaTScrollingWinControl : Elrevia.Vcl.Controls.TWinControl.MetaClass {
            
            public static TScrollingWinControl.MetaTScrollingWinControl Instance;
            
            public MetaTScrollingWinControl() {
                FInstanceTypeHandle = typeof(TScrollingWinControl).TypeHandle;
                FClassParent = Elrevia.Vcl.Controls.TWinControl.MetaClass.Instance;
            }
            
            static MetaTScrollingWinControl() {
                Instance = new TScrollingWinControl.MetaTScrollingWinControl();
                RuntimeHelpers.RunClassConstructor(typeof(TScrollingWinControl).TypeHandle);
            }
            
            public override object __n44d8890f883820620ec58307(Component AOwner) {
                return new TScrollingWinControl(AOwner);
            }
        }
    }
}
