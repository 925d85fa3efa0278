using System;
using System.Drawing;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.ComCtrls;
using Elrevia.Vcl.CommCtrl;
using Elrevia.Vcl.Consts;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.RTLConsts;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.UxTheme;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.Themes
{
	public class Unit
	{
		/// <summary>
		/// Public and writable. Assigning another metaclass before the first ThemeServices call
		/// changes which object gets built. Once the instance exists, changing this field does not
		/// replace it.
		/// </summary>
		[TAliasType(typeof(TThemeServicesClass))]
		public static TThemeServices.TThemeServicesMeta ThemeServicesClass;
		
		internal static readonly String Copyright;
		
		/// <summary>
		/// Stays null until ThemeServices first creates the object.
		/// </summary>
		internal static TThemeServices InternalServices;
		
		static Unit()
		{
			ThemeServicesClass = TThemeServices.TThemeServicesMeta.Instance;
			Copyright = "Theme manager © 2001-2003 Sam Example";
			
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Windows.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Classes.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Messages.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Graphics.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.UxTheme.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.CommCtrl.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Controls.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.ComCtrls.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Types.Unit).TypeHandle);
			
			// Hands Finalization to the System unit as a _FinalizeHandler delegate.
			global::Elrevia.Delphi.System.Unit.AddFinalization(new _FinalizeHandler(global::Elrevia.Vcl.Themes.Unit.Finalization));
			
			Initialization();
		}
		
		internal static String ThemeDataNames(TThemedElement Element)
		{
			// Each listed element returns a fixed lowercase name; for example, teTreeview gives
			// "treeview". Any value not listed falls through to "window", including enum members
			// added later.
			switch (Element)
			{
                case (TThemedElement.teButton):
                    return "button";
                case (TThemedElement.teClock):
                    return "clock";
                case (TThemedElement.teComboBox):
                    return "combobox";
                case (TThemedElement.teEdit):
                    return "edit";
                case (TThemedElement.teExplorerBar):
                    return "explorerbar";
                case (TThemedElement.teHeader):
                    return "header";
                case (TThemedElement.teListView):
                    return "listview";
                case (TThemedElement.teMenu):
                    return "menu";
                case (TThemedElement.tePage):
                    return "page";
                case (TThemedElement.teProgress):
                    return "progress";
                case (TThemedElement.teRebar):
                    return "rebar";
                case (TThemedElement.teScrollBar):
                    return "scrollbar";
                case (TThemedElement.teSpin):
                    return "spin";
                case (TThemedElement.teStartPanel):
                    return "startpanel";
                case (TThemedElement.teStatus):
                    return "status";
                case (TThemedElement.teTab):
                    return "tab";
                case (TThemedElement.teTaskBand):
                    return "taskband";
                case (TThemedElement.teTaskBar):
                    return "taskbar";
                case (TThemedElement.teToolBar):
                    return "toolbar";
                case (TThemedElement.teToolTip):
                    return "tooltip";
                case (TThemedElement.teTrackBar):
                    return "trackbar";
                case (TThemedElement.teTrayNotify):
                    return "traynotify";
                case (TThemedElement.teTreeview):
                    return "treeview";
                default: 
                    return "window";
            } 
		}
		
		public static TThemeServices ThemeServices()
		{
			// The result of CreateInstance is cast with "as". If the metaclass yields something
			// that is not a TThemeServices, the field stays null and the next call tries to create
			// it again.
			if (Unit.InternalServices == null)
				Unit.InternalServices = Unit.ThemeServicesClass.CreateInstance() as TThemeServices;
			return Unit.InternalServices;
		}
		
		/// <summary>
		/// Finalize Unit
		/// </summary>
		public static void Finalization()
		{
			try
			{
				// The null-conditional call skips Free when ThemeServices was never called, so
				// finalizing a program that used no themes does nothing here.
				InternalServices?.Free();
			}
			finally
			{
			}
		}
		
		public static void Initialization()
		{
		}
	}
}
