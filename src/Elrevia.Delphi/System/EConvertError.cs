using System;
using System.Runtime.InteropServices;

namespace Elrevia.Delphi.System
{
	/// <summary>Raised when a value cannot be converted (a string to a number, a bad format string ...).</summary>
	public class EConvertError : Exception
	{
		public EConvertError()
		{
		}

		public EConvertError(string message) : base(message)
		{
		}

		public EConvertError(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// ClassOf accepts any nested TMetaClass subclass with a static field of its own type,
		/// whatever its name.
		/// </summary>
		[ComVisible(false), CLSCompliant(false)]
		public class MetaClass : TMetaClass
		{
			public static MetaClass Instance = new MetaClass();
			public MetaClass() { FInstanceTypeHandle = typeof(EConvertError).TypeHandle; }
		}
	}
}
