/*
 * Represents one list entry with a caption, an image index and an object of data. Each setter
 * stores its value and then calls Changed. Changed reports the item to its owning
 * TListControlItems through Update, but only when the back reference has been set. Assign copies
 * all three values from another item between the collection's BeginUpdate and EndUpdate.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.ListActns
{
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.ImgList;

    public class TListControlItem : TCollectionItem
    {
        /// <summary>
        /// Set by TListControlItems.Add. It stays null for items created any other way, and then
        /// Changed reports nothing.
        /// </summary>
        internal TListControlItems FListControlItems;
        protected internal string FCaption;
        protected internal object FData;
        protected internal int FImageIndex;

        protected internal void Changed()
        {
            if (FListControlItems != null) FListControlItems.Update(this);
        }

        protected internal override string GetDisplayName()
        {
            string OurCaption = Caption;
            // A null or empty caption falls back to the base display name.
            if (OurCaption?.Length > 0) return Caption; else return base.GetDisplayName();
        }

        protected internal virtual void SetCaption([In] string Value)
        {
            FCaption = Value;
            Changed();
        }

        protected internal virtual void SetData([In] object Value)
        {
            FData = Value;
            Changed();
        }

        protected internal virtual void SetImageIndex([In, TImageIndex] int Value)
        {
            FImageIndex = Value;
            Changed();
        }

        static TListControlItem() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

        /// <summary>
        /// The image index starts at -1, which matches the DefaultValue on ImageIndex.
        /// </summary>
        public TListControlItem(TCollection Collection)
            : base(Collection) => FImageIndex = -1;

        /// <summary>
        /// A source that is not a TListControlItem is ignored, and base Assign is never called.
        /// Each copy goes through a property setter and so calls Changed. The finally block
        /// rebalances EndUpdate even if a setter throws.
        /// </summary>
        public override void Assign(System.MarshalByRefObject Source)
        {
            if (Source is TListControlItem)
            {
                if (Collection != null) Collection.BeginUpdate();
                try
                {
                    Caption = (Source as TListControlItem).Caption;
                    ImageIndex = (Source as TListControlItem).ImageIndex;
                    Data = (Source as TListControlItem).Data;
                }
                finally
                {
                    if (Collection != null) Collection.EndUpdate();
                }
            }
        }

        [BrowsableAttribute(false)]
        public object Data
        {
            get => FData;
            [param: In]
            set => SetData(value);
        }

        [BrowsableAttribute(true)]
        public string Caption
        {
            get => FCaption;
            [param: In]
            set => SetCaption(value);
        }

        [TImageIndex]
        [BrowsableAttribute(true)]
        [DefaultValueAttribute(-1)]
        public int ImageIndex
        {
            [return: TImageIndex]
            get => FImageIndex;
            [param: In, TImageIndex]
            set => SetImageIndex(value);
        }

        /// <summary>
        /// Meta class that records the item type, links to TCollectionItem's meta class and creates
        /// items for a collection.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaTListControlItem : TCollectionItem.MetaTCollectionItem
        {
            public static MetaTListControlItem Instance = new global::Elrevia.Vcl.ListActns.TListControlItem.MetaTListControlItem();

            public  MetaTListControlItem()
            {
                FInstanceTypeHandle = typeof(global::Elrevia.Vcl.ListActns.TListControlItem).TypeHandle;
                FClassParent = Elrevia.Vcl.Classes.TCollectionItem.MetaTCollectionItem.Instance;
            }

            static MetaTListControlItem() => RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.ListActns.TListControlItem).TypeHandle);
            public override object __n44d8890f883820620ec58307(TCollection Collection) => new global::Elrevia.Vcl.ListActns.TListControlItem(Collection);
        }
    }
}
