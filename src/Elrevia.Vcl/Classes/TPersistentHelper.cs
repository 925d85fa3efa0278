/*
 * Gives objects persistence behaviour (assignment, owner lookup, name paths, property definition
 * and designer lookup) through a helper that wraps FInstance. Each interface method checks what
 * the wrapped object is. If it implements IPersistentVirtuals, or is a Component or a TPersistent,
 * the call goes to that type's own code, and otherwise to the static defaults here. Assign asks
 * the source's helper to AssignTo the target, and the default AssignTo ends in AssignError, so an
 * assignment that no type handles raises EConvertError naming both classes.
 */
using System;
using System.ComponentModel;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.Classes
{

	[CLSCompliant(false)]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class TPersistentHelper : TObjectHelper, IPersistentHelper
	{
		IDesignerNotify IPersistentHelper.GetRootDesigner()
		{
			return TPersistentHelper.GetRootDesigner(this.FInstance as MarshalByRefObject);
		}

		string IPersistentHelper.GetNamePath()
		{
			// Component is tested before TPersistent, so a component's name path always comes from
			// TComponentHelper.
			if (this.FInstance is Component)
				return TComponentHelper.GetNamePath(this.FInstance as Component);
			if (this.FInstance is TPersistent)
				return (this.FInstance as TPersistent).GetNamePath();
			return TPersistentHelper.GetNamePath(this.FInstance as MarshalByRefObject);
		}

		void IPersistentHelper.Assign(MarshalByRefObject Source)
		{
			TPersistentHelper.Assign(this.FInstance as MarshalByRefObject, Source);
		}

		MarshalByRefObject IPersistentVirtuals.GetOwner()
		{
			if (this.FInstance is IPersistentVirtuals)
				return (this.FInstance as IPersistentVirtuals).GetOwner();
			if (this.FInstance is Component)
				return TComponentHelper.GetOwner(this.FInstance as Component);
			return TPersistentHelper.GetOwner(this.FInstance as MarshalByRefObject);
		}

		void IPersistentVirtuals.DefineProperties(TFiler Filer)
		{
			if (this.FInstance is IPersistentVirtuals)
				(this.FInstance as IPersistentVirtuals).DefineProperties(Filer);
			else if (this.FInstance is Component)
				TComponentHelper.DefineProperties(this.FInstance as Component, Filer);
			else
				TPersistentHelper.DefineProperties(this.FInstance as MarshalByRefObject, Filer);
		}

		void IPersistentVirtuals.AssignTo(MarshalByRefObject Dest)
		{
			if (this.FInstance is IPersistentVirtuals)
				(this.FInstance as IPersistentVirtuals).AssignTo(Dest);
			else
				TPersistentHelper.AssignTo(this.FInstance as MarshalByRefObject, Dest);
		}

		/// <summary>
		/// The format arguments are the source class name followed by the target class name, and a
		/// null source is shown as "nil".
		/// </summary>
		internal static void AssignError(MarshalByRefObject Self, MarshalByRefObject Source)
		{
			string vm;
			if (Source != null)
			{
				vm = TObjectHelper.ClassName(Elrevia.Delphi.System.Unit.GetMetaFromObject(Source));
			}
			else
			{
				vm = "nil";
			}
			throw Elrevia.Vcl.SysUtils.ExceptionHelper.CreateFmt(Elrevia.Delphi.System.EConvertError.MetaClass.Instance,
				Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SAssignError"),
				new object[] {vm, TObjectHelper.ClassName(Elrevia.Delphi.System.Unit.GetMetaFromObject(Self))});
		}

		public static void AssignTo(MarshalByRefObject Self, MarshalByRefObject Dest)
		{
			// Dest is passed in the target position and Self as the source, so the message
			// describes copying this object into Dest.
			TPersistentHelper.AssignError(Dest, Self);
		}

		public static void DefineProperties(MarshalByRefObject Self, TFiler Filer)
		{
		}

		public static MarshalByRefObject GetOwner(MarshalByRefObject Self)
		{
			// Returning no owner stops the GetNamePath recursion and makes GetRootDesigner return
			// null.
			return null;
		}

		public static MarshalByRefObject Create(MarshalByRefObject Self)
		{
			return Self;
		}

		public static void Assign(MarshalByRefObject Self, MarshalByRefObject Source)
		{
			if (Source != null)
			{
				(Elrevia.Delphi.System.Unit.GetClassHelper(Source, typeof(TPersistentHelper)) as IPersistentHelper).AssignTo(Self);
			}
			else
			{
				TPersistentHelper.AssignError(Self, null);
			}
		}

		public static string GetNamePath(MarshalByRefObject Self)
		{
			string vm = TObjectHelper.ClassName(Elrevia.Delphi.System.Unit.GetMetaFromObject(Self));
			// For example, an object of class TItem whose owner's path is "Form1.Grid" yields
			// "Form1.Grid.TItem", and with no owner it yields just "TItem".
			MarshalByRefObject owner = (Elrevia.Delphi.System.Unit.GetClassHelper(Self, typeof(TPersistentHelper)) as IPersistentHelper).GetOwner();
			if (owner != null)
			{
				string aa;
				aa = (Elrevia.Delphi.System.Unit.GetClassHelper(owner, typeof(TPersistentHelper)) as IPersistentHelper).GetNamePath();
				// An owner with an empty path adds no prefix, which avoids a leading dot.
				if (Elrevia.Delphi.System.Unit.WStrCmp(aa, "") != 0)
				{
					vm = aa + "." + vm;
				}
			}
			return vm;
		}

		public static IDesignerNotify GetRootDesigner(MarshalByRefObject Self)
		{
			MarshalByRefObject vm;
			vm = (Elrevia.Delphi.System.Unit.GetClassHelper(Self, typeof(TPersistentHelper)) as IPersistentHelper).GetOwner();
			// The walk continues only while the owner is a Component in design state, recursing up
			// the owner chain through each owner's helper, and any other owner ends it with null.
			if (vm is Component && (TComponentHelper.get_ComponentState(vm as Component) & TComponentState.csDesigning) != 0)
			{
				return (Elrevia.Delphi.System.Unit.GetClassHelper(vm, typeof(TPersistentHelper)) as IPersistentHelper)
						.GetRootDesigner();
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Instance-side shortcut that reports the wrapped object as the target of a failed
		/// assignment.
		/// </summary>
		internal void InstanceAssignError(MarshalByRefObject Source)
		{
			TPersistentHelper.AssignError(this.FInstance as MarshalByRefObject, Source);
		}

	}

}
