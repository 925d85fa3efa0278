/*
 * Provides a scrollable container control that adds a selectable border to an inherited scrolling
 * windowed control. The border choice lives in one field, which is turned into window style bits
 * only when the native window is created, so any change to it, or to the 3D setting while a single
 * border is in use, forces the window to be rebuilt. Hit-test messages go straight to the default
 * handler rather than the inherited one. Most of the class re-exposes inherited properties and
 * events, with designer attributes, by forwarding every read, write, subscribe and unsubscribe to
 * the base class. A nested class-reference type holds a shared instance that can build new scroll
 * boxes for a given owner.
 */
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Registry;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Printers;
using Elrevia.Vcl.Consts;
using Elrevia.Vcl.Types;

namespace Elrevia.Vcl.Forms
{
	/// <summary>
	/// Instances keep their own state in only one field, the border style; every other property and
	/// event here reads and writes the base class's storage, so changing base behaviour changes
	/// these members too.
	/// </summary>
	public class TScrollBox : TScrollingWinControl
	{
		
		/// <summary>
		/// Current border choice, read by CreateParams when the window is built and by
		/// CMCtl3DChanged when deciding whether to rebuild. The constructor sets it to bsSingle
		/// after the base constructor has run.
		/// </summary>
		internal TBorderStyle FBorderStyle;
		
		/// <summary>
		/// Stores a new border style and rebuilds the native window so that CreateParams can apply
		/// the matching style bits. The BorderStyle property setter goes through this method.
		/// </summary>
		internal void SetBorderStyle(TBorderStyle Value)
		{
			// Skipping equal values avoids a needless window rebuild: setting bsSingle when the
			// field already holds bsSingle does nothing, while changing it to any other value
			// triggers exactly one RecreateWnd.
			if (Value != FBorderStyle)
			{
				FBorderStyle = Value;
				// Border bits are applied only in CreateParams, so without this call the new style
				// would stay invisible until the window happened to be recreated for another
				// reason.
				RecreateWnd();
			}
		}
		
		/// <summary>
		/// Adds this control's border bits to the creation parameters built by the base class. It
		/// runs whenever the native window is created, including each RecreateWnd triggered by
		/// SetBorderStyle or CMCtl3DChanged.
		/// </summary>
		protected internal override void CreateParams(ref TCreateParams Params)
		{
			// The base call must come first so that the bits added and removed below act on the
			// inherited style rather than being overwritten by it.
			base.CreateParams(ref Params);
			// The border style is used as a byte index into the shared border table, and whatever
			// bits that entry holds are OR'ed into the window style; bits the base class already
			// set are kept.
			Params.Style |= BorderStyleTable.BorderStyles[(byte) FBorderStyle];
			// Example: with NewStyleControls true, Ctl3D true and bsSingle, the plain border is
			// swapped for a client-edge frame; if any of the three is false, the style from the
			// table is left as it is.
			if (Elrevia.Vcl.Controls.Unit.NewStyleControls && Ctl3D && FBorderStyle == TBorderStyle.bsSingle)
			{
				// WS_BORDER is cleared whichever earlier step set it, so the thin border and the
				// client edge are not drawn together.
				Params.Style &= ~Elrevia.Vcl.Windows.Unit.WS_BORDER;
				// WS_EX_CLIENTEDGE goes into the extended style field, not Style, because it is an
				// extended window style.
				Params.ExStyle |= Elrevia.Vcl.Windows.Unit.WS_EX_CLIENTEDGE;
			}
		}
		
		/// <summary>
		/// Handles the non-client hit-test message by passing it directly to DefaultHandler, so any
		/// inherited handling of this message in the base classes is not run for scroll boxes.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Messages.Unit.WM_NCHITTEST)]
		public virtual void WMNCHitTest(ref TWMPosition Message)
		{
			// DefaultHandler takes its argument as a ref object, so the message is held in a local
			// object variable that can be passed by reference.
			object tempRefVar = (object) Message;
			this.DefaultHandler(ref tempRefVar);
			// Copies back whatever DefaultHandler left in the variable; the as cast yields null if
			// that object is not a TWMPosition.
			Message = tempRefVar as TWMPosition;
		}
		
		/// <summary>
		/// Reacts to a change of the 3D setting. Because CreateParams picks between a plain border
		/// and a client edge using Ctl3D, a single-bordered box must rebuild its window for the new
		/// look to appear.
		/// </summary>
		[Elrevia.Delphi.System.MessageMethod(Elrevia.Vcl.Controls.Unit.CM_CTL3DCHANGED)]
		public virtual void CMCtl3DChanged(ref TMessage Message)
		{
			// With bsNone, or without NewStyleControls, CreateParams ignores Ctl3D, so no rebuild
			// is needed and none is done.
			if (Elrevia.Vcl.Controls.Unit.NewStyleControls && FBorderStyle == TBorderStyle.bsSingle)
					RecreateWnd();
			// The inherited handler still runs after any rebuild, so base-level handling of the 3D
			// change is kept.
			base.CMCtl3DChanged(ref Message);
		}
		
		/// <summary>
		/// Builds a scroll box owned by AOwner, replacing the inherited control style set and
		/// giving the control its starting size and border.
		/// </summary>
		public TScrollBox(System.ComponentModel.Component AOwner) : base(AOwner)
		{
			// This is an assignment, not an OR, so any style flags set by the base constructor are
			// discarded and only these five remain; csAcceptsControls lets other controls be
			// placed inside the box.
			ControlStyle = TControlStyle.csAcceptsControls | TControlStyle.csCaptureMouse | TControlStyle.csClickEvents | TControlStyle.csSetCaption | TControlStyle.csDoubleClicks;
			// Starting size is 185 by 41 until the caller, a loaded form or alignment changes it.
			Width = 185;
			Height = 41;
			// Matches the DefaultValue declared on BorderStyle below; DefaultValueAttribute itself
			// assigns nothing, so this line is what actually gives new boxes a single border.
			FBorderStyle = TBorderStyle.bsSingle;
		}
		
		/// <summary>
		/// Forces the class constructor of the type named Unit to run before any scroll box is
		/// used, so whatever static state it sets up, such as the values read in CreateParams, is
		/// ready first.
		/// </summary>
		static TScrollBox()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		
		#region published property Align
		
		/// <summary>
		/// Redeclared with new only to attach designer attributes; reads and writes go straight to
		/// the inherited Align, so behaviour is unchanged. DefaultValueAttribute only tells
		/// designers and serializers which value counts as the default.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) 0)]
		public new Elrevia.Vcl.Controls.TAlign Align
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
		#endregion
		
		#region published property Anchors
		
		/// <summary>
		/// SpecialName marks this as an accessor by name rather than a C# property; it and
		/// set_Anchors forward to the inherited Anchors.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public new Elrevia.Vcl.Controls.TAnchors get_Anchors()
		{
			return base.Anchors;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public new void set_Anchors(Elrevia.Vcl.Controls.TAnchors Value)
		{
			base.Anchors = Value;
		}

		/// <summary>
		/// Forwards the inherited decision on whether Anchors should be written out when the
		/// control is saved.
		/// </summary>
		public new bool stored_Anchors()
		{
			return base.stored_Anchors();
		}

		#endregion
		
		#region published property AutoScroll
		
		/// <summary>
		/// Same pass-through pattern as Align: the value is held and acted on by the base class,
		/// this declaration only adds attributes.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short)(-1))]
		public new bool AutoScroll
		{
			get
			{
				return base.AutoScroll;
			}
			
			set
			{
				base.AutoScroll = value;
			}
		}
		#endregion
		
		#region published property AutoSize
		
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) 0)]
		public new bool AutoSize
		{
			get
			{
				return base.AutoSize;
			}
			
			set
			{
				base.AutoSize = value;
			}
		}
		#endregion
		
		#region published property BevelEdges
		
		/// <summary>
		/// Bevel properties all forward to the base class; the In attribute on the setter parameter
		/// only marks its direction and does not change what the setter does.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) 15)]
		public new Elrevia.Vcl.Controls.TBevelEdges BevelEdges
		{
			get
			{
				return base.BevelEdges;
			}
			[param: System.Runtime.InteropServices.In]
			
			set
			{
				base.BevelEdges = value;
			}
		}
		#endregion
		
		#region published property BevelInner
		
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) Elrevia.Vcl.Controls.TBevelCut.bvRaised)]
		public new Elrevia.Vcl.Controls.TBevelCut BevelInner
		{
			get
			{
				return base.BevelInner;
			}
			[param: System.Runtime.InteropServices.In]
			
			set
			{
				base.BevelInner = value;
			}
		}
		#endregion
		
		#region published property BevelOuter
		
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) Elrevia.Vcl.Controls.TBevelCut.bvLowered)]
		public new Elrevia.Vcl.Controls.TBevelCut BevelOuter
		{
			get
			{
				return base.BevelOuter;
			}
			[param: System.Runtime.InteropServices.In]
			
			set
			{
				base.BevelOuter = value;
			}
		}
		#endregion
		
		#region published property BevelKind
		
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) Elrevia.Vcl.Controls.TBevelKind.bkNone)]
		public new Elrevia.Vcl.Controls.TBevelKind BevelKind
		{
			get
			{
				return base.BevelKind;
			}
			[param: System.Runtime.InteropServices.In]
			
			set
			{
				base.BevelKind = value;
			}
		}
		#endregion
		
		#region published property BevelWidth
		
		/// <summary>
		/// The default recorded for BevelWidth is an int, while the property type is TBevelWidth,
		/// so designers comparing against it rely on how that type compares with an integer.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute(1)]
		public new Elrevia.Vcl.Controls.TBevelWidth BevelWidth
		{
			get
			{
				return base.BevelWidth;
			}
			[param: System.Runtime.InteropServices.In]
			
			set
			{
				base.BevelWidth = value;
			}
		}
		#endregion
		
		#region published property BiDiMode
		
		[System.Runtime.CompilerServices.SpecialName]
		public new Elrevia.Vcl.Classes.TBiDiMode get_BiDiMode()
		{
			return base.BiDiMode;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public new void set_BiDiMode(Elrevia.Vcl.Classes.TBiDiMode Value)
		{
			base.BiDiMode = Value;
		}

		public new bool stored_BiDiMode()
		{
			return base.stored_BiDiMode();
		}

		#endregion
		
		#region published property BorderStyle
		
		/// <summary>
		/// Unlike the other properties in this class, BorderStyle is backed by this class's own
		/// field rather than by the base class.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) TBorderStyle.bsSingle)]
		public TBorderStyle BorderStyle
		{
			get
			{
				// Reads the field directly, so the value reflects the last accepted setting even
				// before the window has been rebuilt.
				return FBorderStyle;
			}
			
			set
			{
				// Goes through SetBorderStyle so that a real change always rebuilds the window;
				// writing FBorderStyle directly here would skip that.
				SetBorderStyle(value);
			}
		}
		#endregion
		
		#region published property Constraints
		
		/// <summary>
		/// No DefaultValue is declared, so designers have no default to compare the constraints
		/// object against.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		public new Elrevia.Vcl.Controls.TSizeConstraints Constraints
		{
			get
			{
				return base.Constraints;
			}
			[param: System.Runtime.InteropServices.In]
			
			set
			{
				base.Constraints = value;
			}
		}
		#endregion
		
		#region published property DockSite
		
		/// <summary>
		/// Pass-through; whether the box actually accepts docked controls is decided by the base
		/// class.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) 0)]
		public new bool DockSite
		{
			get
			{
				return base.DockSite;
			}
			
			set
			{
				base.DockSite = value;
			}
		}
		#endregion
		
		#region published property DragCursor
		
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short)(-12))]
		public new Elrevia.Vcl.Controls.TCursor DragCursor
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
		#endregion
		
		#region published property DragKind
		
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) Elrevia.Vcl.Controls.TDragKind.dkDrag)]
		public new Elrevia.Vcl.Controls.TDragKind DragKind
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
		#endregion
		
		#region published property DragMode
		
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) Elrevia.Vcl.Controls.TDragMode.dmManual)]
		public new Elrevia.Vcl.Controls.TDragMode DragMode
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
		#endregion
		
		#region inherited property Enabled
		
		/// <summary>
		/// The sections marked inherited use the get_/set_/stored_ method trio instead of a C#
		/// property, and carry no Browsable or DefaultValue attributes; each method forwards to the
		/// base class.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public new bool get_Enabled()
		{
			return base.Enabled;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public new void set_Enabled(bool Value)
		{
			base.Enabled = Value;
		}

		public new bool stored_Enabled()
		{
			return base.stored_Enabled();
		}

		#endregion
		
		#region inherited property Color
		
		[System.Runtime.CompilerServices.SpecialName]
		public new Elrevia.Vcl.Graphics.TColor get_Color()
		{
			return base.Color;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public new void set_Color(Elrevia.Vcl.Graphics.TColor Value)
		{
			base.Color = Value;
		}

		public new bool stored_Color()
		{
			return base.stored_Color();
		}

		#endregion
		
		#region inherited property Ctl3D
		
		/// <summary>
		/// The Ctl3D value read and written here is the same one CreateParams tests when choosing
		/// between WS_BORDER and WS_EX_CLIENTEDGE.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public new bool get_Ctl3D()
		{
			return base.Ctl3D;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public new void set_Ctl3D(bool Value)
		{
			base.Ctl3D = Value;
		}

		/// <summary>
		/// Forwards the base class's storage decision for Ctl3D unchanged.
		/// </summary>
		public new bool stored_Ctl3D()
		{
			return base.stored_Ctl3D();
		}

		#endregion
		
		#region inherited property Font
		
		[System.Runtime.CompilerServices.SpecialName]
		public new Elrevia.Vcl.Graphics.TFont get_Font()
		{
			return base.Font;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public new void set_Font(Elrevia.Vcl.Graphics.TFont Value)
		{
			base.Font = Value;
		}

		public new bool stored_Font()
		{
			return base.stored_Font();
		}

		#endregion
		
		#region published property ParentBiDiMode
		
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short)(-1))]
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
		#endregion
		
		#region published property ParentBackground
		
		/// <summary>
		/// Forwards to the inherited ParentBackground; this class adds only the designer
		/// attributes.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) 0)]
		public new bool ParentBackground
		{
			get
			{
				return base.ParentBackground;
			}
			
			set
			{
				base.ParentBackground = value;
			}
		}
		#endregion
		
		#region published property ParentColor
		
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short)(-1))]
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
		#endregion
		
		#region published property ParentCtl3D
		
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short)(-1))]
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
		#endregion
		
		#region published property ParentFont
		
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short)(-1))]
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
		#endregion
		
		#region published property ParentShowHint
		
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short)(-1))]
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
		#endregion
		
		#region published property PopupMenu
		
		/// <summary>
		/// The menu reference is stored by the base class; this redeclaration neither copies it nor
		/// checks its owner.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		public new Elrevia.Vcl.Menus.TPopupMenu PopupMenu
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
		#endregion
		
		#region inherited property ShowHint
		
		[System.Runtime.CompilerServices.SpecialName]
		public new bool get_ShowHint()
		{
			return base.ShowHint;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public new void set_ShowHint(bool Value)
		{
			base.ShowHint = Value;
		}

		public new bool stored_ShowHint()
		{
			return base.stored_ShowHint();
		}

		#endregion
		
		#region published property TabOrder
		
		/// <summary>
		/// Pass-through to the inherited tab order; any range checking or reordering of siblings
		/// happens in the base class.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short)(-1))]
		public new Elrevia.Vcl.Controls.TTabOrder TabOrder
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
		#endregion
		
		#region published property TabStop
		
		/// <summary>
		/// Pass-through; the constructor does not set TabStop, so its starting value comes from the
		/// base class.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) 0)]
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
		#endregion
		
		#region inherited property Visible
		
		/// <summary>
		/// Visible uses the inherited-style accessor methods, so showing or hiding the box is
		/// handled entirely by the base class.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public new bool get_Visible()
		{
			return base.Visible;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public new void set_Visible(bool Value)
		{
			base.Visible = Value;
		}

		public new bool stored_Visible()
		{
			return base.stored_Visible();
		}

		#endregion
		
		#region published event OnCanResize
		
		/// <summary>
		/// Synchronized on an instance method locks the object itself for the call, so this getter,
		/// its setter and the event accessors below serialize with each other on the same scroll
		/// box.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Elrevia.Vcl.Controls.TCanResizeEvent get_OnCanResize()
		{
			return base.get_OnCanResize();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnCanResize(Elrevia.Vcl.Controls.TCanResizeEvent Value)
		{
			base.set_OnCanResize(Value);
		}

		/// <summary>
		/// The event redeclaration forwards both add and remove to the base event, so handlers
		/// attached here and through the base class end up in the same place.
		/// </summary>
		public new event Elrevia.Vcl.Controls.TCanResizeEvent OnCanResize
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				// Subscribing goes straight to the base class; a handler added twice is added
				// twice, following normal delegate combination.
				base.OnCanResize += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnCanResize -= value;
			}
		}

		#endregion
		
		#region public event declaration for OnClick
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Elrevia.Vcl.Classes.TNotifyEvent get_OnClick()
		{
			return base.get_OnClick();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnClick(Elrevia.Vcl.Classes.TNotifyEvent Value)
		{
			base.set_OnClick(Value);
		}

		/// <summary>
		/// OnClick is the only event in this class that also has a stored_ method; it forwards the
		/// base decision on whether the handler is saved with the control.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new bool stored_OnClick()
		{
			return base.stored_OnClick();
		}

		/// <summary>
		/// Handlers attached here receive the click notifications raised by the base class; the
		/// csClickEvents flag set in the constructor is part of the style set this control keeps.
		/// </summary>
		public new event Elrevia.Vcl.Classes.TNotifyEvent OnClick
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.OnClick += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnClick -= value;
			}
		}

		#endregion
		
		#region published event OnConstrainedResize
		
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

		/// <summary>
		/// Forwards to the base OnConstrainedResize; the constraints it works with are the ones
		/// exposed through Constraints above.
		/// </summary>
		public new event Elrevia.Vcl.Controls.TConstrainedResizeEvent OnConstrainedResize
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.OnConstrainedResize += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnConstrainedResize -= value;
			}
		}

		#endregion
		
		#region published event OnContextPopup
		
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
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.OnContextPopup += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnContextPopup -= value;
			}
		}

		#endregion
		
		#region published event OnDblClick
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Elrevia.Vcl.Classes.TNotifyEvent get_OnDblClick()
		{
			return base.get_OnDblClick();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnDblClick(Elrevia.Vcl.Classes.TNotifyEvent Value)
		{
			base.set_OnDblClick(Value);
		}

		/// <summary>
		/// Double-click handlers are stored by the base class; the constructor keeps csDoubleClicks
		/// in the control style set.
		/// </summary>
		public new event Elrevia.Vcl.Classes.TNotifyEvent OnDblClick
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.OnDblClick += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnDblClick -= value;
			}
		}

		#endregion
		
		#region published event OnDockDrop
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Elrevia.Vcl.Controls.TDockDropEvent get_OnDockDrop()
		{
			return base.get_OnDockDrop();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnDockDrop(Elrevia.Vcl.Controls.TDockDropEvent Value)
		{
			base.set_OnDockDrop(Value);
		}

		/// <summary>
		/// Docking events forward to the base class; whether they are raised depends on the
		/// inherited DockSite and DragKind settings exposed above.
		/// </summary>
		public new event Elrevia.Vcl.Controls.TDockDropEvent OnDockDrop
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.OnDockDrop += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnDockDrop -= value;
			}
		}

		#endregion
		
		#region published event OnDockOver
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Elrevia.Vcl.Controls.TDockOverEvent get_OnDockOver()
		{
			return base.get_OnDockOver();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnDockOver(Elrevia.Vcl.Controls.TDockOverEvent Value)
		{
			base.set_OnDockOver(Value);
		}

		public new event Elrevia.Vcl.Controls.TDockOverEvent OnDockOver
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.OnDockOver += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnDockOver -= value;
			}
		}

		#endregion
		
		#region published event OnDragDrop
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Elrevia.Vcl.Controls.TDragDropEvent get_OnDragDrop()
		{
			return base.get_OnDragDrop();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnDragDrop(Elrevia.Vcl.Controls.TDragDropEvent Value)
		{
			base.set_OnDragDrop(Value);
		}

		public new event Elrevia.Vcl.Controls.TDragDropEvent OnDragDrop
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.OnDragDrop += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnDragDrop -= value;
			}
		}

		#endregion
		
		#region published event OnDragOver
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Elrevia.Vcl.Controls.TDragOverEvent get_OnDragOver()
		{
			return base.get_OnDragOver();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnDragOver(Elrevia.Vcl.Controls.TDragOverEvent Value)
		{
			base.set_OnDragOver(Value);
		}

		public new event Elrevia.Vcl.Controls.TDragOverEvent OnDragOver
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.OnDragOver += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnDragOver -= value;
			}
		}

		#endregion
		
		#region published event OnEndDock
		
		/// <summary>
		/// OnEndDock uses the same TEndDragEvent delegate type as OnEndDrag, so one handler method
		/// can be attached to both.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Elrevia.Vcl.Controls.TEndDragEvent get_OnEndDock()
		{
			return base.get_OnEndDock();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnEndDock(Elrevia.Vcl.Controls.TEndDragEvent Value)
		{
			base.set_OnEndDock(Value);
		}

		public new event Elrevia.Vcl.Controls.TEndDragEvent OnEndDock
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.OnEndDock += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnEndDock -= value;
			}
		}

		#endregion
		
		#region published event OnEndDrag
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Elrevia.Vcl.Controls.TEndDragEvent get_OnEndDrag()
		{
			return base.get_OnEndDrag();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnEndDrag(Elrevia.Vcl.Controls.TEndDragEvent Value)
		{
			base.set_OnEndDrag(Value);
		}

		public new event Elrevia.Vcl.Controls.TEndDragEvent OnEndDrag
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.OnEndDrag += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnEndDrag -= value;
			}
		}

		#endregion
		
		#region published event OnEnter
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Elrevia.Vcl.Classes.TNotifyEvent get_OnEnter()
		{
			return base.get_OnEnter();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnEnter(Elrevia.Vcl.Classes.TNotifyEvent Value)
		{
			base.set_OnEnter(Value);
		}

		/// <summary>
		/// Focus events OnEnter and OnExit forward to the base class like the rest.
		/// </summary>
		public new event Elrevia.Vcl.Classes.TNotifyEvent OnEnter
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.OnEnter += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnEnter -= value;
			}
		}

		#endregion
		
		#region published event OnExit
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Elrevia.Vcl.Classes.TNotifyEvent get_OnExit()
		{
			return base.get_OnExit();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnExit(Elrevia.Vcl.Classes.TNotifyEvent Value)
		{
			base.set_OnExit(Value);
		}

		public new event Elrevia.Vcl.Classes.TNotifyEvent OnExit
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.OnExit += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnExit -= value;
			}
		}

		#endregion
		
		#region published event OnGetSiteInfo
		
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
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.OnGetSiteInfo += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnGetSiteInfo -= value;
			}
		}

		#endregion
		
		#region published event OnMouseDown
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Elrevia.Vcl.Controls.TMouseEvent get_OnMouseDown()
		{
			return base.get_OnMouseDown();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnMouseDown(Elrevia.Vcl.Controls.TMouseEvent Value)
		{
			base.set_OnMouseDown(Value);
		}

		/// <summary>
		/// OnMouseDown and OnMouseUp share the TMouseEvent delegate type, while OnMouseMove below
		/// uses its own type.
		/// </summary>
		public new event Elrevia.Vcl.Controls.TMouseEvent OnMouseDown
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.OnMouseDown += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnMouseDown -= value;
			}
		}

		#endregion
		
		#region published event OnMouseMove
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Elrevia.Vcl.Controls.TMouseMoveEvent get_OnMouseMove()
		{
			return base.get_OnMouseMove();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnMouseMove(Elrevia.Vcl.Controls.TMouseMoveEvent Value)
		{
			base.set_OnMouseMove(Value);
		}

		public new event Elrevia.Vcl.Controls.TMouseMoveEvent OnMouseMove
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.OnMouseMove += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnMouseMove -= value;
			}
		}

		#endregion
		
		#region published event OnMouseUp
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Elrevia.Vcl.Controls.TMouseEvent get_OnMouseUp()
		{
			return base.get_OnMouseUp();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnMouseUp(Elrevia.Vcl.Controls.TMouseEvent Value)
		{
			base.set_OnMouseUp(Value);
		}

		public new event Elrevia.Vcl.Controls.TMouseEvent OnMouseUp
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.OnMouseUp += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnMouseUp -= value;
			}
		}

		#endregion
		
		#region published event OnMouseWheel
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Elrevia.Vcl.Controls.TMouseWheelEvent get_OnMouseWheel()
		{
			return base.get_OnMouseWheel();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnMouseWheel(Elrevia.Vcl.Controls.TMouseWheelEvent Value)
		{
			base.set_OnMouseWheel(Value);
		}

		/// <summary>
		/// Wheel events forward to the base class; OnMouseWheelDown and OnMouseWheelUp share
		/// TMouseWheelUpDownEvent.
		/// </summary>
		public new event Elrevia.Vcl.Controls.TMouseWheelEvent OnMouseWheel
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.OnMouseWheel += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnMouseWheel -= value;
			}
		}

		#endregion
		
		#region published event OnMouseWheelDown
		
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
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.OnMouseWheelDown += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnMouseWheelDown -= value;
			}
		}

		#endregion
		
		#region published event OnMouseWheelUp
		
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
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.OnMouseWheelUp += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnMouseWheelUp -= value;
			}
		}

		#endregion
		
		#region published event OnResize
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Elrevia.Vcl.Classes.TNotifyEvent get_OnResize()
		{
			return base.get_OnResize();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnResize(Elrevia.Vcl.Classes.TNotifyEvent Value)
		{
			base.set_OnResize(Value);
		}

		/// <summary>
		/// Resize handlers go to the base class; the starting size set in the constructor is 185 by
		/// 41.
		/// </summary>
		public new event Elrevia.Vcl.Classes.TNotifyEvent OnResize
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.OnResize += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnResize -= value;
			}
		}

		#endregion
		
		#region published event OnStartDock
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Elrevia.Vcl.Controls.TStartDockEvent get_OnStartDock()
		{
			return base.get_OnStartDock();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnStartDock(Elrevia.Vcl.Controls.TStartDockEvent Value)
		{
			base.set_OnStartDock(Value);
		}

		public new event Elrevia.Vcl.Controls.TStartDockEvent OnStartDock
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.OnStartDock += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnStartDock -= value;
			}
		}

		#endregion
		
		#region published event OnStartDrag
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Elrevia.Vcl.Controls.TStartDragEvent get_OnStartDrag()
		{
			return base.get_OnStartDrag();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnStartDrag(Elrevia.Vcl.Controls.TStartDragEvent Value)
		{
			base.set_OnStartDrag(Value);
		}

		public new event Elrevia.Vcl.Controls.TStartDragEvent OnStartDrag
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.OnStartDrag += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnStartDrag -= value;
			}
		}

		#endregion
		
		#region published event OnUnDock
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Elrevia.Vcl.Controls.TUnDockEvent get_OnUnDock()
		{
			return base.get_OnUnDock();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnUnDock(Elrevia.Vcl.Controls.TUnDockEvent Value)
		{
			base.set_OnUnDock(Value);
		}

		/// <summary>
		/// Last of the forwarded events; like the others, remove unsubscribes from the base event
		/// directly.
		/// </summary>
		public new event Elrevia.Vcl.Controls.TUnDockEvent OnUnDock
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				base.OnUnDock += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnUnDock -= value;
			}
		}

		#endregion
		
		#region class reference
		
		/// <summary>
		/// Class-reference type for TScrollBox: it links to the parent's class reference and can
		/// create scroll boxes without the caller naming the TScrollBox type.
		/// </summary>
		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		[System.CLSCompliantAttribute(false)]
		public class MetaTScrollBox : TScrollingWinControl.MetaTScrollingWinControl
		{
			/// <summary>
			/// Shared instance created once in the static constructor; other code reaches the
			/// TScrollBox class reference through this field.
			/// </summary>
			public static TScrollBox.MetaTScrollBox Instance;
			
			public MetaTScrollBox()
			{
				// Records which runtime type this class reference describes.
				FInstanceTypeHandle = typeof(TScrollBox).TypeHandle;
				// Links to the parent class reference's shared instance, chaining the class
				// references in the same order as the class hierarchy.
				FClassParent = TScrollingWinControl.MetaTScrollingWinControl.Instance;
			}
			
			/// <summary>
			/// Creates the shared instance first, then makes sure the TScrollBox class constructor,
			/// and so the type named Unit, has run before scroll boxes are built through this
			/// reference.
			/// </summary>
			static MetaTScrollBox()
			{
				Instance = new TScrollBox.MetaTScrollBox();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TScrollBox).TypeHandle);
			}
			
			/// <summary>
			/// Creates and returns a new TScrollBox owned by AOwner through the ordinary
			/// constructor, so instances made this way get the same style, size and border
			/// defaults.
			/// </summary>
			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
				return new TScrollBox(AOwner);
			}
		}
		
		#endregion
	}
}
