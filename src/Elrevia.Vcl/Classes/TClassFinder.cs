using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Classes {
	/// <summary>
	/// Fixes a set of registration groups when constructed and searches only those for class names.
	/// </summary>
	public class TClassFinder
	{
		[ComVisible(false)] [CLSCompliant(false)]
		public class MetaTClassFinder : Delphi.System.TMetaClass {
			///<summary> Singleton class instance </summary>
			public static MetaTClassFinder Instance = new MetaTClassFinder();
			static MetaTClassFinder() { RuntimeHelpers.RunClassConstructor(typeof(TClassFinder).TypeHandle); }
			public MetaTClassFinder() : base() {
				FInstanceTypeHandle = typeof(TClassFinder).TypeHandle;
			}
			public virtual object Create([DefaultParameterValue(null)] [TAliasType(typeof(TPersistentClass))] TMetaClass AClass, [DefaultParameterValue(false)] bool AIncludeActiveGroups) { return new TClassFinder(AClass, AIncludeActiveGroups); }
		}

		/// <summary>
		/// TRegGroup references chosen at construction. Groups registered or activated later are
		/// not picked up.
		/// </summary>
		internal TList FGroups;

		public TClassFinder([DefaultParameterValue(null)] [TAliasType(typeof(TPersistentClass))] Elrevia.Delphi.System.TMetaClass AClass, [DefaultParameterValue(false)] bool AIncludeActiveGroups) {
			FGroups = new TList();
			// The shared group list is read under the RegGroups lock; the finally releases it even
			// if InGroup throws.
			Unit.RegGroups.Lock();
			try
			{
				// Null AClass means the currently active class.
				if (AClass == null) AClass = Unit.RegGroups.ActiveClass;
				TRegGroup group;
				int last = Unit.RegGroups.FGroups.Count - 1;
				for (int i = 0; i <= last; i++) {
					group = Unit.RegGroups.FGroups[i] as TRegGroup;
					if (group.InGroup(AClass)) FGroups.Add(group);
				}
				// Active groups are appended after those containing AClass, so GetClass searches
				// the matching ones first. A group both matching and active is listed twice.
				if (AIncludeActiveGroups) {
					last = Unit.RegGroups.FGroups.Count - 1;
					for (int i = 0; i <= last; i++) {
						group = Unit.RegGroups.FGroups[i] as TRegGroup;
						if (group.Active) FGroups.Add(group);
					}
				}
			}
			finally
			{
				Unit.RegGroups.Unlock();
			}
		}

		[return: TAliasType(typeof(TPersistentClass))]
		public Elrevia.Delphi.System.TMetaClass GetClass([In] string AClassName) {
			// Returns the first match in FGroups order; null when no group knows the name or
			// FGroups is empty.
			Elrevia.Delphi.System.TMetaClass c = null;
			Unit.RegGroups.Lock();
			try
			{
				int last = FGroups.Count - 1;
				for (int i = 0; i <= last; i++) {
					TRegGroup group = FGroups[i] as TRegGroup;
					c = group.GetClass(AClassName);
					if (c != null) {
						// A hit clears Unit.FExceptObject. Returning inside try still runs the
						// finally, so the lock is released.
						Elrevia.Delphi.System.Unit.FExceptObject = null;
						return c;
					}
				}
			}
			finally
			{
				Unit.RegGroups.Unlock();
			}
			// Only reached when every group missed, so c is null here.
			return c;
		}

		public void GetClasses(TGetClass Proc) {
			// Groups are enumerated under the same lock that guards registration, so Proc runs
			// while it is held.
			Unit.RegGroups.Lock();
			try
			{
				int last = FGroups.Count - 1;
				for (int i = 0; i <= last; i++) {
					(FGroups[i] as TRegGroup).GetClasses(Proc);
				}
			}
			finally
			{
				Unit.RegGroups.Unlock();
			}
		}

		#region methods from Elrevia.Delphi.System.TObject 
		/// <summary>
		/// Release the instance that was created with 'new'.
		/// Attn: In Delphi that would be 'Self.Destroy'. However you can not 
		/// call destructor in .Net. Instead the instance needs to be destructed by 
		/// .Net through 'Dispose()'. The instance will be removed from the heap not 
		/// before there are no more references to it.
		/// https://stackoverflow.com/questions/8916695/how-do-i-invalidate-an-object-in-net
		/// </summary>
		public void Free() { TObjectHelper.Free(this); }
		/// <summary> Get the class-reference. Used for example for class methods and exceptions. 
		/// ClassType().ClassName  is preferred over GetType().Name </summary>
		[return: TAliasType(typeof(TClass))] public Elrevia.Delphi.System.TMetaClass ClassType() { return TObjectHelper.ClassType(this); }
		/// <summary>Get the TypeName of a class.</summary>
	public static string ClassName(MetaTClassFinder Self) { return TObjectHelper.ClassName(Self); }
	public static bool ClassNameIs(MetaTClassFinder Self, [In] string Name) { return TObjectHelper.ClassNameIs(Self, Name); }
	[return: TAliasType(typeof(TClass))] public static Elrevia.Delphi.System.TMetaClass ClassParent(MetaTClassFinder Self) { return TObjectHelper.ClassParent(Self); }
		/// <summary>Get the type information of a class.</summary>
	public static Type ClassInfo(MetaTClassFinder Self) { return TObjectHelper.ClassInfo(Self); }
		/// <summary>Check if one class Is a subclass of another.</summary>
	public static bool InheritsFrom(MetaTClassFinder Self, Elrevia.Delphi.System.TMetaClass AClass) { return TObjectHelper.InheritsFrom(Self, AClass); }
		/// <summary>Return the MethodInfo for a mehtod that's defined in a class.</summary>
	public static MemberInfo MethodAddress(MetaTClassFinder Self, [In] string AName) { return TObjectHelper.MethodAddress(Self, AName); }
		/// <summary>Find the name of a method that's defined within a class-reference.</summary>
	public static string MethodName(MetaTClassFinder Self, MemberInfo ACode) { return TObjectHelper.MethodName(Self, ACode); }
		/// <summary>Get field address.</summary>
	public object FieldAddress([In] string AName) { return TObjectHelper.FieldAddress(this, AName); }
		/// <summary>Dispatch a message.</summary>
	public void Dispatch(ref Object Message) { TObjectHelper.Dispatch(this, ref Message); }
		#endregion
		#region methods from Elrevia.Delphi.RTL
		/// <summary>
		/// Runs Unit's static constructor, which RegGroups use here depends on, before the first
		/// TClassFinder is created.
		/// </summary>
		static TClassFinder() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
		#endregion
	}
}
