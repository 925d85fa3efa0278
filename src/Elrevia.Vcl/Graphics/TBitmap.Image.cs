/*
 * Manages the TBitmapImage behind a TBitmap. NewImage swaps in a freshly referenced image under
 * BitmapImageLock, DIBNeeded adds a DIB section beside a DDB handle, and InternalLoadFromBitmap
 * copies a System.Drawing bitmap into a new DIB section. SetMonochrome and SetPixelFormat convert
 * by editing a copy of the image's tagDIBSECTION, passing it to CopyImage and then calling
 * Changed. GetPixelFormat reads the format back from that header, and SetPixelFormat consults it
 * first so a conversion to the current format is skipped.
 */
namespace Elrevia.Vcl.Graphics
{
    using global::System;
    using global::System.Runtime.InteropServices;
    using global::System.Threading;
    using global::Elrevia.Vcl.Classes;
    using global::Elrevia.Vcl.Windows;

    public partial class TBitmap
    {
        /// <summary>
        /// Original Delphi method: NewImage. Puts a new, unshared TBitmapImage with these handles in place of the
        /// current one (released); a handle whose DIB has bits is the DIB section itself.
        /// </summary>
        internal void NewImage([HBITMAP] uint NewHandle, [HPALETTE] uint NewPalette, tagDIBSECTION NewDIB,
            global::System.Drawing.Imaging.ImageFormat NewImageFormat, TMemoryStream NewSaveStream)
        {
            // The handles are stored as given; no GDI object is created or duplicated here.
            TBitmapImage LImage = new TBitmapImage();
            LImage.FHandle = NewHandle;
            LImage.FPalette = NewPalette;
            LImage.FDIB = NewDIB;
            LImage.FImageFormat = NewImageFormat;
            LImage.FSaveStream = NewSaveStream;
            // A non-null bmBits means NewHandle is already a DIB section, so it doubles as
            // FDIBHandle and DIBNeeded returns early for this image.
            if (NewDIB.dsBm.bmBits != IntPtr.Zero)
                LImage.FDIBHandle = NewHandle;
            // The new image is referenced before it is published, and the old one is released and
            // replaced inside the same lock, so code that takes BitmapImageLock sees FImage either
            // wholly old or wholly new.
            LImage.Reference();
            Monitor.Enter(Elrevia.Vcl.Graphics.Unit.BitmapImageLock);
            try
            {
                FImage.Release();
                FImage = LImage;
            }
            finally
            {
                Monitor.Exit(Elrevia.Vcl.Graphics.Unit.BitmapImageLock);
            }
            // The mask belonged to the old pixels, so it is marked invalid.
            FMaskValid = false;
        }

        /// <summary>
        /// Original Delphi method: DIBNeeded. Gives a bitmap that has only a DDB its DIB section (same size; the
        /// DDB's colour depth, or the DIB format already described).
        /// </summary>
        protected internal unsafe void DIBNeeded()
        {
            TBitmapImage LInfo = FImage;
            // There is nothing to do without a bitmap handle, or when a DIB section already
            // exists, such as one NewImage stored from a handle with bits.
            if (LInfo.FHandle == 0 || LInfo.FDIBHandle != 0)
                return;
            // The palette is made available first because LPalette below is read from the image
            // and handed to CopyBitmap.
            PaletteNeeded();
            // LDIB is a struct copy; the image's FDIB is replaced only at the end, after
            // CopyBitmap has received LDIB by reference.
            tagDIBSECTION LDIB = LInfo.FDIB;
            LDIB.UniqueBitfields();
            // A biSize of 0 means no DIB header was described, as for a plain DDB, so the header
            // is filled from the BITMAP part. For example, 100×50 with 1 plane of 32 bits gives
            // biWidth 100, biHeight 50 and biBitCount 1 × 32 = 32.
            if (LDIB.dsBmih.biSize == 0)
            {
                LDIB.dsBmih.biSize = (uint)sizeof(tagBITMAPINFOHEADER);
                LDIB.dsBmih.biWidth = LDIB.dsBm.bmWidth;
                LDIB.dsBmih.biHeight = LDIB.dsBm.bmHeight;
                LDIB.dsBmih.biPlanes = 1;
                LDIB.dsBmih.biBitCount = (ushort)(LDIB.dsBm.bmPlanes * LDIB.dsBm.bmBitsPixel);
            }
            uint LPalette = LInfo.FPalette;
            // The result becomes FDIBHandle, while FHandle keeps the DDB.
            LInfo.FDIBHandle = Elrevia.Vcl.Graphics.Unit.CopyBitmap(LInfo.FHandle, LPalette, LPalette, ref LDIB, null);
            LInfo.FDIB = LDIB;
        }

        /// <summary>
        /// Original Delphi method: InternalLoadFromBitmap. A DIB section (24 bits, or 32 with alpha) holding the pixels
        /// of a System.Drawing bitmap.
        /// </summary>
        internal void InternalLoadFromBitmap(global::System.Drawing.Bitmap Bitmap, [HBITMAP] ref uint Handle, [HPALETTE] ref uint Palette, ref tagDIBSECTION DIB)
        {
            int LWidth = Bitmap.Width;
            int LHeight = Bitmap.Height;
            // Alpha formats become a 32-bit DIB locked as Format32bppArgb; all others become
            // 24-bit via Format24bppRgb, whose blue-green-red byte order matches the DIB's.
            bool LAlpha = global::System.Drawing.Image.IsAlphaPixelFormat(Bitmap.PixelFormat);
            DIB = default(tagDIBSECTION);
            DIB.__Initialize__();
            DIB.dsBm.bmWidth = LWidth;
            DIB.dsBm.bmHeight = LHeight;
            DIB.dsBm.bmPlanes = 1;
            DIB.dsBm.bmBitsPixel = (ushort)(LAlpha ? 32 : 24);
            DIB.dsBmih.biSize = (uint)Marshal.SizeOf(typeof(tagBITMAPINFOHEADER));
            DIB.dsBmih.biBitCount = DIB.dsBm.bmBitsPixel;
            Palette = 0;
            // CopyBitmap gets no source handle here, only the description. The loop below writes
            // through DIB.dsBm.bmBits as it comes back, and a zero Handle ends the load with DIB
            // described and Palette already 0.
            Handle = Elrevia.Vcl.Graphics.Unit.CopyBitmap(0, 0, 0, ref DIB, null);
            if (Handle == 0)
                return;
            global::System.Drawing.Imaging.BitmapData LData = Bitmap.LockBits(new global::System.Drawing.Rectangle(0, 0, LWidth, LHeight),
                global::System.Drawing.Imaging.ImageLockMode.ReadOnly,
                LAlpha ? global::System.Drawing.Imaging.PixelFormat.Format32bppArgb : global::System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            try
            {
                // DIB scan lines are padded to a multiple of four bytes: width 5 at 24 bits is 15
                // bytes of pixels, padded to 16.
                int LRowSize = Elrevia.Vcl.Graphics.Unit.BytesPerScanline(LWidth, DIB.dsBm.bmBitsPixel, 32);
                byte[] LRow = new byte[LRowSize];
                for (int Y = 0; Y < LHeight; Y++)
                {
                    // Scan0 + Y * Stride also walks a negative stride correctly, and Math.Abs
                    // keeps the copy length positive and no larger than one padded row.
                    Marshal.Copy(LData.Scan0 + Y * LData.Stride, LRow, 0, Math.Min(LRowSize, Math.Abs(LData.Stride)));
                    // Rows are written in reverse, as a bottom-up DIB stores them. Source row Y
                    // lands at DIB row LHeight − 1 − Y, so row 0 of a 10-row image goes to offset
                    // 9 × LRowSize.
                    Marshal.Copy(LRow, 0, DIB.dsBm.bmBits + (LHeight - 1 - Y) * LRowSize, LRowSize);
                }
            }
            finally
            {
                // The source bitmap is unlocked in finally, so it is released even if a copy
                // fails.
                Bitmap.UnlockBits(LData);
            }
        }

        /// <summary>Original Delphi method: SetMonochrome. Remakes the bitmap as a monochrome or a screen-depth DDB.</summary>
        internal void SetMonochrome(bool Value)
        {
            TBitmapImage LInfo = FImage;
            // Acts only when Value differs from the current state, where monochrome means one
            // plane at one bit per pixel. A 24-bit image with Value true is converted; a 1-bit one
            // is left alone.
            if (Value != (LInfo.FDIB.dsBm.bmPlanes == 1 && LInfo.FDIB.dsBm.bmBitsPixel == 1))
            {
                HandleNeeded();
                tagDIBSECTION LDIB = LInfo.FDIB;
                LDIB.UniqueBitfields();
                // Clearing biSize and bmBits drops the DIB description, so CopyImage works only
                // from the plane and bit counts set next.
                LDIB.dsBmih.biSize = 0;
                LDIB.dsBm.bmBits = IntPtr.Zero;
                if (Value)
                {
                    LDIB.dsBm.bmPlanes = 1;
                    LDIB.dsBm.bmBitsPixel = 1;
                }
                else
                {
                    uint LDC = (uint)Elrevia.Vcl.Graphics.Unit.GDICheck((int)Elrevia.Vcl.Windows.Unit.GetDC(0));
                    // The screen DC's values become the target plane and bit counts, so the result
                    // follows the display depth.
                    LDIB.dsBm.bmPlanes = (ushort)Elrevia.Vcl.Windows.Unit.GetDeviceCaps(LDC, 14);
                    LDIB.dsBm.bmBitsPixel = (ushort)Elrevia.Vcl.Windows.Unit.GetDeviceCaps(LDC, 12);
                    Elrevia.Vcl.Windows.Unit.ReleaseDC(0, LDC);
                }
                CopyImage(LInfo.FHandle, LInfo.FPalette, LDIB);
                Changed(this);
            }
        }

        /// <summary>Original Delphi method: GetPixelFormat. The format of the DIB; pfDevice for a DDB.</summary>
        internal TPixelFormat GetPixelFormat()
        {
            TPixelFormat Result = TPixelFormat.pfCustom;
            // A DDB has no DIB header to inspect, so it reports pfDevice before the switch.
            if (HandleType == TBitmapHandleType.bmDDB)
                return TPixelFormat.pfDevice;
            tagDIBSECTION LDIB = FImage.FDIB;
            switch (LDIB.dsBmih.biBitCount)
            {
                case 1:
                    Result = TPixelFormat.pf1bit;
                    break;
                case 4:
                    Result = TPixelFormat.pf4bit;
                    break;
                case 8:
                    Result = TPixelFormat.pf8bit;
                    break;
                case 16:
                    // Plain 16-bit RGB (compression 0) is 5-5-5. With bit fields (3), the green
                    // mask decides: 0x7E0 (six bits) is pf16bit and 0x3E0 (five bits) is pf15bit,
                    // and any other mask stays pfCustom.
                    if (LDIB.dsBmih.biCompression == 0)
                        Result = TPixelFormat.pf15bit;
                    else if (LDIB.dsBmih.biCompression == 3)
                    {
                        if (LDIB.dsBitfields[1] == 0x7E0)
                            Result = TPixelFormat.pf16bit;
                        else if (LDIB.dsBitfields[1] == 0x3E0)
                            Result = TPixelFormat.pf15bit;
                    }
                    break;
                case 24:
                    Result = TPixelFormat.pf24bit;
                    break;
                case 32:
                    // A 32-bit DIB with bit fields or other compression stays pfCustom, as does
                    // any bit count not listed.
                    if (LDIB.dsBmih.biCompression == 0)
                        Result = TPixelFormat.pf32bit;
                    break;
            }
            return Result;
        }

        /// <summary>
        /// Original Delphi method: SetPixelFormat. Converts to a DIB of that format (pfDevice: to a DDB); 4 and 8 bits
        /// get the 16-colour system palette or a copy of the current one, 16 bits the 5-6-5 bit fields.
        /// </summary>
        internal unsafe void SetPixelFormat(TPixelFormat Value)
        {
            // Nothing happens when the format already matches, such as pf24bit on a 24-bit DIB;
            // pfDevice only switches HandleType.
            if (Value == GetPixelFormat())
                return;
            if (Value == TPixelFormat.pfDevice)
            {
                HandleType = TBitmapHandleType.bmDDB;
                return;
            }
            if (Value == TPixelFormat.pfCustom)
                Elrevia.Vcl.Graphics.Unit.InvalidGraphic(Elrevia.Delphi.System.Unit.LoadResString(typeof(global::Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SInvalidPixelFormat"));
            HandleNeeded();
            tagDIBSECTION LDIB = FImage.FDIB;
            // The header is rebuilt on a copy of FDIB. bmBits, compression, colour counts and
            // image size are cleared, leaving the dimensions and the new bit count.
            LDIB.UniqueBitfields();
            LDIB.dsBm.bmBits = IntPtr.Zero;
            LDIB.dsBmih.biSize = (uint)sizeof(tagBITMAPINFOHEADER);
            LDIB.dsBmih.biWidth = LDIB.dsBm.bmWidth;
            LDIB.dsBmih.biHeight = LDIB.dsBm.bmHeight;
            LDIB.dsBmih.biPlanes = 1;
            LDIB.dsBmih.biBitCount = Elrevia.Vcl.Graphics.Unit.BitCounts[(int)Value - 1];
            LDIB.dsBmih.biCompression = 0;
            LDIB.dsBmih.biClrUsed = 0;
            LDIB.dsBmih.biClrImportant = 0;
            LDIB.dsBmih.biSizeImage = 0;
            uint LPalette = FImage.FPalette;
            // pf4bit always gets the 16-colour system palette, and pf8bit keeps the current
            // palette or falls back to that one. pf16bit keeps the current palette and sets 5-6-5
            // masks with compression 3; every other format gets no palette.
            switch (Value)
            {
                case TPixelFormat.pf4bit:
                    LPalette = (uint)Elrevia.Vcl.Graphics.Unit.SystemPalette16.Handle;
                    break;
                case TPixelFormat.pf8bit:
                    if (LPalette == 0)
                        LPalette = (uint)Elrevia.Vcl.Graphics.Unit.SystemPalette16.Handle;
                    break;
                case TPixelFormat.pf16bit:
                    LDIB.dsBmih.biCompression = 3;
                    LDIB.dsBitfields[0] = 0xF800;
                    LDIB.dsBitfields[1] = 0x07E0;
                    LDIB.dsBitfields[2] = 0x001F;
                    break;
                default:
                    LPalette = 0;
                    break;
            }
            CopyImage(FImage.FHandle, LPalette, LDIB);
            // PaletteModified follows whether the converted bitmap has a palette.
            PaletteModified = Palette != 0;
            Changed(this);
        }
    }
}
