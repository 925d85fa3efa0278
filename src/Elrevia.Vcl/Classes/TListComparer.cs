/*
 * Adapts a TListSortCompare delegate to the non-generic System.Collections.IComparer interface, so
 * code sorting with an IComparer can use a list-style compare function. The delegate is supplied
 * to the constructor, directly or through the meta-class's CreateInstance. Each Compare call
 * forwards both objects to it and returns its result unchanged. The remaining members wrap
 * TObjectHelper.
 */
namespace Elrevia.Vcl.Classes
{
	using Elrevia.Delphi.System;
	using System;
	using System.Collections;
	using System.Reflection;
	using System.Runtime.InteropServices;
	
	internal class TListComparer : System.Collections.IComparer
	{
		[ComVisibleAttribute(false), CLSCompliantAttribute(false)]
		protected internal class MetaTListComparer : TMetaClass
		{
			#region Assembly Data
			public static MetaTListComparer Instance;
			#endregion
			
			#region Constructors
			public MetaTListComparer() 
			{
				FInstanceTypeHandle = typeof(TListComparer).TypeHandle;
			}
			#endregion
			
			#region Methods
			/// <summary>
			/// Only a compare delegate can be passed; the type has no parameterless constructor.
			/// </summary>
			public virtual object CreateInstance(TListSortCompare Compare)
			{
				return new TListComparer(Compare);
			}
			#endregion
			
			#region Class Constructor
			static MetaTListComparer()
			{
				Instance = new MetaTListComparer();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TListComparer).TypeHandle);
			}
			#endregion
		}
		#region Fields
		/// <summary>
		/// The wrapped compare function. It is not checked for null, so invoking an unset delegate
		/// makes Compare throw NullReferenceException.
		/// </summary>
		internal TListSortCompare FCompare;
		#endregion
		#region Properties
		/// <summary>
		/// The sign convention is the delegate's. IComparer expects a negative value when O1 sorts
		/// first, zero when equal and positive otherwise, and the delegate's int is returned as is.
		/// For example, a delegate returning -3 places O1 before O2.
		/// </summary>
		public int Compare(object O1, object O2)
		{
			return FCompare(O1, O2);
		}
		#endregion
		#region Constructors
		/// <summary>
		/// Stores the delegate reference. Because FCompare is internal, assigning it later changes
		/// what Compare calls.
		/// </summary>
		public TListComparer(TListSortCompare Compare)
		{
			FCompare = Compare;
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
		public static string ClassName(TListComparer.MetaTListComparer Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		#endregion
		#region Methods
		public static bool ClassNameIs(TListComparer.MetaTListComparer Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		#endregion
		#region Methods
		[return: TAliasTypeAttribute(typeof(TClass))]
		public static TMetaClass ClassParent(TListComparer.MetaTListComparer Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		#endregion
		#region Methods
		public static Type ClassInfo(TListComparer.MetaTListComparer Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		#endregion
		#region Methods
		public static bool InheritsFrom(TListComparer.MetaTListComparer Self, TMetaClass AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		#endregion
		#region Methods
		public static MemberInfo MethodAddress(TListComparer.MetaTListComparer Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		#endregion
		#region Methods
		public static string MethodName(TListComparer.MetaTListComparer Self, MemberInfo ACode)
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
		/// Runs Unit's class constructor before the comparer is first used.
		/// </summary>
		static TListComparer()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		#endregion
	}
}
