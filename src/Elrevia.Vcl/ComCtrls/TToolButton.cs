/*
 * Implements one button hosted by a toolbar. Each property setter stores its value in an F-field.
 * When the button belongs to a toolbar (FToolBar), the setter passes the change on, either through
 * Perform messages addressed by the button's Index or by asking the toolbar to refresh, update,
 * recreate, resize or reposition its buttons. Index is the button's position in the toolbar's
 * FButtons list, so every such call depends on that list being current. Most toolbar calls are
 * skipped at design time, while loading or while FUpdateCount is nonzero. An assigned action or
 * menu item can feed Down, ImageIndex, caption and menus into the button.
 */
namespace Elrevia.Vcl.ComCtrls {
  public class TToolButton : Elrevia.Vcl.Controls.TGraphicControl {
    static TToolButton() {
      // Running Unit's class constructor here makes sure Unit's static tables, including
      // ButtonStates and TBtnDownMessage, are initialised before any instance method indexes into
      // them.
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }
    [System.CLSCompliantAttribute(false)]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class MetaClass : Elrevia.Vcl.Controls.TGraphicControl.MetaTGraphicControl {
      /// <summary>
      /// Set once by the static constructor below; it is null until that constructor has run.
      /// </summary>
      public static TToolButton.MetaClass Instance;
      
      public MetaClass() : base() {
        this.FInstanceTypeHandle = typeof (Elrevia.Vcl.ComCtrls.TToolButton).TypeHandle;
        // Parent link for class-hierarchy walks. It reads the TGraphicControl metaclass's Instance
        // at the moment this constructor runs.
        this.FClassParent = Elrevia.Vcl.Controls.TGraphicControl.MetaTGraphicControl.Instance;
      }
      
      static MetaClass() {
        // The instance is created before TToolButton's own class constructor is forced, and that
        // constructor in turn forces Unit's, so all three are initialised together.
        TToolButton.MetaClass.Instance = new TToolButton.MetaClass();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (Elrevia.Vcl.ComCtrls.TToolButton).TypeHandle);
      }
      
      /// <summary>
      /// Override of the base factory. It builds a TToolButton with AOwner as owner and returns it
      /// typed as object, so callers must cast the result.
      /// </summary>
      public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) {
        Elrevia.Vcl.ComCtrls.TToolButton result;
        result = new TToolButton(AOwner);
        return result;
      }
    }
    
    /// <summary>
    /// Stored and read only through the AllowAllUp property in this class; nothing shown here acts
    /// on it.
    /// </summary>
    internal bool FAllowAllUp;
    internal bool FAutoSize;
    internal bool FDown;
    internal bool FGrouped;
    /// <summary>
    /// The constructor sets this to -1, and ActionChange treats -1 as "not yet set" when
    /// CheckDefaults is true.
    /// </summary>
    internal int FImageIndex;
    internal bool FIndeterminate;
    internal bool FMarked;
    /// <summary>
    /// Registered for free notification in SetMenuItem, so Notification clears it when the item is
    /// destroyed.
    /// </summary>
    internal Elrevia.Vcl.Menus.TMenuItem FMenuItem;
    /// <summary>
    /// Registered for free notification in SetDropdownMenu and cleared by Notification on opRemove.
    /// </summary>
    internal Elrevia.Vcl.Menus.TPopupMenu FDropdownMenu;
    internal bool FEnableDropdown;
    internal bool FWrap;
    internal Elrevia.Vcl.ComCtrls.TToolButtonStyle FStyle;
    /// <summary>
    /// Nesting depth maintained by BeginUpdate and EndUpdate. SetBounds skips all toolbar
    /// synchronisation while it is nonzero.
    /// </summary>
    internal int FUpdateCount;
    /// <summary>
    /// Null while the button is not on a toolbar. Every method that talks to the toolbar checks it
    /// first, so a detached button only keeps its fields.
    /// </summary>
    protected internal TToolBar FToolBar;
    /// <summary>
    /// Packs the button's flags into one byte by OR-ing entries of Unit.ButtonStates. Entry 6 is
    /// never used, and the bits are read back by the literal masks in SetButtonState.
    /// </summary>
    internal byte GetButtonState() {
      byte result;
      result = 0;
      // A pressed check-style button contributes entry 0; any other pressed style contributes
      // entry 1.
      if (this.FDown) {
        if (this.Style == Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsCheck) {
          result = (byte) ((int) result | (int) Unit.ButtonStates[0]);
        }
        else {
          result = (byte) ((int) result | (int) Unit.ButtonStates[1]);
        }
      }
      // The enabled bit is set even for a disabled button when EnableDropdown is on, but only if
      // the toolbar is absent or itself enabled.
      if ((this.Enabled || this.FEnableDropdown) && (this.FToolBar == null || this.FToolBar.Enabled)) {
        result = (byte) ((int) result | (int) Unit.ButtonStates[2]);
      }
      // Hidden buttons are flagged only at run time, so at design time an invisible button still
      // reports as shown.
      if (!this.Visible && (Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csDesigning) == 0) {
        result = (byte) ((int) result | (int) Unit.ButtonStates[3]);
      }
      // EnableDropdown also raises the indeterminate entry, so a dropdown-enabled button reports
      // that bit even when FIndeterminate is false.
      if (this.FIndeterminate || this.FEnableDropdown) {
        result = (byte) ((int) result | (int) Unit.ButtonStates[4]);
      }
      if (this.FWrap) {
        result = (byte) ((int) result | (int) Unit.ButtonStates[5]);
      }
      if (this.FMarked) {
        result = (byte) ((int) result | (int) Unit.ButtonStates[7]);
      }
      return result;
    }
    /// <summary>
    /// Returns the position of this button in the toolbar's FButtons list, or -1 when detached. The
    /// position changes as buttons are reordered, so callers re-read Index rather than caching it.
    /// </summary>
    internal int GetIndex() {
      int result;
      if (this.FToolBar != null) {
        result = this.FToolBar.FButtons.IndexOf(this);
      }
      else {
        result = -1;
      }
      return result;
    }
    /// <summary>
    /// The Down value is left out of streaming when the action link supplies Checked, because the
    /// action will restore it. Without an action link it is always stored.
    /// </summary>
    internal bool IsCheckedStored() {
      bool result;
      // The cast assumes ActionLink is a TToolButtonActionLink, which GetActionLinkClass
      // guarantees for links this class creates.
      if (this.ActionLink != null && (this.ActionLink as TToolButtonActionLink).IsCheckedLinked()) {
        result = false;
      }
      else {
        result = true;
      }
      return result;
    }
    /// <summary>
    /// Same rule as IsCheckedStored: ImageIndex is not streamed when the action link provides it.
    /// </summary>
    internal bool IsImageIndexStored() {
      bool result;
      if (this.ActionLink != null && (this.ActionLink as TToolButtonActionLink).IsImageIndexLinked()) {
        result = false;
      }
      else {
        result = true;
      }
      return result;
    }
    /// <summary>
    /// Width is streamed only for separator-through-divider styles. The range test relies on the
    /// enum order keeping tbsSeparator and tbsDivider at the ends of that span, and other styles
    /// take their width from the toolbar.
    /// </summary>
    internal bool IsWidthStored() {
      Elrevia.Vcl.ComCtrls.TToolButtonStyle LToolButtonStyle;
      LToolButtonStyle = this.Style;
      return LToolButtonStyle >= Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsSeparator && LToolButtonStyle <= Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsDivider;
    }
    /// <summary>
    /// Decodes a packed state byte into the fields. Example: State 5 gives 5&amp;3=1, so FDown is
    /// true; 5&amp;4=4, so Enabled is true; 5&amp;8=0, so Visible is true at run time; and
    /// FIndeterminate is false because FDown is already true.
    /// </summary>
    internal void SetButtonState(byte State) {
      // Either of the two low bits counts as pressed, matching the two "down" entries
      // GetButtonState chooses between.
      this.FDown = ((int) State & 3) != 0;
      this.Enabled = ((int) State & 4) != 0;
      // Visibility is not taken from the state at design time, consistent with GetButtonState
      // never reporting design-time buttons as hidden.
      if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csDesigning) == 0) {
        this.Visible = ((int) State & 8) == 0;
      }
      // A pressed button is never marked indeterminate, even if bit 16 is set; SetIndeterminate
      // keeps the same rule in the other direction.
      this.FIndeterminate = !this.FDown && ((int) State & 16) != 0;
      this.FWrap = ((int) State & 32) != 0;
      this.FMarked = ((int) State & 128) != 0;
    }
    /// <summary>
    /// Only an actual change does anything. The field is updated before messaging so that
    /// UpdateButtonStates, called afterwards, reads the new value.
    /// </summary>
    internal void SetDown(bool Value) {
      if (Value != this.FDown) {
        this.FDown = Value;
        if (this.FToolBar != null) {
          // The message id is chosen from TBtnDownMessage: index 1 for check-style buttons and 0
          // for the rest. The pressed flag travels in the low word of the third argument.
          this.FToolBar.Perform((uint) Unit.TBtnDownMessage[this.Style == Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsCheck ? 1 : 0], this.Index, Elrevia.Vcl.Windows.Unit.MakeLong((ushort) (Value ? 1 : 0), 0));
          this.FToolBar.UpdateButtonStates();
        }
      }
    }
    /// <summary>
    /// Registers for free notification only on the new menu, so Notification can null the reference
    /// if that menu is destroyed. Assigning the same menu again does nothing.
    /// </summary>
    internal void SetDropdownMenu(Elrevia.Vcl.Menus.TPopupMenu Value) {
      if (!System.Object.Equals(Value, this.FDropdownMenu)) {
        this.FDropdownMenu = Value;
        if (Value != null) {
          Value.FreeNotification(this);
        }
      }
    }
    /// <summary>
    /// When the button is disabled, this sends message 1025 to the toolbar with 1 while
    /// EnableDropdown is on and 0 when it is turned off. CMEnabledChanged stops sending that
    /// message while EnableDropdown is set, so the two never fight over it.
    /// </summary>
    internal void SetEnableDropdown(bool Value) {
      if (this.FEnableDropdown != Value) {
        this.FEnableDropdown = Value;
        // For an enabled button nothing is sent here. The next enabled change goes through
        // CMEnabledChanged instead.
        if (!this.Enabled && this.FToolBar != null) {
          if (this.FEnableDropdown) {
            this.FToolBar.Perform(1025, this.Index, 1);
          }
          else {
            this.FToolBar.Perform(1025, this.Index, 0);
          }
        }
      }
    }
    /// <summary>
    /// Only the field and the toolbar's copy of the button change; no message is sent.
    /// </summary>
    internal void SetGrouped(bool Value) {
      if (this.FGrouped != Value) {
        this.FGrouped = Value;
        this.UpdateControl();
      }
    }
    /// <summary>
    /// Refreshes the toolbar's entry, then sends message 1067 with the index so the toolbar picks
    /// up the new image.
    /// </summary>
    internal void SetImageIndex([Elrevia.Vcl.ImgList.TImageIndexAttribute()] int Value) {
      if (this.FImageIndex != Value) {
        this.FImageIndex = Value;
        if (this.FToolBar != null) {
          this.RefreshControl();
          this.FToolBar.Perform(1067, this.Index, Value);
          // Transparent or flat toolbars also get this control invalidated so it is repainted with
          // the new image.
          if (this.FToolBar.Transparent || this.FToolBar.Flat) {
            this.Invalidate();
          }
        }
      }
    }
    /// <summary>
    /// Turning indeterminate on first releases the button through SetDown, which also notifies the
    /// toolbar, keeping indeterminate and pressed mutually exclusive.
    /// </summary>
    internal void SetIndeterminate(bool Value) {
      if (this.FIndeterminate != Value) {
        if (Value) {
          this.SetDown(false);
        }
        this.FIndeterminate = Value;
        if (this.FToolBar != null) {
          // Message 1029 carries the new flag as 1 or 0 for this button's index.
          this.FToolBar.Perform(1029, this.Index, Value ? 1 : 0);
        }
      }
    }
    /// <summary>
    /// Message 1030 carries the marked flag as 1 or 0, in the same way as SetIndeterminate.
    /// </summary>
    internal void SetMarked(bool Value) {
      if (this.FMarked != Value) {
        this.FMarked = Value;
        if (this.FToolBar != null) {
          this.FToolBar.Perform(1030, this.Index, Value ? 1 : 0);
        }
      }
    }
    /// <summary>
    /// Copies the menu item's action, caption, checked, enabled, hint, image and visible values
    /// onto the button. Assigning null only clears the reference and leaves the copied values in
    /// place.
    /// </summary>
    internal void SetMenuItem(Elrevia.Vcl.Menus.TMenuItem Value) {
      Elrevia.Vcl.Menus.TMenuItem LMenuItem;
      if (Value != null) {
        // Re-assigning the current item skips the duplicate free-notification registration but
        // still re-copies all the values.
        if (!System.Object.Equals(this.FMenuItem, Value)) {
          Value.FreeNotification(this);
        }
        LMenuItem = Value;
        // Action is assigned first so that the explicit copies below are applied after any values
        // the action link pushes, and win over them.
        this.Action = LMenuItem.Action;
        this.Caption = LMenuItem.Caption;
        this.Down = LMenuItem.Checked;
        this.Enabled = LMenuItem.Enabled;
        this.Hint = LMenuItem.Hint;
        this.ImageIndex = LMenuItem.ImageIndex;
        this.Visible = LMenuItem.Visible;
      }
      this.FMenuItem = Value;
    }
    /// <summary>
    /// After the style changes, the toolbar is resynchronised unless the component is still loading
    /// or is not on a toolbar. The work chosen depends on ShowCaptions and on the new style.
    /// </summary>
    internal void SetStyle(Elrevia.Vcl.ComCtrls.TToolButtonStyle Value) {
      if (this.FStyle != Value) {
        this.FStyle = Value;
        this.Invalidate();
        if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csLoading) == 0 && this.FToolBar != null) {
          // With captions shown, zeroing the toolbar's cached button size before RecreateButtons
          // forces it to measure all buttons again.
          if (this.FToolBar.ShowCaptions) {
            this.FToolBar.FButtonWidth = 0;
            this.FToolBar.FButtonHeight = 0;
            this.FToolBar.RecreateButtons();
          }
          else {
            // Separators and dividers only need their entry refreshed, a dropdown style needs the
            // buttons rebuilt, and any other style just updates its entry. In every one of these
            // cases, sizes and positions from this index on are then recomputed.
            if (this.Style >= Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsSeparator && this.Style <= Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsDivider) {
              this.RefreshControl();
            }
            else if (this.Style == Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsDropDown) {
              this.FToolBar.RecreateButtons();
            }
            else {
              this.UpdateControl();
            }
            this.FToolBar.ResizeButtons();
            this.FToolBar.RepositionButtons(this.Index);
          }
          ((Elrevia.Vcl.Controls.TWinControl) this.FToolBar).AdjustSize();
        }
      }
    }
    /// <summary>
    /// A new wrap flag is pushed to the toolbar through RefreshControl; a detached button only
    /// stores it.
    /// </summary>
    internal void SetWrap(bool Value) {
      if (this.FWrap != Value) {
        this.FWrap = Value;
        if (this.FToolBar != null) {
          this.RefreshControl();
        }
      }
    }
    /// <summary>
    /// Dispatched by message number 45068. It reports the current enabled state to the toolbar via
    /// message 1025, unless EnableDropdown is managing that message (see SetEnableDropdown).
    /// </summary>
    [Elrevia.Delphi.System.MessageMethodAttribute(45068)]
    internal virtual void CMEnabledChanged(ref Elrevia.Vcl.Messages.TMessage Message) {
      if (this.FToolBar != null && !this.FEnableDropdown) {
        this.FToolBar.Perform(1025, this.Index, this.Enabled ? 1 : 0);
      }
    }
    /// <summary>
    /// Dispatched by message number 45066. Separators and dividers answer 0 unless the button docks
    /// by dragging; every other case answers 1.
    /// </summary>
    [Elrevia.Delphi.System.MessageMethodAttribute(45066)]
    internal virtual void CMHitTest(ref Elrevia.Vcl.Messages.TWMPosition Message) {
      Elrevia.Vcl.Messages.TWMPosition LMessage;
      LMessage = Message;
      if (this.Style >= Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsSeparator && this.Style <= Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsDivider && this.DragKind != Elrevia.Vcl.Controls.TDragKind.dkDock) {
        LMessage.Result = 0;
      }
      else {
        LMessage.Result = 1;
      }
    }
    /// <summary>
    /// Dispatched by message number 45074. The message is boxed for DefaultHandler and unboxed
    /// afterwards so the base handling runs before the toolbar entry is updated.
    /// </summary>
    [Elrevia.Delphi.System.MessageMethodAttribute(45074)]
    internal virtual void CMTextChanged(ref Elrevia.Vcl.Messages.TMessage Message) {
      object LMessage = Message;
      this.DefaultHandler(ref LMessage);
      Message = LMessage as Elrevia.Vcl.Messages.TMessage;
      this.UpdateControl();
      // When captions are shown, new text can change the button size, so the cached size is zeroed
      // and the buttons are rebuilt. This is skipped while loading.
      if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csLoading) == 0 && this.FToolBar != null && this.FToolBar.ShowCaptions) {
        this.FToolBar.FButtonWidth = 0;
        this.FToolBar.FButtonHeight = 0;
        this.FToolBar.RecreateButtons();
      }
    }
    /// <summary>
    /// Dispatched by message number 45067. Outside design time, it looks up the native button
    /// record and re-sends its hidden flag, then resizes and repositions the toolbar.
    /// </summary>
    [Elrevia.Delphi.System.MessageMethodAttribute(45067)]
    internal virtual void CMVisibleChanged(ref Elrevia.Vcl.Messages.TMessage Message) {
      TToolBar LTL;
      int LRes;
      object LButtonData;
      Elrevia.Vcl.CommCtrl._TBBUTTON LTBBUTTON = default (Elrevia.Vcl.CommCtrl._TBBUTTON);
      if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csDesigning) == 0 && this.FToolBar != null) {
        LTL = this.FToolBar;
        LButtonData = LTBBUTTON;
        // Message 1047 fills LTBBUTTON for this index. The record is boxed for the ref parameter
        // and copied back afterwards.
        LRes = LTL.Perform(1047, this.Index, ref LButtonData);
        LTBBUTTON = (Elrevia.Vcl.CommCtrl._TBBUTTON) LButtonData;
        // Only when the lookup succeeds is message 1028 sent, keyed by the record's idCommand,
        // with 1 in the low word meaning hidden.
        if (LRes != 0) {
          LTL.Perform(1028, LTBBUTTON.idCommand, Elrevia.Vcl.Windows.Unit.MakeLong((ushort) (!this.Visible ? 1 : 0), 0));
        }
        if (LTL.AutoSize) {
          ((Elrevia.Vcl.Controls.TWinControl) LTL).AdjustSize();
        }
        this.UpdateControl();
        // Repositioning starts at this button's index, because earlier buttons are unaffected by
        // its visibility.
        this.FToolBar.RepositionButtons(this.Index);
      }
    }
    /// <summary>
    /// After the base copy, a TCustomAction supplies Down and ImageIndex, and a TControlAction also
    /// supplies the popup, dropdown menu and EnableDropdown. With CheckDefaults true, only
    /// properties still at their defaults are overwritten. For example, ImageIndex 3 stays 3, while
    /// -1 takes the action's value.
    /// </summary>
    protected internal override void ActionChange(object Sender, bool CheckDefaults) {
      Elrevia.Vcl.Controls.TControlAction LCA;
      base.ActionChange(Sender, CheckDefaults);
      if (Sender is Elrevia.Vcl.ActnList.TCustomAction) {
        Elrevia.Vcl.ActnList.TCustomAction LCustomAction;
        LCustomAction = (Elrevia.Vcl.ActnList.TCustomAction) Sender;
        if (!CheckDefaults || !this.Down) {
          this.Down = LCustomAction.Checked;
        }
        if (!CheckDefaults || this.ImageIndex == -1) {
          this.ImageIndex = LCustomAction.ImageIndex;
        }
      }
      // This check is separate from the TCustomAction check above, so an action that is both kinds
      // goes through both blocks.
      if (Sender is Elrevia.Vcl.Controls.TControlAction) {
        LCA = (Elrevia.Vcl.Controls.TControlAction) Sender;
        if (!CheckDefaults || this.PopupMenu == null) {
          this.PopupMenu = LCA.PopupMenu;
        }
        if (!CheckDefaults || this.DropdownMenu == null) {
          this.DropdownMenu = LCA.DropdownMenu;
        }
        if (!CheckDefaults || !this.EnableDropdown) {
          this.EnableDropdown = LCA.EnableDropdown;
        }
      }
    }
    /// <summary>
    /// Copies the button's Down into the action's Checked and its ImageIndex, after whatever the
    /// base class copies.
    /// </summary>
    protected internal override void AssignTo(System.MarshalByRefObject Dest) {
      Elrevia.Vcl.ActnList.TCustomAction LCA;
      base.AssignTo(Dest);
      if (Dest is Elrevia.Vcl.ActnList.TCustomAction) {
        LCA = (Elrevia.Vcl.ActnList.TCustomAction) Dest;
        LCA.Checked = this.Down;
        LCA.ImageIndex = this.ImageIndex;
      }
    }
    /// <summary>
    /// Calls must be paired with EndUpdate. EndUpdate only decrements the count and does not replay
    /// skipped layout work.
    /// </summary>
    protected internal virtual void BeginUpdate() {
      this.FUpdateCount++;
    }
    protected internal virtual void EndUpdate() {
      this.FUpdateCount--;
    }
    [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Vcl.Controls.TControlActionLinkClass))]
    protected internal override Elrevia.Vcl.Controls.TControlActionLink.MetaTControlActionLink GetActionLinkClass() {
      return Elrevia.Vcl.ComCtrls.TToolButtonActionLink.MetaTToolButtonActionLink.Instance;
    }
    protected internal override void MouseDown(Elrevia.Vcl.Controls.TMouseButton Button, Elrevia.Vcl.Classes.TShiftState Shift, int X, int Y) {
      // A left press on a dropdown-style button toggles Down, even when disabled if EnableDropdown
      // is on. This happens before the base method runs, so anything the base call reaches sees
      // the new value.
      if (this.Style == Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsDropDown && Button == Elrevia.Vcl.Controls.TMouseButton.mbLeft) {
        if (this.Enabled || this.EnableDropdown) {
          this.Down = !this.Down;
        }
      }
      base.MouseDown(Button, Shift, X, Y);
    }
    protected internal override void MouseMove(Elrevia.Vcl.Classes.TShiftState Shift, int X, int Y) {
      base.MouseMove(Shift, X, Y);
      // While the mouse is captured, Down follows whether the pointer is inside. With ClientWidth
      // 23, X = 22 counts as inside and X = 23 as outside, while Y is accepted up to ClientHeight
      // itself.
      if (this.Style == Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsDropDown && this.MouseCapture) {
        this.Down = X >= 0 && X < this.ClientWidth && Y >= 0 && Y <= this.ClientHeight;
      }
    }
    protected internal override void MouseUp(Elrevia.Vcl.Controls.TMouseButton Button, Elrevia.Vcl.Classes.TShiftState Shift, int X, int Y) {
      base.MouseUp(Button, Shift, X, Y);
      // Releasing the left button inside a dropdown-style button always ends with Down false. A
      // release outside leaves whatever MouseMove last set.
      if (Button == Elrevia.Vcl.Controls.TMouseButton.mbLeft && X >= 0 && X < this.ClientWidth && Y >= 0 && Y <= this.ClientHeight && this.Style == Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsDropDown) {
        this.Down = false;
      }
    }
    /// <summary>
    /// Clears references to a dropdown menu or menu item that is being removed, so the button never
    /// keeps a pointer to a destroyed component. A component matches at most one of the two.
    /// </summary>
    protected internal override void Notification(System.ComponentModel.Component AComponent, Elrevia.Vcl.Classes.TOperation Operation) {
      base.Notification(AComponent, Operation);
      if (Operation == Elrevia.Vcl.Classes.TOperation.opRemove) {
        if (System.Object.Equals(AComponent, this.DropdownMenu)) {
          this.DropdownMenu = null;
        }
        else if (System.Object.Equals(AComponent, this.MenuItem)) {
          this.MenuItem = null;
        }
      }
    }
    /// <summary>
    /// Draws extra decoration only when on a toolbar: a hand-drawn dropdown edge for one specific
    /// common-controls version, divider lines, and design-time outlines. All drawing goes directly
    /// onto the button's Canvas.
    /// </summary>
    protected internal override void Paint() {
      Elrevia.Vcl.Graphics.TCanvas LARW;
      Elrevia.Vcl.Graphics.TCanvas LC;
      Elrevia.Vcl.Graphics.TCanvas LC_1;
      Elrevia.Vcl.Types.TRect LR;
      Elrevia.Vcl.Themes.TThemedElementDetails LTD;
      Elrevia.Vcl.Types.TRect LR_1;
      if (this.FToolBar != null) {
        // The manual dropdown edge is drawn only for a non-flat toolbar with no menu currently
        // dropped, and only when GetComCtlVersion returns exactly 327760.
        if (this.Style == Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsDropDown && !this.FToolBar.Flat && !this.FToolBar.FMenuDropped && Unit.GetComCtlVersion() == 327760) {
          LC = this.Canvas;
          if (!this.Down) {
            // The edge occupies a 14-pixel strip at the right. With Width 23 it spans x 9 to 23
            // when up; when pressed it starts one pixel further right (x 10) and one pixel higher.
            LR = Elrevia.Vcl.Types.Unit.Rect(this.Width - 14, 1, this.Width, this.Height);
            Elrevia.Vcl.Windows.Unit.DrawEdge(LC.Handle, ref LR, 1, 14);
            LR.Top = 0;
            Elrevia.Vcl.Windows.Unit.DrawEdge(LC.Handle, ref LR, 6, 1);
          }
          else {
            LR = Elrevia.Vcl.Types.Unit.Rect(this.Width - 14 + 1, -1, this.Width, this.Height);
            Elrevia.Vcl.Windows.Unit.DrawEdge(LC.Handle, ref LR, 10, 14);
            Elrevia.Vcl.Windows.Unit.DrawEdge(LC.Handle, ref LR, 6, 1);
          }
        }
        if (this.Style == Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsDivider) {
          LC_1 = this.Canvas;
          // The divider rectangle starts one pixel left of the horizontal centre. With Width 23,
          // 23/2-1 gives 10.
          LR_1 = Elrevia.Vcl.Types.Unit.Rect(this.Width / 2 - 1, 0, this.Width, this.Height);
          // With themes enabled, the themed separator element is drawn; otherwise a plain edge is
          // drawn.
          if (Elrevia.Vcl.Themes.Unit.ThemeServices().ThemesEnabled) {
            LTD = Elrevia.Vcl.Themes.Unit.ThemeServices().GetElementDetails(Elrevia.Vcl.Themes.TThemedToolBar.ttbSeparatorNormal);
            Elrevia.Vcl.Themes.Unit.ThemeServices().DrawElement(LC_1.Handle, LTD, LR_1);
          }
          else {
            Elrevia.Vcl.Windows.Unit.DrawEdge(LC_1.Handle, ref LR_1, 6, 1);
          }
        }
        if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csDesigning) != 0) {
          // At design time, separators and dividers get a dotted XOR outline over the whole client
          // area so they can be seen and selected.
          if (this.Style >= Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsSeparator && this.Style <= Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsDivider) {
            LARW = this.Canvas;
            LARW.Pen.Style = Elrevia.Vcl.Graphics.TPenStyle.psDot;
            LARW.Pen.Mode = Elrevia.Vcl.Graphics.TPenMode.pmXor;
            LARW.Pen.Color = (Elrevia.Vcl.Graphics.TColor) 0x00FFD8CE;
            LARW.Brush.Style = Elrevia.Vcl.Graphics.TBrushStyle.bsClear;
            LARW.Rectangle(0, 0, this.ClientWidth, this.ClientHeight);
          }
          else if (this.FToolBar.Flat || Elrevia.Vcl.Themes.Unit.ThemeServices().ThemesEnabled) {
            if (!this.Down) {
              LR = Elrevia.Vcl.Types.Unit.Rect(0, 0, this.Width, this.Height);
              if (Elrevia.Vcl.Themes.Unit.ThemeServices().ThemesEnabled) {
                LTD = Elrevia.Vcl.Themes.Unit.ThemeServices().GetElementDetails(Elrevia.Vcl.Themes.TThemedToolBar.ttbButtonHot);
                Elrevia.Vcl.Themes.Unit.ThemeServices().DrawEdge(this.Canvas.Handle, LTD, LR, 4, 15);
              }
              else {
                Elrevia.Vcl.Windows.Unit.DrawEdge(this.Canvas.Handle, ref LR, 4, 15);
              }
            }
          }
        }
      }
    }
    /// <summary>
    /// Asks the toolbar to refresh this button's entry by its current index; does nothing when
    /// detached.
    /// </summary>
    protected internal virtual void RefreshControl() {
      if (this.FToolBar != null) {
        this.FToolBar.RefreshButton(this.Index);
      }
    }
    /// <summary>
    /// Compares with the AutoSize property (which reads FAutoSize), then updates the entry. With
    /// captions shown, the cached size is cleared and the buttons are rebuilt, except while
    /// loading.
    /// </summary>
    protected internal override void SetAutoSize(bool Value) {
      if (Value != this.AutoSize) {
        this.FAutoSize = Value;
        this.UpdateControl();
        if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csLoading) == 0 && this.FToolBar != null && this.FToolBar.ShowCaptions) {
          this.FToolBar.FButtonWidth = 0;
          this.FToolBar.FButtonHeight = 0;
          this.FToolBar.RecreateButtons();
        }
      }
    }
    /// <summary>
    /// Moves the button between toolbars: removes it from the old one, sets Parent, then inserts it
    /// into the new one. This method does not assign FToolBar itself.
    /// </summary>
    protected internal void SetToolBar(Elrevia.Vcl.ComCtrls.TToolBar AToolBar) {
      if (!System.Object.Equals(this.FToolBar, AToolBar)) {
        if (this.FToolBar != null) {
          this.FToolBar.RemoveButton(this);
        }
        this.Parent = AToolBar;
        if (AToolBar != null) {
          AToolBar.InsertButton(this);
        }
      }
    }
    protected internal virtual void UpdateControl() {
      if (this.FToolBar != null) {
        this.FToolBar.UpdateButton(this.Index);
      }
    }
    /// <summary>
    /// Only while loading into a TToolBar, the button takes the toolbar's ButtonHeight. It also
    /// takes the toolbar's ButtonWidth unless it is a separator or divider, which keeps its own
    /// streamed width.
    /// </summary>
    protected internal override void ValidateContainer(System.ComponentModel.Component AComponent) {
      int LButtonWidth;
      base.ValidateContainer(AComponent);
      if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csLoading) != 0) {
        if (AComponent is Elrevia.Vcl.ComCtrls.TToolBar) {
          if (this.Style >= Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsSeparator && this.Style <= Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsDivider) {
            LButtonWidth = this.Width;
          }
          else {
            LButtonWidth = (AComponent as TToolBar).ButtonWidth;
          }
          this.SetBounds(this.Left, this.Top, LButtonWidth, (AComponent as TToolBar).ButtonHeight);
        }
      }
    }
    /// <summary>
    /// With themes available, csCaptureMouse is left out of ControlStyle; otherwise it is included.
    /// Defaults are 23 by 22 pixels, ImageIndex -1 and the plain button style.
    /// </summary>
    public TToolButton(System.ComponentModel.Component AOwner) : base(AOwner) {
      if (Elrevia.Vcl.Themes.Unit.ThemeServices().ThemesAvailable) {
        ControlStyle = Elrevia.Vcl.Controls.TControlStyle.csClickEvents | Elrevia.Vcl.Controls.TControlStyle.csSetCaption;
      }
      else {
        ControlStyle = Elrevia.Vcl.Controls.TControlStyle.csCaptureMouse | Elrevia.Vcl.Controls.TControlStyle.csClickEvents | Elrevia.Vcl.Controls.TControlStyle.csSetCaption;
      }
      this.Width = 23;
      this.Height = 22;
      this.FImageIndex = -1;
      this.FStyle = Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsButton;
    }
    public string Caption {
      [return: Elrevia.Vcl.Controls.TCaption()]
      get {
        string result;
        result = base.Caption;
        return result;
      }
      [param: System.Runtime.InteropServices.InAttribute(), Elrevia.Vcl.Controls.TCaption()]
      set {
        base.Caption = value;
      }
    }
    /// <summary>
    /// Defers to the base rule for whether Caption is streamed.
    /// </summary>
    public bool stored_Caption() {
      bool result;
      result = base.stored_Caption();
      return result;
    }
    public bool Down {
      get {
        bool result;
        result = this.FDown;
        return result;
      }
      set {
        this.SetDown(value);
      }
    }
    /// <summary>
    /// Down is streamed unless the action link supplies Checked (see IsCheckedStored).
    /// </summary>
    public bool stored_Down() {
      bool result;
      result = this.IsCheckedStored();
      return result;
    }
    /// <summary>
    /// True only at run time, when there is an auto-popup dropdown menu or a menu item, the button
    /// is on a toolbar, and that toolbar's CheckMenuDropdown also returns true. The toolbar is
    /// asked last, so it is not called when the earlier checks fail.
    /// </summary>
    public virtual bool CheckMenuDropdown() {
      bool result;
      if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csDesigning) == 0 && (this.DropdownMenu != null && this.DropdownMenu.AutoPopup || this.MenuItem != null) && this.FToolBar != null && this.FToolBar.CheckMenuDropdown(this)) {
        result = true;
      }
      else {
        result = false;
      }
      return result;
    }
    protected internal override void Click() {
      base.Click();
    }
    /// <summary>
    /// Keeps toolbar layout in step with bounds changes. When a real change arrives on an attached
    /// button that is not updating or loading, the toolbar reorders the button, may adopt its new
    /// size as the shared button size at design time, and repositions buttons. In every other case
    /// the base method just applies the bounds.
    /// </summary>
    public override void SetBounds(int ALeft, int ATop, int AWidth, int AHeight) {
      int LIndex;
      bool LMoved;
      bool LNeedsUpdate;
      bool LWidthChanged;
      bool LHeightChanged;
      if ((ALeft != this.Left || ATop != this.Top || AWidth != this.Width || AHeight != this.Height) && this.FUpdateCount == 0 && (Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csLoading) == 0 && this.FToolBar != null) {
        LIndex = this.Index;
        // ReorderButton returns the index the button ends up at. For example, moving from 3 to 1
        // makes LMoved true, and LIndex becomes 1 so relayout starts at the first affected slot.
        LMoved = !(this.FToolBar.ReorderButton(LIndex, ALeft, ATop) == LIndex);
        if (LMoved) {
          LNeedsUpdate = false;
          if (this.Index < LIndex) {
            LIndex = this.Index;
          }
        }
        else {
          // When not moved, only a separator or divider whose width changes needs an update. That
          // case is also treated as moved so the layout is recomputed.
          LNeedsUpdate = this.Style >= Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsSeparator && this.Style <= Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsDivider && AWidth != this.Width;
          LMoved = LNeedsUpdate;
        }
        if (this.Style == Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsDropDown) {
          if (Unit.GetComCtlVersion() >= 262215 || !this.FToolBar.Flat) {
            // For dropdown buttons, the extra width beyond Width is subtracted before comparing
            // with the toolbar. For example, with ButtonWidth 23, Width 36 and AWidth 36, the
            // value becomes 23 and counts as unchanged.
            AWidth = this.FToolBar.ButtonWidth + AWidth - this.Width;
          }
        }
        // Separators and dividers never count as a width change, because their width is their own
        // and is not the toolbar's shared ButtonWidth.
        LWidthChanged = !(this.Style >= Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsSeparator && this.Style <= Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsDivider) && AWidth != this.FToolBar.ButtonWidth;
        LHeightChanged = !(AHeight == this.FToolBar.ButtonHeight);
        if (LNeedsUpdate) {
          // Only the separator-width case applies the bounds to this control directly. Other
          // changes reach the button through the toolbar's layout.
          base.SetBounds(ALeft, ATop, AWidth, AHeight);
        }
        // At design time, resizing one button sets the toolbar's ButtonWidth or ButtonHeight,
        // which applies to every button.
        if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csDesigning) != 0) {
          if (LWidthChanged) {
            this.FToolBar.ButtonWidth = AWidth;
          }
          if (LHeightChanged) {
            this.FToolBar.ButtonHeight = AHeight;
          }
        }
        // A pure move recomputes sizes and positions from index 0. Any size change repositions
        // only from LIndex.
        if (LMoved && !LWidthChanged && !LHeightChanged) {
          if (LNeedsUpdate) {
            if (this.Style >= Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsSeparator && this.Style <= Elrevia.Vcl.ComCtrls.TToolButtonStyle.tbsDivider) {
              this.FToolBar.RefreshButton(LIndex);
            }
            else {
              this.FToolBar.UpdateButton(LIndex);
            }
          }
          this.FToolBar.ResizeButtons();
          this.FToolBar.RepositionButtons(0);
        }
        else {
          this.FToolBar.RepositionButton(LIndex);
        }
      }
      else {
        // Reached when detached, loading, updating, or when nothing changed; the bounds are
        // applied without touching the toolbar.
        base.SetBounds(ALeft, ATop, AWidth, AHeight);
      }
    }
    [System.ComponentModel.Browsable(false)]
    public int Index {
      get {
        int result;
        result = this.GetIndex();
        return result;
      }
    }
    [System.ComponentModel.Browsable(true)]
    public Elrevia.Vcl.Classes.TBasicAction Action {
      get {
        Elrevia.Vcl.Classes.TBasicAction result;
        result = base.Action;
        return result;
      }
      set {
        base.Action = value;
      }
    }
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short) 0)]
    public bool AllowAllUp {
      get {
        bool result;
        result = this.FAllowAllUp;
        return result;
      }
      set {
        this.FAllowAllUp = value;
      }
    }
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short) 0)]
    public bool AutoSize {
      get {
        bool result;
        result = this.FAutoSize;
        return result;
      }
      set {
        this.SetAutoSize(value);
      }
    }
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short) -12)]
    public Elrevia.Vcl.Controls.TCursor DragCursor {
      get {
        Elrevia.Vcl.Controls.TCursor result;
        result = base.DragCursor;
        return result;
      }
      set {
        base.DragCursor = value;
      }
    }
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short) 0)]
    public Elrevia.Vcl.Controls.TDragKind DragKind {
      get {
        Elrevia.Vcl.Controls.TDragKind result;
        result = base.DragKind;
        return result;
      }
      set {
        base.DragKind = value;
      }
    }
    [System.ComponentModel.DefaultValue((short) 0)]
    [System.ComponentModel.Browsable(true)]
    public Elrevia.Vcl.Controls.TDragMode DragMode {
      get {
        Elrevia.Vcl.Controls.TDragMode result;
        result = base.DragMode;
        return result;
      }
      set {
        base.DragMode = value;
      }
    }
    [System.ComponentModel.Browsable(true)]
    public Elrevia.Vcl.Menus.TPopupMenu DropdownMenu {
      get {
        Elrevia.Vcl.Menus.TPopupMenu result;
        result = this.FDropdownMenu;
        return result;
      }
      set {
        this.SetDropdownMenu(value);
      }
    }
    /// <summary>
    /// Enabled is forwarded to the base control, whose change message reaches CMEnabledChanged and
    /// from there the toolbar.
    /// </summary>
    public bool Enabled {
      get {
        bool result;
        result = base.Enabled;
        return result;
      }
      set {
        base.Enabled = value;
      }
    }
    public bool stored_Enabled() {
      bool result;
      result = base.stored_Enabled();
      return result;
    }
    [System.ComponentModel.DefaultValue((short) 0)]
    [System.ComponentModel.Browsable(true)]
    public bool EnableDropdown {
      get {
        bool result;
        result = this.FEnableDropdown;
        return result;
      }
      set {
        this.SetEnableDropdown(value);
      }
    }
    [System.ComponentModel.DefaultValue((short) 0)]
    [System.ComponentModel.Browsable(true)]
    public bool Grouped {
      get {
        bool result;
        result = this.FGrouped;
        return result;
      }
      set {
        this.SetGrouped(value);
      }
    }
    public int Height {
      get {
        int result;
        result = base.Height;
        return result;
      }
      set {
        base.Height = value;
      }
    }
    /// <summary>
    /// Height is never streamed, because ValidateContainer takes it from the toolbar's ButtonHeight
    /// when loading.
    /// </summary>
    public bool stored_Height() {
      bool result;
      result = false;
      return result;
    }
    public int ImageIndex {
      [return: Elrevia.Vcl.ImgList.TImageIndexAttribute()]
      get {
        int result;
        result = this.FImageIndex;
        return result;
      }
      [param: Elrevia.Vcl.ImgList.TImageIndexAttribute()]
      set {
        this.SetImageIndex(value);
      }
    }
    /// <summary>
    /// ImageIndex is streamed unless the action link supplies it (see IsImageIndexStored).
    /// </summary>
    public bool stored_ImageIndex() {
      bool result;
      result = this.IsImageIndexStored();
      return result;
    }
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short) 0)]
    public bool Indeterminate {
      get {
        bool result;
        result = this.FIndeterminate;
        return result;
      }
      set {
        this.SetIndeterminate(value);
      }
    }
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short) 0)]
    public bool Marked {
      get {
        bool result;
        result = this.FMarked;
        return result;
      }
      set {
        this.SetMarked(value);
      }
    }
    [System.ComponentModel.Browsable(true)]
    public Elrevia.Vcl.Menus.TMenuItem MenuItem {
      get {
        Elrevia.Vcl.Menus.TMenuItem result;
        result = this.FMenuItem;
        return result;
      }
      set {
        this.SetMenuItem(value);
      }
    }
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short) -1)]
    public bool ParentShowHint {
      get {
        bool result;
        result = base.ParentShowHint;
        return result;
      }
      set {
        base.ParentShowHint = value;
      }
    }
    [System.ComponentModel.Browsable(true)]
    public Elrevia.Vcl.Menus.TPopupMenu PopupMenu {
      get {
        Elrevia.Vcl.Menus.TPopupMenu result;
        result = base.PopupMenu;
        return result;
      }
      set {
        base.PopupMenu = value;
      }
    }
    [System.ComponentModel.DefaultValue((short) 0)]
    [System.ComponentModel.Browsable(true)]
    public bool Wrap {
      get {
        bool result;
        result = this.FWrap;
        return result;
      }
      set {
        this.SetWrap(value);
      }
    }
    public bool ShowHint {
      get {
        bool result;
        result = base.ShowHint;
        return result;
      }
      set {
        base.ShowHint = value;
      }
    }
    public bool stored_ShowHint() {
      bool result;
      result = base.stored_ShowHint();
      return result;
    }
    [System.ComponentModel.DefaultValue((short) 0)]
    [System.ComponentModel.Browsable(true)]
    public Elrevia.Vcl.ComCtrls.TToolButtonStyle Style {
      get {
        Elrevia.Vcl.ComCtrls.TToolButtonStyle result;
        result = this.FStyle;
        return result;
      }
      set {
        this.SetStyle(value);
      }
    }
    /// <summary>
    /// Visible is forwarded to the base control; its change message is handled by CMVisibleChanged,
    /// which hides the native button only at run time.
    /// </summary>
    public bool Visible {
      get {
        bool result;
        result = base.Visible;
        return result;
      }
      set {
        base.Visible = value;
      }
    }
    public bool stored_Visible() {
      bool result;
      result = base.stored_Visible();
      return result;
    }
    public int Width {
      get {
        int result;
        result = base.Width;
        return result;
      }
      set {
        base.Width = value;
      }
    }
    /// <summary>
    /// Width is streamed only for separator and divider styles (see IsWidthStored).
    /// </summary>
    public bool stored_Width() {
      bool result;
      result = this.IsWidthStored();
      return result;
    }
    /// <summary>
    /// These accessors are marked Synchronized, so each call holds this instance's monitor while it
    /// forwards to the base event storage. The same pattern repeats for every event below.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Classes.TNotifyEvent get_OnClick() {
      Elrevia.Vcl.Classes.TNotifyEvent result;
      result = base.get_OnClick();
      return result;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnClick(Elrevia.Vcl.Classes.TNotifyEvent Value) {
      base.set_OnClick(Value);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public bool stored_OnClick() {
      bool result;
      result = base.stored_OnClick();
      return result;
    }
    /// <summary>
    /// Adding and removing handlers goes to the base event, so handlers attached here and through
    /// the base class share one list.
    /// </summary>
    public event Elrevia.Vcl.Classes.TNotifyEvent OnClick {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add {
        base.OnClick += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove {
        base.OnClick -= value;
      }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Controls.TContextPopupEvent get_OnContextPopup() {
      Elrevia.Vcl.Controls.TContextPopupEvent result;
      result = base.get_OnContextPopup();
      return result;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnContextPopup(Elrevia.Vcl.Controls.TContextPopupEvent Value) {
      base.set_OnContextPopup(Value);
    }
    public event Elrevia.Vcl.Controls.TContextPopupEvent OnContextPopup {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add {
        base.OnContextPopup += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove {
        base.OnContextPopup -= value;
      }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Controls.TDragDropEvent get_OnDragDrop() {
      Elrevia.Vcl.Controls.TDragDropEvent result;
      result = base.get_OnDragDrop();
      return result;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnDragDrop(Elrevia.Vcl.Controls.TDragDropEvent Value) {
      base.set_OnDragDrop(Value);
    }
    public event Elrevia.Vcl.Controls.TDragDropEvent OnDragDrop {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add {
        base.OnDragDrop += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove {
        base.OnDragDrop -= value;
      }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Controls.TDragOverEvent get_OnDragOver() {
      Elrevia.Vcl.Controls.TDragOverEvent result;
      result = base.get_OnDragOver();
      return result;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnDragOver(Elrevia.Vcl.Controls.TDragOverEvent Value) {
      base.set_OnDragOver(Value);
    }
    public event Elrevia.Vcl.Controls.TDragOverEvent OnDragOver {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add {
        base.OnDragOver += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove {
        base.OnDragOver -= value;
      }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Controls.TEndDragEvent get_OnEndDock() {
      Elrevia.Vcl.Controls.TEndDragEvent result;
      result = base.get_OnEndDock();
      return result;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnEndDock(Elrevia.Vcl.Controls.TEndDragEvent Value) {
      base.set_OnEndDock(Value);
    }
    public event Elrevia.Vcl.Controls.TEndDragEvent OnEndDock {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add {
        base.OnEndDock += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove {
        base.OnEndDock -= value;
      }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Controls.TEndDragEvent get_OnEndDrag() {
      Elrevia.Vcl.Controls.TEndDragEvent result;
      result = base.get_OnEndDrag();
      return result;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnEndDrag(Elrevia.Vcl.Controls.TEndDragEvent Value) {
      base.set_OnEndDrag(Value);
    }
    public event Elrevia.Vcl.Controls.TEndDragEvent OnEndDrag {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add {
        base.OnEndDrag += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove {
        base.OnEndDrag -= value;
      }
    }
    /// <summary>
    /// For dropdown-style buttons, MouseDown has already toggled Down when the base method runs.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Controls.TMouseEvent get_OnMouseDown() {
      Elrevia.Vcl.Controls.TMouseEvent result;
      result = base.get_OnMouseDown();
      return result;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnMouseDown(Elrevia.Vcl.Controls.TMouseEvent Value) {
      base.set_OnMouseDown(Value);
    }
    public event Elrevia.Vcl.Controls.TMouseEvent OnMouseDown {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add {
        base.OnMouseDown += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove {
        base.OnMouseDown -= value;
      }
    }
    /// <summary>
    /// During capture on a dropdown-style button, the MouseMove override updates Down after the
    /// base call, so code reached from the base call sees Down as it was before that update.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Controls.TMouseMoveEvent get_OnMouseMove() {
      Elrevia.Vcl.Controls.TMouseMoveEvent result;
      result = base.get_OnMouseMove();
      return result;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnMouseMove(Elrevia.Vcl.Controls.TMouseMoveEvent Value) {
      base.set_OnMouseMove(Value);
    }
    public event Elrevia.Vcl.Controls.TMouseMoveEvent OnMouseMove {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add {
        base.OnMouseMove += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove {
        base.OnMouseMove -= value;
      }
    }
    /// <summary>
    /// The MouseUp override clears Down for dropdown-style buttons only after the base call
    /// returns.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Controls.TMouseEvent get_OnMouseUp() {
      Elrevia.Vcl.Controls.TMouseEvent result;
      result = base.get_OnMouseUp();
      return result;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnMouseUp(Elrevia.Vcl.Controls.TMouseEvent Value) {
      base.set_OnMouseUp(Value);
    }
    public event Elrevia.Vcl.Controls.TMouseEvent OnMouseUp {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add {
        base.OnMouseUp += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove {
        base.OnMouseUp -= value;
      }
    }
    /// <summary>
    /// Docking applies to separators as well: CMHitTest answers 1 for them when DragKind is dkDock.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Controls.TStartDockEvent get_OnStartDock() {
      Elrevia.Vcl.Controls.TStartDockEvent result;
      result = base.get_OnStartDock();
      return result;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnStartDock(Elrevia.Vcl.Controls.TStartDockEvent Value) {
      base.set_OnStartDock(Value);
    }
    public event Elrevia.Vcl.Controls.TStartDockEvent OnStartDock {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add {
        base.OnStartDock += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove {
        base.OnStartDock -= value;
      }
    }
    /// <summary>
    /// Handlers are stored in the base control, with the same locking as the other accessors.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Controls.TStartDragEvent get_OnStartDrag() {
      Elrevia.Vcl.Controls.TStartDragEvent result;
      result = base.get_OnStartDrag();
      return result;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnStartDrag(Elrevia.Vcl.Controls.TStartDragEvent Value) {
      base.set_OnStartDrag(Value);
    }
    public event Elrevia.Vcl.Controls.TStartDragEvent OnStartDrag {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add {
        base.OnStartDrag += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove {
        base.OnStartDrag -= value;
      }
    }
  }
}
