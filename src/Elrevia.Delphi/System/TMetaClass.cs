using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Elrevia.Delphi.System
{
	/// <summary>
	/// The metaclass root (Delphi's TClass): one instance per class, naming its CLR type.
	/// Classes declare a nested subclass of it with a static instance and virtual constructors.
	/// </summary>
	public class TMetaClass
	{
		public RuntimeTypeHandle FInstanceTypeHandle;
		public TMetaClass FClassParent;

		/// <summary>
		/// Maps each CLR type to its one metaclass; reads and writes are locked.
		/// </summary>
		private static readonly Hashtable FClasses = new Hashtable();

		public TMetaClass()
		{
		}

		public Type InstanceType()
		{
			return Type.GetTypeFromHandle(FInstanceTypeHandle);
		}

		/// <summary>The metaclass of a CLR type: its nested metaclass instance, or a plain one.</summary>
		internal static TMetaClass ClassOf(Type AType)
		{
			if (AType == null)
				return null;
			lock (FClasses)
			{
				TMetaClass Result = FClasses[AType] as TMetaClass;
				if (Result != null)
					return Result;
			}
			// The search runs outside the lock because it runs class constructors. The lock is
			// taken again and the table re-checked, so concurrent callers all get the first stored
			// instance.
			TMetaClass Found = FindNestedMetaClass(AType);
			if (Found == null)
			{
				Found = new TMetaClass();
				Found.FInstanceTypeHandle = AType.TypeHandle;
			}
			lock (FClasses)
			{
				TMetaClass Result = FClasses[AType] as TMetaClass;
				if (Result != null)
					return Result;
				FClasses[AType] = Found;
			}
			return Found;
		}

		private static TMetaClass FindNestedMetaClass(Type AType)
		{
			foreach (Type Nested in AType.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!typeof(TMetaClass).IsAssignableFrom(Nested) || Nested.IsAbstract)
					continue;
				// Runs the nested class's static constructor so an Instance field filled there is
				// set before it is read.
				RuntimeHelpers.RunClassConstructor(Nested.TypeHandle);
				foreach (FieldInfo Field in Nested.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Only fields typed exactly as the nested class count; fields typed as a base
					// class are skipped.
					TMetaClass Candidate = Field.FieldType == Nested ? Field.GetValue(null) as TMetaClass : null;
					if (Candidate != null && Candidate.InstanceType() == AType)
						return Candidate;
				}
			}
			return null;
		}

		/// <summary>The class parent: as the metaclass set it, else the metaclass of the base type.</summary>
		internal TMetaClass Parent()
		{
			if ((object)FClassParent != null)
				return FClassParent;
			Type Base = InstanceType().BaseType;
			// Object has no base type, so its parent is null.
			return Base == null ? null : ClassOf(Base);
		}
	}

	/// <summary>The Delphi alias TClass, named in [TAliasType(typeof(TClass))]; its values are of type e.</summary>
	public class TClass : TAliasTypeBase
	{
		public TClass()
		{
		}

		public static Type GetOriginalType()
		{
			return typeof(TMetaClass);
		}
	}
}
