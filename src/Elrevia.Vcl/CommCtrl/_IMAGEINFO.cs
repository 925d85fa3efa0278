/*
 * Declares a sequential struct packed to one byte, holding two UInt32 fields, two Int32 fields and
 * a TRect. Its static constructor first runs the namespace Unit's static constructor.
 */
using RTS = Elrevia.Delphi.System;
using TRect = Elrevia.Vcl.Types.TRect;
using System;

namespace Elrevia.Vcl.CommCtrl {
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential,
  Pack=1)]
  public struct _IMAGEINFO {
    public UInt32 hbmImage;
    public UInt32 hbmMask;
    public Int32 Unused1;
    public Int32 Unused2;
    public TRect rcImage;
    static _IMAGEINFO() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

    }
  }
}
