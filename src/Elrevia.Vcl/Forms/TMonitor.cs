/*
 * Reports one display monitor whose handle and number sit in FHandle and FMonitorNum, which this
 * class only reads and never sets. Every geometric property, and Primary, goes through GetInfo, so
 * each read is a new GetMonitorInfo query. Left, Top, Width and Height are all taken from
 * BoundsRect.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Types;

namespace Elrevia.Vcl.Forms
{
	/// <summary>
	/// One display monitor of Screen.Monitors (listed by TScreen through EnumDisplayMonitors): its
	/// bounds, work area and primary flag, read from GetMonitorInfo each time they are asked for.
	/// </summary>
	public class TMonitor
	{
		internal int FHandle;
		internal int FMonitorNum;

		static TMonitor()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		public TMonitor()
		{
		}

		internal Elrevia.Vcl.MultiMon.tagMONITORINFO GetInfo()
		{
			Elrevia.Vcl.MultiMon.tagMONITORINFO MonInfo = new Elrevia.Vcl.MultiMon.tagMONITORINFO();
			// GetMonitorInfo fills the structure only when cbSize holds its size, so cbSize is set
			// before the call.
			MonInfo.cbSize = (uint)Marshal.SizeOf(typeof(Elrevia.Vcl.MultiMon.tagMONITORINFO));
			Elrevia.Vcl.MultiMon.Unit.GetMonitorInfo(FHandle, ref MonInfo);
			return MonInfo;
		}

		[Browsable(false)]
		public int Handle
		{
			[return: Elrevia.Vcl.MultiMon.HMONITOR]
			get { return FHandle; }
		}

		[Browsable(false)]
		public int MonitorNum
		{
			get { return FMonitorNum; }
		}

		[Browsable(false)]
		public TRect BoundsRect
		{
			get { return GetInfo().rcMonitor; }
		}

		[Browsable(false)]
		public TRect WorkareaRect
		{
			get { return GetInfo().rcWork; }
		}

		[Browsable(false)]
		public int Left
		{
			get { return BoundsRect.Left; }
		}

		[Browsable(false)]
		public int Top
		{
			get { return BoundsRect.Top; }
		}

		[Browsable(false)]
		public int Width
		{
			get
			{
				// BoundsRect is read once into R so both edges come from the same query. For
				// rcMonitor (1920, 0, 3840, 1080), Width is 3840 − 1920 = 1920.
				TRect R = BoundsRect;
				return R.Right - R.Left;
			}
		}

		[Browsable(false)]
		public int Height
		{
			get
			{
				// Uses one query for both edges, as Width does: for rcMonitor (0, 0, 1920, 1080),
				// Height is 1080 − 0 = 1080.
				TRect R = BoundsRect;
				return R.Bottom - R.Top;
			}
		}

		[Browsable(false)]
		public bool Primary
		{
			get { return (GetInfo().dwFlags & 1u /* MONITORINFOF_PRIMARY */) != 0; }
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(TClass))]
		public TMetaClass ClassType()
		{
			return TObjectHelper.ClassType(this);
		}
	}
}
