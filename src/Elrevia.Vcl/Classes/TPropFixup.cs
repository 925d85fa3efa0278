using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Classes
{
	/// <summary>
	/// A component reference read from a stream ("Associate = eDataSet") that is set once the component it
	/// names exists: at the end of the stream, or, for a name of another root ("Form2.Edit1"), when that
	/// root has been loaded (Unit.GlobalFixupList).
	/// </summary>
	public class TPropFixup
	{
		internal MarshalByRefObject FInstance;
		internal Component FInstanceRoot;
		internal MemberInfo FPropInfo;
		internal string FRootName;
		internal string FName;

		public TPropFixup(MarshalByRefObject Instance, Component InstanceRoot, MemberInfo PropInfo, [In] string RootName, [In] string Name)
		{
			FInstance = Instance;
			FInstanceRoot = InstanceRoot;
			FPropInfo = PropInfo;
			FRootName = RootName;
			FName = Name;
		}

		/// <summary>Splits a dotted name into the name of its root and the path within it; false when the name has no root part.</summary>
		public bool MakeGlobalReference()
		{
			// A name with no dot, or one that starts with a dot (Dot is 0), has no root part and
			// stays local. Example: "Form2.Edit1" gives FRootName "Form2" and FName "Edit1".
			int Dot = FName == null ? -1 : FName.IndexOf('.');
			if (Dot <= 0)
				return false;
			FRootName = FName.Substring(0, Dot);
			FName = FName.Substring(Dot + 1);
			// Once the reference goes global, the instance root is flagged as still holding
			// unresolved references.
			if (FInstanceRoot != null)
				TComponentHelper.set_FComponentState(FInstanceRoot, TComponentHelper.get_FComponentState(FInstanceRoot) | TComponentState.csFixups);
			return true;
		}

		/// <summary>Sets the property to the component found; nothing is set when none was found.</summary>
		public virtual void ResolveReference(object Reference)
		{
			// A null reference leaves the property at whatever value it had.
			if (Reference != null)
				Elrevia.Vcl.TypInfo.Unit.SetObjectProp(FInstance, FPropInfo, Reference, true);
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		static TPropFixup()
		{
			// Runs Unit's static initialization before the first fixup is made.
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}

	/// <summary>A reference to a component read into an interface-typed property.</summary>
	public class TPropIntfFixup : TPropFixup
	{
		public TPropIntfFixup(MarshalByRefObject Instance, Component InstanceRoot, MemberInfo PropInfo, [In] string RootName, [In] string Name)
			: base(Instance, InstanceRoot, PropInfo, RootName, Name)
		{
		}

		public override void ResolveReference(object Reference)
		{
			Type IntfType = (FPropInfo as PropertyInfo).PropertyType;
			// The property is set only when the found object implements its interface type. Any
			// other object, like null, leaves the property unchanged.
			if (Reference != null && IntfType.IsInstanceOfType(Reference))
				Elrevia.Vcl.TypInfo.Unit.SetObjectProp(FInstance, FPropInfo, Reference, false);
		}
	}

	// The records TReader, TWriter and TDataModule pass to their local helper routines.

	/// <summary>TReader.ReadProperty's locals.</summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct TReadPropertyLocals
	{
		public MarshalByRefObject AInstance;
		public string PropPath;
	}

	/// <summary>TReader.ReadPropValue's locals.</summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct TReadPropValueLocals
	{
		public MemberInfo PropInfo;
		public MarshalByRefObject Instance;
	}

	/// <summary>TReader's constants.</summary>
	internal static class TReaderConsts
	{
		/// <summary>
		/// The empty method used to clear a method property read as nil.
		/// </summary>
		public static readonly TMethod NilMethod = new TMethod();
	}

	/// <summary>TReader.ReadComponent's locals.</summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct TReadComponentLocals
	{
		public Component Component;
		public TFilerFlags Flags;
		public string CompClass;
		public string CompName;
		/// <summary>
		/// Helpers take these locals by ref, so when a helper sets or clears Result, ReadComponent
		/// continues with that value.
		/// </summary>
		public Component Result;
		public Component[] SubComponents;
	}

	/// <summary>TReader.CopyValue's locals.</summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct TCopyValueLocals
	{
		public TWriter Writer;
	}

	/// <summary>TWriter.WriteProperty's locals.</summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct TWritePropertyLocals
	{
		public MemberInfo PropInfo;
		public MarshalByRefObject Instance;
		public bool AncestorValid;
		public Type PropType;
	}

	/// <summary>TDataModule.DefineProperties' locals.</summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct TDataModuleDefinePropertiesLocals
	{
		public TDataModule Ancestor;
	}

	/// <summary>Marks TDataModule's constructor that creates the module without reading its resource (never instantiated).</summary>
	public sealed class TCreateNewMarker
	{
		private TCreateNewMarker()
		{
		}
	}
}
