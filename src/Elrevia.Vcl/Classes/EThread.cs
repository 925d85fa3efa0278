/*
 * Defines an exception class whose Delphi-style object members forward to ExceptionHelper or
 * TObjectHelper, and a nested metaclass that stands in for a class reference. Reading
 * MetaEThread.Instance runs the metaclass's static constructor. That constructor creates the
 * singleton and then forces EThread's static constructor, which in turn forces Unit's. The
 * metaclass's factory overloads match the three EThread constructors one to one, so code that
 * holds only the metaclass can still create the exception.
 */
namespace Elrevia.Vcl.Classes {

using System.Runtime.InteropServices;
using Elrevia.Vcl.SysUtils;
using Elrevia.Delphi.System;

public class EThread : System.Exception {

	// -- PUBLIC STATIC METHODS --
	public static System.Exception CreateFmt(MetaEThread Self, [In] string Msg, [In] params object[] Args) => Elrevia.Vcl.SysUtils.ExceptionHelper.CreateFmt(Self, Msg, Args);

	/// <summary>
	/// Receives the metaclass as Self in place of a class reference, and passes the message and
	/// AHelpContext through unchanged.
	/// </summary>
	public static System.Exception CreateHelp(MetaEThread Self, [In] string Msg, int AHelpContext) => Elrevia.Vcl.SysUtils.ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);

	public static System.Exception CreateFmtHelp(MetaEThread Self, [In] string Msg, [In] object[] Args, int AHelpContext) => Elrevia.Vcl.SysUtils.ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);



	// -- PUBLIC INSTANCE METHODS --
	public int HResult() => Elrevia.Vcl.SysUtils.ExceptionHelper.HResult(this);

	public void Free() => TObjectHelper.Free(this);


	// -- PUBLIC INSTANCE METHODS --
	[return: TAliasType(typeof(TClass))]
	public TMetaClass ClassType() => TObjectHelper.ClassType(this);



	// -- PUBLIC CLASS METHODS --
	public static string ClassName(MetaEThread Self) => TObjectHelper.ClassName(Self);

	/// <summary>
	/// The class-level queries take a MetaEThread as Self, so callers pass MetaEThread.Instance
	/// rather than an EThread object.
	/// </summary>
	public static bool ClassNameIs(MetaEThread Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);

	[return: TAliasType(typeof(TClass))]
	public static TMetaClass ClassParent(MetaEThread Self) => TObjectHelper.ClassParent(Self);

	public static System.Type ClassInfo(MetaEThread Self) => TObjectHelper.ClassInfo(Self);

	public static bool InheritsFrom(MetaEThread Self, TMetaClass AClass) => TObjectHelper.InheritsFrom(Self, AClass);

	public static System.Reflection.MemberInfo MethodAddress(MetaEThread Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);

	public static string MethodName(MetaEThread Self, System.Reflection.MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);



	// -- PUBLIC INSTANCE METHODS --
	public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);

	/// <summary>
	/// Message is passed by ref, so whatever TObjectHelper.Dispatch does to it is visible to the
	/// caller.
	/// </summary>
	public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);


	// -- PRIVATE CLASS METHODS --

	//class constructor
	static EThread() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);



	// -- PUBLIC INSTANCE CONSTRUCTORS/DESTRUCTORS --
	public EThread() {
	}

	public EThread(string message) : base(message) {
	}

	public EThread(string message, System.Exception innerException) : base(message, innerException) {
	}


	// -- PUBLIC INSTANCE METAINFO FOR CLASS ETHREAD --
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.CLSCompliant(false)]
	public class MetaEThread : TMetaClass {

		/// <summary>
		/// Only the static constructor below assigns this singleton, and reading it is what
		/// triggers that constructor.
		/// </summary>
		public static EThread.MetaEThread Instance;

		/// <summary>
		/// Ties this metaclass to the exception type by storing EThread's type handle in the
		/// inherited FInstanceTypeHandle.
		/// </summary>
		public MetaEThread() => FInstanceTypeHandle = typeof(EThread).TypeHandle;

		//class constructor - lazy loading
		static MetaEThread() {
			Instance = new EThread.MetaEThread();
			// Runs after Instance is assigned, so EThread's static initialization, and through it
			// Unit's, finishes before the first use of the metaclass returns.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EThread).TypeHandle);
		}
		/// <summary>
		/// The factories are virtual so a derived metaclass can override them to build its own
		/// type; each calls the EThread constructor with the same parameters.
		/// </summary>
		public virtual object __n44d8890f883820620ec58307() => new EThread();
		public virtual object __n44d8890f883820620ec58307(string message) => new EThread(message);
		public virtual object __n44d8890f883820620ec58307(string message, System.Exception innerException) => new EThread(message, innerException);
	}
}
}
