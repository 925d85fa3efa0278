using System;
using System.Runtime.InteropServices;
using Elrevia.Vcl.TypInfo;

namespace Elrevia.Vcl.TypInfo 
{
  public class EMethodPropertyError : EPropertyError{
    static EMethodPropertyError()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
    }
    public EMethodPropertyError(): base()
    { }

    public EMethodPropertyError(System.String message): base(message)
    {
    }

    public EMethodPropertyError(System.String message, Exception innerException): base(message, innerException)

    { }

    [ComVisible(false) , CLSCompliant(false)]
    public new class eq : EPropertyError.el { 
      public static new eq adv; 
      public eq() : base() { this.FInstanceTypeHandle = typeof(EMethodPropertyError).TypeHandle; this.FClassParent = EPropertyError.el.adq; }
      static eq() 
      { 
        adv=new eq(); 
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (EMethodPropertyError).TypeHandle); 
      }
      public override object __n44d8890f883820620ec58307() { return new EMethodPropertyError(); }
      public override object __n44d8890f883820620ec58307(System.String message) { return new EMethodPropertyError(message); }
      public override object __n44d8890f883820620ec58307(System.String message, System.Exception innerException) { return new EMethodPropertyError(message, innerException); }
    } 
 }
}
