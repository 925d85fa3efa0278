/*
 * Declares TComboChildren, a plain class holding two window-procedure delegates, FEditInstance and
 * FListInstance, together with Delphi-style object members. Each of those members forwards to
 * TObjectHelper, passing either the instance or, for the class-level ones, the MetaTComboChildren
 * given as Self. The nested metaclass keeps a single Instance created by its static constructor,
 * records TComboChildren's type handle and builds new TComboChildren objects.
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
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Forms;

namespace Elrevia.Vcl.StdCtrls {
  /// <summary>
  /// Both delegate fields start null and are internal, so they can be set and read only from within
  /// this assembly.
  /// </summary>
  public class TComboChildren: object {
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [System.CLSCompliant(false)]
    new public class MetaTComboChildren : Elrevia.Delphi.System.TMetaClass {
      /// <summary>
      /// Creating the Instance first and then running TComboChildren's static constructor makes the
      /// StdCtrls unit initialization run before the metaclass is used.
      /// </summary>
      static MetaTComboChildren() {
        MetaTComboChildren.Instance = new Elrevia.Vcl.StdCtrls.TComboChildren.MetaTComboChildren();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.TComboChildren).TypeHandle);
      }
      public MetaTComboChildren(): base() {
        this.FInstanceTypeHandle = typeof(Elrevia.Vcl.StdCtrls.TComboChildren).TypeHandle;
      }
      public static Elrevia.Vcl.StdCtrls.TComboChildren.MetaTComboChildren Instance;
      public virtual object __n44d8890f883820620ec58307() {
        return (object)(new Elrevia.Vcl.StdCtrls.TComboChildren());
      }
    }
    /// <summary>
    /// Free hands this object to TObjectHelper.Free, and ClassType likewise returns the runtime
    /// metaclass of the instance.
    /// </summary>
    public void Free() {
      Elrevia.Delphi.System.TObjectHelper.Free(this);
    }
    [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
    public Elrevia.Delphi.System.TMetaClass ClassType() {
      return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
    }
    /// <summary>
    /// The class-level members take the metaclass as Self instead of an instance, like Delphi class
    /// methods, so they can be called without creating an object.
    /// </summary>
    new public static string ClassName(Elrevia.Vcl.StdCtrls.TComboChildren.MetaTComboChildren Self) {
      return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
    }
    new public static bool ClassNameIs(Elrevia.Vcl.StdCtrls.TComboChildren.MetaTComboChildren Self, [System.Runtime.InteropServices.In()] string Name) {
      return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
    }
    [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
    new public static Elrevia.Delphi.System.TMetaClass ClassParent(Elrevia.Vcl.StdCtrls.TComboChildren.MetaTComboChildren Self) {
      return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
    }
    new public static System.Type ClassInfo(Elrevia.Vcl.StdCtrls.TComboChildren.MetaTComboChildren Self) {
      return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
    }
    new public static bool InheritsFrom(Elrevia.Vcl.StdCtrls.TComboChildren.MetaTComboChildren Self, Elrevia.Delphi.System.TMetaClass AClass) {
      return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
    }
    new public static System.Reflection.MemberInfo MethodAddress(Elrevia.Vcl.StdCtrls.TComboChildren.MetaTComboChildren Self, [System.Runtime.InteropServices.In()] string AName) {
      return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
    }
    new public static string MethodName(Elrevia.Vcl.StdCtrls.TComboChildren.MetaTComboChildren Self, System.Reflection.MemberInfo ACode) {
      return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
    }
    public object FieldAddress([System.Runtime.InteropServices.In()] string AName) {
      return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
    }
    /// <summary>
    /// Message is passed by reference so that TObjectHelper.Dispatch can replace it for the caller.
    /// </summary>
    public void Dispatch(ref object Message) {
      Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
    }
    internal Elrevia.Vcl.Windows.TFNWndProc FEditInstance;
    internal Elrevia.Vcl.Windows.TFNWndProc FListInstance;
    /// <summary>
    /// Runs the Elrevia.Vcl.StdCtrls.Unit type initializer first; RunClassConstructor has no effect
    /// once it has run.
    /// </summary>
    static TComboChildren() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
    }
    public TComboChildren(): base() {
    }
  }
}
