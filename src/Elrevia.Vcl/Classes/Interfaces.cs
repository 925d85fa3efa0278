using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Classes
{
	/// <summary>
	/// The overridable members of TComponent. A component class that overrides one of them implements this
	/// interface (the protected ones explicitly, the public ones by its public virtuals); TComponentHelper
	/// implements it for every component and calls the component's own implementation when it has one.
	/// </summary>
	public interface IComponentVirtuals
	{
		/// <summary>
		/// Component classes implement these members explicitly and forward each to their protected
		/// virtual, so a call through this interface reaches a subclass override.
		/// </summary>
		void Loaded();
		void PaletteCreated();
		void Updated();
		void Updating();
		void SetName([In] string NewName);
		Component GetChildOwner();
		Component GetChildParent();
		void ReadState(TReader Reader);
		void WriteState(TWriter Writer);
		void SetChildOrder(Component Child, int Order);
		void ValidateContainer(Component AComponent);
		void ValidateInsert(Component AComponent);
		void ValidateRename(Component AComponent, [In] string CurName, [In] string NewName);
		void Notification(Component AComponent, TOperation Operation);
		void GetChildren(TGetChildProc Proc, Component Root);
		bool HasParent();
		Component GetParentComponent();
		void SetParentComponent(Component Value);
		bool ExecuteAction(TBasicAction Action);
		bool UpdateAction(TBasicAction Action);
	}

	/// <summary>
	/// The overridable members of TPersistent, implemented by persistent classes that override them and by
	/// TPersistentHelper for every persistent object.
	/// </summary>
	public interface IPersistentVirtuals
	{
		void AssignTo(MarshalByRefObject Dest);
		void DefineProperties(TFiler Filer);
		MarshalByRefObject GetOwner();
	}

	/// <summary>TComponent's virtuals as the component helper offers them, with the Name property writer.</summary>
	public interface IVclComponent : IComponentVirtuals
	{
		/// <summary>
		/// Extends IComponentVirtuals so one reference reaches both the virtuals and the Name
		/// writer.
		/// </summary>
		void set_Name([In, TComponentName] string NewName);
	}

	/// <summary>TPersistent's streaming members as the component helper offers them.</summary>
	public interface IVclPersistent
	{
		void DefineProperties(TFiler Filer);
		MarshalByRefObject GetOwner();
		string GetNamePath();
	}

	/// <summary>TPersistent's methods as the persistent helper offers them.</summary>
	public interface IPersistentHelper : IPersistentVirtuals
	{
		/// <summary>
		/// Assign copies from Source into this object. AssignTo, the other direction, sits in
		/// IPersistentVirtuals because classes override it.
		/// </summary>
		void Assign(MarshalByRefObject Source);
		string GetNamePath();
		IDesignerNotify GetRootDesigner();
	}
}
