/*
 * Holds no members; its static constructor only makes the System, Windows and Types units
 * initialize, in that order, when this class is first used.
 */
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Types;

namespace Elrevia.Vcl.ShellAPI
{
    public class Unit
    {
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Types.Unit).TypeHandle);
        }
    }
}
