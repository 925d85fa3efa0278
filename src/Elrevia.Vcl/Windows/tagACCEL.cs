/*
 * Three 16-bit fields packed with no padding, six bytes in all, laid out like a Win32 ACCEL entry.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Vcl;
using Elrevia.Delphi;

namespace Elrevia.Vcl.Windows
{
    // tagACCEL
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct tagACCEL
    {
        public UInt16 fVirt;
        public UInt16 key;
        public UInt16 cmd;
    }
}
