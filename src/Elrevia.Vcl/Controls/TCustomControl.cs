using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.Controls
{
	// A windowed control that paints itself on a Canvas: WM_PAINT gives Paint a canvas on the
	// window's DC (or the DC of a WM_PAINT/WM_PRINT sent with one).
	public class TCustomControl : TWinControl
	{
		/// <summary>
		/// Owned by this control and freed in Dispose; Paint draws through it via the Canvas
		/// property.
		/// </summary>
		internal TCanvas FCanvas;

		public TCustomControl(Component AOwner) : base(AOwner)
		{
			// The canvas is bound to this control so that drawing outside WM_PAINT can still take
			// a device context from the control's window.
			FCanvas = new TControlCanvas();
			((TControlCanvas)FCanvas).Control = this;
		}

		public override void Dispose()
		{
			if (!Disposed_)
			{
				// The canvas goes first so it gives back any device context it holds before the
				// control itself is torn down.
				FCanvas?.Free();
				base.Dispose();
			}
		}

		[MessageMethod(Elrevia.Vcl.Messages.Unit.WM_PAINT)]
		public override void WMPaint(ref TWMPaint Message)
		{
			// csCustomPaint is set only while the inherited WM_PAINT handling runs; the finally
			// block clears it even if painting throws.
			FControlState = FControlState | TControlState.csCustomPaint;
			try
			{
				base.WMPaint(ref Message);
			}
			finally
			{
				FControlState = FControlState & ~TControlState.csCustomPaint;
			}
		}

		protected internal override void PaintWindow([HDC] uint DC)
		{
			// Lock is held for the whole time the canvas draws on the borrowed DC.
			FCanvas.Lock();
			try
			{
				// The DC belongs to the caller. The finally below sets Handle back to 0 so the
				// canvas never keeps it after Paint returns.
				FCanvas.Handle = DC;
				try
				{
					((TControlCanvas)FCanvas).UpdateTextFlags();
					Paint();
				}
				finally
				{
					FCanvas.Handle = 0;
				}
			}
			finally
			{
				FCanvas.Unlock();
			}
		}

		/// <summary>
		/// Draws nothing by default; descendants override it to paint on Canvas.
		/// </summary>
		protected internal virtual void Paint()
		{
		}

		[Browsable(false)]
		protected internal TCanvas Canvas
		{
			get { return FCanvas; }
		}

		static TCustomControl()
		{
			// Makes sure the unit's class constructor has run before this type is used.
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		[ComVisible(false), CLSCompliant(false)]
		public class TCustomControlClass : TWinControl.MetaClass
		{
			public static TCustomControl.TCustomControlClass Instance;

			public TCustomControlClass()
			{
				FInstanceTypeHandle = typeof(TCustomControl).TypeHandle;
				FClassParent = TWinControl.MetaClass.Instance;
			}

			static TCustomControlClass()
			{
				// Instance is assigned before the control's class constructor runs, so that
				// constructor can already see it.
				Instance = new TCustomControl.TCustomControlClass();
				RuntimeHelpers.RunClassConstructor(typeof(TCustomControl).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TCustomControl(AOwner);
			}
		}
	}

	// The canvas of a control: it takes the control's device context (TControl.GetDeviceContext)
	// when it is first drawn on and gives it back in FreeHandle. Open contexts are kept in
	// Unit.CanvasList, at most CanvasListCacheSize of them; the window procedure frees them
	// after each message (Unit.FreeDeviceContexts).
	public class TControlCanvas : TCanvas
	{
		/// <summary>
		/// The most device contexts that canvases keep open at one time.
		/// </summary>
		internal const int CanvasListCacheSize = 4;

		internal TControl FControl;
		/// <summary>
		/// 0 means no device context is held.
		/// </summary>
		internal uint FDeviceContext;
		internal THwndWrapper FWindowHandle;

		public TControlCanvas() : base()
		{
		}

		public override void Dispose()
		{
			if (!Disposed_)
			{
				FreeHandle();
				base.Dispose();
			}
		}

		protected internal override void CreateHandle()
		{
			// Without a control there is no window to borrow a DC from, so the plain canvas handle
			// is used.
			if (FControl == null)
			{
				base.CreateHandle();
				return;
			}
			if (FDeviceContext == 0)
			{
				// The list stays locked across the check and the add, so two canvases cannot both
				// pass the size check.
				TList List = Unit.CanvasList.LockList();
				try
				{
					// Another canvas's context is freed before a new one is taken once the cache
					// is full.
					if (List.Count >= CanvasListCacheSize)
						Unit.FreeDeviceContext();
					FDeviceContext = FControl.GetDeviceContext(ref FWindowHandle);
					List.Add(this);
				}
				finally
				{
					Unit.CanvasList.UnlockList();
				}
			}
			// Later calls reuse the context already held instead of taking a new one.
			Handle = FDeviceContext;
			UpdateTextFlags();
		}

		public void FreeHandle()
		{
			// Calling this again does nothing, so Dispose and SetControl can both call it.
			if (FDeviceContext != 0)
			{
				// The canvas is detached before the DC is given back to the window it came from.
				// If no window was recorded, 0 is passed as the window.
				Handle = 0;
				Elrevia.Vcl.Windows.Unit.ReleaseDC(FWindowHandle != null ? FWindowHandle.Handle : 0, FDeviceContext);
				FDeviceContext = 0;
				Unit.CanvasList.Remove(this);
			}
		}

		internal void SetControl(TControl AControl)
		{
			// A DC taken from the old control's window must not be kept for the new control.
			if (!object.Equals(FControl, AControl))
			{
				FreeHandle();
				FControl = AControl;
			}
		}

		// Right-to-left reading order follows the control's BiDiMode.
		public void UpdateTextFlags()
		{
			// A canvas with no control keeps its text flags unchanged.
			if (FControl == null)
				return;
			if (FControl.UseRightToLeftReading())
				TextFlags = TextFlags | Elrevia.Vcl.Windows.Unit.ETO_RTLREADING;
			else
				TextFlags = TextFlags & ~Elrevia.Vcl.Windows.Unit.ETO_RTLREADING;
		}

		public TControl Control
		{
			get { return FControl; }
			set { SetControl(value); }
		}
	}
}
