/*
 * Wraps a window-creation message so that its LParam can be read and written as a tagCREATESTRUCT.
 * The getter copies the structure out of unmanaged memory at LParam with Marshal.PtrToStructure.
 * The setter copies a structure back to OriginalMessage.LParam with Marshal.StructureToPtr.
 * MetaTWMCreate builds instances either empty or around an existing TMessage.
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
using Elrevia.Vcl.Controls;

namespace Elrevia.Vcl.Messages {
  public class TWMCreate: Elrevia.Vcl.Messages.TWMNoParams {
    /// <summary>
    /// The structure is returned by value, so changing a field of the result has no effect on the
    /// message until the whole value is assigned back through the setter.
    /// </summary>
    [System.ComponentModel.BrowsableAttribute(false)]
    public Elrevia.Vcl.Windows.tagCREATESTRUCT CreateStruct {
      get {
        return this.GetCreateStruct();
      }
      [param: System.Runtime.InteropServices.In()]
      set {
        this.SetCreateStruct(value);
      }
    }
    protected internal Elrevia.Vcl.Windows.tagCREATESTRUCT GetCreateStruct() {
      return (Elrevia.Vcl.Windows.tagCREATESTRUCT)System.Runtime.InteropServices.Marshal.PtrToStructure((System.IntPtr)this.LParam, typeof(Elrevia.Vcl.Windows.tagCREATESTRUCT));
    }
    protected internal void SetCreateStruct([System.Runtime.InteropServices.In()] Elrevia.Vcl.Windows.tagCREATESTRUCT Value) {
      // The false argument tells StructureToPtr not to free structures already referenced from
      // that memory before writing over it.
      System.Runtime.InteropServices.Marshal.StructureToPtr((object)Value, (System.IntPtr)this.OriginalMessage.LParam, false);
    }
    public TWMCreate(): base() {
    }
    public TWMCreate(Elrevia.Vcl.Messages.TMessage Message): base(Message) {
    }
    static TWMCreate() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.Unit).TypeHandle);
    }
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [System.CLSCompliant(false)]
    public class MetaTWMCreate: Elrevia.Vcl.Messages.TWMNoParams.MetaTWMNoParams {
      static MetaTWMCreate() {
        MetaTWMCreate.Instance = new Elrevia.Vcl.Messages.TWMCreate.MetaTWMCreate();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.TWMCreate).TypeHandle);
      }
      public MetaTWMCreate(): base() {
        this.FInstanceTypeHandle = typeof(Elrevia.Vcl.Messages.TWMCreate).TypeHandle;
        this.FClassParent = Elrevia.Vcl.Messages.TWMNoParams.MetaTWMNoParams.Instance;
      }
      public static Elrevia.Vcl.Messages.TWMCreate.MetaTWMCreate Instance;
      public override object __n44d8890f883820620ec58307() {
        return (object)(new Elrevia.Vcl.Messages.TWMCreate());
      }
      /// <summary>
      /// Wraps an existing TMessage; the parameterless overload above makes an empty one.
      /// </summary>
      public override object __n44d8890f883820620ec58307(Elrevia.Vcl.Messages.TMessage Message) {
        return (object)(new Elrevia.Vcl.Messages.TWMCreate(Message));
      }
    }
  }
}
