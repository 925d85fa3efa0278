/*
 * Checks that the message records read the packed fields of a TMessage's WParam and LParam with
 * the sign and width each field needs. Writes through a record change the TMessage it was built
 * on. Pointer fields are read from, and written to, unmanaged memory that the test allocates and
 * frees.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Windows;
using Xunit;
using M = Elrevia.Vcl.Messages.Unit;
using Win = Elrevia.Vcl.Windows.Unit;

namespace TestCurveFit.Tests
{
	/// <summary>The message records read a TMessage's parameters as the handlers expect, and write back into it.</summary>
	public class MessagesTests
	{
		[Fact]
		public void WordsAreTheHalvesOfTheParameters()
		{
			// The notify code goes in the high word and the control ID in the low word.
			TWMCommand Command = new TWMCommand(new TMessage(M.WM_COMMAND, 0x0300 << 16 | 1001, 0)); // EN_CHANGE from control 1001
			Assert.Equal(1001, Command.ItemID);
			Assert.Equal(0x0300, Command.NotifyCode);
			// 40000 does not fit a signed 16-bit word, so Width reading 40000 shows the size words
			// are read as unsigned.
			TMessage Size = new TMessage(M.WM_SIZE, 2, 40000 | 480 << 16); // SIZE_MAXIMIZED; sizes are unsigned
			TWMSize SizeMsg = new TWMSize(Size);
			Assert.Equal(2, SizeMsg.SizeType);
			Assert.Equal(40000, SizeMsg.Width);
			Assert.Equal(480, SizeMsg.Height);
			TWMScroll Scroll = new TWMScroll(new TMessage(M.WM_VSCROLL, 3 << 16 | 4, 0)); // SB_THUMBPOSITION at 3
			Assert.Equal(4, Scroll.ScrollCode);
			Assert.Equal(3, Scroll.Pos);
			// The low word 0x012C reads as 300, and the high word 0xFFFB reads as -5, because
			// mouse coordinates are signed words.
			TWMMouse Mouse = new TWMMouse(new TMessage(M.WM_LBUTTONDOWN, 1, unchecked((int)0xFFFB012C))); // coordinates are signed
			Assert.Equal(1, Mouse.Keys);
			Assert.Equal(300, Mouse.XPos);
			Assert.Equal(-5, Mouse.YPos);

			// A word written changes only its half; Result is the message's.
			SizeMsg.Height = 600;
			SizeMsg.Result = -1;
			// Only the high word changes: the width 40000 stays in the low word.
			Assert.Equal(40000 | 600 << 16, Size.LParam);
			Assert.Equal(-1, Size.Result);
		}

		[Fact]
		public void BoolsAreWholeParametersOrWords()
		{
			TWMShowWindow Show = new TWMShowWindow(new TMessage(M.WM_SHOWWINDOW, 1, 1)); // SW_PARENTCLOSING
			Assert.Equal((LongBool)1, Show.Show);
			Assert.Equal(1, Show.Status);
			Assert.Equal((LongBool)0, new TWMShowWindow(new TMessage(M.WM_SHOWWINDOW, 0, 0)).Show);
			// Enabled keeps the whole WParam, 0x10000, rather than testing only its low word.
			Assert.Equal((LongBool)0x10000, new TWMEnable(new TMessage(M.WM_ENABLE, 0x10000, 0)).Enabled);
			// The low word 2 becomes Active, and the nonzero high word makes Minimized true. With
			// WParam 1 the high word is 0.
			TWMActivate Activate = new TWMActivate(new TMessage(M.WM_ACTIVATE, 0x10002, 0)); // WA_CLICKACTIVE, minimized
			Assert.Equal(2, Activate.Active);
			Assert.Equal((WordBool)1, Activate.Minimized);
			Assert.Equal((WordBool)0, new TWMActivate(new TMessage(M.WM_ACTIVATE, 1, 0)).Minimized);
		}

		[Fact]
		public void HandlesAreWholeUnsignedParameters()
		{
			// The negative int is read back as the unsigned handle 0x80000010. Writing 0xFFFFFFFF
			// stores -1 in LParam.
			TMessage Message = new TMessage(M.WM_COMMAND, 1, unchecked((int)0x80000010));
			TWMCommand Command = new TWMCommand(Message);
			Assert.Equal(0x80000010u, Command.Ctl);
			Assert.Equal(0x80000020u, new TWMKillFocus(new TMessage(M.WM_KILLFOCUS, unchecked((int)0x80000020), 0)).FocusedWnd);
			Assert.Equal(0x30u, new TWMEraseBkgnd(new TMessage(M.WM_ERASEBKGND, 0x30, 0)).DC);
			// The low word 0xFFFE reads signed as -2 for HitTest, and the high word holds the
			// mouse message number.
			TWMSetCursor Cursor = new TWMSetCursor(new TMessage(M.WM_SETCURSOR, 0x40, M.WM_LBUTTONDOWN << 16 | 0xFFFE)); // HTERROR
			Assert.Equal(0x40u, Cursor.CursorWnd);
			Assert.Equal(-2, Cursor.HitTest);
			Assert.Equal(M.WM_LBUTTONDOWN, Cursor.MouseMsg);
			Command.Ctl = 0xFFFFFFFFu;
			Assert.Equal(-1, Message.LParam);
		}

		[Fact]
		public void PointersAreReadAndWrittenWhereLParamPoints()
		{
			// Buffer offsets are measured in platform characters, so they are scaled by the
			// default character size.
			int CharSize = Marshal.SystemDefaultCharSize;
			IntPtr Text = Win.LocalStringAuto("Curve Fit");
			IntPtr Header = Win.LocalAlloc(0, Marshal.SizeOf(typeof(tagNMHDR)));
			IntPtr Buffer = Win.LocalAlloc(0, 16 * CharSize);
			try
			{
				Assert.Equal("Curve Fit", new TWMSetText(new TMessage(M.WM_SETTEXT, 0, (int)Text)).Text);
				// The header is copied into unmanaged memory, and TWMNotify reads it through the
				// pointer held in LParam.
				Marshal.StructureToPtr(new tagNMHDR { hwndFrom = 0x50, idFrom = 7, code = -722 }, Header, false); // UDN_DELTAPOS
				tagNMHDR Hdr = new TWMNotify(new TMessage(M.WM_NOTIFY, 7, (int)Header)).NMHdr;
				Assert.Equal(0x50u, Hdr.hwndFrom);
				Assert.Equal(7u, Hdr.idFrom);
				Assert.Equal(-722, Hdr.code);

				// The answer to WM_GETTEXT goes into the caller's buffer: TextMax - 1 characters and the terminator.
				for (int I = 0; I < 16 * CharSize; I++)
					Marshal.WriteByte(Buffer, I, (byte)'x');
				// WParam 5 is TextMax. "Curve Fit" is cut to "Curv" plus the terminator, so the
				// 'x' at character 5 is left untouched. The shorter "Fit" fits whole, and LParam
				// still holds the same pointer.
				TMessage GetText = new TMessage(M.WM_GETTEXT, 5, (int)Buffer);
				new TWMGetText(GetText).Text = "Curve Fit";
				Assert.Equal((int)Buffer, GetText.LParam);
				Assert.Equal("Curv", Marshal.PtrToStringAuto(Buffer));
				Assert.Equal((byte)'x', Marshal.ReadByte(Buffer, 5 * CharSize));
				new TWMGetText(GetText).Text = "Fit";
				Assert.Equal("Fit", Marshal.PtrToStringAuto(Buffer));
			}
			finally
			{
				// All three blocks are freed even when an assertion fails.
				Win.LocalFree(Text);
				Win.LocalFree(Header);
				Win.LocalFree(Buffer);
			}
		}
	}
}
