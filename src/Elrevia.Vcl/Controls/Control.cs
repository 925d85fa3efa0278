/*
 * Implements the windowed layer of the control tree: it owns a Win32 window handle, keeps its
 * children in three lists and carries window messages between Windows, its children and its parent
 * form. FControls holds the non-windowed children, FWinControls the windowed ones in z-order, and
 * FTabList the windowed ones in tab order. Combined child indexes cover FControls first and
 * FWinControls after. Windows are created on demand: Handle or UpdateShowing calls CreateHandle,
 * then CreateWnd, CreateParams and CreateWindowHandle, and unhandled messages end in
 * DefaultHandler, which calls the saved FDefWndProc. Children are laid out by AlignControls,
 * DoAlign and DoPosition, bracketed by the DisableAlign/EnableAlign counter. The static
 * FPendingParentWindow hands a foreign parent window from CreateParented to the constructor.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.ActnList;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Imm;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Themes;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.WinUtils;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using static Elrevia.Vcl.Controls.Unit;
using static Elrevia.Vcl.Messages.Unit;
using static Elrevia.Vcl.Windows.Unit;

namespace Elrevia.Vcl.Controls
{
    using Windows = Elrevia.Vcl.Windows.Unit;
    using Forms = Elrevia.Vcl.Forms.Unit;
    using SysUtils = Elrevia.Vcl.SysUtils.Unit;
    using Types = Elrevia.Vcl.Types.Unit;
    using Graphics = Elrevia.Vcl.Graphics.Unit;
    using Themes = Elrevia.Vcl.Themes.Unit;
    using Messages = Elrevia.Vcl.Messages.Unit;
    using MultiMon = Elrevia.Vcl.MultiMon.Unit;
    using WinUtils = Elrevia.Vcl.WinUtils.Unit;
    using DelphiSystem = Elrevia.Delphi.System.Unit;

    public partial class TWinControl : TControl, IWinControl
    {
        /// <summary>
        /// Scratch state for one AlignControls run: the control that asked for alignment, and one
        /// list that DoAlign clears and refills for each alignment kind.
        /// </summary>
        private struct AlignState
        {
            public TControl AControl;
            public Classes.TList AlignList;
        }

        /// <summary>
        /// Carries the filer into DoWriteDesignSize so it can compare this control's design size
        /// with the ancestor being streamed against.
        /// </summary>
        private struct DesignSizeState
        {
            public TFiler Filer;
        }

        /// <summary>
        /// State threaded through TryControlAtPos: the search point in this control's client
        /// coordinates, the same point translated into the candidate's coordinates (P), and the hit
        /// found so far (LControl).
        /// </summary>
        private struct ControlAtPosState
        {
            public System.Boolean AllowDisabled;
            public TPoint Pos;
            public TPoint P;
            public TControl LControl;
        }

        /// <summary>
        /// How CalcConstraints treats one child on one axis: sNone ignores it, sReg and sStretch
        /// let its constraints bound the parent, and sOther adds the child's current size to a
        /// running sum.
        /// </summary>
        private enum ScalingKind
        {
            sNone,
            sReg,
            sStretch,
            sOther
        }

        /// <summary>
        /// One-shot handoff slot. CreateParented fills it for the duration of one construction, and
        /// the constructor takes the value and zeroes it. It is static, so all instances share it.
        /// </summary>
        private static System.UInt32 FPendingParentWindow;

        /// <summary>
        /// Nesting counter for suspended alignment. Nonzero means alignment is disabled.
        /// DisableAlign increments it, and EnableAlign decrements it and realigns once it is back
        /// at zero and csAlignmentNeeded is set.
        /// </summary>
        internal System.UInt16 FAlignLevel;

        /// <summary>
        /// The bevel fields are read by WMNCPaint to draw the non-client frame. Their setters
        /// change them only on a real change and then send CM_BORDERCHANGED so the frame is
        /// recalculated.
        /// </summary>
        internal TBevelEdges FBevelEdges;

        internal TBevelCut FBevelInner;

        internal TBevelCut FBevelOuter;

        internal TBevelKind FBevelKind;

        internal TBevelWidth FBevelWidth;

        /// <summary>
        /// Width in pixels of the band WMNCPaint fills between the client area and the bevel.
        /// </summary>
        internal TBorderWidth FBorderWidth;

        /// <summary>
        /// Background brush. The constructor and CMColorChanged keep its color equal to FColor, and
        /// it is used to erase the background, fill the border band and answer reflected
        /// WM_CTLCOLOR messages.
        /// </summary>
        internal TBrush FBrush;

        /// <summary>
        /// Window procedure that DefaultHandler passes unhandled messages to. CreateWnd sets it
        /// from Params.WndProc, or from the class's lpfnWndProc when CreateSubClass has cleared
        /// WndProc.
        /// </summary>
        internal TFNWndProc FDefWndProc;

        /// <summary>
        /// List of docked clients. SetDockSite creates it only at run time when DockSite is turned
        /// on and frees and nulls it when DockSite is turned off; null counts as zero clients.
        /// </summary>
        internal Classes.TList FDockClients;

        /// <summary>
        /// Dock manager that lays out docked clients. DockClient, UndockClient and AlignControls
        /// use it only when FUseDockManager is set and it is non-null.
        /// </summary>
        internal IDockManager FDockManager;

        internal TImeMode FImeMode;

        /// <summary>
        /// IME name for this control. The constructor sets it to an empty string for a Japanese
        /// primary language and to Screen.DefaultIme otherwise; ResetIme compares it with the
        /// default IME.
        /// </summary>
        internal string FImeName;

        /// <summary>
        /// Handle of a non-VCL parent window. It is used only while FParent is null, as the
        /// WndParent in CreateParams.
        /// </summary>
        internal System.UInt32 FParentWindow;

        /// <summary>
        /// Windowed children in tab order. A child's index in its parent's list is its TabOrder.
        /// </summary>
        internal Classes.TList FTabList;

        /// <summary>
        /// Non-windowed children, or null when there are none. In combined indexes these come
        /// first: with 2 of them and 3 windowed children, index 3 means FWinControls[1].
        /// </summary>
        internal Classes.TList FControls;

        /// <summary>
        /// Windowed children in z-order, with index 0 at the bottom. PrecedingWindow,
        /// SetZOrderPosition and ControlAtPos depend on this order.
        /// </summary>
        internal Classes.TList FWinControls;

        /// <summary>
        /// Tab order read from the stream. It only holds that value while reading, starts at -1,
        /// and FixupTabList turns it into a real position afterwards.
        /// </summary>
        internal System.Int32 FTabOrder;

        internal System.Boolean FTabStop;

        internal System.Boolean FCtl3D;

        /// <summary>
        /// Whether the window has actually been shown. UpdateShowing sets it before sending
        /// CM_SHOWINGCHANGED, and WMNCDestroy clears it.
        /// </summary>
        internal System.Boolean FShowing;

        internal System.Boolean FUseDockManager;

        internal System.Boolean FDockSite;

        /// <summary>
        /// True while Ctl3D follows the parent. An explicit SetCtl3D clears it.
        /// </summary>
        internal System.Boolean FParentCtl3D;

        internal TDockDropEvent FOnDockDrop;

        internal TDockOverEvent FOnDockOver;

        internal Classes.TNotifyEvent FOnEnter;

        internal Classes.TNotifyEvent FOnExit;

        internal TGetSiteInfoEvent FOnGetSiteInfo;

        internal TKeyEvent FOnKeyDown;

        internal TKeyPressEvent FOnKeyPress;

        internal TKeyEvent FOnKeyUp;

        internal TUnDockEvent FOnUnDock;

        internal TAlignInsertBeforeEvent FOnAlignInsertBefore;

        internal TAlignPositionEvent FOnAlignPosition;

        /// <summary>
        /// Wrapper around the HWND together with the thunk that routes window messages to
        /// MainWndProc. The constructor always creates it; a handle of 0 means no window.
        /// </summary>
        protected internal THwndWrapper FHandle;

        protected internal System.Boolean FDoubleBuffered;

        /// <summary>
        /// True between WM_IME_STARTCOMPOSITION and WM_IME_ENDCOMPOSITION. ResetImeComposition acts
        /// only while it is set.
        /// </summary>
        protected internal System.Boolean FInImeComposition;

        /// <summary>
        /// Client size recorded at design time and streamed as the DesignSize property. ChangeScale
        /// scales it while the component is being read.
        /// </summary>
        protected internal TPoint FDesignSize;

        /// <summary>
        /// <para>Creates a control of the given class whose window is parented to a non-VCL window.</para>
        /// </summary>
        public static TWinControl CreateParented(MetaClass Self, [HWND] System.UInt32 AParentWindow)
        {
            // Saves the current pending value so a nested call, or an exception during
            // construction, leaves the slot as it was before this call.
            System.UInt32 vsealed = FPendingParentWindow;
            try
            {
                FPendingParentWindow = AParentWindow;
                // Calls the metaclass's __n44d8890f883820620ec58307 with a null owner. For
                // TWinControl.MetaClass that constructs a TWinControl, and the constructor takes
                // FPendingParentWindow as its FParentWindow.
                return Self.__n44d8890f883820620ec58307((System.ComponentModel.Component)null) as TWinControl;
            }
            finally
            {
                // Restoring in finally matters because the constructor zeroes the slot only when
                // it actually consumes a value.
                FPendingParentWindow = vsealed;
            }
        }

        /// <summary>
        /// <para>Creates a TWinControl that is parented to another window.</para>
        /// </summary>
        public static TWinControl CreateParentedControl(MetaClass Self, [HWND] System.UInt32 ParentWindow)
        {
            return CreateParented(Self, ParentWindow);
        }

        /// <summary>
        /// Turns this control's Min/Max size limits into client-area terms by subtracting the
        /// frame, tightens them with the limits of the visible children, then adds the frame back.
        /// A value of 0 means no limit throughout. Example: Width 200 with an adjusted client width
        /// of 180 gives a frame of 20. MinWidth 100 becomes 80. An alClient child with MinWidth 150
        /// raises it to 150, and an alLeft child 40 wide adds 40, giving 190. The frame is added
        /// back for a final 210.
        /// </summary>
        internal void CalcConstraints(ref System.Int32 MinWidth, ref System.Int32 MinHeight, ref System.Int32 MaxWidth, ref System.Int32 MaxHeight)
        {
            // Limits of the child being examined. DoControlConstraints fills them, and 0 means
            // that child has no limit.
            System.Int32 cMinWidth = 0, cMinHeight = 0, cMaxWidth = 0, cMaxHeight = 0;
            // Needs a live window for the client rectangle and at least one child; otherwise the
            // limits pass through unchanged.
            if ((HandleAllocated() && (ControlCount != 0)))
            {
                TRect vRect = GetClientRect();
                AdjustClientRect(ref vRect);
                // An empty client rectangle (for example a window collapsed to nothing) would give
                // a meaningless frame size, so the limits are left alone.
                if ((!Types.IsRectEmpty(vRect)))
                {
                    // Frame thickness is the outer size minus the adjusted client size. The Min
                    // and Max adjustments are the same numbers, kept separate per limit.
                    System.Int32 AdjustMinWidth = (this.Width - (vRect.Right - vRect.Left));
                    System.Int32 AdjustMinHeight = (this.Height - (vRect.Bottom - vRect.Top));
                    System.Int32 AdjustMaxWidth = (this.Width - (vRect.Right - vRect.Left));
                    System.Int32 AdjustMaxHeight = (this.Height - (vRect.Bottom - vRect.Top));
                    // Only nonzero limits are converted, so 0 keeps meaning no limit instead of
                    // turning into a negative value.
                    if ((MinWidth > 0))
                        MinWidth = (MinWidth - AdjustMinWidth);
                    if ((MinHeight > 0))
                        MinHeight = (MinHeight - AdjustMinHeight);
                    if ((MaxWidth > 0))
                        MaxWidth = (MaxWidth - AdjustMaxWidth);
                    if ((MaxHeight > 0))
                        MaxHeight = (MaxHeight - AdjustMaxHeight);
                    // The finally block adds the frame back even if a child's ConstrainedResize
                    // throws, so the caller never gets client-relative values.
                    try
                    {
                        // The Max variables track the largest limit from stretching children. The
                        // Sum variables total the sizes of children placed side by side along that
                        // axis.
                        System.Int32 MinWidthMax = 0, MinWidthSum = 0, MaxWidthMax = 0, MaxWidthSum = 0;
                        System.Int32 MinHeightMax = 0, MinHeightSum = 0, MaxHeightMax = 0, MaxHeightSum = 0;
                        for (System.Int32 i = 0; i <= (ControlCount - 1); i++)
                        {
                            TControl vControl = get_Controls(i);
                            // Counts children that are visible, or that are being designed and not
                            // hidden by csNoDesignVisible, which is the same test the painting and
                            // extents code uses.
                            if ((vControl.Visible || (((TComponentHelper.get_ComponentState(vControl) & TComponentState.csDesigning) != 0) && ((vControl.ControlStyle & TControlStyle.csNoDesignVisible) == 0))))
                            {
                                DoControlConstraints(vControl, ref cMinWidth, ref cMinHeight, ref cMaxWidth, ref cMaxHeight);
                                ScalingKind HScale;
                                switch (vControl.Align)
                                {
                                    case TAlign.alNone:
                                        // Anchored both left and right, the child stretches with
                                        // the parent, so its limit is moved into parent terms by
                                        // adding the room around it. Example: client 180 wide,
                                        // child 100 wide with MinWidth 60 gives 180 - 100 + 60 =
                                        // 140; a narrower parent client would squeeze the child
                                        // below 60.
                                        if (((vControl.Anchors & (TAnchors.akLeft | TAnchors.akRight)) == (TAnchors.akLeft | TAnchors.akRight)))
                                        {
                                            HScale = ScalingKind.sReg;
                                            if ((cMinWidth > 0))
                                                cMinWidth = vRect.Right - vRect.Left - vControl.Width + cMinWidth;
                                            if ((cMaxWidth > 0))
                                                cMaxWidth = vRect.Right - vRect.Left + cMaxWidth - vControl.Width;
                                        }
                                        else
                                        {
                                            // A child without stretching anchors keeps its size,
                                            // so it adds no limit on this axis.
                                            HScale = ScalingKind.sNone;
                                        }
                                        break;
                                    case TAlign.alTop:
                                    case TAlign.alBottom:
                                        // Top and bottom aligned children span the full client
                                        // width, so their width limits apply directly.
                                        HScale = ScalingKind.sReg;
                                        break;
                                    case TAlign.alClient:
                                        HScale = ScalingKind.sStretch;
                                        break;
                                    // alLeft, alRight and alCustom children sit beside each other
                                    // horizontally, so their widths are summed rather than
                                    // compared.
                                    default:
                                        HScale = ScalingKind.sOther;
                                        break;
                                }
                                ScalingKind VScale;
                                switch (vControl.Align)
                                {
                                    case TAlign.alNone:
                                        if (((vControl.Anchors & (TAnchors.akTop | TAnchors.akBottom)) == (TAnchors.akTop | TAnchors.akBottom)))
                                        {
                                            // Same conversion as the horizontal case, using top
                                            // and bottom anchors and the client height.
                                            VScale = ScalingKind.sReg;
                                            if ((cMinHeight > 0))
                                                cMinHeight = vRect.Bottom - vRect.Top - vControl.Height + cMinHeight;
                                            if ((cMaxHeight > 0))
                                                cMaxHeight = vRect.Bottom - vRect.Top + cMaxHeight - vControl.Height;
                                        }
                                        else
                                        {
                                            VScale = ScalingKind.sNone;
                                        }
                                        break;
                                    case TAlign.alLeft:
                                    case TAlign.alRight:
                                        // Left and right aligned children span the full client
                                        // height, so their height limits apply directly.
                                        VScale = ScalingKind.sReg;
                                        break;
                                    case TAlign.alClient:
                                        VScale = ScalingKind.sStretch;
                                        break;
                                    default:
                                        VScale = ScalingKind.sOther;
                                        break;
                                }
                                // A stretching child can only raise MinWidth or lower a nonzero
                                // MaxWidth; a limit looser than the current one is ignored.
                                if (((HScale == ScalingKind.sReg) || (HScale == ScalingKind.sStretch)))
                                {
                                    if (((cMinWidth > 0) && (cMinWidth > MinWidth)))
                                    {
                                        MinWidth = cMinWidth;
                                        if ((MinWidth > MinWidthMax))
                                            MinWidthMax = MinWidth;
                                    }
                                    if (((cMaxWidth > 0) && (cMaxWidth < MaxWidth)))
                                    {
                                        MaxWidth = cMaxWidth;
                                        if ((MaxWidth > MaxWidthMax))
                                            MaxWidthMax = MaxWidth;
                                    }
                                }
                                else if ((HScale == ScalingKind.sOther))
                                {
                                    MinWidthSum = (MinWidthSum + vControl.Width);
                                    MaxWidthSum = (MaxWidthSum + vControl.Width);
                                }
                                if (((VScale == ScalingKind.sReg) || (VScale == ScalingKind.sStretch)))
                                {
                                    if (((cMinHeight > 0) && (cMinHeight > MinHeight)))
                                    {
                                        MinHeight = cMinHeight;
                                        if ((MinHeight > MinHeightMax))
                                            MinHeightMax = MinHeight;
                                    }
                                    if (((cMaxHeight > 0) && (cMaxHeight < MaxHeight)))
                                    {
                                        MaxHeight = cMaxHeight;
                                        if ((MaxHeight > MaxHeightMax))
                                            MaxHeightMax = MaxHeight;
                                    }
                                }
                                else if ((VScale == ScalingKind.sOther))
                                {
                                    MinHeightSum = (MinHeightSum + vControl.Height);
                                    MaxHeightSum = (MaxHeightSum + vControl.Height);
                                }
                            }
                        }

                        // The final minimum is the largest stretching minimum plus the widths of
                        // the side-by-side children, applied only when it exceeds what was already
                        // required.
                        if (((MinWidthMax > 0) && ((MinWidthMax + MinWidthSum) > MinWidth)))
                            MinWidth = (MinWidthMax + MinWidthSum);
                        // The maximum grows by the same sum, and it also applies when the parent
                        // had no maximum (MaxWidth 0).
                        if ((MaxWidthMax > 0))
                            if (((MaxWidth == 0) || ((MaxWidthMax + MaxWidthSum) > MaxWidth)))
                                MaxWidth = (MaxWidthMax + MaxWidthSum);
                        if (((MinHeightMax > 0) && ((MinHeightMax + MinHeightSum) > MinHeight)))
                            MinHeight = (MinHeightMax + MinHeightSum);
                        if ((MaxHeightMax > 0))
                            if (((MaxHeight == 0) || ((MaxHeightMax + MaxHeightSum) > MaxHeight)))
                                MaxHeight = (MaxHeightMax + MaxHeightSum);
                    }
                    finally
                    {
                        // Adds the frame back to each nonzero limit so the caller gets outer sizes
                        // again.
                        if ((MinWidth > 0))
                            MinWidth = (MinWidth + AdjustMinWidth);
                        if ((MinHeight > 0))
                            MinHeight = (MinHeight + AdjustMinHeight);
                        if ((MaxWidth > 0))
                            MaxWidth = (MaxWidth + AdjustMaxWidth);
                        if ((MaxHeight > 0))
                            MaxHeight = (MaxHeight + AdjustMaxHeight);
                    }

                }

            }

        }

        internal System.Boolean GetAlignDisabled()
        {
            // Alignment counts as disabled at any nesting depth above zero.
            return (FAlignLevel != 0);
        }

        /// <summary>
        /// Resolves a combined child index: indexes below the FControls count address non-windowed
        /// children, and the rest address FWinControls, shifted down by that count.
        /// </summary>
        internal TControl GetControl(System.Int32 Index)
        {
            System.Int32 count;
            if ((FControls != null))
                count = FControls.Count;
            else
                count = 0;
            // Any index at or past the non-windowed count is passed to FWinControls, so range
            // checking is left to that list.
            if ((Index < count))
                return FControls[Index] as TControl;
            else
                return FWinControls[(Index - count)] as TControl;
        }

        /// <summary>
        /// Total of both child lists; a null list counts as zero.
        /// </summary>
        internal System.Int32 GetControlCount()
        {
            System.Int32 result = 0;
            if ((FControls != null))
                result = (result + FControls.Count);
            if ((FWinControls != null))
                result = (result + FWinControls.Count);
            return result;
        }

        internal System.Int32 GetDockClientCount()
        {
            if ((FDockClients != null))
                return FDockClients.Count;
            else
                return 0;
        }

        /// <summary>
        /// Returns null when there is no client list, that is when the control is not a run-time
        /// dock site.
        /// </summary>
        internal TControl GetDockClients(System.Int32 Index)
        {
            if ((FDockClients != null))
                return FDockClients[Index] as TControl;
            else
                return null;
        }

        /// <summary>
        /// Reading Handle goes through here, so it creates the window (and its parents' windows,
        /// through HandleNeeded) when none exists yet.
        /// </summary>
        [return: HWND]
        internal System.UInt32 GetHandle()
        {
            HandleNeeded();
            return this.WindowHandle;
        }

        internal System.Boolean GetParentBackground()
        {
            return ((this.ControlStyle & TControlStyle.csParentBackground) != 0);
        }

        /// <summary>
        /// The tab order is the position in the parent's FTabList, or -1 when this control is not
        /// in it. With no parent it is TTabOrder.MinValue.
        /// </summary>
        internal TTabOrder GetTabOrder()
        {
            if ((FParent != null))
                return (TTabOrder)(System.Int16)FParent.FTabList.IndexOf(this);
            else
                return TTabOrder.MinValue;
        }

        /// <summary>
        /// Starts from the full count and subtracts one for each hidden client.
        /// </summary>
        internal System.Int32 GetVisibleDockClientCount()
        {
            System.Int32 result = GetDockClientCount();
            if ((result > 0))
            {
                for (System.Int32 i = (result - 1); i >= 0; i--)
                    if ((!(FDockClients[i] as TControl).Visible))
                        result = (result - 1);
            }

            return result;
        }

        /// <summary>
        /// Unlike GetHandle, this never creates a window; it returns 0 when none exists.
        /// </summary>
        [return: HWND]
        internal System.UInt32 GetWindowHandle()
        {
            if (FHandle != null)
                return FHandle.Handle;
            else
                return 0;
        }

        /// <summary>
        /// Windowed children go into both FWinControls and FTabList, so a new one ends up on top of
        /// the z-order and last in tab order. FParent is set directly, without going through the
        /// Parent property.
        /// </summary>
        internal void Insert(TControl AControl)
        {
            if ((AControl != null))
            {
                if ((AControl is TWinControl))
                {
                    Unit.ListAdd(ref FWinControls, AControl);
                    Unit.ListAdd(ref FTabList, AControl);
                }
                else
                {
                    Unit.ListAdd(ref FControls, AControl);
                }

                AControl.FParent = this;
            }

        }

        /// <summary>
        /// Invalidates this control's bounds grown by one pixel on each side in the parent window,
        /// so a 3D frame drawn just outside the control is repainted. Callers check that Parent is
        /// set.
        /// </summary>
        internal void InvalidateFrame()
        {
            TRect rc = this.BoundsRect;
            Windows.InflateRect(ref rc, 1, 1);
            Windows.InvalidateRect(Parent.WindowHandle, ref rc, (LongBool)(-1));
        }

        /// <summary>
        /// Help is resolved upward: a keyword or a nonzero context on this control goes to the
        /// application; otherwise the parent is asked, recursively. A control with nothing at any
        /// level does nothing.
        /// </summary>
        internal void InvokeHelp()
        {
            switch (HelpType)
            {
                case THelpType.htKeyword:
                    {
                        if (!string.IsNullOrEmpty(HelpKeyword))
                        {
                            Forms.Application.HelpKeyword(HelpKeyword);
                            return;
                        }

                        break;
                    }

                case THelpType.htContext:
                    {
                        if ((System.Int32)HelpContext != 0)
                        {
                            Forms.Application.HelpContext(HelpContext);
                            return;
                        }

                        break;
                    }

            }

            if ((Parent != null))
                Parent.InvokeHelp();
        }

        /// <summary>
        /// Ctl3D is streamed only when it is not inherited from the parent.
        /// </summary>
        internal System.Boolean IsCtl3DStored()
        {
            return (!this.ParentCtl3D);
        }

        [return: HWND]
        internal System.UInt32 PrecedingWindow(TWinControl Control)
        {
            for (System.Int32 I = (FWinControls.IndexOf(Control) + 1); (I < FWinControls.Count); I++)
            {
                System.UInt32 Wnd = (FWinControls[I] as TWinControl).WindowHandle;
                if ((Wnd != 0))
                    return Wnd;
            }
            return 0;
        }

        /// <summary>
        /// Reads the two-integer DesignSize list and sets sfDesignSize so ChangeScale knows the
        /// value came from the stream and should be scaled.
        /// </summary>
        internal void ReadDesignSize(TReader Reader)
        {
            Reader.ReadListBegin();
            FDesignSize.X = Reader.ReadInteger();
            FDesignSize.Y = Reader.ReadInteger();
            this.FScalingFlags |= TScalingFlags.sfDesignSize;
            Reader.ReadListEnd();
        }

        /// <summary>
        /// Mirror of Insert. It takes the control out of the tab and z-order lists or the
        /// non-windowed list, then clears its FParent directly.
        /// </summary>
        internal void Remove(TControl AControl)
        {
            if ((AControl is TWinControl))
            {
                Unit.ListRemove(ref FTabList, AControl);
                Unit.ListRemove(ref FWinControls, AControl);
            }
            else
            {
                Unit.ListRemove(ref FControls, AControl);
            }

            AControl.FParent = null;
        }

        /// <summary>
        /// Asks the top parent form to take focus away from this control; Removing is passed
        /// through to DefocusControl.
        /// </summary>
        internal void RemoveFocus(System.Boolean Removing)
        {
            TCustomForm i;
            i = Forms.GetParentForm(this, true);
            if ((i != null))
                i.DefocusControl(this, Removing);
        }

        /// <summary>
        /// Index 0 is the inner cut and 1 the outer cut, matching the BevelInner and BevelOuter
        /// properties. Any other index is ignored.
        /// </summary>
        internal void SetBevelCut(System.Int32 Index, TBevelCut Value)
        {
            switch (Index)
            {
                case 0:
                    {
                        if ((Value != FBevelInner))
                        {
                            FBevelInner = Value;
                            Perform(CM_BORDERCHANGED, 0, 0);
                        }

                        break;
                    }

                case 1:
                    {
                        if ((Value != FBevelOuter))
                        {
                            FBevelOuter = Value;
                            Perform(CM_BORDERCHANGED, 0, 0);
                        }

                        break;
                    }

            }
        }

        internal void SetBevelEdges(TBevelEdges Value)
        {
            if ((Value != FBevelEdges))
            {
                FBevelEdges = Value;
                Perform(CM_BORDERCHANGED, 0, 0);
            }

        }

        internal void SetBevelKind(TBevelKind Value)
        {
            if ((Value != FBevelKind))
            {
                FBevelKind = Value;
                Perform(CM_BORDERCHANGED, 0, 0);
            }

        }

        internal void SetBevelWidth(TBevelWidth Value)
        {
            if ((Value != FBevelWidth))
            {
                FBevelWidth = Value;
                Perform(CM_BORDERCHANGED, 0, 0);
            }

        }

        internal void SetBorderWidth(TBorderWidth Value)
        {
            if ((FBorderWidth != Value))
            {
                FBorderWidth = Value;
                Perform(CM_BORDERCHANGED, 0, 0);
            }

        }

        /// <summary>
        /// An explicit value stops inheriting from the parent. CMParentCtl3DChanged calls this too
        /// and then sets FParentCtl3D back to true.
        /// </summary>
        internal void SetCtl3D(System.Boolean Value)
        {
            if ((FCtl3D != Value))
            {
                FCtl3D = Value;
                FParentCtl3D = false;
                // CMCtl3DChanged redraws the frame and passes the change on to the children.
                Perform(CM_CTL3DCHANGED, 0, 0);
            }

        }

        /// <summary>
        /// At design time only the flag changes. At run time the control is registered or
        /// unregistered as a dock site, and the client list and dock manager are created or dropped
        /// with it.
        /// </summary>
        internal void SetDockSite(System.Boolean Value)
        {
            if ((Value != FDockSite))
            {
                FDockSite = Value;
                if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0))
                {
                    Unit.RegisterDockSite(this, Value);
                    if ((!Value))
                    {
                        FDockClients?.Free();
                        FDockClients = null;
                        FDockManager = null;
                    }
                    else
                    {
                        if ((FDockClients == null))
                            FDockClients = new Classes.TList();
                        // CreateDockManager returns a new manager only if none exists and
                        // UseDockManager is also set; otherwise it returns the current
                        // FDockManager.
                        FDockManager = CreateDockManager();
                    }

                }

            }

        }

        /// <summary>
        /// The notification is held back while the component is being read and when there is no
        /// parent. ReadState sends CM_PARENTCTL3DCHANGED once loading is done.
        /// </summary>
        internal void SetParentCtl3D(System.Boolean Value)
        {
            if ((FParentCtl3D != Value))
            {
                FParentCtl3D = Value;
                if (((FParent != null) && ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0)))
                    Perform(CM_PARENTCTL3DCHANGED, 0, 0);
            }

        }

        /// <summary>
        /// Applies only when there is no VCL parent. A live window that already had a foreign
        /// parent is moved with SetParent. In every other case the window is destroyed, so
        /// UpdateControlState can create it again under the new parent.
        /// </summary>
        internal void SetParentWindow([HWND] System.UInt32 Value)
        {
            if (((FParent == null) && (FParentWindow != Value)))
            {
                if (((WindowHandle != 0) && (FParentWindow != 0) && (Value != 0)))
                {
                    FParentWindow = Value;
                    Windows.SetParent(WindowHandle, Value);
                    // On Windows 2000 and later NT systems the moved window's focus and
                    // accelerator cues are reset to hidden.
                    if (((SysUtils.Win32MajorVersion >= 5) && (SysUtils.Win32Platform == VER_PLATFORM_WIN32_NT)))
                        Perform(WM_CHANGEUISTATE, Windows.MakeWParam(UIS_INITIALIZE, UISF_HIDEFOCUS | UISF_HIDEACCEL), 0);
                }
                else
                {
                    DestroyHandle();
                    FParentWindow = Value;
                }

                UpdateControlState();
            }

        }

        /// <summary>
        /// While the state is being read, the value is only stored; FixupTabList applies it once
        /// all siblings exist.
        /// </summary>
        internal void SetTabOrder(TTabOrder Value)
        {
            if (((ControlState & TControlState.csReadingState) != 0))
                FTabOrder = ((System.Int16)(Value));
            else
                UpdateTabOrder(Value);
        }

        /// <summary>
        /// Keeps the WS_TABSTOP style bit of a live window in step with the property. A window
        /// created later gets the bit from CreateParams.
        /// </summary>
        internal void SetTabStop(System.Boolean Value)
        {
            System.Int32 Flag = default(System.Int32);
            if ((FTabStop != Value))
            {
                FTabStop = Value;
                if (this.HandleAllocated())
                {
                    Flag = (Windows.GetWindowLong(this.WindowHandle, Unit.GWL_STYLE) & ~WS_TABSTOP);
                    if (Value)
                        Flag = (Flag | WS_TABSTOP);
                    Windows.SetWindowLong(this.WindowHandle, Unit.GWL_STYLE, Flag);
                }

                Perform(CM_TABSTOPCHANGED, 0, 0);
            }

        }

        /// <summary>
        /// Turning this on creates a manager at run time. Turning it off leaves any existing
        /// FDockManager in place.
        /// </summary>
        internal void SetUseDockManager(System.Boolean Value)
        {
            if ((FUseDockManager != Value))
            {
                FUseDockManager = Value;
                if ((((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) && Value))
                    FDockManager = CreateDockManager();
            }

        }

        /// <summary>
        /// The wrapper is created lazily, and only for a nonzero handle. Setting 0 on an existing
        /// wrapper stores 0 and keeps the wrapper and its thunk.
        /// </summary>
        internal void SetWindowHandle([HWND] System.UInt32 Value)
        {
            if ((FHandle == null))
            {
                if ((Value == 0))
                    return;
                FHandle = new THwndWrapper();
            }

            FHandle.Handle = Value;
        }

        /// <summary>
        /// Position is a combined child index, so the non-windowed count is subtracted to get an
        /// FWinControls index, which is then clamped and the list reordered. Example: with 3
        /// non-windowed and 4 windowed siblings, Position 5 becomes 2. The live window is then
        /// moved to match the new list order.
        /// </summary>
        internal void SetZOrderPosition(System.Int32 Position)
        {
            System.Int32 I = default(System.Int32), Count = default(System.Int32);
            System.UInt32 PrevHandle = default(System.UInt32);
            if ((FParent != null))
            {
                if ((FParent.FControls != null))
                    Position = (Position - FParent.FControls.Count);
                I = FParent.FWinControls.IndexOf(this);
                if ((I >= 0))
                {
                    Count = FParent.FWinControls.Count;
                    if ((Position < 0))
                        Position = 0;
                    if ((Position >= Count))
                        Position = (Count - 1);
                    if ((Position != I))
                    {
                        FParent.FWinControls.Delete(I);
                        FParent.FWinControls.Insert(Position, this);
                    }

                }

                if ((this.WindowHandle != 0))
                {
                    // Index 0 goes to the bottom and the last index to the top. Moving up places
                    // the window behind the sibling now just above it. Moving down places it
                    // behind the sibling that now occupies its old slot. Reading .Handle may
                    // create that sibling's window.
                    if ((Position == 0))
                        PrevHandle = HWND_BOTTOM;
                    else if ((Position == (FParent.FWinControls.Count - 1)))
                        PrevHandle = HWND_TOP;
                    else if ((Position > I))
                        PrevHandle = (FParent.FWinControls[(Position + 1)] as TWinControl).Handle;
                    else if ((Position < I))
                        PrevHandle = (FParent.FWinControls[Position] as TWinControl).Handle;
                    else
                        return;
                    Windows.SetWindowPos(this.WindowHandle, PrevHandle, 0, 0, 0, 0, (SWP_NOMOVE | SWP_NOSIZE));
                }

            }

        }

        /// <summary>
        /// Clamps Value to 0 through Count-1 and moves this control there in the parent's FTabList.
        /// Example: with 3 entries, 7 becomes 2. A control with no entry (negative position) is
        /// left alone.
        /// </summary>
        internal void UpdateTabOrder(TTabOrder Value)
        {
            System.Int32 OldPos = default(System.Int32), Count = default(System.Int32);
            OldPos = ((System.Int16)(GetTabOrder()));
            if ((OldPos >= 0))
            {
                Count = FParent.FTabList.Count;
                if (((System.Int16)(Value) < 0))
                    Value = ((TTabOrder)(0));
                if (((System.Int16)(Value) >= Count))
                    Value = ((TTabOrder)(((System.Int16)((Count - 1)))));
                if (((System.Int16)(Value) != OldPos))
                {
                    FParent.FTabList.Delete(OldPos);
                    FParent.FTabList.Insert(((System.Int16)(Value)), this);
                }

            }

        }

        /// <summary>
        /// Decides whether the window should be shown and makes it so. Being hidden hides it,
        /// except at design time when csNoDesignVisible is clear, and reading state always hides
        /// it. Showing creates the window and updates the windowed children before this control's
        /// own show state changes.
        /// </summary>
        internal void UpdateShowing()
        {
            System.Boolean State = default(System.Boolean);
            if (((!FVisible && (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) || ((ControlStyle & TControlStyle.csNoDesignVisible) != 0))) || ((ControlState & TControlState.csReadingState) != 0)))
                State = false;
            else
                State = true;
            if (State)
            {
                if ((WindowHandle == 0))
                    CreateHandle();
                if ((FWinControls != null))
                    for (System.Int32 I = 0; (I <= (FWinControls.Count - 1)); I++)
                        (FWinControls[I] as TWinControl).UpdateShowing();
            }

            // Nothing is sent when there is no window or the state is unchanged. This keeps
            // CM_SHOWINGCHANGED from arriving without a handle to act on.
            if (((WindowHandle != 0) && (FShowing != State)))
            {
                FShowing = State;
                try
                {
                    Perform(CM_SHOWINGCHANGED, 0, 0);
                }
                catch (System.Exception error)
                {
                    // If showing or hiding fails, FShowing is put back so it still describes the
                    // window. The exception object is recorded in FExceptObject and the exception
                    // is rethrown.
                    object wrapped = error is RuntimeWrappedException ? ((RuntimeWrappedException)error).WrappedException : error;
                    DelphiSystem.FExceptObject = wrapped;
                    FShowing = !State;
                    throw;
                }

            }

        }

        /// <summary>
        /// Records the current client size (the client rectangle's bottom-right, since its top-left
        /// is 0,0) and writes it as a two-integer list.
        /// </summary>
        internal void WriteDesignSize(TWriter Writer)
        {
            FDesignSize = this.ClientRect.BottomRight;
            Writer.WriteListBegin();
            Writer.WriteInteger(FDesignSize.X);
            Writer.WriteInteger(FDesignSize.Y);
            Writer.WriteListEnd();
        }

        /// <summary>
        /// Looks for a handler of the key as a shortcut. Outside design time it tries the popup
        /// menu of this control and of each ancestor (only menus with a window), then the top
        /// parent form. As a last step, always taken, it asks the application through
        /// CM_APPKEYDOWN.
        /// </summary>
        internal System.Boolean IsMenuKey(ref TWMKey Message)
        {
            if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0))
            {
                for (TWinControl p = this; p != null; p = p.Parent)
                {
                    TPopupMenu vPopup = p.GetPopupMenu();
                    if (((vPopup != null) && (vPopup.WindowHandle != 0) && vPopup.IsShortCut(ref Message)))
                        return true;
                }

                TCustomForm i = Forms.GetParentForm(this, true);
                if (((i != null) && i.IsShortCut(ref Message)))
                    return true;
            }

            return (Unit.SendAppMessage(CM_APPKEYDOWN, Message.CharCode, Message.KeyData) != 0);
        }

        /// <summary>
        /// Typical handler for messages that a parent receives about a child window. DoControlMsg
        /// is given the child identified in the message (here Ctl) and reports whether it handled
        /// it; only then is the default procedure skipped. The message goes by ref as object and is
        /// cast back afterwards, so a replaced message object is seen by the caller.
        /// </summary>
        [MessageMethod(WM_COMMAND)]
        public virtual void WMCommand(ref TWMCommand Message)
        {
            object BoxedMessage = Message as object;
            System.Boolean Handled = Unit.DoControlMsg(Message.Ctl, ref BoxedMessage);
            Message = BoxedMessage as TWMCommand;
            if ((!Handled))
            {
                BoxedMessage = Message as object;
                DefaultHandler(ref BoxedMessage);
                Message = BoxedMessage as TWMCommand;
            }
        }

        [MessageMethod(WM_NOTIFY)]
        public virtual void WMNotify(ref TWMNotify Message)
        {
            object BoxedMessage = Message as object;
            // The sending child is taken from the NMHDR hwndFrom field.
            System.Boolean Handled = Unit.DoControlMsg(Message.NMHdr.hwndFrom, ref BoxedMessage);
            Message = BoxedMessage as TWMNotify;
            if ((!Handled))
            {
                BoxedMessage = Message as object;
                DefaultHandler(ref BoxedMessage);
                Message = BoxedMessage as TWMNotify;
            }
        }

        /// <summary>
        /// Refreshes the shared palette state, then sends CM_SYSCOLORCHANGE, which CMSysColorChange
        /// passes to every child.
        /// </summary>
        [MessageMethod(WM_SYSCOLORCHANGE)]
        public virtual void WMSysColorChange(ref TWMNoParams Message)
        {
            Graphics.PaletteChanged();
            Perform(CM_SYSCOLORCHANGE, 0, 0);
        }

        [MessageMethod(WM_HSCROLL)]
        public virtual void WMHScroll(ref TWMScroll Message)
        {
            object BoxedMessage = Message as object;
            // The scroll bar window named in the message is tried first; WMVScroll below does the
            // same for vertical scrolling.
            System.Boolean Handled = Unit.DoControlMsg(Message.ScrollBar, ref BoxedMessage);
            Message = BoxedMessage as TWMScroll;
            if ((!Handled))
            {
                BoxedMessage = Message as object;
                DefaultHandler(ref BoxedMessage);
                Message = BoxedMessage as TWMScroll;
            }
        }

        [MessageMethod(WM_VSCROLL)]
        public virtual void WMVScroll(ref TWMScroll Message)
        {
            object BoxedMessage = Message as object;
            System.Boolean Handled = Unit.DoControlMsg(Message.ScrollBar, ref BoxedMessage);
            Message = BoxedMessage as TWMScroll;
            if ((!Handled))
            {
                BoxedMessage = Message as object;
                DefaultHandler(ref BoxedMessage);
                Message = BoxedMessage as TWMScroll;
            }
        }

        [MessageMethod(WM_COMPAREITEM)]
        public virtual void WMCompareItem(ref TWMCompareItem Message)
        {
            object BoxedMessage = Message as object;
            // Here the child is named by control ID rather than handle. CreateWnd gives any child
            // window without an ID an ID equal to its own handle value; WMDeleteItem, WMDrawItem
            // and WMMeasureItem below also use the ID.
            System.Boolean Handled = Unit.DoControlMsg(Message.CompareItemStruct.CtlID, ref BoxedMessage);
            Message = BoxedMessage as TWMCompareItem;
            if ((!Handled))
            {
                BoxedMessage = Message as object;
                DefaultHandler(ref BoxedMessage);
                Message = BoxedMessage as TWMCompareItem;
            }
        }

        [MessageMethod(WM_DELETEITEM)]
        public virtual void WMDeleteItem(ref TWMDeleteItem Message)
        {
            object BoxedMessage = Message as object;
            System.Boolean Handled = Unit.DoControlMsg(Message.DeleteItemStruct.CtlID, ref BoxedMessage);
            Message = BoxedMessage as TWMDeleteItem;
            if ((!Handled))
            {
                BoxedMessage = Message as object;
                DefaultHandler(ref BoxedMessage);
                Message = BoxedMessage as TWMDeleteItem;
            }
        }

        [MessageMethod(WM_DRAWITEM)]
        public virtual void WMDrawItem(ref TWMDrawItem Message)
        {
            object BoxedMessage = Message as object;
            System.Boolean Handled = Unit.DoControlMsg(Message.DrawItemStruct.CtlID, ref BoxedMessage);
            Message = BoxedMessage as TWMDrawItem;
            if ((!Handled))
            {
                BoxedMessage = Message as object;
                DefaultHandler(ref BoxedMessage);
                Message = BoxedMessage as TWMDrawItem;
            }
        }

        [MessageMethod(WM_MEASUREITEM)]
        public virtual void WMMeasureItem(ref TWMMeasureItem Message)
        {
            object BoxedMessage = Message as object;
            System.Boolean Handled = Unit.DoControlMsg(Message.MeasureItemStruct.CtlID, ref BoxedMessage);
            Message = BoxedMessage as TWMMeasureItem;
            if ((!Handled))
            {
                BoxedMessage = Message as object;
                DefaultHandler(ref BoxedMessage);
                Message = BoxedMessage as TWMMeasureItem;
            }
        }

        /// <summary>
        /// When themes are on and the control has csParentBackground, the parent's background is
        /// drawn instead. Otherwise the client area is filled with FBrush, but a double-buffered
        /// control skips the fill unless WParam equals LParam. Result 1 reports the background as
        /// erased in every case.
        /// </summary>
        [MessageMethod(WM_ERASEBKGND)]
        public virtual void WMEraseBkgnd(ref TWMEraseBkgnd Message)
        {
            TThemeServices vTheme = Themes.ThemeServices();
            if ((vTheme.ThemesEnabled && (Parent != null) && ((FControlStyle & TControlStyle.csParentBackground) != 0)))
                vTheme.DrawParentBackground(Handle, Message.DC, System.IntPtr.Zero, false);
            else if (((!FDoubleBuffered) || ((Message.OriginalMessage.WParam == Message.OriginalMessage.LParam))))
            {
                TRect R = ClientRect;
                Windows.FillRect(Message.DC, ref R, FBrush.Handle);
            }
            Message.Result = 1;
        }

        [MessageMethod(WM_WINDOWPOSCHANGED)]
        public virtual void WMWindowPosChanged(ref TWMWindowPosMsg Message)
        {
            System.Boolean Framed = default(System.Boolean), Moved = default(System.Boolean), Sized = default(System.Boolean);
            tagWINDOWPOS WindowPos = default(tagWINDOWPOS);
            WindowPos = Message.WindowPos;
            // A 3D framed control with a parent has a frame drawn outside its bounds, which must
            // be redrawn when the window moves, unless the move asked for no redraw.
            if ((FCtl3D && ((ControlStyle & TControlStyle.csFramed) != 0) && (Parent != null) && ((WindowPos.flags & SWP_NOREDRAW) == 0)))
                Framed = true;
            else
                Framed = false;
            // Moves and resizes of a hidden window need no frame repaint, so they count only while
            // the window is visible.
            if ((((WindowPos.flags & SWP_NOMOVE) != 0) || ((System.Int32)Windows.IsWindowVisible(WindowHandle) == 0)))
                Moved = false;
            else
                Moved = true;
            if ((((WindowPos.flags & SWP_NOSIZE) != 0) || ((System.Int32)Windows.IsWindowVisible(WindowHandle) == 0)))
                Sized = false;
            else
                Sized = true;
            // The first invalidate clears the frame at the old position, which BoundsRect still
            // holds because UpdateBounds has not run yet.
            if ((Framed && (Moved || Sized)))
                InvalidateFrame();
            // Bounds are not read back while the handle is being destroyed.
            if (((ControlState & TControlState.csDestroyingHandle) == 0))
                UpdateBounds();
            base.WMWindowPosChanged(ref Message);
            // The second invalidate draws the frame at the new position, and also when the window
            // is only shown or hidden.
            if ((Framed && (Moved || Sized || ((WindowPos.flags & (SWP_SHOWWINDOW | SWP_HIDEWINDOW)) != 0))))
                InvalidateFrame();
        }

        [MessageMethod(WM_WINDOWPOSCHANGING)]
        public virtual void WMWindowPosChanging(ref TWMWindowPosMsg Message)
        {
            tagWINDOWPOS WindowPos = default(tagWINDOWPOS);
            object BoxedMessage = default(object);
            // Size checks are skipped while reading or destroying, so streamed sizes are accepted
            // as they are.
            if (((TComponentHelper.get_ComponentState(this) & (TComponentState.csReading | TComponentState.csDestroying)) == 0))
            {
                WindowPos = Message.WindowPos;
                // CheckNewSize may adjust cx and cy in place. If it rejects the size, SWP_NOSIZE
                // makes Windows keep the old size. The copied WINDOWPOS is written back so the
                // change takes effect.
                if ((((WindowPos.flags & SWP_NOSIZE) == 0) && (!CheckNewSize(ref WindowPos.cx, ref WindowPos.cy))))
                    WindowPos.flags = (WindowPos.flags | SWP_NOSIZE);
                Message.WindowPos = WindowPos;
            }

            BoxedMessage = Message as object;
            DefaultHandler(ref BoxedMessage);
            Message = BoxedMessage as TWMWindowPosMsg;
        }

        /// <summary>
        /// Order matters: the fields take the new size first, then default processing runs, then
        /// children are realigned to the new client area, and last OnResize fires. OnResize is
        /// skipped while loading.
        /// </summary>
        [MessageMethod(WM_SIZE)]
        public virtual void WMSize(ref TWMSize Message)
        {
            object BoxedMessage = default(object);
            UpdateBounds();
            BoxedMessage = Message as object;
            DefaultHandler(ref BoxedMessage);
            Message = BoxedMessage as TWMSize;
            Realign();
            if (((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0))
                Resize();
        }

        /// <summary>
        /// Default processing runs first, then Left and Top are read back from the window.
        /// </summary>
        [MessageMethod(WM_MOVE)]
        public virtual void WMMove(ref TWMPosition Message)
        {
            object BoxedMessage = default(object);
            BoxedMessage = Message as object;
            DefaultHandler(ref BoxedMessage);
            Message = BoxedMessage as TWMPosition;
            UpdateBounds();
        }

        [MessageMethod(WM_SETCURSOR)]
        public virtual void WMSetCursor(ref TWMSetCursor Message)
        {
            object BoxedMessage = default(object);
            // Only requests for this window's own cursor are handled here; requests about child
            // windows go straight to the default procedure.
            if ((Message.CursorWnd == WindowHandle))
                switch (Message.HitTest)
                {
                    case HTCLIENT:
                        {
                            TCursor vCursor;
                            TPoint p = default(TPoint);
                            TControl vControl = default(TControl);
                            // A global Screen.Cursor other than crDefault wins. Otherwise the
                            // cursor of the non-windowed child under the mouse is used, then this
                            // control's own cursor; at design time both become an arrow.
                            vCursor = Forms.Screen.Cursor;
                            if (((System.Int16)(vCursor) == ((System.Int16)(crDefault))))
                            {
                                Windows.GetCursorPos(out p);
                                vControl = ControlAtPos(this.ScreenToClient(p), false, false);
                                if ((vControl != null))
                                    if (((TComponentHelper.get_ComponentState(vControl) & TComponentState.csDesigning) != 0))
                                        vCursor = crArrow;
                                    else
                                        vCursor = vControl.FCursor;
                                if (((System.Int16)(vCursor) == ((System.Int16)(crDefault))))
                                    if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0))
                                        vCursor = crArrow;
                                    else
                                        vCursor = FCursor;
                            }

                            // Result 1 tells Windows the cursor was set, and return skips the
                            // default procedure that would reset it.
                            if (((System.Int16)(vCursor) != ((System.Int16)(crDefault))))
                            {
                                Windows.SetCursor(Forms.Screen.get_Cursors((System.Int16)(vCursor)));
                                Message.Result = 1;
                                return;
                            }

                            break;
                        }

                    case HTERROR:
                        {
                            // A left click that hits HTERROR while the application's last active
                            // popup is not the foreground window brings the application forward,
                            // and the click is swallowed.
                            if (((Message.MouseMsg == WM_LBUTTONDOWN) && (Forms.Application.Handle != 0) && (Windows.GetForegroundWindow() != Windows.GetLastActivePopup(Forms.Application.Handle))))
                            {
                                Forms.Application.BringToFront();
                                return;
                            }

                            break;
                        }

                }

            BoxedMessage = Message as object;
            DefaultHandler(ref BoxedMessage);
            Message = BoxedMessage as TWMSetCursor;
        }

        [MessageMethod(WM_KEYDOWN)]
        public virtual void WMKeyDown(ref TWMKey Message)
        {
            object BoxedMessage = default(object);
            // DoKeyDown returns true when the key was consumed by a form preview or zeroed by
            // OnKeyDown; then the default procedure is skipped.
            if ((!DoKeyDown(ref Message)))
            {
                BoxedMessage = Message as object;
                DefaultHandler(ref BoxedMessage);
                Message = BoxedMessage as TWMKey;
            }

            // Runs even when the key was consumed, using the possibly changed CharCode, so
            // navigation keys still show the focus cues.
            UpdateUIState(Message.CharCode);
        }

        [MessageMethod(WM_SYSKEYDOWN)]
        public virtual void WMSysKeyDown(ref TWMKey Message)
        {
            object BoxedMessage = default(object);
            if ((!DoKeyDown(ref Message)))
            {
                BoxedMessage = Message as object;
                DefaultHandler(ref BoxedMessage);
                Message = BoxedMessage as TWMKey;
            }

            UpdateUIState(Message.CharCode);
        }

        [MessageMethod(WM_KEYUP)]
        public virtual void WMKeyUp(ref TWMKey Message)
        {
            object BoxedMessage = default(object);
            if ((!DoKeyUp(ref Message)))
            {
                BoxedMessage = Message as object;
                DefaultHandler(ref BoxedMessage);
                Message = BoxedMessage as TWMKey;
            }

        }

        [MessageMethod(WM_SYSKEYUP)]
        public virtual void WMSysKeyUp(ref TWMKey Message)
        {
            object BoxedMessage = default(object);
            if ((!DoKeyUp(ref Message)))
            {
                BoxedMessage = Message as object;
                DefaultHandler(ref BoxedMessage);
                Message = BoxedMessage as TWMKey;
            }

        }

        [MessageMethod(WM_CHAR)]
        public virtual void WMChar(ref TWMKey Message)
        {
            object BoxedMessage = default(object);
            // With a one-byte system character size the character goes through HandleAnsiChar.
            // Otherwise OnKeyPress may consume it.
            if ((Marshal.SystemDefaultCharSize == 1))
            {
                HandleAnsiChar(this, ref Message);
            }
            else if ((!DoKeyPress(ref Message)))
            {
                BoxedMessage = Message as object;
                DefaultHandler(ref BoxedMessage);
                Message = BoxedMessage as TWMKey;
            }

        }

        [MessageMethod(WM_IME_CHAR)]
        public virtual void WMIMEChar(ref TWMKey Message)
        {
            object BoxedMessage = default(object);
            if ((Marshal.SystemDefaultCharSize == 1))
            {
                HandleAnsiImeChar(this, ref Message);
            }
            else
            {
                BoxedMessage = Message as object;
                DefaultHandler(ref BoxedMessage);
                Message = BoxedMessage as TWMKey;
            }

        }

        [MessageMethod(WM_SYSCOMMAND)]
        public virtual void WMSysCommand(ref TWMSysCommand Message)
        {
            object BoxedMessage = default(object);
            // A keyboard menu command on a window that is not the main form, not minimized and
            // with no mouse capture is first offered to the top parent form as CM_APPSYSCOMMAND; a
            // nonzero reply ends processing. Key values 32 and 45 are excluded from this.
            if ((((Message.CmdType & 65520) == SC_KEYMENU) && (Message.Key != 32) && (Message.Key != 45) && ((System.Int32)Windows.IsIconic(WindowHandle) == 0) && (Windows.GetCapture() == 0) && (!object.Equals(Forms.Application.MainForm, this))))
            {
                TCustomForm vMainForm = Forms.GetParentForm(this, true);
                if (((vMainForm != null) && (vMainForm.Perform(CM_APPSYSCOMMAND, Message.OriginalMessage.WParam, Message.OriginalMessage.LParam) != 0)))
                    return;
            }

            // Keyboard menu commands are next offered to children that accept menu events;
            // everything else, and anything left unhandled, goes to the default procedure.
            if ((((Message.CmdType & 65520) != SC_KEYMENU) || (!DispatchSysCommand(ref Message, this))))
            {
                BoxedMessage = Message as object;
                DefaultHandler(ref BoxedMessage);
                Message = BoxedMessage as TWMSysCommand;
            }

        }

        [MessageMethod(WM_CHARTOITEM)]
        public virtual void WMCharToItem(ref TWMCharToItem Message)
        {
            object BoxedMessage = Message as object;
            System.Boolean Handled = Unit.DoControlMsg(Message.ListBox, ref BoxedMessage);
            Message = BoxedMessage as TWMCharToItem;
            if ((!Handled))
            {
                BoxedMessage = Message as object;
                DefaultHandler(ref BoxedMessage);
                Message = BoxedMessage as TWMCharToItem;
            }
        }

        [MessageMethod(WM_PARENTNOTIFY)]
        public virtual void WMParentNotify(ref TWMParentNotify Message)
        {
            object BoxedMessage = default(object);
            // Only create and destroy notifications are offered to the child window they name;
            // other parent notifications go straight to default processing.
            if (((Message.Event == WM_CREATE) || (Message.Event == WM_DESTROY)))
            {
                BoxedMessage = Message as object;
                System.Boolean Handled = Unit.DoControlMsg(Message.ChildWnd, ref BoxedMessage);
                Message = BoxedMessage as TWMParentNotify;
                if (Handled)
                    return;
            }

            BoxedMessage = Message as object;
            DefaultHandler(ref BoxedMessage);
            Message = BoxedMessage as TWMParentNotify;
        }

        [MessageMethod(WM_VKEYTOITEM)]
        public virtual void WMVKeyToItem(ref TWMCharToItem Message)
        {
            object BoxedMessage = Message as object;
            System.Boolean Handled = Unit.DoControlMsg(Message.ListBox, ref BoxedMessage);
            Message = BoxedMessage as TWMCharToItem;
            if ((!Handled))
            {
                BoxedMessage = Message as object;
                DefaultHandler(ref BoxedMessage);
                Message = BoxedMessage as TWMCharToItem;
            }
        }

        /// <summary>
        /// Keeps the caption before the window disappears, so Text keeps its value and CreateParams
        /// can pass it to a recreated window.
        /// </summary>
        [MessageMethod(WM_DESTROY)]
        public virtual void WMDestroy(ref TWMNoParams Message)
        {
            object BoxedMessage = default(object);
            if (string.IsNullOrEmpty(FText))
                FText = GetText();
            BoxedMessage = Message as object;
            DefaultHandler(ref BoxedMessage);
            Message = BoxedMessage as TWMNoParams;
        }

        /// <summary>
        /// This is the last message a window receives. After default processing the handle is
        /// removed from the handle-to-control table and cleared, and the control is marked as not
        /// showing.
        /// </summary>
        [MessageMethod(WM_NCDESTROY)]
        public virtual void WMNCDestroy(ref TWMNoParams Message)
        {
            object BoxedMessage = default(object);
            BoxedMessage = Message as object;
            DefaultHandler(ref BoxedMessage);
            Message = BoxedMessage as TWMNoParams;
            Unit.ControlHash[WindowHandle] = null;
            WindowHandle = 0;
            FShowing = false;
        }

        [MessageMethod(WM_NCHITTEST)]
        public virtual void WMNCHitTest(ref TWMPosition Message)
        {
            object BoxedMessage = default(object);
            // At design time any child control reports its whole window as client area, so the
            // designer gets all mouse messages, borders included.
            if ((((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) && (Parent != null)))
                Message.Result = HTCLIENT;
            else
            {
                BoxedMessage = Message as object;
                DefaultHandler(ref BoxedMessage);
                Message = BoxedMessage as TWMPosition;
            }

        }

        /// <summary>
        /// Paints the BorderWidth band and the bevel in the non-client area before the default
        /// procedure draws the standard frame and scroll bars. The client rectangle is first moved
        /// into window-DC coordinates and clipped out, so the fills below never touch it.
        /// </summary>
        [MessageMethod(WM_NCPAINT)]
        public virtual void WMNCPaint(ref TWMNCPaint Message)
        {
            System.UInt32 vDC = default(System.UInt32);
            TRect rc = default(TRect), rw = default(TRect), SaveRW = default(TRect);
            object BoxedMessage = default(object);
            System.Int32 k = default(System.Int32), lStyle = default(System.Int32);
            if (((BevelKind != TBevelKind.bkNone) || ((System.UInt32)(BorderWidth) > 0)))
            {
                vDC = Windows.GetWindowDC(Handle);
                try
                {
                    Windows.GetClientRect(Handle, out rc);
                    Windows.GetWindowRect(Handle, out rw);
                    // Mapping the window rectangle into client coordinates gives the window's
                    // top-left as a negative offset; shifting the client rectangle by its negation
                    // expresses the client area relative to the window DC. Example: a mapped Left
                    // of -4 moves the client rectangle 4 pixels right.
                    Windows.MapWindowPoints(0, Handle, ref rw, 2);
                    Types.OffsetRect(ref rc, -rw.Left, -rw.Top);
                    Windows.ExcludeClipRect(vDC, rc.Left, rc.Top, rc.Right, rc.Bottom);
                    SaveRW = rw;
                    // Growing the client rectangle by BorderWidth gives the inner edge of the
                    // bevel.
                    Windows.InflateRect(ref rc, (System.Int32)(System.UInt32)(BorderWidth), (System.Int32)(System.UInt32)(BorderWidth));
                    rw = rc;
                    if ((BevelKind != TBevelKind.bkNone))
                    {
                        // k is the bevel thickness: BevelWidth once for each cut that is not
                        // bvNone, so both cuts with width 2 give 4.
                        k = 0;
                        if ((BevelInner != TBevelCut.bvNone))
                            k = (k + (System.Int32)(System.UInt32)(BevelWidth));
                        if ((BevelOuter != TBevelCut.bvNone))
                            k = (k + (System.Int32)(System.UInt32)(BevelWidth));
                        lStyle = Windows.GetWindowLong(Handle, Unit.GWL_STYLE);
                        if (((BevelEdges & TBevelEdges.beLeft) != 0))
                            rw.Left = rw.Left - k;
                        if (((BevelEdges & TBevelEdges.beTop) != 0))
                            rw.Top = rw.Top - k;
                        if (((BevelEdges & TBevelEdges.beRight) != 0))
                            rw.Right = rw.Right + k;
                        // Scroll bars sit inside the bevel, so the bevel rectangle is widened or
                        // lengthened to enclose them.
                        if (((lStyle & WS_VSCROLL) != 0))
                            rw.Right = rw.Right + MultiMon.GetSystemMetrics(SM_CYVSCROLL);
                        if (((BevelEdges & TBevelEdges.beBottom) != 0))
                            rw.Bottom = rw.Bottom + k;
                        if (((lStyle & WS_HSCROLL) != 0))
                            rw.Bottom = rw.Bottom + MultiMon.GetSystemMetrics(SM_CXHSCROLL);
                        // DrawEdge with BF_ADJUST shrinks rw to the area inside the drawn edges.
                        Windows.DrawEdge(vDC, ref rw, (System.UInt32)(Unit.InnerStyles[(System.Int32)BevelInner] | Unit.OuterStyles[(System.Int32)BevelOuter]), (System.UInt32)((System.Byte)BevelEdges | Unit.EdgeStyles[(System.Int32)BevelKind] | Unit.Ctl3DStyles[Ctl3D ? 1 : 0] | BF_ADJUST));
                    }

                    // With the client area excluded and the clip limited to the inside of the
                    // bevel, filling the whole window rectangle paints only the BorderWidth band.
                    Windows.IntersectClipRect(vDC, rw.Left, rw.Top, rw.Right, rw.Bottom);
                    rw = SaveRW;
                    Types.OffsetRect(ref rw, -rw.Left, -rw.Top);
                    Windows.FillRect(vDC, ref rw, Brush.Handle);
                }
                finally
                {
                    // The window DC is released even if drawing fails.
                    Windows.ReleaseDC(Handle, vDC);
                }

            }

            BoxedMessage = Message as object;
            DefaultHandler(ref BoxedMessage);
            Message = BoxedMessage as TWMNCPaint;
            // With themes on, controls that ask for it get a themed border over the default frame.
            if (Themes.ThemeServices().ThemesEnabled && ((ControlStyle & TControlStyle.csNeedsBorderPaint) != 0))
                Themes.ThemeServices().PaintBorder(this, false);
        }

        [MessageMethod(WM_QUERYNEWPALETTE)]
        public virtual void WMQueryNewPalette(ref TMessage Message)
        {
            // csPalette marks that this control takes part in palette handling; the result reports
            // whether any palette was realized.
            FControlState |= TControlState.csPalette;
            Message.Result = this.PaletteChanged(true) ? 1 : 0;
        }

        [MessageMethod(WM_PALETTECHANGED)]
        public virtual void WMPaletteChanged(ref TMessage Message)
        {
            Message.Result = PaletteChanged(false) ? 1 : 0;
        }

        /// <summary>
        /// These system broadcasts are turned into CM_ messages, which the matching CM handlers
        /// pass to all children.
        /// </summary>
        [MessageMethod(WM_WININICHANGE)]
        public virtual void WMWinIniChange(ref TMessage Message)
        {
            Perform(CM_WININICHANGE, Message.WParam, Message.LParam);
        }

        [MessageMethod(WM_FONTCHANGE)]
        public virtual void WMFontChange(ref TMessage Message)
        {
            Perform(CM_FONTCHANGE, 0, 0);
        }

        [MessageMethod(WM_TIMECHANGE)]
        public virtual void WMTimeChange(ref TMessage Message)
        {
            Perform(CM_TIMECHANGE, 0, 0);
        }

        [MessageMethod(WM_SETFOCUS)]
        public virtual void WMSetFocus(ref TWMSetFocus Message)
        {
            object BoxedMessage = default(object);
            BoxedMessage = Message as object;
            DefaultHandler(ref BoxedMessage);
            Message = BoxedMessage as TWMSetFocus;
            // After default focus handling, the control's IME settings are applied and the dock
            // host is told that focus arrived. WMKillFocus reverses both.
            SetIme();
            InvalidateDockHostSite(false);
        }

        [MessageMethod(WM_KILLFOCUS)]
        public virtual void WMKillFocus(ref TWMKillFocus Message)
        {
            object BoxedMessage = default(object);
            BoxedMessage = Message as object;
            DefaultHandler(ref BoxedMessage);
            Message = BoxedMessage as TWMKillFocus;
            ResetIme();
            InvalidateDockHostSite(true);
        }

        [MessageMethod(WM_IME_STARTCOMPOSITION)]
        public virtual void WMIMEStartComp(ref TMessage Message)
        {
            object BoxedMessage = default(object);
            // The composition flag is set before default processing and cleared by WMIMEEndComp,
            // so ResetImeComposition knows whether there is a composition to act on.
            FInImeComposition = true;
            BoxedMessage = Message as object;
            DefaultHandler(ref BoxedMessage);
            Message = BoxedMessage as TMessage;
        }

        [MessageMethod(WM_IME_ENDCOMPOSITION)]
        public virtual void WMIMEEndComp(ref TMessage Message)
        {
            object BoxedMessage = default(object);
            FInImeComposition = false;
            BoxedMessage = Message as object;
            DefaultHandler(ref BoxedMessage);
            Message = BoxedMessage as TMessage;
        }

        [MessageMethod(WM_CONTEXTMENU)]
        public virtual void WMContextMenu(ref TWMContextMenu Message)
        {
            // A nonzero Result means the menu was already handled further down, so nothing more is
            // done.
            if ((Message.Result == 0))
            {
                // The non-windowed child under the point gets the message first. Its position
                // comes from the message in screen coordinates and is converted to client
                // coordinates.
                TControl vControl = ControlAtPos(ScreenToClient(Windows.SmallPointToPoint(Message.Pos)), false, false);
                if ((vControl != null))
                    Message.Result = vControl.Perform(WM_CONTEXTMENU, 0, Message.OriginalMessage.LParam);
                if ((Message.Result == 0))
                    base.WMContextMenu(ref Message);
            }

        }

        [MessageMethod(CM_CHANGED)]
        public virtual void CMChanged(ref TCMChanged Message)
        {
            // Change notifications bubble upward through each parent's window procedure.
            if ((FParent != null))
            {
                TMessage LMessage = Messages.UnwrapMessage(Message);
                FParent.get_WindowProc().Invoke(ref LMessage);
            }

        }

        [MessageMethod(CM_CHILDKEY)]
        public virtual void CMChildKey(ref TCMChildKey Message)
        {
            // The key is passed up the parent chain, and the result is copied back so a nonzero
            // answer from any ancestor tells CNKeyDown the key was taken.
            TMessage LMessage = Messages.UnwrapMessage(Message);
            if ((FParent != null))
                FParent.get_WindowProc().Invoke(ref LMessage);
            Message.Result = LMessage.Result;
        }

        [MessageMethod(CM_DIALOGKEY)]
        public virtual void CMDialogKey(ref TWMKey Message)
        {
            object BoxedMessage = default(object);
            BoxedMessage = Message as object;
            // Dialog keys and characters are offered to each child in turn until one returns a
            // nonzero Result.
            Broadcast(ref BoxedMessage);
            Message = BoxedMessage as TWMKey;
        }

        [MessageMethod(CM_DIALOGCHAR)]
        public virtual void CMDialogChar(ref TWMKey Message)
        {
            object BoxedMessage = default(object);
            BoxedMessage = Message as object;
            Broadcast(ref BoxedMessage);
            Message = BoxedMessage as TWMKey;
        }

        [MessageMethod(CM_VISIBLECHANGED)]
        public virtual void CMVisibleChanged(ref TMessage Message)
        {
            // Hiding a parented control takes focus away from it. The show state is then
            // refreshed, except at design time when the control stays visible in the designer.
            if (((!FVisible && (Parent != null))))
                RemoveFocus(false);
            if ((((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) || ((ControlStyle & TControlStyle.csNoDesignVisible) != 0)))
                UpdateControlState();
        }

        [MessageMethod(CM_ENABLEDCHANGED)]
        public virtual void CMEnabledChanged(ref TMessage Message)
        {
            if (((!Enabled && (Parent != null))))
                RemoveFocus(false);
            // The window's enabled state follows the property only at run time; at design time
            // windows stay enabled so the designer can work with them.
            if (((HandleAllocated() && ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0))))
                Windows.EnableWindow(WindowHandle, (LongBool)(Enabled ? -1 : 0));
        }

        [MessageMethod(CM_COLORCHANGED)]
        public virtual void CMColorChanged(ref TMessage Message)
        {
            base.CMColorChanged(ref Message);
            // The brush follows the new color, then children that inherit color are told through
            // CM_PARENTCOLORCHANGED.
            FBrush.Color = FColor;
            NotifyControls(CM_PARENTCOLORCHANGED);
        }

        [MessageMethod(CM_FONTCHANGED)]
        public virtual void CMFontChanged(ref TMessage Message)
        {
            base.CMFontChanged(ref Message);
            // The new font is given to a live window. Children then receive message 45320, the
            // same message InsertControl sends to a newly inserted child.
            if ((HandleAllocated()))
                Perform(WM_SETFONT, (System.Int32)FFont.Handle, 0);
            NotifyControls(45320);
        }

        [MessageMethod(CM_BORDERCHANGED)]
        public virtual void CMBorderChanged(ref TMessage Message)
        {
            object BoxedMessage = default(object);
            BoxedMessage = Message as object;
            DefaultHandler(ref BoxedMessage);
            Message = BoxedMessage as TMessage;
            if ((HandleAllocated()))
            {
                // SWP_FRAMECHANGED makes Windows recalculate and repaint the non-client area so
                // new bevel and border settings show at once.
                Windows.SetWindowPos(Handle, 0, 0, 0, 0, 0, (SWP_NOMOVE | SWP_NOSIZE | SWP_NOZORDER | SWP_FRAMECHANGED | SWP_NOACTIVATE));
                if ((Visible))
                    Invalidate();
            }

        }

        [MessageMethod(CM_CURSORCHANGED)]
        public virtual void CMCursorChanged(ref TMessage Message)
        {
            TPoint Pt = default(TPoint);
            // Only when no window has the mouse captured and this control is the drag target under
            // the cursor is WM_SETCURSOR sent, so the new cursor appears without waiting for the
            // mouse to move.
            if ((Windows.GetCapture() == 0))
            {
                Windows.GetCursorPos(out Pt);
                if ((object.Equals(Unit.FindDragTarget(Pt, false), this)))
                    Perform(WM_SETCURSOR, (System.Int32)Handle, HTCLIENT);
            }

        }

        [MessageMethod(CM_CTL3DCHANGED)]
        public virtual void CMCtl3DChanged(ref TMessage Message)
        {
            // A visible framed control redraws its outside frame, then children that inherit Ctl3D
            // are notified.
            if (((((ControlStyle & TControlStyle.csFramed) != 0) && (Parent != null) && HandleAllocated() && ((System.Int32)Windows.IsWindowVisible(WindowHandle) != 0))))
                InvalidateFrame();
            NotifyControls(CM_PARENTCTL3DCHANGED);
        }

        [MessageMethod(CM_PARENTCTL3DCHANGED)]
        public virtual void CMParentCtl3DChanged(ref TMessage Message)
        {
            // Only a control still inheriting reacts. A nonzero WParam means LParam carries the
            // value; otherwise the parent's current value is used. FParentCtl3D is set back
            // because SetCtl3D clears it.
            if ((FParentCtl3D))
            {
                if ((Message.WParam != 0))
                    SetCtl3D((Message.LParam != 0));
                else
                    SetCtl3D(FParent.FCtl3D);
                FParentCtl3D = true;
            }

        }

        [MessageMethod(CM_SHOWINGCHANGED)]
        public virtual void CMShowingChanged(ref TMessage Message)
        {
            // Picks the show or hide flag set from ShowFlags by FShowing and applies it without
            // moving, sizing or reordering, given the flags.
            Windows.SetWindowPos(WindowHandle, 0, 0, 0, 0, 0, Unit.ShowFlags[FShowing ? 1 : 0]);
        }

        [MessageMethod(CM_SHOWHINTCHANGED)]
        public virtual void CMShowHintChanged(ref TMessage Message)
        {
            object BoxedMessage = default(object);
            BoxedMessage = Message as object;
            DefaultHandler(ref BoxedMessage);
            Message = BoxedMessage as TMessage;
            NotifyControls(CM_PARENTSHOWHINTCHANGED);
        }

        [MessageMethod(CM_ENTER)]
        public virtual void CMEnter(ref TWMNoParams Message)
        {
            // In Middle East locales, entering a control loads the BiDi or non-BiDi keyboard
            // layout matching its reading order before OnEnter fires. The else-branch belongs to
            // the reading-order test.
            if ((SysUtils.SysLocale.MiddleEast))
                if ((UseRightToLeftReading()))
                {
                    if (!string.IsNullOrEmpty(Forms.Application.BiDiKeyboard))
                        Windows.LoadKeyboardLayout(Forms.Application.BiDiKeyboard, KLF_ACTIVATE);
                }
                else if (!string.IsNullOrEmpty(Forms.Application.NonBiDiKeyboard))
                {
                    Windows.LoadKeyboardLayout(Forms.Application.NonBiDiKeyboard, KLF_ACTIVATE);
                }

            DoEnter();
        }

        [MessageMethod(CM_EXIT)]
        public virtual void CMExit(ref TWMNoParams Message)
        {
            DoExit();
        }

        [MessageMethod(CM_DESIGNHITTEST)]
        public virtual void CMDesignHitTest(ref TWMMouse Message)
        {
            // At design time, a hit on a non-windowed child is forwarded to that child; otherwise
            // the inherited design hit test answers.
            if ((!IsControlMouseMsg(ref Message)))
                base.CMDesignHitTest(ref Message);
        }

        [MessageMethod(CM_SYSCOLORCHANGE)]
        public virtual void CMSysColorChange(ref TMessage Message)
        {
            object BoxedMessage = default(object);
            BoxedMessage = Message as object;
            Broadcast(ref BoxedMessage);
            Message = BoxedMessage as TMessage;
        }

        [MessageMethod(CM_SYSFONTCHANGED)]
        public virtual void CMSysFontChanged(ref TMessage Message)
        {
            object BoxedMessage = default(object);
            // The control's own font handling runs before the change is passed to the children.
            base.CMSysFontChanged(ref Message);
            BoxedMessage = Message as object;
            Broadcast(ref BoxedMessage);
            Message = BoxedMessage as TMessage;
        }

        [MessageMethod(CM_WININICHANGE)]
        public virtual void CMWinIniChange(ref TWMWinIniChange Message)
        {
            object BoxedMessage = default(object);
            BoxedMessage = Message as object;
            Broadcast(ref BoxedMessage);
            Message = BoxedMessage as TWMWinIniChange;
        }

        [MessageMethod(CM_FONTCHANGE)]
        public virtual void CMFontChange(ref TMessage Message)
        {
            object BoxedMessage = default(object);
            BoxedMessage = Message as object;
            Broadcast(ref BoxedMessage);
            Message = BoxedMessage as TMessage;
        }

        [MessageMethod(CM_TIMECHANGE)]
        public virtual void CMTimeChange(ref TMessage Message)
        {
            object BoxedMessage = default(object);
            BoxedMessage = Message as object;
            Broadcast(ref BoxedMessage);
            Message = BoxedMessage as TMessage;
        }

        /// <summary>
        /// Drag events are handed to the control named as target in the drag record. dmFindTarget
        /// picks the non-windowed child under the drag point, or this control when there is none.
        /// </summary>
        [MessageMethod(45359)]
        public virtual void CMDrag(ref TCMDrag Message)
        {
            switch (Message.DragMessage)
            {
                case TDragMessage.dmDragEnter:
                case TDragMessage.dmDragLeave:
                case TDragMessage.dmDragMove:
                case TDragMessage.dmDragDrop:
                    if ((Message.DragRec.Target != null))
                        (Message.DragRec.Target as TControl).DoDragMsg(ref Message);
                    break;
                case TDragMessage.dmFindTarget:
                    {
                        TControl vControl = ControlAtPos(ScreenToClient(Message.DragRec.Pos), false, false);
                        if ((vControl == null))
                            vControl = this;
                        Message.DragRec.Target = vControl;
                        break;
                    }
            }
        }

        /// <summary>
        /// Decides whether a key press is taken before it reaches the control: Result 1 keeps it, 0
        /// lets it through. The key may be claimed by a menu shortcut, then by an ancestor through
        /// CM_CHILDKEY, then for navigation and dialog keys by the parent form's CM_DIALOGKEY. At
        /// design time only menu shortcuts are checked.
        /// </summary>
        [MessageMethod(CN_KEYDOWN)]
        public virtual void CNKeyDown(ref TWMKey Message)
        {
            Message.Result = 1;
            UpdateUIState(Message.CharCode);
            if ((!IsMenuKey(ref Message)))
            {
                if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0))
                {
                    if (((Perform(CM_CHILDKEY, (System.Int32)Message.CharCode, (System.Int32)Handle) != 0)))
                        return;
                    System.Int32 Result = 0;
                    // The key codes are grouped, and each group gets a mask (2, 1 or 4) that is
                    // tested against the control's WM_GETDLGCODE reply. Keys outside these groups
                    // keep a mask of 0 and are never offered as dialog keys.
                    switch (Message.CharCode)
                    {
                        case 9:
                            Result = 2;
                            break;
                        case 37:
                        case 38:
                        case 39:
                        case 40:
                            Result = 1;
                            break;
                        case 3:
                        case 13:
                        case 27:
                        case 43:
                            Result = 4;
                            break;
                    }

                    // The form gets the key only if the control neither claims it through
                    // CM_WANTSPECIALKEY nor asks for it in its dialog code.
                    if (((Result != 0) && (Perform(CM_WANTSPECIALKEY, (System.Int32)Message.CharCode, 0) == 0) && ((Perform(WM_GETDLGCODE, 0, 0) & Result) == 0) && (Forms.GetParentForm(this, true).Perform(CM_DIALOGKEY, (System.Int32)Message.CharCode, Message.KeyData) != 0)))
                        return;
                }

                Message.Result = 0;
            }

        }

        [MessageMethod(CN_KEYUP)]
        public virtual void CNKeyUp(ref TWMKey Message)
        {
            // For the listed special keys, the key-up is kept (Result nonzero) exactly when the
            // control wants that key.
            if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0))
                switch (Message.CharCode)
                {
                    case VK_CANCEL:
                    case VK_TAB:
                    case VK_RETURN:
                    case VK_ESCAPE:
                    case VK_LEFT:
                    case VK_UP:
                    case VK_RIGHT:
                    case VK_DOWN:
                    case VK_EXECUTE:
                        Message.Result = Perform(CM_WANTSPECIALKEY, (System.Int32)Message.CharCode, 0);
                        break;
                }

        }

        [MessageMethod(CN_CHAR)]
        public virtual void CNChar(ref TWMKey Message)
        {
            if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0))
            {
                Message.Result = 1;
                // The character stays taken (Result 1) only when the control does not ask for
                // characters and the parent form handled it as a dialog character.
                if ((((Perform(WM_GETDLGCODE, 0, 0) & DLGC_WANTCHARS) != 0) || (Forms.GetParentForm(this, true).Perform(CM_DIALOGCHAR, (System.Int32)Message.CharCode, Message.KeyData) == 0)))
                    Message.Result = 0;
            }

        }

        [MessageMethod(CN_SYSKEYDOWN)]
        public virtual void CNSysKeyDown(ref TWMKey Message)
        {
            Message.Result = 1;
            // A system key is taken if it is a menu shortcut or an ancestor or the form handles
            // it. At design time it always goes through unless it is a menu shortcut.
            if ((!IsMenuKey(ref Message)))
                if (((((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) || ((Perform(CM_CHILDKEY, (System.Int32)Message.CharCode, (System.Int32)Handle) == 0) && (Forms.GetParentForm(this, true).Perform(CM_DIALOGKEY, (System.Int32)Message.CharCode, Message.KeyData) == 0)))))
                    Message.Result = 0;
        }

        [MessageMethod(CN_SYSCHAR)]
        public virtual void CNSysChar(ref TWMKey Message)
        {
            // At run time the parent form's CM_DIALOGCHAR reply decides; character code 32 is not
            // offered.
            if (((((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) && (Message.CharCode != 32))))
                Message.Result = Forms.GetParentForm(this, true).Perform(CM_DIALOGCHAR, (System.Int32)Message.CharCode, Message.KeyData);
        }

        /// <summary>
        /// Recreates the window: focus is remembered, the handle and all descendant handles are
        /// destroyed, UpdateControlState builds them again if the control should be showing, and
        /// focus is restored if a new window exists.
        /// </summary>
        [MessageMethod(CM_RECREATEWND)]
        public virtual void CMRecreateWnd(ref TMessage Message)
        {
            System.Boolean Focused = default(System.Boolean);
            Focused = this.Focused();
            DestroyHandle();
            UpdateControlState();
            if ((Focused && (WindowHandle != 0)))
                Windows.SetFocus(WindowHandle);
        }

        [MessageMethod(CM_INVALIDATE)]
        public virtual void CMInvalidate(ref TMessage Message)
        {
            System.Int32 I = default(System.Int32);
            // Nothing is invalidated without a window. Otherwise every ancestor is sent the
            // message with WParam 1, which only passes it further up without invalidating
            // anything.
            if ((!HandleAllocated()))
                return;
            if ((Parent != null))
                Parent.Perform(CM_INVALIDATE, 1, 0);
            if ((Message.WParam == 0))
            {
                // Opaque controls are invalidated without erasing the background, since they paint
                // every pixel.
                Windows.InvalidateRect(WindowHandle, System.IntPtr.Zero, (LongBool)(((ControlStyle & TControlStyle.csOpaque) != 0) ? 0 : -1));
                // With themes on, children that draw this control's background behind them must be
                // repainted as well.
                if ((Themes.ThemeServices().ThemesEnabled))
                    for (I = 0; (I <= (ControlCount - 1)); I++)
                        if ((((get_Controls(I).ControlStyle & TControlStyle.csParentBackground) != 0)))
                            get_Controls(I).Invalidate();
            }

        }

        [MessageMethod(CM_BIDIMODECHANGED)]
        public virtual void CMBiDiModeChanged(ref TMessage Message)
        {
            base.CMBiDiModeChanged(ref Message);
            // In Middle East locales a direct BiDi change (WParam 0) recreates the window so the
            // new extended styles apply; children are notified either way.
            if ((SysUtils.SysLocale.MiddleEast && (Message.WParam == 0)))
                RecreateWnd();
            NotifyControls(CM_PARENTBIDIMODECHANGED);
        }

        [MessageMethod(CM_TEXTCHANGED)]
        public virtual void CMTextChanged(ref TMessage Message)
        {
            object BoxedMessage = default(object);
            BoxedMessage = Message as object;
            DefaultHandler(ref BoxedMessage);
            Message = BoxedMessage as TMessage;
            // Tells the dock host the text changed, so a docked client's caption can be redrawn.
            InvalidateDockHostSite(false);
        }

        [MessageMethod(WM_PRINTCLIENT)]
        public virtual void WMPrintClient(ref TWMPrint Message)
        {
            object BoxedMessage = default(object);
            TWMPaint LMessage = default(TWMPaint);
            // Paints into the DC supplied by WM_PRINTCLIENT when Result is not already 1 and the
            // control is visible or visibility is not to be checked. PaintHandler then uses that
            // DC instead of BeginPaint. All other cases go to the default procedure.
            if ((Message.Result != 1))
                if ((((Message.Flags & PRF_CHECKVISIBLE) == 0) || Visible))
                {
                    LMessage = new TWMPaint(Message.OriginalMessage);
                    PaintHandler(ref LMessage);
                }
                else
                {
                    BoxedMessage = Message as object;
                    DefaultHandler(ref BoxedMessage);
                    Message = BoxedMessage as TWMPrint;
                }
            else
            {
                BoxedMessage = Message as object;
                DefaultHandler(ref BoxedMessage);
                Message = BoxedMessage as TWMPrint;
            }

        }

        /// <summary>
        /// <para>Returns the window's caption text.</para>
        /// </summary>
        /// <remarks>
        /// <para>GetTextPiece returns the caption text for the window, as indicated by Size.</para>
        /// </remarks>
        [return: TCaption]
        public override System.String GetTextPiece(System.Int32 Size)
        {
            System.String result = default(System.String);
            if ((this.WindowHandle != 0))
            {
                // With a window the text is read from it, with room for Size characters plus the
                // terminator. Without one the inherited version answers.
                Perform(WM_GETTEXT, (Size + 1), ref result, (System.UInt32)(Size + 1), true);
                return result;
            }

            return base.GetTextPiece(Size);
        }

        /// <summary>
        /// <para>Number of characters in the Text property.</para>
        /// </summary>
        public override System.Int32 GetTextLen()
        {
            // With a window its text length is asked for; otherwise the cached FText is measured,
            // and null counts as 0.
            if ((this.WindowHandle != 0))
                return Perform(WM_GETTEXTLENGTH, 0, 0);
            else
            {
                System.String textResult = FText;
                return ((textResult == null)) ? (0) : (textResult.Length);
            }

        }

        /// <summary>
        /// <para>The window's caption.</para>
        /// </summary>
        /// <remarks>
        /// <para>SetText sets the caption for the window.</para>
        /// </remarks>
        public override void SetText([In] [TCaption] System.String Value)
        {
            // Null and empty compare equal, so setting "" over null is not a change. With a
            // window, WM_SETTEXT stores the text and DefaultHandler passes it on to the dock
            // notification; without one it is cached in FText. CM_TEXTCHANGED follows every real
            // change.
            if ((!string.Equals(GetText() ?? "", Value ?? "")))
            {
                if ((WindowHandle != 0))
                    Perform(WM_SETTEXT, 0, Value);
                else
                    FText = Value;
                Perform(CM_TEXTCHANGED, 0, 0);
            }

        }

        /// <summary>
        /// Passes the new focus to every windowed descendant, depth first.
        /// </summary>
        protected internal virtual void FocusChanged(TWinControl NewFocusControl)
        {
            for (System.Int32 I = 0; (I <= (ControlCount - 1)); I++)
                if ((get_Controls(I) is TWinControl))
                    (get_Controls(I) as TWinControl).FocusChanged(NewFocusControl);
        }

        void IWinControl.FocusChanged(TWinControl NewFocusControl)
        {
            FocusChanged(NewFocusControl);
        }

        protected internal override void FloatControl(TDragDockObject DockSource)
        {
            // When this class is the floating dock site class, floating means docking into no host
            // at the drop rectangle; a control that was visible is brought to the front
            // afterwards, even if docking failed. Other classes use the inherited behavior.
            if (object.Equals(FloatingDockSiteClass, ClassType()))
            {
                System.Boolean WasVisible = Visible;
                try
                {
                    Dock(null, DockSource.FDockRect);
                }
                finally
                {
                    if (WasVisible)
                        BringToFront();
                }

            }
            else
            {
                base.FloatControl(DockSource);
            }

        }

        /// <summary>
        /// Docks the dragged control here. The screen rectangle is mapped into client coordinates,
        /// and alignment is suspended while the control is docked and given to the dock manager, so
        /// EnableAlign realigns once. The parent form is then brought forward. Returning 1 lets
        /// DockDrop fire OnDockDrop.
        /// </summary>
        protected internal virtual System.Int32 DockClient(TDragDockObject DockSource, TPoint MousePos)
        {
            TCustomForm vParentForm = default(TCustomForm);
            TRect R = DockSource.DockRect;
            Windows.MapWindowPoints(0, Handle, ref R, 2);
            DisableAlign();
            try
            {
                DockSource.Control.Dock(this, R);
                if (((FUseDockManager && FDockManager != null)))
                    FDockManager.InsertControl(DockSource.Control, DockSource.DropAlign, DockSource.DropOnControl);
            }
            finally
            {
                EnableAlign();
            }

            vParentForm = Forms.GetParentForm(this, true);
            if ((vParentForm != null))
                vParentForm.BringToFront();
            return 1;
        }

        /// <summary>
        /// Takes the client out of the dock manager when one is in use. The result is always true.
        /// </summary>
        protected internal virtual System.Boolean UndockClient(TControl NewTarget, TControl Client)
        {
            System.Boolean result = default(System.Boolean);
            result = true;
            if (((FUseDockManager && FDockManager != null)))
                FDockManager.RemoveControl(Client);
            return result;
        }

        /// <summary>
        /// Hook for descendants, called when a child is inserted or removed; it does nothing here.
        /// </summary>
        protected internal virtual void ControlChange(System.Boolean Inserting, TControl Child)
        {
        }

        /// <summary>
        /// Passes child list changes up to the top of the parent chain.
        /// </summary>
        protected internal virtual void ControlListChange(System.Boolean Inserting, TControl Child)
        {
            if ((FParent != null))
                FParent.ControlListChange(Inserting, Child);
        }

        protected internal override void ActionChange(System.Object Sender, System.Boolean CheckDefaults)
        {
            TCustomAction vAction = default(TCustomAction);
            base.ActionChange(Sender, CheckDefaults);
            if ((Sender is TCustomAction))
            {
                vAction = (Sender as TCustomAction);
                // The action's help context is copied unless CheckDefaults is set and this control
                // already has a nonzero one.
                if (((!CheckDefaults || ((System.Int32)HelpContext == 0))))
                    HelpContext = vAction.HelpContext;
            }

        }

        /// <summary>
        /// Adds right-to-left extended styles from the BiDi settings. With right-to-left alignment
        /// the text alignment is mirrored, left-justified becoming WS_EX_RIGHT and right-justified
        /// WS_EX_LEFT; centered text gets neither.
        /// </summary>
        protected internal void AddBiDiModeExStyle(ref System.UInt32 ExStyle)
        {
            if ((UseRightToLeftReading()))
                ExStyle = (ExStyle | WS_EX_RTLREADING);
            if ((UseRightToLeftScrollBar()))
                ExStyle = (ExStyle | WS_EX_LEFTSCROLLBAR);
            if ((UseRightToLeftAlignment()))
                if ((GetControlsAlignment() == TAlignment.taLeftJustify))
                    ExStyle = (ExStyle | WS_EX_RIGHT);
                else if ((GetControlsAlignment() == TAlignment.taRightJustify))
                    ExStyle = (ExStyle | WS_EX_LEFT);
        }

        protected internal override void AssignTo(System.MarshalByRefObject Dest)
        {
            base.AssignTo(Dest);
            if ((Dest is TCustomAction))
                (Dest as TCustomAction).HelpContext = HelpContext;
        }

        /// <summary>
        /// Hook that lets descendants shrink the area children are aligned in. AlignControls and
        /// CalcConstraints both pass the client rectangle through it.
        /// </summary>
        protected internal virtual void AdjustClientRect(ref TRect Rect)
        {
        }

        /// <summary>
        /// Once loading is done and a window exists, the stored Width and Height are pushed to the
        /// window and realignment is requested.
        /// </summary>
        protected internal override void AdjustSize()
        {
            if (((((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) && HandleAllocated())))
            {
                Windows.SetWindowPos(Handle, 0, 0, 0, Width, Height, (SWP_NOMOVE | SWP_NOZORDER | SWP_NOACTIVATE));
                RequestAlign();
            }

        }

        /// <summary>
        /// Lays out the children inside Rect. It runs one pass per alignment in a fixed order: top,
        /// bottom, left, right, client, custom, then none. Each pass cuts its slice from Rect, so
        /// later passes get what is left. Example: client 300x200, an alTop child 30 high and an
        /// alLeft child 50 wide leave the alClient child (50,30)-(300,200), that is 250x170.
        /// </summary>
        protected internal virtual void AlignControls(TControl AControl, ref TRect Rect)
        {
            AlignState State;
            State.AControl = AControl;
            // The dock manager's cached layout is reset before children are placed.
            if (((FDockSite && FUseDockManager && FDockManager != null)))
                FDockManager.ResetBounds(false);
            // When every child is alNone and anchored only left and top, there is nothing to lay
            // out and all passes are skipped.
            if ((AlignWork(this)))
            {
                AdjustClientRect(ref Rect);
                State.AlignList = new Classes.TList();
                try
                {
                    DoAlign(ref Rect, this, ref State, TAlign.alTop);
                    DoAlign(ref Rect, this, ref State, TAlign.alBottom);
                    DoAlign(ref Rect, this, ref State, TAlign.alLeft);
                    DoAlign(ref Rect, this, ref State, TAlign.alRight);
                    DoAlign(ref Rect, this, ref State, TAlign.alClient);
                    DoAlign(ref Rect, this, ref State, TAlign.alCustom);
                    DoAlign(ref Rect, this, ref State, TAlign.alNone);
                    ControlsAligned();
                }
                finally
                {
                    // The scratch list is freed even if a child's positioning throws.
                    State.AlignList.Free();
                }

            }

            // A showing container pushes its resulting size to its window.
            if ((Showing))
                AdjustSize();
        }

        protected internal override System.Boolean CanResize(ref System.Int32 NewWidth, ref System.Int32 NewHeight)
        {
            return base.CanResize(ref NewWidth, ref NewHeight);
        }

        /// <summary>
        /// Scales children first, then the streamed design size, then this control itself, with
        /// alignment suspended so a single realign follows. Example: a design width of 640 scaled
        /// by 120/96 becomes MulDiv(640, 120, 96) = 800.
        /// </summary>
        protected internal override void ChangeScale(System.Int32 M, System.Int32 D)
        {
            DisableAlign();
            try
            {
                ScaleControls(M, D);
                // The design size is scaled only while reading and only when it came from the
                // stream (sfDesignSize).
                if (((M != D) && ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) != 0) && ((ScalingFlags & TScalingFlags.sfDesignSize) != 0)))
                {
                    FDesignSize.X = Windows.MulDiv(FDesignSize.X, M, D);
                    FDesignSize.Y = Windows.MulDiv(FDesignSize.Y, M, D);
                }

                base.ChangeScale(M, D);
            }
            finally
            {
                EnableAlign();
            }

        }

        protected internal override void ConstrainedResize(ref System.Int32 MinWidth, ref System.Int32 MinHeight, ref System.Int32 MaxWidth, ref System.Int32 MaxHeight)
        {
            // Children's limits are folded in before the inherited code applies the final limits.
            CalcConstraints(ref MinWidth, ref MinHeight, ref MaxWidth, ref MaxHeight);
            base.ConstrainedResize(ref MinWidth, ref MinHeight, ref MaxWidth, ref MaxHeight);
        }

        protected internal virtual void ControlsAligned()
        {
        }

        protected internal virtual IDockManager CreateDockManager()
        {
            IDockManager result = default(IDockManager);
            // A default dock tree is built only when none exists yet and both DockSite and
            // UseDockManager are set; otherwise the existing manager, possibly null, is returned.
            if (((FDockManager == null) && DockSite && UseDockManager))
                result = (Unit.DefaultDockTreeClass.Create_(this) as TDockTree) as IDockManager;
            else
                result = FDockManager;
            // Any returned manager switches on double buffering.
            if ((!DoubleBuffered && result != null))
                DoubleBuffered = true;
            return result;
        }

        protected internal virtual void CreateHandle()
        {
            System.Int32 I = default(System.Int32);
            // Creates the window only if it does not exist yet. It is then slotted into the
            // parent's z-order so the window order matches FWinControls, and anchor rules are
            // refreshed for every child.
            if ((WindowHandle == 0))
            {
                CreateWnd();
                if ((Parent != null))
                    Windows.SetWindowPos(WindowHandle, Parent.PrecedingWindow(this), 0, 0, 0, 0, (SWP_NOMOVE | SWP_NOSIZE | SWP_NOACTIVATE));
                for (I = 0; (I <= (ControlCount - 1)); I++)
                    get_Controls(I).UpdateAnchorRules();
            }

        }

        /// <summary>
        /// Builds the default creation parameters: a clipped child window at the stored bounds,
        /// with the cached caption, BiDi styles and this object's class name as window class.
        /// </summary>
        protected internal virtual void CreateParams(ref TCreateParams Params)
        {
            Params.Caption = FText;
            Params.Style = (Unit.WS_CHILD | WS_CLIPSIBLINGS);
            AddBiDiModeExStyle(ref Params.ExStyle);
            // Containers clip their children while painting, and WS_EX_CONTROLPARENT lets dialog
            // navigation move into their child windows.
            if ((ControlStyle & TControlStyle.csAcceptsControls) != 0)
            {
                Params.Style = (Params.Style | WS_CLIPCHILDREN);
                Params.ExStyle = (Params.ExStyle | WS_EX_CONTROLPARENT);
            }

            // Disabled controls are created disabled only at run time.
            if ((((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) && !Enabled))
                Params.Style = (Params.Style | WS_DISABLED);
            if ((FTabStop))
                Params.Style = (Params.Style | WS_TABSTOP);
            Params.X = FLeft;
            Params.Y = FTop;
            Params.Width = FWidth;
            Params.Height = FHeight;
            // Reading the parent's Handle creates the parent's window first if it has none.
            // Without a VCL parent, the foreign parent window (possibly 0) is used.
            if ((Parent != null))
                Params.WndParent = Parent.GetHandle();
            else
                Params.WndParent = FParentWindow;
            Params.WindowClass.style = (CS_VREDRAW | CS_HREDRAW | CS_DBLCLKS);
            Params.WindowClass.hCursor = Windows.LoadCursor(0, IDC_ARROW);
            Params.WindowClass.hIcon = 0;
            // No class background brush is set, so erasing is left to WMEraseBkgnd.
            Params.WindowClass.hbrBackground = 0;
            Params.WindowClass.hInstance = WinUtils.HInstance();
            Params.WndProc = Unit.WindowProcDelegate;
            Params.WinClassName = TObjectHelper.ClassName(DelphiSystem.GetMetaFromObject(this));
        }

        void IWinControl.CreateParams(ref TCreateParams Params)
        {
            CreateParams(ref Params);
        }

        /// <summary>
        /// Bases the window class on an existing class, which is first looked up in this module and
        /// then in the system classes. The saved hInstance is put back so the new class is
        /// registered under this module. WndProc is cleared so CreateWnd takes the copied class's
        /// procedure as FDefWndProc. DC-sharing and global class styles are removed, and
        /// redraw-on-resize is added.
        /// </summary>
        protected internal void CreateSubClass(ref TCreateParams Params, System.String ControlClassName)
        {
            if ((!String.IsNullOrEmpty(ControlClassName)))
            {
                System.Int32 saveInstance = Params.WindowClass.hInstance;
                if (
                        ((System.Int32)Windows.GetClassInfo(WinUtils.HInstance(), ControlClassName, out Params.WindowClass) == 0)
                        && ((System.Int32)Windows.GetClassInfo(0, ControlClassName, out Params.WindowClass) == 0)
                     )
                    Windows.GetClassInfo(Params.WindowClass.hInstance, ControlClassName, out Params.WindowClass);
                Params.WindowClass.hInstance = saveInstance;
                Params.WndProc = null;
                Params.WindowClass.style = ((Params.WindowClass.style & ~(CS_OWNDC | CS_CLASSDC | CS_PARENTDC | CS_GLOBALCLASS)) | (CS_VREDRAW | CS_HREDRAW));
            }

        }

        protected internal virtual void CreateWindowHandle([In] TCreateParams Params)
        {
            // The menu/ID argument is 0; CreateWnd gives child windows an ID afterwards.
            WindowHandle = Windows.CreateWindowEx(Params.ExStyle, Params.WinClassName, Params.Caption, Params.Style, Params.X, Params.Y, Params.Width, Params.Height, Params.WndParent, 0, Params.WindowClass.hInstance, Params.Param);
        }

        /// <summary>
        /// Creates the window. A child style needs a parent, except while the owner is a windowed
        /// control being read, whose handle is used instead. The class is registered on first use,
        /// the window is created, and the handle is checked. Then the ID, bounds, font and
        /// auto-size are set up.
        /// </summary>
        protected internal virtual void CreateWnd()
        {
            TCreateParams Params = default(TCreateParams);
            TWndClassInfo TempClass = default(TWndClassInfo);
            CreateParams(ref Params);
            if ((Params.WndParent == 0) && ((Params.Style & Unit.WS_CHILD) != 0))
            {
                System.ComponentModel.Component vOwner = TComponentHelper.get_Owner(this);
                if ((vOwner != null) && ((TComponentHelper.get_ComponentState(vOwner) & TComponentState.csReading) != 0) && (vOwner is TWinControl))
                    Params.WndParent = (vOwner as TWinControl).Handle;
                else
                    throw EInvalidOperation.CreateFmt(EInvalidOperation.EInvalidOperationClass.Instance, DelphiSystem.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SParentRequired"), new object[] { this.Name });
            }
            // FDefWndProc is chosen before the class is registered, so DefaultHandler always has
            // the procedure that the class or the subclassed control supplies.
            if ((Params.WndProc != null))
                FDefWndProc = Params.WndProc;
            else
                FDefWndProc = Unit.IntPtrToWndProc(Params.WindowClass.lpfnWndProc);
            System.Boolean ClassRegistered = ((System.Int32)Windows.GetClassInfo(Params.WindowClass.hInstance, Params.WinClassName, out TempClass) != 0);
            // The class is registered with Unit.InitProcDelegate as its window procedure, rather
            // than the Params.WndProc that CreateParams set.
            if ((!ClassRegistered))
            {
                tagWNDCLASS wc = Unit.WndClassFromWndClassInfo(Params.WindowClass);
                wc.lpfnWndProc = Unit.InitProcDelegate;
                wc.lpszClassName = Params.WinClassName;
                if (Windows.RegisterClass(ref wc) == 0)
                    SysUtils.RaiseLastWin32Error();
            }

            // CreationControl names this control as the one being created, immediately before the
            // window is made.
            Unit.CreationControl = this;
            CreateWindowHandle(Params);
            if ((WindowHandle == 0))
                SysUtils.RaiseLastWin32Error();
            // A child window without an ID gets its own handle value as ID. Owner-drawn messages
            // name the child by this ID.
            if (((Windows.GetWindowLong(WindowHandle, Unit.GWL_STYLE) & Unit.WS_CHILD) != 0) && (Windows.GetWindowLong(WindowHandle, Unit.GWL_ID) == 0))
                Windows.SetWindowLong(WindowHandle, Unit.GWL_ID, ((System.Int32)(WindowHandle)));
            // The window now holds the text, so the cache is cleared and GetText reads the window
            // from here on.
            FText = null;
            // Bounds are read back, since Windows may have adjusted the requested size; the font
            // is then sent with the redraw flag set.
            UpdateBounds();
            Perform(WM_SETFONT, (System.Int32)FFont.Handle, 1);
            if ((AutoSize))
                AdjustSize();
        }

        /// <summary>
        /// With no OnAlignInsertBefore handler the answer is false, so each alCustom control goes
        /// after the ones already in the list.
        /// </summary>
        protected internal virtual System.Boolean CustomAlignInsertBefore(TControl C1, TControl C2)
        {
            System.Boolean result = default(System.Boolean);
            if ((FOnAlignInsertBefore != null))
                result = FOnAlignInsertBefore.Invoke(this, C1, C2);
            else
                result = false;
            return result;
        }

        /// <summary>
        /// With no OnAlignPosition handler the control keeps its own position and the size
        /// DoPosition proposed.
        /// </summary>
        protected internal virtual void CustomAlignPosition(TControl Control, ref System.Int32 NewLeft, ref System.Int32 NewTop, ref System.Int32 NewWidth, ref System.Int32 NewHeight, ref TRect AlignRect, TAlignInfo AlignInfo)
        {
            if ((FOnAlignPosition != null))
                FOnAlignPosition.Invoke(this, Control, ref NewLeft, ref NewTop, ref NewWidth, ref NewHeight, ref AlignRect, AlignInfo);
        }

        /// <summary>
        /// Declares the DesignSize stream property. DoWriteDesignSize decides whether it needs
        /// writing.
        /// </summary>
        protected internal override void DefineProperties(TFiler Filer)
        {
            DesignSizeState State;
            State.Filer = Filer;
            base.DefineProperties(State.Filer);
            State.Filer.DefineProperty("DesignSize", new TReaderProc(ReadDesignSize), new TWriterProc(WriteDesignSize), DoWriteDesignSize(this, ref State));
        }

        /// <summary>
        /// Destroys windows from the bottom up: windowed children first (recursively), then any
        /// foreign child windows, found through EnumChildWindows and passed to
        /// TDestroyChildren.DestroyChildWindow, and finally this window.
        /// </summary>
        protected internal virtual void DestroyHandle()
        {
            if ((WindowHandle != 0))
            {
                System.Int32 I = default(System.Int32);
                if ((FWinControls != null))
                    for (I = 0; (I <= (FWinControls.Count - 1)); I++)
                        (FWinControls[I] as TWinControl).DestroyHandle();
                var mList = new TDestroyChildren();
                mList.FParent = WindowHandle;
                Windows.EnumChildWindows(WindowHandle, new TFNWndEnumProc(mList.DestroyChildWindow), 0);
                DestroyWnd();
            }

        }

        protected internal virtual void DestroyWnd()
        {
            // The caption is cached before the window goes away, device contexts are released, and
            // the handle is destroyed.
            if (string.IsNullOrEmpty(FText))
                FText = GetText();
            Unit.FreeDeviceContexts();
            DestroyWindowHandle();
        }

        /// <summary>
        /// Docking a client here means making this control its parent.
        /// </summary>
        protected internal virtual void DoAddDockClient(TControl Client, [In] TRect ARect)
        {
            Client.Parent = this;
        }

        protected internal virtual void DockOver(TDragDockObject Source, System.Int32 X, System.Int32 Y, TDragState State, ref System.Boolean Accept)
        {
            // The dock rectangle is positioned before OnDockOver runs, so the handler sees the
            // proposed rectangle.
            PositionDockRect(Source);
            DoDockOver(Source, X, Y, State, ref Accept);
        }

        protected internal virtual System.Boolean DockReplaceDockClient(TControl Client, TWinControl NewDockSite, TControl DropControl, TAlign ControlSide, TControl ReplacementClient)
        {
            return false;
        }

        protected internal virtual void DoDockOver(TDragDockObject Source, System.Int32 X, System.Int32 Y, TDragState State, ref System.Boolean Accept)
        {
            if ((FOnDockOver != null))
                FOnDockOver.Invoke(this, Source, X, Y, State, ref Accept);
        }

        protected internal virtual void DoEnter()
        {
            if ((FOnEnter != null))
                FOnEnter.Invoke(this);
        }

        protected internal virtual void DoExit()
        {
            if ((FOnExit != null))
                FOnExit.Invoke(this);
        }

        /// <summary>
        /// Mirrors children horizontally inside the client width: the new Left is ClientWidth -
        /// Width - Left. Example: client 300, a child at Left 20 and 50 wide moves to 230. Only
        /// children with the same owner as this control are moved, and they receive
        /// CM_ALLCHILDRENFLIPPED only after all of them have moved.
        /// </summary>
        protected internal virtual void DoFlipChildren()
        {
            Classes.TList WorkList = default(Classes.TList);
            TControl Control = default(TControl);
            System.Int32 I = default(System.Int32), Width = default(System.Int32);
            WorkList = new Classes.TList();
            try
            {
                Width = ClientWidth;
                for (I = 0; (I <= (ControlCount - 1)); I++)
                {
                    Control = get_Controls(I);
                    if ((object.Equals(TComponentHelper.get_Owner(Control), TComponentHelper.get_Owner(this))))
                    {
                        WorkList.Add(get_Controls(I));
                        Control.Left = (Width - Control.Width - Control.Left);
                    }

                }

                for (I = 0; (I <= (WorkList.Count - 1)); I++)
                    (WorkList[I] as TControl).Perform(CM_ALLCHILDRENFLIPPED, 0, 0);
            }
            finally
            {
                WorkList.Free();
            }

        }

        /// <summary>
        /// Runs key-down handling in order and returns true when the key was consumed. The nearest
        /// form previews first if KeyPreview is set. If that form is embedded, the form
        /// GetParentForm returns with true gets a preview too. Then OnKeyDown runs unless
        /// csNoStdEvents is set; a handler that zeroes the key consumes it.
        /// </summary>
        protected internal System.Boolean DoKeyDown(ref TWMKey Message)
        {
            TCustomForm vParentForm = Forms.GetParentForm(this, false);
            if ((((vParentForm != null) && (!object.Equals(vParentForm, this)))))
            {
                if ((vParentForm.KeyPreview && vParentForm.DoKeyDown(ref Message)))
                    return true;
                if ((vParentForm.Parent != null))
                {
                    TCustomForm vTopForm = Forms.GetParentForm(vParentForm, true);
                    if (((vTopForm != null) && (!object.Equals(vTopForm, vParentForm)) && vTopForm.KeyPreview && vTopForm.DoKeyDown(ref Message)))
                        return true;
                }
            }

            TShiftState vShift = Forms.KeyDataToShiftState(Message.KeyData);
            if (((ControlStyle & TControlStyle.csNoStdEvents) == 0))
            {
                System.UInt16 wKey = Message.CharCode;
                KeyDown(ref wKey, vShift);
                Message.CharCode = wKey;
                if ((wKey == 0))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The top parent form previews the character when KeyPreview is set, and true is returned
        /// if it handled it. Otherwise OnKeyPress runs, and a character set to #0 counts as
        /// consumed.
        /// </summary>
        protected internal System.Boolean DoKeyPress(ref TWMKey Message)
        {
            TCustomForm vParentForm = Forms.GetParentForm(this, true);
            if ((((vParentForm == null) || (object.Equals(vParentForm, this)) || !vParentForm.KeyPreview || !vParentForm.DoKeyPress(ref Message))))
            {
                if (((ControlStyle & TControlStyle.csNoStdEvents) == 0))
                {
                    char Ch = (char)Message.CharCode;
                    KeyPress(ref Ch);
                    Message.CharCode = Ch;
                    if ((Message.CharCode == 0))
                        return true;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Same order as DoKeyPress: the form's KeyUp preview first, then OnKeyUp, where zeroing
        /// the key consumes it.
        /// </summary>
        protected internal System.Boolean DoKeyUp(ref TWMKey Message)
        {
            TCustomForm vParentForm = Forms.GetParentForm(this, true);
            if ((((vParentForm == null) || (object.Equals(vParentForm, this)) || !vParentForm.KeyPreview || !vParentForm.DoKeyUp(ref Message))))
            {
                TShiftState vShift = Forms.KeyDataToShiftState(Message.KeyData);
                if (((ControlStyle & TControlStyle.csNoStdEvents) == 0))
                {
                    System.UInt16 wKey = Message.CharCode;
                    KeyUp(ref wKey, vShift);
                    Message.CharCode = wKey;
                    if ((wKey == 0))
                        return true;
                }

                return false;
            }

            return true;
        }

        protected internal virtual void DoRemoveDockClient(TControl Client)
        {
        }

        /// <summary>
        /// OnUnDock can veto by setting the result to false; only an allowed undock goes on to
        /// UndockClient.
        /// </summary>
        protected internal virtual System.Boolean DoUnDock(TWinControl NewTarget, TControl Client)
        {
            System.Boolean result = default(System.Boolean);
            result = true;
            if ((FOnUnDock != null))
                FOnUnDock.Invoke(this, Client, NewTarget, ref result);
            if ((result))
                result = UndockClient(NewTarget, Client);
            return result;
        }

        /// <summary>
        /// Finds the next focusable control in the flattened tab order, wrapping around, starting
        /// after CurControl. An unknown or null CurControl starts before the first entry going
        /// forward, or after the last going backward. The search stops at the first match or once
        /// it has come back to the start, and the start entry is the last one checked.
        /// </summary>
        protected internal TWinControl FindNextControl(TWinControl CurControl, System.Boolean GoForward, System.Boolean CheckTabStop, System.Boolean CheckParent)
        {
            System.Int32 I = default(System.Int32);
            Classes.TList TabOrderList = default(Classes.TList);
            TWinControl Result = default(TWinControl);
            Result = null;
            TabOrderList = new Classes.TList();
            try
            {
                GetTabOrderList(TabOrderList);
                if ((TabOrderList.Count > 0))
                {
                    System.Int32 StartIndex = TabOrderList.IndexOf(CurControl);
                    // Example: 4 entries, moving forward from a control not in the list.
                    // StartIndex becomes 3, so the steps visit 0, 1, 2 and finally 3.
                    if ((StartIndex == -1))
                        if (GoForward)
                            StartIndex = (TabOrderList.Count - 1);
                        else
                            StartIndex = 0;
                    I = StartIndex;
                    do
                    {
                        if (GoForward)
                        {
                            I++;
                            if ((I == TabOrderList.Count))
                                I = 0;
                        }
                        else
                        {
                            if ((I == 0))
                                I = TabOrderList.Count;
                            I--;
                        }

                        CurControl = TabOrderList[I] as TWinControl;
                        // A candidate must be able to take focus, must have TabStop when
                        // CheckTabStop is set, and must be a direct child when CheckParent is set.
                        if ((CurControl.CanFocus()))
                            if ((!CheckTabStop || CurControl.TabStop))
                                if ((!CheckParent || object.Equals(CurControl.Parent, this)))
                                    Result = CurControl;
                    } while (!((Result != null) || (I == StartIndex)));
                }

            }
            finally
            {
                TabOrderList.Free();
            }

            return Result;
        }

        /// <summary>
        /// After loading, turns the streamed FTabOrder values into actual positions. Each windowed
        /// child is put in the slot its value names; values out of range are ignored, and when two
        /// children share a value the later one wins. Then the children are placed in ascending
        /// slot order. Example: streamed orders 2, 0, 1 place the second, third and first child at
        /// positions 0, 1 and 2.
        /// </summary>
        protected internal void FixupTabList()
        {
            if (FWinControls != null)
            {
                TWinControl Control;
                System.Int32 I = default(System.Int32), vpdOrder = default(System.Int32), TabCount = default(System.Int32);
                Classes.TList TabList = new Classes.TList();
                try
                {
                    TabCount = FWinControls.Count;
                    TabList.Count = TabCount;
                    for (I = 0; (I <= (TabCount - 1)); I++)
                    {
                        Control = FWinControls[I] as TWinControl;
                        vpdOrder = Control.FTabOrder;
                        if (((vpdOrder >= 0) && (vpdOrder < TabCount)))
                            TabList[vpdOrder] = Control;
                    }

                    for (I = 0; (I <= (TabCount - 1)); I++)
                    {
                        Control = TabList[I] as TWinControl;
                        if ((Control != null))
                            Control.UpdateTabOrder(((TTabOrder)((System.Int16)(I))));
                    }

                }
                finally
                {
                    TabList.Free();
                }

            }

        }

        [return: TAliasType(typeof(TControlActionLinkClass))]
        protected internal override TControlActionLink.MetaTControlActionLink GetActionLinkClass()
        {
            // Windowed controls use the windowed action link class.
            return TWinControlActionLink.MetaTWinControlActionLink.Instance;
        }

        protected internal override TPoint GetClientOrigin()
        {
            TPoint Result = default(TPoint);
            Result.X = 0;
            Result.Y = 0;
            // Screen position of the client area's top-left; reading Handle creates the window if
            // needed.
            Windows.ClientToScreen(Handle, ref Result);
            return Result;
        }

        protected internal override TRect GetClientRect()
        {
            TRect Result = default(TRect);
            // Reads the live client rectangle, creating the window if needed; its top-left is
            // always 0,0.
            Windows.GetClientRect(Handle, out Result);
            return Result;
        }

        /// <summary>
        /// Bounding box of the children counted as visible. Left and Top start at int.MaxValue and
        /// Right and Bottom at 0, so with no such child the result is (MaxValue, MaxValue, 0, 0),
        /// and Right/Bottom never go below 0.
        /// </summary>
        protected internal virtual TRect GetControlExtents()
        {
            TRect Result = default(TRect);
            System.Int32 I = default(System.Int32);
            TControl Control = default(TControl);
            Result = Types.Rect(int.MaxValue, int.MaxValue, 0, 0);
            for (I = 0; (I <= (ControlCount - 1)); I++)
            {
                Control = get_Controls(I);
                if (((Control.Visible) || (((TComponentHelper.get_ComponentState(Control) & TComponentState.csDesigning) != 0) && ((Control.ControlStyle & TControlStyle.csNoDesignVisible) == 0))))
                {
                    if ((Control.Left < Result.Left))
                        Result.Left = Control.Left;
                    if ((Control.Top < Result.Top))
                        Result.Top = Control.Top;
                    if (((Control.Left + Control.Width) > Result.Right))
                        Result.Right = (Control.Left + Control.Width);
                    if (((Control.Top + Control.Height) > Result.Bottom))
                        Result.Bottom = (Control.Top + Control.Height);
                }

            }

            return Result;
        }

        [return: HDC]
        protected internal override System.UInt32 GetDeviceContext([HWND] ref System.UInt32 WindowHandle)
        {
            // Gets the DC through the wrapper overload and passes its raw handle back to the
            // caller.
            System.UInt32 result = 0;
            THwndWrapper vhWnd = default(THwndWrapper);
            result = GetDeviceContext(ref vhWnd);
            WindowHandle = vhWnd.Handle;
            return result;
        }

        [return: HDC]
        protected internal override System.UInt32 GetDeviceContext(ref THwndWrapper WindowHandle)
        {
            System.UInt32 result = 0;
            // At design time a cached DC clipped by siblings is used. A zero DC raises
            // EOutOfResources, so callers never get 0.
            if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0))
                result = Windows.GetDCEx(Handle, 0, (DCX_CACHE | DCX_CLIPSIBLINGS));
            else
                result = Windows.GetDC(Handle);
            if ((result == 0))
                throw new EOutOfResources(DelphiSystem.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SWindowDCError"));
            WindowHandle = FHandle;
            return result;
        }

        [return: HWND]
        protected internal System.UInt32 GetParentHandle()
        {
            // Handle of the VCL parent, which creates it if needed, or the foreign parent window
            // otherwise.
            if ((Parent != null))
                return Parent.Handle;
            else
                return ParentWindow;
        }

        protected internal virtual void GetSiteInfo(TControl Client, ref TRect InfluenceRect, TPoint MousePos, ref System.Boolean CanDock)
        {
            // A docking client is influenced within 10 pixels around this window, unless
            // OnGetSiteInfo changes the rectangle or refuses docking.
            Windows.GetWindowRect(Handle, out InfluenceRect);
            Windows.InflateRect(ref InfluenceRect, 10, 10);
            if ((FOnGetSiteInfo != null))
                FOnGetSiteInfo.Invoke(this, Client, ref InfluenceRect, MousePos, ref CanDock);
        }

        /// <summary>
        /// Climbs to the topmost VCL ancestor and returns its foreign parent window, or that
        /// ancestor's own handle when it has none.
        /// </summary>
        [return: HWND]
        protected internal System.UInt32 GetTopParentHandle()
        {
            System.UInt32 result = 0;
            TWinControl p = this;
            while (p.Parent != null)
                p = p.Parent;
            result = p.ParentWindow;
            if ((result == 0))
                result = p.Handle;
            return result;
        }

        /// <summary>
        /// Walks up from this control to the nearest control that is docked somewhere (or to the
        /// topmost ancestor) and sends it message 45382. A GCHandle for this control is passed as
        /// WParam, and FocusLost as LParam. The GCHandle is freed right after the call.
        /// </summary>
        protected internal void InvalidateDockHostSite(System.Boolean FocusLost)
        {
            TWinControl p = default(TWinControl);
            TControl vHost = default(TControl);
            GCHandle vInterface = default(GCHandle);
            vHost = this;
            p = Parent;
            while (((vHost.HostDockSite == null) && (p != null)))
            {
                vHost = p;
                p = p.Parent;
            }

            if ((vHost != null))
            {
                vInterface = GCHandle.Alloc(this);
                try
                {
                    vHost.SendDockNotification(45382, (System.Int32)(System.IntPtr)vInterface, FocusLost ? 1 : 0);
                }
                finally
                {
                    vInterface.Free();
                }

            }

        }

        /// <summary>
        /// Forwards a mouse message to a non-windowed child and returns true if it did. While this
        /// window has the mouse captured, only a capture control that is a direct child receives
        /// it; otherwise the child under the point does. The point is made relative to the child:
        /// (50, 40) over a child at (30, 10) arrives as (20, 30).
        /// </summary>
        protected internal System.Boolean IsControlMouseMsg(ref TWMMouse Message)
        {
            TControl vControl = default(TControl);
            TPoint P = default(TPoint);
            System.Boolean Result = default(System.Boolean);
            if ((Windows.GetCapture() == Handle))
                if ((Unit.CaptureControl != null) && (object.Equals(Unit.CaptureControl.Parent, this)))
                    vControl = Unit.CaptureControl;
                else
                    vControl = null;
            else
                vControl = ControlAtPos(Windows.SmallPointToPoint(Message.Pos), false, false);
            Result = false;
            if ((vControl != null))
            {
                P.X = Message.XPos - vControl.Left;
                P.Y = Message.YPos - vControl.Top;
                Message.Result = vControl.Perform(Message.Msg, Message.Keys, WinUtils.PointToLParam(P));
                Result = true;
            }

            return Result;
        }

        /// <summary>
        /// OnKeyDown may change the key; setting it to 0 tells DoKeyDown the key was consumed.
        /// KeyUp and KeyPress below follow the same rule.
        /// </summary>
        protected internal virtual void KeyDown(ref System.UInt16 Key, TShiftState Shift)
        {
            if ((FOnKeyDown != null))
                FOnKeyDown.Invoke(this, ref Key, Shift);
        }

        protected internal virtual void KeyUp(ref System.UInt16 Key, TShiftState Shift)
        {
            if ((FOnKeyUp != null))
                FOnKeyUp.Invoke(this, ref Key, Shift);
        }

        protected internal virtual void KeyPress(ref char Key)
        {
            if ((FOnKeyPress != null))
                FOnKeyPress.Invoke(this, ref Key);
        }

        /// <summary>
        /// Entry point for every window message, reached through the thunk the constructor creates.
        /// It runs the replaceable WindowProc chain, always releases cached device and memory
        /// contexts afterwards, and gives any exception to Application.HandleException rather than
        /// letting it reach Windows. FExceptObject is set around that call.
        /// </summary>
        protected internal void MainWndProc(ref TMessage Message)
        {
            try
            {
                try
                {
                    get_WindowProc().Invoke(ref Message);
                }
                finally
                {
                    Unit.FreeDeviceContexts();
                    Graphics.FreeMemoryContexts();
                }
            }
            catch (System.Exception error)
            {
                object wrapped = error is RuntimeWrappedException ? ((RuntimeWrappedException)error).WrappedException : error;
                DelphiSystem.FExceptObject = wrapped;
                Forms.Application.HandleException(this);
                DelphiSystem.FExceptObject = null;
            }

        }

        /// <summary>
        /// Sends a parameterless message to the children through Broadcast, which stops at the
        /// first child whose Result is nonzero.
        /// </summary>
        protected internal void NotifyControls(System.UInt16 Msg)
        {
            TMessage Message = new TMessage((System.UInt32)Msg, 0, 0);
            Message.Result = 0;
            object BoxedMessage = Message as object;
            Broadcast(ref BoxedMessage);
            Message = BoxedMessage as TMessage;
        }

        /// <summary>
        /// Paints the window itself, then the non-windowed children. It uses the DC in the message
        /// when there is one (WM_PRINTCLIENT, PaintTo) and calls BeginPaint otherwise. Visible
        /// opaque children are clipped out first, so the background is not painted under them.
        /// </summary>
        protected internal void PaintHandler(ref TWMPaint Message)
        {
            tagPAINTSTRUCT PS = default(tagPAINTSTRUCT);
            TControl Control = default(TControl);
            System.UInt32 DC = default(System.UInt32);
            System.Int32 Saved = default(System.Int32), I = default(System.Int32), Clip = default(System.Int32);
            DC = Message.DC;
            if ((DC == 0))
                DC = Windows.BeginPaint(Handle, out PS);
            try
            {
                if (FControls == null)
                    PaintWindow(DC);
                else
                {
                    Saved = Windows.SaveDC(DC);
                    Clip = SIMPLEREGION;
                    for (I = 0; (I <= (FControls.Count - 1)); I++)
                    {
                        Control = FControls[I] as TControl;
                        if (((Control.Visible) || (((TComponentHelper.get_ComponentState(Control) & TComponentState.csDesigning) != 0) && ((Control.ControlStyle & TControlStyle.csNoDesignVisible) == 0))))
                            if ((Control.ControlStyle & TControlStyle.csOpaque) != 0)
                            {
                                Clip = Windows.ExcludeClipRect(DC, Control.Left, Control.Top, Control.Left + Control.Width, Control.Top + Control.Height);
                                // Once the clip region is empty the children cover everything, so
                                // the remaining exclusions and the window's own painting are
                                // skipped.
                                if ((Clip == NULLREGION))
                                    break;
                            }

                    }

                    if ((Clip != NULLREGION))
                        PaintWindow(DC);
                    Windows.RestoreDC(DC, Saved);
                }

                PaintControls(DC, null);
            }
            finally
            {
                // EndPaint runs only when BeginPaint supplied the DC.
                if (Message.DC == 0)
                    Windows.EndPaint(Handle, ref PS);
            }
        }

        protected internal virtual void PaintWindow([HDC] System.UInt32 DC)
        {
            // Runs the default window procedure's WM_PAINT with the DC passed in WParam.
            TMessage Message = new TMessage(WM_PAINT, ((System.Int32)(DC)), 0);
            object BoxedMessage = Message as object;
            DefaultHandler(ref BoxedMessage);
            Message = BoxedMessage as TMessage;
        }

        /// <summary>
        /// Gives the palette change to this control first, then to the children from the top of the
        /// list down. In foreground mode it stops as soon as any palette was realized; in
        /// background mode every child is told.
        /// </summary>
        protected internal override System.Boolean PaletteChanged(System.Boolean Foreground)
        {
            System.Int32 i = default(System.Int32);
            System.Boolean Result = false;
            Result = base.PaletteChanged(Foreground);
            if (Visible)
            {
                for (i = (ControlCount - 1); i >= 0; i--)
                {
                    if ((Foreground) && Result)
                        break;
                    Result = get_Controls(i).PaletteChanged(Foreground) || Result;
                }

            }

            return Result;
        }

        /// <summary>
        /// Alignment is suspended while children stream in, so a single realign follows. Afterwards
        /// tab order is fixed up, the inherited Ctl3D held back during reading is applied, and the
        /// control is shown if it should be.
        /// </summary>
        protected internal override void ReadState(TReader Reader)
        {
            DisableAlign();
            try
            {
                base.ReadState(Reader);
            }
            finally
            {
                EnableAlign();
            }

            FixupTabList();
            if ((FParent != null))
                Perform(CM_PARENTCTL3DCHANGED, 0, 0);
            UpdateControlState();
        }

        protected internal void RecreateWnd()
        {
            // Recreation goes through CM_RECREATEWND so descendants can take part; without a
            // window there is nothing to recreate.
            if ((WindowHandle != 0))
                Perform(CM_RECREATEWND, 0, 0);
        }

        protected internal virtual void ReloadDockedControl([In] System.String AControlName, ref TControl AControl)
        {
            // Finds a docked control again by name among this control's owner's components.
            AControl = (TControl)(object)TComponentHelper.FindComponent(TComponentHelper.get_Owner(this), AControlName);
        }

        /// <summary>
        /// In Far East locales, losing focus restores the default keyboard layout when this
        /// control's IME name differs from the default IME (compared case-insensitively as ANSI),
        /// and re-enables the IME if this control had disabled it.
        /// </summary>
        protected internal void ResetIme()
        {
            if ((SysUtils.SysLocale.FarEast))
            {
                if (!string.IsNullOrEmpty(FImeName))
                {
                    AnsiString vImeName;
                    vImeName.Data = DelphiSystem.BytesOf(FImeName);
                    AnsiString vDefaultIme;
                    vDefaultIme.Data = DelphiSystem.BytesOf(Forms.Screen.DefaultIme);
                    if ((SysUtils.AnsiCompareText(vImeName, vDefaultIme) != 0))
                        Windows.ActivateKeyboardLayout(Forms.Screen.DefaultKbLayout, 1);
                }
                if ((FImeMode == TImeMode.imDisable))
                    Unit.Win32NLSEnableIME(Handle, true);
            }

        }

        /// <summary>
        /// Only during a composition, sends Action for the composition string to the window's input
        /// context. It returns false when there is no composition or no context.
        /// </summary>
        protected internal System.Boolean ResetImeComposition(System.UInt32 Action)
        {
            System.Int32 Context = default(System.Int32);
            System.Boolean Result = default(System.Boolean);
            if ((FInImeComposition))
            {
                Context = Unit.Imm32GetContext(Handle);
                if ((Context != 0))
                {
                    Result = Unit.Imm32NotifyIME(Context, NI_COMPOSITIONSTR, Action, 0);
                    Unit.Imm32ReleaseContext(Handle, Context);
                }

            }

            return Result;
        }

        protected internal void ScaleControls(System.Int32 M, System.Int32 D)
        {
            for (System.Int32 I = 0; (I <= (ControlCount - 1)); I++)
                get_Controls(I).ChangeScale(M, D);
        }

        /// <summary>
        /// Makes the first control in tab order that has TabStop the form's active control; if none
        /// has TabStop, the first focusable one is used. It does nothing without a parent form.
        /// </summary>
        protected internal void SelectFirst()
        {
            TCustomForm vThisForm = default(TCustomForm);
            TWinControl vSelectControl = default(TWinControl);
            vThisForm = Forms.GetParentForm(this, true);
            if ((vThisForm != null))
            {
                vSelectControl = FindNextControl(null, true, true, false);
                if ((vSelectControl == null))
                    vSelectControl = FindNextControl(null, true, false, false);
                if ((vSelectControl != null))
                    vThisForm.ActiveControl = vSelectControl;
            }

        }

        protected internal void SelectNext(TWinControl CurControl, System.Boolean GoForward, System.Boolean CheckTabStop)
        {
            // When tab stops are ignored, the search is limited to direct children (CheckParent is
            // the opposite of CheckTabStop).
            CurControl = FindNextControl(CurControl, GoForward, CheckTabStop, !CheckTabStop);
            if ((CurControl != null))
                CurControl.SetFocus();
        }

        void IWinControl.SelectNext(TWinControl CurControl, System.Boolean GoForward, System.Boolean CheckTabStop)
        {
            SelectNext(CurControl, GoForward, CheckTabStop);
        }

        /// <summary>
        /// Child order for streaming is stored as z-order; windowed and non-windowed children each
        /// use their own SetZOrderPosition.
        /// </summary>
        protected internal override void SetChildOrder(System.ComponentModel.Component Child, System.Int32 Order)
        {
            if ((Child is TWinControl))
                (Child as TWinControl).SetZOrderPosition(Order);
            else if ((Child is TControl))
                (Child as TControl).SetZOrderPosition(Order);
        }

        /// <summary>
        /// Places the IME composition window at the given client point and, when a font is passed,
        /// gives it that font's LOGFONT. It returns true only if an input context was available.
        /// </summary>
        protected internal System.Boolean SetImeCompositionWindow(TFont Font, System.Int32 XPos, System.Int32 YPos)
        {
            System.Int32 Context = default(System.Int32);
            System.Boolean Result = default(System.Boolean);
            Result = false;
            Context = Unit.Imm32GetContext(Handle);
            tagCOMPOSITIONFORM CompForm = default(tagCOMPOSITIONFORM);
            if ((Context != 0))
            {
                CompForm.dwStyle = CFS_POINT;
                CompForm.ptCurrentPos.X = XPos;
                CompForm.ptCurrentPos.Y = YPos;
                Unit.Imm32SetCompositionWindow(Context, CompForm);
                if ((Font != null))
                {
                    tagLOGFONT ImeLogFont;
                    Windows.GetObject(Font.Handle, Marshal.SizeOf(typeof(tagLOGFONT)), out ImeLogFont);
                    Unit.Imm32SetCompositionFont(Context, ref ImeLogFont);
                }

                Unit.Imm32ReleaseContext(Handle, Context);
                Result = true;
            }

            return Result;
        }

        /// <summary>
        /// Sets or clears csParentBackground and repaints when the value changes.
        /// </summary>
        protected internal virtual void SetParentBackground(System.Boolean Value)
        {
            if ((ParentBackground != Value))
            {
                if ((Value))
                    ControlStyle |= TControlStyle.csParentBackground;
                else
                    ControlStyle &= ~TControlStyle.csParentBackground;
                Invalidate();
            }

        }

        /// <summary>
        /// Moves this control to the top or bottom among windowed siblings. Position is a combined
        /// index (non-windowed count plus the windowed slot) because SetZOrderPosition subtracts
        /// the non-windowed count. A window with no VCL parent is moved among top-level windows
        /// through the TZOrderWindowPosConst table.
        /// </summary>
        protected internal override void SetZOrder(System.Boolean TopMost)
        {
            System.Int32 n = default(System.Int32), Count = default(System.Int32);
            if ((FParent != null))
            {
                if ((TopMost))
                    Count = FParent.FWinControls.Count - 1;
                else
                    Count = 0;
                n = 0;
                if (((FParent.FControls != null)))
                    n = FParent.FControls.Count;
                SetZOrderPosition(n + Count);
            }
            else if ((WindowHandle != 0))
            {
                Windows.SetWindowPos(WindowHandle, TZOrderWindowPosConst.WindowPos[TopMost ? 1 : 0], 0, 0, 0, 0, (SWP_NOMOVE | SWP_NOSIZE));
            }

        }

        /// <summary>
        /// Asks each ancestor in turn to show this control; descendants override it to bring a
        /// hidden page or similar container forward.
        /// </summary>
        protected internal virtual void ShowControl(TControl AControl)
        {
            if ((Parent != null))
                Parent.ShowControl(this);
        }

        /// <summary>
        /// Reads the window's current bounds into FLeft, FTop, FWidth and FHeight. For a minimized
        /// window the normal (restored) rectangle is used instead of the icon's. A child window's
        /// rectangle is converted from screen coordinates to its parent's client coordinates.
        /// </summary>
        protected internal void UpdateBounds()
        {
            System.UInt32 lParent = default(System.UInt32);
            TRect NewBounds = default(TRect);
            TPoint O = default(TPoint);
            tagWINDOWPLACEMENT p = default(tagWINDOWPLACEMENT);
            if ((System.Int32)Windows.IsIconic(WindowHandle) != 0)
            {
                p.length = (System.UInt32)Marshal.SizeOf(typeof(tagWINDOWPLACEMENT));
                Windows.GetWindowPlacement(WindowHandle, out p);
                NewBounds = p.rcNormalPosition;
            }
            else
                Windows.GetWindowRect(WindowHandle, out NewBounds);
            if ((Windows.GetWindowLong(WindowHandle, Unit.GWL_STYLE) & Unit.WS_CHILD) != 0)
            {
                // For a child window, GWL_HWNDPARENT returns its parent window.
                lParent = ((System.UInt32)(Windows.GetWindowLong(WindowHandle, GWL_HWNDPARENT)));
                if (lParent != 0)
                {
                    O = NewBounds.TopLeft;
                    Windows.ScreenToClient(lParent, ref O);
                    NewBounds.TopLeft = O;
                    O = NewBounds.BottomRight;
                    Windows.ScreenToClient(lParent, ref O);
                    NewBounds.BottomRight = O;
                }

            }

            FLeft = NewBounds.Left;
            FTop = NewBounds.Top;
            FWidth = NewBounds.Right - NewBounds.Left;
            FHeight = NewBounds.Bottom - NewBounds.Top;
            // Anchor rules are recomputed from the new bounds, so later parent resizes start from
            // the current layout.
            UpdateAnchorRules();
        }

        /// <summary>
        /// Through the top parent form, Tab and arrow keys turn on focus cues, and the Alt key
        /// (VK_MENU) turns on accelerator underlines.
        /// </summary>
        protected internal void UpdateUIState(System.UInt16 CharCode)
        {
            TCustomForm vForm = default(TCustomForm);
            vForm = Forms.GetParentForm(this, true);
            if ((vForm != null))
                switch (CharCode)
                {
                    case VK_TAB:
                    case VK_LEFT:
                    case VK_UP:
                    case VK_RIGHT:
                    case VK_DOWN:
                        vForm.Perform(WM_CHANGEUISTATE, Windows.MakeLong(UIS_CLEAR, UISF_HIDEFOCUS), 0);
                        break;
                    case VK_MENU:
                        vForm.Perform(WM_CHANGEUISTATE, Windows.MakeLong(UIS_CLEAR, UISF_HIDEACCEL), 0);
                        break;
                }

        }

        /// <summary>
        /// Filters messages before the inherited handling. It can refuse focus changes, turn
        /// transparent hit tests over non-windowed children into client hits, and pass mouse-mode
        /// cancellation to the capturing child. Mouse messages go to non-windowed children, and
        /// keys are ignored while dragging.
        /// </summary>
        protected internal override void WndProc(ref TMessage Message)
        {
            TWMMouse LMsg = default(TWMMouse);
            TCustomForm scForm = default(TCustomForm);
            switch (Message.Msg)
            {
                case WM_SETFOCUS:
                    {
                        scForm = Forms.GetParentForm(this, true);
                        // If the form refuses to make this the focused control, WM_SETFOCUS is
                        // dropped.
                        if (((scForm != null) && (scForm.SetFocusedControl(this) == false)))
                            return;
                        break;
                    }

                case WM_KILLFOCUS:
                    {
                        // While this control is in the middle of taking focus, losing focus is
                        // ignored.
                        if (((ControlState & TControlState.csFocusing) != 0))
                            return;
                        break;
                    }

                case WM_NCHITTEST:
                    {
                        base.WndProc(ref Message);
                        // Windows reports transparency over areas painted by non-windowed
                        // children, so a hit there is turned into HTCLIENT and the child can
                        // receive the mouse.
                        if ((Message.Result == HTTRANSPARENT) && (ControlAtPos(ScreenToClient(Windows.SmallPointToPoint(new TWMPosition(Message).Pos)), false, false) != null))
                            Message.Result = HTCLIENT;
                        return;
                    }

                case WM_CANCELMODE:
                    {
                        if ((Windows.GetCapture() == Handle) && (Unit.CaptureControl != null) && (object.Equals(Unit.CaptureControl.Parent, this)))
                            Unit.CaptureControl.Perform(WM_CANCELMODE, 0, 0);
                        break;
                    }

                // Message 45127 is passed on to the top parent form when that form is not this
                // control.
                case 45127:
                    {
                        scForm = Forms.GetParentForm(this, true);
                        if ((scForm != null) && !object.Equals(scForm, this))
                            scForm.Perform(45127, Message.WParam, Message.LParam);
                        break;
                    }

                // Message 45130 destroys the window and all descendants without further
                // processing.
                case 45130:
                    {
                        DestroyHandle();
                        return;
                    }

                default:
                    {
                        if ((Message.Msg >= WM_MOUSEFIRST) && (Message.Msg <= WM_MOUSEWHEEL))
                        {
                            LMsg = new TWMMouse(Message);
                            if ((IsControlMouseMsg(ref LMsg)))
                            {
                                // A mouse message forwarded to a child still reaches DefWindowProc
                                // when the child left Result at 0.
                                if ((Message.Result == 0) && HandleAllocated())
                                    Unit.DefWindowProc(Handle, (System.UInt32)Message.Msg, Message.WParam, Message.LParam);
                                return;
                            }
                        }
                        else if ((Message.Msg >= WM_KEYFIRST) && (Message.Msg <= WM_KEYLAST))
                        {
                            // Keyboard messages are swallowed while a drag is in progress.
                            if ((Dragging()))
                                return;
                        }

                        break;
                    }

            }

            base.WndProc(ref Message);
        }

        /// <summary>
        /// Bevel and border properties read the fields directly and write through setters that act
        /// only on a real change.
        /// </summary>
        protected internal TBevelEdges BevelEdges
        {
            get
            {
                return FBevelEdges;
            }

            set
            {
                SetBevelEdges(value);
            }
        }

        protected internal TBevelCut BevelInner
        {
            get
            {
                return FBevelInner;
            }

            set
            {
                SetBevelCut(0, value);
            }
        }

        protected internal TBevelCut BevelOuter
        {
            get
            {
                return FBevelOuter;
            }

            set
            {
                SetBevelCut(1, value);
            }
        }

        protected internal TBevelKind BevelKind
        {
            get
            {
                return FBevelKind;
            }

            set
            {
                SetBevelKind(value);
            }
        }

        protected internal TBevelWidth BevelWidth
        {
            get
            {
                return FBevelWidth;
            }

            set
            {
                SetBevelWidth(value);
            }
        }

        protected internal TBorderWidth BorderWidth
        {
            get
            {
                return FBorderWidth;
            }

            set
            {
                SetBorderWidth(value);
            }
        }

        /// <summary>
        /// Reads the field directly. Writing it stops inheriting Ctl3D from the parent.
        /// </summary>
        protected internal System.Boolean Ctl3D
        {
            get
            {
                return FCtl3D;
            }

            set
            {
                SetCtl3D(value);
            }
        }

        /// <summary>
        /// Ctl3D is streamed only when it is not inherited.
        /// </summary>
        protected internal System.Boolean stored_Ctl3D()
        {
            return IsCtl3DStored();
        }

        /// <summary>
        /// The event accessors in this class are synchronized on the instance and store one
        /// delegate, not a chain.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TFNWndProc get_DefWndProc()
        {
            return FDefWndProc;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_DefWndProc(TFNWndProc Value)
        {
            FDefWndProc = Value;
        }

        /// <summary>
        /// Adding a handler replaces any previous one; removing clears it only when the same
        /// delegate is passed.
        /// </summary>
        [Browsable(false)]
        protected internal event TFNWndProc DefWndProc
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_DefWndProc(value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)get_DefWndProc() == (object)value)
                    set_DefWndProc(null);
            }
        }

        protected internal TImeMode ImeMode
        {
            get
            {
                return FImeMode;
            }

            set
            {
                FImeMode = value;
            }
        }

        /// <summary>
        /// The IME name is stored as given. ResetIme compares it with Screen.DefaultIme.
        /// </summary>
        protected internal string ImeName
        {
            [return: TImeName]
            get
            {
                return FImeName;
            }

            [param: TImeName]
            set
            {
                FImeName = value;
            }
        }

        /// <summary>
        /// ParentBackground is a view of the csParentBackground style bit rather than a field.
        /// </summary>
        protected internal System.Boolean ParentBackground
        {
            get
            {
                return GetParentBackground();
            }

            set
            {
                SetParentBackground(value);
            }
        }

        protected internal System.Boolean ParentCtl3D
        {
            get
            {
                return FParentCtl3D;
            }

            set
            {
                SetParentCtl3D(value);
            }
        }

        /// <summary>
        /// Raw handle access that never creates a window; writing goes through SetWindowHandle,
        /// which keeps the wrapper.
        /// </summary>
        protected internal System.UInt32 WindowHandle
        {
            [return: HWND]
            get
            {
                return GetWindowHandle();
            }

            [param: HWND]
            set
            {
                SetWindowHandle(value);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TAlignInsertBeforeEvent get_OnAlignInsertBefore()
        {
            return FOnAlignInsertBefore;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnAlignInsertBefore(TAlignInsertBeforeEvent Value)
        {
            FOnAlignInsertBefore = Value;
        }

        /// <summary>
        /// Consulted by CustomAlignInsertBefore to order alCustom children; like every event here,
        /// it holds a single handler.
        /// </summary>
        [Browsable(false)]
        protected internal event TAlignInsertBeforeEvent OnAlignInsertBefore
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_OnAlignInsertBefore(value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)get_OnAlignInsertBefore() == (object)value)
                    set_OnAlignInsertBefore(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TAlignPositionEvent get_OnAlignPosition()
        {
            return FOnAlignPosition;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnAlignPosition(TAlignPositionEvent Value)
        {
            FOnAlignPosition = Value;
        }

        /// <summary>
        /// Consulted by CustomAlignPosition to place each alCustom child.
        /// </summary>
        [Browsable(false)]
        protected internal event TAlignPositionEvent OnAlignPosition
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_OnAlignPosition(value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)get_OnAlignPosition() == (object)value)
                    set_OnAlignPosition(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TDockDropEvent get_OnDockDrop()
        {
            return FOnDockDrop;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnDockDrop(TDockDropEvent Value)
        {
            FOnDockDrop = Value;
        }

        /// <summary>
        /// Fired by DockDrop after DockClient succeeds.
        /// </summary>
        [Browsable(false)]
        protected internal event TDockDropEvent OnDockDrop
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_OnDockDrop(value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)get_OnDockDrop() == (object)value)
                    set_OnDockDrop(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TDockOverEvent get_OnDockOver()
        {
            return FOnDockOver;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnDockOver(TDockOverEvent Value)
        {
            FOnDockOver = Value;
        }

        /// <summary>
        /// Fired by DoDockOver during a dock drag.
        /// </summary>
        [Browsable(false)]
        protected internal event TDockOverEvent OnDockOver
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_OnDockOver(value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)get_OnDockOver() == (object)value)
                    set_OnDockOver(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal Classes.TNotifyEvent get_OnEnter()
        {
            return FOnEnter;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnEnter(Classes.TNotifyEvent Value)
        {
            FOnEnter = Value;
        }

        /// <summary>
        /// Fired by DoEnter when CM_ENTER arrives.
        /// </summary>
        [Browsable(false)]
        protected internal event Classes.TNotifyEvent OnEnter
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_OnEnter(value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)get_OnEnter() == (object)value)
                    set_OnEnter(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal Classes.TNotifyEvent get_OnExit()
        {
            return FOnExit;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnExit(Classes.TNotifyEvent Value)
        {
            FOnExit = Value;
        }

        /// <summary>
        /// Fired by DoExit when CM_EXIT arrives.
        /// </summary>
        [Browsable(false)]
        protected internal event Classes.TNotifyEvent OnExit
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_OnExit(value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)get_OnExit() == (object)value)
                    set_OnExit(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TGetSiteInfoEvent get_OnGetSiteInfo()
        {
            return FOnGetSiteInfo;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnGetSiteInfo(TGetSiteInfoEvent Value)
        {
            FOnGetSiteInfo = Value;
        }

        /// <summary>
        /// Fired by GetSiteInfo after the default influence rectangle is computed.
        /// </summary>
        [Browsable(false)]
        protected internal event TGetSiteInfoEvent OnGetSiteInfo
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_OnGetSiteInfo(value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)get_OnGetSiteInfo() == (object)value)
                    set_OnGetSiteInfo(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TKeyEvent get_OnKeyDown()
        {
            return FOnKeyDown;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnKeyDown(TKeyEvent Value)
        {
            FOnKeyDown = Value;
        }

        /// <summary>
        /// Raised by KeyDown after any form preview; zeroing the key consumes it.
        /// </summary>
        [Browsable(false)]
        protected internal event TKeyEvent OnKeyDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_OnKeyDown(value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)get_OnKeyDown() == (object)value)
                    set_OnKeyDown(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TKeyPressEvent get_OnKeyPress()
        {
            return FOnKeyPress;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnKeyPress(TKeyPressEvent Value)
        {
            FOnKeyPress = Value;
        }

        /// <summary>
        /// Raised by KeyPress; setting the character to #0 consumes it.
        /// </summary>
        [Browsable(false)]
        protected internal event TKeyPressEvent OnKeyPress
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_OnKeyPress(value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)get_OnKeyPress() == (object)value)
                    set_OnKeyPress(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TKeyEvent get_OnKeyUp()
        {
            return FOnKeyUp;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnKeyUp(TKeyEvent Value)
        {
            FOnKeyUp = Value;
        }

        /// <summary>
        /// Raised by KeyUp; zeroing the key consumes it.
        /// </summary>
        [Browsable(false)]
        protected internal event TKeyEvent OnKeyUp
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_OnKeyUp(value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)get_OnKeyUp() == (object)value)
                    set_OnKeyUp(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TUnDockEvent get_OnUnDock()
        {
            return FOnUnDock;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnUnDock(TUnDockEvent Value)
        {
            FOnUnDock = Value;
        }

        /// <summary>
        /// Fired by DoUnDock and able to veto the undock.
        /// </summary>
        [Browsable(false)]
        protected internal event TUnDockEvent OnUnDock
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_OnUnDock(value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)get_OnUnDock() == (object)value)
                    set_OnUnDock(null);
            }
        }

        /// <summary>
        /// Builds the control without a window. It takes any pending foreign parent from
        /// CreateParented, creates the handle wrapper with a thunk that sends window messages to
        /// MainWndProc, and sets the defaults.
        /// </summary>
        public TWinControl(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            if (FPendingParentWindow != 0)
            {
                FParentWindow = FPendingParentWindow;
                FPendingParentWindow = 0;
            }

            FHandle = new THwndWrapper();
            FHandle.FObjInstance = WinUtils.MakeObjectInstance(new TWndMethod(this.MainWndProc));
            FBrush = new TBrush();
            FBrush.Color = FColor;
            FParentCtl3D = true;
            // -1 means no streamed tab order; FixupTabList ignores values outside the valid range.
            FTabOrder = -1;
            FImeMode = TImeMode.imDontCare;
            if ((SysUtils.SysLocale.PriLangID == LANG_JAPANESE))
                FImeName = "";
            else
                FImeName = Forms.Screen.DefaultIme;
            FUseDockManager = false;
            // Bevel defaults: all four edges, raised inner cut, lowered outer cut. The default
            // BevelKind is bkNone, so no bevel is drawn until a kind is chosen.
            FBevelEdges = TBevelEdges.beLeft | TBevelEdges.beTop | TBevelEdges.beRight | TBevelEdges.beBottom;
            FBevelInner = TBevelCut.bvRaised;
            FBevelOuter = TBevelCut.bvLowered;
            FBevelWidth = TBevelWidth.MinValue;
            FHelpType = THelpType.htContext;
        }

        /// <summary>
        /// Tears the control down once. Disposed_ guards against a second run. It unregisters the
        /// dock site, drops focus, destroys the window, then removes and disposes every child from
        /// the last one back. Last it frees the brush and the window thunk.
        /// </summary>
        public override void Dispose()
        {
            if (!Disposed_)
            {
                Destroying();
                if (FDockSite)
                {
                    FDockSite = false;
                    Unit.RegisterDockSite(this, false);
                }
                FDockManager = null;
                FDockClients?.Free();
                if ((Parent != null))
                    RemoveFocus(true);
                if ((WindowHandle != 0))
                    DestroyWindowHandle();
                System.Int32 I = ControlCount;
                // ControlCount is read again after each child is disposed, since disposing a child
                // may change this control's lists.
                while (I != 0)
                {
                    TControl Instance = get_Controls(I - 1);
                    Remove(Instance);
                    Instance.Dispose();
                    I = ControlCount;
                }
                FBrush?.Free();
                if ((FHandle.FObjInstance != null))
                {
                    WinUtils.FreeObjectInstance(FHandle.FObjInstance);
                    FHandle.FObjInstance = null;
                }
                base.Dispose();
                Disposed_ = true;
            }
        }

        /// <summary>
        /// Passes the message to each child's window procedure in index order and stops at the
        /// first child that sets a nonzero Result.
        /// </summary>
        public void Broadcast(ref object Message)
        {
            TMessage LMessage = Messages.UnwrapMessage(Message);
            for (System.Int32 I = 0; (I <= (ControlCount - 1)); I++)
            {
                get_Controls(I).get_WindowProc().Invoke(ref LMessage);
                if ((LMessage.Result != 0))
                    break;
            }
        }

        /// <summary>
        /// Focus is possible only inside a form, and only when this control and every ancestor
        /// below the form are visible and enabled. The form's own visibility is not checked here.
        /// </summary>
        public virtual System.Boolean CanFocus()
        {
            TCustomForm Form = Forms.GetParentForm(this, true);
            if ((Form != null))
            {
                for (TWinControl Control = this; !object.Equals(Control, Form); Control = Control.Parent)
                    if ((!Control.FVisible || !Control.Enabled))
                        return false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Walks up Control's parent chain; a control counts as containing itself.
        /// </summary>
        public System.Boolean ContainsControl(TControl Control)
        {
            while ((Control != null) && !object.Equals(Control, this))
                Control = Control.Parent;
            return (Control != null);
        }

        /// <summary>
        /// Returns the child under Pos in client coordinates, or null. Windowed children are
        /// searched only when AllowWinControls is set, topmost first, and any hit there skips the
        /// non-windowed search. Non-windowed children are also searched from the last one back.
        /// </summary>
        public TControl ControlAtPos([In] TPoint Pos, System.Boolean AllowDisabled, System.Boolean AllowWinControls = false)
        {
            ControlAtPosState State = default(ControlAtPosState);
            State.AllowDisabled = AllowDisabled;
            State.Pos = Pos;
            State.LControl = null;
            System.Int32 I;
            if ((AllowWinControls && (FWinControls != null)))
                for (I = (FWinControls.Count - 1); I >= 0; I--)
                    if (TryControlAtPos(ref State, FWinControls[I] as TWinControl))
                        break;
            if (((FControls != null) && (State.LControl == null)))
                for (I = (FControls.Count - 1); I >= 0; I--)
                    if (TryControlAtPos(ref State, FControls[I] as TControl))
                        break;
            return State.LControl;
        }

        /// <summary>
        /// Default handling for a control with a window. WM_CONTEXTMENU is first offered to the
        /// parent. WM_CTLCOLOR messages are reflected to the child window in LParam as CN_BASE plus
        /// the message. Reflected ones are answered with this control's font and brush colors and
        /// the brush handle. Everything else goes to FDefWndProc.
        /// </summary>
        public override void DefaultHandler(ref object Message)
        {
            if ((WindowHandle != 0))
            {
                TMessage LMessage = Messages.UnwrapMessage(Message);
                if (((LMessage.Msg == WM_CONTEXTMENU) && (Parent != null)))
                {
                    LMessage.Result = Parent.Perform((System.UInt32)LMessage.Msg, LMessage.WParam, LMessage.LParam);
                    if ((LMessage.Result != 0))
                        return;
                }
                if (((LMessage.Msg >= WM_CTLCOLORMSGBOX) && (LMessage.Msg <= WM_CTLCOLORSTATIC)))
                    LMessage.Result = Unit.SendMessage((System.UInt32)LMessage.LParam, (System.UInt32)(CN_BASE + LMessage.Msg), LMessage.WParam, LMessage.LParam);
                else if (((LMessage.Msg >= (CN_BASE + WM_CTLCOLORMSGBOX)) && (LMessage.Msg <= (CN_BASE + WM_CTLCOLORSTATIC))))
                {
                    Windows.SetTextColor((System.UInt32)LMessage.WParam, (System.UInt32)Graphics.ColorToRGB(FFont.Color));
                    Windows.SetBkColor((System.UInt32)LMessage.WParam, (System.UInt32)Graphics.ColorToRGB(FBrush.Color));
                    LMessage.Result = (System.Int32)FBrush.Handle;
                }
                else
                    LMessage.Result = Unit.CallWindowProc(FDefWndProc, WindowHandle, (System.UInt32)LMessage.Msg, LMessage.WParam, LMessage.LParam);
                // Text changes are also given to the dock notification so a docked client's
                // caption updates.
                if ((LMessage.Msg == WM_SETTEXT))
                    SendDockNotification((System.UInt32)LMessage.Msg, LMessage.WParam, LMessage.LParam);
            }
            else
                base.DefaultHandler(ref Message);
        }

        /// <summary>
        /// Must be paired with EnableAlign; the callers in this class pair them in try/finally.
        /// </summary>
        public void DisableAlign()
        {
            FAlignLevel++;
        }

        [Browsable(false)]
        public System.Int32 DockClientCount
        {
            get
            {
                return GetDockClientCount();
            }
        }

        [IndexerName("DockClients")]
        [Browsable(false)]
        public TControl this[System.Int32 Index]
        {
            get
            {
                return GetDockClients(Index);
            }
        }

        /// <summary>
        /// OnDockDrop fires only when DockClient reports success (a result of 0 or more).
        /// </summary>
        public virtual void DockDrop(TDragDockObject Source, System.Int32 X, System.Int32 Y)
        {
            if (((DockClient(Source, Types.Point(X, Y)) >= 0) && (FOnDockDrop != null)))
                FOnDockDrop.Invoke(this, Source, X, Y);
        }

        [Browsable(false)]
        public System.Boolean DockSite
        {
            get
            {
                return FDockSite;
            }

            set
            {
                SetDockSite(value);
            }
        }

        [Browsable(false)]
        public IDockManager DockManager
        {
            get
            {
                return FDockManager;
            }

            set
            {
                FDockManager = value;
            }
        }

        [Browsable(false)]
        public System.Boolean DoubleBuffered
        {
            get
            {
                return FDoubleBuffered;
            }

            set
            {
                FDoubleBuffered = value;
            }
        }

        /// <summary>
        /// When the last nesting level ends and some alignment was requested meanwhile, one Realign
        /// catches up.
        /// </summary>
        public void EnableAlign()
        {
            FAlignLevel--;
            if (((FAlignLevel == 0) && ((ControlState & TControlState.csAlignmentNeeded) != 0)))
                Realign();
        }

        /// <summary>
        /// Searches only direct windowed children, comparing names case-insensitively, and returns
        /// the first match or null.
        /// </summary>
        public TControl FindChildControl([In] System.String ControlName)
        {
            TControl Result = null;
            if ((FWinControls != null))
                for (System.Int32 I = 0; (I <= (FWinControls.Count - 1)); I++)
                    if ((SysUtils.CompareText((FWinControls[I] as TWinControl).Name, ControlName) == 0))
                    {
                        Result = FWinControls[I] as TControl;
                        break;
                    }
            return Result;
        }

        /// <summary>
        /// Mirrors the child layout. Left and right aligned children are collected before
        /// DoFlipChildren moves everything, then their alignment is swapped (alLeft becomes alRight
        /// and back). Alignment stays suspended throughout, so only one realign follows. With
        /// AllLevels the flip is then repeated in each windowed child.
        /// </summary>
        public virtual void FlipChildren(System.Boolean AllLevels)
        {
            if ((ControlCount != 0))
            {
                Classes.TList AlignList = new Classes.TList();
                DisableAlign();
                System.Int32 I;
                try
                {
                    for (I = 0; (I <= (ControlCount - 1)); I++)
                    {
                        TAlign vAlign = get_Controls(I).Align;
                        if (((vAlign == TAlign.alLeft) || (vAlign == TAlign.alRight)))
                            AlignList.Add(get_Controls(I));
                    }
                    DoFlipChildren();
                }
                finally
                {
                    while ((AlignList.Count > 0))
                    {
                        TControl cControl = AlignList[(AlignList.Count - 1)] as TControl;
                        if ((cControl.Align == TAlign.alLeft))
                            cControl.Align = TAlign.alRight;
                        else
                            cControl.Align = TAlign.alLeft;
                        AlignList.Delete(AlignList.Count - 1);
                    }
                    AlignList.Free();
                    EnableAlign();
                }
                if ((AllLevels))
                    for (I = 0; (I <= (ControlCount - 1)); I++)
                        if ((get_Controls(I) is TWinControl))
                            (get_Controls(I) as TWinControl).FlipChildren(true);
            }
        }

        public virtual System.Boolean Focused()
        {
            // True only when a window exists and Windows reports it as the focus window.
            return ((WindowHandle != 0) && (Windows.GetFocus() == WindowHandle));
        }

        /// <summary>
        /// For streaming, only children owned by Root are reported.
        /// </summary>
        protected internal override void GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root)
        {
            for (System.Int32 I = 0; (I <= (ControlCount - 1)); I++)
            {
                TControl Control = get_Controls(I);
                if ((object.Equals(TComponentHelper.get_Owner(Control), Root)))
                    Proc.Invoke(Control);
            }
        }

        /// <summary>
        /// Appends windowed children in tab order, each one followed at once by its own tab list,
        /// which gives a depth-first flattening. Example: children A(a1, a2) and B give A, a1, a2,
        /// B.
        /// </summary>
        public virtual void GetTabOrderList(Classes.TList List)
        {
            if ((FTabList != null))
                for (System.Int32 I = 0; (I <= (FTabList.Count - 1)); I++)
                {
                    TWinControl Control = FTabList[I] as TWinControl;
                    List.Add(Control);
                    Control.GetTabOrderList(List);
                }
        }

        public System.Boolean HandleAllocated()
        {
            return (WindowHandle != 0);
        }

        /// <summary>
        /// Ancestors get their windows first, so this window has a parent to be created under.
        /// </summary>
        public void HandleNeeded()
        {
            if ((WindowHandle == 0))
            {
                if ((Parent != null))
                    Parent.HandleNeeded();
                CreateHandle();
            }
        }

        /// <summary>
        /// Adds a child. The child first validates this container and ancestors are told. Unless
        /// the child is being read, it receives the parent-change notifications, a windowed child
        /// may be shown, a non-windowed one is repainted, and the child is aligned. The
        /// ControlChange hook runs last.
        /// </summary>
        public void InsertControl(TControl AControl)
        {
            AControl.ValidateContainer(this);
            ControlListChange(true, AControl);
            Insert(AControl);
            if (((TComponentHelper.get_ComponentState(AControl) & TComponentState.csReading) == 0))
            {
                AControl.Perform(CM_PARENTCOLORCHANGED, 0, 0);
                AControl.Perform(45320, 0, 0);
                AControl.Perform(CM_PARENTSHOWHINTCHANGED, 0, 0);
                AControl.Perform(CM_PARENTBIDIMODECHANGED, 0, 0);
                if ((AControl is TWinControl))
                {
                    AControl.Perform(CM_PARENTCTL3DCHANGED, 0, 0);
                    UpdateControlState();
                }
                else if ((HandleAllocated()))
                    AControl.Invalidate();
                AlignControl(AControl);
            }
            ControlChange(true, AControl);
        }

        /// <summary>
        /// Invalidation goes through CM_INVALIDATE with WParam 0, so CMInvalidate also handles the
        /// parent chain and parent-background children.
        /// </summary>
        public override void Invalidate()
        {
            Perform(CM_INVALIDATE, 0, 0);
        }

        /// <summary>
        /// Draws the control and its visible windowed children into DC at (X, Y) without using the
        /// screen; csPaintCopy is set while this runs. The origin is moved and the clip limited to
        /// the control. A client edge or plain border like the window's own is drawn, then the
        /// origin moves inside it. Erase and paint then run through messages with the DC.
        /// </summary>
        public void PaintTo([HDC] System.UInt32 DC, System.Int32 X, System.Int32 Y)
        {
            TRect R = default(TRect);
            FControlState |= TControlState.csPaintCopy;
            System.Int32 SaveIndex = Windows.SaveDC(DC);
            Unit.MoveWindowOrg(DC, X, Y);
            Windows.IntersectClipRect(DC, 0, 0, Width, Height);
            System.Int32 EdgeFlags = 0;
            System.Int32 BorderFlags = 0;
            if (((Windows.GetWindowLong(Handle, GWL_EXSTYLE) & WS_EX_CLIENTEDGE) != 0))
            {
                BorderFlags = EDGE_SUNKEN;
                EdgeFlags = (BF_RECT | BF_ADJUST);
            }
            else if (((Windows.GetWindowLong(Handle, Unit.GWL_STYLE) & WS_BORDER) != 0))
            {
                BorderFlags = BDR_OUTER;
                EdgeFlags = (BF_RECT | BF_ADJUST | BF_MONO);
            }
            if ((EdgeFlags != 0))
            {
                Windows.SetRect(out R, 0, 0, Width, Height);
                // BF_ADJUST shrinks R to the interior of the drawn edge, so the second origin move
                // puts the client drawing inside the border.
                Windows.DrawEdge(DC, ref R, (System.UInt32)BorderFlags, (System.UInt32)EdgeFlags);
                Unit.MoveWindowOrg(DC, R.Left, R.Top);
                Windows.IntersectClipRect(DC, 0, 0, R.Right - R.Left, R.Bottom - R.Top);
            }
            Perform(WM_ERASEBKGND, (System.Int32)DC, 0);
            Perform(WM_PAINT, (System.Int32)DC, 0);
            // Each visible windowed child is drawn at its own offset through a nested SaveDC and
            // RestoreDC.
            if ((FWinControls != null))
                for (System.Int32 I = 0; (I <= (FWinControls.Count - 1)); I++)
                {
                    TWinControl Control = FWinControls[I] as TWinControl;
                    if ((Control.Visible))
                        Control.PaintTo(DC, Control.Left, Control.Top);
                }
            Windows.RestoreDC(DC, SaveIndex);
            FControlState &= ~TControlState.csPaintCopy;
        }

        public void PaintTo(TCanvas Canvas, System.Int32 X, System.Int32 Y)
        {
            // The canvas is locked so its DC stays valid while painting.
            Canvas.Lock();
            try
            {
                PaintTo(Canvas.Handle, X, Y);
            }
            finally
            {
                Canvas.Unlock();
            }
        }

        /// <summary>
        /// Hook for handling a message before it is dispatched; the default does nothing and
        /// returns false.
        /// </summary>
        public virtual System.Boolean PreProcessMessage(ref tagMSG Msg)
        {
            return false;
        }

        /// <summary>
        /// Removes a child. A windowed child loses focus and its window; a non-windowed one has its
        /// area invalidated. Then it leaves the lists, ancestors are told, and the remaining
        /// children are realigned.
        /// </summary>
        public void RemoveControl(TControl AControl)
        {
            ControlChange(false, AControl);
            if ((AControl is TWinControl))
            {
                TWinControl vWinControl = AControl as TWinControl;
                vWinControl.RemoveFocus(true);
                vWinControl.DestroyHandle();
            }
            else if ((HandleAllocated()))
                AControl.InvalidateControl(AControl.Visible, false);
            Remove(AControl);
            ControlListChange(false, AControl);
            Realign();
        }

        public void Realign()
        {
            // Realignment not driven by a specific child.
            AlignControl(null);
        }

        public override void Repaint()
        {
            // Invalidates, then processes the pending paint at once.
            Invalidate();
            Update();
        }

        /// <summary>
        /// Rescales the control and its children by M/D while keeping its top-left corner. A
        /// visible window is hidden during the change so no intermediate layout is drawn. The
        /// original Left and Top are reapplied with the scaled Width and Height, since ChangeScale
        /// may also move the control.
        /// </summary>
        public void ScaleBy(System.Int32 M, System.Int32 D)
        {
            System.Boolean IsVisible = (HandleAllocated() && ((System.Int32)Windows.IsWindowVisible(Handle) != 0));
            if ((IsVisible))
                Windows.SetWindowPos(Handle, 0, 0, 0, 0, 0, (SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_NOACTIVATE | SWP_HIDEWINDOW));
            TRect R = BoundsRect;
            ChangeScale(M, D);
            SetBounds(R.Left, R.Top, Width, Height);
            if ((IsVisible))
                Windows.SetWindowPos(Handle, 0, 0, 0, 0, 0, (SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_NOACTIVATE | SWP_SHOWWINDOW));
        }

        /// <summary>
        /// Shifts the contents by DeltaX, DeltaY. A visible window is scrolled with ScrollWindow,
        /// which also moves its child windows. Children without windows have only their stored
        /// position shifted. Windowed children of a hidden window are moved with SetWindowPos. A
        /// realign follows.
        /// </summary>
        public void ScrollBy(System.Int32 DeltaX, System.Int32 DeltaY)
        {
            System.Boolean IsVisible = ((WindowHandle != 0) && ((System.Int32)Windows.IsWindowVisible(WindowHandle) != 0));
            if ((IsVisible))
                Windows.ScrollWindow(WindowHandle, DeltaX, DeltaY, System.IntPtr.Zero, System.IntPtr.Zero);
            for (System.Int32 I = 0; (I <= (ControlCount - 1)); I++)
            {
                TControl Control = get_Controls(I);
                if ((!(Control is TWinControl) || ((Control as TWinControl).WindowHandle == 0)))
                {
                    Control.FLeft += DeltaX;
                    Control.FTop += DeltaY;
                }
                else if ((!IsVisible))
                {
                    TWinControl vWinControl = Control as TWinControl;
                    Windows.SetWindowPos(vWinControl.WindowHandle, 0, vWinControl.FLeft + DeltaX, vWinControl.FTop + DeltaY, vWinControl.FWidth, vWinControl.FHeight, (SWP_NOZORDER | SWP_NOACTIVATE));
                }
            }
            Realign();
        }

        /// <summary>
        /// A change to a live, not minimized window goes through SetWindowPos, and the resulting
        /// position messages update the fields. Otherwise the fields are set directly, and for a
        /// minimized window the restored rectangle is updated so restoring uses the new bounds.
        /// </summary>
        public override void SetBounds(System.Int32 ALeft, System.Int32 ATop, System.Int32 AWidth, System.Int32 AHeight)
        {
            tagWINDOWPLACEMENT WindowPlacement = default(tagWINDOWPLACEMENT);
            if (((ALeft != FLeft) || (ATop != FTop) || (AWidth != FWidth) || (AHeight != FHeight)))
            {
                if ((HandleAllocated() && ((System.Int32)Windows.IsIconic(WindowHandle) == 0)))
                    Windows.SetWindowPos(WindowHandle, 0, ALeft, ATop, AWidth, AHeight, (SWP_NOZORDER | SWP_NOACTIVATE));
                else
                {
                    FLeft = ALeft;
                    FTop = ATop;
                    FWidth = AWidth;
                    FHeight = AHeight;
                    if ((HandleAllocated()))
                    {
                        WindowPlacement.length = (System.UInt32)Marshal.SizeOf(typeof(tagWINDOWPLACEMENT));
                        Windows.GetWindowPlacement(WindowHandle, out WindowPlacement);
                        WindowPlacement.rcNormalPosition = BoundsRect;
                        Windows.SetWindowPlacement(WindowHandle, ref WindowPlacement);
                    }
                }
                UpdateAnchorRules();
                RequestAlign();
            }
        }

        public virtual void SetFocus()
        {
            // The local named Parent is the top parent form, not the Parent property. The form
            // moves focus; without a form, a window with a foreign parent is focused directly, and
            // otherwise ValidParentForm is called.
            TCustomForm Parent = Forms.GetParentForm(this, true);
            if ((Parent != null))
                Parent.FocusControl(this);
            else if ((ParentWindow != 0))
                Windows.SetFocus(Handle);
            else
                Forms.ValidParentForm(this, true);
        }

        public override void Update()
        {
            if ((HandleAllocated()))
                Windows.UpdateWindow(WindowHandle);
        }

        /// <summary>
        /// Shows or hides the window only when every ancestor is showing and the top of the chain
        /// is a form or has a foreign parent window. A tree rooted anywhere else never gets windows
        /// from here, and nothing happens while the control is being destroyed.
        /// </summary>
        public void UpdateControlState()
        {
            TWinControl Control = this;
            while ((Control.Parent != null))
            {
                Control = Control.Parent;
                if ((!Control.Showing))
                    return;
            }
            if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0))
                if (((Control is TCustomForm) || (Control.FParentWindow != 0)))
                    UpdateShowing();
        }

        [Browsable(false)]
        public System.Boolean AlignDisabled
        {
            get
            {
                return GetAlignDisabled();
            }
        }

        [Browsable(false)]
        public System.Int32 VisibleDockClientCount
        {
            get
            {
                return GetVisibleDockClientCount();
            }
        }

        [Browsable(false)]
        public TBrush Brush
        {
            get
            {
                return FBrush;
            }
        }

        [SpecialName]
        public TControl get_Controls(System.Int32 Index)
        {
            return GetControl(Index);
        }

        [Browsable(false)]
        public System.Int32 ControlCount
        {
            get
            {
                return GetControlCount();
            }
        }

        [Browsable(false)]
        public System.UInt32 Handle
        {
            [return: HWND]
            get
            {
                return GetHandle();
            }
        }

        [Browsable(false)]
        public System.UInt32 ParentWindow
        {
            [return: HWND]
            get
            {
                return FParentWindow;
            }

            [param: HWND]
            set
            {
                SetParentWindow(value);
            }
        }

        [Browsable(false)]
        public System.Boolean Showing
        {
            get
            {
                return FShowing;
            }
        }

        [Browsable(false)]
        public TTabOrder TabOrder
        {
            get
            {
                return GetTabOrder();
            }

            set
            {
                SetTabOrder(value);
            }
        }

        [Browsable(false)]
        public System.Boolean TabStop
        {
            get
            {
                return FTabStop;
            }

            set
            {
                SetTabStop(value);
            }
        }

        [Browsable(false)]
        public System.Boolean UseDockManager
        {
            get
            {
                return FUseDockManager;
            }

            set
            {
                SetUseDockManager(value);
            }
        }

        /// <summary>
        /// Runs Unit's static constructor first, so the unit-level state used here (delegates,
        /// tables, the handle-to-control table) exists before any TWinControl code runs.
        /// </summary>
        static TWinControl()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// Ordering test for DoAlign: true means C1 goes before C2. alTop orders by top edge,
        /// alLeft by left edge. alBottom and alRight put the control with the lower bottom or
        /// further right edge first, so it is laid out nearest that side. alCustom asks
        /// CustomAlignInsertBefore, and every other align returns false.
        /// </summary>
        private static System.Boolean InsertBefore(TWinControl Self, TControl C1, TControl C2, TAlign AAlign)
        {
            System.Boolean Result = false;
            switch (AAlign)
            {
                case TAlign.alTop:
                    Result = C1.Top < C2.Top;
                    break;
                case TAlign.alBottom:
                    Result = (C1.Top + C1.Height) >= (C2.Top + C2.Height);
                    break;
                case TAlign.alLeft:
                    Result = C1.Left < C2.Left;
                    break;
                case TAlign.alRight:
                    Result = (C1.Left + C1.Width) >= (C2.Left + C2.Width);
                    break;
                case TAlign.alCustom:
                    Result = Self.CustomAlignInsertBefore(C1, C2);
                    break;
            }
            return Result;
        }

        /// <summary>
        /// Positions one child. It first applies anchor rules when the child is alNone or its
        /// anchors differ from the set AnchorAlign gives for its align. It then cuts the child's
        /// slice from Rect, sets its bounds, and gives back any space the child refused.
        /// </summary>
        private static void DoPosition(TWinControl Self, ref TRect Rect, TControl Control, TAlign AAlign, TAlignInfo AlignInfo)
        {
            System.Int32 NewLeft, NewTop, NewWidth, NewHeight;
            if (((AAlign == TAlign.alNone) || (Control.Anchors != Unit.AnchorAlign[(System.Int32)AAlign])))
            {
                // Anchoring needs a recorded original parent size; with either dimension 0 the
                // child is left where it is.
                if (((Control.FOriginalParentSize.X != 0) && (Control.FOriginalParentSize.Y != 0)))
                {
                    NewLeft = Control.Left;
                    NewTop = Control.Top;
                    NewWidth = Control.Width;
                    NewHeight = Control.Height;
                    TPoint ParentSize;
                    if ((Control.Parent.HandleAllocated()))
                        ParentSize = Control.Parent.ClientRect.BottomRight;
                    else
                        ParentSize = Types.Point(Control.Parent.Width, Control.Parent.Height);
                    // Anchored left and right, the width follows the parent; anchored right only,
                    // the left edge does. Example: original parent width 400, anchor rule 350,
                    // parent now 500 gives 500 - (400 - 350) = 450. With neither anchor, the rule
                    // is scaled in proportion and half the width is subtracted, for example
                    // MulDiv(200, 500, 400) - Width / 2.
                    if (((Control.Anchors & TAnchors.akRight) != 0))
                        if (((Control.Anchors & TAnchors.akLeft) != 0))
                            NewWidth = ParentSize.X - (Control.FOriginalParentSize.X - Control.FAnchorRules.X);
                        else
                            NewLeft = ParentSize.X - (Control.FOriginalParentSize.X - Control.FAnchorRules.X);
                    else if (((Control.Anchors & TAnchors.akLeft) == 0))
                        NewLeft = Windows.MulDiv(Control.FAnchorRules.X, ParentSize.X, Control.FOriginalParentSize.X) - NewWidth / 2;
                    if (((Control.Anchors & TAnchors.akBottom) != 0))
                        if (((Control.Anchors & TAnchors.akTop) != 0))
                            NewHeight = ParentSize.Y - (Control.FOriginalParentSize.Y - Control.FAnchorRules.Y);
                        else
                            NewTop = ParentSize.Y - (Control.FOriginalParentSize.Y - Control.FAnchorRules.Y);
                    else if (((Control.Anchors & TAnchors.akTop) == 0))
                        NewTop = Windows.MulDiv(Control.FAnchorRules.Y, ParentSize.Y, Control.FOriginalParentSize.Y) - NewHeight / 2;
                    // FAnchorMove is set only around this SetBounds call and is cleared even if
                    // SetBounds throws.
                    Control.FAnchorMove = true;
                    try
                    {
                        Control.SetBounds(NewLeft, NewTop, NewWidth, NewHeight);
                    }
                    finally
                    {
                        Control.FAnchorMove = false;
                    }
                }
                if ((AAlign == TAlign.alNone))
                    return;
            }

            // By default the child takes the whole remaining Rect. Left and right aligned children
            // keep their own width, top and bottom ones their own height, and custom ones both. A
            // negative remaining size also falls back to the child's own.
            NewWidth = Rect.Right - Rect.Left;
            if (((NewWidth < 0) || (AAlign == TAlign.alLeft) || (AAlign == TAlign.alRight) || (AAlign == TAlign.alCustom)))
                NewWidth = Control.Width;
            NewHeight = Rect.Bottom - Rect.Top;
            if (((NewHeight < 0) || (AAlign == TAlign.alTop) || (AAlign == TAlign.alBottom) || (AAlign == TAlign.alCustom)))
                NewHeight = Control.Height;
            NewLeft = Rect.Left;
            NewTop = Rect.Top;
            // Each side alignment consumes its slice. alTop moves Rect.Top down by the height, and
            // alBottom moves Rect.Bottom up and places the child there; left and right work the
            // same horizontally. alClient takes everything without changing Rect.
            switch (AAlign)
            {
                case TAlign.alTop:
                    Rect.Top = Rect.Top + NewHeight;
                    break;
                case TAlign.alBottom:
                    Rect.Bottom = Rect.Bottom - NewHeight;
                    NewTop = Rect.Bottom;
                    break;
                case TAlign.alLeft:
                    Rect.Left = Rect.Left + NewWidth;
                    break;
                case TAlign.alRight:
                    Rect.Right = Rect.Right - NewWidth;
                    NewLeft = Rect.Right;
                    break;
                case TAlign.alCustom:
                    NewLeft = Control.Left;
                    NewTop = Control.Top;
                    Self.CustomAlignPosition(Control, ref NewLeft, ref NewTop, ref NewWidth, ref NewHeight, ref Rect, AlignInfo);
                    break;
            }
            Control.FAnchorMove = true;
            try
            {
                Control.SetBounds(NewLeft, NewTop, NewWidth, NewHeight);
            }
            finally
            {
                Control.FAnchorMove = false;
            }
            // If the child's constraints gave it a different size, Rect is corrected by the
            // difference. Example: alTop asked for 30 but the child stayed 40, so Rect.Top moves
            // down 10 more.
            if (((Control.Width != NewWidth) || (Control.Height != NewHeight)))
                switch (AAlign)
                {
                    case TAlign.alTop:
                        Rect.Top = Rect.Top - (NewHeight - Control.Height);
                        break;
                    case TAlign.alBottom:
                        Rect.Bottom = Rect.Bottom + (NewHeight - Control.Height);
                        break;
                    case TAlign.alLeft:
                        Rect.Left = Rect.Left - (NewWidth - Control.Width);
                        break;
                    case TAlign.alRight:
                        Rect.Right = Rect.Right + (NewWidth - Control.Width);
                        break;
                    case TAlign.alClient:
                        Rect.Right = Rect.Right + (NewWidth - Control.Width);
                        Rect.Bottom = Rect.Bottom + (NewHeight - Control.Height);
                        break;
                }
        }

        /// <summary>
        /// One alignment pass: collects the children with alignment AAlign and orders them with
        /// InsertBefore, then positions each in turn. The child that triggered alignment goes
        /// first, so it keeps its place and the others are arranged around it.
        /// </summary>
        private static void DoAlign(ref TRect Rect, TWinControl Self, ref AlignState State, TAlign AAlign)
        {
            State.AlignList.Clear();
            // The triggering control counts only if it is visible (or shown at design time),
            // unless this is the alNone pass, which counts hidden controls too.
            if ((State.AControl != null))
                if (((AAlign == TAlign.alNone) || State.AControl.Visible || (((TComponentHelper.get_ComponentState(State.AControl) & TComponentState.csDesigning) != 0) && ((State.AControl.ControlStyle & TControlStyle.csNoDesignVisible) == 0))))
                    if ((State.AControl.Align == AAlign))
                        State.AlignList.Add(State.AControl);
            System.Int32 I;
            for (I = 0; (I <= (Self.ControlCount - 1)); I++)
            {
                TControl Control = Self.get_Controls(I);
                // Counted children are visible, or carry both csAcceptsControls and
                // csNoDesignVisible, or are design-visible; forms are skipped at design time. The
                // triggering control is skipped because it is already first.
                if ((Control.Align == AAlign))
                    if (((AAlign == TAlign.alNone) || Control.Visible || ((Control.ControlStyle & (TControlStyle.csAcceptsControls | TControlStyle.csNoDesignVisible)) == (TControlStyle.csAcceptsControls | TControlStyle.csNoDesignVisible)) || (((TComponentHelper.get_ComponentState(Control) & TComponentState.csDesigning) != 0) && ((Control.ControlStyle & TControlStyle.csNoDesignVisible) == 0))))
                        if ((!(Control is TCustomForm) || ((TComponentHelper.get_ComponentState(Control) & TComponentState.csDesigning) == 0)))
                            if ((!object.Equals(Control, State.AControl)))
                            {
                                System.Int32 J = 0;
                                // Insertion sort: the child goes before the first listed control
                                // that InsertBefore says it precedes, or at the end.
                                while (((J < State.AlignList.Count) && !InsertBefore(Self, Control, State.AlignList[J] as TControl, AAlign)))
                                    J++;
                                State.AlignList.Insert(J, Control);
                            }
            }
            // Each child's TAlignInfo holds the whole ordered list, its own index and the
            // alignment, so OnAlignPosition can look at its neighbours.
            TAlignInfo AlignInfo = default(TAlignInfo);
            for (I = 0; (I <= (State.AlignList.Count - 1)); I++)
            {
                AlignInfo.AlignList = State.AlignList;
                AlignInfo.ControlIndex = I;
                AlignInfo.Align = AAlign;
                DoPosition(Self, ref Rect, State.AlignList[I] as TControl, AAlign, AlignInfo);
            }
        }

        /// <summary>
        /// True as soon as any child is aligned, or anchored other than left and top; only then is
        /// an alignment pass needed.
        /// </summary>
        private static System.Boolean AlignWork(TWinControl Self)
        {
            for (System.Int32 I = (Self.ControlCount - 1); I >= 0; I--)
                if (((Self.get_Controls(I).Align != TAlign.alNone) || (Self.get_Controls(I).Anchors != (TAnchors.akLeft | TAnchors.akTop))))
                    return true;
            return false;
        }

        private static System.Boolean PointsEqual(TPoint P1, TPoint P2)
        {
            return ((P1.X == P2.X) && (P1.Y == P2.Y));
        }

        /// <summary>
        /// DesignSize is written when there is no ancestor or the ancestor's value differs, and
        /// only if some alNone child uses anchors other than left and top.
        /// </summary>
        private static System.Boolean DoWriteDesignSize(TWinControl Self, ref DesignSizeState State)
        {
            System.Int32 I;
            if (((State.Filer.Ancestor == null) || !PointsEqual(Self.FDesignSize, (State.Filer.Ancestor as TWinControl).FDesignSize)))
            {
                if ((Self.FControls != null))
                    for (I = 0; (I <= (Self.FControls.Count - 1)); I++)
                    {
                        TControl Control = Self.FControls[I] as TControl;
                        if (((Control.Align == TAlign.alNone) && (Control.Anchors != (TAnchors.akLeft | TAnchors.akTop))))
                            return true;
                    }
                if ((Self.FWinControls != null))
                    for (I = 0; (I <= (Self.FWinControls.Count - 1)); I++)
                    {
                        TControl Control = Self.FWinControls[I] as TControl;
                        if (((Control.Align == TAlign.alNone) && (Control.Anchors != (TAnchors.akLeft | TAnchors.akTop))))
                            return true;
                    }
            }
            return false;
        }

        /// <summary>
        /// Hit test for one child. P is the point in the child's coordinates, tested against its
        /// client rectangle. A design-time control counts on position alone, unless it is hidden
        /// with csNoDesignVisible. Otherwise the child must be visible, enabled (or AllowDisabled
        /// set), and answer CM_HITTEST with a nonzero value.
        /// </summary>
        private static System.Boolean TryControlAtPos(ref ControlAtPosState State, TControl AControl)
        {
            State.P = Types.Point(State.Pos.X - AControl.Left, State.Pos.Y - AControl.Top);
            System.Boolean Result = !((!Types.PtInRect(AControl.ClientRect, State.P))
                || ((((TComponentHelper.get_ComponentState(AControl) & TComponentState.csDesigning) == 0) || (!AControl.Visible && ((AControl.ControlStyle & TControlStyle.csNoDesignVisible) != 0)))
                    && (!AControl.Visible || (!AControl.Enabled && !State.AllowDisabled) || (AControl.Perform(CM_HITTEST, 0, WinUtils.PointToLParam(State.P)) == 0))));
            if ((Result))
                State.LControl = AControl;
            return Result;
        }

        /// <summary>
        /// Offers a system command depth first to visible, enabled children of a showing container.
        /// Children with csMenuEvents get WM_SYSCOMMAND, windowed ones pass it to their own
        /// children, and the first nonzero answer wins.
        /// </summary>
        private static System.Boolean DispatchSysCommand(ref TWMSysCommand Message, TWinControl Container)
        {
            if ((Container.Showing))
                for (System.Int32 I = 0; (I <= (Container.ControlCount - 1)); I++)
                {
                    TControl Control = Container.get_Controls(I);
                    if ((Control.Visible && Control.Enabled))
                        if (((((Control.ControlStyle & TControlStyle.csMenuEvents) != 0) && (Control.Perform(WM_SYSCOMMAND, Message.OriginalMessage.WParam, Message.OriginalMessage.LParam) != 0)) || ((Control is TWinControl) && DispatchSysCommand(ref Message, Control as TWinControl))))
                            return true;
                }
            return false;
        }

        /// <summary>
        /// Loads a child's Constraints, where 0 means no limit, then lets the child adjust them
        /// through ConstrainedResize. For a windowed child that runs CalcConstraints, so limits are
        /// gathered recursively from the whole subtree.
        /// </summary>
        private static void DoControlConstraints(TControl Control, ref System.Int32 MinWidth, ref System.Int32 MinHeight, ref System.Int32 MaxWidth, ref System.Int32 MaxHeight)
        {
            if (((System.UInt32)Control.Constraints.MinWidth > 0))
                MinWidth = (System.Int32)(System.UInt32)Control.Constraints.MinWidth;
            else
                MinWidth = 0;
            if (((System.UInt32)Control.Constraints.MinHeight > 0))
                MinHeight = (System.Int32)(System.UInt32)Control.Constraints.MinHeight;
            else
                MinHeight = 0;
            if (((System.UInt32)Control.Constraints.MaxWidth > 0))
                MaxWidth = (System.Int32)(System.UInt32)Control.Constraints.MaxWidth;
            else
                MaxWidth = 0;
            if (((System.UInt32)Control.Constraints.MaxHeight > 0))
                MaxHeight = (System.Int32)(System.UInt32)Control.Constraints.MaxHeight;
            else
                MaxHeight = 0;
            Control.ConstrainedResize(ref MinWidth, ref MinHeight, ref MaxWidth, ref MaxHeight);
        }

        /// <summary>
        /// Class-reference object for TWinControl. It records the instance type and the parent
        /// metaclass, and it can construct instances; CreateParented uses that to build controls.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaClass : TControl.TControlClass
        {
            /// <summary>
            /// Single shared instance, created by the static constructor.
            /// </summary>
            public static TWinControl.MetaClass Instance;

            public MetaClass()
            {
                FInstanceTypeHandle = typeof(TWinControl).TypeHandle;
                FClassParent = TControl.TControlClass.Instance;
            }

            /// <summary>
            /// Creating Instance and then running TWinControl's static constructor ensures Unit is
            /// initialized before any instance is made.
            /// </summary>
            static MetaClass()
            {
                Instance = new TWinControl.MetaClass();
                RuntimeHelpers.RunClassConstructor(typeof(TWinControl).TypeHandle);
            }

            /// <summary>
            /// Constructs a TWinControl with the given owner. CreateParented calls this with a null
            /// owner while FPendingParentWindow is set.
            /// </summary>
            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
            {
                return new TWinControl(AOwner);
            }
        }
    }
}
