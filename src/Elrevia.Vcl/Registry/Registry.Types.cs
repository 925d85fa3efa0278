/*
 * Declares TRegDataType, naming the kinds of data a registry value can hold, with rdUnknown as 0.
 */
using System.Windows.Forms;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Registry;

namespace Elrevia.Vcl.Registry {
    using WndProc = System.Windows.Forms.Message;

    public enum TRegDataType : byte { rdUnknown, rdString, rdExpandString, rdInteger, rdBinary };
}
