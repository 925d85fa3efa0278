/*
 * Wraps the messages that ask a window to draw itself into a given device context. DC is an
 * HDC-tagged view of WParam, and Flags is the untouched LParam as an int. The metaclass builds the
 * wrapper for generic message dispatch.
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
	/// <summary>WM_PRINT / WM_PRINTCLIENT: WParam the device context, LParam the PRF_* flags.</summary>
	public class TWMPrint : TWMNoParams
	{
		public TWMPrint()
			: base()
		{
		}

		public TWMPrint(TMessage Message)
			: base(Message)
		{
		}

		[Browsable(false)]
		public uint DC
		{
			[return: HDC]
			get { return GetWParamHDC(); }
			[param: In, HDC]
			set { SetWParamHDC(value); }
		}

		[Browsable(false)]
		public int Flags
		{
			// Returned as a plain int; callers test individual bits with a bitwise and, for
			// example Flags & flag != 0, since several flags are usually combined.
			get { return GetLParam(); }
			[param: In]
			set { SetLParam(value); }
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTWMPrint : TWMNoParams.MetaTWMNoParams
		{
			public static TWMPrint.MetaTWMPrint Instance;

			public MetaTWMPrint()
				: base()
			{
				FInstanceTypeHandle = typeof(TWMPrint).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			static MetaTWMPrint()
			{
				Instance = new TWMPrint.MetaTWMPrint();
				RuntimeHelpers.RunClassConstructor(typeof(TWMPrint).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new TWMPrint();
			}

			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				// Wraps the caller's TMessage rather than building an empty wrapper.
				return new TWMPrint(Message);
			}
		}

		static TWMPrint()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
