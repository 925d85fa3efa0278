/*
 * Gives typed access to a list-box keyboard message and pairs it with a metaclass that can build
 * the wrapper, either empty or around an existing TMessage. The class holds no fields of its own.
 * Each property forwards to a TWMNoParams accessor, so every read and write goes to whatever
 * message the base class wraps.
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
	/// <summary>WM_CHARTOITEM / WM_VKEYTOITEM: WParam the key and caret position, LParam the list box.</summary>
	public class TWMCharToItem : TWMNoParams
	{
		public TWMCharToItem()
			: base()
		{
		}

		public TWMCharToItem(TMessage Message)
			: base(Message)
		{
		}

		[Browsable(false)]
		public ushort Key
		{
			get { return GetWParamLo(); }
			[param: In]
			set { SetWParamLo(value); }
		}

		[Browsable(false)]
		public ushort CaretPos
		{
			get { return GetWParamHi(); }
			[param: In]
			set { SetWParamHi(value); }
		}

		[Browsable(false)]
		public uint ListBox
		{
			[return: HWND]
			get { return GetLParamHWND(); }
			[param: In, HWND]
			set { SetLParamHWND(value); }
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTWMCharToItem : TWMNoParams.MetaTWMNoParams
		{
			/// <summary>
			/// Created by the static constructor below before any code can read it, and shared by
			/// every caller as the one metaclass object for this type.
			/// </summary>
			public static TWMCharToItem.MetaTWMCharToItem Instance;

			public MetaTWMCharToItem()
				: base()
			{
				FInstanceTypeHandle = typeof(TWMCharToItem).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			static MetaTWMCharToItem()
			{
				Instance = new TWMCharToItem.MetaTWMCharToItem();
				RuntimeHelpers.RunClassConstructor(typeof(TWMCharToItem).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new TWMCharToItem();
			}

			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMCharToItem(Message);
			}
		}

		static TWMCharToItem()
		{
			// Forces the Unit class's static constructor to run before this type is first used, so
			// that setup is finished before any wrapper exists.
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
