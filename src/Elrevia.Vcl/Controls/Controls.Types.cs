/*
 * Declares the value types and callback shapes that controls use: plain enums for single choices,
 * [Flags] enums for sets, subrange enums that carry only their bounds, and delegates for events.
 * Set types come in pairs where both exist. An ordinal enum such as TAnchorKind names each
 * element, and a matching [Flags] enum such as TAnchors holds the set, with each flag equal to 1
 * shifted left by the element's ordinal. Event delegates pass results back through ref parameters
 * rather than return values, so a handler changes the caller's variables in place.
 */
using System;
using System.Windows.Forms;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.ImgList;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Registry;
namespace Elrevia.Vcl.Controls {
    using WndProc = System.Windows.Forms.Message;

    public enum TAlign : byte { alNone, alTop, alBottom, alLeft, alRight, alClient, alCustom };
    public enum TAnchorKind : byte { akLeft, akTop, akRight, akBottom };
    /// <summary>
    /// Each flag is 1 &lt;&lt; its TAnchorKind ordinal: akRight is ordinal 2, so its flag is 4, and
    /// akLeft|akBottom is 1|8 = 9. Converting between the two enums depends on both keeping the
    /// same member order.
    /// </summary>
    [Serializable][Flags] public enum TAnchors : byte { akLeft = 1, akTop = 2, akRight = 4, akBottom = 8 };
    enum TAnimationStyle : byte { atSlideNeg, atSlidePos, atBlend };
    public enum TBevelCut : byte { bvNone, bvLowered, bvRaised, bvSpace };
    public enum TBevelEdge : byte { beLeft, beTop, beRight, beBottom };
    /// <summary>
    /// Uses the same 1 &lt;&lt; ordinal scheme as TBevelEdge, so beTop|beBottom is 2|8 = 10.
    /// </summary>
    [Serializable][Flags] public enum TBevelEdges : byte { beLeft = 1, beTop = 2, beRight = 4, beBottom = 8 };
    public enum TBevelKind : byte { bkNone, bkTile, bkSoft, bkFlat };
    /// <summary>
    /// This is a subrange type: only MinValue and MaxValue are named, matching the attribute's
    /// bounds, and any value between them is a cast integer. The upper bound equals int.MaxValue,
    /// so every value fits the int named in the attribute. The lower bound of 1 puts zero outside
    /// the range.
    /// </summary>
    [TSubrange, TUnsignedSubrange(1u, 2147483647u, typeof(int))]
    public enum TBevelWidth : uint { MinValue = 1u, MaxValue = 2147483647u };
    /// <summary>
    /// Unlike TBevelWidth, zero is inside this range.
    /// </summary>
    [TSubrange, TUnsignedSubrange(0u, 2147483647u, typeof(int))]
    public enum TBorderWidth : uint { MinValue = 0u, MaxValue = 2147483647u };
    [TSubrange, TUnsignedSubrange(0u, 2147483647u, typeof(int))]
    public enum TConstraintSize : uint { MinValue = 0u, MaxValue = 2147483647u };
    /// <summary>
    /// These are runtime-state bits. The highest flag is 1024 (bit 10), so the ushort backing has
    /// five bits spare.
    /// </summary>
    [Serializable][Flags] public enum TControlState : ushort {
        csLButtonDown = 1,
        csClicked = 2,
        csPalette = 4,
        csReadingState = 8,
        csAlignmentNeeded = 16,
        csFocusing = 32,
        csCreating = 64,
        csPaintCopy = 128,
        csCustomPaint = 256,
        csDestroyingHandle = 512,
        csDocking = 1024,
    }
    /// <summary>
    /// Style bits reach 262144 (bit 18), which is past ushort's 65535, so this set needs a uint
    /// backing.
    /// </summary>
    [Serializable][Flags] public enum TControlStyle : uint {
        csAcceptsControls = 1,
        csCaptureMouse = 2,
        csDesignInteractive = 4,
        csClickEvents = 8,
        csFramed = 16,
        csSetCaption = 32,
        csOpaque = 64,
        csDoubleClicks = 128,
        csFixedWidth = 256,
        csFixedHeight = 512,
        csNoDesignVisible = 1024,
        csReplicatable = 2048,
        csNoStdEvents = 4096,
        csDisplayDragImage = 8192,
        csReflector = 16384,
        csActionClient = 32768,
        csMenuEvents = 65536,
        csNeedsBorderPaint = 131072,
        csParentBackground = 262144,
    }
    public enum TDockOrientation : byte { doNoOrient, doHorizontal, doVertical };
    public enum TDragKind : byte { dkDrag, dkDock };
    public enum TDragMessage : byte { dmDragEnter, dmDragLeave, dmDragMove, dmDragDrop, dmDragCancel, dmFindTarget };
    public enum TDragMode : byte { dmManual, dmAutomatic };
    enum TDragOperation : byte { dopNone, dopDrag, dopDock };
    public enum TDragState : byte { dsDragEnter, dsDragLeave, dsDragMove };
    /// <summary>
    /// The handle is carried as a uint tagged with the [HWND] marker attribute.
    /// </summary>
    public delegate void TFinalizeHWNDNotify( [HWND] uint Handle );
    public delegate void TForEachZoneProc( TDockZone Zone );
    public enum TImeMode : byte { imDisable, imClose, imOpen, imDontCare, imSAlpha, imAlpha, imHira, imSKata, imKata, imChinese, imSHanguel, imHanguel };
    public enum TMouseButton : byte { mbLeft, mbRight, mbMiddle };
    [Serializable][Flags] public enum TScalingFlags : byte {
        sfLeft = 1,
        sfTop = 2,
        sfWidth = 4,
        sfHeight = 8,
        sfFont = 16,
        sfDesignSize = 32,
    }
    /// <summary>
    /// The lower bound of -1 is below zero, so this subrange uses the signed attribute and a short
    /// backing type; 32767 is short.MaxValue.
    /// </summary>
    [TSubrange, TSignedSubrange(-1, 32767, typeof(int))]
    public enum TTabOrder : short { MinValue = -1, MaxValue = 32767 };
    public interface IWinControl {
        void SelectNext( TWinControl CurControl, bool GoForward, bool CheckTabStop );
        void CreateParams( ref TCreateParams Params );
        void FocusChanged( TWinControl NewFocusControl );
    }
    public delegate bool TAlignInsertBeforeEvent( TWinControl Sender, TControl C1, TControl C2 );
    /// <summary>
    /// The four position values and AlignRect are ref, so a handler can overwrite the geometry the
    /// caller passed in. AlignInfo is passed by value.
    /// </summary>
    public delegate void TAlignPositionEvent( TWinControl Sender, TControl Control, ref int NewLeft, ref int NewTop, ref int NewWidth, ref int NewHeight, ref TRect AlignRect, TAlignInfo AlignInfo );
    /// <summary>
    /// A handler may change NewWidth and NewHeight and set Resize; all three are written back to
    /// the caller's variables through ref.
    /// </summary>
    public delegate void TCanResizeEvent( object Sender, ref int NewWidth, ref int NewHeight, ref bool Resize );
    public delegate void TConstrainedResizeEvent( object Sender, ref int MinWidth, ref int MinHeight, ref int MaxWidth, ref int MaxHeight );
    public delegate void TContextPopupEvent( object Sender, TPoint MousePos, ref bool Handled );
    public delegate void TDockDropEvent( object Sender, TDragDockObject Source, int X, int Y );
    /// <summary>
    /// Accept is ref, so the handler's verdict for a drag over X, Y lands in the caller's variable.
    /// </summary>
    public delegate void TDockOverEvent( object Sender, TDragDockObject Source, int X, int Y, TDragState State, ref bool Accept );
    public delegate void TDragDropEvent( object Sender, object Source, int X, int Y );
    public delegate void TDragOverEvent( object Sender, object Source, int X, int Y, TDragState State, ref bool Accept );
    public delegate void TEndDragEvent( object Sender, object Target, int X, int Y );
    public delegate void TGetSiteInfoEvent( object Sender, TControl DockClient, ref TRect InfluenceRect, TPoint MousePos, ref bool CanDock );
    /// <summary>
    /// Key is a ref ushort, so a handler can replace the key code the caller holds after the call.
    /// </summary>
    public delegate void TKeyEvent( object Sender, ref ushort Key, TShiftState Shift );
    public delegate void TKeyPressEvent( object Sender, ref char Key );
    public delegate void TMouseEvent( object Sender, TMouseButton Button, TShiftState Shift, int X, int Y );
    public delegate void TMouseMoveEvent( object Sender, TShiftState Shift, int X, int Y );
    public delegate void TMouseWheelEvent( object Sender, TShiftState Shift, int WheelDelta, TPoint MousePos, ref bool Handled );
    public delegate void TMouseWheelUpDownEvent( object Sender, TShiftState Shift, TPoint MousePos, ref bool Handled );
    /// <summary>
    /// DragObject is ref, so a handler can hand its own drag object back to the caller.
    /// </summary>
    public delegate void TStartDockEvent( object Sender, ref TDragDockObject DragObject );
    public delegate void TStartDragEvent( object Sender, ref TDragObject DragObject );
    public delegate void TUnDockEvent( object Sender, TControl Client, TWinControl NewTarget, ref bool Allow );
}
