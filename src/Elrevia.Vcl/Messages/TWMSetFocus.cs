/*
 * Wraps the message a window gets when it gains the keyboard focus. It exposes the window that
 * just lost the focus as an HWND-tagged uint read through the base WParam accessor. The metaclass
 * builds the wrapper when messages are dispatched generically.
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
	/// <summary>WM_SETFOCUS: WParam the window that lost the focus.</summary>
	public class TWMSetFocus : TWMNoParams
	{
		public TWMSetFocus()
			: base()
		{
		}

		public TWMSetFocus(TMessage Message)
			: base(Message)
		{
		}

		[Browsable(false)]
		public uint FocusedWnd
		{
			// Can be 0 when no window held the focus before.
			[return: HWND]
			get { return GetWParamHWND(); }
			[param: In, HWND]
			set { SetWParamHWND(value); }
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTWMSetFocus : TWMNoParams.MetaTWMNoParams
		{
			public static TWMSetFocus.MetaTWMSetFocus Instance;

			public MetaTWMSetFocus()
				: base()
			{
				FInstanceTypeHandle = typeof(TWMSetFocus).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			static MetaTWMSetFocus()
			{
				// The metaclass singleton exists before the message class's static constructor is
				// forced to run.
				Instance = new TWMSetFocus.MetaTWMSetFocus();
				RuntimeHelpers.RunClassConstructor(typeof(TWMSetFocus).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new TWMSetFocus();
			}

			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMSetFocus(Message);
			}
		}

		static TWMSetFocus()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
