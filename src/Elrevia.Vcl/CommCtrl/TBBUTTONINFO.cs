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
	/// Delphi type name is TBBUTTONINFO
	/// </para>
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Auto)]
	public struct TBBUTTONINFO  // record
	{
		// Fields
		public uint cbSize;
		public uint dwMask;
		public int idCommand;
		public int iImage;
		public byte fsState;
		public byte fsStyle;
		public ushort cx;
		public uint lParam;
		/// <summary>
		/// Pack=1 puts pszText at byte 24, so the record is 32 bytes in a 32-bit process and 36 in
		/// a 64-bit one.
		/// </summary>
		public IntPtr pszText;
		public int cchText;

		// Methods
		static TBBUTTONINFO()
		{
			// Forces Unit's static data to initialize before this record is first used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	} // end of struct TBBUTTONINFO
} // end of namespace Elrevia.Vcl.CommCtrl
