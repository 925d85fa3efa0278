/*
 * Value type packing a message number with its two parameter values; TCMDockNotification stores
 * one boxed in its WObject slot.
 */
namespace Elrevia.Vcl.Controls {

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
public struct TDockNotifyRec {

	// -- PUBLIC INSTANCE FIELDS --
	public uint ClientMsg;

	public int MsgWParam;

	public int MsgLParam;

	//class constructor
	static TDockNotifyRec() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
}
}
