/*
 * Marks accelerator-table handles as a distinct type whose underlying representation, according to
 * GetImplType, is UInt32.
 */
using System;
using Elrevia.Vcl;
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Windows
{
    // HACCEL
    public class HACCEL : TUniqueTypeModifier
    {
        public static Type GetImplType()
        {
            return typeof(UInt32);
        }

        public HACCEL()
        {
        }
    }
}
