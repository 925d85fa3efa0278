/*
 * Wraps a device-context handle (FHandle) as a drawing surface and keeps a font, pen and brush in
 * step with it through the State flags. Most drawing methods call Changing, then RequiredState
 * with the flags they need, then the GDI call on FHandle, then Changed, so the OnChanging and
 * OnChange handlers bracket each change. RequiredState creates only what is missing: a handle
 * through the virtual CreateHandle, and font, pen and brush through selecting their handles into
 * the DC. DeselectHandles clears the font, pen and brush flags so the next drawing call selects
 * them again, and Lock, Unlock and the synchronized event accessors all use the instance's
 * monitor.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Consts;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.Graphics
{
	/// <summary>
	/// TCanvas abstracts the drawing surface.
	/// </summary>
	public partial class TCanvas : MarshalByRefObject, System.IDisposable, Elrevia.Vcl.Classes.IPersistentVirtuals
	{
		#region Property Accessors

		/// <summary>
		/// Reads the clip box straight from the DC, so the handle must exist first; the font, pen
		/// and brush are not needed and are not selected.
		/// </summary>
		internal TRect GetClipRect()
		{
			RequiredState(TCanvasState.csHandleValid);
			TRect result;
			// get the clipping region bounding rectangle
			Windows.Unit.GetClipBox(FHandle, out result);
			return result;
		}

		[return: Windows.HDC]
		internal uint GetHandle()
		{
			Changing();
			RequiredState(TCanvasState.csHandleValid |
						  TCanvasState.csFontValid |
						  TCanvasState.csPenValid |
						  TCanvasState.csBrushValid);
			return FHandle;
		}

		/// <summary>
		/// The position comes from the DC's current point (moved by MoveTo, LineTo and TextOut),
		/// not from the FPenPos field.
		/// </summary>
		internal TPoint GetPenPos()
		{
			RequiredState(TCanvasState.csHandleValid);
			TPoint result; // current position
			Windows.Unit.GetCurrentPositionEx(FHandle, out result);
			return result;
		}

		/// <summary>
		/// GDI returns a COLORREF, which is cast straight to TColor without conversion.
		/// </summary>
		internal TColor GetPixel(int X, int Y)
		{
			RequiredState(TCanvasState.csHandleValid);
			return (TColor)Windows.Unit.GetPixel(FHandle, X, Y);
		}

		/// <summary>
		/// Right-to-left is reported only when TextFlags includes ETO_RTLREADING and the DC's
		/// window origin has a nonzero X; otherwise the result is left-to-right. The check goes
		/// through the Handle property, so it fires OnChanging and makes all four state flags
		/// valid.
		/// </summary>
		internal TCanvasOrientation GetCanvasOrientation()
		{
			TCanvasOrientation result = TCanvasOrientation.coLeftToRight;
            if ((FTextFlags & Windows.Unit.ETO_RTLREADING) != 0)
			{
				TPoint MirrorOffset;
				Windows.Unit.GetWindowOrgEx(Handle, out MirrorOffset);
                if (MirrorOffset.X != 0) result = TCanvasOrientation.coRightToLeft;
			}
			return result;
		}

		[Browsable(false)]
		public uint Handle
        {
            [return: Windows.HDC]
            get
            {
                return GetHandle();
            }

            [param: Windows.HDC]
            set
            {
                SetHandle(value);
            }
        }

		[Browsable(false)]
		public TRect ClipRect
		{
			get
			{
				return GetClipRect();
			}
		}

		[Browsable(false)]
		public TPoint PenPos
		{
			get
			{
				return GetPenPos();
			}

			set
			{
				SetPenPos(value);
			}
		}

		/// <summary>
		/// IndexerName makes this indexer appear as Pixels to other .NET languages; canvas[x, y]
		/// reads or writes one pixel.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("Pixels")]
		[Browsable(false)]
		public TColor this[int X, int Y]
		{
			get
			{
				return GetPixel(X, Y);
			}

			set
			{
				SetPixel(X, Y, value);
			}
		}

		[Browsable(false)]
		public TCanvasOrientation CanvasOrientation
		{
			get
			{
				return GetCanvasOrientation();
			}
		}
        #endregion

		/// <summary>
		/// Checks internal data structures within TCanvas. Sets the csValid flags
		/// if not set already. If it cant meet a requirement of 'ReqState' then it tries
		/// creating the missing pieces, eg, the windows GDI object.
		/// </summary>
		/// <param name="ReqState">State that is required, ie. csHandleValid | csFontValid</param>
		protected internal void RequiredState(TCanvasState ReqState)
		{
			// Keeps only the requested bits not already in State. Example: State = csHandleValid
			// and ReqState = csHandleValid | csFontValid gives NeededState = csFontValid, so only
			// CreateFont runs.
			TCanvasState NeededState = (TCanvasState)((int)ReqState & ~(int)State);

			if (NeededState != 0)
			{
				if ((NeededState & TCanvasState.csHandleValid) != 0)
				{
					// The base CreateHandle does nothing, so a plain TCanvas with no handle
					// assigned reaches the exception below; subclasses supply the DC here.
					CreateHandle();

					// If creating the handle failed, the method throws before State changes, so a
					// later call tries again.
					if (FHandle == 0)
					{
						throw new EInvalidOperation(Elrevia.Vcl.Consts.Unit.SNoCanvasHandle);
					}
				}
				if ((NeededState & TCanvasState.csFontValid) != 0)
				{
					CreateFont();
				}
				if ((NeededState & TCanvasState.csPenValid) != 0)
				{
					CreatePen();
				}
				if ((NeededState & TCanvasState.csBrushValid) != 0)
				{
					CreateBrush();
				}

				// State is updated only after every needed piece was created, which marks them
				// valid for the next call.
				State |= NeededState;
			}
		}

		/// <summary>
		/// Create the windows brush object associated, with this canvas.
		/// </summary>
		internal void CreateBrush()
		{
			// UnrealizeObject resets the brush origin before the brush is selected, so patterned
			// brushes line up with this DC.
			Windows.Unit.UnrealizeObject(Brush.Handle);
			Windows.Unit.SelectObject(FHandle, Brush.Handle);
			// A solid brush draws gaps and text backgrounds opaquely in the brush colour; any
			// other style sets the complementary colour as background and switches to transparent
			// background mode.
			if (Brush.Style == TBrushStyle.bsSolid)
			{
				Windows.Unit.SetBkColor(FHandle, (uint)Unit.ColorToRGB(Brush.Color));
				Windows.Unit.SetBkMode(FHandle, Windows.Unit.OPAQUE);
			}
			else
			{
				Windows.Unit.SetBkColor(FHandle, (uint)(~Unit.ColorToRGB(Brush.Color)));
				Windows.Unit.SetBkMode(FHandle, Windows.Unit.TRANSPARENT);
			}
		}

        /// <summary>
		/// Create the windows font object associated, with this canvas.
		/// </summary>
		internal void CreateFont()
		{
			// Selects the font and sets the text colour together, so the csFontValid flag covers
			// both.
			Windows.Unit.SelectObject(FHandle, Font.GetHandle());
			Windows.Unit.SetTextColor(FHandle, (uint)Unit.ColorToRGB(Font.Color));
		}

		/// <summary>
		/// Create the windows pen object associated, with this canvas.
		/// </summary>
		internal void CreatePen()
		{
			Windows.Unit.SelectObject(FHandle, Pen.GetHandle());
			// Pen.Mode is an index into PenModes, which gives the raster operation passed to
			// SetROP2.
			Windows.Unit.SetROP2(FHandle, Unit.PenModes[(int)Pen.Mode]);
		}

		/// <summary>
		/// This unselects the handles, which essentially nullifies the private variables
		/// when TCanvas changes owners (ie, a type of cleanup).
		/// </summary>
		internal void DeselectHandles()
		{
			// The second test is true when at least one of the font, pen or brush flags is set, so
			// the stock objects are selected only when something of ours may still be selected in
			// the DC.
			if (FHandle != 0 && (((int)State & ~(int)(TCanvasState.csFontValid | TCanvasState.csPenValid | TCanvasState.csBrushValid))) != (int)State)
			{
				// Selecting stock objects releases our pen, brush and font from the DC so their
				// handles can change or be freed; clearing the flags makes RequiredState select
				// them again on the next drawing call.
				Windows.Unit.SelectObject(FHandle, Elrevia.Vcl.Graphics.Unit.StockPen);
				Windows.Unit.SelectObject(FHandle, Elrevia.Vcl.Graphics.Unit.StockBrush);
				Windows.Unit.SelectObject(FHandle, Elrevia.Vcl.Graphics.Unit.StockFont);
				State = (TCanvasState)((int)State & ~(int) (TCanvasState.csFontValid | TCanvasState.csPenValid | TCanvasState.csBrushValid));
			}
		}

        /// <summary>
        /// Called before a bitmap is rendered on the screen.
        /// </summary>
        protected internal virtual void Changing()
        {
            // Runs before each drawing operation and when Handle is read; at most one handler is
            // stored.
            if (FOnChanging != null)
            {
                // delphi: if Assigned(FOnChanging)
                FOnChanging(this); // delphi: FOnChanging(Self);
            }
        }

        
        internal void SetPen(TPen Value)
		{
			// Copies the settings into the canvas's own pen, which stays the same object; its
			// OnChange, wired to PenChanged in the constructor, then fires.
			FPen.Assign(Value);
		}

		internal void SetPenPos(TPoint Value)
		{
			// Setting PenPos moves the DC's current point and so needs a valid handle.
			MoveTo(Value.X, Value.Y);
		}

		internal void SetPixel(int X, int Y, TColor Value)
		{
			Changing();
			RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid);

			Windows.Unit.SetPixel(FHandle, X, Y, (uint)Unit.ColorToRGB(Value));
			Changed();
		}

		/// <summary>
		/// Called after a bitmap is rendered on the screen.
		/// </summary>
		protected internal virtual void Changed()
		{
            // Runs after a drawing operation completes; at most one handler is stored.
            if (FOnChange != null)
            {
                // delphi: if Assigned(FOnChange)
                FOnChange(this); // delphi: FOnChange(Self);
            }
        }

		/// <summary>
		/// Create a new windows state (this class version does nothing).
		/// </summary>
		protected internal virtual void CreateHandle()
		{
		}

		internal void SetBrush(TBrush Value)
		{
			// As with SetPen, the canvas keeps its own brush and only copies the values in.
			FBrush.Assign(Value);
		}

		internal void SetFont(TFont Value)
		{
			FFont.Assign(Value);
		}

		/// <summary>
		/// Creates a canvas
		/// </summary>
		public TCanvas()
		{
			// The font, pen and brush are owned by the canvas: their change events call back into
			// it and OwnerLock points at it.
			TPersistentHelper.Create(this);
            // Delphi: FFont := TFont.Create;
            FFont = new TFont();
			FFont.set_OnChange(new TNotifyEvent(FontChanged));
			FFont.OwnerLock = this;
            // Delphi: FPen := TPen.Create;
            FPen = new TPen();
			FPen.set_OnChange(new TNotifyEvent(PenChanged));
			FPen.OwnerLock = this;
            // Delphi: FBrush := TBrush.Create;
            FBrush = new TBrush();
			FBrush.set_OnChange(new TNotifyEvent(BrushChanged));
			FBrush.OwnerLock = this;
			// CopyMode starts at SRCCOPY, which CopyRect passes as the raster operation.
			FCopyMode = Windows.Unit.SRCCOPY;
			// No handle or object is valid yet, so the first drawing call runs RequiredState's
			// full creation path.
			State = 0;
			// Each live canvas is registered in CanvasList; Dispose removes it again.
			Unit.CanvasList.Add(this);
		}

		public virtual void Dispose()
		{
			// Disposed_ makes repeat calls do nothing, so the canvas leaves CanvasList and
			// releases its handle exactly once.
			if (!Disposed_)
			{
				Unit.CanvasList.Remove(this);
				SetHandle(0);
				Disposed_ = true;
            }
		}

		/// <summary>
		/// Draw a partial ellipse.
		/// </summary>
		public void Arc(int X1, int Y1, int X2, int Y2, int X3, int Y3, int X4, int Y4)
		{
			Changing();

			RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
			Windows.Unit.Arc(FHandle, X1, Y1, X2, Y2, X3, Y3, X4, Y4);

			Changed();
		}

		/// <summary>
		/// Copy a bitmap to the canvas, transparenting a selected color.
		/// </summary>
		public void BrushCopy(TRect Dest, TBitmap Bitmap, TRect Source, TColor Color)
		{
			// A null bitmap is ignored without firing OnChanging or OnChange.
			if (Bitmap != null)
			{
				// Locks this canvas and then the source bitmap's canvas, and releases them in
				// reverse order in the finally blocks.
				Lock();
				try
				{
					Changing();
					RequiredState(TCanvasState.csHandleValid | TCanvasState.csBrushValid);
					Bitmap.Canvas.Lock();
					try
					{
						TBitmap tmpImage;
						uint SaveBitmap;
						uint tmpDC;
						int SourceWidth;
						int SourceHeight;

						int DestWidth = Dest.Right - Dest.Left;
						int DestHeight = Dest.Bottom - Dest.Top;
						SourceWidth = Source.Right - Source.Left;
						SourceHeight = Source.Bottom - Source.Top;
						// When the requested colour already is the bitmap's transparent colour,
						// its existing mask is selected into a new memory DC; otherwise a
						// temporary copy of the bitmap is masked on that colour and its own canvas
						// DC is used.
						if (Bitmap.get_TransparentColor() == Color)
						{
							tmpImage = null;
							SaveBitmap = Bitmap.MaskHandle;
							tmpDC = Windows.Unit.CreateCompatibleDC(0);
							// SaveBitmap now holds the bitmap previously selected into the memory
							// DC, which the finally block selects back before deleting the DC.
							SaveBitmap = Windows.Unit.SelectObject(tmpDC, SaveBitmap);
						}
						else
						{
							tmpImage = new TBitmap();
							tmpImage.Assign(Bitmap);
							tmpImage.Mask(Color);

							tmpImage.Canvas.RequiredState(TCanvasState.csHandleValid);
							tmpDC = tmpImage.Canvas.FHandle;
							// Zero marks that no bitmap needs to be selected back; the temporary
							// image frees its own DC.
							SaveBitmap = 0;
						}
						try
						{
							Bitmap.Canvas.RequiredState(TCanvasState.csHandleValid);
							// With a clear brush the mask makes the chosen colour fully
							// transparent; otherwise the bitmap is copied as is and the mask is
							// then blended in through the raster operation below.
							if (Brush.Style == TBrushStyle.bsClear)
							{
								Unit.TransparentStretchBlt(FHandle, Dest.Left, Dest.Top, DestWidth, DestHeight,
									Bitmap.Canvas.FHandle, Source.Left, Source.Top, SourceWidth, SourceHeight,
									tmpDC, Source.Left, Source.Top); // transparent bitmap - ignore brush
							}
							else
							{
								Windows.Unit.StretchBlt(FHandle, Dest.Left, Dest.Top, DestWidth, DestHeight,
									Bitmap.Canvas.FHandle, Source.Left, Source.Top, SourceWidth, SourceHeight,
									Windows.Unit.SRCCOPY);
								uint SaveColor;
								// Black text colour and white background map the monochrome mask's
								// two values during the stretch; both colours are restored right
								// after.
								SaveColor = Windows.Unit.SetTextColor(FHandle, 0);
								uint SaveBrush = Windows.Unit.SetBkColor(FHandle, 0xFFFFFF);
								Windows.Unit.StretchBlt(FHandle, Dest.Left, Dest.Top, DestWidth, DestHeight,  // draw monochrome
									tmpDC, Source.Left, Source.Top, SourceWidth, SourceHeight, 0x00E20746u);
								Windows.Unit.SetTextColor(FHandle, SaveColor);
								Windows.Unit.SetBkColor(FHandle, SaveBrush);
							}
						}
						finally
						{
							// The temporary image is freed, or, for the mask path, the memory DC
							// is restored and deleted.
							if (tmpImage != null)
							{
								tmpImage.Free();
							}
							else
							{
								if (SaveBitmap != 0) // select back the mask
									Windows.Unit.SelectObject(tmpDC, SaveBitmap);
								Windows.Unit.DeleteDC(tmpDC); // delete the extra mask
							}
						}
					}
					finally
					{
						Bitmap.Canvas.Unlock();
					}
					Changed();
				}
				finally
				{
					Unlock();
				}
			}
		}

		/// <summary>
		/// TCanvas.Chord
		/// </summary>
		public void Chord(int X1, int Y1, int X2, int Y2, int X3, int Y3, int X4, int Y4)
		{
			Changing();
			RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
			Windows.Unit.Chord(FHandle, X1, Y1, X2, Y2, X3, Y3, X4, Y4);
			Changed();
		}

		/// <summary>
		/// Copy the bitmap from one TCanvas to another.
		/// </summary>
		public void CopyRect(TRect Dest, TCanvas Canvas, TRect Source)
		{
			// The source canvas is also brought to a valid handle and brush before the copy; both
			// rectangles may differ in size, so StretchBlt scales the area.
			Changing();
			RequiredState(TCanvasState.csHandleValid | TCanvasState.csFontValid | TCanvasState.csBrushValid);
			Canvas.RequiredState(TCanvasState.csHandleValid | TCanvasState.csBrushValid);
            Windows.Unit.StretchBlt(FHandle, Dest.Left, Dest.Top, Dest.Right - Dest.Left, Dest.Bottom - Dest.Top,
                Canvas.FHandle, Source.Left, Source.Top, Source.Right - Source.Left, Source.Bottom - Source.Top,
                (uint)CopyMode);

			Changed();
		}

		/// <summary>
		/// Draw one TGraphic in another.
		/// </summary>
		public void Draw(int X, int Y, TGraphic Graphic)
		{
            // Skips null and empty graphics without firing change events.
            if (Graphic?.Empty == false)
			{
				Changing();
				RequiredState(TCanvasState.csHandleValid);
				// Only the handle is required; the brush and font colours are set straight into
				// the DC as background and text colour without selecting those objects.
				Windows.Unit.SetBkColor(FHandle, (uint)Unit.ColorToRGB(FBrush.Color));
				Windows.Unit.SetTextColor(FHandle, (uint)Unit.ColorToRGB(FFont.Color));
				// The target rectangle has the graphic's own size. Example: X = 5, Y = 5 and a 16
				// by 16 graphic give (5, 5, 21, 21).
				Graphic.Draw(this,
					Elrevia.Vcl.Types.Unit.Rect(X, Y, X + Graphic.Width, Y + Graphic.Height));
				Changed();
			}
		}

		/// <summary>
		/// Draw a box around the perimeter of the rectangle.
		/// </summary>
		public void DrawFocusRect(TRect Rect)
		{
			Changing();
			RequiredState(TCanvasState.csHandleValid | TCanvasState.csBrushValid);
			Windows.Unit.DrawFocusRect(FHandle, ref Rect);
			Changed();
		}

		/// <summary>
		/// Draw an ellipse within the rectangle.
		/// </summary>
		public void Ellipse(int X1, int Y1, int X2, int Y2)
		{
			Changing();
			RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
			Windows.Unit.Ellipse(FHandle, X1, Y1, X2, Y2);
			Changed();
		}

		/// <summary>
		/// Draw an ellipse within a rectangle.
		/// </summary>
		public void Ellipse(TRect Rect)
		{
			Ellipse(Rect.Left, Rect.Top, Rect.Right, Rect.Bottom);
		}

		/// <summary>
		/// Fill a rectangle.
		/// </summary>
		public void FillRect(TRect Rect)
		{
			Changing();
			RequiredState(TCanvasState.csHandleValid | TCanvasState.csBrushValid);
			// Fills with the brush's handle passed directly, so the pen is not used.
			Windows.Unit.FillRect(FHandle, ref Rect, Brush.GetHandle());
			Changed();
		}

		/// <summary>
		/// TCanvas.FloodFill
		/// </summary>
		public void FloodFill(int X, int Y, TColor Color, TFillStyle FillStyle)
		{
			Changing();
			RequiredState(TCanvasState.csHandleValid | TCanvasState.csBrushValid);
			// FillStyles maps the fill style to the ExtFloodFill mode; Color is cast to the
			// COLORREF argument directly.
			Windows.Unit.ExtFloodFill(FHandle, X, Y, (uint)Color, Unit.FillStyles[(int)FillStyle]);
			Changed();
		}

		/// <summary>
		/// Draw a frame around the rectangle.
		/// </summary>
		public void FrameRect(TRect Rect)
		{
			Changing();
			RequiredState(TCanvasState.csHandleValid | TCanvasState.csBrushValid);
			// The frame is drawn with the brush, not the pen.
			Windows.Unit.FrameRect(FHandle, ref Rect, Brush.GetHandle());
			Changed();
		}

		/// <summary>
		/// Is a handle allocated?
		/// </summary>
		public bool HandleAllocated()
		{
			// Checks only the handle field; it does not create a handle.
			return FHandle != 0;
		}

		/// <summary>
		/// Draw a line from the Penposition to a given location.
		/// </summary>
		public void LineTo(int X, int Y)
		{
			Changing();
			RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
			Windows.Unit.LineTo(FHandle, X, Y);
			Changed();
		}

		/// <summary>
		/// Locks the window. Useful if a thread is writing to this drawing surface
		/// as it locks out access until it unlocks the window again.
		/// </summary>
		public void Lock()
		{
            // Monitor locks are reentrant on one thread, and each Lock must be matched by an
            // Unlock on the same thread.
            Monitor.Enter(this);
		}

		/// <summary>
		/// Set the drawing position.
		/// </summary>
		public void MoveTo(int X, int Y)
		{
			// Moving the current point changes nothing visible, so no change events fire.
			RequiredState(TCanvasState.csHandleValid);
			Windows.Unit.MoveToEx(FHandle, X, Y, System.IntPtr.Zero);
		}

		/// <summary>
		/// Draws a pie segment.
		/// </summary>
		public void Pie(int X1, int Y1, int X2, int Y2, int X3, int Y3, int X4, int Y4)
		{
			Changing();
			RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
			Windows.Unit.Pie(FHandle, X1, Y1, X2, Y2, X3, Y3, X4, Y4);
			Changed();
		}

		/// <summary>
		/// Draw a closed polygon.
		/// </summary>
		public void Polygon(params TPoint[] Points)
		{
			Changing();
			RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
			// A null array passes a count of zero.
			Windows.Unit.Polygon(FHandle, Points, (Points == null ? 0 : Points.Length) -1+1);
			Changed();
		}

		/// <summary>
		/// Draw a series of connected lines.
		/// </summary>
		public void Polyline(params TPoint[] Points)
		{
			Changing();
			RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
			Windows.Unit.Polyline(FHandle, Points, (Points == null ? 0 : Points.Length) -1+1);
			Changed();
		}

		/// <summary>
		/// Draw a bezier curve.
		/// </summary>
		public void PolyBezier(params TPoint[] Points)
		{
			Changing();
			RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
			Windows.Unit.PolyBezier(FHandle, Points, (uint) ((Points == null ? 0 : Points.Length) -1+1));
			Changed();
		}

		/// <summary>
		/// Draw a bezier curve from the previous drawing position.
		/// </summary>
		public void PolyBezierTo(params TPoint[] Points)
		{
			Changing();
			RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
			Windows.Unit.PolyBezierTo(FHandle, Points, (uint) ((Points == null ? 0 : Points.Length) -1+1));
			Changed();
		}

		/// <summary>
		/// Draw a rectangle.
		/// </summary>
		public void Rectangle(int X1, int Y1, int X2, int Y2)
		{
			Changing();
			RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
			Windows.Unit.Rectangle(FHandle, X1, Y1, X2, Y2);
			Changed();
		}

		/// <summary>
		/// Draw a rectangle.
		/// </summary>
		public void Rectangle(TRect Rect)
		{
			Rectangle(Rect.Left, Rect.Top, Rect.Right, Rect.Bottom);
		}

        /// <summary>
        /// Notify the canvas that the windows objects may have been destroyed.
        /// </summary>
        public void Refresh()
        {
            // Only clears the font, pen and brush selection; the handle itself is kept.
            DeselectHandles();
        }

        /// <summary>
        /// Draw a rounded rectangle.
        /// </summary>
		public void RoundRect(int X1, int Y1, int X2, int Y2, int X3, int Y3)
		{
			Changing();
			RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
			Windows.Unit.RoundRect(FHandle, X1, Y1, X2, Y2, X3, Y3);
			Changed();
		}

		/// <summary>
		/// Stretch and draw another TGraphic on this canvas.
		/// </summary>
		public void StretchDraw(TRect Rect, TGraphic Graphic)
		{
            // Unlike Draw, an empty graphic is still drawn, and all four state flags are made
            // valid first.
            if (Graphic != null)
            {
                Changing();
                RequiredState(TCanvasState.csHandleValid | TCanvasState.csFontValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
                Graphic.Draw(this, Rect);
                Changed();
            }
        }

		/// <summary>
		/// Fetch the logical size of a string on this TCanvas.
		/// </summary>
		public TSize TextExtent(string Text)
		{
			// A null string is measured with length zero.
			RequiredState(TCanvasState.csHandleValid | TCanvasState.csFontValid);
			TSize Result = TSize.Empty(); // same as TSize()
			Windows.Unit.GetTextExtentPoint32(FHandle, Text, Text == null ? 0 : Text.Length, out Result);
			return Result;
		}

		/// <summary>
		/// Return the height of text.
		/// </summary>
		public int TextHeight(string Text)
		{
			return TextExtent(Text).cy;
		}

		/// <summary>
		/// Write text.
		/// </summary>
		public void TextOut(int X,int Y, string Text)
		{
			Changing();
			RequiredState(TCanvasState.csHandleValid | TCanvasState.csFontValid | TCanvasState.csBrushValid);
			// In right-to-left orientation X is shifted by the text width plus one. Example: X =
			// 10 and a width of 40 draw at 51 and then move the pen to 91.
			if (CanvasOrientation == TCanvasOrientation.coRightToLeft) 
				X += TextWidth(Text) + 1;
			Windows.Unit.ExtTextOut(FHandle, X, Y, FTextFlags, System.IntPtr.Zero,
				Text, Text == null ? 0 : Text.Length, null);
			// After drawing, the DC's current point moves to the end of the text on the same line.
			MoveTo(X + TextWidth(Text), Y);
			Changed();
		}

        /// <summary>
        /// Write text onto a rectangle.
        /// </summary>
        public void TextRect(ref TRect Rect, ref string Text, TTextFormat TextFormat = default(TTextFormat))
        {
            TTextFormats th;
            int uFormat = 0;
            // TextFormat holds one bit per enum ordinal; each set bit whose ordinal is below 32
            // and within cTextFormats adds the matching DrawText flag to uFormat.
            for (th = TTextFormats.tfBottom; (int)th < Unit.cTextFormats.Length; th++)
            {
                if (((int)th < 32) && (((int)TextFormat & (1 << (int)th)) != 0))
                    uFormat |= Unit.cTextFormats[(int)th];
            }

            // With tfModifyString the text goes through a buffer with room for four extra
            // characters, so the call can write back a changed string that then replaces Text.
            if ((TextFormat & TTextFormat.tfModifyString) != 0)
            {
                var TmpString = Text;
                System.Text.StringBuilder TmpText = new System.Text.StringBuilder(TmpString,
                    (Text == null ? 0 : Text.Length) + 4);
                // This overload uses the Handle property, which fires OnChanging and makes all
                // four state flags valid, but Changed is not fired afterwards.
                Windows.Unit.DrawTextEx(Handle, TmpText, Text == null ? 0 : Text.Length, ref Rect,
                    (uint)uFormat, IntPtr.Zero);
                Text = TmpText.ToString();
            }
            else
            {
                Windows.Unit.DrawTextEx(Handle, Text, Text == null ? 0 : Text.Length, ref Rect,
                    (uint)uFormat, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Display text onto a rectangle.
        /// </summary>
        public void TextRect(TRect Rect, int X, int Y, string Text)
        {
            Changing();
            RequiredState(TCanvasState.csHandleValid | TCanvasState.csFontValid | TCanvasState.csBrushValid);

            // Output is always clipped to Rect; any brush other than clear also fills Rect with
            // the background.
            int Options = Windows.Unit.ETO_CLIPPED | FTextFlags;
            if (Brush.Style != TBrushStyle.bsClear) Options |= Windows.Unit.ETO_OPAQUE;

            // The right-to-left shift applies only when ETO_RTLREADING is set and the orientation
            // is right-to-left, the same shift as in TextOut.
            if (((FTextFlags & Windows.Unit.ETO_RTLREADING) != 0) && (CanvasOrientation == TCanvasOrientation.coRightToLeft))
                X += TextWidth(Text) + 1;

            Windows.Unit.ExtTextOut(FHandle, X, Y, Options, ref Rect, Text, Text == null ? 0 : Text.Length, null);
            Changed();
        }

        /// <summary>
        /// Fetch the logical width of some text.
        /// </summary>
        public int TextWidth(string Text)
		{
			return TextExtent(Text).cx;
		}

		/// <summary>
		/// Attempts to lock the current canvas.
		/// </summary>
		public bool TryLock()
		{
            // Returns false at once instead of waiting when another thread holds the canvas.
            return Monitor.TryEnter(this);
		}

		/// <summary>
		/// Unlocks the canvas. 
		/// </summary>
		public void Unlock()
		{
            // Throws if the calling thread does not hold the lock.
            Monitor.Exit(this);
		}

        [System.Runtime.InteropServices.ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaTCanvas : Elrevia.Delphi.System.TMetaClass
        {
            public MetaTCanvas()
            {
                FInstanceTypeHandle = typeof(TCanvas).TypeHandle;
            }

            static MetaTCanvas()
            {
                // One shared Instance is created, and TCanvas's static constructor is forced to
                // run before it is used.
                Instance = new TCanvas.MetaTCanvas();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCanvas).TypeHandle);
            }

            public static TCanvas.MetaTCanvas Instance;
            public virtual object __n44d8890f883820620ec58307()
            {
                // Builds a canvas through the normal constructor, so it is registered in
                // CanvasList like any other.
                return new TCanvas();
            }
        }

        #region Bootstrap
        static TCanvas()
        {
            // Forces Graphics.Unit's static constructor to run first, so state such as CanvasList,
            // used by the instance constructor, is set up.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Graphics.Unit).TypeHandle);
        }
        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnChange() { return FOnChange; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnChange(TNotifyEvent Value) { FOnChange = Value; }

        [Browsable(false)]
        public event TNotifyEvent OnChange
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { set_OnChange(value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { if ((object)get_OnChange() == (object)value) set_OnChange(null); }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnChanging() { return FOnChanging; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnChanging(TNotifyEvent Value) { FOnChanging = Value; }

        [Browsable(false)]
        public event TNotifyEvent OnChanging
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { set_OnChanging(value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { if ((object)get_OnChanging() == (object)value) set_OnChanging(null); }
        }
 
        [Browsable(true)]
        public TBrush Brush
        {
            get { return FBrush; }
            set { SetBrush(value); }

        }

        [Browsable(true)]
        [DefaultValue(0x00CC0020)]
        public int CopyMode
		{
			get
			{
				return FCopyMode;
			}
			set
			{
				// Not checked; CopyRect passes the value as the raster operation.
				FCopyMode = value;
			}
		}

		[Browsable(true)]
		public TFont Font
		{
			get
			{
				return FFont;
			}

			set
			{
				SetFont(value);
			}
		}

		[Browsable(true)]
		public TPen Pen
		{
			get
			{
				return FPen;
			}

			set
			{
				SetPen(value);
			}
		}

		[Browsable(false)]
		public int TextFlags
		{
			get
			{
				return FTextFlags;
			}
			set
			{
				// Not checked; the flags go to ExtTextOut and decide right-to-left handling in
				// CanvasOrientation, TextOut and TextRect.
				FTextFlags = value;
			}
        }

        /// <summary>
        /// Zero means no DC is attached; RequiredState creates one on demand through CreateHandle.
        /// </summary>
        internal uint FHandle;
        /// <summary>
        /// Bit set of which parts are valid for the current DC; DeselectHandles clears the font,
        /// pen and brush bits.
        /// </summary>
        internal TCanvasState State;
        internal TFont FFont;
        internal TPen FPen;
        internal TBrush FBrush;
        internal TPoint FPenPos;
        internal int FCopyMode;
        internal TNotifyEvent FOnChange;
        internal TNotifyEvent FOnChanging;
        internal int FTextFlags;
        protected internal bool Disposed_;

        /// <summary>
        /// The interface members forward to protected virtual methods so subclasses can override
        /// the persistence behaviour.
        /// </summary>
        void Elrevia.Vcl.Classes.IPersistentVirtuals.AssignTo(MarshalByRefObject Dest)
        {
            AssignTo(Dest);
        }

        protected internal virtual void AssignTo(MarshalByRefObject Dest)
        {
            // TCanvas.AssignTo
            TPersistentHelper.AssignTo(this, Dest);
        }

        void Elrevia.Vcl.Classes.IPersistentVirtuals.DefineProperties(TFiler Filer)
        {
            DefineProperties(Filer);
        }

        protected internal virtual void DefineProperties(TFiler Filer)
        {
            // TCanvas.DefineProperties
            TPersistentHelper.DefineProperties(this, Filer);
        }

        MarshalByRefObject Elrevia.Vcl.Classes.IPersistentVirtuals.GetOwner()
        {
            return GetOwner();
        }

        protected internal virtual MarshalByRefObject GetOwner()
        {
            // TCanvas.GetOwner
            return TPersistentHelper.GetOwner(this);
        }

        public virtual void Assign(MarshalByRefObject Source)
{
// TCanvas.Assign
 TPersistentHelper.Assign(this, Source);
}

        public virtual string GetNamePath()
{
// TCanvas.GetNamePath
 return TPersistentHelper.GetNamePath(this);
}

        public virtual IDesignerNotify GetRootDesigner()
{
// TCanvas.GetRootDesigner
 return TPersistentHelper.GetRootDesigner(this);
}


        /// <summary>
        /// Hands the object to TObjectHelper.Free.
        /// </summary>
        public void Free()
{
// TCanvas.Free
 TObjectHelper.Free(this);
}

        [return: TAliasType(typeof(TClass))]
        public TMetaClass ClassType()
{
// TCanvas.ClassType
 return TObjectHelper.ClassType(this);
}

        /// <summary>
        /// The static class-information members take the class reference as Self and forward to
        /// TObjectHelper.
        /// </summary>
        public static string ClassName(MetaTCanvas Self)
{
// TCanvas.ClassName
 return TObjectHelper.ClassName(Self);
}

        public static bool ClassNameIs(MetaTCanvas Self, string Name)
{
// TCanvas.ClassNameIs
 return TObjectHelper.ClassNameIs(Self, Name);
}

        [return: TAliasType(typeof(TClass))]
        public static TMetaClass ClassParent(MetaTCanvas Self)
{
// TCanvas.ClassParent
 return TObjectHelper.ClassParent(Self);
}

        public static Type ClassInfo(MetaTCanvas Self)
{
// TCanvas.ClassInfo
 return TObjectHelper.ClassInfo(Self);
}

        public static bool InheritsFrom(MetaTCanvas Self, TMetaClass AClass)
{
// TCanvas.InheritsFrom
 return TObjectHelper.InheritsFrom(Self, AClass);
}

        public static System.Reflection.MemberInfo MethodAddress(MetaTCanvas Self, string AName)
{
// TCanvas.MethodAddress
 return TObjectHelper.MethodAddress(Self, AName);
}

        public static string MethodName(MetaTCanvas Self, System.Reflection.MemberInfo ACode)
{
// TCanvas.MethodName
 return TObjectHelper.MethodName(Self, ACode);
}

        public object FieldAddress(string AName)
{
// TCanvas.FieldAddress
 return TObjectHelper.FieldAddress(this, AName);
}

        public void Dispatch(ref Object Message)
{
// TCanvas.Dispatch
 TObjectHelper.Dispatch(this, ref Message);
}

    }
}
