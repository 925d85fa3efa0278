/*
 * Connects a list action to a list control and fills the control from the action's items.
 * SetAction and SetActive(true) call RefreshControl when the linked action is an Active list
 * action, and SetActive(false) clears a list control client. RefreshControl clears the control and
 * passes each item to one of the AddItem overloads. Both overloads do nothing here, so a derived
 * link must override them to place items into its own kind of control.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.ListActns
{
    using Elrevia.Vcl.ActnList;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Controls;
    using Elrevia.Vcl.ImgList;

    public class TListActionLink : TWinControlActionLink
    {
        /// <summary>
        /// True only when the linked action is a TCustomListAction.
        /// </summary>
        protected internal virtual bool IsActiveLinked() => Action is TCustomListAction;

        protected internal virtual void SetActive([In] bool Value)
        {
            // Deactivating empties a list control client. Other kinds of client are left as they
            // are.
            if (!Value)
            {
                if (FClient is TCustomListControl) (FClient as TCustomListControl).Clear();
            }
            else
            {
                // Because Value is true in this branch, the refresh only runs when the action is a
                // TCustomListAction whose Active is true.
                if (!Value || !(FAction is TCustomListAction) || (FAction as TCustomListAction).Active) if (Action is TCustomListAction) RefreshControl();
            }
        }

        /// <summary>
        /// True only for a list action whose FImages is set.
        /// </summary>
        protected internal virtual bool IsImagesLinked() => Action is TCustomListAction && (Action as TCustomListAction).FImages != null ? true : false;

        protected internal override void SetAction(Elrevia.Vcl.Classes.TBasicAction Value)
        {
            // The base call runs first so that Action already holds Value when RefreshControl
            // reads it.
            base.SetAction(Value);
            if (FClient is TCustomListControl && FAction is TCustomListAction && (FAction as TCustomListAction).Active) RefreshControl();
        }

        protected internal virtual void SetImages(TCustomImageList Value)
        {
            // Nothing
        }

        /// <summary>
        /// Clients that are not list controls ignore the index.
        /// </summary>
        protected internal virtual void SetItemIndex([In] int Value)
        {
            if (FClient is TCustomListControl)
            {
                TCustomListControl cl = (TCustomListControl) FClient;
                cl.ItemIndex = Value;
            }
        }

        /// <summary>
        /// Runs Unit's static constructor before this type is first used.
        /// </summary>
        static TListActionLink() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

        public TListActionLink(System.Object AClient)
            : base(AClient)
        {
        }

        /// <summary>
        /// Empty hook that static list items are passed to.
        /// </summary>
        protected internal virtual void AddItem(TListControlItem AnItem)
        {
            // Nothing
        }

        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaTListActionLink : TWinControlActionLink.MetaTWinControlActionLink
        {
            public static MetaTListActionLink Instance = new global::Elrevia.Vcl.ListActns.TListActionLink.MetaTListActionLink();

            public  MetaTListActionLink()
            {
                FInstanceTypeHandle = typeof(global::Elrevia.Vcl.ListActns.TListActionLink).TypeHandle;
                FClassParent = Elrevia.Vcl.Controls.TWinControlActionLink.MetaTWinControlActionLink.Instance;
            }

            static MetaTListActionLink() => RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.ListActns.TListActionLink).TypeHandle);
            public override object __n44d8890f883820620ec58307(object AClient) => new global::Elrevia.Vcl.ListActns.TListActionLink(AClient);
        }

        /// <summary>
        /// Empty hook that a virtual action's caption, image index and data are passed to.
        /// </summary>
        protected internal virtual void AddItem(string ACaption, int AImageIndex, object DataPtr)
        {
            // Nothing
        }

        protected internal void RefreshControl()
        {
            int Count;
            TStaticListAction StaticAction;
            int Index, b;
            // These receive values by ref from the virtual action. A call that leaves one
            // unassigned keeps the previous index's value.
            string Caption = default(string);
            int ImageIndex = default(int);
            object Data = default(object);
            if (Action is TCustomListAction)
            {
                if (FClient is TCustomListControl) (FClient as TCustomListControl).Clear();
                // For a static action, each stored item is the target of its own GetItem call, so
                // the OnGetItem handler can change it in place before AddItem. Indexes where
                // GetItem returns false are skipped. Any other list action is treated as virtual,
                // and its values go to the three-argument AddItem.
                if (Action is TStaticListAction)
                {
                    StaticAction = (TStaticListAction) Action;
                    for (Count = 0, b = StaticAction.Count - 1; Count <= b; Count++) if (StaticAction.GetItem(Count, StaticAction.Items[Count])) AddItem(StaticAction.Items[Count]);
                }
                else
                    if (Action is TVirtualListAction)
                { for (Index = 0, b = (Action as TCustomListAction).Count - 1; Index <= b; Index++) { TVirtualListAction wdAction = (TVirtualListAction) Action; if (wdAction.GetItem(Index, ref Caption, ref ImageIndex, ref Data)) AddItem(Caption, ImageIndex, Data); } }
            }
        }
    }
}
