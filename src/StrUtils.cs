/*
 * Provides Delphi-style string helpers: prefix and suffix tests, repetition, 1-based search,
 * Soundex phonetic codes and conversion to a character array. Soundex maps each character through
 * SoundexCode and the CSoundexTable field, SoundexSimilar compares two such codes for equality,
 * and SoundexProc fixes the length at lgFourChars. Search positions are 1-based, with 0 meaning
 * not found.
 */
#pragma warning disable CS0626
namespace Elrevia.Vcl.StrUtils
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Runtime.InteropServices;
    using Elrevia.Delphi;
    using Elrevia.Vcl.SysUtils;
    using Elrevia.Delphi.System;

    public class Unit
    {
        public static TCompareTextProc ResemblesProc;
        internal static byte[] AlphaNumeric;
        internal static readonly sbyte[] CSoundexTable;

        /// <summary>
        /// An exact match is tried first; only when it fails are both strings upper-cased with
        /// UpperCase and compared again, giving a case-insensitive test.
        /// </summary>
        public static bool StartsText([In] string ASubText, [In] string AText)
        {
            bool result;

            result = Elrevia.Vcl.StrUtils.Unit.StartsStr(ASubText, AText);
            if (!result)
                result = Elrevia.Vcl.StrUtils.Unit.StartsStr(Elrevia.Vcl.SysUtils.Unit.UpperCase(ASubText), Elrevia.Vcl.SysUtils.Unit.UpperCase(AText));

            return result;
        }

        public static bool StartsStr([In] string ASubText, [In] string AText)
        {
            bool result;
            bool LIsEqual;

            // Text that WStrCmp ranks equal to null gives false without calling StartsWith;
            // string.StartsWith(string) compares using the current culture.
            if ((Elrevia.Delphi.System.Unit.WStrCmp(AText, null) == 0) || !(AText.StartsWith(ASubText)))
                LIsEqual = false;
            else
                LIsEqual = true;

            result = LIsEqual;
            return result;
        }

        public static bool EndsStr([In] string ASubText, [In] string AText)
        {
            bool result;
            bool LIsEqual;

            if ((Elrevia.Delphi.System.Unit.WStrCmp(AText, null) == 0) || !(AText.EndsWith(ASubText)))
                LIsEqual = false;
            else
                LIsEqual = true;

            result = LIsEqual;
            return result;
        }

        public static string DupeString([In] string AText, int ACount)
        {
            string result;
            StringBuilder LBuilder;

            // Capacity is the final length, clamped to 0 for a negative count; an ACount of 0 or
            // less leaves the builder empty. Example: "ab" with 3 gives "ababab".
            LBuilder = new StringBuilder(System.Math.Max(0, (AText?.Length ?? 0) * ACount));
            if (ACount > 0)
            {
                do
                {
                    LBuilder.Append(AText);
                    ACount--;
                } while (ACount > 0);
            }

            result = LBuilder.ToString();
            return result;
        }

        public static int PosEx([In] string SubStr, [In] string S, [DefaultParameterValue(1)] int Offset)
        {
            int result;
            // Offset is 1-based and must fall within 1..Length of S; outside that, or for S that
            // WStrCmp ranks equal to null, the result is 0.
            if ((Offset <= 0) || (Elrevia.Delphi.System.Unit.WStrCmp(S, null) == 0) || (Offset > (S?.Length ?? 0)))
                return 0;

            // IndexOf is 0-based, hence Offset - 1, and its -1 for no match becomes 0. Example:
            // PosEx("b", "abcb", 3) searches from index 2, finds 3 and returns 4.
            result = (S?.IndexOf(SubStr, Offset - 1) ?? 0) + 1;
            return result;
        }

        internal static int SoundexCode(int AChar)
        {
            int result;

            int code = default;
            code = 0;
            // Only character codes 65 through 122 index the table, with 65 at position 0; anything
            // else yields 0, which Soundex treats as no digit.
            if ((AChar >= 65) && (AChar <= 122))
                code = CSoundexTable[AChar - 65];

            result = code;
            return result;
        }

        public static string Soundex([In] string AText, [DefaultParameterValue(TSoundexLength.lgFourChars)] TSoundexLength ALength)
        {
            string result;
            int LIndex;
            int LLength;
            int LCounter;
            int LPrevChar;

            string LResult = "";
            if (Elrevia.Delphi.System.Unit.WStrCmp(AText, "") != 0)
            {
                LResult = Convert.ToChar((uint)(Elrevia.Delphi.System.Unit.UpCase(AText[0]))).ToString();
                // The first letter's own code seeds LPrevChar, so an immediately following letter
                // with the same code adds no digit.
                LPrevChar = SoundexCode(AText[0]);

                int TempForEndIndex = 0;
                int TempForIndex = 2;
                TempForEndIndex = AText?.Length ?? 0;
                LCounter = TempForIndex;
                if (TempForEndIndex >= LCounter)
                {
                    // The bound is raised by one so the do-while visits positions 2 through Length
                    // inclusive, as a 1-based for loop would; one-character texts skip it.
                    TempForEndIndex += 1;
                    do
                    {
                        LIndex = SoundexCode(AText[LCounter - 1]);
                        // Only positive codes that differ from the previous one add a digit, and
                        // the loop stops as soon as the code reaches ALength.
                        if ((LIndex > 0) && (LIndex != LPrevChar))
                        {
                            LResult += LIndex.ToString();
                            if ((LResult?.Length ?? 0) == (int)(uint)ALength)
                                break;
                        }
                        // A code of -1 leaves LPrevChar unchanged, so equal codes on both sides of
                        // such a character collapse into one digit, while a 0 resets it.
                        if (LIndex != -1)
                            LPrevChar = LIndex;
                        LCounter++;
                    } while (LCounter != TempForEndIndex);
                }

                if ((LResult?.Length ?? 0) < (int)(uint)ALength)
                    LResult = (LResult + DupeString("0", (int)(uint)ALength)).Substring(1 - 1, (int)(uint)ALength);
            }

            result = LResult;
            return result;
        }

        public static bool SoundexSimilar([In] string AText, [In] string AOther, [DefaultParameterValue(TSoundexLength.lgFourChars)] TSoundexLength ALength)
        {
            bool result;
            result = Elrevia.Delphi.System.Unit.WStrCmp(Elrevia.Vcl.StrUtils.Unit.Soundex(AText, ALength), Elrevia.Vcl.StrUtils.Unit.Soundex(AOther, ALength)) == 0;
            return result;
        }

        public static bool SoundexProc([In] string AText, [In] string AOther)
        {
            bool result;
            result = Elrevia.Vcl.StrUtils.Unit.SoundexSimilar(AText, AOther, TSoundexLength.lgFourChars);
            return result;
        }

        public static char[] CharArrayOf([In] string AText)
        {
            char[] result = default;
            // Text equal to null per WStrCmp returns a new empty array rather than null.
            if (Elrevia.Delphi.System.Unit.WStrCmp(AText, null) != 0)
                result = AText.ToCharArray();
            else
            {
                char[] target;
                char[] LValue;

                LValue = result;
                char[] emptyArray = new char[0];
                target = emptyArray;
                if (LValue != null)
                {
                    int count;
                    if ((count = LValue.Length) > 0)
                        count = 0;
                    if (count > 0)
                        System.Array.Copy(LValue, target, count);
                }
                result = emptyArray;
            }
            return result;
        }
        public static void Initialization()
        {
        }
    }
}
#pragma warning restore CS0626
