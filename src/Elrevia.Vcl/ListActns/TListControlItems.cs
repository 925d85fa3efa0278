/*
 * Holds ordered list entries and can sort them. Add links each new item back to this collection so
 * that later edits to the item arrive through Update. Sorting only happens while SortType is not
 * stNone. Changing SortType or calling Sort uses Unit.ListItemsCompare, and CustomSort accepts any
 * comparison. Every sort runs a quicksort that moves items by reassigning their Index.
 * CompareItems uses the OnCompare handler when one is set, and otherwise compares captions with or
 * without case.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Elrevia.Delphi.System;
using Elrevia.Delphi;
using Elrevia.Vcl.SysUtils;

namespace Elrevia.Vcl.ListActns
{
    using Elrevia.Vcl.Classes;

    public class TListControlItems : TOwnedCollection
    {
        internal bool FCaseSensitive;
        /// <summary>
        /// Starts at stNone, so no sort happens until it is changed.
        /// </summary>
        internal TListItemsSortType FSortType;
        internal TListCompareEvent FOnCompare;

        /// <summary>
        /// Swaps two positions by setting Index twice. With items A,B,C,D and a swap of 0 and 3,
        /// A.Index=3 gives B,C,D,A, and then D.Index=0 gives D,B,C,A.
        /// </summary>
        internal void ExchangeItems(int Index1, int Index2)
        {
            TListControlItem Item1 = this[Index1];
            TListControlItem Item2 = this[Index2];
            int I1 = this[Index1].Index;
            int I2 = this[Index2].Index;
            Item1.Index = I2;
            Item2.Index = I1;
        }

        internal TListControlItem GetListItem([In] int Index) => GetItem(Index) as TListControlItem;

        /// <summary>
        /// Partitions around the item at P. It recurses into the left part and loops on the right
        /// part. SCompare receives the collection and two indexes, because items move during the
        /// sort.
        /// </summary>
        internal void QuickSort(int L, int R, TListItemsCompare SCompare)
        {
            int I;
            do
            {
                I = L;
                int J = R;
                // The unsigned shift halves the sum without sign trouble. For example, L=2 and R=7
                // give P=4.
                int P = (int)((uint)(L + R) >> 1);
                do
                {
                    while (SCompare(this, I, P) < 0) I++;
                    while (SCompare(this, J, P) > 0) J--;
                    if (I <= J)
                    {
                        ExchangeItems(I, J);
                        // When the pivot item itself is exchanged, P follows it to its new
                        // position so that later comparisons still use the same item.
                        if (P == I) P = J; else if (P == J) P = I;
                        I++;
                        J--;
                    }
                }
                while (I <= J);
                if (L < J) QuickSort(L, J, SCompare);
                L = I;
            }
            while (!(I >= R));
        }

        /// <summary>
        /// Setting the same value does nothing. Changing to stNone keeps the current order, and any
        /// other value sorts at once.
        /// </summary>
        internal void SetSortType([In] TListItemsSortType Value)
        {
            if (FSortType != Value)
            {
                FSortType = Value;
                if (FSortType != TListItemsSortType.stNone) CustomSort(Unit.ListItemsCompare);
            }
        }

        /// <summary>
        /// Returns a negative, zero or positive result. A set OnCompare handler takes priority over
        /// CaseSensitive.
        /// </summary>
        protected internal virtual int CompareItems(TListControlItem I1, TListControlItem I2)
        {
            if (get_OnCompare() != null) return get_OnCompare().Invoke(this, I1, I2); else if (CaseSensitive) return Elrevia.Vcl.SysUtils.Unit.AnsiCompareStr(I1.Caption, I2.Caption); else return Elrevia.Vcl.SysUtils.Unit.AnsiCompareText(I1.Caption, I2.Caption);
        }

        protected internal override void Update(TCollectionItem Item) => base.Update(Item);

        static TListControlItems() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

        public TListControlItems(MarshalByRefObject AOwner, [TAliasType(typeof(TCollectionItemClass))] TCollectionItem.MetaTCollectionItem ItemClass)
            : base(AOwner, ItemClass)
        {
            FCaseSensitive = false;
            FSortType = TListItemsSortType.stNone;
        }

        public TListControlItem Add()
        {
            // The base creates the item with the class given to the constructor. The back
            // reference is what lets the item's setters reach Update.
            TListControlItem Result = base.Add() as TListControlItem;
            Result.FListControlItems = this;
            return Result;
        }

        /// <summary>
        /// Does nothing while SortType is stNone, because CustomSort checks it.
        /// </summary>
        public void Sort() => CustomSort(Unit.ListItemsCompare);

        public void CustomSort(TListItemsCompare Compare)
        {
            // With 0 or 1 items there is nothing to sort.
            if (SortType != TListItemsSortType.stNone && Count > 1) QuickSort(0, Count - 1, Compare);
        }

        [IndexerName("Items")]
        [BrowsableAttribute(false)]
        public TListControlItem this[[In] int Index] => GetListItem(Index);

        [BrowsableAttribute(true)]
        [DefaultValueAttribute(unchecked((short)0))]
        public bool CaseSensitive
        {
            get => FCaseSensitive;
            set => FCaseSensitive = value;
        }

        [BrowsableAttribute(true)]
        [DefaultValueAttribute(unchecked((short)0))]
        public TListItemsSortType SortType
        {
            get => FSortType;
            [param: In]
            set => SetSortType(value);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TListCompareEvent get_OnCompare() => FOnCompare;

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnCompare(TListCompareEvent Value) => FOnCompare = Value;

        /// <summary>
        /// There is one handler slot: add replaces the handler, and remove clears it only when the
        /// same handler is given.
        /// </summary>
        public event Elrevia.Vcl.ListActns.TListCompareEvent OnCompare
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add => set_OnCompare(value);
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if (get_OnCompare() == value) set_OnCompare(null);
            }
        }

        /// <summary>
        /// Meta class that records the collection type, links to TOwnedCollection's meta class and
        /// builds collections for an owner and an item class.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaTListControlItems : TOwnedCollection.MetaTOwnedCollection
        {
            public static MetaTListControlItems Instance = new global::Elrevia.Vcl.ListActns.TListControlItems.MetaTListControlItems();

            public  MetaTListControlItems()
            {
                FInstanceTypeHandle = typeof(global::Elrevia.Vcl.ListActns.TListControlItems).TypeHandle;
                FClassParent = Elrevia.Vcl.Classes.TOwnedCollection.MetaTOwnedCollection.Instance;
            }

            static MetaTListControlItems() => RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.ListActns.TListControlItems).TypeHandle);
            public override object __n44d8890f883820620ec58307(MarshalByRefObject AOwner, [TAliasType(typeof(TCollectionItemClass))] TCollectionItem.MetaTCollectionItem ItemClass) => new global::Elrevia.Vcl.ListActns.TListControlItems(AOwner, ItemClass);
        }
    }
}
