/*
 * Ties an integer ID to a TCustomForm and a WasPopup flag as a mutable value type with
 * runtime-chosen field order. Its static constructor runs Unit's class constructor first.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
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
namespace Elrevia.Vcl.Forms
{
	[StructLayout(LayoutKind.Auto)]
	public struct TPopupForm
	{
		public int FormID;
		public TCustomForm Form;
		public bool WasPopup;
		static TPopupForm() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
	}
}
