using System;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Types;

namespace Elrevia.Vcl.Windows
{
  /// <summary>
  /// Handle to a device context. forces uint to be used for the type.
  /// </summary>
  public class HDC : TUniqueTypeModifier
  {
    /// <summary>
    /// Hides the base member, since static methods cannot be overridden.
    /// </summary>
    public static new Type GetImplType()
    {
      return typeof(uint);
    }
  }
}
