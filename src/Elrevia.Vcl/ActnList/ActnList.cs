/*
 * Declares four static procedure hooks. Its static constructor forces the class constructors of
 * the units this one depends on to run, and only then calls an empty Initialization.
 */
namespace Elrevia.Vcl.ActnList
{
	using System.Runtime.CompilerServices;

	using Elrevia.Delphi;

	using Elrevia.Vcl;
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.Messages;
	using Elrevia.Vcl.ImgList;
	using Elrevia.Vcl.Contnrs;
	using Elrevia.Vcl.Variants;
	using Elrevia.Vcl.SysUtils;
	using Elrevia.Vcl.Windows;
	using Elrevia.Vcl.Forms;
	using Elrevia.Vcl.Menus;
	using Elrevia.Vcl.Printers;
	using Elrevia.Vcl.Graphics;
	using Elrevia.Vcl.Controls;
	using Elrevia.Vcl.Consts;
	public class Unit
	{
		/// <summary>
		/// The four hooks are static readonly fields set to null by their initializers, and nothing
		/// in this class assigns them afterwards.
		/// </summary>
		public static readonly TRegisterActionsProc RegisterActionsProc = null;
		public static readonly TUnRegisterActionsProc UnRegisterActionsProc = null;
		public static readonly TEnumRegisteredActionsProc EnumRegisteredActionsProc = null;
		public static readonly TCreateActionProc CreateActionProc = null;
		/// <summary>
		/// RunClassConstructor runs each listed type's static constructor if it has not run yet, so
		/// those units are initialized in this order before Initialization is called. A type that
		/// is already initialized is not run again.
		/// </summary>
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ImgList.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Contnrs.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Menus.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Graphics.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Consts.Unit).TypeHandle);
Initialization();
		}
		public static void Initialization()
		{
		}
	}
}
