/*
 * Declares the contracts, value types and callbacks used by forms and the application object.
 * These are interfaces for designer hooks, MDI parent access and OLE notifications, enums for form
 * style, position and border options, small structs that bundle related values, and event
 * delegates. Set types follow the ordinal-plus-flags pairing, so each TBorderIcons flag equals 1
 * << the matching TBorderIcon ordinal. Several delegates return results through ref parameters,
 * letting a handler alter an action in place.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.ImgList;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;
namespace Elrevia.Vcl.Forms {
    using WndProc = System.Windows.Forms.Message;

    public interface IDesignerHook : IDesignerNotify {
        /// <summary>
        /// Browsable(false) keeps these members out of a property grid.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        TCustomForm Form {get; set;}
        [System.ComponentModel.Browsable(false)]
        bool IsControl {get; set;}
        bool IsDesignMsg( TControl Sender, ref TMessage Message );
        void PaintGrid();
        void PaintMenu();
        void ValidateRename( System.ComponentModel.Component AComponent, [In] string CurName, [In] string NewName );
        string UniqueName( [In] string BaseName );
        System.ComponentModel.Component GetRoot();
    }
    public interface IMDIForm {
        TFormStyle GetFormStyle();
        [System.ComponentModel.Browsable(false)]
        TForm ActiveMDIChild {get;}
        [System.ComponentModel.Browsable(false)]
        int MDIChildCount {get;}
        /// <summary>
        /// IndexerName exposes this indexer to other .NET languages as MDIChildren instead of the
        /// default Item name.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.Runtime.CompilerServices.IndexerNameAttribute("MDIChildren")]
        TForm this[int I] {get;}
        
    }
    public interface IOleForm {
        void OnDestroy();
        void OnResize();
    }
    public enum TBorderIcon : byte { biSystemMenu, biMinimize, biMaximize, biHelp };
    /// <summary>
    /// biHelp is ordinal 3 in TBorderIcon and flag 8 here, and system menu plus minimize is 1|2 =
    /// 3.
    /// </summary>
    [Serializable][Flags] public enum TBorderIcons : byte { biSystemMenu = 1, biMinimize = 2, biMaximize = 4, biHelp = 8 };
    /// <summary>
    /// This is a subrange of TFormBorderStyle: bsNone = 0 and bsSingle = 1 match that enum's first
    /// two ordinals, so a cast between them keeps the meaning. bsSizeable and every later value
    /// fall outside it.
    /// </summary>
    [TSubrange, TUnsignedSubrange(0u, 1u, typeof(TFormBorderStyle))]
    public enum TBorderStyle : byte { bsNone = 0, bsSingle = 1 };
    public enum TCloseAction : byte { caNone, caHide, caFree, caMinimize };
    public enum TDefaultMonitor : byte { dmDesktop, dmPrimary, dmMainForm, dmActiveForm };
    public enum TFormBorderStyle : byte { bsNone, bsSingle, bsSizeable, bsDialog, bsToolWindow, bsSizeToolWin };
    /// <summary>
    /// These are form lifecycle bits. The highest is 32, so the set fits in a byte with two bits
    /// spare.
    /// </summary>
    [Serializable][Flags] public enum TFormState : byte { fsCreating = 1, fsVisible = 2, fsShowing = 4, fsModal = 8, fsCreatedMDIChild = 16, fsActivated = 32 };
    public enum TFormStyle : byte { fsNormal, fsMDIChild, fsMDIForm, fsStayOnTop };
    public enum TMonitorDefaultTo : byte { mdNearest, mdNull, mdPrimary };
    public enum TPopupMode : byte { pmNone, pmAuto, pmExplicit };
    public enum TPosition : byte { poDesigned, poDefault, poDefaultPosOnly, poDefaultSizeOnly, poScreenCenter, poDesktopCenter, poMainFormCenter, poOwnerFormCenter };
    public enum TPrintScale : byte { poNone, poProportional, poPrintToFit };
    /// <summary>
    /// The scroll increment ranges over 1..32767 and excludes zero. 32767 is short.MaxValue even
    /// though the backing type is ushort.
    /// </summary>
    [TSubrange, TUnsignedSubrange(1u, 32767u, typeof(int))]
    public enum TScrollBarInc : ushort { MinValue = 1, MaxValue = 32767 };
    public enum TScrollBarKind : byte { sbHorizontal, sbVertical };
    public enum TScrollBarStyle : byte { ssRegular, ssFlat, ssHotTrack };
    public enum TShowAction : byte { saIgnore, saRestore, saMinimize, saMaximize };
    public enum TTileMode : byte { tbHorizontal, tbVertical };
    public enum TTimerMode : byte { tmShow, tmHide };
    public enum TWindowState : byte { wsNormal, wsMinimized, wsMaximized };
    public enum FormsUnitTag : byte { Default, };
    /// <summary>
    /// Auto layout lets the runtime choose field order, so these structs cannot be marshaled to
    /// unmanaged code; they serve only to group managed values.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    struct ScrollRangeState {
        public int NewRange;
        public int AlignMargin;
    }
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    struct ScrollBarState {
        public bool ControlSB;
        public bool AssumeSB;
        public int BorderAdjust;
    }
    /// <summary>
    /// AlignList and AForm are class references, so a copy of this struct shares the same list and
    /// form.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    struct AlignListState {
        public TList AlignList;
        public TCustomForm AForm;
    }
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    struct ActionUpdateState {
        public TBasicAction Action;
    }
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    struct ActionExecuteState {
        public TBasicAction Action;
    }
    delegate void NotifyProc( object Sender );
    delegate void ExceptionProc( Exception E );
    /// <summary>
    /// Action is ref, so a handler can change the outcome of closing by storing a different
    /// TCloseAction.
    /// </summary>
    public delegate void TCloseEvent( object Sender, ref TCloseAction Action );
    /// <summary>
    /// CanClose is ref, so the handler's answer is written into the caller's variable.
    /// </summary>
    public delegate void TCloseQueryEvent( object Sender, ref bool CanClose );
    public delegate void TExceptionEvent( object Sender, Exception E );
    public delegate void TGetHandleEvent( [HWND] ref uint Handle );
    /// <summary>
    /// The delegate both returns a bool and takes CallHelp by ref, giving the caller two separate
    /// results.
    /// </summary>
    public delegate bool THelpEvent( ushort Command, int Data, ref bool CallHelp );
    public delegate void TIdleEvent( object Sender, ref bool Done );
    public delegate void TMessageEvent( ref tagMSG Msg, ref bool Handled );
    public delegate void TSettingChangeEvent( object Sender, int Flag, string Section, ref int Result );
    public delegate void TShortCutEvent( ref TWMKey Msg, ref bool Handled );
    /// <summary>
    /// HintStr, CanShow and HintInfo are all ref, so a handler can rewrite the hint text, whether
    /// it shows, and its settings.
    /// </summary>
    public delegate void TShowHintEvent( ref string HintStr, ref bool CanShow, ref THintInfo HintInfo );
    public delegate bool TWindowHook( ref TMessage Message );
}
