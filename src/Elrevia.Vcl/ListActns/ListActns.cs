/*
 * Declares the sort mode and event delegates for list actions. Handlers report item counts, items
 * and virtual item values back through ref parameters, and the two compare delegates return an int
 * ordering value.
 */
using System;
using System.Windows.Forms;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.ImgList;
using Elrevia.Vcl.ListActns;
namespace Elrevia.Vcl.ListActns {
    using WndProc = System.Windows.Forms.Message;

    public enum TListItemsSortType : byte { stNone, stData, stText, stBoth };
    public delegate void TGetItemCountEvent( TCustomListAction Sender, ref int Count );
    public delegate void TGetItemEvent( TCustomListAction Sender, int Index, ref TListControlItem Item );
    /// <summary>
    /// Value, ImageIndex and Data are all ref, so one call fills all three for the item at Index.
    /// </summary>
    public delegate void TGetVirtualItemEvent( TCustomListAction Sender, int Index, ref string Value, ref int ImageIndex, ref object Data );
    public delegate void TItemSelectedEvent( TCustomListAction Sender, TControl Control );
    public delegate int TListCompareEvent( TListControlItems List, TListControlItem Item1, TListControlItem Item2 );
    public delegate int TListItemsCompare( TListControlItems List, int Index1, int Index2 );
}
