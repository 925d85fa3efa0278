/*
 * Declares graphics value types: brush, pen, font, pixel and text-format enums, the canvas state
 * set, a change-notification interface, a struct holding a filer, and the progress callback.
 * Several sets appear twice, once as [Flags] bits and once as ordinals, and each flag is 1 << its
 * ordinal. For canvas state the naming is reversed from the other pairs: TCanvasState holds the
 * bits and TCanvasStates holds the ordinals.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Classes;
namespace Elrevia.Vcl.Graphics {
    using WndProc = System.Windows.Forms.Message;

    public enum TBitmapHandleType : byte { bmDIB, bmDDB };
    public enum TBrushStyle : byte { bsSolid, bsClear, bsHorizontal, bsVertical, bsFDiagonal, bsBDiagonal, bsCross, bsDiagCross };
    public enum TCanvasOrientation : byte { coLeftToRight, coRightToLeft };
    /// <summary>
    /// csBrushValid is ordinal 3 in TCanvasStates and bit value 8 here.
    /// </summary>
    [Serializable][Flags] public enum TCanvasState : byte { csHandleValid = 1, csFontValid = 2, csPenValid = 4, csBrushValid = 8 };
    public enum TCanvasStates : byte { csHandleValid, csFontValid, csPenValid, csBrushValid };
    public enum TFillStyle : byte { fsSurface, fsBorder };
    public enum TFontPitch : byte { fpDefault, fpVariable, fpFixed };
    public enum TFontStyle : byte { fsBold, fsItalic, fsUnderline, fsStrikeOut };
    [Serializable][Flags] public enum TFontStyles : byte { fsBold = 1, fsItalic = 2, fsUnderline = 4, fsStrikeOut = 8 };
    public enum TPenMode : byte { pmBlack, pmWhite, pmNop, pmNot, pmCopy, pmNotCopy, pmMergePenNot, pmMaskPenNot, pmMergeNotPen, pmMaskNotPen, pmMerge, pmNotMerge, pmMask, pmNotMask, pmXor, pmNotXor };
    public enum TPenStyle : byte { psSolid, psDash, psDot, psDashDot, psDashDotDot, psClear, psInsideFrame };
    public enum TPixelFormat : byte { pfDevice, pf1bit, pf4bit, pf8bit, pf15bit, pf16bit, pf24bit, pf32bit, pfCustom };
    public enum TProgressStage : byte { psStarting, psRunning, psEnding };
    /// <summary>
    /// The 18 flags run from 1 up to 131072 (bit 17), which needs a uint backing. tfWordBreak is
    /// ordinal 17 in TTextFormats and 1 &lt;&lt; 17 here.
    /// </summary>
    [Serializable][Flags] public enum TTextFormat : uint {
        tfBottom = 1,
        tfCalcRect = 2,
        tfCenter = 4,
        tfEditControl = 8,
        tfEndEllipsis = 16,
        tfPathEllipsis = 32,
        tfExpandTabs = 64,
        tfExternalLeading = 128,
        tfLeft = 256,
        tfModifyString = 512,
        tfNoClip = 1024,
        tfNoPrefix = 2048,
        tfRight = 4096,
        tfRtlReading = 8192,
        tfSingleLine = 16384,
        tfTop = 32768,
        tfVerticalCenter = 65536,
        tfWordBreak = 131072,
    }
    /// <summary>
    /// This is the ordinal form of TTextFormat: its 18 positions fit in a byte, while the bit form
    /// needs a uint.
    /// </summary>
    public enum TTextFormats : byte { tfBottom, tfCalcRect, tfCenter, tfEditControl, tfEndEllipsis, tfPathEllipsis, tfExpandTabs, tfExternalLeading, tfLeft, tfModifyString, tfNoClip, tfNoPrefix, tfRight, tfRtlReading, tfSingleLine, tfTop, tfVerticalCenter, tfWordBreak };
    public enum TTransparentMode : byte { tmAuto, tmFixed };
    public interface IChangeNotifier {
        void Changed();
    }
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    struct GraphicFilerState {
        public TFiler Filer;
    }
    /// <summary>
    /// PercentDone is a byte, so it holds 0..255.
    /// </summary>
    public delegate void TProgressEvent( object Sender, TProgressStage Stage, byte PercentDone, bool RedrawNow, TRect R, string Msg );
}
