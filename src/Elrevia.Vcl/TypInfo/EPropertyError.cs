/*
 * Base exception for property errors, with Delphi-style class methods that take the metaclass as
 * an explicit Self and forward to ExceptionHelper or TObjectHelper; the instance members forward
 * with this. The nested MetaEPropertyError stands for the class itself: its static constructor
 * creates one shared Instance and then forces EPropertyError's class constructor, which forces the
 * TypInfo Unit's. The metaclasses of derived exceptions inherit from MetaEPropertyError, so any of
 * their Instances can be passed wherever a MetaEPropertyError is expected.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.RTLConsts;
using Elrevia.Vcl.TypInfo;

namespace Elrevia.Vcl.TypInfo 
{
  public class EPropertyError : Exception
  {
    /// <summary>
    /// Self names the exception class to build. TTypeData.InvalidIndexError passes
    /// MetaEPropertyTypeInfoIndexError.Instance here, which fits because that metaclass derives
    /// from MetaEPropertyError.
    /// </summary>
    public static Exception CreateFmt(MetaEPropertyError Self, [In()] string Msg, [In()] params object[] Args)
    {
      return ExceptionHelper.CreateFmt(Self, Msg, Args);
    }
    
    public static Exception CreateHelp(MetaEPropertyError Self, [In()] string Msg, int AHelpContext)
    {
      return ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
    }
    
    public static Exception CreateFmtHelp(MetaEPropertyError Self, [In()] string Msg, [In()] object[] Args, int AHelpContext)
    {
      return ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);
    }

    /// <summary>
    /// Declared as a method with the same name as Exception's HResult property, so it hides that
    /// property for code that calls it on this type.
    /// </summary>
    public int HResult()
    {
      return ExceptionHelper.HResult(this);
    }
    
    [return: TAliasType(typeof(TClass))]
    public Elrevia.Delphi.System.TMetaClass ClassType()
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
    }
    
    public static string ClassName(MetaEPropertyError Self)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
    }
    
    public static bool ClassNameIs(MetaEPropertyError Self, [In()] string Name)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
    }
    
    [return: TAliasType(typeof(TClass))]
    public static Elrevia.Delphi.System.TMetaClass ClassParent(MetaEPropertyError Self)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
    }
    
    public static Type ClassInfo(MetaEPropertyError Self)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
    }
    
    public static bool InheritsFrom(MetaEPropertyError Self, Elrevia.Delphi.System.TMetaClass AClass)
    {
      return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
    }
    
    public static MemberInfo MethodAddress(MetaEPropertyError Self, [In()] string AName)
    {
      return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
    }
    
    public static string MethodName(MetaEPropertyError Self, MemberInfo ACode)
    {
      return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
    }
    
    public object FieldAddress([In()] string AName)
    {
      return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
    }

    public void Dispatch(ref object Message)
    {
      Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
    }    
    
    public void Free()
    {
      Elrevia.Delphi.System.TObjectHelper.Free(this);
    }
    
    static EPropertyError()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
    }
    public EPropertyError(): base()
    {
    }

    public EPropertyError(System.String message): base(message)
    {
    }

    public EPropertyError(System.String message, System.Exception innerException): base(message, innerException)
    {
    }

    [ComVisible(false), CLSCompliant(false)]
    public new class MetaEPropertyError : Elrevia.Delphi.System.TMetaClass { 
      public static new MetaEPropertyError Instance; 
      /// <summary>
      /// Records EPropertyError's type handle. Derived metaclasses assign their own handle after
      /// this base constructor runs, so their handle wins.
      /// </summary>
      public MetaEPropertyError() : base() { FInstanceTypeHandle = typeof(EPropertyError).TypeHandle; }
      static MetaEPropertyError() 
      { 
        Instance=new MetaEPropertyError(); 
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (EPropertyError).TypeHandle); 
      }
      /// <summary>
      /// Each overload builds a new EPropertyError through the constructor with the same
      /// parameters. The derived metaclasses override all three.
      /// </summary>
      public new virtual object __n44d8890f883820620ec58307() { return new EPropertyError(); }
      public new virtual object __n44d8890f883820620ec58307(System.String message) { return new EPropertyError(message); }
      public new virtual object __n44d8890f883820620ec58307(System.String message, System.Exception innerException) { return new EPropertyError(message, innerException); }
    } 
  }
}
