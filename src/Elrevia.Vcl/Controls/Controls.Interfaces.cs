/*
 * Declares two interfaces with no implementation here. IControl exposes DragMode, PopupMenu and
 * MouseCapture both as properties hidden by Browsable(false) and as Get/Set method pairs, so an
 * implementer supplies both forms. It also hooks and unhooks handlers by event name and passes
 * messages by ref to WndProc. IDockManager pairs BeginUpdate with EndUpdate and returns bounds
 * through out and ref rectangles.
 */
using System;

namespace Elrevia.Vcl.Controls
{
    public interface IControl
    {
        [System.ComponentModel.Browsable(false)]
        TDragMode DragMode
        {
            get;
            set;
        }

        void HookDelegate(string EventName, System.MulticastDelegate Handler);

        [System.ComponentModel.Browsable(false)]
        Elrevia.Vcl.Menus.TPopupMenu PopupMenu
        {
            get;
            set;
        }

        void UnhookDelegate(string EventName, System.MulticastDelegate Handler);

        void WndProc(ref Elrevia.Vcl.Messages.TMessage Msg);

        void RestoreWndProc();

        Elrevia.Vcl.Graphics.TFont GetFont();

        [System.ComponentModel.Browsable(false)]
        bool MouseCapture
        {
            get;
            set;
        }

        TDragMode GetDragMode();
        void SetDragMode(TDragMode Value);
        Elrevia.Vcl.Menus.TPopupMenu GetPopupMenu();
        void SetPopupMenu(Elrevia.Vcl.Menus.TPopupMenu Value);
        bool GetMouseCapture();
        void SetMouseCapture(bool Value);
    }

    public interface IDockManager
    {
        void BeginUpdate();
        void EndUpdate();
        void GetControlBounds(TControl Control, out Elrevia.Vcl.Types.TRect CtlBounds);
        void InsertControl(TControl Control, TAlign InsertAt, TControl DropCtl);
        void LoadFromStream(Elrevia.Vcl.Classes.TStream Stream);
        void PaintSite([Elrevia.Vcl.Windows.HDC] uint DC);
        /// <summary>
        /// DockRect is ref, so an implementer adjusts the caller's rectangle in place.
        /// GetControlBounds, by contrast, only writes an out value.
        /// </summary>
        void PositionDockRect(TControl Client, TControl DropCtl, TAlign DropAlign, ref Elrevia.Vcl.Types.TRect DockRect);
        void RemoveControl(TControl Control);
        void ResetBounds(bool Force);
        void SaveToStream(Elrevia.Vcl.Classes.TStream Stream);
        void SetReplacingControl(TControl Control);
    }
}
