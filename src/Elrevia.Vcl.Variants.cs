/*
 * Declares byte enums for boolean-to-string casing, null comparison rules, thirteen simple type
 * codes from stErr = 0 to stObj = 12, and four comparison outcomes; none has a Flags attribute.
 */
namespace Elrevia.Vcl.Variants
{
    public enum TBooleanToStringRule : byte
    {
        bsrAsIs = 0,
        bsrLower = 1,
        bsrUpper = 2
    }

    public enum TNullCompareRule : byte
    {
        ncrError = 0,
        ncrStrict = 1,
        ncrLoose = 2
    }

    public enum TSimpleType : byte
    {
        stErr = 0,
        stEmp = 1,
        stNul = 2,
        stBoo = 3,
        stI32 = 4,
        stU32 = 5,
        stI64 = 6,
        stU64 = 7,
        stDec = 8,
        stDtm = 9,
        stDbl = 10,
        stStr = 11,
        stObj = 12
    }

    public enum TVariantRelationship : byte
    {
        vrEqual = 0,
        vrLessThan = 1,
        vrGreaterThan = 2,
        vrNotEqual = 3
    }
}
