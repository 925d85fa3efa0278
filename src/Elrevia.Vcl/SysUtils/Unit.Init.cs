using System;
using System.Runtime.CompilerServices;

namespace Elrevia.Vcl.SysUtils {

  public partial class Unit {

    /// <summary>
    /// The unit's initialization: the units it stands on first, then the arrays of month and day names and
    /// the platform, file name and format settings (asq).
    /// </summary>
    static Unit()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysConst.Unit).TypeHandle);

      // Allocated before Initialization runs, because GetFormatSettings writes the month and day
      // names into these arrays by index.
      ShortMonthNames = new String[12];
      LongMonthNames = new String[12];
      ShortDayNames = new String[7];
      LongDayNames = new String[7];

      Initialization();
    }
  }
}
