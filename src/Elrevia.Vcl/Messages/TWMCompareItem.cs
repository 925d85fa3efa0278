/*
 * Gives typed access to an owner-draw comparison message: the control id as an int, and the
 * structure that LParam points at. The structure is marshalled by value, so the getter hands back
 * a managed copy. Edits to that copy reach the message only when it is passed back through the
 * setter. The nested metaclass constructs the wrapper, empty or around a TMessage.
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
	/// <summary>WM_COMPAREITEM: WParam the control id, LParam points to the COMPAREITEMSTRUCT.</summary>
	public class TWMCompareItem : TWMNoParams
	{
		protected internal tagCOMPAREITEMSTRUCT GetCompareItemStruct()
		{
			// LParam must hold the address of a valid structure. PtrToStructure copies its fields
			// into a fresh value, and later changes to the native block do not show in that value.
			return (tagCOMPAREITEMSTRUCT)Marshal.PtrToStructure((IntPtr)LParam, typeof(tagCOMPAREITEMSTRUCT));
		}

		protected internal void SetCompareItemStruct([In] tagCOMPAREITEMSTRUCT Value)
		{
			// Writes into the block that the original message's LParam points at. The false
			// argument overwrites the old contents without freeing anything they referenced.
			Marshal.StructureToPtr(Value, (IntPtr)(OriginalMessage.LParam), false);
		}

		public TWMCompareItem()
			: base()
		{
		}

		public TWMCompareItem(TMessage Message)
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
		public tagCOMPAREITEMSTRUCT CompareItemStruct
		{
			get { return GetCompareItemStruct(); }
			[param: In]
			set { SetCompareItemStruct(value); }
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTWMCompareItem : TWMNoParams.MetaTWMNoParams
		{
			public static TWMCompareItem.MetaTWMCompareItem Instance;

			public MetaTWMCompareItem()
				: base()
			{
				FInstanceTypeHandle = typeof(TWMCompareItem).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			static MetaTWMCompareItem()
			{
				Instance = new TWMCompareItem.MetaTWMCompareItem();
				RuntimeHelpers.RunClassConstructor(typeof(TWMCompareItem).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new TWMCompareItem();
			}

			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMCompareItem(Message);
			}
		}

		static TWMCompareItem()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
