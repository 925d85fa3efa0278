using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.Controls
{
	public partial class TWinControl
	{
		// Aligns the children (all of them; AControl is the one that moved, or null) inside the
		// client area, unless alignment is disabled: then it is only marked as needed and
		// EnableAlign does it later. The client area is the window's: without a window there is
		// nothing to align yet; WM_SIZE aligns (Realign) once it is created.
		internal void AlignControl(TControl AControl)
		{
			if (!HandleAllocated() || (TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) != 0)
				return;
			if (GetAlignDisabled())
			{
				FControlState = FControlState | TControlState.csAlignmentNeeded;
				return;
			}
			DisableAlign();
			try
			{
				TRect Rect = GetClientRect();
				AlignControls(AControl, ref Rect);
			}
			finally
			{
				// The flag is cleared before EnableAlign, even if AlignControls throws, so a
				// request marked while alignment was disabled counts as done.
				FControlState = FControlState & ~TControlState.csAlignmentNeeded;
				EnableAlign();
			}
		}

		// Paints the non-windowed children (TGraphicControl...) on DC, from First on (all when
		// First is null): each gets WM_PAINT with DC moved to its origin and clipped to its bounds.
		protected internal void PaintControls([HDC] uint DC, TControl First)
		{
			if (FControls == null)
				return;
			int I = 0;
			if (First != null)
			{
				// If First is not in the list, painting starts at index 0.
				I = FControls.IndexOf(First);
				if (I < 0)
					I = 0;
			}
			// Count is read once before the loop.
			for (int Count = FControls.Count; I < Count; I++)
			{
				TControl Control = FControls[I] as TControl;
				// Hidden children are painted only at design time, and then only without
				// csNoDesignVisible.
				if (Control.Visible || ((TComponentHelper.get_ComponentState(Control) & TComponentState.csDesigning) != 0
					&& (Control.ControlStyle & TControlStyle.csNoDesignVisible) == 0))
				{
					// csPaintCopy passes to the child for this paint only; the finally block
					// clears it again.
					if ((FControlState & TControlState.csPaintCopy) != 0)
						Control.FControlState = Control.FControlState | TControlState.csPaintCopy;
					// SaveDC and RestoreDC undo the origin move and clip, so each child starts
					// from the parent's DC state. For example, a child at (10,20) sized 50x30
					// draws at (0,0) within 50x30, which lands on the parent's (10,20)-(60,50).
					int SaveIndex = Elrevia.Vcl.Windows.Unit.SaveDC(DC);
					try
					{
						Unit.MoveWindowOrg(DC, Control.Left, Control.Top);
						Elrevia.Vcl.Windows.Unit.IntersectClipRect(DC, 0, 0, Control.Width, Control.Height);
						Control.Perform(Elrevia.Vcl.Messages.Unit.WM_PAINT, (int)DC, 0);
					}
					finally
					{
						Elrevia.Vcl.Windows.Unit.RestoreDC(DC, SaveIndex);
						Control.FControlState = Control.FControlState & ~TControlState.csPaintCopy;
					}
				}
			}
		}

		// WM_PAINT: the window itself (PaintWindow), then the graphic children on top of it;
		// a double-buffered control paints into a memory bitmap first and copies it at once.
		[MessageMethod(Elrevia.Vcl.Messages.Unit.WM_PAINT)]
		public virtual void WMPaint(ref TWMPaint Message)
		{
			// If a DC is already supplied, or double buffering is off, the control paints straight
			// into that DC.
			if (Message.DC != 0 || !DoubleBuffered)
			{
				PaintHandler(ref Message);
				return;
			}
			tagPAINTSTRUCT PS;
			// The screen DC serves only to make a screen-compatible bitmap and is released at
			// once.
			uint DC = Elrevia.Vcl.Windows.Unit.GetDC(0);
			uint MemBitmap = Elrevia.Vcl.Windows.Unit.CreateCompatibleBitmap(DC, ClientRect.Right, ClientRect.Bottom);
			Elrevia.Vcl.Windows.Unit.ReleaseDC(0, DC);
			uint MemDC = Elrevia.Vcl.Windows.Unit.CreateCompatibleDC(0);
			uint OldBitmap = Elrevia.Vcl.Windows.Unit.SelectObject(MemDC, MemBitmap);
			try
			{
				DC = Elrevia.Vcl.Windows.Unit.BeginPaint(Handle, out PS);
				// The background is erased into the memory DC, not the window.
				Perform(Elrevia.Vcl.Messages.Unit.WM_ERASEBKGND, (int)MemDC, (int)MemDC);
				Message.DC = MemDC;
				PaintHandler(ref Message);
				Message.DC = 0;
				// The finished image reaches the window in one copy, sized ClientRect.Right by
				// ClientRect.Bottom.
				Elrevia.Vcl.Windows.Unit.BitBlt(DC, 0, 0, ClientRect.Right, ClientRect.Bottom, MemDC, 0, 0, Elrevia.Vcl.Windows.Unit.SRCCOPY);
				Elrevia.Vcl.Windows.Unit.EndPaint(Handle, ref PS);
			}
			finally
			{
				// The old bitmap is selected back before the DC and the bitmap are deleted,
				// because GDI cannot delete a bitmap still selected into a DC.
				Elrevia.Vcl.Windows.Unit.SelectObject(MemDC, OldBitmap);
				Elrevia.Vcl.Windows.Unit.DeleteDC(MemDC);
				Elrevia.Vcl.Windows.Unit.DeleteObject(MemBitmap);
			}
		}

		// On getting the focus: the keyboard layout of the control's IME and its IME mode
		// (the counterpart of ResetIme).
		protected internal void SetIme()
		{
			if (Elrevia.Vcl.SysUtils.Unit.SysLocale.FarEast)
			{
				if (!string.IsNullOrEmpty(FImeName))
				{
					int I = Elrevia.Vcl.Forms.Unit.Screen.Imes.IndexOf(FImeName);
					// The Imes objects hold the layout for each IME name. An unknown name leaves
					// the current layout unchanged.
					if (I >= 0)
						Elrevia.Vcl.Windows.Unit.ActivateKeyboardLayout((uint)Elrevia.Vcl.Forms.Unit.Screen.Imes.get_Objects(I), Elrevia.Vcl.Windows.Unit.KLF_ACTIVATE);
				}
				Unit.SetImeMode(Handle, FImeMode);
			}
		}

		protected internal virtual void DestroyWindowHandle()
		{
			FControlState = FControlState | TControlState.csDestroyingHandle;
			try
			{
				// WindowHandle is zeroed only after DestroyWindow succeeds. On failure the error
				// is raised first, and csDestroyingHandle is still cleared.
				if ((int)Elrevia.Vcl.Windows.Unit.DestroyWindow(WindowHandle) == 0)
					Elrevia.Vcl.SysUtils.Unit.RaiseLastWin32Error();
			}
			finally
			{
				FControlState = FControlState & ~TControlState.csDestroyingHandle;
			}
			WindowHandle = 0;
		}

		// On an ANSI system (one-byte characters) WM_CHAR brings the bytes of a character one by
		// one: gather them (a lead byte waits for its trail bytes in the queue), give OnKeyPress
		// the character, then hand the window the bytes of the character it ends up as.
		private static void HandleAnsiChar(TWinControl Self, ref TWMKey Message)
		{
			byte[] Bytes = ReadAnsiChar(Self, (byte)Message.CharCode, Elrevia.Vcl.Messages.Unit.WM_CHAR);
			string S = Elrevia.Delphi.System.Unit.AnsiEncoding.GetString(Bytes);
			// OnKeyPress sees the character only when the bytes decode to exactly one char.
			// Otherwise the bytes go to the window unchanged.
			if (S.Length == 1)
			{
				Message.CharCode = S[0];
				// When DoKeyPress returns true, no bytes reach the window.
				if (Self.DoKeyPress(ref Message))
					return;
				// The bytes are re-encoded only when the handler changed the character.
				if (Message.CharCode != S[0])
					Bytes = Elrevia.Delphi.System.Unit.AnsiEncoding.GetBytes(new string((char)Message.CharCode, 1));
			}
			for (int I = 0; I < Bytes.Length; I++)
			{
				Message.CharCode = Bytes[I];
				// DefaultHandler takes the message as a ref object, and it is read back after each
				// byte.
				object BoxedMessage = Message;
				Self.DefaultHandler(ref BoxedMessage);
				Message = BoxedMessage as TWMKey;
			}
		}

		// WM_IME_CHAR on an ANSI system: a double-byte character in one message (lead byte high).
		private static void HandleAnsiImeChar(TWinControl Self, ref TWMKey Message)
		{
			byte[] Bytes;
			// A value above 0xFF carries a lead and a trail byte. For example, 0x82A0 gives {0x82,
			// 0xA0}, while 0x41 gives {0x41}.
			if (Message.CharCode > 0xFF)
				Bytes = new byte[] { (byte)(Message.CharCode >> 8), (byte)Message.CharCode };
			else
				Bytes = new byte[] { (byte)Message.CharCode };
			string S = Elrevia.Delphi.System.Unit.AnsiEncoding.GetString(Bytes);
			if (S.Length == 1)
			{
				Message.CharCode = S[0];
				if (Self.DoKeyPress(ref Message))
					return;
				Bytes = Elrevia.Delphi.System.Unit.AnsiEncoding.GetBytes(new string((char)Message.CharCode, 1));
			}
			// Packs the bytes back with the lead byte high, so {0x82, 0xA0} becomes 0x82A0.
			Message.CharCode = (ushort)(Bytes.Length > 1 ? (Bytes[0] << 8) | Bytes[1] : Bytes[0]);
			object BoxedMessage = Message;
			Self.DefaultHandler(ref BoxedMessage);
			Message = BoxedMessage as TWMKey;
		}

		private static byte[] ReadAnsiChar(TWinControl Self, byte First, uint MsgID)
		{
			byte[] Bytes = new byte[] { First };
			System.Text.Decoder Decoder = Elrevia.Delphi.System.Unit.AnsiEncoding.GetDecoder();
			char[] Chars = new char[2];
			// The decoder keeps state between calls, so a lead byte yields no char until its trail
			// byte arrives. At most 4 bytes are read, and it stops early when no further message
			// of MsgID is queued.
			while (Bytes.Length < 4 && Decoder.GetChars(Bytes, Bytes.Length - 1, 1, Chars, 0, false) == 0)
			{
				tagMSG Next;
				if ((int)Elrevia.Vcl.Windows.Unit.PeekMessage(out Next, Self.Handle, MsgID, MsgID, Elrevia.Vcl.Windows.Unit.PM_REMOVE) == 0)
					break;
				Array.Resize(ref Bytes, Bytes.Length + 1);
				Bytes[Bytes.Length - 1] = (byte)Next.wParam;
			}
			return Bytes;
		}
	}

	// The z-order SetZOrder puts a top-level window at: [false] bottom, [true] top.
	[StructLayout(LayoutKind.Sequential, Pack = 1, Size = 1)]
	internal struct TZOrderWindowPosConst
	{
		/// <summary>
		/// The array is indexed by the bool, [0] for false and [1] for true. The values are
		/// insert-after handles for SetWindowPos.
		/// </summary>
		internal static uint[] WindowPos = new uint[] { 1, 0 };
	}

	// TWinControl.DestroyHandle: destroys the child windows of FParent that are no VCL controls
	// (those destroy their own handles).
	internal class TDestroyChildren
	{
		public uint FParent;

		public LongBool DestroyChildWindow([HWND] uint Window, int Data)
		{
			// Only direct children of FParent that no VCL control owns are destroyed.
			if (Elrevia.Vcl.Windows.Unit.GetParent(Window) == FParent && Unit.FindControl(Window) == null)
				Elrevia.Vcl.Windows.Unit.DestroyWindow(Window);
			// A nonzero result keeps the enumeration going over every window.
			return (LongBool)(-1);
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}
	}
}
