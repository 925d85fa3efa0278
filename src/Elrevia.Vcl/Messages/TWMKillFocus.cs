/*
 * Wraps the message a window gets as it loses the keyboard focus, exposing the window that
 * receives the focus as an HWND-tagged uint read from WParam. The property stores nothing itself
 * and reads and writes through the base accessors. The metaclass lets dispatch code create the
 * wrapper from a TMessage.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.Messages
{
	/// <summary>WM_KILLFOCUS: WParam the window that receives the focus.</summary>
	public class TWMKillFocus : TWMNoParams
	{
		public TWMKillFocus()
			: base()
		{
		}

		public TWMKillFocus(TMessage Message)
			: base(Message)
		{
		}

		[Browsable(false)]
		public uint FocusedWnd
		{
			// The value can be 0 when the focus is not passing to another window.
			[return: HWND]
			get { return GetWParamHWND(); }
			[param: In, HWND]
			set { SetWParamHWND(value); }
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTWMKillFocus : TWMNoParams.MetaTWMNoParams
		{
			public static TWMKillFocus.MetaTWMKillFocus Instance;

			public MetaTWMKillFocus()
				: base()
			{
				FInstanceTypeHandle = typeof(TWMKillFocus).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			static MetaTWMKillFocus()
			{
				// Instance is assigned before the message class's static constructor is forced to
				// run.
				Instance = new TWMKillFocus.MetaTWMKillFocus();
				RuntimeHelpers.RunClassConstructor(typeof(TWMKillFocus).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new TWMKillFocus();
			}

			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMKillFocus(Message);
			}
		}

		static TWMKillFocus()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
