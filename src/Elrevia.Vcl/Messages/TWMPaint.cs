/*
 * Wraps the paint message so a handler can read or replace the device context carried in WParam as
 * an HDC-tagged uint. The nested metaclass supplies a parameterless and a TMessage-based
 * constructor path, both returning a new TWMPaint.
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
	/// <summary>WM_PAINT: WParam is the device context to paint on (0: BeginPaint's).</summary>
	public class TWMPaint : TWMNoParams
	{
		public TWMPaint()
			: base()
		{
		}

		public TWMPaint(TMessage Message)
			: base(Message)
		{
		}

		[Browsable(false)]
		public uint DC
		{
			[return: HDC]
			get { return GetWParamHDC(); }
			// Setting DC rewrites WParam, so a handler that passes the message on changes which
			// context the next handler sees.
			[param: In, HDC]
			set { SetWParamHDC(value); }
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTWMPaint : TWMNoParams.MetaTWMNoParams
		{
			public static TWMPaint.MetaTWMPaint Instance;

			public MetaTWMPaint()
				: base()
			{
				FInstanceTypeHandle = typeof(TWMPaint).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			static MetaTWMPaint()
			{
				Instance = new TWMPaint.MetaTWMPaint();
				RuntimeHelpers.RunClassConstructor(typeof(TWMPaint).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new TWMPaint();
			}

			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMPaint(Message);
			}
		}

		static TWMPaint()
		{
			// Runs the Unit class's static constructor before the first TWMPaint is created.
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
