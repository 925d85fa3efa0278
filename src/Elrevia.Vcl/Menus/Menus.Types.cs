/*
 * Declares menu types: change reasons, find kinds, animation sets, auto-flag modes, break and
 * alignment options, state structs and drawing delegates. TMenuAnimation holds bits equal to 1 <<
 * the TMenuAnimations ordinal, and TMenuAutoFlag is a subrange over the first two
 * TMenuItemAutoFlag values. The structs use automatic layout and group values that belong
 * together, such as an iterator callback with its index, or the many inputs needed to draw one
 * menu item.
 */
using System;
using System.Windows.Forms;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.ImgList;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;
namespace Elrevia.Vcl.Menus {
    using WndProc = System.Windows.Forms.Message;

    internal enum MenuChangeReason : byte { crDisabled, crClicked, crShortCutMoved, crShortCutFreed };
    public interface IMenuItem {
        void MeasureItem( TCanvas ACanvas, ref int Width, ref int Height );
    }
    public enum TFindItemKind : byte { fkCommand, fkHandle, fkShortCut };
    /// <summary>
    /// maNone is ordinal 4 in TMenuAnimations and flag 16 here, so as a [Flags] member it can be
    /// OR-ed with the direction bits.
    /// </summary>
    [Serializable][Flags] public enum TMenuAnimation : byte { maLeftToRight = 1, maRightToLeft = 2, maTopToBottom = 4, maBottomToTop = 8, maNone = 16 };
    public enum TMenuAnimations : byte { maLeftToRight, maRightToLeft, maTopToBottom, maBottomToTop, maNone };
    /// <summary>
    /// maAutomatic = 0 and maManual = 1 match the first two TMenuItemAutoFlag ordinals, so maParent
    /// (2) lies outside this subrange.
    /// </summary>
    [TSubrange, TUnsignedSubrange(0u, 1u, typeof(TMenuItemAutoFlag))]
    public enum TMenuAutoFlag : byte { maAutomatic = 0, maManual = 1 };
    public enum TMenuBreak : byte { mbNone, mbBreak, mbBarBreak };
    public enum TMenuItemAutoFlag : byte { maAutomatic, maManual, maParent };
    public enum TPopupAlignment : byte { paLeft, paRight, paCenter };
    public enum TTrackButton : byte { tbRightButton, tbLeftButton };
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    struct IteratorState {
        /// <summary>
        /// IIndex is a byte, so it can only hold 0..255.
        /// </summary>
        public byte IIndex;
        public TIterator Func;
    }
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    struct HotkeyState {
        public string LAvailable;
        public TStringList LBest;
        public TStringList LDid;
        public int LBestCount;
        public TStringList LDoing;
        public string LBestAvailable;
    }
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    struct ShortCutState {
        public TMenuItemHolder ShortCutItem;
        public TShortCut ShortCut;
    }
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    struct MenuDrawItemState {
        public bool WinXP;
        public TOwnerDrawState State;
        public TCanvas ACanvas;
        public bool TopLevel;
        public bool Selected;
        public TRect ARect;
        public TMenu ParentMenu;
        public TPopupAlignment Alignment;
        public TRect GlyphRect;
        public bool DrawGlyph;
        public bool DrawImage;
        public TCustomImageList ImageList;
        public TColor OldBrushColor;
        public TBitmap Glyph;
        public TRect SaveRect;
        public bool Win98Plus;
        public int DrawStyle;
        public bool Win2K;
    }
    /// <summary>
    /// The delegate returns a bool for each menu item it is given; IteratorState pairs it with a
    /// byte index.
    /// </summary>
    delegate bool TIterator( TMenuItem MenuItem );
    public delegate void TAdvancedMenuDrawItemEvent( object Sender, TCanvas ACanvas, TRect ARect, TOwnerDrawState State );
    public delegate void TMenuChangeEvent( object Sender, TMenuItem Source, bool Rebuild );
    public delegate void TMenuDrawItemEvent( object Sender, TCanvas ACanvas, TRect ARect, bool Selected );
    public delegate void TMenuMeasureItemEvent( object Sender, TCanvas ACanvas, ref int Width, ref int Height );
}
