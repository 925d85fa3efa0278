using Elrevia.Vcl.ActnList;
using Elrevia.Vcl.ComCtrls;
using Elrevia.Vcl.Controls;
using Xunit;

namespace TestCurveFit.Tests
{
	// The rules of Elrevia.Vcl.ComCtrls that the runtime's own code carries. A tool button without a tool bar
	// needs no window. The list view's items and sub-items and the tree view's node order live in the native
	// SysListView32 / SysTreeView32 controls, which the Win32 stand-in does not provide (see issue 8's notes).
	public class ComCtrlsTests
	{
		/// <summary>
		/// Exposes the protected Click, so a press can be made without a window.
		/// </summary>
		class Button : TToolButton
		{
			public Button() : base(null) { }
			public void Press() { Click(); }
		}

		[Fact]
		public void ToolButtonFollowsItsActionWhileLinked()
		{
			TCustomActionList List = new TCustomActionList(null);
			int Bolds = 0, Italics = 0;
			TControlAction Bold = new TControlAction(null) { ActionList = List, Caption = "Bold", Hint = "Bold text", ImageIndex = 3, GroupIndex = 1, AutoCheck = true };
			TControlAction Italic = new TControlAction(null) { ActionList = List, Caption = "Italic", GroupIndex = 1, AutoCheck = true };
			Bold.OnExecute += Sender => Bolds++;
			Italic.OnExecute += Sender => Italics++;
			// Assigning Action copies the action's caption, hint, image index, Checked (as Down)
			// and Enabled into the button at once.
			Button B = new Button { Action = Bold }, I = new Button { Action = Italic };
			Assert.Equal(("Bold", "Bold text", 3, false, true), (B.Caption, B.Hint, B.ImageIndex, B.Down, B.Enabled));

			Bold.Caption = "Heavy";
			Bold.ImageIndex = 4;
			Bold.Enabled = false;
			Bold.Checked = true;
			Assert.Equal(("Heavy", "Bold text", 4, true, false), (B.Caption, B.Hint, B.ImageIndex, B.Down, B.Enabled));

			// What the button was given by hand is its own: the action no longer reaches it.
			B.Hint = "Own";
			B.ImageIndex = 9;
			Bold.Hint = "Heavy text";
			Bold.ImageIndex = 5;
			Bold.Enabled = true;
			// Caption, Down and Enabled still follow the action. Hint and ImageIndex, set by hand,
			// keep their own values.
			Assert.Equal(("Heavy", "Own", 9, true, true), (B.Caption, B.Hint, B.ImageIndex, B.Down, B.Enabled));

			// A press executes the action; checking it unchecks its group, and the other button comes up.
			I.Press();
			// Only Italic's OnExecute runs; pressing one button never executes the other's action.
			Assert.Equal((0, 1), (Bolds, Italics));
			Assert.Equal((true, true, false, false), (Italic.Checked, I.Down, Bold.Checked, B.Down));

			// Unlinking keeps the caption last copied. Later changes to the action no longer reach
			// the button.
			B.Action = null;
			Bold.Caption = "Bold";
			Assert.Equal("Heavy", B.Caption);
		}
	}
}
