/*
 * Defines an exception type derived from EStreamError, paired with a nested meta-class whose
 * shared Instance can create it with no arguments, a message, or a message and an inner exception.
 * The meta-class names EStreamError's meta-class as its parent.
 */
namespace Elrevia.Vcl.Classes
{
	using Elrevia.Delphi.System;
	using Elrevia.Vcl.SysUtils;
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;
	
	public class EFilerError : EStreamError
	{
		[ComVisibleAttribute(false), CLSCompliantAttribute(false)]
		public class MetaEFilerError : MetaEStreamError
		{
			#region Assembly Data
			/// <summary>
			/// Hides the inherited Instance, so code that reaches it through MetaEFilerError gets
			/// this type's meta-class rather than the parent's.
			/// </summary>
			new public static MetaEFilerError Instance;
			#endregion
			
			#region Constructors
			public MetaEFilerError() : base()
			{
				FInstanceTypeHandle = typeof(EFilerError).TypeHandle;
				FClassParent = MetaEStreamError.Instance;
			}
			#endregion
			
			#region Methods
			public override object CreateInstance()
			{
				return new EFilerError();
			}
			#endregion
			#region Methods
			public override object CreateInstance(string message)
			{
				return new EFilerError(message);
			}
			#endregion
			#region Methods
			public override object CreateInstance(string message, Exception innerException)
			{
				return new EFilerError(message, innerException);
			}
			#endregion
			
			#region Class Constructor
			static MetaEFilerError()
			{
				Instance = new MetaEFilerError();
				// Runs after Instance is assigned, forcing EFilerError's static constructor, and
				// through it Unit's, once the meta-class exists.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EFilerError).TypeHandle);
			}
			#endregion
		}
		
		#region Class Constructor
		static EFilerError()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		#endregion
		
		#region Constructors
		public EFilerError()
		{
		}
		#endregion
		#region Constructors
		public EFilerError(string message) : base(message)
		{
		}
		#endregion
		#region Constructors
		public EFilerError(string message, Exception innerException) : base(message, innerException)
		{
		}
		#endregion
	}
}
