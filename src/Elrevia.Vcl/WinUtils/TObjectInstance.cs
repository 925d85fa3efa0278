/*
 * Adapts a raw window procedure call to a TWndMethod. WndProc packs Msg, WParam and LParam into a
 * TMessage, lets the stored method handle it, and returns whatever Result that method set. The
 * window handle argument is not passed on.
 */
using System;
using Elrevia.Vcl;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Messages;
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.WinUtils
{
    // TObjectInstance
    internal class TObjectInstance
    {
        public TWndMethod FWndMethod;

        protected internal class TObjectInstanceClass : Elrevia.Delphi.System.TMetaClass
        {
            public static TObjectInstanceClass Instance = new TObjectInstanceClass();
            public TObjectInstanceClass() 
            {
                this.FInstanceTypeHandle = typeof(TObjectInstance).TypeHandle;
            }
            public virtual object CreateInstance(TWndMethod WndMethod)
            {
                return new TObjectInstance(WndMethod);
            }
        }

        public int WndProc([Elrevia.Vcl.Windows.HWND] UInt32 Handle, UInt32 Msg, int WParam, int LParam)
        {
            TMessage Message = new TMessage(Msg, WParam, LParam);
            // Passed by ref so that changes the method makes to Result are seen here.
            FWndMethod(ref Message);
            return Message.Result;
        }

        public TObjectInstance(TWndMethod WndMethod) : base()
        {
            FWndMethod = WndMethod;
        }
    }

}
