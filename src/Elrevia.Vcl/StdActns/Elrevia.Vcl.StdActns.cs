/*
 * Builds a two-entry flag table for the standard-actions unit, then makes the units it depends on
 * finish their static setup before it calls its own Initialization step, which is empty. All of
 * the work happens once, in the static constructor. The table is filled first, then the dependent
 * units are set up, then Initialization is called. That order means Initialization can rely on
 * every listed unit already being set up.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.ActiveX;
using Elrevia.Vcl.ActnList;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Consts;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.ImgList;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.ShellAPI;
using Elrevia.Vcl.ShlObj;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.StrUtils;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.StdActns
{
	public class Unit
	{
		/// <summary>
		/// Two entries, read by position: index 0 holds 1 and index 1 holds 0. Readonly fixes the
		/// array reference, but code in this assembly can still overwrite the elements.
		/// </summary>
		internal static readonly ushort[] DefaultFlags;
		
		static Unit()
		{
			ushort[] tmp0 = new ushort[2];
			tmp0[0] = 1;
			tmp0[1] = 0;
			DefaultFlags = tmp0;
			
			// RunClassConstructor runs a type's static constructor only if it has not run yet;
			// otherwise the call does nothing. The list order therefore decides which unit is set
			// up first on a cold start, and a repeated entry would do no harm.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Windows.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.ShlObj.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Classes.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.ActnList.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Forms.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Dialogs.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.ImgList.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.ActiveX.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Messages.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.ShellAPI.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.StrUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Consts.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Controls.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Types.Unit).TypeHandle);
			
			// Called last, so it runs only after every unit listed above is set up.
			Initialization();
		}

		public static void Initialization()
		{
		}
	}
}
