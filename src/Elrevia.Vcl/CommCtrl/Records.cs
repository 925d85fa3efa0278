using System;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.CommCtrl
{
	/// <summary>Native record TVITEM: a tree-view item (HTREEITEM and text are pointers).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
	public struct tagTVITEM
	{
		public uint mask;
		public IntPtr hItem;
		public uint state;
		public uint stateMask;
		public IntPtr pszText;
		public int cchTextMax;
		public int iImage;
		public int iSelectedImage;
		public int cChildren;
		public int lParam;
	}

	/// <summary>Native record TVINSERTSTRUCT (TVM_INSERTITEM).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
	public struct tagTVINSERTSTRUCT
	{
		public IntPtr hParent;
		public IntPtr hInsertAfter;
		public tagTVITEM item;
	}

	/// <summary>Native record TVHITTESTINFO (TVM_HITTEST).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct tagTVHITTESTINFO
	{
		public TPoint pt;
		public uint flags;
		public IntPtr hItem;
	}

	/// <summary>Native record TVSORTCB (TVM_SORTCHILDRENCB).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct tagTVSORTCB
	{
		public IntPtr hParent;
		public PFNTVCOMPARE lpfnCompare;
		public int lParam;
	}

	/// <summary>Native record NMTREEVIEW (tree-view notifications).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
	public struct tagNMTREEVIEW
	{
		public tagNMHDR hdr;
		public uint action;
		public tagTVITEM itemOld;
		public tagTVITEM itemNew;
		public TPoint ptDrag;
	}

	/// <summary>Native record TVDISPINFO (TVN_GETDISPINFO, label editing).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
	public struct tagTVDISPINFO
	{
		public tagNMHDR hdr;
		public tagTVITEM item;
	}

	/// <summary>Native record NMTVCUSTOMDRAW (NM_CUSTOMDRAW of a tree view).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct tagNMTVCUSTOMDRAW
	{
		public tagNMCUSTOMDRAWINFO nmcd;
		public uint clrText;
		public uint clrTextBk;
		public int iLevel;
	}

	/// <summary>Native record LVHITTESTINFO (LVM_HITTEST).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct tagLVHITTESTINFO
	{
		public TPoint pt;
		public uint flags;
		public int iItem;
		public int iSubItem;
	}

	/// <summary>Native record HDITEM: a header control item.</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
	public struct _HD_ITEM
	{
		public uint Mask;
		public int cxy;
		public IntPtr pszText;
		public uint hbm;
		public int cchTextMax;
		public int fmt;
		public int lParam;
		public int iImage;
		public int iOrder;
	}

	/// <summary>Native record HDHITTESTINFO (HDM_HITTEST).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct _HD_HITTESTINFO
	{
		public TPoint Point;
		public uint Flags;
		public int Item;
	}

	/// <summary>Native record NMHEADER (header notifications): PItem points to an HDITEM.</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct tagNMHEADER
	{
		public tagNMHDR Hdr;
		public int Item;
		public int Button;
		public IntPtr PItem;
	}

	/// <summary>Native record UDACCEL: an up-down acceleration step.</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct _UDACCEL
	{
		public uint nSec;
		public uint nInc;
	}

	/// <summary>Native record NMUPDOWN (UDN_DELTAPOS).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct _NM_UPDOWN
	{
		public tagNMHDR hdr;
		public int iPos;
		public int iDelta;
	}
}
