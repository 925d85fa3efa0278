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
	/// Delphi type name is _TBBUTTON
	/// </para>
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct _TBBUTTON  // record
	{
		// Fields
		public int iBitmap;
		public int idCommand;
		public byte fsState;
		public byte fsStyle;
		/// <summary>
		/// With Pack=1, fsState and fsStyle sit at bytes 8 and 9 and bReserved fills 10 to 11, so
		/// dwData lands at 12 and the record is 20 bytes.
		/// </summary>
		public ushort bReserved;
		public int dwData;
		public int iString;

		// Methods
		static _TBBUTTON()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	} // end of struct _TBBUTTON
} // end of namespace Elrevia.Vcl.CommCtrl
