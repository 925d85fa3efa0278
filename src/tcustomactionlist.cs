/*
 * Keeps an ordered list of contained actions and acts as their container component. Actions join
 * through AddAction, which sets their back-reference and requests free notification, so that
 * freeing an action later arrives in Notification and removes it through RemoveAction; the same
 * path clears Images when the image list is freed. Image list changes reach the list through
 * FImageChangeLink, whose handler ImageListChange forwards to Change, which in turn tells the
 * OnChange handler, every action and, at design time, the owning form's designer. SetState moves
 * the actions between normal and suspended modes, saving and restoring their Enabled flags. Most
 * remaining members forward to TComponentHelper, TPersistentHelper or TObjectHelper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.ImgList;

namespace Elrevia.Vcl.ActnList
{
    [RootDesignerSerializer("", "", false)]
    public class TCustomActionList : Component, IDisposable, Elrevia.Vcl.Classes.IComponentVirtuals, Elrevia.Vcl.Classes.IPersistentVirtuals
    {
        /// <summary>
        /// Actions in list order. Entries are read back with as-casts to TContainedAction or
        /// TCustomAction, so an entry of another type comes back as null from the cast.
        /// </summary>
        internal TList FActions;
        /// <summary>
        /// Subscription to the current image list, created in the constructor and wired to
        /// ImageListChange.
        /// </summary>
        internal TChangeLink FImageChangeLink;
        internal TCustomImageList FImages;
        internal TNotifyEvent FOnChange;
        internal TActionEvent FOnExecute;
        internal TActionEvent FOnUpdate;
        /// <summary>
        /// Current mode; change it through State or SetState so that the actions are adjusted.
        /// </summary>
        internal TActionListState FState;
        internal TNotifyEvent FOnStateChange;
        protected internal bool Disposed_;

        static TCustomActionList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
            // Places this class in the same descendant group as TControl.
            Elrevia.Vcl.Classes.Unit.GroupDescendentsWith(TCustomActionList.TCustomActionListClass.Instance, TControl.TControlClass.Instance);
        }

        internal TContainedAction GetAction(int Index)
        {
            // Returns null rather than throwing when the entry is not a TContainedAction.
            return this.FActions[Index] as TContainedAction;
        }

        internal int GetActionCount()
        {
            return this.FActions.Count;
        }

        /// <summary>
        /// Copies Value into the action already at Index through Assign. The list entry itself is
        /// not replaced, and Value is not added to the list.
        /// </summary>
        internal void SetAction(int Index, TContainedAction Value)
        {
            (this.FActions[Index] as TContainedAction).Assign(Value);
        }

        internal void SetState([In] TActionListState Value)
        {
            // Setting the current state again does nothing and fires no OnStateChange.
            if (this.FState != Value)
            {
                // The previous state decides below whether saved Enabled values are restored.
                TActionListState OldState = FState;
                FState = Value;
                // Entering asSuspended touches no action and skips OnStateChange; State already
                // holds the new value at this point.
                if ((State != TActionListState.asSuspended))
                {
                    int LastIndex = this.FActions.Count - 1;
                    for (int I = 0; I <= LastIndex; I++)
                    {
                        TCustomAction lAction = this.FActions.List[I] as TCustomAction;
                        switch (Value)
                        {
                            // Enabled is restored only when the list was in asSuspendedEnabled
                            // immediately before, and then every contained action, custom or not,
                            // gets Update. Example: an action that was disabled when the list
                            // entered asSuspendedEnabled was forced to true; on return to asNormal
                            // it is false again, and Update recomputes it.
                            case TActionListState.asNormal:
                                if ((lAction != null) && (OldState == TActionListState.asSuspendedEnabled))
                                {
                                    lAction.Enabled = lAction.SavedEnabledState;
                                }

                                (this.FActions.List[I] as TContainedAction).Update();
                                break;
                            // Remembers each custom action's Enabled value in SavedEnabledState
                            // and forces Enabled to true while suspended.
                            case TActionListState.asSuspendedEnabled:
                                if ((lAction != null) && (Value == TActionListState.asSuspendedEnabled))
                                {
                                    lAction.SavedEnabledState = lAction.Enabled;
                                    lAction.Enabled = true;
                                }

                                break;
                        }
                    }

                    // Fires only after all actions have been adjusted.
                    if ((FOnStateChange != null))
                        FOnStateChange(this);
                }
            }
        }

        internal void ImageListChange(object Sender)
        {
            // Called through FImageChangeLink; notifications whose sender is not the current
            // Images list are ignored.
            if (object.Equals(Sender, Images))
                Change();
        }

        protected internal void AddAction(TContainedAction Action)
        {
            FActions.Add(Action);
            Action.FActionList = this;
            // Free notification makes the action's destruction arrive in Notification as opRemove,
            // which calls RemoveAction.
            Action.FreeNotification(this);
        }

        protected internal void RemoveAction(TContainedAction Action)
        {
            // Remove returns the former index, or a negative value when the action was not listed;
            // the back-reference is cleared only for an action that was in the list.
            if ((FActions.Remove(Action) >= 0))
                Action.FActionList = null;
        }

        protected internal virtual void Change()
        {
            // The OnChange handler runs first, then each action in list order, then the designer.
            if ((FOnChange != null))
                FOnChange(this);
            int LastIndex = FActions.Count - 1;
            for (int I = 0; I <= LastIndex; I++)
            {
                (FActions.List[I] as TContainedAction).Change();
            }

            // Only at design time, and only when the owner is a form that has a designer, is the
            // designer told that the form was modified.
            if ((((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) && (TComponentHelper.get_Owner(this) is TForm) && ((TComponentHelper.get_Owner(this) as TForm).Designer != null)))
                (TComponentHelper.get_Owner(this) as TForm).Designer.Modified();
        }

        protected internal virtual void Notification(Component AComponent, TOperation Operation)
        {
            // Base component handling runs first.
            TComponentHelper.Notification(this, AComponent, Operation);
            if ((Operation == TOperation.opRemove))
            {
                // Assigning through Images goes to SetImages, which unregisters the change link
                // from the image list being removed.
                if (object.Equals(AComponent, Images))
                    Images = null;
                else if ((AComponent is TContainedAction))
                    RemoveAction(AComponent as TContainedAction);
            }
        }

        void Elrevia.Vcl.Classes.IComponentVirtuals.Notification(Component AComponent, TOperation Operation)
        {
            // The explicit interface members forward to the protected virtual methods, so
            // overrides in descendants are also reached through the interface.
            this.Notification(AComponent, Operation);
        }

        protected internal virtual void SetChildOrder(Component Component, int Order)
        {
            int Position = FActions.IndexOf(Component);
            // Components that are not in this list are ignored; the new position is applied
            // through the action's Index.
            if ((Position >= 0))
                ((TContainedAction)Component).Index = Order;
        }

        void Elrevia.Vcl.Classes.IComponentVirtuals.SetChildOrder(Component Component, int Order)
        {
            this.SetChildOrder(Component, Order);
        }

        protected internal virtual void SetImages(TCustomImageList Value)
        {
            // The link is unregistered from the old list before the field changes, so the old list
            // stops calling ImageListChange. Assigning the same list unregisters the link and then
            // registers it again.
            if (Images != null)
                Images.UnRegisterChanges(FImageChangeLink);
            FImages = Value;
            if (Images != null)
            {
                Images.RegisterChanges(FImageChangeLink);
                // Lets Notification clear Images when this image list is freed.
                Images.FreeNotification(this);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TNotifyEvent get_OnChange()
        {
            return FOnChange;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnChange(TNotifyEvent Value)
        {
            FOnChange = Value;
        }

        [System.ComponentModel.Browsable(false)]
        protected internal event TNotifyEvent OnChange
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // As in TChangeLink, adding replaces the single stored handler, and removing
                // clears it only for the same delegate.
                set_OnChange(value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                if ((get_OnChange() == value))
                    set_OnChange(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TActionEvent get_OnExecute()
        {
            return FOnExecute;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnExecute(TActionEvent Value)
        {
            FOnExecute = Value;
        }

        [System.ComponentModel.Browsable(false)]
        protected internal event TActionEvent OnExecute
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Same single-handler rule as OnChange.
                set_OnExecute(value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                if ((get_OnExecute() == value))
                    set_OnExecute(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TActionEvent get_OnUpdate()
        {
            return FOnUpdate;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnUpdate(TActionEvent Value)
        {
            FOnUpdate = Value;
        }

        [System.ComponentModel.Browsable(false)]
        protected internal event TActionEvent OnUpdate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Same single-handler rule as OnChange.
                set_OnUpdate(value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                if ((get_OnUpdate() == value))
                    set_OnUpdate(null);
            }
        }

        public TCustomActionList(Component AOwner)
        {
            // Base component initialisation with the owner runs before the fields are created.
            TComponentHelper.Create(this, AOwner);
            FActions = new TList();
            FImageChangeLink = new TChangeLink();
            // Subscribes before any image list is assigned, so the link already has its handler
            // when SetImages registers it.
            FImageChangeLink.OnChange += ImageListChange;
            FState = TActionListState.asNormal;
        }

        public new virtual void Dispose()
        {
            if (!Disposed_)
            {
                // The change link is freed before the actions.
                FImageChangeLink?.Free();
                // Frees actions from the end of the list. The loop relies on freeing an action to
                // take it out of FActions, through the free notification requested in AddAction.
                while ((FActions.Count > 0))
                    (FActions.Last() as TContainedAction).Free();
                FActions?.Free();
                // Base disposal runs after the owned objects are released; Disposed_ makes later
                // calls do nothing.
                base.Dispose();
                Disposed_ = true;
            }
        }

        public virtual bool ExecuteAction(TBasicAction Action)
        {
            // The result is false when there is no OnExecute handler or when the handler leaves
            // Handled false.
            bool Handled = false;
            if ((FOnExecute != null))
                FOnExecute(Action, ref Handled);
            return Handled;
        }

        public virtual void GetChildren(TGetChildProc Proc, Component Root)
        {
            int LastIndex = FActions.Count - 1;
            for (int I = 0; I <= LastIndex; I++)
            {
                TContainedAction lAction;
                lAction = FActions.List[I] as TContainedAction;
                // Reports only actions owned by Root and skips actions owned by any other
                // component.
                if (object.Equals(TComponentHelper.get_Owner(lAction), Root))
                    Proc(lAction);
            }
        }

        public bool IsShortCut(ref TWMKey Message)
        {
            TCustomAction lAction;
            // Builds the shortcut value from the key's character code and the shift state carried
            // in KeyData.
            TShiftState Shift = Elrevia.Vcl.Forms.Unit.KeyDataToShiftState(Message.KeyData);
            TShortCut ShortCut = Elrevia.Vcl.Menus.Unit.ShortCut(Message.CharCode, Shift);
            // A zero shortcut matches no action.
            if ((ShortCut != 0))
            {
                int LastIndex = FActions.Count - 1;
                for (int I = 0; I <= LastIndex; I++)
                {
                    // Entries that are not TCustomAction have no shortcuts and are skipped.
                    lAction = FActions.List[I] as TCustomAction;
                    if (lAction != null)
                    {
                        // The first action in list order whose primary shortcut, or any secondary
                        // shortcut, matches decides the result, even when HandleShortCut returns
                        // false. The field is tested so that actions without secondary shortcuts
                        // are skipped without reading SecondaryShortCuts.
                        if (((lAction.ShortCut == ShortCut) || ((lAction.FSecondaryShortCuts != null) && (lAction.SecondaryShortCuts.IndexOfShortCut(ShortCut) != -1))))
                            return lAction.HandleShortCut();
                    }
                }
            }

            return false;
        }

        public virtual bool UpdateAction(TBasicAction Action)
        {
            // Same contract as ExecuteAction, using OnUpdate.
            bool Handled = false;
            if ((FOnUpdate != null))
                FOnUpdate(Action, ref Handled);
            return Handled;
        }

        /// <summary>
        /// Indexed under the name Actions; the setter copies into the existing action instead of
        /// replacing it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.Runtime.CompilerServices.IndexerName("Actions")]
        public TContainedAction this[int Index]
        {
            get
            {
                return GetAction(Index);
            }
            set
            {
                SetAction(Index, value);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public int ActionCount
        {
            get
            {
                return GetActionCount();
            }
        }

        [System.ComponentModel.Browsable(false)]
        public TCustomImageList Images
        {
            get
            {
                return FImages;
            }
            set
            {
                SetImages(value);
            }
        }

        /// <summary>
        /// The setter goes through SetState, so an assignment adjusts the actions and can fire
        /// OnStateChange.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public TActionListState State
        {
            get
            {
                return FState;
            }
            [param: In]
            set
            {
                SetState(value);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnStateChange()
        {
            return FOnStateChange;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnStateChange(TNotifyEvent Value)
        {
            FOnStateChange = Value;
        }

        [System.ComponentModel.Browsable(false)]
        public event TNotifyEvent OnStateChange
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Same single-handler rule as OnChange.
                set_OnStateChange(value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                if ((get_OnStateChange() == value))
                    set_OnStateChange(null);
            }
        }

        [return: TComponentName]
        protected internal string GetName()
        {
            // Naming, tagging, streaming and lifetime members from here on forward to
            // TComponentHelper with this component as the target.
            return TComponentHelper.GetName(this);
        }

        [SpecialName]
        [return: TComponentName]
        public string get_Name()
        {
            return GetName();
        }

        protected internal virtual void SetName([In] [TComponentName] string NewName)
        {
            TComponentHelper.SetName(this, NewName);
        }

        void Elrevia.Vcl.Classes.IComponentVirtuals.SetName(string NewName)
        {
            this.SetName(NewName);
        }

        [SpecialName]
        public void set_Name([In] [TComponentName] string NewName)
        {
            SetName(NewName);
        }

        public bool stored_Name()
        {
            return TComponentHelper.stored_Name(this);
        }

        [return: Variant]
        protected internal object GetTag()
        {
            return TComponentHelper.GetTag(this);
        }

        [System.ComponentModel.Browsable(true)]
        [Variant]
        public object Tag
        {
            [return: Variant]
            get
            {
                return GetTag();
            }
            [param: Variant]
            set
            {
                SetTag(value);
            }
        }

        protected internal void SetTag([Variant] object Value)
        {
            TComponentHelper.SetTag(this, Value);
        }

        protected internal void ChangeName([In] [TComponentName] string NewName)
        {
            TComponentHelper.ChangeName(this, NewName);
        }

        protected internal virtual void DefineProperties(TFiler Filer)
        {
            TComponentHelper.DefineProperties(this, Filer);
        }

        void Elrevia.Vcl.Classes.IPersistentVirtuals.DefineProperties(TFiler Filer)
        {
            this.DefineProperties(Filer);
        }

        protected internal virtual Component GetChildOwner()
        {
            return TComponentHelper.GetChildOwner(this);
        }

        Component Elrevia.Vcl.Classes.IComponentVirtuals.GetChildOwner()
        {
            return this.GetChildOwner();
        }

        protected internal virtual Component GetChildParent()
        {
            return TComponentHelper.GetChildParent(this);
        }

        Component Elrevia.Vcl.Classes.IComponentVirtuals.GetChildParent()
        {
            return this.GetChildParent();
        }

        protected internal virtual MarshalByRefObject GetOwner()
        {
            return TComponentHelper.GetOwner(this);
        }

        MarshalByRefObject Elrevia.Vcl.Classes.IPersistentVirtuals.GetOwner()
        {
            return this.GetOwner();
        }

        protected internal TComponentSite GetSiteObject()
        {
            return TComponentHelper.GetSiteObject(this);
        }

        protected internal void HandleDisposed(object Sender, EventArgs Args)
        {
            TComponentHelper.HandleDisposed(this, Sender, Args);
        }

        protected internal virtual void Loaded()
        {
            TComponentHelper.Loaded(this);
        }

        void Elrevia.Vcl.Classes.IComponentVirtuals.Loaded()
        {
            this.Loaded();
        }

        protected internal virtual void PaletteCreated()
        {
            TComponentHelper.PaletteCreated(this);
        }

        void Elrevia.Vcl.Classes.IComponentVirtuals.PaletteCreated()
        {
            this.PaletteCreated();
        }

        protected internal virtual void ReadState(TReader Reader)
        {
            TComponentHelper.ReadState(this, Reader);
        }

        void Elrevia.Vcl.Classes.IComponentVirtuals.ReadState(TReader Reader)
        {
            this.ReadState(Reader);
        }

        protected internal void SetAncestor(bool Value)
        {
            TComponentHelper.SetAncestor(this, Value);
        }

        protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren)
        {
            TComponentHelper.SetDesigning(this, Value, SetChildren);
        }

        protected internal void SetInline(bool Value)
        {
            TComponentHelper.SetInline(this, Value);
        }

        protected internal void SetDesignInstance(bool Value)
        {
            TComponentHelper.SetDesignInstance(this, Value);
        }

        protected internal virtual void Updating()
        {
            TComponentHelper.Updating(this);
        }

        void Elrevia.Vcl.Classes.IComponentVirtuals.Updating()
        {
            this.Updating();
        }

        protected internal virtual void Updated()
        {
            TComponentHelper.Updated(this);
        }

        void Elrevia.Vcl.Classes.IComponentVirtuals.Updated()
        {
            this.Updated();
        }

        protected internal virtual void ValidateRename(Component AComponent, [In] string CurName, [In] string NewName)
        {
            TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }

        void Elrevia.Vcl.Classes.IComponentVirtuals.ValidateRename(Component AComponent, string CurName, string NewName)
        {
            this.ValidateRename(AComponent, CurName, NewName);
        }

        protected internal virtual void ValidateContainer(Component AComponent)
        {
            TComponentHelper.ValidateContainer(this, AComponent);
        }

        void Elrevia.Vcl.Classes.IComponentVirtuals.ValidateContainer(Component AComponent)
        {
            this.ValidateContainer(AComponent);
        }

        protected internal virtual void ValidateInsert(Component AComponent)
        {
            TComponentHelper.ValidateInsert(this, AComponent);
        }

        void Elrevia.Vcl.Classes.IComponentVirtuals.ValidateInsert(Component AComponent)
        {
            this.ValidateInsert(AComponent);
        }

        protected internal virtual void WriteState(TWriter Writer)
        {
            TComponentHelper.WriteState(this, Writer);
        }

        void Elrevia.Vcl.Classes.IComponentVirtuals.WriteState(TWriter Writer)
        {
            this.WriteState(Writer);
        }

        public void DestroyComponents()
        {
            TComponentHelper.DestroyComponents(this);
        }

        public void Destroying()
        {
            TComponentHelper.Destroying(this);
        }

        public Component FindComponent([In] string AName)
        {
            return TComponentHelper.FindComponent(this, AName);
        }

        public void FreeNotification(Component AComponent)
        {
            TComponentHelper.FreeNotification(this, AComponent);
        }

        public void RemoveFreeNotification(Component AComponent)
        {
            TComponentHelper.RemoveFreeNotification(this, AComponent);
        }

        public virtual Component GetParentComponent()
        {
            return TComponentHelper.GetParentComponent(this);
        }

        public virtual string GetNamePath()
        {
            return TComponentHelper.GetNamePath(this);
        }

        public virtual bool HasParent()
        {
            return TComponentHelper.HasParent(this);
        }

        public void InsertComponent(Component AComponent)
        {
            TComponentHelper.InsertComponent(this, AComponent);
        }

        public void RemoveComponent(Component AComponent)
        {
            TComponentHelper.RemoveComponent(this, AComponent);
        }

        public virtual void SetParentComponent(Component Value)
        {
            TComponentHelper.SetParentComponent(this, Value);
        }

        public void SetSubComponent(bool IsSubComponent)
        {
            TComponentHelper.SetSubComponent(this, IsSubComponent);
        }

        public bool IsImplementorOf([In] object I)
        {
            return TComponentHelper.IsImplementorOf(this, I);
        }

        public bool ReferenceInterface([In] object I, TOperation Operation)
        {
            return TComponentHelper.ReferenceInterface(this, I, Operation);
        }

        public static void ChangeComponentName(Component Instance, [In] string NewName)
        {
            TComponentHelper.ChangeComponentName(Instance, NewName);
        }

        public static void SetComponentParent(Component Instance, Component Parent)
        {
            TComponentHelper.SetComponentParent(Instance, Parent);
        }

        protected internal virtual void AssignTo(MarshalByRefObject Dest)
        {
            // Persistence members forward to TPersistentHelper.
            TPersistentHelper.AssignTo(this, Dest);
        }

        void Elrevia.Vcl.Classes.IPersistentVirtuals.AssignTo(MarshalByRefObject Dest)
        {
            this.AssignTo(Dest);
        }

        public virtual void Assign(MarshalByRefObject Source)
        {
            TPersistentHelper.Assign(this, Source);
        }

        public virtual IDesignerNotify GetRootDesigner()
        {
            return TPersistentHelper.GetRootDesigner(this);
        }

        public void Free()
        {
            // Object-level members forward to TObjectHelper; the static ones take the metaclass as
            // Self.
            TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof(TClass))]
        public Elrevia.Delphi.System.TMetaClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        public static string ClassName(TCustomActionList.TCustomActionListClass Self)
        {
            return TObjectHelper.ClassName(Self);
        }

        public static bool ClassNameIs(TCustomActionList.TCustomActionListClass Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }

        [return: TAliasType(typeof(TClass))]
        public static Elrevia.Delphi.System.TMetaClass ClassParent(TCustomActionList.TCustomActionListClass Self)
        {
            return TObjectHelper.ClassParent(Self);
        }

        public static Type ClassInfo(TCustomActionList.TCustomActionListClass Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }

        public static bool InheritsFrom(TCustomActionList.TCustomActionListClass Self, Elrevia.Delphi.System.TMetaClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }

        public static System.Reflection.MemberInfo MethodAddress(TCustomActionList.TCustomActionListClass Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }

        public static string MethodName(TCustomActionList.TCustomActionListClass Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        [ComVisible(false)]
        [CLSCompliant(false)]
        public class TCustomActionListClass : Elrevia.Delphi.System.TMetaClass
        {
            /// <summary>
            /// Singleton metaclass, assigned in the static constructor.
            /// </summary>
            public static TCustomActionList.TCustomActionListClass Instance;

            public TCustomActionListClass()
            {
                FInstanceTypeHandle = typeof(TCustomActionList).TypeHandle;
            }

            static TCustomActionListClass()
            {
                // Instance is set before TCustomActionList's static constructor runs, because that
                // constructor reads TCustomActionListClass.Instance.
                Instance = new TCustomActionList.TCustomActionListClass();
                RuntimeHelpers.RunClassConstructor(typeof(TCustomActionList).TypeHandle);
            }

            public virtual object __n44d8890f883820620ec58307(Component AOwner)
            {
                // Builds a list with the given owner through the public constructor.
                return new TCustomActionList(AOwner);
            }

            protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID)
            {
                // Registry registration and unregistration, chosen by Register, are handled by
                // TComponentHelper for this metaclass.
                TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
            }
        }
    }
}
