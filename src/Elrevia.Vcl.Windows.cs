/*
 * Declares the device-mode record that TPrinter reads and writes in unmanaged memory with
 * Marshal.PtrToStructure and StructureToPtr. Pack = 1 removes padding between fields. Both names
 * are inline strings of 32 characters. Of its fields, the printer code uses only dmFields,
 * dmOrientation and dmCopies.
 */
using Elrevia.Delphi;
using Elrevia.Vcl;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Windows
{
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
	public struct _devicemode
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string dmDeviceName;

		public ushort dmSpecVersion;

		public ushort dmDriverVersion;

		public ushort dmSize;

		public ushort dmDriverExtra;

		/// <summary>
		/// SetPrinter passes this value to SetPrinterCapabilities each time it reads a block.
		/// </summary>
		public uint dmFields;

		public short dmOrientation;

		public short dmPaperSize;

		public short dmPaperLength;

		public short dmPaperWidth;

		public short dmScale;

		public short dmCopies;

		public short dmDefaultSource;

		public short dmPrintQuality;

		public short dmColor;

		public short dmDuplex;

		public short dmYResolution;

		public short dmTTOption;

		public short dmCollate;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string dmFormName;

		public ushort dmLogPixels;

		public uint dmBitsPerPel;

		public uint dmPelsWidth;

		public uint dmPelsHeight;

		public uint dmDisplayFlags;

		public uint dmDisplayFrequency;

		public uint dmICMMethod;

		public uint dmICMIntent;

		public uint dmMediaType;

		public uint dmDitherType;

		public uint dmICCManufacturer;

		public uint dmICCModel;

		public uint dmPanningWidth;

		public uint dmPanningHeight;

		static _devicemode()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
