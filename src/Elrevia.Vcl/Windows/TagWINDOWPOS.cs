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

namespace Elrevia.Vcl.Windows
{
	/// <summary>
	/// Native Record
	/// <para>
	/// Delphi type name is TagWINDOWPOS
	/// </para>
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct tagWINDOWPOS  // record
	{
		// Fields
		public uint hwnd;
		public uint hwndInsertAfter;
		public int x;
		public int y;
		public int cx;
		public int cy;
		/// <summary>
		/// Seven 4-byte fields with Pack=1 give a 28-byte record with flags at offset 24.
		/// </summary>
		public uint flags;

		// Methods
		static tagWINDOWPOS()
		{
			// Forces Unit's static data to initialize before this record is first used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	} // end of struct tagWINDOWPOS
} // end of namespace Elrevia.Vcl.Windows
