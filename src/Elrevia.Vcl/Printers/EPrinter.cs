/*
 * Exception type for printer errors, carrying a metaclass so it can be created and queried in the
 * class-based style used across this code. The metaclass singleton exposes factory methods
 * matching the three constructors. The static CreateFmt, CreateHelp and CreateFmtHelp pass that
 * metaclass, the message and any format arguments or help context to ExceptionHelper, and return
 * whatever exception it builds. The remaining instance and class members forward to
 * ExceptionHelper or TObjectHelper, and the static constructor makes sure the Printers unit is
 * initialised first.
 */
using Elrevia.Vcl.SysUtils;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Elrevia.Vcl.Printers
{
	public class EPrinter : Exception
	{
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaEPrinter : Elrevia.Delphi.System.TMetaClass
		{
			/// <summary>
			/// Set once by the static constructor, which then also triggers EPrinter's own static
			/// constructor.
			/// </summary>
			public new static Elrevia.Vcl.Printers.EPrinter.MetaEPrinter Instance;
			public MetaEPrinter()
			{
				FInstanceTypeHandle = typeof (Elrevia.Vcl.Printers.EPrinter).TypeHandle;
			}
			static MetaEPrinter()
			{
				Instance = new Elrevia.Vcl.Printers.EPrinter.MetaEPrinter();
				RuntimeHelpers.RunClassConstructor(typeof (Elrevia.Vcl.Printers.EPrinter).TypeHandle);
			}
			/// <summary>
			/// Factories mirroring the public constructors: no message, a message, or a message
			/// with an inner exception.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
				return new Elrevia.Vcl.Printers.EPrinter();
			}
			public virtual object __n44d8890f883820620ec58307(string message)
			{
				return new Elrevia.Vcl.Printers.EPrinter(message);
			}
			public virtual object __n44d8890f883820620ec58307(string message, Exception innerException)
			{
				return new Elrevia.Vcl.Printers.EPrinter(message, innerException);
			}
		}
		/// <summary>
		/// Msg is a format pattern and Args fill it; the help overloads also attach AHelpContext.
		/// </summary>
		public static Exception CreateFmt(Elrevia.Vcl.Printers.EPrinter.MetaEPrinter Self, [In] string Msg, [In] params object[] Args)
		{
			return Elrevia.Vcl.SysUtils.ExceptionHelper.CreateFmt(Self, Msg, Args);
		}
		public static Exception CreateHelp(Elrevia.Vcl.Printers.EPrinter.MetaEPrinter Self, [In] string Msg, int AHelpContext)
		{
			return Elrevia.Vcl.SysUtils.ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
		}
		public static Exception CreateFmtHelp(Elrevia.Vcl.Printers.EPrinter.MetaEPrinter Self, [In] string Msg, [In] object[] Args, int AHelpContext)
		{
			return Elrevia.Vcl.SysUtils.ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);
		}
		/// <summary>
		/// Forwards to ExceptionHelper with this instance.
		/// </summary>
		public int HResult()
		{
			return Elrevia.Vcl.SysUtils.ExceptionHelper.HResult(this);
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
		/// Class queries take the metaclass as Self, not an instance.
		/// </summary>
		public static string ClassName(Elrevia.Vcl.Printers.EPrinter.MetaEPrinter Self)
		{
			return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
		}
		public static bool ClassNameIs(Elrevia.Vcl.Printers.EPrinter.MetaEPrinter Self, [In] string Name)
		{
			return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
		}
		[return: Elrevia.Delphi.System.TAliasType(typeof (Elrevia.Delphi.System.TMetaClass))]
		public static Elrevia.Delphi.System.TMetaClass ClassParent(Elrevia.Vcl.Printers.EPrinter.MetaEPrinter Self)
		{
			return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
		}
		public static System.Type ClassInfo(Elrevia.Vcl.Printers.EPrinter.MetaEPrinter Self)
		{
			return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
		}
		public static bool InheritsFrom(Elrevia.Vcl.Printers.EPrinter.MetaEPrinter Self, Elrevia.Delphi.System.TMetaClass AClass)
		{
			return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
		}
		public static System.Reflection.MemberInfo MethodAddress(Elrevia.Vcl.Printers.EPrinter.MetaEPrinter Self, [In] string AName)
		{
			return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
		}
		public static string MethodName(Elrevia.Vcl.Printers.EPrinter.MetaEPrinter Self, System.Reflection.MemberInfo ACode)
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
		/// <summary>
		/// Forces the Printers unit's static initialisation before this type is used.
		/// </summary>
		static EPrinter()
		{
			RuntimeHelpers.RunClassConstructor(typeof (Elrevia.Vcl.Printers.Unit).TypeHandle);
		}
		public EPrinter()
		{
		}
		public EPrinter(string message) : base(message)
		{
		}
		public EPrinter(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
