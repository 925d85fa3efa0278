/*
 * Wraps the UxTheme drawing API for themed controls. The constructor records two things: whether
 * the theme library loaded, and whether the common controls version passes a threshold. It then
 * asks UseThemes whether themes are active. Theme handles are opened lazily per element through
 * the Theme indexer and cached in FThemeData until UpdateThemes or Dispose closes them. Callers
 * turn an enum detail into element, part and state with GetElementDetails, then hand those details
 * to the Draw methods, which fetch the element's handle and forward part and state to UxTheme.
 * ApplyThemeChange reloads this state and then raises OnThemeChange.
 */
namespace Elrevia.Vcl.Themes {
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using System.Security.Permissions;
	
	using Elrevia.Delphi;
	
	using Elrevia.Delphi.System;
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.Graphics;
	using Elrevia.Vcl.ComCtrls;
	using Elrevia.Vcl.Controls;
	using Elrevia.Vcl.Forms;
	using Elrevia.Vcl.Menus;
	using Elrevia.Vcl.StdCtrls;
	using Elrevia.Vcl.Types;
	using Elrevia.Vcl.UxTheme;
	using Elrevia.Vcl.Windows;
	
	using Elrevia.Vcl.Themes;
	using System.Reflection;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Holds the theme state for its users: two capability flags, the current UseThemes answer, the
	/// cached theme handles and a single change handler. Every drawing and query method resolves
	/// its handle through the Theme indexer, so a handle is opened the first time any method needs
	/// that element and reused afterwards.
	/// </summary>
	public class TThemeServices : IDisposable
	{
		/// <summary>
		/// Win32 values used only by PaintBorder: two GetWindowLong indices, the client-edge
		/// extended style bit, the two scroll bar style bits, the scroll bar size metrics and the
		/// button-face system color index.
		/// </summary>
		private const int GWL_EXSTYLE = -20;
		private const int GWL_STYLE = -16;
		private const int WS_EX_CLIENTEDGE = 0x200;
		private const int WS_HSCROLL = 0x100000;
		private const int WS_VSCROLL = 0x200000;
		private const int SM_CXVSCROLL = 2;
		private const int SM_CYHSCROLL = 3;
		private const int COLOR_BTNFACE = 15;
		
		/// <summary>
		/// Set once in the constructor from the common controls version check and never changed
		/// afterwards; GetThemesEnabled requires it.
		/// </summary>
		internal bool FNewComCtrls;
		/// <summary>
		/// Result of InitThemeLibrary, fixed at construction and exposed read-only through
		/// ThemesAvailable.
		/// </summary>
		internal bool FThemesAvailable;
		/// <summary>
		/// Latest answer from UseThemes, refreshed by UpdateThemes. GetTheme opens handles only
		/// while it is true, and UpdateThemes closes handles only when it was true, so while it is
		/// false every FThemeData slot is 0.
		/// </summary>
		internal bool FUseThemes;
		/// <summary>
		/// Single handler slot behind OnThemeChange; it holds at most one delegate because the
		/// event's add accessor overwrites it.
		/// </summary>
		internal TNotifyEvent FOnThemeChange;
		/// <summary>
		/// Set by Dispose after the handles are closed, so a second Dispose skips the unload.
		/// </summary>
		protected internal bool Disposed_;
		/// <summary>
		/// Theme handle cache indexed by the ordinal of TThemedElement, with 0 marking a slot not
		/// yet opened or already closed. Its length of 24 is also the stop value of the loop in
		/// UnloadThemeData.
		/// </summary>
		internal int[] FThemeData = new int[24];
		
		/// <summary>
		/// Returns the cached handle for Element, opening it on first request while themes are in
		/// use. If OpenThemeData returns 0, the slot stays 0 and the next call tries again. When
		/// FUseThemes is false, no handle is opened and 0 is returned, which the UxTheme calls in
		/// the Draw methods then receive.
		/// </summary>
		internal int GetTheme(TThemedElement Element)
		{
			if (FUseThemes && (FThemeData[(int)Element] == ((0))))
				FThemeData[(int)Element] = Elrevia.Vcl.UxTheme.Unit.OpenThemeData((uint)(0), Unit.ThemeDataNames(Element));
			return FThemeData[(int)Element];
		}
		
		/// <summary>
		/// Themes count as enabled only when all three flags are true: the theme library loaded,
		/// UseThemes said yes at the last UpdateThemes, and the common controls version passed the
		/// constructor's check. If any one is false, the result is false.
		/// </summary>
		internal bool GetThemesEnabled()
		{
			bool result;
			if (!FThemesAvailable || !FUseThemes || !FNewComCtrls)
				result = false;
			else
				result = true;
			return result;
		}
		
		/// <summary>
		/// Raises the change notification with this object as sender and does nothing when no
		/// handler is assigned. It is virtual, so a subclass can add work around the call.
		/// </summary>
		protected virtual void DoOnThemeChange()
		{
			if (FOnThemeChange != null)
				FOnThemeChange(this);
		}
		
		/// <summary>
		/// Closes every open handle in FThemeData and zeroes its slot, so later GetTheme calls
		/// reopen fresh data for the current theme. The do-while visits teButton first, then steps
		/// the element up one ordinal per pass and stops once the ordinal equals the array length.
		/// Slots that are already 0 are skipped instead of being closed.
		/// </summary>
		protected void UnloadThemeData()
		{
			{
				TThemedElement e = TThemedElement.teButton;
				do
				{
					if (FThemeData[(int)e] != ((0)))
					{
						Elrevia.Vcl.UxTheme.Unit.CloseThemeData(FThemeData[(int)e]);
						// Zeroing the slot lets GetTheme treat it as unopened. It also keeps a
						// second unload from closing the same handle twice.
						FThemeData[(int)e] = 0;
					}
					// The element is stepped through its byte ordinal because the enum has no
					// increment of its own.
					e = (TThemedElement)((byte)e + 1);
				} while ((int)e != FThemeData.Length);
			}
		}
		
		/// <summary>
		/// Forces the class constructor of the Unit type named here to run before TThemeServices is
		/// first used, so its static initialization is done before the instance constructor calls
		/// into the theme and common controls units.
		/// </summary>
		static TThemeServices()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		
		/// <summary>
		/// The order matters. The two capability checks are stored first, then UpdateThemes queries
		/// UseThemes. Since FUseThemes starts false, this first UpdateThemes has no handles to
		/// unload.
		/// </summary>
		public TThemeServices()
		{
			FThemesAvailable = Elrevia.Vcl.UxTheme.Unit.InitThemeLibrary();
			// The common controls version is compared with a fixed threshold. If it falls short,
			// ThemesEnabled stays false for this object's whole lifetime, whatever UseThemes
			// reports later.
			FNewComCtrls = Elrevia.Vcl.ComCtrls.Unit.GetComCtlVersion() >= 393216;
			UpdateThemes();
		}
		
		/// <summary>
		/// Closes all cached theme handles once. Disposed_ is set afterwards, so repeated calls
		/// skip the unload and the SuppressFinalize call.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				UnloadThemeData();
				System.GC.SuppressFinalize(this);
				Disposed_ = true;
			}
		}
		
		/// <summary>
		/// Call after the system theme changes. UpdateThemes first closes stale handles and
		/// re-reads UseThemes, and only then is the handler notified, so a handler that repaints
		/// draws with handles for the new theme.
		/// </summary>
		public void ApplyThemeChange()
		{
			UpdateThemes();
			DoOnThemeChange();
		}
		
		/// <summary>
		/// Resolves a TColor, including system color values, through the Graphics unit's ColorToRGB
		/// and returns the result reinterpreted as unsigned.
		/// </summary>
		public uint ColorToRGB(TColor Color)
		{
			return ((uint)(Elrevia.Vcl.Graphics.Unit.ColorToRGB(Color)));
		}
		
		/// <summary>
		/// Gives the same result as the one-argument overload.
		/// </summary>
		public uint ColorToRGB(TColor Color, nint Details)
		{
			return ((uint)(Elrevia.Vcl.Graphics.Unit.ColorToRGB(Color)));
		}
		
		/// <summary>
		/// A color with the top bit clear is a plain RGB value and is returned unchanged. With the
		/// top bit set, the low 31 bits are taken as a system color index and looked up in the
		/// theme of Details.Element, so the color follows the active visual style. For example,
		/// 0x80000005 is masked to index 5 before GetThemeSysColor is called.
		/// </summary>
		public uint ColorToRGB(TColor Color, TThemedElementDetails Details)
		{
			if (((int)Color & int.MinValue) == 0)
				return ((uint)((Color)));
			else
				return Elrevia.Vcl.UxTheme.Unit.GetThemeSysColor(this[Details.Element], (int)Color & int.MaxValue);
		}
		
		/// <summary>
		/// Asks UxTheme for the area inside the part's borders for the given bounding rectangle and
		/// DC. The result comes back through the out parameter and is returned unchanged.
		/// </summary>
		public TRect ContentRect([HDC] uint DC, TThemedElementDetails Details, TRect BoundingRect)
		{
			TRect RESULT;
			Elrevia.Vcl.UxTheme.Unit.GetThemeBackgroundContentRect(this[Details.Element], DC, Details.Part, Details.State, BoundingRect, out RESULT);
			return RESULT;
		}
		
		/// <summary>
		/// Draws the themed edge into R and passes a null pointer where UxTheme could report a
		/// content rectangle.
		/// </summary>
		public void DrawEdge([HDC] uint DC, TThemedElementDetails Details, [In] TRect R, uint Edge, uint Flags)
		{
			Elrevia.Vcl.UxTheme.Unit.DrawThemeEdge(this[Details.Element], DC, Details.Part, Details.State, R, Edge, Flags, IntPtr.Zero);
		}
		
		/// <summary>
		/// Same drawing as the other DrawEdge, but UxTheme reports through ContentRect the area
		/// left inside the edge it drew.
		/// </summary>
		public void DrawEdge([HDC] uint DC, TThemedElementDetails Details, [In] TRect R, uint Edge, uint Flags, out TRect ContentRect)
		{
			Elrevia.Vcl.UxTheme.Unit.DrawThemeEdge(this[Details.Element], DC, Details.Part, Details.State, R, Edge, Flags, out ContentRect);
		}
		
		/// <summary>
		/// Paints the part's background into R on DC with no clip rectangle. The element handle
		/// comes from the indexer; part and state come from Details.
		/// </summary>
		public void DrawElement([HDC] uint DC, TThemedElementDetails Details, [In] TRect R)
		{
			Elrevia.Vcl.UxTheme.Unit.DrawThemeBackground(this[Details.Element], DC, Details.Part, Details.State, R, IntPtr.Zero);
		}
		
		/// <summary>
		/// Same as the three-argument DrawElement, but UxTheme limits painting to ClipRect.
		/// </summary>
		public void DrawElement([HDC] uint DC, TThemedElementDetails Details, [In] TRect R, TRect ClipRect)
		{
			Elrevia.Vcl.UxTheme.Unit.DrawThemeBackground(this[Details.Element], DC, Details.Part, Details.State, R, ClipRect);
		}
		
		/// <summary>
		/// Draws image Index from the image list himl inside R, in the style of the given themed
		/// part and state.
		/// </summary>
		public void DrawIcon([HDC] uint DC, TThemedElementDetails Details, [In] TRect R, int himl, int Index)
		{
			Elrevia.Vcl.UxTheme.Unit.DrawThemeIcon(this[Details.Element], DC, Details.Part, Details.State, R, himl, Index);
		}
		
		/// <summary>
		/// Paints the parent window's background behind Window onto Target for the whole control,
		/// with no transparency test.
		/// </summary>
		public void DrawParentBackground([HWND] uint Window, [HDC] uint Target, nint Details, bool OnlyIfTransparent)
		{
			Elrevia.Vcl.UxTheme.Unit.DrawThemeParentBackground(Window, Target, IntPtr.Zero);
		}
		
		/// <summary>
		/// When OnlyIfTransparent is set, it first asks UxTheme whether the part has transparent
		/// areas in this state and paints the parent background only if so. Otherwise it always
		/// paints. An opaque part thus skips a parent repaint it would cover completely anyway.
		/// </summary>
		public void DrawParentBackground([HWND] uint Window, [HDC] uint Target, TThemedElementDetails Details, bool OnlyIfTransparent)
		{
			bool B;
			if (OnlyIfTransparent)
				B = (Elrevia.Vcl.UxTheme.Unit.IsThemeBackgroundPartiallyTransparent(this[Details.Element], Details.Part, Details.State) != ((uint)(0)));
			else
				B = true;
			if (B)
				Elrevia.Vcl.UxTheme.Unit.DrawThemeParentBackground(Window, Target, IntPtr.Zero);
		}
		
		/// <summary>
		/// Paints the parent background onto Target limited to Bounds, with no transparency test.
		/// </summary>
		public void DrawParentBackground([HWND] uint Window, [HDC] uint Target, nint Details, bool OnlyIfTransparent, TRect Bounds)
		{
			Elrevia.Vcl.UxTheme.Unit.DrawThemeParentBackground(Window, Target, Bounds);
		}
		
		/// <summary>
		/// Combines the transparency test of the second overload with the Bounds limit of the
		/// third. Nothing is drawn when OnlyIfTransparent is set and the part reports no
		/// transparent areas.
		/// </summary>
		public void DrawParentBackground([HWND] uint Window, [HDC] uint Target, TThemedElementDetails Details, bool OnlyIfTransparent, TRect Bounds)
		{
			bool B;
			if (OnlyIfTransparent)
				B = (Elrevia.Vcl.UxTheme.Unit.IsThemeBackgroundPartiallyTransparent(this[Details.Element], Details.Part, Details.State) != ((uint)(0)));
			else
				B = true;
			if (B)
				Elrevia.Vcl.UxTheme.Unit.DrawThemeParentBackground(Window, Target, Bounds);
		}
		
		/// <summary>
		/// Draws S with the theme's font and color for the part. The character count is the
		/// string's length, and a null S is sent with count 0. Flags and Flags2 pass through
		/// unchanged.
		/// </summary>
		public void DrawText([HDC] uint DC, TThemedElementDetails Details, [In] string S, TRect R, uint Flags, uint Flags2)
		{
			Elrevia.Vcl.UxTheme.Unit.DrawThemeText(this[Details.Element], DC, Details.Part, Details.State, S, (S != null) ? S.Length : 0, Flags, Flags2, R);
		}
		
		/// <summary>
		/// Maps a button detail to the button element, a part number and a state. The state is the
		/// detail's ordinal minus a fixed base for its group, plus one. In the radio button group
		/// with base 7, an ordinal of 9 gives 9 - 7 + 1 = 3. A detail matching none of the listed
		/// groups gets part 0 and a state equal to its ordinal plus one.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedButton Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.teButton;
			switch (Detail)
			{
				case TThemedButton.tbPushButtonNormal:
				case TThemedButton.tbPushButtonHot:
				case TThemedButton.tbPushButtonPressed:
				case TThemedButton.tbPushButtonDisabled:
				case TThemedButton.tbPushButtonDefaulted:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				case TThemedButton.tbRadioButtonUncheckedNormal:
				case TThemedButton.tbRadioButtonUncheckedHot:
				case TThemedButton.tbRadioButtonUncheckedPressed:
				case TThemedButton.tbRadioButtonUncheckedDisabled:
				case TThemedButton.tbRadioButtonCheckedNormal:
				case TThemedButton.tbRadioButtonCheckedHot:
				case TThemedButton.tbRadioButtonCheckedPressed:
				case TThemedButton.tbRadioButtonCheckedDisabled:
					result.Part = 2;
					result.State = ((sbyte)((byte)Detail - 7 + 1));
					break;
				case TThemedButton.tbCheckBoxUncheckedNormal:
				case TThemedButton.tbCheckBoxUncheckedHot:
				case TThemedButton.tbCheckBoxUncheckedPressed:
				case TThemedButton.tbCheckBoxUncheckedDisabled:
				case TThemedButton.tbCheckBoxCheckedNormal:
				case TThemedButton.tbCheckBoxCheckedHot:
				case TThemedButton.tbCheckBoxCheckedPressed:
				case TThemedButton.tbCheckBoxCheckedDisabled:
				case TThemedButton.tbCheckBoxMixedNormal:
				case TThemedButton.tbCheckBoxMixedHot:
				case TThemedButton.tbCheckBoxMixedPressed:
				case TThemedButton.tbCheckBoxMixedDisabled:
					// All twelve check box details share part 3 and base 15, so unchecked, checked
					// and mixed are told apart only by state. An ordinal of 20 gives 20 - 15 + 1 =
					// 6.
					result.Part = 3;
					result.State = ((sbyte)((byte)Detail - 15 + 1));
					break;
				case TThemedButton.tbGroupBoxNormal:
				case TThemedButton.tbGroupBoxDisabled:
					result.Part = 4;
					result.State = ((sbyte)((byte)Detail - 27 + 1));
					break;
				case TThemedButton.tbUserButton:
					result.Part = 5;
					result.State = ((sbyte)((byte)Detail - 29 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Only tcTimeNormal gets part 1, with base 2, so an ordinal of 2 gives state 1. Every
		/// other value becomes part 0 with state equal to its ordinal plus one.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedClock Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.teClock;
			switch (Detail)
			{
				case TThemedClock.tcTimeNormal:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// The four drop-down button details share part 1 and differ only in state. An ordinal of 4
		/// would give 4 - 2 + 1 = 3.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedComboBox Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.teComboBox;
			switch (Detail)
			{
				case TThemedComboBox.tcDropDownButtonNormal:
				case TThemedComboBox.tcDropDownButtonHot:
				case TThemedComboBox.tcDropDownButtonPressed:
				case TThemedComboBox.tcDropDownButtonDisabled:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Seven text details share part 1 with base 2; the caret is part 2 with base 9, so an
		/// ordinal of 9 gives state 1. PaintBorder takes its frame details from this method with
		/// teEditTextNormal.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedEdit Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.teEdit;
			switch (Detail)
			{
				case TThemedEdit.teEditTextNormal:
				case TThemedEdit.teEditTextHot:
				case TThemedEdit.teEditTextSelected:
				case TThemedEdit.teEditTextDisabled:
				case TThemedEdit.teEditTextFocused:
				case TThemedEdit.teEditTextReadOnly:
				case TThemedEdit.teEditTextAssist:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				case TThemedEdit.teEditCaret:
					result.Part = 2;
					result.State = ((sbyte)((byte)Detail - 9 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Twelve parts, each with its own base. In the pin group, with base 8, an ordinal of 13
		/// would give state 6; in the special expand group, with base 29, an ordinal of 31 would
		/// give state 3.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedExplorerBar Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.teExplorerBar;
			switch (Detail)
			{
				case TThemedExplorerBar.tebHeaderBackgroundNormal:
				case TThemedExplorerBar.tebHeaderBackgroundHot:
				case TThemedExplorerBar.tebHeaderBackgroundPressed:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				case TThemedExplorerBar.tebHeaderCloseNormal:
				case TThemedExplorerBar.tebHeaderCloseHot:
				case TThemedExplorerBar.tebHeaderClosePressed:
					result.Part = 2;
					result.State = ((sbyte)((byte)Detail - 5 + 1));
					break;
				case TThemedExplorerBar.tebHeaderPinNormal:
				case TThemedExplorerBar.tebHeaderPinHot:
				case TThemedExplorerBar.tebHeaderPinPressed:
				case TThemedExplorerBar.tebHeaderPinSelectedNormal:
				case TThemedExplorerBar.tebHeaderPinSelectedHot:
				case TThemedExplorerBar.tebHeaderPinSelectedPressed:
					result.Part = 3;
					result.State = ((sbyte)((byte)Detail - 8 + 1));
					break;
				case TThemedExplorerBar.tebIEBarMenuNormal:
				case TThemedExplorerBar.tebIEBarMenuHot:
				case TThemedExplorerBar.tebIEBarMenuPressed:
					result.Part = 4;
					result.State = ((sbyte)((byte)Detail - 14 + 1));
					break;
				case TThemedExplorerBar.tebNormalGroupBackground:
					result.Part = 5;
					result.State = ((sbyte)((byte)Detail - 17 + 1));
					break;
				case TThemedExplorerBar.tebNormalGroupCollapseNormal:
				case TThemedExplorerBar.tebNormalGroupCollapseHot:
				case TThemedExplorerBar.tebNormalGroupCollapsePressed:
					result.Part = 6;
					result.State = ((sbyte)((byte)Detail - 18 + 1));
					break;
				case TThemedExplorerBar.tebNormalGroupExpandNormal:
				case TThemedExplorerBar.tebNormalGroupExpandHot:
				case TThemedExplorerBar.tebNormalGroupExpandPressed:
					result.Part = 7;
					result.State = ((sbyte)((byte)Detail - 21 + 1));
					break;
				case TThemedExplorerBar.tebNormalGroupHead:
					result.Part = 8;
					result.State = ((sbyte)((byte)Detail - 24 + 1));
					break;
				case TThemedExplorerBar.tebSpecialGroupBackground:
					result.Part = 9;
					result.State = ((sbyte)((byte)Detail - 25 + 1));
					break;
				case TThemedExplorerBar.tebSpecialGroupCollapseSpecial:
				case TThemedExplorerBar.tebSpecialGroupCollapseHot:
				case TThemedExplorerBar.tebSpecialGroupCollapsePressed:
					result.Part = 10;
					result.State = ((sbyte)((byte)Detail - 26 + 1));
					break;
				case TThemedExplorerBar.tebSpecialGroupExpandSpecial:
				case TThemedExplorerBar.tebSpecialGroupExpandHot:
				case TThemedExplorerBar.tebSpecialGroupExpandPressed:
					result.Part = 11;
					result.State = ((sbyte)((byte)Detail - 29 + 1));
					break;
				case TThemedExplorerBar.tebSpecialGroupHead:
					result.Part = 12;
					result.State = ((sbyte)((byte)Detail - 32 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Item, left item and right item take three states each with bases 2, 5 and 8. The sort
		/// arrows are part 4 with base 11, so an ordinal of 12 would give state 2.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedHeader Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.teHeader;
			switch (Detail)
			{
				case TThemedHeader.thHeaderItemNormal:
				case TThemedHeader.thHeaderItemHot:
				case TThemedHeader.thHeaderItemPressed:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				case TThemedHeader.thHeaderItemLeftNormal:
				case TThemedHeader.thHeaderItemLeftHot:
				case TThemedHeader.thHeaderItemLeftPressed:
					result.Part = 2;
					result.State = ((sbyte)((byte)Detail - 5 + 1));
					break;
				case TThemedHeader.thHeaderItemRightNormal:
				case TThemedHeader.thHeaderItemRightHot:
				case TThemedHeader.thHeaderItemRightPressed:
					result.Part = 3;
					result.State = ((sbyte)((byte)Detail - 8 + 1));
					break;
				case TThemedHeader.thHeaderSortArrowSortedUp:
				case TThemedHeader.thHeaderSortArrowSortedDown:
					result.Part = 4;
					result.State = ((sbyte)((byte)Detail - 11 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// The five list item details share part 1 with base 2. Group, detail, sort detail and
		/// empty text are single-detail parts 2 to 5, each with its own base.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedListview Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.teListView;
			switch (Detail)
			{
				case TThemedListview.tlListItemNormal:
				case TThemedListview.tlListItemHot:
				case TThemedListview.tlListItemSelected:
				case TThemedListview.tlListItemDisabled:
				case TThemedListview.tlListItemSelectedNotFocus:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				case TThemedListview.tlListGroup:
					result.Part = 2;
					result.State = ((sbyte)((byte)Detail - 7 + 1));
					break;
				case TThemedListview.tlListDetail:
					result.Part = 3;
					result.State = ((sbyte)((byte)Detail - 8 + 1));
					break;
				case TThemedListview.tlListSortDetail:
					result.Part = 4;
					result.State = ((sbyte)((byte)Detail - 9 + 1));
					break;
				case TThemedListview.tlEmptyText:
					result.Part = 5;
					result.State = ((sbyte)((byte)Detail - 10 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Only the menu item group spans several states, with base 2. Drop-down, bar item, bar
		/// drop-down, chevron and separator map to parts 2 to 6, each with a base of its own.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedMenu Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.teMenu;
			switch (Detail)
			{
				case TThemedMenu.tmMenuItemNormal:
				case TThemedMenu.tmMenuItemSelected:
				case TThemedMenu.tmMenuItemDemoted:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				case TThemedMenu.tmMenuDropDown:
					result.Part = 2;
					result.State = ((sbyte)((byte)Detail - 5 + 1));
					break;
				case TThemedMenu.tmMenuBarItem:
					result.Part = 3;
					result.State = ((sbyte)((byte)Detail - 6 + 1));
					break;
				case TThemedMenu.tmMenuBarDropDown:
					result.Part = 4;
					result.State = ((sbyte)((byte)Detail - 7 + 1));
					break;
				case TThemedMenu.tmChevron:
					result.Part = 5;
					result.State = ((sbyte)((byte)Detail - 8 + 1));
					break;
				case TThemedMenu.tmSeparator:
					result.Part = 6;
					result.State = ((sbyte)((byte)Detail - 9 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Four groups of four with bases 2, 6, 10 and 14. The bases step by four, matching the
		/// four details per group; an ordinal of 11 would give 11 - 10 + 1 = 2 in part 3.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedPage Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.tePage;
			switch (Detail)
			{
				case TThemedPage.tpUpNormal:
				case TThemedPage.tpUpHot:
				case TThemedPage.tpUpPressed:
				case TThemedPage.tpUpDisabled:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				case TThemedPage.tpDownNormal:
				case TThemedPage.tpDownHot:
				case TThemedPage.tpDownPressed:
				case TThemedPage.tpDownDisabled:
					result.Part = 2;
					result.State = ((sbyte)((byte)Detail - 6 + 1));
					break;
				case TThemedPage.tpUpHorzNormal:
				case TThemedPage.tpUpHorzHot:
				case TThemedPage.tpUpHorzPressed:
				case TThemedPage.tpUpHorzDisabled:
					result.Part = 3;
					result.State = ((sbyte)((byte)Detail - 10 + 1));
					break;
				case TThemedPage.tpDownHorzNormal:
				case TThemedPage.tpDownHorzHot:
				case TThemedPage.tpDownHorzPressed:
				case TThemedPage.tpDownHorzDisabled:
					result.Part = 4;
					result.State = ((sbyte)((byte)Detail - 14 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Bar, vertical bar, chunk and vertical chunk map to parts 1 to 4 with bases 2 to 5, one
		/// detail per part.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedProgress Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.teProgress;
			switch (Detail)
			{
				case TThemedProgress.tpBar:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				case TThemedProgress.tpBarVert:
					result.Part = 2;
					result.State = ((sbyte)((byte)Detail - 3 + 1));
					break;
				case TThemedProgress.tpChunk:
					result.Part = 3;
					result.State = ((sbyte)((byte)Detail - 4 + 1));
					break;
				case TThemedProgress.tpChunkVert:
					result.Part = 4;
					result.State = ((sbyte)((byte)Detail - 5 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// The band group has six details on part 3 with base 4, so an ordinal of 9 would give
		/// state 6. The two chevron groups use bases 10 and 14 for their four states each.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedRebar Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.teRebar;
			switch (Detail)
			{
				case TThemedRebar.trGripper:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				case TThemedRebar.trGripperVert:
					result.Part = 2;
					result.State = ((sbyte)((byte)Detail - 3 + 1));
					break;
				case TThemedRebar.trBandNormal:
				case TThemedRebar.trBandHot:
				case TThemedRebar.trBandPressed:
				case TThemedRebar.trBandDisabled:
				case TThemedRebar.trBandChecked:
				case TThemedRebar.trBandHotChecked:
					result.Part = 3;
					result.State = ((sbyte)((byte)Detail - 4 + 1));
					break;
				case TThemedRebar.trChevronNormal:
				case TThemedRebar.trChevronHot:
				case TThemedRebar.trChevronPressed:
				case TThemedRebar.trChevronDisabled:
					result.Part = 4;
					result.State = ((sbyte)((byte)Detail - 10 + 1));
					break;
				case TThemedRebar.trChevronVertNormal:
				case TThemedRebar.trChevronVertHot:
				case TThemedRebar.trChevronVertPressed:
				case TThemedRebar.trChevronVertDisabled:
					result.Part = 5;
					result.State = ((sbyte)((byte)Detail - 14 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// All sixteen arrow button details share part 1 and base 2, so their states run from 1 to
		/// 16 across the four directions instead of restarting per direction. From the horizontal
		/// thumb onward, each group of four has its own base, stepping by four from 18 to 46. The
		/// size box pair uses base 50.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedScrollBar Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.teScrollBar;
			switch (Detail)
			{
				case TThemedScrollBar.tsArrowBtnUpNormal:
				case TThemedScrollBar.tsArrowBtnUpHot:
				case TThemedScrollBar.tsArrowBtnUpPressed:
				case TThemedScrollBar.tsArrowBtnUpDisabled:
				case TThemedScrollBar.tsArrowBtnDownNormal:
				case TThemedScrollBar.tsArrowBtnDownHot:
				case TThemedScrollBar.tsArrowBtnDownPressed:
				case TThemedScrollBar.tsArrowBtnDownDisabled:
				case TThemedScrollBar.tsArrowBtnLeftNormal:
				case TThemedScrollBar.tsArrowBtnLeftHot:
				case TThemedScrollBar.tsArrowBtnLeftPressed:
				case TThemedScrollBar.tsArrowBtnLeftDisabled:
				case TThemedScrollBar.tsArrowBtnRightNormal:
				case TThemedScrollBar.tsArrowBtnRightHot:
				case TThemedScrollBar.tsArrowBtnRightPressed:
				case TThemedScrollBar.tsArrowBtnRightDisabled:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				case TThemedScrollBar.tsThumbBtnHorzNormal:
				case TThemedScrollBar.tsThumbBtnHorzHot:
				case TThemedScrollBar.tsThumbBtnHorzPressed:
				case TThemedScrollBar.tsThumbBtnHorzDisabled:
					result.Part = 2;
					result.State = ((sbyte)((byte)Detail - 18 + 1));
					break;
				case TThemedScrollBar.tsThumbBtnVertNormal:
				case TThemedScrollBar.tsThumbBtnVertHot:
				case TThemedScrollBar.tsThumbBtnVertPressed:
				case TThemedScrollBar.tsThumbBtnVertDisabled:
					result.Part = 3;
					result.State = ((sbyte)((byte)Detail - 22 + 1));
					break;
				case TThemedScrollBar.tsLowerTrackHorzNormal:
				case TThemedScrollBar.tsLowerTrackHorzHot:
				case TThemedScrollBar.tsLowerTrackHorzPressed:
				case TThemedScrollBar.tsLowerTrackHorzDisabled:
					result.Part = 4;
					result.State = ((sbyte)((byte)Detail - 26 + 1));
					break;
				case TThemedScrollBar.tsUpperTrackHorzNormal:
				case TThemedScrollBar.tsUpperTrackHorzHot:
				case TThemedScrollBar.tsUpperTrackHorzPressed:
				case TThemedScrollBar.tsUpperTrackHorzDisabled:
					result.Part = 5;
					result.State = ((sbyte)((byte)Detail - 30 + 1));
					break;
				case TThemedScrollBar.tsLowerTrackVertNormal:
				case TThemedScrollBar.tsLowerTrackVertHot:
				case TThemedScrollBar.tsLowerTrackVertPressed:
				case TThemedScrollBar.tsLowerTrackVertDisabled:
					result.Part = 6;
					result.State = ((sbyte)((byte)Detail - 34 + 1));
					break;
				case TThemedScrollBar.tsUpperTrackVertNormal:
				case TThemedScrollBar.tsUpperTrackVertHot:
				case TThemedScrollBar.tsUpperTrackVertPressed:
				case TThemedScrollBar.tsUpperTrackVertDisabled:
					result.Part = 7;
					result.State = ((sbyte)((byte)Detail - 38 + 1));
					break;
				case TThemedScrollBar.tsGripperHorzNormal:
				case TThemedScrollBar.tsGripperHorzHot:
				case TThemedScrollBar.tsGripperHorzPressed:
				case TThemedScrollBar.tsGripperHorzDisabled:
					result.Part = 8;
					result.State = ((sbyte)((byte)Detail - 42 + 1));
					break;
				case TThemedScrollBar.tsGripperVertNormal:
				case TThemedScrollBar.tsGripperVertHot:
				case TThemedScrollBar.tsGripperVertPressed:
				case TThemedScrollBar.tsGripperVertDisabled:
					result.Part = 9;
					result.State = ((sbyte)((byte)Detail - 46 + 1));
					break;
				case TThemedScrollBar.tsSizeBoxRightAlign:
				case TThemedScrollBar.tsSizeBoxLeftAlign:
					result.Part = 10;
					result.State = ((sbyte)((byte)Detail - 50 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Same layout as the page mapping: four groups of four with bases 2, 6, 10 and 14. An
		/// ordinal of 7 would give state 2 in part 2.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedSpin Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.teSpin;
			switch (Detail)
			{
				case TThemedSpin.tsUpNormal:
				case TThemedSpin.tsUpHot:
				case TThemedSpin.tsUpPressed:
				case TThemedSpin.tsUpDisabled:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				case TThemedSpin.tsDownNormal:
				case TThemedSpin.tsDownHot:
				case TThemedSpin.tsDownPressed:
				case TThemedSpin.tsDownDisabled:
					result.Part = 2;
					result.State = ((sbyte)((byte)Detail - 6 + 1));
					break;
				case TThemedSpin.tsUpHorzNormal:
				case TThemedSpin.tsUpHorzHot:
				case TThemedSpin.tsUpHorzPressed:
				case TThemedSpin.tsUpHorzDisabled:
					result.Part = 3;
					result.State = ((sbyte)((byte)Detail - 10 + 1));
					break;
				case TThemedSpin.tsDownHorzNormal:
				case TThemedSpin.tsDownHorzHot:
				case TThemedSpin.tsDownHorzPressed:
				case TThemedSpin.tsDownHorzDisabled:
					result.Part = 4;
					result.State = ((sbyte)((byte)Detail - 14 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Eleven parts. Only the more-programs arrow and log-off buttons groups carry three states
		/// each, with bases 4 and 12; an ordinal of 13 would give state 2 in part 9.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedStartPanel Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.teStartPanel;
			switch (Detail)
			{
				case TThemedStartPanel.tspUserPane:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				case TThemedStartPanel.tspMorePrograms:
					result.Part = 2;
					result.State = ((sbyte)((byte)Detail - 3 + 1));
					break;
				case TThemedStartPanel.tspMoreProgramsArrowNormal:
				case TThemedStartPanel.tspMoreProgramsArrowHot:
				case TThemedStartPanel.tspMoreProgramsArrowPressed:
					result.Part = 3;
					result.State = ((sbyte)((byte)Detail - 4 + 1));
					break;
				case TThemedStartPanel.tspProgList:
					result.Part = 4;
					result.State = ((sbyte)((byte)Detail - 7 + 1));
					break;
				case TThemedStartPanel.tspProgListSeparator:
					result.Part = 5;
					result.State = ((sbyte)((byte)Detail - 8 + 1));
					break;
				case TThemedStartPanel.tspPlacesList:
					result.Part = 6;
					result.State = ((sbyte)((byte)Detail - 9 + 1));
					break;
				case TThemedStartPanel.tspPlacesListSeparator:
					result.Part = 7;
					result.State = ((sbyte)((byte)Detail - 10 + 1));
					break;
				case TThemedStartPanel.tspLogOff:
					result.Part = 8;
					result.State = ((sbyte)((byte)Detail - 11 + 1));
					break;
				case TThemedStartPanel.tspLogOffButtonsNormal:
				case TThemedStartPanel.tspLogOffButtonsHot:
				case TThemedStartPanel.tspLogOffButtonsPressed:
					result.Part = 9;
					result.State = ((sbyte)((byte)Detail - 12 + 1));
					break;
				case TThemedStartPanel.tspUserPicture:
					result.Part = 10;
					result.State = ((sbyte)((byte)Detail - 15 + 1));
					break;
				case TThemedStartPanel.tspPreview:
					result.Part = 11;
					result.State = ((sbyte)((byte)Detail - 16 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Pane, gripper pane and gripper map to parts 1 to 3 with bases 2 to 4, one detail per
		/// part.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedStatus Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.teStatus;
			switch (Detail)
			{
				case TThemedStatus.tsPane:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				case TThemedStatus.tsGripperPane:
					result.Part = 2;
					result.State = ((sbyte)((byte)Detail - 3 + 1));
					break;
				case TThemedStatus.tsGripper:
					result.Part = 3;
					result.State = ((sbyte)((byte)Detail - 4 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Eight groups of five details for the tab item variants, with bases stepping by five from
		/// 2 to 37, then pane and body as single parts 9 and 10. An ordinal of 24 would give 24 -
		/// 22 + 1 = 3 in part 5.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedTab Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.teTab;
			switch (Detail)
			{
				case TThemedTab.ttTabItemNormal:
				case TThemedTab.ttTabItemHot:
				case TThemedTab.ttTabItemSelected:
				case TThemedTab.ttTabItemDisabled:
				case TThemedTab.ttTabItemFocused:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				case TThemedTab.ttTabItemLeftEdgeNormal:
				case TThemedTab.ttTabItemLeftEdgeHot:
				case TThemedTab.ttTabItemLeftEdgeSelected:
				case TThemedTab.ttTabItemLeftEdgeDisabled:
				case TThemedTab.ttTabItemLeftEdgeFocused:
					result.Part = 2;
					result.State = ((sbyte)((byte)Detail - 7 + 1));
					break;
				case TThemedTab.ttTabItemRightEdgeNormal:
				case TThemedTab.ttTabItemRightEdgeHot:
				case TThemedTab.ttTabItemRightEdgeSelected:
				case TThemedTab.ttTabItemRightEdgeDisabled:
				case TThemedTab.ttTabItemRightEdgeFocused:
					result.Part = 3;
					result.State = ((sbyte)((byte)Detail - 12 + 1));
					break;
				case TThemedTab.ttTabItemBothEdgeNormal:
				case TThemedTab.ttTabItemBothEdgeHot:
				case TThemedTab.ttTabItemBothEdgeSelected:
				case TThemedTab.ttTabItemBothEdgeDisabled:
				case TThemedTab.ttTabItemBothEdgeFocused:
					result.Part = 4;
					result.State = ((sbyte)((byte)Detail - 17 + 1));
					break;
				case TThemedTab.ttTopTabItemNormal:
				case TThemedTab.ttTopTabItemHot:
				case TThemedTab.ttTopTabItemSelected:
				case TThemedTab.ttTopTabItemDisabled:
				case TThemedTab.ttTopTabItemFocused:
					result.Part = 5;
					result.State = ((sbyte)((byte)Detail - 22 + 1));
					break;
				case TThemedTab.ttTopTabItemLeftEdgeNormal:
				case TThemedTab.ttTopTabItemLeftEdgeHot:
				case TThemedTab.ttTopTabItemLeftEdgeSelected:
				case TThemedTab.ttTopTabItemLeftEdgeDisabled:
				case TThemedTab.ttTopTabItemLeftEdgeFocused:
					result.Part = 6;
					result.State = ((sbyte)((byte)Detail - 27 + 1));
					break;
				case TThemedTab.ttTopTabItemRightEdgeNormal:
				case TThemedTab.ttTopTabItemRightEdgeHot:
				case TThemedTab.ttTopTabItemRightEdgeSelected:
				case TThemedTab.ttTopTabItemRightEdgeDisabled:
				case TThemedTab.ttTopTabItemRightEdgeFocused:
					result.Part = 7;
					result.State = ((sbyte)((byte)Detail - 32 + 1));
					break;
				case TThemedTab.ttTopTabItemBothEdgeNormal:
				case TThemedTab.ttTopTabItemBothEdgeHot:
				case TThemedTab.ttTopTabItemBothEdgeSelected:
				case TThemedTab.ttTopTabItemBothEdgeDisabled:
				case TThemedTab.ttTopTabItemBothEdgeFocused:
					result.Part = 8;
					result.State = ((sbyte)((byte)Detail - 37 + 1));
					break;
				case TThemedTab.ttPane:
					result.Part = 9;
					result.State = ((sbyte)((byte)Detail - 42 + 1));
					break;
				case TThemedTab.ttBody:
					result.Part = 10;
					result.State = ((sbyte)((byte)Detail - 43 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Three single-detail parts with bases 2 to 4; the third case name is used as it stands in
		/// the enum.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedTaskBand Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.teTaskBand;
			switch (Detail)
			{
				case TThemedTaskBand.ttbGroupCount:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				case TThemedTaskBand.ttbFlashButton:
					result.Part = 2;
					result.State = ((sbyte)((byte)Detail - 3 + 1));
					break;
				case TThemedTaskBand.ttpFlashButtonGroupMenu:
					result.Part = 3;
					result.State = ((sbyte)((byte)Detail - 4 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Only ttbTimeNormal gets part 1 with base 2; every other value falls to part 0.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedTaskBar Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.teTaskBar;
			switch (Detail)
			{
				case TThemedTaskBar.ttbTimeNormal:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Six groups of six details each, with bases stepping by six from 2 to 32. An ordinal of
		/// 10 would give 10 - 8 + 1 = 3 in part 2.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedToolBar Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.teToolBar;
			switch (Detail)
			{
				case TThemedToolBar.ttbButtonNormal:
				case TThemedToolBar.ttbButtonHot:
				case TThemedToolBar.ttbButtonPressed:
				case TThemedToolBar.ttbButtonDisabled:
				case TThemedToolBar.ttbButtonChecked:
				case TThemedToolBar.ttbButtonCheckedHot:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				case TThemedToolBar.ttbDropDownButtonNormal:
				case TThemedToolBar.ttbDropDownButtonHot:
				case TThemedToolBar.ttbDropDownButtonPressed:
				case TThemedToolBar.ttbDropDownButtonDisabled:
				case TThemedToolBar.ttbDropDownButtonChecked:
				case TThemedToolBar.ttbDropDownButtonCheckedHot:
					result.Part = 2;
					result.State = ((sbyte)((byte)Detail - 8 + 1));
					break;
				case TThemedToolBar.ttbSplitButtonNormal:
				case TThemedToolBar.ttbSplitButtonHot:
				case TThemedToolBar.ttbSplitButtonPressed:
				case TThemedToolBar.ttbSplitButtonDisabled:
				case TThemedToolBar.ttbSplitButtonChecked:
				case TThemedToolBar.ttbSplitButtonCheckedHot:
					result.Part = 3;
					result.State = ((sbyte)((byte)Detail - 14 + 1));
					break;
				case TThemedToolBar.ttbSplitButtonDropDownNormal:
				case TThemedToolBar.ttbSplitButtonDropDownHot:
				case TThemedToolBar.ttbSplitButtonDropDownPressed:
				case TThemedToolBar.ttbSplitButtonDropDownDisabled:
				case TThemedToolBar.ttbSplitButtonDropDownChecked:
				case TThemedToolBar.ttbSplitButtonDropDownCheckedHot:
					result.Part = 4;
					result.State = ((sbyte)((byte)Detail - 20 + 1));
					break;
				case TThemedToolBar.ttbSeparatorNormal:
				case TThemedToolBar.ttbSeparatorHot:
				case TThemedToolBar.ttbSeparatorPressed:
				case TThemedToolBar.ttbSeparatorDisabled:
				case TThemedToolBar.ttbSeparatorChecked:
				case TThemedToolBar.ttbSeparatorCheckedHot:
					result.Part = 5;
					result.State = ((sbyte)((byte)Detail - 26 + 1));
					break;
				case TThemedToolBar.ttbSeparatorVertNormal:
				case TThemedToolBar.ttbSeparatorVertHot:
				case TThemedToolBar.ttbSeparatorVertPressed:
				case TThemedToolBar.ttbSeparatorVertDisabled:
				case TThemedToolBar.ttbSeparatorVertChecked:
				case TThemedToolBar.ttbSeparatorVertCheckedHot:
					result.Part = 6;
					result.State = ((sbyte)((byte)Detail - 32 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Four pairs of normal and link details with bases 2, 4, 6 and 8, then the close button
		/// with three states and base 10. An ordinal of 11 would give state 2 in part 5.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedToolTip Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.teToolTip;
			switch (Detail)
			{
				case TThemedToolTip.tttStandardNormal:
				case TThemedToolTip.tttStandardLink:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				case TThemedToolTip.tttStandardTitleNormal:
				case TThemedToolTip.tttStandardTitleLink:
					result.Part = 2;
					result.State = ((sbyte)((byte)Detail - 4 + 1));
					break;
				case TThemedToolTip.tttBaloonNormal:
				case TThemedToolTip.tttBaloonLink:
					result.Part = 3;
					result.State = ((sbyte)((byte)Detail - 6 + 1));
					break;
				case TThemedToolTip.tttBaloonTitleNormal:
				case TThemedToolTip.tttBaloonTitleLink:
					result.Part = 4;
					result.State = ((sbyte)((byte)Detail - 8 + 1));
					break;
				case TThemedToolTip.tttCloseNormal:
				case TThemedToolTip.tttCloseHot:
				case TThemedToolTip.tttClosePressed:
					result.Part = 5;
					result.State = ((sbyte)((byte)Detail - 10 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Track and vertical track are single parts. The six thumb groups of five details use
		/// bases 4 to 29, stepping by five, and the tic marks are parts 9 and 10. An ordinal of 16
		/// would give state 3 in part 5.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedTrackBar Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.teTrackBar;
			switch (Detail)
			{
				case TThemedTrackBar.ttbTrack:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				case TThemedTrackBar.ttbTrackVert:
					result.Part = 2;
					result.State = ((sbyte)((byte)Detail - 3 + 1));
					break;
				case TThemedTrackBar.ttbThumbNormal:
				case TThemedTrackBar.ttbThumbHot:
				case TThemedTrackBar.ttbThumbPressed:
				case TThemedTrackBar.ttbThumbFocused:
				case TThemedTrackBar.ttbThumbDisabled:
					result.Part = 3;
					result.State = ((sbyte)((byte)Detail - 4 + 1));
					break;
				case TThemedTrackBar.ttbThumbBottomNormal:
				case TThemedTrackBar.ttbThumbBottomHot:
				case TThemedTrackBar.ttbThumbBottomPressed:
				case TThemedTrackBar.ttbThumbBottomFocused:
				case TThemedTrackBar.ttbThumbBottomDisabled:
					result.Part = 4;
					result.State = ((sbyte)((byte)Detail - 9 + 1));
					break;
				case TThemedTrackBar.ttbThumbTopNormal:
				case TThemedTrackBar.ttbThumbTopHot:
				case TThemedTrackBar.ttbThumbTopPressed:
				case TThemedTrackBar.ttbThumbTopFocused:
				case TThemedTrackBar.ttbThumbTopDisabled:
					result.Part = 5;
					result.State = ((sbyte)((byte)Detail - 14 + 1));
					break;
				case TThemedTrackBar.ttbThumbVertNormal:
				case TThemedTrackBar.ttbThumbVertHot:
				case TThemedTrackBar.ttbThumbVertPressed:
				case TThemedTrackBar.ttbThumbVertFocused:
				case TThemedTrackBar.ttbThumbVertDisabled:
					result.Part = 6;
					result.State = ((sbyte)((byte)Detail - 19 + 1));
					break;
				case TThemedTrackBar.ttbThumbLeftNormal:
				case TThemedTrackBar.ttbThumbLeftHot:
				case TThemedTrackBar.ttbThumbLeftPressed:
				case TThemedTrackBar.ttbThumbLeftFocused:
				case TThemedTrackBar.ttbThumbLeftDisabled:
					result.Part = 7;
					result.State = ((sbyte)((byte)Detail - 24 + 1));
					break;
				case TThemedTrackBar.ttbThumbRightNormal:
				case TThemedTrackBar.ttbThumbRightHot:
				case TThemedTrackBar.ttbThumbRightPressed:
				case TThemedTrackBar.ttbThumbRightFocused:
				case TThemedTrackBar.ttbThumbRightDisabled:
					result.Part = 8;
					result.State = ((sbyte)((byte)Detail - 29 + 1));
					break;
				case TThemedTrackBar.ttbThumbTics:
					result.Part = 9;
					result.State = ((sbyte)((byte)Detail - 34 + 1));
					break;
				case TThemedTrackBar.ttbThumbTicsVert:
					result.Part = 10;
					result.State = ((sbyte)((byte)Detail - 35 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Background and animated background map to parts 1 and 2 with bases 2 and 3.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedTrayNotify Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.teTrayNotify;
			switch (Detail)
			{
				case TThemedTrayNotify.ttnBackground:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				case TThemedTrayNotify.ttnAnimBackground:
					result.Part = 2;
					result.State = ((sbyte)((byte)Detail - 3 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Five item details share part 1 with base 2. The glyph pair uses base 7, so an ordinal of
		/// 8 would give state 2, and the branch is part 3.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedTreeview Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.teTreeview;
			switch (Detail)
			{
				case TThemedTreeview.ttItemNormal:
				case TThemedTreeview.ttItemHot:
				case TThemedTreeview.ttItemSelected:
				case TThemedTreeview.ttItemDisabled:
				case TThemedTreeview.ttItemSelectedNotFocus:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				case TThemedTreeview.ttGlyphClosed:
				case TThemedTreeview.ttGlyphOpened:
					result.Part = 2;
					result.State = ((sbyte)((byte)Detail - 7 + 1));
					break;
				case TThemedTreeview.ttBranch:
					result.Part = 3;
					result.State = ((sbyte)((byte)Detail - 9 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// The largest mapping, with 37 parts. The caption groups have three states, the frame
		/// groups two, and the button and scroll groups four, with bases stepping by four from 32
		/// to 92. The sizing templates are single-detail parts 30 to 37. An ordinal of 62 would
		/// give 62 - 60 + 1 = 3 in part 20.
		/// </summary>
		public TThemedElementDetails GetElementDetails(TThemedWindow Detail)
		{
			TThemedElementDetails result;
			result.Element = TThemedElement.teWindow;
			switch (Detail)
			{
				case TThemedWindow.twCaptionActive:
				case TThemedWindow.twCaptionInactive:
				case TThemedWindow.twCaptionDisabled:
					result.Part = 1;
					result.State = ((sbyte)((byte)Detail - 2 + 1));
					break;
				case TThemedWindow.twSmallCaptionActive:
				case TThemedWindow.twSmallCaptionInactive:
				case TThemedWindow.twSmallCaptionDisabled:
					result.Part = 2;
					result.State = ((sbyte)((byte)Detail - 5 + 1));
					break;
				case TThemedWindow.twMinCaptionActive:
				case TThemedWindow.twMinCaptionInactive:
				case TThemedWindow.twMinCaptionDisabled:
					result.Part = 3;
					result.State = ((sbyte)((byte)Detail - 8 + 1));
					break;
				case TThemedWindow.twSmallMinCaptionActive:
				case TThemedWindow.twSmallMinCaptionInactive:
				case TThemedWindow.twSmallMinCaptionDisabled:
					result.Part = 4;
					result.State = ((sbyte)((byte)Detail - 11 + 1));
					break;
				case TThemedWindow.twMaxCaptionActive:
				case TThemedWindow.twMaxCaptionInactive:
				case TThemedWindow.twMaxCaptionDisabled:
					result.Part = 5;
					result.State = ((sbyte)((byte)Detail - 14 + 1));
					break;
				case TThemedWindow.twSmallMaxCaptionActive:
				case TThemedWindow.twSmallMaxCaptionInactive:
				case TThemedWindow.twSmallMaxCaptionDisabled:
					result.Part = 6;
					result.State = ((sbyte)((byte)Detail - 17 + 1));
					break;
				case TThemedWindow.twFrameLeftActive:
				case TThemedWindow.twFrameLeftInactive:
					result.Part = 7;
					result.State = ((sbyte)((byte)Detail - 20 + 1));
					break;
				case TThemedWindow.twFrameRightActive:
				case TThemedWindow.twFrameRightInactive:
					result.Part = 8;
					result.State = ((sbyte)((byte)Detail - 22 + 1));
					break;
				case TThemedWindow.twFrameBottomActive:
				case TThemedWindow.twFrameBottomInactive:
					result.Part = 9;
					result.State = ((sbyte)((byte)Detail - 24 + 1));
					break;
				case TThemedWindow.twSmallFrameLeftActive:
				case TThemedWindow.twSmallFrameLeftInactive:
					result.Part = 10;
					result.State = ((sbyte)((byte)Detail - 26 + 1));
					break;
				case TThemedWindow.twSmallFrameRightActive:
				case TThemedWindow.twSmallFrameRightInactive:
					result.Part = 11;
					result.State = ((sbyte)((byte)Detail - 28 + 1));
					break;
				case TThemedWindow.twSmallFrameBottomActive:
				case TThemedWindow.twSmallFrameBottomInactive:
					result.Part = 12;
					result.State = ((sbyte)((byte)Detail - 30 + 1));
					break;
				case TThemedWindow.twSysButtonNormal:
				case TThemedWindow.twSysButtonHot:
				case TThemedWindow.twSysButtonPushed:
				case TThemedWindow.twSysButtonDisabled:
					result.Part = 13;
					result.State = ((sbyte)((byte)Detail - 32 + 1));
					break;
				case TThemedWindow.twMDISysButtonNormal:
				case TThemedWindow.twMDISysButtonHot:
				case TThemedWindow.twMDISysButtonPushed:
				case TThemedWindow.twMDISysButtonDisabled:
					result.Part = 14;
					result.State = ((sbyte)((byte)Detail - 36 + 1));
					break;
				case TThemedWindow.twMinButtonNormal:
				case TThemedWindow.twMinButtonHot:
				case TThemedWindow.twMinButtonPushed:
				case TThemedWindow.twMinButtonDisabled:
					result.Part = 15;
					result.State = ((sbyte)((byte)Detail - 40 + 1));
					break;
				case TThemedWindow.twMDIMinButtonNormal:
				case TThemedWindow.twMDIMinButtonHot:
				case TThemedWindow.twMDIMinButtonPushed:
				case TThemedWindow.twMDIMinButtonDisabled:
					result.Part = 16;
					result.State = ((sbyte)((byte)Detail - 44 + 1));
					break;
				case TThemedWindow.twMaxButtonNormal:
				case TThemedWindow.twMaxButtonHot:
				case TThemedWindow.twMaxButtonPushed:
				case TThemedWindow.twMaxButtonDisabled:
					result.Part = 17;
					result.State = ((sbyte)((byte)Detail - 48 + 1));
					break;
				case TThemedWindow.twCloseButtonNormal:
				case TThemedWindow.twCloseButtonHot:
				case TThemedWindow.twCloseButtonPushed:
				case TThemedWindow.twCloseButtonDisabled:
					result.Part = 18;
					result.State = ((sbyte)((byte)Detail - 52 + 1));
					break;
				case TThemedWindow.twSmallCloseButtonNormal:
				case TThemedWindow.twSmallCloseButtonHot:
				case TThemedWindow.twSmallCloseButtonPushed:
				case TThemedWindow.twSmallCloseButtonDisabled:
					result.Part = 19;
					result.State = ((sbyte)((byte)Detail - 56 + 1));
					break;
				case TThemedWindow.twMDICloseButtonNormal:
				case TThemedWindow.twMDICloseButtonHot:
				case TThemedWindow.twMDICloseButtonPushed:
				case TThemedWindow.twMDICloseButtonDisabled:
					result.Part = 20;
					result.State = ((sbyte)((byte)Detail - 60 + 1));
					break;
				case TThemedWindow.twRestoreButtonNormal:
				case TThemedWindow.twRestoreButtonHot:
				case TThemedWindow.twRestoreButtonPushed:
				case TThemedWindow.twRestoreButtonDisabled:
					result.Part = 21;
					result.State = ((sbyte)((byte)Detail - 64 + 1));
					break;
				case TThemedWindow.twMDIRestoreButtonNormal:
				case TThemedWindow.twMDIRestoreButtonHot:
				case TThemedWindow.twMDIRestoreButtonPushed:
				case TThemedWindow.twMDIRestoreButtonDisabled:
					result.Part = 22;
					result.State = ((sbyte)((byte)Detail - 68 + 1));
					break;
				case TThemedWindow.twHelpButtonNormal:
				case TThemedWindow.twHelpButtonHot:
				case TThemedWindow.twHelpButtonPushed:
				case TThemedWindow.twHelpButtonDisabled:
					result.Part = 23;
					result.State = ((sbyte)((byte)Detail - 72 + 1));
					break;
				case TThemedWindow.twMDIHelpButtonNormal:
				case TThemedWindow.twMDIHelpButtonHot:
				case TThemedWindow.twMDIHelpButtonPushed:
				case TThemedWindow.twMDIHelpButtonDisabled:
					result.Part = 24;
					result.State = ((sbyte)((byte)Detail - 76 + 1));
					break;
				case TThemedWindow.twHorzScrollNormal:
				case TThemedWindow.twHorzScrollHot:
				case TThemedWindow.twHorzScrollPushed:
				case TThemedWindow.twHorzScrollDisabled:
					result.Part = 25;
					result.State = ((sbyte)((byte)Detail - 80 + 1));
					break;
				case TThemedWindow.twHorzThumbNormal:
				case TThemedWindow.twHorzThumbHot:
				case TThemedWindow.twHorzThumbPushed:
				case TThemedWindow.twHorzThumbDisabled:
					result.Part = 26;
					result.State = ((sbyte)((byte)Detail - 84 + 1));
					break;
				case TThemedWindow.twVertScrollNormal:
				case TThemedWindow.twVertScrollHot:
				case TThemedWindow.twVertScrollPushed:
				case TThemedWindow.twVertScrollDisabled:
					result.Part = 27;
					result.State = ((sbyte)((byte)Detail - 88 + 1));
					break;
				case TThemedWindow.twVertThumbNormal:
				case TThemedWindow.twVertThumbHot:
				case TThemedWindow.twVertThumbPushed:
				case TThemedWindow.twVertThumbDisabled:
					result.Part = 28;
					result.State = ((sbyte)((byte)Detail - 92 + 1));
					break;
				case TThemedWindow.twDialog:
					result.Part = 29;
					result.State = ((sbyte)((byte)Detail - 96 + 1));
					break;
				case TThemedWindow.twCaptionSizingTemplate:
					result.Part = 30;
					result.State = ((sbyte)((byte)Detail - 97 + 1));
					break;
				case TThemedWindow.twSmallCaptionSizingTemplate:
					result.Part = 31;
					result.State = ((sbyte)((byte)Detail - 98 + 1));
					break;
				case TThemedWindow.twFrameLeftSizingTemplate:
					result.Part = 32;
					result.State = ((sbyte)((byte)Detail - 99 + 1));
					break;
				case TThemedWindow.twSmallFrameLeftSizingTemplate:
					result.Part = 33;
					result.State = ((sbyte)((byte)Detail - 100 + 1));
					break;
				case TThemedWindow.twFrameRightSizingTemplate:
					result.Part = 34;
					result.State = ((sbyte)((byte)Detail - 101 + 1));
					break;
				case TThemedWindow.twSmallFrameRightSizingTemplate:
					result.Part = 35;
					result.State = ((sbyte)((byte)Detail - 102 + 1));
					break;
				case TThemedWindow.twFrameBottomSizingTemplate:
					result.Part = 36;
					result.State = ((sbyte)((byte)Detail - 103 + 1));
					break;
				case TThemedWindow.twSmallFrameBottomSizingTemplate:
					result.Part = 37;
					result.State = ((sbyte)((byte)Detail - 104 + 1));
					break;
				default:
					result.Part = 0;
					result.State = ((sbyte)((byte)Detail - 0 + 1));
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Returns true when UxTheme reports that the part has transparent areas in this state.
		/// This is the same test DrawParentBackground applies when OnlyIfTransparent is set.
		/// </summary>
		public bool HasTransparentParts(TThemedElementDetails Details)
		{
			return (Elrevia.Vcl.UxTheme.Unit.IsThemeBackgroundPartiallyTransparent(this[Details.Element], Details.Part, Details.State) != ((uint)(0)));
		}
		
		/// <summary>
		/// Draws a themed edit-style frame over the non-client border of Control. It runs only when
		/// the window has the client-edge extended style; other windows are left untouched.
		/// </summary>
		public void PaintBorder(TWinControl Control, bool EraseLRCorner)
		{
			int I;
			int D, CX, CY;
			TRect R, Rect;
			uint DC;
			I = Elrevia.Vcl.Windows.Unit.GetWindowLong(Control.Handle, GWL_EXSTYLE);
			if ((I & WS_EX_CLIENTEDGE) != ((0)))
			{
				// GetWindowRect gives screen coordinates. Shifting by -Left and -Top moves the
				// rectangle to origin 0,0 to match the window DC from GetWindowDC. A window at
				// 300,200,500,300 gives R = 0,0,200,100.
				Elrevia.Vcl.Windows.Unit.GetWindowRect(Control.Handle, out R);
				Elrevia.Vcl.Types.Unit.OffsetRect(ref R, -R.Left, -R.Top);
				DC = Elrevia.Vcl.Windows.Unit.GetWindowDC(Control.Handle);
				// The try/finally releases the DC from GetWindowDC through ReleaseDC even when
				// drawing throws.
				try
				{
					Rect = R;
					// When both scroll bars are present, the square where they meet is filled with
					// the button-face brush. With R = 0,0,200,100, the inset by 2 gives
					// 2,2,198,98, and with CX and CY of 17 the filled square is 181,81,198,98.
					if (EraseLRCorner)
					{
						D = Elrevia.Vcl.Windows.Unit.GetWindowLong(Control.Handle, GWL_STYLE);
						if (((D & WS_VSCROLL) != ((0))) && ((D & WS_HSCROLL) != ((0))))
						{
							CX = Elrevia.Vcl.Windows.Unit.GetSystemMetrics(SM_CXVSCROLL);
							CY = Elrevia.Vcl.Windows.Unit.GetSystemMetrics(SM_CYHSCROLL);
							Elrevia.Vcl.Windows.Unit.InflateRect(ref Rect, -2, -2);
							Rect = Elrevia.Vcl.Types.Unit.Rect(Rect.Right - CX, Rect.Bottom - CY, Rect.Right, Rect.Bottom);
							Elrevia.Vcl.Windows.Unit.FillRect(DC, ref Rect, Elrevia.Vcl.Windows.Unit.GetSysColorBrush(COLOR_BTNFACE));
						}
					}
					// Excluding everything inside a two-pixel margin limits the next DrawElement
					// to a two-pixel frame. The client area and the corner just filled are
					// therefore not painted over.
					Elrevia.Vcl.Windows.Unit.ExcludeClipRect(DC, R.Left + 2, R.Top + 2, R.Right - 2, R.Bottom - 2);
					{
						TThemedElementDetails Details;
						Details = GetElementDetails(TThemedEdit.teEditTextNormal);
						// The whole window rectangle is passed, but the clipping above leaves only
						// the border visible.
						DrawElement(DC, Details, R);
					}
				}
				finally { Elrevia.Vcl.Windows.Unit.ReleaseDC(Control.Handle, DC); };
			}
		}
		
		/// <summary>
		/// Closes handles first only if themes were in use, since GetTheme opens handles only in
		/// that case, then reads UseThemes again. It does not notify; ApplyThemeChange does that
		/// after calling it.
		/// </summary>
		public void UpdateThemes()
		{
			if (FUseThemes)
				UnloadThemeData();
			FUseThemes = Elrevia.Vcl.UxTheme.Unit.UseThemes();
		}
		
		/// <summary>
		/// Exposed under the name Theme for callers that see indexers by name. Reading it can open
		/// and cache a handle through GetTheme.
		/// </summary>
		[IndexerName("Theme")]
		[Browsable(false)]
		public int this[TThemedElement Element]
		{
			get {return GetTheme(Element);}
		}
		
		/// <summary>
		/// Fixed when the object is constructed; a later theme change does not update it.
		/// </summary>
		[Browsable(false)]
		public bool ThemesAvailable
		{
			get {return FThemesAvailable;}
		}
		
		/// <summary>
		/// Recomputed from the three flags on each read, so it reflects the latest UpdateThemes.
		/// </summary>
		[Browsable(false)]
		public bool ThemesEnabled
		{
			get {return GetThemesEnabled();}
		}
		
		/// <summary>
		/// Synchronized locks on the instance, so reads and writes of the handler slot from
		/// different threads do not overlap.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnThemeChange()
		{
			return FOnThemeChange;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnThemeChange(TNotifyEvent Value)
		{
			FOnThemeChange = Value;
		}
		
		/// <summary>
		/// The event holds a single handler. Add replaces any handler already set instead of
		/// combining delegates. Remove clears the slot only when the given delegate equals the
		/// stored one and otherwise leaves the slot as it is.
		/// </summary>
		[Browsable(false)]
		public event TNotifyEvent OnThemeChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {set_OnThemeChange(value);}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {if (get_OnThemeChange() == value) set_OnThemeChange(null);}
		}
		
		#region delphi.inc
		/// <summary>
		/// Compiler magic function for Delphi's 'Free' statement.
		/// </summary>
		public void Free()
		{
			// Passes this instance to TObjectHelper.Free, which decides what release work is done.
			global::Elrevia.Delphi.System.TObjectHelper.Free(this);
		}

		/// <summary>
		/// Compiler magic function for Delphi's 'ClassType' method.
		/// </summary>
		[return: TAliasType(typeof(TClass))]
		public global::Elrevia.Delphi.System.TMetaClass ClassType()
		{
			// Returns the metaclass for this object's runtime type as TObjectHelper.ClassType
			// reports it.
			return global::Elrevia.Delphi.System.TObjectHelper.ClassType(this);
		}

		/// <summary>
		/// The static helpers from here on take the metaclass as Self and forward to the matching
		/// TObjectHelper member, giving Delphi-style class methods.
		/// </summary>
		public static string ClassName(TThemeServicesMeta Self)
		{
			return global::Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
		}

		/// <summary>
		/// Compares Name with the class name as TObjectHelper.ClassNameIs defines the comparison.
		/// </summary>
		public static bool ClassNameIs(TThemeServicesMeta Self, [In] string Name)
		{
			return global::Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
		}

		[return: TAliasType(typeof(TClass))]
		public static global::Elrevia.Delphi.System.TMetaClass ClassParent(TThemeServicesMeta Self)
		{
			return global::Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
		}

		public static System.Type ClassInfo(TThemeServicesMeta Self)
		{
			return global::Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
		}

		public static bool InheritsFrom(TThemeServicesMeta Self, global::Elrevia.Delphi.System.TMetaClass AClass)
		{
			return global::Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
		}

		/// <summary>
		/// Looks up a member by name through TObjectHelper and returns it as reflection MemberInfo.
		/// </summary>
		public static MemberInfo MethodAddress(TThemeServicesMeta Self, [In] string AName)
		{
			return global::Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
		}

		public static string MethodName(TThemeServicesMeta Self, MemberInfo ACode)
		{
			return global::Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
		}

		/// <summary>
		/// Compiler magic function for Delphi's 'FieldAddress' method.
		/// </summary>
		public object FieldAddress([In] string AName)
		{
			// Returns what TObjectHelper.FieldAddress finds for AName on this instance.
			return global::Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
		}

		/// <summary>
		/// Compiler magic function for Delphi's 'Dispatch' method.
		/// </summary>
		public void Dispatch(ref object Message)
		{
			// Hands Message to TObjectHelper.Dispatch by reference, so the dispatcher can replace
			// it.
			global::Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
		}

		#endregion delphi.inc
		/// <summary>
		/// Metaclass for TThemeServices, allowing Delphi-style class references. It records the
		/// TThemeServices type handle and can create instances.
		/// </summary>
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class TThemeServicesMeta : global::Elrevia.Delphi.System.TMetaClass {
			/// <summary>
			/// Shared instance, created in the static constructor before any other use of the
			/// metaclass.
			/// </summary>
			public static TThemeServicesMeta Instance;
			public TThemeServicesMeta() {
				// Binds this metaclass to TThemeServices through the inherited type handle field.
				this.FInstanceTypeHandle = typeof(TThemeServices).TypeHandle;
			}

			/// <summary>
			/// Creates Instance, then runs the TThemeServices class constructor, which in turn runs
			/// the Unit class constructor before anything is created through the metaclass.
			/// </summary>
			static TThemeServicesMeta() {
				Instance = new TThemeServicesMeta();
				RuntimeHelpers.RunClassConstructor(typeof(TThemeServices).TypeHandle);
			}

			/// <summary>
			/// Builds a new TThemeServices with the parameterless constructor. Each call therefore
			/// repeats that constructor's capability checks and UseThemes query and starts with an
			/// empty handle cache.
			/// </summary>
			public virtual object CreateInstance() {
				return new TThemeServices();
			}

		}
		
	} /* TThemeServices */
	
}
