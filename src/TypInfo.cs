/*
 * Defines an exception type derived from EMethodPropertyError, plus a nested metaclass that
 * records its type handle and parent metaclass and builds new instances. Static constructors
 * chain: the metaclass creates its shared Instance and then forces the exception's class
 * constructor, which in turn forces Unit's class constructor to run.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.SysConst;

namespace Elrevia.Vcl.TypInfo
{
	//============================================================
	//	Class:  EMethodPropertyAccessError

	//============================================================

	public class EMethodPropertyAccessError : EMethodPropertyError
	{
		static EMethodPropertyAccessError()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
		}

		public EMethodPropertyAccessError()
		{
		}

		public EMethodPropertyAccessError(string message) : base(message)
		{
		}

		public EMethodPropertyAccessError(string message, Exception innerException) : base(message, innerException)
		{
		}

		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaEMethodPropertyAccessError : EMethodPropertyError.MetaEMethodPropertyError
		{
			public static EMethodPropertyAccessError.MetaEMethodPropertyAccessError Instance;

			public MetaEMethodPropertyAccessError()
			{
				FInstanceTypeHandle = typeof(Elrevia.Vcl.TypInfo.EMethodPropertyAccessError).TypeHandle;
				// Reading the parent's Instance runs that metaclass's static constructor first, so
				// the parent link is set rather than null.
				FClassParent = EMethodPropertyError.MetaEMethodPropertyError.Instance;
			}

			static MetaEMethodPropertyAccessError()
			{
				// Instance is assigned before the exception's class constructor is forced, so it
				// is already set while that constructor runs.
				Instance = new EMethodPropertyAccessError.MetaEMethodPropertyAccessError();
				RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.EMethodPropertyAccessError).TypeHandle);
			}

			/// <summary>
			/// Each overload returns a new EMethodPropertyAccessError through the matching
			/// constructor, passing message and inner exception through unchanged.
			/// </summary>
			public override object __n44d8890f883820620ec58307()
			{
				return new Elrevia.Vcl.TypInfo.EMethodPropertyAccessError();
			}

			public override object __n44d8890f883820620ec58307(string message)
			{
				return new Elrevia.Vcl.TypInfo.EMethodPropertyAccessError(message);
			}

			public override object __n44d8890f883820620ec58307(string message, Exception innerException)
			{
				return new Elrevia.Vcl.TypInfo.EMethodPropertyAccessError(message, innerException);
			}
		}
	}
}
