/*
 * Sequentially laid out interop structure for the Win32 DOCINFO record, with its strings
 * marshalled as platform-dependent LPTStr text.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Elrevia.Vcl.Windows
{
	[StructLayout (LayoutKind.Sequential, CharSet=CharSet.Auto)]
	public struct _DOCINFO
	{
		/// <summary>
		/// Byte size of the structure, as DOCINFO requires.
		/// </summary>
		public int cbSize;
		[MarshalAs (UnmanagedType.LPTStr)]
		public string lpszDocName;
		[MarshalAs (UnmanagedType.LPTStr)]
		public string lpszOutput;
		[MarshalAs (UnmanagedType.LPTStr)]
		public string lpszDatatype;
		public uint fwType;
		static _DOCINFO()
		{
			RuntimeHelpers.RunClassConstructor(typeof (Elrevia.Vcl.Windows.Unit).TypeHandle);
		}
	}
}
