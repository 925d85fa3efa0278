/*
 * Wraps the message asking a window to choose the mouse cursor. It exposes the window under the
 * cursor from WParam and splits LParam into a hit-test code and the triggering mouse message. The
 * properties hold no state and forward to base accessors. The metaclass constructs instances,
 * empty or around a TMessage.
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
	/// <summary>WM_SETCURSOR: WParam the window under the cursor, LParam the hit-test code and the mouse message.</summary>
	public class TWMSetCursor : TWMNoParams
	{
		public TWMSetCursor()
			: base()
		{
		}

		public TWMSetCursor(TMessage Message)
			: base(Message)
		{
		}

		[Browsable(false)]
		public uint CursorWnd
		{
			[return: HWND]
			get { return GetWParamHWND(); }
			[param: In, HWND]
			set { SetWParamHWND(value); }
		}

		[Browsable(false)]
		public short HitTest
		{
			// Signed because hit-test codes can be negative, such as the error code; an unsigned
			// type would turn those into large positive numbers.
			get { return GetLParamLoSmall(); }
			[param: In]
			set { SetLParamLoSmall(value); }
		}

		[Browsable(false)]
		public ushort MouseMsg
		{
			// Unsigned, since message numbers are never negative; it is 0 when no mouse message
			// caused the query.
			get { return GetLParamHi(); }
			[param: In]
			set { SetLParamHi(value); }
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTWMSetCursor : TWMNoParams.MetaTWMNoParams
		{
			public static TWMSetCursor.MetaTWMSetCursor Instance;

			public MetaTWMSetCursor()
				: base()
			{
				FInstanceTypeHandle = typeof(TWMSetCursor).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			static MetaTWMSetCursor()
			{
				Instance = new TWMSetCursor.MetaTWMSetCursor();
				RuntimeHelpers.RunClassConstructor(typeof(TWMSetCursor).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new TWMSetCursor();
			}

			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMSetCursor(Message);
			}
		}

		static TWMSetCursor()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
