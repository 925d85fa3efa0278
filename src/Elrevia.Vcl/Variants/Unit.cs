namespace Elrevia.Vcl.Variants
{
    using System;
    using System.Runtime.CompilerServices;
    using Elrevia.Delphi.System;

        /// <summary>
        /// The Variants unit: a Variant is a plain object; nil is Unassigned (varEmpty) and DBNull.Value is Null.
        /// The tables map a value's TypeCode to its variant type and the variant types to the simple types the
        /// operators of VariantHelper work in.
        /// </summary>
        public class Unit
        {
            /// <summary>The variant type (varXxx) of each System.TypeCode.</summary>
            internal static readonly int[] CTypeCodeToVarTypeArray;
            /// <summary>The simple type of each variant type 0 .. varDateTime.</summary>
            internal static readonly TSimpleType[] CVarTypeToSimpleTypeArray;
            /// <summary>The simple type two operands are brought to: [left, right].</summary>
            internal static readonly TSimpleType[,] CCoercionMatrix;

            static Unit()
            {
                CTypeCodeToVarTypeArray = new int[]
                {
                    0,  // Empty
                    12, // Object
                    1,  // DBNull
                    11, // Boolean
                    22, // Char
                    16, // SByte
                    17, // Byte
                    2,  // Int16
                    18, // UInt16
                    3,  // Int32
                    19, // UInt32
                    20, // Int64
                    21, // UInt64
                    4,  // Single
                    5,  // Double
                    14, // Decimal
                    23, // DateTime
                    12, // (no TypeCode 17)
                    8   // String
                };
                CVarTypeToSimpleTypeArray = new TSimpleType[]
                {
                    TSimpleType.stEmp, // 0 Empty
                    TSimpleType.stNul, // 1 Null
                    TSimpleType.stI32, // 2 Smallint
                    TSimpleType.stI32, // 3 Integer
                    TSimpleType.stDbl, // 4 Single
                    TSimpleType.stDbl, // 5 Double
                    TSimpleType.stDec, // 6 Currency
                    TSimpleType.stDtm, // 7 Date (TDateTime)
                    TSimpleType.stStr, // 8 String
                    TSimpleType.stErr, // 9
                    TSimpleType.stErr, // 10
                    TSimpleType.stBoo, // 11 Boolean
                    TSimpleType.stObj, // 12 Object
                    TSimpleType.stErr, // 13
                    TSimpleType.stDec, // 14 Decimal
                    TSimpleType.stErr, // 15
                    TSimpleType.stI32, // 16 ShortInt
                    TSimpleType.stI32, // 17 Byte
                    TSimpleType.stI32, // 18 Word
                    TSimpleType.stU32, // 19 LongWord
                    TSimpleType.stI64, // 20 Int64
                    TSimpleType.stU64, // 21 UInt64
                    TSimpleType.stStr, // 22 Char
                    TSimpleType.stDtm  // 23 DateTime
                };
                CCoercionMatrix = new TSimpleType[13, 13];
                for (int L = 0; L < 13; L++)
                    for (int R = 0; R < 13; R++)
                        CCoercionMatrix[L, R] = Coerce((TSimpleType)L, (TSimpleType)R);

                RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
                RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
                RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysConst.Unit).TypeHandle);
            }

            /// <summary>
            /// The simple type a binary operation on ALeft and ARight works in: an error stays an error, Null wins,
            /// Unassigned takes the other side's type, objects win over scalars, a string meets a date as a date and
            /// any other scalar as a string (number first, text when that fails); numbers widen to the narrowest
            /// type that holds both sides.
            /// </summary>
            private static TSimpleType Coerce(TSimpleType ALeft, TSimpleType ARight)
            {
                if (ALeft == TSimpleType.stErr || ARight == TSimpleType.stErr)
                    return TSimpleType.stErr;
                if (ALeft == TSimpleType.stNul || ARight == TSimpleType.stNul)
                    return TSimpleType.stNul;
                if (ALeft == TSimpleType.stEmp)
                    return ARight;
                if (ARight == TSimpleType.stEmp || ALeft == ARight)
                    return ALeft;
                if (ALeft == TSimpleType.stObj || ARight == TSimpleType.stObj)
                    return TSimpleType.stObj;
                if (ALeft == TSimpleType.stDtm || ARight == TSimpleType.stDtm)
                    return TSimpleType.stDtm;
                if (ALeft == TSimpleType.stStr || ARight == TSimpleType.stStr)
                    return TSimpleType.stStr;
                if (ALeft == TSimpleType.stBoo)
                    return ARight;
                if (ARight == TSimpleType.stBoo)
                    return ALeft;
                if (ALeft == TSimpleType.stDbl || ARight == TSimpleType.stDbl)
                    return TSimpleType.stDbl;
                if (ALeft == TSimpleType.stDec || ARight == TSimpleType.stDec)
                    return TSimpleType.stDec;
                // Two different integer types: stI32, stU32, stI64, stU64.
                bool Signed = ALeft == TSimpleType.stI32 || ALeft == TSimpleType.stI64 ||
                    ARight == TSimpleType.stI32 || ARight == TSimpleType.stI64;
                if (ALeft == TSimpleType.stU64 || ARight == TSimpleType.stU64)
                    return Signed ? TSimpleType.stDec : TSimpleType.stU64;
                return TSimpleType.stI64;
            }

            /// <summary>The Null variant.</summary>
            [return: Variant]
            public static object Null()
            {
                return DBNull.Value;
            }

            /// <summary>The Unassigned (empty) variant.</summary>
            [return: Variant]
            public static object Unassigned()
            {
                return null;
            }

            /// <summary>The variant type (varXxx) of a value; arrays have the varArray bit ($2000) set.</summary>
            public static int VarType([System.Runtime.InteropServices.In, Variant] object V)
            {
                return VariantHelper.VarType(V);
            }

            /// <summary>True when the value is a variant array.</summary>
            public static bool VarIsArray([System.Runtime.InteropServices.In, Variant] object V)
            {
                return V is Array;
            }
        }
}
