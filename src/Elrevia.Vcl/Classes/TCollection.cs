/*
 * Keeps a list of items of one class, with a two-way link between each item and its collection.
 * Add asks the item metaclass to construct an item with the collection. The item's constructor
 * calls SetCollection, which reaches InsertItem to append the item, set its back-reference and
 * give it the next ID. Removal runs the other way through RemoveItem. Changes end in Update
 * through Changed unless FUpdateCount is above zero, so BeginUpdate and EndUpdate must be paired
 * to batch work into one Update at the end.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Classes
{
	/// <summary>The Delphi alias TCollectionItemClass, named in [TAliasType(typeof(TCollectionItemClass))]; its values are TCollectionItem.fy.</summary>
	public class TCollectionItemClass : TAliasTypeBase
	{
		public TCollectionItemClass()
		{
		}

		public Type GetOriginalType()
		{
			// The alias stands for the general metaclass type.
			return typeof(TMetaClass);
		}
	}

	/// <summary>An item of a collection: it belongs to one collection and has an index and an ID there.</summary>
	public class TCollectionItem : TPersistent, IDisposable
	{
		internal TCollection FCollection;
		/// <summary>
		/// Assigned once by InsertItem from the collection's counter.
		/// </summary>
		internal int FID;
		protected internal bool Disposed_;

		public TCollectionItem(TCollection Collection)
		{
			// The item joins Collection here through InsertItem, so it is already in the list when
			// construction ends.
			SetCollection(Collection);
		}

		protected internal virtual void SetCollection(TCollection Value)
		{
			// Moves the item between collections: the old one removes it, and the new one inserts
			// it with a fresh ID. Passing null only removes it.
			if (FCollection != Value)
			{
				if (FCollection != null)
					FCollection.RemoveItem(this);
				if (Value != null)
					Value.InsertItem(this);
			}
		}

		/// <summary>Tells the collection this item (or, with AllItems, every item) changed.</summary>
		protected internal void Changed(bool AllItems)
		{
			// Nothing is reported during an update. A Changed call made between BeginUpdate and
			// EndUpdate is covered by the single Update(null) at EndUpdate.
			if (FCollection != null && FCollection.FUpdateCount == 0)
				FCollection.Update(AllItems ? null : this);
		}

		protected internal virtual int GetIndex()
		{
			return FCollection != null ? FCollection.FItems.IndexOf(this) : -1;
		}

		protected internal virtual void SetIndex(int Value)
		{
			int CurIndex = GetIndex();
			// An item in no collection (index -1), or already at Value, does not move.
			if (CurIndex >= 0 && CurIndex != Value)
			{
				FCollection.FItems.Move(CurIndex, Value);
				// Changed(true) reports every item, because a move shifts the indices of the items
				// in between.
				Changed(true);
			}
		}

		protected internal virtual string GetDisplayName()
		{
			return TObjectHelper.ClassName(this);
		}

		protected internal virtual void SetDisplayName([In] string Value)
		{
			Changed(false);
		}

		public override string GetNamePath()
		{
			// For example, the collection path "Grid.Columns" with index 2 gives
			// "Grid.Columns[2]". An item in no collection gives its class name.
			if (FCollection != null)
				return FCollection.GetNamePath() + "[" + GetIndex().ToString() + "]";
			return TObjectHelper.ClassName(this);
		}

		protected internal override MarshalByRefObject GetOwner()
		{
			return FCollection;
		}

		/// <summary>Takes the item out of its collection.</summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				// Leaving the collection is all an item's disposal does; Disposed_ makes a second
				// call do nothing.
				SetCollection(null);
				Disposed_ = true;
			}
		}

		[Browsable(false)]
		public TCollection Collection
		{
			get { return FCollection; }
			set { SetCollection(value); }
		}

		[Browsable(false)]
		public int ID
		{
			get { return FID; }
		}

		[Browsable(false)]
		public int Index
		{
			get { return GetIndex(); }
			set { SetIndex(value); }
		}

		[Browsable(false)]
		public string DisplayName
		{
			get { return GetDisplayName(); }
			set { SetDisplayName(value); }
		}

		static TCollectionItem()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		[ComVisible(false), CLSCompliant(false)]
		public class MetaTCollectionItem : TMetaClass
		{
			public static MetaTCollectionItem Instance;

			public MetaTCollectionItem()
			{
				FInstanceTypeHandle = typeof(TCollectionItem).TypeHandle;
			}

			static MetaTCollectionItem()
			{
				Instance = new MetaTCollectionItem();
				RuntimeHelpers.RunClassConstructor(typeof(TCollectionItem).TypeHandle);
			}

			/// <summary>Creates an item of this class in Collection.</summary>
			public virtual object __n44d8890f883820620ec58307(TCollection Collection)
			{
				// Builds an instance of the item class this metaclass stands for, through its
				// constructor that takes a TCollection.
				return Activator.CreateInstance(InstanceType(), new object[] { Collection });
			}
		}
	}

	/// <summary>A list of items of one class (TCollectionItem.fy), streamed as a list of their properties.</summary>
	public class TCollection : TPersistent, IDisposable
	{
		internal TCollectionItem.MetaTCollectionItem FItemClass;
		internal TList FItems;
		internal int FUpdateCount;
		/// <summary>
		/// Source of item IDs. It starts at 0, grows by one per insert and never goes down, so IDs
		/// are not reused. After items 0 and 1 exist, removing 0 and adding one gives ID 2.
		/// </summary>
		internal int FNextID;
		internal string FPropName;
		protected internal bool Disposed_;

		public TCollection([TAliasType(typeof(TCollectionItemClass))] TCollectionItem.MetaTCollectionItem ItemClass)
		{
			FItemClass = ItemClass;
			FItems = new TList();
		}

		internal void InsertItem(TCollectionItem Item)
		{
			// Throws EListError for an item that is not of the collection's item class or a
			// descendant of it.
			if (!FItemClass.InstanceType().IsInstanceOfType(Item))
				throw new EListError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SInvalidProperty"));
			FItems.Add(Item);
			Item.FCollection = this;
			Item.FID = FNextID;
			FNextID++;
			SetItemName(Item);
			Notify(Item, TCollectionNotification.cnAdded);
			Changed();
		}

		internal void RemoveItem(TCollectionItem Item)
		{
			// Notify runs while the item is still in the list. Removing the last item needs no
			// search; any other item is found by Remove.
			Notify(Item, TCollectionNotification.cnExtracting);
			if (FItems.Count > 0 && FItems.Last() == Item)
				FItems.Delete(FItems.Count - 1);
			else
				FItems.Remove(Item);
			Item.FCollection = null;
			Changed();
		}

		protected internal void Changed()
		{
			if (FUpdateCount == 0)
				Update(null);
		}

		/// <summary>Called after Item (every item when nil) changed.</summary>
		protected internal virtual void Update(TCollectionItem Item)
		{
		}

		protected internal virtual void Notify(TCollectionItem Item, TCollectionNotification Action)
		{
		}

		protected internal virtual void SetItemName(TCollectionItem Item)
		{
		}

		protected internal virtual int GetCount()
		{
			return FItems.Count;
		}

		protected internal TCollectionItem GetItem(int Index)
		{
			return FItems[Index] as TCollectionItem;
		}

		protected internal void SetItem(int Index, TCollectionItem Value)
		{
			(FItems[Index] as TCollectionItem).Assign(Value);
		}

		public TCollectionItem Add()
		{
			// The metaclass constructs the item with this collection, and that constructor inserts
			// it, so the item is in the list on return.
			return FItemClass.__n44d8890f883820620ec58307(this) as TCollectionItem;
		}

		public TCollectionItem Insert(int Index)
		{
			TCollectionItem Result = Add();
			// The new item is appended, then moved to Index.
			Result.Index = Index;
			return Result;
		}

		public void Delete(int Index)
		{
			Notify(GetItem(Index), TCollectionNotification.cnDeleting);
			// Subclasses receive cnDeleting before the item is freed.
			GetItem(Index).Free();
		}

		public void Clear()
		{
			if (FItems.Count > 0)
			{
				BeginUpdate();
				try
				{
					// The loop relies on freeing an item taking it out of FItems. Taking the last
					// item each time lets RemoveItem skip its search.
					while (FItems.Count > 0)
						(FItems.Last() as TCollectionItem).Free();
				}
				finally
				{
					EndUpdate();
				}
			}
		}

		public virtual void BeginUpdate()
		{
			FUpdateCount++;
		}

		public virtual void EndUpdate()
		{
			// Update runs only when the count is back to 0, so two BeginUpdate calls need two
			// EndUpdate calls.
			FUpdateCount--;
			Changed();
		}

		public TCollectionItem FindItemID(int ID)
		{
			// Linear search by ID; returns null when no item has it.
			for (int I = 0; I < FItems.Count; I++)
			{
				TCollectionItem Result = FItems[I] as TCollectionItem;
				if (Result.FID == ID)
					return Result;
			}
			return null;
		}

		public MarshalByRefObject Owner()
		{
			return GetOwner();
		}

		public override void Assign(MarshalByRefObject Source)
		{
			if (Source is TCollection)
			{
				BeginUpdate();
				try
				{
					// All of this is one update: the old items go, each source item gets a new
					// item filled in by its Assign, and one Update follows at EndUpdate.
					Clear();
					TCollection S = Source as TCollection;
					for (int I = 0; I < S.Count; I++)
						Add().Assign(S.GetItem(I));
				}
				finally
				{
					EndUpdate();
				}
			}
			else
				base.Assign(Source);
		}

		/// <summary>The name path of the owner followed by the name of the owner's property holding this collection.</summary>
		public override string GetNamePath()
		{
			MarshalByRefObject AOwner = GetOwner();
			if (AOwner == null)
				return TObjectHelper.ClassName(this);
			// The owner's name path comes from the persistent helper's GetNamePath.
			string Result = (Elrevia.Delphi.System.Unit.GetClassHelper(AOwner, typeof(TPersistentHelper)) as IPersistentHelper).GetNamePath();
			// The class name is returned when there is no owner, when the owner's path is empty,
			// or when no owner property holds this collection.
			if (string.IsNullOrEmpty(Result))
				return TObjectHelper.ClassName(this);
			string APropName = GetPropName();
			if (string.IsNullOrEmpty(APropName))
				return TObjectHelper.ClassName(this);
			return Result + "." + APropName;
		}

		/// <summary>The name of the owner's property whose value is this collection.</summary>
		protected internal string GetPropName()
		{
			MarshalByRefObject AOwner = GetOwner();
			// Searches the owner's public, readable, non-indexed instance properties of a
			// TCollection type for one whose value is this object. The first match is cached. When
			// nothing matches, null is returned and the search runs again on the next call.
			if (string.IsNullOrEmpty(FPropName) && AOwner != null)
				foreach (PropertyInfo Prop in AOwner.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
					if (Prop.CanRead && Prop.GetIndexParameters().Length == 0 && typeof(TCollection).IsAssignableFrom(Prop.PropertyType) && Prop.GetValue(AOwner, null) == this)
					{
						FPropName = Prop.Name;
						break;
					}
			return FPropName;
		}

		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				// With the count already at 1, Clear's BeginUpdate and EndUpdate take it from 1 to
				// 2 and back to 1, so no Update runs during disposal.
				FUpdateCount = 1;
				Clear();
				Disposed_ = true;
			}
		}

		[Browsable(false)]
		public int Count
		{
			get { return GetCount(); }
		}

		[Browsable(false)]
		[TAliasType(typeof(TCollectionItemClass))]
		public TCollectionItem.MetaTCollectionItem ItemClass
		{
			get { return FItemClass; }
		}

		[Browsable(false)]
		public TCollectionItem this[int Index]
		{
			get { return GetItem(Index); }
			set { SetItem(Index, value); }
		}

		[Browsable(false)]
		public int UpdateCount
		{
			get { return FUpdateCount; }
		}

		static TCollection()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		[ComVisible(false), CLSCompliant(false)]
		public class MetaTCollection : TMetaClass
		{
			public static MetaTCollection Instance;

			public MetaTCollection()
			{
				FInstanceTypeHandle = typeof(TCollection).TypeHandle;
			}

			static MetaTCollection()
			{
				Instance = new MetaTCollection();
				RuntimeHelpers.RunClassConstructor(typeof(TCollection).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307([TAliasType(typeof(TCollectionItemClass))] TCollectionItem.MetaTCollectionItem ItemClass)
			{
				return new TCollection(ItemClass);
			}
		}
	}
}
