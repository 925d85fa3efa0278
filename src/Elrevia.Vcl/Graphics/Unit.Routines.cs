/*
 * Holds the graphics unit's shared state and helper routines: color and charset names, GDI error
 * raising, palette building and copying, DIB sizing and bit extraction, transparent blitting, and
 * housekeeping for canvas and bitmap contexts. The static constructor forces the other units' type
 * initializers to run, registers Finalization, then runs Init. Init creates the stock handles, the
 * screen DPI, SystemPalette16, the default font data, the resource managers and the thread lists
 * that the later routines read. Colors move between DIB color tables and GDI palettes through
 * PaletteFromDIBColorTable and PaletteToDIBColorTable, which both use ByteSwapColors.
 * PaletteChanged, FreeMemoryContexts and DeselectBitmap walk the shared thread lists while holding
 * their locks.
 */
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Consts;
using Elrevia.Vcl.Registry;
using Elrevia.Vcl.StrUtils;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.WinUtils;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
#pragma warning disable 169

namespace Elrevia.Vcl.Graphics
{
    using Math = global::System.Math;
    public partial class Unit
    {
        /// <summary>
        /// Type initializer. It runs once, before any member of this class is first used, so every
        /// routine below can rely on Init having filled the static fields.
        /// </summary>
        static Unit()
        {
            // RunClassConstructor makes each listed unit's static state ready before Init reads
            // from it. This matters for the registry and class units, which InitDefFontData and
            // RegisterIntegerConsts use.
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Delphi.System.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Windows.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Classes.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Types.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.WinUtils.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Registry.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.StrUtils.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Consts.Unit).TypeHandle);
            // Finalization is queued with the runtime unit, so the managers and lists created in
            // Init are freed there rather than here.
            Elrevia.Delphi.System.Unit.AddFinalization(new global::Elrevia.Delphi.System._FinalizeHandler(global::Elrevia.Vcl.Graphics.Unit.Finalization));
            global::Elrevia.Vcl.Graphics.Unit.Init();
        }
        
        /// <summary>
        /// Deletes a palette handle unless it is zero or is the shared SystemPalette16 handle, so
        /// the 16-color palette survives callers that release "their" palette. While
        /// SystemPalette16 is still null, nothing is deleted at all.
        /// </summary>
        internal static void InternalDeletePalette(uint /* HPALETTE */ Pal)
        {
            if (((Pal != 0) && (SystemPalette16 != null)) && (((int)(Pal)) != SystemPalette16.Handle))
            {
                global::Elrevia.Vcl.Windows.Unit.DeleteObject(Pal);
            }
        }
        
        /// <summary>
        /// Compares the first Size bytes of two arrays and stops at the first mismatch. A Size of
        /// zero or less returns false, not true, so an empty compare counts as "different". Both
        /// arrays must hold at least Size bytes.
        /// </summary>
        internal static bool CompareBuffer(byte[] P1, byte[] P2, int Size)
        {
            int I = 0;
                bool Result = false;
            int StartIndex0 = 0;
            int EndIndex1 = (Size - 1);
            I = StartIndex0;
            if (EndIndex1 >= I)
            {
                EndIndex1++;
                do
                {
                    Result = P1[I] == P2[I];
                    if (!Result)
                    {
                        break;
                    } 
                    I = I + 1;
                }
                while (!(I == EndIndex1));
            } 
            return Result;
        }
        
        /// <summary>
        /// Drops the GDI handle of every cached entry whose color is negative. Negative colors are
        /// the ones ColorToRGB resolves through GetSysColor, so their real RGB depends on the
        /// current system colors. The manager stays locked for the whole walk, and the finally
        /// block unlocks it even if DeleteObject or ClearHandle throws.
        /// </summary>
        internal static void InternalPaletteChanged(TResourceManager ResMan)
        {
            ResMan.Lock();
            try
            {
                System.Collections.IEnumerator enumerator = (ResMan.Resources as System.Collections.IEnumerable).GetEnumerator();
                while (enumerator.MoveNext())
                {
                    TPaletteColoredData PaletteData;
                    // Each dictionary value in the manager's Resources is assumed to be a
                    // TPaletteColoredData. A value of any other type makes this cast throw.
                    PaletteData = ((TPaletteColoredData)(((System.Collections.DictionaryEntry)enumerator.Current).Value));
                    if ((PaletteData.Handle != 0) && (((int)(PaletteData.Color)) < 0))
                    {
                        global::Elrevia.Vcl.Windows.Unit.DeleteObject(((uint)(PaletteData.Handle)));
                        PaletteData.ClearHandle();
                    } 
                }
            }
            finally
            {
                ResMan.Unlock();
            } 
        }
        
        /// <summary>
        /// Locks every registered canvas and deselects its handles, then purges the pen and brush
        /// caches. All canvases are still locked while the caches are cleared.
        /// </summary>
        public static void PaletteChanged()
        {
            int I = 0;
            TList LockedList = CanvasList.LockList();
            try
            {
                for (; I < LockedList.Count; )
                {
                    TCanvas Canvas;
                    Canvas = ((TCanvas)(LockedList[I]));
                    Canvas.Lock();
                    I++;
                    Canvas.DeselectHandles();
                } 
                InternalPaletteChanged(PenManager);
                InternalPaletteChanged(BrushManager);
            }
            finally
            {
                // Unlocks canvases 0..I-1, the same set that was locked above, before the list
                // lock itself is released.
                for (int J = 0; J < (I); ++J)
                {
                    TCanvas Canvas = (LockedList[J] as TCanvas);
                    Canvas.Unlock();
                } 
                CanvasList.UnlockList();
            } 
        }
        
        /// <summary>
        /// A negative TColor names a system color, and its low byte is the index passed to
        /// GetSysColor. For example, clBtnFace (-16777201, 0xFF00000F) becomes GetSysColor(15).
        /// Non-negative values, clNone and clDefault among them, come back unchanged.
        /// </summary>
        public static int ColorToRGB(TColor Color)
        {
            if (((int)(Color)) < 0)
            {
                return ((int)(Elrevia.Vcl.Windows.Unit.GetSysColor(((int)(Color)) & 255)));
            }
            else
            {
                return ((int)(Color));
            }
        }
        
        /// <summary>
        /// Looks up the name for a color value in the Colors table. It returns false and leaves
        /// Ident as it was when the value is not listed.
        /// </summary>
        public static bool ColorToIdent(int Color, ref string Ident)
        {
            bool result;
            result = Elrevia.Vcl.Classes.Unit.IntToIdent(Color, ref Ident, Colors);
            return result;
        }
        
        /// <summary>
        /// Reverse of ColorToIdent: maps a name such as "clRed" to 255 through the Colors table.
        /// Init registers this pair of functions for TColor.
        /// </summary>
        public static bool IdentToColor(string Ident, ref int Color)
        {
            bool result;
            result = Elrevia.Vcl.Classes.Unit.IdentToInt(Ident, ref Color, Colors);
            return result;
        }
        
        /// <summary>
        /// Same lookup as ColorToIdent, but against the FontCharsets table. For example, 204 maps
        /// to RUSSIAN_CHARSET.
        /// </summary>
        public static bool CharsetToIdent(int Charset, ref string Ident)
        {
            bool result;
            result = Elrevia.Vcl.Classes.Unit.IntToIdent(Charset, ref Ident, FontCharsets);
            return result;
        }
        
        public static bool IdentToCharset(string Ident, ref int Charset)
        {
            bool result;
            result = Elrevia.Vcl.Classes.Unit.IdentToInt(Ident, ref Charset, FontCharsets);
            return result;
        }
        
        /// <summary>
        /// Default pen: color 0 (clBlack in the Colors table), width 1, solid style.
        /// </summary>
        internal static TPenData DefPenData()
        {
            TPenData Result = new TPenData();
            Result.Color = ((global::Elrevia.Vcl.Graphics.TColor)(0));
            Result.Width = 1;
            Result.Style = global::Elrevia.Vcl.Graphics.TPenStyle.psSolid;
            return Result;
        }
        
        /// <summary>
        /// Default brush: color 16777215 (clWhite in the Colors table), solid style.
        /// </summary>
        internal static TBrushData DefBrushData()
        {
            TBrushData Result = new TBrushData();
            Result.Color = ((global::Elrevia.Vcl.Graphics.TColor)(16777215));
            Result.Style = global::Elrevia.Vcl.Graphics.TBrushStyle.bsSolid;
            return Result;
        }
        
        internal static void InvalidOperation(string Str)
        {
            throw new EInvalidGraphicOperation(Str);
        }
        
        internal static void InvalidGraphic(string Str)
        {
            throw new EInvalidGraphic(Str);
        }
        
        /// <summary>
        /// Never returns normally. It raises EInvalidGraphic, through InvalidGraphic, with the
        /// resource string named here, and InvalidIcon and InvalidMetafile work the same way.
        /// </summary>
        internal static void InvalidBitmap()
        {
            global::Elrevia.Vcl.Graphics.Unit.InvalidGraphic(global::Elrevia.Delphi.System.Unit.LoadResString(typeof(global::Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SInvalidBitmap"));
        }
        
        internal static void InvalidIcon()
        {
            global::Elrevia.Vcl.Graphics.Unit.InvalidGraphic(global::Elrevia.Delphi.System.Unit.LoadResString(typeof(global::Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SInvalidIcon"));
        }
        
        internal static void InvalidMetafile()
        {
            global::Elrevia.Vcl.Graphics.Unit.InvalidGraphic(global::Elrevia.Delphi.System.Unit.LoadResString(typeof(global::Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SInvalidMetafile"));
        }
        
        internal static void OutOfResources()
        {
            throw new  EOutOfResources(global::Elrevia.Delphi.System.Unit.LoadResString(typeof(global::Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SOutOfResources"));
        }
        
        /// <summary>
        /// Turns the thread's last error into an exception. When the code is nonzero and the system
        /// can format it into the 256-character buffer, that text becomes the EOutOfResources
        /// message. Otherwise the generic out-of-resources string is used. It raises in both cases.
        /// </summary>
        internal static void GDIError()
        {
            uint ErrCode = 0;
            System.Text.StringBuilder Buffer = new System.Text.StringBuilder(256);
            ErrCode = (global::Elrevia.Vcl.Windows.Unit.GetLastError());
            if (((ErrCode != 0) && (global::Elrevia.Vcl.Windows.Unit.FormatMessage(4096, System.IntPtr.Zero, ErrCode, 1024, Buffer, 256, System.IntPtr.Zero) != 0)))
            {
                throw new  EOutOfResources(Buffer.ToString());
            }
            else
            {
                global::Elrevia.Vcl.Graphics.Unit.OutOfResources();
            }
        }
        
        /// <summary>
        /// Wraps a GDI call that returns zero on failure: zero raises through GDIError, and any
        /// other value is passed back. Callers cast handles to int and back to keep the bit
        /// pattern.
        /// </summary>
        internal static int GDICheck(int Value)
        {
            if (Value == 0)
            {
                global::Elrevia.Vcl.Graphics.Unit.GDIError();
            } 
            return Value;
        }
        
        /// <summary>
        /// Rounds the bit length of one row up to a multiple of Alignment bits, then converts it to
        /// bytes. Example: 10 pixels at 24 bits with Alignment 32 gives 240 bits, then (240+31)
        /// &amp; ~31 = 256 bits = 32 bytes. The mask rounds correctly only when Alignment is a
        /// power of two, and an Alignment of 0 gives a mask of 0 and a result of 0.
        /// </summary>
        public static int BytesPerScanline(int PixelsPerScanline, int BitsPerPixel, int Alignment)
        {
            Alignment = Alignment - 1;
                int result = (((PixelsPerScanline * BitsPerPixel) + Alignment) & ~Alignment);
            result = result / 8;
            return result;
        }
        
        /// <summary>
        /// Draws SrcDC onto DstDC only where the monochrome mask in MaskDC allows, stretching from
        /// SrcW×SrcH to DstW×DstH. It takes a single MaskBlt path when the platform value is 2 and
        /// there is no scaling. Otherwise it uses a four-blit path through a memory bitmap. It
        /// always returns true, and failures show up only as exceptions from GDICheck.
        /// </summary>
        public static bool TransparentStretchBlt(uint /* HDC */ DstDC, int DstX, int DstY, int DstW, int DstH, uint /* HDC */ SrcDC, int SrcX, int SrcY, int SrcW, int SrcH, uint /* HDC */ MaskDC, int MaskX, int MaskY)
        {
            uint /* HDC */ MemDC = 0;
                uint /* HDC */ BackDC = 0;
                uint /* HBITMAP */ MemBitmap = 0;
                uint /* HBITMAP */ Bitmap = 0;
                uint /* HPALETTE */ SavePal = 0;
                bool result = true;
            if (((Elrevia.Vcl.SysUtils.Unit.Win32Platform == 2) && (SrcW == DstW)) && (SrcH == DstH))
            {
                // A throwaway 1×1 bitmap is swapped into MaskDC. After SelectObject, Bitmap holds
                // the mask bitmap that was selected there, which is what MaskBlt receives as its
                // mask argument.
                Bitmap = ((uint)(global::Elrevia.Vcl.Graphics.Unit.GDICheck(((int)(global::Elrevia.Vcl.Windows.Unit.CreateCompatibleBitmap(SrcDC, 1, 1))))));
                Bitmap = global::Elrevia.Vcl.Windows.Unit.SelectObject(MaskDC, Bitmap);
                try
                {
                    global::Elrevia.Vcl.Windows.Unit.MaskBlt(DstDC, DstX, DstY, DstW, DstH, SrcDC, SrcX, SrcY, Bitmap, MaskX, MaskY, (global::Elrevia.Vcl.Windows.Unit.MakeROP4(11141161, 13369376)));
                }
                finally
                {
                    // Swaps the mask bitmap back into MaskDC, getting the 1×1 bitmap in return,
                    // and deletes only that temporary bitmap.
                    Bitmap = global::Elrevia.Vcl.Windows.Unit.SelectObject(MaskDC, Bitmap);
                    global::Elrevia.Vcl.Windows.Unit.DeleteObject(Bitmap);
                } 
            }
            else
            {
                SavePal = 0;
                MemDC = ((uint)(global::Elrevia.Vcl.Graphics.Unit.GDICheck(((int)(global::Elrevia.Vcl.Windows.Unit.CreateCompatibleDC(0))))));
                try
                {
                    // The memory bitmap matches the unscaled source size. The scaling happens only
                    // in the two final blits to DstDC.
                    MemBitmap = ((uint)(global::Elrevia.Vcl.Graphics.Unit.GDICheck(((int)(global::Elrevia.Vcl.Windows.Unit.CreateCompatibleBitmap(SrcDC, SrcW, SrcH))))));
                    int przBackBitmap;
                    przBackBitmap = ((int)(global::Elrevia.Vcl.Windows.Unit.SelectObject(MemDC, MemBitmap)));
                    // Selecting SystemPalette16 into SrcDC and then putting the returned palette
                    // straight back is a way to read SrcDC's current palette without changing it.
                    SavePal = global::Elrevia.Vcl.Windows.Unit.SelectPalette(SrcDC, ((uint)(SystemPalette16.Handle)), ((global::Elrevia.Delphi.System.LongBool)(0)));
                    global::Elrevia.Vcl.Windows.Unit.SelectPalette(SrcDC, SavePal, ((global::Elrevia.Delphi.System.LongBool)(0)));
                    // MemDC gets SrcDC's palette when there is one, and SystemPalette16 otherwise.
                    // SavePal then holds MemDC's original palette so the finally block can restore
                    // it.
                    if (SavePal != 0)
                    {
                        SavePal = global::Elrevia.Vcl.Windows.Unit.SelectPalette(MemDC, SavePal, ((global::Elrevia.Delphi.System.LongBool)(-1)));
                    }
                    else
                    {
                        SavePal = global::Elrevia.Vcl.Windows.Unit.SelectPalette(MemDC, ((uint)(SystemPalette16.Handle)), ((global::Elrevia.Delphi.System.LongBool)(-1)));
                    } 
                    global::Elrevia.Vcl.Windows.Unit.RealizePalette(MemDC);
                    // The first two blits build the masked source in the memory bitmap: the mask
                    // is copied in, and then the source is combined with it.
                    global::Elrevia.Vcl.Windows.Unit.StretchBlt(MemDC, 0, 0, SrcW, SrcH, MaskDC, MaskX, MaskY, SrcW, SrcH, ((uint)(13369376)));
                    global::Elrevia.Vcl.Windows.Unit.StretchBlt(MemDC, 0, 0, SrcW, SrcH, SrcDC, SrcX, SrcY, SrcW, SrcH, ((uint)(4457256)));
                    uint OldBackCol;
                    // Text color 0 and background 16777215 (clBlack and clWhite in the Colors
                    // table) are set on DstDC for the two blits from the mask and memory bitmaps.
                    // OldBackCol holds the previous text color and OldForeCol the previous
                    // background.
                    OldBackCol = global::Elrevia.Vcl.Windows.Unit.SetTextColor(DstDC, ((uint)(0)));
                    uint OldForeCol;
                    OldForeCol = global::Elrevia.Vcl.Windows.Unit.SetBkColor(DstDC, ((uint)(16777215)));
                    // The mask and then the prepared memory bitmap are combined onto the
                    // destination. Both blits stretch the SrcW×SrcH source area to DstW×DstH.
                    global::Elrevia.Vcl.Windows.Unit.StretchBlt(DstDC, DstX, DstY, DstW, DstH, MaskDC, MaskX, MaskY, SrcW, SrcH, ((uint)(8913094)));
                    global::Elrevia.Vcl.Windows.Unit.StretchBlt(DstDC, DstX, DstY, DstW, DstH, MemDC, 0, 0, SrcW, SrcH, ((uint)(6684742)));
                    global::Elrevia.Vcl.Windows.Unit.SetTextColor(DstDC, OldBackCol);
                    global::Elrevia.Vcl.Windows.Unit.SetBkColor(DstDC, OldForeCol);
                    // The memory bitmap is deselected before DeleteObject, so it is not deleted
                    // while still selected into MemDC.
                    if (przBackBitmap != 0)
                    {
                        global::Elrevia.Vcl.Windows.Unit.SelectObject(MemDC, ((uint)(przBackBitmap)));
                    } 
                    global::Elrevia.Vcl.Windows.Unit.DeleteObject(MemBitmap);
                }
                finally
                {
                    if (SavePal != 0)
                    {
                        global::Elrevia.Vcl.Windows.Unit.SelectPalette(MemDC, SavePal, ((global::Elrevia.Delphi.System.LongBool)(0)));
                    } 
                    global::Elrevia.Vcl.Windows.Unit.DeleteDC(MemDC);
                } 
            } 
            return result;
        }
        
        /// <summary>
        /// Swaps bytes 0 and 2 of the first Count entries, in place, and keeps bytes 1 and 3. For
        /// example, 0x11223344 becomes 0x11443322. PaletteFromDIBColorTable and
        /// PaletteToDIBColorTable use it to convert between color-table and palette-entry byte
        /// order. Colors must hold at least Count entries, and a Count of zero or less does
        /// nothing.
        /// </summary>
        internal static void ByteSwapColors(ref uint[] Colors, int Count)
        {
            uint Temp = 0;
            int I = 0;
            int StartIndex0 = 0;
            int EndIndex1 = (Count - 1);
            I = StartIndex0;
            if (EndIndex1 >= I)
            {
                EndIndex1++;
                do
                {
                    Temp = Colors[I];
                    Colors[I] = ((uint)((byte)(Temp >> 16))) | ((((uint)((ushort)(Temp))) >> 8) << 8) | ((((uint)((byte)(Temp))) | (((Temp >> 16) >> 8) << 8)) << 16);
                    I = I + 1;
                }
                while (!(I == EndIndex1));
            } 
        }
        
        /// <summary>
        /// Builds a 16-entry palette from Entries, which must hold at least 16 colors or indexing
        /// throws. When the screen capability read as NumColors is at least 16, the first and last
        /// slots are replaced with the screen's own system palette entries. Otherwise the given
        /// colors are kept as they are.
        /// </summary>
        internal static uint /* HPALETTE */ CreateSystemPalette(params TColor[] Entries)
        {
            uint /* HPALETTE */ Result = 0;
            uint /* HDC */ ScreenDC = 0;
            int I = 0;
                TMaxLogPalette LogPal = default(TMaxLogPalette);
            LogPal.__Initialize__();
            int NumColors = 0;
            uint[] CenterEntries = default(uint[]);
            LogPal.palVersion = 768;
            LogPal.palNumEntries = 16;
            I = 0;
            do
            {
                LogPal.palPalEntry[I] = ((uint)(((int)(Entries[I]))));
                I = I + 1;
            }
            while (!(I == 16));
            ScreenDC = global::Elrevia.Vcl.Windows.Unit.GetDC(0);
            try
            {
                NumColors = global::Elrevia.Vcl.Windows.Unit.GetDeviceCaps(ScreenDC, 104);
                if (NumColors >= 16)
                {
                    {
                        uint[] oldArray = CenterEntries;
                        CenterEntries = new uint[8];
                        if (oldArray != null) Array.Copy(oldArray, CenterEntries, Math.Min(8, oldArray.Length));
                    };
                    // The first 8 system entries overwrite slots 0..7. The CenterEntries array was
                    // sized to 8 just above, matching the count requested.
                    global::Elrevia.Vcl.Windows.Unit.GetSystemPaletteEntries(ScreenDC, 0, 8, CenterEntries);
                    Array.Copy(CenterEntries, LogPal.palPalEntry, 8);
                    // 12632256 is clSilver in the Colors table. Example with NumColors 256 and
                    // silver in slot 7: slots 9..15 come from system entries 249..255, slot 7 from
                    // entry 248, and slot 8 gets the silver from system entry 7.
                    if (LogPal.palPalEntry[7] == 12632256)
                    {
                        global::Elrevia.Vcl.Windows.Unit.GetSystemPaletteEntries(ScreenDC, ((uint)(NumColors - 7)), 7, CenterEntries);
                        Array.Copy(CenterEntries, 0, LogPal.palPalEntry, (LogPal.palNumEntries - 7), 7);
                        {
                            uint[] oldArray = CenterEntries;
                            // CenterEntries is shrunk to one element so each following call reads
                            // exactly one system entry into index 0.
                            CenterEntries = new uint[1];
                            if (oldArray != null) Array.Copy(oldArray, CenterEntries, Math.Min(1, oldArray.Length));
                        };
                        global::Elrevia.Vcl.Windows.Unit.GetSystemPaletteEntries(ScreenDC, ((uint)(NumColors - 8)), 1, CenterEntries);
                        LogPal.palPalEntry[7] = CenterEntries[0];
                        global::Elrevia.Vcl.Windows.Unit.GetSystemPaletteEntries(ScreenDC, 7, 1, CenterEntries);
                        LogPal.palPalEntry[8] = CenterEntries[0];
                    }
                    else
                    {
                        // Without silver at slot 7, slots 8..15 come from the last 8 system
                        // entries. With NumColors 256 those are entries 248..255.
                        global::Elrevia.Vcl.Windows.Unit.GetSystemPaletteEntries(ScreenDC, ((uint)(NumColors - 8)), 8, CenterEntries);
                        Array.Copy(CenterEntries, 0, LogPal.palPalEntry, (LogPal.palNumEntries - 8), 8);
                    } 
                } 
            }
            finally
            {
                // The screen DC is released before CreatePalette, which needs only the filled
                // LogPal. The caller owns the returned handle.
                global::Elrevia.Vcl.Windows.Unit.ReleaseDC(0, ScreenDC);
            } 
            Result = global::Elrevia.Vcl.Windows.Unit.CreatePalette(ref LogPal);
            return Result;
        }
        
        /// <summary>
        /// Fills Pal's 16 colors from SystemPalette16, putting entries 0..7 first and entries 8..15
        /// into the last 8 slots. It returns true only when that palette exists and the screen
        /// capability is at least 16. SystemPalette16 itself must be non-null, which
        /// InitScreenLogPixels ensures.
        /// </summary>
        internal static bool SystemPaletteOverride(ref TMaxLogPalette Pal)
        {
            uint /* HDC */ ScreenDC = 0;
            bool result = false;
            int I = 0;
            uint[] Existing = default(uint[]);
            if (SystemPalette16.Handle != 0)
            {
                ScreenDC = global::Elrevia.Vcl.Windows.Unit.GetDC(0);
                try
                {
                    I = global::Elrevia.Vcl.Windows.Unit.GetDeviceCaps(ScreenDC, 104);
                    if (I >= 16)
                    {
                        {
                            uint[] oldArray = Existing;
                            Existing = new uint[8];
                            if (oldArray != null) Array.Copy(oldArray, Existing, Math.Min(8, oldArray.Length));
                        };
                        global::Elrevia.Vcl.Windows.Unit.GetPaletteEntries(((uint)(SystemPalette16.Handle)), 0, 8, Existing);
                        Array.Copy(Existing, Pal.palPalEntry, 8);
                        global::Elrevia.Vcl.Windows.Unit.GetPaletteEntries(((uint)(SystemPalette16.Handle)), 8, 8, Existing);
                        Array.Copy(Existing, 0, Pal.palPalEntry, (Pal.palNumEntries - 8), 8);
                        result = true;
                    } 
                }
                finally
                {
                    global::Elrevia.Vcl.Windows.Unit.ReleaseDC(0, ScreenDC);
                } 
            } 
            return result;
        }
        
        /// <summary>
        /// Creates a GDI palette either from the color table of the DIB section DIBHandle or, when
        /// DIBHandle is 0, from the first ColorCount entries of ColorTable. It returns 0 when no
        /// entries result. The caller owns the returned palette.
        /// </summary>
        internal static uint /* HPALETTE */ PaletteFromDIBColorTable(int DIBHandle, uint[] ColorTable, int ColorCount)
        {
            uint /* HPALETTE */ Result = 0;
            uint /* HDC */ MemDC = 0;
            int I = 0;
            int ExeBackBitmap = 0;
                TMaxLogPalette LogPal = default(TMaxLogPalette);
            LogPal.__Initialize__();
            Result = 0;
            LogPal.palVersion = 768;
            if (DIBHandle != 0)
            {
                MemDC = global::Elrevia.Vcl.Windows.Unit.CreateCompatibleDC(0);
                // The DIB has to be selected into a DC for GetDIBColorTable to read its table. Up
                // to 256 entries are read straight into the palette, and their count becomes
                // palNumEntries.
                ExeBackBitmap = ((int)(global::Elrevia.Vcl.Windows.Unit.SelectObject(MemDC, ((uint)(DIBHandle)))));
                LogPal.palNumEntries = ((ushort)(global::Elrevia.Vcl.Windows.Unit.GetDIBColorTable(MemDC, 0, 256, LogPal.palPalEntry)));
                global::Elrevia.Vcl.Windows.Unit.SelectObject(MemDC, ((uint)(ExeBackBitmap)));
                global::Elrevia.Vcl.Windows.Unit.DeleteDC(MemDC);
            }
            else
            {
                // ColorTable needs at least ColorCount entries here, or the copy loop throws.
                LogPal.palNumEntries = ((ushort)(ColorCount));
                if (((ColorTable != null) ? ColorTable.Length : 0) > 0)
                {
                    int StartIndex0 = 0;
                    int EndIndex1 = (ColorCount - 1);
                    I = StartIndex0;
                    if (EndIndex1 >= I)
                    {
                        EndIndex1++;
                        do
                        {
                            LogPal.palPalEntry[I] = ColorTable[I];
                            I = I + 1;
                        }
                        while (!(I == EndIndex1));
                    } 
                } 
            } 
            if (LogPal.palNumEntries != 0)
            {
                // For a 16-entry table where SystemPalette16 is available, the system colors
                // replace the table, which is already in palette order, so no swap is done. Every
                // other table is swapped from color-table to palette byte order.
                if ((LogPal.palNumEntries != 16) || !global::Elrevia.Vcl.Graphics.Unit.SystemPaletteOverride(ref LogPal))
                {
                    global::Elrevia.Vcl.Graphics.Unit.ByteSwapColors(ref LogPal.palPalEntry, LogPal.palNumEntries);
                } 
                Result = global::Elrevia.Vcl.Windows.Unit.CreatePalette(ref LogPal);
            } 
            return Result;
        }
        
        /// <summary>
        /// Copies a palette's entries into ColorTable in color-table byte order and returns how
        /// many were written. The count is capped at ColorTable's length: a 256-entry palette and a
        /// 16-slot table give 16. It returns 0 when Pal is 0, when the entry count cannot be read,
        /// or when the count is 0.
        /// </summary>
        internal static int PaletteToDIBColorTable(uint /* HPALETTE */ Pal, ref uint[] ColorTable)
        {
            int Result = 0;
            // GetObject with a 4-byte buffer reads the palette's entry count into Result.
            if (((Pal != 0) && (global::Elrevia.Vcl.Windows.Unit.GetObject((Pal), 4, out Result) != 0)) && (Result != 0))
            {
                if (Result > ((((ColorTable != null) ? ColorTable.Length : 0) - 1) + 1))
                {
                    Result = (((ColorTable != null) ? ColorTable.Length : 0) - 1) + 1;
                } 
                global::Elrevia.Vcl.Windows.Unit.GetPaletteEntries(Pal, 0, ((uint)(Result)), ColorTable);
                global::Elrevia.Vcl.Graphics.Unit.ByteSwapColors(ref ColorTable, Result);
            } 
            return Result;
        }
        
        /// <summary>
        /// Checksum of a placeable metafile header: XOR of its 16-bit words. These are the low and
        /// high words of Key, Handle, the four Box coordinates, Inch, and the low and high words of
        /// Reserved. For example, if every word were zero except Handle = 0x0001 and Inch = 0x0003,
        /// the result would be 0x0002.
        /// </summary>
        internal static ushort ComputeAldusChecksum(ref TMetafileHeader WMF)
        {
            ushort Result = 0;
            unsafe
            {
                fixed (_SMALL_RECT* Box = &WMF.Box)
                {
                    Result = ((ushort)(((int)(Result) ^ (ushort)(WMF.Key))));
                    Result = ((ushort)(((int)(Result) ^ (ushort)(global::Elrevia.Vcl.Windows.Unit.HiWord((WMF.Key))))));
                    Result = ((ushort)(((int)(Result) ^ (ushort)(WMF.Handle))));
                    Result = ((ushort)(((int)(Result) ^ (ushort)((*Box).Left))));
                    Result = ((ushort)(((int)(Result) ^ (ushort)((*Box).Top))));
                    Result = ((ushort)(((int)(Result) ^ (ushort)((*Box).Right))));
                    Result = ((ushort)(((int)(Result) ^ (ushort)((*Box).Bottom))));
                    Result = ((ushort)(((int)(Result) ^ (ushort)(WMF.Inch))));
                    Result = ((ushort)(((int)(Result) ^ (ushort)(WMF.Reserved))));
                    Result = ((ushort)(((int)(Result) ^ (ushort)(global::Elrevia.Vcl.Windows.Unit.HiWord((WMF.Reserved))))));
                    return Result;
                }
            }
        }
        
        /// <summary>
        /// Works out how many bytes a BITMAPINFO and the image bits need for Bitmap. Colors is
        /// passed through to InitializeBitmapInfoHeader, and GetDIBSizes uses 0.
        /// </summary>
        internal static void InternalGetDIBSizes(uint /* HBITMAP */ Bitmap, ref uint InfoHeaderSize, ref uint ImageSize, int Colors)
        {
            tagBITMAPINFOHEADER BI = default(tagBITMAPINFOHEADER);
            global::Elrevia.Vcl.Graphics.Unit.InitializeBitmapInfoHeader(Bitmap, ref BI, Colors);
            if (BI.biBitCount > 8)
            {
                unsafe
                {
                    InfoHeaderSize = ((uint)(sizeof(tagBITMAPINFOHEADER)));
                    // With more than 8 bits per pixel there is no color table. The 12 extra bytes,
                    // the size of three 32-bit masks like the three dsBitfields entries, are added
                    // only when the compression field has either of the two low bits set.
                    if ((BI.biCompression & 3) != 0)
                    {
                        InfoHeaderSize = InfoHeaderSize + 12;
                    } 
                }
            }
            else if (BI.biClrUsed == 0)
            {
                unsafe
                {
                    // When biClrUsed is 0, the table has 2^biBitCount entries: an 8-bit bitmap
                    // needs 256 RGBQUADs after the header, a 4-bit one 16.
                    InfoHeaderSize = ((uint)(sizeof(tagBITMAPINFOHEADER))) + (((uint)(sizeof(tagRGBQUAD)))) * (1u << BI.biBitCount);
                }
            }
            else
            {
                unsafe
                {
                    InfoHeaderSize = ((uint)(sizeof(tagBITMAPINFOHEADER))) + (((uint)(sizeof(tagRGBQUAD)))) * BI.biClrUsed;
                }
            } 
            // ImageSize is whatever biSizeImage InitializeBitmapInfoHeader left in the header.
            // Bits passed to InternalGetDIB must hold at least this many bytes.
            ImageSize = BI.biSizeImage;
        }
        
        public static void GetDIBSizes(uint /* HBITMAP */ Bitmap, ref uint InfoHeaderSize, ref uint ImageSize)
        {
            global::Elrevia.Vcl.Graphics.Unit.InternalGetDIBSizes(Bitmap, ref InfoHeaderSize, ref ImageSize, 0);
        }
        
        /// <summary>
        /// Reads Bitmap's pixels into Bits as a DIB, optionally mapped through Palette. The
        /// unmanaged block at BitmapInfoPtr must have room for the header plus color table sized by
        /// InternalGetDIBSizes with the same Colors value, because GetDIBits writes the table
        /// there. It returns true when GetDIBits reports a nonzero result.
        /// </summary>
        internal static bool InternalGetDIB(uint /* HBITMAP */ Bitmap, uint /* HPALETTE */ Palette, global::System.IntPtr BitmapInfoPtr, ref byte[] Bits, int Colors)
        {
            bool result;
            uint /* HDC */ MemDC = 0;
                uint /* HPALETTE */ OldPal = 0;
                tagBITMAPINFO BitmapInfo = default(tagBITMAPINFO);
            BitmapInfo.__Initialize__();
            BitmapInfo = ((tagBITMAPINFO)(global::System.Runtime.InteropServices.Marshal.PtrToStructure(BitmapInfoPtr, typeof(tagBITMAPINFO))));
            BitmapInfo.InitStringMemberTypes();
            global::Elrevia.Vcl.Graphics.Unit.InitializeBitmapInfoHeader(Bitmap, ref BitmapInfo.bmiHeader, Colors);
            OldPal = 0;
            MemDC = global::Elrevia.Vcl.Windows.Unit.CreateCompatibleDC(0);
            try
            {
                if (Palette != 0)
                {
                    OldPal = global::Elrevia.Vcl.Windows.Unit.SelectPalette(MemDC, Palette, ((global::Elrevia.Delphi.System.LongBool)(0)));
                    global::Elrevia.Vcl.Windows.Unit.RealizePalette(MemDC);
                } 
                // The filled header has to be copied back to unmanaged memory before GetDIBits,
                // which reads its format from that memory, not from the managed copy.
                global::System.Runtime.InteropServices.Marshal.StructureToPtr(BitmapInfo, BitmapInfoPtr, true);
                // The scan-line count is taken from the header's biHeight, so all rows are
                // requested.
                result = global::Elrevia.Vcl.Windows.Unit.GetDIBits(MemDC, Bitmap, 0, ((uint)(BitmapInfo.bmiHeader.biHeight)), Bits, BitmapInfoPtr, ((uint)(0))) != 0;
            }
            finally
            {
                // The original palette is restored before DeleteDC so the caller's palette is not
                // left selected in a DC that is being destroyed.
                if (OldPal != 0)
                {
                    global::Elrevia.Vcl.Windows.Unit.SelectPalette(MemDC, OldPal, ((global::Elrevia.Delphi.System.LongBool)(0)));
                } 
                global::Elrevia.Vcl.Windows.Unit.DeleteDC(MemDC);
            } 
            return result;
        }
        
        public static bool GetDIB(uint /* HBITMAP */ Bitmap, uint /* HPALETTE */ Palette, global::System.IntPtr BitmapInfo, ref byte[] Bits)
        {
            bool result;
            result = global::Elrevia.Vcl.Graphics.Unit.InternalGetDIB(Bitmap, Palette, BitmapInfo, ref Bits, 0);
            return result;
        }
        
        /// <summary>
        /// Peeks at the second 16-bit word of the stream's first four bytes and returns it without
        /// moving the stream. It seeks back by the same 4 bytes it read. The stream must have at
        /// least 4 bytes left at its current position.
        /// </summary>
        internal static ushort GetStoredIconType(global::Elrevia.Vcl.Classes.TStream Stream)
        {
            ushort Result = 0;
            uint HeaderSize = 4;
            uint HeaderData = 0;
            uint Count = HeaderSize;
            Stream.ReadBuffer(ref HeaderData, ((int)(Count)));
            Result = global::Elrevia.Vcl.Windows.Unit.HiWord(HeaderData);
            Stream.Seek(((int)(-Count)), TSeekOrigin.soCurrent);
            return Result;
        }
        
        /// <summary>
        /// Walks all bitmap canvases from last to first and frees each one's drawing context.
        /// Canvases whose TryLock fails, because they are in use, are skipped and keep their
        /// context. The list lock is held throughout and released in the finally block.
        /// </summary>
        public static void FreeMemoryContexts()
        {
            int I = 0;
            global::Elrevia.Vcl.Classes.TList LockedList = BitmapCanvasList.LockList();
            try
            {
                I = LockedList.Count - 1;
                if (I >= 0)
                {
                    do
                    {
                        TBitmapCanvas Item;
                        Item = ((TBitmapCanvas)(LockedList[I]));
                        if (Item.TryLock())
                        {
                            try
                            {
                                Item.FreeContext();
                            }
                            finally
                            {
                                Item.Unlock();
                            } 
                        } 
                        I = I - 1;
                    }
                    while (!(I == -1));
                } 
            }
            finally
            {
                BitmapCanvasList.UnlockList();
            } 
        }
        
        /// <summary>
        /// Frees the context of every bitmap canvas whose bitmap's image handle equals AHandle, so
        /// that bitmap is no longer selected anywhere. A zero handle is ignored. Unlike
        /// FreeMemoryContexts, the canvases are not locked individually.
        /// </summary>
        internal static void DeselectBitmap(uint /* HBITMAP */ AHandle)
        {
            if (AHandle != 0)
            {
                int I = 0;
                global::Elrevia.Vcl.Classes.TList LockedList = BitmapCanvasList.LockList();
                try
                {
                    I = LockedList.Count - 1;
                    if (I >= 0)
                    {
                        do
                        {
                            TBitmapCanvas Item;
                            Item = ((TBitmapCanvas)(LockedList[I]));
                            if (Item.FBitmap != null)
                            {
                                if ((Item.FBitmap.FImage.FHandle) == AHandle)
                                {
                                    Item.FreeContext();
                                } 
                            } 
                            I = I - 1;
                        }
                        while (!(I == -1));
                    } 
                }
                finally
                {
                    BitmapCanvasList.UnlockList();
                } 
            } 
        }
        
        /// <summary>
        /// Rewrites the color table of a DIB section of 8 bits or fewer with the colors of Pal.
        /// Nothing happens for a zero handle, a deeper DIB, or an empty palette. The 256-slot
        /// buffer caps how many entries are copied.
        /// </summary>
        internal static void UpdateDIBColorTable(uint /* HBITMAP */ DIBHandle, uint /* HPALETTE */ Pal, tagDIBSECTION DIB)
        {
            uint /* HDC */ ScreenDC = 0;
            uint /* HDC */ MemDC = 0;
            int ColorCount = 0;
                uint /* HGDIOBJ */ ExeBackBitmap = 0;
                uint[] ColorTable = new uint[256];
            if ((DIBHandle != 0) && (DIB.dsBmih.biBitCount <= 8))
            {
                ColorCount = global::Elrevia.Vcl.Graphics.Unit.PaletteToDIBColorTable(Pal, ref ColorTable);
                if (ColorCount != 0)
                {
                    ScreenDC = global::Elrevia.Vcl.Windows.Unit.GetDC(0);
                    MemDC = global::Elrevia.Vcl.Windows.Unit.CreateCompatibleDC(ScreenDC);
                    ExeBackBitmap = global::Elrevia.Vcl.Windows.Unit.SelectObject(MemDC, DIBHandle);
                    try
                    {
                        global::Elrevia.Vcl.Windows.Unit.SetDIBColorTable(MemDC, 0, ((uint)(ColorCount)), ColorTable);
                    }
                    finally
                    {
                        // Cleanup runs in reverse order of setup: the original bitmap goes back
                        // into MemDC, then MemDC is deleted, then the screen DC is released.
                        global::Elrevia.Vcl.Windows.Unit.SelectObject(MemDC, ExeBackBitmap);
                        global::Elrevia.Vcl.Windows.Unit.DeleteDC(MemDC);
                        global::Elrevia.Vcl.Windows.Unit.ReleaseDC(0, ScreenDC);
                    } 
                } 
            } 
        }
        
        /// <summary>
        /// Supplies default color masks when the compression field has either of the two low bits
        /// set but the first mask is zero. For 16 bits the masks are 0xF800, 0x07E0 and 0x001F,
        /// which are 5, 6 and 5 bits wide. For 32 bits they are 0xFF0000, 0xFF00 and 0xFF, one byte
        /// each. Other bit counts are left unchanged.
        /// </summary>
        internal static void FixupBitFields(ref tagDIBSECTION DIB)
        {
            if (((DIB.dsBmih.biCompression & 3) != 0) && (DIB.dsBitfields[0] == 0))
            {
                if (DIB.dsBmih.biBitCount == 16)
                {
                    DIB.dsBitfields[0] = 63488;
                    DIB.dsBitfields[1] = 2016;
                    DIB.dsBitfields[2] = 31;
                }
                else if (DIB.dsBmih.biBitCount == 32)
                {
                    DIB.dsBitfields[0] = 16711680;
                    DIB.dsBitfields[1] = 65280;
                    DIB.dsBitfields[2] = 255;
                } 
            } 
        }
        
        /// <summary>
        /// Creates a new palette with the same entries as Palette, and the caller owns it. It
        /// returns 0 for a zero handle or a palette whose entry count reads as zero or fails.
        /// </summary>
        public static uint /* HPALETTE */ CopyPalette(uint /* HPALETTE */ Palette)
        {
            uint /* HPALETTE */ Result = 0;
            int EntryCount = 0;
                TMaxLogPalette LogPal = default(TMaxLogPalette);
            LogPal.__Initialize__();
            Result = 0;
            if (Palette != 0)
            {
                EntryCount = 0;
                if (((global::Elrevia.Vcl.Windows.Unit.GetObject((Palette), 4, out EntryCount) != 0) && (EntryCount != 0)))
                {
                    LogPal.palVersion = 768;
                    LogPal.palNumEntries = ((ushort)(EntryCount));
                    global::Elrevia.Vcl.Windows.Unit.GetPaletteEntries(Palette, 0, ((uint)(EntryCount)), LogPal.palPalEntry);
                    Result = global::Elrevia.Vcl.Windows.Unit.CreatePalette(ref LogPal);
                } 
            } 
            return Result;
        }
        
        /// <summary>
        /// Must run before InitDefFontData, which scales the default font height by
        /// ScreenLogPixels. It also creates SystemPalette16 from the 16 standard colors through
        /// CreateSystemPalette.
        /// </summary>
        internal static void InitScreenLogPixels()
        {
            uint ScreenDC;
            ScreenDC = global::Elrevia.Vcl.Windows.Unit.GetDC(0);
            ScreenLogPixels = global::Elrevia.Vcl.Windows.Unit.GetDeviceCaps(ScreenDC, 90);
            global::Elrevia.Vcl.Windows.Unit.ReleaseDC(0, ScreenDC);
            SystemPalette16 = new TResHandleWrapper();
            SystemPalette16.Handle = ((int)(global::Elrevia.Vcl.Graphics.Unit.CreateSystemPalette(StandardPaletteColors)));
        }
        
        /// <summary>
        /// The default font name comes from a registry substitution value when that read gives a
        /// non-empty name, and the literal fallback otherwise. Charset 1 is DEFAULT_CHARSET in the
        /// FontCharsets table.
        /// </summary>
        internal static void InitDefFontData()
        {
            DefFontData = new TFontData();
            DefFontData.Pitch = global::Elrevia.Vcl.Graphics.TFontPitch.fpDefault;
            DefFontData.Charset = ((TFontCharset)(1));
            TRegistry Registry = new TRegistry();
            string S = default(string);
            try
            {
                Registry.RootKey = 2147483650;
                if (Registry.OpenKeyReadOnly("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\FontSubstitutes"))
                {
                    S = Registry.ReadString("MS Shell Dlg 2");
                    Registry.CloseKey();
                } 
            }
            finally
            {
                // The registry object is freed in the finally block even if opening or reading the
                // key throws.
                Registry.Free();
            } 
            if (global::Elrevia.Delphi.System.Unit.WStrCmp(S, "") != 0)
            {
                DefFontData.Name = S;
            }
            else
            {
                DefFontData.Name = "MS Sans Serif";
            }
            // An 8-point size converted to pixels at the screen DPI and stored negative. For
            // example, at 144 DPI, MulDiv(8, 144, 72) = 16 gives a Height of -16.
            DefFontData.Height = -global::Elrevia.Vcl.Windows.Unit.MulDiv(8, ScreenLogPixels, 72);
            DefFontData.Orientation = 0;
        }
        
        /// <summary>
        /// Gets a pattern bitmap for a pair of colors from the pattern manager. Both colors go
        /// through ColorToRGB first, so system colors become their current RGB values. It returns
        /// null when the manager has not been created.
        /// </summary>
        public static TBitmap AllocPatternBitmap(TColor BkColor, TColor FgColor)
        {
            TBitmap Result = default(TBitmap);
            if (PatternManager != null)
            {
                Result = PatternManager.AllocPattern(((uint)(global::Elrevia.Vcl.Graphics.Unit.ColorToRGB(BkColor))), ((uint)(global::Elrevia.Vcl.Graphics.Unit.ColorToRGB(FgColor)))).Bitmap;
            }
            else
            {
                Result = null;
            } 
            return Result;
        }
        
        /// <summary>
        /// Registered in the static constructor. It frees the managers, lists and SystemPalette16
        /// that Init and the rest of the unit created.
        /// </summary>
        public static void Finalization()
        {
            try
            {
                PatternManager.Free();
                FileFormats.Free();
                ClipboardFormats.Free();
                BitmapCanvasList.Free();
                CanvasList.Free();
                FontManager.Free();
                PenManager.Free();
                BrushManager.Free();
                Elrevia.Delphi.System.TObjectHelper.Free(BitmapImageLock);
                SystemPalette16.Free();
            }
            finally
            {
            } 
        }
        
        /// <summary>
        /// Order matters: InitScreenLogPixels runs before InitDefFontData, and the converters are
        /// registered last. Registering them lets TColor and TFontCharset values be written and
        /// read by the names in the Colors and FontCharsets tables.
        /// </summary>
        public static void Init()
        {
            StockPen = global::Elrevia.Vcl.Windows.Unit.GetStockObject(7);
            StockBrush = global::Elrevia.Vcl.Windows.Unit.GetStockObject(5);
            StockFont = global::Elrevia.Vcl.Windows.Unit.GetStockObject(13);
            StockIcon = (global::Elrevia.Vcl.Windows.Unit.LoadIcon(0, 32512));
            InitScreenLogPixels();
            BitmapImageLock = new object();
            InitDefFontData();
            FontManager = new TResourceManager();
            PenManager = new TResourceManager();
            BrushManager = new TResourceManager();
            PatternManager = new TPatternManager();
            BitmapCanvasList = new TThreadList();
            CanvasList = new TThreadList();
            Elrevia.Vcl.Classes.Unit.RegisterIntegerConsts(typeof(global::Elrevia.Vcl.Graphics.TColor), new global::Elrevia.Vcl.Classes.TIdentToInt(global::Elrevia.Vcl.Graphics.Unit.IdentToColor), new global::Elrevia.Vcl.Classes.TIntToIdent(global::Elrevia.Vcl.Graphics.Unit.ColorToIdent));
            Elrevia.Vcl.Classes.Unit.RegisterIntegerConsts(typeof(global::Elrevia.Vcl.Graphics.TFontCharset), new global::Elrevia.Vcl.Classes.TIdentToInt(global::Elrevia.Vcl.Graphics.Unit.IdentToCharset), new global::Elrevia.Vcl.Classes.TIntToIdent(global::Elrevia.Vcl.Graphics.Unit.CharsetToIdent));
        }
        
        /// <summary>
        /// Created in Init and freed in Finalization.
        /// </summary>
        internal static object BitmapImageLock;
        
        internal static TResourceManager FontManager;
        
        internal static TResourceManager PenManager;
        
        internal static TResourceManager BrushManager;
        
        /// <summary>
        /// Thread-safe list of the TCanvas objects that PaletteChanged locks and deselects.
        /// </summary>
        internal static TThreadList CanvasList = null;
        
        /// <summary>
        /// Default font settings built once by InitDefFontData.
        /// </summary>
        public static TFontData DefFontData = null;
        
        public static bool DDBsOnly = false;
        
        /// <summary>
        /// Screen DPI read in InitScreenLogPixels and used to scale the default font height.
        /// </summary>
        internal static int ScreenLogPixels;
        
        /// <summary>
        /// Maps color names to TColor values. Non-negative values carry RGB in their low three
        /// bytes, for example clRed = 255. Negative values name system colors, which ColorToRGB
        /// resolves through their low byte. clNone and clDefault are positive values above 24 bits,
        /// so ColorToRGB passes them through unchanged.
        /// </summary>
        internal static readonly Elrevia.Vcl.Classes.TIdentMapEntry[] Colors = new Elrevia.Vcl.Classes.TIdentMapEntry[] {new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 0, Name = "clBlack"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 128, Name = "clMaroon"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 32768, Name = "clGreen"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 32896, Name = "clOlive"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 8388608, Name = "clNavy"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 8388736, Name = "clPurple"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 8421376, Name = "clTeal"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 8421504, Name = "clGray"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 12632256, Name = "clSilver"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 255, Name = "clRed"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 65280, Name = "clLime"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 65535, Name = "clYellow"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 16711680, Name = "clBlue"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 16711935, Name = "clFuchsia"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 16776960, Name = "clAqua"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 16777215, Name = "clWhite"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 12639424, Name = "clMoneyGreen"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 15780518, Name = "clSkyBlue"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 15793151, Name = "clCream"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 10789024, Name = "clMedGray"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777206, Name = "clActiveBorder"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777214, Name = "clActiveCaption"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777204, Name = "clAppWorkSpace"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777215, Name = "clBackground"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777201, Name = "clBtnFace"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777196, Name = "clBtnHighlight"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777200, Name = "clBtnShadow"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777198, Name = "clBtnText"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777207, Name = "clCaptionText"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 536870912, Name = "clDefault"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777189, Name = "clGradientActiveCaption"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777188, Name = "clGradientInactiveCaption"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777199, Name = "clGrayText"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777203, Name = "clHighlight"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777202, Name = "clHighlightText"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777190, Name = "clHotLight"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777205, Name = "clInactiveBorder"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777213, Name = "clInactiveCaption"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777197, Name = "clInactiveCaptionText"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777192, Name = "clInfoBk"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777193, Name = "clInfoText"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777212, Name = "clMenu"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777186, Name = "clMenuBar"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777187, Name = "clMenuHighlight"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777209, Name = "clMenuText"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 536870911, Name = "clNone"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777216, Name = "clScrollBar"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777195, Name = "cl3DDkShadow"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777194, Name = "cl3DLight"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777211, Name = "clWindow"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777210, Name = "clWindowFrame"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = -16777208, Name = "clWindowText"}};
        
        /// <summary>
        /// Name-to-value map for font charsets, used by CharsetToIdent and IdentToCharset.
        /// </summary>
        internal static readonly Elrevia.Vcl.Classes.TIdentMapEntry[] FontCharsets = new Elrevia.Vcl.Classes.TIdentMapEntry[] {new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 0, Name = "ANSI_CHARSET"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 1, Name = "DEFAULT_CHARSET"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 2, Name = "SYMBOL_CHARSET"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 77, Name = "MAC_CHARSET"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 128, Name = "SHIFTJIS_CHARSET"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 129, Name = "HANGEUL_CHARSET"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 130, Name = "JOHAB_CHARSET"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 134, Name = "GB2312_CHARSET"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 136, Name = "CHINESEBIG5_CHARSET"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 161, Name = "GREEK_CHARSET"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 162, Name = "TURKISH_CHARSET"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 177, Name = "HEBREW_CHARSET"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 178, Name = "ARABIC_CHARSET"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 186, Name = "BALTIC_CHARSET"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 204, Name = "RUSSIAN_CHARSET"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 222, Name = "THAI_CHARSET"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 238, Name = "EASTEUROPE_CHARSET"}, new Elrevia.Vcl.Classes.TIdentMapEntry {Value = 255, Name = "OEM_CHARSET"}};
        
        internal static readonly ushort[] PenStyles = new ushort[] {0, 1, 2, 3, 4, 5, 6};
        
        internal static readonly ushort[] FillStyles = new ushort[] {1, 0};
        
        internal static readonly int[] cTextFormats = new int[] {8, 1024, 1, 8192, 32768, 16384, 64, 512, 0, 65536, 256, 2048, 2, 131072, 32, 0, 4, 16};
        
        internal static readonly ushort[] PenModes = new ushort[] {1, 16, 11, 6, 13, 4, 14, 5, 12, 3, 15, 2, 9, 8, 7, 10};
        
        internal static TClipboardFormats ClipboardFormats = null;
        
        internal static TFileFormatsList FileFormats = null;
        
        /// <summary>
        /// Thread-safe list of bitmap canvases walked by FreeMemoryContexts and DeselectBitmap.
        /// </summary>
        internal static TThreadList BitmapCanvasList = null;
        
        internal static readonly byte[] BitCounts = new byte[] {1, 4, 8, 16, 16, 24, 32};
        
        /// <summary>
        /// The same 16 values, in the same order, as the first 16 entries of Colors (clBlack
        /// through clWhite). CreateSystemPalette needs exactly this count.
        /// </summary>
        internal static readonly TColor[] StandardPaletteColors = new TColor[] {((TColor)(0)), ((TColor)(128)), ((TColor)(32768)), ((TColor)(32896)), ((TColor)(8388608)), ((TColor)(8388736)), ((TColor)(8421376)), ((TColor)(8421504)), ((TColor)(12632256)), ((TColor)(255)), ((TColor)(65280)), ((TColor)(65535)), ((TColor)(16711680)), ((TColor)(16711935)), ((TColor)(16776960)), ((TColor)(16777215))};
        
        /// <summary>
        /// Created in Init. AllocPatternBitmap checks it for null before use.
        /// </summary>
        internal static TPatternManager PatternManager = null;
        
        /// <summary>
        /// Stock pen, brush, font and icon handles fetched once in Init.
        /// </summary>
        internal static uint StockPen;
        
        internal static uint StockBrush;
        
        internal static uint StockFont;
        
        internal static uint StockIcon;
        
        /// <summary>
        /// The shared 16-color palette. InternalDeletePalette never deletes its handle, and
        /// SystemPaletteOverride and TransparentStretchBlt read from it.
        /// </summary>
        internal static global::Elrevia.Vcl.Graphics.TResHandleWrapper SystemPalette16;
    }
}
