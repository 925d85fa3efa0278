/*
 * Declares managed layouts of native Windows records for P/Invoke, with fields in declaration
 * order and packed to one byte. Fixed-size arrays and strings are marshaled by value at their
 * SizeConst length. The array members of _cpinfo must therefore be allocated at that size before
 * marshaling, which __Initialize__ does.
 */
using System;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Windows
{
	/// <summary>Native record CPINFO (GetCPInfo).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct _cpinfo
	{
		public uint MaxCharSize;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public byte[] DefaultChar;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
		public byte[] LeadByte;

		/// <summary>Allocates the fixed-size array members.</summary>
		public void __Initialize__()
		{
			DefaultChar = new byte[2];
			LeadByte = new byte[12];
		}
	}

	/// <summary>Native record OSVERSIONINFO (GetVersionEx).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
	public struct _OSVERSIONINFO
	{
		/// <summary>
		/// GetVersionEx expects this field to hold the record's marshaled size before the call;
		/// with CharSet.Auto, that size depends on the character width of the 128-character string.
		/// </summary>
		public uint dwOSVersionInfoSize;
		public uint dwMajorVersion;
		public uint dwMinorVersion;
		public uint dwBuildNumber;
		public uint dwPlatformId;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
		public string szCSDVersion;
	}

	/// <summary>Native record FILETIME: 100-ns intervals since 1601-01-01, split in two.</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct _FILETIME
	{
		public uint dwLowDateTime;
		public uint dwHighDateTime;
	}

	/// <summary>Native record SMALL_RECT.</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct _SMALL_RECT
	{
		public short Left;
		public short Top;
		public short Right;
		public short Bottom;
	}
}
