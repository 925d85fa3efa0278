using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.RTLConsts;
using Elrevia.Vcl.TypInfo;

namespace Elrevia.Delphi.System 
{
  [AttributeUsage(AttributeTargets.Struct)]
  public class TSetElementTypeAttribute : Attribute {
    private  Type FElementType;
    public TSetElementTypeAttribute(Type AElementType) 
    {
      FElementType = AElementType;
    }
    [Browsable(false)]
    public Type ElementType
    { get { return FElementType; }}

    static TSetElementTypeAttribute()
    {
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }
    
    [ComVisible(false), CLSCompliant(false)]
    public new class ei : TMetaClass { 
      public static new ei adn; 
      public ei() : base() { FInstanceTypeHandle = typeof(TSetElementTypeAttribute).TypeHandle; }
      static ei() 
      { 
        adn=new ei(); 
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (TSetElementTypeAttribute).TypeHandle); 
      }
      public new virtual object __n44d8890f883820620ec58307(Type AElementType) { return new TSetElementTypeAttribute(AElementType); }
    } 
  }
}
