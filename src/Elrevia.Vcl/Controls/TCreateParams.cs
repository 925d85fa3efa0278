/*
 * Bundles the values for creating a window into one record: caption, style and extended style,
 * position and size, parent handle, creation parameter, window class data, window procedure and
 * class name.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Windows;
using AppString = System.String;

namespace Elrevia.Vcl.Controls
{
	[StructLayout(LayoutKind.Auto)]
	public struct TCreateParams
	{
		public AppString Caption;
		public uint Style;
		public uint ExStyle;
		public int X;
		public int Y;
		public int Width;
		public int Height;
		public uint WndParent;
		public IntPtr Param;
		public TWndClassInfo WindowClass;
		public TFNWndProc WndProc;
		public AppString WinClassName;
	}
}
