/*
 * Reports mouse and wheel facts for the application and wraps cursor position and mouse capture.
 * The constructor decides once whether the platform supports the wheel natively, then calls
 * SettingChanged(0) to fill the presence flags and the scroll-line count. Later calls with
 * SPI_GETWHEELSCROLLLINES refresh only the line count. Without native support, wheel data comes
 * from the registered messages and the window handle returned by HwndMSWheel instead of from
 * system metrics. Capture and CursorPos read and write the live system state on every access
 * rather than caching it.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Reflection;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;
using Elrevia.Delphi.System;
using AppString = System.String;

namespace Elrevia.Vcl.Controls
{
	public class TMouse : IDisposable
	{
		internal bool FDragImmediate;
		internal int FDragThreshold;
		internal bool FMousePresent;
		internal bool FNativeWheelSupport;
		internal int FScrollLines;
		/// <summary>
		/// The registered message ids and the wheel window handle are filled only by
		/// GetRegisteredData, so on the native path they stay zero and RegWheelMessage returns 0.
		/// </summary>
		internal uint FScrollLinesMessage;
		internal uint FWheelHwnd;
		internal uint FWheelMessage;
		internal bool FWheelPresent;
		internal uint FWheelSupportMessage;
		protected internal bool Disposed_;
		internal void GetMouseData()
		{
			FMousePresent = Elrevia.Vcl.MultiMon.Unit.GetSystemMetrics(Elrevia.Vcl.Windows.Unit.SM_MOUSEPRESENT) != 0;
		}

		internal void GetNativeData()
		{
			// Scroll lines are queried only when a wheel is reported; otherwise FScrollLines keeps
			// its previous value, which is zero on the first call.
			FWheelPresent = Elrevia.Vcl.MultiMon.Unit.GetSystemMetrics(Elrevia.Vcl.Windows.Unit.SM_MOUSEWHEELPRESENT) != 0;
			if (FWheelPresent)
			{
				Elrevia.Vcl.Windows.Unit.SystemParametersInfo(Elrevia.Vcl.Windows.Unit.SPI_GETWHEELSCROLLLINES, 0u, ref FScrollLines, 0u);
			}
		}

		internal void GetRegisteredData()
		{
			LongBool LTemp = default(LongBool);
			// LTemp receives an out value that is then discarded. A wheel counts as present only
			// when a nonzero wheel message came back.
			FWheelHwnd = Elrevia.Vcl.Windows.Unit.HwndMSWheel(ref FWheelMessage, ref FWheelSupportMessage, ref FScrollLinesMessage, ref LTemp, ref FScrollLines);
			FWheelPresent = FWheelMessage != 0;
		}

		internal TPoint GetCursorPos()
		{
			TPoint TReturn;
			Elrevia.Vcl.SysUtils.Unit.Win32Check(Elrevia.Vcl.Windows.Unit.GetCursorPos(out TReturn));
			return TReturn;
		}

		internal void SetCursorPos(TPoint Value)
		{
			Elrevia.Vcl.SysUtils.Unit.Win32Check(Elrevia.Vcl.Windows.Unit.SetCursorPos(Value.X, Value.Y));
		}

		[return: HWND]
		internal uint GetCapture()
		{
			return Elrevia.Vcl.Windows.Unit.GetCapture();
		}

		internal void SetCapture([In] [HWND] uint Value)
		{
			// Comparing with the current capture makes assigning the same handle a no-op. Zero
			// releases whatever window holds capture, and any other value captures into that
			// window.
			if (Capture != Value)
			{
				if (Value == 0)
				{
					Elrevia.Vcl.Windows.Unit.ReleaseCapture();
				}
				else
				{
					Elrevia.Vcl.Windows.Unit.SetCapture(Value);
				}
			}
		}

		internal bool GetIsDragging()
		{
			return Elrevia.Vcl.Controls.Unit.ActiveDrag != TDragOperation.dopNone;
		}

		public TMouse()
		{
			FDragImmediate = true;
			FDragThreshold = 5;
			// Native support means an NT-family platform at major version 4 or later, or a
			// 9x-family platform at version 4.10 or above. For example, the 9x family at 4.0 gives
			// false, and the registered-message path is used.
			FNativeWheelSupport = Elrevia.Vcl.SysUtils.Unit.Win32Platform == Elrevia.Vcl.Windows.Unit.VER_PLATFORM_WIN32_NT && Elrevia.Vcl.SysUtils.Unit.Win32MajorVersion >= 4 || Elrevia.Vcl.SysUtils.Unit.Win32Platform == Elrevia.Vcl.Windows.Unit.VER_PLATFORM_WIN32_WINDOWS && (Elrevia.Vcl.SysUtils.Unit.Win32MajorVersion > 4 || Elrevia.Vcl.SysUtils.Unit.Win32MajorVersion == 4 && Elrevia.Vcl.SysUtils.Unit.Win32MinorVersion >= 10);
			SettingChanged(0);
		}

		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				// Assigning zero goes through SetCapture, so ReleaseCapture runs only if some
				// window currently has capture, whichever window that is. Disposed_ makes repeat
				// calls do nothing.
				Capture = 0;
				Disposed_ = true;
			}
		}

		public void SettingChanged(int Setting)
		{
			switch (Setting)
			{
				// Zero refreshes everything: mouse presence first, then the wheel data by
				// whichever path the constructor chose.
				case 0:
				{
					GetMouseData();
					if (!FNativeWheelSupport)
					{
						GetRegisteredData();
					}
					else
					{
						GetNativeData();
					}

					break;
				}

				// Refreshes only the line count, and only when a wheel was found. The native path
				// rereads the system parameter, while the other path asks the wheel window through
				// FScrollLinesMessage and takes the reply. Any other setting value is ignored.
				case Elrevia.Vcl.Windows.Unit.SPI_GETWHEELSCROLLLINES:
				{
					if (FWheelPresent)
					{
						if (FNativeWheelSupport)
						{
							Elrevia.Vcl.Windows.Unit.SystemParametersInfo((uint)Setting, 0u, ref FScrollLines, 0u);
						}
						else
						{
							FScrollLines = Elrevia.Vcl.Controls.Unit.SendMessage(FWheelHwnd, FScrollLinesMessage, 0, 0);
						}
					}

					break;
				}
			}
		}

		[Browsable(false)]
		public uint Capture
		{
			[return: HWND]
			get
			{
				return GetCapture();
			}

			[param: In]
			[param: HWND]
			set
			{
				SetCapture(value);
			}
		}

		[Browsable(false)]
		public TPoint CursorPos
		{
			get
			{
				return GetCursorPos();
			}

			set
			{
				SetCursorPos(value);
			}
		}

		[Browsable(false)]
		public bool DragImmediate
		{
			get
			{
				return FDragImmediate;
			}

			set
			{
				FDragImmediate = value;
			}
		}

		[Browsable(false)]
		public int DragThreshold
		{
			get
			{
				return FDragThreshold;
			}

			set
			{
				FDragThreshold = value;
			}
		}

		[Browsable(false)]
		public bool MousePresent
		{
			get
			{
				return FMousePresent;
			}
		}

		[Browsable(false)]
		public bool IsDragging
		{
			get
			{
				return GetIsDragging();
			}
		}

		[Browsable(false)]
		public uint RegWheelMessage
		{
			get
			{
				return FWheelMessage;
			}
		}

		[Browsable(false)]
		public bool WheelPresent
		{
			get
			{
				return FWheelPresent;
			}
		}

		[Browsable(false)]
		public int WheelScrollLines
		{
			get
			{
				return FScrollLines;
			}
		}

		/// <summary>
		/// Free, ClassType and the static class queries below all forward to TObjectHelper, passing
		/// this instance or the given metaclass.
		/// </summary>
		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(TClass))]
		public Elrevia.Delphi.System.TMetaClass ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		/// <summary>
		/// Metaclass whose single shared instance is built by the static constructor. Its factory
		/// method returns a fresh TMouse, which runs the full detection again.
		/// </summary>
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class TMetaclass : Elrevia.Delphi.System.TMetaClass
		{
			public static TMetaclass __o__TMouse;
			public TMetaclass()
			{
				FInstanceTypeHandle = typeof(TMouse).TypeHandle;
			}

			static TMetaclass()
			{
				__o__TMouse = new TMetaclass();
			}

			public virtual object __n44d8890f883820620ec58307()
			{
				return new TMouse();
			}
		}

		[return: TAliasType(typeof(TClass))]
		public static Elrevia.Delphi.System.TMetaClass ClassParent(TMetaclass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		public static AppString ClassName(TMetaclass Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		public static bool ClassNameIs(TMetaclass Self, [In] AppString Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		public static Type ClassInfo(TMetaclass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		public static bool InheritsFrom(TMetaclass Self, Elrevia.Delphi.System.TMetaClass AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		public static MemberInfo MethodAddress(TMetaclass Self, [In] AppString AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		public static AppString MethodName(TMetaclass Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([In] AppString AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
	}
}
