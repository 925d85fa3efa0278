/*
 * Builds a Win32 accelerator table from the shortcuts of menu items in selected groups by walking
 * the same menus twice. CalcAccel first runs ProcessAccelItems with AccelIndex at -1, so
 * ProcessAccels only counts shortcuts into NumAccels. It then sizes AccelList to that count, sets
 * AccelIndex to 0 and walks again, so each shortcut is written into the next slot. Groups must be
 * set before CalcAccel, and the result is left in AccelHandle, which is 0 when no shortcut was
 * found.
 */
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
                // An item is handled if its GroupIndex equals any entry of Groups. The break stops
                // a value listed twice from counting the item twice, and a null Groups matches
                // nothing.
                for (int _I_ = I ; _I_ < stop ; _I_++)
                {
                    if (Item.GroupIndex == Groups[_I_])
                    {
                        ProcessAccels(Item);
                        break;
                    }
                }
            }
            // Returns false whether or not the item matched.
            return false;
        }

        /// <summary>
        /// Counts (AccelIndex -1) or fills in (AccelIndex from 0) one accelerator per shortcut of Item and of its
        /// subitems: the shortcut's key with FVIRTKEY plus FSHIFT/FCONTROL/FALT, sending the item's command.
        /// </summary>
        public void ProcessAccels(TMenuItem Item)
        {
            ushort ShortCut = (ushort)Item.ShortCut;
            if (ShortCut != 0)
            {
                // A negative AccelIndex means the counting pass. In the fill pass, the AccelIndex
                // < NumAccels test stops writes past the end of the array sized by the first
                // count.
                if (AccelIndex < 0)
                    NumAccels++;
                else if (AccelIndex < NumAccels)
                {
                    Elrevia.Vcl.Windows.tagACCEL Accel = default(Elrevia.Vcl.Windows.tagACCEL);
                    // Worked example: ShortCut 0x4053 gives fVirt 1 | 8 = 9 and key 0x53, since
                    // only the 0x4000 bit is set among the three high bits.
                    Accel.fVirt = 1;
                    if ((ShortCut & 0x2000) != 0) Accel.fVirt |= 4;
                    if ((ShortCut & 0x4000) != 0) Accel.fVirt |= 8;
                    if ((ShortCut & 0x8000) != 0) Accel.fVirt |= 16;
                    Accel.key = (ushort)(ShortCut & 0xFF);
                    Accel.cmd = Item.Command;
                    AccelList[AccelIndex] = Accel;
                    AccelIndex++;
                }
            }
            // Subitems are visited depth-first in the same order in both passes, so nested
            // shortcuts are counted and filled alike.
            for (int I = 0; I < Item.Count; I++)
                ProcessAccels(Item[I]);
        }

        public void CalcAccel(TMenuItem Items)
        {
            NumAccels = 0;
            // Resetting both fields before the first walk puts ProcessAccels into counting mode.
            AccelIndex = -1;
            Unit.IterateMenus(ProcessAccelItems, Items.FMerged, Items);
            // Cleared first so that finding no shortcuts yields 0.
            AccelHandle = 0;
            if (NumAccels != 0)
            {
                Elrevia.Vcl.Windows.tagACCEL[] _tmp1 = AccelList;
                int _tmpX1 = NumAccels;
                {
                    // The new array has exactly NumAccels entries and keeps any earlier entries up
                    // to that length; the fill pass then overwrites them.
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

        protected internal class TAccelTableBuilderClass : Elrevia.Delphi.System.TMetaClass
        {
            /// <summary>
            /// A single shared metaclass object whose CreateInstance builds a fresh builder.
            /// </summary>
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
