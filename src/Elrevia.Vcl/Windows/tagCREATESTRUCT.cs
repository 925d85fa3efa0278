/*
 * Sequential, 1-byte-packed mirror of the native window-creation record that TWMNCCreate copies in
 * and out of LParam with Marshal, so the field order here is the native order.
 */
namespace Elrevia.Vcl.Windows {

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
public struct tagCREATESTRUCT {

	// -- PUBLIC INSTANCE FIELDS --
	public System.IntPtr lpCreateParams;

	public int hInstance;

	public uint hMenu;

	public uint hwndParent;

	public int cy;

	public int cx;

	public int y;

	public int x;

	public int style;

	/// <summary>
	/// LPTStr with CharSet.Auto lets the marshaller choose the platform's native string width for
	/// both name fields.
	/// </summary>
	[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)]
	public string lpszName;

	[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)]
	public string lpszClass;

	public uint dwExStyle;

	//class constructor
	static tagCREATESTRUCT() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
}
}
