/*
 * Keeps the managed TTreeNode objects in step with the items of the owning tree view's control.
 * Adding goes from InternalAddObject to AddItem, which inserts the control item and writes that
 * item's handle into its own lParam. The node is then filed in FNodeHashTable under that handle,
 * and GetNode reverses the map by reading lParam back. Index access walks the control in GetNext
 * order, starting from a one-entry cache that AddItem, Clear and Delete reset. Node data and
 * expanded states go through the Read/Write stream methods, and BeginUpdate/EndUpdate nest redraw
 * suspension with a counter.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.CommCtrl;
using CommCtrlUnit = Elrevia.Vcl.CommCtrl.Unit;

namespace Elrevia.Vcl.ComCtrls
{
	/// <summary>
	/// The nodes of a tree view. The nodes live in the tree view control: each control item keeps its own handle in
	/// its lParam, and FNodeHashTable maps that handle to the node (InternalMove clears the lParam of an item it is
	/// about to delete, so that the control's deletion notice finds no node for it).
	/// </summary>
	public class TTreeNodes : MarshalByRefObject, IDisposable, IPersistentVirtuals
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTTreeNodes : Elrevia.Delphi.System.TMetaClass
		{
			public static MetaTTreeNodes Instance;
			public MetaTTreeNodes()
			{
				FInstanceTypeHandle = typeof(TTreeNodes).TypeHandle;
			}
			static MetaTTreeNodes()
			{
				Instance = new MetaTTreeNodes();
				RuntimeHelpers.RunClassConstructor(typeof(TTreeNodes).TypeHandle);
			}
			public virtual object __n44d8890f883820620ec58307(TCustomTreeView AOwner)
			{
				return new TTreeNodes(AOwner);
			}
		}

		/// <summary>
		/// Special parent and insert-after handles of the control; TVI_ROOT is the parent passed
		/// for top-level nodes.
		/// </summary>
		internal static readonly IntPtr TVI_ROOT = (IntPtr)(-65536);
		internal static readonly IntPtr TVI_FIRST = (IntPtr)(-65535);
		internal static readonly IntPtr TVI_LAST = (IntPtr)(-65534);

		internal TCustomTreeView FOwner;
		/// <summary>
		/// Nesting depth of BeginUpdate; the automatic sort after an add is skipped while it is
		/// above zero.
		/// </summary>
		internal int FUpdateCount;
		/// <summary>
		/// True only during ReadNodeData; InternalAddObject then leaves the Added notice to
		/// ReadNodeData, which sends it once the node has read its data.
		/// </summary>
		internal bool FReading;
		/// <summary>
		/// Last node found by index and its index, letting GetNodeFromIndex walk forward from it
		/// instead of from the first node.
		/// </summary>
		internal TNodeCache FNodeCache;
		/// <summary>
		/// Maps a control item handle (as IntPtr) to its TTreeNode; the keys are the same values
		/// AddItem writes into each item's lParam.
		/// </summary>
		internal Hashtable FNodeHashTable;
		protected internal bool Disposed_;

		static TTreeNodes()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		public TTreeNodes(TCustomTreeView AOwner)
		{
			TPersistentHelper.Create(this);
			FOwner = AOwner;
			FNodeHashTable = new Hashtable();
		}

		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				// Clear frees the nodes once; Disposed_ makes a second Dispose do nothing.
				Clear();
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
			// With no window handle yet there are no control items, so 0 is returned without
			// asking the control.
			if (Owner.HandleAllocated())
				return (int) CommCtrlUnit.TreeView_GetCount(Handle);
			return 0;
		}

		internal void SetUpdateState(bool Updating)
		{
			// The message's wParam is 0 when an update starts and 1 when it ends; leaving the
			// update also repaints the owner through Refresh.
			Elrevia.Vcl.Windows.Unit.SendMessage(Handle, 11, Updating ? 0 : 1, 0);
			if (!Updating)
				Owner.Refresh();
		}

		internal void ClearCache()
		{
			FNodeCache.CacheNode = null;
			FNodeCache.CacheIndex = 0;
		}

		internal tagTVITEM CreateItem(TTreeNode Node)
		{
			tagTVITEM Result = default(tagTVITEM);
			// Marks the node as present in the control before the item is actually inserted.
			Node.FInTree = true;
			// Bits 1, 2 and 32 match TVIF_TEXT, TVIF_IMAGE and TVIF_SELECTEDIMAGE in the
			// constants; 4 is the flag AddItem and GetNode use to reach lParam.
			Result.mask = 1u | 2u | 4u | 32u;
			Result.pszText = new IntPtr(-1);
			// -1 is I_IMAGECALLBACK, so the control asks for the image indexes by notification
			// instead of storing them; pszText is set to -1 for the text likewise.
			Result.iImage = -1;
			Result.iSelectedImage = -1;
			return Result;
		}

		internal IntPtr AddItem(IntPtr Parent, IntPtr Target, tagTVITEM Item, TAddMode AddMode)
		{
			tagTVINSERTSTRUCT insertStruct = default(tagTVINSERTSTRUCT);
			// Any insertion shifts the GetNext order, so the index cache is dropped first.
			ClearCache();
			insertStruct.hParent = Parent;
			// An AddMode outside these three leaves hInsertAfter zero.
			switch (AddMode)
			{
				case TAddMode.taAddFirst:
					insertStruct.hInsertAfter = TVI_FIRST;
					break;
				case TAddMode.taAdd:
					insertStruct.hInsertAfter = TVI_LAST;
					break;
				case TAddMode.taInsert:
					insertStruct.hInsertAfter = Target;
					break;
			}
			insertStruct.item = Item;
			// Stops any pending delayed selection change before the control is altered.
			Owner.FChangeTimer.Enabled = false;
			IntPtr Result = CommCtrlUnit.TreeView_InsertItem(Handle, insertStruct);
			// A zero handle means the control refused the item; InternalAddObject turns that into
			// EOutOfResources.
			if (Result != IntPtr.Zero)
			{
				tagTVITEM param = default(tagTVITEM);
				param.mask = 4u;
				param.hItem = Result;
				// The item's lParam becomes its own handle, which is the key FNodeHashTable files
				// the node under, so GetNode can go from item to node.
				param.lParam = (int) Result;
				CommCtrlUnit.TreeView_SetItem(Handle, param);
			}
			return Result;
		}

		internal TTreeNode InternalAddObject(TTreeNode Node, [In] string S, object Ptr, TAddMode AddMode)
		{
			return InternalAddObject(Node, IntPtr.Zero, S, Ptr, AddMode);
		}

		/// <summary>Adds a node under Node (the root when null): first, last, or after the item Target.</summary>
		internal TTreeNode InternalAddObject(TTreeNode Node, IntPtr Target, [In] string S, object Ptr, TAddMode AddMode)
		{
			TTreeNode Result = Owner.CreateNode();
			try
			{
				Result.FText = S;
				Result.FData = Ptr;
				// A null Node means a top-level node under TVI_ROOT.
				IntPtr parentId = Node != null ? Node.ItemId : TVI_ROOT;
				Result.FItemId = AddItem(parentId, Target, CreateItem(Result), AddMode);
				if (Result.FItemId == IntPtr.Zero)
					throw new EOutOfResources(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.ComStrs.Unit), "Elrevia.Vcl.ComStrs:sInsertError"));
				FNodeHashTable.Add(Result.FItemId, Result);
				if (!FReading)
					Owner.Added(Result);
				// Keeps text-sorted trees in order after each add, but not inside BeginUpdate; it
				// resorts under the new node's parent, or the whole tree at the top level.
				if ((Owner.SortType == TSortType.stText || Owner.SortType == TSortType.stBoth) && FUpdateCount == 0)
				{
					if (Node != null)
						Node.AlphaSort(false);
					else
						Owner.AlphaSort(false);
				}
			}
			catch
			{
				// Only a node that never got a control item is freed; one already inserted is left
				// in the tree, and the exception is rethrown either way.
				if (Result.FItemId == IntPtr.Zero)
					Result.Free();
				throw;
			}
			return Result;
		}

		public TTreeNode AddChildFirst(TTreeNode Parent, [In] string S)
		{
			return AddChildObjectFirst(Parent, S, null);
		}

		public TTreeNode AddChildObjectFirst(TTreeNode Parent, [In] string S, object Ptr)
		{
			return InternalAddObject(Parent, S, Ptr, TAddMode.taAddFirst);
		}

		public TTreeNode AddChild(TTreeNode Parent, [In] string S)
		{
			return AddChildObject(Parent, S, null);
		}

		public TTreeNode AddChildObject(TTreeNode Parent, [In] string S, object Ptr)
		{
			return InternalAddObject(Parent, S, Ptr, TAddMode.taAdd);
		}

		public TTreeNode AddFirst(TTreeNode Sibling, [In] string S)
		{
			return AddObjectFirst(Sibling, S, null);
		}

		public TTreeNode AddObjectFirst(TTreeNode Sibling, [In] string S, object Ptr)
		{
			// Adding next to a sibling means adding under that sibling's parent; a null sibling
			// puts the node at the top level.
			if (Sibling != null)
				Sibling = Sibling.Parent;
			return InternalAddObject(Sibling, S, Ptr, TAddMode.taAddFirst);
		}

		public TTreeNode Add(TTreeNode Sibling, [In] string S)
		{
			return AddObject(Sibling, S, null);
		}

		public TTreeNode AddObject(TTreeNode Sibling, [In] string S, object Ptr)
		{
			if (Sibling != null)
				Sibling = Sibling.Parent;
			return InternalAddObject(Sibling, S, Ptr, TAddMode.taAdd);
		}

		public TTreeNode Insert(TTreeNode Sibling, [In] string S)
		{
			return InsertObject(Sibling, S, null);
		}

		public TTreeNode InsertObject(TTreeNode Sibling, [In] string S, object Ptr)
		{
			// Places the new node just before Sibling by inserting after Sibling's previous
			// sibling, or first under the parent when there is none. Example: with siblings A, B,
			// C, inserting at B goes after A, and inserting at A goes first. A null Sibling puts
			// the node first at the top level.
			TTreeNode parent = null;
			IntPtr afterId = IntPtr.Zero;
			if (Sibling != null)
			{
				parent = Sibling.Parent;
				Sibling = Sibling.getPrevSibling();
				if (Sibling != null)
					afterId = Sibling.ItemId;
			}
			return InternalAddObject(parent, afterId, S, Ptr, afterId == IntPtr.Zero ? TAddMode.taAddFirst : TAddMode.taInsert);
		}

		public void BeginUpdate()
		{
			// Only the outermost BeginUpdate stops redrawing, and only the matching outermost
			// EndUpdate restores it; two BeginUpdate calls need two EndUpdate calls before the
			// tree repaints.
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
			ClearCache();
			if (Owner.HandleAllocated())
				CommCtrlUnit.TreeView_DeleteAllItems(Handle);
			// Nodes are copied out and the table emptied before any node is freed, so freeing
			// never walks the live table.
			object[] nodes = new object[FNodeHashTable.Count];
			FNodeHashTable.Values.CopyTo(nodes, 0);
			FNodeHashTable.Clear();
			for (int i = 0; i < nodes.Length; i++)
			{
				TTreeNode node = nodes[i] as TTreeNode;
				// The control items are already deleted, so each node loses its item handle before
				// Free.
				node.FItemId = IntPtr.Zero;
				node.Free();
			}
		}

		public void Delete(TTreeNode Node)
		{
			ClearCache();
			Node.Delete();
		}

		public TTreeNode GetFirstNode()
		{
			return GetNode(CommCtrlUnit.TreeView_GetRoot(Handle));
		}

		public TTreeNode GetNode(IntPtr ItemId)
		{
			tagTVITEM item = default(tagTVITEM);
			// A zero handle maps to no node without querying the control.
			if (ItemId == IntPtr.Zero)
				return null;
			item.mask = 4u;
			item.hItem = ItemId;
			if (CommCtrlUnit.TreeView_GetItem(Handle, ref item) != 0)
			{
				int lParam = item.lParam;
				// An item whose lParam was cleared gives null, and so does a nonzero lParam
				// missing from the table, through the as cast.
				if (lParam != 0)
					return FNodeHashTable[(IntPtr) lParam] as TTreeNode;
			}
			return null;
		}

		public TTreeNode GetNodeFromIndex(int Index)
		{
			TTreeNode Result;
			int i;
			if (Index < 0)
				return null;
			// The cache is reused only when moving forward: after index 5 is found, index 7 takes
			// two GetNext steps from it, while index 3 restarts at the first node.
			if (FNodeCache.CacheNode != null && Index >= FNodeCache.CacheIndex)
			{
				Result = FNodeCache.CacheNode;
				i = FNodeCache.CacheIndex;
			}
			else
			{
				Result = GetFirstNode();
				i = 0;
			}
			while (Result != null && i < Index)
			{
				Result = Result.GetNext();
				i++;
			}
			// An index past the last node returns null and leaves the cache as it was.
			if (Result != null)
			{
				FNodeCache.CacheNode = Result;
				FNodeCache.CacheIndex = Index;
			}
			return Result;
		}

		public virtual void Assign(MarshalByRefObject Source)
		{
			if (Source is TTreeNodes)
			{
				// Copies another node list by writing it to a memory stream and reading it back,
				// which replaces all current nodes.
				TMemoryStream stream = new TMemoryStream();
				try
				{
					((TTreeNodes) Source).WriteNodeData(stream);
					stream.Position = 0;
					ReadNodeData(stream);
				}
				finally
				{
					stream.Free();
				}
			}
			else
				TPersistentHelper.Assign(this, Source);
		}

		internal void ReadNodeData(TStream Stream)
		{
			int count = 0;
			TNodeInfo info = default(TNodeInfo);
			Clear();
			// The stream starts with a 4-byte count of top-level nodes, as WriteNodeData writes
			// it.
			Stream.ReadBuffer(ref count, 4);
			FReading = true;
			try
			{
				for (int i = 0; i < count; i++)
				{
					// Each node is added empty at the top level and then fills itself from the
					// stream.
					TTreeNode node = AddChild(null, "");
					node.ReadNodeData(Stream, info);
					Owner.Added(node);
				}
			}
			finally
			{
				// Reset even if reading fails, so later adds notify the owner again.
				FReading = false;
			}
		}

		internal void WriteNodeData(TStream Stream)
		{
			int count = 0;
			TNodeInfo info = default(TNodeInfo);
			TTreeNode node = GetFirstNode();
			// The first pass counts only top-level siblings, because the count must be written
			// before the nodes.
			while (node != null)
			{
				count++;
				node = node.getNextSibling();
			}
			Stream.WriteBuffer(count, 4);
			node = GetFirstNode();
			while (node != null)
			{
				node.WriteNodeData(Stream, info);
				node = node.getNextSibling();
			}
		}

		internal void ReadExpandedState(TStream Stream)
		{
			int count = 0;
			byte expanded = 0;
			// A stream already at its end carries no expanded states, and the nodes are left
			// unchanged.
			if (Stream.Position < Stream.Size)
				Stream.ReadBuffer(ref count, 4);
			else
				return;
			int index = 0;
			TTreeNode node = GetFirstNode();
			// One byte per node in GetNext order, with nonzero meaning expanded; reading stops
			// when either the stored count or the nodes run out.
			while (index < count && node != null)
			{
				Stream.ReadBuffer(ref expanded, 1);
				node.Expanded = expanded != 0;
				index++;
				node = node.GetNext();
			}
		}

		internal void WriteExpandedState(TStream Stream)
		{
			// Count covers all items in the control, and one byte follows for each node GetNext
			// reaches.
			int count = Count;
			Stream.WriteBuffer(count, 4);
			TTreeNode node = GetFirstNode();
			while (node != null)
			{
				// One byte per node: 1 for expanded, 0 otherwise.
				Stream.WriteBuffer((uint) (node.Expanded ? 1 : 0), 1);
				node = node.GetNext();
			}
		}

		[Browsable(false)]
		public int Count
		{
			get {
				return GetCount();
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
		public TTreeNode this[int Index]
		{
			get {
				return GetNodeFromIndex(Index);
			}
		}

		[Browsable(false)]
		public TCustomTreeView Owner
		{
			get {
				return FOwner;
			}
		}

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
		public static string ClassName(MetaTTreeNodes Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		public static bool ClassNameIs(MetaTTreeNodes Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		[return: TAliasType(typeof(TClass))]
		public static Elrevia.Delphi.System.TMetaClass ClassParent(MetaTTreeNodes Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		public static Type ClassInfo(MetaTTreeNodes Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		public static bool InheritsFrom(MetaTTreeNodes Self, Elrevia.Delphi.System.TMetaClass AClass)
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
