using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Messages;

namespace Elrevia.Vcl.Forms
{
	/// <summary>
	/// TCustomForm's constructors (Create reads the form's resource, CreateNew does not), the call
	/// of OnCreate after construction, the show/hide of the form window with OnShow/OnHide, the
	/// MDI children list and the class reference.
	/// </summary>
	public partial class TCustomForm
	{
		/// <summary>
		/// Create: a new form as CreateNew makes it, then its properties and children read from the
		/// resources of its classes, from TForm down to its own class (TForm itself has none).
		/// </summary>
		public TCustomForm(Component AOwner) : this(AOwner, 0)
		{
			// A plain TForm has no resource of its own, and a form being designed is not read
			// here; both go straight to AfterConstruction with their defaults only.
			if (!Object.Equals(this.ClassType(), TForm.MetaTForm.Instance) && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
			{
				// fsCreating marks the whole resource read. The finally clears it even when the
				// read throws, so a failed Create never leaves the flag set.
				this.FFormState = this.FFormState | TFormState.fsCreating;
				try
				{
					// A false return means no resource was found for any class in the chain. The
					// error names the form's own class.
					if (!Elrevia.Vcl.Classes.Unit.InitInheritedComponent(this, TForm.MetaTForm.Instance))
						throw EResNotFound.CreateFmt(EResNotFound.MetaEResNotFound.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SResNotFound"), new object[] { TObjectHelper.ClassName(this) });
				}
				finally
				{
					this.FFormState = this.FFormState & ~TFormState.fsCreating;
				}
			}
			// Only the public constructors call AfterConstruction; the two-argument one they chain
			// to does not. OnCreate therefore runs once, and only after the streamed properties
			// are in place.
			this.AfterConstruction();
		}

		/// <summary>CreateNew: a new form with its defaults only, no resource read.</summary>
		public TCustomForm(Component AOwner, [DefaultParameterValue(0)] int Dummy, [In] [DefaultParameterValue((TBorderStyle)0)] TBorderStyle a) : this(AOwner, Dummy)
		{
			this.AfterConstruction();
		}

		/// <summary>Called once the form is constructed: fires OnCreate.</summary>
		public virtual void AfterConstruction()
		{
			this.DoCreate();
		}

		/// <summary>
		/// The form window follows Showing: on show OnShow fires, the form is placed as Position asks
		/// and its window is shown in its WindowState; on hide OnHide fires and the window is hidden.
		/// </summary>
		[MessageMethod(Elrevia.Vcl.Controls.Unit.CM_SHOWINGCHANGED)]
		public override void CMShowingChanged(ref TMessage Message)
		{
			// While the form is being designed, or when this handler is re-entered during an
			// earlier show or hide, the message only goes to the base handler.
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 || (this.FFormState & TFormState.fsShowing) != 0)
			{
				base.CMShowingChanged(ref Message);
				return;
			}
			this.FFormState = this.FFormState | TFormState.fsShowing;
			try
			{
				if (this.Showing)
				{
					try
					{
						// An exception from OnShow is reported through Application.HandleException
						// and does not stop the window from being placed and shown.
						this.DoShow();
					}
					catch (System.Exception E)
					{
						// FExceptObject is set only while HandleException runs and is cleared
						// right after it.
						Elrevia.Delphi.System.Unit.FExceptObject = E is RuntimeWrappedException ? ((RuntimeWrappedException)E).WrappedException : E;
						Unit.Application.HandleException(this);
						Elrevia.Delphi.System.Unit.FExceptObject = null;
					}
					this.PlaceByPosition();
					// ShowCommands is indexed by FWindowState, so the window opens minimized,
					// maximized or normal as the form's state says.
					Elrevia.Vcl.Windows.Unit.ShowWindow(this.Handle, Unit.ShowCommands[(int)this.FWindowState]);
				}
				else
				{
					try
					{
						// An exception from OnHide is reported the same way, and the window is
						// still hidden.
						this.DoHide();
					}
					catch (System.Exception E)
					{
						Elrevia.Delphi.System.Unit.FExceptObject = E is RuntimeWrappedException ? ((RuntimeWrappedException)E).WrappedException : E;
						Unit.Application.HandleException(this);
						Elrevia.Delphi.System.Unit.FExceptObject = null;
					}
					Elrevia.Vcl.Windows.Unit.ShowWindow(this.Handle, 0 /* SW_HIDE */);
				}
			}
			finally
			{
				// Cleared in the finally so that a failing handler cannot block later show/hide
				// changes.
				this.FFormState = this.FFormState & ~TFormState.fsShowing;
			}
		}

		/// <summary>Centers the form as its Position asks, on the screen, the desktop, the main or the owner form.</summary>
		internal void PlaceByPosition()
		{
			TCustomForm CenterForm = null;
			switch (this.FPosition)
			{
				case TPosition.poScreenCenter:
					// Integer halves. Example: screen 1920x1080 and form 320x240 give Left 800 and
					// Top 420. A form larger than the screen gets a negative offset.
					this.SetBounds((Unit.Screen.Width - this.Width) / 2, (Unit.Screen.Height - this.Height) / 2, this.Width, this.Height);
					return;
				case TPosition.poDesktopCenter:
					this.SetBounds(Unit.Screen.DesktopLeft + (Unit.Screen.DesktopWidth - this.Width) / 2, Unit.Screen.DesktopTop + (Unit.Screen.DesktopHeight - this.Height) / 2, this.Width, this.Height);
					return;
				case TPosition.poMainFormCenter:
					CenterForm = Unit.Application.MainForm;
					break;
				case TPosition.poOwnerFormCenter:
					CenterForm = TComponentHelper.get_Owner(this) as TCustomForm;
					// poOwnerFormCenter falls back to the main form when the owner is not a form.
					if (CenterForm == null)
						CenterForm = Unit.Application.MainForm;
					break;
				default:
					return;
			}
			// A form never centers on itself; with no usable center form it centers on the screen.
			if (CenterForm != null && !Object.Equals(CenterForm, this))
				this.SetBounds(CenterForm.Left + (CenterForm.Width - this.Width) / 2, CenterForm.Top + (CenterForm.Height - this.Height) / 2, this.Width, this.Height);
			else
				this.SetBounds((Unit.Screen.Width - this.Width) / 2, (Unit.Screen.Height - this.Height) / 2, this.Width, this.Height);
		}

		/// <summary>The MDI children of an MDI form, in the order of Screen.Forms.</summary>
		[Browsable(false)]
		public new TForm this[int I]
		{
			get
			{
				return this.get_MDIChildren(I);
			}
		}

		[ComVisible(false), CLSCompliant(false)]
		public class MetaTCustomForm : TScrollingWinControl.MetaTScrollingWinControl
		{
			public static TCustomForm.MetaTCustomForm Instance;

			public MetaTCustomForm()
			{
				FInstanceTypeHandle = typeof(TCustomForm).TypeHandle;
				FClassParent = TScrollingWinControl.MetaTScrollingWinControl.Instance;
			}

			static MetaTCustomForm()
			{
				// Instance is assigned before the TCustomForm class constructor runs, so code run
				// from it already sees Instance.
				Instance = new TCustomForm.MetaTCustomForm();
				RuntimeHelpers.RunClassConstructor(typeof(TCustomForm).TypeHandle);
			}

			/// <summary>
			/// Builds the form through Create, so its resource is read.
			/// </summary>
			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TCustomForm(AOwner);
			}

			/// <summary>
			/// CreateNew: the form gets its defaults only and no resource is read.
			/// </summary>
			public virtual object CreateNew(Component AOwner, [DefaultParameterValue(0)] int Dummy, [In] [DefaultParameterValue((TBorderStyle)0)] TBorderStyle a)
			{
				return new TCustomForm(AOwner, Dummy, a);
			}
		}
	}
}
