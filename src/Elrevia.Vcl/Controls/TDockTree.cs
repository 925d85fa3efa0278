/*
 * Lays out the controls docked in one window as a tree of zones and keeps that layout in step with
 * inserts, removals, visibility changes, resizes and splitter drags. Each zone links to its first
 * child and to its previous and next siblings. Each zone has a ZoneLimit, the far edge of the zone
 * along its parent's split direction. FTopXYLimit holds the extent across the top zone's split
 * direction. Structural edits relink the zones, recompute their limits and then run UpdateZone
 * over the affected subtree, unless BeginUpdate has suspended updates. The constructor takes over
 * the dock site's window procedure, so mouse, cursor, hint and docking messages come through
 * WndProc. SaveToStream and LoadFromStream write and rebuild the tree, together with the names of
 * hidden clients.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Consts;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Math;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Themes;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.WinUtils;

namespace Elrevia.Vcl.Controls
{
	/// <summary>
	/// <para>Manages a docking site's layout.</para>
	/// </summary>
	/// <remarks>
	/// <para><c>TDockTree</c> implements the dock manager interface <c>IDockManager</c>. It keeps track of dock client
	/// sizes and positions by dividing the dock site's client area into zones that own the controls, and readjusts
	/// the zones when a control is inserted, removed, shown or hidden, or when the dock site is resized.</para>
	/// <para><c>PaintSite</c> and <c>PaintDockFrame</c> paint the grabbers and close buttons of the docked controls.</para>
	/// </remarks>
	public class TDockTree : IDockManager, IDisposable
	{
		#region Constants

		/// <summary>
		/// Hit codes returned through HTFlag: HTCLIENT for a point inside a docked control,
		/// HTCAPTION for a grabber, HTDOCKSPLITTER for a splitter band and HTCLOSE for a close
		/// button. WndProc also compares HTCLIENT with the hit code that Windows supplies in
		/// WM_SETCURSOR.
		/// </summary>
		private const int HTCLIENT = 1;
		private const int HTCAPTION = 2;
		private const int HTDOCKSPLITTER = 18;
		private const int HTCLOSE = 20;

		/// <summary>
		/// Standard mouse and cursor messages that WndProc turns into MouseMove, MouseDown and
		/// MouseUp calls. The CM_ values are library notifications for hint display and
		/// docked-client changes.
		/// </summary>
		private const int WM_SETCURSOR = 0x0020;
		private const int WM_MOUSEMOVE = 0x0200;
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_LBUTTONUP = 0x0202;
		private const int WM_LBUTTONDBLCLK = 0x0203;
		private const int WM_RBUTTONDOWN = 0x0204;
		private const int WM_RBUTTONUP = 0x0205;
		private const int WM_RBUTTONDBLCLK = 0x0206;
		private const int CM_HINTSHOW = 0xB130;
		private const int CM_DOCKNOTIFICATION = 0xB142;
		private const uint CM_VISIBLECHANGED = 0xB00B;

		/// <summary>
		/// PM_NOREMOVE lets MouseDown check for a pending double-click without taking it off the
		/// queue. PATINVERT makes DrawSizeSplitter invert through its brush, so a second draw at
		/// the same place undoes the first.
		/// </summary>
		private const uint PM_NOREMOVE = 0;
		private const uint PATINVERT = 0x005A0049;
		/// <summary>
		/// Flags passed to GetDCEx when a splitter drag starts.
		/// </summary>
		private const uint DCX_CACHE = 0x0002;
		private const uint DCX_CLIPSIBLINGS = 0x0010;
		private const uint DCX_LOCKWINDOWUPDATE = 0x0400;
		private const uint DFC_CAPTION = 1;
		private const uint DFCS_CAPTIONCLOSE = 0;

		/// <summary>
		/// Stream format markers written first by SaveToStream. LoadFromStream accepts the old
		/// marker, which has no relative-size or orientation bytes, or FVersion, and raises an
		/// error for anything else.
		/// </summary>
		private const int DockZoneOldVersion = 0x00040000;
		private const int DockZoneVersion = 0x00080000;

		#endregion

		#region Fields

		/// <summary>
		/// Thickness in pixels of a splitter band, used both by hit-testing and by the drawn drag
		/// bar.
		/// </summary>
		internal int FBorderWidth;
		internal TBrush FBrush;
		internal TWinControl FDockSite;
		/// <summary>
		/// Size of the grabber strip beside or above each docked control. During a drag it is also
		/// the closest a splitter may come to the edges of its zone.
		/// </summary>
		internal int FGrabberSize;
		/// <summary>
		/// True puts grabbers across the top of zones, false puts them down the left side; the
		/// constructor sets it from the site's alignment.
		/// </summary>
		internal bool FGrabbersOnTop;
		/// <summary>
		/// Last adjusted client rect handled by ResetBounds, so an unchanged size can be skipped
		/// unless Force is set.
		/// </summary>
		internal TRect FOldRect;
		/// <summary>
		/// The site's own window procedure. WndProc passes on the messages it does not handle, and
		/// Dispose restores it.
		/// </summary>
		internal TWndMethod FOldWndProc;
		/// <summary>
		/// Zone chosen by SetReplacingControl. InsertControl fills it with the next visible control
		/// instead of building a zone, and RemoveControl only empties it.
		/// </summary>
		internal TDockZone FReplacementZone;
		/// <summary>
		/// Arguments for ScaleZone and ShiftZone, which must match the one-parameter
		/// TForEachZoneProc signature and so read them from fields.
		/// </summary>
		internal double FScaleBy;
		internal TDockOrientation FShiftScaleOrient;
		internal int FShiftBy;
		/// <summary>
		/// Current splitter position in dock-site client coordinates during a drag.
		/// </summary>
		internal TPoint FSizePos;
		/// <summary>
		/// Device context and window taken by SplitterMouseDown and held until SplitterMouseUp
		/// releases them.
		/// </summary>
		internal uint FSizingDC;
		internal uint FSizingWnd;
		/// <summary>
		/// Non-null only while a splitter is being dragged; it is the zone whose ZoneLimit the drop
		/// will set.
		/// </summary>
		internal TDockZone FSizingZone;
		/// <summary>
		/// Root of the zone tree. Its children are reached through FChildZones and their sibling
		/// links.
		/// </summary>
		internal TDockZone FTopZone;
		/// <summary>
		/// Extent across the top zone's split direction: the height when the top is horizontal, the
		/// width when it is vertical, as ResetBounds and InsertControl set it.
		/// </summary>
		internal int FTopXYLimit;
		/// <summary>
		/// Nesting depth of BeginUpdate. While it is above zero, UpdateZone does nothing and
		/// UpdateAll is skipped.
		/// </summary>
		internal int FUpdateCount;
		internal int FVersion;
		/// <summary>
		/// When true, SaveToStream writes limits as fractions of the primary monitor size and
		/// LoadFromStream scales them back.
		/// </summary>
		internal bool FRelativeSizes;
		protected internal bool Disposed_;

		#endregion

		#region Friend methods

		/// <summary>
		/// Reacts to a docked client being shown or hidden. A control that already has a zone gets
		/// it shown or hidden, which shifts space to or from its siblings. A newly visible control
		/// without a zone is inserted next to the control under its top-left corner, on the side
		/// that MakeDropChildBehavior picks from the two rectangles.
		/// </summary>
		internal void ControlVisibilityChanged(TControl Control, bool Visible)
		{
			TDockZone Zone;
			Zone = FindControlZone(Control);
			if (Zone != null)
			{
				if (Visible)
				{
					ShowZone(this, Zone);
				}
				else
				{
					HideZone(this, Zone);
				}
				FDockSite.Invalidate();
			}
			else
			{
				if (Visible)
				{
					// The control has no zone yet; insert one for it.
					TControl ExistingCtl;
					TDockZone HitZone;
					int HitTestResult;
					
					// A hit on a splitter or on empty space can return a zone without a control.
					// ExistingCtl is then null, and InsertControl places the control at the top
					// level.
					HitZone = InternalHitTest(Types.Unit.Point(Control.Left, Control.Top),out HitTestResult);
					if (HitZone != null)
						ExistingCtl = HitZone.FChildControl;
					else
						ExistingCtl = null;
					InsertControl(Control, MakeDropChildBehavior(Control, ExistingCtl), ExistingCtl);
				}
			}
		}

		/// <summary>
		/// Relative sizes are in ten-thousandths of Reference: ActualSize(5000, 1920) rounds 0.5 *
		/// 1920 to 960.
		/// </summary>
		internal int ActualSize([In] int RelativeSize, [In] int Reference)
		{
			return unchecked((int)System.Math.Round(((double)RelativeSize / (double)10000 * Reference)));
		}

		/// <summary>
		/// The inverse of ActualSize: RelativeSize(960, 1920) gives 5000. A zero reference returns
		/// 0 so that no division by zero occurs.
		/// </summary>
		internal int RelativeSize([In] int ActualSize, [In] int Reference)
		{
			if (Reference != 0)
				return unchecked((int)System.Math.Round((((double)ActualSize / (double)Reference) * 10000)));
			else
				return 0;
		}

		/// <summary>
		/// Draws the bar for FSizingZone at FSizePos by inversion. MouseMove and SplitterMouseUp
		/// depend on a second call at the same position restoring the screen.
		/// </summary>
		internal void DrawSizeSplitter()
		{
			uint OldBrush;
			TRect SplitterRect;

			if (FSizingZone != null)
			{
				// A horizontal parent stacks its zones top to bottom, so its splitter is a
				// horizontal bar centred on FSizePos.Y. With FBorderWidth 4 and Y 100 the bar
				// covers rows 98 to 102.
				if (FSizingZone.FParentZone.FOrientation == TDockOrientation.doHorizontal)
				{
					SplitterRect.Left = FSizingZone.Left;
					SplitterRect.Top = FSizePos.Y - FBorderWidth / 2;
					SplitterRect.Right = SplitterRect.Left + FSizingZone.Width;
					SplitterRect.Bottom = SplitterRect.Top + FBorderWidth;
				}
				else
				{
					SplitterRect.Left = FSizePos.X - FBorderWidth / 2;
					SplitterRect.Top = FSizingZone.Top;
					SplitterRect.Right = SplitterRect.Left + FBorderWidth;
					SplitterRect.Bottom = SplitterRect.Top + FSizingZone.Height;
				}
				// Selects the pattern brush for the blit, then puts the previous brush back so the
				// DC is returned as it was obtained.
				OldBrush = (Windows.Unit.SelectObject(FSizingDC, FBrush.Handle));
				Windows.Unit.PatBlt(FSizingDC, SplitterRect.Left, SplitterRect.Top, SplitterRect.Right - SplitterRect.Left,
					SplitterRect.Bottom - SplitterRect.Top, PATINVERT);
				Windows.Unit.SelectObject(FSizingDC, OldBrush);
			}
		}

		/// <summary>
		/// Depth-first search from FTopZone for the zone holding Control. A null control, or a tree
		/// with no root, gives null.
		/// </summary>
		internal TDockZone FindControlZone(TControl Control)
		{
			CtlSearchStruct CtlSearch;
			CtlSearch.Control = Control;
			CtlSearch.CtlZone = null;
			if ((CtlSearch.Control != null) && (FTopZone != null))
			{
				FindControl(ref CtlSearch, FTopZone);
			}
			return CtlSearch.CtlZone;
		}

		/// <summary>
		/// Calls Proc on Zone, then walks the siblings after it, then its children, each
		/// recursively. A null Zone starts at FTopZone and covers the whole tree. Starting at an
		/// inner zone also covers that zone's later siblings and their subtrees.
		/// </summary>
		internal void ForEachAt(TDockZone Zone, TForEachZoneProc Proc)
		{
			ForEachAtStruct ForEachAt;
			ForEachAt.Proc = Proc;
			if (Zone == null)
				Zone = FTopZone;
			ForEach(ref ForEachAt, Zone);
		}

		/// <summary>
		/// Upper bound for dragging AZone's splitter. It starts at the next sibling's limit, or at
		/// the zone's own limit plus LimitSize for a last child. GetZoneLimit then lowers it to the
		/// nearest larger limit in the whole tree among zones split the same way whose control is
		/// absent or visible.
		/// </summary>
		internal int GetNextLimit(TDockZone AZone)
		{
			ZoneLimitStruct ZoneLimit = new ZoneLimitStruct();
			ZoneLimit.AZone = AZone;
			if (ZoneLimit.AZone.FNextSibling != null)
			{
				ZoneLimit.LimitResult = ZoneLimit.AZone.FNextSibling.ZoneLimit;
			}
			else
			{
				// largest limit possible = the zone's limit + its size limit.
				ZoneLimit.LimitResult = ZoneLimit.AZone.ZoneLimit + ZoneLimit.AZone.LimitSize;
			}
			GetZoneLimit(ref ZoneLimit, FTopZone.FChildZones);
			return ZoneLimit.LimitResult;
		}

		/// <summary>
		/// Wraps NewZone and SiblingZone in a new parent split along ParentOrientation.
		/// InsertControl uses it when the drop direction differs from the direction in which the
		/// drop zone's parent is split.
		/// </summary>
		internal void InsertNewParent(TDockZone NewZone, TDockZone SiblingZone, TDockOrientation ParentOrientation, bool InsertLast)
		{
			TDockZone NewParentZone;
			NewParentZone = new TDockZone(this);
			NewParentZone.FOrientation = ParentOrientation;
			// A null sibling means the drop was not on a control. The whole current tree becomes
			// one child of a new root, the root limit and the across extent swap roles because the
			// split direction changes, and the existing layout is halved along the new direction
			// to make room.
			if (SiblingZone == null)
			{
				// no sibling -- ie the entire tree is 1 zone, and the new parent isn't so kind as to set it's own limit.
				NewParentZone.ZoneLimit = FTopXYLimit;
				FTopXYLimit = FTopZone.ZoneLimit;
				FShiftScaleOrient = ParentOrientation;
				// ScaleZone multiplies by FScaleBy, so a limit of 600 along FShiftScaleOrient
				// becomes 300.
				FScaleBy = 0.5;
				if (InsertLast)
				{
					NewParentZone.FChildZones = FTopZone;
					FTopZone.FParentZone = NewParentZone;
					FTopZone.FNextSibling = NewZone;
					NewZone.FPrevSibling = FTopZone;
					NewZone.FParentZone = NewParentZone;
					FTopZone = NewParentZone;
					ForEachAt(NewParentZone.FChildZones, new TForEachZoneProc(ScaleZone));
				}
				else
				{
					// When NewZone goes first, the old zones are also moved forward by half the
					// top limit so they fill the second half, and NewZone ends at that midpoint.
					NewParentZone.FChildZones = NewZone;
					FTopZone.FParentZone = NewParentZone;
					FTopZone.FPrevSibling = NewZone;
					NewZone.FNextSibling = FTopZone;
					NewZone.FParentZone = NewParentZone;
					FTopZone = NewParentZone;
					ForEachAt(NewParentZone.FChildZones, new TForEachZoneProc(ScaleZone));	
					FShiftBy = FTopZone.ZoneLimit / 2;
					ForEachAt(NewParentZone.FChildZones, new TForEachZoneProc(ShiftZone));
					NewZone.ZoneLimit = FTopZone.ZoneLimit / 2;
				}
				ForEachAt(null, new TForEachZoneProc(UpdateZone));
			}
			else
			{
				// With a real sibling, the new parent takes SiblingZone's place and limit in its
				// parent's sibling list, and SiblingZone and NewZone become the new parent's only
				// two children.
				NewParentZone.ZoneLimit = SiblingZone.ZoneLimit;
				NewParentZone.FParentZone = SiblingZone.FParentZone;
				NewParentZone.FPrevSibling = SiblingZone.FPrevSibling;
				if (NewParentZone.FPrevSibling != null)
					NewParentZone.FPrevSibling.FNextSibling = NewParentZone;
				NewParentZone.FNextSibling = SiblingZone.FNextSibling;
				if (NewParentZone.FNextSibling != null)
					NewParentZone.FNextSibling.FPrevSibling = NewParentZone;

				// Keeps the grandparent's first-child link valid when SiblingZone was its first
				// child.
				if (Equals(NewParentZone.FParentZone.FChildZones, SiblingZone))
					NewParentZone.FParentZone.FChildZones = NewParentZone;
				NewZone.FParentZone = NewParentZone;
				SiblingZone.FParentZone = NewParentZone;
				if (InsertLast)
				{
					NewParentZone.FChildZones = SiblingZone;
					SiblingZone.FPrevSibling = null;
					SiblingZone.FNextSibling = NewZone;
					NewZone.FPrevSibling = SiblingZone;
				}
				else
				{
					NewParentZone.FChildZones = NewZone;
					SiblingZone.FPrevSibling = NewZone;
					SiblingZone.FNextSibling = null;
					NewZone.FNextSibling = SiblingZone;
				}
			}
			// Spreads the new parent's two children over its space; the final pass then moves
			// every control to its zone.
			NewParentZone.ResetChildren();
			NewParentZone.ResetZoneLimits();
			ForEachAt(null, new TForEachZoneProc(UpdateZone));
		}

		/// <summary>
		/// Links NewZone directly before or after SiblingZone under the same parent, then spreads
		/// that parent's children again.
		/// </summary>
		internal void InsertSibling(TDockZone NewZone, TDockZone SiblingZone, bool InsertLast)
		{
			// A null sibling means the drop had no visible control. The first top-level child is
			// used instead, or the last one when InsertLast is set, which assumes the top zone has
			// at least one child.
			if (SiblingZone == null)
			{
				// null sibling -- used when we don't have a actual, visible child control at the top level.
				// (ie, invisible or no children.
				SiblingZone = FTopZone.FChildZones;
				if (InsertLast)
					for (; SiblingZone.FNextSibling != null; SiblingZone = SiblingZone.FNextSibling)
					{
					}
			}
			if (InsertLast)
			{
				NewZone.FParentZone = SiblingZone.FParentZone;
				NewZone.FPrevSibling = SiblingZone;
				NewZone.FNextSibling = SiblingZone.FNextSibling;
				if (NewZone.FNextSibling != null)
					NewZone.FNextSibling.FPrevSibling = NewZone;
				SiblingZone.FNextSibling = NewZone;
			}
			else
			{
				NewZone.FNextSibling = SiblingZone;
				NewZone.FPrevSibling = SiblingZone.FPrevSibling;
				if (NewZone.FPrevSibling != null)
					NewZone.FPrevSibling.FNextSibling = NewZone;
				SiblingZone.FPrevSibling = NewZone;
				NewZone.FParentZone = SiblingZone.FParentZone;
				// When inserting at the front, the parent's first-child link must move to NewZone.
				if (Equals(NewZone.FParentZone.FChildZones, SiblingZone))
					NewZone.FParentZone.FChildZones = NewZone;
			}
			SiblingZone.FParentZone.ResetChildren();
			SiblingZone.FParentZone.ResetZoneLimits();
		}

		/// <summary>
		/// Maps a point in site client coordinates to a zone and hit code. A point inside a control
		/// docked here gives that control's zone and HTCLIENT. A point over no control is searched
		/// among the visible zones for a splitter band or grabber. Otherwise the result is null
		/// with HTFlag 0.
		/// </summary>
		internal TDockZone InternalHitTest([In] TPoint MousePos, out int HTFlag)
		{
			HTAStruct HTA;
			HTA.MousePos = MousePos;
			HTA.ResultZone = null;
			HTFlag = 0;

			TControl M;
			M = FindControlAtPos(HTA.MousePos);
			if ((M != null) && Equals(M.HostDockSite, FDockSite))
			{
				HTA.ResultZone = FindControlZone(M);
				if (HTA.ResultZone != null)
					HTFlag = HTCLIENT;
			}
			else
			{
				if (FTopZone.FirstVisibleChild() != null)
					if (M == null)
						// position is in no control's client area, but in parent site.
						// note: hit test flags are relative to each control, not the parent site.
						GetZoneClientAt(ref HTFlag,this, ref HTA, FTopZone.FirstVisibleChild());
			}
			return HTA.ResultZone;
		}

		/// <summary>
		/// Frees Zone with all its descendants and unlinks it from its siblings and its parent.
		/// Pruning the root sets FTopZone to null, so callers must create a new root afterwards.
		/// </summary>
		internal void PruneZone(TDockZone Zone)
		{
			if (Zone != null)
			{
				if (Zone.FChildZones != null)
					FreeChildZone(Zone.FChildZones);
				if (Zone.FPrevSibling != null)
					Zone.FPrevSibling.FNextSibling = Zone.FNextSibling;
				else
				{
					if (Zone.FParentZone != null)
						Zone.FParentZone.FChildZones = Zone.FNextSibling;
				}
				if (Zone.FNextSibling != null)
					Zone.FNextSibling.FPrevSibling = Zone.FPrevSibling;
				if (Equals(Zone, FTopZone))
					FTopZone = null;
				Zone.Free();
			}
		}

		/// <summary>
		/// Removes the leaf zone of a control and collapses the tree so that no split keeps a lone
		/// child. It raises an exception when Zone is null or holds no control.
		/// </summary>
		internal void RemoveZone(TDockZone Zone)
		{
			if (Zone == null)
			{
				throw new Exception(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), Elrevia.Vcl.Consts.Unit.SDockTreeRemoveError) +
					Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), Elrevia.Vcl.Consts.Unit.SDockZoneNotFound));
			}
			if (Zone.FChildControl == null)
			{
				throw new Exception(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), Elrevia.Vcl.Consts.Unit.SDockTreeRemoveError) +
					Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), Elrevia.Vcl.Consts.Unit.SDockZoneHasNoCtl));
			}
			int SiblingCount;
			// Branches on the number of zones at the removed zone's level: one, exactly two, or
			// more.
			SiblingCount = Zone.FParentZone.ChildCount;
			// The only child is gone, so the root goes back to an empty tree with no orientation.
			if (SiblingCount == 1)
			{
				FTopZone.FChildZones = null;
				FTopZone.FOrientation = TDockOrientation.doNoOrient;
			}
			else
				if (SiblingCount == 2)
				{
					TDockZone SurvivingZone;
					// With exactly two children, the other zone survives and the parent split is
					// no longer needed.
					if (Zone.FPrevSibling == null)
						SurvivingZone = Zone.FNextSibling;
					else
						SurvivingZone = Zone.FPrevSibling;

					// A surviving leaf becomes the sole top-level child with the full top limit
					// when it sits at the top level. Deeper in the tree, its control moves up into
					// the parent, which turns into a leaf, and the survivor is freed.
					if (SurvivingZone.FChildControl != null)
					{
						if (Equals(Zone.FParentZone, FTopZone))
						{
							// environment of 2 zone at top level.  New top zone is the surviving zone
							FTopZone.FChildZones = SurvivingZone;
							SurvivingZone.FPrevSibling = null;
							SurvivingZone.FNextSibling = null;
							SurvivingZone.ZoneLimit = FTopZone.LimitSize;
							SurvivingZone.Update();
						}
						else
						{
							// surviving zone can be a child control, hence replace it's parent with it.
							Zone.FParentZone.FOrientation = TDockOrientation.doNoOrient;
							Zone.FParentZone.FChildControl = SurvivingZone.FChildControl;
							Zone.FParentZone.FChildZones = null;
							SurvivingZone.Free();
						}
						this.ForEachAt(Zone.FParentZone, new TForEachZoneProc(UpdateZone));
					}
					else
						if (Equals(Zone.FParentZone, FTopZone))
						{
							// The surviving zone becomes the new top zone.
							SurvivingZone.ExpandZoneLimit(FTopXYLimit);
							// The surviving split becomes the root. Its limit is extended to the
							// old across extent, and the old root limit becomes the new across
							// extent, since the root now splits the survivor's way.
							FTopXYLimit = FTopZone.ZoneLimit;
							FTopZone?.Free();
							FTopZone = SurvivingZone;
							SurvivingZone.FNextSibling = null;
							SurvivingZone.FPrevSibling = null;
							SurvivingZone.FParentZone = null;
							UpdateAll();
						}
						else
						{

							// the common case of removing a parent and replacing links
							if (SurvivingZone.FChildZones != null)
							{
								// parent zone, but is child -- can't replace links directly.
								SurvivingZone.FChildZones.FPrevSibling = Zone.FParentZone.FPrevSibling;
								// The survivor's children are spliced into the grandparent's
								// sibling list in place of the old parent. The first child links
								// back to the parent's previous sibling or becomes the
								// grandparent's first child, and the last child links to the
								// parent's next sibling.
								if (SurvivingZone.FChildZones.FPrevSibling == null)
									Zone.FParentZone.FParentZone.FChildZones = SurvivingZone.FChildZones;
								else
									SurvivingZone.FChildZones.FPrevSibling.FNextSibling = SurvivingZone.FChildZones;
								TDockZone z = SurvivingZone.FChildZones;
								z.FParentZone = Zone.FParentZone.FParentZone;
								// patch up parents of each sibling to survivingzone
								do
								{
									z = z.FNextSibling;
									z.FParentZone = Zone.FParentZone.FParentZone;
								} while (z.FNextSibling != null);
								z.FNextSibling = Zone.FParentZone.FNextSibling;
								if (z.FNextSibling != null)
									z.FNextSibling.FPrevSibling = z;
								ForEachAt(z.FParentZone, new TForEachZoneProc(UpdateZone));
								Zone.FParentZone?.Free();
								SurvivingZone.Free();
							}
							else
							{
								// not a parent -- don't need to replace links in children -- they are NULL.
								SurvivingZone.FParentZone.FChildZones = null;
								SurvivingZone.Free();
							}
						}
				}
				else
				{
					// standard case when you have more than 2 sibling zones at a given level.
					if (Zone.FPrevSibling == null)
					{
						// With more than two siblings the zone is unlinked. If it was first, the
						// next zone becomes the first child. Otherwise the previous zone's limit
						// is pushed out to the removed zone's limit, so it takes over the freed
						// space.
						Zone.FParentZone.FChildZones = Zone.FNextSibling;
						Zone.FNextSibling.FPrevSibling = null;
						Zone.FNextSibling.Update();
					}
					else
					{
						Zone.FPrevSibling.FNextSibling = Zone.FNextSibling;
						if (Zone.FNextSibling != null)
							Zone.FNextSibling.FPrevSibling = Zone.FPrevSibling;
                        Zone.FPrevSibling.ExpandZoneLimit(Zone.ZoneLimit);
                        Zone.FPrevSibling.Update();
					}

					ForEachAt(Zone.FParentZone, new TForEachZoneProc(UpdateZone));
				}
			// Every branch frees the removed zone only after all the links that point to it have
			// been rewritten.
			Zone.Free();
		}

		/// <summary>
		/// ForEachAt callback that multiplies, with rounding, the limits of zones whose parent is
		/// split along FShiftScaleOrient.
		/// </summary>
		internal void ScaleZone(TDockZone Zone)
		{
			if ((Zone != null) && (Zone != null))
			{
				if (Zone.FParentZone.FOrientation == FShiftScaleOrient)
					Zone.ZoneLimit = unchecked((int)System.Math.Round((Zone.ZoneLimit * FScaleBy)));
			}
		}

		/// <summary>
		/// Extends the last visible zones from Zone downward to the edge of their parent, starting
		/// from the top-level children when Zone is null, then repaints the site.
		/// </summary>
		internal void SetNewBounds(TDockZone Zone)
		{
			if (Zone == null)
				Zone = FTopZone.FChildZones;
			SizeZone(this, Zone);
			FDockSite.Invalidate();
		}

		/// <summary>
		/// ForEachAt callback that adds FShiftBy to limits along FShiftScaleOrient. The root is
		/// skipped because it has no parent whose orientation could be read.
		/// </summary>
		internal void ShiftZone(TDockZone Zone)
		{
			if ((Zone != null) && (!Equals(Zone, FTopZone)))
			{
				if (Zone.FParentZone.FOrientation == FShiftScaleOrient)
					Zone.ZoneLimit = Zone.ZoneLimit + FShiftBy;
			}
		}

		/// <summary>
		/// Starts a splitter drag. The mouse is captured so that moves outside the site still
		/// arrive, and a DC is taken with DCX_LOCKWINDOWUPDATE so the bar can be drawn even while
		/// window updates are locked. The first bar is drawn so that the next MouseMove can erase
		/// it.
		/// </summary>
		internal void SplitterMouseDown(TDockZone OnZone, TPoint MousePos)
		{
			FSizingZone = OnZone;
			Unit.Mouse.Capture = FDockSite.Handle;
			FSizingWnd = FDockSite.Handle;
			FSizingDC = (Windows.Unit.GetDCEx(FSizingWnd, 0, DCX_CACHE |
				DCX_CLIPSIBLINGS | DCX_LOCKWINDOWUPDATE));
			FSizePos = MousePos;
			DrawSizeSplitter();
		}

		internal void SplitterMouseUp()
		{
			// Erases the last bar before the DC is released.
			Unit.Mouse.Capture = 0;
			DrawSizeSplitter();
			Windows.Unit.ReleaseDC(FSizingWnd, FSizingDC);
			// FSizePos is the bar's centre, and the limit goes to its far edge: Y 100 with border
			// 4 gives 102. This matches the band that GetZoneClientAt tests, which runs from the
			// limit minus the border up to the limit.
			if (FSizingZone.FParentZone.FOrientation == TDockOrientation.doHorizontal)
				FSizingZone.ZoneLimit = FSizePos.Y + FBorderWidth / 2;
			else
				FSizingZone.ZoneLimit = FSizePos.X + FBorderWidth / 2;
			SetNewBounds(FSizingZone.FParentZone);
			ForEachAt(FSizingZone.FParentZone, new TForEachZoneProc(UpdateZone));
			FSizingZone = null;
		}

		/// <summary>
		/// ForEachAt callback that moves a zone's control into place unless updates are suspended.
		/// </summary>
		internal void UpdateZone(TDockZone Zone)
		{
			if (FUpdateCount == 0)
				Zone.Update();
		}

		internal void WindowProc(ref TMessage Message)
		{
			WndProc(ref Message);
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// A site aligned alTop or alBottom draws its grabbers down the left, so the left edge
		/// moves in 12 pixels; any other alignment moves the top edge down. The rect left over is
		/// the area of the control below or beside its grabber.
		/// </summary>
		protected internal virtual void AdjustDockRect(TControl Control, ref TRect ARect)
		{
			TAlign SiteAlign;
			SiteAlign = FDockSite.Align;
			if ((SiteAlign >= TAlign.alTop) && (SiteAlign < TAlign.alLeft))
				ARect.Left = ARect.Left + 12;
			else
				ARect.Top = ARect.Top + 12;
		}

		/// <summary>
		/// Moves each edge by twice its current offset from the control's own bounds, so an inset
		/// that AdjustDockRect made becomes an outset that covers the grabber. The bottom is only
		/// pulled up when that amount is positive.
		/// </summary>
		protected internal virtual void AdjustFrameRect(TControl Control, ref TRect ARect)
		{
			ARect.Left = ARect.Left - 2 * (ARect.Left - Control.Left);
			ARect.Top = ARect.Top - 2 * (ARect.Top - Control.Top);
			ARect.Right = ARect.Right - 2 * (Control.Width - (ARect.Right - ARect.Left));
			int NewBottomSize;
			NewBottomSize = 2 * (Control.Height - (ARect.Bottom - ARect.Top));
			if (NewBottomSize > 0)
				ARect.Bottom = ARect.Bottom - NewBottomSize;
		}

		/// <summary>
		/// Calls nest, and each one needs a matching EndUpdate before zones are repositioned again.
		/// </summary>
		protected internal void BeginUpdate()
		{
			FUpdateCount++;
		}

		void IDockManager.BeginUpdate()
		{
			this.BeginUpdate();
		}

		/// <summary>
		/// Extra EndUpdate calls leave the count at zero rather than negative. Reaching zero
		/// repositions every zone.
		/// </summary>
		protected internal void EndUpdate()
		{
			FUpdateCount--;
			if (FUpdateCount <= 0)
			{
				FUpdateCount = 0;
				UpdateAll();
			}
		}

		void IDockManager.EndUpdate()
		{
			this.EndUpdate();
		}

		/// <summary>
		/// Scans the site's controls from last to first and returns the first one that is visible,
		/// showing if windowed, and contains Pos. The point is shifted into the control's
		/// coordinates and tested against its ClientRect.
		/// </summary>
		protected internal TControl FindControlAtPos([In] TPoint Pos)
		{
			TControl Result;
			int I = FDockSite.ControlCount - 1;
			if (I >= 0)
			{
				do
				{
					Result = FDockSite.get_Controls(I);
					if (Result.Visible && (!(Result is TWinControl) || (Result as TWinControl).Showing))
					{
						TPoint CtlPos = Types.Unit.Point(Pos.X - Result.Left, Pos.Y - Result.Top);
						if (Types.Unit.PtInRect(Result.ClientRect, CtlPos))
							return Result;
					}
					I--;
				} while (I != -1);
			}
			return null;
		}

		/// <summary>
		/// Gives the zone's bounds, or an empty rect at the origin when the control has no zone
		/// here.
		/// </summary>
		protected internal void GetControlBounds(TControl Control, out TRect CtlBounds)
		{
			TDockZone Zone;
			Zone = FindControlZone(Control);
			if (Zone == null)
			{
				CtlBounds.Left = 0;
				CtlBounds.Right = 0;
				CtlBounds.Top = 0;
				CtlBounds.Bottom = 0;
			}
			else
				CtlBounds = Types.Unit.Bounds(Zone.Left, Zone.Top, Zone.Width, Zone.Height);
		}

		void IDockManager.GetControlBounds(TControl Control, out TRect CtlBounds)
		{
			this.GetControlBounds(Control, out CtlBounds);
		}

		/// <summary>
		/// Like InternalHitTest but returns the zone's control, which can be null even when HTFlag
		/// is set, for example on the splitter of a split zone.
		/// </summary>
		protected internal virtual TControl HitTest([In] TPoint MousePos, out int HTFlag)
		{
			TDockZone HitZone;
			HitZone = InternalHitTest(MousePos, out HTFlag);
			if (HitZone != null)
				return HitZone.FChildControl;
			else
				return null;
		}

		/// <summary>
		/// Invisible controls are ignored. ControlVisibilityChanged inserts them once they become
		/// visible.
		/// </summary>
		protected internal virtual void InsertControl(TControl Control, TAlign InsertAt, TControl DropCtl)
		{
			if (Control.Visible)
			{
				// A zone reserved by SetReplacingControl is reused as it is, keeping the layout
				// unchanged.
				if (FReplacementZone != null)
				{
					FReplacementZone.FChildControl = Control;
					FReplacementZone.Update();
				}
				else
					if (FTopZone.FChildZones == null)
					{					
						// The first control is sized to the site's adjusted client area less the
						// grabber strip and becomes the root's only child.
						int W;
						int H;
						TRect R = FDockSite.ClientRect;
						FDockSite.AdjustClientRect(ref R);
						W = R.Right - R.Left;
						H = R.Bottom - R.Top;

						// An auto-sizing site can report a zero extent, so the control's undocked
						// size is used instead.
						if (FDockSite.AutoSize)
						{
							if (W == 0)
								W = Control.UndockWidth;
							if (H == 0)
								H = Control.UndockHeight;
						}
						R = Types.Unit.Bounds(R.Left, R.Top, W, H);
						AdjustDockRect(Control, ref R);
						Control.BoundsRect = R;
						TDockZone NewZone;
						NewZone = new TDockZone(this);
						FTopZone.FChildZones = NewZone;
						NewZone.FParentZone = FTopZone;
						NewZone.FChildControl = Control;
					}
					else
					{
						// alNone and alClient give no side, so the new zone goes to the right.
						if ((InsertAt == TAlign.alNone) || (InsertAt == TAlign.alClient))
							InsertAt = TAlign.alRight;
						TDockZone OldZone;
						OldZone = FindControlZone(Control);
						// When a control is docked again, its old zone is removed first so it
						// never appears twice in the tree.
						if (OldZone != null)
							RemoveZone(OldZone);
						TDockZone DropZone = FindControlZone(DropCtl);
						TDockZone NewZone;
						// OrientArray maps the alignment to a split direction, and MakeLast says
						// whether the new zone goes after the drop zone.
						TDockOrientation NewOrientation = CommonDefinitions.OrientArray[(int)InsertAt];
						// With one child, the root takes the new split direction, and the child's
						// width and height become the root limit and the across extent in matching
						// order.
						if (FTopZone.ChildCount == 1)
						{
							FTopZone.FOrientation = NewOrientation;
							switch (NewOrientation)
							{
								case TDockOrientation.doHorizontal:
								{
									FTopZone.ZoneLimit = FTopZone.FChildZones.Width;
									FTopXYLimit = FTopZone.FChildZones.Height;
									break;
								}
								case TDockOrientation.doVertical:
								{
									FTopZone.ZoneLimit = FTopZone.FChildZones.Height;
									FTopXYLimit = FTopZone.FChildZones.Width;
									break;
								}
							}
						}
						NewZone = new TDockZone(this);
						NewZone.FChildControl = Control;
						TDockOrientation DropOrientation;
						if (DropZone != null)
							DropOrientation = DropZone.FParentZone.FOrientation;
						else
							DropOrientation = FTopZone.FOrientation;
						// A drop with no direction follows the drop target's split, so the new
						// zone becomes a plain sibling.
						if (NewOrientation == TDockOrientation.doNoOrient)
							NewOrientation = DropOrientation;
						if (NewOrientation == DropOrientation)
							InsertSibling(NewZone, DropZone, CommonDefinitions.MakeLast[(int)InsertAt]);
						else
							InsertNewParent(NewZone, DropZone, NewOrientation, CommonDefinitions.MakeLast[(int)InsertAt]);
					}
				FDockSite.Invalidate();
			}
		}

		void IDockManager.InsertControl(TControl Control, TAlign InsertAt, TControl DropCtl)
		{
			this.InsertControl(Control, InsertAt, DropCtl);
		}

		/// <summary>
		/// Reads the format that SaveToStream writes. It reads the version, then for the current
		/// version a relative-size byte and the root orientation byte. Next come the count and
		/// names of the hidden clients, then FTopXYLimit, then zone records (level, orientation,
		/// limit, control name) up to the end flag. The old tree is discarded first, and updates
		/// stay suspended until the end.
		/// </summary>
		protected internal virtual void LoadFromStream(TStream Stream)
		{
			LoadParams LParams;
			LParams.Stream = Stream;
			PruneZone(FTopZone);
			int Level = 0;
			int LastLevel;
			string ControlName;
			TControl M = null;
			int I;
			int Version = 0;
			int Children = 0;
			TDockZone NewZone;
			TDockZone ParentZone;
			// The stream's relative-size flag applies only while reading; the finally block
			// restores the tree's own setting.
			bool OldRelSetting = FRelativeSizes;
			BeginUpdate();
			try
			{
				LParams.Stream.Read(ref Version, 4);
				TDockOrientation TopOrient;
				// The old format carries no flag or orientation bytes, so its sizes are absolute
				// and the root orientation is unknown.
				if (Version == DockZoneOldVersion)
				{
					FRelativeSizes = false;
					TopOrient = TDockOrientation.doNoOrient;
				}
				else
					if (Version == FVersion)
					{
						byte RelVal = 0;
						LParams.Stream.Read(ref RelVal, 1);
						FRelativeSizes = RelVal != 0;
						LParams.Stream.Read(ref RelVal, 1);
						TopOrient = (TDockOrientation)RelVal;
					}
					else
						throw ExceptionHelper.CreateFmt(Elrevia.Delphi.System.Unit.TypeHandleToClass(typeof(Exception).TypeHandle),
							Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), Elrevia.Vcl.Consts.Unit.SDockZoneVersionConflict), new object[] { FVersion, Version });
				// Hidden clients are reloaded by name, kept hidden and docked here, so they exist
				// before the zone records name them.
				LParams.Stream.Read(ref Children, 4);
				for (I = 0; I < Children; I++)
				{
                    {
						ReadDockedControl(ref LParams, out ControlName);
						if (ControlName.Length != 0)
						{
							FDockSite.ReloadDockedControl(ControlName, ref M);
							if (M != null)
							{
								M.Visible = false;
								M.ManualDock(FDockSite, null, TAlign.alNone);
							}
						}
					}
				}
				// FTopXYLimit is stored against the monitor dimension chosen by the root
				// orientation.
				LParams.Stream.Read(ref FTopXYLimit, 4);
				if (FRelativeSizes)
					FTopXYLimit = ActualSize(FTopXYLimit, ReferenceFromOrient(TopOrient));
				LastLevel = 0;
				ParentZone = null;
				// Zones arrive in pre-order with their nesting level. Level 0 is the root. The
				// same level as the previous zone makes a sibling, a deeper level makes a child,
				// and a shallower level walks LastLevel - Level parents up from the previous zone
				// and appends after that ancestor. Example: levels 0, 1, 2, 1 make the third zone
				// a child of the second, and the fourth climbs one step and follows the second.
				for (; ; )
				{					
					LParams.Stream.Read(ref Level, 4);
					if (Level == Unit.TreeStreamEndFlag)
						break;					
					NewZone = new TDockZone(this);
					byte ZoneOrient = 0;
					LParams.Stream.Read(ref ZoneOrient, 1);
					NewZone.FOrientation = (TDockOrientation)ZoneOrient;
					LParams.Stream.Read(ref NewZone.FZoneLimit, 4);
					if (FRelativeSizes)
						NewZone.FZoneLimit = ActualSize(NewZone.FZoneLimit, ReferenceFromOrient(NewZone.FOrientation));
					ReadDockedControl(ref LParams, out ControlName);
					// A named zone whose control cannot be found is dropped. LastLevel and
					// ParentZone stay unchanged, so the next record attaches to the last zone that
					// was kept.
					if ((ControlName.Length != 0) && (!NewZone.SetControlName(ControlName)))
					{
						NewZone.Free();
					}
					else
					{
						if (Level == 0)
							FTopZone = NewZone;
						else
							if (Level == LastLevel)
							{
								// sibling
								if ((ParentZone.FPrevSibling != null) && (ParentZone.FChildControl == null))
								{
									TDockZone ChildZone;
									ChildZone = ParentZone;
									ParentZone = ParentZone.FPrevSibling;
									ChildZone.Free();
								}
								ParentZone.FNextSibling = NewZone;
								NewZone.FPrevSibling = ParentZone;
								NewZone.FParentZone = ParentZone.FParentZone;
							}
							else
								if (Level > LastLevel)
								{
									// child -- level must be LastLevel + 1
									ParentZone.FChildZones = NewZone;
									NewZone.FParentZone = ParentZone;
								}
								else
									if (Level < LastLevel)
									{
										TDockZone SiblingZone = ParentZone;
										for (int Depth = 1, LevelsUp = LastLevel - Level; Depth <= LevelsUp; Depth++)
											SiblingZone = SiblingZone.FParentZone;
										SiblingZone.FNextSibling = NewZone;
										NewZone.FPrevSibling = SiblingZone;
										NewZone.FParentZone = SiblingZone.FParentZone;
									}
						LastLevel = Level;
						ParentZone = NewZone;
					}
				}
			}
			finally
			{
				FRelativeSizes = OldRelSetting;
				// Leaves a valid, empty root even when reading failed or the stream held no zones.
				if (FTopZone == null)
					FTopZone = new TDockZone(this);
				EndUpdate();
			}
		}

		void IDockManager.LoadFromStream(TStream Stream)
		{
			this.LoadFromStream(Stream);
		}

		/// <summary>
		/// Left button only. A double-click on a grabber floats the control. A press on a splitter
		/// starts a size drag, and a press on a grabber focuses the control and may start a dock
		/// drag.
		/// </summary>
		protected internal virtual void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y, ref bool Handled)
		{
			if (Button == TMouseButton.mbLeft)
			{
				TDockZone M;
				int HitTest;
				// The first click of the pair may have begun a drag, so it is cancelled before the
				// control is undocked by ManualDock with no target site.
				if ((Shift & TShiftState.ssDouble) != 0)
				{
					M = InternalHitTest(Types.Unit.Point(X, Y), out HitTest);
					if ((M != null) && (M.FChildControl != null))
						if (HitTest == HTCAPTION)
						{
							Unit.CancelDrag();
							M.FChildControl.ManualDock(null, null, TAlign.alTop);
						}
				}
				else
				{
					M = InternalHitTest(Types.Unit.Point(X, Y), out HitTest);
					if (M != null)
					{
						if (HitTest == HTDOCKSPLITTER)
							SplitterMouseDown(M, Types.Unit.Point(X, Y));
						else
							if (HitTest == HTCAPTION)
							{
								tagMSG Msg;
								// Focus is set only when no double-click is waiting, so that the
								// double-click can still float the control.
								if (Windows.Unit.PeekMessage(out Msg, FDockSite.Handle, WM_LBUTTONDBLCLK, WM_LBUTTONDBLCLK, PM_NOREMOVE) == 0)
									if (M.FChildControl is TWinControl)
										(M.FChildControl as TWinControl).SetFocus();
								if ((M.FChildControl.DragKind == TDragKind.dkDock) && (M.FChildControl.DragMode == TDragMode.dmAutomatic))
									M.FChildControl.BeginDrag(false, -1);
								// Marks the grabber press as handled, so WndProc does not also
								// pass it to the old window procedure.
								Handled = true;
							}
					}
				}
			}
		}

		/// <summary>
		/// During a drag: erase the old bar, move to the pointer, clamp the position, then draw the
		/// bar again.
		/// </summary>
		protected internal virtual void MouseMove(TShiftState Shift, int X, int Y, ref bool Handled)
		{
			if (FSizingZone != null)
			{
				DrawSizeSplitter();
				FSizePos = Types.Unit.Point(X, Y);
				AdjustSizingPos(this);
				DrawSizeSplitter();
			}
		}

		/// <summary>
		/// A left release ends a splitter drag if one is active. Otherwise, on a close button it
		/// closes a form or hides any other control.
		/// </summary>
		protected internal virtual void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y, ref bool Handled)
		{
			if (Button == TMouseButton.mbLeft)
			{
				if (FSizingZone == null)
				{
					TDockZone M;
					int HitTest;
					M = InternalHitTest(Types.Unit.Point(X, Y), out HitTest);
					if ((M != null) && (HitTest == HTCLOSE))
						if (M.FChildControl is TCustomForm)
							(M.FChildControl as TCustomForm).Close();
						else
							M.FChildControl.Visible = false;
				}
				else
					SplitterMouseUp();
			}
		}

		/// <summary>
		/// For sites aligned alTop or alBottom, the close button sits at the top-left with a
		/// vertical gripper below it; otherwise the button sits at the top-right with a horizontal
		/// gripper to its left. Without themes, the gripper is two raised lines.
		/// </summary>
		protected internal virtual void PaintDockFrame(TCanvas Canvas, TControl Control, [In] TRect ARect)
		{
			PDStruct PD;
			PD.Canvas = Canvas;
			TAlign SiteAlign;
			SiteAlign = FDockSite.Align;
			if ((SiteAlign >= TAlign.alTop) && (SiteAlign < TAlign.alLeft))
			{
				PaintButton(ref PD, this, ARect.Left + 1, ARect.Top + 1);
				if (Themes.Unit.ThemeServices().ThemesEnabled)
					PanelGripper(ref PD, TThemedRebar.trGripperVert, ARect.Left + 1, ARect.Top + FGrabberSize + 1,
						ARect.Left + 10, ARect.Bottom - 2);
				else
				{
					DrawGripper(ref PD, ARect.Left + 3, ARect.Top + FGrabberSize + 1, ARect.Left + 5, ARect.Bottom - 2);
					DrawGripper(ref PD, ARect.Left + 6, ARect.Top + FGrabberSize + 1, ARect.Left + 8, ARect.Bottom - 2);
				}
			}
			else
			{
				PaintButton(ref PD, this, ARect.Right - FGrabberSize + 1, ARect.Top + 1);
				if (Themes.Unit.ThemeServices().ThemesEnabled)
					PanelGripper(ref PD, TThemedRebar.trGripper, ARect.Left + 2, ARect.Top + 1, ARect.Right - FGrabberSize - 2,
						ARect.Top + 10);
				else
				{
					DrawGripper(ref PD, ARect.Left + 2, ARect.Top + 3, ARect.Right - FGrabberSize - 2, ARect.Top + 5);
					DrawGripper(ref PD, ARect.Left + 2, ARect.Top + 6, ARect.Right - FGrabberSize - 2, ARect.Top + 8);
				}
			}
		}

		/// <summary>
		/// Computes the preview rect for a pending drop in screen coordinates. With no usable drop
		/// target, or fewer than two visible clients, the whole site is used, halved toward
		/// DropAlign when some client is already shown. For a site 400 wide, alRight gives a rect
		/// starting at x 200.
		/// </summary>
		protected internal virtual void PositionDockRect(TControl Client, TControl DropCtl, TAlign DropAlign, ref TRect DockRect)
		{
			int VisDockCount = FDockSite.VisibleDockClientCount;
			if ((DropCtl == null) || (DropCtl.DockOrientation == TDockOrientation.doNoOrient) || (VisDockCount < 2))
			{
				DockRect = Types.Unit.Rect(0, 0, FDockSite.ClientWidth, FDockSite.ClientHeight);
				if (VisDockCount > 0)
					switch (DropAlign)
					{
						case TAlign.alLeft:
							DockRect.Right = DockRect.Right / 2;
							break;
						case TAlign.alRight:
							DockRect.Left = DockRect.Right / 2;
							break;
						case TAlign.alTop:
							DockRect.Bottom = DockRect.Bottom / 2;
							break;
						case TAlign.alBottom:
							DockRect.Top = DockRect.Bottom / 2;
							break;
					}
			}
			else
			{
				int l;
				int t;
				int w;
				int h;
				l = DropCtl.Left;
				t = DropCtl.Top;
				w = DropCtl.Width;
				h = DropCtl.Height;
				// Left and right drops halve the target's width, top and bottom drops halve its
				// height, and bottom and right drops move into the far half. A target at (0,0)
				// that is 200 by 100 with alBottom gives (0,50) sized 200 by 50.
				if ((DropAlign >= TAlign.alLeft) && (DropAlign < TAlign.alClient))
				{
					w = DropCtl.Width / 2;
				}
				else
					if ((DropAlign >= TAlign.alTop) && (DropAlign < TAlign.alRight))
						h = DropCtl.Height / 2;
				if (DropAlign == TAlign.alBottom)
					t += h;
				else
					if (DropAlign == TAlign.alRight)
						l += w;
				DockRect = Types.Unit.Bounds(l, t, w, h);
			}
			// Maps the two corner points from site coordinates to the desktop, that is, to screen
			// coordinates.
			Windows.Unit.MapWindowPoints(FDockSite.Handle, 0, ref DockRect, 2);
		}

		void IDockManager.PositionDockRect(TControl Client, TControl DropCtl, TAlign DropAlign, ref TRect DockRect)
		{
			this.PositionDockRect(Client, DropCtl, DropAlign, ref DockRect);
		}

		/// <summary>
		/// Reference dimension for relative sizes: the primary monitor's width for horizontal zones
		/// and its height otherwise.
		/// </summary>
		protected internal virtual int ReferenceFromOrient([In] TDockOrientation Orient)
		{
			if (Orient == TDockOrientation.doHorizontal)
				return Forms.Unit.Screen.PrimaryMonitor.Width;
			else
				return Forms.Unit.Screen.PrimaryMonitor.Height;
		}

		/// <summary>
		/// A control in the replacement zone only leaves that zone empty so another control can
		/// take it. Any other control's zone is removed and the tree collapses around it.
		/// </summary>
		protected internal virtual void RemoveControl(TControl Control)
		{
			TDockZone Zone;
			Zone = FindControlZone(Control);
			if (Zone != null)
			{
				if (Equals(Zone, FReplacementZone))
					Zone.FChildControl = null;
				else
					RemoveZone(Zone);
				Control.DockOrientation = TDockOrientation.doNoOrient;
				FDockSite.Invalidate();
			}
		}

		void IDockManager.RemoveControl(TControl Control)
		{
			this.RemoveControl(Control);
		}

		/// <summary>
		/// Writes the version, the relative-size flag and root orientation bytes, then the hidden
		/// client names with their count, then FTopXYLimit, then the zone records from
		/// StoreDockZone, and finally the end flag.
		/// </summary>
		protected internal virtual void SaveToStream(TStream Stream)
		{
			SaveParams Params;
			Params.Stream = Stream;
			Params.Stream.Write(FVersion, 4);
			int I;
			TControl M;
			int Hidden;
			int Children;
			byte[] RelVal = new byte[1];
			RelVal[0] = (byte)(FRelativeSizes ? 1 : 0);
			Params.Stream.Write(RelVal, 1);
			RelVal[0] = (byte)FTopZone.FOrientation;
			Params.Stream.Write(RelVal, 1);
			TStringList HiddenList;
			HiddenList = new TStringList();
			try
			{
				// Collects hidden dock clients that have names; unnamed ones could not be found
				// again on load, so they are left out.
				for (I = 0, Hidden = FDockSite.DockClientCount - 1; I <= Hidden; I++)
				{
					M = FDockSite[I];
					if ((!M.Visible) && (!string.IsNullOrEmpty(M.Name)))
						HiddenList.Add(M.Name);
				}
				Hidden = HiddenList.Count;
				Params.Stream.Write(Hidden, 4);
				for (I = 0, Children = (Hidden) - 1; I <= Children; I++)
					StoreHiddenControl(ref Params, HiddenList.get_Strings(I));
			}
			finally
			{
				HiddenList.Free();
			}
			// The across extent is stored against the monitor dimension for the root orientation,
			// the same one LoadFromStream uses.
			int SaveLimit;
			if (FRelativeSizes)
				SaveLimit = RelativeSize(FTopXYLimit, ReferenceFromOrient(FTopZone.FOrientation));
			else
				SaveLimit = FTopXYLimit;
			Params.Stream.Write(SaveLimit, 4);
			StoreDockZone(ref Params, this, FTopZone, 0);
			Params.Stream.Write(Unit.TreeStreamEndFlag, 4);
		}

		void IDockManager.SaveToStream(TStream Stream)
		{
			this.SaveToStream(Stream);
		}

		/// <summary>
		/// Reserves the control's current zone so the next insert reuses it. A control with no zone
		/// clears the reservation.
		/// </summary>
		protected internal void SetReplacingControl(TControl Control)
		{
			FReplacementZone = FindControlZone(Control);
		}

		void IDockManager.SetReplacingControl(TControl Control)
		{
			this.SetReplacingControl(Control);
		}

		/// <summary>
		/// Over a splitter the hint is cleared. Over a grabber or close button it becomes the
		/// control's caption, and the hint area is the control's frame rect, built the same way as
		/// in AdjustFrameRect except that the bottom is always moved.
		/// </summary>
		protected internal virtual void ShowHint(TPoint CursorPos, ref TRect CursorRect, ref string HintStr)
		{
			TControl M;
			int HitFlag;
			M = HitTest(CursorPos, out HitFlag);
			if (HitFlag == HTDOCKSPLITTER)
				HintStr = "";
			else
				if (M != null)
					if ((HitFlag == HTCAPTION) || (HitFlag == HTCLOSE))
					{
						TRect R;
						R = M.BoundsRect;
						AdjustDockRect(M, ref R);
						R.Left = R.Left - 2 * (R.Left - M.Left);
						R.Top = R.Top - 2 * (R.Top - M.Top);
						R.Right = R.Right - 2 * (M.Width - (R.Right - R.Left));
						R.Bottom = R.Bottom - 2 * (M.Height - (R.Bottom - R.Top));
						HintStr = M.Caption;
						CursorRect = R;
					}
		}

		/// <summary>
		/// Rescales the root to the site's adjusted client area. Nothing happens while the site is
		/// loading, when there is no tree or no visible client, or when the area is unchanged and
		/// Force is false.
		/// </summary>
		protected internal virtual void ResetBounds(bool Force)
		{
			if ((TComponentHelper.get_ComponentState(FDockSite) & TComponentState.csLoading) == 0)
				if (FTopZone != null)
					if (FDockSite.VisibleDockClientCount > 0)
					{
						TRect R = FDockSite.ClientRect;
						FDockSite.AdjustClientRect(ref R);
						if ((Force) || (!Types.Unit.EqualRect(R, FOldRect)))
						{
							FOldRect = R;
							// A horizontal root measures its limit along the width and its across
							// extent along the height; a vertical root is the reverse.
							switch (FTopZone.FOrientation)
							{
								case TDockOrientation.doHorizontal:
								{
									FTopZone.ZoneLimit = R.Right - R.Left;
									FTopXYLimit = R.Bottom - R.Top;
									break;
								}
								case TDockOrientation.doVertical:
								{
									FTopZone.ZoneLimit = R.Bottom - R.Top;
									FTopXYLimit = R.Right - R.Left;
									break;
								}
							}
							// Fits the last zones to the new edges, then moves the controls unless
							// updates are suspended.
							if (FDockSite.DockClientCount > 0)
							{
								this.SetNewBounds(null);
								if (FUpdateCount == 0)
									this.ForEachAt(null, new TForEachZoneProc(UpdateZone));
							}
						}
					}
		}

		void IDockManager.ResetBounds(bool Force)
		{
			this.ResetBounds(Force);
		}

		/// <summary>
		/// Repositions every zone, unless updates are suspended or nothing is docked.
		/// </summary>
		protected internal void UpdateAll()
		{
			if ((FUpdateCount == 0) && (FDockSite.DockClientCount > 0))
				ForEachAt(null, new TForEachZoneProc(UpdateZone));
		}

		/// <summary>
		/// Routes the site's messages. Mouse messages go to the mouse methods, with double-clicks
		/// flagged by ssDouble. WM_SETCURSOR shows a sizing cursor over splitters, CM_HINTSHOW
		/// fills dock hints, and visibility notifications update zones. Anything not marked handled
		/// goes on to the original window procedure.
		/// </summary>
		protected internal virtual void WndProc(ref TMessage Message)
		{
			TWMMouse MouseMsg;
			bool Handled = false;
			switch (Message.Msg)
			{
				case (WM_MOUSEMOVE):
				{
					MouseMsg = new TWMMouse(Message);
					MouseMove(Forms.Unit.KeysToShiftState((ushort)MouseMsg.Keys), MouseMsg.XPos, MouseMsg.YPos, ref Handled);
					break;
				}
				case (WM_LBUTTONDOWN):
				{
					MouseMsg = new TWMMouse(Message);
					MouseDown(TMouseButton.mbLeft, Forms.Unit.KeysToShiftState((ushort)MouseMsg.Keys), MouseMsg.XPos, MouseMsg.YPos, ref Handled);
					break;
				}
				case (WM_RBUTTONDOWN):
				{
					MouseMsg = new TWMMouse(Message);
					MouseDown(TMouseButton.mbRight, Forms.Unit.KeysToShiftState((ushort)MouseMsg.Keys), MouseMsg.XPos, MouseMsg.YPos, ref Handled);
					break;
				}
				case (WM_LBUTTONDBLCLK):
				{
					MouseMsg = new TWMMouse(Message);
					MouseDown(TMouseButton.mbLeft, Forms.Unit.KeysToShiftState((ushort)MouseMsg.Keys) | TShiftState.ssDouble, MouseMsg.XPos, MouseMsg.YPos, ref Handled);
					break;
				}
				case (WM_RBUTTONDBLCLK):
				{
					MouseMsg = new TWMMouse(Message);
					MouseDown(TMouseButton.mbRight, Forms.Unit.KeysToShiftState((ushort)MouseMsg.Keys) | TShiftState.ssDouble, MouseMsg.XPos, MouseMsg.YPos, ref Handled);
					break;
				}
				case (WM_LBUTTONUP):
				{
					MouseMsg = new TWMMouse(Message);
					MouseUp(TMouseButton.mbLeft, Forms.Unit.KeysToShiftState((ushort)MouseMsg.Keys), MouseMsg.XPos, MouseMsg.YPos, ref Handled);
					break;
				}
				case (WM_RBUTTONUP):
				{
					MouseMsg = new TWMMouse(Message);
					MouseUp(TMouseButton.mbRight, Forms.Unit.KeysToShiftState((ushort)MouseMsg.Keys), MouseMsg.XPos, MouseMsg.YPos, ref Handled);
					break;
				}
				case (WM_SETCURSOR):
				{
					TPoint Pos;
					Windows.Unit.GetCursorPos(out Pos);
					Pos = FDockSite.ScreenToClient(Pos);
					TWMSetCursor CMsg = new TWMSetCursor(Message);
					// Only a client-area cursor request for the site itself is considered. The
					// cursor for the splitter's parent orientation is set, and the result 1 stops
					// further cursor processing.
					if ((CMsg.HitTest == HTCLIENT) && (CMsg.CursorWnd == FDockSite.Handle))
						if (FDockSite.VisibleDockClientCount > 0)
						{
							int T;
							TDockZone Z;
							Z = InternalHitTest(Pos, out T);
							if ((Z != null) && (T == HTDOCKSPLITTER))
							{
								Windows.Unit.SetCursor(Forms.Unit.Screen.get_Cursors((short)(Unit.SizeCursors[(int)(Z.FParentZone.FOrientation)])));
								Message.Result = 1;
								Handled = true;
							}
						}
					break;
				}
				case (CM_HINTSHOW):
				{
					THintInfo HintInfo;
					string HintStr;
					TCMHintInfo HintMsg;
					TRect CursorRect;
					HintMsg = new TCMHintInfo(Message);
					// The original procedure runs first. Dock hints are filled in only when it
					// left the result at 0, and the message is marked handled so it is not passed
					// on a second time.
					if (FOldWndProc != null)
						FOldWndProc(ref Message);
					if (Message.Result == 0)
					{
						HintInfo = HintMsg.HintInfo;
						CursorRect = HintInfo.CursorRect;
						HintStr = HintInfo.HintStr;
						ShowHint(HintMsg.HintInfo.CursorPos, ref CursorRect, ref HintStr);
						HintInfo.CursorRect = CursorRect;
						HintInfo.HintStr = HintStr;
						HintMsg.HintInfo = HintInfo;
					}
					Handled = true;
					break;
				}
				case (CM_DOCKNOTIFICATION):
				{
					TCMDockNotification DockingMsg;
					DockingMsg = new TCMDockNotification(Message);
					// Only visibility changes of docked clients are acted on; WParam non-zero
					// means the client became visible.
					if (DockingMsg.NotifyRec.ClientMsg == CM_VISIBLECHANGED)
						ControlVisibilityChanged(DockingMsg.Client, DockingMsg.NotifyRec.MsgWParam != 0);
					break;
				}
			}
			if ((!Handled) && (FOldWndProc != null))
				FOldWndProc(ref Message);
		}

		/// <summary>
		/// Tests for a grabber strip at the zone's top or left edge. Within it, a point near the
		/// close-button end of the control gets HTCLOSE and any other point gets HTCAPTION.
		/// </summary>
		protected internal virtual bool ZoneCaptionHitTest([In] TDockZone Zone, [In] TPoint MousePos, ref int HTFlag)
		{
			int ZoneLeft;
			int ZoneTop;
			bool Result = false;
			ZoneTop = Zone.Top;
			ZoneLeft = Zone.Left;
			if (FGrabbersOnTop)
			{
				if ((MousePos.Y >= ZoneTop) && (MousePos.Y <= ZoneTop + FGrabberSize) && (MousePos.X >= ZoneLeft) && (MousePos.X <= ZoneLeft + Zone.Width))
				{
					Result = true;
					TControl M;
					M = Zone.FChildControl;
					// The close button takes the last 15 pixels of the control's width: for a
					// control at x 0 and 100 wide, x above 85 gives HTCLOSE.
					if (MousePos.X > (M.Left + M.Width - 15))
						HTFlag = HTCLOSE;
					else
						HTFlag = HTCAPTION;
				}
			}
			else
				if ((MousePos.X >= ZoneLeft) && (MousePos.X <= ZoneLeft + FGrabberSize) && (MousePos.Y >= ZoneTop) && (MousePos.Y <= ZoneTop + Zone.Height))
				{
					Result = true;
					// With side grabbers, the close button is in the top 15 pixels of the control.
					if (MousePos.Y < (Zone.FChildControl.Top + 15))
						HTFlag = HTCLOSE;
					else
						HTFlag = HTCAPTION;
				}
			return Result;
		}

		#endregion

		#region Properties
		
		protected internal TWinControl DockSite
		{
			get { return FDockSite; }
			set { FDockSite = value; }
		}

		protected internal bool RelativeSizes
		{
			get { return FRelativeSizes; }
			set { FRelativeSizes = value; }
		}

		protected internal TDockZone TopZone
		{
			get { return FTopZone; }
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Builds an empty root, the pattern brush for splitter drawing and a zone for each control
		/// already on the site. It then hooks the site's window procedure, except at design time.
		/// </summary>
		public TDockTree(TWinControl DockSite)
		{
			FBorderWidth = 4;
			FDockSite = DockSite;
			FVersion = DockZoneVersion;
			// Grabbers go on top unless the site is aligned top or bottom, where side grabbers
			// keep the dock bar thin.
			FGrabberSize = 12; // 2 height on border + 10 height of grabber

			FGrabbersOnTop = (DockSite.Align != TAlign.alTop) && (DockSite.Align != TAlign.alBottom);

			FTopZone = new TDockZone(this);
			FBrush = new TBrush();
			FBrush.Bitmap = Graphics.Unit.AllocPatternBitmap(Graphics.Unit.clBlack, Graphics.Unit.clWhite);
			// The existing controls are inserted in a batch, and positioning runs once in
			// EndUpdate.
			BeginUpdate();
			try
			{
				int I;
				for (I = 0; I <= DockSite.ControlCount - 1; I++)
				{
					InsertControl(DockSite.get_Controls(I), TAlign.alLeft, null);
				}
				FTopZone.ResetChildren();
			}
			finally
			{
				EndUpdate();
			}
			if ((TComponentHelper.get_ComponentState(DockSite) & TComponentState.csDesigning) == 0)
			{
				FOldWndProc = FDockSite.get_WindowProc();
				FDockSite.set_WindowProc(new TWndMethod(this.WindowProc));
			}
		}

		#endregion

		#region Destructor

		/// <summary>
		/// Restores the site's window procedure, frees the zone tree and the brush, and marks the
		/// object so that repeated calls do nothing.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				if (FOldWndProc != null)
				{
					FDockSite.set_WindowProc(FOldWndProc);
					FOldWndProc = null;
				}
				PruneZone(FTopZone);
				FBrush?.Free();
				Disposed_ = true;
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Paints the grabber frame for each visible control on the site whose host dock site is
		/// this site, onto the given DC. The canvas is locked while it borrows the handle.
		/// </summary>
		public virtual void PaintSite([HDC]
                                      uint DC)
		{
			TControl M;
			int I;
			TControlCanvas Canvas = new TControlCanvas();
			try
			{
				Canvas.Control = FDockSite;
				Canvas.Lock();
				try
				{
					Canvas.Handle = DC;
					try
					{
						for (I = 0; I <= FDockSite.ControlCount - 1; ++I)
						{
							M = FDockSite.get_Controls(I);
							if (M.Visible && Equals(M.HostDockSite, FDockSite))
							{
								TRect R = M.BoundsRect;
								AdjustDockRect(M, ref R);
								AdjustFrameRect(M, ref R);
								PaintDockFrame(Canvas, M, R);
							}
						}
					}
					finally
					{
						// Detaches the caller's DC before the canvas is unlocked and freed, so the
						// canvas does not keep the handle.
						Canvas.Handle = 0;
					}
				}
				finally
				{
					Canvas.Unlock();
				}
			}
			finally
			{
				Canvas.Free();
			}
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return:
             TAliasType(typeof (TClass))]
		public TMetaClass ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		/// <summary>
		///   Class name access
		/// </summary>
		public static string ClassName(MetaTDockTree Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		/// <summary>
		///   Is class name
		/// </summary>
		public static bool ClassNameIs(MetaTDockTree Self, [In]string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTDockTree : TMetaClass
		{
			public static MetaTDockTree Create = new MetaTDockTree();

			public MetaTDockTree()
			{
				FInstanceTypeHandle = typeof(TDockTree).TypeHandle;
			}

			static MetaTDockTree()
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TDockTree).TypeHandle);
			}

			public virtual object Create_(TWinControl DockSite)
			{
				return new TDockTree(DockSite);
			}
		}

		/// <summary>
		/// Runs Unit's static initialisation before the class is used, so members it reads from
		/// Unit, such as TreeStreamEndFlag and SizeCursors, are set.
		/// </summary>
		static TDockTree()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		[return:
             TAliasType(typeof (TClass))]
		public static TMetaClass ClassParent(MetaTDockTree Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		/// <summary>
		///   Retrieves class Metadata
		/// </summary>
		public static Type ClassInfo(MetaTDockTree Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		/// <summary>
		///   Checks class hierarchy
		/// </summary>
		public static bool InheritsFrom(MetaTDockTree Self, TMetaClass AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		/// <summary>
		///   Reflection based method reference
		/// </summary>
		public static MemberInfo MethodAddress(MetaTDockTree Self, [In]string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		/// <summary>
		///   Reflection based method name retrieval
		/// </summary>
		public static string MethodName(MetaTDockTree Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
		#endregion

		#region Private methods

		
		/// <summary>
		/// Recursive search that tries the following siblings before the children and stops as soon
		/// as CtlZone is set.
		/// </summary>
		static void FindControl([In] ref CtlSearchStruct A, TDockZone StartZone)
		{
			if (Equals(StartZone.FChildControl, A.Control))
				A.CtlZone = StartZone;
			else
			{
				if ((A.CtlZone == null) && (StartZone.FNextSibling != null))
					FindControl(ref A, StartZone.FNextSibling);
				if ((A.CtlZone == null) && (StartZone.FChildZones != null))
					FindControl(ref A, StartZone.FChildZones);
			}
		}

		/// <summary>
		/// Pre-order walk: the zone, then its following siblings, then its children.
		/// </summary>
		private static void ForEach([In] ref ForEachAtStruct A, TDockZone Zone)
		{
			A.Proc(Zone);
			if (Zone.FNextSibling != null)
				ForEach(ref A, Zone.FNextSibling);
			if (Zone.FChildZones != null)
				ForEach(ref A, Zone.FChildZones);
		}

		/// <summary>
		/// Looks for a splitter band, the FBorderWidth pixels ending at ZoneLimit along the
		/// parent's direction, then for a grabber, across visible zones. With limit 200 and border
		/// 4, a coordinate from 196 to 200 gives HTDOCKSPLITTER. The search moves to the next
		/// visible sibling, then to the first visible child, until a zone matches.
		/// </summary>
		private static void GetZoneClientAt([In] ref int HTFlag,[In] TDockTree Self,[In] ref HTAStruct A, TDockZone Zone)
		{
			if ((Zone.FParentZone.FOrientation == TDockOrientation.doHorizontal) && (A.MousePos.Y <= Zone.ZoneLimit) && (A.MousePos.Y >= Zone.ZoneLimit - Self.FBorderWidth))
			{
				HTFlag = HTDOCKSPLITTER;
				A.ResultZone = Zone;
			}
			else
				if ((Zone.FParentZone.FOrientation == TDockOrientation.doVertical) && (A.MousePos.X <= Zone.ZoneLimit) && (A.MousePos.X >= Zone.ZoneLimit - Self.FBorderWidth))
				{
					HTFlag = HTDOCKSPLITTER;
					A.ResultZone = Zone;
				}
				else
					if ((Zone.FChildControl != null) && (Self.ZoneCaptionHitTest(Zone, A.MousePos, ref HTFlag)))
						A.ResultZone = Zone;
			if ((A.ResultZone == null) && (Zone.NextVisible() != null))
				GetZoneClientAt(ref HTFlag, Self, ref A, Zone.NextVisible());
			if ((A.ResultZone == null) && (Zone.FirstVisibleChild() != null))
				GetZoneClientAt(ref HTFlag, Self, ref A, Zone.FirstVisibleChild());
		}

		/// <summary>
		/// Reads a 4-byte length and then that many name bytes. A length of zero or less gives an
		/// empty name.
		/// </summary>
		private static void ReadDockedControl([In] ref LoadParams A, out string ControlName)
		{
			ControlName = "";
			int NameLength = 0;
			A.Stream.Read(ref NameLength, 4);
			if (NameLength > 0)
			{
				byte[] CtlName = new byte[NameLength];
				A.Stream.Read(ref CtlName, NameLength);
				ControlName = Elrevia.Delphi.System.Unit.StringOf(CtlName);
			}
		}

		/// <summary>
		/// Draws a close button of FGrabberSize - 2 pixels square at the given corner, themed when
		/// themes are on and as a classic caption button otherwise.
		/// </summary>
		private static void PaintButton([In] ref PDStruct PD, [In] TDockTree Self, int Left, int Top)
		{
			TRect R = Types.Unit.Rect(Left, Top, Left + Self.FGrabberSize - 2, Top + Self.FGrabberSize - 2);
			if (Themes.Unit.ThemeServices().ThemesEnabled)
			{
				TThemedElementDetails D;
				D = Themes.Unit.ThemeServices().GetElementDetails(TThemedWindow.twCloseButtonNormal);
				Themes.Unit.ThemeServices().DrawElement(PD.Canvas.Handle, D, R);
			}
			else
				Windows.Unit.DrawFrameControl(PD.Canvas.Handle, ref R, DFC_CAPTION, DFCS_CAPTIONCLOSE);
		}

		/// <summary>
		/// Draws a raised line: highlight along the top and left, shadow along the bottom and
		/// right.
		/// </summary>
		private static void DrawGripper([In] ref PDStruct PD, int Left, int Top, int Right, int Bottom)
		{
			PD.Canvas.Pen.Color = Graphics.Unit.clBtnHighlight;
			PD.Canvas.MoveTo(Right, Top);
			PD.Canvas.LineTo(Left, Top);
			PD.Canvas.LineTo(Left, Bottom);
			PD.Canvas.Pen.Color = Graphics.Unit.clBtnShadow;
			PD.Canvas.LineTo(Right, Bottom);
			PD.Canvas.LineTo(Right, Top - 1);
		}

		private static void PanelGripper([In] ref PDStruct PD, [In] TThemedRebar GripperType, [In] int Left, [In] int Top, [In] int Right, [In] int Bottom)
		{
			TRect R = Types.Unit.Rect(Left, Top, Right, Bottom);
			{
				TThemedElementDetails D;
				D = Themes.Unit.ThemeServices().GetElementDetails(GripperType);
				Themes.Unit.ThemeServices().DrawElement(PD.Canvas.Handle, D, R);
			}
		}

		/// <summary>
		/// Frees the whole list of zones from Zone onward, with each subtree freed before the zone
		/// that holds it.
		/// </summary>
		private static void FreeChildZone(TDockZone Zone)
		{
			if (Zone.FNextSibling != null)
				FreeChildZone(Zone.FNextSibling);
			if (Zone.FChildZones != null)
				FreeChildZone(Zone.FChildZones);
			Zone.Free();
		}

		/// <summary>
		/// Writes a 4-byte length and then the name bytes, the layout that ReadDockedControl reads
		/// back.
		/// </summary>
		private static void StoreHiddenControl([In] ref SaveParams A, string ControlName)
		{
			int NameLength;
			byte[] CtlName = Elrevia.Delphi.System.Unit.BytesOf(ControlName);
			NameLength = CtlName != null ? CtlName.Length : 0;
			A.Stream.Write(NameLength, 4);
			if (NameLength > 0)
				A.Stream.Write(CtlName, NameLength);
		}

		
		/// <summary>
		/// Writes a record for the root and for each zone that has children or a control. Empty
		/// leaves are skipped, but the walk still continues into their siblings. Children follow
		/// their parent at Level + 1 before its later siblings, giving the pre-order that
		/// LoadFromStream rebuilds from levels.
		/// </summary>
		private static void StoreDockZone([In] ref SaveParams A, [In] TDockTree Self, TDockZone Zone, int Level)
		{
			if ((Equals(Zone, Self.FTopZone)) || (Zone.FChildZones != null) || (Zone.FChildControl != null))
			{
				A.Stream.Write(Level, 4);
				A.Stream.Write((byte)Zone.FOrientation, 1);
				int OutLimit;
				if (Self.FRelativeSizes)
					OutLimit = Self.RelativeSize(Zone.FZoneLimit, Self.ReferenceFromOrient(Zone.FOrientation));
				else
					OutLimit = Zone.FZoneLimit;
				A.Stream.Write(OutLimit, 4);
				StoreHiddenControl(ref A, Zone.GetControlName());
			}
			if (Zone.FChildZones != null)
				StoreDockZone(ref A, Self, Zone.FChildZones, Level + 1);
			if (Zone.FNextSibling != null)
				StoreDockZone(ref A, Self, Zone.FNextSibling, Level);
		}
		
		/// <summary>
		/// The last visible zone at each level is stretched to the edge of its parent: FTopXYLimit
		/// for a top-level child, and the grandparent's limit deeper down. The walk then recurses
		/// into visible children and following siblings.
		/// </summary>
		private static void SizeZone([In] TDockTree Self, TDockZone Zone)
		{
			if (Zone != null)
			{
				if ((Zone.NextVisible() == null) && (!Equals(Zone,Self.FTopZone)) && (Zone.Visible))
				{
					if (Equals(Zone.FParentZone,Self.FTopZone))
					{
						Zone.ZoneLimit = Self.FTopXYLimit;
					}
					else
					{
						Zone.ZoneLimit = Zone.FParentZone.FParentZone.ZoneLimit;
					}
				}

                if (Zone.FirstVisibleChild() != null)
                    SizeZone(Self, Zone.FirstVisibleChild());
				if (Zone.NextVisible() != null)
					SizeZone(Self, Zone.NextVisible());
			}
		}

		
		/// <summary>
		/// Lowers LimitResult to the smallest limit above AZone's among zones split the same way
		/// whose control is absent or visible, searching the list from Zone with all its subtrees.
		/// </summary>
		private static void GetZoneLimit([In] ref ZoneLimitStruct A, TDockZone Zone)
		{
			if ((!Equals(Zone, A.AZone)) && (Zone.FParentZone.FOrientation == A.AZone.FParentZone.FOrientation))
				if (Zone.ZoneLimit > A.AZone.ZoneLimit)
					if ((Zone.FChildControl == null) || ((Zone.FChildControl != null) && (Zone.FChildControl.Visible)))
						A.LimitResult = Math.Unit.Min(A.LimitResult, Zone.ZoneLimit);
			if (Zone.FNextSibling != null)
				GetZoneLimit(ref A, Zone.FNextSibling);
			if (Zone.FChildZones != null)
				GetZoneLimit(ref A, Zone.FChildZones);
		}

		/// <summary>
		/// Chooses the side on which a newly shown client docks next to DropCtl, defaulting to
		/// alRight. Client (0,0,200,50) against drop (0,0,200,100) starts no lower, ends higher and
		/// reaches as far right, so it gives alTop. A client starting at or below the drop's
		/// vertical midpoint gives alBottom.
		/// </summary>
		private static TAlign MakeDropChildBehavior(TControl Client, TControl DropCtl)
		{
			TRect ClientRect;
			TRect DropRect;
			TAlign Result = TAlign.alRight;
			if (DropCtl != null)
			{
				ClientRect = Client.BoundsRect;
				DropRect = DropCtl.BoundsRect;
				if ((ClientRect.Top <= DropRect.Top) && (ClientRect.Bottom < DropRect.Bottom) && (ClientRect.Right >= DropRect.Right))
					Result = TAlign.alTop;
				else
					if ((ClientRect.Left <= DropRect.Left) && (ClientRect.Right < DropRect.Right) && (ClientRect.Bottom >= DropRect.Bottom))
						Result = TAlign.alLeft;
					else
						if (ClientRect.Top >= (DropRect.Top + DropRect.Bottom) / 2)
							Result = TAlign.alBottom;
			}
			return Result;
		}

		/// <summary>
		/// Saves the zone's extent for a later ShowZone, for example limit 300 minus begin 100
		/// gives FOldSize 200. It also hides a parent left without visible children, and hands the
		/// space to the previous visible sibling before repositioning.
		/// </summary>
		private static void HideZone([In] TDockTree Self, [In] TDockZone Zone)
		{
			if (Unit.IsOrientationSet(Zone))
				Zone.FOldSize = Zone.FZoneLimit - Zone.LimitBegin;
			else
				Zone.FOldSize = 0;
			if ((Zone.FParentZone != null) && (!Zone.FParentZone.Visible))
				HideZone(Self, Zone.FParentZone);
			if (Zone.PrevVisible() != null)
				Zone.PrevVisible().ExpandZoneLimit(Zone.FZoneLimit);
			Self.ForEachAt(Zone.FParentZone, new TForEachZoneProc(Self.UpdateZone));
		}

		/// <summary>
		/// Shows the parent first when this zone is its only visible child. It then takes FOldSize
		/// from the previous visible sibling, or else from the next one, provided the donor keeps
		/// at least MinSize, which is 12 + 4 + 14 = 30 with the default sizes. Otherwise, or with
		/// no saved size, the parent's children are spread evenly.
		/// </summary>
		private static void ShowZone([In] TDockTree Self, [In] TDockZone Zone)
		{
			if ((Zone.FParentZone != null) && (!Equals(Zone.FParentZone,Self.FTopZone)) && (Zone.FParentZone.VisibleChildCount == 1))
				ShowZone(Self, Zone.FParentZone);
			bool JustResize;
			if ((Zone.FParentZone.VisibleChildCount == 1) || (Zone.FOldSize == 0))
				JustResize = true;
			else
			{
				JustResize = false;
				int MinSize;
				TDockZone Sibling;
				MinSize = Self.FGrabberSize + Self.FBorderWidth + 14;
				if (Zone.PrevVisible() != null)
				{
					Sibling = Zone.PrevVisible();
					if (Sibling.ZoneLimit - Sibling.LimitBegin - Zone.FOldSize < MinSize)
						JustResize = true;
					else
					{
						// Example: a sibling from 0 to 300 giving 200 ends at 100, and the shown
						// zone ends at 300.
						Sibling.ZoneLimit = Sibling.ZoneLimit - Zone.FOldSize;
						Zone.ZoneLimit = Sibling.ZoneLimit + Zone.FOldSize;
						Zone.PrevVisible().ResetZoneLimits();
					}
				}
				else
					if (Zone.NextVisible() != null)
						if (Zone.NextVisible().ZoneLimit - Zone.FOldSize < MinSize)
							JustResize = true;
						else
						{
							Zone.ZoneLimit = Zone.LimitBegin + Zone.FOldSize;
							Zone.NextVisible().ResetZoneLimits();
						}
			}
			if (JustResize)
				Zone.FParentZone.ResetChildren();
			Self.ForEachAt(Zone.FParentZone, new TForEachZoneProc(Self.UpdateZone));
		}

		/// <summary>
		/// Keeps the dragged splitter at least FGrabberSize from the start of its zone and from the
		/// next limit. A zone starting at 0 with grabber size 12 and a next limit of 400 allows
		/// positions from 12 to 388.
		/// </summary>
		private static void AdjustSizingPos([In] TDockTree Self)
		{
			int L;
			int Dim = Self.FGrabberSize;
			if (Self.FSizingZone.FParentZone.FOrientation == TDockOrientation.doHorizontal)
			{
				L = Self.FSizingZone.Top + Dim;
				if (Self.FSizePos.Y <= L)
					Self.FSizePos.Y = L;
				L = Self.GetNextLimit(Self.FSizingZone) - Dim;
				if (Self.FSizePos.Y >= L)
					Self.FSizePos.Y = L;
			}
			else
			{
				L = Self.FSizingZone.Left + Dim;
				if (Self.FSizePos.X <= L)
					Self.FSizePos.X = L;
				L = Self.GetNextLimit(Self.FSizingZone) - Dim;
				if (Self.FSizePos.X >= L)
					Self.FSizePos.X = L;
			}
		}
		#endregion

	}
}
