/*
 * Sets up the IniFiles unit. It fills a two-entry string table, then forces the static
 * constructors of five units in a fixed order, then calls its empty Initialization hook.
 */
using System.Diagnostics.CodeAnalysis;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.IniFiles;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.RTLConsts;
using Elrevia.Vcl;

namespace Elrevia.Vcl.IniFiles
{
    /// <summary>
    /// Provides static members required to initialize the IniFiles unit.
    /// </summary>
    public class Unit
    {
        internal static readonly string[] Values;

        static Unit()
        {
            // Filled before the dependencies start, so the table already exists if any of them
            // reads it during its own setup. Values[0] is "0" and Values[1] is "1". The readonly
            // modifier fixes only the array reference; the elements can still be replaced.
            Values = new string[] { "0", "1" };

            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.RTLConsts.Unit).TypeHandle);

            Initialization();
        }

        public static void Initialization()
        {
        }
    }
}
