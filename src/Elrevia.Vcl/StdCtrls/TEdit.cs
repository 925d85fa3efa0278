/*
 * Publishes the single-line edit for designers by re-declaring inherited members. Every property
 * reads and writes the TCustomEdit member of the same name and adds only designer attributes.
 * OnChange and OnClick are exposed both as get_/set_ methods and as events, and every one of their
 * accessors is synchronized. The nested MetaTEdit keeps one shared instance that records TEdit's
 * type handle and its parent meta object, and builds a TEdit from an owner. Loading MetaTEdit
 * forces TEdit's static constructor, and that one forces the Unit class's, so the unit is
 * initialized before the first edit exists.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Menus;

namespace Elrevia.Vcl.StdCtrls
{
	/// <summary>The single-line edit of forms: TCustomEdit with its properties published.</summary>
	public class TEdit : TCustomEdit
	{
		static TEdit()
		{
			// Forces the static constructor of this namespace's Unit class before any TEdit member
			// is used; the runtime runs a type's static constructor at most once, so a later call
			// does no further work.
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		/// <summary>
		/// Ownership is handled entirely by the TCustomEdit constructor, because TEdit declares no
		/// fields of its own.
		/// </summary>
		public TEdit(Component AOwner) : base(AOwner)
		{
		}

		[Browsable(true)]
		[DefaultValue(((short)(-1)))]
		public new bool AutoSelect
		{
			get { return base.AutoSelect; }
			set { base.AutoSelect = value; }
		}

		[Browsable(true)]
		[DefaultValue(((short)(-1)))]
		public new bool AutoSize
		{
			get { return base.AutoSize; }
			set { base.AutoSize = value; }
		}

		[Browsable(true)]
		[DefaultValue(((short)1))]
		public new TBorderStyle BorderStyle
		{
			get { return base.BorderStyle; }
			set { base.BorderStyle = value; }
		}

		[Browsable(true)]
		[DefaultValue(((short)0))]
		public new TEditCharCase CharCase
		{
			get { return base.CharCase; }
			set { base.CharCase = value; }
		}

		[Browsable(true)]
		public new bool Ctl3D
		{
			get { return base.Ctl3D; }
			set { base.Ctl3D = value; }
		}

		[Browsable(true)]
		[DefaultValue(((short)(-1)))]
		public new bool HideSelection
		{
			get { return base.HideSelection; }
			set { base.HideSelection = value; }
		}

		[Browsable(true)]
		[DefaultValue(0)]
		public new int MaxLength
		{
			get { return base.MaxLength; }
			set { base.MaxLength = value; }
		}

		[Browsable(true)]
		[DefaultValue(((short)0))]
		public new bool OEMConvert
		{
			get { return base.OEMConvert; }
			set { base.OEMConvert = value; }
		}

		[Browsable(true)]
		public new bool ParentColor
		{
			get { return base.ParentColor; }
			set { base.ParentColor = value; }
		}

		[Browsable(true)]
		public new bool ParentFont
		{
			get { return base.ParentFont; }
			set { base.ParentFont = value; }
		}

		[Browsable(true)]
		public new bool ParentShowHint
		{
			get { return base.ParentShowHint; }
			set { base.ParentShowHint = value; }
		}

		[Browsable(true)]
		public new TPopupMenu PopupMenu
		{
			get { return base.PopupMenu; }
			set { base.PopupMenu = value; }
		}

		[Browsable(true)]
		[DefaultValue(((short)0))]
		public new bool ReadOnly
		{
			get { return base.ReadOnly; }
			set { base.ReadOnly = value; }
		}

		[Browsable(true)]
		public new string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}

		/// <summary>
		/// Synchronized makes the runtime lock on this TEdit for the call, so these get_/set_
		/// methods and the event accessors below never run at the same time on one instance.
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
		/// Handlers added or removed here go through the base OnChange accessors, so they end up in
		/// the same place as values passed to set_OnChange.
		/// </summary>
		public new event TNotifyEvent OnChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.OnChange += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.OnChange -= value; }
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
		/// OnClick follows the same pattern as OnChange: synchronized accessors that only forward
		/// to the TCustomEdit event.
		/// </summary>
		public new event TNotifyEvent OnClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { base.OnClick += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { base.OnClick -= value; }
		}

		/// <summary>
		/// ComVisible(false) keeps the meta class out of COM type export, and CLSCompliant(false)
		/// exempts it from CLS checks.
		/// </summary>
		[ComVisible(false), CLSCompliant(false)]
		public class MetaTEdit : TCustomEdit.MetaTCustomEdit
		{
			/// <summary>
			/// The one shared MetaTEdit, which the static constructor assigns.
			/// </summary>
			public static TEdit.MetaTEdit Instance;

			public MetaTEdit()
			{
				// Records which type this meta object creates and links it to TCustomEdit's meta
				// instance, so following FClassParent from here leads from TEdit to TCustomEdit.
				FInstanceTypeHandle = typeof(TEdit).TypeHandle;
				FClassParent = TCustomEdit.MetaTCustomEdit.Instance;
			}

			static MetaTEdit()
			{
				// Instance is assigned before TEdit's static constructor is forced, so it is
				// already set while TEdit and the Unit class behind it initialize.
				Instance = new TEdit.MetaTEdit();
				RuntimeHelpers.RunClassConstructor(typeof(TEdit).TypeHandle);
			}

			/// <summary>
			/// Returns a new TEdit owned by AOwner, so code that holds only this meta object can
			/// create the control without naming TEdit.
			/// </summary>
			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TEdit(AOwner);
			}
		}
	}
}
