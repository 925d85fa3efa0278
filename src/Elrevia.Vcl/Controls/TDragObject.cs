/*
 * Holds the state of one drag operation (target, positions, mouse deltas, flags) and turns window
 * messages into calls on the unit-level drag routines `Unit.DragTo` and `Unit.DragDone`. `Capture`
 * creates a hidden window whose procedure is `MainWndProc` and routes the mouse capture to it.
 * Each message then passes through `MainWndProc` into the virtual `WndProc`, which reacts to mouse
 * moves, button releases, loss of capture and the Control and Escape keys. Exceptions raised while
 * handling a message end the drag and are reported through `Application.HandleException`. The
 * static members and `MetaClass` give the class a class-reference object that the `TObjectHelper`
 * routines work with.
 */
namespace Elrevia.Vcl.Controls {
  using System;
  using System.ComponentModel;
  using System.Reflection;
  using System.Reflection.Emit;
  using System.Runtime.InteropServices;
  using System.Security;
  using System.Runtime.CompilerServices;
  using Elrevia.Delphi;
  using Elrevia.Delphi.System;
  using Elrevia.Vcl;
  using Elrevia.Vcl.Types;
  using Elrevia.Vcl.Windows;
  using Elrevia.Vcl.WinUtils;
  using Elrevia.Vcl.Messages;
  using Elrevia.Vcl.Forms;

  public class TDragObject {
    #region Fields

    /// <summary>
    /// Key notification codes that `WndProc` matches alongside the standard mouse messages.
    /// </summary>
    private const System.Int32 CN_KEYDOWN = 0xBD00;
    private const System.Int32 CN_KEYUP = 0xBD01;

    /// <summary>
    /// These backing fields are internal, so other code in the assembly can set `Dropped` and the
    /// mouse deltas even though their properties have no setters.
    /// </summary>
    internal System.Boolean FAlwaysShowDragImages;
    internal System.Boolean FCancelling;
    internal System.Object FDragTarget;
    internal System.UInt32 FDragHandle;
    internal Elrevia.Vcl.Types.TPoint FDragPos;
    internal Elrevia.Vcl.Types.TPoint FDragTargetPos;
    internal System.Boolean FDropped;
    internal System.Double FMouseDeltaX;
    internal System.Double FMouseDeltaY;
    internal System.Boolean FRightClickCancels;

    #endregion

    #region Internal Methods

    /// <summary>
    /// Allocates a window whose messages go to `MainWndProc` and sends mouse capture to it. The
    /// caller owns the returned handle and must hand it to `ReleaseCapture` to free it.
    /// </summary>
    [
    return:
    Elrevia.Vcl.Windows.HWND()]
    internal System.UInt32 Capture
    () {
      System.UInt32 Handle;
      Handle = Elrevia.Vcl.WinUtils.Unit.AllocateHWnd(new Elrevia.Vcl.WinUtils.TWndMethod(MainWndProc));
      Elrevia.Vcl.Windows.Unit.SetCapture(Handle);
      return Handle;
    }
    internal void ReleaseCapture
    (
    [
    Elrevia.Vcl.Windows.HWND()]
    System.UInt32 Handle) {
      // Capture is released before the window is destroyed, so the capture never points at a
      // handle that no longer exists.
      Elrevia.Vcl.Windows.Unit.ReleaseCapture();
      Elrevia.Vcl.WinUtils.Unit.DeallocateHWnd(Handle);
    }
    #endregion

    #region Properties

    [
    Browsable(false)]
    public System.Boolean AlwaysShowDragImages {
      get {
        return FAlwaysShowDragImages;
      }
      set {
        FAlwaysShowDragImages = value;
      }
    }

    [
    Browsable(false)]
    public System.Boolean Cancelling {
      get {
        return FCancelling;
      }
      set {
        FCancelling = value;
      }
    }

    [
    Browsable(false)]
    public System.UInt32 DragHandle {
      [
      return:
      Elrevia.Vcl.Windows.HWND()]
      get {
        return FDragHandle;
      }
      [
      param:
      Elrevia.Vcl.Windows.HWND()]
      set {
        FDragHandle = value;
      }
    }

    [
    Browsable(false)]
    public Elrevia.Vcl.Types.TPoint DragPos {
      get {
        return FDragPos;
      }
      set {
        FDragPos = value;
      }
    }

    [
    Browsable(false)]
    public Elrevia.Vcl.Types.TPoint DragTargetPos {
      get {
        return FDragTargetPos;
      }
      set {
        FDragTargetPos = value;
      }
    }

    [
    Browsable(false)]
    public object DragTarget {
      get {
        return FDragTarget;
      }
      set {
        FDragTarget = value;
      }
    }

    /// <summary>
    /// No setter: the value changes only through `FDropped`.
    /// </summary>
    [
    Browsable(false)]
    public System.Boolean Dropped {
      get { return FDropped; }
    }

    [
    Browsable(false)]
    public System.Double MouseDeltaX {
      get {
        return FMouseDeltaX;
      }
    }

    [
    Browsable(false)]
    public System.Double MouseDeltaY {
      get {
        return FMouseDeltaY;
      }
    }

    [
    Browsable(false)]
    public System.Boolean RightClickCancels {
      get {
        return FRightClickCancels;
      }
      set {
        FRightClickCancels = value;
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Empty hook for subclasses, called with the drop target, the point and whether the drop was
    /// accepted.
    /// </summary>
    protected internal virtual void Finished
    (
    [
    System.Runtime.InteropServices.In()]
    System.Object Target,
    System.Int32 X,
    System.Int32 Y,
    [System.Runtime.InteropServices.In()]
    System.Boolean Accepted) {}

    /// <summary>
    /// X and Y are not used here; only `Accepted` decides the result. For example, `Accepted` =
    /// false gives `crNoDrop`.
    /// </summary>
    protected internal virtual Elrevia.Vcl.Controls.TCursor GetDragCursor
    (
    [System.Runtime.InteropServices.In()]
    System.Boolean Accepted,
    System.Int32 X,
    System.Int32 Y) {
      Elrevia.Vcl.Controls.TCursor Result;
      if (Accepted)
        Result = Elrevia.Vcl.Controls.TCursor.crDrag; else
        Result = Elrevia.Vcl.Controls.TCursor.crNoDrop;
      return Result;
    }

    /// <summary>
    /// The base class has no drag images, so it returns null.
    /// </summary>
    protected internal virtual Elrevia.Vcl.Controls.TDragImageList GetDragImages
    () {
      return null;
    }

    protected internal virtual void WndProc
    (
    [
    System.Runtime.InteropServices.In()]
    [System.Runtime.InteropServices.Out()]
    ref Elrevia.Vcl.Messages.TMessage Msg) {
      try {
        switch (Msg.Msg) {
          // The mouse position arrives in client coordinates of the capture window. It is
          // converted to screen coordinates against `Unit.DragCapture` before being passed to
          // `DragTo`.
          case Elrevia.Vcl.Messages.Unit.WM_MOUSEMOVE : {
            TPoint Pt;
            Pt = Elrevia.Vcl.Windows.Unit.SmallPointToPoint(new Elrevia.Vcl.Messages.TWMMouse(Msg).Pos);
            Elrevia.Vcl.Windows.Unit.ClientToScreen(Unit.DragCapture, ref Pt);
            Unit.DragTo(Pt);
            break;
          }
          // Losing capture to another window ends the drag with false, the same value Escape
          // passes.
          case Elrevia.Vcl.Messages.Unit.WM_CAPTURECHANGED : {
            Unit.DragDone(false);
            break;
          }
          case Elrevia.Vcl.Messages.Unit.WM_LBUTTONUP : {
            Unit.DragDone(true);
            break;
          }
          // The right button passes true, like the left button, unless `RightClickCancels` is set,
          // in which case it passes false.
          case Elrevia.Vcl.Messages.Unit.WM_RBUTTONUP : {
            if (FRightClickCancels)
              Unit.DragDone(false); else
              Unit.DragDone(true);
            break;
          }
          case CN_KEYUP : {
            // Pressing or releasing Control calls `DragTo` again at the current `DragPos` of
            // `Unit.DragObject`, not of this instance. The position is unchanged, but the drag is
            // updated under the new modifier state.
            if (Msg.WParam == Elrevia.Vcl.Windows.Unit.VK_CONTROL) {
              Unit.DragTo(Unit.DragObject.DragPos);
            }
            break;
          }
          case CN_KEYDOWN : {
            switch (Msg.WParam) {
              case Elrevia.Vcl.Windows.Unit.VK_CONTROL : {
                Unit.DragTo(Unit.DragObject.DragPos);
                break;
              }
              case Elrevia.Vcl.Windows.Unit.VK_ESCAPE : {
                // Setting Result to 1 marks the Escape key as handled before the drag ends with
                // false.
                Msg.Result = 1;
                Unit.DragDone(false);
                break;
              }
            }
            break;
          }
        }
      } catch (System.Exception __Ex) {
        {
          // A thrown object that is not an `Exception` arrives wrapped in
          // `RuntimeWrappedException`, so it is unwrapped here to report the object that was
          // actually thrown.
          object ExceptionObject = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) __Ex).WrappedException : __Ex);
          // `FExceptObject` is set only while `HandleException` runs, then cleared again.
          Elrevia.Delphi.System.Unit.FExceptObject = ExceptionObject;
          // If a drag control is still set, the drag is ended with false before the error is
          // reported, so the drag does not stay half-finished.
          if ((object) Unit.DragControl != null)
            Unit.DragDone(false);
          Elrevia.Vcl.Forms.Unit.Application.HandleException(this);
          Elrevia.Delphi.System.Unit.FExceptObject = null;
        }
      }
    }

    /// <summary>
    /// Acts as the window procedure given to `AllocateHWnd`. The extra handler here catches
    /// exceptions from subclass overrides of `WndProc` that do not catch their own. Unlike the base
    /// `WndProc` handler, it reports the error without ending the drag.
    /// </summary>
    protected internal void MainWndProc
    (
    [
    System.Runtime.InteropServices.In()]
    [System.Runtime.InteropServices.Out()]
    ref Elrevia.Vcl.Messages.TMessage Message) {
      try {
        WndProc(ref Message);
      } catch (System.Exception __Ex) {
        {
          object ExceptionObject = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) __Ex).WrappedException : __Ex);
          Elrevia.Delphi.System.Unit.FExceptObject = ExceptionObject;
          Elrevia.Vcl.Forms.Unit.Application.HandleException(this);
          Elrevia.Delphi.System.Unit.FExceptObject = null;
        }
      }
    }
    /// <summary>
    /// Copies only the target, handle, positions and deltas. `AlwaysShowDragImages`, `Cancelling`,
    /// `Dropped` and `RightClickCancels` keep their current values. A null `Source` throws on the
    /// first field access.
    /// </summary>
    public virtual void Assign
    (
    [
    System.Runtime.InteropServices.In()]
    Elrevia.Vcl.Controls.TDragObject Source) {
      FDragTarget = Source.FDragTarget;
      FDragHandle = Source.FDragHandle;
      FDragPos = Source.FDragPos;
      FDragTargetPos = Source.FDragTargetPos;
      FMouseDeltaX = Source.FMouseDeltaX;
      FMouseDeltaY = Source.FMouseDeltaY;
    }

    /// <summary>
    /// The class name comes from the runtime metaclass of this instance, so a subclass returns its
    /// own name.
    /// </summary>
    public virtual System.String GetName
    () {
      return TObjectHelper.ClassName(Elrevia.Delphi.System.Unit.GetMetaFromObject(this));
    }

    public virtual void HideDragImage
    () {}

    public virtual System.Int32 Instance
    () {
      return Elrevia.Vcl.WinUtils.Unit.HInstance();
    }

    public virtual void ShowDragImage
    () {}
    #endregion

    public void Free
    () {
      TObjectHelper.Free(this);
    }
    [
    return:
    Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
    public Elrevia.Delphi.System.TMetaClass ClassType
    () {
      return TObjectHelper.ClassType(this);
    }

    public static System.String ClassName
    (
    [
    System.Runtime.InteropServices.In()]
    Elrevia.Vcl.Controls.TDragObject.MetaClass Self) {
      return TObjectHelper.ClassName(Self);
    }

    public static System.Boolean ClassNameIs
    (
    [
    System.Runtime.InteropServices.In()]
    Elrevia.Vcl.Controls.TDragObject.MetaClass Self,
    [
    System.Runtime.InteropServices.In()]
    System.String Name) {
      return TObjectHelper.ClassNameIs(Self, Name);
    }

    [
    return:
    Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
    public static Elrevia.Delphi.System.TMetaClass ClassParent
    (
    [
    System.Runtime.InteropServices.In()]
    Elrevia.Vcl.Controls.TDragObject.MetaClass Self) {
      return TObjectHelper.ClassParent(Self);
    }

    public static System.Type ClassInfo
    (
    [
    System.Runtime.InteropServices.In()]
    Elrevia.Vcl.Controls.TDragObject.MetaClass Self) {
      return TObjectHelper.ClassInfo(Self);
    }

    public static System.Boolean InheritsFrom
    (
    [
    System.Runtime.InteropServices.In()]
    Elrevia.Vcl.Controls.TDragObject.MetaClass Self,
    [System.Runtime.InteropServices.In()]
    Elrevia.Delphi.System.TMetaClass AClass) {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }

    public static MemberInfo MethodAddress
    (
    [
    System.Runtime.InteropServices.In()]
    Elrevia.Vcl.Controls.TDragObject.MetaClass Self,
    [
    System.Runtime.InteropServices.In()]
    System.String AName) {
      return TObjectHelper.MethodAddress(Self, AName);
    }

    public static System.String MethodName
    (
    [
    System.Runtime.InteropServices.In()]
    Elrevia.Vcl.Controls.TDragObject.MetaClass Self,
    MemberInfo ACode) {
      return TObjectHelper.MethodName(Self, ACode);
    }
    public System.Object FieldAddress
    (
    [
    System.Runtime.InteropServices.In()]
    System.String AName) {
      return TObjectHelper.FieldAddress(this, AName);
    }

    public void Dispatch
    (
    [
    System.Runtime.InteropServices.In()]
    [System.Runtime.InteropServices.Out()]
    ref System.Object Message) {
      TObjectHelper.Dispatch(this, ref Message);
    }

    /// <summary>
    /// Runs the class constructor of `Elrevia.Vcl.Controls.Unit` before this type is first used, so
    /// the unit's static state exists when drag messages arrive.
    /// </summary>
    static TDragObject() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
    }

    public TDragObject() {
    }

    [
    System.CLSCompliantAttribute(false)]
    [
    System.Runtime.InteropServices.ComVisible(false)]
    public class MetaClass : Elrevia.Delphi.System.TMetaClass {
      public static Elrevia.Vcl.Controls.TDragObject.MetaClass Singleton;
      public MetaClass() {
        FInstanceTypeHandle = typeof(Elrevia.Vcl.Controls.TDragObject).TypeHandle;
      }

      /// <summary>
      /// Creates `Singleton` first, then forces the `TDragObject` class constructor, which in turn
      /// initialises the controls unit.
      /// </summary>
      static MetaClass() {
        Singleton = new Elrevia.Vcl.Controls.TDragObject.MetaClass();

        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.TDragObject).TypeHandle);
      }

      /// <summary>
      /// Creates a plain `TDragObject` through its parameterless constructor.
      /// </summary>
      public virtual System.Object __n44d8890f883820620ec58307() {
        return new Elrevia.Vcl.Controls.TDragObject();
      }
    }
  }
}
