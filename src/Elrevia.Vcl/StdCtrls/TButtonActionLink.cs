/*
 * Connects an action to a button so that a change in the action's checked state reaches the button
 * without the button treating it as a user click. AssignClient must run first, because the other
 * overrides rely on the typed client field it sets. SetChecked asks IsCheckedLinked before
 * touching the button, then wraps the write in ClicksDisabled.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.ActnList;
using Elrevia.Vcl.Controls;

namespace Elrevia.Vcl.StdCtrls
{
	/// <summary>
	/// The action link of the button controls: besides TControlActionLink's properties it carries the
	/// action's Checked to the button, without the button reporting that change as a click.
	/// </summary>
	public class TButtonActionLink : TControlActionLink
	{
		/// <summary>
		/// Hides the base field with a TButtonControl-typed copy; it is null when the client is not
		/// a button control.
		/// </summary>
		protected internal new TButtonControl FClient;

		protected internal override void AssignClient(object AClient)
		{
			base.AssignClient(AClient);
			// The as-cast yields null for other client types, which IsCheckedLinked then treats as
			// not linked.
			FClient = AClient as TButtonControl;
		}

		protected internal override bool IsCheckedLinked()
		{
			// True only when the base link allows Checked, a button client exists, and the
			// button's Checked currently equals the action's.
			return base.IsCheckedLinked() && FClient != null && FClient.Checked == (FAction as TCustomAction).Checked;
		}

		protected internal override void SetChecked(bool Value)
		{
			if (IsCheckedLinked())
			{
				// Suppresses the click the button would otherwise report when its Checked changes.
				// The finally block turns clicks back on even if the assignment throws, leaving
				// ClicksDisabled false afterward.
				FClient.ClicksDisabled = true;
				try
				{
					FClient.Checked = Value;
				}
				finally
				{
					FClient.ClicksDisabled = false;
				}
			}
		}

		static TButtonActionLink()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
		}

		public TButtonActionLink(object AClient) : base(AClient)
		{
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTButtonActionLink : TControlActionLink.MetaTControlActionLink
		{
			public static TButtonActionLink.MetaTButtonActionLink Instance;

			public MetaTButtonActionLink()
			{
				FInstanceTypeHandle = typeof(TButtonActionLink).TypeHandle;
				FClassParent = TControlActionLink.MetaTControlActionLink.Instance;
			}

			static MetaTButtonActionLink()
			{
				Instance = new TButtonActionLink.MetaTButtonActionLink();
				RuntimeHelpers.RunClassConstructor(typeof(TButtonActionLink).TypeHandle);
			}

			/// <summary>
			/// Lets code holding only the metaclass create a link for a given client.
			/// </summary>
			public override object __n44d8890f883820620ec58307(object AClient)
			{
				return new TButtonActionLink(AClient);
			}
		}
	}
}
