/*
 * Defines an exception type derived directly from System.Exception, with a nested meta-class whose
 * shared Instance builds it from nothing, a message, or a message and an inner exception. The
 * remaining members are thin wrappers. The Create* statics take a meta-class as Self and pass it
 * to ExceptionHelper, and the object and class queries pass either this instance or Self on to
 * TObjectHelper. Unit's class constructor is forced to run before the type is first used.
 */
namespace Elrevia.Vcl.Classes
{
	using Elrevia.Delphi.System;
	using Elrevia.Vcl.SysUtils;
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;
	
	public class EListError : System.Exception
	{
		[ComVisibleAttribute(false), CLSCompliantAttribute(false)]
		public class MetaEListError : TMetaClass
		{
			#region Assembly Data
			/// <summary>
			/// Filled by the static constructor, so reading it through the type first triggers
			/// creation of the shared meta-class.
			/// </summary>
			public static MetaEListError Instance;
			#endregion
			
			#region Constructors
			public MetaEListError() 
			{
				// Links this meta-class to the EListError type it describes.
				FInstanceTypeHandle = typeof(EListError).TypeHandle;
			}
			#endregion
			
			#region Methods
			/// <summary>
			/// Virtual, so a derived meta-class can return its own exception type from the same
			/// call.
			/// </summary>
			public virtual object CreateInstance()
			{
				return new EListError();
			}
			#endregion
			#region Methods
			public virtual object CreateInstance(string message)
			{
				return new EListError(message);
			}
			#endregion
			#region Methods
			public virtual object CreateInstance(string message, Exception innerException)
			{
				return new EListError(message, innerException);
			}
			#endregion
			
			#region Class Constructor
			static MetaEListError()
			{
				Instance = new MetaEListError();
				// Instance is assigned first, so EListError's static constructor runs with the
				// meta-class already in place.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EListError).TypeHandle);
			}
			#endregion
		}
		#region Methods
		/// <summary>
		/// Self selects the class handed to ExceptionHelper, and Msg and Args pass through
		/// unchanged. The resulting exception is returned rather than thrown here.
		/// </summary>
		public static Exception CreateFmt(EListError.MetaEListError Self, [In] string Msg, [In] params object[] Args)
		{
			return ExceptionHelper.CreateFmt(Self, Msg, Args);
		}
		#endregion
		#region Methods
		public static Exception CreateHelp(EListError.MetaEListError Self, [In] string Msg, int AHelpContext)
		{
			return ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
		}
		#endregion
		#region Methods
		public static Exception CreateFmtHelp(EListError.MetaEListError Self, [In] string Msg, [In] object[] Args, int AHelpContext)
		{
			return ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);
		}
		#endregion
		#region Methods
		public int HResult()
		{
			return ExceptionHelper.HResult(this);
		}
		#endregion
		#region Methods
		public void Free()
		{
			TObjectHelper.Free(this);
		}
		#endregion
		#region Methods
		/// <summary>
		/// Returns the meta-class that TObjectHelper resolves for this object's runtime type; the
		/// attribute marks the result as a TClass.
		/// </summary>
		[return: TAliasTypeAttribute(typeof(TClass))]
		public TMetaClass ClassType()
		{
			return TObjectHelper.ClassType(this);
		}
		#endregion
		#region Methods
		public static string ClassName(EListError.MetaEListError Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		#endregion
		#region Methods
		public static bool ClassNameIs(EListError.MetaEListError Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		#endregion
		#region Methods
		[return: TAliasTypeAttribute(typeof(TClass))]
		public static TMetaClass ClassParent(EListError.MetaEListError Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		#endregion
		#region Methods
		public static Type ClassInfo(EListError.MetaEListError Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		#endregion
		#region Methods
		public static bool InheritsFrom(EListError.MetaEListError Self, TMetaClass AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		#endregion
		#region Methods
		public static MemberInfo MethodAddress(EListError.MetaEListError Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		#endregion
		#region Methods
		public static string MethodName(EListError.MetaEListError Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}
		#endregion
		#region Methods
		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}
		#endregion
		#region Methods
		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
		#endregion
		
		#region Class Constructor
		/// <summary>
		/// Forces Unit's class constructor to run before any EListError member is used.
		/// </summary>
		static EListError()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		#endregion
		
		#region Constructors
		public EListError()
		{
		}
		#endregion
		#region Constructors
		public EListError(string message) : base(message)
		{
		}
		#endregion
		#region Constructors
		public EListError(string message, Exception innerException) : base(message, innerException)
		{
		}
		#endregion
	}
}
