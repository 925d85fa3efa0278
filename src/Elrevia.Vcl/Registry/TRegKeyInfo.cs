using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;

namespace Elrevia.Vcl.Registry
{
	/// <summary>What RegQueryInfoKey tells of the current key.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TRegKeyInfo
	{
		/// <summary>
		/// Filled by GetKeyInfo from one RegQueryInfoKey call.
		/// </summary>
		public uint NumSubKeys;
		public uint MaxSubKeyLen;
		public uint NumValues;
		public uint MaxValueLen;
		public uint MaxDataLen;
		public Elrevia.Vcl.Windows._FILETIME FileTime;
	}

	/// <summary>The type and size of a registry value.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TRegDataInfo
	{
		public TRegDataType RegData;
		public uint DataSize;
	}

	/// <summary>The key a TRegistry has open; a key still open when the handle is collected is closed then.</summary>
	public class TRegKeyHandle
	{
		[Elrevia.Vcl.Windows.HKEY]
		public uint Handle;
		public bool LazyWrite;

		/// <summary>
		/// Runs only when Dispose has not suppressed finalization, and closes whatever handle the
		/// owning TRegistry left open.
		/// </summary>
		~TRegKeyHandle()
		{
			// Zero means no key is open, so RegCloseKey is skipped.
			if (Handle != 0)
				Elrevia.Vcl.Windows.Unit.RegCloseKey(Handle);
		}
	}

	/// <summary>Raised when a registry key or value cannot be created, read or written.</summary>
	public class ERegistryException : Exception
	{
		public static Exception CreateFmt(MetaERegistryException Self, [In] string Msg, [In] params object[] Args) => ExceptionHelper.CreateFmt(Self, Msg, Args);

		/// <summary>
		/// Forces the registry unit's static setup to run before this exception type is used.
		/// </summary>
		static ERegistryException() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		public ERegistryException() { }

		public ERegistryException(string message) : base(message) { }

		public ERegistryException(string message, Exception innerException) : base(message, innerException) { }

		[ComVisible(false), CLSCompliant(false)]
		public class MetaERegistryException : TMetaClass
		{
			public static MetaERegistryException Instance;

			public MetaERegistryException() => FInstanceTypeHandle = typeof(ERegistryException).TypeHandle;

			static MetaERegistryException()
			{
				// Instance is assigned before the ERegistryException class constructor is run, so
				// code reached from there already sees it.
				Instance = new MetaERegistryException();
				RuntimeHelpers.RunClassConstructor(typeof(ERegistryException).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307(string message) => new ERegistryException(message);
		}
	}
}
