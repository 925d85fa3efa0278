/*
 * Holds one registered class: a meta-class reference plus the full type name taken from it at
 * construction. GetClassRef can rebuild a missing reference from that name. SetClassRef refuses to
 * replace a held reference with another non-null one, throwing an EFilerError instead. TRegGroup
 * stores these entries in its name and alias tables and clears them with SetClassRef(null) when
 * unregistering.
 */
namespace Elrevia.Vcl.Classes
{
	using Elrevia.Delphi.System;
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;
	
	internal class TRegClassEntry
	{
		[ComVisibleAttribute(false), CLSCompliantAttribute(false)]
		protected internal class MetaTRegClassEntry : TMetaClass
		{
			#region Assembly Data
			public static MetaTRegClassEntry Instance;
			#endregion
			
			#region Constructors
			public MetaTRegClassEntry() 
			{
				FInstanceTypeHandle = typeof(TRegClassEntry).TypeHandle;
			}
			#endregion
			
			#region Methods
			public virtual object CreateInstance([TAliasTypeAttribute(typeof(TPersistentClass))] TMetaClass AClassRef)
			{
				return new TRegClassEntry(AClassRef);
			}
			#endregion
			#region Methods
			public virtual object CreateInstance()
			{
				return new TRegClassEntry();
			}
			#endregion
			
			#region Class Constructor
			static MetaTRegClassEntry()
			{
				Instance = new MetaTRegClassEntry();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TRegClassEntry).TypeHandle);
			}
			#endregion
		}
		#region Fields
		/// <summary>
		/// Full type name captured at construction; GetClassRef passes it to Type.GetType to find
		/// the type again.
		/// </summary>
		private string FQualifiedName;
		/// <summary>
		/// Null for an entry made by the parameterless constructor or cleared by SetClassRef(null).
		/// </summary>
		private TMetaClass FClassRef;
		#endregion
		#region Constructors
		public TRegClassEntry([TAliasTypeAttribute(typeof(TPersistentClass))] TMetaClass AClassRef)
		{
			FClassRef = AClassRef;
			// AClassRef must not be null, since its instance type is read here.
			FQualifiedName = FClassRef.InstanceType().FullName;
		}
		#endregion
		#region Constructors
		/// <summary>
		/// Leaves both fields null; SetClassRef can later assign the reference but not the name.
		/// </summary>
		public TRegClassEntry()
		{
		}
		#endregion
		#region Methods
		/// <summary>
		/// Reports only whether a reference is held now, without the name lookup GetClassRef may
		/// perform.
		/// </summary>
		public bool ClassRefValid()
		{
			return ((object)FClassRef != null);
		}
		#endregion
		#region Methods
		[return: TAliasTypeAttribute(typeof(TPersistentClass))]
		public TMetaClass GetClassRef()
		{
			// When no reference is held, the type is found by its stored full name and converted
			// to a meta-class through Unit.TypeHandleToClass. The result is cached in FClassRef
			// for later calls.
			if (((object)FClassRef == null))
				FClassRef = Elrevia.Delphi.System.Unit.TypeHandleToClass(Type.GetType(FQualifiedName, false).TypeHandle);
			return FClassRef;
		}
		#endregion
		#region Methods
		public void SetClassRef([TAliasTypeAttribute(typeof(TPersistentClass))] TMetaClass Value)
		{
			// Assigning null, or assigning to an empty entry, succeeds. A non-null Value over a
			// held reference throws, for example when RegisterClass meets a name that already
			// holds a class. The message comes from the SDuplicateClass resource string with
			// Value's class name as argument.
			if ((((object)Value != null) && ((object)FClassRef != null)))
				throw (EStreamError.CreateFmt(EFilerError.MetaEFilerError.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SDuplicateClass"), TObjectHelper.ClassName(Value)));
			FClassRef = Value;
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
		public static string ClassName(TRegClassEntry.MetaTRegClassEntry Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		#endregion
		#region Methods
		public static bool ClassNameIs(TRegClassEntry.MetaTRegClassEntry Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		#endregion
		#region Methods
		[return: TAliasTypeAttribute(typeof(TClass))]
		public static TMetaClass ClassParent(TRegClassEntry.MetaTRegClassEntry Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		#endregion
		#region Methods
		public static Type ClassInfo(TRegClassEntry.MetaTRegClassEntry Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		#endregion
		#region Methods
		public static bool InheritsFrom(TRegClassEntry.MetaTRegClassEntry Self, TMetaClass AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		#endregion
		#region Methods
		public static MemberInfo MethodAddress(TRegClassEntry.MetaTRegClassEntry Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		#endregion
		#region Methods
		public static string MethodName(TRegClassEntry.MetaTRegClassEntry Self, MemberInfo ACode)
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
		/// Runs Unit's class constructor before the entry type is first used.
		/// </summary>
		static TRegClassEntry()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		#endregion
	}
}
