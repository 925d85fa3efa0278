/*
 * Holds the icon layout settings of a TCustomListView: arrangement, automatic arranging and text
 * wrapping. Each setter compares the new value with the current one. Only when they differ does it
 * store the value and call RecreateWnd on the owning list view, so the control's window is rebuilt
 * with the new setting. The persistence and class-information members forward to TPersistentHelper
 * and TObjectHelper with this object or its metaclass. MetaTIconOptions supplies the metaclass and
 * a factory that builds an instance for a given list view.
 */
using Elrevia.Vcl.ComStrs;
using Elrevia.Delphi.System;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Resources;

namespace Elrevia.Vcl.ComCtrls
{
	public class TIconOptions : MarshalByRefObject, Elrevia.Vcl.Classes.IPersistentVirtuals
	{
		internal TCustomListView FListView;
		internal TIconArrangement FArrangement;
		internal bool FAutoArrange;
		internal bool FWrapText;


		/// <summary>
		/// Equal values return without touching the list view, so assigning the current value never
		/// recreates its window.
		/// </summary>
		internal void SetArrangement(TIconArrangement Value)
		{
			if (Value != Arrangement)
			{
				FArrangement = Value;
				FListView.RecreateWnd();
			}
		}

		internal void SetAutoArrange(bool Value)
		{
			if (Value != AutoArrange)
			{
				FAutoArrange = Value;
				FListView.RecreateWnd();
			}
		}

		internal void SetWrapText(bool Value)
		{
			if (Value != WrapText)
			{
				FWrapText = Value;
				FListView.RecreateWnd();
			}
		}

		/// <summary>
		/// The owner check runs after TPersistentHelper.Create and before any field is set; a null
		/// owner raises an exception with the sInvalidOwner resource text.
		/// </summary>
		public TIconOptions(TCustomListView AOwner)
		{
			Elrevia.Vcl.Classes.TPersistentHelper.Create(this);
			if ((object)AOwner == null) throw new System.Exception(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.ComStrs.Unit), "Elrevia.Vcl.ComStrs:sInvalidOwner"));
			// FListView must be set before the property assignments below, because each setter
			// that sees a change calls FListView.RecreateWnd.
			FListView = AOwner;
			Arrangement = TIconArrangement.iaTop;
			AutoArrange = false;
			// FWrapText starts false, so this assignment differs from it and triggers one
			// RecreateWnd during construction; AutoArrange = false matches the default and does
			// nothing.
			WrapText = true;
		}

		[Browsable(true)]
		[DefaultValue((short)0)]
		public TIconArrangement Arrangement
		{
			get => FArrangement;
			set => SetArrangement(value);
		}

		[DefaultValue((short)0)]
		[Browsable(true)]
		public bool AutoArrange
		{
			get => FAutoArrange;
			set => SetAutoArrange(value);
		}

		[Browsable(true)]
		[DefaultValue((short)(-1))]
		public bool WrapText
		{
			get => FWrapText;
			set => SetWrapText(value);
		}

		protected internal virtual void AssignTo(MarshalByRefObject Dest) => Elrevia.Vcl.Classes.TPersistentHelper.AssignTo(this, Dest);

		/// <summary>
		/// These explicit interface implementations route IPersistentVirtuals calls to the virtual
		/// methods, so overrides in subclasses are also reached through the interface.
		/// </summary>
		void Elrevia.Vcl.Classes.IPersistentVirtuals.AssignTo(MarshalByRefObject Dest)
		{
			AssignTo(Dest);
		}

		protected internal virtual void DefineProperties(Elrevia.Vcl.Classes.TFiler Filer) => Elrevia.Vcl.Classes.TPersistentHelper.DefineProperties(this, Filer);

		void Elrevia.Vcl.Classes.IPersistentVirtuals.DefineProperties(Elrevia.Vcl.Classes.TFiler Filer)
		{
			DefineProperties(Filer);
		}

		/// <summary>
		/// The owner is resolved by TPersistentHelper, not read from FListView.
		/// </summary>
		protected internal virtual MarshalByRefObject GetOwner() => Elrevia.Vcl.Classes.TPersistentHelper.GetOwner(this);

		MarshalByRefObject Elrevia.Vcl.Classes.IPersistentVirtuals.GetOwner()
		{
			return GetOwner();
		}

		public virtual void Assign(MarshalByRefObject Source) => Elrevia.Vcl.Classes.TPersistentHelper.Assign(this, Source);

		public virtual string GetNamePath() => Elrevia.Vcl.Classes.TPersistentHelper.GetNamePath(this);

		public virtual Elrevia.Vcl.Classes.IDesignerNotify GetRootDesigner() => Elrevia.Vcl.Classes.TPersistentHelper.GetRootDesigner(this);

		public void Free() => TObjectHelper.Free(this);

		[return:TAliasType(typeof(TClass))]
		public Elrevia.Delphi.System.TMetaClass ClassType() => TObjectHelper.ClassType(this);

		public static string ClassName(MetaTIconOptions Self) => TObjectHelper.ClassName(Self);

		public static bool ClassNameIs(MetaTIconOptions Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);

		[return:TAliasType(typeof(TClass))]
		public static Elrevia.Delphi.System.TMetaClass ClassParent(MetaTIconOptions Self) => TObjectHelper.ClassParent(Self);

		public static System.Type ClassInfo(MetaTIconOptions Self) => TObjectHelper.ClassInfo(Self);

		public static bool InheritsFrom(MetaTIconOptions Self, Elrevia.Delphi.System.TMetaClass AClass) => TObjectHelper.InheritsFrom(Self, AClass);

		public static System.Reflection.MemberInfo MethodAddress(MetaTIconOptions Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);

		public static string MethodName(MetaTIconOptions Self, System.Reflection.MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);

		public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);

		public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);

		static TIconOptions() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaTIconOptions : Elrevia.Delphi.System.TMetaClass
		{
			public static TIconOptions.MetaTIconOptions Instance = new MetaTIconOptions();

			public MetaTIconOptions() => FInstanceTypeHandle = typeof(TIconOptions).TypeHandle;

			static MetaTIconOptions() => RuntimeHelpers.RunClassConstructor(typeof(TIconOptions).TypeHandle);

			public virtual object __n44d8890f883820620ec58307(TCustomListView AOwner) => new TIconOptions(AOwner);
		}
	}
}
