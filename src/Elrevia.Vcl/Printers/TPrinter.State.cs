using System;

namespace Elrevia.Vcl.Printers
{
	public partial class TPrinter
	{
		/// <summary>
		/// Moves the printer between no handle, an information context (enough to measure: fonts, page size) and a
		/// device context (needed to print), creating the context for the current printer and giving it to the canvas.
		/// </summary>
		internal void SetState(TPrinterState Value)
		{
			if (Value == State)
				return;
			bool createIC = false;
			bool createDC = false;
			switch (Value)
			{
				case TPrinterState.psNoHandle:
					CheckPrinting(false);
					if (FCanvas != null)
						FCanvas.Handle = 0;
					if (DC != 0)
						Elrevia.Vcl.Windows.Unit.DeleteDC(DC);
					DC = 0;
					break;
				case TPrinterState.psHandleIC:
					if (State == TPrinterState.psHandleDC)
						return;
					createIC = true;
					break;
				case TPrinterState.psHandleDC:
					if (FCanvas != null)
						FCanvas.Handle = 0;
					if (DC != 0)
						Elrevia.Vcl.Windows.Unit.DeleteDC(DC);
					DC = 0;
					createDC = true;
					break;
			}
			if (createIC || createDC)
			{
				TPrinterDevice device = (TPrinterDevice) Printers.get_Objects(PrinterIndex);
				string driver = string.IsNullOrEmpty(device.Driver) ? null : device.Driver;
				if (createIC)
					DC = Elrevia.Vcl.Windows.Unit.CreateIC(driver, device.Device, IntPtr.Zero, DeviceMode);
				else
					DC = Elrevia.Vcl.Windows.Unit.CreateDC(driver, device.Device, IntPtr.Zero, DeviceMode);
				if (DC == 0)
					Unit.RaiseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SInvalidPrinter"));
				if (FCanvas != null)
					FCanvas.Handle = DC;
			}
			State = Value;
		}

		/// <summary>Reads the capabilities of the printer from the dmFields of its device mode.</summary>
		internal void SetPrinterCapabilities(int Value)
		{
			FCapabilities = 0;
			if ((Value & 0x1) != 0) // DM_ORIENTATION
				FCapabilities |= TPrinterCapabilities.pcOrientation;
			if ((Value & 0x100) != 0) // DM_COPIES
				FCapabilities |= TPrinterCapabilities.pcCopies;
			if ((Value & 0x8000) != 0) // DM_COLLATE
				FCapabilities |= TPrinterCapabilities.pcCollation;
		}
	}
}
