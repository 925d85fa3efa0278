/*
 * Wraps the native Windows tree-view control as a component. Nodes live in a TTreeNodes
 * collection, and reflected WM_NOTIFY messages come through CNNotify, which turns them into
 * virtual hooks (CanExpand, Change, Edit, CustomDrawItem and so on) that raise the matching
 * events. The native control keeps one selected item, so multi-selection is kept beside it in
 * FSelections, whose element 0 is the primary node; FinishSelection, SelectNode, ShiftSelectNode
 * and ValidateSelection keep that list and each node's selected bit in step. When the window is
 * destroyed and rebuilt, DestroyWnd writes node data, expanded state, top item, selection indexes
 * and indent into fields, and CreateWnd reads them back in the same order. Sorting hands a
 * comparison wrapper to the native sort callback through a GCHandle.
 */
namespace Elrevia.Vcl.ComCtrls {
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.CommCtrl;
    using Elrevia.Vcl.Contnrs;
    using Elrevia.Vcl.Controls;
    using Elrevia.Vcl.ExtCtrls;
    using Elrevia.Vcl.Forms;
    using Elrevia.Vcl.Graphics;
    using Elrevia.Vcl.ImgList;
    using Elrevia.Vcl.Messages;
    using Elrevia.Vcl.SysUtils;
    using Elrevia.Vcl.Types;
    using Elrevia.Vcl.Variants;
    using Elrevia.Vcl.Windows;
    using Elrevia.Vcl.WinUtils;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using THintWindow = Elrevia.Vcl.Controls.THintWindow;
    using WPARAM = System.UIntPtr;
    using LPARAM = System.IntPtr;
    using LRESULT = System.IntPtr;
    using HHOOK = System.IntPtr;
    using WNDPROC = System.IntPtr;
    using CommCtrlUnit = Elrevia.Vcl.CommCtrl.Unit;
    using ControlsUnit = Elrevia.Vcl.Controls.Unit;
    using GraphicsUnit = Elrevia.Vcl.Graphics.Unit;
    using MessagesUnit = Elrevia.Vcl.Messages.Unit;
    using TypesUnit = Elrevia.Vcl.Types.Unit;
    using WindowsUnit = Elrevia.Vcl.Windows.Unit;
    using WinUtilsUnit = Elrevia.Vcl.WinUtils.Unit;
    /// <summary>
    /// Tree view component over the native control; the public wrappers expose members that are
    /// protected here, and the many F-prefixed fields hold both property values and transient state
    /// shared between message handlers.
    /// </summary>
    public class TCustomTreeView : TWinControl {
        /// <summary>
        /// Per-call state for FindNextToSelect, passed by reference to FindNext and
        /// HasSelectedAncestor; LNodes holds a snapshot of the current selection list.
        /// </summary>
        private struct TNextSelectFrame {
            internal TList LNodes;
        }

        internal bool FAutoExpand;
        internal TBorderStyle FBorderStyle;
        internal TCanvas FCanvas;
        internal bool FCanvasChanged;
        /// <summary>
        /// Window procedure of the label edit control as it was before CNNotify replaced it;
        /// EditWndProc forwards every message it does not consume to this procedure.
        /// </summary>
        internal IntPtr FDefEditProc;
        internal bool FDragged;
        internal TDragImageList FDragImage;
        internal TTreeNode FDragNode;
        /// <summary>
        /// Window handle of the label edit control, taken from the tree when a label edit begins.
        /// </summary>
        internal UInt32 FEditHandle;
        /// <summary>
        /// Holds the native callable procedure built from EditWndProc in the constructor; Dispose
        /// frees that procedure before freeing the instance.
        /// </summary>
        internal TTVEditInstance FEditInstance;
        internal bool FHideSelection;
        internal bool FHotTrack;
        internal TChangeLink FImageChangeLink;
        internal TCustomImageList FImages;
        /// <summary>
        /// Drop target remembered after a drag leaves or before a new highlight; GetDropTarget
        /// falls back to it when the control has no highlighted item, and DoDragOver re-highlights
        /// when the node under the cursor equals it.
        /// </summary>
        internal TTreeNode FLastDropTarget;
        /// <summary>
        /// Non-null only between DestroyWnd and the next CreateWnd, holding node data followed by
        /// expanded state for the rebuilt window.
        /// </summary>
        internal TMemoryStream FMemStream;
        /// <summary>
        /// Set only while the WM_CONTEXTMENU raised from an NM_RCLICK is performed, so that
        /// GetSelected returns the right-clicked node during that synchronous call.
        /// </summary>
        internal TTreeNode FRClickNode;
        internal bool FRightClickSelect;
        /// <summary>
        /// When true, the expanding and expanded notifications return at once without calling
        /// CanExpand, CanCollapse, Expand or Collapse.
        /// </summary>
        internal bool FManualNotify;
        internal bool FReadOnly;
        internal bool FRowSelect;
        /// <summary>
        /// Absolute index of the single selected node saved by DestroyWnd; used by CreateWnd when
        /// no multi-selection indexes were saved.
        /// </summary>
        internal Int32 FSaveIndex;
        /// <summary>
        /// Indent saved by DestroyWnd; -1 (the constructor value) means nothing was saved, so
        /// CreateWnd leaves the control's indent alone.
        /// </summary>
        internal Int32 FSaveIndent;
        internal TStringList FSaveItems;
        /// <summary>
        /// Absolute index of the first visible node saved by DestroyWnd, restored through
        /// SetTopItem in CreateWnd.
        /// </summary>
        internal Int32 FSaveTopIndex;
        internal bool FShowButtons;
        internal bool FShowLines;
        internal bool FShowRoot;
        internal TSortType FSortType;
        /// <summary>
        /// True from DestroyWnd until CreateWnd resets it; while true, a TVN_DELETEITEM deletes the
        /// node object itself instead of going through Items.Delete.
        /// </summary>
        internal bool FStateChanging;
        internal TCustomImageList FStateImages;
        internal TChangeLink FStateChangeLink;
        internal bool FToolTips;
        internal TTreeNodes FTreeNodes;
        internal string FWideText;
        internal bool FMultiSelect;
        internal TMultiSelectStyle FMultiSelectStyle;
        /// <summary>
        /// Ordered multi-selection list; element 0 is the primary node, and each entry should have
        /// its selected bit set, which ValidateSelection re-establishes.
        /// </summary>
        internal TList FSelections;
        /// <summary>
        /// Absolute indexes of a multi-selection saved by DestroyWnd when more than one node was
        /// selected; CreateWnd rebuilds FSelections from them and frees the list.
        /// </summary>
        internal TList FSaveIndexes;
        /// <summary>
        /// Node a shift-click range starts from; cleared by FinishSelection whenever Shift is not
        /// held.
        /// </summary>
        internal TTreeNode FShiftAnchor;
        /// <summary>
        /// Re-entrancy guard: FinishSelection does nothing while it is already running, since
        /// assigning Selected inside it can trigger Change and another FinishSelection.
        /// </summary>
        internal bool FSelecting;
        /// <summary>
        /// Set by Change and consumed by the next left MouseDown, so a click that already caused a
        /// selection change does not run FinishSelection a second time.
        /// </summary>
        internal bool FSelectChanged;
        /// <summary>
        /// GDI font created during an item prepaint when the handler changed the canvas, stored as
        /// an Int32 handle; FStockFont is the font it replaced in the DC.
        /// </summary>
        internal Int32 FOurFont;
        internal Int32 FStockFont;
        internal bool FCreateWndRestores;
        internal TTVAdvancedCustomDrawEvent FOnAdvancedCustomDraw;
        internal TTVAdvancedCustomDrawItemEvent FOnAdvancedCustomDrawItem;
        internal TTVChangedEvent FOnCancelEdit;
        internal TTVChangedEvent FOnChange;
        internal TTVChangingEvent FOnChanging;
        internal TTVExpandedEvent FOnCollapsed;
        internal TTVCollapsingEvent FOnCollapsing;
        internal TTVCompareEvent FOnCompare;
        internal TTVCustomDrawEvent FOnCustomDraw;
        internal TTVCustomDrawItemEvent FOnCustomDrawItem;
        internal TTVExpandedEvent FOnDeletion;
        internal TTVExpandedEvent FOnAddition;
        internal TTVEditingEvent FOnEditing;
        internal TTVEditedEvent FOnEdited;
        internal TTVExpandedEvent FOnExpanded;
        internal TTVExpandingEvent FOnExpanding;
        internal TTVExpandedEvent FOnGetImageIndex;
        internal TTVExpandedEvent FOnGetSelectedIndex;
        internal TTVCreateNodeClassEvent FOnCreateNodeClass;
        /// <summary>
        /// Delays Change after a selection change; with Interval 0 Change runs at once from the
        /// notification, otherwise the node waits on the timer.
        /// </summary>
        protected internal TTimer FChangeTimer;

        /// <summary>
        /// Hooked into the canvas Font and Brush OnChange during item prepaint, so CNNotify can
        /// tell whether the draw handler altered either of them.
        /// </summary>
        internal void CanvasChanged(object Sender) {
            FCanvasChanged = true;
        }

        /// <summary>
        /// Keeps the native control's background color equal to the Color property after it
        /// changes.
        /// </summary>
        [MessageMethod(ControlsUnit.CM_COLORCHANGED)]
        internal virtual void CMColorChanged(ref TMessage Message) {
            base.CMColorChanged(ref Message);
            CommCtrlUnit.TreeView_SetBkColor(Handle, (UInt32)GraphicsUnit.ColorToRGB(Color));
        }

        /// <summary>
        /// Recreation is needed only for bsSingle, because CreateParams chooses between WS_BORDER
        /// and WS_EX_CLIENTEDGE from Ctl3D only for that border style.
        /// </summary>
        [MessageMethod(ControlsUnit.CM_CTL3DCHANGED)]
        internal virtual void CMCtl3DChanged(ref TMessage Message) {
            base.CMCtl3DChanged(ref Message);
            if (FBorderStyle == TBorderStyle.bsSingle) {
                RecreateWnd();
            }
        }

        [MessageMethod(ControlsUnit.CM_FONTCHANGED)]
        internal virtual void CMFontChanged(ref TMessage Message) {
            base.CMFontChanged(ref Message);
            CommCtrlUnit.TreeView_SetTextColor(Handle, (UInt32)GraphicsUnit.ColorToRGB(Font.Color));
        }

        /// <summary>
        /// Tracks drop-target highlighting while a drag passes over the tree; the base handler runs
        /// first so Message.Result already holds its answer.
        /// </summary>
        [MessageMethod(45359)]
        internal virtual void CMDrag(ref TCMDrag Message) {
            TDragRec dragRec;
            TPoint p;
            base.CMDrag(ref Message);
            dragRec = Message.DragRec;
            switch (Message.DragMessage) {
                case TDragMessage.dmDragMove:
                    p = ScreenToClient(dragRec.Pos);
                    DoDragOver(dragRec.Source, p.X, p.Y, Message.Result != 0);
                    break;
                case TDragMessage.dmDragLeave:
                    // On leave, the drag image is hidden around the change of highlight, as in
                    // DoDragOver, and the old target is kept in FLastDropTarget so DropTarget
                    // still reports it afterwards.
                    dragRec.Source.HideDragImage();
                    FLastDropTarget = DropTarget;
                    DropTarget = null;
                    dragRec.Source.ShowDragImage();
                    break;
                case TDragMessage.dmDragDrop:
                    // A completed drop forgets the remembered target, so GetDropTarget no longer
                    // returns it.
                    FLastDropTarget = null;
                    break;
            }
        }

        /// <summary>
        /// Handles notifications reflected from the native control; each case accepts both the wide
        /// and the ANSI code. In the notifications that ask permission, Message.Result = 1 refuses
        /// the operation, and returning without setting it lets the operation go ahead.
        /// </summary>
        [MessageMethod(ControlsUnit.CN_NOTIFY)]
        internal virtual void CNNotify(ref TWMNotifyTV Message) {
            TTreeNode node;
            TTimer timer;
            bool paintImages = false;
            TPoint p;
            tagNMHDR hdr = Message.NMHdr;
            switch (hdr.code) {
            case CommCtrlUnit.TVN_BEGINDRAGW:
            case CommCtrlUnit.TVN_BEGINDRAGA:
            	// Records that the control started a drag and which node it started from;
            	// WMLButtonDown reads FDragged after its base handler, and DoStartDrag consumes
            	// FDragNode.
            	FDragged = true;
            	tagNMTREEVIEW tv1 = Message.NMTreeView;
            	FDragNode = GetNodeFromItem(tv1.itemNew);
            	break;
            case CommCtrlUnit.TVN_BEGINLABELEDITW:
            case CommCtrlUnit.TVN_BEGINLABELEDITA:
            	tagTVDISPINFO info = Message.TVDispInfo;
            	// Label editing is refused while a drag is active or when CanEdit (the OnEditing
            	// handler) says no; a refused edit returns before the edit control is subclassed.
            	if (Dragging() || (!CanEdit(GetNodeFromItem(info.item))))
            		Message.Result = 1;
            	if (Message.Result != 0)
            		return;
            	// Subclasses the edit control: the original window procedure is saved, then
            	// replaced by the procedure from FEditInstance, so keys typed into the editor pass
            	// through EditWndProc first.
            	FEditHandle = CommCtrlUnit.TreeView_GetEditControl(Handle);
            	FDefEditProc = (IntPtr)WindowsUnit.GetWindowLong(FEditHandle, WindowsUnit.GWL_WNDPROC);
            	WindowsUnit.SetWindowLong(FEditHandle, WindowsUnit.GWL_WNDPROC, FEditInstance.Handle);
            	break;
            case CommCtrlUnit.TVN_ENDLABELEDITW:
            case CommCtrlUnit.TVN_ENDLABELEDITA:
            	// Edit decides between commit and cancel by whether the item carries a text
            	// pointer.
            	Edit(Message.TVDispInfo.item);
            	break;
            case CommCtrlUnit.TVN_ITEMEXPANDINGW:
            case CommCtrlUnit.TVN_ITEMEXPANDINGA:
            	// Suppressed while FManualNotify is set, leaving Result untouched so the native
            	// control proceeds.
            	if (FManualNotify)
            		return;
            	tagNMTREEVIEW tv2 = Message.NMTreeView;
            	node = GetNodeFromItem(tv2.itemNew);
            	// An expand refused by CanExpand returns 1; a collapse refused by CanCollapse
            	// returns 1 through the next test; any other action, or an allowed one, returns
            	// with Result unchanged.
            	if ((tv2.action == CommCtrlUnit.TVE_EXPAND) && (!CanExpand(node))) {
            		Message.Result = 1;
            		break;
            	}
            	if (tv2.action != CommCtrlUnit.TVE_COLLAPSE || CanCollapse(node))
            		return;
            	Message.Result = 1;
            	break;
            case CommCtrlUnit.TVN_ITEMEXPANDEDW:
            case CommCtrlUnit.TVN_ITEMEXPANDEDA:
            	if (FManualNotify)
            		return;
            	tagNMTREEVIEW tv3 = Message.NMTreeView;
            	node = GetNodeFromItem(tv3.itemNew);
            	// Only TVE_EXPAND and TVE_COLLAPSE actions reach the Expand and Collapse hooks;
            	// any other action returns without an event.
            	if (tv3.action == CommCtrlUnit.TVE_EXPAND)
            		Expand(node);
            	else
            		if (tv3.action != CommCtrlUnit.TVE_COLLAPSE)
            			return;
            		else
            			Collapse(node);
            	break;
            case CommCtrlUnit.TVN_SELCHANGINGW:
            case CommCtrlUnit.TVN_SELCHANGINGA:
            	tagNMTREEVIEW tv4 = Message.NMTreeView;
            	// CanChange (the OnChanging handler) may veto the new selection; returning keeps
            	// Result at its prior value, which lets the change proceed.
            	if (CanChange(GetNodeFromItem(tv4.itemNew)))
            		return;
            	Message.Result = 1;
            	break;
            case CommCtrlUnit.TVN_SELCHANGEDW:
            case CommCtrlUnit.TVN_SELCHANGEDA:
            	tagNMTREEVIEW tv5 = Message.NMTreeView;
            	// With a positive ChangeDelay, disabling and re-enabling the timer restarts its
            	// countdown and the newest node replaces the stored one, so a burst of selection
            	// changes ends in a single Change for the last node, one interval after the last
            	// change.
            	if (FChangeTimer.Interval > 0) {
            		timer = FChangeTimer;
            		timer.Enabled = false;
            		(timer as TTVChangeTimer).Node = GetNodeFromItem(tv5.itemNew);
            		timer.Enabled = true;
            		break;
            	}
            	Change(GetNodeFromItem(tv5.itemNew));
            	break;
            case CommCtrlUnit.TVN_DELETEITEMW:
            case CommCtrlUnit.TVN_DELETEITEMA:
            	tagNMTREEVIEW tv6 = Message.NMTreeView;
            	// The node is looked up through the old item before the native item goes away;
            	// unknown handles are ignored.
            	node = GetNodeFromItem(tv6.itemOld);
            	if (node == null)
            		return;
            	// The node leaves the handle lookup table and loses its item handle before
            	// deletion, so no later lookup by that handle reaches it.
            	FTreeNodes.FNodeHashTable.Remove(node.FItemId);
            	node.FItemId = IntPtr.Zero;
            	// Stops any pending delayed Change, which could otherwise report a node that is
            	// being deleted.
            	FChangeTimer.Enabled = false;
            	// During window teardown only the node object is deleted; otherwise deletion goes
            	// through the collection.
            	if (FStateChanging)
            		node.Delete();
            	else
            		Items.Delete(node);
            	break;
            case CommCtrlUnit.TVN_SETDISPINFOW:
            case CommCtrlUnit.TVN_SETDISPINFOA:
            	tagTVDISPINFO tv7 = Message.TVDispInfo;
            	node = GetNodeFromItem(tv7.item);
            	// Copies edited text back into the node only when the item carries the text mask.
            	if ((node == null) || ((tv7.item.mask & CommCtrlUnit.TVIF_TEXT) == 0))
            		return;
            	node.Text = Marshal.PtrToStringAuto(tv7.item.pszText);
            	break;
            case CommCtrlUnit.TVN_GETDISPINFOW:
            case CommCtrlUnit.TVN_GETDISPINFOA:
            	tagTVDISPINFO tv8 = Message.TVDispInfo;
            	node = GetNodeFromItem(tv8.item);
            	if (node != null) {
            		// Supplies text on demand, cut to cchTextMax - 1 characters to leave room for
            		// the terminator; for example cchTextMax 10 and a 15-character text gives the
            		// first 9 characters plus "\0". A cchTextMax of 0 or less clamps the limit to
            		// 0, so only the terminator is copied.
            		if ((tv8.item.mask & CommCtrlUnit.TVIF_TEXT) != 0) {
            			string text = node.Text ?? string.Empty;
            			Int32 maxLength = tv8.item.cchTextMax - 1;
            			if (maxLength < 0)
            				maxLength = 0;
            			if (text.Length > maxLength)
            				text = text.Substring(0, maxLength);
            			// The string is converted by PlatformBytesOf and the byte array is copied
            			// in full to the control's text buffer.
            			byte[] buffer = Elrevia.Delphi.System.Unit.PlatformBytesOf(text + "\0");
            			Marshal.Copy(buffer, 0, tv8.item.pszText, (buffer != null ? buffer.Length : 0));
            		}
            		if ((tv8.item.mask & CommCtrlUnit.TVIF_IMAGE) != 0) {
            			// GetImageIndex fires OnGetImageIndex, which may set node.ImageIndex
            			// before it is read into the item.
            			GetImageIndex(node);
            			tv8.item.iImage = node.ImageIndex;
            		}
            		if ((tv8.item.mask & CommCtrlUnit.TVIF_SELECTEDIMAGE) != 0) {
            			GetSelectedIndex(node);
            			tv8.item.iSelectedImage = node.SelectedIndex;
            		}
            	}
            	// The edited local copy is assigned back so the image index changes reach the
            	// message returned to the control.
            	Message.TVDispInfo = tv8;
            	break;
            default:
            	// Custom draw requires the canvas; the canvas is locked for the whole notification
            	// and unlocked in the finally block, including on the early returns.
            	if (hdr.code == CommCtrlUnit.NM_CUSTOMDRAW) {
            		if (FCanvas == null)
            			return;
            		tagNMCUSTOMDRAWINFO draw = Message.NMCustomDraw;
            		FCanvas.Lock();
            		try {
            			Message.Result = 0;
            			// The CDDS_ITEM bit separates per-item stages from stages for the whole
            			// control.
            			if ((draw.dwDrawStage & CommCtrlUnit.CDDS_ITEM) == 0) {
            				TRect rect = ClientRect;
            				switch (draw.dwDrawStage) {
            				case CommCtrlUnit.CDDS_PREPAINT:
            					// Control prepaint binds the canvas to the control's DC only for
            					// the handler call; if CustomDraw returns false the result is
            					// CDRF_SKIPDEFAULT and the method returns at once, so no item
            					// notifications are requested.
            					if (IsCustomDrawn(TCustomDrawTarget.dtControl, TCustomDrawStage.cdPrePaint)) {
            						try {
            							FCanvas.Handle = draw.hdc;
            							FCanvas.Font = Font;
            							FCanvas.Brush = Brush;
            							if (!CustomDraw(rect, TCustomDrawStage.cdPrePaint)) {
            								Message.Result = CommCtrlUnit.CDRF_SKIPDEFAULT;
            								return;
            							}
            						}
            						finally {
            							// The canvas never keeps the notification's DC after the
            							// handler returns.
            							FCanvas.Handle = 0;
            						}
            					}
            					// Item-level notifications are requested only for the stages that
            					// have handlers, since these flags decide which later
            					// notifications the control sends.
            					if (IsCustomDrawn(TCustomDrawTarget.dtItem, TCustomDrawStage.cdPrePaint) || IsCustomDrawn(TCustomDrawTarget.dtItem, TCustomDrawStage.cdPreErase))
            						Message.Result |= CommCtrlUnit.CDRF_NOTIFYITEMDRAW;
            				    if (IsCustomDrawn(TCustomDrawTarget.dtItem, TCustomDrawStage.cdPostPaint))
            				        Message.Result |= CommCtrlUnit.CDRF_NOTIFYPOSTPAINT;
            				    if (IsCustomDrawn(TCustomDrawTarget.dtItem, TCustomDrawStage.cdPostErase))
            				        Message.Result |= CommCtrlUnit.CDRF_NOTIFYPOSTERASE;
            					break;
            				// The control's post-paint, pre-erase and post-erase stages only call
            				// CustomDraw; its return value is not used for these stages.
            				case CommCtrlUnit.CDDS_POSTPAINT:
            					if (IsCustomDrawn(TCustomDrawTarget.dtControl, TCustomDrawStage.cdPostPaint))
            						CustomDraw(rect, TCustomDrawStage.cdPostPaint);
            					break;
            				case CommCtrlUnit.CDDS_PREERASE:
            					if (IsCustomDrawn(TCustomDrawTarget.dtControl, TCustomDrawStage.cdPreErase))
            						CustomDraw(rect, TCustomDrawStage.cdPreErase);
            					break;
            				case CommCtrlUnit.CDDS_POSTERASE:
            					if (IsCustomDrawn(TCustomDrawTarget.dtControl, TCustomDrawStage.cdPostErase))
            						CustomDraw(rect, TCustomDrawStage.cdPostErase);
            					break;
            				default:
            					break;
            				}
            			}
            			else {
            				tagTVITEM item = new tagTVITEM();
            				// The item handle comes from dwItemSpec; with state 0, GetNodeFromItem
            				// resolves it through Items.GetNode.
            				item.hItem = (IntPtr)(Int32)draw.dwItemSpec;
            				node = GetNodeFromItem(item);
            				if (node == null)
            					return;
            				switch (draw.dwDrawStage) {
            				case CommCtrlUnit.CDDS_ITEMPREPAINT:
            					// Releases a font created by an earlier item prepaint when the
            					// stage test passes and both saved handles are nonzero: the saved
            					// font is selected back into the DC first, then the created font
            					// is deleted and both fields reset.
            					if (((draw.dwDrawStage & CommCtrlUnit.CDDS_ITEMPOSTPAINT) != 0) && (FOurFont != 0) && (FStockFont != 0)) {
            						WindowsUnit.SelectObject(draw.hdc, (UInt32)FStockFont);
            						WindowsUnit.DeleteObject((UInt32)FOurFont);
            						FOurFont = 0;
            						FStockFont = 0;
            					}
            					try {
            						// The canvas starts each item from the control's font and
            						// brush, switched to highlight colors for selected items, so
            						// the handler sees the colors the control would use.
            						FCanvas.Handle = draw.hdc;
            						FCanvas.Font = Font;
            						FCanvas.Brush = Brush;
            						if ((draw.uItemState & CommCtrlUnit.CDIS_SELECTED) != 0) {
            							FCanvas.Font.Color = GraphicsUnit.clHighlightText;
            							FCanvas.Brush.Color = GraphicsUnit.clHighlight;
            						}
            						// The change hooks are attached after the defaults are set and
            						// the flag is cleared, so only changes made by the handler set
            						// FCanvasChanged.
            						FCanvas.Font.set_OnChange(CanvasChanged);
            						FCanvas.Brush.set_OnChange(CanvasChanged);
            						FCanvasChanged = false;
            						// The draw state is the low three bits of uItemState, masked
            						// with (1 << 3) - 1 = 7; for example uItemState 0x41 gives
            						// state 0x01.
            						bool defaultDraw = CustomDrawItem(node, ((TCustomDrawState)((draw.uItemState >> 0) & ((1 << (2 - 0 + 1)) - 1))), TCustomDrawStage.cdPrePaint, ref paintImages);
            						// TVCDRF_NOIMAGES is added when the handler cleared
            						// PaintImages; CustomDrawItem resets PaintImages to true
            						// before calling the handlers.
            						if (!paintImages)
            							Message.Result |= CommCtrlUnit.TVCDRF_NOIMAGES;
            						// A false handler result skips default drawing; otherwise any
            						// font or brush change is passed back to the control.
            						if (!defaultDraw)
            							Message.Result |= CommCtrlUnit.CDRF_SKIPDEFAULT;
            						else
            							if (FCanvasChanged) {
            								// The handler's colors go into clrText and clrTextBk;
            								// a copy of the canvas font is made through GetObject
            								// and CreateFontIndirect and selected into the DC with
            								// CDRF_NEWFONT, and the replaced font is kept in
            								// FStockFont.
            								tagLOGFONT lf = default(tagLOGFONT);
            								FCanvasChanged = false;
            								FCanvas.Font.set_OnChange(null);
            								FCanvas.Brush.set_OnChange(null);
            								tagNMTVCUSTOMDRAW tvDraw = Message.NMTVCustomDraw;
            								tvDraw.clrText = (UInt32)GraphicsUnit.ColorToRGB(FCanvas.Font.Color);
            								tvDraw.clrTextBk = (UInt32)GraphicsUnit.ColorToRGB(FCanvas.Brush.Color);
            								Message.NMTVCustomDraw = tvDraw;
            								if (WindowsUnit.GetObject(FCanvas.Font.Handle, Marshal.SizeOf((object)lf), out lf) != 0) {
            									// The canvas is detached from the DC before the new
            									// font is selected into it.
            									FCanvas.Handle = 0;
            									FOurFont = (Int32)WindowsUnit.CreateFontIndirect(ref lf);
            									FStockFont = (Int32)WindowsUnit.SelectObject(draw.hdc, (UInt32)FOurFont);
            									Message.Result |= CommCtrlUnit.CDRF_NEWFONT;
            								}
            							}
            						// Post-paint for this item is requested only when an item
            						// post-paint handler exists.
            						if (IsCustomDrawn(TCustomDrawTarget.dtItem, TCustomDrawStage.cdPostPaint))
            						    Message.Result |= CommCtrlUnit.CDRF_NOTIFYPOSTPAINT;
            					}
            					finally {
            						// Detaches the canvas from the item DC however the prepaint
            						// handling ends.
            						FCanvas.Handle = 0;
            					}
            					break;
            				case CommCtrlUnit.CDDS_ITEMPOSTPAINT:
            					// The item post-paint and erase stages only raise the handlers;
            					// their result and PaintImages are not used.
            					if (IsCustomDrawn(TCustomDrawTarget.dtItem, TCustomDrawStage.cdPostPaint))
            						CustomDrawItem(node, ((TCustomDrawState)((draw.uItemState >> 0) & ((1 << (2 - 0 + 1)) - 1))), TCustomDrawStage.cdPostPaint, ref paintImages);
            					break;
            				case CommCtrlUnit.CDDS_ITEMPREERASE:
            					if (IsCustomDrawn(TCustomDrawTarget.dtItem, TCustomDrawStage.cdPreErase))
            						CustomDrawItem(node, ((TCustomDrawState)((draw.uItemState >> 0) & ((1 << (2 - 0 + 1)) - 1))), TCustomDrawStage.cdPreErase, ref paintImages);
            					break;
            				case CommCtrlUnit.CDDS_ITEMPOSTERASE:
            					if (IsCustomDrawn(TCustomDrawTarget.dtItem, TCustomDrawStage.cdPostErase))
            						CustomDrawItem(node, ((TCustomDrawState)((draw.uItemState >> 0) & ((1 << (2 - 0 + 1)) - 1))), TCustomDrawStage.cdPostErase, ref paintImages);
            					break;
            				default:
            					break;
            				}
            			}
            		}
            		finally {
            			FCanvas.Unlock();
            		}
            		return;
            	}
            	// Right click: with RightClickSelect the node under the cursor becomes FRClickNode
            	// for the duration of a synchronous WM_CONTEXTMENU carrying the screen position,
            	// so Selected reports that node inside popup handling.
            	if (hdr.code != CommCtrlUnit.NM_RCLICK)
            		return;
            	FRClickNode = null;
            	WindowsUnit.GetCursorPos(out p);
            	if (RightClickSelect) {
            		TSmallPoint pt = WindowsUnit.PointToSmallPoint(ScreenToClient(p));
            		FRClickNode = GetNodeAt(pt.X, pt.Y);
            		pt = WindowsUnit.PointToSmallPoint(p);
            		object pos = pt;
            		// The screen point travels as a small point in an object, and the tree's
            		// handle is passed as the WPARAM.
            		Perform(MessagesUnit.WM_CONTEXTMENU, (Int32)Handle, ref pos);
            		FRClickNode = null;
            	}
            	else
            		WindowsUnit.PostMessage(Handle, ControlsUnit.CN_BASE + MessagesUnit.WM_CONTEXTMENU, (Int32)Handle, WindowsUnit.MakeLong((UInt16)p.X, (UInt16)p.Y));
            	// Without RightClickSelect a CN_BASE + WM_CONTEXTMENU message is posted for
            	// WndProc to turn into WM_CONTEXTMENU later; the coordinates are packed as 16-bit
            	// words, so X = -5 becomes 65531 in the low word. Result 1 marks the click as
            	// handled.
            	Message.Result = 1;
            	break;
            }
        }

        /// <summary>
        /// Comparison callback given to the native sort: the two Int32 values are item handles
        /// mapped to nodes through the handle table, with 0 mapping to null.
        /// </summary>
        internal Int32 CustomTreeViewSort(Int32 ANode1, Int32 ANode2, Int32 lParam) {
            TTreeNode l, r;
            Int32 Result;
            if (ANode1 != 0)
            	l = (FTreeNodes.FNodeHashTable[(IntPtr)ANode1]) as TTreeNode;
            else
            	l = null;
            if (ANode2 != 0)
            	r = (FTreeNodes.FNodeHashTable[(IntPtr)ANode2]) as TTreeNode;
            else
            	r = null;
            GCHandle h;
            TTVCompareWrapper wrapper;
            // lParam is the GCHandle that CustomSort allocated around a boxed TTVCompareWrapper;
            // the wrapper supplies the node comparer and the caller's Data, and the sign of its
            // result orders the two nodes.
            h = GCHandle.FromIntPtr((IntPtr)lParam);
            wrapper = (TTVCompareWrapper)(h.Target);
            Result = wrapper.SortProc(l, r, wrapper.Data);
            return Result;
        }

        /// <summary>
        /// Default comparer: a null first node sorts before everything (-1). Otherwise OnCompare
        /// decides when assigned, even if the second node is null; without it a null second node
        /// gives 1, and two nodes compare by Text with CompareText, so "apple" sorts before
        /// "Banana".
        /// </summary>
        internal Int32 DefaultTreeViewSort(TTreeNode ANode1, TTreeNode ANode2, [Elrevia.Vcl.Variants.Variant] Object lParam) {
            Int32 tryResult = default(Int32);
            if (ANode1 != null) {
            	if (get_OnCompare() != null)
            		get_OnCompare()(ANode1.TreeView, ANode1, ANode2, lParam, ref tryResult);
            	else
            		if (ANode2 != null)
            			tryResult = Elrevia.Vcl.SysUtils.Unit.CompareText(ANode1.Text, ANode2.Text);
            		else
            			tryResult = 1;
            }
            else
            	tryResult = -1;
            return tryResult;
        }

        /// <summary>
        /// Window procedure installed on the label edit control. Key messages go first to
        /// DoKeyDown, DoKeyUp or DoKeyPress; when one returns true, the possibly modified message
        /// is copied back and the edit control never sees it.
        /// </summary>
        internal void EditWndProc(ref TMessage Message) {
            try {
                TWMKey msg;
                switch (Message.Msg) {
                case MessagesUnit.WM_KEYDOWN:
                case MessagesUnit.WM_SYSKEYDOWN:
                	msg = new TWMKey(Message);
                	if (DoKeyDown(ref msg)) {
                		Message = MessagesUnit.UnwrapMessage(msg);
                		return;
                	}
                	break;
                case MessagesUnit.WM_KEYUP:
                case MessagesUnit.WM_SYSKEYUP:
                	msg = new TWMKey(Message);
                	if (DoKeyUp(ref msg)) {
                		Message = MessagesUnit.UnwrapMessage(msg);
                		return;
                	}
                	break;
                case MessagesUnit.WM_CHAR:
                	msg = new TWMKey(Message);
                	if (DoKeyPress(ref msg)) {
                		Message = MessagesUnit.UnwrapMessage(msg);
                		return;
                	}
                	break;
                case ControlsUnit.CN_KEYDOWN:
                case ControlsUnit.CN_CHAR:
                case ControlsUnit.CN_SYSKEYDOWN:
                case ControlsUnit.CN_SYSCHAR:
                	// Notification-style key messages are routed to the tree's own WndProc instead
                	// of the edit control.
                	WndProc(ref Message);
                	return;
                }
                // Any message not consumed above reaches the edit control's original window
                // procedure.
                Message.Result = WindowsUnit.CallWindowProc(FDefEditProc, FEditHandle, (UInt32)Message.Msg, Message.WParam, Message.LParam);
            }
            catch (System.Exception) {
                // Exceptions are handed to Application.HandleException, so none propagate out of
                // the window procedure.
                Elrevia.Vcl.Forms.Unit.Application.HandleException(this);
            }
        }

        /// <summary>
        /// Highlights the node under the point; with no node there the current highlight stays as
        /// it is.
        /// </summary>
        internal void DoDragOver(TDragObject Source, Int32 X, Int32 Y, bool CanDrop) {
            TTreeNode node = GetNodeAt(X, Y);
            if (node != null)
            	if (!Equals(node, DropTarget) || Equals(node, FLastDropTarget)) {
            		FLastDropTarget = null;
            		Source.HideDragImage();
            		node.DropTarget = true;
            		Source.ShowDragImage();
            	}
        }

        /// <summary>
        /// Removes the entry at Index of FSelections and clears that node's selected bit; callers
        /// loop from the last index down to 0 because deletion shifts the later entries.
        /// </summary>
        internal void NodeDeselect(Int32 Index) {
            this[Index].SetSelectedBit(false);
            FSelections.Delete(Index);
        }

        /// <summary>
        /// Inserts at At, 0 by default, which makes the node primary; null or deleting nodes are
        /// skipped. No check for an existing entry is made, so the callers here test membership or
        /// remove the node first.
        /// </summary>
        internal void NodeSelect(TTreeNode Node, [Optional] [DefaultParameterValue(0)] Int32 At) {
            if ((Node != null) && (!Node.Deleting)) {
            	FSelections.Insert(At, Node);
            	Node.SetSelectedBit(true);
            }
        }

        /// <summary>
        /// Updates FSelections after a click or a selection change. It runs only with ssLeft in
        /// ShiftState and not re-entrantly, and clears the shift anchor when Shift is not held.
        /// </summary>
        internal void FinishSelection(TTreeNode Node, TShiftState ShiftState) {
            TTreeNode t;
            Boolean Backward;
            // FSelecting is set inside the try so the finally block always clears it.
            if ((!FSelecting) && ((ShiftState & TShiftState.ssLeft) != 0)) {
            	try {
            		FSelecting = true;
            		if ((ShiftState & TShiftState.ssShift) == 0)
            			FShiftAnchor = null;
            		if ((MultiSelect) && (Node != null)) {
            			if ((ShiftState & TShiftState.ssShift) != 0) {
            				// The shift anchor defaults to the primary selection; failing that, to
            				// the first visible focused node found by walking visible nodes from
            				// the top.
            				if ((FShiftAnchor == null) && (FSelections.Count > 0))
            					FShiftAnchor = this[0];
            				if (FShiftAnchor == null) {
            					t = Items.GetFirstNode();
            					if (!t.IsVisible)
            						t = t.GetNextVisible();
            					if (t != null)
            						do {
            							if (t.Focused) {
            								FShiftAnchor = t;
            								break;
            							}
            							t = t.GetNextVisible();
            						}
            						while (t != null);
            				}
            				// The range runs backward when the clicked node comes before the
            				// anchor; for example anchor absolute index 10 and clicked index 4
            				// walks backward.
            				Backward = ((FShiftAnchor != null) && (Node.AbsoluteIndex < FShiftAnchor.AbsoluteIndex)) ? (true) : (false);
            				if ((ShiftState & TShiftState.ssCtrl) != 0)
            					ControlShiftSelectNode(Node, Backward);
            				else
            					ShiftSelectNode(Node, Backward, true);
            			}
            			else
            				if ((ShiftState & TShiftState.ssCtrl) != 0)
            					ControlSelectNode(Node);
            				else
            					if (FSelections.IndexOf(Node) != -1) {
            						// A plain click on a node that is already selected but not
            						// primary moves it to the front and keeps the rest of the
            						// selection; clicking the primary changes nothing.
            						if (!Equals(FSelections[0], Node)) {
            							FSelections.Remove(Node);
            							NodeSelect(Node);
            						}
            					}
            					else
            						SelectNode(Node);
            		}
            		else
            			SelectNode(Node);
            		// Whatever branch ran, the list is checked against MultiSelect and the style
            		// rules afterward.
            		ValidateSelection();
            	}
            	finally {
            		FSelecting = false;
            	}
            }
        }

        /// <summary>
        /// Ctrl-click: with msControlSelect the node becomes the control's Selected and its
        /// membership in FSelections toggles; without the style the click acts as a plain single
        /// selection.
        /// </summary>
        internal void ControlSelectNode(TTreeNode Node) {
            Int32 i;
            if ((FMultiSelectStyle & TMultiSelectStyle.msControlSelect) != 0) {
            	if (!Equals(Node, Selected))
            		if ((Node == null) || (!Node.Deleting))
            			Selected = Node;
            	// Toggling: an existing entry is removed, otherwise the node is inserted at index
            	// 0 as primary.
            	i = FSelections.IndexOf(Node);
            	if (i != -1)
            		NodeDeselect(i);
            	else
            		NodeSelect(Node);
            }
            else
            	SelectNode(Node);
        }

        /// <summary>
        /// Selects the range between FShiftAnchor and Node. Without msShiftSelect, or for a null or
        /// deleting node, it falls back to SelectNode.
        /// </summary>
        internal void ShiftSelectNode(TTreeNode Node, Boolean Backward, [Optional] [DefaultParameterValue(true)]  Boolean Deselect) {
            Int32 i;
            TTreeNode f;
            TList sList;
            Int32 l, h;
            TList dList;
            if ((Node != null) && (!Node.Deleting) && ((FMultiSelectStyle & TMultiSelectStyle.msShiftSelect) != 0)) {
            	dList = new TList();
            	try {
            		// The walk collects nodes from the anchor toward Node, using only visible
            		// nodes when msVisibleOnly is set, and adds Node once it is met; if the walk
            		// runs past the last node without meeting Node, dList keeps every node passed.
            		// An anchor that is null or equal to Node leaves dList empty.
            		f = FShiftAnchor;
            		if (!Equals(f, Node) && f != null) {
            			do {
            				dList.Add(f);
            				if (Backward)
            					if ((FMultiSelectStyle & TMultiSelectStyle.msVisibleOnly) != 0)
            						f = f.GetPrevVisible();
            					else
            						f = f.GetPrev();
            				else
            					if ((FMultiSelectStyle & TMultiSelectStyle.msVisibleOnly) != 0)
            						f = f.GetNextVisible();
            					else
            						f = f.GetNext();
            				if (Equals(f, Node)) {
            					dList.Add(f);
            					break;
            				}
            			}
            			while (f != null);
            		}
            		// When replacing, sList keeps the entries of FSelections that are not in the
            		// range, and those are deselected from the end of the list down.
            		if (Deselect) {
            			sList = new TList();
            			try {
            				sList.Assign(FSelections, TListAssignOp.laSrcUnique, dList);
            				if (sList.Count > 0) {
            					i = FSelections.Count - 1;
            					if (i >= 0)
            						do {
            							if (sList.IndexOf(FSelections[i]) != -1)
            								NodeDeselect(i);
            							i--;
            						}
            						while (i != -1);
            				}
            			}
            			finally {
            				sList.Free();
            			}
            		}
            		// dList is reduced to range nodes not yet in FSelections, which are then
            		// selected; each NodeSelect inserts at 0.
            		dList.Assign(FSelections, TListAssignOp.laSrcUnique, null);
            		h = (dList.Count - 1);
            		for (l = 0; l <= h; l++)
            			NodeSelect(dList[l] as TTreeNode);
            		// Node ends up primary: FSelections [A, B, Node] becomes [Node, A, B], and a
            		// Node missing from the list is inserted at the front.
            		i = FSelections.IndexOf(Node);
            		if (i > 0) {
            			FSelections.Delete(i);
            			FSelections.Insert(0, Node);
            		}
            		else
            			if (i == -1)
            				NodeSelect(Node);
            	}
            	finally {
            		dList.Free();
            	}
            }
            else
            	SelectNode(Node);
        }

        /// <summary>
        /// Ctrl+Shift keeps the existing selection and adds the range when msControlSelect is set;
        /// without it the range replaces the selection.
        /// </summary>
        internal void ControlShiftSelectNode(TTreeNode Node, Boolean Backward) {
            ShiftSelectNode(Node, Backward, !((FMultiSelectStyle & TMultiSelectStyle.msControlSelect) != 0));
        }

        /// <summary>
        /// Makes Node the only selection: every other entry is deselected from the end down, the
        /// control's Selected is moved, and Node is inserted only if the list ended up empty. For
        /// example [A, Node, B] becomes [Node].
        /// </summary>
        internal void SelectNode(TTreeNode Node) {
            Int32 i;
            if (FSelections.Count > 0) {
            	i = FSelections.Count - 1;
            	if (i >= 0)
            		do {
            			if (!Equals(this[i], Node))
            				NodeDeselect(i);
            			i--;
            		}
            		while (i != -1);
            }
            if (!Equals(Node, Selected))
            	if ((Node == null) || (!Node.Deleting))
            		Selected = Node;
            if ((Node != null) && (!Node.Deleting))
            	if (FSelections.Count == 0)
            		NodeSelect(Node);
        }

        /// <summary>
        /// Delay in milliseconds before Change runs after a selection change; 0 means no delay.
        /// </summary>
        internal Int32 GetChangeDelay() {
            return (Int32)FChangeTimer.Interval;
        }

        /// <summary>
        /// Returns the highlighted drop target, falling back to FLastDropTarget; null while no
        /// window handle exists.
        /// </summary>
        internal TTreeNode GetDropTarget() {
            TTreeNode Result;
            if (HandleAllocated()) {
            	Result = Items.GetNode(CommCtrlUnit.TreeView_GetDropHilite(Handle));
            	if (Result == null)
            		Result = FLastDropTarget;
            }
            else
            	Result = null;
            return Result;
        }

        internal Int32 GetIndent() {
            return (Int32)CommCtrlUnit.TreeView_GetIndent(Handle);
        }

        /// <summary>
        /// Maps a native item to its node; the state test picks the handle lookup table over
        /// Items.GetNode. Returns null while Items is unset.
        /// </summary>
        internal TTreeNode GetNodeFromItem([In] tagTVITEM Item) {
            TTreeNode Result = null;
            if (Items != null) {
            	if ((Item.state & 4) != 0)
            		Result = (FTreeNodes.FNodeHashTable[Item.hItem]) as TTreeNode;
            	else
            		Result = Items.GetNode(Item.hItem);
            }
            return Result;
        }

        /// <summary>
        /// During a right-click context menu with RightClickSelect the clicked node stands in for
        /// the control's selection.
        /// </summary>
        internal TTreeNode GetSelected() {
            if (HandleAllocated()) {
            	if (FRightClickSelect && (FRClickNode != null))
            		return FRClickNode;
            	else
            		return Items.GetNode(CommCtrlUnit.TreeView_GetSelection(Handle));
            }
            else
            	return null;
        }

        internal UInt32 GetSelectionCount() {
            return (UInt32)FSelections.Count;
        }

        /// <summary>
        /// Index 0 is the primary selection; the index is passed straight to the list.
        /// </summary>
        internal TTreeNode GetSelection(Int32 Index) {
            return FSelections[Index] as TTreeNode;
        }

        internal TTreeNode GetTopItem() {
            if (HandleAllocated())
            	return Items.GetNode(CommCtrlUnit.TreeView_GetFirstVisible(Handle));
            else
            	return null;
        }

        /// <summary>
        /// Shared by both change links; the sender picks the native image list slot, and a list
        /// without a handle yet is sent as 0.
        /// </summary>
        internal void ImageListChange(object Sender) {
            Int32 Handle;
            if (HandleAllocated()) {
            	if ((Sender as TCustomImageList).HandleAllocated())
            		Handle = (Sender as TCustomImageList).Handle;
            	else
            		Handle = 0;
            	if (Equals(Sender, Images))
            		SetImageList(Handle, CommCtrlUnit.TVSIL_NORMAL);
            	else
            		if (Equals(Sender, StateImages))
            			SetImageList(Handle, CommCtrlUnit.TVSIL_STATE);
            }
        }

        /// <summary>
        /// Style setters store the value first, since CreateParams rebuilds the style from the
        /// fields, and then update the style bit on the live window.
        /// </summary>
        internal void SetAutoExpand(bool Value) {
            if (FAutoExpand != Value) {
            	FAutoExpand = Value;
            	Unit.SetComCtlStyle(this, CommCtrlUnit.TVS_SINGLEEXPAND, Value);
            }
        }

        /// <summary>
        /// Border style is applied only in CreateParams, so the window is recreated.
        /// </summary>
        internal void SetBorderStyle(TBorderStyle Value) {
            if (BorderStyle != Value) {
            	FBorderStyle = Value;
            	RecreateWnd();
            }
        }

        internal void SetButtonStyle(bool Value) {
            if (ShowButtons != Value) {
            	FShowButtons = Value;
            	Unit.SetComCtlStyle(this, CommCtrlUnit.TVS_HASBUTTONS, Value);
            }
        }

        internal void SetChangeDelay(Int32 Value) {
            FChangeTimer.Interval = (UInt32)Value;
        }

        internal void SetDropTarget(TTreeNode Value) {
            if (HandleAllocated())
            	if (Value != null)
            		Value.DropTarget = true;
            	else
            		CommCtrlUnit.TreeView_SelectDropTarget(Handle, IntPtr.Zero);
        }

        /// <summary>
        /// The style bit is the inverse of the property: HideSelection true clears
        /// TVS_SHOWSELALWAYS; the control is repainted afterwards.
        /// </summary>
        internal void SetHideSelection(bool Value) {
            if (HideSelection != Value) {
            	FHideSelection = Value;
            	Unit.SetComCtlStyle(this, CommCtrlUnit.TVS_SHOWSELALWAYS, !Value);
            	Invalidate();
            }
        }

        internal void SetHotTrack(bool Value) {
            if (FHotTrack != Value) {
            	FHotTrack = Value;
            	Unit.SetComCtlStyle(this, CommCtrlUnit.TVS_TRACKSELECT, Value);
            }
        }

        /// <summary>
        /// Does nothing without a window handle; CreateWnd assigns both image lists again once the
        /// window exists.
        /// </summary>
        internal void SetImageList(Int32 Value, Int32 Flags) {
            if (HandleAllocated())
            	CommCtrlUnit.TreeView_SetImageList(Handle, Value, Flags);
        }

        internal void SetIndent(Int32 Value) {
            if (Value != Indent)
            	CommCtrlUnit.TreeView_SetIndent(Handle, Value);
        }

        internal void SetImages(TCustomImageList Value) {
            if (Images != null)
            	Images.UnRegisterChanges(FImageChangeLink);
            FImages = Value;
            if (Images != null) {
            	Images.RegisterChanges(FImageChangeLink);
            	Images.FreeNotification(this);
            	SetImageList(Images.Handle, CommCtrlUnit.TVSIL_NORMAL);
            }
            else
            	SetImageList(0, CommCtrlUnit.TVSIL_NORMAL);
        }

        internal void SetLineStyle(bool Value) {
            if (ShowLines != Value) {
            	FShowLines = Value;
            	Unit.SetComCtlStyle(this, CommCtrlUnit.TVS_HASLINES, Value);
            }
        }

        /// <summary>
        /// Turning multi-select off first reduces FSelections to the control's current selection,
        /// then ValidateSelection drops anything left past index 0.
        /// </summary>
        internal void SetMultiSelect([In] bool Value) {
            if (Value != MultiSelect) {
            	if (!Value)
            		SelectNode(Selected);
            	FMultiSelect = Value;
            	ValidateSelection();
            }
        }

        internal void SetMultiSelectStyle([In] TMultiSelectStyle Value) {
            if (Value != MultiSelectStyle) {
            	FMultiSelectStyle = Value;
            	ValidateSelection();
            }
        }

        internal void SetReadOnly(bool Value) {
            if (ReadOnly != Value) {
            	FReadOnly = Value;
            	Unit.SetComCtlStyle(this, CommCtrlUnit.TVS_EDITLABELS, !Value);
            }
        }

        internal void SetRootStyle(bool Value) {
            if (ShowRoot != Value) {
            	FShowRoot = Value;
            	Unit.SetComCtlStyle(this, CommCtrlUnit.TVS_LINESATROOT, Value);
            }
        }

        internal void SetRowSelect(bool Value) {
            if (FRowSelect != Value) {
            	FRowSelect = Value;
            	Unit.SetComCtlStyle(this, CommCtrlUnit.TVS_FULLROWSELECT, Value);
            }
        }

        /// <summary>
        /// A null value clears the control's selection by selecting item zero.
        /// </summary>
        internal void SetSelected(TTreeNode Value) {
            if (Value != null)
            	Value.Selected = true;
            else
            	CommCtrlUnit.TreeView_SelectItem(Handle, IntPtr.Zero);
        }

        /// <summary>
        /// Sorts at once when the new type uses data and an OnCompare handler exists, or when it
        /// lies in the stText..stBoth range.
        /// </summary>
        internal void SetSortType(TSortType Value) {
            if (SortType != Value) {
            	FSortType = Value;
            	if (((SortType == TSortType.stData) || (SortType == TSortType.stBoth)) && (get_OnCompare() != null))
            		AlphaSort();
            	else
            		if ((SortType >= TSortType.stText) && (SortType <= TSortType.stBoth))
            			AlphaSort();
            }
        }

        internal void SetStateImages(TCustomImageList Value) {
            if (StateImages != null)
            	StateImages.UnRegisterChanges(FStateChangeLink);
            FStateImages = Value;
            if (StateImages != null) {
            	StateImages.RegisterChanges(FStateChangeLink);
            	StateImages.FreeNotification(this);
            	SetImageList(StateImages.Handle, CommCtrlUnit.TVSIL_STATE);
            }
            else
            	SetImageList(0, CommCtrlUnit.TVSIL_STATE);
        }

        internal void SetToolTips(bool Value) {
            if (FToolTips != Value) {
            	FToolTips = Value;
            	Unit.SetComCtlStyle(this, CommCtrlUnit.TVS_NOTOOLTIPS, !Value);
            }
        }

        /// <summary>
        /// Copies the nodes of Value into the existing collection; the Items object itself is kept.
        /// </summary>
        internal void SetTreeNodes(TTreeNodes Value) {
            Items.Assign(Value);
        }

        /// <summary>
        /// Scrolls so that Value becomes the first visible item; ignored without a handle or for
        /// null.
        /// </summary>
        internal void SetTopItem(TTreeNode Value) {
            if (HandleAllocated() && (Value != null))
            	CommCtrlUnit.TreeView_SelectSetFirstVisible(Handle, Value.ItemId);
        }

        /// <summary>
        /// One-shot: the timer is stopped before Change receives the node stored by the last
        /// selection change.
        /// </summary>
        internal void OnChangeTimer(object Sender) {
            FChangeTimer.Enabled = false;
            Change((FChangeTimer as TTVChangeTimer).Node);
        }

        /// <summary>
        /// With automatic dragging, the base handler's click processing is where the control may
        /// send TVN_BEGINDRAG and set FDragged.
        /// </summary>
        [MessageMethod(MessagesUnit.WM_LBUTTONDOWN)]
        internal virtual void WMLButtonDown(ref TWMMouse Message) {
            // Both drag fields are reset so a value from an earlier press cannot be read.
            FDragged = false;
            FDragNode = null;
            try {
            	base.WMLButtonDown(ref Message);
            	if (DragMode == TDragMode.dmAutomatic && DragKind == TDragKind.dkDrag) {
            		SetFocus();
            		// No drag began, so a WM_LBUTTONUP is performed at the cursor's client
            		// position to complete the click.
            		if (!FDragged) {
            			WindowsUnit.GetCursorPos(out TPoint p);
            			TSmallPoint pt = WindowsUnit.PointToSmallPoint(ScreenToClient(p));
            			Perform(MessagesUnit.WM_LBUTTONUP, 0, WindowsUnit.MakeLong((UInt16)pt.X, (UInt16)pt.Y));
            		}
            		else {
            			// A drag began: the node at the original press point is focused and
            			// selected, then a drag is started.
            			TTreeNode node = GetNodeAt(Message.XPos, Message.YPos);
            			if (node != null) {
            				node.Focused = true;
            				node.Selected = true;
            				BeginDrag(false, -1);
            			}
            		}
            	}
            }
            finally {
            	// FDragNode is cleared however the method exits.
            	FDragNode = null;
            }
        }

        /// <summary>
        /// Keyboard-invoked menus arrive with an invalid position, which is replaced by the screen
        /// center of the selected node's text rectangle.
        /// </summary>
        [MessageMethod(MessagesUnit.WM_CONTEXTMENU)]
        internal virtual void WMContextMenu(ref TWMContextMenu Message) {
            TPoint p;
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
            	SetFocus();
            if (TypesUnit.InvalidPoint(Message.Pos) && (Selected != null))
            	Message.Pos = WindowsUnit.PointToSmallPoint(ClientToScreen(TypesUnit.CenterPoint(Selected.DisplayRect(true))));
            base.WMContextMenu(ref Message);
            // After the menu, a right MouseUp at the client point is raised unless the component
            // is being destroyed.
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0) {
            	p = ScreenToClient(TypesUnit.Point(Message.Pos.X, Message.Pos.Y));
            	MouseUp(TMouseButton.mbRight, Elrevia.Vcl.Forms.Unit.KeyboardStateToShiftState(), p.X, p.Y);
            }
        }

        /// <summary>
        /// Outside loading, the change is passed to the default handler as WM_SYSCOLORCHANGE so the
        /// native control sees it.
        /// </summary>
        [MessageMethod(ControlsUnit.CM_SYSCOLORCHANGE)]
        internal virtual void CMSysColorChange(ref TMessage Message) {
            base.CMSysColorChange(ref Message);
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) {
            	Message.Msg = MessagesUnit.WM_SYSCOLORCHANGE;
            	object msg = Message;
            	DefaultHandler(ref msg);
            	Message = msg as TMessage;
            }
        }

        /// <summary>
        /// Each permission hook starts from true and lets its event handler set false; CNNotify
        /// turns false into Result 1 to refuse the operation.
        /// </summary>
        protected internal virtual bool CanEdit(TTreeNode Node) {
            bool Result = true;
            if (FOnEditing != null)
            	FOnEditing(this, Node, ref Result);
            return Result;
        }

        protected internal virtual bool CanChange(TTreeNode Node) {
            bool Result = true;
            if (FOnChanging != null)
            	FOnChanging(this, Node, ref Result);
            return Result;
        }

        protected internal virtual bool CanCollapse(TTreeNode Node) {
            bool Result = true;
            if (FOnCollapsing != null)
            	FOnCollapsing(this, Node, ref Result);
            return Result;
        }

        protected internal virtual bool CanExpand(TTreeNode Node) {
            bool Result = true;
            if (FOnExpanding != null)
            	FOnExpanding(this, Node, ref Result);
            return Result;
        }

        /// <summary>
        /// Marks the change for MouseDown, then brings FSelections in line with the control's
        /// selection using the current keyboard shift state plus ssLeft, which FinishSelection
        /// requires, before raising OnChange.
        /// </summary>
        protected internal virtual void Change(TTreeNode Node) {
            FSelectChanged = true;
            FinishSelection(Selected, Elrevia.Vcl.Forms.Unit.KeyDataToShiftState(0) | TShiftState.ssLeft);
            if (FOnChange != null)
            	FOnChange(this, Node);
        }

        protected internal virtual void Collapse(TTreeNode Node) {
            if (FOnCollapsed != null)
            	FOnCollapsed(this, Node);
        }

        /// <summary>
        /// Node class defaults to TTreeNode; OnCreateNodeClass may swap the class reference, whose
        /// member __n44d8890f883820620ec58307 is called with Items and its result cast to
        /// TTreeNode.
        /// </summary>
        protected internal virtual TTreeNode CreateNode() {
            Elrevia.Delphi.System.TMetaClass nodeClass = TTreeNode.MetaTTreeNode.Instance;
            if (FOnCreateNodeClass != null)
            	FOnCreateNodeClass(this, ref nodeClass);
            return (nodeClass as TTreeNode.MetaTTreeNode).__n44d8890f883820620ec58307(Items) as TTreeNode;
        }

        protected internal virtual TTreeNodes CreateNodes() {
            return new TTreeNodes(this);
        }

        /// <summary>
        /// Builds the window style from lookup tables indexed by the fields; booleans index 0 or 1,
        /// so FShowLines true adds TVLineStyles[1], and enums index by their ordinal.
        /// </summary>
        protected internal override void CreateParams(ref TCreateParams Params) {
            Unit.InitCommonControl(0x2);
            base.CreateParams(ref Params);
            CreateSubClass(ref Params, CommCtrlUnit.WC_TREEVIEW);
            Params.Style |= Unit.TVLineStyles[FShowLines ? (1) : (0)] | Unit.TVBorderStyles[(Int32)(FBorderStyle)] | Unit.TVRootStyles[FShowRoot ? (1) : (0)] | Unit.TVButtonStyles[FShowButtons ? (1) : (0)] | Unit.TVEditStyles[FReadOnly ? (1) : (0)] | Unit.TVHideSelections[FHideSelection ? (1) : (0)] | Unit.TVDragStyles[(Int32)(DragMode)] | Unit.TVRTLStyles[UseRightToLeftReading() ? (1) : (0)] | Unit.TVToolTipStyles[FToolTips ? (1) : (0)] | Unit.TVAutoExpandStyles[FAutoExpand ? (1) : (0)] | Unit.TVHotTrackStyles[FHotTrack ? (1) : (0)] | Unit.TVRowSelectStyles[FRowSelect ? (1) : (0)];
            // With Ctl3D, new-style controls and a single border, the flat border is exchanged for
            // the sunken client edge.
            if ((Ctl3D) && (ControlsUnit.NewStyleControls) && (FBorderStyle == TBorderStyle.bsSingle)) {
            	Params.Style &= ~(WindowsUnit.WS_BORDER);
            	Params.ExStyle |= WindowsUnit.WS_EX_CLIENTEDGE;
            }
            // Clearing CS_HREDRAW and CS_VREDRAW stops a resize from repainting the whole window.
            Params.WindowClass.style &= ~(WindowsUnit.CS_HREDRAW + WindowsUnit.CS_VREDRAW);
        }

        /// <summary>
        /// FStateChanging is cleared before the base call so deletions in the new window go through
        /// the collection again.
        /// </summary>
        protected internal override void CreateWnd() {
            FStateChanging = false;
            base.CreateWnd();
            CommCtrlUnit.TreeView_SetBkColor(Handle, (UInt32)GraphicsUnit.ColorToRGB(Color));
            CommCtrlUnit.TreeView_SetTextColor(Handle, (UInt32)GraphicsUnit.ColorToRGB(Font.Color));
            // Restores what DestroyWnd saved, reading node data before expanded state because that
            // is the order they were written, under BeginUpdate.
            if (FMemStream != null) {
            	Items.BeginUpdate();
            	try {
            		Items.ReadNodeData(FMemStream);
            		Items.ReadExpandedState(FMemStream);
            	    object stream = FMemStream;
            		Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref stream);
            		FMemStream = stream as TMemoryStream;
            		// Top item and selection are restored by absolute index, which holds because
            		// the node structure was just read back.
            		SetTopItem(Items.GetNodeFromIndex(FSaveTopIndex));
            		FSaveTopIndex = 0;
            		// A saved multi-selection is rebuilt with Add so the original order and
            		// primary return; for example saved indexes [3, 7] make the node at 3 primary
            		// again.
            		if (FSaveIndexes != null) {
            			Int32 last = (FSaveIndexes.Count - 1);
            			for (Int32 i = 0; i <= last; i++)
            				FSelections.Add(Items.GetNodeFromIndex((Int32)(FSaveIndexes[i])));
            		    object savedIndexes = FSaveIndexes;
            			Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref savedIndexes);
            			FSaveIndexes = savedIndexes as TList;
            			ValidateSelection();
            			// The control's selection is then set to the primary entry.
            			SetSelected(this[0]);
            		}
            		else
            			SetSelected(Items.GetNodeFromIndex(FSaveIndex));
            		FSaveIndex = 0;
            	}
            	finally {
            		Items.EndUpdate();
            	}
            }
            // -1 means no indent was saved, which holds until the first DestroyWnd.
            if (FSaveIndent != -1)
            	Indent = FSaveIndent;
            // Image lists are reattached to the new window when they already have handles.
            if ((Images != null) && (Images.HandleAllocated()))
            	SetImageList(Images.Handle, CommCtrlUnit.TVSIL_NORMAL);
            if ((StateImages != null) && (StateImages.HandleAllocated()))
            	SetImageList(StateImages.Handle, CommCtrlUnit.TVSIL_STATE);
        }

        /// <summary>
        /// OnCustomDraw fires only for prepaint and OnAdvancedCustomDraw for every stage; they
        /// share Result, so either can set false to skip default drawing.
        /// </summary>
        protected internal virtual bool CustomDraw([In] TRect ARect, TCustomDrawStage Stage) {
            bool Result = true;
            if ((Stage == TCustomDrawStage.cdPrePaint) && (FOnCustomDraw != null))
            	FOnCustomDraw(this, ARect, ref Result);
            if (FOnAdvancedCustomDraw != null)
            	FOnAdvancedCustomDraw(this, ARect, Stage, ref Result);
            return Result;
        }

        /// <summary>
        /// PaintImages is reset to true on every call, so only an advanced handler can turn images
        /// off for that stage.
        /// </summary>
        protected internal virtual bool CustomDrawItem(TTreeNode Node, TCustomDrawState State, TCustomDrawStage Stage, ref bool PaintImages) {
            bool Result = true;
            PaintImages = true;
            if ((Stage == TCustomDrawStage.cdPrePaint) && (FOnCustomDrawItem != null))
            	FOnCustomDrawItem(this, Node, State, ref Result);
            if (FOnAdvancedCustomDrawItem != null)
            	FOnAdvancedCustomDrawItem(this, Node, State, Stage, ref PaintImages, ref Result);
            return Result;
        }

        protected internal virtual void Delete(TTreeNode Node) {
            if (FOnDeletion != null)
            	FOnDeletion(this, Node);
        }

        protected internal virtual void Added(TTreeNode Node) {
            if (FOnAddition != null)
            	FOnAddition(this, Node);
        }

        /// <summary>
        /// Saves the tree before the window goes away when CreateWndRestores is set and nodes
        /// exist; FStateChanging makes TVN_DELETEITEM during this teardown delete node objects
        /// directly.
        /// </summary>
        protected internal override void DestroyWnd() {
            Int32 i;
            FStateChanging = true;
            FRClickNode = null;
            if (FCreateWndRestores && (Items.Count > 0)) {
            	FMemStream = new TMemoryStream();
            	Items.WriteNodeData(FMemStream);
            	Items.WriteExpandedState(FMemStream);
            	// The stream is rewound so CreateWnd reads from the start.
            	FMemStream.Position = 0;
            	FSaveTopIndex = 0;
            	FSaveIndex = 0;
            	TTreeNode node = GetTopItem();
            	if (node != null)
            		FSaveTopIndex = node.AbsoluteIndex;
            	Items.BeginUpdate();
            	try {
            		// More than one selected node in multi-select mode is saved as absolute
            		// indexes in list order and FSelections is emptied; otherwise only the
            		// control's selection index is kept.
            		if ((MultiSelect) && (FSelections.Count > 1)) {
            			FSaveIndexes = new TList();
            			Int32 last = (FSelections.Count - 1);
            			for (i = 0; i <= last; i++)
            				FSaveIndexes.Add(((FSelections[i]) as TTreeNode).AbsoluteIndex);
            			FSelections.Clear();
            		}
            		else {
            			node = Selected;
            			if (node != null)
            				FSaveIndex = node.AbsoluteIndex;
            		}
            		// Nodes are cleared after their indexes are read, since absolute indexes need
            		// the live structure.
            		Items.Clear();
            	}
            	finally {
            		Items.EndUpdate();
            	}
            }
            // Indent is saved on every destroy, whatever CreateWndRestores says.
            FSaveIndent = Indent;
            base.DestroyWnd();
        }

        /// <summary>
        /// Forgets the remembered drop target once a drag ends.
        /// </summary>
        protected internal override void DoEndDrag(Object Target, Int32 X, Int32 Y) {
            base.DoEndDrag(Target, X, Y);
            FLastDropTarget = null;
        }

        /// <summary>
        /// The drag node from TVN_BEGINDRAG is used and cleared, falling back to the node under the
        /// cursor.
        /// </summary>
        protected internal override void DoStartDrag(ref TDragObject DragObject) {
            base.DoStartDrag(ref DragObject);
            TTreeNode node = FDragNode;
            FLastDropTarget = null;
            FDragNode = null;
            if (node == null) {
            	WindowsUnit.GetCursorPos(out TPoint p);
            	TPoint pt = ScreenToClient(p);
            	node = GetNodeAt(pt.X, pt.Y);
            }
            if (node != null) {
            	// The control builds the drag image; when it returns a nonzero handle, that image
            	// goes into FDragImage with a 2,2 hot spot, and GetDragImages offers FDragImage
            	// only while it holds images.
            	Int32 i = CommCtrlUnit.TreeView_CreateDragImage(Handle, node.ItemId);
            	if (i != 0) {
            		TDragImageList o = FDragImage;
            		o.Handle = i;
            		o.SetDragImage(0, 2, 2);
            	}
            }
        }

        /// <summary>
        /// Ends a label edit: a zero text pointer means the edit was cancelled and OnCancelEdit
        /// fires; otherwise OnEdited may alter the text before it is stored in the node when one is
        /// found.
        /// </summary>
        protected internal virtual void Edit([In] tagTVITEM Item) {
            TTreeNode node = GetNodeFromItem(Item);
            if (Item.pszText != IntPtr.Zero) {
            	string s=Marshal.PtrToStringAuto(Item.pszText);
            	if (FOnEdited != null) {
            		FOnEdited(this, node, ref s);
            	}
            	if (node != null) {
            		node.Text = s;
            	}
            }
            else
            	if (FOnCancelEdit != null)
            		FOnCancelEdit(this, node);
        }

        protected internal virtual void Expand(TTreeNode Node) {
            if (FOnExpanded != null)
            	FOnExpanded(this, Node);
        }

        protected internal virtual void GetImageIndex(TTreeNode Node) {
            if (FOnGetImageIndex != null)
            	FOnGetImageIndex(this, Node);
        }

        protected internal virtual void GetSelectedIndex(TTreeNode Node) {
            if (FOnGetSelectedIndex != null)
            	FOnGetSelectedIndex(this, Node);
        }

        /// <summary>
        /// Decides which custom-draw stages have handlers. Prepaint of the control also counts the
        /// item handlers, because item notifications are requested from the control prepaint; other
        /// stages count only the advanced handlers. For example with only OnCustomDrawItem
        /// assigned, control prepaint is true and item post-paint is false.
        /// </summary>
        protected internal virtual bool IsCustomDrawn(TCustomDrawTarget Target, TCustomDrawStage Stage) {
            if (Stage==TCustomDrawStage.cdPrePaint) {
            	if (Target == TCustomDrawTarget.dtItem)
            		return (FOnCustomDrawItem != null) || (FOnAdvancedCustomDrawItem != null);
            	else
            		if (Target==TCustomDrawTarget.dtControl)
            			return (FOnCustomDraw != null) || (FOnAdvancedCustomDraw != null) || (FOnCustomDrawItem != null) || (FOnAdvancedCustomDrawItem != null);
            		else
            			return false;
            }
            else
            	if (Target == TCustomDrawTarget.dtItem)
            		return FOnAdvancedCustomDrawItem != null;
            	else
            		if (Target==TCustomDrawTarget.dtControl)
            			return (FOnAdvancedCustomDraw != null) || (FOnAdvancedCustomDrawItem != null);
            		else
            			return false;
        }

        /// <summary>
        /// At design time the whole tree is expanded once the component finishes loading.
        /// </summary>
        protected internal override void Loaded() {
            base.Loaded();
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
            	FullExpand();
        }

        /// <summary>
        /// Drops references to image lists that are being freed; the setters unregister the change
        /// links and detach the native lists.
        /// </summary>
        protected internal override void Notification(Component AComponent, TOperation Operation) {
            base.Notification(AComponent, Operation);
            if (Operation == TOperation.opRemove) {
            	if (Equals(AComponent, Images))
            		Images = null;
            	if (Equals(AComponent, StateImages))
            		StateImages = null;
            }
        }

        /// <summary>
        /// Manual drag mode sets TVS_DISABLEDRAGDROP, so the native control does not start drags
        /// itself.
        /// </summary>
        protected internal override void SetDragMode(TDragMode Value) {
            if (Value != DragMode)
            	Unit.SetComCtlStyle(this, CommCtrlUnit.TVS_DISABLEDRAGDROP, Value == TDragMode.dmManual);
            base.SetDragMode(Value);
        }

        /// <summary>
        /// At run time, left presses with automatic dragging and no drag in progress are dispatched
        /// directly instead of through base.WndProc, after marking csLButtonDown; a press that
        /// IsControlMouseMsg handles returns early.
        /// </summary>
        protected internal override void WndProc(ref TMessage Message) {
            TWMMouse mouse;
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) {
            	if ((Message.Msg == MessagesUnit.WM_LBUTTONDOWN) || (Message.Msg == MessagesUnit.WM_LBUTTONDBLCLK)) {
            		if ((!Dragging()) && (DragMode == TDragMode.dmAutomatic) && (DragKind == TDragKind.dkDrag)) {
            			mouse = new TWMMouse(Message);
            			if (IsControlMouseMsg(ref mouse))
            				return;
            			ControlState |= TControlState.csLButtonDown;
            			Message = MessagesUnit.UnwrapMessage(mouse);
            			object msg = Message;
            			Dispatch(ref msg);
            			Message = msg as TMessage;
            			return;
            		}
            	}
            }
            // Converts the context-menu message posted by the NM_RCLICK handler into a performed
            // WM_CONTEXTMENU and returns its result.
            if (Message.Msg == ControlsUnit.CN_BASE + MessagesUnit.WM_CONTEXTMENU)
            	Message.Result = Perform(MessagesUnit.WM_CONTEXTMENU, Message.WParam, Message.LParam);
            else
            	base.WndProc(ref Message);
        }

        /// <summary>
        /// Walks FSelections from the end and deselects entries that are deleting, non-primary when
        /// MultiSelect is off, invisible under msVisibleOnly, or under a different parent than the
        /// primary under msSiblingOnly; kept entries get their selected bit set. For example
        /// MultiSelect false and [A, B, C] leaves [A].
        /// </summary>
        protected internal void ValidateSelection() {
            Int32 i;
            TTreeNode sn, n;
            if (FSelections.Count > 0) {
            	sn = this[0];
            	i = FSelections.Count - 1;
            	if (i >= 0)
            		do {
            			n = this[i];
            			if ((n.Deleting) || ((i != 0) && (!MultiSelect)) || (((FMultiSelectStyle & TMultiSelectStyle.msVisibleOnly) != 0) && (!n.IsVisible)) ||
            				(((FMultiSelectStyle & TMultiSelectStyle.msSiblingOnly) != 0) && (!Equals(n.Parent, sn.Parent))))
            				NodeDeselect(i);
            			else
            				if (!n.Selected)
            					n.SetSelectedBit(true);
            			i--;
            		}
            		while (i != -1);
            }
        }

        /// <summary>
        /// Invalidates the full row of each selected node so that a focus change repaints them.
        /// </summary>
        protected internal void InvalidateSelectionsRects() {
            Int32 i;
            TRect r;
            Int32 last = (FSelections.Count - 1);
            for (i = 0; i <= last; i++) {
            	r = this[i].DisplayRect(false);
            	WindowsUnit.InvalidateRect(Handle, ref r, false);
            }
        }

        /// <summary>
        /// For left presses: if Change just ran, the flag is consumed and nothing else happens; on
        /// an item the selection is finished with the mouse's shift state; elsewhere the selection
        /// is only validated. The base handler always runs afterwards.
        /// </summary>
        protected internal override void MouseDown(TMouseButton Button, TShiftState Shift, Int32 X, Int32 Y) {
            if (Button == TMouseButton.mbLeft) {
            	if (FSelectChanged) {
            		FSelectChanged = false;
            	}
            	else
            		if ((GetHitTestInfoAt(X, Y) & THitTests.htOnItem) != 0)
            			FinishSelection(Selected, Shift);
            		else
            			ValidateSelection();
            }
            base.MouseDown(Button, Shift, X, Y);
        }

        /// <summary>
        /// Selected rows are invalidated on entering and after leaving, so their painting follows
        /// the focus state.
        /// </summary>
        protected internal override void DoEnter() {
            InvalidateSelectionsRects();
            base.DoEnter();
        }

        protected internal override void DoExit() {
            base.DoExit();
            InvalidateSelectionsRects();
        }

        protected internal bool AutoExpand {
            get {
            	return FAutoExpand;
            }
            set {
            	SetAutoExpand(value);
            }
        }

        protected internal TBorderStyle BorderStyle {
            get {
            	return FBorderStyle;
            }
            set {
            	SetBorderStyle(value);
            }
        }

        protected internal Int32 ChangeDelay {
            get {
            	return GetChangeDelay();
            }
            set {
            	SetChangeDelay(value);
            }
        }

        /// <summary>
        /// When false, DestroyWnd saves nothing and CreateWnd starts with an empty tree.
        /// </summary>
        protected internal bool CreateWndRestores {
            get {
            	return FCreateWndRestores;
            }
            set {
            	FCreateWndRestores = value;
            }
        }

        protected internal bool HideSelection {
            get {
            	return FHideSelection;
            }
            set {
            	SetHideSelection(value);
            }
        }

        protected internal bool HotTrack {
            get {
            	return FHotTrack;
            }
            set {
            	SetHotTrack(value);
            }
        }

        protected internal TCustomImageList Images {
            get {
            	return FImages;
            }
            set {
            	SetImages(value);
            }
        }

        /// <summary>
        /// Reading and writing Indent go to the window handle through GetIndent and SetIndent.
        /// </summary>
        protected internal Int32 Indent {
            get {
            	return GetIndent();
            }
            set {
            	SetIndent(value);
            }
        }

        protected internal TTreeNodes Items {
            get {
            	return FTreeNodes;
            }
            set {
            	SetTreeNodes(value);
            }
        }

        protected internal bool MultiSelect {
            get {
            	return FMultiSelect;
            }
            set {
            	SetMultiSelect(value);
            }
        }

        protected internal TMultiSelectStyle MultiSelectStyle {
            get {
            	return FMultiSelectStyle;
            }
            set {
            	SetMultiSelectStyle(value);
            }
        }

        protected internal bool ReadOnly {
            get {
            	return FReadOnly;
            }
            set {
            	SetReadOnly(value);
            }
        }

        /// <summary>
        /// Plain field; GetSelected and the NM_RCLICK handler read it.
        /// </summary>
        protected internal bool RightClickSelect {
            get {
            	return FRightClickSelect;
            }
            set {
            	FRightClickSelect = value;
            }
        }

        protected internal bool RowSelect {
            get {
            	return FRowSelect;
            }
            set {
            	SetRowSelect(value);
            }
        }

        protected internal bool ShowButtons {
            get {
            	return FShowButtons;
            }
            set {
            	SetButtonStyle(value);
            }
        }

        protected internal bool ShowLines {
            get {
            	return FShowLines;
            }
            set {
            	SetLineStyle(value);
            }
        }

        protected internal bool ShowRoot {
            get {
            	return FShowRoot;
            }
            set {
            	SetRootStyle(value);
            }
        }

        protected internal TSortType SortType {
            get {
            	return FSortType;
            }
            set {
            	SetSortType(value);
            }
        }

        protected internal TCustomImageList StateImages {
            get {
            	return FStateImages;
            }
            set {
            	SetStateImages(value);
            }
        }

        protected internal bool ToolTips {
            get {
            	return FToolTips;
            }
            set {
            	SetToolTips(value);
            }
        }

        /// <summary>
        /// Accessors lock the instance; each event has one handler slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TTVExpandedEvent get_OnAddition() {
            return FOnAddition;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnAddition(TTVExpandedEvent Value) {
            FOnAddition = Value;
        }

        /// <summary>
        /// Adding a handler replaces the current one, and removing clears the slot only when the
        /// same delegate is given; for example adding h1 then h2 leaves only h2, and removing h1
        /// afterwards changes nothing.
        /// </summary>
        [Browsable(false)]
        protected internal event TTVExpandedEvent OnAddition {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnAddition(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if (get_OnAddition() == value)
                	set_OnAddition(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TTVAdvancedCustomDrawEvent get_OnAdvancedCustomDraw() {
            return FOnAdvancedCustomDraw;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnAdvancedCustomDraw(TTVAdvancedCustomDrawEvent Value) {
            FOnAdvancedCustomDraw = Value;
        }

        [Browsable(false)]
        protected internal event TTVAdvancedCustomDrawEvent OnAdvancedCustomDraw {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnAdvancedCustomDraw(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if (get_OnAdvancedCustomDraw() == value)
                	set_OnAdvancedCustomDraw(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TTVAdvancedCustomDrawItemEvent get_OnAdvancedCustomDrawItem() {
            return FOnAdvancedCustomDrawItem;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnAdvancedCustomDrawItem(TTVAdvancedCustomDrawItemEvent Value) {
            FOnAdvancedCustomDrawItem = Value;
        }

        [Browsable(false)]
        protected internal event TTVAdvancedCustomDrawItemEvent OnAdvancedCustomDrawItem {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnAdvancedCustomDrawItem(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if (get_OnAdvancedCustomDrawItem() == value)
                	set_OnAdvancedCustomDrawItem(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TTVChangedEvent get_OnCancelEdit() {
            return FOnCancelEdit;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnCancelEdit(TTVChangedEvent Value) {
            FOnCancelEdit = Value;
        }

        [Browsable(false)]
        protected internal event TTVChangedEvent OnCancelEdit {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnCancelEdit(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if (get_OnCancelEdit() == value)
                	set_OnCancelEdit(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TTVChangedEvent get_OnChange() {
            return FOnChange;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnChange(TTVChangedEvent Value) {
            FOnChange = Value;
        }

        [Browsable(false)]
        protected internal event TTVChangedEvent OnChange {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnChange(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if (get_OnChange() == value)
                	set_OnChange(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TTVChangingEvent get_OnChanging() {
            return FOnChanging;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnChanging(TTVChangingEvent Value) {
            FOnChanging = Value;
        }

        [Browsable(false)]
        protected internal event TTVChangingEvent OnChanging {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnChanging(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if (get_OnChanging() == value)
                	set_OnChanging(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TTVExpandedEvent get_OnCollapsed() {
            return FOnCollapsed;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnCollapsed(TTVExpandedEvent Value) {
            FOnCollapsed = Value;
        }

        [Browsable(false)]
        protected internal event TTVExpandedEvent OnCollapsed {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnCollapsed(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if (get_OnCollapsed() == value)
                	set_OnCollapsed(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TTVCollapsingEvent get_OnCollapsing() {
            return FOnCollapsing;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnCollapsing(TTVCollapsingEvent Value) {
            FOnCollapsing = Value;
        }

        [Browsable(false)]
        protected internal event TTVCollapsingEvent OnCollapsing {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnCollapsing(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if (get_OnCollapsing() == value)
                	set_OnCollapsing(null);
            }
        }

        /// <summary>
        /// The compare handler is used by DefaultTreeViewSort, and its presence is tested by
        /// SetSortType.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TTVCompareEvent get_OnCompare() {
            return FOnCompare;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnCompare(TTVCompareEvent Value) {
            FOnCompare = Value;
        }

        [Browsable(false)]
        protected internal event TTVCompareEvent OnCompare {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnCompare(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if (get_OnCompare() == value)
                	set_OnCompare(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TTVCustomDrawEvent get_OnCustomDraw() {
            return FOnCustomDraw;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnCustomDraw(TTVCustomDrawEvent Value) {
            FOnCustomDraw = Value;
        }

        [Browsable(false)]
        protected internal event TTVCustomDrawEvent OnCustomDraw {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnCustomDraw(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if (get_OnCustomDraw() == value)
                	set_OnCustomDraw(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TTVCustomDrawItemEvent get_OnCustomDrawItem() {
            return FOnCustomDrawItem;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnCustomDrawItem(TTVCustomDrawItemEvent Value) {
            FOnCustomDrawItem = Value;
        }

        [Browsable(false)]
        protected internal event TTVCustomDrawItemEvent OnCustomDrawItem {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnCustomDrawItem(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if (get_OnCustomDrawItem() == value)
                	set_OnCustomDrawItem(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TTVExpandedEvent get_OnDeletion() {
            return FOnDeletion;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnDeletion(TTVExpandedEvent Value) {
            FOnDeletion = Value;
        }

        [Browsable(false)]
        protected internal event TTVExpandedEvent OnDeletion {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnDeletion(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if (get_OnDeletion() == value)
                	set_OnDeletion(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TTVEditingEvent get_OnEditing() {
            return FOnEditing;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnEditing(TTVEditingEvent Value) {
            FOnEditing = Value;
        }

        [Browsable(false)]
        protected internal event TTVEditingEvent OnEditing {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnEditing(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if (get_OnEditing() == value)
                	set_OnEditing(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TTVEditedEvent get_OnEdited() {
            return FOnEdited;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnEdited(TTVEditedEvent Value) {
            FOnEdited = Value;
        }

        [Browsable(false)]
        protected internal event TTVEditedEvent OnEdited {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnEdited(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if (get_OnEdited() == value)
                	set_OnEdited(null);
            }
        }

        /// <summary>
        /// The expanding handler may set its bool to false, which CanExpand returns and CNNotify
        /// turns into a refused expansion.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TTVExpandingEvent get_OnExpanding() {
            return FOnExpanding;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnExpanding(TTVExpandingEvent Value) {
            FOnExpanding = Value;
        }

        [Browsable(false)]
        protected internal event TTVExpandingEvent OnExpanding {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnExpanding(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if (get_OnExpanding() == value)
                	set_OnExpanding(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TTVExpandedEvent get_OnExpanded() {
            return FOnExpanded;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnExpanded(TTVExpandedEvent Value) {
            FOnExpanded = Value;
        }

        [Browsable(false)]
        protected internal event TTVExpandedEvent OnExpanded {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnExpanded(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if (get_OnExpanded() == value)
                	set_OnExpanded(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TTVExpandedEvent get_OnGetImageIndex() {
            return FOnGetImageIndex;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnGetImageIndex(TTVExpandedEvent Value) {
            FOnGetImageIndex = Value;
        }

        [Browsable(false)]
        protected internal event TTVExpandedEvent OnGetImageIndex {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnGetImageIndex(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if (get_OnGetImageIndex() == value)
                	set_OnGetImageIndex(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TTVExpandedEvent get_OnGetSelectedIndex() {
            return FOnGetSelectedIndex;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnGetSelectedIndex(TTVExpandedEvent Value) {
            FOnGetSelectedIndex = Value;
        }

        [Browsable(false)]
        protected internal event TTVExpandedEvent OnGetSelectedIndex {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnGetSelectedIndex(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if (get_OnGetSelectedIndex() == value)
                	set_OnGetSelectedIndex(null);
            }
        }

        /// <summary>
        /// The node-class handler may replace the class reference that CreateNode instantiates.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TTVCreateNodeClassEvent get_OnCreateNodeClass() {
            return FOnCreateNodeClass;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnCreateNodeClass(TTVCreateNodeClassEvent Value) {
            FOnCreateNodeClass = Value;
        }

        [Browsable(false)]
        protected internal event TTVCreateNodeClassEvent OnCreateNodeClass {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnCreateNodeClass(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if (get_OnCreateNodeClass() == value)
                	set_OnCreateNodeClass(null);
            }
        }

        public TCustomTreeView(Component AOwner) : base(AOwner) {
            // Mouse capture is turned off, and csReflector lets the control receive reflected
            // notification messages such as CN_NOTIFY.
            ControlStyle = (ControlStyle & ~TControlStyle.csCaptureMouse) | TControlStyle.csDisplayDragImage | TControlStyle.csReflector;
            Width = 121;
            Height = 97;
            TabStop = true;
            ParentColor = false;
            FCanvas = new TControlCanvas();
            (FCanvas as TControlCanvas).Control = this;
            FTreeNodes = CreateNodes();
            FBorderStyle = TBorderStyle.bsSingle;
            FShowButtons = true;
            FShowRoot = true;
            FShowLines = true;
            FHideSelection = true;
            // FDragImage starts with no images, so GetDragImages returns null until DoStartDrag
            // fills it.
            FDragImage = new TDragImageList(32, 32, default(Elrevia.Vcl.ImgList.TCreateSizeMarker));
            // -1 marks "no saved indent" for CreateWnd.
            FSaveIndent = -1;
            FSelections = new TList();
            FMultiSelect = false;
            FMultiSelectStyle = TMultiSelectStyle.msControlSelect;
            // Interval 0 makes selection changes call Change directly; OnChangeTimer runs only
            // after ChangeDelay is set positive.
            FChangeTimer = new TTVChangeTimer(this);
            FChangeTimer.Enabled = false;
            FChangeTimer.Interval = 0;
            FChangeTimer.set_OnTimer(OnChangeTimer);
            FCreateWndRestores = true;
            FToolTips = true;
            FEditInstance = new TTVEditInstance();
            // EditWndProc is turned into a native-callable window procedure here; CNNotify
            // installs it on each label editor.
            FEditInstance.Handle = WinUtilsUnit.MakeObjectInstance(new TWndMethod(EditWndProc));
            FImageChangeLink = new TChangeLink();
            // Both change links report to ImageListChange, which tells normal and state images
            // apart by sender.
            FImageChangeLink.set_OnChange(ImageListChange);
            FStateChangeLink = new TChangeLink();
            FStateChangeLink.set_OnChange(ImageListChange);
        }

        /// <summary>
        /// Runs once, guarded by Disposed_; frees owned objects before the base class.
        /// </summary>
        public override void Dispose() {
            if (!Disposed_) {
            	FTreeNodes?.Free();
            	FTreeNodes = null;
            	FSaveIndexes?.Free();
            	FSelections?.Free();
            	FChangeTimer?.Free();
            	FSaveItems?.Free();
            	FDragImage?.Free();
            	FMemStream?.Free();
            	// The native procedure made from EditWndProc is released before the instance
            	// object is freed.
            	if (FEditInstance != null) {
            		if (FEditInstance.Handle != null) {
            			WinUtilsUnit.FreeObjectInstance(FEditInstance.Handle);
            			FEditInstance.Handle = null;
            		}
            		System.GC.SuppressFinalize(FEditInstance);
            	    object editInstance = FEditInstance;
            		Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref editInstance);
            		FEditInstance = editInstance as TTVEditInstance;
            	}
            	FImageChangeLink?.Free();
            	FStateChangeLink?.Free();
            	FCanvas?.Free();
            	FCanvas = null;
            	base.Dispose();
            	Disposed_ = true;
            }
        }

        /// <summary>
        /// Sorts with DefaultTreeViewSort, which uses OnCompare or text order.
        /// </summary>
        public bool AlphaSort([Optional] [DefaultParameterValue(true)]  Boolean ARecurse) {
            bool Result = CustomSort(null, null, ARecurse);
            return Result;
        }

        /// <summary>
        /// Sorts top-level nodes through the native callback and, with ARecurse, each top-level
        /// node that has children; returns false without sorting when no window handle exists. The
        /// result reflects only the top-level sort.
        /// </summary>
        public bool CustomSort(TTVCompareProc SortProc, [Elrevia.Vcl.Variants.Variant] Object Data, [Optional] [DefaultParameterValue(true)]  Boolean ARecurse) {
            TTreeNode node;
            bool Result = false;
            if (HandleAllocated()) {
            	tagTVSORTCB Sort;
            	TTVCompareWrapper wrapper;
            	// A null SortProc falls back to DefaultTreeViewSort.
            	if (SortProc == null)
            		wrapper.SortProc = new TTVCompareProc(DefaultTreeViewSort);
            	else
            		wrapper.SortProc = SortProc;
            	Sort.lpfnCompare = new PFNTVCOMPARE(CustomTreeViewSort);
            	wrapper.Data = Data;
            	Sort.hParent = (IntPtr)(-65536);
            	// The wrapper is boxed behind a GCHandle whose value travels as lParam to
            	// CustomTreeViewSort; the finally block frees the handle even when sorting throws.
            	Sort.lParam = (Int32)(IntPtr)GCHandle.Alloc(wrapper);
            	try {
            		Result = (Int32)(CommCtrlUnit.TreeView_SortChildrenCB(Handle, Sort, 0)) != 0;
            	}
            	finally {
            	    GCHandle sortHandle = GCHandle.FromIntPtr((IntPtr)Sort.lParam);
            		sortHandle.Free();
            	}
            	// Children are sorted by each top-level node's own CustomSort with the same
            	// comparer and data.
            	if (ARecurse) {
            		node = FTreeNodes.GetFirstNode();
            		if (node != null)
            			do {
            				if (node.HasChildren)
            					node.CustomSort(SortProc, Data, true);
            				node = node.getNextSibling();
            			}
            			while (node != null);
            	}
            	// The cache in Items is cleared after the order changes.
            	Items.ClearCache();
            }
            return Result;
        }

        /// <summary>
        /// Collapses each top-level node and everything below it.
        /// </summary>
        public void FullCollapse() {
            TTreeNode n = Items.GetFirstNode();
            if (n != null)
            	do {
            		n.Collapse(true);
            		n = n.getNextSibling();
            	}
            	while (n != null);
        }

        /// <summary>
        /// Expands each top-level node and everything below it.
        /// </summary>
        public void FullExpand() {
            TTreeNode n = Items.GetFirstNode();
            if (n != null)
            	do {
            		n.Expand(true);
            		n = n.getNextSibling();
            	}
            	while (n != null);
        }

        /// <summary>
        /// Converts the native hit-test flags to THitTests; TVHT_ONITEM combines the icon, label
        /// and state-icon bits, so a full match gives htOnItem alone and a partial match gives
        /// htOnItem plus the matching part flags, for example label only gives htOnItem and
        /// htOnLabel.
        /// </summary>
        public THitTests GetHitTestInfoAt(Int32 X, Int32 Y) {
            THitTests Result = default(THitTests);
            tagTVHITTESTINFO info = new tagTVHITTESTINFO();
            info.pt.X = X;
            info.pt.Y = Y;
            CommCtrlUnit.TreeView_HitTest(Handle, ref info);
            if ((info.flags & CommCtrlUnit.TVHT_ABOVE) != 0) Result |=THitTests.htAbove;
            if ((info.flags & CommCtrlUnit.TVHT_BELOW) != 0) Result |=THitTests.htBelow;
            if ((info.flags & CommCtrlUnit.TVHT_NOWHERE) != 0) Result |=THitTests.htNowhere;
            if ((info.flags & (CommCtrlUnit.TVHT_ONITEM)) == (CommCtrlUnit.TVHT_ONITEM)) {Result |= THitTests.htOnItem;}
            else {
            	if ((info.flags & (CommCtrlUnit.TVHT_ONITEM)) != 0) Result |=THitTests.htOnItem;
            	if ((info.flags & CommCtrlUnit.TVHT_ONITEMICON) != 0) Result |=THitTests.htOnIcon;
            	if ((info.flags & CommCtrlUnit.TVHT_ONITEMLABEL) != 0) Result |=THitTests.htOnLabel;
            	if ((info.flags & CommCtrlUnit.TVHT_ONITEMSTATEICON) != 0) Result |=THitTests.htOnStateIcon;
            }
            if ((info.flags & CommCtrlUnit.TVHT_ONITEMBUTTON) != 0) Result |=THitTests.htOnButton;
            if ((info.flags & CommCtrlUnit.TVHT_ONITEMINDENT) != 0) Result |=THitTests.htOnIndent;
            if ((info.flags & CommCtrlUnit.TVHT_ONITEMRIGHT) != 0) Result |=THitTests.htOnRight;
            if ((info.flags & CommCtrlUnit.TVHT_TOLEFT) != 0) Result |=THitTests.htToLeft;
            if ((info.flags & CommCtrlUnit.TVHT_TORIGHT) != 0) Result |=THitTests.htToRight;
            return Result;
        }

        /// <summary>
        /// Returns the node at a client point, or null when the hit test finds no item.
        /// </summary>
        public TTreeNode GetNodeAt(Int32 X, Int32 Y) {
            tagTVHITTESTINFO info = new tagTVHITTESTINFO();
            info.pt.X = X;
            info.pt.Y = Y;
            if (CommCtrlUnit.TreeView_HitTest(Handle, ref info) != IntPtr.Zero)
            	return Items.GetNode(info.hItem);
            else
            	return null;
        }

        public override TDragImageList GetDragImages() {
            if (FDragImage.Count > 0)
            	return FDragImage;
            else
            	return null;
        }

        /// <summary>
        /// True only when an edit control exists and is visible.
        /// </summary>
        public bool IsEditing() {
            UInt32 h;
            bool Result;
            h = CommCtrlUnit.TreeView_GetEditControl(Handle);
            Result = (h != 0) && ((Int32)WindowsUnit.IsWindowVisible(h) != 0);
            return Result;
        }

        /// <summary>
        /// Reading and writing go through TTreeStrings over Items; LoadFromFile opens read-only and
        /// SaveToFile creates the file, and each stream is freed in a finally block.
        /// </summary>
        public void LoadFromFile([In] string FileName) {
            TStream s;
            s = new TFileStream(FileName, Elrevia.Vcl.SysUtils.Unit.fmOpenRead);
            try {
            	LoadFromStream(s);
            }
            finally {
            	s.Free();
            }
        }

        public void LoadFromStream(TStream Stream) {
            TTreeStrings s;
            s = new TTreeStrings(Items);
            try {
            	s.LoadTreeFromStream(Stream);
            }
            finally {
            	s.Free();
            }
        }

        public void SaveToFile([In] string FileName) {
            TStream s;
            s = new TFileStream(FileName, Elrevia.Vcl.Classes.Unit.fmCreate);
            try {
            	SaveToStream(s);
            }
            finally {
            	s.Free();
            }
        }

        public void SaveToStream(TStream Stream) {
            TTreeStrings s;
            s = new TTreeStrings(Items);
            try {
            	s.SaveTreeToStream(Stream);
            }
            finally {
            	s.Free();
            }
        }

        [Browsable(false)]
        public TCanvas Canvas {
            get {
                return FCanvas;
            }
        }

        /// <summary>
        /// Reads fall back to the remembered target; writing null removes the highlight, and
        /// writing a node sets its DropTarget flag.
        /// </summary>
        [Browsable(false)]
        public TTreeNode DropTarget {
            get {
                return GetDropTarget();
            }
            set {
                SetDropTarget(value);
            }
        }

        /// <summary>
        /// Reading returns the right-clicked node during a right-click menu; writing null clears
        /// the control's selection.
        /// </summary>
        [Browsable(false)]
        public TTreeNode Selected {
            get {
                return GetSelected();
            }
            set {
                SetSelected(value);
            }
        }

        [Browsable(false)]
        public TTreeNode TopItem {
            get {
                return GetTopItem();
            }
            set {
                SetTopItem(value);
            }
        }

        /// <summary>
        /// ssLeft is always added because FinishSelection ignores states without it.
        /// </summary>
        public virtual void Select(TTreeNode Node, [Optional] [DefaultParameterValue((TShiftState)0)]  TShiftState ShiftState) {
            FinishSelection(Node, ShiftState | TShiftState.ssLeft);
        }

        /// <summary>
        /// Deleting nodes are skipped, and a null array becomes an empty list, which clears the
        /// selection.
        /// </summary>
        public virtual void Select([In] params TTreeNode[] Nodes) {
            Int32 i;
            TList l;
            l = new TList();
            try {
            	Int32 last = ((Nodes != null ? Nodes.Length : 0) - 1);
            	for (i = 0; i <= last; i++)
            		if (!Nodes[i].Deleting)
            			l.Add(Nodes[i]);
            	Select(l);
            }
            finally {
            	l.Free();
            }
        }

        /// <summary>
        /// Makes the selection equal to Nodes with Nodes[0] as primary; deleting entries are
        /// removed from the caller's list itself. For example FSelections [A, B] and Nodes [C, A]:
        /// B is deselected, C selected, and FSelections becomes [C, A].
        /// </summary>
        public virtual void Select(TList Nodes) {
            Int32 i;
            TList nodesToSelect, unnecessarySelects;
            // An empty list clears the whole selection, then validation runs.
            if (Nodes.Count == 0) {
            	ClearSelection();
            }
            else {
            	nodesToSelect = new TList();
            	unnecessarySelects = new TList();
            	try {
            		i = (Nodes.Count - 1);
            		if (i >= 0)
            			do {
            				if ((Nodes[i] as TTreeNode).Deleting)
            					Nodes.Delete(i);
            				i--;
            			}
            			while (i != -1);
            		// The first remaining node becomes the control's selection; if every entry was
            		// deleting, the control's selection is left alone and FSelections ends up
            		// empty.
            		if ((Nodes.Count > 0) && (!Equals(Selected, Nodes[0] as TTreeNode)))
            			Selected = Nodes[0] as TTreeNode;
            		// Entries of FSelections missing from Nodes are deselected, then nodes not yet
            		// selected are selected.
            		unnecessarySelects.Assign(FSelections, TListAssignOp.laSrcUnique, Nodes);
            		if (unnecessarySelects.Count > 0) {
            			i = FSelections.Count - 1;
            			if (i >= 0)
            				do {
            					if (unnecessarySelects.IndexOf(FSelections[i]) != -1)
            						NodeDeselect(i);
            					i--;
            				}
            				while (i != -1);
            		}
            		nodesToSelect.Assign(Nodes, TListAssignOp.laSrcUnique, FSelections);
            		Int32 last = (nodesToSelect.Count - 1);
            		for (i = 0; i <= last; i++)
            			NodeSelect(nodesToSelect[i] as TTreeNode);
            		// Copying Nodes last gives FSelections the caller's order, since NodeSelect
            		// inserted the new ones at the front.
            		FSelections.Assign(Nodes, TListAssignOp.laCopy, null);
            	}
            	finally {
            		unnecessarySelects.Free();
            		nodesToSelect.Free();
            	}
            }
            ValidateSelection();
        }

        /// <summary>
        /// Acts only on nodes in the selection: with msControlSelect the node is toggled out,
        /// without it the node becomes the sole selection; in both cases it also becomes the
        /// control's Selected.
        /// </summary>
        public virtual void Deselect(TTreeNode Node) {
            if (FSelections.IndexOf(Node) != -1)
            	ControlSelectNode(Node);
        }

        /// <summary>
        /// Adds a node without changing the primary, inserting at index 1, or at 0 when nothing is
        /// selected.
        /// </summary>
        public virtual void Subselect(TTreeNode Node, [Optional] [DefaultParameterValue(false)]  Boolean Validate) {
            // Throws unless multi-select is on.
            if (!MultiSelect)
            	throw new ETreeViewError(Elrevia.Vcl.Consts.Unit.SMultiSelectRequired);
            if ((Node != null) && (!Node.Deleting)) {
            	if (FSelections.IndexOf(Node) == -1)
            		NodeSelect(Node, (FSelections.Count > 0) ? (1) : (0));
            	if (Validate)
            		ValidateSelection();
            }
        }

        [Browsable(false)]
        public UInt32 SelectionCount {
            get {
                return GetSelectionCount();
            }
        }

        [IndexerName("Selections")]
        [Browsable(false)]
        public TTreeNode this[Int32 Index] {
            get {
                return GetSelection(Index);
            }
        }

        /// <summary>
        /// Removes every entry past index 0; unless KeepPrimary is set, the control's selection is
        /// also cleared by setting Selected to null.
        /// </summary>
        public virtual void ClearSelection([Optional] [DefaultParameterValue(false)]  Boolean KeepPrimary) {
            Int32 i;
            for (i = FSelections.Count - 1; i >= 1; i += -1)
            	NodeDeselect(i);
            if (!KeepPrimary)
            	Selected = null;
        }

        /// <summary>
        /// Fills AList with the selections in order and returns the control's selection, which need
        /// not equal AList[0].
        /// </summary>
        public TTreeNode GetSelections(TList AList) {
            Int32 i;
            AList.Clear();
            Int32 last = ((Int32)(SelectionCount) - 1);
            for (i = 0; i <= last; i++)
            	AList.Add(this[i]);
            return Selected;
        }

        /// <summary>
        /// Picks a node to select after the selected nodes are removed: starting at Selected, it
        /// looks for a sibling, next ones first, that neither is selected nor has a selected
        /// ancestor; if none exists it moves to the parent and repeats while the parent is
        /// selected, and an unselected parent is returned itself.
        /// </summary>
        public virtual TTreeNode FindNextToSelect() {
            TNextSelectFrame d;
            TTreeNode n;
            TTreeNode r;
            d.LNodes = new TList();
            try {
            	n = GetSelections(d.LNodes);
            	r = n;
            	// For example Selected B under parent P with children A, B, C and selection {B,
            	// C}: C is skipped, A is returned; with A also selected and P unselected, P is
            	// returned.
            	while ((n != null) && (n.Selected)) {
            		r = FindNext(ref d, n);
            		if (r != null)
            			break;
            		n = n.Parent;
            		r = n;
            	}
            }
            finally {
            	d.LNodes.Free();
            }
            return r;
        }

        /// <summary>
        /// True when the node or any of its ancestors appears in the snapshot list.
        /// </summary>
        private static bool HasSelectedAncestor([In] ref TNextSelectFrame d, TTreeNode ANode) {
            if (ANode != null)
            	do {
            		if (d.LNodes.IndexOf(ANode) != -1)
            			break;
            		ANode = ANode.Parent;
            	}
            	while (ANode != null);
            return ANode != null;
        }

        /// <summary>
        /// Searches following siblings first, then preceding siblings, for one not covered by the
        /// selection; returns null when neither direction has one.
        /// </summary>
        private static TTreeNode FindNext([In] ref TNextSelectFrame d, TTreeNode ANode) {
            TTreeNode Result = ANode.getNextSibling();
            if (Result != null)
            	do {
            		if (!HasSelectedAncestor(ref d, Result))
            			break;
            		Result = Result.getNextSibling();
            	}
            	while (Result != null);
            if (Result == null) {
            	Result = ANode.getPrevSibling();
            	if (Result != null)
            		do {
            			if (!HasSelectedAncestor(ref d, Result))
            				break;
            			Result = Result.getPrevSibling();
            		}
            		while (Result != null);
            }
            return Result;
        }

    }
}
