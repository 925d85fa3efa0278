/*
 * Marker attribute with no data. TTypeData.ParamFlags reports pfConst for a by-value parameter
 * when Unit.FindAttribute finds this attribute on the parameter's type through
 * MetaTConstantParamAttribute.Instance. The metaclass's static constructor creates that shared
 * Instance and then forces the attribute's own class constructor, which in turn forces Unit's.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.RTLConsts;
using Elrevia.Vcl.TypInfo;



namespace Elrevia.Delphi.System 
{  
  //parameter flag
  public class TConstantParamAttribute : Attribute {
    static TConstantParamAttribute()
    {
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
    }
    public TConstantParamAttribute()
    {
    }

    [ComVisible(false), CLSCompliant(false)]
    public new class MetaTConstantParamAttribute : TMetaClass { 
      public static new MetaTConstantParamAttribute Instance; 
      public MetaTConstantParamAttribute() : base() { FInstanceTypeHandle = typeof(TConstantParamAttribute).TypeHandle; }
      static MetaTConstantParamAttribute() 
      { 
        Instance=new MetaTConstantParamAttribute(); 
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (TConstantParamAttribute).TypeHandle); 
      }
      public new virtual object __n44d8890f883820620ec58307() { return new TConstantParamAttribute(); }
    } 
  }
}
