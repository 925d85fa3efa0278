/*
 * Exception for an index outside a method's parameter list, one level below
 * EPropertyTypeInfoError. TTypeData.InvalidIndexError does not call these constructors directly;
 * it passes MetaEPropertyTypeInfoIndexError.Instance to EPropertyError.CreateFmt together with the
 * SListIndexError text and the index. The metaclass chains to MetaEPropertyTypeInfoError,
 * overwrites the handle that the two base constructors set, and points FClassParent at the parent
 * metaclass's Instance.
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
  public class EPropertyTypeInfoIndexError : EPropertyTypeInfoError
  { 
    static EPropertyTypeInfoIndexError()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
    }
    public EPropertyTypeInfoIndexError(): base()
    {
    }

    public EPropertyTypeInfoIndexError(System.String message): base(message)
    {
    }

    public EPropertyTypeInfoIndexError(System.String message, System.Exception innerException): base(message, innerException)
    {
    }

    [ComVisible(false), CLSCompliant(false)]
    public new class MetaEPropertyTypeInfoIndexError : EPropertyTypeInfoError.MetaEPropertyTypeInfoError { 
      public static new MetaEPropertyTypeInfoIndexError Instance; 
      public MetaEPropertyTypeInfoIndexError() : base() { this.FInstanceTypeHandle = typeof(EPropertyTypeInfoIndexError).TypeHandle; this.FClassParent = EPropertyTypeInfoError.MetaEPropertyTypeInfoError.Instance; }
      static MetaEPropertyTypeInfoIndexError() 
      { 
        Instance=new MetaEPropertyTypeInfoIndexError(); 
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (EPropertyTypeInfoIndexError).TypeHandle); 
      }
      /// <summary>
      /// These override the parent metaclass's overloads, so a call through any base metaclass
      /// reference still builds this class.
      /// </summary>
      public override object __n44d8890f883820620ec58307() { return new EPropertyTypeInfoIndexError(); }
      public override object __n44d8890f883820620ec58307(System.String message) { return new EPropertyTypeInfoIndexError(message); }
      public override object __n44d8890f883820620ec58307(System.String message, System.Exception innerException) { return new EPropertyTypeInfoIndexError(message, innerException); }
    } 
  }
}
