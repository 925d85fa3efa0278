/*
 * Base for the edit controls: it builds an EDIT window subclass, adds style bits from its fields,
 * and reads the text, selection and modified flag from the window by sending edit messages.
 * Settings that map to creation styles force RecreateWnd. MaxLength and ReadOnly instead go to a
 * live window by message. CreateWnd and DestroyWnd carry the modified flag and the length limit
 * across window recreation. Change notifications arrive through CN_COMMAND and reach OnChange
 * through Change.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Messages;

namespace Elrevia.Vcl.StdCtrls
{
	/// <summary>
	/// Base of the single- and multi-line edit controls: a subclassed Windows EDIT whose text,
	/// selection and modified flag live in the window while it exists.
	/// </summary>
	public class TCustomEdit : TWinControl
	{
		/// <summary>
		/// Stored so the limit can be pushed again into every new window; it is sent as the
		/// EM_LIMITTEXT value.
		/// </summary>
		internal int FMaxLength;
		internal TBorderStyle FBorderStyle;
		internal bool FReadOnly;
		internal bool FAutoSelect;
		internal bool FHideSelection;
		internal bool FOEMConvert;
		internal TEditCharCase FCharCase;
		/// <summary>
		/// True only while base.CreateWnd runs, so EN_CHANGE sent during window creation does not
		/// raise Change.
		/// </summary>
		internal bool FCreating;
		/// <summary>
		/// Holds the modified flag while no window exists: it is saved in DestroyWnd and pushed
		/// into the next window by CreateWnd.
		/// </summary>
		internal bool FModified;
		internal TNotifyEvent FOnChange;

		static TCustomEdit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
		}

		/// <summary>
		/// Defaults are a 121 by 25 tab stop with a single border, auto-select and hidden
		/// selection. Max length, read-only, OEM conversion and character case start at their zero
		/// values.
		/// </summary>
		public TCustomEdit(Component AOwner) : base(AOwner)
		{
			this.ControlStyle = TControlStyle.csClickEvents | TControlStyle.csSetCaption | TControlStyle.csDoubleClicks;
			this.Width = 121;
			this.Height = 25;
			this.TabStop = true;
			this.ParentColor = false;
			FBorderStyle = TBorderStyle.bsSingle;
			FAutoSelect = true;
			FHideSelection = true;
		}

		#region Window

		protected internal override void CreateParams(ref TCreateParams Params)
		{
			base.CreateParams(ref Params);
			CreateSubClass(ref Params, "EDIT");
			// Each lookup table is indexed by an enum ordinal or by 0/1 for a bool. For example,
			// FReadOnly true takes ReadOnlys[1]. These bits are read only at window creation,
			// which is why the matching setters recreate the window.
			Params.Style = Params.Style | 0xC0u /* ES_AUTOHSCROLL | ES_AUTOVSCROLL */ | Unit.BorderStyles[(int)FBorderStyle] | Unit.ReadOnlys[FReadOnly ? 1 : 0] | Unit.EditCharCases[(int)FCharCase] | Unit.HideSelections[FHideSelection ? 1 : 0] | Unit.OEMConverts[FOEMConvert ? 1 : 0];
			// For a 3D single border on new-style controls, the flat WS_BORDER is replaced by the
			// sunken client-edge extended style.
			if (Elrevia.Vcl.Controls.Unit.NewStyleControls && Ctl3D && FBorderStyle == TBorderStyle.bsSingle)
			{
				Params.Style = Params.Style & ~Elrevia.Vcl.Windows.Unit.WS_BORDER;
				Params.ExStyle = Params.ExStyle | 0x00000200u /* WS_EX_CLIENTEDGE */;
			}
		}

		protected internal override void CreateWnd()
		{
			FCreating = true;
			try
			{
				base.CreateWnd();
			}
			finally
			{
				FCreating = false;
			}
			// Placed after the try/finally, so it runs only when base.CreateWnd succeeded. It
			// reapplies the stored limit, then writes FModified into the new window through
			// SetModified.
			DoSetMaxLength(FMaxLength);
			Modified = FModified;
		}

		protected internal override void DestroyWnd()
		{
			// Read from the window before it is destroyed, because after base.DestroyWnd only the
			// cached field can answer Modified.
			FModified = Modified;
			base.DestroyWnd();
		}

		protected internal virtual void DoSetMaxLength(int Value)
		{
			// A limit of 0 asks Windows for its default maximum rather than allowing no text at
			// all.
			Unit.SendMessage(Handle, 197 /* EM_LIMITTEXT */, Value, 0);
		}

		protected internal virtual void Change()
		{
			// Changed runs first, then the single OnChange handler if one is assigned.
			Changed();
			if (FOnChange != null)
				FOnChange(this);
		}

		[MessageMethod(Elrevia.Vcl.Controls.Unit.CN_COMMAND)]
		public virtual void CNCommand(ref TWMCommand Message)
		{
			// Only EN_CHANGE is handled here; other notification codes are ignored.
			if (Message.NotifyCode == 0x0300 /* EN_CHANGE */ && !FCreating)
				Change();
		}

		[MessageMethod(Elrevia.Vcl.Controls.Unit.CM_ENTER)]
		public override void CMEnter(ref TWMNoParams Message)
		{
			// A negative GetKeyState result means the left button is down. Selecting all only
			// otherwise keeps a mouse click that moved the focus free to place the caret.
			if (FAutoSelect && (Elrevia.Vcl.Windows.Unit.GetKeyState(Elrevia.Vcl.Windows.Unit.VK_LBUTTON) >= 0))
				SelectAll();
			base.CMEnter(ref Message);
		}

		#endregion

		#region Text and selection

		public void Clear()
		{
			Elrevia.Vcl.Windows.Unit.SetWindowText(Handle, "");
		}

		public void ClearSelection()
		{
			// Replacing the selection with an empty string deletes it; wParam 0 marks the
			// replacement as not undoable.
			Messages.Unit.SendTextMessage(Handle, 194 /* EM_REPLACESEL */, 0, "");
		}

		public void SelectAll()
		{
			// Start 0 and end -1 select all of the text.
			Unit.SendMessage(Handle, 177 /* EM_SETSEL */, 0, -1);
		}

		protected internal virtual int GetSelStart()
		{
			// EM_GETSEL packs the start in the low word and the end in the high word. For example,
			// 0x00070003 gives a start of 3. Only 16 bits are kept, so positions past 65535 are
			// cut short.
			return Unit.SendMessage(Handle, 176 /* EM_GETSEL */, 0, 0) & 0xFFFF;
		}

		protected internal virtual void SetSelStart(int Value)
		{
			// Equal start and end collapse the selection to a caret at Value, dropping any
			// selected length.
			Unit.SendMessage(Handle, 177 /* EM_SETSEL */, Value, Value);
		}

		protected internal virtual int GetSelLength()
		{
			int Sel = Unit.SendMessage(Handle, 176 /* EM_GETSEL */, 0, 0);
			// End minus start; with 0x00070003 that is 7 - 3 = 4.
			return (Sel >> 16 & 0xFFFF) - (Sel & 0xFFFF);
		}

		protected internal virtual void SetSelLength(int Value)
		{
			int Start = GetSelStart();
			// Keeps the current start and moves the end. For example, start 3 with Value 4 sends
			// EM_SETSEL 3, 7.
			Unit.SendMessage(Handle, 177 /* EM_SETSEL */, Start, Start + Value);
		}

		protected internal virtual string GetSelText()
		{
			// Copy counts from 1, hence the +1. A start of 3 and length 4 returns characters 4 to
			// 7 of Text.
			return Elrevia.Delphi.System.Unit.Copy(Text, GetSelStart() + 1, GetSelLength());
		}

		protected internal virtual void SetSelText(string Value)
		{
			// Replaces the selection, or inserts at the caret when nothing is selected.
			Messages.Unit.SendTextMessage(Handle, 194 /* EM_REPLACESEL */, 0, Value);
		}

		internal bool GetModified()
		{
			// While a window exists, its own flag is authoritative; otherwise the cached value
			// saved at DestroyWnd is returned.
			if (HandleAllocated())
				return Unit.SendMessage(Handle, 184 /* EM_GETMODIFY */, 0, 0) != 0;
			return FModified;
		}

		internal void SetModified(bool Value)
		{
			if (HandleAllocated())
				Unit.SendMessage(Handle, 185 /* EM_SETMODIFY */, Value ? 1 : 0, 0);
			// The cache is written even when a window exists, so it stays current if no window is
			// present later.
			FModified = Value;
		}

		#endregion

		#region Style setters

		internal void SetBorderStyle(TBorderStyle Value)
		{
			if (FBorderStyle != Value)
			{
				FBorderStyle = Value;
				// The border style is a creation style, so the window has to be rebuilt for
				// CreateParams to apply it.
				RecreateWnd();
			}
		}

		internal void SetCharCase(TEditCharCase Value)
		{
			if (FCharCase != Value)
			{
				FCharCase = Value;
				RecreateWnd();
			}
		}

		internal void SetHideSelection(bool Value)
		{
			if (FHideSelection != Value)
			{
				FHideSelection = Value;
				RecreateWnd();
			}
		}

		internal void SetMaxLength(int Value)
		{
			if (FMaxLength != Value)
			{
				FMaxLength = Value;
				// Without a window the value is only stored; CreateWnd sends it once the window
				// exists.
				if (HandleAllocated())
					DoSetMaxLength(Value);
			}
		}

		internal void SetOEMConvert(bool Value)
		{
			if (FOEMConvert != Value)
			{
				FOEMConvert = Value;
				RecreateWnd();
			}
		}

		internal void SetReadOnly(bool Value)
		{
			if (FReadOnly != Value)
			{
				FReadOnly = Value;
				// Changed on the live window by message rather than by recreation; FReadOnly also
				// feeds CreateParams for later windows.
				if (HandleAllocated())
					Unit.SendMessage(Handle, 207 /* EM_SETREADONLY */, Value ? 1 : 0, 0);
			}
		}

		#endregion

		#region Properties

		protected internal bool AutoSelect
		{
			get { return FAutoSelect; }
			set { FAutoSelect = value; }
		}

		protected internal TBorderStyle BorderStyle
		{
			get { return FBorderStyle; }
			set { SetBorderStyle(value); }
		}

		protected internal TEditCharCase CharCase
		{
			get { return FCharCase; }
			set { SetCharCase(value); }
		}

		protected internal bool HideSelection
		{
			get { return FHideSelection; }
			set { SetHideSelection(value); }
		}

		protected internal int MaxLength
		{
			get { return FMaxLength; }
			set { SetMaxLength(value); }
		}

		protected internal bool OEMConvert
		{
			get { return FOEMConvert; }
			set { SetOEMConvert(value); }
		}

		protected internal bool ReadOnly
		{
			get { return FReadOnly; }
			set { SetReadOnly(value); }
		}

		[Browsable(false)]
		public bool Modified
		{
			get { return GetModified(); }
			set { SetModified(value); }
		}

		[Browsable(false)]
		public int SelLength
		{
			get { return GetSelLength(); }
			set { SetSelLength(value); }
		}

		[Browsable(false)]
		public int SelStart
		{
			get { return GetSelStart(); }
			set { SetSelStart(value); }
		}

		[Browsable(false)]
		public string SelText
		{
			get { return GetSelText(); }
			set { SetSelText(value); }
		}

		/// <summary>
		/// Synchronized locks on this instance, so the accessors and the event's add and remove
		/// exclude one another.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnChange()
		{
			return FOnChange;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnChange(TNotifyEvent Value)
		{
			FOnChange = Value;
		}

		/// <summary>
		/// Holds one handler only. Add replaces any previous handler. Remove clears it only when
		/// given the same delegate object, since a separately created delegate is a different
		/// reference.
		/// </summary>
		[Browsable(false)]
		protected internal event TNotifyEvent OnChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnChange(value); }

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnChange(), value))
					set_OnChange(null);
			}
		}

		#endregion

		[ComVisible(false), CLSCompliant(false)]
		public class MetaTCustomEdit : TWinControl.MetaClass
		{
			public static TCustomEdit.MetaTCustomEdit Instance;

			public MetaTCustomEdit()
			{
				FInstanceTypeHandle = typeof(TCustomEdit).TypeHandle;
				FClassParent = TWinControl.MetaClass.Instance;
			}

			static MetaTCustomEdit()
			{
				Instance = new TCustomEdit.MetaTCustomEdit();
				RuntimeHelpers.RunClassConstructor(typeof(TCustomEdit).TypeHandle);
			}

			/// <summary>
			/// Lets code holding only the metaclass create an edit owned by AOwner.
			/// </summary>
			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TCustomEdit(AOwner);
			}
		}
	}
}
