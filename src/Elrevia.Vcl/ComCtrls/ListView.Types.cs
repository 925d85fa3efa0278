/*
 * Wraps a single row of a Win32 list-view control. Each item keeps its caption, data, image
 * indexes, indent and cached check state in fields. Most setters write a change through to the
 * native control with CommCtrl calls, and they skip that step when the owning view is in
 * owner-data mode. Cut, drop-highlight, focus and selection are never cached: GetState and
 * SetState read and write them on the control on each call. An item adds itself to its owner's
 * hash table when it is built, and Dispose removes that entry together with the native row.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;
using CommCtrlUnit = Elrevia.Vcl.CommCtrl.Unit;
using TypesUnit = Elrevia.Vcl.Types.Unit;
using tagLVITEM = Elrevia.Vcl.CommCtrl.tagLVITEM;
using TPoint = Elrevia.Vcl.Types.TPoint;
using TRect = Elrevia.Vcl.Types.TRect;
using TImageIndex = Elrevia.Vcl.ImgList.TImageIndexAttribute;
using TObjectHelper = Elrevia.Delphi.System.TObjectHelper;
using LongBool = Elrevia.Delphi.System.LongBool;

namespace Elrevia.Vcl.ComCtrls
{

public partial class TListItem: MarshalByRefObject, IDisposable, IPersistentVirtuals
{
	/// <summary>
	/// Metaclass for TListItem. Instance is a shared singleton, and the static constructor makes
	/// TListItem's own static initialisation run first.
	/// </summary>
	[ComVisible(false)]
	[CLSCompliant(false)]
	public class MetaTListItem : Elrevia.Delphi.System.TMetaClass
	{
		public static MetaTListItem Instance = new MetaTListItem();
		public MetaTListItem()
		{
			FInstanceTypeHandle = typeof(TListItem).TypeHandle;
		}
		static MetaTListItem()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TListItem).TypeHandle);
		}
		/// <summary>
		/// Returns a new TListItem bound to the given owner collection; it is virtual, so a derived
		/// metaclass can return another item type.
		/// </summary>
		public virtual object __n44d8890f883820620ec58307(TListItems AOwner)
		{
			return new TListItem(AOwner);
		}
	}
	/// <summary>
	/// The collection that holds this item; its Owner is the list view, reached as Owner.Owner
	/// throughout.
	/// </summary>
	internal TListItems FOwner;
	internal TStrings FSubItems;
	internal object FData;
	internal int FImageIndex;
	internal int FIndent;
	/// <summary>
	/// Serves as the item's index only in owner-data mode; otherwise GetIndex searches for it.
	/// </summary>
	internal int FIndex;
	internal int FOverlayIndex;
	internal int FStateIndex;
	internal string FCaption;
	/// <summary>
	/// Set at the start of Dispose, so that Delete does nothing while teardown is under way.
	/// </summary>
	internal bool FDeleting;
	internal bool FProcessedDeleting;
	/// <summary>
	/// Cached check state, used whenever the native control can't be asked.
	/// </summary>
	internal bool FChecked;

	protected internal bool Disposed_;
	static TListItem()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
	}
	/// <summary>
	/// Asks the control only when a handle exists and the view is not owner-data; otherwise it
	/// returns FChecked, so a value set before the handle exists is still reported.
	/// </summary>
	internal bool GetChecked()
	{
		TCustomListView listView;
		listView = Owner.Owner;
		if (!listView.OwnerData && listView.HandleAllocated())
			return CommCtrlUnit.ListView_GetCheckState(listView.Handle, Index) != 0;
		else
			return FChecked;
	}
	[return: Elrevia.Vcl.Windows.HWND]
	internal uint GetHandle()
	{
		return ListView.Handle;
	}
	/// <summary>
	/// Without owner data, IndexOf searches the owner collection on every call, so Index gets
	/// slower as the item count grows.
	/// </summary>
	internal int GetIndex()
	{
		if (Owner.Owner.OwnerData)
			return FIndex;
		else
			return Owner.IndexOf(this);
	}
	internal TCustomListView GetListView()
	{
		return Owner.Owner;
	}
	internal int GetLeft()
	{
		return GetPosition().X;
	}
	/// <summary>
	/// Indexes 0 to 4 select cut, drop-highlight, focused, selected and activating. Any other index
	/// gives mask 0, so the result is false.
	/// </summary>
	internal bool GetState(int Index)
	{
		int mask;
		switch (Index)
		{
			case 0:
			{
				mask = CommCtrlUnit.LVIS_CUT;
				break;
			}
			case 1:
			{
				mask = CommCtrlUnit.LVIS_DROPHILITED;
				break;
			}
			case 2:
			{
				mask = CommCtrlUnit.LVIS_FOCUSED;
				break;
			}
			case 3:
			{
				mask = CommCtrlUnit.LVIS_SELECTED;
				break;
			}
			case 4:
			{
				mask = CommCtrlUnit.LVIS_ACTIVATING;
				break;
			}
			default:
			{
				mask = 0;
				break;
			}
		}
		return (CommCtrlUnit.ListView_GetItemState(Handle, this.Index, mask) & mask) != 0;
	}
	internal int GetTop()
	{
		return GetPosition().Y;
	}
	/// <summary>
	/// Items match when WStrCmp finds equal captions and Object.Equals finds equal Data; images,
	/// sub-items and check state are ignored.
	/// </summary>
	internal bool IsEqual(TListItem Item)
	{
		int result;
		if ((Elrevia.Delphi.System.Unit.WStrCmp(Caption, Item.Caption) == 0) && Object.Equals(Data, Item.Data))
			result = 1;
		else
			result = 0;
		return result != 0;
	}
	/// <summary>
	/// Compares against Checked, which may query the control. FChecked is updated even without a
	/// handle, so GetChecked can return the new value later.
	/// </summary>
	internal void SetChecked(bool Value)
	{
		TCustomListView listView;
		if (Value != Checked)
		{
			FChecked = Value;
			listView = Owner.Owner;
			if (!listView.OwnerData && listView.HandleAllocated())
				CommCtrlUnit.ListView_SetCheckState(listView.Handle, Index, Value);
		}
	}
	/// <summary>
	/// The text pointer of -1 is the Win32 callback marker, so the control asks for the caption
	/// instead of storing a copy. A negative width type on the first column causes UpdateColumns,
	/// and the text sort types re-sort after each change.
	/// </summary>
	internal void SetCaption([In] string Value)
	{
		TSortType sortType;
		if (Elrevia.Delphi.System.Unit.WStrCmp(Value, Caption) != 0)
		{
			FCaption = Value;
			if (!Owner.Owner.OwnerData)
				CommCtrlUnit.ListView_SetItemText(Handle, Index, 0, new IntPtr(-1));
			if (ListView.ColumnsShowing() && (ListView.Columns.Count > 0) && ((int) ListView[0].WidthType <= -1))
				ListView.UpdateColumns();
			sortType = ListView.SortType;
			if ((sortType == TSortType.stText) || (sortType == TSortType.stBoth))
				ListView.AlphaSort();
		}
	}
	/// <summary>
	/// Re-sorts only for stData or stBoth, and only when Object.Equals reports a real change.
	/// </summary>
	internal void SetData(object Value)
	{
		TSortType sortType;
		if (!Object.Equals(Value, Data))
		{
			FData = Value;
			sortType = ListView.SortType;
			if ((sortType == TSortType.stData) || sortType == TSortType.stBoth)
				ListView.AlphaSort();
		}
	}
	/// <summary>
	/// Index selects the slot: 0 is the main image, 1 the overlay and 2 the state image. The
	/// control is refreshed once, after the switch, for whichever slot changed.
	/// </summary>
	internal void SetImage(int Index, [TImageIndex] int Value)
	{
		bool changed;
		tagLVITEM item = default(tagLVITEM);
		changed = false;
		switch (Index)
		{
			case 0:
			{
				if (Value != FImageIndex)
				{
					changed = true;
					FImageIndex = Value;
					if (!Owner.Owner.OwnerData)
					{
						item.mask = (uint) (CommCtrlUnit.LVIF_IMAGE);
						// I_IMAGECALLBACK makes the control ask for the image, so FImageIndex
						// stays the source.
						item.iImage = CommCtrlUnit.I_IMAGECALLBACK;
						item.iItem = this.Index;
						item.iSubItem = 0;
						CommCtrlUnit.ListView_SetItem(Handle, item);
					}
				}
				break;
			}
			case 1:
			{
				if (Value != FOverlayIndex)
				{
					changed = true;
					FOverlayIndex = Value;
					// Overlay indexes are shifted by one before masking: an OverlayIndex of -1
					// gives mask index 0, and 2 gives 3.
					if (!Owner.Owner.OwnerData)
						CommCtrlUnit.ListView_SetItemState(Handle, this.Index, (uint) CommCtrlUnit.IndexToOverlayMask(OverlayIndex + 1), CommCtrlUnit.LVIS_OVERLAYMASK);
				}
				break;
			}
			case 2:
			{
				if (Value != FStateIndex)
				{
					changed = true;
					FStateIndex = Value;
					// With check boxes, -1 is sent as 0 and so becomes state slot 1, while
					// FStateIndex keeps -1.
					if (Owner.Owner.Checkboxes && Value == -1)
						Value = 0;
					if (!Owner.Owner.OwnerData)
						CommCtrlUnit.ListView_SetItemState(Handle, this.Index, (uint) CommCtrlUnit.IndexToStateImageMask(Value + 1), CommCtrlUnit.LVIS_STATEIMAGEMASK);
				}
				break;
			}
		}
		if (changed && !Owner.Owner.OwnerData)
			ListView.UpdateItems(this.Index, this.Index);
	}
	/// <summary>
	/// In owner-data mode only the field changes; otherwise LVIF_INDENT sends the indent and the
	/// row is redrawn.
	/// </summary>
	internal void SetIndent(int Value)
	{
		tagLVITEM item = default(tagLVITEM);
		if (FIndent != Value)
		{
			FIndent = Value;
			if (!Owner.Owner.OwnerData)
			{
				item.mask = (uint) CommCtrlUnit.LVIF_INDENT;
				item.iIndent = Value;
				item.iItem = Index;
				item.iSubItem = 0;
				CommCtrlUnit.ListView_SetItem(Handle, item);
				ListView.UpdateItems(Index, Index);
			}
		}
	}
	/// <summary>
	/// Left and Top each rebuild the full point from the current other coordinate and call
	/// SetPosition.
	/// </summary>
	internal void SetLeft(int Value)
	{
		SetPosition(TypesUnit.Point(Value, Top));
	}
	/// <summary>
	/// Uses the same index-to-flag table as GetState. Passing mask as the state mask limits the
	/// change to that one flag, and an unknown index changes nothing.
	/// </summary>
	internal void SetState(int Index, bool State)
	{
		int mask, newState;
		switch (Index)
		{
			case 0:
			{
				mask = CommCtrlUnit.LVIS_CUT;
				break;
			}
			case 1:
			{
				mask = CommCtrlUnit.LVIS_DROPHILITED;
				break;
			}
			case 2:
			{
				mask = CommCtrlUnit.LVIS_FOCUSED;
				break;
			}
			case 3:
			{
				mask = CommCtrlUnit.LVIS_SELECTED;
				break;
			}
			case 4:
			{
				mask = CommCtrlUnit.LVIS_ACTIVATING;
				break;
			}
			default:
			{
				mask = 0;
				break;
			}
		}
		if (State)
			newState = mask;
		else
			newState = 0;
		CommCtrlUnit.ListView_SetItemState(Handle, this.Index, (uint) newState, (uint) mask);
	}
	/// <summary>
	/// Null is ignored; otherwise the strings are copied into the item's own list, so FSubItems is
	/// never replaced.
	/// </summary>
	internal void SetSubItems(TStrings Value)
	{
		if (Value != null)
			FSubItems.Assign(Value);
	}
	internal void SetTop(int Value)
	{
		SetPosition(TypesUnit.Point(Left, Value));
	}
	/// <summary>
	/// Relies on FSubItems being the TSubItems built in the constructor.
	/// </summary>
	internal int GetSubItemImage(int Index)
	{
		return ((TSubItems) FSubItems)[Index];
	}
	/// <summary>
	/// Overlay and state indexes start at -1. The hash-table key is GetHashCode, and Dispose uses
	/// the same key to remove the entry.
	/// </summary>
	public TListItem(TListItems AOwner)
	{
		TPersistentHelper.Create(this);
		FOwner = AOwner;
		FSubItems = new TSubItems(this);
		FOverlayIndex = -1;
		FStateIndex = -1;
		FOwner.FItemHashTable.Add(GetHashCode(), this);
	}
	/// <summary>
	/// FDeleting is set first, a stale drop-target reference is cleared, and the native row is
	/// deleted by Index before the hash-table entry is removed. Disposed_ makes repeated calls do
	/// nothing.
	/// </summary>
	public virtual void Dispose()
	{
		if (!Disposed_)
		{
			FDeleting = true;
			if (Object.Equals(Owner.Owner.FLastDropTarget, this))
				Owner.Owner.FLastDropTarget = null;
			if (ListView.HandleAllocated())
				CommCtrlUnit.ListView_DeleteItem(Handle, Index);
			FOwner.FItemHashTable.Remove(GetHashCode());
			FSubItems?.Free();
			Disposed_ = true;
		}
	}
	/// <summary>
	/// Copies through the property setters, so each step updates the control and may re-sort.
	/// SubItems copies contents, and any other source type goes to TPersistentHelper.Assign.
	/// </summary>
	public virtual void Assign(MarshalByRefObject Source)
	{
		TListItem item;
		if (Source is TListItem)
		{
			item = (TListItem) Source;
			Caption = item.Caption;
			Data = item.Data;
			ImageIndex = item.ImageIndex;
			Indent = item.Indent;
			OverlayIndex = item.OverlayIndex;
			StateIndex = item.StateIndex;
			SubItems = item.SubItems;
			Checked = item.Checked;
		}
		else
			TPersistentHelper.Assign(this, Source);
	}
	/// <summary>
	/// An index of -1 ends any label edit in progress.
	/// </summary>
	public void CancelEdit()
	{
		CommCtrlUnit.ListView_EditLabel(Handle, -1);
	}
	/// <summary>
	/// Does nothing while the item is being disposed, or when it is the list view's FTempItem.
	/// </summary>
	public void Delete()
	{
		if (!FDeleting && !Object.Equals(this, ListView.FTempItem))
			Free();
	}
	/// <summary>
	/// The ordinal of Code indexes Unit.LIDisplayCodes to choose which rectangle the control
	/// returns.
	/// </summary>
	public TRect DisplayRect(TDisplayCode Code)
	{
		TRect rect = default(TRect);
		CommCtrlUnit.ListView_GetItemRect(Handle, Index, ref rect, Unit.LIDisplayCodes[(byte) Code]);
		return rect;
	}
	/// <summary>
	/// Focuses the view first; a nonzero result means the control began editing.
	/// </summary>
	public bool EditCaption()
	{
		ListView.SetFocus();
		return CommCtrlUnit.ListView_EditLabel(Handle, Index) != 0;
	}
	public TPoint GetPosition()
	{
		TPoint position = default(TPoint);
		CommCtrlUnit.ListView_GetItemPosition(Handle, Index, ref position);
		return position;
	}
	public void MakeVisible(bool PartialOK)
	{
		// PartialOK is sent as -1 or 0 for the LongBool flag.
		CommCtrlUnit.ListView_EnsureVisible(Handle, Index, (LongBool) (PartialOK ? -1 : 0));
	}
	public void Update()
	{
		CommCtrlUnit.ListView_Update(Handle, Index);
	}
	/// <summary>
	/// Sends nothing when the point is unchanged, or when the view style is ordered after
	/// vsSmallIcon.
	/// </summary>
	public void SetPosition([In] TPoint Value)
	{
		TPoint current;
		TViewStyle viewStyle;
		current = Position;
		if ((current.X != Value.X) || (current.Y != Value.Y))
		{
			viewStyle = ListView.ViewStyle;
			if (viewStyle <= TViewStyle.vsSmallIcon)
				CommCtrlUnit.ListView_SetItemPosition32(Handle, Index, Value.X, Value.Y);
		}
	}
	/// <summary>
	/// Scans the work areas from last to first and returns the first one whose rectangle contains
	/// the item, or -1 if none does. With three areas where areas 1 and 2 both contain it, the
	/// result is 2.
	/// </summary>
	public int WorkArea()
	{
		int index;
		TWorkAreas workAreas;
		workAreas = Owner.Owner.WorkAreas;
		index = workAreas.Count - 1;
		while ((index >= 0) && !TypesUnit.PtInRect(workAreas[index].Rect, GetPosition()))
			index--;
		return index;
	}
	[BrowsableAttribute(false)]
	public string Caption
	{
		get {
			return FCaption;
		}
		[param: In]
		set {
			SetCaption(value);
		}
	}
	[BrowsableAttribute(false)]
	public bool Checked
	{
		get {
			return GetChecked();
		}
		set {
			SetChecked(value);
		}
	}
	/// <summary>
	/// Cut, DropTarget, Focused and Selected map to state indexes 0 to 3 and always go to the
	/// control.
	/// </summary>
	[BrowsableAttribute(false)]
	public bool Cut
	{
		get {
			return GetState(0);
		}
		set {
			SetState(0, value);
		}
	}
	[BrowsableAttribute(false)]
	public object Data
	{
		get {
			return FData;
		}
		set {
			SetData(value);
		}
	}
	[BrowsableAttribute(false)]
	public bool Deleting
	{
		get {
			return FDeleting;
		}
	}
	[BrowsableAttribute(false)]
	public bool DropTarget
	{
		get {
			return GetState(1);
		}
		set {
			SetState(1, value);
		}
	}
	[BrowsableAttribute(false)]
	public bool Focused
	{
		get {
			return GetState(2);
		}
		set {
			SetState(2, value);
		}
	}
	/// <summary>
	/// This is the list view's window handle, shared by all of its items.
	/// </summary>
	[BrowsableAttribute(false)]
	public uint Handle
	{
		[return: Elrevia.Vcl.Windows.HWND]
		get {
			return GetHandle();
		}
	}
	[BrowsableAttribute(false)]
	public int ImageIndex
	{
		[return: TImageIndex]
		get {
			return FImageIndex;
		}
		[param: TImageIndex]
		set {
			SetImage(0, value);
		}
	}
	[BrowsableAttribute(false)]
	public int Indent
	{
		get {
			return FIndent;
		}
		set {
			SetIndent(value);
		}
	}
	[BrowsableAttribute(false)]
	public int Index
	{
		get {
			return GetIndex();
		}
	}
	[BrowsableAttribute(false)]
	public int Left
	{
		get {
			return GetLeft();
		}
		set {
			SetLeft(value);
		}
	}
	[BrowsableAttribute(false)]
	public TCustomListView ListView
	{
		get {
			return GetListView();
		}
	}
	[BrowsableAttribute(false)]
	public TListItems Owner
	{
		get {
			return FOwner;
		}
	}
	[BrowsableAttribute(false)]
	public int OverlayIndex
	{
		[return: TImageIndex]
		get {
			return FOverlayIndex;
		}
		[param: TImageIndex]
		set {
			SetImage(1, value);
		}
	}
	[BrowsableAttribute(false)]
	public TPoint Position
	{
		get {
			return GetPosition();
		}
		[param: In]
		set {
			SetPosition(value);
		}
	}
	[BrowsableAttribute(false)]
	public bool Selected
	{
		get {
			return GetState(3);
		}
		set {
			SetState(3, value);
		}
	}
	[BrowsableAttribute(false)]
	public int StateIndex
	{
		[return: TImageIndex]
		get {
			return FStateIndex;
		}
		[param: TImageIndex]
		set {
			SetImage(2, value);
		}
	}
	[BrowsableAttribute(false)]
	public TStrings SubItems
	{
		get {
			return FSubItems;
		}
		set {
			SetSubItems(value);
		}
	}
	/// <summary>
	/// Indexer for sub-item images, exposed to other .NET languages as SubItemImages.
	/// </summary>
	[IndexerName("SubItemImages")]
	[BrowsableAttribute(false)]
	public int this [int Index]
	{
		get {
			return GetSubItemImage(Index);
		}
		[param: In]
		set {
			SetSubItemImage(Index, value);
		}
	}
	[BrowsableAttribute(false)]
	public int Top
	{
		get {
			return GetTop();
		}
		set {
			SetTop(value);
		}
	}
	/// <summary>
	/// Each IPersistentVirtuals member forwards to a virtual method that defaults to
	/// TPersistentHelper.
	/// </summary>
	protected internal virtual void AssignTo(MarshalByRefObject Dest)
	{
		TPersistentHelper.AssignTo(this, Dest);
	}
	void IPersistentVirtuals.AssignTo(MarshalByRefObject Dest)
	{
		this.AssignTo(Dest);
	}
	protected internal virtual void DefineProperties(TFiler Filer)
	{
		TPersistentHelper.DefineProperties(this, Filer);
	}
	void IPersistentVirtuals.DefineProperties(TFiler Filer)
	{
		this.DefineProperties(Filer);
	}
	protected internal virtual MarshalByRefObject GetOwner()
	{
		return TPersistentHelper.GetOwner(this);
	}
	MarshalByRefObject IPersistentVirtuals.GetOwner()
	{
		return this.GetOwner();
	}
	public virtual string GetNamePath()
	{
		return TPersistentHelper.GetNamePath(this);
	}
	public virtual IDesignerNotify GetRootDesigner()
	{
		return TPersistentHelper.GetRootDesigner(this);
	}
	/// <summary>
	/// Delete reaches disposal through this call.
	/// </summary>
	public void Free()
	{
		TObjectHelper.Free(this);
	}
	[return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
	public Elrevia.Delphi.System.TMetaClass ClassType()
	{
		return TObjectHelper.ClassType(this);
	}
	/// <summary>
	/// These class-level helpers take the metaclass as Self and forward to TObjectHelper.
	/// </summary>
	public static string ClassName(MetaTListItem Self)
	{
		return TObjectHelper.ClassName(Self);
	}
	public static bool ClassNameIs(MetaTListItem Self, [In] string Name)
	{
		return TObjectHelper.ClassNameIs(Self, Name);
	}
	[return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
	public static Elrevia.Delphi.System.TMetaClass ClassParent(MetaTListItem Self)
	{
		return TObjectHelper.ClassParent(Self);
	}
	public static Type ClassInfo(MetaTListItem Self)
	{
		return TObjectHelper.ClassInfo(Self);
	}
	public static bool InheritsFrom(MetaTListItem Self, Elrevia.Delphi.System.TMetaClass AClass)
	{
		return TObjectHelper.InheritsFrom(Self, AClass);
	}
	public static System.Reflection.MemberInfo MethodAddress(MetaTListItem Self, [In] string AName)
	{
		return TObjectHelper.MethodAddress(Self, AName);
	}
	public static string MethodName(MetaTListItem Self, System.Reflection.MemberInfo ACode)
	{
		return TObjectHelper.MethodName(Self, ACode);
	}
	public object FieldAddress([In] string AName)
	{
		return TObjectHelper.FieldAddress(this, AName);
	}
	public void Dispatch(ref object Message)
	{
		TObjectHelper.Dispatch(this, ref Message);
	}
}

}
