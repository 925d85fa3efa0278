/*
 * Tests TMemo, TUpDown and TForm.Close on real windows. The tests send or post window messages, or
 * call control methods, and then compare the control's properties with what the window reports
 * through GetWindowText and IsWindow. Each test builds a form with no owner and frees it at the
 * end, unless caFree has already destroyed it.
 */
using System.Text;
using Elrevia.Vcl.ComCtrls;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.StdCtrls;
using Xunit;
using Win = Elrevia.Vcl.Windows.Unit;

namespace TestCurveFit.Tests
{
	/// <summary>The rules of the program's form and its controls that the jobs rest on.</summary>
	[Collection("1 windows")]
	public class FormsTests
	{
		public FormsTests()
		{
			// Forces the Controls unit's static initialisation before each test.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
		}

		static string WindowText(uint Handle)
		{
			StringBuilder Text = new StringBuilder(1024);
			// GetWindowText counts the terminator in the buffer size, so at most 1023 characters
			// come back.
			Win.GetWindowText(Handle, Text, Text.Capacity);
			return Text.ToString();
		}

		static void ClickAndHandle(TWinControl Control, bool UpperHalf)
		{
			// Aims at the horizontal centre, one quarter of the height down for the upper half and
			// three quarters down for the lower half. For a 40-pixel height that is y = 10 or y =
			// 30. Because << binds tighter than |, lParam is x in the low word and y in the high
			// word.
			int X = Control.Width / 2, Y = UpperHalf ? Control.Height / 4 : Control.Height * 3 / 4;
			Win.PostMessage(Control.Handle, Elrevia.Vcl.Messages.Unit.WM_LBUTTONDOWN, 1, X | Y << 16);
			Win.PostMessage(Control.Handle, Elrevia.Vcl.Messages.Unit.WM_LBUTTONUP, 0, X | Y << 16);
			// ProcessMessages handles the two posted messages before returning, so the caller's
			// asserts see their effect.
			Elrevia.Vcl.Forms.Unit.Application.ProcessMessages();
		}

		[Fact]
		public void MemoLinesAreTheLinesOfTheEditWindowsText()
		{
			TForm Form = new TForm(null, 0, default(TBorderStyle));
			TMemo Memo = new TMemo(Form) { Parent = Form };
			Assert.Equal(0, Memo.Lines.Count);
			Memo.Lines.Add("a");
			Memo.Lines.Add("b");
			Memo.Lines.Add("");
			// Every line is followed by CRLF, including the empty last one. Count reads back 3, so
			// the final break does not add a fourth line.
			Assert.Equal("a\r\nb\r\n\r\n", WindowText(Memo.Handle));
			Assert.Equal(3, Memo.Lines.Count);
			Assert.Equal("b", Memo.Lines[1]);
			Memo.Lines[0] = "xy";
			Assert.Equal("xy\r\nb\r\n\r\n", WindowText(Memo.Handle));
			Memo.Lines.Clear();
			Assert.Equal(0, Memo.Lines.Count);
			Assert.Equal("", WindowText(Memo.Handle));
			Form.Free();
		}

		[Fact]
		public void UpDownPositionStaysWithinMinMaxAndShowsInItsEdit()
		{
			TForm Form = new TForm(null, 0, default(TBorderStyle));
			TEdit Edit = new TEdit(Form) { Parent = Form };
			// Position is set before Associate, and associating writes the current Position into
			// the edit.
			TUpDown UpDown = new TUpDown(Form) { Parent = Form, Min = 1, Max = 3, Position = 2 };
			string Clicks = "";
			UpDown.OnClick += (Sender, Button) => Clicks += Button + " ";
			UpDown.Associate = Edit;
			Assert.Equal("2", Edit.Text);
			// Showing the form gives the up-down a visible window to receive the clicks.
			Form.Show();
			ClickAndHandle(UpDown, true);
			Assert.Equal(3, UpDown.Position);
			Assert.Equal("3", Edit.Text);
			ClickAndHandle(UpDown, true);   // at Max: no move, no OnClick
			ClickAndHandle(UpDown, false);
			ClickAndHandle(UpDown, false);
			ClickAndHandle(UpDown, false);  // at Min
			Assert.Equal(1, UpDown.Position);
			Assert.Equal("1", Edit.Text);
			// OnClick fires only when Position moves. 2→3 gives btNext, and a click at Max gives
			// nothing. 3→2 and 2→1 each give btPrev, and the click at Min gives nothing.
			Assert.Equal("btNext btPrev btPrev ", Clicks);
			// An out-of-range Position is clamped to Max, and the edit follows.
			UpDown.Position = 9;
			Assert.Equal(3, UpDown.Position);
			Assert.Equal("3", Edit.Text);
			Form.Free();
		}

		[Fact]
		public void UpDownForgetsAnAssociateFreedBeforeItHasAWindow()
		{
			TForm Form = new TForm(null, 0, default(TBorderStyle));
			TEdit Edit = new TEdit(Form) { Parent = Form };
			TUpDown UpDown = new TUpDown(Form) { Parent = Form };
			UpDown.Associate = Edit;
			// The association is dropped when the edit is freed, even though the up-down has no
			// window yet.
			Assert.False(UpDown.HandleAllocated());
			Edit.Free();
			Assert.Null(UpDown.Associate);
			Form.Free();
		}

		[Fact]
		public void CloseAsksOnCloseQueryThenDoesWhatOnCloseSays()
		{
			foreach (TCloseAction Action in new[] { TCloseAction.caHide, TCloseAction.caNone, TCloseAction.caFree })
			{
				TForm Form = new TForm(null, 0, default(TBorderStyle));
				bool CanClose = false;
				string Events = "";
				// The first Close runs only OnCloseQuery. It answers false, so OnClose never runs
				// and the form stays visible.
				Form.OnCloseQuery += (object Sender, ref bool Can) => { Events += "query "; Can = CanClose; };
				Form.OnClose += (object Sender, ref TCloseAction A) => { Events += "close:" + A + " "; A = Action; };
				Form.OnDestroy += Sender => Events += "destroy";
				Form.Show();
				uint Handle = Form.Handle;
				Form.Close();
				Assert.Equal("query ", Events);
				Assert.True(Form.Visible);
				CanClose = true;
				Form.Close();
				// OnClose is offered caHide, then the handler replaces it with the action under
				// test.
				Assert.Equal("query query close:caHide ", Events);
				// Only caHide hides the form. caFree leaves it visible until the posted messages
				// are handled.
				Assert.Equal(Action == TCloseAction.caNone || Action == TCloseAction.caFree, Form.Visible);
				Assert.Equal(Form.Visible, (int)Win.IsWindowVisible(Handle) != 0);
				// caFree frees the form once the messages are handled
				Elrevia.Vcl.Forms.Unit.Application.ProcessMessages();
				Assert.Equal(Action == TCloseAction.caFree, Events.EndsWith("destroy"));
				Assert.Equal(Action != TCloseAction.caFree, (int)Win.IsWindow(Handle) != 0);
				// Forms that were hidden or kept open are still alive, so they are freed here; a
				// caFree form is already gone.
				if (Action != TCloseAction.caFree)
					Form.Free();
			}
		}
	}
}
