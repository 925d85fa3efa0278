/*
 * Defines two windowed button classes and a metaclass for each. TButtonControl supplies word-wrap,
 * a Checked hook that action links feed, and click suppression while a mouse press pulls focus
 * onto the control. TButton adds default, cancel and modal-result behaviour on top of it. Setting
 * Default calls back into the parent form's FocusChanged, which reaches TButton.FocusChanged to
 * recompute FActive and push the matching style to the window. Dialog keys, accelerator characters
 * and command notifications all end in Click, which copies ModalResult to the parent form before
 * running the base click. Each nested metaclass keeps one static Instance, links to its parent's
 * metaclass, and builds new controls for a given owner.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.StdCtrls {
    /// <summary>
    /// Push button whose window is subclassed from "BUTTON"; FDefault, FActive and FCancel decide
    /// whether it answers dialog keys, and ModalResult is handed to the parent form on each click.
    /// </summary>
    public class TButton : TButtonControl {
        /// <summary>
        /// Read in three places: CreateParams uses it to pick the creation style, and CreateWnd and
        /// FocusChanged fall back to it when setting FActive. Write it through SetDefault so a live
        /// window is refreshed as well.
        /// </summary>
        internal bool FDefault;
        /// <summary>
        /// Only stored by the Cancel property; CMDialogKey reads it to decide whether key code 27
        /// clicks this button.
        /// </summary>
        internal bool FCancel;
        /// <summary>
        /// True while this button is the one that answers key code 13 in CMDialogKey. FocusChanged
        /// recomputes it, and CreateWnd resets it to FDefault.
        /// </summary>
        internal bool FActive;
        /// <summary>
        /// Stored by ModalResult and copied onto the parent form by Click.
        /// </summary>
        internal Elrevia.Vcl.Controls.TModalResult FModalResult;

        /// <summary>
        /// Stores the flag, and when a window exists asks the parent form to rerun its focus change
        /// with the control already active. That call reaches FocusChanged, which recomputes
        /// FActive and sends the new style. With no window yet, only the field changes;
        /// CreateParams and CreateWnd apply it when the window is made. With no parent form, the
        /// field changes and nothing else happens.
        /// </summary>
        internal void SetDefault(bool Value) {
            FDefault = Value;
            if (HandleAllocated())
            {
                // The form is looked up again on each call, so moving the button to another form
                // needs no extra bookkeeping here.
                Elrevia.Vcl.Forms.TCustomForm form = Elrevia.Vcl.Forms.Unit.GetParentForm(this, true);
                if (form != null)
                    (form as Elrevia.Vcl.Controls.IWinControl).FocusChanged(form.ActiveControl);
            }
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, code 13 needs FActive and code 27 needs
        /// FCancel, each on its own. A match then also requires an empty shift state and CanFocus.
        /// For example, code 27 with FCancel true but a shift key held falls through to the base
        /// handler.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Controls.Unit.CM_DIALOGKEY)]
        public virtual void CMDialogKey(ref Elrevia.Vcl.Messages.TWMKey Message) {
            if (Message.CharCode == 13 && FActive || Message.CharCode == 27 && FCancel)
                if (Elrevia.Vcl.Forms.Unit.KeyDataToShiftState(Message.KeyData) == (Elrevia.Vcl.Classes.TShiftState)0 && CanFocus())
                {
                    // Result 1 marks the key as handled, and the return keeps the base handler
                    // from also processing it.
                    Click();
                    Message.Result = 1;
                    return;
                }
            // Reached for any other key, for a held shift key, or when the control cannot take
            // focus.
            base.CMDialogKey(ref Message);
        }

        /// <summary>
        /// Clicks when the character is an accelerator of Caption, as judged by IsAccel, and the
        /// control can take focus; otherwise the base class handles the character.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Controls.Unit.CM_DIALOGCHAR)]
        public virtual void CMDialogChar(ref Elrevia.Vcl.Messages.TWMKey Message) {
            if (Elrevia.Vcl.Forms.Unit.IsAccel(Message.CharCode, this.Caption) && CanFocus())
            {
                Click();
                Message.Result = 1;
            }
            else
                base.CMDialogChar(ref Message);
        }

        /// <summary>
        /// Only notify code 0 leads to Click. Other notifications are neither handled nor passed to
        /// a base handler.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Controls.Unit.CN_COMMAND)]
        public virtual void CNCommand(ref Elrevia.Vcl.Messages.TWMCommand Message) {
            if (Message.NotifyCode == 0) Click();
        }

        /// <summary>
        /// With themes on, the parent's background is drawn into the child's device context and a
        /// stock object handle becomes the result, so the control shows what lies behind it. With
        /// themes off, the message goes to DefaultHandler.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Controls.Unit.CN_CTLCOLORBTN)]
        public virtual void CNCtlColorBtn(ref Elrevia.Vcl.Messages.TWMCtlColor Message) {
            Elrevia.Vcl.Themes.TThemeServices themeServices = Elrevia.Vcl.Themes.Unit.ThemeServices();
            if (themeServices.ThemesEnabled) {
                themeServices.DrawParentBackground(Handle, Message.ChildDC, System.IntPtr.Zero, false);
                Message.Result = (int)Elrevia.Vcl.Windows.Unit.GetStockObject(5);
            }
            else {
                // DefaultHandler takes a ref object, so the struct is boxed into a copy. The
                // unboxing afterwards carries any change such as Result back to the caller's
                // message; dropping it would lose the handler's answer.
                object boxedMessage = Message;
                ((Elrevia.Vcl.Controls.TWinControl)this).DefaultHandler(ref boxedMessage);
                Message = (Elrevia.Vcl.Messages.TWMCtlColor)boxedMessage;
            }
        }

        /// <summary>
        /// With themes on, Result 1 reports the background as erased without erasing anything.
        /// Otherwise the message goes straight to DefaultHandler through the same box-and-copy-back
        /// step, not to TButtonControl.WMEraseBkGnd.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Messages.Unit.WM_ERASEBKGND)]
        public virtual void WMEraseBkgnd(ref Elrevia.Vcl.Messages.TWMEraseBkgnd Message) {
            if (Elrevia.Vcl.Themes.Unit.ThemeServices().ThemesEnabled)
                Message.Result = 1;
            else {
                object boxedMessage = Message;
                ((Elrevia.Vcl.Controls.TWinControl)this).DefaultHandler(ref boxedMessage);
                Message = (Elrevia.Vcl.Messages.TWMEraseBkgnd)boxedMessage;
            }
        }

        /// <summary>
        /// When focus lands on any TButton, only that button becomes active. Any other control
        /// leaves each button active only if it is the default. Example: default button A and plain
        /// button B. Focus on B gives A false and B true; focus on an edit gives A true and B
        /// false.
        /// </summary>
        protected internal override void FocusChanged(Elrevia.Vcl.Controls.TWinControl NewFocusControl) {
            if (NewFocusControl is TButton)
                FActive = object.Equals((object)NewFocusControl, (object)this);
            else
                FActive = FDefault;
            // Style follows FActive on every focus change, before the base class sees the change.
            SetButtonStyle(FActive);
            base.FocusChanged(NewFocusControl);
        }

        /// <summary>
        /// The base parameters are built first, then the window class is set to a subclass of
        /// "BUTTON". Entry 1 of ButtonStyles is OR-ed in when FDefault is set, entry 0 otherwise.
        /// </summary>
        protected internal override void CreateParams(ref Elrevia.Vcl.Controls.TCreateParams Params) {
            base.CreateParams(ref Params);
            CreateSubClass(ref Params, "BUTTON");
            Params.Style = Params.Style | Elrevia.Vcl.StdCtrls.Unit.ButtonStyles[FDefault ? 1 : 0];
        }

        /// <summary>
        /// Runs after the base has created the window, so a newly created or recreated window
        /// starts with FActive equal to FDefault and not a stale value.
        /// </summary>
        protected internal override void CreateWnd() {
            base.CreateWnd();
            FActive = FDefault;
        }

        /// <summary>
        /// Does nothing without a window. The low four bits of the value read with GetWindowLong at
        /// index -16 are compared with the wanted style (1 or 0), and message 244 is sent only when
        /// they differ. Example: ADefault true and low bits 0 means style 1 is sent; low bits
        /// already 1 means nothing is sent.
        /// </summary>
        protected internal virtual void SetButtonStyle(bool ADefault) {
            if (HandleAllocated()) {
                ushort style;
                if (ADefault)
                    style = 1;
                else
                    style = 0;
                if ((Elrevia.Vcl.Windows.Unit.GetWindowLong(Handle, -16) & 15) != style)
                    Elrevia.Vcl.StdCtrls.Unit.SendMessage(Handle, 244u, style, 1);
            }
        }

        /// <summary>
        /// ControlStyle is assigned, not OR-ed, so only these two flags come from this constructor.
        /// Width 75, Height 25 and TabStop are its starting values.
        /// </summary>
        public TButton(System.ComponentModel.Component AOwner) : base(AOwner) {
            ControlStyle = Elrevia.Vcl.Controls.TControlStyle.csSetCaption | Elrevia.Vcl.Controls.TControlStyle.csDoubleClicks;
            Width = 75;
            Height = 25;
            TabStop = true;
        }

        /// <summary>
        /// Runs the class constructor of Unit first, so ButtonStyles and the rest of that unit's
        /// static state exist before any TButton code uses them.
        /// </summary>
        static TButton() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);

        [ComVisible(false), CLSCompliant(false)]
        public class MetaTButton : TButtonControl.MetaTButtonControl {
            /// <summary>
            /// Hides the base class's Instance, so each metaclass level keeps its own singleton.
            /// </summary>
            public static new MetaTButton Instance;

            public MetaTButton() {
                FInstanceTypeHandle = typeof(TButton).TypeHandle;
                FClassParent = TButtonControl.MetaTButtonControl.Instance;
            }

            /// <summary>
            /// Creates the singleton before forcing TButton's class constructor, so Instance is
            /// already set when that constructor runs.
            /// </summary>
            static MetaTButton() {
                Instance = new MetaTButton();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TButton).TypeHandle);
            }

            /// <summary>
            /// Factory override: builds a TButton for the given owner, so code holding only the
            /// metaclass gets the right control type.
            /// </summary>
            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) => new TButton(AOwner);
        }

        #region TButton properties

        /// <summary>
        /// Re-declared only to make it browsable; both accessors forward to the base.
        /// </summary>
        [BrowsableAttribute(true)]
        public Elrevia.Vcl.Classes.TBasicAction Action {
            get {
                return base.Action;
            }
            set {
                base.Action = value;
            }
        }

        /// <summary>
        /// This get_/set_/stored_ trio and the ones below forward to the base class unchanged; the
        /// stored_ method reports whether the base value is written out.
        /// </summary>
        [SpecialName]
        public Elrevia.Vcl.Controls.TAnchors get_Anchors() => base.Anchors;

        [SpecialName]
        public void set_Anchors(Elrevia.Vcl.Controls.TAnchors Value) => base.Anchors = Value;

        public bool stored_Anchors() => base.stored_Anchors();

        [SpecialName]
        public Elrevia.Vcl.Classes.TBiDiMode get_BiDiMode() => base.BiDiMode;

        [SpecialName]
        public void set_BiDiMode(Elrevia.Vcl.Classes.TBiDiMode Value) => base.BiDiMode = Value;

        public bool stored_BiDiMode() => base.stored_BiDiMode();

        /// <summary>
        /// Only stores the flag; nothing is sent to the window. CMDialogKey reads it on the next
        /// dialog key.
        /// </summary>
        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)0)]
        public bool Cancel {
            get {
                return FCancel;
            }
            set {
                FCancel = value;
            }
        }

        /// <summary>
        /// Hides the base Caption with a forwarding property. CMDialogChar checks this text for
        /// accelerators.
        /// </summary>
        public new string Caption {
            [return: Elrevia.Vcl.Controls.TCaption]
            get => base.Caption;
            [param: System.Runtime.InteropServices.In, Elrevia.Vcl.Controls.TCaption]
            set => base.Caption = value;
        }

        public bool stored_Caption() => base.stored_Caption();

        [BrowsableAttribute(true)]
        public Elrevia.Vcl.Controls.TSizeConstraints Constraints {
            get {
                return base.Constraints;
            }
            [param: System.Runtime.InteropServices.In]
            set {
                base.Constraints = value;
            }
        }

        /// <summary>
        /// The setter goes through SetDefault, so a live window gets its style and FActive
        /// refreshed, not just the field.
        /// </summary>
        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)0)]
        public bool Default {
            get {
                return FDefault;
            }
            set {
                SetDefault(value);
            }
        }

        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)- 12)]
        public Elrevia.Vcl.Controls.TCursor DragCursor {
            get {
                return base.DragCursor;
            }
            set {
                base.DragCursor = value;
            }
        }

        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)0)]
        public Elrevia.Vcl.Controls.TDragKind DragKind {
            get {
                return base.DragKind;
            }
            set {
                base.DragKind = value;
            }
        }

        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)0)]
        public Elrevia.Vcl.Controls.TDragMode DragMode {
            get {
                return base.DragMode;
            }
            set {
                base.DragMode = value;
            }
        }

        [SpecialName]
        public bool get_Enabled() => base.Enabled;

        [SpecialName]
        public void set_Enabled(bool Value) => base.Enabled = Value;

        public bool stored_Enabled() => base.stored_Enabled();

        [SpecialName]
        public Elrevia.Vcl.Graphics.TFont get_Font() => base.Font;

        [SpecialName]
        public void set_Font(Elrevia.Vcl.Graphics.TFont Value) => base.Font = Value;

        public bool stored_Font() => base.stored_Font();

        /// <summary>
        /// Written to the parent form on every Click, including when it holds the default 0.
        /// </summary>
        [BrowsableAttribute(true)]
        [DefaultValueAttribute(0)]
        public Elrevia.Vcl.Controls.TModalResult ModalResult {
            get {
                return FModalResult;
            }
            set {
                FModalResult = value;
            }
        }

        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)- 1)]
        public bool ParentBiDiMode {
            get {
                return base.ParentBiDiMode;
            }
            set {
                base.ParentBiDiMode = value;
            }
        }

        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)- 1)]
        public bool ParentFont {
            get {
                return base.ParentFont;
            }
            set {
                base.ParentFont = value;
            }
        }

        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)- 1)]
        public bool ParentShowHint {
            get {
                return base.ParentShowHint;
            }
            set {
                base.ParentShowHint = value;
            }
        }

        [BrowsableAttribute(true)]
        public Elrevia.Vcl.Menus.TPopupMenu PopupMenu {
            get {
                return base.PopupMenu;
            }
            set {
                base.PopupMenu = value;
            }
        }

        [SpecialName]
        public bool get_ShowHint() => base.ShowHint;

        [SpecialName]
        public void set_ShowHint(bool Value) => base.ShowHint = Value;

        public bool stored_ShowHint() => base.stored_ShowHint();

        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)- 1)]
        public Elrevia.Vcl.Controls.TTabOrder TabOrder {
            get {
                return base.TabOrder;
            }
            set {
                base.TabOrder = value;
            }
        }

        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)- 1)]
        public bool TabStop {
            get {
                return base.TabStop;
            }
            set {
                base.TabStop = value;
            }
        }

        [SpecialName]
        public bool get_Visible() => base.Visible;

        [SpecialName]
        public void set_Visible(bool Value) => base.Visible = Value;

        public bool stored_Visible() => base.stored_Visible();

        /// <summary>
        /// Makes the base WordWrap public; setting a new value recreates the window in
        /// TButtonControl.SetWordWrap.
        /// </summary>
        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)0)]
        public bool WordWrap {
            get {
                return base.WordWrap;
            }
            [param: System.Runtime.InteropServices.In]
            set {
                base.WordWrap = value;
            }
        }

        #endregion

        #region TButton events

        /// <summary>
        /// Each event accessor below is Synchronized, so each call holds the lock on this instance;
        /// every one forwards to the matching base member.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Classes.TNotifyEvent get_OnClick() => base.get_OnClick();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnClick(Elrevia.Vcl.Classes.TNotifyEvent Value) => base.set_OnClick(Value);

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool stored_OnClick() => base.stored_OnClick();

        /// <summary>
        /// Adding and removing handlers forwards to the base event, so handlers attached here and
        /// on the base share one list.
        /// </summary>
        public event Elrevia.Vcl.Classes.TNotifyEvent OnClick {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnClick += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnClick -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TContextPopupEvent get_OnContextPopup() => base.get_OnContextPopup();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnContextPopup(Elrevia.Vcl.Controls.TContextPopupEvent Value) => base.set_OnContextPopup(Value);

        public event Elrevia.Vcl.Controls.TContextPopupEvent OnContextPopup {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnContextPopup += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnContextPopup -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TDragDropEvent get_OnDragDrop() => base.get_OnDragDrop();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnDragDrop(Elrevia.Vcl.Controls.TDragDropEvent Value) => base.set_OnDragDrop(Value);

        public event Elrevia.Vcl.Controls.TDragDropEvent OnDragDrop {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnDragDrop += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnDragDrop -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TDragOverEvent get_OnDragOver() => base.get_OnDragOver();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnDragOver(Elrevia.Vcl.Controls.TDragOverEvent Value) => base.set_OnDragOver(Value);

        public event Elrevia.Vcl.Controls.TDragOverEvent OnDragOver {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnDragOver += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnDragOver -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TEndDragEvent get_OnEndDock() => base.get_OnEndDock();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnEndDock(Elrevia.Vcl.Controls.TEndDragEvent Value) => base.set_OnEndDock(Value);

        public event Elrevia.Vcl.Controls.TEndDragEvent OnEndDock {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnEndDock += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnEndDock -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TEndDragEvent get_OnEndDrag() => base.get_OnEndDrag();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnEndDrag(Elrevia.Vcl.Controls.TEndDragEvent Value) => base.set_OnEndDrag(Value);

        public event Elrevia.Vcl.Controls.TEndDragEvent OnEndDrag {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnEndDrag += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnEndDrag -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Classes.TNotifyEvent get_OnEnter() => base.get_OnEnter();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnEnter(Elrevia.Vcl.Classes.TNotifyEvent Value) => base.set_OnEnter(Value);

        public event Elrevia.Vcl.Classes.TNotifyEvent OnEnter {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnEnter += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnEnter -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Classes.TNotifyEvent get_OnExit() => base.get_OnExit();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnExit(Elrevia.Vcl.Classes.TNotifyEvent Value) => base.set_OnExit(Value);

        public event Elrevia.Vcl.Classes.TNotifyEvent OnExit {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnExit += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnExit -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TKeyEvent get_OnKeyDown() => base.get_OnKeyDown();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnKeyDown(Elrevia.Vcl.Controls.TKeyEvent Value) => base.set_OnKeyDown(Value);

        public event Elrevia.Vcl.Controls.TKeyEvent OnKeyDown {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnKeyDown += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnKeyDown -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TKeyPressEvent get_OnKeyPress() => base.get_OnKeyPress();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnKeyPress(Elrevia.Vcl.Controls.TKeyPressEvent Value) => base.set_OnKeyPress(Value);

        public event Elrevia.Vcl.Controls.TKeyPressEvent OnKeyPress {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnKeyPress += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnKeyPress -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TKeyEvent get_OnKeyUp() => base.get_OnKeyUp();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnKeyUp(Elrevia.Vcl.Controls.TKeyEvent Value) => base.set_OnKeyUp(Value);

        public event Elrevia.Vcl.Controls.TKeyEvent OnKeyUp {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnKeyUp += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnKeyUp -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TMouseEvent get_OnMouseDown() => base.get_OnMouseDown();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMouseDown(Elrevia.Vcl.Controls.TMouseEvent Value) => base.set_OnMouseDown(Value);

        public event Elrevia.Vcl.Controls.TMouseEvent OnMouseDown {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnMouseDown += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnMouseDown -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TMouseMoveEvent get_OnMouseMove() => base.get_OnMouseMove();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMouseMove(Elrevia.Vcl.Controls.TMouseMoveEvent Value) => base.set_OnMouseMove(Value);

        public event Elrevia.Vcl.Controls.TMouseMoveEvent OnMouseMove {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnMouseMove += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnMouseMove -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TMouseEvent get_OnMouseUp() => base.get_OnMouseUp();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMouseUp(Elrevia.Vcl.Controls.TMouseEvent Value) => base.set_OnMouseUp(Value);

        public event Elrevia.Vcl.Controls.TMouseEvent OnMouseUp {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnMouseUp += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnMouseUp -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TStartDockEvent get_OnStartDock() => base.get_OnStartDock();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnStartDock(Elrevia.Vcl.Controls.TStartDockEvent Value) => base.set_OnStartDock(Value);

        public event Elrevia.Vcl.Controls.TStartDockEvent OnStartDock {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnStartDock += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnStartDock -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TStartDragEvent get_OnStartDrag() => base.get_OnStartDrag();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnStartDrag(Elrevia.Vcl.Controls.TStartDragEvent Value) => base.set_OnStartDrag(Value);

        public event Elrevia.Vcl.Controls.TStartDragEvent OnStartDrag {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                base.OnStartDrag += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                base.OnStartDrag -= value;
            }
        }

        #endregion

        /// <summary>
        /// The form's ModalResult is set before base.Click, so OnClick handlers already see it. A
        /// button with ModalResult 0 writes 0, replacing what the form held. Without a parent form,
        /// only the base click runs.
        /// </summary>
        protected internal override void Click() {
            Elrevia.Vcl.Forms.TCustomForm form = Elrevia.Vcl.Forms.Unit.GetParentForm(this, true);
            if (form != null) {
                form.ModalResult = ModalResult;
            }
            base.Click();
        }

        /// <summary>
        /// Always returns false, whatever BiDiMode says.
        /// </summary>
        public override bool UseRightToLeftAlignment() => false;
    }

    /// <summary>
    /// Base for button-like windowed controls: keeps word-wrap, a Checked hook fed by actions, and
    /// suppression of one message while a mouse press pulls focus onto the control.
    /// </summary>
    public class TButtonControl : Elrevia.Vcl.Controls.TWinControl {
        /// <summary>
        /// True only inside the SetFocus call in WndProc; while it is set, WndProc drops message
        /// 48401.
        /// </summary>
        internal bool FClicksDisabled;
        /// <summary>
        /// Read by CreateParams, so changing it needs the window recreated, which SetWordWrap does.
        /// </summary>
        internal bool FWordWrap;

        /// <summary>
        /// Checked counts as stored only when no action link decides it. If the link, taken as
        /// TButtonActionLink, reports Checked as linked, the action supplies the value and it is
        /// not stored.
        /// </summary>
        internal bool IsCheckedStored() {
            int stored;
            if (ActionLink != null && (ActionLink as TButtonActionLink).IsCheckedLinked())
                stored = 0;
            else
                stored = 1;
            return stored != 0;
        }

        /// <summary>
        /// Acts only on a real change; RecreateWnd rebuilds the window so CreateParams can add or
        /// drop the wrap style bit.
        /// </summary>
        internal void SetWordWrap([System.Runtime.InteropServices.In] bool Value) {
            if (FWordWrap != Value) {
                FWordWrap = Value;
                RecreateWnd();
            }
        }

        /// <summary>
        /// Same themed pattern as TButton's button-colour handler. The parent background is drawn
        /// and a stock object returned when themes are on; otherwise the boxed message goes to
        /// DefaultHandler and is copied back.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Controls.Unit.CN_CTLCOLORSTATIC)]
        public virtual void CNCtlColorStatic(ref Elrevia.Vcl.Messages.TWMCtlColor Message) {
            Elrevia.Vcl.Themes.TThemeServices themeServices = Elrevia.Vcl.Themes.Unit.ThemeServices();
            if (themeServices.ThemesEnabled) {
                themeServices.DrawParentBackground(Handle, Message.ChildDC, System.IntPtr.Zero, false);
                Message.Result = (int)Elrevia.Vcl.Windows.Unit.GetStockObject(5);
            }
            else {
                object boxedMessage = Message;
                ((Elrevia.Vcl.Controls.TWinControl)this).DefaultHandler(ref boxedMessage);
                Message = (Elrevia.Vcl.Messages.TWMCtlColor)boxedMessage;
            }
        }

        /// <summary>
        /// With themes on, erasing is reported as done without painting; otherwise the base erase
        /// handler runs.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Messages.Unit.WM_ERASEBKGND)]
        public virtual void WMEraseBkGnd(ref Elrevia.Vcl.Messages.TWMEraseBkgnd Message) {
            if (Elrevia.Vcl.Themes.Unit.ThemeServices().ThemesEnabled)
                Message.Result = 1;
            else
                base.WMEraseBkgnd(ref Message);
        }

        /// <summary>
        /// The base applies its own action properties first. Then, for a TCustomAction, Checked is
        /// copied unless CheckDefaults is set and Checked is already true. Example: CheckDefaults
        /// true, Checked false and action Checked true gives true; Checked already true is left as
        /// is.
        /// </summary>
        protected internal override void ActionChange(object Sender, bool CheckDefaults) {
            base.ActionChange(Sender, CheckDefaults);
            if (Sender is Elrevia.Vcl.ActnList.TCustomAction) {
                Elrevia.Vcl.ActnList.TCustomAction action = Sender as Elrevia.Vcl.ActnList.TCustomAction;
                if (!CheckDefaults || !Checked)
                    Checked = action.Checked;
            }
        }

        /// <summary>
        /// Action links made for these controls are of the TButtonActionLink kind, which
        /// IsCheckedStored relies on when it casts ActionLink.
        /// </summary>
        [return: TAliasType(typeof(Elrevia.Vcl.Controls.TControlActionLinkClass))]
        protected internal override Elrevia.Vcl.Controls.TControlActionLink.MetaTControlActionLink GetActionLinkClass() => TButtonActionLink.MetaTButtonActionLink.Instance;

        /// <summary>
        /// Base controls have no checked state; descendants override this pair to hold one.
        /// </summary>
        protected internal virtual bool GetChecked() => false;

        protected internal virtual void SetChecked(bool Value) { }

        /// <summary>
        /// For messages 513 and 515 at run time on an unfocused control, focus is taken first with
        /// clicks disabled. If focus still did not arrive, the message is swallowed and the base
        /// never sees it. Message 48401 is dropped while clicks are disabled. Every other message
        /// goes to the base unchanged.
        /// </summary>
        protected internal override void WndProc(ref Elrevia.Vcl.Messages.TMessage Message) {
            switch (Message.Msg) {
                case 513:
                case 515:
                    // Skipped at design time and when the control already has focus, so those
                    // presses pass straight to the base.
                    if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csDesigning) == 0 && !Focused()) {
                        FClicksDisabled = true;
                        // The flag is set only around this call, so any message 48401 sent while
                        // focus moves is discarded.
                        Elrevia.Vcl.Windows.Unit.SetFocus(Handle);
                        FClicksDisabled = false;
                        // Returning here means a press that could not focus the control does
                        // nothing more.
                        if (!Focused())
                        {
                            return;
                        }
                    }
                    break;
                case 48401:
                    if (FClicksDisabled)
                    {
                        return;
                    }
                    break;
            }
            base.WndProc(ref Message);
        }

        /// <summary>
        /// Bit 8192 is OR-ed onto the base style only while FWordWrap is set; clearing the flag and
        /// recreating the window leaves it off.
        /// </summary>
        protected internal override void CreateParams(ref Elrevia.Vcl.Controls.TCreateParams Params) {
            base.CreateParams(ref Params);
            if (FWordWrap)
                Params.Style = Params.Style | 8192u;
        }

        /// <summary>
        /// Routes through the virtual GetChecked and SetChecked, so in this class reads give false
        /// and writes do nothing.
        /// </summary>
        protected internal bool Checked {
            get {
                return GetChecked();
            }
            set {
                SetChecked(value);
            }
        }

        protected internal bool stored_Checked() => IsCheckedStored();

        /// <summary>
        /// Lets descendants set or read the same flag WndProc uses to drop message 48401.
        /// </summary>
        protected internal bool ClicksDisabled {
            get {
                return FClicksDisabled;
            }
            set {
                FClicksDisabled = value;
            }
        }

        /// <summary>
        /// Protected here; TButton re-exposes it publicly. The setter goes through SetWordWrap so
        /// the window is rebuilt.
        /// </summary>
        protected internal bool WordWrap {
            get {
                return FWordWrap;
            }
            [param: System.Runtime.InteropServices.In]
            set {
                SetWordWrap(value);
            }
        }

        /// <summary>
        /// Turns off the input method editor only when SysLocale.FarEast is set and Win32Platform
        /// equals 2; otherwise ImeMode keeps its base value.
        /// </summary>
        public TButtonControl(System.ComponentModel.Component AOwner) : base(AOwner) {
            if (Elrevia.Vcl.SysUtils.Unit.SysLocale.FarEast && Elrevia.Vcl.SysUtils.Unit.Win32Platform == 2)
                ImeMode = Elrevia.Vcl.Controls.TImeMode.imDisable;
        }

        /// <summary>
        /// Forces Unit's class constructor to run before any TButtonControl code.
        /// </summary>
        static TButtonControl() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);

        [ComVisible(false), CLSCompliant(false)]
        public class MetaTButtonControl : Elrevia.Vcl.Controls.TWinControl.MetaClass {
            public static MetaTButtonControl Instance;

            public MetaTButtonControl() {
                FInstanceTypeHandle = typeof(TButtonControl).TypeHandle;
                FClassParent = Elrevia.Vcl.Controls.TWinControl.MetaClass.Instance;
            }

            /// <summary>
            /// Creates the singleton first, then forces TButtonControl's class constructor, so
            /// Instance is never seen unset from there.
            /// </summary>
            static MetaTButtonControl() {
                Instance = new MetaTButtonControl();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TButtonControl).TypeHandle);
            }

            /// <summary>
            /// Factory override building a plain TButtonControl for the given owner.
            /// </summary>
            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) => new TButtonControl(AOwner);
        }
    }
}
