using Elrevia.Delphi;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Messages;
using TestCurveFitForm;
using CurveFitGARREDEX;
using CurveFit;

namespace TestCurveFit
{
    public class Unit
    {
        public static void TestCurveFit()
        {
            Elrevia.Vcl.Forms.Unit.Application.Initialize();
            object form = TestCurveFitForm.Unit.FormMain;
            Elrevia.Vcl.Forms.Unit.Application.CreateForm(TFormMain.op.ano, ref form);
            TestCurveFitForm.Unit.FormMain = form as TFormMain;
            Elrevia.Vcl.Forms.Unit.Application.Run();
        }
    }
}
