/*
 * Answers type questions for a reflected property or event. TypeInfo picks the member's declared
 * type and narrows it with Unit.FindUniqueType using the member's own attributes; TypeKind and
 * TypeData pass that result on to TTypeInfoHelper. The internal getters do the same for the member
 * held in FInstance. The file also defines EPropertyConvertError, another EPropertyError subclass
 * whose metaclass follows the same chaining as the other TypInfo errors.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.TypInfo;
using Elrevia.Vcl.RTLConsts;

namespace Elrevia.Vcl.TypInfo
{
  [ComVisible(false) , CLSCompliant(false)]
  public class TPropInfoHelper : Elrevia.Delphi.System.TClassHelperBase {
    public static Type TypeInfo( MemberInfo Self)
    {
      Type AType;
	    // A property gives PropertyType and an event gives EventHandlerType, the delegate type.
	    // Any other member, such as a field, goes to PropertyNotRightType with its name, and AType
	    // stays null if that call returns.
	    if (Self is PropertyInfo)
        AType = ((PropertyInfo) Self).PropertyType;
      else
        if (Self is EventInfo)
          AType = ((EventInfo)Self).EventHandlerType;
        else{
          Unit.PropertyNotRightType(Self.Name);
          AType = null;
        }
      // MemberInfo implements ICustomAttributeProvider, so the cast yields the member itself and
      // its attributes can steer which type is chosen.
      AType = Unit.FindUniqueType(AType, Self as ICustomAttributeProvider);
      return AType;  
    }

    public static TTypeKind TypeKind(MemberInfo Self)
    {
      return TTypeInfoHelper.TypeKind(TypeInfo(Self));
    }

    public static Elrevia.Vcl.TypInfo.TTypeData TypeData(MemberInfo Self)
    {
      return TTypeInfoHelper.TypeData(TypeInfo(Self));
    }
    public static Type PropType(MemberInfo Self)
    {
      return TypeInfo(Self);
    }
    /// <summary>
    /// FInstance comes from TClassHelperBase. If it is not a MemberInfo, the as cast passes null.
    /// </summary>
    internal  Type GetPropType() { return PropType(FInstance as MemberInfo); }
    internal  Elrevia.Vcl.TypInfo.TTypeData GetTypeData() { return TypeData(FInstance as MemberInfo); }
    internal  TTypeKind GetTypeKind() { return TypeKind(FInstance as MemberInfo); }
    internal  Type GetTypeInfo() { return TypeInfo(FInstance as MemberInfo); }
  }


  public class EPropertyConvertError : EPropertyError{
    static EPropertyConvertError()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
    }
    public EPropertyConvertError(): base()
    {
    }

    public EPropertyConvertError(System.String message): base(message)
    {
    }

    public EPropertyConvertError(System.String message, System.Exception innerException): base(message, innerException)
    {
    }

    [ComVisible(false), CLSCompliant(false)]
    public new class MetaEPropertyConvertError : EPropertyError.MetaEPropertyError { 
      public static new MetaEPropertyConvertError Instance; 
      public MetaEPropertyConvertError() : base() { this.FInstanceTypeHandle = typeof(EPropertyConvertError).TypeHandle; this.FClassParent = EPropertyError.MetaEPropertyError.Instance; }
      static MetaEPropertyConvertError() 
      { 
        Instance=new MetaEPropertyConvertError(); 
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (EPropertyConvertError).TypeHandle); 
      }
      public override object __n44d8890f883820620ec58307() { return new EPropertyConvertError(); }
      public override object __n44d8890f883820620ec58307(System.String message) { return new EPropertyConvertError(message); }
      public override object __n44d8890f883820620ec58307(System.String message, System.Exception innerException) { return new EPropertyConvertError(message, innerException); }
    } 
  }
}
