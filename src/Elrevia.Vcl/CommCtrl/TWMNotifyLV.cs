/*
 * Views a list view's WM_NOTIFY as the header's NMHEADER record. The getter copies the record from
 * the address in LParam. The setter copies a changed record back to the address in the original
 * message's LParam, so edits reach the native memory only through the setter. The nested meta
 * class records TWMNotify as the parent and creates instances, either empty or from a TMessage.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.CommCtrl
{
	/// <summary>WM_NOTIFY of a list view: the header control's NMHEADER.</summary>
	public class TWMNotifyLV : TWMNotify
	{
		protected internal tagNMHEADER GetHDNotify()
		{
			return (tagNMHEADER)Marshal.PtrToStructure((IntPtr)LParam, typeof(tagNMHEADER));
		}

		protected internal void SetHDNotify(tagNMHEADER Value)
		{
			// false: the old contents at that address are not freed before being overwritten.
			Marshal.StructureToPtr(Value, (IntPtr)(OriginalMessage.LParam), false);
		}

		public TWMNotifyLV()
			: base()
		{
		}

		public TWMNotifyLV(TMessage Message)
			: base(Message)
		{
		}

		[Browsable(false)]
		public tagNMHEADER HDNotify
		{
			get { return GetHDNotify(); }
			set { SetHDNotify(value); }
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTWMNotifyLV : TWMNotify.MetaTWMNotify
		{
			public static new TWMNotifyLV.MetaTWMNotifyLV Instance;

			public MetaTWMNotifyLV()
				: base()
			{
				FInstanceTypeHandle = typeof(TWMNotifyLV).TypeHandle;
				FClassParent = TWMNotify.MetaTWMNotify.Instance;
			}

			static MetaTWMNotifyLV()
			{
				Instance = new TWMNotifyLV.MetaTWMNotifyLV();
				RuntimeHelpers.RunClassConstructor(typeof(TWMNotifyLV).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new TWMNotifyLV();
			}

			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMNotifyLV(Message);
			}
		}

		static TWMNotifyLV()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
