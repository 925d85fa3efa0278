namespace Elrevia.Vcl.Variants {
    using System;
    using System.Globalization;
    using System.Reflection;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.SysUtils;

    /// <summary>
    /// The members the pieces of VariantHelper call and none of them declares: the variant type of a value,
    /// its name, the translation of failed conversions, operations and invocations into the Variants errors,
    /// conversion to a CLR type, and access to the elements of a variant array.
    /// </summary>
    public partial class VariantHelper {
        private const int VarArray = 0x2000;

        /// <summary>The Null variant.</summary>
        [return: Variant]
        public static object Null() {
            return Unit.Null();
        }

        /// <summary>The Unassigned (empty) variant.</summary>
        [return: Variant]
        public static object Unassigned() {
            return Unit.Unassigned();
        }

        /// <summary>The variant type (varXxx) of a value: that of its CLR type, varEmpty for nil.</summary>
        public static int VarType([In, Variant] object AValue) {
            return VariantGetType(AValue);
        }

        /// <summary>
        /// The variant type (varXxx) of a CLR type: by its TypeCode, Currency and TDateTime by name,
        /// arrays as varArray or'ed with the element's type, any other type varObject.
        /// </summary>
        public static int VarType([In] System.Type ASystemType) {
            if (ASystemType == null) {
                return VarEmpty;
            }
            if (ASystemType.IsArray) {
                return VarArray | VarType(ASystemType.GetElementType());
            }
            int result = Unit.CTypeCodeToVarTypeArray[(int)System.Type.GetTypeCode(ASystemType)];
            if (result == VarObject) {
                if (ASystemType.Equals(typeof(Currency))) {
                    result = VarCurrency;
                } else if (ASystemType.Equals(typeof(TDateTime))) {
                    result = VarDate;
                } else if (ASystemType.Equals(typeof(System.DBNull))) {
                    result = VarNull;
                }
            }
            return result;
        }

        /// <summary>The variant type of a value, arrays included (a byte array is varArray or varByte).</summary>
        internal static int VariantGetType([In, Variant] object AValue) {
            if (AValue == null) {
                return VarEmpty;
            }
            return VarType(AValue.GetType());
        }

        /// <summary>The variant type of a scalar value, as FindSimpleType sees it (arrays are objects).</summary>
        internal static int FindVarType([In, Variant] object AValue) {
            int result;
            FindSimpleType(AValue, out result);
            return result;
        }

        /// <summary>The name of a variant type, as the error messages show it.</summary>
        public static string VarTypeAsText(int AVarType) {
            string result;
            switch (AVarType & ~VarArray) {
                case VarEmpty: result = "Empty"; break;
                case VarNull: result = "Null"; break;
                case VarSmallint: result = "Smallint"; break;
                case VarInteger: result = "Integer"; break;
                case VarSingle: result = "Single"; break;
                case VarDouble: result = "Double"; break;
                case VarCurrency: result = "Currency"; break;
                case VarDate: result = "Date"; break;
                case VarString: result = "String"; break;
                case VarBoolean: result = "Boolean"; break;
                case VarObject: result = "Object"; break;
                case VarDecimal: result = "Decimal"; break;
                case VarShortInt: result = "ShortInt"; break;
                case VarByte: result = "Byte"; break;
                case VarWord: result = "Word"; break;
                case VarLongWord: result = "LongWord"; break;
                case VarInt64: result = "Int64"; break;
                case VarUInt64: result = "UInt64"; break;
                case VarChar: result = "Char"; break;
                case VarDateTime: result = "DateTime"; break;
                default: result = "$" + (AVarType & ~VarArray).ToString("X4"); break;
            }
            if ((AVarType & VarArray) != 0) {
                result = "Array " + result;
            }
            return result;
        }

        /// <summary>A failed conversion from ASourceType to ADestType: raised as the Variants error it stands for, else as is.</summary>
        internal static void UnhandledConversionException(System.Exception E, int ASourceType, int ADestType) {
            HandleExceptionTranslation(E, ASourceType, ADestType);
            ExceptionDispatchInfo.Capture(E).Throw();
        }

        /// <summary>
        /// A failed binary operation: a Variants error or an arithmetic error (overflow, division by zero) goes on
        /// as it is, anything else becomes "invalid operation" on the two operands' types.
        /// </summary>
        internal static void UnhandledOperationException(System.Exception E, string AOperation, [In, Variant] object ALeft, [In, Variant] object ARight) {
            if (E is TargetInvocationException && E.InnerException != null) {
                E = E.InnerException;
            }
            if (E is EVariantError || E is System.ArithmeticException) {
                ExceptionDispatchInfo.Capture(E).Throw();
            }
            VarInvalidOpError(AOperation, VariantGetType(ALeft), VariantGetType(ARight));
        }

        /// <summary>A failed unary operation, as the binary one.</summary>
        internal static void UnhandledOperationException(System.Exception E, string AOperation, [In, Variant] object AValue) {
            if (E is TargetInvocationException && E.InnerException != null) {
                E = E.InnerException;
            }
            if (E is EVariantError || E is System.ArithmeticException) {
                ExceptionDispatchInfo.Capture(E).Throw();
            }
            VarInvalidOpError(AOperation, VariantGetType(AValue));
        }

        /// <summary>
        /// A failed invocation of a type's method on variants: what the method itself raised goes on as it is;
        /// a call that could not be made becomes "invalid method" on the arguments' types.
        /// </summary>
        internal static void UnhandledInvokeException(System.Exception E, string AMethod, [In, Variant] object AValue, [In, Variant] object AParam) {
            if (E is TargetInvocationException && E.InnerException != null) {
                ExceptionDispatchInfo.Capture(E.InnerException).Throw();
            }
            VarInvalidInvokeError(AMethod, VariantGetType(AValue), VariantGetType(AParam));
        }

        internal static void UnhandledInvokeException(System.Exception E, string AMethod, [In, Variant] object AParam) {
            if (E is TargetInvocationException && E.InnerException != null) {
                ExceptionDispatchInfo.Capture(E.InnerException).Throw();
            }
            VarInvalidInvokeError(AMethod, VariantGetType(AParam));
        }

        public static void VarTypeCastOverflowError(int ASourceType) {
            throw EVariantError.CreateFmt(EVariantTypeCastOverflowError.MetaEVariantTypeCastOverflowError.EVariantTypeCastOverflowErrorClass, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.SysConst.Unit), "Elrevia.Vcl.SysConst:SVarTypeConvertOverflow1"), new object[] { VarTypeAsText(ASourceType) });
        }

        public static void VarTypeCastOverflowError(int ASourceType, int ADestType) {
            throw EVariantError.CreateFmt(EVariantTypeCastOverflowError.MetaEVariantTypeCastOverflowError.EVariantTypeCastOverflowErrorClass, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.SysConst.Unit), "Elrevia.Vcl.SysConst:SVarTypeConvertOverflow2"), new object[] { VarTypeAsText(ASourceType), VarTypeAsText(ADestType) });
        }

        public static void VarDivideByZeroError() {
            throw new System.DivideByZeroException(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.SysConst.Unit), "Elrevia.Vcl.SysConst:SDivByZero"));
        }

        /// <summary>
        /// AValue as a value of ASystemType: the variant types through the To* conversions, a value already of the
        /// type as it is, any other type through the type's own conversions when AUseTypeConversions is set.
        /// </summary>
        [return: Variant]
        internal static object CopyAsSystemType([In, Variant] object AValue, [In] System.Type ASystemType, bool AUseTypeConversions) {
            object result = null;
            switch (VarType(ASystemType)) {
                case VarEmpty: result = Unassigned(); break;
                case VarNull: result = ToDBNull(AValue); break;
                case VarSmallint: result = ToInt16(AValue); break;
                case VarInteger: result = ToInt32(AValue); break;
                case VarSingle: result = ToSingle(AValue); break;
                case VarDouble: result = ToDouble(AValue); break;
                case VarCurrency: result = ToCurrency(AValue); break;
                case VarDate: result = ToTDateTime(AValue); break;
                case VarString: result = ToString(AValue); break;
                case VarBoolean: result = ToBoolean(AValue); break;
                case VarDecimal: result = ToDecimal(AValue); break;
                case VarShortInt: result = ToSByte(AValue); break;
                case VarByte: result = ToByte(AValue); break;
                case VarWord: result = ToUInt16(AValue); break;
                case VarLongWord: result = ToUInt32(AValue); break;
                case VarInt64: result = ToInt64(AValue); break;
                case VarUInt64: result = ToUInt64(AValue); break;
                case VarChar: result = ToChar(AValue); break;
                case VarDateTime: result = ToDateTime(AValue); break;
                case VarArray | VarByte: result = ToBytes(AValue); break;
                default:
                    if (AValue == null || ASystemType.IsInstanceOfType(AValue)) {
                        result = AValue;
                    } else if (AUseTypeConversions) {
                        result = ConvertToType(AValue, ASystemType);
                    } else {
                        VarTypeCastError(VariantGetType(AValue), VarType(ASystemType));
                    }
                    break;
            }
            if (ASystemType.IsEnum && result != null) {
                result = System.Enum.ToObject(ASystemType, result);
            }
            return result;
        }

        /// <summary>An element of a variant array.</summary>
        [return: Variant]
        public static object get_Items([In, Variant] object AInstance, params int[] AIndices) {
            System.Array LArray = AInstance as System.Array;
            if (LArray == null) {
                VarInvalidArgError();
            }
            return LArray.GetValue(AIndices);
        }

        /// <summary>Sets an element of a variant array.</summary>
        public static void set_Items([In, Variant] object AInstance, int[] AIndices, [In, Variant] object AValue) {
            System.Array LArray = AInstance as System.Array;
            if (LArray == null) {
                VarInvalidArgError();
            }
            LArray.SetValue(CopyAsSystemType(AValue, LArray.GetType().GetElementType(), true), AIndices);
        }

        /// <summary>A string as a date: a date and/or time in the current culture, else a number of days.</summary>
        static System.DateTime StringToDateTime(string AValue) {
            System.DateTime Result;
            if (!System.DateTime.TryParse(AValue, CultureInfo.CurrentCulture, DateTimeStyles.None, out Result)) {
                Result = System.DateTime.FromOADate(StringToDouble(AValue));
            }
            return Result;
        }
    }
}
