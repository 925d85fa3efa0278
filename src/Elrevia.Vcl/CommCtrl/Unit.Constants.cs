/*
 * Holds the numeric and string constants the common-control wrappers send to and compare against
 * comctl32: item masks, custom-draw stages and return codes, hit-test bits, styles, notification
 * codes and window class names. Flags are single bits meant to be combined with OR, and
 * notification codes are negative offsets from each control's base. The ComboBoxEx messages are
 * chosen at class initialisation by the platform's string character size. The up-down messages
 * form a separate enum built on WM_USER.
 */
using System;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.CommCtrl
{
    // Common control constants, with the values comctl32 gives them.
    public partial class Unit
    {
        /// <summary>
        /// Item mask bits for ComboBoxEx items; each is one bit, so CBEIF_TEXT | CBEIF_IMAGE =
        /// 0x0003 asks for both fields.
        /// </summary>
        public const int CBEIF_TEXT = 0x0001;
        public const int CBEIF_IMAGE = 0x0002;
        public const int CBEIF_SELECTEDIMAGE = 0x0004;
        public const int CBEIF_OVERLAY = 0x0008;
        public const int CBEIF_INDENT = 0x0010;
        public const int CBEIF_LPARAM = 0x0020;
        /// <summary>
        /// Custom-draw stages; each item stage is CDDS_ITEM ORed with the matching paint stage,
        /// e.g. CDDS_ITEMPREPAINT = 0x00010000 | 0x00000001.
        /// </summary>
        public const int CDDS_PREPAINT = 0x00000001;
        public const int CDDS_POSTPAINT = 0x00000002;
        public const int CDDS_PREERASE = 0x00000003;
        public const int CDDS_POSTERASE = 0x00000004;
        public const int CDDS_ITEM = 0x00010000;
        public const int CDDS_ITEMPREPAINT = 0x00010001;
        public const int CDDS_ITEMPOSTPAINT = 0x00010002;
        public const int CDDS_ITEMPREERASE = 0x00010003;
        public const int CDDS_ITEMPOSTERASE = 0x00010004;
        public const int CDIS_SELECTED = 0x0001;
        /// <summary>
        /// Return values for NM_CUSTOMDRAW; they are bits and may be ORed, e.g. CDRF_NEWFONT |
        /// CDRF_NOTIFYPOSTPAINT = 0x12.
        /// </summary>
        public const int CDRF_NEWFONT = 0x00000002;
        public const int CDRF_SKIPDEFAULT = 0x00000004;
        public const int CDRF_NOTIFYPOSTPAINT = 0x00000010;
        public const int CDRF_NOTIFYITEMDRAW = 0x00000020;
        public const int CDRF_NOTIFYPOSTERASE = 0x00000040;
        public const int TVCDRF_NOIMAGES = 0x00010000;
        public const int HDI_WIDTH = 0x0001;
        /// <summary>
        /// The header message base 0x1200 plus 6, i.e. 0x1206.
        /// </summary>
        public const int HDM_HITTEST = 0x1200 + 6;
        /// <summary>
        /// Header notifications count down from -300, and each W form is 20 below its A form:
        /// HDN_ENDTRACKA = -301, HDN_ENDTRACKW = -321.
        /// </summary>
        public const int HDN_ENDTRACKA = -300 - 1;
        public const int HDN_DIVIDERDBLCLICKA = -300 - 5;
        public const int HDN_ENDDRAG = -300 - 11;
        public const int HDN_ENDTRACKW = -300 - 21;
        public const int HDN_DIVIDERDBLCLICKW = -300 - 25;
        public const int ICC_LISTVIEW_CLASSES = 0x00000001;
        public const int ICC_UPDOWN_CLASS = 0x00000010;
        public const int ILC_COLORDDB = 0x00FE;
        /// <summary>
        /// -1 as an image index makes the control ask for the image by notification instead of
        /// storing one.
        /// </summary>
        public const int I_IMAGECALLBACK = -1;
        public const int LVCFMT_LEFT = 0x0000;
        public const int LVCFMT_IMAGE = 0x0800;
        public const int LVCFMT_COL_HAS_IMAGES = 0x8000;
        public const int LVCF_FMT = 0x0001;
        public const int LVCF_WIDTH = 0x0002;
        public const int LVCF_TEXT = 0x0004;
        public const int LVCF_IMAGE = 0x0010;
        public const int LVFI_PARAM = 0x0001;
        public const int LVFI_STRING = 0x0002;
        public const int LVFI_PARTIAL = 0x0008;
        public const int LVFI_NEARESTXY = 0x0040;
        public const int LVHT_NOWHERE = 0x0001;
        public const int LVHT_ONITEMICON = 0x0002;
        public const int LVHT_ONITEMLABEL = 0x0004;
        public const int LVHT_ONITEMSTATEICON = 0x0008;
        /// <summary>
        /// A hit on an item's icon, label or state icon: 0x2 | 0x4 | 0x8 = 0xE.
        /// </summary>
        public const int LVHT_ONITEM = LVHT_ONITEMICON | LVHT_ONITEMLABEL | LVHT_ONITEMSTATEICON;
        /// <summary>
        /// LVHT_ABOVE has the same value, 0x0008, as LVHT_ONITEMSTATEICON, so this bit alone does
        /// not tell the two apart.
        /// </summary>
        public const int LVHT_ABOVE = 0x0008;
        public const int LVHT_BELOW = 0x0010;
        public const int LVHT_TORIGHT = 0x0020;
        public const int LVHT_TOLEFT = 0x0040;
        public const int LVIF_TEXT = 0x0001;
        public const int LVIF_IMAGE = 0x0002;
        public const int LVIF_PARAM = 0x0004;
        public const int LVIF_STATE = 0x0008;
        public const int LVIF_INDENT = 0x0010;
        public const int LVIS_FOCUSED = 0x0001;
        public const int LVIS_SELECTED = 0x0002;
        public const int LVIS_CUT = 0x0004;
        public const int LVIS_DROPHILITED = 0x0008;
        public const int LVIS_ACTIVATING = 0x0020;
        /// <summary>
        /// The overlay image index is kept in bits 8 to 11 of the item state.
        /// </summary>
        public const int LVIS_OVERLAYMASK = 0x0F00;
        public const int LVNI_ALL = 0x0000;
        public const int LVNI_FOCUSED = 0x0001;
        public const int LVNI_SELECTED = 0x0002;
        public const int LVNI_CUT = 0x0004;
        public const int LVNI_DROPHILITED = 0x0008;
        /// <summary>
        /// Direction flags for finding a neighbouring item; they sit above the state bits 0x0001 to
        /// 0x0008, so both kinds can share one flags value.
        /// </summary>
        public const int LVNI_ABOVE = 0x0100;
        public const int LVNI_BELOW = 0x0200;
        public const int LVNI_TOLEFT = 0x0400;
        public const int LVNI_TORIGHT = 0x0800;
        public const int LVSIL_NORMAL = 0;
        public const int LVSIL_SMALL = 1;
        public const int LVSIL_STATE = 2;
        /// <summary>
        /// The view style is the low two bits of the list-view style.
        /// </summary>
        public const int LVS_TYPEMASK = 0x0003;
        public const int LVS_SHAREIMAGELISTS = 0x0040;
        public const int LVS_OWNERDRAWFIXED = 0x0400;
        public const int LVS_OWNERDATA = 0x1000;
        /// <summary>
        /// Extended list-view styles, one bit each, set apart from the ordinary window style.
        /// </summary>
        public const int LVS_EX_GRIDLINES = 0x00000001;
        public const int LVS_EX_SUBITEMIMAGES = 0x00000002;
        public const int LVS_EX_CHECKBOXES = 0x00000004;
        public const int LVS_EX_TRACKSELECT = 0x00000008;
        public const int LVS_EX_HEADERDRAGDROP = 0x00000010;
        public const int LVS_EX_FULLROWSELECT = 0x00000020;
        public const int LVS_EX_ONECLICKACTIVATE = 0x00000040;
        public const int LVS_EX_TWOCLICKACTIVATE = 0x00000080;
        public const int LVS_EX_FLATSB = 0x00000100;
        public const int LVS_EX_INFOTIP = 0x00000400;
        public const int LVS_EX_UNDERLINEHOT = 0x00000800;
        public const int LVS_EX_UNDERLINECOLD = 0x00001000;
        public const int LVS_EX_MULTIWORKAREAS = 0x00002000;
        /// <summary>
        /// Generic notifications are small negative codes shared by all common controls.
        /// </summary>
        public const int NM_RCLICK = 0 - 5;
        public const int NM_CUSTOMDRAW = 0 - 12;
        public const int TVE_COLLAPSE = 0x0001;
        public const int TVE_EXPAND = 0x0002;
        public const int TVHT_NOWHERE = 0x0001;
        public const int TVHT_ONITEMICON = 0x0002;
        public const int TVHT_ONITEMLABEL = 0x0004;
        public const int TVHT_ONITEMINDENT = 0x0008;
        public const int TVHT_ONITEMBUTTON = 0x0010;
        public const int TVHT_ONITEMRIGHT = 0x0020;
        public const int TVHT_ONITEMSTATEICON = 0x0040;
        /// <summary>
        /// 0x2 | 0x4 | 0x40 = 0x46: a hit on the icon, label or state icon; indent, button and
        /// right-of-item hits are not included.
        /// </summary>
        public const int TVHT_ONITEM = TVHT_ONITEMICON | TVHT_ONITEMLABEL | TVHT_ONITEMSTATEICON;
        public const int TVHT_ABOVE = 0x0100;
        public const int TVHT_BELOW = 0x0200;
        public const int TVHT_TORIGHT = 0x0400;
        public const int TVHT_TOLEFT = 0x0800;
        public const int TVIF_TEXT = 0x0001;
        public const int TVIF_IMAGE = 0x0002;
        public const int TVIF_SELECTEDIMAGE = 0x0020;
        /// <summary>
        /// Tree-view notifications count down from -400, and each W code is 49 below its A code:
        /// TVN_SELCHANGEDA = -402, TVN_SELCHANGEDW = -451.
        /// </summary>
        public const int TVN_SELCHANGINGA = -400 - 1;
        public const int TVN_SELCHANGEDA = -400 - 2;
        public const int TVN_GETDISPINFOA = -400 - 3;
        public const int TVN_SETDISPINFOA = -400 - 4;
        public const int TVN_ITEMEXPANDINGA = -400 - 5;
        public const int TVN_ITEMEXPANDEDA = -400 - 6;
        public const int TVN_BEGINDRAGA = -400 - 7;
        public const int TVN_DELETEITEMA = -400 - 9;
        public const int TVN_BEGINLABELEDITA = -400 - 10;
        public const int TVN_ENDLABELEDITA = -400 - 11;
        public const int TVN_SELCHANGINGW = -400 - 50;
        public const int TVN_SELCHANGEDW = -400 - 51;
        public const int TVN_GETDISPINFOW = -400 - 52;
        public const int TVN_SETDISPINFOW = -400 - 53;
        public const int TVN_ITEMEXPANDINGW = -400 - 54;
        public const int TVN_ITEMEXPANDEDW = -400 - 55;
        public const int TVN_BEGINDRAGW = -400 - 56;
        public const int TVN_DELETEITEMW = -400 - 58;
        public const int TVN_BEGINLABELEDITW = -400 - 59;
        public const int TVN_ENDLABELEDITW = -400 - 60;
        public const int TVSIL_NORMAL = 0;
        public const int TVSIL_STATE = 2;
        /// <summary>
        /// Tree-view window styles, ORed into the control's style when it is created.
        /// </summary>
        public const int TVS_HASBUTTONS = 0x0001;
        public const int TVS_HASLINES = 0x0002;
        public const int TVS_LINESATROOT = 0x0004;
        public const int TVS_EDITLABELS = 0x0008;
        public const int TVS_DISABLEDRAGDROP = 0x0010;
        public const int TVS_SHOWSELALWAYS = 0x0020;
        public const int TVS_NOTOOLTIPS = 0x0080;
        public const int TVS_TRACKSELECT = 0x0200;
        public const int TVS_SINGLEEXPAND = 0x0400;
        public const int TVS_FULLROWSELECT = 0x1000;
        /// <summary>
        /// -722, counted from the up-down notification base -721.
        /// </summary>
        public const int UDN_DELTAPOS = -721 - 1;
        public const int UDS_WRAP = 0x0001;
        public const int UDS_SETBUDDYINT = 0x0002;
        public const int UDS_ALIGNRIGHT = 0x0004;
        public const int UDS_ALIGNLEFT = 0x0008;
        public const int UDS_ARROWKEYS = 0x0020;
        public const int UDS_HORZ = 0x0040;
        public const int UDS_NOTHOUSANDS = 0x0080;

        /// <summary>
        /// Registered window class names used to create the native controls.
        /// </summary>
        public const string WC_LISTVIEW = "SysListView32";
        public const string WC_TREEVIEW = "SysTreeView32";
        public const string WC_UPDOWN = "msctls_updown32";

        /// <summary>
        /// IntPtr values cannot be const, so these are static readonly; TTreeNodes keeps its own
        /// fields with the same values.
        /// </summary>
        public static readonly IntPtr TVI_FIRST = (IntPtr)(-65535);
        public static readonly IntPtr TVI_LAST = (IntPtr)(-65534);

        // ComboBoxEx item messages in the character set the platform marshals strings in.
        public static readonly int _CBEM_INSERTITEM = Marshal.SystemDefaultCharSize == 1 ? Elrevia.Vcl.Messages.Unit.WM_USER + 1 : Elrevia.Vcl.Messages.Unit.WM_USER + 11;
        /// <summary>
        /// With a character size of 2, _CBEM_SETITEM is WM_USER + 12, and with size 1 it is WM_USER
        /// + 5; the choice is made once, when the class is initialised.
        /// </summary>
        public static readonly int _CBEM_SETITEM = Marshal.SystemDefaultCharSize == 1 ? Elrevia.Vcl.Messages.Unit.WM_USER + 5 : Elrevia.Vcl.Messages.Unit.WM_USER + 12;
        public static readonly int _CBEM_GETITEM = Marshal.SystemDefaultCharSize == 1 ? Elrevia.Vcl.Messages.Unit.WM_USER + 4 : Elrevia.Vcl.Messages.Unit.WM_USER + 13;
    }

    /// <summary>Up-down control messages.</summary>
    public enum UDM
    {
        /// <summary>
        /// Values are offsets from WM_USER, e.g. UDM_SETPOS = WM_USER + 103; only these six up-down
        /// messages are listed.
        /// </summary>
        UDM_SETRANGE = Elrevia.Vcl.Messages.Unit.WM_USER + 101,
        UDM_SETPOS = Elrevia.Vcl.Messages.Unit.WM_USER + 103,
        UDM_GETPOS = Elrevia.Vcl.Messages.Unit.WM_USER + 104,
        UDM_SETBUDDY = Elrevia.Vcl.Messages.Unit.WM_USER + 105,
        UDM_SETACCEL = Elrevia.Vcl.Messages.Unit.WM_USER + 107,
        UDM_GETACCEL = Elrevia.Vcl.Messages.Unit.WM_USER + 108
    }
}
