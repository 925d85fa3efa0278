/*
 * Defines typed wrappers for Windows menu, owner-draw and help messages, the record layouts some
 * of them read through LParam, a main-menu component, and a helper that searches a menu-item tree.
 * The message wrappers give names to the packed WParam and LParam values. Wrappers that carry a
 * pointer copy the structure at LParam into a managed value, and copy it back when it is assigned.
 * Most classes pair with a nested metaclass whose static constructor creates a singleton Instance
 * and links it to its parent's metaclass, so the class hierarchy can be walked and instances built
 * from it. TMainMenu notifies its owning window when items change, uses an OLE menu handle when
 * one is set, and hands OLE menu population and accelerator building to helper objects.
 */
namespace Elrevia.Vcl.SysUtils {
	using Elrevia.Delphi;

	using Elrevia.Delphi.System;

	using Elrevia.Vcl.SysUtils;

	using Elrevia.Vcl.Windows;

	using Elrevia.Vcl.Graphics;

	using Elrevia.Vcl.Controls;

	using Elrevia.Vcl.Forms;

	using Elrevia.Vcl.Dialogs;

	using Elrevia.Vcl.Messages;

	using Elrevia.Vcl.ComCtrls;

	using Elrevia.Vcl.Menus;

	using Elrevia.Vcl.ImgList;

	using Elrevia.Vcl.Consts;

	using Elrevia.Vcl.Classes;

	using Elrevia.Vcl.Types;

	using Elrevia.Vcl.Variants;

	using Elrevia.Vcl.StdCtrls;

	using System;
	using System.Reflection;

	/// <summary>
	/// Exception type carrying class-level helpers that take the metaclass as an explicit Self
	/// argument, so calls that need a class reference can be made against EAbortClass.Instance.
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false), System.CLSCompliantAttribute(false)]
	public class EAbort : Exception {
		/// <summary>
		/// Each factory forwards to ExceptionHelper with Self, so the helper decides the concrete
		/// type from the metaclass rather than from EAbort itself.
		/// </summary>
		public static Exception CreateFmt(EAbortClass Self, [System.Runtime.InteropServices.In] string Msg, [System.Runtime.InteropServices.In] params object[] Args) { return ExceptionHelper.CreateFmt(Self, Msg, Args); }
		public static Exception CreateHelp(EAbortClass Self, [System.Runtime.InteropServices.In] string Msg, int AHelpContext) { return ExceptionHelper.CreateHelp(Self, Msg, AHelpContext); }
		public static Exception CreateFmtHelp(EAbortClass Self, [System.Runtime.InteropServices.In] string Msg, [System.Runtime.InteropServices.In] object[] Args, int AHelpContext) { return ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext); }
		/// <summary>
		/// HResult is a method here, answered by ExceptionHelper for this instance.
		/// </summary>
		public int HResult() { return ExceptionHelper.HResult(this); }
		/// <summary>
		/// Free and the members below forward to TObjectHelper, either with this instance or with
		/// the metaclass passed as Self.
		/// </summary>
		public void Free() { TObjectHelper.Free(this); }
		[return: TAliasType(typeof(TClass))]
		public TMetaClass ClassType() { return TObjectHelper.ClassType(this); }
		public static string ClassName(EAbortClass Self) { return TObjectHelper.ClassName(Self); }
		public static bool ClassNameIs(EAbortClass Self, [System.Runtime.InteropServices.In] string Name) { return TObjectHelper.ClassNameIs(Self, Name); }
		[return: TAliasType(typeof(TClass))]
		public static TMetaClass ClassParent(EAbortClass Self) { return TObjectHelper.ClassParent(Self); }
		public static Type ClassInfo(EAbortClass Self) { return TObjectHelper.ClassInfo(Self); }
		public static bool InheritsFrom(EAbortClass Self, TMetaClass AClass) { return TObjectHelper.InheritsFrom(Self, AClass); }
		public static System.Reflection.MemberInfo MethodAddress(EAbortClass Self, [System.Runtime.InteropServices.In] string AName) { return TObjectHelper.MethodAddress(Self, AName); }
		public static string MethodName(EAbortClass Self, System.Reflection.MemberInfo ACode) { return TObjectHelper.MethodName(Self, ACode); }
		public object FieldAddress([System.Runtime.InteropServices.In] string AName) { return TObjectHelper.FieldAddress(this, AName); }
		public void Dispatch(ref object Message) { TObjectHelper.Dispatch(this, ref Message); }
		/// <summary>
		/// Runs Unit's class constructor before EAbort is first used, so unit-level setup is
		/// complete before any instance or helper call.
		/// </summary>
		static EAbort() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
		public EAbort() { }
		public EAbort(string message) : base(message) { }
		public EAbort(string message, Exception innerException) : base(message, innerException) { }
		/// <summary>
		/// Metaclass for EAbort; FInstanceTypeHandle records the runtime type it stands for, which
		/// the TObjectHelper class methods read.
		/// </summary>
		[System.CLSCompliantAttribute(false), System.Runtime.InteropServices.ComVisibleAttribute(false)]
		public new class EAbortClass : Elrevia.Delphi.System.TMetaClass {
			public static EAbortClass Instance;
			public EAbortClass() { FInstanceTypeHandle = typeof(EAbort).TypeHandle; }
			/// <summary>
			/// Creates the singleton Instance first and then forces EAbort's static constructor, so
			/// the unit setup chain also runs when the metaclass is touched first.
			/// </summary>
			static EAbortClass() { Instance = new EAbortClass(); System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EAbort).TypeHandle); }
			/// <summary>
			/// One overload per EAbort constructor, each returning a new instance built with the
			/// same arguments.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307() { return new EAbort(); }
			public virtual object __n44d8890f883820620ec58307(string message) { return new EAbort(message); }
			public virtual object __n44d8890f883820620ec58307(string message, Exception innerException) { return new EAbort(message, innerException); }
		}
	}
}
namespace Elrevia.Vcl.Forms {
	using Elrevia.Delphi;

	using Elrevia.Delphi.System;

	using Elrevia.Vcl.Classes;

	using Elrevia.Vcl.SysUtils;

	using Elrevia.Vcl.Windows;

	using Elrevia.Vcl.Messages;

	using Elrevia.Vcl.Dialogs;

	using Elrevia.Vcl.Controls;

	using Elrevia.Vcl.ImgList;

	using Elrevia.Vcl.Consts;

	using Elrevia.Vcl.Graphics;

	using Elrevia.Vcl.ExtCtrls;

	using System;
	using System.Reflection;

	/// <summary>
	/// GetImplType reports int as the underlying type, so TFocusState values are carried as plain
	/// integers.
	/// </summary>
	public class TFocusState : TUniqueTypeModifier {
		public static System.Type GetImplType() { return typeof(int); }
	}
	/// <summary>
	/// Node of a singly linked list: Next points to the following node (null ends the list) and
	/// Window holds a window handle as an unsigned 32-bit value.
	/// </summary>
	internal class TTaskWindow {
		public TTaskWindow Next;
		public uint Window;
		public void Free() { TObjectHelper.Free(this); }
		[return: TAliasType(typeof(TClass))]
		public TMetaClass ClassType() { return TObjectHelper.ClassType(this); }
		public static string ClassName(TTaskWindowClass Self) { return TObjectHelper.ClassName(Self); }
		public static bool ClassNameIs(TTaskWindowClass Self, [System.Runtime.InteropServices.In] string Name) { return TObjectHelper.ClassNameIs(Self, Name); }
		[return: TAliasType(typeof(TClass))]
		public static TMetaClass ClassParent(TTaskWindowClass Self) { return TObjectHelper.ClassParent(Self); }
		public static Type ClassInfo(TTaskWindowClass Self) { return TObjectHelper.ClassInfo(Self); }
		public static bool InheritsFrom(TTaskWindowClass Self, TMetaClass AClass) { return TObjectHelper.InheritsFrom(Self, AClass); }
		public static System.Reflection.MemberInfo MethodAddress(TTaskWindowClass Self, [System.Runtime.InteropServices.In] string AName) { return TObjectHelper.MethodAddress(Self, AName); }
		public static string MethodName(TTaskWindowClass Self, System.Reflection.MemberInfo ACode) { return TObjectHelper.MethodName(Self, ACode); }
		public object FieldAddress([System.Runtime.InteropServices.In] string AName) { return TObjectHelper.FieldAddress(this, AName); }
		public void Dispatch(ref object Message) { TObjectHelper.Dispatch(this, ref Message); }
		/// <summary>
		/// Same unit-initialization step as the other classes: Unit's class constructor runs before
		/// TTaskWindow is used.
		/// </summary>
		static TTaskWindow() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
		public TTaskWindow() { }
		[System.CLSCompliantAttribute(false), System.Runtime.InteropServices.ComVisibleAttribute(false)]
		protected internal class TTaskWindowClass : Elrevia.Delphi.System.TMetaClass {
			public static TTaskWindowClass Instance;
			public TTaskWindowClass() { FInstanceTypeHandle = typeof(TTaskWindow).TypeHandle; }
			static TTaskWindowClass() { Instance = new TTaskWindowClass(); System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TTaskWindow).TypeHandle); }
			public virtual object __n44d8890f883820620ec58307() { return new TTaskWindow(); }
		}
	}
}
namespace Elrevia.Vcl.Messages {
	using Elrevia.Delphi;

	using Elrevia.Vcl.Windows;

	using Elrevia.Vcl.Menus;

	using Elrevia.Vcl.Classes;

	using Elrevia.Vcl.ComCtrls;

	using Elrevia.Vcl.ImgList;

	using Elrevia.Vcl.Graphics;

	using Elrevia.Vcl.Controls;

	using Elrevia.Vcl.StdCtrls;

	using Elrevia.Vcl.Forms;

	using Elrevia.Vcl.Dialogs;

	using Elrevia.Vcl.Types;

	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Wraps a measure-item message: WParam names the control and LParam points to a
	/// tagMEASUREITEMSTRUCT that the handler reads and fills in.
	/// </summary>
	public class TWMMeasureItem : TWMNoParams {
		/// <summary>
		/// Returns a copy read from the memory at LParam. Changing a field of the returned value
		/// does not touch the message until the whole record is passed back through
		/// SetMeasureItemStruct.
		/// </summary>
		protected internal tagMEASUREITEMSTRUCT GetMeasureItemStruct() { return (tagMEASUREITEMSTRUCT)Marshal.PtrToStructure(new IntPtr(LParam), typeof(tagMEASUREITEMSTRUCT)); }
		/// <summary>
		/// Writes the record back to the address in OriginalMessage.LParam; the false argument
		/// tells StructureToPtr not to free any existing contents at that address first.
		/// </summary>
		protected internal void SetMeasureItemStruct(tagMEASUREITEMSTRUCT Value) { Marshal.StructureToPtr(Value, (IntPtr)OriginalMessage.LParam, false); }
		[System.ComponentModel.BrowsableAttribute(false)]
		public uint IDCtl {
			[return: Elrevia.Vcl.Windows.HWND]
			get { return this.GetWParamHWND(); }
			[param: System.Runtime.InteropServices.In, Elrevia.Vcl.Windows.HWND]
			set { this.SetWParamHWND(value); }
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public tagMEASUREITEMSTRUCT MeasureItemStruct {
			get { return this.GetMeasureItemStruct(); }
			set { this.SetMeasureItemStruct(value); }
		}
		static TWMMeasureItem() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
		public TWMMeasureItem() { }
		public TWMMeasureItem(TMessage Message) : base(Message) { }
		[System.CLSCompliantAttribute(false), System.Runtime.InteropServices.ComVisibleAttribute(false)]
		public new class TWMMeasureItemClass : TWMNoParams.MetaTWMNoParams {
			public static TWMMeasureItemClass Instance;
			public TWMMeasureItemClass() {
				FInstanceTypeHandle = typeof(TWMMeasureItem).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}
			static TWMMeasureItemClass() { Instance = new TWMMeasureItemClass(); System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMMeasureItem).TypeHandle); }
			/// <summary>
			/// Overrides the parent metaclass factories so a class reference to TWMMeasureItem
			/// builds this type, with or without a source TMessage.
			/// </summary>
			public override object __n44d8890f883820620ec58307() { return new TWMMeasureItem(); }
			public override object __n44d8890f883820620ec58307(TMessage Message) { return new TWMMeasureItem(Message); }
		}
	}
}
namespace Elrevia.Vcl.Windows {
	using Elrevia.Delphi;
	using Elrevia.Vcl.SysUtils;
	using Elrevia.Vcl.Messages;
	using Elrevia.Vcl.Types;
	using Elrevia.Vcl.Classes;

	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Sequential layout with Pack=1 keeps the fields in declared order with no padding. The six
	/// uint fields take 6 × 4 = 24 bytes, the span that Marshal reads from and writes to LParam.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct tagMEASUREITEMSTRUCT {
		public uint CtlType;
		public uint CtlID;
		public uint itemID;
		public uint itemWidth;
		public uint itemHeight;
		/// <summary>
		/// itemData is declared as a 32-bit unsigned value, so the record spans exactly the six
		/// 32-bit fields.
		/// </summary>
		public uint itemData;
		static tagMEASUREITEMSTRUCT() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
	}
}
namespace Elrevia.Vcl.Messages {
	using Elrevia.Delphi;

	using Elrevia.Vcl.Windows;

	using Elrevia.Vcl.Menus;

	using Elrevia.Vcl.Classes;

	using Elrevia.Vcl.ComCtrls;

	using Elrevia.Vcl.ImgList;

	using Elrevia.Vcl.Graphics;

	using Elrevia.Vcl.Controls;

	using Elrevia.Vcl.StdCtrls;

	using Elrevia.Vcl.Forms;

	using Elrevia.Vcl.Dialogs;

	using System;
	using System.Runtime.InteropServices;


	/// <summary>
	/// Extends TWMInitMenu. The inherited Menu and MenuPopup both read the same WParam handle, and
	/// LParam is split into the item position (low word) and a system-menu flag (high word).
	/// </summary>
	public class TWMInitMenuPopup : TWMInitMenu {
		[System.ComponentModel.BrowsableAttribute(false)]
		public uint MenuPopup {
			[return: Elrevia.Vcl.Windows.HMENU]
			get { return this.GetWParamHMENU(); }
			[param: System.Runtime.InteropServices.In, Elrevia.Vcl.Windows.HMENU]
			set { this.SetWParamHMENU(value); }
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public short Pos {
			get { return this.GetLParamLoSmall(); }
			[param: System.Runtime.InteropServices.In]
			set { this.SetLParamLoSmall(value); }
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public Elrevia.Delphi.System.WordBool SystemMenu {
			get { return this.GetLParamHiWordBool(); }
			[param: System.Runtime.InteropServices.In]
			set { this.SetLParamHiWordBool(value); }
		}
		static TWMInitMenuPopup() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
		public TWMInitMenuPopup() { }
		public TWMInitMenuPopup(TMessage Message) : base(Message) { }
		[System.CLSCompliantAttribute(false), System.Runtime.InteropServices.ComVisibleAttribute(false)]
		public new class TWMInitMenuPopupClass : TWMInitMenuClass {
			/// <summary>
			/// The new modifier hides the inherited Instance, so each metaclass level keeps its own
			/// singleton.
			/// </summary>
			public static new TWMInitMenuPopupClass Instance;
			public TWMInitMenuPopupClass() {
				FInstanceTypeHandle = typeof(TWMInitMenuPopup).TypeHandle;
				FClassParent = TWMInitMenu.TWMInitMenuClass.Instance;
			}
			static TWMInitMenuPopupClass() { Instance = new TWMInitMenuPopupClass(); System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMInitMenuPopup).TypeHandle); }
			public override object __n44d8890f883820620ec58307() { return new TWMInitMenuPopup(); }
			public override object __n44d8890f883820620ec58307(TMessage Message) { return new TWMInitMenuPopup(Message); }
		}
	}
	/// <summary>
	/// Init-menu message wrapper whose only field is the menu handle in WParam.
	/// </summary>
	public class TWMInitMenu : TWMNoParams {
		[System.ComponentModel.BrowsableAttribute(false)]
		public uint Menu {
			[return: Elrevia.Vcl.Windows.HMENU]
			get { return this.GetWParamHMENU(); }
			[param: System.Runtime.InteropServices.In, Elrevia.Vcl.Windows.HMENU]
			set { this.SetWParamHMENU(value); }
		}
		static TWMInitMenu() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
		public TWMInitMenu() { }
		public TWMInitMenu(TMessage Message) : base(Message) { }
		[System.CLSCompliantAttribute(false), System.Runtime.InteropServices.ComVisibleAttribute(false)]
		public class TWMInitMenuClass : TWMNoParams.MetaTWMNoParams {
			public static TWMInitMenuClass Instance;
			public TWMInitMenuClass() {
				FInstanceTypeHandle = typeof(TWMInitMenu).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}
			static TWMInitMenuClass() { Instance = new TWMInitMenuClass(); System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMInitMenu).TypeHandle); }
			public override object __n44d8890f883820620ec58307() { return new TWMInitMenu(); }
			public override object __n44d8890f883820620ec58307(TMessage Message) { return new TWMInitMenu(Message); }
		}
	}
	/// <summary>
	/// Menu-select message: WParam packs the item id (low word) and flags (high word), and LParam
	/// carries the menu handle.
	/// </summary>
	public class TWMMenuSelect : TWMNoParams {
		[System.ComponentModel.BrowsableAttribute(false)]
		public ushort IDItem {
			get { return this.GetWParamLo(); }
			[param: System.Runtime.InteropServices.In]
			set { this.SetWParamLo(value); }
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public ushort MenuFlag {
			get { return this.GetWParamHi(); }
			[param: System.Runtime.InteropServices.In]
			set { this.SetWParamHi(value); }
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public uint Menu {
			[return: Elrevia.Vcl.Windows.HMENU]
			get { return this.GetLParamHMENU(); }
			[param: System.Runtime.InteropServices.In, Elrevia.Vcl.Windows.HMENU]
			set { this.SetLParamHMENU(value); }
		}
		static TWMMenuSelect() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
		public TWMMenuSelect() { }
		public TWMMenuSelect(TMessage Message) : base(Message) { }
		[System.CLSCompliantAttribute(false), System.Runtime.InteropServices.ComVisibleAttribute(false)]
		public class TWMMenuSelectClass : TWMNoParams.MetaTWMNoParams {
			public static TWMMenuSelectClass Instance;
			public TWMMenuSelectClass() {
				FInstanceTypeHandle = typeof(TWMMenuSelect).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}
			static TWMMenuSelectClass() { Instance = new TWMMenuSelectClass(); System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMMenuSelect).TypeHandle); }
			public override object __n44d8890f883820620ec58307() { return new TWMMenuSelect(); }
			public override object __n44d8890f883820620ec58307(TMessage Message) { return new TWMMenuSelect(Message); }
		}
	}
}
namespace Elrevia.Vcl.Windows {
	using Elrevia.Delphi;
	using Elrevia.Vcl.SysUtils;
	using Elrevia.Vcl.Messages;
	using Elrevia.Vcl.Types;
	using Elrevia.Vcl.Classes;

	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Packed layout read through LParam by TWMHelp; cbSize comes first and MousePos is the last
	/// field, so the size depends on TPoint's layout.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct tagHELPINFO {
		public uint cbSize;
		public int iContextType;
		public int iCtrlId;
		public int hItemHandle;
		public uint dwContextId;
		public TPoint MousePos;
		static tagHELPINFO() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
	}
	/// <summary>
	/// Packed layout read through LParam by TWMDrawItem; window and device-context handles are held
	/// as uint, and rcItem is an inline TRect.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct tagDRAWITEMSTRUCT {
		public uint CtlType;
		public uint CtlID;
		public uint itemID;
		public uint itemAction;
		public uint itemState;
		public uint hwndItem;
		public uint hDC;
		public TRect rcItem;
		public uint itemData;
		static tagDRAWITEMSTRUCT() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
	}
}
namespace Elrevia.Vcl.Menus {
	using Elrevia.Delphi;
	using Elrevia.Delphi.System;
	using Elrevia.Vcl.SysUtils;
	using Elrevia.Vcl.Messages;
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.Windows;
	using Elrevia.Vcl.Forms;
	using Elrevia.Vcl.Graphics;
	using Elrevia.Vcl.ImgList;
	using Elrevia.Vcl.Types;

	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Searches a menu-item tree. Callers set Value and Kind before calling Find, then read
	/// FoundItem. FoundItem is only assigned on a match, so after a failed search it keeps whatever
	/// it held before.
	/// </summary>
	internal class TMenuFinder {
		public int Value;
		public TFindItemKind Kind;
		public TMenuItem FoundItem;
		/// <summary>
		/// Depth-first, pre-order search: the item itself is tested before its children, and
		/// children are visited in index order. If root has children A (with matching child A1) and
		/// B (also matching), the visits go root, A, A1 and stop, so B is never tested.
		/// </summary>
		public bool Find(TMenuItem Item) {
			int last, index;
			bool found = false;
			// A handle match needs FHandle to be non-null and compares its value cast to int. A
			// shortcut match compares only the low 16 bits of ShortCut against Value.
			if (Kind == TFindItemKind.fkCommand && Value == Item.Command || Kind == TFindItemKind.fkHandle && Item.FHandle != null && Value == (int)Item.FHandle.Value || Kind == TFindItemKind.fkShortCut && Value == (ushort)Item.ShortCut) {
				FoundItem = Item;
				found = true;
			} else {
				// last starts at GetCount() - 1 and is bumped to the count, so the do-while covers
				// indices 0 to count-1. With 3 children, last goes 2 → 3 and the indices are 0, 1,
				// 2. With no children, last is -1, the guard fails, and the loop is skipped.
				int first = (0);
				last = (Item.GetCount()) - 1;
				index = first;
				if (last >= index) {
					last++;
					do {
						// The recursive call has already set FoundItem to the deepest match, so
						// this level only passes the true result up and stops searching its
						// remaining siblings.
						if (Find(Item[index])) {
							found = true;
							break;
						}
						index++;
					} while (index != last);
				}
			}
			return found;
		}
		public void Free() { TObjectHelper.Free(this); }
		[return: TAliasType(typeof(TClass))]
		public Elrevia.Delphi.System.TMetaClass ClassType() { return TObjectHelper.ClassType(this); }
		public static string ClassName(TMenuFinderClass Self) { return TObjectHelper.ClassName(Self); }
		public static bool ClassNameIs(TMenuFinderClass Self, [System.Runtime.InteropServices.In] string Name) { return TObjectHelper.ClassNameIs(Self, Name); }
		[return: TAliasType(typeof(TClass))]
		public static Elrevia.Delphi.System.TMetaClass ClassParent(TMenuFinderClass Self) { return TObjectHelper.ClassParent(Self); }
		public static Type ClassInfo(TMenuFinderClass Self) { return TObjectHelper.ClassInfo(Self); }
		public static bool InheritsFrom(TMenuFinderClass Self, Elrevia.Delphi.System.TMetaClass AClass) { return TObjectHelper.InheritsFrom(Self, AClass); }
		public static System.Reflection.MemberInfo MethodAddress(TMenuFinderClass Self, [System.Runtime.InteropServices.In] string AName) { return TObjectHelper.MethodAddress(Self, AName); }
		public static string MethodName(TMenuFinderClass Self, System.Reflection.MemberInfo ACode) { return TObjectHelper.MethodName(Self, ACode); }
		public object FieldAddress([System.Runtime.InteropServices.In] string AName) { return TObjectHelper.FieldAddress(this, AName); }
		public void Dispatch(ref object Message) { TObjectHelper.Dispatch(this, ref Message); }
		static TMenuFinder() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
		public TMenuFinder() { }
		[System.CLSCompliantAttribute(false), System.Runtime.InteropServices.ComVisibleAttribute(false)]
		protected internal class TMenuFinderClass : Elrevia.Delphi.System.TMetaClass {
			public static TMenuFinderClass Instance;
			public TMenuFinderClass() { FInstanceTypeHandle = typeof(TMenuFinder).TypeHandle; }
			static TMenuFinderClass() { Instance = new TMenuFinderClass(); System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TMenuFinder).TypeHandle); }
			public virtual object __n44d8890f883820620ec58307() { return new TMenuFinder(); }
		}
	}
}
namespace Elrevia.Vcl.Messages {
	using Elrevia.Delphi;
	using Elrevia.Vcl.Windows;
	using Elrevia.Vcl.Menus;
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.ComCtrls;
	using Elrevia.Vcl.ImgList;
	using Elrevia.Vcl.Graphics;
	using Elrevia.Vcl.Controls;
	using Elrevia.Vcl.StdCtrls;
	using Elrevia.Vcl.Forms;
	using Elrevia.Vcl.Dialogs;
	using Elrevia.Vcl.Types;

	using System;
	using System.Runtime.InteropServices;

	public class TWMHelp : TWMNoParams {
		protected internal tagHELPINFO GetHelpInfo() { return (tagHELPINFO)Marshal.PtrToStructure(new IntPtr(LParam), typeof(tagHELPINFO)); }
		protected internal void SetHelpInfo(tagHELPINFO Value) { Marshal.StructureToPtr(Value, (IntPtr)OriginalMessage.LParam, false); }
		[System.ComponentModel.BrowsableAttribute(false)]
		public tagHELPINFO HelpInfo {
			get { return this.GetHelpInfo(); }
			set { this.SetHelpInfo(value); }
		}
		static TWMHelp() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
		public TWMHelp() { }
		public TWMHelp(TMessage Message) : base(Message) { }
		[System.CLSCompliantAttribute(false), System.Runtime.InteropServices.ComVisibleAttribute(false)]
		public new class TWMHelpClass : TWMNoParams.MetaTWMNoParams {
			public static TWMHelpClass Instance;
			public TWMHelpClass() {
				FInstanceTypeHandle = typeof(TWMHelp).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}
			static TWMHelpClass() { Instance = new TWMHelpClass(); System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMHelp).TypeHandle); }
			public override object __n44d8890f883820620ec58307() { return new TWMHelp(); }
			public override object __n44d8890f883820620ec58307(TMessage Message) { return new TWMHelp(Message); }
		}
	}
	public class TWMDrawItem : TWMNoParams {
		protected internal tagDRAWITEMSTRUCT GetDrawItemStruct() { return (tagDRAWITEMSTRUCT)Marshal.PtrToStructure(new IntPtr(LParam), typeof(tagDRAWITEMSTRUCT)); }
		protected internal void SetDrawItemStruct(tagDRAWITEMSTRUCT Value) { Marshal.StructureToPtr(Value, (IntPtr)OriginalMessage.LParam, false); }
		[System.ComponentModel.BrowsableAttribute(false)]
		public uint Ctl {
			[return: Elrevia.Vcl.Windows.HWND]
			get { return this.GetWParamHWND(); }
			[param: System.Runtime.InteropServices.In, Elrevia.Vcl.Windows.HWND]
			set { this.SetWParamHWND(value); }
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public tagDRAWITEMSTRUCT DrawItemStruct {
			get { return this.GetDrawItemStruct(); }
			set { this.SetDrawItemStruct(value); }
		}
		static TWMDrawItem() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
		public TWMDrawItem() { }
		public TWMDrawItem(TMessage Message) : base(Message) { }
		[System.CLSCompliantAttribute(false), System.Runtime.InteropServices.ComVisibleAttribute(false)]
		public new class TWMDrawItemClass : TWMNoParams.MetaTWMNoParams {
			public static TWMDrawItemClass Instance;
			public TWMDrawItemClass() {
				FInstanceTypeHandle = typeof(TWMDrawItem).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}
			static TWMDrawItemClass() { Instance = new TWMDrawItemClass(); System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMDrawItem).TypeHandle); }
			public override object __n44d8890f883820620ec58307() { return new TWMDrawItem(); }
			public override object __n44d8890f883820620ec58307(TMessage Message) { return new TWMDrawItem(Message); }
		}
	}
}
namespace Elrevia.Vcl.Menus {
	using Elrevia.Delphi;
	using Elrevia.Vcl.SysUtils;
	using Elrevia.Vcl.Messages;
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.Windows;
	using Elrevia.Vcl.Forms;
	using Elrevia.Vcl.Dialogs;
	using Elrevia.Vcl.ComCtrls;
	using Elrevia.Vcl.Controls;
	using Elrevia.Vcl.Graphics;
	using Elrevia.Vcl.ImgList;
	using Elrevia.Vcl.Types;


	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Main menu component bound to a window through FWindowHandle. While that handle is nonzero,
	/// item and setting changes are sent to the window as message 45077u.
	/// </summary>
	public class TMainMenu : TMenu {
		/// <summary>
		/// When nonzero, GetHandle returns this handle instead of the menu's own; SetOle2MenuHandle
		/// sets it.
		/// </summary>
		internal uint FOle2Menu;
		internal bool FAutoMerge;
		/// <summary>
		/// Calls MenuChanged with a null Source, which already sends 45077u when a window is
		/// attached, and then sends the same message again from here.
		/// </summary>
		internal void ItemChanged() {
			MenuChanged(null, null, false);
			if (FWindowHandle != 0) Unit.SendMessage(FWindowHandle, 45077u, 0, 0);
		}
		/// <summary>
		/// Does nothing when the value is unchanged; otherwise stores it and notifies the attached
		/// window, if any.
		/// </summary>
		internal void SetAutoMerge(bool Value) {
			if (FAutoMerge != Value) {
				FAutoMerge = Value;
				if (FWindowHandle != 0) Unit.SendMessage(FWindowHandle, 45077u, 0, 0);
			}
		}
		/// <summary>
		/// Window work happens only when a window is attached: 45077u is sent only for whole-menu
		/// changes (null Source), and the menu bar is redrawn only when UpdateImage reports a
		/// change. The base method runs in every case, with or without a window.
		/// </summary>
		protected internal override void MenuChanged(object Sender, TMenuItem Source, bool Rebuild) {
			if (FWindowHandle != 0) {
				bool imageChanged = UpdateImage();
				if (Source == null) Unit.SendMessage(FWindowHandle, 45077u, 0, 0);
				if (imageChanged) Elrevia.Vcl.Windows.Unit.DrawMenuBar(FWindowHandle);
			}
			base.MenuChanged(Sender, Source, Rebuild);
		}
		[return: Elrevia.Vcl.Windows.HMENU]
		protected internal override uint GetHandle() {
			if (FOle2Menu != 0) return FOle2Menu; else return base.GetHandle();
		}
		/// <summary>
		/// Both branches call MergeWith, so passing null clears the current merge instead of
		/// failing.
		/// </summary>
		public void Merge(TMainMenu Menu) {
			if (Menu != null) FItems.MergeWith(Menu.FItems); else FItems.MergeWith(null);
		}
		/// <summary>
		/// Clears the merge only when this menu is currently merged with Menu's items. A null Menu,
		/// or a different menu, leaves the current merge in place.
		/// </summary>
		public void Unmerge(TMainMenu Menu) {
			if (Menu != null && object.Equals(FItems.FMerged, Menu.FItems)) FItems.MergeWith(null);
		}
		/// <summary>
		/// First zeroes every entry of Widths, then lets a TOleMenuPopulator fill the shared menu
		/// from the merged items and this menu's items. Widths is written back afterwards, so the
		/// caller sees the populator's array.
		/// </summary>
		public void PopulateOle2Menu([Elrevia.Vcl.Windows.HMENU] uint SharedMenu, [System.Runtime.InteropServices.In] int[] Groups, ref int[] Widths) {
			int last, index;
			TOleMenuPopulator populator;
			int[] widthList = Widths;
			// With a 6-element Widths, last goes 5 → 6 and indices 0 to 5 are cleared. A null
			// Widths gives last = -1, so the clearing loop is skipped.
			last = (widthList == null ? (int)0 : widthList.Length) - 1;
			index = (0);
			if (last >= index) {
				last++;
				do {
					Widths[index] = (0);
					index++;
				} while (index != last);
			}
			populator = new TOleMenuPopulator();
			populator.SharedMenu = SharedMenu;
			populator.Groups = Groups;
			populator.Widths = Widths;
			// The populator is told the menu's reading direction, which is taken from
			// IsRightToLeft.
			populator.MenuRightToLeft = IsRightToLeft();
			// IterateMenus receives the populator's AddOle2 as its callback, with the merged items
			// passed before this menu's own Items.
			Elrevia.Vcl.Menus.Unit.IterateMenus(new TIterator(populator.AddOle2), Items.FMerged, Items);
			Widths = populator.Widths;
		}
		/// <summary>
		/// Builds accelerators from this menu's own Items, filtered by Groups, and returns the
		/// builder's handle and count through the ref parameters.
		/// </summary>
		public void GetOle2AcceleratorTable([Elrevia.Vcl.Windows.HACCEL] ref uint AccelTable, ref int AccelCount, [System.Runtime.InteropServices.In] params int[] Groups) {
			TAccelTableBuilder builder = new TAccelTableBuilder();
			builder.Groups = Groups;
			builder.CalcAccel(Items);
			AccelCount = builder.NumAccels;
			AccelTable = builder.AccelHandle;
		}
		/// <summary>
		/// Stores the OLE handle before calling ItemChanged, so that GetHandle already returns the
		/// new handle when the window is notified.
		/// </summary>
		public void SetOle2MenuHandle([Elrevia.Vcl.Windows.HMENU] uint Handle) {
			FOle2Menu = Handle;
			ItemChanged();
		}
		/// <summary>
		/// Republishes the inherited AutoHotkeys; get and set go straight to the base property.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true), System.ComponentModel.DefaultValueAttribute((short)0)]
		public TMenuAutoFlag AutoHotkeys {
			get { return base.AutoHotkeys; }
			[param: System.Runtime.InteropServices.In]
			set { base.AutoHotkeys = value; }
		}
		[System.ComponentModel.DefaultValueAttribute((short)0), System.ComponentModel.BrowsableAttribute(true)]
		public TMenuAutoFlag AutoLineReduction {
			get { return base.AutoLineReduction; }
			[param: System.Runtime.InteropServices.In]
			set { base.AutoLineReduction = value; }
		}
		/// <summary>
		/// The setter goes through SetAutoMerge, so a real change notifies the attached window.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true), System.ComponentModel.DefaultValueAttribute((short)0)]
		public bool AutoMerge {
			get { return FAutoMerge; }
			set { SetAutoMerge(value); }
		}
		/// <summary>
		/// BiDiMode is exposed through explicit get_/set_ methods marked SpecialName, with
		/// stored_BiDiMode forwarding the base storage check.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public Elrevia.Vcl.Classes.TBiDiMode get_BiDiMode() { return base.BiDiMode; }
		[System.Runtime.CompilerServices.SpecialName]
		public void set_BiDiMode(Elrevia.Vcl.Classes.TBiDiMode Value) { base.BiDiMode = Value; }
		public bool stored_BiDiMode() { return base.stored_BiDiMode(); }
		/// <summary>
		/// Images, OwnerDraw and ParentBiDiMode are republished unchanged, each forwarding to the
		/// base property.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		public Elrevia.Vcl.ImgList.TCustomImageList Images {
			get { return base.Images; }
			set { base.Images = value; }
		}
		[System.ComponentModel.BrowsableAttribute(true), System.ComponentModel.DefaultValueAttribute((short)0)]
		public bool OwnerDraw {
			get { return base.OwnerDraw; }
			set { base.OwnerDraw = value; }
		}
		[System.ComponentModel.DefaultValueAttribute((short)(-1)), System.ComponentModel.BrowsableAttribute(true)]
		public bool ParentBiDiMode {
			get { return base.ParentBiDiMode; }
			set { base.ParentBiDiMode = value; }
		}
		/// <summary>
		/// Synchronized makes each accessor lock on this instance, so concurrent reads, writes,
		/// adds and removes of the handler are serialized per menu.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public TMenuChangeEvent get_OnChange() { return base.get_OnChange(); }
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnChange(TMenuChangeEvent Value) { base.set_OnChange(Value); }
		/// <summary>
		/// Adding or removing a handler only changes the base OnChange event; no extra state is
		/// kept here.
		/// </summary>
		public event TMenuChangeEvent OnChange {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { base.OnChange += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { base.OnChange -= value; }
		}
		static TMainMenu() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
		/// <summary>
		/// The owner is passed straight to TMenu; this class adds no construction steps of its own.
		/// </summary>
		public TMainMenu(System.ComponentModel.Component AOwner) : base(AOwner) { }
		[System.CLSCompliantAttribute(false), System.Runtime.InteropServices.ComVisibleAttribute(false)]
		public new class TMainMenuClass : MetaTMenu {
			public static TMainMenuClass Instance;
			public TMainMenuClass() {
				FInstanceTypeHandle = typeof(TMainMenu).TypeHandle;
				FClassParent = TMenu.MetaTMenu.Instance;
			}
			static TMainMenuClass() { Instance = new TMainMenuClass(); System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TMainMenu).TypeHandle); }
			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) { return new TMainMenu(AOwner); }
		}
	}
}
