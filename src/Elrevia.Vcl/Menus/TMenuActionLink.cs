/*
 * Connects menu items to actions. Each IsXxxLinked check is true only while the item still holds
 * the same value as the action, so a value set on the item alone ends the link for that property,
 * and each SetXxx passes a value to the item only while that check holds. TMenuItemStack keeps the
 * holders of the items a shortcut search visits, so an item freed during the search can be blanked
 * out in all of them; TMenuHandle owns an HMENU and destroys it once.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.ActnList;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.Menus
{
	/// <summary>Alias marker of the menu action link metaclass (Delphi's TMenuActionLinkClass).</summary>
	public class TMenuActionLinkClass : TAliasTypeBase
	{
		public TMenuActionLinkClass()
		{
		}

		public Type GetOriginalType()
		{
			return typeof(TMenuActionLink.MetaTMenuActionLink);
		}
	}

	/// <summary>Links a menu item (FClient) to an action: the item shows the action's properties while linked to them.</summary>
	public class TMenuActionLink : TActionLink
	{
		protected internal TMenuItem FClient;

		internal TCustomAction CustomAction
		{
			// Null when no action is linked or the action is not a TCustomAction; every property
			// check below then gives false.
			get { return FAction as TCustomAction; }
		}

		protected internal override void AssignClient(object AClient)
		{
			// A client that is not a TMenuItem leaves FClient null.
			FClient = AClient as TMenuItem;
		}

		protected internal override bool IsAutoCheckLinked()
		{
			return CustomAction != null && FClient.AutoCheck == CustomAction.AutoCheck;
		}

		protected internal override bool IsCaptionLinked()
		{
			// Text properties compare through WStrCmp and count as linked when it returns 0.
			return CustomAction != null && Elrevia.Delphi.System.Unit.WStrCmp(FClient.Caption, CustomAction.Caption) == 0;
		}

		protected internal override bool IsCheckedLinked()
		{
			return CustomAction != null && FClient.Checked == CustomAction.Checked;
		}

		protected internal override bool IsEnabledLinked()
		{
			return CustomAction != null && FClient.Enabled == CustomAction.Enabled;
		}

		protected internal override bool IsGroupIndexLinked()
		{
			return CustomAction != null && FClient.GroupIndex == CustomAction.GroupIndex;
		}

		protected internal override bool IsHelpContextLinked()
		{
			return CustomAction != null && FClient.HelpContext == CustomAction.HelpContext;
		}

		protected internal override bool IsHintLinked()
		{
			return CustomAction != null && Elrevia.Delphi.System.Unit.WStrCmp(FClient.Hint, CustomAction.Hint) == 0;
		}

		protected internal override bool IsImageIndexLinked()
		{
			return CustomAction != null && FClient.ImageIndex == CustomAction.ImageIndex;
		}

		protected internal override bool IsShortCutLinked()
		{
			return CustomAction != null && FClient.ShortCut == CustomAction.ShortCut;
		}

		protected internal override bool IsVisibleLinked()
		{
			return CustomAction != null && FClient.Visible == CustomAction.Visible;
		}

		protected internal override bool IsOnExecuteLinked()
		{
			// Also needs the base class's check; object.Equals on the two delegates is true when
			// they share target and method.
			return base.IsOnExecuteLinked() && FAction != null && object.Equals(FClient.get_OnClick(), FAction.get_OnExecute());
		}

		protected internal override void SetAutoCheck(bool Value)
		{
			if (IsAutoCheckLinked())
				FClient.AutoCheck = Value;
		}

		protected internal override void SetCaption([In] string Value)
		{
			if (IsCaptionLinked())
				FClient.Caption = Value;
		}

		protected internal override void SetChecked(bool Value)
		{
			if (IsCheckedLinked())
				FClient.Checked = Value;
		}

		protected internal override void SetEnabled(bool Value)
		{
			if (IsEnabledLinked())
				FClient.Enabled = Value;
		}

		protected internal override void SetGroupIndex(int Value)
		{
			// The group index is cut to a byte, so 300 becomes 44.
			if (IsGroupIndexLinked())
				FClient.GroupIndex = (byte)Value;
		}

		protected internal override void SetHelpContext(THelpContext Value)
		{
			if (IsHelpContextLinked())
				FClient.HelpContext = Value;
		}

		protected internal override void SetHint([In] string Value)
		{
			if (IsHintLinked())
				FClient.Hint = Value;
		}

		protected internal override void SetImageIndex(int Value)
		{
			if (IsImageIndexLinked())
				FClient.ImageIndex = Value;
		}

		protected internal override void SetShortCut(TShortCut Value)
		{
			if (IsShortCutLinked())
				FClient.ShortCut = Value;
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

		public TMenuActionLink(object AClient) : base(AClient)
		{
		}

		static TMenuActionLink()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTMenuActionLink : TActionLink.MetaTActionLink
		{
			/// <summary>
			/// Shared metaclass instance, with TActionLink's metaclass as its parent.
			/// </summary>
			public static TMenuActionLink.MetaTMenuActionLink Instance = new TMenuActionLink.MetaTMenuActionLink();

			public MetaTMenuActionLink()
			{
				FInstanceTypeHandle = typeof(TMenuActionLink).TypeHandle;
				FClassParent = TActionLink.MetaTActionLink.Instance;
			}

			static MetaTMenuActionLink()
			{
				RuntimeHelpers.RunClassConstructor(typeof(TMenuActionLink).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307(object AClient)
			{
				// Creates a link for the given client, which AssignClient keeps only when it is a
				// TMenuItem.
				return new TMenuActionLink(AClient);
			}
		}
	}

	/// <summary>The HMENU of a menu item, made on demand; freeing it destroys the menu.</summary>
	internal class TMenuHandle : IDisposable
	{
		[Elrevia.Vcl.Windows.HMENU]
		public uint Value;

		public void Dispose()
		{
			// 0 means no menu; Dispose resets Value to 0, so a second call does nothing.
			if (Value != 0)
				Elrevia.Vcl.Windows.Unit.DestroyMenu(Value);
			Value = 0;
		}
	}

	/// <summary>
	/// The menu items that IsShortCut is working through: a shortcut's OnClick may free an item, and ClearItem then
	/// empties every holder of it so the search stops instead of touching a freed item.
	/// </summary>
	public class TMenuItemStack : IDisposable
	{
		/// <summary>
		/// Non-generic stack of TMenuItemHolder objects; Pop casts each back.
		/// </summary>
		internal Stack FItems = new Stack();

		internal void Push(TMenuItemHolder AHolder)
		{
			FItems.Push(AHolder);
		}

		internal TMenuItemHolder Pop()
		{
			return (TMenuItemHolder)FItems.Pop();
		}

		public void ClearItem(TMenuItem AItem)
		{
			// Every holder referring to AItem is blanked, wherever it sits; the holders stay on
			// the stack and only their Value becomes null.
			foreach (TMenuItemHolder Holder in FItems)
				if (object.ReferenceEquals(Holder.Value, AItem))
					Holder.Value = null;
		}

		public int Count
		{
			get { return FItems.Count; }
		}

		public void Dispose()
		{
			// Only empties the stack; the holders and their items are not touched.
			FItems.Clear();
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}
	}
}
