/*
 * Each SetX override takes a new value from the action and passes it to the client only when the
 * matching IsXLinked check finds that the client still holds the action's value. Captions and
 * hints are compared with WStrCmp, other values with ==, and menus with object.Equals. The
 * caption, enabled, help, hint and visible checks need a TCustomAction, so a plain TBasicAction
 * never reaches those properties. TWinControlActionLink changes only the client's field type. Each
 * metaclass's factory method builds the matching link class for TControl.SetAction.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.ActnList;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Menus;

namespace Elrevia.Vcl.Controls
{
	// Connects a control (FClient) to an action: an action property reaches the control while the
	// control still shows the action's value for it ("linked"), so a control whose Caption, Hint,
	// ... was set by hand keeps its own.
	public class TControlActionLink : TActionLink
	{
		/// <summary>
		/// Set by AssignClient and read by every IsXLinked check; it is null when the client is not
		/// a TControl.
		/// </summary>
		protected internal TControl FClient;

		protected internal override void AssignClient(object AClient)
		{
			FClient = AClient as TControl;
		}

		// The action as TCustomAction, or null when it is a plain TBasicAction.
		internal TCustomAction CustomAction
		{
			get { return FAction as TCustomAction; }
		}

		// Called for CM_HINTSHOW: the action's OnHint may change the hint or forbid it.
		public virtual bool DoShowHint(ref string HintStr)
		{
			bool Result = true;
			if (CustomAction != null)
				Result = CustomAction.DoHint(ref HintStr);
			return Result;
		}

		protected internal override bool IsCaptionLinked()
		{
			// WStrCmp returning 0 means the client's caption and the action's caption are equal
			// strings.
			return CustomAction != null && Elrevia.Delphi.System.Unit.WStrCmp(FClient.Caption, CustomAction.Caption) == 0;
		}

		protected internal override bool IsEnabledLinked()
		{
			return CustomAction != null && FClient.Enabled == CustomAction.Enabled;
		}

		protected internal override bool IsHelpContextLinked()
		{
			return CustomAction != null && FClient.HelpContext == CustomAction.HelpContext;
		}

		protected internal override bool IsHelpLinked()
		{
			// This one check guards both SetHelpKeyword and SetHelpType. Neither reaches the
			// control unless its help type and its help keyword both still match the action's.
			return CustomAction != null && FClient.HelpType == CustomAction.HelpType
				&& Elrevia.Delphi.System.Unit.WStrCmp(FClient.HelpKeyword, CustomAction.HelpKeyword) == 0;
		}

		protected internal override bool IsHintLinked()
		{
			return CustomAction != null && Elrevia.Delphi.System.Unit.WStrCmp(FClient.Hint, CustomAction.Hint) == 0;
		}

		protected internal override bool IsVisibleLinked()
		{
			return CustomAction != null && FClient.Visible == CustomAction.Visible;
		}

		protected internal override bool IsOnExecuteLinked()
		{
			// The casts to object make this a reference comparison of the two delegates. An
			// OnClick that wraps the same method in a separate delegate instance therefore does
			// not count as linked, and the base class check must also pass.
			return base.IsOnExecuteLinked() && FAction != null
				&& (object)FClient.get_OnClick() == (object)FAction.get_OnExecute();
		}

		protected internal virtual bool IsDropdownMenuLinked()
		{
			// Any TCustomControlAction counts as linked here, whatever the control holds.
			return FAction is TCustomControlAction;
		}

		protected internal virtual bool IsEnableDropdownLinked()
		{
			return FAction is TCustomControlAction;
		}

		protected internal virtual bool IsPopupMenuLinked()
		{
			// object.Equals also treats two null menus as equal, so a control with no popup menu
			// still follows an action that has none.
			return FAction is TCustomControlAction && object.Equals(FClient.PopupMenu, ((TCustomControlAction)FAction).PopupMenu);
		}

		protected internal override void SetCaption(string Value)
		{
			if (IsCaptionLinked())
				FClient.Caption = Value;
		}

		protected internal override void SetEnabled(bool Value)
		{
			if (IsEnabledLinked())
				FClient.Enabled = Value;
		}

		protected internal override void SetHelpContext(THelpContext Value)
		{
			if (IsHelpContextLinked())
				FClient.HelpContext = Value;
		}

		protected internal override void SetHelpKeyword(string Value)
		{
			if (IsHelpLinked())
				FClient.HelpKeyword = Value;
		}

		protected internal override void SetHelpType(THelpType Value)
		{
			if (IsHelpLinked())
				FClient.HelpType = Value;
		}

		protected internal override void SetHint(string Value)
		{
			if (IsHintLinked())
				FClient.Hint = Value;
		}

		protected internal override void SetVisible(bool Value)
		{
			if (IsVisibleLinked())
				FClient.Visible = Value;
		}

		protected internal override void SetOnExecute(TNotifyEvent Value)
		{
			if (IsOnExecuteLinked())
				FClient.set_OnClick(Value);
		}

		protected internal virtual void SetDropdownMenu(TPopupMenu Value)
		{
		}

		protected internal virtual void SetEnableDropdown(bool Value)
		{
		}

		protected internal virtual void SetPopupMenu(TPopupMenu Value)
		{
			if (IsPopupMenuLinked())
				FClient.PopupMenu = Value;
		}

		static TControlActionLink()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		public TControlActionLink(object AClient) : base(AClient)
		{
		}

		/// <summary>
		/// Class reference for TControlActionLink. SetAction creates links through
		/// GetActionLinkClass() and this factory method, so the metaclass a control returns decides
		/// which link class it gets.
		/// </summary>
		[CLSCompliant(false), ComVisible(false)]
		public class MetaTControlActionLink : TActionLink.MetaTActionLink
		{
			public static TControlActionLink.MetaTControlActionLink Instance;

			public MetaTControlActionLink()
			{
				FInstanceTypeHandle = typeof(TControlActionLink).TypeHandle;
				FClassParent = TActionLink.MetaTActionLink.Instance;
			}

			static MetaTControlActionLink()
			{
				// Instance is assigned before the class's own static initialization runs. The
				// constructor reads the parent metaclass's Instance, which runs that metaclass's
				// static constructor first.
				TControlActionLink.MetaTControlActionLink.Instance = new TControlActionLink.MetaTControlActionLink();
				RuntimeHelpers.RunClassConstructor(typeof(TControlActionLink).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307(object AClient)
			{
				return new TControlActionLink(AClient);
			}
		}
	}

	// The action link of windowed controls; FClient is the TWinControl.
	public class TWinControlActionLink : TControlActionLink
	{
		/// <summary>
		/// Hides the inherited FClient with a TWinControl-typed field; the inherited IsXLinked
		/// checks still read the base field.
		/// </summary>
		protected internal new TWinControl FClient;

		protected internal override void AssignClient(object AClient)
		{
			base.AssignClient(AClient);
			// base.AssignClient fills the inherited field first. For a client that is a TControl
			// but not a TWinControl, this field stays null while the inherited one is set.
			FClient = AClient as TWinControl;
		}

		static TWinControlActionLink()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		public TWinControlActionLink(object AClient) : base(AClient)
		{
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTWinControlActionLink : TControlActionLink.MetaTControlActionLink
		{
			public static TWinControlActionLink.MetaTWinControlActionLink Instance;

			public MetaTWinControlActionLink()
			{
				FInstanceTypeHandle = typeof(TWinControlActionLink).TypeHandle;
				FClassParent = TControlActionLink.MetaTControlActionLink.Instance;
			}

			static MetaTWinControlActionLink()
			{
				TWinControlActionLink.MetaTWinControlActionLink.Instance = new TWinControlActionLink.MetaTWinControlActionLink();
				RuntimeHelpers.RunClassConstructor(typeof(TWinControlActionLink).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307(object AClient)
			{
				return new TWinControlActionLink(AClient);
			}
		}
	}
}
