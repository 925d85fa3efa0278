/*
 * Keeps a managed collection of extended combo items in step with the native combo box of the
 * collection's owner. TComboExItem setters store a value and then call TComboExItems.SetItem for
 * their index. SetItem builds a tagCOMBOBOXEXITEM from the managed item and sends it to the
 * owner's window handle. It inserts the row when a get request for that index returns zero and
 * updates it otherwise. Caption and data changes can also trigger a Sort according to SortType,
 * and Notify gives new items default values and removes native rows on deletion or extraction.
 * TComboExInstance holds a single window-procedure delegate behind a locked event.
 */
using System;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Types;
using Elrevia.Vcl;
using Elrevia.Vcl.CommCtrl;
using Elrevia.Vcl.ImgList;
using Elrevia.Vcl.Themes;
using Elrevia.Vcl.UxTheme;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.ListActns;
using Elrevia.Vcl.Messages;

namespace Elrevia.Vcl.ComCtrls {
  /// <summary>
  /// Holds one TFNWndProc delegate in FHandle. The Handle event, get_Handle and set_Handle all
  /// touch that field while holding this instance's lock, since MethodImplOptions.Synchronized
  /// locks on this for instance members.
  /// </summary>
  public class TComboExInstance: object {
    [System.ComponentModel.BrowsableAttribute(false)]
    public event Elrevia.Vcl.Windows.TFNWndProc Handle {
      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add {
        // Adding replaces the stored delegate instead of combining it, so the event holds at most
        // one handler and a second add drops the first.
        this.set_Handle(value);
      }
      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove {
        // Clears the field only when the given delegate is the very object stored, compared by
        // reference. Removing any other delegate, even one built for the same method, leaves the
        // handler in place.
        if ((object)this.get_Handle() == (object)value)
        {
          this.set_Handle(null);
        }
      }
    }
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Windows.TFNWndProc get_Handle() {
      return this.FHandle;
    }
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_Handle(Elrevia.Vcl.Windows.TFNWndProc Value) {
      this.FHandle = Value;
    }
    /// <summary>
    /// Metaclass for TComboExInstance. The static constructor creates the shared Instance and then
    /// forces TComboExInstance's own static constructor to run. The instance constructor records
    /// the type handle, and __n44d8890f883820620ec58307 builds a new TComboExInstance.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [System.CLSCompliant(false)]
    new public class MetaTComboExInstance: Elrevia.Delphi.System.TMetaClass {
      static MetaTComboExInstance() {
        MetaTComboExInstance.Instance = new Elrevia.Vcl.ComCtrls.TComboExInstance.MetaTComboExInstance();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ComCtrls.TComboExInstance).TypeHandle);
      }
      public MetaTComboExInstance(): base() {
        this.FInstanceTypeHandle = typeof(Elrevia.Vcl.ComCtrls.TComboExInstance).TypeHandle;
      }
      public static Elrevia.Vcl.ComCtrls.TComboExInstance.MetaTComboExInstance Instance;
      public virtual object __n44d8890f883820620ec58307() {
        return (object)(new Elrevia.Vcl.ComCtrls.TComboExInstance());
      }
    }
    /// <summary>
    /// Free, ClassType, FieldAddress and Dispatch forward this to TObjectHelper. The static
    /// class-level members below forward the metaclass passed as Self instead of an instance.
    /// </summary>
    public void Free() {
      Elrevia.Delphi.System.TObjectHelper.Free(this);
    }
    [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
    public Elrevia.Delphi.System.TMetaClass ClassType() {
      return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
    }
    new public static string ClassName(Elrevia.Vcl.ComCtrls.TComboExInstance.MetaTComboExInstance Self) {
      return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
    }
    new public static bool ClassNameIs(Elrevia.Vcl.ComCtrls.TComboExInstance.MetaTComboExInstance Self, [System.Runtime.InteropServices.In()] string Name) {
      return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
    }
    [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
    new public static Elrevia.Delphi.System.TMetaClass ClassParent(Elrevia.Vcl.ComCtrls.TComboExInstance.MetaTComboExInstance Self) {
      return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
    }
    new public static System.Type ClassInfo(Elrevia.Vcl.ComCtrls.TComboExInstance.MetaTComboExInstance Self) {
      return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
    }
    new public static bool InheritsFrom(Elrevia.Vcl.ComCtrls.TComboExInstance.MetaTComboExInstance Self, Elrevia.Delphi.System.TMetaClass AClass) {
      return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
    }
    new public static System.Reflection.MemberInfo MethodAddress(Elrevia.Vcl.ComCtrls.TComboExInstance.MetaTComboExInstance Self, [System.Runtime.InteropServices.In()] string AName) {
      return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
    }
    new public static string MethodName(Elrevia.Vcl.ComCtrls.TComboExInstance.MetaTComboExInstance Self, System.Reflection.MemberInfo ACode) {
      return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
    }
    public object FieldAddress([System.Runtime.InteropServices.In()] string AName) {
      return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
    }
    public void Dispatch(ref object Message) {
      Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
    }
    internal Elrevia.Vcl.Windows.TFNWndProc FHandle;
    /// <summary>
    /// Forces the Elrevia.Vcl.ComCtrls.Unit type initializer to run before this type is first used;
    /// RunClassConstructor does nothing if it has already run.
    /// </summary>
    static TComboExInstance() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ComCtrls.Unit).TypeHandle);
    }
    public TComboExInstance(): base() {
    }
  }
  /// <summary>
  /// Collection of TComboExItem whose owner is cast to TWinControl. Notify and SetItem take the
  /// window handle from Owner() to mirror each change into the native control.
  /// </summary>
  public class TComboExItems: Elrevia.Vcl.ListActns.TListControlItems {
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [System.CLSCompliant(false)]
    new public class MetaTComboExItems: Elrevia.Vcl.ListActns.TListControlItems.MetaTListControlItems {
      static MetaTComboExItems() {
        MetaTComboExItems.Instance = new Elrevia.Vcl.ComCtrls.TComboExItems.MetaTComboExItems();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ComCtrls.TComboExItems).TypeHandle);
      }
      public MetaTComboExItems(): base() {
        this.FInstanceTypeHandle = typeof(Elrevia.Vcl.ComCtrls.TComboExItems).TypeHandle;
        this.FClassParent = Elrevia.Vcl.ListActns.TListControlItems.MetaTListControlItems.Instance;
      }
      public static Elrevia.Vcl.ComCtrls.TComboExItems.MetaTComboExItems Instance;
      public override object __n44d8890f883820620ec58307(System.MarshalByRefObject AOwner, [Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Vcl.Classes.TCollectionItemClass))] Elrevia.Vcl.Classes.TCollectionItem.MetaTCollectionItem ItemClass) {
        return (object)(new Elrevia.Vcl.ComCtrls.TComboExItems(AOwner, ItemClass));
      }
    }
    /// <summary>
    /// Returns the item at Index as a TComboExItem, or null when the stored item is of another
    /// class, because the conversion uses as.
    /// </summary>
    internal Elrevia.Vcl.ComCtrls.TComboExItem GetComboItem([System.Runtime.InteropServices.In()] int Index) {
      return (object)base[Index] as Elrevia.Vcl.ComCtrls.TComboExItem;
    }
    protected internal override void Notify(Elrevia.Vcl.Classes.TCollectionItem Item, Elrevia.Vcl.Classes.TCollectionNotification Action) {
      switch (Action) {
        case Elrevia.Vcl.Classes.TCollectionNotification.cnAdded: 
        {
          // A new item starts with image, selected image, overlay and indent all at -1, no data
          // and an empty caption. The fields are written directly, bypassing the setters and their
          // SetItem calls.
          Elrevia.Vcl.ComCtrls.TComboExItem ComboItem = Item as Elrevia.Vcl.ComCtrls.TComboExItem;
          ComboItem.FImageIndex = -1;
          ComboItem.FSelectedImageIndex = -1;
          ComboItem.FIndent = -1;
          ComboItem.FOverlayImageIndex = -1;
          ComboItem.FData = null;
          ComboItem.FCaption = "";
          break;
        }
        case Elrevia.Vcl.Classes.TCollectionNotification.cnExtracting: 
        case Elrevia.Vcl.Classes.TCollectionNotification.cnDeleting: 
        {
          // Extraction and deletion are handled alike. While the owning control has csDestroying
          // set, nothing is sent. Otherwise message 324 with the item's index goes to the owner's
          // handle, the same message TCustomComboBoxStrings.Delete sends to drop a row. Any other
          // notification does nothing here.
          if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this.Owner() as Elrevia.Vcl.Controls.TWinControl) & Elrevia.Vcl.Classes.TComponentState.csDestroying) == 0)
          Elrevia.Vcl.Windows.Unit.SendMessage(((this.Owner() as Elrevia.Vcl.Controls.TWinControl)).Handle, 324, Item.Index, (int)0);
          break;
        }
      }
    }
    /// <summary>
    /// Copies item Index of the collection into the native control. It first asks the control for
    /// that row with _CBEM_GETITEM and a zero text buffer length. The struct is boxed so
    /// SendGetStructMessage can fill it by reference, and it is unboxed afterwards before being
    /// overwritten field by field from the managed item.
    /// </summary>
    protected internal virtual void SetItem([System.Runtime.InteropServices.In()] int Index) {
      Elrevia.Vcl.ComCtrls.TComboExItem Item = null;
      Elrevia.Delphi.System.LongBool UpdateItem = default(Elrevia.Delphi.System.LongBool);
      int GetResult = 0;
      Elrevia.Vcl.CommCtrl.tagCOMBOBOXEXITEM XItem = new Elrevia.Vcl.CommCtrl.tagCOMBOBOXEXITEM();
      XItem.iItem = Index;
      XItem.cchTextMax = (int)0;
      object BoxedItem = (object)(XItem);
      GetResult = Elrevia.Vcl.Messages.Unit.SendGetStructMessage(((this.Owner() as Elrevia.Vcl.Controls.TWinControl)).Handle, (uint)Elrevia.Vcl.CommCtrl.Unit._CBEM_GETITEM, 0, ref BoxedItem, true);
      XItem = (Elrevia.Vcl.CommCtrl.tagCOMBOBOXEXITEM)BoxedItem;
      // UpdateItem becomes -1 when the get request returned 0, and 0 otherwise. For example, a
      // result of 1 gives 0, so the row is updated rather than inserted.
      UpdateItem = (Elrevia.Delphi.System.LongBool)(-((GetResult == 0 != false ? 1 : 0)));
      Item = this[Index];
      // The mask names text, image, selected image, overlay, indent and lParam as the fields being
      // supplied.
      XItem.mask = (uint)(Elrevia.Vcl.CommCtrl.Unit.CBEIF_TEXT | Elrevia.Vcl.CommCtrl.Unit.CBEIF_IMAGE | Elrevia.Vcl.CommCtrl.Unit.CBEIF_SELECTEDIMAGE | Elrevia.Vcl.CommCtrl.Unit.CBEIF_OVERLAY | Elrevia.Vcl.CommCtrl.Unit.CBEIF_INDENT | Elrevia.Vcl.CommCtrl.Unit.CBEIF_LPARAM);
      XItem.pszText = Item.Caption;
      XItem.iItem = Item.Index;
      string Caption = Item.Caption;
      // cchTextMax is the caption length, or 0 for a null caption; for "Open" it is 4.
      XItem.cchTextMax = ((object)Caption) != null ? Caption.Length : 0;
      XItem.iImage = Item.ImageIndex;
      XItem.iSelectedImage = Item.SelectedImageIndex;
      XItem.iOverlay = Item.OverlayImageIndex;
      XItem.iIndent = Item.Indent;
      // A zero get result inserts the item at Index; any other result overwrites the existing row
      // at Index.
      if ((int)UpdateItem != 0)
      Elrevia.Vcl.Messages.Unit.SendStructMessage(((this.Owner() as Elrevia.Vcl.Controls.TWinControl)).Handle, (uint)Elrevia.Vcl.CommCtrl.Unit._CBEM_INSERTITEM, Index, (object)XItem);
      else
      Elrevia.Vcl.Messages.Unit.SendStructMessage(((this.Owner() as Elrevia.Vcl.Controls.TWinControl)).Handle, (uint)Elrevia.Vcl.CommCtrl.Unit._CBEM_SETITEM, Index, (object)XItem);
    }
    /// <summary>
    /// Hides the base Add to return the typed item, or null if the base collection creates an item
    /// of another class.
    /// </summary>
    public new Elrevia.Vcl.ComCtrls.TComboExItem Add() {
      return base.Add() as Elrevia.Vcl.ComCtrls.TComboExItem;
    }
    /// <summary>
    /// Creates an item and sets each field through its property. The OverlayImageIndex and
    /// SelectedImageIndex setters call SetItem themselves, but Indent only stores its field, so the
    /// closing SetItem is what sends the indent. Result.Index is read after all setters, so it
    /// reflects any move made by a sort from SetCaption or SetData.
    /// </summary>
    public Elrevia.Vcl.ComCtrls.TComboExItem AddItem([System.Runtime.InteropServices.In()] string Caption, [System.Runtime.InteropServices.In()] int ImageIndex, [System.Runtime.InteropServices.In()] int SelectedImageIndex, [System.Runtime.InteropServices.In()] int OverlayImageIndex, [System.Runtime.InteropServices.In()] int Indent, object Data) {
      Elrevia.Vcl.ComCtrls.TComboExItem Result = this.Add();
      Result.Caption = Caption;
      Result.ImageIndex = ImageIndex;
      Result.SelectedImageIndex = SelectedImageIndex;
      Result.OverlayImageIndex = OverlayImageIndex;
      Result.Indent = Indent;
      Result.Data = Data;
      this.SetItem(Result.Index);
      return Result;
    }
    /// <summary>
    /// Inserts through the base collection, then resends every item from Index to the end, because
    /// each later item now sits one position further on. Example: with Count 5 after inserting at
    /// 2, SetItem runs for 2, 3 and 4. If the native control still has four rows, the get for index
    /// 4 returns 0 and that last call inserts the row, while 2 and 3 are updated.
    /// </summary>
    public new Elrevia.Vcl.ComCtrls.TComboExItem Insert(int Index) {
      Elrevia.Vcl.ComCtrls.TComboExItem Result = base.Insert(Index) as Elrevia.Vcl.ComCtrls.TComboExItem;
      int LastIndex = this.Count - 1;
      for (int NextIndex = Index; NextIndex <= LastIndex; NextIndex++)
      {
        this.SetItem(NextIndex);
      }
      return Result;
    }
    /// <summary>
    /// Typed read-only indexer, named ComboItems in metadata, that delegates to GetComboItem.
    /// </summary>
    [System.ComponentModel.BrowsableAttribute(false)]
    [System.Runtime.CompilerServices.IndexerNameAttribute("ComboItems")]
    public Elrevia.Vcl.ComCtrls.TComboExItem this[[System.Runtime.InteropServices.In()] int Index] {
      get {
        return this.GetComboItem(Index);
      }
    }
    static TComboExItems() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ComCtrls.Unit).TypeHandle);
    }
    public TComboExItems(System.MarshalByRefObject AOwner, [Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Vcl.Classes.TCollectionItemClass))] Elrevia.Vcl.Classes.TCollectionItem.MetaTCollectionItem ItemClass): base(AOwner, ItemClass) {
    }
  }
  /// <summary>
  /// Item that carries a selected image, an overlay image and an indent besides the base caption,
  /// image and data. Each Set method below stores the value and then calls SetItem on the owning
  /// TComboExItems for this item's index, so a change is pushed straight to the native control.
  /// </summary>
  public class TComboExItem: Elrevia.Vcl.ListActns.TListControlItem {
    internal int FSelectedImageIndex;
    internal int FOverlayImageIndex;
    internal int FIndent;
    protected internal virtual void SetOverlayImageIndex([System.Runtime.InteropServices.In()] [Elrevia.Vcl.ImgList.TImageIndex()] int Value) {
      this.FOverlayImageIndex = Value;
      (this.Collection as Elrevia.Vcl.ComCtrls.TComboExItems).SetItem(this.Index);
    }
    protected internal virtual void SetSelectedImageIndex([System.Runtime.InteropServices.In()] [Elrevia.Vcl.ImgList.TImageIndex()] int Value) {
      this.FSelectedImageIndex = Value;
      (this.Collection as Elrevia.Vcl.ComCtrls.TComboExItems).SetItem(this.Index);
    }
    /// <summary>
    /// After the native row is updated, the collection is re-sorted when SortType is stText or
    /// stBoth; SetData does the same for stData or stBoth.
    /// </summary>
    protected internal override void SetCaption([System.Runtime.InteropServices.In()] string Value) {
      base.SetCaption(Value);
      (this.Collection as Elrevia.Vcl.ComCtrls.TComboExItems).SetItem(this.Index);
      if (((this.Collection as Elrevia.Vcl.ComCtrls.TComboExItems).SortType == Elrevia.Vcl.ListActns.TListItemsSortType.stText) || ((this.Collection as Elrevia.Vcl.ComCtrls.TComboExItems).SortType == Elrevia.Vcl.ListActns.TListItemsSortType.stBoth))
      (this.Collection as Elrevia.Vcl.ComCtrls.TComboExItems).Sort();
    }
    protected internal override void SetData([System.Runtime.InteropServices.In()] object Value) {
      base.SetData(Value);
      (this.Collection as Elrevia.Vcl.ComCtrls.TComboExItems).SetItem(this.Index);
      if (((this.Collection as Elrevia.Vcl.ComCtrls.TComboExItems).SortType == Elrevia.Vcl.ListActns.TListItemsSortType.stData) || ((this.Collection as Elrevia.Vcl.ComCtrls.TComboExItems).SortType == Elrevia.Vcl.ListActns.TListItemsSortType.stBoth))
      (this.Collection as Elrevia.Vcl.ComCtrls.TComboExItems).Sort();
    }
    protected internal override void SetDisplayName([System.Runtime.InteropServices.In()] string Value) {
      base.SetDisplayName(Value);
      (this.Collection as Elrevia.Vcl.ComCtrls.TComboExItems).SetItem(this.Index);
    }
    /// <summary>
    /// The selected image follows the normal image when it is unset (-1) or equal to the current
    /// ImageIndex, which is checked before base.SetImageIndex replaces it. Example: with ImageIndex
    /// 3, SelectedImageIndex 3 and a new value of 5, both become 5; with SelectedImageIndex 7 it
    /// stays 7.
    /// </summary>
    protected internal override void SetImageIndex([System.Runtime.InteropServices.In()] [Elrevia.Vcl.ImgList.TImageIndex()] int Value) {
      if ((this.FSelectedImageIndex == -1) || (this.FSelectedImageIndex == this.ImageIndex))
      this.FSelectedImageIndex = Value;
      base.SetImageIndex(Value);
      (this.Collection as Elrevia.Vcl.ComCtrls.TComboExItems).SetItem(this.Index);
    }
    /// <summary>
    /// Moves the item, then refreshes only the row at the new position Value.
    /// </summary>
    protected internal override void SetIndex(int Value) {
      base.SetIndex(Value);
      (this.Collection as Elrevia.Vcl.ComCtrls.TComboExItems).SetItem(Value);
    }
    /// <summary>
    /// When Source is a TComboExItem, its values are copied into the fields directly rather than
    /// through the setters, which would each call SetItem. Then base.Assign runs, and one SetItem
    /// at the end sends the combined result. For other sources only base.Assign runs and no SetItem
    /// is sent.
    /// </summary>
    public override void Assign(System.MarshalByRefObject Source) {
      if (Source is Elrevia.Vcl.ComCtrls.TComboExItem)
      {
        this.FSelectedImageIndex = (Source as Elrevia.Vcl.ComCtrls.TComboExItem).SelectedImageIndex;
        this.FIndent = (Source as Elrevia.Vcl.ComCtrls.TComboExItem).Indent;
        this.FOverlayImageIndex = (Source as Elrevia.Vcl.ComCtrls.TComboExItem).OverlayImageIndex;
        this.FImageIndex = (Source as Elrevia.Vcl.ComCtrls.TComboExItem).ImageIndex;
        this.FCaption = (Source as Elrevia.Vcl.ComCtrls.TComboExItem).Caption;
      }
      base.Assign(Source);
      if (Source is Elrevia.Vcl.ComCtrls.TComboExItem)
      (this.Collection as Elrevia.Vcl.ComCtrls.TComboExItems).SetItem(this.Index);
    }
    /// <summary>
    /// Setting Indent only stores the field; the new value reaches the native control at the next
    /// SetItem for this item, such as the one AddItem makes.
    /// </summary>
    [System.ComponentModel.DefaultValueAttribute(-1)]
    [System.ComponentModel.BrowsableAttribute(true)]
    public int Indent {
      get {
        return this.FIndent;
      }
      set {
        this.FIndent = value;
      }
    }
    [Elrevia.Vcl.ImgList.TImageIndex()]
    [System.ComponentModel.BrowsableAttribute(true)]
    [System.ComponentModel.DefaultValueAttribute(-1)]
    public int OverlayImageIndex {
      [return: Elrevia.Vcl.ImgList.TImageIndex()]
      get {
        return this.FOverlayImageIndex;
      }
      [param: System.Runtime.InteropServices.In()]
      [param: Elrevia.Vcl.ImgList.TImageIndex()]
      set {
        this.SetOverlayImageIndex(value);
      }
    }
    [Elrevia.Vcl.ImgList.TImageIndex()]
    [System.ComponentModel.BrowsableAttribute(true)]
    [System.ComponentModel.DefaultValueAttribute(-1)]
    public int SelectedImageIndex {
      [return: Elrevia.Vcl.ImgList.TImageIndex()]
      get {
        return this.FSelectedImageIndex;
      }
      [param: System.Runtime.InteropServices.In()]
      [param: Elrevia.Vcl.ImgList.TImageIndex()]
      set {
        this.SetSelectedImageIndex(value);
      }
    }
    /// <summary>
    /// __n44d8890f883820620ec58307 builds a TComboExItem in the given collection; the parent
    /// metaclass is TListControlItem's.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [System.CLSCompliant(false)]
    new public class MetaTComboExItem: Elrevia.Vcl.ListActns.TListControlItem.MetaTListControlItem {
      static MetaTComboExItem() {
        MetaTComboExItem.Instance = new Elrevia.Vcl.ComCtrls.TComboExItem.MetaTComboExItem();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ComCtrls.TComboExItem).TypeHandle);
      }
      public MetaTComboExItem(): base() {
        this.FInstanceTypeHandle = typeof(Elrevia.Vcl.ComCtrls.TComboExItem).TypeHandle;
        this.FClassParent = Elrevia.Vcl.ListActns.TListControlItem.MetaTListControlItem.Instance;
      }
      public static Elrevia.Vcl.ComCtrls.TComboExItem.MetaTComboExItem Instance;
      public override object __n44d8890f883820620ec58307(Elrevia.Vcl.Classes.TCollection Collection) {
        return (object)(new Elrevia.Vcl.ComCtrls.TComboExItem(Collection));
      }
    }
    static TComboExItem() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ComCtrls.Unit).TypeHandle);
    }
    public TComboExItem(Elrevia.Vcl.Classes.TCollection Collection): base(Collection) {
    }
  }
}
