/*
 * Wraps one item of a Win32 tree-view control as a managed node object. The node stores no tree
 * links of its own: parent, children, siblings, counts and indexes are read back from the control
 * on each call through the item handle in FItemId, then mapped to node objects by the owning
 * TTreeNodes. Text, data and image indexes are cached in fields and pushed to the control by the
 * property setters, and most of these do nothing once Dispose has set FDeleting. Moving a node
 * rebuilds it and its subtree as new control items. Sorting passes a comparison wrapper to the
 * control through a GCHandle. ReadData, ReadNodeData and WriteNodeData stream a node and its
 * descendants depth-first as size-prefixed records.
 */
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.CommCtrl;
using Elrevia.Vcl.ComStrs;
using Elrevia.Vcl.ImgList;
using Elrevia.Vcl.RTLConsts;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.ComCtrls {
	public class TTreeNode : MarshalByRefObject, IDisposable, IPersistentVirtuals {
		/// <summary>
		/// The TTreeNodes collection this node belongs to; it resolves control item handles back to
		/// node objects and holds the node cache that many operations clear.
		/// </summary>
		internal TTreeNodes FOwner;
		/// <summary>
		/// Cached label text; the Text getter returns this field directly, and SetText compares
		/// against it before touching the control.
		/// </summary>
		internal string FText;
		internal object FData;
		/// <summary>
		/// Handle of this node's item inside the control, or zero when there is none; every
		/// navigation call checks it before querying the control, and InternalMove replaces it.
		/// </summary>
		internal IntPtr FItemId;
		internal int FImageIndex;
		internal int FSelectedIndex;
		/// <summary>
		/// Overlay and state indexes start at -1 in the constructor, while image and selected
		/// indexes start at 0.
		/// </summary>
		internal int FOverlayIndex;
		internal int FStateIndex;
		/// <summary>
		/// Set at the start of Dispose; most getters and setters check it and return defaults or do
		/// nothing once it is true.
		/// </summary>
		internal bool FDeleting;
		/// <summary>
		/// Read by SetData and SetText to decide whether a change should trigger a re-sort of the
		/// node's sibling level.
		/// </summary>
		internal bool FInTree;
		protected internal bool Disposed_;

		/// <summary>
		/// Forces the class constructor of Unit to run before any TTreeNode is used.
		/// </summary>
		static TTreeNode() {
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTTreeNode : TMetaClass {
			public static MetaTTreeNode Instance;

			static MetaTTreeNode() {
				Instance = new MetaTTreeNode();
				// Makes sure TTreeNode's own static constructor has run once the metaclass exists.
				RuntimeHelpers.RunClassConstructor(typeof(TTreeNode).TypeHandle);
			}

			public MetaTTreeNode() {
				FInstanceTypeHandle = typeof(TTreeNode).TypeHandle;
			}

			public virtual object __n44d8890f883820620ec58307(TTreeNodes AOwner) {
				return new TTreeNode(AOwner);
			}
		}

		/// <summary>
		/// Sorts with the default comparison, since a null SortProc makes CustomSort use the tree
		/// view's DefaultTreeViewSort.
		/// </summary>
		public bool AlphaSort([DefaultParameterValue(false)] bool ARecurse) {
			return CustomSort(null, null, ARecurse == true);
		}

		/// <summary>
		/// Copies the node-level properties from another TTreeNode through the setters, so each
		/// value reaches the control. Any other source, or a call made while this node is deleting,
		/// falls back to the generic persistent assignment.
		/// </summary>
		public virtual void Assign(MarshalByRefObject Source) {
			// The node cache is cleared first because the assignment can change what the cached
			// entry relates to.
			Owner.ClearCache();
			if (!Deleting && Source is TTreeNode) {
				TTreeNode source = Source as TTreeNode;
				Text = source.Text;
				Data = source.Data;
				ImageIndex = source.ImageIndex;
				SelectedIndex = source.SelectedIndex;
				StateIndex = source.StateIndex;
				OverlayIndex = source.OverlayIndex;
				Focused = source.Focused;
				DropTarget = source.DropTarget;
				Cut = source.Cut;
				HasChildren = source.HasChildren;
			}
			else {
				TPersistentHelper.Assign(this, Source);
			}
		}

		protected internal virtual void AssignTo(MarshalByRefObject Dest) {
			TPersistentHelper.AssignTo(this, Dest);
		}

		[return: TAliasType(typeof(TClass))]
		public TMetaClass ClassType() {
			return TObjectHelper.ClassType(this);
		}

		/// <summary>
		/// Class-level and object-level reflection helpers in this group all forward to
		/// TObjectHelper; the static ones take the metaclass explicitly as Self.
		/// </summary>
		public static string ClassName(MetaTTreeNode Self) {
			return TObjectHelper.ClassName(Self);
		}

		public static bool ClassNameIs(MetaTTreeNode Self, [In] string Name) {
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[return: TAliasType(typeof(TClass))]
		public static TMetaClass ClassParent(MetaTTreeNode Self) {
			return TObjectHelper.ClassParent(Self);
		}

		public static Type ClassInfo(MetaTTreeNode Self) {
			return TObjectHelper.ClassInfo(Self);
		}

		/// <summary>
		/// Explicit interface members forward to the virtual methods, so an override in a subclass
		/// is what the persistence helpers end up calling.
		/// </summary>
		void IPersistentVirtuals.AssignTo(MarshalByRefObject Dest) {
			AssignTo(Dest);
		}

		protected internal virtual void DefineProperties(TFiler Filer) {
			TPersistentHelper.DefineProperties(this, Filer);
		}

		void IPersistentVirtuals.DefineProperties(TFiler Filer) {
			DefineProperties(Filer);
		}

		public void Dispatch(ref object Message) {
			TObjectHelper.Dispatch(this, ref Message);
		}

		public void Free() {
			TObjectHelper.Free(this);
		}

		public static bool InheritsFrom(MetaTTreeNode Self, TMetaClass AClass) {
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		public static MemberInfo MethodAddress(MetaTTreeNode Self, [In] string AName) {
			return TObjectHelper.MethodAddress(Self, AName);
		}

		public static string MethodName(MetaTTreeNode Self, MemberInfo ACode) {
			return TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([In] string AName) {
			return TObjectHelper.FieldAddress(this, AName);
		}

		protected internal virtual MarshalByRefObject GetOwner() {
			return TPersistentHelper.GetOwner(this);
		}

		MarshalByRefObject IPersistentVirtuals.GetOwner() {
			return GetOwner();
		}

		public virtual string GetNamePath() {
			return TPersistentHelper.GetNamePath(this);
		}

		public virtual IDesignerNotify GetRootDesigner() {
			return TPersistentHelper.GetRootDesigner(this);
		}

		/// <summary>
		/// Returns true only when the node has exactly CompareMe children. Counting stops one child
		/// past the limit, so a large child list is not walked to the end. Example with CompareMe 1
		/// and children A and B: num reaches 2, 2 &gt; 1 breaks, and 2 == 1 gives false. With no
		/// children and CompareMe 0, the result is true.
		/// </summary>
		internal bool CompareCount(int CompareMe) {
			bool result = false;
			int num = 0;

			TTreeNode tTreeNode = getFirstChild();
			if (tTreeNode != null) {
				do {
					num++;
					tTreeNode = tTreeNode.GetNextChild(tTreeNode);
					if (num > CompareMe) {
						break;
					}
				}
				while (tTreeNode != null);
			}
			if (num == CompareMe) {
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Asks the tree view whether this node may expand or collapse. A node that is deleting, or
		/// has no children flag, always gets false.
		/// </summary>
		internal bool DoCanExpand(bool Expand) {
			bool result = false;
			if (!Deleting && HasChildren) {
				if (Expand) {
					result = TreeView.CanExpand(this);
				}
				else {
					result = TreeView.CanCollapse(this);
				}
			}
			return result;
		}

		/// <summary>
		/// Raises the tree view's expand or collapse handling for this node; it does not change the
		/// control itself.
		/// </summary>
		internal void DoExpand(bool Expand) {
			if (!Deleting && HasChildren) {
				if (Expand) {
					TreeView.Expand(this);
				}
				else {
					TreeView.Collapse(this);
				}
			}
		}

		/// <summary>
		/// With Recurse, walks the subtree in pre-order from this node and applies the
		/// non-recursive form to each node. The walk stops at the first node that is no longer a
		/// descendant of this one, or at the end of the tree.
		/// </summary>
		internal void ExpandItem(bool Expand, bool Recurse) {
			if (!Deleting) {
				if (Recurse) {
					TTreeNode tTreeNode = this;
					do {
						tTreeNode.ExpandItem(Expand, false);
						tTreeNode = tTreeNode.GetNext();
						if (tTreeNode == null) {
							return;
						}
					}
					while (tTreeNode.HasAsParent(this));
				}
				else {
					// FManualNotify is raised while the control is told to expand or collapse, and
					// reset in finally so an exception in a handler cannot leave it set.
					TreeView.FManualNotify = true;
					try {
						// Action 0 means the handler refused the change, so no message goes to the
						// control. Otherwise action 2 is used for expand and 1 for collapse.
						int action = 0;
						if (Expand) {
							if (DoCanExpand(true)) {
								action = 2;
								DoExpand(true);
							}
						}
						else if (DoCanExpand(false)) {
							action = 1;
							DoExpand(false);
						}
						if (action != 0) {
							CommCtrl.Unit.TreeView_Expand(Handle, ItemId, action);
						}
					}
					finally {
						TreeView.FManualNotify = false;
					}
				}
			}
		}

		/// <summary>
		/// Gives the node's position in a full pre-order walk of the tree. A cache hit returns the
		/// stored index; otherwise it counts GetPrev steps back to the start. Example: for a root
		/// with children A and B, B steps to A, then to the root, then to null, so the result is 2.
		/// </summary>
		internal int GetAbsoluteIndex() {
			int result;
			TNodeCache nodeCache = Owner.FNodeCache;
			if (object.Equals(nodeCache.CacheNode, this)) {
				result = Owner.FNodeCache.CacheIndex;
			}
			else if (IsFirstNode()) {
				result = 0;
			}
			else {
				result = -1;
				TTreeNode tTreeNode = this;
				do {
					result++;
					tTreeNode = tTreeNode.GetPrev();
				}
				while (tTreeNode != null);
			}
			return result;
		}

		public void Collapse(bool Recurse) {
			ExpandItem(false, Recurse);
		}

		/// <summary>
		/// Sorts this node's children in the control. The control calls back into
		/// CustomTreeViewSort, and that callback recovers the wrapper holding SortProc and Data
		/// from lParam. A null SortProc selects DefaultTreeViewSort.
		/// </summary>
		public bool CustomSort(TTVCompareProc SortProc, [Variants.Variant] object Data, [DefaultParameterValue(false)] bool ARecurse) {
			bool result = false;
			if (!Deleting) {
				Owner.ClearCache();
				tagTVSORTCB tVSortCB = default(tagTVSORTCB);
				TTVCompareWrapper tTVCompareWrapper = default(TTVCompareWrapper);
				tTVCompareWrapper.SortProc = ((SortProc != null) ? SortProc : new TTVCompareProc(Owner.Owner.DefaultTreeViewSort));
				tVSortCB.lpfnCompare = new PFNTVCOMPARE(Owner.Owner.CustomTreeViewSort);
				tTVCompareWrapper.Data = Data;
				tVSortCB.hParent = ItemId;
				// The GCHandle keeps the wrapper reachable while the control sorts and calls back.
				// It is freed in finally once the call returns.
				GCHandle gCHandle = GCHandle.Alloc(tTVCompareWrapper);
				try {
					tVSortCB.lParam = (int)(IntPtr)gCHandle;
					result = CommCtrl.Unit.TreeView_SortChildrenCB(Handle, tVSortCB, 0) != 0;
				}
				finally {
					gCHandle.Free();
				}
				// The recursive pass only descends into children that report HasChildren. It runs
				// after this level has been sorted, so it visits siblings in their new order.
				if (ARecurse) {
					TTreeNode tTreeNode = getFirstChild();
					if (tTreeNode != null) {
						do {
							if (tTreeNode.HasChildren == true) {
								tTreeNode.CustomSort(SortProc, Data, ARecurse: true);
							}
							tTreeNode = tTreeNode.getNextSibling();
						}
						while (tTreeNode != null);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Deleting a node means freeing it; Dispose then removes it from the control and the tree
		/// view. A node that is already deleting is left alone.
		/// </summary>
		public void Delete() {
			if (!Deleting) {
				Free();
			}
		}

		/// <summary>
		/// Clears the child flag even when the node is deleting, but sends the control message only
		/// when it is not.
		/// </summary>
		public void DeleteChildren() {
			Owner.ClearCache();
			if (!Deleting) {
				CommCtrl.Unit.TreeView_Expand(TreeView.Handle, ItemId, 32769);
			}
			HasChildren = false;
		}

		/// <summary>
		/// Returns an empty rectangle while deleting. TextOnly is passed as a LongBool of -1 for
		/// true and 0 for false.
		/// </summary>
		public TRect DisplayRect(bool TextOnly) {
			TRect result = default(TRect);
			if (!Deleting) {
				CommCtrl.Unit.TreeView_GetItemRect(Handle, ItemId, ref result, (LongBool)(-(TextOnly ? 1 : 0)));
			}
			return result;
		}

		/// <summary>
		/// Fails without calling the control when there is no window handle or no item handle.
		/// </summary>
		public bool EditText() {
			return Handle != 0 && ItemId != IntPtr.Zero && CommCtrl.Unit.TreeView_EditLabel(Handle, ItemId) != 0;
		}

		public void EndEdit(bool Cancel) {
			if (!Deleting) {
				CommCtrl.Unit.TreeView_EndEditLabelNow(Handle, (LongBool)(-(Cancel ? 1 : 0)));
			}
		}

		public void Expand(bool Recurse) {
			ExpandItem(true, Recurse);
		}

		public TTreeNode getFirstChild() {
			TTreeNode result = null;
			if (Handle != 0 && ItemId != IntPtr.Zero) {
				TTreeNodes fOwner = FOwner;
				result = fOwner.GetNode(CommCtrl.Unit.TreeView_GetChild(fOwner.Handle, ItemId));
			}
			return result;
		}

		[return: HWND]
		public uint GetHandle() {
			return TreeView.Handle;
		}

		/// <summary>
		/// Walks siblings from the first child until the next sibling is null; returns null when
		/// there are no children.
		/// </summary>
		public TTreeNode GetLastChild() {
			TTreeNode tTreeNode = getFirstChild();
			if (tTreeNode != null) {
				TTreeNode tTreeNode2 = tTreeNode;
				do {
					tTreeNode = tTreeNode2;
					tTreeNode2 = tTreeNode.getNextSibling();
				}
				while (tTreeNode2 != null);
			}
			return tTreeNode;
		}

		/// <summary>
		/// Finds the next node in pre-order: the first child, else the next sibling. Failing both,
		/// it climbs parents and takes the first ancestor that has a next sibling.
		/// </summary>
		public TTreeNode GetNext() {
			TTreeNode result = null;
			if (Handle != 0 && ItemId != IntPtr.Zero) {
				IntPtr intPtr = CommCtrl.Unit.TreeView_GetChild(Handle, ItemId);
				if (intPtr == IntPtr.Zero) {
					intPtr = CommCtrl.Unit.TreeView_GetNextSibling(Handle, ItemId);
				}
				for (IntPtr intPtr2 = ItemId; intPtr == IntPtr.Zero && intPtr2 != IntPtr.Zero; intPtr2 = CommCtrl.Unit.TreeView_GetParent(Handle, intPtr2), intPtr = CommCtrl.Unit.TreeView_GetNextSibling(Handle, intPtr2)) {
				}
				result = FOwner.GetNode(intPtr);
			}
			return result;
		}

		/// <summary>
		/// Value is the reference child; the result is its next sibling, or null for a null Value.
		/// </summary>
		public TTreeNode GetNextChild(TTreeNode Value) {
			if (Value != null) {
				return Value.getNextSibling();
			}
			return null;
		}

		public TTreeNode getNextSibling() {
			TTreeNode result = null;
			if (Handle != 0 && ItemId != IntPtr.Zero) {
				TTreeNodes fOwner = FOwner;
				result = fOwner.GetNode(CommCtrl.Unit.TreeView_GetNextSibling(fOwner.Handle, ItemId));
			}
			return result;
		}

		/// <summary>
		/// Returns null unless the node currently has a visible rectangle, so a hidden node has no
		/// visible neighbours.
		/// </summary>
		public TTreeNode GetNextVisible() {
			TTreeNode result = null;
			if (Handle != 0 && ItemId != IntPtr.Zero && IsVisible) {
				TTreeNodes fOwner = FOwner;
				result = fOwner.GetNode(CommCtrl.Unit.TreeView_GetNextVisible(fOwner.Handle, ItemId));
			}
			return result;
		}

		/// <summary>
		/// Finds the previous node in pre-order: the deepest last descendant of the previous
		/// sibling, or the parent when there is no previous sibling.
		/// </summary>
		public TTreeNode GetPrev() {
			TTreeNode tTreeNode = getPrevSibling();
			if (tTreeNode != null) {
				TTreeNode tTreeNode2 = tTreeNode;
				do {
					tTreeNode = tTreeNode2;
					tTreeNode2 = tTreeNode.GetLastChild();
				}
				while (tTreeNode2 != null);
			}
			else {
				tTreeNode = Parent;
			}
			return tTreeNode;
		}

		public TTreeNode GetPrevChild(TTreeNode Value) {
			if (Value != null) {
				return Value.getPrevSibling();
			}
			return null;
		}

		public TTreeNode getPrevSibling() {
			TTreeNode result = null;
			if (Handle != 0 && ItemId != IntPtr.Zero) {
				TTreeNodes fOwner = FOwner;
				result = fOwner.GetNode(CommCtrl.Unit.TreeView_GetPrevSibling(fOwner.Handle, ItemId));
			}
			return result;
		}

		public TTreeNode GetPrevVisible() {
			TTreeNode result = null;
			if (Handle != 0 && ItemId != IntPtr.Zero && IsVisible) {
				TTreeNodes fOwner = FOwner;
				result = fOwner.GetNode(CommCtrl.Unit.TreeView_GetPrevVisible(fOwner.Handle, ItemId));
			}
			return result;
		}

		/// <summary>
		/// Checks whether Value is an ancestor at any depth by recursing up the Parent chain. A
		/// null Value counts as an ancestor of every node.
		/// </summary>
		public bool HasAsParent(TTreeNode Value) {
			bool result;
			if (Value != null) {
				if (Parent == null) {
					result = false;
				}
				else if (Parent == Value) {
					result = true;
				}
				else {
					result = Parent.HasAsParent(Value);
				}
			}
			else {
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Two nodes are equal when their texts compare equal and their Data objects are equal;
		/// other properties are ignored.
		/// </summary>
		internal bool IsEqual(TTreeNode Node) {
			return (Elrevia.Delphi.System.Unit.WStrCmp(Text, Node.Text) != 0 || !object.Equals(Data, Node.Data)) ? false : true;
		}

		/// <summary>
		/// Returns the zero-based position of Value among the direct children, or -1 if it is not
		/// one of them. Example: with children A, B, C and Value B, num is 0 at A and 1 at B, so
		/// the result is 1.
		/// </summary>
		public int IndexOf(TTreeNode Value) {
			int num = -1;
			TTreeNode tTreeNode = getFirstChild();
			if (tTreeNode != null) {
				do {
					num++;
					if (tTreeNode == Value) {
						break;
					}
					tTreeNode = GetNextChild(tTreeNode);
				}
				while (tTreeNode != null);
			}
			if (tTreeNode == null) {
				num = -1;
			}
			return num;
		}

		/// <summary>
		/// A node counts as visible when the control can report a text rectangle for it.
		/// </summary>
		internal bool IsNodeVisible() {
			TRect lpRect = default(TRect);
			return !Deleting && CommCtrl.Unit.TreeView_GetItemRect(Handle, ItemId, ref lpRect, (LongBool)(-1)) != 0;
		}

		public void MakeVisible() {
			if (Handle != 0 && ItemId != IntPtr.Zero) {
				CommCtrl.Unit.TreeView_EnsureVisible(Handle, ItemId);
			}
		}

		/// <summary>
		/// Moves this node relative to Destination without firing change events. The tree view's
		/// OnChanging and OnChange handlers are detached first and restored in finally.
		/// </summary>
		public virtual void MoveTo(TTreeNode Destination, TNodeAttachMode Mode) {
			if (!Deleting) {
				TTVChangingEvent onChanging = TreeView.get_OnChanging();
				TTVChangedEvent onChange = TreeView.get_OnChange();
				TreeView.set_OnChanging(null);
				TreeView.set_OnChange(null);
				try {
					// A move under one of this node's own descendants is skipped entirely, since
					// it would make the node its own ancestor.
					if (!(Destination?.HasAsParent(this) ?? false)) {
						TAddMode aAddMode = TAddMode.taAdd;
						TTreeNode parent;
						// Modes ordered before naAddChild, or from naInsert on, place the node
						// beside Destination, so the new parent is Destination's parent. The child
						// modes make Destination itself the parent.
						if (Destination != null && (Mode < TNodeAttachMode.naAddChild || Mode >= TNodeAttachMode.naInsert)) {
							parent = Destination.Parent;
						}
						else {
							parent = Destination;
						}
						switch (Mode) {
							case TNodeAttachMode.naAdd:
							case TNodeAttachMode.naAddChild:
								aAddMode = TAddMode.taAdd;
								break;
							case TNodeAttachMode.naAddFirst:
							case TNodeAttachMode.naAddChildFirst:
								aAddMode = TAddMode.taAddFirst;
								break;
							case TNodeAttachMode.naInsert:
								// Insert is done as add-after-previous-sibling. When Destination
								// has no previous sibling, the node is added first under the
								// parent instead.
								Destination = Destination.getPrevSibling();
								if (Destination != null) {
									aAddMode = TAddMode.taInsert;
									break;
								}
								aAddMode = TAddMode.taAddFirst;
								break;
						}
						IntPtr hItem;
						if (parent != null) {
							hItem = parent.ItemId;
						}
						else {
							IntPtr intPtr = default(IntPtr);
							hItem = intPtr;
						}
						if (!(Destination == this)) {
							InternalMove(parent, Destination, hItem, aAddMode);
						}
						// After the move, the node's new parent is marked as having children and
						// expanded so the moved node shows. This also runs when Destination is
						// this node itself and no move happened.
						parent = Parent;
						if (parent != null) {
							parent.HasChildren = true;
							parent.Expanded = true;
						}
					}
				}
				finally {
					TreeView.set_OnChanging(onChanging);
					TreeView.set_OnChange(onChange);
				}
			}
		}

		/// <summary>
		/// Re-creates this node as a new control item under HItem and registers it in the owner's
		/// hash table. It then moves all children under the new item and deletes the old item
		/// together with its remaining subtree.
		/// </summary>
		internal void InternalMove(TTreeNode ParentNode, TTreeNode Node, IntPtr HItem, TAddMode AddMode) {
			Owner.ClearCache();
			IntPtr hAfter = ((AddMode == TAddMode.taInsert && Node != null) ? Node.ItemId : default(IntPtr));
			// Children and selection state are read before the old item goes away, and restored
			// onto the new item at the end.
			bool hasChildren = HasChildren;
			bool selected = Selected;
			// If this is the parent's only child, the parent loses its expanded and child flags,
			// because it will be empty after the move.
			if (Parent != null && Parent.CompareCount(1)) {
				Parent.Expanded = false;
				Parent.HasChildren = false;
			}
			tagTVITEM tVItem = default(tagTVITEM);
			// The old item's lParam is zeroed before the new item is created.
			tVItem.mask = 4u;
			tVItem.hItem = ItemId;
			tVItem.lParam = 0;
			CommCtrl.Unit.TreeView_SetItem(Handle, tVItem);
			HItem = Owner.AddItem(HItem, hAfter, Owner.CreateItem(this), AddMode);
			Owner.FNodeHashTable.Add(HItem, this);
			if (HItem == IntPtr.Zero) {
				throw new EOutOfResources(Elrevia.Delphi.System.Unit.LoadResString(typeof(ComStrs.Unit), "Elrevia.Vcl.ComStrs:sInsertError"));
			}
			// Children are moved from last to first, each added as the first child, which keeps
			// their order. For children A, B, C the new order builds up as C, then B C, then A B
			// C.
			for (int num = Count - 1; num >= 0; num--) {
				this[num].InternalMove(this, null, HItem, TAddMode.taAddFirst);
			}
			CommCtrl.Unit.TreeView_DeleteItem(Handle, ItemId);
			FItemId = HItem;
			// Assigning the node to itself runs the property setters against its own values, so
			// they are applied to the new item handle in FItemId.
			Assign(this);
			HasChildren = hasChildren;
			Selected = selected;
		}

		/// <summary>
		/// Reads one node record in the narrow-text layout and then its children depth-first. The
		/// record is a 4-byte size followed by a TNodeInfo block, with the text bytes at the end.
		/// Info.Count children are created under this node and filled in by recursive calls.
		/// </summary>
		internal void ReadData(TStream Stream, TNodeInfo Info)
		{
			Owner.ClearCache();
			int size = 0;
			Stream.ReadBuffer(ref size, 4);
			// The size must be non-negative and fit in the rest of the stream; otherwise a read
			// error is raised before any buffer is allocated.
			if (size < 0 || size > Stream.Size - Stream.Position)
			{
				throw new EReadError(Elrevia.Delphi.System.Unit.LoadResString(typeof(RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SReadError"));
			}
			byte[] buffer = new byte[size > 0 ? size : 0];
			Stream.ReadBuffer(buffer, size);
			Info = (TNodeInfo)WinUtils.Unit.BytesToStructure(buffer, typeof(TNodeInfo));
			if (Info.TextLen > size)
			{
				throw new EReadError(Elrevia.Delphi.System.Unit.LoadResString(typeof(RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SReadError"));
			}
			byte[] textBytes = new byte[Info.TextLen];
			// The text is the last TextLen bytes of the record, one byte per character.
			Array.Copy(buffer, size - Info.TextLen, textBytes, 0, Info.TextLen);
			Text = Elrevia.Delphi.System.Unit.StringOf(textBytes);
			ImageIndex = Info.ImageIndex;
			SelectedIndex = Info.SelectedIndex;
			StateIndex = Info.StateIndex;
			OverlayIndex = Info.OverlayIndex;
			Data = Info.Data;
			int count = Info.Count;
			for (int i = 0; i < count; i++)
			{
				TTreeNode newNode = Owner.AddChild(this, "");
				newNode.ReadData(Stream, Info);
				// The tree view is notified of each child only after its whole subtree has been
				// read.
				Owner.Owner.Added(newNode);
			}
		}

		/// <summary>
		/// Same record layout as ReadData, but the text is stored as two-byte characters. TextLen
		/// counts characters, so TextLen 3 means the last 6 bytes of the record.
		/// </summary>
		internal void ReadNodeData(TStream Stream, TNodeInfo Info)
		{
			Owner.ClearCache();
			int size = 0;
			Stream.ReadBuffer(ref size, 4);
			if (size < 0 || size > Stream.Size - Stream.Position)
			{
				throw new EReadError(Elrevia.Delphi.System.Unit.LoadResString(typeof(RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SReadError"));
			}
			byte[] buffer = new byte[size > 0 ? size : 0];
			Stream.ReadBuffer(buffer, size);
			Info = (TNodeInfo)WinUtils.Unit.BytesToStructure(buffer, typeof(TNodeInfo));
			if ((Info.TextLen << 1) > size)
			{
				throw new EReadError(Elrevia.Delphi.System.Unit.LoadResString(typeof(RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SReadError"));
			}
			byte[] textBytes = new byte[Info.TextLen << 1];
			Array.Copy(buffer, size - textBytes.Length, textBytes, 0, textBytes.Length);
			Text = Elrevia.Delphi.System.Unit.WideStringOf(textBytes);
			ImageIndex = Info.ImageIndex;
			SelectedIndex = Info.SelectedIndex;
			StateIndex = Info.StateIndex;
			OverlayIndex = Info.OverlayIndex;
			Data = Info.Data;
			int count = Info.Count;
			for (int i = 0; i < count; i++)
			{
				TTreeNode newNode = Owner.AddChild(this, "");
				newNode.ReadNodeData(Stream, Info);
				Owner.Owner.Added(newNode);
			}
		}

		/// <summary>
		/// Reads the item's state flags from the control and tests the one bit that belongs to
		/// NodeState. It returns false when deleting, when the control call fails, or for a state
		/// not listed.
		/// </summary>
		protected internal bool GetState(TNodeState NodeState)
		{
			tagTVITEM tVItem = default(tagTVITEM);
			bool result = false;
			if (!Deleting)
			{
				tVItem.mask = 8u;
				tVItem.hItem = ItemId;
				if (CommCtrl.Unit.TreeView_GetItem(Handle, ref tVItem) != 0)
				{
					switch (NodeState)
					{
						case TNodeState.nsCut:
							result = (tVItem.state & 4) != 0;
							break;
						case TNodeState.nsFocused:
							result = (tVItem.state & 1) != 0;
							break;
						case TNodeState.nsSelected:
							result = (tVItem.state & 2) != 0;
							break;
						case TNodeState.nsExpanded:
							result = (tVItem.state & 0x20) != 0;
							break;
						case TNodeState.nsDropHilited:
							result = (tVItem.state & 8) != 0;
							break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Sets or clears one state bit on the item. stateMask picks the bit, and state is either
		/// that same bit or zero, so other state bits are left as they are. The bit per TNodeState
		/// matches the one used by GetState.
		/// </summary>
		protected internal void SetState(TNodeState NodeState, bool Value)
		{
			tagTVITEM tVItem = default(tagTVITEM);
			if (!Deleting)
			{
				tVItem.mask = 8u;
				tVItem.hItem = ItemId;
				switch (NodeState)
				{
					case TNodeState.nsCut:
						tVItem.stateMask = 4u;
						break;
					case TNodeState.nsFocused:
						tVItem.stateMask = 1u;
						break;
					case TNodeState.nsSelected:
						tVItem.stateMask = 2u;
						break;
					case TNodeState.nsExpanded:
						tVItem.stateMask = 32u;
						break;
					case TNodeState.nsDropHilited:
						tVItem.stateMask = 8u;
						break;
				}
				if (Value)
				{
					tVItem.state = tVItem.stateMask & 0xFFFFFFFFu;
				}
				else
				{
					tVItem.state = 0u;
				}
				CommCtrl.Unit.TreeView_SetItem(Handle, tVItem);
			}
		}

		protected internal void SetSelectedBit(bool Value)
		{
			SetState(TNodeState.nsSelected, Value);
		}

		internal bool GetExpanded()
		{
			return GetState(TNodeState.nsExpanded);
		}

		/// <summary>
		/// Counts ancestors, so a root-level node has level 0 and its children level 1.
		/// </summary>
		internal int GetLevel()
		{
			int num = 0;
			TTreeNode tTreeNode = Parent;
			if (tTreeNode != null)
			{
				do
				{
					num++;
					tTreeNode = tTreeNode.Parent;
				}
				while (tTreeNode != null);
			}
			return num;
		}

		internal bool GetSelected()
		{
			return GetState(TNodeState.nsSelected);
		}

		/// <summary>
		/// Walks all direct children through the control on every call, so the cost grows with the
		/// number of children.
		/// </summary>
		internal int GetCount()
		{
			int num = 0;
			TTreeNode tTreeNode = getFirstChild();
			if (tTreeNode != null)
			{
				do
				{
					num++;
					tTreeNode = tTreeNode.GetNextChild(tTreeNode);
				}
				while (tTreeNode != null);
			}
			return num;
		}

		internal TTreeNode GetParent()
		{
			TTreeNode result = null;
			if (Handle != 0 && ItemId != IntPtr.Zero)
			{
				TTreeNodes fOwner = FOwner;
				result = fOwner.GetNode(CommCtrl.Unit.TreeView_GetParent(fOwner.Handle, ItemId));
			}
			return result;
		}

		/// <summary>
		/// Reports the control's child count field for the item as a flag. It can be true before
		/// any child node exists.
		/// </summary>
		internal bool GetChildren()
		{
			bool result = false;
			tagTVITEM lpItem = default(tagTVITEM);
			if (!Deleting)
			{
				lpItem.mask = 64u;
				lpItem.hItem = ItemId;
				if (CommCtrl.Unit.TreeView_GetItem(Handle, ref lpItem) != 0)
				{
					result = lpItem.cChildren > 0;
				}
			}
			return result;
		}

		internal bool GetCut()
		{
			return GetState(TNodeState.nsCut);
		}

		internal bool GetDropTarget()
		{
			return GetState(TNodeState.nsDropHilited);
		}

		internal bool GetFocused()
		{
			return GetState(TNodeState.nsFocused);
		}

		/// <summary>
		/// Zero-based position among siblings, found by counting previous siblings; the third child
		/// gives 2.
		/// </summary>
		internal int GetIndex()
		{
			int num = -1;
			TTreeNode tTreeNode = this;
			if (tTreeNode != null)
			{
				do
				{
					num++;
					tTreeNode = tTreeNode.getPrevSibling();
				}
				while (tTreeNode != null);
			}
			return num;
		}

		/// <summary>
		/// Walks Index steps from the first child. Running out of children reports a list-index
		/// error through TreeViewError, formatted with the Index value left at that point.
		/// </summary>
		internal TTreeNode GetItem(int Index)
		{
			TTreeNode tTreeNode = getFirstChild();
			while (tTreeNode != null && Index > 0)
			{
				tTreeNode = GetNextChild(tTreeNode);
				Index--;
			}
			if (tTreeNode == null)
			{
				Unit.TreeViewError(SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.LoadResString(typeof(RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SListIndexError"), new object[1] { Index }));
			}
			return tTreeNode;
		}

		internal TCustomTreeView GetTreeView()
		{
			return Owner.Owner;
		}

		public bool IsFirstNode()
		{
			return (!Deleting && Parent == null && getPrevSibling() == null) ? true : false;
		}

		/// <summary>
		/// Sets the control's child count field to 1 or 0. This decides whether an expand button is
		/// shown, independent of real children.
		/// </summary>
		internal void SetChildren(bool Value)
		{
			tagTVITEM lpItem = default(tagTVITEM);
			if (!Deleting)
			{
				lpItem.mask = 64u;
				lpItem.hItem = ItemId;
				lpItem.cChildren = (sbyte)(Value ? 1 : 0);
				CommCtrl.Unit.TreeView_SetItem(Handle, lpItem);
			}
		}

		internal void SetCut(bool Value)
		{
			if (Value != Cut)
			{
				SetState(TNodeState.nsCut, Value);
			}
		}

		/// <summary>
		/// Stores new Data and, when the tree view sorts by data with an OnCompare handler
		/// assigned, re-sorts this node's sibling level without recursion. Root-level nodes are
		/// re-sorted through the tree view itself.
		/// </summary>
		internal void SetData(object Value)
		{
			if (!Deleting && !object.Equals(Value, Data))
			{
				FData = Value;
				switch (TreeView.SortType)
				{
					case TSortType.stData:
					case TSortType.stBoth:
						if (TreeView.get_OnCompare() != null && !Deleting && FInTree)
						{
							if (Parent != null)
							{
								Parent.AlphaSort(ARecurse: false);
							}
							else
							{
								TreeView.AlphaSort(ARecurse: false);
							}
						}
						break;
				}
			}
		}

		/// <summary>
		/// Setting true makes this item the drop target. Setting false clears the drop target only
		/// if this item currently holds it, so another item's highlight is left alone.
		/// </summary>
		internal void SetDropTarget(bool Value)
		{
			if (Handle != 0 && ItemId != IntPtr.Zero)
			{
				if (Value)
				{
					CommCtrl.Unit.TreeView_SelectDropTarget(Handle, ItemId);
				}
				else if (DropTarget)
				{
					CommCtrl.Unit.TreeView_SelectDropTarget(Handle, IntPtr.Zero);
				}
			}
		}

		internal void SetItem(int Index, TTreeNode Value)
		{
			this[Index].Assign(Value);
		}

		/// <summary>
		/// Goes through Expand and Collapse, so the tree view's can-expand checks and handlers run
		/// as for a user action.
		/// </summary>
		internal void SetExpanded(bool Value)
		{
			if (Value != Expanded)
			{
				if (Value)
				{
					Expand(false);
				}
				else
				{
					Collapse(false);
				}
			}
		}

		internal void SetFocused(bool Value)
		{
			if (Value != Focused)
			{
				SetState(TNodeState.nsFocused, Value);
			}
		}

		/// <summary>
		/// FImageIndex always keeps the new value for the getter. The control receives -1 instead
		/// when an OnGetImageIndex handler is assigned.
		/// </summary>
		internal void SetImageIndex([TImageIndex] int Value)
		{
			tagTVITEM lpItem = default(tagTVITEM);
			if (!Deleting && Value != ImageIndex)
			{
				FImageIndex = Value;
				lpItem.mask = 2u;
				lpItem.mask |= 0x10u;
				lpItem.hItem = ItemId;
				if (Owner.Owner.get_OnGetImageIndex() != null)
				{
					lpItem.iImage = -1;
				}
				else
				{
					lpItem.iImage = FImageIndex;
				}
				CommCtrl.Unit.TreeView_SetItem(Handle, lpItem);
			}
		}

		internal void SetOverlayIndex(int Value)
		{
			tagTVITEM lpItem = default(tagTVITEM);
			if (!Deleting && Value != OverlayIndex)
			{
				FOverlayIndex = Value;
				lpItem.mask = 8u;
				lpItem.mask |= 0x10u;
				lpItem.stateMask = 3840u;
				lpItem.hItem = ItemId;
				// The overlay index is stored one higher in the mask, so the default -1 becomes 0
				// and index 0 becomes 1.
				lpItem.state = (uint)CommCtrl.Unit.IndexToOverlayMask(FOverlayIndex + 1);
				CommCtrl.Unit.TreeView_SetItem(Handle, lpItem);
			}
		}

		internal void SetSelectedIndex(int Value)
		{
			tagTVITEM lpItem = default(tagTVITEM);
			if (!Deleting && Value != SelectedIndex)
			{
				FSelectedIndex = Value;
				lpItem.mask = 16u;
				lpItem.mask |= 0x20u;
				lpItem.hItem = ItemId;
				// As with ImageIndex, the control gets -1 when an OnGetSelectedIndex handler is
				// assigned.
				if (Owner.Owner.get_OnGetSelectedIndex() != null)
				{
					lpItem.iSelectedImage = -1;
				}
				else
				{
					lpItem.iSelectedImage = FSelectedIndex;
				}
				CommCtrl.Unit.TreeView_SetItem(Handle, lpItem);
			}
		}

		internal void SetSelected(bool Value)
		{
			if (!Deleting && Handle != 0 && ItemId != IntPtr.Zero)
			{
				// When the value is unchanged but a multi-select tree view has more than one
				// selection, the tree view's Select is called for this node with an empty shift
				// state.
				if (Value != Selected)
				{
					if (Value)
					{
						CommCtrl.Unit.TreeView_SelectItem(Handle, ItemId);
					}
					else if (Selected)
					{
						CommCtrl.Unit.TreeView_SelectItem(Handle, IntPtr.Zero);
					}
				}
				else if (TreeView.MultiSelect && TreeView.FSelections.Count > 1)
				{
					TreeView.Select(this, default(TShiftState));
				}
			}
		}

		internal void SetStateIndex(int Value)
		{
			tagTVITEM lpItem = default(tagTVITEM);
			if (!Deleting && Value != StateIndex)
			{
				FStateIndex = Value;
				// Non-negative values are lowered by one before the +1 below, so StateIndex 3 is
				// sent as 3, and both 0 and -1 are sent as 0.
				if (Value >= 0)
				{
					Value--;
				}
				lpItem.mask = 8u;
				lpItem.mask |= 0x10u;
				lpItem.stateMask = 61440u;
				lpItem.hItem = ItemId;
				lpItem.state = (uint)CommCtrl.Unit.IndexToStateImageMask(Value + 1);
				CommCtrl.Unit.TreeView_SetItem(Handle, lpItem);
			}
		}

		internal void SetText([In] string S)
		{
			tagTVITEM lpItem = default(tagTVITEM);
			// The node keeps the string in FText. The item's text field is set to a pointer value
			// of -1 rather than to the string itself.
			if (!Deleting && Elrevia.Delphi.System.Unit.WStrCmp(S, Text) != 0)
			{
				FText = S;
				lpItem.mask = 1u;
				lpItem.hItem = ItemId;
				lpItem.pszText = new IntPtr(-1);
				CommCtrl.Unit.TreeView_SetItem(Handle, lpItem);
				// A text change re-sorts the sibling level when sorting by text. Unlike SetData,
				// this does not require an OnCompare handler.
				switch (TreeView.SortType)
				{
					case TSortType.stText:
					case TSortType.stBoth:
						if (FInTree)
						{
							if (Parent != null)
							{
								Parent.AlphaSort(ARecurse: false);
							}
							else
							{
								TreeView.AlphaSort(ARecurse: false);
							}
						}
						break;
				}
			}
		}

		/// <summary>
		/// Writes this node as a size-prefixed record, then writes its children in order,
		/// recursively. Text is written as two-byte characters capped at 510 bytes, so TextLen fits
		/// in a byte. Example: a 300-character text gives 600 bytes, which is cut to 510 and stored
		/// as TextLen 255.
		/// </summary>
		internal void WriteNodeData(TStream Stream, TNodeInfo Info)
		{
			byte[] b = Elrevia.Delphi.System.Unit.WideBytesOf(Text);
			int num = 0;
			if (b != null)
				num = b.Length;
			int num2 = num;
			if (num2 > 510)
				num2 = 510;
			int num3 = System.Runtime.InteropServices.Marshal.SizeOf(typeof(TNodeInfo)) + num2;
			Info.TextLen = (byte)(num2 / 2);
			Info.ImageIndex = ImageIndex;
			Info.SelectedIndex = SelectedIndex;
			Info.OverlayIndex = OverlayIndex;
			Info.StateIndex = StateIndex;
			Info.Data = Data;
			int i = (Info.Count = Count);
			byte[] array = WinUtils.Unit.StructureToBytes(Info);
			// The size prefix counts the TNodeInfo block plus the text bytes, but not the 4-byte
			// prefix itself, matching the check in ReadNodeData.
			Stream.WriteBuffer(num3, 4);
			Stream.WriteBuffer(array, num3 - num2);
			Stream.WriteBuffer(b, num2);
			int j = 0;
			int num4 = i - 1;
			if (num4 >= j)
			{
				num4++;
				do
				{
					this[j].WriteNodeData(Stream, Info);
					j++;
				}
				while (j != num4);
			}
		}

		public TTreeNode(TTreeNodes AOwner)
		{
			TPersistentHelper.Create(this);
			FOverlayIndex = -1;
			FStateIndex = -1;
			FOwner = AOwner;
		}

		/// <summary>
		/// Sets FDeleting before anything else, so the setters called during teardown leave the
		/// control alone. The node is then removed from the tree view's selections and last drop
		/// target, and handed to the tree view's Delete before its control item is deleted.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				Owner.ClearCache();
				FDeleting = true;
				if (Owner.Owner != null)
				{
					Owner.Owner.FSelections.Remove(this);
				}
				if (Owner.Owner.FLastDropTarget == this)
				{
					Owner.Owner.FLastDropTarget = null;
				}
				TTreeNode parent = Parent;
				if (parent != null && !parent.Deleting)
				{
					// CompareMe is 1 when this node is still listed under its parent. The parent's
					// flags are then cleared only if this node was its last child.
					int compareMe = ((parent.IndexOf(this) != -1) ? 1 : 0);
					if (parent.CompareCount(compareMe))
					{
						Expanded = false;
						parent.HasChildren = false;
					}
				}
				if (Owner.Owner != null)
				{
					Owner.Owner.Delete(this);
				}
				if (ItemId != IntPtr.Zero)
				{
					CommCtrl.Unit.TreeView_DeleteItem(Handle, ItemId);
				}
				Data = null;
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Computed on each read by walking the control; of these properties only the cached field
		/// values are cheap.
		/// </summary>
		[Browsable(false)]
		public int AbsoluteIndex {
			get { return GetAbsoluteIndex(); }
		}

		[Browsable(false)]
		public int Count {
			get { return GetCount(); }
		}

		[Browsable(false)]
		public bool Cut {
			get { return GetCut(); }
			set { SetCut(value); }
		}

		[Browsable(false)]
		public object Data {
			get { return FData; }
			set { SetData(value); }
		}

		[Browsable(false)]
		public bool Deleting {
			get { return FDeleting; }
		}

		[Browsable(false)]
		public bool Focused {
			get { return GetFocused(); }
			set { SetFocused(value); }
		}

		[Browsable(false)]
		public bool DropTarget {
			get { return GetDropTarget(); }
			set { SetDropTarget(value); }
		}

		[Browsable(false)]
		public bool Selected {
			get { return GetSelected(); }
			set { SetSelected(value); }
		}

		[Browsable(false)]
		public bool Expanded {
			get { return GetExpanded(); }
			set { SetExpanded(value); }
		}

		/// <summary>
		/// The window handle of the owning tree view control; zero means no window exists yet, and
		/// navigation methods then return null.
		/// </summary>
		[Browsable(false)]
		public uint Handle {
			[return: HWND]
			get { return GetHandle(); }
		}

		[Browsable(false)]
		public bool HasChildren {
			get { return GetChildren(); }
			set { SetChildren(value); }
		}

		[Browsable(false)]
		public int ImageIndex {
			[return: TImageIndex]
			get { return FImageIndex; }
			[param: TImageIndex]
			set { SetImageIndex(value); }
		}

		[Browsable(false)]
		public int Index {
			get { return GetIndex(); }
		}

		[Browsable(false)]
		public bool IsVisible {
			get { return IsNodeVisible(); }
		}

		/// <summary>
		/// Child by zero-based index. Setting copies the given node's properties onto the existing
		/// child through Assign rather than replacing it.
		/// </summary>
		[Browsable(false)]
		public TTreeNode this[int Index] {
			get { return GetItem(Index); }
			set { SetItem(Index, value); }
		}

		[Browsable(false)]
		public IntPtr ItemId {
			get { return FItemId; }
		}

		[Browsable(false)]
		public int Level {
			get { return GetLevel(); }
		}

		[Browsable(false)]
		public int OverlayIndex {
			get { return FOverlayIndex; }
			set { SetOverlayIndex(value); }
		}

		[Browsable(false)]
		public TTreeNodes Owner {
			get { return FOwner; }
		}

		[Browsable(false)]
		public TTreeNode Parent {
			get { return GetParent(); }
		}

		[Browsable(false)]
		public int SelectedIndex {
			get { return FSelectedIndex; }
			set { SetSelectedIndex(value); }
		}

		[Browsable(false)]
		public int StateIndex {
			get { return FStateIndex; }
			set { SetStateIndex(value); }
		}

		[Browsable(false)]
		public string Text {
			get { return FText; }
			[param: In]
			set { SetText(value); }
		}

		[Browsable(false)]
		public TCustomTreeView TreeView {
			get { return GetTreeView(); }
		}
	}
}
