/*
 * Defines the exception type for tree view errors, together with a nested metaclass object that
 * stands for the type itself and builds instances through three `__n44d8890f883820620ec58307`
 * overloads, one matching each public constructor. The static constructors force the unit's class
 * initialization to run before the type is used. `CreateFmt`, `Free`, `ClassType` and `ClassName`
 * pass the call on to the shared helpers, with `this` or the metaclass as the subject.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.ComCtrls
{
	public class ETreeViewError : Exception
	{
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaClass : Elrevia.Delphi.System.TMetaClass
		{
			/// <summary>
			/// Single shared metaclass object, set once by the static constructor below.
			/// </summary>
			public static ETreeViewError.MetaClass Instance;
			public MetaClass()
			{
				FInstanceTypeHandle = typeof(ETreeViewError).TypeHandle;
			}
			static MetaClass()
			{
				Instance = new ETreeViewError.MetaClass();
				// Runs the exception type's own static constructor after `Instance` is assigned,
				// so that the unit initialization has also run.
				RuntimeHelpers.RunClassConstructor(typeof(ETreeViewError).TypeHandle);
			}
			public virtual object __n44d8890f883820620ec58307()
			{
				return new ETreeViewError();
			}
			public virtual object __n44d8890f883820620ec58307(string message)
			{
				return new ETreeViewError(message);
			}
			public virtual object __n44d8890f883820620ec58307(string message, Exception innerException)
			{
				return new ETreeViewError(message, innerException);
			}
		}
		/// <summary>
		/// `Self` picks the metaclass, which the helper uses to decide which exception type to
		/// build from the formatted message.
		/// </summary>
		public static Exception CreateFmt(ETreeViewError.MetaClass Self, [In] string Msg, [In] params object[] Args)
		{
			return Elrevia.Vcl.SysUtils.ExceptionHelper.CreateFmt(Self, Msg, Args);
		}
		public void Free()
		{
			Elrevia.Delphi.System.TObjectHelper.Free(this);
		}
		[return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
		public Elrevia.Delphi.System.TMetaClass ClassType()
		{
			return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
		}
		public static string ClassName(ETreeViewError.MetaClass Self)
		{
			return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
		}
		static ETreeViewError()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		public ETreeViewError()
		{
		}
		public ETreeViewError(string message) : base(message)
		{
		}
		public ETreeViewError(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
