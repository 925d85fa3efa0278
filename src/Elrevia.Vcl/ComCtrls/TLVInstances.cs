/*
 * Stores two window-procedure delegates, one for an edit control and one for a header. Each is
 * held in a single field with synchronized get and set methods. Each is also exposed as an event
 * whose add replaces the stored delegate and whose remove clears it only when the same delegate is
 * passed, so at most one handler is kept per slot. The other members forward class-information
 * requests to TObjectHelper, and MetaTLVInstances supplies the metaclass and a parameterless
 * factory.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Resources;
using Elrevia.Vcl.Windows;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.ComCtrls
{
	public class TLVInstances
	{
		internal TFNWndProc FEditInstance;
		internal TFNWndProc FHeaderInstance;

		/// <summary>
		/// Synchronized methods lock on this instance, so reads and writes of either field exclude
		/// each other and exclude the event accessors.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TFNWndProc get_EditInstance() => FEditInstance;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_EditInstance(TFNWndProc Value) => FEditInstance = Value;

		[Browsable(false)]
		public event TFNWndProc EditInstance
		{
			// Adding does not combine delegates: a second add overwrites the first, and adding
			// null clears the slot.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_EditInstance(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				// The comparison is by reference on the delegate object, so an equal but distinct
				// delegate instance leaves the stored one in place.
				if ((object)get_EditInstance() == (object)value)
					set_EditInstance(null);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TFNWndProc get_HeaderInstance() => FHeaderInstance;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_HeaderInstance(TFNWndProc Value) => FHeaderInstance = Value;

		/// <summary>
		/// Follows the same single-slot rule as EditInstance, applied to FHeaderInstance.
		/// </summary>
		[Browsable(false)]
		public event TFNWndProc HeaderInstance
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_HeaderInstance(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_HeaderInstance() == (object)value)
					set_HeaderInstance(null);
			}
		}

		public void Free() => TObjectHelper.Free(this);

		[return:TAliasType(typeof(TClass))]
		public Elrevia.Delphi.System.TMetaClass ClassType() => TObjectHelper.ClassType(this);

		public static string ClassName(MetaTLVInstances Self) => TObjectHelper.ClassName(Self);

		public static bool ClassNameIs(MetaTLVInstances Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);

		[return:TAliasType(typeof(TClass))]
		public static Elrevia.Delphi.System.TMetaClass ClassParent(MetaTLVInstances Self) => TObjectHelper.ClassParent(Self);

		public static System.Type ClassInfo(MetaTLVInstances Self) => TObjectHelper.ClassInfo(Self);

		public static bool InheritsFrom(MetaTLVInstances Self, Elrevia.Delphi.System.TMetaClass AClass) => TObjectHelper.InheritsFrom(Self, AClass);

		public static MemberInfo MethodAddress(MetaTLVInstances Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);

		public static string MethodName(MetaTLVInstances Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);

		public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);

		public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);

		static TLVInstances() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		public TLVInstances()
		{
		}

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTLVInstances : Elrevia.Delphi.System.TMetaClass
		{
			public static TLVInstances.MetaTLVInstances Instance = new MetaTLVInstances();

			public MetaTLVInstances() => FInstanceTypeHandle = typeof(TLVInstances).TypeHandle;

			static MetaTLVInstances() => RuntimeHelpers.RunClassConstructor(typeof(TLVInstances).TypeHandle);

			public virtual object __n44d8890f883820620ec58307() => new TLVInstances();
		}
	}
}
