/*
 * Procedural helpers over TRect, TPoint and TSmallPoint, each forwarding to a method on the struct
 * itself. The static constructor sets EmptyRect to all-zero edges, makes sure the
 * Elrevia.Delphi.System unit is initialized, then calls the Initialization hook.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Types {
	public class Unit {

		public	static	TRect	EmptyRect;

		static Unit () {
			TRect r;
			r.Left   = 0;
			r.Right  = 0;
			r.Top    = 0;
			r.Bottom = 0;
			EmptyRect = r;
			// Runs the System unit's static constructor before Initialization here, so the setup
			// order does not depend on which type code touches first.
			RuntimeHelpers.RunClassConstructor (typeof (Elrevia.Delphi.System.Unit).TypeHandle);
			Initialization ();
		}

		////
		////********************  Types Functions
		////

		public	static	bool	EqualRect([In]TRect R1 ,[In]TRect R2) {
			return(R1.Equals (R2));
		}

		public	static	TRect	Rect(int ALeft,int ATop,int ARight,int ABottom) {
			return(TRect.Create (ALeft ,ATop ,ARight ,ABottom));
		}

		public	static	bool	PtInRect([In]TRect ARect ,[In]TPoint P) {
			return(ARect.Contains (P));
		}

		public	static	bool	IntersectRect(out TRect ARect ,[In]TRect R1 ,[In]TRect R2) {
			return(R1.GetIntersect (R2 ,out ARect));
		}

		public	static	bool	IsRectEmpty([In]TRect ARect) {
			return(ARect.IsEmpty ());
		}

		/// <summary>
		/// Always returns true; ARect is overwritten with a copy shifted by DX and DY.
		/// </summary>
		public	static	bool	OffsetRect(ref TRect ARect ,int DX ,int DY) {
			ARect = ARect.GetOffset (DX ,DY);
			return(true);
		}

		public	static	TRect	Bounds(int ALeft ,int ATop ,int AWidth ,int AHeight) {
			return(TRect.Bounds (ALeft ,ATop ,AWidth ,AHeight));
		}

		public	static	TPoint	CenterPoint([In]TRect ARect) {
			return(ARect.GetCenterPoint ());
		}

		public	static	TPoint	Point(int AX ,int AY) {
			return(TPoint.Create (AX ,AY));
		}

		public	static	TSmallPoint	SmallPoint(short AX ,short AY) {
			return(TSmallPoint.Create (AX ,AY));
		}

		public	static	bool	InvalidPoint([In]TPoint At) {
			return(At.IsInvalid ());
		}

		public	static	bool	InvalidPoint([In]TSmallPoint At) {
			return(At.IsInvalid ());
		}

		/// <summary>
		/// Empty hook, called once from the static constructor after the System unit is
		/// initialized.
		/// </summary>
		public	static	void	Initialization() {
		}
	}
}
