/*
 * Canvas that draws on a printer's device context. Creating the handle puts the printer into its
 * handle state and takes the printer's DC, and every change first checks the printing state.
 * Before either, the font's PixelsPerInch is brought in line with the value the device reports, so
 * font sizes carry over to the printer.
 */
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Windows;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Elrevia.Vcl.Printers
{
	internal class TPrinterCanvas : TCanvas
	{
		[CLSCompliant(false)]
		[ComVisible(false)]
		protected internal class MetaTPrinterCanvas : TCanvas.MetaTCanvas
		{
			public new static Elrevia.Vcl.Printers.TPrinterCanvas.MetaTPrinterCanvas Instance;
			public MetaTPrinterCanvas()
			{
				FInstanceTypeHandle = typeof (Elrevia.Vcl.Printers.TPrinterCanvas).TypeHandle;
				FClassParent = Elrevia.Vcl.Graphics.TCanvas.MetaTCanvas.Instance;
			}
			static MetaTPrinterCanvas()
			{
				Instance = new Elrevia.Vcl.Printers.TPrinterCanvas.MetaTPrinterCanvas();
				RuntimeHelpers.RunClassConstructor(typeof (Elrevia.Vcl.Printers.TPrinterCanvas).TypeHandle);
			}
			public virtual object __n44d8890f883820620ec58307(Elrevia.Vcl.Printers.TPrinter APrinter)
			{
				return new Elrevia.Vcl.Printers.TPrinterCanvas(APrinter);
			}
		}
		/// <summary>
		/// Printer whose DC this canvas draws on; it is used by every method below, so it must not
		/// be null.
		/// </summary>
		public TPrinter Printer;
		public TPrinterCanvas(TPrinter APrinter)
		{
			Printer = APrinter;
		}
		protected internal override void CreateHandle()
		{
			// The printer state is set before the DC is read, and the font is adjusted before the
			// handle is assigned.
			Printer.SetState(TPrinterState.psHandleIC);
			UpdateFont();
			Handle = Printer.DC;
		}
		protected internal override void Changing()
		{
			// Checks the printer before any drawing change and before the base Changing runs.
			Printer.CheckPrinting(true);
			base.Changing();
			UpdateFont();
		}
		/// <summary>
		/// When the device's capability 90 differs from Font.PixelsPerInch, that value becomes the
		/// new PixelsPerInch and the previous Size is written back. For example, Size 10 at 96 with
		/// a device value of 600 ends as PixelsPerInch 600, Size 10. Nothing changes when the two
		/// values already match.
		/// </summary>
		public void UpdateFont()
		{
			if (Elrevia.Vcl.Windows.Unit.GetDeviceCaps(Printer.DC, 90) != Font.PixelsPerInch)
			{
				int FontSize = Font.Size;
				Font.PixelsPerInch = Elrevia.Vcl.Windows.Unit.GetDeviceCaps(Printer.DC, 90);
				Font.Size = FontSize;
			}
		}
		static TPrinterCanvas()
		{
			RuntimeHelpers.RunClassConstructor(typeof (Elrevia.Vcl.Printers.Unit).TypeHandle);
		}
	}
}
