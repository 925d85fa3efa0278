/*
 * Managed layout of the extended combo box item record that TComboExItems.SetItem fills and sends
 * to the native control.
 */
using Elrevia.Delphi;
using Elrevia.Vcl.Types;
using Elrevia.Vcl;
using Elrevia.Vcl.CommCtrl;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.CommCtrl {
  /// <summary>
  /// Fields are laid out in order with 1-byte packing, and pszText is marshaled as a string pointer
  /// whose character width CharSet.Auto picks per platform.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet=System.Runtime.InteropServices.CharSet.Auto, Pack=1)]
  public struct tagCOMBOBOXEXITEM {
    static tagCOMBOBOXEXITEM() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.CommCtrl.Unit).TypeHandle);
    }
    public uint mask;
    public int iItem;
    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPTStr)]
    public string pszText;
    public int cchTextMax;
    public int iImage;
    public int iSelectedImage;
    public int iOverlay;
    public int iIndent;
    public int lParam;
  }
}
