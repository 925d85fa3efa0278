/*
 * Appends menu items to one native menu. FHandle and MenuRightToLeft are set first, and then AddIn
 * is given each item, which it hands to TMenuItem.AppendTo with those two values. AddIn returns
 * false in every case. TMenuItemHolder wraps a single TMenuItem reference in an object. Each class
 * carries a metaclass whose shared Instance records the type handle and whose CreateInstance
 * builds a new object.
 */
using System;
using Elrevia.Vcl;
using Elrevia.Delphi;
using Elrevia.Vcl.Windows;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Menus;
namespace Elrevia.Vcl.Menus
{
    // TMenuPopulator
    internal class TMenuPopulator
    {
        public UInt32 FHandle;
        public bool MenuRightToLeft;

        public bool AddIn(TMenuItem MenuItem)
        {
            // Both fields must be set before this call; on a new instance FHandle is 0 and
            // MenuRightToLeft is false.
            MenuItem.AppendTo(FHandle, MenuRightToLeft);
            return false;
        }

        public TMenuPopulator()
        {
        }

        protected internal class TMenuPopulatorClass : Elrevia.Delphi.System.TMetaClass
        {
            public static TMenuPopulatorClass Instance = new TMenuPopulatorClass();
            public TMenuPopulatorClass() 
            {
                this.FInstanceTypeHandle = typeof(TMenuPopulator).TypeHandle;
            }
            public virtual object CreateInstance()
            {
                return new TMenuPopulator();
            }
        }
    }

}

namespace Elrevia.Vcl.Menus
{
    // TMenuItemHolder
    internal class TMenuItemHolder
    {
        public TMenuItem Value;

        public TMenuItemHolder(TMenuItem AValue) : base()
        {
            Value = AValue;
        }

        protected internal class TMenuItemHolderClass : Elrevia.Delphi.System.TMetaClass
        {
            public static TMenuItemHolderClass Instance = new TMenuItemHolderClass();
            public TMenuItemHolderClass() 
            {
                this.FInstanceTypeHandle = typeof(TMenuItemHolder).TypeHandle;
            }
            public virtual object CreateInstance(TMenuItem AValue)
            {
                return new TMenuItemHolder(AValue);
            }
        }

    }

}
