/*
 * Connects an action's list of items to an extended combo box. Each item that the link adds is
 * passed on to the client's ItemsEx collection, which creates the managed item and the native row.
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
using Elrevia.Vcl.ListActns;

namespace Elrevia.Vcl.ComCtrls {
  public class TComboBoxExActionLink: Elrevia.Vcl.ListActns.TListActionLink {
    /// <summary>
    /// Hard-casts FClient to TCustomComboBoxEx, so a non-null client of any other type throws
    /// InvalidCastException. The item's ImageIndex is used for both the normal and the selected
    /// image, and overlay and indent are passed as -1.
    /// </summary>
    protected internal override void AddItem(Elrevia.Vcl.ListActns.TListControlItem AnItem) {
      Elrevia.Vcl.ComCtrls.TCustomComboBoxEx TComboBoxEx = (Elrevia.Vcl.ComCtrls.TCustomComboBoxEx)((System.Object)this.FClient);
      TComboBoxEx.ItemsEx.AddItem(AnItem.Caption, AnItem.ImageIndex, AnItem.ImageIndex, -1, -1, AnItem.Data);
    }
    /// <summary>
    /// Does the same forwarding as the item overload, for a caption, image index and data given
    /// separately.
    /// </summary>
    protected internal override void AddItem(string ACaption, int AImageIndex, object DataPtr) {
      Elrevia.Vcl.ComCtrls.TCustomComboBoxEx TComboBoxEx = (Elrevia.Vcl.ComCtrls.TCustomComboBoxEx)((System.Object)this.FClient);
      TComboBoxEx.ItemsEx.AddItem(ACaption, AImageIndex, AImageIndex, -1, -1, DataPtr);
    }
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [System.CLSCompliant(false)]
    new public class MetaTComboBoxExActionLink: Elrevia.Vcl.ListActns.TListActionLink.MetaTListActionLink {
      /// <summary>
      /// Creates the shared Instance first, then runs TComboBoxExActionLink's static constructor,
      /// so the unit initialization that it triggers has also run.
      /// </summary>
      static MetaTComboBoxExActionLink() {
        MetaTComboBoxExActionLink.Instance = new Elrevia.Vcl.ComCtrls.TComboBoxExActionLink.MetaTComboBoxExActionLink();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ComCtrls.TComboBoxExActionLink).TypeHandle);
      }
      public MetaTComboBoxExActionLink(): base() {
        this.FInstanceTypeHandle = typeof(Elrevia.Vcl.ComCtrls.TComboBoxExActionLink).TypeHandle;
        this.FClassParent = Elrevia.Vcl.ListActns.TListActionLink.MetaTListActionLink.Instance;
      }
      public static Elrevia.Vcl.ComCtrls.TComboBoxExActionLink.MetaTComboBoxExActionLink Instance;
      /// <summary>
      /// Builds a link bound to the given client.
      /// </summary>
      public override object __n44d8890f883820620ec58307(object AClient) {
        return (object)(new Elrevia.Vcl.ComCtrls.TComboBoxExActionLink(AClient));
      }
    }
    static TComboBoxExActionLink() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ComCtrls.Unit).TypeHandle);
    }
    public TComboBoxExActionLink(object AClient): base(AClient) {
    }
  }
}
