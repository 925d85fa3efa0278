/*
 * Set cbSize to the record's size before calling GetMonitorInfo; rcWork is rcMonitor less the
 * taskbar and docked bars.
 */
using System.Runtime.InteropServices;
using Elrevia.Vcl.Types;

namespace Elrevia.Vcl.MultiMon
{
	/// <summary>Native record MONITORINFO (GetMonitorInfo).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct tagMONITORINFO
	{
		public uint cbSize;
		public TRect rcMonitor;
		public TRect rcWork;
		public uint dwFlags;
	}
}
