using System;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Types;

namespace Elrevia.Vcl.Windows
{
	/// <summary>Native record BITMAP (GetObject of a bitmap).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct tagBITMAP
	{
		public int bmType;
		public int bmWidth;
		public int bmHeight;
		public int bmWidthBytes;
		public ushort bmPlanes;
		public ushort bmBitsPixel;
		public IntPtr bmBits;
	}

	/// <summary>Native record BITMAPINFOHEADER.</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct tagBITMAPINFOHEADER
	{
		/// <summary>
		/// Set to the record's size before handing it to GDI: 4+4+4+2+2+6×4 = 40 bytes.
		/// </summary>
		public uint biSize;
		public int biWidth;
		/// <summary>
		/// A positive height means rows run bottom-up; a negative one means top-down.
		/// </summary>
		public int biHeight;
		public ushort biPlanes;
		public ushort biBitCount;
		public uint biCompression;
		public uint biSizeImage;
		public int biXPelsPerMeter;
		public int biYPelsPerMeter;
		public uint biClrUsed;
		public uint biClrImportant;
	}

	/// <summary>Native record RGBQUAD: one colour table entry.</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct tagRGBQUAD
	{
		public byte rgbBlue;
		public byte rgbGreen;
		public byte rgbRed;
		public byte rgbReserved;
	}

	/// <summary>Native record BITMAPINFO: the header and the first colour table entry.</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct tagBITMAPINFO
	{
		public tagBITMAPINFOHEADER bmiHeader;
		/// <summary>
		/// Marshalled as exactly one entry. A default-constructed record leaves the array null
		/// until __Initialize__ allocates it.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public tagRGBQUAD[] bmiColors;

		/// <summary>Allocates the fixed-size array member.</summary>
		public void __Initialize__()
		{
			bmiColors = new tagRGBQUAD[1];
		}

		/// <summary>Gives array members left unallocated (by a bare unmarshalled copy) their fixed size.</summary>
		public void InitStringMemberTypes()
		{
			// An array that already exists is kept, so entries copied into it survive.
			if (bmiColors == null)
				bmiColors = new tagRGBQUAD[1];
		}
	}

	/// <summary>Native record DIBSECTION (GetObject of a DIB section).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct tagDIBSECTION
	{
		public tagBITMAP dsBm;
		public tagBITMAPINFOHEADER dsBmih;
		/// <summary>
		/// These are the red, green and blue masks used by BI_BITFIELDS bitmaps.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public uint[] dsBitfields;
		public uint dshSection;
		public uint dsOffset;

		/// <summary>Allocates the fixed-size array member.</summary>
		public void __Initialize__()
		{
			dsBitfields = new uint[3];
		}

		/// <summary>
		/// Gives this copy its own bit-field array (records copy by value): called on a fresh copy
		/// before it is changed, so that the original keeps its masks.
		/// </summary>
		public void UniqueBitfields()
		{
			// Arrays are references, so a copied record would otherwise share its masks with the
			// original. A null array becomes three zero masks.
			if (dsBitfields != null)
				dsBitfields = (uint[])dsBitfields.Clone();
			else
				dsBitfields = new uint[3];
		}
	}

	/// <summary>Native record ENHMETAHEADER.</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct tagENHMETAHEADER
	{
		public uint iType;
		public uint nSize;
		public TRect rclBounds;
		public TRect rclFrame;
		public uint dSignature;
		public uint nVersion;
		public uint nBytes;
		public uint nRecords;
		public ushort nHandles;
		public ushort sReserved;
		public uint nDescription;
		public uint offDescription;
		public uint nPalEntries;
		public TSize szlDevice;
		public TSize szlMillimeters;
		public uint cbPixelFormat;
		public uint offPixelFormat;
		public uint bOpenGL;
		public TSize szlMicrometers;
	}

	/// <summary>Native record METAFILEPICT (SetWinMetaFileBits).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct tagMETAFILEPICT
	{
		public int mm;
		public int xExt;
		public int yExt;
		public uint hMF;
	}

	/// <summary>Native record LOGBRUSH (CreateBrushIndirect).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct tagLOGBRUSH
	{
		public uint lbStyle;
		public uint lbColor;
		public int lbHatch;
	}

	/// <summary>Native record LOGPEN (CreatePenIndirect).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct tagLOGPEN
	{
		public uint lopnStyle;
		/// <summary>
		/// GDI reads only the x of this point as the pen width.
		/// </summary>
		public TPoint lopnWidth;
		public uint lopnColor;
	}

	/// <summary>Native record LOGPALETTE with room for 256 entries (CreatePalette).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TMaxLogPalette
	{
		public ushort palVersion;
		public ushort palNumEntries;
		/// <summary>
		/// There are 256 slots, but only the first palNumEntries are used. Each uint holds one
		/// 4-byte palette entry, so the record is 4 + 1024 = 1028 bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
		public uint[] palPalEntry;

		/// <summary>Allocates the fixed-size array member.</summary>
		public void __Initialize__()
		{
			palPalEntry = new uint[256];
		}
	}
}
