using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Classes {
	/// <summary>
	/// Connects a client object to a TBasicAction. While attached, it is listed in the action's
	/// FClients and FAction points to that action.
	/// </summary>
	public class TBasicActionLink : System.IDisposable
	{
		[ComVisible(false)] [CLSCompliant(false)]
		public class MetaTBasicActionLink : Elrevia.Delphi.System.TMetaClass {
			///<summary> Singleton class instance </summary>
			public static MetaTBasicActionLink Instance = new MetaTBasicActionLink();
			/// <summary>
			/// Touching the metaclass forces TBasicActionLink's static constructor and, through it,
			/// Unit's.
			/// </summary>
			static MetaTBasicActionLink() { RuntimeHelpers.RunClassConstructor(typeof(TBasicActionLink).TypeHandle); }
			public MetaTBasicActionLink() : base() {
				FInstanceTypeHandle = typeof(TBasicActionLink).TypeHandle;
			}
			// constructor  Create(AClient : TObject); virtual;
			public virtual object Create(Object AClient) { return new TBasicActionLink(AClient); }
		}

		internal TNotifyEvent FOnChange;
		protected internal TBasicAction FAction;
		protected internal bool Disposed_;
		// Methods
		// procedure  AssignClient(AClient : TObject); virtual;
		protected internal virtual void AssignClient(object AClient) {
		}

		// procedure  Change(); virtual;
		protected internal virtual void Change() {
			// The sender is the action, not the link; it is null when no action is attached.
			if (FOnChange != null) FOnChange(FAction);
		}

		// function  IsOnExecuteLinked() : Boolean; virtual;
		protected internal virtual bool IsOnExecuteLinked() {
			// By default the client always follows the action's OnExecute; descendants may return
			// false.
			return true;
		}

		// procedure  SetAction(Value : TBasicAction);
		protected internal virtual void SetAction(TBasicAction Value) {
			// Leaves the old action's client list before joining the new one. RegisterChanges sets
			// FAction to Value again. Null just detaches.
			if (!object.Equals(Value, FAction)) {
				if (FAction != null) FAction.UnRegisterChanges(this);
				FAction = Value;
				if (Value != null) Value.RegisterChanges(this);
			}
		}

		// procedure  SetOnExecute(Value : TNotifyEvent); virtual;
		protected internal virtual void SetOnExecute(TNotifyEvent Value) {
		}

		// constructor Create(AClient : TObject);
		public TBasicActionLink(Object AClient) {
			// A virtual call from the constructor: an override runs before the derived constructor
			// body, so it must not depend on state set there.
			AssignClient(AClient);
		}

		// destructor  Destroy(); override;
		public virtual void Dispose() {
			if (!Disposed_) {
				// Removes this link from the action's list so the action holds no reference to a
				// disposed link.
				if (FAction != null) FAction.UnRegisterChanges(this);
				Disposed_ = true;
			}
		}

		// function  Execute(AComponent : TComponent = nil) : Boolean; virtual;
		public virtual bool Execute([DefaultParameterValue(null)] System.ComponentModel.Component AComponent) {
			// Requires an attached action. The component (null included) is stored as
			// ActionComponent before the action runs, so handlers can read who triggered it.
			FAction.ActionComponent = AComponent;
			return FAction.Execute();
		}

		// function  Update() : Boolean; virtual;
		public virtual bool Update() {
			return FAction.Update();
		}

		// properties
		[System.ComponentModel.Browsable(false)] ///<summary> property Action : TBasicAction read FAction write SetAction; </summary>
		public TBasicAction Action {
			get { return FAction; }
			// Goes through SetAction so registration in the action's client list stays in step.
			set { SetAction(value); }
		}
		[MethodImpl(MethodImplOptions.Synchronized)] public TNotifyEvent get_OnChange() { return FOnChange; }
		[MethodImpl(MethodImplOptions.Synchronized)] public void set_OnChange(TNotifyEvent Value) { FOnChange = Value; }
		[System.ComponentModel.Browsable(false)] ///<summary> property OnChange : TNotifyEvent read FOnChange write FOnChange; </summary>
		public event TNotifyEvent OnChange { [MethodImpl(MethodImplOptions.Synchronized)] add { set_OnChange(value); } [MethodImpl(MethodImplOptions.Synchronized)] remove { if (get_OnChange() == value) set_OnChange(null); } }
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
	public static string ClassName(MetaTBasicActionLink Self) { return TObjectHelper.ClassName(Self); }
	public static bool ClassNameIs(MetaTBasicActionLink Self, [In] string Name) { return TObjectHelper.ClassNameIs(Self, Name); }
	[return: TAliasType(typeof(TClass))] public static Elrevia.Delphi.System.TMetaClass ClassParent(MetaTBasicActionLink Self) { return TObjectHelper.ClassParent(Self); }
		/// <summary>Get the type information of a class.</summary>
	public static Type ClassInfo(MetaTBasicActionLink Self) { return TObjectHelper.ClassInfo(Self); }
		/// <summary>Check if one class Is a subclass of another.</summary>
	public static bool InheritsFrom(MetaTBasicActionLink Self, Elrevia.Delphi.System.TMetaClass AClass) { return TObjectHelper.InheritsFrom(Self, AClass); }
		/// <summary>Return the MethodInfo for a mehtod that's defined in a class.</summary>
	public static MemberInfo MethodAddress(MetaTBasicActionLink Self, [In] string AName) { return TObjectHelper.MethodAddress(Self, AName); }
		/// <summary>Find the name of a method that's defined within a class-reference.</summary>
	public static string MethodName(MetaTBasicActionLink Self, MemberInfo ACode) { return TObjectHelper.MethodName(Self, ACode); }
		/// <summary>Get field address.</summary>
	public object FieldAddress([In] string AName) { return TObjectHelper.FieldAddress(this, AName); }
		/// <summary>Dispatch a message.</summary>
	public void Dispatch(ref Object Message) { TObjectHelper.Dispatch(this, ref Message); }
		#endregion
		#region methods from Elrevia.Delphi.RTL
		static TBasicActionLink() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
		#endregion
	}
}
