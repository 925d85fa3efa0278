using System.Runtime.InteropServices;

namespace Elrevia.Vcl.ComCtrls
{
    public partial class TToolBar
    {
        /// <summary>
        /// WndProc's left-button handling for a button that is not a drop-down button but carries a drop-down menu
        /// or a menu item: the press drops that menu under the button.
        /// </summary>
        private static void CheckButtonMenu([In] TToolBar Self, TToolButton Button)
        {
            Button.CheckMenuDropdown();
        }
    }
}
