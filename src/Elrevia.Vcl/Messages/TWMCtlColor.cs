/*
 * Wraps the colour messages a parent receives before a child control paints. It exposes the
 * child's device context and window handle as unsigned ints, tagged with HDC and HWND attributes.
 * Both properties go straight to TWMNoParams accessors, so nothing is cached here. Its metaclass
 * names TWMNoParams's metaclass as its parent and builds instances on request.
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
	/// <summary>WM_CTLCOLOR* / CN_CTLCOLOR*: WParam the child's device context, LParam the child window.</summary>
	public class TWMCtlColor : TWMNoParams
	{
		public TWMCtlColor()
			: base()
		{
		}

		public TWMCtlColor(TMessage Message)
			: base(Message)
		{
		}

		[Browsable(false)]
		public uint ChildDC
		{
			[return: HDC]
			get { return GetWParamHDC(); }
			[param: In, HDC]
			set { SetWParamHDC(value); }
		}

		[Browsable(false)]
		public uint ChildWnd
		{
			[return: HWND]
			get { return GetLParamHWND(); }
			[param: In, HWND]
			set { SetLParamHWND(value); }
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTWMCtlColor : TWMNoParams.MetaTWMNoParams
		{
			public static TWMCtlColor.MetaTWMCtlColor Instance;

			public MetaTWMCtlColor()
				: base()
			{
				// Reading the parent's Instance triggers that class's static constructor first.
				// The parent metaclass therefore exists before it is stored here.
				FInstanceTypeHandle = typeof(TWMCtlColor).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			static MetaTWMCtlColor()
			{
				Instance = new TWMCtlColor.MetaTWMCtlColor();
				RuntimeHelpers.RunClassConstructor(typeof(TWMCtlColor).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new TWMCtlColor();
			}

			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMCtlColor(Message);
			}
		}

		static TWMCtlColor()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
