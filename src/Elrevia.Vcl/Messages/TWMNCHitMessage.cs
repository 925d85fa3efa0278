/*
 * Views a message as a non-client mouse message: HitTest maps to the WParam, and XCursor and
 * YCursor map to the low and high halves of the LParam as signed 16-bit values.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AppString = System.String;

namespace Elrevia.Vcl.Messages
{
	public class TWMNCHitMessage : TWMNoParams
	{
		[Browsable(false)]
		public int HitTest
		{
			get
			{
				return GetWParam();
			}

			[param: In]
			set
			{
				SetWParam(value);
			}
		}

		[Browsable(false)]
		public short XCursor
		{
			get
			{
				return GetLParamLoSmall();
			}

			[param: In]
			set
			{
				SetLParamLoSmall(value);
			}
		}

		[Browsable(false)]
		public short YCursor
		{
			get
			{
				return GetLParamHiSmall();
			}

			[param: In]
			set
			{
				SetLParamHiSmall(value);
			}
		}

		public TWMNCHitMessage() : base()
		{
		}

		public TWMNCHitMessage(TMessage Message) : base(Message)
		{
		}

		/// <summary>
		/// Metaclass with one shared instance, parented to the TWMNoParams metaclass. Its two
		/// factories build either an empty message or one wrapping an existing TMessage.
		/// </summary>
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class TMetaclass : TWMNoParams.MetaTWMNoParams
		{
			public static TMetaclass __o__TWMNCHitMessage;
			public TMetaclass()
			{
				FInstanceTypeHandle = typeof(TWMNCHitMessage).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			static TMetaclass()
			{
				__o__TWMNCHitMessage = new TMetaclass();
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new TWMNCHitMessage();
			}

			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMNCHitMessage(Message);
			}
		}
	}
}
