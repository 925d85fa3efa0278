using System;
using Elrevia.Delphi.System;
using Elrevia.Vcl.ComObj;

namespace Elrevia.Vcl.Variants {
  using HRESULT=Int32;

  public class OleVariant: Elrevia.Delphi.System.TUniqueTypeModifier{

    public static System.Type GetImplType()
    {
      return typeof (System.Object);
    }
  }
}
