/*
 * Wraps the Windows common-controls library for managed callers: P/Invoke entry points for image
 * lists, plus list-view and tree-view helpers that each build one window message and send it.
 * Simple helpers pass plain integers to SendMessage. Helpers that carry structs, strings or arrays
 * go through SendStructMessage, SendGetStructMessage, SendTextMessage or the local
 * SendArrayMessage and SendGetArrayMessage, which hand the control a native copy and, for the
 * getters, copy the result back. Where the control has separate ANSI and wide messages,
 * Marshal.SystemDefaultCharSize picks the ID at each call. The message wrappers that return
 * LongBool build it from -1 for a nonzero reply and 0 otherwise. InitCommonControlsEx relies on
 * the shared ComCtl32DLL state that InitComCtl fills in.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.ActiveX;
using Elrevia.Vcl.CommCtrl;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.WinUtils;

namespace Elrevia.Vcl.CommCtrl
{
    public partial class Unit
    {
        /// <summary>
        /// Module handle of comctl32.dll as found by InitComCtl. Zero means either not looked up
        /// yet or not loaded at lookup time, and lookups repeat for as long as it stays zero.
        /// </summary>
        internal static int ComCtl32DLL;
        /// <summary>
        /// Written only by InitComCtl and true when the handle it got was nonzero;
        /// InitCommonControlsEx won't call into the library while this is false.
        /// </summary>
        internal static bool ComCtl32DLLAvailable;

        /// <summary>
        /// Base of the list-view message range; each LVM_ constant is an offset from it, e.g.
        /// LVM_GETITEMW = 0x1000 + 75 = 0x104B. The values must match what the control expects, so
        /// changing an offset sends a different message.
        /// </summary>
        private const int LVM_FIRST = 0x1000;
        private const int LVM_SETBKCOLOR = LVM_FIRST + 1;
        private const int LVM_SETIMAGELIST = LVM_FIRST + 3;
        private const int LVM_GETITEMCOUNT = LVM_FIRST + 4;
        private const int LVM_GETITEM = LVM_FIRST + 5;
        private const int LVM_SETITEM = LVM_FIRST + 6;
        private const int LVM_INSERTITEM = LVM_FIRST + 7;
        private const int LVM_DELETEITEM = LVM_FIRST + 8;
        private const int LVM_DELETEALLITEMS = LVM_FIRST + 9;
        private const int LVM_GETNEXTITEM = LVM_FIRST + 12;
        private const int LVM_FINDITEM = LVM_FIRST + 13;
        private const int LVM_GETITEMRECT = LVM_FIRST + 14;
        private const int LVM_GETITEMPOSITION = LVM_FIRST + 16;
        private const int LVM_GETSTRINGWIDTH = LVM_FIRST + 17;
        private const int LVM_HITTEST = LVM_FIRST + 18;
        private const int LVM_ENSUREVISIBLE = LVM_FIRST + 19;
        private const int LVM_SCROLL = LVM_FIRST + 20;
        private const int LVM_REDRAWITEMS = LVM_FIRST + 21;
        private const int LVM_ARRANGE = LVM_FIRST + 22;
        private const int LVM_EDITLABEL = LVM_FIRST + 23;
        private const int LVM_GETEDITCONTROL = LVM_FIRST + 24;
        private const int LVM_SETCOLUMN = LVM_FIRST + 26;
        private const int LVM_INSERTCOLUMN = LVM_FIRST + 27;
        private const int LVM_DELETECOLUMN = LVM_FIRST + 28;
        private const int LVM_GETCOLUMNWIDTH = LVM_FIRST + 29;
        private const int LVM_SETCOLUMNWIDTH = LVM_FIRST + 30;
        private const int LVM_CREATEDRAGIMAGE = LVM_FIRST + 33;
        private const int LVM_GETVIEWRECT = LVM_FIRST + 34;
        private const int LVM_SETTEXTCOLOR = LVM_FIRST + 36;
        private const int LVM_SETTEXTBKCOLOR = LVM_FIRST + 38;
        private const int LVM_GETTOPINDEX = LVM_FIRST + 39;
        private const int LVM_GETCOUNTPERPAGE = LVM_FIRST + 40;
        private const int LVM_GETORIGIN = LVM_FIRST + 41;
        private const int LVM_UPDATE = LVM_FIRST + 42;
        private const int LVM_SETITEMSTATE = LVM_FIRST + 43;
        private const int LVM_GETITEMSTATE = LVM_FIRST + 44;
        private const int LVM_SETITEMTEXT = LVM_FIRST + 46;
        private const int LVM_SETITEMCOUNT = LVM_FIRST + 47;
        private const int LVM_SORTITEMS = LVM_FIRST + 48;
        private const int LVM_SETITEMPOSITION32 = LVM_FIRST + 49;
        private const int LVM_GETSELECTEDCOUNT = LVM_FIRST + 50;
        private const int LVM_GETISEARCHSTRING = LVM_FIRST + 52;
        private const int LVM_SETEXTENDEDLISTVIEWSTYLE = LVM_FIRST + 54;
        private const int LVM_SETCOLUMNORDERARRAY = LVM_FIRST + 58;
        private const int LVM_GETCOLUMNORDERARRAY = LVM_FIRST + 59;
        private const int LVM_SETWORKAREAS = LVM_FIRST + 65;
        private const int LVM_SETHOVERTIME = LVM_FIRST + 71;
        private const int LVM_GETHOVERTIME = LVM_FIRST + 72;
        /// <summary>
        /// The W constants from here on are the wide-character twins of the ANSI messages above;
        /// the wrappers choose one of a pair at run time from Marshal.SystemDefaultCharSize.
        /// </summary>
        private const int LVM_GETITEMW = LVM_FIRST + 75;
        private const int LVM_SETITEMW = LVM_FIRST + 76;
        private const int LVM_INSERTITEMW = LVM_FIRST + 77;
        private const int LVM_FINDITEMW = LVM_FIRST + 83;
        private const int LVM_GETSTRINGWIDTHW = LVM_FIRST + 87;
        private const int LVM_SETCOLUMNW = LVM_FIRST + 96;
        private const int LVM_INSERTCOLUMNW = LVM_FIRST + 97;
        private const int LVM_SETITEMTEXTW = LVM_FIRST + 116;
        private const int LVM_GETISEARCHSTRINGW = LVM_FIRST + 117;
        private const int LVM_EDITLABELW = LVM_FIRST + 118;

        /// <summary>
        /// Bits 12 to 15 of an item's state hold its state image index, which is why the
        /// check-state helpers and IndexToStateImageMask shift by 12; 0xF000 &gt;&gt; 12 = 15 is
        /// the largest index that fits.
        /// </summary>
        public const uint LVIS_STATEIMAGEMASK = 0xF000;

        /// <summary>
        /// Base of the tree-view message range, used the same way as LVM_FIRST: TVM_GETITEMW =
        /// 0x1100 + 62 = 0x113E.
        /// </summary>
        private const int TVM_FIRST = 0x1100;
        private const int TVM_INSERTITEM = TVM_FIRST + 0;
        private const int TVM_DELETEITEM = TVM_FIRST + 1;
        private const int TVM_EXPAND = TVM_FIRST + 2;
        private const int TVM_GETITEMRECT = TVM_FIRST + 4;
        private const int TVM_GETCOUNT = TVM_FIRST + 5;
        private const int TVM_GETINDENT = TVM_FIRST + 6;
        private const int TVM_SETINDENT = TVM_FIRST + 7;
        private const int TVM_SETIMAGELIST = TVM_FIRST + 9;
        private const int TVM_GETNEXTITEM = TVM_FIRST + 10;
        private const int TVM_SELECTITEM = TVM_FIRST + 11;
        private const int TVM_GETITEM = TVM_FIRST + 12;
        private const int TVM_SETITEM = TVM_FIRST + 13;
        private const int TVM_EDITLABEL = TVM_FIRST + 14;
        private const int TVM_GETEDITCONTROL = TVM_FIRST + 15;
        private const int TVM_HITTEST = TVM_FIRST + 17;
        private const int TVM_CREATEDRAGIMAGE = TVM_FIRST + 18;
        private const int TVM_ENSUREVISIBLE = TVM_FIRST + 20;
        private const int TVM_SORTCHILDRENCB = TVM_FIRST + 21;
        private const int TVM_ENDEDITLABELNOW = TVM_FIRST + 22;
        private const int TVM_SETBKCOLOR = TVM_FIRST + 29;
        private const int TVM_SETTEXTCOLOR = TVM_FIRST + 30;
        private const int TVM_INSERTITEMW = TVM_FIRST + 50;
        private const int TVM_GETITEMW = TVM_FIRST + 62;
        private const int TVM_SETITEMW = TVM_FIRST + 63;
        private const int TVM_EDITLABELW = TVM_FIRST + 65;

        /// <summary>
        /// Relation codes for TVM_GETNEXTITEM and TVM_SELECTITEM; the TreeView_Get* and
        /// TreeView_Select* helpers each send one of these as wParam.
        /// </summary>
        private const int TVGN_ROOT = 0;
        private const int TVGN_NEXT = 1;
        private const int TVGN_PREVIOUS = 2;
        private const int TVGN_PARENT = 3;
        private const int TVGN_CHILD = 4;
        private const int TVGN_FIRSTVISIBLE = 5;
        private const int TVGN_NEXTVISIBLE = 6;
        private const int TVGN_PREVIOUSVISIBLE = 7;
        private const int TVGN_DROPHILITE = 8;
        private const int TVGN_CARET = 9;

        /// <summary>
        /// The comctl32 imports take image-list handles as int. SetLastError = true means callers
        /// can read Marshal.GetLastWin32Error right after a failed call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "InitCommonControls", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern void InitCommonControls();

        /// <summary>
        /// Internal, so callers reach it only through the InitCommonControlsEx wrapper, which
        /// checks the module first.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "InitCommonControlsEx", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        internal static extern LongBool _InitCommonControlsEx(ref tagINITCOMMONCONTROLSEX ICC);

        /// <summary>
        /// Returns a new image-list handle, or zero on failure. The caller owns the list and
        /// releases it with ImageList_Destroy.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_Create", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern int ImageList_Create(int CX, int CY, uint Flags, int Initial, int Grow);

        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_Destroy", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern LongBool ImageList_Destroy(int ImageList);

        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_GetImageCount", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern int ImageList_GetImageCount(int ImageList);

        /// <summary>
        /// Image and Mask are bitmap handles passed as uint; the return value is the index of the
        /// first image added, or -1 on failure.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_Add", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern int ImageList_Add(int ImageList, [HBITMAP] uint Image, [HBITMAP] uint Mask);

        /// <summary>
        /// An Index of -1 appends the icon instead of replacing one; ImageList_AddIcon depends on
        /// this.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_ReplaceIcon", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern int ImageList_ReplaceIcon(int ImageList, int Index, [HICON] uint Icon);

        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_SetBkColor", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern uint ImageList_SetBkColor(int ImageList, uint ClrBk);

        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_GetBkColor", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern uint ImageList_GetBkColor(int ImageList);

        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_SetOverlayImage", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern LongBool ImageList_SetOverlayImage(int ImageList, int Image, int Overlay);

        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_Draw", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern LongBool ImageList_Draw(int ImageList, int Index, [HDC] uint Dest, int X, int Y, uint Style);

        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_Replace", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern LongBool ImageList_Replace(int ImageList, int Index, [HBITMAP] uint Image, [HBITMAP] uint Mask);

        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_DrawEx", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern LongBool ImageList_DrawEx(int ImageList, int Index, [HDC] uint Dest, int X, int Y, int DX, int DY, uint Bk, uint Fg, uint Style);

        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_Remove", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern LongBool ImageList_Remove(int ImageList, int Index);

        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_GetIcon", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        [return: HICON]
        public static extern uint ImageList_GetIcon(int ImageList, int Index, uint Flags);

        /// <summary>
        /// With CharSet.Auto the runtime binds to the ANSI or wide export of ImageList_LoadImage
        /// and marshals Bmp to match; this overload passes a name string.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_LoadImage", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern int ImageList_LoadImage(int Instance, string Bmp, int CX, int Grow, uint Mask, uint pType, uint Flags);

        /// <summary>
        /// Same export as the string overload, but an integer resource identifier goes in the name
        /// slot in place of a string pointer.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_LoadImage", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern int ImageList_LoadImage(int Instance, uint BmpID, int CX, int Grow, uint Mask, uint pType, uint Flags);

        /// <summary>
        /// BeginDrag starts the drag session that DragEnter, DragMove, DragShowNolock and DragLeave
        /// act on; EndDrag closes it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_BeginDrag", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern LongBool ImageList_BeginDrag(int ImageList, int Track, int XHotSpot, int YHotSpot);

        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_EndDrag", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern LongBool ImageList_EndDrag();

        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_DragEnter", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern LongBool ImageList_DragEnter([HWND] uint LockWnd, int X, int Y);

        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_DragLeave", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern LongBool ImageList_DragLeave([HWND] uint LockWnd);

        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_DragMove", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern LongBool ImageList_DragMove(int X, int Y);

        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_DragShowNolock", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern LongBool ImageList_DragShowNolock(LongBool Show);

        /// <summary>
        /// Returns the image list used by the current drag and fills in its position and hot spot.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_GetDragImage", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern int ImageList_GetDragImage(out TPoint Point, out TPoint HotSpot);

        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_WriteEx", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        [return: HRESULT]
        public static extern int ImageList_WriteEx(int ImageList, uint Flags, System.Runtime.InteropServices.UCOMIStream Stream);

        /// <summary>
        /// Reads an image list from a COM stream and returns a new handle, which the caller then
        /// owns like one from ImageList_Create.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_Read", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern int ImageList_Read(System.Runtime.InteropServices.UCOMIStream Stream);

        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_Write", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern LongBool ImageList_Write(int ImageList, System.Runtime.InteropServices.UCOMIStream Stream);

        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_GetIconSize", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern LongBool ImageList_GetIconSize(int ImageList, out int CX, out int CY);

        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_SetIconSize", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern LongBool ImageList_SetIconSize(int ImageList, int CX, int CY);

        [System.Runtime.InteropServices.DllImport("comctl32.dll", EntryPoint = "ImageList_GetImageInfo", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern LongBool ImageList_GetImageInfo(int ImageList, int Index, out _IMAGEINFO ImageInfo);

        /// <summary>
        /// A second import of user32 SendMessage whose lParam is typed as the PFNLVCOMPARE
        /// delegate. The marshaler turns it into a native function pointer that the list view can
        /// call back during the synchronous sort.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        internal static extern int SendLVSortMessage([HWND] uint hWnd, uint Msg, int wParam, PFNLVCOMPARE lParam);

        /// <summary>
        /// Runs the class constructors of the units this one depends on, in this order, so their
        /// static state exists before Initialization. RunClassConstructor does nothing for a type
        /// whose constructor has already run.
        /// </summary>
        static Unit()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Types.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ActiveX.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.WinUtils.Unit).TypeHandle);

            // Initialization has an empty body, so once the dependencies are constructed nothing
            // more is set up here.
            Initialization();
        }

        /// <summary>
        /// Looks up comctl32.dll without loading it and records whether the handle is nonzero. Once
        /// a lookup succeeds, later calls do nothing; while the handle stays zero, each call
        /// repeats the lookup.
        /// </summary>
        internal static void InitComCtl()
        {
            if (ComCtl32DLL == 0)
            {
                // GetModuleHandle only finds modules that are already in the process; it yields
                // zero for one that is not.
                ComCtl32DLL = Elrevia.Vcl.Windows.Unit.GetModuleHandle("comctl32.dll");
                ComCtl32DLLAvailable = ComCtl32DLL != 0;
            }
        }

        /// <summary>
        /// Initialises the control classes named in ICC. Returns true only when comctl32.dll was
        /// found in the process and the native call returned nonzero.
        /// </summary>
        public static LongBool InitCommonControlsEx(ref tagINITCOMMONCONTROLSEX ICC)
        {
            // InitComCtl does the same zero check itself; this one just skips the call once the
            // handle is known.
            if (ComCtl32DLL == 0)
                InitComCtl();
            int tempVar;
            // Short-circuit evaluation: when the module wasn't found, the native function is never
            // called and the result is false.
            if (!ComCtl32DLLAvailable || (int) _InitCommonControlsEx(ref ICC) == 0)
                tempVar = 0;
            else
                tempVar = 1;
            // Converts the 0/1 flag into 0 or -1, the same form the message wrappers use; tempVar
            // 1 gives -1 (true) and 0 gives 0 (false).
            LongBool Result = (LongBool) (-((tempVar) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// Sends a message whose lParam points at a native copy of an array. ArrayToNativeBuf
        /// builds the copy, the control reads it during the synchronous send, and the finally frees
        /// it even if SendMessage throws. The control's raw result is returned.
        /// </summary>
        public static int SendArrayMessage([HWND] uint Handle, uint Msg, int WParam, Array LParam)
        {
            IntPtr lParamBuf;
            // The buffer is allocated before the try, so the finally only runs once there is a
            // buffer to free.
            lParamBuf = Elrevia.Vcl.WinUtils.Unit.ArrayToNativeBuf(LParam, IntPtr.Zero);
            try
            {
                int Result = Elrevia.Vcl.Windows.Unit.SendMessage(Handle, Msg, WParam, lParamBuf);
                return Result;
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(lParamBuf);
            }
        }

        /// <summary>
        /// Sends a message that fills a caller-sized array, such as a column order. The buffer size
        /// comes from LParam: an int[4] needs 4 * 4 = 16 bytes. With InitFromLParam the buffer
        /// starts as a copy of LParam; otherwise it holds whatever AllocHGlobal left. MsgResult
        /// receives the raw reply, and the returned array is read back from the buffer using LParam
        /// as its template.
        /// </summary>
        public static Array SendGetArrayMessage([HWND] uint Handle, uint Msg, int WParam, Array LParam, ref int MsgResult, [System.Runtime.InteropServices.DefaultParameterValue(false)] bool InitFromLParam)
        {
            Array Result;
            // Starts at zero so the finally frees a known value if allocation throws;
            // Marshal.FreeHGlobal ignores IntPtr.Zero.
            IntPtr lParamBuf = IntPtr.Zero;
            try
            {
                if (InitFromLParam)
                    lParamBuf = Elrevia.Vcl.WinUtils.Unit.ArrayToNativeBuf(LParam, IntPtr.Zero);
                else
                    lParamBuf = System.Runtime.InteropServices.Marshal.AllocHGlobal(LParam.Length * System.Runtime.InteropServices.Marshal.SizeOf(LParam.GetType().GetElementType()));
                MsgResult = Elrevia.Vcl.Windows.Unit.SendMessage(Handle, Msg, WParam, lParamBuf);
                // Must run before the finally, because the buffer's memory is gone once
                // FreeHGlobal has released it.
                Result = Elrevia.Vcl.WinUtils.Unit.NativeBufToArray(lParamBuf, LParam);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(lParamBuf);
            }

            return Result;
        }

        /// <summary>
        /// Passes index -1 to ImageList_ReplaceIcon, which appends the icon, and returns the new
        /// image's index or -1 on failure.
        /// </summary>
        public static int ImageList_AddIcon(int ImageList, [HICON] uint Icon)
        {
            int Result = ImageList_ReplaceIcon(ImageList, -1, Icon);
            return Result;
        }

        /// <summary>
        /// Shifts an overlay index into the overlay bits of a state value, e.g. 1 &lt;&lt; 8 =
        /// 0x100.
        /// </summary>
        public static int IndexToOverlayMask(int Index)
        {
            int Result = Index << 8;
            return Result;
        }

        /// <summary>
        /// The color travels in lParam as an int cast from uint, which keeps its bits. A nonzero
        /// reply becomes -1, zero stays 0.
        /// </summary>
        public static LongBool ListView_SetBkColor([HWND] uint hWnd, uint clrBk)
        {
            LongBool Result = (LongBool) (-((Elrevia.Vcl.Windows.Unit.SendMessage(hWnd, LVM_SETBKCOLOR, 0, (int) clrBk) != 0) ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// iImageList in wParam selects which of the control's image-list slots to set; the reply
        /// is the handle previously held in that slot.
        /// </summary>
        public static int ListView_SetImageList([HWND] uint hWnd, int himl, int iImageList)
        {
            int Result = Elrevia.Vcl.Windows.Unit.SendMessage(hWnd, LVM_SETIMAGELIST, iImageList, himl);
            return Result;
        }

        public static int ListView_GetItemCount([HWND] uint hWnd)
        {
            int Result = Elrevia.Vcl.Windows.Unit.SendMessage(hWnd, LVM_GETITEMCOUNT, 0, 0);
            return Result;
        }

        /// <summary>
        /// Places a state image index in bits 12 to 15, e.g. 2 &lt;&lt; 12 = 0x2000; send it with
        /// LVIS_STATEIMAGEMASK as the state mask.
        /// </summary>
        public static int IndexToStateImageMask(int I)
        {
            int Result = I << 12;
            return Result;
        }

        /// <summary>
        /// Fills pItem from the control. The struct is boxed so SendGetStructMessage can hand back
        /// a new value through ref object, which is then unboxed into pItem. The trailing true is
        /// used by every getter here whose struct carries input fields (item index, mask, rect
        /// code, hit point); output-only getters pass false.
        /// </summary>
        public static LongBool ListView_GetItem([HWND] uint hWnd, ref tagLVITEM pItem)
        {
            LongBool Result;
            int tempVar;
            int tempVar2;
            // SystemDefaultCharSize is 1 on ANSI systems and 2 on Unicode ones. It picks
            // LVM_GETITEM or LVM_GETITEMW so that text fields match the platform's character
            // width.
            if (Marshal.SystemDefaultCharSize == 1)
            {
                uint tempVar3 = hWnd;
                int tempVar4 = LVM_GETITEM;
                int tempVar5 = 0;
                object tempVar6 = pItem;
                tempVar = Elrevia.Vcl.Messages.Unit.SendGetStructMessage(tempVar3, (uint) tempVar4, tempVar5, ref tempVar6, true);
                pItem = (tagLVITEM) tempVar6;
                Result = (LongBool) (-((tempVar) != 0 ? 1 : 0));
            }
            else
            {
                uint tempVar7 = hWnd;
                int tempVar8 = LVM_GETITEMW;
                int tempVar9 = 0;
                object tempVar10 = pItem;
                tempVar2 = Elrevia.Vcl.Messages.Unit.SendGetStructMessage(tempVar7, (uint) tempVar8, tempVar9, ref tempVar10, true);
                pItem = (tagLVITEM) tempVar10;
                Result = (LongBool) (-((tempVar2) != 0 ? 1 : 0));
            }

            return Result;
        }

        /// <summary>
        /// Sends a copy of pItem. Changes the control makes are not copied back; a nonzero reply
        /// becomes -1.
        /// </summary>
        public static LongBool ListView_SetItem([HWND] uint hWnd, [In] tagLVITEM pItem)
        {
            LongBool Result;
            if (Marshal.SystemDefaultCharSize == 1)
                Result = (LongBool) (-((Elrevia.Vcl.Messages.Unit.SendStructMessage(hWnd, LVM_SETITEM, 0, pItem)) != 0 ? 1 : 0));
            else
                Result = (LongBool) (-((Elrevia.Vcl.Messages.Unit.SendStructMessage(hWnd, LVM_SETITEMW, 0, pItem)) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// Returns the new item's index, or -1 if the control refused. Unlike the LongBool
        /// wrappers, the reply passes through unconverted.
        /// </summary>
        public static int ListView_InsertItem([HWND] uint hWnd, [In] tagLVITEM pItem)
        {
            int Result;
            if (Marshal.SystemDefaultCharSize == 1)
                Result = Elrevia.Vcl.Messages.Unit.SendStructMessage(hWnd, LVM_INSERTITEM, 0, pItem);
            else
                Result = Elrevia.Vcl.Messages.Unit.SendStructMessage(hWnd, LVM_INSERTITEMW, 0, pItem);
            return Result;
        }

        public static LongBool ListView_DeleteItem([HWND] uint hWnd, int i)
        {
            LongBool Result = (LongBool) (-((Elrevia.Vcl.Windows.Unit.SendMessage(hWnd, LVM_DELETEITEM, i, 0)) != 0 ? 1 : 0));
            return Result;
        }

        public static LongBool ListView_DeleteAllItems([HWND] uint hWnd)
        {
            LongBool Result = (LongBool) (-((Elrevia.Vcl.Windows.Unit.SendMessage(hWnd, LVM_DELETEALLITEMS, 0, 0)) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// Flags go in the low word of lParam with a zero high word, so only their low 16 bits are
        /// sent: 0x10002 becomes 0x0002. With iStart -1 the search begins before the first item.
        /// </summary>
        public static int ListView_GetNextItem([HWND] uint hWnd, int iStart, uint Flags)
        {
            int Result = Elrevia.Vcl.Windows.Unit.SendMessage(hWnd, LVM_GETNEXTITEM, iStart, Elrevia.Vcl.Windows.Unit.MakeLong((ushort)Flags, 0));
            return Result;
        }

        /// <summary>
        /// iStart in wParam is the index after which the search begins. The reply is the found
        /// index or -1, returned as is.
        /// </summary>
        public static int ListView_FindItem([HWND] uint hWnd, int iStart, [In] tagLVFINDINFO plvfi)
        {
            int Result;
            if (Marshal.SystemDefaultCharSize == 1)
                Result = Elrevia.Vcl.Messages.Unit.SendStructMessage(hWnd, LVM_FINDITEM, iStart, plvfi);
            else
                Result = Elrevia.Vcl.Messages.Unit.SendStructMessage(hWnd, LVM_FINDITEMW, iStart, plvfi);
            return Result;
        }

        /// <summary>
        /// The control reads which part of the item to measure from prc.Left, so Code is written
        /// there before the send. On success the whole rect is overwritten with the result.
        /// </summary>
        public static LongBool ListView_GetItemRect([HWND] uint hWnd, int i, ref TRect prc, int Code)
        {
            prc.Left = Code;
            uint tempVar = hWnd;
            int tempVar2 = LVM_GETITEMRECT;
            int tempVar3 = i;
            int tempVar4;
            object tempVar5 = prc;
            tempVar4 = Elrevia.Vcl.Messages.Unit.SendGetStructMessage(tempVar, (uint) tempVar2, tempVar3, ref tempVar5, true);
            prc = (TRect) tempVar5;
            LongBool Result = (LongBool) (-((tempVar4) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// Output only: the control fills the point, which is copied back into ppt. The flag passed
        /// is false, as for the other getters that send no input fields.
        /// </summary>
        public static LongBool ListView_GetItemPosition([HWND] uint hwndLV, int i, ref TPoint ppt)
        {
            uint tempVar = hwndLV;
            int tempVar2 = LVM_GETITEMPOSITION;
            int tempVar3 = i;
            int tempVar4;
            object tempVar5 = ppt;
            tempVar4 = Elrevia.Vcl.Messages.Unit.SendGetStructMessage(tempVar, (uint) tempVar2, tempVar3, ref tempVar5, false);
            ppt = (TPoint) tempVar5;
            LongBool Result = (LongBool) (-((tempVar4) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// Returns the string's width in the control's current font, or zero on failure. The
        /// message ID follows SystemDefaultCharSize like the other text calls.
        /// </summary>
        public static int ListView_GetStringWidth([HWND] uint hwndLV, string psz)
        {
            int Result;
            if (Marshal.SystemDefaultCharSize == 1)
                Result = Elrevia.Vcl.Messages.Unit.SendTextMessage(hwndLV, LVM_GETSTRINGWIDTH, 0, psz);
            else
                Result = Elrevia.Vcl.Messages.Unit.SendTextMessage(hwndLV, LVM_GETSTRINGWIDTHW, 0, psz);
            return Result;
        }

        /// <summary>
        /// The caller sets pinfo's point before the call. The reply, the hit item's index or -1, is
        /// returned raw, and pinfo receives the hit flags.
        /// </summary>
        public static int ListView_HitTest([HWND] uint hwndLV, ref tagLVHITTESTINFO pinfo)
        {
            object tempVar = pinfo;
            int Result = Elrevia.Vcl.Messages.Unit.SendGetStructMessage(hwndLV, (uint) LVM_HITTEST, 0, ref tempVar, true);
            pinfo = (tagLVHITTESTINFO) tempVar;
            return Result;
        }

        /// <summary>
        /// fPartialOK is cut to the low 16 bits of its integer value and placed in lParam's low
        /// word. The extra comparison with false leaves the nonzero test unchanged.
        /// </summary>
        public static LongBool ListView_EnsureVisible([HWND] uint hwndLV, int i, LongBool fPartialOK)
        {
            LongBool Result = (LongBool) (-(((Elrevia.Vcl.Windows.Unit.SendMessage(hwndLV, LVM_ENSUREVISIBLE, i, Elrevia.Vcl.Windows.Unit.MakeLong((ushort)(int) fPartialOK, 0))) != 0) != false ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// DX and DY go straight into wParam and lParam as the scroll amounts.
        /// </summary>
        public static LongBool ListView_Scroll([HWND] uint hwndLV, int DX, int DY)
        {
            LongBool Result = (LongBool) (-((Elrevia.Vcl.Windows.Unit.SendMessage(hwndLV, LVM_SCROLL, DX, DY)) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// iFirst and iLast travel as wParam and lParam. The control only marks the items for
        /// repainting; an ListView_Update or window update makes it visible.
        /// </summary>
        public static LongBool ListView_RedrawItems([HWND] uint hwndLV, int iFirst, int iLast)
        {
            LongBool Result = (LongBool) (-((Elrevia.Vcl.Windows.Unit.SendMessage(hwndLV, LVM_REDRAWITEMS, iFirst, iLast)) != 0 ? 1 : 0));
            return Result;
        }

        public static LongBool ListView_Arrange([HWND] uint hwndLV, uint Code)
        {
            LongBool Result = (LongBool) (-((Elrevia.Vcl.Windows.Unit.SendMessage(hwndLV, LVM_ARRANGE, (int) Code, 0)) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// Starts in-place editing of item i and returns the edit control's window handle, or zero
        /// if editing did not start. The ANSI or wide message follows SystemDefaultCharSize.
        /// </summary>
        [return: HWND]
        public static uint ListView_EditLabel([HWND] uint hwndLV, int i)
        {
            uint Result;
            if (Marshal.SystemDefaultCharSize == 1)
                Result = (uint) Elrevia.Vcl.Windows.Unit.SendMessage(hwndLV, LVM_EDITLABEL, i, 0);
            else
                Result = (uint) Elrevia.Vcl.Windows.Unit.SendMessage(hwndLV, LVM_EDITLABELW, i, 0);
            return Result;
        }

        [return: HWND]
        public static uint ListView_GetEditControl([HWND] uint hwndLV)
        {
            uint Result = (uint) Elrevia.Vcl.Windows.Unit.SendMessage(hwndLV, LVM_GETEDITCONTROL, 0, 0);
            return Result;
        }

        public static LongBool ListView_SetColumn([HWND] uint hwnd, int iCol, [In] tagLVCOLUMN pcol)
        {
            LongBool Result;
            if (Marshal.SystemDefaultCharSize == 1)
                Result = (LongBool) (-((Elrevia.Vcl.Messages.Unit.SendStructMessage(hwnd, LVM_SETCOLUMN, iCol, pcol)) != 0 ? 1 : 0));
            else
                Result = (LongBool) (-((Elrevia.Vcl.Messages.Unit.SendStructMessage(hwnd, LVM_SETCOLUMNW, iCol, pcol)) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// Returns the index the column was given, or -1 on failure; it can differ from iCol when
        /// iCol is past the last column.
        /// </summary>
        public static int ListView_InsertColumn([HWND] uint hwnd, int iCol, [In] tagLVCOLUMN pcol)
        {
            int Result;
            if (Marshal.SystemDefaultCharSize == 1)
                Result = Elrevia.Vcl.Messages.Unit.SendStructMessage(hwnd, LVM_INSERTCOLUMN, iCol, pcol);
            else
                Result = Elrevia.Vcl.Messages.Unit.SendStructMessage(hwnd, LVM_INSERTCOLUMNW, iCol, pcol);
            return Result;
        }

        public static LongBool ListView_DeleteColumn([HWND] uint hwnd, int iCol)
        {
            LongBool Result = (LongBool) (-((Elrevia.Vcl.Windows.Unit.SendMessage(hwnd, LVM_DELETECOLUMN, iCol, 0)) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// Returns the column's width in pixels, or zero when iCol doesn't exist.
        /// </summary>
        public static int ListView_GetColumnWidth([HWND] uint hwnd, int iCol)
        {
            int Result = Elrevia.Vcl.Windows.Unit.SendMessage(hwnd, LVM_GETCOLUMNWIDTH, iCol, 0);
            return Result;
        }

        /// <summary>
        /// cx is cut to its low 16 bits with a zero high word before the send, so 70000 arrives as
        /// 70000 - 65536 = 4464.
        /// </summary>
        public static LongBool ListView_SetColumnWidth([HWND] uint hwnd, int iCol, int cx)
        {
            LongBool Result = (LongBool) (-((Elrevia.Vcl.Windows.Unit.SendMessage(hwnd, LVM_SETCOLUMNWIDTH, iCol, Elrevia.Vcl.Windows.Unit.MakeLong((ushort)cx, 0))) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// Returns a new drag image-list handle as int, and lpptUpLeft receives the image's
        /// upper-left corner. The caller owns that list and destroys it with ImageList_Destroy.
        /// </summary>
        public static int ListView_CreateDragImage([HWND] uint hwnd, int i, ref TPoint lpptUpLeft)
        {
            uint tempVar = hwnd;
            int tempVar2 = LVM_CREATEDRAGIMAGE;
            int tempVar3 = i;
            int tempVar4;
            object tempVar5 = lpptUpLeft;
            tempVar4 = Elrevia.Vcl.Messages.Unit.SendGetStructMessage(tempVar, (uint) tempVar2, tempVar3, ref tempVar5, false);
            lpptUpLeft = (TPoint) tempVar5;
            int Result = tempVar4;
            return Result;
        }

        /// <summary>
        /// Output only: the control fills prc with the bounds of all items, which is copied back
        /// into prc.
        /// </summary>
        public static LongBool ListView_GetViewRect([HWND] uint hwnd, ref TRect prc)
        {
            uint tempVar = hwnd;
            int tempVar2 = LVM_GETVIEWRECT;
            int tempVar3 = 0;
            int tempVar4;
            object tempVar5 = prc;
            tempVar4 = Elrevia.Vcl.Messages.Unit.SendGetStructMessage(tempVar, (uint) tempVar2, tempVar3, ref tempVar5, false);
            prc = (TRect) tempVar5;
            LongBool Result = (LongBool) (-((tempVar4) != 0 ? 1 : 0));
            return Result;
        }

        public static LongBool ListView_SetTextColor([HWND] uint hwnd, uint clrText)
        {
            LongBool Result = (LongBool) (-((Elrevia.Vcl.Windows.Unit.SendMessage(hwnd, LVM_SETTEXTCOLOR, 0, (int) clrText)) != 0 ? 1 : 0));
            return Result;
        }

        public static LongBool ListView_SetTextBkColor([HWND] uint hwnd, uint clrTextBk)
        {
            LongBool Result = (LongBool) (-((Elrevia.Vcl.Windows.Unit.SendMessage(hwnd, LVM_SETTEXTBKCOLOR, 0, (int) clrTextBk)) != 0 ? 1 : 0));
            return Result;
        }

        public static int ListView_GetTopIndex([HWND] uint hwndLV)
        {
            int Result = Elrevia.Vcl.Windows.Unit.SendMessage(hwndLV, LVM_GETTOPINDEX, 0, 0);
            return Result;
        }

        public static int ListView_GetCountPerPage([HWND] uint hwndLV)
        {
            int Result = Elrevia.Vcl.Windows.Unit.SendMessage(hwndLV, LVM_GETCOUNTPERPAGE, 0, 0);
            return Result;
        }

        /// <summary>
        /// Output only, like ListView_GetViewRect: ppt receives the view origin from the control.
        /// </summary>
        public static LongBool ListView_GetOrigin([HWND] uint hwndLV, ref TPoint ppt)
        {
            uint tempVar = hwndLV;
            int tempVar2 = LVM_GETORIGIN;
            int tempVar3 = 0;
            int tempVar4;
            object tempVar5 = ppt;
            tempVar4 = Elrevia.Vcl.Messages.Unit.SendGetStructMessage(tempVar, (uint) tempVar2, tempVar3, ref tempVar5, false);
            ppt = (TPoint) tempVar5;
            LongBool Result = (LongBool) (-((tempVar4) != 0 ? 1 : 0));
            return Result;
        }

        public static LongBool ListView_Update([HWND] uint hwndLV, int i)
        {
            LongBool Result = (LongBool) (-(((Elrevia.Vcl.Windows.Unit.SendMessage(hwndLV, LVM_UPDATE, i, 0)) != 0) != false ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// Only state and stateMask are filled in. The item index goes in wParam, so one struct
        /// serves either a single item or, with -1, every item; state bits outside mask are left
        /// unchanged by the control.
        /// </summary>
        public static LongBool ListView_SetItemState([HWND] uint hwndLV, int i, uint data, uint mask)
        {
            tagLVITEM lvi = new tagLVITEM();
            lvi.stateMask = mask;
            lvi.state = data;
            LongBool Result = (LongBool) (-((Elrevia.Vcl.Messages.Unit.SendStructMessage(hwndLV, LVM_SETITEMSTATE, i, lvi)) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// Returns only the state bits that mask selects, e.g. LVIS_STATEIMAGEMASK keeps bits 12 to
        /// 15.
        /// </summary>
        public static int ListView_GetItemState([HWND] uint hwndLV, int i, int mask)
        {
            int Result = Elrevia.Vcl.Windows.Unit.SendMessage(hwndLV, LVM_GETITEMSTATE, i, mask);
            return Result;
        }

        /// <summary>
        /// Reads the state image bits and maps index 1 to 0 and index 2 to 1: 0x2000 &gt;&gt; 12 =
        /// 2, minus 1 gives 1 (checked). An item with no state image has index 0, and 0 - 1 wraps
        /// to 0xFFFFFFFF in an unchecked context.
        /// </summary>
        public static uint ListView_GetCheckState([HWND] uint hwndLV, int i)
        {
            uint Result = (uint) ((Elrevia.Vcl.Windows.Unit.SendMessage(hwndLV, LVM_GETITEMSTATE, i, (int) LVIS_STATEIMAGEMASK)) >> 12) - 1;
            return Result;
        }

        /// <summary>
        /// Writes state image index 2 for checked and 1 for unchecked: (1 + 1) &lt;&lt; 12 =
        /// 0x2000, (0 + 1) &lt;&lt; 12 = 0x1000. Temp is always true, so Checked &amp; Temp equals
        /// Checked. The mask limits the change to bits 12 to 15, keeping selection and focus, and
        /// the reply is discarded.
        /// </summary>
        public static void ListView_SetCheckState([HWND] uint hwndLV, int i, bool Checked)
        {
            bool Temp = true;
            tagLVITEM item = new tagLVITEM();
            item.stateMask = LVIS_STATEIMAGEMASK;
            item.state = unchecked((uint)(Checked & Temp ? 1 : 0) + 1) << 12;
            Elrevia.Vcl.Messages.Unit.SendStructMessage(hwndLV, LVM_SETITEMSTATE, i, item);
        }

        /// <summary>
        /// pszText is a native pointer that the caller allocates and keeps valid until this
        /// returns. Its encoding must match the message picked by SystemDefaultCharSize. iSubItem 0
        /// addresses the item's own label; the item index goes in wParam.
        /// </summary>
        internal static LongBool _ListView_SetItemText([HWND] uint hwndLV, int i, int iSubItem, IntPtr pszText)
        {
            tagLVITEM lvi = new tagLVITEM();
            lvi.iSubItem = iSubItem;
            lvi.pszText = pszText;
            LongBool Result;
            if (Marshal.SystemDefaultCharSize == 1)
                Result = (LongBool) (-((Elrevia.Vcl.Messages.Unit.SendStructMessage(hwndLV, LVM_SETITEMTEXT, i, lvi)) != 0 ? 1 : 0));
            else
                Result = (LongBool) (-((Elrevia.Vcl.Messages.Unit.SendStructMessage(hwndLV, LVM_SETITEMTEXTW, i, lvi)) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// Public entry point that passes its arguments unchanged to _ListView_SetItemText and
        /// returns its result.
        /// </summary>
        public static LongBool ListView_SetItemText([HWND] uint hwndLV, int i, int iSubItem, IntPtr pszText)
        {
            LongBool Result = _ListView_SetItemText(hwndLV, i, iSubItem, pszText);
            return Result;
        }

        /// <summary>
        /// Sends the item count with lParam 0, meaning no flags; the reply is ignored.
        /// </summary>
        public static void ListView_SetItemCount([HWND] uint hwndLV, int cItems)
        {
            Elrevia.Vcl.Windows.Unit.SendMessage(hwndLV, LVM_SETITEMCOUNT, cItems, 0);
        }

        /// <summary>
        /// Same message as ListView_SetItemCount but forwards dwFlags in lParam, cast to int with
        /// its bits kept.
        /// </summary>
        public static void ListView_SetItemCountEx([HWND] uint hwndLV, int cItems, uint dwFlags)
        {
            Elrevia.Vcl.Windows.Unit.SendMessage(hwndLV, LVM_SETITEMCOUNT, cItems, (int) dwFlags);
        }

        /// <summary>
        /// lPrm goes in wParam and the comparison delegate in lParam, the layout LVM_SORTITEMS
        /// expects. The dedicated SendLVSortMessage import is used because lParam has to be
        /// marshaled as a delegate here.
        /// </summary>
        public static LongBool ListView_SortItems([HWND] uint hwndLV, PFNLVCOMPARE pfnCompare, int lPrm)
        {
            LongBool Result = (LongBool) (-((SendLVSortMessage(hwndLV, LVM_SORTITEMS, lPrm, pfnCompare)) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// Builds a TPoint from x and y and sends it by pointer; the control's reply is discarded.
        /// </summary>
        public static void ListView_SetItemPosition32([HWND] uint hwndLV, int i, int x, int y)
        {
            TPoint ptNewPos = new TPoint();
            ptNewPos.X = x;
            ptNewPos.Y = y;
            Elrevia.Vcl.Messages.Unit.SendStructMessage(hwndLV, LVM_SETITEMPOSITION32, i, ptNewPos);
        }

        public static uint ListView_GetSelectedCount([HWND] uint hwndLV)
        {
            uint Result = (uint) Elrevia.Vcl.Windows.Unit.SendMessage(hwndLV, LVM_GETSELECTEDCOUNT, 0, 0);
            return Result;
        }

        /// <summary>
        /// Fills lpsz with the list view's incremental-search string, passing 1024 as the buffer
        /// size. The result is true when the control's reply was nonzero.
        /// </summary>
        public static LongBool ListView_GetISearchString([HWND] uint hwndLV, ref string lpsz)
        {
            LongBool Result;
            if (Marshal.SystemDefaultCharSize == 1)
            {
                Result = (LongBool) (-((Elrevia.Vcl.Messages.Unit.SendGetTextMessage(hwndLV, LVM_GETISEARCHSTRING, 0, ref lpsz, 1024, false)) != 0 ? 1 : 0));
            }
            else
            {
                Result = (LongBool) (-((Elrevia.Vcl.Messages.Unit.SendGetTextMessage(hwndLV, LVM_GETISEARCHSTRINGW, 0, ref lpsz, 1024, false)) != 0 ? 1 : 0));
            }

            return Result;
        }

        /// <summary>
        /// With wParam 0 as the mask, dw applies to every extended style bit. The reply is
        /// converted to LongBool, so any nonzero reply becomes true.
        /// </summary>
        public static LongBool ListView_SetExtendedListViewStyle([HWND] uint hwndLV, uint dw)
        {
            LongBool Result = (LongBool) (-((Elrevia.Vcl.Windows.Unit.SendMessage(hwndLV, LVM_SETEXTENDEDLISTVIEWSTYLE, 0, (int) dw)) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// SendArrayMessage copies pi to native memory. The control reads iCount entries from a
        /// buffer sized by pi, so iCount should not exceed pi.Length.
        /// </summary>
        public static LongBool ListView_SetColumnOrderArray([HWND] uint hwndLV, int iCount, int[] pi)
        {
            LongBool Result = (LongBool) (-((SendArrayMessage(hwndLV, LVM_SETCOLUMNORDERARRAY, iCount, pi)) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// pi supplies the element type and length for the buffer but not its contents, because
        /// InitFromLParam is false. On return pi is replaced by the filled array. pi must be
        /// non-null with at least iCount entries, and an array that isn't int[] would leave pi null
        /// after the as cast.
        /// </summary>
        public static LongBool ListView_GetColumnOrderArray([HWND] uint hwndLV, int iCount, ref int[] pi)
        {
            int Msg = 0;
            pi = SendGetArrayMessage(hwndLV, LVM_GETCOLUMNORDERARRAY, iCount, pi, ref Msg, false) as int[];
            LongBool Result = (LongBool) (-((Msg) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// params lets callers pass rectangles inline. nWorkAreas is sent separately in wParam and
        /// should match prc.Length.
        /// </summary>
        public static LongBool ListView_SetWorkAreas([HWND] uint hwndLV, int nWorkAreas, params TRect[] prc)
        {
            LongBool Result = (LongBool) (-((SendArrayMessage(hwndLV, LVM_SETWORKAREAS, nWorkAreas, prc)) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// Returns the previous hover time in milliseconds; the new one travels in lParam.
        /// </summary>
        public static uint ListView_SetHoverTime([HWND] uint hwndLV, uint dwHoverTimeMs)
        {
            uint Result = (uint) Elrevia.Vcl.Windows.Unit.SendMessage(hwndLV, LVM_SETHOVERTIME, 0, (int) dwHoverTimeMs);
            return Result;
        }

        public static int ListView_GetHoverTime([HWND] uint hwndLV)
        {
            int Result = Elrevia.Vcl.Windows.Unit.SendMessage(hwndLV, LVM_GETHOVERTIME, 0, 0);
            return Result;
        }

        /// <summary>
        /// Returns the new item's handle, or zero on failure, with the control's int reply widened
        /// to IntPtr.
        /// </summary>
        public static IntPtr TreeView_InsertItem([HWND] uint hwnd, [In] tagTVINSERTSTRUCT lpis)
        {
            IntPtr Result;
            if (Marshal.SystemDefaultCharSize == 1)
                Result = (IntPtr) Elrevia.Vcl.Messages.Unit.SendStructMessage(hwnd, TVM_INSERTITEM, 0, lpis);
            else
                Result = (IntPtr) Elrevia.Vcl.Messages.Unit.SendStructMessage(hwnd, TVM_INSERTITEMW, 0, lpis);
            return Result;
        }

        /// <summary>
        /// The item handle travels in lParam as an int; wParam is unused and sent as 0.
        /// </summary>
        public static LongBool TreeView_DeleteItem([HWND] uint hwnd, IntPtr hitem)
        {
            LongBool Result = (LongBool) (-((Elrevia.Vcl.Windows.Unit.SendMessage(hwnd, TVM_DELETEITEM, 0, (int) hitem)) != 0 ? 1 : 0));
            return Result;
        }

        public static LongBool TreeView_DeleteAllItems([HWND] uint hwnd)
        {
            // Same message as TreeView_DeleteItem, but lParam is the fixed value -65536
            // (0xFFFF0000) instead of a caller's item handle.
            LongBool Result = (LongBool) (-((Elrevia.Vcl.Windows.Unit.SendMessage(hwnd, TVM_DELETEITEM, 0, -65536)) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// code goes in wParam and the item handle in lParam; a nonzero reply becomes -1.
        /// </summary>
        public static LongBool TreeView_Expand([HWND] uint hwnd, IntPtr hitem, int code)
        {
            LongBool Result = (LongBool) (-((Elrevia.Vcl.Windows.Unit.SendMessage(hwnd, TVM_EXPAND, code, (int) hitem)) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// The control takes the item handle from prc.Left on input, so hitem is written there
        /// first. code travels in wParam and, when true, asks for the text-only rectangle.
        /// </summary>
        public static LongBool TreeView_GetItemRect([HWND] uint hwnd, IntPtr hitem, ref TRect prc, LongBool code)
        {
            prc.Left = (int) hitem;
            uint tempVar = hwnd;
            int tempVar2 = TVM_GETITEMRECT;
            Elrevia.Delphi.System.LongBool tempVar3 = code;
            int tempVar4;
            object tempVar5 = prc;
            tempVar4 = Elrevia.Vcl.Messages.Unit.SendGetStructMessage(tempVar, (uint) tempVar2, (int) tempVar3, ref tempVar5, true);
            prc = (TRect) tempVar5;
            LongBool Result = (LongBool) (-((tempVar4) != 0 ? 1 : 0));
            return Result;
        }

        public static uint TreeView_GetCount([HWND] uint hwnd)
        {
            uint Result = (uint) Elrevia.Vcl.Windows.Unit.SendMessage(hwnd, TVM_GETCOUNT, 0, 0);
            return Result;
        }

        public static uint TreeView_GetIndent([HWND] uint hwnd)
        {
            uint Result = (uint) Elrevia.Vcl.Windows.Unit.SendMessage(hwnd, TVM_GETINDENT, 0, 0);
            return Result;
        }

        public static LongBool TreeView_SetIndent([HWND] uint hwnd, int indent)
        {
            LongBool Result = (LongBool) (-((Elrevia.Vcl.Windows.Unit.SendMessage(hwnd, TVM_SETINDENT, indent, 0)) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// iImage in wParam selects the image-list slot; the reply is the slot's previous handle,
        /// returned as int.
        /// </summary>
        public static int TreeView_SetImageList([HWND] uint hwnd, int himl, int iImage)
        {
            int Result = Elrevia.Vcl.Windows.Unit.SendMessage(hwnd, TVM_SETIMAGELIST, iImage, himl);
            return Result;
        }

        /// <summary>
        /// Central tree navigation call: code picks the relation and hitem is the start. Returns
        /// zero when no such item exists. The helpers below fix code and pass IntPtr.Zero where no
        /// start item is needed.
        /// </summary>
        public static IntPtr TreeView_GetNextItem([HWND] uint hwnd, IntPtr hitem, int code)
        {
            IntPtr Result = (IntPtr) Elrevia.Vcl.Windows.Unit.SendMessage(hwnd, TVM_GETNEXTITEM, code, (int) hitem);
            return Result;
        }

        public static IntPtr TreeView_GetChild([HWND] uint hwnd, IntPtr hitem)
        {
            IntPtr Result = TreeView_GetNextItem(hwnd, hitem, TVGN_CHILD);
            return Result;
        }

        public static IntPtr TreeView_GetNextSibling([HWND] uint hwnd, IntPtr hitem)
        {
            IntPtr Result = TreeView_GetNextItem(hwnd, hitem, TVGN_NEXT);
            return Result;
        }

        public static IntPtr TreeView_GetPrevSibling([HWND] uint hwnd, IntPtr hitem)
        {
            IntPtr Result = TreeView_GetNextItem(hwnd, hitem, TVGN_PREVIOUS);
            return Result;
        }

        public static IntPtr TreeView_GetParent([HWND] uint hwnd, IntPtr hitem)
        {
            IntPtr Result = TreeView_GetNextItem(hwnd, hitem, TVGN_PARENT);
            return Result;
        }

        /// <summary>
        /// Queries that don't depend on a start item (first visible, selection, drop highlight,
        /// root) pass IntPtr.Zero as hitem.
        /// </summary>
        public static IntPtr TreeView_GetFirstVisible([HWND] uint hwnd)
        {
            IntPtr Result = TreeView_GetNextItem(hwnd, IntPtr.Zero, TVGN_FIRSTVISIBLE);
            return Result;
        }

        public static IntPtr TreeView_GetNextVisible([HWND] uint hwnd, IntPtr hitem)
        {
            IntPtr Result = TreeView_GetNextItem(hwnd, hitem, TVGN_NEXTVISIBLE);
            return Result;
        }

        public static IntPtr TreeView_GetPrevVisible([HWND] uint hwnd, IntPtr hitem)
        {
            IntPtr Result = TreeView_GetNextItem(hwnd, hitem, TVGN_PREVIOUSVISIBLE);
            return Result;
        }

        public static IntPtr TreeView_GetSelection([HWND] uint hwnd)
        {
            IntPtr Result = TreeView_GetNextItem(hwnd, IntPtr.Zero, TVGN_CARET);
            return Result;
        }

        public static IntPtr TreeView_GetDropHilite([HWND] uint hwnd)
        {
            IntPtr Result = TreeView_GetNextItem(hwnd, IntPtr.Zero, TVGN_DROPHILITE);
            return Result;
        }

        public static IntPtr TreeView_GetRoot([HWND] uint hwnd)
        {
            IntPtr Result = TreeView_GetNextItem(hwnd, IntPtr.Zero, TVGN_ROOT);
            return Result;
        }

        /// <summary>
        /// As in TreeView_GetNextItem, code in wParam picks the action and hitem goes in lParam.
        /// The three helpers below select hitem, mark it as a drop target, or scroll it to the top.
        /// </summary>
        public static IntPtr TreeView_Select([HWND] uint hwnd, IntPtr hitem, int code)
        {
            IntPtr Result = (IntPtr) Elrevia.Vcl.Windows.Unit.SendMessage(hwnd, TVM_SELECTITEM, code, (int) hitem);
            return Result;
        }

        public static IntPtr TreeView_SelectItem([HWND] uint hwnd, IntPtr hitem)
        {
            IntPtr Result = TreeView_Select(hwnd, hitem, TVGN_CARET);
            return Result;
        }

        public static IntPtr TreeView_SelectDropTarget([HWND] uint hwnd, IntPtr hitem)
        {
            IntPtr Result = TreeView_Select(hwnd, hitem, TVGN_DROPHILITE);
            return Result;
        }

        public static IntPtr TreeView_SelectSetFirstVisible([HWND] uint hwnd, IntPtr hitem)
        {
            IntPtr Result = TreeView_Select(hwnd, hitem, TVGN_FIRSTVISIBLE);
            return Result;
        }

        /// <summary>
        /// Same boxing round trip as ListView_GetItem: the caller sets the item handle and mask,
        /// and the control fills the requested fields in the copy returned to pitem.
        /// </summary>
        public static LongBool TreeView_GetItem([HWND] uint hwnd, ref tagTVITEM pitem)
        {
            LongBool Result;
            int tempVar;
            int tempVar2;
            if (Marshal.SystemDefaultCharSize == 1)
            {
                uint tempVar3 = hwnd;
                int tempVar4 = TVM_GETITEM;
                int tempVar5 = 0;
                object tempVar6 = pitem;
                tempVar = Elrevia.Vcl.Messages.Unit.SendGetStructMessage(tempVar3, (uint) tempVar4, tempVar5, ref tempVar6, true);
                pitem = (tagTVITEM) tempVar6;
                Result = (LongBool) (-((tempVar) != 0 ? 1 : 0));
            }
            else
            {
                uint tempVar7 = hwnd;
                int tempVar8 = TVM_GETITEMW;
                int tempVar9 = 0;
                object tempVar10 = pitem;
                tempVar2 = Elrevia.Vcl.Messages.Unit.SendGetStructMessage(tempVar7, (uint) tempVar8, tempVar9, ref tempVar10, true);
                pitem = (tagTVITEM) tempVar10;
                Result = (LongBool) (-((tempVar2) != 0 ? 1 : 0));
            }

            return Result;
        }

        /// <summary>
        /// Sends a copy of pitem with the ANSI or wide message; a nonzero reply becomes -1.
        /// </summary>
        public static LongBool TreeView_SetItem([HWND] uint hwnd, [In] tagTVITEM pitem)
        {
            LongBool Result;
            if (Marshal.SystemDefaultCharSize == 1)
                Result = (LongBool) (-((Elrevia.Vcl.Messages.Unit.SendStructMessage(hwnd, TVM_SETITEM, 0, pitem)) != 0 ? 1 : 0));
            else
                Result = (LongBool) (-((Elrevia.Vcl.Messages.Unit.SendStructMessage(hwnd, TVM_SETITEMW, 0, pitem)) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// Starts editing hitem's label and returns the edit control's handle, or zero. The item
        /// goes in lParam and wParam is 0.
        /// </summary>
        [return: HWND]
        public static uint TreeView_EditLabel([HWND] uint hwnd, IntPtr hitem)
        {
            uint Result;
            if (Marshal.SystemDefaultCharSize == 1)
                Result = (uint) Elrevia.Vcl.Windows.Unit.SendMessage(hwnd, TVM_EDITLABEL, 0, (int) hitem);
            else
                Result = (uint) Elrevia.Vcl.Windows.Unit.SendMessage(hwnd, TVM_EDITLABELW, 0, (int) hitem);
            return Result;
        }

        [return: HWND]
        public static uint TreeView_GetEditControl([HWND] uint hwnd)
        {
            uint Result = (uint) Elrevia.Vcl.Windows.Unit.SendMessage(hwnd, TVM_GETEDITCONTROL, 0, 0);
            return Result;
        }

        /// <summary>
        /// The caller fills lpht's point. The hit item's handle comes back as the result, widened
        /// to IntPtr, and the hit flags are written into lpht.
        /// </summary>
        public static IntPtr TreeView_HitTest([HWND] uint hwnd, ref tagTVHITTESTINFO lpht)
        {
            uint tempVar = hwnd;
            int tempVar2 = TVM_HITTEST;
            int tempVar3 = 0;
            int tempVar4;
            object tempVar5 = lpht;
            tempVar4 = Elrevia.Vcl.Messages.Unit.SendGetStructMessage(tempVar, (uint) tempVar2, tempVar3, ref tempVar5, true);
            lpht = (tagTVHITTESTINFO) tempVar5;
            IntPtr Result = (IntPtr) tempVar4;
            return Result;
        }

        /// <summary>
        /// Returns a new drag image-list handle for hitem as int, which the caller destroys with
        /// ImageList_Destroy.
        /// </summary>
        public static int TreeView_CreateDragImage([HWND] uint hwnd, IntPtr hitem)
        {
            int Result = Elrevia.Vcl.Windows.Unit.SendMessage(hwnd, TVM_CREATEDRAGIMAGE, 0, (int) hitem);
            return Result;
        }

        public static LongBool TreeView_EnsureVisible([HWND] uint hwnd, IntPtr hitem)
        {
            LongBool Result = (LongBool) (-((Elrevia.Vcl.Windows.Unit.SendMessage(hwnd, TVM_ENSUREVISIBLE, 0, (int) hitem)) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// recurse travels in wParam and psort is copied to native memory for the call; a nonzero
        /// reply becomes -1.
        /// </summary>
        public static LongBool TreeView_SortChildrenCB([HWND] uint hwnd, [In] tagTVSORTCB psort, int recurse)
        {
            LongBool Result = (LongBool) (-((Elrevia.Vcl.Messages.Unit.SendStructMessage(hwnd, TVM_SORTCHILDRENCB, recurse, psort)) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// fCancel in wParam decides whether the edit is discarded (true) or saved (false).
        /// </summary>
        public static LongBool TreeView_EndEditLabelNow([HWND] uint hwnd, LongBool fCancel)
        {
            LongBool Result = (LongBool) (-((Elrevia.Vcl.Windows.Unit.SendMessage(hwnd, TVM_ENDEDITLABELNOW, (int) fCancel, 0)) != 0 ? 1 : 0));
            return Result;
        }

        /// <summary>
        /// Returns the previous background color; the cast from the int reply keeps its bits.
        /// </summary>
        public static uint TreeView_SetBkColor([HWND] uint hwnd, uint clr)
        {
            uint Result = (uint) Elrevia.Vcl.Windows.Unit.SendMessage(hwnd, TVM_SETBKCOLOR, 0, (int) clr);
            return Result;
        }

        public static uint TreeView_SetTextColor([HWND] uint hwnd, uint clr)
        {
            uint Result = (uint) Elrevia.Vcl.Windows.Unit.SendMessage(hwnd, TVM_SETTEXTCOLOR, 0, (int) clr);
            return Result;
        }

        /// <summary>
        /// Called last by the static constructor; its body is empty, so it adds no setup of its
        /// own.
        /// </summary>
        public static void Initialization()
        {
        }
    }
}
