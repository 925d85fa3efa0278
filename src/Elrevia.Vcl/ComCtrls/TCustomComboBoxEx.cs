/*
 * Wraps the Windows ComboBoxEx32 common control as a combo box whose items can carry images, with
 * optional shell auto-completion. CreateParams registers the control class and picks window
 * styles. CreateWnd then finds the inner combo, list and edit child windows, hooks their window
 * procedures and restores items saved by DestroyWnd. After that it pushes the image list and
 * extended styles and binds an auto-complete object to the edit window. Setters for images, style,
 * extended styles and auto-complete options store the value first and touch the window only if a
 * handle exists, so CreateWnd can apply them later. The constructor initialises COM for the thread
 * and Dispose uninitialises it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.ActiveX;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.ImgList;
using Elrevia.Vcl.ListActns;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.ShlObj;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.WinUtils;
using Elrevia.Vcl.Windows;
using Container = System.ComponentModel.Container;
namespace Elrevia.Vcl.ComCtrls
{
	public class TCustomComboBoxEx : TCustomCombo
	{
		#region TCustomComboBoxEx.pz
		/// <summary>
		/// Metaclass for the control, used to create instances from a class reference; its method
		/// returns a new control owned by AOwner.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTCustomComboBoxEx : TCustomCombo.MetaClass
		{
            public static TCustomComboBoxEx.MetaTCustomComboBoxEx Instance;
			public MetaTCustomComboBoxEx()
			{
				FInstanceTypeHandle = typeof(TCustomComboBoxEx).TypeHandle;
				FClassParent = TCustomCombo.MetaClass.Instance;
			}

			public override System.Object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
				return new TCustomComboBoxEx(AOwner);
			}

			/// <summary>
			/// Builds the shared Instance, then forces the outer class's static constructor to run
			/// so that its setup is done before the metaclass is used.
			/// </summary>
			static MetaTCustomComboBoxEx()
			{
				Instance = new TCustomComboBoxEx.MetaTCustomComboBoxEx();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCustomComboBoxEx).TypeHandle);
			}
		}
		#endregion

		/// <summary>
		/// Win32 message, notification, style and auto-complete flag values, used when sending
		/// messages to the inner windows and when building the creation parameters.
		/// </summary>
		private const uint CBEM_SETIMAGELIST = 1026;
		private const uint CBEM_GETEDITCONTROL = 1031;
		private const uint CBEM_SETEXTENDEDSTYLE = 1038;
		private const uint EM_REPLACESEL = 194;
		private const uint EM_SETMARGINS = 211;
		private const int EC_LEFTMARGIN = 1;
		private const int EC_RIGHTMARGIN = 2;
		private const int CBEN_BEGINEDIT = -804;
		private const int CBEN_ENDEDITW = -806;
		private const int CM_PARENTCOLORCHANGED = 45065;
		private const int CM_COLORCHANGED = 45069;
		private const int CN_NOTIFY = 48206;
		private const int CN_CTLCOLORMSGBOX = 48434;
		private const int CN_CTLCOLOREDIT = 48435;
		private const int CN_CTLCOLORLISTBOX = 48436;
		private const int CN_CTLCOLORBTN = 48437;
		private const int CN_CTLCOLORDLG = 48438;
		private const int CN_CTLCOLORSCROLLBAR = 48439;
		private const int CN_CTLCOLORSTATIC = 48440;
		private const int WM_LBUTTONDOWN = 513;
		private const int ICC_USEREX_CLASSES = 512;
		private const string WC_COMBOBOXEX = "ComboBoxEx32";
		private const uint WS_TABSTOP = 0x10000;
		private const uint WS_VSCROLL = 0x200000;
		private const uint WS_CLIPCHILDREN = 0x2000000;
		private const uint CCS_NORESIZE = 4;
		private const uint CBS_AUTOHSCROLL = 0x40;
		private const uint WS_EX_CLIENTEDGE = 0x200;
		private const uint CS_VREDRAW = 1;
		private const uint CS_HREDRAW = 2;
		private const uint CS_DBLCLKS = 8;
		private const int GWL_WNDPROC = -4;
		private const uint GW_HWNDNEXT = 2;
		private const uint GW_CHILD = 5;
		private const int SM_CXHSCROLL = 21;
		private const int COINIT_APARTMENTTHREADED = 2;
		private const uint ACO_AUTOSUGGEST = 0x1;
		private const uint ACO_AUTOAPPEND = 0x2;
		private const uint ACO_SEARCH = 0x4;
		private const uint ACO_FILTERPREFIXES = 0x8;
		private const uint ACO_USETAB = 0x10;
		private const uint ACO_UPDOWNKEYDROPSLIST = 0x20;
		private const uint ACO_RTLREADING = 0x40;

		internal IAutoComplete FAutoCompleteIntf;
		internal TAutoCompleteOptions FAutoCompleteOptions;
		/// <summary>
		/// Inner combo child window, found as the first child of Handle in CreateWnd.
		/// </summary>
		internal uint FComboBoxExHandle;
		/// <summary>
		/// Original window procedure of FComboBoxExHandle, saved before subclassing so that
		/// ComboWndProc can forward messages to it.
		/// </summary>
		internal IntPtr FComboBoxExDefProc;
		internal TComboExInstance FComboBoxExInstance;
		internal TChangeLink FImageChangeLink;
		internal TCustomImageList FImages;
		/// <summary>
		/// Holds the items while no window exists: DestroyWnd fills it and CreateWnd replays and
		/// frees it.
		/// </summary>
		internal TCollection FMemStream;
		/// <summary>
		/// True only while CreateWnd replays the saved items into the new window.
		/// </summary>
		internal bool FReading;
		internal TComboBoxExStyle FStyle;
		internal TComboBoxExStyles FStyleEx;
		internal TComboExItems FItemsEx;
		internal TNotifyEvent FOnBeginEdit;
		internal TNotifyEvent FOnEndEdit;

		/// <summary>
		/// Runs Unit's static initialisation so that its tables, such as ComboExStyles, are ready
		/// before any instance reads them.
		/// </summary>
		static TCustomComboBoxEx()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		/// <summary>
		/// Copy is 1-based, so the start is shifted by one; Text "hello" with SelStart 1 and
		/// SelLength 3 gives "ell". Styles past csExSimple have no edit box and return an empty
		/// string.
		/// </summary>
		internal string GetSelText()
		{
			string Result;

			Result = "";
			if (FStyle <= TComboBoxExStyle.csExSimple) 
				Result = Elrevia.Delphi.System.Unit.Copy(Text, GetSelStart() + 1, GetSelLength());

			return Result;
		}

		/// <summary>
		/// Called through FImageChangeLink whenever the registered image list changes, so the
		/// window gets the list's current handle again.
		/// </summary>
		internal void ImageListChange(object Sender)
		{
			if (HandleAllocated()) 
				Perform(CBEM_SETIMAGELIST, 0, (Sender as TCustomImageList).Handle);
		}

		/// <summary>
		/// The old list is unregistered first so it stops notifying this control. FreeNotification
		/// lets Notification clear Images when the list is destroyed. Clearing the list sends a
		/// null image list and then recreates the window.
		/// </summary>
		internal void SetImages([In] TCustomImageList Value)
		{
			if (Images != null) Images.UnRegisterChanges(FImageChangeLink);
			FImages = Value;
			if (Images != null)
			{
				Images.RegisterChanges(FImageChangeLink);
				Images.FreeNotification(this);
				if (HandleAllocated()) 
					Elrevia.Vcl.Windows.Unit.PostMessage(Handle, CBEM_SETIMAGELIST, 0, Images.Handle);
			}
			else if (HandleAllocated())
			{
				Perform(CBEM_SETIMAGELIST, 0, 0);
				RecreateWnd();
			}
		}

		/// <summary>
		/// HandleNeeded makes sure FEditHandle exists. EM_REPLACESEL replaces the current
		/// selection, or inserts at the caret, and a null value is sent as an empty string.
		/// </summary>
		internal void SetSelText([In] string Value)
		{
			TComboBoxExStyle style = FStyle;
			if (style <= TComboBoxExStyle.csExSimple)
			{
				HandleNeeded();
				if (Value != null) 
					Elrevia.Vcl.Messages.Unit.SendTextMessage(FEditHandle, EM_REPLACESEL, 0, Value);
				else
					Elrevia.Vcl.Messages.Unit.SendTextMessage(FEditHandle, EM_REPLACESEL, 0, "");
			}
		}

		/// <summary>
		/// The style is a creation-time window style (CreateParams reads ComboBoxExStyles[Style]),
		/// so an existing window has to be recreated. Only csExSimple lets the height vary, because
		/// its list stays visible.
		/// </summary>
		internal void SetStyle(TComboBoxExStyle Value)
		{
			if (FStyle != Value)
			{
				FStyle = Value;
				if (Value == TComboBoxExStyle.csExSimple)
					ControlStyle = ControlStyle & ~TControlStyle.csFixedHeight;
				else
					ControlStyle = ControlStyle | TControlStyle.csFixedHeight;
				if (HandleAllocated()) RecreateWnd();
			}
		}

		internal void SetItemsEx([In] TComboExItems Value)
		{
			FItemsEx.Assign(Value);
		}

		internal void SetStyleEx([In] TComboBoxExStyles Value)
		{
			uint ExStyle = 0;
			FStyleEx = Value;
			if (HandleAllocated())
			{
				for (TComboBoxExStyleEx I = TComboBoxExStyleEx.csExCaseSensitive; I <= TComboBoxExStyleEx.csExPathWordBreak; I++)
				{
					if (((int)FStyleEx & (1 << (int)I)) != 0)
						ExStyle |= Unit.ComboExStyles[(int)I];
				}
				Unit.SendMessage(Handle, CBEM_SETEXTENDEDSTYLE, 0, (int)ExStyle);
			}
		}

		/// <summary>
		/// Items are not streamed when a TCustomListAction is attached, since the action supplies
		/// them.
		/// </summary>
		internal bool IsItemsExStored()
		{
			return (Action == null) || !(Action is TCustomListAction);
		}

		internal int GetDropDownCount()
		{
			return base.DropDownCount;
		}

		/// <summary>
		/// Does nothing until CreateWnd has made the auto-complete object. With IAutoComplete2,
		/// each option maps to an ACO flag: acoAutoAppend plus acoSearch gives 0x2 | 0x4 = 0x6.
		/// Without it, only acoAutoSuggest is honoured, through Enable.
		/// </summary>
		internal void UpdateAutoComplete()
		{
			if (HandleAllocated() && FAutoCompleteIntf != null)
			{
				object AutoComplete2;
				if (Elrevia.Vcl.SysUtils.Unit.Supports(FAutoCompleteIntf, typeof(IAutoComplete2).TypeHandle, out AutoComplete2))
				{
					IAutoComplete2 Intf2 = AutoComplete2 as IAutoComplete2;
					if (FAutoCompleteOptions == 0)
						Intf2.SetOptions(0);
					else
					{
						uint Options = 0;
						if ((FAutoCompleteOptions & TAutoCompleteOptions.acoAutoSuggest) != 0) Options |= ACO_AUTOSUGGEST;
						if ((FAutoCompleteOptions & TAutoCompleteOptions.acoAutoAppend) != 0) Options |= ACO_AUTOAPPEND;
						if ((FAutoCompleteOptions & TAutoCompleteOptions.acoSearch) != 0) Options |= ACO_SEARCH;
						if ((FAutoCompleteOptions & TAutoCompleteOptions.acoFilterPrefixes) != 0) Options |= ACO_FILTERPREFIXES;
						if ((FAutoCompleteOptions & TAutoCompleteOptions.acoUseTab) != 0) Options |= ACO_USETAB;
						if ((FAutoCompleteOptions & TAutoCompleteOptions.acoUpDownKeyDropsList) != 0) Options |= ACO_UPDOWNKEYDROPSLIST;
						if ((FAutoCompleteOptions & TAutoCompleteOptions.acoRtlReading) != 0) Options |= ACO_RTLREADING;
						Intf2.SetOptions(Options);
					}
				}
				else
					FAutoCompleteIntf.Enable((LongBool)((FAutoCompleteOptions & TAutoCompleteOptions.acoAutoSuggest) != 0 ? -1 : 0));
			}
		}

		/// <summary>
		/// The window is only updated when the value actually changes.
		/// </summary>
		internal void SetAutoCompleteOptions([In] TAutoCompleteOptions Value)
		{
			if (FAutoCompleteOptions != Value)
			{
				FAutoCompleteOptions = Value;
				UpdateAutoComplete();
			}
		}

		/// <summary>
		/// With CheckDefaults set, Images is copied only when none is assigned, and ItemIndex is
		/// copied only when one is already selected.
		/// </summary>
		protected internal override void ActionChange(System.Object Sender, bool CheckDefaults)
		{
			base.ActionChange(Sender, CheckDefaults);
			if (Sender is TStaticListAction) 
			{
				TStaticListAction action = Sender as TStaticListAction;
				if (!CheckDefaults || (Images == null)) Images = action.Images;
				if (!CheckDefaults || ItemIndex != -1)
					ItemIndex = action.ItemIndex;
			}
		}

		/// <summary>
		/// Both inner windows are invalidated without erasing, so they repaint in the new colour;
		/// the rectangle is this control's client area.
		/// </summary>
		[MessageMethod(CM_COLORCHANGED)]
		protected internal virtual void CMColorChanged(ref TMessage Message)
		{
			base.CMColorChanged(ref Message);
			if (HandleAllocated() && Elrevia.Vcl.Controls.Unit.NewStyleControls)
			{
				Types.TRect R = ClientRect;
				if (FComboBoxExHandle != 0)
					Elrevia.Vcl.Windows.Unit.InvalidateRect(FComboBoxExHandle, ref R, false);
				if (FEditHandle != 0) 
					Elrevia.Vcl.Windows.Unit.InvalidateRect(FEditHandle, ref R, false);
			}
		}

		[MessageMethod(CM_PARENTCOLORCHANGED)]
		protected internal virtual void CMParentColorChanged(ref TMessage Message)
		{
			base.CMParentColorChanged(ref Message);
			if (!Elrevia.Vcl.Controls.Unit.NewStyleControls && (Style < TComboBoxExStyle.csExDropDownList)) Invalidate();
		}

		/// <summary>
		/// Begin and end edit notifications raise the matching events and are not passed on. Other
		/// codes are boxed for DefaultHandler, and the possibly changed message is copied back.
		/// </summary>
		[MessageMethod(CN_NOTIFY)]
		protected internal virtual void CNNotify(ref TWMNotify Message)
		{
			Elrevia.Vcl.Windows.tagNMHDR NMHdr = Message.NMHdr;
			switch (NMHdr.code)
			{
				case CBEN_ENDEDITW:
					if (FOnEndEdit != null) FOnEndEdit(this);
					break;
				case CBEN_BEGINEDIT: 
				    if (FOnBeginEdit != null) FOnBeginEdit(this);
					break;
				default: 
					object M = Message;
					DefaultHandler(ref M);
					Message = M as TWMNotify;
					break;
			}
		}

		/// <summary>
		/// Target of the FComboBoxExInstance thunk installed in CreateWnd; it forwards to the
		/// shared combo handler with the saved original procedure.
		/// </summary>
		protected internal void ComboExWndProc(ref TMessage Message)
		{
			ComboWndProc(ref Message, FComboBoxExHandle, FComboBoxExDefProc);
		}

		/// <summary>
		/// The common control class has to be registered before the base builds the parameters for
		/// ComboBoxEx32. The client edge is removed, double-clicks are enabled, and full redraw on
		/// resize is turned off.
		/// </summary>
		protected internal override void CreateParams(ref TCreateParams Params)
		{
			Unit.InitCommonControl(ICC_USEREX_CLASSES);
			base.CreateParams(ref Params);
			CreateSubClass(ref Params, WC_COMBOBOXEX);
			Params.Style = Params.Style | WS_TABSTOP | WS_VSCROLL | WS_CLIPCHILDREN | CCS_NORESIZE | CBS_AUTOHSCROLL | Unit.ComboBoxExStyles[(int)Style];
			Params.ExStyle = Params.ExStyle & ~WS_EX_CLIENTEDGE;
			Params.WindowClass.style = (Params.WindowClass.style | CS_DBLCLKS) & ~(CS_HREDRAW | CS_VREDRAW);
		}

		protected internal override void CreateWnd()
		{
			base.CreateWnd();

			// The first child of Handle is the inner combo window; it is subclassed so that its
			// messages pass through ComboExWndProc.
			FDropHandle = Elrevia.Vcl.Windows.Unit.GetWindow(Handle, GW_CHILD);

			FComboBoxExHandle = FDropHandle;

			FComboBoxExDefProc = (IntPtr)Elrevia.Vcl.Windows.Unit.GetWindowLong(FComboBoxExHandle, GWL_WNDPROC);

			Elrevia.Vcl.Windows.Unit.SetWindowLong(FComboBoxExHandle, GWL_WNDPROC, FComboBoxExInstance.get_Handle());

			// Only editable styles have an edit window. In csExSimple the first grandchild is the
			// list and its next sibling is the edit. In csExDropDown the first grandchild is the
			// edit itself. Both are subclassed and their old procedures are kept.
			switch (Style)
			{
				case TComboBoxExStyle.csExSimple: 
				case TComboBoxExStyle.csExDropDown: 					
					int Result = (int)Elrevia.Vcl.Windows.Unit.GetWindow(Elrevia.Vcl.Windows.Unit.GetWindow(Handle, GW_CHILD), GW_CHILD);
					if (Result != 0) 
					{
						if (Style == TComboBoxExStyle.csExSimple) 
						{
							FListHandle = (uint)Result;
							FDefListProc = (IntPtr)Elrevia.Vcl.Windows.Unit.GetWindowLong(FListHandle, GWL_WNDPROC);
							Elrevia.Vcl.Windows.Unit.SetWindowLong(FListHandle, GWL_WNDPROC, FListInstance);
							Result = (int)Elrevia.Vcl.Windows.Unit.GetWindow((uint)Result, GW_HWNDNEXT);
						}
						FEditHandle = (uint)Result;
						FDefEditProc = (IntPtr)Elrevia.Vcl.Windows.Unit.GetWindowLong(FEditHandle, GWL_WNDPROC);
						Elrevia.Vcl.Windows.Unit.SetWindowLong(FEditHandle, GWL_WNDPROC, FEditInstance);
					}
					break;
			}

			// Zero in the high part sets both edit margins to zero.
			if (Elrevia.Vcl.Controls.Unit.NewStyleControls) 
			{
				if (FEditHandle != 0)
					Unit.SendMessage(FEditHandle, EM_SETMARGINS, EC_LEFTMARGIN | EC_RIGHTMARGIN, 0);
			}

			// Replays the items saved by DestroyWnd. SetItem pushes each item into the new window.
			// The stream is freed so later recreations save afresh, and assigning Font to itself
			// reapplies the font. EndUpdate and clearing FReading run even if the replay throws.
			if (FMemStream != null)
			{
				ItemsEx.BeginUpdate();
				
				FReading = true;
				try
				{
					ItemsEx.Assign(FMemStream);
					for (int i = 0; i < ItemsEx.Count; i ++)
						ItemsEx.SetItem(i);
					object TempObject = FMemStream;
					Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref TempObject);
					FMemStream = TempObject as TCollection;
					Font = Font;
				}
				finally
				{
					ItemsEx.EndUpdate();
					FReading = false;
				}
			}
			// Posted rather than sent, so the image list is applied after creation finishes.
			if (Images != null) 
				Elrevia.Vcl.Windows.Unit.PostMessage(Handle, CBEM_SETIMAGELIST, 0, Images.Handle);
			SetStyleEx(StyleEx);

			FAutoCompleteIntf = null;

			Type _type;
			// The auto-complete object is created from its CLSID and bound to the edit window. Its
			// enumerator reads FItemsEx, so suggestions follow the current items.
			_type = Type.GetTypeFromCLSID(new Guid(Elrevia.Vcl.ShlObj.Unit.CLSID_AutoComplete));
			FAutoCompleteIntf = Activator.CreateInstance(_type) as IAutoComplete;
			if (FAutoCompleteIntf != null)
			{
				int EditControl = Unit.SendMessage(Handle, CBEM_GETEDITCONTROL, 0, 0);
				if (EditControl != 0)
				{
                    UCOMIEnumString StringEnumerator = (new TComboBoxExEnumerator(FItemsEx)) as UCOMIEnumString;
                    FAutoCompleteIntf.Init((uint)EditControl, StringEnumerator, System.IntPtr.Zero, System.IntPtr.Zero);

					UpdateAutoComplete();            
				}
			}
		}

		/// <summary>
		/// Items live in the window, so they are copied out before it is destroyed and survive
		/// RecreateWnd. This is skipped when there are none or a copy is already pending.
		/// </summary>
		protected internal override void DestroyWnd()
		{
			if (ItemsEx.Count > 0 && (FMemStream == null)) 
			{
				FMemStream = new TCollection(TComboExItem.MetaTComboExItem.Instance);
				FMemStream.Assign(ItemsEx);
			}
			base.DestroyWnd();
		}

		[return: TAliasType(typeof(TControlActionLinkClass))]
		protected internal override TControlActionLink.MetaTControlActionLink GetActionLinkClass()
		{
			return TComboBoxExActionLink.MetaTComboBoxExActionLink.Instance;              
		}

		[return: TAliasType(typeof(TCustomComboBoxStringsClass))]
		protected internal override TCustomComboBoxStrings.MetaTCustomComboBoxStrings GetItemsClass()
		{
			return TComboBoxExStrings.MetaTComboBoxExStrings.Instance;
		}

		protected internal override int GetItemCount()
		{
			return Items.Count;
		}

		protected internal override int GetItemHt()
		{
			return 16;
		}

		/// <summary>
		/// Clears Images when the assigned image list is being removed, so no stale list is kept.
		/// </summary>
		protected internal override void Notification(System.ComponentModel.Component AComponent, TOperation Operation)
		{
			base.Notification(AComponent, Operation);
			if (Operation == TOperation.opRemove && object.Equals(AComponent, FImages)) Images = null;
		}
		/// <summary>
		/// The window is recreated only at run time with an existing handle, not while loading or
		/// designing.
		/// </summary>
		protected internal override void SetDropDownCount([In] int Value)
		{
			base.SetDropDownCount(Value);
			if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & (TComponentState.csLoading | TComponentState.csDesigning)) == 0 && HandleAllocated()) 
				RecreateWnd();
		}

		/// <summary>
		/// In drop-down-list style with automatic drag, a click left of the button area starts a
		/// drag instead of opening the list. With Width 120 and a scroll bar width of 17, that
		/// means clicks with XPos below 103. Otherwise, mouse capture is released if the form's
		/// active control is not this one.
		/// </summary>
		[MessageMethod(WM_LBUTTONDOWN)]
		protected internal virtual void WMLButtonDown(ref TWMMouse Message)
		{
			if (DragMode == TDragMode.dmAutomatic && Style == TComboBoxExStyle.csExDropDownList && Message.XPos < Width - Elrevia.Vcl.Windows.Unit.GetSystemMetrics(SM_CXHSCROLL))
			{
				SetFocus();
				BeginDrag(false, -1);
			}
			else
			{
				base.WMLButtonDown(ref Message);
				if (MouseCapture)
				{
					TCustomForm F = Elrevia.Vcl.Forms.Unit.GetParentForm(this, true);
					if (F != null && !object.Equals(F.ActiveControl, this)) MouseCapture = false;
				}
			}
		}

		/// <summary>
		/// Colour notifications never reach the base handler. Without new-style controls and in an
		/// editable style, the parent's brush is returned; otherwise the result is left unchanged.
		/// </summary>
		protected internal override void WndProc(ref TMessage Message)
		{
			switch (Message.Msg)
			{
				case CN_CTLCOLORMSGBOX: 
				case CN_CTLCOLOREDIT: 
				case CN_CTLCOLORLISTBOX: 
				case CN_CTLCOLORBTN: 
				case CN_CTLCOLORDLG: 
				case CN_CTLCOLORSCROLLBAR: 
				case CN_CTLCOLORSTATIC: 
					if (!Elrevia.Vcl.Controls.Unit.NewStyleControls && (Style < TComboBoxExStyle.csExDropDownList)) 
						Message.Result = (int)Parent.Brush.Handle;
					break;
				default: 
					base.WndProc(ref Message);
					break;
			}
		}

		/// <summary>
		/// Disposed_ makes repeated calls harmless. The window is destroyed before its thunk is
		/// freed, so no message reaches a freed procedure. CoUninitialize balances the COM
		/// initialisation done in the constructor.
		/// </summary>
		public override void Dispose()
		{
			if (!Disposed_)
			{
				Items.Free();
				object TempObject = FImageChangeLink;
				Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref TempObject);
				FImageChangeLink = TempObject as TChangeLink;
				if (HandleAllocated()) DestroyWindowHandle();

				if (FComboBoxExInstance != null)
				{
					Elrevia.Vcl.WinUtils.Unit.FreeObjectInstance(FComboBoxExInstance.get_Handle());
					FComboBoxExInstance.set_Handle(null);
					System.GC.SuppressFinalize(FComboBoxExInstance);
					object TempObject2 = FComboBoxExInstance;
					Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref TempObject2);
					FComboBoxExInstance = TempObject2 as TComboExInstance;
				}

				object TempObject3 = FMemStream;
				Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref TempObject3);
				FMemStream = TempObject3 as TCollection;
				FAutoCompleteIntf = null;
				Elrevia.Vcl.ActiveX.Unit.CoUninitialize();
				base.Dispose();

				Disposed_ = true;
			}
		}

		/// <summary>
		/// Focus sits on one of the inner windows (edit, list or combo child), never on Handle
		/// itself, so those three are compared.
		/// </summary>
		public override bool Focused()
		{
			uint Focus;
			bool R = false;
			if (HandleAllocated())
			{
				Focus = Elrevia.Vcl.Windows.Unit.GetFocus();
				R = (Focus == FEditHandle) || (Focus == FListHandle) || (Focus == FComboBoxExHandle);
			}
			return R;
		}

		[Browsable(false)]
		public TAutoCompleteOptions AutoCompleteOptions
		{
			get { return FAutoCompleteOptions; }
			[param: In]
			set { SetAutoCompleteOptions(value); }
		}

		[Browsable(false)]
		public int DropDownCount
		{
			get { return GetDropDownCount(); }
			[param: In]
			set { SetDropDownCount(value); }
		}

		[Browsable(false)]
		public TCustomImageList Images
		{
			get { return FImages; }
			[param: In]
			set { SetImages(value); }
		}

		[Browsable(false)]
		public string SelText
		{
			get { return GetSelText(); }
			[param: In]
			set { SetSelText(value); }
		}

		[Browsable(false)]
		public TComboBoxExStyle Style
		{
			get { return FStyle; }
			set { SetStyle(value); }
		}

		[Browsable(false)]
		public TComboBoxExStyles StyleEx
		{
			get { return FStyleEx; }
			[param: In]
			set { SetStyleEx(value); }
		}

		public TComboExItems ItemsEx
		{
			get { return FItemsEx; }
			[param: In]
			set { SetItemsEx(value); }
		}
		public bool stored_ItemsEx()
		{
			return IsItemsExStored();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnBeginEdit()
		{
			return FOnBeginEdit;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnBeginEdit(TNotifyEvent Value)
		{
			FOnBeginEdit = Value;
		}
		/// <summary>
		/// The event holds a single handler: add replaces any existing one, and remove clears it
		/// only if the same handler is passed.
		/// </summary>
		[Browsable(false)]
		public event TNotifyEvent OnBeginEdit
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnBeginEdit(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_OnBeginEdit() == value) set_OnBeginEdit(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnEndEdit()
		{
			return FOnEndEdit;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnEndEdit(TNotifyEvent Value)
		{
			FOnEndEdit = Value;
		}
		/// <summary>
		/// Same single-handler behaviour as OnBeginEdit.
		/// </summary>
		[Browsable(false)]
		public event TNotifyEvent OnEndEdit
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnEndEdit(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_OnEndEdit() == value) set_OnEndEdit(null); }
		}
		/// <summary>
		/// Requires a single-threaded apartment. The thunk for ComboExWndProc is created here and
		/// freed in Dispose. FItemsEx is the same collection held by the strings object, so both
		/// views share the items.
		/// </summary>
		public TCustomComboBoxEx(Component AOwner) : base(AOwner)
		{
			Elrevia.Vcl.SysUtils.Unit.CheckThreadingModel(ApartmentState.STA);			
			Unit.CheckCommonControl(ICC_USEREX_CLASSES);

            FComboBoxExInstance = new TComboExInstance();
            FComboBoxExInstance.set_Handle(Elrevia.Vcl.WinUtils.Unit.MakeObjectInstance(new TWndMethod(ComboExWndProc)));
            Items = new TComboBoxExStrings(this);
            (Items as TComboBoxExStrings).ComboBox = this;
            FItemsEx = (Items as TComboBoxExStrings).FItems;
			FImageChangeLink = new TChangeLink();
			FImageChangeLink.set_OnChange(ImageListChange);
			FStyle = TComboBoxExStyle.csExDropDown;
			FAutoCompleteOptions = TAutoCompleteOptions.acoAutoAppend;

			// CoInitializeEx is looked up in ole32.dll only once; the static flag records that the
			// lookup was tried. If the lookup fails, plain CoInitialize is used instead.
			if (!Unit.CoInitExProcLoaded)
			{
				Unit.CoInitExProcLoaded = true;
				int hModule = Elrevia.Vcl.Windows.Unit.GetModuleHandle("ole32.dll");
				if (hModule != 0) 
					Unit.CoInitializeExProc = Elrevia.Vcl.Windows.Unit.GetProcAddress(hModule, "CoInitializeEx");
			}
			if (Unit.CoInitializeExProc != IntPtr.Zero) 
				Elrevia.Vcl.ActiveX.Unit.CoInitializeEx(IntPtr.Zero, COINIT_APARTMENTTHREADED);
			else
				Elrevia.Vcl.ActiveX.Unit.CoInitialize(IntPtr.Zero);
		}
	}
}
