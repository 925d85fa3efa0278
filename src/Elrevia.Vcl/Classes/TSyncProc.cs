/*
 * Value type grouping a TSynchronizeRecord with a Queued flag and a ManualResetEvent signal;
 * touching the type first runs Unit's static constructor.
 */
namespace Elrevia.Vcl.Classes {

using System.Threading;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
internal struct TSyncProc {

	// -- PUBLIC INSTANCE FIELDS --
	public TSynchronizeRecord SyncRec;

	public bool Queued;

	public System.Threading.ManualResetEvent Signal;

	//class constructor
	static TSyncProc() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
}
}
