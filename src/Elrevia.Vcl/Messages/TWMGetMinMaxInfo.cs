/*
 * Exposes the size-limits structure that arrives with a window's min/max query as one property.
 * The value is marshalled by value in both directions. To adjust a limit, read MinMaxInfo, change
 * the field on the local copy, and assign the whole structure back. Only then is the change
 * written into the block that LParam points at. The nested metaclass builds the wrapper, empty or
 * from a TMessage.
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
	/// <summary>WM_GETMINMAXINFO: LParam points to the window's MINMAXINFO.</summary>
	public class TWMGetMinMaxInfo : TWMNoParams
	{
		protected internal tagMINMAXINFO GetMinMaxInfo()
		{
			// Returns a snapshot; LParam must point at the structure for this to succeed.
			return (tagMINMAXINFO)Marshal.PtrToStructure((IntPtr)LParam, typeof(tagMINMAXINFO));
		}

		protected internal void SetMinMaxInfo([In] tagMINMAXINFO Value)
		{
			// Copies the whole structure over the native block. Fields left unchanged on the copy
			// are rewritten with the values they had when it was read.
			Marshal.StructureToPtr(Value, (IntPtr)(OriginalMessage.LParam), false);
		}

		public TWMGetMinMaxInfo()
			: base()
		{
		}

		public TWMGetMinMaxInfo(TMessage Message)
			: base(Message)
		{
		}

		[Browsable(false)]
		public tagMINMAXINFO MinMaxInfo
		{
			get { return GetMinMaxInfo(); }
			[param: In]
			set { SetMinMaxInfo(value); }
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTWMGetMinMaxInfo : TWMNoParams.MetaTWMNoParams
		{
			public static TWMGetMinMaxInfo.MetaTWMGetMinMaxInfo Instance;

			public MetaTWMGetMinMaxInfo()
				: base()
			{
				FInstanceTypeHandle = typeof(TWMGetMinMaxInfo).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			static MetaTWMGetMinMaxInfo()
			{
				Instance = new TWMGetMinMaxInfo.MetaTWMGetMinMaxInfo();
				RuntimeHelpers.RunClassConstructor(typeof(TWMGetMinMaxInfo).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new TWMGetMinMaxInfo();
			}

			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMGetMinMaxInfo(Message);
			}
		}

		static TWMGetMinMaxInfo()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
