/*
 * Win32 ANIMATIONINFO layout with 1-byte packing; its two 4-byte fields make it 8 bytes, the value
 * cbSize is expected to hold.
 */
namespace Elrevia.Vcl.Windows {

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public struct tagANIMATIONINFO {

	// -- PUBLIC INSTANCE FIELDS --
	public uint cbSize;

	public int iMinAnimate;

	//class constructor
	static tagANIMATIONINFO() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
}
}
