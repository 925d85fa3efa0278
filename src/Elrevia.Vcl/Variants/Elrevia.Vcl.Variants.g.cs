using Elrevia.Delphi;
using Elrevia.Delphi.System;
using System;

namespace Elrevia.Vcl.Variants {
    #region VariantHelper
    public partial class VariantHelper : TClassHelperBase {
        [return: Elrevia.Vcl.Variants.Variant]
        public static object op_Trunc([System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] object AValue) {
            object result = default;
            int srcType;
            switch (FindSimpleType(AValue, out srcType)) {
                case TSimpleType.stErr:
                    Elrevia.Vcl.Variants.VariantHelper.VarInvalidOpError("Trunc", srcType);
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stEmp:
                case TSimpleType.stBoo:
                case TSimpleType.stI32:
                case TSimpleType.stU32:
                case TSimpleType.stI64:
                case TSimpleType.stU64:
                    result = AValue;
                    break;
                case TSimpleType.stNul:
                    if (NullStrictOperations) {
                        Elrevia.Vcl.Variants.VariantHelper.VarInvalidNullOpError("Trunc");
                        result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    } else {
                        result = AValue;
                    }
                    break;
                case TSimpleType.stDec:
                    result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Decimal.Truncate(Elrevia.Vcl.Variants.VariantHelper.ToDecimal(AValue)));
                    break;
                case TSimpleType.stDtm:
                case TSimpleType.stDbl:
                case TSimpleType.stStr:
                    result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Elrevia.Delphi.System.Unit.TruncToInt64(Elrevia.Vcl.Variants.VariantHelper.ToDouble(AValue)));
                    break;
                case TSimpleType.stObj:
                    object[] invokeParams = new object[1];
                    invokeParams[0] = AValue;
                    if (!(Elrevia.Vcl.Variants.VariantHelper.FindClassInvoke(AValue, new string[]{"Truncate"}, invokeParams, out result))) {
                        Elrevia.Vcl.Variants.VariantHelper.VarInvalidInvokeError("Trunc", Elrevia.Vcl.Variants.VariantHelper.VarType(AValue));
                        result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    }
                    break;
            }
            return result;
        }

        [return: Elrevia.Vcl.Variants.Variant]
        public static object op_Round([System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] object AValue) {
            object result = default;
            int srcType;
            switch (FindSimpleType(AValue, out srcType)) {
                case TSimpleType.stErr:
                    Elrevia.Vcl.Variants.VariantHelper.VarInvalidOpError("Round", srcType);
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stEmp:
                case TSimpleType.stBoo:
                case TSimpleType.stI32:
                case TSimpleType.stU32:
                case TSimpleType.stI64:
                case TSimpleType.stU64:
                    result = AValue;
                    break;
                case TSimpleType.stNul:
                    if (NullStrictOperations) {
                        Elrevia.Vcl.Variants.VariantHelper.VarInvalidNullOpError("Round");
                        result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    } else {
                        result = AValue;
                    }
                    break;
                case TSimpleType.stDec:
                    result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Decimal.Round(Elrevia.Vcl.Variants.VariantHelper.ToDecimal(AValue), 0));
                    break;
                case TSimpleType.stDtm:
                case TSimpleType.stDbl:
                case TSimpleType.stStr:
                    result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(checked((long)Elrevia.Vcl.Math.Unit.Round(Elrevia.Vcl.Variants.VariantHelper.ToDouble(AValue))));
                    break;
                case TSimpleType.stObj:
                    object[] invokeParams = new object[1];
                    invokeParams[0] = AValue;
                    if (!(Elrevia.Vcl.Variants.VariantHelper.FindClassInvoke(AValue, new string[]{
                        "Round"}, invokeParams, out result))) {
                        Elrevia.Vcl.Variants.VariantHelper.VarInvalidInvokeError("Round", Elrevia.Vcl.Variants.VariantHelper.VarType(AValue));
                        result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    }
                    break;
            }
            return result;
        }

        [return: Elrevia.Vcl.Variants.Variant]
        public static object op_UnaryNegation([System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] object AValue) {
            object result = default;
            int srcType;
            switch (FindSimpleType(AValue, out srcType)) {
                case TSimpleType.stErr:
                    Elrevia.Vcl.Variants.VariantHelper.VarInvalidOpError("Negative", srcType);
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stEmp:
                    result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit((byte)0);
                    break;
                case TSimpleType.stNul:
                    if (NullStrictOperations) {
                        Elrevia.Vcl.Variants.VariantHelper.VarInvalidNullOpError("Negative");
                        result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    } else {
                        result = Elrevia.Vcl.Variants.VariantHelper.Null();
                    }
                    break;
                case TSimpleType.stBoo:
                    result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit((byte)checked(-Elrevia.Vcl.Variants.VariantHelper.BooleanAsInteger(
                        Elrevia.Vcl.Variants.VariantHelper.ToBoolean(AValue))));
                    break;
                case TSimpleType.stI32:
                    result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(checked(-Elrevia.Vcl.Variants.VariantHelper.ToInt32(AValue)));
                    break;
                case TSimpleType.stU32:
                    result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(checked(0L - (long)Elrevia.Vcl.Variants.VariantHelper.ToUInt32(AValue)));
                    break;
                case TSimpleType.stI64:
                    result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(checked(-Elrevia.Vcl.Variants.VariantHelper.ToInt64(AValue)));
                    break;
                case TSimpleType.stU64:
                    result = Elrevia.Vcl.Variants.VariantHelper.NegateAsInt64(Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Elrevia.Vcl.Variants.VariantHelper.ToUInt64(AValue)));
                    break;
                case TSimpleType.stDec:
                    result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(-Elrevia.Vcl.Variants.VariantHelper.ToDecimal(AValue));
                    break;
                case TSimpleType.stDtm:
                case TSimpleType.stDbl:
                    double negated = -Elrevia.Vcl.Variants.VariantHelper.ToDouble(AValue);
                    result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Double.IsInfinity(negated) || Double.IsNaN(negated) ? throw new OverflowException() : negated);
                    break;
                case TSimpleType.stStr:
                    result = Elrevia.Vcl.Variants.VariantHelper.NegateAsDouble(AValue);
                    break;
                case TSimpleType.stObj:
                    object[] invokeParams = new object[1];
                    invokeParams[0] = AValue;
                    if (!(Elrevia.Vcl.Variants.VariantHelper.FindClassInvoke(AValue, new string[]{
                        "op_UnaryNegation"}, invokeParams, out 
                        result))) {
                        result = Elrevia.Vcl.Variants.VariantHelper.NegateAsDouble(AValue);
                    }
                    break;
            }
            return result;
        }

        [return: Elrevia.Vcl.Variants.Variant]
        public static object op_UnaryPlus([System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] object AValue) {
            object result = default;
            int srcType;
            switch (FindSimpleType(AValue, out srcType)) {
                case TSimpleType.stErr:
                    Elrevia.Vcl.Variants.VariantHelper.VarInvalidOpError("Positive", srcType);
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stEmp:
                    result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit((byte)0);
                    break;
                case TSimpleType.stNul:
                    if (NullStrictOperations) {
                        Elrevia.Vcl.Variants.VariantHelper.VarInvalidNullOpError("Positive");
                        result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    } else {
                        result = Elrevia.Vcl.Variants.VariantHelper.Null();
                    }
                    break;
                case TSimpleType.stBoo:
                case TSimpleType.stI32:
                case TSimpleType.stU32:
                case TSimpleType.stI64:
                case TSimpleType.stU64:
                case TSimpleType.stDec:
                case TSimpleType.stDtm:
                case TSimpleType.stDbl:
                case TSimpleType.stStr:
                    result = AValue;
                    break;
                case TSimpleType.stObj:
                    object[] invokeParams = new object[1];
                    invokeParams[0] = AValue;
                    if (!(Elrevia.Vcl.Variants.VariantHelper.FindClassInvoke(AValue, new string[]{
                        "op_UnaryPlus"}, invokeParams, out 
                        result))) {
                        result = AValue;
                    }
                    break;
            }
            return result;
        }

        [return: Elrevia.Vcl.Variants.Variant]
        public static object op_Addition([System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] 
            object ALeft, [System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] object ARight) {
            object result = default;
            int leftType;
            int rightType;
            System.DateTime TempDate = default;
            switch (FindSimpleType(ALeft, ARight, out leftType, out rightType)) {
                case TSimpleType.stErr:
                    Elrevia.Vcl.Variants.VariantHelper.VarInvalidOpError("Add", leftType, rightType);
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stEmp:
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stNul:
                    if (NullStrictOperations) {
                        Elrevia.Vcl.Variants.VariantHelper.VarInvalidNullOpError("Add");
                        result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    } else {
                        result = Elrevia.Vcl.Variants.VariantHelper.Null();
                    }
                    break;
                case TSimpleType.stBoo:
                case TSimpleType.stDbl:
                    result = Elrevia.Vcl.Variants.VariantHelper.AddAsDouble(ALeft, ARight);
                    break;
                case TSimpleType.stI32:
                    result = Elrevia.Vcl.Variants.VariantHelper.AddInt32(ALeft, ARight);
                    break;
                case TSimpleType.stU32:
                    result = Elrevia.Vcl.Variants.VariantHelper.AddUInt32(ALeft, ARight);
                    break;
                case TSimpleType.stI64:
                    result = Elrevia.Vcl.Variants.VariantHelper.AddAsInt64(ALeft, ARight);
                    break;
                case TSimpleType.stU64:
                    result = Elrevia.Vcl.Variants.VariantHelper.AddUInt64(ALeft, ARight);
                    break;
                case TSimpleType.stDec:
                    result = Elrevia.Vcl.Variants.VariantHelper.AddAsDecimal(ALeft, ARight);
                    break;
                case TSimpleType.stDtm:
                    try {
                        TempDate = Elrevia.Vcl.Variants.VariantHelper.ToDateTime(ALeft);
                        result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(TempDate.AddDays(Elrevia.Vcl.Variants.VariantHelper.ToDouble(ARight)));
                    } catch (Exception excp) {
                        object excval = excp is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)(excp)).WrappedException : excp;
                        Elrevia.Delphi.System.Unit.FExceptObject = excval;
                        result = Elrevia.Vcl.Variants.VariantHelper.AddAsDouble(ALeft, ARight);
                        Elrevia.Delphi.System.Unit.FExceptObject = null;
                    }
                    break;
                case TSimpleType.stStr:
                    if (leftType == 8 || leftType == 22) {
                        if (rightType == 8 || rightType == 22) {
                            result = Elrevia.Vcl.Variants.VariantHelper.AddAsString(ALeft, ARight);
                            break;
                        }
                    }
                    result = Elrevia.Vcl.Variants.VariantHelper.AddAsDouble(ALeft, ARight);
                    break;
                case TSimpleType.stObj:
                    if (!(Elrevia.Vcl.Variants.VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[]{
                        "op_Addition"}, out result))) {
                        result = Elrevia.Vcl.Variants.VariantHelper.AddAsDouble(ALeft, ARight);
                    }
                    break;
            }
            return result;
        }

        [return: Elrevia.Vcl.Variants.Variant]
        public static object op_Subtraction([System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] 
            object ALeft, [System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] object ARight) {
            object result = default;
            int leftType;
            int rightType;
            System.TimeSpan TempSpan = default;
            System.DateTime TempDate = default;
            switch (FindSimpleType(ALeft, ARight, out leftType, out rightType)) {
                case TSimpleType.stErr:
                    Elrevia.Vcl.Variants.VariantHelper.VarInvalidOpError("Subtract", leftType, rightType);
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stEmp:
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stNul:
                    if (NullStrictOperations) {
                        Elrevia.Vcl.Variants.VariantHelper.VarInvalidNullOpError("Subtract");
                        result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    } else {
                        result = Elrevia.Vcl.Variants.VariantHelper.Null();
                    }
                    break;
                case TSimpleType.stBoo:
                case TSimpleType.stDbl:
                case TSimpleType.stStr:
                    result = Elrevia.Vcl.Variants.VariantHelper.SubtractDouble(ALeft, ARight);
                    break;
                case TSimpleType.stI32:
                    result = Elrevia.Vcl.Variants.VariantHelper.SubtractInt32(ALeft, ARight);
                    break;
                case TSimpleType.stU32:
                    result = Elrevia.Vcl.Variants.VariantHelper.SubtractUInt32(ALeft, ARight);
                    break;
                case TSimpleType.stI64:
                    result = Elrevia.Vcl.Variants.VariantHelper.SubtractInt64(ALeft, ARight);
                    break;
                case TSimpleType.stU64:
                    result = Elrevia.Vcl.Variants.VariantHelper.SubtractUInt64(ALeft, ARight);
                    break;
                case TSimpleType.stDec:
                    result = Elrevia.Vcl.Variants.VariantHelper.SubtractDecimal(ALeft, ARight);
                    break;
                case TSimpleType.stDtm:
                    if (rightType == 23) {
                        TempSpan = Elrevia.Vcl.Variants.VariantHelper.ToDateTime(ALeft) - Elrevia.Vcl.Variants.VariantHelper.ToDateTime(ARight);
                        result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(TempSpan.TotalDays);
                    } else {
                        try {
                            TempDate = Elrevia.Vcl.Variants.VariantHelper.ToDateTime(ALeft);
                            double negatedDays = -Elrevia.Vcl.Variants.VariantHelper.ToDouble(ARight);
                            result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(TempDate.AddDays(Double.IsInfinity(negatedDays) || Double.IsNaN(negatedDays) ? throw new OverflowException() : negatedDays));
                        } catch (Exception excp) {
                            object excval = excp is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)(excp)).WrappedException : excp;
                            Elrevia.Delphi.System.Unit.FExceptObject = excval;
                            result = Elrevia.Vcl.Variants.VariantHelper.SubtractDouble(ALeft, ARight);
                            Elrevia.Delphi.System.Unit.FExceptObject = null;
                        }
                    }
                    break;
                case TSimpleType.stObj:
                    if (!(Elrevia.Vcl.Variants.VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[]{
                        "op_Subtraction"}, out result))) {
                        result = Elrevia.Vcl.Variants.VariantHelper.SubtractDouble(ALeft, ARight);
                    }
                    break;
            }
            return result;
        }

        [return: Elrevia.Vcl.Variants.Variant]
        public static object op_Multiply([System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] 
            object ALeft, [System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] object ARight) {
            object result = default;
            int leftType;
            int rightType;
            switch (FindSimpleType(ALeft, ARight, out leftType, out rightType)) {
                case TSimpleType.stErr:
                    Elrevia.Vcl.Variants.VariantHelper.VarInvalidOpError("Multiply", leftType, rightType);
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stEmp:
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stNul:
                    if (NullStrictOperations) {
                        Elrevia.Vcl.Variants.VariantHelper.VarInvalidNullOpError("Multiply");
                        result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    } else
                        result = Elrevia.Vcl.Variants.VariantHelper.Null();
                    break;
                case TSimpleType.stI32:
                    result = Elrevia.Vcl.Variants.VariantHelper.MultiplyInt32(ALeft, ARight);
                    break;
                case TSimpleType.stU32:
                    result = Elrevia.Vcl.Variants.VariantHelper.MultiplyUInt32(ALeft, ARight);
                    break;
                case TSimpleType.stI64:
                    result = Elrevia.Vcl.Variants.VariantHelper.MultiplyInt64(ALeft, ARight);
                    break;
                case TSimpleType.stU64:
                    result = Elrevia.Vcl.Variants.VariantHelper.MultiplyUInt64(ALeft, ARight);
                    break;
                case TSimpleType.stDec:
                    result = Elrevia.Vcl.Variants.VariantHelper.MultiplyDecimal(ALeft, ARight);
                    break;
                case TSimpleType.stBoo:
                case TSimpleType.stDtm:
                case TSimpleType.stDbl:
                case TSimpleType.stStr:
                    result = Elrevia.Vcl.Variants.VariantHelper.MultiplyDouble(ALeft, ARight);
                    break;
                case TSimpleType.stObj:
                    if (!(Elrevia.Vcl.Variants.VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[] { "op_Multiply" }, out result)))
                        result = Elrevia.Vcl.Variants.VariantHelper.MultiplyDouble(ALeft, ARight);
                    break;
            }
            return result;
        }

        [return: Elrevia.Vcl.Variants.Variant]
        public static object op_Division([System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] 
            object ALeft, [System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] object ARight) {
            object result = default;
            int leftType;
            int rightType;
            switch (FindSimpleType(ALeft, ARight, out leftType, out rightType)) {
                case TSimpleType.stErr:
                    Elrevia.Vcl.Variants.VariantHelper.VarInvalidOpError("Divide", leftType, rightType);
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stEmp:
                    Elrevia.Vcl.Variants.VariantHelper.VarDivideByZeroError();
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stNul:
                    if (NullStrictOperations) {
                        Elrevia.Vcl.Variants.VariantHelper.VarInvalidNullOpError("Divide");
                        result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    } else
                        result = Elrevia.Vcl.Variants.VariantHelper.Null();
                    break;
                case TSimpleType.stI32:
                    result = Elrevia.Vcl.Variants.VariantHelper.DivideInt32(ALeft, ARight);
                    break;
                case TSimpleType.stU32:
                    result = Elrevia.Vcl.Variants.VariantHelper.DivideUInt32(ALeft, ARight);
                    break;
                case TSimpleType.stI64:
                    result = Elrevia.Vcl.Variants.VariantHelper.DivideInt64(ALeft, ARight);
                    break;
                case TSimpleType.stU64:
                    result = Elrevia.Vcl.Variants.VariantHelper.DivideUInt64(ALeft, ARight);
                    break;
                case TSimpleType.stDec:
                    result = Elrevia.Vcl.Variants.VariantHelper.DivideDecimal(ALeft, ARight);
                    break;
                case TSimpleType.stBoo:
                case TSimpleType.stDtm:
                case TSimpleType.stDbl:
                case TSimpleType.stStr:
                    result = Elrevia.Vcl.Variants.VariantHelper.DivideDouble(ALeft, ARight);
                    break;
                case TSimpleType.stObj:
                    if (!(Elrevia.Vcl.Variants.VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[] { "op_Division" }, out result)))
                        result = Elrevia.Vcl.Variants.VariantHelper.DivideDouble(ALeft, ARight);
                    break;
            }
            return result;
        }

        [return: Elrevia.Vcl.Variants.Variant]
        public static object op_IntDivide([System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] 
            object ALeft, [System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] object ARight) {
            object result = default;
            int leftType;
            int rightType;
            switch (FindSimpleType(ALeft, ARight, out leftType, out rightType)) {
                case TSimpleType.stErr:
                    Elrevia.Vcl.Variants.VariantHelper.VarInvalidOpError("IntDivide", leftType, rightType);
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stEmp:
                    Elrevia.Vcl.Variants.VariantHelper.VarDivideByZeroError();
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stNul:
                    if (NullStrictOperations) {
                        Elrevia.Vcl.Variants.VariantHelper.VarInvalidNullOpError("IntDivide");
                        result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    } else
                        result = Elrevia.Vcl.Variants.VariantHelper.Null();
                    break;
                case TSimpleType.stBoo:
                case TSimpleType.stI32:
                    result = Elrevia.Vcl.Variants.VariantHelper.IntDivideInt32(ALeft, ARight);
                    break;
                case TSimpleType.stU32:
                    result = Elrevia.Vcl.Variants.VariantHelper.IntDivideUInt32(ALeft, ARight);
                    break;
                case TSimpleType.stI64:
                    result = Elrevia.Vcl.Variants.VariantHelper.IntDivideInt64(ALeft, ARight);
                    break;
                case TSimpleType.stU64:
                    result = Elrevia.Vcl.Variants.VariantHelper.IntDivideUInt64(ALeft, ARight);
                    break;
                case TSimpleType.stDec:
                    result = Elrevia.Vcl.Variants.VariantHelper.IntDivideDecimal(ALeft, ARight);
                    break;
                case TSimpleType.stDtm:
                case TSimpleType.stDbl:
                case TSimpleType.stStr:
                    result = Elrevia.Vcl.Variants.VariantHelper.IntDivideDouble(ALeft, ARight);
                    break;
                case TSimpleType.stObj:
                    if (!(Elrevia.Vcl.Variants.VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[] { "op_IntDivide" }, out result)))
                        result = op_Trunc(op_Division(ALeft, ARight));
                    break;
            }
            return result;
        }

        [return: Elrevia.Vcl.Variants.Variant]
        public static object op_Modulus([System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] 
            object ALeft, [System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] object ARight) {
            object result = default;
            int leftType;
            int rightType;
            switch (FindSimpleType(ALeft, ARight, out leftType, out rightType)) {
                case TSimpleType.stErr:
                    Elrevia.Vcl.Variants.VariantHelper.VarInvalidOpError("Modulus", leftType, rightType);
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stEmp:
                    Elrevia.Vcl.Variants.VariantHelper.VarDivideByZeroError();
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stNul:
                    if (NullStrictOperations) {
                        Elrevia.Vcl.Variants.VariantHelper.VarInvalidNullOpError("Modulus");
                        result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    } else
                        result = Elrevia.Vcl.Variants.VariantHelper.Null();
                    break;
                case TSimpleType.stBoo:
                case TSimpleType.stI32:
                    result = Elrevia.Vcl.Variants.VariantHelper.ModulusInt32(ALeft, ARight);
                    break;
                case TSimpleType.stU32:
                    result = Elrevia.Vcl.Variants.VariantHelper.ModulusUInt32(ALeft, ARight);
                    break;
                case TSimpleType.stI64:
                    result = Elrevia.Vcl.Variants.VariantHelper.ModulusInt64(ALeft, ARight);
                    break;
                case TSimpleType.stU64:
                    result = Elrevia.Vcl.Variants.VariantHelper.ModulusUInt64(ALeft, ARight);
                    break;
                case TSimpleType.stDec:
                    result = Elrevia.Vcl.Variants.VariantHelper.ModulusDecimal(ALeft, ARight);
                    break;
                case TSimpleType.stDtm:
                case TSimpleType.stDbl:
                case TSimpleType.stStr:
                    result = Elrevia.Vcl.Variants.VariantHelper.ModulusDouble(ALeft, ARight);
                    break;
                case TSimpleType.stObj:
                    if (!(Elrevia.Vcl.Variants.VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[] { "op_Modulus" }, out result)))
                        result = Elrevia.Vcl.Variants.VariantHelper.ModulusDecimal(ALeft, ARight);
                    break;
            }
            return result;
        }

        [return: Elrevia.Vcl.Variants.Variant]
        public static object op_LogicalNot([System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] object AValue) {
            object result = default;
            int srcType;
            switch (FindSimpleType(AValue, out srcType)) {
                case TSimpleType.stErr:
                    Elrevia.Vcl.Variants.VariantHelper.VarInvalidOpError("LogicalNot", srcType);
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stEmp:
                    result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit((byte)255);
                    break;
                case TSimpleType.stNul:
                    if (NullStrictOperations) {
                        Elrevia.Vcl.Variants.VariantHelper.VarInvalidNullOpError("LogicalNot");
                        result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    } else {
                        result = Elrevia.Vcl.Variants.VariantHelper.Null();
                    }
                    break;
                case TSimpleType.stBoo:
                    result = Elrevia.Vcl.Variants.VariantHelper.LogicalNotBoolean(AValue);
                    break;
                case TSimpleType.stI32:
                    result = Elrevia.Vcl.Variants.VariantHelper.NotSigned(AValue, srcType);
                    break;
                case TSimpleType.stU32:
                    result = Elrevia.Vcl.Variants.VariantHelper.NotUnsigned(AValue, srcType);
                    break;
                case TSimpleType.stI64:
                    result = Elrevia.Vcl.Variants.VariantHelper.NotInt64(AValue);
                    break;
                case TSimpleType.stU64:
                    result = Elrevia.Vcl.Variants.VariantHelper.NotUInt64(AValue);
                    break;
                case TSimpleType.stDec:
                case TSimpleType.stDtm:
                case TSimpleType.stDbl:
                case TSimpleType.stStr:
                    result = Elrevia.Vcl.Variants.VariantHelper.NotInt64(AValue);
                    break;
                case TSimpleType.stObj:
                    object[] invokeParams = new object[1];
                    invokeParams[0] = AValue;
                    if (!(Elrevia.Vcl.Variants.VariantHelper.FindClassInvoke(AValue, new string[]{
                        "op_OnesComplement", "op_LogicalNot"}, invokeParams, out 
                        result))) {
                        result = Elrevia.Vcl.Variants.VariantHelper.NotInt64(AValue);
                    }
                    break;
            }
            return result;
        }

        [return: Elrevia.Vcl.Variants.Variant]
        public static object op_LogicalAnd([System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] 
            object ALeft, [System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] object ARight) {
            object result = default;
            int leftType;
            int rightType;
            switch (FindSimpleType(ALeft, ARight, out leftType, out rightType)) {
                case TSimpleType.stErr:
                    Elrevia.Vcl.Variants.VariantHelper.VarInvalidOpError("LogicalAnd", leftType, rightType);
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stEmp:
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stNul:
                    if (NullStrictOperations) {
                        Elrevia.Vcl.Variants.VariantHelper.VarInvalidNullOpError("LogicalAnd");
                        result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    } else if (leftType == 1)
                        if (rightType == 1 || Elrevia.Vcl.Variants.VariantHelper.ToBoolean(ARight))
                            result = Elrevia.Vcl.Variants.VariantHelper.Null();
                        else
                            result = ARight;
                    else if (Elrevia.Vcl.Variants.VariantHelper.ToBoolean(ALeft) && rightType == 1)
                        result = Elrevia.Vcl.Variants.VariantHelper.Null();
                    else
                        result = ALeft;
                    break;
                case TSimpleType.stBoo:
                    result = Elrevia.Vcl.Variants.VariantHelper.AndBoolean(ALeft, ARight);
                    break;
                case TSimpleType.stI32:
                    result = Elrevia.Vcl.Variants.VariantHelper.AndInt32(ALeft, ARight);
                    break;
                case TSimpleType.stU32:
                    result = Elrevia.Vcl.Variants.VariantHelper.AndUInt32(ALeft, ARight);
                    break;
                case TSimpleType.stI64:
                    result = Elrevia.Vcl.Variants.VariantHelper.AndInt64(ALeft, ARight);
                    break;
                case TSimpleType.stU64:
                    result = Elrevia.Vcl.Variants.VariantHelper.AndUInt64(ALeft, ARight);
                    break;
                case TSimpleType.stDec:
                case TSimpleType.stDtm:
                case TSimpleType.stDbl:
                case TSimpleType.stStr:
                    result = Elrevia.Vcl.Variants.VariantHelper.AndInt64(ALeft, ARight);
                    break;
                case TSimpleType.stObj:
                    if (!(Elrevia.Vcl.Variants.VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[] { "op_BitwiseAnd",
                        "op_LogicalAnd" }, out result)))
                        result = Elrevia.Vcl.Variants.VariantHelper.AndInt64(ALeft, ARight);
                    break;
            }
            return result;
        }

        [return: Elrevia.Vcl.Variants.Variant]
        public static object op_LogicalOr([System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] 
            object ALeft, [System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] object ARight) {
            object result = default;
            int leftType;
            int rightType;
            switch (FindSimpleType(ALeft, ARight, out leftType, out rightType)) {
                case TSimpleType.stErr:
                    Elrevia.Vcl.Variants.VariantHelper.VarInvalidOpError("LogicalOr", leftType, rightType);
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stEmp:
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stNul:
                    if (NullStrictOperations) {
                        Elrevia.Vcl.Variants.VariantHelper.VarInvalidNullOpError("LogicalOr");
                        result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    } else if (leftType == 1)
                        if (rightType == 1 || !Elrevia.Vcl.Variants.VariantHelper.ToBoolean(ARight))
                            result = Elrevia.Vcl.Variants.VariantHelper.Null();
                        else
                            result = ARight;
                    else if (!Elrevia.Vcl.Variants.VariantHelper.ToBoolean(ALeft) && rightType == 1)
                        result = Elrevia.Vcl.Variants.VariantHelper.Null();
                    else
                        result = ALeft;
                    break;
                case TSimpleType.stBoo:
                    result = Elrevia.Vcl.Variants.VariantHelper.OrBoolean(ALeft, ARight);
                    break;
                case TSimpleType.stI32:
                    result = Elrevia.Vcl.Variants.VariantHelper.OrInt32(ALeft, ARight);
                    break;
                case TSimpleType.stU32:
                    result = Elrevia.Vcl.Variants.VariantHelper.OrUInt32(ALeft, ARight);
                    break;
                case TSimpleType.stI64:
                    result = Elrevia.Vcl.Variants.VariantHelper.OrInt64(ALeft, ARight);
                    break;
                case TSimpleType.stU64:
                    result = Elrevia.Vcl.Variants.VariantHelper.OrUInt64(ALeft, ARight);
                    break;
                case TSimpleType.stDec:
                case TSimpleType.stDtm:
                case TSimpleType.stDbl:
                case TSimpleType.stStr:
                    result = Elrevia.Vcl.Variants.VariantHelper.OrInt64(ALeft, ARight);
                    break;
                case TSimpleType.stObj:
                    if (!(Elrevia.Vcl.Variants.VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[] {
                        "op_BitwiseOr", "op_LogicalOr" }, out result)))
                        result = Elrevia.Vcl.Variants.VariantHelper.OrInt64(ALeft, ARight);
                    break;
            }
            return result;
        }

        [return: Elrevia.Vcl.Variants.Variant]
        public static object op_ExclusiveOr([System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] 
            object ALeft, [System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] object ARight) {
            object result = default;
            int leftType;
            int rightType;
            switch (FindSimpleType(ALeft, ARight, out leftType, out rightType)) {
                case TSimpleType.stErr:
                    Elrevia.Vcl.Variants.VariantHelper.VarInvalidOpError("LogicalXor", leftType, rightType);
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stEmp:
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stNul:
                    if (NullStrictOperations) {
                        Elrevia.Vcl.Variants.VariantHelper.VarInvalidNullOpError("LogicalXor");
                        result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    } else
                        result = Elrevia.Vcl.Variants.VariantHelper.Null();
                    break;
                case TSimpleType.stBoo:
                    result = Elrevia.Vcl.Variants.VariantHelper.XorAsBoolean(ALeft, ARight);
                    break;
                case TSimpleType.stI32:
                    result = Elrevia.Vcl.Variants.VariantHelper.XorAsInt32(ALeft, ARight);
                    break;
                case TSimpleType.stU32:
                    result = Elrevia.Vcl.Variants.VariantHelper.XorAsUInt32(ALeft, ARight);
                    break;
                case TSimpleType.stI64:
                    result = Elrevia.Vcl.Variants.VariantHelper.XorAsInt64(ALeft, ARight);
                    break;
                case TSimpleType.stU64:
                    result = Elrevia.Vcl.Variants.VariantHelper.XorAsUInt64(ALeft, ARight);
                    break;
                case TSimpleType.stDec:
                case TSimpleType.stDtm:
                case TSimpleType.stDbl:
                case TSimpleType.stStr:
                    result = Elrevia.Vcl.Variants.VariantHelper.XorAsInt64(ALeft, ARight);
                    break;
                case TSimpleType.stObj:
                    if (!(Elrevia.Vcl.Variants.VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[] { "op_ExclusiveOr"
                        }, out result)))
                        result = Elrevia.Vcl.Variants.VariantHelper.XorAsInt64(ALeft, ARight);
                    break;
            }
            return result;
        }

        [return: Elrevia.Vcl.Variants.Variant]
        public static object op_LeftShift([System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] 
            object ALeft, [System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] object ARight) {
            object result = default;
            int leftType;
            int rightType;
            switch (FindSimpleType(ALeft, ARight, out leftType, out rightType)) {
                case TSimpleType.stErr:
                    Elrevia.Vcl.Variants.VariantHelper.VarInvalidOpError("LeftShift", leftType, rightType);
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stEmp:
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stNul:
                    if (NullStrictOperations) {
                        Elrevia.Vcl.Variants.VariantHelper.VarInvalidNullOpError("LeftShift");
                        result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    } else
                        result = Elrevia.Vcl.Variants.VariantHelper.Null();
                    break;
                case TSimpleType.stBoo:
                case TSimpleType.stI32:
                    result = Elrevia.Vcl.Variants.VariantHelper.ShiftLeftAsInt32(ALeft, ARight);
                    break;
                case TSimpleType.stU32:
                    result = Elrevia.Vcl.Variants.VariantHelper.ShiftLeftAsUInt32(ALeft, ARight);
                    break;
                case TSimpleType.stI64:
                    result = Elrevia.Vcl.Variants.VariantHelper.ShiftLeftAsInt64(ALeft, ARight);
                    break;
                case TSimpleType.stU64:
                    result = Elrevia.Vcl.Variants.VariantHelper.ShiftLeftAsUInt64(ALeft, ARight);
                    break;
                case TSimpleType.stDec:
                case TSimpleType.stDtm:
                case TSimpleType.stDbl:
                case TSimpleType.stStr:
                    result = Elrevia.Vcl.Variants.VariantHelper.ShiftLeftAsInt64(ALeft, ARight);
                    break;
                case TSimpleType.stObj:
                    if (!(Elrevia.Vcl.Variants.VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[] {
                        "op_LeftShift", "op_SignedLeftShift" }, out result)))
                        result = Elrevia.Vcl.Variants.VariantHelper.ShiftLeftAsInt64(ALeft, ARight);
                    break;
            }
            return result;
        }

        [return: Elrevia.Vcl.Variants.Variant]
        public static object op_RightShift([System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] 
            object ALeft, [System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] object ARight) {
            object result = default;
            int leftType;
            int rightType;
            switch (FindSimpleType(ALeft, ARight, out leftType, out rightType)) {
                case TSimpleType.stErr:
                    Elrevia.Vcl.Variants.VariantHelper.VarInvalidOpError("RightShift", leftType, rightType);
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stEmp:
                    result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    break;
                case TSimpleType.stNul:
                    if (NullStrictOperations) {
                        Elrevia.Vcl.Variants.VariantHelper.VarInvalidNullOpError("RightShift");
                        result = Elrevia.Vcl.Variants.VariantHelper.Unassigned();
                    } else
                        result = Elrevia.Vcl.Variants.VariantHelper.Null();
                    break;
                case TSimpleType.stBoo:
                case TSimpleType.stI32:
                    result = Elrevia.Vcl.Variants.VariantHelper.ShiftRightAsInt32(ALeft, ARight);
                    break;
                case TSimpleType.stU32:
                    result = Elrevia.Vcl.Variants.VariantHelper.ShiftRightAsUInt32(ALeft, ARight);
                    break;
                case TSimpleType.stI64:
                    result = Elrevia.Vcl.Variants.VariantHelper.ShiftRightAsInt64(ALeft, ARight);
                    break;
                case TSimpleType.stU64:
                    result = Elrevia.Vcl.Variants.VariantHelper.ShiftRightAsUInt64(ALeft, ARight);
                    break;
                case TSimpleType.stDec:
                case TSimpleType.stDtm:
                case TSimpleType.stDbl:
                case TSimpleType.stStr:
                    result = Elrevia.Vcl.Variants.VariantHelper.ShiftRightAsInt64(ALeft, ARight);
                    break;
                case TSimpleType.stObj:
                    if (!(Elrevia.Vcl.Variants.VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[] {
                        "op_RightShift", "op_SignedRightShift" }, out result)))
                        result = Elrevia.Vcl.Variants.VariantHelper.ShiftRightAsInt64(ALeft, ARight);
                    break;
            }
            return result;
        }
        public static bool op_Equality(
            [System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Variants.Variant] object ALeft, [System.Runtime.InteropServices.InAttribute(
            ), Elrevia.Vcl.Variants.Variant] object ARight) {
            bool result = default;
            System.Exception excp;
            int leftType;
            int rightType;
            Elrevia.Vcl.Variants.TVariantRelationship rel = default;
            switch (FindSimpleType(ALeft, ARight, out leftType, out rightType)) {
                case TSimpleType.stErr:
                    Elrevia.Vcl.Variants.VariantHelper.VarInvalidOpError("Equal", leftType, rightType);
                    result = false;
                    break;
                case TSimpleType.stEmp:
                    result = leftType == 0 && rightType == 0;
                    break;
                case TSimpleType.stNul:
                    result = false;
                    switch (NullEqualityRule) {
                        case Elrevia.Vcl.Variants.TNullCompareRule.ncrError:
                            Elrevia.Vcl.Variants.VariantHelper.VarInvalidNullOpError("Equal");
                            break;
                        case Elrevia.Vcl.Variants.TNullCompareRule.ncrLoose:
                            result = leftType == 1 && rightType == 1;
                            break;
                    }
                    break;
                case TSimpleType.stBoo:
                    try {
                        result = Elrevia.Vcl.Variants.VariantHelper.ToBoolean(ALeft) == Elrevia.Vcl.Variants.VariantHelper.ToBoolean(ARight);
                    } catch (Exception excp1) {
                        object excval = excp1 is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)(excp1)).WrappedException : excp1;
                        Elrevia.Delphi.System.Unit.FExceptObject = excval;
                        result = Elrevia.Vcl.Variants.VariantHelper.EqualAsInt32(ALeft, ARight);
                        Elrevia.Delphi.System.Unit.FExceptObject = null;
                    }
                    break;
                case TSimpleType.stI32:
                    result = Elrevia.Vcl.Variants.VariantHelper.EqualAsInt32(ALeft, ARight);
                    break;
                case TSimpleType.stU32:
                    result = Elrevia.Vcl.Variants.VariantHelper.EqualAsUInt32(ALeft, ARight);
                    break;
                case TSimpleType.stI64:
                    result = Elrevia.Vcl.Variants.VariantHelper.EqualAsInt64(ALeft, ARight);
                    break;
                case TSimpleType.stU64:
                    result = Elrevia.Vcl.Variants.VariantHelper.EqualAsUInt64(ALeft, ARight);
                    break;
                case TSimpleType.stDec:
                    result = Elrevia.Vcl.Variants.VariantHelper.EqualAsDecimal(ALeft, ARight);
                    break;
                case TSimpleType.stDtm:
                    try {
                        result = Elrevia.Vcl.Variants.VariantHelper.ToDateTime(ALeft) == Elrevia.Vcl.Variants.VariantHelper.ToDateTime(ARight);
                    } catch (Exception excp2) {
                        object excval = excp2 is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)(excp2)).WrappedException : excp2;
                        Elrevia.Delphi.System.Unit.FExceptObject = excval;
                        result = Elrevia.Vcl.Variants.VariantHelper.EqualAsDouble(ALeft, ARight);
                        Elrevia.Delphi.System.Unit.FExceptObject = null;
                    }
                    break;
                case TSimpleType.stDbl:
                case TSimpleType.stStr:
                    result = Elrevia.Vcl.Variants.VariantHelper.EqualAsDouble(ALeft, ARight);
                    break;
                case TSimpleType.stObj:
                    if (Elrevia.Vcl.Variants.VariantHelper.FindUnifiedCompare(ALeft, ARight, out rel)) {
                        result = rel == Elrevia.Vcl.Variants.TVariantRelationship.vrEqual;
                    } else if (!(Elrevia.Vcl.Variants.VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[] { "op_Equality"
                        }, out result)))
                        try {
                            result = Elrevia.Vcl.Variants.VariantHelper.EqualAsDouble(ALeft, ARight);
                        } catch (Exception excp1) {
                            object excval = excp1 is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)(excp1)).WrappedException : excp1;
                            Elrevia.Delphi.System.Unit.FExceptObject = excval;
                            try {
                                result = Object.Equals(ALeft, ARight);
                            } catch (Exception excp2) {
                                Elrevia.Delphi.System.Unit.FExceptObject = excp2;
                                excp = excp2;
                                Elrevia.Vcl.Variants.VariantHelper.UnhandledOperationException(excp, "Equal", ALeft, ARight);
                                result = false;
                                Elrevia.Delphi.System.Unit.FExceptObject = null;
                            }
                            Elrevia.Delphi.System.Unit.FExceptObject = null;
                        }
                    break;
            }
            return result;
        }
    }
    #endregion
}
