using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using D = Elrevia.Delphi.System.Unit;
using AnsiString = Elrevia.Delphi.System.AnsiString;
using Currency = Elrevia.Delphi.System.Currency;
using TDateTime = Elrevia.Delphi.System.TDateTime;
using LongBool = Elrevia.Delphi.System.LongBool;
using TTextLineBreakStyle = Elrevia.Delphi.System.TTextLineBreakStyle;
using EConvertError = Elrevia.Delphi.System.EConvertError;

namespace Elrevia.Vcl.SysUtils {

  public partial class Unit {
#pragma warning disable 1591
    /// <summary>
    /// GetFormatSettings fills these from the current culture. FormatBuf, FloatToStrF, CurrToStrF,
    /// TryStrToFloat, TryStrToCurr and DateTimeToString read them on every call, so a change takes
    /// effect at the next call.
    /// </summary>
    public static String CurrencyString;
    /// <summary>
    /// CurrencyFormat picks one of the four layouts of AddCurrencySymbol (0 to 3), and
    /// NegCurrFormat one of the sixteen of AddNegCurrencySymbol (0 to 15). Both are also copied
    /// into a NumberFormatInfo, which throws on values outside the range it accepts.
    /// </summary>
    public static byte CurrencyFormat = 0;
    public static byte NegCurrFormat = 0;
    public static String ThousandSeparator;
    public static String DecimalSeparator;
    public static byte CurrencyDecimals = 0;
    public static String DateSeparator;
    public static String ShortDateFormat;
    public static String LongDateFormat;
    public static String TimeSeparator;
    public static String TimeAMString;
    public static String TimePMString;
    public static String ShortTimeFormat;
    public static String LongTimeFormat;
    public static String[] ShortMonthNames;
    public static String[] LongMonthNames;
    public static String[] ShortDayNames;
    public static String[] LongDayNames;
    public static TSysLocale SysLocale;
    public static UInt16 TwoDigitYearCenturyWindow;
    public static String ListSeparator;
    public static String[] TrueBoolStrs;
    public static String[] FalseBoolStrs;
    /// <summary>
    /// Cumulative days before each month: row 0 for a common year, row 1 for a leap year, and index
    /// 12 holds the number of days in the year. For example, 1 March of a leap year is day
    /// MonthDays[1][2] + 1 = 61.
    /// </summary>
    public static readonly UInt16[][] MonthDays = new[] {new UInt16[] {(ushort)(0), (ushort)(31), (ushort)(59), (ushort)(90), (ushort)(120), (ushort)(151), (ushort)(181), (ushort)(212), (ushort)(243), (ushort)(273), (ushort)(304), (ushort)(334), (ushort)(365)}, new UInt16[] {(ushort)(0), (ushort)(31), (ushort)(60), (ushort)(91), (ushort)(121), (ushort)(152), (ushort)(182), (ushort)(213), (ushort)(244), (ushort)(274), (ushort)(305), (ushort)(335), (ushort)(366)}};
    public static String HexDisplayPrefix;
    public static char PathDelim = '\0';
    public static char DriveDelim = '\0';
    public static char PathSep = '\0';
    /// <summary>
    /// A 256-bit set in 32 bytes, one bit per byte value. InitLeadBytes sets the bits for the lead
    /// bytes of the default ANSI code page.
    /// </summary>
    public static byte[] LeadBytes = new byte[32];
    public static String EmptyStr;
    public static String EmptyWideStr;
    public static Int32 Win32Platform;
    public static Int32 Win32MajorVersion;
    public static Int32 Win32MinorVersion;
    public static Int32 Win32BuildNumber;
    public static String Win32CSDVersion;
#pragma warning restore 1591

    internal static byte[] AlphaNumeric;
    internal static byte[] AlphaNumericDot;
    /// <summary>
    /// BoolToStr indexes this with B ? 1 : 0, so false prints as "0" and true as "-1".
    /// </summary>
    internal static readonly String[] cSimpleBoolStrs = new[] {"0", "-1"};
    internal static readonly float FMSecsPerDay;
    internal static readonly Int32 IMSecsPerDay;
    /// <summary>
    /// Indexed by the access part of a file mode: 0 read, 1 write, 2 read/write. fmOpenRead
    /// therefore selects FileAccess.Read.
    /// </summary>
    internal static readonly FileAccess[] AccessMode = new [] { FileAccess.Read, FileAccess.Write, FileAccess.ReadWrite };
    internal static readonly FileShare[] ShareMode;
    internal static readonly SeekOrigin[] SeekOrigins = new [] { SeekOrigin.Begin, SeekOrigin.Current, SeekOrigin.End };
    /// <summary>
    /// Null until InitLocaleOverride has run; afterwards it is never null.
    /// </summary>
    internal static CultureInfo OverrideUICulture;

    /// <summary>
    /// Always throws, so code after a call to it is never reached.
    /// </summary>
    internal static void ConvertErrorFmt([In] String ResString, [In] params object[] Args)
    {
      throw new EConvertError(Format(ResString, Args));
    }

    /// <summary>
    /// Returns a copy of the specified string with alphabetic characters converted to upper-case.
    /// </summary>
    /// <param name="S">Specifies the string to be converted to upper-case.</param>
    /// <returns>Returns a copy of the specified string with alphabetic characters converted to upper-case, or an empty string if S is empty.</returns>
    /// <seealso cref="LowerCase"/>
    public static String UpperCase([In] String S)
    {
      // ToUpper follows the current culture's casing rules.
      if (D.WStrCmp(S, null) != 0) return S.ToUpper();
      else return "";
    }

    /// <summary>
    /// Returns a copy of the specified string with alphabetic characters converted to lower-case.
    /// </summary>
    /// <param name="S">Specifies the string to be converted to lower-case.</param>
    /// <returns>Returns a copy of the specified string with alphabetic characters converted to lower-case, or an empty string if S is empty.</returns>
    /// <seealso cref="UpperCase"/>
    /// <seealso cref="WideLowerCase"/>
    public static String LowerCase([In] String S)
    {
      if (D.WStrCmp(S, null) != 0) return S.ToLower();
      else return "";
    }

    /// <summary>
    /// Compares two strings with case-sensitivity.
    /// </summary>
    /// <param name="S1">Specifies the first string to compare.</param>
    /// <param name="S2">Specifies the second string to compare.</param>
    /// <returns>
    /// <para>Returns an integer less than zero if S1 sorts less than S2.</para>
    /// <para>Returns zero if the strings are equal.</para>
    /// <para>Returns an integer greater than zero if S1 sorts greater than S2.</para>
    /// </returns>
    /// <remarks>The comparison is ordinal.</remarks>
    /// <seealso cref="CompareText"/>
    /// <seealso cref="AnsiCompareStr"/>
    public static int CompareStr([In] String S1, [In] String S2)
    {
      // Ordinal comparison of UTF-16 code units. Null sorts before any string, the empty one
      // included.
      return String.CompareOrdinal(S1, S2);
    }

    /// <summary>
    /// Determines if two strings are the same with case-sensitivity.
    /// </summary>
    /// <param name="S1">Specifies the first string to compare.</param>
    /// <param name="S2">Specifies the second string to compare.</param>
    /// <returns>Returns True if the strings are the same, or False if they are not.</returns>
    /// <remarks>Maps to CompareStr(S1, S2) == 0.</remarks>
    /// <seealso cref="CompareStr"/>
    /// <seealso cref="SameText"/>
    public static bool SameStr([In] String S1, [In] String S2)
    {
      return CompareStr(S1, S2) == 0;
    }

    /// <summary>
    /// Compares two strings without case-sensitivity.
    /// </summary>
    /// <param name="S1">Specifies the first string to compare.</param>
    /// <param name="S2">Specifies the second string to compare.</param>
    /// <returns>
    /// <para>Returns an integer less than zero if S1 sorts less than S2.</para>
    /// <para>Returns zero if the strings are equal.</para>
    /// <para>Returns an integer greater than zero if S1 sorts greater than S2.</para>
    /// </returns>
    /// <remarks>
    /// Characters are compared one by one after conversion to upper-case. If one string is a prefix of the other,
    /// the difference of the lengths is returned.
    /// </remarks>
    /// <seealso cref="CompareStr"/>
    /// <seealso cref="SameText"/>
    /// <seealso cref="AnsiCompareText"/>
    public static int CompareText([In] String S1, [In] String S2)
    {
      // A null string counts as empty. The result is the difference between the first unequal
      // upper-cased characters, or else between the lengths. For example, CompareText("ab", "ABC")
      // returns 2 - 3 = -1.
      int Result;
      int I, LI1, LI2;

      LI1 = (S1 != null ? S1.Length : 0);
      LI2 = (S2 != null ? S2.Length : 0);
      for (I = 1; I <= LI1; I++)
      {
        // S1 is longer and has matched S2 so far, so the result is 1 rather than the length
        // difference. CompareText("abc", "ab") returns 1, while the reverse returns -1.
        if (I > LI2)
        {
          return 1;
        }
        Result = D.UpCase(S1[I - 1]) - D.UpCase(S2[I - 1]);
        if (Result != 0)
        {
          return Result;
        }
      }

      return LI1 - LI2;
    }

    /// <summary>
    /// Determines if two strings are the same without case-sensitivity.
    /// </summary>
    /// <param name="S1">Specifies the first string to compare.</param>
    /// <param name="S2">Specifies the second string to compare.</param>
    /// <returns>Returns True if the strings are the same, or False if they are not.</returns>
    /// <remarks>Maps to CompareText(S1, S2) == 0.</remarks>
    /// <seealso cref="CompareText"/>
    /// <seealso cref="SameStr"/>
    public static bool SameText([In] String S1, [In] String S2)
    {
      return CompareText(S1, S2) == 0;
    }

    /// <summary>
    /// Compares two strings with case-sensitivity.
    /// </summary>
    /// <param name="S1">Specifies the first string to compare.</param>
    /// <param name="S2">Specifies the second string to compare.</param>
    /// <returns>
    /// <para>Returns an integer less than zero if S1 sorts less than S2.</para>
    /// <para>Returns zero if the strings are equal.</para>
    /// <para>Returns an integer greater than zero if S1 sorts greater than S2.</para>
    /// </returns>
    /// <remarks>AnsiCompareStr has the same behavior as <see cref="WideCompareStr"/>.</remarks>
    /// <seealso cref="CompareStr"/>
    /// <seealso cref="AnsiCompareText"/>
    /// <seealso cref="WideCompareStr"/>
    public static int AnsiCompareStr([In] String S1, [In] String S2)
    {
      return WideCompareStr(S1, S2);
    }

    /// <summary>
    /// Compares two ANSI strings without case-sensitivity.
    /// </summary>
    /// <param name="S1">Specifies the first string to compare.</param>
    /// <param name="S2">Specifies the second string to compare.</param>
    /// <returns>
    /// <para>Returns an integer less than zero if S1 sorts less than S2.</para>
    /// <para>Returns zero if the strings are equal.</para>
    /// <para>Returns an integer greater than zero if S1 sorts greater than S2.</para>
    /// </returns>
    /// <remarks>The strings are converted and compared with <see cref="WideCompareText"/>.</remarks>
    /// <seealso cref="CompareText"/>
    /// <seealso cref="WideCompareText"/>
    public static int AnsiCompareText([In] AnsiString S1, [In] AnsiString S2)
    {
      // Both AnsiStrings become strings first, so the culture-aware comparison of WideCompareText
      // applies.
      return WideCompareText(D.StringOf(S1.Data), D.StringOf(S2.Data));
    }

    /// <summary>
    /// Compares two strings without case-sensitivity.
    /// </summary>
    /// <param name="S1">Specifies the first string to compare.</param>
    /// <param name="S2">Specifies the second string to compare.</param>
    /// <returns>
    /// <para>Returns an integer less than zero if S1 sorts less than S2.</para>
    /// <para>Returns zero if the strings are equal.</para>
    /// <para>Returns an integer greater than zero if S1 sorts greater than S2.</para>
    /// </returns>
    /// <remarks>AnsiCompareText has the same behavior as <see cref="WideCompareText"/>.</remarks>
    /// <seealso cref="CompareText"/>
    /// <seealso cref="AnsiCompareStr"/>
    /// <seealso cref="WideCompareText"/>
    public static int AnsiCompareText([In] String S1, [In] String S2)
    {
      return WideCompareText(S1, S2);
    }

    /// <summary>
    /// Determines if two strings are the same without case-sensitivity.
    /// </summary>
    /// <param name="S1">Specifies the first string to compare.</param>
    /// <param name="S2">Specifies the second string to compare.</param>
    /// <returns>Returns True if the strings are the same, or False if they are not.</returns>
    /// <remarks>AnsiSameText maps to the following: WideCompareText(S1, S2) == 0.</remarks>
    /// <seealso cref="AnsiCompareText"/>
    /// <seealso cref="WideSameText"/>
    public static bool AnsiSameText([In] String S1, [In] String S2)
    {
      return WideCompareText(S1, S2) == 0;
    }

    /// <summary>
    /// Returns a copy of the specified string with alphabetic characters converted to lower-case.
    /// </summary>
    /// <param name="S">Specifies the string to be converted to lower-case.</param>
    /// <returns>Returns a copy of the specified string with alphabetic characters converted to lower-case, or an empty string if S is empty.</returns>
    /// <seealso cref="LowerCase"/>
    /// <seealso cref="AnsiLowerCaseFileName"/>
    public static String WideLowerCase([In] String S)
    {
      if (D.WStrCmp(S, null) != 0) return S.ToLower();
      else return "";
    }

    /// <summary>
    /// Compares two strings with case-sensitivity, using the current culture.
    /// </summary>
    /// <param name="S1">Specifies the first string to compare.</param>
    /// <param name="S2">Specifies the second string to compare.</param>
    /// <returns>
    /// <para>Returns an integer less than zero if S1 sorts less than S2.</para>
    /// <para>Returns zero if the strings are equal.</para>
    /// <para>Returns an integer greater than zero if S1 sorts greater than S2.</para>
    /// </returns>
    /// <seealso cref="CompareStr"/>
    /// <seealso cref="AnsiCompareStr"/>
    /// <seealso cref="WideCompareText"/>
    public static int WideCompareStr([In] String S1, [In] String S2)
    {
      // Culture-sensitive under the current culture, unlike the ordinal CompareStr, so the two can
      // order the same pair of strings differently.
      return String.Compare(S1, S2, false);
    }

    /// <summary>
    /// Compares two strings without case-sensitivity, using the current culture.
    /// </summary>
    /// <param name="S1">Specifies the first string to compare.</param>
    /// <param name="S2">Specifies the second string to compare.</param>
    /// <returns>
    /// <para>Returns an integer less than zero if S1 sorts less than S2.</para>
    /// <para>Returns zero if the strings are equal.</para>
    /// <para>Returns an integer greater than zero if S1 sorts greater than S2.</para>
    /// </returns>
    /// <seealso cref="CompareText"/>
    /// <seealso cref="AnsiCompareText"/>
    /// <seealso cref="WideCompareStr"/>
    /// <seealso cref="WideSameText"/>
    public static int WideCompareText([In] String S1, [In] String S2)
    {
      // Case is ignored according to the current culture's rules.
      return String.Compare(S1, S2, true);
    }

    /// <summary>
    /// Determines if two strings are the same without case-sensitivity.
    /// </summary>
    /// <param name="S1">Specifies the first string to compare.</param>
    /// <param name="S2">Specifies the second string to compare.</param>
    /// <returns>Returns True if the strings are the same, or False if they are not.</returns>
    /// <remarks>WideSameText maps to the following: WideCompareText(S1, S2) == 0.</remarks>
    /// <seealso cref="AnsiSameText"/>
    /// <seealso cref="WideCompareText"/>
    public static bool WideSameText([In] String S1, [In] String S2)
    {
      return WideCompareText(S1, S2) == 0;
    }

    /// <summary>
    /// Identifies if a string (Substr) is a substring of another string (S), and returns the position in the other string where the match begins.
    /// </summary>
    /// <param name="Substr">Specifies the substring to find in the other string S.</param>
    /// <param name="S">Specifies the string to search in.</param>
    /// <returns>
    /// <para>Returns 0 if the Substr was not found</para>
    /// <para>Returns a value greater than 0 where the match begins.</para>
    /// </returns>
    public static int AnsiPos([In] String Substr, [In] String S)
    {
      // The result is 1-based: a match at the first character of S returns 1.
      return D.Pos(Substr, S);
    }

    /// <summary>
    /// Builds an enclosed version of a string.
    /// </summary>
    /// <param name="S">String to enclose.</param>
    /// <returns>An enclosed version of S where every apostrophe is replaced by two consecutive apostrophes in addition to adding an apostrophe at both boundaries.</returns>
    /// <see cref="QuotedStr(string, char)"/>
    public static String QuotedStr([In] String S)
    {
      return Unit.QuotedStr(S, '\'');
    }

    /// <summary>
    /// Builds an enclosed version of a string.
    /// </summary>
    /// <param name="S">String to enclose.</param>
    /// <param name="QuoteChar">QuoteChar argument specifies the character used as a quotation mark.</param>
    /// <returns>An enclosed version of S where every QuoteChar is replaced by two consecutive QuoteChar's in addition to adding a QuoteChar at both boundaries.</returns>
    /// <see cref="QuotedStr(string)"/>
    /// <see cref="DequotedStr"/>
    public static String QuotedStr([In] String S, char QuoteChar)
    {
      int i;
      // A null S gives an empty builder, so the result is just two QuoteChars.
      StringBuilder buffer = new StringBuilder(S);

      // The loop runs backwards so that inserting characters does not move
      // the positions that are still to be examined.
      for ( i = buffer.Length - 1; i >= 0; i--)
      {
        // Insert places the extra QuoteChar in front of the one found, so QuotedStr("it's") gives
        // 'it''s'.
        if (buffer[i] == QuoteChar) buffer.Insert(i, QuoteChar);
      }

      buffer.Insert(0, QuoteChar);
      buffer.Append(QuoteChar);
      return buffer.ToString();
    }

    /// <summary>
    /// Extracts the quoted text that starts at a given position in a string.
    /// </summary>
    /// <param name="S">String holding the quoted text.</param>
    /// <param name="QuoteChar">Character used as a quotation mark.</param>
    /// <param name="p">1-based position of the opening QuoteChar; on return, the position after the closing QuoteChar.</param>
    /// <returns>The text between the quotation marks with doubled QuoteChar's reduced to one, or an empty string if S is empty or no QuoteChar is at position p.</returns>
    /// <see cref="QuotedStr(string, char)"/>
    public static String DequotedStr([In] String S, char QuoteChar, ref int p)
    {
      // p must be a valid 1-based position in S, or reading S[p - 1] throws. Example: for the text
      // 'a''b'x and p = 1, the result is a'b and p ends at 7, just past the closing quote.
      if (D.WStrCmp(S, "") == 0 || S[p - 1] != QuoteChar)
        return "";

      // If there is no closing QuoteChar, text after the last doubled pair is not returned and p
      // ends at len + 1. For the text 'abc the result is empty.
      int len = (S != null ? S.Length : 0);

      bool finished = false;
      StringBuilder dest = new StringBuilder();

      // Skip the leading QuoteChar.
      int mark = ++p;
      for (; p <= len && !finished; p++)
      {
        if (S[p - 1] == QuoteChar)
        {
          // The p == len test comes first, so S[p] is read only when a next character exists. A
          // QuoteChar as the last character always ends the text.
          if (p == len || S[p + 1 - 1] != QuoteChar)
          {
            // Single quote mark: this is the terminator.
            dest.Append(D.Copy(S, mark, p - mark));
            finished = true;
          }
          else
          {
            // Doubled quote mark: keep one of them.
            p = p + 1;
            dest.Append(D.Copy(S, mark, p - mark));
            // The next segment starts after the second QuoteChar of the pair.
            mark = p + 1;
          }
        }
      }

      return dest.ToString();
    }

    /// <summary>
    /// Adjusts the line breaks in a string to support the line break style specified.
    /// </summary>
    /// <param name="S">String to adjust for line break conformance.</param>
    /// <param name="Style"><see cref="TTextLineBreakStyle.tlbsCRLF"/> turns every line feed into a carriage return/line feed pair, otherwise every carriage return/line feed pair is turned into a line feed.</param>
    /// <returns>The adjusted version of string 'S'.</returns>
    public static String AdjustLineBreaks([In] String S, [DefaultParameterValueAttribute(TTextLineBreakStyle.tlbsCRLF)] TTextLineBreakStyle Style)
    {
      // Inserts a CR before every LF that does not already follow one, so a LF b CR LF c becomes a
      // CR LF b CR LF c. A lone CR is left as it is in both styles.
      if (Style == TTextLineBreakStyle.tlbsCRLF)
      {
        int I,j;
        StringBuilder Dest = new StringBuilder(S);
        // j counts the CRs inserted so far; each position in S sits j places further on in Dest.
        j = 0;
        I = D.Pos("\n", S) - 1;
        while (I >= 0) {
          if ((((I == 0)) || (S[I - 1] != '\r'))) {
            Dest.Insert(I + j, '\r');
            j = j + 1;
          }
          I = StrUtils.Unit.PosEx("\n", S, I + 2) - 1;
        }

        return Dest.ToString();
      }

      // Only CR LF pairs become LF; a lone CR stays.
      return StringReplace(S, "\r\n", "\n", TReplaceFlags.rfReplaceAll);
    }

    /// <summary>
    /// Frees the specified object and sets the reference to 'nil'.
    /// </summary>
    /// <param name="Obj">Specifies the object to be freed and set to 'nil'.</param>
    public static void FreeAndNil(ref Object Obj)
    {
      // Obj is cleared only after Free returns. If Free throws, Obj still holds the reference.
      Elrevia.Delphi.System.TObjectHelper.Free(Obj);
      Obj = null;
    }

    /// <summary>
    /// Returns True if the specified string is a valid identifier (optionally made of several identifiers separated by periods).
    /// </summary>
    /// <param name="Ident">The string value to be examined.</param>
    /// <param name="AllowDots">Indicates if periods are allowed in the identifier.</param>
    /// <returns>Returns True if the string starts with a letter or underscore and holds only letters, digits, underscores (and periods if allowed), otherwise False.</returns>
    public static bool IsValidIdent([In] String Ident, [DefaultParameterValueAttribute(false)] bool AllowDots)
    {
      int i, l;

      bool Result = false;
      char C;

      // Null and empty strings are not identifiers.
      if ((Ident??"").Length != 0) {
        C = Ident[0];
        // The first character must be an ASCII letter or '_'. Digits, dots and non-ASCII letters
        // are rejected in this position.
        if (C >= 'A' && (C <= 'Z' || C == '_' || (C >= 'a' && C <= 'z'))) {
          l = Ident.Length;
          for (i = 2; i <= l; i++) {
            C = Ident[i - 1];
            // With AllowDots, a dot is accepted anywhere after the first character, including
            // doubled or trailing dots, and a digit may follow a dot.
            if (AllowDots && C == '.')
              continue;
            // Any character outside 0-9, A-Z, '_' and a-z ends the test with false.
            if (C < '0' || (C > '9' && (C < 'A' || (C > 'Z' && C != '_' && (C < 'a' || C > 'z'))))) {
              return false;
            }
          }
          Result = true;
        }
      }
      return Result;
    }

    /// <summary>
    /// Returns a string made up of the supplied integer.
    /// </summary>
    /// <param name="Value">Specifies the integer value for the conversion. Negative integers will contain a leading '-' sign in the result.</param>
    /// <returns>Returns string containing the integer value passed.</returns>
    /// <see cref="IntToStr(long)"/>
    /// <see cref="UIntToStr(uint)"/>
    /// <see cref="UIntToStr(ulong)"/>
    public static String IntToStr(int Value)
    {
      return Convert.ToString(Value);
    }

    /// <summary>
    /// Returns a string made up of the supplied integer.
    /// </summary>
    /// <param name="Value">Specifies the integer value for the conversion. Negative integers will contain a leading '-' sign in the result.</param>
    /// <returns>Returns string containing the integer value passed.</returns>
    /// <see cref="IntToStr(int)"/>
    /// <see cref="UIntToStr(uint)"/>
    /// <see cref="UIntToStr(ulong)"/>
    public static String IntToStr(Int64 Value)
    {
      return Convert.ToString(Value);
    }

    /// <summary>
    /// Returns a string representing the specified positive integer
    /// </summary>
    /// <param name="Value">Specifies the integer value to convert to a string.</param>
    /// <returns>String containing the specified integer.</returns>
    /// <see cref="UIntToStr(ulong)"/>
    public static String UIntToStr(uint Value)
    {
      return Convert.ToString(Value);
    }

    /// <summary>
    /// Returns a string representing the specified positive integer
    /// </summary>
    /// <param name="Value">Specifies the integer value to convert to a string.</param>
    /// <returns>String containing the specified integer.</returns>
    /// <see cref="UIntToStr(uint)"/>
    public static String UIntToStr(ulong Value)
    {
      return Convert.ToString(Value);
    }

    /// <summary>
    /// Returns the integer equivalent of the string with the specified default value.
    /// </summary>
    /// <param name="S">Specifies the string to convert to an integer.</param>
    /// <param name="Default">Specifies the default value to be used in case 'S' cannot be converted to an integer.</param>
    /// <returns>Returns an integer representing the string, or the integer specified by 'Default' in case the string could not be converted to an integer.</returns>
    public static int StrToIntDef([In] String S, int Default)
    {
      int Result;

      // Default replaces any result that TryStrToInt reports as failed, overflow included.
      if (!TryStrToInt(S, out Result))
        Result = Default;
      return Result;
    }

    /// <summary>
    /// Converts the specified string into an integer without raising exceptions.
    /// </summary>
    /// <param name="S">Specifies the string to be converted into an integer.</param>
    /// <param name="Value">Specifies the resultant integer after conversion.</param>
    /// <returns>Returns False if the string could not be converted (like it either overflows or contains invalid characters) or True if the string was converted.</returns>
    public static bool TryStrToInt([In] String S, out int Value)
    {
      int Code = default;
      // Success is judged by Code alone, where zero means the whole string parsed. Value holds
      // whatever ValLong returned, even when false is returned.
      Value = D.ValLong(S, ref Code);
      return Code == 0;
    }

    /// <summary>
    /// Converts the specified string into an unsigned 32-bit integer without raising exceptions.
    /// </summary>
    /// <param name="S">Specifies the string to be converted into an 32-bit unsigned integer.</param>
    /// <param name="Value">Specifies the resultant 32-bit unsigned integer after conversion.</param>
    /// <returns>Returns False if the string could not be converted (like it either overflows or contains invalid characters) or True if the string was converted.</returns>
    public static bool TryStrToLongWord([In] String S, out UInt32 Value)
    {
      int Code = default;
      Value = D.ValLongWord(S, ref Code);
      return Code == 0;
    }

    /// <summary>
    /// Converts the specified string into a 64-bit integer without raising exceptions.
    /// </summary>
    /// <param name="S">Specifies the string to be converted into an Int64.</param>
    /// <param name="Value">Specifies the resultant Int64 after conversion.</param>
    /// <returns>Returns False if the string could not be converted (like it either overflows or contains invalid characters) or True if the string was converted.</returns>
    public static bool TryStrToInt64([In] String S, out Int64 Value)
    {
      int Code = default;
      Value = D.ValInt64(S, ref Code);
      return Code == 0;
    }

    /// <summary>
    /// Converts the specified string into an UInt64 without raising exceptions.
    /// </summary>
    /// <param name="S">Specifies the string to be converted into an UInt64.</param>
    /// <param name="Value">Specifies the resultant UInt64 after conversion.</param>
    /// <returns>Returns False if the string could not be converted (like it either overflows or contains invalid characters) or True if the string was converted.</returns>
    public static bool TryStrToUInt64([In] String S, out UInt64 Value)
    {
      int Code = default;
      Value = D.ValUInt64(S, ref Code);
      return Code == 0;
    }

    /// <summary>
    /// Replaces a portion of one string with new content.
    /// </summary>
    /// <param name="S">String to search for the pattern in.</param>
    /// <param name="OldPattern">Pattern to search for.</param>
    /// <param name="NewPattern">If the search pattern is found, replace it with this pattern instead.</param>
    /// <param name="Flags">rfIgnoreCase makes the search case-insensitive; rfReplaceAll replaces every occurrence instead of the first only.</param>
    /// <returns>String with the replaced contents.</returns>
    public static String StringReplace([In] String S, [In] String OldPattern, [In] String NewPattern, TReplaceFlags Flags)
    {
      int I;
      StringBuilder Result;
      String OldPatternMapped, SFilled, Str;

      // With rfIgnoreCase the search runs on upper-cased copies, but the text appended comes from
      // the original Str. Positions found in SFilled are applied to Str, so the two must stay
      // aligned character for character.
      if ( (Flags & TReplaceFlags.rfIgnoreCase) != default(TReplaceFlags) ) {
        SFilled = Unit.UpperCase(S);
        OldPatternMapped = Unit.UpperCase(OldPattern);
      } else {
        SFilled = S;
        OldPatternMapped = OldPattern;
      }

      // Str and SFilled are cut at the same point after each match, so a position found in SFilled
      // also addresses Str.
      Str = S;
      Result = new StringBuilder();
      // An empty S gives an empty result. Example: replacing '-' with '+' in a-b-c gives a+b+c
      // with rfReplaceAll and a+b-c without it.
      while (D.WStrCmp(SFilled, "") != 0) {
        I = D.Pos(OldPatternMapped, SFilled);
        if (I == 0) {
          Result.Append(Str);
          break;
        }

        Result.Append(Str, 0, I - 1);
        Result.Append(NewPattern);

        // Int32.MaxValue as the count takes the rest of the string.
        Str = D.Copy(Str, I + (OldPattern != null ? OldPattern.Length : 0), Int32.MaxValue);

        if ((Flags & TReplaceFlags.rfReplaceAll) == default(TReplaceFlags))
        {
          Result.Append(Str);
          break;
        }

        // Reached only with rfReplaceAll. A match at the very end leaves SFilled empty, which ends
        // the loop with nothing left to append.
        SFilled = D.Copy(SFilled, I + (OldPatternMapped != null ? OldPatternMapped.Length : 0), Int32.MaxValue);
      }

      return Result.ToString();
    }

    /// <summary>
    /// Only a null or empty list is replaced; a list that already holds entries is used as it is.
    /// The defaults are "True" and "T", and "False" and "F".
    /// </summary>
    internal static void VerifyBoolStrArray()
    {
      if ((Unit.TrueBoolStrs != null ? Unit.TrueBoolStrs.Length : 0) == 0)
      {
        String[] OldStrs = Unit.TrueBoolStrs;
        String[] NewStrs = new String[2];
        if (OldStrs != null) {
          int length;
          if ((length = OldStrs.Length) > 2) length = 2;

          if (length > 0) Array.Copy(OldStrs, NewStrs, length);
        }
        Unit.TrueBoolStrs = NewStrs;
        Unit.TrueBoolStrs[0] = "True";
        Unit.TrueBoolStrs[1] = D.CharToStr("True"[0]);
      }

      if ((Unit.FalseBoolStrs != null ? Unit.FalseBoolStrs.Length : 0) == 0)
      {
        String[] OldStrs = Unit.FalseBoolStrs;
        String[] NewStrs = new String[2];
        if (OldStrs != null) {
          int length;
          if ((length = OldStrs.Length) > 2) length = 2;

          if (length > 0) Array.Copy(OldStrs, NewStrs, length);
        }
        Unit.FalseBoolStrs = NewStrs;
        Unit.FalseBoolStrs[0] = "False";
        Unit.FalseBoolStrs[1] = D.CharToStr("False"[0]);
      }
    }

    /// <summary>
    /// Converts a string to a boolean value.
    /// </summary>
    /// <param name="S">Specifies the string to be converted to Boolean.</param>
    /// <param name="StrOnlyTest">If true, only the strings in TrueBoolStrs and FalseBoolStrs are accepted; numbers are not tested.</param>
    /// <returns>Returns True or False, and raises EConvertError upon failure.</returns>
    public static bool StrToBool([In] String S, [DefaultParameterValueAttribute(false)] bool StrOnlyTest)
    {
      bool Result;
      if (!TryStrToBool(S, out Result, StrOnlyTest))
      {
        // ConvertErrorFmt throws, so the return below is reached only on success.
        ConvertErrorFmt(D.LoadResString(typeof(SysConst.Unit), "Elrevia.Vcl.SysConst:SInvalidBoolean"), new object[] { S });
      }

      return Result;
    }

    internal static bool ContainsBoolStr([In] ref StringRecord This, [In] params String[] aArray)
    {
      int I;
      bool Result = false;
      // A null array yields no match. Entries are compared without case under the current culture.
      for (I = 0; I <= ((aArray != null ? aArray.Length : 0) - 1); I++)
      {
        if (Unit.AnsiSameText(This.S, aArray[I]))
        {
          Result = true;
          break;
        }
      }

      return Result;
    }

    /// <summary>
    /// Evaluates a string to determine if the string can be converted to a boolean value.
    /// </summary>
    /// <param name="S">Specifies the string to be converted to Boolean.</param>
    /// <param name="Value">Resultant Boolean value after conversion takes place.</param>
    /// <param name="StrOnlyTest">If true, only the strings in TrueBoolStrs and FalseBoolStrs are accepted; otherwise a number is accepted too, where zero is False.</param>
    /// <returns>Returns True if the string could be converted, otherwise False.</returns>
    public static bool TryStrToBool([In] String S, out bool Value, [DefaultParameterValueAttribute(false)] bool StrOnlyTest)
    {
      StringRecord This = default(StringRecord);
      This.S = S;

      bool Result;
      double ScratchF;

      Value = false;
      // Numbers are tried first, and any value that parses as a float is false only when it is
      // zero. So "0" is false, "-1" or "2.5" is true, and such strings never reach the name lists.
      if (!StrOnlyTest)
      {
        Result = TryStrToFloat(This.S, out ScratchF);
        if (Result) {
          Value = !(ScratchF == 0.0);
          return Result;
        }
      }

      // Empty name lists get their defaults before the search. TrueBoolStrs is searched first, so
      // a string in both lists gives true.
      VerifyBoolStrArray();
      Result = Unit.ContainsBoolStr(ref This, Unit.TrueBoolStrs);
      if (Result) Value = true;
      else
      {
        Result = Unit.ContainsBoolStr(ref This, Unit.FalseBoolStrs);
        if (Result) Value = false;
      }

      return Result;
    }

    /// <summary>
    /// Converts the specified Boolean to a string. Optionally, use boolean string values as set in TrueBoolStrs and FalseBoolStrs for output.
    /// </summary>
    /// <param name="B">The Boolean value to convert</param>
    /// <param name="UseBoolStrs">Indicates whether or not to use bool strings. If false, "-1" is used for true, "0" for false.</param>
    /// <returns>The string representing the Boolean.</returns>
    public static String BoolToStr(bool B, [DefaultParameterValueAttribute(false)] bool UseBoolStrs)
    {
      if (UseBoolStrs)
      {
        VerifyBoolStrArray();
        // Only the first entry of each list is used for output.
        if (B) return Unit.TrueBoolStrs[0];
        else return Unit.FalseBoolStrs[0];
      }
      else return cSimpleBoolStrs[B ? 1 : 0];
    }

    /// <summary>
    /// Builds a string from a format string and an argument list.
    /// </summary>
    /// <param name="Format">A string which specifies how Args is controlled/displayed.</param>
    /// <param name="Args">Zero or more variables whose values are to be output as defined by Format.</param>
    /// <returns>String that matches the sequence specified by Format, with the format specifiers replaced by the arguments.</returns>
    public static String Format([In] String Format, [In] params object[] Args)
    {
      String Result;

      Result = "";
      FmtStr(ref Result, Format, Args);
      return Result;
    }

    /// <summary>
    /// Builds a string from a format string and an argument list.
    /// </summary>
    /// <param name="Result">Holds the result of Format + Args.</param>
    /// <param name="Format">A string which specifies how Args is controlled/displayed.</param>
    /// <param name="Args">Zero or more variables whose values are to be output as defined by Format.</param>
    public static void FmtStr(ref String Result, [In] String Format, [In] params object[] Args)
    {
      StringBuilder Buffer;

      // Twice the format length is only a starting capacity; the builder grows as needed.
      Buffer = new StringBuilder((Format != null ? Format.Length : 0) << 1);
      FormatBuf(ref Buffer, Format, (uint)(Format != null ? Format.Length : 0), Args);
      Result = Buffer.ToString();
    }

    /// <summary>
    /// Formats an argument list into a buffer, using the unit's number and currency settings.
    /// </summary>
    /// <param name="Buffer">Character buffer to store results in.</param>
    /// <param name="Format">A string which specifies how Args is controlled/displayed.</param>
    /// <param name="FmtLen">Length of the format string.</param>
    /// <param name="Args">Zero or more variables whose values are to be output as defined by Format.</param>
    /// <returns>The length of the buffer after formatting.</returns>
    public static uint FormatBuf(ref StringBuilder Buffer, [In] String Format, uint FmtLen, [In] params object[] Args)
    {
      NumberFormatInfo NI;

      // The culture's NumberFormatInfo may be read-only, but the clone is writable. The unit's
      // separators must be set before this runs, which GetFormatSettings does, because
      // NumberFormatInfo rejects null values.
      NI = Thread.CurrentThread.CurrentCulture.NumberFormat.Clone() as NumberFormatInfo;
      NI.CurrencyDecimalSeparator = Unit.DecimalSeparator;
      NI.CurrencyGroupSeparator = Unit.ThousandSeparator;
      NI.NumberDecimalSeparator = Unit.DecimalSeparator;
      NI.NumberGroupSeparator = Unit.ThousandSeparator;
      NI.CurrencySymbol = Unit.CurrencyString;
      // A pattern number outside the range NumberFormatInfo accepts throws here.
      NI.CurrencyPositivePattern = Unit.CurrencyFormat;
      NI.CurrencyNegativePattern = Unit.NegCurrFormat;

      return FormatBuf(ref Buffer, Format, FmtLen, Args, NI);
    }

    internal static void RaiseInvalidFormat([In] String Format)
    {
      ConvertErrorFmt(D.LoadResString(typeof(SysConst.Unit), "Elrevia.Vcl.SysConst:SInvalidFormat"), new object[] { Format });
    }

    /// <summary>
    /// Formats an argument list into a buffer, using the given format provider.
    /// </summary>
    /// <param name="Buffer">Character buffer to store results in.</param>
    /// <param name="Format">A string which specifies how Args is controlled/displayed.</param>
    /// <param name="FmtLen">Length of the format string.</param>
    /// <param name="Args">Zero or more variables whose values are to be output as defined by Format.</param>
    /// <param name="Provider">A format provider to support numbers, dates, times, formatting and values.</param>
    /// <returns>The length of the buffer after formatting.</returns>
    public static uint FormatBuf(ref StringBuilder Buffer, [In] String Format, uint FmtLen, [In] object[] Args, IFormatProvider Provider)
    {
      // Turns each Delphi specifier, %[index:][-][width|*][.precision|*]type, into a composite
      // format item for a single argument. For example, %5d becomes {0,5:d}, %.2f becomes {0:f2},
      // and %*d with the arguments 5 and 42 becomes {0,5:d} applied to 42.
      int ffmtpos, FFmtLen, ffmtarg;
      uint ArgInt;
      int Code;
      StringBuilder BasicFormatter;

      // ffmtpos is a 1-based position in Format; ffmtarg is the index of the next argument to use.
      ffmtpos = 1;
      FFmtLen = (Format != null ? Format.Length : 0);
      ffmtarg = 0;

      BasicFormatter = new StringBuilder();

      while (ffmtpos <= FFmtLen)
      {
        if (Format[ffmtpos - 1] == '%')
        {
          ffmtpos++;
          // A '%' as the last character is dropped without output.
          if (ffmtpos > FFmtLen) {
            break; }
          // %% writes a single '%'. ffmtpos is advanced here, so the common step at the end of the
          // loop is skipped.
          if (Format[ffmtpos - 1] == '%')
          {
            Buffer.Append(Format[ffmtpos - 1]);
            ffmtpos++;
            continue;
          }

          BasicFormatter.Length = 0;
          // Every item is written as {0,...} because each one is formatted against a one-element
          // array holding only its own argument.
          BasicFormatter.Append("{0,");

          if (Format[ffmtpos - 1] == '-')
          {
            BasicFormatter.Append('-');
            ffmtpos++;
          }

          // A '*' width takes its value from the next argument and uses that argument up.
          if (Format[ffmtpos - 1] == '*')
          {
            BasicFormatter.Append(Args[ffmtarg]);
            ffmtarg++;
            ffmtpos++;
          } else {
            // The digit loops stop before the last character, which is always left to be read as
            // the type.
            while (ffmtpos < FFmtLen && Char.IsDigit(Format[ffmtpos - 1]))
            {
              BasicFormatter.Append(Format[ffmtpos - 1]);
              ffmtpos++;
            }
          }

          if (ffmtpos > FFmtLen) RaiseInvalidFormat(Format);

          // A ':' after digits makes those digits the argument index, so %1:s formats the second
          // argument. A ':' with no digits before it selects argument 0. Later specifiers without
          // an index continue from the argument after it.
          if (Format[ffmtpos - 1] == ':')
          {
            ffmtpos++;

            // The digits read so far are the argument index, not the width.
            if (BasicFormatter.Length > 3)
            {
              string IndexStr = BasicFormatter.ToString(3, BasicFormatter.Length - 3);
              ffmtarg = Int32.Parse(IndexStr);
              BasicFormatter.Length = 3;
            }
            else ffmtarg = 0;

            if (Format[ffmtpos - 1] == '-')
            {
              BasicFormatter.Append('-');
              ffmtpos++;
            }

            if (Format[ffmtpos - 1] == '*')
            {
              BasicFormatter.Append(Args[ffmtarg]);
              ffmtarg++;
              ffmtpos++;
            }
            else {
              while (ffmtpos < FFmtLen && Char.IsDigit(Format[ffmtpos - 1]))
              {
                BasicFormatter.Append(Format[ffmtpos - 1]);
                ffmtpos++;
              }
            }
          }

          if (BasicFormatter.Length == 3)
          {
            // No width was given: drop the alignment separator.
            BasicFormatter.Length = 2;
          }

          if (ffmtpos > FFmtLen) RaiseInvalidFormat(Format);
          // Code records how the precision was given. Code > 0 means ArgInt is the 0-based start
          // of Code digits in Format; Code < 0 means ArgInt is the value itself; Code = 0 means
          // there is no precision.
          if (Format[ffmtpos - 1] == '.')
          {
            ffmtpos++;
            if (Format[ffmtpos - 1] == '*')
            {
              // A '*' precision must be a boxed int; any other type fails the cast.
              ArgInt = (uint)(int)Args[ffmtarg];
              Code = -1;

              ffmtarg++;
              ffmtpos++;
            } else {
              ArgInt = (uint)(ffmtpos - 1);
              while (ffmtpos < FFmtLen && Char.IsDigit(Format[ffmtpos - 1])) {
                ffmtpos++; // skip over all of them
              }
              // For %.12f, ArgInt points at the '1' and Code is 2.
              Code = (ffmtpos - (int)ArgInt) - 1;
            }
          } else {
            ArgInt = 0;
            Code = 0;
          }

          // D and U map to the .NET integer format d, M to the currency format c, and P to
          // hexadecimal x. S adds no format letter. E, F, G, N and X pass through with their case
          // unchanged.
          BasicFormatter.Append(':');
          switch (Format[ffmtpos - 1])
          {
            case 'D':
            case 'U':
            case 'd':
            case 'u':
              // Decimal -- all whole numbers.
              BasicFormatter.Append('d');
              break;
            case 'E':
            case 'F':
            case 'G':
            case 'N':
            case 'X':
            case 'e':
            case 'f':
            case 'g':
            case 'n':
            case 'x':
              // Straight conversions.
              BasicFormatter.Append(Format[ffmtpos - 1]);
              break;
            case 'M':
            case 'm':
              BasicFormatter.Append('c');
              break;
            case 'P':
            case 'p':
              BasicFormatter.Append('x');
              break;
            case 'S':
              break;
            case 's':
              break;
            default:
              RaiseInvalidFormat(Format);
              break;
          }

          // The precision digits follow the format letter, so .2 with f gives f2.
          if (Code > 0) BasicFormatter.Append(Format, (int)ArgInt, Code);
          else if (Code < 0) BasicFormatter.Append(ArgInt);
          BasicFormatter.Append('}');

          // The argument index is checked before Args[ffmtarg] is read below.
          if (ffmtarg >= (Args != null ? Args.Length : 0))
            ConvertErrorFmt(D.LoadResString(typeof(SysConst.Unit), "Elrevia.Vcl.SysConst:SArgumentMissing"), new object[] { Format });
          if (!FormatArgMatches(Format[ffmtpos - 1], Args[ffmtarg])) RaiseInvalidFormat(Format);
          // A FormatException from the composite format is reported as the invalid-format
          // EConvertError.
          try {
            Buffer.AppendFormat(Provider, BasicFormatter.ToString(), new object[] { Args[ffmtarg] });
          } catch (FormatException) {
            RaiseInvalidFormat(Format);
          }

          ffmtarg++;
        } else {
          Buffer.Append(Format[ffmtpos - 1]);
        }

        // Steps past the type character, or past the literal just copied.
        ffmtpos++;
      }

      // Text is appended, so the returned length includes whatever Buffer held before the call.
      return (uint)Buffer.Length;
    }

    /// <summary>
    /// Converts the specified string into a floating-point value without raising exceptions, using the unit's separators.
    /// </summary>
    /// <param name="S">Specifies the string to be converted to a floating point value.</param>
    /// <param name="Value">Resultant floating point value after conversion takes place.</param>
    /// <returns>Returns False if the string could not be converted or True if the string was converted.</returns>
    public static bool TryStrToFloat([In] String S, out double Value)
    {
      bool Result;
      NumberFormatInfo NI;

      // Only the separators are replaced; every other number setting of the culture stays.
      NI = Thread.CurrentThread.CurrentCulture.NumberFormat.Clone() as NumberFormatInfo;
      NI.CurrencyDecimalSeparator = Unit.DecimalSeparator;
      NI.CurrencyGroupSeparator = Unit.ThousandSeparator;
      NI.NumberDecimalSeparator = Unit.DecimalSeparator;
      NI.NumberGroupSeparator = Unit.ThousandSeparator;

      Result = TryStrToFloat(S, out Value, NI);

      return Result;
    }

    /// <summary>
    /// Converts the specified string into a floating-point value without raising exceptions.
    /// </summary>
    /// <param name="S">Specifies the string to be converted to a floating point value.</param>
    /// <param name="Value">Resultant floating point value after conversion takes place.</param>
    /// <param name="Provider">IFormatProvider instance used to provide localized text information.</param>
    /// <returns>Returns False if the string could not be converted or True if the string was converted.</returns>
    public static bool TryStrToFloat([In] String S, out double Value, IFormatProvider Provider)
    {
      // AllowThousands is not among the styles, so any group separator makes the parse fail: 1,000
      // is rejected even when ThousandSeparator is ','. Leading and trailing white space, a sign,
      // a decimal point and an exponent are accepted.
      return Double.TryParse(S, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite |
        NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint |
        NumberStyles.AllowExponent, Provider, out Value);
    }

    /// <summary>
    /// Converts the specified string into a Currency without raising exceptions, using the unit's separators.
    /// </summary>
    /// <param name="S">Specifies the string to be converted to a currency value.</param>
    /// <param name="Value">Resultant currency value after conversion takes place.</param>
    /// <returns>Returns False if the string could not be converted or True if the string was converted.</returns>
    public static bool TryStrToCurr([In] String S, out Currency Value)
    {
      bool Result;
      NumberFormatInfo NI;

      NI = Thread.CurrentThread.CurrentCulture.NumberFormat.Clone() as NumberFormatInfo;
      NI.CurrencyDecimalSeparator = Unit.DecimalSeparator;
      NI.CurrencyGroupSeparator = Unit.ThousandSeparator;
      NI.NumberDecimalSeparator = Unit.DecimalSeparator;
      NI.NumberGroupSeparator = Unit.ThousandSeparator;

      Result = TryStrToCurr(S, out Value, NI);

      return Result;
    }

    /// <summary>
    /// Converts the specified string into a Currency without raising exceptions.
    /// </summary>
    /// <param name="S">Specifies the string to be converted to a currency value.</param>
    /// <param name="Value">Resultant currency value after conversion takes place.</param>
    /// <param name="Provider">IFormatProvider instance used to provide localized text information.</param>
    /// <returns>Returns False if the string could not be converted or True if the string was converted.</returns>
    public static bool TryStrToCurr([In] String S, out Currency Value, IFormatProvider Provider)
    {
      // Same styles as TryStrToFloat, so group separators are rejected here too.
      return Currency.TryParse(S, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite |
        NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint |
        NumberStyles.AllowExponent, Provider, out Value);
    }

    /// <summary>
    /// Adds a currency symbol to a numerical string according to a positive currency format.
    /// </summary>
    /// <param name="Value">Contains the numerical string.</param>
    /// <param name="CurrSymbol">The currency symbol to add.</param>
    /// <param name="CurrFormat">Specifies the currency format to use (0 to 3).</param>
    /// <returns>Returns a currency string with the currency symbol and currency format applied.</returns>
    public static String AddCurrencySymbol([In] String Value, [In] String CurrSymbol, byte CurrFormat)
    {
      String Result = null;

      // Any CurrFormat other than 0 to 3 returns null. Example: 1.00 with $ in format 2 gives $
      // 1.00.
      switch (CurrFormat)
      {
        case 0:
          Result = Format("%s%s", new object[] {CurrSymbol, Value});
          break;
        case 1:
          Result = Format("%s%s", new object[] {Value, CurrSymbol});
          break;
        case 2:
          Result = Format("%s %s", new object[] {CurrSymbol, Value});
          break;
        case 3:
          Result = Format("%s %s", new object[] {Value, CurrSymbol});
          break;
      }
      return Result;
    }

    /// <summary>
    /// Adds a currency symbol to a numerical string, using the currency settings of a provider.
    /// </summary>
    /// <param name="Value">The value to place in the formatted string.</param>
    /// <param name="Provider">An IFormatProvider supplying a NumberFormatInfo; if none is found, the unit's currency settings are used.</param>
    /// <returns>A string formatted to match the specified currency symbol and with the textual representation of Value.</returns>
    public static String AddCurrencySymbol([In] String Value, IFormatProvider Provider)
    {
      NumberFormatInfo Format;

      // A provider that supplies no NumberFormatInfo falls back to the unit's settings, just like
      // a null provider.
      if (Provider != null) Format = Provider.GetFormat(typeof(NumberFormatInfo)) as NumberFormatInfo;
      else Format = null;

      if (Format != null)
      {
        return AddCurrencySymbol(Value, Format.CurrencySymbol, (byte)(Format.CurrencyPositivePattern));
      }
      else
      {
        return AddCurrencySymbol(Value, Unit.CurrencyString, Unit.CurrencyFormat);
      }
    }

    /// <summary>
    /// Adds a currency symbol to a numerical string according to a negative currency format.
    /// </summary>
    /// <param name="Value">Contains the numerical string.</param>
    /// <param name="CurrSymbol">The currency symbol to add.</param>
    /// <param name="CurrFormat">Specifies the negative currency format to use (0 to 15).</param>
    /// <returns>Returns a currency string with the currency symbol and currency format applied.</returns>
    public static String AddNegCurrencySymbol([In] String Value, [In] String CurrSymbol, byte CurrFormat)
    {
      String Result = null;

      // Value is expected without a sign, since the layout adds it. Any CurrFormat other than 0 to
      // 15 returns null. Example: 1.00 with $ gives -$1.00 in format 1 and -1.00 $ in format 8.
      switch (CurrFormat)
      {
        case 0:
          Result = Format("(%s%s)", new object[] {CurrSymbol, Value});
          break;
        case 1:
          Result = Format("-%s%s", new object[] {CurrSymbol, Value});
          break;
        case 2:
          Result = Format("%s-%s", new object[] {CurrSymbol, Value});
          break;
        case 3:
          Result = Format("%s%s-", new object[] {CurrSymbol, Value});
          break;
        case 4:
          Result = Format("(%s%s)", new object[] {Value, CurrSymbol});
          break;
        case 5:
          Result = Format("-%s%s", new object[] {Value, CurrSymbol});
          break;
        case 6:
          Result = Format("%s-%s", new object[] {Value, CurrSymbol});
          break;
        case 7:
          Result = Format("%s%s-", new object[] {Value, CurrSymbol});
          break;
        case 8:
          Result = Format("-%s %s", new object[] {Value, CurrSymbol});
          break;
        case 9:
          Result = Format("-%s %s", new object[] {CurrSymbol, Value});
          break;
        case 10:
          Result = Format("%s %s-", new object[] {Value, CurrSymbol});
          break;
        case 11:
          Result = Format("%s %s-", new object[] {CurrSymbol, Value});
          break;
        case 12:
          Result = Format("%s -%s", new object[] {CurrSymbol, Value});
          break;
        case 13:
          Result = Format("%s -%s", new object[] {Value, CurrSymbol});
          break;
        case 14:
          Result = Format("(%s- %s)", new object[] {CurrSymbol, Value});
          break;
        case 15:
          Result = Format("(%s %s)", new object[] {Value, CurrSymbol});
          break;
      }

      return Result;
    }

    /// <summary>
    /// Adds a currency symbol to a negative numerical string, using the currency settings of a provider.
    /// </summary>
    /// <param name="Value">The value to place in the formatted string.</param>
    /// <param name="Provider">An IFormatProvider supplying a NumberFormatInfo; if none is found, the unit's currency settings are used.</param>
    /// <returns>A string formatted to match the specified currency symbol and with the textual representation of Value.</returns>
    public static String AddNegCurrencySymbol([In] String Value, IFormatProvider Provider)
    {
      NumberFormatInfo Format;

      if (Provider != null) Format = Provider.GetFormat(typeof(NumberFormatInfo)) as NumberFormatInfo;
      else Format = null;

      if (Format != null)
      {
        return AddNegCurrencySymbol(Value, Format.CurrencySymbol, (byte)(Format.CurrencyNegativePattern));
      }
      else
      {
        return AddNegCurrencySymbol(Value, Unit.CurrencyString, Unit.NegCurrFormat);
      }
    }

    /// <summary>
    /// Renders a floating-point number as a string.
    /// </summary>
    /// <param name="Value">Floating-point number being converted to a string.</param>
    /// <returns>String containing the formatted floating-point number.</returns>
    /// <see cref="FloatToStrF(double, TFloatFormat, int, int)"/>
    public static String FloatToStr([Elrevia.Delphi.System.Extended] double Value)
    {
      // General format with 15 significant digits; ffGeneral overwrites the Digits of 0.
      return FloatToStrF(Value, TFloatFormat.ffGeneral, 15, 0);
    }

    /// <summary>
    /// Renders a floating-point number as a string in a given style.
    /// </summary>
    /// <param name="Value">Floating-point number being converted to a string.</param>
    /// <param name="Format">How string representation of number should be achieved; see <see cref="TFloatFormat"/> for details.</param>
    /// <param name="Precision">How many decimal digits of significance are present in the string.</param>
    /// <param name="Digits">Number of digits to display after the decimal mark, or of the exponent.</param>
    /// <returns>String containing the formatted floating-point number.</returns>
    /// <see cref="FloatToStr(double)"/>
    /// <see cref="FloatToStrF(double, TFloatFormat, int, int, IFormatProvider)"/>
    public static String FloatToStrF([Elrevia.Delphi.System.Extended] double Value, TFloatFormat Format, int Precision, int Digits)
    {
      NumberFormatInfo NI;

      NI = Thread.CurrentThread.CurrentCulture.NumberFormat.Clone() as NumberFormatInfo;
      NI.CurrencyDecimalSeparator = Unit.DecimalSeparator;
      NI.CurrencyGroupSeparator = Unit.ThousandSeparator;
      NI.NumberDecimalSeparator = Unit.DecimalSeparator;
      NI.NumberGroupSeparator = Unit.ThousandSeparator;
      NI.CurrencySymbol = Unit.CurrencyString;
      NI.CurrencyPositivePattern = Unit.CurrencyFormat;
      NI.CurrencyNegativePattern = Unit.NegCurrFormat;

      return FloatToStrF(Value, Format, Precision, Digits, NI);
    }

    /// <summary>
    /// Renders a floating-point number as a string in a given style and given format provider.
    /// </summary>
    /// <param name="Value">Floating-point number being converted to a string.</param>
    /// <param name="Format">How string representation of number should be achieved; see <see cref="TFloatFormat"/> for details.</param>
    /// <param name="Precision">How many decimal digits of significance are present in the string.</param>
    /// <param name="Digits">Number of digits to display after the decimal mark, or of the exponent.</param>
    /// <param name="Provider">IFormatProvider instance used to provide localized text information.</param>
    /// <returns>String containing the formatted floating-point number.</returns>
    /// <see cref="FloatToStr(double)"/>
    /// <see cref="FloatToStrF(double, TFloatFormat, int, int)"/>
    public static String FloatToStrF([Elrevia.Delphi.System.Extended] double Value, TFloatFormat Format, int Precision, int Digits, IFormatProvider Provider)
    {
      // Builds a .NET custom format string from Format, Precision and Digits, then applies it with
      // Provider.
      int n;
      double Ext;
      bool digits = true;
      String ArgStr, Result = "";

      digits = true;
      n = Digits;
      // ffExponent uses Precision - 1 decimals and at least one exponent digit. With Precision 4
      // and Digits 2 the format is 0.000E+00, so 12346 prints as 1.235E+04.
      if (Format == TFloatFormat.ffExponent)
      {
        if (Digits <= 0)
        {
          Digits = 1;
        }

        Result = "0." + D.StringOfChar('0', Precision - 1) + "E+" + D.StringOfChar('0', Digits);
      }
      else
      {
        // NaN and infinity throw OverflowException, except on the ffExponent path, which never
        // reaches this test. Ext is the order of magnitude without sign: 123.4 gives about 2.09,
        // and 0.001 gives about 3.
        if (Value == 0.0) Ext = 0.0;
        else
        {
          if (Double.IsNaN(Value) || Double.IsInfinity(Value)) throw new OverflowException();
          Ext = Elrevia.Vcl.Math.Unit.Abs(Elrevia.Vcl.Math.Unit.Log10(Elrevia.Vcl.Math.Unit.Abs(Value)));
        }

        // Fixed-point is used when the magnitude fits in Precision digits, with n = Precision -
        // whole part of Ext - 1 decimals. Example: 123.456 with Precision 15 gives n = 12.
        // ffGeneral then uses 0.############ and prints 123.456, while ffFixed with Digits 2 uses
        // 0.00 and prints 123.46.
        if (Ext < Precision)
        {
          digits = false;
          n = (int)(Precision - D.Int(Ext) - 1);
          if (Format == TFloatFormat.ffGeneral)
          {
            Result = D.StringOfChar('#', n);
            Digits = n;
          }
          else
          {
            if (Digits < n) { n = Digits; }

            Result = D.StringOfChar('0', n);
          }

          if (Format == TFloatFormat.ffNumber || Format == TFloatFormat.ffCurrency)
          {
            Result = "#,0." + Result;
          }
          else
          {
            Result = "0." + Result;
          }
        }
        else
        {
          // Too large for Precision, so scientific notation with up to Precision - 1 optional
          // decimals. E-0 shows the exponent sign only when it is negative, so 1e20 with Precision
          // 15 prints 1E20.
          Result = "0." + D.StringOfChar('#', Precision - 1) + "E-0";
        }
      }

      // Currency formats the absolute value, because AddNegCurrencySymbol supplies the sign.
      if (!digits && Value < 0.0 && Format == TFloatFormat.ffCurrency)
      {
        ArgStr = (-Value).ToString(Result, Provider);
      }
      else
      {
        ArgStr = Value.ToString(Result, Provider);
      }

      if (!digits)
      {
        // Digits beyond the decimals actually formatted are padded with zeros. ffFixed with
        // Precision 4, Digits 6 and 12.5 gives n = 2, then 12.50, then 12.500000.
        if ((Digits > n))
        {
          // With n = 0 the format 0. prints no decimal separator, so one is added here. It comes
          // from the unit's DecimalSeparator, not from Provider. Precision 3, Digits 2 and 123.4
          // give 123.00.
          if (n == 0)
          {
            ArgStr = ArgStr + DecimalSeparator + D.StringOfChar('0', (Digits - n));
          }
          else
          {
            ArgStr = ArgStr + D.StringOfChar('0', (Digits - n));
          }
        }

        // The currency symbol is added only on the fixed-point path; a value printed in exponent
        // form gets none.
        if (Format == TFloatFormat.ffCurrency)
        {
          if (Value >= 0.0)
          {
            ArgStr = AddCurrencySymbol(ArgStr, Provider);
          }
          else
          {
            ArgStr = AddNegCurrencySymbol(ArgStr, Provider);
          }
        }
      }

      return ArgStr;
    }

    /// <summary>
    /// Renders a currency number as a string.
    /// </summary>
    /// <param name="Value">Currency number being converted to a string.</param>
    /// <returns>String containing the formatted currency number.</returns>
    /// <see cref="CurrToStrF(Currency, TFloatFormat, int)"/>
    public static String CurrToStr(Currency Value)
    {
      return CurrToStrF(Value, TFloatFormat.ffGeneral, 0);
    }

    /// <summary>
    /// Renders a currency number as a string in a given style.
    /// </summary>
    /// <param name="Value">Currency number being converted to a string.</param>
    /// <param name="Format">How string representation of number should be achieved; see <see cref="TFloatFormat"/> for details.</param>
    /// <param name="Digits">Number of digits to display after the decimal mark.</param>
    /// <returns>String containing the formatted currency number.</returns>
    /// <see cref="CurrToStr(Currency)"/>
    /// <see cref="CurrToStrF(Currency, TFloatFormat, int, IFormatProvider)"/>
    public static String CurrToStrF(Currency Value, TFloatFormat Format, int Digits)
    {
      NumberFormatInfo NI;

      NI = Thread.CurrentThread.CurrentCulture.NumberFormat.Clone() as NumberFormatInfo;
      NI.CurrencyDecimalSeparator = Unit.DecimalSeparator;
      NI.CurrencyGroupSeparator = Unit.ThousandSeparator;
      NI.NumberDecimalSeparator = Unit.DecimalSeparator;
      NI.NumberGroupSeparator = Unit.ThousandSeparator;
      NI.CurrencySymbol = Unit.CurrencyString;
      NI.CurrencyPositivePattern = Unit.CurrencyFormat;
      NI.CurrencyNegativePattern = Unit.NegCurrFormat;

      return CurrToStrF(Value, Format, Digits, NI);
    }

    /// <summary>
    /// Renders a currency number as a string in a given style and given format provider.
    /// </summary>
    /// <param name="Value">Currency number being converted to a string.</param>
    /// <param name="Format">How string representation of number should be achieved; see <see cref="TFloatFormat"/> for details.</param>
    /// <param name="Digits">Number of digits to display after the decimal mark.</param>
    /// <param name="Provider">IFormatProvider instance used to provide localized text information.</param>
    /// <returns>String containing the formatted currency number.</returns>
    /// <see cref="CurrToStr(Currency)"/>
    /// <see cref="CurrToStrF(Currency, TFloatFormat, int)"/>
    public static String CurrToStrF(Currency Value, TFloatFormat Format, int Digits, IFormatProvider Provider)
    {
      String Result = null;

      switch (Format)
      {
        // ffExponent always shows 18 decimals in the mantissa; Digits only sets the exponent
        // width, with a minimum of 1.
        case TFloatFormat.ffExponent:
          if (Digits <= 0)
            Digits = 1;
          Result = Value.ToString("0." + D.StringOfChar('0', 18) + "E+" + D.StringOfChar('0', Digits), Provider);
          break;
        case TFloatFormat.ffGeneral:
          Result = Value.ToString(Value.GeneralFormatString(), Provider);
          break;
        case TFloatFormat.ffFixed:
          Result = Value.ToString("0." + D.StringOfChar('0', Digits), Provider);
          break;
        // Example: -1234.5 with Digits 2, symbol $ and negative format 1 gives -$1,234.50, using
        // the provider's separators.
        case TFloatFormat.ffNumber:
        case TFloatFormat.ffCurrency:
          {
            Currency Scratch = Value;
            if (Format == TFloatFormat.ffCurrency && Value < (Currency)0)
              Scratch = -Value;
            Result = Scratch.ToString("#,0." + D.StringOfChar('0', Digits), Provider);
            if (Format == TFloatFormat.ffCurrency)
            {
              if (Value >= (Currency)0)
                Result = AddCurrencySymbol(Result, Provider);
              else
                Result = AddNegCurrencySymbol(Result, Provider);
            }
          }
          break;
        // Any other format leaves the result null.
        default:
          break;
      }

      return Result;
    }

    /// <summary>
    /// Converts the date and time in the given TDateTime to a string.
    /// </summary>
    /// <param name="ADateTime">Specifies the date and time as a TDateTime.</param>
    /// <returns>String representing ADateTime; only ShortDateFormat is used when the time part is zero.</returns>
    public static String DateTimeToStr([In] TDateTime ADateTime)
    {
      String Result = null;

      // A value whose time part is zero, midnight included, prints the date alone.
      if (ADateTime.Time() == (TDateTime)0)
        DateTimeToString(ref Result, ShortDateFormat, ADateTime);
      else
        DateTimeToString(ref Result, "", ADateTime);

      return Result;
    }

    internal static int AddStringToFormat(StringBuilder SB, int I, String S)
    {
      SB.Append(S);
      return I + 1;
    }

    /// <summary>
    /// Converts a Delphi date/time format string into a .Net-friendly date/time format string.
    /// </summary>
    /// <param name="Format">Delphi-style format string.</param>
    /// <returns>.Net-style format string corresponding to what was present in Delphi's.</returns>
    public static String ConvertDelphiDateTimeFormat([In] String Format)
    {
      int I;
      int N = (Format != null ? Format.Length : 0);
      if (N == 0)
      {
        return "";
      }
      else
      {
        if (N == 1)
        {
          // A lone c becomes the .NET standard format G.
          if (Format[0] == 'c' || Format[0] == 'C')
          {
            return "G";
          }
        }

        char c;
        int j, HourIndex, AMPMX;
        DateTimeFormatInfo Locale = Thread.CurrentThread.CurrentCulture.DateTimeFormat;
        StringBuilder Result = new StringBuilder(N);
        I = 1;
        HourIndex = -1;
        AMPMX = -1;

        if (I <= N)
        {
          do
          {
            c = Format[I - 1];
            switch (c)
            {
              case 'D':
              case 'd':
                j = 0;
                while ((I + j <= N) && (Format[I + j - 1] == 'd' || Format[I + j - 1] == 'D')) j++;
                // Runs of one to four d's keep their length. Five give the short date pattern and
                // six the long date pattern.
                switch (j)
                {
                  case 5:
                    Result.Append(Locale.ShortDatePattern);
                    break;
                  case 6:
                    Result.Append(Locale.LongDatePattern);
                    break;
                  default:
                    Result.Append(D.StringOfChar('d', j));
                    break;
                }
                I = I + j;
                break;
              case 'T':
              case 't':
                if (I < N)
                {
                  // tt gives the long time pattern; a single t gives the short one.
                  if (Format[I + 1 - 1] == 't' || Format[I + 1 - 1] == 'T')
                  {
                    Result.Append(Locale.LongTimePattern);
                    I += 2;
                    break;
                  }
                }

                Result.Append(Locale.ShortTimePattern);
                I++;
                break;
              case 'C':
              case 'c':
                Result.Append(Locale.ShortDatePattern);
                // The c specifier uses up only its own character.
                I = AddStringToFormat(Result, I, " ");
                Result.Append(Locale.LongTimePattern);
                break;
              case 'H':
              case 'h':
                // Hours start as 24-hour H. HourIndex and AMPMX record where they were written, so
                // a later am/pm marker can switch them to h. Example: hh:nn am/pm becomes hh:mm
                // tt.
                HourIndex = Result.Length;
                I = AddStringToFormat(Result, I, "H");

                if (I <= N)
                {
                  if (Format[I - 1] == 'h' || Format[I - 1] == 'H')
                  {
                    AMPMX = Result.Length;
                    I = AddStringToFormat(Result, I, "H");
                  }
                }
                break;
              case 'A':
              case 'a':
                // The markers are matched without case. am/pm and ampm give tt, a/p gives t, and
                // any other a is copied literally.
                if (String.Compare(Format, I - 1, "am/pm", 0, 5, true) == 0)
                {
                  Result.Append("tt");
                  I += 5;
                }
                else if (String.Compare(Format, I - 1, "ampm", 0, 4, true) == 0)
                {
                  Result.Append("tt");
                  I += 4;
                }
                else if (String.Compare(Format, I - 1, "a/p", 0, 3, true) == 0)
                {
                  AddStringToFormat(Result, I, "t");
                  I += 3;
                }
                else
                  I = AddStringToFormat(Result, I, D.CharToStr(c));

                // A 12-hour clock is in use: turn the preceding hour specifiers into 'h'.
                if (HourIndex != -1)
                {
                  // Only hour specifiers written before the marker are switched; an hour written
                  // after it stays 24-hour.
                  Result[HourIndex] = 'h';
                  if (AMPMX != -1) Result[AMPMX] = 'h';
                  HourIndex = -1;
                  AMPMX = -1;
                }
                break;
              case '\\':
                // A backslash is written escaped, so .NET prints it literally.
                I = AddStringToFormat(Result, I, "\\\\");
                break;
              case 'E':
              case 'G':
              case 'e':
              case 'g':
                // One or two of these letters become the era specifier gg.
                I = AddStringToFormat(Result, I, "gg");
                if (I <= N && D.UpCase(c) == D.UpCase(Format[I - 1]))
                {
                  I++;
                }
                break;
              case '"':
              case '\'':
                // Quoted text is copied unchanged with its quotes. Without a closing quote, the
                // rest of Format is copied and no closing quote is added.
                I = AddStringToFormat(Result, I, D.CharToStr(c));
                j = 0;
                while (((I + j <= N) && (Format[(I + j) - 1] != c))) j++;
                Result.Append(Format, I - 1, j);
                I = I + j;
                if (I <= N) {
                  I = AddStringToFormat(Result, I, D.CharToStr(c));
                }
                break;
              case 'Z':
              case 'z':
                // A run of z's of any length becomes three fraction digits.
                Result.Append("fff");
                while (I <= N && (Format[I - 1] == 'z' || Format[I - 1] == 'Z'))
                {
                  I++;
                }
                break;
              case 'N':
              case 'n':
                // n is minutes. m always becomes month M, whatever comes before it.
                I = AddStringToFormat(Result, I, "m");
                break;
              case 'M':
              case 'm':
                I = AddStringToFormat(Result, I, "M");
                break;
              case 'Y':
              case 'y':
                I = AddStringToFormat(Result, I, "y");
                break;
              case 'S':
              case 's':
                I = AddStringToFormat(Result, I, "s");
                break;
              // Everything else is taken literally.
              default:
                I = AddStringToFormat(Result, I, D.CharToStr(c));
                break;
            }
          } while (I <= N); }

        return Result.ToString();
      }
    }

    /// <summary>
    /// Converts a .Net date/time format string into a Delphi-friendly date/time format string.
    /// </summary>
    /// <param name="Format">.Net-style format string.</param>
    /// <returns>Delphi-style format string corresponding to what was present in .Net's.</returns>
    public static String ConvertClrDateTimeFormat([In] String Format)
    {
      int I;
      int N = (Format != null ? Format.Length : 0);
      if (N == 0)
      {
        return "";
      }
      else if (N == 1)
      {
        DateTimeFormatInfo DateInfo = Thread.CurrentThread.CurrentCulture.DateTimeFormat;
        // Single-character standard formats map to the unit's own format fields. G becomes c, and
        // an unknown letter gives an empty string.
        switch (Format[0])
        {
          case 'd':
            return ShortDateFormat;
          case 'D':
            return LongDateFormat;
          case 'f':
            return (LongDateFormat + " " + ShortTimeFormat);
          case 'F':
          case 'U':
            return (LongDateFormat + " " + LongTimeFormat);
          case 'g':
            return (ShortDateFormat + " " + ShortTimeFormat);
          case 'G':
            return "c";
          case 'M':
          case 'm':
            return ConvertClrDateTimeFormat(DateInfo.MonthDayPattern);
          case 'R':
          case 'r':
            return ConvertClrDateTimeFormat(DateInfo.RFC1123Pattern);
          case 's':
            return ConvertClrDateTimeFormat(DateInfo.SortableDateTimePattern);
          case 't':
            return ShortTimeFormat;
          case 'T':
            return LongTimeFormat;
          case 'u':
            return ConvertClrDateTimeFormat(DateInfo.UniversalSortableDateTimePattern);
          case 'Y':
          case 'y':
            return ConvertClrDateTimeFormat(DateInfo.YearMonthPattern);
          default:
            return "";
        }
      }
      else
      {
        char c;
        StringBuilder Result = new StringBuilder(N);
        I = 1;

        if (I <= N)
        {
          do
          {
            c = Format[I - 1];
            // Characters that come before 'f' in code order are copied as they are, except %, the
            // apostrophe and the backslash. That range covers all upper-case letters, digits and
            // most punctuation.
            if (!(c < 'f'))
            {
              switch (c)
              {
                case 'm':
                  // m is minutes in .NET and becomes n.
                  I = AddStringToFormat(Result, I, "n");
                  break;
                case 'f':
                  // A run of f's of any length becomes zzz.
                  Result.Append("zzz");
                  while (I <= N && Format[I - 1] == 'f')
                  {
                    I++;
                  }
                  break;
                case 't':
                  // tt becomes ampm, and a single t becomes a/p.
                  if (I < N && Format[I + 1 - 1] == 't')
                  {
                    Result.Append("ampm");
                    I += 2;
                  }
                  else I = AddStringToFormat(Result, I, "a/p");
                  break;
                case 'y':
                  // A single y followed by another character becomes yy; a single y at the end of
                  // Format stays y.
                  if (I < N && Format[I + 1 - 1] != 'y')
                  {
                    // A single 'y' is shown as a two-digit year.
                    I = AddStringToFormat(Result, I, "yy");
                  }
                  else
                  {
                    while (I <= N && Format[I - 1] == 'y')
                    {
                      I = AddStringToFormat(Result, I, "y");
                    }
                  }
                  break;
                case 'z':
                  // z is dropped one character at a time, so time-zone offsets are left out.
                  I++;
                  break;
                default:
                  I = AddStringToFormat(Result, I, D.CharToStr(c));
                  break;
              }
            }
            else
              switch (c)
              {
                case '%':
                  // In .NET, % only marks a one-letter custom format, so it is dropped.
                  I++;
                  break;
                case '\'':
                  I = AddStringToFormat(Result, I, "'");
                  while (I <= N && Format[I - 1] != '\'')
                    I = AddStringToFormat(Result, I, D.CharToStr(Format[I - 1]));
                  if (I <= N)
                  {
                    I = AddStringToFormat(Result, I, "'");
                  }
                  break;
                case '\\':
                  if (I < N)
                  {
                    // An escaped character becomes a quoted one: a backslash followed by x becomes
                    // 'x'. A trailing backslash is copied as it is.
                    Result.Append(Unit.QuotedStr(D.CharToStr(Format[I + 1 - 1])));
                    I += 2;
                  }
                  else I = AddStringToFormat(Result, I, "\\");
                  break;
                default:
                  I = AddStringToFormat(Result, I, D.CharToStr(c));
                  break;
              }
          } while (I <= N);}

        return Result.ToString();
      }
    }

    /// <summary>
    /// Formats a date and time using the unit's date and time settings.
    /// </summary>
    /// <param name="Result">Receives the formatted date and time.</param>
    /// <param name="Format">Format in Delphi style (for example, 'yyyy/mm/dd hh:nn:ss.zzz').</param>
    /// <param name="ADateTime">Timestamp to be displayed using 'Format' style.</param>
    public static void DateTimeToString(ref String Result, [In] String Format, TDateTime ADateTime)
    {
      DateTimeFormatInfo Locale;
      String[] SMN = new String[13];
      String[] LMN = new String[13];

      // Cloned because the culture's DateTimeFormatInfo may be read-only; the unit's settings are
      // written into the copy.
      Locale = Thread.CurrentThread.CurrentCulture.DateTimeFormat.Clone() as DateTimeFormatInfo;

      Locale.DateSeparator = Unit.DateSeparator;
      Locale.ShortDatePattern = ConvertDelphiDateTimeFormat(Unit.ShortDateFormat);
      Locale.LongDatePattern = ConvertDelphiDateTimeFormat(Unit.LongDateFormat);

      Locale.TimeSeparator = Unit.TimeSeparator;
      Locale.AMDesignator = Unit.TimeAMString;
      Locale.PMDesignator = Unit.TimePMString;

      Locale.ShortTimePattern = ConvertDelphiDateTimeFormat(Unit.ShortTimeFormat);
      Locale.LongTimePattern = ConvertDelphiDateTimeFormat(Unit.LongTimeFormat);

      // MonthNames and AbbreviatedMonthNames take 13 entries. The unit's 12 names fill the first
      // twelve, and the thirteenth stays null.
      System.Array.Copy(Unit.ShortMonthNames, SMN, 12);
      System.Array.Copy(Unit.LongMonthNames, LMN, 12);

      Locale.AbbreviatedMonthNames = SMN;
      Locale.MonthNames = LMN;

      // Day names are assigned as they are, so they must hold exactly 7 entries.
      Locale.AbbreviatedDayNames = Unit.ShortDayNames;
      Locale.DayNames = Unit.LongDayNames;

      DateTimeToString(ref Result, Format, ADateTime, Locale);
    }

    /// <summary>
    /// Formats a date and time using the given format provider.
    /// </summary>
    /// <param name="Result">Receives the formatted date and time.</param>
    /// <param name="Format">Format in Delphi style (for example, 'yyyy/mm/dd hh:nn:ss.zzz').</param>
    /// <param name="ADateTime">Timestamp to be displayed using 'Format' style.</param>
    /// <param name="Provider">IFormatProvider instance to control aspects of how time data is converted.</param>
    public static void DateTimeToString(ref String Result, [In] String Format, TDateTime ADateTime, IFormatProvider Provider)
    {
      // Format is converted to .NET style on every call.
      Result = ADateTime.ToString(ConvertDelphiDateTimeFormat(Format), Provider);
    }

    /// <summary>
    /// Suspends execution of the current thread for the specified number of milliseconds.
    /// </summary>
    /// <param name="milliseconds">The number of milliseconds for which the current thread is suspended.</param>
    public static void Sleep(uint milliseconds)
    {
      Thread.Sleep((int)milliseconds);
    }

    /// <summary>
    /// Gets the error description for a specific Operating System Error Code.
    /// </summary>
    /// <param name="ErrorCode">The operating system error code.</param>
    /// <returns>String containing the error description, without trailing blanks and periods.</returns>
    public static String SysErrorMessage(int ErrorCode)
    {
      int i;

      // A message is read into at most 256 characters. If FormatMessage fails it returns 0, and
      // the result is empty.
      StringBuilder Buffer = new StringBuilder(256);
      // FORMAT_MESSAGE_FROM_SYSTEM | FORMAT_MESSAGE_IGNORE_INSERTS | FORMAT_MESSAGE_ARGUMENT_ARRAY
      i = (int)(Elrevia.Vcl.Windows.Unit.FormatMessage(12800u, IntPtr.Zero, (uint)ErrorCode, 0u, Buffer, 256u, IntPtr.Zero));
      // Trailing control characters, blanks and periods are trimmed, so "Access is denied."
      // followed by CR LF becomes "Access is denied".
      while (i > 0 && (Buffer[i - 1] < '!' || Buffer[i - 1] == '.'))
      {
        i--;
      }

      Buffer.Length = i;
      return Buffer.ToString();
    }

    /// <summary>
    /// Raises an EOSError exception for the last operating system error.
    /// </summary>
    public static void RaiseLastOSError()
    {
      int LastError;
      EOSError E;

      // Read first, before any other call can overwrite the last error. A value of zero gives the
      // unknown-error message and an ErrorCode of 0.
      LastError = (int)(Elrevia.Vcl.Windows.Unit.GetLastError());
      if (LastError != 0) E = EOSError.CreateFmt(EOSError.MetaEOSError.Instance, D.LoadResString(typeof(SysConst.Unit), "Elrevia.Vcl.SysConst:SOSError"), new object[] { LastError, SysErrorMessage(LastError) }) as EOSError;
      else E = new EOSError(D.LoadResString(typeof(SysConst.Unit), "Elrevia.Vcl.SysConst:SUnkOSError"));
      E.ErrorCode = (uint)(LastError);
      throw E;
    }

    /// <summary>
    /// Raises an EOSError exception for the last operating system error.
    /// </summary>
    public static void RaiseLastWin32Error()
    {
      RaiseLastOSError();
    }

    /// <summary>
    /// Throws an exception if the specified return value of a Win32 API call indicates failure.
    /// </summary>
    /// <param name="RetVal">Boolean value to check for success or failure.</param>
    /// <returns>RetVal.</returns>
    public static LongBool Win32Check(LongBool RetVal)
    {
      // A nonzero RetVal is returned unchanged, so the check can wrap an API result inline.
      if ((int)(RetVal) == 0) RaiseLastWin32Error();
      return RetVal;
    }

    /// <summary>
    /// Gets a message about the specified exception object-reference.
    /// </summary>
    /// <param name="AExceptObject">An exception object to display.</param>
    /// <returns>Text message about the specified exception object.</returns>
    /// <see cref="ShowException(object, IntPtr)"/>
    public static String ExceptionErrorMessage(object AExceptObject)
    {
      Exception E, Base;
      String Msg;

      // A null AExceptObject is not an Exception, so it reaches the ToString call below, which
      // throws.
      if (AExceptObject is Exception)
      {
        E = AExceptObject as Exception;
        Msg = E.Message;
        while (true)
        {
          // GetBaseException returns the innermost exception, so the loop runs at most one more
          // time. Only the outermost and innermost messages are joined; any in between are
          // skipped. Example: "Load failed." over "File not found." gives "Load failed:", CR LF,
          // "File not found.".
          Base = E.GetBaseException();
          if (object.Equals(Base, E))
          {
            break;
          }
          if (D.WStrCmp(Msg, "") != 0 && Msg[Msg.Length - 1] == '.')
            D.StrSetChar(ref Msg, (((Msg != null ? Msg.Length : 0)) - 1), ':');
          Msg = Format("%s\r\n%s", new object[] {Msg, Base.Message});
          E = Base;
        }
        // The stack trace shown is the innermost exception's.
        return Format(D.LoadResString(typeof(SysConst.Unit), "Elrevia.Vcl.SysConst:SException"), new object[] {Msg, E.StackTrace});
      }
      else
      {
        return Format(D.LoadResString(typeof(SysConst.Unit), "Elrevia.Vcl.SysConst:SNonstandardException"), new object[] { AExceptObject.ToString() });
      }
    }

    /// <summary>
    /// Shows exception information on the console or in a message box.
    /// </summary>
    /// <param name="AExceptObject">An exception object to display.</param>
    /// <param name="ExceptAddr">The address where the exception occurred.</param>
    /// <seealso cref="ExceptionErrorMessage"/>
    public static void ShowException(Object AExceptObject, IntPtr ExceptAddr)
    {
      String Msg;

      Msg = ExceptionErrorMessage(AExceptObject);

      if (D.IsConsole)
      {
        Elrevia.Delphi.System.TextOutput.Output.WriteWideString(Msg, 0).WriteLn();
        D.IOTest();
      } else
        // MB_TASKMODAL | MB_ICONSTOP
        Elrevia.Vcl.Windows.Unit.MessageBox(0u, Msg, D.LoadResString(typeof(SysConst.Unit), "Elrevia.Vcl.SysConst:SExceptTitle"), 8208u);
    }

    /// <summary>
    /// Given an LCID identifier, return the default ANSI code page associated with that locale.
    /// </summary>
    /// <param name="ALcid">LCID to determine associated ANSI code page for.</param>
    /// <returns>The default ANSI code page ID for the requested LCID, or the system ANSI code page.</returns>
    internal static int LCIDToCodePage(uint ALcid)
    {
      // Seven characters hold a code page written as decimal text plus its terminator. Text that
      // does not parse falls back to the system ANSI code page from GetACP.
      StringBuilder buffer = new StringBuilder(7);
      // LOCALE_IDEFAULTANSICODEPAGE
      Elrevia.Vcl.Windows.Unit.GetLocaleInfo(ALcid, 4100u, buffer, buffer.Capacity);
      return StrToIntDef(buffer.ToString(), (int)(Elrevia.Vcl.Windows.Unit.GetACP()));
    }

    internal static void InitLeadBytes([In] ref AnsiCPInfoRecord This)
    {
      int i;

      // SysLocale.DefaultLCID must already be set when this runs.
      Elrevia.Vcl.Windows.Unit.GetCPInfo((uint)LCIDToCodePage((uint)SysLocale.DefaultLCID), out This.AnsiCPInfo);
      // LeadByte holds up to six first/last pairs, ended by a pair of zero bytes. Each range sets
      // its bytes in LeadBytes, so the pair 0x81, 0x84 marks bytes 0x81 to 0x84.
      for (i = 0; i < 12 && (This.AnsiCPInfo.LeadByte[i] | This.AnsiCPInfo.LeadByte[i + 1]) != 0; i += 2) {
        byte First = This.AnsiCPInfo.LeadByte[i];
        byte Last = This.AnsiCPInfo.LeadByte[i + 1];
        // C is an int, so a range ending at 0xFF stops there instead of wrapping around.
        for (int C = First; C <= Last; C++) {
          D.SetInclude(ref LeadBytes, (byte)C, 32);
        }
      }
    }

    internal static void InitSysLocale()
    {
      AnsiCPInfoRecord This = default(AnsiCPInfoRecord);

      This.AnsiCPInfo.__Initialize__();

      // en-US defaults, kept when the culture reports an LCID of 0.
      SysLocale.DefaultLCID = 0x409;
      SysLocale.PriLangID = 9; // LANG_ENGLISH
      SysLocale.SubLangID = 1; // SUBLANG_ENGLISH_US

      uint fullLCID = (uint)Thread.CurrentThread.CurrentCulture.LCID;

      if (fullLCID != 0) SysLocale.DefaultLCID = (int)(fullLCID);

      // The low 16 bits are the language ID, with the primary language in the low 10 bits and the
      // sublanguage in the upper 6. For 0x409, PriLangID = 9 and SubLangID = 1.
      ushort subLCID = (ushort)(fullLCID);
      if (subLCID != 0)
      {
        SysLocale.PriLangID = subLCID & 1023;
        SysLocale.SubLangID = subLCID >> 10;
      }

      // VER_PLATFORM_WIN32_NT
      if (Win32Platform == 2 && Win32MajorVersion > 4) {
        SysLocale.MiddleEast = true;
        SysLocale.FarEast = true;
        InitLeadBytes(ref This);
      } else
      {
        // SM_MIDEASTENABLED, SM_DBCSENABLED
        SysLocale.MiddleEast = Elrevia.Vcl.Windows.Unit.GetSystemMetrics(74) != 0;
        SysLocale.FarEast = Elrevia.Vcl.Windows.Unit.GetSystemMetrics(42) != 0;
        if (SysLocale.FarEast)
          InitLeadBytes(ref This);
      }
    }

    /// <summary>
    /// Initializes the unit's number, currency, date and time settings from the current culture.
    /// </summary>
    public static void GetFormatSettings()
    {
      int i;
      DateTimeFormatInfo TI;
      NumberFormatInfo NI;

      // Runs first and depends on the platform fields set by InitPlatformId.
      InitSysLocale();

      NI = Thread.CurrentThread.CurrentCulture.NumberFormat;
      CurrencyString = NI.CurrencySymbol;
      // The pattern numbers are cast to byte and later feed AddCurrencySymbol and
      // AddNegCurrencySymbol.
      CurrencyFormat = (byte)(NI.CurrencyPositivePattern);
      NegCurrFormat = (byte)(NI.CurrencyNegativePattern);
      // Both separators come from the currency settings, and they also stand in for the number
      // separators wherever the unit's settings are applied.
      ThousandSeparator = NI.CurrencyGroupSeparator;
      DecimalSeparator = NI.CurrencyDecimalSeparator;
      CurrencyDecimals = (byte)(NI.CurrencyDecimalDigits);

      TI = Thread.CurrentThread.CurrentCulture.DateTimeFormat;
      DateSeparator = TI.DateSeparator;
      // Converted to Delphi style here; DateTimeToString converts them back to .NET style.
      ShortDateFormat = ConvertClrDateTimeFormat(TI.ShortDatePattern);
      LongDateFormat = ConvertClrDateTimeFormat(TI.LongDatePattern);
      TimeSeparator = TI.TimeSeparator;
      TimeAMString = TI.AMDesignator;
      TimePMString = TI.PMDesignator;
      ShortTimeFormat = ConvertClrDateTimeFormat(TI.ShortTimePattern);
      LongTimeFormat = ConvertClrDateTimeFormat(TI.LongTimePattern);
      // The arrays must already be allocated with 12 and 7 slots. Only the first 12 of the
      // culture's 13 month names are copied.
      i = 0;
      do
      {
        ShortMonthNames[i + 1 - 1] = TI.AbbreviatedMonthNames[i];
        LongMonthNames[i + 1 - 1] = TI.MonthNames[i];
        i++;
      } while (!(i == 12));

      i = 0;
      do
      {
        ShortDayNames[i + 1 - 1] = TI.AbbreviatedDayNames[i];
        LongDayNames[i + 1 - 1] = TI.DayNames[i];
        i++;
      } while (!(i == 7));

      ListSeparator = Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;
    }

    /// <summary>
    /// Strips the path out of a filename, leaving the name and extension.
    /// </summary>
    /// <param name="FileName">Path/file.extension combination.</param>
    /// <returns>Filename stripped of the path, including only the 'file.extension' part.</returns>
    public static String ExtractFileName([In] String FileName)
    {
      // Path.GetFileName returns null for a null name.
      return Path.GetFileName(FileName);
    }

    /// <summary>
    /// Extracts the extension out of a file name.
    /// </summary>
    /// <param name="FileName">Specifies the path to the file.</param>
    /// <returns>Returns the extension of the file including the period, or an empty string if no extension is present.</returns>
    public static String ExtractFileExt([In] String FileName)
    {
      // Returns null for a null name and an empty string when there is no extension.
      return System.IO.Path.GetExtension(FileName);
    }

    /// <summary>
    /// Identifies the last position in a string of any of the given delimiter characters.
    /// </summary>
    /// <param name="Delimiters">A string of all the acceptable delimiter characters.</param>
    /// <param name="S">The string to search.</param>
    /// <returns>Returns the 1-based position of the last delimiter in S, or 0 if none was found.</returns>
    public static int LastDelimiter([In] String Delimiters, [In] String S)
    {
      // LastIndexOfAny gives -1 when nothing is found, so adding 1 yields 0. For the path
      // C:\dir\a.txt with a backslash and a period as delimiters, the result is 9.
      if (D.WStrCmp(S, null) != 0)
        return S.LastIndexOfAny(StrUtils.Unit.CharArrayOf(Delimiters)) + 1;
      else return 0;
    }

    /// <summary>
    /// Converts the string specified by S to a lowercase version, which is suitable for a filename.
    /// </summary>
    /// <param name="S">Specifies the filename as a string.</param>
    /// <returns>Returns the lowercase version of the filename.</returns>
    /// <remarks>This function returns the same result as WideLowerCase.</remarks>
    public static String AnsiLowerCaseFileName([In] String S)
    {
      return WideLowerCase(S);
    }

    internal static void InitPlatformId()
    {
      Elrevia.Vcl.Windows._OSVERSIONINFO OSVI = default(Elrevia.Vcl.Windows._OSVERSIONINFO);
      // dwOSVersionInfoSize must hold the structure's size before GetVersionEx, or the call fails.
      // On failure the version fields stay 0.
      OSVI.dwOSVersionInfoSize = (uint)(System.Runtime.InteropServices.Marshal.SizeOf(((object)(OSVI)).GetType()));

      if ((int)Elrevia.Vcl.Windows.Unit.GetVersionEx(ref OSVI) != 0) {
        Win32Platform = (int)(OSVI.dwPlatformId);
        Win32MajorVersion = (int)(OSVI.dwMajorVersion);
        Win32MinorVersion = (int)(OSVI.dwMinorVersion);
        Win32BuildNumber = (int)(OSVI.dwBuildNumber);
        Win32CSDVersion = OSVI.szCSDVersion;
      }
    }

    /// <summary>
    /// Checks whether the operating system version is at least the given version.
    /// </summary>
    /// <param name="AMajor">Required major version.</param>
    /// <param name="AMinor">Required minor version.</param>
    /// <returns>True if the operating system version is at least AMajor.AMinor.</returns>
    public static bool CheckOSVersion(int AMajor, [DefaultParameterValueAttribute(0)] int AMinor)
    {
      int Result;
      // False only when the major version is lower, or equal with a lower minor version. On 6.1,
      // (6, 2) gives false, while (6, 1) and (5, 0) give true.
      if (Win32MajorVersion <= AMajor && (Win32MajorVersion != AMajor || Win32MinorVersion < AMinor)) Result = 0;
      else Result = 1;

      return Result != 0;
    }

    /// <summary>
    /// Checks whether the operating system version is at least the given version.
    /// </summary>
    /// <param name="AMajor">Required major version.</param>
    /// <param name="AMinor">Required minor version.</param>
    /// <returns>True if the operating system version is at least AMajor.AMinor.</returns>
    public static bool CheckWin32Version(int AMajor, [DefaultParameterValueAttribute(0)] int AMinor)
    {
      return Unit.CheckOSVersion(AMajor, AMinor);
    }

    /// <summary>
    /// Gets version information from specific file.
    /// </summary>
    /// <param name="AFileName">Path of the file.</param>
    /// <returns>The most significant 32 bits of the file version, or UInt32.MaxValue if no version information is available.</returns>
    public static uint GetFileVersion([In] String AFileName)
    {
      uint Len;
      uint Info = UInt32.MaxValue;
      byte[] Buf;
      uint Handle;

      Len = Elrevia.Vcl.Windows.Unit.GetFileVersionInfoSize(AFileName, out Handle);
      // A length of 0 means there is no version resource, and the result stays UInt32.MaxValue.
      if (Len != 0u) {
        Elrevia.Vcl.Windows.tagVS_FIXEDFILEINFO FI;
        uint InfoSize;
        IntPtr Pntr;

        // A length too large for a positive int gets an empty buffer.
        if ((int)Len >= 0) {
          Buf = new byte[(int)(Len)];
        } else {
          Buf = new byte[0];
        }

        if ((int)Elrevia.Vcl.Windows.Unit.GetFileVersionInfo(AFileName, Handle, Len, Buf) != 0 &&
            (int)Elrevia.Vcl.Windows.Unit.VerQueryValue(Buf, @"\", out Pntr, out InfoSize) != 0) {
          FI = (Elrevia.Vcl.Windows.tagVS_FIXEDFILEINFO)(System.Runtime.InteropServices.Marshal.PtrToStructure(Pntr, typeof(Elrevia.Vcl.Windows.tagVS_FIXEDFILEINFO)));
          // The high 32 bits of the file version: major in the upper 16 bits and minor in the
          // lower 16, so version 6.1 gives 0x00060001.
          Info = FI.dwFileVersionMS;
        }
      }

      return Info;
    }

    /// <summary>
    /// Checks that the current thread uses the given apartment state.
    /// </summary>
    /// <param name="Model">Threading model to check for.</param>
    /// <exception cref="Exception">Raised if the current thread's apartment state differs from Model.</exception>
    public static void CheckThreadingModel(System.Threading.ApartmentState Model)
    {
      if (Thread.CurrentThread.ApartmentState != Model) {
        throw new Exception(Format(D.LoadResString(typeof(SysConst.Unit), "Elrevia.Vcl.SysConst:SThreadingModel"), new object[] { Model }));
      }
    }

    internal static void InitFileChars()
    {
      PathDelim = Path.DirectorySeparatorChar;
      DriveDelim = Path.VolumeSeparatorChar;
      PathSep = Path.PathSeparator;
    }

    /// <summary>
    /// Asks an object whether or not it supports a particular type.
    /// </summary>
    /// <param name="Instance">An object asked about supporting the type.</param>
    /// <param name="IID">Type asked about being supported by Instance.</param>
    /// <param name="Intf">Receives Instance if it supports the type.</param>
    /// <returns>True if Instance is an instance of the requested type, else False.</returns>
    public static bool Supports([In] object Instance, [In] [Elrevia.Delphi.System.TAliasType(typeof(TInterfaceRef))] RuntimeTypeHandle IID, out Object Intf)
    {
      // A null Instance gives false. Intf is null whenever false is returned.
      bool Result = Type.GetTypeFromHandle(IID).IsInstanceOfType(Instance);
      Intf = null;
      if (Result)
      {
        Type T = Type.GetTypeFromHandle(IID);
        if (!T.IsInstanceOfType(Instance)) throw (Exception)D.CreateInvalidCastError(Instance, T);
        Intf = (Instance as object);
      }
      return Result;
    }

    /// <summary>
    /// Use this instead of LoadLibrary to disable error popups while loading .dlls.
    /// </summary>
    /// <param name="Filename">The path to the library file to load.</param>
    /// <param name="ErrorMode">Error modes to set while loading.</param>
    /// <returns>Returns the return value from the LoadLibrary.</returns>
    [return: Elrevia.Vcl.Windows.HMODULE]
    public static int SafeLoadLibrary([In] String Filename, [DefaultParameterValueAttribute(32768u)] uint ErrorMode)
    {
      uint OldMode;
      // The error mode is process-wide, so other threads see ErrorMode while the library loads.
      // The finally block restores the old mode even when LoadLibrary throws.
      OldMode = Elrevia.Vcl.Windows.Unit.SetErrorMode(ErrorMode);
      try {
        return Elrevia.Vcl.Windows.Unit.LoadLibrary(Filename);
      } finally {
        Elrevia.Vcl.Windows.Unit.SetErrorMode(OldMode);
      }
    }

    internal static CultureInfo FindCultureByLanguage([In] String Lang)
    {
      // A three-letter code is matched against the Windows three-letter names of specific
      // cultures. Any other length is matched on the first two letters of those names among
      // neutral cultures. The first match wins, and no match gives null.
      if (((Lang??"").Length != 0))
      {
        CultureInfo[] Cultures;
        int I;
        if ((Lang != null ? Lang.Length : 0) == 3)
        {
          Cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
          for (I = 0; I <= ((Cultures != null ? Cultures.Length : 0) - 1); I++)
          {
            if (String.Compare(Cultures[I].ThreeLetterWindowsLanguageName, Lang, true) == 0)
            {
              return Cultures[I];
            }
          }
        }
        else
        {
          Cultures = CultureInfo.GetCultures(CultureTypes.NeutralCultures);
          for (I = 0; I <= ((Cultures != null ? Cultures.Length : 0) - 1); I++)
          {
            if (String.Compare(Cultures[I].ThreeLetterWindowsLanguageName, 0, Lang, 0, 2, true) == 0)
            {
              return Cultures[I];
            }
          }
        }
      }
      return null;
    }

    internal static void InitLocaleOverride()
    {
      // Runs only once: afterwards OverrideUICulture is always set.
      if (OverrideUICulture == null)
      {
        RegistryKey PerUser;
        // The per-user key is tried first, then the machine-wide one.
        PerUser = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Elrevia\\Locales");
        if (PerUser == null)
          PerUser = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Elrevia\\Locales");

        bool FIsConsole;
        String AppName;

        if (PerUser != null)
        {
          FIsConsole = Assembly.GetEntryAssembly() == null;
          if (FIsConsole)
            AppName = Process.GetCurrentProcess().MainModule.FileName;
          else
            AppName = Assembly.GetEntryAssembly().Location;

          // A value named after the executable path takes precedence; the key's default value is
          // the fallback.
          object temp = PerUser.GetValue(AppName);
          if (temp == null)
            temp = PerUser.GetValue(String.Empty);

          if (temp is String && ((String)temp).Length != 0)
          {
            // Only when there is no entry assembly is the text first tried as a language code.
            // Otherwise, or when that lookup finds nothing, it is taken as a culture name.
            if (FIsConsole)
              OverrideUICulture = FindCultureByLanguage(temp as String);
            if (OverrideUICulture == null)
            {
              // An unknown culture name is ignored, and the current UI culture is used instead.
              try
              {
                OverrideUICulture = new CultureInfo(temp as string);
              }
              catch (Exception e)
              {
                object E = (e is RuntimeWrappedException ? ((RuntimeWrappedException)e).WrappedException : e);
                D.FExceptObject = E;
                D.FExceptObject = null;
              }
            }
          }
        }

        // Only the current thread's UI culture is changed.
        if (OverrideUICulture == null)
          OverrideUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
        else if (!System.Threading.Thread.CurrentThread.CurrentUICulture.Equals(OverrideUICulture))
          System.Threading.Thread.CurrentThread.CurrentUICulture = OverrideUICulture;
      }
    }

    /// <summary>
    /// Initializes the unit: platform information, file name characters and format settings.
    /// </summary>
    public static void Initialization()
    {
      Elrevia.Delphi.System.Unit.TraditionalClassNames = true;
      Elrevia.Delphi.System.Unit.VCLInitLocaleOverride = new Elrevia.Delphi.System.TVCLInitLocaleOverride(InitLocaleOverride);
      // Order matters: InitPlatformId sets the fields that GetFormatSettings reads through
      // InitSysLocale.
      InitPlatformId();
      InitFileChars();
      GetFormatSettings();
    }
  }
}
