/*
 * Declares P/Invoke entry points in ole32.dll that start and end COM on the calling thread, and
 * gives the HRESULT-marked results back as int. Before this class is first used, its static
 * constructor makes the Delphi System unit and then the Windows unit run their own static
 * initialization.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.ActiveX
{
	/// <summary>The COM library routines the VCL calls (ole32.dll).</summary>
	public class Unit
	{
		[DllImport("ole32.dll", CharSet = CharSet.Ansi, SetLastError = false, ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		[return: HRESULT]
		public static extern int CoInitialize(IntPtr pvReserved);

		[DllImport("ole32.dll", CharSet = CharSet.Ansi, SetLastError = false, ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		[return: HRESULT]
		public static extern int CoInitializeEx(IntPtr pvReserved, int coInit);

		[DllImport("ole32.dll", CharSet = CharSet.Ansi, SetLastError = false, ExactSpelling = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern void CoUninitialize();

		static Unit()
		{
			// RunClassConstructor does nothing for a type whose static constructor has already
			// run, so both calls are harmless when those units are already set up.
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
		}
	}
}
