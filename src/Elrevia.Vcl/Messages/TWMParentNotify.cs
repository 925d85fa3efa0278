/*
 * Wraps the notification a parent receives about a child's creation, destruction or a mouse click
 * on it. ChildWnd, XPos, YPos and Value all read the same LParam, and which reading makes sense
 * depends on Event. Window events carry a handle, while click events carry a position. Event and
 * ChildID likewise share WParam. Writing through one view changes what the overlapping views
 * return.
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
	/// <summary>WM_PARENTNOTIFY: WParam the event (and child id), LParam the child window or the mouse position.</summary>
	public class TWMParentNotify : TWMNoParams
	{
		public TWMParentNotify()
			: base()
		{
		}

		public TWMParentNotify(TMessage Message)
			: base(Message)
		{
		}

		[Browsable(false)]
		public ushort Event
		{
			get { return GetWParamLo(); }
			[param: In]
			set { SetWParamLo(value); }
		}

		[Browsable(false)]
		public ushort ChildID
		{
			// Shares WParam with Event, so setting one of the two may affect the other through the
			// base accessor.
			get { return GetWParamHi(); }
			[param: In]
			set { SetWParamHi(value); }
		}

		[Browsable(false)]
		public uint ChildWnd
		{
			[return: HWND]
			get { return GetLParamHWND(); }
			[param: In, HWND]
			set { SetLParamHWND(value); }
		}

		[Browsable(false)]
		public short XPos
		{
			// Signed, so a position left of or above the parent's origin comes out negative rather
			// than as a large unsigned number.
			get { return GetLParamLoSmall(); }
			[param: In]
			set { SetLParamLoSmall(value); }
		}

		[Browsable(false)]
		public short YPos
		{
			get { return GetLParamHiSmall(); }
			[param: In]
			set { SetLParamHiSmall(value); }
		}

		[Browsable(false)]
		public int Value
		{
			// The raw LParam, for handlers that interpret it themselves rather than through
			// ChildWnd or the position pair.
			get { return GetLParam(); }
			[param: In]
			set { SetLParam(value); }
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTWMParentNotify : TWMNoParams.MetaTWMNoParams
		{
			public static TWMParentNotify.MetaTWMParentNotify Instance;

			public MetaTWMParentNotify()
				: base()
			{
				FInstanceTypeHandle = typeof(TWMParentNotify).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			static MetaTWMParentNotify()
			{
				Instance = new TWMParentNotify.MetaTWMParentNotify();
				RuntimeHelpers.RunClassConstructor(typeof(TWMParentNotify).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new TWMParentNotify();
			}

			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMParentNotify(Message);
			}
		}

		static TWMParentNotify()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
