/*
 * Holds a static list action's items and copies every change into the controls linked to that
 * action. Notify appends a matching entry to each combo box ex or list view client when an item is
 * added, and deletes the entry at the same index when an item is being deleted. Update rewrites
 * the entry at the item's index after its values change. All three act only while the back
 * reference is set and the action is Active, and Update also waits while the action is Loading.
 * Entries are matched only by index, so clients must keep the same order as the collection.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Delphi;

namespace Elrevia.Vcl.ListActns
{
    using Elrevia.Vcl.Classes;

    public class TStaticListItems : TListControlItems
    {
        /// <summary>
        /// Set by TCustomStaticListAction's constructor. While it is null, collection changes reach
        /// no controls.
        /// </summary>
        internal TCustomStaticListAction FStaticListAction;

        /// <summary>
        /// Only added and deleting notifications are handled. Other notifications do nothing here.
        /// </summary>
        protected internal override void Notify(Elrevia.Vcl.Classes.TCollectionItem Item, Elrevia.Vcl.Classes.TCollectionNotification Action)
        {
            int Index, b;
            Elrevia.Vcl.Controls.TWinControlActionLink vAction;
            switch (Action)
            {
                // The new entry is appended at the end of each control and gets the item's current
                // caption, image index and data. Clients that are neither combo box ex nor list
                // view are skipped.
                case TCollectionNotification.cnAdded:
                    if (FStaticListAction != null && FStaticListAction.Active)
                    {
                        for (Index = 0, b = FStaticListAction.Clients.Count - 1; Index <= b; Index++)
                        {
                            vAction = FStaticListAction.Clients[Index] as Elrevia.Vcl.Controls.TWinControlActionLink;
                            if (vAction.FClient is Elrevia.Vcl.ComCtrls.TCustomComboBoxEx) { Elrevia.Vcl.ComCtrls.TCustomComboBoxEx ComboBoxEx = (Elrevia.Vcl.ComCtrls.TCustomComboBoxEx) vAction.FClient; Elrevia.Vcl.ComCtrls.TComboExItem v = ComboBoxEx.ItemsEx.Add(); v.Caption = (Item as TListControlItem).Caption; v.ImageIndex = (Item as TListControlItem).ImageIndex; v.Data = (Item as TListControlItem).Data; }
                            else
                                if (vAction.FClient is Elrevia.Vcl.ComCtrls.TCustomListView) { Elrevia.Vcl.ComCtrls.TListItem v = (vAction.FClient as Elrevia.Vcl.ComCtrls.TCustomListView).Items.Add(); v.Caption = (Item as TListControlItem).Caption; v.ImageIndex = (Item as TListControlItem).ImageIndex; v.Data = (Item as TListControlItem).Data; }
                        }
                    }
                    break;
                // The item still holds its index while it is being deleted, so the entry at that
                // same position is removed from each control.
                case TCollectionNotification.cnDeleting:
                    if (FStaticListAction != null && FStaticListAction.Active)
                    {
                        for (Index = 0, b = FStaticListAction.Clients.Count - 1; Index <= b; Index++)
                        {
                            vAction = FStaticListAction.Clients[Index] as Elrevia.Vcl.Controls.TWinControlActionLink;
                            if (vAction.FClient is Elrevia.Vcl.ComCtrls.TCustomComboBoxEx) (vAction.FClient as Elrevia.Vcl.ComCtrls.TCustomComboBoxEx).Items.Delete(Item.Index); else if (vAction.FClient is Elrevia.Vcl.ComCtrls.TCustomListView) (vAction.FClient as Elrevia.Vcl.ComCtrls.TCustomListView).Items.Delete(Item.Index);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// The base runs first. A null item or a Loading action stops the copy to controls, so no
        /// entry is indexed during loading. For each client, the entry at Item.Index is overwritten
        /// with the item's caption, image index and data.
        /// </summary>
        protected internal override void Update(Elrevia.Vcl.Classes.TCollectionItem Item)
        {
            base.Update(Item);
            if (FStaticListAction != null && Item != null && FStaticListAction.Active && !FStaticListAction.Loading) { Elrevia.Vcl.Controls.TWinControlActionLink Action; int Index, c; for (Index = 0, c = FStaticListAction.Clients.Count - 1; Index <= c; Index++) { Action = FStaticListAction.Clients[Index] as Elrevia.Vcl.Controls.TWinControlActionLink; if (Action.FClient is Elrevia.Vcl.ComCtrls.TCustomComboBoxEx) { Elrevia.Vcl.ComCtrls.TCustomComboBoxEx wciAction = (Elrevia.Vcl.ComCtrls.TCustomComboBoxEx) Action.FClient; Elrevia.Vcl.ComCtrls.TComboExItem AnItem = wciAction.ItemsEx[Item.Index]; AnItem.Caption = (Item as TListControlItem).Caption; AnItem.ImageIndex = (Item as TListControlItem).ImageIndex; AnItem.Data = (Item as TListControlItem).Data; } else if (Action.FClient is Elrevia.Vcl.ComCtrls.TCustomListView) { Elrevia.Vcl.ComCtrls.TListItem AnItem = (Action.FClient as Elrevia.Vcl.ComCtrls.TCustomListView).Items[Item.Index]; AnItem.Caption = (Item as TListControlItem).Caption; AnItem.ImageIndex = (Item as TListControlItem).ImageIndex; AnItem.Data = (Item as TListControlItem).Data; } } }
        }

        static TStaticListItems() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

        public TStaticListItems(MarshalByRefObject AOwner, [TAliasType(typeof(TCollectionItemClass))] TCollectionItem.MetaTCollectionItem ItemClass)
            : base(AOwner, ItemClass)
        {
        }

        /// <summary>
        /// Meta class that records this collection type, links to TListControlItems' meta class and
        /// builds instances for an owner and an item class.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaTStaticListItems : TListControlItems.MetaTListControlItems
        {
            public static new MetaTStaticListItems Instance = new global::Elrevia.Vcl.ListActns.TStaticListItems.MetaTStaticListItems();

            public  MetaTStaticListItems()
            {
                FInstanceTypeHandle = typeof(global::Elrevia.Vcl.ListActns.TStaticListItems).TypeHandle;
                FClassParent = Elrevia.Vcl.ListActns.TListControlItems.MetaTListControlItems.Instance;
            }

            static MetaTStaticListItems() => RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.ListActns.TStaticListItems).TypeHandle);
            public override object __n44d8890f883820620ec58307(MarshalByRefObject AOwner, [TAliasType(typeof(TCollectionItemClass))] TCollectionItem.MetaTCollectionItem ItemClass) => new global::Elrevia.Vcl.ListActns.TStaticListItems(AOwner, ItemClass);
        }
    }
}
