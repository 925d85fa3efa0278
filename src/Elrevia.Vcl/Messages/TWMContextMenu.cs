/*
 * A typed view of a WM_CONTEXTMENU message built from a TMessage. It adds the clicked window on
 * top of the position fields of TWMPosition and has a metaclass that makes new instances.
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
	/// <summary>WM_CONTEXTMENU: WParam the window clicked, LParam the screen position (-1,-1 from the keyboard).</summary>
	public class TWMContextMenu : TWMPosition
	{
		public TWMContextMenu()
			: base()
		{
		}

		public TWMContextMenu(TMessage Message)
			: base(Message)
		{
		}

		/// <summary>
		/// Reads and writes WParam as a window handle.
		/// </summary>
		[Browsable(false)]
		public uint hWnd
		{
			[return: HWND]
			get { return GetWParamHWND(); }
			[param: In, HWND]
			set { SetWParamHWND(value); }
		}

		/// <summary>
		/// Its static constructor creates the single Instance and then runs TWMContextMenu's class
		/// constructor. Both overrides return a new TWMContextMenu, either empty or wrapping the
		/// given message.
		/// </summary>
		[CLSCompliant(false), ComVisible(false)]
		public class MetaTWMContextMenu : TWMPosition.TMetaclass
		{
			public static TWMContextMenu.MetaTWMContextMenu Instance;

			public MetaTWMContextMenu()
				: base()
			{
				FInstanceTypeHandle = typeof(TWMContextMenu).TypeHandle;
				FClassParent = TWMPosition.TMetaclass.__o__TWMPosition;
			}

			static MetaTWMContextMenu()
			{
				Instance = new TWMContextMenu.MetaTWMContextMenu();
				RuntimeHelpers.RunClassConstructor(typeof(TWMContextMenu).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new TWMContextMenu();
			}

			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMContextMenu(Message);
			}
		}

		/// <summary>
		/// Runs Unit's class constructor first, so its static setup is done before this type is
		/// used.
		/// </summary>
		static TWMContextMenu()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
