/*
 * Windows metafile support for the graphics layer, plus a registry that maps clipboard format
 * numbers to graphic classes. TClipboardFormats keeps two parallel lists, where the class at an
 * index belongs to the format at the same index. Its constructor registers TMetafile and TBitmap.
 * TMetafile wraps a reference-counted TMetafileImage that several TMetafile objects can share
 * through Assign. Every setter first calls UniqueImage, which copies a shared image before
 * changing it, so the other holders keep their values. Sizes are held in hundredths of a
 * millimetre. Width and Height are derived from that either through Inch and the screen resolution
 * or through the metafile header's device-to-millimetre ratio.
 */
namespace Elrevia.Vcl.Graphics {
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Text;
    using System.IO;
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using Elrevia.Vcl;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Controls;
    using Elrevia.Vcl.Forms;
    using Elrevia.Vcl.Messages;
    using Elrevia.Vcl.StdCtrls;
    using Elrevia.Vcl.SysUtils;
    using Elrevia.Vcl.Windows;
    using Elrevia.Vcl.Types;
    using Elrevia.Vcl.StrUtils;
    using Elrevia.Vcl.WinUtils;

    /// <summary>
    /// Holds clipboard format numbers and graphic class references in two lists that must stay
    /// index-aligned.
    /// </summary>
    internal class TClipboardFormats: System.IDisposable {
        internal Elrevia.Vcl.Classes.TList FClasses;
        internal Elrevia.Vcl.Classes.TList FFormats;
        protected internal bool Disposed_;

        public TClipboardFormats() {
            FClasses = new Elrevia.Vcl.Classes.TList();
            FFormats = new Elrevia.Vcl.Classes.TList();
            Add(3, TMetafile.MetaTMetafile.Instance);
            Add(14, TMetafile.MetaTMetafile.Instance);
            Add(2, TBitmap.MetaTBitmap.Instance);
        }

        public virtual void Dispose() {
            if (!Disposed_) {
                FClasses?.Free();
                FFormats?.Free();
                Disposed_ = true;
            }
        }

        public void Add(ushort Fmt, [TAliasType(typeof(TGraphicClass))] TGraphic.MetaTGraphic AClass) {
            // The class goes in first. If adding the format then throws, the class entry is
            // removed again so the two lists never differ in length.
            int index = FClasses.Add(AClass);
            try {
                FFormats.Add((int)Fmt);
            } catch {
                FClasses.Delete(index);
                throw;
            }
        }

        [return: TAliasType(typeof(TGraphicClass))]
        public TGraphic.MetaTGraphic FindFormat(ushort Fmt) {
            // Searches from the end, so a later registration of the same format wins over an
            // earlier one; returns null when the format is absent.
            for (int index = FFormats.Count - 1; index >= 0; index--) {
                if ((int)FFormats[index] == Fmt) return FClasses[index] as TGraphic.MetaTGraphic;
            }
            return null;
        }

        public void Remove([TAliasType(typeof(TGraphicClass))] TGraphic.MetaTGraphic AClass) {
            // Walks downward so that deleting an entry does not shift the indices still to be
            // visited. It removes every class that inherits from AClass, not just an exact match,
            // and deletes from both lists at once to keep them aligned.
            for (int index = FClasses.Count - 1; index >= 0; index--) {
                if (TGraphic.InheritsFrom(FClasses[index] as TGraphic.MetaTGraphic, AClass)) {
                    FClasses.Delete(index);
                    FFormats.Delete(index);
                }
            }
        }
    }

    public partial class TMetafile: TGraphic, System.IDisposable {
        internal TMetafileImage FImage;
        internal bool FEnhanced;
        protected internal bool Disposed_;

        /// <summary>
        /// Asks for the description length first by passing a zero size and a null buffer, then
        /// fetches into a buffer of that size. The result is the text the call leaves in the
        /// StringBuilder, or empty when there is no handle or no description.
        /// </summary>
        internal string GetAuthor() {
            string result = "";
            if (FImage != null && FImage.FHandle != 0) {
                int length = (int)Elrevia.Vcl.Windows.Unit.GetEnhMetaFileDescription((uint)FImage.FHandle, 0u, (StringBuilder)null);
                if (length > 0) {
                    StringBuilder buffer = new StringBuilder(length);
                    Elrevia.Vcl.Windows.Unit.GetEnhMetaFileDescription((uint)FImage.FHandle, (uint)length, buffer);
                    result = buffer.ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the text between the first and second null characters of the description. For
        /// example, "Ab\0Cd\0\0" gives Pos 3 (1-based), PosEx from 4 gives 6, so last is 5 and
        /// Substring(3, 2) yields "Cd". It returns an empty string if no null is found or there is
        /// no handle.
        /// </summary>
        internal string GetDesc() {
            string result = "";
            if (FImage != null && FImage.FHandle != 0) {
                int length = (int)Elrevia.Vcl.Windows.Unit.GetEnhMetaFileDescription((uint)FImage.FHandle, 0u, (StringBuilder)null);
                if (length > 0) {
                    byte[] buffer = new byte[Math.Max(length * Marshal.SystemDefaultCharSize, 0)];
                    Elrevia.Vcl.Windows.Unit.GetEnhMetaFileDescription((uint)FImage.FHandle, (uint)length, buffer);
                    string text = Elrevia.Delphi.System.Unit.PlatformStringOf(buffer);
                    int first = Elrevia.Delphi.System.Unit.Pos("\0", text);
                    if (first > 0) {
                        int last = Elrevia.Vcl.StrUtils.Unit.PosEx("\0", text, first + 1) - 1;
                        if (last > 0) result = text.Substring(first, last - first);
                    }
                }
            }
            return result;
        }

        internal int GetHandle() {
            if (FImage != null) return FImage.FHandle;
            return 0;
        }

        internal ushort GetInch() {
            ushort result = 0;
            if (FImage != null) result = FImage.FInch;
            return result;
        }

        internal int GetMMHeight() {
            // Getters for the millimetre sizes create an empty image on demand, so reading them
            // makes a null FImage non-null.
            if (FImage == null) NewImage();
            return FImage.FHeight;
        }

        internal int GetMMWidth() {
            if (FImage == null) NewImage();
            return FImage.FWidth;
        }

        /// <summary>
        /// Drops this object's reference to the current image, whether or not it is shared, and
        /// takes the sole reference to a new blank one.
        /// </summary>
        internal void NewImage() {
            if (FImage != null) FImage.Release();
            FImage = new TMetafileImage();
            FImage.Reference();
        }

        internal void SetInch(ushort Value) {
            if (FImage == null) NewImage();
            if (FImage.FInch != Value) {
                // Copy-on-write: detach from any other TMetafile sharing this image before
                // changing it.
                UniqueImage();
                FImage.FInch = Value;
                Changed(this);
            }
        }

        internal void SetMMHeight(int Value) {
            if (FImage == null) NewImage();
            // Setting the real size discards any pending temporary size held for a handle-less
            // image.
            FImage.FTempHeight = 0;
            if (FImage.FHeight != Value) {
                UniqueImage();
                FImage.FHeight = Value;
                Changed(this);
            }
        }

        internal void SetMMWidth(int Value) {
            if (FImage == null) NewImage();
            FImage.FTempWidth = 0;
            if (FImage.FWidth != Value) {
                UniqueImage();
                FImage.FWidth = Value;
                Changed(this);
            }
        }

        /// <summary>
        /// Gives this object its own image when FRefCount is above 1. It copies the metafile handle
        /// through CopyEnhMetaFile and copies every size field, then releases the shared image.
        /// With a count of 1 or less the image is already private and nothing happens.
        /// </summary>
        internal void UniqueImage() {
            if (FImage == null) {
                NewImage();
            } else if (FImage.FRefCount > 1) {
                TMetafileImage image = new TMetafileImage();
                if (FImage.FHandle != 0) image.FHandle = (int)Elrevia.Vcl.Windows.Unit.CopyEnhMetaFile((uint)FImage.FHandle, IntPtr.Zero);
                image.FHeight = FImage.FHeight;
                image.FWidth = FImage.FWidth;
                image.FInch = FImage.FInch;
                image.FTempWidth = FImage.FTempWidth;
                image.FTempHeight = FImage.FTempHeight;
                FImage.Release();
                FImage = image;
                FImage.Reference();
            }
        }

        protected internal override bool GetEmpty() {
            return FImage == null;
        }

        /// <summary>
        /// Picks among three sources. A nonzero Inch scales by screen pixels per 2540. No handle
        /// returns the temporary height. Otherwise the header's device/millimetre ratio is used.
        /// For example, FHeight 5080 with ScreenLogPixels 96 gives 192; with szlDevice.cy 1080 and
        /// szlMillimeters.cy 300 it gives MulDiv(5080, 1080, 30000) = 183.
        /// </summary>
        protected internal override unsafe int GetHeight() {
            if (FImage == null) NewImage();
            TMetafileImage image = FImage;
            if (image.FInch != 0) return Elrevia.Vcl.Windows.Unit.MulDiv(image.FHeight, Unit.ScreenLogPixels, 2540);
            if (image.FHandle == 0) return image.FTempHeight;
            tagENHMETAHEADER header;
            Elrevia.Vcl.Windows.Unit.GetEnhMetaFileHeader((uint)image.FHandle, (uint)sizeof(tagENHMETAHEADER), out header);
            return Elrevia.Vcl.Windows.Unit.MulDiv(image.FHeight, header.szlDevice.cy, header.szlMillimeters.cy * 100);
        }

        [return: HPALETTE]
        protected internal override uint GetPalette() {
            TMaxLogPalette logPalette = default(TMaxLogPalette);
            logPalette.__Initialize__();
            uint result = 0u;
            if (FImage != null && FImage.FHandle != 0) {
                // The palette is built once from the metafile's entries and cached in the shared
                // image. When the metafile has no entries, 0 is returned without caching, so later
                // calls query again.
                if (FImage.FPalette == 0u) {
                    int count = (int)Elrevia.Vcl.Windows.Unit.GetEnhMetaFilePaletteEntries((uint)FImage.FHandle, 0u, IntPtr.Zero);
                    if (count == 0) return 0u;
                    if (count > 256) count &= 255;
                    Unit.InternalDeletePalette(FImage.FPalette);
                    logPalette.palVersion = 0x300;
                    logPalette.palNumEntries = (ushort)count;
                    Elrevia.Vcl.Windows.Unit.GetEnhMetaFilePaletteEntries((uint)FImage.FHandle, (uint)count, logPalette.palPalEntry);
                    FImage.FPalette = Elrevia.Vcl.Windows.Unit.CreatePalette(ref logPalette);
                }
                result = FImage.FPalette;
            }
            return result;
        }

        /// <summary>
        /// Same three-way choice as GetHeight, using the horizontal fields.
        /// </summary>
        protected internal override unsafe int GetWidth() {
            if (FImage == null) NewImage();
            TMetafileImage image = FImage;
            if (image.FInch != 0) return Elrevia.Vcl.Windows.Unit.MulDiv(image.FWidth, Unit.ScreenLogPixels, 2540);
            if (image.FHandle == 0) return image.FTempWidth;
            tagENHMETAHEADER header;
            Elrevia.Vcl.Windows.Unit.GetEnhMetaFileHeader((uint)image.FHandle, (uint)sizeof(tagENHMETAHEADER), out header);
            return Elrevia.Vcl.Windows.Unit.MulDiv(image.FWidth, header.szlDevice.cx, header.szlMillimeters.cx * 100);
        }

        protected internal override void Draw(TCanvas ACanvas, [In] Elrevia.Vcl.Types.TRect Rect) {
            if (FImage != null) {
                // Reading Palette may build and cache the palette. The previous palette is kept so
                // it can be selected back into the canvas after playback.
                uint palette = Palette;
                uint oldPalette = 0u;
                if (palette != 0u) {
                    oldPalette = Elrevia.Vcl.Windows.Unit.SelectPalette(ACanvas.Handle, palette, (LongBool)(-1));
                    Elrevia.Vcl.Windows.Unit.RealizePalette(ACanvas.Handle);
                }
                Elrevia.Vcl.Types.TRect bounds = Rect;
                // The rectangle handed to PlayEnhMetaFile is one pixel smaller on the right and
                // bottom than the one received.
                bounds.Right = bounds.Right - 1;
                bounds.Bottom = bounds.Bottom - 1;
                Elrevia.Vcl.Windows.Unit.PlayEnhMetaFile(ACanvas.Handle, (uint)FImage.FHandle, ref bounds);
                if (palette != 0u) Elrevia.Vcl.Windows.Unit.SelectPalette(ACanvas.Handle, oldPalette, (LongBool)(-1));
            }
        }

        /// <summary>
        /// Stream layout is a 4-byte length that counts itself and then the metafile body. A length
        /// of 4 or less resets to an empty image. A WMF body is read as length minus 4 bytes, while
        /// an EMF is recognised by its header.
        /// </summary>
        protected internal override void ReadData(TStream Stream) {
            int length = 0;
            Stream.Read(ref length, 4);
            if (length <= 4) Assign((MarshalByRefObject)null);
            else if (TestEMF(Stream)) ReadEMFStream(Stream);
            else ReadWMFStream(Stream, length - 4);
            PaletteModified = Palette != 0u;
            Changed(this);
        }

        /// <summary>
        /// Inverse of GetHeight. With Inch set, 192 pixels at 96 per inch becomes MMHeight 5080.
        /// Without a handle the value waits in FTempHeight. Otherwise the header ratio converts
        /// pixels back to hundredths of a millimetre.
        /// </summary>
        protected internal override unsafe void SetHeight(int Value) {
            if (FImage == null) NewImage();
            TMetafileImage image = FImage;
            if (image.FInch != 0) {
                MMHeight = Elrevia.Vcl.Windows.Unit.MulDiv(Value, 2540, Unit.ScreenLogPixels);
            } else if (image.FHandle == 0) {
                image.FTempHeight = Value;
            } else {
                tagENHMETAHEADER header;
                Elrevia.Vcl.Windows.Unit.GetEnhMetaFileHeader((uint)image.FHandle, (uint)sizeof(tagENHMETAHEADER), out header);
                MMHeight = Elrevia.Vcl.Windows.Unit.MulDiv(Value, header.szlMillimeters.cy * 100, header.szlDevice.cy);
            }
        }

        protected internal override void SetTransparent(bool Value) {
        }

        /// <summary>
        /// Inverse of GetWidth, using the horizontal header fields.
        /// </summary>
        protected internal override unsafe void SetWidth(int Value) {
            if (FImage == null) NewImage();
            TMetafileImage image = FImage;
            if (image.FInch != 0) {
                MMWidth = Elrevia.Vcl.Windows.Unit.MulDiv(Value, 2540, Unit.ScreenLogPixels);
            } else if (image.FHandle == 0) {
                image.FTempWidth = Value;
            } else {
                tagENHMETAHEADER header;
                Elrevia.Vcl.Windows.Unit.GetEnhMetaFileHeader((uint)image.FHandle, (uint)sizeof(tagENHMETAHEADER), out header);
                MMWidth = Elrevia.Vcl.Windows.Unit.MulDiv(Value, header.szlMillimeters.cx * 100, header.szlDevice.cx);
            }
        }

        /// <summary>
        /// Peeks at the header and seeks back, so the stream position is unchanged for the reader
        /// that follows. The stream must hold strictly more bytes than one header, and the header's
        /// type and signature fields must match. Otherwise the data is treated as WMF.
        /// </summary>
        protected internal unsafe bool TestEMF(TStream Stream) {
            int size = (int)(Stream.Size - Stream.Position);
            int headerSize = sizeof(tagENHMETAHEADER);
            tagENHMETAHEADER header = default(tagENHMETAHEADER);
            if (size > headerSize) {
                byte[] buffer = new byte[headerSize];
                Stream.Read(ref buffer, headerSize);
                Stream.Seek(-headerSize, TSeekOrigin.soCurrent);
                header = (tagENHMETAHEADER)Elrevia.Vcl.WinUtils.Unit.BytesToStructure(buffer, typeof(tagENHMETAHEADER));
            }
            return size > headerSize && header.iType == 1u && header.dSignature == 0x464D4520u;
        }

        /// <summary>
        /// Writes a zero placeholder and remembers where it starts, writes the body, then seeks
        /// back and overwrites it with Size minus that start. For a 100-byte body at position 0 the
        /// prefix becomes 104, which ReadData turns back into 100 bytes to read. It ends by seeking
        /// to the end of the stream.
        /// </summary>
        protected internal override void WriteData(TStream Stream) {
            if (FImage != null) {
                int length = 0;
                Stream.Write(length, 4);
                length = (int)(Stream.Position - 4L);
                if (Enhanced) WriteEMFStream(Stream); else WriteWMFStream(Stream);
                Stream.Seek(length, TSeekOrigin.soBeginning);
                length = (int)(Stream.Size - length);
                Stream.Write(length, 4);
                Stream.Seek(0L, TSeekOrigin.soEnd);
            }
        }

        /// <summary>
        /// Two calls: one with a null buffer to get the size, then one to fill a buffer of that
        /// size. A zero size writes nothing.
        /// </summary>
        protected internal void WriteEMFStream(TStream Stream) {
            if (FImage != null) {
                int size = (int)Elrevia.Vcl.Windows.Unit.GetEnhMetaFileBits((uint)FImage.FHandle, 0u, IntPtr.Zero);
                if (size != 0) {
                    byte[] buffer = new byte[Math.Max(size, 0)];
                    Elrevia.Vcl.Windows.Unit.GetEnhMetaFileBits((uint)FImage.FHandle, (uint)size, buffer);
                    Stream.WriteBuffer(buffer, size);
                }
            }
        }

        /// <summary>
        /// Assign(null) gives the new object a private blank image and sets Enhanced, so FImage is
        /// non-null from construction on.
        /// </summary>
        public TMetafile() {
            FEnhanced = true;
            FTransparent = true;
            Assign((MarshalByRefObject)null);
        }

        /// <summary>
        /// Only releases this object's reference, since other TMetafile objects may still share the
        /// image.
        /// </summary>
        public virtual void Dispose() {
            if (!Disposed_) {
                if (FImage != null) FImage.Release();
                Disposed_ = true;
            }
        }

        public void Clear() {
            NewImage();
        }

        public bool HandleAllocated() {
            return FImage != null && FImage.FHandle != 0;
        }

        /// <summary>
        /// Unlike ReadData, there is no length prefix here; the rest of the stream from the current
        /// position is the metafile.
        /// </summary>
        public override void LoadFromStream(TStream Stream) {
            if (TestEMF(Stream)) ReadEMFStream(Stream);
            else ReadWMFStream(Stream, (int)(Stream.Size - Stream.Position));
            PaletteModified = Palette != 0u;
            Changed(this);
        }

        public override void SaveToFile([In] string Filename) {
            bool wasEnhanced = Enhanced;
            try {
                // The extension is compared case-insensitively after lowering, so ".WMF" also
                // selects the non-enhanced writer. The finally block restores Enhanced even if the
                // save throws.
                if (string.CompareOrdinal(Elrevia.Vcl.SysUtils.Unit.AnsiLowerCaseFileName(Elrevia.Vcl.SysUtils.Unit.ExtractFileExt(Filename)), ".wmf") == 0) Enhanced = false;
                base.SaveToFile(Filename);
            } finally {
                Enhanced = wasEnhanced;
            }
        }

        /// <summary>
        /// Writes the bare metafile with no length prefix, the counterpart of LoadFromStream.
        /// </summary>
        public override void SaveToStream(TStream Stream) {
            if (FImage != null) {
                if (Enhanced) WriteEMFStream(Stream); else WriteWMFStream(Stream);
            }
        }

        /// <summary>
        /// Hands out a copy of the handle, so the receiver owns a separate metafile from this
        /// object's. When FImage is null, the ref arguments are left as they were.
        /// </summary>
        public override void SaveToClipboardFormat(ref ushort AFormat, ref int AData, [HPALETTE] ref uint APalette) {
            if (FImage != null) {
                AFormat = 14;
                APalette = 0u;
                AData = (int)Elrevia.Vcl.Windows.Unit.CopyEnhMetaFile((uint)FImage.FHandle, IntPtr.Zero);
            }
        }

        public override void Assign(MarshalByRefObject Source) {
            // Another TMetafile, or null, is handled by sharing rather than copying. The current
            // image is released and the source's image is referenced, so both objects point to the
            // same image until one of them calls UniqueImage.
            if (Source == null || Source is TMetafile) {
                uint oldPalette = 0u;
                if (FImage != null) {
                    // The old palette is captured before releasing the image, so PaletteModified
                    // can be set only when the new palette differs and is nonzero.
                    oldPalette = FImage.FPalette;
                    FImage.Release();
                }
                if (Source != null) {
                    FImage = ((TMetafile)Source).FImage;
                    FEnhanced = ((TMetafile)Source).Enhanced;
                } else {
                    FImage = new TMetafileImage();
                    FEnhanced = true;
                }
                FImage.Reference();
                PaletteModified = oldPalette != Palette && Palette != 0u;
                Changed(this);
            } else {
                base.Assign(Source);
            }
        }

        /// <summary>
        /// Detaches from any sharing object first so they keep their handle. It then gives the
        /// handle to the caller and leaves this image with handle 0, so it is no longer played or
        /// copied from here.
        /// </summary>
        public int ReleaseHandle() {
            UniqueImage();
            int handle = FImage.FHandle;
            FImage.FHandle = 0;
            return handle;
        }

        [Browsable(false)]
        public string CreatedBy {
            get { return GetAuthor(); }
        }

        [Browsable(false)]
        public string Description {
            get { return GetDesc(); }
        }

        [Browsable(false)]
        public bool Enhanced {
            get { return FEnhanced; }
            set { FEnhanced = value; }
        }

        [Browsable(false)]
        public int Handle {
            get { return GetHandle(); }
            set { SetHandle(value); }
        }

        [Browsable(false)]
        public int MMWidth {
            get { return GetMMWidth(); }
            set { SetMMWidth(value); }
        }

        [Browsable(false)]
        public int MMHeight {
            get { return GetMMHeight(); }
            set { SetMMHeight(value); }
        }

        [Browsable(false)]
        public ushort Inch {
            get { return GetInch(); }
            set { SetInch(value); }
        }

        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaTMetafile: TGraphic.MetaTGraphic {
            public static new MetaTMetafile Instance;

            public MetaTMetafile() {
                FInstanceTypeHandle = typeof(TMetafile).TypeHandle;
                FClassParent = TGraphic.MetaTGraphic.Instance;
            }

            /// <summary>
            /// The single Instance is built in the static constructor, so TClipboardFormats can
            /// register it as soon as the type is touched.
            /// </summary>
            static MetaTMetafile() {
                Instance = new MetaTMetafile();
            }

            /// <summary>
            /// Creates a new TMetafile through its parameterless constructor.
            /// </summary>
            public override object __n44d8890f883820620ec58307() {
                return new TMetafile();
            }
        }
    }
}
