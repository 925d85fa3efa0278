/*
 * Declares sequential, byte-packed structures laid out like the Win32 LVITEM, LVFINDINFO and
 * LVCOLUMN records passed to CommCtrl calls. In each, mask or flags tells the control which
 * members to read or fill.
 */
using System;
using System.Runtime.InteropServices;
using TPoint = Elrevia.Vcl.Types.TPoint;

namespace Elrevia.Vcl.CommCtrl
{

/// <summary>
/// Field order must stay as written, because Sequential layout maps it directly onto the native
/// record.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
public struct tagLVITEM
{
	public uint mask;
	public int iItem;
	public int iSubItem;
	public uint state;
	public uint stateMask;
	public IntPtr pszText;
	public int cchTextMax;
	public int iImage;
	/// <summary>
	/// Declared as a 32-bit int.
	/// </summary>
	public int lParam;
	public int iIndent;
	static tagLVITEM()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
public struct tagLVFINDINFO
{
	public uint flags;
	public IntPtr psz;
	public int lParam;
	public TPoint pt;
	public uint vkDirection;
	static tagLVFINDINFO()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
public struct tagLVCOLUMN
{
	public uint mask;
	public int fmt;
	public int cx;
	public IntPtr pszText;
	public int cchTextMax;
	public int iSubItem;
	public int iImage;
	public int iOrder;
	static tagLVCOLUMN()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
	}
}

}
