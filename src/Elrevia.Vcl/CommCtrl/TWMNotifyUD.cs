/*
 * Reads and writes the NMUPDOWN record of an up-down control's WM_NOTIFY. The getter copies it
 * from the address in LParam. The setter copies a changed record, such as a new iDelta, back to
 * the original message's LParam. The nested meta class records TWMNotify as the parent and creates
 * instances, either empty or from a TMessage.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.CommCtrl
{
	/// <summary>WM_NOTIFY of an up-down control: the NMUPDOWN record LParam points to.</summary>
	public class TWMNotifyUD : TWMNotify
	{
		protected internal _NM_UPDOWN GetNMUpDown()
		{
			return (_NM_UPDOWN)Marshal.PtrToStructure((IntPtr)LParam, typeof(_NM_UPDOWN));
		}

		protected internal void SetNMUpDown(_NM_UPDOWN Value)
		{
			// Without this write-back, a change made to the copy would not reach the native
			// record; false means the old contents are not freed first.
			Marshal.StructureToPtr(Value, (IntPtr)(OriginalMessage.LParam), false);
		}

		public TWMNotifyUD()
			: base()
		{
		}

		public TWMNotifyUD(TMessage Message)
			: base(Message)
		{
		}

		[Browsable(false)]
		public _NM_UPDOWN NMUpDown
		{
			get { return GetNMUpDown(); }
			set { SetNMUpDown(value); }
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTWMNotifyUD : TWMNotify.MetaTWMNotify
		{
			public static new TWMNotifyUD.MetaTWMNotifyUD Instance;

			public MetaTWMNotifyUD()
				: base()
			{
				FInstanceTypeHandle = typeof(TWMNotifyUD).TypeHandle;
				FClassParent = TWMNotify.MetaTWMNotify.Instance;
			}

			static MetaTWMNotifyUD()
			{
				Instance = new TWMNotifyUD.MetaTWMNotifyUD();
				RuntimeHelpers.RunClassConstructor(typeof(TWMNotifyUD).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new TWMNotifyUD();
			}

			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMNotifyUD(Message);
			}
		}

		static TWMNotifyUD()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
