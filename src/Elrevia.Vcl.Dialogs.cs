/*
 * Runs a modal common dialog and routes its window messages back into this component.
 * TaskModalDialog disables the other task windows, saves focus, and wraps MainWndProc in a window
 * procedure object. It then calls LaunchDialog, which subclasses override to show the dialog.
 * While that runs, DialogHook's WM_INITDIALOG branch records the handle and swaps the window
 * procedure, so later messages pass through MainWndProc, WndProc and Dispatch to the handlers
 * here, which raise OnShow and OnClose. Afterwards every piece of shared state is torn down again,
 * and most remaining members forward component, persistence and object behaviour to helper
 * classes.
 */
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.CommDlg;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.WinUtils;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Elrevia.Vcl.Dialogs
{
	#region Types
	[System.ComponentModel.Design.Serialization.RootDesignerSerializer("", "", false)]
	public abstract class TCommonDialog : System.ComponentModel.Component, System.IDisposable, Elrevia.Vcl.Classes.IComponentVirtuals, Elrevia.Vcl.Classes.IPersistentVirtuals
	{
		#region Members
		#region Introduced
		internal bool FCtl3D;
		/// <summary>
		/// Original window procedure returned by SetWindowLong in DialogHook; DefaultHandler sends
		/// unhandled messages to it, but only while FHandle is nonzero.
		/// </summary>
		internal IntPtr FDefWndProc;
		internal Elrevia.Vcl.Classes.THelpContext FHelpContext;
		/// <summary>
		/// Dialog window handle: set in DialogHook on WM_INITDIALOG, reset to 0 by WMNCDestroy and
		/// again once LaunchDialog returns, so 0 means there is no live dialog window.
		/// </summary>
		internal uint FHandle;
		/// <summary>
		/// Freed and set to null at the end of every TaskModalDialog call, and in Dispose after its
		/// back reference to this dialog is cleared.
		/// </summary>
		internal Elrevia.Vcl.Controls.TWinControl FRedirector;
		/// <summary>
		/// Window procedure wrapping MainWndProc; it exists only while TaskModalDialog is running
		/// and is null at other times, so DialogHook has to be reached from inside LaunchDialog.
		/// </summary>
		internal Elrevia.Vcl.Windows.TFNWndProc FObjectInstance;
		internal string FTemplate;
		internal int FTemplateModule;
		internal TNotifyEvent FOnClose;
		internal TNotifyEvent FOnShow;
		/// <summary>
		/// Keeps a delegate bound to DialogHook referenced for as long as this object lives.
		/// </summary>
		internal TFNCommDlgHook FDialogHookDelegate;
		#endregion
		#region Shared
		/// <summary>
		/// Static, so one value is shared by all dialogs; MessageHook treats a message with this
		/// number as a help request.
		/// </summary>
		static uint FHelpMsg;
		#endregion
		#region Introduced
		/// <summary>
		/// Set once Dispose has run, so repeated Dispose calls do nothing.
		/// </summary>
		protected internal bool Disposed_;
		#endregion
		#endregion
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTCommonDialog : Elrevia.Delphi.System.TMetaClass
		{
			public new static Elrevia.Vcl.Dialogs.TCommonDialog.MetaTCommonDialog Instance;
			public MetaTCommonDialog()
			{
				FInstanceTypeHandle = typeof (Elrevia.Vcl.Dialogs.TCommonDialog).TypeHandle;
			}
			/// <summary>
			/// Creates Instance first, then forces TCommonDialog's static constructor, which in
			/// turn initialises the Dialogs unit.
			/// </summary>
			static MetaTCommonDialog()
			{
				Instance = new Elrevia.Vcl.Dialogs.TCommonDialog.MetaTCommonDialog();
				RuntimeHelpers.RunClassConstructor(typeof (Elrevia.Vcl.Dialogs.TCommonDialog).TypeHandle);
			}
			public virtual object __n44d8890f883820620ec58307(Component AOwner)
			{
				return System.Activator.CreateInstance(typeof (Elrevia.Vcl.Dialogs.TCommonDialog), new object[] { AOwner });
			}
			#region Shadows
			protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID)
			{
				Elrevia.Vcl.Classes.TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
			}
			#endregion
		}
		#region Methods
		#region Abstract
		/// <summary>
		/// Subclasses show their dialog here, owned by ParentWnd; the parameterless Execute picks
		/// that window for them.
		/// </summary>
		public abstract bool Execute([Elrevia.Vcl.Windows.HWND] uint ParentWnd);
		#endregion
		#region Introduced
		/// <summary>
		/// Lets the original procedure handle the destroy first, then raises OnClose.
		/// </summary>
		[MessageMethod(Elrevia.Vcl.Messages.Unit.WM_DESTROY)]
		internal virtual void WMDestroy(ref Elrevia.Vcl.Messages.TWMNoParams Message)
		{
			object Msg = Message;
			DefaultHandler(ref Msg);
			Message = Msg as Elrevia.Vcl.Messages.TWMNoParams;
			DoClose();
		}
		/// <summary>
		/// Raises OnShow when the dialog first initialises; this is reached through the
		/// WM_INITDIALOG that DialogHook forwards after subclassing.
		/// </summary>
		[MessageMethod(Elrevia.Vcl.Messages.Unit.WM_INITDIALOG)]
		internal virtual void WMInitDialog(ref Elrevia.Vcl.Messages.TWMInitDialog Message)
		{
			DoShow();
			Message.Result = 0;
		}
		/// <summary>
		/// The default handler must run before FHandle is cleared, because DefaultHandler does
		/// nothing once the handle is 0.
		/// </summary>
		[MessageMethod(Elrevia.Vcl.Messages.Unit.WM_NCDESTROY)]
		internal virtual void WMNCDestroy(ref Elrevia.Vcl.Messages.TWMNoParams Message)
		{
			object Msg = Message;
			DefaultHandler(ref Msg);
			Message = Msg as Elrevia.Vcl.Messages.TWMNoParams;
			FHandle = 0;
		}
		/// <summary>
		/// Entry point of the window procedure made in TaskModalDialog; any exception from WndProc
		/// is caught here and handed to Application.HandleException, so it does not propagate out
		/// of this method.
		/// </summary>
		internal void MainWndProc(ref Elrevia.Vcl.Messages.TMessage Message)
		{
			try
			{
				WndProc(ref Message);
			}
			catch (Exception Error)
			{
				// A thrown object that is not an Exception arrives wrapped in
				// RuntimeWrappedException; the wrapped object is what gets reported.
				object E = Error is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) Error).WrappedException : Error;
				// FExceptObject holds the current exception only while HandleException runs, and
				// is cleared straight afterwards.
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				Elrevia.Vcl.Forms.Unit.Application.HandleException(this);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
		}
		#endregion
		#region Virtual
		protected internal virtual void DoClose()
		{
			if (FOnClose != null) FOnClose(this);
		}
		protected internal virtual void DoShow()
		{
			if (FOnShow != null) FOnShow(this);
		}
		/// <summary>
		/// Boxes the message for Dispatch and reads the boxed value back, since Dispatch takes the
		/// message as a ref object.
		/// </summary>
		protected internal virtual void WndProc(ref Elrevia.Vcl.Messages.TMessage Message)
		{
			object Msg = Message;
			Dispatch(ref Msg);
			Message = Msg as Elrevia.Vcl.Messages.TMessage;
		}
		/// <summary>
		/// Returns true only when Msg equals the shared HelpMsg and HelpContext is nonzero. For
		/// example, with HelpContext 0 a matching help message still returns false and no help is
		/// shown.
		/// </summary>
		protected internal virtual bool MessageHook(ref Elrevia.Vcl.Messages.TMessage Msg)
		{
			bool Result = false;
			if (Msg.Msg == (int) HelpMsg && (int) FHelpContext != 0)
			{
				Elrevia.Vcl.Forms.Unit.Application.HelpContext(FHelpContext);
				Result = true;
			}
			return Result;
		}
		/// <summary>
		/// Base version shows nothing and reports false; subclasses supply the real launch.
		/// </summary>
		protected internal virtual LongBool LaunchDialog(IntPtr DialogData)
		{
			return (LongBool) 0;
		}
		/// <summary>
		/// Wraps LaunchDialog with setup and teardown. The nested finally blocks run in a fixed
		/// order even if LaunchDialog throws: the handle is cleared, the window procedure object is
		/// freed, task windows are re-enabled, the previous active window and focus are restored,
		/// and the redirector is freed.
		/// </summary>
		protected internal virtual LongBool TaskModalDialog(IntPtr DialogData)
		{
			uint ActiveWindow = Elrevia.Vcl.Forms.Unit.Application.ActiveFormHandle;
			// The returned value is the only record of which windows were disabled and must go
			// back to EnableTaskWindows.
			object FocusState = Elrevia.Vcl.Forms.Unit.DisableTaskWindows(0);
			int Temp = Elrevia.Vcl.Forms.Unit.SaveFocusState();
			try
			{
				FObjectInstance = Elrevia.Vcl.WinUtils.Unit.MakeObjectInstance(MainWndProc);
				try
				{
					try
					{
						return LaunchDialog(DialogData);
					}
					finally
					{
						// Clears the handle even if WM_NCDESTROY never reached WMNCDestroy, so
						// Handle does not keep a stale value after the call.
						FHandle = 0;
					}
				}
				finally
				{
					Elrevia.Vcl.WinUtils.Unit.FreeObjectInstance(FObjectInstance);
					FObjectInstance = null;
				}
			}
			finally
			{
				Elrevia.Vcl.Forms.Unit.EnableTaskWindows(FocusState);
				// ActiveWindow was captured before task windows were disabled, so this reactivates
				// the window that was active before the dialog.
				Elrevia.Vcl.Windows.Unit.SetActiveWindow(ActiveWindow);
				Elrevia.Vcl.Forms.Unit.RestoreFocusState(Temp);
				// FreeAndNil takes a ref object, so the field is copied to a local and the nulled
				// result is copied back.
				object Redirector = FRedirector;
				Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref Redirector);
				FRedirector = Redirector as Elrevia.Vcl.Controls.TWinControl;
			}
		}
		#endregion
		#region Shared
		protected internal static uint HelpMsg
		{
			get
			{
				return FHelpMsg;
			}
			set
			{
				FHelpMsg = value;
			}
		}
		#endregion
		#region Introduced
		protected internal string Template
		{
			get
			{
				return FTemplate;
			}
			set
			{
				FTemplate = value;
			}
		}
		protected internal int TemplateModule
		{
			[return: Elrevia.Vcl.Windows.HINST]
			get
			{
				return FTemplateModule;
			}
			[param: Elrevia.Vcl.Windows.HINST]
			set
			{
				FTemplateModule = value;
			}
		}
		/// <summary>
		/// Hook that takes over the dialog window on WM_INITDIALOG. It passes Wnd to
		/// Unit.CenterWindow, records the handle, installs FObjectInstance as the window procedure,
		/// and replays the same message through it so WMInitDialog and OnShow see it. It depends on
		/// FObjectInstance having been created by TaskModalDialog.
		/// </summary>
		public uint DialogHook([Elrevia.Vcl.Windows.HWND] uint Wnd, uint Msg, int WParam, int LParam)
		{
			uint Result = 0;
			if (Msg == Elrevia.Vcl.Messages.Unit.WM_INITDIALOG)
			{
				Unit.CenterWindow(Wnd);
				FHandle = Wnd;
				// The previous procedure is kept so DefaultHandler can chain to it.
				FDefWndProc = Elrevia.Vcl.Windows.Unit.SetWindowLong(Wnd, Elrevia.Vcl.Windows.Unit.GWL_WNDPROC, FObjectInstance);
				Elrevia.Vcl.Windows.Unit.CallWindowProc(FObjectInstance, Wnd, Msg, WParam, LParam);
			}
			// Returns 0 for every message, including WM_INITDIALOG.
			return Result;
		}
		#endregion
		#region Overridden
		public TCommonDialog(Component AOwner) : base()
		{
			// Component setup must run before the fields below are set.
			TComponentHelper.Create(this, AOwner);
			FDialogHookDelegate = DialogHook;
			// Ctl3D starts as true.
			FCtl3D = true;
		}
		/// <summary>
		/// Breaks the redirector's link back to this dialog before freeing the redirector, then
		/// disposes the base component.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				if (FRedirector != null)
				{
					((TRedirectorWindow) FRedirector).FCommonDialog = null;
					object Redirector = FRedirector;
					Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref Redirector);
					FRedirector = Redirector as Elrevia.Vcl.Controls.TWinControl;
				}
				base.Dispose();
				Disposed_ = true;
			}
		}
		/// <summary>
		/// Uses the active form as the parent and falls back to the application window when no form
		/// is active (handle 0).
		/// </summary>
		public virtual bool Execute()
		{
			uint ParentWnd = Elrevia.Vcl.Forms.Unit.Application.ActiveFormHandle;
			if (ParentWnd == 0)
				ParentWnd = Elrevia.Vcl.Forms.Unit.Application.Handle;
			return Execute(ParentWnd);
		}
		/// <summary>
		/// Forwards to the original window procedure only while a dialog window exists; with
		/// FHandle 0 the message is left unhandled.
		/// </summary>
		public virtual void DefaultHandler(ref object Message)
		{
			if (FHandle != 0)
			{
				Elrevia.Vcl.Messages.TMessage WinMessage = Elrevia.Vcl.Messages.Unit.UnwrapMessage(Message);
				WinMessage.Result = Elrevia.Vcl.Windows.Unit.CallWindowProc(FDefWndProc, FHandle, (uint) WinMessage.Msg, WinMessage.WParam, WinMessage.LParam);
			}
		}
		#endregion
		#endregion
		#region Properties
		#region Introduced
		/// <summary>
		/// Read-only; nonzero only while a dialog window is alive, as tracked through FHandle.
		/// </summary>
		[Browsable(false)]
		public uint Handle
		{
			[return: Elrevia.Vcl.Windows.HWND]
			get
			{
				return FHandle;
			}
		}
		[DefaultValue((short) (-1))]
		[Browsable(true)]
		public bool Ctl3D
		{
			get
			{
				return FCtl3D;
			}
			set
			{
				FCtl3D = value;
			}
		}
		[DefaultValue(0)]
		[Browsable(true)]
		public Elrevia.Vcl.Classes.THelpContext HelpContext
		{
			get
			{
				return FHelpContext;
			}
			set
			{
				FHelpContext = value;
			}
		}
		/// <summary>
		/// The accessors and the event's add and remove are all synchronized on the instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Classes.TNotifyEvent get_OnClose()
		{
			return FOnClose;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnClose(Elrevia.Vcl.Classes.TNotifyEvent Value)
		{
			FOnClose = Value;
		}
		/// <summary>
		/// Holds only one handler: adding replaces whatever was stored. For example, adding A then
		/// B leaves only B.
		/// </summary>
		public event Elrevia.Vcl.Classes.TNotifyEvent OnClose
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnClose(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				// Removing clears the handler only when it is the same delegate that is stored;
				// removing anything else changes nothing.
				if ((object) get_OnClose() == (object) value) set_OnClose(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Classes.TNotifyEvent get_OnShow()
		{
			return FOnShow;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnShow(Elrevia.Vcl.Classes.TNotifyEvent Value)
		{
			FOnShow = Value;
		}
		public event Elrevia.Vcl.Classes.TNotifyEvent OnShow
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnShow(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object) get_OnShow() == (object) value) set_OnShow(null);
			}
		}
		#endregion
		#region Overridden
		/// <summary>
		/// From here on, each member forwards to TComponentHelper, TPersistentHelper or
		/// TObjectHelper with this instance, and no state is kept in this class.
		/// </summary>
		[return: Elrevia.Vcl.Classes.TComponentName]
		protected internal string GetName()
		{
			return Elrevia.Vcl.Classes.TComponentHelper.GetName(this);
		}
		[SpecialName]
		[return: Elrevia.Vcl.Classes.TComponentName]
		public new string get_Name()
		{
			return GetName();
		}
		protected internal virtual void SetName([In] [Elrevia.Vcl.Classes.TComponentName] string NewName)
		{
			Elrevia.Vcl.Classes.TComponentHelper.SetName(this, NewName);
		}
		/// <summary>
		/// Explicit interface members call the protected virtual methods, so overrides in
		/// subclasses are also reached through the interfaces.
		/// </summary>
		void Elrevia.Vcl.Classes.IComponentVirtuals.SetName(string NewName)
		{
			this.SetName(NewName);
		}
		[SpecialName]
		public new void set_Name([In] [Elrevia.Vcl.Classes.TComponentName] string NewName)
		{
			SetName(NewName);
		}
		public new bool stored_Name()
		{
			return Elrevia.Vcl.Classes.TComponentHelper.stored_Name(this);
		}
		[return: Elrevia.Vcl.Variants.Variant]
		protected internal object GetTag()
		{
			return Elrevia.Vcl.Classes.TComponentHelper.GetTag(this);
		}
		[Browsable(true)]
		[Variant]
		public new object Tag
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
		protected internal void SetTag([Elrevia.Vcl.Variants.Variant] object Value)
		{
			Elrevia.Vcl.Classes.TComponentHelper.SetTag(this, Value);
		}
		#endregion
		#endregion
		#region Methods
		#region Overridden
		protected internal void ChangeName([In] [Elrevia.Vcl.Classes.TComponentName] string NewName)
		{
			Elrevia.Vcl.Classes.TComponentHelper.ChangeName(this, NewName);
		}
		protected internal virtual void DefineProperties(Elrevia.Vcl.Classes.TFiler Filer)
		{
			Elrevia.Vcl.Classes.TComponentHelper.DefineProperties(this, Filer);
		}
		void Elrevia.Vcl.Classes.IPersistentVirtuals.DefineProperties(Elrevia.Vcl.Classes.TFiler Filer)
		{
			this.DefineProperties(Filer);
		}
		protected internal virtual void GetChildren(Elrevia.Vcl.Classes.TGetChildProc Proc, Component Root)
		{
			Elrevia.Vcl.Classes.TComponentHelper.GetChildren(this, Proc, Root);
		}
		void Elrevia.Vcl.Classes.IComponentVirtuals.GetChildren(Elrevia.Vcl.Classes.TGetChildProc Proc, Component Root)
		{
			this.GetChildren(Proc, Root);
		}
		protected internal virtual Component GetChildOwner()
		{
			return Elrevia.Vcl.Classes.TComponentHelper.GetChildOwner(this);
		}
		Component Elrevia.Vcl.Classes.IComponentVirtuals.GetChildOwner()
		{
			return this.GetChildOwner();
		}
		protected internal virtual Component GetChildParent()
		{
			return Elrevia.Vcl.Classes.TComponentHelper.GetChildParent(this);
		}
		Component Elrevia.Vcl.Classes.IComponentVirtuals.GetChildParent()
		{
			return this.GetChildParent();
		}
		protected internal virtual System.MarshalByRefObject GetOwner()
		{
			return Elrevia.Vcl.Classes.TComponentHelper.GetOwner(this);
		}
		System.MarshalByRefObject Elrevia.Vcl.Classes.IPersistentVirtuals.GetOwner()
		{
			return this.GetOwner();
		}
		protected internal Elrevia.Vcl.Classes.TComponentSite GetSiteObject()
		{
			return Elrevia.Vcl.Classes.TComponentHelper.GetSiteObject(this);
		}
		protected internal void HandleDisposed(object Sender, EventArgs Args)
		{
			Elrevia.Vcl.Classes.TComponentHelper.HandleDisposed(this, Sender, Args);
		}
		protected internal virtual void Loaded()
		{
			Elrevia.Vcl.Classes.TComponentHelper.Loaded(this);
		}
		void Elrevia.Vcl.Classes.IComponentVirtuals.Loaded()
		{
			this.Loaded();
		}
		protected internal virtual void Notification(Component AComponent, Elrevia.Vcl.Classes.TOperation Operation)
		{
			Elrevia.Vcl.Classes.TComponentHelper.Notification(this, AComponent, Operation);
		}
		void Elrevia.Vcl.Classes.IComponentVirtuals.Notification(Component AComponent, Elrevia.Vcl.Classes.TOperation Operation)
		{
			this.Notification(AComponent, Operation);
		}
		protected internal virtual void PaletteCreated()
		{
			Elrevia.Vcl.Classes.TComponentHelper.PaletteCreated(this);
		}
		void Elrevia.Vcl.Classes.IComponentVirtuals.PaletteCreated()
		{
			this.PaletteCreated();
		}
		protected internal virtual void ReadState(Elrevia.Vcl.Classes.TReader Reader)
		{
			Elrevia.Vcl.Classes.TComponentHelper.ReadState(this, Reader);
		}
		void Elrevia.Vcl.Classes.IComponentVirtuals.ReadState(Elrevia.Vcl.Classes.TReader Reader)
		{
			this.ReadState(Reader);
		}
		protected internal void SetAncestor(bool Value)
		{
			Elrevia.Vcl.Classes.TComponentHelper.SetAncestor(this, Value);
		}
		protected internal void SetDesigning(bool Value, bool SetChildren = true)
		{
			Elrevia.Vcl.Classes.TComponentHelper.SetDesigning(this, Value, SetChildren);
		}
		protected internal void SetInline(bool Value)
		{
			Elrevia.Vcl.Classes.TComponentHelper.SetInline(this, Value);
		}
		protected internal void SetDesignInstance(bool Value)
		{
			Elrevia.Vcl.Classes.TComponentHelper.SetDesignInstance(this, Value);
		}
		protected internal virtual void SetChildOrder(Component Child, int Order)
		{
			Elrevia.Vcl.Classes.TComponentHelper.SetChildOrder(this, Child, Order);
		}
		void Elrevia.Vcl.Classes.IComponentVirtuals.SetChildOrder(Component Child, int Order)
		{
			this.SetChildOrder(Child, Order);
		}
		protected internal virtual void Updating()
		{
			Elrevia.Vcl.Classes.TComponentHelper.Updating(this);
		}
		void Elrevia.Vcl.Classes.IComponentVirtuals.Updating()
		{
			this.Updating();
		}
		protected internal virtual void Updated()
		{
			Elrevia.Vcl.Classes.TComponentHelper.Updated(this);
		}
		void Elrevia.Vcl.Classes.IComponentVirtuals.Updated()
		{
			this.Updated();
		}
		protected internal virtual void ValidateRename(Component AComponent, [In] string CurName, [In] string NewName)
		{
			Elrevia.Vcl.Classes.TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
		}
		void Elrevia.Vcl.Classes.IComponentVirtuals.ValidateRename(Component AComponent, string CurName, string NewName)
		{
			this.ValidateRename(AComponent, CurName, NewName);
		}
		protected internal virtual void ValidateContainer(Component AComponent)
		{
			Elrevia.Vcl.Classes.TComponentHelper.ValidateContainer(this, AComponent);
		}
		void Elrevia.Vcl.Classes.IComponentVirtuals.ValidateContainer(Component AComponent)
		{
			this.ValidateContainer(AComponent);
		}
		protected internal virtual void ValidateInsert(Component AComponent)
		{
			Elrevia.Vcl.Classes.TComponentHelper.ValidateInsert(this, AComponent);
		}
		void Elrevia.Vcl.Classes.IComponentVirtuals.ValidateInsert(Component AComponent)
		{
			this.ValidateInsert(AComponent);
		}
		protected internal virtual void WriteState(Elrevia.Vcl.Classes.TWriter Writer)
		{
			Elrevia.Vcl.Classes.TComponentHelper.WriteState(this, Writer);
		}
		void Elrevia.Vcl.Classes.IComponentVirtuals.WriteState(Elrevia.Vcl.Classes.TWriter Writer)
		{
			this.WriteState(Writer);
		}
		public void DestroyComponents()
		{
			Elrevia.Vcl.Classes.TComponentHelper.DestroyComponents(this);
		}
		public void Destroying()
		{
			Elrevia.Vcl.Classes.TComponentHelper.Destroying(this);
		}
		public virtual bool ExecuteAction(Elrevia.Vcl.Classes.TBasicAction Action)
		{
			return Elrevia.Vcl.Classes.TComponentHelper.ExecuteAction(this, Action);
		}
		public Component FindComponent([In] string AName)
		{
			return Elrevia.Vcl.Classes.TComponentHelper.FindComponent(this, AName);
		}
		public void FreeNotification(Component AComponent)
		{
			Elrevia.Vcl.Classes.TComponentHelper.FreeNotification(this, AComponent);
		}
		public void RemoveFreeNotification(Component AComponent)
		{
			Elrevia.Vcl.Classes.TComponentHelper.RemoveFreeNotification(this, AComponent);
		}
		public virtual Component GetParentComponent()
		{
			return Elrevia.Vcl.Classes.TComponentHelper.GetParentComponent(this);
		}
		public virtual string GetNamePath()
		{
			return Elrevia.Vcl.Classes.TComponentHelper.GetNamePath(this);
		}
		public virtual bool HasParent()
		{
			return Elrevia.Vcl.Classes.TComponentHelper.HasParent(this);
		}
		public void InsertComponent(Component AComponent)
		{
			Elrevia.Vcl.Classes.TComponentHelper.InsertComponent(this, AComponent);
		}
		public void RemoveComponent(Component AComponent)
		{
			Elrevia.Vcl.Classes.TComponentHelper.RemoveComponent(this, AComponent);
		}
		public virtual void SetParentComponent(Component Value)
		{
			Elrevia.Vcl.Classes.TComponentHelper.SetParentComponent(this, Value);
		}
		public void SetSubComponent(bool IsSubComponent)
		{
			Elrevia.Vcl.Classes.TComponentHelper.SetSubComponent(this, IsSubComponent);
		}
		public virtual bool UpdateAction(Elrevia.Vcl.Classes.TBasicAction Action)
		{
			return Elrevia.Vcl.Classes.TComponentHelper.UpdateAction(this, Action);
		}
		public bool IsImplementorOf([In] object I)
		{
			return Elrevia.Vcl.Classes.TComponentHelper.IsImplementorOf(this, I);
		}
		public bool ReferenceInterface([In] object I, Elrevia.Vcl.Classes.TOperation Operation)
		{
			return Elrevia.Vcl.Classes.TComponentHelper.ReferenceInterface(this, I, Operation);
		}
		public static void ChangeComponentName(Component Instance, [In] string NewName)
		{
			Elrevia.Vcl.Classes.TComponentHelper.ChangeComponentName(Instance, NewName);
		}
		public static void SetComponentParent(Component Instance, Component Parent)
		{
			Elrevia.Vcl.Classes.TComponentHelper.SetComponentParent(Instance, Parent);
		}
		protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
		{
			Elrevia.Vcl.Classes.TPersistentHelper.AssignTo(this, Dest);
		}
		void Elrevia.Vcl.Classes.IPersistentVirtuals.AssignTo(System.MarshalByRefObject Dest)
		{
			this.AssignTo(Dest);
		}
		public virtual void Assign(System.MarshalByRefObject Source)
		{
			Elrevia.Vcl.Classes.TPersistentHelper.Assign(this, Source);
		}
		public virtual Elrevia.Vcl.Classes.IDesignerNotify GetRootDesigner()
		{
			return Elrevia.Vcl.Classes.TPersistentHelper.GetRootDesigner(this);
		}
		public void Free()
		{
			Elrevia.Delphi.System.TObjectHelper.Free(this);
		}
		[return: Elrevia.Delphi.System.TAliasType(typeof (Elrevia.Delphi.System.TMetaClass))]
		public new Elrevia.Delphi.System.TMetaClass ClassType()
		{
			return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
		}
		/// <summary>
		/// Class-level queries take the metaclass as Self rather than an instance.
		/// </summary>
		public static string ClassName(Elrevia.Vcl.Dialogs.TCommonDialog.MetaTCommonDialog Self)
		{
			return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
		}
		public static bool ClassNameIs(Elrevia.Vcl.Dialogs.TCommonDialog.MetaTCommonDialog Self, [In] string Name)
		{
			return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
		}
		[return: Elrevia.Delphi.System.TAliasType(typeof (Elrevia.Delphi.System.TMetaClass))]
		public static Elrevia.Delphi.System.TMetaClass ClassParent(Elrevia.Vcl.Dialogs.TCommonDialog.MetaTCommonDialog Self)
		{
			return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
		}
		public static System.Type ClassInfo(Elrevia.Vcl.Dialogs.TCommonDialog.MetaTCommonDialog Self)
		{
			return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
		}
		public static bool InheritsFrom(Elrevia.Vcl.Dialogs.TCommonDialog.MetaTCommonDialog Self, Elrevia.Delphi.System.TMetaClass AClass)
		{
			return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
		}
		public static System.Reflection.MemberInfo MethodAddress(Elrevia.Vcl.Dialogs.TCommonDialog.MetaTCommonDialog Self, [In] string AName)
		{
			return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
		}
		public static string MethodName(Elrevia.Vcl.Dialogs.TCommonDialog.MetaTCommonDialog Self, System.Reflection.MemberInfo ACode)
		{
			return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
		}
		public object FieldAddress([In] string AName)
		{
			return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
		}
		public void Dispatch(ref object Message)
		{
			Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
		}
		#endregion
		#endregion
		/// <summary>
		/// Forces the Dialogs unit's static initialisation before any dialog is used.
		/// </summary>
		static TCommonDialog()
		{
			RuntimeHelpers.RunClassConstructor(typeof (Elrevia.Vcl.Dialogs.Unit).TypeHandle);
		}
	}
	#endregion
}
