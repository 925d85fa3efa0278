/*
 * Alias type that maps to the metaclass of TControlActionLink through GetOriginalType.
 */
namespace Elrevia.Vcl.Controls
{
    using System;
    using System.Runtime.CompilerServices;
    using Elrevia.Delphi.System;

    public class TControlActionLinkClass : TAliasTypeBase
    {
        public TControlActionLinkClass() {}
    
        public Type GetOriginalType()
        {
            return typeof(TControlActionLink.MetaTControlActionLink);
        }
    }
}
