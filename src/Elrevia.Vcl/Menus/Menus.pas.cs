/*
 * Paints owner-drawn menu items and supports automatic hotkey assignment for TMenuItem. Win32Menus
 * lays an item out left to right, with the glyph box at the left edge and the caption after it.
 * AdvancedMenus mirrors the same steps with the glyph at the right edge. Both take the item plus a
 * state record by ref and change its rectangles, canvas colours and flags as they go, so the order
 * of steps matters. The hotkey helpers share one search record: ReserveHotkey consumes letters
 * from the available set, SaveThisAttempt snapshots the best assignment, and AddHotkey inserts the
 * ampersand marker into a caption.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.ImgList;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;
namespace Elrevia.Vcl.Menus {
	#region Helper routines
	/// <summary>
	/// Bundles what one owner-draw pass needs: the canvas and target rectangle, the OS-version,
	/// selection and top-level flags, the glyph sources (image list or bitmap) and scratch values
	/// such as SaveRect and OldBrushColor. Its field names match those the drawing helpers read
	/// from their state argument.
	/// </summary>
	internal struct TMenuItemDrawInfo {
		public bool Selected, Win98Plus, Win2K, WinXP, TopLevel, DrawImage, DrawGlyph;
		public int DrawStyle;
		public TPopupAlignment Alignment;
		public TOwnerDrawState State;
		public TCanvas ACanvas;
		public TRect ARect, GlyphRect, SaveRect;
		public TColor OldBrushColor;
		public TMenu ParentMenu;
		public TCustomImageList ImageList;
		public TBitmap Glyph;
	}
	/// <summary>
	/// Holds one run of automatic hotkey assignment. LAvailable holds the letters not yet taken.
	/// LDid and LDoing hold the captions assigned and still waiting in the current attempt, with
	/// each string's object being its TMenuItem. LBest, LBestCount and LBestAvailable snapshot the
	/// attempt that assigned the most items.
	/// </summary>
	internal struct THotkeySearch {
		public string LAvailable, LBestAvailable;
		public int LBestCount;
		public TStringList LDid, LDoing, LBest;
	}
	public partial class TMenuItem {
		/// <summary>
		/// Left-to-right painter: picks the background, sizes and paints the glyph box at the left
		/// of ARect, frames it, then draws the caption and the shortcut text in the space to its
		/// right. Each later step reads rectangles that earlier steps adjusted, so reordering them
		/// shifts the layout.
		/// </summary>
		private static void Win32Menus(TMenuItem Self, ref MenuDrawItemState a) {
			const short CMonoBitmapWidth = 16;
			const short CMonoBitmapHeight = 16;
			// Under the XP flag, a selected or hot item gets a highlight brush and font colour,
			// and an idle top-level item gets its own bar colour; the fill below uses whichever
			// brush is current.
			if (a.WinXP) {
				if ((a.State & TOwnerDrawState.odSelected) != 0 || (a.State & TOwnerDrawState.odHotLight) != 0) {
					a.ACanvas.Brush.Color = (TColor)(-16777187);
					a.ACanvas.Font.Color = (TColor)(-16777202);
				}
				else if (a.TopLevel) a.ACanvas.Brush.Color = (TColor)(-16777186);
			}
			if (!a.Selected || a.WinXP) a.ACanvas.FillRect(a.ARect);
			if (a.ParentMenu != null) a.Alignment = TPopupAlignment.paLeft;
			else if (a.ParentMenu is TPopupMenu) a.Alignment = (a.ParentMenu as TPopupMenu).Alignment;
			else a.Alignment = TPopupAlignment.paLeft;
			// The glyph box starts one pixel inside the item's top-left corner; its right and
			// bottom edges are set below from the glyph size.
			a.GlyphRect.Left = a.ARect.Left + 1;
			a.GlyphRect.Top = a.ARect.Top + 1;
			// A separator has no glyph. The box collapses to a negative width, so the later frame
			// inflation and caption offset still leave the text's left edge near zero (Right -4
			// becomes -2, and the caption starts at -2 + 1 + 2 = 1).
			if (Elrevia.Delphi.System.Unit.WStrCmp(Self.Caption, "-") == 0) {
				a.ACanvas.FillRect(a.ARect);
				a.GlyphRect.Left = 0;
				a.GlyphRect.Right = -4;
				a.DrawGlyph = false;
			}
			else {
				// An image-list glyph is used when ImageIndex is inside the list, or when the item
				// is checked and has no non-empty bitmap of its own. Otherwise a non-empty FBitmap
				// is drawn in a fixed 16x16 box.
				a.DrawImage = a.ImageList != null && (Self.ImageIndex > -1 && Self.ImageIndex < a.ImageList.Count || Self.Checked && Self.FBitmap is not { Empty: false });
				if (a.DrawImage || Self.FBitmap is { Empty: false }) {
					a.DrawGlyph = true;
					if (a.DrawImage) {
						// Example: with a 16x16 image list and ARect starting at (0,0), the box is
						// (1,1,17,17).
						a.GlyphRect.Right = a.GlyphRect.Left + a.ImageList.Width;
						a.GlyphRect.Bottom = a.GlyphRect.Top + a.ImageList.Height;
					}
					else {
						a.GlyphRect.Right = a.GlyphRect.Left + CMonoBitmapWidth;
						a.GlyphRect.Bottom = a.GlyphRect.Top + CMonoBitmapHeight;
					}
					// Outside XP, checked items get a box one pixel larger, filled with a pattern
					// brush when not selected or a solid colour when selected. The brush colour is
					// then restored and the box's top-left is pushed in one pixel, so the glyph
					// sits inside the shaded area.
					if (Self.Checked && !a.WinXP) {
						{
							ref var with1 = ref a.GlyphRect;
							with1.Right = with1.Right + 1;
						}
						{
							ref var with2 = ref a.GlyphRect;
							with2.Bottom = with2.Bottom + 1;
						}
						a.OldBrushColor = a.ACanvas.Brush.Color;
						if ((a.State & TOwnerDrawState.odSelected) == 0) {
							a.OldBrushColor = a.ACanvas.Brush.Color;
							a.ACanvas.Brush.Bitmap = Elrevia.Vcl.Graphics.Unit.AllocPatternBitmap((TColor)(-16777201), (TColor)(-16777196));
							a.ACanvas.FillRect(a.GlyphRect);
						}
						else {
							a.ACanvas.Brush.Color = (TColor)(-16777201);
							a.ACanvas.FillRect(a.GlyphRect);
						}
						a.ACanvas.Brush.Color = a.OldBrushColor;
						{
							ref var with3 = ref a.GlyphRect;
							with3.Left = with3.Left + 1;
						}
						{
							ref var with4 = ref a.GlyphRect;
							with4.Top = with4.Top + 1;
						}
					}
					if (a.DrawImage) {
						if (Self.ImageIndex > -1 && Self.ImageIndex < a.ImageList.Count)
							a.ImageList.Draw(a.ACanvas, a.GlyphRect.Left, a.GlyphRect.Top, Self.ImageIndex, Self.Enabled);
						else {
							// For a checked item without an in-range image, a transparent bitmap
							// loaded through LoadBitmap is centred in the box. The font colour is
							// parked in OldBrushColor around the draw and restored, and the
							// temporary TBitmap is freed in finally even if drawing throws.
							a.Glyph = new TBitmap();
							try {
								a.Glyph.Transparent = true;
								a.Glyph.Handle = Elrevia.Vcl.Windows.Unit.LoadBitmap(0, 32760);
								a.OldBrushColor = a.ACanvas.Font.Color;
								a.ACanvas.Font.Color = (TColor)(-16777198);
								a.ACanvas.Draw(a.GlyphRect.Left + (a.GlyphRect.Right - a.GlyphRect.Left - a.Glyph.Width) / 2 + 1, a.GlyphRect.Top + (a.GlyphRect.Bottom - a.GlyphRect.Top - a.Glyph.Height) / 2 + 1, a.Glyph);
								a.ACanvas.Font.Color = a.OldBrushColor;
							}
							finally {
								a.Glyph.Free();
							}
						}
					}
					else {
						// A bitmap narrower or shorter than the box is centred at its own size; a
						// larger one is stretched to the box. Example: a 10-pixel-wide bitmap in a
						// box from 1 to 17 gets Left 1 + (16 - 10) / 2 + 1 = 5 and Right 15.
						// SaveRect then restores the full box for framing.
						a.SaveRect = a.GlyphRect;
						if (Self.FBitmap.Width < a.GlyphRect.Right - a.GlyphRect.Left) {
							a.GlyphRect.Left = a.GlyphRect.Left + (a.GlyphRect.Right - a.GlyphRect.Left - Self.FBitmap.Width) / 2 + 1;
							a.GlyphRect.Right = a.GlyphRect.Left + Self.FBitmap.Width;
						}
						if (Self.FBitmap.Height < a.GlyphRect.Bottom - a.GlyphRect.Top) {
							a.GlyphRect.Top = a.GlyphRect.Top + (a.GlyphRect.Bottom - a.GlyphRect.Top - Self.FBitmap.Height) / 2 + 1;
							a.GlyphRect.Bottom = a.GlyphRect.Top + Self.FBitmap.Height;
						}
						a.ACanvas.StretchDraw(a.GlyphRect, Self.FBitmap);
						a.GlyphRect = a.SaveRect;
					}
					// Checked items lose one pixel on the right and bottom before the frame
					// inflation below.
					if (Self.Checked) {
						{
							ref var with5 = ref a.GlyphRect;
							with5.Right = with5.Right - 1;
						}
						{
							ref var with6 = ref a.GlyphRect;
							with6.Bottom = with6.Bottom - 1;
						}
					}
				}
				else {
					// With no glyph, popup items still reserve an image-list-sized box, so their
					// captions line up with siblings that have images. Top-level items and menus
					// without a list get an empty box.
					if (a.ImageList != null && !a.TopLevel) {
						a.GlyphRect.Right = a.GlyphRect.Left + a.ImageList.Width;
						a.GlyphRect.Bottom = a.GlyphRect.Top + a.ImageList.Height;
					}
					else {
						a.GlyphRect.Right = a.GlyphRect.Left;
						a.GlyphRect.Bottom = a.GlyphRect.Top;
					}
					a.DrawGlyph = false;
				}
			}
			{
				// Inflates the glyph box by one pixel on the left and top and two on the right and
				// bottom to form the frame; the 16x16 example becomes (0,0,19,19).
				ref var with7 = ref a.GlyphRect;
				with7.Left = with7.Left - 1;
			}
			{
				ref var with8 = ref a.GlyphRect;
				with8.Top = with8.Top - 1;
			}
			{
				ref var with9 = ref a.GlyphRect;
				with9.Right = with9.Right + 2;
			}
			{
				ref var with10 = ref a.GlyphRect;
				with10.Bottom = with10.Bottom + 2;
			}
			// Outside XP, a checked item, or a selected one with a glyph, gets an edge around the
			// box; its style is picked from EdgeStyle by the checked flag.
			if (Self.Checked || (a.Selected && a.DrawGlyph))
				if (!a.WinXP) Elrevia.Vcl.Windows.Unit.DrawEdge(a.ACanvas.Handle, ref a.GlyphRect, (uint)Unit.EdgeStyle[Self.Checked ? 1 : 0], 15u);
			// When there is a glyph, the selected highlight starts just right of the glyph frame
			// so the frame stays visible; otherwise it covers all of ARect.
			if (a.Selected) {
				if (a.DrawGlyph) a.ARect.Left = a.GlyphRect.Right + 1;
				if (!a.Win98Plus || !a.TopLevel) a.ACanvas.Brush.Color = (TColor)(-16777203);
				a.ACanvas.FillRect(a.ARect);
			}
			// Top-level items under Win98Plus but not XP get an edge of one style when selected
			// and another when hot. Unselected ones have the text moved up one pixel.
			if (a.TopLevel && a.Win98Plus && !a.WinXP) {
				if (a.Selected)
					Elrevia.Vcl.Windows.Unit.DrawEdge(a.ACanvas.Handle, ref a.ARect, 2u, 15u);
				else if ((a.State & TOwnerDrawState.odHotLight) != 0)
					Elrevia.Vcl.Windows.Unit.DrawEdge(a.ACanvas.Handle, ref a.ARect, 4u, 15u);
				if (!a.Selected) Elrevia.Vcl.Types.Unit.OffsetRect(ref a.ARect, 0, -1);
			}
			// The caption area begins one pixel past the glyph frame and is then inset two pixels
			// on the left and one on the right. In the 16x16 example the text starts at x = 22.
			if (!a.Selected || !a.DrawGlyph) a.ARect.Left = a.GlyphRect.Right + 1;
			{
				ref var with11 = ref a.ARect;
				with11.Left = with11.Left + 2;
			}
			{
				ref var with12 = ref a.ARect;
				with12.Right = with12.Right - 1;
			}
			// Draw flags combine fixed bits with the alignment entry. Under the Win2K flag, one
			// extra bit is added when the state carries odNoAccel.
			a.DrawStyle = 96 | Unit.Alignments[((byte)(a.Alignment))];
			if (a.Win2K && (a.State & TOwnerDrawState.odNoAccel) != 0) a.DrawStyle |= 1048576;
			a.SaveRect = a.ARect;
			if ((a.State & TOwnerDrawState.odDefault) != 0) a.ACanvas.Font.Style = TFontStyles.fsBold;
			// The first DoDrawText call passes the same extra flag bits MeasureItem uses to size
			// text, so it only resizes ARect to the caption. The offset then centres that
			// rectangle within SaveRect. Example: a 20-pixel row and a 14-pixel caption move the
			// text down (20 - 14) / 2 = 3.
			Self.DoDrawText(a.ACanvas, Self.Caption, ref a.ARect, a.Selected, a.DrawStyle | 1024 | 256);
			Elrevia.Vcl.Types.Unit.OffsetRect(ref a.ARect, 0, (a.SaveRect.Bottom - a.SaveRect.Top - (a.ARect.Bottom - a.ARect.Top)) / 2);
			if (a.TopLevel && a.Selected && a.Win98Plus && !a.WinXP) Elrevia.Vcl.Types.Unit.OffsetRect(ref a.ARect, 1, 0);
			Self.DoDrawText(a.ACanvas, Self.Caption, ref a.ARect, a.Selected, a.DrawStyle);
			// Popup items with a shortcut draw its text from the caption's right edge to ten
			// pixels short of the item's right edge.
			if ((ushort)(Self.ShortCut) != 0 && !a.TopLevel) {
				a.ARect.Left = a.ARect.Right;
				a.ARect.Right = a.SaveRect.Right - 10;
				Self.DoDrawText(a.ACanvas, Unit.ShortCutToText(Self.ShortCut), ref a.ARect, a.Selected, 2);
			}
		}
		/// <summary>
		/// Mirrored painter, used for right-to-left menus and for items with no parent menu. The
		/// glyph box is anchored at ARect.Right - 1 and grows leftwards, the highlight and caption
		/// end left of it, and the shortcut is drawn near the left edge.
		/// </summary>
		private static void AdvancedMenus(TMenuItem Self, ref MenuDrawItemState a) {
			const short CMonoBitmapWidth = 16;
			const short CMonoBitmapHeight = 16;
			if (a.WinXP) {
				if ((a.State & TOwnerDrawState.odSelected) != 0 || (a.State & TOwnerDrawState.odHotLight) != 0) {
					a.ACanvas.Brush.Color = (TColor)(-16777187);
					a.ACanvas.Font.Color = (TColor)(-16777202);
				}
				else if (a.TopLevel) a.ACanvas.Brush.Color = (TColor)(-16777186);
			}
			// Unlike the left-to-right path, a selected checked item under the XP flag keeps its
			// existing background here.
			if (!a.Selected || (a.WinXP && !Self.Checked)) a.ACanvas.FillRect(a.ARect);
			if (a.ParentMenu != null) a.Alignment = TPopupAlignment.paLeft;
			else if (a.ParentMenu is TPopupMenu) a.Alignment = (a.ParentMenu as TPopupMenu).Alignment;
			else a.Alignment = TPopupAlignment.paLeft;
			a.GlyphRect.Right = a.ARect.Right - 1;
			a.GlyphRect.Top = a.ARect.Top + 1;
			if (Elrevia.Delphi.System.Unit.WStrCmp(Self.Caption, "-") == 0) {
				a.ACanvas.FillRect(a.ARect);
				a.GlyphRect.Left = a.GlyphRect.Right + 2;
				a.GlyphRect.Right = 0;
				a.DrawGlyph = false;
			}
			else {
				a.DrawImage = a.ImageList != null && (Self.ImageIndex > -1 && Self.ImageIndex < a.ImageList.Count || Self.Checked && Self.FBitmap is not { Empty: false });
				if (a.DrawImage || Self.FBitmap is { Empty: false }) {
					a.DrawGlyph = true;
					if (a.DrawImage) {
						a.GlyphRect.Left = a.GlyphRect.Right - a.ImageList.Width;
						a.GlyphRect.Bottom = a.GlyphRect.Top + a.ImageList.Height;
					}
					else {
						a.GlyphRect.Left = a.GlyphRect.Right - CMonoBitmapWidth;
						a.GlyphRect.Bottom = a.GlyphRect.Top + CMonoBitmapHeight;
					}
					if (Self.Checked) {
						{
							ref var with1 = ref a.GlyphRect;
							with1.Left = with1.Left - 1;
						}
						{
							ref var with2 = ref a.GlyphRect;
							with2.Bottom = with2.Bottom + 1;
						}
						a.OldBrushColor = a.ACanvas.Brush.Color;
						if ((a.State & TOwnerDrawState.odSelected) == 0) {
							a.OldBrushColor = a.ACanvas.Brush.Color;
							a.ACanvas.Brush.Bitmap = Elrevia.Vcl.Graphics.Unit.AllocPatternBitmap((TColor)(-16777201), (TColor)(-16777196));
							a.ACanvas.FillRect(a.GlyphRect);
						}
						else {
							a.ACanvas.Brush.Color = (TColor)(-16777201);
							a.ACanvas.FillRect(a.GlyphRect);
						}
						a.ACanvas.Brush.Color = a.OldBrushColor;
						{
							ref var with3 = ref a.GlyphRect;
							with3.Right = with3.Right - 1;
						}
						{
							ref var with4 = ref a.GlyphRect;
							with4.Top = with4.Top + 1;
						}
					}
					if (a.DrawImage) {
						if (Self.ImageIndex > -1 && Self.ImageIndex < a.ImageList.Count)
							a.ImageList.Draw(a.ACanvas, a.GlyphRect.Left, a.GlyphRect.Top, Self.ImageIndex, Self.Enabled);
						else {
							a.Glyph = new TBitmap();
							try {
								a.Glyph.Transparent = true;
								a.Glyph.Handle = Elrevia.Vcl.Windows.Unit.LoadBitmap(0, 32760);
								a.OldBrushColor = a.ACanvas.Font.Color;
								a.ACanvas.Font.Color = (TColor)(-16777198);
								a.ACanvas.Draw(a.GlyphRect.Left + (a.GlyphRect.Right - a.GlyphRect.Left - a.Glyph.Width) / 2 + 1, a.GlyphRect.Top + (a.GlyphRect.Bottom - a.GlyphRect.Top - a.Glyph.Height) / 2 + 1, a.Glyph);
								a.ACanvas.Font.Color = a.OldBrushColor;
							}
							finally {
								a.Glyph.Free();
							}
						}
					}
					else {
						a.SaveRect = a.GlyphRect;
						if (Self.FBitmap.Width < a.GlyphRect.Right - a.GlyphRect.Left) {
							// Centring mirrors the left-to-right case from the right edge. A
							// 10-pixel bitmap in a 16-wide box ending at 99 gets Right 99 - 3 + 1
							// = 97 and Left 87.
							a.GlyphRect.Right = a.GlyphRect.Right - (a.GlyphRect.Right - a.GlyphRect.Left - Self.FBitmap.Width) / 2 + 1;
							a.GlyphRect.Left = a.GlyphRect.Right - Self.FBitmap.Width;
						}
						if (Self.FBitmap.Height < a.GlyphRect.Bottom - a.GlyphRect.Top) {
							a.GlyphRect.Top = a.GlyphRect.Top + (a.GlyphRect.Bottom - a.GlyphRect.Top - Self.FBitmap.Height) / 2 + 1;
							a.GlyphRect.Bottom = a.GlyphRect.Top + Self.FBitmap.Height;
						}
						a.ACanvas.StretchDraw(a.GlyphRect, Self.FBitmap);
						a.GlyphRect = a.SaveRect;
					}
					if (Self.Checked) {
						{
							ref var with5 = ref a.GlyphRect;
							with5.Right = with5.Right - 1;
						}
						{
							ref var with6 = ref a.GlyphRect;
							with6.Bottom = with6.Bottom - 1;
						}
					}
				}
				else {
					if (a.ImageList != null && !a.TopLevel) {
						a.GlyphRect.Left = a.GlyphRect.Right - a.ImageList.Width;
						a.GlyphRect.Bottom = a.GlyphRect.Top + a.ImageList.Height;
					}
					else {
						a.GlyphRect.Left = a.GlyphRect.Right;
						a.GlyphRect.Bottom = a.GlyphRect.Top;
					}
					a.DrawGlyph = false;
				}
			}
			{
				ref var with7 = ref a.GlyphRect;
				with7.Left = with7.Left - 1;
			}
			{
				ref var with8 = ref a.GlyphRect;
				with8.Top = with8.Top - 1;
			}
			{
				ref var with9 = ref a.GlyphRect;
				with9.Right = with9.Right + 2;
			}
			{
				ref var with10 = ref a.GlyphRect;
				with10.Bottom = with10.Bottom + 2;
			}
			// Here every checked item gets the edge regardless of the XP flag; selected items with
			// a glyph are framed only outside XP.
			if (Self.Checked || (a.Selected && a.DrawGlyph && !a.WinXP)) Elrevia.Vcl.Windows.Unit.DrawEdge(a.ACanvas.Handle, ref a.GlyphRect, (uint)Unit.EdgeStyle[Self.Checked ? 1 : 0], 15u);
			if (a.Selected) {
				if (a.DrawGlyph) a.ARect.Right = a.GlyphRect.Left - 1;
				if (!a.Win98Plus || !a.TopLevel) a.ACanvas.Brush.Color = (TColor)(-16777203);
				a.ACanvas.FillRect(a.ARect);
			}
			if (a.TopLevel && a.Win98Plus && !a.WinXP) {
				if (a.Selected)
					Elrevia.Vcl.Windows.Unit.DrawEdge(a.ACanvas.Handle, ref a.ARect, 2u, 15u);
				else if ((a.State & TOwnerDrawState.odHotLight) != 0)
					Elrevia.Vcl.Windows.Unit.DrawEdge(a.ACanvas.Handle, ref a.ARect, 4u, 15u);
				if (!a.Selected) Elrevia.Vcl.Types.Unit.OffsetRect(ref a.ARect, 0, -1);
			}
			// The caption's right edge stops one pixel left of the glyph frame.
			if (!a.Selected || a.DrawGlyph == false) a.ARect.Right = a.GlyphRect.Left - 1;
			{
				ref var with11 = ref a.ARect;
				with11.Left = with11.Left + 2;
			}
			{
				ref var with12 = ref a.ARect;
				with12.Right = with12.Right - 1;
			}
			a.DrawStyle = 96 | Unit.Alignments[((byte)(a.Alignment))];
			if (a.Win2K && (a.State & TOwnerDrawState.odNoAccel) != 0) a.DrawStyle |= 1048576;
			a.SaveRect = a.ARect;
			if ((a.State & TOwnerDrawState.odDefault) != 0) a.ACanvas.Font.Style = TFontStyles.fsBold;
			Self.DoDrawText(a.ACanvas, Self.Caption, ref a.ARect, a.Selected, a.DrawStyle | 1024 | 256);
			// After measuring, only the height of ARect is kept. Its left and right edges go back
			// to the saved caption area before vertical centring.
			a.ARect.Left = a.SaveRect.Left;
			a.ARect.Right = a.SaveRect.Right;
			Elrevia.Vcl.Types.Unit.OffsetRect(ref a.ARect, 0, (a.SaveRect.Bottom - a.SaveRect.Top - (a.ARect.Bottom - a.ARect.Top)) / 2);
			if (a.TopLevel && a.Selected && a.Win98Plus) Elrevia.Vcl.Types.Unit.OffsetRect(ref a.ARect, 1, 0);
			Self.DoDrawText(a.ACanvas, Self.Caption, ref a.ARect, a.Selected, a.DrawStyle);
			if ((ushort)(Self.ShortCut) != 0 && !a.TopLevel) {
				string Text = Unit.ShortCutToText(Self.ShortCut);
				// The shortcut text gets a rectangle that starts at x = 10 and is exactly its
				// measured width.
				a.ARect.Left = 10;
				a.ARect.Right = a.ARect.Left + a.ACanvas.TextWidth(Text);
				Self.DoDrawText(a.ACanvas, Text, ref a.ARect, a.Selected, 2);
			}
		}
		/// <summary>
		/// Copies the system menu width and height into the ref arguments only when the metrics
		/// query succeeds; on failure the caller's values stay as they were.
		/// </summary>
		private static void GetNonClientMetrics(ref int Height, ref int Width) {
			tagNONCLIENTMETRICS MenuMetrics = default;
			if (Elrevia.Vcl.Forms.Unit.GetNonClientMetrics(ref MenuMetrics)) {
				Width = MenuMetrics.iMenuWidth;
				Height = MenuMetrics.iMenuHeight;
			}
		}
		/// <summary>
		/// Claims a hotkey letter by finding it in LAvailable (1-based Pos) and deleting it, so a
		/// second request for the same letter fails. Example: with "ABC" available, reserving "B"
		/// leaves "AC" and returns true; reserving "B" again returns false.
		/// </summary>
		private static bool ReserveHotkey(ref HotkeyState a, [In] string AHotkey) {
			int i = Elrevia.Delphi.System.Unit.Pos(AHotkey, a.LAvailable);
			bool Result = i != 0;
			if (Result) Elrevia.Delphi.System.Unit.Delete(ref a.LAvailable, i, 1);
			return Result;
		}
		/// <summary>
		/// Snapshots the current attempt as the best. LBest gets the assigned captions from LDid
		/// plus each still-unassigned item under its current FCaption, so every queued item is
		/// listed. LBestCount counts only the assigned ones, and LBestAvailable keeps the letters
		/// left over.
		/// </summary>
		private static void SaveThisAttempt(ref HotkeyState a) {
			a.LBest.Assign(a.LDid);
			a.LBestCount = a.LDid.Count;
			{
				int index1 = 0;
				int stop1 = a.LDoing.Count - 1;
				if (stop1 >= index1) do a.LBest.AddObject((a.LDoing.get_Objects(index1) as TMenuItem).FCaption, a.LDoing.get_Objects(index1)); while (index1++ != stop1);
			}
			a.LBestAvailable = a.LAvailable;
		}
		/// <summary>
		/// Inserts "&amp;" before the 1-based character column AColumn of ACaption; column 0 leaves
		/// the caption unchanged.
		/// </summary>
		private static void AddHotkey(ref string ACaption, [In] string AHotKey, int AColumn) {
			if (AColumn != 0) Elrevia.Delphi.System.Unit.Insert("&", ref ACaption, AColumn);
		}
	}
	#endregion
}
