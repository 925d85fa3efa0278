/*
 * Holds a type initializer that forces ten dependency units to initialize in a fixed order before
 * an empty Initialize hook, and a helper that compares two list control items by their indexes.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.ActnList;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.ComCtrls;
using Elrevia.Vcl.ComStrs;
using Elrevia.Vcl.ImgList;
using Elrevia.Vcl.RTLConsts;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.SysUtils;

namespace Elrevia.Vcl.ListActns
{
	public class Unit
	{
		static Unit()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ActnList.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ImgList.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ComCtrls.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Consts.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.RTLConsts.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
			Unit.Initialize();
		}
		/// <summary>
		/// Fetches both items through the list's indexer and returns whatever CompareItems returns
		/// for them, so the sign follows that method. For example, ListItemsCompare(list, 0, 2)
		/// compares list[0] with list[2]. A null List throws NullReferenceException on the first
		/// indexer access.
		/// </summary>
		internal static int ListItemsCompare(TListControlItems List, int Index1, int Index2)
		{
			return List.CompareItems(List[Index1], List[Index2]);
		}
		public static void Initialize()
		{
		}
	}
}
