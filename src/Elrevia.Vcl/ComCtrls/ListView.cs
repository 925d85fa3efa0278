/*
 * Models list-view columns as a collection whose items mirror their settings into native Win32
 * columns. Setters store a value and call Changed, either directly or through DoChange.
 * TListColumns.Update maps an item update to the owner's UpdateColumn and a null item to
 * UpdateColumns. While no handle exists, DoChange also snapshots the whole collection into the
 * owner's FColStream. Column display order lives in FOrderTag and is sent to the control when a
 * column moves, and UpdateCols rebuilds every native column from cached widths after adds and
 * removals.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;
using CommCtrlUnit = Elrevia.Vcl.CommCtrl.Unit;
using tagLVCOLUMN = Elrevia.Vcl.CommCtrl.tagLVCOLUMN;
using TImageIndex = Elrevia.Vcl.ImgList.TImageIndexAttribute;

namespace Elrevia.Vcl.ComCtrls
{

public class TListColumn: TCollectionItem
{
	[CLSCompliant(false)]
	[ComVisible(false)]
	public class MetaTListColumn : TCollectionItem.MetaTCollectionItem
	{
		public static MetaTListColumn Instance = new MetaTListColumn();
		public MetaTListColumn()
		{
			FInstanceTypeHandle = typeof(TListColumn).TypeHandle;
			FClassParent = TCollectionItem.MetaTCollectionItem.Instance;
		}
		static MetaTListColumn()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TListColumn).TypeHandle);
		}
		/// <summary>
		/// Returns a new TListColumn inside the given collection.
		/// </summary>
		public override object __n44d8890f883820620ec58307(TCollection Collection)
		{
			return new TListColumn(Collection);
		}
	}
	internal TAlignment FAlignment;
	internal bool FAutoSize;
	internal string FCaption;
	internal TWidth FMaxWidth;
	internal TWidth FMinWidth;
	internal int FImageIndex;
	internal TWidth FPrivateWidth;
	/// <summary>
	/// Either a pixel width or a negative width type; 0 means it has not yet been read from the
	/// control.
	/// </summary>
	internal TWidth FWidth;
	/// <summary>
	/// The column's display position; UpdateCols resets it to the collection index.
	/// </summary>
	internal int FOrderTag;
	internal int FTag;
	static TListColumn()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
	}
	/// <summary>
	/// Runs only when there is no handle, the owner is not reading, and the low two ComponentState
	/// bits are clear. It reuses FColStream by truncating it and writes the full collection. The
	/// stream is rewound even if writing fails, so the next reader starts at 0.
	/// </summary>
	private static void StoreColumns([In] TListColumn column)
	{
		TCustomListView listView;
		TWriter writer;
		listView = ((TListColumns) column.Collection).Owner();
		if ((!listView.HandleAllocated()) && ((3 & (ushort) TComponentHelper.get_ComponentState(listView)) == 0) && !listView.FReading)
		{
			if (listView.FColStream == null)
				listView.FColStream = new TMemoryStream();
			else
				listView.FColStream.Size = 0;
			writer = new TWriter(listView.FColStream, 1024);
			try
			{
				writer.WriteCollection(column.Collection);
			}
			finally
			{
				writer.Free();
				listView.FColStream.Position = 0;
			}
		}
	}
	/// <summary>
	/// Finds the first column with a negative width type; Changed gets true exactly when one
	/// exists. For widths 50, -1 and 80 the loop stops at index 1 and passes true.
	/// </summary>
	internal void DoChange()
	{
		int count, index;
		index = 0;
		count = Collection.Count;
		if (count > 0)
		{
			do
			{
				if ((int) ((TListColumn) Collection[index]).WidthType <= -1)
				{
					break;
				}
				index++;
			}
			while (index != count);
		}
		Changed(index != Collection.Count);
		StoreColumns(this);
	}
	/// <summary>
	/// A zero width is read from the control once and cached; any other value is returned as
	/// stored.
	/// </summary>
	internal TWidth GetWidth()
	{
		if ((int) FWidth == 0)
			FWidth = (TWidth) CommCtrlUnit.ListView_GetColumnWidth(((TListColumns) Collection).Owner().Handle, Index);
		return FWidth;
	}
	internal bool IsWidthStored()
	{
		return !FAutoSize;
	}
	/// <summary>
	/// Reads the one-integer list that WriteData writes; assigning through Width applies the
	/// min/max clamping.
	/// </summary>
	internal void ReadData(TReader Reader)
	{
		Reader.ReadListBegin();
		Width = (TWidth) Reader.ReadInteger();
		Reader.ReadListEnd();
	}
	/// <summary>
	/// Column 0 never takes a new alignment; for other columns the whole view repaints.
	/// </summary>
	internal void SetAlignment(TAlignment Value)
	{
		if ((Alignment != Value) && Index != 0)
		{
			FAlignment = Value;
			Changed(false);
			((TListColumns) Collection).Owner().Repaint();
		}
	}
	internal void SetAutoSize(bool Value)
	{
		if (FAutoSize != Value)
		{
			FAutoSize = Value;
			if (((TListColumns) Collection).Owner() != null)
				((TListColumns) Collection).Owner().AdjustSize();
			DoChange();
		}
	}
	internal void SetCaption([In] string Value)
	{
		if (!Elrevia.Delphi.System.Unit.WStrCmp(FCaption, Value).Equals(0))
		{
			FCaption = Value;
			DoChange();
		}
	}
	internal void SetImageIndex([TImageIndex] int Value)
	{
		if (FImageIndex != Value)
		{
			FImageIndex = Value;
			DoChange();
		}
	}
	/// <summary>
	/// Changing a bound does not re-clamp the current width.
	/// </summary>
	internal void SetMaxWidth(TWidth Value)
	{
		if (FMaxWidth != Value)
		{
			FMaxWidth = Value;
			Changed(false);
		}
	}
	internal void SetMinWidth(TWidth Value)
	{
		if (FMinWidth != Value)
		{
			FMinWidth = Value;
			Changed(false);
		}
	}
	/// <summary>
	/// Non-negative values below MinWidth rise to it, and values above a positive MaxWidth drop to
	/// it; negative values pass through. With Min 20 and Max 100, 10 becomes 20, 150 becomes 100,
	/// and -2 stays -2.
	/// </summary>
	internal void SetWidth(TWidth Value)
	{
		if (FWidth != Value)
		{
			if (((int) Value < (int) MinWidth) && ((int) Value >= 0))
				Value = MinWidth;
			else if (((int) MaxWidth > 0) && ((int) Value > (int) MaxWidth))
				Value = MaxWidth;
			FWidth = Value;
			DoChange();
		}
	}
	internal void WriteData(TWriter Writer)
	{
		Writer.WriteListBegin();
		Writer.WriteInteger((int) WidthType);
		Writer.WriteListEnd();
	}
	protected internal override void DefineProperties(TFiler Filer)
	{
		base.DefineProperties(Filer);
		// Written under "WidthType" only when the stored width is negative.
		Filer.DefineProperty("WidthType", new TReaderProc(ReadData), new TWriterProc(WriteData), (int) WidthType <= -1);
	}
	protected internal override string GetDisplayName()
	{
		string name;
		name = Caption;
		if (Elrevia.Delphi.System.Unit.WStrCmp(name, "").Equals(0))
			name = base.GetDisplayName();
		return name;
	}
	/// <summary>
	/// After base moves the item, gathers each column's FOrderTag in the new order and sends the
	/// array to the control. With tags 0, 1, 2 and the last column moved to index 0, the array is
	/// [2, 0, 1].
	/// </summary>
	protected internal override void SetIndex(int Value)
	{
		int index, count;
		int[] orders;
		base.SetIndex(Value);
		orders = new int[Collection.Count];
		index = 0;
		count = Collection.Count;
		if (count > 0)
		{
			do
			{
				orders[index] = ((TListColumn) Collection[index]).FOrderTag;
				index++;
			}
			while (index != count);
		}
		CommCtrlUnit.ListView_SetColumnOrderArray(((TListColumns) Collection).Owner().Handle, Collection.Count, orders);
	}
	/// <summary>
	/// Defaults are width 50, left justification and no image, and FOrderTag takes the collection
	/// count at this point. The native column is inserted only if the owner already has a handle.
	/// </summary>
	public TListColumn(TCollection Collection) : base(Collection)
	{
		tagLVCOLUMN column = default(tagLVCOLUMN);
		FOrderTag = Collection.Count;
		FWidth = (TWidth) 50;
		FAlignment = TAlignment.taLeftJustify;
		FImageIndex = -1;
		column.mask = (uint) (CommCtrlUnit.LVCF_FMT | CommCtrlUnit.LVCF_WIDTH);
		column.fmt = 0;
		column.cx = (int) FWidth;
		column.iImage = FImageIndex;
		if (((TListColumns) Collection).Owner().HandleAllocated())
			CommCtrlUnit.ListView_InsertColumn(((TListColumns) Collection).Owner().Handle, Index, column);
	}
	/// <summary>
	/// Deletes the native column by Index before base.Dispose. The collection is held in a local
	/// because UpdateCols runs on it afterwards to rebuild the remaining columns.
	/// </summary>
	public override void Dispose()
	{
		TListColumns columns;
		if (!Disposed_)
		{
			columns = (TListColumns) Collection;
			if (((TListColumns) Collection).Owner().HandleAllocated())
				CommCtrlUnit.ListView_DeleteColumn(((TListColumns) Collection).Owner().Handle, Index);
			base.Dispose();
			columns.UpdateCols();
			Disposed_ = true;
		}
	}
	/// <summary>
	/// Width is copied last, so the copied MinWidth and MaxWidth clamp it.
	/// </summary>
	public override void Assign(MarshalByRefObject Source)
	{
		if (Source is TListColumn)
			{
				TListColumn column = (TListColumn) Source;
				Alignment = column.Alignment;
				AutoSize = column.AutoSize;
				Caption = column.Caption;
				ImageIndex = column.ImageIndex;
				MaxWidth = column.MaxWidth;
				MinWidth = column.MinWidth;
				Width = column.Width;
			}
		else
			base.Assign(Source);
	}
	/// <summary>
	/// Returns the raw FWidth without querying the control, so unlike Width it can be 0.
	/// </summary>
	[BrowsableAttribute(false)]
	public TWidth WidthType
	{
		get {
			return FWidth;
		}
	}
	[DefaultValue((short) 0)]
	[BrowsableAttribute(true)]
	public TAlignment Alignment
	{
		get {
			return FAlignment;
		}
		set {
			SetAlignment(value);
		}
	}
	[DefaultValue((short) 0)]
	[BrowsableAttribute(true)]
	public bool AutoSize
	{
		get {
			return FAutoSize;
		}
		set {
			SetAutoSize(value);
		}
	}
	[BrowsableAttribute(true)]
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
	[DefaultValue(-1)]
	[TImageIndex]
	[BrowsableAttribute(true)]
	public int ImageIndex
	{
		[return: TImageIndex]
		get {
			return FImageIndex;
		}
		[param: TImageIndex]
		set {
			SetImageIndex(value);
		}
	}
	[BrowsableAttribute(true)]
	[DefaultValue(0)]
	public TWidth MaxWidth
	{
		get {
			return FMaxWidth;
		}
		set {
			SetMaxWidth(value);
		}
	}
	[BrowsableAttribute(true)]
	[DefaultValue(0)]
	public TWidth MinWidth
	{
		get {
			return FMinWidth;
		}
		set {
			SetMinWidth(value);
		}
	}
	[DefaultValue(0)]
	[BrowsableAttribute(true)]
	public int Tag
	{
		get {
			return FTag;
		}
		set {
			FTag = value;
		}
	}

	public TWidth Width
	{
		get {
			return GetWidth();
		}
		set {
			SetWidth(value);
		}
	}

	public bool stored_Width()
	{
		return IsWidthStored();
	}
}

public class TListColumns: TCollection
{
	[CLSCompliant(false)]
	[ComVisible(false)]
	public class MetaTListColumns : TCollection.MetaTCollection
	{
		public static MetaTListColumns Instance = new MetaTListColumns();
		public MetaTListColumns()
		{
			FInstanceTypeHandle = typeof(TListColumns).TypeHandle;
			FClassParent = TCollection.MetaTCollection.Instance;
		}
		static MetaTListColumns()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TListColumns).TypeHandle);
		}
		public virtual object __n44d8890f883820620ec58307(TCustomListView AOwner)
		{
			return new TListColumns(AOwner);
		}
	}
	internal TCustomListView FOwner;
	static TListColumns()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
	}
	internal TListColumn GetItem(int Index)
	{
		return base.GetItem(Index) as TListColumn;
	}
	internal void SetItem(int Index, TListColumn Value)
	{
		base.SetItem(Index, Value);
	}
	/// <summary>
	/// Does nothing without a handle. It deletes native columns from last to first so the remaining
	/// indexes stay valid, then reinserts each with its cached FWidth and resets FOrderTag to its
	/// position. All of this runs between BeginUpdate and EndUpdate.
	/// </summary>
	internal void UpdateCols()
	{
		int index, count;
		tagLVCOLUMN column = default(tagLVCOLUMN);
		if (Owner().HandleAllocated())
		{
			BeginUpdate();
			try
			{
				index = Count - 1;
				if (index >= 0)
					do
					{
						CommCtrlUnit.ListView_DeleteColumn(Owner().Handle, index);
						index--;
					}
					while (index != -1);
				index = 0;
				count = Count;
				if (count > 0)
				{
					do
					{
						column.mask = (uint) (CommCtrlUnit.LVCF_FMT | CommCtrlUnit.LVCF_WIDTH);
						column.fmt = 0;
						column.cx = (int) this[index].FWidth;
						CommCtrlUnit.ListView_InsertColumn(Owner().Handle, index, column);
						this[index].FOrderTag = index;
						index++;
					}
					while (index != count);
				}
				Owner().UpdateColumns();
			}
			finally
			{
				EndUpdate();
			}
		}
	}
	protected internal override MarshalByRefObject GetOwner()
	{
		return FOwner;
	}
	/// <summary>
	/// A null item means the whole collection changed.
	/// </summary>
	protected internal override void Update([In] TCollectionItem Item)
	{
		if (Item != null)
			Owner().UpdateColumn(Item.Index);
		else
			Owner().UpdateColumns();
	}
	/// <summary>
	/// Passes the column metaclass so the base collection creates TListColumn items.
	/// </summary>
	public TListColumns(TCustomListView AOwner) : base(TListColumn.MetaTListColumn.Instance)
	{
		FOwner = AOwner;
	}
	/// <summary>
	/// Each Add rebuilds all native columns, so adding n columns means n rebuilds.
	/// </summary>
	public TListColumn Add()
	{
		TListColumn column;
		column = base.Add() as TListColumn;
		UpdateCols();
		return column;
	}
	public TCustomListView Owner()
	{
		return FOwner;
	}
	[IndexerName("Items")]
	[BrowsableAttribute(false)]
	public TListColumn this [int Index]
	{
		get {
			return GetItem(Index);
		}
		set {
			SetItem(Index, value);
		}
	}
}

}
