/*
 * Low-level GDI helpers behind the bitmap and font classes: they describe a bitmap as a DIB
 * header, copy a bitmap into a new DDB or DIB section of a chosen format, build a transparency
 * mask from a bitmap, and read a font handle back into font data. CopyBitmap drives the others: it
 * creates the target, gives a palettized DIB section its colour table through SetDIBSectionColors,
 * fills it, then blits the old picture into its top-left corner. CopyBitmap and CopyBitmapAsMask
 * delete their memory DCs and release the screen DC in finally blocks, and on failure delete the
 * bitmap they were building before rethrowing.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.Graphics
{
	/// <summary>The placeable (Aldus) header in front of a Windows metafile: key, bounds, units per inch, checksum.</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TMetafileHeader
	{
		/// <summary>
		/// Pack = 1 leaves no padding between fields, so with _SMALL_RECT holding four 16-bit
		/// values the struct spans 4+2+8+2+4+2 = 22 bytes.
		/// </summary>
		public uint Key;
		public short Handle;
		public _SMALL_RECT Box;
		public ushort Inch;
		public uint Reserved;
		public ushort CheckSum;
	}

	public partial class Unit
	{
		/// <summary>
		/// Aliases of TColor members, so code in Unit can name these colours without the enum
		/// prefix.
		/// </summary>
		public const TColor clBlack = TColor.clBlack;
		public const TColor clWhite = TColor.clWhite;
		public const TColor clNone = TColor.clNone;
		public const TColor clDefault = TColor.clDefault;
		public const TColor clBtnFace = TColor.clBtnFace;
		public const TColor clBtnShadow = TColor.clBtnShadow;
		public const TColor clBtnHighlight = TColor.clBtnHighlight;
		public const TColor clGrayText = TColor.clGrayText;
		public const TColor clHighlight = TColor.clHighlight;
		public const TColor clHighlightText = TColor.clHighlightText;
		public const TColor clMenu = TColor.clMenu;
		public const TColor clMenuText = TColor.clMenuText;
		public const TColor clWindow = TColor.clWindow;
		public const TColor clWindowText = TColor.clWindowText;

		/// <summary>
		/// WMFWord equals the low 16 bits of WMFKey.
		/// </summary>
		internal const uint WMFKey = 0x9AC6CDD7;
		internal const ushort WMFWord = 0xCDD7;

		/// <summary>
		/// Fills BI with the format of Bitmap (its DIB header when it is a DIB section, else one built from its BITMAP),
		/// forced to 1, 4 or 8 bits per pixel when Colors asks for 2, 16 or 256 colours; biSizeImage is computed.
		/// </summary>
		internal static unsafe void InitializeBitmapInfoHeader([HBITMAP] uint Bitmap, ref tagBITMAPINFOHEADER BI, int Colors)
		{
			tagDIBSECTION DS = default(tagDIBSECTION);
			DS.__Initialize__();
			// Asked for a DIBSECTION, GetObject fills only the BITMAP part of a device-dependent
			// bitmap and returns that smaller count; 0 means the handle is not a usable bitmap,
			// and a count above a BITMAP with a full-size info header marks a DIB section whose
			// header is taken as it is.
			int Bytes = Elrevia.Vcl.Windows.Unit.GetObject(Bitmap, Marshal.SizeOf(typeof(tagDIBSECTION)), out DS);
			if (Bytes == 0)
				InvalidBitmap();
			else if (Bytes > Marshal.SizeOf(typeof(tagBITMAP)) && DS.dsBmih.biSize >= (uint)sizeof(tagBITMAPINFOHEADER))
				BI = DS.dsBmih;
			else
			{
				// A device-dependent bitmap has no header, so a minimal one is built from its
				// BITMAP, with the bit count left 0 for the step below.
				BI = default(tagBITMAPINFOHEADER);
				BI.biSize = (uint)sizeof(tagBITMAPINFOHEADER);
				BI.biWidth = DS.dsBm.bmWidth;
				BI.biHeight = DS.dsBm.bmHeight;
			}
			// The bit count is planes times bits per plane, e.g. 1 plane of 32 bits gives 32.
			if (BI.biBitCount == 0)
				BI.biBitCount = (ushort)(DS.dsBm.bmBitsPixel * DS.dsBm.bmPlanes);
			// Colors picks the depth: 2 gives 1 bit with biClrUsed kept, 3 to 16 gives 4 bits and
			// 17 to 256 gives 8 bits with biClrUsed = Colors, so 200 gives 8 bits and 200 used
			// colours; 0, 1 or anything above 256 keeps the depth found above.
			if (Colors == 2)
				BI.biBitCount = 1;
			else if (Colors >= 3 && Colors <= 16)
			{
				BI.biBitCount = 4;
				BI.biClrUsed = (uint)Colors;
			}
			else if (Colors >= 17 && Colors <= 256)
			{
				BI.biBitCount = 8;
				BI.biClrUsed = (uint)Colors;
			}
			BI.biPlanes = 1;
			// biClrImportant may not exceed biClrUsed, so a biClrUsed of 0 lowers it to 0 as well.
			if (BI.biClrImportant > BI.biClrUsed)
				BI.biClrImportant = BI.biClrUsed;
			// Only a missing size is computed: the row size from BytesPerScanline at 32-bit
			// alignment times the absolute height, so a top-down height of -20 counts as 20 rows.
			if (BI.biSizeImage == 0)
				BI.biSizeImage = (uint)(BytesPerScanline(BI.biWidth, BI.biBitCount, 32) * global::System.Math.Abs(BI.biHeight));
		}

		/// <summary>
		/// Makes a new bitmap of the size and format DIB describes (a DIB section when DIB.dsBmih.biSize is set, else a
		/// DDB: monochrome for 1 plane of 1 bit, screen-compatible otherwise), filled with Canvas's brush (white without
		/// one), and copies the picture of Handle into it, realizing OldPalette and NewPalette. DIB gets the new bitmap's
		/// description. A bitmap of no width or height is no bitmap: the result is then 0 and DIB is left as it was.
		/// </summary>
		[return: HBITMAP]
		public static unsafe uint CopyBitmap([HBITMAP] uint Handle, [HPALETTE] uint OldPalette, [HPALETTE] uint NewPalette, ref tagDIBSECTION DIB, TCanvas Canvas)
		{
			uint Result = 0;
			int Width = DIB.dsBm.bmWidth;
			int Height = DIB.dsBm.bmHeight;
			// Checked before any DC or bitmap exists, so nothing needs freeing and DIB stays as
			// given.
			if (Width == 0 || Height == 0)
				return 0;
			DeselectBitmap(Handle);
			uint ScreenDC = (uint)GDICheck((int)Elrevia.Vcl.Windows.Unit.GetDC(0));
			uint NewImageDC = 0;
			try
			{
				NewImageDC = (uint)GDICheck((int)Elrevia.Vcl.Windows.Unit.CreateCompatibleDC(ScreenDC));
				// biSize 0 means DIB describes a device-dependent bitmap: 1 plane of 1 bit gets a
				// monochrome bitmap, anything else one compatible with the screen.
				if (DIB.dsBmih.biSize == 0)
				{
					if (DIB.dsBm.bmPlanes * DIB.dsBm.bmBitsPixel == 1)
						Result = Elrevia.Vcl.Windows.Unit.CreateBitmap(Width, Height, 1, 1, IntPtr.Zero);
					else
						Result = Elrevia.Vcl.Windows.Unit.CreateCompatibleBitmap(ScreenDC, Width, Height);
					GDICheck((int)Result);
				}
				else
				{
					tagBITMAPINFO BI = default(tagBITMAPINFO);
					BI.__Initialize__();
					BI.bmiHeader = DIB.dsBmih;
					// The header comes from DIB, but size, dimensions and planes are reset, and
					// biSizeImage 0 leaves the image size to CreateDIBSection.
					BI.bmiHeader.biSize = (uint)sizeof(tagBITMAPINFOHEADER);
					BI.bmiHeader.biWidth = Width;
					BI.bmiHeader.biHeight = Height;
					BI.bmiHeader.biPlanes = 1;
					BI.bmiHeader.biSizeImage = 0;
					if (BI.bmiHeader.biBitCount == 0)
						BI.bmiHeader.biBitCount = (ushort)(DIB.dsBm.bmPlanes * DIB.dsBm.bmBitsPixel);
					// At 16 and 32 bits, a compression with either low bit set gets the masks from
					// FixupBitFields written as three colour-table entries with compression 3, or
					// plain compression 0 when the table has no room for three; other depths above
					// 8 always get compression 0.
					if (BI.bmiHeader.biBitCount == 16 || BI.bmiHeader.biBitCount == 32)
					{
						if ((BI.bmiHeader.biCompression & 3) != 0)
						{
							FixupBitFields(ref DIB);
							if (BI.bmiColors != null && BI.bmiColors.Length >= 3)
							{
								BI.bmiHeader.biCompression = 3;
								BI.bmiColors[0] = RGBQuadOf(DIB.dsBitfields[0]);
								BI.bmiColors[1] = RGBQuadOf(DIB.dsBitfields[1]);
								BI.bmiColors[2] = RGBQuadOf(DIB.dsBitfields[2]);
							}
							else
								BI.bmiHeader.biCompression = 0;
						}
					}
					else if (BI.bmiHeader.biBitCount > 8)
						BI.bmiHeader.biCompression = 0;
					IntPtr Bits;
					Result = (uint)GDICheck((int)Elrevia.Vcl.Windows.Unit.CreateDIBSection(ScreenDC, ref BI, 0, out Bits, 0, 0));
				}
				// OldBits goes back in the finally below before NewImageDC is deleted, so Result
				// is not left selected in a destroyed DC.
				uint OldBits = Elrevia.Vcl.Windows.Unit.SelectObject(NewImageDC, Result);
				uint NewPal = 0;
				try
				{
					// Only a palettized DIB section (1 to 8 bits) gets a colour table; a DDB has
					// none.
					if (DIB.dsBmih.biSize != 0 && DIB.dsBmih.biBitCount <= 8 && DIB.dsBmih.biBitCount != 0)
						SetDIBSectionColors(NewImageDC, Handle, NewPalette, DIB.dsBmih.biBitCount);
					// NewPalette is realized in the new DC before filling and copying, so the
					// colours drawn next map through it.
					if (NewPalette != 0)
					{
						NewPal = Elrevia.Vcl.Windows.Unit.SelectPalette(NewImageDC, NewPalette, (LongBool)0);
						Elrevia.Vcl.Windows.Unit.RealizePalette(NewImageDC);
					}
					if (Canvas != null)
					{
						TRect R = TRect.Create(0, 0, Width, Height);
						Elrevia.Vcl.Windows.Unit.FillRect(NewImageDC, ref R, Canvas.Brush.GetHandle());
						Elrevia.Vcl.Windows.Unit.SetTextColor(NewImageDC, (uint)ColorToRGB(Canvas.Font.Color));
						Elrevia.Vcl.Windows.Unit.SetBkColor(NewImageDC, (uint)ColorToRGB(Canvas.Brush.Color));
					}
					else
						Elrevia.Vcl.Windows.Unit.PatBlt(NewImageDC, 0, 0, Width, Height, 0x00FF0062);
					// With no source handle the result keeps only the fill.
					if (Handle != 0)
					{
						tagDIBSECTION Old = default(tagDIBSECTION);
						Old.__Initialize__();
						Elrevia.Vcl.Windows.Unit.GetObject(Handle, Marshal.SizeOf(typeof(tagDIBSECTION)), out Old);
						uint OldImageDC = (uint)GDICheck((int)Elrevia.Vcl.Windows.Unit.CreateCompatibleDC(ScreenDC));
						try
						{
							uint OldBitmap = Elrevia.Vcl.Windows.Unit.SelectObject(OldImageDC, Handle);
							uint OldPal = 0;
							if (OldPalette != 0)
							{
								OldPal = Elrevia.Vcl.Windows.Unit.SelectPalette(OldImageDC, OldPalette, (LongBool)0);
								Elrevia.Vcl.Windows.Unit.RealizePalette(OldImageDC);
							}
							// Only the overlap is copied from the top-left: a 100 by 50 target
							// from an 80 by 60 source takes 80 by 50 pixels, leaving a 20-pixel
							// strip of fill on the right.
							Elrevia.Vcl.Windows.Unit.BitBlt(NewImageDC, 0, 0, global::System.Math.Min(Width, Old.dsBm.bmWidth), global::System.Math.Min(global::System.Math.Abs(Height), global::System.Math.Abs(Old.dsBm.bmHeight)),
								OldImageDC, 0, 0, 0x00CC0020);
							// The source palette goes back in background mode, then the source
							// bitmap is deselected before OldImageDC is deleted.
							if (OldPal != 0)
								Elrevia.Vcl.Windows.Unit.SelectPalette(OldImageDC, OldPal, (LongBool)(-1));
							Elrevia.Vcl.Windows.Unit.SelectObject(OldImageDC, OldBitmap);
						}
						finally
						{
							Elrevia.Vcl.Windows.Unit.DeleteDC(OldImageDC);
						}
					}
				}
				finally
				{
					if (NewPal != 0)
						Elrevia.Vcl.Windows.Unit.SelectPalette(NewImageDC, NewPal, (LongBool)(-1));
					Elrevia.Vcl.Windows.Unit.SelectObject(NewImageDC, OldBits);
				}
			}
			catch
			{
				// On any failure the half-built bitmap is deleted and the exception passed on, so
				// the caller gets no handle to free.
				if (Result != 0)
					Elrevia.Vcl.Windows.Unit.DeleteObject(Result);
				throw;
			}
			finally
			{
				if (NewImageDC != 0)
					Elrevia.Vcl.Windows.Unit.DeleteDC(NewImageDC);
				Elrevia.Vcl.Windows.Unit.ReleaseDC(0, ScreenDC);
			}
			// Reached only on success: DIB is cleared and refilled from the new bitmap, so the
			// caller sees its actual format.
			DIB = default(tagDIBSECTION);
			DIB.__Initialize__();
			Elrevia.Vcl.Windows.Unit.GetObject(Result, Marshal.SizeOf(typeof(tagDIBSECTION)), out DIB);
			return Result;
		}

		/// <summary>A colour mask as the RGBQUAD that holds its bytes in a BITMAPINFO colour table.</summary>
		private static tagRGBQUAD RGBQuadOf(uint Value)
		{
			tagRGBQUAD Result;
			// Mask bytes from low to high go to blue, green, red and reserved: 0x00FF0000 gives
			// red 0xFF and zeros elsewhere.
			Result.rgbBlue = (byte)Value;
			Result.rgbGreen = (byte)(Value >> 8);
			Result.rgbRed = (byte)(Value >> 16);
			Result.rgbReserved = (byte)(Value >> 24);
			return Result;
		}

		/// <summary>
		/// Gives the palettized DIB section selected in DC its colour table: the new palette's colours, else those of the
		/// source DIB, else black and white for one bit and the 16 standard colours for four or eight.
		/// </summary>
		private static void SetDIBSectionColors(uint DC, uint Source, uint Palette, int BitCount)
		{
			// One slot per possible colour: 2, 16 or 256 entries for 1, 4 or 8 bits.
			uint[] ColorTable = new uint[1 << BitCount];
			int Count = 0;
			if (Palette != 0)
				Count = PaletteToDIBColorTable(Palette, ref ColorTable);
			// Without colours from the palette the source's own table is read; a source that is
			// not a DIB section yields 0 and falls through to the defaults.
			if (Count == 0 && Source != 0)
			{
				uint MemDC = Elrevia.Vcl.Windows.Unit.CreateCompatibleDC(0);
				uint OldBitmap = Elrevia.Vcl.Windows.Unit.SelectObject(MemDC, Source);
				Count = (int)Elrevia.Vcl.Windows.Unit.GetDIBColorTable(MemDC, 0, (uint)ColorTable.Length, ColorTable);
				Elrevia.Vcl.Windows.Unit.SelectObject(MemDC, OldBitmap);
				Elrevia.Vcl.Windows.Unit.DeleteDC(MemDC);
			}
			if (Count == 0)
			{
				if (BitCount == 1)
				{
					ColorTable[0] = 0;
					ColorTable[1] = 0xFFFFFF;
					Count = 2;
				}
				else
				{
					// 4- and 8-bit tables get only the 16 standard colours, and Count 16 leaves
					// the remaining slots of an 8-bit table out of the call that sets them.
					for (int I = 0; I < 16; I++)
						ColorTable[I] = (uint)StandardPaletteColors[I];
					ByteSwapColors(ref ColorTable, 16);
					Count = 16;
				}
			}
			Elrevia.Vcl.Windows.Unit.SetDIBColorTable(DC, 0, (uint)Count, ColorTable);
		}

		/// <summary>
		/// A monochrome copy of Handle: white where its pixels have TransparentColor, black elsewhere (the mask that
		/// TransparentStretchBlt uses).
		/// </summary>
		[return: HBITMAP]
		public static uint CopyBitmapAsMask([HBITMAP] uint Handle, [HPALETTE] uint Palette, uint TransparentColor)
		{
			uint Result = 0;
			tagDIBSECTION DS = default(tagDIBSECTION);
			DS.__Initialize__();
			if (Handle != 0 && Elrevia.Vcl.Windows.Unit.GetObject(Handle, Marshal.SizeOf(typeof(tagDIBSECTION)), out DS) != 0)
			{
				DeselectBitmap(Handle);
				int Width = DS.dsBm.bmWidth;
				// A negative (top-down) height is made positive for the mask.
				int Height = global::System.Math.Abs(DS.dsBm.bmHeight);
				uint ScreenDC = (uint)GDICheck((int)Elrevia.Vcl.Windows.Unit.GetDC(0));
				try
				{
					uint MonoDC = (uint)GDICheck((int)Elrevia.Vcl.Windows.Unit.CreateCompatibleDC(ScreenDC));
					try
					{
						// One plane of one bit: the mask is monochrome whatever the source depth.
						Result = (uint)GDICheck((int)Elrevia.Vcl.Windows.Unit.CreateBitmap(Width, Height, 1, 1, IntPtr.Zero));
						uint OldMono = Elrevia.Vcl.Windows.Unit.SelectObject(MonoDC, Result);
						uint SourceDC = (uint)GDICheck((int)Elrevia.Vcl.Windows.Unit.CreateCompatibleDC(ScreenDC));
						try
						{
							uint OldSource = Elrevia.Vcl.Windows.Unit.SelectObject(SourceDC, Handle);
							uint OldPal = 0;
							if (Palette != 0)
							{
								OldPal = Elrevia.Vcl.Windows.Unit.SelectPalette(SourceDC, Palette, (LongBool)0);
								Elrevia.Vcl.Windows.Unit.RealizePalette(SourceDC);
								Elrevia.Vcl.Windows.Unit.SelectPalette(MonoDC, Palette, (LongBool)0);
							}
							// In a colour-to-monochrome copy, GDI turns pixels matching the source
							// DC's background colour white and all others black, so setting it to
							// TransparentColor picks out the transparent pixels.
							uint OldBack = Elrevia.Vcl.Windows.Unit.SetBkColor(SourceDC, TransparentColor);
							Elrevia.Vcl.Windows.Unit.BitBlt(MonoDC, 0, 0, Width, Height, SourceDC, 0, 0, 0x00CC0020);
							Elrevia.Vcl.Windows.Unit.SetBkColor(SourceDC, OldBack);
							if (OldPal != 0)
								Elrevia.Vcl.Windows.Unit.SelectPalette(SourceDC, OldPal, (LongBool)(-1));
							Elrevia.Vcl.Windows.Unit.SelectObject(SourceDC, OldSource);
						}
						finally
						{
							Elrevia.Vcl.Windows.Unit.DeleteDC(SourceDC);
						}
						Elrevia.Vcl.Windows.Unit.SelectObject(MonoDC, OldMono);
					}
					finally
					{
						Elrevia.Vcl.Windows.Unit.DeleteDC(MonoDC);
					}
				}
				catch
				{
					if (Result != 0)
						Elrevia.Vcl.Windows.Unit.DeleteObject(Result);
					throw;
				}
				finally
				{
					Elrevia.Vcl.Windows.Unit.ReleaseDC(0, ScreenDC);
				}
			}
			// 0 when Handle is 0 or GetObject cannot read it.
			return Result;
		}

		/// <summary>The font data of an existing GDI font, read back from its LOGFONT.</summary>
		internal static TFontData GetHandleFontData([HFONT] uint Font)
		{
			// Starts from a copy of the defaults, so fields a LOGFONT does not carry, and every
			// field when Font cannot be read, keep their default values.
			TFontData Result = DefFontData.Clone();
			tagLOGFONT LogFont = default(tagLOGFONT);
			if (Font != 0 && Elrevia.Vcl.Windows.Unit.GetObject(Font, Marshal.SizeOf(typeof(tagLOGFONT)), out LogFont) != 0)
			{
				Result.Height = LogFont.lfHeight;
				Result.Orientation = LogFont.lfOrientation;
				// Only the low two pitch bits count: 1 is fixed, 2 variable, and 0 or 3 fall back
				// to default.
				switch (LogFont.lfPitchAndFamily & 3)
				{
					case 1:
						Result.Pitch = TFontPitch.fpFixed;
						break;
					case 2:
						Result.Pitch = TFontPitch.fpVariable;
						break;
					default:
						Result.Pitch = TFontPitch.fpDefault;
						break;
				}
				TFontStyles Style = 0;
				// Weights from 700 up count as bold, so 600 does not.
				if (LogFont.lfWeight >= 700)
					Style |= TFontStyles.fsBold;
				if (LogFont.lfItalic != 0)
					Style |= TFontStyles.fsItalic;
				if (LogFont.lfUnderline != 0)
					Style |= TFontStyles.fsUnderline;
				if (LogFont.lfStrikeOut != 0)
					Style |= TFontStyles.fsStrikeOut;
				Result.Style = Style;
				Result.Charset = (TFontCharset)LogFont.lfCharSet;
				Result.Name = LogFont.lfFaceName;
			}
			// Set even when Font is 0 or could not be read.
			Result.FontHandle = Font;
			return Result;
		}
	}
}
