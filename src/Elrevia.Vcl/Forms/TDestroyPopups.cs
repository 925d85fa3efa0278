using System;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.Forms
{
	/// <summary>
	/// Walks the thread's windows (EnumThreadWindows) when a form's window goes, and lets the VCL
	/// controls owned by that window destroy their own handles first, so that no control keeps the
	/// handle of a window Windows destroys with its owner.
	/// </summary>
	internal class TDestroyPopups
	{
		[HWND]
		public uint FOwner;

		static TDestroyPopups()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		public LongBool DestroyPopupWindow([HWND] uint Window, int Data)
		{
			if (Window != FOwner && Elrevia.Vcl.Windows.Unit.GetWindow(Window, Elrevia.Vcl.Windows.Unit.GW_OWNER) == FOwner)
			{
				TWinControl Control = Elrevia.Vcl.Controls.Unit.FindControl(Window);
				if (Control != null)
					Control.DestroyHandle();
			}
			return (LongBool)(-1);
		}
	}

	/// <summary>
	/// The handle wrapper of an MDI form's MDICLIENT window; it holds the form's own wrapper, so the
	/// client window's wrapper never outlives the form window it is a child of.
	/// </summary>
	internal class TMDIClientWrapper : THwndWrapper
	{
		internal THwndWrapper FParentHandle;

		static TMDIClientWrapper()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		public TMDIClientWrapper(THwndWrapper AParentHandle)
		{
			FParentHandle = AParentHandle;
		}
	}
}
