/*
 * Holds a handle field and a window-procedure field, and forwards the usual object services to
 * TObjectHelper: freeing, class name and ancestry queries, method and field lookup, and message
 * dispatch. The nested MetaClass serves as the runtime class reference. Its static constructor
 * creates the shared Instance and then runs the outer class's static constructor, which in turn
 * runs Unit's.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.ComCtrls;
using Elrevia.Vcl.ExtCtrls;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Types;
namespace Elrevia.Vcl.Forms
{
	public class TApplicationResources
	{
		internal uint FHandle;
		internal TFNWndProc FObjectInstance;
		public void Free() => TObjectHelper.Free(this);
		[return: TAliasType(typeof(TClass))]
		public Elrevia.Delphi.System.TMetaClass ClassType() => TObjectHelper.ClassType(this);
		/// <summary>
		/// The class-level queries are static and take the metaclass as Self, so they work without
		/// an instance, for example ClassName(TApplicationResources.MetaClass.Instance).
		/// </summary>
		public static string ClassName(MetaClass Self) => TObjectHelper.ClassName(Self);
		public static bool ClassNameIs(MetaClass Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);
		[return: TAliasType(typeof(TClass))]
		public static Elrevia.Delphi.System.TMetaClass ClassParent(MetaClass Self) => TObjectHelper.ClassParent(Self);
		public static System.Type ClassInfo(MetaClass Self) => TObjectHelper.ClassInfo(Self);
		public static bool InheritsFrom(MetaClass Self, Elrevia.Delphi.System.TMetaClass AClass) => TObjectHelper.InheritsFrom(Self, AClass);
		public static System.Reflection.MemberInfo MethodAddress(MetaClass Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);
		public static string MethodName(MetaClass Self, System.Reflection.MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);
		public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);
		public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);
		static TApplicationResources() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		public TApplicationResources()
		{
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaClass : Elrevia.Delphi.System.TMetaClass
		{
			public static TApplicationResources.MetaClass Instance;
			public MetaClass() => FInstanceTypeHandle = typeof(TApplicationResources).TypeHandle;
			static MetaClass()
			{
				Instance = new TApplicationResources.MetaClass();
				// Instance is assigned before the outer static constructor runs, so any code
				// reached from there already sees a non-null Instance.
				RuntimeHelpers.RunClassConstructor(typeof(TApplicationResources).TypeHandle);
			}

			/// <summary>
			/// This factory is virtual so that derived metaclasses can return their own type. Here
			/// it builds a fresh TApplicationResources with the parameterless constructor.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307() => new TApplicationResources();
		}
	}
}
