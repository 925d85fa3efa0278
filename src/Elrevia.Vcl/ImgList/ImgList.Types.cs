/*
 * Declares image-list value types: drawing and image kinds, resource-loading options as both
 * ordinals and a [Flags] set, the overlay index subrange, and a struct holding a filer.
 */
using System;
using System.Windows.Forms;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.ImgList;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;
namespace Elrevia.Vcl.ImgList {
    using WndProc = System.Windows.Forms.Message;

    public enum ImgListUnitTag : byte { Default, };
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    struct ImageListFilerState {
        public TFiler Filer;
    }
    public enum TDrawingStyle : byte { dsFocus, dsSelected, dsNormal, dsTransparent };
    public enum TImageType : byte { itImage, itMask };
    public enum TLoadResource : byte { lrDefaultColor, lrDefaultSize, lrFromFile, lrMap3DColors, lrTransparent, lrMonoChrome };
    /// <summary>
    /// Each flag equals 1 &lt;&lt; its TLoadResource ordinal; for example, lrMonoChrome is ordinal
    /// 5 and flag 32.
    /// </summary>
    [Serializable][Flags] public enum TLoadResources : byte { lrDefaultColor = 1, lrDefaultSize = 2, lrFromFile = 4, lrMap3DColors = 8, lrTransparent = 16, lrMonoChrome = 32 };
    /// <summary>
    /// The overlay index is limited to 0..3, so four overlay slots can be named.
    /// </summary>
    [TSubrange, TUnsignedSubrange(0u, 3u, typeof(int))]
    public enum TOverlay : byte { MinValue = 0, MaxValue = 3 };
    public enum TResType : byte { rtBitmap, rtCursor, rtIcon };
}
