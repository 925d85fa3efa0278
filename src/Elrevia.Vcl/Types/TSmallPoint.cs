/*
 * A packed pair of 16-bit coordinates with constructors, comparisons and text output.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using AppString = System.String;

namespace Elrevia.Vcl.Types
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TSmallPoint
	{
		public short X;
		public short Y;
		public static TSmallPoint Create([In] short AX, [In] short AY)
		{
			TSmallPoint TReturn;
			TReturn.X = AX;
			TReturn.Y = AY;
			return TReturn;
		}

		public static TSmallPoint Empty()
		{
			return Create(0, 0);
		}

		public override AppString ToString()
		{
			// Formats the point as, for example, {X=3,Y=-7}.
			return "{X=" + X.ToString() + ",Y=" + Y.ToString() + "}";
		}

		public short Left()
		{
			return X;
		}

		public short Top()
		{
			return Y;
		}

		public bool IsEmpty()
		{
			return X == 0 && Y == 0;
		}

		/// <summary>
		/// Both coordinates must be -1 to mark an invalid point; a single -1 does not count.
		/// </summary>
		public bool IsInvalid()
		{
			return X == -1 && Y == -1;
		}

		public bool Equals([In] short AX, [In] short AY)
		{
			return X == AX && Y == AY;
		}

		public bool Equals([In] TSmallPoint Value)
		{
			return X == Value.X && Y == Value.Y;
		}
	}
}
