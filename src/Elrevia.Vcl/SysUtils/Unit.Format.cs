using System;

namespace Elrevia.Vcl.SysUtils {

  public partial class Unit {

    /// <summary>
    /// Whether a Format argument suits its conversion: d, u, x and p take whole numbers, e, f, g, n and m
    /// real numbers (Double, Single, Decimal, Currency), s any value (shown as its text).
    /// </summary>
    internal static bool FormatArgMatches(char Conversion, object Arg)
    {
      switch (Char.ToLower(Conversion))
      {
        case 'd':
        case 'u':
        case 'x':
        case 'p':
          return Arg is int || Arg is uint || Arg is long || Arg is ulong || Arg is short || Arg is ushort || Arg is sbyte || Arg is byte;
        case 'e':
        case 'f':
        case 'g':
        case 'n':
        case 'm':
          return Arg is double || Arg is float || Arg is decimal || Arg is Elrevia.Delphi.System.Currency;
        default:
          return true;
      }
    }
  }
}
