// Elrevia.Vcl.Variants.VariantHelper
using System;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.SysUtils;
using SysUtilsUnit = Elrevia.Vcl.SysUtils.Unit;
using DelphiUnit = Elrevia.Delphi.System.Unit;
namespace Elrevia.Vcl.Variants {
[ComVisible(false)]
[CLSCompliant(false)]
[DefaultMember("Items")]
public partial class VariantHelper : TClassHelperBase {
    /// <summary>
    /// Compares the two values as decimals; if ToDecimal or the comparison throws, it falls back to
    /// GreaterOrEqualAsDouble. This is the last step of both chains built below: Int32 to Int64 to
    /// Decimal to Double, and UInt32 to UInt64 to Decimal to Double.
    /// </summary>
    static bool GreaterOrEqualAsDecimal(
        [MarshalAs(UnmanagedType.Struct)] [In] object ALeft,
        [MarshalAs(UnmanagedType.Struct)] [In] object ARight)
    {
        bool Result = default;
        try
        {
            Result = (ToDecimal(ALeft)) >= (ToDecimal(ARight));
        }
        catch (Exception RaisedException)
        {
            // A thrown object that is not an Exception arrives wrapped in RuntimeWrappedException.
            // Unwrapping it means the original object is what gets stored.
            object E = RaisedException is RuntimeWrappedException ? ((RuntimeWrappedException) RaisedException).WrappedException : RaisedException;
            // FExceptObject holds the caught exception only while the fallback comparison runs and
            // is reset to null once that comparison returns.
            DelphiUnit.FExceptObject = E;
            Result = GreaterOrEqualAsDouble(ALeft, ARight);
            DelphiUnit.FExceptObject = null;
        }
        return Result;
    }

    /// <summary>
    /// Tries a signed 64-bit comparison and moves to decimal if either ToInt64 call throws.
    /// </summary>
    static bool GreaterOrEqualAsInt64(
        [MarshalAs(UnmanagedType.Struct)] [In] object ALeft,
        [MarshalAs(UnmanagedType.Struct)] [In] object ARight)
    {
        bool Result = default;
        try
        {
            Result = (ToInt64(ALeft)) >= (ToInt64(ARight));
        }
        catch (Exception RaisedException)
        {
            object E = RaisedException is RuntimeWrappedException ? ((RuntimeWrappedException) RaisedException).WrappedException : RaisedException;
            DelphiUnit.FExceptObject = E;
            Result = GreaterOrEqualAsDecimal(ALeft, ARight);
            DelphiUnit.FExceptObject = null;
        }
        return Result;
    }

    /// <summary>
    /// Unsigned 64-bit step. It falls back to decimal, not to the signed Int64 comparison.
    /// </summary>
    static bool GreaterOrEqualAsUInt64(
        [MarshalAs(UnmanagedType.Struct)] [In] object ALeft,
        [MarshalAs(UnmanagedType.Struct)] [In] object ARight)
    {
        bool Result = default;
        try
        {
            Result = (ToUInt64(ALeft)) >= (ToUInt64(ARight));
        }
        catch (Exception RaisedException)
        {
            object E = RaisedException is RuntimeWrappedException ? ((RuntimeWrappedException) RaisedException).WrappedException : RaisedException;
            DelphiUnit.FExceptObject = E;
            Result = GreaterOrEqualAsDecimal(ALeft, ARight);
            DelphiUnit.FExceptObject = null;
        }
        return Result;
    }

    /// <summary>
    /// Entry point of the signed chain. For example, if ToInt32 throws on either operand, the same
    /// pair is retried with ToInt64, then ToDecimal, then as doubles. Each step runs only after the
    /// one before it throws.
    /// </summary>
    static bool GreaterOrEqualAsInt32(
        [MarshalAs(UnmanagedType.Struct)] [In] object ALeft,
        [MarshalAs(UnmanagedType.Struct)] [In] object ARight)
    {
        bool Result = default;
        try
        {
            Result = (ToInt32(ALeft)) >= (ToInt32(ARight));
        }
        catch (Exception RaisedException)
        {
            object E = RaisedException is RuntimeWrappedException ? ((RuntimeWrappedException) RaisedException).WrappedException : RaisedException;
            DelphiUnit.FExceptObject = E;
            Result = GreaterOrEqualAsInt64(ALeft, ARight);
            DelphiUnit.FExceptObject = null;
        }
        return Result;
    }

    /// <summary>
    /// Entry point of the unsigned chain, which moves on to GreaterOrEqualAsUInt64 and from there
    /// to decimal and double.
    /// </summary>
    static bool GreaterOrEqualAsUInt32(
        [MarshalAs(UnmanagedType.Struct)] [In] object ALeft,
        [MarshalAs(UnmanagedType.Struct)] [In] object ARight)
    {
        bool Result = default;
        try
        {
            Result = (ToUInt32(ALeft)) >= (ToUInt32(ARight));
        }
        catch (Exception RaisedException)
        {
            object E = RaisedException is RuntimeWrappedException ? ((RuntimeWrappedException) RaisedException).WrappedException : RaisedException;
            DelphiUnit.FExceptObject = E;
            Result = GreaterOrEqualAsUInt64(ALeft, ARight);
            DelphiUnit.FExceptObject = null;
        }
        return Result;
    }

    /// <summary>
    /// Tries, in order, a float parse, a 64-bit integer parse, a TDateTime parse, and finally
    /// StrToBool passed through BooleanAsInteger. An exception from the StrToBool step is not
    /// caught here.
    /// </summary>
    static double StringToDouble(string AValue)
    {
        double Result = default;
        double VI;
        long VT;
        if (!SysUtilsUnit.TryStrToFloat(AValue, out Result))
        {
            if (SysUtilsUnit.TryStrToInt64(AValue, out VT))
            {
                // The long is widened to double, and low digits are lost above 2^53: for example,
                // 9007199254740993 becomes 9007199254740992.
                Result = !System.Double.IsNaN(VI = VT) ? VI : throw new System.OverflowException();
            }
            else
            {
                try
                {
                    // If the date parse fails, the catch below reads the string as a boolean
                    // instead.
                    Result = (double) TDateTime.Parse(AValue);
                }
                catch (Exception RaisedException)
                {
                    object E = RaisedException is RuntimeWrappedException ? ((RuntimeWrappedException) RaisedException).WrappedException : RaisedException;
                    DelphiUnit.FExceptObject = E;
                    Result = BooleanAsInteger(SysUtilsUnit.StrToBool(AValue, true));
                    DelphiUnit.FExceptObject = null;
                }
            }
        }
        return Result;
    }

    /// <summary>
    /// Accepts a boolean word first. Failing that, a 64-bit integer is true when nonzero: "-3"
    /// gives true and "0" gives false, if TryStrToBool has not already taken them. Failing both,
    /// TDateTime.Parse decides, and its exception is not caught here.
    /// </summary>
    static bool StringToBoolean(string AValue)
    {
        bool Result = default;
        long IntValue;
        if (!SysUtilsUnit.TryStrToBool(AValue, out Result, false))
        {
            if (SysUtilsUnit.TryStrToInt64(AValue, out IntValue)) {
                Result = !(IntValue == 0);
            } else {
                // True for any parsed date other than TDateTime 0.
                Result = TDateTime.Parse(AValue) != (TDateTime) 0;
            }
        }
        return Result;
    }

    /// <summary>
    /// Starts with Decimal.Parse, which uses the current culture. Any exception from it, including
    /// ArgumentNullException for a null string, leads to the float, Int64, date and boolean
    /// attempts in that order.
    /// </summary>
    static decimal StringToDecimal(string AValue)
    {
        decimal Result = default;
        try
        {
            Result = Decimal.Parse(AValue);
        }
        catch (Exception RaisedException)
        {
            object E = RaisedException is RuntimeWrappedException ? ((RuntimeWrappedException) RaisedException).WrappedException : RaisedException;
            DelphiUnit.FExceptObject = E;
            double FloatValue;
            if (SysUtilsUnit.TryStrToFloat(AValue, out FloatValue))
            {
                // new decimal(double) keeps at most 15 significant digits, so any digits beyond
                // that in the float value are rounded away.
                Result = new decimal(FloatValue);
            }
            else
            {
                long IntValue;
                if (SysUtilsUnit.TryStrToInt64(AValue, out IntValue))
                {
                    Result = ((decimal) (IntValue));
                }
                else
                {
                    // This inner try has its own catch, so a failed date parse sets FExceptObject
                    // to the inner exception in place of the outer one.
                    try
                    {
                        Result = new decimal((double) TDateTime.Parse(AValue));
                    }
                    catch (Exception InnerException)
                    {
                        object EE = InnerException is RuntimeWrappedException ? ((RuntimeWrappedException) InnerException).WrappedException : InnerException;
                        DelphiUnit.FExceptObject = EE;
                        Result = ((decimal) (BooleanAsInteger(SysUtilsUnit.StrToBool(AValue, true))));
                        DelphiUnit.FExceptObject = null;
                    }
                }
            }
            // Clears FExceptObject on every branch of the outer fallback, including the float and
            // integer branches that never reach the inner reset.
            DelphiUnit.FExceptObject = null;
        }
        return Result;
    }

    /// <summary>
    /// Order: exact int parse, then float parse with rounding, then rounded date, then boolean.
    /// </summary>
    static int StringToInt32(string AValue)
    {
        int Result = default;
        if (!SysUtilsUnit.TryStrToInt(AValue, out Result))
        {
            double RoundVal;
            if (SysUtilsUnit.TryStrToFloat(AValue, out RoundVal))
            {
                // Math.Round rounds halves to even by default, so "2.5" gives 2 and "3.5" gives 4.
                // The checked cast throws OverflowException outside the long range, and that
                // exception is not caught here.
                long Val = checked((long) System.Math.Round(RoundVal));
                // Adding 2^31 maps the int range -2147483648..2147483647 onto 0..4294967295, and
                // anything outside lands above that bound as a ulong. For example, -2147483649
                // becomes -1, which is 18446744073709551615 as a ulong, and 2147483648 becomes
                // 4294967296; both are rejected.
                if ((((ulong) (Val + 2147483648L)) > 4294967295UL))
                    throw (Exception) (DelphiUnit.CreateOverflowError());
                Result = ((int) (Val));
            }
            else
            {
                try
                {
                    // The overflow error thrown inside this try is caught by the handler below. A
                    // date whose rounded value does not fit in int therefore ends up at the
                    // boolean parse.
                    long V = TDateTime.op_Round(TDateTime.Parse(AValue));
                    if ((((ulong) (V + 2147483648L)) > 4294967295UL))
                        throw (Exception) (DelphiUnit.CreateOverflowError());
                    Result = ((int) (V));
                }
                catch (Exception RaisedException)
                {
                    object E = RaisedException is RuntimeWrappedException ? ((RuntimeWrappedException) RaisedException).WrappedException : RaisedException;
                    DelphiUnit.FExceptObject = E;
                    Result = BooleanAsInteger(SysUtilsUnit.StrToBool(AValue, true));
                    DelphiUnit.FExceptObject = null;
                }
            }
        }
        return Result;
    }

    /// <summary>
    /// Same order as StringToInt32, but with TryStrToLongWord as the exact parse and an unsigned
    /// 32-bit range.
    /// </summary>
    static uint StringToUInt32(string AValue)
    {
        uint Result = default;
        if (!SysUtilsUnit.TryStrToLongWord(AValue, out Result))
        {
            double RoundVal;
            if (SysUtilsUnit.TryStrToFloat(AValue, out RoundVal))
            {
                long Val = checked((long) System.Math.Round(RoundVal));
                // Casting to ulong turns any negative long into a value above 4294967295, so one
                // comparison rejects both ends. For example, -1 becomes 18446744073709551615.
                if ((((ulong) (Val)) > 4294967295UL))
                    throw (Exception) (DelphiUnit.CreateOverflowError());
                Result = ((uint) (Val));
            }
            else
            {
                try
                {
                    // As in the signed version, an out-of-range date raises an overflow inside the
                    // try and is handled by the boolean fallback below.
                    long V = TDateTime.op_Round(TDateTime.Parse(AValue));
                    if ((((ulong) (V)) > 4294967295UL))
                        throw (Exception) (DelphiUnit.CreateOverflowError());
                    Result = ((uint) (V));
                }
                catch (Exception RaisedException)
                {
                    object E = RaisedException is RuntimeWrappedException ? ((RuntimeWrappedException) RaisedException).WrappedException : RaisedException;
                    DelphiUnit.FExceptObject = E;
                    {
                        // Math.Abs drops any sign from the BooleanAsInteger result before it is
                        // cast to uint.
                        int Val = System.Math.Abs(BooleanAsInteger(
                                            SysUtilsUnit.StrToBool(AValue, true)));
                        if ((Val < 0))
                            throw (Exception) (DelphiUnit.CreateOverflowError());
                        Result = ((uint) (Val));
                    }
                    DelphiUnit.FExceptObject = null;
                }
            }
        }
        return Result;
    }

    /// <summary>
    /// Signed 64-bit version, which needs no range check after the exact parse. The float branch
    /// relies only on the checked cast: if a string such as "1e19" reaches it, the rounded value
    /// exceeds 9223372036854775807 and throws OverflowException.
    /// </summary>
    static long StringToInt64(string AValue)
    {
        long Result = default;
        if (!SysUtilsUnit.TryStrToInt64(AValue, out Result))
        {
            double RoundVal;
            if (SysUtilsUnit.TryStrToFloat(AValue, out RoundVal))
            {
                Result = checked((long) System.Math.Round(RoundVal));
            }
            else
            {
                try
                {
                    Result = TDateTime.op_Round(TDateTime.Parse(AValue));
                }
                catch (Exception RaisedException)
                {
                    object E = RaisedException is RuntimeWrappedException ? ((RuntimeWrappedException) RaisedException).WrappedException : RaisedException;
                    DelphiUnit.FExceptObject = E;
                    Result = BooleanAsInteger(SysUtilsUnit.StrToBool(AValue, true));
                    DelphiUnit.FExceptObject = null;
                }
            }
        }
        return Result;
    }

    /// <summary>
    /// Convert.ToUInt64 throws OverflowException for a negative or too large value. For example, -1
    /// fails, while -0.4 rounds to 0 and succeeds.
    /// </summary>
    static ulong RoundToUInt64(double AValue)
    { return Convert.ToUInt64(System.Math.Round(AValue)); }

    /// <summary>
    /// Order: exact UInt64 parse, rounded float, rounded date, then the boolean magnitude. An
    /// overflow in the float branch escapes, while one in the date branch is caught and leads to
    /// the boolean parse.
    /// </summary>
    static ulong StringToUInt64(string AValue)
    {
        ulong Result = default;
        if (!SysUtilsUnit.TryStrToUInt64(AValue, out Result))
        {
            double RoundVal;
            if (SysUtilsUnit.TryStrToFloat(AValue, out RoundVal))
            {
                Result = RoundToUInt64(RoundVal);
            }
            else
            {
                try
                {
                    Result = RoundToUInt64((double) TDateTime.Parse(AValue));
                }
                catch (Exception RaisedException)
                {
                    object E = RaisedException is RuntimeWrappedException ? ((RuntimeWrappedException) RaisedException).WrappedException : RaisedException;
                    DelphiUnit.FExceptObject = E;
                    {
                        // Math.Abs drops any sign from the BooleanAsInteger result, and the value
                        // is widened to long before the ulong cast.
                        long Val = System.Math.Abs(BooleanAsInteger(
                                               SysUtilsUnit.StrToBool(AValue, true)));
                        if ((((ulong) (Val)) > 9223372036854775807UL))
                            throw (Exception) (DelphiUnit.CreateOverflowError());
                        Result = ((ulong) (Val));
                    }
                    DelphiUnit.FExceptObject = null;
                }
            }
        }
        return Result;
    }

    /// <summary>
    /// Tries the Currency parse, then a 64-bit integer, then the date's OLE Automation value from
    /// ToOADate, then the boolean. Only the date step is guarded, so an exception from StrToBool
    /// leaves the method.
    /// </summary>
    static Currency StringToCurrency(string AValue)
    {
        Currency Result = default;
        if (!SysUtilsUnit.TryStrToCurr(AValue, out Result))
        {
            long IntValue;
            if (SysUtilsUnit.TryStrToInt64(AValue, out IntValue))
            {
                Result = ((Currency) (IntValue));
            }
            else
            {
                try
                {
                    Result = ((Currency) (TDateTime.Parse(AValue).ToOADate()));
                }
                catch (Exception RaisedException)
                {
                    object E = RaisedException is RuntimeWrappedException ? ((RuntimeWrappedException) RaisedException).WrappedException : RaisedException;
                    DelphiUnit.FExceptObject = E;
                    Result = ((Currency) (BooleanAsInteger(
                        SysUtilsUnit.StrToBool(AValue, true))));
                    DelphiUnit.FExceptObject = null;
                }
            }
        }
        return Result;
    }

    /// <summary>
    /// Same chain as StringToDouble, also returning double. Only the boolean fallback differs,
    /// where the conversion to double is written out explicitly.
    /// </summary>
    static double StringToExtended(string AValue)
    {
        double Result = default;
        double VI;
        long VT;
        if (!SysUtilsUnit.TryStrToFloat(AValue, out Result))
        {
            if (SysUtilsUnit.TryStrToInt64(AValue, out VT))
            {
                Result = !System.Double.IsNaN(VI = VT) ? VI : throw new System.OverflowException();
            }
            else
            {
                try
                {
                    Result = (double) TDateTime.Parse(AValue);
                }
                catch (Exception RaisedException)
                {
                    object E = RaisedException is RuntimeWrappedException ? ((RuntimeWrappedException) RaisedException).WrappedException : RaisedException;
                    DelphiUnit.FExceptObject = E;
                    Result = ((double) (BooleanAsInteger(SysUtilsUnit.StrToBool(AValue, true))));
                    DelphiUnit.FExceptObject = null;
                }
            }
        }
        return Result;
    }

} /* VariantHelper */
} /* Elrevia.Vcl.Variants */
