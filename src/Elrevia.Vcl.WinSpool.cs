/*
 * Declares managed layouts for two spooler printer-information records, laid out sequentially with
 * their strings marshalled as pointers. TPrinter uses Marshal.SizeOf of each to step through an
 * enumeration buffer.
 */
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Windows;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.WinSpool
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct _PRINTER_INFO_4
	{
		/// <summary>
		/// The name pointer sits at offset 0 of each record, where both TPrinter readers look.
		/// </summary>
		[MarshalAs(UnmanagedType.LPTStr)]
		public string pPrinterName;

		[MarshalAs(UnmanagedType.LPTStr)]
		public string pServerName;

		public uint Attributes;

		static _PRINTER_INFO_4()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct _PRINTER_INFO_5
	{
		[MarshalAs(UnmanagedType.LPTStr)]
		public string pPrinterName;

		[MarshalAs(UnmanagedType.LPTStr)]
		public string pPortName;

		public uint Attributes;

		public uint DeviceNotSelectedTimeout;

		public uint TransmissionRetryTimeout;

		static _PRINTER_INFO_5()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
