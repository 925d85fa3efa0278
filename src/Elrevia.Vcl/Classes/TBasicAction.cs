using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Variants;

namespace Elrevia.Vcl.Classes {
	[System.ComponentModel.Design.Serialization.RootDesignerSerializer("", "", false)]

	[System.ComponentModel.ToolboxItem(false)]
	public class TBasicAction : System.ComponentModel.Component, System.IDisposable, IComponentVirtuals, IPersistentVirtuals
	{
		[ComVisible(false)] [CLSCompliant(false)]
		public class MetaTBasicAction : Delphi.System.TMetaClass {
			///<summary> Singleton class instance </summary>
			public static MetaTBasicAction Instance = new MetaTBasicAction();
			/// <summary>
			/// Touching the metaclass runs TBasicAction's static constructor, which in turn runs
			/// Unit's, so unit initialisation happens before any Create through Instance.
			/// </summary>
			static MetaTBasicAction() { RuntimeHelpers.RunClassConstructor(typeof(TBasicAction).TypeHandle); }
			public MetaTBasicAction() : base() {
				// Records which type this metaclass describes; a metaclass for a subclass sets its
				// own handle.
				FInstanceTypeHandle = typeof(TBasicAction).TypeHandle;
			}
			/// <summary>
			/// Virtual so a metaclass for a subclass can construct its own type through the same
			/// call.
			/// </summary>
			public virtual object Create(System.ComponentModel.Component AOwner) { return new TBasicAction(AOwner); }
			// procedure UpdateRegistry(Register : Boolean; __constref ClassID : WideString; __constref ProgID : string);
			protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID) { TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID); }
		}

		/// <summary>
		/// Set by TBasicActionLink.Execute to the component that triggered it; null when none. A
		/// free notification is held on it so its removal clears this field.
		/// </summary>
		internal System.ComponentModel.Component FActionComponent;
		internal TNotifyEvent FOnChange;
		internal TNotifyEvent FOnExecute;
		internal TNotifyEvent FOnUpdate;
		/// <summary>
		/// Holds TBasicActionLink entries only. Each entry's FAction points back here while it is
		/// listed; RegisterChanges and UnRegisterChanges keep both sides in step.
		/// </summary>
		protected internal TList FClients;
		protected internal bool Disposed_;
		// Methods
		internal void SetActionComponent([In] System.ComponentModel.Component Value) {
			// Drops the old free notification before switching and adds one for the new value, so
			// at most one registration exists per referenced component. Assigning the same
			// component again does nothing.
			if (!object.Equals(FActionComponent, Value)) {
				if (FActionComponent != null) TComponentHelper.RemoveFreeNotification(FActionComponent, this);
				FActionComponent = Value;
				if (FActionComponent != null) TComponentHelper.FreeNotification(FActionComponent, this);
			}
		}

		// procedure  Change(); virtual;
		protected internal virtual void Change() {
			// Raised with the action itself as sender. Only one handler is held.
			if (FOnChange != null) FOnChange(this);
		}

		// procedure  SetOnExecute(Value : TNotifyEvent); virtual;
		protected internal virtual void SetOnExecute(TNotifyEvent Value) {
			// Every registered link gets the new handler before the field is stored and Change
			// fires, so change listeners see links already updated. An empty client list just
			// stores and notifies.
			int last = FClients.Count - 1;
			for (int i = 0; i <= last; i++) {
				(FClients[i] as TBasicActionLink).SetOnExecute(Value);
			}
			FOnExecute = Value;
			Change();
		}

		// property OnChange : TNotifyEvent read FOnChange write FOnChange;
		[MethodImpl(MethodImplOptions.Synchronized)] protected internal TNotifyEvent get_OnChange() { return FOnChange; }
		[MethodImpl(MethodImplOptions.Synchronized)] protected internal void set_OnChange(TNotifyEvent Value) { FOnChange = Value; }
		/// <summary>
		/// Single-cast: add replaces any current handler, and remove clears it only if the given
		/// handler is the current one.
		/// </summary>
		[System.ComponentModel.Browsable(false)] ///<summary> property OnChange : TNotifyEvent read FOnChange write FOnChange; </summary>
		protected internal event TNotifyEvent OnChange { [MethodImpl(MethodImplOptions.Synchronized)] add { set_OnChange(value); } [MethodImpl(MethodImplOptions.Synchronized)] remove { if (get_OnChange() == value) set_OnChange(null); } }

		// procedure  Notification(AComponent : TComponent; Operation : TOperation); virtual;
		protected internal virtual void Notification(System.ComponentModel.Component AComponent, TOperation Operation) {
			// After the helper's handling, a removed component that is the current ActionComponent
			// is forgotten so no reference to it remains.
			TComponentHelper.Notification(this, AComponent, Operation);
			if (Operation == TOperation.opRemove && object.Equals(AComponent, ActionComponent)) FActionComponent = null;
		}
		/// <summary>
		/// Explicit implementations like this forward to the virtual, so the helper reaches
		/// subclass overrides.
		/// </summary>
		void IComponentVirtuals.Notification(System.ComponentModel.Component AComponent, TOperation Operation) { Notification(AComponent, Operation); }

		/// <summary> Backing field:FClients </summary>
		protected internal TList Clients {
			get { return FClients;  }

			set { FClients = value; }
		}

		// constructor Create(AOwner : TComponent); override;
		public TBasicAction(System.ComponentModel.Component AOwner) {
			// The helper setup runs before FClients exists; until the next line FClients is null.
			TComponentHelper.Create(this, AOwner);
			FClients = new TList();
		}

		// destructor  Destroy(); override;
		public new virtual void Dispose() {
			// Disposed_ makes repeated Dispose calls do nothing.
			if (!Disposed_) {
				// Order: base disposal, then dropping the free notification, then detaching every
				// link. Each UnRegisterChanges removes the entry and nulls that link's FAction,
				// which is what ends the loop.
				base.Dispose();
				if (ActionComponent != null) TComponentHelper.RemoveFreeNotification(ActionComponent, this);
				while (FClients.Count > 0) UnRegisterChanges(FClients.Last() as TBasicActionLink);
				// Set only after cleanup, so if cleanup throws, a later Dispose runs it again.
				Disposed_ = true;
			}
		}

		// function  HandlesTarget(Target : TObject) : Boolean; virtual;
		public virtual bool HandlesTarget(object Target) {
			// By default no target is handled; descendants override this together with
			// UpdateTarget and ExecuteTarget.
			return false;
		}

		// procedure  UpdateTarget(Target : TObject); virtual;
		public virtual void UpdateTarget(object Target) {
		}

		// procedure  ExecuteTarget(Target : TObject); virtual;
		public virtual void ExecuteTarget(object Target) {
		}

		// function  Execute() : Boolean; virtual;
		public virtual bool Execute() {
			// True means a handler ran, not that it succeeded; with no OnExecute handler nothing
			// runs and the result is false.
			if (FOnExecute != null) {
				FOnExecute(this);
				return true;
			}
			return false;
		}

		// procedure  RegisterChanges(Value : TBasicActionLink);
		public void RegisterChanges(TBasicActionLink Value) {
			// The back-pointer is set before the link is listed. Duplicates are not checked, so a
			// link registered twice is listed twice.
			Value.FAction = this;
			FClients.Add(Value);
		}

		// procedure  UnRegisterChanges(Value : TBasicActionLink);
		public void UnRegisterChanges(TBasicActionLink Value) {
			// Removes the first matching entry only and clears that link's FAction. An unlisted
			// link leaves the list and its FAction untouched.
			int last = FClients.Count - 1;
			for (int i = 0; i <= last; i++) {
				if (object.Equals(FClients[i], Value)) {
					Value.FAction = null;
					FClients.Delete(i);
					break;
				}
			}
		}

		// function  Update() : Boolean; virtual;
		public virtual bool Update() {
			// As with Execute, true only means an OnUpdate handler existed and was called.
			if (FOnUpdate != null) {
				FOnUpdate(this);
				return true;
			}
			return false;
		}

		// properties
		[System.ComponentModel.Browsable(false)] ///<summary> property ActionComponent : TComponent read FActionComponent write SetActionComponent; </summary>
		public System.ComponentModel.Component ActionComponent { get { return FActionComponent; } [param: In]set { SetActionComponent(value); } }
		[MethodImpl(MethodImplOptions.Synchronized)] public TNotifyEvent get_OnExecute() { return FOnExecute; }
		/// <summary>
		/// Goes through SetOnExecute so linked clients get the handler and Change fires. OnUpdate
		/// below is stored directly and raises no Change.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)] public void  set_OnExecute(TNotifyEvent Value) { SetOnExecute(Value); }
		[System.ComponentModel.Browsable(false)] ///<summary> property OnExecute : TNotifyEvent read FOnExecute write SetOnExecute; </summary>
		public event TNotifyEvent OnExecute { [MethodImpl(MethodImplOptions.Synchronized)] add { set_OnExecute(value); } [MethodImpl(MethodImplOptions.Synchronized)] remove { if (get_OnExecute() == value) set_OnExecute(null); } }
		[MethodImpl(MethodImplOptions.Synchronized)] public TNotifyEvent get_OnUpdate() { return FOnUpdate; }
		[MethodImpl(MethodImplOptions.Synchronized)] public void set_OnUpdate(TNotifyEvent  Value) { FOnUpdate = Value; }
		[System.ComponentModel.Browsable(false)] ///<summary> property OnUpdate : TNotifyEvent read FOnUpdate write FOnUpdate; </summary>
		public event TNotifyEvent OnUpdate { [MethodImpl(MethodImplOptions.Synchronized)] add { set_OnUpdate(value); } [MethodImpl(MethodImplOptions.Synchronized)] remove { if (get_OnUpdate() == value) set_OnUpdate(null); } }
		#region methods from Elrevia.Vcl.Classes.TComponent 
		// function  GetName() : TComponentName;
		[return: TComponentName] protected internal string GetName() { return TComponentHelper.GetName(this); }
		/// <summary>
		/// Reading and writing Name go through GetName and SetName, so an override of SetName also
		/// governs set_Name and the interface call.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName] [return: TComponentName] public string get_Name() { return GetName(); }

		// procedure  SetName(__constref NewName : TComponentName); virtual;
		protected internal virtual void SetName([In] [TComponentName] string NewName) { TComponentHelper.SetName(this, NewName); }
		void IComponentVirtuals.SetName(string p0) { SetName(p0); }
		[System.Runtime.CompilerServices.SpecialName] public void set_Name([In] [TComponentName] string  NewName) { SetName(NewName); }

		// function  stored_Name() : boolean;
		public bool stored_Name() { return TComponentHelper.stored_Name(this); }

		// function  GetTag() : Variant;
		[return: Variant] protected internal object GetTag() { return TComponentHelper.GetTag(this); }
		/// <summary>
		/// Tag is Variant-typed and kept by the component helper, not in a field of this class.
		/// </summary>
		[Variant]
		[System.ComponentModel.Browsable(true)] ///<summary> property Tag : Variant read GetTag write SetTag; </summary>
		public object Tag {
			[return: Variant] get { return GetTag(); }
			[param: Variant]set { SetTag(value); }
		}

		// procedure  SetTag(Value : Variant);
		protected internal void SetTag([Variant] object Value) { TComponentHelper.SetTag(this, Value); }

		// procedure  ChangeName(__constref NewName : WideString);
		protected internal void ChangeName([In] [TComponentName] string NewName) { TComponentHelper.ChangeName(this, NewName); }

		// procedure  DefineProperties(Filer : TFiler); virtual;
		protected internal virtual void DefineProperties(TFiler Filer) { TComponentHelper.DefineProperties(this, Filer); }
		void IPersistentVirtuals.DefineProperties(TFiler Filer) { DefineProperties(Filer); }

		// procedure  GetChildren(Proc : TGetChildProc; Root : TComponent); virtual;
		protected internal virtual void GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root) { TComponentHelper.GetChildren(this, Proc, Root); }
		void IComponentVirtuals.GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root) { GetChildren(Proc, Root); }

		// function  GetChildOwner() : TComponent; virtual;
		protected internal virtual System.ComponentModel.Component GetChildOwner() { return TComponentHelper.GetChildOwner(this); }
		System.ComponentModel.Component IComponentVirtuals. GetChildOwner() { return GetChildOwner(); }
		// function  GetChildParent() : TComponent; virtual;
		protected internal virtual System.ComponentModel.Component GetChildParent() { return TComponentHelper.GetChildParent(this); }
		System.ComponentModel.Component IComponentVirtuals. GetChildParent() { return GetChildParent(); }

		// function  GetOwner() : TPersistent; virtual;
		protected internal virtual System.MarshalByRefObject GetOwner() { return TComponentHelper.GetOwner(this); }
		System.MarshalByRefObject IPersistentVirtuals. GetOwner() { return GetOwner(); }

		// function  GetSiteObject() : TComponentSite;
		protected internal TComponentSite GetSiteObject() { return TComponentHelper.GetSiteObject(this); }

		// procedure  HandleDisposed(Sender : TObject; Args : EventArgs);
		protected internal void HandleDisposed(Object Sender, System.EventArgs Args) { TComponentHelper.HandleDisposed(this, Sender, Args); }

		// procedure  Loaded(); virtual;
		protected internal virtual void Loaded() { TComponentHelper.Loaded(this); }
		void IComponentVirtuals.Loaded() { this.Loaded(); }

		// procedure  PaletteCreated(); virtual;
		protected internal virtual void PaletteCreated() { TComponentHelper.PaletteCreated(this); }
		void IComponentVirtuals.PaletteCreated() { PaletteCreated(); }

		// procedure  ReadState(Reader : TReader); virtual;
		protected internal virtual void ReadState(TReader Reader) { TComponentHelper.ReadState(this, Reader); }
		void IComponentVirtuals.ReadState(TReader Reader) { ReadState(Reader); }

		// procedure  SetAncestor(Value : Boolean);
		protected internal void SetAncestor(bool Value) { TComponentHelper.SetAncestor(this, Value); }

		// procedure  SetDesigning(Value : Boolean; SetChildren : Boolean = True);
		protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren) { TComponentHelper.SetDesigning(this, Value, SetChildren); }

		// procedure  SetInline(Value : Boolean);
		protected internal void SetInline(bool Value) { TComponentHelper.SetInline(this, Value); }

		// procedure  SetDesignInstance(Value : Boolean);
		protected internal void SetDesignInstance(bool Value) { TComponentHelper.SetDesignInstance(this, Value); }

		// procedure  SetChildOrder(Child : TComponent; Order : Integer); virtual;
		protected internal virtual void SetChildOrder(System.ComponentModel.Component Child, int Order) { TComponentHelper.SetChildOrder(this, Child, Order); }
		void IComponentVirtuals.SetChildOrder(System.ComponentModel.Component Child, int Order) { SetChildOrder(Child, Order); }

		// procedure  Updating(); virtual;
		protected internal virtual void Updating() { TComponentHelper.Updating(this); }
		void IComponentVirtuals.Updating() { Updating(); }

		// procedure  Updated(); virtual;
		protected internal virtual void Updated() { TComponentHelper.Updated(this); }
		void IComponentVirtuals.Updated() { Updated(); }

		// procedure  ValidateRename(AComponent : TComponent; __constref CurName : WideString; __constref NewName : WideString); virtual;
		protected internal virtual void ValidateRename(System.ComponentModel.Component AComponent, [In] string CurName, [In] string NewName) { TComponentHelper.ValidateRename(this, AComponent, CurName, NewName); }
		void IComponentVirtuals.ValidateRename(System.ComponentModel.Component AComponent, string CurName, string NewName) { ValidateRename(AComponent, CurName, NewName); }

		// procedure  ValidateContainer(AComponent : TComponent); virtual;
		protected internal virtual void ValidateContainer(System.ComponentModel.Component AComponent) { TComponentHelper.ValidateContainer(this, AComponent); }
		void IComponentVirtuals.ValidateContainer(System.ComponentModel.Component AComponent) { ValidateContainer(AComponent); }

		// procedure  ValidateInsert(AComponent : TComponent); virtual;
		protected internal virtual void ValidateInsert(System.ComponentModel.Component AComponent) { TComponentHelper.ValidateInsert(this, AComponent); }
		void IComponentVirtuals.ValidateInsert(System.ComponentModel.Component AComponent) { ValidateInsert(AComponent); }

		// procedure  WriteState(Writer : TWriter); virtual;
		protected internal virtual void WriteState(TWriter Writer) { TComponentHelper.WriteState(this, Writer); }
		void IComponentVirtuals.WriteState(TWriter Writer) { WriteState(Writer); }

		// procedure  DestroyComponents();
		public void DestroyComponents() { TComponentHelper.DestroyComponents(this); }

		// procedure  Destroying();
		public void Destroying() { TComponentHelper.Destroying(this); }

		// function  ExecuteAction(Action : TBasicAction) : Boolean; virtual;
		public virtual bool ExecuteAction(TBasicAction Action) { return TComponentHelper.ExecuteAction(this, Action); }
		// function  FindComponent(__constref AName : WideString) : TComponent;
		public System.ComponentModel.Component FindComponent([In] string AName) { return TComponentHelper.FindComponent(this, AName); }
		// procedure  FreeNotification(AComponent : TComponent);
		public void FreeNotification(System.ComponentModel.Component AComponent) { TComponentHelper.FreeNotification(this, AComponent); }
		// procedure  RemoveFreeNotification(AComponent : TComponent);
		public void RemoveFreeNotification(System.ComponentModel.Component AComponent) { TComponentHelper.RemoveFreeNotification(this, AComponent); }
		// function  GetParentComponent() : TComponent; virtual;
		public virtual System.ComponentModel.Component GetParentComponent() { return TComponentHelper.GetParentComponent(this); }
		// function  GetNamePath() : WideString; virtual;
		public virtual string GetNamePath() { return TComponentHelper.GetNamePath(this); }
		// function  HasParent() : Boolean; virtual;
		public virtual bool HasParent() { return TComponentHelper.HasParent(this); }
		// procedure  InsertComponent(AComponent : TComponent);
		public void InsertComponent(System.ComponentModel.Component AComponent) { TComponentHelper.InsertComponent(this, AComponent); }
		// procedure  RemoveComponent(AComponent : TComponent);
		public void RemoveComponent(System.ComponentModel.Component AComponent) { TComponentHelper.RemoveComponent(this, AComponent); }
		// procedure  SetParentComponent(Value : TComponent); virtual;
		public virtual void SetParentComponent(System.ComponentModel.Component Value) { TComponentHelper.SetParentComponent(this, Value); }
		// procedure  SetSubComponent(IsSubComponent : Boolean);
		public void SetSubComponent(bool IsSubComponent) { TComponentHelper.SetSubComponent(this, IsSubComponent); }
		// function  UpdateAction(Action : TBasicAction) : Boolean; virtual;
		public virtual bool UpdateAction(TBasicAction Action) { return TComponentHelper.UpdateAction(this, Action); }
		// function  IsImplementorOf(__constref I : IInterface) : Boolean;
		public bool IsImplementorOf([In] object I) { return TComponentHelper.IsImplementorOf(this, I); }
		// function  ReferenceInterface(__constref I : IInterface; Operation : TOperation) : Boolean;
		public bool ReferenceInterface([In] object I, TOperation Operation) { return TComponentHelper.ReferenceInterface(this, I, Operation); }
		// procedure  ChangeComponentName(Instance : TComponent; __constref NewName : WideString);
		public static void ChangeComponentName(System.ComponentModel.Component Instance, [In] string NewName) { TComponentHelper.ChangeComponentName(Instance, NewName); }
		// procedure  SetComponentParent(Instance : TComponent; Parent : TComponent);
		public static void SetComponentParent(System.ComponentModel.Component Instance, System.ComponentModel.Component Parent) { TComponentHelper.SetComponentParent(Instance, Parent); }

		// procedure  AssignTo(Dest : TPersistent); virtual;
		protected internal virtual void AssignTo(System.MarshalByRefObject Dest) { TPersistentHelper.AssignTo(this, Dest); }
		/// <summary>
		/// Forwards so TPersistentHelper reaches an overriding AssignTo.
		/// </summary>
		void IPersistentVirtuals.AssignTo(System.MarshalByRefObject Dest) { AssignTo(Dest); }

		// procedure  Assign(Source : TPersistent); virtual;
		public virtual void Assign(System.MarshalByRefObject Source) { TPersistentHelper.Assign(this, Source); }

		// function  GetRootDesigner() : IDesignerNotify; virtual;
		public virtual IDesignerNotify GetRootDesigner() { return TPersistentHelper.GetRootDesigner(this); }
		#endregion
		#region methods from Elrevia.Delphi.System.TObject 
		/// <summary>
		/// Release the instance that was created with 'new'.
		/// Attn: In Delphi that would be 'Self.Destroy'. However you can not 
		/// call destructor in .Net. Instead the instance needs to be destructed by 
		/// .Net through 'Dispose()'. The instance will be removed from the heap not 
		/// before there are no more references to it.
		/// https://stackoverflow.com/questions/8916695/how-do-i-invalidate-an-object-in-net
		/// </summary>
		public void Free() { TObjectHelper.Free(this); }
		/// <summary> Get the class-reference. Used for example for class methods and exceptions. 
		/// ClassType().ClassName  is preferred over GetType().Name </summary>
		[return: TAliasType(typeof(TClass))] public Elrevia.Delphi.System.TMetaClass ClassType() { return TObjectHelper.ClassType(this); }
		/// <summary>Get the TypeName of a class.</summary>
	public static string ClassName(MetaTBasicAction Self) { return TObjectHelper.ClassName(Self); }
	public static bool ClassNameIs(MetaTBasicAction Self, [In] string Name) { return TObjectHelper.ClassNameIs(Self, Name); }
	[return: TAliasType(typeof(TClass))] public static Elrevia.Delphi.System.TMetaClass ClassParent(MetaTBasicAction Self) { return TObjectHelper.ClassParent(Self); }
		/// <summary>Get the type information of a class.</summary>
	public static Type ClassInfo(MetaTBasicAction Self) { return TObjectHelper.ClassInfo(Self); }
		/// <summary>Check if one class Is a subclass of another.</summary>
	public static bool InheritsFrom(MetaTBasicAction Self, Elrevia.Delphi.System.TMetaClass AClass) { return TObjectHelper.InheritsFrom(Self, AClass); }
		/// <summary>Return the MethodInfo for a mehtod that's defined in a class.</summary>
	public static MemberInfo MethodAddress(MetaTBasicAction Self, [In] string AName) { return TObjectHelper.MethodAddress(Self, AName); }
		/// <summary>Find the name of a method that's defined within a class-reference.</summary>
	public static string MethodName(MetaTBasicAction Self, MemberInfo ACode) { return TObjectHelper.MethodName(Self, ACode); }
		/// <summary>Get field address.</summary>
	public object FieldAddress([In] string AName) { return TObjectHelper.FieldAddress(this, AName); }
		/// <summary>Dispatch a message.</summary>
	public void Dispatch(ref Object Message) { TObjectHelper.Dispatch(this, ref Message); }
		#endregion
		#region methods from Elrevia.Delphi.RTL
		/// <summary>
		/// Runs Unit's static constructor before the first use of TBasicAction, whether reached
		/// directly or through the metaclass.
		/// </summary>
		static TBasicAction() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
		#endregion
	}
}
