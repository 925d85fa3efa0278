using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.StdCtrls;
using Xunit;

namespace TestCurveFit.Tests
{
	[CollectionDefinition("1 windows")]
	public class WindowsCollection { }

	/// <summary>What every control of the program's form rests on: bounds and alignment in a parent,
	/// messages dispatched to their handlers, and text measured from the font.</summary>
	[Collection("1 windows")]
	public class ControlsTests
	{
		public ControlsTests()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
		}

		static string Bounds(TControl Control)
		{
			return Control.Left + "," + Control.Top + "," + Control.Width + "," + Control.Height;
		}

		[Fact]
		public void AlignedChildrenShareTheParentsClientAreaOnceItHasAWindow()
		{
			TForm Form = new TForm(null, 0, default(TBorderStyle));
			Form.SetBounds(0, 0, 300, 200);
			TButton Top = new TButton(Form) { Parent = Form, Height = 30, Align = TAlign.alTop };
			TButton Left = new TButton(Form) { Parent = Form, Width = 50, Align = TAlign.alLeft };
			TMemo Client = new TMemo(Form) { Parent = Form, Align = TAlign.alClient };
			// no window yet: each keeps the bounds it was given
			Assert.Equal("0,0,75,30 0,0,50,25 0,0,185,89", Bounds(Top) + " " + Bounds(Left) + " " + Bounds(Client));
			Form.HandleNeeded();
			Assert.Equal("0,0,300,30 0,30,50,170 50,30,250,170", Bounds(Top) + " " + Bounds(Left) + " " + Bounds(Client));
			Form.SetBounds(0, 0, 400, 300);
			Assert.Equal("0,0,400,30 0,30,50,270 50,30,350,270", Bounds(Top) + " " + Bounds(Left) + " " + Bounds(Client));
			// an aligned control keeps only the extent its side leaves free
			Client.SetBounds(5, 5, 10, 10);
			Left.SetBounds(5, 5, 70, 10);
			Assert.Equal("0,30,70,270 70,30,330,270", Bounds(Left) + " " + Bounds(Client));
			Form.Free();
		}

		[Fact]
		public void MessagesSentToTheWindowReachTheControlsHandlers()
		{
			TForm Form = new TForm(null, 0, default(TBorderStyle));
			TEdit Edit = new TEdit(Form) { Parent = Form };
			int Changes = 0;
			Edit.OnChange += Sender => Changes++;
			// WM_SETTEXT: the EDIT window takes the text and tells its parent (EN_CHANGE), which hands
			// it back to the edit's CN_COMMAND handler: OnChange
			Elrevia.Vcl.Messages.Unit.SendTextMessage(Edit.Handle, Elrevia.Vcl.Messages.Unit.WM_SETTEXT, 0, "abc");
			Assert.Equal("abc", Edit.Text);
			Assert.Equal(1, Changes);
			// WM_GETDLGCODE: TCustomMemo's handler edits what the EDIT window answers
			TMemo Memo = new TMemo(Form) { Parent = Form };
			Assert.Equal(0x8D, Elrevia.Vcl.Windows.Unit.SendMessage(Memo.Handle, Elrevia.Vcl.Messages.Unit.WM_GETDLGCODE, 0, 0));
			Memo.WantTabs = true;
			Memo.WantReturns = false;
			Assert.Equal(0x8B, Elrevia.Vcl.Windows.Unit.SendMessage(Memo.Handle, Elrevia.Vcl.Messages.Unit.WM_GETDLGCODE, 0, 0));
			Form.Free();
		}

		[Fact]
		public void ThemeColourOfASystemColourWithoutDetailsIsItsRGB()
		{
			Elrevia.Vcl.Themes.TThemeServices Themes = Elrevia.Vcl.Themes.Unit.ThemeServices();
			Assert.Equal(Elrevia.Vcl.Windows.Unit.GetSysColor(15), Themes.ColorToRGB(Elrevia.Vcl.Graphics.TColor.clBtnFace));
			Assert.Equal(0x123456u, Themes.ColorToRGB((Elrevia.Vcl.Graphics.TColor)0x123456));
		}

		[Fact]
		public void TextIsMeasuredFromTheFontHeight()
		{
			// the stand-in's cell height for a character height of 11 is 13, its average char width 5
			TForm Form = new TForm(null, 0, default(TBorderStyle));
			Form.Canvas.Font.Height = -11;
			Assert.Equal(25, Form.Canvas.TextWidth("Hello"));
			Assert.Equal(13, Form.Canvas.TextHeight("Hello"));
			Form.Canvas.Font.Height = -16;
			Assert.Equal(40, Form.Canvas.TextWidth("Hello"));
			Assert.Equal(19, Form.Canvas.TextHeight("Hello"));
			// an AutoSize label takes the size of its caption (CM_TEXTCHANGED) in its font (CM_FONTCHANGED)
			TLabel Label = new TLabel(Form) { Parent = Form };
			Label.Font.Height = -11;
			Label.Caption = "Data set";
			Assert.Equal("0,0,40,13", Bounds(Label));
			Label.Font.Height = -16;
			Assert.Equal("0,0,64,19", Bounds(Label));
			Form.Free();
		}
	}
}
