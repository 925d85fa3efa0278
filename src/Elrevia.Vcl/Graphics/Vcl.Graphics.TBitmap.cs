/*
 * Manages a GDI bitmap, which can be a device-dependent handle, a DIB section or both, together
 * with its palette and transparency mask. All of this lives in a reference-counted TBitmapImage
 * that Assign can share between several TBitmap instances. Before any change, Changing and
 * FreeImage give this bitmap its own copy, and mutators usually call FreeContext, build the new
 * handles, install them through NewImage and then call Changed. Handles, palette and mask are
 * created only when needed: HandleNeeded reloads a bitmap made dormant from its saved encoded
 * stream, and PaletteNeeded and MaskHandleNeeded derive their objects on demand. Streaming goes
 * through System.Drawing, and ReadData and WriteData add a 4-byte size prefix.
 */
namespace Elrevia.Vcl.Graphics
{
    using global::System;
    using global::System.ComponentModel;
    using global::System.Runtime.InteropServices;
    using global::System.Threading;
    using global::Elrevia.Vcl.Classes;
    using global::Elrevia.Vcl.Types;
    using global::Elrevia.Vcl.Windows;

    /// <summary>
    /// Original Delphi type: TBitmap
    /// </summary>
    public partial class TBitmap : TGraphic, System.IDisposable
    {
        /// <summary>
        /// When FTransparentColor equals this sentinel, transparency is in automatic mode and
        /// GetTransparentColor picks the color from the image itself. Any other stored value counts
        /// as a fixed color.
        /// </summary>
        private const TColor ColorDefault = (TColor)0x20000000;
        private const TColor ColorWhite = (TColor)0x00FFFFFF;
        /// <summary>
        /// GetTransparentColor ORs this bit into every result. Because ColorDefault does not have
        /// this bit set, a value returned by GetTransparentColor can never equal ColorDefault.
        /// </summary>
        private const TColor ColorTransparentFlag = (TColor)0x02000000;

        /// <summary>
        /// Original Delphi type: TBitmapImage
        /// </summary>
        internal TBitmapImage FImage;
        /// <summary>
        /// Original Delphi type: TCanvas
        /// </summary>
        internal TCanvas FCanvas;
        /// <summary>
        /// Original Delphi type: bool
        /// </summary>
        internal bool FIgnorePalette;
        /// <summary>
        /// Original Delphi type: bool
        /// </summary>
        internal bool FMaskBitsValid;
        /// <summary>
        /// Original Delphi type: bool
        /// </summary>
        internal bool FMaskValid;
        /// <summary>
        /// Original Delphi type: TColor
        /// </summary>
        internal TColor FTransparentColor;
        /// <summary>
        /// Original Delphi type: TTransparentMode
        /// </summary>
        internal TTransparentMode FTransparentMode;
        /// <summary>
        /// Original Delphi type: bool
        /// </summary>
        protected internal bool Disposed_;

        /// <summary>
        /// Original Delphi method: Changing
        /// </summary>
        internal void Changing(object Sender)
        {
            // Runs before pixels may change: the canvas's OnChanging event, GetHandle,
            // GetScanline, ReleaseHandle and ReleasePalette all call it. FreeImage first gives
            // this bitmap an image it does not share with others. The saved encoded stream is then
            // dropped because it would no longer match the pixels. Sender is not used.
            FreeImage();
            // FreeAndNil takes an object by reference, so the field is copied to a local, freed
            // and set to null there, and the null is written back.
            object LSaveStream = FImage.FSaveStream;
            Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref LSaveStream);
            FImage.FSaveStream = LSaveStream as Elrevia.Vcl.Classes.TMemoryStream;
        }

        /// <summary>
        /// Original Delphi method: CopyImage
        /// </summary>
        internal void CopyImage([Elrevia.Vcl.Windows.HBITMAP] uint AHandle, [Elrevia.Vcl.Windows.HPALETTE] uint APalette, tagDIBSECTION DIB)
        {
            // Replaces the current image with a new bitmap built from AHandle and APalette, using
            // the description in DIB. DIB is a by-value copy, so neither the changes made here nor
            // those CopyBitmap makes through ref reach the caller's struct.
            DIB.UniqueBitfields();
            // Releases the canvas's device context so the current bitmap is not held selected
            // while it is copied and then replaced.
            FreeContext();
            uint LCopy_5;
            uint LBitmap_6 = 0;
            LCopy_5 = 0;
            try
            {
                // The shared SystemPalette16 handle is reused as it is. Any other palette is
                // duplicated so that the new image owns a palette of its own.
                if (APalette == (uint)Elrevia.Vcl.Graphics.Unit.SystemPalette16.Handle)
                    LCopy_5 = APalette;
                else
                    LCopy_5 = Elrevia.Vcl.Graphics.Unit.CopyPalette(APalette);
                // CopyBitmap builds the new bitmap from the old palette APalette and the new
                // palette LCopy_5, and writes the resulting description back into DIB.
                LBitmap_6 = Elrevia.Vcl.Graphics.Unit.CopyBitmap(AHandle, APalette, LCopy_5, ref DIB, FCanvas);
                // The current image format is kept, and no saved stream is attached because the
                // pixels now come from handles.
                NewImage(LBitmap_6, LCopy_5, DIB, FImage.FImageFormat, null);
            }
            catch (global::System.Exception E)
            {
                // Exceptions that are not System.Exception arrive wrapped, so they are unwrapped
                // and recorded in FExceptObject. The palette copy and any bitmap already created
                // are then released before the rethrow, and the current image is left unchanged.
                object LExceptObject = E is global::System.Runtime.CompilerServices.RuntimeWrappedException ? ((global::System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
                Elrevia.Delphi.System.Unit.FExceptObject = LExceptObject;
                Elrevia.Vcl.Graphics.Unit.InternalDeletePalette(LCopy_5);
                if (LBitmap_6 != 0)
                    Elrevia.Vcl.Windows.Unit.DeleteObject(LBitmap_6);
                throw;
            }
        }

        /// <summary>
        /// Original Delphi method: FreeContext
        /// </summary>
        internal void FreeContext()
        {
            // The cast relies on FCanvas being the TBitmapCanvas that GetCanvas creates. A bitmap
            // that has no canvas has no context to release.
            if (FCanvas != null)
                (FCanvas as TBitmapCanvas).FreeContext();
        }

        /// <summary>
        /// Original Delphi method: GetCanvas
        /// </summary>
        internal TCanvas GetCanvas()
        {
            // The canvas is created lazily. HandleNeeded runs first so a dormant bitmap is
            // reloaded before drawing. FCanvas is checked again afterwards because that reload
            // runs LoadFromStream.
            if (FCanvas == null)
            {
                HandleNeeded();
                if (FCanvas == null)
                {
                    FCanvas = new TBitmapCanvas(this);
                    // Connecting the canvas events to Changed and Changing means drawing on the
                    // canvas unshares the image, drops the saved stream and invalidates the mask
                    // bits.
                    FCanvas.set_OnChange(new Elrevia.Vcl.Classes.TNotifyEvent(Changed));
                    FCanvas.set_OnChanging(new Elrevia.Vcl.Classes.TNotifyEvent(Changing));
                }
            }

            return FCanvas;
        }

        /// <summary>
        /// Original Delphi method: GetHandle
        /// </summary>
        [return: Elrevia.Vcl.Windows.HBITMAP]
        internal virtual uint GetHandle()
        {
            // The caller may draw on the raw handle, so the canvas context is released, a handle
            // is ensured, and Changing unshares the image and drops the saved stream. The handle
            // returned can be the DIB section handle itself.
            FreeContext();
            HandleNeeded();
            Changing(this);
            return FImage.FHandle;
        }

        /// <summary>
        /// Original Delphi method: GetHandleType
        /// </summary>
        internal TBitmapHandleType GetHandleType()
        {
            // The result is bmDIB only when there is no separate device-dependent handle (FHandle
            // is 0 or equals FDIBHandle) and either a DIB handle exists or the header size is
            // non-zero. Example: FHandle=5 and FDIBHandle=0 gives bmDDB. All handles 0 with biSize
            // non-zero gives bmDIB, which is the request SetHandleType records on an empty image.
            TBitmapImage LInfo_3;
            LInfo_3 = FImage;
            if (LInfo_3.FHandle == 0 || LInfo_3.FHandle == LInfo_3.FDIBHandle)
                if (LInfo_3.FDIBHandle == 0)
                    if (LInfo_3.FDIB.dsBmih.biSize == 0)
                        return TBitmapHandleType.bmDDB;
                    else
                        return TBitmapHandleType.bmDIB;
                else
                    return TBitmapHandleType.bmDIB;
            else
                return TBitmapHandleType.bmDDB;
        }

        /// <summary>
        /// Original Delphi method: GetImageFormat
        /// </summary>
        internal global::System.Drawing.Imaging.ImageFormat GetImageFormat() => FImage.FImageFormat;

        /// <summary>
        /// Original Delphi method: GetMaskHandle
        /// </summary>
        [return: Elrevia.Vcl.Windows.HBITMAP]
        internal virtual uint GetMaskHandle()
        {
            // Rebuilds the mask first when either validity flag is false. The returned handle
            // stays stored in the image.
            MaskHandleNeeded();
            return FImage.FMaskHandle;
        }

        /// <summary>
        /// Original Delphi method: GetMonochrome
        /// </summary>
        internal unsafe bool GetMonochrome()
        {
            // The result is true only for exactly one plane at one bit per pixel. The value comes
            // from the cached description, not from the handle. The fixed statement pins the field
            // so the pointer stays valid.
            fixed (global::Elrevia.Vcl.Windows.tagBITMAP* LargeBitmap = &FImage.FDIB.dsBm)
            {
                bool Result;
                if (LargeBitmap->bmPlanes != 1 || LargeBitmap->bmBitsPixel != 1)
                    Result = false;
                else
                    Result = true;
                return Result;
            }
        }

        /// <summary>
        /// Original Delphi method: GetScanline
        /// </summary>
        internal unsafe nint GetScanline(int Row)
        {
            // The caller receives a writable pointer, so Changing runs first to unshare the image.
            // Row must lie in the range 0 to bmHeight - 1; anything else raises an
            // InvalidOperation with the scan-line message.
            Changing(this);
            fixed (global::Elrevia.Vcl.Windows.tagBITMAP* LargeBitmap = &FImage.FDIB.dsBm)
            {
                if ((Row < 0) || (Row >= LargeBitmap->bmHeight))
                    Elrevia.Vcl.Graphics.Unit.InvalidOperation(Elrevia.Delphi.System.Unit.LoadResString(typeof(global::Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SScanLine"));
                // DIBNeeded makes sure bmBits points at DIB section memory. GdiFlush then makes
                // GDI drawing that is still queued land in those bits before the caller reads
                // them.
                DIBNeeded();
                Elrevia.Vcl.Windows.Unit.GdiFlush();
                // A positive biHeight means rows are stored bottom-up, so logical rows are
                // reversed. Example: with a height of 10, Row 0 maps to stored row 9.
                if (FImage.FDIB.dsBmih.biHeight > 0)
                    Row = LargeBitmap->bmHeight - Row - 1;
                // Each stored row is padded to a 32-bit boundary, which is the alignment passed to
                // BytesPerScanline. Example: a 10-pixel row at 24 bits holds 30 bytes of data and
                // occupies 32, so stored row 9 starts at bmBits + 288.
                return LargeBitmap->bmBits + Row * Elrevia.Vcl.Graphics.Unit.BytesPerScanline(
                                                        LargeBitmap->bmWidth, LargeBitmap->bmBitsPixel, 32);
            }
        }

        /// <summary>
        /// Original Delphi method: GetTransparentColor
        /// </summary>
        internal TColor GetTransparentColor()
        {
            TColor Result_2;
            // In automatic mode, a monochrome bitmap uses white and any other bitmap uses the
            // pixel at the bottom-left corner. Reading that pixel through Canvas creates the
            // canvas and a handle if they do not exist yet.
            if (FTransparentColor == ColorDefault)
                if (Monochrome)
                    Result_2 = ColorWhite;
                else
                    Result_2 = Canvas[0, Height - 1];
            else
                Result_2 = (TColor)Elrevia.Vcl.Graphics.Unit.ColorToRGB(FTransparentColor);
            // This bit is set on the result in both modes; MaskHandleNeeded passes the combined
            // value to CopyBitmapAsMask.
            Result_2 |= ColorTransparentFlag;
            return Result_2;
        }

        /// <summary>
        /// Original Delphi method: ReadStream
        /// </summary>
        internal void ReadStream(Elrevia.Vcl.Classes.TStream Stream, int Size)
        {
            // Size is the byte count of the encoded image, counted from the current position. A
            // Size of 0 installs an empty image.
            Elrevia.Vcl.Classes.TMemoryStream LStream_5;
            global::Elrevia.Vcl.Windows.tagDIBSECTION LDIB_6 = default;
            LDIB_6.__Initialize__();
            FreeContext();
            if (Size == 0)
                NewImage(0, 0, LDIB_6, null, null);
            else if (Stream.Position == 0)
                ReadDIB(Stream, (uint)Size);
            else
            {
                // Otherwise exactly Size bytes are copied into a fresh memory stream, so ReadDIB
                // sees a stream that holds only the image. Example: ReadData has already consumed
                // the 4-byte prefix, so Position is 4 and this branch runs.
                LStream_5 = new Elrevia.Vcl.Classes.TMemoryStream();
                LStream_5.SetSize(Size);
                LStream_5.CopyFrom(Stream, Size);
                LStream_5.Position = 0;
                ReadDIB(LStream_5, (uint)Size);
            }
        }

        /// <summary>
        /// Original Delphi method: ReadDIB
        /// </summary>
        internal void ReadDIB(Elrevia.Vcl.Classes.TStream Stream, uint ImageSize)
        {
            Elrevia.Vcl.Classes.TMemoryStream LStream_5;
            global::System.Drawing.Bitmap LBitmap_6;
            global::System.Drawing.Imaging.ImageFormat LImageFormat_7;
            uint LHandle_9 = default, LPalette_10 = default;
            global::Elrevia.Vcl.Windows.tagDIBSECTION LDIB_11 = default;
            LDIB_11.__Initialize__();
            // Decodes with System.Drawing through a CLR stream wrapper, so the format is whatever
            // Image.FromStream recognizes.
            LBitmap_6 = global::System.Drawing.Image.FromStream(global::Elrevia.Vcl.Classes.TStreamToCLRStream
.GetStream(Stream)) as global::System.Drawing.Bitmap;
            // Converts the decoded bitmap into a GDI handle, a palette and a DIB description.
            // RawFormat is read before the Bitmap is disposed on the next line.
            InternalLoadFromBitmap(LBitmap_6, ref LHandle_9, ref LPalette_10, ref LDIB_11);
            LImageFormat_7 = LBitmap_6.RawFormat;
            ((global::System.IDisposable)LBitmap_6).Dispose();
            LStream_5 = new Elrevia.Vcl.Classes.TMemoryStream();
            // Re-reads the encoded bytes from the last ImageSize bytes of the stream and keeps
            // them as the saved stream. WriteStream can then write them back unchanged. Example: a
            // 1000-byte stream with an ImageSize of 1000 is read again from position 0.
            Stream.Position = Stream.Size - (int)ImageSize;
            LStream_5.SetSize((int)ImageSize);
            LStream_5.CopyFrom(Stream, (int)ImageSize);
            NewImage(LHandle_9, LPalette_10, LDIB_11, LImageFormat_7, LStream_5);
            Changed(this);
        }

        /// <summary>
        /// Original Delphi method: SetHandle
        /// </summary>
        internal void SetHandle([Elrevia.Vcl.Windows.HBITMAP] uint Value)
        {
            // Adopts a handle supplied by the caller and does nothing if it is already the current
            // one. GetObject fills the description from the handle; a Value of 0 leaves the
            // description initialized but empty.
            TBitmapImage LInfo_3;
            uint LCopy_4;
            global::Elrevia.Vcl.Windows.tagDIBSECTION LDIB_5 = default;
            LDIB_5.__Initialize__();
            LInfo_3 = FImage;
            if (LInfo_3.FHandle != Value)
            {
                FreeContext();
                if (Value != 0)
                    Elrevia.Vcl.Windows.Unit.GetObject(Value, Marshal.SizeOf(LDIB_5.GetType()), out LDIB_5);
                // A sole owner moves its palette into the new image and clears the field, so the
                // palette is not released together with the old image. A shared image keeps its
                // palette, and a copy is made unless it is SystemPalette16.
                if (LInfo_3.FRefCount == 1)
                {
                    LCopy_4 = LInfo_3.FPalette;
                    LInfo_3.FPalette = 0;
                }
                else if (LInfo_3.FPalette == (uint)Elrevia.Vcl.Graphics.Unit.SystemPalette16.Handle)
                    LCopy_4 = (uint)Elrevia.Vcl.Graphics.Unit.SystemPalette16.Handle;
                else
                    LCopy_4 = Elrevia.Vcl.Graphics.Unit.CopyPalette(LInfo_3.FPalette);
                try
                {
                    // If NewImage throws, the palette prepared for the new image is deleted and
                    // the exception is rethrown.
                    NewImage(Value, LCopy_4, LDIB_5, null, null);
                }
                catch (global::System.Exception E)
                {
                    object LExceptObject = E is global::System.Runtime.CompilerServices.RuntimeWrappedException ? ((global::System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
                    Elrevia.Delphi.System.Unit.FExceptObject = LExceptObject;
                    Elrevia.Vcl.Graphics.Unit.InternalDeletePalette(LCopy_4);
                    throw;
                }

                Changed(this);
            }
        }

        /// <summary>
        /// Original Delphi method: SetHandleType
        /// </summary>
        internal virtual unsafe void SetHandleType(TBitmapHandleType Value)
        {
            // Does nothing when the requested type already matches GetHandleType.
            TBitmapImage LInfo_3;
            uint LCopy_4, LInfoCopy_5;
            bool LOldRef_6;
            global::Elrevia.Vcl.Windows.tagDIBSECTION LNewDIB_7 = default;
            LNewDIB_7.__Initialize__();
            if (Value != GetHandleType())
            {
                LInfo_3 = FImage;
                // An image with no handles records only the request, through biSize: 0 stands for
                // a device-dependent bitmap and the header size stands for a DIB. GetHandleType
                // reads that value back. No Changed notification is sent in this case.
                if (LInfo_3.FHandle == 0 && LInfo_3.FDIBHandle == 0)
                    if (Value == TBitmapHandleType.bmDDB)
                        LInfo_3.FDIB.dsBmih.biSize = 0;
                    else
                        LInfo_3.FDIB.dsBmih.biSize = (uint)sizeof(tagBITMAPINFOHEADER);
                else
                {
                    if (Value == TBitmapHandleType.bmDIB)
                    {
                        // Returns without notifying when the DIB section is already the primary
                        // handle.
                        if ((LInfo_3.FDIBHandle != 0) && (LInfo_3.FDIBHandle == LInfo_3.FHandle))
                        {
                            return;
                        }

                        // Ensures that the palette and the DIB section exist before the DIB
                        // becomes the primary handle.
                        FreeContext();
                        PaletteNeeded();
                        DIBNeeded();
                        // A sole owner moves its DIB handle and palette into a new image and
                        // zeroes the old fields, so the handles are not freed with the old image.
                        // A shared image is copied instead.
                        if (LInfo_3.FRefCount == 1)
                        {
                            LInfoCopy_5 = LInfo_3.FDIBHandle;
                            LInfo_3.FDIBHandle = 0;
                            LCopy_4 = LInfo_3.FPalette;
                            LInfo_3.FPalette = 0;
                            NewImage(LInfoCopy_5, LCopy_4, LInfo_3.FDIB, LInfo_3.FImageFormat, null);
                        }
                        else
                            CopyImage(LInfo_3.FDIBHandle, LInfo_3.FPalette, LInfo_3.FDIB);
                    }
                    else
                    {
                        // Returns early when a separate device-dependent handle already exists.
                        if ((LInfo_3.FHandle != 0) && (LInfo_3.FHandle != LInfo_3.FDIBHandle))
                        {
                            return;
                        }

                        FreeContext();
                        PaletteNeeded();
                        LNewDIB_7 = LInfo_3.FDIB;
                        // Builds the target description with biSize 0, the same marker
                        // GetHandleType reads as bmDDB, and CopyBitmap creates the new handle from
                        // the DIB section.
                        LNewDIB_7.UniqueBitfields();
                        LNewDIB_7.dsBmih.biSize = 0;
                        // A sole owner stores the new handle next to its existing DIB and keeps
                        // its palette. A shared image gets a palette copy and a new image of its
                        // own.
                        LOldRef_6 = LInfo_3.FRefCount == 1;
                        if (LOldRef_6)
                            LCopy_4 = LInfo_3.FPalette;
                        else
                            LCopy_4 = Elrevia.Vcl.Graphics.Unit.CopyPalette(LInfo_3.FPalette);
                        LInfoCopy_5 = Elrevia.Vcl.Graphics.Unit.CopyBitmap(LInfo_3.FDIBHandle, LInfo_3.FPalette, LCopy_4, ref LNewDIB_7, null);
                        if (LOldRef_6)
                            LInfo_3.FHandle = LInfoCopy_5;
                        else
                            NewImage(LInfoCopy_5, LCopy_4, LNewDIB_7, LInfo_3.FImageFormat, null);
                    }

                    Changed(this);
                }
            }
        }

        /// <summary>
        /// Original Delphi method: SetImageFormat
        /// </summary>
        internal void SetImageFormat(global::System.Drawing.Imaging.ImageFormat Value)
        {
            // Formats are compared with object.Equals, so two null values count as equal. A new
            // format discards the saved stream, and WriteStream then encodes again in that format.
            TBitmapImage LInfo_3;
            LInfo_3 = FImage;
            object imageFormat = Value;
            object fImageFormat = LInfo_3.FImageFormat;
            if (!object.Equals(imageFormat, fImageFormat))
            {
                LInfo_3.FImageFormat = Value;
                object LSaveStream = FImage.FSaveStream;
                Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref LSaveStream);
                FImage.FSaveStream = LSaveStream as Elrevia.Vcl.Classes.TMemoryStream;
            }
        }

        /// <summary>
        /// Original Delphi method: SetMaskHandle
        /// </summary>
        internal void SetMaskHandle([Elrevia.Vcl.Windows.HBITMAP] uint Value)
        {
            // Stores the caller's mask and marks it valid, so MaskHandleNeeded keeps it until the
            // next Changed clears FMaskBitsValid.
            TBitmapImage LInfo_3;
            LInfo_3 = FImage;
            if (LInfo_3.FMaskHandle != Value)
            {
                LInfo_3.FMaskHandle = Value;
                FMaskValid = true;
                FMaskBitsValid = true;
            }
        }

        /// <summary>
        /// Original Delphi method: SetTransparentColor
        /// </summary>
        internal void SetTransparentColor(TColor Value)
        {
            TBitmapImage LInfo_3;
            if (Value != FTransparentColor)
            {
                // The mode follows the color: ColorDefault selects tmAuto and any other value
                // selects tmFixed.
                if (Value == ColorDefault)
                    FTransparentMode = TTransparentMode.tmAuto;
                else
                    FTransparentMode = TTransparentMode.tmFixed;
                FTransparentColor = Value;
                // A shared image is replaced by a private copy, so the mask later built for this
                // color is not placed in an image that other bitmaps share. HandleNeeded runs
                // first so that a dormant image has a handle to copy.
                if (FImage.FRefCount > 1)
                {
                    LInfo_3 = FImage;
                    HandleNeeded();
                    CopyImage(LInfo_3.FHandle, LInfo_3.FPalette, LInfo_3.FDIB);
                }

                // Changed clears FMaskBitsValid, so the next transparent draw builds the mask
                // again for the new color.
                Changed(this);
            }
        }

        /// <summary>
        /// Original Delphi method: SetTransparentMode
        /// </summary>
        internal void SetTransparentMode(TTransparentMode Value)
        {
            // Switching to fixed mode freezes the color currently in effect. That value always
            // carries ColorTransparentFlag and so never equals ColorDefault, which makes
            // SetTransparentColor select tmFixed. Switching to automatic mode stores ColorDefault.
            if (Value != FTransparentMode)
                if (Value == TTransparentMode.tmAuto)
                    SetTransparentColor(ColorDefault);
                else
                    SetTransparentColor(GetTransparentColor());
        }

        /// <summary>
        /// Original Delphi method: TransparentColorStored
        /// </summary>
        internal bool TransparentColorStored() => FTransparentMode == TTransparentMode.tmFixed;

        /// <summary>
        /// Original Delphi method: WriteStream
        /// </summary>
        internal void WriteStream(Elrevia.Vcl.Classes.TStream Stream, bool WriteSize)
        {
            Elrevia.Vcl.Classes.TMemoryStream LStream_5;
            uint LSize_7;
            // When the encoded bytes were kept from loading or from Dormant, they are written
            // verbatim. The optional 4-byte length comes first, which is the layout ReadData
            // expects.
            if (FImage.FSaveStream != null)
            {
                LSize_7 = (uint)FImage.FSaveStream.Size;
                if (WriteSize)
                    Stream.WriteBuffer(LSize_7, 4);
                Stream.Write(FImage.FSaveStream.Memory, (int)FImage.FSaveStream.Size);
            }
            else
            {
                // Otherwise the output is encoded from the DIB section. When there is still no DIB
                // handle after DIBNeeded, nothing at all is written, not even a length.
                DIBNeeded();
                if (FImage.FDIBHandle != 0)
                {
                    global::System.Drawing.Imaging.ImageFormat LImageFormat_59;
                    // Builds a System.Drawing.Bitmap from the DIB handle. When no format was
                    // recorded, BMP is used.
                    global::System.Drawing.Bitmap LBitmap_65 = global::System.Drawing.Image.FromHbitmap(new global::System.IntPtr((int)FImage.FDIBHandle));
                    if (FImage.FImageFormat == null)
                        LImageFormat_59 = global::System.Drawing.Imaging.ImageFormat.Bmp;
                    else
                        LImageFormat_59 = FImage.FImageFormat;
                    // The length has to come before the data, so the image is encoded into a
                    // memory stream first to learn its size. Without a length, it is encoded
                    // straight into the target stream.
                    if (WriteSize)
                    {
                        LStream_5 = new Elrevia.Vcl.Classes.TMemoryStream();
                        ((global::System.Drawing.Image)LBitmap_65).Save(global::Elrevia.Vcl.Classes.TStreamToCLRStream.
    GetStream(LStream_5), LImageFormat_59);
                        LSize_7 = (uint)LStream_5.Size;
                        Stream.WriteBuffer(LSize_7, 4);
                        Stream.Write(LStream_5.Memory, (int)LStream_5.Size);
                    }
                    else
                        ((global::System.Drawing.Image)LBitmap_65).Save(global::Elrevia.Vcl.Classes.TStreamToCLRStream.GetStream(Stream),
                                                                            LImageFormat_59);
                }
            }
        }

        /// <summary>
        /// Original Delphi method: Changed
        /// </summary>
        protected internal override void Changed(object Sender)
        {
            // Marks the mask bits as out of date before the base notification, so the next
            // MaskHandleNeeded rebuilds the mask from the changed pixels.
            FMaskBitsValid = false;
            base.Changed(Sender);
        }

        /// <summary>
        /// Original Delphi method: Draw
        /// </summary>
        protected internal override void Draw(TCanvas ACanvas, [global::System.Runtime.InteropServices.In] Elrevia.Vcl.Types.TRect Rect)
        {
            TBitmapImage LInfo_3;
            LInfo_3 = FImage;
            // The destination canvas needs a valid device context before the raw GDI calls that
            // follow.
            ACanvas.RequiredState(TCanvasState.csHandleValid | TCanvasState.csFontValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
            PaletteNeeded();
            uint LMaskDC_4;
            int LBitsPerPixel_5;
            bool LRestorePalette_6;
            uint LOldPalette_7 = 0;
            LRestorePalette_6 = false;
            // The bitmap's palette is selected into the destination with true as the
            // force-background argument and then realized. It is restored in the outer finally
            // block only when one was selected.
            if (LInfo_3.FPalette != 0)
            {
                LOldPalette_7 = Elrevia.Vcl.Windows.Unit.SelectPalette(ACanvas.FHandle, LInfo_3.FPalette, (Elrevia.Delphi.System.LongBool)(-1));
                Elrevia.Vcl.Windows.Unit.RealizePalette(ACanvas.FHandle);
                LRestorePalette_6 = true;
            }

            // The destination's depth is the product of two device capabilities, compared with the
            // bitmap's bits-per-pixel times planes. Halftoning applies only when the destination
            // has 8 bits or fewer and is shallower than the bitmap. Example: an 8-bit display with
            // a 24-bit bitmap uses halftoning, while a 32-bit display does not.
            LBitsPerPixel_5 = Elrevia.Vcl.Windows.Unit.GetDeviceCaps(ACanvas.FHandle, 12) * Elrevia.Vcl.Windows.Unit.GetDeviceCaps(ACanvas.FHandle, 14);
            bool LHalftone_8;
            if (LBitsPerPixel_5 > 8 || LBitsPerPixel_5 >= LInfo_3.FDIB.dsBm.bmBitsPixel * LInfo_3.FDIB.dsBm.bmPlanes)
                LHalftone_8 = false;
            else
                LHalftone_8 = true;
            if (LHalftone_8)
            {
                Elrevia.Vcl.Types.TPoint LOrigin_9;
                // The halftone case sets stretch mode 4 and writes the brush origin back
                // unchanged, so the origin is applied again after the mode switch.
                Elrevia.Vcl.Windows.Unit.GetBrushOrgEx(ACanvas.FHandle, out LOrigin_9);
                Elrevia.Vcl.Windows.Unit.SetStretchBltMode(ACanvas.FHandle, 4);
                Elrevia.Vcl.Windows.Unit.SetBrushOrgEx(ACanvas.FHandle, LOrigin_9.X, LOrigin_9.Y, out LOrigin_9);
            }
            else if (!Monochrome)
                Elrevia.Vcl.Windows.Unit.SetStretchBltMode(ACanvas.Handle, 3);
            try
            {
                // The mask is built before this bitmap's own canvas is made valid, because
                // MaskHandleNeeded calls FreeContext and would release the source context again.
                if (Transparent)
                    MaskHandleNeeded();
                Canvas.RequiredState(TCanvasState.csHandleValid | TCanvasState.csFontValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
                if (Transparent)
                {
                    uint LOldMask_10 = 0;
                    LMaskDC_4 = 0;
                    try
                    {
                        // A temporary memory DC holds the mask for the blit, and GDICheck raises
                        // an error when creation fails. The finally block restores the DC's
                        // previous selection only if SelectObject succeeded, and deletes the DC
                        // only if it was created.
                        LMaskDC_4 = (uint)Elrevia.Vcl.Graphics.Unit.GDICheck((int)Elrevia.Vcl.Windows.Unit.CreateCompatibleDC(0));
                        LOldMask_10 = Elrevia.Vcl.Windows.Unit.SelectObject(LMaskDC_4, LInfo_3.FMaskHandle);
                        // The source rectangle is always the whole bitmap and the destination is
                        // Rect, so the image is stretched to fit Rect in both directions.
                        Elrevia.Vcl.Graphics.Unit.TransparentStretchBlt(ACanvas.FHandle, Rect.Left, Rect.Top, Rect.Right - Rect.Left, Rect.Bottom - Rect.Top,
                            Canvas.FHandle, 0, 0, LInfo_3.FDIB.dsBm.bmWidth, LInfo_3.FDIB.dsBm.bmHeight, LMaskDC_4, 0, 0);
                    }
                    finally
                    {
                        if (LOldMask_10 != 0)
                            Elrevia.Vcl.Windows.Unit.SelectObject(LMaskDC_4, LOldMask_10);
                        if (LMaskDC_4 != 0)
                            Elrevia.Vcl.Windows.Unit.DeleteDC(LMaskDC_4);
                    }
                }
                else
                    Elrevia.Vcl.Windows.Unit.StretchBlt(ACanvas.FHandle, Rect.Left, Rect.Top, Rect.Right - Rect.Left, Rect.Bottom - Rect.Top,
                        Canvas.FHandle, 0, 0, LInfo_3.FDIB.dsBm.bmWidth, LInfo_3.FDIB.dsBm.bmHeight, (uint)ACanvas.CopyMode);
            }
            finally
            {
                if (LRestorePalette_6)
                    Elrevia.Vcl.Windows.Unit.SelectPalette(ACanvas.FHandle, LOldPalette_7, (Elrevia.Delphi.System.LongBool)(-1));
            }
        }

        /// <summary>
        /// Original Delphi method: GetEmpty
        /// </summary>
        protected internal override bool GetEmpty()
        {
            bool Result;
            TBitmapImage LInfo_3;
            LInfo_3 = FImage;
            // A dormant bitmap that holds only a saved stream still counts as not empty. The image
            // is empty only when both handles are 0 and no stream is kept.
            if (LInfo_3.FHandle != 0 || LInfo_3.FDIBHandle != 0 || LInfo_3.FSaveStream != null)
                Result = false;
            else
                Result = true;
            return Result;
        }

        /// <summary>
        /// Original Delphi method: GetHeight
        /// </summary>
        protected internal override int GetHeight() => global::System.Math.Abs(FImage.FDIB.dsBm.bmHeight);

        /// <summary>
        /// Original Delphi method: GetPalette
        /// </summary>
        [return: Elrevia.Vcl.Windows.HPALETTE]
        protected internal override uint GetPalette()
        {
            // The palette is derived lazily and stays owned by the image.
            PaletteNeeded();
            return FImage.FPalette;
        }

        /// <summary>
        /// Original Delphi method: GetWidth
        /// </summary>
        protected internal override int GetWidth() => FImage.FDIB.dsBm.bmWidth;

        /// <summary>
        /// Original Delphi method: HandleNeeded
        /// </summary>
        protected internal void HandleNeeded()
        {
            TBitmapImage LInfo_3;
            // This block runs only for a dormant bitmap, which has no handles but has a saved
            // stream. It decodes that stream again from the start.
            if (FImage.FHandle == 0 && FImage.FDIBHandle == 0 && FImage.FSaveStream != null)
            {
                FImage.FSaveStream.Position = 0;
                Elrevia.Vcl.Classes.TNotifyEvent LOnChange_4 = get_OnChange();
                try
                {
                    // OnChange is cleared during the reload so it raises no change notification,
                    // and the finally block puts the handler back even if the reload fails.
                    set_OnChange(null);
                    LoadFromStream(FImage.FSaveStream);
                }
                finally
                {
                    set_OnChange(LOnChange_4);
                }
            }

            // FImage is read after the reload so the code sees whatever image it installed. When
            // there is no separate handle, the DIB section handle also serves as FHandle.
            LInfo_3 = FImage;
            if (LInfo_3.FHandle == 0)
                LInfo_3.FHandle = LInfo_3.FDIBHandle;
        }

        /// <summary>
        /// Original Delphi method: MaskHandleNeeded
        /// </summary>
        protected internal void MaskHandleNeeded()
        {
            // The mask is rebuilt only when one of the two flags is false. SetMaskHandle sets both
            // flags and Changed clears only FMaskBitsValid.
            if (!FMaskValid || !FMaskBitsValid)
            {
                TBitmapImage LInfo_3;
                TBitmapImage LOldInfo_4;
                LOldInfo_4 = FImage;
                if (LOldInfo_4.FMaskHandle != 0)
                {
                    // The old mask is deselected from any DC before it is deleted, because GDI
                    // does not delete a bitmap that is still selected into a DC.
                    Elrevia.Vcl.Graphics.Unit.DeselectBitmap(LOldInfo_4.FMaskHandle);
                    Elrevia.Vcl.Windows.Unit.DeleteObject(LOldInfo_4.FMaskHandle);
                    LOldInfo_4.FMaskHandle = 0;
                }

                FreeContext();
                // HandleNeeded ensures FHandle is non-zero, including for a dormant bitmap, before
                // CopyBitmapAsMask builds the mask from it, its palette and the flagged
                // transparent color.
                HandleNeeded();
                LInfo_3 = FImage;
                LInfo_3.FMaskHandle = Elrevia.Vcl.Graphics.Unit.CopyBitmapAsMask(LInfo_3.FHandle, LInfo_3.FPalette, (uint)GetTransparentColor());
                FMaskValid = true;
                FMaskBitsValid = true;
            }
        }

        /// <summary>
        /// Original Delphi method: PaletteNeeded
        /// </summary>
        protected internal void PaletteNeeded()
        {
            TBitmapImage LInfo_3;
            LInfo_3 = FImage;
            // Runs only when palettes are not being ignored, no palette exists yet and a DIB
            // section is present.
            if (!FIgnorePalette && LInfo_3.FPalette == 0 && LInfo_3.FDIBHandle != 0)
            {
                // The DIB is deselected when it doubles as the primary handle, before its color
                // table is read.
                if (LInfo_3.FHandle == LInfo_3.FDIBHandle)
                    Elrevia.Vcl.Graphics.Unit.DeselectBitmap(LInfo_3.FDIBHandle);
                // The number of entries requested is 2 raised to biBitCount. Example: 8 bits gives
                // 256 entries and 4 bits gives 16.
                LInfo_3.FPalette = Elrevia.Vcl.Graphics.Unit.PaletteFromDIBColorTable((int)LInfo_3.FDIBHandle, new uint[0], 1 << LInfo_3.FDIB.dsBmih.biBitCount);
                // When the color table yields no palette, a halftone palette is used if the screen
                // is shallower than the bitmap, for example an 8-bit screen with a 24-bit bitmap.
                // FHalftone stays true once it has been set.
                if (LInfo_3.FPalette == 0)
                {
                    uint LDC_4 = (uint)Elrevia.Vcl.Graphics.Unit.GDICheck((int)Elrevia.Vcl.Windows.Unit.GetDC(0));
                    LInfo_3.FHalftone = LInfo_3.FHalftone
                        || Elrevia.Vcl.Windows.Unit.GetDeviceCaps(LDC_4, 12) * Elrevia.Vcl.Windows.Unit.GetDeviceCaps(LDC_4, 14)
                            < LInfo_3.FDIB.dsBm.bmBitsPixel * LInfo_3.FDIB.dsBm.bmPlanes;
                    if (LInfo_3.FHalftone)
                        LInfo_3.FPalette = Elrevia.Vcl.Windows.Unit.CreateHalftonePalette(LDC_4);
                    Elrevia.Vcl.Windows.Unit.ReleaseDC(0, LDC_4);
                    // If no palette could be made, IgnorePalette is set so that later calls skip
                    // this work.
                    if (LInfo_3.FPalette == 0)
                        IgnorePalette = true;
                }
            }
        }

        /// <summary>
        /// Original Delphi method: ReadData
        /// </summary>
        protected internal override void ReadData(Elrevia.Vcl.Classes.TStream Stream)
        {
            // Reads the 4-byte length that WriteData writes, then decodes that many bytes from the
            // position right after it.
            int LSize_3 = 0;
            Stream.Read(ref LSize_3, 4);
            ReadStream(Stream, LSize_3);
        }

        /// <summary>
        /// Original Delphi method: SetHeight
        /// </summary>
        protected internal override void SetHeight(int Value)
        {
            TBitmapImage LInfo_3;
            global::Elrevia.Vcl.Windows.tagDIBSECTION LDIB_4 = default;
            LDIB_4.__Initialize__();
            LInfo_3 = FImage;
            // The new height goes into both the BITMAP part and the header part of the
            // description, and CopyImage builds a new bitmap of that size from the current handle.
            // HandleNeeded first gives a dormant image a source to copy.
            if (LInfo_3.FDIB.dsBm.bmHeight != Value)
            {
                HandleNeeded();
                LDIB_4 = LInfo_3.FDIB;
                LDIB_4.UniqueBitfields();
                LDIB_4.dsBm.bmHeight = Value;
                LDIB_4.dsBmih.biHeight = Value;
                CopyImage(LInfo_3.FHandle, LInfo_3.FPalette, LDIB_4);
                Changed(this);
            }
        }

        /// <summary>
        /// Original Delphi method: SetPalette
        /// </summary>
        protected internal override void SetPalette([Elrevia.Vcl.Windows.HPALETTE] uint Value)
        {
            TBitmapImage LInfo_3;
            uint LBitmap_4;
            global::Elrevia.Vcl.Windows.tagDIBSECTION LDIB_5 = default;
            LDIB_5.__Initialize__();
            if (FImage.FPalette != Value)
            {
                LInfo_3 = FImage;
                // Clearing the palette of an image this bitmap owns alone only deletes the palette
                // in place, without touching the bitmap.
                if (Value == 0 && LInfo_3.FRefCount == 1)
                {
                    Elrevia.Vcl.Graphics.Unit.InternalDeletePalette(LInfo_3.FPalette);
                    LInfo_3.FPalette = 0;
                }
                else
                {
                    // Otherwise the bitmap is copied into one built for the new palette, and the
                    // new image takes ownership of Value. If NewImage fails, the new bitmap is
                    // deleted and the exception is rethrown.
                    FreeContext();
                    HandleNeeded();
                    LDIB_5 = LInfo_3.FDIB;
                    LDIB_5.UniqueBitfields();
                    LBitmap_4 = Elrevia.Vcl.Graphics.Unit.CopyBitmap(LInfo_3.FHandle, LInfo_3.FPalette, Value, ref LDIB_5, null);
                    try
                    {
                        NewImage(LBitmap_4, Value, LDIB_5, null, null);
                    }
                    catch (global::System.Exception E)
                    {
                        object LExceptObject = E is global::System.Runtime.CompilerServices.RuntimeWrappedException ? ((global::System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
                        Elrevia.Delphi.System.Unit.FExceptObject = LExceptObject;
                        Elrevia.Vcl.Windows.Unit.DeleteObject(LBitmap_4);
                        throw;
                    }
                }

                // Brings the DIB section's color table into line with the new palette.
                // PaletteModified then tells owners that the palette needs to be realized again.
                Elrevia.Vcl.Graphics.Unit.UpdateDIBColorTable(FImage.FDIBHandle, Value, FImage.FDIB);
                PaletteModified = true;
                Changed(this);
            }
        }

        /// <summary>
        /// Original Delphi method: SetWidth
        /// </summary>
        protected internal override void SetWidth(int Value)
        {
            TBitmapImage LInfo_3;
            global::Elrevia.Vcl.Windows.tagDIBSECTION LDIB_4 = default;
            LDIB_4.__Initialize__();
            LInfo_3 = FImage;
            // Works like SetHeight, for the width fields: the new width goes into both parts of
            // the description, and a copy of the bitmap at the new size replaces the current
            // image.
            if (LInfo_3.FDIB.dsBm.bmWidth != Value)
            {
                HandleNeeded();
                LDIB_4 = LInfo_3.FDIB;
                LDIB_4.UniqueBitfields();
                LDIB_4.dsBm.bmWidth = Value;
                LDIB_4.dsBmih.biWidth = Value;
                CopyImage(LInfo_3.FHandle, LInfo_3.FPalette, LDIB_4);
                Changed(this);
            }
        }

        /// <summary>
        /// Original Delphi method: WriteData
        /// </summary>
        protected internal override void WriteData(Elrevia.Vcl.Classes.TStream Stream) => WriteStream(Stream, true);

        public TBitmap()
        {
            // A new bitmap starts in automatic transparency mode and holds one reference to an
            // image of its own.
            FTransparentColor = ColorDefault;
            FImage = new TBitmapImage();
            FImage.Reference();
            // When the unit-level DDBsOnly flag is set, the empty image is set to device-dependent
            // through SetHandleType.
            if (Elrevia.Vcl.Graphics.Unit.DDBsOnly)
                HandleType = TBitmapHandleType.bmDDB;
        }

        public virtual void Dispose()
        {
            // Disposed_ makes a repeated call do nothing. The canvas context is released before
            // the image reference is dropped and the canvas is freed.
            if (!(Disposed_))
            {
                FreeContext();
                FImage.Release();
                FCanvas?.Free();
                Disposed_ = true;
            }
        }

        /// <summary>
        /// Original Delphi method: Assign
        /// </summary>
        public override void Assign(System.MarshalByRefObject Source)
        {
            uint LHandle_4 = default, LPalette_5 = default;
            global::Elrevia.Vcl.Windows.tagDIBSECTION LDIB_6 = default;
            LDIB_6.__Initialize__();
            // Taking the source's reference before releasing the own one keeps self-assignment
            // safe: A.Assign(A) never drops the count to zero in between. The swap happens under
            // BitmapImageLock, and the transparency settings are copied too. A null source
            // installs an empty image.
            if ((Source == null) || (Source is TBitmap))
            {
                Monitor.Enter(Elrevia.Vcl.Graphics.Unit.BitmapImageLock);
                try
                {
                    if (Source != null)
                    {
                        (((TBitmap)Source)).FImage.Reference();
                        FImage.Release();
                        FImage = (((TBitmap)Source)).FImage;
                        FTransparent = (((TBitmap)Source)).FTransparent;
                        FTransparentColor = (((TBitmap)Source)).FTransparentColor;
                        FTransparentMode = (((TBitmap)Source)).FTransparentMode;
                    }
                    else
                        NewImage(0, 0, LDIB_6, null, null);
                }
                finally
                {
                    Monitor.Exit(Elrevia.Vcl.Graphics.Unit.BitmapImageLock);
                }

                // Both TBitmap and null sources end here: the palette is flagged as modified when
                // one exists, and Changed notifies.
                PaletteModified = Palette != 0;
                Changed(this);
            }
            else if (Source is global::System.Drawing.Bitmap)
            {
                // A System.Drawing.Bitmap is converted into handles, and its RawFormat is kept so
                // that WriteStream later encodes in the same format. Any other source goes to the
                // base class.
                FreeContext();
                InternalLoadFromBitmap(((global::System.Drawing.Bitmap)Source), ref LHandle_4, ref LPalette_5, ref LDIB_6);
                NewImage(LHandle_4, LPalette_5, LDIB_6, ((global::System.Drawing.Bitmap)Source).RawFormat, null);
                PaletteModified = Palette != 0;
                Changed(this);
            }
            else
                base.Assign(Source);
        }

        /// <summary>
        /// Original Delphi method: Dormant
        /// </summary>
        public void Dormant()
        {
            // Saves the encoded image to memory, then installs an image with no handles. It keeps
            // only that stream and a description whose bmBits is cleared, so Width and Height
            // still answer. The canvas is freed, and HandleNeeded later rebuilds everything from
            // the stream.
            Elrevia.Vcl.Classes.TMemoryStream LStream_3;
            global::Elrevia.Vcl.Windows.tagDIBSECTION LDIB_4 = default;
            LDIB_4.__Initialize__();
            LStream_3 = new Elrevia.Vcl.Classes.TMemoryStream();
            SaveToStream(LStream_3);
            LStream_3.Size = LStream_3.Size;
            LDIB_4 = FImage.FDIB;
            LDIB_4.UniqueBitfields();
            LDIB_4.dsBm.bmBits = global::System.IntPtr.Zero;
            FreeContext();
            object LCanvas = FCanvas;
            Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref LCanvas);
            FCanvas = LCanvas as TCanvas;
            NewImage(0, 0, LDIB_4, FImage.FImageFormat, LStream_3);
        }

        /// <summary>
        /// Original Delphi method: FreeImage
        /// </summary>
        public void FreeImage()
        {
            TBitmapImage LInfo_3;
            LInfo_3 = FImage;
            // A shared image is first copied into a private one. A halftone palette is not carried
            // over, and 0 is passed instead.
            if (LInfo_3.FRefCount > 1)
            {
                HandleNeeded();
                uint LPal_4;
                if (LInfo_3.FHalftone)
                    LPal_4 = 0;
                else
                    LPal_4 = LInfo_3.FPalette;
                CopyImage(LInfo_3.FHandle, LPal_4, LInfo_3.FDIB);
            }
            else if (LInfo_3.FHandle != 0 && LInfo_3.FHandle != LInfo_3.FDIBHandle)
            {
                if (LInfo_3.FDIBHandle != 0 && (int)Elrevia.Vcl.Windows.Unit.DeleteObject(LInfo_3.FDIBHandle) == 0)
                    Elrevia.Vcl.Graphics.Unit.GDIError();
                LInfo_3.FDIBHandle = 0;
                LInfo_3.FDIB.dsBm.bmBits = global::System.IntPtr.Zero;
            }
        }

        /// <summary>
        /// Original Delphi method: HandleAllocated
        /// </summary>
        public bool HandleAllocated()
        {
            bool Result;
            // Only FHandle counts here, so an image that has only a DIB handle reports false until
            // HandleNeeded copies that handle into FHandle.
            if (FImage == null || FImage.FHandle == 0)
                Result = false;
            else
                Result = true;
            return Result;
        }

        /// <summary>
        /// Original Delphi method: LoadFromBitmap
        /// </summary>
        public void LoadFromBitmap(global::System.Drawing.Bitmap Bitmap)
        {
            global::Elrevia.Vcl.Windows.tagDIBSECTION LDIB_3 = default;
            LDIB_3.__Initialize__();
            uint LHandle_4 = default;
            uint LPalette_5 = default;
            // The format of the System.Drawing bitmap is kept so that saving reproduces it. No
            // saved stream is attached.
            InternalLoadFromBitmap(Bitmap, ref LHandle_4, ref LPalette_5, ref LDIB_3);
            NewImage(LHandle_4, LPalette_5, LDIB_3, Bitmap.RawFormat, null);
            Changed(this);
        }

        /// <summary>
        /// Original Delphi method: LoadFromClipboardFormat
        /// </summary>
        public override void LoadFromClipboardFormat(ushort AFormat, int AData, [Elrevia.Vcl.Windows.HPALETTE] uint APalette)
        {
            global::Elrevia.Vcl.Windows.tagDIBSECTION LDIB_4 = default;
            LDIB_4.__Initialize__();
            // Only format 2 with a non-zero handle is accepted, and anything else raises an
            // InvalidGraphic with the unknown-format message.
            if (AFormat != 2 || AData == 0)
                Elrevia.Vcl.Graphics.Unit.InvalidGraphic(Elrevia.Delphi.System.Unit.LoadResString(typeof(global::Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SUnknownClipboardFormat"));
            FreeContext();
            Elrevia.Vcl.Windows.Unit.GetObject((uint)AData, Marshal.SizeOf(LDIB_4.GetType()), out LDIB_4);
            // A null bmBits means the handle is not a DIB section, so biSize is set to 0 to mark
            // the copy as device-dependent. CopyImage makes a copy, and AData itself is not
            // stored.
            if (LDIB_4.dsBm.bmBits == global::System.IntPtr.Zero)
                LDIB_4.dsBmih.biSize = 0;
            CopyImage((uint)AData, APalette, LDIB_4);
            PaletteModified = Palette != 0;
            Changed(this);
        }

        /// <summary>
        /// Original Delphi method: LoadFromResourceName
        /// </summary>
        public void LoadFromResourceName([In] string ResName, [In] string BaseName, global::System.Reflection.Assembly ResourceAssembly, [DefaultParameterValue(null)] global::System.Globalization.CultureInfo Culture)
        {
            global::System.Resources.ResourceManager LResMan_5;
            LResMan_5 = new global::System.Resources.ResourceManager(BaseName, ResourceAssembly);
            // Looks the name up through a ResourceManager built on BaseName and ResourceAssembly.
            // The as cast gives null when the resource is not a Bitmap.
            LoadFromBitmap(LResMan_5.GetObject(ResName, Culture) as global::System.Drawing.Bitmap);
        }

        /// <summary>
        /// Original Delphi method: LoadFromResourceName
        /// </summary>
        public void LoadFromResourceName([In] string ResName, [In] string BaseName, global::System.Reflection.Assembly ResourceAssembly, global::System.Type ResourceSet, [DefaultParameterValue(null)] global::System.Globalization.CultureInfo Culture)
        {
            global::System.Resources.ResourceManager LResMan_5;
            LResMan_5 = new global::System.Resources.ResourceManager(BaseName, ResourceAssembly, ResourceSet);
            // Same lookup as the overload above, but the ResourceManager also uses the given
            // ResourceSet type.
            LoadFromBitmap(LResMan_5.GetObject(ResName, Culture) as global::System.Drawing.Bitmap);
        }

        /// <summary>
        /// Original Delphi method: LoadFromResourceName
        /// </summary>
        public void LoadFromResourceName([In] string ResName, global::System.Type AType, [DefaultParameterValue(null)] global::System.Globalization.CultureInfo Culture)
        {
            global::System.Resources.ResourceManager LResMan_4;
            LResMan_4 = new global::System.Resources.ResourceManager(AType);
            // The ResourceManager here is built from AType, which supplies both the base name and
            // the assembly.
            LoadFromBitmap(LResMan_4.GetObject(ResName, Culture) as global::System.Drawing.Bitmap);
        }

        /// <summary>
        /// Original Delphi method: LoadFromResourceName
        /// </summary>
        public void LoadFromResourceName(int Instance, [In] string ResName)
        {
            uint LHandle_4;
            global::Elrevia.Vcl.Windows.tagDIBSECTION LDIB_5 = default;
            LDIB_5.__Initialize__();
            // Loads a bitmap resource from the module Instance through Win32 LoadImage and adopts
            // the handle directly without a palette. GetObject supplies the description that
            // NewImage stores.
            LHandle_4 = (uint)Elrevia.Vcl.Windows.Unit.LoadImage(Instance, ResName, 0u, 0, 0, 8256u);
            Elrevia.Vcl.Windows.Unit.GetObject(LHandle_4, Marshal.SizeOf(LDIB_5.GetType()), out LDIB_5);
            NewImage(LHandle_4, 0, LDIB_5, null, null);
            Changed(this);
        }

        /// <summary>
        /// Original Delphi method: LoadFromResourceID
        /// </summary>
        public void LoadFromResourceID(int Instance, int ResID)
        {
            uint LHandle_4;
            global::Elrevia.Vcl.Windows.tagDIBSECTION LDIB_5 = default;
            LDIB_5.__Initialize__();
            // The same as loading by name, except that the resource is identified by the integer
            // ResID.
            LHandle_4 = (uint)Elrevia.Vcl.Windows.Unit.LoadImage(Instance, ResID, 0u, 0, 0, 8256u);
            Elrevia.Vcl.Windows.Unit.GetObject(LHandle_4, Marshal.SizeOf(LDIB_5.GetType()), out LDIB_5);
            NewImage(LHandle_4, 0, LDIB_5, null, null);
            Changed(this);
        }

        /// <summary>
        /// Original Delphi method: LoadFromStream
        /// </summary>
        public override void LoadFromStream(Elrevia.Vcl.Classes.TStream Stream) => ReadStream(Stream, (int)(Stream.Size - Stream.Position));

        /// <summary>
        /// Original Delphi method: Mask
        /// </summary>
        public void Mask(TColor TransparentColor)
        {
            uint LHandle_3, LPalette_4;
            global::Elrevia.Vcl.Windows.tagDIBSECTION LDIB_5 = default;
            LDIB_5.__Initialize__();
            LHandle_3 = 0;
            LPalette_4 = 0;
            // Replaces the content of this bitmap with a mask computed from TransparentColor,
            // which is first resolved with ColorToRGB. The palette is copied unless it is
            // SystemPalette16. On failure, both new objects are released and the current image is
            // kept.
            try
            {
                FreeContext();
                HandleNeeded();
                LHandle_3 = Elrevia.Vcl.Graphics.Unit.CopyBitmapAsMask(FImage.FHandle, FImage.FPalette, (uint)Elrevia.Vcl.Graphics.Unit.ColorToRGB(TransparentColor));
                Elrevia.Vcl.Windows.Unit.GetObject(LHandle_3, Marshal.SizeOf(LDIB_5.GetType()), out LDIB_5);
                if (FImage.FPalette == (uint)Elrevia.Vcl.Graphics.Unit.SystemPalette16.Handle)
                    LPalette_4 = FImage.FPalette;
                else
                    LPalette_4 = Elrevia.Vcl.Graphics.Unit.CopyPalette(FImage.FPalette);
                NewImage(LHandle_3, LPalette_4, LDIB_5, null, null);
            }
            catch (global::System.Exception E)
            {
                object LExceptObject = E is global::System.Runtime.CompilerServices.RuntimeWrappedException ? ((global::System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
                Elrevia.Delphi.System.Unit.FExceptObject = LExceptObject;
                Elrevia.Vcl.Graphics.Unit.InternalDeletePalette(LPalette_4);
                if (LHandle_3 != 0)
                    Elrevia.Vcl.Windows.Unit.DeleteObject(LHandle_3);
                throw;
            }

            Changed(this);
        }

        /// <summary>
        /// Original Delphi method: ReleaseHandle
        /// </summary>
        [return: Elrevia.Vcl.Windows.HBITMAP]
        public uint ReleaseHandle()
        {
            uint Result;
            TBitmapImage LInfo_4;
            // Gives the handle to the caller. Changing first makes sure the image is not shared.
            // When the handle is the DIB section, the DIB fields are cleared as well, so the image
            // no longer uses or deletes it.
            HandleNeeded();
            Changing(this);
            LInfo_4 = FImage;
            Result = LInfo_4.FHandle;
            if (LInfo_4.FHandle == LInfo_4.FDIBHandle)
            {
                LInfo_4.FDIBHandle = 0;
                LInfo_4.FDIB.dsBm.bmBits = global::System.IntPtr.Zero;
            }

            LInfo_4.FHandle = 0;
            return Result;
        }

        /// <summary>
        /// Original Delphi method: ReleaseMaskHandle
        /// </summary>
        [return: Elrevia.Vcl.Windows.HBITMAP]
        public uint ReleaseMaskHandle()
        {
            uint Result;
            // Builds the mask if needed, then clears the field so that only the caller holds the
            // handle.
            Result = GetMaskHandle();
            FImage.FMaskHandle = 0;
            return Result;
        }

        /// <summary>
        /// Original Delphi method: ReleasePalette
        /// </summary>
        [return: Elrevia.Vcl.Windows.HPALETTE]
        public uint ReleasePalette()
        {
            uint Result;
            // HandleNeeded and Changing run first so that a dormant or shared image is made
            // private before its palette is given to the caller.
            HandleNeeded();
            Changing(this);
            Result = FImage.FPalette;
            FImage.FPalette = 0;
            return Result;
        }

        /// <summary>
        /// Original Delphi method: SaveToClipboardFormat
        /// </summary>
        public override void SaveToClipboardFormat(ref ushort AFormat, ref int AData, [Elrevia.Vcl.Windows.HPALETTE] ref uint APalette)
        {
            TBitmapImage LInfo_5;
            global::Elrevia.Vcl.Windows.tagDIBSECTION LDIB_6 = default;
            LDIB_6.__Initialize__();
            // Writes format 2 and a device-dependent copy of the bitmap (biSize 0 and bmBits
            // null), along with a copy of the palette. The caller owns both copies. If copying the
            // palette fails, the bitmap copy is deleted.
            AFormat = 2;
            HandleNeeded();
            LInfo_5 = FImage;
            LDIB_6 = LInfo_5.FDIB;
            LDIB_6.UniqueBitfields();
            LDIB_6.dsBmih.biSize = 0;
            LDIB_6.dsBm.bmBits = global::System.IntPtr.Zero;
            AData = (int)Elrevia.Vcl.Graphics.Unit.CopyBitmap(LInfo_5.FHandle, LInfo_5.FPalette, LInfo_5.FPalette, ref LDIB_6, FCanvas);
            try
            {
                APalette = Elrevia.Vcl.Graphics.Unit.CopyPalette(FImage.FPalette);
            }
            catch (global::System.Exception E)
            {
                object LExceptObject = E is global::System.Runtime.CompilerServices.RuntimeWrappedException ? ((global::System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
                Elrevia.Delphi.System.Unit.FExceptObject = LExceptObject;
                Elrevia.Vcl.Windows.Unit.DeleteObject((uint)AData);
                throw;
            }
        }

        /// <summary>
        /// Original Delphi method: SaveToStream
        /// </summary>
        public override void SaveToStream(Elrevia.Vcl.Classes.TStream Stream) => WriteStream(Stream, false);

        /// <summary>
        /// Original Delphi property: Canvas
        /// </summary>
        [Browsable(false)]
        public TCanvas Canvas => GetCanvas();

        /// <summary>
        /// Original Delphi property: Handle
        /// </summary>
        [Browsable(false)]
        public uint Handle
        {
            // Reading Handle goes through GetHandle, which unshares the image and drops the saved
            // stream even when the caller only reads it.
            [return: Elrevia.Vcl.Windows.HBITMAP]
            get => GetHandle();
            [param: Elrevia.Vcl.Windows.HBITMAP]
            set => SetHandle(value);
        }

        /// <summary>
        /// Original Delphi property: HandleType
        /// </summary>
        [Browsable(false)]
        public TBitmapHandleType HandleType { get => GetHandleType(); set => SetHandleType(value); }

        /// <summary>
        /// Original Delphi property: IgnorePalette
        /// </summary>
        [Browsable(false)]
        public bool IgnorePalette { get => FIgnorePalette; set => FIgnorePalette = value; }

        /// <summary>
        /// Original Delphi property: ImageFormat
        /// </summary>
        [Browsable(false)]
        public global::System.Drawing.Imaging.ImageFormat ImageFormat { get => GetImageFormat(); set => SetImageFormat(value); }

        /// <summary>
        /// Original Delphi property: MaskHandle
        /// </summary>
        [Browsable(false)]
        public uint MaskHandle
        {
            // Reading MaskHandle may build the mask, and setting it goes through SetMaskHandle.
            [return: Elrevia.Vcl.Windows.HBITMAP]
            get => GetMaskHandle();
            [param: Elrevia.Vcl.Windows.HBITMAP]
            set => SetMaskHandle(value);
        }

        /// <summary>
        /// Original Delphi property: Monochrome
        /// </summary>
        [Browsable(false)]
        public bool Monochrome { get => GetMonochrome(); set => SetMonochrome(value); }

        /// <summary>
        /// Original Delphi property: PixelFormat
        /// </summary>
        [Browsable(false)]
        public TPixelFormat PixelFormat { get => GetPixelFormat(); set => SetPixelFormat(value); }

        /// <summary>
        /// Original Delphi property: ScanLine
        /// </summary>
        [global::System.Runtime.CompilerServices.IndexerName("ScanLine")]
        [Browsable(false)]
        public nint this[int Row] => GetScanline(Row);

        /// <summary>
        /// Original Delphi property: TransparentColor
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public TColor get_TransparentColor() => GetTransparentColor();

        /// <summary>
        /// Setting the color also switches TransparentMode, as SetTransparentColor does.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public void set_TransparentColor(TColor Value) => SetTransparentColor(Value);

        /// <summary>
        /// The property is stored on streaming only in fixed mode, because automatic mode gets its
        /// color from the image.
        /// </summary>
        public bool stored_TransparentColor() => TransparentColorStored();

        /// <summary>
        /// Original Delphi property: TransparentMode
        /// </summary>
        [Browsable(false)]
        public TTransparentMode TransparentMode { get => FTransparentMode; set => SetTransparentMode(value); }

        /// <summary>
        /// Runs Unit's class constructor so that its static initialization completes before any
        /// TBitmap member reads unit-level values such as DDBsOnly or SystemPalette16.
        /// </summary>
        static TBitmap() => global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

        /// <summary>
        /// A class-reference object for TBitmap. It records TBitmap's type handle and links to
        /// TGraphic's metaclass as its parent.
        /// </summary>
        [global::System.CLSCompliant(false)]
        [global::System.Runtime.InteropServices.ComVisible(false)]
        public class MetaTBitmap : TGraphic.MetaTGraphic
        {
            public static TBitmap.MetaTBitmap Instance;

            public MetaTBitmap()
            {
                FInstanceTypeHandle = typeof(TBitmap).TypeHandle;
                FClassParent = TGraphic.MetaTGraphic.Instance;
            }

            static MetaTBitmap()
            {
                // The single shared Instance is created here, and TBitmap's own class constructor
                // is then forced to run as well.
                Instance = new TBitmap.MetaTBitmap();
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBitmap).TypeHandle);
            }

            /// <summary>
            /// Creates a TBitmap through its parameterless constructor.
            /// </summary>
            public override object __n44d8890f883820620ec58307() => new TBitmap();
        }
    }
}
