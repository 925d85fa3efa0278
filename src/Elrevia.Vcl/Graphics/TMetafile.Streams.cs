/*
 * Moves enhanced and placeable Windows metafiles between GDI handles and streams for TMetafile.
 * SetHandle and LoadFromClipboardFormat take an existing handle. ReadEMFStream and ReadWMFStream
 * build a handle from stream bytes and place it in a fresh image through NewImage. WriteWMFStream
 * turns the held handle back into Windows-metafile bits behind a placeable header. Sizes in FImage
 * are in 0.01 mm, and FInch records the placeable header's units per inch (0 for enhanced). Bad
 * headers, checksums and failed GDI conversions go to Unit.InvalidMetafile.
 */
namespace Elrevia.Vcl.Graphics {
    using System;
    using System.Runtime.InteropServices;
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Windows;

    public partial class TMetafile {
        /// <summary>Takes an enhanced metafile handle; its frame gives the size (0.01 mm).</summary>
        internal unsafe void SetHandle(int Value) {
            // Value 0 clears the image. Any other handle must yield a header, and that check runs
            // before anything is changed.
            tagENHMETAHEADER header = default(tagENHMETAHEADER);
            if (Value != 0 && Elrevia.Vcl.Windows.Unit.GetEnhMetaFileHeader((uint)Value, (uint)sizeof(tagENHMETAHEADER), out header) == 0)
                Unit.InvalidMetafile();
            UniqueImage();
            if (FImage.FHandle != 0) Elrevia.Vcl.Windows.Unit.DeleteEnhMetaFile((uint)FImage.FHandle);
            Unit.InternalDeletePalette(FImage.FPalette);
            FImage.FPalette = 0;
            // With Value 0, the old width, height and FInch stay in place.
            FImage.FHandle = Value;
            FImage.FTempWidth = 0;
            FImage.FTempHeight = 0;
            if (Value != 0) {
                // rclFrame is in 0.01 mm, so a frame from 0,0 to 21000,29700 gives 21000 by 29700,
                // which is 210 by 297 mm. FInch 0 makes WriteWMFStream fall back to 96.
                FImage.FWidth = header.rclFrame.Right - header.rclFrame.Left;
                FImage.FHeight = header.rclFrame.Bottom - header.rclFrame.Top;
                FImage.FInch = 0;
            }
            PaletteModified = Palette != 0u;
            Changed(this);
        }

        /// <summary>Reads an enhanced metafile (header first, nBytes in all) from the stream's position.</summary>
        protected internal unsafe void ReadEMFStream(TStream Stream) {
            int headerSize = sizeof(tagENHMETAHEADER);
            byte[] headerBytes = new byte[headerSize];
            // The header is read alone first because its nBytes gives the size of the whole
            // metafile, header included.
            Stream.Read(ref headerBytes, headerSize);
            tagENHMETAHEADER header = (tagENHMETAHEADER)Elrevia.Vcl.WinUtils.Unit.BytesToStructure(headerBytes, typeof(tagENHMETAHEADER));
            // An nBytes below the header size would make restSize negative, so it is rejected
            // along with a wrong type or signature.
            if (header.iType != 1u || header.dSignature != 0x464D4520u || header.nBytes < (uint)headerSize) Unit.InvalidMetafile();
            // SetEnhMetaFileBits needs the complete data, so the header bytes go to the front and
            // the rest follows them. With nBytes 1000 and a 100-byte header, 900 more bytes are
            // read.
            byte[] bits = new byte[header.nBytes];
            Array.Copy(headerBytes, bits, headerSize);
            int restSize = (int)header.nBytes - headerSize;
            if (restSize > 0) {
                byte[] rest = new byte[restSize];
                Stream.Read(ref rest, restSize);
                Array.Copy(rest, 0, bits, headerSize, restSize);
            }
            uint handle = Elrevia.Vcl.Windows.Unit.SetEnhMetaFileBits(header.nBytes, bits);
            if (handle == 0) Unit.InvalidMetafile();
            // The image is replaced only after GDI has accepted the bits.
            NewImage();
            FImage.FHandle = (int)handle;
            FImage.FWidth = header.rclFrame.Right - header.rclFrame.Left;
            FImage.FHeight = header.rclFrame.Bottom - header.rclFrame.Top;
            FImage.FInch = 0;
            Enhanced = true;
        }

        /// <summary>Reads a placeable Windows metafile of Length bytes (Aldus header, then the metafile bits).</summary>
        protected internal unsafe void ReadWMFStream(TStream Stream, int Length) {
            int headerSize = sizeof(TMetafileHeader);
            // Length covers the header plus the bits, so it must exceed the header size for any
            // metafile bits to exist.
            if (Length <= headerSize) Unit.InvalidMetafile();
            byte[] headerBytes = new byte[headerSize];
            Stream.Read(ref headerBytes, headerSize);
            TMetafileHeader wmf = (TMetafileHeader)Elrevia.Vcl.WinUtils.Unit.BytesToStructure(headerBytes, typeof(TMetafileHeader));
            if (wmf.Key != Unit.WMFKey || Unit.ComputeAldusChecksum(ref wmf) != wmf.CheckSum) Unit.InvalidMetafile();
            int size = Length - headerSize;
            byte[] bits = new byte[size];
            Stream.Read(ref bits, size);
            tagMETAFILEPICT pict = default(tagMETAFILEPICT);
            pict.mm = 8;
            pict.xExt = 0;
            pict.yExt = 0;
            uint handle = Elrevia.Vcl.Windows.Unit.SetWinMetaFileBits((uint)size, bits, 0, ref pict);
            if (handle == 0) Unit.InvalidMetafile();
            NewImage();
            FImage.FHandle = (int)handle;
            // An Inch of 0 is taken as 96. The box is in those units per inch and becomes 0.01 mm
            // through MulDiv by 2540: a box 960 wide at 96 gives 25400, which is 254 mm.
            FImage.FInch = wmf.Inch != 0 ? wmf.Inch : (ushort)96;
            FImage.FWidth = Elrevia.Vcl.Windows.Unit.MulDiv(wmf.Box.Right - wmf.Box.Left, 2540, FImage.FInch);
            FImage.FHeight = Elrevia.Vcl.Windows.Unit.MulDiv(wmf.Box.Bottom - wmf.Box.Top, 2540, FImage.FInch);
            Enhanced = false;
        }

        /// <summary>Writes the metafile as a placeable Windows metafile (Aldus header, then the metafile bits).</summary>
        protected internal void WriteWMFStream(TStream Stream) {
            if (FImage == null) return;
            ushort inch = FImage.FInch != 0 ? FImage.FInch : (ushort)96;
            TMetafileHeader wmf = default(TMetafileHeader);
            wmf.Key = Unit.WMFKey;
            wmf.Inch = inch;
            // This is the reverse conversion: 25400 at 96 per inch gives 960. Left and Top stay 0
            // from default.
            wmf.Box.Right = (short)Elrevia.Vcl.Windows.Unit.MulDiv(FImage.FWidth, inch, 2540);
            wmf.Box.Bottom = (short)Elrevia.Vcl.Windows.Unit.MulDiv(FImage.FHeight, inch, 2540);
            // The checksum is computed last because it covers the fields set above.
            wmf.CheckSum = Unit.ComputeAldusChecksum(ref wmf);
            uint dc = Elrevia.Vcl.Windows.Unit.GetDC(0);
            try {
                // The first call passes a null buffer and only asks for the size. The second call
                // fills the buffer and must return that same count. The screen DC is released in
                // finally even when the conversion fails.
                int size = (int)Elrevia.Vcl.Windows.Unit.GetWinMetaFileBits((uint)FImage.FHandle, 0u, IntPtr.Zero, 8, dc);
                if (size == 0) Unit.InvalidMetafile();
                byte[] bits = new byte[size];
                if ((int)Elrevia.Vcl.Windows.Unit.GetWinMetaFileBits((uint)FImage.FHandle, (uint)size, bits, 8, dc) != size) Unit.InvalidMetafile();
                byte[] header = Elrevia.Vcl.WinUtils.Unit.StructureToBytes(wmf);
                Stream.WriteBuffer(header, header.Length);
                Stream.WriteBuffer(bits, size);
            } finally {
                Elrevia.Vcl.Windows.Unit.ReleaseDC(0, dc);
            }
        }

        /// <summary>Takes an enhanced metafile from the clipboard (CF_ENHMETAFILE); other formats are not metafiles it reads.</summary>
        public override void LoadFromClipboardFormat(ushort AFormat, int AData, [HPALETTE] uint APalette) {
            if (AFormat != 14 || AData == 0)
                Unit.InvalidGraphic(Elrevia.Delphi.System.Unit.LoadResString(typeof(global::Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SUnknownClipboardFormat"));
            // The handle is copied, so the metafile owns its own handle and AData is left to its
            // owner.
            Handle = (int)Elrevia.Vcl.Windows.Unit.CopyEnhMetaFile((uint)AData, IntPtr.Zero);
            Enhanced = true;
        }
    }
}
