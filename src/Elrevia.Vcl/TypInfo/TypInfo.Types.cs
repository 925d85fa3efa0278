/*
 * Declares a reflection-facing interface whose methods return a bool and pass method and unit-name
 * data through out parameters, plus enums for type, float, ordinal, method and parameter kinds.
 * Three enums come in pairs: a plain one numbered 0, 1, 2 and so on, and a Flags one named with a
 * trailing s whose same-named members hold the bit 1 << ordinal, so several kinds combine into one
 * set.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.TypInfo
{
    public interface IProxyTypInfoSupport
    {
        bool GetMethodProp(object AInstance, MemberInfo APropInfo, out Elrevia.Delphi.System.TMethod AMethod);
        bool SetMethodProp(object AInstance, MemberInfo APropInfo, [In] Elrevia.Delphi.System.TMethod AMethod);
        bool GetUnitName(Type ATypeInfo, out string AUnitName);
    }

    public enum TCachedDataBit : byte
    {
        ciMinValue = 0,
        ciMaxValue = 1,
        ciParams = 2
    }

    /// <summary>
    /// ciParams is ordinal 2 in TCachedDataBit and 4 here, so ciMinValue | ciParams = 5 marks both.
    /// </summary>
    [System.Serializable]
    [System.Flags]
    public enum TCachedDataBits : byte
    {
        ciMinValue = 1,
        ciMaxValue = 2,
        ciParams = 4
    }

    public enum TFloatType : byte
    {
        ftSingle = 0,
        ftDouble = 1,
        ftExtended = 2,
        ftComp = 3,
        ftCurr = 4
    }

    public enum TMethodKind : byte
    {
        mkProcedure = 0,
        mkFunction = 1,
        mkConstructor = 2,
        mkDestructor = 3,
        mkClassProcedure = 4,
        mkClassFunction = 5,
        mkClassConstructor = 6,
        mkOperatorOverload = 7,
        mkSafeProcedure = 8,
        mkSafeFunction = 9
    }

    public enum TOrdType : byte
    {
        otSByte = 0,
        otUByte = 1,
        otSWord = 2,
        otUWord = 3,
        otSLong = 4,
        otULong = 5
    }

    public enum TParamFlag : byte
    {
        pfVar = 0,
        pfConst = 1,
        pfArray = 2,
        pfAddress = 3,
        pfReference = 4,
        pfOut = 5
    }

    /// <summary>
    /// pfOut has ordinal 5 in TParamFlag, so here it is 1 &lt;&lt; 5 = 32; all six flags fit in the
    /// byte.
    /// </summary>
    [System.Serializable]
    [System.Flags]
    public enum TParamFlags : byte
    {
        pfVar = 1,
        pfConst = 2,
        pfArray = 4,
        pfAddress = 8,
        pfReference = 16,
        pfOut = 32
    }

    public enum TTypeKind : byte
    {
        tkUnknown = 0,
        tkInteger = 1,
        tkChar = 2,
        tkEnumeration = 3,
        tkFloat = 4,
        tkString = 5,
        tkSet = 6,
        tkClass = 7,
        tkMethod = 8,
        tkWChar = 9,
        tkLString = 10,
        tkWString = 11,
        tkVariant = 12,
        tkArray = 13,
        tkRecord = 14,
        tkInterface = 15,
        tkInt64 = 16,
        tkDynArray = 17
    }

    /// <summary>
    /// With eighteen flags the top bit is 1 &lt;&lt; 17 = 131072 for tkDynArray, which fits in
    /// neither a byte nor 16 bits, so this set has a uint base while TTypeKind stays a byte.
    /// </summary>
    [System.Serializable]
    [System.Flags]
    public enum TTypeKinds : uint
    {
        tkUnknown = 1,
        tkInteger = 2,
        tkChar = 4,
        tkEnumeration = 8,
        tkFloat = 16,
        tkString = 32,
        tkSet = 64,
        tkClass = 128,
        tkMethod = 256,
        tkWChar = 512,
        tkLString = 1024,
        tkWString = 2048,
        tkVariant = 4096,
        tkArray = 8192,
        tkRecord = 16384,
        tkInterface = 32768,
        tkInt64 = 65536,
        tkDynArray = 131072
    }
}
