using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Controls
{
	// A cursor number: the stock cursors are negative (see Unit.Cursors and TScreen.Cursors),
	// application cursors loaded into Screen.Cursors positive.
	[TSubrange, TSignedSubrange(-32768, 32767, typeof(int))]
	public enum TCursor : short
	{
		MinValue = -32768,
		crSizeAll = -22,
		crSize = -22,
		crHandPoint = -21,
		crHelp = -20,
		crAppStart = -19,
		crNo = -18,
		crSQLWait = -17,
		crMultiDrag = -16,
		crVSplit = -15,
		crHSplit = -14,
		crNoDrop = -13,
		crDrag = -12,
		crHourGlass = -11,
		crUpArrow = -10,
		crSizeWE = -9,
		crSizeNWSE = -8,
		crSizeNS = -7,
		crSizeNESW = -6,
		crIBeam = -4,
		crCross = -3,
		crArrow = -2,
		crNone = -1,
		crDefault = 0,
		MaxValue = 32767
	}

	// The result a modal form or button reports (TCustomForm.ModalResult, TButton.ModalResult).
	[TSubrange, TSignedSubrange(-2147483648, 2147483647, typeof(int))]
	public enum TModalResult : int
	{
		MinValue = -2147483648,
		mrNone = 0,
		mrOk = 1,
		mrCancel = 2,
		mrAbort = 3,
		mrRetry = 4,
		mrIgnore = 5,
		mrYes = 6,
		mrNo = 7,
		mrAll = 8,
		mrNoToAll = 9,
		mrYesToAll = 10,
		MaxValue = 2147483647
	}
}
