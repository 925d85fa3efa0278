/*
 * Compares and combines two Variant values in a chosen simple type, and moves to another type when
 * a side does not convert. CompareAs returns -1, 0, 1, or 2 for unordered values, and every Equal,
 * LessThan and GreaterThan helper just tests that one result. BitOperationAs does Xor and both
 * shifts in Boolean or one of the four integer types. OrUInt32 retries in OrUInt64. In each retry
 * the caught exception is kept in Elrevia.Delphi.System.Unit.FExceptObject while the fallback
 * runs, and is reset to null afterwards.
 */
namespace Elrevia.Vcl.Variants {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using DelphiUnit = Elrevia.Delphi.System.Unit;

    /// <summary>
    /// The typed comparisons, Or, Xor and shifts the operators of VariantHelper call and no piece declares.
    /// </summary>
    public partial class VariantHelper {
        /// <summary>
        /// ALeft compared with ARight as AType (stI32, stU32, stI64, stU64, stDec, else Double): -1, 0 or 1, and 2
        /// when a NaN makes them unordered. When a side does not convert, the next wider type is tried
        /// (Int32 -> Int64 -> Decimal -> Double, UInt32 -> UInt64 -> Decimal); as Double, the texts at last.
        /// </summary>
        private static int CompareAs(TSimpleType AType, [In, Variant] object ALeft, [In, Variant] object ARight)
        {
            int Result;
            try
            {
                switch (AType)
                {
                    case TSimpleType.stI32:
                        // Math.Sign folds CompareTo's result to exactly -1, 0 or 1, which the
                        // helpers below can then test with == instead of < or >.
                        Result = Math.Sign(ToInt32(ALeft).CompareTo(ToInt32(ARight)));
                        break;
                    case TSimpleType.stU32:
                        Result = Math.Sign(ToUInt32(ALeft).CompareTo(ToUInt32(ARight)));
                        break;
                    case TSimpleType.stI64:
                        Result = Math.Sign(ToInt64(ALeft).CompareTo(ToInt64(ARight)));
                        break;
                    case TSimpleType.stU64:
                        Result = Math.Sign(ToUInt64(ALeft).CompareTo(ToUInt64(ARight)));
                        break;
                    case TSimpleType.stDec:
                        Result = Math.Sign(ToDecimal(ALeft).CompareTo(ToDecimal(ARight)));
                        break;
                    // Every AType not listed, stStr among them, is compared as Double first, so
                    // "10" and "9" compare as numbers and give 1; only when that conversion fails
                    // are the texts compared.
                    default:
                        double LeftValue = ToDouble(ALeft);
                        double RightValue = ToDouble(ARight);
                        // A NaN makes all three tests false and yields 2; as a result, comparing
                        // NaN with 1.0 makes every equality and ordering helper below return
                        // false.
                        Result = LeftValue < RightValue ? -1 : LeftValue > RightValue ? 1 : LeftValue == RightValue ? 0 : 2;
                        break;
                }
            }
            catch (Exception RaisedException)
            {
                // A RuntimeWrappedException carries a thrown object that is not an Exception, and
                // that wrapped object is stored instead of the wrapper.
                object E = RaisedException is RuntimeWrappedException ? ((RuntimeWrappedException) RaisedException).WrappedException : RaisedException;
                // FExceptObject holds the caught exception only while the wider retry runs; if the
                // retry itself throws, the reset below is skipped and the exception leaves
                // CompareAs.
                DelphiUnit.FExceptObject = E;
                switch (AType)
                {
                    case TSimpleType.stI32:
                        // Widening chain, traced: with ALeft 3000000000 as stI32 the conversion
                        // fails and the retry as stI64 succeeds; a text like "abc" goes through
                        // stI64, stDec and stDbl and ends in the text comparison.
                        Result = CompareAs(TSimpleType.stI64, ALeft, ARight);
                        break;
                    case TSimpleType.stU32:
                        Result = CompareAs(TSimpleType.stU64, ALeft, ARight);
                        break;
                    case TSimpleType.stI64:
                    case TSimpleType.stU64:
                        Result = CompareAs(TSimpleType.stDec, ALeft, ARight);
                        break;
                    case TSimpleType.stDec:
                        Result = CompareAs(TSimpleType.stDbl, ALeft, ARight);
                        break;
                    default:
                        // AnsiCompareStr's result is folded to -1, 0 or 1 like the numeric arms,
                        // so the helpers treat both kinds of comparison alike.
                        Result = Math.Sign(Elrevia.Vcl.SysUtils.Unit.AnsiCompareStr(ToString(ALeft), ToString(ARight)));
                        break;
                }
                DelphiUnit.FExceptObject = null;
            }
            return Result;
        }

        /// <summary>
        /// Each helper fixes the type and tests the three-way result; because the unordered 2 is
        /// neither -1, 0 nor 1, a NaN side makes these tests false.
        /// </summary>
        static bool EqualAsInt32([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stI32, ALeft, ARight) == 0; }
        static bool EqualAsUInt32([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stU32, ALeft, ARight) == 0; }
        static bool EqualAsInt64([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stI64, ALeft, ARight) == 0; }
        static bool EqualAsUInt64([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stU64, ALeft, ARight) == 0; }
        static bool EqualAsDecimal([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stDec, ALeft, ARight) == 0; }
        static bool EqualAsDouble([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stDbl, ALeft, ARight) == 0; }

        static bool op_Int32LessThan([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stI32, ALeft, ARight) == -1; }
        static bool op_UInt32LessThan([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stU32, ALeft, ARight) == -1; }
        static bool op_Int64LessThan([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stI64, ALeft, ARight) == -1; }
        static bool op_UInt64LessThan([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stU64, ALeft, ARight) == -1; }
        static bool op_DecimalLessThan([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stDec, ALeft, ARight) == -1; }
        static bool op_DoubleLessThan([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stDbl, ALeft, ARight) == -1; }

        /// <summary>
        /// &lt;= 0 keeps -1 and 0 and leaves out the unordered 2.
        /// </summary>
        static bool op_Int32LessThanOrEqual([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stI32, ALeft, ARight) <= 0; }
        static bool op_UInt32LessThanOrEqual([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stU32, ALeft, ARight) <= 0; }
        static bool op_Int64LessThanOrEqual([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stI64, ALeft, ARight) <= 0; }
        static bool op_UInt64LessThanOrEqual([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stU64, ALeft, ARight) <= 0; }
        static bool op_DecimalLessThanOrEqual([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stDec, ALeft, ARight) <= 0; }
        static bool op_DoubleLessThanOrEqual([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stDbl, ALeft, ARight) <= 0; }

        static bool op_Int32GreaterThan([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stI32, ALeft, ARight) == 1; }
        static bool op_UInt32GreaterThan([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stU32, ALeft, ARight) == 1; }
        static bool op_Int64GreaterThan([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stI64, ALeft, ARight) == 1; }
        static bool op_UInt64GreaterThan([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stU64, ALeft, ARight) == 1; }
        static bool op_DecimalGreaterThan([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stDec, ALeft, ARight) == 1; }
        static bool op_DoubleGreaterThan([In, Variant] object ALeft, [In, Variant] object ARight) { return CompareAs(TSimpleType.stDbl, ALeft, ARight) == 1; }

        /// <summary>
        /// Tests for 0 and 1 explicitly; &gt;= 0 would let the unordered 2 count as greater or
        /// equal.
        /// </summary>
        static bool GreaterOrEqualAsDouble([In, Variant] object ALeft, [In, Variant] object ARight)
        {
            int Relation = CompareAs(TSimpleType.stDbl, ALeft, ARight);
            return Relation == 0 || Relation == 1;
        }

        /// <summary>
        /// Operation codes for BitOperationAs; the catch path also uses them to pick the operator
        /// name for the error report.
        /// </summary>
        private const int BitXor = 0;
        private const int BitShiftLeft = 1;
        private const int BitShiftRight = 2;

        /// <summary>
        /// Xor, shift left or shift right (AOperation) of ALeft and ARight as AType (stBoo for a logical Xor, stI32,
        /// stU32, stI64, stU64); the shift count is an Integer and a right shift brings in zeros. When a side does not
        /// convert, the Xor goes on as the And and Or of VariantHelper do (UInt32 -> UInt64 -> Int32 -> Int64 ->
        /// Boolean), a shift through the wider types to Int64.
        /// </summary>
        [return: Variant]
        private static object BitOperationAs(int AOperation, TSimpleType AType, [In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object result;
            try
            {
                // ARight is converted to Int32 only for shifts. A shift whose right side does not
                // convert therefore fails before the switch, and each retry fails the same way
                // until Int64 reports the error. C# masks shift counts: only the low five bits
                // count for Int32 and UInt32, so 33 shifts by 1, and the low six bits count for
                // 64-bit types.
                int Count = AOperation == BitXor ? 0 : ToInt32(ARight);
                switch (AType)
                {
                    case TSimpleType.stBoo:
                        // A logical Xor: true only when exactly one side converts to true.
                        result = (object)(ToBoolean(ALeft) ^ ToBoolean(ARight));
                        break;
                    case TSimpleType.stI32:
                        result = AOperation == BitXor ? ToInt32(ALeft) ^ ToInt32(ARight) :
                            AOperation == BitShiftLeft ? ToInt32(ALeft) << Count : unchecked((int)((uint)ToInt32(ALeft) >> Count));
                        break;
                    case TSimpleType.stU32:
                        result = AOperation == BitXor ? ToUInt32(ALeft) ^ ToUInt32(ARight) :
                            AOperation == BitShiftLeft ? ToUInt32(ALeft) << Count : ToUInt32(ALeft) >> Count;
                        break;
                    case TSimpleType.stU64:
                        result = AOperation == BitXor ? ToUInt64(ALeft) ^ ToUInt64(ARight) :
                            AOperation == BitShiftLeft ? ToUInt64(ALeft) << Count : ToUInt64(ALeft) >> Count;
                        break;
                    // Covers stI64 and every AType not listed.
                    default:
                        result = AOperation == BitXor ? ToInt64(ALeft) ^ ToInt64(ARight) :
                            AOperation == BitShiftLeft ? ToInt64(ALeft) << Count : unchecked((long)((ulong)ToInt64(ALeft) >> Count));
                        break;
                }
            }
            catch (Exception E)
            {
                Elrevia.Delphi.System.Unit.FExceptObject = E;
                // Boolean is the last step for Xor, and Int64 is the last step for shifts; a
                // failure there is passed to UnhandledOperationException with the operator's name,
                // and the result becomes Unassigned().
                if (AType == TSimpleType.stBoo || (AType == TSimpleType.stI64 && AOperation != BitXor))
                {
                    UnhandledOperationException(E, AOperation == BitXor ? "LogicalXor" : AOperation == BitShiftLeft ? "LeftShift" : "RightShift", ALeft, ARight);
                    result = Unassigned();
                }
                else if (AType == TSimpleType.stU32)
                    result = BitOperationAs(AOperation, TSimpleType.stU64, ALeft, ARight);
                else if (AType == TSimpleType.stU64 && AOperation == BitXor)
                    result = BitOperationAs(AOperation, TSimpleType.stI32, ALeft, ARight);
                else if (AType == TSimpleType.stI64)
                    result = BitOperationAs(AOperation, TSimpleType.stBoo, ALeft, ARight);
                else
                    result = BitOperationAs(AOperation, TSimpleType.stI64, ALeft, ARight);
                Elrevia.Delphi.System.Unit.FExceptObject = null;
            }
            return result;
        }

        [return: Variant]
        private static object OrUInt32([In] [Variant] object ALeft, [In] [Variant] object ARight)
        {
            object result;
            try
            {
                // Or in UInt32; if either side fails to convert, the whole Or is redone by
                // OrUInt64, with the unwrapped exception in FExceptObject meanwhile.
                result = (object)(VariantHelper.ToUInt32(ALeft) | VariantHelper.ToUInt32(ARight));
            }
            catch (Exception ex)
            {
                System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
                Elrevia.Delphi.System.Unit.FExceptObject = E;
                result = VariantHelper.OrUInt64(ALeft, ARight);
                Elrevia.Delphi.System.Unit.FExceptObject = null;
            }
            return result;
        }

        /// <summary>
        /// Entry points that only fix the operation and the starting type; all widening on failure
        /// happens inside BitOperationAs.
        /// </summary>
        [return: Variant] private static object XorAsBoolean([In, Variant] object ALeft, [In, Variant] object ARight) { return BitOperationAs(BitXor, TSimpleType.stBoo, ALeft, ARight); }
        [return: Variant] private static object XorAsInt32([In, Variant] object ALeft, [In, Variant] object ARight) { return BitOperationAs(BitXor, TSimpleType.stI32, ALeft, ARight); }
        [return: Variant] private static object XorAsUInt32([In, Variant] object ALeft, [In, Variant] object ARight) { return BitOperationAs(BitXor, TSimpleType.stU32, ALeft, ARight); }
        [return: Variant] private static object XorAsInt64([In, Variant] object ALeft, [In, Variant] object ARight) { return BitOperationAs(BitXor, TSimpleType.stI64, ALeft, ARight); }
        [return: Variant] private static object XorAsUInt64([In, Variant] object ALeft, [In, Variant] object ARight) { return BitOperationAs(BitXor, TSimpleType.stU64, ALeft, ARight); }

        [return: Variant] private static object ShiftLeftAsInt32([In, Variant] object ALeft, [In, Variant] object ARight) { return BitOperationAs(BitShiftLeft, TSimpleType.stI32, ALeft, ARight); }
        [return: Variant] private static object ShiftLeftAsUInt32([In, Variant] object ALeft, [In, Variant] object ARight) { return BitOperationAs(BitShiftLeft, TSimpleType.stU32, ALeft, ARight); }
        [return: Variant] private static object ShiftLeftAsInt64([In, Variant] object ALeft, [In, Variant] object ARight) { return BitOperationAs(BitShiftLeft, TSimpleType.stI64, ALeft, ARight); }
        [return: Variant] private static object ShiftLeftAsUInt64([In, Variant] object ALeft, [In, Variant] object ARight) { return BitOperationAs(BitShiftLeft, TSimpleType.stU64, ALeft, ARight); }

        [return: Variant] private static object ShiftRightAsInt32([In, Variant] object ALeft, [In, Variant] object ARight) { return BitOperationAs(BitShiftRight, TSimpleType.stI32, ALeft, ARight); }
        [return: Variant] private static object ShiftRightAsUInt32([In, Variant] object ALeft, [In, Variant] object ARight) { return BitOperationAs(BitShiftRight, TSimpleType.stU32, ALeft, ARight); }
        [return: Variant] private static object ShiftRightAsInt64([In, Variant] object ALeft, [In, Variant] object ARight) { return BitOperationAs(BitShiftRight, TSimpleType.stI64, ALeft, ARight); }
        [return: Variant] private static object ShiftRightAsUInt64([In, Variant] object ALeft, [In, Variant] object ARight) { return BitOperationAs(BitShiftRight, TSimpleType.stU64, ALeft, ARight); }
    }
}
