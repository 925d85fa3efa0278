/*
 * Manages a form window from construction to disposal and routes its messages. The constructor
 * registers the form with Screen, and Dispose unmerges its menu, destroys the handle and
 * unregisters it under the global namespace writer lock. CreateParams and CreateWnd turn border,
 * position, popup-mode and style settings into window creation parameters, so many setters only
 * take effect through RecreateWnd. SetFocusedControl keeps Screen's active-form lists and the
 * focus path in step by sending CM_DEACTIVATE/CM_ACTIVATE and CM_EXIT/CM_ENTER along the parent
 * chain. MDI frames build an MDICLIENT child that ClientWndProc subclasses. Popup owners track
 * their children in FPopupChildren, FRecreateChildren and FPopupWnds so owned windows come back
 * after the owner's handle is rebuilt.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Delphi;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Dlgs;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Types;

namespace Elrevia.Vcl.Forms
{
	public partial class TCustomForm : TScrollingWinControl, IMDIForm
	{
		#region Constants
		/// <summary>
		/// Win32 message identifiers; the handler methods below bind to them through MessageMethod
		/// attributes, and WndProc and ClientWndProc switch on them.
		/// </summary>
		private const int WM_DESTROY = 0x0002;
		private const int WM_SIZE = 0x0005;
		private const int WM_ACTIVATE = 0x0006;
		private const int WM_SETFOCUS = 0x0007;
		private const int WM_KILLFOCUS = 0x0008;
		private const int WM_PAINT = 0x000F;
		private const int WM_CLOSE = 0x0010;
		private const int WM_QUERYENDSESSION = 0x0011;
		private const int WM_ERASEBKGND = 0x0014;
		private const int WM_SHOWWINDOW = 0x0018;
		private const int WM_SETTINGCHANGE = 0x001A;
		private const int WM_GETMINMAXINFO = 0x0024;
		private const int WM_ICONERASEBKGND = 0x0027;
		private const int WM_NEXTDLGCTL = 0x0028;
		private const int WM_DRAWITEM = 0x002B;
		private const int WM_MEASUREITEM = 0x002C;
		private const int WM_QUERYDRAGICON = 0x0037;
		private const int WM_WINDOWPOSCHANGING = 0x0046;
		private const int WM_HELP = 0x0053;
		private const int WM_SETICON = 0x0080;
		private const int WM_NCCREATE = 0x0081;
		private const int WM_NCCALCSIZE = 0x0083;
		private const int WM_NCHITTEST = 0x0084;
		private const int WM_NCPAINT = 0x0085;
		private const int WM_NCLBUTTONDOWN = 0x00A1;
		private const int WM_NCLBUTTONUP = 0x00A2;
		private const int WM_COMMAND = 0x0111;
		private const int WM_SYSCOMMAND = 0x0112;
		private const int WM_INITMENUPOPUP = 0x0117;
		private const int WM_MENUSELECT = 0x011F;
		private const int WM_MENUCHAR = 0x0120;
		private const int WM_ENTERMENULOOP = 0x0211;
		private const int WM_MDIDESTROY = 0x0221;
		private const int WM_MDIACTIVATE = 0x0222;
		private const int WM_MDIGETACTIVE = 0x0229;
		private const int WM_MDISETMENU = 0x0230;
		private const int WM_MDIREFRESHMENU = 0x0234;

		/// <summary>
		/// Library control messages, numbered as offsets from CM_BASE. Some are sent to other
		/// controls with Perform or SendMessage (CM_MOUSEWHEEL, CM_CANCELMODE, CM_UIACTIVATE,
		/// CM_CREATEPOPUP), so the receivers must decode the same numbers.
		/// </summary>
		private const int CM_BASE = 0xB000;
		private const int CM_ACTIVATE = CM_BASE + 0;
		private const int CM_DEACTIVATE = CM_BASE + 1;
		private const int CM_DIALOGKEY = CM_BASE + 5;
		private const int CM_PARENTCOLORCHANGED = CM_BASE + 9;
		private const int CM_COLORCHANGED = CM_BASE + 13;
		private const int CM_FONTCHANGED = CM_BASE + 14;
		private const int CM_CTL3DCHANGED = CM_BASE + 16;
		private const int CM_TEXTCHANGED = CM_BASE + 18;
		private const int CM_MENUCHANGED = CM_BASE + 21;
		private const int CM_APPSYSCOMMAND = CM_BASE + 23;
		private const int CM_ENTER = CM_BASE + 26;
		private const int CM_EXIT = CM_BASE + 27;
		private const int CM_ICONCHANGED = CM_BASE + 29;
		private const int CM_RELEASE = CM_BASE + 33;
		private const int CM_SYSCOLORCHANGE = CM_BASE + 36;
		private const int CM_WININICHANGE = CM_BASE + 37;
		private const int CM_UIACTIVATE = CM_BASE + 41;
		private const int CM_UIDEACTIVATE = CM_BASE + 42;
		private const int CM_DOCWINDOWACTIVATE = CM_BASE + 43;
		private const int CM_SYSFONTCHANGED = CM_BASE + 53;
		private const int CM_BIDIMODECHANGED = CM_BASE + 60;
		private const int CM_PARENTBIDIMODECHANGED = CM_BASE + 61;
		private const int CM_MOUSEWHEEL = CM_BASE + 67;
		private const int CM_ISSHORTCUT = CM_BASE + 68;
		private const int CM_UPDATEACTIONS = CM_BASE + 69;
		private const int CM_SETACTIVECONTROL = CM_BASE + 71;
		private const int CM_POPUPHWNDDESTROY = CM_BASE + 72;
		private const int CM_CREATEPOPUP = CM_BASE + 73;
		private const int CM_CANCELMODE = CM_BASE + 0x104;
		private const int CM_PARENTFONTCHANGED = CM_BASE + 0x108;

		private const int GWL_WNDPROC = -4;
		private const int GWL_STYLE = -16;
		private const int GWL_EXSTYLE = -20;

		/// <summary>
		/// WS_POPUP has the top bit set, so it is declared uint; the other style bits fit in int
		/// and are cast where CreateParams combines them.
		/// </summary>
		private const uint WS_POPUP = 0x80000000;
		private const int WS_CHILD = 0x40000000;
		private const int WS_MINIMIZE = 0x20000000;
		private const int WS_VISIBLE = 0x10000000;
		private const int WS_CLIPSIBLINGS = 0x04000000;
		private const int WS_CLIPCHILDREN = 0x02000000;
		private const int WS_MAXIMIZE = 0x01000000;
		private const int WS_CAPTION = 0x00C00000;
		private const int WS_BORDER = 0x00800000;
		private const int WS_DLGFRAME = 0x00400000;
		private const int WS_VSCROLL = 0x00200000;
		private const int WS_HSCROLL = 0x00100000;
		private const int WS_SYSMENU = 0x00080000;
		private const int WS_THICKFRAME = 0x00040000;
		private const int WS_GROUP = 0x00020000;
		private const int WS_TABSTOP = 0x00010000;
		/// <summary>
		/// These two share their bits with WS_GROUP and WS_TABSTOP. CreateParams clears WS_GROUP
		/// and WS_TABSTOP for a top-level form before it ORs the box bits in, so that order must
		/// stay or the boxes would be stripped again.
		/// </summary>
		private const int WS_MINIMIZEBOX = 0x00020000;
		private const int WS_MAXIMIZEBOX = 0x00010000;
		private const int WS_OVERLAPPEDWINDOW = 0x00CF0000;
		private const int DS_MODALFRAME = 0x80;
		private const int MDIS_ALLCHILDSTYLES = 0x0001;

		private const int WS_EX_DLGMODALFRAME = 0x00000001;
		private const int WS_EX_TOOLWINDOW = 0x00000080;
		private const int WS_EX_WINDOWEDGE = 0x00000100;
		private const int WS_EX_CLIENTEDGE = 0x00000200;
		private const int WS_EX_CONTEXTHELP = 0x00000400;
		private const int WS_EX_RIGHT = 0x00001000;
		private const int WS_EX_RTLREADING = 0x00002000;
		private const int WS_EX_LEFTSCROLLBAR = 0x00004000;
		private const int WS_EX_LAYERED = 0x00080000;

		private const uint CS_DBLCLKS = 0x0008;
		private const uint CS_SAVEBITS = 0x0800;
		private const uint CS_BYTEALIGNWINDOW = 0x2000;

		/// <summary>
		/// int.MinValue is 0x80000000; CreateParams writes it into X and Y, or Width and Height, to
		/// let Windows choose the position or size.
		/// </summary>
		private const int CW_USEDEFAULT = int.MinValue;

		private const uint HWND_BOTTOM = 1;
		/// <summary>
		/// uint.MaxValue is the all-ones handle value that SetWindowPos reads as the topmost
		/// insert-after target.
		/// </summary>
		private const uint HWND_TOPMOST = uint.MaxValue;

		private const uint SWP_NOSIZE = 0x0001;
		private const uint SWP_NOMOVE = 0x0002;
		private const uint SWP_NOZORDER = 0x0004;
		private const uint SWP_NOACTIVATE = 0x0010;

		private const int SC_SIZE = 0xF000;
		private const int SC_MOVE = 0xF010;
		private const int SC_MINIMIZE = 0xF020;
		private const int SC_MAXIMIZE = 0xF030;
		private const int SC_RESTORE = 0xF120;
		private const int SC_TASKLIST = 0xF130;

		private const uint MF_BYCOMMAND = 0x0000;
		private const uint MF_GRAYED = 0x0001;
		private const int MF_POPUP = 0x0010;
		private const uint MF_BYPOSITION = 0x0400;

		private const uint RDW_INVALIDATE = 0x0001;
		private const uint RDW_ERASE = 0x0004;
		private const uint RDW_ALLCHILDREN = 0x0080;
		private const uint RDW_FRAME = 0x0400;

		private const int LWA_COLORKEY = 1;
		private const int LWA_ALPHA = 2;

		private const int ICON_BIG = 1;
		private const int SM_CYMENU = 15;
		private const int SM_CXSMICON = 49;
		private const int SM_CYSMICON = 50;
		private const int SRCCOPY = 0x00CC0020;
		private const uint GW_OWNER = 4;
		private const uint ODT_MENU = 1;
		private const int HTCLIENT = 1;
		private const int HTTRANSPARENT = -1;
		private const int HTCAPTION = 2;
		private const int SW_PARENTCLOSING = 1;
		private const int SW_PARENTOPENING = 3;
		private const int SW_SHOWMINIMIZED = 2;
		private const int SW_SHOWMAXIMIZED = 3;
		private const int SW_SHOWMINNOACTIVE = 7;
		private const int SW_RESTORE = 9;
		private const int SPI_SETWORKAREA = 0x002F;
		private const int HELPINFO_WINDOW = 1;
		private const int HELP_CONTEXTPOPUP = 8;
		private const int HELP_SETPOPUP_POS = 13;
		private const uint FIRST_MDICHILD = 0xFF00;

		private const int VK_TAB = 9;
		private const int VK_SHIFT = 16;
		private const int VK_CONTROL = 17;
		private const int VK_MENU = 18;
		private const int VK_LEFT = 37;
		private const int VK_RIGHT = 39;
		private const int VK_DOWN = 40;

		/// <summary>
		/// Lookup tables indexed by a bool turned into 0 or 1: index 0 yields no flag and index 1
		/// the layered-window flag. SetLayeredAttribs ORs one entry from each table.
		/// </summary>
		private static readonly int[] UseAlpha = { 0, LWA_ALPHA };
		private static readonly int[] UseColorKey = { 0, LWA_COLORKEY };
		/// <summary>
		/// Indexed by (int)FShowAction - 1 in WMShowWindow, so entry k-1 serves the TShowAction
		/// whose value is k; saIgnore never indexes it because that case is checked first.
		/// </summary>
		private static readonly int[] ShowActionCommands = { SW_RESTORE, SW_SHOWMINNOACTIVE, SW_SHOWMAXIMIZED };
		#endregion Constants

		#region Fields
		/// <summary>
		/// Control the form reports as ActiveControl. SetFocusedControl leaves it untouched while a
		/// designer is attached, and it is null when the form itself has focus.
		/// </summary>
		internal TWinControl FActiveControl;
		/// <summary>
		/// Deepest control on the current focus path. SetFocusedControl walks it up with CM_EXIT
		/// and down with CM_ENTER, and DefocusControl moves it to a parent when its subtree is
		/// removed.
		/// </summary>
		internal TWinControl FFocusedControl;
		internal TBorderIcons FBorderIcons;
		internal TFormBorderStyle FBorderStyle;
		internal bool FSizeChanging;
		internal TWindowState FWindowState;
		/// <summary>
		/// Window state captured by WMShowWindow when the parent window closes and replayed when
		/// the parent reopens; saIgnore means nothing is pending.
		/// </summary>
		internal TShowAction FShowAction;
		internal bool FKeyPreview;
		internal bool FActive;
		internal TFormStyle FFormStyle;
		internal TPosition FPosition;
		internal TDefaultMonitor FDefaultMonitor;
		internal TTileMode FTileMode;
		internal bool FDropTarget;
		internal TPrintScale FPrintScale;
		internal TControlCanvas FCanvas;
		internal string FHelpFile;
		internal TIcon FIcon;
		internal bool FInCMParentBiDiModeChanged;
		internal TMainMenu FMenu;
		internal TModalResult FModalResult;
		internal IDesignerHook FDesigner;
		/// <summary>
		/// Wrapper for the MDICLIENT child window, created only in CreateWnd for fsMDIForm at run
		/// time. GetClientHandle returns 0 while it is null, and most MDI paths test ClientHandle
		/// for that.
		/// </summary>
		internal THwndWrapper FClientHandle;
		internal TMenuItem FWindowMenu;
		/// <summary>
		/// Design-time pixels per inch. A value of 0 means the form is not scaled (GetScaled), and
		/// GetPixelsPerInch then reports the screen value.
		/// </summary>
		internal int FPixelsPerInch;
		internal TMenuItem FObjectMenuItem;
		internal IOleForm FOleForm;
		internal int FClientWidth;
		internal int FClientHeight;
		/// <summary>
		/// Text height read from the stream by ReadTextHeight; ReadState compares it with the
		/// current font's height to scale the layout.
		/// </summary>
		internal int FTextHeight;
		/// <summary>
		/// Window procedure the MDI client had before CreateWnd subclassed it with ClientWndProc;
		/// CallDefaultClientProc forwards unhandled client messages to it.
		/// </summary>
		internal IntPtr FDefClientProc;
		internal TWinControl FActiveOleControl;
		/// <summary>
		/// Border style saved by DoDock while the form is docked as bsNone, and restored when it is
		/// undocked.
		/// </summary>
		internal TFormBorderStyle FSavedBorderStyle;
		internal Elrevia.Vcl.Classes.TNotifyEvent FOnActivate;
		internal TCloseEvent FOnClose;
		internal TCloseQueryEvent FOnCloseQuery;
		internal Elrevia.Vcl.Classes.TNotifyEvent FOnDeactivate;
		internal THelpEvent FOnHelp;
		internal Elrevia.Vcl.Classes.TNotifyEvent FOnHide;
		internal Elrevia.Vcl.Classes.TNotifyEvent FOnPaint;
		internal TShortCutEvent FOnShortCut;
		internal Elrevia.Vcl.Classes.TNotifyEvent FOnShow;
		internal Elrevia.Vcl.Classes.TNotifyEvent FOnCreate;
		internal Elrevia.Vcl.Classes.TNotifyEvent FOnDestroy;
		internal bool FAlphaBlend;
		internal byte FAlphaBlendValue;
		/// <summary>
		/// Forms whose creation chose this form as owner (CreateParams adds them); GetPopupChildren
		/// creates the list on first use.
		/// </summary>
		internal TList FPopupChildren;
		internal TPopupMode FPopupMode;
		internal TCustomForm FPopupParent;
		/// <summary>
		/// Popup children whose handles went down with this form's handle (WMDestroy collects
		/// them). CreateWnd calls UpdateControlState on each and then clears the list.
		/// </summary>
		internal TList FRecreateChildren;
		/// <summary>
		/// Pending popup records appended by CMPopupHwndDestroy. CreateWnd sends CM_CREATEPOPUP for
		/// each entry with the new handle and then empties the array.
		/// </summary>
		internal TPopupWnd[] FPopupWnds;
		/// <summary>
		/// Owner that CreateParams actually used: a form in FInternalPopupParent, or a raw window
		/// handle in FInternalPopupParentWnd when no form owns it. Changing PopupMode or
		/// PopupParent resets both, so the next CreateParams chooses the owner afresh.
		/// </summary>
		internal TCustomForm FInternalPopupParent;
		internal uint FInternalPopupParentWnd;
		internal bool FScreenSnap;
		/// <summary>
		/// Distance in pixels within which WMWindowPosChanging pulls an edge onto the work-area
		/// edge; the constructor sets 10.
		/// </summary>
		internal int FSnapBuffer;
		internal bool FTransparentColor;
		internal TColor FTransparentColorValue;
		protected internal TFormState FFormState;
		#endregion Fields

		#region Events

		/// <summary>
		/// Form-specific events keep a single handler. Add replaces whatever is stored, and remove
		/// clears the slot only when the given delegate equals the stored one, so removing some
		/// other delegate leaves it in place. The accessors are synchronized on the instance.
		/// </summary>
		[Browsable(false)]
		protected internal event TNotifyEvent OnActivate 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnActivate(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnActivate() == value)
				{
					set_OnActivate(null);
				}
			}
		}
		
		/// <summary>
		/// Inherited events are forwarded to the base control's own add and remove, so they keep
		/// the base class's behaviour rather than the single-slot rule used for the form's own
		/// events.
		/// </summary>
		[Browsable(false)]
		protected internal event TCanResizeEvent OnCanResize 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnCanResize += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnCanResize -= value;
			}
		}
		
		[Browsable(false)]
		protected internal event TNotifyEvent OnClick 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnClick += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnClick -= value;
			}
		}
		
		[Browsable(false)]
		protected internal event TCloseEvent OnClose 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnClose(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnClose() == value)
				{
					set_OnClose(null);
				}
			}
		}
		
		[Browsable(false)]
		protected internal event TCloseQueryEvent OnCloseQuery 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnCloseQuery(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnCloseQuery() == value)
				{
					set_OnCloseQuery(null);
				}
			}
		}
		
		[Browsable(false)]
		protected internal event TNotifyEvent OnCreate 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnCreate(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnCreate() == value)
				{
					set_OnCreate(null);
				}
			}
		}
		
		[Browsable(false)]
		protected internal event TNotifyEvent OnDblClick 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnDblClick += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnDblClick -= value;
			}
		}
		
		[Browsable(false)]
		protected internal event TNotifyEvent OnDestroy 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnDestroy(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnDestroy() == value)
				{
					set_OnDestroy(null);
				}
			}
		}
		
		[Browsable(false)]
		protected internal event TNotifyEvent OnDeactivate 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnDeactivate(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnDeactivate() == value)
				{
					set_OnDeactivate(null);
				}
			}
		}
		
		[Browsable(false)]
		protected internal event TDragDropEvent OnDragDrop 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnDragDrop += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnDragDrop -= value;
			}
		}
		
		[Browsable(false)]
		protected internal event TDragOverEvent OnDragOver 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnDragOver += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnDragOver -= value;
			}
		}
		
		[Browsable(false)]
		protected internal event THelpEvent OnHelp 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnHelp(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnHelp() == value)
				{
					set_OnHelp(null);
				}
			}
		}
		
		[Browsable(false)]
		protected internal event TNotifyEvent OnHide 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnHide(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnHide() == value)
				{
					set_OnHide(null);
				}
			}
		}
		
		[Browsable(false)]
		protected internal event TKeyEvent OnKeyDown 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnKeyDown += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnKeyDown -= value;
			}
		}
		
		[Browsable(false)]
		protected internal event TKeyPressEvent OnKeyPress 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnKeyPress += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnKeyPress -= value;
			}
		}
		
		[Browsable(false)]
		protected internal event TKeyEvent OnKeyUp 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnKeyUp += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnKeyUp -= value;
			}
		}
		
		[Browsable(false)]
		protected internal event TMouseEvent OnMouseDown 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnMouseDown += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnMouseDown -= value;
			}
		}
		
		[Browsable(false)]
		protected internal event TMouseMoveEvent OnMouseMove 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnMouseMove += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnMouseMove -= value;
			}
		}
		
		[Browsable(false)]
		protected internal event TMouseEvent OnMouseUp 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnMouseUp += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnMouseUp -= value;
			}
		}
		
		[Browsable(false)]
		protected internal event TNotifyEvent OnPaint 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnPaint(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnPaint() == value)
				{
					set_OnPaint(null);
				}
			}
		}
		
		[Browsable(false)]
		protected internal event TNotifyEvent OnResize 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnResize += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnResize -= value;
			}
		}
		
		[Browsable(false)]
		protected internal event TShortCutEvent OnShortCut 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnShortCut(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnShortCut() == value)
				{
					set_OnShortCut(null);
				}
			}
		}
		
		[Browsable(false)]
		protected internal event TNotifyEvent OnShow 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnShow(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnShow() == value)
				{
					set_OnShow(null);
				}
			}
		}
		#endregion Events
		

		#region Public
		/// <summary>
		/// Sets form defaults, then registers the form with Screen.AddForm. Dispose undoes this
		/// with RemoveForm, so the form appears in Screen's form lists until it is disposed.
		/// </summary>
		public TCustomForm(Component AOwner, int Dummy = 0) : base(AOwner)
		{
			this.ControlStyle = TControlStyle.csAcceptsControls | TControlStyle.csCaptureMouse | TControlStyle.csClickEvents | TControlStyle.csSetCaption | TControlStyle.csDoubleClicks;
			this.Left = 0;
			this.Top = 0;
			this.Width = 320;
			this.Height = 240;
			this.FIcon = new TIcon();
			// The icon is sized to the system small-icon metrics before any image is assigned.
			this.FIcon.Width = Elrevia.Vcl.MultiMon.Unit.GetSystemMetrics(SM_CXSMICON);
			this.FIcon.Height = Elrevia.Vcl.MultiMon.Unit.GetSystemMetrics(SM_CYSMICON);
			// Routes icon changes to IconChanged, which pushes the new icon to the window, or
			// repaints the form when it is minimized.
			this.FIcon.set_OnChange(new TNotifyEvent(this.IconChanged));
			// With poDefaultPosOnly, CreateParams passes CW_USEDEFAULT for X and Y, so Windows
			// places the window while the stored size is kept.
			this.FPosition = TPosition.poDefaultPosOnly;
			this.FCanvas = new TControlCanvas();
			this.FCanvas.Control = this;
			this.FBorderIcons = TBorderIcons.biSystemMenu | TBorderIcons.biMinimize | TBorderIcons.biMaximize;
			this.FBorderStyle = TFormBorderStyle.bsSizeable;
			this.FWindowState = TWindowState.wsNormal;
			this.FDefaultMonitor = TDefaultMonitor.dmActiveForm;
			this.FInCMParentBiDiModeChanged = false;
			// A non-zero value makes Scaled true by default, because GetScaled tests
			// FPixelsPerInch != 0.
			this.FPixelsPerInch = Unit.Screen.PixelsPerInch;
			this.FPrintScale = TPrintScale.poProportional;
			// Pointing the floating dock site class at the form's own class makes GetFloating true
			// whenever the form has no host dock site.
			this.FloatingDockSiteClass = this.ClassType() as TWinControl.MetaClass;
			this.FAlphaBlendValue = 255;
			this.FTransparentColorValue = TColor.clBlack;
			this.Visible = false;
			this.ParentColor = false;
			this.ParentFont = false;
			this.Ctl3D = true;
			Unit.Screen.AddForm(this);
			this.FSnapBuffer = 10;
		}

		/// <summary>
		/// Disposed_ makes repeated calls do nothing. The order matters: saved focus and fixup
		/// references are dropped, OnDestroy runs, and the menu is unmerged from the main form.
		/// Only then is the window destroyed and the form removed from Screen, so handlers still
		/// see a live window.
		/// </summary>
		public override void Dispose()
		{
			if (!Disposed_)
			{
				bool Locked = false;
				// When the component is not yet marked as destroying, this call takes the global
				// namespace writer lock and calls Destroying. Locked records this, so the finally
				// block releases only a lock taken here.
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0)
				{
					Locked = true;
					Elrevia.Vcl.Classes.Unit.GlobalNameSpace.AcquireWriterLock(int.MaxValue);
					Destroying();
				}
				try
				{
					Unit.Screen.FSaveFocusedList.Remove(this);
					Elrevia.Vcl.Classes.Unit.RemoveFixupReferences(this, "");
					if (this.FOleForm != null)
					{
						this.FOleForm.OnDestroy();
					}
					// MDI children are not hidden, because VisibleChanging throws when a visible
					// MDI child changes Visible, so Hide would raise here.
					if (this.FormStyle != TFormStyle.fsMDIChild)
					{
						this.Hide();
					}
					this.DoDestroy();
					this.MergeMenu(false);
					if (this.HandleAllocated())
					{
						this.DestroyWindowHandle();
					}
					Unit.Screen.RemoveForm(this);
					// FreeAndNil takes a ref object, so each field is copied to an object local,
					// freed, and the nulled local is written back; afterwards the fields are null.
					Object CanvasObject = this.FCanvas;
					Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref CanvasObject);
					this.FCanvas = CanvasObject as TControlCanvas;
					Object IconObject = this.FIcon;
					Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref IconObject);
					this.FIcon = IconObject as TIcon;
					Object PopupChildrenObject = this.FPopupChildren;
					Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref PopupChildrenObject);
					this.FPopupChildren = PopupChildrenObject as TList;
					Object RecreateChildrenObject = this.FRecreateChildren;
					Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref RecreateChildrenObject);
					this.FRecreateChildren = RecreateChildrenObject as TList;
					base.Dispose();
				}
				finally
				{
					if (Locked)
					{
						Elrevia.Vcl.Classes.Unit.GlobalNameSpace.ReleaseWriterLock();
					}
				}
				Disposed_ = true;
			}
		}

		/// <summary>
		/// A modal form only gets ModalResult set to mrCancel here; its close sequence runs in
		/// CloseModal. For other forms, CloseQuery can veto, a default action is chosen by style,
		/// and OnClose may change that action.
		/// </summary>
		public void Close()
		{
			if ((this.FFormState & TFormState.fsModal) != 0)
			{
				this.ModalResult = TModalResult.mrCancel;
			}
			else
			{
				if (!(this.CloseQuery()))
				{
					return;
				}
				TCloseAction Action;
				// Default action: an MDI child minimizes when it has a minimize icon and otherwise
				// refuses to close; every other style hides. Example: an MDI child without
				// biMinimize gets caNone, so nothing happens unless OnClose changes the action.
				if (this.FormStyle == TFormStyle.fsMDIChild)
				{
					if ((this.BorderIcons & TBorderIcons.biMinimize) != 0)
					{
						Action = TCloseAction.caMinimize;
					}
					else
					{
						Action = TCloseAction.caNone;
					}
				}
				else
				{
					Action = TCloseAction.caHide;
				}
				this.DoClose(ref Action);
				// On the main form, any action other than caNone terminates the application,
				// whichever action was chosen. On another form, any action other than hide or
				// minimize releases it through a posted CM_RELEASE.
				if (Action != TCloseAction.caNone)
				{
					if (Object.Equals(Unit.Application.MainForm, this))
					{
						Unit.Application.Terminate();
					}
					else
					{
						if (Action == TCloseAction.caHide)
						{
							this.Hide();
						}
						else if (Action == TCloseAction.caMinimize)
						{
							this.WindowState = TWindowState.wsMinimized;
						}
						else
						{
							this.Release();
						}
					}
				}
			}
		}

		/// <summary>
		/// An MDI frame first asks each MDI child in turn and returns false at the first refusal,
		/// so the frame's OnCloseQuery never runs when a child vetoes. Otherwise the result starts
		/// as true and OnCloseQuery may set it to false.
		/// </summary>
		public virtual bool CloseQuery()
		{
			bool Result;
			if (this.FormStyle == TFormStyle.fsMDIForm)
			{
				for (int I = 0, Count = this.MDIChildCount; I < Count; I++)
				{
					if (!this.get_MDIChildren(I).CloseQuery())
					{
						return false;
					}
				}
			}
			Result = true;
			if (this.FOnCloseQuery != null)
			{
				this.FOnCloseQuery(this, ref Result);
			}
			return Result;
		}

		/// <summary>
		/// With an MDI client present, unhandled messages go through DefFrameProc so the frame gets
		/// MDI default behaviour. WM_SIZE is the exception and uses DefWindowProc, which keeps
		/// DefFrameProc from resizing the client; AlignControls sets the client's bounds instead.
		/// </summary>
		public override void DefaultHandler(ref object Message)
		{
			if (this.ClientHandle != 0)
			{
				TMessage M = Elrevia.Vcl.Messages.Unit.UnwrapMessage(Message);
				if (M.Msg == WM_SIZE)
				{
					M.Result = Unit.DefWindowProc(this.Handle, (uint)M.Msg, M.WParam, M.LParam);
				}
				else
				{
					M.Result = Elrevia.Vcl.Windows.Unit.DefFrameProc(this.Handle, this.ClientHandle, (uint)M.Msg, M.WParam, M.LParam);
				}
			}
			else
			{
				base.DefaultHandler(ref Message);
			}
		}

		/// <summary>
		/// Called when Control gives up its place. With Removing set, a focus path running through
		/// Control is cut back to Control's parent. ActiveControl is cleared whenever it lies
		/// inside Control, even when Control is not being removed.
		/// </summary>
		public void DefocusControl(TWinControl Control, bool Removing)
		{
			if (Removing && Control.ContainsControl(this.FFocusedControl))
				this.FFocusedControl = Control.Parent;
			if (Control.ContainsControl(this.FActiveControl))
				this.SetActiveControl(null);
		}

		/// <summary>
		/// Docking can change the border style (DoDock swaps in bsNone). So when the parent is
		/// unchanged but the host dock site changed, the window is recreated to apply the new
		/// style.
		/// </summary>
		public override void Dock(TWinControl NewDockSite, TRect ARect)
		{
			TWinControl OldParent = this.Parent;
			TWinControl OldHost = this.HostDockSite;
			base.Dock(NewDockSite, ARect);
			if (this.Parent != null && Object.Equals(this.Parent, OldParent) && !Object.Equals(OldHost, this.HostDockSite))
				this.RecreateWnd();
		}

		/// <summary>
		/// Focus is requested from the window system only when the form was not already active; for
		/// an active form, SetActiveControl already moves window focus itself.
		/// </summary>
		public void FocusControl(TWinControl Control)
		{
			bool WasActive = this.FActive;
			this.SetActiveControl(Control);
			if (!WasActive)
				this.SetFocus();
		}

		/// <summary>
		/// A designer is exposed only while the component is in design state.
		/// </summary>
		public override Elrevia.Vcl.Classes.IDesignerNotify GetRootDesigner()
		{
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 && this.FDesigner != null)
				return this.FDesigner as Elrevia.Vcl.Classes.IDesignerNotify;
			else
				return null;
		}

		/// <summary>
		/// Renders the client area into an off-screen bitmap. A screen-compatible bitmap is
		/// selected into a memory DC, PaintTo draws the form into it, and the pixels are copied
		/// into a new TBitmap that the caller owns. The finally block restores the DC's old object
		/// before the DC and the bitmap are deleted.
		/// </summary>
		public Elrevia.Vcl.Graphics.TBitmap GetFormImage()
		{
			uint DC = 0;
			uint Bitmap = 0;
			uint MemDC = 0;
			uint Save = 0;
			int BorderSize = 0;
			Elrevia.Vcl.Graphics.TBitmap Result;
			// With WS_BORDER set, painting starts at (-1, -1), which moves the image one pixel up
			// and left so the one-pixel border falls outside the captured area.
			if ((Elrevia.Vcl.Windows.Unit.GetWindowLong(this.Handle, GWL_STYLE) & WS_BORDER) != 0)
			{
				BorderSize = -1;
			}
			else
			{
				BorderSize = 0;
			}
			// The screen DC is needed only to create a compatible bitmap, and it is released at
			// once.
			DC = Elrevia.Vcl.Windows.Unit.GetDC(0);
			Bitmap = Elrevia.Vcl.Windows.Unit.CreateCompatibleBitmap(DC, this.ClientWidth, this.ClientHeight);
			Elrevia.Vcl.Windows.Unit.ReleaseDC(0, DC);
			MemDC = Elrevia.Vcl.Windows.Unit.CreateCompatibleDC(0);
			Save = Elrevia.Vcl.Windows.Unit.SelectObject(MemDC, Bitmap);
			try
			{
				this.PaintTo(MemDC, BorderSize, BorderSize);
				Result = new Elrevia.Vcl.Graphics.TBitmap();
				Result.Width = this.ClientWidth;
				Result.Height = this.ClientHeight;
				Elrevia.Vcl.Windows.Unit.BitBlt(Result.Canvas.Handle, 0, 0, this.ClientWidth, this.ClientHeight, MemDC, 0, 0, SRCCOPY);
			}
			finally
			{
				Elrevia.Vcl.Windows.Unit.SelectObject(MemDC, Save);
				Elrevia.Vcl.Windows.Unit.DeleteDC(MemDC);
				Elrevia.Vcl.Windows.Unit.DeleteObject(Bitmap);
			}
			return Result;
		}

		public void Hide()
		{
			this.Visible = false;
		}

		/// <summary>
		/// Checks in order and stops at the first success: the OnShortCut handler (by setting
		/// Handled), the main menu (only when it is attached to a window), then every action list
		/// owned by the form or, recursively, by its owned components.
		/// </summary>
		public virtual bool IsShortCut(ref TWMKey Message)
		{
			bool Result;
			bool Handled = false;
			if (this.FOnShortCut != null)
				this.FOnShortCut(ref Message, ref Handled);
			if (!Handled && (this.Menu == null || this.Menu.WindowHandle == 0 || !this.Menu.IsShortCut(ref Message)) && !IsActionListShortCut(ref Message, this))
				Result = false;
			else
				Result = true;
			return Result;
		}

		/// <summary>
		/// Moves the form, without resizing it, so it lies within AMonitor (the form's own monitor
		/// by default). Right and bottom are clamped before left and top, so a form larger than the
		/// monitor ends up aligned to the monitor's left and top. Example: with monitor Left 0,
		/// Width 1024, a form at Left 900, Width 300 gets L = 724; a form 1200 wide first gets L =
		/// -176, then 0.
		/// </summary>
		public void MakeFullyVisible(TMonitor AMonitor = null)
		{
			int L = 0;
			int T = 0;
			if (AMonitor == null)
				AMonitor = this.Monitor;
			L = this.Left;
			T = this.Top;
			if (this.Left + this.Width > AMonitor.Left + AMonitor.Width)
				L = AMonitor.Left + AMonitor.Width - this.Width;
			if (this.Left < AMonitor.Left)
				L = AMonitor.Left;
			if (this.Top + this.Height > AMonitor.Top + AMonitor.Height)
				T = AMonitor.Top + AMonitor.Height - this.Height;
			if (this.Top < AMonitor.Top)
				T = AMonitor.Top;
			this.SetBounds(L, T, this.Width, this.Height);
		}

		/// <summary>
		/// Wheel messages go to the control on the focus path rather than to the control under the
		/// cursor; the inherited handler runs only when nothing is focused.
		/// </summary>
		public override void MouseWheelHandler(ref TMessage Message)
		{
			if (this.FFocusedControl != null)
				Message.Result = this.FFocusedControl.Perform(CM_MOUSEWHEEL, Message.WParam, Message.LParam);
			else
				base.MouseWheelHandler(ref Message);
		}

		/// <summary>
		/// Makes a raw window the owner, because CreateParams uses FInternalPopupParentWnd as
		/// WndParent when it is set. An existing window is recreated to take the new owner;
		/// otherwise UpdateControlState is called instead.
		/// </summary>
		public void RecreateAsPopup([Elrevia.Vcl.Windows.HWND] uint AWindowHandle)
		{
			this.FInternalPopupParentWnd = AWindowHandle;
			this.FInternalPopupParent = null;
			if (this.HandleAllocated())
				this.RecreateWnd();
			else
				this.UpdateControlState();
		}

		/// <summary>
		/// Posting instead of freeing lets the current message handler return before CMRelease
		/// frees the form.
		/// </summary>
		public void Release()
		{
			Elrevia.Vcl.Windows.Unit.PostMessage(this.Handle, CM_RELEASE, 0, 0);
		}

		/// <summary>
		/// Sends CM_CANCELMODE to the active control of an active form, using a message object that
		/// carries Sender and is freed afterwards. For an MDI frame, the call is then repeated on
		/// the active MDI child.
		/// </summary>
		public void SendCancelMode(TControl Sender)
		{
			if (this.Active && this.ActiveControl != null)
			{
				TCMCancelMode Message = new TCMCancelMode();
				Message.Sender = Sender;
				this.ActiveControl.Perform(CM_CANCELMODE, 0, Message.OriginalMessage.LParam);
				Object MessageObject = Message;
				Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref MessageObject);
				Message = MessageObject as TCMCancelMode;
			}
			if (this.FormStyle == TFormStyle.fsMDIForm && this.ActiveMDIChild != null)
				this.ActiveMDIChild.SendCancelMode(Sender);
		}

		/// <summary>
		/// An active form does nothing. A hidden or disabled form raises EInvalidOperation;
		/// otherwise focus goes to the active control or to the form through SetWindowFocus.
		/// </summary>
		public override void SetFocus()
		{
			if (!this.FActive)
			{
				if (!this.Visible || !this.Enabled)
					throw new Elrevia.Vcl.Classes.EInvalidOperation(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SCannotFocus"));
				this.SetWindowFocus();
			}
		}

		/// <summary>
		/// Moves focus to Control and updates Screen. This form goes to the front of Screen's
		/// custom form list, and of its form list for a TForm. The previously focused form gets
		/// CM_DEACTIVATE and this one CM_ACTIVATE, and the focus path gets CM_EXIT and CM_ENTER
		/// messages. Returns true when it finishes, and false when a focus message fails or Control
		/// is already being focused.
		/// </summary>
		public virtual bool SetFocusedControl(TWinControl Control)
		{
			bool Result = false;
			TWinControl P = null;
			uint Focus;
			// FocusCount rises on every call, including calls that return false.
			Unit.FocusCount++;
			// With a designer attached, the form's ActiveControl is left alone, though Screen's
			// active control still changes.
			if (this.FDesigner == null)
			{
				if (!Object.Equals(Control, this))
					this.FActiveControl = Control;
				else
					this.FActiveControl = null;
			}
			Unit.Screen.FActiveControl = Control;
			Unit.Screen.FActiveCustomForm = this;
			Unit.Screen.FCustomForms.Remove(this);
			Unit.Screen.FCustomForms.Insert(0, this);
			if ((Object)this is TForm)
			{
				Unit.Screen.FActiveForm = (Object)this as TForm;
				Unit.Screen.FForms.Remove(this);
				Unit.Screen.FForms.Insert(0, this);
			}
			else
			{
				Unit.Screen.FActiveForm = null;
			}
			// csFocusing on Control blocks re-entry: a nested call for the same control while its
			// focus messages are being sent skips all the work and returns false.
			if ((Control.ControlState & TControlState.csFocusing) == 0)
			{
				Control.ControlState = Control.ControlState | TControlState.csFocusing;
				try
				{
					if (!Object.Equals(Unit.Screen.FFocusedForm, this))
					{
						if (Unit.Screen.FFocusedForm != null)
						{
							// FFocusedForm is cleared before CM_DEACTIVATE goes out, so a handler
							// that queries Screen sees no focused form. On failure the pending
							// exception object is dropped and false is returned, and the finally
							// block still clears csFocusing.
							Focus = Unit.Screen.FFocusedForm.Handle;
							Unit.Screen.FFocusedForm = null;
							if (!(Unit.SendFocusMessage(Focus, CM_DEACTIVATE)))
							{
								Elrevia.Delphi.System.Unit.FExceptObject = null;
								return Result;
							}
						}
						Unit.Screen.FFocusedForm = this;
						if (!(Unit.SendFocusMessage(this.Handle, CM_ACTIVATE)))
						{
							Elrevia.Delphi.System.Unit.FExceptObject = null;
							return Result;
						}
					}
					if (this.FFocusedControl == null)
						this.FFocusedControl = this;
					if (!Object.Equals(this.FFocusedControl, Control))
					{
						// Climbs from the old focused control until it reaches an ancestor of
						// Control, sending CM_EXIT to each control it leaves; FFocusedControl
						// moves before each send. Example: with a focus path Form > Panel1 > Edit1
						// and a target Edit2 inside Panel2, Edit1 and Panel1 get CM_EXIT, which
						// leaves FFocusedControl at Form.
						while (this.FFocusedControl != null && !this.FFocusedControl.ContainsControl(Control))
						{
							Focus = this.FFocusedControl.Handle;
							this.FFocusedControl = this.FFocusedControl.Parent;
							if (!(Unit.SendFocusMessage(Focus, CM_EXIT)))
							{
								Elrevia.Delphi.System.Unit.FExceptObject = null;
								return Result;
							}
						}
						// Then descends one level at a time: the inner loop finds the child of
						// FFocusedControl that lies on the way to Control, and each such level
						// gets CM_ENTER. In the example, Panel2 and then Edit2 get CM_ENTER.
						while (!Object.Equals(this.FFocusedControl, Control))
						{
							TWinControl Child = Control;
							while (!Object.Equals(Child.Parent, this.FFocusedControl))
								Child = Child.Parent;
							this.FFocusedControl = Child;
							if (!(Unit.SendFocusMessage(Child.Handle, CM_ENTER)))
							{
								Elrevia.Delphi.System.Unit.FExceptObject = null;
								return Result;
							}
						}
						// At run time, every scrolling ancestor scrolls Control into view,
						// starting with the nearest parent.
						P = Control.Parent;
						if ((TComponentHelper.get_ComponentState(Control) & TComponentState.csDesigning) == 0 && P != null)
							do
							{
								if ((Object)P is TScrollingWinControl)
									((Object)P as TScrollingWinControl).AutoScrollInView(Control);
								P = P.Parent;
							}
							while (!(P == null));
						this.FocusChanged(Control);
						// An active OLE control other than the new one is told to UI-deactivate.
						if (this.FActiveOleControl != null && !Object.Equals(this.FActiveOleControl, Control))
							this.FActiveOleControl.Perform(CM_UIDEACTIVATE, 0, 0);
					}
				}
				finally
				{
					Control.ControlState = Control.ControlState & ~TControlState.csFocusing;
				}
				Unit.Screen.UpdateLastActive();
				Result = true;
			}
			return Result;
		}

		public void Show()
		{
			this.Visible = true;
			this.BringToFront();
		}

		/// <summary>
		/// Lets a descendant claim a key for the form before a child control handles it; the base
		/// answer is always no.
		/// </summary>
		public virtual bool WantChildKey(TControl Child, ref TMessage Message)
		{
			return false;
		}

		[Browsable(false)]
		public bool Active
		{
			get
			{
				return this.FActive;
			}
		}

		public TWinControl ActiveControl
		{
			get
			{
				return this.FActiveControl;
			}
			set
			{
				this.SetActiveControl(value);
			}
		}

		/// <summary>
		/// stored_ members decide whether a property is written when the form is streamed. Most
		/// return IsForm, so properties of a form used as a control are not written.
		/// </summary>
		public bool stored_ActiveControl()
		{
			return this.IsForm();
		}

		[Browsable(false)]
		public TBasicAction Action 
		{
			get
			{
				return base.Action;
			}
			set
			{
				base.Action = value;
			}
		}

		[Browsable(false)]
		public TWinControl ActiveOleControl 
		{
			get
			{
				return this.FActiveOleControl;
			}
			set
			{
				this.FActiveOleControl = value;
			}
		}

		public TFormBorderStyle BorderStyle
		{
			get
			{
				return this.FBorderStyle;
			}
			set
			{
				this.SetBorderStyle(value);
			}
		}

		public bool stored_BorderStyle()
		{
			return this.IsForm();
		}

		[Browsable(false)]
		public TCanvas Canvas 
		{
			get
			{
				return this.GetCanvas();
			}
		}

		public string Caption
		{
			[return: TCaption]
			get
			{
				return base.Caption;
			}
			[param: In, TCaption]
			set
			{
				base.Caption = value;
			}
		}

		public bool stored_Caption()
		{
			return this.IsForm();
		}

		public TColor Color
		{
			get
			{
				return base.Color;
			}
			set
			{
				base.Color = value;
			}
		}

		public bool stored_Color()
		{
			return base.stored_Color();
		}

		[Browsable(false)]
		public IDesignerHook Designer
		{
			get
			{
				return this.FDesigner;
			}
			set
			{
				this.SetDesigner(value);
			}
		}

		[Browsable(false)]
		public bool DropTarget 
		{
			get
			{
				return this.FDropTarget;
			}
			set
			{
				this.FDropTarget = value;
			}
		}

		public TFont Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
			}
		}

		public bool stored_Font()
		{
			return base.stored_Font();
		}

		[Browsable(false)]
		public TFormState FormState
		{
			get
			{
				return this.FFormState;
			}
		}

		[Browsable(false)]
		public string HelpFile 
		{
			get
			{
				return this.FHelpFile;
			}
			set
			{
				this.FHelpFile = value;
			}
		}

		public bool KeyPreview
		{
			get
			{
				return this.FKeyPreview;
			}
			set
			{
				this.FKeyPreview = value;
			}
		}

		public bool stored_KeyPreview()
		{
			return this.IsForm();
		}

		public TMainMenu Menu
		{
			get
			{
				return this.FMenu;
			}
			set
			{
				this.SetMenu(value);
			}
		}

		public bool stored_Menu()
		{
			return this.IsForm();
		}

		[Browsable(false)]
		public TModalResult ModalResult 
		{
			get
			{
				return this.FModalResult;
			}
			set
			{
				this.FModalResult = value;
			}
		}

		[Browsable(false)]
		public TMonitor Monitor
		{
			get
			{
				return this.GetMonitor();
			}
		}

		[Browsable(false)]
		public IOleForm OleFormObject 
		{
			get
			{
				return this.FOleForm;
			}
			set
			{
				this.FOleForm = value;
			}
		}

		[Browsable(false)]
		public TPopupMode PopupMode
		{
			get
			{
				return this.FPopupMode;
			}
			set
			{
				this.SetPopupMode(value);
			}
		}

		[Browsable(false)]
		public TCustomForm PopupParent
		{
			get
			{
				return this.FPopupParent;
			}
			set
			{
				this.SetPopupParent(value);
			}
		}

		[Browsable(false)]
		public bool ScreenSnap 
		{
			get
			{
				return this.FScreenSnap;
			}
			set
			{
				this.FScreenSnap = value;
			}
		}

		[Browsable(false)]
		public int SnapBuffer 
		{
			get
			{
				return this.FSnapBuffer;
			}
			set
			{
				this.FSnapBuffer = value;
			}
		}

		public TWindowState WindowState
		{
			get
			{
				return this.FWindowState;
			}
			set
			{
				this.SetWindowState(value);
			}
		}

		public bool stored_WindowState()
		{
			return this.IsForm();
		}
		#endregion Public

		#region Internal
		/// <summary>
		/// Installs the frame menu and the window menu into the MDI client with WM_MDISETMENU,
		/// passing 0 for either one that is missing. DrawMenu is computed before the send, so the
		/// menu bar is redrawn only when the frame's menu was a different one before the call.
		/// </summary>
		internal void RefreshMDIMenu()
		{
			if (this.FormStyle == TFormStyle.fsMDIForm && this.ClientHandle != 0)
			{
				uint MenuHandle = 0;
				if (this.Menu != null)
					MenuHandle = this.Menu.Handle;
				uint WindowMenuHandle = 0;
				if (this.WindowMenu != null)
					WindowMenuHandle = this.WindowMenu.Handle;
				bool DrawMenu = !(Elrevia.Vcl.Windows.Unit.GetMenu(this.Handle) == MenuHandle);
				Unit.SendMessage(this.ClientHandle, WM_MDISETMENU, (int)(MenuHandle), (int)(WindowMenuHandle));
				if (DrawMenu)
					Elrevia.Vcl.Windows.Unit.DrawMenuBar(this.Handle);
			}
		}

		/// <summary>
		/// Replacement window procedure for the MDI client window. It paints the client with the
		/// form's brush and paint handler, makes client-area hits transparent, and hands everything
		/// else to the previous procedure in FDefClientProc.
		/// </summary>
		internal void ClientWndProc(ref TMessage Message)
		{
			uint DC = 0;
			TWMEraseBkgnd Erase = null;
			Elrevia.Vcl.Windows.tagPAINTSTRUCT PS = default(Elrevia.Vcl.Windows.tagPAINTSTRUCT);
			TRect R = default(TRect);
			TWMPaint Paint = null;
			switch (Message.Msg)
			{
				case WM_ERASEBKGND:
					{
						Erase = new TWMEraseBkgnd(Message);
						DC = Erase.DC;
						R = this.ClientRect;
						// Fills the form's client rectangle with the form brush and then, for an
						// MDI frame, the MDI client's own rectangle; Result 1 reports the
						// background as erased.
						Elrevia.Vcl.Windows.Unit.FillRect(DC, ref R, this.Brush.Handle);
						if (this.FormStyle == TFormStyle.fsMDIForm && this.ClientHandle != 0)
						{
							Elrevia.Vcl.Windows.Unit.GetClientRect(this.ClientHandle, out R);
							Elrevia.Vcl.Windows.Unit.FillRect(Erase.DC, ref R, this.Brush.Handle);
						}
						Message.Result = 1;
					}
					break;
				// For this message the default procedure runs first. On an MDI frame, the client
				// edge is then shown only when there are no MDI children or none of them is
				// maximized.
				case 0x003F:
					{
						CallDefaultClientProc(this, ref Message);
						if (this.FFormStyle != TFormStyle.fsMDIForm)
						{
							break;
						}
						bool ShowEdge = !(this.MDIChildCount != 0 && IsMDIChildMaximized(this));
						Unit.ShowMDIClientEdge((int)this.ClientHandle, ShowEdge);
					}
					break;
				case WM_PAINT:
					{
						Paint = new TWMPaint(Message);
						DC = Paint.DC;
						// When the message carries no DC, this code owns the paint cycle:
						// BeginPaint on the client, and EndPaint in the finally block, both only
						// in that case.
						if (DC == 0)
						{
							Paint.DC = Elrevia.Vcl.Windows.Unit.BeginPaint(this.ClientHandle, out PS);
						}
						try
						{
							if (DC == 0)
							{
								// Moves the DC origin by the client window's offset inside the
								// form, so PaintHandler draws in form coordinates. Example: a
								// client whose top-left is at form point (0, 30) gets its origin
								// shifted by (0, -30).
								Elrevia.Vcl.Windows.Unit.GetWindowRect(this.ClientHandle, out R);
								R.TopLeft = this.ScreenToClient(R.TopLeft);
								Elrevia.Vcl.Controls.Unit.MoveWindowOrg(Paint.DC, -R.Left, -R.Top);
							}
							this.PaintHandler(ref Paint);
						}
						finally
						{
							if (DC == 0)
							{
								Elrevia.Vcl.Windows.Unit.EndPaint(this.ClientHandle, ref PS);
							}
						}
					}
					break;
				case WM_NCHITTEST:
					CallDefaultClientProc(this, ref Message);
					// Turning HTCLIENT into HTTRANSPARENT passes mouse input over the empty client
					// area on to the window beneath it in the same thread.
					if (Message.Result == HTCLIENT)
						Message.Result = HTTRANSPARENT;
					break;
				default:
					CallDefaultClientProc(this, ref Message);
					break;
			}
		}

		internal TCanvas GetCanvas()
		{
			return this.FCanvas;
		}

		[return: Elrevia.Vcl.Windows.HWND]
		internal uint GetClientHandle()
		{
			if (this.FClientHandle != null)
				return this.FClientHandle.Handle;
			else
				return 0;
		}

		internal TFormStyle GetFormStyle()
		{
			return this.FFormStyle;
		}

		TFormStyle IMDIForm.GetFormStyle()
		{
			return this.GetFormStyle();
		}

		/// <summary>
		/// Uses the form's own icon, falling back to the application icon when the form has none.
		/// </summary>
		[return: Elrevia.Vcl.Windows.HICON]
		internal uint GetIconHandle()
		{
			uint Result;
			Result = this.FIcon.Handle;
			if (Result == 0)
				Result = Unit.Application.GetIconHandle();
			return Result;
		}

		/// <summary>
		/// Finds the Screen monitor whose handle matches the monitor nearest to the window. If none
		/// matches, Screen's monitor list is rebuilt with GetMonitors and searched once more, and
		/// null comes back only when the refreshed list still has no match. A zero monitor handle
		/// raises the last Win32 error.
		/// </summary>
		internal TMonitor GetMonitor()
		{
			int MonitorHandle = 0;
			MonitorHandle = Elrevia.Vcl.MultiMon.Unit.MonitorFromWindow(this.Handle, Elrevia.Vcl.MultiMon.Unit.MONITOR_DEFAULTTONEAREST);
			if (MonitorHandle == 0)
				Elrevia.Vcl.SysUtils.Unit.RaiseLastWin32Error();
			for (int I = 0, Count = Unit.Screen.MonitorCount; I < Count; I++)
			{
				if (Unit.Screen.get_Monitors(I).Handle == MonitorHandle)
					return Unit.Screen.get_Monitors(I);
			}
			Unit.Screen.GetMonitors();
			for (int I = 0, Count = Unit.Screen.MonitorCount; I < Count; I++)
			{
				if (Unit.Screen.get_Monitors(I).Handle == MonitorHandle)
					return Unit.Screen.get_Monitors(I);
			}
			return null;
		}

		/// <summary>
		/// 0 stands for unscaled, and the screen's value is reported instead.
		/// </summary>
		internal int GetPixelsPerInch()
		{
			int Result;
			Result = this.FPixelsPerInch;
			if (Result == 0)
				Result = Unit.Screen.PixelsPerInch;
			return Result;
		}

		/// <summary>
		/// Created on first use. Code that only needs to inspect the list (WMDestroy,
		/// DestroyHandle, Notification) reads FPopupChildren directly and checks it for null, so it
		/// does not create an empty list.
		/// </summary>
		internal TList GetPopupChildren()
		{
			if (this.FPopupChildren == null)
				this.FPopupChildren = new TList();
			return this.FPopupChildren;
		}

		internal TList GetRecreateChildren()
		{
			if (this.FRecreateChildren == null)
				this.FRecreateChildren = new TList();
			return this.FRecreateChildren;
		}

		internal bool GetScaled()
		{
			return this.FPixelsPerInch != 0;
		}

		/// <summary>
		/// Height of the digit 0 in the form's current canvas font. This is the value streamed as
		/// TextHeight and compared in ReadState.
		/// </summary>
		internal int GetTextHeight()
		{
			return this.Canvas.TextHeight("0");
		}

		/// <summary>
		/// With new-style controls, the big icon is sent with WM_SETICON, except for dialog-style
		/// forms. Otherwise a minimized form is repainted, because WMPaint draws the icon itself
		/// while the form is iconic.
		/// </summary>
		internal void IconChanged(Object Sender)
		{
			if (Elrevia.Vcl.Controls.Unit.NewStyleControls)
			{
				if (this.HandleAllocated() && this.BorderStyle != TFormBorderStyle.bsDialog)
					Unit.SendMessage(this.Handle, WM_SETICON, ICON_BIG, (int)(this.GetIconHandle()));
			}
			else if ((int)Elrevia.Vcl.Windows.Unit.IsIconic(this.Handle) != 0)
				this.Invalidate();
		}

		/// <summary>
		/// AutoScroll is stored only when it differs from the default that SetBorderStyle applies:
		/// true for sizeable borders, false otherwise. Example: a bsDialog form with AutoScroll
		/// true is stored; a bsSizeable form with AutoScroll true is not.
		/// </summary>
		internal bool IsAutoScrollStored()
		{
			if (this.IsForm())
			{
				bool Sizeable = this.BorderStyle == TFormBorderStyle.bsSizeable || this.BorderStyle == TFormBorderStyle.bsSizeToolWin;
				return this.AutoScroll != Sizeable;
			}
			return false;
		}

		/// <summary>
		/// Client size and form size are stored as alternatives: Width and Height when the form
		/// scrolls or has a scroll range, ClientWidth and ClientHeight otherwise.
		/// </summary>
		internal bool IsClientSizeStored()
		{
			return !this.IsFormSizeStored();
		}

		/// <summary>
		/// The form counts as a form, rather than a control, whenever IsControl is false.
		/// </summary>
		internal bool IsForm()
		{
			return !this.IsControl;
		}

		internal bool IsFormSizeStored()
		{
			return this.AutoScroll || this.HorzScrollBar.Range != 0 || this.VertScrollBar.Range != 0;
		}

		internal bool IsIconStored()
		{
			return this.IsForm() && this.Icon.Handle != 0;
		}

		/// <summary>
		/// Merges or unmerges this form's menu into the main form's menu. Nothing happens for modal
		/// forms, for the main form itself, or when the main form has no menu. An MDI frame acting
		/// as main form accepts merges only from MDI children. The source menu is the form's menu
		/// when it auto-merges or the form is an MDI child, and null at design time.
		/// </summary>
		internal void MergeMenu(bool MergeState)
		{
			if (((this.FFormState & TFormState.fsModal) == 0) && Unit.Application.MainForm != null && Unit.Application.MainForm.Menu != null && !Object.Equals(Unit.Application.MainForm, this))
			{
				if (this.FormStyle == TFormStyle.fsMDIChild || Unit.Application.MainForm.FormStyle != TFormStyle.fsMDIForm)
				{
					TMainMenu Src = null;
					if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) && this.Menu != null)
					{
						if (this.Menu.AutoMerge || this.FormStyle == TFormStyle.fsMDIChild)
						{
							Src = this.Menu;
						}
					}
					TMainMenu Dest = Unit.Application.MainForm.Menu;
					if (MergeState)
					{
						Dest.Merge(Src);
					}
					else
					{
						Dest.Unmerge(Src);
					}
				}
			}
		}

		/// <summary>
		/// Reads and discards a streamed value that has no matching member: IgnoreFontProperty only
		/// switches ParentFont on when true, and IgnoreIdent consumes OldCreateOrder without
		/// effect.
		/// </summary>
		internal void ReadIgnoreFontProperty(TReader Reader)
		{
			if (Reader.ReadBoolean())
				this.ParentFont = true;
		}

		internal void IgnoreIdent(TReader Reader)
		{
			Reader.ReadIdent();
		}

		internal void ReadTextHeight(TReader Reader)
		{
			this.FTextHeight = Reader.ReadInteger();
		}

		/// <summary>
		/// Only activation does more than store the flag. A form with no active control picks the
		/// first control in tab order at run time, merges its menu into the main form and takes
		/// window focus. Deactivation does not unmerge the menu here.
		/// </summary>
		internal void SetActive(bool Value)
		{
			this.FActive = Value;
			if (this.FActiveOleControl != null)
				this.FActiveOleControl.Perform(CM_DOCWINDOWACTIVATE, Value ? 1 : 0, 0);
			if (Value)
			{
				if (this.ActiveControl == null && ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0))
					this.ActiveControl = this.FindNextControl(null, true, true, false);
				this.MergeMenu(true);
				this.SetWindowFocus();
			}
		}

		/// <summary>
		/// Validates before storing, except at design time. The form itself, a control belonging to
		/// another form, or (outside loading) a control that cannot focus raises EInvalidOperation.
		/// While loading, CanFocus is not checked and no focus moves; Loaded checks the stored
		/// control again later.
		/// </summary>
		internal void SetActiveControl(TWinControl Control)
		{
			if (!Object.Equals(this.FActiveControl, Control))
			{
				if (Control != null && ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0))
					if (Object.Equals(Control, this) || !Object.Equals(Unit.GetParentForm(Control, true), this) || ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) && !Control.CanFocus())
						throw new Elrevia.Vcl.Classes.EInvalidOperation(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SCannotFocus"));
				this.FActiveControl = Control;
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
				{
					if (this.FActive)
						this.SetWindowFocus();
					this.ActiveChanged();
				}
			}
		}

		/// <summary>
		/// Border icons and border style are built into the window styles by CreateParams, so a
		/// change recreates the window, except for a top-level form in the designer.
		/// </summary>
		internal void SetBorderIcons(TBorderIcons Value)
		{
			if (this.FBorderIcons != Value)
			{
				this.FBorderIcons = Value;
				if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) || ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) && this.Parent != null)
					this.RecreateWnd();
			}
		}

		/// <summary>
		/// AutoScroll follows the border style: on for sizeable borders and off for all others.
		/// IsAutoScrollStored relies on this default.
		/// </summary>
		internal void SetBorderStyle(TFormBorderStyle Value)
		{
			if (this.FBorderStyle != Value)
			{
				this.FBorderStyle = Value;
				switch (this.FBorderStyle)
				{
					case TFormBorderStyle.bsSizeable:
					case TFormBorderStyle.bsSizeToolWin:
						this.AutoScroll = true;
						break;
					default:
						this.AutoScroll = false;
						break;
				}
				if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) || ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) && this.Parent != null)
					this.RecreateWnd();
			}
		}

		/// <summary>
		/// While the form is being read, the client size is only stashed and flagged in
		/// ScalingFlags; ReadState scales it and applies it once all properties are in. Outside
		/// reading it is applied at once.
		/// </summary>
		internal void SetClientHeight(int Value)
		{
			if ((this.ControlState & TControlState.csReadingState) != 0)
			{
				this.FClientHeight = Value;
				this.ScalingFlags = this.ScalingFlags | TScalingFlags.sfHeight;
			}
			else
			{
				base.ClientHeight = Value;
			}
		}

		internal void SetClientWidth(int Value)
		{
			if ((this.ControlState & TControlState.csReadingState) != 0)
			{
				this.FClientWidth = Value;
				this.ScalingFlags = this.ScalingFlags | TScalingFlags.sfWidth;
			}
			else
			{
				base.ClientWidth = Value;
			}
		}

		internal void SetDesigner(IDesignerHook ADesigner)
		{
			this.FDesigner = ADesigner;
		}

		/// <summary>
		/// At run time the handle is destroyed because the style changes how CreateParams and
		/// CreateWnd build the window, and UpdateControlState then runs. poDesigned is not kept for
		/// MDI children, and a change to or from the frame style resets a non-3D color to
		/// NormalColor. An MDI child is made visible.
		/// </summary>
		internal void SetFormStyle(TFormStyle Value)
		{
			if (this.FFormStyle != Value)
			{
				if (Value == TFormStyle.fsMDIChild && this.Position == TPosition.poDesigned)
					this.Position = TPosition.poDefault;
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
					this.DestroyHandle();
				TFormStyle OldStyle = this.FFormStyle;
				this.FFormStyle = Value;
				if (Value == TFormStyle.fsMDIForm || OldStyle == TFormStyle.fsMDIForm)
					if (!this.Ctl3D)
						this.Color = this.NormalColor();
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
					this.UpdateControlState();
				if (Value == TFormStyle.fsMDIChild)
					this.Visible = true;
			}
		}

		internal void SetIcon(TIcon Value)
		{
			this.FIcon.Assign(Value);
		}

		/// <summary>
		/// Refuses a menu already used by another form on Screen (SDuplicateMenus). The previous
		/// menu is detached from the window, and a destroying menu or form makes the value null. A
		/// non-merging menu, or any menu at design time, is attached with SetMenu. An auto-merging
		/// menu on a normal form leaves the window's menu bar empty, and dialog-style forms at run
		/// time get no menu bar. Finally the menu is merged if the form is active, and the MDI menu
		/// is refreshed.
		/// </summary>
		internal void SetMenu(TMainMenu Value)
		{
			if (Value != null)
			{
				for (int I = 0, Count = Unit.Screen.FormCount; I < Count; I++)
				{
					if (Object.Equals(Unit.Screen.get_Forms(I).Menu, Value) && !Object.Equals(Unit.Screen.get_Forms(I), this))
						throw Elrevia.Vcl.Classes.EInvalidOperation.CreateFmt(Elrevia.Vcl.Classes.EInvalidOperation.EInvalidOperationClass.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SDuplicateMenus"), new object[] { TComponentHelper.get_Name(Value) });
				}
			}
			if (this.FMenu != null)
				this.FMenu.WindowHandle = 0;
			if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) != 0) || Value != null && ((TComponentHelper.get_ComponentState(Value) & TComponentState.csDestroying) != 0))
				Value = null;
			this.FMenu = Value;
			if (Value != null)
			{
				Value.FreeNotification(this);
			}
			if (Value != null && (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) || this.BorderStyle != TFormBorderStyle.bsDialog))
			{
				if (!this.Menu.AutoMerge && this.FormStyle != TFormStyle.fsMDIChild || ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0))
				{
					if (this.HandleAllocated())
					{
						if (Elrevia.Vcl.Windows.Unit.GetMenu(this.Handle) != this.Menu.Handle)
							Elrevia.Vcl.Windows.Unit.SetMenu(this.Handle, this.Menu.Handle);
						Value.WindowHandle = this.Handle;
					}
				}
				else if (this.FormStyle != TFormStyle.fsMDIChild)
				{
					if (this.HandleAllocated())
						Elrevia.Vcl.Windows.Unit.SetMenu(this.Handle, 0);
				}
			}
			else
			{
				if (this.HandleAllocated())
					Elrevia.Vcl.Windows.Unit.SetMenu(this.Handle, 0);
			}
			if (this.Active)
				this.MergeMenu(true);
			this.RefreshMDIMenu();
		}

		/// <summary>
		/// Accepts 0 or values of at least 36; values from 1 to 35, and values equal to the current
		/// reading, are ignored. While loading, the field is overwritten only if it is already
		/// non-zero, so an unscaled form stays unscaled. Example: with a screen at 120 and
		/// FPixelsPerInch 0, assigning 96 during loading leaves 0.
		/// </summary>
		internal void SetPixelsPerInch(int Value)
		{
			if (Value != this.GetPixelsPerInch())
				if (Value == 0 || Value >= 36)
					if (((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) || this.FPixelsPerInch != 0)
						this.FPixelsPerInch = Value;
		}

		/// <summary>
		/// A position change recreates the window at run time, because CreateParams derives the
		/// default coordinates and size from it.
		/// </summary>
		internal void SetPosition(TPosition Value)
		{
			if (this.FPosition != Value)
			{
				this.FPosition = Value;
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
					this.RecreateWnd();
			}
		}

		/// <summary>
		/// Switching to pmAuto drops an explicit popup parent. Both remembered owners are reset so
		/// the next CreateParams picks the owner again, and an existing run-time window is
		/// recreated for that.
		/// </summary>
		internal void SetPopupMode(TPopupMode Value)
		{
			if (Value != this.FPopupMode)
			{
				this.FPopupMode = Value;
				if (Value == TPopupMode.pmAuto && this.FPopupParent != null)
					this.PopupParent = null;
				this.FInternalPopupParent = null;
				this.FInternalPopupParentWnd = 0;
				if (this.HandleAllocated() && ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0))
					this.RecreateWnd();
			}
		}

		/// <summary>
		/// Moves the free notification from the old parent to the new one and sets pmExplicit
		/// directly in the field, so SetPopupMode's recreate is not triggered a second time.
		/// Clearing the parent keeps the current mode.
		/// </summary>
		internal void SetPopupParent(TCustomForm Value)
		{
			if (!Object.Equals(Value, this.FPopupParent))
			{
				if (this.FPopupParent != null)
					this.FPopupParent.RemoveFreeNotification(this);
				this.FPopupParent = Value;
				if (Value != null)
				{
					Value.FreeNotification(this);
					this.FPopupMode = TPopupMode.pmExplicit;
				}
				this.FInternalPopupParent = null;
				this.FInternalPopupParentWnd = 0;
				if (this.HandleAllocated() && ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0))
					this.RecreateWnd();
			}
		}

		/// <summary>
		/// Turning scaling on captures the current screen resolution; turning it off stores 0.
		/// </summary>
		internal void SetScaled(bool Value)
		{
			if (Value != this.GetScaled())
			{
				this.FPixelsPerInch = 0;
				if (Value)
					this.FPixelsPerInch = Unit.Screen.PixelsPerInch;
			}
		}

		/// <summary>
		/// Window focus goes to the active control, or to the form itself when there is no active
		/// control or a designer is attached. CM_UIACTIVATE is sent only if focus actually landed
		/// there.
		/// </summary>
		internal void SetWindowFocus()
		{
			TWinControl W = null;
			if (this.FActiveControl != null && this.FDesigner == null)
				W = this.FActiveControl;
			else
				W = this;
			Elrevia.Vcl.Windows.Unit.SetFocus(W.Handle);
			if (Elrevia.Vcl.Windows.Unit.GetFocus() == W.Handle)
				W.Perform(CM_UIACTIVATE, 0, 0);
		}

		/// <summary>
		/// RefreshMDIMenu passes the window menu handle to the MDI client, so a new value takes
		/// effect at once.
		/// </summary>
		internal void SetWindowMenu(TMenuItem Value)
		{
			if (!Object.Equals(this.FWindowMenu, Value))
			{
				this.FWindowMenu = Value;
				if (Value != null)
				{
					Value.FreeNotification(this);
				}
				this.RefreshMDIMenu();
			}
		}

		/// <summary>
		/// The object menu item starts out disabled.
		/// </summary>
		internal void SetObjectMenuItem(TMenuItem Value)
		{
			this.FObjectMenuItem = Value;
			if (Value != null)
			{
				Value.FreeNotification(this);
				Value.Enabled = false;
			}
		}

		/// <summary>
		/// At run time, a showing window is sent the show command that Unit.ShowCommands holds for
		/// the new state. Otherwise the state is only stored, and CreateParams turns it into
		/// WS_MINIMIZE or WS_MAXIMIZE when the window is created.
		/// </summary>
		internal void SetWindowState(TWindowState Value)
		{
			if (this.FWindowState != Value)
			{
				this.FWindowState = Value;
				if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) && this.Showing)
					Elrevia.Vcl.Windows.Unit.ShowWindow(this.Handle, Unit.ShowCommands[(int)Value]);
			}
		}

		/// <summary>
		/// Moves the form onto the monitor chosen by DefaultMonitor (the main form's, the active
		/// form's, or the primary monitor) when that differs from its current monitor. Centered
		/// positions are centered on the target. Any other position keeps its offset from the
		/// current monitor's origin and is pulled back inside the target's right and bottom edges.
		/// </summary>
		internal void SetWindowToMonitor()
		{
			if (this.FDefaultMonitor != TDefaultMonitor.dmDesktop && Unit.Application.MainForm != null)
			{
				int TargetMonitor = 0;
				if (this.FDefaultMonitor == TDefaultMonitor.dmMainForm)
					TargetMonitor = Unit.Application.MainForm.Monitor.Handle;
				else if (this.FDefaultMonitor == TDefaultMonitor.dmActiveForm && Unit.Screen.ActiveCustomForm != null)
					TargetMonitor = Unit.Screen.ActiveCustomForm.Monitor.Handle;
				else if (this.FDefaultMonitor == TDefaultMonitor.dmPrimary)
					TargetMonitor = Unit.Screen.get_Monitors(0).Handle;
				int CurrentMonitor = this.Monitor.Handle;
				for (int I = 0, Count = Unit.Screen.MonitorCount; I < Count; I++)
				{
					if (Unit.Screen.get_Monitors(I).Handle == TargetMonitor && TargetMonitor != CurrentMonitor)
					{
						for (int J = 0, Count2 = Unit.Screen.MonitorCount; J < Count2; J++)
						{
							if (Unit.Screen.get_Monitors(J).Handle == CurrentMonitor)
								if (this.FPosition == TPosition.poScreenCenter)
									this.SetBounds(Unit.Screen.get_Monitors(I).Left + (Unit.Screen.get_Monitors(I).Width - this.Width) / 2, Unit.Screen.get_Monitors(I).Top + (Unit.Screen.get_Monitors(I).Height - this.Height) / 2, this.Width, this.Height);
								else if (this.FPosition == TPosition.poMainFormCenter)
									this.SetBounds(Unit.Screen.get_Monitors(I).Left + (Unit.Screen.get_Monitors(I).Width - this.Width) / 2, Unit.Screen.get_Monitors(I).Top + (Unit.Screen.get_Monitors(I).Height - this.Height) / 2, this.Width, this.Height);
								else
								{
									// Example: with the current monitor at Left 0, the form at
									// Left 100 with Width 400, and a target at Left 1920 with
									// Width 1280, NewLeft = 2020; 2420 does not pass 3200, so it
									// stays.
									int NewLeft = Unit.Screen.get_Monitors(I).Left + this.Left - Unit.Screen.get_Monitors(J).Left;
									if (NewLeft + this.Width > Unit.Screen.get_Monitors(I).Left + Unit.Screen.get_Monitors(I).Width)
										NewLeft = Unit.Screen.get_Monitors(I).Left + Unit.Screen.get_Monitors(I).Width - this.Width;
									int NewTop = Unit.Screen.get_Monitors(I).Top + this.Top - Unit.Screen.get_Monitors(J).Top;
									if (NewTop + this.Height > Unit.Screen.get_Monitors(I).Top + Unit.Screen.get_Monitors(I).Height)
										NewTop = Unit.Screen.get_Monitors(I).Top + Unit.Screen.get_Monitors(I).Height - this.Height;
									this.SetBounds(NewLeft, NewTop, this.Width, this.Height);
								}
						}
					}
				}
			}
		}

		internal void WritePixelsPerInch(TWriter Writer)
		{
			Writer.WriteInteger(this.GetPixelsPerInch());
		}

		internal void WriteTextHeight(TWriter Writer)
		{
			Writer.WriteInteger(this.GetTextHeight());
		}

		/// <summary>
		/// MDI frames default to the application workspace color and other forms to the window
		/// color. CMCtl3DChanged and SetFormStyle switch between this color and clBtnFace.
		/// </summary>
		internal TColor NormalColor()
		{
			TColor Result = TColor.clWindow;
			if (this.FormStyle == TFormStyle.fsMDIForm)
				Result = TColor.clAppWorkSpace;
			return Result;
		}

		/// <summary>
		/// Actions go first to the active control, then to the form, then depth-first to every
		/// visible child, and the first one to accept wins. Nothing runs at design time or while
		/// the form is not showing.
		/// </summary>
		internal bool ActionExecute(TBasicAction Action)
		{
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 || !this.Showing)
				return false;
			return ExecuteControlAction(Action, this.ActiveControl) || ExecuteControlAction(Action, this) || ExecuteChildActions(Action, this);
		}

		internal bool ActionUpdate(TBasicAction Action)
		{
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 || !this.Showing)
				return false;
			return UpdateControlAction(Action, this.ActiveControl) || UpdateControlAction(Action, this) || UpdateChildActions(Action, this);
		}

		/// <summary>
		/// Applies alpha and color-key settings at run time when the system supports layered
		/// attributes and a handle exists. With either effect on, the window gains WS_EX_LAYERED
		/// and the flags come from the lookup tables; for example, AlphaBlend on and
		/// TransparentColor off gives LWA_ALPHA | 0. With both off, the style is removed and the
		/// whole window, frame and children included, is redrawn.
		/// </summary>
		internal void SetLayeredAttribs()
		{
			if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) && Unit.SupportsLayeredWindowAttributes && this.HandleAllocated())
			{
				int ExStyle = Elrevia.Vcl.Windows.Unit.GetWindowLong(this.Handle, GWL_EXSTYLE);
				if (this.FAlphaBlend || this.FTransparentColor)
				{
					if ((ExStyle & WS_EX_LAYERED) == 0)
						Elrevia.Vcl.Windows.Unit.SetWindowLong(this.Handle, GWL_EXSTYLE, ExStyle | WS_EX_LAYERED);
					Elrevia.Vcl.Windows.Unit.SetLayeredWindowAttributes((int)(this.Handle), (uint)((int)(this.FTransparentColorValue)), this.FAlphaBlendValue, (uint)(UseAlpha[this.FAlphaBlend ? 1 : 0] | UseColorKey[this.FTransparentColor ? 1 : 0]));
				}
				else
				{
					Elrevia.Vcl.Windows.Unit.SetWindowLong(this.Handle, GWL_EXSTYLE, ExStyle & ~WS_EX_LAYERED);
					Elrevia.Vcl.Windows.Unit.RedrawWindow(this.Handle, IntPtr.Zero, 0, RDW_ERASE | RDW_INVALIDATE | RDW_FRAME | RDW_ALLCHILDREN);
				}
			}
		}

		/// <summary>
		/// Each of these setters stores the value only when it changes and then reapplies the
		/// layered attributes to an existing window.
		/// </summary>
		internal void SetAlphaBlend([In] bool Value)
		{
			if (this.FAlphaBlend != Value)
			{
				this.FAlphaBlend = Value;
				this.SetLayeredAttribs();
			}
		}

		internal void SetAlphaBlendValue([In] byte Value)
		{
			if (this.FAlphaBlendValue != Value)
			{
				this.FAlphaBlendValue = Value;
				this.SetLayeredAttribs();
			}
		}

		internal void SetTransparentColor([In] bool Value)
		{
			if (this.FTransparentColor != Value)
			{
				this.FTransparentColor = Value;
				this.SetLayeredAttribs();
			}
		}

		internal void SetTransparentColorValue([In] TColor Value)
		{
			if (this.FTransparentColorValue != Value)
			{
				this.FTransparentColorValue = Value;
				this.SetLayeredAttribs();
			}
		}

		/// <summary>
		/// At creation time the layered style is added up front when either effect is on, matching
		/// what SetLayeredAttribs sets on a live window.
		/// </summary>
		internal void InitAlphaBlending(ref TCreateParams Params)
		{
			if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) && Unit.SupportsLayeredWindowAttributes)
				if (this.FAlphaBlend || this.FTransparentColor)
					Params.ExStyle = Params.ExStyle | WS_EX_LAYERED;
		}
		#endregion Internal

		#region Messages
		/// <summary>
		/// While the form is not minimized, the inherited paint runs with csCustomPaint set around
		/// it. A minimized form draws only its icon, at the top-left of the window.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_PAINT)]
		public virtual void WMPaint(ref TWMPaint Message)
		{
			Elrevia.Vcl.Windows.tagPAINTSTRUCT PS = default(Elrevia.Vcl.Windows.tagPAINTSTRUCT);
			if ((int)Elrevia.Vcl.Windows.Unit.IsIconic(this.Handle) == 0)
			{
				this.ControlState = this.ControlState | TControlState.csCustomPaint;
				base.WMPaint(ref Message);
				this.ControlState = this.ControlState & ~TControlState.csCustomPaint;
			}
			else
			{
				uint DC = Elrevia.Vcl.Windows.Unit.BeginPaint(this.Handle, out PS);
				Elrevia.Vcl.Windows.Unit.DrawIcon(DC, 0, 0, this.GetIconHandle());
				Elrevia.Vcl.Windows.Unit.EndPaint(this.Handle, ref PS);
			}
		}

		[Elrevia.Delphi.System.MessageMethod(WM_NCPAINT)]
		public virtual void WMNCPaint(ref TWMNCPaint Message)
		{
			base.WMNCPaint(ref Message);
			if (this.FDesigner != null && this.Parent != null)
				this.FDesigner.PaintMenu();
		}

		/// <summary>
		/// A minimized form renumbers the message to WM_ICONERASEBKGND and passes it to
		/// DefaultHandler instead of erasing normally.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_ERASEBKGND)]
		public virtual void WMEraseBkgnd(ref TWMEraseBkgnd Message)
		{
			if ((int)Elrevia.Vcl.Windows.Unit.IsIconic(this.Handle) == 0)
				base.WMEraseBkgnd(ref Message);
			else
			{
				Message.Msg = WM_ICONERASEBKGND;
				object Msg = Message;
				this.DefaultHandler(ref Msg);
				Message = Msg as TWMEraseBkgnd;
			}
		}

		/// <summary>
		/// Only MDI children act on this. At run time the client area is filled with the main
		/// form's brush; at design time the default handler runs. Other forms do nothing.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_ICONERASEBKGND)]
		public virtual void WMIconEraseBkgnd(ref TWMEraseBkgnd Message)
		{
			if (this.FormStyle == TFormStyle.fsMDIChild)
				if (this.FormStyle == TFormStyle.fsMDIChild && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
				{
					uint DC = Message.DC;
					TRect R = this.ClientRect;
					Elrevia.Vcl.Windows.Unit.FillRect(DC, ref R, Unit.Application.MainForm.Brush.Handle);
				}
				else
				{
					object Msg = Message;
					this.DefaultHandler(ref Msg);
					Message = Msg as TWMEraseBkgnd;
				}
		}

		[Elrevia.Delphi.System.MessageMethod(WM_QUERYDRAGICON)]
		public virtual void WMQueryDragIcon(ref TWMNoParams Message)
		{
			Message.Result = (int)this.GetIconHandle();
		}

		/// <summary>
		/// The default handler runs first so the window exists. The menu is then applied to it
		/// again and, at run time, the system menu is adjusted to the border settings.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_NCCREATE)]
		public virtual void WMNCCreate(ref TWMNCCreate Message)
		{
			object Msg = Message;
			this.DefaultHandler(ref Msg);
			Message = Msg as TWMNCCreate;
			this.SetMenu(this.FMenu);
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
				ModifySystemMenu(this);
		}

		/// <summary>
		/// A form embedded in the designer uses the default hit test and bypasses the inherited
		/// handling.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_NCHITTEST)]
		public virtual void WMNCHitTest(ref TWMPosition Message)
		{
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 && this.Parent != null)
			{
				object Msg = Message;
				this.DefaultHandler(ref Msg);
				Message = Msg as TWMPosition;
			}
			else
				base.WMNCHitTest(ref Message);
		}

		/// <summary>
		/// A caption click on a dockable, non-minimized form at run time skips the inherited
		/// caption handling. SetWindowPos is called with move, size and z-order all suppressed, and
		/// a button-up with the same parameters is posted. An active form then begins a dock drag,
		/// immediately unless it is floating.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_NCLBUTTONDOWN)]
		public virtual void WMNCLButtonDown(ref TWMNCHitMessage Message)
		{
			if (Message.HitTest == HTCAPTION && this.DragKind == TDragKind.dkDock && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && (int)Elrevia.Vcl.Windows.Unit.IsIconic(this.Handle) == 0)
			{
				Elrevia.Vcl.Windows.Unit.SetWindowPos(this.Handle, 0, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER);
				Elrevia.Vcl.Windows.Unit.PostMessage(this.Handle, WM_NCLBUTTONUP, Elrevia.Vcl.Messages.Unit.UnwrapMessage(Message).WParam, Elrevia.Vcl.Messages.Unit.UnwrapMessage(Message).LParam);
				if (this.Active)
					this.BeginDrag(!this.Floating, -1);
			}
			else
				base.WMNCLButtonDown(ref Message);
		}

		/// <summary>
		/// Before the handle goes, the form records what must be rebuilt with it: popup children
		/// with live handles are queued for CreateWnd. A form with a form owner queues itself with
		/// that owner (once, and only if it is listed as that owner's popup child). Otherwise an
		/// owner window other than the application's gets CM_POPUPHWNDDESTROY with a marshalled
		/// TPopupFormInfo.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_DESTROY)]
		public virtual void WMDestroy(ref TWMNoParams Message)
		{
			if (this.FPopupChildren != null)
			{
				for (int I = 0, Count = this.FPopupChildren.Count; I < Count; I++)
				{
					if ((this.FPopupChildren[I] as TCustomForm).HandleAllocated())
						this.GetRecreateChildren().Add(this.FPopupChildren[I]);
				}
			}
			if (this.FInternalPopupParent != null)
			{
				if (this.FInternalPopupParent.GetRecreateChildren().IndexOf(this) < 0 && this.FInternalPopupParent.GetPopupChildren().IndexOf(this) > -1)
					this.FInternalPopupParent.GetRecreateChildren().Add(this);
			}
			else
			{
				uint OwnerWnd = this.GetOwnerWindow();
				if (OwnerWnd != 0 && OwnerWnd != Unit.Application.Handle)
				{
					TPopupFormInfo Info = new TPopupFormInfo();
					Info.PopupID = Unit.Application.AddPopupForm(this);
					Info.PopupWnd = this.WindowHandle;
					Info.IsPopup = this.FInternalPopupParentWnd != 0;
					// The info block lives in unmanaged memory only for the synchronous
					// SendMessage; DestroyStructure and FreeHGlobal run in the finally block
					// whether or not the send throws.
					IntPtr InfoPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TPopupFormInfo)));
					try
					{
						Marshal.StructureToPtr(Info, InfoPtr, false);
						Unit.SendMessage(OwnerWnd, CM_POPUPHWNDDESTROY, (int)InfoPtr, (int)Unit.Application.PopupControlWnd);
					}
					finally
					{
						Marshal.DestroyStructure(InfoPtr, typeof(TPopupFormInfo));
						Marshal.FreeHGlobal(InfoPtr);
					}
				}
				this.FInternalPopupParentWnd = 0;
			}
			// The big icon is cleared, and for forms other than MDI children the menu is detached
			// from the dying window.
			if (Elrevia.Vcl.Controls.Unit.NewStyleControls)
				Unit.SendMessage(this.Handle, WM_SETICON, ICON_BIG, 0);
			if (this.FMenu != null && this.FormStyle != TFormStyle.fsMDIChild)
			{
				Elrevia.Vcl.Windows.Unit.SetMenu(this.Handle, 0);
				this.FMenu.WindowHandle = 0;
			}
			base.WMDestroy(ref Message);
		}

		/// <summary>
		/// Ctl 0 means the command came from a menu rather than a control. The menu gets the first
		/// chance, and the inherited handler runs only when there is no menu or the menu does not
		/// dispatch the item.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_COMMAND)]
		public virtual void WMCommand(ref TWMCommand Message)
		{
			if (Message.Ctl != 0 || this.Menu == null || !this.Menu.DispatchCommand(Message.ItemID))
				base.WMCommand(ref Message);
		}

		[Elrevia.Delphi.System.MessageMethod(WM_INITMENUPOPUP)]
		public virtual void WMInitMenuPopup(ref TWMInitMenuPopup Message)
		{
			if (this.FMenu != null)
				this.FMenu.DispatchPopup(Message.MenuPopup);
		}

		/// <summary>
		/// The menu tries to match the character first; a zero result means no match, and the
		/// default handler takes over.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_MENUCHAR)]
		public virtual void WMMenuChar(ref TWMMenuChar Message)
		{
			if (this.Menu != null)
			{
				this.Menu.ProcessMenuChar(Message);
				if (Message.Result == 0)
				{
					object Msg = Message;
					this.DefaultHandler(ref Msg);
					Message = Msg as TWMMenuChar;
				}
			}
			else
			{
				object Msg = Message;
				this.DefaultHandler(ref Msg);
				Message = Msg as TWMMenuChar;
			}
		}

		/// <summary>
		/// Shows the selected item's long hint in Application.Hint, or clears it. A MenuFlag of
		/// 0xFFFF with IDItem 0 is the Win32 signal that the menu closed, so no item is looked up.
		/// Popup entries are found by their submenu handle and other entries by command ID.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_MENUSELECT)]
		public virtual void WMMenuSelect(ref TWMMenuSelect Message)
		{
			if (this.FMenu != null)
			{
				TMenuItem MenuItem = null;
				if (Message.MenuFlag != 0xFFFF || Message.IDItem != 0)
				{
					TFindItemKind FindKind = TFindItemKind.fkCommand;
					int ID = Message.IDItem;
					if ((Message.MenuFlag & MF_POPUP) != 0)
					{
						FindKind = TFindItemKind.fkHandle;
						ID = (int)Elrevia.Vcl.Windows.Unit.GetSubMenu(Message.Menu, ID);
					}
					MenuItem = this.FMenu.FindItem(ID, FindKind);
				}
				if (MenuItem != null)
					Unit.Application.Hint = Elrevia.Vcl.Controls.Unit.GetLongHint(MenuItem.Hint);
				else
					Unit.Application.Hint = "";
			}
		}

		/// <summary>
		/// At run time an MDI frame ignores WM_ACTIVATE for its active state; MDI children take
		/// their activation from WM_MDIACTIVATE instead.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_ACTIVATE)]
		public virtual void WMActivate(ref TWMActivate Message)
		{
			if (this.FormStyle != TFormStyle.fsMDIForm || (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
				this.SetActive(Message.Active != 0);
		}

		[Elrevia.Delphi.System.MessageMethod(WM_CLOSE)]
		public virtual void WMClose(ref TWMNoParams Message)
		{
			this.Close();
		}

		/// <summary>
		/// The session may end only if CloseQuery agrees: Result 1 allows it and 0 refuses.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_QUERYENDSESSION)]
		public virtual void WMQueryEndSession(ref TWMQueryEndSession Message)
		{
			Message.Result = this.CloseQuery() ? 1 : 0;
		}

		/// <summary>
		/// The low four bits of the command are masked off, as Win32 requires. Minimizing the main
		/// form is handed to the application's window procedure. At run time a Move command on an
		/// aligned, non-minimized form is dropped, so the system Move does nothing for it. After a
		/// minimize or restore, an aligned form requests realignment.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_SYSCOMMAND)]
		public virtual void WMSysCommand(ref TWMSysCommand Message)
		{
			if ((Message.CmdType & 0xFFF0) == SC_MINIMIZE && Object.Equals(Unit.Application.MainForm, this))
			{
				TMessage Original = Message.OriginalMessage;
				Unit.Application.WndProc(ref Original);
			}
			else if ((Message.CmdType & 0xFFF0) != SC_MOVE || (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 || this.Align == TAlign.alNone || this.WindowState == TWindowState.wsMinimized)
				base.WMSysCommand(ref Message);
			if ((Message.CmdType & 0xFFF0) == SC_MINIMIZE || (Message.CmdType & 0xFFF0) == SC_RESTORE)
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && this.Align != TAlign.alNone)
					this.RequestAlign();
		}

		/// <summary>
		/// When the parent closes, the current minimized, maximized or normal state is saved in
		/// FShowAction before the default handling. When the parent reopens, the saved state is
		/// shown again and cleared, and the default handling is skipped.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_SHOWWINDOW)]
		public virtual void WMShowWindow(ref TWMShowWindow Message)
		{
			object Msg;
			switch (Message.Status)
			{
				case SW_PARENTCLOSING:
					if ((int)Elrevia.Vcl.Windows.Unit.IsIconic(this.Handle) != 0)
						this.FShowAction = TShowAction.saMinimize;
					else if ((int)Elrevia.Vcl.Windows.Unit.IsZoomed(this.Handle) != 0)
						this.FShowAction = TShowAction.saMaximize;
					else
						this.FShowAction = TShowAction.saRestore;
					Msg = Message;
					this.DefaultHandler(ref Msg);
					Message = Msg as TWMShowWindow;
					break;
				case SW_PARENTOPENING:
					if (this.FShowAction != TShowAction.saIgnore)
					{
						Elrevia.Vcl.Windows.Unit.ShowWindow(this.Handle, ShowActionCommands[(int)this.FShowAction - 1]);
						this.FShowAction = TShowAction.saIgnore;
					}
					break;
				default:
					Msg = Message;
					this.DefaultHandler(ref Msg);
					Message = Msg as TWMShowWindow;
					break;
			}
		}

		/// <summary>
		/// After the default handling, an MDI child is active exactly when the newly active window
		/// is its own handle. On activation, the main form realizes its palette if it is flagged
		/// csPalette.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_MDIACTIVATE)]
		public virtual void WMMDIActivate(ref TWMMDIActivate Message)
		{
			object Msg = Message;
			this.DefaultHandler(ref Msg);
			Message = Msg as TWMMDIActivate;
			if (this.FormStyle == TFormStyle.fsMDIChild)
			{
				bool IsActive = Message.ActiveWnd == this.Handle;
				this.SetActive(IsActive);
				if (IsActive && (Unit.Application.MainForm.ControlState & TControlState.csPalette) != 0)
					((TCustomForm)Unit.Application.MainForm).PaletteChanged(true);
			}
		}

		/// <summary>
		/// As WM_NEXTDLGCTL defines it, a non-zero low word in the handle flag means CtlFocus is a
		/// window handle to focus. Otherwise CtlFocus 0 moves to the next control and a non-zero
		/// value to the previous one.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_NEXTDLGCTL)]
		public virtual void WMNextDlgCtl(ref TWMNextDlgCtl Message)
		{
			if ((short)Message.Handle != 0)
				Elrevia.Vcl.Windows.Unit.SetFocus((uint)Message.CtlFocus);
			else
				this.SelectNext(this.FActiveControl, Message.CtlFocus == 0, true);
		}

		/// <summary>
		/// Entering a menu cancels any mouse mode held by the active control before the default
		/// handling runs.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_ENTERMENULOOP)]
		public virtual void WMEnterMenuLoop(ref TMessage Message)
		{
			this.SendCancelMode(null);
			object Msg = Message;
			this.DefaultHandler(ref Msg);
			Message = Msg as TMessage;
		}

		/// <summary>
		/// Resolves help at run time. For a window request it walks from the control under the
		/// request up through its parents to the first one with help, and does nothing if none has
		/// any. For a menu request, the main menu is searched first, then the popup menu. A form
		/// with the help border icon shows context help as a popup at the control's or form's
		/// screen origin; otherwise context or keyword help goes to the application.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_HELP)]
		public virtual void WMHelp(ref TWMHelp Message)
		{
			TWinControl Control;
			int ContextID = 0;
			Elrevia.Vcl.Classes.THelpType HType = Elrevia.Vcl.Classes.THelpType.htKeyword;
			string Keyword = null;
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
			{
				TPoint Pt;
				Elrevia.Vcl.Windows.tagHELPINFO HelpInfo = Message.HelpInfo;
				if (HelpInfo.iContextType == HELPINFO_WINDOW)
				{
					Control = Elrevia.Vcl.Controls.Unit.FindControl((uint)HelpInfo.hItemHandle);
					while (Control != null && !ControlHasHelp(Control))
						Control = Control.Parent;
					if (Control == null)
						return;
					GetControlHelp(Control, ref HType, ref ContextID, ref Keyword);
					Pt = Control.ClientToScreen(Elrevia.Vcl.Types.Unit.Point(0, 0));
				}
				else
				{
					HType = Elrevia.Vcl.Classes.THelpType.htContext;
					ContextID = GetMenuHelpContext(ref Message, this.FMenu);
					if (ContextID == 0)
						ContextID = GetMenuHelpContext(ref Message, this.PopupMenu);
					Pt = this.ClientToScreen(Elrevia.Vcl.Types.Unit.Point(0, 0));
				}
				if ((this.BorderIcons & TBorderIcons.biHelp) != 0 && HType == Elrevia.Vcl.Classes.THelpType.htContext)
				{
					Unit.Application.HelpCommand(HELP_SETPOPUP_POS, Elrevia.Vcl.WinUtils.Unit.PointToLParam(Pt));
					Unit.Application.HelpCommand(HELP_CONTEXTPOPUP, ContextID);
				}
				else if (HType == Elrevia.Vcl.Classes.THelpType.htContext)
					Unit.Application.HelpContext((Elrevia.Vcl.Classes.THelpContext)ContextID);
				else if (HType == Elrevia.Vcl.Classes.THelpType.htKeyword)
					Unit.Application.HelpKeyword(Keyword);
			}
		}

		/// <summary>
		/// Constraints apply only while FSizeChanging is set and the form is not being read. Each
		/// non-zero constraint overwrites the tracking size, ConstrainedResize may adjust the sizes
		/// further, and the default handler then sees the result.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_GETMINMAXINFO)]
		public virtual void WMGetMinMaxInfo(ref TWMGetMinMaxInfo Message)
		{
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0 && this.FSizeChanging)
			{
				TSizeConstraints Constraints = this.Constraints;
				Elrevia.Vcl.Windows.tagMINMAXINFO MinMaxInfo = Message.MinMaxInfo;
				if ((uint)Constraints.MinWidth > 0)
					MinMaxInfo.ptMinTrackSize.X = (int)(uint)Constraints.MinWidth;
				if ((uint)Constraints.MinHeight > 0)
					MinMaxInfo.ptMinTrackSize.Y = (int)(uint)Constraints.MinHeight;
				if ((uint)Constraints.MaxWidth > 0)
					MinMaxInfo.ptMaxTrackSize.X = (int)(uint)Constraints.MaxWidth;
				if ((uint)Constraints.MaxHeight > 0)
					MinMaxInfo.ptMaxTrackSize.Y = (int)(uint)Constraints.MaxHeight;
				this.ConstrainedResize(ref MinMaxInfo.ptMinTrackSize.X, ref MinMaxInfo.ptMinTrackSize.Y, ref MinMaxInfo.ptMaxTrackSize.X, ref MinMaxInfo.ptMaxTrackSize.Y);
				Message.MinMaxInfo = MinMaxInfo;
			}
			object Msg = Message;
			this.DefaultHandler(ref Msg);
			Message = Msg as TWMGetMinMaxInfo;
		}

		[Elrevia.Delphi.System.MessageMethod(WM_SETTINGCHANGE)]
		public virtual void WMSettingChange(ref TMessage Message)
		{
			base.WMWinIniChange(ref Message);
			// A SPI_SETWORKAREA change makes the form request realignment.
			if (Message.WParam == SPI_SETWORKAREA)
				this.RequestAlign();
		}

		/// <summary>
		/// With ScreenSnap on, each edge of the requested position that lies within SnapBuffer of
		/// the monitor's work area is pulled onto it, checked in the order left, top, right,
		/// bottom. A request with x and y both 0 is left alone. Example: with a buffer of 10,
		/// work-area right 1920, width 400 and x 1515, |1515 + 400 - 1920| = 5 &lt; 10, so x
		/// becomes 1520.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_WINDOWPOSCHANGING)]
		public virtual void WMWindowPosChanging(ref TWMWindowPosMsg Message)
		{
			bool Changed;
			Elrevia.Vcl.Windows.tagWINDOWPOS WindowPos = Message.WindowPos;
			if (this.FScreenSnap)
				if (WindowPos.x != 0 || WindowPos.y != 0)
				{
					TRect WorkArea = this.Monitor.WorkareaRect;
					Changed = TrySnap(this, ref WindowPos.x, WorkArea.Left);
					Changed = TrySnap(this, ref WindowPos.y, WorkArea.Top) | Changed;
					Changed = TrySnap(this, ref WindowPos.x, WorkArea.Right, this.Width) | Changed;
					Changed = TrySnap(this, ref WindowPos.y, WorkArea.Bottom, this.Height) | Changed;
					if (Changed)
						Message.WindowPos = WindowPos;
				}
			base.WMWindowPosChanging(ref Message);
		}

		/// <summary>
		/// A form embedded in the designer with a non-empty menu reserves menu-bar height at the
		/// top of its client area, where WMNCPaint has the designer paint the menu.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(WM_NCCALCSIZE)]
		public virtual void WMNCCalcSize(ref TWMNCCalcSize Message)
		{
			base.WMNCCalcSize(ref Message);
			if (this.FDesigner != null && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 && this.Parent != null && this.Menu != null && this.Menu.Items.Count > 0)
			{
				Elrevia.Vcl.Windows.tagNCCALCSIZE_PARAMS CalcParams = Message.CalcSize_Params;
				CalcParams.rgrc0.Top = CalcParams.rgrc0.Top + Elrevia.Vcl.MultiMon.Unit.GetSystemMetrics(SM_CYMENU);
				Message.CalcSize_Params = CalcParams;
			}
		}

		/// <summary>
		/// Passes a system key command on to the application only for forms being designed, MDI
		/// children, forms without a menu, and forms with an auto-merging menu; Result 1 means the
		/// application handled it.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(CM_APPSYSCOMMAND)]
		public virtual void CMAppSysCommand(ref TMessage Message)
		{
			Message.Result = 0;
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 || this.FormStyle == TFormStyle.fsMDIChild || this.Menu == null || this.Menu.AutoMerge)
			{
				TWMSysCommand SysCommand = new TWMSysCommand(Message);
				this.SendCancelMode(null);
				if (Elrevia.Vcl.Controls.Unit.SendAppMessage(CM_APPSYSCOMMAND, SysCommand.CmdType, SysCommand.Key) != 0)
					Message.Result = 1;
			}
		}

		/// <summary>
		/// Rewrites the window's right-to-left extended style bits from the current BiDiMode, then
		/// tells every menu the form owns that its parent mode changed.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(CM_BIDIMODECHANGED)]
		public virtual void CMBiDiModeChanged(ref TMessage Message)
		{
			base.CMBiDiModeChanged(ref Message);
			if (this.HandleAllocated())
			{
				uint ExStyle = (uint)(Elrevia.Vcl.Windows.Unit.GetWindowLong(this.Handle, GWL_EXSTYLE) & ~WS_EX_RIGHT & ~WS_EX_RTLREADING & ~WS_EX_LEFTSCROLLBAR);
				this.AddBiDiModeExStyle(ref ExStyle);
				Elrevia.Vcl.Windows.Unit.SetWindowLong(this.Handle, GWL_EXSTYLE, (int)ExStyle);
			}
			for (int I = 0, Count = TComponentHelper.get_ComponentCount(this); I < Count; I++)
			{
				if ((Object)TComponentHelper.get_Components(this, I) is TMenu)
					((Object)TComponentHelper.get_Components(this, I) as TMenu).ParentBiDiModeChanged();
			}
		}

		/// <summary>
		/// Handles dialog keys only while Alt is up. Tab without Ctrl moves to the next control, or
		/// to the previous one with Shift held. Arrow keys move among the active control's
		/// siblings, right and down forward, without requiring tab stops. Everything else goes to
		/// the inherited handler; a key handled here sets Result 1.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(CM_DIALOGKEY)]
		public virtual void CMDialogKey(ref TWMKey Message)
		{
			if (Elrevia.Vcl.Windows.Unit.GetKeyState(VK_MENU) >= 0)
			{
				if (Message.CharCode == VK_TAB)
				{
					if (Elrevia.Vcl.Windows.Unit.GetKeyState(VK_CONTROL) >= 0)
					{
						this.SelectNext(this.FActiveControl, Elrevia.Vcl.Windows.Unit.GetKeyState(VK_SHIFT) >= 0, true);
						Message.Result = 1;
						return;
					}
				}
				else if (Message.CharCode >= VK_LEFT && Message.CharCode <= VK_DOWN)
				{
					if (this.FActiveControl == null)
						return;
					IWinControl ParentControl = (Object)this.FActiveControl.Parent as IWinControl;
					ParentControl.SelectNext(this.FActiveControl, Message.CharCode == VK_RIGHT || Message.CharCode == VK_DOWN, false);
					Message.Result = 1;
					return;
				}
			}
			base.CMDialogKey(ref Message);
		}

		[Elrevia.Delphi.System.MessageMethod(CM_COLORCHANGED)]
		public virtual void CMColorChanged(ref TMessage Message)
		{
			base.CMColorChanged(ref Message);
			if (this.FCanvas != null)
				this.FCanvas.Brush.Color = this.Color;
		}

		/// <summary>
		/// Keeps the color in step with 3D mode: the plain default becomes clBtnFace when 3D is on,
		/// and clBtnFace returns to the plain default when it is off; other colors are kept.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(CM_CTL3DCHANGED)]
		public virtual void CMCtl3DChanged(ref TMessage Message)
		{
			base.CMCtl3DChanged(ref Message);
			if (this.Ctl3D)
			{
				if (this.Color == this.NormalColor())
					this.Color = TColor.clBtnFace;
			}
			else if (this.Color == TColor.clBtnFace)
				this.Color = this.NormalColor();
		}

		[Elrevia.Delphi.System.MessageMethod(CM_FONTCHANGED)]
		public virtual void CMFontChanged(ref TMessage Message)
		{
			base.CMFontChanged(ref Message);
			if (this.FCanvas != null)
				this.FCanvas.Font = this.Font;
		}

		/// <summary>
		/// Applies the menu to the window again after its items change, refreshing the MDI menu
		/// first.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(CM_MENUCHANGED)]
		public virtual void CMMenuChanged(ref TMessage Message)
		{
			this.RefreshMDIMenu();
			this.SetMenu(this.FMenu);
		}

		/// <summary>
		/// Only a form without its own icon reacts, because it shows the application icon that
		/// changed.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(CM_ICONCHANGED)]
		public virtual void CMIconChanged(ref TMessage Message)
		{
			if (this.FIcon.Handle == 0)
				this.IconChanged(null);
		}

		/// <summary>
		/// Target of Release: the form is freed here, after the handler that asked for it has
		/// returned.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(CM_RELEASE)]
		public virtual void CMRelease(ref TMessage Message)
		{
			this.Free();
		}

		/// <summary>
		/// An MDI child's caption is listed in the frame's window menu, so the client is told to
		/// refresh that menu.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(CM_TEXTCHANGED)]
		public virtual void CMTextChanged(ref TMessage Message)
		{
			base.CMTextChanged(ref Message);
			if (this.FormStyle == TFormStyle.fsMDIChild && Unit.Application.MainForm != null && Unit.Application.MainForm.ClientHandle != 0)
				Unit.SendMessage(Unit.Application.MainForm.ClientHandle, WM_MDIREFRESHMENU, 0, 0);
		}

		[Elrevia.Delphi.System.MessageMethod(CM_UIACTIVATE)]
		public virtual void CMUIActivate(ref object Message)
		{
			this.DefaultHandler(ref Message);
		}

		/// <summary>
		/// The flag stops re-entry, because the assignments below can lead back here:
		/// SetParentBiDiMode in this class performs this message for a parentless form. A form with
		/// no parent takes the application's BiDiMode, and other forms take the parent's.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(CM_PARENTBIDIMODECHANGED)]
		public virtual void CMParentBiDiModeChanged(ref TMessage Message)
		{
			if (!this.FInCMParentBiDiModeChanged)
			{
				this.FInCMParentBiDiModeChanged = true;
				try
				{
					if (this.ParentBiDiMode)
					{
						if (this.Parent == null)
							this.BiDiMode = Unit.Application.BiDiMode;
						else
							this.BiDiMode = this.Parent.BiDiMode;
						this.ParentBiDiMode = true;
					}
				}
				finally
				{
					this.FInCMParentBiDiModeChanged = false;
				}
			}
		}

		/// <summary>
		/// A non-zero WParam carries the parent's font. Zero means reset to a default TFont, which
		/// is freed after it is copied.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(CM_PARENTFONTCHANGED)]
		public virtual void CMParentFontChanged(ref TCMParentFontChanged Message)
		{
			if (this.ParentFont)
				if (Message.WParam != 0)
					this.Font.Assign(Message.Font);
				else
				{
					TFont DefaultFont = new TFont();
					try
					{
						this.Font.Assign(DefaultFont);
					}
					finally
					{
						DefaultFont.Free();
					}
				}
		}

		/// <summary>
		/// Ignored when the popup window is still a live control and is marked as a popup.
		/// Otherwise the popup ID and its control window are appended to FPopupWnds, and CreateWnd
		/// later replays them with CM_CREATEPOPUP.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(CM_POPUPHWNDDESTROY)]
		public virtual void CMPopupHwndDestroy(ref TCMPopupHWndDestroy Message)
		{
			if (Elrevia.Vcl.Controls.Unit.FindControl(Message.PopupFormInfo.PopupWnd) != null && Message.PopupFormInfo.IsPopup)
				return;
			int Count = this.FPopupWnds != null ? this.FPopupWnds.Length : 0;
			Array.Resize(ref this.FPopupWnds, Count + 1);
			this.FPopupWnds[Count].ID = Message.PopupFormInfo.PopupID;
			this.FPopupWnds[Count].ControlWnd = Message.PopupControlWnd;
		}

		[Elrevia.Delphi.System.MessageMethod(CM_ISSHORTCUT)]
		public virtual void CMIsShortCut(ref TWMKey Message)
		{
			if (this.IsShortCut(ref Message))
				Message.Result = 1;
			else
				Message.Result = 0;
		}

		[Elrevia.Delphi.System.MessageMethod(CM_UPDATEACTIONS)]
		public virtual void CMUpdateActions(ref TMessage Message)
		{
			this.UpdateActions();
		}
		#endregion Messages

		#region Protected
		/// <summary>
		/// Asks the MDI client for its active child window and maps the handle back to a form;
		/// returns null for forms that are not frames, or when no child is active.
		/// </summary>
		public TForm ActiveMDIChild { get
		{
			TForm Result;
			Result = null;
			if (this.FormStyle == TFormStyle.fsMDIForm && this.ClientHandle != 0)
				Result = Elrevia.Vcl.Controls.Unit.FindControl((uint)Unit.SendMessage(this.ClientHandle, WM_MDIGETACTIVE, 0, 0)) as TForm;
			return Result;
		} }

		/// <summary>
		/// Counts every form on Screen whose style is fsMDIChild, not only children of this frame.
		/// The count is 0 unless this is an MDI frame with a client window.
		/// </summary>
		public int MDIChildCount { get
		{
			int Result = 0;
			if (this.FormStyle == TFormStyle.fsMDIForm && this.ClientHandle != 0)
			{
				for (int I = 0, Count = Unit.Screen.FormCount; I < Count; I++)
				{
					if (Unit.Screen.get_Forms(I).FormStyle == TFormStyle.fsMDIChild)
						Result++;
				}
			}
			return Result;
		} }

		protected internal TForm get_MDIChildren(int I)
		{
			TForm Result;
			if (this.FormStyle == TFormStyle.fsMDIForm && this.ClientHandle != 0)
			{
				for (int K = 0, Count = Unit.Screen.FormCount; K < Count; K++)
				{
					Result = Unit.Screen.get_Forms(K);
					if (Result.FormStyle == TFormStyle.fsMDIChild)
					{
						I--;
						if (I < 0)
						{
							return Result;
						}
					}
				}
			}
			return null;
		}

		protected internal bool AlphaBlend
		{
			get
			{
				return this.FAlphaBlend;
			}
			[param: In]
			set
			{
				this.SetAlphaBlend(value);
			}
		}

		protected internal byte AlphaBlendValue 
		{
			get
			{
				return this.FAlphaBlendValue;
			}
			[param: In]
			set
			{
				this.SetAlphaBlendValue(value);
			}
		}

		public TBorderIcons BorderIcons { get
		{
			return this.FBorderIcons;
		}

		set
		{
			this.SetBorderIcons(value);
		} }

		protected internal bool stored_BorderIcons()
		{
			return this.IsForm();
		}

		protected internal bool get_AutoScroll()
		{
			return base.AutoScroll;
		}

		protected internal void set_AutoScroll(bool Value)
		{
			base.AutoScroll = Value;
		}

		protected internal bool stored_AutoScroll()
		{
			return this.IsAutoScrollStored();
		}

		protected internal uint ClientHandle
		{
			[return: Elrevia.Vcl.Windows.HWND]
			get
			{
				return this.GetClientHandle();
			}
		}

		protected internal int get_ClientHeight()
		{
			return base.ClientHeight;
		}

		protected internal void set_ClientHeight(int Value)
		{
			this.SetClientHeight(Value);
		}

		protected internal bool stored_ClientHeight()
		{
			return this.IsClientSizeStored();
		}

		protected internal int get_ClientWidth()
		{
			return base.ClientWidth;
		}

		protected internal void set_ClientWidth(int Value)
		{
			this.SetClientWidth(Value);
		}

		protected internal bool stored_ClientWidth()
		{
			return this.IsClientSizeStored();
		}

		protected internal bool TransparentColor
		{
			get
			{
				return this.FTransparentColor;
			}
			[param: In]
			set
			{
				this.SetTransparentColor(value);
			}
		}

		protected internal TColor TransparentColorValue
		{
			get
			{
				return this.FTransparentColorValue;
			}
			[param: In]
			set
			{
				this.SetTransparentColorValue(value);
			}
		}

		protected internal bool get_Ctl3D()
		{
			return base.Ctl3D;
		}

		protected internal void set_Ctl3D(bool Value)
		{
			base.Ctl3D = Value;
		}

		protected internal bool stored_Ctl3D()
		{
			return base.stored_Ctl3D();
		}

		public TDefaultMonitor DefaultMonitor { get
		{
			return this.FDefaultMonitor;
		}

		set
		{
			this.FDefaultMonitor = value;
		} }

		protected internal bool stored_DefaultMonitor()
		{
			return this.IsForm();
		}

		public TFormStyle FormStyle { get
		{
			return this.GetFormStyle();
		}

		set
		{
			this.SetFormStyle(value);
		} }

		protected internal bool stored_FormStyle()
		{
			return this.IsForm();
		}

		protected internal int get_Height()
		{
			return base.Height;
		}

		protected internal void set_Height(int Value)
		{
			base.Height = Value;
		}

		protected internal bool stored_Height()
		{
			return this.IsFormSizeStored();
		}

		protected internal TControlScrollBar get_HorzScrollBar()
		{
			return base.HorzScrollBar;
		}

		protected internal void set_HorzScrollBar(TControlScrollBar Value)
		{
			base.HorzScrollBar = Value;
		}

		protected internal bool stored_HorzScrollBar()
		{
			return this.IsForm();
		}

		public TIcon Icon { get
		{
			return this.FIcon;
		}

		set
		{
			this.SetIcon(value);
		} }

		protected internal bool stored_Icon()
		{
			return this.IsIconStored();
		}

		public TMenuItem ObjectMenuItem { get
		{
			return this.FObjectMenuItem;
		}

		set
		{
			this.SetObjectMenuItem(value);
		} }

		protected internal bool stored_ObjectMenuItem()
		{
			return this.IsForm();
		}

		public int PixelsPerInch { get
		{
			return this.GetPixelsPerInch();
		}

		set
		{
			this.SetPixelsPerInch(value);
		} }

		protected internal bool stored_PixelsPerInch()
		{
			return false;
		}

		protected internal bool ParentFont
		{
			get
			{
				return base.ParentFont;
			}
			set
			{
				base.ParentFont = value;
			}
		}

		protected internal TPopupMenu get_PopupMenu()
		{
			return base.PopupMenu;
		}

		protected internal void set_PopupMenu(TPopupMenu Value)
		{
			base.PopupMenu = Value;
		}

		protected internal bool stored_PopupMenu()
		{
			return this.IsForm();
		}

		protected internal TList PopupChildren
		{
			get
			{
				return this.GetPopupChildren();
			}
		}

		public TPosition Position { get
		{
			return this.FPosition;
		}

		set
		{
			this.SetPosition(value);
		} }

		protected internal bool stored_Position()
		{
			return this.IsForm();
		}

		public TPrintScale PrintScale { get
		{
			return this.FPrintScale;
		}

		set
		{
			this.FPrintScale = value;
		} }

		protected internal bool stored_PrintScale()
		{
			return this.IsForm();
		}

		public bool Scaled { get
		{
			return this.GetScaled();
		}

		set
		{
			this.SetScaled(value);
		} }

		protected internal bool stored_Scaled()
		{
			return this.IsForm();
		}

		protected internal TTileMode TileMode
		{
			get
			{
				return this.FTileMode;
			}
			set
			{
				this.FTileMode = value;
			}
		}

		protected internal TControlScrollBar get_VertScrollBar()
		{
			return base.VertScrollBar;
		}

		protected internal void set_VertScrollBar(TControlScrollBar Value)
		{
			base.VertScrollBar = Value;
		}

		protected internal bool stored_VertScrollBar()
		{
			return this.IsForm();
		}

		protected internal bool get_Visible()
		{
			return base.Visible;
		}

		protected internal void set_Visible(bool Value)
		{
			this.SetVisible(Value);
		}

		protected internal bool stored_Visible()
		{
			return base.stored_Visible();
		}

		protected internal int get_Width()
		{
			return base.Width;
		}

		protected internal void set_Width(int Value)
		{
			base.Width = Value;
		}

		protected internal bool stored_Width()
		{
			return this.IsFormSizeStored();
		}

		public TMenuItem WindowMenu { get
		{
			return this.FWindowMenu;
		}

		set
		{
			this.SetWindowMenu(value);
		} }

		protected internal bool stored_WindowMenu()
		{
			return this.IsForm();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnActivate()
		{
			return this.FOnActivate;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnActivate(TNotifyEvent Value)
		{
			this.FOnActivate = Value;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnActivate()
		{
			return this.IsForm();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TCloseEvent get_OnClose()
		{
			return this.FOnClose;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnClose(TCloseEvent Value)
		{
			this.FOnClose = Value;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnClose()
		{
			return this.IsForm();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TCanResizeEvent get_OnCanResize()
		{
			return base.get_OnCanResize();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnCanResize(TCanResizeEvent Value)
		{
			base.set_OnCanResize(Value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnCanResize()
		{
			return this.IsForm();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnClick()
		{
			return base.get_OnClick();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnClick(TNotifyEvent Value)
		{
			base.set_OnClick(Value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnClick()
		{
			return this.IsForm();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TCloseQueryEvent get_OnCloseQuery()
		{
			return this.FOnCloseQuery;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnCloseQuery(TCloseQueryEvent Value)
		{
			this.FOnCloseQuery = Value;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnCloseQuery()
		{
			return this.IsForm();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnCreate()
		{
			return this.FOnCreate;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnCreate(TNotifyEvent Value)
		{
			this.FOnCreate = Value;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnCreate()
		{
			return this.IsForm();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnDblClick()
		{
			return base.get_OnDblClick();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnDblClick(TNotifyEvent Value)
		{
			base.set_OnDblClick(Value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnDblClick()
		{
			return this.IsForm();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnDestroy()
		{
			return this.FOnDestroy;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnDestroy(TNotifyEvent Value)
		{
			this.FOnDestroy = Value;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnDestroy()
		{
			return this.IsForm();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnDeactivate()
		{
			return this.FOnDeactivate;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnDeactivate(TNotifyEvent Value)
		{
			this.FOnDeactivate = Value;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnDeactivate()
		{
			return this.IsForm();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TDragDropEvent get_OnDragDrop()
		{
			return base.get_OnDragDrop();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnDragDrop(TDragDropEvent Value)
		{
			base.set_OnDragDrop(Value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnDragDrop()
		{
			return this.IsForm();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TDragOverEvent get_OnDragOver()
		{
			return base.get_OnDragOver();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnDragOver(TDragOverEvent Value)
		{
			base.set_OnDragOver(Value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnDragOver()
		{
			return this.IsForm();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal THelpEvent get_OnHelp()
		{
			return this.FOnHelp;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnHelp(THelpEvent Value)
		{
			this.FOnHelp = Value;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnHide()
		{
			return this.FOnHide;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnHide(TNotifyEvent Value)
		{
			this.FOnHide = Value;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnHide()
		{
			return this.IsForm();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TKeyEvent get_OnKeyDown()
		{
			return base.get_OnKeyDown();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnKeyDown(TKeyEvent Value)
		{
			base.set_OnKeyDown(Value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnKeyDown()
		{
			return this.IsForm();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TKeyPressEvent get_OnKeyPress()
		{
			return base.get_OnKeyPress();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnKeyPress(TKeyPressEvent Value)
		{
			base.set_OnKeyPress(Value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnKeyPress()
		{
			return this.IsForm();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TKeyEvent get_OnKeyUp()
		{
			return base.get_OnKeyUp();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnKeyUp(TKeyEvent Value)
		{
			base.set_OnKeyUp(Value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnKeyUp()
		{
			return this.IsForm();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TMouseEvent get_OnMouseDown()
		{
			return base.get_OnMouseDown();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnMouseDown(TMouseEvent Value)
		{
			base.set_OnMouseDown(Value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnMouseDown()
		{
			return this.IsForm();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TMouseMoveEvent get_OnMouseMove()
		{
			return base.get_OnMouseMove();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnMouseMove(TMouseMoveEvent Value)
		{
			base.set_OnMouseMove(Value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnMouseMove()
		{
			return this.IsForm();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TMouseEvent get_OnMouseUp()
		{
			return base.get_OnMouseUp();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnMouseUp(TMouseEvent Value)
		{
			base.set_OnMouseUp(Value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnMouseUp()
		{
			return this.IsForm();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnPaint()
		{
			return this.FOnPaint;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnPaint(TNotifyEvent Value)
		{
			this.FOnPaint = Value;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnPaint()
		{
			return this.IsForm();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnResize()
		{
			return base.get_OnResize();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnResize(TNotifyEvent Value)
		{
			base.set_OnResize(Value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnResize()
		{
			return this.IsForm();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TShortCutEvent get_OnShortCut()
		{
			return this.FOnShortCut;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnShortCut(TShortCutEvent Value)
		{
			this.FOnShortCut = Value;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnShow()
		{
			return this.FOnShow;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnShow(TNotifyEvent Value)
		{
			this.FOnShow = Value;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal bool stored_OnShow()
		{
			return this.IsForm();
		}

		/// <summary>
		/// Activation messages reach the nested active controls before the OnActivate handler runs.
		/// </summary>
		protected internal virtual void Activate()
		{
			Unit.DoNestedActivation(CM_ACTIVATE, this.ActiveControl, this);
			if (this.FOnActivate != null)
				this.FOnActivate(this);
		}

		protected internal virtual void ActiveChanged()
		{
		}

		/// <summary>
		/// After the inherited alignment, the MDI client takes the remaining rectangle, and an MDI
		/// frame then invalidates the client so it repaints at its new size.
		/// </summary>
		protected internal override void AlignControls(TControl AControl, ref TRect Rect)
		{
			base.AlignControls(AControl, ref Rect);
			if (this.ClientHandle != 0)
			{
				Elrevia.Vcl.Windows.Unit.SetWindowPos(this.ClientHandle, HWND_BOTTOM, Rect.Left, Rect.Top, Rect.Right - Rect.Left, Rect.Bottom - Rect.Top, SWP_NOZORDER | SWP_NOACTIVATE);
				TRect R;
				if (this.FormStyle == TFormStyle.fsMDIForm && (int)(Elrevia.Vcl.Windows.Unit.GetClientRect(this.ClientHandle, out R)) != 0)
					Elrevia.Vcl.Windows.Unit.InvalidateRect(this.ClientHandle, IntPtr.Zero, (Elrevia.Delphi.System.LongBool)(-1));
			}
		}

		/// <summary>
		/// Overridden with an empty body, so no automatic drag starts from a form.
		/// </summary>
		protected internal override void BeginAutoDrag()
		{
		}

		/// <summary>
		/// Scales by M/D: scroll bars and child controls first, then the client size when it is the
		/// stored size, then the font. The height is read before the width changes, so both scale
		/// from the old size. Example: M 120 and D 96 turn a 400x300 client into 500x375 and a
		/// size-8 font into size 10.
		/// </summary>
		protected internal override void ChangeScale(int M, int D)
		{
			this.ScaleScrollBars(M, D);
			this.ScaleControls(M, D);
			if (this.IsClientSizeStored())
			{
				int OldHeight = this.ClientHeight;
				this.ClientWidth = Elrevia.Vcl.Windows.Unit.MulDiv(this.ClientWidth, M, D);
				this.ClientHeight = Elrevia.Vcl.Windows.Unit.MulDiv(OldHeight, M, D);
			}
			this.Font.Size = Elrevia.Vcl.Windows.Unit.MulDiv(this.Font.Size, M, D);
		}

		/// <summary>
		/// Runs the close sequence for a modal form: CloseQuery, then OnClose with caHide as the
		/// default. caNone, including a refused query, resets ModalResult to mrNone so the form
		/// stays open, and caFree releases it. Any exception also resets ModalResult and goes to
		/// Application.HandleException instead of propagating.
		/// </summary>
		protected internal void CloseModal()
		{
			try
			{
				TCloseAction Action = TCloseAction.caNone;
				if (this.CloseQuery())
				{
					Action = TCloseAction.caHide;
					this.DoClose(ref Action);
				}
				switch (Action)
				{
					case TCloseAction.caNone:
						this.ModalResult = TModalResult.mrNone;
						break;
					case TCloseAction.caFree:
						this.Release();
						break;
					default:
						break;
				}
			}
			catch (System.Exception E)
			{
				Elrevia.Delphi.System.Unit.FExceptObject = E is RuntimeWrappedException ? ((RuntimeWrappedException)E).WrappedException : E;
				this.ModalResult = TModalResult.mrNone;
				Unit.Application.HandleException(this);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
		}

		/// <summary>
		/// Builds the window's creation parameters. For a top-level form it picks the owner window
		/// from the popup mode, records that owner for later recreation and clears child styles. It
		/// then turns border style, icons, position and window state into style bits.
		/// </summary>
		protected internal override void CreateParams(ref TCreateParams Params)
		{
			base.CreateParams(ref Params);
			this.InitAlphaBlending(ref Params);
			if (this.Parent == null && this.ParentWindow == 0)
			{
				TCustomForm Owner = null;
				TPopupMode PopupMode;
				// Effective popup mode: a modal form with pmNone acts as pmAuto, normal forms use
				// PopupMode, and all other styles (MDI, stay on top) use pmNone.
				if (((this.FormState & TFormState.fsModal) != 0) && this.FPopupMode == TPopupMode.pmNone)
					PopupMode = TPopupMode.pmAuto;
				else if (this.FormStyle == TFormStyle.fsNormal)
					PopupMode = this.FPopupMode;
				else
					PopupMode = TPopupMode.pmNone;
				if (this.FInternalPopupParent == null && this.FInternalPopupParentWnd == 0)
					switch (PopupMode)
					{
						// pmNone makes the application window the owner. pmAuto uses the active
						// form's window, recording that form as owner when Screen's active form
						// holds that window, and falls back to the application window when there
						// is none. pmExplicit uses PopupParent or else the main form's window,
						// with the same fallback.
						case TPopupMode.pmNone:
							Params.WndParent = Unit.Application.Handle;
							break;
						case TPopupMode.pmAuto:
							Params.WndParent = Unit.Application.ActiveFormHandle;
							if ((Params.WndParent != 0) && Unit.Screen.ActiveForm != null && Unit.Screen.ActiveForm.WindowHandle == Params.WndParent)
							{
								Owner = Unit.Screen.ActiveForm;
								break;
							}
							if ((Params.WndParent != 0))
							{
								break;
							}
							Params.WndParent = Unit.Application.Handle;
							break;
						case TPopupMode.pmExplicit:
							if (this.FPopupParent != null)
							{
								Params.WndParent = this.FPopupParent.Handle;
								Owner = this.FPopupParent;
							}
							else
							{
								Params.WndParent = Unit.Application.MainFormHandle;
							}
							if (Params.WndParent != 0 && Unit.Application.MainForm != null && Unit.Application.MainForm.WindowHandle == Params.WndParent)
							{
								Owner = Unit.Application.MainForm;
								break;
							}
							if ((Params.WndParent != 0))
							{
								break;
							}
							Params.WndParent = Unit.Application.Handle;
							break;
					}
				else
				{
					// An owner remembered from an earlier creation wins over the popup mode, so a
					// recreated window keeps the same owner until PopupMode or PopupParent resets
					// it.
					if (this.FInternalPopupParentWnd != 0)
					{
						Params.WndParent = this.FInternalPopupParentWnd;
					}
					else
					{
						Owner = this.FInternalPopupParent;
						Params.WndParent = this.FInternalPopupParent.Handle;
					}
				}
				// A form owner lists this form among its popup children and gets a free
				// notification from it. A raw owner other than the application window is kept as a
				// handle.
				if (Owner != null)
				{
					if (Owner.PopupChildren.IndexOf(this) < 0)
						Owner.PopupChildren.Add(this);
					this.FreeNotification(Owner);
					this.FInternalPopupParent = Owner;
				}
				else if (Params.WndParent != Unit.Application.Handle)
					this.FInternalPopupParentWnd = Params.WndParent;
				// Top-level windows must not carry the child, group or tab-stop styles.
				Params.Style = Params.Style & ~(uint)(WS_CHILD | WS_GROUP | WS_TABSTOP);
			}
			Params.WindowClass.style = CS_DBLCLKS;
			// A top-level form in the designer gets a full overlapped window, whatever its border
			// settings.
			if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) && this.Parent == null)
				Params.Style = Params.Style | WS_OVERLAPPEDWINDOW;
			else
			{
				if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) || this.Parent == null)
				{
					TPosition Position = this.FPosition;
					if (Position == TPosition.poDefault || Position == TPosition.poDefaultPosOnly)
					{
						Params.X = CW_USEDEFAULT;
						Params.Y = CW_USEDEFAULT;
					}
				}
				TBorderIcons Icons = this.FBorderIcons;
				TFormBorderStyle Style = this.FBorderStyle;
				// MDI children cannot be borderless or dialogs, so they are treated as sizeable.
				if (this.FormStyle == TFormStyle.fsMDIChild)
					if ((Style == TFormBorderStyle.bsNone || Style == TFormBorderStyle.bsDialog))
						Style = TFormBorderStyle.bsSizeable;
				switch (Style)
				{
					case TFormBorderStyle.bsNone:
						if (this.Parent == null && this.ParentWindow == 0)
							Params.Style = Params.Style | WS_POPUP;
						// bsNone clears every border icon.
						Icons = new TBorderIcons();
						break;
					case TFormBorderStyle.bsSingle:
					case TFormBorderStyle.bsToolWindow:
						Params.Style = Params.Style | WS_CAPTION;
						break;
					case TFormBorderStyle.bsSizeable:
					case TFormBorderStyle.bsSizeToolWin:
						Params.Style = Params.Style | WS_CAPTION | WS_THICKFRAME;
						if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) || this.Parent == null)
						{
							TPosition SizePosition = this.FPosition;
							// poDefault and poDefaultSizeOnly let Windows choose the size, but
							// only for sizeable borders.
							if (SizePosition == TPosition.poDefault || SizePosition == TPosition.poDefaultSizeOnly)
							{
								Params.Width = CW_USEDEFAULT;
								Params.Height = CW_USEDEFAULT;
							}
						}
						break;
					case TFormBorderStyle.bsDialog:
						if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) && this.Parent != null)
							Params.Style = Params.Style | WS_BORDER | WS_DLGFRAME;
						else
							Params.Style = Params.Style | WS_POPUP | WS_BORDER | WS_DLGFRAME;
						// Dialogs replace the extended style rather than adding to it, keep only
						// the system menu and help icons, and use a window class that saves the
						// screen bits beneath them.
						Params.ExStyle = WS_EX_DLGMODALFRAME | WS_EX_WINDOWEDGE;
						this.AddBiDiModeExStyle(ref Params.ExStyle);
						if (!Elrevia.Vcl.Controls.Unit.NewStyleControls)
							Params.Style = Params.Style | WS_DLGFRAME | DS_MODALFRAME;
						Icons &= TBorderIcons.biSystemMenu | TBorderIcons.biHelp;
						Params.WindowClass.style = CS_DBLCLKS | CS_SAVEBITS | CS_BYTEALIGNWINDOW;
						break;
				}
				// Tool windows likewise replace the extended style and keep only the system menu
				// icon.
				if (Style == TFormBorderStyle.bsToolWindow || Style == TFormBorderStyle.bsSizeToolWin)
				{
					Params.ExStyle = WS_EX_TOOLWINDOW;
					this.AddBiDiModeExStyle(ref Params.ExStyle);
					Icons &= TBorderIcons.biSystemMenu;
				}
				// Border styles ordered before bsDialog get minimize and maximize boxes (for MDI
				// children only when the system menu is on) and the minimized or maximized start
				// state. For the other styles, FWindowState is reset to wsNormal.
				if (Style < TFormBorderStyle.bsDialog)
				{
					if (this.FormStyle != TFormStyle.fsMDIChild || ((Icons & TBorderIcons.biSystemMenu) != 0))
					{
						if ((Icons & TBorderIcons.biMinimize) != 0)
							Params.Style = Params.Style | WS_MINIMIZEBOX;
						if ((Icons & TBorderIcons.biMaximize) != 0)
							Params.Style = Params.Style | WS_MAXIMIZEBOX;
					}
					if (this.FWindowState == TWindowState.wsMinimized)
						Params.Style = Params.Style | WS_MINIMIZE;
					else if (this.FWindowState == TWindowState.wsMaximized)
						Params.Style = Params.Style | WS_MAXIMIZE;
				}
				else
				{
					this.FWindowState = TWindowState.wsNormal;
				}
				if ((Icons & TBorderIcons.biSystemMenu) != 0)
					Params.Style = Params.Style | WS_SYSMENU;
				if ((Icons & TBorderIcons.biHelp) != 0)
					Params.ExStyle = Params.ExStyle | WS_EX_CONTEXTHELP;
				// An inline frame drops its border styles.
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csInline) != 0)
					Params.Style = Params.Style & ~(uint)(WS_BORDER | WS_DLGFRAME);
				// MDI children use the default MDI child procedure as their window procedure.
				if (this.FormStyle == TFormStyle.fsMDIChild)
					Params.WndProc = new Elrevia.Vcl.Windows.TFNWndProc(Elrevia.Vcl.Windows.Unit.DefMDIChildProc);
			}
		}

		/// <summary>
		/// After the inherited creation, this sets or clears the big icon and, at run time, builds
		/// the MDI client for frames or makes stay-on-top forms topmost. It then brings back popup
		/// children queued by WMDestroy and replays recorded popup windows, leaving both queues
		/// empty.
		/// </summary>
		protected internal override void CreateWnd()
		{
			base.CreateWnd();
			if (Elrevia.Vcl.Controls.Unit.NewStyleControls)
				if (this.BorderStyle != TFormBorderStyle.bsDialog)
					Unit.SendMessage(this.Handle, WM_SETICON, ICON_BIG, (int)(this.GetIconHandle()));
				else
					Unit.SendMessage(this.Handle, WM_SETICON, ICON_BIG, 0);
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
			{
				Elrevia.Vcl.Windows.tagCLIENTCREATESTRUCT CCS = new Elrevia.Vcl.Windows.tagCLIENTCREATESTRUCT();
				switch (this.FormStyle)
				{
					case TFormStyle.fsMDIForm:
						CCS.idFirstChild = FIRST_MDICHILD;
						CCS.hWindowMenu = 0;
						if (this.FWindowMenu != null)
							CCS.hWindowMenu = (int)this.FWindowMenu.Handle;
						// The MDICLIENT child fills the client area and lists its children in the
						// window menu, numbering them from FIRST_MDICHILD. Its window procedure is
						// then swapped for ClientWndProc, and the old one is kept in
						// FDefClientProc.
						this.FClientHandle = new TMDIClientWrapper(this.FHandle);
						this.FClientHandle.Handle = Elrevia.Vcl.Windows.Unit.CreateWindowEx(WS_EX_CLIENTEDGE, "MDICLIENT", "", WS_CHILD | WS_VISIBLE | WS_CLIPSIBLINGS | WS_CLIPCHILDREN | WS_VSCROLL | WS_HSCROLL | WS_GROUP | WS_TABSTOP | MDIS_ALLCHILDSTYLES, 0, 0, this.ClientWidth, this.ClientHeight, this.Handle, 0, Elrevia.Vcl.WinUtils.Unit.HInstance(), ref CCS);
						this.FClientHandle.FObjInstance = Elrevia.Vcl.WinUtils.Unit.MakeObjectInstance(new Elrevia.Vcl.WinUtils.TWndMethod(this.ClientWndProc));
						this.FDefClientProc = Elrevia.Vcl.Windows.Unit.SetWindowLong(this.ClientHandle, GWL_WNDPROC, this.FClientHandle.FObjInstance);
						break;
					case TFormStyle.fsStayOnTop:
						Elrevia.Vcl.Windows.Unit.SetWindowPos(this.Handle, HWND_TOPMOST, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOACTIVATE);
						break;
				}
			}
			if (this.FRecreateChildren != null)
			{
				for (int I = 0, Count = this.FRecreateChildren.Count; I < Count; I++)
				{
					(this.FRecreateChildren[I] as TCustomForm).UpdateControlState();
				}
				this.FRecreateChildren.Clear();
			}
			for (int I = 0, Count = (this.FPopupWnds != null ? this.FPopupWnds.Length : 0); I < Count; I++)
			{
				Unit.SendMessage(this.FPopupWnds[I].ControlWnd, CM_CREATEPOPUP, this.FPopupWnds[I].ID, (int)this.WindowHandle);
			}
			this.FPopupWnds = new TPopupWnd[0];
		}

		/// <summary>
		/// Deactivation messages reach the nested active controls before the OnDeactivate handler
		/// runs.
		/// </summary>
		protected internal virtual void Deactivate()
		{
			Unit.DoNestedActivation(CM_DEACTIVATE, this.ActiveControl, this);
			if (this.FOnDeactivate != null)
				this.FOnDeactivate(this);
		}

		/// <summary>
		/// PixelsPerInch is only written, since it has no reader, and TextHeight is both read and
		/// written; both are skipped for forms used as controls. The last two names are only read
		/// and discarded, never written.
		/// </summary>
		protected internal override void DefineProperties(TFiler Filer)
		{
			base.DefineProperties(Filer);
			Filer.DefineProperty("PixelsPerInch", null, new TWriterProc(this.WritePixelsPerInch), !this.IsControl);
			Filer.DefineProperty("TextHeight", new TReaderProc(this.ReadTextHeight), new TWriterProc(this.WriteTextHeight), !this.IsControl);
			Filer.DefineProperty("IgnoreFontProperty", new TReaderProc(this.ReadIgnoreFontProperty), null, false);
			Filer.DefineProperty("OldCreateOrder", new TReaderProc(this.IgnoreIdent), null, false);
		}

		/// <summary>
		/// Popup children lose their handles first. Every window of this thread is then passed to a
		/// TDestroyPopups callback that holds this form's handle in FOwner, and only after that is
		/// the form's own handle destroyed.
		/// </summary>
		protected internal override void DestroyHandle()
		{
			if (this.WindowHandle != 0)
			{
				if (this.FPopupChildren != null)
				{
					for (int I = 0, Count = this.FPopupChildren.Count; I < Count; I++)
					{
						(this.FPopupChildren[I] as TCustomForm).DestroyHandle();
					}
				}
				TDestroyPopups D;
				D = new TDestroyPopups();
				D.FOwner = this.WindowHandle;
				Elrevia.Vcl.Windows.Unit.EnumThreadWindows(Elrevia.Vcl.Windows.Unit.GetCurrentThreadId(), new Elrevia.Vcl.Windows.TFNWndEnumProc(D.DestroyPopupWindow), 0);
			}
			base.DestroyHandle();
		}

		/// <summary>
		/// An MDI child created by the MDI client is destroyed through that client, so the request
		/// goes to the main form's client with WM_MDIDESTROY. The client wrapper's handle is zeroed
		/// so ClientHandle reads 0 afterwards.
		/// </summary>
		protected internal override void DestroyWindowHandle()
		{
			if ((this.FFormState & TFormState.fsCreatedMDIChild) != 0)
				Unit.SendMessage(Unit.Application.MainForm.ClientHandle, WM_MDIDESTROY, (int)(this.Handle), 0);
			else
				base.DestroyWindowHandle();
			if (this.FClientHandle != null)
				this.FClientHandle.Handle = 0;
		}

		protected internal virtual void DoClose(ref TCloseAction Action)
		{
			if (this.FOnClose != null)
				this.FOnClose(this, ref Action);
		}

		/// <summary>
		/// An exception in OnCreate goes to HandleCreateException and is rethrown only when that
		/// returns false. A form flagged fsVisible is shown afterwards.
		/// </summary>
		protected internal virtual void DoCreate()
		{
			if (this.FOnCreate != null)
			{
				try
				{
					this.FOnCreate(this);
				}
				catch (System.Exception E)
				{
					Elrevia.Delphi.System.Unit.FExceptObject = E is RuntimeWrappedException ? ((RuntimeWrappedException)E).WrappedException : E;
					if (!(this.HandleCreateException()))
						throw;
					Elrevia.Delphi.System.Unit.FExceptObject = null;
				}
			}
			if ((this.FFormState & TFormState.fsVisible) != 0)
				this.Visible = true;
		}

		/// <summary>
		/// Exceptions from OnDestroy are reported and swallowed, so Dispose carries on tearing the
		/// form down.
		/// </summary>
		protected internal virtual void DoDestroy()
		{
			if (this.FOnDestroy != null)
			{
				try
				{
					this.FOnDestroy(this);
				}
				catch (System.Exception E)
				{
					Elrevia.Delphi.System.Unit.FExceptObject = E is RuntimeWrappedException ? ((RuntimeWrappedException)E).WrappedException : E;
					Unit.Application.HandleException(this);
					Elrevia.Delphi.System.Unit.FExceptObject = null;
				}
			}
		}

		protected internal virtual void DoHide()
		{
			if (this.FOnHide != null)
				this.FOnHide(this);
		}

		protected internal virtual void DoShow()
		{
			if (this.FOnShow != null)
				this.FOnShow(this);
		}

		/// <summary>
		/// When the form itself is being streamed, owned components without a parent are also
		/// passed to Proc, after the inherited children.
		/// </summary>
		protected internal override void GetChildren(TGetChildProc Proc, Component Root)
		{
			base.GetChildren(Proc, Root);
			if (Object.Equals(Root, this))
			{
				for (int I = 0, Count = TComponentHelper.get_ComponentCount(this); I < Count; I++)
				{
					Component OwnedComponent = TComponentHelper.get_Components(this, I);
					if (!(Elrevia.Delphi.System.Unit.GetClassHelper(OwnedComponent, typeof(TComponentHelper)) as Elrevia.Vcl.Classes.IComponentVirtuals).HasParent())
						Proc(OwnedComponent);
				}
			}
		}

		/// <summary>
		/// A minimized window's client size is derived from its frame: AdjustWindowRectEx on an
		/// empty rectangle yields the frame thickness, which is subtracted from Width and Height.
		/// Example: a result of (-8, -31, 8, 8) gives a client of Width - 16 by Height - 39.
		/// </summary>
		protected internal override TRect GetClientRect()
		{
			TRect Result;
			if ((int)(Elrevia.Vcl.Windows.Unit.IsIconic(this.Handle)) != 0)
			{
				Elrevia.Vcl.Windows.Unit.SetRect(out Result, 0, 0, 0, 0);
				Elrevia.Vcl.Windows.Unit.AdjustWindowRectEx(ref Result, (uint)Elrevia.Vcl.Windows.Unit.GetWindowLong(this.Handle, GWL_STYLE), (Elrevia.Delphi.System.LongBool)(this.Menu != null ? -1 : 0), (uint)Elrevia.Vcl.Windows.Unit.GetWindowLong(this.Handle, GWL_EXSTYLE));
				Elrevia.Vcl.Windows.Unit.SetRect(out Result, 0, 0, this.Width - Result.Right + Result.Left, this.Height - Result.Bottom + Result.Top);
			}
			else
			{
				Result = base.GetClientRect();
			}
			return Result;
		}

		/// <summary>
		/// Floating means undocked while still using the form's own class as floating dock site
		/// class, which the constructor sets.
		/// </summary>
		protected internal override bool GetFloating()
		{
			return this.HostDockSite == null && Object.Equals(this.FloatingDockSiteClass, this.ClassType());
		}

		[return: Elrevia.Vcl.Windows.HWND]
		protected internal virtual uint GetOwnerWindow()
		{
			if (this.WindowHandle != 0)
				return Elrevia.Vcl.Windows.Unit.GetWindow(this.WindowHandle, GW_OWNER);
			else
				return 0;
		}

		/// <summary>
		/// Reports the exception and tells DoCreate to swallow it; descendants can return false to
		/// let it propagate.
		/// </summary>
		protected internal virtual bool HandleCreateException()
		{
			Unit.Application.HandleException(this);
			return true;
		}

		/// <summary>
		/// An ActiveControl set during loading skipped the CanFocus check, so it is cleared and
		/// assigned again only if the control can now take focus.
		/// </summary>
		protected internal override void Loaded()
		{
			base.Loaded();
			TWinControl A;
			if (this.ActiveControl != null && ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0))
			{
				A = this.ActiveControl;
				this.FActiveControl = null;
				if (A.CanFocus())
					this.SetActiveControl(A);
			}
		}

		/// <summary>
		/// On insertion, the first main menu owned by the form becomes its Menu when none is set
		/// and the form is not loading. On removal, every reference to the freed component is
		/// cleared, including list entries together with their free notifications. The designer
		/// sees every notification.
		/// </summary>
		protected internal override void Notification(Component AComponent, TOperation Operation)
		{
			base.Notification(AComponent, Operation);
			switch (Operation)
			{
				case TOperation.opInsert:
					if (((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) && this.Menu == null && Object.Equals(TComponentHelper.get_Owner(AComponent), this) && (Object)AComponent is TMainMenu)
						this.Menu = (Object)AComponent as TMainMenu;
					break;
				case TOperation.opRemove:
					if (Object.Equals(this.Menu, AComponent))
						this.Menu = null;
					if (Object.Equals(this.WindowMenu, AComponent))
						this.WindowMenu = null;
					if (Object.Equals(this.ObjectMenuItem, AComponent))
						this.ObjectMenuItem = null;
					if (Object.Equals(this.PopupParent, AComponent))
						this.PopupParent = null;
					int I;
					if (this.FPopupChildren != null)
					{
						I = this.FPopupChildren.IndexOf(AComponent);
						if (I >= 0)
						{
							this.FPopupChildren.Delete(I);
							TComponentHelper.RemoveFreeNotification(AComponent, this);
						}
					}
					if (this.FRecreateChildren != null)
					{
						I = this.FRecreateChildren.IndexOf(AComponent);
						if (I >= 0)
						{
							this.FRecreateChildren.Delete(I);
							TComponentHelper.RemoveFreeNotification(AComponent, this);
						}
					}
					if (Object.Equals(this.FInternalPopupParent, AComponent))
						this.FInternalPopupParent = null;
					break;
			}
			if (this.FDesigner != null)
				this.FDesigner.Notification(AComponent, Operation);
		}

		protected internal virtual void Paint()
		{
			if (this.FOnPaint != null)
				this.FOnPaint(this);
		}

		/// <summary>
		/// The shared canvas is locked and bound to the paint DC only for this call, and the DC is
		/// detached in finally even if painting throws. A designer paints its grid instead of
		/// calling Paint.
		/// </summary>
		protected internal override void PaintWindow([Elrevia.Vcl.Windows.HDC] uint DC)
		{
			this.FCanvas.Lock();
			try
			{
				this.FCanvas.Handle = DC;
				try
				{
					if (this.FDesigner != null)
						this.FDesigner.PaintGrid();
					else
						this.Paint();
				}
				finally
				{
					this.FCanvas.Handle = 0;
				}
			}
			finally
			{
				this.FCanvas.Unlock();
			}
		}

		/// <summary>
		/// The active MDI child realizes its palette first. In the foreground the loop stops as
		/// soon as one realization reports a change; otherwise every other child is asked too. The
		/// inherited handling runs last, unless a foreground change already happened, and its
		/// answer is returned.
		/// </summary>
		protected internal override bool PaletteChanged(bool Foreground)
		{
			bool Result = false;
			TForm ActMDIChild;
			TForm Child;
			ActMDIChild = this.ActiveMDIChild;
			if (ActMDIChild != null)
				Result = ((TCustomForm)ActMDIChild).PaletteChanged(Foreground);
			for (int I = 0, Count = this.MDIChildCount; I < Count; I++)
			{
				if (Foreground && Result)
				{
					return Result;
				}
				Child = this.get_MDIChildren(I);
				if (!Object.Equals(ActMDIChild, Child))
					Result = ((TCustomForm)Child).PaletteChanged(Foreground) | Result;
			}
			if (!(Foreground && Result))
				Result = base.PaletteChanged(Foreground);
			return Result;
		}

		/// <summary>
		/// Reads the stream with alignment off, then scales the layout from the stored text height
		/// to the current one. Example: a stored TextHeight of 13 and a current font giving 16
		/// scale controls and scroll bars by 16/13 and turn a stashed client width of 390 into 480.
		/// Without that scaling step, the scroll ranges and controls are refreshed at 1/1.
		/// </summary>
		protected internal override void ReadState(TReader Reader)
		{
			this.DisableAlign();
			try
			{
				this.FClientWidth = 0;
				this.FClientHeight = 0;
				this.FTextHeight = 0;
				bool UpdateScrollRange = false;
				base.ReadState(Reader);
				if (this.FPixelsPerInch != 0 && this.FTextHeight > 0)
				{
					// When font scaling is flagged and the resolution differs, the font height is
					// first scaled by the resolution ratio, so the new text height reflects the
					// current screen.
					if ((this.ScalingFlags & TScalingFlags.sfFont) != 0 && this.FPixelsPerInch != Unit.Screen.PixelsPerInch)
						this.Font.Height = Elrevia.Vcl.Windows.Unit.MulDiv(this.Font.Height, Unit.Screen.PixelsPerInch, this.FPixelsPerInch);
					this.FPixelsPerInch = Unit.Screen.PixelsPerInch;
					int NewTextHeight = this.GetTextHeight();
					if (this.FTextHeight != NewTextHeight)
					{
						UpdateScrollRange = true;
						this.ScaleScrollBars(NewTextHeight, this.FTextHeight);
						this.ScaleControls(NewTextHeight, this.FTextHeight);
						if ((this.ScalingFlags & TScalingFlags.sfWidth) != 0)
							this.FClientWidth = Elrevia.Vcl.Windows.Unit.MulDiv(this.FClientWidth, NewTextHeight, this.FTextHeight);
						if ((this.ScalingFlags & TScalingFlags.sfHeight) != 0)
							this.FClientHeight = Elrevia.Vcl.Windows.Unit.MulDiv(this.FClientHeight, NewTextHeight, this.FTextHeight);
						if ((this.ScalingFlags & TScalingFlags.sfDesignSize) != 0)
						{
							this.FDesignSize.X = Elrevia.Vcl.Windows.Unit.MulDiv(this.FDesignSize.X, NewTextHeight, this.FTextHeight);
							this.FDesignSize.Y = Elrevia.Vcl.Windows.Unit.MulDiv(this.FDesignSize.Y, NewTextHeight, this.FTextHeight);
						}
					}
				}
				if (this.FClientWidth > 0)
					base.ClientWidth = this.FClientWidth;
				if (this.FClientHeight > 0)
					base.ClientHeight = this.FClientHeight;
				this.ScalingFlags = new TScalingFlags();
				if (!UpdateScrollRange)
				{
					this.ScaleScrollBars(1, 1);
					this.ScaleControls(1, 1);
				}
				this.Perform(CM_PARENTBIDIMODECHANGED, 0, 0);
			}
			finally
			{
				this.EnableAlign();
			}
		}

		/// <summary>
		/// A form without a parent is aligned by Screen.AlignForm; a parented form uses the
		/// inherited request, except in the designer.
		/// </summary>
		protected internal override void RequestAlign()
		{
			if (this.Parent == null)
				Unit.Screen.AlignForm(this);
			else if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
				base.RequestAlign();
		}

		/// <summary>
		/// Controls reorder as usual. For other components, Order counts past the controls, so it
		/// is reduced by ControlCount and matched against parentless owned components. Example:
		/// with 3 controls, Order 4 targets the second parentless component, and Child takes that
		/// component's index.
		/// </summary>
		protected internal override void SetChildOrder(Component Child, int Order)
		{
			if ((Object)Child is TControl)
				base.SetChildOrder(Child, Order);
			else
			{
				Order -= this.ControlCount;
				int C = -1;
				for (int I = 0, Count = TComponentHelper.get_ComponentCount(this); I < Count; I++)
				{
					if (!((Elrevia.Delphi.System.Unit.GetClassHelper(TComponentHelper.get_Components(this, I), typeof(TComponentHelper)) as Elrevia.Vcl.Classes.IComponentVirtuals).HasParent()))
					{
						C++;
						if (C == Order)
						{
							TComponentHelper.set_ComponentIndex(Child, I);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// A parentless form performs CM_PARENTBIDIMODECHANGED on itself, so
		/// CMParentBiDiModeChanged copies the application's mode.
		/// </summary>
		protected internal override void SetParentBiDiMode(bool Value)
		{
			if (this.ParentBiDiMode != Value)
			{
				base.SetParentBiDiMode(Value);
				if (this.Parent == null)
					this.Perform(CM_PARENTBIDIMODECHANGED, 0, 0);
			}
		}

		/// <summary>
		/// Docking into a site removes the border and saves the old style; undocking restores it.
		/// Dock recreates the window for the change.
		/// </summary>
		protected internal override void DoDock(TWinControl NewDockSite, ref TRect ARect)
		{
			if (!Object.Equals(NewDockSite, this.HostDockSite))
				if (NewDockSite == null || this.Floating)
					if (NewDockSite == null)
						this.FBorderStyle = this.FSavedBorderStyle;
					else
					{
						this.FSavedBorderStyle = this.BorderStyle;
						this.FBorderStyle = TFormBorderStyle.bsNone;
					}
			base.DoDock(NewDockSite, ref ARect);
		}

		/// <summary>
		/// Becoming a child destroys the top-level handle first, because CreateParams builds
		/// parented and top-level windows differently. After the form becomes top-level again,
		/// UpdateControlState runs.
		/// </summary>
		protected internal override void SetParent(TWinControl AParent)
		{
			if (!Object.Equals(this.Parent, AParent) && !Object.Equals(AParent, this))
			{
				if (this.Parent == null)
					this.DestroyHandle();
				base.SetParent(AParent);
				if (this.Parent == null)
					this.UpdateControlState();
			}
		}

		/// <summary>
		/// At run time, while showing, updates the actions of the form, of the visible top-level
		/// menu items, and of every visible action client among its controls.
		/// </summary>
		protected internal virtual void UpdateActions()
		{
			if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) && this.Showing)
			{
				this.InitiateAction();
				if (this.Menu != null)
				{
					TMenuItem Item;
					for (int I = 0, Count = this.Menu.Items.Count; I < Count; I++)
					{
						Item = this.Menu.Items[I];
						if (Item.Visible)
							Item.InitiateAction();
					}
				}
				InitiateClientActions(this);
			}
		}

		/// <summary>
		/// Reads the real show state back from the window placement; anything other than minimized
		/// or maximized counts as normal.
		/// </summary>
		protected internal unsafe void UpdateWindowState()
		{
			Elrevia.Vcl.Windows.tagWINDOWPLACEMENT Placement = default(Elrevia.Vcl.Windows.tagWINDOWPLACEMENT);
			if (this.HandleAllocated())
			{
				Placement.length = (uint)sizeof(Elrevia.Vcl.Windows.tagWINDOWPLACEMENT);
				Elrevia.Vcl.Windows.Unit.GetWindowPlacement(this.Handle, out Placement);
				switch (Placement.showCmd)
				{
					case SW_SHOWMINIMIZED:
						this.FWindowState = TWindowState.wsMinimized;
						break;
					case SW_SHOWMAXIMIZED:
						this.FWindowState = TWindowState.wsMaximized;
						break;
					default:
						this.FWindowState = TWindowState.wsNormal;
						break;
				}
			}
		}

		protected internal override void ValidateRename(Component AComponent, [In] string CurName, [In] string NewName)
		{
			base.ValidateRename(AComponent, CurName, NewName);
			if (this.FDesigner != null)
				this.FDesigner.ValidateRename(AComponent, CurName, NewName);
		}

		/// <summary>
		/// An MDI child cannot be hidden: changing Visible while it is visible raises.
		/// </summary>
		protected internal override void VisibleChanging()
		{
			if (this.FormStyle == TFormStyle.fsMDIChild && this.Visible)
				throw new Elrevia.Vcl.Classes.EInvalidOperation(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SMDIChildNotVisible"));
		}

		/// <summary>
		/// Handles a few messages before the inherited procedure; branches that return skip the
		/// inherited procedure entirely.
		/// </summary>
		protected internal override void WndProc(ref TMessage Message)
		{
			TCanvas Canvas = null;
			TMenuItem MenuItem = null;
			int Save = 0;
			switch (Message.Msg)
			{
				case WM_ACTIVATE:
				case WM_SETFOCUS:
				case WM_KILLFOCUS:
					{
						// Focus and activation messages are dropped entirely while focus messages
						// are turned off.
						if (!(Unit.FocusMessages))
						{
							return;
						}
						// At run time, WM_SETFOCUS on the form is redirected: an MDI frame hands
						// focus to its active child and another form to its active control, and
						// the message goes no further.
						if (Message.Msg != WM_SETFOCUS || ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0))
						{
							break;
						}
						uint FocusHandle = 0;
						if (this.FormStyle == TFormStyle.fsMDIForm)
						{
							if (this.ActiveMDIChild != null)
								FocusHandle = this.ActiveMDIChild.Handle;
						}
						else if (this.FActiveControl != null && !Object.Equals(this.FActiveControl, this))
							FocusHandle = this.FActiveControl.Handle;
						if (FocusHandle == 0)
						{
							break;
						}
						Elrevia.Vcl.Windows.Unit.SetFocus(FocusHandle);
						return;
					}
				// Owner-drawn main menu items are painted here with the screen menu font on a
				// temporary canvas; the DC state is saved and restored around the drawing.
				case WM_DRAWITEM:
					{
						Elrevia.Vcl.Windows.tagDRAWITEMSTRUCT DrawItem = new TWMDrawItem(Message).DrawItemStruct;
						if (DrawItem.CtlType != ODT_MENU || this.Menu == null)
							break;
						MenuItem = this.Menu.FindItem((int)(DrawItem.itemID), TFindItemKind.fkCommand);
						if (MenuItem == null)
							break;
						Canvas = new TControlCanvas();
						try
						{
							Save = Elrevia.Vcl.Windows.Unit.SaveDC(DrawItem.hDC);
							try
							{
								Canvas.Handle = DrawItem.hDC;
								Canvas.Font = Unit.Screen.MenuFont;
								Elrevia.Vcl.Menus.Unit.DrawMenuItem(MenuItem, Canvas, DrawItem.rcItem, (Elrevia.Vcl.Windows.TOwnerDrawState)(ushort)Elrevia.Delphi.System.Unit.SetConvert(DrawItem.itemState, 2, 0, 4, 0));
							}
							finally
							{
								Canvas.Handle = 0;
								Elrevia.Vcl.Windows.Unit.RestoreDC(DrawItem.hDC, Save);
							}
						}
						finally
						{
							Canvas.Free();
						}
						return;
					}
				// Owner-drawn menu items are measured with a canvas on the window DC. The item may
				// adjust the proposed width and height, which are written back to the message.
				case WM_MEASUREITEM:
					{
						TWMMeasureItem MeasureItem = new TWMMeasureItem(Message);
						Elrevia.Vcl.Windows.tagMEASUREITEMSTRUCT MIStruct = MeasureItem.MeasureItemStruct;
						if (MIStruct.CtlType != ODT_MENU || this.Menu == null)
							break;
						MenuItem = this.Menu.FindItem((int)(MIStruct.itemID), TFindItemKind.fkCommand);
						if (MenuItem == null)
							break;
						uint DC = Elrevia.Vcl.Windows.Unit.GetWindowDC(this.Handle);
						try
						{
							Canvas = new TControlCanvas();
							try
							{
								Save = Elrevia.Vcl.Windows.Unit.SaveDC(DC);
								try
								{
									Canvas.Handle = DC;
									Canvas.Font = Unit.Screen.MenuFont;
									int AHeight = (int)(MIStruct.itemHeight);
									int AWidth = (int)(MIStruct.itemWidth);
									((Object)MenuItem as IMenuItem).MeasureItem(Canvas, ref AWidth, ref AHeight);
									MIStruct.itemHeight = (uint)AHeight;
									MIStruct.itemWidth = (uint)AWidth;
								}
								finally
								{
									Canvas.Handle = 0;
									Elrevia.Vcl.Windows.Unit.RestoreDC(DC, Save);
								}
							}
							finally
							{
								Canvas.Free();
							}
						}
						finally
						{
							Elrevia.Vcl.Windows.Unit.ReleaseDC(this.Handle, DC);
						}
						MeasureItem.MeasureItemStruct = MIStruct;
						return;
					}
				// WParam holds a window handle, and it and its parents are searched for the first
				// one that belongs to a control. Focus then moves through that control's form,
				// unless the control is already this form's active control or it belongs to
				// another form that is already Screen's active form.
				case CM_SETACTIVECONTROL:
					{
						uint Wnd = (uint)Message.WParam;
						TWinControl Control = null;
						while (Wnd != 0 && Control == null)
						{
							Control = Elrevia.Vcl.Controls.Unit.FindControl(Wnd);
							Wnd = Elrevia.Vcl.Windows.Unit.GetParent(Wnd);
						}
						if (Control == null)
							break;
						TCustomForm ParentForm = Unit.GetParentForm(Control, false);
						if (Object.Equals(this.FActiveControl, Control) || !Object.Equals(ParentForm, this) && Object.Equals(ParentForm, Unit.Screen.FActiveCustomForm))
							break;
						ParentForm.SetFocusedControl(Control);
						break;
					}
				// For a form docked in a host, entering and leaving drive Activate and Deactivate.
				case CM_EXIT:
					if (this.HostDockSite != null)
						this.Deactivate();
					break;
				case CM_ENTER:
					if (this.HostDockSite != null)
						this.Activate();
					break;
				// Only while loading at run time: default positions and sizes chosen by Windows
				// are protected from the streamed bounds by adding SWP_NOMOVE (unless maximized)
				// or SWP_NOSIZE (for sizeable borders only).
				case WM_WINDOWPOSCHANGING:
					{
						if ((TComponentHelper.get_ComponentState(this) & (TComponentState.csLoading | TComponentState.csDesigning)) != TComponentState.csLoading)
						{
							break;
						}
						TWMWindowPosMsg WindowPosMsg = new TWMWindowPosMsg(Message);
						Elrevia.Vcl.Windows.tagWINDOWPOS P = WindowPosMsg.WindowPos;
						bool Change = false;
						TPosition Position = this.Position;
						if ((Position == TPosition.poDefault || Position == TPosition.poDefaultPosOnly) && this.WindowState != TWindowState.wsMaximized)
						{
							P.flags = P.flags | SWP_NOMOVE;
							Change = true;
						}
						if (Position == TPosition.poDefault || Position == TPosition.poDefaultSizeOnly)
						{
							TFormBorderStyle BorderStyle = this.BorderStyle;
							if (BorderStyle == TFormBorderStyle.bsSizeable || BorderStyle == TFormBorderStyle.bsSizeToolWin)
							{
								P.flags = P.flags | SWP_NOSIZE;
								Change = true;
							}
						}
						if (!Change)
						{
							break;
						}
						WindowPosMsg.WindowPos = P;
						break;
					}
				default:
					// When the taskbar is recreated, system settings, colors, fonts and parent
					// properties are sent to the form again.
					if (Message.Msg == Unit.RM_TaskbarCreated)
					{
						this.Perform(CM_WININICHANGE, 0, 0);
						this.Perform(CM_SYSCOLORCHANGE, 0, 0);
						this.Perform(CM_SYSFONTCHANGED, 0, 0);
						this.Perform(CM_PARENTCOLORCHANGED, 0, 0);
						this.Perform(CM_PARENTFONTCHANGED, 0, 0);
						this.Perform(CM_PARENTBIDIMODECHANGED, 0, 0);
					}
					break;
			}
			base.WndProc(ref Message);
		}

		/// <summary>
		/// Records the new window state at run time, realigns unless the form is minimized, and
		/// tells an OLE form about the resize.
		/// </summary>
		protected internal override void Resizing(TWindowState State)
		{
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
				this.FWindowState = State;
			if (State != TWindowState.wsMinimized)
				this.RequestAlign();
			if (this.FOleForm != null)
				this.FOleForm.OnResize();
		}
		#endregion Protected

		#region Private
		/// <summary>
		/// Forwards a message to the MDI client's original window procedure and keeps its result.
		/// </summary>
		private static void CallDefaultClientProc([In] TCustomForm Self, [In] ref TMessage Message)
		{
			Message.Result = Unit.CallWindowProc(Self.FDefClientProc, Self.ClientHandle, (uint)Message.Msg, Message.WParam, Message.LParam);
		}

		/// <summary>
		/// True when any form counted by MDIChildCount is maximized.
		/// </summary>
		private static bool IsMDIChildMaximized([In] TCustomForm Self)
		{
			for (int I = 0, Count = Self.MDIChildCount; I < Count; I++)
			{
				if (Self.get_MDIChildren(I).WindowState == TWindowState.wsMaximized)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Adjusts the system menu of forms that have a border and the system menu icon and are not
		/// MDI children. Dialogs lose the task-list, maximize, minimize, size and restore commands
		/// plus two entries removed by position. Other forms gray out minimize or maximize when
		/// that border icon is missing.
		/// </summary>
		private static void ModifySystemMenu([In] TCustomForm Self)
		{
			if (Self.FBorderStyle != TFormBorderStyle.bsNone && (Self.FBorderIcons & TBorderIcons.biSystemMenu) != 0 && Self.FormStyle != TFormStyle.fsMDIChild)
			{
				uint SysMenu = Elrevia.Vcl.Windows.Unit.GetSystemMenu(Self.Handle, (Elrevia.Delphi.System.LongBool)0);
				if (Self.FBorderStyle == TFormBorderStyle.bsDialog)
				{
					Elrevia.Vcl.Windows.Unit.DeleteMenu(SysMenu, SC_TASKLIST, MF_BYCOMMAND);
					// The higher position is deleted before the lower one, so the first deletion
					// does not shift the second.
					Elrevia.Vcl.Windows.Unit.DeleteMenu(SysMenu, 7, MF_BYPOSITION);
					Elrevia.Vcl.Windows.Unit.DeleteMenu(SysMenu, 5, MF_BYPOSITION);
					Elrevia.Vcl.Windows.Unit.DeleteMenu(SysMenu, SC_MAXIMIZE, MF_BYCOMMAND);
					Elrevia.Vcl.Windows.Unit.DeleteMenu(SysMenu, SC_MINIMIZE, MF_BYCOMMAND);
					Elrevia.Vcl.Windows.Unit.DeleteMenu(SysMenu, SC_SIZE, MF_BYCOMMAND);
					Elrevia.Vcl.Windows.Unit.DeleteMenu(SysMenu, SC_RESTORE, MF_BYCOMMAND);
				}
				else
				{
					if ((Self.FBorderIcons & TBorderIcons.biMinimize) == 0)
						Elrevia.Vcl.Windows.Unit.EnableMenuItem(SysMenu, SC_MINIMIZE, MF_BYCOMMAND | MF_GRAYED);
					if ((Self.FBorderIcons & TBorderIcons.biMaximize) == 0)
						Elrevia.Vcl.Windows.Unit.EnableMenuItem(SysMenu, SC_MAXIMIZE, MF_BYCOMMAND | MF_GRAYED);
				}
			}
		}

		/// <summary>
		/// Looks up the help context by control ID first and, failing that, by item handle; returns
		/// 0 when there is no menu or no match.
		/// </summary>
		private static int GetMenuHelpContext([In] ref TWMHelp Message, TMenu Menu)
		{
			int Result = 0;
			if (Menu != null)
			{
				Result = (int)(Menu.GetHelpContext(Message.HelpInfo.iCtrlId, true));
				if (Result == 0)
					Result = (int)(Menu.GetHelpContext(Message.HelpInfo.hItemHandle, false));
			}
			return Result;
		}

		/// <summary>
		/// A control has help when it uses a non-zero context ID, or a keyword that compares
		/// unequal to the empty string.
		/// </summary>
		private static bool ControlHasHelp([In] TWinControl Control)
		{
			bool Result = false;
			if (Control.HelpType == Elrevia.Vcl.Classes.THelpType.htContext && (int)Control.HelpContext != 0)
				Result = true;
			else if (Control.HelpType == Elrevia.Vcl.Classes.THelpType.htKeyword && Elrevia.Delphi.System.Unit.WStrCmp(Control.HelpKeyword, "") != 0)
				Result = true;
			return Result;
		}

		private static void GetControlHelp([In] TWinControl Control, ref Elrevia.Vcl.Classes.THelpType HType, ref int ContextID, ref string Keyword)
		{
			if (Control.HelpType == Elrevia.Vcl.Classes.THelpType.htContext)
			{
				HType = Elrevia.Vcl.Classes.THelpType.htContext;
				ContextID = (int)(Control.HelpContext);
			}
			else
			{
				HType = Elrevia.Vcl.Classes.THelpType.htKeyword;
				Keyword = Control.HelpKeyword;
			}
		}

		/// <summary>
		/// Snaps Edge so that Edge + SnapDistance lands on SnapToEdge when it is within
		/// FSnapBuffer; SnapDistance is the width or height for right and bottom edges. Returns
		/// true only if Edge actually moved. Example: a left edge at 7 with work-area left 0 and a
		/// buffer of 10 becomes 0.
		/// </summary>
		private static bool TrySnap([In] TCustomForm Self, ref int Edge, int SnapToEdge, int SnapDistance = 0)
		{
			int L;
			bool Result = false;
			if (System.Math.Abs(Edge + SnapDistance - SnapToEdge) < Self.FSnapBuffer)
			{
				L = SnapToEdge - SnapDistance;
				if (L != Edge)
				{
					Edge = L;
					Result = true;
				}
			}
			return Result;
		}

		/// <summary>
		/// Recurses through all nested controls of a showing container; a hidden nested container
		/// is skipped because each level checks Showing.
		/// </summary>
		private static void InitiateClientActions(TWinControl Container)
		{
			if (Container.Showing)
			{
				TControl C;
				for (int I = 0, Count = Container.ControlCount; I < Count; I++)
				{
					C = Container.get_Controls(I);
					if ((C.ControlStyle & TControlStyle.csActionClient) != 0 && C.Visible)
						C.InitiateAction();
					if ((Object)C is TWinControl)
						InitiateClientActions((Object)C as TWinControl);
				}
			}
		}

		private static bool ExecuteControlAction([In] TBasicAction Action, TControl Control)
		{
			return Control != null && Control.ExecuteAction(Action);
		}

		/// <summary>
		/// Depth-first search: a visible control may take the action, otherwise its own children
		/// are searched, and the first success ends the search. UpdateChildActions follows the same
		/// pattern.
		/// </summary>
		private static bool ExecuteChildActions([In] TBasicAction Action, TWinControl Container)
		{
			if (Container.Showing)
			{
				TControl C;
				for (int I = 0, Count = Container.ControlCount; I < Count; I++)
				{
					C = Container.get_Controls(I);
					if (C.Visible && ExecuteControlAction(Action, C) || (Object)C is TWinControl && ExecuteChildActions(Action, (Object)C as TWinControl))
						return true;
				}
			}
			return false;
		}

		private static bool UpdateControlAction([In] TBasicAction Action, TControl Control)
		{
			return Control != null && Control.UpdateAction(Action);
		}

		private static bool UpdateChildActions([In] TBasicAction Action, TWinControl Container)
		{
			if (Container.Showing)
			{
				TControl C;
				for (int I = 0, Count = Container.ControlCount; I < Count; I++)
				{
					C = Container.get_Controls(I);
					if (C.Visible && UpdateControlAction(Action, C) || (Object)C is TWinControl && UpdateChildActions(Action, (Object)C as TWinControl))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Searches owned components depth-first for an action list that claims the key; an action
		/// list's own components are not searched.
		/// </summary>
		private static bool IsActionListShortCut([In] ref TWMKey Message, [In] Component Owner)
		{
			Component Child;
			bool Result = false;
			for (int I = 0, Count = TComponentHelper.get_ComponentCount(Owner); I < Count; I++)
			{
				Child = TComponentHelper.get_Components(Owner, I);
				if ((Object)Child is Elrevia.Vcl.ActnList.TCustomActionList)
				{
					if (((Object)Child as Elrevia.Vcl.ActnList.TCustomActionList).IsShortCut(ref Message))
					{
						Result = true;
						break;
					}
					continue;
				}
				Result = IsActionListShortCut(ref Message, Child);
				if (Result)
				{
					break;
				}
			}
			return Result;
		}
		#endregion Private
	}
}
