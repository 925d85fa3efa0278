/*
 * Starts the test program: runs the listed library units' static constructors, calls each local
 * unit's start-up method, then creates the main form through the application object and runs it.
 */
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
        /// <summary>The program's entry: initialises the units of its uses list, then runs its body.</summary>
        [System.STAThread]
        public static void Main()
        {
            // RunClassConstructor runs a type's static constructor at most once, so this fixes the
            // order in which these units set up their state.
            foreach (System.Type UsedUnit in new System.Type[] { typeof(Elrevia.Vcl.Windows.Unit), typeof(Elrevia.Vcl.SysUtils.Unit),
                typeof(Elrevia.Vcl.Classes.Unit), typeof(Elrevia.Vcl.Controls.Unit), typeof(Elrevia.Vcl.Forms.Unit),
                typeof(Elrevia.Vcl.Dialogs.Unit), typeof(Elrevia.Vcl.Messages.Unit) })
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(UsedUnit.TypeHandle);
            TestCurveFitForm.Unit.TestCurveFitForm();
            CurveFitGARREDEX.Unit.CurveFitGARREDEX();
            CurveFit.Unit.CurveFit();
            TestCurveFit();
        }

        public static void TestCurveFit()
        {
            Elrevia.Vcl.Forms.Unit.Application.Initialize();
            object form = TestCurveFitForm.Unit.FormMain;
            // CreateForm takes the form slot as ref object, so the field goes through a local and
            // is cast back.
            Elrevia.Vcl.Forms.Unit.Application.CreateForm(TFormMain.MetaTFormMain.Instance, ref form);
            TestCurveFitForm.Unit.FormMain = form as TFormMain;
            Elrevia.Vcl.Forms.Unit.Application.Run();
        }
    }
}
