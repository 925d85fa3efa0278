/*
 * Exposes CLSID_AutoComplete and, on first use, forces the units it builds on to initialize in a
 * fixed order, among them ShellAPI, WinInet and UrlMon.
 */
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.ActiveX;
using Elrevia.Vcl.Types;

namespace Elrevia.Vcl.ShlObj
{
    public class Unit
    {
        /// <summary>
        /// Braced GUID text, assigned at the start of the static constructor before the other units
        /// are initialized.
        /// </summary>
        public static readonly string CLSID_AutoComplete;
        static Unit()
        {
            CLSID_AutoComplete = "{00BB2763-6A77-11D0-A535-00C04FD7D062}";
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ActiveX.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.CommCtrl.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ShellAPI.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.WinInet.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.UrlMon.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Types.Unit).TypeHandle);
        }
    }
}
