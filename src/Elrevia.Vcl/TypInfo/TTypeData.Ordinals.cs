/*
 * Computes and caches the bounds of ordinal types and the Invoke signature of delegate types.
 * MinValue and MaxValue each call OrdinalBound once, store the result and set a bit in
 * FCachedDataBits, so later calls return the stored field. GetMethodParams sets its bit even when
 * no Invoke method is found, so the lookup is never repeated. OrdinalBound tries a signed subrange
 * attribute, then an unsigned one, then an enum's values, then the limits of the primitive named
 * by FTypeCode.
 */
using System;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.TypInfo
{
  public partial class TTypeData
  {
    /// <summary>The lowest value of an ordinal type (a subrange's lower bound).</summary>
    public long MinValue()
    {
      if ((FCachedDataBits & TCachedDataBits.ciMinValue) == 0)
      {
        FMinValue = OrdinalBound(true);
        FCachedDataBits |= TCachedDataBits.ciMinValue;
      }
      return FMinValue;
    }

    /// <summary>The highest value of an ordinal type (a subrange's upper bound).</summary>
    public long MaxValue()
    {
      if ((FCachedDataBits & TCachedDataBits.ciMaxValue) == 0)
      {
        FMaxValue = OrdinalBound(false);
        FCachedDataBits |= TCachedDataBits.ciMaxValue;
      }
      return FMaxValue;
    }

    internal long OrdinalBound(bool ALow)
    {
      // The signed subrange attribute is checked first, so a type carrying both kinds of attribute
      // gets the signed bounds.
      object[] Attrs = FTypeInfo.GetCustomAttributes(typeof(TSignedSubrangeAttribute), false);
      if (Attrs.Length > 0)
        return ALow ? ((TSignedSubrangeAttribute)Attrs[0]).MinValue : ((TSignedSubrangeAttribute)Attrs[0]).MaxValue;
      Attrs = FTypeInfo.GetCustomAttributes(typeof(TUnsignedSubrangeAttribute), false);
      // Unsigned bounds are reinterpreted as long without an overflow check, so an upper bound
      // above long.MaxValue comes back negative.
      if (Attrs.Length > 0)
        return unchecked((long)(ALow ? ((TUnsignedSubrangeAttribute)Attrs[0]).MinValue : ((TUnsignedSubrangeAttribute)Attrs[0]).MaxValue));
      if (FTypeInfo.IsEnum)
      {
        long Result = 0;
        bool First = true;
        foreach (object Value in Enum.GetValues(FTypeInfo))
        {
          // Values of UInt64-based enums go through ToUInt64 and an unchecked cast, because
          // Convert.ToInt64 throws for values above long.MaxValue.
          long V = FTypeCode == TypeCode.UInt64 ? unchecked((long)Convert.ToUInt64(Value)) : Convert.ToInt64(Value);
          // The first value seeds Result, so an enum with no values gives 0 for both bounds; for
          // values {2, -1, 5} the low bound is -1 and the high bound is 5.
          if (First || (ALow ? V < Result : V > Result))
            Result = V;
          First = false;
        }
        return Result;
      }
      switch (FTypeCode)
      {
        case TypeCode.Boolean:
          return ALow ? 0 : 1;
        case TypeCode.Char:
          return ALow ? char.MinValue : char.MaxValue;
        case TypeCode.SByte:
          return ALow ? sbyte.MinValue : sbyte.MaxValue;
        case TypeCode.Byte:
          return ALow ? byte.MinValue : byte.MaxValue;
        case TypeCode.Int16:
          return ALow ? short.MinValue : short.MaxValue;
        case TypeCode.UInt16:
          return ALow ? ushort.MinValue : ushort.MaxValue;
        case TypeCode.Int32:
          return ALow ? int.MinValue : int.MaxValue;
        case TypeCode.UInt32:
          return ALow ? uint.MinValue : uint.MaxValue;
        case TypeCode.Int64:
          return ALow ? long.MinValue : long.MaxValue;
        case TypeCode.UInt64:
          // ulong.MaxValue reinterpreted as long is -1, so the UInt64 upper bound reads as -1.
          return ALow ? 0 : unchecked((long)ulong.MaxValue);
        default:
          InvalidTypeInfoError();
          return 0;
      }
    }

    /// <summary>Finds (once) the Invoke method and parameters of a method (delegate) type; false for other types.</summary>
    internal bool GetMethodParams()
    {
      if ((FCachedDataBits & TCachedDataBits.ciParams) == 0)
      {
        if (typeof(Delegate).IsAssignableFrom(FTypeInfo))
        {
          FParamsMethod = FTypeInfo.GetMethod("Invoke");
          if (FParamsMethod != null)
            FParams = FParamsMethod.GetParameters();
        }
        FCachedDataBits |= TCachedDataBits.ciParams;
      }
      return FParamsMethod != null;
    }
  }
}
