/*
 * Answers type-information questions for a System.Type by forwarding to the TypInfo Unit. It hands
 * out TTypeData objects through Unit.TypeDataCache, building and storing one on the first request
 * for a type, so later requests for that type share the same object.
 */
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
      // A null from the cache, including an entry that is not a TTypeData, means a fresh TTypeData
      // is built and stored.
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
    internal  TTypeKind GetKind() { return Kind(FInstance as Type); }
    internal  TTypeData GetTypeData() { return TypeData(FInstance as Type); }
    internal  TTypeKind GetTypeKind() { return TypeKind(FInstance as Type); }
    internal  string GetDelphiTypeName() { return DelphiTypeName(FInstance as Type); }
  
  }
}
