using System.Runtime.InteropServices;
using Elrevia.Vcl.Types;

namespace Elrevia.Vcl.Controls
{
	// What GetDockSiteAtPos and the DragCheck* helpers carry about one candidate dock site.
	[StructLayout(LayoutKind.Auto)]
	internal struct TDockSiteRec
	{
		public TWinControl Site;
		public TControl Client;
		public TPoint MousePos;
		public bool CanDock;
	}

	// The outcome DragDone hands to DragTargetDone.
	[StructLayout(LayoutKind.Auto)]
	internal struct TDragDoneRec
	{
		public bool Drop;
	}

	public class TDockTreeClass : Elrevia.Delphi.System.TAliasTypeBase
	{
		public TDockTreeClass() {}

		public System.Type GetOriginalType()
		{
			return typeof(TDockTree.MetaTDockTree);
		}
	}

	public partial class Unit
	{
		// Starts a drag or dock operation with an object DragInitControl prepared: remembers where
		// the mouse was, captures it in a drag window (TDragObject.Capture) and, for an immediate drag,
		// moves at once; otherwise DragTo waits until the mouse has travelled Threshold pixels.
		internal static void DragInit(TDragObject ADragObject, bool Immediate, int Threshold)
		{
			DragObject = ADragObject;
			DragObject.DragTarget = null;
			Elrevia.Vcl.Windows.Unit.GetCursorPos(out DragStartPos);
			DragObject.DragPos = DragStartPos;
			if (ADragObject is TDragDockObject)
			{
				TRect R = ((TDragDockObject)ADragObject).FDockRect;
				if (R.Right > R.Left) DragObject.FMouseDeltaX = (double)(DragStartPos.X - R.Left) / (R.Right - R.Left);
				if (R.Bottom > R.Top) DragObject.FMouseDeltaY = (double)(DragStartPos.Y - R.Top) / (R.Bottom - R.Top);
			}
			DragSaveCursor = Elrevia.Vcl.Windows.Unit.GetCursor();
			DragCapture = DragObject.Capture();
			DragThreshold = Threshold;
			DragImageList = DragObject.GetDragImages();
			ActiveDrag = TDragOperation.dopNone;
			if (Immediate)
			{
				DragThreshold = 0;
				DragTo(DragStartPos);
			}
		}
	}
}
