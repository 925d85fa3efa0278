using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Types;

namespace Elrevia.Vcl.Controls
{
	// One zone of a TDockTree. A zone either holds a docked control (FChildControl) or a list of
	// child zones laid out along its FOrientation: doHorizontal stacks the children from top to
	// bottom (their ZoneLimit is a Y coordinate), doVertical from left to right (an X coordinate).
	// A zone's ZoneLimit is where it ends along its parent's orientation; it begins where the
	// previous visible sibling ends. The top zone covers the dock site's client area.
	public class TDockZone
	{
		internal TDockZone FChildZones;
		internal TControl FChildControl;
		internal TDockZone FNextSibling;
		internal TDockOrientation FOrientation;
		internal TDockZone FParentZone;
		internal TDockZone FPrevSibling;
		internal TDockTree FTree;
		internal int FZoneLimit;
		internal int FOldSize;

		public TDockZone(TDockTree Tree)
		{
			FTree = Tree;
		}

		// The client area of the dock site, where the top zone lies.
		internal TRect SiteRect()
		{
			TRect R = FTree.FDockSite.ClientRect;
			FTree.FDockSite.AdjustClientRect(ref R);
			return R;
		}

		internal int GetChildCount()
		{
			int Result = 0;
			for (TDockZone Zone = FChildZones; Zone != null; Zone = Zone.FNextSibling)
				Result++;
			return Result;
		}

		internal int GetVisibleChildCount()
		{
			int Result = 0;
			for (TDockZone Zone = FirstVisibleChild(); Zone != null; Zone = Zone.NextVisible())
				Result++;
			return Result;
		}

		internal bool GetVisible()
		{
			if (FChildControl != null)
				return FChildControl.Visible;
			for (TDockZone Zone = FChildZones; Zone != null; Zone = Zone.FNextSibling)
				if (Zone.Visible)
					return true;
			return false;
		}

		// A hidden zone takes no room: it ends where it begins.
		internal int GetZoneLimit()
		{
			if (!Visible && Unit.IsOrientationSet(this))
				return LimitBegin;
			return FZoneLimit;
		}

		internal void SetZoneLimit(int Value)
		{
			FZoneLimit = Value;
		}

		internal int GetLimitBegin()
		{
			if (FParentZone == null)
				return 0;
			TDockZone Prev = PrevVisible();
			if (Prev != null)
				return Prev.ZoneLimit;
			if (FParentZone.FOrientation == TDockOrientation.doHorizontal)
				return FParentZone.Top;
			if (FParentZone.FOrientation == TDockOrientation.doVertical)
				return FParentZone.Left;
			return 0;
		}

		internal int GetLimitSize()
		{
			return ZoneLimit - LimitBegin;
		}

		internal int GetLeft()
		{
			if (FParentZone == null)
				return SiteRect().Left;
			if (FParentZone.FOrientation == TDockOrientation.doVertical)
				return LimitBegin;
			return FParentZone.Left;
		}

		internal int GetTop()
		{
			if (FParentZone == null)
				return SiteRect().Top;
			if (FParentZone.FOrientation == TDockOrientation.doHorizontal)
				return LimitBegin;
			return FParentZone.Top;
		}

		internal int GetWidth()
		{
			if (FParentZone == null)
			{
				TRect R = SiteRect();
				return R.Right - R.Left;
			}
			if (FParentZone.FOrientation == TDockOrientation.doVertical)
				return LimitSize;
			return FParentZone.Width;
		}

		internal int GetHeight()
		{
			if (FParentZone == null)
			{
				TRect R = SiteRect();
				return R.Bottom - R.Top;
			}
			if (FParentZone.FOrientation == TDockOrientation.doHorizontal)
				return LimitSize;
			return FParentZone.Height;
		}

		// Where the children of this zone begin and end along its orientation.
		internal bool GetChildSpan(out int SpanBegin, out int SpanEnd)
		{
			if (FOrientation == TDockOrientation.doHorizontal)
			{
				SpanBegin = Top;
				SpanEnd = SpanBegin + Height;
				return true;
			}
			if (FOrientation == TDockOrientation.doVertical)
			{
				SpanBegin = Left;
				SpanEnd = SpanBegin + Width;
				return true;
			}
			SpanBegin = 0;
			SpanEnd = 0;
			return false;
		}

		public TDockZone FirstVisibleChild()
		{
			return Unit.NextVisibleZone(FChildZones);
		}

		public TDockZone NextVisible()
		{
			return Unit.NextVisibleZone(FNextSibling);
		}

		public TDockZone PrevVisible()
		{
			TDockZone Result = FPrevSibling;
			while (Result != null && !Result.Visible)
				Result = Result.FPrevSibling;
			return Result;
		}

		// Gives the visible children equal shares of this zone.
		public void ResetChildren()
		{
			int SpanBegin, SpanEnd;
			int Count = VisibleChildCount;
			if (Count == 0 || !GetChildSpan(out SpanBegin, out SpanEnd))
				return;
			int Step = (SpanEnd - SpanBegin) / Count;
			int Pos = SpanBegin;
			TDockZone Zone = FirstVisibleChild();
			while (Zone != null)
			{
				TDockZone Next = Zone.NextVisible();
				Pos += Step;
				Zone.FZoneLimit = (Next == null) ? SpanEnd : Pos;
				Zone = Next;
			}
		}

		// Keeps the limits of the children (and theirs) inside this zone after it changed size.
		public void ResetZoneLimits()
		{
			int SpanBegin, SpanEnd;
			if (FChildZones == null)
				return;
			if (GetChildSpan(out SpanBegin, out SpanEnd))
			{
				TDockZone Zone = FirstVisibleChild();
				while (Zone != null)
				{
					TDockZone Next = Zone.NextVisible();
					int Begin = Zone.LimitBegin;
					if (Next == null || Zone.FZoneLimit > SpanEnd)
						Zone.FZoneLimit = SpanEnd;
					else if (Zone.FZoneLimit < Begin)
						Zone.FZoneLimit = Begin;
					Zone = Next;
				}
			}
			for (TDockZone Zone = FChildZones; Zone != null; Zone = Zone.FNextSibling)
				Zone.ResetZoneLimits();
		}

		// Moves the end of this zone to NewLimit, and with it the end of every last zone nested
		// inside it along the same direction.
		public void ExpandZoneLimit(int NewLimit)
		{
			FZoneLimit = NewLimit;
			if (FParentZone != null)
				ExpandChildren(FParentZone.FOrientation, NewLimit);
		}

		internal void ExpandChildren(TDockOrientation Axis, int NewLimit)
		{
			for (TDockZone Zone = FChildZones; Zone != null; Zone = Zone.FNextSibling)
			{
				if (FOrientation == Axis)
				{
					if (Zone.FNextSibling == null)
						Zone.FZoneLimit = NewLimit;
					else
						continue;
				}
				Zone.ExpandChildren(Axis, NewLimit);
			}
		}

		// Places the docked control on its zone, less the splitter and the grabber.
		public void Update()
		{
			if (FChildControl == null || !FChildControl.Visible || FTree.FUpdateCount > 0)
				return;
			TDockOrientation Orientation = (FParentZone != null) ? FParentZone.FOrientation : TDockOrientation.doNoOrient;
			FChildControl.DockOrientation = Orientation;
			int W = Width;
			int H = Height;
			if (NextVisible() != null)
			{
				if (Orientation == TDockOrientation.doHorizontal)
					H -= FTree.FBorderWidth;
				else if (Orientation == TDockOrientation.doVertical)
					W -= FTree.FBorderWidth;
			}
			TRect R = Elrevia.Vcl.Types.Unit.Bounds(Left, Top, W, H);
			FTree.AdjustDockRect(FChildControl, ref R);
			FChildControl.FControlState = FChildControl.FControlState | TControlState.csDocking;
			try
			{
				FChildControl.BoundsRect = R;
			}
			finally
			{
				FChildControl.FControlState = FChildControl.FControlState & ~TControlState.csDocking;
			}
		}

		// Finds the named control (TWinControl.ReloadDockedControl) and docks it into this zone.
		public bool SetControlName(string Value)
		{
			TControl Client = null;
			FTree.FDockSite.ReloadDockedControl(Value, ref Client);
			if (Client == null)
				return false;
			FTree.FReplacementZone = this;
			try
			{
				Client.ManualDock(FTree.FDockSite, null, TAlign.alNone);
			}
			finally
			{
				FTree.FReplacementZone = null;
			}
			return true;
		}

		public string GetControlName()
		{
			if (FChildControl != null && FChildControl.Name != null)
				return FChildControl.Name;
			return "";
		}

		public int ChildCount { get { return GetChildCount(); } }
		public int VisibleChildCount { get { return GetVisibleChildCount(); } }
		public bool Visible { get { return GetVisible(); } }
		public int ZoneLimit { get { return GetZoneLimit(); } set { SetZoneLimit(value); } }
		public int LimitBegin { get { return GetLimitBegin(); } }
		public int LimitSize { get { return GetLimitSize(); } }
		public int Left { get { return GetLeft(); } }
		public int Top { get { return GetTop(); } }
		public int Width { get { return GetWidth(); } }
		public int Height { get { return GetHeight(); } }

		public void Free()
		{
			TObjectHelper.Free(this);
		}
	}

	// Tables TDockTree.InsertControl reads by the side a control is dropped on (TAlign):
	// the orientation of the zone that holds it, and whether it goes after its drop sibling.
	internal static class CommonDefinitions
	{
		internal static readonly TDockOrientation[] OrientArray = {
			TDockOrientation.doNoOrient, TDockOrientation.doHorizontal, TDockOrientation.doHorizontal,
			TDockOrientation.doVertical, TDockOrientation.doVertical, TDockOrientation.doNoOrient,
			TDockOrientation.doNoOrient};
		internal static readonly bool[] MakeLast = {
			false, false, true, false, true, false, false};
	}

	// Locals of TDockTree methods shared with their nested helpers.
	[StructLayout(LayoutKind.Auto)]
	internal struct CtlSearchStruct
	{
		public TControl Control;
		public TDockZone CtlZone;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct ForEachAtStruct
	{
		public TForEachZoneProc Proc;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct ZoneLimitStruct
	{
		public TDockZone AZone;
		public int LimitResult;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct HTAStruct
	{
		public TPoint MousePos;
		public TDockZone ResultZone;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct LoadParams
	{
		public TStream Stream;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct SaveParams
	{
		public TStream Stream;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct PDStruct
	{
		public TCanvas Canvas;
	}
}
