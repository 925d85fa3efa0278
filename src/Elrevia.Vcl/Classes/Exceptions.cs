/*
 * Defines exception types for the component library, most with a metaclass object that creates
 * instances from a class reference. Each exception's static constructor runs Unit's class
 * constructor. Each metaclass's static constructor first creates its shared Instance, then runs
 * its exception's static constructor. EInvalidOperation and EComponentError build formatted
 * exceptions by passing Self, the format and the arguments to ExceptionHelper.CreateFmt. The
 * metaclasses of EClassNotFound, EFCreateError and EFOpenError chain to their parent's metaclass
 * through FClassParent and override three CreateInstance overloads, one per constructor.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;

namespace Elrevia.Vcl.Classes
{
	/// <summary>Raised for an operation a component cannot do in its current state (a control without a parent ...).</summary>
	public class EInvalidOperation : Exception
	{
		/// <summary>
		/// Self names the exception class to create, and ExceptionHelper.CreateFmt builds the
		/// result from Msg and Args.
		/// </summary>
		public static Exception CreateFmt(EInvalidOperationClass Self, [In] string Msg, [In] params object[] Args) => ExceptionHelper.CreateFmt(Self, Msg, Args);

		static EInvalidOperation() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		public EInvalidOperation() { }

		public EInvalidOperation(string message) : base(message) { }

		public EInvalidOperation(string message, Exception innerException) : base(message, innerException) { }

		[ComVisible(false), CLSCompliant(false)]
		public class EInvalidOperationClass : TMetaClass
		{
			/// <summary>
			/// Assigned in the static constructor before EInvalidOperation's own static constructor
			/// is forced to run.
			/// </summary>
			public static EInvalidOperationClass Instance;

			public EInvalidOperationClass() => FInstanceTypeHandle = typeof(EInvalidOperation).TypeHandle;

			static EInvalidOperationClass()
			{
				Instance = new EInvalidOperationClass();
				RuntimeHelpers.RunClassConstructor(typeof(EInvalidOperation).TypeHandle);
			}

			/// <summary>
			/// Creates an EInvalidOperation carrying the given message.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307(string message) => new EInvalidOperation(message);
		}
	}

	/// <summary>Raised when Windows runs out of a resource (a window, a device context, a timer ...).</summary>
	public class EOutOfResources : OutOfMemoryException
	{
		/// <summary>
		/// This type has no metaclass of its own. Being an OutOfMemoryException, it is caught by
		/// catch clauses for that type.
		/// </summary>
		static EOutOfResources() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		public EOutOfResources() { }

		public EOutOfResources(string message) : base(message) { }

		public EOutOfResources(string message, Exception innerException) : base(message, innerException) { }
	}

	/// <summary>Raised for an invalid component name or registration.</summary>
	public class EComponentError : Exception
	{
		/// <summary>
		/// Works like EInvalidOperation.CreateFmt, with this class's metaclass passed as Self.
		/// </summary>
		public static Exception CreateFmt(ClassOf Self, [In] string Msg, [In] params object[] Args) => ExceptionHelper.CreateFmt(Self, Msg, Args);

		static EComponentError() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		public EComponentError() { }

		public EComponentError(string message) : base(message) { }

		public EComponentError(string message, Exception innerException) : base(message, innerException) { }

		[ComVisible(false), CLSCompliant(false)]
		public class ClassOf : TMetaClass
		{
			public static ClassOf Instance;

			public ClassOf() => FInstanceTypeHandle = typeof(EComponentError).TypeHandle;

			static ClassOf()
			{
				// The shared Instance exists before EComponentError's static constructor is forced
				// to run.
				Instance = new ClassOf();
				RuntimeHelpers.RunClassConstructor(typeof(EComponentError).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307(string message) => new EComponentError(message);
		}
	}

	/// <summary>Raised when a stream names a class that is not registered.</summary>
	public class EClassNotFound : EFilerError
	{
		static EClassNotFound() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		public EClassNotFound() { }

		public EClassNotFound(string message) : base(message) { }

		public EClassNotFound(string message, Exception innerException) : base(message, innerException) { }

		[ComVisible(false), CLSCompliant(false)]
		public class MetaEClassNotFound : EFilerError.MetaEFilerError
		{
			/// <summary>
			/// new hides EFilerError's Instance, so MetaEClassNotFound.Instance gives this exact
			/// metaclass.
			/// </summary>
			new public static MetaEClassNotFound Instance;

			public MetaEClassNotFound()
			{
				FInstanceTypeHandle = typeof(EClassNotFound).TypeHandle;
				// Reading the parent's Instance triggers the parent metaclass's static constructor
				// if it has not run yet.
				FClassParent = EFilerError.MetaEFilerError.Instance;
			}

			static MetaEClassNotFound()
			{
				Instance = new MetaEClassNotFound();
				RuntimeHelpers.RunClassConstructor(typeof(EClassNotFound).TypeHandle);
			}

			/// <summary>
			/// These three overloads match the exception's three constructors, so code holding only
			/// the metaclass can create the exception with or without a message and inner
			/// exception.
			/// </summary>
			public override object CreateInstance() => new EClassNotFound();

			public override object CreateInstance(string message) => new EClassNotFound(message);

			public override object CreateInstance(string message, Exception innerException) => new EClassNotFound(message, innerException);
		}
	}

	/// <summary>Raised when TFileStream cannot create its file.</summary>
	public class EFCreateError : EStreamError
	{
		static EFCreateError() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		public EFCreateError() { }

		public EFCreateError(string message) : base(message) { }

		public EFCreateError(string message, Exception innerException) : base(message, innerException) { }

		[ComVisible(false), CLSCompliant(false)]
		public class MetaEFCreateError : EStreamError.MetaEStreamError
		{
			new public static MetaEFCreateError Instance;

			public MetaEFCreateError()
			{
				FInstanceTypeHandle = typeof(EFCreateError).TypeHandle;
				// EFCreateError is a stream error, so its class reference chains to EStreamError's
				// metaclass.
				FClassParent = EStreamError.MetaEStreamError.Instance;
			}

			static MetaEFCreateError()
			{
				Instance = new MetaEFCreateError();
				RuntimeHelpers.RunClassConstructor(typeof(EFCreateError).TypeHandle);
			}

			public override object CreateInstance() => new EFCreateError();

			public override object CreateInstance(string message) => new EFCreateError(message);

			public override object CreateInstance(string message, Exception innerException) => new EFCreateError(message, innerException);
		}
	}

	/// <summary>Raised when TFileStream cannot open its file.</summary>
	public class EFOpenError : EStreamError
	{
		static EFOpenError() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		public EFOpenError() { }

		public EFOpenError(string message) : base(message) { }

		public EFOpenError(string message, Exception innerException) : base(message, innerException) { }

		[ComVisible(false), CLSCompliant(false)]
		public class MetaEFOpenError : EStreamError.MetaEStreamError
		{
			new public static MetaEFOpenError Instance;

			public MetaEFOpenError()
			{
				FInstanceTypeHandle = typeof(EFOpenError).TypeHandle;
				// Like MetaEFCreateError, this chains to EStreamError's metaclass.
				FClassParent = EStreamError.MetaEStreamError.Instance;
			}

			static MetaEFOpenError()
			{
				Instance = new MetaEFOpenError();
				RuntimeHelpers.RunClassConstructor(typeof(EFOpenError).TypeHandle);
			}

			/// <summary>
			/// Each overload builds an EFOpenError through the matching constructor.
			/// </summary>
			public override object CreateInstance() => new EFOpenError();

			public override object CreateInstance(string message) => new EFOpenError(message);

			public override object CreateInstance(string message, Exception innerException) => new EFOpenError(message, innerException);
		}
	}
}
