using System;
using Elrevia.Vcl;
using Elrevia.Delphi;
using Elrevia.Vcl.Windows;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.WinUtils;
using Elrevia.Vcl.Menus;
namespace Elrevia.Vcl.Menus
{
    // TAccelTableBuilder
    internal class TAccelTableBuilder
    {
        public int[] Groups;
        public int NumAccels;
        public Elrevia.Vcl.Windows.tagACCEL[] AccelList;
        public int AccelIndex;
        public UInt32 AccelHandle;

        public bool ProcessAccelItems(TMenuItem Item)
        {
            int I = 0;
            {
                int stop = (Groups != null ? Groups.Length : 0) - 1;
                stop++;
                for (int _I_ = I ; _I_ < stop ; _I_++)
                {
                    if (Item.GroupIndex == Groups[_I_])
                    {
                        ProcessAccels(Item);
                        break;
                    }
                }
            }
            return false;
        }

        public void CalcAccel(TMenuItem Items)
        {
            NumAccels = 0;
            AccelIndex = -1;
            Unit.IterateMenus(ProcessAccelItems, Items.FMerged, Items);
            AccelHandle = 0;
            if (NumAccels != 0)
            {
                Elrevia.Vcl.Windows.tagACCEL[] _tmp1 = AccelList;
                int _tmpX1 = NumAccels;
                {
                    Elrevia.Vcl.Windows.tagACCEL[] _tmpNew = new Elrevia.Vcl.Windows.tagACCEL[_tmpX1 < 0 ? 0 : _tmpX1];
                    if (_tmpX1 > 0 && _tmp1 != null)
                    {
                        int _tmpCount = _tmp1.Length < _tmpX1 ? _tmp1.Length : _tmpX1;
                        if (_tmpCount > 0)
                        {
                            Array.Copy(_tmp1, _tmpNew, _tmpCount);
                        }
                    }
                    AccelList = _tmpNew;
                }
                AccelIndex = 0;
                Unit.IterateMenus(ProcessAccelItems, Items.FMerged, Items);
                AccelHandle = Elrevia.Vcl.Windows.Unit.CreateAcceleratorTable(AccelList, NumAccels);
            }
        }

        public TAccelTableBuilder()
        {
        }

        protected internal class TAccelTableBuilderClass : Elrevia.Delphi.System.e
        {
            public static TAccelTableBuilderClass Instance = new TAccelTableBuilderClass();
            public TAccelTableBuilderClass() 
            {
                this.FInstanceTypeHandle = typeof(TAccelTableBuilder).TypeHandle;
            }
            public virtual object CreateInstance()
            {
                return new TAccelTableBuilder();
            }
        }

    }

}
