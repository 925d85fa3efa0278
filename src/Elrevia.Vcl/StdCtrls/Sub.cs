/*
 * Exposes a native combo box's item list as a TStrings and keeps managed objects attached to its
 * items. Text, count, deletion, clearing and lookup are done by sending numbered messages to
 * ComboBox.Handle. Objects are held through GCHandles in FObjects, a TGCHandleList keyed by each
 * handle's hash code. That same integer is stored in the control as the item's value, so GetObject
 * reads the value back and looks up the handle. PutObject, Delete, Clear and Dispose free handles
 * before their entries leave FObjects.
 */
using System;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Types;
using Elrevia.Vcl;
using Elrevia.Vcl.CommCtrl;
using Elrevia.Vcl.Themes;
using Elrevia.Vcl.UxTheme;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Consts;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.ImgList;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.RTLConsts;

namespace Elrevia.Vcl.StdCtrls {
  /// <summary>
  /// ComboBox must be set before any member below is called, since each reads ComboBox.Handle.
  /// </summary>
  public abstract class TCustomComboBoxStrings: Elrevia.Vcl.Classes.TStrings, System.IDisposable {
    protected internal TCustomCombo ComboBox {
      get {
        return this.FComboBox;
      }
      set {
        this.FComboBox = value;
      }
    }
    /// <summary>
    /// The count is whatever message 326 returns for the control; nothing is cached.
    /// </summary>
    protected internal override int GetCount() {
      return Elrevia.Vcl.Windows.Unit.SendMessage(this.ComboBox.Handle, 326, (int)0, (int)0);
    }
    protected internal override string Get(int Index) {
      string result = default(string);
      // Message 329 yields the text length for Index. Only a positive length leads to reading the
      // text into result with message 328, so a length of 0 or -1 gives the empty string.
      int Length = Elrevia.Vcl.Windows.Unit.SendMessage(this.ComboBox.Handle, 329, Index, (int)0);
      if ((Length != -1) && (Length > 0))
      {
        Elrevia.Vcl.Messages.Unit.SendGetTextMessage(this.ComboBox.Handle, 328, Index, ref result, Length, false);
      }
      else
      {
        if (null == result)
        result = string.Empty;
        if (0 > result.Length)
        result = result.PadRight(0);
        else
        result = result.Substring(0, 0);
      }
      return result;
    }
    protected internal override object GetObject(int Index) {
      int Item = Elrevia.Vcl.Windows.Unit.SendMessage(this.ComboBox.Handle, 336, Index, (int)0);
      // Message 336 returns the stored value for Index. A value of -1 reports an index error
      // through Error with the list-index resource string. A value of 0 means no object was
      // attached and yields null. Any other value is a key into FObjects, and the target of that
      // GCHandle is returned.
      if (-1 == Item)
      {
        Error(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SListIndexError"), Index);
      }
      if (0 != Item)
      {
        return ((System.Runtime.InteropServices.GCHandle)this.FObjects[(object)Item]).Target;
      }
      else
      {
        return null;
      }
    }
    /// <summary>
    /// Replaces the object on row Index. Any handle recorded under the row's previous value is
    /// freed and removed first, so each row owns at most one handle. A new handle is then allocated
    /// for AObject, null included, and stored under its hash code. That hash code is written to the
    /// row with message 337 so that GetObject can find it.
    /// </summary>
    protected internal override void PutObject(int Index, object AObject) {
      int PrevItem = Elrevia.Vcl.Windows.Unit.SendMessage(this.ComboBox.Handle, 336, Index, (int)0);
      System.Runtime.InteropServices.GCHandle Item;
      if (0 != PrevItem)
      {
        Item = (System.Runtime.InteropServices.GCHandle)this.FObjects[(object)PrevItem];
        if (Item.IsAllocated)
        Item.Free();
        this.FObjects.Remove((object)PrevItem);
      }
      Item = System.Runtime.InteropServices.GCHandle.Alloc(AObject);
      this.FObjects.Add((object)Item.GetHashCode(), (object)Item);
      Elrevia.Vcl.Windows.Unit.SendMessage(this.ComboBox.Handle, 337, Index, Item.GetHashCode());
    }
    /// <summary>
    /// Message 11 is sent with 0 when updating starts and with 1 when it ends; at the end the
    /// control is also refreshed.
    /// </summary>
    protected internal override void SetUpdateState(bool Updating) {
      Elrevia.Vcl.Windows.Unit.SendMessage(this.ComboBox.Handle, 11, (int)(sbyte)(!Updating ? 1 : 0), (int)0);
      if (!Updating)
      this.ComboBox.Refresh();
    }
    /// <summary>
    /// FObjects is created here as a TGCHandleList, so calls through the Hashtable field reach its
    /// Clear override and free the handles.
    /// </summary>
    public TCustomComboBoxStrings(): base() {
      this.FObjects = new Elrevia.Vcl.StdCtrls.TGCHandleList();
    }
    /// <summary>
    /// Clears FObjects, which frees every handle, and marks the instance disposed so that a second
    /// call does nothing. SuppressFinalize is applied to the FObjects table.
    /// </summary>
    public virtual void Dispose() {
      if (!this.Disposed_)
      {
        this.FObjects.Clear();
        System.GC.SuppressFinalize((object)this.FObjects);
        this.Disposed_ = true;
      }
    }
    /// <summary>
    /// The edit text is captured before message 331 empties the list and is written back
    /// afterwards, so clearing the items keeps the text. FObjects.Clear frees all handles the list
    /// held.
    /// </summary>
    public override void Clear() {
      string S = this.ComboBox.Text;
      Elrevia.Vcl.Windows.Unit.SendMessage(this.ComboBox.Handle, 331, (int)0, (int)0);
      this.FObjects.Clear();
      this.ComboBox.Text = S;
      ((Elrevia.Vcl.Controls.TWinControl)this.ComboBox).Update();
    }
    /// <summary>
    /// The row's value is read before message 324 removes the row, because afterwards Index would
    /// address the next row and that row's handle would be freed instead.
    /// </summary>
    public override void Delete(int Index) {
      int PrevItem = Elrevia.Vcl.Windows.Unit.SendMessage(this.ComboBox.Handle, 336, Index, (int)0);
      if (0 != PrevItem)
      {
        object Item = this.FObjects[(object)PrevItem];
        if (((System.Runtime.InteropServices.GCHandle)Item).IsAllocated)
        ((System.Runtime.InteropServices.GCHandle)Item).Free();
        this.FObjects.Remove((object)PrevItem);
      }
      Elrevia.Vcl.Windows.Unit.SendMessage(this.ComboBox.Handle, 324, Index, (int)0);
    }
    /// <summary>
    /// Searches with message 344 and a start of -1, returning the control's answer unchanged.
    /// </summary>
    public override int IndexOf([System.Runtime.InteropServices.In()] string S) {
      return Elrevia.Vcl.Messages.Unit.SendTextMessage(this.ComboBox.Handle, 344, -1, S);
    }
    internal Elrevia.Vcl.StdCtrls.TCustomCombo FComboBox;
    /// <summary>
    /// Maps the integer stored in each row to the GCHandle that keeps that row's object reachable.
    /// </summary>
    internal System.Collections.Hashtable FObjects;
    protected internal bool Disposed_;
    static TCustomComboBoxStrings() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
    }
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [System.CLSCompliant(false)]
    new public class MetaTCustomComboBoxStrings: Elrevia.Vcl.Classes.TStrings.MetaTStrings {
      static MetaTCustomComboBoxStrings() {
        MetaTCustomComboBoxStrings.Instance = new Elrevia.Vcl.StdCtrls.TCustomComboBoxStrings.MetaTCustomComboBoxStrings();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.TCustomComboBoxStrings).TypeHandle);
      }
      public MetaTCustomComboBoxStrings(): base() {
        this.FInstanceTypeHandle = typeof(Elrevia.Vcl.StdCtrls.TCustomComboBoxStrings).TypeHandle;
        this.FClassParent = Elrevia.Vcl.Classes.TStrings.MetaTStrings.Instance;
      }
      public static Elrevia.Vcl.StdCtrls.TCustomComboBoxStrings.MetaTCustomComboBoxStrings Instance;
      public override object __n44d8890f883820620ec58307() {
        return System.Activator.CreateInstance(typeof(Elrevia.Vcl.StdCtrls.TCustomComboBoxStrings));
      }
    }
  }
  /// <summary>
  /// Hashtable of GCHandle values whose Clear frees each handle before dropping the entries. Remove
  /// does not free, so callers free a handle before removing it, as PutObject and Delete do.
  /// </summary>
  internal sealed class TGCHandleList: System.Collections.Hashtable {
    private void FreeHandles() {
      System.Runtime.InteropServices.GCHandle Item = default(System.Runtime.InteropServices.GCHandle);
      System.Collections.IEnumerator Values_ = ((System.Collections.IEnumerable)(Values)).GetEnumerator();
      while (Values_.MoveNext())
      {
        Item = (System.Runtime.InteropServices.GCHandle)Values_.Current;
        // Only handles that convert to a non-zero value and still report IsAllocated are freed.
        if ((System.IntPtr)Item != System.IntPtr.Zero)
        if ((Item).IsAllocated)
        (Item).Free();
      }
    }
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [System.CLSCompliant(false)]
    protected internal new class MetaTGCHandleList: Elrevia.Delphi.System.TMetaClass {
      static MetaTGCHandleList() {
        MetaTGCHandleList.Instance = new Elrevia.Vcl.StdCtrls.TGCHandleList.MetaTGCHandleList();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.TGCHandleList).TypeHandle);
      }
      public MetaTGCHandleList(): base() {
        this.FInstanceTypeHandle = typeof(Elrevia.Vcl.StdCtrls.TGCHandleList).TypeHandle;
      }
      public static Elrevia.Vcl.StdCtrls.TGCHandleList.MetaTGCHandleList Instance;
      public virtual object __n44d8890f883820620ec58307() {
        return (object)(new Elrevia.Vcl.StdCtrls.TGCHandleList());
      }
      public virtual object __n44d8890f883820620ec58307(int capacity) {
        return (object)(new Elrevia.Vcl.StdCtrls.TGCHandleList(capacity));
      }
      public virtual object __n44d8890f883820620ec58307(int capacity, float loadFactor) {
        return (object)(new Elrevia.Vcl.StdCtrls.TGCHandleList(capacity, loadFactor));
      }
      public virtual object __n44d8890f883820620ec58307(int capacity, float loadFactor, System.Collections.IHashCodeProvider hcp, System.Collections.IComparer comparer) {
        return (object)(new Elrevia.Vcl.StdCtrls.TGCHandleList(capacity, loadFactor, hcp, comparer));
      }
      public virtual object __n44d8890f883820620ec58307(System.Collections.IHashCodeProvider hcp, System.Collections.IComparer comparer) {
        return (object)(new Elrevia.Vcl.StdCtrls.TGCHandleList(hcp, comparer));
      }
      public virtual object __n44d8890f883820620ec58307(int capacity, System.Collections.IHashCodeProvider hcp, System.Collections.IComparer comparer) {
        return (object)(new Elrevia.Vcl.StdCtrls.TGCHandleList(capacity, hcp, comparer));
      }
      public virtual object __n44d8890f883820620ec58307(System.Collections.IDictionary d) {
        return (object)(new Elrevia.Vcl.StdCtrls.TGCHandleList(d));
      }
      public virtual object __n44d8890f883820620ec58307(System.Collections.IDictionary d, float loadFactor) {
        return (object)(new Elrevia.Vcl.StdCtrls.TGCHandleList(d, loadFactor));
      }
      public virtual object __n44d8890f883820620ec58307(System.Collections.IDictionary d, System.Collections.IHashCodeProvider hcp, System.Collections.IComparer comparer) {
        return (object)(new Elrevia.Vcl.StdCtrls.TGCHandleList(d, hcp, comparer));
      }
      public virtual object __n44d8890f883820620ec58307(System.Collections.IDictionary d, float loadFactor, System.Collections.IHashCodeProvider hcp, System.Collections.IComparer comparer) {
        return (object)(new Elrevia.Vcl.StdCtrls.TGCHandleList(d, loadFactor, hcp, comparer));
      }
    }
    public override void Clear() {
      this.FreeHandles();
      base.Clear();
    }
    static TGCHandleList() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
    }
    public TGCHandleList(): base() {
    }
    public TGCHandleList(int capacity): base(capacity) {
    }
    public TGCHandleList(int capacity, float loadFactor): base(capacity, loadFactor) {
    }
    public TGCHandleList(int capacity, float loadFactor, System.Collections.IHashCodeProvider hcp, System.Collections.IComparer comparer): base(capacity, loadFactor, hcp, comparer) {
    }
    public TGCHandleList(System.Collections.IHashCodeProvider hcp, System.Collections.IComparer comparer): base(hcp, comparer) {
    }
    public TGCHandleList(int capacity, System.Collections.IHashCodeProvider hcp, System.Collections.IComparer comparer): base(capacity, hcp, comparer) {
    }
    public TGCHandleList(System.Collections.IDictionary d): base(d) {
    }
    public TGCHandleList(System.Collections.IDictionary d, float loadFactor): base(d, loadFactor) {
    }
    public TGCHandleList(System.Collections.IDictionary d, System.Collections.IHashCodeProvider hcp, System.Collections.IComparer comparer): base(d, hcp, comparer) {
    }
    public TGCHandleList(System.Collections.IDictionary d, float loadFactor, System.Collections.IHashCodeProvider hcp, System.Collections.IComparer comparer): base(d, loadFactor, hcp, comparer) {
    }
  }
  /// <summary>
  /// Alias type that stands for the TCustomComboBoxStrings metaclass; GetOriginalType reports that
  /// metaclass type.
  /// </summary>
  public class TCustomComboBoxStringsClass: Elrevia.Delphi.System.TAliasTypeBase {
    public System.Type GetOriginalType() {
      return typeof(Elrevia.Vcl.StdCtrls.TCustomComboBoxStrings.MetaTCustomComboBoxStrings);
    }
    public TCustomComboBoxStringsClass(): base() {
    }
  }
  /// <summary>
  /// Pair of start and end positions with automatic layout, which the runtime does not allow to be
  /// marshaled to native code.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
  internal struct TSelection {
    static TSelection() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
    }
    public int StartPos;
    public int EndPos;
  }
}
