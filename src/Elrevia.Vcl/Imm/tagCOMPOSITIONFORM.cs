/*
 * Fields sit back to back with Pack = 1, in the order the native record declares them.
 */
using System.Runtime.InteropServices;
using Elrevia.Vcl.Types;

namespace Elrevia.Vcl.Imm
{
	/// <summary>Native record COMPOSITIONFORM (ImmSetCompositionWindow).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct tagCOMPOSITIONFORM
	{
		public uint dwStyle;
		public TPoint ptCurrentPos;
		public TRect rcArea;
	}
}
