/*
 * A list action whose items come from the OnGetItem handler: GetItem asks it for an item's text,
 * image index and data, and GetString keeps only the text. The event holds one handler; adding
 * replaces it, and removing clears it only when the given delegate is the current one. The nested
 * metaclass records the type and its parent class and creates instances from an owner.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.ListActns
{
	/// <summary>A list action whose items are not stored: OnGetItemCount gives their count, OnGetItem each one.</summary>
	public class TVirtualListAction : TCustomListAction
	{
		internal TGetVirtualItemEvent FOnGetItem;

		protected internal virtual bool GetItem([In] int Index, ref string Value, ref int ImageIndex, ref object Data)
		{
			// Without a handler the result is false and the ref arguments are left as the caller
			// set them.
			bool Result = FOnGetItem != null;
			if (Result)
				FOnGetItem(this, Index, ref Value, ref ImageIndex, ref Data);
			return Result;
		}

		protected internal override string GetString(int Index)
		{
			// Defaults returned when no handler is set: empty text; the image index and data are
			// discarded.
			string Result = "";
			int imageIndex = -1;
			object data = null;
			GetItem(Index, ref Result, ref imageIndex, ref data);
			return Result;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TGetVirtualItemEvent get_OnGetItem() => FOnGetItem;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnGetItem(TGetVirtualItemEvent Value) => FOnGetItem = Value;

		[Browsable(false)]
		public event TGetVirtualItemEvent OnGetItem
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add => set_OnGetItem(value);
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object) get_OnGetItem() == (object) value)
					set_OnGetItem(null);
			}
		}

		/// <summary>
		/// Makes Unit's static initialization run before this class is used.
		/// </summary>
		static TVirtualListAction() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		public TVirtualListAction(Component AOwner) : base(AOwner)
		{
		}

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTVirtualListAction : TCustomListAction.MetaTCustomListAction
		{
			public static MetaTVirtualListAction Instance = new MetaTVirtualListAction();

			public MetaTVirtualListAction()
			{
				FInstanceTypeHandle = typeof(TVirtualListAction).TypeHandle;
				FClassParent = TCustomListAction.MetaTCustomListAction.Instance;
			}

			static MetaTVirtualListAction() => RuntimeHelpers.RunClassConstructor(typeof(TVirtualListAction).TypeHandle);

			public override object __n44d8890f883820620ec58307(Component AOwner) => new TVirtualListAction(AOwner);
		}
	}

	/// <summary>
	/// Alias marker whose original type is the TListControlItem metaclass.
	/// </summary>
	public class TListControlItemClass : Elrevia.Delphi.System.TAliasTypeBase
	{
		public TListControlItemClass()
		{
		}

		public System.Type GetOriginalType() => typeof(TListControlItem.MetaTListControlItem);
	}
}
