namespace Elrevia.Vcl.Controls {

using Elrevia.Delphi.System;
using System.Reflection;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Windows;

internal class TIntPtrToWndProc {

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
	public static string ClassName(ly Self) => TObjectHelper.ClassName(Self);

	public static bool ClassNameIs(ly Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);

	[return: TAliasType(typeof(TClass))]
	public static TMetaClass ClassParent(ly Self) => TObjectHelper.ClassParent(Self);

	public static System.Type ClassInfo(ly Self) => TObjectHelper.ClassInfo(Self);

	public static bool InheritsFrom(ly Self, TMetaClass AClass) => TObjectHelper.InheritsFrom(Self, AClass);

	public static System.Reflection.MemberInfo MethodAddress(ly Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);

	public static string MethodName(ly Self, System.Reflection.MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);



	// -- PUBLIC INSTANCE METHODS --
	public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);

	public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);


	// -- PRIVATE CLASS METHODS --

	//class constructor
	static TIntPtrToWndProc() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);


	// -- PUBLIC INSTANCE METAINFO FOR CLASS TINTPTRTOWNDPROC --
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.CLSCompliant(false)]
	protected internal class ly : TMetaClass {

		public static TIntPtrToWndProc.ly akz;

		public ly() => FInstanceTypeHandle = typeof(TIntPtrToWndProc).TypeHandle;

		//class constructor - lazy loading
		static ly() {
			akz = new TIntPtrToWndProc.ly();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TIntPtrToWndProc).TypeHandle);
		}
		public virtual object __n44d8890f883820620ec58307(System.IntPtr WndProc) => new TIntPtrToWndProc(WndProc);
	}
}
}
