/*
 * Declares a bool-returning two-string comparison delegate and a uint enum whose subrange bounds,
 * 1 to 2147483647, match its MinValue and MaxValue members.
 */
namespace Elrevia.Vcl.StrUtils
{
    public delegate bool TCompareTextProc(string AText, string AOther);

    [Elrevia.Delphi.System.TSubrange]
    [Elrevia.Delphi.System.TUnsignedSubrange(1u, 2147483647u, typeof(int))]
    public enum TSoundexLength : uint
    {
        MinValue = 1u,
        lgFourChars = 4u,
        MaxValue = 2147483647u
    }
}
