/*
 * Keeps the application's screen-wide state: the registered forms and data modules, the display
 * monitors, cursor handles keyed by integer index, the icon, menu and hint fonts, the installed
 * IME keyboard layouts, and the active form and control. The constructor attaches this object's
 * data-module add and remove methods to callbacks in Classes.Unit, loads the built-in cursors,
 * enumerates monitors and reads the system fonts. Dispose releases all of this and detaches the
 * callbacks. AlignForms places parentless aligned forms by shrinking one shared rectangle, one
 * alignment kind at a time. The font and IME lists are built on first read and cached; the
 * remaining component and class members forward to the shared helper classes.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Text;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.Forms
{
    public partial class TScreen : Component, IDisposable, IComponentVirtuals, IPersistentVirtuals
    {
        /// <summary>
        /// Font family names, built on the first read through GetFonts and cached; null before that
        /// and again after ResetFonts.
        /// </summary>
        internal TStrings FFonts;
        /// <summary>
        /// IME names built once by GetImes; each entry's attached object is the keyboard layout
        /// value it came from.
        /// </summary>
        internal TStrings FImes;
        /// <summary>
        /// Filled only while GetImes builds FImes: the text of the IME whose layout equals
        /// FDefaultKbLayout, otherwise empty.
        /// </summary>
        internal string FDefaultIme;
        /// <summary>
        /// Captured once in the constructor and never refreshed, so later layout switches are not
        /// reflected here.
        /// </summary>
        internal uint FDefaultKbLayout;
        /// <summary>
        /// Read once from the screen device context in the constructor.
        /// </summary>
        internal int FPixelsPerInch;
        /// <summary>
        /// Last value accepted by SetCursor; SetCursor compares against it to skip unchanged
        /// values.
        /// </summary>
        internal TCursor FCursor;
        /// <summary>
        /// Incremented by SetCursor on every call except when the default-cursor hit-test path
        /// returns early.
        /// </summary>
        internal int FCursorCount;
        /// <summary>
        /// Holds only TForm instances; every entry here is also in FCustomForms, which holds every
        /// registered form.
        /// </summary>
        internal TList FForms;
        internal TList FCustomForms;
        internal TList FDataModules;
        /// <summary>
        /// Owns its TMonitor objects, which ClearMonitors and Dispose free one by one; while it is
        /// empty, GetMonitorCount reports the system metric instead.
        /// </summary>
        internal TList FMonitors;
        /// <summary>
        /// Head holder of a singly linked list of index-to-handle records plus the default cursor;
        /// InsertCursor adds at the head, so the newest record for an index is found first.
        /// </summary>
        internal TCursorInfo FCursorList;
        internal TWinControl FActiveControl;
        internal TCustomForm FActiveCustomForm;
        internal TForm FActiveForm;
        internal TWinControl FLastActiveControl;
        internal TCustomForm FLastActiveCustomForm;
        internal TCustomForm FFocusedForm;
        internal TList FSaveFocusedList;
        internal TFont FHintFont;
        internal TFont FIconFont;
        internal TFont FMenuFont;
        /// <summary>
        /// Nesting depth of DisableAlign calls; EnableAlign realigns only when it comes back to
        /// zero.
        /// </summary>
        internal ushort FAlignLevel;
        /// <summary>
        /// Only the csAlignmentNeeded flag is read here, by EnableAlign.
        /// </summary>
        internal TControlState FControlState;
        internal TNotifyEvent FOnActiveControlChange;
        internal TNotifyEvent FOnActiveFormChange;
        /// <summary>
        /// Set at the end of Dispose so a second Dispose call does nothing.
        /// </summary>
        protected internal bool Disposed_;

        /// <summary>
        /// Forces Unit's type initializer to run before any TScreen member is used, so the
        /// Unit-level state this class reads, such as Unit.Application and Unit.Screen, is set up
        /// first.
        /// </summary>
        static TScreen()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// Ordering test for AlignByKind: true when C1 belongs nearer the edge than C2. Top and
        /// left compare the leading edge (Top 10 comes before Top 30); bottom and right compare the
        /// trailing edge, so the form reaching furthest down or right comes first. Every other
        /// alignment, alClient included, returns false, so such forms keep their list order. The
        /// comparisons are strict, so equal coordinates are never "before".
        /// </summary>
        private static bool IsBefore(TCustomForm C1, TCustomForm C2, TAlign AAlign)
        {
            bool Result = false;
            switch (AAlign)
            {
                case TAlign.alTop:
                    Result = C1.Top < C2.Top;
                    break;
                case TAlign.alBottom:
                    Result = C1.Top + C1.Height > C2.Top + C2.Height;
                    break;
                case TAlign.alLeft:
                    Result = C1.Left < C2.Left;
                    break;
                case TAlign.alRight:
                    Result = C1.Left + C1.Width > C2.Left + C2.Width;
                    break;
            }
            return Result;
        }

        /// <summary>
        /// Places one form against one side of Rect and moves that side inward by the form's size,
        /// so the next form stacks inside. Rect is passed by reference and the caller sees the
        /// shrunken area. Example: Rect (0,0,1000,800), an alTop form of Height 100 gets
        /// SetBounds(0,0,1000,100) and Rect.Top becomes 100.
        /// </summary>
        private static void PositionForm([In] ref TRect Rect, TCustomForm Form, TAlign AAlign)
        {
            // Side-aligned forms keep their own width and top or bottom forms keep their own
            // height; a negative rectangle extent also falls back to the form's size, while
            // alClient uses both rectangle extents.
            int w = Rect.Right - Rect.Left;
            if (w < 0 || AAlign == TAlign.alLeft || AAlign == TAlign.alRight)
                w = Form.Width;
            int h = Rect.Bottom - Rect.Top;
            if (h < 0 || AAlign == TAlign.alTop || AAlign == TAlign.alBottom)
                h = Form.Height;

            int x;
            int y;
            // A maximized top-aligned form keeps its current position, and its width is taken from
            // system metric 61 rather than from the rectangle.
            if (AAlign == TAlign.alTop && Form.WindowState == TWindowState.wsMaximized)
            {
                x = Form.Left;
                y = Form.Top;
                w = MultiMon.Unit.GetSystemMetrics(61);
            }
            else
            {
                x = Rect.Left;
                y = Rect.Top;
            }
            // Bottom and right forms are placed at the new inner edge after it moves: Rect.Bottom
            // 800 and h 100 give Rect.Bottom 700 and y 700.
            switch (AAlign)
            {
                case TAlign.alTop:
                    Rect.Top = Rect.Top + h;
                    break;
                case TAlign.alBottom:
                    Rect.Bottom = Rect.Bottom - h;
                    y = Rect.Bottom;
                    break;
                case TAlign.alLeft:
                    Rect.Left = Rect.Left + w;
                    break;
                case TAlign.alRight:
                    Rect.Right = Rect.Right - w;
                    x = Rect.Right;
                    break;
            }
            Form.SetBounds(x, y, w, h);
            if (Form.WindowState == TWindowState.wsMaximized)
            {
                w = w - x;
                h = h - y;
            }
            // SetBounds can leave the form at a size other than the one requested, so the consumed
            // strip is corrected by the difference. Example: alTop asked for h 100 but the form is
            // 80 high, so Rect.Top goes from 100 back to 80. For alClient both right and bottom
            // are corrected.
            if (Form.Width != w || Form.Height != h)
            {
                switch (AAlign)
                {
                    case TAlign.alNone:
                        break;
                    case TAlign.alTop:
                        Rect.Top = Rect.Top - (h - Form.Height);
                        break;
                    case TAlign.alBottom:
                        Rect.Bottom = Rect.Bottom + (h - Form.Height);
                        break;
                    case TAlign.alLeft:
                        Rect.Left = Rect.Left - (w - Form.Width);
                        break;
                    case TAlign.alRight:
                        Rect.Right = Rect.Right + (w - Form.Width);
                        break;
                    case TAlign.alClient:
                        Rect.Right = Rect.Right + (w - Form.Width);
                        Rect.Bottom = Rect.Bottom + (h - Form.Height);
                        break;
                }
            }
        }

        /// <summary>
        /// Builds the list of forms for one alignment kind and places them in order on the shared
        /// Rect. The list is reused across kinds, so it is cleared first. A form qualifies only if
        /// it has no parent, is not being designed, is visible, is not minimized and has exactly
        /// this Align value. AForm is seeded first when it qualifies and is skipped in the scan, so
        /// it is never listed twice.
        /// </summary>
        private static void AlignByKind([In] ref TRect Rect, [In] TScreen Self, [In] ref AlignListState Context, TAlign AAlign)
        {
            Context.AlignList.Clear();
            if (Context.AForm != null && Context.AForm.Parent == null && (TComponentHelper.get_ComponentState(Context.AForm) & TComponentState.csDesigning) == 0 && Context.AForm.Visible && Context.AForm.Align == AAlign && Context.AForm.WindowState != TWindowState.wsMinimized)
                Context.AlignList.Add(Context.AForm);
            int FormLast = Self.CustomFormCount - 1;
            for (int i = 0; i <= FormLast; i++)
            {
                TCustomForm C = Self[i];
                if (C.Parent == null && C.Align == AAlign && (TComponentHelper.get_ComponentState(C) & TComponentState.csDesigning) == 0 && C.Visible && C.WindowState != TWindowState.wsMinimized && !object.Equals(C, Context.AForm))
                {
                    int j = 0;
                    // Insertion sort: C goes in front of the first entry it is before by IsBefore,
                    // otherwise at the end. Example for alTop with Tops 30, 10, 20 in screen
                    // order: [30], then [10,30], then [10,20,30]. Because IsBefore is strict, a
                    // form with the same coordinate as the seeded AForm lands after it.
                    while (!(j >= Context.AlignList.Count || IsBefore(C, Context.AlignList[j] as TCustomForm, AAlign)))
                        j = j + 1;
                    Context.AlignList.Insert(j, C);
                }
            }
            int ListLast = Context.AlignList.Count - 1;
            // Order matters: each PositionForm call shrinks Rect before the next form is placed.
            for (int i = 0; i <= ListLast; i++)
            {
                PositionForm(ref Rect, Context.AlignList[i] as TCustomForm, AAlign);
            }
        }

        /// <summary>
        /// Returns at the first eligible form with any alignment other than alNone; it uses the
        /// same visibility, parent, design and minimized tests as AlignByKind. AlignForms uses it
        /// to skip building a list when nothing needs aligning.
        /// </summary>
        private static bool HasAlignedForms([In] TScreen Self)
        {
            for (int i = Self.CustomFormCount - 1; i >= 0; i--)
            {
                TCustomForm Form = Self[i];
                if (Form.Parent == null && (TComponentHelper.get_ComponentState(Form) & TComponentState.csDesigning) == 0 && Form.Align != TAlign.alNone && Form.Visible && Form.WindowState != TWindowState.wsMinimized)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Lays out aligned forms kind by kind. Top and bottom go first and take the full width;
        /// left and right then fill the height left between them; client forms get whatever
        /// remains. On return, Rect holds the unused area.
        /// </summary>
        internal void AlignForms(TCustomForm AForm, ref TRect Rect)
        {
            AlignListState Context = default(AlignListState);
            Context.AForm = AForm;
            if (HasAlignedForms(this))
            {
                Context.AlignList = new TList();
                try
                {
                    AlignByKind(ref Rect, this, ref Context, TAlign.alTop);
                    AlignByKind(ref Rect, this, ref Context, TAlign.alBottom);
                    AlignByKind(ref Rect, this, ref Context, TAlign.alLeft);
                    AlignByKind(ref Rect, this, ref Context, TAlign.alRight);
                    AlignByKind(ref Rect, this, ref Context, TAlign.alClient);
                }
                finally
                {
                    // Runs even when a SetBounds call throws, so the temporary list is always
                    // freed.
                    Context.AlignList.Free();
                }
            }
        }

        /// <summary>
        /// Reached through the Classes.Unit.AddDataModule callback set up in the constructor; no
        /// duplicate check is made.
        /// </summary>
        internal void AddDataModule(TDataModule DataModule)
        {
            FDataModules.Add(DataModule);
        }

        /// <summary>
        /// Every form joins FCustomForms; only TForm instances also join FForms, and only they
        /// cause the application to update its visibility.
        /// </summary>
        internal void AddForm(TCustomForm AForm)
        {
            FCustomForms.Add(AForm);
            if (AForm is TForm)
            {
                FForms.Add(AForm);
                Unit.Application.UpdateVisible();
            }
        }

        /// <summary>
        /// Frees each TMonitor object before emptying the list, since the list itself does not free
        /// its items.
        /// </summary>
        internal void ClearMonitors()
        {
            int Last = FMonitors.Count - 1;
            for (int i = 0; i <= Last; i++)
            {
                TMonitor Monitor = FMonitors[i] as TMonitor;
                Monitor.Free();
            }
            Unit.Screen.FMonitors.Clear();
        }

        /// <summary>
        /// Loads the default cursor with system id 32512, then one cursor for each built-in index
        /// from -22 to -2. Indices -17 to -12 and -21 load from this module's instance and the rest
        /// from the system. CursorMap is indexed by i - -22, so -22 reads CursorMap[0] and -2 reads
        /// CursorMap[20]. Because InsertCursor prepends, -2 ends up at the head of the list.
        /// </summary>
        internal void CreateCursors()
        {
            FCursorList = new TCursorInfo();
            FCursorList.FDefaultCursor = Windows.Unit.LoadCursor(0, 32512);
            for (int i = -22; i <= -2; i++)
            {
                int hInst;
                if ((i >= -17 && i <= -12) || (i == -21))
                    hInst = WinUtils.Unit.HInstance();
                else
                    hInst = 0;
                InsertCursor(i, Windows.Unit.LoadCursor(hInst, TCursorMapConst.CursorMap[i - -22]));
            }
        }

        /// <summary>
        /// Walks the list keeping the previous record in LP so a match can be unlinked. A match at
        /// the head (LP still null) moves the head pointer instead. The handle is destroyed before
        /// unlinking; an index that is not found leaves the list untouched.
        /// </summary>
        internal void DeleteCursor(int Index)
        {
            if (FCursorList != null)
            {
                TCursorRec P = FCursorList.FList;
                TCursorRec LP = null;
                while (P != null && P.Index != Index)
                {
                    LP = P;
                    P = P.Next;
                }
                if (P != null)
                {
                    Windows.Unit.DestroyCursor(P.Handle);
                    if (LP == null)
                        FCursorList.FList = P.Next;
                    else
                        LP.Next = P.Next;
                }
            }
        }

        /// <summary>
        /// Destroys handles only for the module-loaded built-in indices (-17 to -12 and -21) and
        /// for positive indices added by callers; the system-loaded ones are only dropped with the
        /// list. The default cursor is then compared with a fresh system load: if it differs, it
        /// was replaced through Cursors[0], so that replacement is destroyed. Afterwards
        /// FCursorList is null and GetCursors returns 0.
        /// </summary>
        internal void DestroyCursors()
        {
            if (FCursorList != null)
            {
                TCursorRec P = FCursorList.FList;
                while (P != null)
                {
                    if ((P.Index >= -17 && P.Index <= -12) || (P.Index == -21) || P.Index > 0)
                        Windows.Unit.DestroyCursor(P.Handle);
                    TCursorRec Q = P.Next;
                    P = Q;
                }
                FCursorList.FList = null;
                uint NewDefaultCursor = Windows.Unit.LoadCursor(0, 32512);
                if (NewDefaultCursor != FCursorList.FDefaultCursor)
                {
                    Windows.Unit.DestroyCursor(FCursorList.FDefaultCursor);
                    FCursorList.FDefaultCursor = NewDefaultCursor;
                }
                FCursorList = null;
            }
        }

        /// <summary>
        /// Linear search of the cached monitor list by handle; returns null when the list has no
        /// monitor with that handle.
        /// </summary>
        internal TMonitor FindMonitor([MultiMon.HMONITOR] int Handle)
        {
            TMonitor Result = null;
            int Last = MonitorCount - 1;
            for (int i = 0; i <= Last; i++)
            {
                if (get_Monitors(i).Handle == Handle)
                {
                    Result = get_Monitors(i);
                    break;
                }
            }
            return Result;
        }

        /// <summary>
        /// Shared OnChange handler for all three fonts. It first sends message 45109 to every form.
        /// When the hint font changed and hints are on, ShowHint is switched off and back on so
        /// hints pick up the new font.
        /// </summary>
        internal void IconFontChanged(object Sender)
        {
            Unit.Application.NotifyForms(45109);
            if (object.Equals(Sender, FHintFont) && Unit.Application != null && Unit.Application.ShowHint)
            {
                Unit.Application.ShowHint = false;
                Unit.Application.ShowHint = true;
            }
        }

        internal int GetCustomFormCount()
        {
            return FCustomForms.Count;
        }

        internal TCustomForm GetCustomForms(int Index)
        {
            return FCustomForms[Index] as TCustomForm;
        }

        /// <summary>
        /// Returns 0 when there is no cursor list or the index is -1. Otherwise it scans from the
        /// head and returns the first match. An index that was never set falls back to the default
        /// cursor, so asking for index 5 with nothing stored under 5 gives the default handle.
        /// </summary>
        [return: HICON]
        internal uint GetCursors(int Index)
        {
            uint Result = 0;
            if (FCursorList != null && Index != -1)
            {
                TCursorRec List = FCursorList.FList;
                while (List != null && List.Index != Index)
                    List = List.Next;
                if (List == null)
                    Result = FCursorList.FDefaultCursor;
                else
                    Result = List.Handle;
            }
            return Result;
        }

        internal TDataModule GetDataModule(int Index)
        {
            return FDataModules[Index] as TDataModule;
        }

        internal int GetDataModuleCount()
        {
            return FDataModules.Count;
        }

        /// <summary>
        /// Calls GetImes first because FDefaultIme is only filled while the IME list is being
        /// built.
        /// </summary>
        internal string GetDefaultIME()
        {
            GetImes();
            return FDefaultIme;
        }

        /// <summary>
        /// Like the other desktop and screen metrics, this is read from the system on every call
        /// and never cached.
        /// </summary>
        internal int GetDesktopTop()
        {
            return MultiMon.Unit.GetSystemMetrics(77);
        }

        internal int GetDesktopLeft()
        {
            return MultiMon.Unit.GetSystemMetrics(76);
        }

        internal int GetDesktopHeight()
        {
            return MultiMon.Unit.GetSystemMetrics(79);
        }

        internal int GetDesktopWidth()
        {
            return MultiMon.Unit.GetSystemMetrics(78);
        }

        /// <summary>
        /// Combines the four desktop metrics, each read afresh, into one rectangle from origin and
        /// size.
        /// </summary>
        internal TRect GetDesktopRect()
        {
            return Types.Unit.Bounds(DesktopLeft, DesktopTop, DesktopWidth, DesktopHeight);
        }

        /// <summary>
        /// Queried again on every call; the call's return value is ignored, and Result starts
        /// zeroed.
        /// </summary>
        internal TRect GetWorkAreaRect()
        {
            TRect Result = new TRect();
            Windows.Unit.SystemParametersInfo(48, 0, ref Result, 0);
            return Result;
        }

        /// <summary>
        /// Takes one snapshot so that both edges come from the same query.
        /// </summary>
        internal int GetWorkAreaHeight()
        {
            TRect R = WorkAreaRect;
            return R.Bottom - R.Top;
        }

        internal int GetWorkAreaLeft()
        {
            return WorkAreaRect.Left;
        }

        internal int GetWorkAreaTop()
        {
            return WorkAreaRect.Top;
        }

        internal int GetWorkAreaWidth()
        {
            TRect R = WorkAreaRect;
            return R.Right - R.Left;
        }

        /// <summary>
        /// Builds the IME list once and then returns the cached list. Up to 64 installed keyboard
        /// layouts are fetched, so any beyond 64 are not seen. For each layout that is an IME, the
        /// registry key named after the layout as eight hex digits (layout 0x1A2B gives 00001A2B)
        /// is opened and its "layout text" value is read. Layouts whose key or value cannot be read
        /// are skipped without error.
        /// </summary>
        internal TStrings GetImes()
        {
            int i;
            StringBuilder Buffer;
            int Size, Count;
            uint[] KbList = new uint[64];
            if (FImes == null)
            {
                FImes = new TStringList();
                FDefaultIme = "";
                Count = (int)Windows.Unit.GetKeyboardLayoutList(64, KbList);
                for (i = 0; i <= Count - 1; i++)
                {
                    if (Controls.Unit.Imm32IsIME(KbList[i]))
                    {
                        uint SubKey;
                        if (Windows.Unit.RegOpenKeyEx(0x80000002u, SysUtils.Unit.Format("System\\CurrentControlSet\\Control\\Keyboard Layouts\\%.8x", new object[] { KbList[i] }), 0, 131097, out SubKey) == 0)
                        {
                            try
                            {
                                Buffer = new StringBuilder(256);
                                Size = Buffer.Capacity;
                                // Size starts at the buffer capacity of 256 and is passed by
                                // reference to the registry read.
                                if (Windows.Unit.RegQueryValueEx(SubKey, "layout text", IntPtr.Zero, IntPtr.Zero, Buffer, ref Size) == 0)
                                {
                                    FImes.AddObject(Buffer.ToString(), KbList[i]);
                                    // A layout equal to the one captured at construction becomes
                                    // the default IME name.
                                    if (KbList[i] == FDefaultKbLayout)
                                        FDefaultIme = Buffer.ToString();
                                }
                            }
                            finally
                            {
                                // Closes the key even if reading or adding throws.
                                Windows.Unit.RegCloseKey(SubKey);
                            }
                        }
                    }
                }
                (FImes as TStringList).Duplicates = TDuplicates.dupIgnore;
                (FImes as TStringList).Sorted = true;
            }
            return FImes;
        }

        internal int GetHeight()
        {
            return MultiMon.Unit.GetSystemMetrics(1);
        }

        internal TMonitor GetMonitor(int Index)
        {
            return FMonitors[Index] as TMonitor;
        }

        /// <summary>
        /// Reports the system's monitor count while the cached list is empty, otherwise the cached
        /// count.
        /// </summary>
        internal int GetMonitorCount()
        {
            if (FMonitors.Count == 0)
                return MultiMon.Unit.GetSystemMetrics(80);
            else
                return FMonitors.Count;
        }

        /// <summary>
        /// Refreshes the cache by freeing the current monitors and enumerating them again.
        /// </summary>
        internal void GetMonitors()
        {
            ClearMonitors();
            MultiMon.Unit.EnumDisplayMonitors(0, IntPtr.Zero, new TMonitorEnumerator(Unit.Screen.FMonitors).FEnumProc, 0);
        }

        /// <summary>
        /// Enumerated once, then cached until ResetFonts. "Default" is added first, followed by the
        /// font families for character set 1 from the screen device context. Sorting happens
        /// afterwards, so "Default" ends up in alphabetical position and not first. The device
        /// context is released even if enumeration throws.
        /// </summary>
        internal TStrings GetFonts()
        {
            uint DC;
            tagLOGFONT Font = default(tagLOGFONT);
            if (FFonts == null)
            {
                FFonts = new TStringList();
                DC = Windows.Unit.GetDC(0);
                try
                {
                    FFonts.Add("Default");
                    Font.lfCharSet = 1;
                    Windows.Unit.EnumFontFamiliesEx(DC, ref Font, new TFontEnumerator(FFonts).FEnumProc, 0, 0);
                    (FFonts as TStringList).Sorted = true;
                }
                finally
                {
                    Windows.Unit.ReleaseDC(0, DC);
                }
            }
            return FFonts;
        }

        internal TForm GetForm(int Index)
        {
            return FForms[Index] as TForm;
        }

        internal int GetFormCount()
        {
            return FForms.Count;
        }

        /// <summary>
        /// Reloads the icon, hint and menu fonts from system settings. ShowHint is saved and turned
        /// off while the fonts are swapped, then restored in finally even if a step throws.
        /// </summary>
        internal void GetMetricSettings()
        {
            bool SaveShowHint = false;
            if (Unit.Application != null)
                SaveShowHint = Unit.Application.ShowHint;
            tagLOGFONT LogFont = default(tagLOGFONT);
            tagNONCLIENTMETRICS NCMetrics = default(tagNONCLIENTMETRICS);
            try
            {
                if (Unit.Application != null)
                    Unit.Application.ShowHint = false;
                // On success the icon font comes from the returned LOGFONT; otherwise stock object
                // 13 is used.
                if ((int)Windows.Unit.SystemParametersInfo(31, (uint)Marshal.SizeOf(LogFont.GetType()), ref LogFont, 0) != 0)
                    FIconFont.Handle = Windows.Unit.CreateFontIndirect(ref LogFont);
                else
                    FIconFont.Handle = Windows.Unit.GetStockObject(13);
                // Uses the status and menu fonts from the non-client metrics; if they cannot be
                // read, the hint font only gets size 8 and the menu font falls back to stock
                // object 13.
                if (Unit.GetNonClientMetrics(ref NCMetrics))
                {
                    FHintFont.Handle = Windows.Unit.CreateFontIndirect(ref NCMetrics.lfStatusFont);
                    FMenuFont.Handle = Windows.Unit.CreateFontIndirect(ref NCMetrics.lfMenuFont);
                }
                else
                {
                    FHintFont.Size = 8;
                    FMenuFont.Handle = Windows.Unit.GetStockObject(13);
                }
                // Both colours are set on every call, whichever branch supplied the fonts.
                FHintFont.Color = (TColor)(-16777193);
                FMenuFont.Color = (TColor)(-16777209);
            }
            finally
            {
                if (Unit.Application != null)
                    Unit.Application.ShowHint = SaveShowHint;
            }
        }

        internal int GetWidth()
        {
            return MultiMon.Unit.GetSystemMetrics(0);
        }

        /// <summary>
        /// Prepends without removing any existing record for the same index, so the newer handle
        /// shadows the older one on lookup. Callers that replace a cursor go through SetCursors,
        /// which deletes first.
        /// </summary>
        internal void InsertCursor(int Index, [HICON] uint Handle)
        {
            if (FCursorList == null)
                FCursorList = new TCursorInfo();
            TCursorRec Rec = new TCursorRec();
            Rec.Next = FCursorList.FList;
            Rec.Index = Index;
            Rec.Handle = Handle;
            FCursorList.FList = Rec;
        }

        internal void RemoveDataModule(TDataModule DataModule)
        {
            FDataModules.Remove(DataModule);
        }

        /// <summary>
        /// Removes the form from both lists. Once no custom forms remain, the application's hint
        /// window, if there is one, has its handle released.
        /// </summary>
        internal void RemoveForm(TCustomForm AForm)
        {
            FCustomForms.Remove(AForm);
            FForms.Remove(AForm);
            Unit.Application.UpdateVisible();
            if (FCustomForms.Count == 0 && Unit.Application.FHintWindow != null)
                Unit.Application.FHintWindow.ReleaseHandle();
        }

        /// <summary>
        /// Index 0 replaces the default cursor, and a zero handle reloads the system default. Index
        /// -1 is ignored. Any other index first has its existing record deleted, which destroys
        /// that handle. A non-zero handle is then inserted, while a zero handle leaves the index
        /// unset, so lookups fall back to the default cursor.
        /// </summary>
        internal void SetCursors(int Index, [HICON] uint Handle)
        {
            if (FCursorList == null)
                FCursorList = new TCursorInfo();
            if (Index == 0)
            {
                if (Handle == 0)
                    FCursorList.FDefaultCursor = Windows.Unit.LoadCursor(0, 32512);
                else
                    FCursorList.FDefaultCursor = Handle;
            }
            else if (Index != -1)
            {
                DeleteCursor(Index);
                if (Handle != 0)
                    InsertCursor(Index, Handle);
            }
        }

        /// <summary>
        /// Does nothing when the value is unchanged. For value 0, if the window under the mouse
        /// belongs to this thread, the window is asked for its hit-test code (message 132), and
        /// then message 32 is sent with that code in the low word and 512 in the high word so the
        /// window picks its own cursor. That path returns early and skips the counter; every other
        /// call sets the cursor from the handle table.
        /// </summary>
        internal void SetCursor(TCursor Value)
        {
            if (Value != Cursor)
            {
                FCursor = Value;
                if ((short)Value == 0)
                {
                    TPoint PT;
                    Windows.Unit.GetCursorPos(out PT);
                    uint W = Windows.Unit.WindowFromPoint(PT);
                    if (W != 0 && Windows.Unit.GetWindowThreadProcessId(W, IntPtr.Zero) == Windows.Unit.GetCurrentThreadId())
                    {
                        int Hit = Unit.SendMessage(W, 132, 0, WinUtils.Unit.PointToLParam(PT));
                        Unit.SendMessage(W, 32, (int)W, Windows.Unit.MakeLong((ushort)Hit, 512));
                        return;
                    }
                }
                Windows.Unit.SetCursor(get_Cursors((short)Value));
            }
            FCursorCount += 1;
        }

        internal void SetHintFont(TFont Value)
        {
            FHintFont.Assign(Value);
        }

        internal void SetIconFont(TFont Value)
        {
            FIconFont.Assign(Value);
        }

        internal void SetMenuFont(TFont Value)
        {
            FMenuFont.Assign(Value);
        }

        /// <summary>
        /// Fires each change event only when its value differs from the last one seen, and the form
        /// event comes before the control event.
        /// </summary>
        internal void UpdateLastActive()
        {
            if (!object.Equals(FLastActiveCustomForm, FActiveCustomForm))
            {
                FLastActiveCustomForm = FActiveCustomForm;
                if (FOnActiveFormChange != null)
                    FOnActiveFormChange(this);
            }
            if (!object.Equals(FLastActiveControl, FActiveControl))
            {
                FLastActiveControl = FActiveControl;
                if (FOnActiveControlChange != null)
                    FOnActiveControlChange(this);
            }
        }

        /// <summary>
        /// Looks for the primary monitor in the cached list first. If none is flagged, the list is
        /// enumerated again and searched once more. Returns null if there is still no primary
        /// monitor.
        /// </summary>
        internal TMonitor GetPrimaryMonitor()
        {
            int i;
            TMonitor ScreenMonitor = null;
            int Last = MonitorCount - 1;
            for (i = 0; i <= Last; i++)
            {
                if (get_Monitors(i).Primary)
                {
                    return get_Monitors(i);
                }
            }
            GetMonitors();
            Last = MonitorCount - 1;
            for (i = 0; i <= Last; i++)
            {
                if (get_Monitors(i).Primary)
                {
                    ScreenMonitor = get_Monitors(i);
                    break;
                }
            }
            return ScreenMonitor;
        }

        /// <summary>
        /// Setup order matters. The data-module callbacks are attached so modules created elsewhere
        /// register here, and the lists exist before monitor enumeration fills FMonitors. The fonts
        /// are loaded by GetMetricSettings before their OnChange handlers are attached, so the
        /// first load does not fire IconFontChanged.
        /// </summary>
        public TScreen(Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
            Classes.Unit.AddDataModule = AddDataModule;
            Classes.Unit.RemoveDataModule = RemoveDataModule;
            CreateCursors();
            FDefaultKbLayout = Windows.Unit.GetKeyboardLayout(0);
            FForms = new TList();
            FCustomForms = new TList();
            FDataModules = new TList();
            FMonitors = new TList();
            FSaveFocusedList = new TList();
            uint DC = Windows.Unit.GetDC(0);
            FPixelsPerInch = Windows.Unit.GetDeviceCaps(DC, 90);
            Windows.Unit.ReleaseDC(0, DC);
            MultiMon.Unit.EnumDisplayMonitors(0, IntPtr.Zero, new TMonitorEnumerator(FMonitors).FEnumProc, 0);
            FIconFont = new TFont();
            FMenuFont = new TFont();
            FHintFont = new TFont();
            GetMetricSettings();
            FIconFont.set_OnChange(new TNotifyEvent(IconFontChanged));
            FMenuFont.set_OnChange(new TNotifyEvent(IconFontChanged));
            FHintFont.set_OnChange(new TNotifyEvent(IconFontChanged));
        }

        /// <summary>
        /// Runs once, guarded by Disposed_. Each FreeAndNil goes through an object-typed local
        /// because it takes a ref object; the cast writes the resulting value back into the typed
        /// field. Monitor objects are freed before their list. Cursors are destroyed last, and the
        /// callbacks are cleared so later data modules are no longer routed to this screen.
        /// </summary>
        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                object HintFontObj = FHintFont;
                SysUtils.Unit.FreeAndNil(ref HintFontObj);
                FHintFont = HintFontObj as TFont;
                object MenuFontObj = FMenuFont;
                SysUtils.Unit.FreeAndNil(ref MenuFontObj);
                FMenuFont = MenuFontObj as TFont;
                object IconFontObj = FIconFont;
                SysUtils.Unit.FreeAndNil(ref IconFontObj);
                FIconFont = IconFontObj as TFont;
                object DataModulesObj = FDataModules;
                SysUtils.Unit.FreeAndNil(ref DataModulesObj);
                FDataModules = DataModulesObj as TList;
                object CustomFormsObj = FCustomForms;
                SysUtils.Unit.FreeAndNil(ref CustomFormsObj);
                FCustomForms = CustomFormsObj as TList;
                object FormsObj = FForms;
                SysUtils.Unit.FreeAndNil(ref FormsObj);
                FForms = FormsObj as TList;
                object FontsObj = FFonts;
                SysUtils.Unit.FreeAndNil(ref FontsObj);
                FFonts = FontsObj as TStrings;
                object ImesObj = FImes;
                SysUtils.Unit.FreeAndNil(ref ImesObj);
                FImes = ImesObj as TStrings;
                object SaveFocusedListObj = FSaveFocusedList;
                SysUtils.Unit.FreeAndNil(ref SaveFocusedListObj);
                FSaveFocusedList = SaveFocusedListObj as TList;
                if (FMonitors != null)
                {
                    int Last = FMonitors.Count - 1;
                    for (int i = 0; i <= Last; i++)
                    {
                        TMonitor Monitor = FMonitors[i] as TMonitor;
                        Monitor.Free();
                    }
                }
                object MonitorsObj = FMonitors;
                SysUtils.Unit.FreeAndNil(ref MonitorsObj);
                FMonitors = MonitorsObj as TList;
                DestroyCursors();
                Classes.Unit.AddDataModule = null;
                Classes.Unit.RemoveDataModule = null;
                base.Dispose();
                Disposed_ = true;
            }
        }

        /// <summary>
        /// Calls must be balanced with EnableAlign; each call adds one level.
        /// </summary>
        public void DisableAlign()
        {
            FAlignLevel += 1;
        }

        /// <summary>
        /// Realigns only when the outermost EnableAlign brings the level back to zero and alignment
        /// was flagged as needed in the meantime.
        /// </summary>
        public void EnableAlign()
        {
            FAlignLevel -= 1;
            if (FAlignLevel == 0 && (FControlState & TControlState.csAlignmentNeeded) != 0)
                Realign();
        }

        /// <summary>
        /// Maps the enum to a system flag through MonitorDefaultFlags, asks the system for a
        /// monitor handle and then looks it up in the cache. Returns null if the cache has no
        /// monitor with that handle.
        /// </summary>
        public TMonitor MonitorFromPoint([In] TPoint Point, [DefaultParameterValue(TMonitorDefaultTo.mdNearest)] TMonitorDefaultTo MonitorDefault)
        {
            return FindMonitor(MultiMon.Unit.MonitorFromPoint(Point, Unit.MonitorDefaultFlags[(int)MonitorDefault]));
        }

        public TMonitor MonitorFromRect([In] TRect Rect, [DefaultParameterValue(TMonitorDefaultTo.mdNearest)] TMonitorDefaultTo MonitorDefault)
        {
            return FindMonitor(MultiMon.Unit.MonitorFromRect(Rect, Unit.MonitorDefaultFlags[(int)MonitorDefault]));
        }

        public TMonitor MonitorFromWindow([In] int Handle, [DefaultParameterValue(TMonitorDefaultTo.mdNearest)] TMonitorDefaultTo MonitorDefault)
        {
            return FindMonitor(MultiMon.Unit.MonitorFromWindow((uint)Handle, Unit.MonitorDefaultFlags[(int)MonitorDefault]));
        }

        public void Realign()
        {
            AlignForm(null);
        }

        /// <summary>
        /// Drops the cached font list so the next Fonts read enumerates again.
        /// </summary>
        public void ResetFonts()
        {
            object FontsObj = FFonts;
            SysUtils.Unit.FreeAndNil(ref FontsObj);
            FFonts = FontsObj as TStrings;
        }

        [Browsable(false)]
        public TWinControl ActiveControl
        {
            get
            {
                return FActiveControl;
            }
        }

        [Browsable(false)]
        public TCustomForm ActiveCustomForm
        {
            get
            {
                return FActiveCustomForm;
            }
        }

        [Browsable(false)]
        public TForm ActiveForm
        {
            get
            {
                return FActiveForm;
            }
        }

        [Browsable(false)]
        public int CustomFormCount
        {
            get
            {
                return GetCustomFormCount();
            }
        }

        /// <summary>
        /// IndexerName exposes this indexer under the name CustomForms; it covers all registered
        /// forms, not only TForm ones.
        /// </summary>
        [IndexerName("CustomForms")]
        [Browsable(false)]
        public TCustomForm this[int Index]
        {
            get
            {
                return GetCustomForms(Index);
            }
        }

        /// <summary>
        /// Counts SetCursor calls, not stored cursors.
        /// </summary>
        [Browsable(false)]
        public int CursorCount
        {
            get
            {
                return FCursorCount;
            }
        }

        [Browsable(false)]
        public TCursor Cursor
        {
            get
            {
                return FCursor;
            }
            set
            {
                SetCursor(value);
            }
        }

        /// <summary>
        /// Indexed accessor for cursor handles; see GetCursors for the fallbacks on 0, -1 and
        /// unknown indices.
        /// </summary>
        [SpecialName]
        [return: HICON]
        public uint get_Cursors(int Index)
        {
            return GetCursors(Index);
        }

        [SpecialName]
        public void set_Cursors(int Index, [HICON] uint Handle)
        {
            SetCursors(Index, Handle);
        }

        [SpecialName]
        public TDataModule get_DataModules(int Index)
        {
            return GetDataModule(Index);
        }

        [Browsable(false)]
        public int DataModuleCount
        {
            get
            {
                return GetDataModuleCount();
            }
        }

        [Browsable(false)]
        public TCustomForm FocusedForm
        {
            get
            {
                return FFocusedForm;
            }
            set
            {
                FFocusedForm = value;
            }
        }

        /// <summary>
        /// Returns the live list itself, so callers change the screen's own list.
        /// </summary>
        [Browsable(false)]
        public TList SaveFocusedList
        {
            get
            {
                return FSaveFocusedList;
            }
        }

        [Browsable(false)]
        public int MonitorCount
        {
            get
            {
                return GetMonitorCount();
            }
        }

        [SpecialName]
        public TMonitor get_Monitors(int Index)
        {
            return GetMonitor(Index);
        }

        [Browsable(false)]
        public TRect DesktopRect
        {
            get
            {
                return GetDesktopRect();
            }
        }

        [Browsable(false)]
        public int DesktopHeight
        {
            get
            {
                return GetDesktopHeight();
            }
        }

        [Browsable(false)]
        public int DesktopLeft
        {
            get
            {
                return GetDesktopLeft();
            }
        }

        [Browsable(false)]
        public int DesktopTop
        {
            get
            {
                return GetDesktopTop();
            }
        }

        [Browsable(false)]
        public int DesktopWidth
        {
            get
            {
                return GetDesktopWidth();
            }
        }

        [Browsable(false)]
        public TRect WorkAreaRect
        {
            get
            {
                return GetWorkAreaRect();
            }
        }

        [Browsable(false)]
        public int WorkAreaHeight
        {
            get
            {
                return GetWorkAreaHeight();
            }
        }

        [Browsable(false)]
        public int WorkAreaLeft
        {
            get
            {
                return GetWorkAreaLeft();
            }
        }

        [Browsable(false)]
        public int WorkAreaTop
        {
            get
            {
                return GetWorkAreaTop();
            }
        }

        [Browsable(false)]
        public int WorkAreaWidth
        {
            get
            {
                return GetWorkAreaWidth();
            }
        }

        [Browsable(false)]
        public TFont HintFont
        {
            get
            {
                return FHintFont;
            }
            set
            {
                SetHintFont(value);
            }
        }

        [Browsable(false)]
        public TFont IconFont
        {
            get
            {
                return FIconFont;
            }
            set
            {
                SetIconFont(value);
            }
        }

        [Browsable(false)]
        public TFont MenuFont
        {
            get
            {
                return FMenuFont;
            }
            set
            {
                SetMenuFont(value);
            }
        }

        /// <summary>
        /// Reading this the first time enumerates fonts, which can be slow; later reads return the
        /// cache.
        /// </summary>
        [Browsable(false)]
        public TStrings Fonts
        {
            get
            {
                return GetFonts();
            }
        }

        [Browsable(false)]
        public int FormCount
        {
            get
            {
                return GetFormCount();
            }
        }

        [SpecialName]
        public TForm get_Forms(int Index)
        {
            return GetForm(Index);
        }

        [Browsable(false)]
        public TStrings Imes
        {
            get
            {
                return GetImes();
            }
        }

        [Browsable(false)]
        public string DefaultIme
        {
            get
            {
                return GetDefaultIME();
            }
        }

        /// <summary>
        /// Value captured at construction.
        /// </summary>
        [Browsable(false)]
        public uint DefaultKbLayout
        {
            [return: HKL]
            get
            {
                return FDefaultKbLayout;
            }
        }

        [Browsable(false)]
        public int Height
        {
            get
            {
                return GetHeight();
            }
        }

        [Browsable(false)]
        public int PixelsPerInch
        {
            get
            {
                return FPixelsPerInch;
            }
        }

        /// <summary>
        /// May enumerate the monitors again when the cache has no primary monitor.
        /// </summary>
        [Browsable(false)]
        public TMonitor PrimaryMonitor
        {
            get
            {
                return GetPrimaryMonitor();
            }
        }

        [Browsable(false)]
        public int Width
        {
            get
            {
                return GetWidth();
            }
        }

        /// <summary>
        /// Synchronized accessors lock on this instance, so reads and writes of the handler do not
        /// interleave across threads.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnActiveControlChange()
        {
            return FOnActiveControlChange;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnActiveControlChange(TNotifyEvent Value)
        {
            FOnActiveControlChange = Value;
        }

        /// <summary>
        /// The event holds a single handler: add replaces whatever was there, and remove clears it
        /// only when given that same delegate. Example: add A, then add B, leaves only B; removing
        /// A afterwards changes nothing.
        /// </summary>
        [Browsable(false)]
        public event TNotifyEvent OnActiveControlChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_OnActiveControlChange(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if (object.ReferenceEquals(get_OnActiveControlChange(), value))
                    set_OnActiveControlChange(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnActiveFormChange()
        {
            return FOnActiveFormChange;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnActiveFormChange(TNotifyEvent Value)
        {
            FOnActiveFormChange = Value;
        }

        /// <summary>
        /// Same single-handler rules as OnActiveControlChange.
        /// </summary>
        [Browsable(false)]
        public event TNotifyEvent OnActiveFormChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_OnActiveFormChange(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if (object.ReferenceEquals(get_OnActiveFormChange(), value))
                    set_OnActiveFormChange(null);
            }
        }

        [return: TComponentName]
        protected internal string GetName()
        {
            return TComponentHelper.GetName(this);
        }

        [SpecialName]
        [return: TComponentName]
        public string get_Name()
        {
            return GetName();
        }

        protected internal virtual void SetName([In] [TComponentName] string NewName)
        {
            TComponentHelper.SetName(this, NewName);
        }

        /// <summary>
        /// The explicit interface methods route calls made through IComponentVirtuals to the
        /// protected virtual methods, so overrides in subclasses are the ones the helper reaches.
        /// </summary>
        void IComponentVirtuals.SetName(string NewName)
        {
            this.SetName(NewName);
        }

        [SpecialName]
        public void set_Name([In] [TComponentName] string NewName)
        {
            SetName(NewName);
        }

        public bool stored_Name()
        {
            return TComponentHelper.stored_Name(this);
        }

        [return: Variant]
        protected internal object GetTag()
        {
            return TComponentHelper.GetTag(this);
        }

        /// <summary>
        /// Stored and read through the component helper, not in a field of this class.
        /// </summary>
        [Variant]
        [Browsable(true)]
        public object Tag
        {
            [return: Variant]
            get
            {
                return GetTag();
            }
            [param: Variant]
            set
            {
                SetTag(value);
            }
        }

        protected internal void SetTag([Variant] object Value)
        {
            TComponentHelper.SetTag(this, Value);
        }

        protected internal void ChangeName([In] [TComponentName] string NewName)
        {
            TComponentHelper.ChangeName(this, NewName);
        }

        protected internal virtual void DefineProperties(TFiler Filer)
        {
            TComponentHelper.DefineProperties(this, Filer);
        }

        /// <summary>
        /// Routes persistence calls made through IPersistentVirtuals to the virtual
        /// DefineProperties.
        /// </summary>
        void IPersistentVirtuals.DefineProperties(TFiler Filer)
        {
            this.DefineProperties(Filer);
        }

        protected internal virtual void GetChildren(TGetChildProc Proc, Component Root)
        {
            TComponentHelper.GetChildren(this, Proc, Root);
        }

        void IComponentVirtuals.GetChildren(TGetChildProc Proc, Component Root)
        {
            this.GetChildren(Proc, Root);
        }

        protected internal virtual Component GetChildOwner()
        {
            return TComponentHelper.GetChildOwner(this);
        }

        Component IComponentVirtuals.GetChildOwner()
        {
            return this.GetChildOwner();
        }

        protected internal virtual Component GetChildParent()
        {
            return TComponentHelper.GetChildParent(this);
        }

        Component IComponentVirtuals.GetChildParent()
        {
            return this.GetChildParent();
        }

        protected internal virtual MarshalByRefObject GetOwner()
        {
            return TComponentHelper.GetOwner(this);
        }

        MarshalByRefObject IPersistentVirtuals.GetOwner()
        {
            return this.GetOwner();
        }

        protected internal TComponentSite GetSiteObject()
        {
            return TComponentHelper.GetSiteObject(this);
        }

        protected internal void HandleDisposed(object Sender, EventArgs Args)
        {
            TComponentHelper.HandleDisposed(this, Sender, Args);
        }

        protected internal virtual void Loaded()
        {
            TComponentHelper.Loaded(this);
        }

        void IComponentVirtuals.Loaded()
        {
            this.Loaded();
        }

        protected internal virtual void Notification(Component AComponent, TOperation Operation)
        {
            TComponentHelper.Notification(this, AComponent, Operation);
        }

        void IComponentVirtuals.Notification(Component AComponent, TOperation Operation)
        {
            this.Notification(AComponent, Operation);
        }

        protected internal virtual void PaletteCreated()
        {
            TComponentHelper.PaletteCreated(this);
        }

        void IComponentVirtuals.PaletteCreated()
        {
            this.PaletteCreated();
        }

        protected internal virtual void ReadState(TReader Reader)
        {
            TComponentHelper.ReadState(this, Reader);
        }

        void IComponentVirtuals.ReadState(TReader Reader)
        {
            this.ReadState(Reader);
        }

        protected internal void SetAncestor(bool Value)
        {
            TComponentHelper.SetAncestor(this, Value);
        }

        protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren)
        {
            TComponentHelper.SetDesigning(this, Value, SetChildren);
        }

        protected internal void SetInline(bool Value)
        {
            TComponentHelper.SetInline(this, Value);
        }

        protected internal void SetDesignInstance(bool Value)
        {
            TComponentHelper.SetDesignInstance(this, Value);
        }

        protected internal virtual void SetChildOrder(Component Child, int Order)
        {
            TComponentHelper.SetChildOrder(this, Child, Order);
        }

        void IComponentVirtuals.SetChildOrder(Component Child, int Order)
        {
            this.SetChildOrder(Child, Order);
        }

        protected internal virtual void Updating()
        {
            TComponentHelper.Updating(this);
        }

        void IComponentVirtuals.Updating()
        {
            this.Updating();
        }

        protected internal virtual void Updated()
        {
            TComponentHelper.Updated(this);
        }

        void IComponentVirtuals.Updated()
        {
            this.Updated();
        }

        protected internal virtual void ValidateRename(Component AComponent, [In] string CurName, [In] string NewName)
        {
            TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }

        void IComponentVirtuals.ValidateRename(Component AComponent, string CurName, string NewName)
        {
            this.ValidateRename(AComponent, CurName, NewName);
        }

        protected internal virtual void ValidateContainer(Component AComponent)
        {
            TComponentHelper.ValidateContainer(this, AComponent);
        }

        void IComponentVirtuals.ValidateContainer(Component AComponent)
        {
            this.ValidateContainer(AComponent);
        }

        protected internal virtual void ValidateInsert(Component AComponent)
        {
            TComponentHelper.ValidateInsert(this, AComponent);
        }

        void IComponentVirtuals.ValidateInsert(Component AComponent)
        {
            this.ValidateInsert(AComponent);
        }

        protected internal virtual void WriteState(TWriter Writer)
        {
            TComponentHelper.WriteState(this, Writer);
        }

        void IComponentVirtuals.WriteState(TWriter Writer)
        {
            this.WriteState(Writer);
        }

        /// <summary>
        /// The public component operations below forward to TComponentHelper with this instance as
        /// the first argument.
        /// </summary>
        public void DestroyComponents()
        {
            TComponentHelper.DestroyComponents(this);
        }

        public void Destroying()
        {
            TComponentHelper.Destroying(this);
        }

        public virtual bool ExecuteAction(TBasicAction Action)
        {
            return TComponentHelper.ExecuteAction(this, Action);
        }

        public Component FindComponent([In] string AName)
        {
            return TComponentHelper.FindComponent(this, AName);
        }

        public void FreeNotification(Component AComponent)
        {
            TComponentHelper.FreeNotification(this, AComponent);
        }

        public void RemoveFreeNotification(Component AComponent)
        {
            TComponentHelper.RemoveFreeNotification(this, AComponent);
        }

        public virtual Component GetParentComponent()
        {
            return TComponentHelper.GetParentComponent(this);
        }

        public virtual string GetNamePath()
        {
            return TComponentHelper.GetNamePath(this);
        }

        public virtual bool HasParent()
        {
            return TComponentHelper.HasParent(this);
        }

        public void InsertComponent(Component AComponent)
        {
            TComponentHelper.InsertComponent(this, AComponent);
        }

        public void RemoveComponent(Component AComponent)
        {
            TComponentHelper.RemoveComponent(this, AComponent);
        }

        public virtual void SetParentComponent(Component Value)
        {
            TComponentHelper.SetParentComponent(this, Value);
        }

        public void SetSubComponent(bool IsSubComponent)
        {
            TComponentHelper.SetSubComponent(this, IsSubComponent);
        }

        public virtual bool UpdateAction(TBasicAction Action)
        {
            return TComponentHelper.UpdateAction(this, Action);
        }

        public bool IsImplementorOf([In] object I)
        {
            return TComponentHelper.IsImplementorOf(this, I);
        }

        public bool ReferenceInterface([In] object I, TOperation Operation)
        {
            return TComponentHelper.ReferenceInterface(this, I, Operation);
        }

        public static void ChangeComponentName(Component Instance, [In] string NewName)
        {
            TComponentHelper.ChangeComponentName(Instance, NewName);
        }

        public static void SetComponentParent(Component Instance, Component Parent)
        {
            TComponentHelper.SetComponentParent(Instance, Parent);
        }

        /// <summary>
        /// Assignment support forwards to TPersistentHelper; AssignTo is reached through the
        /// IPersistentVirtuals interface.
        /// </summary>
        protected internal virtual void AssignTo(MarshalByRefObject Dest)
        {
            TPersistentHelper.AssignTo(this, Dest);
        }

        void IPersistentVirtuals.AssignTo(MarshalByRefObject Dest)
        {
            this.AssignTo(Dest);
        }

        public virtual void Assign(MarshalByRefObject Source)
        {
            TPersistentHelper.Assign(this, Source);
        }

        public virtual IDesignerNotify GetRootDesigner()
        {
            return TPersistentHelper.GetRootDesigner(this);
        }

        /// <summary>
        /// The object-level operations below forward to TObjectHelper, and the static ones take the
        /// metaclass as Self.
        /// </summary>
        public void Free()
        {
            Elrevia.Delphi.System.TObjectHelper.Free(this);
        }

        [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
        public Elrevia.Delphi.System.TMetaClass ClassType()
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
        }

        public static string ClassName(TScreen.MetaTScreen Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
        }

        public static bool ClassNameIs(TScreen.MetaTScreen Self, [In] string Name)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
        }

        [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
        public static Elrevia.Delphi.System.TMetaClass ClassParent(TScreen.MetaTScreen Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
        }

        public static Type ClassInfo(TScreen.MetaTScreen Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
        }

        public static bool InheritsFrom(TScreen.MetaTScreen Self, Elrevia.Delphi.System.TMetaClass AClass)
        {
            return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
        }

        public static MemberInfo MethodAddress(TScreen.MetaTScreen Self, [In] string AName)
        {
            return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
        }

        public static string MethodName(TScreen.MetaTScreen Self, MemberInfo ACode)
        {
            return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([In] string AName)
        {
            return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message)
        {
            Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Metaclass object for TScreen. A single Instance is created in its static constructor,
        /// which also runs TScreen's type initializer and, through it, Unit's. CreateScreen works
        /// as a virtual constructor that returns a new TScreen for the given owner.
        /// </summary>
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class MetaTScreen : Elrevia.Delphi.System.TMetaClass
        {
            public static TScreen.MetaTScreen Instance;

            public MetaTScreen()
            {
                // Ties this metaclass to the TScreen runtime type so the class-level helpers
                // resolve to it.
                FInstanceTypeHandle = typeof(TScreen).TypeHandle;
            }

            static MetaTScreen()
            {
                Instance = new TScreen.MetaTScreen();
                RuntimeHelpers.RunClassConstructor(typeof(TScreen).TypeHandle);
            }

            public virtual object CreateScreen(Component AOwner)
            {
                return new TScreen(AOwner);
            }

            /// <summary>
            /// Registration is handled by TComponentHelper, with this metaclass passed in.
            /// </summary>
            protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID)
            {
                TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
            }
        }
    }
}
