/*
 * Adapts a native window-procedure pointer into a managed object. WndProc passes its four
 * arguments, together with the stored pointer, to Unit.CallWindowProc and returns that call's
 * result. The other instance and class members forward to TObjectHelper, and the class-level ones
 * take the nested metaclass as Self. The metaclass is visible only inside the assembly and to
 * derived types, and it offers a single factory that builds an instance from an IntPtr.
 */
namespace Elrevia.Vcl.Controls {

using Elrevia.Delphi.System;
using System.Reflection;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Windows;

internal class TIntPtrToWndProc {

	/// <summary>
	/// Public and mutable, so reassigning it changes which procedure every later WndProc call
	/// reaches.
	/// </summary>
	public System.IntPtr FWndProc;



	// -- PUBLIC INSTANCE METHODS --
	public int WndProc([HWND] uint p1, uint p2, int p3, int p4) => Unit.CallWindowProc(FWndProc, p1, p2, p3, p4);



	// -- PUBLIC INSTANCE CONSTRUCTORS/DESTRUCTORS --
	public TIntPtrToWndProc(System.IntPtr WndProc) => FWndProc = WndProc;

	public void Free() => TObjectHelper.Free(this);


	// -- PUBLIC INSTANCE METHODS --
	[return: TAliasType(typeof(TClass))]
	public TMetaClass ClassType() => TObjectHelper.ClassType(this);



	// -- PUBLIC CLASS METHODS --
	public static string ClassName(MetaTIntPtrToWndProc Self) => TObjectHelper.ClassName(Self);

	/// <summary>
	/// Class-level queries take MetaTIntPtrToWndProc.Instance as Self instead of an object.
	/// </summary>
	public static bool ClassNameIs(MetaTIntPtrToWndProc Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);

	[return: TAliasType(typeof(TClass))]
	public static TMetaClass ClassParent(MetaTIntPtrToWndProc Self) => TObjectHelper.ClassParent(Self);

	public static System.Type ClassInfo(MetaTIntPtrToWndProc Self) => TObjectHelper.ClassInfo(Self);

	public static bool InheritsFrom(MetaTIntPtrToWndProc Self, TMetaClass AClass) => TObjectHelper.InheritsFrom(Self, AClass);

	public static System.Reflection.MemberInfo MethodAddress(MetaTIntPtrToWndProc Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);

	public static string MethodName(MetaTIntPtrToWndProc Self, System.Reflection.MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);



	// -- PUBLIC INSTANCE METHODS --
	public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);

	public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);


	// -- PRIVATE CLASS METHODS --

	//class constructor
	static TIntPtrToWndProc() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);


	// -- PUBLIC INSTANCE METAINFO FOR CLASS TINTPTRTOWNDPROC --
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.CLSCompliant(false)]
	protected internal class MetaTIntPtrToWndProc : TMetaClass {

		public static TIntPtrToWndProc.MetaTIntPtrToWndProc Instance;

		public MetaTIntPtrToWndProc() => FInstanceTypeHandle = typeof(TIntPtrToWndProc).TypeHandle;

		//class constructor - lazy loading
		static MetaTIntPtrToWndProc() {
			Instance = new TIntPtrToWndProc.MetaTIntPtrToWndProc();
			// Forces the wrapped class's static constructor, and through it Unit's, once the
			// singleton is in place.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TIntPtrToWndProc).TypeHandle);
		}
		/// <summary>
		/// Virtual so a derived metaclass can substitute its own construction.
		/// </summary>
		public virtual object __n44d8890f883820620ec58307(System.IntPtr WndProc) => new TIntPtrToWndProc(WndProc);
	}
}
}
