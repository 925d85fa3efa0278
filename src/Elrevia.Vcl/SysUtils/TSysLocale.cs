using System;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.SysUtils
{
    /// <summary>The system locale as the unit found it at start-up (see Unit.InitSysLocale).</summary>
    [StructLayout(LayoutKind.Auto)]
    public struct TSysLocale
    {
        public int DefaultLCID;
        public int PriLangID;
        public int SubLangID;
        public bool FarEast;
        public bool MiddleEast;
    }

    /// <summary>The Delphi alias TInterfaceRef, named in [TAliasType(typeof(TInterfaceRef))]: an interface type, passed as its type handle.</summary>
    public class TInterfaceRef : Elrevia.Delphi.System.TAliasTypeBase
    {
        public TInterfaceRef()
        {
        }

        public static Type GetOriginalType()
        {
            return typeof(RuntimeTypeHandle);
        }
    }
}
