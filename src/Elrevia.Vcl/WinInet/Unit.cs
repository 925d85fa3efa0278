/*
 * Holds no members; its static constructor only makes the System and Windows units initialize, in
 * that order.
 */
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.WinInet
{
    public class Unit
    {
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
        }
    }
}
