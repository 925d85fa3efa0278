/*
 * Value type holding an untyped thread reference, a TThreadMethod and an untyped exception slot;
 * loading it first initializes Unit.
 */
namespace Elrevia.Vcl.Classes {

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
public struct TSynchronizeRecord {

	// -- PUBLIC INSTANCE FIELDS --
	public object FThread;

	public TThreadMethod FMethod;

	public object FSynchronizeException;

	//class constructor
	static TSynchronizeRecord() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
}
}
