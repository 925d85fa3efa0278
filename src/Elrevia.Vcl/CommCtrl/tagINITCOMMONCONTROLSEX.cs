/*
 * Win32 INITCOMMONCONTROLSEX layout, sequential with 1-byte packing, so its two uint fields
 * marshal as 8 bytes in declared order.
 */
namespace Elrevia.Vcl.CommCtrl {

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public struct tagINITCOMMONCONTROLSEX {

	// -- PUBLIC INSTANCE FIELDS --
	public uint dwSize;

	public uint dwICC;

	//class constructor
	static tagINITCOMMONCONTROLSEX() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
}
}
