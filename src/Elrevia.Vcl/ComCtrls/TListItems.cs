/*
 * Manages the items of a list view in one of two modes. With `OwnerData` set, only a count is
 * kept. Each read fills the owner's single `FTempItem` through `OwnerDataFetch`, and the control
 * is told the new count whenever one is set. Otherwise rows live in the control, and an index is
 * resolved to a `TListItem` by reading the row's lParam and looking it up in `FItemHashTable`.
 * Nested `BeginUpdate`/`EndUpdate` calls switch redrawing off for the outermost pair only. `Clear`
 * and `Assign` use that nesting so bulk changes redraw once.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using CommCtrlUnit = Elrevia.Vcl.CommCtrl.Unit;
using tagLVITEM = Elrevia.Vcl.CommCtrl.tagLVITEM;

namespace Elrevia.Vcl.ComCtrls
{
	/// <summary>
	/// The items of a list view. The items live in the list view control: an item's index is its row there, and the
	/// control keeps the item's hash code as its lParam, the key of FItemHashTable.
	/// </summary>
	public class TListItems : MarshalByRefObject, IDisposable, IPersistentVirtuals
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTListItems : Elrevia.Delphi.System.TMetaClass
		{
			public static MetaTListItems Instance;
			public MetaTListItems()
			{
				FInstanceTypeHandle = typeof(TListItems).TypeHandle;
			}
			static MetaTListItems()
			{
				Instance = new MetaTListItems();
				RuntimeHelpers.RunClassConstructor(typeof(TListItems).TypeHandle);
			}
			public virtual object __n44d8890f883820620ec58307(TCustomListView AOwner)
			{
				return new TListItems(AOwner);
			}
		}

		internal TCustomListView FOwner;
		/// <summary>
		/// Depth of nested `BeginUpdate` calls. Only the change from 0 to 1 and back to 0 has any
		/// effect.
		/// </summary>
		internal int FUpdateCount;
		internal bool FNoRedraw;
		/// <summary>
		/// Item count used only in owner-data mode. Otherwise the count is read from the control.
		/// </summary>
		internal int FCount;
		internal Hashtable FItemHashTable;
		protected internal bool Disposed_;

		static TListItems()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		public TListItems(TCustomListView AOwner)
		{
			TPersistentHelper.Create(this);
			FOwner = AOwner;
			FItemHashTable = new Hashtable();
		}

		public virtual void Dispose()
		{
			// Works on a copy of the table's values, so the loop does not depend on the table
			// staying unchanged while items are freed. The shared `FTempItem` is skipped because
			// the owner holds it. `Disposed_` makes a second call do nothing.
			if (!Disposed_)
			{
				object[] items = new object[FItemHashTable.Count];
				FItemHashTable.Values.CopyTo(items, 0);
				for (int i = 0; i < items.Length; i++)
				{
					if (!object.Equals(items[i], Owner.FTempItem))
						TObjectHelper.Free(items[i]);
				}
				Disposed_ = true;
			}
		}

		[return: Elrevia.Vcl.Windows.HWND]
		internal uint GetHandle()
		{
			return Owner.Handle;
		}

		internal int GetCount()
		{
			if (Owner.OwnerData)
				return FCount;
			return CommCtrlUnit.ListView_GetItemCount(Handle);
		}

		internal void SetCount(int Value)
		{
			// A value of 0 clears in both modes. Any other value is stored only in owner-data
			// mode, so setting `Count` to 5 on an ordinary list view changes nothing.
			if (Value == 0)
				Clear();
			if (Owner.OwnerData)
			{
				FCount = Value;
				if (Owner.HandleAllocated())
					CommCtrlUnit.ListView_SetItemCountEx(Handle, Value, 3u);
			}
		}

		internal TListItem GetItem(int Index)
		{
			tagLVITEM item = default(tagLVITEM);
			if (Owner.OwnerData)
			{
				TListItem temp = Owner.FTempItem;
				// Out-of-range indexes return null: with `FCount` 3, index 3 gives null. In range,
				// the same `FTempItem` is reset and refilled on every call, so a returned item is
				// overwritten by the next read.
				if (Index >= 0 && Index < FCount)
				{
					temp.FIndex = Index;
					temp.FData = null;
					temp.FCaption = "";
					temp.FSubItems.Clear();
					temp.FImageIndex = -1;
					temp.FIndent = 0;
					Owner.OwnerDataFetch(temp, TItemRequest.irText | TItemRequest.irImage | TItemRequest.irParam | TItemRequest.irState | TItemRequest.irIndent);
					return temp;
				}
				return null;
			}
			// Asks the control only for the row's lParam. If the read fails, or the key has no
			// entry, the result is null.
			item.mask = (uint) CommCtrlUnit.LVIF_PARAM;
			item.iItem = Index;
			item.iSubItem = 0;
			if (CommCtrlUnit.ListView_GetItem(Handle, ref item) != 0)
				return FItemHashTable[item.lParam] as TListItem;
			return null;
		}

		internal void SetItem(int Index, TListItem Value)
		{
			this[Index].Assign(Value);
		}

		internal void SetUpdateState(bool Updating)
		{
			if (Updating)
			{
				FNoRedraw = true;
				// Sends message 11 with 0 when an update starts and with 1 when it ends. At the
				// end it also invalidates the owner, so changes made meanwhile get painted. With
				// no handle, only `FNoRedraw` changes.
				if (Owner.HandleAllocated())
					Elrevia.Vcl.Windows.Unit.SendMessage(Handle, 11, 0, 0);
			}
			else
			{
				FNoRedraw = false;
				if (Owner.HandleAllocated())
				{
					Elrevia.Vcl.Windows.Unit.SendMessage(Handle, 11, 1, 0);
					Owner.Invalidate();
				}
			}
		}

		public TListItem Add()
		{
			return AddItem(null, -1);
		}

		public TListItem AddItem(TListItem Item, int Index)
		{
			tagLVITEM lvItem = default(tagLVITEM);
			if (Item == null)
				Item = Owner.CreateListItem();
			if (Owner.OwnerData)
			{
				// In owner-data mode `Index` is ignored. The count grows by one and the control is
				// told the new count.
				FCount++;
				if (Owner.HandleAllocated())
					CommCtrlUnit.ListView_SetItemCountEx(Handle, FCount, 3u);
			}
			else
			{
				// An index outside 0..Count means append: with 4 rows, `Index` -1 or 9 becomes 4.
				if (Index < 0 || Index > Count)
					Index = Count;
				lvItem.mask = (uint) (CommCtrlUnit.LVIF_PARAM | CommCtrlUnit.LVIF_TEXT | CommCtrlUnit.LVIF_IMAGE);
				lvItem.iItem = Index;
				lvItem.iSubItem = 0;
				// The -1 text pointer and `I_IMAGECALLBACK` make the control request text and
				// image when it needs them, so it stores neither. The lParam carries the item's
				// hash code, the key used by `GetItem`.
				lvItem.pszText = new IntPtr(-1);
				lvItem.iImage = CommCtrlUnit.I_IMAGECALLBACK;
				lvItem.lParam = Item.GetHashCode();
				if (CommCtrlUnit.ListView_InsertItem(Handle, lvItem) < 0)
					throw new EOutOfResources(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.ComStrs.Unit), "Elrevia.Vcl.ComStrs:sInsertError"));
			}
			// Runs in both modes once the row or count exists.
			Owner.InsertItem(Item);
			return Item;
		}

		public TListItem Insert(int Index)
		{
			return AddItem(null, Index);
		}

		public void BeginUpdate()
		{
			// Only the outermost `BeginUpdate` turns redrawing off. After Begin, Begin, End the
			// depth is 1, so drawing stays suspended.
			if (FUpdateCount == 0)
				SetUpdateState(true);
			FUpdateCount++;
		}

		public void EndUpdate()
		{
			FUpdateCount--;
			if (FUpdateCount == 0)
				SetUpdateState(false);
		}

		public void Clear()
		{
			BeginUpdate();
			try
			{
				if (Owner.OwnerData)
				{
					FCount = 0;
					if (Owner.HandleAllocated())
						CommCtrlUnit.ListView_DeleteAllItems(Handle);
				}
				else
				{
					// Deletes from the last index down, so removing a row never shifts the index
					// of a row still to be visited.
					for (int i = Count - 1; i >= 0; i--)
						Owner.Delete(this[i]);
				}
			}
			finally
			{
				EndUpdate();
			}
		}

		public void Delete(int Index)
		{
			Owner.Delete(this[Index]);
		}

		public int IndexOf(TListItem Value)
		{
			// Linear search that compares each `GetItem` result with `Value`, returning the first
			// matching index or -1.
			int last = Count - 1;
			for (int i = 0; i <= last; i++)
			{
				if (object.Equals(GetItem(i), Value))
					return i;
			}
			return -1;
		}

		public virtual void Assign(MarshalByRefObject Source)
		{
			if (Source is TListItems)
			{
				TListItems items = (TListItems) Source;
				// The whole clear-and-copy runs inside one update, so the control redraws once,
				// and the `finally` keeps the update count balanced if a copy throws. Any other
				// source goes to the generic persistent assignment.
				BeginUpdate();
				try
				{
					Clear();
					int last = items.Count - 1;
					for (int i = 0; i <= last; i++)
						Add().Assign(items[i]);
				}
				finally
				{
					EndUpdate();
				}
			}
			else
				TPersistentHelper.Assign(this, Source);
		}

		[Browsable(false)]
		public int Count
		{
			get {
				return GetCount();
			}
			set {
				SetCount(value);
			}
		}

		[Browsable(false)]
		public uint Handle
		{
			[return: Elrevia.Vcl.Windows.HWND]
			get {
				return GetHandle();
			}
		}

		[IndexerName("Item")]
		[Browsable(false)]
		public TListItem this[int Index]
		{
			get {
				return GetItem(Index);
			}
			set {
				SetItem(Index, value);
			}
		}

		[Browsable(false)]
		public TCustomListView Owner
		{
			get {
				return FOwner;
			}
		}

		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			TPersistentHelper.AssignTo(this, Dest);
		}
		/// <summary>
		/// Each explicit `IPersistentVirtuals` member forwards to a protected virtual method, so
		/// subclasses can override the behaviour the helpers call.
		/// </summary>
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
			return FOwner;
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
		public void Free()
		{
			TObjectHelper.Free(this);
		}
		[return: TAliasType(typeof(TClass))]
		public Elrevia.Delphi.System.TMetaClass ClassType()
		{
			return TObjectHelper.ClassType(this);
		}
		public static string ClassName(MetaTListItems Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		public static bool ClassNameIs(MetaTListItems Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		[return: TAliasType(typeof(TClass))]
		public static Elrevia.Delphi.System.TMetaClass ClassParent(MetaTListItems Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		public static Type ClassInfo(MetaTListItems Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		public static bool InheritsFrom(MetaTListItems Self, Elrevia.Delphi.System.TMetaClass AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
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
