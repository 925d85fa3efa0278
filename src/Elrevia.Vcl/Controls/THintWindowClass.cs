/*
 * Alias type with no state whose GetOriginalType answers with THintWindow.MetaTHintWindow, the
 * same type THintInfo stores in its HintWindowClass field.
 */
using System;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.ComCtrls;
using Elrevia.Vcl.ExtCtrls;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Types;
namespace Elrevia.Vcl.Controls
{
	public class THintWindowClass : TAliasTypeBase
	{
		public THintWindowClass()
		{
		}

		public System.Type GetOriginalType() => typeof(THintWindow.MetaTHintWindow);
	}
}
