/*
 * Maps CLR reflection onto name-based property access: it finds public properties and events by
 * name, filters them by browsing and serialization attributes, and reads or writes their values
 * through typed helpers. Most typed getters and setters pass through GetObjectProp and
 * SetObjectProp, which call the property's public accessors through reflection. Ordinal, float and
 * Int64 access choose a helper from the property's TypeCode. Enum and set values are converted
 * from names or integers, and method properties are mapped to events unless ProxyTypInfoSupport
 * handles them first. Shared state lives in static hashtables that the static constructor builds
 * by calling CCtor, after forcing the dependent units' class constructors to run.
 */
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysConst;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Variants;
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.TypInfo
{
  public partial class Unit
  {
    /// <summary>
    /// Public and writable, so any caller can change this separator for all users of the unit.
    /// </summary>
    public static string DotSep = ".";
    /// <summary>
    /// Holds two slots that CCtor overwrites with bool.FalseString and bool.TrueString ("False" and
    /// "True"), so the initializer values never last past type initialization.
    /// </summary>
    public static string[] BooleanIdents = new string[2]
    {
      "",
      ""
    };
    /// <summary>
    /// Optional hook, null by default. GetMethodProp and SetMethodProp ask it first and skip their
    /// own reflection path when it returns true.
    /// </summary>
    public static IProxyTypInfoSupport ProxyTypInfoSupport = (IProxyTypInfoSupport) null;
    /// <summary>
    /// Replaced with a fresh empty table by each ClearTypeInfoCache call.
    /// </summary>
    internal static Hashtable TypeDataCache;
    /// <summary>
    /// Replaced with a fresh empty table by each ClearTypeInfoCache call, together with
    /// TypeDataCache.
    /// </summary>
    internal static Hashtable TypeKindCache;
    /// <summary>
    /// Maps a CLR Type to a display name for TypeToName. It is built only in CCtor, and
    /// ClearTypeInfoCache leaves it alone.
    /// </summary>
    internal static Hashtable TypeNames;
    /// <summary>
    /// Indexed by a boolean as 0 or 1, so GetOrdProp reports false as 0 and true as -1 (all bits
    /// set), not 1.
    /// </summary>
    internal static readonly int[] CTruthTable = new int[2]{ 0, -1 };

    /// <summary>
    /// RunClassConstructor runs a type's static constructor if it has not already run. The units
    /// listed here are therefore initialized before CCtor fills this unit's tables.
    /// </summary>
    static Unit()
    {
      RuntimeHelpers.RunClassConstructor(typeof (Elrevia.Delphi.System.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof (Elrevia.Vcl.SysUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof (Elrevia.Vcl.Types.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof (Elrevia.Vcl.Variants.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof (Elrevia.Vcl.SysConst.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof (Elrevia.Vcl.RTLConsts.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof (Elrevia.Vcl.StrUtils.Unit).TypeHandle);
      // Must come last: CCtor calls ClearTypeInfoCache and fills TypeNames, and both must exist
      // before any other member of this class reads them.
      Elrevia.Vcl.TypInfo.Unit.CCtor();
    }

    /// <summary>
    /// Builds a display name: a null type gives an empty result, and a by-ref type is first
    /// replaced by its element type. TypeNames is checked before the class-name lookup, so the six
    /// types that CCtor registers get their mapped names, such as int giving "Integer".
    /// </summary>
    internal static string TypeToName(Type ATypeInfo)
    {
      if (ATypeInfo == null)
        return "";
      if (ATypeInfo.IsByRef)
        ATypeInfo = ATypeInfo.GetElementType();
      // Hashtable returns null for a missing key, and that null sends control to the ClassName
      // fallback instead of throwing.
      object name1 = Elrevia.Vcl.TypInfo.Unit.TypeNames[(object) ATypeInfo];
      string s;
      if (name1 != null)
        s = name1 as string;
      else
        s = Elrevia.Delphi.System.TObjectHelper.ClassName(Elrevia.Delphi.System.Unit.TypeHandleToClass(ATypeInfo.TypeHandle));
      // Drops one trailing "&" with the 1-based Copy: a 4-character name "Foo&" becomes Copy(s, 1,
      // 3), which is "Foo".
      if (ATypeInfo.IsByRef && Elrevia.Vcl.StrUtils.Unit.EndsStr("&", s))
        s = Elrevia.Delphi.System.Unit.Copy(s, 1, (s?.Length ?? 0) - 1);
      // Drops a trailing "[]" in the same way: "Foo[]" has length 5, so Copy(s, 1, 3) gives "Foo".
      if ((ATypeInfo.IsArray || ATypeInfo.IsByRef && ATypeInfo.HasElementType && ATypeInfo.GetElementType().IsArray) && Elrevia.Vcl.StrUtils.Unit.EndsStr("[]", s))
        s = Elrevia.Delphi.System.Unit.Copy(s, 1, (s?.Length ?? 0) - 2);
      return s;
    }

    /// <summary>
    /// Replaces both cache tables with new empty ones instead of clearing them, so a caller still
    /// holding the old table reference keeps its old contents.
    /// </summary>
    public static void ClearTypeInfoCache()
    {
      Elrevia.Vcl.TypInfo.Unit.TypeDataCache = new Hashtable();
      Elrevia.Vcl.TypInfo.Unit.TypeKindCache = new Hashtable();
    }

    /// <summary>
    /// Always throws, so the switch default branches that call it never reach their own return.
    /// </summary>
    internal static void PropertyNotRightType([In] string AName)
    {
      throw EPropertyError.CreateFmt(EPropertyConvertError.MetaEPropertyConvertError.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof (Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SInvalidPropertyType"), new object[1]
      {
        (object) AName
      });
    }

    /// <summary>
    /// Always throws. When WStrCmp reports that AElement differs from the literal, the element is
    /// named in the message; otherwise the text "(None)" is used.
    /// </summary>
    internal static void EnumerationNotFound([In] string AElement)
    {
      if (Elrevia.Delphi.System.Unit.WStrCmp(AElement, "") != 0)
      {
        throw EPropertyError.CreateFmt(EEnumerationError.Meta.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof (Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SUnknownEnumName"), new object[1]
        {
          (object) AElement
        });
      }
      throw EPropertyError.CreateFmt(EEnumerationError.Meta.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof (Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SUnknownEnumName"), new object[1]
      {
        (object) "(None)"
      });
    }

    /// <summary>
    /// Integer overload used by GetEnumObject. It always throws and formats the number into the
    /// SUnknownEnumValue resource text.
    /// </summary>
    internal static void EnumerationNotFound([In] int AElement)
    {
      throw EPropertyError.CreateFmt(EEnumerationError.Meta.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof (Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SUnknownEnumValue"), new object[1]
      {
        (object) AElement
      });
    }

    /// <summary>
    /// Returns the Value of the first DefaultValueAttribute on the member. A member without one, or
    /// a null member, gives null.
    /// </summary>
    public static object GetPropDefault(MemberInfo APropInfo)
    {
      Attribute AAttribute;
      if (Elrevia.Vcl.TypInfo.Unit.FindAttribute(APropInfo, Elrevia.Delphi.System.Unit.TypeHandleToClass(typeof (DefaultValueAttribute).TypeHandle), out AAttribute))
        return (AAttribute as DefaultValueAttribute).Value;
      return (object) null;
    }

    /// <summary>
    /// int.MinValue marks "no default", so a real default of int.MinValue cannot be told apart from
    /// no default. Convert.ToInt32 throws for a default it cannot convert, such as a non-numeric
    /// string.
    /// </summary>
    public static int GetOrdPropDefault(MemberInfo APropInfo)
    {
      object propDefault = Elrevia.Vcl.TypInfo.Unit.GetPropDefault(APropInfo);
      if (propDefault != null)
        return Convert.ToInt32(propDefault);
      return int.MinValue;
    }

    /// <summary>
    /// Boolean is handled apart because Enum.ToObject only accepts enum types: any nonzero Value
    /// becomes true. Enum.ToObject does not check that Value is a defined member, so 99 on a
    /// three-member enum returns an enum holding 99.
    /// </summary>
    public static object GetEnumObject(Type ATypeInfo, int Value)
    {
      object obj;
      try
      {
        // Enum.ToObject throws for a non-enum type. The catch turns that into a null result, which
        // leads to EnumerationNotFound(Value).
        obj = !ATypeInfo.Equals(typeof (bool)) ? Enum.ToObject(ATypeInfo, Value) : (Value != 0 ? (object) true : (object) false);
      }
      catch (Exception ex)
      {
        // A RuntimeWrappedException carries a non-Exception throw, so its wrapped object is
        // recorded instead. FExceptObject holds it only while the handler runs and is cleared once
        // the exception has been swallowed.
        object causingException = ex is RuntimeWrappedException ? (ex as RuntimeWrappedException).WrappedException : (object) ex;
        Elrevia.Delphi.System.Unit.FExceptObject = causingException;
        obj = (object) null;
        Elrevia.Delphi.System.Unit.FExceptObject = null;
      }
      if (obj == null)
        Elrevia.Vcl.TypInfo.Unit.EnumerationNotFound(Value);
      return obj;
    }

    /// <summary>
    /// Converts a name to an enum value, with bool names passed to StrToBool. Enum.Parse throws
    /// ArgumentException itself for an unknown name, and that exception leaves this method
    /// unchanged.
    /// </summary>
    public static object GetEnumObject(Type ATypeInfo, [In] string AName)
    {
      object obj = !ATypeInfo.Equals(typeof (bool)) ? Enum.Parse(ATypeInfo, AName) : (object) Elrevia.Vcl.SysUtils.Unit.StrToBool(AName, false);
      if (obj == null)
        Elrevia.Vcl.TypInfo.Unit.EnumerationNotFound(AName);
      return obj;
    }

    public static TTypeData GetTypeData(Type ATypeInfo)
    {
      return TTypeInfoHelper.TypeData(ATypeInfo);
    }

    /// <summary>
    /// Goes through GetEnumObject, so the same errors apply. An undefined integer on a non-flags
    /// enum prints as its number, for example "99".
    /// </summary>
    public static string GetEnumName(Type ATypeInfo, int Value)
    {
      return Elrevia.Vcl.TypInfo.Unit.GetEnumObject(ATypeInfo, Value).ToString();
    }

    /// <summary>
    /// Parses a set literal into a combined flags value. Tab, space, comma, '[' and ']' are
    /// separators and can appear in any order. For "[A,B]", position 1 ('[') is skipped, "A" is
    /// read at 2, the ',' at 3 is skipped, "B" is read at 4 and ']' at 5 ends the scan, giving A|B.
    /// </summary>
    internal static object GetSetObject(Type ATypeInfo, [In] string ANames)
    {
      int num1 = 1;
      int num2 = ANames?.Length ?? 0;
      int num3 = 0;
      // num1 is a 1-based position so it can be passed straight to Copy. The loop reads the string
      // with num1 - 1.
      while (num1 <= num2)
      {
        char ch = ANames[num1 - 1];
        if (ch == '\t' || ch == ' ' || ch == ',' || ch == '[' || ch == ']')
        {
          ++num1;
          continue;
        }
        int length;
        // Extends the token until the next separator or the end of the string. The outer loop has
        // already skipped separators, so length is at least 1 here.
        for (length = 0; num1 + length <= num2; ++length)
        {
          char next = ANames[num1 + length - 1];
          if (next == '\t' || next == ' ' || next == ',' || next == '[' || next == ']')
            break;
        }
        if (length != 0)
        {
          string AName = Elrevia.Delphi.System.Unit.Copy(ANames, num1, length);
          // Enum.Parse throws for an unknown token, so a bad name stops the whole parse with no
          // partial result returned.
          object obj = Enum.Parse(ATypeInfo, AName);
          // Bits are combined in an int, so an enum whose values need more than 32 bits cannot be
          // built this way.
          if (obj != null)
            num3 |= Convert.ToInt32(obj);
          else
            Elrevia.Vcl.TypInfo.Unit.EnumerationNotFound(AName);
        }
        num1 += length;
      }
      // A null or separator-only string leaves num3 at 0, and the result is the enum's zero value
      // (the empty set).
      object enumObject = Enum.ToObject(ATypeInfo, num3);
      if (enumObject == null)
        Elrevia.Vcl.TypInfo.Unit.EnumerationNotFound(ANames);
      return enumObject;
    }

    /// <summary>
    /// Same parsing as GetSetObject, returned as an int through Convert.ToInt32 on the boxed enum.
    /// </summary>
    public static int GetSetValue(Type ATypeInfo, [In] string Names)
    {
      return Convert.ToInt32(Elrevia.Vcl.TypInfo.Unit.GetSetObject(ATypeInfo, Names));
    }

    public static TTypeKind KindOf(MemberInfo APropInfo)
    {
      return TTypeInfoHelper.TypeKind(TPropInfoHelper.TypeInfo(APropInfo));
    }

    /// <summary>
    /// True only when FlagsAttribute is found on the type by FindAttribute. GetSetEnumType uses
    /// this to treat a flags enum as its own element type.
    /// </summary>
    internal static bool TypeInfoIndicatesFlags(Type ATypeInfo)
    {
      Attribute AAttribute;
      return Elrevia.Vcl.TypInfo.Unit.FindAttribute(ATypeInfo, Elrevia.Delphi.System.Unit.TypeHandleToClass(typeof (FlagsAttribute).TypeHandle), out AAttribute);
    }

    /// <summary>
    /// Requires the subrange attribute and also one of two shapes: a public static MaxValue field
    /// whose type is the type itself, or no public static fields at all.
    /// </summary>
    internal static bool TypeInfoIndicatesRangedOrd(Type ATypeInfo)
    {
      bool flag = Elrevia.Vcl.TypInfo.Unit.FindAttribute(ATypeInfo, (TMetaClass) Elrevia.Delphi.System.TSubrangeAttribute.Meta.Instance, out Attribute _);
      if (flag)
      {
        FieldInfo field = ATypeInfo.GetField("MaxValue", BindingFlags.Static | BindingFlags.Public);
        flag = field == null ? (ATypeInfo.GetFields(BindingFlags.Static | BindingFlags.Public)?.Length ?? 0) == 0 : ATypeInfo.Equals(field.FieldType);
      }
      return flag;
    }

    /// <summary>
    /// Resolves a modifier or alias type to the type it stands for by calling its public static
    /// GetImplType or GetOriginalType method. Any failure of that call, including a result that is
    /// not a Type, is swallowed and ATypeInfo is returned unchanged.
    /// </summary>
    internal static Type FindImplType(Type ATypeInfo)
    {
      Type type;
      if (Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Elrevia.Delphi.System.Unit.TypeHandleToClass(ATypeInfo.TypeHandle), Elrevia.Delphi.System.TUniqueTypeModifier.Meta.Instance))
      {
        try
        {
          type = (Type) ATypeInfo.InvokeMember("GetImplType", BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod, (Binder) null, (object) null, (object[]) null);
        }
        catch (Exception ex)
        {
          object causingException = ex is RuntimeWrappedException ? (ex as RuntimeWrappedException).WrappedException : (object) ex;
          Elrevia.Delphi.System.Unit.FExceptObject = causingException;
          type = ATypeInfo;
          Elrevia.Delphi.System.Unit.FExceptObject = null;
        }
      }
      else if (Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Elrevia.Delphi.System.Unit.TypeHandleToClass(ATypeInfo.TypeHandle), Elrevia.Delphi.System.TAliasTypeBase.Meta.Instance))
      {
        try
        {
          type = (Type) ATypeInfo.InvokeMember("GetOriginalType", BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod, (Binder) null, (object) null, (object[]) null);
        }
        catch (Exception ex)
        {
          object causingException = ex is RuntimeWrappedException ? (ex as RuntimeWrappedException).WrappedException : (object) ex;
          Elrevia.Delphi.System.Unit.FExceptObject = causingException;
          type = ATypeInfo;
          Elrevia.Delphi.System.Unit.FExceptObject = null;
        }
      }
      else
        type = ATypeInfo;
      return type;
    }

    /// <summary>
    /// Reads attributes declared directly on the provider (inherit is false). A unique-type
    /// modifier attribute yields its own runtime type, an alias attribute yields its AliasType, and
    /// in all other cases ATypeInfo is returned as given.
    /// </summary>
    internal static Type FindUniqueType(Type ATypeInfo, ICustomAttributeProvider AttributeProvider)
    {
      object[] customAttributes = AttributeProvider.GetCustomAttributes(typeof (TUniqueTypeModifier), false);
      if ((customAttributes != null ? customAttributes.Length : 0) > 0)
        return customAttributes[0].GetType();
      customAttributes = AttributeProvider.GetCustomAttributes(typeof (TAliasTypeAttribute), false);
      if ((customAttributes != null ? customAttributes.Length : 0) > 0)
        return (customAttributes[0] as TAliasTypeAttribute).AliasType;
      return ATypeInfo;
    }

    /// <summary>
    /// Converts the metaclass to its Type through ClassInfo and uses the Type overload, so both
    /// overloads behave the same.
    /// </summary>
    public static MemberInfo GetPropInfo([TAliasType(typeof (TClass))] TMetaClass AClass, [In] string APropName, [DefaultParameterValue(default (TTypeKinds))] TTypeKinds AKinds)
    {
      return Elrevia.Vcl.TypInfo.Unit.GetPropInfo(Elrevia.Delphi.System.TObjectHelper.ClassInfo(AClass), APropName, AKinds);
    }

    /// <summary>
    /// Returns the first attribute in GetCustomAttributes order that is an instance of
    /// AAttributeClass's instance type, subclasses included. The do-while stops on a match or after
    /// index reaches the last slot. A null member or an empty attribute list leaves AAttribute null
    /// and returns false.
    /// </summary>
    public static bool FindAttribute([In] MemberInfo APropInfo, [TAliasType(typeof (TClass))] TMetaClass AAttributeClass, out Attribute AAttribute)
    {
      AAttribute = (Attribute) null;
      if (APropInfo != null)
      {
        Attribute[] customAttributes = Attribute.GetCustomAttributes(APropInfo);
        int num = 0;
        int i = (customAttributes != null ? customAttributes.Length : 0) - 1;
        if (i >= num)
        {
          int index;
          do
          {
            index = num++;
            if (AAttributeClass.InstanceType().IsInstanceOfType((object) customAttributes[index]))
              AAttribute = customAttributes[index];
          }
          while (AAttribute == null && index != i);
        }
      }
      return AAttribute != null;
    }

    /// <summary>
    /// Same scan as the MemberInfo overload. The cast to object makes the null check a plain
    /// reference test that skips Type's overloaded equality operator.
    /// </summary>
    public static bool FindAttribute([In] Type ATypeInfo, [TAliasType(typeof (TClass))] TMetaClass AAttributeClass, out Attribute AAttribute)
    {
      AAttribute = (Attribute) null;
      if ((object) ATypeInfo != null)
      {
        Attribute[] customAttributes = Attribute.GetCustomAttributes((MemberInfo) ATypeInfo);
        int num = 0;
        int i = (customAttributes != null ? customAttributes.Length : 0) - 1;
        if (i >= num)
        {
          int index;
          do
          {
            index = num++;
            if (AAttributeClass.InstanceType().IsInstanceOfType((object) customAttributes[index]))
              AAttribute = customAttributes[index];
          }
          while (AAttribute == null && index != i);
        }
      }
      return AAttribute != null;
    }

    /// <summary>
    /// A member is usable only when it is non-null and not marked Browsable(false) or
    /// DesignerSerializationVisibility.Hidden. A set-kind property also needs a non-null CompType
    /// from its type data. A null member gives false, so callers can pass a failed lookup through
    /// it.
    /// </summary>
    internal static bool UsableProp([In] MemberInfo APropInfo)
    {
      int num = 0;
      if (APropInfo != null)
      {
        Attribute AAttribute;
        num = !Elrevia.Vcl.TypInfo.Unit.FindAttribute(APropInfo, Elrevia.Delphi.System.Unit.TypeHandleToClass(typeof (BrowsableAttribute).TypeHandle), out AAttribute) || (AAttribute as BrowsableAttribute).Browsable ? (!Elrevia.Vcl.TypInfo.Unit.FindAttribute(APropInfo, Elrevia.Delphi.System.Unit.TypeHandleToClass(typeof (DesignerSerializationVisibilityAttribute).TypeHandle), out AAttribute) || (AAttribute as DesignerSerializationVisibilityAttribute).Visibility != DesignerSerializationVisibility.Hidden) && (TTypeInfoHelper.TypeKind(TPropInfoHelper.TypeInfo(APropInfo)) != TTypeKind.tkSet || (object) TTypeInfoHelper.TypeData(TPropInfoHelper.TypeInfo(APropInfo)).CompType() != null) ? 1 : 0 : 0;
      }
      return num != 0;
    }

    /// <summary>
    /// Finds a public property by name and filters it by the kind mask. If no property fits and the
    /// mask allows it, a public event with the same name is tried. The result passes through
    /// UsableProp, so hidden members come back as null just as missing ones do.
    /// </summary>
    public static MemberInfo GetPropInfo(Type ATypeInfo, [In] string APropName, TTypeKinds AKinds)
    {
      MemberInfo APropInfo = (MemberInfo) null;
      try
      {
        APropInfo = (MemberInfo) ATypeInfo.GetProperty(APropName);
      }
      catch (AmbiguousMatchException ex)
      {
        Elrevia.Delphi.System.Unit.FExceptObject = (object) ex;
        while (APropInfo == null && (object) ATypeInfo != null)
        {
          try
          {
            APropInfo = (MemberInfo) ATypeInfo.GetProperty(APropName, BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance);
            if (APropInfo == null)
              ATypeInfo = ATypeInfo.BaseType;
          }
          catch (AmbiguousMatchException ex1)
          {
            Elrevia.Delphi.System.Unit.FExceptObject = (object) ex1;
            ATypeInfo = ATypeInfo.BaseType;
            Elrevia.Delphi.System.Unit.FExceptObject = null;
          }
          catch (Exception ex1)
          {
            object causingException = ex1 is RuntimeWrappedException ? (ex1 as RuntimeWrappedException).WrappedException : (object) ex1;
            Elrevia.Delphi.System.Unit.FExceptObject = causingException;
            throw;
          }
        }
        Elrevia.Delphi.System.Unit.FExceptObject = null;
      }
      catch (Exception ex)
      {
        object causingException = ex is RuntimeWrappedException ? (ex as RuntimeWrappedException).WrappedException : (object) ex;
        Elrevia.Delphi.System.Unit.FExceptObject = causingException;
        throw;
      }
      bool excluded = false;
      // AKinds is a bit mask with one bit per TTypeKind ordinal. A kind with ordinal 5 tests bit
      // 32, and ordinals of 32 or more never match. A property of an excluded kind is dropped and
      // also blocks the event fallback.
      if (APropInfo != null && AKinds != default (TTypeKinds))
      {
        TTypeKind ttypeKind = Elrevia.Vcl.TypInfo.Unit.KindOf(APropInfo);
        if (((byte) ttypeKind < 32 ? (int) AKinds & 1 << (byte) ttypeKind : 0) == 0)
        {
          APropInfo = (MemberInfo) null;
          excluded = true;
        }
      }
      // Events are searched only when no property was found or excluded, and only when the mask is
      // empty or includes tkMethod.
      if (!excluded && APropInfo == null && (AKinds == default (TTypeKinds) || (AKinds & TTypeKinds.tkMethod) != 0))
        APropInfo = (MemberInfo) ATypeInfo.GetEvent(APropName);
      if (!Elrevia.Vcl.TypInfo.Unit.UsableProp(APropInfo))
        APropInfo = (MemberInfo) null;
      return APropInfo;
    }

    /// <summary>
    /// Lists public instance properties first and then public instance events, keeping only members
    /// that UsableProp accepts. Callers therefore see properties before events.
    /// </summary>
    internal static ArrayList GetArrayListOfBrowsableProps(Type ATypeInfo)
    {
      BindingFlags bindingFlags = BindingFlags.Public | BindingFlags.Instance;
      PropertyInfo[] properties = ATypeInfo.GetProperties(bindingFlags);
      EventInfo[] events = ATypeInfo.GetEvents(bindingFlags);
      ArrayList arrayList = new ArrayList();
      int num1 = 0;
      int num2 = (properties != null ? properties.Length : 0) - 1;
      if (num2 >= num1)
      {
        // The post-increment in the while test visits indexes 0 through num2 inclusive. The num2
        // >= num1 guard skips the loop for an empty array.
        do
        {
          if (Elrevia.Vcl.TypInfo.Unit.UsableProp((MemberInfo) properties[num1]))
            arrayList.Add((object) properties[num1]);
        }
        while (num1++ != num2);
      }
      int num3 = 0;
      int num4 = (events != null ? events.Length : 0) - 1;
      if (num4 >= num3)
      {
        do
        {
          if (Elrevia.Vcl.TypInfo.Unit.UsableProp((MemberInfo) events[num3]))
            arrayList.Add((object) events[num3]);
        }
        while (num3++ != num4);
      }
      return arrayList;
    }

    /// <summary>
    /// Copies the list into a typed array. CopyTo would throw if an element were not a MemberInfo;
    /// the builder above adds only PropertyInfo and EventInfo objects.
    /// </summary>
    internal static MemberInfo[] GetPropListFromArrayList(ArrayList AArray)
    {
      MemberInfo[] memberInfoArray = new MemberInfo[AArray.Count];
      AArray.CopyTo((Array) memberInfoArray);
      return memberInfoArray;
    }

    public static MemberInfo[] GetPropInfos(Type ATypeInfo)
    {
      return Elrevia.Vcl.TypInfo.Unit.GetPropListFromArrayList(Elrevia.Vcl.TypInfo.Unit.GetArrayListOfBrowsableProps(ATypeInfo));
    }

    /// <summary>
    /// Uses the runtime type of the object, so members of derived classes are included. A null
    /// object throws NullReferenceException.
    /// </summary>
    public static MemberInfo[] GetPropList(object AObject)
    {
      return Elrevia.Vcl.TypInfo.Unit.GetPropInfos(AObject.GetType());
    }

    /// <summary>
    /// Checks in this order: NonSerializedAttribute means not stored, then
    /// DesignerSerializationVisibility decides by Hidden. Otherwise the first public accessor that
    /// returns bool and whose name starts with "stored_" is invoked on the instance and decides. If
    /// none of these applies, the result is true.
    /// </summary>
    public static bool IsStoredProp(object AInstance, MemberInfo APropInfo)
    {
      bool flag = true;
      Attribute AAttribute;
      if (Elrevia.Vcl.TypInfo.Unit.FindAttribute(APropInfo, Elrevia.Delphi.System.Unit.TypeHandleToClass(typeof (NonSerializedAttribute).TypeHandle), out AAttribute))
        flag = false;
      else if (Elrevia.Vcl.TypInfo.Unit.FindAttribute(APropInfo, Elrevia.Delphi.System.Unit.TypeHandleToClass(typeof (DesignerSerializationVisibilityAttribute).TypeHandle), out AAttribute))
        flag = (AAttribute as DesignerSerializationVisibilityAttribute).Visibility != DesignerSerializationVisibility.Hidden;
      else if (APropInfo is PropertyInfo)
      {
        MethodInfo[] accessors = (APropInfo as PropertyInfo).GetAccessors();
        int num1 = 0;
        int num2 = (accessors != null ? accessors.Length : 0) - 1;
        if (num2 >= num1)
        {
          int index;
          do
          {
            index = num1++;
            if (accessors[index].ReturnType.Equals(typeof (bool)) && Elrevia.Vcl.StrUtils.Unit.StartsStr("stored_", accessors[index].Name))
            {
              flag = Convert.ToBoolean(accessors[index].Invoke(AInstance, (object[]) null));
              break;
            }
          }
          while (index != num2);
        }
      }
      return flag;
    }

    /// <summary>
    /// Unboxes the getter result directly, so the boxed value must be exactly a bool. A null value
    /// or another boxed type throws, and the other typed getters in this file behave the same way.
    /// </summary>
    internal static bool GetBooleanProp(object AInstance, MemberInfo APropInfo)
    {
      return (bool) Elrevia.Vcl.TypInfo.Unit.GetObjectProp(AInstance, APropInfo, null);
    }

    /// <summary>
    /// Passes ValidateClass false, so SetObjectProp always attempts the setter. The other typed
    /// setters here do the same.
    /// </summary>
    internal static void SetBooleanProp(object AInstance, MemberInfo APropInfo, bool Value)
    {
      Elrevia.Vcl.TypInfo.Unit.SetObjectProp(AInstance, APropInfo, (object) Value, false);
    }

    internal static short GetSmallIntProp(object AInstance, MemberInfo APropInfo)
    {
      return (short) Elrevia.Vcl.TypInfo.Unit.GetObjectProp(AInstance, APropInfo, null);
    }

    internal static void SetSmallIntProp(object AInstance, MemberInfo APropInfo, short Value)
    {
      Elrevia.Vcl.TypInfo.Unit.SetObjectProp(AInstance, APropInfo, (object) Value, false);
    }

    internal static sbyte GetShortIntProp(object AInstance, MemberInfo APropInfo)
    {
      return (sbyte) Elrevia.Vcl.TypInfo.Unit.GetObjectProp(AInstance, APropInfo, null);
    }

    internal static void SetShortIntProp(object AInstance, MemberInfo APropInfo, sbyte Value)
    {
      Elrevia.Vcl.TypInfo.Unit.SetObjectProp(AInstance, APropInfo, (object) Value, false);
    }

    internal static int GetIntegerProp(object AInstance, MemberInfo APropInfo)
    {
      return (int) Elrevia.Vcl.TypInfo.Unit.GetObjectProp(AInstance, APropInfo, null);
    }

    internal static void SetIntegerProp(object AInstance, MemberInfo APropInfo, int Value)
    {
      Elrevia.Vcl.TypInfo.Unit.SetObjectProp(AInstance, APropInfo, (object) Value, false);
    }

    internal static byte GetByteProp(object AInstance, MemberInfo APropInfo)
    {
      return (byte) Elrevia.Vcl.TypInfo.Unit.GetObjectProp(AInstance, APropInfo, null);
    }

    internal static void SetByteProp(object AInstance, MemberInfo APropInfo, byte Value)
    {
      Elrevia.Vcl.TypInfo.Unit.SetObjectProp(AInstance, APropInfo, (object) Value, false);
    }

    internal static ushort GetWordProp(object AInstance, MemberInfo APropInfo)
    {
      return (ushort) Elrevia.Vcl.TypInfo.Unit.GetObjectProp(AInstance, APropInfo, null);
    }

    internal static void SetWordProp(object AInstance, MemberInfo APropInfo, ushort Value)
    {
      Elrevia.Vcl.TypInfo.Unit.SetObjectProp(AInstance, APropInfo, (object) Value, false);
    }

    internal static uint GetLongWordProp(object AInstance, MemberInfo APropInfo)
    {
      return (uint) Elrevia.Vcl.TypInfo.Unit.GetObjectProp(AInstance, APropInfo, null);
    }

    internal static void SetLongWordProp(object AInstance, MemberInfo APropInfo, uint Value)
    {
      Elrevia.Vcl.TypInfo.Unit.SetObjectProp(AInstance, APropInfo, (object) Value, false);
    }

    internal static void SetAnsiCharProp(object AInstance, MemberInfo APropInfo, AnsiChar Value)
    {
      Elrevia.Vcl.TypInfo.Unit.SetObjectProp(AInstance, APropInfo, (object) Value, false);
    }

    internal static char GetWideCharProp(object AInstance, MemberInfo APropInfo)
    {
      return (char) Elrevia.Vcl.TypInfo.Unit.GetObjectProp(AInstance, APropInfo, null);
    }

    internal static void SetWideCharProp(object AInstance, MemberInfo APropInfo, char Value)
    {
      Elrevia.Vcl.TypInfo.Unit.SetObjectProp(AInstance, APropInfo, (object) Value, false);
    }

    /// <summary>
    /// Chooses a reader by the property type's TypeCode and widens the result to int. A bool gives
    /// 0 or -1 through CTruthTable. A uint above int.MaxValue wraps in an unchecked context, so
    /// 4294967295 comes back as -1.
    /// </summary>
    public static int GetOrdProp(object AInstance, MemberInfo APropInfo)
    {
      int num = 0;
      if (APropInfo is PropertyInfo)
      {
        switch (Type.GetTypeCode((APropInfo as PropertyInfo).PropertyType))
        {
          case TypeCode.Boolean:
            num = Elrevia.Vcl.TypInfo.Unit.CTruthTable[Elrevia.Vcl.TypInfo.Unit.GetBooleanProp(AInstance, APropInfo) ? 1 : 0];
            break;
          case TypeCode.SByte:
            num = (int) Elrevia.Vcl.TypInfo.Unit.GetShortIntProp(AInstance, APropInfo);
            break;
          case TypeCode.Int16:
            num = (int) Elrevia.Vcl.TypInfo.Unit.GetSmallIntProp(AInstance, APropInfo);
            break;
          case TypeCode.Int32:
            num = Elrevia.Vcl.TypInfo.Unit.GetIntegerProp(AInstance, APropInfo);
            break;
          case TypeCode.Byte:
            // Inside the Byte case, a property whose type info is AnsiChar is read through
            // GetAnsiCharProp; any other byte-coded property uses GetByteProp.
            num = !TPropInfoHelper.TypeInfo(APropInfo).Equals(typeof (AnsiChar)) ? (int) Elrevia.Vcl.TypInfo.Unit.GetByteProp(AInstance, APropInfo) : (int) (byte) Elrevia.Vcl.TypInfo.Unit.GetAnsiCharProp(AInstance, APropInfo);
            break;
          case TypeCode.UInt16:
            num = (int) Elrevia.Vcl.TypInfo.Unit.GetWordProp(AInstance, APropInfo);
            break;
          case TypeCode.UInt32:
            num = (int) Elrevia.Vcl.TypInfo.Unit.GetLongWordProp(AInstance, APropInfo);
            break;
          case TypeCode.Char:
            num = (int) Elrevia.Vcl.TypInfo.Unit.GetWideCharProp(AInstance, APropInfo);
            break;
          // Any other TypeCode, such as String or Double, throws through PropertyNotRightType. A
          // non-property member, such as an event, throws the same error below.
          default:
            Elrevia.Vcl.TypInfo.Unit.PropertyNotRightType(APropInfo.Name);
            break;
        }
      }
      else
        Elrevia.Vcl.TypInfo.Unit.PropertyNotRightType(APropInfo.Name);
      return num;
    }

    /// <summary>
    /// Enums are checked before the TypeCode switch so that the value is written boxed as the enum
    /// type, not as its underlying integer. An enum value is checked only by Enum.ToObject, which
    /// accepts undefined numbers.
    /// </summary>
    public static void SetOrdProp(object AInstance, MemberInfo APropInfo, [In] int Value)
    {
      if (APropInfo is PropertyInfo)
      {
        if (TPropInfoHelper.TypeInfo(APropInfo).IsEnum)
        {
          Elrevia.Vcl.TypInfo.Unit.SetObjectProp(AInstance, APropInfo, Elrevia.Vcl.TypInfo.Unit.GetEnumObject((APropInfo as PropertyInfo).PropertyType, Value), false);
        }
        else
        {
          switch (Type.GetTypeCode((APropInfo as PropertyInfo).PropertyType))
          {
            case TypeCode.Boolean:
              // Any nonzero value, 1 or -1 alike, writes true.
              Elrevia.Vcl.TypInfo.Unit.SetBooleanProp(AInstance, APropInfo, Value != 0);
              break;
            case TypeCode.SByte:
              // Narrowing casts keep the low bits: 200 becomes -56 as sbyte, and 300 becomes 44 as
              // byte.
              Elrevia.Vcl.TypInfo.Unit.SetShortIntProp(AInstance, APropInfo, (sbyte) Value);
              break;
            case TypeCode.Int16:
              Elrevia.Vcl.TypInfo.Unit.SetSmallIntProp(AInstance, APropInfo, (short) Value);
              break;
            case TypeCode.Int32:
              Elrevia.Vcl.TypInfo.Unit.SetIntegerProp(AInstance, APropInfo, Value);
              break;
            case TypeCode.Byte:
              if (TPropInfoHelper.TypeInfo(APropInfo).Equals(typeof (AnsiChar)))
              {
                Elrevia.Vcl.TypInfo.Unit.SetAnsiCharProp(AInstance, APropInfo, (AnsiChar) (byte) Value);
                break;
              }
              Elrevia.Vcl.TypInfo.Unit.SetByteProp(AInstance, APropInfo, (byte) Value);
              break;
            case TypeCode.UInt16:
              Elrevia.Vcl.TypInfo.Unit.SetWordProp(AInstance, APropInfo, (ushort) Value);
              break;
            case TypeCode.UInt32:
              // A negative int becomes a large uint here, for example -1 becomes 4294967295, which
              // mirrors the wrap in GetOrdProp.
              Elrevia.Vcl.TypInfo.Unit.SetLongWordProp(AInstance, APropInfo, (uint) Value);
              break;
            case TypeCode.Char:
              Elrevia.Vcl.TypInfo.Unit.SetWideCharProp(AInstance, APropInfo, (char) Value);
              break;
            default:
              Elrevia.Vcl.TypInfo.Unit.PropertyNotRightType(APropInfo.Name);
              break;
          }
        }
      }
      else
        Elrevia.Vcl.TypInfo.Unit.PropertyNotRightType(APropInfo.Name);
    }

    /// <summary>
    /// The name goes through GetEnumObject's string overload, so an unknown name throws before the
    /// setter runs. A member that is not a PropertyInfo makes the cast null and throws
    /// NullReferenceException.
    /// </summary>
    public static void SetEnumProp(object AInstance, MemberInfo APropInfo, [In] string Value)
    {
      Elrevia.Vcl.TypInfo.Unit.SetObjectProp(AInstance, APropInfo, Elrevia.Vcl.TypInfo.Unit.GetEnumObject((APropInfo as PropertyInfo).PropertyType, Value), false);
    }

    /// <summary>
    /// Parses the set text with GetSetObject and writes the combined enum value; an unknown element
    /// name throws before anything is set.
    /// </summary>
    public static void SetSetProp(object AInstance, MemberInfo APropInfo, [In] string Value)
    {
      Elrevia.Vcl.TypInfo.Unit.SetObjectProp(AInstance, APropInfo, Elrevia.Vcl.TypInfo.Unit.GetSetObject((APropInfo as PropertyInfo).PropertyType, Value), false);
    }

    /// <summary>
    /// Returns the element type named by TSetElementTypeAttribute if present, otherwise the type
    /// itself when it is a flags enum, otherwise null.
    /// </summary>
    public static Type GetSetEnumType(Type ATypeInfo)
    {
      Attribute AAttribute;
      if (Elrevia.Vcl.TypInfo.Unit.FindAttribute(ATypeInfo, (TMetaClass) Elrevia.Delphi.System.TSetElementTypeAttribute.MetaTSetElementTypeAttribute.Instance, out AAttribute))
        return (AAttribute as TSetElementTypeAttribute).ElementType;
      return Elrevia.Vcl.TypInfo.Unit.TypeInfoIndicatesFlags(ATypeInfo) ? ATypeInfo : (Type) null;
    }

    /// <summary>
    /// Calls only the public getter, so a property without one fails on the null method. Exceptions
    /// thrown by the getter arrive wrapped in TargetInvocationException. With MinClass null the
    /// value is returned unchanged; with MinClass set, a non-null value of another class is
    /// returned as null.
    /// </summary>
    public static object GetObjectProp(object AInstance, MemberInfo APropInfo, [DefaultParameterValue(null), TAliasType(typeof (TClass))] TMetaClass MinClass)
    {
      object objProp = (APropInfo as PropertyInfo).GetGetMethod().Invoke(AInstance, (object[]) null);
      if (objProp != null && MinClass?.InstanceType().IsInstanceOfType(objProp) == false)
        objProp = (object) null;
      return objProp;
    }

    /// <summary>
    /// Writes through the public setter and returns whether it did. A non-null value that fails the
    /// class check is skipped without an exception and the result is false. Null values and calls
    /// with ValidateClass false are always written.
    /// </summary>
    public static bool SetObjectProp(object AInstance, MemberInfo APropInfo, object Value, [DefaultParameterValue(true)] bool ValidateClass)
    {
      bool flag = Value == null || !ValidateClass || Elrevia.Vcl.TypInfo.Unit.GetObjectPropClass(APropInfo).InstanceType().IsInstanceOfType(Value);
      if (flag)
      {
        object[] parameters = new object[1]{ Value };
        try
        {
          (APropInfo as PropertyInfo).GetSetMethod().Invoke(AInstance, parameters);
        }
        catch (TargetInvocationException ex)
        {
          Elrevia.Delphi.System.Unit.FExceptObject = (object) ex;
          TargetInvocationException invocationException = ex;
          throw invocationException.InnerException;
        }
      }
      return flag;
    }

    /// <summary>
    /// Returns null when the property has no type info; otherwise it maps the type's handle to a
    /// metaclass.
    /// </summary>
    public static TMetaClass GetObjectPropClass(MemberInfo APropInfo)
    {
      TMetaClass tclass = (TMetaClass) null;
      if (TPropInfoHelper.TypeInfo(APropInfo) != null)
        tclass = Elrevia.Delphi.System.Unit.TypeHandleToClass(TPropInfoHelper.TypeInfo(APropInfo).TypeHandle);
      return tclass;
    }

    /// <summary>
    /// A null value becomes an empty string. A non-string value also comes back null, because the
    /// as-cast does not convert.
    /// </summary>
    public static string GetWideStrProp(object AInstance, MemberInfo APropInfo)
    {
      object objProp = Elrevia.Vcl.TypInfo.Unit.GetObjectProp(AInstance, APropInfo, null);
      if (objProp != null)
        return objProp as string;
      return "";
    }

    public static void SetWideStrProp(object AInstance, MemberInfo APropInfo, [In] string Value)
    {
      Elrevia.Vcl.TypInfo.Unit.SetObjectProp(AInstance, APropInfo, Value as object, false);
    }

    public static void SetAnsiStrProp(object AInstance, MemberInfo APropInfo, [In] AnsiString Value)
    {
      Elrevia.Vcl.TypInfo.Unit.SetObjectProp(AInstance, APropInfo, (object) Value, false);
    }

    internal static float GetSingleProp(object AInstance, MemberInfo APropInfo)
    {
      return (float) Elrevia.Vcl.TypInfo.Unit.GetObjectProp(AInstance, APropInfo, null);
    }

    internal static void SetSingleProp(object AInstance, MemberInfo APropInfo, float Value)
    {
      Elrevia.Vcl.TypInfo.Unit.SetObjectProp(AInstance, APropInfo, (object) Value, false);
    }

    internal static double GetDoubleProp(object AInstance, MemberInfo APropInfo)
    {
      return (double) Elrevia.Vcl.TypInfo.Unit.GetObjectProp(AInstance, APropInfo, null);
    }

    internal static void SetDoubleProp(object AInstance, MemberInfo APropInfo, double Value)
    {
      Elrevia.Vcl.TypInfo.Unit.SetObjectProp(AInstance, APropInfo, (object) Value, false);
    }

    internal static Elrevia.Delphi.System.TDateTime GetTDateTimeProp(object AInstance, MemberInfo APropInfo)
    {
      return (Elrevia.Delphi.System.TDateTime) Elrevia.Vcl.TypInfo.Unit.GetObjectProp(AInstance, APropInfo, null);
    }

    internal static void SetTDateTimeProp(
      object AInstance,
      MemberInfo APropInfo,
      Elrevia.Delphi.System.TDateTime Value)
    {
      Elrevia.Vcl.TypInfo.Unit.SetObjectProp(AInstance, APropInfo, (object) Value, false);
    }

    internal static Elrevia.Delphi.System.Currency GetCurrencyProp(object AInstance, MemberInfo APropInfo)
    {
      return (Elrevia.Delphi.System.Currency) Elrevia.Vcl.TypInfo.Unit.GetObjectProp(AInstance, APropInfo, null);
    }

    internal static void SetCurrencyProp(object AInstance, MemberInfo APropInfo, Elrevia.Delphi.System.Currency Value)
    {
      Elrevia.Vcl.TypInfo.Unit.SetObjectProp(AInstance, APropInfo, (object) Value, false);
    }

    /// <summary>
    /// Chooses a reader by TypeCode for float and double. TDateTime and Currency are matched by
    /// exact type and cast to double; any other type throws.
    /// </summary>
    public static double GetFloatProp(object AInstance, MemberInfo APropInfo)
    {
      double num = 0.0;
      if (APropInfo is PropertyInfo)
      {
        Type AType = (APropInfo as PropertyInfo).PropertyType;
        switch (Type.GetTypeCode(AType))
        {
          case TypeCode.Single:
            num = (double) Elrevia.Vcl.TypInfo.Unit.GetSingleProp(AInstance, APropInfo);
            break;
          case TypeCode.Double:
            num = Elrevia.Vcl.TypInfo.Unit.GetDoubleProp(AInstance, APropInfo);
            break;
          default:
            if (AType.Equals(typeof (Elrevia.Delphi.System.TDateTime)))
            {
              num = (double) Elrevia.Vcl.TypInfo.Unit.GetTDateTimeProp(AInstance, APropInfo);
              break;
            }
            if (AType.Equals(typeof (Elrevia.Delphi.System.Currency)))
            {
              num = (double) Elrevia.Vcl.TypInfo.Unit.GetCurrencyProp(AInstance, APropInfo);
              break;
            }
            Elrevia.Vcl.TypInfo.Unit.PropertyNotRightType(APropInfo.Name);
            break;
        }
      }
      else
        Elrevia.Vcl.TypInfo.Unit.PropertyNotRightType(APropInfo.Name);
      return num;
    }

    public static void SetFloatProp(object AInstance, MemberInfo APropInfo, [In] double Value)
    {
      if (APropInfo is PropertyInfo)
      {
        Type AType = (APropInfo as PropertyInfo).PropertyType;
        Type type = AType;
        switch (Type.GetTypeCode(type))
        {
          case TypeCode.Single:
            // Narrowing to float turns magnitudes beyond its range into infinity, so 1e39 becomes
            // +Infinity. That case and NaN input both raise OverflowException before anything is
            // written.
            float Value1 = (float) Value;
            if (float.IsInfinity(Value1) || float.IsNaN(Value1))
              throw new OverflowException();
            Elrevia.Vcl.TypInfo.Unit.SetSingleProp(AInstance, APropInfo, Value1);
            break;
          case TypeCode.Double:
            // Doubles are written as given, with no range or NaN check.
            Elrevia.Vcl.TypInfo.Unit.SetDoubleProp(AInstance, APropInfo, Value);
            break;
          default:
            if (type.Equals(typeof (Elrevia.Delphi.System.TDateTime)))
            {
              Elrevia.Vcl.TypInfo.Unit.SetTDateTimeProp(AInstance, APropInfo, (Elrevia.Delphi.System.TDateTime) Value);
              break;
            }
            if (type.Equals(typeof (Elrevia.Delphi.System.Currency)))
            {
              Elrevia.Vcl.TypInfo.Unit.SetCurrencyProp(AInstance, APropInfo, (Elrevia.Delphi.System.Currency) Value);
              break;
            }
            Elrevia.Vcl.TypInfo.Unit.PropertyNotRightType(APropInfo.Name);
            break;
        }
      }
      else
        Elrevia.Vcl.TypInfo.Unit.PropertyNotRightType(APropInfo.Name);
    }

    /// <summary>
    /// Returns the raw getter result with no conversion or class filter.
    /// </summary>
    [return: Variant]
    public static object GetVariantProp(object AInstance, MemberInfo APropInfo)
    {
      return Elrevia.Vcl.TypInfo.Unit.GetObjectProp(AInstance, APropInfo, null);
    }

    /// <summary>
    /// Writes any value with class validation off, so a mismatched type surfaces only as the
    /// setter's own invocation error.
    /// </summary>
    public static void SetVariantProp(
      object AInstance,
      MemberInfo APropInfo,
      [In, Variant] object Value)
    {
      Elrevia.Vcl.TypInfo.Unit.SetObjectProp(AInstance, APropInfo, Value, false);
    }

    internal static long GetSInt64Prop(object AInstance, MemberInfo APropInfo)
    {
      return (long) Elrevia.Vcl.TypInfo.Unit.GetObjectProp(AInstance, APropInfo, null);
    }

    internal static void SetSInt64Prop(object AInstance, MemberInfo APropInfo, [In] long Value)
    {
      Elrevia.Vcl.TypInfo.Unit.SetObjectProp(AInstance, APropInfo, (object) Value, false);
    }

    internal static ulong GetUInt64Prop(object AInstance, MemberInfo APropInfo)
    {
      return (ulong) Elrevia.Vcl.TypInfo.Unit.GetObjectProp(AInstance, APropInfo, null);
    }

    internal static void SetUInt64Prop(object AInstance, MemberInfo APropInfo, [In] ulong Value)
    {
      Elrevia.Vcl.TypInfo.Unit.SetObjectProp(AInstance, APropInfo, (object) Value, false);
    }

    /// <summary>
    /// Int64 and UInt64 are read directly, and all other types go through GetOrdProp and are
    /// widened. A uint of 4294967295 therefore arrives as -1, and a ulong above long.MaxValue wraps
    /// negative.
    /// </summary>
    public static long GetInt64Prop(object AInstance, MemberInfo APropInfo)
    {
      long int64Prop = 0;
      if (APropInfo is PropertyInfo)
      {
        switch (Type.GetTypeCode((APropInfo as PropertyInfo).PropertyType))
        {
          case TypeCode.Int64:
            int64Prop = Elrevia.Vcl.TypInfo.Unit.GetSInt64Prop(AInstance, APropInfo);
            break;
          case TypeCode.UInt64:
            int64Prop = (long) Elrevia.Vcl.TypInfo.Unit.GetUInt64Prop(AInstance, APropInfo);
            break;
          default:
            int64Prop = (long) Elrevia.Vcl.TypInfo.Unit.GetOrdProp(AInstance, APropInfo);
            break;
        }
      }
      else
        Elrevia.Vcl.TypInfo.Unit.PropertyNotRightType(APropInfo.Name);
      return int64Prop;
    }

    /// <summary>
    /// Types other than Int64 and UInt64 go through SetOrdProp after truncation to int, so
    /// 4294967296 is written as 0. A negative value written to a UInt64 property wraps, for example
    /// -1 becomes ulong.MaxValue.
    /// </summary>
    public static void SetInt64Prop(object AInstance, MemberInfo APropInfo, [In] long Value)
    {
      if (APropInfo is PropertyInfo)
      {
        switch (Type.GetTypeCode((APropInfo as PropertyInfo).PropertyType))
        {
          case TypeCode.Int64:
            Elrevia.Vcl.TypInfo.Unit.SetSInt64Prop(AInstance, APropInfo, Value);
            break;
          case TypeCode.UInt64:
            Elrevia.Vcl.TypInfo.Unit.SetUInt64Prop(AInstance, APropInfo, (ulong) Value);
            break;
          default:
            Elrevia.Vcl.TypInfo.Unit.SetOrdProp(AInstance, APropInfo, (int) Value);
            break;
        }
      }
      else
        Elrevia.Vcl.TypInfo.Unit.PropertyNotRightType(APropInfo.Name);
    }

    /// <summary>
    /// Members that are not properties, such as events or null, report true.
    /// </summary>
    public static bool CanRead(MemberInfo APropInfo)
    {
      if (APropInfo is PropertyInfo)
        return (APropInfo as PropertyInfo).CanRead;
      return true;
    }

    /// <summary>
    /// Like CanRead, any member that is not a PropertyInfo reports true.
    /// </summary>
    public static bool CanWrite(MemberInfo APropInfo)
    {
      if (APropInfo is PropertyInfo)
        return (APropInfo as PropertyInfo).CanWrite;
      return true;
    }

    /// <summary>
    /// Asks the proxy first and uses its result when it returns true. Otherwise the member must be
    /// an event. The instance's runtime class is searched for a public method named "get_" plus the
    /// member name, and its delegate result is converted to TMethod. If that method is missing but
    /// the event exists, an empty TMethod made from a null delegate is returned.
    /// </summary>
    public static TMethod GetMethodProp(object AInstance, MemberInfo APropInfo)
    {
      TMethod tmethod;
      if (Elrevia.Vcl.TypInfo.Unit.ProxyTypInfoSupport == null || !Elrevia.Vcl.TypInfo.Unit.ProxyTypInfoSupport.GetMethodProp(AInstance, APropInfo, out tmethod))
      {
        if (!(APropInfo is EventInfo))
        {
          throw EPropertyError.CreateFmt(EMethodPropertyError.MetaEMethodPropertyError.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof (Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SInvalidPropertyType"), new object[1]
          {
            (object) APropInfo.Name
          });
        }
        // The lookup uses the instance's own class, not the type that declared APropInfo, so
        // members of a derived class are found.
        MethodInfo method = Elrevia.Delphi.System.TObjectHelper.ClassInfo(Elrevia.Delphi.System.Unit.GetMetaFromObject(AInstance)).GetMethod("get_" + APropInfo.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
        if (method == null)
        {
          EventInfo AEvent = Elrevia.Delphi.System.TObjectHelper.ClassInfo(Elrevia.Delphi.System.Unit.GetMetaFromObject(AInstance)).GetEvent(APropInfo.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
          if (AEvent == null)
          {
            throw EPropertyError.CreateFmt(EMethodPropertyAccessError.MetaEMethodPropertyAccessError.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof (Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SInvalidMethodPropertyAccessor"), new object[1]
            {
              (object) APropInfo.Name
            });
          }
          tmethod = (TMethod) (Delegate) null;
        }
        else
          tmethod = (TMethod) (method.Invoke(AInstance, new object[0]) as Delegate);
      }
      return tmethod;
    }

    /// <summary>
    /// Asks the proxy first, then requires an event. An empty TMethod becomes a null delegate;
    /// otherwise a delegate of the event's handler type is bound to the named instance method on
    /// Value.Data.
    /// </summary>
    public static void SetMethodProp(
      object AInstance,
      MemberInfo APropInfo,
      [In] TMethod Value)
    {
      if (Elrevia.Vcl.TypInfo.Unit.ProxyTypInfoSupport != null && Elrevia.Vcl.TypInfo.Unit.ProxyTypInfoSupport.SetMethodProp(AInstance, APropInfo, Value))
        return;
      if (!(APropInfo is EventInfo))
      {
        throw EPropertyError.CreateFmt(EMethodPropertyError.MetaEMethodPropertyError.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof (Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SInvalidPropertyType"), new object[1]
        {
          (object) APropInfo.Name
        });
      }
      Delegate delegate1;
      if (Value.IsEmpty())
        delegate1 = (Delegate) null;
      else if ((delegate1 = Delegate.CreateDelegate((APropInfo as EventInfo).EventHandlerType, Value.Data, Value.Code.Name)) == null)
      {
        throw EPropertyError.CreateFmt(EMethodPropertyDelegateError.Meta.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof (Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SInvalidMethodPropertyDelegate"), new object[1]
        {
          (object) APropInfo.Name
        });
      }
      // AddEventHandler goes through the event's add accessor, so handlers already attached stay
      // in place and each call subscribes one more. If the runtime class has no public event with
      // this name, the error is raised after the delegate has been built.
      EventInfo AEvent = Elrevia.Delphi.System.TObjectHelper.ClassInfo(Elrevia.Delphi.System.Unit.GetMetaFromObject(AInstance)).GetEvent(APropInfo.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
      if (AEvent != null)
      {
        AEvent.AddEventHandler(AInstance, delegate1);
      }
      else
      {
        throw EPropertyError.CreateFmt(EMethodPropertyAccessError.MetaEMethodPropertyAccessError.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof (Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SInvalidMethodPropertyAccessor"), new object[1]
        {
          (object) APropInfo.Name
        });
      }
    }

    /// <summary>
    /// Public and repeatable: each call resets BooleanIdents, empties both caches and rebuilds
    /// TypeNames from scratch, dropping any entries added since.
    /// </summary>
    public static void CCtor()
    {
      Elrevia.Vcl.TypInfo.Unit.BooleanIdents[0] = bool.FalseString;
      Elrevia.Vcl.TypInfo.Unit.BooleanIdents[1] = bool.TrueString;
      Elrevia.Vcl.TypInfo.Unit.ClearTypeInfoCache();
      // Only these six CLR types get mapped names; every other type falls back to its class name
      // in TypeToName.
      Elrevia.Vcl.TypInfo.Unit.TypeNames = new Hashtable();
      Elrevia.Vcl.TypInfo.Unit.TypeNames[(object) typeof (string)] = (object) "string";
      Elrevia.Vcl.TypInfo.Unit.TypeNames[(object) typeof (sbyte)] = (object) "ShortInt";
      Elrevia.Vcl.TypInfo.Unit.TypeNames[(object) typeof (short)] = (object) "SmallInt";
      Elrevia.Vcl.TypInfo.Unit.TypeNames[(object) typeof (int)] = (object) "Integer";
      Elrevia.Vcl.TypInfo.Unit.TypeNames[(object) typeof (ushort)] = (object) "Word";
      Elrevia.Vcl.TypInfo.Unit.TypeNames[(object) typeof (uint)] = (object) "LongWord";
    }
  }
}
