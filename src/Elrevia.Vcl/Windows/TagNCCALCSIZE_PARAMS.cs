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

namespace Elrevia.Vcl.Windows
{
	/// <summary>
	/// Native Record
	/// <para>
	/// Delphi type name is TagNCCALCSIZE_PARAMS
	/// </para>
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct tagNCCALCSIZE_PARAMS  // record
	{
		// Fields
		public TRect rgrc0;
		public TRect rgrc1;
		public TRect rgrc2;
		/// <summary>
		/// lppos is pointer-sized, so it always follows the three rectangles but the record grows
		/// by 4 bytes in a 64-bit process.
		/// </summary>
		public IntPtr lppos;

		// Methods
		static tagNCCALCSIZE_PARAMS()
		{
			// Forces Unit's static data to initialize first.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	} // end of struct tagNCCALCSIZE_PARAMS
} // end of namespace Elrevia.Vcl.Windows
