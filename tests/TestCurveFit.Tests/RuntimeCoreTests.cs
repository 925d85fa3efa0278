/*
 * Tests of the runtime layer the form program rests on. Format's padding, rounding and
 * EConvertError messages are checked against the report lines calculate_fit writes. InheritsFrom,
 * ClassParent and ClassType are checked on the program's own metaclasses. The variant not operator
 * is checked for keeping its type. Dispatch is shown choosing a label's message handler or falling
 * through to DefaultHandler. Each test builds its own objects, and the labels are created with a
 * null owner.
 */
using System;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.StdCtrls;
using TestCurveFitForm;
using Xunit;
using Fmt = Elrevia.Vcl.SysUtils.Unit;

namespace TestCurveFit.Tests
{
	/// <summary>The System and SysUtils rules the program's jobs rest on: Format, the metaclasses, message dispatch.</summary>
	public class RuntimeCoreTests
	{
		[Fact]
		public void FormatWritesTheFitReportAsCalculateFitDoes()
		{
			// The format strings of TFormMain.calculate_fit: widths pad on the left, never cut; fixed decimals round.
			Assert.Equal("Data Set: 2nd-order Test, Fit Test# 2", Fmt.Format("Data Set: %s, Fit Test# %d", new object[] { "2nd-order Test", 2 }));
			// Worked case: 12345.678 under %7.2f gives "12345.68", eight characters in a width of
			// seven, so width is a minimum. -0.001276 under %9.5f rounds to -0.00128 and is padded
			// to nine.
			Assert.Equal(" 3    3.00   21.99 12345.68  -0.00128", Fmt.Format("%2d %7.2f %7.2f %7.2f %9.5f", new object[] { 3, 3.0, 21.987654, 12345.678, -0.001276 }));
			Assert.Equal("    -6.283095   X^1", Fmt.Format("%13.6f   X^%d", new object[] { -6.2830946, 1 }));
			// 0.99999999996 rounds up at ten decimals to 1.0000000000, which is twelve characters,
			// so width 13 adds one leading space.
			Assert.Equal(" 1.0000000000   correlation coefficient", Fmt.Format("%13.10f   correlation coefficient", new object[] { 0.99999999996 }));
			Assert.Equal(" 0.9876543211   coefficient of determination", Fmt.Format("%13.10f   coefficient of determination", new object[] { 0.98765432106 }));
			Assert.Equal("Too few sample points (4)", Fmt.Format("Too few sample points (%d)", new object[] { 4 }));
		}

		[Fact]
		public void FormatRaisesConvertErrorOnABadFormat()
		{
			// An integer given to %f raises EConvertError, and the message quotes the whole format
			// string.
			Assert.Equal("Format '%7.2f' invalid or incompatible with argument",
				Assert.Throws<EConvertError>(() => Fmt.Format("%7.2f", new object[] { 3 })).Message);
			Assert.Equal("Format '%2d' invalid or incompatible with argument",
				Assert.Throws<EConvertError>(() => Fmt.Format("%2d", new object[] { 3.0 })).Message);
			// There are two specifiers but one argument, so %d finds nothing and the error names
			// the full format.
			Assert.Equal("No argument for format '%13.6f   X^%d'",
				Assert.Throws<EConvertError>(() => Fmt.Format("%13.6f   X^%d", new object[] { 1.5 })).Message);
		}

		[Fact]
		public void InheritsFromFollowsTheMetaclasses()
		{
			// Metaclasses are singleton Instance objects, so Assert.Same compares them by
			// identity.
			TMetaClass FormMain = TFormMain.MetaTFormMain.Instance, Form = Elrevia.Vcl.Forms.TForm.MetaTForm.Instance, Control = TControl.TControlClass.Instance;
			Assert.True(TObjectHelper.InheritsFrom(FormMain, FormMain));
			Assert.True(TObjectHelper.InheritsFrom(FormMain, Form));
			Assert.True(TObjectHelper.InheritsFrom(FormMain, Control));
			Assert.False(TObjectHelper.InheritsFrom(Form, FormMain));
			// A class on an unrelated branch is not an ancestor, even though both share TControl's
			// roots.
			Assert.False(TObjectHelper.InheritsFrom(FormMain, Elrevia.Vcl.Dialogs.TCommonDialog.MetaTCommonDialog.Instance));
			Assert.Same(Form, TObjectHelper.ClassParent(FormMain));
			Assert.Equal("TFormMain", TObjectHelper.ClassName(FormMain));

			TLabel Label = new TLabel(null);
			Assert.Same(TLabel.MetaTLabel.Instance, TObjectHelper.ClassType(Label));
			Assert.Same(TCustomLabel.MetaTCustomLabel.Instance, TObjectHelper.ClassParent(Label));
			Assert.True(TObjectHelper.InheritsFrom(Label, Control));
			Assert.False(TObjectHelper.InheritsFrom(Label, Form));
		}

		[Fact]
		public void VariantNotOfASignedByteStaysASignedByte()
		{
			// In two's complement, not -5 is 4, and the result stays sbyte rather than being
			// widened.
			object Result = Elrevia.Vcl.Variants.VariantHelper.op_LogicalNot((sbyte)-5);
			Assert.IsType<sbyte>(Result);
			Assert.Equal((sbyte)4, (sbyte)Result);
		}

		[Fact]
		public void DispatchCallsTheHandlerOfTheMessageNumber()
		{
			TLabel Label = new TLabel(null);
			int Entered = 0;
			Label.OnMouseEnter += Sender => Entered++;

			// TCustomLabel's own CM_MOUSEENTER handler, not TControl's, is the one called: it fires OnMouseEnter.
			object Message = new TMessage(Elrevia.Vcl.Controls.Unit.CM_MOUSEENTER, 0, 0);
			TObjectHelper.Dispatch(Label, ref Message);
			Assert.Equal(1, Entered);

			// TControl.CMHitTest takes a TWMPosition: built over the TMessage, its Result is the message's.
			TMessage HitTest = new TMessage(Elrevia.Vcl.Controls.Unit.CM_HITTEST, 0, 0x00050007);
			Message = HitTest;
			TObjectHelper.Dispatch(Label, ref Message);
			// Dispatch leaves Message referring to the same TMessage, so the handler's Result is
			// visible through HitTest.
			Assert.Same(HitTest, Message);
			Assert.Equal(1, HitTest.Result);

			// No handler for WM_SETTEXT and WM_GETTEXTLENGTH: TControl.DefaultHandler keeps the text.
			IntPtr Text = Elrevia.Vcl.Windows.Unit.LocalStringAuto("Fit");
			// The finally block frees the local string even if Dispatch throws.
			try
			{
				Message = new TMessage(Elrevia.Vcl.Messages.Unit.WM_SETTEXT, 0, (int)Text);
				TObjectHelper.Dispatch(Label, ref Message);
			}
			finally
			{
				Elrevia.Vcl.Windows.Unit.LocalFree(Text);
			}
			Assert.Equal("Fit", Label.Caption);
			TMessage Length = new TMessage(Elrevia.Vcl.Messages.Unit.WM_GETTEXTLENGTH, 0, 0);
			Message = Length;
			TObjectHelper.Dispatch(Label, ref Message);
			// Three is the length of the caption "Fit" set by the WM_SETTEXT above.
			Assert.Equal(3, Length.Result);
		}
	}
}
