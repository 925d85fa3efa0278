/*
 * Implements the base visual control: it keeps its own bounds, font, color, visibility and text in
 * fields, and it draws and invalidates through its windowed parent's handle. Setters store a value
 * and call Perform, which hands a TMessage to the delegate in FWindowProc (WndProc by default).
 * Message-method handlers such as CMColorChanged or WMMouseMove then react, usually by
 * invalidating the parent's area or forwarding to the parent. Resizing goes through SetBounds,
 * which runs CheckNewSize (OnCanResize, auto-size and Constraints) before storing the bounds,
 * re-deriving the anchor rules, realigning and raising OnResize. The class also handles docking
 * and dragging, mouse-wheel accumulation, syncing with a linked action and streaming decisions.
 * Component and persistence plumbing is passed to TComponentHelper, and the IComponentVirtuals and
 * IPersistentVirtuals interfaces route it back into this class's virtual members.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.ActnList;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.WinUtils;

namespace Elrevia.Vcl.Controls
{
	[ToolboxItem(false), RootDesignerSerializer("", "", false)]
	public partial class TControl : System.ComponentModel.Component, IControl, IDisposable,
		Elrevia.Vcl.Classes.IComponentVirtuals, Elrevia.Vcl.Classes.IPersistentVirtuals
	{
        #region Converted Fields
        
        /// <summary>
        /// Windowed control that contains this one. SetParent keeps it in step with the parent's
        /// control lists, and many handlers here do nothing while it is null.
        /// </summary>
        internal TWinControl FParent;
        /// <summary>
        /// Delegate that Perform invokes for each message it sends. The constructor points it at
        /// WndProc and RestoreWndProc puts that back, so replacing it intercepts the control's
        /// message traffic.
        /// </summary>
        internal TWndMethod FWindowProc; 
        /// <summary>
        /// Bounds in the parent's client coordinates. SetBounds and UpdateBoundsRect write these
        /// fields directly, while the Left, Top, Width and Height setters go through SetBounds.
        /// </summary>
        internal int FLeft; 
        internal int FTop; 
        internal int FWidth; 
        internal int FHeight; 
        /// <summary>
        /// Style bits that switch behaviour in this class: capture, click events, standard events,
        /// opacity, design visibility, caption-follows-name, fixed width or height, and design
        /// interaction are all tested here.
        /// </summary>
        internal TControlStyle FControlStyle; 
        /// <summary>
        /// Runtime state bits. ReadState sets csReadingState around the base read,
        /// WMWindowPosChanged tests csDocking, and BeginDrag tests csLButtonDown.
        /// </summary>
        internal TControlState FControlState; 
        internal bool FDesktopFont; 
        internal bool FVisible; 
        internal bool FEnabled; 
        /// <summary>
        /// While a Parent... flag is true, the matching CM_PARENT...CHANGED handler copies the
        /// parent's value. Setting Color, ShowHint or BiDiMode directly clears the matching flag.
        /// </summary>
        internal bool FParentFont; 
        internal bool FParentColor; 
        internal TAlign FAlign; 
        internal bool FAutoSize; 
        internal TDragMode FDragMode; 
        /// <summary>
        /// Streamed through the "IsControl" pseudo-property that DefineProperties registers.
        /// </summary>
        internal bool FIsControl; 
        internal Classes.TBiDiMode FBiDiMode; 
        internal bool FParentBiDiMode; 
        /// <summary>
        /// Starts as left plus top. SetAlign replaces it with the default anchors for the new
        /// alignment.
        /// </summary>
        internal TAnchors FAnchors; 
        /// <summary>
        /// While true, UpdateAnchorRules returns without recomputing FAnchorRules or
        /// FOriginalParentSize.
        /// </summary>
        internal bool FAnchorMove; 
        /// <summary>
        /// Backing text for Caption, Text and WindowText. It may be null, which GetTextLen and
        /// DefaultHandler treat as length zero.
        /// </summary>
        internal string FText; 
        /// <summary>
        /// Owned font, created in the constructor with FontChanged hooked to its OnChange. SetFont
        /// copies into it with Assign instead of replacing the reference, and Dispose frees it.
        /// </summary>
        internal TFont FFont; 
        internal TControlActionLink FActionLink; 
        internal TColor FColor; 
        /// <summary>
        /// Owned size limits, created with this control as owner. Their OnChange calls
        /// DoConstraintsChange, which re-applies the bounds through AdjustSize.
        /// </summary>
        internal TSizeConstraints FConstraints; 
        internal TCursor FCursor; 
        internal TCursor FDragCursor; 
        internal TPopupMenu FPopupMenu; 
        internal string FHint; 
        internal int FFontHeight; 
        /// <summary>
        /// Per-axis anchor data from UpdateAnchorRules. It holds the size when both opposite edges
        /// are anchored, the near-edge position when only the far edge is anchored, and otherwise
        /// the center coordinate.
        /// </summary>
        internal TPoint FAnchorRules; 
        /// <summary>
        /// Parent size captured together with the anchor rules. Zero on both axes marks plain
        /// left/top anchoring, and ChangeScale scales it along with the bounds.
        /// </summary>
        internal TPoint FOriginalParentSize; 
        /// <summary>
        /// Records which of left, top, width and height were set explicitly. Each setter ORs in its
        /// bit; ChangeScale uses the set while loading and then clears it.
        /// </summary>
        internal TScalingFlags FScalingFlags; 
        internal bool FShowHint; 
        internal bool FParentShowHint; 
        internal TDragKind FDragKind; 
        internal TDockOrientation FDockOrientation; 
        internal TWinControl FHostDockSite; 
        /// <summary>
        /// Leftover wheel delta smaller than one 120-unit notch, carried between messages by
        /// DoMouseWheel. It keeps the sign of the remainder.
        /// </summary>
        internal int FWheelAccumulator; 
        /// <summary>
        /// Remembered docking sizes, where zero or less means nothing was recorded. The getters
        /// then fall back: LRDockWidth to UndockWidth to Width, and TBDockHeight to UndockHeight to
        /// Height.
        /// </summary>
        internal int FUndockWidth; 
        internal int FUndockHeight; 
        internal int FLRDockWidth; 
        internal int FTBDockHeight; 
        /// <summary>
        /// Metaclass CreateFloatingDockSite uses to build the window that hosts this control while
        /// it floats. The constructor sets it to TCustomDockForm's metaclass.
        /// </summary>
        internal TWinControl.MetaClass FFloatingDockSiteClass; 
        /// <summary>
        /// Event handler fields. Each has get_/set_ accessors and an event whose add replaces the
        /// stored handler outright and whose remove clears it only when the same delegate is
        /// passed.
        /// </summary>
        internal TCanResizeEvent FOnCanResize; 
        internal TConstrainedResizeEvent FOnConstrainedResize; 
        internal TMouseEvent FOnMouseDown; 
        internal TMouseMoveEvent FOnMouseMove; 
        internal TMouseEvent FOnMouseUp; 
        internal TDragDropEvent FOnDragDrop; 
        internal TDragOverEvent FOnDragOver; 
        internal TNotifyEvent FOnResize; 
        internal TStartDockEvent FOnStartDock; 
        internal TEndDragEvent FOnEndDock; 
        internal TStartDragEvent FOnStartDrag; 
        internal TEndDragEvent FOnEndDrag; 
        internal TNotifyEvent FOnClick; 
        internal TNotifyEvent FOnDblClick; 
        internal TContextPopupEvent FOnContextPopup; 
        internal TMouseWheelEvent FOnMouseWheel; 
        internal TMouseWheelUpDownEvent FOnMouseWheelDown; 
        internal TMouseWheelUpDownEvent FOnMouseWheelUp; 
        /// <summary>
        /// Help settings. Outside loading, SetHelpContext and SetHelpKeyword switch FHelpType to
        /// whichever was set last.
        /// </summary>
        internal THelpType FHelpType; 
        internal string FHelpKeyword; 
        internal THelpContext FHelpContext;
        /// <summary>
        /// Set at the end of Dispose, so a second Dispose call does nothing.
        /// </summary>
        protected internal bool Disposed_;

        #endregion

        #region Nested Types

        /// <summary>
        /// Metaclass for TControl, used to create controls through a class reference. Instance is a
        /// shared object, and the stored type handle names TControl as the instance type.
        /// </summary>
        [CLSCompliant(false), ComVisible(false)]
        public class TControlClass : TMetaClass
        {
            public static readonly TControlClass Instance = new TControlClass();
			
            public TControlClass()
			{
				FInstanceTypeHandle = typeof(TControl).TypeHandle;
			}
			
            /// <summary>
            /// Running TControl's class constructor here makes its static setup happen before any
            /// instance is built through this metaclass.
            /// </summary>
            static TControlClass()
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TControl).TypeHandle);
            }

            /// <summary>
            /// Create and __n44d8890f883820620ec58307 are both virtual, so a derived metaclass can
            /// override either to build its own control type with AOwner as owner.
            /// </summary>
            public virtual Object Create(Component AOwner)
            {
                return __n44d8890f883820620ec58307(AOwner);
            }

            public virtual Object __n44d8890f883820620ec58307(Component AOwner)
            {
                return new TControl(AOwner);
            }

            /// <summary>
            /// Passes the registration request to TComponentHelper with this metaclass as its
            /// subject.
            /// </summary>
            protected internal virtual void UpdateRegistry(bool Register, string ClassID, string ProgID)
            {
                TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
            }
        }
        
        #endregion
        
		#region Source

        /// <summary>
        /// Runs the Unit class constructor first, so the Unit statics this class reads (such as
        /// Mouse, DragControl and the capture control) are initialised before any TControl code
        /// uses them.
        /// </summary>
        static TControl()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// Registers with the owner through TComponentHelper first, then sets the defaults. These
        /// are mouse capture, click and double-click events, and a caption that follows the name;
        /// the font, color, hint and bidi mode are inherited, the control is visible and enabled,
        /// it is anchored left and top, and help defaults to context help.
        /// </summary>
        public TControl(Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
            // The window procedure is set before anything can call Perform, since Perform invokes
            // it without checking for null.
            FWindowProc = new TWndMethod(WndProc);
            FControlStyle = TControlStyle.csCaptureMouse | TControlStyle.csClickEvents
                | TControlStyle.csSetCaption | TControlStyle.csDoubleClicks;
            FFont = new TFont();
            FFont.set_OnChange(new TNotifyEvent(FontChanged));
            FAnchors = TAnchors.akLeft | TAnchors.akTop;
            FConstraints = new TSizeConstraints(this);
            FConstraints.set_OnChange(new TNotifyEvent(DoConstraintsChange));
            FColor = TColor.clWindow;
            FVisible = true;
            FEnabled = true;
            FParentFont = true;
            FParentColor = true;
            FParentShowHint = true;
            FParentBiDiMode = true;
            FIsControl = false;
            FDragCursor = TCursor.crDrag;
            FFloatingDockSiteClass = Elrevia.Vcl.Forms.TCustomDockForm.MetaTCustomDockForm.Instance;
            FHelpType = THelpType.htContext;
        }
		
        /// <summary>
        /// Records the size the control should return to in its current docking situation. A
        /// floating control stores its undock size; a docked one stores its height for a
        /// vertical/top/bottom arrangement or its width for a horizontal/left/right one.
        /// </summary>
        internal void CalcDockSizes()
        {
            if (Floating) 
            {
                UndockHeight = Height;
                UndockWidth = Width;
            } 
            else if ((HostDockSite != null)) 
            {
                // The vertical test returns early, so a host aligned alTop with a horizontal
                // orientation records only TBDockHeight and leaves LRDockWidth unchanged.
                if ((DockOrientation == TDockOrientation.doVertical) 
                    || (HostDockSite.Align == TAlign.alTop) 
                    || (HostDockSite.Align == TAlign.alBottom))
                {
					TBDockHeight = Height;
                    return;
                }
                
                if ((DockOrientation == TDockOrientation.doHorizontal) 
                    || (HostDockSite.Align == TAlign.alLeft) 
                    || (HostDockSite.Align == TAlign.alRight))
                {
                    LRDockWidth = Width;
                }
            }
        }
        
        /// <summary>
        /// Decides whether a requested size may be applied and what it becomes. DoCanResize runs
        /// OnCanResize and the constraint clamp into W and H. With AutoSize on, DoCanAutoSize may
        /// change W2 and H2 again; if auto-sizing refused or moved the size, DoCanResize runs again
        /// on the new size and a refusal there rejects the change. The outputs are written only on
        /// success, so a vetoed request leaves NewWidth and NewHeight as passed.
        /// </summary>
        internal bool CheckNewSize(ref int NewWidth, ref int NewHeight)
        {
            bool Result;
            int W;
            int H;
            int W2;
            int H2;
            
            Result = false;
            W = NewWidth;
            H = NewHeight;
            if (DoCanResize(ref W, ref H)) 
            {
                W2 = W;
                H2 = H;
                // Example: AutoSize is on, 100x50 survives the constraints, and CanAutoSize
                // narrows the width to 80. Because W2 differs, DoCanResize(80, 50) is asked; if it
                // agrees, 80x50 is applied. Without AutoSize the second check is skipped and W and
                // H are used as they are.
                if ((AutoSize && (!(DoCanAutoSize(ref W2, ref H2)) 
                    || ((W2 != W) || (H2 != H)))) && !(DoCanResize(ref W2, ref H2))) 
                {
                    Result = false;
                }
				else
				{
					Result = true;
				}
                
                if (Result) 
                {
                    NewWidth = W2;
                    NewHeight = H2;
                }
            }
            
            return Result;
        }
        
		/// <summary>
		/// Builds a floating site of FloatingDockSiteClass, owned by Application, at Bounds'
		/// top-left with Bounds as its client size. It returns null when no class is set or when
		/// the class is this control's own class. Example: Bounds (100,50)-(300,250) gives a site
		/// at 100,50 with a 200x200 client area.
		/// </summary>
		internal TWinControl CreateFloatingDockSite(TRect Bounds)
        {
            TWinControl Result = null;
            
            if (((FloatingDockSiteClass != null) 
                && !(object.Equals(FloatingDockSiteClass, ClassType() as TWinControl.MetaClass)))) 
            {
                Result = FloatingDockSiteClass.Create(Elrevia.Vcl.Forms.Unit.Application) as TWinControl;
                Result.Top = Bounds.Top;
                Result.Left = Bounds.Left;
                Result.ClientWidth = (Bounds.Right - Bounds.Left);
                Result.ClientHeight = (Bounds.Bottom - Bounds.Top);
            }
            
            return Result;
        }
        
        /// <summary>
        /// Reacts only when the linked action itself is the sender. CheckDefaults is false here, so
        /// every linked property is overwritten.
        /// </summary>
        internal void DoActionChange(Object Sender)
        {
            if (object.Equals(Sender, Action)) 
            {
                ActionChange(Sender, false);
            }
        }
        
        /// <summary>
        /// Wraps CanAutoSize so that alignment decides which axis auto-sizing may change. alNone
        /// takes both axes, alLeft and alRight take only the width, and alTop and alBottom take
        /// only the height. alClient skips CanAutoSize and reports success with the size unchanged.
        /// Other alignments such as alCustom get their result from CanAutoSize, but neither axis is
        /// copied back.
        /// </summary>
        internal bool DoCanAutoSize(ref int NewWidth, ref int NewHeight)
        {
            bool Result;
            int AWidth;
            int AHeight;
            
            if ((Align != TAlign.alClient)) 
            {
                AWidth = NewWidth;
                AHeight = NewHeight;
                Result = CanAutoSize(ref AWidth, ref AHeight);
                if ((Align == TAlign.alNone) || (Align == TAlign.alLeft) || (Align == TAlign.alRight))
                {
					NewWidth = AWidth;
                }
                
                if ((Align == TAlign.alNone) || (Align == TAlign.alTop) || (Align == TAlign.alBottom))
                {
					NewHeight = AHeight;
                }
            }
			else
			{
				Result = true;
			}
                
            return Result;
        }
        
        /// <summary>
        /// The constraint clamp runs only when CanResize agrees. CanResize, through OnCanResize,
        /// may already have changed the size.
        /// </summary>
        internal bool DoCanResize(ref int NewWidth, ref int NewHeight)
        {
            bool Result = CanResize(ref NewWidth, ref NewHeight);
            if (Result)
            {
                DoConstrainedResize(ref NewWidth, ref NewHeight);
            }
            
            return Result;
        }
        
        /// <summary>
        /// Hooked to the constraints' OnChange in the constructor. Re-applying the current bounds
        /// clamps the control to the new limits.
        /// </summary>
        internal void DoConstraintsChange(Object Sender)
        {
            AdjustSize();
        }
        
        /// <summary>
        /// Clamps a requested size to Constraints, where 0 means no limit. Non-positive limits
        /// become 0 in the locals, and OnConstrainedResize (through ConstrainedResize) may change
        /// the locals before they are used. Example: MinWidth 50 and MaxWidth 200 turn a width of
        /// 250 into 200 and a width of 30 into 50, and leave 120 alone.
        /// </summary>
        internal void DoConstrainedResize(ref int NewWidth, ref int NewHeight)
        {
            int MinWidth;
            int MinHeight;
            int MaxWidth;
            int MaxHeight;
            
            if ((((int)Constraints.MinWidth > 0))) 
            {
                MinWidth = ((int)Constraints.MinWidth);
            }
			else
			{
				MinWidth = 0;
			}
            
            if ((((int)Constraints.MinHeight > 0))) 
            {
                MinHeight = ((int)Constraints.MinHeight);
            }
			else
			{
				MinHeight = 0;
			}
            
            if ((((int)Constraints.MaxWidth > 0))) 
            {
                MaxWidth = ((int)Constraints.MaxWidth);
            }
			else
			{
				MaxWidth = 0;
			}
            
            if ((((int)Constraints.MaxHeight > 0))) 
            {
                MaxHeight = ((int)Constraints.MaxHeight);
            }
			else
			{
				MaxHeight = 0;
			}
            
            ConstrainedResize(ref MinWidth, ref MinHeight, ref MaxWidth, ref MaxHeight);

            // The maximum is tested first; the minimum is checked only when the maximum did not
            // clamp.
            if (((MaxWidth > 0) && (NewWidth > MaxWidth)))
            {
                NewWidth = MaxWidth;
            }
            else if (((MinWidth > 0) && (NewWidth < MinWidth)))
            {
                NewWidth = MinWidth;
            }
            
            if (((MaxHeight > 0) && (NewHeight > MaxHeight)))
            {
                NewHeight = MaxHeight;
            }
            else if (((MinHeight > 0) && (NewHeight < MinHeight)))
            {
                NewHeight = MinHeight;
            }
        }
        
        /// <summary>
        /// Handles a CM_DRAG message. The screen position is converted to this control's client
        /// coordinates. Dock drags go to the target windowed control's DockOver or DockDrop, and
        /// other drags go to this control's DragOver or DragDrop.
        /// </summary>
        internal void DoDragMsg(ref TCMDrag DragMsg)
        {
            Object Source;
            TDragRec DragRec;
            bool FromDock;
            bool Accepted;
            TPoint Pos;
            
            DragRec = DragMsg.DragRec;
            Source = DragRec.Source;
            FromDock = (Source is TDragDockObject);
            // When drags use internal drag objects, the source of a plain drag is replaced by the
            // control it wraps, so handlers receive the dragged control rather than the wrapper.
            if ((Unit.DragInternalObject && !(FromDock)))
            {
				Source = (Source as TDragControlObject).Control;
            }
            
            Pos = ScreenToClient(DragRec.Pos);
            // Enter, leave and move are cast straight to TDragState, so those members must keep
            // the same numeric values in both enums.
            switch (DragMsg.DragMessage) 
            {
                case TDragMessage.dmDragEnter:
                case TDragMessage.dmDragLeave:
                case TDragMessage.dmDragMove: 
                {
                    Accepted = true;
                    if (FromDock)
                    {
						(DragRec.Target as TWinControl).DockOver(Source as TDragDockObject, Pos.X, Pos.Y, (TDragState)DragMsg.DragMessage, ref Accepted);
                    }
					else
					{
						DragOver(Source, Pos.X, Pos.Y, (TDragState)DragMsg.DragMessage, ref Accepted);
					}
                    
                    // A result of 1 reports that the drop would be accepted; 0 that it would not.
                    DragMsg.Result = (Accepted ? 1 : 0);
                    break;
                }
                case TDragMessage.dmDragDrop:
                {
                    if (FromDock)
                    {
						(DragRec.Target as TWinControl).DockDrop(Source as TDragDockObject, Pos.X, Pos.Y);
                    }
					else
					{
						DragDrop(Source, Pos.X, Pos.Y);
					}
                    
                    break;
                }
            }
        }
        
        /// <summary>
        /// Forwards a press to MouseDown unless csNoStdEvents is set. The key flags from the
        /// message are merged with the extra Shift bits, such as ssDouble for double-clicks.
        /// </summary>
        internal void DoMouseDown(ref TWMMouse Message, TMouseButton Button, TShiftState Shift)
        {
            TPoint Pos;
            
            if ((ControlStyle & TControlStyle.csNoStdEvents) == 0)
            {
                // Mouse messages pack X and Y into 16 bits each, so on a control larger than 32768
                // pixels the packed values cannot be trusted. The position is taken from the
                // current cursor instead.
                if (((Width > 32768) || (Height > 32768)))
                {
                    Pos = CalcCursorPos();
                    MouseDown(Button, Elrevia.Vcl.Forms.Unit.KeysToShiftState((ushort)Message.Keys) 
                        | Shift, Pos.X, Pos.Y);
                }
				else
				{
					MouseDown(Button, Elrevia.Vcl.Forms.Unit.KeysToShiftState((ushort)Message.Keys) 
						| Shift, Message.XPos, Message.YPos);
				}
            }
        }
        
        /// <summary>
        /// Release path. Unlike DoMouseDown, it uses the message coordinates even on very large
        /// controls and adds no extra shift bits.
        /// </summary>
        internal void DoMouseUp(ref TWMMouse Message, TMouseButton Button)
        {
            if ((ControlStyle & TControlStyle.csNoStdEvents) == 0)
            {
                MouseUp(Button, Elrevia.Vcl.Forms.Unit.KeysToShiftState((ushort)Message.Keys), Message.XPos, 
                    Message.YPos);
            }
        }
        
        /// <summary>
        /// Right and Bottom are one past the last pixel: Left 10 with Width 30 gives Right 40.
        /// </summary>
        internal TRect GetBoundsRect()
        {
            TRect Result;
            
            Result.Left = Left;
            Result.Top = Top;
            Result.Right = (Left + Width);
            Result.Bottom = (Top + Height);
            return Result;
        }
        
        /// <summary>
        /// The client rect starts at 0,0, so its right and bottom edges are the client width and
        /// height. A derived class that overrides GetClientRect changes both.
        /// </summary>
        internal int GetClientHeight()
        {
            return GetClientRect().Bottom;
        }
        
        internal int GetClientWidth()
        {
            return GetClientRect().Right;
        }
        
        /// <summary>
        /// Zero or less means nothing was recorded, so the width falls back to UndockWidth, which
        /// in turn falls back to Width.
        /// </summary>
        internal int GetLRDockWidth()
        {
            int Result;
            
            if (FLRDockWidth > 0) 
            {
                Result = FLRDockWidth;
            }
			else
			{
				Result = UndockWidth;
			}
            
            return Result;
        }
        
        /// <summary>
        /// True when the global capture control is this control.
        /// </summary>
        internal bool GetMouseCapture()
        {
            return object.Equals(Unit.GetCaptureControl(), this);
        }
        
        /// <summary>
        /// The explicit IControl members below forward to the internal methods, so callers through
        /// the interface get the same behaviour.
        /// </summary>
        bool IControl.GetMouseCapture()
        {
            return GetMouseCapture();
        }
        
        internal int GetTBDockHeight()
        {
            int Result;
	        
            if (FTBDockHeight > 0) 
            {
                Result = FTBDockHeight;
            }
			else
			{
				Result = UndockHeight;
			}
            
            return Result;
        }
        
        internal int GetUndockWidth()
        {
            int Result;
            
            if (FUndockWidth > 0) 
            {
                Result = FUndockWidth;
            }
			else
			{
				Result = Width;
			}
                
            return Result;
        }
        
        internal int GetUndockHeight()
        {
            int Result;
            
            if (FUndockHeight > 0) 
            {
                Result = FUndockHeight;
            }
			else
			{
				Result = Height;
			}
                
            return Result;
        }
        
        internal TFont GetFont()
        {
            return FFont;
        }
        
        TFont IControl.GetFont()
        {
            return GetFont();
        }
        
        /// <summary>
        /// Invalidates this control's rectangle on the parent window. It does nothing unless the
        /// control is visible (or designed without csNoDesignVisible) and the parent has a handle.
        /// The background is erased unless the caller says the control is opaque, the parent is
        /// opaque, or an opaque sibling fully covers the rectangle.
        /// </summary>
        internal void InvalidateControl(bool IsVisible, bool IsOpaque)
        {
            uint hWnd;
            bool Erase;
            TRect RR;
            
            if (IsVisible 
                || (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) 
                && ((ControlStyle & TControlStyle.csNoDesignVisible) == 0)))
            {
                if ((Parent != null) && Parent.HandleAllocated())
                {
                    RR = this.BoundsRect;
                    hWnd = Parent.Handle;
                    if (IsOpaque
                        || ((Parent.ControlStyle & TControlStyle.csOpaque) != 0) 
                        || BackgroundClipped(RR))
                    {
                        Erase = false;
                    }
					else
					{
						Erase = true;
					}
                    
                    // A LongBool of -1 asks for the background to be erased; 0 leaves it.
                    Elrevia.Vcl.Windows.Unit.InvalidateRect(hWnd, ref RR, (LongBool)(Erase ? -1 : 0));
                }
            }
        }

        /// <summary>
        /// Tells whether a visible, opaque sibling listed before this control in the parent's list
        /// fully covers Rect. SetZOrder puts the top control last, so these siblings lie below this
        /// one. Coverage is tested by checking that the intersection with the sibling's bounds
        /// equals Rect. Example: 10,10-50,50 intersected with 0,0-100,100 is 10,10-50,50, so the
        /// result is true.
        /// </summary>
        private bool BackgroundClipped(TRect Rect)
        {
            TControl C;
            TList List;
            int I;
            TRect R;

            List = FParent.FControls;
            I = List.IndexOf(this);
            while (I > 0)
            {
                I--;
                C = List[I] as TControl;
                if (C.Visible && ((C.ControlStyle & TControlStyle.csOpaque) != 0))
                {
                    Elrevia.Vcl.Types.Unit.IntersectRect(out R, Rect, C.BoundsRect);
                    if (Elrevia.Vcl.Types.Unit.EqualRect(R, Rect))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Anchors are streamed only when they differ from the default that AnchorAlign gives for
        /// the current Align.
        /// </summary>
        internal bool IsAnchorsStored()
        {
            return !(Anchors == Unit.AnchorAlign[((byte)(this.Align))]);
        }
        
        internal bool IsBiDiModeStored()
        {
            return !(ParentBiDiMode);
        }
        
        /// <summary>
        /// The Is...Stored methods tell the streaming system whether to write a property. Values
        /// supplied by a linked action (caption, enabled, hint, help context, OnClick, visible) are
        /// not written, nor are values inherited from the parent.
        /// </summary>
        internal bool IsCaptionStored()
        {
        	bool Result;
            
            if ((ActionLink != null) && ActionLink.IsCaptionLinked()) 
            {
                Result = false;
            }
			else
			{
				Result = true;
			}
            
            return Result;
        }
        
        internal bool IsColorStored()
        {
            return !(ParentColor);
        }
        
        internal bool IsEnabledStored()
        {
            bool Result;
            
            if ((ActionLink != null) && ActionLink.IsEnabledLinked()) 
            {
                Result = false;
            }
			else
			{
				Result = true;
			}
            
            return Result;
        }
        
        /// <summary>
        /// The font is not written while it comes from the parent or from the desktop font.
        /// </summary>
        internal bool IsFontStored()
        {
            bool Result;
            
            if (ParentFont || DesktopFont) 
            {
                Result = false;
            }
			else
			{
				Result = true;
			}
            
            return Result; 
        }
        
        internal bool IsHintStored()
        {
            bool Result;
            
            if ((ActionLink != null) && ActionLink.IsHintLinked()) 
            {
                Result = false;
            }
			else
			{
				Result = true;
			}
                
            return Result; 
        }
        
        internal bool IsHelpContextStored()
        {
            bool Result;
            
            if ((ActionLink != null) && ActionLink.IsHelpContextLinked()) 
            {
                Result = false;
            }
			else
			{
				Result = true;
			}
                
            return Result; 
        } 

        internal bool IsOnClickStored()
        {
            bool Result;
            
            if (((ActionLink != null) && ActionLink.IsOnExecuteLinked())) 
            {
                Result = false;
            }
			else   
			{
				Result = true;
			}
                
            return Result;    
        }
        
        internal bool IsShowHintStored()
        {
            return !(ParentShowHint);
        }
        
        internal bool IsVisibleStored()
        {
            bool Result;
       
            if ((ActionLink != null) && ActionLink.IsVisibleLinked()) 
            {
                Result = false;
            }
			else
			{
				Result = true;
			}
                
            return Result; 
        }
        
        /// <summary>
        /// Reader and writer for the "IsControl" pseudo-property registered in DefineProperties.
        /// </summary>
        internal void ReadIsControl(Classes.TReader Reader)
        {
            FIsControl = Reader.ReadBoolean();
        }
        
        /// <summary>
        /// Stores new anchors and recomputes the anchor rules against the current bounds; an
        /// unchanged value does nothing.
        /// </summary>
        internal void SetAnchors(TAnchors Value)
        {
            if (FAnchors != Value) 
            {
                FAnchors = Value;
                UpdateAnchorRules();
            }
        }
        
        /// <summary>
        /// Resets Anchors to the new alignment's default, then resizes. The resize is skipped while
        /// loading, while designing without a parent, or when either the old or the new value is
        /// alCustom. RequestAlign runs even when the value did not change.
        /// </summary>
        internal void SetAlign(TAlign Value)
        {
            TAlign OldAlign;
            bool VExtent;
            bool HExtent;
            
            if (FAlign != Value) 
            {
                OldAlign = FAlign;
                FAlign = Value;
                Anchors = Unit.AnchorAlign[((byte)Value)];
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                {
                    if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) 
                        || (Parent != null))
                    {
                        if (((Value != TAlign.alCustom) 
                            && (OldAlign != TAlign.alCustom)))
                        {
                            // VExtent (old was top or bottom) equals HExtent (new is left or
                            // right) when the orientation flips. Top to left gives true and true;
                            // left to top gives false and false. Top to bottom gives true and
                            // false, so that case only re-applies the size.
                            VExtent = ((OldAlign == TAlign.alTop) || (OldAlign == TAlign.alBottom));
                            HExtent = ((Value == TAlign.alLeft) || (Value == TAlign.alRight));
                            if (((VExtent == HExtent) 
                                && (((OldAlign != TAlign.alNone) 
                                && ((OldAlign != TAlign.alClient) 
                                && ((Value != TAlign.alNone) && (Value != TAlign.alClient)))))))
                            {
                                // Width and height trade places: a 200x30 bar moved from alTop to
                                // alLeft becomes 30 wide and 200 high.
                                SetBounds(Left, Top, Height, Width);
                            }
							else
							{
								AdjustSize();
							}
                        }
                    }
                }
            }
            
            RequestAlign();
        }
        
        /// <summary>
        /// Converts the rectangle to position and size: (10,20)-(110,70) becomes 10, 20, 100 by 50.
        /// </summary>
        internal void SetBoundsRect(TRect Rect)
        {
            SetBounds(Rect.Left, Rect.Top, (Rect.Right - Rect.Left), (Rect.Bottom - Rect.Top));
        }
        
        internal void SetClientHeight(int Value)
        {
            SetClientSize(Elrevia.Vcl.Types.Unit.Point(ClientWidth, Value));
        }
        
        /// <summary>
        /// Keeps the difference between outer size and client rect. With Width 100 and a client
        /// rect ending at 90, asking for a client width of 50 sets Width to 60. For a plain
        /// TControl the difference is zero.
        /// </summary>
        internal void SetClientSize(TPoint Value)
        {
            TRect R;
            
            R = GetClientRect();
            SetBounds(FLeft, FTop, (((Width - (R.Right)) + (Value.X))), (((Height - (R.Bottom)) + Value.Y)));
        }
        
        internal void SetClientWidth(int Value)
        {
            SetClientSize(Elrevia.Vcl.Types.Unit.Point(Value, ClientHeight));
        }
        
        /// <summary>
        /// An explicit color stops inheriting the parent's color before CM_COLORCHANGED triggers
        /// the repaint.
        /// </summary>
        internal void SetColor(TColor Value)
        {
            if (FColor != Value) 
            {
                FColor = Value;
                FParentColor = false;
                Perform(Unit.CM_COLORCHANGED, 0, 0);
            }
        }
        
        internal void SetCursor(TCursor Value)
        {
            if (!FCursor.Equals(Value)) 
            {
                FCursor = Value;
                Perform(Unit.CM_CURSORCHANGED, 0, 0);
            }
        }
        
        /// <summary>
        /// While the flag is on, the CM_SYSFONTCHANGED handler copies the screen's icon font into
        /// this control.
        /// </summary>
        internal void SetDesktopFont(bool Value)
        {
            if ((FDesktopFont != Value)) 
            {
                FDesktopFont = Value;
                Perform(Unit.CM_SYSFONTCHANGED, 0, 0);
            }
        }
        
        /// <summary>
        /// Copies attributes into the owned font. FFont keeps its reference, and Value stays with
        /// the caller.
        /// </summary>
        internal void SetFont(TFont Value)
        {
            FFont.Assign(Value);
        }
        
        /// <summary>
        /// Marks the height as explicitly set, so ChangeScale scales it during loading.
        /// </summary>
        internal void SetHeight(int Value)
        {
            SetBounds(FLeft, FTop, FWidth, Value);
            FScalingFlags = (FScalingFlags | TScalingFlags.sfHeight);
        }
        
        /// <summary>
        /// While loading, the streamed HelpType is kept. Otherwise setting a context makes context
        /// help the active type.
        /// </summary>
        internal void SetHelpContext(THelpContext Value)
        {
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) 
            {
                FHelpType = THelpType.htContext;
            }
            
            FHelpContext = Value;
        }
        
        /// <summary>
        /// Same rule as SetHelpContext, switching to keyword help.
        /// </summary>
        internal void SetHelpKeyword(string Value)
        {
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) 
            {
                FHelpType = THelpType.htKeyword;
            }
            
            FHelpKeyword = Value;
        }
        
        /// <summary>
        /// Assigning a host site docks the control into it at its current bounds.
        /// </summary>
        internal void SetHostDockSite(TWinControl Value)
        {
            Dock(Value, BoundsRect);
        }
        
        internal void SetLeft(int Value)
        {
            SetBounds(Value, FTop, FWidth, FHeight);
            FScalingFlags = (FScalingFlags | TScalingFlags.sfLeft);
        }

        /// <summary>
        /// Makes this control the global capture control, or clears capture. Nothing happens when
        /// the capture state already matches Value.
        /// </summary>
        internal void SetMouseCapture(bool Value)
        {
            if (MouseCapture != Value) 
            {
                if ((Value))
                {
					Unit.SetCaptureControl(this);
                }
				else
				{
					Unit.SetCaptureControl(null);
				}
			}
        }
        
        void IControl.SetMouseCapture(bool Value)
        {
            SetMouseCapture(Value);
        }
        
        /// <summary>
        /// The parent's color is pulled in at once only when there is a parent and the control is
        /// not being read. ReadState sends the same messages once reading is done.
        /// </summary>
        internal void SetParentColor(bool Value)
        {
            if (FParentColor != Value) 
            {
                FParentColor = Value;
                if ((FParent != null) && ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0))
                {
                    Perform(Unit.CM_PARENTCOLORCHANGED, 0, 0);
                }
            }
        }
        
        internal void SetParentFont(bool Value)
        {
            if (FParentFont != Value) 
            {
                FParentFont = Value;
                if ((FParent != null) && ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0))
                {
                    Perform(Unit.CM_PARENTFONTCHANGED, 0, 0);
                }
            }
        }

        /// <summary>
        /// An explicit ShowHint stops inheriting from the parent.
        /// </summary>
        internal void SetShowHint(bool Value)
        {
            if ((FShowHint != Value)) 
            {
                FShowHint = Value;
                FParentShowHint = false;
                Perform(Unit.CM_SHOWHINTCHANGED, 0, 0);
            }
        }
        
        internal void SetParentShowHint(bool Value)
        {
            if (FParentShowHint != Value) 
            {
                FParentShowHint = Value;
                if ((FParent != null) && ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0))
                {
                    Perform(Unit.CM_PARENTSHOWHINTCHANGED, 0, 0);
                }
            }
        }
        
        /// <summary>
        /// Registers for free notification so that Notification clears the reference if the menu is
        /// destroyed. The menu is also told about this control's bidi settings.
        /// </summary>
        internal void SetPopupMenu(TPopupMenu Value)
        {
            FPopupMenu = Value;
            if ((Value != null))
            {
				Value.ParentBiDiModeChanged(this);
                Value.FreeNotification(this);
            }
        }
        
        void IControl.SetPopupMenu(TPopupMenu Value)
        {
            SetPopupMenu(Value);
        }
        
        internal void SetTop(int Value)
        {
            SetBounds(FLeft, Value, FWidth, FHeight);
            FScalingFlags = (FScalingFlags | TScalingFlags.sfTop);
        }
        
        /// <summary>
        /// VisibleChanging runs while the old value is still in place. The new value travels as
        /// WParam 1 or 0, and then the parent realigns.
        /// </summary>
        internal void SetVisible(bool Value)
        {
            if (((FVisible != Value)))
            {
                VisibleChanging();
                FVisible = Value;
                Perform(Unit.CM_VISIBLECHANGED, Convert.ToInt32(Value), 0);
                RequestAlign();
            }
        }
        
        internal void SetWidth(int Value)
        {
            SetBounds(FLeft, FTop, Value, FHeight);
            FScalingFlags = (FScalingFlags | TScalingFlags.sfWidth);
        }
        
        /// <summary>
        /// Moves the control to Position in the parent's control list, clamped to 0..Count-1; with
        /// three controls, a position of 5 becomes 2. If the index changes, the area is invalidated
        /// as opaque and a form flagged with csPalette re-realizes its palette. A control missing
        /// from the list is left alone.
        /// </summary>
        internal void SetZOrderPosition(int Position)
        {
            int I;
            int Count;
            TCustomForm Form;
            
            if ((FParent != null))
            {
                I = FParent.FControls.IndexOf(this);
                if ((I >= 0))
                {
                    Count = FParent.FControls.Count;
                    if ((Position < 0))
                    {
                        Position = 0;
                    }
                    
                    if ((Position >= Count)) 
                    {
                        Position = (Count - 1);
                    }
                    
                    if ((Position != I))
                    {
                        FParent.FControls.Delete(I);
                        FParent.FControls.Insert(Position, this);
                        InvalidateControl(Visible, true);
                        Form = Elrevia.Vcl.Forms.Unit.ValidParentForm(this, true);
                        if ((Form.ControlState & TControlState.csPalette) != 0) 
                        {
                            Form.PaletteChanged(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Captures how the control follows its parent when the parent resizes. It is skipped while
        /// FAnchorMove is set or while loading, and Loaded calls it afterwards. Plain left/top
        /// anchoring needs no data and zeroes the parent size. Otherwise each axis stores the size
        /// when both edges are anchored, the near-edge position when only the far edge is, or the
        /// center when neither is; Left 10 with Width 31 and no right anchor gives 10 + 15 = 25.
        /// </summary>
        internal void UpdateAnchorRules()
        {
            TAnchors A;

            if (!FAnchorMove 
                && ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)) 
            {
                A = FAnchors;
                if (A == (TAnchors.akLeft | TAnchors.akTop))
                {
                    FOriginalParentSize.X = 0;
                    FOriginalParentSize.Y = 0;
                }
                else
                {
                    if ((A & TAnchors.akRight) != 0)
                    {
                        if ((A & TAnchors.akLeft) != 0)
                        {
                            FAnchorRules.X = Width;
                        }
                        else
                        {
                            FAnchorRules.X = Left;
                        }
                    }
                    else
                    {
                        FAnchorRules.X = (Left + (Width / 2));
                    }

                    if ((A & TAnchors.akBottom) != 0)
                    {
                        if ((A & TAnchors.akTop) != 0)
                        {
                            FAnchorRules.Y = Height;
                        }
                        else
                        {
                            FAnchorRules.Y = Top;
                        }
                    }
                    else
                    {
                        FAnchorRules.Y = (Top + (Height / 2));
                    }
                    
                    // The reference parent size depends on the parent's state. While the parent is
                    // being read, its design size is used (this is skipped at design time). If the
                    // parent has a window, its client size is used; otherwise its outer size.
                    if ((Parent != null))
                    {
                        if ((TComponentHelper.get_ComponentState(Parent) & TComponentState.csReading) != 0)
                        {
                            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
                            {
                                FOriginalParentSize = Parent.FDesignSize;
                            }
                        }
                        else if (Parent.HandleAllocated())
                        {
                            FOriginalParentSize = Parent.ClientRect.BottomRight;
                        }
                        else
                        {
                            FOriginalParentSize.X = Parent.Width;
                            FOriginalParentSize.Y = Parent.Height;
                        }   
                    }
                }
            }
        }

        internal void WriteIsControl(Classes.TWriter Writer)
        {
            Writer.WriteBoolean(FIsControl);
        }

        /// <summary>
        /// Attaches Handler to the event named EventName through reflection, calling the add
        /// accessor even when it is not public. If GetType().GetEvent finds no such event, nothing
        /// happens. For this class's events, adding replaces the current handler.
        /// </summary>
        internal void HookDelegate(string EventName, MulticastDelegate Handler)
        {
            System.Reflection.EventInfo Info = GetType().GetEvent(EventName);
            if (Info != null)
            {
                Info.GetAddMethod(true).Invoke(this, new object[] { Handler });
            }
        }

        void IControl.HookDelegate(string EventName, MulticastDelegate Handler)
        {
            HookDelegate(EventName, Handler);
        }

        /// <summary>
        /// Mirror of HookDelegate using the remove accessor. For this class's events, that clears
        /// the handler only when it is the same delegate.
        /// </summary>
        internal void UnhookDelegate(string EventName, MulticastDelegate Handler)
        {
            System.Reflection.EventInfo Info = GetType().GetEvent(EventName);
            if (Info != null)
            {
                Info.GetRemoveMethod(true).Invoke(this, new object[] { Handler });
            }
        }

        void IControl.UnhookDelegate(string EventName, MulticastDelegate Handler)
        {
            UnhookDelegate(EventName, Handler);
        }

        /// <summary>
        /// Puts WndProc back as the window procedure after something replaced it.
        /// </summary>
        internal void RestoreWndProc()
        {
            set_WindowProc(new TWndMethod(WndProc));
        }

        void IControl.RestoreWndProc()
        {
            RestoreWndProc();
        }

        /// <summary>
        /// Handlers that use default processing pass the message to DefaultHandler as an object,
        /// then read the possibly changed object back before doing their own work.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Messages.Unit.WM_NCLBUTTONDOWN)]
        public virtual void WMNCLButtonDown(ref TWMNCHitMessage Message)
        {
            object Msg;

            // Cancel mode goes to the enclosing forms before the default handling of a non-client
            // press.
            SendCancelMode(this);
            Msg = Message;
            DefaultHandler(ref Msg);
            Message = Msg as TWMNCHitMessage;
        }

        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Messages.Unit.WM_RBUTTONDOWN)]
        public virtual void WMRButtonDown(ref TWMMouse Message)
        {
            object Msg = Message;
            DefaultHandler(ref Msg);
            Message = Msg as TWMMouse;
            // Right and middle presses pass no extra shift bits; the double-click handlers below
            // add ssDouble.
            DoMouseDown(ref Message, TMouseButton.mbRight, default(TShiftState));
        }

        /// <summary>
        /// Handlers keyed by a numeric message id are dispatched on that id just like the named
        /// ones.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(519)]
        public virtual void WMMButtonDown(ref TWMMouse Message)
        {
            object Msg = Message;
            DefaultHandler(ref Msg);
            Message = Msg as TWMMouse;
            DoMouseDown(ref Message, TMouseButton.mbMiddle, default(TShiftState));
        }

        /// <summary>
        /// A left double-click captures the mouse when csCaptureMouse is set and raises DblClick
        /// when csClickEvents is set. It then reports a left press carrying ssDouble.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Messages.Unit.WM_LBUTTONDBLCLK)]
        public virtual void WMLButtonDblClk(ref TWMMouse Message)
        {
            object Msg;

            SendCancelMode(this);
            Msg = Message;
            DefaultHandler(ref Msg);
            Message = Msg as TWMMouse;
            if ((ControlStyle & TControlStyle.csCaptureMouse) != 0)
            {
                MouseCapture = true;
            }

            if ((ControlStyle & TControlStyle.csClickEvents) != 0)
            {
                DblClick();
            }

            DoMouseDown(ref Message, TMouseButton.mbLeft, TShiftState.ssDouble);
        }

        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Messages.Unit.WM_RBUTTONDBLCLK)]
        public virtual void WMRButtonDblClk(ref TWMMouse Message)
        {
            object Msg = Message;
            DefaultHandler(ref Msg);
            Message = Msg as TWMMouse;
            DoMouseDown(ref Message, TMouseButton.mbRight, TShiftState.ssDouble);
        }

        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Messages.Unit.WM_MBUTTONDBLCLK)]
        public virtual void WMMButtonDblClk(ref TWMMouse Message)
        {
            object Msg = Message;
            DefaultHandler(ref Msg);
            Message = Msg as TWMMouse;
            DoMouseDown(ref Message, TMouseButton.mbMiddle, TShiftState.ssDouble);
        }

        /// <summary>
        /// Uses the same fallback to the cursor position for very large controls as DoMouseDown.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Messages.Unit.WM_MOUSEMOVE)]
        public virtual void WMMouseMove(ref TWMMouse Message)
        {
            TPoint Pos;
            object Msg = Message;

            DefaultHandler(ref Msg);
            Message = Msg as TWMMouse;
            if ((ControlStyle & TControlStyle.csNoStdEvents) == 0)
            {
                if ((Width > 32768) || (Height > 32768))
                {
                    Pos = CalcCursorPos();
                    MouseMove(Elrevia.Vcl.Forms.Unit.KeysToShiftState((ushort)Message.Keys), Pos.X, Pos.Y);
                }
                else
                {
                    MouseMove(Elrevia.Vcl.Forms.Unit.KeysToShiftState((ushort)Message.Keys), Message.XPos, Message.YPos);
                }
            }
        }

        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Messages.Unit.WM_RBUTTONUP)]
        public virtual void WMRButtonUp(ref TWMMouse Message)
        {
            object Msg = Message;
            DefaultHandler(ref Msg);
            Message = Msg as TWMMouse;
            DoMouseUp(ref Message, TMouseButton.mbRight);
        }

        [Elrevia.Delphi.System.MessageMethod(520)]
        public virtual void WMMButtonUp(ref TWMMouse Message)
        {
            object Msg = Message;
            DefaultHandler(ref Msg);
            Message = Msg as TWMMouse;
            DoMouseUp(ref Message, TMouseButton.mbMiddle);
        }

        /// <summary>
        /// Marks the wheel as present the first time a wheel message arrives. It stores the shift
        /// state derived from the key flags through a TCMMouseWheel view of the original message,
        /// then hands that message to MouseWheelHandler. Default handling runs only if
        /// Message.Result is still 0 afterwards.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Messages.Unit.WM_MOUSEWHEEL)]
        public virtual void WMMouseWheel(ref TWMMouseWheel Message)
        {
            TMessage Original;
            object Msg;

            if (!Unit.Mouse.WheelPresent)
            {
                Unit.Mouse.FWheelPresent = true;
                Unit.Mouse.SettingChanged(104);
            }

            new TCMMouseWheel(Message.OriginalMessage).ShiftState = Elrevia.Vcl.Forms.Unit.KeysToShiftState((ushort)Message.Keys);
            Original = Message.OriginalMessage;
            MouseWheelHandler(ref Original);
            if (Message.Result == 0)
            {
                Msg = Message;
                DefaultHandler(ref Msg);
                Message = Msg as TWMMouseWheel;
            }
        }

        /// <summary>
        /// After default handling, and outside loading and reading, any nonzero constraint that the
        /// current size already breaks is widened to the current size. With MaxWidth 100 and Width
        /// 150, MaxWidth becomes 150. The constraint fields are written directly.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Messages.Unit.WM_WINDOWPOSCHANGED)]
        public virtual void WMWindowPosChanged(ref TWMWindowPosMsg Message)
        {
            TSizeConstraints C;
            Elrevia.Vcl.Windows.tagWINDOWPOS WindowPos;
            object Msg = Message;

            DefaultHandler(ref Msg);
            Message = Msg as TWMWindowPosMsg;
            if ((TComponentHelper.get_ComponentState(this) & (TComponentState.csLoading | TComponentState.csReading)) == 0)
            {
                C = Constraints;
                if (((int)C.MaxWidth > 0) && (Width > (int)C.MaxWidth))
                {
                    C.FMaxWidth = (TConstraintSize)Width;
                }
                else if (((int)C.MinWidth > 0) && (Width < (int)C.MinWidth))
                {
                    C.FMinWidth = (TConstraintSize)Width;
                }

                if (((int)C.MaxHeight > 0) && (Height > (int)C.MaxHeight))
                {
                    C.FMaxHeight = (TConstraintSize)Height;
                }
                else if (((int)C.MinHeight > 0) && (Height < (int)C.MinHeight))
                {
                    C.FMinHeight = (TConstraintSize)Height;
                }

                if (!Message.WindowPosIsNil)
                {
                    WindowPos = Message.WindowPos;
                    // A docked control that is not in the middle of docking records new dock sizes
                    // only for a real resize: SWP_NOSIZE clear and both dimensions nonzero.
                    if ((FHostDockSite != null) && ((ControlState & TControlState.csDocking) == 0)
                        && ((WindowPos.flags & Elrevia.Vcl.Windows.Unit.SWP_NOSIZE) == 0)
                        && (WindowPos.cx != 0) && (WindowPos.cy != 0))
                    {
                        CalcDockSizes();
                    }
                }
            }
        }

        /// <summary>
        /// Redraws the area when visibility changes, except at design time for controls without
        /// csNoDesignVisible. The area counts as opaque only when the control is now visible and
        /// opaque, so hiding it erases the background.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_VISIBLECHANGED)]
        public virtual void CMVisibleChanged(ref TMessage Message)
        {
            if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
                || ((ControlStyle & TControlStyle.csNoDesignVisible) != 0))
            {
                InvalidateControl(true, FVisible && ((ControlStyle & TControlStyle.csOpaque) != 0));
            }
        }

        /// <summary>
        /// Enabled, font and color changes only trigger a repaint at this level.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_ENABLEDCHANGED)]
        public virtual void CMEnabledChanged(ref TMessage Message)
        {
            Invalidate();
        }

        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_FONTCHANGED)]
        public virtual void CMFontChanged(ref TMessage Message)
        {
            Invalidate();
        }

        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_COLORCHANGED)]
        public virtual void CMColorChanged(ref TMessage Message)
        {
            Invalidate();
        }

        /// <summary>
        /// When the font is inherited, a nonzero WParam means the message carries the font to use;
        /// otherwise the parent's font is copied. The flag is set back to true afterwards, so the
        /// control keeps inheriting whatever the font-change path did to it.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_PARENTFONTCHANGED)]
        public virtual void CMParentFontChanged(ref TCMParentFontChanged Message)
        {
            if (FParentFont)
            {
                if (Message.WParam != 0)
                {
                    SetFont(Message.Font);
                }
                else
                {
                    SetFont(FParent.FFont);
                }

                FParentFont = true;
            }
        }

        /// <summary>
        /// While DesktopFont is on, the screen icon font is copied in and the flag is restored
        /// after the font change.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_SYSFONTCHANGED)]
        public virtual void CMSysFontChanged(ref TMessage Message)
        {
            if (FDesktopFont)
            {
                SetFont(Elrevia.Vcl.Forms.Unit.Screen.IconFont);
                FDesktopFont = true;
            }
        }

        /// <summary>
        /// A nonzero WParam means LParam holds the color; otherwise the parent's color is used.
        /// SetColor clears FParentColor, so the flag is set back to true.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_PARENTCOLORCHANGED)]
        public virtual void CMParentColorChanged(ref TMessage Message)
        {
            if (FParentColor)
            {
                if (Message.WParam != 0)
                {
                    SetColor((TColor)Message.LParam);
                }
                else
                {
                    SetColor(FParent.FColor);
                }

                FParentColor = true;
            }
        }

        /// <summary>
        /// SetShowHint clears FParentShowHint, hence the reset after copying the parent's value.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_PARENTSHOWHINTCHANGED)]
        public virtual void CMParentShowHintChanged(ref TMessage Message)
        {
            if (FParentShowHint)
            {
                SetShowHint(FParent.FShowHint);
                FParentShowHint = true;
            }
        }

        /// <summary>
        /// With an action link, the link may rewrite the hint text. When DoShowHint returns false,
        /// Result is set to 1.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_HINTSHOW)]
        public virtual void CMHintShow(ref TCMHintInfo Message)
        {
            THintInfo Info;

            if (ActionLink != null)
            {
                Info = Message.HintInfo;
                if (!ActionLink.DoShowHint(ref Info.HintStr))
                {
                    Message.Result = 1;
                }

                Message.HintInfo = Info;
            }
        }

        /// <summary>
        /// Any point the control is asked about counts as a hit.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_HITTEST)]
        public virtual void CMHitTest(ref TWMPosition Message)
        {
            Message.Result = 1;
        }

        /// <summary>
        /// Tells the parent which child the mouse entered. Windowed controls send WParam 0 with
        /// their index in FWinControls; others send WParam 1 with their index in FControls.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_MOUSEENTER)]
        public virtual void CMMouseEnter(ref TMessage Message)
        {
            if (FParent != null)
            {
                if (this is TWinControl)
                {
                    FParent.Perform(Unit.CM_MOUSEENTER, 0, FParent.FWinControls.IndexOf(this));
                }
                else
                {
                    FParent.Perform(Unit.CM_MOUSEENTER, 1, FParent.FControls.IndexOf(this));
                }
            }
        }

        /// <summary>
        /// Same encoding as CMMouseEnter, for leaving.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_MOUSELEAVE)]
        public virtual void CMMouseLeave(ref TMessage Message)
        {
            if (FParent != null)
            {
                if (this is TWinControl)
                {
                    FParent.Perform(Unit.CM_MOUSELEAVE, 0, FParent.FWinControls.IndexOf(this));
                }
                else
                {
                    FParent.Perform(Unit.CM_MOUSELEAVE, 1, FParent.FControls.IndexOf(this));
                }
            }
        }

        /// <summary>
        /// Reports 0 for design-time hit tests.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_DESIGNHITTEST)]
        public virtual void CMDesignHitTest(ref TWMMouse Message)
        {
            Message.Result = 0;
        }

        /// <summary>
        /// Repaints only under a Middle East locale, and only when WParam is 0.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_BIDIMODECHANGED)]
        public virtual void CMBiDiModeChanged(ref TMessage Message)
        {
            if (Elrevia.Vcl.SysUtils.Unit.SysLocale.MiddleEast && (Message.WParam == 0))
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Setting BiDiMode clears FParentBiDiMode, so the flag is restored after copying the
        /// parent's mode. Without a parent, the mode is left as it is and the flag is kept.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_PARENTBIDIMODECHANGED)]
        public virtual void CMParentBiDiModeChanged(ref TMessage Message)
        {
            if (FParentBiDiMode)
            {
                if (FParent != null)
                {
                    BiDiMode = FParent.BiDiMode;
                }

                FParentBiDiMode = true;
            }
        }

        /// <summary>
        /// Offers the wheel event to DoMouseWheel. If nothing here handled it, the message bubbles
        /// to the parent as CM_MOUSEWHEEL, and the parent's answer is stored in the unwrapped
        /// message's Result.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_MOUSEWHEEL)]
        public virtual void CMMouseWheel(ref TCMMouseWheel Message)
        {
            TMessage UMessage;

            Message.Result = 0;
            if (DoMouseWheel(Message.ShiftState, Message.WheelDelta, Elrevia.Vcl.Windows.Unit.SmallPointToPoint(Message.Pos)))
            {
                Message.Result = 1;
            }
            else if (Parent != null)
            {
                UMessage = Elrevia.Vcl.Messages.Unit.UnwrapMessage(Message);
                UMessage.Result = Parent.Perform(Unit.CM_MOUSEWHEEL, UMessage.WParam, UMessage.LParam);
            }
        }

        /// <summary>
        /// Routes context-menu requests, which are skipped when Result is already nonzero. At
        /// design time the default handler runs. Otherwise a valid point outside the client area
        /// goes to default handling. Inside, OnContextPopup gets the first chance at the client
        /// point, then an auto-popup menu opens, and default handling runs when neither handled the
        /// request.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Messages.Unit.WM_CONTEXTMENU)]
        public virtual void WMContextMenu(ref TWMContextMenu Message)
        {
            TPopupMenu Menu;
            TPoint Pt;
            TPoint Temp;
            bool Handled;
            object Msg;

            if (Message.Result == 0)
            {
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
                {
                    Msg = Message;
                    DefaultHandler(ref Msg);
                    Message = Msg as TWMContextMenu;
                }
                else
                {
                    Pt = Elrevia.Vcl.Windows.Unit.SmallPointToPoint(Message.Pos);
                    if (Elrevia.Vcl.Types.Unit.InvalidPoint(Pt))
                    {
                        // An invalid point is passed to OnContextPopup unconverted.
                        Temp = Pt;
                    }
                    else
                    {
                        Temp = ScreenToClient(Pt);
                        if (!Elrevia.Vcl.Types.Unit.PtInRect(ClientRect, Temp))
                        {
                            Msg = Message;
                            DefaultHandler(ref Msg);
                            Message = Msg as TWMContextMenu;
                            return;
                        }
                    }

                    Handled = false;
                    DoContextPopup(Temp, ref Handled);
                    Message.Result = (Handled ? 1 : 0);
                    if (!Handled)
                    {
                        Menu = GetPopupMenu();
                        if ((Menu != null) && Menu.AutoPopup)
                        {
                            SendCancelMode(this);
                            Menu.PopupComponent = this;
                            if (Elrevia.Vcl.Types.Unit.InvalidPoint(Pt))
                            {
                                // With no usable point, the menu opens at the control's client
                                // origin in screen coordinates.
                                Pt = ClientToScreen(Elrevia.Vcl.Types.Unit.Point(0, 0));
                            }

                            Menu.Popup(Pt.X, Pt.Y);
                            Message.Result = 1;
                        }

                        if (Message.Result == 0)
                        {
                            Msg = Message;
                            DefaultHandler(ref Msg);
                            Message = Msg as TWMContextMenu;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the limits into the owned constraints object rather than replacing it.
        /// </summary>
        internal void SetConstraints(TSizeConstraints Value)
        {
            FConstraints.Assign(Value);
        }

        /// <summary>
        /// Reads through the virtual length and piece methods, so derived controls can supply their
        /// text from elsewhere.
        /// </summary>
        public string GetText()
        {
            return GetTextPiece(GetTextLen());
        }

        /// <summary>
        /// Copy is 1-based: Size 3 on "Hello" gives "Hel".
        /// </summary>
        public virtual string GetTextPiece(int Size)
        {
            return Elrevia.Delphi.System.Unit.Copy(FText, 1, Size);
        }

        /// <summary>
        /// Null text counts as length 0.
        /// </summary>
        public virtual int GetTextLen()
        {
            return (FText != null ? FText.Length : 0);
        }

        /// <summary>
        /// The text is stored and CM_TEXTCHANGED sent only when the text actually differs.
        /// </summary>
        public virtual void SetText(string Value)
        {
            if (Elrevia.Delphi.System.Unit.WStrCmp(GetText(), Value) != 0)
            {
                FText = Value;
                Perform(Unit.CM_TEXTCHANGED, 0, 0);
            }
        }

        /// <summary>
        /// Makes a dock drag float the control. A control already floating inside a site moves that
        /// site. Otherwise a new floating site is created at DockRect and becomes the drag target,
        /// with its window handle as the drag handle.
        /// </summary>
        protected internal virtual void FloatControl(TDragDockObject DockSource)
        {
            TWinControl FloatingSite;

            if (Floating && (Parent != null))
            {
                UpdateFloatingBounds(DockSource);
            }
            else
            {
                FloatingSite = CreateFloatingDockSite(DockSource.DockRect);
                if (FloatingSite != null)
                {
                    DockSource.DragTarget = FloatingSite;
                    DockSource.DragHandle = FloatingSite.Handle;
                }
            }
        }

        /// <summary>
        /// Moves the floating site so that this control's top-left lands on DockRect's top-left,
        /// keeping the site's frame around it. With the site at x=100, the control at screen x=108
        /// and DockRect.Left 200, the site moves to 192. The size grows by the difference between
        /// site and control sizes.
        /// </summary>
        private void UpdateFloatingBounds(TDragDockObject DockSource)
        {
            TPoint P;
            TRect R;

            P = Parent.ClientToScreen(Elrevia.Vcl.Types.Unit.Point(Left, Top));
            R = DockSource.DockRect;
            Parent.BoundsRect = TRect.Bounds(R.Left + Parent.Left - P.X, R.Top + Parent.Top - P.Y,
                R.Right - R.Left + Parent.Width - Width, R.Bottom - R.Top + Parent.Height - Height);
        }

        /// <summary>
        /// Copies caption, enabled, hint, visible and OnClick from a TCustomAction. With
        /// CheckDefaults, each is copied only while the control still has its default: an empty
        /// caption or one equal to Name, Enabled and Visible true, an empty hint, and no OnClick.
        /// Without it, every one is overwritten.
        /// </summary>
        protected internal virtual void ActionChange(Object Sender, bool CheckDefaults)
        {
            TCustomAction NewAction;

            if (Sender is TCustomAction)
            {
                NewAction = Sender as TCustomAction;
                if (!CheckDefaults || (Elrevia.Delphi.System.Unit.WStrCmp(Caption, "") == 0)
                    || (Elrevia.Delphi.System.Unit.WStrCmp(Caption, Name) == 0))
                {
                    Caption = NewAction.Caption;
                }

                if (!CheckDefaults || Enabled)
                {
                    Enabled = NewAction.Enabled;
                }

                if (!CheckDefaults || (Elrevia.Delphi.System.Unit.WStrCmp(Hint, "") == 0))
                {
                    Hint = NewAction.Hint;
                }

                if (!CheckDefaults || Visible)
                {
                    Visible = NewAction.Visible;
                }

                if (!CheckDefaults || (get_OnClick() == null))
                {
                    set_OnClick(NewAction.get_OnExecute());
                }
            }
        }

        /// <summary>
        /// Re-applies the current bounds so SetBounds re-runs the resize checks, auto-size and
        /// constraints. It does nothing while loading.
        /// </summary>
        protected internal virtual void AdjustSize()
        {
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
            {
                SetBounds(Left, Top, Width, Height);
            }
        }

        /// <summary>
        /// Copying to an action transfers enabled, hint, caption and visible, and turns OnClick
        /// into the action's OnExecute. Other targets go to the persistent helper.
        /// </summary>
        protected internal virtual void AssignTo(MarshalByRefObject Dest)
        {
            TCustomAction DestAction;

            if (Dest is TCustomAction)
            {
                DestAction = Dest as TCustomAction;
                DestAction.Enabled = Enabled;
                DestAction.Hint = Hint;
                DestAction.Caption = Caption;
                DestAction.Visible = Visible;
                DestAction.set_OnExecute(get_OnClick());
            }
            else
            {
                TPersistentHelper.AssignTo(this, Dest);
            }
        }

        void IPersistentVirtuals.AssignTo(MarshalByRefObject Dest)
        {
            AssignTo(Dest);
        }

        /// <summary>
        /// Automatic drags use the mouse's immediate-drag setting and drag threshold.
        /// </summary>
        protected internal virtual void BeginAutoDrag()
        {
            BeginDrag(Unit.Mouse.DragImmediate, Unit.Mouse.DragThreshold);
        }

        /// <summary>
        /// The default answer is yes. OnCanResize may change the size or refuse it.
        /// </summary>
        protected internal virtual bool CanResize(ref int NewWidth, ref int NewHeight)
        {
            bool Result = true;
            if (FOnCanResize != null)
            {
                FOnCanResize(this, ref NewWidth, ref NewHeight, ref Result);
            }

            return Result;
        }

        /// <summary>
        /// A plain control accepts any auto-size proposal; derived classes override this to report
        /// their preferred size.
        /// </summary>
        protected internal virtual bool CanAutoSize(ref int NewWidth, ref int NewHeight)
        {
            return true;
        }

        /// <summary>
        /// Reports a change with this control's hash code in LParam.
        /// </summary>
        protected internal void Changed()
        {
            Perform(Unit.CM_CHANGED, 0, this.GetHashCode());
        }

        /// <summary>
        /// Scales position and size by M/D. Outside loading, left, top, width, height and font are
        /// all scaled; while loading, only the parts flagged in ScalingFlags. Width scales the
        /// right edge and subtracts the scaled left: with M 3, D 2, Left 10 and Width 20, X becomes
        /// 15 and W becomes 45 - 15 = 30. csFixedWidth and csFixedHeight keep those sides. The
        /// flags are cleared even when M equals D.
        /// </summary>
        protected internal virtual void ChangeScale(int M, int D)
        {
            TScalingFlags Flags;
            int X;
            int Y;
            int W;
            int H;

            if (M != D)
            {
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) != 0)
                {
                    Flags = ScalingFlags;
                }
                else
                {
                    Flags = TScalingFlags.sfLeft | TScalingFlags.sfTop | TScalingFlags.sfWidth
                        | TScalingFlags.sfHeight | TScalingFlags.sfFont;
                }

                if ((Flags & TScalingFlags.sfLeft) != 0)
                {
                    X = Elrevia.Vcl.Windows.Unit.MulDiv(FLeft, M, D);
                }
                else
                {
                    X = FLeft;
                }

                if ((Flags & TScalingFlags.sfTop) != 0)
                {
                    Y = Elrevia.Vcl.Windows.Unit.MulDiv(FTop, M, D);
                }
                else
                {
                    Y = FTop;
                }

                if (((Flags & TScalingFlags.sfWidth) != 0) && ((ControlStyle & TControlStyle.csFixedWidth) == 0))
                {
                    if ((Flags & TScalingFlags.sfLeft) != 0)
                    {
                        W = Elrevia.Vcl.Windows.Unit.MulDiv(FLeft + FWidth, M, D) - X;
                    }
                    else
                    {
                        W = Elrevia.Vcl.Windows.Unit.MulDiv(FWidth, M, D);
                    }
                }
                else
                {
                    W = FWidth;
                }

                if (((Flags & TScalingFlags.sfHeight) != 0) && ((ControlStyle & TControlStyle.csFixedHeight) == 0))
                {
                    if ((Flags & TScalingFlags.sfTop) != 0)
                    {
                        H = Elrevia.Vcl.Windows.Unit.MulDiv(FTop + FHeight, M, D) - Y;
                    }
                    else
                    {
                        H = Elrevia.Vcl.Windows.Unit.MulDiv(FHeight, M, D);
                    }
                }
                else
                {
                    H = FHeight;
                }

                SetBounds(X, Y, W, H);
                // The original parent size scales on any axis whose position or size was scaled,
                // so the anchor rules stay in proportion.
                if ((Flags & (TScalingFlags.sfLeft | TScalingFlags.sfWidth)) != 0)
                {
                    FOriginalParentSize.X = Elrevia.Vcl.Windows.Unit.MulDiv(FOriginalParentSize.X, M, D);
                }

                if ((Flags & (TScalingFlags.sfTop | TScalingFlags.sfHeight)) != 0)
                {
                    FOriginalParentSize.Y = Elrevia.Vcl.Windows.Unit.MulDiv(FOriginalParentSize.Y, M, D);
                }

                // An inherited font is left alone, since it follows the parent.
                if (!ParentFont && ((Flags & TScalingFlags.sfFont) != 0))
                {
                    Font.Size = Elrevia.Vcl.Windows.Unit.MulDiv(Font.Size, M, D);
                }
            }

            FScalingFlags = default(TScalingFlags);
        }

        /// <summary>
        /// Routes a click. An OnClick that differs from the action's OnExecute wins. Otherwise,
        /// outside design time, the action link executes. Otherwise the plain OnClick runs.
        /// Example: when the action is linked and OnClick equals its OnExecute, the second branch
        /// executes the action.
        /// </summary>
        protected internal virtual void Click()
        {
            if ((FOnClick != null) && (Action != null)
                && !Elrevia.Vcl.Classes.Unit.DelegatesEqual(FOnClick, Action.get_OnExecute()))
            {
                FOnClick(this);
            }
            else if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) && (ActionLink != null))
            {
                ActionLink.Execute(this);
            }
            else if (FOnClick != null)
            {
                FOnClick(this);
            }
        }

        /// <summary>
        /// OnConstrainedResize may change the limits before DoConstrainedResize applies them.
        /// </summary>
        protected internal virtual void ConstrainedResize(ref int MinWidth, ref int MinHeight, ref int MaxWidth, ref int MaxHeight)
        {
            if (FOnConstrainedResize != null)
            {
                FOnConstrainedResize(this, ref MinWidth, ref MinHeight, ref MaxWidth, ref MaxHeight);
            }
        }

        /// <summary>
        /// Current cursor position, translated into client coordinates.
        /// </summary>
        protected internal TPoint CalcCursorPos()
        {
            TPoint Result;

            Elrevia.Vcl.Windows.Unit.GetCursorPos(out Result);
            Result = ScreenToClient(Result);
            return Result;
        }

        protected internal virtual void DblClick()
        {
            if (FOnDblClick != null)
            {
                FOnDblClick(this);
            }
        }

        /// <summary>
        /// Draws or erases the dock outline on the desktop DC by XOR-ing four strips FrameWidth
        /// thick with the drag object's brush. Drawing the same rectangle twice removes it, which
        /// is why erasing uses FEraseDockRect. The strips are offset so each corner is covered once
        /// and does not cancel itself out.
        /// </summary>
        protected internal virtual void DefaultDockImage(TDragDockObject DragDockObject, bool Erase)
        {
            int PenSize;
            uint DC;
            uint DesktopWindow;
            uint OldBrush;
            TRect R;

            PenSize = DragDockObject.FrameWidth;
            if (Erase)
            {
                R = DragDockObject.FEraseDockRect;
            }
            else
            {
                R = DragDockObject.FDockRect;
            }

            DesktopWindow = Elrevia.Vcl.Windows.Unit.GetDesktopWindow();
            DC = Elrevia.Vcl.Windows.Unit.GetDCEx(DesktopWindow, 0,
                Elrevia.Vcl.Windows.Unit.DCX_CACHE | Elrevia.Vcl.Windows.Unit.DCX_LOCKWINDOWUPDATE);
            try
            {
                OldBrush = Elrevia.Vcl.Windows.Unit.SelectObject(DC, DragDockObject.Brush.Handle);
                Elrevia.Vcl.Windows.Unit.PatBlt(DC, R.Left + PenSize, R.Top, R.Right - R.Left - PenSize, PenSize, Elrevia.Vcl.Windows.Unit.PATINVERT);
                Elrevia.Vcl.Windows.Unit.PatBlt(DC, R.Right - PenSize, R.Top + PenSize, PenSize, R.Bottom - R.Top - PenSize, Elrevia.Vcl.Windows.Unit.PATINVERT);
                Elrevia.Vcl.Windows.Unit.PatBlt(DC, R.Left, R.Bottom - PenSize, R.Right - R.Left - PenSize, PenSize, Elrevia.Vcl.Windows.Unit.PATINVERT);
                Elrevia.Vcl.Windows.Unit.PatBlt(DC, R.Left, R.Top, PenSize, R.Bottom - R.Top - PenSize, Elrevia.Vcl.Windows.Unit.PATINVERT);
                Elrevia.Vcl.Windows.Unit.SelectObject(DC, OldBrush);
            }
            finally
            {
                // The desktop DC is released even if drawing throws.
                Elrevia.Vcl.Windows.Unit.ReleaseDC(DesktopWindow, DC);
            }
        }

        /// <summary>
        /// Registers the "IsControl" pseudo-property. DoWriteIsControl decides whether it gets
        /// written.
        /// </summary>
        protected internal virtual void DefineProperties(TFiler Filer)
        {
            Filer.DefineProperty("IsControl", new TReaderProc(ReadIsControl), new TWriterProc(WriteIsControl), DoWriteIsControl(Filer));
        }

        void IPersistentVirtuals.DefineProperties(TFiler Filer)
        {
            DefineProperties(Filer);
        }

        /// <summary>
        /// With an ancestor, the flag is written only when it differs from the ancestor's; without
        /// one, only when it is true.
        /// </summary>
        private bool DoWriteIsControl(TFiler Filer)
        {
            if (Filer.Ancestor != null)
            {
                return ((Filer.Ancestor as TControl).IsControl != IsControl);
            }
            else
            {
                return IsControl;
            }
        }

        /// <summary>
        /// With no target under the cursor, only the dock rectangle is repositioned.
        /// </summary>
        protected internal virtual void DockTrackNoTarget(TDragDockObject Source, int X, int Y)
        {
            PositionDockRect(Source);
        }

        protected internal virtual void DoContextPopup(TPoint MousePos, ref bool Handled)
        {
            if (FOnContextPopup != null)
            {
                FOnContextPopup(this, MousePos, ref Handled);
            }
        }

        protected internal virtual void DoEndDock(Object Target, int X, int Y)
        {
            if (FOnEndDock != null)
            {
                FOnEndDock(this, Target, X, Y);
            }
        }

        /// <summary>
        /// Moves the control into its new dock position, invalidating the old area first for
        /// non-windowed controls. A change of parent writes the bounds directly through
        /// UpdateBoundsRect, so no repaint or resize events fire. Staying with the same parent goes
        /// through BoundsRect and SetBounds. A null or NullDockSite target detaches the control.
        /// </summary>
        protected internal virtual void DoDock(TWinControl NewDockSite, ref TRect ARect)
        {
            if (!(this is TWinControl))
            {
                InvalidateControl(Visible, false);
            }

            if (!object.Equals(Parent, NewDockSite))
            {
                UpdateBoundsRect(ARect);
            }
            else
            {
                BoundsRect = ARect;
            }

            if ((NewDockSite == null) || object.Equals(NewDockSite, Unit.NullDockSite))
            {
                Parent = null;
            }
        }

        /// <summary>
        /// The handler sees the drag object as a TDragDockObject (null if it is another kind) and
        /// may replace it; whatever it leaves is written back to DragObject.
        /// </summary>
        protected internal virtual void DoStartDock(ref TDragObject DragObject)
        {
            TDragDockObject DockObject;

            if (FOnStartDock != null)
            {
                DockObject = DragObject as TDragDockObject;
                FOnStartDock(this, ref DockObject);
                DragObject = DockObject;
            }
        }

        /// <summary>
        /// Offers the wheel to OnMouseWheel. An unhandled delta is added to the accumulator, and
        /// each full 120-unit notch fires OnMouseWheelDown for negative or OnMouseWheelUp for
        /// positive values. A delta of 240 fires up twice and leaves 0; -180 fires down once and
        /// leaves -60 for the next message. The return value comes from the last handler call.
        /// </summary>
        protected internal virtual bool DoMouseWheel(TShiftState Shift, int WheelDelta, TPoint MousePos)
        {
            bool IsNeg;
            bool Result = false;

            if (FOnMouseWheel != null)
            {
                FOnMouseWheel(this, Shift, WheelDelta, MousePos, ref Result);
            }

            if (!Result)
            {
                FWheelAccumulator += WheelDelta;
                while (System.Math.Abs(FWheelAccumulator) >= 120)
                {
                    IsNeg = FWheelAccumulator < 0;
                    // The magnitude drops by 120 here, and the sign is restored below, so -180
                    // leaves -60 rather than 60.
                    FWheelAccumulator = System.Math.Abs(FWheelAccumulator) - 120;
                    if (IsNeg)
                    {
                        if (FWheelAccumulator != 0)
                        {
                            FWheelAccumulator = -FWheelAccumulator;
                        }

                        Result = DoMouseWheelDown(Shift, MousePos);
                    }
                    else
                    {
                        Result = DoMouseWheelUp(Shift, MousePos);
                    }
                }
            }

            return Result;
        }

        /// <summary>
        /// The up and down hooks report the wheel as unhandled when no handler is set.
        /// </summary>
        protected internal virtual bool DoMouseWheelDown(TShiftState Shift, TPoint MousePos)
        {
            bool Result = false;
            if (FOnMouseWheelDown != null)
            {
                FOnMouseWheelDown(this, Shift, MousePos, ref Result);
            }

            return Result;
        }

        protected internal virtual bool DoMouseWheelUp(TShiftState Shift, TPoint MousePos)
        {
            bool Result = false;
            if (FOnMouseWheelUp != null)
            {
                FOnMouseWheelUp(this, Shift, MousePos, ref Result);
            }

            return Result;
        }

        protected internal virtual void DragCanceled()
        {
        }

        /// <summary>
        /// Without OnDragOver the control refuses drops. A handler starts with Accept set to true.
        /// </summary>
        protected internal virtual void DragOver(Object Source, int X, int Y, TDragState State, ref bool Accept)
        {
            Accept = false;
            if (FOnDragOver != null)
            {
                Accept = true;
                FOnDragOver(this, Source, X, Y, State, ref Accept);
            }
        }

        protected internal virtual void DoEndDrag(Object Target, int X, int Y)
        {
            if (FOnEndDrag != null)
            {
                FOnEndDrag(this, Target, X, Y);
            }
        }

        protected internal virtual void DoStartDrag(ref TDragObject DragObject)
        {
            if (FOnStartDrag != null)
            {
                FOnStartDrag(this, ref DragObject);
            }
        }

        /// <summary>
        /// Drawing and erasing both use DefaultDockImage; overrides can substitute a different dock
        /// image.
        /// </summary>
        protected internal virtual void DrawDragDockImage(TDragDockObject DragDockObject)
        {
            DefaultDockImage(DragDockObject, false);
        }

        protected internal virtual void EraseDragDockImage(TDragDockObject DragDockObject)
        {
            DefaultDockImage(DragDockObject, true);
        }

        /// <summary>
        /// The action comes from the link; with no link there is no action.
        /// </summary>
        protected internal virtual TBasicAction GetAction()
        {
            if (ActionLink != null)
            {
                return ActionLink.Action;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Metaclass used to create this control's action link.
        /// </summary>
        protected internal virtual TControlActionLink.MetaTControlActionLink GetActionLinkClass()
        {
            return TControlActionLink.MetaTControlActionLink.Instance;
        }

        /// <summary>
        /// Client origin in screen coordinates: the parent's origin plus this control's Left and
        /// Top. Parent origin (200,100), Left 10 and Top 5 give (210,105). It throws without a
        /// parent, so ClientToScreen and ScreenToClient need a parent chain.
        /// </summary>
        protected internal virtual TPoint GetClientOrigin()
        {
            TPoint Result;

            if (Parent == null)
            {
                throw EInvalidOperation.CreateFmt(EInvalidOperation.EInvalidOperationClass.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SParentRequired"), new Object[] {Name});
            }

            Result = Parent.ClientOrigin;
            Result.X = Result.X + FLeft;
            Result.Y = Result.Y + FTop;
            return Result;
        }

        /// <summary>
        /// A plain control has no border, so the client rect spans 0,0 to Width,Height.
        /// </summary>
        protected internal virtual TRect GetClientRect()
        {
            TRect Result;

            Result.Left = 0;
            Result.Top = 0;
            Result.Right = Width;
            Result.Bottom = Height;
            return Result;
        }

        /// <summary>
        /// Borrows the parent's DC, moves its origin to this control's top-left and clips it to
        /// this control's size, so drawing at 0,0 lands on the control. The caller releases it with
        /// the returned WindowHandle, as PaletteChanged does.
        /// </summary>
        protected internal virtual uint GetDeviceContext(ref uint WindowHandle)
        {
            uint Result;

            if (Parent == null)
            {
                throw EInvalidOperation.CreateFmt(EInvalidOperation.EInvalidOperationClass.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SParentRequired"), new Object[] {Name});
            }

            Result = Parent.GetDeviceContext(ref WindowHandle);
            Elrevia.Vcl.Windows.Unit.SetViewportOrgEx(Result, Left, Top, IntPtr.Zero);
            Elrevia.Vcl.Windows.Unit.IntersectClipRect(Result, 0, 0, Width, Height);
            return Result;
        }

        /// <summary>
        /// Same as the overload above, for a wrapped window handle.
        /// </summary>
        protected internal virtual uint GetDeviceContext(ref THwndWrapper WindowHandle)
        {
            uint Result;

            if (Parent == null)
            {
                throw EInvalidOperation.CreateFmt(EInvalidOperation.EInvalidOperationClass.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SParentRequired"), new Object[] {Name});
            }

            Result = Parent.GetDeviceContext(ref WindowHandle);
            Elrevia.Vcl.Windows.Unit.SetViewportOrgEx(Result, Left, Top, IntPtr.Zero);
            Elrevia.Vcl.Windows.Unit.IntersectClipRect(Result, 0, 0, Width, Height);
            return Result;
        }

        /// <summary>
        /// Picks the edge nearest MousePos. A point on or beyond an edge picks that edge directly.
        /// Inside, the smallest of the four distances wins, with ties going to the earlier of left,
        /// right, top and bottom. With Width 100 and Height 50, the point (10,30) has distances 10,
        /// 90, 30 and 20, so the result is alLeft.
        /// </summary>
        protected internal virtual TAlign GetDockEdge(TPoint MousePos)
        {
            TAlign Result = TAlign.alNone;
            int W = Width;
            int H = Height;

            if (MousePos.X <= 0)
            {
                Result = TAlign.alLeft;
            }
            else if (MousePos.X >= W)
            {
                Result = TAlign.alRight;
            }
            else if (MousePos.Y <= 0)
            {
                Result = TAlign.alTop;
            }
            else if (MousePos.Y >= H)
            {
                Result = TAlign.alBottom;
            }
            else
            {
                switch (MinIndex(MousePos.X, W - MousePos.X, MousePos.Y, H - MousePos.Y))
                {
                    case 0:
                        Result = TAlign.alLeft;
                        break;
                    case 1:
                        Result = TAlign.alRight;
                        break;
                    case 2:
                        Result = TAlign.alTop;
                        break;
                    case 3:
                        Result = TAlign.alBottom;
                        break;
                }
            }

            return Result;
        }

        /// <summary>
        /// Index of the first smallest value, because of the strict less-than; an empty or null
        /// array yields 0.
        /// </summary>
        private static int MinIndex(params double[] Data)
        {
            int Result = 0;
            int Count = (Data != null ? Data.Length : 0);
            int I;

            for (I = 1; I < Count; I++)
            {
                if (Data[I] < Data[Result])
                {
                    Result = I;
                }
            }

            return Result;
        }

        protected internal virtual bool GetEnabled()
        {
            return FEnabled;
        }

        /// <summary>
        /// Floating means the host site is an instance of the floating-site class's type.
        /// </summary>
        protected internal virtual bool GetFloating()
        {
            bool Result;

            if ((HostDockSite == null) || !FloatingDockSiteClass.InstanceType().IsInstanceOfType(HostDockSite))
            {
                Result = false;
            }
            else
            {
                Result = true;
            }

            return Result;
        }

        protected internal virtual TWinControl.MetaClass GetFloatingDockSiteClass()
        {
            return FFloatingDockSiteClass;
        }

        /// <summary>
        /// A plain control has no palette, and 0 makes PaletteChanged report false.
        /// </summary>
        protected internal virtual uint GetPalette()
        {
            return 0;
        }

        protected internal virtual TPopupMenu GetPopupMenu()
        {
            return FPopupMenu;
        }

        TPopupMenu IControl.GetPopupMenu()
        {
            return GetPopupMenu();
        }

        protected internal TDragMode GetDragMode()
        {
            return FDragMode;
        }

        TDragMode IControl.GetDragMode()
        {
            return GetDragMode();
        }

        /// <summary>
        /// After loading, an assigned action fills in only the properties that still have defaults,
        /// and the anchor rules skipped during loading are computed.
        /// </summary>
        protected internal virtual void Loaded()
        {
            TComponentHelper.Loaded(this);
            if (Action != null)
            {
                ActionChange(Action, true);
            }

            UpdateAnchorRules();
        }

        void IComponentVirtuals.Loaded()
        {
            Loaded();
        }

        /// <summary>
        /// Virtual hooks that raise the mouse events; derived controls override them to react
        /// before or instead of the handlers.
        /// </summary>
        protected internal virtual void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            if (FOnMouseDown != null)
            {
                FOnMouseDown(this, Button, Shift, X, Y);
            }
        }

        protected internal virtual void MouseMove(TShiftState Shift, int X, int Y)
        {
            if (FOnMouseMove != null)
            {
                FOnMouseMove(this, Shift, X, Y);
            }
        }

        protected internal virtual void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            if (FOnMouseUp != null)
            {
                FOnMouseUp(this, Button, Shift, X, Y);
            }
        }

        /// <summary>
        /// Clears this control's reference to a component being removed: its popup menu, action or
        /// host dock site. At most one of them is cleared per call.
        /// </summary>
        protected internal virtual void Notification(Component AComponent, TOperation Operation)
        {
            TComponentHelper.Notification(this, AComponent, Operation);
            if (Operation == TOperation.opRemove)
            {
                if (object.Equals(AComponent, PopupMenu))
                {
                    PopupMenu = null;
                }
                else if (object.Equals(AComponent, Action))
                {
                    Action = null;
                }
                else if (object.Equals(AComponent, FHostDockSite))
                {
                    FHostDockSite = null;
                }
            }
        }

        void IComponentVirtuals.Notification(Component AComponent, TOperation Operation)
        {
            Notification(AComponent, Operation);
        }

        /// <summary>
        /// Realizes this control's palette in a DC borrowed from the parent and repaints when
        /// entries changed. The old palette is then selected back and the DC released. Returns true
        /// only when a palette was realized.
        /// </summary>
        protected internal virtual bool PaletteChanged(bool Foreground)
        {
            uint DC;
            uint Palette;
            uint OldPalette;
            uint WindowHandle = 0;
            bool Result = false;

            if (Visible)
            {
                Palette = GetPalette();
                if (Palette != 0)
                {
                    DC = GetDeviceContext(ref WindowHandle);
                    // When not in the foreground, the palette is selected in background mode.
                    OldPalette = Elrevia.Vcl.Windows.Unit.SelectPalette(DC, Palette, (LongBool)(!Foreground ? -1 : 0));
                    if (Elrevia.Vcl.Windows.Unit.RealizePalette(DC) != 0)
                    {
                        Invalidate();
                    }

                    Elrevia.Vcl.Windows.Unit.SelectPalette(DC, OldPalette, (LongBool)(-1));
                    Elrevia.Vcl.Windows.Unit.ReleaseDC(WindowHandle, DC);
                    Result = true;
                }
            }

            return Result;
        }

        /// <summary>
        /// Streams the control in with csReadingState set, attaching the reader's windowed parent
        /// first. Afterwards the inherited properties are re-synced by sending the messages that
        /// the setters skip while reading.
        /// </summary>
        protected internal virtual void ReadState(TReader Reader)
        {
            FControlState = FControlState | TControlState.csReadingState;
            if (Reader.Parent is TWinControl)
            {
                Parent = Reader.Parent as TWinControl;
            }

            TComponentHelper.ReadState(this, Reader);
            FControlState = FControlState & ~TControlState.csReadingState;
            if (Parent != null)
            {
                Perform(Unit.CM_PARENTCOLORCHANGED, 0, 0);
                Perform(Unit.CM_PARENTFONTCHANGED, 0, 0);
                Perform(Unit.CM_PARENTSHOWHINTCHANGED, 0, 0);
                Perform(Unit.CM_SYSFONTCHANGED, 0, 0);
                Perform(Unit.CM_PARENTBIDIMODECHANGED, 0, 0);
            }
        }

        void IComponentVirtuals.ReadState(TReader Reader)
        {
            ReadState(Reader);
        }

        /// <summary>
        /// Asks the parent to re-run alignment with this control as the trigger.
        /// </summary>
        protected internal virtual void RequestAlign()
        {
            if (Parent != null)
            {
                Parent.AlignControl(this);
            }
        }

        /// <summary>
        /// SetBounds raises this after a real change outside loading.
        /// </summary>
        protected internal virtual void Resize()
        {
            if (FOnResize != null)
            {
                FOnResize(this);
            }
        }

        /// <summary>
        /// Walks from this control up through its parents and sends cancel mode to each form on the
        /// way, including this control if it is itself a form.
        /// </summary>
        protected internal void SendCancelMode(TControl Sender)
        {
            TControl Control = this;
            while (Control != null)
            {
                if (Control is TCustomForm)
                {
                    (Control as TCustomForm).SendCancelMode(Sender);
                }

                Control = Control.Parent;
            }
        }

        /// <summary>
        /// Wraps a message in CM_DOCKNOTIFICATION and performs it on the host dock site. This is
        /// skipped without a site, while a drag object exists, or while loading or destroying.
        /// </summary>
        protected internal void SendDockNotification(uint Msg, int WParam, int LParam)
        {
            TCMDockNotification Notification;
            TDockNotifyRec NotifyRec;

            if ((FHostDockSite != null) && (Unit.DragObject == null)
                && ((TComponentHelper.get_ComponentState(this) & (TComponentState.csLoading | TComponentState.csDestroying)) == 0))
            {
                NotifyRec = new TDockNotifyRec();
                NotifyRec.ClientMsg = Msg;
                NotifyRec.MsgWParam = WParam;
                NotifyRec.MsgLParam = LParam;
                Notification = new TCMDockNotification();
                Notification.Client = this;
                Notification.NotifyRec = NotifyRec;
                FHostDockSite.Perform(Unit.CM_DOCKNOTIFICATION, Notification.OriginalMessage.WParam, Notification.OriginalMessage.LParam);
            }
        }

        /// <summary>
        /// Turning AutoSize on applies it at once; turning it off keeps the current size.
        /// </summary>
        protected internal virtual void SetAutoSize(bool Value)
        {
            if (FAutoSize != Value)
            {
                FAutoSize = Value;
                if (Value)
                {
                    AdjustSize();
                }
            }
        }

        protected internal virtual void SetDragMode(TDragMode Value)
        {
            FDragMode = Value;
        }

        void IControl.SetDragMode(TDragMode Value)
        {
            SetDragMode(Value);
        }

        /// <summary>
        /// Sends CM_ENABLEDCHANGED only on a real change; its handler repaints.
        /// </summary>
        protected internal virtual void SetEnabled(bool Value)
        {
            if (FEnabled != Value)
            {
                FEnabled = Value;
                Perform(Unit.CM_ENABLEDCHANGED, 0, 0);
            }
        }

        /// <summary>
        /// Keeps the caption following the name. The text is updated only with csSetCaption set,
        /// when neither this control nor an owning control is loading, and while the text still
        /// equals the old name. A control named Button1 with caption Button1, renamed to OK, gets
        /// the caption OK; after the caption has been edited, renames leave it alone.
        /// </summary>
        protected internal virtual void SetName(string Value)
        {
            bool ChangeText;

            if (((ControlStyle & TControlStyle.csSetCaption) == 0)
                || ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) != 0)
                || (Elrevia.Delphi.System.Unit.WStrCmp(Name, Text) != 0)
                || ((TComponentHelper.get_Owner(this) != null) && (TComponentHelper.get_Owner(this) is TControl)
                && ((TComponentHelper.get_ComponentState(TComponentHelper.get_Owner(this) as TControl) & TComponentState.csLoading) != 0)))
            {
                // The decision is made before renaming because the comparison needs the old name.
                ChangeText = false;
            }
            else
            {
                ChangeText = true;
            }

            TComponentHelper.SetName(this, Value);
            if (ChangeText)
            {
                Text = Value;
            }
        }

        void IComponentVirtuals.SetName(string Value)
        {
            SetName(Value);
        }

        /// <summary>
        /// Moves the control to another parent. Making it its own parent throws. The old parent
        /// removes it, the new one inserts it, and the anchor rules are taken against the new
        /// parent. The same parent does nothing.
        /// </summary>
        protected internal virtual void SetParent(TWinControl AParent)
        {
            if (!object.Equals(FParent, AParent))
            {
                if (object.Equals(AParent, this))
                {
                    throw new EInvalidOperation(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SControlParentSetToSelf"));
                }

                if (FParent != null)
                {
                    FParent.RemoveControl(this);
                }

                if (AParent != null)
                {
                    AParent.InsertControl(this);
                    UpdateAnchorRules();
                }
            }
        }

        /// <summary>
        /// Switching to inherited bidi mode pulls in the parent's mode at once, unless there is no
        /// parent or the control is being read.
        /// </summary>
        protected internal virtual void SetParentBiDiMode(bool Value)
        {
            if (FParentBiDiMode != Value)
            {
                FParentBiDiMode = Value;
                if ((FParent != null) && ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0))
                {
                    Perform(Unit.CM_PARENTBIDIMODECHANGED, 0, 0);
                }
            }
        }

        /// <summary>
        /// An explicit bidi mode stops inheriting from the parent.
        /// </summary>
        protected internal virtual void SetBiDiMode(Classes.TBiDiMode Value)
        {
            if (FBiDiMode != Value)
            {
                FBiDiMode = Value;
                FParentBiDiMode = false;
                Perform(Unit.CM_BIDIMODECHANGED, 0, 0);
            }
        }

        /// <summary>
        /// Topmost moves the control to the end of the parent's list; otherwise it moves to index
        /// 0.
        /// </summary>
        protected internal virtual void SetZOrder(bool TopMost)
        {
            if (FParent != null)
            {
                if (TopMost)
                {
                    SetZOrderPosition(FParent.FControls.Count - 1);
                }
                else
                {
                    SetZOrderPosition(0);
                }
            }
        }

        /// <summary>
        /// Writes the bounds without SetBounds, so no constraints, invalidation, alignment or
        /// Resize run; only the anchor rules are refreshed.
        /// </summary>
        protected internal void UpdateBoundsRect(TRect R)
        {
            FLeft = R.Left;
            FTop = R.Top;
            FWidth = R.Right - R.Left;
            FHeight = R.Bottom - R.Top;
            UpdateAnchorRules();
        }

        /// <summary>
        /// Empty hook, called by SetVisible before the flag changes.
        /// </summary>
        protected internal virtual void VisibleChanging()
        {
        }
        
        /// <summary>
        /// Tears the control down once. It informs Application, then leaves a dock site that is not
        /// itself being destroyed (undocking, detaching and docking into NullDockSite), or else
        /// just detaches from its parent. The owned link, constraints and font are freed before the
        /// base disposal.
        /// </summary>
        public new virtual void Dispose()
        {
            if (!(Disposed_))
            {
                Elrevia.Vcl.Forms.Unit.Application.ControlDestroyed(this);
                if (((FHostDockSite != null) 
                    && ((TComponentHelper.get_ComponentState(FHostDockSite) & TComponentState.csDestroying) == 0))) 
                {
                    FHostDockSite.RemoveFreeNotification(this);
                    FHostDockSite.UndockClient(null, this);
                    SetParent(null);
                    Dock(Unit.NullDockSite, BoundsRect);
                    FHostDockSite = null;
                }
                else
                {
                    SetParent(null);
                }
                
                FActionLink?.Free();
                FActionLink = null;
                FConstraints?.Free();
                FFont?.Free();
                base.Dispose();
                Disposed_ = true;
            }
        }
        
        /// <summary>
        /// Starts dragging this control; a form may only be dragged for docking. Dock sizes are
        /// recorded first so the undock size reflects the current state.
        /// </summary>
        public void BeginDrag(bool Immediate, int Threshold = -1)
        {
            if (this is TCustomForm)
            {
                if (DragKind != TDragKind.dkDock)
                {
                    throw new Elrevia.Vcl.Classes.EInvalidOperation(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SCannotDragForm"));
                }
            }
            
            CalcDockSizes();
            // Proceeds only when nothing is being dragged or the FlagControl marker set by EndDrag
            // is in place.
            if (((Unit.DragControl == null) || (object.Equals(Unit.DragControl, Unit.FlagControl)))) 
            {
                Unit.DragControl = null;
                // A held left button is released with a synthetic WM_LBUTTONUP at the cursor
                // before the drag begins.
                if ((ControlState & TControlState.csLButtonDown) != 0) 
                {
                    TPoint P;
                    Elrevia.Vcl.Windows.Unit.GetCursorPos(out P);
                    Perform(Elrevia.Vcl.Messages.Unit.WM_LBUTTONUP, 0, Elrevia.Vcl.WinUtils.Unit.PointToLParam(
                        ScreenToClient(P)));
                }
                
                // A negative threshold means the mouse's drag threshold.
                if ((Threshold < 0))
                {
                    Threshold = Unit.Mouse.DragThreshold;
                }
                
                if (!(object.Equals(Unit.DragControl, Unit.FlagControl)))
                {
					Unit.DragInitControl(this, Immediate, Threshold);
                }
            }
        }
        
        public void BringToFront()
        {
            SetZOrder(true);
        }
        
        /// <summary>
        /// Adds the client origin: with origin (210,105), the client point (5,5) becomes (215,110).
        /// </summary>
        public TPoint ClientToScreen(TPoint Point)
        {
            TPoint Result;
            
            TPoint P;
            
            P = ClientOrigin;
            Result.X = (Point.X + P.X);
            Result.Y = (Point.Y + P.Y);
            return Result;
        }
        
        /// <summary>
        /// Converts from this control's client coordinates to AParent's, which defaults to the
        /// direct parent. The result adds this control's Left and Top plus those of each ancestor
        /// from Parent up to AParent, skipping any ancestor without a parent of its own. It throws
        /// when there is no parent or when AParent is not in the chain.
        /// </summary>
        public TPoint ClientToParent(TPoint Point, TWinControl AParent = null)
        {
            TWinControl P;
            TPoint Result;
            
            if ((AParent == null))
            {
                AParent = Parent;
            }
            
            if ((AParent == null)) 
            {
                throw EInvalidOperation.CreateFmt(EInvalidOperation.EInvalidOperationClass.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SParentRequired"), new Object[] {Name});
            }
            
            Result = Point;
            Result.X = (Result.X + Left);
            Result.Y = (Result.Y + Top);
            P = Parent;
            while ((P != null))
            {
                if ((P.Parent != null))
                {
                    Result.X = (Result.X + P.Left);
                    Result.Y = (Result.Y + P.Top);
                }
                
                if ((P.Equals(AParent))) 
                {
                    break;
                }
                
                P = P.Parent;
            }
            
            if ((P == null))
            {
                throw EInvalidOperation.CreateFmt(EInvalidOperation.EInvalidOperationClass.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SParentGivenNotAParent"),  new Object[] {Name});
            }
            
            return Result;
        }
		
        /// <summary>
        /// Default processing for text messages. WM_GETTEXT copies at most TextMax - 1 characters
        /// and returns the count, so "Hello" with TextMax 4 gives 3 and "Hel". WM_GETTEXTLENGTH
        /// reports the length. WM_SETTEXT stores the text and notifies a host dock site. Other
        /// messages get no processing here.
        /// </summary>
        public virtual void DefaultHandler(ref Object Message)
        {
            TMessage UMessage;
            TWMGetText GetText;
            TWMSetText SetTextMsg;

			UMessage = Elrevia.Vcl.Messages.Unit.UnwrapMessage(Message);
            switch (UMessage.Msg) 
            {
                case Elrevia.Vcl.Messages.Unit.WM_GETTEXT: 
                {
                    GetText = new TWMGetText(UMessage);
                    GetText.Result = Elrevia.Vcl.Math.Unit.Min((FText != null ? FText.Length : 0), GetText.TextMax - 1);
					GetText.Text = Elrevia.Delphi.System.Unit.Copy(FText, 1, GetText.Result);
                    break;
                }
                case Elrevia.Vcl.Messages.Unit.WM_GETTEXTLENGTH: 
                {
                    UMessage.Result = (FText != null ? FText.Length : 0);
                    break;
                }
                case Elrevia.Vcl.Messages.Unit.WM_SETTEXT: 
   				{
                    SetTextMsg = new TWMSetText(UMessage);
                    FText = SetTextMsg.Text;
                    SendDockNotification(Elrevia.Vcl.Messages.Unit.WM_SETTEXT, UMessage.WParam, UMessage.LParam);
                    break;
                }
            }
        }
        
        /// <summary>
        /// True for right-button and mouse-move messages when the control sets csDesignInteractive;
        /// otherwise false.
        /// </summary>
        public virtual bool DesignWndProc(ref TMessage Message)
        {
            bool Result;

			if (((ControlStyle & TControlStyle.csDesignInteractive) != 0) 
                && ((Message.Msg == Elrevia.Vcl.Messages.Unit.WM_RBUTTONDOWN) 
                || (Message.Msg == Elrevia.Vcl.Messages.Unit.WM_RBUTTONUP) 
                || (Message.Msg == Elrevia.Vcl.Messages.Unit.WM_MOUSEMOVE) 
                || (Message.Msg == Elrevia.Vcl.Messages.Unit.WM_RBUTTONDBLCLK)))
            {
                Result = true;
            }
			else
			{
				Result = false;
			}
                
            return Result;
        }
        
        /// <summary>
        /// True while this control is the global drag control.
        /// </summary>
        public bool Dragging()
        {
            return object.Equals(Unit.DragControl, this);
        }
        
        public virtual void DragDrop(Object Source, int X, int Y)
        {
            if ((FOnDragDrop != null))
            {
				FOnDragDrop(this, Source, X, Y);
            }
        }
        
        /// <summary>
        /// Adjusts DrawText flags for right-to-left alignment. An explicit DT_RIGHT is removed, and
        /// text that is neither right-aligned nor centered gets DT_RIGHT, mirroring the horizontal
        /// alignment. The reading-order flag is then added.
        /// </summary>
        public int DrawTextBiDiModeFlags(int Flags)
        {
            int Result;
            
            Result = Flags;
            if (UseRightToLeftAlignment())
            {
				if ((Result & Elrevia.Vcl.Windows.Unit.DT_RIGHT) == Elrevia.Vcl.Windows.Unit.DT_RIGHT)
				{
					Result = (Result & ~(Elrevia.Vcl.Windows.Unit.DT_RIGHT));
				}
				else if ((Result & Elrevia.Vcl.Windows.Unit.DT_CENTER) != Elrevia.Vcl.Windows.Unit.DT_CENTER)
				{
						Result = (Result | Elrevia.Vcl.Windows.Unit.DT_RIGHT);
				}
            }
            
			Result = (Result | DrawTextBiDiModeFlagsReadingOnly());
            return Result;
        }
        
        public int DrawTextBiDiModeFlagsReadingOnly()
        {
            int Result;
            
            if ((UseRightToLeftReading())) 
            {
                Result = Elrevia.Vcl.Windows.Unit.DT_RTLREADING;
            }
			else
			{
                Result = 0;
			}
                
            return Result;
        }
        
		/// <summary>
		/// Enabled goes through the virtual GetEnabled and SetEnabled, so derived classes can
		/// change both directions.
		/// </summary>
		public bool Enabled
		{
			get { return GetEnabled(); }
			set { SetEnabled(value); }
		}
		
		public bool stored_Enabled()
        {
            return IsEnabledStored();
        }
        
        /// <summary>
        /// Finishes the current drag of this control. If no drag is running at all, DragControl is
        /// set to the FlagControl marker that BeginDrag checks.
        /// </summary>
        public void EndDrag(bool Drop)
        {
            if (Dragging()) 
            {
                Unit.DragDone(Drop);
            }
			else if ((Unit.DragControl == null)) 
            {
                Unit.DragControl = Unit.FlagControl;
            }
        }
        
        /// <summary>
        /// Plain controls report left-justified content; derived controls override this.
        /// </summary>
        public virtual TAlignment GetControlsAlignment()
        {
            return TAlignment.taLeftJustify;
        }
        
        public virtual TDragImageList GetDragImages()
        {
            return null;
        }
        
        /// <summary>
        /// The streaming parent of a control is its windowed parent.
        /// </summary>
        public virtual System.ComponentModel.Component GetParentComponent()
        {
            return Parent;
        }
        
        public virtual bool HasParent()
        {
            return (FParent != null);
        }
        
        public void Hide()
        {
            Visible = false;
        }
        
        /// <summary>
        /// Lets a linked action refresh the properties it controls.
        /// </summary>
        public virtual void InitiateAction()
        {
            if (ActionLink != null) 
            {
                ActionLink.Update();
            }
        }

        /// <summary>
        /// Invalidates using the control's own opacity.
        /// </summary>
        public virtual void Invalidate()
        {
            InvalidateControl(Visible, (ControlStyle & TControlStyle.csOpaque) != 0);
        }

		/// <summary>
		/// Routes wheel messages to the parent form's handler. A form itself, or a control without
		/// a form, performs CM_MOUSEWHEEL on itself and keeps its result.
		/// </summary>
		public virtual void MouseWheelHandler(ref TMessage Message)
        {
			TCustomForm form = Elrevia.Vcl.Forms.Unit.GetParentForm(this, true);
			if ((form != null) && !(object.Equals(form, this)))
				form.MouseWheelHandler(ref Message);
			else
				Message.Result = Perform(Unit.CM_MOUSEWHEEL, Message.WParam, Message.LParam);
        }
        
        /// <summary>
        /// Right-to-left requires a Middle East locale and any bidi mode other than bdLeftToRight.
        /// </summary>
        public bool IsRightToLeft()
        {
            bool Result;
            
            if (!(Elrevia.Vcl.SysUtils.Unit.SysLocale.MiddleEast) || (BiDiMode == Elrevia.Vcl.Classes.TBiDiMode.bdLeftToRight))
            {
				Result = false;
            }
			else
			{
				Result = true;
			}
            
            return Result;
        }
        
        /// <summary>
        /// Docks into NewDockSite in code, or floats when the target is null or NullDockSite.
        /// Floating takes its screen position from the dock manager's bounds for this control, or
        /// from Left and Top converted through the parent, and sizes itself with the undock size.
        /// Docking records dock sizes, asks the current host to let go, and drops a temporary
        /// TDragDockObject on the new site. Returns false when the current host refuses to undock.
        /// </summary>
        public bool ManualDock(TWinControl NewDockSite, 
            TControl DropControl = null, TAlign ControlSide = TAlign.alNone)
        {
            TDragDockObject DragDockObject;
            bool Result;
            int WindowHandle;
            TRect R = default(TRect);
            TPoint[] Points;
            
            if ((((NewDockSite == null) || object.Equals(NewDockSite, Unit.NullDockSite))))
            {
                if (((HostDockSite != null) && (HostDockSite.UseDockManager && (HostDockSite.DockManager != null))))
                {
					HostDockSite.DockManager.GetControlBounds(this, out R);
                    Points = new TPoint[] { R.TopLeft, R.BottomRight };
                    // MapWindowPoints with 0 as the target turns the host's client coordinates
                    // into screen coordinates.
                    Elrevia.Vcl.Windows.Unit.MapWindowPoints(HostDockSite.Handle, 0, Points, 2);
                    R.Left = Points[0].X;
                    R.Top = Points[0].Y;
                    R.Right = Points[1].X;
                    R.Bottom = Points[1].Y;
                }
				else
				{
					R.Left = Left;
					R.Top = Top;
					if ((Parent != null))
					{
						R.TopLeft = Parent.ClientToScreen(R.TopLeft);
                    }
				}
                
                R = Elrevia.Vcl.Types.Unit.Bounds(R.Left, R.Top, UndockWidth, UndockHeight);
                Result = ManualFloat(R);
            }
            else
            {
				CalcDockSizes();
                if (((HostDockSite != null) && !(HostDockSite.DoUnDock(NewDockSite, this)))) 
                {
                    Result = false;
                }
				else
				{
					Result = true;
				}
                
                if ((Result))
                {
                    DragDockObject = new TDragDockObject(this);
                    try
                    {
                        if ((HostDockSite != null)) 
                        {
                            WindowHandle = (int)HostDockSite.Handle;
                        }
						else
						{
							WindowHandle = 0;
						}
                            
                        // The drop rectangle is the control's current bounds, in screen
                        // coordinates when it has a host window.
                        R = BoundsRect;
                        if ((WindowHandle != 0)) 
                        {
                            Points = new TPoint[] { R.TopLeft, R.BottomRight };
                            Elrevia.Vcl.Windows.Unit.MapWindowPoints((UInt32)(WindowHandle), 0, Points, 2);
                            R.Left = Points[0].X;
                            R.Top = Points[0].Y;
                            R.Right = Points[1].X;
                            R.Bottom = Points[1].Y;
                        }
                        
                        DragDockObject.FDragTarget = NewDockSite;
                        DragDockObject.FDropAlign = ControlSide;
                        DragDockObject.FDropOnControl = DropControl;
                        DragDockObject.DockRect = R;
                        Points = new TPoint[] { R.TopLeft };
                        // The drop point is then converted from screen coordinates into the new
                        // site's client coordinates.
                        Elrevia.Vcl.Windows.Unit.MapWindowPoints(0, NewDockSite.Handle, Points, 1);
                        R.Left = Points[0].X;
                        R.Top = Points[0].Y;
                        NewDockSite.DockDrop(DragDockObject, R.Left, R.Top);
                    }
                    finally
                    {
                        // The temporary drag object is freed even if DockDrop throws.
                        DragDockObject.Free();
                    }
                }
            }
            
            return Result;
        }
        
        /// <summary>
        /// Floats the control at ScreenPos after the host agrees to undock. With a floating site,
        /// the control fills the site's client area from 0,0. If no site could be created, Dock is
        /// called with a null site and the screen rectangle.
        /// </summary>
        public bool ManualFloat(TRect ScreenPos)
        {
            TWinControl FloatingSite;
            bool Result;
            
            if (((HostDockSite != null) && !(HostDockSite.DoUnDock(null, this)))) 
            {
                Result = false;
            }
			else
			{
				Result = true;
			}
                
            if (((Result))) 
            {
                FloatingSite = CreateFloatingDockSite(ScreenPos);
                if ((FloatingSite != null)) 
                {
                    Dock(FloatingSite, Elrevia.Vcl.Types.Unit.Rect(0, 0, FloatingSite.ClientWidth, FloatingSite.ClientHeight));
                }
                else
                {
                    Dock(FloatingSite, ScreenPos);
                }
            }
            
            return Result;
        }
                
        /// <summary>
        /// Sends a message synchronously through the window procedure, with Result starting at 0.
        /// This overload writes the handler's WParam and LParam back into the object message.
        /// </summary>
        public int Perform(UInt32 Msg, TCMObjectMsg AObjectMsg)
        {
            TMessage Message = new TMessage(Msg, AObjectMsg.OriginalMessage.WParam, AObjectMsg.OriginalMessage.LParam);
            Message.Result = 0;
            if (!(this.Equals(null)))
            {
                get_WindowProc()(ref Message);
            }
			
			AObjectMsg.OriginalMessage.WParam = Message.WParam;
            AObjectMsg.OriginalMessage.LParam = Message.LParam;
            
            return Message.Result;
        }
        
        /// <summary>
        /// Synchronous send through FWindowProc. It returns the handler's Result, or 0 if the
        /// handler set none.
        /// </summary>
        public int Perform(UInt32 Msg, int WParam, int LParam)
        {
            TMessage Message = new TMessage(Msg, WParam, LParam);
            Message.Result = 0;
            if (!(this.Equals(null)))
            {
                get_WindowProc()(ref Message);
            }
            
            return Message.Result;
        }
        
        /// <summary>
        /// Marshals the boxed structure into unmanaged memory, passes its address as LParam, then
        /// reads the possibly changed structure back. The memory is cleaned up and freed even on
        /// failure.
        /// </summary>
        public int Perform(UInt32 Msg, int WParam, ref Object LParam)
        {
            int Result;
            IntPtr mem = Elrevia.Vcl.Windows.Unit.LocalAlloc(0, Marshal.SizeOf(LParam));
            
            try
            {
                Marshal.StructureToPtr(LParam, mem, false);
                Result = Perform(Msg, WParam, (int)mem);
                LParam = Marshal.PtrToStructure(mem, LParam.GetType());
            }
            finally
            {
                Marshal.DestroyStructure(mem, LParam.GetType());
                Elrevia.Vcl.Windows.Unit.LocalFree(mem);
            }
            
            return Result;
        }
        
        /// <summary>
        /// Passes the string as an unmanaged buffer address in LParam and frees the buffer
        /// afterwards.
        /// </summary>
        public int Perform(UInt32 Msg, int WParam, string LParam)
        {
            IntPtr mem;
            
            mem = Elrevia.Vcl.Windows.Unit.LocalStringAuto(LParam);
            try
            {
                return Perform(Msg, WParam, (int)mem);
            }
            finally
            {
                if (mem != IntPtr.Zero) Elrevia.Vcl.Windows.Unit.LocalFree(mem);
            }
        }
        
        /// <summary>
        /// Passes a buffer of BufLen characters for the handler to fill, with BufLen written into
        /// its first 16 bits before the call. With ResultIsLen, the result gives the number of
        /// characters to read back; otherwise the string is read up to its terminator.
        /// </summary>
        public int Perform(UInt32 Msg, int WParam, ref string LParam, UInt32 BufLen, bool ResultIsLen = false)
        {
            IntPtr mem;
            int Result;
            
            mem = Elrevia.Vcl.Windows.Unit.LocalAlloc(0, (int)((Int32)(BufLen) * (long)Marshal.SystemDefaultCharSize));
            try
            {
                Marshal.WriteInt16(mem, 0, (short)BufLen);
                Result = Perform(Msg, WParam, (int)mem);
                if ((ResultIsLen))
                {
                    LParam = Marshal.PtrToStringAuto(mem, Result);
                }
				else
				{
					LParam = Marshal.PtrToStringAuto(mem);
				}
            }
            finally
            {
                Elrevia.Vcl.Windows.Unit.LocalFree(mem);
            }
            
            return Result;
        }

        public void Refresh()
        {
            Repaint();
        }
        
        /// <summary>
        /// Repaints at once, under the same visibility and parent-handle conditions as
        /// InvalidateControl. An opaque control is painted straight into the parent's DC, clipped
        /// to its bounds and without erasing. Others are invalidated and the parent window is
        /// updated.
        /// </summary>
        public virtual void Repaint()
        {
            uint DC;
            if (Visible 
                || (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) 
                && ((ControlStyle & TControlStyle.csNoDesignVisible) == 0)))
            {
                if ((Parent != null) && Parent.HandleAllocated())
                {
                    if ((ControlStyle & TControlStyle.csOpaque) != 0)
                    {
                        DC = Elrevia.Vcl.Windows.Unit.GetDC(Parent.Handle);
                        try
                        {
                            Elrevia.Vcl.Windows.Unit.IntersectClipRect(DC, Left, Top, 
                                (Left + Width), (Top + Height));
                            Parent.PaintControls(DC, this);
                        }
                        finally
                        {
                            Elrevia.Vcl.Windows.Unit.ReleaseDC(Parent.Handle, DC);
                        }
                    }
                    else
                    {
                        Invalidate();
                        Update();
                    }
                }
            }
        }
        
        /// <summary>
        /// Puts this control where Control is docked, then docks Control into NewDockSite. When
        /// Control's host has a dock manager, or Control is not docked, the manager is marked as
        /// replacing and this control docks into the old site at alTop (or floats when there is
        /// none). The mark is cleared even on failure, and then Control is docked. Otherwise the
        /// host's DockReplaceDockClient does the work.
        /// </summary>
        public bool ReplaceDockedControl(TControl Control, TWinControl NewDockSite, TControl DropControl, TAlign ControlSide)
        {
            TWinControl OldSite;
            bool Result = false;
            
            if ((Control.HostDockSite == null) || (Control.HostDockSite.UseDockManager && (Control.HostDockSite.DockManager != null)))
            {
                OldSite = Control.HostDockSite;
                if (OldSite != null)
                {
					OldSite.DockManager.SetReplacingControl(Control);
                }
                
                try
                {
					ManualDock(OldSite, null, TAlign.alTop);
                }
                finally
                {
                    if (OldSite != null)
                    {
						OldSite.DockManager.SetReplacingControl(null);
                    }
                }
                
                Result = Control.ManualDock(NewDockSite, DropControl, ControlSide);
            }
            else if ((Control.HostDockSite != null))
            {
                Result = Control.HostDockSite.DockReplaceDockClient(Control, NewDockSite, DropControl, ControlSide, this);
            }
            
            return Result;
        }
        
        /// <summary>
        /// Streaming attaches a parent only when it is a TWinControl different from the current
        /// one.
        /// </summary>
        public virtual void SetParentComponent(System.ComponentModel.Component Value)
        {
            if (!(object.Equals(Parent, Value)) && (Value is TWinControl))
            {
                SetParent((TWinControl)Value);
            }
        }

        /// <summary>
        /// Inverse of ClientToScreen.
        /// </summary>
        public TPoint ScreenToClient(TPoint Point)
        {
            TPoint Result;
            TPoint P;
            
            P = ClientOrigin;
            Result.X = (Point.X - P.X);
            Result.Y = (Point.Y - P.Y);
            return Result;
        }
        
        /// <summary>
        /// Inverse of ClientToParent: the same offsets are subtracted, with the same exceptions.
        /// </summary>
        public TPoint ParentToClient(TPoint Point, TWinControl AParent = null)
        {
            TWinControl P;
            TPoint Result;
            
            if ((AParent == null))
            {
                AParent = Parent;
            }
            
            if ((AParent == null)) 
            {
                throw EInvalidOperation.CreateFmt(EInvalidOperation.EInvalidOperationClass.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SParentRequired"), new Object[] {Name});
            }
			
			Result = Point;
            Result.X = (Result.X - Left);
            Result.Y = (Result.Y - Top);
            P = Parent;
            while ((P != null))
            {
                if ((P.Parent != null))
                {
                    Result.X = (Result.X - P.Left);
                    Result.Y = (Result.Y - P.Top);
                }
                
                if ((P.Equals(AParent))) 
                {
                    break;
                }
                
                P = P.Parent;
            }
            
            if ((P == null))
            {
                throw EInvalidOperation.CreateFmt(EInvalidOperation.EInvalidOperationClass.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SParentGivenNotAParent"),  new Object[] {Name});
            }
                    
            return Result;
        }
        
        public void SendToBack()
        {
            SetZOrder(false);
        }
                
        /// <summary>
        /// Central resize path. Position is taken as given, while CheckNewSize may alter or veto
        /// the size; a veto or an unchanged rectangle does nothing. Otherwise the old area is
        /// invalidated with erase and the fields are stored. The anchor rules are refreshed, the
        /// new area invalidated, and WM_WINDOWPOSCHANGED performed so constraint and dock-size
        /// bookkeeping run. The parent then realigns, and OnResize fires unless loading.
        /// </summary>
        public virtual void SetBounds(int ALeft, int ATop, int AWidth, int AHeight)
        {
            if ((CheckNewSize(ref AWidth, ref AHeight)))
            {
                if ((ALeft != FLeft) || (ATop != FTop) || (AWidth != FWidth) || (AHeight != FHeight))
                {
                    InvalidateControl(Visible, false);
                    FLeft = ALeft;
                    FTop = ATop;
                    FWidth = AWidth;
                    FHeight = AHeight;
                    UpdateAnchorRules();
                    Invalidate();
                    Perform(Elrevia.Vcl.Messages.Unit.WM_WINDOWPOSCHANGED, 0, 0);
                    RequestAlign();
                    if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                    {
                        Resize();
                    }
                }
            }
        }
		
		/// <summary>
		/// Sets the text through WM_SETTEXT, then sends CM_TEXTCHANGED even when the text is
		/// unchanged, unlike SetText.
		/// </summary>
		public void SetTextBuf(string Buffer)
        {
            Perform(Elrevia.Vcl.Messages.Unit.WM_SETTEXT, 0, Buffer);
            Perform(Unit.CM_TEXTCHANGED, 0, 0);
        }
        
        /// <summary>
        /// Asks the parent to show this control, then makes it visible unless it is at design time
        /// without csNoDesignVisible.
        /// </summary>
        public void Show()
        {
            if (Parent != null)
            {
				Parent.ShowControl(this);
            }
            
            if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) 
                || ((ControlStyle & TControlStyle.csNoDesignVisible) != 0))
            {
                Visible = true;
            }
        }
        
        /// <summary>
        /// A plain control has no window of its own, so updating means updating the parent.
        /// </summary>
        public virtual void Update()
        {
            if (Parent != null)
            {
                Parent.Update();
            }
        }
        
        /// <summary>
        /// Right-to-left alignment needs a Middle East locale and exactly bdRightToLeft.
        /// </summary>
        public virtual bool UseRightToLeftAlignment()
        {
            bool Result;
            
            if (!(Elrevia.Vcl.SysUtils.Unit.SysLocale.MiddleEast) || !(BiDiMode == Elrevia.Vcl.Classes.TBiDiMode.bdRightToLeft)) 
            {
                Result = false;
            }
			else
			{
				Result = true;
			}
                
            return Result;
        }
        
        public bool UseRightToLeftReading()
        {
            bool Result;
            
            if (!(Elrevia.Vcl.SysUtils.Unit.SysLocale.MiddleEast) || (BiDiMode == Elrevia.Vcl.Classes.TBiDiMode.bdLeftToRight))
            {
                Result = false;
            }
			else
			{
				Result = true;
			}
            
            return Result;
        }
        
        /// <summary>
        /// The scroll bar moves to the left for bdRightToLeft and bdRightToLeftNoAlign under a
        /// Middle East locale.
        /// </summary>
        public bool UseRightToLeftScrollBar()
        {
            bool Result;
            
            Result = false;
			if (Elrevia.Vcl.SysUtils.Unit.SysLocale.MiddleEast)
            {
				Elrevia.Vcl.Classes.TBiDiMode b = BiDiMode;
				if ((b == Elrevia.Vcl.Classes.TBiDiMode.bdRightToLeft) || (b == Elrevia.Vcl.Classes.TBiDiMode.bdRightToLeftNoAlign))
				{
					Result = true;
				}
			}
                
            return Result;
        }

        /// <summary>
        /// The link is stored without hooking or freeing the previous one; Dispose frees whichever
        /// link it holds.
        /// </summary>
        protected internal TControlActionLink ActionLink
        {
            get { return FActionLink; }
            set { FActionLink = value; }
        }

        protected internal bool AutoSize
        {
            get { return FAutoSize; }
            set { SetAutoSize(value); }
        }

        /// <summary>
        /// Caption and Text are the same value, backed by FText through GetText and SetText.
        /// </summary>
        protected internal string Caption
        {
            get { return GetText(); }
            set { SetText(value); }
        }

        protected internal bool stored_Caption()
        {
            return IsCaptionStored();
        }

        protected internal bool DesktopFont
        {
            get { return FDesktopFont; }
            set { SetDesktopFont(value); }
        }

        protected internal TDragKind DragKind
        {
            get { return FDragKind; }
            set { FDragKind = value; }
        }

        protected internal TCursor DragCursor
        {
            get { return FDragCursor; }
            set { FDragCursor = value; }
        }

        protected internal TDragMode DragMode
        {
            get { return GetDragMode(); }
            set { SetDragMode(value); }
        }

        /// <summary>
        /// Streamed through the IsControl pseudo-property rather than as a regular property.
        /// </summary>
        protected internal bool IsControl
        {
            get { return FIsControl; }
            set { FIsControl = value; }
        }

        /// <summary>
        /// Reads and sets the global capture control.
        /// </summary>
        protected internal bool MouseCapture
        {
            get { return GetMouseCapture(); }
            set { SetMouseCapture(value); }
        }

        protected internal bool ParentBiDiMode
        {
            get { return FParentBiDiMode; }
            set { SetParentBiDiMode(value); }
        }

        protected internal bool ParentColor
        {
            get { return FParentColor; }
            set { SetParentColor(value); }
        }

        protected internal bool ParentFont
        {
            get { return FParentFont; }
            set { SetParentFont(value); }
        }

        protected internal bool ParentShowHint
        {
            get { return FParentShowHint; }
            set { SetParentShowHint(value); }
        }

        protected internal TPopupMenu PopupMenu
        {
            get { return FPopupMenu; }
            set { SetPopupMenu(value); }
        }

        /// <summary>
        /// Written by the position and size setters and by streaming; ChangeScale reads it and then
        /// clears it.
        /// </summary>
        protected internal TScalingFlags ScalingFlags
        {
            get { return FScalingFlags; }
            set { FScalingFlags = value; }
        }

        protected internal string Text
        {
            get { return GetText(); }
            set { SetText(value); }
        }

        protected internal int WheelAccumulator
        {
            get { return FWheelAccumulator; }
            set { FWheelAccumulator = value; }
        }

        /// <summary>
        /// Reads and writes FText raw, bypassing the virtual text methods and CM_TEXTCHANGED.
        /// </summary>
        protected internal string WindowText
        {
            get { return FText; }
            set { FText = value; }
        }

        /// <summary>
        /// Event accessors are synchronized on the instance. Adding replaces the stored handler
        /// instead of combining, so each event holds at most one handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TCanResizeEvent get_OnCanResize()
        {
            return FOnCanResize;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnCanResize(TCanResizeEvent Value)
        {
            FOnCanResize = Value;
        }

        [Browsable(false)]
        protected internal event TCanResizeEvent OnCanResize
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnCanResize(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if ((object)get_OnCanResize() == (object)value) set_OnCanResize(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TNotifyEvent get_OnClick()
        {
            return FOnClick;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnClick(TNotifyEvent Value)
        {
            FOnClick = Value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal bool stored_OnClick()
        {
            return IsOnClickStored();
        }

        [Browsable(false)]
        protected internal event TNotifyEvent OnClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnClick(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if ((object)get_OnClick() == (object)value) set_OnClick(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TConstrainedResizeEvent get_OnConstrainedResize()
        {
            return FOnConstrainedResize;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnConstrainedResize(TConstrainedResizeEvent Value)
        {
            FOnConstrainedResize = Value;
        }

        [Browsable(false)]
        protected internal event TConstrainedResizeEvent OnConstrainedResize
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnConstrainedResize(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if ((object)get_OnConstrainedResize() == (object)value) set_OnConstrainedResize(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TContextPopupEvent get_OnContextPopup()
        {
            return FOnContextPopup;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnContextPopup(TContextPopupEvent Value)
        {
            FOnContextPopup = Value;
        }

        [Browsable(false)]
        protected internal event TContextPopupEvent OnContextPopup
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnContextPopup(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if ((object)get_OnContextPopup() == (object)value) set_OnContextPopup(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TNotifyEvent get_OnDblClick()
        {
            return FOnDblClick;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnDblClick(TNotifyEvent Value)
        {
            FOnDblClick = Value;
        }

        [Browsable(false)]
        protected internal event TNotifyEvent OnDblClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnDblClick(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if ((object)get_OnDblClick() == (object)value) set_OnDblClick(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TDragDropEvent get_OnDragDrop()
        {
            return FOnDragDrop;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnDragDrop(TDragDropEvent Value)
        {
            FOnDragDrop = Value;
        }

        [Browsable(false)]
        protected internal event TDragDropEvent OnDragDrop
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnDragDrop(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if ((object)get_OnDragDrop() == (object)value) set_OnDragDrop(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TDragOverEvent get_OnDragOver()
        {
            return FOnDragOver;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnDragOver(TDragOverEvent Value)
        {
            FOnDragOver = Value;
        }

        [Browsable(false)]
        protected internal event TDragOverEvent OnDragOver
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnDragOver(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if ((object)get_OnDragOver() == (object)value) set_OnDragOver(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TEndDragEvent get_OnEndDock()
        {
            return FOnEndDock;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnEndDock(TEndDragEvent Value)
        {
            FOnEndDock = Value;
        }

        [Browsable(false)]
        protected internal event TEndDragEvent OnEndDock
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnEndDock(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if ((object)get_OnEndDock() == (object)value) set_OnEndDock(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TEndDragEvent get_OnEndDrag()
        {
            return FOnEndDrag;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnEndDrag(TEndDragEvent Value)
        {
            FOnEndDrag = Value;
        }

        [Browsable(false)]
        protected internal event TEndDragEvent OnEndDrag
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnEndDrag(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if ((object)get_OnEndDrag() == (object)value) set_OnEndDrag(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TMouseEvent get_OnMouseDown()
        {
            return FOnMouseDown;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnMouseDown(TMouseEvent Value)
        {
            FOnMouseDown = Value;
        }

        [Browsable(false)]
        protected internal event TMouseEvent OnMouseDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnMouseDown(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if ((object)get_OnMouseDown() == (object)value) set_OnMouseDown(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TMouseMoveEvent get_OnMouseMove()
        {
            return FOnMouseMove;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnMouseMove(TMouseMoveEvent Value)
        {
            FOnMouseMove = Value;
        }

        [Browsable(false)]
        protected internal event TMouseMoveEvent OnMouseMove
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnMouseMove(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if ((object)get_OnMouseMove() == (object)value) set_OnMouseMove(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TMouseEvent get_OnMouseUp()
        {
            return FOnMouseUp;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnMouseUp(TMouseEvent Value)
        {
            FOnMouseUp = Value;
        }

        [Browsable(false)]
        protected internal event TMouseEvent OnMouseUp
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnMouseUp(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if ((object)get_OnMouseUp() == (object)value) set_OnMouseUp(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TMouseWheelEvent get_OnMouseWheel()
        {
            return FOnMouseWheel;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnMouseWheel(TMouseWheelEvent Value)
        {
            FOnMouseWheel = Value;
        }

        [Browsable(false)]
        protected internal event TMouseWheelEvent OnMouseWheel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnMouseWheel(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if ((object)get_OnMouseWheel() == (object)value) set_OnMouseWheel(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TMouseWheelUpDownEvent get_OnMouseWheelDown()
        {
            return FOnMouseWheelDown;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnMouseWheelDown(TMouseWheelUpDownEvent Value)
        {
            FOnMouseWheelDown = Value;
        }

        [Browsable(false)]
        protected internal event TMouseWheelUpDownEvent OnMouseWheelDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnMouseWheelDown(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if ((object)get_OnMouseWheelDown() == (object)value) set_OnMouseWheelDown(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TMouseWheelUpDownEvent get_OnMouseWheelUp()
        {
            return FOnMouseWheelUp;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnMouseWheelUp(TMouseWheelUpDownEvent Value)
        {
            FOnMouseWheelUp = Value;
        }

        [Browsable(false)]
        protected internal event TMouseWheelUpDownEvent OnMouseWheelUp
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnMouseWheelUp(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if ((object)get_OnMouseWheelUp() == (object)value) set_OnMouseWheelUp(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TNotifyEvent get_OnResize()
        {
            return FOnResize;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnResize(TNotifyEvent Value)
        {
            FOnResize = Value;
        }

        [Browsable(false)]
        protected internal event TNotifyEvent OnResize
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnResize(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if ((object)get_OnResize() == (object)value) set_OnResize(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TStartDockEvent get_OnStartDock()
        {
            return FOnStartDock;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnStartDock(TStartDockEvent Value)
        {
            FOnStartDock = Value;
        }

        [Browsable(false)]
        protected internal event TStartDockEvent OnStartDock
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnStartDock(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if ((object)get_OnStartDock() == (object)value) set_OnStartDock(null); }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TStartDragEvent get_OnStartDrag()
        {
            return FOnStartDrag;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnStartDrag(TStartDragEvent Value)
        {
            FOnStartDrag = Value;
        }

        [Browsable(false)]
        protected internal event TStartDragEvent OnStartDrag
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnStartDrag(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if ((object)get_OnStartDrag() == (object)value) set_OnStartDrag(null); }
        }

		[Browsable(false)]
		public TBasicAction Action
		{
			get { return GetAction(); }
			set { SetAction(value); }
		}

		[Browsable(false)]
		public TAlign Align
		{
			get { return this.FAlign; }
			set { this.SetAlign(value); }
		}
		
		/// <summary>
		/// Setting Anchors recomputes the anchor rules; streaming uses stored_Anchors.
		/// </summary>
		public TAnchors Anchors
		{
			get { return this.FAnchors; }
			set { this.SetAnchors(value); }
		}
		
		public bool stored_Anchors()
        {
            return IsAnchorsStored();
        }
                            
		public Classes.TBiDiMode BiDiMode
		{
			get { return FBiDiMode; }
			set { SetBiDiMode(value); }
		}
		
		public bool stored_BiDiMode()
        {
            return IsBiDiModeStored();
        }
        
        /// <summary>
        /// Reads and writes the bounds as a rectangle, with exclusive right and bottom edges,
        /// through SetBounds.
        /// </summary>
        [Browsable(false)]
        public TRect BoundsRect
		{
			get { return GetBoundsRect(); }
			set { SetBoundsRect(value); }
		}
		
		/// <summary>
		/// ClientHeight and ClientWidth are not streamed; setting them resizes the outer bounds
		/// through SetClientSize.
		/// </summary>
		public int ClientHeight
		{
			get { return GetClientHeight(); }
			set { SetClientHeight(value); }
		}
		
		public bool stored_ClientHeight()
        {
            return false;
        }
        
        /// <summary>
        /// Throws when the control has no parent.
        /// </summary>
        [Browsable(false)]
        public TPoint ClientOrigin
		{
			get { return GetClientOrigin(); }
		}
		
		[Browsable(false)]
		public TRect ClientRect
		{
			get { return GetClientRect(); }
		}
		
		public int ClientWidth
		{
			get { return GetClientWidth(); }
			set { SetClientWidth(value); }
		}
		
		public bool stored_ClientWidth()
        {
            return false;
        }
                            
		public TColor Color
		{
			get { return FColor; }
			set { SetColor(value); }
		}
		
		public bool stored_Color()
        {
            return IsColorStored();
        }
                            
		/// <summary>
		/// Assigning copies the limits into the owned object.
		/// </summary>
		[Browsable(false)]
		public TSizeConstraints Constraints
		{
			get { return FConstraints; }
			set { SetConstraints(value); }
		}
		
		[Browsable(false)]
		public TControlState ControlState
		{
			get { return FControlState; }
			set { FControlState = value; }
		}
		
		[Browsable(false)]
		public TControlStyle ControlStyle
		{
			get { return FControlStyle; }
			set { FControlStyle = value; }
		}
		
		[Browsable(false)]
		public TDockOrientation DockOrientation
		{
			get { return FDockOrientation; }
			set { FDockOrientation = value; }
		}
		
		/// <summary>
		/// Derived from HostDockSite and FloatingDockSiteClass; it has no setter.
		/// </summary>
		[Browsable(false)]
		public bool Floating
		{
			get { return GetFloating(); }
		}
		
		[Browsable(false)]
		public TWinControl.MetaClass FloatingDockSiteClass
		{
			get { return GetFloatingDockSiteClass(); }
			set { FFloatingDockSiteClass = value; }
		}
		
		/// <summary>
		/// Assigning copies into the owned font.
		/// </summary>
		public TFont Font
		{
			get { return GetFont(); }
			set { SetFont(value); }
		}
		
		public bool stored_Font()
        {
            return IsFontStored();
        }
                            
		/// <summary>
		/// Setting HostDockSite docks the control. Notification and Dispose clear the field
		/// directly.
		/// </summary>
		[Browsable(false)]
		public TWinControl HostDockSite
		{
			get { return FHostDockSite; }
			set { SetHostDockSite(value); }
		}
		
		/// <summary>
		/// The dock size setters store raw values; zero makes the getters fall back.
		/// </summary>
		[Browsable(false)]
		public int LRDockWidth
		{
			get { return GetLRDockWidth(); }
			set { FLRDockWidth = value; }
		}
		
		[Browsable(false)]
		public TWinControl Parent
		{
			get { return FParent; }
			set { SetParent(value); }
		}
		
		public bool ShowHint
		{
			get { return FShowHint; }
			set { SetShowHint(value); }
		}
		
		public bool stored_ShowHint()
        {
            return IsShowHintStored();
        }
                            
		[Browsable(false)]
		public int TBDockHeight
		{
			get { return GetTBDockHeight(); }
			set { FTBDockHeight = value; }
		}
		
		[Browsable(false)]
		public int UndockHeight
		{
			get { return GetUndockHeight(); }
			set { FUndockHeight = value; }
		}
		
		[Browsable(false)]
		public int UndockWidth
		{
			get { return GetUndockWidth(); }
			set { FUndockWidth = value; }
		}
		
		public bool Visible
		{
			get { return FVisible; }
			set { SetVisible(value); }
		}
		
		public bool stored_Visible()
        {
            return IsVisibleStored();
        }

		/// <summary>
		/// These accessors back the WindowProc event. Adding a handler replaces the procedure, and
		/// removing the current one leaves it null until RestoreWndProc.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TWndMethod get_WindowProc()
		{
			return FWindowProc;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_WindowProc(TWndMethod Value)
		{
			FWindowProc = Value;
		}

		[Browsable(false)]
		public event TWndMethod WindowProc
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_WindowProc(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if ((object)get_WindowProc() == (object)value) set_WindowProc(null); }
		}
        		
		/// <summary>
		/// Each position and size setter goes through SetBounds and then marks its scaling flag.
		/// </summary>
		[Browsable(true)]
			public int Left
		{
			get { return FLeft; }
			set { SetLeft(value); }
		}
		
		[Browsable(true)]
			public int Top
		{
			get { return FTop; }
			set { SetTop(value); }
		}
		
		[Browsable(true)]
			public int Width
		{
			get { return FWidth; }
			set { SetWidth(value); }
		}
		
		[Browsable(true)]
			public int Height
		{
			get { return FHeight; }
			set { SetHeight(value); }
		}
		
		/// <summary>
		/// Setting Cursor sends CM_CURSORCHANGED only on a change.
		/// </summary>
		[Browsable(true), DefaultValue((short)0)]
			public TCursor Cursor
		{
			get { return FCursor; }
			set { SetCursor(value); }
		}
		
		/// <summary>
		/// Hint is stored as given; the action link and CMHintShow may adjust what is shown.
		/// </summary>
		public string Hint
		{
			get { return FHint; }
			set { FHint = value; }
		}
		
		public bool stored_Hint()
        {
            return IsHintStored();
        }
        
        [Browsable(true), DefaultValue((short)1)]
			public THelpType HelpType
        {
            get { return FHelpType; }
            set { FHelpType = value; }
        }
            
		public string HelpKeyword
		{
			get { return FHelpKeyword; }
			set { SetHelpKeyword(value); }
		}
		
		/// <summary>
		/// Uses the same action-link test as HelpContext.
		/// </summary>
		public bool stored_HelpKeyword()
        {
            return IsHelpContextStored();
        }
                            
        public THelpContext HelpContext
		{
			get { return FHelpContext; }
			set { SetHelpContext(value); }
		}
		
		public bool stored_HelpContext()
        {
            return IsHelpContextStored();
        }
        #endregion

        #region Overrides
        
        /// <summary>
        /// The members below hand component and persistence behaviour to TComponentHelper,
        /// TPersistentHelper and TObjectHelper, with this control as the subject.
        /// </summary>
        protected internal string GetName()
        {
            return TComponentHelper.GetName(this);
        }
        
        /// <summary>
        /// Renaming goes through the virtual SetName, which may also update the caption.
        /// </summary>
        public string Name
        {
            get { return GetName(); }
            set { SetName(value); }
        }
        
        public bool stored_Name()
        {
            return TComponentHelper.stored_Name(this);
        }

		protected internal object GetTag()
		{
			return TComponentHelper.GetTag(this);
		}

        /// <summary>
        /// Tag is treated as a Variant value and stored through the helper.
        /// </summary>
        [Elrevia.Vcl.Variants.Variant]
			[Browsable(true)]
		public object Tag
        {
            get { return GetTag(); }
            set { SetTag(value); }
        }

        protected internal void SetTag(object Value)
        {
            TComponentHelper.SetTag(this, Value);
        }

        protected internal void ChangeName(string NewName)
        {
            TComponentHelper.ChangeName(this, NewName);
        }

        protected internal virtual void GetChildren(TGetChildProc Proc, Component Root)
        {
            TComponentHelper.GetChildren(this, Proc, Root);
        }

        /// <summary>
        /// Explicit interface implementations route helper callbacks back into the virtual members,
        /// so overrides in derived controls apply.
        /// </summary>
        void IComponentVirtuals.GetChildren(TGetChildProc Proc, Component Root)
        {
            GetChildren(Proc, Root);
        }

        protected internal virtual Component GetChildOwner()
        {
            return TComponentHelper.GetChildOwner(this);
        }

        Component IComponentVirtuals.GetChildOwner()
        {
            return GetChildOwner();
        }

        protected internal virtual Component GetChildParent()
        {
            return TComponentHelper.GetChildParent(this);
        }

        Component IComponentVirtuals.GetChildParent()
        {
            return GetChildParent();
        }

        protected internal virtual MarshalByRefObject GetOwner()
        {
            return TComponentHelper.GetOwner(this);
        }

        MarshalByRefObject IPersistentVirtuals.GetOwner()
        {
            return GetOwner();
        }

        protected internal TComponentSite GetSiteObject()
        {
            return TComponentHelper.GetSiteObject(this);
        }

        protected internal void HandleDisposed(object Sender, EventArgs Args)
        {
            TComponentHelper.HandleDisposed(this, Sender, Args);
        }

        protected internal virtual void PaletteCreated()
        {
            TComponentHelper.PaletteCreated(this);
        }

        void IComponentVirtuals.PaletteCreated()
        {
            PaletteCreated();
        }

        protected internal void SetAncestor(bool Value)
        {
            TComponentHelper.SetAncestor(this, Value);
        }

        protected internal void SetDesigning(bool Value, bool SetChildren = true)
        {
            TComponentHelper.SetDesigning(this, Value, SetChildren);
        }

        protected internal void SetInline(bool Value)
        {
            TComponentHelper.SetInline(this, Value);
        }

        protected internal void SetDesignInstance(bool Value)
        {
            TComponentHelper.SetDesignInstance(this, Value);
        }

        protected internal virtual void SetChildOrder(Component Child, int Order)
        {
            TComponentHelper.SetChildOrder(this, Child, Order);
        }

        void IComponentVirtuals.SetChildOrder(Component Child, int Order)
        {
            SetChildOrder(Child, Order);
        }

        protected internal virtual void Updating()
        {
            TComponentHelper.Updating(this);
        }

        void IComponentVirtuals.Updating()
        {
            Updating();
        }

        protected internal virtual void Updated()
        {
            TComponentHelper.Updated(this);
        }

        void IComponentVirtuals.Updated()
        {
            Updated();
        }

        protected internal virtual void ValidateRename(Component AComponent, string CurName, string NewName)
        {
            TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }

        void IComponentVirtuals.ValidateRename(Component AComponent, string CurName, string NewName)
        {
            ValidateRename(AComponent, CurName, NewName);
        }

        protected internal virtual void ValidateContainer(Component AComponent)
        {
            TComponentHelper.ValidateContainer(this, AComponent);
        }

        void IComponentVirtuals.ValidateContainer(Component AComponent)
        {
            ValidateContainer(AComponent);
        }

        protected internal virtual void ValidateInsert(Component AComponent)
        {
            TComponentHelper.ValidateInsert(this, AComponent);
        }

        void IComponentVirtuals.ValidateInsert(Component AComponent)
        {
            ValidateInsert(AComponent);
        }

        protected internal virtual void WriteState(TWriter Writer)
        {
            TComponentHelper.WriteState(this, Writer);
        }

        void IComponentVirtuals.WriteState(TWriter Writer)
        {
            WriteState(Writer);
        }

        public void DestroyComponents()
        {
            TComponentHelper.DestroyComponents(this);
        }

        public void Destroying()
        {
            TComponentHelper.Destroying(this);
        }

        public virtual bool ExecuteAction(TBasicAction Action)
        {
            return TComponentHelper.ExecuteAction(this, Action);
        }

        public Component FindComponent(string AName)
        {
            return TComponentHelper.FindComponent(this, AName);
        }

        /// <summary>
        /// Free-notification registration is kept by the helper; removals then reach Notification.
        /// </summary>
        public void FreeNotification(Component AComponent)
        {
            TComponentHelper.FreeNotification(this, AComponent);
        }

        public void RemoveFreeNotification(Component AComponent)
        {
            TComponentHelper.RemoveFreeNotification(this, AComponent);
        }

        public virtual string GetNamePath()
        {
            return TComponentHelper.GetNamePath(this);
        }

        public void InsertComponent(Component AComponent)
        {
            TComponentHelper.InsertComponent(this, AComponent);
        }

        public void RemoveComponent(Component AComponent)
        {
            TComponentHelper.RemoveComponent(this, AComponent);
        }

        public void SetSubComponent(bool IsSubComponent)
        {
            TComponentHelper.SetSubComponent(this, IsSubComponent);
        }

        public virtual bool UpdateAction(TBasicAction Action)
        {
            return TComponentHelper.UpdateAction(this, Action);
        }

        public bool IsImplementorOf(object I)
        {
            return TComponentHelper.IsImplementorOf(this, I);
        }

        public bool ReferenceInterface(object I, TOperation Operation)
        {
            return TComponentHelper.ReferenceInterface(this, I, Operation);
        }

        public static void ChangeComponentName(Component Instance, string NewName)
        {
            TComponentHelper.ChangeComponentName(Instance, NewName);
        }

        public static void SetComponentParent(Component Instance, Component Parent)
        {
            TComponentHelper.SetComponentParent(Instance, Parent);
        }

        public virtual void Assign(MarshalByRefObject Source)
        {
            TPersistentHelper.Assign(this, Source);
        }

        public virtual IDesignerNotify GetRootDesigner()
        {
            return TPersistentHelper.GetRootDesigner(this);
        }

        /// <summary>
        /// Free goes through TObjectHelper, with this control as the object.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }

        public TMetaClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        /// <summary>
        /// Class-level queries take a TControlClass metaclass as Self, standing in for class
        /// methods.
        /// </summary>
        public static string ClassName(TControlClass Self)
        {
            return TObjectHelper.ClassName(Self);
        }

        public static bool ClassNameIs(TControlClass Self, string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }

        public static TMetaClass ClassParent(TControlClass Self)
        {
            return TObjectHelper.ClassParent(Self);
        }

        public static Type ClassInfo(TControlClass Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }

        public static bool InheritsFrom(TControlClass Self, TMetaClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }

        public static System.Reflection.MemberInfo MethodAddress(TControlClass Self, string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }

        public static string MethodName(TControlClass Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress(string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        /// <summary>
        /// Hands a message object to TObjectHelper for dispatch, with this control as the target.
        /// </summary>
        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }
        
		#endregion
	}
}
