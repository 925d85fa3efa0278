/*
 * Declares the abstract list operations that each descendant implements on its own items: count,
 * current index, adding, clearing, selecting, copying and deleting. ItemIndex reads and writes
 * only through GetItemIndex and SetItemIndex. MoveSelection is the only concrete operation, and it
 * is built from two of the abstract ones. The metaclasses chain to their parent's Instance through
 * FClassParent.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Controls
{
	// A windowed control that shows a list of items (combo boxes, list views): what list actions
	// (ListActns) and CopySelection/MoveSelection need from every such control.
	public abstract class TCustomListControl : TWinControl
	{
		public TCustomListControl(Component AOwner) : base(AOwner)
		{
		}

		public abstract int GetCount();
		protected internal abstract int GetItemIndex();
		protected internal abstract void SetItemIndex(int Value);

		public abstract void AddItem(string Item, object AObject);
		public abstract void Clear();
		public abstract void ClearSelection();
		public abstract void CopySelection(TCustomListControl Destination);
		public abstract void DeleteSelected();
		public abstract void SelectAll();

		/// <summary>
		/// Copies before deleting, because deleting first would leave no selection to copy. If
		/// CopySelection throws, DeleteSelected never runs and the items stay in this control.
		/// </summary>
		public virtual void MoveSelection(TCustomListControl Destination)
		{
			CopySelection(Destination);
			DeleteSelected();
		}

		[Browsable(false)]
		public int ItemIndex
		{
			get { return GetItemIndex(); }
			set { SetItemIndex(value); }
		}

		static TCustomListControl()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		[ComVisible(false), CLSCompliant(false)]
		public class MetaTCustomListControl : TWinControl.MetaClass
		{
			public static TCustomListControl.MetaTCustomListControl Instance;

			/// <summary>
			/// This metaclass only records the type handle and links to TWinControl's metaclass,
			/// and it overrides no factory method.
			/// </summary>
			public MetaTCustomListControl()
			{
				FInstanceTypeHandle = typeof(TCustomListControl).TypeHandle;
				FClassParent = TWinControl.MetaClass.Instance;
			}

			static MetaTCustomListControl()
			{
				Instance = new TCustomListControl.MetaTCustomListControl();
				RuntimeHelpers.RunClassConstructor(typeof(TCustomListControl).TypeHandle);
			}
		}
	}

	// A list control whose items can be selected several at a time.
	public abstract class TCustomMultiSelectListControl : TCustomListControl
	{
		public TCustomMultiSelectListControl(Component AOwner) : base(AOwner)
		{
		}

		/// <summary>
		/// Only controls at this level expose a selection count and a switch between single and
		/// multiple selection.
		/// </summary>
		protected internal abstract int GetSelCount();
		protected internal abstract void SetMultiSelect(bool Value);

		static TCustomMultiSelectListControl()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		[ComVisible(false), CLSCompliant(false)]
		public class MetaTCustomMultiSelectListControl : TCustomListControl.MetaTCustomListControl
		{
			public static TCustomMultiSelectListControl.MetaTCustomMultiSelectListControl Instance;

			public MetaTCustomMultiSelectListControl()
			{
				FInstanceTypeHandle = typeof(TCustomMultiSelectListControl).TypeHandle;
				FClassParent = TCustomListControl.MetaTCustomListControl.Instance;
			}

			static MetaTCustomMultiSelectListControl()
			{
				Instance = new TCustomMultiSelectListControl.MetaTCustomMultiSelectListControl();
				RuntimeHelpers.RunClassConstructor(typeof(TCustomMultiSelectListControl).TypeHandle);
			}
		}
	}
}
