/*
 * Declares printer enums. Each TPrinterCapabilities flag equals 1 << its TPrinterCapability
 * ordinal, so pcCollation is ordinal 2 and flag 4, and all three together make 7.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Printers;
namespace Elrevia.Vcl.Printers {
    using WndProc = System.Windows.Forms.Message;

    [Serializable][Flags] public enum TPrinterCapabilities : byte { pcCopies = 1, pcOrientation = 2, pcCollation = 4 };
    public enum TPrinterCapability : byte { pcCopies, pcOrientation, pcCollation };
    public enum TPrinterOrientation : byte { poPortrait, poLandscape };
    public enum TPrinterState : byte { psNoHandle, psHandleIC, psHandleDC };
}
