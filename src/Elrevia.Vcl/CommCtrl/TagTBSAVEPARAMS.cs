using System.Runtime.InteropServices;
using System.Security.Permissions;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.ActnList;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.ComCtrls;
using Elrevia.Vcl.Themes;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.ExtCtrls;

namespace Elrevia.Vcl.CommCtrl
{
	/// <summary>
	/// Native Record
	/// <para>
	/// Delphi type name is TagTBSAVEPARAMS
	/// </para>
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Auto)]
	public struct tagTBSAVEPARAMS  // record
	{
		// Fields
		public int hkr;
        /// <summary>
        /// LPTStr with CharSet.Auto marshals the string as a native copy in the platform's default
        /// character width; a null string becomes a null pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.LPTStr)]
		public string pszSubKey;
        [MarshalAs(UnmanagedType.LPTStr)]
		public string pszValueName;

		// Methods
		static tagTBSAVEPARAMS()
		{
			// Forces Unit's static data to initialize first.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	} // end of struct tagTBSAVEPARAMS
} // end of namespace Elrevia.Vcl.CommCtrl
