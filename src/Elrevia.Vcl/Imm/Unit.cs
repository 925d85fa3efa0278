/*
 * Declares direct imports of the Windows input method functions in imm32.dll, plus WINNLSEnableIME
 * from user32.dll. Window and keyboard-layout handles are passed as uint and input context handles
 * as int.
 */
using Elrevia.Vcl.Windows;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Imm
{
    public class Unit
    {
        /// <summary>
        /// SetLastError is on every import here, so the Win32 error of a failed call can be read
        /// with Marshal.GetLastWin32Error right after it.
        /// </summary>
        [DllImport("imm32.dll", EntryPoint = "ImmIsIME", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool ImmIsIME([HKL] uint hKl);

        /// <summary>
        /// The int returned here is the hImc that the other Imm functions take, and it is handed
        /// back with ImmReleaseContext for the same window.
        /// </summary>
        [DllImport("imm32.dll", EntryPoint = "ImmGetContext", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int ImmGetContext([HWND] uint hWnd);

        [DllImport("imm32.dll", EntryPoint = "ImmReleaseContext", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool ImmReleaseContext([HWND] uint hWnd, int hImc);

        [DllImport("imm32.dll", EntryPoint = "ImmGetConversionStatus", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool ImmGetConversionStatus(int hImc, out uint Conversion, out uint Sentence);

        [DllImport("imm32.dll", EntryPoint = "ImmSetConversionStatus", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool ImmSetConversionStatus(int hImc, uint Conversion, uint Sentence);

        [DllImport("imm32.dll", EntryPoint = "ImmSetOpenStatus", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool ImmSetOpenStatus(int hImc, bool fOpen);

        /// <summary>
        /// Unlike its neighbours this import uses CharSet.Auto, so on current Windows the LOGFONT
        /// face name is marshaled as Unicode and the wide entry point is chosen.
        /// </summary>
        [DllImport("imm32.dll", EntryPoint = "ImmSetCompositionFont", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool ImmSetCompositionFont(int hImc, [In] ref tagLOGFONT lpLogfont);

        [DllImport("imm32.dll", EntryPoint = "ImmNotifyIME", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool ImmNotifyIME(int hImc, uint dwAction, uint dwIndex, uint dwValue);

        [DllImport("imm32.dll", EntryPoint = "ImmSetCompositionWindow", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool ImmSetCompositionWindow(int hImc, [In] ref tagCOMPOSITIONFORM lpCompForm);

        [DllImport("user32.dll", EntryPoint = "WINNLSEnableIME", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool WINNLSEnableIME([HWND] uint hwnd, LongBool @bool);

        /// <summary>
        /// Forces the System, Windows and Types units to initialize first, so their setup is done
        /// before anything here is used.
        /// </summary>
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Types.Unit).TypeHandle);
        }
    }
}
