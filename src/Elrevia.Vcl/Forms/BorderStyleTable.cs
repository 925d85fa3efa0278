/*
 * Exposes a static two-entry array of window style bits, filled once by the static constructor
 * when the type is first used.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Forms
{
	[StructLayout(LayoutKind.Sequential, Pack = 1, Size = 1)]
	internal struct BorderStyleTable
	{
		static BorderStyleTable()
		{
			BorderStyles = new uint[] {
				0u, 0x00800000u
			};
		}

		internal static uint[] BorderStyles;
	}
}
