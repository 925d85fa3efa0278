/*
 * Appends each menu item whose GroupIndex appears in Groups to SharedMenu and counts the appended
 * items per group in Widths. SharedMenu, Groups, Widths and MenuRightToLeft are set before AddOle2
 * is called for each item. AddOle2 returns false in every case.
 */
using System;
using Elrevia.Vcl;
using Elrevia.Delphi;
using Elrevia.Vcl.Windows;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Menus;
namespace Elrevia.Vcl.Menus
{
    // TOleMenuPopulator
    internal class TOleMenuPopulator
    {
        public UInt32 SharedMenu;
        public int[] Groups;
        public int[] Widths;
        public bool MenuRightToLeft;

        public bool AddOle2(TMenuItem Item)
        {
            int I = 0;
            {
                int stop = (Groups != null ? Groups.Length : 0) - 1;
                stop++;
                for (int _I_ = I ; _I_ < stop ; _I_++)
                {
                    if (Item.GroupIndex == Groups[_I_])
                    {
                        // Widths is indexed by the group number itself, not by its position in
                        // Groups, so it needs more entries than the largest matched GroupIndex.
                        // For example, GroupIndex 4 bumps Widths[4].
                        ++Widths[Item.GroupIndex];
                        Item.AppendTo(SharedMenu, MenuRightToLeft);
                    }
                }
            }
            return false;
        }

        public TOleMenuPopulator()
        {
        }

        protected internal class TOleMenuPopulatorClass : Elrevia.Delphi.System.TMetaClass
        {
            public static TOleMenuPopulatorClass Instance = new TOleMenuPopulatorClass();
            public TOleMenuPopulatorClass() 
            {
                this.FInstanceTypeHandle = typeof(TOleMenuPopulator).TypeHandle;
            }
            public virtual object CreateInstance()
            {
                return new TOleMenuPopulator();
            }
        }

    }

}
