namespace Elrevia.Vcl.Variants {
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.SysUtils;
    using System.Runtime.InteropServices;

    public partial class VariantHelper : TClassHelperBase {
        private const int VarEmpty = 0;
        private const int VarNull = 1;
        private const int VarSmallint = 2;
        private const int VarInteger = 3;
        private const int VarSingle = 4;
        private const int VarDouble = 5;
        private const int VarCurrency = 6;
        private const int VarDate = 7;
        private const int VarString = 8;
        private const int VarBoolean = 11;
        private const int VarObject = 12;
        private const int VarDecimal = 14;
        private const int VarShortInt = 16;
        private const int VarByte = 17;
        private const int VarWord = 18;
        private const int VarLongWord = 19;
        private const int VarInt64 = 20;
        private const int VarUInt64 = 21;
        private const int VarChar = 22;
        private const int VarDateTime = 23;

        internal static int LastCustomVarType;
        internal static System.Type[] CustomVarTypes;
        internal static TMultiReadExclusiveWriteSynchronizer CustomVarTypeLocker;
        public static bool NullStrictOperations;
        public static TNullCompareRule NullEqualityRule;
        public static TNullCompareRule NullMagnitudeRule;
        public static string NullAsStringValue;
        public static bool NullStrictConvert;
        public static TBooleanToStringRule BooleanToStringRule;
        public static int BooleanTrueAsOrdinalValue;

        /// <summary>
        /// Null yields TypeCode.Empty; any other value goes to Convert.GetTypeCode, which reports
        /// TypeCode.Object for values that do not implement IConvertible.
        /// </summary>
        internal static System.TypeCode FindTypeCode([In, Variant] object AValue) {
            if (AValue == null) {
                return System.TypeCode.Empty;
            } else {
                return System.Convert.GetTypeCode(AValue);
            }
        }

        /// <summary>
        /// Maps a value to a var type code through a table indexed by its TypeCode number, then
        /// maps that code to a simple type through a second table; AVarType receives the
        /// intermediate code.
        /// </summary>
        internal static TSimpleType FindSimpleType(
            [In, Variant] object AValue,
            out int AVarType
        ) {
            AVarType = Unit.CTypeCodeToVarTypeArray[(int)FindTypeCode(AValue)];
            // When the first table gives VarObject, Currency and TDateTime instances are re-tagged
            // with their own codes, so they reach their own simple types rather than the generic
            // object entry.
            if (AVarType == VarObject) {
                if (AValue is Currency) {
                    AVarType = VarCurrency;
                } else if (AValue is TDateTime) {
                    AVarType = VarDate;
                }
            }
            return Unit.CVarTypeToSimpleTypeArray[AVarType];
        }

        /// <summary>
        /// Classifies the left operand, then the right (C# evaluates arguments in order), and
        /// returns the CCoercionMatrix entry for that pair; both out codes are set before the
        /// lookup.
        /// </summary>
        internal static TSimpleType FindSimpleType(
            [In, Variant] object ALeft,
            [In, Variant] object ARight,
            out int LeftVarType,
            out int RightVarType
        ) {
            return Unit.CCoercionMatrix[(int)FindSimpleType(ALeft, out LeftVarType),
                    (int)FindSimpleType(ARight, out RightVarType)];
        }

        /// <summary>
        /// Null maps to typeof(object) so GetMethod and Equals never receive a null type; as a
        /// consequence a null argument only matches parameters typed object, and two nulls count as
        /// the same type in FindUnifiedType.
        /// </summary>
        internal static System.Type SafeGetType([In] object AInstance) {
            if (AInstance == null) {
                return typeof(object);
            } else {
                return AInstance.GetType();
            }
        }

        /// <summary>
            /// Converts AValue to type ANewType using a known type conversion, if it 
            /// exists.
        /// </summary>
        /// <param name="AValue">
            /// The reference to the object to be converted.
        /// </param>
        /// <param name="ANewType">
            /// The type to which the reference is being converted.
        /// </param>
        /// <returns>
            /// A reference to the temporary to which the conversion has been made.
        /// </returns>
        [return: Variant]
        internal static object ConvertToType(
            [In, Variant] object AValue,
            [In] System.Type ANewType
        ) {
            object result = null;
            System.Type TypeOfAValue = ANewType;
            // The names are tried in this order on ANewType, each as a public method taking one
            // argument of AValue's runtime type, and invoked with a null target.
            // Convert.ChangeType runs only when FindTypeInvoke returns false, which covers both
            // "no such method" and a found method whose exception UnhandledInvokeException
            // absorbed. Example: ConvertToType("7", typeof(int)) finds no such method on Int32
            // taking a string, so ChangeType yields 7.
            string[] MethodsToCall = new string[] { "FromObject", "op_Implicit", "op_Explicit" };
            object[] Arguments = new object[] { AValue };
            if (!FindTypeInvoke(TypeOfAValue, null, MethodsToCall, Arguments, out result)) {
                result = System.Convert.ChangeType(AValue, ANewType);
            }
            return result;
        }

        /// <summary>
        /// Sorts an exception into an overflow group, reported through VarTypeCastOverflowError, or
        /// a cast group, reported through VarTypeCastError, both given AType. Every path that
        /// returns yields true, and an exception matching no group is neither reported nor
        /// rethrown.
        /// </summary>
        internal static bool HandleExceptionTranslation(
            System.Exception E, [In] int AType
        ) {
            bool result = true;
            // DivideByZeroException is tested first because it derives from ArithmeticException,
            // which is in the cast group below and would otherwise claim it.
            if ((E is System.DivideByZeroException) ||
                (E is System.DivideByZeroException)) {
                throw E;
            } else if ((E is System.OverflowException) ||
                    (E is ERangeError) ||
                    (E is System.OverflowException) ||
                    (E is System.ArgumentOutOfRangeException) ||
                    (E is EVariantTypeCastOverflowError)) {
                VarTypeCastOverflowError(AType);
            } else if ((E is System.FormatException) ||
                    (E is System.ArithmeticException) ||
                    (E is System.InvalidCastException) ||
                    (E is EConvertError) ||
                    (E is System.ArgumentException) ||
                    (E is EVariantTypeCastError)) {
                VarTypeCastError(AType);
            } else if (E is System.Reflection.TargetInvocationException) {
                // Reflection wraps exceptions thrown by invoked methods in
                // TargetInvocationException, so recursing on the inner exception classifies the
                // real error; a null InnerException matches no group and gives true.
                result = HandleExceptionTranslation(
                        (E as System.Reflection.TargetInvocationException).InnerException,
                        AType);
            }
            return result;
        }

        /// <summary>
        /// Same classification and ordering as the single-type overload, with both operand type
        /// codes passed to the error helpers and through the recursion.
        /// </summary>
        internal static bool HandleExceptionTranslation(
            System.Exception E, [In] int AFirstType, [In] int ASecondType
        ) {
            bool result = true;
            if ((E is System.DivideByZeroException) ||
                (E is System.DivideByZeroException)) {
                throw E;
            } else if ((E is System.OverflowException) ||
                    (E is ERangeError) ||
                    (E is System.OverflowException) ||
                    (E is System.ArgumentOutOfRangeException) ||
                    (E is EVariantTypeCastOverflowError)) {
                VarTypeCastOverflowError(AFirstType, ASecondType);
            } else if ((E is System.FormatException) ||
                    (E is System.ArithmeticException) ||
                    (E is System.InvalidCastException) ||
                    (E is EConvertError) ||
                    (E is System.ArgumentException) ||
                    (E is EVariantTypeCastError)) {
                VarTypeCastError(AFirstType, ASecondType);
            } else if (E is System.Reflection.TargetInvocationException) {
                result = HandleExceptionTranslation(
                        (E as System.Reflection.TargetInvocationException).InnerException,
                        AFirstType, ASecondType);
            }
            return result;
        }

        /// <summary>
        /// Looks up a public method on AType by name and the runtime types of AParams, invokes it
        /// on AValue, and returns true with the result in AResult. It returns false when no name
        /// matches, or when a failed call is absorbed by UnhandledInvokeException.
        /// </summary>
        internal static bool FindTypeInvoke(
            [In] System.Type AType,
            [In, Variant] object AValue,
            [In] string[] ANames,
            [In] object[] AParams,
            [Variant] out object AResult
        ) {
            int i;
            System.Reflection.MethodInfo TypeMethod;

            bool retVal = false;
            AResult = null;
            // A null AParams counts as an empty list, so only parameterless methods can match.
            int cntParams = ((AParams != null) ? AParams.Length : 0);
            object[] realParams = new object[cntParams];
            System.Type[] realTypes = new System.Type[cntParams];
            // Argument types come from the runtime values, so overload choice follows what is
            // actually passed; null arguments are typed as object by SafeGetType.
            for (i = 0; i < cntParams; ++i) {
                realParams[i] = AParams[i];
                realTypes[i] = SafeGetType(realParams[i]);
            }
            TypeMethod = null;
            // Names are tried in the given order and the first with a matching signature wins;
            // GetMethod with a name and types searches public instance and static members.
            for (i = 0; i < (ANames != null ? ANames.Length : 0); ++i) {
                TypeMethod = AType.GetMethod(ANames[i], realTypes);
                if (TypeMethod != null) {
                    break;
                }
            }
            if (TypeMethod != null) {
                try
                {
                    // Invoke ignores the target for static methods, which is why ConvertToType can
                    // pass a null AValue.
                    AResult = TypeMethod.Invoke(AValue, realParams);
                    retVal = true;
                }
                catch (System.Exception E)
                {
                    // When there are arguments, the exception, method name, instance (if any) and
                    // first argument go to UnhandledInvokeException, and retVal stays false if
                    // that returns; a parameterless call rethrows the original exception
                    // unchanged.
                    if (cntParams > 0)
                    {
                        if (AValue != null)
                        {
                            UnhandledInvokeException(E, TypeMethod.Name, AValue, AParams[0]);
                        }
                        else
                        {
                            UnhandledInvokeException(E, TypeMethod.Name, AParams[0]);
                        }
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Searches AReference's runtime type but invokes on AValue, so where a method is found and
        /// which instance receives the call can differ.
        /// </summary>
        internal static bool FindAndInvoke(
            [In, Variant] object AReference,
            [In, Variant] object AValue,
            [In] string[] ANames,
            [In] object[] AParams,
            [Variant] out object AResult
        ) {
            return FindTypeInvoke(SafeGetType(AReference), AValue, ANames, AParams, out AResult);
        }

        /// <summary>
        /// Searches AReference's type but passes Unassigned() as the instance rather than
        /// AReference itself.
        /// </summary>
        internal static bool FindClassInvoke(
            [In, Variant] object AReference,
            [In] string[] ANames,
            [In] object[] AParams,
            [Variant] out object AResult
        ) {
            return FindAndInvoke(AReference, Unassigned(), ANames, AParams, out AResult);
        }

        /// <summary>
        /// Boolean form: AResult stays false when no method is found and otherwise is the invoked
        /// result passed through ToBoolean.
        /// </summary>
        internal static bool FindClassInvoke(
            [In, Variant] object AReference,
            [In] string[] ANames,
            [In] object[] AParams,
            out bool AResult
        ) {
            bool retVal;
            object tempResult;
            AResult = false;
            retVal = FindAndInvoke(AReference, Unassigned(), ANames, AParams, out tempResult);
            if (retVal) {
                AResult = ToBoolean(tempResult);
            }
            return retVal;
        }

        /// <summary>
        /// Uses AValue both for the type search and as the instance, so methods of the value's own
        /// type run on that value.
        /// </summary>
        internal static bool FindObjectInvoke(
            [In, Variant] object AValue,
            [In] string[] ANames,
            [In] object[] AParams,
            [Variant] out object AResult
        ) {
            return FindAndInvoke(AValue, AValue, ANames, AParams, out AResult);
        }

        /// <summary>
        /// Boolean form of the overload above, with the same false default and ToBoolean
        /// conversion.
        /// </summary>
        internal static bool FindObjectInvoke(
            [In, Variant] object AValue,
            [In] string[] ANames,
            [In] object[] AParams,
            out bool AResult
        ) {
            bool retVal;
            object tempResult;
            AResult = false;
            retVal = FindAndInvoke(AValue, AValue, ANames, AParams, out tempResult);
            if (retVal) {
                AResult = ToBoolean(tempResult);
            }
            return retVal;
        }

        /// <summary>
        /// Brings two operands to one common type, returning the converted pair and that type, or
        /// false with all outputs null when neither direction converts.
        /// </summary>
        internal static bool FindUnifiedType(
            [In, Variant] object ALeft,
            [In, Variant] object ARight,
            out System.Type AUnifiedType,
            [Variant] out object ANewLeft,
            [Variant] out object ANewRight
        ) {
            object TempLeft = ALeft;
            object TempRight = ARight;
            System.Type TypeOfLeft = SafeGetType(TempLeft);
            System.Type TypeOfRight = SafeGetType(TempRight);
            // Equal runtime types need no conversion; this includes two nulls, which both map to
            // typeof(object).
            if (TypeOfLeft.Equals(TypeOfRight)) {
                AUnifiedType = TypeOfLeft;
            } else {
                // The right value is converted to the left's type first. Example: 5 and "abc":
                // ChangeType("abc", int) throws FormatException, so the catch converts 5 to string
                // instead and the unified type is string, with "5" and "abc".
                try {
                    TempRight = ConvertToType(TempRight, TypeOfLeft);
                    AUnifiedType = TypeOfLeft;
                } catch (System.Exception) {
                    // Reached only when the first direction threw; the original right value is
                    // kept because TempRight was not reassigned.
                    try {
                        TempLeft = ConvertToType(TempLeft, TypeOfRight);
                        AUnifiedType = TypeOfRight;
                    } catch (System.Exception) {
                        // Both directions failed; the outputs are nulled so callers cannot use a
                        // half-converted pair.
                        TempLeft = null;
                        TempRight = null;
                        AUnifiedType = null;
                    }
                }
            }
            ANewLeft = TempLeft;
            ANewRight = TempRight;
            return (AUnifiedType != null);
        }

        internal static bool FindUnifiedCompare(
            [In, Variant] object ALeft, [In, Variant] object ARight, out TVariantRelationship ARelationship
        ) {
            // The default of vrNotEqual is what callers see whenever the method returns false.
            ARelationship = TVariantRelationship.vrNotEqual;
            bool retVal;
            int CompResult;
            System.Type AUnifiedType;
            object ANewLeft, ANewRight;
            // Requires successful unification and a left value implementing IComparable; a null
            // left never qualifies, even though two nulls unify.
            if (FindUnifiedType(ALeft, ARight, out AUnifiedType, out ANewLeft, out ANewRight) &&
                    ANewLeft is System.IComparable) {
                try {
                    // The sign of CompareTo picks the relationship. Example: 5 and "7" unify to
                    // int 5 and 7, CompareTo is negative, giving vrLessThan.
                    CompResult = (ANewLeft as System.IComparable).CompareTo(ANewRight);
                    if (CompResult < 0) {
                        ARelationship = TVariantRelationship.vrLessThan;
                    } else {
                        if (CompResult > 0) {
                            ARelationship = TVariantRelationship.vrGreaterThan;
                        } else {
                            ARelationship = TVariantRelationship.vrEqual;
                        }
                    }
                    retVal = true;
                } catch (System.Exception) {
                    retVal = false;
                }
            } else {
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Scans one operand's type for a two-parameter method named in ANames whose parameter on
        /// that side accepts that operand as is, converting the other operand to the other
        /// parameter's type; returns the method, with the converted value in AResult, or null.
        /// </summary>
        internal static System.Reflection.MethodInfo FindBinaryMethodCast(
            [In, Variant] object ALeft,
            [In, Variant] object ARight,
            bool AUseLeft,
            [In] string[] ANames,
            [Variant] out object AResult
        ) {
            System.Reflection.MethodInfo result = null;
            int i;
            System.Reflection.MethodInfo[] TypeMethods;
            int idx;
            AResult = null;
            // GetMethods returns the public instance and static methods of the type, inherited
            // ones included.
            if (AUseLeft) {
                TypeMethods = SafeGetType(ALeft).GetMethods();
            } else {
                TypeMethods = SafeGetType(ARight).GetMethods();
            }
            // Methods form the outer loop and names the inner one, so the first fitting method in
            // GetMethods order wins regardless of ANames order, and reflection does not guarantee
            // that order.
            for (idx = 0; idx < (TypeMethods != null ? TypeMethods.Length : 0);
                    ++idx) {
                System.Reflection.MethodInfo TypeMethod = TypeMethods[idx];
                for (i = 0; i < (ANames != null ? ANames.Length : 0);
                        ++i) {
                    // Names are compared with SameText rather than exact string equality.
                    if (Elrevia.Vcl.SysUtils.Unit.SameText(TypeMethod.Name, ANames[i])) {
                        System.Reflection.ParameterInfo[] TypeMethodParams = TypeMethod.GetParameters();
                        if ((TypeMethodParams != null ? TypeMethodParams.Length : 0) == 2) {
                            // IsInstanceOfType is false for null, so a null operand on the
                            // anchored side never matches; only the opposite operand is converted,
                            // through CopyAsSystemType.
                            if (AUseLeft &&
                                TypeMethodParams[0].ParameterType.IsInstanceOfType(ALeft)) {
                                // A failed conversion is swallowed and the scan moves on to the
                                // next name and method rather than giving up.
                                try {
                                    AResult = CopyAsSystemType(ARight,
                                            TypeMethodParams[1].ParameterType, true);
                                    result = TypeMethod;
                                    return result;
                                } catch (System.Exception) {
                                }
                            } else {
                                if (!AUseLeft &&
                                        TypeMethodParams[1].ParameterType.IsInstanceOfType(
                                        ARight)) {
                                    try {
                                        AResult = CopyAsSystemType(ALeft,
                                                TypeMethodParams[0].ParameterType, true);
                                        result = TypeMethod;
                                        return result;
                                    } catch (System.Exception) {
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Calls a binary method named in ANames with ALeft and ARight as its two arguments, first
        /// by exact signature and then with one operand converted; true means a method ran and
        /// AResult holds its return value.
        /// </summary>
        internal static bool FindBinaryMethodInvoke(
            [In, Variant] object ALeft,
            [In, Variant] object ARight,
            [In] string[] ANames,
            [Variant] out object AResult
        ) {
            int i;
            System.Reflection.MethodInfo TypeMethod;
            bool retVal = false;
            AResult = null;
            TypeMethod = null;
            object[] InvokeParams = new object[2];
            System.Type[] InvokeTypes = new System.Type[2];
            object TempObject;
            object CastValue;
            InvokeParams[0] = ALeft;
            InvokeParams[1] = ARight;
            // TempObject is the instance given to Invoke; it switches to ARight whenever the
            // method came from the right operand's type, and static methods ignore it.
            TempObject = ALeft;
            InvokeTypes[0] = SafeGetType(InvokeParams[0]);
            InvokeTypes[1] = SafeGetType(InvokeParams[1]);
            // For each name the left type is checked before the right, both requiring an exact
            // (left type, right type) signature, so an earlier name found on the right beats a
            // later name on the left.
            for (i = 0;
                    i < (ANames != null ? ANames.Length : 0);
                    ++i) {
                TypeMethod = SafeGetType(ALeft).GetMethod(ANames[i], InvokeTypes);
                if (TypeMethod != null) {
                    break;
                } else {
                    TypeMethod = SafeGetType(ARight).GetMethod(ANames[i], InvokeTypes);
                    if (TypeMethod != null) {
                        TempObject = ARight;
                        break;
                    }
                }
            }
            // Fallback: left-anchored casting first, replacing the right argument, then
            // right-anchored, replacing the left. Example: for a type T declaring op_Addition(T,
            // T), a T on the left and an int on the right fail the exact lookup, then the int is
            // converted to T and passed as the second argument.
            if (TypeMethod == null) {
                TypeMethod = FindBinaryMethodCast(ALeft, ARight, true, ANames, out CastValue);
                if (TypeMethod != null) {
                    InvokeParams[1] = CastValue;
                } else {
                    TypeMethod = FindBinaryMethodCast(ALeft, ARight, false, ANames, out CastValue);
                    if (TypeMethod != null) {
                        TempObject = ARight;
                        InvokeParams[0] = CastValue;
                    }
                }
            }
            if (TypeMethod != null) {
                try {
                    AResult = TypeMethod.Invoke(TempObject, InvokeParams);
                    retVal = true;
                } catch (System.Exception E) {
                    UnhandledInvokeException(E, TypeMethod.Name, ALeft, ARight);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Boolean form: AResult is false unless a method ran, and then is its result passed
        /// through ToBoolean.
        /// </summary>
        internal static bool FindBinaryMethodInvoke(
            [In, Variant] object ALeft,
            [In, Variant] object ARight,
            [In] string[] ANames,
            out bool AResult
        ) {
            bool retVal;
            object tempResult;
            AResult = false;
            retVal = FindBinaryMethodInvoke(ALeft, ARight, ANames, out tempResult);
            if (retVal) {
                AResult = ToBoolean(tempResult);
            }
            return retVal;
        }

        internal static int BooleanAsInteger ([In] bool Value) {
            if (Value) {
                return BooleanTrueAsOrdinalValue;
            } else {
                return 0;
            }
        }

        /// <summary>
        /// The result is Null() cast to DBNull for any input; the input only matters when
        /// NullStrictConvert is set, where anything but DBNull calls VarTypeNullCastError.
        /// </summary>
        internal static System.DBNull ToDBNull ([In] object AObject) {
            System.DBNull result;
            if (AObject is System.DBNull) {
                result = Null() as System.DBNull;
            } else {
                result = Null() as System.DBNull;
                if (NullStrictConvert) {
                    VarTypeNullCastError(VarDouble);
                }
            }
            return result;
        }

        /// <summary>
        /// Narrows ToInt32's result with an explicit range check. Example: 40000 exceeds
        /// Int16.MaxValue, so OverflowException goes to UnhandledConversionException with
        /// VarSmallint, and 0 is returned if that handler returns.
        /// </summary>
        internal static short ToInt16 ([In] object AObject) {
            short result;
            try {
                // Failures inside ToInt32 are reported there, and only reach this catch if that
                // report throws.
                int IntValue = ToInt32(AObject);
                if (IntValue < System.Int16.MinValue || IntValue > System.Int16.MaxValue) throw new System.OverflowException();
                result = (short)IntValue;
            } catch (System.Exception E) {
                UnhandledConversionException(E, FindVarType(AObject), VarSmallint);
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Converts any supported variant to int. Each case unboxes with the exact CLR type its
        /// code stands for, and any exception, including an unboxing mismatch, is reported as a
        /// conversion to VarInteger. result stays 0 whenever a case throws or the handler returns.
        /// </summary>
        internal static int ToInt32 ([In] object AObject) {
            int result = 0;
            try {
                long LongValue;
                switch (FindVarType(AObject)) {
                    case VarEmpty: {
                        break;
                    }
                    // Null gives 0 unless NullStrictConvert asks for an error.
                    case VarNull: {
                        if (NullStrictConvert) {
                            VarTypeNullCastError(VarInteger);
                        }
                        break;
                    }
                    case VarSmallint: {
                        result = (short)AObject;
                        break;
                    }
                    case VarInteger: {
                        result = (int)AObject;
                        break;
                    }
                    case VarSingle: {
                        // Math.Round rounds halves to even, so 2.5 gives 2 and 3.5 gives 4; the
                        // checked cast to long throws OverflowException for NaN or values beyond
                        // the long range, before the Int32 range test.
                        LongValue = checked((long)System.Math.Round((double)(float)AObject));
                        if (LongValue < System.Int32.MinValue || LongValue > System.Int32.MaxValue) throw new System.OverflowException();
                        result = unchecked((int)LongValue);
                        break;
                    }
                    case VarDouble: {
                        LongValue = checked((long)System.Math.Round((double)AObject));
                        if (LongValue < System.Int32.MinValue || LongValue > System.Int32.MaxValue) throw new System.OverflowException();
                        result = unchecked((int)LongValue);
                        break;
                    }
                    case VarCurrency: {
                        // Rounding is done by Currency.op_Round; its 64-bit result gets the same
                        // Int32 range check as the other wide paths.
                        LongValue = Currency.op_Round((Currency)AObject);
                        if (LongValue < System.Int32.MinValue || LongValue > System.Int32.MaxValue) throw new System.OverflowException();
                        result = unchecked((int)LongValue);
                        break;
                    }
                    case VarDate: {
                        // TDateTime is rounded to a whole number by TDateTime.op_Round, then
                        // range-checked.
                        LongValue = TDateTime.op_Round((TDateTime)AObject);
                        if (LongValue < System.Int32.MinValue || LongValue > System.Int32.MaxValue) throw new System.OverflowException();
                        result = unchecked((int)LongValue);
                        break;
                    }
                    case VarString: {
                        result = StringToInt32(AObject as string);
                        break;
                    }
                    case VarBoolean: {
                        // True becomes BooleanTrueAsOrdinalValue rather than a fixed 1.
                        result = BooleanAsInteger((bool)AObject);
                        break;
                    }
                    case VarObject: {
                        // Convert.ToInt32 needs an IConvertible value and throws
                        // InvalidCastException otherwise, which the catch reports.
                        result = System.Convert.ToInt32(AObject);
                        break;
                    }
                    case VarDecimal: {
                        // decimal.ToInt32 truncates toward zero, unlike the rounding used for
                        // floating and date values: 2.7m gives 2, while 2.7 as a double gives 3.
                        result = decimal.ToInt32((decimal)AObject);
                        break;
                    }
                    case VarShortInt: {
                        result = (sbyte)AObject;
                        break;
                    }
                    case VarByte: {
                        result = (byte)AObject;
                        break;
                    }
                    case VarWord: {
                        result = (ushort)AObject;
                        break;
                    }
                    case VarLongWord: {
                        uint UIntegerValue = (uint)AObject;
                        // A uint above Int32.MaxValue becomes negative when reinterpreted as int,
                        // so it is rejected. Example: 3000000000 is rejected, while 5 passes
                        // unchanged.
                        if ((int)UIntegerValue < 0) throw new System.OverflowException();
                        result = unchecked((int)UIntegerValue);
                        break;
                    }
                    case VarInt64: {
                        LongValue = (long)AObject;
                        if (LongValue < System.Int32.MinValue || LongValue > System.Int32.MaxValue) throw new System.OverflowException();
                        result = unchecked((int)LongValue);
                        break;
                    }
                    case VarUInt64: {
                        // Convert.ToInt32 on a ulong throws OverflowException above
                        // Int32.MaxValue.
                        result = System.Convert.ToInt32(System.Convert.ToUInt64(AObject));
                        break;
                    }
                    case VarChar: {
                        // The character goes to StringToInt32 as a one-character string, so its
                        // code point is not used as the number.
                        result = StringToInt32(((char)AObject) + "");
                        break;
                    }
                    case VarDateTime: {
                        // The DateTime is turned into an OLE Automation day count and rounded half
                        // to even; a time of 18:00 adds 0.75 and moves the result to the next
                        // whole day.
                        LongValue = checked((long)System.Math.Round(((System.DateTime)AObject).ToOADate()));
                        if (LongValue < System.Int32.MinValue || LongValue > System.Int32.MaxValue) throw new System.OverflowException();
                        result = unchecked((int)LongValue);
                        break;
                    }
                    default: {
                        result = System.Convert.ToInt32(AObject);
                        break;
                    }
                }
            } catch (System.Exception E) {
                UnhandledConversionException(E, FindVarType(AObject), VarInteger);
            }
            return result;
        }

        internal static float ToSingle ([In] object AObject) {
            float result;
            try {
                float temp = (float)ToDouble(AObject);
                if (float.IsInfinity(temp) || float.IsNaN(temp)) throw new System.OverflowException();
                result = temp;
            } catch (System.Exception E) {
                UnhandledConversionException(E, FindVarType(AObject), VarSingle);
                result = 0f;
            }
            return result;
        }

        /// <summary>
        /// Converts any supported variant to double, mirroring ToInt32's dispatch but without range
        /// checks; integer types widen directly, and long or ulong values above 2^53 lose
        /// precision.
        /// </summary>
        internal static double ToDouble ([In] object AObject) {
            double result = 0;
            try {
                switch (FindVarType(AObject)) {
                    case VarEmpty: {
                        break;
                    }
                    case VarNull: {
                        // Null gives 0 unless NullStrictConvert asks for an error.
                        if (NullStrictConvert) {
                            VarTypeNullCastError(VarDouble);
                        }
                        break;
                    }
                    case VarSmallint: {
                        result = (short)AObject;
                        break;
                    }
                    case VarInteger: {
                        result = (int)AObject;
                        break;
                    }
                    case VarSingle: {
                        result = (float)AObject;
                        break;
                    }
                    case VarDouble: {
                        result = (double)AObject;
                        break;
                    }
                    case VarCurrency: {
                        result = (double)(Currency)AObject;
                        break;
                    }
                    case VarDate: {
                        result = (double)(TDateTime)AObject;
                        break;
                    }
                    case VarString: {
                        result = StringToDouble(AObject as string);
                        break;
                    }
                    case VarBoolean: {
                        result = BooleanAsInteger((bool)AObject);
                        break;
                    }
                    case VarObject: {
                        result = System.Convert.ToDouble(AObject);
                        break;
                    }
                    case VarDecimal: {
                        result = decimal.ToDouble((decimal)AObject);
                        break;
                    }
                    case VarShortInt: {
                        result = (sbyte)AObject;
                        break;
                    }
                    case VarByte: {
                        result = (byte)AObject;
                        break;
                    }
                    case VarWord: {
                        result = (ushort)AObject;
                        break;
                    }
                    case VarLongWord: {
                        result = (uint)AObject;
                        break;
                    }
                    case VarInt64: {
                        result = (long)AObject;
                        break;
                    }
                    case VarUInt64: {
                        result = (ulong)AObject;
                        break;
                    }
                    case VarChar: {
                        result = StringToDouble(((char)AObject) + "");
                        break;
                    }
                    case VarDateTime: {
                        System.DateTime TempDateTime = (System.DateTime)AObject;
                        // ToOADate gives whole days plus the time as a fraction, so 06:00
                        // contributes 0.25.
                        result = TempDateTime.ToOADate();
                        break;
                    }
                    default: {
                        result = System.Convert.ToDouble(AObject);
                        break;
                    }
                }
            } catch (System.Exception E) {
                // result stays 0 when the failing step came before its assignment and the handler
                // returns normally.
                UnhandledConversionException(E, FindVarType(AObject), VarDouble);
            }
            return result;
        }

        /// <summary>
        /// DateTime values pass through unchanged; anything else goes through ToTDateTime and
        /// TDateTime's explicit conversion, and errors are not caught here.
        /// </summary>
        internal static System.DateTime ToDateTime ([In] object AObject) {
            if (AObject is System.DateTime) {
                return (System.DateTime)AObject;
            } else {
                return (System.DateTime)ToTDateTime(AObject);
            }
        }
    }
}
