/*
 * Holds the static main-form reference that start-up code fills after creating the form, plus an
 * empty start-up method.
 */
using Elrevia.Delphi;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.ComCtrls;

namespace TestCurveFitForm
{
    public class Unit
    {
        public static TFormMain FormMain;
        public static void TestCurveFitForm() { }
    }
}
