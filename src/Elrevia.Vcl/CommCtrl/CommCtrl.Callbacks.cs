/*
 * Declares two comparison callbacks, each taking three ints and returning an int.
 */
namespace Elrevia.Vcl.CommCtrl
{
    public delegate int PFNLVCOMPARE(int lParam1, int lParam2, int lParamSort);

    public delegate int PFNTVCOMPARE(int lParam1, int lParam2, int lParamSort);
}
