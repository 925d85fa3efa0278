using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Types;

namespace Elrevia.Vcl.Windows
{
	/// <summary>Native record PAINTSTRUCT (BeginPaint / EndPaint).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct tagPAINTSTRUCT
	{
		public uint hdc;
		public LongBool fErase;
		public TRect rcPaint;
		public LongBool fRestore;
		public LongBool fIncUpdate;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
		public byte[] rgbReserved;

		/// <summary>Allocates the fixed-size array member.</summary>
		public void __Initialize__()
		{
			rgbReserved = new byte[32];
		}
	}

	/// <summary>
	/// Native record WNDCLASS as RegisterClass takes it: the window procedure as a delegate and
	/// the names as strings. TWndClassInfo is the raw form GetClassInfo fills (pointers).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
	public struct tagWNDCLASS
	{
		public uint style;
		public TFNWndProc lpfnWndProc;
		public int cbClsExtra;
		public int cbWndExtra;
		public int hInstance;
		public uint hIcon;
		public uint hCursor;
		public uint hbrBackground;
		public string lpszMenuName;
		public string lpszClassName;
	}

	/// <summary>Native record CLIENTCREATESTRUCT (creation data of an MDI client window).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct tagCLIENTCREATESTRUCT
	{
		public int hWindowMenu;
		public uint idFirstChild;
	}

	/// <summary>Native record MINMAXINFO (WM_GETMINMAXINFO).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct tagMINMAXINFO
	{
		public TPoint ptReserved;
		public TPoint ptMaxSize;
		public TPoint ptMaxPosition;
		public TPoint ptMinTrackSize;
		public TPoint ptMaxTrackSize;
	}

	/// <summary>Native record DELETEITEMSTRUCT (WM_DELETEITEM).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct tagDELETEITEMSTRUCT
	{
		public uint CtlType;
		public uint CtlID;
		public uint itemID;
		public uint hwndItem;
		public int itemData;
	}

	/// <summary>Native record COMPAREITEMSTRUCT (WM_COMPAREITEM).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct tagCOMPAREITEMSTRUCT
	{
		public uint CtlType;
		public uint CtlID;
		public uint hwndItem;
		public uint itemID1;
		public int itemData1;
		public uint itemID2;
		public int itemData2;
		public uint dwLocaleId;
	}
}
