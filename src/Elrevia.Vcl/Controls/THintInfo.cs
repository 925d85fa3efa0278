/*
 * Bundles everything that describes one hint display into a mutable value type with no logic of
 * its own: the target control, the hint window class, placement, appearance, timing, text and
 * attached data.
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
namespace Elrevia.Vcl.Controls
{
	/// <summary>
	/// Auto layout lets the runtime choose the field order, so this struct has no fixed memory
	/// shape to match a native structure.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	public struct THintInfo
	{
		public TControl HintControl;
		public THintWindow.MetaTHintWindow HintWindowClass;
		public Elrevia.Vcl.Types.TPoint HintPos;
		public int HintMaxWidth;
		public Elrevia.Vcl.Graphics.TColor HintColor;
		public Elrevia.Vcl.Types.TRect CursorRect;
		public Elrevia.Vcl.Types.TPoint CursorPos;
		public int ReshowTimeout;
		public int HideTimeout;
		public string HintStr;
		public object HintData;
		static THintInfo() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
	}
}
