/*
 * Provides a concrete label control by re-declaring many members inherited from TCustomLabel with
 * the new modifier. Each one forwards straight to the base implementation, so all state lives in
 * the base class and only the attributes on these declarations differ. Properties carry Browsable
 * and DefaultValue attributes that reflection-based tools read from TLabel's own members, and the
 * matching stored_ methods return the base class's answer for each property. Each event is exposed
 * both as explicit get_ and set_ methods and as an event with add and remove accessors, all
 * forwarding to the base and all marked Synchronized. The nested MetaTLabel supplies a shared
 * descriptor object that links TLabel to its parent's descriptor and creates TLabel instances for
 * a given owner.
 */
namespace Elrevia.Vcl.StdCtrls
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl;
    using Elrevia.Vcl.Controls;
    using Elrevia.Vcl.ImgList;
    using Elrevia.Vcl.Graphics;
    using Elrevia.Vcl.Menus;

    #region Class TLabel
    
    /// <summary>
    /// Declares no fields of its own, so every member reads and writes TCustomLabel state through
    /// base. A value set here and the same value set through a TCustomLabel-typed reference end up
    /// in the same base member.
    /// </summary>
    public class TLabel : TCustomLabel
    {
        // Properties
        [DefaultValue((short) 0), Browsable(true)]
        public new TAlign Align
        {
            // The property is declared with new rather than override, so code that holds the label
            // as a TCustomLabel binds to the base property and never runs this accessor. The
            // outcome is the same either way, because this accessor only forwards.
            get { return base.Align; }
            set { base.Align = value; }
        }
        
        [DefaultValue((short) 0), Browsable(true)]
        public new TAlignment Alignment
        {
            get { return base.Alignment; }
            set { base.Alignment = value; }
        }
        
        /// <summary>
        /// Unlike Align, this property has no Browsable or DefaultValue attribute; its paired
        /// stored_Anchors method supplies the base class's answer instead.
        /// </summary>
        public new TAnchors Anchors
        {
            get { return base.Anchors; }
            set { base.Anchors = value; }
        }
        
        /// <summary>
        /// This method also hides its base counterpart with new, so a call through a TCustomLabel
        /// reference skips this wrapper; both paths return the same base result.
        /// </summary>
        public new bool stored_Anchors()
        {
            return base.stored_Anchors();
        }

        /// <summary>
        /// DefaultValue only annotates the property for reflection and does not assign anything.
        /// The getter returns whatever the base currently holds, whatever the attribute says.
        /// </summary>
        [DefaultValue((short) (-1)), Browsable(true)]
        public new bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }
        
        /// <summary>
        /// BiDiMode has no attributes here. Its stored_ method below follows the same forwarding
        /// pattern as stored_Anchors.
        /// </summary>
        public new TBiDiMode BiDiMode
        {
            get { return base.BiDiMode; }
            set { base.BiDiMode = value; }
        }
        
        public new bool stored_BiDiMode()
        {
            return base.stored_BiDiMode();
        }

        public new string Caption
        {
            // The TCaption attribute on the getter's return value, and the In and TCaption
            // attributes on the setter's parameter, are metadata on this declaration only. The
            // string passes to base.Caption unchanged, so any handling of null or empty text
            // belongs to the base setter.
            [return: TCaption]
            get { return base.Caption; }
            [param: In, TCaption]
            set { base.Caption = value; }
        }
        
        public new bool stored_Caption()
        {
            return base.stored_Caption();
        }

        /// <summary>
        /// Color, Enabled, Font, ShowHint, Transparent and Visible all follow one shape: a
        /// forwarding property with no attributes, plus a stored_ method that returns the base
        /// check.
        /// </summary>
        public new TColor Color
        {
            get { return base.Color; }
            set { base.Color = value; }
        }
        
        public new bool stored_Color()
        {
            return base.stored_Color();
        }

        /// <summary>
        /// The In attribute on the setter's parameter is marshalling metadata only. The reference
        /// is handed to base.Constraints as is, so the base setter decides whether it is copied or
        /// kept, and how null is treated.
        /// </summary>
        [Browsable(true)]
        public new TSizeConstraints Constraints
        {
            get { return base.Constraints; }
            [param: In]
            set { base.Constraints = value; }
        }
        
        [DefaultValue((short) (-12)), Browsable(true)]
        public new TCursor DragCursor
        {
            get { return base.DragCursor; }
            set { base.DragCursor = value; }
        }
        
        [Browsable(true), DefaultValue((short) 0)]
        public new TDragKind DragKind
        {
            get { return base.DragKind; }
            set { base.DragKind = value; }
        }
        
        [DefaultValue((short) 0), Browsable(true)]
        public new TDragMode DragMode
        {
            get { return base.DragMode; }
            set { base.DragMode = value; }
        }
        

        /// <summary>
        /// EllipsisPosition is declared Browsable with a DefaultValue, and it has no stored_
        /// method, the same as Layout and WordWrap further down.
        /// </summary>
        [Browsable(true), DefaultValue((short) 0)]
        public new TEllipsisPosition EllipsisPosition
        {
            get { return base.EllipsisPosition; }
            set { base.EllipsisPosition = value; }
        }
        
        public new bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }
        
        public new bool stored_Enabled()
        {
            return base.stored_Enabled();
        }

        /// <summary>
        /// The reference is forwarded as given. Any validation of the target control, or handling
        /// of null, is done by the base setter.
        /// </summary>
        [Browsable(true)]
        public new TWinControl FocusControl
        {
            get { return base.FocusControl; }
            set { base.FocusControl = value; }
        }
        
        /// <summary>
        /// The TFont object passes to base.Font without being wrapped or copied here, so ownership
        /// of the font instance is decided by the base class.
        /// </summary>
        public new TFont Font
        {
            get { return base.Font; }
            set { base.Font = value; }
        }
        
        public new bool stored_Font()
        {
            return base.stored_Font();
        }

        /// <summary>
        /// ParentBiDiMode, ParentColor, ParentFont and ParentShowHint share one pattern: Browsable
        /// plus DefaultValue, no stored_ method, and a plain forward to base.
        /// </summary>
        [DefaultValue((short) (-1)), Browsable(true)]
        public new bool ParentBiDiMode
        {
            get { return base.ParentBiDiMode; }
            set { base.ParentBiDiMode = value; }
        }
        
        [Browsable(true)]
        [DefaultValue((short) (-1))]
        public new bool ParentColor
        {
            get { return base.ParentColor; }
            set { base.ParentColor = value; }
        }
        
        [Browsable(true)]
        [DefaultValue((short) (-1))]
        public new bool ParentFont
        {
            get { return base.ParentFont; }
            set { base.ParentFont = value; }
        }
        
        [Browsable(true)]
        [DefaultValue((short) (-1))]
        public new bool ParentShowHint
        {
            get { return base.ParentShowHint; }
            set { base.ParentShowHint = value; }
        }
        
        /// <summary>
        /// Assigning a popup menu only forwards the reference. No extra bookkeeping happens at this
        /// level.
        /// </summary>
        [Browsable(true)]
        public new TPopupMenu PopupMenu
        {
            get { return base.PopupMenu; }
            set { base.PopupMenu = value; }
        }
        
        /// <summary>
        /// ShowAccelChar keeps the same forwarding shape as the other Browsable properties; how the
        /// caption text is drawn with this setting is handled by the base class.
        /// </summary>
        [DefaultValue((short) (-1)), Browsable(true)]
        public new bool ShowAccelChar
        {
            get { return base.ShowAccelChar; }
            set { base.ShowAccelChar = value; }
        }
        
        public new bool ShowHint
        {
            get { return base.ShowHint; }
            set { base.ShowHint = value; }
        }
        
        public new bool stored_ShowHint()
        {
            return base.stored_ShowHint();
        }

        public new bool Transparent
        {
            get { return base.Transparent; }
            set { base.Transparent = value; }
        }
        
        public new bool stored_Transparent()
        {
            return base.stored_Transparent();
        }

        /// <summary>
        /// Layout carries a DefaultValue only as reflection metadata, like every other
        /// attribute-bearing property here.
        /// </summary>
        [Browsable(true), DefaultValue((short) 0)]
        public new TTextLayout Layout
        {
            get { return base.Layout; }
            set { base.Layout = value; }
        }
        
        public new bool Visible
        {
            get { return base.Visible; }
            set { base.Visible = value; }
        }
        
        public new bool stored_Visible()
        {
            return base.stored_Visible();
        }

        [Browsable(true), DefaultValue((short) 0)]
        public new bool WordWrap
        {
            get { return base.WordWrap; }
            set { base.WordWrap = value; }
        }
        
        // Events
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnClick()
        {
            // For an instance method, MethodImplOptions.Synchronized makes the runtime lock on
            // this label object for the whole call. That serialises the event get_, set_, stored_
            // and add/remove members against each other on one instance. The property accessors
            // above take no such lock.
            return base.get_OnClick();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnClick(TNotifyEvent Value)
        {
            // This passes a single delegate to the base setter, whereas the event accessors below
            // use += and -= on base.OnClick. How the two routes share storage is set by the base
            // class.
            base.set_OnClick(Value);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new bool stored_OnClick()
        {
            // OnClick is the only event here with a stored_ method. It returns the base answer
            // while holding the same instance lock.
            return base.stored_OnClick();
        }
        
        /// <summary>
        /// Because the event is declared with new, subscribers added through a TCustomLabel
        /// reference reach base.OnClick directly. Those accessors forward to the same place, so
        /// handlers from both routes end up together.
        /// </summary>
        public new event TNotifyEvent OnClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnClick += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnClick -= value; }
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
        /// OnContextPopup uses its own delegate type, TContextPopupEvent, so handlers written for
        /// TNotifyEvent events such as OnClick cannot be attached here.
        /// </summary>
        public new event TContextPopupEvent OnContextPopup
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnContextPopup += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnContextPopup -= value; }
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
        
        /// <summary>
        /// OnDblClick uses TNotifyEvent like OnClick, so one handler method can serve both clicks
        /// and double clicks.
        /// </summary>
        public new event TNotifyEvent OnDblClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnDblClick += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnDblClick -= value; }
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
        
        /// <summary>
        /// The drag events pair up by delegate type: TDragDropEvent here and TDragOverEvent next.
        /// Each event's get_, set_ and add/remove members all go to the same base member.
        /// </summary>
        public new event TDragDropEvent OnDragDrop
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnDragDrop += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnDragDrop -= value; }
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
            add { base.OnDragOver += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnDragOver -= value; }
        }
        
        /// <summary>
        /// OnEndDock uses the TEndDragEvent delegate type, the same as OnEndDrag below, so a single
        /// handler method can be attached to both.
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
            add { base.OnEndDock += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnEndDock -= value; }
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
            add { base.OnEndDrag += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnEndDrag -= value; }
        }
        

        /// <summary>
        /// OnMouseDown and OnMouseUp share the TMouseEvent delegate type, so one handler can be
        /// attached to both. OnMouseMove uses TMouseMoveEvent instead.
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
            add { base.OnMouseDown += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnMouseDown -= value; }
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
        
        /// <summary>
        /// Like every event accessor here, add and remove take the instance lock and then forward
        /// with += or -= to the base event.
        /// </summary>
        public new event TMouseMoveEvent OnMouseMove
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnMouseMove += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnMouseMove -= value; }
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
            add { base.OnMouseUp += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnMouseUp -= value; }
        }
        
        /// <summary>
        /// OnMouseEnter and OnMouseLeave use the plain TNotifyEvent type, so they can share
        /// handlers with OnClick and OnDblClick.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnMouseEnter()
        {
            return base.get_OnMouseEnter();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseEnter(TNotifyEvent Value)
        {
            base.set_OnMouseEnter(Value);
        }
        
        public new event TNotifyEvent OnMouseEnter
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnMouseEnter += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnMouseEnter -= value; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnMouseLeave()
        {
            return base.get_OnMouseLeave();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnMouseLeave(TNotifyEvent Value)
        {
            base.set_OnMouseLeave(Value);
        }
        
        public new event TNotifyEvent OnMouseLeave
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { base.OnMouseLeave += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnMouseLeave -= value; }
        }

        /// <summary>
        /// OnStartDock takes TStartDockEvent, a different type from the TStartDragEvent used by
        /// OnStartDrag, so each needs a handler with the matching signature.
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
            add { base.OnStartDock += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnStartDock -= value; }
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
            add { base.OnStartDrag += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { base.OnStartDrag -= value; }
        }
        
        /// <summary>
        /// Adds no setup of its own. AOwner, including null, passes unchanged to the TCustomLabel
        /// constructor, so the new label starts in whatever state that constructor leaves it.
        /// </summary>
        public TLabel(Component AOwner) : base (AOwner)
        {
        }
        
        /// <summary>
        /// Descriptor class for TLabel. It derives from the parent's descriptor class, so the
        /// descriptors form a chain that runs alongside the class hierarchy.
        /// </summary>
        [ComVisible(false), CLSCompliant(false)]
        public class MetaTLabel : TCustomLabel.MetaTCustomLabel
        {
            /// <summary>
            /// Built by the static field initializer the first time MetaTLabel is used, which gives
            /// one shared descriptor. The constructor is still public, so other code can create
            /// more.
            /// </summary>
            public static MetaTLabel Instance = new MetaTLabel();
            
            public MetaTLabel()
            {
                // Stores TLabel's runtime type handle, so this descriptor refers to the concrete
                // TLabel class rather than to TCustomLabel.
                this.FInstanceTypeHandle = typeof(TLabel).TypeHandle;
                // Reading MetaTCustomLabel.Instance runs that class's static initializer first if
                // it has not yet run, so the parent link is the parent's shared descriptor rather
                // than a fresh one.
                this.FClassParent = TCustomLabel.MetaTCustomLabel.Instance;
            }
            
            /// <summary>
            /// Returns a new TLabel typed as object. Code holding only the descriptor can therefore
            /// create labels without naming TLabel, and AOwner goes straight to the constructor.
            /// </summary>
            public override object __n44d8890f883820620ec58307(Component AOwner)
            {
                return new TLabel(AOwner);
            }
        }
    }
    #endregion
}
