/*
 * Declares imports of the spooler functions in winspool.drv. Imports that take printer names use
 * CharSet.Auto, so on current Windows the strings go out as Unicode. SetLastError lets a failure
 * be read through Marshal.GetLastWin32Error.
 */
using Elrevia.Vcl.Windows;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.WinSpool
{
    public class Unit
    {
        [DllImport("winspool.drv", EntryPoint = "ClosePrinter", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern LongBool ClosePrinter(int hPrinter);

        /// <summary>
        /// The DEVMODE buffers are raw pointers, so the caller allocates and frees them and chooses
        /// the mode flags.
        /// </summary>
        [DllImport("winspool.drv", EntryPoint = "DocumentProperties", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int DocumentProperties([HWND] uint hWnd, int hPrinter, string pDeviceName, nint pDevModeOutput, nint pDevModeInput, uint fMode);

        /// <summary>
        /// pcbNeeded reports the buffer size required, so a caller can size pPrinterEnum and call
        /// again.
        /// </summary>
        [DllImport("winspool.drv", EntryPoint = "EnumPrinters", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern LongBool EnumPrinters(uint Flags, nint Name, uint Level, nint pPrinterEnum, uint cbBuf, out uint pcbNeeded, out uint pcReturned);

        /// <summary>
        /// The handle written to phPrinter is the one that ClosePrinter later takes.
        /// </summary>
        [DllImport("winspool.drv", EntryPoint = "OpenPrinter", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern LongBool OpenPrinter(string pPrinterName, out int phPrinter, nint pDefault);

        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Types.Unit).TypeHandle);
        }
    }
}
