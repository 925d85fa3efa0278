using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Delphi.System
{
	/// <summary>Base of the markers of Delphi types that stand for another CLR type (HWND for uint, TCaption for string ...).</summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
	public class TUniqueTypeModifier : Attribute
	{
		/// <summary>
		/// Holds no state; the attribute's type is the whole marker.
		/// </summary>
		public TUniqueTypeModifier()
		{
		}

		public static Type GetImplType()
		{
			return typeof(object);
		}

		/// <summary>
		/// TMetaClass.ClassOf finds this class through its static field of its own type whose
		/// InstanceType is the outer type.
		/// </summary>
		[ComVisible(false), CLSCompliant(false)]
		public class Meta : TMetaClass
		{
			public static Meta Instance = new Meta();
			public Meta() { FInstanceTypeHandle = typeof(TUniqueTypeModifier).TypeHandle; }
		}
	}

	/// <summary>Base of the markers of Delphi alias types (TComponentClass, TClass ...).</summary>
	public class TAliasTypeBase
	{
		public TAliasTypeBase()
		{
		}

		[ComVisible(false), CLSCompliant(false)]
		public class Meta : TMetaClass
		{
			public static Meta Instance = new Meta();
			public Meta() { FInstanceTypeHandle = typeof(TAliasTypeBase).TypeHandle; }
		}
	}

	/// <summary>The Delphi alias type a parameter, result or field was declared with.</summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
	public class TAliasTypeAttribute : Attribute
	{
		private Type FAliasType;

		public TAliasTypeAttribute(Type AAliasType)
		{
			FAliasType = AAliasType;
		}

		public Type AliasType
		{
			get { return FAliasType; }
		}
	}

	/// <summary>Marks a method as the handler of one window or control message number.</summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public class MessageMethodAttribute : Attribute
	{
		private int FID;

		/// <summary>
		/// AID is the message number matched in TObjectHelper.FindMessageMethod.
		/// </summary>
		public MessageMethodAttribute(int AID)
		{
			FID = AID;
		}

		public int ID
		{
			get { return FID; }
		}
	}

	/// <summary>Marks a const string as the key of a resource string.</summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
	public class TResourceKeyStringAttribute : Attribute
	{
		public TResourceKeyStringAttribute()
		{
		}
	}

	/// <summary>Marks a Delphi Extended value carried as a double.</summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
	public class ExtendedAttribute : Attribute
	{
		public ExtendedAttribute()
		{
		}
	}

	/// <summary>Marks an ordinal type as a Delphi subrange; its bounds are given by the signed/unsigned attribute.</summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
	public class TSubrangeAttribute : Attribute
	{
		public TSubrangeAttribute()
		{
		}

		[ComVisible(false), CLSCompliant(false)]
		public class Meta : TMetaClass
		{
			public static Meta Instance = new Meta();
			public Meta() { FInstanceTypeHandle = typeof(TSubrangeAttribute).TypeHandle; }
		}
	}

	/// <summary>
	/// The bounds are held as long whatever BaseType is.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
	public class TSignedSubrangeAttribute : Attribute
	{
		public readonly long MinValue;
		public readonly long MaxValue;
		public readonly Type BaseType;

		public TSignedSubrangeAttribute(long AMinValue, long AMaxValue, Type ABaseType)
		{
			MinValue = AMinValue;
			MaxValue = AMaxValue;
			BaseType = ABaseType;
		}
	}

	/// <summary>
	/// The bounds are ulong, so upper bounds above long.MaxValue fit.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
	public class TUnsignedSubrangeAttribute : Attribute
	{
		public readonly ulong MinValue;
		public readonly ulong MaxValue;
		public readonly Type BaseType;

		public TUnsignedSubrangeAttribute(ulong AMinValue, ulong AMaxValue, Type ABaseType)
		{
			MinValue = AMinValue;
			MaxValue = AMaxValue;
			BaseType = ABaseType;
		}
	}

	/// <summary>Delphi's LongBool: 0 is False, any other value True.</summary>
	[TSubrange()]
	[TSignedSubrange(-2147483648, 2147483647, typeof(LongBool))]
	public enum LongBool : int
	{
		MinValue = 0,
		/// <summary>
		/// -1 sets all 32 bits. Any nonzero value is True, so test against 0 rather than MaxValue.
		/// </summary>
		MaxValue = -1
	}

	/// <summary>A method pointer: the method and the object it is bound to.</summary>
	public struct TMethod
	{
		public MemberInfo Code;
		public object Data;

		/// <summary>
		/// Only Code decides emptiness; Data may still be set.
		/// </summary>
		public bool IsEmpty()
		{
			return Code == null;
		}

		/// <summary>
		/// A null delegate gives an empty TMethod. A delegate to a static method leaves Data null.
		/// </summary>
		public static explicit operator TMethod(Delegate ADelegate)
		{
			TMethod Result = new TMethod();
			if (ADelegate != null)
			{
				Result.Code = ADelegate.Method;
				Result.Data = ADelegate.Target;
			}
			return Result;
		}
	}
}
