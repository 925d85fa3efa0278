/*
 * Implements TDataModule, a component that owns other components, and the EResNotFound exception.
 * Construction registers the module through the optional Unit.AddDataModule hook. Disposal, under
 * the GlobalNameSpace writer lock, runs the OnDestroy handler, unregisters through
 * Unit.RemoveDataModule and disposes the base component. Design size and offset travel through the
 * component stream as custom properties set up in DefineProperties: Width and Height are skipped
 * only when they match an ancestor, and the offsets are also skipped when zero and there is no
 * ancestor. Most other members forward to TComponentHelper, TPersistentHelper or TObjectHelper,
 * and the explicit interface members route back to the virtuals so subclass overrides are reached.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Runtime.InteropServices;
using System.Reflection;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.SysConst;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.ExtCtrls;
using Elrevia.Vcl.Consts;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.ActnList;

namespace Elrevia.Vcl.Classes
{
    [ToolboxItem(false),
     RootDesignerSerializer("", "", false)]
    public partial class TDataModule : System.ComponentModel.Component, System.IDisposable, IComponentVirtuals, IPersistentVirtuals
    {
        /// <summary>
        /// Design-time size, X as width and Y as height, streamed as the Width and Height
        /// properties.
        /// </summary>
        internal TPoint FDesignSize;
        /// <summary>
        /// Design-time offset, X horizontal and Y vertical, streamed as HorizontalOffset and
        /// VerticalOffset.
        /// </summary>
        internal TPoint FDesignOffset;
        /// <summary>
        /// Single handler slots behind the OnCreate and OnDestroy events; each holds at most one
        /// delegate.
        /// </summary>
        internal TNotifyEvent FOnCreate;
        internal TNotifyEvent FOnDestroy;
        /// <summary>
        /// Becomes true only after Dispose has completed its locked sequence, which keeps that
        /// sequence from running twice.
        /// </summary>
        protected internal bool Disposed_;
        /// <summary>
        /// Reads and discards one identifier so that streams holding OldCreateOrder still load; no
        /// writer is registered for it, so it is never written back.
        /// </summary>
        internal void IgnoreIdent(TReader Reader)
        {
            Reader.ReadIdent();
        }

        /// <summary>
        /// Each reader takes one integer from the stream into one coordinate, and the matching
        /// writer below emits that same coordinate, keeping each pair symmetric.
        /// </summary>
        internal void ReadHeight(TReader Reader)
        {
            FDesignSize.Y = Reader.ReadInteger();
        }

        internal void ReadHorizontalOffset(TReader Reader)
        {
            FDesignOffset.X = Reader.ReadInteger();
        }

        internal void ReadVerticalOffset(TReader Reader)
        {
            FDesignOffset.Y = Reader.ReadInteger();
        }

        internal void ReadWidth(TReader Reader)
        {
            FDesignSize.X = Reader.ReadInteger();
        }

        /// <summary>
        /// Writers are called only for properties whose stored flag was true when DefineProperties
        /// ran.
        /// </summary>
        internal void WriteWidth(TWriter Writer)
        {
            Writer.WriteInteger(FDesignSize.X);
        }

        internal void WriteHorizontalOffset(TWriter Writer)
        {
            Writer.WriteInteger(FDesignOffset.X);
        }

        internal void WriteVerticalOffset(TWriter Writer)
        {
            Writer.WriteInteger(FDesignOffset.Y);
        }

        internal void WriteHeight(TWriter Writer)
        {
            Writer.WriteInteger(FDesignSize.Y);
        }

        protected internal virtual void DoCreate()
        {
            if (this.FOnCreate != null)
            {
                try
                {
                    // The handler receives the module itself as Sender.
                    this.FOnCreate(this);
                }
                catch (System.Exception E)
                {
                    // Thrown objects that do not derive from Exception arrive wrapped in
                    // RuntimeWrappedException; unwrapping exposes the object actually thrown.
                    System.Object ExceptObject = E is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
                    // Published in Unit.FExceptObject so the application handler can inspect the
                    // exception while it runs.
                    Elrevia.Delphi.System.Unit.FExceptObject = ExceptObject;
                    // If no handler takes the exception, it is rethrown with its original stack;
                    // otherwise it is swallowed and the current exception object is cleared.
                    if (!HandleCreateException())
                        throw;
                    Elrevia.Delphi.System.Unit.FExceptObject = null;
                }
            }

        }

        /// <summary>
        /// Unlike DoCreate, exceptions here never propagate: they go to ApplicationHandleException
        /// when it is set and are dropped otherwise, so the rest of the Dispose sequence continues.
        /// </summary>
        protected internal virtual void DoDestroy()
        {
            if (this.FOnDestroy != null)
            {
                try
                {
                    this.FOnDestroy(this);
                }
                catch (System.Exception E)
                {
                    System.Object ExceptObject = E is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
                    Elrevia.Delphi.System.Unit.FExceptObject = ExceptObject;
                    if (Unit.ApplicationHandleException != null)
                        Unit.ApplicationHandleException(this);
                    Elrevia.Delphi.System.Unit.FExceptObject = null;
                }
            }

        }

        /// <summary>
        /// Registers the four design-geometry properties after the inherited ones; each stored flag
        /// is computed now, at definition time, from the current field values.
        /// </summary>
        protected internal virtual void DefineProperties(TFiler Filer)
        {
            TComponentHelper.DefineProperties(this, Filer);
            TDataModuleDefinePropertiesLocals Frame;
            // Null when there is no ancestor or when the ancestor is not a TDataModule; the stored
            // checks then use their no-ancestor rules.
            Frame.Ancestor = Filer.Ancestor as TDataModule;
            Filer.DefineProperty("Height", ReadHeight, WriteHeight, HeightStored(this, ref Frame));
            Filer.DefineProperty("HorizontalOffset", ReadHorizontalOffset, WriteHorizontalOffset, HorizontalOffsetStored(this, ref Frame));
            // Read-only entry: a reader is given, the writer is null and stored is false.
            Filer.DefineProperty("OldCreateOrder", IgnoreIdent, null, false);
            Filer.DefineProperty("VerticalOffset", ReadVerticalOffset, WriteVerticalOffset, VerticalOffsetStored(this, ref Frame));
            Filer.DefineProperty("Width", ReadWidth, WriteWidth, WidthStored(this, ref Frame));
        }

        /// <summary>
        /// Forwards to the virtual, so helper code calling through IPersistentVirtuals reaches
        /// subclass overrides.
        /// </summary>
        void IPersistentVirtuals.DefineProperties(TFiler Filer)
        {
            this.DefineProperties(Filer);
        }

        /// <summary>
        /// Returns true only after handing the exception to ApplicationHandleException; false tells
        /// DoCreate to rethrow.
        /// </summary>
        protected internal virtual bool HandleCreateException()
        {
            if (Unit.ApplicationHandleException != null)
            {
                Unit.ApplicationHandleException(this);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Without an ancestor, Width is always stored; with one, it is stored only when it
        /// differs. Example: ancestor width 400 and this module's 400 gives false, while 420 gives
        /// true.
        /// </summary>
        private static bool WidthStored([In] TDataModule Self, [In] ref TDataModuleDefinePropertiesLocals Frame)
        {
            System.Boolean Result = true;
            if (Frame.Ancestor != null)
                Result = !(Self.FDesignSize.X == Frame.Ancestor.FDesignSize.X);
            return Result;
        }

        /// <summary>
        /// Offsets skip zero when there is no ancestor, unlike width and height. Example: with no
        /// ancestor and an offset of (0, 12), VerticalOffset is stored but HorizontalOffset is not.
        /// </summary>
        private static bool HorizontalOffsetStored([In] TDataModule Self, [In] ref TDataModuleDefinePropertiesLocals Frame)
        {
            if (Frame.Ancestor != null)
                return !(Self.FDesignOffset.X == Frame.Ancestor.FDesignOffset.X);
            else
                return Self.FDesignOffset.X != 0;
        }

        /// <summary>
        /// Same rule as the horizontal offset, applied to Y.
        /// </summary>
        private static bool VerticalOffsetStored([In] TDataModule Self, [In] ref TDataModuleDefinePropertiesLocals Frame)
        {
            if (Frame.Ancestor != null)
                return !(Self.FDesignOffset.Y == Frame.Ancestor.FDesignOffset.Y);
            else
                return Self.FDesignOffset.Y != 0;
        }

        /// <summary>
        /// Same rule as WidthStored, applied to Y.
        /// </summary>
        private static bool HeightStored([In] TDataModule Self, [In] ref TDataModuleDefinePropertiesLocals Frame)
        {
            System.Boolean Result = true;
            if (Frame.Ancestor != null)
                Result = !(Self.FDesignSize.Y == Frame.Ancestor.FDesignSize.Y);
            return Result;
        }

        /// <summary>
        /// Dummy steers registration: a negative value skips AddDataModule, and the hook is also
        /// skipped when it is unassigned.
        /// </summary>
        public TDataModule(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] System.Int32 Dummy, [In, DefaultParameterValue(default(TCreateNewMarker))] TCreateNewMarker Param)
        {
            // Base component setup with the owner runs before the registration hook, so the hook
            // sees an initialized component.
            TComponentHelper.Create(this, AOwner);
            if (Unit.AddDataModule != null && Dummy >= 0)
                Unit.AddDataModule(this);
        }

        /// <summary>
        /// If any step inside the locked block throws, Disposed_ stays false and a later call
        /// repeats the whole sequence.
        /// </summary>
        public virtual void Dispose()
        {
            if (!this.Disposed_)
            {
                // Takes the writer lock on GlobalNameSpace, waiting up to int.MaxValue
                // milliseconds; the cookie records the prior lock state for the downgrade.
                System.Threading.LockCookie cookie = Unit.GlobalNameSpace.UpgradeToWriterLock(int.MaxValue);
                try
                {
                    // The destroy handler runs while the module is still registered and not yet
                    // disposed; unregistering and base disposal follow in that order.
                    DoDestroy();
                    if (Unit.RemoveDataModule != null)
                        Unit.RemoveDataModule(this);
                    base.Dispose();
                }
                finally
                {
                    // Runs even when a step throws, so the prior lock state is always restored.
                    Unit.GlobalNameSpace.DowngradeFromWriterLock(ref cookie);
                }

                this.Disposed_ = true;
            }

        }

        /// <summary>
        /// Besides the inherited children, when this module is the streaming root it reports each
        /// owned component that has no parent; parented components are left to their parents.
        /// </summary>
        public virtual void GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root)
        {
            TComponentHelper.GetChildren(this, Proc, Root);
            if (System.Object.Equals(Root, this))
            {
                // Last is fixed before the loop starts; with no components it is -1 and the body
                // never runs.
                for (System.Int32
                Last = TComponentHelper.get_ComponentCount(this) - 1, I = 0; I <= Last; I++)
                {
                    System.ComponentModel.Component LComponent;
                    LComponent = TComponentHelper.get_Components(this, I);
                    // HasParent is reached through the class helper's IComponentVirtuals view, so
                    // any override applies.
                    if (!((Elrevia.Delphi.System.Unit.GetClassHelper(LComponent, typeof(TComponentHelper))) as IComponentVirtuals).HasParent())
                        Proc(LComponent);
                }

            }

        }

        /// <summary>
        /// Hidden from the property browser; these values are streamed through DefineProperties
        /// instead.
        /// </summary>
        [BrowsableAttribute(false)]
        public TPoint DesignOffset
        {
            get
            {
                return FDesignOffset;
            }

            set
            {
                FDesignOffset = value;
            }

        }

        [BrowsableAttribute(false)]
        public TPoint DesignSize
        {
            get
            {
                return FDesignSize;
            }

            set
            {
                FDesignSize = value;
            }

        }

        /// <summary>
        /// Synchronized accessors lock on the instance, so reads and writes of the slot do not
        /// interleave.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnCreate()
        {
            return FOnCreate;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnCreate(TNotifyEvent Value)
        {
            FOnCreate = Value;
        }

        /// <summary>
        /// Single-slot event: add replaces any earlier handler instead of combining, and remove
        /// clears the slot only for the delegate currently held. Example: add A, add B, then remove
        /// A, and B stays in place.
        /// </summary>
        public event TNotifyEvent OnCreate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.set_OnCreate(value);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                if (this.get_OnCreate() == value)
                    this.set_OnCreate(null);
            }

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnDestroy()
        {
            return FOnDestroy;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnDestroy(TNotifyEvent Value)
        {
            FOnDestroy = Value;
        }

        /// <summary>
        /// Same single-slot semantics as OnCreate.
        /// </summary>
        public event TNotifyEvent OnDestroy
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.set_OnDestroy(value);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                if (this.get_OnDestroy() == value)
                    this.set_OnDestroy(null);
            }

        }

        /// <summary>
        /// Name access forwards to TComponentHelper; set_Name goes through the virtual SetName so
        /// overrides see every rename.
        /// </summary>
        [return: TComponentName]
        protected internal System.String GetName()
        {
            return TComponentHelper.GetName(this);
        }

        [System.Runtime.CompilerServices.SpecialName]
        [return: TComponentName]
        public System.String get_Name()
        {
            return this.GetName();
        }

        protected internal virtual void SetName([In, TComponentName] System.String NewName)
        {
            TComponentHelper.SetName(this, NewName);
        }

        void IComponentVirtuals.SetName(System.String NewName)
        {
            this.SetName(NewName);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_Name([In, TComponentName] System.String NewName)
        {
            this.SetName(NewName);
        }

        /// <summary>
        /// TComponentHelper decides whether the name is written to the stream.
        /// </summary>
        public System.Boolean stored_Name()
        {
            return TComponentHelper.stored_Name(this);
        }

        [return: Variant]
        protected internal System.Object GetTag()
        {
            return TComponentHelper.GetTag(this);
        }

        /// <summary>
        /// Untyped tag value held by TComponentHelper; both accessors forward through GetTag and
        /// SetTag.
        /// </summary>
        [BrowsableAttribute(true), Variant]
        public System.Object Tag
        {
            [return: Variant]
            get
            {
                return this.GetTag();
            }

            [param: Variant]
            set
            {
                this.SetTag(value);
            }

        }

        protected internal void SetTag([Variant] System.Object Value)
        {
            TComponentHelper.SetTag(this, Value);
        }

        protected internal void ChangeName([In, TComponentName] System.String NewName)
        {
            TComponentHelper.ChangeName(this, NewName);
        }

        /// <summary>
        /// Each protected virtual from here forwards to TComponentHelper, and its explicit
        /// interface counterpart calls the virtual, giving helper code a route to subclass
        /// overrides.
        /// </summary>
        protected internal virtual System.ComponentModel.Component GetChildOwner()
        {
            return TComponentHelper.GetChildOwner(this);
        }

        System.ComponentModel.Component IComponentVirtuals.GetChildOwner()
        {
            return this.GetChildOwner();
        }

        protected internal virtual System.ComponentModel.Component GetChildParent()
        {
            return TComponentHelper.GetChildParent(this);
        }

        System.ComponentModel.Component IComponentVirtuals.GetChildParent()
        {
            return this.GetChildParent();
        }

        protected internal virtual System.MarshalByRefObject GetOwner()
        {
            return TComponentHelper.GetOwner(this);
        }

        System.MarshalByRefObject IPersistentVirtuals.GetOwner()
        {
            return this.GetOwner();
        }

        protected internal TComponentSite GetSiteObject()
        {
            return TComponentHelper.GetSiteObject(this);
        }

        protected internal void HandleDisposed(System.Object Sender, System.EventArgs Args)
        {
            TComponentHelper.HandleDisposed(this, Sender, Args);
        }

        protected internal virtual void Loaded()
        {
            TComponentHelper.Loaded(this);
        }

        void IComponentVirtuals.Loaded()
        {
            this.Loaded();
        }

        protected internal virtual void Notification(System.ComponentModel.Component AComponent, TOperation Operation)
        {
            TComponentHelper.Notification(this, AComponent, Operation);
        }

        void IComponentVirtuals.Notification(System.ComponentModel.Component AComponent, TOperation Operation)
        {
            this.Notification(AComponent, Operation);
        }

        protected internal virtual void PaletteCreated()
        {
            TComponentHelper.PaletteCreated(this);
        }

        void IComponentVirtuals.PaletteCreated()
        {
            this.PaletteCreated();
        }

        protected internal virtual void ReadState(TReader Reader)
        {
            TComponentHelper.ReadState(this, Reader);
        }

        void IComponentVirtuals.ReadState(TReader Reader)
        {
            this.ReadState(Reader);
        }

        /// <summary>
        /// These four setters forward to the helper but are not virtual and have no interface
        /// route, so subclasses cannot intercept them.
        /// </summary>
        protected internal void SetAncestor(System.Boolean Value)
        {
            TComponentHelper.SetAncestor(this, Value);
        }

        protected internal void SetDesigning(System.Boolean Value, [DefaultParameterValue(true)] System.Boolean SetChildren)
        {
            TComponentHelper.SetDesigning(this, Value, SetChildren);
        }

        protected internal void SetInline(System.Boolean Value)
        {
            TComponentHelper.SetInline(this, Value);
        }

        protected internal void SetDesignInstance(System.Boolean Value)
        {
            TComponentHelper.SetDesignInstance(this, Value);
        }

        protected internal virtual void SetChildOrder(System.ComponentModel.Component Child, System.Int32 Order)
        {
            TComponentHelper.SetChildOrder(this, Child, Order);
        }

        void IComponentVirtuals.SetChildOrder(System.ComponentModel.Component Child, System.Int32 Order)
        {
            this.SetChildOrder(Child, Order);
        }

        protected internal virtual void Updating()
        {
            TComponentHelper.Updating(this);
        }

        void IComponentVirtuals.Updating()
        {
            this.Updating();
        }

        protected internal virtual void Updated()
        {
            TComponentHelper.Updated(this);
        }

        void IComponentVirtuals.Updated()
        {
            this.Updated();
        }

        protected internal virtual void ValidateRename(System.ComponentModel.Component AComponent, 
        [In] System.String CurName, [In] System.String NewName)
        {
            TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }

        void IComponentVirtuals.ValidateRename(System.ComponentModel.Component AComponent, System.String CurName, System.String NewName)
        {
            this.ValidateRename(AComponent, CurName, NewName);
        }

        protected internal virtual void ValidateContainer(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.ValidateContainer(this, AComponent);
        }

        void IComponentVirtuals.ValidateContainer(System.ComponentModel.Component AComponent)
        {
            this.ValidateContainer(AComponent);
        }

        protected internal virtual void ValidateInsert(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.ValidateInsert(this, AComponent);
        }

        void IComponentVirtuals.ValidateInsert(System.ComponentModel.Component AComponent)
        {
            this.ValidateInsert(AComponent);
        }

        protected internal virtual void WriteState(TWriter Writer)
        {
            TComponentHelper.WriteState(this, Writer);
        }

        void IComponentVirtuals.WriteState(TWriter Writer)
        {
            this.WriteState(Writer);
        }

        /// <summary>
        /// The public component services below forward directly to TComponentHelper with this
        /// module as the component.
        /// </summary>
        public void DestroyComponents()
        {
            TComponentHelper.DestroyComponents(this);
        }

        public void Destroying()
        {
            TComponentHelper.Destroying(this);
        }

        public virtual System.Boolean ExecuteAction(TBasicAction Action)
        {
            return TComponentHelper.ExecuteAction(this, Action);
        }

        public System.ComponentModel.Component FindComponent([In] System.String AName)
        {
            return TComponentHelper.FindComponent(this, AName);
        }

        public void FreeNotification(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.FreeNotification(this, AComponent);
        }

        public void RemoveFreeNotification(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.RemoveFreeNotification(this, AComponent);
        }

        public virtual System.ComponentModel.Component GetParentComponent()
        {
            return TComponentHelper.GetParentComponent(this);
        }

        public virtual System.String GetNamePath()
        {
            return TComponentHelper.GetNamePath(this);
        }

        public virtual System.Boolean HasParent()
        {
            return TComponentHelper.HasParent(this);
        }

        public void InsertComponent(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.InsertComponent(this, AComponent);
        }

        public void RemoveComponent(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.RemoveComponent(this, AComponent);
        }

        public virtual void SetParentComponent(System.ComponentModel.Component Value)
        {
            TComponentHelper.SetParentComponent(this, Value);
        }

        public void SetSubComponent(System.Boolean IsSubComponent)
        {
            TComponentHelper.SetSubComponent(this, IsSubComponent);
        }

        public virtual System.Boolean UpdateAction(TBasicAction Action)
        {
            return TComponentHelper.UpdateAction(this, Action);
        }

        public System.Boolean IsImplementorOf([In] System.Object I)
        {
            return TComponentHelper.IsImplementorOf(this, I);
        }

        public System.Boolean ReferenceInterface([In] System.Object I, TOperation Operation)
        {
            return TComponentHelper.ReferenceInterface(this, I, Operation);
        }

        /// <summary>
        /// The static forms act on any component instance, not only on data modules.
        /// </summary>
        public static void ChangeComponentName(System.ComponentModel.Component Instance, [In] System.String NewName)
        {
            TComponentHelper.ChangeComponentName(Instance, NewName);
        }

        public static void SetComponentParent(System.ComponentModel.Component Instance, System.ComponentModel.Component Parent)
        {
            TComponentHelper.SetComponentParent(Instance, Parent);
        }

        /// <summary>
        /// Persistence members forward to TPersistentHelper; AssignTo is also reachable through
        /// IPersistentVirtuals, so overrides apply.
        /// </summary>
        protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
        {
            TPersistentHelper.AssignTo(this, Dest);
        }

        void IPersistentVirtuals.AssignTo(System.MarshalByRefObject Dest)
        {
            this.AssignTo(Dest);
        }

        public virtual void Assign(System.MarshalByRefObject Source)
        {
            TPersistentHelper.Assign(this, Source);
        }

        public virtual IDesignerNotify GetRootDesigner()
        {
            return TPersistentHelper.GetRootDesigner(this);
        }

        /// <summary>
        /// Object services are forwarded to TObjectHelper, with the class-level ones taking
        /// MetaTDataModule as Self.
        /// </summary>
        public void Free()
        {
            Elrevia.Delphi.System.TObjectHelper.Free(this);
        }

        [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
        public Elrevia.Delphi.System.TMetaClass ClassType()
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
        }

        public static System.String ClassName(MetaTDataModule Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
        }

        public static System.Boolean ClassNameIs(MetaTDataModule Self, [In] System.String Name)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
        }

        [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
        public static Elrevia.Delphi.System.TMetaClass ClassParent(MetaTDataModule Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
        }

        public static System.Type ClassInfo(MetaTDataModule Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
        }

        public static System.Boolean InheritsFrom(MetaTDataModule Self, Elrevia.Delphi.System.TMetaClass AClass)
        {
            return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
        }

        public static System.Reflection.MemberInfo MethodAddress(MetaTDataModule Self, [In] System.String AName)
        {
            return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
        }

        public static System.String MethodName(MetaTDataModule Self, System.Reflection.MemberInfo ACode)
        {
            return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
        }

        public System.Object FieldAddress([In] System.String AName)
        {
            return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref System.Object Message)
        {
            Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Forces Unit's static constructor on first use of TDataModule.
        /// </summary>
        static TDataModule()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// Metaclass for TDataModule; its factories construct modules without the caller naming the
        /// class.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaTDataModule : Elrevia.Delphi.System.TMetaClass
        {
            public static MetaTDataModule Instance;
            public MetaTDataModule()
            {
                this.FInstanceTypeHandle = typeof(TDataModule).TypeHandle;
            }

            /// <summary>
            /// Instance is assigned before TDataModule's static constructor is forced, so it is
            /// already set during that initialization.
            /// </summary>
            static MetaTDataModule()
            {
                MetaTDataModule.Instance = new MetaTDataModule();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(TDataModule).TypeHandle);
            }

            /// <summary>
            /// Builds a module from an owner alone.
            /// </summary>
            public virtual System.Object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
            {
                return new TDataModule(AOwner);
            }

            /// <summary>
            /// Exposes the full constructor, so a module created here with a negative Dummy also
            /// skips AddDataModule registration.
            /// </summary>
            public virtual System.Object CreateNew(System.ComponentModel.Component AOwner, 
            [DefaultParameterValue(0)] System.Int32 Dummy, [In, DefaultParameterValue(default(TCreateNewMarker))] TCreateNewMarker Param)
            {
                return new TDataModule(AOwner, Dummy, Param);
            }

            /// <summary>
            /// Forwards the registry update to TComponentHelper, passing the metaclass in place of
            /// an instance.
            /// </summary>
            protected internal virtual void UpdateRegistry(System.Boolean Register, [In] System.String ClassID, 
            [In] System.String ProgID)
            {
                TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
            }

        }

    }

    /// <summary>
    /// Exception type whose class-level factories take MetaEResNotFound as Self and build messages
    /// and help contexts through ExceptionHelper.
    /// </summary>
    public class EResNotFound : System.Exception
    {
        /// <summary>
        /// Msg and Args go unchanged to ExceptionHelper.CreateFmt, and the resulting exception
        /// comes back to the caller as the return value.
        /// </summary>
        public static System.Exception CreateFmt(MetaEResNotFound Self, [In] System.String Msg, [In] params System.Object[] Args)
        {
            return Elrevia.Vcl.SysUtils.ExceptionHelper.CreateFmt(Self, Msg, Args);
        }

        public static System.Exception CreateHelp(MetaEResNotFound Self, [In] System.String Msg, System.Int32 AHelpContext)
        {
            return Elrevia.Vcl.SysUtils.ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
        }

        public static System.Exception CreateFmtHelp(MetaEResNotFound Self, [In] System.String Msg, [In] System.Object[] Args, 
        System.Int32 AHelpContext)
        {
            return Elrevia.Vcl.SysUtils.ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);
        }

        /// <summary>
        /// Method form, answered by ExceptionHelper for this instance.
        /// </summary>
        public System.Int32 HResult()
        {
            return Elrevia.Vcl.SysUtils.ExceptionHelper.HResult(this);
        }

        public void Free()
        {
            Elrevia.Delphi.System.TObjectHelper.Free(this);
        }

        [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
        public Elrevia.Delphi.System.TMetaClass ClassType()
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
        }

        public static System.String ClassName(MetaEResNotFound Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
        }

        public static System.Boolean ClassNameIs(MetaEResNotFound Self, [In] System.String Name)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
        }

        [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
        public static Elrevia.Delphi.System.TMetaClass ClassParent(MetaEResNotFound Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
        }

        public static System.Type ClassInfo(MetaEResNotFound Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
        }

        public static System.Boolean InheritsFrom(MetaEResNotFound Self, Elrevia.Delphi.System.TMetaClass AClass)
        {
            return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
        }

        public static System.Reflection.MemberInfo MethodAddress(MetaEResNotFound Self, [In] System.String AName)
        {
            return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
        }

        public static System.String MethodName(MetaEResNotFound Self, System.Reflection.MemberInfo ACode)
        {
            return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
        }

        public System.Object FieldAddress([In] System.String AName)
        {
            return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref System.Object Message)
        {
            Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
        }

        static EResNotFound()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// The three constructors mirror the standard Exception constructors.
        /// </summary>
        public EResNotFound() : base()
        {
        }

        public EResNotFound(string message) : base(message)
        {
        }

        public EResNotFound(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaEResNotFound : Elrevia.Delphi.System.TMetaClass
        {
            public static MetaEResNotFound Instance;
            public MetaEResNotFound()
            {
                this.FInstanceTypeHandle = typeof(EResNotFound).TypeHandle;
            }

            static MetaEResNotFound()
            {
                MetaEResNotFound.Instance = new MetaEResNotFound();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(EResNotFound).TypeHandle);
            }

            /// <summary>
            /// These three factory overloads match the three constructors one to one.
            /// </summary>
            public virtual System.Object __n44d8890f883820620ec58307()
            {
                return new EResNotFound();
            }

            public virtual System.Object __n44d8890f883820620ec58307(string message)
            {
                return new EResNotFound(message);
            }

            public virtual System.Object __n44d8890f883820620ec58307(string message, System.Exception innerException)
            {
                return new EResNotFound(message, innerException);
            }

        }

    }

}
