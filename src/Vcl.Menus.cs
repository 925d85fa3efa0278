/*
 * Keeps a Windows menu handle in step with a tree of TMenuItem objects rooted at FItems, and turns
 * Windows menu messages into calls on those items. Changes coming from the items pass through
 * MenuChanged to the single OnChange handler, except while the component is loading or being
 * destroyed. Command IDs, popup handles, menu characters and keyboard shortcuts all go through
 * FindItem, which walks the merged menu and the item tree with a TMenuFinder. Under a Middle East
 * system locale, the bidirectional mode is either taken from the control that owns WindowHandle or
 * written into the right-to-left type bits of the first menu item. Most of the remaining members
 * forward to TComponentHelper, TPersistentHelper or TObjectHelper.
 */
namespace Elrevia.Vcl.Menus {
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.ImgList;
    using Object = System.Object;
    using String = System.String;
    using CalcResult = Elrevia.Vcl.Menus.MenuChangeReason;
    using IsShortCutRec = Elrevia.Vcl.Menus.ShortCutState;

    [RootDesignerSerializerAttribute("", "", false)]
    public partial class TMenu : System.ComponentModel.Component, System.IDisposable, Elrevia.Vcl.Classes.IComponentVirtuals, Elrevia.Vcl.Classes.IPersistentVirtuals
    {
        internal Elrevia.Vcl.Classes.TBiDiMode FBiDiMode;
        internal Elrevia.Vcl.Menus.TMenuItem FItems;
        /// <summary>
        /// Window the menu is attached to; 0 means none. Setting it through SetWindowHandle
        /// rebuilds FMenuImage and reapplies the BiDi settings.
        /// </summary>
        internal UInt32 /* HWND */ FWindowHandle;
        /// <summary>
        /// Byte image of the menu item texts and states from the last UpdateImage call. It is
        /// compared with a freshly built image to tell whether the Windows menu changed.
        /// </summary>
        internal Byte[] FMenuImage;
        internal Boolean FOwnerDraw;
        /// <summary>
        /// True while BiDiMode follows the owning control. Any explicit assignment to BiDiMode
        /// clears it through SetBiDiMode.
        /// </summary>
        internal Boolean FParentBiDiMode;
        /// <summary>
        /// Registered with the current Images list so that changes to the list come back through
        /// ImageListChange.
        /// </summary>
        internal Elrevia.Vcl.ImgList.TChangeLink FImageChangeLink;
        internal Elrevia.Vcl.ImgList.TCustomImageList FImages;
        /// <summary>
        /// Holds at most one handler. The OnChange event's add accessor replaces it instead of
        /// combining delegates.
        /// </summary>
        internal Elrevia.Vcl.Menus.TMenuChangeEvent FOnChange;
        /// <summary>
        /// Set once by Dispose, so that later calls do nothing.
        /// </summary>
        protected internal Boolean Disposed_;

        [CLSCompliant(false)]
        [ComVisible(false)]
        public class MetaTMenu : Elrevia.Delphi.System.TMetaClass
        {
            /// <summary>
            /// Shared singleton that ClassName, ClassParent and the other static class helpers
            /// receive as Self.
            /// </summary>
            public static Elrevia.Vcl.Menus.TMenu.MetaTMenu Instance = new Elrevia.Vcl.Menus.TMenu.MetaTMenu();
            
            public MetaTMenu()
            {
                FInstanceTypeHandle = typeof(Elrevia.Vcl.Menus.TMenu).TypeHandle;
            }

            /// <summary>
            /// Creates a TMenu owned by AOwner through the public constructor.
            /// </summary>
            public virtual System.Object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
            {
                return new Elrevia.Vcl.Menus.TMenu(AOwner);
            }
            
            /// <summary>
            /// Forces the TMenu static constructor to run, so the unit-level state it initializes
            /// exists before the metaclass is used.
            /// </summary>
            static  MetaTMenu()
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Menus.TMenu).TypeHandle);
            }

            /// <summary>
            /// Registry update is forwarded unchanged to TComponentHelper.
            /// </summary>
            protected internal virtual void UpdateRegistry(Boolean Register, [In] String ClassID, [In] String ProgID)
            {
                Elrevia.Vcl.Classes.TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
            }
        }

        /// <summary>
        /// Does nothing when the mode is already Value. Otherwise it stores the mode, stops
        /// following the parent and pushes the new mode into the Windows menu.
        /// </summary>
        internal void SetBiDiMode(Elrevia.Vcl.Classes.TBiDiMode Value)
        {
            if (FBiDiMode != Value)
            {
                FBiDiMode = Value;
                // An explicit mode always detaches the menu from its parent's mode.
                // ParentBiDiModeChanged and AdjustBiDiBehavior set this flag back where they need
                // it kept.
                FParentBiDiMode = false;
                DoBiDiModeChanged();
            }
        }

        /// <summary>
        /// Only a real change triggers UpdateItems, because switching owner draw affects how every
        /// item is built.
        /// </summary>
        internal void SetOwnerDraw(Boolean Value)
        {
            if (Value != FOwnerDraw)
            {
                FOwnerDraw = Value;
                UpdateItems();
            }
        }

        /// <summary>
        /// Moves the change link from the old list to the new one. FreeNotification makes
        /// Notification clear Images if the list is destroyed first.
        /// </summary>
        internal void SetImages(Elrevia.Vcl.ImgList.TCustomImageList Value)
        {
            if (FImages != null) FImages.UnRegisterChanges(FImageChangeLink);
            FImages = Value;
            if (FImages != null)
            {
                FImages.RegisterChanges(FImageChangeLink);
                FImages.FreeNotification(this);
            }
            // Runs even when Value is the same list, so assigning the same Images again still
            // refreshes every item.
            UpdateItems();
        }

        internal void SetParentBiDiMode(Boolean Value)
        {
            if (Value != FParentBiDiMode)
            {
                FParentBiDiMode = Value;
                ParentBiDiModeChanged();
            }
        }

        /// <summary>
        /// Stores the handle, then refreshes the cached image. The BiDi work runs only under a
        /// Middle East locale and with a nonzero handle: a menu that follows its parent re-reads
        /// the control's mode, and otherwise its own mode is pushed again through
        /// AdjustBiDiBehavior.
        /// </summary>
        internal void SetWindowHandle([Elrevia.Vcl.Windows.HWND] UInt32 Value)
        {
            FWindowHandle = Value;
            UpdateImage();
            if (Elrevia.Vcl.SysUtils.Unit.SysLocale.MiddleEast)
                if (Value != 0)
                    if (FParentBiDiMode)
                        ParentBiDiModeChanged();
                    else
                        AdjustBiDiBehavior();
        }

        /// <summary>
        /// Change notifications from any list other than the current Images are ignored.
        /// </summary>
        internal void ImageListChange(System.Object Sender)
        {
            if (Object.Equals(Sender, Images))
                UpdateItems();
        }

        /// <summary>
        /// BiDiMode is streamed only when it was set explicitly, not when it is inherited from the
        /// parent.
        /// </summary>
        internal Boolean IsBiDiModeStored()
        {
            return !FParentBiDiMode;
        }

        /// <summary>
        /// Returns true only when the image rebuilt from the Windows menu differs from FMenuImage
        /// according to ImageEqual, and stores the new image in that case.
        /// </summary>
        internal Boolean UpdateImage()
        {
            Boolean result = false;
            Byte[] oldImage;
            Byte[] tempir;
            oldImage = FMenuImage;
            tempir = new Byte[0];
            if (oldImage != null)
            {
                Int32 tempi;
                if ((((tempi = oldImage.Length - 0)) > 0))
                {
                    tempi = 0;
                }
                if ((((tempi)) > 0))
                {
                    Array.Copy(oldImage, tempir, tempi);
                }
            }
            oldImage = tempir;
            // With no window attached, the new image stays empty. With a window, it is rebuilt
            // from Handle.
            if (FWindowHandle != 0)
            {
                oldImage = BuildMenuImage(Handle);
            }
            if (!Vcl.Menus.Unit.ImageEqual(FMenuImage, (oldImage)))
            {
                result = true;
                FMenuImage = oldImage;
            }
            return result;
        }

        /// <summary>
        /// Translates the root item's auto-hotkey flag into the menu-level enum through the unit
        /// table, indexed by the item flag's ordinal.
        /// </summary>
        internal TMenuAutoFlag GetAutoHotkeys()
        {
            return Vcl.Menus.Unit.cItemAutoFlagToMenu[(Byte)Items.FAutoHotkeys];
        }

        /// <summary>
        /// Stores into the root item's field through the reverse table. Nothing is rebuilt here.
        /// </summary>
        internal void SetAutoHotkeys([In] TMenuAutoFlag Value)
        {
            Items.FAutoHotkeys = Vcl.Menus.Unit.cMenuAutoFlagToItem[(Byte)Value];
        }

        internal TMenuAutoFlag GetAutoLineReduction()
        {
            return Vcl.Menus.Unit.cItemAutoFlagToMenu[(Byte)Items.FAutoLineReduction];
        }

        internal void SetAutoLineReduction([In] TMenuAutoFlag Value)
        {
            Items.FAutoLineReduction = Vcl.Menus.Unit.cMenuAutoFlagToItem[(Byte)Value];
        }

        /// <summary>
        /// Walks the items of Menu by position and writes each item's text bytes, then one marker
        /// byte for each tested state bit that is set (2, 64, 1), then a terminator byte. The
        /// result is trimmed to the bytes actually written.
        /// </summary>
        internal Byte[] BuildMenuImage([Elrevia.Vcl.Windows.HMENU] UInt32 Menu)
        {
            Byte[] result;
            Int32 Size;
            Int32 Pos;
            Int32 I;
            Int32 Count;
            UInt16 State;
            String Text;
            Byte[] Str;
            Int32 StrLen;
            Byte[] Grown;
            // The buffer starts at 512 bytes and doubles when the next entry might not fit. For
            // example, with Pos 500 and a 10-byte text, 514 > 512, so the buffer grows to 1024.
            Size = 512;
            result = new Byte[Size];
            Pos = 0;
            Count = Elrevia.Vcl.Windows.Unit.GetMenuItemCount(Menu);
            for (I = 0; I < Count; I++)
            {
                // Flag 1024 asks for the item by position, the same flag GetMenuState receives
                // below. DoGetMenuString takes the caption from the TMenuItem when the menu is
                // owner-drawn.
                Text = DoGetMenuString(Menu, (UInt32)I, 1024);
                Str = Elrevia.Delphi.System.Unit.BytesOf(Text);
                StrLen = (Str != null) ? (Str.Length) : (0);
                // The extra 4 bytes leave room for the up to three marker bytes and the terminator
                // that follow the text.
                if ((Pos + StrLen + 4) > Size)
                {
                    Size = Size + Size;
                    Grown = new Byte[Size];
                    Array.Copy(result, Grown, result.Length);
                    result = Grown;
                }
                Array.Copy(Str, 0, result, Pos, StrLen);
                Pos = Pos + StrLen;
                State = (UInt16)Elrevia.Vcl.Windows.Unit.GetMenuState(Menu, (UInt32)I, 1024);
                if ((State & 2) != 0)
                {
                    result[Pos] = 36;
                    Pos++;
                }
                if ((State & 64) != 0)
                {
                    result[Pos] = 64;
                    Pos++;
                }
                if ((State & 1) != 0)
                {
                    result[Pos] = 35;
                    Pos++;
                }
                result[Pos] = 59;
                Pos++;
            }
            // Copies only Pos bytes, so an empty menu gives a zero-length array.
            Grown = new Byte[Pos];
            Array.Copy(result, Grown, Pos);
            result = Grown;
            return result;
        }

        /// <summary>
        /// Under a Middle East locale, flips BiDiMode to the opposite direction and then restores
        /// it. Each assignment that changes the mode runs DoBiDiModeChanged, so the Windows menu
        /// ends up rewritten for the current mode.
        /// </summary>
        protected internal void AdjustBiDiBehavior()
        {
            if (Elrevia.Vcl.SysUtils.Unit.SysLocale.MiddleEast)
            {
                Elrevia.Vcl.Classes.TBiDiMode tempv3;
                Boolean tempv4;
                tempv3 = FBiDiMode;
                tempv4 = FParentBiDiMode;
                try
                {
                    if (BiDiMode == Elrevia.Vcl.Classes.TBiDiMode.bdLeftToRight)
                    {
                        BiDiMode = Elrevia.Vcl.Classes.TBiDiMode.bdRightToLeft;
                    }
                    else
                    {
                        BiDiMode = Elrevia.Vcl.Classes.TBiDiMode.bdLeftToRight;
                    }
                }
                finally
                {
                    // The restore sits in finally so the original mode comes back even if the flip
                    // throws. FParentBiDiMode is restored too, because SetBiDiMode cleared it.
                    BiDiMode = tempv3;
                    FParentBiDiMode = tempv4;
                }
            }
        }

        /// <summary>
        /// Raises OnChange. Source is null for whole-menu changes such as the one in Loaded.
        /// </summary>
        protected internal virtual void DoChange(Elrevia.Vcl.Menus.TMenuItem Source, Boolean Rebuild)
        {
            if (FOnChange != null) FOnChange(this, Source, Rebuild);
        }

        /// <summary>
        /// Only acts with a Middle East locale and an attached window. It reads the type flags of
        /// the item at position 0, sets or clears the 0x6000 right-to-left bits to match
        /// IsRightToLeft, and redraws the menu bar when the write succeeds.
        /// </summary>
        protected internal void DoBiDiModeChanged()
        {
            UInt32 hMenu;
            Elrevia.Vcl.Windows.tagMENUITEMINFO info = default(Elrevia.Vcl.Windows.tagMENUITEMINFO);
            if ((Elrevia.Vcl.SysUtils.Unit.SysLocale.MiddleEast) && (WindowHandle != 0))
            {
                hMenu = GetHandle();
                // cbSize 44 and an 80-character buffer are passed to GetMenuItemInfo. The type
                // query can copy the item text into dwTypeData, so the unmanaged buffer is
                // allocated here and freed in the finally block.
                info.cbSize = 44;
                info.fMask = 16;
                info.cch = 80;
                info.dwTypeData = Marshal.AllocHGlobal(80);
                try
                {
                    // The -1 LongBool is true, so item 0 is addressed by position rather than by
                    // command ID.
                    if ((Int32)Elrevia.Vcl.Windows.Unit.GetMenuItemInfo(hMenu, 0, (Elrevia.Delphi.System.LongBool)(-1), ref info) != 0)
                    {
                        // If the item's right-to-left bits already match the current direction,
                        // nothing is written or redrawn.
                        if (((info.fType & 0x6000) != 0) == IsRightToLeft())
                        {
                            Elrevia.Delphi.System.Unit.FExceptObject = null;
                            return;
                        }
                        // The mask 0xFFFF9FFF clears only the 0x6000 bits, and the multiplication
                        // sets both bits back only for right-to-left. For example, fType 0 with
                        // IsRightToLeft true becomes 0x6000.
                        info.fType = (info.fType & 0xFFFF9FFF) | (0x6000u * (UInt32)(IsRightToLeft() ? 1 : 0));
                        info.fMask = 16;
                        if ((Int32)Elrevia.Vcl.Windows.Unit.SetMenuItemInfo(hMenu, 0, (Elrevia.Delphi.System.LongBool)(-1), ref info) != 0)
                        {
                            Elrevia.Vcl.Windows.Unit.DrawMenuBar(WindowHandle);
                        }
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(info.dwTypeData);
                }
            }
        }

        /// <summary>
        /// Returns the item's text. For owner-drawn menus, or menus with Images, it uses the
        /// caption of the matching TMenuItem, and an empty string when none matches; otherwise it
        /// asks Windows with GetMenuString into a 1024-character buffer.
        /// </summary>
        protected internal String DoGetMenuString([Elrevia.Vcl.Windows.HMENU] UInt32 Menu, UInt32 ItemID, UInt32 Flag)
        {
            String result = null;
            System.Text.StringBuilder Buffer;
            if (IsOwnerDraw())
            {
                Elrevia.Vcl.Menus.TMenuItem Item = null;
                UInt16 State = (UInt16)Elrevia.Vcl.Windows.Unit.GetMenuState(Menu, ItemID, Flag);
                // Items with a submenu are matched by submenu handle, and other items by command
                // ID.
                if ((State & 16) != 0)
                {
                    Menu = Elrevia.Vcl.Windows.Unit.GetSubMenu(Menu, ((Int32)(ItemID)));
                    Item = FindItem(((Int32)(Menu)), Elrevia.Vcl.Menus.TFindItemKind.fkHandle);
                }
                else
                {
                    ItemID = Elrevia.Vcl.Windows.Unit.GetMenuItemID(Menu, ((Int32)(ItemID)));
                    // UInt32.MaxValue from GetMenuItemID means the item has no command ID, so no
                    // lookup is made and the result is an empty string.
                    if (ItemID != System.UInt32.MaxValue)
                    {
                        Item = FindItem(((Int32)(ItemID)), Elrevia.Vcl.Menus.TFindItemKind.fkCommand);
                    }
                }
                if (Item != null)
                {
                    result = Item.Caption;
                }
                else
                {
                    result = "";
                }
            }
            else
            {
                Buffer = new System.Text.StringBuilder(1024);
                Elrevia.Vcl.Windows.Unit.GetMenuString(Menu, ItemID, Buffer, Buffer.Capacity, Flag);
                result = Buffer.ToString();
            }
            return result;
        }

        /// <summary>
        /// Gives 0 when there is no root item; otherwise it uses the root item's handle, which may
        /// create it.
        /// </summary>
        [return: Elrevia.Vcl.Windows.HMENU]
        protected internal virtual UInt32 GetHandle()
        {
            if (FItems == null)
            {
                return 0;
            }
            else
            {
                return FItems.GetHandle();
            }
        }

        /// <summary>
        /// True when OwnerDraw is set or an image list is assigned. Either one makes
        /// DoGetMenuString read captions from the items.
        /// </summary>
        protected internal Boolean IsOwnerDraw()
        {
            return (OwnerDraw || (Images != null) ? 1 : 0) != 0;
        }

        /// <summary>
        /// After streaming finishes, one change notification with a null source and no rebuild is
        /// raised. MenuChanged drops the changes that arrive while csLoading is set.
        /// </summary>
        protected internal virtual void Loaded()
        {
            TComponentHelper.Loaded(this);
            DoChange(null, false);
        }
        void Vcl.Classes.IComponentVirtuals.Loaded()
        {
            this.Loaded();
        }

        /// <summary>
        /// Receives change notifications from the root item and forwards them to OnChange only when
        /// the component is neither loading nor destroying.
        /// </summary>
        protected internal virtual void MenuChanged(System.Object Sender, Elrevia.Vcl.Menus.TMenuItem Source, Boolean Rebuild)
        {
            if ((TComponentHelper.get_ComponentState(this) & (Elrevia.Vcl.Classes.TComponentState.csLoading | Elrevia.Vcl.Classes.TComponentState.csDestroying)) == 0)
            {
                DoChange(Source, Rebuild);
            }
        }

        protected internal virtual void Notification(System.ComponentModel.Component AComponent, Elrevia.Vcl.Classes.TOperation Operation)
        {
            TComponentHelper.Notification(this, AComponent, Operation);
            // Clearing Images through the property goes through SetImages, which unregisters the
            // change link and refreshes the items.
            if ((Object.Equals(AComponent, Images)) && (Operation == Elrevia.Vcl.Classes.TOperation.opRemove))
            {
                Images = null;
            }
        }
        void Vcl.Classes.IComponentVirtuals.Notification(System.ComponentModel.Component AComponent, Elrevia.Vcl.Classes.TOperation Operation)
        {
            this.Notification(AComponent, Operation);
        }

        /// <summary>
        /// Ordering children is delegated to the root item, which owns all menu items.
        /// </summary>
        protected internal virtual void SetChildOrder(System.ComponentModel.Component Child, Int32 Order)
        {
            FItems.SetChildOrder(Child, Order);
        }
        void Vcl.Classes.IComponentVirtuals.SetChildOrder(System.ComponentModel.Component Child, Int32 Order)
        {
            this.SetChildOrder(Child, Order);
        }

        /// <summary>
        /// Applies UpdateItem to the merged menu and the item tree through IterateMenus. Called
        /// after OwnerDraw or Images change.
        /// </summary>
        protected internal void UpdateItems()
        {
            Vcl.Menus.Unit.IterateMenus(new TIterator(Vcl.Menus.Unit.UpdateItem), FItems.FMerged, FItems);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal Vcl.Menus.TMenuChangeEvent get_OnChange()
        {
            return this.FOnChange;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnChange(Vcl.Menus.TMenuChangeEvent Value)
        {
            this.FOnChange = Value;
        }

        /// <summary>
        /// A single-handler event: add overwrites any earlier handler, and remove clears it only if
        /// the same delegate is passed.
        /// </summary>
        [Browsable(false)]
        protected internal event Vcl.Menus.TMenuChangeEvent OnChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.set_OnChange(value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((Object)this.get_OnChange() == (Object)value)
                {
                    this.set_OnChange(null);
                }
            }
        }

        /// <summary>
        /// Creates the root item, which reports changes to MenuChanged and links back to this menu,
        /// and an image change link routed to ImageListChange. It starts out following the parent
        /// BiDi mode, with automatic hotkeys and line reduction. The final call tries to adopt the
        /// owning control's mode.
        /// </summary>
        public TMenu(System.ComponentModel.Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
            FItems = new TMenuItem(this);
            FItems.FOnChange = new TMenuChangeEvent(MenuChanged);
            FItems.FMenu = this;
            FImageChangeLink = new TChangeLink();
            FImageChangeLink.set_OnChange(new TNotifyEvent(ImageListChange));
            FParentBiDiMode = true;
            FItems.FAutoHotkeys = Elrevia.Vcl.Menus.TMenuItemAutoFlag.maAutomatic;
            FItems.FAutoLineReduction = Elrevia.Vcl.Menus.TMenuItemAutoFlag.maAutomatic;
            ParentBiDiModeChanged();
        }

        /// <summary>
        /// Frees the root item and the image change link before the base disposal. The Disposed_
        /// flag makes repeated calls no-ops.
        /// </summary>
        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                Elrevia.Delphi.System.TObjectHelper.Free(FItems);
                Elrevia.Delphi.System.TObjectHelper.Free(FImageChangeLink);
                base.Dispose();
                Disposed_ = true;
            }
        }

        /// <summary>
        /// Clicks the item whose command ID equals ACommand and returns true; returns false when no
        /// item has that ID.
        /// </summary>
        public Boolean DispatchCommand(UInt16 ACommand)
        {
            Boolean result = false;
            Elrevia.Vcl.Menus.TMenuItem Item;
            Item = FindItem(ACommand, Elrevia.Vcl.Menus.TFindItemKind.fkCommand);
            if (Item != null)
            {
                Item.Click();
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Handles a submenu about to open. The owning item is found by its submenu handle; its
        /// actions are updated outside design mode, it is clicked, and its handle is rebuilt if its
        /// hotkeys or separator lines had to be recalculated.
        /// </summary>
        public Boolean DispatchPopup([Elrevia.Vcl.Windows.HMENU] UInt32 AHandle)
        {
            Boolean result = false;
            Elrevia.Vcl.Menus.TMenuItem Item;
            Boolean Rebuild;
            result = false;
            Item = FindItem(((Int32)(AHandle)), Elrevia.Vcl.Menus.TFindItemKind.fkHandle);
            if (Item != null)
            {
                if ((TComponentHelper.get_ComponentState(Item) & Elrevia.Vcl.Classes.TComponentState.csDesigning) == 0)
                    Item.InitiateActions();
                Item.Click();
                // Both recalculations must run, so their results are combined with a
                // non-short-circuit OR and only then is Rebuild tested.
                Rebuild = Item.InternalRethinkHotkeys(false);
                Rebuild = Item.InternalRethinkLines(false) | Rebuild;
                if (Rebuild) Item.RebuildHandle();
                if (Elrevia.Vcl.Forms.Unit.Application.MainForm != null)
                {
                    Elrevia.Vcl.Forms.TForm tempw;
                    tempw = Elrevia.Vcl.Forms.Unit.Application.MainForm;
                    // When this item is the window menu of an MDI main form, message 564 is sent
                    // to the MDI client, and the frame's menu bar is redrawn if that message
                    // returns nonzero.
                    if (tempw.FormStyle == Elrevia.Vcl.Forms.TFormStyle.fsMDIForm)
                        if (Object.Equals(tempw.WindowMenu, Item))
                            if (Vcl.Menus.Unit.SendMessage(tempw.ClientHandle, 564, 0, 0) != 0)
                                Elrevia.Vcl.Windows.Unit.DrawMenuBar(tempw.Handle);
                }
                result = true;
            }
            else
                if ((TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csDesigning) == 0)
                    if (this is Elrevia.Vcl.Menus.TPopupMenu)
                        Items.InitiateActions();
            return result;
        }

        /// <summary>
        /// Searches the merged menu and the item tree. Value is read as a command ID, a handle or a
        /// shortcut depending on Kind, and null is returned when nothing matches.
        /// </summary>
        public Elrevia.Vcl.Menus.TMenuItem FindItem(Int32 Value, Elrevia.Vcl.Menus.TFindItemKind Kind)
        {
            TMenuFinder Finder;
            Finder = new TMenuFinder();
            Finder.Value = Value;
            Finder.Kind = Kind;
            Vcl.Menus.Unit.IterateMenus(new TIterator(Finder.Find), FItems.FMerged, FItems);
            return Finder.FoundItem;
        }

        public virtual void GetChildren(Elrevia.Vcl.Classes.TGetChildProc Proc, System.ComponentModel.Component Root)
        {
            FItems.GetChildren(Proc, Root);
        }

        /// <summary>
        /// Resolves the help context for a handle, or for a command ID when ByCommand is true. A
        /// popup menu asked for its own handle returns its own HelpContext. Otherwise the search
        /// walks up from the found item to the first ancestor with a nonzero context, and returns 0
        /// if there is none.
        /// </summary>
        public Elrevia.Vcl.Classes.THelpContext GetHelpContext(Int32 Value, Boolean ByCommand)
        {
            Elrevia.Vcl.Classes.THelpContext result = default(Elrevia.Vcl.Classes.THelpContext);
            Elrevia.Vcl.Menus.TMenuItem Item;
            Elrevia.Vcl.Menus.TFindItemKind Kind;
            result = (Elrevia.Vcl.Classes.THelpContext)0;
            Kind = Elrevia.Vcl.Menus.TFindItemKind.fkHandle;
            if (ByCommand)
            {
                Kind = Elrevia.Vcl.Menus.TFindItemKind.fkCommand;
            }
            if ((Kind == Elrevia.Vcl.Menus.TFindItemKind.fkHandle) && (this is Elrevia.Vcl.Menus.TPopupMenu) && (((Int32)((this as Elrevia.Vcl.Menus.TPopupMenu).Handle)) == Value))
            {
                result = (this as Elrevia.Vcl.Menus.TPopupMenu).HelpContext;
            }
            else
            {
                Item = FindItem(Value, Kind);
                while ((Item != null) && (((Int32)(Item.FHelpContext)) == 0))
                {
                    Item = Item.FParent;
                }
                if (Item != null)
                {
                    result = Item.FHelpContext;
                }
            }
            return result;
        }

        [Browsable(false)]
        public Elrevia.Vcl.ImgList.TCustomImageList Images
        {
            get { return FImages; }
            set { SetImages(value); }
        }

        /// <summary>
        /// Right-to-left only under a Middle East locale, and then for every BiDiMode other than
        /// bdLeftToRight.
        /// </summary>
        public Boolean IsRightToLeft()
        {
            return (((Elrevia.Vcl.SysUtils.Unit.SysLocale.MiddleEast) && ((BiDiMode != Elrevia.Vcl.Classes.TBiDiMode.bdLeftToRight))) ? 1 : 0) != 0;
        }

        /// <summary>
        /// Builds a shortcut value from the key's character code and modifier state, then finds and
        /// clicks the matching item, repeating the search while a click moves the shortcut to
        /// another item. Returns true when an item was found, or when the root holder was cleared
        /// during the click.
        /// </summary>
        public virtual Boolean IsShortCut(ref Elrevia.Vcl.Messages.TWMKey Message)
        {
            Boolean result = false;
            IsShortCutRec Rec = default(IsShortCutRec);
            CalcResult Result;
            TMenuItemHolder Holder;
            // Only the low byte of CharCode is kept. A zero key code skips the whole search and
            // returns false.
            Rec.ShortCut = (Elrevia.Vcl.Classes.TShortCut)(Byte)(Message.CharCode);
            if ((UInt16)(Rec.ShortCut) != 0)
            {
                // Virtual keys 16 and 17 are Shift and Ctrl, and a negative GetKeyState means the
                // key is down. They add 0x2000 and 0x4000, and bit 29 of KeyData (Alt held) adds
                // 0x8000. For example, Ctrl+Shift with code 65 gives 0x6041.
                if ((Int32)(Elrevia.Vcl.Windows.Unit.GetKeyState(16)) < 0)
                {
                    Rec.ShortCut = (Elrevia.Vcl.Classes.TShortCut)(((UInt16)(Rec.ShortCut)) + 0x2000);
                }
                if ((Int32)(Elrevia.Vcl.Windows.Unit.GetKeyState(17)) < 0)
                {
                    Rec.ShortCut = (Elrevia.Vcl.Classes.TShortCut)(((UInt16)(Rec.ShortCut)) + 0x4000);
                }
                if ((Message.KeyData & 0x20000000) != 0)
                {
                    Rec.ShortCut = (Elrevia.Vcl.Classes.TShortCut)(((UInt16)(Rec.ShortCut)) + 0x8000);
                }
                // Holder and Rec.ShortCutItem are pushed on the shared ShortCutItems stack while
                // the search and click run. Each push is paired with a Pop in finally, so the
                // stack stays balanced even when an exception escapes.
                Holder = new TMenuItemHolder(FItems);
                Rec.ShortCutItem = new TMenuItemHolder(null);
                Vcl.Menus.Unit.ShortCutItems.Push(Holder);
                try
                {
                    // Each pass starts as crDisabled, which ends the loop when no item carries the
                    // shortcut. Only crShortCutMoved with a non-null Holder.Value triggers another
                    // pass.
                    do
                    {
                        Result = CalcResult.crDisabled;
                        Rec.ShortCutItem.Value = FindItem(((UInt16)(Rec.ShortCut)), Elrevia.Vcl.Menus.TFindItemKind.fkShortCut);
                        if (Rec.ShortCutItem.Value != null)
                        {
                            Vcl.Menus.Unit.ShortCutItems.Push(Rec.ShortCutItem);
                            try
                            {
                                Result = ClickShortCutItem(this, ref Rec, ref Rec.ShortCutItem.Value, 0);
                            }
                            finally
                            {
                                Vcl.Menus.Unit.ShortCutItems.Pop();
                            }
                        }
                    }
                    while (!((Holder.Value == null) || (Result != CalcResult.crShortCutMoved)));
                }
                finally
                {
                    Vcl.Menus.Unit.ShortCutItems.Pop();
                }
                // Reports the key as handled when a shortcut item is still set, or when
                // Holder.Value was cleared, even if nothing was clicked.
                result = (Rec.ShortCutItem.Value != null) || (Holder.Value == null);
            }
            return result;
        }

        /// <summary>
        /// Only while the mode is inherited, copies BiDiMode from the control that owns
        /// WindowHandle, if one is found. The flag is set again because the assignment through
        /// SetBiDiMode clears it.
        /// </summary>
        public void ParentBiDiModeChanged()
        {
            Elrevia.Vcl.Controls.TWinControl Control;
            if (FParentBiDiMode)
            {
                Control = Elrevia.Vcl.Controls.Unit.FindControl(WindowHandle);
                if (Control != null)
                {
                    BiDiMode = Control.BiDiMode;
                    FParentBiDiMode = true;
                }
            }
        }

        /// <summary>
        /// Same as the parameterless overload, but takes the mode from the given control, which is
        /// cast to TControl.
        /// </summary>
        public void ParentBiDiModeChanged(System.Object AControl)
        {
            if (FParentBiDiMode)
            {
                BiDiMode = ((Elrevia.Vcl.Controls.TControl)AControl).BiDiMode;
                FParentBiDiMode = true;
            }
        }

        /// <summary>
        /// Answers a menu-character message. The high word of Result is 2 to execute an item, 3 to
        /// select one, or 1 (65536) to close the menu, and the low word is the item position.
        /// Accelerator matches are tried first, and only if none exists are items checked by their
        /// first caption letter.
        /// </summary>
        public void ProcessMenuChar(Elrevia.Vcl.Messages.TWMMenuChar Message)
        {
            Message.Result = 0;
            Int32 I;
            UInt16 State;
            Int32 FirstItem;
            Int32 ItemCount;
            Int32 FirstSelectable;
            Int32 ExactChar;
            // FirstItem is -1 for no match, -2 when only disabled items matched, and otherwise the
            // position of the first enabled match.
            FirstItem = -1;
            ItemCount = (Elrevia.Vcl.Windows.Unit.GetMenuItemCount(Message.Menu));
            FirstSelectable = -1;
            ExactChar = -1;
            for (I = 0; I <= ItemCount - 1; I++)
            {
                State = (UInt16)(Elrevia.Vcl.Windows.Unit.GetMenuState(Message.Menu, (UInt32)I, 1024));
                if (ItemHasAccel(this, Message.Menu, State, I, Message.User))
                {
                    // A disabled match marks -2 only while no enabled match has been seen; a later
                    // enabled match still replaces the -2.
                    if ((State & 2) != 0)
                    {
                        if (FirstItem < 0)
                        {
                            FirstItem = -2;
                        }
                    }
                    else
                    {
                        if (FirstItem < 0)
                        {
                            FirstItem = I;
                            Message.Result = 2;
                        }
                        else
                        {
                            Message.Result = 3;
                        }
                        // State bit 128 marks the highlighted item. ExactChar becomes the position
                        // of the last enabled match after it, so repeated key presses can move on
                        // past the current selection.
                        if ((State & 128) != 0)
                        {
                            FirstSelectable = I;
                        }
                        else
                        {
                            if (FirstSelectable >= 0)
                            {
                                ExactChar = I;
                            }
                        }
                    }
                }
            }
            // Every accelerator match was disabled, so the menu is closed.
            if (FirstItem < -1)
            {
                Message.Result = 65536;
            }
            else
            {
                // Runs only when no item had a matching accelerator (FirstItem is exactly -1).
                // Here a disabled first-letter match closes the menu at once.
                if (FirstItem < 0)
                {
                    for (I = 0; I <= ItemCount - 1; I++)
                    {
                        State = (UInt16)(Elrevia.Vcl.Windows.Unit.GetMenuState(Message.Menu, (UInt32)I, 1024));
                        if (ItemStartsWithChar(this, Message.Menu, State, I, Message.User))
                        {
                            if ((State & 2) != 0)
                            {
                                Message.Result = 65536;
                                return;
                            }
                            else
                            {
                                if (FirstItem < 0)
                                {
                                    FirstItem = I;
                                    Message.Result = 2;
                                }
                                else
                                {
                                    Message.Result = 3;
                                }
                                if ((State & 128) != 0)
                                {
                                    FirstSelectable = I;
                                }
                                else
                                {
                                    if (FirstSelectable >= 0)
                                    {
                                        ExactChar = I;
                                    }
                                }
                            }
                        }
                    }
                }
                // One match is executed: for a match at position 2 the result is (2 << 16) | 2 =
                // 131074.
                if (Message.Result == 2)
                {
                    Message.Result = (Message.Result << 16) | FirstItem;
                }
                else
                {
                    // Several matches are selected, preferring the one after the highlighted item.
                    // For matches at 1 and 3 with none highlighted, ExactChar falls back to 1,
                    // giving (3 << 16) | 1 = 196609.
                    if (Message.Result == 3)
                    {
                        if (ExactChar < 0)
                        {
                            ExactChar = FirstItem;
                        }
                        Message.Result = (Message.Result << 16) | ExactChar;
                    }
                }
            }
        }

        /// <summary>
        /// Both auto flags are stored on the root item and converted through the unit tables on
        /// each access.
        /// </summary>
        [Browsable(false)]
        public TMenuAutoFlag AutoHotkeys
        {
            get { return GetAutoHotkeys(); }
            [param: In]
            set { SetAutoHotkeys(value); }
        }

        [Browsable(false)]
        public TMenuAutoFlag AutoLineReduction
        {
            get { return GetAutoLineReduction(); }
            [param: In]
            set { SetAutoLineReduction(value); }
        }

        [Browsable(true)]
        public Elrevia.Vcl.Classes.TBiDiMode BiDiMode
        {
            get { return FBiDiMode; }
            set { SetBiDiMode(value); }
        }
        /// <summary>
        /// Used by streaming to decide whether to write BiDiMode; false while it is inherited from
        /// the parent.
        /// </summary>
        public Boolean stored_BiDiMode()
        {
            return IsBiDiModeStored();
        }

        /// <summary>
        /// Read-only; it comes from the root item through GetHandle, and is 0 without one.
        /// </summary>
        [Browsable(false)]
        public UInt32 Handle
        {
            [return: Elrevia.Vcl.Windows.HMENU]
            get { return GetHandle(); }
        }

        [Browsable(false)]
        public Boolean OwnerDraw
        {
            get { return FOwnerDraw; }
            set { SetOwnerDraw(value); }
        }

        [Browsable(false)]
        public Boolean ParentBiDiMode
        {
            get { return FParentBiDiMode; }
            set { SetParentBiDiMode(value); }
        }

        [Browsable(false)]
        public UInt32 WindowHandle
        {
            [return: Elrevia.Vcl.Windows.HWND]
            get { return FWindowHandle; }
            [param: Elrevia.Vcl.Windows.HWND]
            set { SetWindowHandle(value); }
        }

        /// <summary>
        /// Root of the item tree. It is created in the constructor and has no setter.
        /// </summary>
        [Browsable(true)]
        public Elrevia.Vcl.Menus.TMenuItem Items
        {
            get { return FItems; }
        }

        [return: Elrevia.Vcl.Classes.TComponentName]
        protected internal String GetName()
        {
            return TComponentHelper.GetName(this);
        }

        /// <summary>
        /// Name accessors forward to TComponentHelper. The explicit interface member below reaches
        /// the virtual SetName, so overrides also apply to interface calls.
        /// </summary>
        [SpecialName]
        [return: Elrevia.Vcl.Classes.TComponentName]
        public System.String get_Name()
        {
            return this.GetName();
        }

        protected internal virtual void SetName([In] [Elrevia.Vcl.Classes.TComponentName] System.String NewName)
        {
            TComponentHelper.SetName(this, NewName);
        }
        void Vcl.Classes.IComponentVirtuals.SetName(System.String NewName)
        {
            this.SetName(NewName);
        }
        [SpecialName]
        public void set_Name([In] [Elrevia.Vcl.Classes.TComponentName] System.String NewName)
        {
            this.SetName(NewName);
        }
        public Boolean stored_Name()
        {
            return TComponentHelper.stored_Name(this);
        }

        [return: Elrevia.Vcl.Variants.Variant]
        protected internal System.Object GetTag()
        {
            return TComponentHelper.GetTag(this);
        }

        /// <summary>
        /// Tag holds any object as a variant and is stored by TComponentHelper.
        /// </summary>
        [Elrevia.Vcl.Variants.Variant]
        [Browsable(true)]
        public System.Object Tag
        {
            [return: Elrevia.Vcl.Variants.Variant]
            get { return this.GetTag(); }
            [param: Elrevia.Vcl.Variants.Variant]
            set { this.SetTag(value); }
        }

        protected internal void SetTag([Elrevia.Vcl.Variants.Variant] System.Object Value)
        {
            TComponentHelper.SetTag(this, Value);
        }

        protected internal void ChangeName([In] [Elrevia.Vcl.Classes.TComponentName] System.String NewName)
        {
            TComponentHelper.ChangeName(this, NewName);
        }

        /// <summary>
        /// The explicit IComponentVirtuals and IPersistentVirtuals members below each forward to
        /// the matching protected virtual method, so a subclass override is reached through the
        /// interfaces as well.
        /// </summary>
        protected internal virtual void DefineProperties(Elrevia.Vcl.Classes.TFiler Filer)
        {
            TComponentHelper.DefineProperties(this, Filer);
        }
        void Vcl.Classes.IPersistentVirtuals.DefineProperties(Elrevia.Vcl.Classes.TFiler Filer)
        {
            this.DefineProperties(Filer);
        }

        protected internal virtual System.ComponentModel.Component GetChildOwner()
        {
            return TComponentHelper.GetChildOwner(this);
        }
        System.ComponentModel.Component Vcl.Classes.IComponentVirtuals.GetChildOwner()
        {
            return this.GetChildOwner();
        }

        protected internal virtual System.ComponentModel.Component GetChildParent()
        {
            return TComponentHelper.GetChildParent(this);
        }
        System.ComponentModel.Component Vcl.Classes.IComponentVirtuals.GetChildParent()
        {
            return this.GetChildParent();
        }

        protected internal virtual System.MarshalByRefObject GetOwner()
        {
            return TComponentHelper.GetOwner(this);
        }
        System.MarshalByRefObject Vcl.Classes.IPersistentVirtuals.GetOwner()
        {
            return this.GetOwner();
        }

        protected internal TComponentSite GetSiteObject()
        {
            return TComponentHelper.GetSiteObject(this);
        }

        protected internal void HandleDisposed(System.Object Sender, System.EventArgs Args)
        {
            TComponentHelper.HandleDisposed(this, Sender, Args);
        }

        protected internal virtual void PaletteCreated()
        {
            TComponentHelper.PaletteCreated(this);
        }
        void Vcl.Classes.IComponentVirtuals.PaletteCreated()
        {
            this.PaletteCreated();
        }

        protected internal virtual void ReadState(Elrevia.Vcl.Classes.TReader Reader)
        {
            TComponentHelper.ReadState(this, Reader);
        }
        void Vcl.Classes.IComponentVirtuals.ReadState(Elrevia.Vcl.Classes.TReader Reader)
        {
            this.ReadState(Reader);
        }

        protected internal void SetAncestor(Boolean Value)
        {
            TComponentHelper.SetAncestor(this, Value);
        }

        /// <summary>
        /// SetChildren defaults to true, which asks the helper to apply the design state to child
        /// components too.
        /// </summary>
        protected internal void SetDesigning(Boolean Value, [DefaultParameterValue(true)] Boolean SetChildren)
        {
            TComponentHelper.SetDesigning(this, Value, SetChildren);
        }

        protected internal void SetInline(Boolean Value)
        {
            TComponentHelper.SetInline(this, Value);
        }

        protected internal void SetDesignInstance(Boolean Value)
        {
            TComponentHelper.SetDesignInstance(this, Value);
        }

        protected internal virtual void Updating()
        {
            TComponentHelper.Updating(this);
        }
        void Vcl.Classes.IComponentVirtuals.Updating()
        {
            this.Updating();
        }

        protected internal virtual void Updated()
        {
            TComponentHelper.Updated(this);
        }
        void Vcl.Classes.IComponentVirtuals.Updated()
        {
            this.Updated();
        }

        protected internal virtual void ValidateRename(System.ComponentModel.Component AComponent, [In] System.String CurName, [In] System.String NewName)
        {
            TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }
        void Vcl.Classes.IComponentVirtuals.ValidateRename(System.ComponentModel.Component AComponent, System.String CurName, System.String NewName)
        {
            this.ValidateRename(AComponent, CurName, NewName);
        }

        protected internal virtual void ValidateContainer(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.ValidateContainer(this, AComponent);
        }
        void Vcl.Classes.IComponentVirtuals.ValidateContainer(System.ComponentModel.Component AComponent)
        {
            this.ValidateContainer(AComponent);
        }

        protected internal virtual void ValidateInsert(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.ValidateInsert(this, AComponent);
        }
        void Vcl.Classes.IComponentVirtuals.ValidateInsert(System.ComponentModel.Component AComponent)
        {
            this.ValidateInsert(AComponent);
        }

        protected internal virtual void WriteState(Elrevia.Vcl.Classes.TWriter Writer)
        {
            TComponentHelper.WriteState(this, Writer);
        }
        void Vcl.Classes.IComponentVirtuals.WriteState(Elrevia.Vcl.Classes.TWriter Writer)
        {
            this.WriteState(Writer);
        }

        /// <summary>
        /// The public component API from here on forwards directly to TComponentHelper, with the
        /// menu as the instance.
        /// </summary>
        public void DestroyComponents()
        {
            TComponentHelper.DestroyComponents(this);
        }

        public void Destroying()
        {
            TComponentHelper.Destroying(this);
        }

        public virtual Boolean ExecuteAction(Elrevia.Vcl.Classes.TBasicAction Action)
        {
            return TComponentHelper.ExecuteAction(this, Action);
        }

        public System.ComponentModel.Component FindComponent([In] System.String AName)
        {
            return TComponentHelper.FindComponent(this, AName);
        }

        public void FreeNotification(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.FreeNotification(this, AComponent);
        }

        public void RemoveFreeNotification(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.RemoveFreeNotification(this, AComponent);
        }

        public virtual System.ComponentModel.Component GetParentComponent()
        {
            return TComponentHelper.GetParentComponent(this);
        }

        public virtual System.String GetNamePath()
        {
            return TComponentHelper.GetNamePath(this);
        }

        public virtual Boolean HasParent()
        {
            return TComponentHelper.HasParent(this);
        }

        public void InsertComponent(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.InsertComponent(this, AComponent);
        }

        public void RemoveComponent(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.RemoveComponent(this, AComponent);
        }

        public virtual void SetParentComponent(System.ComponentModel.Component Value)
        {
            TComponentHelper.SetParentComponent(this, Value);
        }

        public void SetSubComponent(Boolean IsSubComponent)
        {
            TComponentHelper.SetSubComponent(this, IsSubComponent);
        }

        public virtual Boolean UpdateAction(Elrevia.Vcl.Classes.TBasicAction Action)
        {
            return TComponentHelper.UpdateAction(this, Action);
        }

        public Boolean IsImplementorOf([In] System.Object I)
        {
            return TComponentHelper.IsImplementorOf(this, I);
        }

        public Boolean ReferenceInterface([In] System.Object I, Elrevia.Vcl.Classes.TOperation Operation)
        {
            return TComponentHelper.ReferenceInterface(this, I, Operation);
        }

        public static void ChangeComponentName(System.ComponentModel.Component Instance, [In] System.String NewName)
        {
            TComponentHelper.ChangeComponentName(Instance, NewName);
        }

        public static void SetComponentParent(System.ComponentModel.Component Instance, System.ComponentModel.Component Parent)
        {
            TComponentHelper.SetComponentParent(Instance, Parent);
        }

        /// <summary>
        /// Assignment between persistent objects is handled entirely by TPersistentHelper.
        /// </summary>
        protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
        {
            TPersistentHelper.AssignTo(this, Dest);
        }
        void Vcl.Classes.IPersistentVirtuals.AssignTo(System.MarshalByRefObject Dest)
        {
            this.AssignTo(Dest);
        }

        public virtual void Assign(System.MarshalByRefObject Source)
        {
            TPersistentHelper.Assign(this, Source);
        }

        public virtual Elrevia.Vcl.Classes.IDesignerNotify GetRootDesigner()
        {
            return TPersistentHelper.GetRootDesigner(this);
        }

        /// <summary>
        /// Frees through TObjectHelper rather than calling Dispose directly.
        /// </summary>
        public void Free()
        {
            Elrevia.Delphi.System.TObjectHelper.Free(this);
        }

        [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
        public Elrevia.Delphi.System.TMetaClass ClassType()
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
        }

        /// <summary>
        /// The static class-level helpers take the MetaTMenu instance as Self and forward to
        /// TObjectHelper.
        /// </summary>
        public static String ClassName(Elrevia.Vcl.Menus.TMenu.MetaTMenu Self)
        {
            return TObjectHelper.ClassName(Self);
        }

        public static Boolean ClassNameIs(Elrevia.Vcl.Menus.TMenu.MetaTMenu Self, [In] String Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }

        [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
        public static Elrevia.Delphi.System.TMetaClass ClassParent(Elrevia.Vcl.Menus.TMenu.MetaTMenu Self)
        {
            return TObjectHelper.ClassParent(Self);
        }

        public static System.Type ClassInfo(Elrevia.Vcl.Menus.TMenu.MetaTMenu Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }

        public static Boolean InheritsFrom(Elrevia.Vcl.Menus.TMenu.MetaTMenu Self, Elrevia.Delphi.System.TMetaClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }

        public static System.Reflection.MemberInfo MethodAddress(Elrevia.Vcl.Menus.TMenu.MetaTMenu Self, [In] String AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }

        public static String MethodName(Elrevia.Vcl.Menus.TMenu.MetaTMenu Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }

        public Object FieldAddress([In] String AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref System.Object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Runs the unit class's static constructor first, so the tables and the ShortCutItems
        /// stack used by this class are initialized before any TMenu code runs.
        /// </summary>
        static  TMenu()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Menus.Unit).TypeHandle);
        }

        /// <summary>
        /// Walks up N parents from Item and returns null if the chain is shorter. For example, N =
        /// 2 returns the grandparent, and N = 0 returns Item itself.
        /// </summary>
        private static Elrevia.Vcl.Menus.TMenuItem ParentAtLevel(Elrevia.Vcl.Menus.TMenuItem Item, Int32 N)
        {
            Elrevia.Vcl.Menus.TMenuItem result = null;
            Elrevia.Vcl.Menus.TMenuItem i;
            i = Item;
            while ((N > 0) && (i != null))
            {
                i = i.Parent;
                N--;
            }
            result = i;
            return result;
        }

        /// <summary>
        /// Clicks every item on the path from the topmost ancestor down to Item, parents first, by
        /// recursing on Parent with Level one higher. A disabled or freed result stops the descent.
        /// When a click moves the shortcut, the walk continues along the new shortcut item's
        /// ancestors as long as they share the same parent.
        /// </summary>
        private static CalcResult ClickShortCutItem([In] Elrevia.Vcl.Menus.TMenu Self, [In] ref IsShortCutRec Rec, ref Elrevia.Vcl.Menus.TMenuItem Item, Int32 Level)
        {
            Elrevia.Vcl.Menus.TMenuItem Parent;
            CalcResult r;
            r = CalcResult.crClicked;
            Parent = Item.Parent;
            if (Parent != null)
            {
                r = ClickShortCutItem(Self, ref Rec, ref Parent, Level + 1);
            }
            // crDisabled and crShortCutFreed from an ancestor go straight back up, so no item
            // below it is clicked.
            if ((r == CalcResult.crDisabled) || (r == CalcResult.crShortCutFreed))
            {
                return r;
            }
            if (r == CalcResult.crShortCutMoved)
            {
                // The shortcut item is looked up again only if it was cleared or no longer carries
                // the key. If no item carries it now, the whole chain reports crShortCutFreed.
                if ((Rec.ShortCutItem.Value == null) || (Rec.ShortCutItem.Value.ShortCut != Rec.ShortCut))
                {
                    Rec.ShortCutItem.Value = Self.FindItem(((UInt16)(Rec.ShortCut)), TFindItemKind.fkShortCut);
                    if (Rec.ShortCutItem.Value == null)
                    {
                        return CalcResult.crShortCutFreed;
                    }
                }
                // Item becomes the new shortcut item's ancestor at this depth. When that ancestor
                // hangs under a different parent, crShortCutMoved goes back up and IsShortCut
                // starts a new search.
                Item = ParentAtLevel(Rec.ShortCutItem.Value, Level);
                if ((Item == null) || (!Object.Equals(Item.Parent, Parent)))
                {
                    return r;
                }
                // At the shortcut item's own level the move is settled, so it continues as a
                // normal click.
                if (Level == 0)
                {
                    r = CalcResult.crClicked;
                }
            }
            // Actions are updated before the click only outside design mode. An exception from
            // either call is passed to Application.HandleException instead of propagating, and the
            // result stays as it was.
            if (Item.Enabled)
            {
                try
                {
                    if ((TComponentHelper.get_ComponentState(Self) & Elrevia.Vcl.Classes.TComponentState.csDesigning) == 0)
                    {
                        Item.InitiateActions();
                    }
                    Item.Click();
                    // A click that clears the shortcut item, or leaves a different item that no
                    // longer carries the key, reports crShortCutMoved so callers can search again.
                    if ((Rec.ShortCutItem.Value == null) || ((!Object.Equals(Item, Rec.ShortCutItem.Value)) && (Rec.ShortCutItem.Value.ShortCut != Rec.ShortCut)))
                    {
                        r = CalcResult.crShortCutMoved;
                    }
                }
                catch (System.Exception E)
                {
                    object ExceptObject = E is RuntimeWrappedException ? ((RuntimeWrappedException)E).WrappedException : E;
                    Elrevia.Delphi.System.Unit.FExceptObject = ExceptObject;
                    Elrevia.Vcl.Forms.Unit.Application.HandleException(Self);
                    Elrevia.Delphi.System.Unit.FExceptObject = null;
                }
            }
            else
            {
                r = CalcResult.crDisabled;
            }
            return r;
        }

        private static Boolean ItemHasAccel([In] Elrevia.Vcl.Menus.TMenu Self, [Elrevia.Vcl.Windows.HMENU] UInt32 Menu, UInt16 State, Int32 I, Char C)
        {
            Boolean result = false;
            Elrevia.Vcl.Menus.TMenuItem Item;
            UInt32 ItemID;
            result = false;
            Item = null;
            if ((State & 16) != 0)
            {
                Menu = Elrevia.Vcl.Windows.Unit.GetSubMenu(Menu, I);
                Item = Self.FindItem(((Int32)(Menu)), TFindItemKind.fkHandle);
            }
            else
            {
                ItemID = Elrevia.Vcl.Windows.Unit.GetMenuItemID(Menu, I);
                if (ItemID != System.UInt32.MaxValue)
                {
                    Item = Self.FindItem(((Int32)(ItemID)), TFindItemKind.fkCommand);
                }
            }
            if (Item != null)
            {
                result = Elrevia.Vcl.Forms.Unit.IsAccel(C, Item.Caption);
            }
            return result;
        }

        private static Boolean ItemStartsWithChar([In] Elrevia.Vcl.Menus.TMenu Self, [Elrevia.Vcl.Windows.HMENU] UInt32 Menu, UInt16 State, Int32 I, Char C)
        {
            Boolean result = false;
            Elrevia.Vcl.Menus.TMenuItem Item;
            result = false;
            if ((State & 16) != 0)
            {
                Menu = Elrevia.Vcl.Windows.Unit.GetSubMenu(Menu, I);
                Item = Self.FindItem(((Int32)(Menu)), TFindItemKind.fkHandle);
            }
            else
            {
                Item = Self.FindItem(((Int32)(Menu)), TFindItemKind.fkHandle);
                if ((Item != null) && (I < Item.Count))
                {
                    Item = Item[I];
                }
            }
            if ((Item != null) && !String.IsNullOrEmpty(Item.Caption))
            {
                // The first caption character is compared with C ignoring case, and only captions
                // without a hotkey count, because items with one were already tried by
                // ItemHasAccel.
                result = (Elrevia.Vcl.SysUtils.Unit.AnsiCompareText(Item.Caption[0].ToString(), C.ToString()) == 0) && String.IsNullOrEmpty(Vcl.Menus.Unit.GetHotkey(Item.Caption));
            }
            return result;
        }
    }
}
