/*
 * Owns one process-wide TPrinter. It is created on the first call to Printer() and freed by
 * Finalization, which the static constructor registers through AddFinalization. FetchStr splits
 * comma-separated text one item per call, RaiseError turns a message into an EPrinter, and
 * AbortProc pumps messages and reports the shared printer's abort state.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.WinUtils;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.WinSpool;
using Elrevia.Vcl.Consts;
using Elrevia.Vcl.Types;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Printers
{
    public class Unit
    {
        internal static TPrinter FPrinter;
        internal static readonly int[] Orientations = new int[2] { 1, 2 };

        static Unit()
        {
            FPrinter = null;
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.WinUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Graphics.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.WinSpool.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Consts.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Types.Unit).TypeHandle);
            Elrevia.Delphi.System.Unit.AddFinalization(new _FinalizeHandler(Finalization));
        }

        /// <summary>
        /// CurPos is 1-based. Leading spaces are skipped, the item runs to the next comma or to the
        /// end, and the return value is the position just past the comma. For "a, b", a call at 1
        /// copies one character from position 1 and returns 3. A call at 3 skips the space, copies
        /// one character from 4 and returns 6. A call at 6 returns 0 with an empty OutStr, as does
        /// a null string.
        /// </summary>
        internal static int FetchStr(string Str, int CurPos, out string OutStr)
        {
            int length = Str != null ? Str.Length : 0;
            int endPos = 0;
            OutStr = string.Empty;
            if (CurPos > 0 && CurPos <= length)
            {
                while (CurPos <= length && Str[CurPos - 1] == ' ')
                {
                    CurPos++;
                }
                endPos = CurPos;
                while (endPos <= length && Str[endPos - 1] != ',')
                {
                    endPos++;
                }
                OutStr = Elrevia.Delphi.System.Unit.Copy(Str, CurPos, endPos - CurPos);
                endPos++;
            }
            return endPos;
        }

        internal static void RaiseError([In] string Msg)
        {
            throw new EPrinter(Msg);
        }

        internal static LongBool AbortProc([HDC] uint Prn, int Error)
        {
            Elrevia.Vcl.Forms.Unit.Application.ProcessMessages();
            // FPrinter must already exist. The value is -1 while FPrinter.Aborted is false and 0
            // once it is true, and pending messages are processed before it is read.
            return (LongBool)(-(!FPrinter.Aborted ? 1 : 0));
        }

        public static TPrinter Printer()
        {
            if (FPrinter == null)
            {
                FPrinter = new TPrinter();
            }
            return FPrinter;
        }

        public static void Finalization()
        {
            // Does nothing if Printer() was never called.
            FPrinter?.Free();
        }
    }
}
