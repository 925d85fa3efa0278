namespace Elrevia.Vcl.SysUtils {

  public partial class Unit {

    /// <summary>File open mode: read only (the access is in the low two bits of a mode, the sharing in bits 4-7).</summary>
    public const int fmOpenRead = 0;
  }
}
