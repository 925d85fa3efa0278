/*
 * Lays out a queued window message in declared order with one-byte packing, so no padding sits
 * between the fields: target handle, message code, two parameters, timestamp and point.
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
namespace Elrevia.Vcl.Windows
{
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct tagMSG
	{
		public uint hwnd;
		public uint message;
		public int wParam;
		public int lParam;
		public uint time;
		public Elrevia.Vcl.Types.TPoint pt;
		static tagMSG() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
	}
}
