/*
 * Declares enums, flag sets and event delegate shapes used with TCustomListView, TCustomTreeView,
 * TToolBar, the up-down types and the combo box styles; none of them carries behaviour. Several
 * ideas appear both as an ordinal enum and as a [Flags] enum whose member value is 1 shifted left
 * by the ordinal, so a single value can carry a set. Most event delegates pass the sender and the
 * affected item, node or button. They use ref parameters such as DefaultDraw, AllowChange or Index
 * so that a handler's decision or result reaches the code that invoked it.
 */
using System;

namespace Elrevia.Vcl.ComCtrls
{
    public enum TAddMode : byte
    {
        taAddFirst = 0,
        taAdd = 1,
        taInsert = 2,
    }

    public enum TAutoCompleteOption : byte
    {
        acoAutoSuggest = 0,
        acoAutoAppend = 1,
        acoSearch = 2,
        acoFilterPrefixes = 3,
        acoUseTab = 4,
        acoUpDownKeyDropsList = 5,
        acoRtlReading = 6,
    }

    /// <summary>
    /// Bit n here matches ordinal n in TAutoCompleteOption; for example, acoSearch is 2 there and 4
    /// here. All seven bits sum to 127, which fits in the byte base.
    /// </summary>
    [System.Serializable]
    [System.Flags]
    public enum TAutoCompleteOptions : byte
    {
        acoAutoSuggest = 1,
        acoAutoAppend = 2,
        acoSearch = 4,
        acoFilterPrefixes = 8,
        acoUseTab = 16,
        acoUpDownKeyDropsList = 32,
        acoRtlReading = 64,
    }

    public enum TComboBoxExStyle : byte
    {
        csExDropDown = 0,
        csExSimple = 1,
        csExDropDownList = 2,
    }

    /// <summary>
    /// The flag counterpart of this enum is TComboBoxExStyles, not a plural of this name. For
    /// example, csExNoSizeLimit is 3 here and 8 there.
    /// </summary>
    public enum TComboBoxExStyleEx : byte
    {
        csExCaseSensitive = 0,
        csExNoEditImage = 1,
        csExNoEditImageIndent = 2,
        csExNoSizeLimit = 3,
        csExPathWordBreak = 4,
    }

    [System.Serializable]
    [System.Flags]
    public enum TComboBoxExStyles : byte
    {
        csExCaseSensitive = 1,
        csExNoEditImage = 2,
        csExNoEditImageIndent = 4,
        csExNoSizeLimit = 8,
        csExPathWordBreak = 16,
    }

    public enum TCustomDrawStage : byte
    {
        cdPrePaint = 0,
        cdPostPaint = 1,
        cdPreErase = 2,
        cdPostErase = 3,
    }

    /// <summary>
    /// cdsIndeterminate is 256, one bit past a byte's range, which is why the base type is ushort
    /// rather than byte.
    /// </summary>
    [System.Serializable]
    [System.Flags]
    public enum TCustomDrawState : ushort
    {
        cdsSelected = 1,
        cdsGrayed = 2,
        cdsDisabled = 4,
        cdsChecked = 8,
        cdsFocused = 16,
        cdsDefault = 32,
        cdsHot = 64,
        cdsMarked = 128,
        cdsIndeterminate = 256,
    }

    public enum TCustomDrawTarget : byte
    {
        dtControl = 0,
        dtItem = 1,
        dtSubItem = 2,
    }

    public enum TDisplayCode : byte
    {
        drBounds = 0,
        drIcon = 1,
        drLabel = 2,
        drSelectBounds = 3,
    }

    public enum THitTest : byte
    {
        htAbove = 0,
        htBelow = 1,
        htNowhere = 2,
        htOnItem = 3,
        htOnButton = 4,
        htOnIcon = 5,
        htOnIndent = 6,
        htOnLabel = 7,
        htOnRight = 8,
        htOnStateIcon = 9,
        htToLeft = 10,
        htToRight = 11,
    }

    /// <summary>
    /// Twelve bits from 1 to 2048 mirror THitTest's ordinals 0 to 11, so the ushort base is needed.
    /// For example, htOnLabel is 7 in THitTest and 128 here.
    /// </summary>
    [System.Serializable]
    [System.Flags]
    public enum THitTests : ushort
    {
        htAbove = 1,
        htBelow = 2,
        htNowhere = 4,
        htOnItem = 8,
        htOnButton = 16,
        htOnIcon = 32,
        htOnIndent = 64,
        htOnLabel = 128,
        htOnRight = 256,
        htOnStateIcon = 512,
        htToLeft = 1024,
        htToRight = 2048,
    }

    public enum TIconArrangement : byte
    {
        iaTop = 0,
        iaLeft = 1,
    }

    public enum TItemChange : byte
    {
        ctText = 0,
        ctImage = 1,
        ctState = 2,
    }

    public enum TItemFind : byte
    {
        ifData = 0,
        ifPartialString = 1,
        ifExactString = 2,
        ifNearest = 3,
    }

    /// <summary>
    /// Here the singular name carries the bit values and TItemRequests carries the ordinals, the
    /// reverse of most pairs in this file. For example, irState is 8 here and 3 in TItemRequests.
    /// </summary>
    [System.Serializable]
    [System.Flags]
    public enum TItemRequest : byte
    {
        irText = 1,
        irImage = 2,
        irParam = 4,
        irState = 8,
        irIndent = 16,
    }

    public enum TItemRequests : byte
    {
        irText = 0,
        irImage = 1,
        irParam = 2,
        irState = 3,
        irIndent = 4,
    }

    public enum TItemState : byte
    {
        isNone = 0,
        isCut = 1,
        isDropHilited = 2,
        isFocused = 3,
        isSelected = 4,
        isActivating = 5,
    }

    /// <summary>
    /// isNone takes bit 1 rather than 0, so a TItemStates value of 0 matches no named member. The
    /// type also allows isNone to be set alongside other bits.
    /// </summary>
    [System.Serializable]
    [System.Flags]
    public enum TItemStates : byte
    {
        isNone = 1,
        isCut = 2,
        isDropHilited = 4,
        isFocused = 8,
        isSelected = 16,
        isActivating = 32,
    }

    /// <summary>
    /// The Stage argument is one of the four TCustomDrawStage members. DefaultDraw is ref, so the
    /// value the handler leaves in it returns to the caller.
    /// </summary>
    public delegate void TLVAdvancedCustomDrawEvent(TCustomListView Sender, Elrevia.Vcl.Types.TRect ARect, TCustomDrawStage Stage, ref bool DefaultDraw);

    public delegate void TLVAdvancedCustomDrawItemEvent(TCustomListView Sender, TListItem Item, TCustomDrawState State, TCustomDrawStage Stage, ref bool DefaultDraw);

    public delegate void TLVAdvancedCustomDrawSubItemEvent(TCustomListView Sender, TListItem Item, int SubItem, TCustomDrawState State, TCustomDrawStage Stage, ref bool DefaultDraw);

    public delegate void TLVChangeEvent(object Sender, TListItem Item, TItemChange Change);

    public delegate void TLVChangingEvent(object Sender, TListItem Item, TItemChange Change, ref bool AllowChange);

    public delegate void TLVColumnClickEvent(object Sender, TListColumn Column);

    public delegate void TLVColumnRClickEvent(object Sender, TListColumn Column, Elrevia.Vcl.Types.TPoint Point);

    /// <summary>
    /// This event hands its result back through ref int Compare, while TLVCompareProc returns an
    /// int directly. In both, the extra sort data is an object marked with the Variant attribute.
    /// </summary>
    public delegate void TLVCompareEvent(object Sender, TListItem Item1, TListItem Item2, [Elrevia.Vcl.Variants.Variant] object Data, ref int Compare);

    public delegate int TLVCompareProc(TListItem lParam1, TListItem lParam2, [Elrevia.Vcl.Variants.Variant] object lParamSort);

    public delegate void TLVCreateItemClassEvent(TCustomListView Sender, [Elrevia.Delphi.System.TAliasType(typeof(TListItemClass))] ref Elrevia.Delphi.System.TMetaClass ItemClass);

    public delegate void TLVCustomDrawEvent(TCustomListView Sender, Elrevia.Vcl.Types.TRect ARect, ref bool DefaultDraw);

    public delegate void TLVCustomDrawItemEvent(TCustomListView Sender, TListItem Item, TCustomDrawState State, ref bool DefaultDraw);

    public delegate void TLVCustomDrawSubItemEvent(TCustomListView Sender, TListItem Item, int SubItem, TCustomDrawState State, ref bool DefaultDraw);

    public delegate void TLVDeletedEvent(object Sender, TListItem Item);

    public delegate void TLVDrawItemEvent(TCustomListView Sender, TListItem Item, Elrevia.Vcl.Types.TRect Rect, Elrevia.Vcl.Windows.TOwnerDrawState State);

    public delegate void TLVEditedEvent(object Sender, TListItem Item, ref string S);

    public delegate void TLVEditingEvent(object Sender, TListItem Item, ref bool AllowEdit);

    public delegate void TLVInfoTipEvent(object Sender, TListItem Item, ref string InfoTip);

    public delegate void TLVNotifyEvent(object Sender, TListItem Item);

    public delegate void TLVOwnerDataEvent(object Sender, TListItem Item);

    /// <summary>
    /// The delegate carries every search input (match kind, string, position, data, start index,
    /// direction and wrap flag) and hands back an index through ref Index.
    /// </summary>
    public delegate void TLVOwnerDataFindEvent(object Sender, TItemFind Find, string FindString, Elrevia.Vcl.Types.TPoint FindPosition, object FindData, int StartIndex, TSearchDirection Direction, bool Wrap, ref int Index);

    public delegate void TLVOwnerDataHintEvent(object Sender, int StartIndex, int EndIndex);

    /// <summary>
    /// The change covers the item range StartIndex to EndIndex and passes both the old and the new
    /// TItemStates sets.
    /// </summary>
    public delegate void TLVOwnerDataStateChangeEvent(object Sender, int StartIndex, int EndIndex, TItemStates OldState, TItemStates NewState);

    public delegate void TLVSelectItemEvent(object Sender, TListItem Item, bool Selected);

    public delegate void TLVSubItemImageEvent(object Sender, TListItem Item, int SubItem, ref int ImageIndex);

    public enum TListArrangement : byte
    {
        arAlignBottom = 0,
        arAlignLeft = 1,
        arAlignRight = 2,
        arAlignTop = 3,
        arDefault = 4,
        arSnapToGrid = 5,
    }

    public enum TListHotTrackStyle : byte
    {
        htHandPoint = 0,
        htUnderlineCold = 1,
        htUnderlineHot = 2,
    }

    [System.Serializable]
    [System.Flags]
    public enum TListHotTrackStyles : byte
    {
        htHandPoint = 1,
        htUnderlineCold = 2,
        htUnderlineHot = 4,
    }

    /// <summary>
    /// As with TItemRequest, the singular name holds the bits here and TMultiSelectStyles holds the
    /// ordinals. For example, msVisibleOnly is 4 here and 2 there.
    /// </summary>
    [System.Serializable]
    [System.Flags]
    public enum TMultiSelectStyle : byte
    {
        msControlSelect = 1,
        msShiftSelect = 2,
        msVisibleOnly = 4,
        msSiblingOnly = 8,
    }

    public enum TMultiSelectStyles : byte
    {
        msControlSelect = 0,
        msShiftSelect = 1,
        msVisibleOnly = 2,
        msSiblingOnly = 3,
    }

    public enum TNodeAttachMode : byte
    {
        naAdd = 0,
        naAddFirst = 1,
        naAddChild = 2,
        naAddChildFirst = 3,
        naInsert = 4,
    }

    public enum TNodeState : byte
    {
        nsCut = 0,
        nsDropHilited = 1,
        nsFocused = 2,
        nsSelected = 3,
        nsExpanded = 4,
    }

    public enum TSearchDirection : byte
    {
        sdLeft = 0,
        sdRight = 1,
        sdAbove = 2,
        sdBelow = 3,
        sdAll = 4,
    }

    public enum TSortType : byte
    {
        stNone = 0,
        stData = 1,
        stText = 2,
        stBoth = 3,
    }

    /// <summary>
    /// Flags is a ref TTBCustomDrawFlags set, so a handler can set or clear bits as well as change
    /// DefaultDraw.
    /// </summary>
    public delegate void TTBAdvancedCustomDrawBtnEvent(TToolBar Sender, TToolButton Button, TCustomDrawState State, TCustomDrawStage Stage, ref TTBCustomDrawFlags Flags, ref bool DefaultDraw);

    public delegate void TTBAdvancedCustomDrawEvent(TToolBar Sender, Elrevia.Vcl.Types.TRect ARect, TCustomDrawStage Stage, ref bool DefaultDraw);

    public delegate void TTBButtonEvent(TToolBar Sender, TToolButton Button);

    public delegate void TTBCustomDrawBtnEvent(TToolBar Sender, TToolButton Button, TCustomDrawState State, ref bool DefaultDraw);

    public delegate void TTBCustomDrawEvent(TToolBar Sender, Elrevia.Vcl.Types.TRect ARect, ref bool DefaultDraw);

    [System.Serializable]
    [System.Flags]
    public enum TTBCustomDrawFlags : byte
    {
        tbNoEdges = 1,
        tbHiliteHotTrack = 2,
        tbNoOffset = 4,
        tbNoMark = 8,
        tbNoEtchedEffect = 16,
    }

    public delegate void TTBCustomizeQueryEvent(TToolBar Sender, int Index, ref bool Allow);

    public delegate void TTBNewButtonEvent(TToolBar Sender, int Index, ref TToolButton Button);

    public delegate void TTVAdvancedCustomDrawEvent(TCustomTreeView Sender, Elrevia.Vcl.Types.TRect ARect, TCustomDrawStage Stage, ref bool DefaultDraw);

    /// <summary>
    /// PaintImages and DefaultDraw are both ref, so a handler returns two separate decisions.
    /// </summary>
    public delegate void TTVAdvancedCustomDrawItemEvent(TCustomTreeView Sender, TTreeNode Node, TCustomDrawState State, TCustomDrawStage Stage, ref bool PaintImages, ref bool DefaultDraw);

    public delegate void TTVChangedEvent(object Sender, TTreeNode Node);

    public delegate void TTVChangingEvent(object Sender, TTreeNode Node, ref bool AllowChange);

    public delegate void TTVCollapsingEvent(object Sender, TTreeNode Node, ref bool AllowCollapse);

    public delegate void TTVCompareEvent(object Sender, TTreeNode Node1, TTreeNode Node2, [Elrevia.Vcl.Variants.Variant] object Data, ref int Compare);

    public delegate int TTVCompareProc(TTreeNode lParam1, TTreeNode lParam2, [Elrevia.Vcl.Variants.Variant] object lParamSort);

    public delegate void TTVCreateNodeClassEvent(TCustomTreeView Sender, [Elrevia.Delphi.System.TAliasType(typeof(TTreeNodeClass))] ref Elrevia.Delphi.System.TMetaClass NodeClass);

    public delegate void TTVCustomDrawEvent(TCustomTreeView Sender, Elrevia.Vcl.Types.TRect ARect, ref bool DefaultDraw);

    public delegate void TTVCustomDrawItemEvent(TCustomTreeView Sender, TTreeNode Node, TCustomDrawState State, ref bool DefaultDraw);

    public delegate void TTVEditedEvent(object Sender, TTreeNode Node, ref string S);

    public delegate void TTVEditingEvent(object Sender, TTreeNode Node, ref bool AllowEdit);

    public delegate void TTVExpandedEvent(object Sender, TTreeNode Node);

    public delegate void TTVExpandingEvent(object Sender, TTreeNode Node, ref bool AllowExpansion);

    public enum TToolButtonStyle : byte
    {
        tbsButton = 0,
        tbsCheck = 1,
        tbsDropDown = 2,
        tbsSeparator = 3,
        tbsDivider = 4,
    }

    public enum TUDAlignButton : byte
    {
        udLeft = 0,
        udRight = 1,
    }

    public enum TUDBtnType : byte
    {
        btNext = 0,
        btPrev = 1,
    }

    public delegate void TUDChangingEvent(object Sender, ref bool AllowChange);

    /// <summary>
    /// This extends TUDChangingEvent by adding a short NewValue and a TUpDownDirection alongside
    /// the ref AllowChange.
    /// </summary>
    public delegate void TUDChangingEventEx(object Sender, ref bool AllowChange, short NewValue, TUpDownDirection Direction);

    public delegate void TUDClickEvent(object Sender, TUDBtnType Button);

    public enum TUDOrientation : byte
    {
        udHorizontal = 0,
        udVertical = 1,
    }

    public enum TUpDownDirection : byte
    {
        updNone = 0,
        updUp = 1,
        updDown = 2,
    }

    public enum TViewStyle : byte
    {
        vsIcon = 0,
        vsSmallIcon = 1,
        vsList = 2,
        vsReport = 3,
    }

    /// <summary>
    /// The range runs from -2 to int.MaxValue. The members only name these ends, and a C# enum
    /// accepts unnamed values, so any int in between is a valid TWidth.
    /// </summary>
    [Elrevia.Delphi.System.TSignedSubrange(-2, 2147483647, typeof(int))]
    [Elrevia.Delphi.System.TSubrange]
    public enum TWidth : int
    {
        MinValue = -2,
        MaxValue = 2147483647,
    }
}
