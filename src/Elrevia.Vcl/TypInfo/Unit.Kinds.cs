/*
 * Maps a CLR type to its Delphi type kind and caches each answer in TypeKindCache, keyed by the
 * type. KindOf handles null and the cache, while FindKind does the classification. FindKind
 * unwraps by-ref types, treats Variant and OleVariant as variants, and hands a type whose
 * FindImplType result differs back to KindOf. Enums are tested before the TypeCode switch because
 * an enum reports the TypeCode of its underlying integer. Object-coded types fall through to
 * checks for specific records, delegates, interfaces, arrays, other value types and finally
 * classes.
 */
using System;
using System.Reflection;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.TypInfo
{
  public partial class Unit
  {
    /// <summary>
    /// The Delphi type kind of a CLR type (cached): marker and alias types stand for the type they mark,
    /// [Flags] enums are sets, subrange enums integers (AnsiChar a char), Boolean and the other enums
    /// enumerations, strings wide strings, delegates methods, value types records.
    /// </summary>
    public static TTypeKind KindOf(Type ATypeInfo)
    {
      if ((object) ATypeInfo == null)
        return TTypeKind.tkUnknown;
      // A null Cached means no kind has been stored yet; every stored kind is boxed and therefore
      // non-null, so a cached tkUnknown is reused too.
      object Cached = Elrevia.Vcl.TypInfo.Unit.TypeKindCache[(object) ATypeInfo];
      if (Cached != null)
        return (TTypeKind) Cached;
      TTypeKind Kind = Elrevia.Vcl.TypInfo.Unit.FindKind(ATypeInfo);
      Elrevia.Vcl.TypInfo.Unit.TypeKindCache[(object) ATypeInfo] = (object) Kind;
      return Kind;
    }

    internal static TTypeKind FindKind(Type ATypeInfo)
    {
      if (ATypeInfo.IsByRef)
        ATypeInfo = ATypeInfo.GetElementType();
      if (ATypeInfo.Equals(typeof (Elrevia.Vcl.Variants.Variant)) || ATypeInfo.Equals(typeof (Elrevia.Vcl.Variants.OleVariant)))
        return TTypeKind.tkVariant;
      Type AImplType = Elrevia.Vcl.TypInfo.Unit.FindImplType(ATypeInfo);
      // When FindImplType returns another type, the kind is that type's, found through KindOf so
      // it is cached as well; for example, if it returns uint, the kind is tkInteger.
      if (!AImplType.Equals(ATypeInfo))
        return Elrevia.Vcl.TypInfo.Unit.KindOf(AImplType);
      if (ATypeInfo.IsEnum)
      {
        // Order matters here: a flags enum is a set whatever else it carries, and AnsiChar is
        // classed as a char before the ranged-ordinal test.
        if (Elrevia.Vcl.TypInfo.Unit.TypeInfoIndicatesFlags(ATypeInfo))
          return TTypeKind.tkSet;
        if (ATypeInfo.Equals(typeof (AnsiChar)))
          return TTypeKind.tkChar;
        if (Elrevia.Vcl.TypInfo.Unit.TypeInfoIndicatesRangedOrd(ATypeInfo))
          return TTypeKind.tkInteger;
        return TTypeKind.tkEnumeration;
      }
      switch (Type.GetTypeCode(ATypeInfo))
      {
        case TypeCode.Boolean:
          return TTypeKind.tkEnumeration;
        case TypeCode.Char:
          return TTypeKind.tkWChar;
        case TypeCode.SByte:
        case TypeCode.Byte:
        case TypeCode.Int16:
        case TypeCode.UInt16:
        case TypeCode.Int32:
        case TypeCode.UInt32:
          return TTypeKind.tkInteger;
        case TypeCode.Int64:
        case TypeCode.UInt64:
          return TTypeKind.tkInt64;
        case TypeCode.Single:
        case TypeCode.Double:
          return TTypeKind.tkFloat;
        case TypeCode.String:
          return TTypeKind.tkWString;
        // Only TypeCode.Object continues to the checks below; Decimal, DateTime, DBNull and Empty
        // reach the default and are tkUnknown.
        case TypeCode.Object:
          break;
        default:
          return TTypeKind.tkUnknown;
      }
      if (ATypeInfo.Equals(typeof (TDateTime)) || ATypeInfo.Equals(typeof (Currency)))
        return TTypeKind.tkFloat;
      if (ATypeInfo.Equals(typeof (AnsiString)))
        return TTypeKind.tkLString;
      // Delegates are tested before IsValueType and the class fallback, so every delegate type is
      // tkMethod.
      if (typeof (Delegate).IsAssignableFrom(ATypeInfo))
        return TTypeKind.tkMethod;
      if (ATypeInfo.IsInterface)
        return TTypeKind.tkInterface;
      if (ATypeInfo.IsArray)
        return TTypeKind.tkDynArray;
      if (ATypeInfo.IsValueType)
        return TTypeKind.tkRecord;
      return TTypeKind.tkClass;
    }

    internal static AnsiChar GetAnsiCharProp(object AInstance, MemberInfo APropInfo)
    {
      // The property value is unboxed with a cast, so a null value or one of an incompatible type
      // raises an exception.
      return (AnsiChar) Elrevia.Vcl.TypInfo.Unit.GetObjectProp(AInstance, APropInfo, null);
    }
  }
}
