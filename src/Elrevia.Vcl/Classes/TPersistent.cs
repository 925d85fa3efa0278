using System;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Classes
{
	/// <summary>
	/// The base of the persistent classes of this unit (string lists, collections and their items): the
	/// virtuals of TPersistent, offered to TPersistentHelper through ac.
	/// </summary>
	public class TPersistent : MarshalByRefObject, IPersistentVirtuals
	{
		/// <summary>
		/// By default the source is asked to assign itself to this object. If it cannot, an
		/// EConvertError is raised.
		/// </summary>
		public virtual void Assign(MarshalByRefObject Source)
		{
			TPersistentHelper.Assign(this, Source);
		}

		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			TPersistentHelper.AssignTo(this, Dest);
		}

		/// <summary>
		/// Routes the helper's interface calls to the virtual, so overrides apply when called
		/// through the helper.
		/// </summary>
		void IPersistentVirtuals.AssignTo(MarshalByRefObject Dest)
		{
			AssignTo(Dest);
		}

		protected internal virtual void DefineProperties(TFiler Filer)
		{
		}

		void IPersistentVirtuals.DefineProperties(TFiler Filer)
		{
			DefineProperties(Filer);
		}

		/// <summary>
		/// No owner by default, so the name path is the class name alone.
		/// </summary>
		protected internal virtual MarshalByRefObject GetOwner()
		{
			return null;
		}

		MarshalByRefObject IPersistentVirtuals.GetOwner()
		{
			return GetOwner();
		}

		public virtual string GetNamePath()
		{
			return TPersistentHelper.GetNamePath(this);
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(TClass))]
		public TMetaClass ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		static TPersistent()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
