/*
 * Alias type whose GetOriginalType returns the metaclass of TWinControl.
 */
namespace Elrevia.Vcl.Controls
{
    using System;
    using System.Runtime.CompilerServices;

    public class TWinControlClass : Elrevia.Delphi.System.TAliasTypeBase
    {
        public TWinControlClass() {}
    
        public Type GetOriginalType()
        {
            return typeof(TWinControl.MetaClass);
        }
    }
}
