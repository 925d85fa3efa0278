/*
 * Gives typed access to the message sent when an owner-drawn item is removed: the control id from
 * WParam and the deletion structure behind LParam. The structure is copied out on every get and
 * copied back in on every set. Code that wants to change a field must read the structure, modify
 * the local copy, then assign it back. The metaclass creates the wrapper for generic message
 * dispatch.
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
	/// <summary>WM_DELETEITEM: WParam the control id, LParam points to the DELETEITEMSTRUCT.</summary>
	public class TWMDeleteItem : TWMNoParams
	{
		protected internal tagDELETEITEMSTRUCT GetDeleteItemStruct()
		{
			// Each call marshals a new copy from the pointer, so two reads can differ if the
			// native block changed between them. LParam must point at a valid structure.
			return (tagDELETEITEMSTRUCT)Marshal.PtrToStructure((IntPtr)LParam, typeof(tagDELETEITEMSTRUCT));
		}

		protected internal void SetDeleteItemStruct([In] tagDELETEITEMSTRUCT Value)
		{
			// The false argument means the block is overwritten in place and nothing it previously
			// referenced is released.
			Marshal.StructureToPtr(Value, (IntPtr)(OriginalMessage.LParam), false);
		}

		public TWMDeleteItem()
			: base()
		{
		}

		public TWMDeleteItem(TMessage Message)
			: base(Message)
		{
		}

		[Browsable(false)]
		public int Ctl
		{
			get { return GetWParam(); }
			[param: In]
			set { SetWParam(value); }
		}

		[Browsable(false)]
		public tagDELETEITEMSTRUCT DeleteItemStruct
		{
			get { return GetDeleteItemStruct(); }
			[param: In]
			set { SetDeleteItemStruct(value); }
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTWMDeleteItem : TWMNoParams.MetaTWMNoParams
		{
			public static TWMDeleteItem.MetaTWMDeleteItem Instance;

			public MetaTWMDeleteItem()
				: base()
			{
				FInstanceTypeHandle = typeof(TWMDeleteItem).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			static MetaTWMDeleteItem()
			{
				Instance = new TWMDeleteItem.MetaTWMDeleteItem();
				RuntimeHelpers.RunClassConstructor(typeof(TWMDeleteItem).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new TWMDeleteItem();
			}

			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMDeleteItem(Message);
			}
		}

		static TWMDeleteItem()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
