/*
 * Declares HKL as a distinct type whose implementation type is uint.
 */
using System;

namespace Elrevia.Vcl.Windows
{
    public class HKL : Elrevia.Delphi.System.TUniqueTypeModifier
    {
        public static System.Type GetImplType()
        {
            return typeof(uint);
        }
    }
}
