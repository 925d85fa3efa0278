/*
 * A typed view of a WM_MOUSEWHEEL message built from a TMessage. Keys and WheelDelta read and
 * write the two parts of WParam, the position comes from TWMPosition, and the metaclass makes new
 * instances.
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
	/// <summary>WM_MOUSEWHEEL: WParam the key state and wheel delta, LParam the screen position.</summary>
	public class TWMMouseWheel : TWMPosition
	{
		public TWMMouseWheel()
			: base()
		{
		}

		public TWMMouseWheel(TMessage Message)
			: base(Message)
		{
		}

		[Browsable(false)]
		public short Keys
		{
			get { return GetWParamLoSmall(); }
			[param: In]
			set { SetWParamLoSmall(value); }
		}

		/// <summary>
		/// The value is a short, so a wheel turned toward the user gives a negative delta: one
		/// notch is -120, a high word of 0xFF88.
		/// </summary>
		[Browsable(false)]
		public short WheelDelta
		{
			get { return GetWParamHiSmall(); }
			[param: In]
			set { SetWParamHiSmall(value); }
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTWMMouseWheel : TWMPosition.TMetaclass
		{
			/// <summary>
			/// Created once by the static constructor below, before TWMMouseWheel's own class
			/// constructor runs.
			/// </summary>
			public static TWMMouseWheel.MetaTWMMouseWheel Instance;

			public MetaTWMMouseWheel()
				: base()
			{
				FInstanceTypeHandle = typeof(TWMMouseWheel).TypeHandle;
				FClassParent = TWMPosition.TMetaclass.__o__TWMPosition;
			}

			static MetaTWMMouseWheel()
			{
				Instance = new TWMMouseWheel.MetaTWMMouseWheel();
				RuntimeHelpers.RunClassConstructor(typeof(TWMMouseWheel).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new TWMMouseWheel();
			}

			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMMouseWheel(Message);
			}
		}

		/// <summary>
		/// Runs Unit's class constructor before the type is used.
		/// </summary>
		static TWMMouseWheel()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
