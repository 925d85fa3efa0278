/*
 * Gives a TBitmap a drawing surface on demand. CreateHandle makes a memory DC, selects the
 * bitmap's image and palette into it, saves the objects they replaced and adds the canvas to
 * Unit.BitmapCanvasList. FreeContext undoes those steps before deleting the DC, and both run under
 * the canvas lock. On TCanvas, SetHandle moves from one DC to another and carries the pen position
 * across, and the Font, Pen and BrushChanged handlers clear a valid flag and put the stock object
 * back into the DC.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.Graphics
{
	/// <summary>The canvas of a TBitmap: a memory DC with the bitmap (and its palette) selected, made on demand.</summary>
	public class TBitmapCanvas : TCanvas
	{
		internal TBitmap FBitmap;
		/// <summary>
		/// These hold the objects the new DC had selected before the bitmap and palette went in,
		/// and FreeContext selects them back. Zero means nothing was swapped, so nothing is
		/// restored.
		/// </summary>
		internal uint FOldBitmap;
		internal uint FOldPalette;

		public TBitmapCanvas(TBitmap ABitmap)
		{
			FBitmap = ABitmap;
		}

		public override void Dispose()
		{
			if (!Disposed_)
			{
				FreeContext();
				base.Dispose();
			}
		}

		/// <summary>Releases the memory DC, deselecting the bitmap and palette first (the bitmap keeps its handles).</summary>
		internal void FreeContext()
		{
			if (FHandle != 0)
			{
				Lock();
				try
				{
					if (FOldBitmap != 0)
						Elrevia.Vcl.Windows.Unit.SelectObject(FHandle, FOldBitmap);
					if (FOldPalette != 0)
						Elrevia.Vcl.Windows.Unit.SelectPalette(FHandle, FOldPalette, (LongBool)(-1));
					uint H = FHandle;
					// SetHandle(0) runs before DeleteDC so the pen position is read and the canvas
					// objects are deselected while the DC still exists.
					SetHandle(0);
					Elrevia.Vcl.Windows.Unit.DeleteDC(H);
					Unit.BitmapCanvasList.Remove(this);
				}
				finally
				{
					Unlock();
				}
			}
		}

		protected internal override void CreateHandle()
		{
			if (FBitmap != null)
			{
				Lock();
				try
				{
					FBitmap.HandleNeeded();
					Unit.DeselectBitmap(FBitmap.FImage.FHandle);
					Unit.DeselectBitmap(FBitmap.FImage.FMaskHandle);
					FBitmap.PaletteNeeded();
					uint H = (uint)Unit.GDICheck((int)Elrevia.Vcl.Windows.Unit.CreateCompatibleDC(0));
					// A bitmap with no image handle still gets a DC; FOldBitmap stays 0, so
					// FreeContext skips restoring it.
					if (FBitmap.FImage.FHandle != 0)
						FOldBitmap = Elrevia.Vcl.Windows.Unit.SelectObject(H, FBitmap.FImage.FHandle);
					else
						FOldBitmap = 0;
					if (FBitmap.FImage.FPalette != 0)
					{
						FOldPalette = Elrevia.Vcl.Windows.Unit.SelectPalette(H, FBitmap.FImage.FPalette, (LongBool)(-1));
						Elrevia.Vcl.Windows.Unit.RealizePalette(H);
					}
					else
						FOldPalette = 0;
					// The handle is set only after all selections are done, so the pen position it
					// restores lands on a finished DC, and the canvas is listed only once it has a
					// handle.
					SetHandle(H);
					Unit.BitmapCanvasList.Add(this);
				}
				finally
				{
					Unlock();
				}
			}
		}

		static TBitmapCanvas() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTBitmapCanvas : TCanvas.MetaTCanvas
		{
			public static TBitmapCanvas.MetaTBitmapCanvas Instance;

			public MetaTBitmapCanvas()
			{
				FInstanceTypeHandle = typeof(TBitmapCanvas).TypeHandle;
				FClassParent = TCanvas.MetaTCanvas.Instance;
			}

			static MetaTBitmapCanvas()
			{
				Instance = new TBitmapCanvas.MetaTBitmapCanvas();
				RuntimeHelpers.RunClassConstructor(typeof(TBitmapCanvas).TypeHandle);
			}
		}
	}

	public partial class TCanvas
	{
		/// <summary>
		/// Takes another device context: the old one gets the stock objects back, the new one the pen position.
		/// </summary>
		internal void SetHandle([Elrevia.Vcl.Windows.HDC] uint Value)
		{
			// Passing the current handle again does nothing. Otherwise the old DC's objects are
			// deselected and its pen position is saved in FPenPos. The new DC then gets
			// csHandleValid and that position, so drawing resumes at the same point.
			if (FHandle != Value)
			{
				if (FHandle != 0)
				{
					DeselectHandles();
					FPenPos = GetPenPos();
					FHandle = 0;
					State = (TCanvasState)((int)State & ~(int)TCanvasState.csHandleValid);
				}
				if (Value != 0)
				{
					State |= TCanvasState.csHandleValid;
					FHandle = Value;
					SetPenPos(FPenPos);
				}
			}
		}

		internal void FontChanged(object AFont)
		{
			if ((State & TCanvasState.csFontValid) != 0)
			{
				State = (TCanvasState)((int)State & ~(int)TCanvasState.csFontValid);
				Elrevia.Vcl.Windows.Unit.SelectObject(FHandle, Unit.StockFont);
			}
		}

		internal void PenChanged(object APen)
		{
			if ((State & TCanvasState.csPenValid) != 0)
			{
				State = (TCanvasState)((int)State & ~(int)TCanvasState.csPenValid);
				Elrevia.Vcl.Windows.Unit.SelectObject(FHandle, Unit.StockPen);
			}
		}

		internal void BrushChanged(object ABrush)
		{
			if ((State & TCanvasState.csBrushValid) != 0)
			{
				State = (TCanvasState)((int)State & ~(int)TCanvasState.csBrushValid);
				Elrevia.Vcl.Windows.Unit.SelectObject(FHandle, Unit.StockBrush);
			}
		}
	}
}
