/*
 * Exposes the items of a `TCustomComboBoxEx` through the string-list API. Each string is an item's
 * `Caption`, and each associated object is its `Data`. Every read, write, add, insert, delete and
 * clear goes straight to the owned `TComboExItems`, so the string list keeps no copy of its own.
 * Update nesting is passed on to the item collection before the base class sees it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.ComCtrls
{
	/// <summary>
	/// The Items strings of a TCustomComboBoxEx: a view of its TComboExItems (string = Caption, object = Data).
	/// </summary>
	public class TComboBoxExStrings : Elrevia.Vcl.StdCtrls.TCustomComboBoxStrings
	{
		internal TComboExItems FItems;

		static TComboBoxExStrings()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		public TComboBoxExStrings(TCustomComboBoxEx Owner) : base()
		{
			// The collection is created here with the combo box as its owner and `TComboExItem` as
			// its item class, so every item added later is of that class.
			FItems = new TComboExItems(Owner, TComboExItem.MetaTComboExItem.Instance);
		}

		protected internal override int GetCount()
		{
			return FItems.Count;
		}

		protected internal override string Get(int Index)
		{
			return FItems[Index].Caption;
		}

		protected internal override void Put(int Index, [In] string S)
		{
			FItems[Index].Caption = S;
		}

		protected internal override object GetObject(int Index)
		{
			return FItems[Index].Data;
		}

		protected internal override void PutObject(int Index, object AObject)
		{
			FItems[Index].Data = AObject;
		}

		protected internal override void SetUpdateState(bool Updating)
		{
			// Starts or ends a batch on the item collection first, then lets the base class do its
			// own update handling.
			if (Updating)
				FItems.BeginUpdate();
			else
				FItems.EndUpdate();
			base.SetUpdateState(Updating);
		}

		public override int Add([In] string S)
		{
			return AddObject(S, null);
		}

		public override int AddObject([In] string S, object AObject)
		{
			// Passes -1 for all four integer arguments and appends at the end. The returned index
			// is the new item's own `Index`, so appending to 3 items gives 3.
			return FItems.AddItem(S, -1, -1, -1, -1, AObject).Index;
		}

		public override void Insert(int Index, [In] string S)
		{
			// `Insert` creates a blank item at `Index` and sets only its caption, so its `Data`
			// keeps the new item's default.
			FItems.Insert(Index).Caption = S;
		}

		public override void Delete(int Index)
		{
			FItems.Delete(Index);
		}

		public override void Clear()
		{
			FItems.Clear();
		}

		/// <summary>
		/// Comparison ignores case through `AnsiCompareText`, and the first match wins: with
		/// captions "Alpha" and "ALPHA", searching "alpha" returns 0. No match returns -1.
		/// </summary>
		public override int IndexOf([In] string S)
		{
			int last = FItems.Count - 1;
			for (int i = 0; i <= last; i++)
			{
				if (Elrevia.Vcl.SysUtils.Unit.AnsiCompareText(FItems[i].Caption, S) == 0)
					return i;
			}
			return -1;
		}

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTComboBoxExStrings : Elrevia.Vcl.StdCtrls.TCustomComboBoxStrings.MetaTCustomComboBoxStrings
		{
			public static TComboBoxExStrings.MetaTComboBoxExStrings Instance;
			public MetaTComboBoxExStrings()
			{
				FInstanceTypeHandle = typeof(TComboBoxExStrings).TypeHandle;
				// Links this metaclass to its parent's metaclass instance, so the class chain can
				// be walked upward.
				FClassParent = Elrevia.Vcl.StdCtrls.TCustomComboBoxStrings.MetaTCustomComboBoxStrings.Instance;
			}
			static MetaTComboBoxExStrings()
			{
				Instance = new TComboBoxExStrings.MetaTComboBoxExStrings();
				RuntimeHelpers.RunClassConstructor(typeof(TComboBoxExStrings).TypeHandle);
			}
			public virtual object __n44d8890f883820620ec58307(TCustomComboBoxEx Owner)
			{
				return new TComboBoxExStrings(Owner);
			}
		}
	}
}
