using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.RTLConsts;
using Elrevia.Vcl.TypInfo;

namespace Elrevia.Vcl.TypInfo 

{
  public class EPropertyTypeInfoError : EPropertyError
  { 
    static EPropertyTypeInfoError()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
    }
    public EPropertyTypeInfoError(): base()
    {
    }

    public EPropertyTypeInfoError(System.String message): base(message)
    {
    }

    public EPropertyTypeInfoError(System.String message, System.Exception innerException): base(message, innerException)
    {
    }

    [ComVisible(false), CLSCompliant(false)]
    public new class ek : EPropertyError.el { 
      public static new ek adp; 
      public ek() : base() { this.FInstanceTypeHandle = typeof(EPropertyTypeInfoError).TypeHandle; this.FClassParent = EPropertyError.el.adq; }
      static ek() 
      { 
        adp=new ek(); 
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (EPropertyTypeInfoError).TypeHandle); 
      }
      public override object __n44d8890f883820620ec58307() { return new EPropertyTypeInfoError(); }
      public override object __n44d8890f883820620ec58307(System.String message) { return new EPropertyTypeInfoError(message); }
      public override object __n44d8890f883820620ec58307(System.String message, System.Exception innerException) { return new EPropertyTypeInfoError(message, innerException); }
    } 
  }
}
