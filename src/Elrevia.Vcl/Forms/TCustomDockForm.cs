/*
 * Acts as a floating host form for a docked control. Its handlers turn hit code 1 from the base
 * hit test into 2, and treat a left press on code 2 as the start of a dock drag of the first
 * client. The caption follows the client's text up to its first line break, and visibility is
 * copied both from the client and to the clients. The form accepts a dock only while it has no
 * client, fills itself with the client, and releases itself when the last one leaves.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Controls;
using Elrevia.Delphi.System;
using AppString = System.String;

namespace Elrevia.Vcl.Forms
{
	public class TCustomDockForm : TCustomForm
	{
		[MessageMethod(Elrevia.Vcl.Messages.Unit.WM_NCHITTEST)]
		internal virtual void WMNCHitTest(ref TWMPosition Message)
		{
			base.WMNCHitTest(ref Message);
			// Remapping is skipped at design time; every other hit code from the base handler
			// passes through unchanged.
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && Message.Result == 1)
			{
				Message.Result = 2;
			}
		}

		[MessageMethod(Elrevia.Vcl.Messages.Unit.WM_NCLBUTTONDOWN)]
		internal virtual void WMNCLButtonDown(ref TWMNCHitMessage Message)
		{
			// All conditions must hold: the code 2 that WMNCHitTest produces, dock-kind dragging,
			// not designing, not minimized, and at least one client. Anything else goes to the
			// base handler.
			if (Message.HitTest == 2 && DragKind == TDragKind.dkDock && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && (int)Elrevia.Vcl.Windows.Unit.IsIconic(Handle) == 0 && DockClientCount > 0)
			{
				Elrevia.Vcl.Windows.Unit.SetWindowPos(Handle, 0u, 0, 0, 0, 0, Elrevia.Vcl.Windows.Unit.SWP_NOMOVE | Elrevia.Vcl.Windows.Unit.SWP_NOSIZE | Elrevia.Vcl.Windows.Unit.SWP_NOZORDER);
				// A matching button-up is posted with the same WParam and LParam, so the press is
				// balanced by a release queued after this handler.
				Elrevia.Vcl.Windows.Unit.PostMessage(Handle, Elrevia.Vcl.Messages.Unit.WM_NCLBUTTONUP, Elrevia.Vcl.Messages.Unit.UnwrapMessage(Message).WParam, Elrevia.Vcl.Messages.Unit.UnwrapMessage(Message).LParam);
				if (Active)
				{
					// The drag starts only when the form is active, on the first dock client,
					// immediately and with a threshold of -1.
					this[0].BeginDrag(true, -1);
				}
			}
			else
			{
				base.WMNCLButtonDown(ref Message);
			}
		}

		[MessageMethod(Elrevia.Vcl.Controls.Unit.CM_DOCKNOTIFICATION)]
		internal virtual void CMDockNotification(ref TCMDockNotification Message)
		{
			object LMessage;
			TDockNotifyRec LNotifyRec;
			AppString LS;
			int I;
			LMessage = Message;
			// The default handler runs first, on a boxed copy that is cast back, so any change it
			// makes to the message is kept.
			DefaultHandler(ref LMessage);
			Message = LMessage as TCMDockNotification;
			LNotifyRec = Message.NotifyRec;
			switch (LNotifyRec.ClientMsg)
			{
				case Elrevia.Vcl.Messages.Unit.WM_SETTEXT:
				{
					LS = Message.Client.GetText();
					if (LS != null)
					{
						// The caption keeps only the text before the first CR or LF, so
						// "Tools\r\nMore" becomes "Tools"; null text gives a null caption.
						for (I = 0; I < LS.Length; I++)
						{
							if (LS[I] == '\n' || LS[I] == '\r')
							{
								LS = LS.Substring(0, I);
								break;
							}
						}
					}

					Caption = LS;
					break;
				}

				case 45067:
				{
					// The other handled client message copies the client's visibility onto the
					// form; unlisted messages get only the default handling.
					Visible = Message.Client.Visible;
					break;
				}
			}
		}

		[MessageMethod(Elrevia.Vcl.Controls.Unit.CM_VISIBLECHANGED)]
		internal virtual void CMVisibleChanged(ref TMessage Message)
		{
			int I;
			base.CMVisibleChanged(ref Message);
			// While the form is being destroyed its clients are left alone; otherwise each dock
			// client is shown or hidden along with the form.
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0)
			{
				int LLast;
				LLast = DockClientCount - 1;
				for (I = 0; I <= LLast; I++)
				{
					this[I].Visible = Visible;
				}
			}
		}

		protected internal override bool UndockClient(TControl NewTarget, TControl Client)
		{
			bool TReturn;
			TReturn = base.UndockClient(NewTarget, Client);
			// After the base undock, the client's alignment is reset to none, undoing the alClient
			// set when the client was added.
			Client.Align = TAlign.alNone;
			return TReturn;
		}

		protected internal override void ControlListChange(bool Inserting, TControl Child)
		{
			base.ControlListChange(Inserting, Child);
			if (!Inserting)
			{
				// A removed child is undocked. If it still names this form as its host, it is
				// docked into NullDockSite at its current bounds.
				UndockClient(null, Child);
				if (object.Equals(Child.HostDockSite, this))
				{
					Child.Dock(Elrevia.Vcl.Controls.Unit.NullDockSite, Child.BoundsRect);
				}
			}
		}

		protected internal override void DoAddDockClient(TControl Client, [In] TRect ARect)
		{
			// The caption is taken from the client only when DockClientCount is 1 on entry, before
			// the base handler runs, with the same line-break trimming as CMDockNotification.
			if (DockClientCount == 1)
			{
				int I;
				AppString LS;
				LS = Client.GetText();
				if (LS != null)
				{
					for (I = 0; I < LS.Length; I++)
					{
						if (LS[I] == '\n' || LS[I] == '\r')
						{
							LS = LS.Substring(0, I);
							break;
						}
					}
				}

				Caption = LS;
			}

			base.DoAddDockClient(Client, ARect);
			Client.Align = TAlign.alClient;
			// The form shows itself on a new client, except while loading.
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
			{
				Visible = true;
			}
		}

		protected internal override void DoRemoveDockClient(TControl Client)
		{
			base.DoRemoveDockClient(Client);
			if (DockClientCount == 0)
			{
				// With no client left, the form calls Release on itself.
				Release();
			}
		}

		protected internal override void GetSiteInfo(TControl Client, ref TRect InfluenceRect, TPoint MousePos, ref bool CanDock)
		{
			// Docking is allowed only into an empty form; the influence rectangle and mouse
			// position are ignored.
			CanDock = DockClientCount == 0;
		}

		protected internal override void Loaded()
		{
			int I;
			int LLast;
			LLast = ControlCount - 1;
			// Each child control present at load time is docked into this form over its client
			// area before the base Loaded runs.
			for (I = 0; I <= LLast; I++)
			{
				get_Controls(I).Dock(this, ClientRect);
			}

			base.Loaded();
		}

		/// <summary>
		/// Metaclass whose parent is the TCustomForm metaclass; both factory methods build a
		/// TCustomDockForm, the second through the three-argument constructor.
		/// </summary>
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaTCustomDockForm : TCustomForm.MetaTCustomForm
		{
			public static MetaTCustomDockForm Instance;
			public MetaTCustomDockForm()
			{
				FInstanceTypeHandle = typeof(TCustomDockForm).TypeHandle;
				FClassParent = TCustomForm.MetaTCustomForm.Instance;
			}

			static MetaTCustomDockForm()
			{
				Instance = new MetaTCustomDockForm();
			}

			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
				return new TCustomDockForm(AOwner);
			}

			public override object CreateNew(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [In] [DefaultParameterValue((TBorderStyle)0)] TBorderStyle Dummy2)
			{
				return new TCustomDockForm(AOwner, Dummy, Dummy2);
			}
		}

		/// <summary>
		/// The get_, set_ and stored_ members re-expose the inherited AutoScroll, BorderStyle,
		/// FormStyle and PixelsPerInch by forwarding to the base.
		/// </summary>
		public new bool get_AutoScroll()
		{
			return base.AutoScroll;
		}

		public new void set_AutoScroll(bool Value)
		{
			base.AutoScroll = Value;
		}

		public new bool stored_AutoScroll()
		{
			return base.stored_AutoScroll();
		}

		public new TFormBorderStyle get_BorderStyle()
		{
			return base.BorderStyle;
		}

		public new void set_BorderStyle(TFormBorderStyle Value)
		{
			base.BorderStyle = Value;
		}

		public new bool stored_BorderStyle()
		{
			return base.stored_BorderStyle();
		}

		public new TFormStyle get_FormStyle()
		{
			return base.FormStyle;
		}

		public new void set_FormStyle(TFormStyle Value)
		{
			base.FormStyle = Value;
		}

		public new bool stored_FormStyle()
		{
			return base.stored_FormStyle();
		}

		public new int get_PixelsPerInch()
		{
			return base.PixelsPerInch;
		}

		public new void set_PixelsPerInch(int Value)
		{
			base.PixelsPerInch = Value;
		}

		public new bool stored_PixelsPerInch()
		{
			return base.stored_PixelsPerInch();
		}

		/// <summary>
		/// Chains to the three-argument constructor and then sets the floating-window defaults;
		/// calling the three-argument constructor alone leaves the inherited defaults.
		/// </summary>
		public TCustomDockForm(System.ComponentModel.Component AOwner) : this(AOwner, 0, (TBorderStyle)0)
		{
			AutoScroll = false;
			BorderStyle = TFormBorderStyle.bsSizeToolWin;
			DockSite = true;
			FormStyle = TFormStyle.fsStayOnTop;
		}

		public TCustomDockForm(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [In] [DefaultParameterValue((TBorderStyle)0)] TBorderStyle Dummy2) : base(AOwner, Dummy, Dummy2)
		{
		}
	}
}
