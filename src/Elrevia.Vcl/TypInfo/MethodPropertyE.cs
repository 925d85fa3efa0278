/*
 * Property error class for method properties, derived straight from EPropertyError with the usual
 * three constructors. Its metaclass follows the same pattern as the other TypInfo errors:
 * MetaEMethodPropertyError derives from MetaEPropertyError, replaces the type handle after the
 * base constructor runs, and sets FClassParent to MetaEPropertyError.Instance. Its static
 * constructor builds Instance before forcing EMethodPropertyError's class constructor, which
 * forces the TypInfo Unit's.
 */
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
    public new class MetaEMethodPropertyError : EPropertyError.MetaEPropertyError { 
      public static new MetaEMethodPropertyError Instance; 
      public MetaEMethodPropertyError() : base() { this.FInstanceTypeHandle = typeof(EMethodPropertyError).TypeHandle; this.FClassParent = EPropertyError.MetaEPropertyError.Instance; }
      static MetaEMethodPropertyError() 
      { 
        Instance=new MetaEMethodPropertyError(); 
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (EMethodPropertyError).TypeHandle); 
      }
      /// <summary>
      /// Overrides, so code holding a MetaEPropertyError reference can still produce an
      /// EMethodPropertyError.
      /// </summary>
      public override object __n44d8890f883820620ec58307() { return new EMethodPropertyError(); }
      public override object __n44d8890f883820620ec58307(System.String message) { return new EMethodPropertyError(message); }
      public override object __n44d8890f883820620ec58307(System.String message, System.Exception innerException) { return new EMethodPropertyError(message, innerException); }
    } 
 }
}
