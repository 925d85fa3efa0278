/*
 * Typed wrappers over a TMessage for several control messages: each class reads its WParam and
 * LParam as the values that message carries. A nested metaclass singleton per class creates an
 * instance either empty or around an existing TMessage. Each metaclass records its class's type
 * handle and its parent's metaclass. Its static constructor builds Instance before running the
 * message class's static constructor.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.Controls
{
	// CM_CHANGED: a child control changed (LParam identifies it); passed on to the parent.
	public class TCMChanged : TWMNoParams
	{
		static TCMChanged() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		public TCMChanged() {
		}

		public TCMChanged(TMessage Message) : base(Message) {
		}

		[ComVisible(false), CLSCompliant(false)]
		public class TCMChangedClass : TWMNoParams.MetaTWMNoParams
		{
			public static TCMChanged.TCMChangedClass Instance;
			public TCMChangedClass() {
				FInstanceTypeHandle = typeof(TCMChanged).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}
			static TCMChangedClass() {
				// Instance is created before TCMChanged's own class constructor runs.
				Instance = new TCMChangedClass();
				RuntimeHelpers.RunClassConstructor(typeof(TCMChanged).TypeHandle);
			}
			/// <summary>
			/// The parameterless form builds an empty message; the TMessage form wraps an existing
			/// one.
			/// </summary>
			public override object __n44d8890f883820620ec58307() => new TCMChanged();
			public override object __n44d8890f883820620ec58307(TMessage Message) => new TCMChanged(Message);
		}
	}

	// CM_CHILDKEY: a key (CharCode) went down in a child window (LParam = its handle);
	// a parent that handles it sets Result.
	public class TCMChildKey : TWMNoParams
	{
		[Browsable(false)]
		public ushort CharCode {
			// Only the low 16 bits of WParam are kept as the key code.
			get => (ushort)GetWParam();
			[param: In] set => SetWParam(value);
		}

		[Browsable(false)]
		public TWinControl Sender {
			// The LParam window handle is looked up with FindControl; there is no setter, so the
			// sender cannot be changed through this wrapper.
			get => Unit.FindControl((uint)GetLParam());
		}

		static TCMChildKey() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		public TCMChildKey() {
		}

		public TCMChildKey(TMessage Message) : base(Message) {
		}

		[ComVisible(false), CLSCompliant(false)]
		public class TCMChildKeyClass : TWMNoParams.MetaTWMNoParams
		{
			public static TCMChildKey.TCMChildKeyClass Instance;
			public TCMChildKeyClass() {
				FInstanceTypeHandle = typeof(TCMChildKey).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}
			static TCMChildKeyClass() {
				Instance = new TCMChildKeyClass();
				RuntimeHelpers.RunClassConstructor(typeof(TCMChildKey).TypeHandle);
			}
			public override object __n44d8890f883820620ec58307() => new TCMChildKey();
			public override object __n44d8890f883820620ec58307(TMessage Message) => new TCMChildKey(Message);
		}
	}

	// CM_PARENTFONTCHANGED: WParam <> 0 brings the font to take (LParam object), else the
	// parent's font applies.
	public class TCMParentFontChanged : TCMObjectMsg
	{
		[Browsable(false)]
		public TFont Font {
			// The as cast gives null when the LParam object is not a TFont.
			get => GetLObject() as TFont;
			[param: In] set => SetLObject(value);
		}

		static TCMParentFontChanged() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		public TCMParentFontChanged() {
		}

		public TCMParentFontChanged(TMessage Message) : base(Message) {
		}

		[ComVisible(false), CLSCompliant(false)]
		public class TCMParentFontChangedClass : TCMObjectMsg.TCMObjectMsgClass
		{
			/// <summary>
			/// new hides TCMObjectMsgClass.Instance, so this metaclass and its parent each keep
			/// their own singleton.
			/// </summary>
			public new static TCMParentFontChanged.TCMParentFontChangedClass Instance;
			public TCMParentFontChangedClass() {
				FInstanceTypeHandle = typeof(TCMParentFontChanged).TypeHandle;
				FClassParent = TCMObjectMsg.TCMObjectMsgClass.Instance;
			}
			static TCMParentFontChangedClass() {
				Instance = new TCMParentFontChangedClass();
				RuntimeHelpers.RunClassConstructor(typeof(TCMParentFontChanged).TypeHandle);
			}
			public override object __n44d8890f883820620ec58307() => new TCMParentFontChanged();
			public override object __n44d8890f883820620ec58307(TMessage Message) => new TCMParentFontChanged(Message);
		}
	}

	// CM_CREATEPOPUP: the popup form PopupID is to be (re)created owned by OwnerWnd.
	public class TCMCreatePopup : TWMNoParams
	{
		[Browsable(false)]
		public int PopupID {
			// PopupID is the WParam value as is, with no range check.
			get => GetWParam();
			[param: In] set => SetWParam(value);
		}

		[Browsable(false)]
		public uint OwnerWnd {
			// LParam is reinterpreted as an unsigned window handle; the setter casts back to int,
			// keeping the same bits.
			[return: HWND] get => (uint)GetLParam();
			[param: In, HWND] set => SetLParam((int)value);
		}

		static TCMCreatePopup() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		public TCMCreatePopup() {
		}

		public TCMCreatePopup(TMessage Message) : base(Message) {
		}

		[ComVisible(false), CLSCompliant(false)]
		public class TCMCreatePopupClass : TWMNoParams.MetaTWMNoParams
		{
			public static TCMCreatePopup.TCMCreatePopupClass Instance;
			public TCMCreatePopupClass() {
				FInstanceTypeHandle = typeof(TCMCreatePopup).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}
			static TCMCreatePopupClass() {
				Instance = new TCMCreatePopupClass();
				RuntimeHelpers.RunClassConstructor(typeof(TCMCreatePopup).TypeHandle);
			}
			public override object __n44d8890f883820620ec58307() => new TCMCreatePopup();
			public override object __n44d8890f883820620ec58307(TMessage Message) => new TCMCreatePopup(Message);
		}
	}

	// CM_POPUPHWNDDESTROY: WParam points to the TPopupFormInfo of a popup form whose window
	// goes away, LParam is the window of the control it popped up from.
	public class TCMPopupHWndDestroy : TWMNoParams
	{
		[Browsable(false)]
		public TPopupFormInfo PopupFormInfo {
			// Each read copies a TPopupFormInfo out of the memory WParam points to, so changes to
			// the returned value do not reach that memory; WParam must point to a valid record.
			get => (TPopupFormInfo)Marshal.PtrToStructure((IntPtr)GetWParam(), typeof(TPopupFormInfo));
		}

		[Browsable(false)]
		public uint PopupControlWnd {
			[return: HWND] get => (uint)GetLParam();
			[param: In, HWND] set => SetLParam((int)value);
		}

		static TCMPopupHWndDestroy() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		public TCMPopupHWndDestroy() {
		}

		public TCMPopupHWndDestroy(TMessage Message) : base(Message) {
		}

		[ComVisible(false), CLSCompliant(false)]
		public class TCMPopupHWndDestroyClass : TWMNoParams.MetaTWMNoParams
		{
			public static TCMPopupHWndDestroy.TCMPopupHWndDestroyClass Instance;
			public TCMPopupHWndDestroyClass() {
				FInstanceTypeHandle = typeof(TCMPopupHWndDestroy).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}
			static TCMPopupHWndDestroyClass() {
				Instance = new TCMPopupHWndDestroyClass();
				RuntimeHelpers.RunClassConstructor(typeof(TCMPopupHWndDestroy).TypeHandle);
			}
			/// <summary>
			/// As in the other metaclasses, one factory builds an empty message and the other wraps
			/// an existing TMessage.
			/// </summary>
			public override object __n44d8890f883820620ec58307() => new TCMPopupHWndDestroy();
			public override object __n44d8890f883820620ec58307(TMessage Message) => new TCMPopupHWndDestroy(Message);
		}
	}
}
