/*
 * Makes the static list action concrete by republishing inherited properties, shortcut accessors
 * and events with browsable and default-value attributes. Every member forwards straight to the
 * base class and adds no behaviour. The item collection, GetItem and the OnGetItem handling all
 * come from TCustomStaticListAction.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Elrevia.Vcl.ListActns
{
    using Elrevia.Vcl.ActnList;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.ImgList;
    using Component = System.ComponentModel.Component;

    public class TStaticListAction : TCustomStaticListAction
    {
        /// <summary>
        /// Forwards to the base. While this is true, TStaticListItems copies item additions,
        /// deletions and changes into the linked combo box ex and list view controls.
        /// TListActionLink also refreshes a control when it is linked.
        /// </summary>
        [BrowsableAttribute(true)]
        [DefaultValueAttribute(unchecked((short)-1))]
        public new bool Active
        {
            get => base.Active;
            [param: In]
            set => base.Active = value;
        }

        [BrowsableAttribute(true)]
        public new string Caption
        {
            get => base.Caption;
            [param: In]
            set => base.Caption = value;
        }

        [BrowsableAttribute(true)]
        [DefaultValueAttribute(unchecked((short)-1))]
        public new bool Enabled
        {
            get => base.Enabled;
            set => base.Enabled = value;
        }

        [BrowsableAttribute(true)]
        [DefaultValueAttribute(0)]
        public new THelpContext HelpContext
        {
            get => base.HelpContext;
            set => base.HelpContext = value;
        }

        [BrowsableAttribute(true)]
        public new string Hint
        {
            get => base.Hint;
            [param: In]
            set => base.Hint = value;
        }

        /// <summary>
        /// Forwards to the base image list.
        /// </summary>
        [BrowsableAttribute(true)]
        public new TCustomImageList Images
        {
            get => base.Images;
            [param: In]
            set => base.Images = value;
        }

        [BrowsableAttribute(true)]
        [DefaultValueAttribute(-1)]
        public new int ItemIndex
        {
            get => base.ItemIndex;
            [param: In]
            set => base.ItemIndex = value;
        }

        /// <summary>
        /// The base setter copies the given collection's contents into the action's own collection
        /// and does not replace it.
        /// </summary>
        [BrowsableAttribute(true)]
        public new TStaticListItems Items
        {
            get => base.Items;
            [param: In]
            set => base.Items = value;
        }

        [BrowsableAttribute(true)]
        [DefaultValueAttribute(unchecked((short)0))]
        public new TShortCut ShortCut
        {
            get => base.ShortCut;
            set => base.ShortCut = value;
        }

        /// <summary>
        /// SecondaryShortCuts is exposed as a getter, setter and stored_ method trio, and each one
        /// forwards to the base unchanged.
        /// </summary>
        public new Elrevia.Vcl.ActnList.TShortCutList get_SecondaryShortCuts() => base.SecondaryShortCuts;

        public new void set_SecondaryShortCuts([In] Elrevia.Vcl.ActnList.TShortCutList Value) => base.SecondaryShortCuts = Value;

        public new bool stored_SecondaryShortCuts() => base.stored_SecondaryShortCuts();

        [BrowsableAttribute(true)]
        [DefaultValueAttribute(unchecked((short)-1))]
        public new bool Visible
        {
            get => base.Visible;
            set => base.Visible = value;
        }

        /// <summary>
        /// This is the handler that GetItem calls after copying a stored item into the caller's
        /// item.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TGetItemEvent get_OnGetItem() => base.get_OnGetItem();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnGetItem(TGetItemEvent Value) => base.set_OnGetItem(Value);

        /// <summary>
        /// Goes through the base accessors, so adding replaces the single stored handler and
        /// removing clears it only when it matches.
        /// </summary>
        public new event Elrevia.Vcl.ListActns.TGetItemEvent OnGetItem
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add => base.OnGetItem += value;
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove => base.OnGetItem -= value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TItemSelectedEvent get_OnItemSelected() => base.get_OnItemSelected();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnItemSelected(TItemSelectedEvent Value) => base.set_OnItemSelected(Value);

        /// <summary>
        /// Adding and removing pass straight through to the base event.
        /// </summary>
        public new event Elrevia.Vcl.ListActns.TItemSelectedEvent OnItemSelected
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add => base.OnItemSelected += value;
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove => base.OnItemSelected -= value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new THintEvent get_OnHint() => base.get_OnHint();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnHint(THintEvent Value) => base.set_OnHint(Value);

        public new event Elrevia.Vcl.ActnList.THintEvent OnHint
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add => base.OnHint += value;
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove => base.OnHint -= value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnUpdate() => base.get_OnUpdate();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnUpdate(TNotifyEvent Value) => base.set_OnUpdate(Value);

        public new event Elrevia.Vcl.Classes.TNotifyEvent OnUpdate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add => base.OnUpdate += value;
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove => base.OnUpdate -= value;
        }

        static TStaticListAction() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

        /// <summary>
        /// The base constructor creates the item collection and sets its back reference to this
        /// action.
        /// </summary>
        public TStaticListAction(Component AOwner)
            : base(AOwner)
        {
        }

        /// <summary>
        /// Meta class for this type that builds new instances for an owner through the factory
        /// override.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaTStaticListAction : TCustomStaticListAction.MetaTCustomStaticListAction
        {
            public static new MetaTStaticListAction Instance = new global::Elrevia.Vcl.ListActns.TStaticListAction.MetaTStaticListAction();

            public  MetaTStaticListAction()
            {
                FInstanceTypeHandle = typeof(global::Elrevia.Vcl.ListActns.TStaticListAction).TypeHandle;
                FClassParent = Elrevia.Vcl.ListActns.TCustomStaticListAction.MetaTCustomStaticListAction.Instance;
            }

            static MetaTStaticListAction() => RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.ListActns.TStaticListAction).TypeHandle);
            public override object __n44d8890f883820620ec58307(Component AOwner) => new global::Elrevia.Vcl.ListActns.TStaticListAction(AOwner);
        }
    }
}
