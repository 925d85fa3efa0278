/*
 * Implements a menu item component that owns a tree of child items and mirrors it into a native
 * menu built on demand. Property setters change fields and call MenuChanged, which raises
 * FOnChange. Insert points that event at the parent's SubItemChanged, so changes travel up the
 * tree and rebuild an existing native menu through RebuildHandle, PopulateMenu and AppendTo.
 * GetHandle creates the native menu lazily on first use of Handle. An optional action link feeds
 * caption, state and click handling through ActionChange, and the Is*Stored checks keep linked
 * values out of the stream. Owner drawing and measuring run through AdvancedDrawItem, DoDrawText
 * and MeasureItem, and automatic hotkeys and separator cleanup run before a main menu is
 * populated.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.ActnList;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.ImgList;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.Windows;
using Component = System.ComponentModel.Component;
namespace Elrevia.Vcl.Menus {
	public partial class TMenuItem : Component, IMenuItem, IDisposable, IComponentVirtuals, IPersistentVirtuals {
		/// <summary>
		/// Raw caption. Throughout this class "-" marks a separator and "&amp;" marks the hotkey
		/// letter.
		/// </summary>
		internal string FCaption;
		/// <summary>
		/// Wrapper for the native menu handle. Null or a Value of 0 means no native menu exists
		/// yet; GetHandle creates one on demand.
		/// </summary>
		internal TMenuHandle FHandle;
		internal bool FChecked;
		internal bool FEnabled;
		internal bool FDefault;
		/// <summary>
		/// maParent means the effective setting is read up the parent chain by GetAutoHotkeys and
		/// GetAutoLineReduction.
		/// </summary>
		internal TMenuItemAutoFlag FAutoHotkeys;
		internal TMenuItemAutoFlag FAutoLineReduction;
		internal bool FRadioItem;
		internal bool FVisible;
		/// <summary>
		/// Children keep group indices non-decreasing by position; Insert, SetGroupIndex and
		/// VerifyGroupIndex enforce this.
		/// </summary>
		internal byte FGroupIndex;
		internal int FImageIndex;
		internal TMenuActionLink FActionLink;
		internal TMenuBreak FBreak;
		internal TBitmap FBitmap;
		/// <summary>
		/// Command id from UniqueCommand, used as the native item id; Dispose returns it to
		/// CommandPool.
		/// </summary>
		internal ushort FCommand;
		internal THelpContext FHelpContext;
		internal string FHint;
		/// <summary>
		/// Child items in display order. The list stays null until the first Insert, and Count
		/// reads 0 meanwhile.
		/// </summary>
		internal TList FItems;
		internal TShortCut FShortCut;
		internal TMenuItem FParent;
		/// <summary>
		/// FMerged is the item merged into this one and is passed with this item to IterateMenus
		/// when populating. FMergedWith is the back pointer on the merged item, and MergeWith keeps
		/// the pair in step.
		/// </summary>
		internal TMenuItem FMerged;
		internal TMenuItem FMergedWith;
		internal TMenu FMenu;
		/// <summary>
		/// Set when a rebuild is requested while the component is being read; Loaded runs the
		/// deferred rebuild.
		/// </summary>
		internal bool FStreamedRebuild;
		internal TChangeLink FImageChangeLink;
		internal TCustomImageList FSubMenuImages;
		/// <summary>
		/// Set by the parent's Insert to its SubItemChanged and cleared by Delete, so change
		/// notices climb the tree.
		/// </summary>
		internal TMenuChangeEvent FOnChange;
		internal TNotifyEvent FOnClick;
		internal TMenuDrawItemEvent FOnDrawItem;
		internal TAdvancedMenuDrawItemEvent FOnAdvancedDrawItem;
		internal TMenuMeasureItemEvent FOnMeasureItem;
		internal bool FAutoCheck;
		/// <summary>
		/// Guards Dispose against running twice.
		/// </summary>
		protected internal bool Disposed_;

		/// <summary>
		/// Class reference for TMenuItem. Create builds an item for a given owner, and the static
		/// constructor forces TMenuItem's own static constructor before first use.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaClass : Elrevia.Delphi.System.TMetaClass {
			public static TMenuItem.MetaClass AClass = new();
			public MetaClass() => FInstanceTypeHandle = typeof(TMenuItem).TypeHandle;
			static MetaClass() => RuntimeHelpers.RunClassConstructor(typeof(TMenuItem).TypeHandle);
			public virtual object Create(Component AOwner) => new TMenuItem(AOwner);
			protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID) => TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);

		}

		/// <summary>
		/// Forces the static constructor of Unit first, because its tables (such as the flag tables
		/// AppendTo reads) must be ready before any item is used.
		/// </summary>
		static TMenuItem() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		/// <summary>
		/// Appends this item to the native menu Menu as its last entry; invisible items add
		/// nothing. Items with children attach their own native menu, created on demand by
		/// GetHandle. Childless items with a shortcut get a tab plus the shortcut text in the
		/// caption, except top-level items of a main menu.
		/// </summary>
		internal void AppendTo([HMENU] uint Menu, bool ARightToLeft) {
			tagMENUITEMINFO MII = default;
			if (FVisible) {
				var Caption = FCaption;
				if (GetCount() > 0) MII.hSubMenu = GetHandle();
				else if ((ushort)(FShortCut) != 0 && (Parent == null || Parent.Parent != null || !(TComponentHelper.get_Owner(Parent) is TMainMenu)))
					Caption = Caption + "\t" + Unit.ShortCutToText(FShortCut);
				// The low byte of GetVersion selects the path. At 4 or above, the item is inserted
				// through a MENUITEMINFO record whose type and state bits come from the flag
				// tables; below that, InsertMenu is used with combined flags.
				if ((ushort)(Elrevia.Vcl.Windows.Unit.GetVersion() & 0xFFU) >= 4) {
					MII.cbSize = 44U;
					MII.fMask = 63U;
					var Menu1 = GetParentMenu();
					// Owner-draw is set when the parent menu is owner-drawn or an image list
					// applies, or when the item has a non-empty bitmap.
					var OwnerDraw = !((Menu1 == null || !Menu1.OwnerDraw && GetImageList() == null) && (FBitmap == null || FBitmap.Empty));
					MII.fType = Unit.IRadios[FRadioItem ? 1 : 0] | Unit.IBreaks[((byte)FBreak)] | Unit.ISeparators[Elrevia.Delphi.System.Unit.WStrCmp(FCaption, "-") == 0 ? 1 : 0] | Unit.IRTL[ARightToLeft ? 1 : 0] | Unit.IOwnerDraw[OwnerDraw ? 1 : 0];
					MII.fState = Unit.IChecks[FChecked ? 1 : 0] | Unit.IEnables[FEnabled ? 1 : 0] | Unit.IDefaults[FDefault ? 1 : 0];
					MII.wID = Command;
					MII.hSubMenu = 0U;
					MII.hbmpChecked = 0U;
					MII.hbmpUnchecked = 0U;
					if (GetCount() > 0) MII.hSubMenu = GetHandle();
					// The caption is copied into unmanaged memory for the record and freed in
					// finally once the insert call returns, even if it throws.
					nint NativeMenuCaption = Marshal.StringToHGlobalAuto(Caption);
					try {
						MII.dwTypeData = NativeMenuCaption;
						Elrevia.Vcl.Windows.Unit.InsertMenuItem(Menu, 0xFFFFFFFF, (Elrevia.Delphi.System.LongBool)(-1), ref MII);
					} finally {
						Marshal.FreeHGlobal(NativeMenuCaption);
					}
				}
				else {
					var Flags = (int)(Unit.Breaks[((byte)FBreak)] | Unit.Checks[FChecked ? 1 : 0] | Unit.Enables[FEnabled ? 1 : 0] | Unit.Separators[Elrevia.Delphi.System.Unit.WStrCmp(FCaption, "-") == 0 ? 1 : 0]) | 0x00000400;
					if (GetCount() > 0) Elrevia.Vcl.Windows.Unit.InsertMenu(Menu, 0xFFFFFFFF, (uint)(0x00000010 | Flags), GetHandle(), FCaption);
					else Elrevia.Vcl.Windows.Unit.InsertMenu(Menu, 0xFFFFFFFF, (uint)Flags, Command, Caption);
				}
			}
		}

		/// <summary>
		/// Reacts to link change notices only while the sender is still this item's action. It
		/// copies all the action's properties, since CheckDefaults is false.
		/// </summary>
		internal void DoActionChange(object Sender) {
			if (Equals(Sender, Action)) ActionChange(Sender, false);
		}

		/// <summary>
		/// Reader for the read-only ShortCutText stream property registered in DefineProperties; it
		/// parses the text into the ShortCut value.
		/// </summary>
		internal void ReadShortCutText(TReader Reader) => ShortCut = Unit.TextToShortCut(Reader.ReadString());


		/// <summary>
		/// Links Menu as the merged item; null unlinks. A menu that is being destroyed is ignored.
		/// The old merged item loses its back pointer, and the new one gets the back pointer plus a
		/// free notification, so Notification can unmerge it. The native menu is then rebuilt.
		/// </summary>
		internal void MergeWith(TMenuItem Menu) {
			if (Menu == null || (TComponentHelper.get_ComponentState(Menu) & TComponentState.csDestroying) == 0)
				if (FMerged != Menu) {
					if (FMerged != null) FMerged.FMergedWith = null;
					FMerged = Menu;
					if (FMerged != null) {
						FMerged.FMergedWith = this;
						FMerged.FreeNotification(this);
					}
					RebuildHandle();
				}
		}

		/// <summary>
		/// Refreshes the native menu after a structure change. While reading, it only sets
		/// FStreamedRebuild. If this item is merged into another, it rebuilds that host instead,
		/// since the host owns the native menu.
		/// </summary>
		internal void RebuildHandle() {
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0) {
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) != 0) FStreamedRebuild = true;
				else if (FMergedWith != null) FMergedWith.RebuildHandle();
				else {
					// Walks the native entries from last to first and removes each whose state
					// lacks the tested bit; going backwards keeps the positions of unvisited
					// entries valid. NoSeps becomes true when anything was removed or the menu was
					// empty.
					var i = Elrevia.Vcl.Windows.Unit.GetMenuItemCount(Handle);
					var NoSeps = i == 0;
					if (i > 0) do {
						if ((Elrevia.Vcl.Windows.Unit.GetMenuState(Handle, ((uint)(i - 1)), 0x00000400) & 4) == 0) {
							Elrevia.Vcl.Windows.Unit.RemoveMenu(Handle, ((uint)(i - 1)), 0x00000400);
							NoSeps = true;
						}
						i--;
					} while (!(i <= 0));
					if (NoSeps) {
						// A top-level main-menu item whose native menu ended up empty drops its
						// handle entirely; any other item is refilled by PopulateMenu.
						if (FParent == null && FMenu is TMainMenu && Elrevia.Vcl.Windows.Unit.GetMenuItemCount(Handle) == 0) {
							Elrevia.Vcl.Windows.Unit.DestroyMenu(FHandle.Value);
							FHandle.Value = 0U;
						}
						else PopulateMenu();
						MenuChanged(false);
					}
				}
			}
		}

		/// <summary>
		/// Fills the native menu. For main menus, the hotkey and separator rules are applied first
		/// without forcing. A TMenuPopulator bound to Handle and to the menu's right-to-left flag
		/// then appends the entries of this item and its merged item.
		/// </summary>
		internal void PopulateMenu() {
			if (FMenu != null && FMenu is TMainMenu) {
				InternalRethinkHotkeys(false);
				InternalRethinkLines(false);
			}
			var MP = new TMenuPopulator();
			MP.FHandle = Handle;
			MP.MenuRightToLeft = FMenu != null && FMenu.IsRightToLeft();
			Unit.IterateMenus(MP.AddIn, FMerged, this);
		}

		/// <summary>
		/// Handler that each child's FOnChange points at. A rebuild request rebuilds only when a
		/// native handle exists or this item is merged. The notice then climbs to the parent with
		/// Rebuild false, and a root owned by a TMainMenu reports to that menu through ItemChanged.
		/// </summary>
		internal void SubItemChanged(object Sender, TMenuItem Source, bool Rebuild) {
			if (Rebuild && (FHandle != null && FHandle.Value != 0 || FMergedWith != null)) RebuildHandle();
			if (Parent != null) Parent.SubItemChanged(this, Source, false);
			else if (TComponentHelper.get_Owner(this) is TMainMenu) (TComponentHelper.get_Owner(this) as TMainMenu).ItemChanged();
		}

		/// <summary>
		/// Unchecks every other sibling that is a radio item in the same GroupIndex.
		/// SetChecked(false) on a sibling does not come back here, because only checking a radio
		/// item calls this.
		/// </summary>
		internal void TurnSiblingsOff() {
			if (FParent != null) {
				{
					int index1 = 0;
					int stop1 = FParent.Count - 1;
					if (stop1 >= index1) do
						{
							var Item = FParent[index1];
							if (!Equals(Item, this) && Item.FRadioItem && Item.GroupIndex == GroupIndex) Item.SetChecked(false);
						} while (index1++ != stop1);
				}
			}
		}

		/// <summary>
		/// Keeps group indices non-decreasing around Position. Any item before Position that
		/// exceeds Value raises an error, and items at or after Position are raised to Value.
		/// Example: groups [0, 1, 3] with Position 2 and Value 2 pass unchanged, while Value 0 at
		/// Position 2 fails because item 1 has 1.
		/// </summary>
		internal void VerifyGroupIndex(int Position, byte Value) {
			{
				int index1 = 0;
				int stop1 = GetCount() - 1;
				if (stop1 >= index1) do
					{
						if (index1 < Position) {
							if (this[index1].GroupIndex > Value) Unit.Error(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SGroupIndexTooLow"));
						}
						else if (this[index1].GroupIndex < Value) this[index1].FGroupIndex = Value;
					} while (index1++ != stop1);
			}
		}

		internal TBasicAction GetAction() => FActionLink?.Action;

		/// <summary>
		/// Creates an empty bitmap on first read so the property never returns null; Transparent is
		/// set on every read.
		/// </summary>
		internal TBitmap GetBitmap() {
			if (FBitmap == null) FBitmap = new TBitmap();
			FBitmap.Transparent = true;
			return FBitmap;
		}

		/// <summary>
		/// Null frees the link. Otherwise a link is created once through GetActionLinkClass,
		/// pointed at the action and wired to DoActionChange. The action's values are then copied,
		/// filling only defaults while the action is still loading. The free notification lets
		/// Notification clear Action when the action is destroyed.
		/// </summary>
		internal void SetAction(TBasicAction Value) {
			if (Value == null) {
				FActionLink?.Free();
				FActionLink = null;
			}
			else {
				if (FActionLink == null) FActionLink = GetActionLinkClass().__n44d8890f883820620ec58307(this) as TMenuActionLink;
				FActionLink.Action = Value;
				FActionLink.set_OnChange(DoActionChange);
				ActionChange(Value, (TComponentHelper.get_ComponentState(Value) & TComponentState.csLoading) != 0);
				Value.FreeNotification(this);
			}
		}

		/// <summary>
		/// Copies the image into the item's own bitmap with Assign instead of keeping Value, then
		/// requests a rebuild.
		/// </summary>
		internal void SetBitmap(TBitmap Value) {
			if (FBitmap == null) FBitmap = new TBitmap();
			FBitmap.Assign(Value);
			MenuChanged(true);
		}

		/// <summary>
		/// Moves the change-link registration from the old list to the new one and asks for a free
		/// notification, so Notification can clear the property; UpdateItems then refreshes the
		/// items.
		/// </summary>
		internal void SetSubMenuImages(TCustomImageList Value) {
			if (FSubMenuImages != null) FSubMenuImages.UnRegisterChanges(FImageChangeLink);
			FSubMenuImages = Value;
			if (FSubMenuImages != null) {
				FSubMenuImages.RegisterChanges(FImageChangeLink);
				FSubMenuImages.FreeNotification(this);
			}
			UpdateItems();
		}

		/// <summary>
		/// Fires through FImageChangeLink; only changes from the current SubMenuImages refresh the
		/// items.
		/// </summary>
		internal void ImageListChange(object Sender) {
			if (Equals(Sender, SubMenuImages)) UpdateItems();
		}

		/// <summary>
		/// Updates the action link of each direct child; grandchildren are not visited here.
		/// </summary>
		internal void InitiateActions() {
			{
				int index1 = 0;
				int stop1 = Count - 1;
				if (stop1 >= index1) do this[index1].InitiateAction(); while (index1++ != stop1);
			}
		}

		/// <summary>
		/// Each Is*Stored check reports whether its property is written to the stream: only when
		/// there is no action link or the link does not supply that property.
		/// </summary>
		internal bool IsCaptionStored() => ActionLink == null || !FActionLink.IsCaptionLinked();


		internal bool IsCheckedStored() => ActionLink == null || !FActionLink.IsCheckedLinked();


		internal bool IsEnabledStored() => ActionLink == null || !FActionLink.IsEnabledLinked();


		internal bool IsHelpContextStored() => ActionLink == null || !FActionLink.IsHelpContextLinked();


		internal bool IsHintStored() => ActionLink == null || !FActionLink.IsHintLinked();


		internal bool IsImageIndexStored() => ActionLink == null || !FActionLink.IsImageIndexLinked();


		internal bool IsOnClickStored() => ActionLink == null || !FActionLink.IsOnExecuteLinked();


		internal bool IsShortCutStored() => ActionLink == null || !FActionLink.IsShortCutLinked();


		internal bool IsVisibleStored() => ActionLink == null || !FActionLink.IsVisibleLinked();


		/// <summary>
		/// Gives ampersand hotkeys to children that lack one, avoiding letters already in use. It
		/// runs when forced, or outside design time when GetAutoHotkeys is true. Captions are
		/// written to FCaption directly without MenuChanged; RethinkHotkeys raises the change
		/// afterwards.
		/// </summary>
		internal bool InternalRethinkHotkeys(bool ForceRethink) {
			HotkeyState AlreadyDid = default;
			var Result = false;
			if (ForceRethink || (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && GetAutoHotkeys()) {

				// Setup the valid hotkeys character set
				AlreadyDid.LAvailable = Unit.ValidMenuHotkeys;
				AlreadyDid.LBestCount = 0;
				AlreadyDid.LDid = new TStringList();
				AlreadyDid.LDoing = new TStringList();
				var NoHotkeys = new TStringList();
				AlreadyDid.LBest = new TStringList();

				{
					// First pass. Each visible, non-separator, non-empty child keeps a valid
					// hotkey it already has if that letter is still free. On a clash its ampersand
					// is stripped and it joins the queue, as do children with no hotkey. Inserting
					// at index 0 stores the queue in reverse menu order.
					int index2 = 0;
					int stop2 = Count - 1;
					if (stop2 >= index2) do
						{
							if (this[index2].Visible && Elrevia.Delphi.System.Unit.WStrCmp(this[index2].FCaption, "-") != 0 && Elrevia.Delphi.System.Unit.WStrCmp(this[index2].FCaption, "") != 0) {
								var Temp = Elrevia.Vcl.SysUtils.Unit.UpperCase(Unit.GetHotkey(this[index2].FCaption));
								if (Elrevia.Delphi.System.Unit.WStrCmp(Temp, "") == 0) NoHotkeys.InsertObject(0, this[index2].FCaption, this[index2]);
								else if (Elrevia.Delphi.System.Unit.Pos(Temp, Unit.ValidMenuHotkeys) != 0) {
									if (!ReserveHotkey(ref AlreadyDid, Temp)) {
										this[index2].FCaption = Unit.StripHotkey(this[index2].FCaption);
										NoHotkeys.InsertObject(0, this[index2].FCaption, this[index2]);
									}
								}
							}
						} while (index2++ != stop2);
				}

				// Letters left after the first pass; every attempt restarts from this set.
				string Bak = AlreadyDid.LAvailable;
				{
					// Runs up to NoHotkeys.Count attempts. Each walks the queue from its end (menu
					// order on the first try) and gives every item its first reservable character.
					// Items that got none are moved to the end of NoHotkeys, so the next attempt
					// serves them first. Example: children "Ab" then "A", with A and B free. Try
					// one gives "&Ab" and leaves "A" unserved; try two gives "&A" and "A&b", beats
					// the saved count and ends the loop.
					int index3 = 0;
					int stop3 = NoHotkeys.Count - 1;
					if (stop3 >= index3) do {
						AlreadyDid.LAvailable = Bak;
						AlreadyDid.LDoing.Assign(NoHotkeys);
						AlreadyDid.LDid.Clear();
						{
							int index4 = AlreadyDid.LDoing.Count - 1;
							if (index4 >= 0) do {
								var Item = AlreadyDid.LDoing.get_Strings(index4);
								for (int i = 1; i <= (Item?.Length ?? 0); i++) {
									var Temp = Elrevia.Vcl.SysUtils.Unit.UpperCase(Elrevia.Delphi.System.Unit.Copy(Item, i, 1));
									if (ReserveHotkey(ref AlreadyDid, Temp)) {
										if (Elrevia.Vcl.SysUtils.Unit.SysLocale.FarEast) AddHotkey(ref Item, Temp, i);
										else Elrevia.Delphi.System.Unit.Insert("&", ref Item, i);
										AlreadyDid.LDid.AddObject(Item, AlreadyDid.LDoing.get_Objects(index4));
										AlreadyDid.LDoing.Delete(index4);
										break;
									}
								}
							} while (index4-- != 0);
						}
						// An attempt is kept only if it assigned strictly more items than the best
						// so far; the loop stops as soon as nothing is left unassigned.
						if (AlreadyDid.LDid.Count > AlreadyDid.LBestCount) SaveThisAttempt(ref AlreadyDid);
						if (AlreadyDid.LDoing.Count <= 0) break;
						{
							int index5 = 0;
							int stop5 = AlreadyDid.LDoing.Count - 1;
							if (stop5 >= index5) do {
								int i = NoHotkeys.IndexOfObject(AlreadyDid.LDoing.get_Objects(index5));
								NoHotkeys.Move(i, NoHotkeys.Count - 1);
							} while (index5++ != stop5);
						}
					} while (index3++ != stop3);
				}

				// Save the best attempt to match hotkeys
				if (AlreadyDid.LBestCount == 0) SaveThisAttempt(ref AlreadyDid);
				// If no attempt assigned anything, the save just above still records the queued
				// items. As a result the return value is true whenever any child was queued, and
				// false when every child kept its own hotkey.
				Result = AlreadyDid.LBest.Count > 0;

				// Replace captions in order
				{
					// Writes each recorded caption back to its item.
					int index6 = 0;
					int stop6 = AlreadyDid.LBest.Count - 1;
					if (stop6 >= index6) do {
						var Item = AlreadyDid.LBest.get_Strings(index6);
						if (Elrevia.Vcl.SysUtils.Unit.SysLocale.FarEast && Elrevia.Vcl.SysUtils.Unit.AnsiPos("&", Item) == 0 && Elrevia.Delphi.System.Unit.WStrCmp(AlreadyDid.LBestAvailable, "") != 0 && Elrevia.Vcl.SysUtils.Unit.AnsiPos("&", Item) == 0) {
							AddHotkey(ref Item, Elrevia.Delphi.System.Unit.Copy(AlreadyDid.LBestAvailable, AlreadyDid.LBestAvailable?.Length ?? 0, 1), 0);
							Elrevia.Delphi.System.Unit.Delete(ref AlreadyDid.LBestAvailable, AlreadyDid.LBestAvailable?.Length ?? 0, 1);
						}
						(AlreadyDid.LBest.get_Objects(index6) as TMenuItem).FCaption = Item;
					} while (index6++ != stop6);
				}
			}
			return Result;
		}

		/// <summary>
		/// Changing the flag requests a rebuild, so the rule is reapplied when the native menu is
		/// repopulated.
		/// </summary>
		internal void SetAutoHotkeys([In] TMenuItemAutoFlag Value) {
			if (Value != FAutoHotkeys) {
				FAutoHotkeys = Value;
				MenuChanged(true);
			}
		}

		/// <summary>
		/// Hides redundant separators among the children: leading ones, all but the last of a run,
		/// and trailing ones. A separator that again sits between visible items is shown. It runs
		/// when forced, or outside design time when GetAutoLineReduction is true. FVisible is
		/// written directly, and the result tells RethinkLines whether to raise MenuChanged.
		/// </summary>
		internal bool InternalRethinkLines(bool ForceRethink) {
			int Index;
			TMenuItem LastVisibleLine;
			var Result = false;
			if (ForceRethink || (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && GetAutoLineReduction()) {
				int FirstVisibleItem = 0;
				LastVisibleLine = null;
				int temp = FirstVisibleItem;
				int stop1 = Count - 1;
				Index = temp;
				// Phase one hides visible separators before the first visible non-separator item
				// and records that item's index.
				if (stop1 >= Index) do {
						if (this[Index].FVisible) {
							if (this[Index].IsLine()) {
								this[Index].FVisible = false;
								Result = true;
							}
							else {
								FirstVisibleItem = Index;
								break;
							}
						}
					} while (Index++ != stop1);
				temp = FirstVisibleItem;
				int stop2 = Count - 1;
				Index = temp;
				// Phase two remembers the latest separator. Meeting another separator hides the
				// earlier one if it is visible, and meeting a visible item shows the remembered
				// separator again. FirstVisibleItem ends at the last visible item.
				if (stop2 >= Index) do {
						if (this[Index].IsLine()) {
							if (LastVisibleLine != null && LastVisibleLine.FVisible) {
								LastVisibleLine.FVisible = false;
								Result = true;
							}
							LastVisibleLine = this[Index];
						}
						else if (this[Index].FVisible) {
							if (LastVisibleLine != null && !LastVisibleLine.FVisible) {
								LastVisibleLine.FVisible = true;
								Result = true;
							}
							LastVisibleLine = null;
							FirstVisibleItem = Index;
						}
					} while (Index++ != stop2);
				// Phase three walks back from the end to that item, hiding trailing separators.
				// Example: [-, A, -, -, B, -] ends with only A, the separator at index 3, and B
				// visible.
				int temp2 = Count - 1;
				int stop3 = FirstVisibleItem;
				Index = temp2;
				if (stop3 <= Index) do {
						if (this[Index].FVisible) {
							if (!this[Index].IsLine()) break;
							this[Index].FVisible = false;
							Result = true;
						}
					} while (Index-- != stop3);
			}
			return Result;
		}

		/// <summary>
		/// Same pattern as SetAutoHotkeys: a changed flag triggers a rebuild that reapplies
		/// separator reduction.
		/// </summary>
		internal void SetAutoLineReduction([In] TMenuItemAutoFlag Value) {
			if (Value != FAutoLineReduction) {
				FAutoLineReduction = Value;
				MenuChanged(true);
			}
		}

		/// <summary>
		/// Copies an action's values into the item. With CheckDefaults false, every value is taken.
		/// With it true (during streaming), only properties still at their defaults are taken, so
		/// values stored with the item win. GroupIndex is copied only for radio items.
		/// </summary>
		protected internal virtual void ActionChange(object Sender, bool CheckDefaults) {
			const bool Checking = true;
			if (Sender is TCustomAction) {
				var Action = Sender as TCustomAction;
				if (!CheckDefaults || !AutoCheck) AutoCheck = Action.AutoCheck;
				if (!CheckDefaults || Elrevia.Delphi.System.Unit.WStrCmp(Caption, "") == 0) Caption = Action.Caption;
				if (!CheckDefaults || !Checked) Checked = Action.Checked;
				if (!CheckDefaults || Enabled == Checking) Enabled = Action.Enabled;
				if (!CheckDefaults || (int)HelpContext == 0) HelpContext = Action.HelpContext;
				if (!CheckDefaults || Elrevia.Delphi.System.Unit.WStrCmp(Hint, "") == 0) Hint = Action.Hint;
				if (RadioItem) {
					if (!CheckDefaults || GroupIndex == 0) GroupIndex = ((byte)Action.GroupIndex);
				}
				if (!CheckDefaults || ImageIndex == -1) ImageIndex = Action.ImageIndex;
				if (!CheckDefaults || (ushort)ShortCut == 0) ShortCut = Action.ShortCut;
				if (!CheckDefaults || Visible == Checking) Visible = Action.Visible;
				if (!CheckDefaults || get_OnClick() == null) set_OnClick(Action.get_OnExecute());
			}
		}

		/// <summary>
		/// Entry point for owner-drawn items; it gathers the state and OS-version flags. If the
		/// parent menu is owner-drawn or has images and a draw handler is assigned, OnDrawItem and
		/// then OnAdvancedDrawItem paint the item and the built-in painters are skipped. Otherwise
		/// Win32Menus paints items of a left-to-right parent menu and AdvancedMenus paints the
		/// rest.
		/// </summary>
		protected internal virtual void AdvancedDrawItem(TCanvas ACanvas, TRect ARect, TOwnerDrawState State, bool TopLevel) {
			MenuDrawItemState MenuI = default;
			MenuI.TopLevel = TopLevel;
			MenuI.State = State;
			MenuI.ARect = ARect;
			MenuI.ACanvas = ACanvas;
			MenuI.ParentMenu = GetParentMenu();
			MenuI.ImageList = GetImageList();
			MenuI.Selected = (MenuI.State & TOwnerDrawState.odSelected) != 0;
			// Win98Plus holds for a major version above 4, or 4 with a non-zero minor (4.10 yes,
			// 4.0 no). WinXP needs a major of at least 5 and a minor of at least 1, so 5.1
			// qualifies.
			MenuI.Win98Plus = !(Elrevia.Vcl.SysUtils.Unit.Win32MajorVersion <= 4 && (Elrevia.Vcl.SysUtils.Unit.Win32MajorVersion != 4 || Elrevia.Vcl.SysUtils.Unit.Win32MinorVersion <= 0));
			MenuI.Win2K = Elrevia.Vcl.SysUtils.Unit.Win32MajorVersion > 4 && Elrevia.Vcl.SysUtils.Unit.Win32Platform == 2;
			MenuI.WinXP = Elrevia.Vcl.SysUtils.Unit.Win32MajorVersion >= 5 && Elrevia.Vcl.SysUtils.Unit.Win32MinorVersion >= 1;
			if (MenuI.ParentMenu != null)
				if (MenuI.ParentMenu.OwnerDraw || MenuI.ImageList != null)
					if (FOnAdvancedDrawItem != null || FOnDrawItem != null) {
						DrawItem(MenuI.ACanvas, MenuI.ARect, MenuI.Selected);
						if (FOnAdvancedDrawItem == null) return;
						FOnAdvancedDrawItem(this, MenuI.ACanvas, MenuI.ARect, MenuI.State);
						return;
					}
			if (MenuI.ParentMenu != null && !MenuI.ParentMenu.IsRightToLeft()) Win32Menus(this, ref MenuI);
			else AdvancedMenus(this, ref MenuI);
		}

		/// <summary>
		/// Copying to a TCustomAction transfers enabled state, help context, hint, image, caption,
		/// visibility, and the click handler as OnExecute; other targets go to the default
		/// persistence path.
		/// </summary>
		protected internal virtual void AssignTo(MarshalByRefObject Dest) {
			if (Dest is TCustomAction) {
				var Action = Dest as TCustomAction;
				Action.Enabled = Enabled;
				Action.HelpContext = HelpContext;
				Action.Hint = Hint;
				Action.ImageIndex = ImageIndex;
				Action.Caption = Caption;
				Action.Visible = Visible;
				Action.set_OnExecute(get_OnClick());
			}
			else TPersistentHelper.AssignTo(this, Dest);
		}

		void IPersistentVirtuals.AssignTo(MarshalByRefObject Dest) => AssignTo(Dest);

		/// <summary>
		/// Adds ShortCutText with a reader only, so streams that carry it still load, but it is
		/// never written.
		/// </summary>
		protected internal virtual void DefineProperties(TFiler Filer) {
			TComponentHelper.DefineProperties(this, Filer);
			Filer.DefineProperty("ShortCutText", ReadShortCutText, null, false);
		}

		void IPersistentVirtuals.DefineProperties(TFiler Filer) => DefineProperties(Filer);

		/// <summary>
		/// Draws or measures a caption through the canvas handle. Callers pass the measuring flag
		/// bits that MeasureItem uses to get the text size into Rect, then call again without them
		/// to paint.
		/// </summary>
		protected internal void DoDrawText(TCanvas ACanvas, [In] string ACaption, ref TRect Rect, bool Selected, int Flags) {
			TMenu MenuForm = GetParentMenu();
			// Right-to-left parent menus get adjusted alignment bits and one more flag bit.
			if (MenuForm?.IsRightToLeft() == true) {
				if ((Flags & 0) == 0) Flags = (Flags & ~0) | 2;
				else if ((Flags & 2) == 2) Flags = (Flags & ~2) | 0;
				Flags |= 0x00020000;
			}
			var Caption = ACaption;
			// When measuring, an empty caption or a lone "&" is padded with a space so it still
			// yields a text size.
			if ((Flags & 0x00000400) != 0)
				if (Elrevia.Delphi.System.Unit.WStrCmp(Caption, "") == 0 || Caption[0] == '&' && Caption.Length == 1) Caption += " ";
			// Separators paint only in the non-measuring pass, as an edge 4 pixels below Rect's
			// top.
			if (Elrevia.Delphi.System.Unit.WStrCmp(Caption, "-") == 0) {
				if ((Flags & 0x00000400) == 0) {
					TRect Temp = Rect;
					Temp.Top += 4;
					Elrevia.Vcl.Windows.Unit.DrawEdge(ACanvas.Handle, ref Temp, 6, 2);
				}
			}
			else {
				ACanvas.Brush.Style = TBrushStyle.bsClear;
				if (Default) ACanvas.Font.Style = ACanvas.Font.Style | TFontStyles.fsBold;
				// Disabled unselected text is first drawn offset by one pixel in one system
				// colour, with Rect moved back afterwards, then painted in place in another.
				// Selected disabled text picks its colour by comparing the RGB values of two
				// system colours.
				if (!Enabled) {
					if (!Selected) {
						Elrevia.Vcl.Types.Unit.OffsetRect(ref Rect, 1, 1);
						ACanvas.Font.Color = (TColor)(-16777196);
						Elrevia.Vcl.Windows.Unit.DrawText(ACanvas.Handle, Caption, Caption?.Length ?? 0, ref Rect, (uint)(Flags));
						Elrevia.Vcl.Types.Unit.OffsetRect(ref Rect, -1, -1);
					}
					if (Selected && Elrevia.Vcl.Graphics.Unit.ColorToRGB((TColor)(-16777203)) == Elrevia.Vcl.Graphics.Unit.ColorToRGB((TColor)(-16777200))) ACanvas.Font.Color = (TColor)(-16777196);
					else ACanvas.Font.Color = (TColor)(-16777200);
				}
				Elrevia.Vcl.Windows.Unit.DrawText(ACanvas.Handle, Caption, Caption?.Length ?? 0, ref Rect, (uint)(Flags));
			}
		}

		/// <summary>
		/// Only raises OnDrawItem; the built-in drawing lives in Win32Menus and AdvancedMenus.
		/// </summary>
		protected internal virtual void DrawItem(TCanvas ACanvas, TRect ARect, bool Selected) {
			if (FOnDrawItem != null) FOnDrawItem(this, ACanvas, ARect, Selected);
		}

		[return: Elrevia.Delphi.System.TAliasType(typeof(TMenuActionLinkClass))]
		protected internal virtual TMenuActionLink.MetaTMenuActionLink GetActionLinkClass() => TMenuActionLink.MetaTMenuActionLink.Instance;

		[return: HMENU]
		protected internal uint GetHandle() {
			if (FHandle == null) FHandle = new TMenuHandle();
			if (FHandle.Value == 0) {
				if (TComponentHelper.get_Owner(this) is TPopupMenu) FHandle.Value = Elrevia.Vcl.Windows.Unit.CreatePopupMenu();
				else FHandle.Value = Elrevia.Vcl.Windows.Unit.CreateMenu();
				if (FHandle.Value == 0) Unit.Error(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SOutOfResources"));
				PopulateMenu();
			}
			return FHandle.Value;
		}

		protected internal int GetCount() {
			if (FItems == null) return 0;
			else return FItems.Count;
		}

		/// <summary>
		/// Raises the index error when no child was ever added; other bad indexes are left to
		/// FItems.
		/// </summary>
		protected internal TMenuItem GetItem(int Index) {
			if (FItems == null) Unit.Error(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SMenuIndexError"));
			return FItems[Index] as TMenuItem;
		}

		/// <summary>
		/// Returns -1 for an item with no parent.
		/// </summary>
		protected internal int GetMenuIndex() {
			var Result = -1;
			if (FParent != null) Result = FParent.IndexOf(this);
			return Result;
		}

		/// <summary>
		/// maParent climbs the parent chain; a root item still set to maParent is mapped directly
		/// through cItemAutoFlagToBoolean.
		/// </summary>
		protected internal bool GetAutoHotkeys() {
			var Result = FAutoHotkeys;
			if (Result == TMenuItemAutoFlag.maParent && Parent != null) Result = Unit.cBooleanToItemAutoFlag[Parent.GetAutoHotkeys() ? 1 : 0];
			return Unit.cItemAutoFlagToBoolean[((byte)Result)];
		}

		protected internal bool GetAutoLineReduction() {
			var Result = FAutoLineReduction;
			if (Result == TMenuItemAutoFlag.maParent && Parent != null) Result = Unit.cBooleanToItemAutoFlag[Parent.GetAutoLineReduction() ? 1 : 0];
			return Unit.cItemAutoFlagToBoolean[((byte)Result)];
		}

		/// <summary>
		/// Puts a separator next to a child, reusing an adjacent separator by making it visible. It
		/// returns the separator's index when placing before, and the index just past it when
		/// placing after. Example: for a child at 3, "before" puts the separator at 3 (the child
		/// moves to 4) and returns 3; "after" puts it at 4 and returns 5.
		/// </summary>
		protected internal int InsertNewLine(bool ABefore, TMenuItem AItem) {
			if (!Equals(AItem.Parent, this)) Unit.Error(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SMenuNotFound"));
			int Index;
			if (ABefore)
				if (AItem.MenuIndex > 0 && this[AItem.MenuIndex - 1].IsLine()) {
					Index = AItem.MenuIndex - 1;
					this[AItem.MenuIndex - 1].Visible = true;
				}
				else {
					Index = AItem.MenuIndex;
					Insert(AItem.MenuIndex, Unit.NewLine());
				}

			else if (AItem.MenuIndex < Count - 1 && this[AItem.MenuIndex + 1].IsLine()) {
				Index = AItem.MenuIndex + 2;
				this[AItem.MenuIndex + 1].Visible = true;
			}
			else {
				Index = AItem.MenuIndex + 2;
				Insert(AItem.MenuIndex + 1, Unit.NewLine());
			}
			return Index;
		}

		/// <summary>
		/// Sizes an item for owner drawing. Main-menu items start from the system menu metrics.
		/// Separators, image-list items, bitmap items and plain items each get their own base width
		/// and height. Popup items add 15 to the width for a glyph column and 3 to the height, and
		/// the measured caption plus shortcut text adds its width plus 7. Example: a popup item
		/// with a 16x16 list and 60-pixel text gets width 16 + 15 + 60 + 7 = 98 and height 19.
		/// OnMeasureItem may override both.
		/// </summary>
		protected internal virtual void MeasureItem(TCanvas ACanvas, ref int Width, ref int Height) {
			var ForMainMenu = GetParentComponent() is TMainMenu;
			if (ForMainMenu) GetNonClientMetrics(ref Height, ref Width);
			var Menu1 = GetParentMenu();
			bool HaveImages;
			TPopupAlignment Alignment;
			var UseImages = GetImageList();
			if (Elrevia.Delphi.System.Unit.WStrCmp(Caption, "-") == 0) {
				Height = 5;
				Width = -2;
				HaveImages = false;
			}
			else if (UseImages != null && (ImageIndex > -1 || !ForMainMenu)) {
				// Reached when an image list applies and either ImageIndex is set or the item is
				// in a popup, so popup items without an image still reserve the column.
				Width = UseImages.Width;
				if (!ForMainMenu) Height = UseImages.Height;
				HaveImages = true;
			}
			else if (FBitmap != null && !FBitmap.Empty) {
				Width = 16;
				if (!ForMainMenu) Height = 16;
				HaveImages = true;
			}
			else {
				Width = -7;
				HaveImages = false;
			}
			if (HaveImages && !ForMainMenu) Width += 15;
			if (!ForMainMenu) Height += 3;
			int Flags;
			string ShortCut;
			var DCRect = Elrevia.Vcl.Types.Unit.EmptyRect;
			if (Menu1 != null) Alignment = TPopupAlignment.paLeft;
			else if (Menu1 is TPopupMenu) Alignment = (Menu1 as TPopupMenu).Alignment;
			else Alignment = TPopupAlignment.paLeft;
			// Caption and shortcut text are joined here only to measure their combined width.
			if ((ushort)(FShortCut) != 0) ShortCut = Caption + Unit.ShortCutToText(FShortCut);
			else ShortCut = Caption;
			Flags = Unit.Alignments[((byte)Alignment)] | 0x00000020 | 64 | 0x00000400 | 0x00000100;
			DoDrawText(ACanvas, ShortCut, ref DCRect, false, Flags);
			Width += DCRect.Right - DCRect.Left + 7;
			if (FOnMeasureItem != null) FOnMeasureItem(this, ACanvas, ref Width, ref Height);
		}

		void IMenuItem.MeasureItem(TCanvas ACanvas, ref int Width, ref int Height) => MeasureItem(ACanvas, ref Width, ref Height);

		/// <summary>
		/// Raises FOnChange with this item as the source, or with null when this is a menu's root
		/// item.
		/// </summary>
		protected internal virtual void MenuChanged(bool Rebuild) {
			TMenuItem ASource;
			if (Parent == null && TComponentHelper.get_Owner(this) is TMenu) ASource = null;
			else ASource = this;
			if (FOnChange != null) FOnChange(this, ASource, Rebuild);
		}

		/// <summary>
		/// After streaming, re-applies the action filling only defaults, then runs any rebuild that
		/// RebuildHandle deferred while reading.
		/// </summary>
		protected internal virtual void Loaded() {
			TComponentHelper.Loaded(this);
			if (Action != null) ActionChange(Action, true);
			if (FStreamedRebuild) RebuildHandle();
		}

		void IComponentVirtuals.Loaded() => Loaded();

		/// <summary>
		/// Clears references to components being removed: the action, the submenu image list, or
		/// the merged item.
		/// </summary>
		protected internal virtual void Notification(Component AComponent, TOperation Operation) {
			TComponentHelper.Notification(this, AComponent, Operation);
			if (Operation == TOperation.opRemove) {
				if (Equals(AComponent, Action)) Action = null;
				else if (Equals(AComponent, FSubMenuImages)) SubMenuImages = null;
				else if (Equals(AComponent, FMerged)) MergeWith(null);
			}
		}

		void IComponentVirtuals.Notification(Component AComponent, TOperation Operation) => Notification(AComponent, Operation);

		protected internal void SetBreak(TMenuBreak Value) {
			if (FBreak != Value) {
				FBreak = Value;
				MenuChanged(true);
			}
		}

		protected internal void SetCaption([In] string Value) {
			if (Elrevia.Delphi.System.Unit.WStrCmp(FCaption, Value) != 0) {
				FCaption = Value;
				MenuChanged(true);
			}
		}

		/// <summary>
		/// Unless reading, updates the native check mark through the parent's Handle, which may
		/// create that handle. Checking a radio item then unchecks its group siblings.
		/// </summary>
		protected internal void SetChecked(bool Value) {
			if (FChecked != Value) {
				FChecked = Value;
				if (FParent != null && (TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0)
					Elrevia.Vcl.Windows.Unit.CheckMenuItem(FParent.Handle, FCommand, 0x00000000 | Unit.Checks[Value ? 1 : 0]);
				if (Value && FRadioItem) TurnSiblingsOff();
			}
		}

		protected internal virtual void SetChildOrder(Component Child, int Order) => ((TMenuItem)Child).MenuIndex = Order;

		void IComponentVirtuals.SetChildOrder(Component Child, int Order) => SetChildOrder(Child, Order);

		/// <summary>
		/// Making this item the default clears the flag on each sibling through the field, without
		/// their MenuChanged, so this becomes the only default sibling.
		/// </summary>
		protected internal void SetDefault(bool Value) {
			if (FDefault != Value) {
				if (Value && FParent != null) {
					{
						int index1 = 0;
						int stop1 = FParent.Count - 1;
						if (stop1 >= index1) do {
								if (FParent[index1].Default) FParent[index1].FDefault = false;
							} while (index1++ != stop1);
					}
				}
				FDefault = Value;
				MenuChanged(true);
			}
		}

		/// <summary>
		/// Platform 2 items with children, and items whose parent is merged into another, request a
		/// rebuild. Otherwise the native entry is enabled or disabled in place and a non-rebuilding
		/// change is raised.
		/// </summary>
		protected internal void SetEnabled(bool Value) {
			if (FEnabled != Value) {
				FEnabled = Value;
				if ((Elrevia.Vcl.SysUtils.Unit.Win32Platform == 2 && Count != 0) || (Parent != null && Parent.FMergedWith != null)) MenuChanged(true);
				else {
					if (FParent != null && (TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0)
						Elrevia.Vcl.Windows.Unit.EnableMenuItem(FParent.Handle, FCommand, 0x00000000 | Unit.Enables[Value ? 1 : 0]);
					MenuChanged(false);
				}
			}
		}

		/// <summary>
		/// The parent validates the new index first, so an invalid value raises before the field
		/// changes.
		/// </summary>
		protected internal void SetGroupIndex(byte Value) {
			if (FGroupIndex != Value) {
				if (Parent != null) Parent.VerifyGroupIndex(Parent.IndexOf(this), Value);
				FGroupIndex = Value;
				if (FChecked && FRadioItem) TurnSiblingsOff();
			}
		}

		protected internal void SetImageIndex([ImgList.TImageIndex] int Value) {
			if (Value != FImageIndex) {
				FImageIndex = Value;
				MenuChanged(true);
			}
		}

		/// <summary>
		/// Clamps the target into 0..Count-1 and moves the item by removing and reinserting it.
		/// Example: with 5 siblings, 9 becomes 4.
		/// </summary>
		protected internal void SetMenuIndex(int Value) {
			if (FParent != null) {
				var Count = FParent.Count;
				if (Value < 0) Value = 0;
				if (Value >= Count) Value = Count - 1;
				if (Value != MenuIndex) {
					var P = FParent;
					P.Remove(this);
					P.Insert(Value, this);
				}
			}
		}

		protected internal void SetRadioItem(bool Value) {
			if (FRadioItem != Value) {
				FRadioItem = Value;
				if (FChecked && FRadioItem) TurnSiblingsOff();
				MenuChanged(true);
			}
		}

		protected internal void SetShortCut(TShortCut Value) {
			if (FShortCut != Value) {
				FShortCut = Value;
				MenuChanged(true);
			}
		}

		protected internal void SetVisible(bool Value) {
			if (Value != FVisible) {
				FVisible = Value;
				MenuChanged(true);
			}
		}

		protected internal void UpdateItems() => Unit.IterateMenus(Unit.UpdateItem, FMerged, this);


		protected internal TMenuActionLink ActionLink {
			get => FActionLink;
			set => FActionLink = value;
		}

		/// <summary>
		/// Items start visible and enabled, inherit both auto flags from their parent, have no
		/// image (-1) and take a fresh command id.
		/// </summary>
		public TMenuItem(Component AOwner) {
			TComponentHelper.Create(this, AOwner);
			FVisible = true;
			FEnabled = true;
			FAutoHotkeys = TMenuItemAutoFlag.maParent;
			FAutoLineReduction = TMenuItemAutoFlag.maParent;
			FCommand = Unit.UniqueCommand();
			FImageIndex = -1;
			FHint = "";
			FImageChangeLink = new TChangeLink();
			FImageChangeLink.set_OnChange(ImageListChange);
		}

		/// <summary>
		/// Guarded teardown: unregisters the shortcut, detaches from the parent, frees the
		/// children, unmerges if a native handle exists, frees owned objects and returns the
		/// command id to the pool.
		/// </summary>
		public new virtual void Dispose() {
			if (!Disposed_) {
				Unit.ShortCutItems.ClearItem(this);
				if (FParent != null) {
					FParent.Remove(this);
					FParent = null;
				}
				while (Count > 0) this[0].Free();
				if (FHandle != null && FHandle.Value != 0) MergeWith(null);
				// FreeAndNil takes an object ref, so each field passes through Temp and is read
				// back afterwards.
				object Temp = FHandle;
				Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref Temp);
				FHandle = Temp as TMenuHandle;
				Temp = FItems;
				Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref Temp);
				FItems = Temp as TList;
				Temp = FActionLink;
				Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref Temp);
				FActionLink = Temp as TMenuActionLink;
				Temp = FImageChangeLink;
				Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref Temp);
				FImageChangeLink = Temp as TChangeLink;
				if (FCommand != 0) Unit.CommandPool[FCommand] = false;
				FBitmap?.Free();
				base.Dispose();
				Disposed_ = true;
			}
		}

		public virtual void InitiateAction() {
			if (FActionLink != null) FActionLink.Update();
		}

		/// <summary>
		/// Adds Item at Index as a child; an item that already has a parent raises an error. Its
		/// group index is raised to at least the preceding child's and checked against later
		/// siblings. It is then linked so its changes reach SubItemChanged. A rebuild is requested
		/// only when this is the first child, the point at which this item becomes a submenu.
		/// </summary>
		public void Insert(int Index, TMenuItem Item) {
			if (Item.FParent != null) Unit.Error(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SMenuReinserted"));
			if (FItems == null) FItems = new TList();
			if (Index - 1 >= 0 && Index - 1 < FItems.Count && Item.GroupIndex < (FItems[Index - 1] as TMenuItem).GroupIndex)
				Item.GroupIndex = (FItems[Index - 1] as TMenuItem).GroupIndex;
			VerifyGroupIndex(Index, Item.GroupIndex);
			FItems.Insert(Index, Item);
			Item.FParent = this;
			Item.FOnChange = SubItemChanged;
			if (FHandle != null && FHandle.Value != 0) RebuildHandle();
			MenuChanged((FItems.Count == 1));
		}

		/// <summary>
		/// Unlinks the child at Index without freeing it; removing the last child requests a
		/// rebuild.
		/// </summary>
		public void Delete(int Index) {
			if (Index < 0 || FItems == null || Index >= GetCount()) Unit.Error(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SMenuIndexError"));
			var Item = FItems[Index] as TMenuItem;
			FItems.Delete(Index);
			Item.FParent = null;
			Item.FOnChange = null;
			if (FHandle != null && FHandle.Value != 0) RebuildHandle();
			MenuChanged((Count == 0));
		}

		/// <summary>
		/// Frees the children from last to first.
		/// </summary>
		public void Clear() {
			{
				int index1 = Count - 1;
				if (index1 >= 0) do {
						this[index1].Free();
					} while (index1-- != 0);
			}
		}

		/// <summary>
		/// Disabled items do nothing. AutoCheck flips Checked unless the action link governs
		/// auto-check. An OnClick that differs from the action's OnExecute runs instead of the
		/// action. Otherwise the action executes outside design time, and OnClick runs in the
		/// remaining cases.
		/// </summary>
		public virtual void Click() {
			if (Enabled) {
				if (ActionLink == null && AutoCheck || ActionLink != null && !(ActionLink.IsAutoCheckLinked()) && AutoCheck)
					Checked = !(Checked);
				if (FOnClick != null && Action != null && !(FOnClick as object).Equals((Action.get_OnExecute() as object)))
					FOnClick(this);
				else if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && ActionLink != null) FActionLink.Execute(this);
				else if (FOnClick != null) FOnClick(this);
			}
		}

		/// <summary>
		/// Returns the first child whose caption matches ACaption, ignoring hotkey markers and
		/// letter case, or null when none matches.
		/// </summary>
		public TMenuItem Find(string ACaption) {
			int i;
			TMenuItem Result = null;
			ACaption = Unit.StripHotkey(ACaption);
			int index1 = 0;
			int stop1 = Count - 1;
			i = index1;
			if (stop1 >= i) do {
					if (Elrevia.Vcl.SysUtils.Unit.WideSameText(ACaption, Unit.StripHotkey(this[i].Caption))) {
						Result = this[i];
						break;
					}
				} while (i++ != stop1);
			return Result;
		}

		public int IndexOf(TMenuItem Item) {
			var Result = -1;
			if (FItems != null) Result = FItems.IndexOf(Item);
			return Result;
		}

		public bool IsLine() => Elrevia.Delphi.System.Unit.WStrCmp(FCaption, "-") == 0;

		public virtual void GetChildren(TGetChildProc Proc, Component Root) {
			int Index;
			int index1 = 0;
			int stop1 = Count - 1;
			Index = index1;
			if (stop1 >= Index) do Proc(this[Index]); while (Index++ != stop1);
		}

		/// <summary>
		/// Looks for SubMenuImages on the nearest ancestor, starting at the parent, so an item's
		/// own list serves its children but not itself. Failing that, the parent menu's Images is
		/// used, or null when there is no menu.
		/// </summary>
		public TCustomImageList GetImageList() {
			TMenuItem P;
			TCustomImageList Result = null;
			P = Parent;
			for (; P != null && P.SubMenuImages == null; P = P.Parent) { }
			if (P != null) Result = P.SubMenuImages;
			else {
				var Form = GetParentMenu();
				if (Form != null) Result = Form.Images;
			}
			return Result;
		}

		/// <summary>
		/// A child of a menu's root item reports the menu itself as its parent; deeper items report
		/// their parent item.
		/// </summary>
		public virtual Component GetParentComponent() {
			if (FParent != null && FParent.FMenu != null) return FParent.FMenu;
			else return FParent;
		}

		/// <summary>
		/// Climbs to the root item and returns its FMenu, or null when the root is not attached to
		/// a menu.
		/// </summary>
		public TMenu GetParentMenu() {
			var R = this;
			for (; R.FParent != null; R = R.FParent) { }
			return R.FMenu;
		}

		public virtual bool HasParent() => true;

		/// <summary>
		/// On an empty item the separator is simply added and 0 is returned; otherwise
		/// InsertNewLine places it before the first child (or after the last, in NewBottomLine).
		/// </summary>
		public int NewTopLine() {
			var Result = 0;
			if (Count == 0) Add(Unit.NewLine());
			else Result = InsertNewLine(true, this[0]);
			return Result;
		}

		public int NewBottomLine() {
			var Result = 0;
			if (Count == 0) Add(Unit.NewLine());
			else Result = InsertNewLine(false, this[Count - 1]);
			return Result;
		}

		public int InsertNewLineBefore(TMenuItem AItem) => InsertNewLine(true, AItem);

		public int InsertNewLineAfter(TMenuItem AItem) => InsertNewLine(false, AItem);


		public void Add(TMenuItem Item) => Insert(GetCount(), Item);

		/// <summary>
		/// A null or empty array adds nothing.
		/// </summary>
		public void Add(params TMenuItem[] AItems) {
			{
				int index1 = 0;
				int stop1 = (AItems != null ? AItems.Length : 0) - 1;
				if (stop1 >= index1) do Add(AItems[index1]); while (index1++ != stop1);
			}
		}

		/// <summary>
		/// Raises the not-found error for an item that is not a direct child.
		/// </summary>
		public void Remove(TMenuItem Item) {
			var i = IndexOf(Item);
			if (i == -1) Unit.Error(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SMenuNotFound"));
			Delete(i);
		}

		/// <summary>
		/// Forced versions of the auto rules; MenuChanged(true) is raised only when something
		/// changed.
		/// </summary>
		public bool RethinkHotkeys() {
			var Result = InternalRethinkHotkeys(true);
			if (Result) MenuChanged(true);
			return Result;
		}

		public bool RethinkLines() {
			var Result = InternalRethinkLines(true);
			if (Result) MenuChanged(true);
			return Result;
		}

		/// <summary>
		/// Re-parents the item: detaches it from any current parent, then joins a menu's Items or
		/// another item as the last child. Any other value leaves it detached.
		/// </summary>
		public virtual void SetParentComponent(Component Value) {
			if (FParent != null) FParent.Remove(this);
			if (Value != null) {
				if (Value is TMenu) (Value as TMenu).Items.Add(this);
				else if (Value is TMenuItem) (Value as TMenuItem).Add(this);
			}
		}

		#region Properties
		[Browsable(false)]
		public ushort Command {
			get => FCommand;
		}

		/// <summary>
		/// Reading Handle creates and fills the native menu if it does not exist yet.
		/// </summary>
		[Browsable(false)]
		public uint Handle {
			[return: HMENU]
			get => GetHandle();
		}

		[Browsable(false)]
		public int Count {
			get => GetCount();
		}

		[Browsable(false)]
		[IndexerName("Items")]
		public TMenuItem this[int Index] {
			get => GetItem(Index);
		}

		[Browsable(false)]
		public int MenuIndex {
			get => GetMenuIndex();
			set => SetMenuIndex(value);
		}

		[Browsable(false)]
		public TMenuItem Parent {
			get => FParent;
		}

		[Browsable(true)]
		public TBasicAction Action {
			get => GetAction();
			set => SetAction(value);
		}

		[Browsable(true)]
		[DefaultValue((short)0)]
		public bool AutoCheck {
			get => FAutoCheck;
			set => FAutoCheck = value;
		}

		[Browsable(true)]
		[DefaultValue((short)2)]
		public TMenuItemAutoFlag AutoHotkeys {
			get => FAutoHotkeys;
			set => SetAutoHotkeys(value);
		}

		[Browsable(true)]
		[DefaultValue((short)2)]
		public TMenuItemAutoFlag AutoLineReduction {
			get => FAutoLineReduction;
			set => SetAutoLineReduction(value);
		}

		[Browsable(true)]
		public TBitmap Bitmap {
			get => GetBitmap();
			set => SetBitmap(value);
		}

		[Browsable(true)]
		[DefaultValue((short)0)]
		public TMenuBreak Break {
			get => FBreak;
			set => SetBreak(value);
		}

		[Browsable(true)]
		public string Caption {
			get => FCaption;
			set => SetCaption(value);
		}

		public bool stored_Caption() => IsCaptionStored();

		[Browsable(true)]
		public bool Checked {
			get => FChecked;
			set => SetChecked(value);
		}

		public bool stored_Checked() => IsCheckedStored();

		[Browsable(true)]
		public TCustomImageList SubMenuImages {
			get => FSubMenuImages;
			set => SetSubMenuImages(value);
		}

		[Browsable(true)]
		[DefaultValue((short)0)]
		public bool Default {
			get => FDefault;
			set => SetDefault(value);
		}

		[Browsable(true)]
		public bool Enabled {
			get => FEnabled;
			set => SetEnabled(value);
		}

		public bool stored_Enabled() => IsEnabledStored();

		[Browsable(true)]
		[DefaultValue((short)0)]
		public byte GroupIndex {
			get => FGroupIndex;
			set => SetGroupIndex(value);
		}

		[Browsable(true)]
		public THelpContext HelpContext {
			get => FHelpContext;
			set => FHelpContext = value;
		}

		public bool stored_HelpContext() => IsHelpContextStored();

		[Browsable(true)]
		public string Hint {
			get => FHint;
			set => FHint = value;
		}

		public bool stored_Hint() => IsHintStored();

		[Browsable(true)]
		public int ImageIndex {
			[return: ImgList.TImageIndex]
			get => FImageIndex;
			[param: ImgList.TImageIndex]
			set => SetImageIndex(value);
		}

		public bool stored_ImageIndex() => IsImageIndexStored();

		[Browsable(true)]
		[DefaultValue((short)0)]
		public bool RadioItem {
			get => FRadioItem;
			set => SetRadioItem(value);
		}

		[Browsable(true)]
		public TShortCut ShortCut {
			get => FShortCut;
			set => SetShortCut(value);
		}

		public bool stored_ShortCut() => IsShortCutStored();

		[Browsable(true)]
		public bool Visible {
			get => FVisible;
			set => SetVisible(value);
		}

		public bool stored_Visible() => IsVisibleStored();

		/// <summary>
		/// These accessors are Synchronized, so each reads or writes the handler field while
		/// holding the lock on the instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnClick() => FOnClick;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnClick(TNotifyEvent Value) => FOnClick = Value;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public bool stored_OnClick() => IsOnClickStored();

		/// <summary>
		/// Single-slot event: add replaces the handler, and remove clears it only when the same
		/// delegate is passed.
		/// </summary>
		public event TNotifyEvent OnClick {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add => set_OnClick(value);
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				if ((object)get_OnClick() == (object)value) set_OnClick(null);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TMenuDrawItemEvent get_OnDrawItem() => FOnDrawItem;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnDrawItem(TMenuDrawItemEvent Value) => FOnDrawItem = Value;

		public event TMenuDrawItemEvent OnDrawItem {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add => set_OnDrawItem(value);
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				if ((object)get_OnDrawItem() == (object)value) set_OnDrawItem(null);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TAdvancedMenuDrawItemEvent get_OnAdvancedDrawItem() => FOnAdvancedDrawItem;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnAdvancedDrawItem(TAdvancedMenuDrawItemEvent Value) => FOnAdvancedDrawItem = Value;

		public event TAdvancedMenuDrawItemEvent OnAdvancedDrawItem {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add => set_OnAdvancedDrawItem(value);
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				if ((object)get_OnAdvancedDrawItem() == (object)value) set_OnAdvancedDrawItem(null);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TMenuMeasureItemEvent get_OnMeasureItem() => FOnMeasureItem;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnMeasureItem(TMenuMeasureItemEvent Value) => FOnMeasureItem = Value;

		public event TMenuMeasureItemEvent OnMeasureItem {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add => set_OnMeasureItem(value);
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				if ((object)get_OnMeasureItem() == (object)value) set_OnMeasureItem(null);
			}
		}

		/// <summary>
		/// From here on, members forward to TComponentHelper and TPersistentHelper. The explicit
		/// interface implementations route the helpers' virtual calls back to the overridable
		/// methods here.
		/// </summary>
		[return: TComponentName]
		protected internal string GetName() => TComponentHelper.GetName(this);

		public string Name {
			[return: TComponentName]
			get => GetName();
			[param: In, TComponentName]
			set => SetName(value);
		}

		protected internal virtual void SetName([In] [TComponentName] string NewName) => TComponentHelper.SetName(this, NewName);

		void IComponentVirtuals.SetName(string NewName) => SetName(NewName);

		public bool stored_Name() => TComponentHelper.stored_Name(this);

		[return: Variant]
		protected internal object GetTag() => TComponentHelper.GetTag(this);

		[Variant]
		[Browsable(true)]
		public object Tag {
			[return: Variant]
			get => GetTag();
			[param: Variant]
			set => SetTag(value);
		}

		protected internal void SetTag([Variant] object Value) => TComponentHelper.SetTag(this, Value);
		protected internal void ChangeName([In] [TComponentName] string NewName) => TComponentHelper.ChangeName(this, NewName);
		protected internal virtual Component GetChildOwner() => TComponentHelper.GetChildOwner(this);
		Component IComponentVirtuals.GetChildOwner() => GetChildOwner();
		protected internal virtual Component GetChildParent() => TComponentHelper.GetChildParent(this);
		Component IComponentVirtuals.GetChildParent() => GetChildParent();
		protected internal virtual MarshalByRefObject GetOwner() => TComponentHelper.GetOwner(this);
		MarshalByRefObject IPersistentVirtuals.GetOwner() => GetOwner();
		protected internal TComponentSite GetSiteObject() => TComponentHelper.GetSiteObject(this);
		protected internal void HandleDisposed(object Sender, EventArgs Args) => TComponentHelper.HandleDisposed(this, Sender, Args);
		protected internal virtual void PaletteCreated() => TComponentHelper.PaletteCreated(this);
		void IComponentVirtuals.PaletteCreated() => PaletteCreated();
		protected internal virtual void ReadState(TReader Reader) => TComponentHelper.ReadState(this, Reader);
		void IComponentVirtuals.ReadState(TReader Reader) => ReadState(Reader);
		protected internal void SetAncestor(bool Value) => TComponentHelper.SetAncestor(this, Value);
		protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren) => TComponentHelper.SetDesigning(this, Value, SetChildren);
		protected internal void SetInline(bool Value) => TComponentHelper.SetInline(this, Value);
		protected internal void SetDesignInstance(bool Value) => TComponentHelper.SetDesignInstance(this, Value);
		protected internal virtual void Updating() => TComponentHelper.Updating(this);
		void IComponentVirtuals.Updating() => Updating();
		protected internal virtual void Updated() => TComponentHelper.Updated(this);
		void IComponentVirtuals.Updated() => Updated();

		protected internal virtual void ValidateRename(Component AComponent, [In] string CurName, [In] string NewName) =>
			TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);

		void IComponentVirtuals.ValidateRename(Component AComponent, string CurName, string NewName) => ValidateRename(AComponent, CurName, NewName);
		protected internal virtual void ValidateContainer(Component AComponent) => TComponentHelper.ValidateContainer(this, AComponent);
		void IComponentVirtuals.ValidateContainer(Component AComponent) => ValidateContainer(AComponent);
		protected internal virtual void ValidateInsert(Component AComponent) => TComponentHelper.ValidateInsert(this, AComponent);
		void IComponentVirtuals.ValidateInsert(Component AComponent) => ValidateInsert(AComponent);
		protected internal virtual void WriteState(TWriter Writer) => TComponentHelper.WriteState(this, Writer);
		void IComponentVirtuals.WriteState(TWriter Writer) => WriteState(Writer);
		public void DestroyComponents() => TComponentHelper.DestroyComponents(this);
		public void Destroying() => TComponentHelper.Destroying(this);
		public virtual bool ExecuteAction(TBasicAction Action) => TComponentHelper.ExecuteAction(this, Action);
		public Component FindComponent([In] string AName) => TComponentHelper.FindComponent(this, AName);
		public void FreeNotification(Component AComponent) => TComponentHelper.FreeNotification(this, AComponent);
		public void RemoveFreeNotification(Component AComponent) => TComponentHelper.RemoveFreeNotification(this, AComponent);
		public virtual string GetNamePath() => TComponentHelper.GetNamePath(this);
		public void InsertComponent(Component AComponent) => TComponentHelper.InsertComponent(this, AComponent);
		public void RemoveComponent(Component AComponent) => TComponentHelper.RemoveComponent(this, AComponent);
		public void SetSubComponent(bool IsSubComponent) => TComponentHelper.SetSubComponent(this, IsSubComponent);
		public virtual bool UpdateAction(TBasicAction Action) => TComponentHelper.UpdateAction(this, Action);
		public bool IsImplementorOf([In] object I) => TComponentHelper.IsImplementorOf(this, I);
		public bool ReferenceInterface([In] object I, TOperation Operation) => TComponentHelper.ReferenceInterface(this, I, Operation);

		public static void ChangeComponentName(Component Instance, [In] string NewName) =>
			TComponentHelper.ChangeComponentName(Instance, NewName);

		public static void SetComponentParent(Component Instance, Component Parent) => TComponentHelper.SetComponentParent(Instance, Parent);
		public virtual void Assign(MarshalByRefObject Source) => TPersistentHelper.Assign(this, Source);

		public virtual IDesignerNotify GetRootDesigner() => TPersistentHelper.GetRootDesigner(this);


		#endregion

		public void Free() => Elrevia.Delphi.System.TObjectHelper.Free(this);

		[return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
		public Elrevia.Delphi.System.TMetaClass ClassType() => Elrevia.Delphi.System.TObjectHelper.ClassType(this);

		/// <summary>
		/// Class-level queries take the metaclass as Self and forward to TObjectHelper.
		/// </summary>
		public static string ClassName(TMenuItem.MetaClass Self) => Elrevia.Delphi.System.TObjectHelper.ClassName(Self);

		public static bool ClassNameIs(TMenuItem.MetaClass Self, [In] string Name) => Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);

		[return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
		public static Elrevia.Delphi.System.TMetaClass ClassParent(TMenuItem.MetaClass Self) => Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);

		public static Type ClassInfo(TMenuItem.MetaClass Self) => Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);

		public static bool InheritsFrom(TMenuItem.MetaClass Self, Elrevia.Delphi.System.TMetaClass AClass) => Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);

		public static MemberInfo MethodAddress(TMenuItem.MetaClass Self, [In] string AName) => Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);

		public static string MethodName(TMenuItem.MetaClass Self, MemberInfo ACode) => Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);

		public object FieldAddress([In] string AName) => Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);

		public void Dispatch(ref object Message) => Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
	}
}
