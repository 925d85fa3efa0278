/*
 * Keeps the list view's work areas as an owned collection of TWorkArea items and mirrors them into
 * the native control. Any change that reaches Update, including SetItem and Delete, which call it
 * directly, rebuilds an array of every item's rectangle. That array goes to ListView_SetWorkAreas
 * on the owning list view's handle, and the list view is then invalidated.
 */
using Elrevia.Vcl.CommCtrl;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Resources;
using Elrevia.Vcl.Types;

namespace Elrevia.Vcl.ComCtrls
{
	public class TWorkAreas : Elrevia.Vcl.Classes.TOwnedCollection
	{
		internal new TWorkArea GetItem(int Index) => base.GetItem(Index) as TWorkArea;

		internal new void SetItem(int Index, [In] TWorkArea Value)
		{
			base.SetItem(Index, Value);
			Update(null);
		}


		protected internal void Changed() => Update(null);

		/// <summary>
		/// The Item argument is ignored and the whole set is resent each time: two areas produce a
		/// two-element array, and an empty collection sends a count of 0 with an empty array. The
		/// owner must be a TCustomListView.
		/// </summary>
		protected internal override void Update(Elrevia.Vcl.Classes.TCollectionItem Item)
		{
			TCustomListView tCustomListView = (base.GetOwner() as TCustomListView);
			TRect[] array = new TRect[Count];
			int num = Count - 1;
			for (int i = 0; i <= num; i++)
				array[i] = this[i].Rect;

			CommCtrl.Unit.ListView_SetWorkAreas(tCustomListView.Handle, Count, array);
			tCustomListView.Invalidate();
		}

		public TWorkArea Add() => base.Add() as TWorkArea;

		/// <summary>
		/// Changed follows Free, so the rectangles it resends reflect the collection after the item
		/// is freed.
		/// </summary>
		public void Delete(int Index)
		{
			this[Index].Free();
			Changed();
		}

		public TWorkArea Insert(int Index) => base.Insert(Index) as TWorkArea;

		[IndexerName("Items")]
		[Browsable(false)]
		public TWorkArea this[int Index]
		{
			get => GetItem(Index);
			[param:In]
			set => SetItem(Index, value);
		}

		static TWorkAreas() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		public TWorkAreas(MarshalByRefObject AOwner, [Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Vcl.Classes.TCollectionItemClass))] Elrevia.Vcl.Classes.TCollectionItem.MetaTCollectionItem ItemClass) : base(AOwner, ItemClass)
		{
		}

		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaTWorkAreas : Elrevia.Vcl.Classes.TOwnedCollection.MetaTOwnedCollection
		{
			public static TWorkAreas.MetaTWorkAreas Instance = new MetaTWorkAreas();

			public MetaTWorkAreas()
			{
				FInstanceTypeHandle = typeof(TWorkAreas).TypeHandle;
				FClassParent = Elrevia.Vcl.Classes.TOwnedCollection.MetaTOwnedCollection.Instance;
			}

			static MetaTWorkAreas() => RuntimeHelpers.RunClassConstructor(typeof(TWorkAreas).TypeHandle);

			public override object __n44d8890f883820620ec58307(MarshalByRefObject AOwner, [Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Vcl.Classes.TCollectionItemClass))] Elrevia.Vcl.Classes.TCollectionItem.MetaTCollectionItem ItemClass) => new TWorkAreas(AOwner, ItemClass);
		}
	}
}
