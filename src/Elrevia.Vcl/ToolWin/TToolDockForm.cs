/*
 * Popup-style dock form that resizes along one axis at a time and derives its size from the
 * control at index 0. The hit-test handler turns corners into plain edges and turns the client
 * area into a caption. A button press on an edge then records horizontal or vertical sizing in
 * FSizingOrientation. While that mode is set, CanResize passes each requested size through the
 * client's SetBounds and rebuilds the form size from what the client accepted. WMSize accumulates
 * drift in the other axis, and WMSysCommand clears the drift when a size command starts and clears
 * the mode when the command returns.
 */
namespace Elrevia.Vcl.ToolWin {

using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Controls;

public class TToolDockForm : Elrevia.Vcl.Forms.TCustomDockForm {

	private const uint WS_POPUP = 0x80000000;

	private const int HTNOWHERE = 0;
	private const int HTCLIENT = 1;
	private const int HTCAPTION = 2;
	private const int HTGROWBOX = 4;
	private const int HTLEFT = 10;
	private const int HTRIGHT = 11;
	private const int HTTOP = 12;
	private const int HTTOPLEFT = 13;
	private const int HTTOPRIGHT = 14;
	private const int HTBOTTOM = 15;
	private const int HTBOTTOMLEFT = 16;
	private const int HTBOTTOMRIGHT = 17;

	private const int SC_SIZE = 0xF000;
	private const uint SC_MINIMIZE = 0xF020;
	private const uint SC_MAXIMIZE = 0xF030;
	private const uint SC_RESTORE = 0xF120;
	private const uint SC_TASKLIST = 0xF130;

	/// <summary>
	/// Form size captured in CanResize just before the client is resized; WMSize subtracts it from
	/// the new size to measure drift.
	/// </summary>
	internal int FPrevWidth;

	internal int FPrevHeight;

	/// <summary>
	/// Drift accumulated in the axis not being dragged. It is added to each later request in that
	/// axis and reset to zero when an SC_SIZE command starts.
	/// </summary>
	internal int FSizingAdjustH;

	internal int FSizingAdjustW;

	internal TSizingOrientation FSizingOrientation;

	/// <summary>
	/// True only while the client's SetBounds runs, so a CanResize call nested inside it passes the
	/// request through unadjusted.
	/// </summary>
	internal bool FUpdatingSize;



	// -- PROTECTED INTERNAL INSTANCE METHODS --
	protected internal override bool CanResize(ref int NewWidth, ref int NewHeight) {
		TControl lTempClient;
		int lBorderH;
		int lBorderW;
		bool lResult = true;
		// The non-short-circuit & and | evaluate every operand. The size logic runs only outside a
		// nested update, with a sizing mode set, with at least one dock client and when the size
		// actually changes.
		if (FUpdatingSize == false & FSizingOrientation != TSizingOrientation.soNone & DockClientCount != 0)
		if (NewWidth != Width | NewHeight != Height) {
			var lNewWidth = NewWidth;
			var lNewHeight = NewHeight;

			switch (FSizingOrientation) {
				case TSizingOrientation.soNone:
					return lResult;
				case TSizingOrientation.soHorizontal:
					lNewHeight = lNewHeight + FSizingAdjustH;
					break;
				case TSizingOrientation.soVertical:
					lNewWidth = lNewWidth + FSizingAdjustW;
					break;
				default:
					return false;
			}

			FPrevWidth = Width;
			FPrevHeight = Height;
			lTempClient = this[0];
			// Example: a 200x100 form around a 190x90 client gives borders of 10 and 10, so a
			// horizontal drag to 260x100 with no drift asks the client for 250x90.
			lBorderW = Width - lTempClient.Width;
			lBorderH = Height - lTempClient.Height;
			FUpdatingSize = true;
			try {
				lTempClient.SetBounds(lTempClient.Left, lTempClient.Top, lNewWidth - lBorderW, lNewHeight - lBorderH);
			} finally {
				FUpdatingSize = false;
			}
			// The client may not accept the requested size, so the form size is rebuilt from the
			// client's actual size plus the borders.
			NewWidth = lTempClient.Width + lBorderW;
			NewHeight = lTempClient.Height + lBorderH;
			// Continuing the example, a client that accepts 250x90 yields 260x100 and true. A
			// client that stays at 190x90 yields 200x100, which equals the current size, so the
			// resize is refused.
			lResult = !(Width == NewWidth & Height == NewHeight);
		}

		return lResult;
	}

	protected internal override void CreateParams(ref TCreateParams Params) {
		base.CreateParams(ref Params);
		Params.Style = Params.Style | WS_POPUP;
	}

	protected internal override void DoAddDockClient(TControl Client, [In] Elrevia.Vcl.Types.TRect ARect) {
		base.DoAddDockClient(Client, ARect);
		Client.Align = TAlign.alNone;
		// Align is cleared before AutoSize is turned on, so the client keeps its own size and the
		// form follows it.
		AutoSize = true;
	}

	[MessageMethod(Elrevia.Vcl.Messages.Unit.WM_NCCREATE)]
	protected internal virtual void WMNCCreate(ref Elrevia.Vcl.Messages.TWMNCCreate Message) {
		base.WMNCCreate(ref Message);
		if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csDesigning) == 0)
			RemoveWindowStateMenuItems(this);
	}

	[MessageMethod(Elrevia.Vcl.Messages.Unit.WM_NCHITTEST)]
	protected internal virtual void WMNCHitTest(ref Elrevia.Vcl.Messages.TWMPosition Message) {
		base.WMNCHitTest(ref Message);
		int lSMCxFrame;
		int lSMCyFrame;
		Elrevia.Vcl.Types.TRect lBorderRect = BoundsRect;
		lSMCxFrame = Elrevia.Vcl.Windows.Unit.GetSystemMetrics(32);
		lSMCyFrame = Elrevia.Vcl.Windows.Unit.GetSystemMetrics(33);
		// Shrinking BoundsRect by the frame metrics gives the inner rectangle whose top and bottom
		// decide which edge a corner hit belongs to.
		Elrevia.Vcl.Windows.Unit.InflateRect(ref lBorderRect, -lSMCxFrame, -lSMCyFrame);
		switch (Message.Result) {
			// Example: HTTOPLEFT with YPos above the inner top becomes HTTOP, and otherwise
			// HTLEFT. No corner code survives, so sizing stays on one axis.
			case HTTOPLEFT:
				if (Message.YPos < lBorderRect.Top)
				Message.Result = HTTOP; else
				Message.Result = HTLEFT;
				break;
			case HTTOPRIGHT:
				if (Message.YPos < lBorderRect.Top)
				Message.Result = HTTOP; else
				Message.Result = HTRIGHT;
				break;
			case HTCLIENT:
				Message.Result = HTCAPTION;
				break;
			case HTBOTTOMLEFT:
				if (Message.YPos > lBorderRect.Bottom)
				Message.Result = HTBOTTOM; else
				Message.Result = HTLEFT;
				break;
			case HTGROWBOX:
			case HTBOTTOMRIGHT:
				if (Message.YPos > lBorderRect.Bottom)
				Message.Result = HTBOTTOM; else
				Message.Result = HTRIGHT;
				break;
			case HTNOWHERE:
				break;
		}

	}

	[MessageMethod(Elrevia.Vcl.Messages.Unit.WM_NCLBUTTONDOWN)]
	protected internal virtual void WMNCLButtonDown(ref Elrevia.Vcl.Messages.TWMNCHitMessage Message) {
		// Reset first, so a press on anything but a plain edge leaves no sizing mode.
		FSizingOrientation = TSizingOrientation.soNone;


		switch (Message.HitTest) {
			case HTLEFT:
			case HTRIGHT:
				FSizingOrientation = TSizingOrientation.soHorizontal;
				break;
			case HTTOP:
			case HTBOTTOM:
				FSizingOrientation = TSizingOrientation.soVertical;
				break;
		}

		base.WMNCLButtonDown(ref Message);
	}

	[MessageMethod(Elrevia.Vcl.Messages.Unit.WM_SIZE)]
	protected internal virtual void WMSize(ref Elrevia.Vcl.Messages.TWMSize Message) {
		base.WMSize(ref Message);
		switch (FSizingOrientation) {
			case TSizingOrientation.soHorizontal:
				// Example: if FPrevHeight was 100 and the form is now 104 tall after a horizontal
				// step, 4 is added, and the next request's height is raised by the running total.
				FSizingAdjustH = FSizingAdjustH + Height - FPrevHeight;
				break;
			case TSizingOrientation.soVertical:
				FSizingAdjustW = FSizingAdjustW + Width - FPrevWidth;
				break;
		}

	}

	[MessageMethod(Elrevia.Vcl.Messages.Unit.WM_SYSCOMMAND)]
	protected internal virtual void WMSysCommand(ref Elrevia.Vcl.Messages.TWMSysCommand Message) {
		// Masking with 0xFFF0 drops the low four bits, so a CmdType of 0xF001 still equals SC_SIZE
		// and the command starts with zero drift.
		if ((Message.CmdType & 0xFFF0) == SC_SIZE) {
			FSizingAdjustW = 0;
			FSizingAdjustH = 0;
		}

		base.WMSysCommand(ref Message);
		FSizingOrientation = TSizingOrientation.soNone;
	}



	// -- PUBLIC INSTANCE CONSTRUCTORS/DESTRUCTORS --
	public TToolDockForm(System.ComponentModel.Component AOwner) : base(AOwner) {
		BorderWidth = (Elrevia.Vcl.Controls.TBorderWidth)0x1;
		Position = Elrevia.Vcl.Forms.TPosition.poDesigned;
	}


	// -- PRIVATE CLASS METHODS --

	//class constructor
	static TToolDockForm() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);



	// -- PUBLIC INSTANCE CONSTRUCTORS/DESTRUCTORS --
	public TToolDockForm(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [In] [DefaultParameterValue(Elrevia.Vcl.Forms.TBorderStyle.bsNone)] Elrevia.Vcl.Forms.TBorderStyle bsDummy) : base(AOwner, Dummy, bsDummy) {
	}



	/// <summary>
	/// Each DeleteMenu call passes flag 0, which selects the entry by command identifier, so the
	/// four entries are removed wherever they sit in the menu.
	/// </summary>
	private static void RemoveWindowStateMenuItems([In] TToolDockForm Self) {
		// Only bordered, non-MDI forms that show a system menu
		if (Self.BorderStyle != Elrevia.Vcl.Forms.TFormBorderStyle.bsNone
		    && (Self.BorderIcons & Elrevia.Vcl.Forms.TBorderIcons.biSystemMenu) != 0
		    && Self.FormStyle != Elrevia.Vcl.Forms.TFormStyle.fsMDIChild) {
			var lSysMenu = Elrevia.Vcl.Windows.Unit.GetSystemMenu(Self.Handle, default(Elrevia.Delphi.System.LongBool));
			Elrevia.Vcl.Windows.Unit.DeleteMenu(lSysMenu, SC_TASKLIST, 0x0);
			Elrevia.Vcl.Windows.Unit.DeleteMenu(lSysMenu, SC_MAXIMIZE, 0x0);
			Elrevia.Vcl.Windows.Unit.DeleteMenu(lSysMenu, SC_MINIMIZE, 0x0);
			Elrevia.Vcl.Windows.Unit.DeleteMenu(lSysMenu, SC_RESTORE, 0x0);
		}
	}

	// -- PUBLIC INSTANCE METAINFO FOR CLASS TTOOLDOCKFORM --
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.CLSCompliant(false)]
	public class MetaTToolDockForm : Elrevia.Vcl.Forms.TCustomDockForm.MetaTCustomDockForm {

		public static TToolDockForm.MetaTToolDockForm Instance;

		public MetaTToolDockForm() {
			FInstanceTypeHandle = typeof(TToolDockForm).TypeHandle;
			FClassParent = Elrevia.Vcl.Forms.TCustomDockForm.MetaTCustomDockForm.Instance;
		}

		//class constructor - lazy loading
		static MetaTToolDockForm() {
			Instance = new TToolDockForm.MetaTToolDockForm();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TToolDockForm).TypeHandle);
		}
		public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) => new TToolDockForm(AOwner);

		public override object CreateNew(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [In] [DefaultParameterValue(Elrevia.Vcl.Forms.TBorderStyle.bsNone)] Elrevia.Vcl.Forms.TBorderStyle bsDummy) => new TToolDockForm(AOwner, Dummy, bsDummy);
	}
}
}
