/*
 * Exception for a type that a type-information query cannot handle; TTypeData.InvalidTypeInfoError
 * throws it. Its metaclass derives from MetaEPropertyError, sets its own type handle after the
 * base constructor has set EPropertyError's, and links FClassParent to the parent's Instance,
 * which reading that field makes sure is built. The three overrides return this class rather than
 * EPropertyError.
 */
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
    public new class MetaEPropertyTypeInfoError : EPropertyError.MetaEPropertyError { 
      public static new MetaEPropertyTypeInfoError Instance; 
      public MetaEPropertyTypeInfoError() : base() { this.FInstanceTypeHandle = typeof(EPropertyTypeInfoError).TypeHandle; this.FClassParent = EPropertyError.MetaEPropertyError.Instance; }
      static MetaEPropertyTypeInfoError() 
      { 
        // Instance is assigned before this class's constructor is forced, so it is already set by
        // the time EPropertyTypeInfoError's static constructor runs.
        Instance=new MetaEPropertyTypeInfoError(); 
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (EPropertyTypeInfoError).TypeHandle); 
      }
      public override object __n44d8890f883820620ec58307() { return new EPropertyTypeInfoError(); }
      public override object __n44d8890f883820620ec58307(System.String message) { return new EPropertyTypeInfoError(message); }
      public override object __n44d8890f883820620ec58307(System.String message, System.Exception innerException) { return new EPropertyTypeInfoError(message, innerException); }
    } 
  }
}
