/*
 * Converts boxed variant values into specific .NET and Delphi-style types, and raises the family
 * of variant errors used when a conversion or operation fails. Most To* methods ask VariantGetType
 * for a numeric type code and switch on it, and each branch unboxes the matching type: code 2 is a
 * short, 3 an int, 8 a string, 11 a bool, and so on. String and char values are parsed by the
 * StringTo* helpers, and codes the switch does not list fall through to System.Convert. An
 * exception inside most conversions is stored in FExceptObject, passed to
 * UnhandledConversionException with the source code and the target code, and then cleared. The
 * static constructor sets the shared null and boolean policy fields that these conversions read,
 * such as NullStrictConvert and BooleanToStringRule.
 */
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.SysConst;
using System.Runtime.InteropServices;
using System;
using System.Runtime.CompilerServices;

namespace Elrevia.Vcl.Variants
{
    public partial class VariantHelper : TClassHelperBase
    {
        /// <summary>
        /// Raises EVariantInvalidOpError with the plain invalid-operation message, looked up by
        /// resource name. It takes no type codes, so the message names no types.
        /// </summary>
        public static void VarInvalidOpError()
        {
            throw new EVariantInvalidOpError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.SysConst.Unit), "Elrevia.Vcl.SysConst:SInvalidVarOp"));
        }

        /// <summary>
        /// Builds the exception through EVariantError.CreateFmt and passes the
        /// EVariantInvalidOpError class reference, so the factory creates that subclass rather than
        /// the base class. The one-type template is filled with the readable text of the source
        /// code from VarTypeAsText.
        /// </summary>
        public static void VarInvalidOpError(int ASourceType)
        {
            throw EVariantError.CreateFmt(EVariantInvalidOpError.MetaEVariantInvalidOpError.EVariantInvalidOpErrorClass, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.SysConst.Unit), "Elrevia.Vcl.SysConst:SVariantInvalidOpOn1"), new object[] { VarTypeAsText(ASourceType) });
        }

        /// <summary>
        /// Same as the one-type form, but both codes are turned into text, and the source type
        /// comes before the destination type in the format arguments.
        /// </summary>
        public static void VarInvalidOpError(int ASourceType, int ADestType)
        {
            throw EVariantError.CreateFmt(EVariantInvalidOpError.MetaEVariantInvalidOpError.EVariantInvalidOpErrorClass, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.SysConst.Unit), "Elrevia.Vcl.SysConst:SVariantInvalidOpOn2"), new object[] { VarTypeAsText(ASourceType), VarTypeAsText(ADestType) });
        }

        /// <summary>
        /// The template also takes the operation name, which is placed ahead of the source type
        /// text in the argument array.
        /// </summary>
        public static void VarInvalidOpError(string AOperation, int ASourceType)
        {
            throw EVariantError.CreateFmt(EVariantInvalidOpError.MetaEVariantInvalidOpError.EVariantInvalidOpErrorClass, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.SysConst.Unit), "Elrevia.Vcl.SysConst:SVariantInvalidOpXOn1"), new object[] { AOperation, VarTypeAsText(ASourceType) });
        }

        /// <summary>
        /// Arguments are passed in the order operation name, source type text, destination type
        /// text. The SVariantInvalidOpXOn2 template receives them in that order.
        /// </summary>
        public static void VarInvalidOpError(string AOperation, int ASourceType, int ADestType)
        {
            throw EVariantError.CreateFmt(EVariantInvalidOpError.MetaEVariantInvalidOpError.EVariantInvalidOpErrorClass, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.SysConst.Unit), "Elrevia.Vcl.SysConst:SVariantInvalidOpXOn2"), new object[] { AOperation, VarTypeAsText(ASourceType), VarTypeAsText(ADestType) });
        }

        /// <summary>
        /// Raises EVariantInvalidNullOpError. No type code is formatted, so the operation name is
        /// the only thing the message carries.
        /// </summary>
        public static void VarInvalidNullOpError(string AOperation)
        {
            throw EVariantError.CreateFmt(EVariantInvalidNullOpError.MetaEVariantInvalidNullOpError.EVariantInvalidNullOpErrorClass, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.SysConst.Unit), "Elrevia.Vcl.SysConst:SInvalidVarNullOp"), new object[] { AOperation });
        }

        /// <summary>
        /// Raises EVariantInvalidInvokeError with the method name followed by the text of the
        /// source type code.
        /// </summary>
        public static void VarInvalidInvokeError(string AMethod, int ASourceType)
        {
            throw EVariantError.CreateFmt(EVariantInvalidInvokeError.MetaEVariantInvalidInvokeError.EVariantInvalidInvokeErrorClass, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.SysConst.Unit), "Elrevia.Vcl.SysConst:SVariantInvalidInvoke"), new object[] { AMethod, VarTypeAsText(ASourceType) });
        }

        /// <summary>
        /// Formats the method name, source type text and destination type text, in that order, into
        /// the SVariantInvalidInvoke template.
        /// </summary>
        public static void VarInvalidInvokeError(string AMethod, int ASourceType, int ADestType)
        {
            throw EVariantError.CreateFmt(EVariantInvalidInvokeError.MetaEVariantInvalidInvokeError.EVariantInvalidInvokeErrorClass, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.SysConst.Unit), "Elrevia.Vcl.SysConst:SVariantInvalidInvoke"), new object[] { AMethod, VarTypeAsText(ASourceType), VarTypeAsText(ADestType) });
        }

        /// <summary>
        /// Builds EVariantInvalidArgError directly from the unformatted SVarInvalid resource
        /// string, so the message includes no details about the argument.
        /// </summary>
        public static void VarInvalidArgError()
        {
            throw new EVariantInvalidArgError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.SysConst.Unit), "Elrevia.Vcl.SysConst:SVarInvalid"));
        }

        /// <summary>
        /// Unlike the other helpers, this one formats the code number itself rather than
        /// VarTypeAsText. The message therefore shows a number, not a type name.
        /// </summary>
        public static void VarInvalidVarTypeError(int ASourceType)
        {
            throw EVariantError.CreateFmt(EVariantInvalidVarTypeError.MetaEVariantInvalidVarTypeError.EVariantInvalidVarTypeErrorClass, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.SysConst.Unit), "Elrevia.Vcl.SysConst:SVariantInvalidVarType"), new object[] { ASourceType });
        }

        /// <summary>
        /// Raises EVariantTypeCastError with the generic invalid-cast message and no type details.
        /// </summary>
        public static void VarTypeCastError()
        {
            throw new EVariantTypeCastError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.SysConst.Unit), "Elrevia.Vcl.SysConst:SInvalidVarCast"));
        }

        /// <summary>
        /// Fills the SVariantTypeCastOn template with the text of the single type code that could
        /// not be cast.
        /// </summary>
        public static void VarTypeCastError(int ASourceType)
        {
            throw EVariantError.CreateFmt(EVariantTypeCastError.MetaEVariantTypeCastError.EVariantTypeCastErrorClass, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.SysConst.Unit), "Elrevia.Vcl.SysConst:SVariantTypeCastOn"), new object[] { VarTypeAsText(ASourceType) });
        }

        /// <summary>
        /// Fills the cast-to template with the source text and then the destination text. ToBytes
        /// uses this overload when a value does not carry its required code.
        /// </summary>
        public static void VarTypeCastError(int ASourceType, int ADestType)
        {
            throw EVariantError.CreateFmt(EVariantTypeCastError.MetaEVariantTypeCastError.EVariantTypeCastErrorClass, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.SysConst.Unit), "Elrevia.Vcl.SysConst:SVariantTypeCastTo"), new object[] { VarTypeAsText(ASourceType), VarTypeAsText(ADestType) });
        }

        /// <summary>
        /// Raises EVariantTypeNullCastError using the cast-to template. The first argument is the
        /// text of the code passed in, and the second is the text of the fixed code 1. The To* null
        /// branches call it with their own target code, for example 8 from ToString and 11 from
        /// ToBoolean.
        /// </summary>
        public static void VarTypeNullCastError(int ASourceType)
        {
            throw EVariantError.CreateFmt(EVariantTypeNullCastError.MetaEVariantTypeNullCastError.EVariantTypeNullCastErrorClass, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.SysConst.Unit), "Elrevia.Vcl.SysConst:SVariantTypeCastTo"), new object[] { VarTypeAsText(ASourceType), VarTypeAsText(1) });
        }

        /// <summary>
        /// Runs once, before any static member of VariantHelper is first used. It seeds the policy
        /// fields that the conversions below read on every call.
        /// </summary>
        static VariantHelper()
        {
            // Forces the static constructor of the Unit type resolved here to run first, so
            // whatever it initializes exists before these fields are set and before any conversion
            // runs.
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
            // Arithmetic on null values and null comparisons both start in their lenient settings,
            // so only conversion is strict by default.
            NullStrictOperations = false;
            NullEqualityRule = TNullCompareRule.ncrLoose;
            NullMagnitudeRule = TNullCompareRule.ncrLoose;
            NullAsStringValue = "";
            // While this is true, every switch-based To* method in this file raises
            // VarTypeNullCastError for code 1. If it is set to false, those branches just break
            // and return the method's initial zero or empty Result.
            NullStrictConvert = true;
            // bsrAsIs makes ToString return BoolToStr's text unchanged. bsrLower and bsrUpper only
            // change its letter case.
            BooleanToStringRule = TBooleanToStringRule.bsrAsIs;
            // Stored as -1. The unsigned conversions apply Math.Abs to BooleanAsInteger, so a
            // negative result such as -1 still lands as a non-negative value.
            BooleanTrueAsOrdinalValue = -1;
            LastCustomVarType = -1;
            // Created once here and shared by every caller. A multi-read exclusive-write
            // synchronizer lets readers proceed together while a writer gets sole access.
            CustomVarTypeLocker = new Elrevia.Vcl.SysUtils.TMultiReadExclusiveWriteSynchronizer();
        }

        /// <summary>
        /// Formats a boxed variant as text by switching on its type code. Numbers, currency and
        /// dates go through the SysUtils formatters, while code 12, code 14 and unknown codes use
        /// .NET string conversion. Exceptions are routed to UnhandledConversionException with
        /// target 8.
        /// </summary>
        internal static string ToString([System.Runtime.InteropServices.In] object AObject)
        {
            string Result = "";
            try
            {
                object obj2 = AObject;
                // The type code is computed once for the switch. The catch block recomputes it
                // because the value is not kept.
                switch (VariantGetType(AObject))
                {
                    case 1:
                        {
                            // With NullStrictConvert false, the null branch just breaks, so Result
                            // keeps its initial empty value.
                            if (NullStrictConvert)
                            {
                                // Passes 8, the code this switch itself uses for strings, as the
                                // target of the failed cast.
                                VariantHelper.VarTypeNullCastError(8);
                            }
                            break;
                        }
                    case 2:
                        // The boxed short must be unboxed as exactly short, then widened to int
                        // for IntToStr. Unboxing directly as int would throw InvalidCastException.
                        Result = Elrevia.Vcl.SysUtils.Unit.IntToStr((int)((short)obj2));
                        break;
                    case 3:
                        Result = Elrevia.Vcl.SysUtils.Unit.IntToStr((int)obj2);
                        break;
                    case 4:
                        // The float is widened to the FloatToStr parameter type, so the text
                        // follows that formatter's rules rather than float.ToString.
                        Result = Elrevia.Vcl.SysUtils.Unit.FloatToStr((float)obj2);
                        break;
                    case 5:
                        Result = Elrevia.Vcl.SysUtils.Unit.FloatToStr((double)obj2);
                        break;
                    case 6:
                        Result = Elrevia.Vcl.SysUtils.Unit.CurrToStr((Elrevia.Delphi.System.Currency)obj2);
                        break;
                    case 7:
                        Result = Elrevia.Vcl.SysUtils.Unit.DateTimeToStr((Elrevia.Delphi.System.TDateTime)obj2);
                        break;
                    case 8:
                        // A type mismatch here makes 'as' give null rather than throw, so this
                        // branch cannot reach the catch block.
                        Result = obj2 as string;
                        break;
                    case 11:
                        // Passing true asks BoolToStr for the word form rather than a numeric one.
                        // The rule switch below then only adjusts its case.
                        Result = Elrevia.Vcl.SysUtils.Unit.BoolToStr((bool)obj2, true);
                        switch (BooleanToStringRule)
                        {
                            case TBooleanToStringRule.bsrAsIs:
                                break;
                            case TBooleanToStringRule.bsrLower:
                                Result = Elrevia.Vcl.SysUtils.Unit.LowerCase(Result);
                                break;
                            case TBooleanToStringRule.bsrUpper:
                                Result = Elrevia.Vcl.SysUtils.Unit.UpperCase(Result);
                                break;
                        }
                        break;
                    case 12:
                        // Code 12 is handed to Convert.ToString, which uses the object's
                        // IConvertible or ToString implementation, whatever its runtime type.
                        Result = Convert.ToString(AObject);
                        break;
                    case 14:
                        {
                            decimal decimalResult = (decimal)obj2;
                            // decimal.ToString without arguments formats with the current culture,
                            // so the decimal separator depends on the thread's culture settings.
                            Result = decimalResult.ToString();
                            break;
                        }
                    case 16:
                        Result = Elrevia.Vcl.SysUtils.Unit.IntToStr((int)((sbyte)obj2));
                        break;
                    case 17:
                        // Byte, ushort and uint values are widened to uint so that UIntToStr
                        // formats them without a sign.
                        Result = Elrevia.Vcl.SysUtils.Unit.UIntToStr((uint)((byte)obj2));
                        break;
                    case 18:
                        Result = Elrevia.Vcl.SysUtils.Unit.UIntToStr((uint)((ushort)obj2));
                        break;
                    case 19:
                        Result = Elrevia.Vcl.SysUtils.Unit.UIntToStr((uint)obj2);
                        break;
                    case 20:
                        // The long is formatted through the Int64 overload of IntToStr, so values
                        // outside the int range keep all their digits.
                        Result = Elrevia.Vcl.SysUtils.Unit.IntToStr((long)obj2);
                        break;
                    case 21:
                        Result = Elrevia.Vcl.SysUtils.Unit.UIntToStr((ulong)obj2);
                        break;
                    case 22:
                        // A single char becomes a one-character string.
                        Result = Elrevia.Delphi.System.Unit.CharToStr((char)obj2);
                        break;
                    case 23:
                        // The boxed DateTime is first converted to TDateTime, so it is formatted
                        // exactly like a code 7 value.
                        Result = Elrevia.Vcl.SysUtils.Unit.DateTimeToStr((Elrevia.Delphi.System.TDateTime)(DateTime)obj2);
                        break;
                    case 0:
                        break;  // empty string 
                    default:
                        // Any code not listed, including negative or unknown ones, falls back to
                        // Convert.ToString of the raw object.
                        Result = Convert.ToString(AObject);
                        break;
                }
            }
            catch (Exception anon)
            {
                // The caught exception is published as the current exception object while the
                // handler runs, and it is reset afterwards. If the handler returns instead of
                // throwing, the method returns whatever Result already held.
                Elrevia.Delphi.System.Unit.FExceptObject = anon;
                // Passes the source code and 8, the string target code, so the handler can report
                // which conversion failed.
                UnhandledConversionException(anon, VariantGetType(AObject), 8);
                Elrevia.Delphi.System.Unit.FExceptObject = null;
            }
            return Result;
        }

        /// <summary>
        /// Maps a variant to a bool. Every numeric code is tested against zero, so -3 and 0.5 give
        /// true and 0 gives false. String and char values go to StringToBoolean, and failures are
        /// reported with target code 11.
        /// </summary>
        internal static bool ToBoolean([System.Runtime.InteropServices.In] object AObject)
        {
            bool Result = false;
            try
            {
                switch (VariantGetType(AObject))
                {
                    case 1:
                        {
                            if (NullStrictConvert)
                            {
                                // Passes 11, the code this switch uses for bool, as the failed
                                // cast target.
                                VariantHelper.VarTypeNullCastError(11);
                            }
                            break;
                        }
                    case 2:
                        Result = (short)AObject != 0;
                        break;
                    case 3:
                        Result = (int)AObject != 0;
                        break;
                    case 4:
                        Result = (float)AObject != 0F;
                        break;
                    case 5:
                        // The float zero literal is widened to double, so this is the same test as
                        // comparing with 0.0. NaN compares unequal to it and gives true.
                        Result = (double)AObject != 0F;
                        break;
                    case 6:
                        // Currency and TDateTime are compared against their own zero values, so a
                        // date or currency amount of exactly 0 gives false.
                        Result = (Currency)AObject != (Currency)0;
                        break;
                    case 7:
                        Result = (TDateTime)AObject != (TDateTime)0;
                        break;
                    case 8:
                        // The string is parsed by StringToBoolean. If the object is not actually a
                        // string, 'as' passes null to it.
                        Result = VariantHelper.StringToBoolean(AObject as string);
                        break;
                    case 11:
                        Result = (bool)AObject;
                        break;
                    case 12:
                        // Code 12 and unknown codes rely on Convert.ToBoolean, which throws for
                        // types that cannot be converted. That exception goes to the catch block.
                        Result = Convert.ToBoolean(AObject);
                        break;
                    case 14:
                        {
                            // Decimal equality ignores scale, so 0.00m also counts as zero and
                            // gives false.
                            Result = (decimal)AObject != 0.0m;
                            break;
                        }
                    case 16:
                        Result = (sbyte)AObject != 0;
                        break;
                    case 17:
                        Result = (byte)AObject != 0;
                        break;
                    case 18:
                        Result = (ushort)AObject != 0;
                        break;
                    case 19:
                        Result = (uint)AObject != 0;
                        break;
                    case 20:
                        Result = (long)AObject != 0;
                        break;
                    case 21:
                        Result = (ulong)AObject != 0;
                        break;
                    case 22:
                        {
                            // The char becomes a one-character string, so '1' or 'T' is parsed by
                            // the same rules that StringToBoolean applies to strings.
                            Result = VariantHelper.StringToBoolean(Elrevia.Delphi.System.Unit.CharToStr((char)AObject));
                            break;
                        }
                    case 23:
                        {
                            DateTime dt = (DateTime)AObject;
                            // A DateTime counts as true unless its OLE Automation date value is
                            // exactly 0.
                            Result = dt.ToOADate() != 0F;
                            break;
                        }
                    case 0:
                        break;
                    default:
                        Result = Convert.ToBoolean(AObject);
                        break;
                }
            }
            catch (Exception anon)
            {
                Elrevia.Delphi.System.Unit.FExceptObject = anon;
                // Reports the source code and 11, the bool target code, to the shared handler.
                UnhandledConversionException(anon, VariantGetType(AObject), 11);
                Elrevia.Delphi.System.Unit.FExceptObject = null;
            }
            return Result;
        }

        /// <summary>
        /// Maps a variant to decimal. Integral codes widen exactly, floating codes use explicit
        /// casts that can overflow, and strings go to StringToDecimal. Failures are reported with
        /// target code 14.
        /// </summary>
        internal static decimal ToDecimal([System.Runtime.InteropServices.In] object AObject)
        {
            decimal Result = (decimal)0;
            try
            {
                switch (VariantGetType(AObject))
                {
                    case 1:
                        {
                            if (NullStrictConvert)
                            {
                                VariantHelper.VarTypeNullCastError(14);
                            }
                            break;
                        }
                    case 2:
                        // Implicit conversions from every integral type to decimal are exact. For
                        // example, ulong 18446744073709551615 keeps all of its digits.
                        Result = (short)AObject;
                        break;
                    case 3:
                        Result = (int)AObject;
                        break;
                    case 4:
                        // An explicit float-to-decimal cast throws OverflowException for NaN,
                        // infinity or magnitudes beyond decimal's range. The catch block then
                        // reports target 14.
                        Result = (decimal)(float)AObject;
                        break;
                    case 5:
                        Result = (decimal)(double)AObject;
                        break;
                    case 6:
                        Result = (decimal)(Currency)AObject;
                        break;
                    case 7:
                        // The TDateTime is turned into its underlying double, which is then
                        // converted to decimal. A date therefore becomes its day-count number,
                        // fraction included.
                        Result = (decimal)(double)(TDateTime)AObject;
                        break;
                    case 8:
                        Result = VariantHelper.StringToDecimal(AObject as string);
                        break;
                    case 11:
                        // The value comes from BooleanAsInteger rather than a fixed 1, so true
                        // converts to whatever ordinal that method returns.
                        Result = (decimal)BooleanAsInteger((bool)AObject);
                        break;
                    case 12:
                        // Code 12 and unknown codes go to Convert.ToDecimal, which throws
                        // InvalidCastException or FormatException when the value cannot be turned
                        // into a decimal.
                        Result = Convert.ToDecimal(AObject);
                        break;
                    case 14:
                        Result = (decimal)AObject;
                        break;
                    case 16:
                        Result = (sbyte)AObject;
                        break;
                    case 17:
                        Result = (byte)AObject;
                        break;
                    case 18:
                        Result = (ushort)AObject;
                        break;
                    case 19:
                        Result = (uint)AObject;
                        break;
                    case 20:
                        Result = (long)AObject;
                        break;
                    case 21:
                        Result = (ulong)AObject;
                        break;
                    case 22:
                        {
                            // The character is parsed as a one-character string, so '5' goes to
                            // StringToDecimal as the string "5".
                            Result = VariantHelper.StringToDecimal(Elrevia.Delphi.System.Unit.CharToStr((char)AObject));
                            break;
                        }
                    case 23:
                        {
                            DateTime dt = (DateTime)AObject;
                            // The DateTime is turned into its OLE Automation double, which is then
                            // cast to decimal.
                            Result = (decimal)dt.ToOADate();
                            break;
                        }
                    case 0:
                        break;
                    default:
                        Result = Convert.ToDecimal(AObject);
                        break;
                }
            }
            catch (Exception anon)
            {
                Elrevia.Delphi.System.Unit.FExceptObject = anon;
                // Reports the source code and 14, the decimal target code.
                UnhandledConversionException(anon, VariantGetType(AObject), 14);
                Elrevia.Delphi.System.Unit.FExceptObject = null;
            }
            return Result;
        }

        /// <summary>
        /// Gets an int from ToInt32 and narrows it only after a range check, so a value outside
        /// -128 to 127 raises an overflow error instead of wrapping around.
        /// </summary>
        internal static sbyte ToSByte([System.Runtime.InteropServices.In] object AObject)
        {
            sbyte Result;
            try
            {
                int intResult = VariantHelper.ToInt32(AObject);
                // Shifting by -128 maps the valid range onto 0 to 255, so one unsigned compare
                // checks both ends. For example, -128 becomes 0, 127 becomes 255, 128 becomes 256
                // (rejected), and -129 becomes -1, which as uint is 4294967295 (rejected).
                if ((uint)(intResult - sbyte.MinValue) > byte.MaxValue)
                {
                    // The overflow error is thrown inside the try block, so it is caught below and
                    // reported with target code 16, like any error from ToInt32.
                    throw (Exception)Elrevia.Delphi.System.Unit.CreateOverflowError();
                }
                Result = (sbyte)intResult;
            }
            catch (Exception anon)
            {
                Elrevia.Delphi.System.Unit.FExceptObject = anon;
                UnhandledConversionException(anon, VariantGetType(AObject), 16);
                // Result has no initializer in this method, so the catch path must assign it
                // before the return. If the handler returns, the method yields 0.
                Result = default(sbyte);
                Elrevia.Delphi.System.Unit.FExceptObject = null;
            }
            return Result;
        }

        /// <summary>
        /// Gets a uint from ToUInt32, which already rejects negative values, so only the upper
        /// bound is checked here. For example, 255 passes and 300 overflows.
        /// </summary>
        internal static byte ToByte([System.Runtime.InteropServices.In] object AObject)
        {
            byte Result;
            try
            {
                uint uintResult = VariantHelper.ToUInt32(AObject);
                if (uintResult > byte.MaxValue)
                {
                    throw (Exception)Elrevia.Delphi.System.Unit.CreateOverflowError();
                }
                Result = (byte)uintResult;
            }
            catch (Exception anon)
            {
                Elrevia.Delphi.System.Unit.FExceptObject = anon;
                // Reports the source code and 17, the byte target code.
                UnhandledConversionException(anon, VariantGetType(AObject), 17);
                Result = default(byte);
                Elrevia.Delphi.System.Unit.FExceptObject = null;
            }
            return Result;
        }

        /// <summary>
        /// Same pattern as ToByte with a 16-bit limit: 65535 passes and 65536 raises an overflow
        /// error.
        /// </summary>
        internal static ushort ToUInt16([System.Runtime.InteropServices.In] object AObject)
        {
            ushort Result;
            try
            {
                uint uintResult = VariantHelper.ToUInt32(AObject);
                if (uintResult > ushort.MaxValue)
                {
                    throw (Exception)Elrevia.Delphi.System.Unit.CreateOverflowError();
                }
                Result = (ushort)uintResult;
            }
            catch (Exception anon)
            {
                Elrevia.Delphi.System.Unit.FExceptObject = anon;
                // Reports the source code and 18, the ushort target code.
                UnhandledConversionException(anon, VariantGetType(AObject), 18);
                Result = default(ushort);
                Elrevia.Delphi.System.Unit.FExceptObject = null;
            }
            return Result;
        }

        /// <summary>
        /// Maps a variant to uint. Signed sources are checked for negative values, floating and
        /// date sources are rounded to long and then range-checked, and strings go to
        /// StringToUInt32. Failures are reported with target code 19.
        /// </summary>
        internal static uint ToUInt32([System.Runtime.InteropServices.In] object AObject)
        {
            uint Result = 0;
            try
            {
                object obj2 = AObject;
                switch (VariantGetType(AObject))
                {
                    case 1:
                        {
                            if (NullStrictConvert)
                            {
                                VariantHelper.VarTypeNullCastError(19);
                            }
                            break;
                        }
                    case 2:
                        {
                            short intValue = (short)obj2;
                            // Negative values are rejected before the cast. Without this check,
                            // (uint)(-1) would silently become 4294967295.
                            if (intValue < 0)
                            {
                                throw (Exception)Elrevia.Delphi.System.Unit.CreateOverflowError();
                            }
                            Result = (uint)intValue;
                            break;
                        }
                    case 3:
                        {
                            int intValue = (int)obj2;
                            if (intValue < 0)
                            {
                                throw (Exception)Elrevia.Delphi.System.Unit.CreateOverflowError();
                            }
                            Result = (uint)intValue;
                            break;
                        }
                    case 4:
                        {
                            // Math.Round rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
                            // The checked cast turns NaN, infinity or values beyond long's range
                            // into OverflowException.
                            long int64Value = checked((long)System.Math.Round((double)(float)AObject));
                            // Casting to ulong makes any negative long huge, so one compare
                            // rejects both ends. For example, -1 becomes 18446744073709551615,
                            // which is above 4294967295, while 4294967295 itself passes.
                            if ((ulong)int64Value > uint.MaxValue)
                            {
                                throw (Exception)Elrevia.Delphi.System.Unit.CreateOverflowError();
                            }
                            Result = (uint)int64Value;
                            break;
                        }
                    case 5:
                        {
                            long int64Value = checked((long)System.Math.Round((double)AObject));
                            if ((ulong)int64Value > uint.MaxValue)
                            {
                                throw (Exception)Elrevia.Delphi.System.Unit.CreateOverflowError();
                            }
                            Result = (uint)int64Value;
                            break;
                        }
                    case 6:
                        {
                            // Currency.op_Round gives a long, which goes through the same single
                            // unsigned range check as the floating cases.
                            long int64Value = Currency.op_Round((Currency)obj2);
                            if ((ulong)int64Value > uint.MaxValue)
                            {
                                throw (Exception)Elrevia.Delphi.System.Unit.CreateOverflowError();
                            }
                            Result = (uint)int64Value;
                            break;
                        }
                    case 7:
                        {
                            // The TDateTime is rounded to a whole long day value, then
                            // range-checked as above, so a negative date raises an overflow error.
                            long int64Value = TDateTime.op_Round((TDateTime)obj2);
                            if ((ulong)int64Value > uint.MaxValue)
                            {
                                throw (Exception)Elrevia.Delphi.System.Unit.CreateOverflowError();
                            }
                            Result = (uint)int64Value;
                            break;
                        }
                    case 8:
                        // The string is parsed by StringToUInt32. A non-string object reaches it
                        // as null through 'as'.
                        Result = VariantHelper.StringToUInt32(AObject as string);
                        break;
                    case 11:
                        {
                            // Math.Abs makes BooleanAsInteger's result non-negative, so an ordinal
                            // of -1 becomes 1 before the cast to uint.
                            int int32Value = System.Math.Abs(BooleanAsInteger((bool)AObject));
                            if (int32Value < 0)
                            {
                                throw (Exception)Elrevia.Delphi.System.Unit.CreateOverflowError();
                            }
                            Result = (uint)int32Value;
                            break;
                        }
                    case 12:
                        // Code 12 and unknown codes rely on Convert.ToUInt32, which throws
                        // OverflowException for negative or too-large numeric values.
                        Result = Convert.ToUInt32(AObject);
                        break;
                    case 14:
                        // decimal.ToUInt32 truncates toward zero and throws OverflowException
                        // outside the uint range. For example, 3.9m gives 3 and -1m overflows.
                        Result = decimal.ToUInt32((decimal)obj2);
                        break;
                    case 16:
                        {
                            sbyte intValue = (sbyte)obj2;
                            if (intValue < 0)
                            {
                                throw (Exception)Elrevia.Delphi.System.Unit.CreateOverflowError();
                            }
                            Result = (uint)intValue;
                            break;
                        }
                    case 17:
                        // Byte, ushort and uint values widen to uint without any check because
                        // they always fit.
                        Result = (byte)obj2;
                        break;
                    case 18:
                        Result = (ushort)obj2;
                        break;
                    case 19:
                        Result = (uint)obj2;
                        break;
                    case 20:
                        {
                            long int64Value = (long)obj2;
                            // The ulong reinterpretation rejects both negative longs and those
                            // above 4294967295 in a single comparison.
                            if ((ulong)int64Value > uint.MaxValue)
                            {
                                throw (Exception)Elrevia.Delphi.System.Unit.CreateOverflowError();
                            }
                            Result = (uint)int64Value;
                            break;
                        }
                    case 21:
                        // Convert.ToUInt32 throws OverflowException for any ulong above
                        // 4294967295, and the catch block reports it with target 19.
                        Result = Convert.ToUInt32((ulong)obj2);
                        break;
                    case 22:
                        // The character is parsed as a one-character string by the same routine
                        // used for string variants.
                        Result = VariantHelper.StringToUInt32(Elrevia.Delphi.System.Unit.CharToStr((char)obj2));
                        break;
                    case 23:
                        {
                            // The DateTime is turned into its OLE Automation double, rounded half
                            // to even and range-checked, just like code 5.
                            long int64Value = checked((long)System.Math.Round(((DateTime)obj2).ToOADate()));
                            if ((ulong)int64Value > uint.MaxValue)
                            {
                                throw (Exception)Elrevia.Delphi.System.Unit.CreateOverflowError();
                            }
                            Result = (uint)int64Value;
                            break;
                        }
                    case 0:
                        break;
                    default:
                        Result = Convert.ToUInt32(AObject);
                        break;
                }
            }
            catch (Exception anon)
            {
                Elrevia.Delphi.System.Unit.FExceptObject = anon;
                // Reports the source code and 19, the uint target code.
                UnhandledConversionException(anon, VariantGetType(AObject), 19);
                Elrevia.Delphi.System.Unit.FExceptObject = null;
            }
            return Result;
        }

        /// <summary>
        /// Maps a variant to long. Integral codes widen, floating and date codes round, strings go
        /// to StringToInt64, and ulong values are range-checked by Convert. Failures are reported
        /// with target code 20.
        /// </summary>
        internal static long ToInt64([System.Runtime.InteropServices.In] object AObject)
        {
            long Result = 0;
            try
            {
                object obj2 = AObject;
                switch (VariantGetType(AObject))
                {
                    case 1:
                        {
                            if (NullStrictConvert)
                            {
                                VariantHelper.VarTypeNullCastError(20);
                            }
                            break;
                        }
                    case 2:
                        Result = (short)obj2;
                        break;
                    case 3:
                        Result = (int)obj2;
                        break;
                    case 4:
                        // Banker's rounding applies here too, so -2.5 gives -2. The checked cast
                        // throws OverflowException for NaN, infinity or values out of range.
                        Result = checked((long)System.Math.Round((double)(float)AObject));
                        break;
                    case 5:
                        Result = checked((long)System.Math.Round((double)AObject));
                        break;
                    case 6:
                        // Currency.op_Round and TDateTime.op_Round return a long directly, so no
                        // extra range check is needed.
                        Result = Currency.op_Round((Currency)obj2);
                        break;
                    case 7:
                        Result = TDateTime.op_Round((TDateTime)obj2);
                        break;
                    case 8:
                        Result = VariantHelper.StringToInt64(AObject as string);
                        break;
                    case 11:
                        // Unlike the unsigned conversions, BooleanAsInteger's sign is kept, so a
                        // negative ordinal stays negative.
                        Result = BooleanAsInteger((bool)AObject);
                        break;
                    case 12:
                        Result = Convert.ToInt64(AObject);
                        break;
                    case 14:
                        // decimal.ToInt64 truncates toward zero, so 2.7m gives 2 and -2.7m gives
                        // -2. Values beyond long's range raise OverflowException.
                        Result = decimal.ToInt64((decimal)obj2);
                        break;
                    case 16:
                        Result = (sbyte)obj2;
                        break;
                    case 17:
                        Result = (byte)obj2;
                        break;
                    case 18:
                        Result = (ushort)obj2;
                        break;
                    case 19:
                        Result = (uint)obj2;
                        break;
                    case 20:
                        Result = (long)obj2;
                        break;
                    case 21:
                        // Convert.ToInt64 throws OverflowException for a ulong above
                        // long.MaxValue, such as 9223372036854775808.
                        Result = Convert.ToInt64((ulong)obj2);
                        break;
                    case 22:
                        Result = VariantHelper.StringToInt64(Elrevia.Delphi.System.Unit.CharToStr((char)obj2));
                        break;
                    case 23:
                        // The DateTime is turned into its OLE Automation double and then rounded
                        // half to even, with overflow checking.
                        Result = checked((long)System.Math.Round(((DateTime)obj2).ToOADate()));
                        break;
                    case 0:
                        break;
                    default:
                        Result = Convert.ToInt64(AObject);
                        break;
                }
            }
            catch (Exception anon)
            {
                Elrevia.Delphi.System.Unit.FExceptObject = anon;
                // Reports the source code and 20, the long target code.
                UnhandledConversionException(anon, VariantGetType(AObject), 20);
                Elrevia.Delphi.System.Unit.FExceptObject = null;
            }
            return Result;
        }

        /// <summary>
        /// Maps a variant to ulong. Signed sources go through Convert, which refuses negative
        /// values, floating, currency and date values are handed to RoundToUInt64, and strings go
        /// to StringToUInt64. Failures are reported with target code 21.
        /// </summary>
        internal static ulong ToUInt64([System.Runtime.InteropServices.In] object AObject)
        {
            ulong Result = 0;
            try
            {
                object obj2 = AObject;
                switch (VariantGetType(AObject))
                {
                    case 1:
                        {
                            if (NullStrictConvert)
                            {
                                VariantHelper.VarTypeNullCastError(21);
                            }
                            break;
                        }
                    case 2:
                        // Convert.ToUInt64 throws OverflowException for a negative source, so -1
                        // fails while 5 gives 5.
                        Result = Convert.ToUInt64((short)obj2);
                        break;
                    case 3:
                        Result = Convert.ToUInt64((int)obj2);
                        break;
                    case 4:
                        // Rounding and range handling for floating values are left entirely to
                        // RoundToUInt64.
                        Result = RoundToUInt64((float)obj2);
                        break;
                    case 5:
                        Result = RoundToUInt64((double)obj2);
                        break;
                    case 6:
                        // Currency and TDateTime are first turned into double, then rounded by
                        // RoundToUInt64.
                        Result = RoundToUInt64((double)(Currency)obj2);
                        break;
                    case 7:
                        Result = RoundToUInt64((double)(TDateTime)obj2);
                        break;
                    case 8:
                        Result = VariantHelper.StringToUInt64(obj2 as string);
                        break;
                    case 11:
                        {
                            // Math.Abs turns a BooleanAsInteger result of -1 into 1 before it is
                            // stored as ulong.
                            long int64Value = System.Math.Abs(BooleanAsInteger((bool)obj2));
                            if ((ulong)int64Value > decimal.ToUInt64((decimal)long.MaxValue))
                            {
                                throw (Exception)Elrevia.Delphi.System.Unit.CreateOverflowError();
                            }
                            Result = (ulong)int64Value;
                            break;
                        }
                    case 12:
                        Result = Convert.ToUInt64(AObject);
                        break;
                    case 14:
                        // decimal.ToUInt64 truncates toward zero and throws OverflowException for
                        // negative values, so -0.5m gives 0 but -1m fails.
                        Result = decimal.ToUInt64((decimal)obj2);
                        break;
                    case 16:
                        Result = Convert.ToUInt64((sbyte)obj2);
                        break;
                    case 17:
                        // Byte, ushort and uint values widen to ulong without any check.
                        Result = (byte)obj2;
                        break;
                    case 18:
                        Result = (ushort)obj2;
                        break;
                    case 19:
                        Result = (uint)obj2;
                        break;
                    case 20:
                        // Convert.ToUInt64 rejects a negative long with OverflowException, while
                        // any non-negative long fits.
                        Result = Convert.ToUInt64((long)obj2);
                        break;
                    case 21:
                        Result = (ulong)obj2;
                        break;
                    case 22:
                        Result = VariantHelper.StringToUInt64(Elrevia.Delphi.System.Unit.CharToStr((char)obj2));
                        break;
                    case 23:
                        {
                            DateTime dt = (DateTime)obj2;
                            // The OLE Automation double of the DateTime is rounded by
                            // RoundToUInt64, just like code 5.
                            Result = RoundToUInt64(dt.ToOADate());
                            break;
                        }
                    case 0:
                        break;
                    default:
                        Result = Convert.ToUInt64(AObject);
                        break;
                }
            }
            catch (Exception anon)
            {
                Elrevia.Delphi.System.Unit.FExceptObject = anon;
                // Reports the source code and 21, the ulong target code.
                UnhandledConversionException(anon, VariantGetType(AObject), 21);
                Elrevia.Delphi.System.Unit.FExceptObject = null;
            }
            return Result;
        }

        /// <summary>
        /// A boxed char is returned directly. Any other value is converted through ToString and its
        /// first character is taken, so int 123 gives "123" and then '1'. ToString's errors and
        /// null handling apply here.
        /// </summary>
        internal static char ToChar([System.Runtime.InteropServices.In] object AObject)
        {
            if (AObject is char charObj)
            {
                return charObj;
            }
            string sResult = VariantHelper.ToString(AObject);
            // An empty string, or null from a lenient null branch, an empty variant or a
            // string-coded non-string, maps to the character '\0'.
            if (string.IsNullOrEmpty(sResult))
            {
                return '\0';
            }
            // Takes index 0, the first character of the formatted text.
            return sResult[1 - 1];
        }

        /// <summary>
        /// Maps a variant to Currency, with integral codes widened first, floating and date codes
        /// cast through double, and strings parsed by StringToCurrency. Failures are reported with
        /// target code 6.
        /// </summary>
        internal static Currency ToCurrency([System.Runtime.InteropServices.In] object AObject)
        {
            Currency Result = (Currency)0;
            try
            {
                object obj2 = AObject;
                switch (VariantGetType(AObject))
                {
                    case 0:
                        break;
                    case 1:
                        {
                            if (NullStrictConvert)
                            {
                                // Passes 6, the code this switch uses for Currency, as the failed
                                // cast target.
                                VariantHelper.VarTypeNullCastError(6);
                            }
                            break;
                        }
                    case 2:
                        // Small integral types are widened to int before the Currency conversion,
                        // so each one uses the same int conversion.
                        Result = (Currency)(int)(short)obj2;
                        break;
                    case 3:
                        Result = (Currency)(int)obj2;
                        break;
                    case 4:
                        // The float is widened to double first, so it goes through the same
                        // conversion as code 5.
                        Result = (Currency)(double)(float)obj2;
                        break;
                    case 5:
                        Result = (Currency)(double)obj2;
                        break;
                    case 6:
                        Result = (Currency)obj2;
                        break;
                    case 7:
                        Result = (Currency)(double)(TDateTime)obj2;
                        break;
                    case 8:
                        Result = VariantHelper.StringToCurrency(obj2 as string);
                        break;
                    case 11:
                        // The result of BooleanAsInteger, not a fixed 1, becomes the currency
                        // amount.
                        Result = (Currency)BooleanAsInteger((bool)obj2);
                        break;
                    case 12:
                        // Code 12 goes through Convert.ToDecimal and then the decimal-to-Currency
                        // conversion, the same path as unknown codes.
                        Result = (Currency)Convert.ToDecimal(AObject);
                        break;
                    case 14:
                        Result = (Currency)(decimal)obj2;
                        break;
                    case 16:
                        Result = (Currency)(int)(sbyte)obj2;
                        break;
                    case 17:
                        Result = (Currency)(int)(byte)obj2;
                        break;
                    case 18:
                        Result = (Currency)(int)(ushort)obj2;
                        break;
                    case 19:
                        // The uint is widened to long rather than int, so 4000000000 keeps its
                        // value instead of becoming negative.
                        Result = (Currency)(long)(uint)obj2;
                        break;
                    case 20:
                        Result = (Currency)(long)obj2;
                        break;
                    case 21:
                        {
                            // Converting ulong to double loses precision above 2^53. For example,
                            // 9007199254740993 becomes 9007199254740992 before the Currency cast.
                            double doubleValue = (double)(ulong)obj2;
                            if (double.IsInfinity(doubleValue) || double.IsNaN(doubleValue))
                            {
                                throw new OverflowException();
                            }
                            Result = (Currency)doubleValue;
                            break;
                        }
                    case 22:
                        Result = VariantHelper.StringToCurrency(Elrevia.Delphi.System.Unit.CharToStr((char)obj2));
                        break;
                    case 23:
                        {
                            DateTime dt = (DateTime)obj2;
                            // The DateTime becomes its OLE Automation double, so the currency
                            // amount equals that day-count number.
                            Result = (Currency)dt.ToOADate();
                            break;
                        }
                    default:
                        // Unknown codes are converted with Convert.ToDecimal first, which throws
                        // for values that have no decimal form.
                        Result = (Currency)Convert.ToDecimal(AObject);
                        break;
                }
            }
            catch (Exception anon)
            {
                Elrevia.Delphi.System.Unit.FExceptObject = anon;
                // Reports the source code and 6, the Currency target code.
                UnhandledConversionException(anon, VariantGetType(AObject), 6);
                Elrevia.Delphi.System.Unit.FExceptObject = null;
            }
            return Result;
        }

        /// <summary>
        /// Maps a variant to TDateTime by numeric value, so int 2 becomes TDateTime 2 and 1.5 keeps
        /// its fraction. Strings are parsed by StringToDateTime, DateTime values are converted, and
        /// failures are reported with target code 7.
        /// </summary>
        internal static TDateTime ToTDateTime([System.Runtime.InteropServices.In] object AObject)
        {
            TDateTime Result = (TDateTime)0;
            try
            {
                object obj2 = AObject;
                switch (VariantGetType(AObject))
                {
                    case 0:
                        break;
                    case 1:
                        {
                            if (NullStrictConvert)
                            {
                                VariantHelper.VarTypeNullCastError(5);
                            }
                            break;
                        }
                    case 2:
                        Result = (TDateTime)(int)(short)obj2;
                        break;
                    case 3:
                        Result = (TDateTime)(int)obj2;
                        break;
                    case 4:
                        Result = (TDateTime)(double)(float)obj2;
                        break;
                    case 5:
                        Result = (TDateTime)(double)obj2;
                        break;
                    case 6:
                        Result = (TDateTime)(double)(Currency)obj2;
                        break;
                    case 7:
                        Result = (TDateTime)obj2;
                        break;
                    case 8:
                        // The string is parsed by StringToDateTime and the result is converted to
                        // TDateTime. A non-string object arrives as null through 'as'.
                        Result = (TDateTime)VariantHelper.StringToDateTime(obj2 as string);
                        break;
                    case 11:
                        // BooleanAsInteger's ordinal becomes the date value, so true maps to
                        // whatever number that method returns.
                        Result = (TDateTime)BooleanAsInteger((bool)obj2);
                        break;
                    case 12:
                        Result = (TDateTime)Convert.ToDouble(AObject);
                        break;
                    case 14:
                        Result = (TDateTime)decimal.ToDouble((decimal)obj2);
                        break;
                    case 16:
                        Result = (TDateTime)(int)(sbyte)obj2;
                        break;
                    case 17:
                        Result = (TDateTime)(int)(byte)obj2;
                        break;
                    case 18:
                        Result = (TDateTime)(int)(ushort)obj2;
                        break;
                    case 19:
                        // The uint is widened to long, so values above int.MaxValue keep their
                        // magnitude.
                        Result = (TDateTime)(long)(uint)obj2;
                        break;
                    case 20:
                        Result = (TDateTime)(long)obj2;
                        break;
                    case 21:
                        {
                            // Same ulong-to-double precision loss as in ToCurrency: values above
                            // 2^53 are rounded to the nearest double.
                            double doubleValue = (double)(ulong)obj2;
                            if (double.IsInfinity(doubleValue) || double.IsNaN(doubleValue))
                            {
                                throw new OverflowException();
                            }
                            Result = (TDateTime)doubleValue;
                            break;
                        }
                    case 22:
                        Result = (TDateTime)VariantHelper.StringToDateTime(Elrevia.Delphi.System.Unit.CharToStr((char)obj2));
                        break;
                    case 23:
                        // The boxed DateTime is unboxed and converted with TDateTime's own
                        // conversion from DateTime.
                        Result = (TDateTime)(DateTime)obj2;
                        break;
                    default:
                        // Unknown codes go to Convert.ToDateTime, which throws
                        // InvalidCastException for types that have no date conversion. The catch
                        // block then reports target 7.
                        Result = (TDateTime)Convert.ToDateTime(AObject);
                        break;
                }
            }
            catch (Exception anon)
            {
                Elrevia.Delphi.System.Unit.FExceptObject = anon;
                // Reports the source code and 7 to the shared handler.
                UnhandledConversionException(anon, VariantGetType(AObject), 7);
                Elrevia.Delphi.System.Unit.FExceptObject = null;
            }
            return Result;
        }

        /// <summary>
        /// Accepts only a value whose type code is 8209 and returns it as a byte array. There is no
        /// catch here, so a wrong code ends in the cast error raised below.
        /// </summary>
        internal static byte[] ToBytes([System.Runtime.InteropServices.In] object AObject)
        {
            byte[] Result = null;
            if (VariantGetType(AObject) == 8209)
            {
                // 'as' returns null if the object is not really a byte array, even though the code
                // matched.
                Result = AObject as byte[];
            }
            else
            {
                // VarTypeCastError always throws, so the return statement is reached only on the
                // accepted path. The error names the actual code and 8209.
                VariantHelper.VarTypeCastError(VariantGetType(AObject), 8209);
            }
            return Result;
        }
    }
}
