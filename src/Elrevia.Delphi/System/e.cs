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
	public class e
	{
		public RuntimeTypeHandle FInstanceTypeHandle;
		public e FClassParent;

		private static readonly Hashtable FClasses = new Hashtable();

		public e()
		{
		}

		public Type InstanceType()
		{
			return Type.GetTypeFromHandle(FInstanceTypeHandle);
		}

		/// <summary>The metaclass of a CLR type: its nested metaclass instance, or a plain one.</summary>
		internal static e ClassOf(Type AType)
		{
			if (AType == null)
				return null;
			lock (FClasses)
			{
				e Result = FClasses[AType] as e;
				if (Result != null)
					return Result;
			}
			e Found = FindNestedMetaClass(AType);
			if (Found == null)
			{
				Found = new e();
				Found.FInstanceTypeHandle = AType.TypeHandle;
			}
			lock (FClasses)
			{
				e Result = FClasses[AType] as e;
				if (Result != null)
					return Result;
				FClasses[AType] = Found;
			}
			return Found;
		}

		private static e FindNestedMetaClass(Type AType)
		{
			foreach (Type Nested in AType.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!typeof(e).IsAssignableFrom(Nested) || Nested.IsAbstract)
					continue;
				RuntimeHelpers.RunClassConstructor(Nested.TypeHandle);
				foreach (FieldInfo Field in Nested.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					e Candidate = Field.FieldType == Nested ? Field.GetValue(null) as e : null;
					if (Candidate != null && Candidate.InstanceType() == AType)
						return Candidate;
				}
			}
			return null;
		}

		/// <summary>The class parent: as the metaclass set it, else the metaclass of the base type.</summary>
		internal e Parent()
		{
			if ((object)FClassParent != null)
				return FClassParent;
			Type Base = InstanceType().BaseType;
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
			return typeof(e);
		}
	}
}
