using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Forms
{
	/// <summary>
	/// The resource ids TScreen loads the stock cursors crSizeAll (-22) .. crArrow (-2) from, in that
	/// order: the system cursors (IDC_*, instance 0), and for the VCL's own cursors crDrag .. crSQLWait
	/// (-12 .. -17) and crHandPoint (-21) the program's cursor resources 1 .. 7.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1, Size = 1)]
	internal struct TCursorMapConst
	{
		/// <summary>
		/// Index i holds the id for cursor value i - 22. Index 0 is crSizeAll (-22), index 17 is -5
		/// and index 20 is crArrow (-2), so the array must keep exactly 21 entries in this order.
		/// </summary>
		internal static int[] CursorMap;

		static TCursorMapConst()
		{
			CursorMap = new int[] {
				32646 /* crSizeAll: IDC_SIZEALL */, 7 /* crHandPoint */, 32651 /* crHelp: IDC_HELP */,
				32650 /* crAppStart: IDC_APPSTARTING */, 32648 /* crNo: IDC_NO */, 6 /* crSQLWait */,
				5 /* crMultiDrag */, 4 /* crVSplit */, 3 /* crHSplit */, 2 /* crNoDrop */, 1 /* crDrag */,
				32514 /* crHourGlass: IDC_WAIT */, 32516 /* crUpArrow: IDC_UPARROW */, 32644 /* crSizeWE: IDC_SIZEWE */,
				32642 /* crSizeNWSE: IDC_SIZENWSE */, 32645 /* crSizeNS: IDC_SIZENS */, 32643 /* crSizeNESW: IDC_SIZENESW */,
				32640 /* -5: IDC_SIZE */, 32513 /* crIBeam: IDC_IBEAM */, 32515 /* crCross: IDC_CROSS */,
				32512 /* crArrow: IDC_ARROW */
			};
		}
	}
}
