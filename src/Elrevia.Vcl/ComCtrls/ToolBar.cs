/*
 * Hosts toolbar buttons and other child controls in a native toolbar window. The managed list
 * FButtons is kept in the same order as the native items, and FButtonHashTable maps each native
 * item back to its control through the control's hash code, which is stored as the item data.
 * Inserting, moving and resizing children flows through InsertButton, ReorderButton and
 * AdjustControl into UpdateItem or UpdateItem2, and then into RepositionButton, which copies
 * native item rectangles back onto the controls. WrapButtons, CalcSize and the WrapTo helpers
 * compute the wrap points and the auto-size extent. CNNotify routes native customization and
 * custom-draw notifications to the On events, while TrackMenu, InitMenu and CheckMenuDropdown run
 * a keyboard menu loop over buttons tied to menu items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.CommCtrl;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.ImgList;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Themes;
using Elrevia.Vcl.ToolWin;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.ComCtrls
{
    public partial class TToolBar : TToolWindow {
        /// <summary>
        /// Carries trial wrap flags, one bit per FButtons entry, between WrapButtonsAt, CalcSize
        /// and WrapButtons; when WrapStates is null, CalcSize reads each button's own Wrap property
        /// instead.
        /// </summary>
        private struct WrapInfo {
            public TBits WrapStates;
        }

        /// <summary>
        /// Result of FindMouseButton: Control is the tool button under the cursor, and CapControl
        /// is the child holding mouse capture, kept only when the toolbar itself has capture and
        /// that control is one of its children.
        /// </summary>
        private struct MouseTarget {
            public TControl Control;
            public TControl CapControl;
        }

        /// <summary>
        /// Requested button size; CreateButtons raises it to at least 1, sends it to the window and
        /// then overwrites both fields with the size the window reports through GetButtonSize.
        /// </summary>
        internal int FButtonWidth;
        internal int FButtonHeight;
        /// <summary>
        /// Managed list of child controls in toolbar order, tool buttons and other controls alike;
        /// UpdateItem uses the FButtons index as the command id and ToIndex as the native position,
        /// and ReorderButton moves an entry in both places together.
        /// </summary>
        internal TList FButtons;
        internal string FCaption;
        internal TCanvas FCanvas;
        /// <summary>
        /// Set by CanvasChanged when the canvas Font or Brush changes inside a button pre-paint
        /// handler; CNNotify then builds a native font from the canvas font.
        /// </summary>
        internal bool FCanvasChanged;
        internal bool FCustomizable;
        internal bool FCustomizing;
        internal bool FShowCaptions;
        internal bool FList;
        internal bool FFlat;
        internal bool FTransparent;
        /// <summary>
        /// True once SetTransparent has been called, whatever the value; stored_Transparent returns
        /// it, so the constructor's theme-based default is not streamed but an explicit assignment
        /// is.
        /// </summary>
        internal bool FTransparentSet;
        internal bool FWrapable;
        internal TCustomImageList FImages;
        internal TChangeLink FImageChangeLink;
        internal TCustomImageList FDisabledImages;
        internal TChangeLink FDisabledImageChangeLink;
        internal TCustomImageList FHotImages;
        internal TChangeLink FHotImageChangeLink;
        internal int FIndent;
        /// <summary>
        /// Set in CreateParams from InitCommonControl; when true, UpdateImages hands image list
        /// handles to the window, otherwise LoadImages builds a bitmap strip.
        /// </summary>
        internal bool FNewStyle;
        internal TBitmap FNullBitmap;
        /// <summary>
        /// Bitmap handle last given to the window by LoadImages, 0 when none; CreateWnd resets it
        /// so the first LoadImages on a new window adds a bitmap instead of replacing one.
        /// </summary>
        internal uint FOldHandle;
        /// <summary>
        /// Set while the reset notification restores the saved layout; RemoveButton and the
        /// customize begin, end and delete notifications check it to tell a restore from user
        /// customizing.
        /// </summary>
        internal bool FRestoring;
        /// <summary>
        /// Nesting counter raised by BeginUpdate and lowered by EndUpdate; RefreshButton requires
        /// it to be 0, while UpdateButton, RepositionButtons and AlignControls require it to be at
        /// most 0, so layout work nested in a batch is skipped.
        /// </summary>
        internal int FUpdateCount;
        /// <summary>
        /// Computed in CreateWnd from the text metrics of a stock font.
        /// </summary>
        internal int FHeightMargin;
        /// <summary>
        /// Separators created by the insert-query notification in the current customize session;
        /// reset to 0 when customizing begins and added to the index passed to
        /// OnCustomizeNewButton.
        /// </summary>
        internal int FSeparators;
        internal TTBAdvancedCustomDrawEvent FOnAdvancedCustomDraw;
        internal TTBAdvancedCustomDrawBtnEvent FOnAdvancedCustomDrawButton;
        internal TTBCustomDrawEvent FOnCustomDraw;
        internal TTBCustomDrawBtnEvent FOnCustomDrawButton;
        internal TTBCustomizeQueryEvent FOnCustomizeCanDelete;
        internal TTBCustomizeQueryEvent FOnCustomizeCanInsert;
        internal TTBNewButtonEvent FOnCustomizeNewButton;
        internal TNotifyEvent FOnCustomized;
        internal TTBButtonEvent FOnCustomizeDelete;
        internal TTBButtonEvent FOnCustomizeAdded;
        internal TNotifyEvent FOnCustomizing;
        internal TNotifyEvent FOnCustomizeReset;
        /// <summary>
        /// When true, losing mouse capture during the menu loop cancels it; InitMenu without a
        /// button and CNDropDownClosed set it, while CheckMenuDropdown, ClickButton and CancelMenu
        /// clear it.
        /// </summary>
        internal bool FCaptureChangeCancels;
        /// <summary>
        /// True while TrackMenu pumps messages; keyboard, capture and mouse handlers act
        /// differently while it is set, and clearing it ends the loop.
        /// </summary>
        internal bool FInMenuLoop;
        /// <summary>
        /// Popup shown by CheckMenuDropdown: either a button's own DropdownMenu, or a temporary
        /// popup filled by moving the subitems of FButtonMenu into it, which ClearTempMenu moves
        /// back before freeing the popup.
        /// </summary>
        internal TPopupMenu FTempMenu;
        internal TMenuItem FButtonMenu;
        internal TToolButton FMenuButton;
        internal bool FMenuResult;
        internal bool FMenuDropped;
        internal TMainMenu FMenu;
        internal string FCustomizeKeyName;
        internal string FCustomizeValueName;
        /// <summary>
        /// Font created from the canvas font for one button during item pre-paint, and the font it
        /// displaced in the device context; both are released at the next item pre-paint that finds
        /// them set.
        /// </summary>
        internal int FOurFont;
        internal int FStockFont;
        internal bool FHideClippedButtons;
        /// <summary>
        /// Maps a control's GetHashCode value, stored as native item data, back to the control;
        /// UpdateItem and DoGetButton add entries, and RemoveButton and ReorderButton remove them.
        /// </summary>
        protected internal Hashtable FButtonHashTable;

        /// <summary>
        /// Finds the FButtons index where a control at (ALeft, ATop) belongs. The first loop splits
        /// FButtons into rows ending at a wrapped button or the last entry and keeps the row whose
        /// end has the Top closest to ATop, stopping early on an exact match. The second loop
        /// returns the first index in that row whose Left is at or right of ALeft, or one past the
        /// row end. OldIndex is the control's current index, or negative for a new control.
        /// </summary>
        internal int ButtonIndex(int OldIndex, int ALeft, int ATop) {
            int Result;
            // A list of one entry or none leaves nothing to reorder, so an existing control keeps
            // its slot.
            if (OldIndex >= 0 && FButtons.Count <= 1)
                Result = OldIndex;
            else {
                Result = 0;
                if (FButtons.Count != 0) {
                    TControl Control;
                    int MinDist;
                    int RowStart = 0;
                    int BestRowStart = 0;
                    int BestRowEnd = 0;
                    // Example: one row with Lefts 0, 23 and 46 at Top 0, OldIndex -1, ALeft 30 and
                    // ATop 0. Only index 2 ends a row, giving MinDist 0 and the row 0 to 2; the
                    // second loop stops at index 2, the first Left (46) not less than 30, so the
                    // control goes before that button.
                    for (MinDist = int.MaxValue; MinDist > 0 && Result < FButtons.Count; Result++) {
                        if (Result != OldIndex) {
                            Control = FButtons[Result] as TControl;
                            // A row ends at a tool button with Wrap set or at the last entry, and
                            // RowStart moves past it so the next row starts after it.
                            if (Control is TToolButton && (Control as TToolButton).Wrap || Result == FButtons.Count - 1) {
                                if (System.Math.Abs(ATop - Control.Top) < MinDist) {
                                    MinDist = System.Math.Abs(ATop - Control.Top);
                                    BestRowStart = RowStart;
                                    BestRowEnd = Result;
                                }
                                RowStart = Result + 1;
                            }
                        }
                        else
                            BestRowEnd = Result;
                    }
                    for (Result = BestRowStart; Result <= BestRowEnd; Result++) {
                        if (Result != OldIndex && ALeft <= (FButtons[Result] as TControl).Left)
                            break;
                    }
                    // Landing just after the control's own slot in the same row would put it back
                    // where it already is, so OldIndex is kept and ReorderButton sees no move.
                    if (Result == OldIndex + 1 && OldIndex >= BestRowStart && OldIndex <= BestRowEnd)
                        Result = OldIndex;
                }
            }
            return Result;
        }
        /// <summary>
        /// OnChange target attached to the canvas Font and Brush only while a button pre-paint
        /// handler runs, so any change that handler makes marks the canvas for the native font
        /// rebuild in CNNotify.
        /// </summary>
        internal void CanvasChanged(object Sender) {
            FCanvasChanged = true;
        }
        /// <summary>
        /// Fills a customization notification record for item iItem. An index inside FButtons
        /// describes the existing control; an index past the end asks OnCustomizeNewButton for a
        /// button, passing the offset past the existing entries plus the separators added this
        /// session. Returns false for a non-button control, a missing handler or a handler that
        /// returns null, and the record is left untouched in that case.
        /// </summary>
        internal bool DoGetButton(ref tagNMTOOLBAR NMToolbar) {
            TControl Control = null;
            TToolButton Button;
            bool Result;
            if (NMToolbar.iItem >= FButtons.Count) {
                Result = FOnCustomizeNewButton != null;
                if (Result) {
                    TToolButton NewButton = null;
                    FOnCustomizeNewButton(this, NMToolbar.iItem - FButtons.Count + FSeparators, ref NewButton);
                    Control = NewButton;
                    Result = Control != null;
                    // A handler-created button is linked to this toolbar here but not added to
                    // FButtons.
                    if (Result) (Control as TToolButton).FToolBar = this;
                }
            }
            else {
                Control = FButtons[NMToolbar.iItem] as TControl;
                Result = Control is TToolButton;
            }
            if (Result) {
                Button = (TToolButton)Control;
                string Text;
                byte[] Bytes;
                TToolButtonStyle Style = Button.Style;
                // Separators and dividers are described by the separator resource string rather
                // than their caption, and every text carries two trailing NUL characters.
                if (Style == TToolButtonStyle.tbsSeparator || Style == TToolButtonStyle.tbsDivider)
                    Text = string.Concat(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SSeparator"), "\0\0");
                else
                    Text = string.Concat(Button.Caption, "\0\0");
                Bytes = Elrevia.Delphi.System.Unit.PlatformBytesOf(Text);
                // The copied bytes are cut to 128 characters' worth; with a char size of 2 that is
                // 256 bytes, and cchText becomes 256 / 2 = 128, while shorter text keeps its full
                // length.
                int MaxBytes = 128 * Marshal.SystemDefaultCharSize;
                if ((Bytes != null ? Bytes.Length : 0) > MaxBytes) {
                    byte[] Truncated = new byte[MaxBytes];
                    System.Array.Copy(Bytes, Truncated, MaxBytes);
                    Bytes = Truncated;
                }
                Marshal.Copy(Bytes, 0, NMToolbar.pszText, Bytes != null ? Bytes.Length : 0);
                NMToolbar.cchText = (Bytes != null ? Bytes.Length : 0) / Marshal.SystemDefaultCharSize;
                // With captions shown the text is also added to the native string list and its
                // returned index stored; otherwise iString is -1.
                if (ShowCaptions)
                    NMToolbar.tbButton.iString = Perform((uint)Unit._TB_ADDSTRING, 0, Text);
                else
                    NMToolbar.tbButton.iString = -1;
                // The command id is the button's Index, and the item data is the hash key that
                // finds the control again in FButtonHashTable.
                NMToolbar.tbButton.idCommand = Button.Index;
                NMToolbar.tbButton.iBitmap = Button.ImageIndex;
                NMToolbar.tbButton.fsStyle = (byte)Unit.ButtonStyles[(int)Button.Style];
                NMToolbar.tbButton.fsState = Button.GetButtonState();
                NMToolbar.tbButton.dwData = Control.GetHashCode();
                // The mapping is added once per control; a control already present as a value is
                // not added again.
                if (!FButtonHashTable.ContainsValue(Control))
                    FButtonHashTable.Add(NMToolbar.tbButton.dwData, Control);
            }
            return Result;
        }
        /// <summary>
        /// Gives the window one bitmap holding the images of AImages side by side, or a 1x1 copy of
        /// FNullBitmap when AImages is null. The first call after CreateWnd sends it with message
        /// 1043; later calls send message 1070 to swap FOldHandle for it across ButtonCount buttons
        /// and then delete the old bitmap. The new handle is kept in FOldHandle, so this toolbar
        /// owns the bitmap the window uses.
        /// </summary>
        internal void LoadImages(TCustomImageList AImages) {
            uint NewHandle;
            TBitmap Bitmap;
            if (AImages != null)
                NewHandle = GetImageBitmap(this, AImages);
            else {
                Bitmap = new TBitmap();
                try {
                    Bitmap.Assign(FNullBitmap);
                    // ReleaseHandle detaches the handle before Free, so the bitmap outlives its
                    // TBitmap wrapper.
                    NewHandle = Bitmap.ReleaseHandle();
                }
                finally { Bitmap.Free(); }
            }
            if (FOldHandle == 0u) {
                tagTBADDBITMAP AddBitmap = new tagTBADDBITMAP();
                AddBitmap.hInst = 0;
                AddBitmap.nID = NewHandle;
                object Param = AddBitmap;
                Perform(1043u, ButtonCount, ref Param);
            }
            else {
                TBREPLACEBITMAP ReplaceBitmap = new TBREPLACEBITMAP();
                ReplaceBitmap.hInstOld = 0;
                ReplaceBitmap.nIDOld = FOldHandle;
                ReplaceBitmap.hInstNew = 0;
                ReplaceBitmap.nIDNew = NewHandle;
                ReplaceBitmap.nButtons = ButtonCount;
                object Param = ReplaceBitmap;
                Perform(1070u, 0, ref Param);
                if (FOldHandle != 0u) Windows.Unit.DeleteObject(FOldHandle);
            }
            FOldHandle = NewHandle;
        }
        internal TToolButton GetButton(int Index) { return FButtons[Index] as TToolButton; }
        internal int GetButtonCount() { return FButtons.Count; }
        /// <summary>
        /// Reads the button size from the window into AWidth and AHeight, leaving them unchanged
        /// when there is no window or a query fails. Newer common controls report both in one
        /// packed value; older ones are asked for an item rectangle.
        /// </summary>
        internal void GetButtonSize(ref int AWidth, ref int AHeight) {
            TRect ButtonRect = new TRect();
            _TBBUTTON ButtonInfo = new _TBBUTTON();
            if (HandleAllocated()) {
                int I;
                // Height is in the high 16 bits and width in the low 16 bits; a reply of 1441815
                // is 22 * 65536 + 23, giving AHeight 22 and AWidth 23.
                if (Unit.GetComCtlVersion() >= 262214) {
                    I = Perform(1082u, 0, 0);
                    AHeight = (int)((uint)I >> 16);
                    AWidth = I & 65535;
                }
                else {
                    // Walks back from the last native item while the item query (message 1047)
                    // succeeds and the item's style has bit 1 set, stopping at the last item
                    // without that bit.
                    I = InternalButtonCount() - 1;
                    if (I >= 0) {
                        object Param;
                        int Res;
                        while (I >= 0) {
                            Param = ButtonInfo;
                            Res = Perform(1047u, I, ref Param);
                            ButtonInfo = (_TBBUTTON)Param;
                            if (Res == 0 || (ButtonInfo.fsStyle & 1) == 0)
                                break;
                            I--;
                        }
                        // When every item had the bit, only the height is taken, from item 0's
                        // rectangle; otherwise width and height both come from the item found.
                        if (I < 0) {
                            Param = ButtonRect;
                            Res = Perform(1053u, 0, ref Param);
                            ButtonRect = (TRect)Param;
                            if (Res != 0) AHeight = ButtonRect.Bottom - ButtonRect.Top;
                        }
                        else {
                            Param = ButtonRect;
                            Res = Perform(1053u, I, ref Param);
                            ButtonRect = (TRect)Param;
                            if (Res != 0) {
                                AHeight = ButtonRect.Bottom - ButtonRect.Top;
                                AWidth = ButtonRect.Right - ButtonRect.Left;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Row count reported by the window, exposed as RowCount.
        /// </summary>
        internal int GetRowCount() { return Perform(1064u, 0, 0); }
        /// <summary>
        /// List is applied as a creation style in CreateParams, so a change recreates the window.
        /// </summary>
        internal void SetList(bool Value) {
            if (FList != Value) {
                FList = Value;
                RecreateWnd();
            }
        }
        /// <summary>
        /// Recreating the window is skipped while loading because CreateParams adds the captions
        /// style when the window is created; AdjustSize runs in both cases.
        /// </summary>
        internal void SetShowCaptions(bool Value) {
            if (FShowCaptions != Value) {
                FShowCaptions = Value;
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                    RecreateWnd();
                AdjustSize();
            }
        }
        /// <summary>
        /// Flat is a creation style and also changes the separator and border arithmetic in
        /// CalcSize, so a change rebuilds the window.
        /// </summary>
        internal void SetFlat(bool Value) {
            if (FFlat != Value) {
                FFlat = Value;
                RecreateWnd();
            }
        }
        /// <summary>
        /// FTransparentSet is set even when the value is unchanged, so assigning the current value
        /// still makes the property streamable.
        /// </summary>
        internal void SetTransparent(bool Value) {
            if (FTransparent != Value) {
                FTransparent = Value;
                RecreateWnd();
            }
            FTransparentSet = true;
        }
        /// <summary>
        /// Wrapping only affects layout, so the window is kept; the size is recomputed here only
        /// under AutoSize, and otherwise WMSize rewraps on the next resize.
        /// </summary>
        internal void SetWrapable(bool Value) {
            if (FWrapable != Value) {
                FWrapable = Value;
                if (AutoSize) AdjustSize();
            }
        }
        /// <summary>
        /// Registers a new child coming from ControlChange. A control that is not loading is placed
        /// by its position: an entry already in FButtons is moved by ReorderButton, and a new one
        /// is inserted at the ButtonIndex slot in FButtons and natively. A loading control is
        /// appended in streaming order and pushed through UpdateButton. Positions are then
        /// refreshed from index 0 when wrapping, since any row can change, or from Pos onward, and
        /// all native buttons are rebuilt.
        /// </summary>
        internal void InsertButton(TControl Control) {
            if (Control is TToolButton) (Control as TToolButton).FToolBar = this;
            int Pos;
            if ((TComponentHelper.get_ComponentState(Control) & TComponentState.csLoading) == 0) {
                int Index = FButtons.IndexOf(Control);
                if (Index >= 0)
                    Pos = ReorderButton(Index, Control.Left, Control.Top);
                else {
                    // Index is -1 here, so ButtonIndex treats the control as new.
                    Pos = ButtonIndex(Index, Control.Left, Control.Top);
                    FButtons.Insert(Pos, Control);
                    UpdateItem(Unit._TB_INSERTBUTTON, Pos, Pos);
                }
            }
            else {
                Pos = FButtons.Add(Control);
                UpdateButton(Pos);
            }
            if (Wrapable) RepositionButtons(0); else RepositionButtons(Pos);
            RecreateButtons();
        }
        /// <summary>
        /// Detaches a child coming from ControlChange. While customizing and not restoring, only
        /// FButtons and the button's toolbar link change; otherwise the hash entry is removed,
        /// message 1046 is sent for the index Remove returned, and layout is refreshed as in
        /// InsertButton.
        /// </summary>
        internal void RemoveButton(TControl Control) {
            int I = FButtons.IndexOf(Control);
            if (I >= 0) {
                if (Control is TToolButton) (Control as TToolButton).FToolBar = null;
                int Pos = FButtons.Remove(Control);
                if (!FCustomizing || FRestoring) {
                    FButtonHashTable.Remove(Control.GetHashCode());
                    Perform(1046u, Pos, 0);
                    ResizeButtons();
                    if (Wrapable) RepositionButtons(0); else RepositionButtons(Pos);
                    RecreateButtons();
                }
            }
        }
        /// <summary>
        /// Sends message 1046 for one native item and then inserts it again from FButtons. Does
        /// nothing and returns false while loading or inside an update batch; also returns false
        /// when Index is past the native count or either step fails.
        /// </summary>
        internal bool RefreshButton(int Index) {
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 && FUpdateCount == 0) {
                BeginUpdate();
                try {
                    // One window style bit is cleared while the item is rebuilt, and the saved
                    // style is restored in finally even if UpdateItem throws.
                    int Style = Windows.Unit.GetWindowLong(Handle, -16);
                    Windows.Unit.SetWindowLong(Handle, -16, Style & -268435457);
                    try {
                        return Index < InternalButtonCount() && UpdateItem(1046, Index, Index) && UpdateItem(Unit._TB_INSERTBUTTON, Index, Index);
                    }
                    finally {
                        Windows.Unit.SetWindowLong(Handle, -16, Style);
                    }
                }
                finally {
                    EndUpdate();
                }
            }
            return false;
        }
        /// <summary>
        /// Pushes one FButtons entry to the window: an index inside the native count is updated in
        /// place through UpdateItem2, any other index is inserted. Skipped while loading or inside
        /// an update batch; HandleNeeded creates the window first if needed.
        /// </summary>
        internal void UpdateButton(int Index) {
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 && FUpdateCount <= 0) {
                BeginUpdate();
                try {
                    HandleNeeded();
                    int Style = Windows.Unit.GetWindowLong(Handle, -16);
                    Windows.Unit.SetWindowLong(Handle, -16, Style & -268435457);
                    try {
                        if (Index < InternalButtonCount())
                            UpdateItem2(Unit._TB_SETBUTTONINFO, Index, Index);
                        else
                            UpdateItem(Unit._TB_INSERTBUTTON, Index, Index);
                    }
                    finally {
                        Windows.Unit.SetWindowLong(Handle, -16, Style);
                    }
                }
                finally {
                    EndUpdate();
                }
            }
        }
        /// <summary>
        /// Pushes every FButtons entry to the window, updating existing slots and inserting the
        /// rest, with the same style bit cleared meanwhile; unlike UpdateButton it runs while
        /// loading and inside a batch.
        /// </summary>
        internal void UpdateButtons() {
            BeginUpdate();
            try {
                HandleNeeded();
                int Style = Windows.Unit.GetWindowLong(Handle, -16);
                Windows.Unit.SetWindowLong(Handle, -16, Style & -268435457);
                try {
                    int Count = InternalButtonCount();
                    for (int I = 0; I < FButtons.Count; I++) {
                        if (I < Count)
                            UpdateItem2(Unit._TB_SETBUTTONINFO, I, I);
                        else
                            UpdateItem(Unit._TB_INSERTBUTTON, I, I);
                    }
                }
                finally {
                    Windows.Unit.SetWindowLong(Handle, -16, Style);
                }
            }
            finally {
                EndUpdate();
            }
            // RepositionButtons runs after EndUpdate because it returns early while FUpdateCount
            // is above 0.
            RepositionButtons(0);
        }
        /// <summary>
        /// Copies the native state of item Index into its control, found through the item data in
        /// FButtonHashTable, then writes the button's resulting state back with message 1041 at the
        /// button's own Index; a failed item query leaves the button alone.
        /// </summary>
        internal void UpdateButtonState(int Index) {
            TToolButton Button;
            _TBBUTTON ButtonInfo = new _TBBUTTON();
            object Param = ButtonInfo;
            int Res = Perform(1047u, Index, ref Param);
            ButtonInfo = (_TBBUTTON)Param;
            if (Res != 0) {
                Button = FButtonHashTable[ButtonInfo.dwData] as TToolButton;
                Button.SetButtonState(ButtonInfo.fsState);
                Perform(1041u, Button.Index, Windows.Unit.MakeLong(Button.GetButtonState(), 0));
            }
        }
        /// <summary>
        /// Only tool buttons are synchronized; other hosted controls carry no button state.
        /// </summary>
        internal void UpdateButtonStates() {
            for (int I = 0; I < FButtons.Count; I++)
                if (FButtons[I] is TToolButton) UpdateButtonState(I);
        }
        /// <summary>
        /// Builds a native button record for FButtons[FromIndex] and sends it with Message at
        /// native position ToIndex, returning whether the reply was non-zero. Callers pass the
        /// insert message or message 1046, so one record builder serves both uses.
        /// </summary>
        internal bool UpdateItem(int Message, int FromIndex, int ToIndex) {
            TControl Control = FButtons[FromIndex] as TControl;
            TToolButton Button;
            _TBBUTTON ButtonInfo = new _TBBUTTON();
            string Text;
            if (Control is TToolButton) {
                Button = Control as TToolButton;
                TToolButtonStyle Style = Button.Style;
                // For separators and dividers the bitmap field carries the control's width instead
                // of an image index.
                if (Style == TToolButtonStyle.tbsSeparator || Style == TToolButtonStyle.tbsDivider) {
                    ButtonInfo.iBitmap = Button.Width;
                    ButtonInfo.idCommand = FromIndex;
                }
                else {
                    // A negative ImageIndex is sent as -2 rather than passed through.
                    if (Button.ImageIndex < 0) ButtonInfo.iBitmap = -2; else ButtonInfo.iBitmap = Button.ImageIndex;
                    ButtonInfo.idCommand = FromIndex;
                }
                // ButtonStyles maps the style enum to native style bits; bit 16 is added for
                // AutoSize only on common controls 262215 or later, and bit 4 for grouped buttons.
                ButtonInfo.fsStyle = (byte)Unit.ButtonStyles[(int)Button.Style];
                if (Button.AutoSize && Unit.GetComCtlVersion() >= 262215) ButtonInfo.fsStyle = (byte)(ButtonInfo.fsStyle | 16);
                ButtonInfo.fsState = Button.GetButtonState();
                if (Button.FGrouped) ButtonInfo.fsStyle = (byte)(ButtonInfo.fsStyle | 4);
                ButtonInfo.dwData = Control.GetHashCode();
                if (!FButtonHashTable.ContainsValue(Control)) FButtonHashTable.Add(ButtonInfo.dwData, Control);
                // Each caption is added to the native string list and its index stored; an empty
                // caption is sent as a single space so the button still gets a string slot.
                if (ShowCaptions) {
                    if (!string.IsNullOrEmpty(Button.Caption)) Text = string.Concat(Button.Caption, "\0\0"); else Text = " \0\0";
                    ButtonInfo.iString = Perform((uint)Unit._TB_ADDSTRING, 0, Text);
                }
                else
                    ButtonInfo.iString = -1;
            }
            else {
                ButtonInfo.fsStyle = (byte)Unit.ButtonStyles[3];
                ButtonInfo.iBitmap = Control.Width;
                ButtonInfo.idCommand = -1;
                if (!Control.Visible && (TComponentHelper.get_ComponentState(Control) & TComponentState.csDesigning) == 0)
                    ButtonInfo.fsState = (byte)(ButtonInfo.fsState | Unit.ButtonStates[3]);
                ButtonInfo.dwData = Control.GetHashCode();
                if (!FButtonHashTable.ContainsValue(Control)) FButtonHashTable.Add(ButtonInfo.dwData, Control);
                ButtonInfo.iString = -1;
            }
            object Param = ButtonInfo;
            int Res = Perform((uint)Message, ToIndex, ref Param);
            return Res != 0;
        }
        /// <summary>
        /// Updates an existing native item in place from FButtons[FromIndex] through a button-info
        /// record whose dwMask selects the fields sent: 124 for tool buttons, plus 1 when an image
        /// is set and 2 when text is set, and 126 for other controls. Returns whether the reply to
        /// Message at ToIndex was non-zero.
        /// </summary>
        internal bool UpdateItem2(int Message, int FromIndex, int ToIndex) {
            TToolButton Button;
            TControl Control;
            TBBUTTONINFO ButtonInfo = new TBBUTTONINFO();
            string Text;
            IntPtr Buffer = IntPtr.Zero;
            try {
                Control = FButtons[FromIndex] as TControl;
                ButtonInfo.cbSize = (uint)Marshal.SizeOf((object)ButtonInfo);
                if (Control is TToolButton) {
                    Button = Control as TToolButton;
                    ButtonInfo.dwMask = 124u;
                    TToolButtonStyle Style = Button.Style;
                    if (Style == TToolButtonStyle.tbsSeparator || Style == TToolButtonStyle.tbsDivider)
                        ButtonInfo.idCommand = FromIndex;
                    else {
                        ButtonInfo.dwMask = ButtonInfo.dwMask | 1u;
                        if (Button.ImageIndex < 0) ButtonInfo.iImage = -2; else ButtonInfo.iImage = Button.ImageIndex;
                        ButtonInfo.idCommand = FromIndex;
                    }
                    // cx is cast to 16 bits, so a width above 65535 wraps around.
                    ButtonInfo.cx = (ushort)Button.Width;
                    ButtonInfo.fsStyle = (byte)Unit.ButtonStyles[(int)Button.Style];
                    // Unlike UpdateItem, AutoSize adds bit 16 here without a version check.
                    if (Button.AutoSize) ButtonInfo.fsStyle = (byte)(ButtonInfo.fsStyle | 16);
                    if (Button.Grouped) ButtonInfo.fsStyle = (byte)(ButtonInfo.fsStyle | 4);
                    ButtonInfo.fsState = Button.GetButtonState();
                    ButtonInfo.lParam = (uint)Control.GetHashCode();
                    if (ShowCaptions) {
                        if (!string.IsNullOrEmpty(Button.Caption)) Text = string.Concat(Button.Caption, "\0\0"); else Text = " \0\0";
                        // The text lives in unmanaged memory freed in finally right after the
                        // message returns, so the window must copy it during the call; cchText
                        // counts both trailing NULs.
                        Buffer = Marshal.StringToHGlobalAuto(Text);
                        ButtonInfo.pszText = Buffer;
                        ButtonInfo.cchText = Text.Length;
                        ButtonInfo.dwMask = ButtonInfo.dwMask | 2u;
                    }
                    else {
                        ButtonInfo.pszText = IntPtr.Zero;
                        ButtonInfo.cchText = 0;
                    }
                }
                else {
                    ButtonInfo.dwMask = 126u;
                    ButtonInfo.fsStyle = (byte)Unit.ButtonStyles[3];
                    ButtonInfo.cx = (ushort)Control.Width;
                    ButtonInfo.idCommand = -1;
                    ButtonInfo.lParam = (uint)Control.GetHashCode();
                    ButtonInfo.pszText = IntPtr.Zero;
                    ButtonInfo.cchText = 0;
                }
                object Param = ButtonInfo;
                int Res = Perform((uint)Message, ToIndex, ref Param);
                return Res != 0;
            }
            finally {
                if (Buffer != IntPtr.Zero) Marshal.FreeHGlobal(Buffer);
            }
        }
        /// <summary>
        /// Undoes the item move CheckMenuDropdown makes for a menu-item button, returning each item
        /// to FButtonMenu and freeing the temporary popup. It acts only when FButtonMenu,
        /// FMenuButton with a MenuItem, and FTempMenu are all set; CheckMenuDropdown does not
        /// assign FButtonMenu for a DropdownMenu popup.
        /// </summary>
        internal void ClearTempMenu() {
            if (FButtonMenu != null && FMenuButton != null && FMenuButton.MenuItem != null && FTempMenu != null) {
                // Items are taken from the end and inserted at 0, which keeps their order:
                // temporary A, B, C go back as C, then B before it, then A, giving A, B, C.
                for (int I = FTempMenu.Items.Count - 1; I >= 0; I--) {
                    TMenuItem Item = FTempMenu.Items[I];
                    FTempMenu.Items.Delete(I);
                    FButtonMenu.Insert(0, Item);
                }
                FTempMenu?.Free();
                FTempMenu = null;
                FMenuButton = null;
                FButtonMenu = null;
            }
        }
        /// <summary>
        /// Rebuilds all native items: sets record size, indent, bitmap size and the requested
        /// button size, sends message 1046 at index 0 once per native item counted at the start,
        /// reinserts every FButtons entry through UpdateButtons, reloads images, and finally reads
        /// the size the window chose back into FButtonWidth and FButtonHeight.
        /// </summary>
        internal void CreateButtons(int NewWidth, int NewHeight) {
            BeginUpdate();
            try {
                HandleNeeded();
                Perform(1054u, Marshal.SizeOf(typeof(_TBBUTTON)), 0);
                Perform(1071u, FIndent, 0);
                int ImageWidth, ImageHeight;
                // The bitmap size comes from the first assigned list in the order Images,
                // DisabledImages, HotImages, and is 0 by 0 when none is set.
                if (FImages != null) {
                    ImageWidth = FImages.Width;
                    ImageHeight = FImages.Height;
                }
                else if (FDisabledImages != null) {
                    ImageWidth = FDisabledImages.Width;
                    ImageHeight = FDisabledImages.Height;
                }
                else if (FHotImages != null) {
                    ImageWidth = FHotImages.Width;
                    ImageHeight = FHotImages.Height;
                }
                else {
                    ImageWidth = 0;
                    ImageHeight = 0;
                }
                Perform(1056u, 0, Windows.Unit.MakeLParam((ushort)ImageWidth, (ushort)ImageHeight));
                // Sizes are raised to at least 1 before being packed into 16-bit halves, so 0 or a
                // negative value becomes 1.
                if (NewWidth <= 0) NewWidth = 1;
                if (NewHeight <= 0) NewHeight = 1;
                Perform(1055u, 0, Windows.Unit.MakeLParam((ushort)NewWidth, (ushort)NewHeight));
                FButtonWidth = NewWidth;
                FButtonHeight = NewHeight;
            }
            finally {
                EndUpdate();
            }
            for (int I = InternalButtonCount() - 1; I >= 0; I--)
                Perform(1046u, 0, 0);
            UpdateButtons();
            UpdateImages();
            GetButtonSize(ref FButtonWidth, ref FButtonHeight);
        }
        /// <summary>
        /// With themes enabled the window is recreated too; the buttons are rebuilt with the new
        /// size, and CreateButtons may store a different size read back from the window.
        /// </summary>
        internal void SetButtonWidth(int Value) {
            if (Value != FButtonWidth) {
                FButtonWidth = Value;
                if (Themes.Unit.ThemeServices().ThemesEnabled) RecreateWnd();
                RecreateButtons();
            }
        }
        internal void SetButtonHeight(int Value) {
            if (Value != FButtonHeight) {
                FButtonHeight = Value;
                if (Themes.Unit.ThemeServices().ThemesEnabled) RecreateWnd();
                RecreateButtons();
            }
        }
        /// <summary>
        /// Under FNewStyle each assigned list handle is handed to the window, a null list being
        /// cleared by its setter instead; otherwise, with a window, the bitmap strip for Images is
        /// rebuilt.
        /// </summary>
        internal void UpdateImages() {
            if (FNewStyle) {
                if (FImages != null) SetImageList(FImages.Handle);
                if (FDisabledImages != null) SetDisabledImageList(FDisabledImages.Handle);
                if (FHotImages != null) SetHotImageList(FHotImages.Handle);
            }
            else if (HandleAllocated())
                LoadImages(FImages);
        }
        /// <summary>
        /// Change-link callback that reacts only when the sender is the current Images list,
        /// rebuilding all buttons so new images and sizes take effect.
        /// </summary>
        internal void ImageListChange(object Sender) {
            if (HandleAllocated() && object.Equals(Sender, Images)) RecreateButtons();
        }
        /// <summary>
        /// Sends the list handle with message 1072 when a window exists and repaints in either
        /// case.
        /// </summary>
        internal void SetImageList(int Value) {
            if (HandleAllocated()) Perform(1072u, 0, Value);
            Invalidate();
        }
        /// <summary>
        /// Moves the change link from the old list to the new one and asks for a free notification,
        /// so Notification clears Images if the list is destroyed; a null value clears the native
        /// list, and every call rebuilds the buttons.
        /// </summary>
        internal void SetImages(TCustomImageList Value) {
            if (FImages != null) FImages.UnRegisterChanges(FImageChangeLink);
            FImages = Value;
            if (FImages != null) {
                FImages.RegisterChanges(FImageChangeLink);
                FImages.FreeNotification(this);
            }
            else
                SetImageList(0);
            RecreateButtons();
        }
        /// <summary>
        /// Same pattern as ImageListChange, for DisabledImages.
        /// </summary>
        internal void DisabledImageListChange(object Sender) {
            if (HandleAllocated() && object.Equals(Sender, DisabledImages)) RecreateButtons();
        }
        internal void SetDisabledImageList(int Value) {
            if (HandleAllocated()) Perform(1078u, 0, Value);
            Invalidate();
        }
        /// <summary>
        /// Same pattern as SetImages, using message 1078 through SetDisabledImageList.
        /// </summary>
        internal void SetDisabledImages(TCustomImageList Value) {
            if (FDisabledImages != null) FDisabledImages.UnRegisterChanges(FDisabledImageChangeLink);
            FDisabledImages = Value;
            if (FDisabledImages != null) {
                FDisabledImages.RegisterChanges(FDisabledImageChangeLink);
                FDisabledImages.FreeNotification(this);
            }
            else
                SetDisabledImageList(0);
            RecreateButtons();
        }
        /// <summary>
        /// Same pattern as ImageListChange, for HotImages.
        /// </summary>
        internal void HotImageListChange(object Sender) {
            if (HandleAllocated() && object.Equals(Sender, HotImages)) RecreateButtons();
        }
        internal void SetHotImageList(int Value) {
            if (HandleAllocated()) Perform(1076u, 0, Value);
            Invalidate();
        }
        /// <summary>
        /// Same pattern as SetImages, using message 1076 through SetHotImageList.
        /// </summary>
        internal void SetHotImages(TCustomImageList Value) {
            if (FHotImages != null) FHotImages.UnRegisterChanges(FHotImageChangeLink);
            FHotImages = Value;
            if (FHotImages != null) {
                FHotImages.RegisterChanges(FHotImageChangeLink);
                FHotImages.FreeNotification(this);
            }
            else
                SetHotImageList(0);
            RecreateButtons();
        }
        /// <summary>
        /// Recreates the window; CreateButtons then sends the new indent, and CalcSize and
        /// WrapButtonsAt start each row at it.
        /// </summary>
        internal void SetIndent(int Value) {
            if (FIndent != Value) {
                FIndent = Value;
                RecreateWnd();
            }
        }
        /// <summary>
        /// Turns the toolbar into a menu bar for Value, with one auto-sized, grouped button per
        /// top-level menu item linked through MenuItem. It first drops csAcceptsControls (the new
        /// style is the constructor's set without it) and recreates the window, forces ShowCaptions
        /// on, and frees the buttons belonging to a previous menu. With no previous menu, existing
        /// buttons are kept and reused for the first items.
        /// </summary>
        internal void SetMenu([In] TMainMenu Value) {
            if (!object.Equals(FMenu, Value)) {
                if ((ControlStyle & TControlStyle.csAcceptsControls) != 0) {
                    ControlStyle = TControlStyle.csCaptureMouse | TControlStyle.csClickEvents | TControlStyle.csSetCaption | TControlStyle.csDoubleClicks | TControlStyle.csMenuEvents;
                    RecreateWnd();
                }
                ShowCaptions = true;
                int I;
                // Buttons are freed from the end because freeing one removes it from FButtons
                // through ControlChange, shifting later indexes.
                if (FMenu != null)
                    for (I = ButtonCount - 1; I >= 0; I--)
                        this[I].Free();
                if (FMenu != null) FMenu.RemoveFreeNotification(this);
                FMenu = Value;
                if (FMenu != null) {
                    FMenu.FreeNotification(this);
                    TToolButton Button;
                    // Only missing buttons are created: with two buttons and a four-item menu,
                    // buttons 2 and 3 are made, and the next loop links all four.
                    for (I = ButtonCount; I < FMenu.Items.Count; I++) {
                        Button = new TToolButton(this);
                        try {
                            Button.AutoSize = true;
                            Button.Grouped = true;
                            // Setting Parent inserts the button through ControlChange and
                            // InsertButton, so this[I] is the new button when its MenuItem is
                            // linked; if any step throws, the button is freed and the exception
                            // rethrown.
                            Button.Parent = this;
                            this[I].MenuItem = FMenu.Items[I];
                        }
                        catch {
                            Button.Free();
                            throw;
                        }
                    }
                    for (I = 0; I < FMenu.Items.Count; I++)
                        this[I].MenuItem = FMenu.Items[I];
                }
            }
        }
        /// <summary>
        /// Called from AlignControls for a non-button child that moved or resized. It first tries
        /// moving the entry to the index its position implies; if it stays, the control width is
        /// compared with its native rectangle. At design time a height different from ButtonHeight
        /// becomes the new ButtonHeight, which rebuilds everything. Otherwise a move or width
        /// change refreshes the item if its width changed and lays out all items, and no change
        /// only re-places this control.
        /// </summary>
        internal void AdjustControl(TControl Control) {
            int Pos = FButtons.IndexOf(Control);
            bool Changed, SizeChanged;
            TRect R = new TRect();
            if (Pos != -1) {
                Changed = ReorderButton(Pos, Control.Left, Control.Top) != Pos;
                SizeChanged = false;
                if (Changed) {
                    int NewPos = FButtons.IndexOf(Control);
                    // After a move the lower of the old and new indexes is kept as Pos.
                    if (NewPos < Pos) Pos = NewPos;
                }
                else {
                    object Param = R;
                    int Res = Perform(1053u, Pos, ref Param);
                    R = (TRect)Param;
                    if (Res != 0) {
                        SizeChanged = Control.Width != R.Right - R.Left;
                        Changed = SizeChanged;
                    }
                }
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 && Control.Height != ButtonHeight)
                    ButtonHeight = Control.Height;
                else if (Changed) {
                    if (SizeChanged) RefreshButton(Pos);
                    ResizeButtons();
                    RepositionButtons(0);
                }
                else
                    RepositionButton(Pos);
            }
        }
        /// <summary>
        /// Runs CreateButtons with the stored size and then ResizeButtons; skipped only when the
        /// toolbar is loading or being destroyed and has no window yet.
        /// </summary>
        internal void RecreateButtons() {
            if ((TComponentHelper.get_ComponentState(this) & (TComponentState.csLoading | TComponentState.csDestroying)) == 0 || HandleAllocated()) {
                CreateButtons(FButtonWidth, FButtonHeight);
                ResizeButtons();
            }
        }
        /// <summary>
        /// Rebuilds FButtons in native order after the customize dialog changed it, finding each
        /// control through the item data in FButtonHashTable. An item with data 0 gets a new
        /// separator TToolButton owned by the toolbar's owner, registered in the table; message
        /// 1046 is sent for the item and it is inserted again with the button's hash as data. All
        /// native buttons are then rebuilt.
        /// </summary>
        internal void RecreateButtonsFromToolbar() {
            TToolButton Button;
            _TBBUTTON ButtonInfo = new _TBBUTTON();
            int Count = Unit.SendMessage(Handle, 1048u, 0, 0);
            FButtons.Clear();
            for (int I = 0; I < Count; I++) {
                object Param = ButtonInfo;
                Messages.Unit.SendGetStructMessage(Handle, 1047u, I, ref Param, false);
                ButtonInfo = (_TBBUTTON)Param;
                if (ButtonInfo.dwData == 0) {
                    Button = new TToolButton(TComponentHelper.get_Owner(this));
                    Button.Style = TToolButtonStyle.tbsSeparator;
                    if (!FButtonHashTable.ContainsValue(Button)) FButtonHashTable.Add(Button.GetHashCode(), Button);
                    ButtonInfo.dwData = Button.GetHashCode();
                    Button.FToolBar = this;
                    Unit.SendMessage(Handle, 1046u, I, 0);
                    Messages.Unit.SendStructMessage(Handle, (uint)Unit._TB_INSERTBUTTON, I, ButtonInfo);
                }
                else
                    Button = FButtonHashTable[ButtonInfo.dwData] as TToolButton;
                FButtons.Add(Button);
            }
            RecreateButtons();
        }
        /// <summary>
        /// BeginUpdate and EndUpdate only count; nothing is flushed when the count returns to 0, so
        /// callers run their own follow-up such as RepositionButtons afterwards.
        /// </summary>
        internal void BeginUpdate() { FUpdateCount++; }
        internal void EndUpdate() { FUpdateCount--; }
        /// <summary>
        /// Sends message 1057 to recompute the native layout and then re-fits the control under
        /// AutoSize; skipped while loading or without a window.
        /// </summary>
        internal void ResizeButtons() {
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 && HandleAllocated()) {
                Perform(1057u, 0, 0);
                if (AutoSize) AdjustSize();
            }
        }
        /// <summary>
        /// Saves (Save true) or restores (false) the native button layout through the registry
        /// subkey and value named by CustomizeKeyName and CustomizeValueName, with hkr holding a
        /// predefined root key; the customize-begin notification saves and the reset notification
        /// restores.
        /// </summary>
        internal void SaveButtons(bool Save) {
            tagTBSAVEPARAMS SaveParams = new tagTBSAVEPARAMS();
            SaveParams.hkr = -2147483647;
            SaveParams.pszSubKey = FCustomizeKeyName;
            SaveParams.pszValueName = FCustomizeValueName;
            Messages.Unit.SendStructMessage(Handle, (uint)Unit._TB_SAVERESTORE, Save ? 1 : 0, SaveParams);
        }
        /// <summary>
        /// Native item count, which can differ from FButtons.Count while an entry is being added or
        /// removed.
        /// </summary>
        internal int InternalButtonCount() { return Perform(1048u, 0, 0); }
        /// <summary>
        /// Moves FButtons[OldIndex] to where its position puts it, mirrors the move natively and
        /// returns the final index. A target after the old slot is decremented because removing the
        /// entry shifts later ones down: OldIndex 1 and ButtonIndex 3 give Result 2, placing the
        /// control after the entry that was at 2.
        /// </summary>
        internal int ReorderButton(int OldIndex, int ALeft, int ATop) {
            int Result = ButtonIndex(OldIndex, ALeft, ATop);
            if (Result != OldIndex) {
                if (OldIndex < Result) Result--;
                TControl Control = FButtons[OldIndex] as TControl;
                FButtons.Delete(OldIndex);
                FButtons.Insert(Result, Control);
                BeginUpdate();
                try {
                    // The hash entry is removed first so UpdateItem, which adds only missing
                    // controls, registers it again for the reinserted item.
                    FButtonHashTable.Remove(Control.GetHashCode());
                    Perform(1046u, OldIndex, 0);
                    UpdateItem(Unit._TB_INSERTBUTTON, Result, Result);
                }
                finally {
                    EndUpdate();
                }
            }
            return Result;
        }

        /// <summary>
        /// After default handling, ends the menu loop when capture loss is marked as cancelling it.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Messages.Unit.WM_CAPTURECHANGED)]
        internal virtual void WMCaptureChanged(ref TMessage Message) {
            object Msg = Message;
            DefaultHandler(ref Msg);
            Message = Msg as TMessage;
            if (FInMenuLoop && FCaptureChangeCancels)
                CancelMenu();
        }

        /// <summary>
        /// A transparent toolbar leaves erasing to the window's default handling instead of the
        /// inherited erase.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Messages.Unit.WM_ERASEBKGND)]
        internal virtual void WMEraseBkgnd(ref TWMEraseBkgnd Message) {
            if (!Transparent) {
                base.WMEraseBkgnd(ref Message);
            }
            else {
                object Msg = Message;
                DefaultHandler(ref Msg);
                Message = Msg as TWMEraseBkgnd;
            }
        }

        /// <summary>
        /// Inside the menu loop the reply is 1; outside it the message is left unchanged.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Messages.Unit.WM_GETDLGCODE)]
        internal virtual void WMGetDlgCode(ref TWMNoParams Message) {
            if (FInMenuLoop)
                Message.Result = 1;
        }

        /// <summary>
        /// Serves the caption from FCaption, where WMSetText stores it. Text longer than TextMax -
        /// 1 is cut: TextMax 5 and caption Standard give Stan with Result 4, and a null caption
        /// gives Result 0.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Messages.Unit.WM_GETTEXT)]
        internal virtual void WMGetText(ref TWMGetText Message) {
            string s = FCaption;
            if ((s?.Length ?? 0) > Message.TextMax - 1) {
                int l = Message.TextMax - 1;
                if ((object)s == null) s = string.Empty;
                if (l > s.Length) s = s.PadRight(l); else s = s.Substring(0, l);
            }
            Message.Text = s;
            Message.Result = s?.Length ?? 0;
        }

        [MessageMethod(Elrevia.Vcl.Messages.Unit.WM_GETTEXTLENGTH)]
        internal virtual void WMGetTextLength(ref TWMNoParams Message) {
            Message.Result = FCaption?.Length ?? 0;
        }

        /// <summary>
        /// In the menu loop, codes 13 and 40 click the button at the index message 1095 returns,
        /// when it is in range; code 40 then returns without the inherited handler, while 13 still
        /// reaches it. Code 27 cancels the loop before the inherited handler runs.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Messages.Unit.WM_KEYDOWN)]
        internal virtual void WMKeyDown(ref TWMKey Message) {
            if (FInMenuLoop) {
                int Index = Perform(1095u, 0, 0);
                switch (Message.CharCode) {
                    case 13:
                    case 40:
                        if (Index > -1 && Index < FButtons.Count) {
                            TToolButton Button = FButtons[Index] as TToolButton;
                            ClickButton(Button);
                        }
                        if (Message.CharCode == 40)
                            return;
                        break;
                    case 27:
                        CancelMenu();
                        break;
                }
            }
            base.WMKeyDown(ref Message);
        }

        /// <summary>
        /// Answered by DefWindowProc directly, bypassing the inherited handlers.
        /// </summary>
        [MessageMethod(85)]
        internal virtual void WMNotifyFormat(ref TWMNotifyFormat Message) {
            Message.Result = Unit.DefWindowProc(Handle, Message.Msg, (int)Message.From, Message.Command);
        }

        /// <summary>
        /// Stores the text without calling the default handler, so WMGetText and WMGetTextLength
        /// answer from FCaption.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Messages.Unit.WM_SETTEXT)]
        internal virtual void WMSetText(ref TWMSetText Message) {
            FCaption = Message.Text;
        }

        /// <summary>
        /// Without AutoSize the buttons are rewrapped for the new size; the size WrapButtons
        /// computes is discarded, so only wrap flags and positions change.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Messages.Unit.WM_SIZE)]
        internal virtual void WMSize(ref TWMSize Message) {
            base.WMSize(ref Message);
            if (!AutoSize) {
                int NewWidth = Width;
                int NewHeight = Height;
                WrapButtons(ref NewWidth, ref NewHeight);
            }
        }

        /// <summary>
        /// Message 262 goes to the parent form's Dispatch, or to the default handler when there is
        /// no parent form.
        /// </summary>
        [MessageMethod(262)]
        internal virtual void WMSysChar(ref TWMKey Message) {
            TCustomForm ParentForm = Forms.Unit.GetParentForm(this, true);
            object Msg = Message;
            if (ParentForm != null)
                ParentForm.Dispatch(ref Msg);
            else
                DefaultHandler(ref Msg);
            Message = Msg as TWMKey;
        }

        /// <summary>
        /// Opens the menu loop from a system command when the toolbar is enabled, showing, has
        /// captions and menu-item buttons, is not already in the loop and GetCapture returns 0. The
        /// command type masked with 65520 must equal 61696, and keys 32 and 45 are excluded. Key 0
        /// opens the loop with no button; another key opens it only when a button's caption
        /// accelerator matches. Result 1 marks the message handled.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Messages.Unit.WM_SYSCOMMAND)]
        internal virtual void WMSysCommand(ref TWMSysCommand Message) {
            TToolButton Button;
            if (!FInMenuLoop && Enabled && Showing && ShowCaptions && HasMenuItemButtons(this) && (Message.CmdType & 65520) == 61696 && Message.Key != 32 && Message.Key != 45 && Windows.Unit.GetCapture() == 0u) {
                if (Message.Key == 0) Button = null; else Button = FindButtonFromAccel(Message.Key);
                if (Message.Key == 0 || Button != null) {
                    TrackMenu(Button);
                    Message.Result = 1;
                }
            }
        }

        /// <summary>
        /// For flat toolbars, redraws the area between the old and new sizes after the inherited
        /// handler: two rectangles are combined with mode 3, the bounding box of the result is
        /// widened 2 pixels to the left, and both regions are deleted before the inherited call.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Messages.Unit.WM_WINDOWPOSCHANGED)]
        internal virtual void WMWindowPosChanged(ref TWMWindowPosMsg Message) {
            if (Flat && HandleAllocated() && Parent != null) {
                uint OldRgn;
                int ClientAdj;
                uint NewRgn;
                int SizeAdj;
                TRect R;
                Windows.Unit.GetWindowRect(Handle, out R);
                SizeAdj = R.Right - R.Left - ClientWidth;
                ClientAdj = R.Bottom - R.Top - ClientHeight;
                OldRgn = Windows.Unit.CreateRectRgn(0, 0, Width - SizeAdj, Height - ClientAdj);
                tagWINDOWPOS WindowPos = Message.WindowPos;
                NewRgn = Windows.Unit.CreateRectRgn(0, 0, WindowPos.cx - ClientAdj, WindowPos.cy - ClientAdj);
                Windows.Unit.CombineRgn(OldRgn, NewRgn, OldRgn, 3);
                Windows.Unit.GetRgnBox(OldRgn, out R);
                R.Left = R.Left - 2;
                Windows.Unit.DeleteObject(OldRgn);
                Windows.Unit.DeleteObject(NewRgn);
                base.WMWindowPosChanged(ref Message);
                Windows.Unit.RedrawWindow(Handle, ref R, 0u, 5u);
            }
            else
                base.WMWindowPosChanged(ref Message);
        }

        /// <summary>
        /// Before a transparent toolbar moves or resizes, the parent is invalidated under the
        /// current bounds, unless both of the two lowest flag bits are set.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Messages.Unit.WM_WINDOWPOSCHANGING)]
        internal virtual void WMWindowPosChanging(ref TWMWindowPosMsg Message) {
            if (Transparent) {
                TRect R;
                if ((Message.WindowPos.flags & 3u) != 3u && Parent != null && Parent.HandleAllocated()) {
                    R = BoundsRect;
                    Windows.Unit.InvalidateRect(Parent.Handle, ref R, (LongBool)(-1));
                }
            }
            base.WMWindowPosChanging(ref Message);
        }

        /// <summary>
        /// Colour is applied when the window is created, so a change recreates the window.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Controls.Unit.CM_COLORCHANGED)]
        internal virtual void CMColorChanged(ref TMessage Message) {
            base.CMColorChanged(ref Message);
            RecreateWnd();
        }

        /// <summary>
        /// Handles accelerator keys when captions are shown. A matching button with a DropdownMenu
        /// or MenuItem opens the menu loop, except a dropdown-style button on common controls
        /// 262215 or later, which is clicked; other matches are clicked. Result 1 keeps the
        /// inherited handler from running.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Controls.Unit.CM_DIALOGCHAR)]
        internal virtual void CMDialogChar(ref TWMKey Message) {
            if (Enabled && Showing && ShowCaptions) {
                TToolButton Button = FindButtonFromAccel(Message.CharCode);
                if (Button != null) {
                    if ((Button.Style != TToolButtonStyle.tbsDropDown || Unit.GetComCtlVersion() < 262215) && (Button.DropdownMenu != null || Button.MenuItem != null))
                        TrackMenu(Button);
                    else
                        Button.Click();

                    Message.Result = 1;
                    return;
                }
            }
            base.CMDialogChar(ref Message);
        }

        /// <summary>
        /// Passes the enabled change on to every child control after the inherited handling.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Controls.Unit.CM_ENABLEDCHANGED)]
        internal virtual void CMEnabledChanged(ref TMessage Message) {
            base.CMEnabledChanged(ref Message);
            object Msg = Message;
            Broadcast(ref Msg);
            Message = Msg as TMessage;
        }

        /// <summary>
        /// With a window and captions shown, the font handle is sent with message 48 and the window
        /// recreated unless loading; children are notified with message 45320 in every case.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Controls.Unit.CM_FONTCHANGED)]
        internal virtual void CMFontChanged(ref TMessage Message) {
            if (HandleAllocated() && FShowCaptions) {
                Perform(48u, (int)Font.Handle, 0);
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                    RecreateWnd();
            }
            NotifyControls(45320);
        }

        /// <summary>
        /// A transparent toolbar repaints when the parent colour changes, since the parent shows
        /// through it.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Controls.Unit.CM_PARENTCOLORCHANGED)]
        internal virtual void CMParentColorChanged(ref TMessage Message) {
            base.CMParentColorChanged(ref Message);
            if (Transparent) Invalidate();
        }

        /// <summary>
        /// In the menu loop at run time, the character is offered to the window with message 45062,
        /// and a non-zero reply marks it handled.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Controls.Unit.CN_CHAR)]
        internal virtual void CNChar(ref TWMKey Message) {
            if (FInMenuLoop && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && Perform(45062u, (int)Message.CharCode, Message.KeyData) != 0)
                Message.Result = 1;
        }

        /// <summary>
        /// Code 18, after the inherited handling, cancels the menu loop.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Controls.Unit.CN_SYSKEYDOWN)]
        internal virtual void CNSysKeyDown(ref TWMKey Message) {
            base.CNSysKeyDown(ref Message);
            if (Message.CharCode == 18)
                CancelMenu();
        }

        /// <summary>
        /// Recreates the window after a system font change.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Controls.Unit.CM_SYSFONTCHANGED)]
        internal virtual void CMSysFontChanged(ref TMessage Message) {
            base.CMSysFontChanged(ref Message);
            RecreateWnd();
        }

        /// <summary>
        /// Handles message 5120, which CheckMenuDropdown posts once its popup call returns:
        /// borrowed menu items go back and the dropped state ends. ClearTempMenu may already have
        /// set FMenuButton to null, and then the version-327760 repaint does not run; capture loss
        /// cancels the loop again afterwards.
        /// </summary>
        [MessageMethod(5120)]
        internal virtual void CNDropDownClosed(ref TMessage Message) {
            ClearTempMenu();
            FMenuDropped = false;
            if (Unit.GetComCtlVersion() == 327760 && FMenuButton != null)
                FMenuButton.Invalidate();
            FCaptureChangeCancels = true;
        }

        /// <summary>
        /// Dispatches native notifications by code: -720 and -700 fill button info while
        /// customizing; -715 reports deletions; -710 opens a button's menu; -708 rebuilds FButtons
        /// outside customizing and fires OnCustomized; -707 and -706 ask whether deleting or
        /// inserting is allowed; -705, -704 and -703 handle reset, end and begin of customizing;
        /// -12 runs custom drawing.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Controls.Unit.CN_NOTIFY)]
        internal virtual void CNNotify(ref TWMNotifyTLB Message) {
            TTBCustomDrawFlags BtnDrawFlags = default(TTBCustomDrawFlags);
            tagLOGFONT LogFont = new tagLOGFONT();
            TToolButton Button;
            TControl Control;
            bool DefaultDraw;
            TRect DrawRect;
            _NMTBCUSTOMDRAW DrawInfo;
            tagNMTOOLBAR ToolBarInfo;
            object Param;
            switch (Message.NMHdr.code) {
                case -720:
                case -700:
                    // Outside a customize session the request is left unanswered.
                    ToolBarInfo = Message.NMToolBar;
                    if (!FCustomizing)
                        return;
                    Message.Result = DoGetButton(ref ToolBarInfo) ? 1 : 0;
                    Message.NMToolBar = ToolBarInfo;
                    break;
                case -715:
                    // Deletions are reported only during user customizing and not while restoring;
                    // FButtons[iItem] is read before any rebuild, so the index still matches.
                    if (!FCustomizing || FRestoring || FOnCustomizeDelete == null)
                        return;
                    ToolBarInfo = Message.NMToolBar;
                    Button = FButtons[ToolBarInfo.iItem] as TToolButton;
                    FOnCustomizeDelete(this, Button);
                    break;
                // Looks up the pressed item's control through its item data and lets the button
                // open its menu; an unknown data value is ignored.
                case -710: {
                    ToolBarInfo = Message.NMToolBar;
                    Param = ToolBarInfo.tbButton;
                    int Res = Perform(1047u, ToolBarInfo.iItem, ref Param);
                    ToolBarInfo.tbButton = (_TBBUTTON)Param;
                    if (Res != 0) {
                        Button = FButtonHashTable[ToolBarInfo.tbButton.dwData] as TToolButton;
                        if (Button != null)
                            Button.CheckMenuDropdown();
                    }
                    Message.NMToolBar = ToolBarInfo;
                    break;
                }
                // During customizing, FButtons is rebuilt at session end instead.
                case -708:
                    if (!FCustomizing)
                        RecreateButtonsFromToolbar();
                    if (FOnCustomized != null)
                        FOnCustomized(this);
                    break;
                case -707:
                    Message.Result = DoQueryDelete(Message.NMToolBar.iItem) ? 1 : 0;
                    break;
                // After the answer is set, an inserted item with data 0 and style ButtonStyles[3]
                // gets a separator button placed in FButtons at iItem and counted in FSeparators;
                // every other item returns early.
                case -706:
                    ToolBarInfo = Message.NMToolBar;
                    Message.Result = DoQueryInsert(ToolBarInfo.iItem) ? 1 : 0;
                    Control = FButtonHashTable[ToolBarInfo.tbButton.dwData] as TControl;
                    if (FButtons.IndexOf(Control) < 0 && Control is TToolButton || ToolBarInfo.tbButton.dwData != 0 || ToolBarInfo.tbButton.fsStyle != Unit.ButtonStyles[3])
                        return;
                    Button = new TToolButton(TComponentHelper.get_Owner(this));
                    Button.Style = TToolButtonStyle.tbsSeparator;
                    FButtons.Insert(ToolBarInfo.iItem, Button);
                    FSeparators++;
                    break;
                // Reset restores the layout saved at session start and rebuilds FButtons from the
                // native order, with FRestoring set so the other handlers treat the changes as a
                // restore.
                case -705:
                    FRestoring = true;
                    SaveButtons(false);
                    RecreateButtonsFromToolbar();
                    FRestoring = false;
                    break;
                // A normal end rebuilds FButtons from the native order and leaves customizing
                // mode; during a restore only OnCustomizeReset fires. FRestoring is cleared in
                // both cases.
                case -704:
                    if (!FRestoring) {
                        RecreateButtonsFromToolbar();
                        FCustomizing = false;
                    }
                    else if (FOnCustomizeReset != null)
                        FOnCustomizeReset(this);
                    FRestoring = false;
                    break;
                // Begin enters customizing, resets the separator count and fires OnCustomizing;
                // the layout is saved for a later reset unless a restore is running.
                case -703:
                    FCustomizing = true;
                    FSeparators = 0;
                    if (FOnCustomizing != null)
                        FOnCustomizing(this);
                    if (FRestoring)
                        return;
                    SaveButtons(true);
                    break;
                // The canvas is locked for the whole notification and borrows its device context
                // only while handlers run, going back to handle 0 afterwards. Stages without bit
                // 65536 are control-wide; stages with it concern the item whose index is in
                // dwItemSpec.
                case -12: {
                    DrawInfo = Message.NMTBCustomDraw;
                    try {
                        FCanvas.Lock();
                        Message.Result = 0;
                        if ((DrawInfo.nmcd.dwDrawStage & 65536u) == 0u) {
                            DrawRect = ClientRect;
                            switch (DrawInfo.nmcd.dwDrawStage) {
                                // Control pre-paint: a handler returning false gives result 4 and
                                // returns before anything is written back; otherwise the canvas
                                // font and brush colours become the native text and face colours,
                                // and bits 32, 16 and 64 are ORed in according to which item
                                // stages have handlers.
                                case 1:
                                    if (IsCustomDrawn(TCustomDrawTarget.dtControl, TCustomDrawStage.cdPrePaint)) {
                                        try {
                                            FCanvas.Handle = DrawInfo.nmcd.hdc;
                                            FCanvas.Font = Font;
                                            FCanvas.Brush = Brush;
                                            DefaultDraw = CustomDraw(DrawRect, TCustomDrawStage.cdPrePaint);
                                            if (!DefaultDraw) {
                                                Message.Result = 4;
                                                return;
                                            }
                                            DrawInfo.clrText = (uint)Graphics.Unit.ColorToRGB(FCanvas.Font.Color);
                                            DrawInfo.clrBtnFace = (uint)Graphics.Unit.ColorToRGB(FCanvas.Brush.Color);
                                        }
                                        finally { FCanvas.Handle = 0u; }
                                    }
                                    if (IsCustomDrawn(TCustomDrawTarget.dtItem, TCustomDrawStage.cdPrePaint) || IsCustomDrawn(TCustomDrawTarget.dtItem, TCustomDrawStage.cdPreErase))
                                        Message.Result |= 32;
                                    if (IsCustomDrawn(TCustomDrawTarget.dtItem, TCustomDrawStage.cdPostPaint))
                                        Message.Result |= 16;
                                    if (IsCustomDrawn(TCustomDrawTarget.dtItem, TCustomDrawStage.cdPostErase))
                                        Message.Result |= 64;
                                    break;
                                case 2:
                                    if (IsCustomDrawn(TCustomDrawTarget.dtControl, TCustomDrawStage.cdPostPaint))
                                        CustomDraw(DrawRect, TCustomDrawStage.cdPostPaint);
                                    break;
                                case 3:
                                    if (IsCustomDrawn(TCustomDrawTarget.dtControl, TCustomDrawStage.cdPreErase))
                                        CustomDraw(DrawRect, TCustomDrawStage.cdPreErase);
                                    break;
                                case 4:
                                    if (IsCustomDrawn(TCustomDrawTarget.dtControl, TCustomDrawStage.cdPostErase))
                                        CustomDraw(DrawRect, TCustomDrawStage.cdPostErase);
                                    break;
                            }
                            Message.NMTBCustomDraw = DrawInfo;
                        }
                        else {
                            // The item is looked up through the Buttons indexer; a non-button
                            // entry gives null and the notification is left unanswered.
                            Button = this[(int)DrawInfo.nmcd.dwItemSpec];
                            if (Button == null)
                                return;
                            TCustomDrawState State = (TCustomDrawState)(ushort)DrawInfo.nmcd.uItemState;
                            switch (DrawInfo.nmcd.dwDrawStage) {
                                // Item pre-paint first re-selects the saved font and deletes the
                                // font made for an earlier item, when both are recorded.
                                case 65537:
                                    if ((DrawInfo.nmcd.dwDrawStage & 65538u) != 0u && FOurFont != 0 && FStockFont != 0) {
                                        Windows.Unit.SelectObject(DrawInfo.nmcd.hdc, (uint)FStockFont);
                                        Windows.Unit.DeleteObject((uint)FOurFont);
                                        FOurFont = 0;
                                        FStockFont = 0;
                                    }
                                    try {
                                        FCanvas.Handle = DrawInfo.nmcd.hdc;
                                        FCanvas.Font = Font;
                                        FCanvas.Brush = Brush;
                                        // OnChange handlers on the canvas font and brush record
                                        // whether the button handler changes them.
                                        FCanvas.Font.set_OnChange(new TNotifyEvent(CanvasChanged));
                                        FCanvas.Brush.set_OnChange(new TNotifyEvent(CanvasChanged));
                                        FCanvasChanged = false;
                                        BtnDrawFlags = default(TTBCustomDrawFlags);
                                        DefaultDraw = CustomDrawButton(Button, State, TCustomDrawStage.cdPrePaint, ref BtnDrawFlags);
                                        // Each flag the handler set maps to one result bit, from
                                        // 65536 up to 1048576.
                                        if ((BtnDrawFlags & TTBCustomDrawFlags.tbNoEdges) != 0) Message.Result |= 65536;
                                        if ((BtnDrawFlags & TTBCustomDrawFlags.tbHiliteHotTrack) != 0) Message.Result |= 131072;
                                        if ((BtnDrawFlags & TTBCustomDrawFlags.tbNoOffset) != 0) Message.Result |= 262144;
                                        if ((BtnDrawFlags & TTBCustomDrawFlags.tbNoMark) != 0) Message.Result |= 524288;
                                        if ((BtnDrawFlags & TTBCustomDrawFlags.tbNoEtchedEffect) != 0) Message.Result |= 1048576;
                                        DrawInfo.clrText = (uint)Graphics.Unit.ColorToRGB(FCanvas.Font.Color);
                                        DrawInfo.clrBtnFace = (uint)Graphics.Unit.ColorToRGB(FCanvas.Brush.Color);
                                        // A false return adds result bit 4; the record with the
                                        // colours set above is written back only in the font
                                        // branch below.
                                        if (!DefaultDraw) {
                                            Message.Result |= 4;
                                            return;
                                        }
                                        // When the handler changed the font or brush, a font is
                                        // created from the canvas font's LOGFONT and selected into
                                        // the item's context, result bit 2 is added and the record
                                        // written back; the displaced font is kept in FStockFont
                                        // so the next item pre-paint can restore it and delete
                                        // FOurFont.
                                        if (FCanvasChanged) {
                                            FCanvasChanged = false;
                                            FCanvas.Font.set_OnChange(null);
                                            FCanvas.Brush.set_OnChange(null);
                                            if (Windows.Unit.GetObject(FCanvas.Font.Handle, Marshal.SizeOf((object)LogFont), out LogFont) != 0) {
                                                FCanvas.Handle = 0u;
                                                FOurFont = (int)Windows.Unit.CreateFontIndirect(ref LogFont);
                                                FStockFont = (int)Windows.Unit.SelectObject(DrawInfo.nmcd.hdc, (uint)FOurFont);
                                                Message.Result |= 2;
                                                Message.NMTBCustomDraw = DrawInfo;
                                            }
                                        }
                                        if (IsCustomDrawn(TCustomDrawTarget.dtItem, TCustomDrawStage.cdPostPaint))
                                            Message.Result |= 16;
                                    }
                                    finally { FCanvas.Handle = 0u; }
                                    break;
                                // Item post-paint, pre-erase and post-erase call only the advanced
                                // button handler through CustomDrawButton, and its return value is
                                // ignored.
                                case 65538:
                                    if (Button != null)
                                        CustomDrawButton(Button, State, TCustomDrawStage.cdPostPaint, ref BtnDrawFlags);
                                    break;
                                case 65539:
                                    if (Button != null)
                                        CustomDrawButton(Button, State, TCustomDrawStage.cdPreErase, ref BtnDrawFlags);
                                    break;
                                case 65540:
                                    if (Button != null)
                                        CustomDrawButton(Button, State, TCustomDrawStage.cdPostErase, ref BtnDrawFlags);
                                    break;
                            }
                        }
                    }
                    finally { FCanvas.Unlock(); }
                    break;
                }
            }
        }

        /// <summary>
        /// Customizable is a creation style, so the window is recreated.
        /// </summary>
        internal void SetCustomizable([In] bool Value) {
            if (Value != FCustomizable) {
                FCustomizable = Value;
                RecreateWnd();
            }
        }
        /// <summary>
        /// Recreating the window lets CreateWnd set or clear the extended style bit for clipped
        /// buttons.
        /// </summary>
        internal void SetHideClippedButtons([In] bool Value) {
            if (FHideClippedButtons != Value) {
                FHideClippedButtons = Value;
                RecreateWnd();
            }
        }

        /// <summary>
        /// Every child insertion or removal is mirrored into FButtons and the native items after
        /// the inherited handling.
        /// </summary>
        protected internal override void ControlChange(bool Inserting, TControl Child) {
            base.ControlChange(Inserting, Child);
            if (Inserting)
                InsertButton(Child);
            else
                RemoveButton(Child);
        }
        /// <summary>
        /// Replaces the inherited alignment: inside an update batch nothing happens, a null control
        /// repositions every item, and a non-button child goes through AdjustControl; tool buttons
        /// are placed by RepositionButton instead.
        /// </summary>
        protected internal override void AlignControls(TControl AControl, ref TRect Rect) {
            if (FUpdateCount <= 0) {
                if (AControl == null)
                    RepositionButtons(0);
                else if (!(AControl is TToolButton))
                    AdjustControl(AControl);
            }
        }
        /// <summary>
        /// Auto-sizing goes through WrapButtons, which rewraps and may change the proposed size; it
        /// returns true.
        /// </summary>
        protected internal override bool CanAutoSize(ref int NewWidth, ref int NewHeight) {
            return WrapButtons(ref NewWidth, ref NewHeight);
        }
        /// <summary>
        /// Leaves the menu loop. When it is running, key hooks are released, capture dropped and
        /// message 1097 sent with 0, the reverse of InitMenu's 1 with the same message. The flags
        /// are cleared and message 1096 gets -1 in every case; clearing FInMenuLoop ends
        /// TrackMenu's loop.
        /// </summary>
        protected internal virtual void CancelMenu() {
            if (FInMenuLoop) {
                Unit.ReleaseToolMenuKeyHooks();
                MouseCapture = false;
                Perform(1097u, 0, 0);
            }
            FInMenuLoop = false;
            FCaptureChangeCancels = false;
            Perform(1096u, -1, 0);
        }
        /// <summary>
        /// Empty, so scaling does not change this toolbar's button sizes.
        /// </summary>
        protected internal override void ChangeScale(int M, int D) {
        }
        /// <summary>
        /// Shows the menu for Button and returns true after the popup call returns. A DropdownMenu
        /// is used directly; for a MenuItem the item is clicked first and its subitems are moved
        /// into a new popup that copies the parent menu's BiDiMode and Images. A null button
        /// returns false at once, and one with neither menu returns false after the finally. Past
        /// the null check, message 5120 is posted in every path so CNDropDownClosed runs later.
        /// </summary>
        protected internal virtual bool CheckMenuDropdown(TToolButton Button) {
            int I;
            bool InitKeys;
            TMenuItem CurMenuItem;
            bool Result = false;
            if (Button == null)
                return Result;
            FCaptureChangeCancels = false;
            try {
                if (Button.DropdownMenu != null)
                    FTempMenu = Button.DropdownMenu;
                else if (Button.MenuItem != null) {
                    Button.MenuItem.Click();
                    ClearTempMenu();
                    FTempMenu = new TPopupMenu(this);
                    TMenu ParentMenu = Button.MenuItem.GetParentMenu();
                    if (ParentMenu != null) FTempMenu.BiDiMode = ParentMenu.BiDiMode;
                    FTempMenu.HelpContext = Button.MenuItem.HelpContext;
                    FTempMenu.TrackButton = TTrackButton.tbLeftButton;
                    ParentMenu = Button.MenuItem.GetParentMenu();
                    if (ParentMenu != null) FTempMenu.Images = ParentMenu.Images;
                    FButtonMenu = Button.MenuItem;
                    // Subitems are moved from the end into index 0, which keeps their order;
                    // ClearTempMenu reverses the move.
                    for (I = FButtonMenu.Count - 1; I >= 0; I--) {
                        CurMenuItem = FButtonMenu[I];
                        FButtonMenu.Delete(I);
                        FTempMenu.Items.Insert(0, CurMenuItem);
                    }
                }
                else
                    return Result;
                SendCancelMode(null);
                FTempMenu.PopupComponent = this;
                // Grouped or menu-item buttons set the shared MenuButtonIndex and MenuToolBar and
                // install menu hooks for the popup, released in the finally below.
                InitKeys = Button.Grouped || Button.MenuItem != null;
                if (InitKeys) {
                    Unit.MenuButtonIndex = Button.Index;
                    Unit.MenuToolBar = this;
                    Unit.InitToolMenuHooks();
                }
                Perform(1096u, -1, 0);
                try {
                    // The popup opens at the button's bottom-left in screen coordinates, or
                    // bottom-right for a right-to-left menu.
                    TPoint Pos = Button.ClientToScreen(Types.Unit.Point(0, Button.ClientHeight));
                    if (FTempMenu.IsRightToLeft()) Pos.X = Pos.X + Button.Width;
                    FMenuDropped = true;
                    // System metric 15 times the item count, added to Pos.Y, is compared with the
                    // nearest monitor's height; if larger, Y moves up by the button height.
                    // Example: metric 20 and 30 items give 600, and at Y 700 on a 1080-pixel
                    // monitor 1300 exceeds 1080, so a 22-pixel button gives Y 678.
                    if (Windows.Unit.GetSystemMetrics(15) * FTempMenu.Items.Count + Pos.Y > Forms.Unit.Screen.MonitorFromPoint(Pos, TMonitorDefaultTo.mdNearest).Height)
                        Pos.Y = Pos.Y - Button.Height;
                    if (Unit.GetComCtlVersion() == 327760) Button.Invalidate();
                    FTempMenu.Popup(Pos.X, Pos.Y);
                }
                finally {
                    if (InitKeys) Unit.ReleaseToolMenuHooks();
                }
                FMenuButton = Button;
                // If the shared StillModal flag is set after the popup, message 1096 makes the
                // button the hot item again.
                if (Unit.StillModal) Perform(1096u, Button.Index, 0);
                Result = true;
            }
            finally {
                // Posted in finally, so a return without a menu or an exception still queues the
                // close handling.
                Windows.Unit.PostMessage(Handle, 5120u, 0, 0);
            }
            return Result;
        }
        /// <summary>
        /// Simulates a press by posting message 513 with wParam 1 at the button's top-left corner
        /// in toolbar client coordinates; a button at client (46, 2) posts MakeLong(46, 2). Being
        /// posted, it is handled later by WndProc, which can open the button's menu.
        /// </summary>
        protected internal virtual void ClickButton(TToolButton Button) {
            FCaptureChangeCancels = false;
            TPoint B = Button.ClientToScreen(Types.Unit.Point(0, 0));
            TSmallPoint P = Windows.Unit.PointToSmallPoint(ScreenToClient(B));
            Windows.Unit.PostMessage(Handle, 513u, 1, Windows.Unit.MakeLong((ushort)P.X, (ushort)P.Y));
        }
        /// <summary>
        /// Creates the window from the ToolbarWindow32 class. Style 78 is always added, plus bits
        /// taken from the Unit tables by Flat, List, Transparent, Customizable and themes, and
        /// 32768 when captions are shown; the two lowest window class style bits are cleared.
        /// FNewStyle is set from InitCommonControl before the inherited call.
        /// </summary>
        protected internal override void CreateParams(ref TCreateParams Params) {
            FNewStyle = Unit.InitCommonControl(4);
            base.CreateParams(ref Params);
            CreateSubClass(ref Params, "ToolbarWindow32");
            Params.Style = Params.Style | 78u | Unit.TBFlatStyles[FFlat ? 1 : 0] | Unit.TBListStyles[FList ? 1 : 0] | Unit.TBTransparentStyles[FTransparent ? 1 : 0] | Unit.TBCustomizeStyles[FCustomizable ? 1 : 0] | Unit.TBFlatOnXp[Themes.Unit.ThemeServices().ThemesEnabled ? 1 : 0];
            if (ShowCaptions) Params.Style = Params.Style | 32768u;
            Params.WindowClass.style = Params.WindowClass.style & 4294967292u;
        }
        /// <summary>
        /// After the window exists, sets extended style bit 1 on common controls 262215 or later
        /// and, from 327761, sets or clears bit 16 from HideClippedButtons, keeping the other bits
        /// read back from the window. FOldHandle is reset because the new window holds no bitmap,
        /// FHeightMargin is measured and all buttons are rebuilt.
        /// </summary>
        protected internal override void CreateWnd() {
            base.CreateWnd();
            if (Unit.GetComCtlVersion() >= 262215) {
                uint param_val = (uint)(Perform(1109u, 0, 0) | 1);
                if (Unit.GetComCtlVersion() >= 327761)
                    if (FHideClippedButtons) param_val |= 16; else param_val &= ~16u;
                Perform(1108u, 0, unchecked((int)param_val));
            }
            FOldHandle = 0;
            // FHeightMargin is the stock font's tmHeight minus internal and external leading plus
            // 1, e.g. 16 - 3 - 0 + 1 = 14; it keeps its previous value when a step fails.
            uint StockFont = Windows.Unit.GetStockObject(13);
            if (StockFont != 0u) {
                uint DC = Windows.Unit.GetDC(0u);
                if (DC != 0u) {
                    uint Old = Windows.Unit.SelectObject(DC, StockFont);
                    tagTEXTMETRIC TM;
                    if ((int)Windows.Unit.GetTextMetrics(DC, out TM) != 0)
                        FHeightMargin = TM.tmHeight - TM.tmInternalLeading - TM.tmExternalLeading + 1;
                    Windows.Unit.SelectObject(DC, Old);
                    Windows.Unit.ReleaseDC(0u, DC);
                }
            }
            RecreateButtons();
            Invalidate();
        }
        /// <summary>
        /// Starts from true, meaning default drawing. OnCustomDraw runs only for pre-paint, then
        /// OnAdvancedCustomDraw for any stage, so the advanced handler sees and can override the
        /// simple handler's answer.
        /// </summary>
        protected internal virtual bool CustomDraw([In] TRect ARect, TCustomDrawStage Stage) {
            bool Result = true;
            if (Stage == TCustomDrawStage.cdPrePaint && FOnCustomDraw != null) FOnCustomDraw(this, ARect, ref Result);
            if (FOnAdvancedCustomDraw != null) FOnAdvancedCustomDraw(this, ARect, Stage, ref Result);
            return Result;
        }
        /// <summary>
        /// Same order as CustomDraw for buttons; only the advanced handler receives Flags, which
        /// CNNotify turns into result bits.
        /// </summary>
        protected internal virtual bool CustomDrawButton(TToolButton Button, TCustomDrawState State, TCustomDrawStage Stage, ref TTBCustomDrawFlags Flags) {
            bool Result = true;
            if (Stage == TCustomDrawStage.cdPrePaint && FOnCustomDrawButton != null) FOnCustomDrawButton(this, Button, State, ref Result);
            if (FOnAdvancedCustomDrawButton != null) FOnAdvancedCustomDrawButton(this, Button, State, Stage, ref Flags, ref Result);
            return Result;
        }
        /// <summary>
        /// Insertion is allowed unless OnCustomizeCanInsert clears Result; DoQueryDelete below has
        /// the same default.
        /// </summary>
        protected internal virtual bool DoQueryInsert(int Index) {
            bool Result = true;
            if (FOnCustomizeCanInsert != null) FOnCustomizeCanInsert(this, Index, ref Result);
            return Result;
        }
        protected internal virtual bool DoQueryDelete(int Index) {
            bool Result = true;
            if (FOnCustomizeCanDelete != null) FOnCustomizeCanDelete(this, Index, ref Result);
            return Result;
        }
        /// <summary>
        /// Returns the first visible, enabled tool button in FButtons order whose caption
        /// accelerator matches Accel, or null.
        /// </summary>
        protected internal TToolButton FindButtonFromAccel(ushort Accel) {
            for (int I = 0; I < FButtons.Count; I++) {
                if (FButtons[I] is TControl && FButtons[I] is TToolButton) {
                    TToolButton Result = FButtons[I] as TToolButton;
                    if (Result.Visible && Result.Enabled && Forms.Unit.IsAccel(Accel, Result.Caption))
                        return Result;
                }
            }
            return null;
        }
        /// <summary>
        /// Enters menu mode with message 1097 set to 1, the shared MenuToolBar2, mouse capture and
        /// key hooks. With a button it becomes the hot item and a click is posted; without one item
        /// 0 becomes hot and losing capture will cancel the loop.
        /// </summary>
        protected internal virtual void InitMenu(TToolButton Button) {
            Perform(1097u, 1, 0);
            Unit.MenuToolBar2 = this;
            MouseCapture = true;
            Unit.InitToolMenuKeyHooks();
            if (Button != null) {
                Perform(1096u, Button.Index, 0);
                ClickButton(Button);
            }
            else
                Perform(1096u, 0, 0);
            if (Button == null)
                FCaptureChangeCancels = true;
        }
        /// <summary>
        /// Pre-paint of an item needs either button event; pre-paint of the control is wanted when
        /// any of the four draw events is set. Other stages exist only in the advanced events:
        /// items need OnAdvancedCustomDrawButton, and the control needs either advanced event.
        /// </summary>
        protected internal virtual bool IsCustomDrawn(TCustomDrawTarget Target, TCustomDrawStage Stage) {
            if (Stage == TCustomDrawStage.cdPrePaint)
                if (Target == TCustomDrawTarget.dtItem)
                    return (FOnCustomDrawButton != null || FOnAdvancedCustomDrawButton != null) == true;
                else if (Target == TCustomDrawTarget.dtControl)
                    return (FOnCustomDraw != null || FOnAdvancedCustomDraw != null || FOnCustomDrawButton != null || FOnAdvancedCustomDrawButton != null) == true;
                else
                    return false;
            else if (Target == TCustomDrawTarget.dtItem)
                return FOnAdvancedCustomDrawButton != null;
            else if (Target == TCustomDrawTarget.dtControl)
                return (FOnAdvancedCustomDraw != null || FOnAdvancedCustomDrawButton != null) == true;
            else
                return false;
        }
        /// <summary>
        /// Rebuilds native buttons from the streamed list and makes the toolbar the dock host of
        /// each child; ResizeButtons and RepositionButtons follow base.Loaded since both return
        /// early while csLoading is set.
        /// </summary>
        protected internal override void Loaded() {
            RecreateButtons();
            for (int I = 0; I < ControlCount; I++) get_Controls(I).HostDockSite = this;
            base.Loaded();
            ResizeButtons();
            RepositionButtons(0);
        }
        /// <summary>
        /// When a referenced image list or menu is freed, the matching property is set to null so
        /// its setter unregisters links and updates the window.
        /// </summary>
        protected internal override void Notification(Component AComponent, TOperation Operation) {
            base.Notification(AComponent, Operation);
            if (Operation == TOperation.opRemove) {
                if (ReferenceEquals(AComponent, FImages))
                    Images = null;
                if (ReferenceEquals(AComponent, FHotImages))
                    HotImages = null;
                if (ReferenceEquals(AComponent, FDisabledImages))
                    DisabledImages = null;
                if (ReferenceEquals(AComponent, FMenu))
                    Menu = null;
            }
        }
        /// <summary>
        /// Moves the control of native item Index onto the item's rectangle, found through its item
        /// data; nothing happens while loading or when either query fails. A non-button control
        /// shorter than the rectangle keeps its height and is centred: a 22-pixel item and a
        /// 16-pixel control give Adjust (22 - 16) / 2 = 3.
        /// </summary>
        protected internal void RepositionButton(int Index) {
            TControl Button;
            int Res;
            int Adjust;
            _TBBUTTON ButtonInfo = new _TBBUTTON();
            TRect BtnRect = new TRect();
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) {
                object Param = ButtonInfo;
                Res = Perform(1047u, Index, ref Param);
                ButtonInfo = (_TBBUTTON)Param;
                if (Res != 0) {
                    Param = BtnRect;
                    Res = Perform(1053u, Index, ref Param);
                    BtnRect = (TRect)Param;
                    if (Res != 0) {
                        Button = FButtonHashTable[ButtonInfo.dwData] as TControl;
                        // A tool button is wrapped in its own BeginUpdate and EndUpdate while its
                        // bounds are set.
                        if (Button is TToolButton) (Button as TToolButton).BeginUpdate();
                        try {
                            if (!(Button is TToolButton)) {
                                // For a windowed child, HandleNeeded is called on the toolbar
                                // before the bounds are set.
                                if (Button is TWinControl) HandleNeeded();
                                Button.BoundsRect = BtnRect;
                                if (Button.Height < BtnRect.Bottom - BtnRect.Top) {
                                    Adjust = (BtnRect.Bottom - BtnRect.Top - Button.Height) / 2;
                                    Button.SetBounds(BtnRect.Left, BtnRect.Top + Adjust, BtnRect.Right - BtnRect.Left, Button.Height);
                                }
                            }
                            else
                                Button.BoundsRect = BtnRect;
                        }
                        finally { if (Button is TToolButton) (Button as TToolButton).EndUpdate(); }
                    }
                }
            }
        }
        /// <summary>
        /// Places items from the last native index down to Index inside its own batch; skipped
        /// while loading or when a batch is already open.
        /// </summary>
        protected internal void RepositionButtons(int Index) {
            int I;
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 && FUpdateCount <= 0) {
                BeginUpdate();
                try {
                    for (I = InternalButtonCount() - 1; I >= Index; I--)
                        RepositionButton(I);
                }
                finally {
                    EndUpdate();
                }
            }
        }
        /// <summary>
        /// At run time, mouse messages over tool buttons get special handling first. For 512, a
        /// button with automatic drag mode skips the default handler; for 514, after default
        /// handling, a down AllowAllUp grouped check button is released and native states are
        /// copied back. 513 and 515 are handled below, and other messages and design time go to the
        /// inherited WndProc.
        /// </summary>
        protected internal override void WndProc(ref TMessage Message) {
            MouseTarget Target = new MouseTarget();
            TToolButton Button;
            tagMSG Msg = new tagMSG();
            object Param;
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) {
                TWMMouse MouseMsg;
                switch (Message.Msg) {
                    case 512:
                        MouseMsg = new TWMMouse(Message);
                        if (FindMouseButton(ref Target, this, ref MouseMsg)) {
                            if (Target.Control.DragMode != TDragMode.dmAutomatic) {
                                Param = Message;
                                DefaultHandler(ref Param);
                                Message = Param as TMessage;
                            }
                        }
                        else {
                            Param = Message;
                            DefaultHandler(ref Param);
                            Message = Param as TMessage;
                        }
                        break;
                    case 514:
                        MouseMsg = new TWMMouse(Message);
                        if (FindMouseButton(ref Target, this, ref MouseMsg)) {
                            Param = Message;
                            DefaultHandler(ref Param);
                            Message = Param as TMessage;
                            if (object.Equals(Target.CapControl, Target.Control) || Target.Control is TToolButton) {
                                Button = Target.Control as TToolButton;
                                if (Button.Down && Button.Grouped && Button.AllowAllUp && Button.Style == TToolButtonStyle.tbsCheck)
                                    Button.Down = false;
                                UpdateButtonStates();
                            }
                            else if (Target.CapControl is TToolButton || (Target.Control as TToolButton).Style == TToolButtonStyle.tbsDropDown)
                                return;
                        }
                        break;
                    case 513:
                    case 515:
                        MouseMsg = new TWMMouse(Message);
                        if (FindMouseButton(ref Target, this, ref MouseMsg)) {
                            Button = Target.Control as TToolButton;
                            // In the menu loop with capture held, capture passes to the button
                            // under the cursor.
                            if (FInMenuLoop && MouseCapture)
                                Button.MouseCapture = true;
                            // The inherited handler is skipped for dropdown buttons on older
                            // common controls, and on newer ones when the press is within 14
                            // pixels of the right edge: Left 100 and Width 36 give 122, so XPos
                            // 125 skips it.
                            if (Button.Style != TToolButtonStyle.tbsDropDown || Unit.GetComCtlVersion() >= 262215 && MouseMsg.XPos < Button.Left + Button.Width - 14)
                                base.WndProc(ref Message);
                            if (!Target.Control.Dragging()) {
                                Param = Message;
                                DefaultHandler(ref Param);
                                Message = Param as TMessage;
                            }
                            // Dropdown-style buttons and buttons without a DropdownMenu or
                            // MenuItem stop here; the rest go on to CheckButtonMenu.
                            if (Button.Style == TToolButtonStyle.tbsDropDown || (Button.DropdownMenu == null && Button.MenuItem == null))
                                return;
                            try {
                                CheckButtonMenu(this, Button);
                            }
                            finally {
                                // PeekMessage removes a queued 513 for this window; when the
                                // retrieved message is 18, PostQuitMessage is called with its
                                // wParam, otherwise this message is re-dispatched as 514.
                                Msg.message = 0u;
                                if ((int)Windows.Unit.PeekMessage(out Msg, Handle, 513u, 513u, 1u) != 0 && Msg.message == 18u)
                                    Windows.Unit.PostQuitMessage(Msg.wParam);
                                else {
                                    Message.Msg = 514;
                                    Param = Message;
                                    Dispatch(ref Param);
                                    Message = Param as TMessage;
                                }
                            }
                            return;
                        }
                        break;
                }
            }
            base.WndProc(ref Message);
        }

        /// <summary>
        /// Computes wrap points and the fitted size for a proposed size. CurSize first holds the
        /// client size, saved in ClientBounds, and CalcSize then overwrites it with the current
        /// content extent. With Wrapable the chosen WrapTo helper fills WrapStates, and the flags
        /// are applied only when the extent changes. Under AutoSize, except alClient, the new
        /// extent plus the non-client margins is written back; the result is true.
        /// </summary>
        protected internal bool WrapButtons(ref int NewWidth, ref int NewHeight) {
            WrapInfo Info = new WrapInfo();
            int I;
            bool Result = true;
            bool SizeByHeight;
            int NonClientWidth, NonClientHeight;
            TPoint CurSize = new TPoint();
            TPoint NewSize;
            TRect ClientBounds = new TRect();
            if (HandleAllocated()) {
                I = InternalButtonCount() - 1;
                // With no native items the work is skipped only at design time.
                if (I >= 0 || (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) {
                    Info.WrapStates = null;
                    CurSize.X = ClientWidth;
                    CurSize.Y = ClientHeight;
                    NonClientWidth = Width - CurSize.X;
                    NonClientHeight = Height - CurSize.Y;
                    ClientBounds.BottomRight = CurSize;
                    CalcSize(ref Info, this, ref CurSize.X, ref CurSize.Y);
                    NewSize = Types.Unit.Point(NewWidth - NonClientWidth, NewHeight - NonClientHeight);
                    // Left or right alignment wraps toward a height; unaligned, the dimension that
                    // changed more decides: client 150 by 26 and a proposal of 152 by 60 differ by
                    // 2 and 34, so sizing goes by height.
                    if (Align != TAlign.alNone)
                        SizeByHeight = Align == TAlign.alLeft || Align == TAlign.alRight;
                    else
                        SizeByHeight = System.Math.Abs(NewSize.X - ClientBounds.Right) < System.Math.Abs(NewSize.Y - ClientBounds.Bottom);
                    if (Wrapable) {
                        Info.WrapStates = new TBits();
                        try {
                            Info.WrapStates.Size = FButtons.Count;
                            if (SizeByHeight)
                                WrapToHeight(this, ref Info, ref NewSize.X, ref NewSize.Y);
                            else
                                WrapToWidth(this, ref Info, ref NewSize.X, ref NewSize.Y);
                            CalcSize(ref Info, this, ref NewSize.X, ref NewSize.Y);
                            // && binds before ||, so a height change alone also applies the trial
                            // flags; otherwise the trial is dropped and only button states are
                            // synced.
                            if ((SizeByHeight || Align == TAlign.alNone) && NewSize.X != CurSize.X || NewSize.Y != CurSize.Y) {
                                for (I = 0; I < Info.WrapStates.Size; I++)
                                    if (FButtons[I] is TToolButton) (FButtons[I] as TToolButton).Wrap = Info.WrapStates[I];
                                RepositionButtons(0);
                            }
                            else
                                UpdateButtonStates();
                        }
                        finally {
                            Info.WrapStates.Free();
                        }
                    }
                    else
                        CalcSize(ref Info, this, ref NewSize.X, ref NewSize.Y);
                    // Width is written when sizing by height or unaligned, height when sizing by
                    // width or unaligned.
                    if (AutoSize && Align != TAlign.alClient) {
                        if (SizeByHeight || Align == TAlign.alNone) NewWidth = NewSize.X + NonClientWidth;
                        if (!SizeByHeight || Align == TAlign.alNone) NewHeight = NewSize.Y + NonClientHeight;
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Sets defaults: top-aligned, 150 by 29 with a top edge, 23 by 22 buttons, wrapping on and
        /// captions off. The canvas, change links and a 1x1 button-face bitmap, used by LoadImages
        /// when Images is null, are created here. Transparent starts as ThemesEnabled without
        /// setting FTransparentSet, so that default is not streamed.
        /// </summary>
        public TToolBar(Component AOwner) : base(AOwner) {
            ControlStyle = TControlStyle.csAcceptsControls | TControlStyle.csCaptureMouse | TControlStyle.csClickEvents | TControlStyle.csSetCaption | TControlStyle.csDoubleClicks | TControlStyle.csMenuEvents;
            Width = 150;
            Height = 29;
            Align = TAlign.alTop;
            EdgeBorders = TEdgeBorders.ebTop;
            FButtonWidth = 23;
            FButtonHeight = 22;
            FCustomizable = false;
            FCustomizing = false;
            FNewStyle = true;
            FWrapable = true;
            FButtons = new TList();
            FButtonHashTable = new Hashtable();
            FCanvas = new TControlCanvas();
            (FCanvas as TControlCanvas).Control = this;
            FImageChangeLink = new TChangeLink();
            FImageChangeLink.set_OnChange(new TNotifyEvent(ImageListChange));
            FDisabledImageChangeLink = new TChangeLink();
            FDisabledImageChangeLink.set_OnChange(new TNotifyEvent(DisabledImageListChange));
            FHotImageChangeLink = new TChangeLink();
            FHotImageChangeLink.set_OnChange(new TNotifyEvent(HotImageListChange));
            FNullBitmap = new TBitmap();
            TBitmap NullBitmap = FNullBitmap;
            NullBitmap.Width = 1;
            NullBitmap.Height = 1;
            NullBitmap.Canvas.Brush.Color = Graphics.Unit.clBtnFace;
            NullBitmap.Canvas.FillRect(Types.Unit.Rect(0, 0, 1, 1));
            FloatingDockSiteClass = TToolDockForm.MetaClass.Instance;
            FTransparent = Themes.Unit.ThemeServices().ThemesEnabled;
        }

        /// <summary>
        /// Frees owned helpers and unlinks each remaining tool button from this toolbar before the
        /// inherited dispose; Disposed_ makes a second call do nothing.
        /// </summary>
        public override void Dispose() {
            if (!Disposed_) {
                FNullBitmap?.Free();
                FHotImageChangeLink?.Free();
                FDisabledImageChangeLink?.Free();
                FImageChangeLink?.Free();
                for (int I = 0; I < FButtons.Count; I++)
                    if (FButtons[I] is TControl && FButtons[I] is TToolButton) (FButtons[I] as TToolButton).FToolBar = null;
                FButtons?.Free();
                FCanvas?.Free();
                TObjectHelper.Free(FButtonHashTable);
                base.Dispose();
                Disposed_ = true;
            }
        }
        /// <summary>
        /// Empty, so right-to-left flipping leaves the buttons where they are.
        /// </summary>
        public override void FlipChildren(bool AllLevels) {
        }
        /// <summary>
        /// Streams children only when no Menu is set. FButtons entries come first, in toolbar
        /// order, then controls owned by Root that are not in FButtons.
        /// </summary>
        protected internal override void GetChildren(TGetChildProc Proc, Component Root) {
            int I;
            TControl Control;
            if (Menu == null) {
                for (I = 0; I < FButtons.Count; I++)
                    Proc(FButtons[I] as Component);
                for (I = 0; I < ControlCount; I++) {
                    Control = get_Controls(I);
                    if (object.Equals(TComponentHelper.get_Owner(Control), Root) && FButtons.IndexOf(Control) == -1)
                        Proc(Control);
                }
            }
        }

        /// <summary>
        /// Inside an active loop, a non-null button is clicked and true returned. Otherwise
        /// InitMenu starts the loop and messages are pumped until FInMenuLoop is cleared, through
        /// CancelMenu from keys or capture loss, or the application terminates; CancelMenu then
        /// runs in finally and FMenuResult is returned.
        /// </summary>
        public virtual bool TrackMenu(TToolButton Button) {
            bool Result = false;
            if (FInMenuLoop) {
                if (Button != null) {
                    ClickButton(Button);
                    Result = true;
                }
            }
            else {
                InitMenu(Button);
                try {
                    FInMenuLoop = true;
                    do {
                        Forms.Unit.Application.HandleMessage();
                        if (Forms.Unit.Application.Terminated) FInMenuLoop = false;
                    } while (FInMenuLoop);
                }
                finally { CancelMenu(); }
                Result = FMenuResult;
            }
            return Result;
        }

        /// <summary>
        /// Counts FButtons, which also holds non-button controls, so Buttons can return null for an
        /// index below ButtonCount.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int ButtonCount {
            get { return GetButtonCount(); }
        }

        /// <summary>
        /// Indexer exposed under the name Buttons; an entry that is not a tool button yields null.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Buttons")]
        [System.ComponentModel.Browsable(false)]
        public TToolButton this[int Index] {
            get { return GetButton(Index); }
        }

        [System.ComponentModel.Browsable(false)]
        public TCanvas Canvas {
            get { return FCanvas; }
        }

        /// <summary>
        /// Registry subkey and value names passed to SaveButtons when customizing saves or restores
        /// the layout.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string CustomizeKeyName {
            get { return FCustomizeKeyName; }
            set { FCustomizeKeyName = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public string CustomizeValueName {
            get { return FCustomizeValueName; }
            set { FCustomizeValueName = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public int RowCount {
            get { return GetRowCount(); }
        }

        /// <summary>
        /// The properties that follow re-expose inherited members with their own default values and
        /// stored_ functions, forwarding to the base or to the Set methods above, which rebuild the
        /// window or buttons as needed.
        /// </summary>
        [System.ComponentModel.DefaultValue((short)1)]
        [System.ComponentModel.Browsable(true)]
        public new TAlign Align {
            get { return base.Align; }
            set { base.Align = value; }
        }

        public new TAnchors Anchors {
            get { return base.Anchors; }
            set { base.Anchors = value; }
        }

        public new bool stored_Anchors() {
            return base.stored_Anchors();
        }

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public new bool AutoSize {
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }

        [System.ComponentModel.DefaultValue(0)]
        [System.ComponentModel.Browsable(true)]
        public new TBorderWidth BorderWidth {
            get { return base.BorderWidth; }
            set { base.BorderWidth = value; }
        }

        /// <summary>
        /// The setter goes through SetButtonHeight, which rebuilds buttons, so reading back
        /// afterwards gives the height the window accepted.
        /// </summary>
        [System.ComponentModel.DefaultValue(22)]
        [System.ComponentModel.Browsable(true)]
        public int ButtonHeight {
            get { return FButtonHeight; }
            set { SetButtonHeight(value); }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(23)]
        public int ButtonWidth {
            get { return FButtonWidth; }
            set { SetButtonWidth(value); }
        }

        public new string Caption {
            [return: TCaption]
            get { return base.Caption; }
            [param: In, TCaption]
            set { base.Caption = value; }
        }

        public new bool stored_Caption() {
            return base.stored_Caption();
        }

        public new TColor Color {
            get { return base.Color; }
            set { base.Color = value; }
        }

        public new bool stored_Color() {
            return base.stored_Color();
        }

        [System.ComponentModel.Browsable(true)]
        public new TSizeConstraints Constraints {
            get { return base.Constraints; }
            [param: In]
            set { base.Constraints = value; }
        }

        public new bool Ctl3D {
            get { return base.Ctl3D; }
            set { base.Ctl3D = value; }
        }

        public new bool stored_Ctl3D() {
            return base.stored_Ctl3D();
        }

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public bool Customizable {
            get { return FCustomizable; }
            [param: In]
            set { SetCustomizable(value); }
        }

        [System.ComponentModel.Browsable(true)]
        public TCustomImageList DisabledImages {
            get { return FDisabledImages; }
            set { SetDisabledImages(value); }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)0)]
        public new bool DockSite {
            get { return base.DockSite; }
            set { base.DockSite = value; }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)(-12))]
        public new TCursor DragCursor {
            get { return base.DragCursor; }
            set { base.DragCursor = value; }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)0)]
        public new TDragKind DragKind {
            get { return base.DragKind; }
            set { base.DragKind = value; }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)0)]
        public new TDragMode DragMode {
            get { return base.DragMode; }
            set { base.DragMode = value; }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)2)]
        public new TEdgeBorders EdgeBorders {
            get { return base.EdgeBorders; }
            set { base.EdgeBorders = value; }
        }

        [System.ComponentModel.DefaultValue((short)1)]
        [System.ComponentModel.Browsable(true)]
        public new TEdgeStyle EdgeInner {
            get { return base.EdgeInner; }
            set { base.EdgeInner = value; }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)2)]
        public new TEdgeStyle EdgeOuter {
            get { return base.EdgeOuter; }
            set { base.EdgeOuter = value; }
        }

        public new bool Enabled {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        public new bool stored_Enabled() {
            return base.stored_Enabled();
        }

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public bool Flat {
            get { return FFlat; }
            set { SetFlat(value); }
        }

        public new TFont Font {
            get { return base.Font; }
            set { base.Font = value; }
        }

        public new bool stored_Font() {
            return base.stored_Font();
        }

        [System.ComponentModel.DefaultValue(32)]
        [System.ComponentModel.Browsable(true)]
        public new int Height {
            get { return base.Height; }
            set { base.Height = value; }
        }

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public bool HideClippedButtons {
            get { return FHideClippedButtons; }
            [param: In]
            set { SetHideClippedButtons(value); }
        }

        [System.ComponentModel.Browsable(true)]
        public TCustomImageList HotImages {
            get { return FHotImages; }
            set { SetHotImages(value); }
        }

        [System.ComponentModel.Browsable(true)]
        public TCustomImageList Images {
            get { return FImages; }
            set { SetImages(value); }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(0)]
        public int Indent {
            get { return FIndent; }
            set { SetIndent(value); }
        }

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public bool List {
            get { return FList; }
            set { SetList(value); }
        }

        /// <summary>
        /// Assigning a menu replaces the toolbar's buttons with one button per top-level item; see
        /// SetMenu.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public TMainMenu Menu {
            get { return FMenu; }
            [param: In]
            set { SetMenu(value); }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)(-1))]
        public new bool ParentColor {
            get { return base.ParentColor; }
            set { base.ParentColor = value; }
        }

        [System.ComponentModel.DefaultValue((short)(-1))]
        [System.ComponentModel.Browsable(true)]
        public new bool ParentFont {
            get { return base.ParentFont; }
            set { base.ParentFont = value; }
        }

        [System.ComponentModel.DefaultValue((short)(-1))]
        [System.ComponentModel.Browsable(true)]
        public new bool ParentShowHint {
            get { return base.ParentShowHint; }
            set { base.ParentShowHint = value; }
        }

        [System.ComponentModel.Browsable(true)]
        public new TPopupMenu PopupMenu {
            get { return base.PopupMenu; }
            set { base.PopupMenu = value; }
        }

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public bool ShowCaptions {
            get { return FShowCaptions; }
            set { SetShowCaptions(value); }
        }

        public new bool ShowHint {
            get { return base.ShowHint; }
            set { base.ShowHint = value; }
        }

        public new bool stored_ShowHint() {
            return base.stored_ShowHint();
        }

        [System.ComponentModel.DefaultValue((short)(-1))]
        [System.ComponentModel.Browsable(true)]
        public new TTabOrder TabOrder {
            get { return base.TabOrder; }
            set { base.TabOrder = value; }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)0)]
        public new bool TabStop {
            get { return base.TabStop; }
            set { base.TabStop = value; }
        }

        /// <summary>
        /// Streamed only after an explicit assignment, as stored_Transparent reports.
        /// </summary>
        public bool Transparent {
            get { return FTransparent; }
            set { SetTransparent(value); }
        }

        public bool stored_Transparent() {
            return FTransparentSet;
        }

        public new bool Visible {
            get { return base.Visible; }
            set { base.Visible = value; }
        }

        public new bool stored_Visible() {
            return base.stored_Visible();
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)(-1))]
        public bool Wrapable {
            get { return FWrapable; }
            set { SetWrapable(value); }
        }

        /// <summary>
        /// These accessors are Synchronized, so each call locks on the toolbar instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TTBAdvancedCustomDrawEvent get_OnAdvancedCustomDraw() {
            return FOnAdvancedCustomDraw;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnAdvancedCustomDraw(TTBAdvancedCustomDrawEvent Value) {
            FOnAdvancedCustomDraw = Value;
        }

        /// <summary>
        /// add stores the handler, replacing any earlier one, and remove clears it only when the
        /// same delegate is passed; each event backed by a field of this class holds a single
        /// handler this way.
        /// </summary>
        public event TTBAdvancedCustomDrawEvent OnAdvancedCustomDraw {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { set_OnAdvancedCustomDraw(value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { if (ReferenceEquals(get_OnAdvancedCustomDraw(), value)) set_OnAdvancedCustomDraw(null); }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TTBAdvancedCustomDrawBtnEvent get_OnAdvancedCustomDrawButton() {
            return FOnAdvancedCustomDrawButton;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnAdvancedCustomDrawButton(TTBAdvancedCustomDrawBtnEvent Value) {
            FOnAdvancedCustomDrawButton = Value;
        }

        public event TTBAdvancedCustomDrawBtnEvent OnAdvancedCustomDrawButton {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { set_OnAdvancedCustomDrawButton(value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { if (ReferenceEquals(get_OnAdvancedCustomDrawButton(), value)) set_OnAdvancedCustomDrawButton(null); }
        }

        /// <summary>
        /// Inherited events such as OnClick are re-exposed here, with add and remove forwarded to
        /// the base event through += and -=.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnClick() {
            return base.get_OnClick();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnClick(TNotifyEvent Value) {
            base.set_OnClick(Value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new bool stored_OnClick() {
            return base.stored_OnClick();
        }

        public new event TNotifyEvent OnClick {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                base.OnClick += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                base.OnClick -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new TContextPopupEvent get_OnContextPopup() {
            return base.get_OnContextPopup();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnContextPopup(TContextPopupEvent Value) {
            base.set_OnContextPopup(Value);
        }

        public new event TContextPopupEvent OnContextPopup {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                base.OnContextPopup += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                base.OnContextPopup -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TTBCustomDrawEvent get_OnCustomDraw() {
            return FOnCustomDraw;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnCustomDraw(TTBCustomDrawEvent Value) {
            FOnCustomDraw = Value;
        }

        public event TTBCustomDrawEvent OnCustomDraw {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { set_OnCustomDraw(value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { if (ReferenceEquals(get_OnCustomDraw(), value)) set_OnCustomDraw(null); }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TTBCustomDrawBtnEvent get_OnCustomDrawButton() {
            return FOnCustomDrawButton;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnCustomDrawButton(TTBCustomDrawBtnEvent Value) {
            FOnCustomDrawButton = Value;
        }

        public event TTBCustomDrawBtnEvent OnCustomDrawButton {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { set_OnCustomDrawButton(value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { if (ReferenceEquals(get_OnCustomDrawButton(), value)) set_OnCustomDrawButton(null); }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TTBButtonEvent get_OnCustomizeAdded() {
            return FOnCustomizeAdded;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnCustomizeAdded(TTBButtonEvent Value) {
            FOnCustomizeAdded = Value;
        }

        public event TTBButtonEvent OnCustomizeAdded {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { set_OnCustomizeAdded(value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { if (ReferenceEquals(get_OnCustomizeAdded(), value)) set_OnCustomizeAdded(null); }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TTBCustomizeQueryEvent get_OnCustomizeCanInsert() {
            return FOnCustomizeCanInsert;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnCustomizeCanInsert(TTBCustomizeQueryEvent Value) {
            FOnCustomizeCanInsert = Value;
        }

        public event TTBCustomizeQueryEvent OnCustomizeCanInsert {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { set_OnCustomizeCanInsert(value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { if (ReferenceEquals(get_OnCustomizeCanInsert(), value)) set_OnCustomizeCanInsert(null); }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TTBCustomizeQueryEvent get_OnCustomizeCanDelete() {
            return FOnCustomizeCanDelete;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnCustomizeCanDelete(TTBCustomizeQueryEvent Value) {
            FOnCustomizeCanDelete = Value;
        }

        public event TTBCustomizeQueryEvent OnCustomizeCanDelete {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { set_OnCustomizeCanDelete(value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { if (ReferenceEquals(get_OnCustomizeCanDelete(), value)) set_OnCustomizeCanDelete(null); }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnCustomized() {
            return FOnCustomized;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnCustomized(TNotifyEvent Value) {
            FOnCustomized = Value;
        }

        public event TNotifyEvent OnCustomized {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { set_OnCustomized(value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { if (ReferenceEquals(get_OnCustomized(), value)) set_OnCustomized(null); }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TTBButtonEvent get_OnCustomizeDelete() {
            return FOnCustomizeDelete;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnCustomizeDelete(TTBButtonEvent Value) {
            FOnCustomizeDelete = Value;
        }

        public event TTBButtonEvent OnCustomizeDelete {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { set_OnCustomizeDelete(value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { if (ReferenceEquals(get_OnCustomizeDelete(), value)) set_OnCustomizeDelete(null); }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnCustomizing() {
            return FOnCustomizing;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnCustomizing(TNotifyEvent Value) {
            FOnCustomizing = Value;
        }

        public event TNotifyEvent OnCustomizing {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { set_OnCustomizing(value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { if (ReferenceEquals(get_OnCustomizing(), value)) set_OnCustomizing(null); }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TTBNewButtonEvent get_OnCustomizeNewButton() {
            return FOnCustomizeNewButton;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnCustomizeNewButton(TTBNewButtonEvent Value) {
            FOnCustomizeNewButton = Value;
        }

        public event TTBNewButtonEvent OnCustomizeNewButton {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { set_OnCustomizeNewButton(value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { if (ReferenceEquals(get_OnCustomizeNewButton(), value)) set_OnCustomizeNewButton(null); }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnCustomizeReset() {
            return FOnCustomizeReset;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnCustomizeReset(TNotifyEvent Value) {
            FOnCustomizeReset = Value;
        }

        public event TNotifyEvent OnCustomizeReset {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { set_OnCustomizeReset(value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { if (ReferenceEquals(get_OnCustomizeReset(), value)) set_OnCustomizeReset(null); }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnDblClick() {
            return base.get_OnDblClick();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnDblClick(TNotifyEvent Value) {
            base.set_OnDblClick(Value);
        }

        public new event TNotifyEvent OnDblClick {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                base.OnDblClick += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                base.OnDblClick -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new TDockDropEvent get_OnDockDrop() {
            return base.get_OnDockDrop();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnDockDrop(TDockDropEvent Value) {
            base.set_OnDockDrop(Value);
        }

        public new event TDockDropEvent OnDockDrop {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                base.OnDockDrop += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                base.OnDockDrop -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new TDockOverEvent get_OnDockOver() {
            return base.get_OnDockOver();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnDockOver(TDockOverEvent Value) {
            base.set_OnDockOver(Value);
        }

        public new event TDockOverEvent OnDockOver {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                base.OnDockOver += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                base.OnDockOver -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new TDragDropEvent get_OnDragDrop() {
            return base.get_OnDragDrop();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnDragDrop(TDragDropEvent Value) {
            base.set_OnDragDrop(Value);
        }

        public new event TDragDropEvent OnDragDrop {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                base.OnDragDrop += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                base.OnDragDrop -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new TDragOverEvent get_OnDragOver() {
            return base.get_OnDragOver();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnDragOver(TDragOverEvent Value) {
            base.set_OnDragOver(Value);
        }

        public new event TDragOverEvent OnDragOver {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                base.OnDragOver += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                base.OnDragOver -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new TEndDragEvent get_OnEndDock() {
            return base.get_OnEndDock();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnEndDock(TEndDragEvent Value) {
            base.set_OnEndDock(Value);
        }

        public new event TEndDragEvent OnEndDock {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                base.OnEndDock += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                base.OnEndDock -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new TEndDragEvent get_OnEndDrag() {
            return base.get_OnEndDrag();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnEndDrag(TEndDragEvent Value) {
            base.set_OnEndDrag(Value);
        }

        public new event TEndDragEvent OnEndDrag {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                base.OnEndDrag += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                base.OnEndDrag -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnEnter() {
            return base.get_OnEnter();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnEnter(TNotifyEvent Value) {
            base.set_OnEnter(Value);
        }

        public new event TNotifyEvent OnEnter {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                base.OnEnter += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                base.OnEnter -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnExit() {
            return base.get_OnExit();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnExit(TNotifyEvent Value) {
            base.set_OnExit(Value);
        }

        public new event TNotifyEvent OnExit {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                base.OnExit += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                base.OnExit -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new TGetSiteInfoEvent get_OnGetSiteInfo() {
            return base.get_OnGetSiteInfo();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnGetSiteInfo(TGetSiteInfoEvent Value) {
            base.set_OnGetSiteInfo(Value);
        }

        public new event TGetSiteInfoEvent OnGetSiteInfo {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                base.OnGetSiteInfo += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                base.OnGetSiteInfo -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new TMouseEvent get_OnMouseDown() {
            return base.get_OnMouseDown();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnMouseDown(TMouseEvent Value) {
            base.set_OnMouseDown(Value);
        }

        public new event TMouseEvent OnMouseDown {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                base.OnMouseDown += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                base.OnMouseDown -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new TMouseMoveEvent get_OnMouseMove() {
            return base.get_OnMouseMove();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnMouseMove(TMouseMoveEvent Value) {
            base.set_OnMouseMove(Value);
        }

        public new event TMouseMoveEvent OnMouseMove {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                base.OnMouseMove += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                base.OnMouseMove -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new TMouseEvent get_OnMouseUp() {
            return base.get_OnMouseUp();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnMouseUp(TMouseEvent Value) {
            base.set_OnMouseUp(Value);
        }

        public new event TMouseEvent OnMouseUp {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                base.OnMouseUp += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                base.OnMouseUp -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnResize() {
            return base.get_OnResize();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnResize(TNotifyEvent Value) {
            base.set_OnResize(Value);
        }

        public new event TNotifyEvent OnResize {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                base.OnResize += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                base.OnResize -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new TStartDockEvent get_OnStartDock() {
            return base.get_OnStartDock();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnStartDock(TStartDockEvent Value) {
            base.set_OnStartDock(Value);
        }

        public new event TStartDockEvent OnStartDock {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                base.OnStartDock += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                base.OnStartDock -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new TStartDragEvent get_OnStartDrag() {
            return base.get_OnStartDrag();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnStartDrag(TStartDragEvent Value) {
            base.set_OnStartDrag(Value);
        }

        public new event TStartDragEvent OnStartDrag {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                base.OnStartDrag += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                base.OnStartDrag -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new TUnDockEvent get_OnUnDock() {
            return base.get_OnUnDock();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnUnDock(TUnDockEvent Value) {
            base.set_OnUnDock(Value);
        }

        public new event TUnDockEvent OnUnDock
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                base.OnUnDock += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                base.OnUnDock -= value;
            }
        }

        /// <summary>
        /// Runs Unit's static constructor first so its tables, such as ButtonStyles and the style
        /// arrays used in CreateParams, are ready before any toolbar uses them.
        /// </summary>
        static TToolBar() {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// True when a tool button other than a separator or divider is visible, or exists at
        /// design time.
        /// </summary>
        private static bool HasNonSeparatorButtons([In] TToolBar Self) {
            TControl Control;
            for (int I = 0; I < Self.FButtons.Count; I++) {
                Control = Self.FButtons[I] as TControl;
                if (Control is TToolButton && ((TComponentHelper.get_ComponentState(Self) & TComponentState.csDesigning) != 0 || Control.Visible)) {
                    TToolButtonStyle Style = (Control as TToolButton).Style;
                    if (Style != TToolButtonStyle.tbsSeparator && Style != TToolButtonStyle.tbsDivider)
                        return true;
                }
            }
            return false;
        }

        [return: HBITMAP]
        private static uint GetImageBitmap([In] TToolBar Self, TCustomImageList ImageList) {
            TBitmap Bitmap = new TBitmap();
            try {
                Bitmap.Width = ImageList.Width * ImageList.Count;
                Bitmap.Height = ImageList.Height;
                TRect R = Types.Unit.Rect(0, 0, Self.Width, Self.Height);
                TCanvas Canvas = Bitmap.Canvas;
                Canvas.Brush.Color = Graphics.Unit.clBtnFace;
                Canvas.FillRect(R);
                for (int I = 0; I < ImageList.Count; I++)
                    CommCtrl.Unit.ImageList_Draw(ImageList.Handle, I, Bitmap.Canvas.Handle, I * ImageList.Width, 0, 1u);
                return Bitmap.ReleaseHandle();
            }
            finally {
                Bitmap.Free();
            }
        }

        /// <summary>
        /// Lays out the visible entries, or all at design time, row by row from Indent and returns
        /// the content extent in CX and CY. Wrap flags come from Info.WrapStates when set, else
        /// from the buttons, and the last entry never wraps. Example: three 23-pixel buttons,
        /// Indent 0, ButtonHeight 22 and no wraps give CX 69 and CY 22, then 24 when not Flat.
        /// </summary>
        private static void CalcSize([In] ref WrapInfo Info, [In] TToolBar Self, ref int CX, ref int CY) {
            CX = 0;
            CY = 0;
            TControl Control;
            int Extent;
            bool Wrap;
            int X = Self.Indent;
            int Y = 0;
            for (int I = 0; I < Self.FButtons.Count; I++) {
                Control = Self.FButtons[I] as TControl;
                if ((TComponentHelper.get_ComponentState(Self) & TComponentState.csDesigning) != 0 || Control.Visible) {
                    if (Control is TToolButton && I < Self.FButtons.Count - 1) {
                        if (Info.WrapStates != null) Wrap = Info.WrapStates[I]; else Wrap = (Control as TToolButton).Wrap;
                    }
                    else
                        Wrap = false;
                    bool Separator = false;
                    if (Control is TToolButton) {
                        TToolButtonStyle Style = (Control as TToolButton).Style;
                        if (Style == TToolButtonStyle.tbsSeparator || Style == TToolButtonStyle.tbsDivider) {
                            int SeparatorWidth = Control.Width;
                            // On older common controls, or on 262216 and later when not Flat, a
                            // separator counts two thirds of its width toward row height: 6 gives
                            // 12 / 3 = 4.
                            if (Unit.GetComCtlVersion() < 262215 || !Self.Flat && Unit.GetComCtlVersion() >= 262216)
                                SeparatorWidth = (SeparatorWidth << 1) / 3;
                            // A wrapping separator adds its reduced width to the height of the
                            // rows below; a non-wrapping one adds its full width to the row.
                            if (Wrap && I < Self.FButtons.Count - 1) {
                                Extent = Y + Self.ButtonHeight + SeparatorWidth;
                                if (Extent > CY) CY = Extent;
                            }
                            else {
                                Extent = X + Control.Width;
                                if (Extent > CX) CX = Extent;
                            }
                            if (Wrap) Y += SeparatorWidth;
                            Separator = true;
                        }
                    }
                    if (!Separator) {
                        Extent = X + Control.Width;
                        if (Extent > CX) CX = Extent;
                        Extent = Y + Self.ButtonHeight;
                        if (Extent > CY) CY = Extent;
                    }
                    if (Wrap) {
                        X = Self.Indent;
                        Y += Self.ButtonHeight;
                    }
                    else
                        X += Control.Width;
                }
            }
            // Non-flat toolbars get 2 more pixels of height.
            if (CY > 0 && !Self.Flat) CY = CY + 2;
        }

        /// <summary>
        /// Sets WrapStates for a row width CX and returns the row count. When a visible
        /// non-separator entry would pass CX, the row breaks at the nearest earlier visible
        /// separator, or else at the visible button before the entry, and the scan resumes after
        /// the break; if that spot already wraps, the entry stays on its row. Example: CX 50,
        /// Indent 0, three 23-pixel buttons: the third would end at 69, so button 1 wraps, the scan
        /// resumes at button 2, and 2 rows are returned.
        /// </summary>
        private static int WrapButtonsAt([In] ref WrapInfo Info, [In] TToolBar Self, int CX) {
            int J;
            TControl Control;
            TToolButton Button;
            int Rows = 1;
            int X = Self.Indent;
            for (int I = 0; I < Self.FButtons.Count; I++) {
                Control = Self.FButtons[I] as TControl;
                // Each tool button's flag is cleared as it is reached, so older trial results are
                // overwritten, including entries revisited after a break.
                if (Control is TToolButton) Info.WrapStates[I] = false;
                if ((TComponentHelper.get_ComponentState(Self) & TComponentState.csDesigning) != 0 || Control.Visible) {
                    bool IsSeparator = false;
                    if (Control is TToolButton) {
                        TToolButtonStyle Style = (Control as TToolButton).Style;
                        IsSeparator = Style == TToolButtonStyle.tbsSeparator || Style == TToolButtonStyle.tbsDivider;
                    }
                    if (X + Control.Width > CX && !IsSeparator) {
                        bool Found = false;
                        for (J = I; J >= 0; J--) {
                            if (Self.FButtons[J] is TToolButton) {
                                Button = Self.FButtons[J] as TToolButton;
                                if ((TComponentHelper.get_ComponentState(Button) & TComponentState.csDesigning) != 0 || Button.Visible) {
                                    TToolButtonStyle Style = Button.Style;
                                    if (Style == TToolButtonStyle.tbsSeparator || Style == TToolButtonStyle.tbsDivider) {
                                        if (Info.WrapStates[J])
                                            break;
                                        Found = true;
                                        I = J;
                                        X = Self.Indent;
                                        Info.WrapStates[J] = true;
                                        Rows++;
                                        break;
                                    }
                                }
                            }
                        }
                        if (Found)
                            continue;
                        for (J = I - 1; J >= 0; J--) {
                            if (Self.FButtons[J] is TToolButton) {
                                Button = Self.FButtons[J] as TToolButton;
                                if ((TComponentHelper.get_ComponentState(Button) & TComponentState.csDesigning) != 0 || Button.Visible) {
                                    if (Info.WrapStates[J])
                                        break;
                                    Found = true;
                                    I = J;
                                    X = Self.Indent;
                                    Info.WrapStates[J] = true;
                                    Rows++;
                                    break;
                                }
                            }
                        }
                        if (Found)
                            continue;
                        X += Control.Width;
                    }
                    else
                        X += Control.Width;
                }
            }
            return Rows;
        }

        /// <summary>
        /// Bisects the row width between the narrowest layout (wrapped at width 0) and the
        /// unwrapped one until the content height matches CY. A layout taller than CY raises the
        /// lower bound, a shorter one lowers the upper bound; it stops on an exact height, a
        /// repeated size, or a lower bound that cannot grow, in which case it wraps at the upper
        /// bound. Returns the row count of the last wrap.
        /// </summary>
        private static int WrapToHeight([In] TToolBar Self, [In] ref WrapInfo Info, ref int CX, ref int CY) {
            TPoint MinSize = new TPoint();
            TPoint MaxSize = new TPoint();
            TPoint Previous = Types.Unit.Point(-1, -1);
            TPoint Size = Types.Unit.Point(0, 0);
            int Rows = 0;
            WrapButtonsAt(ref Info, Self, 0);
            CalcSize(ref Info, Self, ref MinSize.X, ref MinSize.Y);
            WrapButtonsAt(ref Info, Self, int.MaxValue);
            CalcSize(ref Info, Self, ref MaxSize.X, ref MaxSize.Y);
            while (MinSize.X < MaxSize.X) {
                Previous = Size;
                Size.X = (MinSize.X + MaxSize.X) / 2;
                Rows = WrapButtonsAt(ref Info, Self, Size.X);
                CalcSize(ref Info, Self, ref Size.X, ref Size.Y);
                if (CY < Size.Y) {
                    if (MinSize.X == Size.X && MinSize.Y == Size.Y) {
                        Rows = WrapButtonsAt(ref Info, Self, MaxSize.X);
                        break;
                    }
                    MinSize = Size;
                }
                else {
                    if (CY <= Size.Y)
                        break;
                    MaxSize = Size;
                    if (Previous.X == Size.X && Previous.Y == Size.Y)
                        break;
                }
            }
            return Rows;
        }

        /// <summary>
        /// Finds the narrowest width not above CX that keeps the row count CX gives, bisecting
        /// between 0 and CX, then rewraps at the content width of that layout and returns 0.
        /// Example: CX 100 and three 23-pixel buttons give 1 row at 100 and 3 at 0; the search
        /// tries 50, 75, 62, 68, 71, 69 and 68, then settles on 69, the narrowest single-row width.
        /// </summary>
        private static int WrapToWidth([In] TToolBar Self, [In] ref WrapInfo Info, ref int CX, ref int CY) {
            int Mid, Rows;
            int Low = 0;
            int High = CX;
            int MinRows = WrapButtonsAt(ref Info, Self, High);
            Rows = WrapButtonsAt(ref Info, Self, 0);
            if (MinRows != Rows) {
                while (Low < High) {
                    Mid = (Low + High) / 2;
                    Rows = WrapButtonsAt(ref Info, Self, Mid);
                    if (Rows == MinRows)
                        High = Mid;
                    else {
                        if (Low == Mid) {
                            WrapButtonsAt(ref Info, Self, High);
                            break;
                        }
                        Low = Mid;
                    }
                }
            }
            TPoint Size = new TPoint();
            CalcSize(ref Info, Self, ref Size.X, ref Size.Y);
            WrapButtonsAt(ref Info, Self, Size.X);
            return 0;
        }

        /// <summary>
        /// Fills Target for a mouse message and returns true only for a tool button under the
        /// cursor that is not being dragged; CapControl is kept only when the toolbar holds capture
        /// and the capture control is its direct child.
        /// </summary>
        private static bool FindMouseButton([In] ref MouseTarget Target, [In] TToolBar Self, ref TWMMouse Message) {
            if (Windows.Unit.GetCapture() == Self.Handle) {
                Target.CapControl = Elrevia.Vcl.Controls.Unit.GetCaptureControl();
                if (Target.CapControl != null && !object.Equals(Target.CapControl.Parent, Self))
                    Target.CapControl = null;
            }
            else
                Target.CapControl = null;
            Target.Control = Self.ControlAtPos(Windows.Unit.SmallPointToPoint(Message.Pos), false, false);
            return Target.Control != null && Target.Control is TToolButton && !Target.Control.Dragging();
        }

        /// <summary>
        /// True when any tool button is linked to a MenuItem; WMSysCommand requires it before
        /// opening the menu loop.
        /// </summary>
        private static bool HasMenuItemButtons([In] TToolBar Self) {
            for (int I = 0; I < Self.FButtons.Count; I++) {
                if (Self.FButtons[I] is TToolButton && (Self.FButtons[I] as TToolButton).MenuItem != null)
                    return true;
            }
            return false;
        }
    }
}
