/*
 * Declares the callback shape for enumerating monitors: it takes a monitor handle, a device
 * context, a rectangle and an int, and returns a bool.
 */
using System.Windows.Forms;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.MultiMon;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;
namespace Elrevia.Vcl.MultiMon {
    using WndProc = System.Windows.Forms.Message;

    public delegate bool TMonitorEnumProc( [HMONITOR] int hm, [HDC] uint dc, TRect r, int l );
}
