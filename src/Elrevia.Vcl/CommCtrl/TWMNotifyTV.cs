/*
 * Gives a tree view's WM_NOTIFY four typed views of the memory at LParam: NMTREEVIEW, TVDISPINFO,
 * and the generic and tree-view custom-draw records. Which view is valid depends on the
 * notification code. Each getter returns a copy; only the matching setter writes a whole record
 * back to the original message's LParam. The nested meta class records TWMNotify as the parent and
 * creates instances, either empty or wrapping a TMessage.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.CommCtrl
{
	/// <summary>WM_NOTIFY of a tree view: the notification records LParam points to.</summary>
	public class TWMNotifyTV : TWMNotify
	{
		protected internal tagNMTREEVIEW GetNMTreeView()
		{
			// The getters read the address through LParam, and the setters write through
			// OriginalMessage.LParam.
			return (tagNMTREEVIEW)Marshal.PtrToStructure((IntPtr)LParam, typeof(tagNMTREEVIEW));
		}

		protected internal void SetNMTreeView(tagNMTREEVIEW Value)
		{
			// false: the old contents at that address are not freed before being overwritten.
			Marshal.StructureToPtr(Value, (IntPtr)(OriginalMessage.LParam), false);
		}

		protected internal tagTVDISPINFO GetTVDispInfo()
		{
			return (tagTVDISPINFO)Marshal.PtrToStructure((IntPtr)LParam, typeof(tagTVDISPINFO));
		}

		protected internal void SetTVDispInfo(tagTVDISPINFO Value)
		{
			Marshal.StructureToPtr(Value, (IntPtr)(OriginalMessage.LParam), false);
		}

		protected internal tagNMCUSTOMDRAWINFO GetNMCustomDraw()
		{
			// Only the leading NMCUSTOMDRAW part is copied. tagNMTVCUSTOMDRAW begins with the same
			// record (nmcd), so both views read the same start.
			return (tagNMCUSTOMDRAWINFO)Marshal.PtrToStructure((IntPtr)LParam, typeof(tagNMCUSTOMDRAWINFO));
		}

		protected internal void SetNMCustomDraw(tagNMCUSTOMDRAWINFO Value)
		{
			Marshal.StructureToPtr(Value, (IntPtr)(OriginalMessage.LParam), false);
		}

		protected internal tagNMTVCUSTOMDRAW GetNMTVCustomDraw()
		{
			return (tagNMTVCUSTOMDRAW)Marshal.PtrToStructure((IntPtr)LParam, typeof(tagNMTVCUSTOMDRAW));
		}

		protected internal void SetNMTVCustomDraw(tagNMTVCUSTOMDRAW Value)
		{
			// This writes the whole record, so the nmcd header at the start is also overwritten
			// with the copy's values.
			Marshal.StructureToPtr(Value, (IntPtr)(OriginalMessage.LParam), false);
		}

		public TWMNotifyTV()
			: base()
		{
		}

		public TWMNotifyTV(TMessage Message)
			: base(Message)
		{
		}

		[Browsable(false)]
		public tagNMTREEVIEW NMTreeView
		{
			get { return GetNMTreeView(); }
			set { SetNMTreeView(value); }
		}

		[Browsable(false)]
		public tagTVDISPINFO TVDispInfo
		{
			get { return GetTVDispInfo(); }
			set { SetTVDispInfo(value); }
		}

		[Browsable(false)]
		public tagNMCUSTOMDRAWINFO NMCustomDraw
		{
			get { return GetNMCustomDraw(); }
			set { SetNMCustomDraw(value); }
		}

		[Browsable(false)]
		public tagNMTVCUSTOMDRAW NMTVCustomDraw
		{
			get { return GetNMTVCustomDraw(); }
			set { SetNMTVCustomDraw(value); }
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTWMNotifyTV : TWMNotify.MetaTWMNotify
		{
			public static new TWMNotifyTV.MetaTWMNotifyTV Instance;

			public MetaTWMNotifyTV()
				: base()
			{
				FInstanceTypeHandle = typeof(TWMNotifyTV).TypeHandle;
				FClassParent = TWMNotify.MetaTWMNotify.Instance;
			}

			static MetaTWMNotifyTV()
			{
				// Instance is set first, then TWMNotifyTV's own static initialization is forced.
				Instance = new TWMNotifyTV.MetaTWMNotifyTV();
				RuntimeHelpers.RunClassConstructor(typeof(TWMNotifyTV).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new TWMNotifyTV();
			}

			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMNotifyTV(Message);
			}
		}

		static TWMNotifyTV()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
