/*
 * Defines a form class on top of TCustomForm that adds five MDI window commands and re-declares a
 * long run of base members with `new`, so they are public on TForm and carry designer attributes.
 * Each MDI command first checks that the form style is fsMDIForm and that the client window handle
 * is non-zero, and then sends a numbered message to that client window. All other members forward
 * straight to the base: plain properties, get_/set_/stored_ method triplets, and event add/remove
 * pairs. The On* accessors and the event add/remove bodies are marked Synchronized, so they lock
 * the form instance. The static constructor runs the Unit class constructor first, and the nested
 * MetaTForm singleton links this type into a metaclass chain and builds instances through two
 * factory overrides.
 */
#nullable disable
#pragma warning disable 626, 105

namespace Elrevia.Vcl.Forms
{
  /// <summary>
  /// TForm declares no fields of its own, and every piece of state it reads (FFormStyle, FTileMode,
  /// the client handle) comes from TCustomForm. Because the re-declared members use `new` and do
  /// not override, code that holds a TCustomForm reference calls the base members directly. Since
  /// each TForm member only forwards, both paths reach the same stored values.
  /// </summary>
  public class TForm : Elrevia.Vcl.Forms.TCustomForm
  {
    /// <summary>
    /// Sends message 552 to the MDI client window with both message parameters zero, and discards
    /// the SendMessage result, so the caller cannot tell whether the client window acted on it.
    /// </summary>
    public void ArrangeIcons()
    {
      // The guard reads the FFormStyle field directly, not the FormStyle property. A ClientHandle
      // of 0 is the null window handle, so on a form that is not an MDI parent, or before its
      // client window exists, the method returns without sending anything.
      if (this.FFormStyle != Elrevia.Vcl.Forms.TFormStyle.fsMDIForm || this.ClientHandle == 0U)
        return;
      // The handle is passed as the unsigned value returned by ClientHandle. Both trailing
      // arguments are 0, so only the message number sets this call apart from Cascade and Next.
      Elrevia.Vcl.Windows.Unit.SendMessage(this.ClientHandle, 552U, 0, 0);
    }

    /// <summary>
    /// Uses the same two-part guard as ArrangeIcons and sends message 551 with both parameters
    /// zero. Calling it on a non-MDI form is a silent no-op, not an error.
    /// </summary>
    public void Cascade()
    {
      if (this.FFormStyle != Elrevia.Vcl.Forms.TFormStyle.fsMDIForm || this.ClientHandle == 0U)
        return;
      Elrevia.Vcl.Windows.Unit.SendMessage(this.ClientHandle, 551U, 0, 0);
    }

    /// <summary>
    /// Next and Previous send the same message number, 548, with the same zero third argument. They
    /// differ only in the last argument, 0 here and 1 in Previous, so the receiving window must
    /// tell the direction from that value alone.
    /// </summary>
    public void Next()
    {
      // This guard is the same as ArrangeIcons: the style must be fsMDIForm, read from the
      // FFormStyle field, and the client handle must be non-zero.
      if (this.FFormStyle != Elrevia.Vcl.Forms.TFormStyle.fsMDIForm || this.ClientHandle == 0U)
        return;
      Elrevia.Vcl.Windows.Unit.SendMessage(this.ClientHandle, 548U, 0, 0);
    }

    /// <summary>
    /// Unlike the other four commands, this guard reads the FormStyle property rather than the
    /// FFormStyle field. Whatever that property returns decides whether the message is sent.
    /// </summary>
    public void Previous()
    {
      if (this.FormStyle != Elrevia.Vcl.Forms.TFormStyle.fsMDIForm || this.ClientHandle == 0U)
        return;
      // The final argument 1 is the only difference from Next, which passes 0 here. Swapping it
      // would make Previous behave exactly like Next.
      Elrevia.Vcl.Windows.Unit.SendMessage(this.ClientHandle, 548U, 0, 1);
    }

    /// <summary>
    /// Tile is the only command whose message carries a computed parameter. The wParam comes from a
    /// lookup keyed by the current tile mode, not from a constant.
    /// </summary>
    public void Tile()
    {
      if (this.FFormStyle != Elrevia.Vcl.Forms.TFormStyle.fsMDIForm || this.ClientHandle == 0U)
        return;
      // FTileMode is narrowed to a byte and then widened to int to index Unit.TileParams, and the
      // entry found there, cast to int, becomes the third SendMessage argument. For example, if
      // FTileMode has ordinal 1, TileParams[1] is sent. The static constructor forces the Unit
      // class constructor to run before TForm is used, so TileParams has been initialized by the
      // time this lookup runs.
      Elrevia.Vcl.Windows.Unit.SendMessage(this.ClientHandle, 550U, (int) Elrevia.Vcl.Forms.Unit.TileParams[(int) (byte) this.FTileMode], 0);
    }

    /// <summary>
    /// Browsable(false) keeps this property out of the designer's property list.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public Elrevia.Vcl.Forms.TForm ActiveMDIChild
    {
      // The `as` cast returns null in two cases: when the base reports no active child, and when
      // the active child is a TCustomForm that does not derive from TForm. Callers must null-check
      // the result either way.
      get => base.ActiveMDIChild as Elrevia.Vcl.Forms.TForm;
    }

    /// <summary>
    /// The MDI commands test this value against 0 before sending any message.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public uint ClientHandle
    {
      // The HWND attribute on the return value marks the uint as a window handle. The getter only
      // reads the base value and never creates the window, so a 0 result stays 0 until the base
      // creates it.
      [return: Elrevia.Vcl.Windows.HWND]
      get => base.ClientHandle;
    }

    /// <summary>
    /// This property is hidden from the property grid by Browsable(false). Getter and setter pass
    /// the IDockManager reference through unchanged, including null.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public new Elrevia.Vcl.Controls.IDockManager DockManager
    {
      get => base.DockManager;
      set => base.DockManager = value;
    }

    /// <summary>
    /// This count is read-only and forwards to the base. Pair it with the MDIChildren indexer below
    /// when walking the children.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public int MDIChildCount => base.MDIChildCount;

    /// <summary>
    /// IndexerName makes the indexer's metadata name MDIChildren instead of the default Item, so
    /// other .NET languages reach it by that name.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("MDIChildren")]
    [System.ComponentModel.Browsable(false)]
    public new Elrevia.Vcl.Forms.TForm this[int I] => base[I] as Elrevia.Vcl.Forms.TForm;

    /// <summary>
    /// Tile reads the FTileMode field, not this property, so a value set here affects tiling only
    /// through whatever the base setter stores.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public new Elrevia.Vcl.Forms.TTileMode TileMode
    {
      get => base.TileMode;
      set => base.TileMode = value;
    }

    /// <summary>
    /// Browsable(true) lists Action in the designer. The TBasicAction reference is passed to the
    /// base as-is.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public new Elrevia.Vcl.Classes.TBasicAction Action
    {
      get => base.Action;
      set => base.Action = value;
    }

    /// <summary>
    /// ActiveControl is exposed as a SpecialName get_/set_ method pair rather than a C# property.
    /// Code calls these methods directly, and both forward to base.ActiveControl.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new Elrevia.Vcl.Controls.TWinControl get_ActiveControl()
    {
      return base.ActiveControl;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_ActiveControl(Elrevia.Vcl.Controls.TWinControl Control)
    {
      base.ActiveControl = Control;
    }

    /// <summary>
    /// Like the other stored_ methods for non-event members, this one only returns the base
    /// predicate's result and takes no lock.
    /// </summary>
    public new bool stored_ActiveControl() => base.stored_ActiveControl();

    /// <summary>
    /// From here on, members marked Browsable(true) are re-declared as real C# properties, while
    /// the rest use SpecialName get_/set_/stored_ method triplets. Both shapes store their values
    /// only in the base.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short) 0)]
    public new Elrevia.Vcl.Controls.TAlign Align
    {
      get => base.Align;
      set => base.Align = value;
    }

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short) 0)]
    public new bool AlphaBlend
    {
      get => base.AlphaBlend;
      // The In attribute on the setter parameter only affects interop marshaling. An ordinary
      // managed assignment passes the bool straight to the base.
      [param: System.Runtime.InteropServices.In] set => base.AlphaBlend = value;
    }

    /// <summary>
    /// The byte type alone limits AlphaBlendValue to 0 through 255, so this setter cannot receive
    /// an out-of-range value. Any further checks are the base setter's.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short) 255)]
    public new byte AlphaBlendValue
    {
      get => base.AlphaBlendValue;
      [param: System.Runtime.InteropServices.In] set => base.AlphaBlendValue = value;
    }

    /// <summary>
    /// Anchors follows the triplet pattern: get_, set_, and a stored_ predicate, all forwarding to
    /// the base with no added logic.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new Elrevia.Vcl.Controls.TAnchors get_Anchors() => base.Anchors;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_Anchors(Elrevia.Vcl.Controls.TAnchors Value) => base.Anchors = Value;

    public new bool stored_Anchors() => base.stored_Anchors();

    /// <summary>
    /// AutoScroll is a get_/set_/stored_ triplet of the same kind. Setting it here is the same as
    /// setting base.AutoScroll.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new bool get_AutoScroll() => base.AutoScroll;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_AutoScroll(bool Value) => base.AutoScroll = Value;

    public new bool stored_AutoScroll() => base.stored_AutoScroll();

    /// <summary>
    /// AutoSize is a plain property with getter and setter forwarding. No stored_ predicate is
    /// declared for it in this class.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short) 0)]
    public new bool AutoSize
    {
      get => base.AutoSize;
      set => base.AutoSize = value;
    }

    /// <summary>
    /// BiDiMode uses the triplet form. ParentBiDiMode further down is a separate plain property and
    /// is not coupled to it here.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new Elrevia.Vcl.Classes.TBiDiMode get_BiDiMode() => base.BiDiMode;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_BiDiMode(Elrevia.Vcl.Classes.TBiDiMode Value) => base.BiDiMode = Value;

    public new bool stored_BiDiMode() => base.stored_BiDiMode();

    /// <summary>
    /// BorderIcons is a triplet. The setter uses a block body but does the same single forwarding
    /// assignment as the expression-bodied setters.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new Elrevia.Vcl.Forms.TBorderIcons get_BorderIcons() => base.BorderIcons;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_BorderIcons(Elrevia.Vcl.Forms.TBorderIcons Value)
    {
      base.BorderIcons = Value;
    }

    public new bool stored_BorderIcons() => base.stored_BorderIcons();

    /// <summary>
    /// BorderStyle here takes TFormBorderStyle. The constructor parameter further down is a
    /// different type, TBorderStyle, and goes to a base constructor instead.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new Elrevia.Vcl.Forms.TFormBorderStyle get_BorderStyle() => base.BorderStyle;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_BorderStyle(Elrevia.Vcl.Forms.TFormBorderStyle Value)
    {
      base.BorderStyle = Value;
    }

    public new bool stored_BorderStyle() => base.stored_BorderStyle();

    /// <summary>
    /// BorderWidth passes its TBorderWidth value straight through, and the base does any range
    /// handling.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue(0)]
    public new Elrevia.Vcl.Controls.TBorderWidth BorderWidth
    {
      get => base.BorderWidth;
      set => base.BorderWidth = value;
    }

    /// <summary>
    /// The TCaption attribute marks the returned string with the caption type. The string passes
    /// through unchanged, including null or empty.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    [return: Elrevia.Vcl.Controls.TCaption]
    public new string get_Caption() => base.Caption;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_Caption([System.Runtime.InteropServices.In] [Elrevia.Vcl.Controls.TCaption] string Value)
    {
      base.Caption = Value;
    }

    public new bool stored_Caption() => base.stored_Caption();

    /// <summary>
    /// ClientHeight and ClientWidth below each form a triplet. Their values are forwarded without
    /// any link to Height or Width in this class.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new int get_ClientHeight() => base.ClientHeight;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_ClientHeight(int Value) => base.ClientHeight = Value;

    public new bool stored_ClientHeight() => base.stored_ClientHeight();

    [System.Runtime.CompilerServices.SpecialName]
    public new int get_ClientWidth() => base.ClientWidth;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_ClientWidth(int Value) => base.ClientWidth = Value;

    public new bool stored_ClientWidth() => base.stored_ClientWidth();

    /// <summary>
    /// Color is a triplet over TColor. TransparentColorValue further down uses the same TColor type
    /// but a separate base property.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new Elrevia.Vcl.Graphics.TColor get_Color() => base.Color;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_Color(Elrevia.Vcl.Graphics.TColor Value) => base.Color = Value;

    public new bool stored_Color() => base.stored_Color();

    /// <summary>
    /// TransparentColor and TransparentColorValue are two independent plain properties here.
    /// Setting one does not touch the other in this class.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short) 0)]
    public new bool TransparentColor
    {
      get => base.TransparentColor;
      [param: System.Runtime.InteropServices.In] set => base.TransparentColor = value;
    }

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue(0)]
    public new Elrevia.Vcl.Graphics.TColor TransparentColorValue
    {
      get => base.TransparentColorValue;
      [param: System.Runtime.InteropServices.In] set => base.TransparentColorValue = value;
    }

    /// <summary>
    /// Constraints hands the TSizeConstraints object reference to the base setter. Whether the base
    /// keeps that object or copies its values is decided there.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public new Elrevia.Vcl.Controls.TSizeConstraints Constraints
    {
      get => base.Constraints;
      [param: System.Runtime.InteropServices.In] set => base.Constraints = value;
    }

    /// <summary>
    /// Ctl3D is another forwarding triplet with no added behaviour.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new bool get_Ctl3D() => base.Ctl3D;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_Ctl3D(bool Value) => base.Ctl3D = Value;

    public new bool stored_Ctl3D() => base.stored_Ctl3D();

    /// <summary>
    /// UseDockManager, DockSite, DragKind and DragMode are plain forwarding properties. Their
    /// values interact only in the base, for example with the DockManager property above.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short) 0)]
    public new bool UseDockManager
    {
      get => base.UseDockManager;
      set => base.UseDockManager = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public new Elrevia.Vcl.Forms.TDefaultMonitor get_DefaultMonitor() => base.DefaultMonitor;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_DefaultMonitor(Elrevia.Vcl.Forms.TDefaultMonitor Value)
    {
      base.DefaultMonitor = Value;
    }

    public new bool stored_DefaultMonitor() => base.stored_DefaultMonitor();

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short) 0)]
    public new bool DockSite
    {
      get => base.DockSite;
      set => base.DockSite = value;
    }

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short) 0)]
    public new Elrevia.Vcl.Controls.TDragKind DragKind
    {
      get => base.DragKind;
      set => base.DragKind = value;
    }

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short) 0)]
    public new Elrevia.Vcl.Controls.TDragMode DragMode
    {
      get => base.DragMode;
      set => base.DragMode = value;
    }

    /// <summary>
    /// Enabled is a forwarding triplet. Disabling through this method is the same as setting
    /// base.Enabled.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new bool get_Enabled() => base.Enabled;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_Enabled(bool Value) => base.Enabled = Value;

    public new bool stored_Enabled() => base.stored_Enabled();

    /// <summary>
    /// ParentFont is a plain property, while Font below is a triplet. The two are not linked in
    /// this class.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short) 0)]
    public new bool ParentFont
    {
      get => base.ParentFont;
      set => base.ParentFont = value;
    }

    /// <summary>
    /// The TFont reference passes through unchanged, and any copying or ownership is decided by the
    /// base setter.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new Elrevia.Vcl.Graphics.TFont get_Font() => base.Font;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_Font(Elrevia.Vcl.Graphics.TFont Value) => base.Font = Value;

    public new bool stored_Font() => base.stored_Font();

    /// <summary>
    /// FormStyle decides whether the MDI commands above do anything. ArrangeIcons, Cascade, Next
    /// and Tile check the FFormStyle field, while Previous checks this property.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new Elrevia.Vcl.Forms.TFormStyle get_FormStyle() => base.FormStyle;

    /// <summary>
    /// Changing the style only forwards to the base setter. Whether a client window, and so a
    /// non-zero ClientHandle, follows is up to the base.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new void set_FormStyle(Elrevia.Vcl.Forms.TFormStyle Value) => base.FormStyle = Value;

    public new bool stored_FormStyle() => base.stored_FormStyle();

    /// <summary>
    /// Height is a forwarding triplet, like Width further down.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new int get_Height() => base.Height;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_Height(int Value) => base.Height = Value;

    public new bool stored_Height() => base.stored_Height();

    /// <summary>
    /// HelpFile is a plain string property. Null or empty values are passed to the base unchanged.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public new string HelpFile
    {
      get => base.HelpFile;
      set => base.HelpFile = value;
    }

    /// <summary>
    /// HorzScrollBar and VertScrollBar each form a triplet that hands a TControlScrollBar reference
    /// straight to the base.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new Elrevia.Vcl.Forms.TControlScrollBar get_HorzScrollBar() => base.HorzScrollBar;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_HorzScrollBar(Elrevia.Vcl.Forms.TControlScrollBar Value)
    {
      base.HorzScrollBar = Value;
    }

    public new bool stored_HorzScrollBar() => base.stored_HorzScrollBar();

    /// <summary>
    /// Icon is a triplet over TIcon, and the object reference is forwarded as-is.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new Elrevia.Vcl.Graphics.TIcon get_Icon() => base.Icon;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_Icon(Elrevia.Vcl.Graphics.TIcon Value) => base.Icon = Value;

    public new bool stored_Icon() => base.stored_Icon();

    /// <summary>
    /// KeyPreview is a bool triplet forwarding to the base.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new bool get_KeyPreview() => base.KeyPreview;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_KeyPreview(bool Value) => base.KeyPreview = Value;

    public new bool stored_KeyPreview() => base.stored_KeyPreview();

    /// <summary>
    /// Menu takes a TMainMenu, and ObjectMenuItem below takes a TMenuItem. Each is a separate
    /// triplet.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new Elrevia.Vcl.Menus.TMainMenu get_Menu() => base.Menu;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_Menu(Elrevia.Vcl.Menus.TMainMenu Value) => base.Menu = Value;

    public new bool stored_Menu() => base.stored_Menu();

    [System.Runtime.CompilerServices.SpecialName]
    public new Elrevia.Vcl.Menus.TMenuItem get_ObjectMenuItem() => base.ObjectMenuItem;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_ObjectMenuItem(Elrevia.Vcl.Menus.TMenuItem Value)
    {
      base.ObjectMenuItem = Value;
    }

    public new bool stored_ObjectMenuItem() => base.stored_ObjectMenuItem();

    /// <summary>
    /// ParentBiDiMode is a plain property with a DefaultValue attribute. It forwards without
    /// reading or writing BiDiMode.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short) -1)]
    public new bool ParentBiDiMode
    {
      get => base.ParentBiDiMode;
      set => base.ParentBiDiMode = value;
    }

    /// <summary>
    /// PixelsPerInch is an int triplet. Any scaling that follows from it happens in the base, not
    /// here.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new int get_PixelsPerInch() => base.PixelsPerInch;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_PixelsPerInch(int Value) => base.PixelsPerInch = Value;

    public new bool stored_PixelsPerInch() => base.stored_PixelsPerInch();

    /// <summary>
    /// PopupMenu is a triplet, while PopupMode and PopupParent below are plain properties.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new Elrevia.Vcl.Menus.TPopupMenu get_PopupMenu() => base.PopupMenu;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_PopupMenu(Elrevia.Vcl.Menus.TPopupMenu Value) => base.PopupMenu = Value;

    public new bool stored_PopupMenu() => base.stored_PopupMenu();

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short) 0)]
    public new Elrevia.Vcl.Forms.TPopupMode PopupMode
    {
      get => base.PopupMode;
      set => base.PopupMode = value;
    }

    /// <summary>
    /// PopupParent is typed TCustomForm, so any form derived from TCustomForm can be assigned, not
    /// only a TForm.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public new Elrevia.Vcl.Forms.TCustomForm PopupParent
    {
      get => base.PopupParent;
      set => base.PopupParent = value;
    }

    /// <summary>
    /// Position, PrintScale and Scaled each follow the get_/set_/stored_ triplet pattern with pure
    /// forwarding.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new Elrevia.Vcl.Forms.TPosition get_Position() => base.Position;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_Position(Elrevia.Vcl.Forms.TPosition Value) => base.Position = Value;

    public new bool stored_Position() => base.stored_Position();

    [System.Runtime.CompilerServices.SpecialName]
    public new Elrevia.Vcl.Forms.TPrintScale get_PrintScale() => base.PrintScale;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_PrintScale(Elrevia.Vcl.Forms.TPrintScale Value)
    {
      base.PrintScale = Value;
    }

    public new bool stored_PrintScale() => base.stored_PrintScale();

    [System.Runtime.CompilerServices.SpecialName]
    public new bool get_Scaled() => base.Scaled;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_Scaled(bool Value) => base.Scaled = Value;

    public new bool stored_Scaled() => base.stored_Scaled();

    /// <summary>
    /// ScreenSnap is a plain bool property, and SnapBuffer below holds the related int value.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short) 0)]
    public new bool ScreenSnap
    {
      get => base.ScreenSnap;
      set => base.ScreenSnap = value;
    }

    /// <summary>
    /// ShowHint is a bool triplet forwarding to the base.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new bool get_ShowHint() => base.ShowHint;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_ShowHint(bool Value) => base.ShowHint = Value;

    public new bool stored_ShowHint() => base.stored_ShowHint();

    /// <summary>
    /// The DefaultValue of 10 is the int the designer treats as SnapBuffer's default. The stored
    /// value itself lives in the base.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue(10)]
    public new int SnapBuffer
    {
      get => base.SnapBuffer;
      set => base.SnapBuffer = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public new Elrevia.Vcl.Forms.TControlScrollBar get_VertScrollBar() => base.VertScrollBar;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_VertScrollBar(Elrevia.Vcl.Forms.TControlScrollBar Value)
    {
      base.VertScrollBar = Value;
    }

    public new bool stored_VertScrollBar() => base.stored_VertScrollBar();

    /// <summary>
    /// Visible is a triplet. Setting it through set_Visible is the same as assigning base.Visible.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new bool get_Visible() => base.Visible;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_Visible(bool Value) => base.Visible = Value;

    public new bool stored_Visible() => base.stored_Visible();

    [System.Runtime.CompilerServices.SpecialName]
    public new int get_Width() => base.Width;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_Width(int Value) => base.Width = Value;

    public new bool stored_Width() => base.stored_Width();

    /// <summary>
    /// WindowState is a triplet over TWindowState, forwarded without change.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new Elrevia.Vcl.Forms.TWindowState get_WindowState() => base.WindowState;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_WindowState(Elrevia.Vcl.Forms.TWindowState Value)
    {
      base.WindowState = Value;
    }

    public new bool stored_WindowState() => base.stored_WindowState();

    /// <summary>
    /// WindowMenu takes a TMenuItem reference and forwards it. This class does not connect it to
    /// the MDI commands above.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public new Elrevia.Vcl.Menus.TMenuItem get_WindowMenu() => base.WindowMenu;

    [System.Runtime.CompilerServices.SpecialName]
    public new void set_WindowMenu(Elrevia.Vcl.Menus.TMenuItem Value) => base.WindowMenu = Value;

    public new bool stored_WindowMenu() => base.stored_WindowMenu();

    /// <summary>
    /// MethodImplOptions.Synchronized makes each call hold the monitor on this form instance. Two
    /// threads calling any Synchronized accessor on the same form run one at a time.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Classes.TNotifyEvent get_OnActivate() => base.get_OnActivate();

    /// <summary>
    /// The setter replaces the stored handler through base.set_OnActivate instead of adding to it.
    /// Passing null hands null to the base.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnActivate(Elrevia.Vcl.Classes.TNotifyEvent Value)
    {
      base.set_OnActivate(Value);
    }

    /// <summary>
    /// Unlike the stored_ predicates for plain properties, the stored_ predicates for events are
    /// also Synchronized.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new bool stored_OnActivate() => base.stored_OnActivate();

    /// <summary>
    /// The add and remove bodies forward to the base event. A handler attached through TForm and
    /// one attached through a TCustomForm reference therefore land in the same base storage.
    /// </summary>
    public new event Elrevia.Vcl.Classes.TNotifyEvent OnActivate
    {
      // The monitor is reentrant on one thread, so if the base accessor also locks this instance,
      // the same thread re-enters instead of deadlocking.
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnActivate += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnActivate -= value;
      }
    }

    /// <summary>
    /// OnAlignInsertBefore has get_ and set_ methods and an event, but no stored_ predicate in this
    /// class. Any stored_OnAlignInsertBefore a caller reaches is inherited from the base unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Controls.TAlignInsertBeforeEvent get_OnAlignInsertBefore()
    {
      return base.get_OnAlignInsertBefore();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnAlignInsertBefore(Elrevia.Vcl.Controls.TAlignInsertBeforeEvent Value)
    {
      base.set_OnAlignInsertBefore(Value);
    }

    /// <summary>
    /// Adding or removing a TAlignInsertBeforeEvent handler takes the instance lock, then forwards
    /// to the base event.
    /// </summary>
    public new event Elrevia.Vcl.Controls.TAlignInsertBeforeEvent OnAlignInsertBefore
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnAlignInsertBefore += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnAlignInsertBefore -= value;
      }
    }

    /// <summary>
    /// OnAlignPosition, like OnAlignInsertBefore, has no stored_ predicate declared here.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Controls.TAlignPositionEvent get_OnAlignPosition()
    {
      return base.get_OnAlignPosition();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnAlignPosition(Elrevia.Vcl.Controls.TAlignPositionEvent Value)
    {
      base.set_OnAlignPosition(Value);
    }

    /// <summary>
    /// The OnAlignPosition event forwards add and remove to the base under the instance lock.
    /// </summary>
    public new event Elrevia.Vcl.Controls.TAlignPositionEvent OnAlignPosition
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnAlignPosition += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnAlignPosition -= value;
      }
    }

    /// <summary>
    /// OnCanResize has the full set: a get_ method, a set_ method, a stored_ predicate and an
    /// event, each Synchronized.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Controls.TCanResizeEvent get_OnCanResize() => base.get_OnCanResize();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnCanResize(Elrevia.Vcl.Controls.TCanResizeEvent Value)
    {
      base.set_OnCanResize(Value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new bool stored_OnCanResize() => base.stored_OnCanResize();

    /// <summary>
    /// Handlers for OnCanResize are added and removed through the base event, so the base decides
    /// how multiple handlers combine.
    /// </summary>
    public new event Elrevia.Vcl.Controls.TCanResizeEvent OnCanResize
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnCanResize += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnCanResize -= value;
      }
    }

    /// <summary>
    /// OnClick follows the full pattern with expression-bodied get_ and set_ methods.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Classes.TNotifyEvent get_OnClick() => base.get_OnClick();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnClick(Elrevia.Vcl.Classes.TNotifyEvent Value) => base.set_OnClick(Value);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new bool stored_OnClick() => base.stored_OnClick();

    public new event Elrevia.Vcl.Classes.TNotifyEvent OnClick
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnClick += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnClick -= value;
      }
    }

    /// <summary>
    /// OnClose uses the TCloseEvent delegate type. Its accessors, like the others, only forward
    /// under the instance lock.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Forms.TCloseEvent get_OnClose() => base.get_OnClose();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnClose(Elrevia.Vcl.Forms.TCloseEvent Value) => base.set_OnClose(Value);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new bool stored_OnClose() => base.stored_OnClose();

    public new event Elrevia.Vcl.Forms.TCloseEvent OnClose
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnClose += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnClose -= value;
      }
    }

    /// <summary>
    /// OnCloseQuery has get_, set_ and stored_ methods and an event, all taking the instance lock
    /// before forwarding.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Forms.TCloseQueryEvent get_OnCloseQuery() => base.get_OnCloseQuery();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnCloseQuery(Elrevia.Vcl.Forms.TCloseQueryEvent Value)
    {
      base.set_OnCloseQuery(Value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new bool stored_OnCloseQuery() => base.stored_OnCloseQuery();

    public new event Elrevia.Vcl.Forms.TCloseQueryEvent OnCloseQuery
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnCloseQuery += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnCloseQuery -= value;
      }
    }

    /// <summary>
    /// OnConstrainedResize has no stored_ predicate in this class.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Controls.TConstrainedResizeEvent get_OnConstrainedResize()
    {
      return base.get_OnConstrainedResize();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnConstrainedResize(Elrevia.Vcl.Controls.TConstrainedResizeEvent Value)
    {
      base.set_OnConstrainedResize(Value);
    }

    public new event Elrevia.Vcl.Controls.TConstrainedResizeEvent OnConstrainedResize
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnConstrainedResize += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnConstrainedResize -= value;
      }
    }

    /// <summary>
    /// OnContextPopup also lacks a stored_ predicate here, so only its getter, setter and event are
    /// re-declared.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Controls.TContextPopupEvent get_OnContextPopup()
    {
      return base.get_OnContextPopup();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnContextPopup(Elrevia.Vcl.Controls.TContextPopupEvent Value)
    {
      base.set_OnContextPopup(Value);
    }

    public new event Elrevia.Vcl.Controls.TContextPopupEvent OnContextPopup
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnContextPopup += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnContextPopup -= value;
      }
    }

    /// <summary>
    /// OnCreate is a TNotifyEvent with the full Synchronized set. The handler passes through
    /// unchanged, and whether it runs depends on when the base fires it.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Classes.TNotifyEvent get_OnCreate() => base.get_OnCreate();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnCreate(Elrevia.Vcl.Classes.TNotifyEvent Value) => base.set_OnCreate(Value);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new bool stored_OnCreate() => base.stored_OnCreate();

    public new event Elrevia.Vcl.Classes.TNotifyEvent OnCreate
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnCreate += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnCreate -= value;
      }
    }

    /// <summary>
    /// OnDblClick follows the full pattern, and its set_ method uses a block body with the same
    /// single forwarding call.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Classes.TNotifyEvent get_OnDblClick() => base.get_OnDblClick();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnDblClick(Elrevia.Vcl.Classes.TNotifyEvent Value)
    {
      base.set_OnDblClick(Value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new bool stored_OnDblClick() => base.stored_OnDblClick();

    public new event Elrevia.Vcl.Classes.TNotifyEvent OnDblClick
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnDblClick += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnDblClick -= value;
      }
    }

    /// <summary>
    /// OnDestroy forwards like the others. Any code reading it from another thread during teardown
    /// still waits on the same instance lock.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Classes.TNotifyEvent get_OnDestroy() => base.get_OnDestroy();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnDestroy(Elrevia.Vcl.Classes.TNotifyEvent Value) => base.set_OnDestroy(Value);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new bool stored_OnDestroy() => base.stored_OnDestroy();

    public new event Elrevia.Vcl.Classes.TNotifyEvent OnDestroy
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnDestroy += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnDestroy -= value;
      }
    }

    /// <summary>
    /// OnDeactivate mirrors OnActivate: a TNotifyEvent with get_, set_ and stored_ methods and an
    /// event.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Classes.TNotifyEvent get_OnDeactivate() => base.get_OnDeactivate();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnDeactivate(Elrevia.Vcl.Classes.TNotifyEvent Value)
    {
      base.set_OnDeactivate(Value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new bool stored_OnDeactivate() => base.stored_OnDeactivate();

    public new event Elrevia.Vcl.Classes.TNotifyEvent OnDeactivate
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnDeactivate += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnDeactivate -= value;
      }
    }

    /// <summary>
    /// OnDockDrop and OnDockOver below have no stored_ predicates declared in this class.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Controls.TDockDropEvent get_OnDockDrop() => base.get_OnDockDrop();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnDockDrop(Elrevia.Vcl.Controls.TDockDropEvent Value)
    {
      base.set_OnDockDrop(Value);
    }

    public new event Elrevia.Vcl.Controls.TDockDropEvent OnDockDrop
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnDockDrop += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnDockDrop -= value;
      }
    }

    /// <summary>
    /// The OnDockOver getter and setter forward under the instance lock.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Controls.TDockOverEvent get_OnDockOver() => base.get_OnDockOver();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnDockOver(Elrevia.Vcl.Controls.TDockOverEvent Value)
    {
      base.set_OnDockOver(Value);
    }

    public new event Elrevia.Vcl.Controls.TDockOverEvent OnDockOver
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnDockOver += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnDockOver -= value;
      }
    }

    /// <summary>
    /// OnDragDrop and OnDragOver, unlike the dock events above, each declare a stored_ predicate.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Controls.TDragDropEvent get_OnDragDrop() => base.get_OnDragDrop();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnDragDrop(Elrevia.Vcl.Controls.TDragDropEvent Value)
    {
      base.set_OnDragDrop(Value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new bool stored_OnDragDrop() => base.stored_OnDragDrop();

    public new event Elrevia.Vcl.Controls.TDragDropEvent OnDragDrop
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnDragDrop += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnDragDrop -= value;
      }
    }

    /// <summary>
    /// OnDragOver uses TDragOverEvent and follows the same Synchronized forwarding.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Controls.TDragOverEvent get_OnDragOver() => base.get_OnDragOver();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnDragOver(Elrevia.Vcl.Controls.TDragOverEvent Value)
    {
      base.set_OnDragOver(Value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new bool stored_OnDragOver() => base.stored_OnDragOver();

    public new event Elrevia.Vcl.Controls.TDragOverEvent OnDragOver
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnDragOver += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnDragOver -= value;
      }
    }

    /// <summary>
    /// OnEndDock is typed TEndDragEvent, not a dock-specific delegate type, and it has no stored_
    /// predicate here.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Controls.TEndDragEvent get_OnEndDock() => base.get_OnEndDock();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnEndDock(Elrevia.Vcl.Controls.TEndDragEvent Value)
    {
      base.set_OnEndDock(Value);
    }

    public new event Elrevia.Vcl.Controls.TEndDragEvent OnEndDock
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnEndDock += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnEndDock -= value;
      }
    }

    /// <summary>
    /// OnGetSiteInfo has get_ and set_ methods and an event but no stored_ predicate in this class.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Controls.TGetSiteInfoEvent get_OnGetSiteInfo()
    {
      return base.get_OnGetSiteInfo();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnGetSiteInfo(Elrevia.Vcl.Controls.TGetSiteInfoEvent Value)
    {
      base.set_OnGetSiteInfo(Value);
    }

    public new event Elrevia.Vcl.Controls.TGetSiteInfoEvent OnGetSiteInfo
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnGetSiteInfo += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnGetSiteInfo -= value;
      }
    }

    /// <summary>
    /// OnHide is a TNotifyEvent with the full Synchronized set.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Classes.TNotifyEvent get_OnHide() => base.get_OnHide();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnHide(Elrevia.Vcl.Classes.TNotifyEvent Value) => base.set_OnHide(Value);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new bool stored_OnHide() => base.stored_OnHide();

    public new event Elrevia.Vcl.Classes.TNotifyEvent OnHide
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnHide += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnHide -= value;
      }
    }

    /// <summary>
    /// OnHelp uses THelpEvent and has no stored_ predicate declared here.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Forms.THelpEvent get_OnHelp() => base.get_OnHelp();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnHelp(Elrevia.Vcl.Forms.THelpEvent Value) => base.set_OnHelp(Value);

    public new event Elrevia.Vcl.Forms.THelpEvent OnHelp
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnHelp += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnHelp -= value;
      }
    }

    /// <summary>
    /// OnKeyDown and OnKeyUp share the TKeyEvent delegate type but are stored through separate base
    /// accessors.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Controls.TKeyEvent get_OnKeyDown() => base.get_OnKeyDown();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnKeyDown(Elrevia.Vcl.Controls.TKeyEvent Value) => base.set_OnKeyDown(Value);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new bool stored_OnKeyDown() => base.stored_OnKeyDown();

    public new event Elrevia.Vcl.Controls.TKeyEvent OnKeyDown
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnKeyDown += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnKeyDown -= value;
      }
    }

    /// <summary>
    /// OnKeyPress uses TKeyPressEvent, a different delegate type from OnKeyDown and OnKeyUp.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Controls.TKeyPressEvent get_OnKeyPress() => base.get_OnKeyPress();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnKeyPress(Elrevia.Vcl.Controls.TKeyPressEvent Value)
    {
      base.set_OnKeyPress(Value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new bool stored_OnKeyPress() => base.stored_OnKeyPress();

    public new event Elrevia.Vcl.Controls.TKeyPressEvent OnKeyPress
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnKeyPress += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnKeyPress -= value;
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Controls.TKeyEvent get_OnKeyUp() => base.get_OnKeyUp();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnKeyUp(Elrevia.Vcl.Controls.TKeyEvent Value) => base.set_OnKeyUp(Value);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new bool stored_OnKeyUp() => base.stored_OnKeyUp();

    public new event Elrevia.Vcl.Controls.TKeyEvent OnKeyUp
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnKeyUp += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnKeyUp -= value;
      }
    }

    /// <summary>
    /// OnMouseDown and OnMouseUp share TMouseEvent, while OnMouseMove uses TMouseMoveEvent. Each
    /// declares a stored_ predicate.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Controls.TMouseEvent get_OnMouseDown() => base.get_OnMouseDown();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnMouseDown(Elrevia.Vcl.Controls.TMouseEvent Value)
    {
      base.set_OnMouseDown(Value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new bool stored_OnMouseDown() => base.stored_OnMouseDown();

    public new event Elrevia.Vcl.Controls.TMouseEvent OnMouseDown
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnMouseDown += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnMouseDown -= value;
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Controls.TMouseMoveEvent get_OnMouseMove() => base.get_OnMouseMove();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnMouseMove(Elrevia.Vcl.Controls.TMouseMoveEvent Value)
    {
      base.set_OnMouseMove(Value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new bool stored_OnMouseMove() => base.stored_OnMouseMove();

    public new event Elrevia.Vcl.Controls.TMouseMoveEvent OnMouseMove
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnMouseMove += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnMouseMove -= value;
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Controls.TMouseEvent get_OnMouseUp() => base.get_OnMouseUp();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnMouseUp(Elrevia.Vcl.Controls.TMouseEvent Value) => base.set_OnMouseUp(Value);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new bool stored_OnMouseUp() => base.stored_OnMouseUp();

    public new event Elrevia.Vcl.Controls.TMouseEvent OnMouseUp
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnMouseUp += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnMouseUp -= value;
      }
    }

    /// <summary>
    /// OnMouseWheel has no stored_ predicate here, and neither do the wheel-down and wheel-up
    /// events below.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Controls.TMouseWheelEvent get_OnMouseWheel() => base.get_OnMouseWheel();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnMouseWheel(Elrevia.Vcl.Controls.TMouseWheelEvent Value)
    {
      base.set_OnMouseWheel(Value);
    }

    public new event Elrevia.Vcl.Controls.TMouseWheelEvent OnMouseWheel
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnMouseWheel += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnMouseWheel -= value;
      }
    }

    /// <summary>
    /// OnMouseWheelDown and OnMouseWheelUp share TMouseWheelUpDownEvent but forward to separate
    /// base members.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Controls.TMouseWheelUpDownEvent get_OnMouseWheelDown()
    {
      return base.get_OnMouseWheelDown();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnMouseWheelDown(Elrevia.Vcl.Controls.TMouseWheelUpDownEvent Value)
    {
      base.set_OnMouseWheelDown(Value);
    }

    public new event Elrevia.Vcl.Controls.TMouseWheelUpDownEvent OnMouseWheelDown
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnMouseWheelDown += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnMouseWheelDown -= value;
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Controls.TMouseWheelUpDownEvent get_OnMouseWheelUp()
    {
      return base.get_OnMouseWheelUp();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnMouseWheelUp(Elrevia.Vcl.Controls.TMouseWheelUpDownEvent Value)
    {
      base.set_OnMouseWheelUp(Value);
    }

    public new event Elrevia.Vcl.Controls.TMouseWheelUpDownEvent OnMouseWheelUp
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnMouseWheelUp += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnMouseWheelUp -= value;
      }
    }

    /// <summary>
    /// OnPaint follows the full pattern. The Synchronized getter means a read from another thread
    /// during painting waits for any accessor already holding the lock.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Classes.TNotifyEvent get_OnPaint() => base.get_OnPaint();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnPaint(Elrevia.Vcl.Classes.TNotifyEvent Value) => base.set_OnPaint(Value);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new bool stored_OnPaint() => base.stored_OnPaint();

    public new event Elrevia.Vcl.Classes.TNotifyEvent OnPaint
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnPaint += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnPaint -= value;
      }
    }

    /// <summary>
    /// OnResize is a TNotifyEvent with get_, set_ and stored_ methods and an event.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Classes.TNotifyEvent get_OnResize() => base.get_OnResize();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnResize(Elrevia.Vcl.Classes.TNotifyEvent Value) => base.set_OnResize(Value);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new bool stored_OnResize() => base.stored_OnResize();

    public new event Elrevia.Vcl.Classes.TNotifyEvent OnResize
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnResize += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnResize -= value;
      }
    }

    /// <summary>
    /// OnShortCut uses TShortCutEvent and has no stored_ predicate in this class.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Forms.TShortCutEvent get_OnShortCut() => base.get_OnShortCut();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnShortCut(Elrevia.Vcl.Forms.TShortCutEvent Value) => base.set_OnShortCut(Value);

    public new event Elrevia.Vcl.Forms.TShortCutEvent OnShortCut
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnShortCut += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnShortCut -= value;
      }
    }

    /// <summary>
    /// OnShow follows the full pattern with all members Synchronized.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Classes.TNotifyEvent get_OnShow() => base.get_OnShow();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnShow(Elrevia.Vcl.Classes.TNotifyEvent Value) => base.set_OnShow(Value);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new bool stored_OnShow() => base.stored_OnShow();

    public new event Elrevia.Vcl.Classes.TNotifyEvent OnShow
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnShow += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnShow -= value;
      }
    }

    /// <summary>
    /// OnStartDock and OnUnDock below have get_ and set_ methods and events but no stored_
    /// predicates here.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Controls.TStartDockEvent get_OnStartDock() => base.get_OnStartDock();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnStartDock(Elrevia.Vcl.Controls.TStartDockEvent Value)
    {
      base.set_OnStartDock(Value);
    }

    public new event Elrevia.Vcl.Controls.TStartDockEvent OnStartDock
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnStartDock += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnStartDock -= value;
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new Elrevia.Vcl.Controls.TUnDockEvent get_OnUnDock() => base.get_OnUnDock();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnUnDock(Elrevia.Vcl.Controls.TUnDockEvent Value) => base.set_OnUnDock(Value);

    public new event Elrevia.Vcl.Controls.TUnDockEvent OnUnDock
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add
      {
        base.OnUnDock += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove
      {
        base.OnUnDock -= value;
      }
    }

    /// <summary>
    /// Forces the Unit class constructor to run before TForm is first used, so Unit data such as
    /// TileParams, which Tile indexes, is initialized first. RunClassConstructor does nothing if
    /// that constructor has already run.
    /// </summary>
    static TForm() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (Elrevia.Vcl.Forms.Unit).TypeHandle);

    /// <summary>
    /// The single-owner constructor forwards to the base. MetaTForm's first factory method uses
    /// this path.
    /// </summary>
    public TForm(System.ComponentModel.Component AOwner)
      : base(AOwner)
    {
    }

    /// <summary>
    /// The three-argument constructor forwards Dummy and the TBorderStyle value to the base. The
    /// DefaultParameterValue attributes give 0 and the enum's default for callers that omit them,
    /// and MetaTForm.CreateNew uses this path.
    /// </summary>
    public TForm(
      System.ComponentModel.Component AOwner,
      [System.Runtime.InteropServices.DefaultParameterValue(0)] int Dummy,
      [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.DefaultParameterValue(default (TBorderStyle))] TBorderStyle a)
      : base(AOwner, Dummy, a)
    {
    }

    /// <summary>
    /// MetaTForm is marked ComVisible(false) and CLSCompliant(false), so it is excluded from COM
    /// exposure and from the compliance checks.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.CLSCompliant(false)]
    public class MetaTForm : Elrevia.Vcl.Forms.TCustomForm.MetaTCustomForm
    {
      /// <summary>
      /// Holds the one metaclass object for TForm. The static constructor assigns it, and other
      /// metaclasses can reach it the way this one reaches the parent's Instance.
      /// </summary>
      public static Elrevia.Vcl.Forms.TForm.MetaTForm Instance;

      public MetaTForm()
      {
        // Records TForm's runtime type handle, so this metaclass identifies which concrete type it
        // stands for.
        this.FInstanceTypeHandle = typeof (Elrevia.Vcl.Forms.TForm).TypeHandle;
        // Links to the TCustomForm metaclass singleton. This forms a parent chain running from
        // TForm's metaclass upward, read through FClassParent.
        this.FClassParent = Elrevia.Vcl.Forms.TCustomForm.MetaTCustomForm.Instance;
      }

      /// <summary>
      /// The order matters here: Instance is assigned first, and only then is TForm's class
      /// constructor run. As a result, TForm's static setup, including the Unit constructor, has
      /// run by the time the static constructor returns.
      /// </summary>
      static MetaTForm()
      {
        Elrevia.Vcl.Forms.TForm.MetaTForm.Instance = new Elrevia.Vcl.Forms.TForm.MetaTForm();
        // If TForm's class constructor already ran, for example because a TForm was created
        // earlier, this call does nothing.
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (Elrevia.Vcl.Forms.TForm).TypeHandle);
      }

      /// <summary>
      /// Builds a new TForm through the single-owner constructor and returns it as object, so
      /// callers must cast it back to TForm.
      /// </summary>
      public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
      {
        return (object) new Elrevia.Vcl.Forms.TForm(AOwner);
      }

      /// <summary>
      /// Builds a TForm through the three-argument constructor, forwarding Dummy and the
      /// TBorderStyle value unchanged. The defaults declared here match those on the TForm
      /// constructor.
      /// </summary>
      public override object CreateNew(
        System.ComponentModel.Component AOwner,
        [System.Runtime.InteropServices.DefaultParameterValue(0)] int Dummy,
        [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.DefaultParameterValue(default (TBorderStyle))] TBorderStyle a)
      {
        return (object) new Elrevia.Vcl.Forms.TForm(AOwner, Dummy, a);
      }
    }
  }
}
