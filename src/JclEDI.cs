/*
 * Five Windows-facing classes sit side by side. The first is a redirector window parented to a
 * stored form handle; messages its base handler leaves unanswered go to a common dialog's hook.
 * The second is a timer component: it owns a hidden window and a Windows timer with id 1, and it
 * restarts that timer each time the enabled flag, the interval or the handler changes. Then come a
 * holder that loads and frees two libraries on demand, a hint action that stays enabled without a
 * handler, and a frame control that loads inherited data when constructed. Each class has a nested
 * meta class singleton that records its instance type and can construct new instances, and each
 * static constructor forces a unit's class constructor to run first.
 */
using System;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.Dialogs
{
	/// <summary>
	/// Window control that sits between a form handle and a common dialog: CreateParams fixes its
	/// style and owner, and WndProc offers the dialog each message the base handler did not answer.
	/// </summary>
	internal class TRedirectorWindow : Elrevia.Vcl.Controls.TWinControl
	{
		/// <summary>
		/// When null, WndProc skips the hook step entirely and messages get only the base handling.
		/// </summary>
		internal TCommonDialog FCommonDialog; // TCommonDialog;
		/// <summary>
		/// Read only inside CreateParams, so it must be set before the window handle is created;
		/// changing it afterwards has no effect until the handle is created again.
		/// </summary>
		internal Int32 FFormHandle; // Integer;
	
		/// <summary>
		/// The attribute routes the CM_RELEASE message to this method, and receiving that message
		/// frees this window object.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_RELEASE)]
		internal virtual void CMRelease(ref Object Message) {Free();}

		protected internal override void CreateParams(ref Elrevia.Vcl.Controls.TCreateParams Params) 
		{
			base.CreateParams(ref Params);
			// Plain assignment replaces every style bit the base CreateParams set, so none of the
			// inherited styles survive.
			Params.Style = 0x90000000;
			// The form handle is converted to UInt32 because WndParent holds an unsigned value.
			Params.WndParent = (System.UInt32)this.FFormHandle; // Cardinal(FFormHandle)
		}


		protected internal override void WndProc(ref Elrevia.Vcl.Messages.TMessage Message) 
		{
			base.WndProc(ref Message);
			// The hook only sees messages whose Result is still 0 after the base handler, and
			// message 0xB021 never reaches it. For example, if the base leaves a message at 0 and
			// MessageHook returns true, Result becomes 1. A message the base answered with a
			// nonzero Result is not offered to the dialog.
			if (Message.Result == 0 && Message.Msg != 0xB021 && this.FCommonDialog != null)
				Message.Result = this.FCommonDialog.MessageHook(ref Message) ? 1 : 0;
		}

		/// <summary>
		/// Forces the Dialogs unit's class constructor to run before this class is first used.
		/// </summary>
		static TRedirectorWindow() {System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Dialogs.Unit).TypeHandle);}


		public TRedirectorWindow(System.ComponentModel.Component AOwner)
			: base(AOwner){}


		/// <summary>
		/// Meta class for the redirector window. Its singleton Instance records this type's handle
		/// and links to the TWinControl meta class as its parent, and its factory override builds
		/// new windows for a given owner.
		/// </summary>
		[System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]
		protected internal class MetaTRedirectorWindow : Elrevia.Vcl.Controls.TWinControl.MetaClass
		{
			public static readonly MetaTRedirectorWindow Instance = new MetaTRedirectorWindow();

			public MetaTRedirectorWindow() 
			{
				FInstanceTypeHandle = typeof(Elrevia.Vcl.Dialogs.TRedirectorWindow).TypeHandle;
				FClassParent = Elrevia.Vcl.Controls.TWinControl.MetaClass.Instance;
			}


			/// <summary>
			/// Running the window class's constructor here also runs the Dialogs unit's, through
			/// the static constructor above.
			/// </summary>
			static MetaTRedirectorWindow()
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Dialogs.TRedirectorWindow).TypeHandle);
			}


			/// <summary>
			/// Returns a new TRedirectorWindow owned by AOwner, typed as Object, so a caller
			/// holding only the meta class can create instances.
			/// </summary>
			public override System.Object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) {return (Object)new Elrevia.Vcl.Dialogs.TRedirectorWindow(AOwner);}
		}
	}
}
namespace Elrevia.Vcl.ExtCtrls
{
	/// <summary>
	/// Timer component driven by a hidden window: the window's WndProc turns message 275 into a
	/// Timer call, which raises OnTimer. Each change to Enabled, Interval or the handler goes
	/// through UpdateTimer. The large block of members after the event only forwards to
	/// TComponentHelper, TPersistentHelper or TObjectHelper; the explicit interface versions route
	/// the helpers' calls back into the virtual methods, so overrides in descendants are reached.
	/// </summary>
	[System.ComponentModel.Design.Serialization.RootDesignerSerializer("", "", false)]
	public class TTimer : System.ComponentModel.Component, System.IDisposable, Elrevia.Vcl.Classes.IComponentVirtuals, Elrevia.Vcl.Classes.IPersistentVirtuals
	{
		/// <summary>
		/// Interval passed to SetTimer; 0 keeps the timer stopped because UpdateTimer skips
		/// SetTimer for it.
		/// </summary>
		internal UInt32 FInterval;
		/// <summary>
		/// Hidden window handle that receives the timer messages; allocated in the constructor and
		/// reset to 0 by Dispose.
		/// </summary>
		internal UInt32 FWindowHandle;
		internal Elrevia.Vcl.Classes.TNotifyEvent FOnTimer;
		internal Boolean FEnabled;
		/// <summary>
		/// Set once Dispose has run, so a second Dispose call does nothing.
		/// </summary>
		protected internal Boolean Disposed_;
		

		/// <summary>
		/// Kills timer id 1 before anything else, so repeated calls never leave two timers running.
		/// The timer is only recreated when the interval is nonzero, the component is enabled and a
		/// handler is assigned. Example: with Interval 0 the timer is killed and nothing is raised;
		/// with Interval 500, Enabled true and a handler, SetTimer runs with 500.
		/// </summary>
		internal void UpdateTimer() 
		{
			Elrevia.Vcl.Windows.Unit.KillTimer(this.FWindowHandle, 1);
			// Short-circuit evaluation means SetTimer is only called, and the exception can only
			// be thrown, when the first three conditions all hold; a SetTimer result of 0 raises
			// EOutOfResources with the SNoTimers text.
			if (this.FInterval != 0 && this.FEnabled && this.FOnTimer != null && Elrevia.Vcl.Windows.Unit.SetTimer(this.FWindowHandle, 1, this.FInterval, null) == 0) 
				throw new Elrevia.Vcl.Classes.EOutOfResources(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SNoTimers"));
		}


		/// <summary>
		/// Assigning the value already held returns without touching the running timer; only a real
		/// change calls UpdateTimer.
		/// </summary>
		internal void SetEnabled(Boolean Value) 
		{
			if (Value != this.FEnabled) 
			{
				this.FEnabled = Value;
				this.UpdateTimer();
			}
		}


		/// <summary>
		/// Same pattern as SetEnabled. Changing 1000 to 500 kills the current timer and sets a new
		/// one with 500; assigning 1000 again does nothing.
		/// </summary>
		internal void SetInterval(UInt32 Value) 
		{
			if (Value != this.FInterval) 
			{
				this.FInterval = Value;
				this.UpdateTimer();
			}
		}


		/// <summary>
		/// There is no equality check, so each assignment, even of the same handler, kills and
		/// re-creates the timer; assigning null leaves it stopped.
		/// </summary>
		internal void SetOnTimer(Elrevia.Vcl.Classes.TNotifyEvent Value) 
		{
			this.FOnTimer = Value;
			this.UpdateTimer();
		}


		/// <summary>
		/// Window procedure of the hidden window. Message 275 runs Timer, and every other message
		/// goes to DefWindowProc for this handle with its result copied back.
		/// </summary>
		internal void WndProc(ref Elrevia.Vcl.Messages.TMessage Msg) 
		{
			if (Msg.Msg == 275)
			{
				try
				{
					Timer();
				}
				catch (System.Exception E)
				{
					// Objects thrown that are not Exceptions arrive wrapped in
					// RuntimeWrappedException, so the wrapped value is taken out before it is
					// stored.
					Object Error = E is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
					// The error is stored in FExceptObject only for the HandleException call and
					// cleared afterwards; an exception from a handler is therefore reported
					// through the application and does not leave WndProc.
					Elrevia.Delphi.System.Unit.FExceptObject = Error;
					Elrevia.Vcl.Forms.Unit.Application.HandleException(this);
					Elrevia.Delphi.System.Unit.FExceptObject = null;
				}
			}
			else Msg.Result = Elrevia.Vcl.Windows.Unit.DefWindowProc(this.FWindowHandle, (UInt32)Msg.Msg, Msg.WParam, Msg.LParam);
		}


		/// <summary>
		/// Virtual, so descendants can change what a tick does; the default passes this component
		/// as sender and does nothing when no handler is assigned.
		/// </summary>
		protected virtual void Timer() 
		{
			if (this.FOnTimer != null) this.FOnTimer(this);
		}


		/// <summary>
		/// Sets Enabled true and Interval 1000 but starts no timer, since no handler is assigned
		/// yet and UpdateTimer is not called; the first handler assignment starts it. The hidden
		/// window is allocated after component registration with the owner.
		/// </summary>
		public TTimer(System.ComponentModel.Component AOwner)
		{
			Elrevia.Vcl.Classes.TComponentHelper.Create(this, AOwner);
			this.FEnabled = true;
			this.FInterval = 1000;
			this.FWindowHandle = Elrevia.Vcl.WinUtils.Unit.AllocateHWnd(new Elrevia.Vcl.WinUtils.TWndMethod(WndProc));
		}
		
		
		/// <summary>
		/// FEnabled is cleared first so UpdateTimer only kills the timer. That kill happens while
		/// the window handle is still valid, before DeallocateHWnd, and the handle is then zeroed.
		/// Disposed_ is set last, after base disposal.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				FEnabled = false;
				if (FWindowHandle != 0) 
				{
					UpdateTimer();
					Elrevia.Vcl.WinUtils.Unit.DeallocateHWnd(FWindowHandle);
					FWindowHandle = 0;
				}
				System.GC.SuppressFinalize(this);
				base.Dispose();
				Disposed_ = true;
			}
		}


		[System.ComponentModel.DefaultValue((short)(-1)), System.ComponentModel.Browsable(true)]
		public Boolean Enabled
		{
			get {return this.FEnabled;}
			set {this.SetEnabled(value);}
		}


		/// <summary>
		/// Writes go through SetInterval, so an unchanged value does not restart the timer.
		/// </summary>
		[System.ComponentModel.DefaultValue(1000), System.ComponentModel.Browsable(true)]
		public UInt32 Interval 
		{
			get {return this.FInterval;}
			set {this.SetInterval(value);}
		}


		/// <summary>
		/// Synchronized locks on this instance for the call, so the getter and setter of the
		/// handler do not run at the same time on one timer.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Classes.TNotifyEvent get_OnTimer() {return this.FOnTimer;}
		
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnTimer(Elrevia.Vcl.Classes.TNotifyEvent Value) {SetOnTimer(Value);}


		/// <summary>
		/// Holds a single handler rather than a list. Add replaces the current handler, and remove
		/// clears it only if the given delegate is the same object reference. Example: add A, then
		/// add B, leaves only B; removing A afterwards changes nothing, and removing B stops the
		/// timer.
		/// </summary>
		public event Elrevia.Vcl.Classes.TNotifyEvent OnTimer
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {this.set_OnTimer(value);}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove 
			{
				if ((Object)this.get_OnTimer() == (Object)value) 
				{
					this.set_OnTimer(null);
				}
			}
		}


		[return: Elrevia.Vcl.Classes.TComponentName]
		protected internal string GetName() {return Elrevia.Vcl.Classes.TComponentHelper.GetName(this);}


		/// <summary>
		/// Explicit interface members like this one let TComponentHelper reach the class's virtual
		/// methods, including overrides.
		/// </summary>
		void Elrevia.Vcl.Classes.IComponentVirtuals.SetName(System.String NewName)
		{
			this.SetName(NewName);
		}


		[System.Runtime.CompilerServices.SpecialName][return: Elrevia.Vcl.Classes.TComponentName]
		public string get_Name() {return this.GetName();}


		protected internal virtual void SetName([System.Runtime.InteropServices.In, Elrevia.Vcl.Classes.TComponentName] System.String NewName) 
		{
			Elrevia.Vcl.Classes.TComponentHelper.SetName(this, NewName);
		}


		[System.Runtime.CompilerServices.SpecialName]
		public void set_Name([System.Runtime.InteropServices.In, Elrevia.Vcl.Classes.TComponentName] System.String NewName) {SetName(NewName);} 


		/// <summary>
		/// Delegates to TComponentHelper, which decides whether Name is written when streaming.
		/// </summary>
		public bool stored_Name(){return Elrevia.Vcl.Classes.TComponentHelper.stored_Name(this);}


		[return: Elrevia.Vcl.Variants.Variant]
		protected internal Object GetTag() {return Elrevia.Vcl.Classes.TComponentHelper.GetTag(this);}


		/// <summary>
		/// Tag is kept by TComponentHelper, not in a field of this class.
		/// </summary>
		[Elrevia.Vcl.Variants.Variant, System.ComponentModel.Browsable(true)]
		public Object Tag 
		{
			[return: Elrevia.Vcl.Variants.Variant]
			get {return GetTag();}
			[param: Elrevia.Vcl.Variants.Variant]
			set {SetTag(value);}
		}


		protected internal void SetTag([Elrevia.Vcl.Variants.Variant] System.Object Value) {Elrevia.Vcl.Classes.TComponentHelper.SetTag(this, Value);}


		protected internal void ChangeName([System.Runtime.InteropServices.In, Elrevia.Vcl.Classes.TComponentName] System.String NewName) {Elrevia.Vcl.Classes.TComponentHelper.ChangeName(this, NewName);}


		protected internal virtual void DefineProperties(Elrevia.Vcl.Classes.TFiler Filer) {Elrevia.Vcl.Classes.TComponentHelper.DefineProperties(this, Filer);}


		void Elrevia.Vcl.Classes.IPersistentVirtuals.DefineProperties(Elrevia.Vcl.Classes.TFiler Filer)
		{
			this.DefineProperties(Filer);
		}


		protected internal virtual void GetChildren(Elrevia.Vcl.Classes.TGetChildProc Proc, System.ComponentModel.Component Root) {Elrevia.Vcl.Classes.TComponentHelper.GetChildren(this, Proc, Root);}


		void Elrevia.Vcl.Classes.IComponentVirtuals.GetChildren(Elrevia.Vcl.Classes.TGetChildProc Proc, System.ComponentModel.Component Root)
		{
			this.GetChildren(Proc, Root);
		}


		protected internal virtual System.ComponentModel.Component GetChildOwner() {return Elrevia.Vcl.Classes.TComponentHelper.GetChildOwner(this);}


		System.ComponentModel.Component Elrevia.Vcl.Classes.IComponentVirtuals.GetChildOwner()
		{
			return this.GetChildOwner();
		}


		protected internal virtual System.ComponentModel.Component GetChildParent() {return Elrevia.Vcl.Classes.TComponentHelper.GetChildParent(this);}


		System.ComponentModel.Component Elrevia.Vcl.Classes.IComponentVirtuals.GetChildParent()
		{
			return this.GetChildParent();
		}


		protected internal virtual System.MarshalByRefObject GetOwner() {return Elrevia.Vcl.Classes.TComponentHelper.GetOwner(this);}


		System.MarshalByRefObject Elrevia.Vcl.Classes.IPersistentVirtuals.GetOwner()
		{
			return this.GetOwner();
		}


		protected internal Elrevia.Vcl.Classes.TComponentSite GetSiteObject() {return Elrevia.Vcl.Classes.TComponentHelper.GetSiteObject(this);}


		protected internal void HandleDisposed(System.Object Sender, System.EventArgs Args) {Elrevia.Vcl.Classes.TComponentHelper.HandleDisposed(this, Sender, Args);}


		protected internal virtual void Loaded() {Elrevia.Vcl.Classes.TComponentHelper.Loaded(this);}


		void Elrevia.Vcl.Classes.IComponentVirtuals.Loaded()
		{
			this.Loaded();
		}


		protected internal virtual void Notification(System.ComponentModel.Component AComponent, Elrevia.Vcl.Classes.TOperation Operation) {Elrevia.Vcl.Classes.TComponentHelper.Notification(this, AComponent, Operation);}


		void Elrevia.Vcl.Classes.IComponentVirtuals.Notification(System.ComponentModel.Component AComponent, Elrevia.Vcl.Classes.TOperation Operation)
		{
			this.Notification(AComponent, Operation);
		}


		protected internal virtual void PaletteCreated() {Elrevia.Vcl.Classes.TComponentHelper.PaletteCreated(this);}


		void Elrevia.Vcl.Classes.IComponentVirtuals.PaletteCreated()
		{
			this.PaletteCreated();
		}


		protected internal virtual void ReadState(Elrevia.Vcl.Classes.TReader Reader) {Elrevia.Vcl.Classes.TComponentHelper.ReadState(this, Reader);}


		void Elrevia.Vcl.Classes.IComponentVirtuals.ReadState(Elrevia.Vcl.Classes.TReader Reader)
		{
			this.ReadState(Reader);
		}


		protected internal void SetAncestor(Boolean Value) {Elrevia.Vcl.Classes.TComponentHelper.SetAncestor(this, Value);}


		/// <summary>
		/// SetChildren defaults to true, so by default the designing flag is also applied to
		/// children.
		/// </summary>
		protected internal void SetDesigning(Boolean Value, [System.Runtime.InteropServices.DefaultParameterValue(true)] System.Boolean SetChildren) {Elrevia.Vcl.Classes.TComponentHelper.SetDesigning(this, Value, SetChildren);}


		protected internal void SetInline(Boolean Value) {Elrevia.Vcl.Classes.TComponentHelper.SetInline(this, Value);}


		protected internal void SetDesignInstance(Boolean Value) {Elrevia.Vcl.Classes.TComponentHelper.SetDesignInstance(this, Value);}


		protected internal virtual void SetChildOrder(System.ComponentModel.Component Child, System.Int32 Order) {Elrevia.Vcl.Classes.TComponentHelper.SetChildOrder(this, Child, Order);}


		void Elrevia.Vcl.Classes.IComponentVirtuals.SetChildOrder(System.ComponentModel.Component Child, System.Int32 Order)
		{
			this.SetChildOrder(Child, Order);
		}


		protected internal virtual void Updating() {Elrevia.Vcl.Classes.TComponentHelper.Updating(this);}


		void Elrevia.Vcl.Classes.IComponentVirtuals.Updating()
		{
			this.Updating();
		}


		protected internal virtual void Updated() {Elrevia.Vcl.Classes.TComponentHelper.Updated(this);}


		void Elrevia.Vcl.Classes.IComponentVirtuals.Updated()
		{
			this.Updated();
		}


		protected internal virtual void ValidateRename(System.ComponentModel.Component AComponent, [System.Runtime.InteropServices.In] System.String CurName, [System.Runtime.InteropServices.In] System.String NewName) 
		{
			Elrevia.Vcl.Classes.TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
		}


		void Elrevia.Vcl.Classes.IComponentVirtuals.ValidateRename(System.ComponentModel.Component AComponent, System.String CurName, System.String NewName)
		{
			this.ValidateRename(AComponent, CurName, NewName);
		}


		protected internal virtual void ValidateContainer(System.ComponentModel.Component AComponent) {Elrevia.Vcl.Classes.TComponentHelper.ValidateContainer(this, AComponent);}


		void Elrevia.Vcl.Classes.IComponentVirtuals.ValidateContainer(System.ComponentModel.Component AComponent)
		{
			this.ValidateContainer(AComponent);
		}


		protected internal virtual void ValidateInsert(System.ComponentModel.Component AComponent) {Elrevia.Vcl.Classes.TComponentHelper.ValidateInsert(this, AComponent);}


		void Elrevia.Vcl.Classes.IComponentVirtuals.ValidateInsert(System.ComponentModel.Component AComponent)
		{
			this.ValidateInsert(AComponent);
		}


		protected internal virtual void WriteState(Elrevia.Vcl.Classes.TWriter Writer) {Elrevia.Vcl.Classes.TComponentHelper.WriteState(this, Writer);}


		void Elrevia.Vcl.Classes.IComponentVirtuals.WriteState(Elrevia.Vcl.Classes.TWriter Writer)
		{
			this.WriteState(Writer);
		}


		public void DestroyComponents() {Elrevia.Vcl.Classes.TComponentHelper.DestroyComponents(this);}


		public void Destroying() {Elrevia.Vcl.Classes.TComponentHelper.Destroying(this);}
		

		public virtual Boolean ExecuteAction(Elrevia.Vcl.Classes.TBasicAction Action) {return Elrevia.Vcl.Classes.TComponentHelper.ExecuteAction(this, Action);}


		public System.ComponentModel.Component FindComponent([System.Runtime.InteropServices.In] System.String AName) {return Elrevia.Vcl.Classes.TComponentHelper.FindComponent(this, AName);}


		public void FreeNotification(System.ComponentModel.Component AComponent) {Elrevia.Vcl.Classes.TComponentHelper.FreeNotification(this, AComponent);}


		public void RemoveFreeNotification(System.ComponentModel.Component AComponent) {Elrevia.Vcl.Classes.TComponentHelper.RemoveFreeNotification(this, AComponent);}


		public virtual System.ComponentModel.Component GetParentComponent() {return Elrevia.Vcl.Classes.TComponentHelper.GetParentComponent(this);}


		public virtual System.String GetNamePath() {return Elrevia.Vcl.Classes.TComponentHelper.GetNamePath(this);}


		public virtual Boolean HasParent() {return Elrevia.Vcl.Classes.TComponentHelper.HasParent(this);}


		public void InsertComponent(System.ComponentModel.Component AComponent) {Elrevia.Vcl.Classes.TComponentHelper.InsertComponent(this, AComponent);}


		public void RemoveComponent(System.ComponentModel.Component AComponent) {Elrevia.Vcl.Classes.TComponentHelper.RemoveComponent(this, AComponent);}


		public virtual void SetParentComponent(System.ComponentModel.Component Value) {Elrevia.Vcl.Classes.TComponentHelper.SetParentComponent(this, Value);}


		public void SetSubComponent(Boolean IsSubComponent) {Elrevia.Vcl.Classes.TComponentHelper.SetSubComponent(this, IsSubComponent);}


		public virtual Boolean UpdateAction(Elrevia.Vcl.Classes.TBasicAction Action) {return Elrevia.Vcl.Classes.TComponentHelper.UpdateAction(this, Action);}


		public Boolean IsImplementorOf([System.Runtime.InteropServices.In] System.Object I) {return Elrevia.Vcl.Classes.TComponentHelper.IsImplementorOf(this, I);}


		public Boolean ReferenceInterface([System.Runtime.InteropServices.In] System.Object I, Elrevia.Vcl.Classes.TOperation Operation) {return Elrevia.Vcl.Classes.TComponentHelper.ReferenceInterface(this, I, Operation);}



		/// <summary>
		/// These two static members work on any Component instance, not only timers.
		/// </summary>
		public static void ChangeComponentName(System.ComponentModel.Component Instance, [System.Runtime.InteropServices.In] System.String NewName) {Elrevia.Vcl.Classes.TComponentHelper.ChangeComponentName(Instance, NewName);}


		public static void SetComponentParent(System.ComponentModel.Component Instance, System.ComponentModel.Component Parent) {Elrevia.Vcl.Classes.TComponentHelper.SetComponentParent(Instance, Parent);}


		protected internal virtual void AssignTo(System.MarshalByRefObject Dest) {Elrevia.Vcl.Classes.TPersistentHelper.AssignTo(this, Dest);}


		void Elrevia.Vcl.Classes.IPersistentVirtuals.AssignTo(System.MarshalByRefObject Dest)
		{
			this.AssignTo(Dest);
		}


		public virtual void Assign(System.MarshalByRefObject Source) {Elrevia.Vcl.Classes.TPersistentHelper.Assign(this, Source);}


		public virtual Elrevia.Vcl.Classes.IDesignerNotify GetRootDesigner() {return Elrevia.Vcl.Classes.TPersistentHelper.GetRootDesigner(this);}


		public void Free() {Elrevia.Delphi.System.TObjectHelper.Free(this);}


		[return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
		public Elrevia.Delphi.System.TMetaClass ClassType()
		{
			return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
		}


		/// <summary>
		/// Class-level members take the meta class as Self instead of an instance.
		/// </summary>
		public static System.String ClassName(Elrevia.Vcl.ExtCtrls.TTimer.MetaTTimer Self) {return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);}


		public static System.Boolean ClassNameIs(Elrevia.Vcl.ExtCtrls.TTimer.MetaTTimer Self, [System.Runtime.InteropServices.In] System.String Name) {return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);}


		[return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
		public static Elrevia.Delphi.System.TMetaClass ClassParent(Elrevia.Vcl.ExtCtrls.TTimer.MetaTTimer Self) {return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);}


		public static System.Type ClassInfo(Elrevia.Vcl.ExtCtrls.TTimer.MetaTTimer Self) {return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);}


		public static System.Boolean InheritsFrom(Elrevia.Vcl.ExtCtrls.TTimer.MetaTTimer Self, Elrevia.Delphi.System.TMetaClass AClass) {return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);}


		public static System.Reflection.MemberInfo MethodAddress(Elrevia.Vcl.ExtCtrls.TTimer.MetaTTimer Self, [System.Runtime.InteropServices.In] System.String AName) {return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);}


		public static System.String MethodName(Elrevia.Vcl.ExtCtrls.TTimer.MetaTTimer Self, System.Reflection.MemberInfo ACode) {return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);}


		public System.Object FieldAddress([System.Runtime.InteropServices.In] System.String AName){return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);}


		public void Dispatch(ref System.Object Message) {Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);}


		/// <summary>
		/// Forces the Classes unit's class constructor to run before the timer type is used.
		/// </summary>
		static TTimer() {System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);}


		/// <summary>
		/// Meta class for the timer. It records only the instance type handle, and its factory
		/// builds a timer for a given owner.
		/// </summary>
		[System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]
		public class MetaTTimer : Elrevia.Delphi.System.TMetaClass
		{
			public static readonly MetaTTimer Instance = new MetaTTimer();
			public MetaTTimer() {FInstanceTypeHandle = typeof(Elrevia.Vcl.ExtCtrls.TTimer).TypeHandle;}
			static MetaTTimer()
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ExtCtrls.TTimer).TypeHandle);
			}
			
			public virtual System.Object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) {return (Object)new TTimer(AOwner);}
			/// <summary>
			/// Forwards to TComponentHelper with the meta class in place of an instance.
			/// </summary>
			protected internal virtual void UpdateRegistry(System.Boolean Register, [System.Runtime.InteropServices.In] System.String ClassID, [System.Runtime.InteropServices.In] System.String ProgID) {Elrevia.Vcl.Classes.TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);}
		}
	}
}


namespace Elrevia.Vcl.ComCtrls
{
	/// <summary>
	/// Holds handles for a rich edit library and a shell library that are loaded on demand; each
	/// Initialize method loads its library only while its handle is 0, and Dispose releases
	/// whatever is loaded.
	/// </summary>
	internal class THandleWrapper : System.IDisposable
	{
		/// <summary>
		/// 0 means not loaded; both Initialize methods and UnloadModules rely on that.
		/// </summary>
		internal Int32 FShellModule;
		internal Int32 FRichEditModule;
		protected internal Boolean Disposed_;
		

		/// <summary>
		/// Each library is freed only when its handle is nonzero and then reset to 0, so a second
		/// call is harmless and a later Initialize call can load it again.
		/// </summary>
		internal void UnloadModules() 
		{
			if (FShellModule != 0) 
			{
				Elrevia.Vcl.Windows.Unit.FreeLibrary(FShellModule);
				FShellModule = 0;
			}
			if (FRichEditModule != 0) 
			{
				Elrevia.Vcl.Windows.Unit.FreeLibrary(FRichEditModule);
				FRichEditModule = 0;
			}
		}


		/// <summary>
		/// Releases the libraries once; further calls are skipped through Disposed_.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				UnloadModules();
				System.GC.SuppressFinalize(this);
				Disposed_ = true;
			}
		}


		/// <summary>
		/// A handle value of 32 or less is treated as failure and stored as 0, so the next call
		/// tries again. Example: a return of 5 is reset to 0; a large handle is kept and later
		/// calls return at once.
		/// </summary>
		public void InitializeRichEd20() 
		{
			if (FRichEditModule == 0) 
			{
				FRichEditModule = Elrevia.Vcl.Windows.Unit.LoadLibrary("RICHED20.DLL");
				if (FRichEditModule <= 32) FRichEditModule = 0;
			}
		}


		public void InitializeShell32() 
		{
			if (FShellModule == 0) 
			{
				// Same rule as the rich edit load: values up to 32 count as failure and leave the
				// handle at 0.
				FShellModule = Elrevia.Vcl.SysUtils.Unit.SafeLoadLibrary("shell32.dll", (0x8000));
				if (FShellModule <= 32) FShellModule = 0;
			}
		}


		public void Free() {Elrevia.Delphi.System.TObjectHelper.Free(this);}


		[return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
        public Elrevia.Delphi.System.TMetaClass ClassType() 
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
        }


        public static System.String ClassName(Elrevia.Vcl.ComCtrls.THandleWrapper.MetaTHandleWrapper Self) {return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);}


        public static System.Boolean ClassNameIs(Elrevia.Vcl.ComCtrls.THandleWrapper.MetaTHandleWrapper Self, [System.Runtime.InteropServices.In] System.String Name) {return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);}


        [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
        public static Elrevia.Delphi.System.TMetaClass ClassParent(Elrevia.Vcl.ComCtrls.THandleWrapper.MetaTHandleWrapper Self) {return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);}


        public static System.Type ClassInfo(Elrevia.Vcl.ComCtrls.THandleWrapper.MetaTHandleWrapper Self) {return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);}


        public static System.Boolean InheritsFrom(Elrevia.Vcl.ComCtrls.THandleWrapper.MetaTHandleWrapper Self, Elrevia.Delphi.System.TMetaClass AClass) {return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);}


        public static System.Reflection.MemberInfo MethodAddress(Elrevia.Vcl.ComCtrls.THandleWrapper.MetaTHandleWrapper Self, [System.Runtime.InteropServices.In] System.String AName) {return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);}


        public static System.String MethodName(Elrevia.Vcl.ComCtrls.THandleWrapper.MetaTHandleWrapper Self, System.Reflection.MemberInfo ACode) {return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);}


        public System.Object FieldAddress([System.Runtime.InteropServices.In] System.String AName){return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);}


        public void Dispatch(ref System.Object Message) {Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);}


        /// <summary>
        /// Forces the ComCtrls unit's class constructor to run before this class is used.
        /// </summary>
        static THandleWrapper() {System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ComCtrls.Unit).TypeHandle);}


        public THandleWrapper() {}


		/// <summary>
		/// Meta class for the wrapper; its factory takes no owner because the wrapper is not a
		/// component.
		/// </summary>
		[System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]
        protected internal class MetaTHandleWrapper : Elrevia.Delphi.System.TMetaClass
        {
            public static readonly MetaTHandleWrapper Instance = new MetaTHandleWrapper();
            public MetaTHandleWrapper() {FInstanceTypeHandle = typeof(Elrevia.Vcl.ComCtrls.THandleWrapper).TypeHandle;}
        	static MetaTHandleWrapper()
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ComCtrls.THandleWrapper).TypeHandle);
            }

            public virtual System.Object __n44d8890f883820620ec58307() {return (Object)new THandleWrapper();}
        }
	}
}


namespace Elrevia.Vcl.StdActns
{
	/// <summary>
	/// Action whose Hint is shown in the designer and passes straight through to the inherited
	/// Hint.
	/// </summary>
	public class THintAction : Elrevia.Vcl.ActnList.TCustomAction
	{
		/// <summary>
		/// Clearing DisableIfNoHandler keeps the action enabled even when no execute handler is
		/// assigned.
		/// </summary>
		public THintAction(System.ComponentModel.Component AOwner)
			: base(AOwner){DisableIfNoHandler = false;}


		[System.ComponentModel.Browsable(true)]
		public System.String Hint
		{
			get {return base.Hint;}

			[param: System.Runtime.InteropServices.In]
			set {base.Hint = value;}
		}


		/// <summary>
		/// Forces the StdActns unit's class constructor to run before this class is used.
		/// </summary>
		static THintAction() {System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdActns.Unit).TypeHandle);}


		/// <summary>
		/// Meta class chaining to the TCustomAction meta class; its factory builds a hint action
		/// for a given owner.
		/// </summary>
		[System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]
		public class MetaTHintAction : Elrevia.Vcl.ActnList.TCustomAction.MetaTCustomAction
		{
			public static readonly MetaTHintAction Instance = new MetaTHintAction();

 			public MetaTHintAction() 
			{
				FInstanceTypeHandle = typeof(Elrevia.Vcl.StdActns.THintAction).TypeHandle;
				FClassParent = Elrevia.Vcl.ActnList.TCustomAction.MetaTCustomAction.Instance;
			}


			static MetaTHintAction()
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdActns.THintAction).TypeHandle);
			}


			public override System.Object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) {return (Object)new Elrevia.Vcl.StdActns.THintAction(AOwner);}
		}
	}
}


namespace Elrevia.Vcl.Forms
{
	/// <summary>
	/// Scrolling container that acts as a frame. Without a parent its window is owned by the
	/// application handle. When constructed as a descendant class, it loads inherited component
	/// data, and when it is the root being streamed it reports its parentless owned components.
	/// </summary>
	public class TCustomFrame : Elrevia.Vcl.Forms.TScrollingWinControl
	{
		/// <summary>
		/// With a parent set, the parameters from the base are kept unchanged.
		/// </summary>
		protected internal override void CreateParams(ref Elrevia.Vcl.Controls.TCreateParams Params)
		{
			base.CreateParams(ref Params);
			// if is not embedded in any forms
			if (this.Parent == null) Params.WndParent = Elrevia.Vcl.Forms.Unit.Application.Handle;
		}


		/// <summary>
		/// When the frame has no parent but already has a handle, that handle is destroyed before
		/// reparenting. The next handle is then created through CreateParams under the new parent
		/// instead of keeping the application as owner.
		/// </summary>
		protected internal override void SetParent(Elrevia.Vcl.Controls.TWinControl AParent) 
		{
			if (this.Parent == null && this.HandleAllocated()) this.DestroyHandle();
			base.SetParent(AParent);
		}


		public TCustomFrame(System.ComponentModel.Component AOwner)
			: base(AOwner)
		{
			// Assignment replaces the style set by the base constructor with exactly these flags.
			this.ControlStyle = Elrevia.Vcl.Controls.TControlStyle.csAcceptsControls | 
				                Elrevia.Vcl.Controls.TControlStyle.csCaptureMouse | 
				                Elrevia.Vcl.Controls.TControlStyle.csClickEvents | 
				                Elrevia.Vcl.Controls.TControlStyle.csSetCaption | 
				                Elrevia.Vcl.Controls.TControlStyle.csDoubleClicks | 
				                Elrevia.Vcl.Controls.TControlStyle.csParentBackground;
			
			// The block runs only when the runtime class is not TFrame itself and the component is
			// not a design instance. On success the constructor returns at once, skipping the
			// default size below. On failure it raises EResNotFound formatted with the class name.
			// Example: a plain TFrame skips the block and gets 320 by 240.
			if (!System.Object.Equals(this.ClassType(), Elrevia.Vcl.Forms.TFrame.MetaTFrame.Instance) && (Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csDesignInstance) == 0)
			{
				if (Elrevia.Vcl.Classes.Unit.InitInheritedComponent(this, Elrevia.Vcl.Forms.TFrame.MetaTFrame.Instance)) return;
				throw Elrevia.Vcl.Classes.EResNotFound.CreateFmt(Elrevia.Vcl.Classes.EResNotFound.MetaEResNotFound.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SResNotFound"), new System.Object[] {Elrevia.Vcl.Controls.TControl.ClassName(Elrevia.Delphi.System.Unit.GetMetaFromObject(this) as Elrevia.Vcl.Forms.TCustomFrame.MetaTCustomFrame)});
			}
			
			// Only reached when no inherited data was loaded, so size from loaded data is not
			// overwritten.
			this.Width = 320;
			this.Height = 240;
		}


		/// <summary>
		/// After the base children, and only when this frame is the root being streamed, passes
		/// each owned component whose HasParent is false to Proc. Example: two owned components of
		/// which only the first reports HasParent false lead to one Proc call.
		/// </summary>
		protected internal override void GetChildren(Elrevia.Vcl.Classes.TGetChildProc Proc, System.ComponentModel.Component Root) 
		{
			base.GetChildren(Proc, Root);
			if (System.Object.Equals(Root, this))
			{
				System.Int32 Index; 
				System.ComponentModel.Component Child;
				// The loop runs from 0 to ComponentCount minus 1 inclusive, so a frame owning
				// nothing makes no calls.
				for (Index = 0; Index <= Elrevia.Vcl.Classes.TComponentHelper.get_ComponentCount(this) - 1; Index++)
				{
					Child = Elrevia.Vcl.Classes.TComponentHelper.get_Components(this, Index);
                    					
					// HasParent is reached through the component's class helper cast to
					// IComponentVirtuals, so an override in the child's class decides the answer.
					if (!(Elrevia.Delphi.System.Unit.GetClassHelper(Child, typeof(Elrevia.Vcl.Classes.TComponentHelper)) as Elrevia.Vcl.Classes.IComponentVirtuals).HasParent()) Proc(Child);
				}
			}
		}


		/// <summary>
		/// Forces the Forms unit's class constructor to run before this class is used.
		/// </summary>
		static TCustomFrame() {System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);}


		/// <summary>
		/// Meta class chaining to the TScrollingWinControl meta class; its Instance is the parent
		/// link for frame descendants.
		/// </summary>
		[System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]
		public class MetaTCustomFrame : Elrevia.Vcl.Forms.TScrollingWinControl.MetaTScrollingWinControl
		{
			public static readonly MetaTCustomFrame Instance = new MetaTCustomFrame();

			public MetaTCustomFrame()
			{
				FInstanceTypeHandle = typeof(Elrevia.Vcl.Forms.TCustomFrame).TypeHandle;
				FClassParent = Elrevia.Vcl.Forms.TScrollingWinControl.MetaTScrollingWinControl.Instance;
			}


		 	static MetaTCustomFrame()
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.TCustomFrame).TypeHandle);
			}


			/// <summary>
			/// Returns a new TCustomFrame owned by AOwner, so the constructor's inherited-data
			/// check runs for every instance made this way.
			/// </summary>
			public override System.Object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) {return (Object)new TCustomFrame(AOwner);}
			
		}
	}
}
