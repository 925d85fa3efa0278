/*
 * Declares HMODULE and HRESULT, two TUniqueTypeModifier subclasses whose GetImplType both report
 * Int32. It also declares a sequential struct of thirteen UInt32 fields packed to one byte, so no
 * padding is added, whose static constructor first runs the namespace Unit's static constructor.
 */
using RTS = Elrevia.Delphi.System;
using System;

namespace Elrevia.Vcl.Windows {
  public class HMODULE : RTS.TUniqueTypeModifier {
    public static Type GetImplType() { return typeof(Int32); }
  }

  public class HRESULT : RTS.TUniqueTypeModifier {
    public static Type GetImplType() { return typeof(Int32); }
  }

  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential,
  Pack=1)]
  public struct tagVS_FIXEDFILEINFO {
    public UInt32 dwSignature;
    public UInt32 dwStrucVersion;
    public UInt32 dwFileVersionMS;
    public UInt32 dwFileVersionLS;
    public UInt32 dwProductVersionMS;
    public UInt32 dwProductVersionLS;
    public UInt32 dwFileFlagsMask;
    public UInt32 dwFileFlags;
    public UInt32 dwFileOS;
    public UInt32 dwFileType;
    public UInt32 dwFileSubtype;
    public UInt32 dwFileDateMS;
    public UInt32 dwFileDateLS;
    static tagVS_FIXEDFILEINFO() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

    }
  }
}
