/*
 * Provides an alias type for the theme services class reference, resolved to the nested descriptor
 * type of TThemeServices.
 */
using System;
using System.Security.Permissions;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.ActnList;
using Elrevia.Vcl.ComCtrls;
using Elrevia.Vcl.CommCtrl;
using Elrevia.Vcl.Consts;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.ExtCtrls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Themes;
using Elrevia.Vcl.ToolWin;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.Themes
{
	public class TThemeServicesClass : TAliasTypeBase
	{
		// Methods
		public TThemeServicesClass()
			: base()
		{
		}

		public Type GetOriginalType()
		{
			// Returns the descriptor type nested in TThemeServices rather than TThemeServices
			// itself; unlike TCaption's, this is an instance method.
			return typeof(TThemeServices.TThemeServicesMeta);
		}
	} // end of class TThemeServicesClass
}  // end of namespace Elrevia.Vcl.Themes
