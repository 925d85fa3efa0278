using System;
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
	/// Delphi type name is TagNMTOOLBAR
	/// </para>
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Auto)]
	public struct tagNMTOOLBAR  // record
	{
		// Fields
		public tagNMHDR hdr;
		public int iItem;
		/// <summary>
		/// tbButton is embedded by value, 20 bytes inline, not as a pointer.
		/// </summary>
		public _TBBUTTON tbButton;
		public int cchText;
		/// <summary>
		/// Only the pointer is marshaled; the text buffer it refers to, cchText characters long, is
		/// owned outside this record.
		/// </summary>
		public IntPtr pszText;

		// Methods
		static tagNMTOOLBAR()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	} // end of struct tagNMTOOLBAR
} // end of namespace Elrevia.Vcl.CommCtrl
