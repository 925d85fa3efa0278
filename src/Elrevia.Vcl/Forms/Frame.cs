/*
 * Defines TFrame, a concrete frame control that adds no state of its own. Every property, accessor
 * method and event re-declared here with new simply forwards to the same member of TCustomFrame or
 * its ancestors. The re-declarations mark members Browsable(true) and attach DefaultValue
 * attributes, so designers and property browsers inspecting TFrame see them, while reads and
 * writes still land in the inherited storage. Event handler accessors are marked Synchronized, so
 * calls through a TFrame reference lock on the instance before forwarding. A nested MetaTFrame
 * singleton records TFrame's type handle, links to the parent frame's meta object and builds
 * TFrame instances from an owner, while static constructors force Unit and TFrame initialization
 * to run.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Menus;
namespace Elrevia.Vcl.Forms
{
	/// <summary>
	/// Members are hidden with new rather than overridden, so a caller holding this object through
	/// a TCustomFrame or other base-typed reference reaches the base members directly and skips the
	/// attributes and locks declared here. Only access through a TFrame-typed reference goes
	/// through this layer.
	/// </summary>
	public class TFrame : TCustomFrame
	{

		/// <summary>
		/// Align keeps no value in TFrame, so any side effect of assigning it comes from the base
		/// setter.
		/// </summary>
		[DefaultValue((short)0)]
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


		/// <summary>
		/// Anchors is exposed here as a pair of plain methods rather than a property, and both
		/// methods read and write the inherited Anchors property. NoInlining keeps each one as a
		/// real call that the JIT will not fold into its caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public new TAnchors get_Anchors()
		{
			return base.Anchors;
		}


		/// <summary>
		/// Passes the value unchanged to the inherited Anchors setter, so any rejection or
		/// adjustment of the value happens there.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public new void set_Anchors(TAnchors value)
		{
			base.Anchors = value;
		}


		/// <summary>
		/// Returns exactly what the base stored_Anchors reports, and nothing in TFrame changes the
		/// answer.
		/// </summary>
		public new bool stored_Anchors()
		{
			return base.stored_Anchors();
		}


		/// <summary>
		/// DefaultValue is only metadata for tools that read attributes. It does not initialize the
		/// property, which keeps whatever value the base constructor leaves.
		/// </summary>
		[DefaultValue((short)-1)]
		[Browsable(true)]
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

		/// <summary>
		/// Follows the same forwarding pattern as the other properties, so setting it through a
		/// TFrame reference or a base reference reaches the same inherited state.
		/// </summary>
		[DefaultValue((short)0)]
		[Browsable(true)]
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


		/// <summary>
		/// BiDiMode uses the same get_, set_ and stored_ trio as Anchors and delegates to the
		/// inherited BiDiMode property. ParentBiDiMode further down is a separate forwarded flag.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public new TBiDiMode get_BiDiMode()
		{
			return base.BiDiMode;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public new void set_BiDiMode(TBiDiMode value)
		{
			base.BiDiMode = value;
		}


		/// <summary>
		/// Unlike the accessors, this check has no NoInlining attribute; it forwards once and
		/// returns the base result.
		/// </summary>
		public new bool stored_BiDiMode()
		{
			return base.stored_BiDiMode();
		}


		/// <summary>
		/// The getter returns the inherited TSizeConstraints object and makes no copy of it. The
		/// setter hands the new object straight to the base setter, so the base decides how it is
		/// stored.
		/// </summary>
		[Browsable(true)]

		public new TSizeConstraints Constraints
		{
			get
			{
				return base.Constraints;
			}
			set
			{
				base.Constraints = value;
			}
		}
		


		/// <summary>
		/// DockSite is forwarded as is, so whether this frame accepts docked controls depends
		/// entirely on the inherited state.
		/// </summary>
		[DefaultValue((short)0)]

		[Browsable(true)]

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
		


		/// <summary>
		/// The designer default is the TCursor value given in the attribute, but the property still
		/// returns whatever the base holds.
		/// </summary>
		[DefaultValue((short)-12)]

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
		


		/// <summary>
		/// DragKind and DragMode are independent forwarded settings, and TFrame does not make
		/// either one depend on the other.
		/// </summary>
		[DefaultValue((short)0)]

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


		[DefaultValue((short)0)]

		[Browsable(true)]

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


		/// <summary>
		/// Enabled, Color, Ctl3D, Font, ShowHint and Visible follow the method-trio pattern with
		/// NoInlining accessors. Each call forwards once to the base and takes no lock, unlike the
		/// event accessors further down.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public new bool get_Enabled()
		{
			return base.Enabled;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public new void set_Enabled(bool value)
		{
			base.Enabled = value;
		}


		/// <summary>
		/// Returns the base's answer unchanged, and the NoInlining attribute is not applied to this
		/// check.
		/// </summary>
		public new bool stored_Enabled()
		{
			return base.stored_Enabled();
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public new TColor get_Color()
		{
			return base.Color;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public new void set_Color(TColor value)
		{
			base.Color = value;
		}


		public new bool stored_Color()
		{
			return base.stored_Color();
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public new bool get_Ctl3D()
		{
			return base.Ctl3D;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public new void set_Ctl3D(bool value)
		{
			base.Ctl3D = value;
		}


		public new bool stored_Ctl3D()
		{
			return base.stored_Ctl3D();
		}


		/// <summary>
		/// Returns the inherited font object. The setter passes the caller's TFont to the base
		/// setter, so the base decides whether the font is copied or kept by reference.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public new TFont get_Font()
		{
			return base.Font;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public new void set_Font(TFont value)
		{
			base.Font = value;
		}


		public new bool stored_Font()
		{
			return base.stored_Font();
		}


		/// <summary>
		/// The Parent flags are forwarded one to one. TFrame keeps no link between a flag such as
		/// ParentFont and its value such as Font, so any rule tying them together lives in the
		/// base.
		/// </summary>
		[DefaultValue((short)-1)]

		[Browsable(true)]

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
		


		[DefaultValue((short)-1)]

		[Browsable(true)]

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
		


		[DefaultValue((short)-1)]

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
		


		[DefaultValue((short)-1)]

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
		


		[DefaultValue((short)-1)]

		[Browsable(true)]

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
		


		[DefaultValue((short)-1)]

		[Browsable(true)]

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
		/// TFrame holds no menu reference of its own, so assigning null or another menu goes
		/// straight to the base setter.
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
		


		[MethodImpl(MethodImplOptions.NoInlining)]
		public new bool get_ShowHint()
		{
			return base.ShowHint;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public new void set_ShowHint(bool value)
		{
			base.ShowHint = value;
		}


		public new bool stored_ShowHint()
		{
			return base.stored_ShowHint();
		}


		/// <summary>
		/// TabOrder and TabStop are forwarded separately, and any ordering among sibling controls
		/// is kept by the base.
		/// </summary>
		[DefaultValue((short)-1)]

		[Browsable(true)]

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
		


		[DefaultValue((short)0)]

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
		


		[MethodImpl(MethodImplOptions.NoInlining)]
		public new bool get_Visible()
		{
			return base.Visible;
		}


		/// <summary>
		/// Forwards to the inherited Visible setter, so any showing or hiding work happens in the
		/// base.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public new void set_Visible(bool value)
		{
			base.Visible = value;
		}


		public new bool stored_Visible()
		{
			return base.stored_Visible();
		}


		/// <summary>
		/// Synchronized locks on this TFrame instance for the length of the call. Reading or
		/// replacing the handler through TFrame therefore cannot interleave with another locked
		/// accessor on the same object, while the base call still decides what handler is stored.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TAlignInsertBeforeEvent get_OnAlignInsertBefore()
		{
			return base.get_OnAlignInsertBefore();
		}


		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnAlignInsertBefore(TAlignInsertBeforeEvent value)
		{
			base.set_OnAlignInsertBefore(value);
		}
		


		/// <summary>
		/// Subscribing through a TFrame reference goes through these locked accessors, which
		/// forward += and -= to the base event. Removing a handler that was never added is handled
		/// however the base event handles it.
		/// </summary>
		public new event TAlignInsertBeforeEvent OnAlignInsertBefore
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnAlignInsertBefore += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnAlignInsertBefore -= value;
			}
		}
		

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TAlignPositionEvent get_OnAlignPosition()
		{
			return base.get_OnAlignPosition();
		}


		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnAlignPosition(TAlignPositionEvent value)
		{
			base.set_OnAlignPosition(value);
		}
		


		public new event TAlignPositionEvent OnAlignPosition
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnAlignPosition += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnAlignPosition -= value;
			}
		}
		

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TCanResizeEvent get_OnCanResize()
		{
			return base.get_OnCanResize();
		}


		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnCanResize(TCanResizeEvent value)
		{
			base.set_OnCanResize(value);
		}
		


		public new event TCanResizeEvent OnCanResize
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnCanResize += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnCanResize -= value;
			}
		}
		

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TNotifyEvent get_OnClick()
		{
			return base.get_OnClick();
		}


		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnClick(TNotifyEvent value)
		{
			base.set_OnClick(value);
		}


		/// <summary>
		/// OnClick is the only event here with a stored_ check, and unlike the property stored_
		/// methods this check is Synchronized.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new bool stored_OnClick()
		{
			return base.stored_OnClick();
		}
		


		/// <summary>
		/// The add and remove accessors lock on the instance like the get_ and set_ pair, so all
		/// four OnClick entry points on TFrame are serialized per object.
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
		public new TConstrainedResizeEvent get_OnConstrainedResize()
		{
			return base.get_OnConstrainedResize();
		}


		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnConstrainedResize(TConstrainedResizeEvent value)
		{
			base.set_OnConstrainedResize(value);
		}
		


		public new event TConstrainedResizeEvent OnConstrainedResize
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnConstrainedResize += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnConstrainedResize -= value;
			}
		}
		

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TContextPopupEvent get_OnContextPopup()
		{
			return base.get_OnContextPopup();
		}


		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnContextPopup(TContextPopupEvent value)
		{
			base.set_OnContextPopup(value);
		}
		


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
		public new void set_OnDblClick(TNotifyEvent value)
		{
			base.set_OnDblClick(value);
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
		public new TDockDropEvent get_OnDockDrop()
		{
			return base.get_OnDockDrop();
		}


		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnDockDrop(TDockDropEvent value)
		{
			base.set_OnDockDrop(value);
		}
		


		public new event TDockDropEvent OnDockDrop
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnDockDrop += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnDockDrop -= value;
			}
		}
		


		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TDockOverEvent get_OnDockOver()
		{
			return base.get_OnDockOver();
		}


		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnDockOver(TDockOverEvent value)
		{
			base.set_OnDockOver(value);
		}
		


		public new event TDockOverEvent OnDockOver
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnDockOver += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnDockOver -= value;
			}
		}
		


		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TDragDropEvent get_OnDragDrop()
		{
			return base.get_OnDragDrop();
		}


		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnDragDrop(TDragDropEvent value)
		{
			base.set_OnDragDrop(value);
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
		public new void set_OnDragOver(TDragOverEvent value)
		{
			base.set_OnDragOver(value);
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
		/// OnEndDock uses the same TEndDragEvent delegate type as OnEndDrag but forwards to the
		/// separate base get_OnEndDock and set_OnEndDock pair.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TEndDragEvent get_OnEndDock()
		{
			return base.get_OnEndDock();
		}


		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnEndDock(TEndDragEvent value)
		{
			base.set_OnEndDock(value);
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
		public new void set_OnEndDrag(TEndDragEvent value)
		{
			base.set_OnEndDrag(value);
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
		public new void set_OnEnter(TNotifyEvent value)
		{
			base.set_OnEnter(value);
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
		public new void set_OnExit(TNotifyEvent value)
		{
			base.set_OnExit(value);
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
		

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TGetSiteInfoEvent get_OnGetSiteInfo()
		{
			return base.get_OnGetSiteInfo();
		}


		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnGetSiteInfo(TGetSiteInfoEvent value)
		{
			base.set_OnGetSiteInfo(value);
		}
		


		public new event TGetSiteInfoEvent OnGetSiteInfo
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnGetSiteInfo += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnGetSiteInfo -= value;
			}
		}
		


		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TMouseEvent get_OnMouseDown()
		{
			return base.get_OnMouseDown();
		}


		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnMouseDown(TMouseEvent value)
		{
			base.set_OnMouseDown(value);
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
		public new void set_OnMouseMove(TMouseMoveEvent value)
		{
			base.set_OnMouseMove(value);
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
		public new void set_OnMouseUp(TMouseEvent value)
		{
			base.set_OnMouseUp(value);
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
		


		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TMouseWheelEvent get_OnMouseWheel()
		{
			return base.get_OnMouseWheel();
		}


		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnMouseWheel(TMouseWheelEvent value)
		{
			base.set_OnMouseWheel(value);
		}
		


		public new event TMouseWheelEvent OnMouseWheel
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnMouseWheel += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnMouseWheel -= value;
			}
		}
		

		/// <summary>
		/// OnMouseWheelDown and OnMouseWheelUp share TMouseWheelUpDownEvent, while OnMouseWheel
		/// uses its own TMouseWheelEvent delegate type.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TMouseWheelUpDownEvent get_OnMouseWheelDown()
		{
			return base.get_OnMouseWheelDown();
		}


		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnMouseWheelDown(TMouseWheelUpDownEvent value)
		{
			base.set_OnMouseWheelDown(value);
		}
		


		public new event TMouseWheelUpDownEvent OnMouseWheelDown
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnMouseWheelDown += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnMouseWheelDown -= value;
			}
		}
		


		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TMouseWheelUpDownEvent get_OnMouseWheelUp()
		{
			return base.get_OnMouseWheelUp();
		}


		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnMouseWheelUp(TMouseWheelUpDownEvent value)
		{
			base.set_OnMouseWheelUp(value);
		}
		


		public new event TMouseWheelUpDownEvent OnMouseWheelUp
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnMouseWheelUp += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnMouseWheelUp -= value;
			}
		}
		

		/// <summary>
		/// OnResize uses the plain TNotifyEvent, unlike OnCanResize and OnConstrainedResize, which
		/// have their own delegate types.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TNotifyEvent get_OnResize()
		{
			return base.get_OnResize();
		}


		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnResize(TNotifyEvent value)
		{
			base.set_OnResize(value);
		}
		


		public new event TNotifyEvent OnResize
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnResize += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnResize -= value;
			}
		}
		

		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TStartDockEvent get_OnStartDock()
		{
			return base.get_OnStartDock();
		}


		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnStartDock(TStartDockEvent value)
		{
			base.set_OnStartDock(value);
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
		public new void set_OnStartDrag(TStartDragEvent value)
		{
			base.set_OnStartDrag(value);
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
		/// This is the last forwarded event, and it follows the same locked get_, set_, add and
		/// remove pattern as the others.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TUnDockEvent get_OnUnDock()
		{
			return base.get_OnUnDock();
		}


		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnUnDock(TUnDockEvent value)
		{
			base.set_OnUnDock(value);
		}
		


		public new event TUnDockEvent OnUnDock
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnUnDock += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnUnDock -= value;
			}
		}


		/// <summary>
		/// This meta object describes TFrame: it holds TFrame's runtime type handle, points at the
		/// meta object for TCustomFrame, and builds new frames from an owner.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTFrame : TCustomFrame.MetaTCustomFrame
		{

			/// <summary>
			/// Singleton set by the static constructor below, before TFrame's class constructor is
			/// made to run.
			/// </summary>
			public static TFrame.MetaTFrame Instance;

			public MetaTFrame()
			{
				// Records which runtime type this meta object stands for.
				FInstanceTypeHandle = typeof(TFrame).TypeHandle;
				// Reading the parent's static Instance can trigger that class's type initializer
				// first under CLR rules. Whatever value it holds at that moment becomes the parent
				// link, which chains the TFrame meta object to the TCustomFrame one.
				FClassParent = TCustomFrame.MetaTCustomFrame.Instance;
			}
			
			/// <summary>
			/// Instance is assigned before TFrame's class constructor runs. If TFrame's
			/// initialization, or Unit's, which it triggers, reads MetaTFrame.Instance on this
			/// thread, it finds the singleton already set rather than null.
			/// </summary>
			static MetaTFrame()
			{
				TFrame.MetaTFrame.Instance = new TFrame.MetaTFrame();
				// RunClassConstructor runs a type initializer at most once, so this call does
				// nothing if TFrame was already initialized.
				RuntimeHelpers.RunClassConstructor(typeof(TFrame).TypeHandle);
			}
			

			/// <summary>
			/// Creates a TFrame owned by AOwner, so code holding only the meta object can make
			/// instances without naming TFrame. AOwner is passed to the constructor without any
			/// check.
			/// </summary>
			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TFrame(AOwner);
			}
		}

		/// <summary>
		/// Forces Unit's type initializer to run before TFrame is first used, and repeated calls do
		/// nothing once it has run.
		/// </summary>
		static TFrame()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		
		/// <summary>
		/// Passes the owner to TCustomFrame. TFrame declares no fields, so all setup, including the
		/// handling of a null owner, happens in the base constructor.
		/// </summary>
		public TFrame(Component AOwner) : base(AOwner)
		{
		}
	}
}
