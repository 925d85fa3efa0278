/*
 * Defines the base exception for stream errors, derived from System.Exception, with a nested
 * meta-class that creates it from nothing, a message, or a message and an inner exception.
 * EFilerError derives from it, and its meta-class overrides the three CreateInstance methods. The
 * static Create* methods accept any meta-class in this family as Self. That is how
 * TRegClassEntry.SetClassRef passes EFilerError's meta-class through EStreamError.CreateFmt.
 */
namespace Elrevia.Vcl.Classes
{
	using Elrevia.Delphi.System;
	using Elrevia.Vcl.SysUtils;
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;
	
	public class EStreamError : System.Exception
	{
		[ComVisibleAttribute(false), CLSCompliantAttribute(false)]
		public class MetaEStreamError : TMetaClass
		{
			#region Assembly Data
			/// <summary>
			/// Shared meta-class; MetaEFilerError reads it to set its parent and hides it with its
			/// own Instance field.
			/// </summary>
			public static MetaEStreamError Instance;
			#endregion
			
			#region Constructors
			public MetaEStreamError() 
			{
				FInstanceTypeHandle = typeof(EStreamError).TypeHandle;
			}
			#endregion
			
			#region Methods
			/// <summary>
			/// MetaEFilerError overrides this. A caller holding a MetaEStreamError reference to the
			/// derived meta-class therefore gets an EFilerError.
			/// </summary>
			public virtual object CreateInstance()
			{
				return new EStreamError();
			}
			#endregion
			#region Methods
			public virtual object CreateInstance(string message)
			{
				return new EStreamError(message);
			}
			#endregion
			#region Methods
			public virtual object CreateInstance(string message, Exception innerException)
			{
				return new EStreamError(message, innerException);
			}
			#endregion
			
			#region Class Constructor
			static MetaEStreamError()
			{
				Instance = new MetaEStreamError();
				// Runs EStreamError's static constructor, and with it Unit's, after Instance is
				// ready.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EStreamError).TypeHandle);
			}
			#endregion
		}
		#region Methods
		/// <summary>
		/// Args is a params array, so callers may list format arguments directly. Self, Msg and
		/// Args reach ExceptionHelper unchanged, and its exception is returned for the caller to
		/// throw.
		/// </summary>
		public static Exception CreateFmt(EStreamError.MetaEStreamError Self, [In] string Msg, [In] params object[] Args)
		{
			return ExceptionHelper.CreateFmt(Self, Msg, Args);
		}
		#endregion
		#region Methods
		public static Exception CreateHelp(EStreamError.MetaEStreamError Self, [In] string Msg, int AHelpContext)
		{
			return ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
		}
		#endregion
		#region Methods
		/// <summary>
		/// Unlike CreateFmt, Args here is a plain array the caller must build; AHelpContext is
		/// passed along with it.
		/// </summary>
		public static Exception CreateFmtHelp(EStreamError.MetaEStreamError Self, [In] string Msg, [In] object[] Args, int AHelpContext)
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
		[return: TAliasTypeAttribute(typeof(TClass))]
		public TMetaClass ClassType()
		{
			return TObjectHelper.ClassType(this);
		}
		#endregion
		#region Methods
		public static string ClassName(EStreamError.MetaEStreamError Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		#endregion
		#region Methods
		public static bool ClassNameIs(EStreamError.MetaEStreamError Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		#endregion
		#region Methods
		[return: TAliasTypeAttribute(typeof(TClass))]
		public static TMetaClass ClassParent(EStreamError.MetaEStreamError Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		#endregion
		#region Methods
		public static Type ClassInfo(EStreamError.MetaEStreamError Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		#endregion
		#region Methods
		public static bool InheritsFrom(EStreamError.MetaEStreamError Self, TMetaClass AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		#endregion
		#region Methods
		public static MemberInfo MethodAddress(EStreamError.MetaEStreamError Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		#endregion
		#region Methods
		public static string MethodName(EStreamError.MetaEStreamError Self, MemberInfo ACode)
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
		/// <summary>
		/// Message is passed by reference, so TObjectHelper.Dispatch can replace the caller's
		/// object.
		/// </summary>
		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
		#endregion
		
		#region Class Constructor
		/// <summary>
		/// Ensures Unit's class constructor has run before this exception type is first used.
		/// </summary>
		static EStreamError()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		#endregion
		
		#region Constructors
		public EStreamError()
		{
		}
		#endregion
		#region Constructors
		public EStreamError(string message) : base(message)
		{
		}
		#endregion
		#region Constructors
		public EStreamError(string message, Exception innerException) : base(message, innerException)
		{
		}
		#endregion
	}
}
