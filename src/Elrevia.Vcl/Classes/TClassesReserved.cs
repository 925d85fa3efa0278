/*
 * Declares a one-member reserved enum and a callback delegate that receives a data module.
 */
using Elrevia.Delphi.System;
using Elrevia.Delphi;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl;
using Microsoft.Win32;

namespace Elrevia.Vcl.Classes
{
    public enum TClassesReserved : byte 
    {
        crNone = 0
    }

    public delegate
        void TDataModuleProc(TDataModule DataModule);
}
