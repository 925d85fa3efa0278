/*
 * Lays out window class fields in sequence with one-byte packing: style, procedure pointer, extra
 * byte counts, instance, icon, cursor, brush, and the menu and class name pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Windows
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TWndClassInfo
	{
		public uint style;
		public IntPtr lpfnWndProc;
		public int cbClsExtra;
		public int cbWndExtra;
		public int hInstance;
		public uint hIcon;
		public uint hCursor;
		public uint hbrBackground;
		public IntPtr lpszMenuName;
		public IntPtr lpszClassName;
	}
}
