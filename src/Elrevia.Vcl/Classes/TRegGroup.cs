/*
 * Keeps one group of registered classes. FGroupClasses lists the root classes the group covers,
 * FClassList maps class names and aliases to TRegClassEntry objects, and FAliasList holds the
 * alias keys alone. InGroup and BestClass test a class against the roots, and the static BestGroup
 * picks between two groups by their most derived matching root. Both tables compare keys without
 * regard to case.
 */
namespace Elrevia.Vcl.Classes
{
	using Elrevia.Delphi.System;
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Reflection;
	using System.Runtime.InteropServices;
	
	internal class TRegGroup
	{
		[ComVisibleAttribute(false), CLSCompliantAttribute(false)]
		protected internal class MetaTRegGroup : TMetaClass
		{
			#region Assembly Data
			public static MetaTRegGroup Instance;
			#endregion
			
			#region Constructors
			public MetaTRegGroup() 
			{
				FInstanceTypeHandle = typeof(TRegGroup).TypeHandle;
			}
			#endregion
			
			#region Methods
			public virtual object CreateInstance([TAliasTypeAttribute(typeof(TPersistentClass))] TMetaClass AClass)
			{
				return new TRegGroup(AClass);
			}
			#endregion
			
			#region Class Constructor
			static MetaTRegGroup()
			{
				Instance = new MetaTRegGroup();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TRegGroup).TypeHandle);
			}
			#endregion
		}
		#region Fields
		internal Hashtable FClassList;
		/// <summary>
		/// Marks which FClassList keys are aliases, so UnregisterClass can find and drop them
		/// together with their entry.
		/// </summary>
		internal Hashtable FAliasList;
		internal TList FGroupClasses;
		/// <summary>
		/// Only stored; Active reads and writes it with no side effects.
		/// </summary>
		internal bool FActive;
		#endregion
		#region Methods
		[return: TAliasTypeAttribute(typeof(TPersistentClass))]
		internal TMetaClass BestClass([TAliasTypeAttribute(typeof(TPersistentClass))] TMetaClass AClass)
		{
			TMetaClass Candidate;
			TMetaClass Result = null;
			for (int Index = 0; Index < FGroupClasses.Count; Index++)
			{
				Candidate = FGroupClasses[Index] as TMetaClass;
				// Of the roots AClass inherits from, keeps the most derived. With roots A and B,
				// where B derives from A, and AClass derived from B, A is taken first and then
				// replaced by B because B inherits from A. Returns null when no root matches.
				if (TObjectHelper.InheritsFrom(AClass, Candidate))
					if (((object)Result == null))
						Result = Candidate;
					else
						if (TObjectHelper.InheritsFrom(Candidate, Result))
							Result = Candidate;
			}
			return Result;
		}
		#endregion
		#region Constructors
		public TRegGroup([TAliasTypeAttribute(typeof(TPersistentClass))] TMetaClass AClass)
		{
			// Case-insensitive hashing and comparison, so "TFoo" and "tfoo" address the same
			// entry.
			FClassList = new System.Collections.Hashtable(CaseInsensitiveHashCodeProvider.Default as IHashCodeProvider, CaseInsensitiveComparer.Default as IComparer);
			FAliasList = new System.Collections.Hashtable(CaseInsensitiveHashCodeProvider.Default as IHashCodeProvider, CaseInsensitiveComparer.Default as IComparer);
			FGroupClasses = new TList();
			FGroupClasses.Add(AClass as object);
		}
		#endregion
		#region Methods
		public static TRegGroup BestGroup(TRegGroup.MetaTRegGroup Self, TRegGroup Group1, TRegGroup Group2, [TAliasTypeAttribute(typeof(TPersistentClass))] TMetaClass AClass)
		{
			TMetaClass Best1, Best2;
			if (((object)Group1 != null))
				Best1 = Group1.BestClass(AClass);
			else
				Best1 = null;
			if (((object)Group2 != null))
				Best2 = Group2.BestClass(AClass);
			else
				Best2 = null;
			// Returns the group that has a matching root. If both do, Group1 wins when its best
			// root inherits from Group2's; otherwise Group2 wins, including when the two roots are
			// unrelated. Returns null when neither group matches.
			if (((object)Best1 == null))
				if (((object)Best2 == null))
					return null;
				else
					return Group2;
			else
				if (((object)Best2 == null))
					return Group1;
				else
					if (TObjectHelper.InheritsFrom(Best1, Best2))
						return Group1;
					else
						return Group2;
		}
		#endregion
		#region Methods
		public void AddClass([TAliasTypeAttribute(typeof(TPersistentClass))] TMetaClass AClass)
		{
			FGroupClasses.Add(AClass as object);
		}
		#endregion
		#region Methods
		[return: TAliasTypeAttribute(typeof(TPersistentClass))]
		public TMetaClass GetClass([In] string AClassName)
		{
			TRegClassEntry Entry = FClassList[AClassName] as TRegClassEntry;
			TMetaClass Result;
			if (((object)Entry != null))
			{
				Result = Entry.GetClassRef();
				// An entry whose class cannot be resolved is removed under this key only; its
				// other keys stay in both tables.
				if (((object)Result == null))
					FClassList.Remove(AClassName);
			}
			else
				Result = null;
			return Result;
		}
		#endregion
		#region Methods
		public void GetClasses(TGetClass Proc)
		{
			if (FClassList.Count > 0)
			{
				TMetaClass ClassRef;
				TRegClassEntry Entry;
				// The same entry sits under its name and each alias, so Proc can receive one class
				// several times. Proc must not change FClassList, or MoveNext throws.
				System.Collections.IEnumerator Enumerator = FClassList.Values.GetEnumerator();
				while (Enumerator.MoveNext())
				{
					Entry = Enumerator.Current as TRegClassEntry;
					ClassRef = Entry.GetClassRef();
					if (((object)ClassRef != null))
						Proc(ClassRef);
				}
			}
		}
		#endregion
		#region Methods
		public bool InGroup([TAliasTypeAttribute(typeof(TPersistentClass))] TMetaClass AClass)
		{
			for (int Index = 0; Index < FGroupClasses.Count; Index++)
			{
				// True as soon as AClass inherits from any root; false for an empty root list.
				if (TObjectHelper.InheritsFrom(AClass, FGroupClasses[Index] as TMetaClass))
					return true;
			}
			return false;
		}
		#endregion
		#region Methods
		public void RegisterClass([TAliasTypeAttribute(typeof(TPersistentClass))] TMetaClass AClass)
		{
			TRegClassEntry Entry;
			// Keyed by the class's own name. A first registration adds a new entry, and a later
			// one under the same name goes through SetClassRef, which throws while the entry still
			// holds a class.
			string Name = TObjectHelper.ClassName(AClass);
			Entry = FClassList[Name] as TRegClassEntry;
			if (((object)Entry == null))
				FClassList[Name] = new TRegClassEntry(AClass);
			else
				Entry.SetClassRef(AClass);
		}
		#endregion
		#region Methods
		public void UnregisterClass([TAliasTypeAttribute(typeof(TPersistentClass))] TMetaClass AClass)
		{
			TRegClassEntry Entry = FClassList[TObjectHelper.ClassName(AClass)] as TRegClassEntry;
			if (((object)Entry != null))
			{
				Entry.SetClassRef(null);
				FClassList.Remove(TObjectHelper.ClassName(AClass));
				if (FAliasList.Count > 0)
				{
					// Keys are copied to an array first, because removing entries while
					// enumerating the Hashtable's Keys would make the enumerator throw.
					string[] Aliases = new string[FAliasList.Count];
					FAliasList.Keys.CopyTo(Aliases, 0);
					for (int AliasIndex = 0; AliasIndex < Aliases.Length; AliasIndex++)
					{
						// TRegClassEntry overrides no Equals, so this matches only aliases of this
						// exact entry object.
						if (object.Equals(FAliasList[Aliases[AliasIndex]], Entry))
						{
							FClassList.Remove(Aliases[AliasIndex]);
							FAliasList.Remove(Aliases[AliasIndex]);
						}
					}
				}
			}
			// Runs even when no entry was found, so a root class leaves the group whether or not
			// it was registered by name.
			int Index = FGroupClasses.IndexOf(AClass as object);
			if (Index != -1)
				FGroupClasses.Delete(Index);
		}
		#endregion
		#region Methods
		public void RegisterClassAlias([TAliasTypeAttribute(typeof(TPersistentClass))] TMetaClass AClass, [In] string Alias)
		{
			// Registers the class first, so the alias always shares its entry. An alias equal to
			// an existing key overwrites that key's entry.
			RegisterClass(AClass);
			TRegClassEntry Entry = FClassList[TObjectHelper.ClassName(AClass)] as TRegClassEntry;
			if (((object)Entry != null))
			{
				FClassList[Alias] = Entry;
				FAliasList[Alias] = Entry;
			}
		}
		#endregion
		#region Methods
		public bool Registered([TAliasTypeAttribute(typeof(TPersistentClass))] TMetaClass AClass)
		{
			return FClassList.Contains(TObjectHelper.ClassName(AClass));
		}
		#endregion
		#region Properties
		[BrowsableAttribute(false)]
		public bool Active
		{
			get
			{
				return FActive;
			}
			set
			{
				FActive = value;
			}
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
		public static string ClassName(TRegGroup.MetaTRegGroup Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		#endregion
		#region Methods
		public static bool ClassNameIs(TRegGroup.MetaTRegGroup Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		#endregion
		#region Methods
		[return: TAliasTypeAttribute(typeof(TClass))]
		public static TMetaClass ClassParent(TRegGroup.MetaTRegGroup Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		#endregion
		#region Methods
		public static Type ClassInfo(TRegGroup.MetaTRegGroup Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		#endregion
		#region Methods
		public static bool InheritsFrom(TRegGroup.MetaTRegGroup Self, TMetaClass AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		#endregion
		#region Methods
		public static MemberInfo MethodAddress(TRegGroup.MetaTRegGroup Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		#endregion
		#region Methods
		public static string MethodName(TRegGroup.MetaTRegGroup Self, MemberInfo ACode)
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
		static TRegGroup()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		#endregion
	}
}
