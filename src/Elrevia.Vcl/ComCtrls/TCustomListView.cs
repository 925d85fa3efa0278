/*
 * Wraps the native list view control as a component: property setters store a field and then
 * either change the live window directly, rebuild the extended styles through ResetExStyles, or
 * recreate the window through RecreateWnd. DestroyWnd streams the component, the check states and
 * the owner-data item count into memory, and CreateWnd reads them back, so settings that need a
 * new window keep the items. Header messages are caught through a subclassed header window and
 * through WM_NOTIFY. Protected virtual methods such as Change, CanEdit and CustomDrawItem raise
 * the matching On* events. Sorting, hit testing and searching go to ListView_* calls, and a pinned
 * GC handle carries the managed compare procedure through the native sort. In owner-data mode a
 * single scratch item, FTempItem, is refilled for each native item request.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.ImgList;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.CommCtrl;
using static Elrevia.Vcl.CommCtrl.Unit;
using static Elrevia.Vcl.Windows.Unit;
using static Elrevia.Vcl.Messages.Unit;

namespace Elrevia.Vcl.ComCtrls
{
	public class TCustomListView : TCustomMultiSelectListControl
	{
		/// <summary>
		/// TControlCanvas bound to this control by the constructor. CNDrawItem points its Handle at
		/// the item's device context only for the length of one draw call and resets it to 0 in a
		/// finally block. DrawWorkAreas also paints through it.
		/// </summary>
		internal Elrevia.Vcl.Graphics.TCanvas FCanvas;
		internal Elrevia.Vcl.Forms.TBorderStyle FBorderStyle;
		internal TViewStyle FViewStyle;
		internal bool FReadOnly;
		internal Elrevia.Vcl.ImgList.TCustomImageList FLargeImages;
		internal Elrevia.Vcl.ImgList.TCustomImageList FSmallImages;
		internal Elrevia.Vcl.ImgList.TCustomImageList FStateImages;
		/// <summary>
		/// 32x32 drag image list. DoStartDrag loads the native drag image of the dragged item into
		/// it, GetDragImages hands it out only when exactly one item is selected, and DoEndDrag
		/// ends its drag.
		/// </summary>
		internal Elrevia.Vcl.Controls.TDragImageList FDragImage;
		internal bool FMultiSelect;
		internal TSortType FSortType;
		internal bool FColumnClick;
		internal bool FShowColumnHeaders;
		/// <summary>
		/// Created by CreateListItems in the constructor. CustomListViewSort and GetItem look items
		/// up by their native lParam through its FItemHashTable, so every native item's lParam must
		/// be a key in that table.
		/// </summary>
		internal TListItems FListItems;
		/// <summary>
		/// Cleared at the start of WMLButtonDown. If it is set once base.WMLButtonDown returns,
		/// WMLButtonDown synthesizes the button-up itself, and MouseUp drops mouse-up events that
		/// land off any item.
		/// </summary>
		internal bool FClicked;
		internal bool FRClicked;
		internal TIconOptions FIconOptions;
		internal bool FHideSelection;
		internal TListColumns FListColumns;
		/// <summary>
		/// Snapshot of the component written by DestroyWnd and read back and dropped by CreateWnd.
		/// A null value means there is no pending state to restore.
		/// </summary>
		internal Elrevia.Vcl.Classes.TMemoryStream FMemStream;
		internal bool FOwnerData;
		internal bool FOwnerDraw;
		/// <summary>
		/// Column collection stream consumed by RestoreColumnOrder. When it is set, that method
		/// clears the columns, reads them again and drops the stream.
		/// </summary>
		internal Elrevia.Vcl.Classes.TMemoryStream FColStream;
		/// <summary>
		/// One byte per item in item order, 1 for checked and 0 for unchecked. SaveChecks writes it
		/// and rewinds it; RestoreChecks reads it in the same order, then frees it and sets it to
		/// null.
		/// </summary>
		internal Elrevia.Vcl.Classes.TMemoryStream FCheckStream;
		/// <summary>
		/// Original window procedure of the in-place editor. EditWndProc passes every message it
		/// does not consume to this procedure, for FEditHandle.
		/// </summary>
		internal IntPtr FDefEditProc;
		internal uint FEditHandle;
		/// <summary>
		/// Original header window procedure and the header window, both captured in WMParentNotify
		/// and both cleared on WM_NCDESTROY. A zero FHeaderHandle means no header is subclassed,
		/// which is the test ValidHeaderHandle makes.
		/// </summary>
		internal IntPtr FDefHeaderProc;
		internal uint FHeaderHandle;
		/// <summary>
		/// Passed to ListView_SetItemCount when it changes while a handle exists and again on every
		/// CreateWnd.
		/// </summary>
		internal int FAllocBy;
		/// <summary>
		/// Index of an item chosen in advance for dragging, or -1 for none. WMLButtonDown resets it
		/// to -1, and DoStartDrag reads it and resets it to -1 again.
		/// </summary>
		internal int FDragIndex;
		/// <summary>
		/// Remembers the drop-highlighted item when a drag leaves the control. GetDropTarget falls
		/// back to it, and DoDragOver treats moving back over it as a change, so the highlight is
		/// drawn again.
		/// </summary>
		internal TListItem FLastDropTarget;
		/// <summary>
		/// Holds the window procedure instances made from EditWndProc and HeaderWndProc in the
		/// constructor. WMParentNotify installs the header one, and Dispose frees both.
		/// </summary>
		internal TLVInstances FLVInstances;
		internal bool FCheckboxes;
		internal bool FFlatScrollBars;
		internal bool FFullDrag;
		internal bool FGridLines;
		internal bool FHotTrack;
		internal TListHotTrackStyles FHotTrackStyles;
		internal bool FRowSelect;
		/// <summary>
		/// Hover time used while no window exists. The constructor sets it to -1, and CreateWnd
		/// pushes it to the native control through the HoverTime property.
		/// </summary>
		internal int FHoverTime;
		/// <summary>
		/// All three change links call ImageListChange, which works out from Sender which image
		/// list changed.
		/// </summary>
		internal Elrevia.Vcl.ImgList.TChangeLink FLargeChangeLink;
		internal Elrevia.Vcl.ImgList.TChangeLink FSmallChangeLink;
		internal Elrevia.Vcl.ImgList.TChangeLink FStateChangeLink;
		internal TSortType FSavedSort;
		/// <summary>
		/// True only while CreateWnd reads the component back from FMemStream.
		/// </summary>
		internal bool FReading;
		internal bool FCanvasChanged;
		/// <summary>
		/// Scratch item from CreateListItem, reused by GetItem for every owner-data request. Its
		/// fields are overwritten on each call, so a reference kept across calls sees the data of
		/// whichever item was fetched last.
		/// </summary>
		internal TListItem FTempItem;
		internal TWorkAreas FWorkAreas;
		internal bool FShowWorkAreas;
		/// <summary>
		/// Set when the header reports HDN_ENDDRAG and cleared by UpdateColumnOrder. While it is
		/// set, UpdateColumns does nothing, so the native column order is not overwritten before it
		/// has been read back.
		/// </summary>
		internal bool FUpdatingColumnOrder;
		internal int FOurFont;
		internal int FStockFont;
		/// <summary>
		/// Item count saved by DestroyWnd in owner-data mode and put back into Items.Count by
		/// CreateWnd.
		/// </summary>
		internal int FOwnerDataCount;
		/// <summary>
		/// Each event field holds one delegate. The protected method for the event calls it only
		/// when it is non-null.
		/// </summary>
		internal TLVAdvancedCustomDrawEvent FOnAdvancedCustomDraw;
		internal TLVAdvancedCustomDrawItemEvent FOnAdvancedCustomDrawItem;
		internal TLVAdvancedCustomDrawSubItemEvent FOnAdvancedCustomDrawSubItem;
		internal TLVChangeEvent FOnChange;
		internal TLVChangingEvent FOnChanging;
		internal TLVColumnClickEvent FOnColumnClick;
		internal Elrevia.Vcl.Classes.TNotifyEvent FOnColumnDragged;
		internal TLVColumnRClickEvent FOnColumnRightClick;
		internal TLVCompareEvent FOnCompare;
		internal TLVCustomDrawEvent FOnCustomDraw;
		internal TLVCustomDrawItemEvent FOnCustomDrawItem;
		internal TLVCustomDrawSubItemEvent FOnCustomDrawSubItem;
		internal TLVOwnerDataEvent FOnData;
		internal TLVOwnerDataFindEvent FOnDataFind;
		internal TLVOwnerDataHintEvent FOnDataHint;
		internal TLVOwnerDataStateChangeEvent FOnDataStateChange;
		internal TLVDeletedEvent FOnDeletion;
		internal TLVDrawItemEvent FOnDrawItem;
		internal TLVEditedEvent FOnEdited;
		internal TLVEditingEvent FOnEditing;
		internal TLVNotifyEvent FOnGetImageIndex;
		internal TLVSubItemImageEvent FOnGetSubItemImage;
		internal TLVInfoTipEvent FOnInfoTip;
		internal TLVDeletedEvent FOnInsert;
		internal TLVSelectItemEvent FOnSelectItem;
		internal TLVCreateItemClassEvent FOnCreateItemClass;

        /// <summary>
        /// Runs the static constructor of Unit before this class is used, so the lookup tables it
        /// fills, such as LVViewStyles and LVArrangementCodes, are ready when CreateParams,
        /// SetViewStyle, FindCaption and similar methods index them.
        /// </summary>
        static TCustomListView()
        {
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
		
        /// <summary>
        /// Decides whether the items are streamed. With an action linked, items are stored unless
        /// the action is a TCustomListAction. With no action, items are stored only when the view
        /// is not owner-data, because owner-data items exist only through the OnData events.
        /// </summary>
        internal bool AreItemsStored()
		{
			if (Action != null)
			{
				if (Action is Elrevia.Vcl.ListActns.TCustomListAction)
					return false;
				else
					return true;
			}
			else
				return !OwnerData;
		}
		
        /// <summary>
        /// Handler shaped like a notify event. It only raises FCanvasChanged.
        /// </summary>
        internal void CanvasChanged(object Sender)
		{
			FCanvasChanged = true;
		}
		
        [System.ComponentModel.Browsable(false)]
        public Elrevia.Vcl.Graphics.TCanvas Canvas
        {
			get
			{
				return FCanvas;
			}
		}
		
        [System.ComponentModel.Browsable(false)]
        public bool Checkboxes
        {
			get
			{
				return FCheckboxes;
			}

			set
			{
SetCheckboxes(value);
			}
		}
		
        [System.Runtime.CompilerServices.IndexerName("Column")]
        [System.ComponentModel.Browsable(false)]
        public TListColumn this[int Index]
		{
			get
			{
				return GetColumnFromIndex(Index);
			}
		}
		
        [System.ComponentModel.Browsable(false)]
        public TListItem DropTarget
        {
			get
			{
				return GetDropTarget();
			}

			set
			{
SetDropTarget(value);
			}
		}
		
        [System.ComponentModel.Browsable(false)]
        public bool FlatScrollBars
        {
			get
			{
				return FFlatScrollBars;
			}

			set
			{
SetFlatScrollBars(value);
			}
		}
		
        [System.ComponentModel.Browsable(false)]
        public bool FullDrag
        {
			get
			{
				return FFullDrag;
			}

			set
			{
SetFullDrag(value);
			}
		}
		
        [System.ComponentModel.Browsable(false)]
        public bool GridLines
        {
			get
			{
				return FGridLines;
			}

			set
			{
SetGridLines(value);
			}
		}
		
        /// <summary>
        /// Offers the drag image only when exactly one item is selected. With zero or several
        /// selected it returns null, and the drag shows no image from this list.
        /// </summary>
        public override Elrevia.Vcl.Controls.TDragImageList GetDragImages()
		{
Elrevia.Vcl.Controls.TDragImageList Result = default(Elrevia.Vcl.Controls.TDragImageList);

			if (SelCount == 1)
			{
				Result = FDragImage;
			}
			else
			{
				Result = null;
			}

return Result;
		}
		
        [System.ComponentModel.Browsable(false)]
        public bool HotTrack
        {
			get
			{
				return FHotTrack;
			}

			set
			{
SetHotTrack(value);
			}
		}
		
        [System.ComponentModel.Browsable(false)]
        public TListHotTrackStyles HotTrackStyles
        {
			get
			{
				return FHotTrackStyles;
			}

			set
			{
SetHotTrackStyles(value);
			}
		}
		
        [System.ComponentModel.Browsable(false)]
        public TListItem ItemFocused
        {
			get
			{
				return GetFocused();
			}

			set
			{
SetFocused(value);
			}
		}
		
        [System.ComponentModel.Browsable(false)]
        public bool RowSelect
        {
			get
			{
				return FRowSelect;
			}

			set
			{
SetRowSelect(value);
			}
		}
		
        [System.ComponentModel.Browsable(false)]
        public int SelCount
        {
			get
			{
				return GetSelCount();
			}
		}
		
        [System.ComponentModel.Browsable(false)]
        public TListItem Selected
        {
			get
			{
				return GetSelected();
			}

			set
			{
SetSelected(value);
			}
		}
		
        /// <summary>
        /// Sorts through the native control, using SortProc or, when it is null,
        /// DefaultListViewSort. The procedure and Data are boxed in a TLVCompareWrapper and pinned
        /// by a GC handle whose integer value travels as the sort lParam. The native control calls
        /// CustomListViewSort for each pair of items, and that method unpacks the wrapper.
        /// </summary>
        public bool CustomSort(TLVCompareProc SortProc, [Elrevia.Vcl.Variants.Variant] object Data)
		{
bool Result = default(bool);
int Arg = default(int);
Elrevia.Vcl.ComCtrls.TLVCompareWrapper Wrapper = default(Elrevia.Vcl.ComCtrls.TLVCompareWrapper);

            Result = false;
            // Without a window handle nothing is sorted and the result stays false.
            if (HandleAllocated())
            {
                if (SortProc == null)
                {
                    Wrapper.SortProc = new TLVCompareProc(DefaultListViewSort);
                }
                else
                {
                    Wrapper.SortProc = SortProc;
                }
                Wrapper.Data = Data;
                // Allocates the GC handle that keeps the wrapper reachable during the sort. The
                // finally block below frees it even if the sort throws.
                Arg = GCHandle.ToIntPtr(GCHandle.Alloc(Wrapper)).ToInt32();
                try
                {
                    // Returns true when ListView_SortItems reports a non-zero result.
                    Result = (int)ListView_SortItems(Handle, new PFNLVCOMPARE(CustomListViewSort), Arg) != 0;
                }
                finally
                {
                    GCHandle H = GCHandle.FromIntPtr((IntPtr)Arg);
                    H.Free();
                }
            }

return Result;
		}
		
        /// <summary>
        /// Width in pixels the native control would use to draw S in its current font.
        /// </summary>
        public int StringWidth(string S)
		{
int Result = default(int);

			Result = ListView_GetStringWidth(Handle, S);

return Result;
		}
		
        /// <summary>
        /// Asks the native control to redraw the items from FirstIndex through LastIndex, both ends
        /// included.
        /// </summary>
        public void UpdateItems(int FirstIndex, int LastIndex)
		{
			ListView_RedrawItems(Handle, FirstIndex, LastIndex);
		}
		
        [System.ComponentModel.Browsable(false)]
        public TListItem TopItem
        {
			get
			{
				return GetTopItem();
			}
		}
		
        [System.ComponentModel.Browsable(false)]
        public TPoint ViewOrigin
        {
			get
			{
				return GetViewOrigin();
			}
		}
		
        [System.ComponentModel.Browsable(false)]
        public int VisibleRowCount
        {
			get
			{
				return GetVisibleRowCount();
			}
		}
		
        [System.ComponentModel.Browsable(false)]
        public TRect BoundingRect
        {
			get
			{
				return GetBoundingRect();
			}
		}
		
        [System.ComponentModel.Browsable(false)]
        public TWorkAreas WorkAreas
        {
			get
			{
				return FWorkAreas;
			}
		}
		
		/// <summary>
		/// After the inherited handling, pushes the new Color to the native text background and
		/// background, but only once a window exists.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_COLORCHANGED)]
        internal virtual void CMColorChanged(ref Elrevia.Vcl.Messages.TMessage Message)
        {
			base.CMColorChanged(ref Message);
            if (HandleAllocated())
            {
                SetTextBkColor(Color);
            }

		}
		
		/// <summary>
		/// A single border is turned into a client-edge style in CreateParams when Ctl3D is on, so
		/// the window is rebuilt to apply the change. Other border styles do not depend on Ctl3D
		/// and skip the rebuild.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_CTL3DCHANGED)]
        internal virtual void CMCtl3DChanged(ref Elrevia.Vcl.Messages.TMessage Message)
        {

            if (FBorderStyle == Elrevia.Vcl.Forms.TBorderStyle.bsSingle)
            {
                RecreateWnd();
            }

            base.CMCtl3DChanged(ref Message);
		}
		
		/// <summary>
		/// Keeps the native drop highlight in step with a drag over the control. Move updates the
		/// highlight under the cursor, leave stores and clears it, and drop forgets the remembered
		/// target.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(45359)]
        internal virtual void CMDrag(ref Elrevia.Vcl.Controls.TCMDrag Message)
		{
Elrevia.Vcl.Controls.TDragRec DragRec = default(Elrevia.Vcl.Controls.TDragRec);
Elrevia.Vcl.Types.TPoint Point = default(Elrevia.Vcl.Types.TPoint);
Elrevia.Vcl.ComCtrls.TListItem Item = default(Elrevia.Vcl.ComCtrls.TListItem);
Elrevia.Vcl.ComCtrls.TListItem HitemHandle = default(Elrevia.Vcl.ComCtrls.TListItem);
int RIndex = default(int);
int I = default(int);
int RCount = default(int);

            base.CMDrag(ref Message);
            DragRec = Message.DragRec;
            switch (Message.DragMessage)
            {
            	// The drop flag comes from Message.Result as left by the inherited handler, so the
            	// item under the cursor is highlighted only if the drop would be accepted.
            	case Elrevia.Vcl.Controls.TDragMessage.dmDragMove: 
            		Point = ScreenToClient(DragRec.Pos);
            		DoDragOver(DragRec.Source, Point.X, Point.Y, Message.Result != 0);
            		break;
            	// The drag image is hidden while the highlight is cleared and repainted, then
            	// shown again. The cleared target is kept in FLastDropTarget so GetDropTarget
            	// still returns it after the cursor leaves.
            	case Elrevia.Vcl.Controls.TDragMessage.dmDragLeave: 
            		DragRec.Source.HideDragImage();
            		FLastDropTarget = DropTarget;
            		DropTarget = null;
            		Update();
            		DragRec.Source.ShowDragImage();
            		break;
            	// Clearing FLastDropTarget makes GetDropTarget rely only on the native highlight
            	// from here on.
            	case Elrevia.Vcl.Controls.TDragMessage.dmDragDrop: 
            		FLastDropTarget = null;
            		// In owner-data mode the highlighted item is searched for from the first
            		// visible item onward. That is the item nearest the origin in icon views and
            		// TopItem otherwise. The first drop-highlighted item found is cleared and the
            		// search stops.
            		if (OwnerData)
            		{
            			switch (ViewStyle)
            			{
            				case Elrevia.Vcl.ComCtrls.TViewStyle.vsIcon: case Elrevia.Vcl.ComCtrls.TViewStyle.vsSmallIcon: 
            					Item = GetNearestItem(Elrevia.Vcl.Types.Unit.Point(0, 0), Elrevia.Vcl.ComCtrls.TSearchDirection.sdAll);
            					break;
            				default: 
            					Item = TopItem;
            					break;
            			}
            			if (Item != null)
            			{
            				RIndex = Item.Index;
            				RCount = Items.Count-1;
            				for (I = RIndex; (I <= RCount); I++)
            				{
            					HitemHandle = Items[I];
            					if (HitemHandle.DropTarget)
            					{
            						HitemHandle.DropTarget = false;
            						break;
            					}
            				}
            			}
            		}
            		break;
            }
		}
		
		/// <summary>
		/// Pushes the font colour to the native control and invalidates the header so it repaints
		/// in the new font. Both steps are skipped when no window exists.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_FONTCHANGED)]
        internal virtual void CMFontChanged(ref Elrevia.Vcl.Messages.TMessage Message)
        {
			base.CMFontChanged(ref Message);
            if (HandleAllocated())
            {
                SetTextColor(Font.Color);
                if (ValidHeaderHandle())
                {
                    InvalidateRect(FHeaderHandle, IntPtr.Zero, true);
                }
            }
		}
		
        /// <summary>
        /// Native sort callback. AnItem1 and AnItem2 are item lParams, resolved through
        /// FItemHashTable, with 0 mapping to null. lParam is the GC handle made by CustomSort,
        /// whose wrapper supplies the compare procedure and its data.
        /// </summary>
        internal int CustomListViewSort(int AnItem1, int AnItem2, int lParam)
		{
int Result = default(int);
Elrevia.Vcl.ComCtrls.TListItem Item1 = default(Elrevia.Vcl.ComCtrls.TListItem);
Elrevia.Vcl.ComCtrls.TListItem Item2 = default(Elrevia.Vcl.ComCtrls.TListItem);
Elrevia.Vcl.ComCtrls.TLVCompareWrapper Wrapper = default(Elrevia.Vcl.ComCtrls.TLVCompareWrapper);
GCHandle H = default(GCHandle);

            if (AnItem1 != 0)
            {
            	Item1 = FListItems.FItemHashTable[AnItem1] as TListItem;
            }
            else
            {
                Item1 = null;
            }
            if (AnItem2 != 0)
            {
            	Item2 = FListItems.FItemHashTable[AnItem2] as TListItem;
            }
            else
            {
                Item2 = null;
            }
            H = GCHandle.FromIntPtr(new IntPtr(lParam));
            Wrapper = (TLVCompareWrapper)H.Target;
            Result = Wrapper.SortProc(Item1, Item2, Wrapper.Data);

return Result;
		}
		
        /// <summary>
        /// Compare procedure used when CustomSort gets none. A null Item1 sorts first with -1.
        /// Otherwise OnCompare decides when assigned, and can receive a null Item2. Without
        /// OnCompare, a null Item2 gives 1, and two items compare their captions with CompareText,
        /// so "apple" sorts before "Banana".
        /// </summary>
        internal int DefaultListViewSort(TListItem Item1, TListItem Item2, [Elrevia.Vcl.Variants.Variant] object lParam)
		{
int Result = default(int);


				if (Item1 != null)
				{
					if (get_OnCompare() != null)
					{
						// The handler gets the first item's ListView as sender and writes the
						// comparison into Result by reference. If it leaves Result untouched, the
						// items compare as equal (0).
						get_OnCompare()(Item1.ListView, Item1, Item2, lParam, ref Result);
					}
					else
					if (Item2 != null)
					{
						Result = Elrevia.Vcl.SysUtils.Unit.CompareText(Item1.Caption, Item2.Caption);
					}
					else
					{
						Result = 1;
					}
				}
				else
				{
					Result = -1;
				}
    

return Result;
		}
		
        /// <summary>
        /// Shares the free client width among the AutoSize columns. Fixed columns' widths are
        /// subtracted from ClientWidth first. Each round gives every remaining auto column W div C,
        /// with the remainder added to the column at position 0.
        /// </summary>
        internal void DoAutoSize()
		{
int I = default(int);
int W = default(int);
int C = default(int);
int R = default(int);
int Share = default(int);
int Last = default(int);
Elrevia.Vcl.ComCtrls.TListColumn Column = default(Elrevia.Vcl.ComCtrls.TListColumn);
Elrevia.Vcl.Classes.TList AutoColumns = default(Elrevia.Vcl.Classes.TList);

			AutoColumns = new TList();
			try
			{
				// Example: ClientWidth 300 and one fixed column of width 100 leave W = 200 for the
				// auto columns.
				W = ClientWidth;
				Last = Columns.Count - 1;
				for (I = 0; I <= Last; I++)
				{
					Column = Columns[I];
					if (Column.AutoSize)
					{
						AutoColumns.Add(Column);
					}
					else
					{
						W -= (int)Column.Width;
					}
				}

				if (AutoColumns.Count > 0)
				{
					Columns.BeginUpdate();
					try
					{
						// Example: with W = 201 and two auto columns, R = 1 and Share = 100, so
						// the column at position 1 gets 100 and the one at position 0 gets 101.
						// The loop runs backwards, so position 0 is assigned last and only it
						// receives the remainder.
						do 
						{
							C = AutoColumns.Count;
							R = W % C;
							Share = W / C;
							for (I = C - 1; I >= 0; I--)
							{
								Column = AutoColumns[I] as TListColumn;
								if (I == 0)
								{
									Share += R;
								}

								Column.Width = (TWidth)Share;
							}

							// Second pass recomputes each expected share. Any column whose Width
							// reads back different from its share is dropped from the list, and
							// its actual width is taken out of W. The next round then splits only
							// the remaining space among the columns left.
							Share = W / C;
							for (I = C - 1; I >= 0; I--)
							{
								Column = AutoColumns[I] as TListColumn;
								if (I == 0)
								{
									Share += R;
								}

								// The loop stops when no column was dropped (the count is still C)
								// or every column was dropped. Each round that continues removes
								// at least one column, so the number of rounds is at most the
								// number of auto columns.
								if ((int)Column.Width != Share)
								{
									AutoColumns.Delete(I);
									W -= (int)Column.Width;
								}
							}

						}
 						while (!(AutoColumns.Count == 0 || AutoColumns.Count == C));
					}
					finally
					{
						Columns.EndUpdate();
					}
				}

			}
			finally
			{
				AutoColumns.Free();
			}
		}
		
        /// <summary>
        /// Moves the drop highlight to the item under X,Y. Nothing changes when the point is over
        /// no item. When the hovered item is still the highlighted one, nothing changes either,
        /// unless that item is FLastDropTarget, which happens when re-entering after a leave.
        /// </summary>
        internal void DoDragOver(TDragObject Source, int X, int Y, bool CanDrop)
		{
TListItem NewDrop = default(Elrevia.Vcl.ComCtrls.TListItem);
TListItem OldDrop = default(Elrevia.Vcl.ComCtrls.TListItem);

			NewDrop = GetItemAt(X, Y);
			if (NewDrop != null)
			{
				OldDrop = DropTarget;
				if ((!object.Equals(NewDrop, OldDrop)) || (object.Equals(NewDrop, FLastDropTarget)))
				{
					FLastDropTarget = null;
					// Hides the drag image and repaints before the old highlight is cleared and
					// again after the new one is set, then shows it again. Each Update repaints
					// while the drag image is off screen.
					Source.HideDragImage();
					Update();
					if (OldDrop != null)
					{
						OldDrop.DropTarget = false;
					}

					// The new item is highlighted only when CanDrop is true. With false, the old
					// highlight is still removed.
					NewDrop.DropTarget = CanDrop;
					Update();
					Source.ShowDragImage();
				}
			}
		}
		
        /// <summary>
        /// Outlines every work area with a dotted pen in that area's colour, shifted by the
        /// negative view origin. For example, with origin (40,0) an area whose rect starts at x =
        /// 100 is drawn at x = 60. A non-empty DisplayName is written at the area's bottom-left
        /// corner.
        /// </summary>
        internal void DrawWorkAreas()
		{
Elrevia.Vcl.Graphics.TCanvas Canvas = default(Elrevia.Vcl.Graphics.TCanvas);
Elrevia.Vcl.Types.TRect R = default(Elrevia.Vcl.Types.TRect);
int OX = default(int);
int OY = default(int);
int I = default(int);
int Last = default(int);

			Canvas = FCanvas;
			Canvas.Brush.Style = Elrevia.Vcl.Graphics.TBrushStyle.bsClear;
			Last = WorkAreas.Count-1;
			for (I = 0; I <= Last; I++)
			{
				Canvas.Pen.Color = WorkAreas[I].Color;
				Canvas.Pen.Style = Elrevia.Vcl.Graphics.TPenStyle.psDot;
				OX = -GetViewOrigin().X;
				OY = -GetViewOrigin().Y;
				R = WorkAreas[I].Rect;
				Elrevia.Vcl.Types.Unit.OffsetRect(ref R, OX, OY);
				Canvas.Rectangle(R.Left, R.Top, R.Right, R.Bottom);
				if ((WorkAreas[I].DisplayName ?? "") != (""))
				{
					Canvas.Pen.Style = Elrevia.Vcl.Graphics.TPenStyle.psSolid;
					Canvas.Font.Color = WorkAreas[I].Color;
					Canvas.TextOut(R.Left, R.Bottom, WorkAreas[I].DisplayName);
				}
			}
			
		}
		
        /// <summary>
        /// Window procedure for the subclassed in-place editor. Key messages go through DoKeyDown,
        /// DoKeyPress and DoKeyUp and are swallowed when those report them handled. Notification
        /// key messages are passed to this control's WndProc. Everything else reaches FDefEditProc.
        /// Exceptions go to Application.HandleException rather than back into the native message
        /// loop.
        /// </summary>
        internal void EditWndProc(ref Elrevia.Vcl.Messages.TMessage Message)
		{
Elrevia.Vcl.Messages.TWMKey WMKey = default(Elrevia.Vcl.Messages.TWMKey);

			try
			{
				switch (Message.Msg)
				{
					case WM_KEYDOWN: case WM_SYSKEYDOWN: 
						WMKey = new Elrevia.Vcl.Messages.TWMKey(Message);
						if (DoKeyDown(ref WMKey))
						{
							return;
						}
						break;
					case WM_CHAR:  
						WMKey = new Elrevia.Vcl.Messages.TWMKey(Message);
						if (DoKeyPress(ref WMKey))
						{
							return;
						}
						break;
					case WM_KEYUP: case WM_SYSKEYUP: 
						WMKey = new Elrevia.Vcl.Messages.TWMKey(Message);
						if (DoKeyUp(ref WMKey))
						{
							return;
						}
						break;
					case Elrevia.Vcl.Controls.Unit.CN_KEYDOWN: case Elrevia.Vcl.Controls.Unit.CN_CHAR: case Elrevia.Vcl.Controls.Unit.CN_SYSKEYDOWN: case Elrevia.Vcl.Controls.Unit.CN_SYSCHAR: 
						WndProc(ref Message);
						return;
				}
				Message.Result = CallWindowProc(FDefEditProc, FEditHandle, (uint)Message.Msg, Message.WParam, Message.LParam);
			}
			catch (Exception)
			{
				Elrevia.Vcl.Forms.Unit.Application.HandleException(this);
			}
		}
		
        internal Elrevia.Vcl.Types.TRect GetBoundingRect()
		{
Elrevia.Vcl.Types.TRect Result = default(Elrevia.Vcl.Types.TRect);

			ListView_GetViewRect(Handle, ref Result);

return Result;
		}
		
        /// <summary>
        /// Column by collection position, taken straight from FListColumns.
        /// </summary>
        internal TListColumn GetColumnFromIndex(int Index)
		{
TListColumn Result = default(Elrevia.Vcl.ComCtrls.TListColumn);

			Result = FListColumns[Index];

return Result;
		}
		
        /// <summary>
        /// Linear search for the column whose FOrderTag equals Tag, the value UpdateColumn passes
        /// as the native column index. Header notifications identify columns this way. Returns null
        /// when no column carries the tag.
        /// </summary>
        internal TListColumn GetColumnFromTag(int Tag)
		{
TListColumn Result = default(Elrevia.Vcl.ComCtrls.TListColumn);
int I = default(int);
int Last = default(int);

			Last = Columns.Count-1;
			for (I = 0; I <= Last; I++)
			{
				Result = Columns[I];
				if (Result.FOrderTag == Tag)
				{
					return Result;
				}
			}

			Result = null;

return Result;
		}
		
        /// <summary>
        /// Native drop-highlighted item if any, otherwise the remembered FLastDropTarget, which may
        /// be null.
        /// </summary>
        internal TListItem GetDropTarget()
		{
TListItem Result = default(Elrevia.Vcl.ComCtrls.TListItem);

			Result = GetNextItem(null, Elrevia.Vcl.ComCtrls.TSearchDirection.sdAll, Elrevia.Vcl.ComCtrls.TItemStates.isDropHilited);
			if (Result == null)
			{
				Result = FLastDropTarget;
			}

return Result;
		}
		
        internal TListItem GetFocused()
		{
TListItem Result = default(Elrevia.Vcl.ComCtrls.TListItem);

			Result = GetNextItem(null, Elrevia.Vcl.ComCtrls.TSearchDirection.sdAll, Elrevia.Vcl.ComCtrls.TItemStates.isFocused);

return Result;
		}
		
        /// <summary>
        /// Gives OnGetImageIndex a chance to set the item's image before it is used. Nothing
        /// happens when no handler is assigned.
        /// </summary>
        internal void GetImageIndex(TListItem Item)
		{
			if (FOnGetImageIndex != null)
			{
				FOnGetImageIndex(this, Item);
			}
		}
		
        /// <summary>
        /// The handler runs only for a sub-item index within 0 .. SubItems.Count-1. For any other
        /// index, ImageIndex keeps the value the caller passed.
        /// </summary>
        internal void GetSubItemImage(Elrevia.Vcl.ComCtrls.TListItem Item, int SubItem, ref int ImageIndex)
		{
			if ((FOnGetSubItemImage != null) && (SubItem < Item.SubItems.Count) && (SubItem >= 0))
			{
				FOnGetSubItemImage(this, Item, SubItem, ref ImageIndex);
			}
		}
		
        /// <summary>
        /// Turns a native LVITEM into a TListItem. If the mask carries LVIF_PARAM, the item is
        /// found by lParam in FItemHashTable. Otherwise a non-owner-data view indexes Items by
        /// iItem. An owner-data view returns the shared FTempItem, or null for a negative iItem.
        /// </summary>
        internal TListItem GetItem(Elrevia.Vcl.CommCtrl.tagLVITEM Value)
		{
TListItem Result = default(Elrevia.Vcl.ComCtrls.TListItem);

			Result = null;
			if ((Value.mask & LVIF_PARAM) != 0)
			{
				Result = FListItems.FItemHashTable[Value.lParam] as TListItem;
			}
			else
			{
				if (OwnerData)
				{
					if (Value.iItem < 0)
						Result = null;
					else
					if (Value.iSubItem == 0)
					{
						// Only a request for sub-item 0 refills FTempItem. The mask becomes a
						// TItemRequest, and the index, data, caption, image and indent are copied
						// from the LVITEM where the request asks for them. Then OwnerDataFetch
						// lets OnData fill the rest.
						TItemRequest Request = default(Elrevia.Vcl.ComCtrls.TItemRequest);
						string s = default(string);
						Request = LVIToItemRequest((int)Value.mask);
						FTempItem.FIndex = Value.iItem;
						if (Value.lParam != 0)
						{
							FTempItem.FData = FListItems.FItemHashTable[Value.lParam] as TListItem;
						}
						else
						{
							FTempItem.FData = null;
						}
						// Sub-items are cleared on every fetch so values from the previously
						// fetched item do not show through.
						FTempItem.FSubItems.Clear();
						if (((Request & TItemRequest.irText) != 0) && (Value.pszText != IntPtr.Zero))
						{
							// The caption is copied from pszText only when text was requested and
							// the pointer is non-zero; otherwise it becomes the empty string.
							s = Marshal.PtrToStringAuto(Value.pszText);
						}
						else
						{
							s = "";
						}
						FTempItem.FCaption = s;
						if ((Request & TItemRequest.irImage) != 0)
						{
							FTempItem.FImageIndex = Value.iImage;
						}
						if ((Request & TItemRequest.irIndent) != 0)
						{
							FTempItem.FIndent = Value.iIndent;
						}
						OwnerDataFetch(FTempItem, Request);
						Result = FTempItem;
					}
					else
					{
						// Requests for sub-items other than 0 reuse FTempItem exactly as the last
						// sub-item-0 request left it, without calling OnData.
						Result = FTempItem;
					}
				}
				else
				{
					Result = Items[Value.iItem];
				}
			}

return Result;
		}
		
        internal TListItem GetSelected()
		{
TListItem Result = default(Elrevia.Vcl.ComCtrls.TListItem);

			Result = GetNextItem(null, Elrevia.Vcl.ComCtrls.TSearchDirection.sdAll, Elrevia.Vcl.ComCtrls.TItemStates.isSelected);

return Result;
		}
		
        internal TListItem GetTopItem()
		{
TListItem Result = default(Elrevia.Vcl.ComCtrls.TListItem);
int Index = default(int);

			Result = null;
			switch (ViewStyle)
			{
				case Elrevia.Vcl.ComCtrls.TViewStyle.vsList: case Elrevia.Vcl.ComCtrls.TViewStyle.vsReport: 
					Index = ListView_GetTopIndex(Handle);
					if (Index != -1)
					{
						Result = Items[Index];
					}
					break;
			}

return Result;
		}
		
        internal Elrevia.Vcl.Types.TPoint GetViewOrigin()
		{
Elrevia.Vcl.Types.TPoint Result = default(Elrevia.Vcl.Types.TPoint);

            ListView_GetOrigin(Handle, ref Result);

return Result;
		}
		
        /// <summary>
        /// Icon views report 0 rather than asking the native control.
        /// </summary>
        internal int GetVisibleRowCount()
		{
int Result = default(int);

            Result = 0;
            switch (ViewStyle)
            {
                case Elrevia.Vcl.ComCtrls.TViewStyle.vsList: case Elrevia.Vcl.ComCtrls.TViewStyle.vsReport:
                    Result = ListView_GetCountPerPage(Handle);
                    break;
            }
		
return Result;
		}
		
        /// <summary>
        /// Reads the live value from the native control when a window exists. Otherwise returns
        /// FHoverTime, which is -1 from the constructor until set.
        /// </summary>
        internal int GetHoverTime()
		{
int Result = default(int);

			if (HandleAllocated())
			{
				Result = ListView_GetHoverTime(Handle);
			}
			else
			{
				Result = FHoverTime;
			}

return Result;
		}
		
        /// <summary>
        /// Window procedure for the subclassed column header. Exceptions go to
        /// Application.HandleException. Every message not handled below reaches FDefHeaderProc.
        /// </summary>
        internal void HeaderWndProc(ref Elrevia.Vcl.Messages.TMessage Message)
		{
TWMPosition WmPos = default(Elrevia.Vcl.Messages.TWMPosition);

			try
			{
				switch (Message.Msg)
				{
					// At design time the hit test result is set to -1 and the default header
					// procedure is not called.
					case WM_NCHITTEST: 
						WmPos = new Elrevia.Vcl.Messages.TWMPosition(Message);
						if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csDesigning) != 0)
						{
							WmPos.Result = -1;
							return;
						}
						break;
					// The default procedure runs first. Then the handle and procedure are cleared,
					// so ValidHeaderHandle turns false and Dispose does not restore a procedure on
					// a destroyed window.
					case WM_NCDESTROY: 
						Message.Result = CallWindowProc(FDefHeaderProc, FHeaderHandle, (uint)Message.Msg, Message.WParam, Message.LParam);
						FHeaderHandle = 0;
						FDefHeaderProc = IntPtr.Zero;
						return;
					// Loss of mouse capture after a header drag, flagged by HDN_ENDDRAG in
					// WMNotify, is the point at which the new column order is read back from the
					// native control.
					case WM_CAPTURECHANGED: 
						if (FUpdatingColumnOrder)
						{
							UpdateColumnOrder(this);
						}
						break;
				}
				Message.Result = CallWindowProc(FDefHeaderProc, FHeaderHandle, (uint)Message.Msg, Message.WParam, Message.LParam);
			}
			catch (Exception)
			{
				Elrevia.Vcl.Forms.Unit.Application.HandleException(this);
			}
		}
		
        /// <summary>
        /// Shared handler for the three image-list change links. It finds which list changed by
        /// comparing Sender with LargeImages, SmallImages and StateImages, and hands the native
        /// control that list's handle, or 0 if the list has no handle yet. It does nothing while
        /// this control has no window.
        /// </summary>
        internal void ImageListChange(object Sender)
		{
int Flags = default(int);

			if (HandleAllocated())
			{
				if ((Sender as TCustomImageList).HandleAllocated())
				{
					Flags = (Sender as TCustomImageList).Handle;
				}
				else
				{
					Flags = 0;
				}

				if (object.Equals(Sender, LargeImages))
				{
					SetImageList(Flags, LVSIL_NORMAL);
				}
				else
				if (object.Equals(Sender, SmallImages))
				{
					SetImageList(Flags, LVSIL_SMALL);
				}
				else
				if (object.Equals(Sender, StateImages))
				{
					SetImageList(Flags, LVSIL_STATE);
				}
			}
		}
		
        /// <summary>
        /// Applies saved check states item by item. When FCheckStream exists, one byte is read per
        /// item in index order, non-zero meaning checked. Otherwise each item's cached FChecked
        /// value is used. The stream is then freed, so a saved set of states is applied once.
        /// </summary>
        internal void RestoreChecks()
		{
int I = default(int);
int Last = default(int);
byte B = default(byte);

			Last = Items.Count-1;
			for (I = 0; I <= Last; I++)
			{
				if (FCheckStream != null)
				{
					FCheckStream.ReadBuffer(ref B, 1);
					Items[I].Checked = B != 0;
				}
				else
				{
					Items[I].Checked = Items[I].FChecked;
				}
			}

			FCheckStream?.Free();
			FCheckStream = null;
		}
		
        /// <summary>
        /// Records each item's check state as one byte, reusing the existing stream by truncating
        /// it to size 0. It rewinds the stream to position 0 so RestoreChecks reads from the first
        /// item.
        /// </summary>
        internal void SaveChecks()
		{
int I = default(int);
int Last = default(int);

            if (FCheckStream == null)
            {
            	FCheckStream = new TMemoryStream();
            }
            else
            {
                FCheckStream.Size = 0L;
            }

            Last = Items.Count-1;
            for (I = 0; I <= Last; I++)
            {
            	var P = Items[I].Checked;
            	FCheckStream.WriteBuffer((uint)(P ? 1 : 0), 1);
            }

            FCheckStream.Position = 0L;
		}
		
        /// <summary>
        /// A border change needs a new window, because the border becomes style bits in
        /// CreateParams. Setting the same value does nothing.
        /// </summary>
        internal void SetBorderStyle(Elrevia.Vcl.Forms.TBorderStyle Value)
		{

			if (BorderStyle != Value)
			{
				FBorderStyle = Value;
				RecreateWnd();
			}
		}
		
        /// <summary>
        /// Column click and header visibility are create-time styles chosen in CreateParams, so a
        /// change rebuilds the window. DestroyWnd and CreateWnd carry the items across.
        /// </summary>
        internal void SetColumnClick(bool Value)
		{

			if (ColumnClick != Value)
			{
				FColumnClick = Value;
				RecreateWnd();
			}
		}
		
        internal void SetColumnHeaders(bool Value)
		{

			if (Value != ShowColumnHeaders)
			{
				FShowColumnHeaders = Value;
				RecreateWnd();
			}
		}
		
        /// <summary>
        /// Does nothing without a window. A non-null item gets the native drop highlight. Null
        /// clears the highlight of whatever DropTarget returns, which can be FLastDropTarget.
        /// </summary>
        internal void SetDropTarget(TListItem Value)
		{

			if (HandleAllocated())
			{
				if (Value != null)
				{
					Value.DropTarget = true;
				}
				else
				{
					Value = DropTarget;
					if (Value != null)
					{
						Value.DropTarget = false;
					}
				}
			}
		}
		
        /// <summary>
        /// Does nothing without a window. Null unfocuses the current focused item, if any.
        /// </summary>
        internal void SetFocused(TListItem Value)
		{

			if (HandleAllocated())
			{
				if (Value != null)
				{
					Value.Focused = true;
				}
				else
				{
					Value = ItemFocused;
					if (Value != null)
					{
						Value.Focused = false;
					}
				}
			}
		}
		
        /// <summary>
        /// Hiding the selection is a create-time style, so a change recreates the window.
        /// </summary>
        internal void SetHideSelection(bool Value)
		{

			if (Value != HideSelection)
			{
				FHideSelection = Value;
				RecreateWnd();
			}
		}
		
        /// <summary>
        /// Copies the three option values into the existing FIconOptions instead of replacing the
        /// object, so the instance created in the constructor stays owned by this control.
        /// </summary>
        internal void SetIconOptions(TIconOptions Value)
		{

			FIconOptions.Arrangement = Value.Arrangement;
			FIconOptions.AutoArrange = Value.AutoArrange;
			FIconOptions.WrapText = Value.WrapText;
		}
		
        /// <summary>
        /// Value is an image list handle, 0 to detach, and Flags picks the slot (LVSIL_NORMAL,
        /// LVSIL_SMALL or LVSIL_STATE). Nothing is sent without a window.
        /// </summary>
        internal void SetImageList(int Value, int Flags)
		{

			if (HandleAllocated())
			{
				ListView_SetImageList(Handle, Value, Flags);
			}
		}
		
        /// <summary>
        /// Swaps the large image list. The change link moves from the old list to the new one so
        /// ImageListChange hears about edits. FreeNotification makes Notification clear the
        /// reference if the list component is removed. The native slot gets the new handle, or 0
        /// when the list is set to null.
        /// </summary>
        internal void SetLargeImages(Elrevia.Vcl.ImgList.TCustomImageList Value)
		{

			if (!object.Equals(LargeImages, Value))
			{
				if (LargeImages != null)
					LargeImages.UnRegisterChanges(FLargeChangeLink);
				FLargeImages = Value;
				if (LargeImages != null)
				{
					LargeImages.RegisterChanges(FLargeChangeLink);
					LargeImages.FreeNotification(this);
					SetImageList(LargeImages.Handle, LVSIL_NORMAL);
				}
				else
					SetImageList(0, LVSIL_NORMAL);
				Invalidate();
			}
		}
		
        /// <summary>
        /// A change is stored and, with a window, passed to ListView_SetItemCount.
        /// </summary>
        internal void SetAllocBy(int Value)
		{

			if (AllocBy != Value)
			{
				FAllocBy = Value;
				if (HandleAllocated())
				{
					ListView_SetItemCount(Handle, Value);
				}
			}
		}
		
        /// <summary>
        /// Copies the contents of Value into the owned collection; the collection object itself
        /// stays the same.
        /// </summary>
        internal void SetItems(TListItems Value)
		{
			FListItems.Assign(Value);
		}
		
        internal void SetListColumns(TListColumns Value)
		{
			FListColumns.Assign(Value);
		}
		
        /// <summary>
        /// Items are cleared before the flag flips because owner-data items live outside Items. The
        /// window is then recreated, since CreateParams adds LVS_OWNERDATA only at creation.
        /// </summary>
        internal void SetOwnerData(bool Value)
		{

			if (FOwnerData != Value)
			{
				Items.Clear();
				FOwnerData = Value;
				RecreateWnd();
			}
		}
		
        /// <summary>
        /// Owner drawing is a create-time style (LVS_OWNERDRAWFIXED in CreateParams), so a change
        /// recreates the window. CNDrawItem then handles the draw requests.
        /// </summary>
        internal void SetOwnerDraw(bool Value)
		{

			if (FOwnerDraw != Value)
			{
				FOwnerDraw = Value;
				RecreateWnd();
			}
		}
		
        /// <summary>
        /// Label editing is a create-time style in CreateParams, so a change rebuilds the window.
        /// </summary>
        internal void SetReadOnly(bool Value)
		{

			if (Value != ReadOnly)
			{
				FReadOnly = Value;
				RecreateWnd();
			}
		}
		
        /// <summary>
        /// Only stores the flag and repaints. The LVS_EX_MULTIWORKAREAS bit follows the flag the
        /// next time ResetExStyles runs, and WMPaint draws the outlines while the flag is set.
        /// </summary>
        internal void SetShowWorkAreas(bool Value)
		{
			FShowWorkAreas = Value;
			Invalidate();
		}
		
        /// <summary>
        /// Same steps as SetLargeImages, applied to the small image list and the LVSIL_SMALL slot.
        /// </summary>
        internal void SetSmallImages(Elrevia.Vcl.ImgList.TCustomImageList Value)
		{

			if (!object.Equals(SmallImages, Value))
			{
				if (SmallImages != null)
					SmallImages.UnRegisterChanges(FSmallChangeLink);
				FSmallImages = Value;
				if (SmallImages != null)
				{
					SmallImages.RegisterChanges(FSmallChangeLink);
					SmallImages.FreeNotification(this);
					SetImageList(SmallImages.Handle, LVSIL_SMALL);
				}
				else
					SetImageList(0, LVSIL_SMALL);
				Invalidate();
			}
		}
		
        /// <summary>
        /// Applies a new sort type at once. stText and stBoth always re-sort through AlphaSort.
        /// stData re-sorts only when OnCompare is assigned, since the default comparison uses
        /// captions only. Other values store the type without sorting.
        /// </summary>
        internal void SetSortType(Elrevia.Vcl.ComCtrls.TSortType Value)
		{

            if (SortType != Value)
            {
            	FSortType = Value;
            	switch (SortType)
            	{
            		case Elrevia.Vcl.ComCtrls.TSortType.stData: 
            			if (get_OnCompare() != null)
            				AlphaSort();
            			break;
            		case Elrevia.Vcl.ComCtrls.TSortType.stBoth: case Elrevia.Vcl.ComCtrls.TSortType.stText:
            			AlphaSort();
            			break;
            	}
            }
		}
		
        /// <summary>
        /// Non-null selects that item only, leaving others as they are. Null walks the selection
        /// from the first selected item with GetNextItem, deselecting up to SelCount items.
        /// SelCount is read once, before the loop.
        /// </summary>
        internal void SetSelected(TListItem Value)
		{
TListItem Item = default(Elrevia.Vcl.ComCtrls.TListItem);
int I = default(int);
int Last = default(int);

            if (Value != null) Value.Selected = true;
            else
            {
                Item = Selected;
                Last = SelCount - 1;
                for (I = 0; I <= Last; I++)
                {
                	if (Item != null)
                	{
                		Item.Selected = false;
                		Item = GetNextItem(Item, Elrevia.Vcl.ComCtrls.TSearchDirection.sdAll, Elrevia.Vcl.ComCtrls.TItemStates.isSelected);
                	}
                }
            }
		}
		
        /// <summary>
        /// Swaps the state image list. When Checkboxes is on, the check states are saved before the
        /// swap, because they are held as state images. With a new list they are restored after it
        /// is installed. Removing the list turns Checkboxes off and on again, which rebuilds the
        /// extended styles and re-applies checks through SetCheckboxes.
        /// </summary>
        internal void SetStateImages(Elrevia.Vcl.ImgList.TCustomImageList Value)
		{

			if (!object.Equals(StateImages, Value))
			{
				if (StateImages != null)
					StateImages.UnRegisterChanges(FStateChangeLink);
				FStateImages = Value;
				if (Checkboxes)
				{
					SaveChecks();
				}

				if (StateImages != null)
				{
					StateImages.RegisterChanges(FStateChangeLink);
					StateImages.FreeNotification(this);
					SetImageList(StateImages.Handle, LVSIL_STATE);
					if (Checkboxes)
					{
						RestoreChecks();
					}
				}
				else
				{
					SetImageList(0, LVSIL_STATE);
					if (Checkboxes)
					{
						Checkboxes = false;
						Checkboxes = true;
					}
				}

				Invalidate();
			}
		}
		
        /// <summary>
        /// Sets both the text background and the control background to the control's Color.
        /// ColorToRGB turns a system colour into a plain RGB value for the native call.
        /// </summary>
        internal void SetTextBkColor(Elrevia.Vcl.Graphics.TColor Value)
		{
			ListView_SetTextBkColor(Handle, (uint)Elrevia.Vcl.Graphics.Unit.ColorToRGB(Color));
			ListView_SetBkColor(Handle, (uint)Elrevia.Vcl.Graphics.Unit.ColorToRGB(Color));
		}
		
        /// <summary>
        /// Sets the native text colour from Font.Color, converted with ColorToRGB.
        /// </summary>
        internal void SetTextColor(Elrevia.Vcl.Graphics.TColor Value)
		{
			ListView_SetTextColor(Handle, (uint)Elrevia.Vcl.Graphics.Unit.ColorToRGB(Font.Color));
		}
		
        /// <summary>
        /// Changes the checkbox extended style through ResetExStyles. Turning it on restores checks
        /// from FCheckStream, or from each item's FChecked. Turning it off copies every item's
        /// native check state into FChecked after the style rebuild, so RestoreChecks has values
        /// the next time checkboxes are enabled.
        /// </summary>
        internal void SetCheckboxes(bool Value)
		{

            if (FCheckboxes != Value)
            {
            	FCheckboxes = Value;
            	ResetExStyles();
            	if (FCheckboxes) RestoreChecks();
            	else
            	{
            		var Last = Items.Count-1;
            		for (var I = 0; I <= Last; I++)
            		{
            			Items[I].FChecked = ListView_GetCheckState(Handle, Items[I].Index) != 0;
            		}
            	}
            }
		}
		
        /// <summary>
        /// This setter and the next five store a flag and rebuild the full set of extended styles,
        /// since ResetExStyles derives every extended style bit from the fields at once.
        /// </summary>
        internal void SetFlatScrollBars(bool Value)
		{

			if (FFlatScrollBars != Value)
			{
				FFlatScrollBars = Value;
				ResetExStyles();
			}
		}
		
        internal void SetFullDrag(bool Value)
		{

			if (FFullDrag != Value)
			{
				FFullDrag = Value;
				ResetExStyles();
			}
		}
		
        internal void SetGridLines(bool Value)
		{

			if (FGridLines != Value)
			{
				FGridLines = Value;
				ResetExStyles();
			}
		}
		
        internal void SetHotTrack(bool Value)
		{

			if (FHotTrack != Value)
			{
				FHotTrack = Value;
				ResetExStyles();
			}
		}
		
        internal void SetHotTrackStyles(TListHotTrackStyles Value)
		{

			if (FHotTrackStyles != Value)
			{
				FHotTrackStyles = Value;
				ResetExStyles();
			}
		}
		
        internal void SetRowSelect(bool Value)
		{

			if (FRowSelect != Value)
			{
				FRowSelect = Value;
				ResetExStyles();
			}
		}
		
        /// <summary>
        /// With a window the new value goes only to the native control and FHoverTime keeps its old
        /// value. Without one it is kept in FHoverTime for CreateWnd to apply.
        /// </summary>
        internal void SetHoverTime(int Value)
		{

			if (Value != HoverTime)
			{
				if (HandleAllocated())
					ListView_SetHoverTime(Handle, (uint)Value);
				else
					FHoverTime = Value;
			}
		}
		
        /// <summary>
        /// Rebuilds the extended style from the fields. Subitem images and info tips are always on,
        /// and each feature flag adds its bit. htHandPoint selects one-click activation; otherwise
        /// either underline style selects two-click activation. The underline bits are added
        /// independently of that choice.
        /// </summary>
        internal void ResetExStyles()
		{
uint ExStyle = default(uint);
Elrevia.Vcl.ImgList.TCustomImageList TempStyleImages = default(Elrevia.Vcl.ImgList.TCustomImageList);

			if (HandleAllocated())
			{
				TempStyleImages = null;
				// The state image list is taken off around the style change and put back
				// afterwards. Both assignments go through the StateImages setter, so the native
				// state list and, with Checkboxes on, the saved checks are handled there too.
				if (StateImages != null)
				{
					TempStyleImages = StateImages;
					StateImages = null;
				}
				ExStyle = LVS_EX_SUBITEMIMAGES | LVS_EX_INFOTIP;
				if (FCheckboxes) ExStyle |= LVS_EX_CHECKBOXES;
				if (FGridLines) ExStyle |= LVS_EX_GRIDLINES;
				if (FHotTrack) ExStyle |= LVS_EX_TRACKSELECT;
				if (FRowSelect) ExStyle |= LVS_EX_FULLROWSELECT;
				if (FFlatScrollBars) ExStyle |= LVS_EX_FLATSB;
				if (FFullDrag) ExStyle |= LVS_EX_HEADERDRAGDROP;
				if (FShowWorkAreas) ExStyle |= LVS_EX_MULTIWORKAREAS;
				if ((FHotTrackStyles & Elrevia.Vcl.ComCtrls.TListHotTrackStyles.htHandPoint) != 0) ExStyle |= LVS_EX_ONECLICKACTIVATE;
				else
					if ((FHotTrackStyles & (Elrevia.Vcl.ComCtrls.TListHotTrackStyles.htUnderlineCold| Elrevia.Vcl.ComCtrls.TListHotTrackStyles.htUnderlineHot)) != 0) ExStyle |= LVS_EX_TWOCLICKACTIVATE;
				if ((FHotTrackStyles & Elrevia.Vcl.ComCtrls.TListHotTrackStyles.htUnderlineHot) != 0) ExStyle |= LVS_EX_UNDERLINEHOT;
				if ((FHotTrackStyles & Elrevia.Vcl.ComCtrls.TListHotTrackStyles.htUnderlineCold) != 0) ExStyle |= LVS_EX_UNDERLINECOLD;
				ListView_SetExtendedListViewStyle(Handle, ExStyle);
				if (TempStyleImages != null) StateImages = TempStyleImages;
			}
		}
		
        /// <summary>
        /// True once WMParentNotify has captured the header window and until HeaderWndProc clears
        /// it on WM_NCDESTROY.
        /// </summary>
        internal bool ValidHeaderHandle()
		{
bool Result = default(bool);

			Result = FHeaderHandle != 0;

return Result;
		}
		
		/// <summary>
		/// Handles a left press before and after the default handling. FClicked and FDragIndex are
		/// reset first, so any FClicked value seen afterwards was set during base.WMLButtonDown.
		/// SetFocus runs first so the control owns the focus during the click.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_LBUTTONDOWN)]
        internal virtual void WMLButtonDown(ref Elrevia.Vcl.Messages.TWMMouse Message)
		{
Elrevia.Vcl.Classes.TShiftState ShiftState = default(Elrevia.Vcl.Classes.TShiftState);
Elrevia.Vcl.ComCtrls.TListItem ItemClicked = default(Elrevia.Vcl.ComCtrls.TListItem);
Elrevia.Vcl.Types.TPoint Point = default(Elrevia.Vcl.Types.TPoint);
Elrevia.Vcl.Types.TSmallPoint Mouse = default(Elrevia.Vcl.Types.TSmallPoint);

			SetFocus();
			ShiftState = Elrevia.Vcl.Forms.Unit.KeysToShiftState((ushort)Message.Keys);
			FClicked = false;
			FDragIndex = -1;
			base.WMLButtonDown(ref Message);
			// With automatic dragging, multi-select and no Shift or Ctrl, pressing on an already
			// selected item starts a non-immediate drag straight away. It then returns without the
			// button-up handling below.
			if ((DragMode == Elrevia.Vcl.Controls.TDragMode.dmAutomatic) && (MultiSelect) && ((ShiftState & Elrevia.Vcl.Classes.TShiftState.ssShift) == 0) && ((ShiftState & Elrevia.Vcl.Classes.TShiftState.ssCtrl) == 0) && (!FClicked))
			{
				ItemClicked = GetItemAt(Message.XPos, Message.YPos);
				if (ItemClicked?.Selected == true)
				{
					BeginDrag(false, -1);
					return;
				}
			}
			// When FClicked was set, a button-up at the current cursor position is produced. If no
			// drag started, it is sent to this control and FClicked is cleared. During a drag it
			// goes to the window that holds mouse capture.
			if (FClicked)
			{
				GetCursorPos(out Point);
				Mouse = PointToSmallPoint(ScreenToClient(Point));
				if (!Dragging())
				{
					Perform(WM_LBUTTONUP, 0, MakeLong((ushort)Mouse.X, (ushort)Mouse.Y));
					FClicked = false;
				}
				else
				Unit.SendMessage(GetCapture(), WM_LBUTTONUP, 0, MakeLong((ushort)Mouse.X, (ushort)Mouse.Y));
			}
			else
			if (DragMode == Elrevia.Vcl.Controls.TDragMode.dmAutomatic)
			{
				// Otherwise, with automatic dragging, a press on a selected item starts a drag
				// unless multi-select is on and Shift or Ctrl is held.
				if ((!MultiSelect) || ((ShiftState & Elrevia.Vcl.Classes.TShiftState.ssShift) == 0) && ((ShiftState & Elrevia.Vcl.Classes.TShiftState.ssCtrl) == 0))
				{
					ItemClicked = GetItemAt(Message.XPos, Message.YPos);
					if (ItemClicked?.Selected == true)
					BeginDrag(false, -1);
				}
			}
		}
		
		/// <summary>
		/// Runs the inherited notify handling, then acts only on notifications from the subclassed
		/// header window. Messages from any other child pass through untouched here.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_NOTIFY)]
        internal virtual void WMNotify(ref Elrevia.Vcl.CommCtrl.TWMNotifyLV Message)
		{
Elrevia.Vcl.CommCtrl.tagNMHEADER PHEADER = default(Elrevia.Vcl.CommCtrl.tagNMHEADER);
_HD_ITEM HDItem = default(_HD_ITEM);
Elrevia.Vcl.ComCtrls.TListColumn Column = default(Elrevia.Vcl.ComCtrls.TListColumn);
Elrevia.Vcl.Windows.tagNMHDR pnmh = default(Elrevia.Vcl.Windows.tagNMHDR);
_HD_HITTESTINFO HDHitTest = default(_HD_HITTESTINFO);
uint H = default(uint);
StringBuilder s = default(StringBuilder);
Elrevia.Vcl.Types.TPoint P = default(Elrevia.Vcl.Types.TPoint);

			var M = new Elrevia.Vcl.Messages.TWMNotify(Message.OriginalMessage);
			base.WMNotify(ref M);
			pnmh = Message.NMHdr;
			if (ValidHeaderHandle() && (pnmh.hwndFrom == FHeaderHandle))
			{
				switch (pnmh.code)
				{
					// At the end of a column resize, the width the header reports is clamped into
					// the column's range and written back into the header's item. For example,
					// MinWidth 50 and a drag to 30 gives 50. MaxWidth 120 and a drag to 200 gives
					// 120. A MaxWidth of 0 puts no upper limit on the width.
					case HDN_ENDTRACKW: case HDN_ENDTRACKA:
						PHEADER = Message.HDNotify;
						HDItem = (_HD_ITEM)Marshal.PtrToStructure(PHEADER.PItem, typeof(_HD_ITEM));
						if ((HDItem.Mask & HDI_WIDTH) != 0)
						{
							Column = GetColumnFromTag(PHEADER.Item);
							if ((int)Column.MinWidth >= HDItem.cxy)
								HDItem.cxy = (int)Column.MinWidth;
							else
							if (((int)Column.MaxWidth > 0) && ((int)Column.MaxWidth <= HDItem.cxy))
								HDItem.cxy = (int)Column.MaxWidth;
							Column.Width = (TWidth)HDItem.cxy;
						}
						// The header item is written back to the native pointer even when the
						// width bit was not set in its mask.
						Marshal.StructureToPtr((object)HDItem, PHEADER.PItem, false);
						Message.HDNotify = PHEADER;
						break;
					// Only flags the reorder. The new order is read on WM_CAPTURECHANGED in
					// HeaderWndProc, once the header has finished the drag.
					case HDN_ENDDRAG:
						FUpdatingColumnOrder = true;
						break;
					// Double-clicking a divider lets the native control size the column. The
					// resulting width is copied into the TListColumn. The control repaints only
					// when any control-level custom draw handler is assigned.
					case HDN_DIVIDERDBLCLICKA: case HDN_DIVIDERDBLCLICKW:
						PHEADER = Message.HDNotify;
						Column = GetColumnFromTag(PHEADER.Item);
						Column.Width = (TWidth)ListView_GetColumnWidth(Handle, PHEADER.Item);
						if (!IsCustomDrawn(TCustomDrawTarget.dtControl, TCustomDrawStage.cdPrePaint))
						{
							break;
						}
						Invalidate();
						break;
					// A right click is traced to the child window under the cursor. If its class
					// name is "SysHeader32", the header is hit-tested at that point, and
					// ColRightClick gets the column and point when the test succeeds.
					case NM_RCLICK:
						// GetMessagePos packs the screen position of the last message, x in the
						// low word and y in the high word.
						P = Elrevia.Vcl.Types.Unit.Point((ushort)GetMessagePos(), HiWord(GetMessagePos()));
						H = ChildWindowFromPoint(Handle, ScreenToClient(P));
						if ((H != 0) && (H != Handle))
						{
							s = new StringBuilder(80);
							s.Length = GetClassName(H, s, s.Capacity);
							if ((s.ToString() ?? "") == ("SysHeader32"))
							{
								HDHitTest.Point = ScreenToClient(P);
								object HitTestBox = HDHitTest;
								if (SendGetStructMessage(H, HDM_HITTEST, 1, ref HitTestBox, true) >= 0)
								{
									HDHitTest = (_HD_HITTESTINFO)HitTestBox;
									ColRightClick(GetColumnFromTag(HDHitTest.Item), HDHitTest.Point);
								}
							}
						}
						break;
				}

			}
		}
		
		/// <summary>
		/// Subclasses the header the first time a child window reports WM_CREATE. The handle and
		/// original procedure are saved, and FHeaderInstance, which calls HeaderWndProc, replaces
		/// that procedure. Later child creations are ignored while FHeaderHandle is non-zero.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_PARENTNOTIFY)]
        internal virtual void WMParentNotify(ref Elrevia.Vcl.Messages.TWMParentNotify Message)
		{
            if (Message.Event == WM_CREATE && FHeaderHandle == 0)
            {
                FHeaderHandle = Message.ChildWnd;
                FDefHeaderProc = new IntPtr(GetWindowLong(FHeaderHandle, GWL_WNDPROC));
                SetWindowLong(FHeaderHandle, GWL_WNDPROC, FLVInstances.FHeaderInstance);
            }
            base.WMParentNotify(ref Message);
		}
		
		/// <summary>
		/// After the normal paint, work area outlines are drawn when ShowWorkAreas is on and the
		/// view style's ordinal is below 2. For other view styles nothing is added.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_PAINT)]
        internal virtual void WMPaint(ref Elrevia.Vcl.Messages.TWMPaint Message)
		{
Elrevia.Vcl.ComCtrls.TViewStyle V = default(Elrevia.Vcl.ComCtrls.TViewStyle);

			base.WMPaint(ref Message);
			V = ViewStyle;
			if ((int)V < 2)
			{
				if (FShowWorkAreas)
				{
					DrawWorkAreas();
				}
			}
		}
		
		/// <summary>
		/// With themes enabled, the scroll position is compared before and after the default
		/// scroll. If it moved, the whole client area is invalidated and erased. Without themes the
		/// default handling alone runs.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_VSCROLL)]
        internal virtual void WMVScroll(ref Elrevia.Vcl.Messages.TWMScroll Message)
		{
int OldValue = default(int);
int NewValue = default(int);

			if (Elrevia.Vcl.Themes.Unit.ThemeServices().ThemesEnabled)
			{
				OldValue = GetScrollPos(Handle, SB_VERT);
				base.WMVScroll(ref Message);
				NewValue = GetScrollPos(Handle, SB_VERT);
				if (OldValue != NewValue)
				{
					InvalidateRect(Handle, IntPtr.Zero, true);
				}
			}
			else
			{
				base.WMVScroll(ref Message);
			}
		}
		
		/// <summary>
		/// Re-runs DoAutoSize whenever the window's size actually changed, with SWP_NOSIZE clear,
		/// and a handle exists. This is skipped while the component is being read from a stream.
		/// The inherited handler always runs afterwards.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_WINDOWPOSCHANGED)]
        internal virtual void WMWindowPosChanged(ref Elrevia.Vcl.Messages.TWMWindowPosMsg Message)
		{
			if (!((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csReading) != 0))
			if ((Message.WindowPos.flags & SWP_NOSIZE) == 0)
			{
				if (HandleAllocated())
					DoAutoSize();
			}
			base.WMWindowPosChanged(ref Message);
		}
		
		/// <summary>
		/// Owner-draw handler, active only when FCanvas exists. The device context state is saved,
		/// and the canvas is locked and pointed at the DC with this control's Font and Brush.
		/// Finally the canvas is detached and unlocked and the DC restored, even if drawing throws.
		/// Result 1 reports the item as drawn.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CN_DRAWITEM)]
        internal virtual void CNDrawItem(ref Elrevia.Vcl.Messages.TWMDrawItem Message)
		{
int SaveIndex = default(int);
Elrevia.Vcl.Windows.TOwnerDrawState State = default(Elrevia.Vcl.Windows.TOwnerDrawState);
Elrevia.Vcl.Windows.tagDRAWITEMSTRUCT DrawItemStruct = default(Elrevia.Vcl.Windows.tagDRAWITEMSTRUCT);

			if (FCanvas != null)
			{
				DrawItemStruct = Message.DrawItemStruct;
				State = (Elrevia.Vcl.Windows.TOwnerDrawState)(ushort)Elrevia.Delphi.System.Unit.SetConvert((ushort)DrawItemStruct.itemState, 2, 0, 2, 0);
				SaveIndex = SaveDC(DrawItemStruct.hDC);
				FCanvas.Lock();
				try
				{
					FCanvas.Handle = DrawItemStruct.hDC;
					FCanvas.Font = Font;
					FCanvas.Brush = Brush;
					// An itemID of uint.MaxValue names no item, so only the rectangle is filled.
					// Otherwise DrawItem gets the item at that index.
					if (DrawItemStruct.itemID == uint.MaxValue)
					{
						FCanvas.FillRect(DrawItemStruct.rcItem);
					}
					else
					{
						DrawItem(Items[(int)DrawItemStruct.itemID], DrawItemStruct.rcItem, State);
					}
				}
				finally
				{
					FCanvas.Handle = 0;
					FCanvas.Unlock();
					RestoreDC(DrawItemStruct.hDC, SaveIndex);
				}
				Message.Result = 1;
			}
		}
		
		/// <summary>
		/// With OnInfoTip assigned, the hint for the item under the cursor starts as its caption
		/// and may be changed by DoInfoTip. Its cursor rectangle is the item's bounds in screen
		/// coordinates, so the hint stays while the cursor remains over that item. It sits one
		/// cursor width and height past the old cursor rectangle's top-left and is no wider than
		/// the client area.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_HINTSHOW)]
        internal virtual void CMHintShow(ref Elrevia.Vcl.Controls.TCMHintInfo Message)
		{
Elrevia.Vcl.ComCtrls.TListItem Item = default(Elrevia.Vcl.ComCtrls.TListItem);
Elrevia.Vcl.Types.TPoint P = default(Elrevia.Vcl.Types.TPoint);
Elrevia.Vcl.Types.TRect R = default(Elrevia.Vcl.Types.TRect);
string InfoTip = default(string);
Elrevia.Vcl.Controls.THintInfo HintInfo = default(Elrevia.Vcl.Controls.THintInfo);
Elrevia.Vcl.Types.TRect T = default(Elrevia.Vcl.Types.TRect);

			if (FOnInfoTip != null)
			{
				Item = GetItemAt(Message.HintInfo.CursorPos.X, Message.HintInfo.CursorPos.Y);
				if (Item != null)
				{
					HintInfo = Message.HintInfo;
					InfoTip = Item.Caption;
					DoInfoTip(Item, ref InfoTip);
					R = Item.DisplayRect(TDisplayCode.drBounds);
					P = ClientToScreen(R.TopLeft);
					R.Top = P.Y;
					R.Left = P.X;
					P = ClientToScreen(R.BottomRight);
					R.Bottom = P.Y;
					R.Right = P.X;
					T = Message.HintInfo.CursorRect;
					HintInfo.CursorRect = R;
					HintInfo.HintStr = InfoTip;
					HintInfo.HintPos = Elrevia.Vcl.Types.Unit.Point(T.Left + GetSystemMetrics(SM_CXCURSOR), T.Top + GetSystemMetrics(SM_CYCURSOR));
					HintInfo.HintMaxWidth = ClientWidth;
					Message.HintInfo = HintInfo;
					Message.Result = 0;
				}
			}
			else
			{
				// Only without an OnInfoTip handler does the inherited hint handling run. With a
				// handler but no item under the cursor, the message is left unchanged.
				base.CMHintShow(ref Message);
			}
		}
		
		/// <summary>
		/// Outside design time the control takes focus first. When the message carries an invalid
		/// position and an item is selected, the menu is placed at the centre of that item's
		/// selection bounds, in screen coordinates, before the inherited handler runs.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_CONTEXTMENU)]
        internal virtual void WMContextMenu(ref Elrevia.Vcl.Messages.TWMContextMenu Message)
		{

			if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csDesigning) == 0) SetFocus();
			if (Elrevia.Vcl.Types.Unit.InvalidPoint(Message.Pos) && Selected != null)
			Message.Pos = PointToSmallPoint(ClientToScreen(Elrevia.Vcl.Types.Unit.CenterPoint(Selected.DisplayRect(TDisplayCode.drSelectBounds))));
			base.WMContextMenu(ref Message);
		}
		
		/// <summary>
		/// When linked to a static list action, the action's image list becomes SmallImages and its
		/// ItemIndex becomes the control's. With CheckDefaults true, images are copied only if
		/// SmallImages is unset, and the index only if an item is already selected.
		/// </summary>
		protected internal override void ActionChange(object Sender, bool CheckDefaults)
		{
			base.ActionChange(Sender, CheckDefaults);
			if (Sender is Elrevia.Vcl.ListActns.TStaticListAction)
			{
				var TempAction = Sender as Elrevia.Vcl.ListActns.TStaticListAction;
				if (!CheckDefaults || SmallImages == null)
				{
					SmallImages = TempAction.Images;
				}

				if (!CheckDefaults || (ItemIndex != -1))
				{
					ItemIndex = TempAction.ItemIndex;
				}
			}
		}
		
		/// <summary>
		/// Maps the native change mask to text, image or state and asks OnChanging, which can veto
		/// by setting Result to false. Any other mask value allows the change without raising the
		/// event.
		/// </summary>
		protected internal virtual bool CanChange(TListItem Item, int Change)
		{
bool Result = default(bool);
Elrevia.Vcl.ComCtrls.TItemChange CHG = default(Elrevia.Vcl.ComCtrls.TItemChange);

        Result = true;
        switch (Change)
        {
            case Elrevia.Vcl.CommCtrl.Unit.LVIF_TEXT:
                CHG = Elrevia.Vcl.ComCtrls.TItemChange.ctText;
                break;
            case Elrevia.Vcl.CommCtrl.Unit.LVIF_IMAGE:
                CHG = Elrevia.Vcl.ComCtrls.TItemChange.ctImage;
                break;
            case Elrevia.Vcl.CommCtrl.Unit.LVIF_STATE:
                CHG = Elrevia.Vcl.ComCtrls.TItemChange.ctState;
                break;
            default:
                return Result;
        }
        if (FOnChanging != null) FOnChanging(this, Item, CHG, ref Result);

return Result;
		}
		
		/// <summary>
		/// Returns true unless OnEditing sets Result to false for this item.
		/// </summary>
		protected internal virtual bool CanEdit(TListItem Item)
		{
bool Result = default(bool);

			Result = true;
			if (FOnEditing != null)
				FOnEditing(this, Item, ref Result);

return Result;
		}
		
		/// <summary>
		/// Same mapping as CanChange. OnChange is raised for text, image and state changes only;
		/// other mask values raise nothing.
		/// </summary>
		protected internal virtual void Change(TListItem Item, int Change)
		{
TItemChange CHG = default(Elrevia.Vcl.ComCtrls.TItemChange);

			switch (Change)
			{
				case LVIF_TEXT:  
					CHG = TItemChange.ctText;
					break;
				case LVIF_IMAGE:  
					CHG = TItemChange.ctImage;
					break;
				case LVIF_STATE:  
					CHG = TItemChange.ctState;
					break;
				default:  
					return;
			}
			if (FOnChange != null) FOnChange(this, Item, CHG);
		}
		
		/// <summary>
		/// When width scaling applies, every column width is scaled by M/D through MulDiv, which
		/// rounds the result. For example, a width of 100 with M = 120 and D = 96 becomes 125. The
		/// inherited scaling then handles the control itself.
		/// </summary>
		protected internal override void ChangeScale(int M, int D)
		{
int I = default(int);
int Last = default(int);

			if ((ScalingFlags & Elrevia.Vcl.Controls.TScalingFlags.sfWidth) != 0)
			{
				Last = Columns.Count-1;
				for (I = 0; I <= Last; I++)
				{
					Columns[I].Width = (TWidth)MulDiv((int)Columns[I].Width, M, D);
				}

			}

			base.ChangeScale(M, D);
		}
		
		protected internal virtual void ColClick(TListColumn Column)
		{
			if (FOnColumnClick != null) FOnColumnClick(this, Column);
		}
		
		protected internal virtual void ColRightClick(TListColumn Column, Elrevia.Vcl.Types.TPoint Point)
		{
			if (FOnColumnRightClick != null) FOnColumnRightClick(this, Column, Point);
		}
		
		/// <summary>
		/// Columns are visible only in report view.
		/// </summary>
		protected internal bool ColumnsShowing()
		{
			return ViewStyle == Elrevia.Vcl.ComCtrls.TViewStyle.vsReport;
		}
		
		/// <summary>
		/// Builds one TListItem owned by Items. OnCreateItemClass may swap in another class
		/// reference, and the item is then created through that class's factory method.
		/// </summary>
		protected internal virtual TListItem CreateListItem()
		{
TListItem Result = default(Elrevia.Vcl.ComCtrls.TListItem);
Elrevia.Delphi.System.TMetaClass ItemClass = default(TListItem.MetaTListItem);

            ItemClass = TListItem.MetaTListItem.Instance;
            if (FOnCreateItemClass != null) FOnCreateItemClass(this, ref ItemClass);
            Result = (ItemClass as TListItem.MetaTListItem).__n44d8890f883820620ec58307(Items) as TListItem;

return Result;
		}
		
		protected internal virtual TListItems CreateListItems()
		{
TListItems Result = default(Elrevia.Vcl.ComCtrls.TListItems);

			Result = new TListItems(this);

return Result;
		}
		
		/// <summary>
		/// Builds the window's creation style. Each property is looked up in a table indexed by its
		/// ordinal or by 0/1 for a boolean. The image lists are always shared with the control, and
		/// owner-data and owner-draw bits are added when set.
		/// </summary>
		protected internal override void CreateParams(ref Elrevia.Vcl.Controls.TCreateParams Params)
		{

			// The list view window class must be registered before the subclass in CreateSubClass
			// can be created.
			Elrevia.Vcl.ComCtrls.Unit.InitCommonControl(ICC_LISTVIEW_CLASSES);
			base.CreateParams(ref Params);
			CreateSubClass(ref Params, WC_LISTVIEW);
			Params.Style = Params.Style | WS_CLIPCHILDREN | Unit.LVViewStyles[(int)(System.Byte)ViewStyle] | Unit.LVBorderStyles[(int)(System.Byte)BorderStyle] | Unit.LVArrangements[(int)(System.Byte)IconOptions.Arrangement] | Unit.LVEditStyles[(ReadOnly ? 1 : 0)] | Unit.LVMultiSelections[(MultiSelect ? 1 : 0)] | Unit.LVHideSelections[(HideSelection ? 1 : 0)] | Unit.LVAutoArrange[(IconOptions.AutoArrange ? 1 : 0)] | Unit.LVWrapText[(IconOptions.WrapText ? 1 : 0)] | Unit.LVShowColumns[(ShowColumnHeaders ? 1 : 0)] | Unit.LVColumnClicks[(ColumnClick ? 1 : 0)] | LVS_SHAREIMAGELISTS;
			if (FOwnerData) Params.Style = Params.Style | LVS_OWNERDATA;
			if (FOwnerDraw) Params.Style = Params.Style | LVS_OWNERDRAWFIXED;
			// With Ctl3D on, new-style controls and a single border, the flat border is swapped
			// for a sunken client edge.
			if (Ctl3D && Elrevia.Vcl.Controls.Unit.NewStyleControls && (FBorderStyle == Elrevia.Vcl.Forms.TBorderStyle.bsSingle))
			{
				Params.Style = Params.Style & ~WS_BORDER;
				Params.ExStyle = Params.ExStyle | WS_EX_CLIENTEDGE;
			}
			// Clearing the redraw-on-resize class styles stops a full repaint every time the
			// window changes size.
			Params.WindowClass.style = Params.WindowClass.style & ~(CS_VREDRAW | CS_HREDRAW);
		}
		
		/// <summary>
		/// After the window exists, re-applies everything kept only in fields: extended styles,
		/// colours, allocation count and hover time. If DestroyWnd left a snapshot, it is read
		/// back, then the native columns, image list handles and auto-sized widths are set.
		/// DoAutoSize runs last, after the columns exist.
		/// </summary>
		protected internal override void CreateWnd()
		{
			base.CreateWnd();
			ResetExStyles();
			SetTextBkColor(Color);
			SetTextColor(Font.Color);
			SetAllocBy(AllocBy);
			HoverTime = FHoverTime;
			// Columns are cleared before reading because the snapshot contains them again.
			// FReading marks the read, and Items stays in an update block for its length.
			if (FMemStream != null)
			{
				Items.BeginUpdate();
				FReading = true;
				try
				{
					Columns.Clear();
					FMemStream.ReadComponent(this);
					FMemStream = null;
					// In owner-data mode the item count saved by DestroyWnd is restored, since the
					// items themselves were never stored.
					if (OwnerData) Items.Count = FOwnerDataCount;
					if (FCheckboxes) RestoreChecks();
					RestoreColumnOrder(this);
					// Assigning Font to itself re-applies the font after the read.
					Font = Font;
				}
				finally
				{
					Items.EndUpdate();
					FReading = false;
				}
			}

			Columns.UpdateCols();
			if (LargeImages != null && LargeImages.HandleAllocated())
			SetImageList(LargeImages.Handle, LVSIL_NORMAL);
			if (SmallImages != null && SmallImages.HandleAllocated())
			SetImageList(SmallImages.Handle, LVSIL_SMALL);
			if (StateImages != null && StateImages.HandleAllocated())
			SetImageList(StateImages.Handle, LVSIL_STATE);
			DoAutoSize();
		}
		
		/// <summary>
		/// Raises OnCustomDraw at the pre-paint stage only, then OnAdvancedCustomDraw at every
		/// stage. Both can clear Result, which starts true, and the advanced handler sees the value
		/// left by the plain one.
		/// </summary>
		protected internal virtual bool CustomDraw(Elrevia.Vcl.Types.TRect ARect, Elrevia.Vcl.ComCtrls.TCustomDrawStage Stage)
		{
bool Result = default(bool);

			Result = true;
			if (Stage == TCustomDrawStage.cdPrePaint)
				if (FOnCustomDraw != null) FOnCustomDraw(this, ARect, ref Result);
			if (FOnAdvancedCustomDraw != null) FOnAdvancedCustomDraw(this, ARect, Stage, ref Result);

return Result;
		}
		
		/// <summary>
		/// Item-level version of CustomDraw, following the same order and Result rules.
		/// </summary>
		protected internal virtual bool CustomDrawItem(TListItem Item, Elrevia.Vcl.ComCtrls.TCustomDrawState State, TCustomDrawStage Stage)
		{
bool Result = default(bool);

			Result = true;
			if (Stage == TCustomDrawStage.cdPrePaint)
				if (FOnCustomDrawItem != null) FOnCustomDrawItem(this, Item, State, ref Result);
			if (FOnAdvancedCustomDrawItem != null) FOnAdvancedCustomDrawItem(this, Item, State, Stage, ref Result);

return Result;
		}
		
		/// <summary>
		/// Sub-item version of CustomDraw, with the sub-item index passed to both handlers.
		/// </summary>
		protected internal virtual bool CustomDrawSubItem(TListItem Item, int SubItem, TCustomDrawState State, TCustomDrawStage Stage)
		{
bool Result = default(bool);

			Result = true;
			if (Stage == TCustomDrawStage.cdPrePaint)
				if (FOnCustomDrawSubItem != null) FOnCustomDrawSubItem(this, Item, SubItem, State, ref Result);
			if (FOnAdvancedCustomDrawSubItem != null) FOnAdvancedCustomDrawSubItem(this, Item, SubItem, State, Stage, ref Result);

return Result;
		}
		
		/// <summary>
		/// Raises OnDeletion and deletes the item once. FProcessedDeleting is set before
		/// Item.Delete, so a second call for the same item is ignored. A null item does nothing.
		/// </summary>
		protected internal virtual void Delete(TListItem Item)
		{

			if ((Item != null) && (!Item.FProcessedDeleting))
			{
				if (FOnDeletion != null) FOnDeletion(this, Item);
				Item.FProcessedDeleting = true;
				Item.Delete();
			}
		}
		
		/// <summary>
		/// Before the window goes away, the component is streamed into FMemStream and rewound, and
		/// the owner-data count is saved. With checkboxes on, the native check states are saved as
		/// well. All of this is read while the old window still exists, before base.DestroyWnd;
		/// CreateWnd reads it back.
		/// </summary>
		protected internal override void DestroyWnd()
		{

			if (FMemStream == null)
			{
				FMemStream = new TMemoryStream();
			}
			else
			{
				FMemStream.Size = 0L;
			}

            if (OwnerData) FOwnerDataCount = Items.Count;
			FMemStream.WriteComponent(this);
			FMemStream.Position = 0L;

			if (FCheckboxes)
			{
				SaveChecks();
			}

			base.DestroyWnd();
		}
		
		/// <summary>
		/// After the inherited end-of-drag, the drag image is finished and the remembered drop
		/// target is forgotten.
		/// </summary>
		protected internal override void DoEndDrag(object Target, int X, int Y)
		{
			base.DoEndDrag(Target, X, Y);
			FDragImage.EndDrag();
			FLastDropTarget = null;
		}
		
		/// <summary>
		/// Picks the dragged item: FDragIndex if set, otherwise the item under the cursor. It asks
		/// the native control for that item's drag image. FDragIndex is reset to -1 whether or not
		/// an item is found.
		/// </summary>
		protected internal override void DoStartDrag(ref Elrevia.Vcl.Controls.TDragObject DragObject)
		{
TListItem Item = default(Elrevia.Vcl.ComCtrls.TListItem);
int Value = default(int);
Elrevia.Vcl.Controls.TDragImageList DragImage = default(Elrevia.Vcl.Controls.TDragImageList);
Elrevia.Vcl.Types.TPoint Point = default(Elrevia.Vcl.Types.TPoint);
Elrevia.Vcl.Types.TPoint P = default(Elrevia.Vcl.Types.TPoint);
Elrevia.Vcl.Types.TRect R = default(Elrevia.Vcl.Types.TRect);

            base.DoStartDrag(ref DragObject);
            FLastDropTarget = null;
            GetCursorPos(out Point);
            Point = ScreenToClient(Point);
            if (FDragIndex != -1) Item = Items[FDragIndex]; else Item = null;
            FDragIndex = -1;
            if (Item == null) Item = GetItemAt(Point.X, Point.Y);
            P.X = 0;
            P.Y = 0;
            if (Item != null)
            {
                Value = ListView_CreateDragImage(Handle, Item.Index, ref P);
                if (Value != 0)
                {
                    DragImage = FDragImage;
                    DragImage.Handle = Value;
                    R = Item.DisplayRect(TDisplayCode.drBounds);
                    // The hotspot is the cursor's offset from the item's top-left. For example,
                    // cursor (50,30) over an item at (40,20) gives (10,10), so the image keeps its
                    // place under the cursor.
                    DragImage.SetDragImage(0, Point.X - R.Left, Point.Y - R.Top);
                }
            }
		}
		
		protected internal virtual void DoInfoTip(TListItem Item, ref string InfoTip)
		{
			if (FOnInfoTip != null)
				FOnInfoTip(this, Item, ref InfoTip);
		}
		
		/// <summary>
		/// Updates the canvas text flags, then lets OnDrawItem draw the item. Without a handler it
		/// fills the rectangle and writes the caption 2 pixels in from the left edge.
		/// </summary>
		protected internal virtual void DrawItem(TListItem Item, Elrevia.Vcl.Types.TRect Rect, Elrevia.Vcl.Windows.TOwnerDrawState State)
		{
			(FCanvas as Elrevia.Vcl.Controls.TControlCanvas).UpdateTextFlags();
			if (FOnDrawItem != null)
			{
				FOnDrawItem(this, Item, Rect, State);
			}
			else
			{
				FCanvas.FillRect(Rect);
				FCanvas.TextOut(Rect.Left + 2, Rect.Top, Item.Caption);
			}
		}

        /// <summary>
        /// Reads the edited text and resolves the item through GetItem. OnEdited may change the
        /// text, and the result becomes the item's caption. A zero text pointer gives a null S.
        /// </summary>
        protected internal virtual void Edit(tagLVITEM Item)
		{
Elrevia.Vcl.ComCtrls.TListItem ite = default(Elrevia.Vcl.ComCtrls.TListItem);
string S = default(string);

            S = Marshal.PtrToStringAuto(Item.pszText);
            ite = GetItem(Item);
            if (FOnEdited != null)
            {
            	FOnEdited(this, ite, ref S);
            }
            if (ite != null)
            {
            	ite.Caption = S;
            }
		}
		
		/// <summary>
		/// Mouse-up is dropped only when FClicked is set and the point is over no item. In every
		/// other case the inherited handling runs.
		/// </summary>
		protected internal override void MouseUp(Elrevia.Vcl.Controls.TMouseButton Button, Elrevia.Vcl.Classes.TShiftState Shift, int X, int Y)
		{
			if ((GetItemAt(X, Y) != null) || (!FClicked))
				base.MouseUp(Button, Shift, X, Y);
		}
		
		/// <summary>
		/// Owner-data hook. It returns true only when an OnData handler was there to fill the item.
		/// </summary>
		protected internal virtual bool OwnerDataFetch(TListItem Item, Elrevia.Vcl.ComCtrls.TItemRequest Request)
		{
bool Result = default(bool);

			Result = false;
			if (FOnData != null)
            {
                FOnData(this, Item);
                Result = true;
            }

return Result;
		}
		
		/// <summary>
		/// Returns the index OnDataFind reports, or -1 when no handler is assigned or it reports
		/// nothing.
		/// </summary>
		protected internal virtual int OwnerDataFind(TItemFind Find, string FindString, Elrevia.Vcl.Types.TPoint FindPosition, object FindData, int StartIndex, TSearchDirection Direction, bool Wrap)
		{
int Result = default(int);

			Result = -1;
			if (FOnDataFind != null)
            FOnDataFind(this, Find, FindString, FindPosition, FindData, StartIndex, Direction, Wrap, ref Result);

return Result;
		}
		
		/// <summary>
		/// Tells OnDataHint which index range the control is about to need. Returns whether a
		/// handler received it.
		/// </summary>
		protected internal virtual bool OwnerDataHint(int StartIndex, int EndIndex)
		{
bool Result = default(bool);

			Result = false;
			if (FOnDataHint != null)
            {
                FOnDataHint(this, StartIndex, EndIndex);
                Result = true;
            }

return Result;
		}
		
		/// <summary>
		/// Reports a state change across an index range to OnDataStateChange. Returns whether a
		/// handler received it.
		/// </summary>
		protected internal virtual bool OwnerDataStateChange(int StartIndex, int EndIndex, Elrevia.Vcl.ComCtrls.TItemStates OldState, Elrevia.Vcl.ComCtrls.TItemStates NewState)
		{
bool Result = default(bool);

			Result = false;
			if (FOnDataStateChange != null)
            {
                FOnDataStateChange(this, StartIndex, EndIndex, OldState, NewState);
                Result = true;
            }

return Result;
		}
		
		[return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Vcl.Controls.TControlActionLinkClass))]
		protected internal override Elrevia.Vcl.Controls.TControlActionLink.MetaTControlActionLink GetActionLinkClass()
		{
return TListViewActionLink.MetaTListViewActionLink.Instance;
		}
		
		protected internal int GetItemIndex(TListItem Value)
		{
int Result = default(int);
int I = default(int);
int Last = default(int);

			Result = -1;
			Last = Items.Count-1;
			for (I = 0; I <= Last; I++)
			{
				if (object.Equals(Items[I], Value))
				{
					break;
				}
			}

			if (I < Items.Count) Result = I;

return Result;
		}
		
		/// <summary>
		/// Index of the first selected item, or -1 when nothing is selected.
		/// </summary>
		protected internal override int GetItemIndex()
		{
int Result = default(int);

			Result = -1;
			if (Selected != null)
			Result = Selected.Index;

return Result;
		}
		
		protected internal override int GetSelCount()
		{
int Result = default(int);

			Result = (int)ListView_GetSelectedCount(Handle);

return Result;
		}
		
		protected internal virtual void InsertItem(TListItem Item)
		{
			if (FOnInsert != null)
				FOnInsert(this, Item);
		}
		
		/// <summary>
		/// Tells the drawing code which custom-draw levels have handlers. At pre-paint a target
		/// counts as drawn if it or any finer level has a plain or advanced handler; the control
		/// counts item and sub-item handlers, and an item counts sub-item handlers. At other stages
		/// only advanced handlers count.
		/// </summary>
		protected internal virtual bool IsCustomDrawn(TCustomDrawTarget Target, TCustomDrawStage Stage)
		{
bool Result = default(bool);

			if (Stage == Elrevia.Vcl.ComCtrls.TCustomDrawStage.cdPrePaint)
			{
				if (Target == Elrevia.Vcl.ComCtrls.TCustomDrawTarget.dtSubItem)
					Result = FOnCustomDrawSubItem != null || FOnAdvancedCustomDrawSubItem != null;
				else
					if (Target == Elrevia.Vcl.ComCtrls.TCustomDrawTarget.dtItem)
						Result = FOnCustomDrawItem != null || FOnAdvancedCustomDrawItem != null || FOnCustomDrawSubItem != null || FOnAdvancedCustomDrawSubItem != null;
					else
						Result = FOnCustomDraw != null || FOnAdvancedCustomDraw != null || FOnCustomDrawItem != null || FOnAdvancedCustomDrawItem != null || FOnCustomDrawSubItem != null || FOnAdvancedCustomDrawSubItem != null;
			}
			else
			{
				if (Target == Elrevia.Vcl.ComCtrls.TCustomDrawTarget.dtSubItem)
					Result = FOnAdvancedCustomDrawSubItem != null;
				else
					if (Target == Elrevia.Vcl.ComCtrls.TCustomDrawTarget.dtItem)
						Result = FOnAdvancedCustomDrawItem != null || FOnAdvancedCustomDrawSubItem != null;
					else
						Result = FOnAdvancedCustomDraw != null || FOnAdvancedCustomDrawItem != null || FOnAdvancedCustomDrawSubItem != null;
			}

return Result;
		}

        /// <summary>
        /// When a linked image list component is removed, the matching property is set to null.
        /// That goes through its setter, so the change link is dropped and the native slot cleared.
        /// </summary>
        protected internal override void Notification(System.ComponentModel.Component AComponent, Elrevia.Vcl.Classes.TOperation Operation)
		{
			base.Notification(AComponent, Operation);
			if (Operation == Elrevia.Vcl.Classes.TOperation.opRemove)
			{
				if (object.Equals(AComponent, LargeImages))
					LargeImages = null;
				if (object.Equals(AComponent, SmallImages))
					SmallImages = null;
				if (object.Equals(AComponent, StateImages))
					StateImages = null;
			}
		}
		
		/// <summary>
		/// A negative value deselects the first selected item only. Any other value selects the
		/// item at that index, which must exist in Items.
		/// </summary>
		protected internal override void SetItemIndex(int Value)
		{

			if (Value < 0)
			{
				if (Selected != null) Selected.Selected = false;
			}
			else
			Items[Value].Selected = true;
		}
		
		/// <summary>
		/// Multi-selection is a create-time style, so a change recreates the window.
		/// </summary>
		protected internal override void SetMultiSelect(bool Value)
		{

			if (Value != MultiSelect)
			{
				FMultiSelect = Value;
				RecreateWnd();
			}
		}
		
		/// <summary>
		/// Changes the view without recreating the window. The view bits inside LVS_TYPEMASK are
		/// replaced in the window style and the columns are updated. Icon views are then
		/// re-arranged, aligned to the top when the arrangement ordinal is 0 and to the left
		/// otherwise.
		/// </summary>
		protected internal virtual void SetViewStyle(Elrevia.Vcl.ComCtrls.TViewStyle Value)
		{
int NewStyle = default(int);

			if (Value != FViewStyle)
			{
				FViewStyle = Value;
				if (HandleAllocated())
				{
					NewStyle = GetWindowLong(Handle, GWL_STYLE);
					NewStyle &= ~LVS_TYPEMASK;
					NewStyle = NewStyle | (int)Unit.LVViewStyles[(int)(System.Byte)FViewStyle];
					SetWindowLong(Handle, GWL_STYLE, NewStyle);
					UpdateColumns();
					switch (ViewStyle)
					{
						case Elrevia.Vcl.ComCtrls.TViewStyle.vsIcon: case Elrevia.Vcl.ComCtrls.TViewStyle.vsSmallIcon:
							if ((int)IconOptions.Arrangement == 0)
								Arrange(TListArrangement.arAlignTop);
							else
								Arrange(TListArrangement.arAlignLeft);
							break;
					}
				}
			}
		}
		
		/// <summary>
		/// Writes one column's format, caption, image and width to the native column at its
		/// FOrderTag. The caption is copied to unmanaged memory and freed in the finally block
		/// after the call.
		/// </summary>
		protected internal void UpdateColumn(int AnIndex)
		{
TListColumn Column = default(Elrevia.Vcl.ComCtrls.TListColumn);
TAlignment A = default(Elrevia.Vcl.Classes.TAlignment);
tagLVCOLUMN LVColumn = default(Elrevia.Vcl.CommCtrl.tagLVCOLUMN);

			if (HandleAllocated())
			{
				Column = Columns[AnIndex];
				LVColumn.mask = LVCF_FMT | LVCF_TEXT | LVCF_IMAGE;
				LVColumn.iImage = Column.FImageIndex;
				LVColumn.pszText = Marshal.StringToHGlobalAuto(Column.Caption);
				try
				{
					A = Column.Alignment;
					// The column at index 0 is always sent left-aligned. Other columns take their
					// alignment from the table, using its right-to-left row when the control uses
					// right-to-left alignment.
					if (Column.Index != 0)
						LVColumn.fmt = Unit.LVIAlignment[UseRightToLeftAlignment() ? 1 : 0, (int)(System.Byte)A];
					else
						LVColumn.fmt = LVCFMT_LEFT;
					// An image index of -1 drops the image flag from the mask; any other index
					// adds the image format bits.
					if (Column.FImageIndex != -1)
						LVColumn.fmt = LVColumn.fmt | LVCFMT_COL_HAS_IMAGES | LVCFMT_IMAGE;
					else
						LVColumn.mask = LVColumn.mask & ~(uint)LVCF_IMAGE;
					// A WidthType above -1 is a fixed pixel width sent with the column. Otherwise
					// the WidthType value is applied afterwards through ListView_SetColumnWidth:
					// for list view as column -1, and in report view only when not owner-data.
					if ((int)Column.WidthType > -1)
					{
						LVColumn.mask = LVColumn.mask | LVCF_WIDTH;
						LVColumn.cx = (int)Column.FWidth;
						ListView_SetColumn(Handle, Columns[AnIndex].FOrderTag, LVColumn);
					}
					else
					{
						ListView_SetColumn(Handle, Columns[AnIndex].FOrderTag, LVColumn);
						if (ViewStyle == Elrevia.Vcl.ComCtrls.TViewStyle.vsList)
							ListView_SetColumnWidth(Handle, -1, (int)Column.WidthType);
						else
						if ((ViewStyle == Elrevia.Vcl.ComCtrls.TViewStyle.vsReport) && (!OwnerData))
							ListView_SetColumnWidth(Handle, Columns[AnIndex].FOrderTag, (int)Column.WidthType);
					}
				}
				finally
				{
					Marshal.FreeHGlobal(LVColumn.pszText);
				}
			}
		}
		
		/// <summary>
		/// Re-sends every column, but only with a window and not while a header reorder is waiting
		/// to be read back.
		/// </summary>
		protected internal void UpdateColumns()
		{
int I = default(int);
int Last = default(int);

			if (HandleAllocated() && !FUpdatingColumnOrder)
			{
				Last = Columns.Count-1;
				for (I = 0; I <= Last; I++)
				{
					UpdateColumn(I);
				}

			}
		}
		
		/// <summary>
		/// At run time, a left press or double click with automatic dragging and no drag under way
		/// is handed to a child control if it is one of its messages. Otherwise it is dispatched
		/// straight to the message methods, such as WMLButtonDown, with csLButtonDown set. This
		/// path skips base.WndProc.
		/// </summary>
		protected internal override void WndProc(ref Elrevia.Vcl.Messages.TMessage Message)
		{

			if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csDesigning) == 0)
			{
				if (((Message.Msg == WM_LBUTTONDOWN) || (Message.Msg == WM_LBUTTONDBLCLK)))
				{
					if ((!Dragging()) && (DragMode == Elrevia.Vcl.Controls.TDragMode.dmAutomatic))
					{
						var M = new TWMMouse(Message);
						if (IsControlMouseMsg(ref M))
						{
							return;
						}

						ControlState = ControlState | Elrevia.Vcl.Controls.TControlState.csLButtonDown;
						object Dispatched = Message;
						Dispatch(ref Dispatched);
						Message = Dispatched as TMessage;
						return;
					}
				}
			}
			// While Items.FNoRedraw is set, WM_PAINT and WM_ERASEBKGND are dropped. Every other
			// message goes to the inherited procedure.
			if ((Message.Msg != WM_PAINT) && (Message.Msg != WM_ERASEBKGND) || (!Items.FNoRedraw))
			{
				base.WndProc(ref Message);
			}

		}
		
        protected internal Elrevia.Vcl.Forms.TBorderStyle BorderStyle
        {
			get
			{
				return FBorderStyle;
			}

			set
			{
SetBorderStyle(value);
			}
		}
		
        protected internal TListColumns Columns
        {
			get
			{
				return FListColumns;
			}

			set
			{
SetListColumns(value);
			}
		}
		
        protected internal bool ColumnClick
        {
			get
			{
				return FColumnClick;
			}

			set
			{
SetColumnClick(value);
			}
		}
		
        protected internal bool ReadOnly
        {
			get
			{
				return FReadOnly;
			}

			set
			{
SetReadOnly(value);
			}
		}
		
        protected internal bool HideSelection
        {
			get
			{
				return FHideSelection;
			}

			set
			{
SetHideSelection(value);
			}
		}
		
        protected internal TIconOptions IconOptions
        {
			get
			{
				return FIconOptions;
			}

			set
			{
SetIconOptions(value);
			}
		}
		
        protected internal TListItems Items
        {
			get
			{
				return FListItems;
			}
			set
			{
SetItems(value);
			}
		}

		/// <summary>
		/// Streaming rule for Items, decided by AreItemsStored.
		/// </summary>
		protected internal bool stored_Items() => AreItemsStored();
        protected internal int AllocBy
        {
			get
			{
				return FAllocBy;
			}

			set
			{
SetAllocBy(value);
			}
		}
		
        protected internal int HoverTime
        {
			get
			{
				return GetHoverTime();
			}

			set
			{
SetHoverTime(value);
			}
		}
		
        protected internal Elrevia.Vcl.ImgList.TCustomImageList LargeImages
        {
			get
			{
				return FLargeImages;
			}

			set
			{
SetLargeImages(value);
			}
		}
		
        protected internal bool MultiSelect
        {
			get
			{
				return FMultiSelect;
			}

			set
			{
SetMultiSelect(value);
			}
		}
		
        protected internal bool OwnerData
        {
			get
			{
				return FOwnerData;
			}

			set
			{
SetOwnerData(value);
			}
		}
		
        protected internal bool OwnerDraw
        {
			get
			{
				return FOwnerDraw;
			}

			set
			{
SetOwnerDraw(value);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVAdvancedCustomDrawEvent get_OnAdvancedCustomDraw() { return FOnAdvancedCustomDraw; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnAdvancedCustomDraw(Elrevia.Vcl.ComCtrls.TLVAdvancedCustomDrawEvent Value) { FOnAdvancedCustomDraw = Value; }
		
		/// <summary>
		/// Each On* event here holds at most one delegate. Adding replaces the current handler, and
		/// removing clears it only when the same delegate is passed. The accessors are
		/// synchronized.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
        protected internal event TLVAdvancedCustomDrawEvent OnAdvancedCustomDraw
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnAdvancedCustomDraw(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnAdvancedCustomDraw() == value)
				set_OnAdvancedCustomDraw(null);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVAdvancedCustomDrawItemEvent get_OnAdvancedCustomDrawItem() { return FOnAdvancedCustomDrawItem; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnAdvancedCustomDrawItem(Elrevia.Vcl.ComCtrls.TLVAdvancedCustomDrawItemEvent Value) { FOnAdvancedCustomDrawItem = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event TLVAdvancedCustomDrawItemEvent OnAdvancedCustomDrawItem
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnAdvancedCustomDrawItem(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnAdvancedCustomDrawItem() == value)
				set_OnAdvancedCustomDrawItem(null);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVAdvancedCustomDrawSubItemEvent get_OnAdvancedCustomDrawSubItem() { return FOnAdvancedCustomDrawSubItem; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnAdvancedCustomDrawSubItem(Elrevia.Vcl.ComCtrls.TLVAdvancedCustomDrawSubItemEvent Value) { FOnAdvancedCustomDrawSubItem = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event TLVAdvancedCustomDrawSubItemEvent OnAdvancedCustomDrawSubItem
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnAdvancedCustomDrawSubItem(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnAdvancedCustomDrawSubItem() == value)
				set_OnAdvancedCustomDrawSubItem(null);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVChangeEvent get_OnChange() { return FOnChange; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnChange(Elrevia.Vcl.ComCtrls.TLVChangeEvent Value) { FOnChange = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event Elrevia.Vcl.ComCtrls.TLVChangeEvent OnChange
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnChange(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnChange() == value)
				set_OnChange(null);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVChangingEvent get_OnChanging() { return FOnChanging; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnChanging(Elrevia.Vcl.ComCtrls.TLVChangingEvent Value) { FOnChanging = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event TLVChangingEvent OnChanging
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnChanging(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnChanging() == value)
				set_OnChanging(null);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        protected internal Elrevia.Vcl.ComCtrls.TLVColumnClickEvent get_OnColumnClick() { return FOnColumnClick; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnColumnClick(Elrevia.Vcl.ComCtrls.TLVColumnClickEvent Value) { FOnColumnClick = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event TLVColumnClickEvent OnColumnClick
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnColumnClick(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnColumnClick() == value)
				set_OnColumnClick(null);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.Classes.TNotifyEvent get_OnColumnDragged() { return FOnColumnDragged; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnColumnDragged(Elrevia.Vcl.Classes.TNotifyEvent Value) { FOnColumnDragged = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event Elrevia.Vcl.Classes.TNotifyEvent OnColumnDragged
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnColumnDragged(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnColumnDragged() == value)
				set_OnColumnDragged(null);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVColumnRClickEvent get_OnColumnRightClick() { return FOnColumnRightClick; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnColumnRightClick(Elrevia.Vcl.ComCtrls.TLVColumnRClickEvent Value) { FOnColumnRightClick = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event TLVColumnRClickEvent OnColumnRightClick
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnColumnRightClick(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnColumnRightClick() == value)
				set_OnColumnRightClick(null);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVCompareEvent get_OnCompare() { return FOnCompare; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnCompare(Elrevia.Vcl.ComCtrls.TLVCompareEvent Value) { FOnCompare = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event TLVCompareEvent OnCompare
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnCompare(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnCompare() == value)
				set_OnCompare(null);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVCustomDrawEvent get_OnCustomDraw() { return FOnCustomDraw; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnCustomDraw(Elrevia.Vcl.ComCtrls.TLVCustomDrawEvent Value) { FOnCustomDraw = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event TLVCustomDrawEvent OnCustomDraw
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnCustomDraw(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnCustomDraw() == value)
				set_OnCustomDraw(null);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVCustomDrawItemEvent get_OnCustomDrawItem() { return FOnCustomDrawItem; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnCustomDrawItem(Elrevia.Vcl.ComCtrls.TLVCustomDrawItemEvent Value) { FOnCustomDrawItem = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event TLVCustomDrawItemEvent OnCustomDrawItem
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnCustomDrawItem(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnCustomDrawItem() == value)
				set_OnCustomDrawItem(null);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVCustomDrawSubItemEvent get_OnCustomDrawSubItem() { return FOnCustomDrawSubItem; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnCustomDrawSubItem(Elrevia.Vcl.ComCtrls.TLVCustomDrawSubItemEvent Value) { FOnCustomDrawSubItem = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event TLVCustomDrawSubItemEvent OnCustomDrawSubItem
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnCustomDrawSubItem(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnCustomDrawSubItem() == value)
				set_OnCustomDrawSubItem(null);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVOwnerDataEvent get_OnData() { return FOnData; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnData(Elrevia.Vcl.ComCtrls.TLVOwnerDataEvent Value) { FOnData = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event TLVOwnerDataEvent OnData
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnData(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnData() == value)
				set_OnData(null);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVOwnerDataFindEvent get_OnDataFind() { return FOnDataFind; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnDataFind(Elrevia.Vcl.ComCtrls.TLVOwnerDataFindEvent Value) { FOnDataFind = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event TLVOwnerDataFindEvent OnDataFind
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnDataFind(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnDataFind() == value)
				set_OnDataFind(null);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVOwnerDataHintEvent get_OnDataHint() { return FOnDataHint; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnDataHint(Elrevia.Vcl.ComCtrls.TLVOwnerDataHintEvent Value) { FOnDataHint = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event TLVOwnerDataHintEvent OnDataHint
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnDataHint(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnDataHint() == value)
				set_OnDataHint(null);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVOwnerDataStateChangeEvent get_OnDataStateChange() { return FOnDataStateChange; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnDataStateChange(Elrevia.Vcl.ComCtrls.TLVOwnerDataStateChangeEvent Value) { FOnDataStateChange = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event TLVOwnerDataStateChangeEvent OnDataStateChange
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnDataStateChange(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnDataStateChange() == value)
				set_OnDataStateChange(null);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVDeletedEvent get_OnDeletion() { return FOnDeletion; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnDeletion(Elrevia.Vcl.ComCtrls.TLVDeletedEvent Value) { FOnDeletion = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event TLVDeletedEvent OnDeletion
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnDeletion(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnDeletion() == value)
				set_OnDeletion(null);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVDrawItemEvent get_OnDrawItem() { return FOnDrawItem; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnDrawItem(Elrevia.Vcl.ComCtrls.TLVDrawItemEvent Value) { FOnDrawItem = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event TLVDrawItemEvent OnDrawItem
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnDrawItem(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnDrawItem() == value)
				set_OnDrawItem(null);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVEditedEvent get_OnEdited() { return FOnEdited; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnEdited(Elrevia.Vcl.ComCtrls.TLVEditedEvent Value) { FOnEdited = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event TLVEditedEvent OnEdited
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnEdited(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnEdited() == value)
				set_OnEdited(null);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVEditingEvent get_OnEditing() { return FOnEditing; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnEditing(Elrevia.Vcl.ComCtrls.TLVEditingEvent Value) { FOnEditing = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event TLVEditingEvent OnEditing
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnEditing(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnEditing() == value)
				set_OnEditing(null);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVInfoTipEvent get_OnInfoTip() { return FOnInfoTip; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnInfoTip(Elrevia.Vcl.ComCtrls.TLVInfoTipEvent Value) { FOnInfoTip = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event TLVInfoTipEvent OnInfoTip
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnInfoTip(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnInfoTip() == value)
				set_OnInfoTip(null);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVDeletedEvent get_OnInsert() { return FOnInsert; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnInsert(Elrevia.Vcl.ComCtrls.TLVDeletedEvent Value) { FOnInsert = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event TLVDeletedEvent OnInsert
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnInsert(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnInsert() == value)
				set_OnInsert(null);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVNotifyEvent get_OnGetImageIndex() { return FOnGetImageIndex; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnGetImageIndex(Elrevia.Vcl.ComCtrls.TLVNotifyEvent Value) { FOnGetImageIndex = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event TLVNotifyEvent OnGetImageIndex
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnGetImageIndex(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnGetImageIndex() == value)
				set_OnGetImageIndex(null);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVSubItemImageEvent get_OnGetSubItemImage() { return FOnGetSubItemImage; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnGetSubItemImage(Elrevia.Vcl.ComCtrls.TLVSubItemImageEvent Value) { FOnGetSubItemImage = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event TLVSubItemImageEvent OnGetSubItemImage
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnGetSubItemImage(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnGetSubItemImage() == value)
				set_OnGetSubItemImage(null);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVSelectItemEvent get_OnSelectItem() { return FOnSelectItem; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnSelectItem(Elrevia.Vcl.ComCtrls.TLVSelectItemEvent Value) { FOnSelectItem = Value; }
		
		[System.ComponentModel.Browsable(false)]
        protected internal event TLVSelectItemEvent OnSelectItem
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnSelectItem(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnSelectItem() == value)
				set_OnSelectItem(null);
			}
		}
		
        protected internal bool ShowColumnHeaders
        {
			get
			{
				return FShowColumnHeaders;
			}

			set
			{
SetColumnHeaders(value);
			}
		}
		
        protected internal bool ShowWorkAreas
        {
			get
			{
				return FShowWorkAreas;
			}

			set
			{
SetShowWorkAreas(value);
			}
		}
		
        protected internal Elrevia.Vcl.ImgList.TCustomImageList SmallImages
        {
			get
			{
				return FSmallImages;
			}

			set
			{
SetSmallImages(value);
			}
		}
		
        protected internal TSortType SortType
        {
			get
			{
				return FSortType;
			}

			set
			{
SetSortType(value);
			}
		}
		
        protected internal Elrevia.Vcl.ImgList.TCustomImageList StateImages
        {
			get
			{
				return FStateImages;
			}

			set
			{
SetStateImages(value);
			}
		}
		
        protected internal TViewStyle ViewStyle
        {
			get
			{
				return FViewStyle;
			}

			set
			{
SetViewStyle(value);
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal Elrevia.Vcl.ComCtrls.TLVCreateItemClassEvent get_OnCreateItemClass() { return FOnCreateItemClass; }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal void set_OnCreateItemClass(Elrevia.Vcl.ComCtrls.TLVCreateItemClassEvent Value) { FOnCreateItemClass = Value; }
		
        [System.ComponentModel.Browsable(false)]
        protected internal event TLVCreateItemClassEvent OnCreateItemClass
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnCreateItemClass(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnCreateItemClass() == value)
				set_OnCreateItemClass(null);
			}
		}
		
		/// <summary>
		/// Replaces the columns with those stored in FColStream, skipping the leading value before
		/// the collection. The stream is dropped afterwards. It does nothing when no stream is
		/// pending.
		/// </summary>
		private static void RestoreColumnOrder(TCustomListView Self)
		{
Elrevia.Vcl.Classes.TReader Reader = default(Elrevia.Vcl.Classes.TReader);

			if (Self.FColStream != null)
			{
				Self.Columns.Clear();
				Reader = new Elrevia.Vcl.Classes.TReader(Self.FColStream, 1024);
				try
				{
					Reader.ReadValue();
					Reader.ReadCollection(Self.Columns);
				}
				finally
				{
					Reader.Free();
				}
				Self.FColStream = null;
			}
		}
		
		private static void UpdateColumnOrder(TCustomListView Self)
		{
int I = default(int);
int Last = default(int);
int[] ColumnOrder = default(int[]);

			ColumnOrder = new int[Self.Columns.Count];
			ListView_GetColumnOrderArray(Self.Handle, Self.Columns.Count, ref ColumnOrder);
			Self.FListColumns.BeginUpdate();
			try
			{
				Last = Self.FListColumns.Count - 1;
				for (I = 0; I <= Last; I++)
				{
					Self.GetColumnFromTag(ColumnOrder[I]).Index = I;
				}
				if (Self.FOnColumnDragged != null) Self.FOnColumnDragged(Self);
			}
			finally
			{
				Self.FListColumns.EndUpdate();
				Self.FUpdatingColumnOrder = false;
			}
		}
		
		/// <summary>
		/// Converts a native item mask into a set of requests, one flag per mask bit among text,
		/// image, param, state and indent.
		/// </summary>
		private static TItemRequest LVIToItemRequest(int Mask)
		{
TItemRequest Result = default(TItemRequest);

			if ((Mask & LVIF_TEXT) != 0) Result |= TItemRequest.irText;
			if ((Mask & LVIF_IMAGE) != 0) Result |= TItemRequest.irImage;
			if ((Mask & LVIF_PARAM) != 0) Result |= TItemRequest.irParam;
			if ((Mask & LVIF_STATE) != 0) Result |= TItemRequest.irState;
			if ((Mask & LVIF_INDENT) != 0) Result |= TItemRequest.irIndent;

return Result;
		}
		
		/// <summary>
		/// Picks one find kind, checking param, partial, exact string and nearest point in that
		/// order. A flags value with none of these bits maps to ifData.
		/// </summary>
		private static TItemFind LVFindFlagsToItemFind(int Flags)
		{
			if ((Flags & LVFI_PARAM) != 0)
				return TItemFind.ifData;
			else if ((Flags & LVFI_PARTIAL) != 0)
				return TItemFind.ifPartialString;
			else if ((Flags & LVFI_STRING) != 0)
				return TItemFind.ifExactString;
			else if ((Flags & LVFI_NEARESTXY) != 0)
				return TItemFind.ifNearest;
			else
				return TItemFind.ifData;
		}
		
		/// <summary>
		/// Converts native item state bits into TItemStates, covering activating, cut,
		/// drop-highlighted, focused and selected.
		/// </summary>
		private static TItemStates LVStateToItemStates(int State)
		{
TItemStates Result = default(TItemStates);

			if ((State & LVIS_ACTIVATING) != 0) Result |= TItemStates.isActivating;
			if ((State & LVIS_CUT) != 0) Result |= TItemStates.isCut;
			if ((State & LVIS_DROPHILITED) != 0) Result |= TItemStates.isDropHilited;
			if ((State & LVIS_FOCUSED) != 0) Result |= TItemStates.isFocused;
			if ((State & LVIS_SELECTED) != 0) Result |= TItemStates.isSelected;

return Result;
		}
		
		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		[System.CLSCompliant(false)]
    public class MetaTCustomListView : Elrevia.Vcl.Controls.TCustomMultiSelectListControl.MetaTCustomMultiSelectListControl
    {
		public static TCustomListView.MetaTCustomListView Instance;
		public MetaTCustomListView()
		{
			FInstanceTypeHandle = typeof(TCustomListView).TypeHandle;
			FClassParent = Elrevia.Vcl.Controls.TCustomMultiSelectListControl.MetaTCustomMultiSelectListControl.Instance;
		}
		static MetaTCustomListView()
		{
			Instance = new TCustomListView.MetaTCustomListView();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCustomListView).TypeHandle);
		}
		public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
		{
			return new TCustomListView(AOwner);
		}
	}
	/// <summary>
	/// Sets the defaults and creates every owned helper: canvas, collections, scratch item, icon
	/// options, work areas, drag image list, window procedure instances and change links. The
	/// property setters used here do not touch a window, since none exists yet.
	/// </summary>
	public TCustomListView(System.ComponentModel.Component AOwner) : base(AOwner)
	{
		// Removes mouse capture from the control style and adds drag-image display and message
		// reflection.
		ControlStyle = ControlStyle & ~Elrevia.Vcl.Controls.TControlStyle.csCaptureMouse | Elrevia.Vcl.Controls.TControlStyle.csDisplayDragImage | Elrevia.Vcl.Controls.TControlStyle.csReflector;
		Width = 250;
		Height = 150;
		BorderStyle = Elrevia.Vcl.Forms.TBorderStyle.bsSingle;
		ViewStyle = TViewStyle.vsIcon;
		ParentColor = false;
		TabStop = true;
		HideSelection = true;
		ShowColumnHeaders = true;
		ColumnClick = true;
		// The canvas is bound to this control so drawing code can use it.
		FCanvas = new TControlCanvas();
		(FCanvas as Elrevia.Vcl.Controls.TControlCanvas).Control = this;
		FDragIndex = -1;
		FListColumns = new TListColumns(this);
		FListItems = this.CreateListItems();
		// FTempItem must be created after FListItems, since CreateListItem builds the item on
		// Items.
		FTempItem = this.CreateListItem();
		FIconOptions = new TIconOptions(this);
		FWorkAreas = new TWorkAreas(this, TWorkArea.MetaTWorkArea.Instance);
		FShowWorkAreas = false;
		FUpdatingColumnOrder = false;
		FOwnerDataCount = 0;
		FHoverTime = -1;
		FDragImage = new TDragImageList(32, 32, default(Elrevia.Vcl.ImgList.TCreateSizeMarker));
		FLVInstances = new TLVInstances();
		// Wrap EditWndProc and HeaderWndProc as native window procedures. WMParentNotify installs
		// the header one.
		FLVInstances.FEditInstance = Elrevia.Vcl.WinUtils.Unit.MakeObjectInstance(new Elrevia.Vcl.WinUtils.TWndMethod(EditWndProc));
		FLVInstances.FHeaderInstance = Elrevia.Vcl.WinUtils.Unit.MakeObjectInstance(new Elrevia.Vcl.WinUtils.TWndMethod(HeaderWndProc));
		FLargeChangeLink = new TChangeLink();
		// All three links route image list changes to ImageListChange.
		FLargeChangeLink.set_OnChange(new Elrevia.Vcl.Classes.TNotifyEvent(ImageListChange));
		FSmallChangeLink = new TChangeLink();
		FSmallChangeLink.set_OnChange(new Elrevia.Vcl.Classes.TNotifyEvent(ImageListChange));
		FStateChangeLink = new TChangeLink();
		FStateChangeLink.set_OnChange(new Elrevia.Vcl.Classes.TNotifyEvent(ImageListChange));
}
		/// <summary>
		/// Runs once, guarded by Disposed_. The window is destroyed first and the owned objects
		/// freed. The header gets its original procedure back if it is still subclassed. The window
		/// procedure instances are released, and only then does base.Dispose run.
		/// </summary>
		public override void Dispose()
		{

			if (!Disposed_)
			{
				if (HandleAllocated())
				DestroyWindowHandle();
				FDragImage?.Free();
				FListColumns?.Free();
				FTempItem?.Free();
				FListItems?.Free();
				FIconOptions?.Free();
				FMemStream?.Free();
				FColStream?.Free();
				FCheckStream?.Free();
				FWorkAreas?.Free();
				// A non-zero FHeaderHandle means the header is still alive and still subclassed.
				if (FHeaderHandle != 0)
				SetWindowLong(FHeaderHandle, GWL_WNDPROC, (int)FDefHeaderProc);
            if (FLVInstances != null)
            {
                if (FLVInstances.FEditInstance != null)
                {
                    Elrevia.Vcl.WinUtils.Unit.FreeObjectInstance(FLVInstances.FEditInstance);
                    FLVInstances.FEditInstance = null;
                }
                if (FLVInstances.FHeaderInstance != null)
                {
                    Elrevia.Vcl.WinUtils.Unit.FreeObjectInstance(FLVInstances.FHeaderInstance);
                    FLVInstances.FHeaderInstance = null;
                }
                GC.SuppressFinalize(FLVInstances);
                object Instances = FLVInstances as object;
                Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref Instances);
                FLVInstances = Instances as TLVInstances;
            }
				FLargeChangeLink?.Free();
				FSmallChangeLink?.Free();
				FStateChangeLink?.Free();
				FCanvas?.Free();
				FCanvas = null;
				base.Dispose();
				this.Disposed_ = true;
			}
		}
		/// <summary>
		/// Appends a new item with the given caption and data object.
		/// </summary>
		public override void AddItem(string Item, object AObject)
		{
Elrevia.Vcl.ComCtrls.TListItem NewItem = default(Elrevia.Vcl.ComCtrls.TListItem);

            NewItem = Items.Add();
            NewItem.Caption = Item;
            NewItem.Data = AObject;
		}
		/// <summary>
		/// Sorts with DefaultListViewSort, comparing captions unless OnCompare is assigned. Without
		/// a window it sorts nothing and returns false.
		/// </summary>
		public bool AlphaSort()
		{
			bool Result = default(bool);

			if (HandleAllocated())
				Result = CustomSort(null, null);
			else
				Result = false;

return Result;
		}
		/// <summary>
		/// Arranges icons using the native code looked up for Code.
		/// </summary>
		public void Arrange(TListArrangement Code)
		{
			ListView_Arrange(Handle, (uint)Unit.LVArrangementCodes[(int)(System.Byte)Code]);
		}
		/// <summary>
		/// Clears all items inside an update block, so the control repaints once instead of for
		/// each removal.
		/// </summary>
		public override void Clear()
		{
			FListItems.BeginUpdate();
			try
			{
				FListItems.Clear();
			}
			finally
			{
				FListItems.EndUpdate();
			}
		}
		/// <summary>
		/// Deselects every item one at a time, in index order.
		/// </summary>
		public override void ClearSelection()
		{
int I = default(int);
int Last = default(int);

            Last = Items.Count - 1;
            for (I = 0; I <= Last; I++)
            {
Items[I].Selected = false;
            }
		}
		/// <summary>
		/// Adds a caption-and-data copy of each selected item to Destination, in index order.
		/// </summary>
		public override void CopySelection(Elrevia.Vcl.Controls.TCustomListControl Destination)
		{
int I = default(int);
int Last = default(int);

            Last = Items.Count - 1;
            for (I = 0; I <= Last; I++)
            {
            	if (Items[I].Selected) Destination.AddItem(Items[I].Caption, Items[I].Data);
            }
		}
		/// <summary>
		/// Deletes selected items from the last index down, so removing one item never shifts the
		/// indices still to be visited. Each deletion goes through Delete, which raises OnDeletion.
		/// </summary>
		public override void DeleteSelected()
		{
int I = default(int);

			Items.BeginUpdate();
			try
			{
				for (I = Items.Count - 1; I >= 0; I--)
				{
					if (Items[I].Selected)
						Delete(Items[I]);
				}

			}
			finally
			{
				Items.EndUpdate();
			}
		}
		/// <summary>
		/// Searches item captions through the native find. Partial and Wrap pick flag values from
		/// tables. The search string is copied to unmanaged memory and freed afterwards. Returns
		/// null when the native find reports -1.
		/// </summary>
		public TListItem FindCaption(int StartIndex, string Value, bool Partial, bool Inclusive, bool Wrap)
		{
TListItem Result = default(Elrevia.Vcl.ComCtrls.TListItem);
tagLVFINDINFO FindInfo = default(Elrevia.Vcl.CommCtrl.tagLVFINDINFO);
int I = default(int);

            FindInfo.flags = (uint)(LVFI_STRING | Unit.LVFullString[(Partial ? 1 : 0)] | Unit.LVWraps[(Wrap ? 1 : 0)]);
            FindInfo.psz = Marshal.StringToHGlobalAuto(Value);
            try
            {
                // The native search starts after the given index, so Inclusive steps back one to
                // include StartIndex itself. For example, StartIndex 3 with Inclusive searches
                // from item 3 rather than item 4.
                if (Inclusive) StartIndex--;
                I = ListView_FindItem(Handle, StartIndex, FindInfo);
                if (I != -1) Result = Items[I]; else Result = null;
            }
            finally
            {
            	Marshal.FreeHGlobal(FindInfo.psz);
            }

return Result;
		}
		/// <summary>
		/// Linear search for the first item whose Data equals Value. For example, StartIndex 3 with
		/// Inclusive checks items 3 to last and, with Wrap, then items 0 to 2. Without Inclusive it
		/// checks 4 to last and then 0 to 2, so item 3 is never checked.
		/// </summary>
		public TListItem FindData(int StartIndex, object Value, bool Inclusive, bool Wrap)
		{
TListItem Result = default(Elrevia.Vcl.ComCtrls.TListItem);
TListItem I = default(Elrevia.Vcl.ComCtrls.TListItem);
int Index = default(int);
int Last = default(int);

            if (Inclusive) StartIndex--;
            Result = null;
            Last = Items.Count - 1;
            for (Index = StartIndex + 1; Index <= Last; Index++)
            {
            	I = Items[Index];
            	if ((I != null) && (object.Equals(I.Data, Value)))
            	{
            		Result = I;
            		return Result;
            	}
            }

            if (Wrap)
            {
            	if (Inclusive) StartIndex++;
            	Last = StartIndex - 1;
            	for (Index = 0; Index <= Last; Index++)
            	{
            		I = Items[Index];
            		if ((I != null) && (object.Equals(I.Data, Value)))
            		{
            			Result = I;
            			break;
            		}
            	}
            }

return Result;
		}
		/// <summary>
		/// Number of items in Items.
		/// </summary>
		public override int GetCount()
		{
			int Result = default(int);

			Result = Items.Count;

return Result;
		}
		/// <summary>
		/// Converts the native hit-test flags at X,Y into THitTests. htAbove is reported only when
		/// Y is negative. When all the on-item bits are present, htOnItem replaces the separate
		/// icon, label and state-icon flags.
		/// </summary>
		public THitTests GetHitTestInfoAt(int X, int Y)
		{
THitTests Result = default(Elrevia.Vcl.ComCtrls.THitTests);
tagLVHITTESTINFO LVInfo = default(Elrevia.Vcl.CommCtrl.tagLVHITTESTINFO);

            LVInfo.pt.X = X;
            LVInfo.pt.Y = Y;
            ListView_HitTest(Handle, ref LVInfo);
            if (((LVInfo.flags & LVHT_ABOVE) != 0) && (Y < 0)) Result |= Elrevia.Vcl.ComCtrls.THitTests.htAbove;
            if ((LVInfo.flags & LVHT_BELOW) != 0) Result |= Elrevia.Vcl.ComCtrls.THitTests.htBelow;
            if ((LVInfo.flags & LVHT_NOWHERE) != 0) Result |= Elrevia.Vcl.ComCtrls.THitTests.htNowhere;
            if ((LVInfo.flags & LVHT_ONITEM) == LVHT_ONITEM) Result |= Elrevia.Vcl.ComCtrls.THitTests.htOnItem;
            else
            {
                if ((LVInfo.flags & LVHT_ONITEMICON) != 0) Result |= Elrevia.Vcl.ComCtrls.THitTests.htOnIcon;
                if ((LVInfo.flags & LVHT_ONITEMLABEL) != 0) Result |= Elrevia.Vcl.ComCtrls.THitTests.htOnLabel;
                if ((LVInfo.flags & LVHT_ONITEMSTATEICON) != 0) Result |= Elrevia.Vcl.ComCtrls.THitTests.htOnStateIcon;
            }
            if ((LVInfo.flags & LVHT_TOLEFT) != 0) Result |= Elrevia.Vcl.ComCtrls.THitTests.htToLeft;
            if ((LVInfo.flags & LVHT_TORIGHT) != 0) Result |= Elrevia.Vcl.ComCtrls.THitTests.htToRight;

return Result;
		}
		/// <summary>
		/// Item under X,Y from a native hit test, or null when no window exists or nothing is hit.
		/// </summary>
		public TListItem GetItemAt(int X, int Y)
		{
TListItem Result = default(Elrevia.Vcl.ComCtrls.TListItem);
tagLVHITTESTINFO LVInfo = default(Elrevia.Vcl.CommCtrl.tagLVHITTESTINFO);
int Index = default(int);

			Result = null;
			if (HandleAllocated())
			{
				LVInfo.pt = Elrevia.Vcl.Types.Unit.Point(X, Y);
				Index = ListView_HitTest(Handle, ref LVInfo);
				if (Index != -1)
					Result = Items[Index];
			}

return Result;
		}
		/// <summary>
		/// Asks the native find for the item nearest Point in the given direction, searching from
		/// the first item. Returns null when none is found.
		/// </summary>
		public TListItem GetNearestItem(TPoint Point, TSearchDirection Direction)
		{
TListItem Result = default(Elrevia.Vcl.ComCtrls.TListItem);
tagLVFINDINFO FindInfo = default(Elrevia.Vcl.CommCtrl.tagLVFINDINFO);
int Index = default(int);

            FindInfo.flags = LVFI_NEARESTXY;
            FindInfo.pt = Point;
            FindInfo.vkDirection = (uint)Unit.LVDirections[(int)(System.Byte)Direction];
            Index = ListView_FindItem(Handle, -1, FindInfo);
            if (Index != -1)
            	Result = Items[Index];
            else
            	Result = null;

return Result;
		}
		/// <summary>
		/// Finds the next item after StartItem, or from the first item when StartItem is null. The
		/// direction must match, and the item must have all the requested states. The direction and
		/// states become native LVNI flags. Returns null without a window or when nothing matches.
		/// </summary>
		public TListItem GetNextItem(TListItem StartItem, TSearchDirection Direction, TItemStates States)
		{
TListItem Result = default(Elrevia.Vcl.ComCtrls.TListItem);
int Flags = default(int);
int I = default(int);

			Result = null;
			if (HandleAllocated())
			{
				Flags = 0;
				switch (Direction)
				{
					case Elrevia.Vcl.ComCtrls.TSearchDirection.sdAbove:  
						Flags = LVNI_ABOVE;
						break;
					case Elrevia.Vcl.ComCtrls.TSearchDirection.sdBelow:  
						Flags = LVNI_BELOW;
						break;
					case Elrevia.Vcl.ComCtrls.TSearchDirection.sdLeft:  
						Flags = LVNI_TOLEFT;
						break;
					case Elrevia.Vcl.ComCtrls.TSearchDirection.sdRight:  
						Flags = LVNI_TORIGHT;
						break;
					case Elrevia.Vcl.ComCtrls.TSearchDirection.sdAll:  
						Flags = LVNI_ALL;
						break;
				}

				if (StartItem != null)
				I = StartItem.Index;
				else
					I = -1;
				if ((States & Elrevia.Vcl.ComCtrls.TItemStates.isCut) != 0)
				Flags |= LVNI_CUT;
				if ((States & Elrevia.Vcl.ComCtrls.TItemStates.isDropHilited) != 0)
				Flags |= LVNI_DROPHILITED;
				if ((States & Elrevia.Vcl.ComCtrls.TItemStates.isFocused) != 0)
				Flags |= LVNI_FOCUSED;
				if ((States & Elrevia.Vcl.ComCtrls.TItemStates.isSelected) != 0)
				Flags |= LVNI_SELECTED;
				I = ListView_GetNextItem(Handle, I, (uint)Flags);
				if (I != -1)
					Result = Items[I];
			}

return Result;
		}
		/// <summary>
		/// Incremental-search text typed so far. Returns the empty string when there is no window
		/// or the native call reports nothing.
		/// </summary>
		public string GetSearchString()
		{
string Result = default(string);
string SearchString = default(string);

            Result = "";
            if (HandleAllocated() && (int)ListView_GetISearchString(Handle, ref SearchString) != 0)
                Result = SearchString;

return Result;
		}
		/// <summary>
		/// True only while the native in-place editor window exists and is visible.
		/// </summary>
		public bool IsEditing()
		{
bool Result = default(bool);
uint EditHandle = default(uint);

			EditHandle = ListView_GetEditControl(Handle);
			if (EditHandle != 0 && (int)IsWindowVisible(EditHandle) != 0)
				Result = true;
			else
				Result = false;

return Result;
		}
		/// <summary>
		/// Selects every item one at a time, in index order.
		/// </summary>
		public override void SelectAll()
		{
int I = default(int);
int Last = default(int);

			Last = Items.Count - 1;
			for (I = 0; I <= Last; I++)
			{
				Items[I].Selected = true;
			}
			
		}
		/// <summary>
		/// Scrolls the view by DX and DY through the native control.
		/// </summary>
		public void Scroll(int DX, int DY)
		{
			ListView_Scroll(Handle, DX, DY);
		}
	}
}
