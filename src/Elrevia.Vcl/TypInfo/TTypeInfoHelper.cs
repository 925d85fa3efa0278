using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.RTLConsts;
using Elrevia.Vcl.TypInfo;

namespace Elrevia.Vcl.TypInfo
{
  [CLSCompliant(false), ComVisible(false)]
  public class TTypeInfoHelper : TClassHelperBase {
    public static string DelphiTypeName(System.Type Self)
    {
      return Unit.TypeToName(Self);
    }
    public static TTypeKind TypeKind(Type Self)
    {
      return Unit.KindOf(Self);
    }
    public static TTypeData TypeData(Type Self)
    {
      TTypeData result = Unit.TypeDataCache[Self] as TTypeData;
      if(result==null){
        result=new TTypeData(Self);
        Unit.TypeDataCache[Self]=result;
      }
      return result;
    }
    public static TTypeKind Kind(Type Self)
    {
      return TypeKind(Self);
    }
    internal  TTypeKind __nd5b922822d03ca3fec711e49() { return Kind(FInstance as Type); }
    internal  TTypeData __nb6a5145872503201e85a3dc5() { return TypeData(FInstance as Type); }
    internal  TTypeKind __n2acbf6e837bdb570839183e4() { return TypeKind(FInstance as Type); }
    internal  string __n50cf25e114cb4e6180fac7c3() { return DelphiTypeName(FInstance as Type); }
  
  }
}
