/*
 * Declares the three states an action list can be in and the delegate shapes used around actions:
 * execute and hint handlers, plus callbacks that register, unregister, enumerate and create action
 * classes, with the action class passed as a metaclass.
 */
using Elrevia.Delphi.System;
using Elrevia.Delphi;
using Elrevia.Vcl.Classes;
using System.ComponentModel;
using System;

namespace Elrevia.Vcl.ActnList
{
    public enum TActionListState : byte
    {
        asNormal = 0,
        asSuspended = 1,
        asSuspendedEnabled = 2
    }

    /// <summary>
    /// Handled is passed by reference, so a handler can set it and the caller sees the change.
    /// </summary>
    public delegate
        void TActionEvent(TBasicAction Action,
        ref bool Handled);

    public delegate
        void THintEvent(ref string HintStr,
        ref bool CanShow);

    public delegate void TEnumActionProc(string Category,
        [TAliasType(typeof(TBasicActionClass))]
        TBasicAction.MetaTBasicAction ActionClass, object Info);

    public delegate void TUnRegisterActionsProc(TBasicAction.MetaTBasicAction[] AClasses);
    public delegate void TEnumRegisteredActionsProc(TEnumActionProc Proc,
        object Info);
    public delegate TBasicAction TCreateActionProc(Component AOwner,
        [TAliasType(typeof(TBasicActionClass))]
        TBasicAction.MetaTBasicAction ActionClass);
    public delegate void TRegisterActionsProc(string CategoryName, TBasicAction.MetaTBasicAction[] AClasses,
        [TAliasType(typeof(TComponentClass))] TMetaClass Resource);
}
