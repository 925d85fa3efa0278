/*
 * Declares integer point, size and rectangle records with sequential layout packed to one byte, so
 * their fields lie in declaration order without padding. TRect stores edges, not a size. Right and
 * Bottom are exclusive, as Contains and IsEmpty show, and TopLeft and BottomRight read and write
 * pairs of edges as TPoint values.
 */
using System;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Types
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TPoint
	{
		public int X;
		public int Y;

		public static TPoint Create([In] int AX, [In] int AY)
		{
			TPoint Result;
			Result.X = AX;
			Result.Y = AY;
			return Result;
		}

		public static TPoint Empty()
		{
			return Create(0, 0);
		}

		public bool IsInvalid()
		{
			// (-1, -1) is the only point treated as invalid; Empty() gives (0, 0), which counts as
			// valid.
			return X == -1 && Y == -1;
		}

		public bool Equals([In] TPoint Value)
		{
			return X == Value.X && Y == Value.Y;
		}

		public override string ToString()
		{
			return "{X=" + X.ToString() + ",Y=" + Y.ToString() + "}";
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TSize
	{
		public int cx;
		public int cy;

		public static TSize Empty()
		{
			return new TSize();
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TRect
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;

		public static TRect Create([In] int ALeft, [In] int ATop, [In] int ARight, [In] int ABottom)
		{
			TRect Result;
			Result.Left = ALeft;
			Result.Top = ATop;
			Result.Right = ARight;
			Result.Bottom = ABottom;
			return Result;
		}

		public static TRect Bounds([In] int ALeft, [In] int ATop, [In] int AWidth, [In] int AHeight)
		{
			// Converts a size into edges: Bounds(10, 20, 30, 40) gives Left 10, Top 20, Right 40,
			// Bottom 60.
			return Create(ALeft, ATop, ALeft + AWidth, ATop + AHeight);
		}

		public TPoint TopLeft
		{
			get { return TPoint.Create(Left, Top); }
			set { Left = value.X; Top = value.Y; }
		}

		public TPoint BottomRight
		{
			get { return TPoint.Create(Right, Bottom); }
			set { Right = value.X; Bottom = value.Y; }
		}

		public bool Equals([In] TRect R)
		{
			return Left == R.Left && Top == R.Top && Right == R.Right && Bottom == R.Bottom;
		}

		public bool Contains([In] TPoint P)
		{
			// Right and Bottom are excluded, so in Create(0, 0, 10, 10) the point (9, 9) is inside
			// and (10, 5) is not.
			return P.X >= Left && P.X < Right && P.Y >= Top && P.Y < Bottom;
		}

		public bool IsEmpty()
		{
			// A zero or negative width or height counts as empty; for example, Create(5, 5, 5, 9)
			// is empty.
			return Right <= Left || Bottom <= Top;
		}

		public TPoint GetCenterPoint()
		{
			// Integer division truncates, so Create(0, 0, 5, 5) has its centre at (2, 2).
			return TPoint.Create((Left + Right) / 2, (Top + Bottom) / 2);
		}

		/// <summary>The intersection with R; false, and an empty rectangle, when they do not overlap.</summary>
		public bool GetIntersect([In] TRect R, out TRect AResult)
		{
			// Keeps the larger Left and Top and the smaller Right and Bottom: (0, 0, 10, 10) with
			// (5, 5, 20, 20) gives (5, 5, 10, 10).
			AResult = Create(global::System.Math.Max(Left, R.Left), global::System.Math.Max(Top, R.Top), global::System.Math.Min(Right, R.Right), global::System.Math.Min(Bottom, R.Bottom));
			// Rectangles that do not overlap, such as (0, 0, 5, 5) and (6, 0, 9, 5), give Left 6
			// beyond Right 5; the result is reset to all zeros so the caller never receives
			// inverted edges.
			if (AResult.IsEmpty())
				AResult = new TRect();
			return !AResult.IsEmpty();
		}

		public TRect GetOffset([In] int DX, [In] int DY)
		{
			return Create(Left + DX, Top + DY, Right + DX, Bottom + DY);
		}

		public override string ToString()
		{
			return "{Left=" + Left.ToString() + ",Top=" + Top.ToString() + ",Right=" + Right.ToString() + ",Bottom=" + Bottom.ToString() + "}";
		}
	}
}
