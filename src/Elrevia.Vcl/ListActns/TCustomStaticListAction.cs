/*
 * Keeps a list action's items in a collection the action owns and serves them by index to the list
 * action base class. The constructor creates a TStaticListItems with the class from GetItemClass
 * and points it back at this action, so later item changes can reach the action's client links.
 * Dispose frees that collection before the base disposes. GetItem copies a stored item into the
 * caller's item and then lets the OnGetItem handler change it. GetCount, GetString and SetString
 * read and write through the same collection.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.ListActns
{
    using Elrevia.Vcl.ActnList;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.SysUtils;
    using Component = System.ComponentModel.Component;

    public class TCustomStaticListAction : TCustomListAction
    {
        /// <summary>
        /// Owned by this action: created in the constructor and freed in Dispose. Setting Items
        /// copies into it rather than replacing it.
        /// </summary>
        internal TStaticListItems FListItems;
        internal TGetItemEvent FOnGetItem;

        /// <summary>
        /// Assign copies Value's entries into the existing collection, so the back reference set in
        /// the constructor stays on the instance in use.
        /// </summary>
        internal void SetListitems([In] TStaticListItems Value) => FListItems.Assign(Value);

        /// <summary>
        /// Virtual so a subclass can choose the item class the collection creates. It is called
        /// from the constructor, before any subclass constructor body has run.
        /// </summary>
        [return: TAliasType(typeof(TListControlItemClass))]
        protected internal virtual TListControlItem.MetaTListControlItem GetItemClass() => TListControlItem.MetaTListControlItem.Instance;

        protected internal override int GetCount() => FListItems.Count;

        /// <summary>
        /// Returns false for an index outside 0..Count-1 and leaves AnItem untouched. With 3 items,
        /// Index 3 gives false. Otherwise AnItem takes the stored caption, image index and data
        /// through Assign, and the OnGetItem handler, if set, may then change it.
        /// </summary>
        protected internal bool GetItem([In] int Index, TListControlItem AnItem)
        {
            int a;
            if (Index < 0 || Index >= FListItems.Count) a = 0; else a = 1;
            bool Result = a != 0;
            if (Result)
            {
                AnItem.Assign(FListItems[Index]);
                if (FOnGetItem != null) FOnGetItem(this, Index, ref AnItem);
            }
            return Result;
        }

        /// <summary>
        /// Index must be valid. The caption is read through the Items indexer.
        /// </summary>
        protected internal override string GetString(int Index) => Items[Index].Caption;

        protected internal override void SetString(int Index, [In] string Value) => Items[Index].Caption = Value;

        /// <summary>
        /// Re-exposed so TStaticListItems can walk this action's client links when items change.
        /// </summary>
        protected internal new Elrevia.Vcl.Classes.TList Clients
        {
            get => base.Clients;
            set => base.Clients = value;
        }

        /// <summary>
        /// Runs Unit's static constructor before this type is first used.
        /// </summary>
        static TCustomStaticListAction() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

        public TCustomStaticListAction(Component AOwner)
            : base(AOwner)
        {
            // The collection must exist before the back reference is set. GetItemClass is a
            // virtual call made here, during construction.
            FListItems = new TStaticListItems(this, GetItemClass());
            FListItems.FStaticListAction = this;
        }

        public override void Dispose()
        {
            // The Disposed_ flag makes repeated Dispose calls do nothing.
            if (!Disposed_)
            {
                // FreeAndNil takes an object by ref, so the field goes through a temporary and is
                // read back. Afterwards FListItems is null.
                object TempfListItems = FListItems as object;
                Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref TempfListItems);
                FListItems = TempfListItems as TStaticListItems;
                base.Dispose();
                Disposed_ = true;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TGetItemEvent get_OnGetItem() => FOnGetItem;

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnGetItem(TGetItemEvent Value) => FOnGetItem = Value;

        [BrowsableAttribute(false)]
        public event Elrevia.Vcl.ListActns.TGetItemEvent OnGetItem
        {
            // There is one handler slot, so add replaces any earlier handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add => set_OnGetItem(value);
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Clears the slot only when the stored handler is the one being removed.
                if (get_OnGetItem() == value) set_OnGetItem(null);
            }
        }

        [BrowsableAttribute(false)]
        public new int Count => base.Count;

        [BrowsableAttribute(false)]
        public TStaticListItems Items
        {
            get => FListItems;
            [param: In]
            set => SetListitems(value);
        }

        /// <summary>
        /// Describes the class at run time: it records the type handle, links to the parent meta
        /// class and builds new instances for an owner through the factory override.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaTCustomStaticListAction : TCustomListAction.MetaTCustomListAction
        {
            public static MetaTCustomStaticListAction Instance = new global::Elrevia.Vcl.ListActns.TCustomStaticListAction.MetaTCustomStaticListAction();

            public  MetaTCustomStaticListAction()
            {
                FInstanceTypeHandle = typeof(global::Elrevia.Vcl.ListActns.TCustomStaticListAction).TypeHandle;
                FClassParent = Elrevia.Vcl.ListActns.TCustomListAction.MetaTCustomListAction.Instance;
            }

            static MetaTCustomStaticListAction() => RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.ListActns.TCustomStaticListAction).TypeHandle);
            public override object __n44d8890f883820620ec58307(Component AOwner) => new global::Elrevia.Vcl.ListActns.TCustomStaticListAction(AOwner);
        }
    }
}
