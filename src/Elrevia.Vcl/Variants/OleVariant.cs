/*
 * Modifier type whose implementation type, as GetImplType reports, is System.Object.
 */
using System;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Variants {
  using HRESULT=Int32;

  public class OleVariant: Elrevia.Delphi.System.TUniqueTypeModifier{

    public static System.Type GetImplType()
    {
      return typeof (System.Object);
    }
  }
}
