/*
 * TMemo is a concrete multi-line edit control that adds no behaviour of its own. Every instance
 * property, accessor method and event forwards straight to the matching TCustomMemo member, and is
 * redeclared with new so it can carry Browsable(true) and DefaultValue metadata for designers and
 * property grids. Some properties appear as C# properties and others as get_/set_/stored_ method
 * trios marked SpecialName. Each event has a synchronized get_/set_ pair plus an event whose
 * synchronized add/remove hand the delegate to the base. The nested MetaTMemo is a singleton
 * metaclass that links TMemo to its parent metaclass and constructs TMemo instances, and the
 * static constructors chain from MetaTMemo to TMemo to Unit.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Forms;
using System.ComponentModel;
namespace Elrevia.Vcl.StdCtrls
{
  /// <summary>
  /// Declares no fields, so all state lives in TCustomMemo. A DefaultValue attribute here only
  /// describes a default to designers and serializers; the value a new memo actually starts with is
  /// whatever the base sets. Because members are hidden with new rather than overridden, code that
  /// holds a TCustomMemo reference calls the base members directly and skips these wrappers. For
  /// the event accessors, that also means it skips their instance lock.
  /// </summary>
  public class TMemo : TCustomMemo
  {
    /// <summary>
    /// Forces Unit's class constructor to run before any TMemo static or instance use.
    /// RunClassConstructor does not run a constructor a second time, so triggering it again from
    /// MetaTMemo's static constructor is harmless.
    /// </summary>
    static TMemo()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }
    /// <summary>
    /// Passes the owner through unchanged; all construction work happens in TCustomMemo, and this
    /// type adds none.
    /// </summary>
    public TMemo(Component AOwner) : base(AOwner) {}
    /// <summary>
    /// DefaultValue stores its constant boxed as a short, and the attribute sits beside
    /// Browsable(true). The setter performs no validation here, so range rules for the value are
    /// whatever base.Align enforces.
    /// </summary>
    [DefaultValue(((short)0))]
    [Browsable(true)]
    public new TAlign Align
    {
      get
      {
        return base.Align;
      }
      set
      {
        base.Align = value;
      }
    }
    [DefaultValue(((short)0))]
    [Browsable(true)]
    public new TAlignment Alignment
    {
      get
      {
        return base.Alignment;
      }
      set
      {
        base.Alignment = value;
      }
    }
    /// <summary>
    /// A plain method marked SpecialName rather than a C# property, so C# callers invoke
    /// get_Anchors() and set_Anchors() by name. Together with stored_Anchors it forms the trio this
    /// class uses for Anchors, BiDiMode, Color, Ctl3D, Enabled, Font, ShowHint and Visible.
    /// </summary>
    [SpecialName]
    public new TAnchors get_Anchors()
    {
      return base.Anchors;
    }
    [SpecialName]
    public new void set_Anchors(TAnchors Value)
    {
      base.Anchors = Value;
    }
    /// <summary>
    /// Returns whatever the base's stored_Anchors decides, with no extra condition. Unlike the
    /// get/set pair it is not marked SpecialName.
    /// </summary>
    public new bool stored_Anchors()
    {
      return base.stored_Anchors();
    }
    [DefaultValue(((short)15))]
    [Browsable(true)]
    public new TBevelEdges BevelEdges
    {
      get
      {
        return base.BevelEdges;
      }
      // Applies InAttribute to the setter's implicit value parameter. The setter itself still only
      // forwards to the base.
      [param: In]
      set
      {
        base.BevelEdges = value;
      }
    }
    [DefaultValue(((short)2))]
    [Browsable(true)]
    public new TBevelCut BevelInner
    {
      get
      {
        return base.BevelInner;
      }
      [param: In]
      set
      {
        base.BevelInner = value;
      }
    }
    [DefaultValue(((short)0))]
    [Browsable(true)]
    public new TBevelKind BevelKind
    {
      get
      {
        return base.BevelKind;
      }
      [param: In]
      set
      {
        base.BevelKind = value;
      }
    }
    [DefaultValue(((short)1))]
    [Browsable(true)]
    public new TBevelCut BevelOuter
    {
      get
      {
        return base.BevelOuter;
      }
      [param: In]
      set
      {
        base.BevelOuter = value;
      }
    }
    [SpecialName]
    public new TBiDiMode get_BiDiMode()
    {
      return base.BiDiMode;
    }
    [SpecialName]
    public new void set_BiDiMode(TBiDiMode Value)
    {
      base.BiDiMode = Value;
    }
    public new bool stored_BiDiMode()
    {
      return base.stored_BiDiMode();
    }
    [Browsable(true)]
    [DefaultValue(((short)1))]
    public new TBorderStyle BorderStyle
    {
      get
      {
        return base.BorderStyle;
      }
      set
      {
        base.BorderStyle = value;
      }
    }
    /// <summary>
    /// Color is exposed only through these methods, so there is no Color property with DefaultValue
    /// metadata on TMemo; any default handling for it goes through stored_Color.
    /// </summary>
    [SpecialName]
    public new TColor get_Color()
    {
      return base.Color;
    }
    [SpecialName]
    public new void set_Color(TColor Value)
    {
      base.Color = Value;
    }
    public new bool stored_Color()
    {
      return base.stored_Color();
    }
    /// <summary>
    /// Carries Browsable but no DefaultValue, as do Lines and PopupMenu, which are all
    /// reference-typed. The setter hands the object reference to the base; whether the base keeps
    /// it or copies its contents is decided there.
    /// </summary>
    [Browsable(true)]
    public new TSizeConstraints Constraints
    {
      get
      {
        return base.Constraints;
      }
      [param: In]
      set
      {
        base.Constraints = value;
      }
    }
    [SpecialName]
    public new bool get_Ctl3D()
    {
      return base.Ctl3D;
    }
    [SpecialName]
    public new void set_Ctl3D(bool Value)
    {
      base.Ctl3D = Value;
    }
    public new bool stored_Ctl3D()
    {
      return base.stored_Ctl3D();
    }
    [DefaultValue(((short)-12))]
    [Browsable(true)]
    public new TCursor DragCursor
    {
      get
      {
        return base.DragCursor;
      }
      set
      {
        base.DragCursor = value;
      }
    }
    [DefaultValue(((short)0))]
    [Browsable(true)]
    public new TDragKind DragKind
    {
      get
      {
        return base.DragKind;
      }
      set
      {
        base.DragKind = value;
      }
    }
    [Browsable(true)]
    [DefaultValue(((short)0))]
    public new TDragMode DragMode
    {
      get
      {
        return base.DragMode;
      }
      set
      {
        base.DragMode = value;
      }
    }
    [SpecialName]
    public new bool get_Enabled()
    {
      return base.Enabled;
    }
    [SpecialName]
    public new void set_Enabled(bool Value)
    {
      base.Enabled = Value;
    }
    public new bool stored_Enabled()
    {
      return base.stored_Enabled();
    }
    /// <summary>
    /// The Font passed to set_Font goes straight to base.Font, so a null or a shared font object is
    /// handled however the base setter handles it.
    /// </summary>
    [SpecialName]
    public new TFont get_Font()
    {
      return base.Font;
    }
    [SpecialName]
    public new void set_Font(TFont Value)
    {
      base.Font = Value;
    }
    public new bool stored_Font()
    {
      return base.stored_Font();
    }
    [DefaultValue(((short)(-1)))]
    [Browsable(true)]
    public new bool HideSelection
    {
      get
      {
        return base.HideSelection;
      }
      set
      {
        base.HideSelection = value;
      }
    }
    [Browsable(true)]
    [DefaultValue(((short)3))]
    public new TImeMode ImeMode
    {
      get
      {
        return base.ImeMode;
      }
      set
      {
        base.ImeMode = value;
      }
    }
    /// <summary>
    /// TImeName is attached to the property, to the getter's return value and to the setter's
    /// parameter. That makes it visible to reflection on the member, on the return and on the value
    /// parameter alike.
    /// </summary>
    [TImeName]
    [Browsable(true)]
    public new string ImeName
    {
      [return: TImeName]
      get
      {
        return base.ImeName;
      }
      [param: TImeName]
      set
      {
        base.ImeName = value;
      }
    }
    /// <summary>
    /// The getter returns the base's TStrings object itself, so edits made through it act on the
    /// memo's lines. Assigning a list passes it to base.Lines, which decides how its contents are
    /// taken over.
    /// </summary>
    [Browsable(true)]
    public new TStrings Lines
    {
      get
      {
        return base.Lines;
      }
      set
      {
        base.Lines = value;
      }
    }
    /// <summary>
    /// Unlike the short constants on the other properties, this default is an int literal, matching
    /// the int property type.
    /// </summary>
    [Browsable(true)]
    [DefaultValue(0)]
    public new int MaxLength
    {
      get
      {
        return base.MaxLength;
      }
      set
      {
        base.MaxLength = value;
      }
    }
    [Browsable(true)]
    [DefaultValue(((short)0))]
    public new bool OEMConvert
    {
      get
      {
        return base.OEMConvert;
      }
      set
      {
        base.OEMConvert = value;
      }
    }
    [Browsable(true)]
    [DefaultValue(((short)(-1)))]
    public new bool ParentBiDiMode
    {
      get
      {
        return base.ParentBiDiMode;
      }
      set
      {
        base.ParentBiDiMode = value;
      }
    }
    [DefaultValue(((short)0))]
    [Browsable(true)]
    public new bool ParentColor
    {
      get
      {
        return base.ParentColor;
      }
      set
      {
        base.ParentColor = value;
      }
    }
    [DefaultValue(((short)(-1)))]
    [Browsable(true)]
    public new bool ParentCtl3D
    {
      get
      {
        return base.ParentCtl3D;
      }
      set
      {
        base.ParentCtl3D = value;
      }
    }
    [Browsable(true)]
    [DefaultValue(((short)(-1)))]
    public new bool ParentFont
    {
      get
      {
        return base.ParentFont;
      }
      set
      {
        base.ParentFont = value;
      }
    }
    [Browsable(true)]
    [DefaultValue(((short)(-1)))]
    public new bool ParentShowHint
    {
      get
      {
        return base.ParentShowHint;
      }
      set
      {
        base.ParentShowHint = value;
      }
    }
    /// <summary>
    /// The menu reference is forwarded as-is; assigning null goes to the base setter unchanged.
    /// </summary>
    [Browsable(true)]
    public new TPopupMenu PopupMenu
    {
      get
      {
        return base.PopupMenu;
      }
      set
      {
        base.PopupMenu = value;
      }
    }
    [Browsable(true)]
    [DefaultValue(((short)0))]
    public new bool ReadOnly
    {
      get
      {
        return base.ReadOnly;
      }
      set
      {
        base.ReadOnly = value;
      }
    }
    [Browsable(true)]
    [DefaultValue(((short)0))]
    public new TScrollStyle ScrollBars
    {
      get
      {
        return base.ScrollBars;
      }
      set
      {
        base.ScrollBars = value;
      }
    }
    [SpecialName]
    public new bool get_ShowHint()
    {
      return base.ShowHint;
    }
    [SpecialName]
    public new void set_ShowHint(bool Value)
    {
      base.ShowHint = Value;
    }
    public new bool stored_ShowHint()
    {
      return base.stored_ShowHint();
    }
    [Browsable(true)]
    [DefaultValue(((short)(-1)))]
    public new TTabOrder TabOrder
    {
      get
      {
        return base.TabOrder;
      }
      set
      {
        base.TabOrder = value;
      }
    }
    [DefaultValue(((short)(-1)))]
    [Browsable(true)]
    public new bool TabStop
    {
      get
      {
        return base.TabStop;
      }
      set
      {
        base.TabStop = value;
      }
    }
    [SpecialName]
    public new bool get_Visible()
    {
      return base.Visible;
    }
    [SpecialName]
    public new void set_Visible(bool Value)
    {
      base.Visible = Value;
    }
    public new bool stored_Visible()
    {
      return base.stored_Visible();
    }
    [DefaultValue(((short)(-1)))]
    [Browsable(true)]
    public new bool WantReturns
    {
      get
      {
        return base.WantReturns;
      }
      set
      {
        base.WantReturns = value;
      }
    }
    [Browsable(true)]
    [DefaultValue(((short)0))]
    public new bool WantTabs
    {
      get
      {
        return base.WantTabs;
      }
      set
      {
        base.WantTabs = value;
      }
    }
    [DefaultValue(((short)(-1)))]
    [Browsable(true)]
    public new bool WordWrap
    {
      get
      {
        return base.WordWrap;
      }
      set
      {
        base.WordWrap = value;
      }
    }
    /// <summary>
    /// MethodImplOptions.Synchronized on an instance method locks this TMemo for the duration of
    /// the call. Concurrent get_/set_ and add/remove calls on the same memo through these wrappers
    /// therefore run one at a time.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new TNotifyEvent get_OnChange()
    {
      return base.get_OnChange();
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnChange(TNotifyEvent Value)
    {
      base.set_OnChange(Value);
    }
    /// <summary>
    /// Handlers added or removed here go to base.OnChange under the instance lock. OnChange has no
    /// stored_ method here, unlike OnClick.
    /// </summary>
    public new event TNotifyEvent OnChange
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        base.OnChange += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        base.OnChange -= value;
      }
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new TNotifyEvent get_OnClick()
    {
      return base.get_OnClick();
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnClick(TNotifyEvent Value)
    {
      base.set_OnClick(Value);
    }
    /// <summary>
    /// This is the only stored_ method in the class that takes the instance lock, matching the
    /// synchronized get_/set_ pair for OnClick.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new bool stored_OnClick()
    {
      return base.stored_OnClick();
    }
    /// <summary>
    /// Same pattern as OnChange: add and remove each lock the instance and then forward the
    /// delegate to base.OnClick.
    /// </summary>
    public new event TNotifyEvent OnClick
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        base.OnClick += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        base.OnClick -= value;
      }
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new TContextPopupEvent get_OnContextPopup()
    {
      return base.get_OnContextPopup();
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnContextPopup(TContextPopupEvent Value)
    {
      base.set_OnContextPopup(Value);
    }
    /// <summary>
    /// Uses the TContextPopupEvent delegate type, so only handlers of that signature can attach;
    /// the delegate is passed through to base.OnContextPopup.
    /// </summary>
    public new event TContextPopupEvent OnContextPopup
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        base.OnContextPopup += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        base.OnContextPopup -= value;
      }
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new TNotifyEvent get_OnDblClick()
    {
      return base.get_OnDblClick();
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnDblClick(TNotifyEvent Value)
    {
      base.set_OnDblClick(Value);
    }
    public new event TNotifyEvent OnDblClick
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        base.OnDblClick += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        base.OnDblClick -= value;
      }
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new TDragDropEvent get_OnDragDrop()
    {
      return base.get_OnDragDrop();
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnDragDrop(TDragDropEvent Value)
    {
      base.set_OnDragDrop(Value);
    }
    public new event TDragDropEvent OnDragDrop
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        base.OnDragDrop += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        base.OnDragDrop -= value;
      }
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new TDragOverEvent get_OnDragOver()
    {
      return base.get_OnDragOver();
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnDragOver(TDragOverEvent Value)
    {
      base.set_OnDragOver(Value);
    }
    public new event TDragOverEvent OnDragOver
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        base.OnDragOver += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        base.OnDragOver -= value;
      }
    }
    /// <summary>
    /// OnEndDock uses the same TEndDragEvent delegate type as OnEndDrag below, so one handler
    /// method can be attached to both.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new TEndDragEvent get_OnEndDock()
    {
      return base.get_OnEndDock();
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnEndDock(TEndDragEvent Value)
    {
      base.set_OnEndDock(Value);
    }
    public new event TEndDragEvent OnEndDock
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        base.OnEndDock += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        base.OnEndDock -= value;
      }
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new TEndDragEvent get_OnEndDrag()
    {
      return base.get_OnEndDrag();
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnEndDrag(TEndDragEvent Value)
    {
      base.set_OnEndDrag(Value);
    }
    public new event TEndDragEvent OnEndDrag
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        base.OnEndDrag += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        base.OnEndDrag -= value;
      }
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new TNotifyEvent get_OnEnter()
    {
      return base.get_OnEnter();
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnEnter(TNotifyEvent Value)
    {
      base.set_OnEnter(Value);
    }
    public new event TNotifyEvent OnEnter
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        base.OnEnter += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        base.OnEnter -= value;
      }
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new TNotifyEvent get_OnExit()
    {
      return base.get_OnExit();
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnExit(TNotifyEvent Value)
    {
      base.set_OnExit(Value);
    }
    public new event TNotifyEvent OnExit
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        base.OnExit += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        base.OnExit -= value;
      }
    }
    /// <summary>
    /// OnKeyDown and OnKeyUp share the TKeyEvent type, while OnKeyPress uses TKeyPressEvent. All
    /// three forward to their base counterparts under the instance lock.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new TKeyEvent get_OnKeyDown()
    {
      return base.get_OnKeyDown();
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnKeyDown(TKeyEvent Value)
    {
      base.set_OnKeyDown(Value);
    }
    public new event TKeyEvent OnKeyDown
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        base.OnKeyDown += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        base.OnKeyDown -= value;
      }
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new TKeyPressEvent get_OnKeyPress()
    {
      return base.get_OnKeyPress();
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnKeyPress(TKeyPressEvent Value)
    {
      base.set_OnKeyPress(Value);
    }
    public new event TKeyPressEvent OnKeyPress
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        base.OnKeyPress += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        base.OnKeyPress -= value;
      }
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new TKeyEvent get_OnKeyUp()
    {
      return base.get_OnKeyUp();
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnKeyUp(TKeyEvent Value)
    {
      base.set_OnKeyUp(Value);
    }
    public new event TKeyEvent OnKeyUp
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        base.OnKeyUp += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        base.OnKeyUp -= value;
      }
    }
    /// <summary>
    /// OnMouseDown and OnMouseUp share TMouseEvent, and OnMouseMove uses TMouseMoveEvent.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new TMouseEvent get_OnMouseDown()
    {
      return base.get_OnMouseDown();
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnMouseDown(TMouseEvent Value)
    {
      base.set_OnMouseDown(Value);
    }
    public new event TMouseEvent OnMouseDown
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        base.OnMouseDown += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        base.OnMouseDown -= value;
      }
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new TMouseMoveEvent get_OnMouseMove()
    {
      return base.get_OnMouseMove();
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnMouseMove(TMouseMoveEvent Value)
    {
      base.set_OnMouseMove(Value);
    }
    public new event TMouseMoveEvent OnMouseMove
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        base.OnMouseMove += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        base.OnMouseMove -= value;
      }
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new TMouseEvent get_OnMouseUp()
    {
      return base.get_OnMouseUp();
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnMouseUp(TMouseEvent Value)
    {
      base.set_OnMouseUp(Value);
    }
    public new event TMouseEvent OnMouseUp
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        base.OnMouseUp += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        base.OnMouseUp -= value;
      }
    }
    /// <summary>
    /// OnStartDock and OnStartDrag use distinct delegate types, TStartDockEvent and
    /// TStartDragEvent, each forwarded to the matching base event.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new TStartDockEvent get_OnStartDock()
    {
      return base.get_OnStartDock();
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnStartDock(TStartDockEvent Value)
    {
      base.set_OnStartDock(Value);
    }
    public new event TStartDockEvent OnStartDock
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        base.OnStartDock += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        base.OnStartDock -= value;
      }
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new TStartDragEvent get_OnStartDrag()
    {
      return base.get_OnStartDrag();
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnStartDrag(TStartDragEvent Value)
    {
      base.set_OnStartDrag(Value);
    }
    public new event TStartDragEvent OnStartDrag
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        base.OnStartDrag += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        base.OnStartDrag -= value;
      }
    }
    /// <summary>
    /// Marked ComVisible(false), which hides it from COM, and CLSCompliant(false). The class
    /// derives from MetaTCustomMemo so that it can be used wherever the parent metaclass is
    /// expected.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    public new class MetaTMemo : TCustomMemo.MetaTCustomMemo
    {
      /// <summary>
      /// Created by the static field initializer, which C# runs before the body of the static
      /// constructor below. The field is public and not readonly, so other code can replace the
      /// shared instance.
      /// </summary>
      public static MetaTMemo Instance = new MetaTMemo();
      /// <summary>
      /// Records TMemo as the type this metaclass stands for and links FClassParent to the parent
      /// metaclass's singleton. Reading MetaTCustomMemo.Instance first initializes that type, so
      /// parent metaclasses exist before this link is stored.
      /// </summary>
      public MetaTMemo()
      {
        FInstanceTypeHandle = typeof(TMemo).TypeHandle;
        FClassParent = TCustomMemo.MetaTCustomMemo.Instance;
      }
      /// <summary>
      /// Order on first use of MetaTMemo: Instance is built, then TMemo's class constructor is
      /// forced, and that in turn forces Unit's class constructor.
      /// </summary>
      static MetaTMemo()
      {
        RuntimeHelpers.RunClassConstructor(typeof(TMemo).TypeHandle);
      }
      /// <summary>
      /// Overrides the base metaclass's factory to build a TMemo for AOwner. Code that holds this
      /// object as a MetaTCustomMemo therefore gets a TMemo, returned as object, that it must cast
      /// before use.
      /// </summary>
      public override object __n44d8890f883820620ec58307(Component AOwner)
      {
        return new TMemo(AOwner);
      }
    }
  }
}
