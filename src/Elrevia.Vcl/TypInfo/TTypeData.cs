/*
 * Describes one .NET type in Delphi type-information terms, answering ordinal, float,
 * string-length, set, class, method-signature and interface questions from reflection. The
 * constructor keeps the type as given for unit names and resolves an implementation type through
 * Unit.FindImplType, from which it caches the kind and TypeCode; the other queries branch on those
 * cached values. Method queries first call GetMethodParams, then read FParamsMethod and FParams. A
 * query that does not fit the type's kind, or an index out of range, ends in InvalidTypeInfoError
 * or InvalidIndexError, and both of those throw.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.RTLConsts;
using Elrevia.Vcl.TypInfo;

namespace Elrevia.Vcl.TypInfo
{ 
  public partial class TTypeData 
  {
    /// <summary>
    /// The type as passed in, used by UnitName. FTypeInfo holds the implementation type that the
    /// other queries inspect.
    /// </summary>
    internal Type FUniqueTypeInfo;
    internal Type FTypeInfo;
    internal TTypeKind FTypeKind;
    internal TypeCode FTypeCode;
    internal TCachedDataBits FCachedDataBits;
    internal long FMinValue;
    internal long FMaxValue;
    internal MethodInfo FParamsMethod;
    internal ParameterInfo[] FParams;

    /// <summary>
    /// Throws EPropertyTypeInfoError with the SInvalidTypeInfoType resource text, so the fallback
    /// returns that follow calls to it are never reached.
    /// </summary>
    internal void InvalidTypeInfoError()
    {
      throw new EPropertyTypeInfoError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SInvalidTypeInfoType"));
    }
    /// <summary>
    /// Formats SListIndexError with Index and throws whatever EPropertyError.CreateFmt builds for
    /// MetaEPropertyTypeInfoIndexError.Instance.
    /// </summary>
    internal void InvalidIndexError(int Index)
    {      
      throw EPropertyError.CreateFmt(EPropertyTypeInfoIndexError.MetaEPropertyTypeInfoIndexError.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SListIndexError"), new object[] { Index });    
    }
    /// <summary>
    /// Kind and TypeCode come from the implementation type, not from ATypeInfo, so a type that
    /// FindImplType maps elsewhere is classified by what it maps to.
    /// </summary>
    public TTypeData(Type ATypeInfo)
    {
      this.FUniqueTypeInfo = ATypeInfo;
      this.FTypeInfo = Unit.FindImplType(ATypeInfo);
      FTypeKind = TTypeInfoHelper.TypeKind(this.FTypeInfo);
      FTypeCode = Type.GetTypeCode(this.FTypeInfo);
    }
    public TTypeKind TypeKind()
    {
      return this.FTypeKind;
    }

    /// <summary>
    /// Maps only the six 8-, 16- and 32-bit integer TypeCodes; for example, Int32 gives otSLong and
    /// UInt16 gives otUWord. Int64, Char, Boolean and non-ordinal types throw.
    /// </summary>
    public TOrdType OrdType()
    {
      switch(FTypeCode)
      {
        case TypeCode.Int16:
          return TOrdType.otSWord;
        case TypeCode.Int32:
          return TOrdType.otSLong;
        case TypeCode.SByte:
          return TOrdType.otSByte;
        case TypeCode.Byte:
          return TOrdType.otUByte;
        case TypeCode.UInt16:
          return TOrdType.otUWord;
        case TypeCode.UInt32:
          return TOrdType.otULong;
        default:
        {
         this.InvalidTypeInfoError();
         return TOrdType.otSByte;
        }
      }
    }

    public string EnumUnitName()
    {
      return UnitName();
    }
    
    /// <summary>
    /// Single and Double map by TypeCode. Other types are matched by identity with TDateTime, which
    /// gives ftDouble, or with Currency, which gives ftCurr; anything else throws.
    /// </summary>
    public TFloatType FloatType()
    {
      switch(FTypeCode)
      {
        case TypeCode.Single:
          return TFloatType.ftSingle;
        case TypeCode.Double:
          return TFloatType.ftDouble;
        default:
          if (FTypeInfo.Equals(typeof(TDateTime)))
            return TFloatType.ftDouble;
          else
            if (FTypeInfo.Equals(typeof(Currency)))
              return TFloatType.ftCurr;
            else{
              InvalidTypeInfoError();
              return TFloatType.ftSingle;
            }
      }
    }
    
    public long MinInt64Value()
    {
      return MinValue();
    }
    
    public long MaxInt64Value()
    {
      return MaxValue();
    }
    
    /// <summary>
    /// Defaults to 255. When the implementation type itself carries TShortStringAttribute, its Size
    /// wins, so [TShortString(20)] gives 20. Inherited attributes are not searched.
    /// </summary>
    public byte MaxLength()
    {
      byte ARetVal = 255;
      TShortStringAttribute AAttr;
      object[] oArray = this.FTypeInfo.GetCustomAttributes(typeof(TShortStringAttribute), false);
      if (oArray != null && oArray.Length > 0)
      {
        AAttr = (TShortStringAttribute)oArray[0];
        ARetVal = AAttr.Size;
      }
      return ARetVal; 
    }

    /// <summary>
    /// Only tkSet is valid here, and Unit.GetSetEnumType supplies the element type.
    /// </summary>
    public Type CompType()
    {
      Type Result = default(Type);
      switch(FTypeKind)
      {
        case TTypeKind.tkSet:    
          Result = Unit.GetSetEnumType(this.FTypeInfo);
          break;
        default:
        {
          this.InvalidTypeInfoError();    
          Result =  null;
          break;
        }
      }
      return Result;
    }
    
    [return: TAliasType(typeof(TClass))]
    public Elrevia.Delphi.System.TMetaClass ClassType()
    {
      switch (FTypeKind)
      {
        case TTypeKind.tkClass:
          return Elrevia.Delphi.System.Unit.TypeHandleToClass(FTypeInfo.TypeHandle);
        default:
          InvalidTypeInfoError();
          break;
      }
      return null;    
    }
    
    /// <summary>
    /// For a class, returns the ClassInfo of the parent metaclass, or null when ClassParent gives
    /// none. ClassType is called twice, and each call maps the handle again.
    /// </summary>
    public Type ParentInfo()
    {
      Type result = default(Type);
      switch(FTypeKind)
      {
        case TTypeKind.tkClass:    
          if (Elrevia.Delphi.System.TObjectHelper.ClassParent(ClassType()) != null)
            result = Elrevia.Delphi.System.TObjectHelper.ClassInfo(Elrevia.Delphi.System.TObjectHelper.ClassParent(ClassType()));
          else
            result = null;
          break;
          
        default:
        {
          this.InvalidTypeInfoError();
          result =  null;
          break;
        }
      }
      return result;
    }

    public short PropCount()
    {
      // Counts the browsable properties that Unit.GetArrayListOfBrowsableProps lists for the
      // implementation type.
      return (short)Unit.GetArrayListOfBrowsableProps(this.FTypeInfo).Count;
    }

    /// <summary>
    /// Without ProxyTypInfoSupport, or when it reports no unit name, this falls back to the
    /// namespace of the type as given. That namespace is null for a type in the global namespace.
    /// </summary>
    public string UnitName()
    {
      string strResultType="";
      if (Unit.ProxyTypInfoSupport==null) return this.FUniqueTypeInfo.Namespace;
      if (Unit.ProxyTypInfoSupport.GetUnitName(this.FUniqueTypeInfo, out strResultType))  
        return strResultType;
      else
        return this.FUniqueTypeInfo.Namespace;
    }
    
    /// <summary>
    /// A method type whose ResultType is null, meaning a void return, is a procedure; anything else
    /// is a function. ResultType calls GetMethodParams again.
    /// </summary>
    public TMethodKind MethodKind()
    {
      if (this.GetMethodParams()){
        if (ResultType()==null)
          return TMethodKind.mkProcedure;
        else
          return TMethodKind.mkFunction;
      }  
      else{
        this.InvalidTypeInfoError();
        return TMethodKind.mkProcedure;  
      }  
    }

    /// <summary>
    /// A null FParams counts as zero parameters.
    /// </summary>
    public int ParamCount()
    {
      if (this.GetMethodParams())
        return (this.FParams!=null ? this.FParams.Length : 0);     
      else{
        this.InvalidTypeInfoError();
        return 0;  
      }
    }

    /// <summary>
    /// Valid indexes run from 0 to ParamCount()-1. With 3 parameters, Index 3 or -1 throws the
    /// index error carrying that number.
    /// </summary>
    public ParameterInfo get_Param(int Index)
    {
      ParameterInfo result=null;
      if (this.GetMethodParams()){      
        if (Index >= 0 && Index<ParamCount())   
          result=this.FParams[Index];
        else
          InvalidIndexError(Index);
      }  
      else 
        this.InvalidTypeInfoError();   
      return result;  
    }
    
    /// <summary>
    /// Out takes precedence over by-ref, and by-ref over the constant marker, which is looked up on
    /// the parameter's type rather than on the parameter. pfArray is then added for an array or a
    /// by-ref array. So ref int[] gives pfVar|pfArray, out int[] gives pfOut|pfArray, and a
    /// by-value int[] whose type lacks the marker gives pfArray alone.
    /// </summary>
    public TParamFlags ParamFlags(int Index)
    {
      ParameterInfo AParam =this[Index];
      TParamFlags ARetVal;
      Type t;
      Attribute A1;
      if (AParam.IsOut)
        ARetVal=TParamFlags.pfOut;
      else 
        if (AParam.ParameterType.IsByRef)
          ARetVal=TParamFlags.pfVar; 
        else{
          if (Unit.FindAttribute(AParam.ParameterType, TConstantParamAttribute.MetaTConstantParamAttribute.Instance, out A1))
            ARetVal=TParamFlags.pfConst;
          else
            ARetVal=(TParamFlags)0;
        }      
      t=AParam.ParameterType;
      if (t.IsArray || (t.IsByRef && t.HasElementType && t.GetElementType().IsArray))
        ARetVal|=TParamFlags.pfArray;
      return ARetVal;       
    }

    public string ParamName(int Index)
    {
      ParameterInfo AParam =this[Index];
      return AParam.Name;
    }
    
    /// <summary>
    /// Narrows the declared type with FindUniqueType, using the parameter's own attributes.
    /// </summary>
    public Type ParamType(int Index)
    {
      ParameterInfo AParam =this[Index];
      return Unit.FindUniqueType(AParam.ParameterType, AParam as ICustomAttributeProvider);
    }
    
    public string ParamTypeName(int Index)
    {
      Type LParam = this.ParamType(Index);
      return Unit.TypeToName(LParam);
    }

    /// <summary>
    /// Void maps to null, which MethodKind reads as a procedure. Other return types are narrowed
    /// using the return value's custom attributes.
    /// </summary>
    public Type ResultType()
    {
      Type Result=null;      
      if (this.GetMethodParams())
      {
        Type AResultType =this.FParamsMethod.ReturnType;
        if (AResultType.Equals(typeof(void)))
          Result=null;
        else
          Result=Unit.FindUniqueType(AResultType, this.FParamsMethod.ReturnTypeCustomAttributes);
      }
      else
      { 
        this.InvalidTypeInfoError();
      }  
      return Result;  
    }
  
    public string ResultTypeName()
    {
      Type AResultType = this.ResultType();
      return Unit.TypeToName(AResultType);
    }
    
    public string IntfUnit()
    {
      return this.UnitName();
    }
    
    /// <summary>
    /// Only interfaces have a GUID here; any other type throws.
    /// </summary>
    public Guid Guid()
    {
      Guid Result=default(Guid);
      if (this.FTypeInfo.IsInterface)
        Result=this.FTypeInfo.GUID;
      else
        InvalidTypeInfoError();
      return Result;
    }

    public string DynUnitName()
    {
      return this.UnitName();
    }    
    
    /// <summary>
    /// These static class methods take the metaclass as Self and, like the instance members below,
    /// forward to TObjectHelper.
    /// </summary>
    public static string ClassName(MetaTTypeData Self)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
    }
    
    public static bool ClassNameIs(MetaTTypeData Self, [In()] string Name)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
    }
    
    [return: TAliasType(typeof(TClass))]
    public static Elrevia.Delphi.System.TMetaClass ClassParent(MetaTTypeData Self)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
    }
    
    public static Type ClassInfo(MetaTTypeData Self)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
    }
    
    public static bool InheritsFrom(MetaTTypeData Self, Elrevia.Delphi.System.TMetaClass AClass)
    {
      return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
    }
    
    public static MemberInfo MethodAddress(MetaTTypeData Self, [In()] string AName)
    {
      return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
    }
    
    public static string MethodName(MetaTTypeData Self, MemberInfo ACode)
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
    
    static TTypeData()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
    }
    
    /// <summary>
    /// The Params indexer, with the same range checks and exceptions as get_Param.
    /// </summary>
    [IndexerName("Params")]
    [Browsable(false)]
    public ParameterInfo this[int Index] { get {return get_Param(Index);}}
    [ComVisible(false), CLSCompliant(false)]
    public new class MetaTTypeData : Elrevia.Delphi.System.TMetaClass { 
      public static new MetaTTypeData Instance; 
      public MetaTTypeData() : base() { FInstanceTypeHandle = typeof(TTypeData).TypeHandle; }
      static MetaTTypeData() 
      { 
        Instance=new MetaTTypeData(); 
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (TTypeData).TypeHandle); 
      }
      public new virtual object __n44d8890f883820620ec58307(Type ATypeInfo) { return new TTypeData(ATypeInfo); }
    } 
  }
}
