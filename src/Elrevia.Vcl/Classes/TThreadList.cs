/*
 * Wraps a TList behind a monitor lock so several threads can share it. Add, Clear and Remove each
 * take the lock through LockList, change the list, and release the lock in a finally block.
 * Callers needing longer access call LockList themselves, use the returned list, then call
 * UnlockList on the same thread. The Duplicates setting decides what Add does with an item already
 * present.
 */
namespace Elrevia.Vcl.Classes
{
	using Elrevia.Delphi.System;
	using Elrevia.Vcl.RTLConsts;
	using Elrevia.Vcl.SysUtils;
	using System;
	using System.ComponentModel;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Threading;
	
	public class TThreadList
	{
		[ComVisibleAttribute(false), CLSCompliantAttribute(false)]
		public class MetaTThreadList : TMetaClass
		{
			#region Assembly Data
			public static MetaTThreadList Instance;
			#endregion
			
			#region Constructors
			public MetaTThreadList() 
			{
				FInstanceTypeHandle = typeof(TThreadList).TypeHandle;
			}
			#endregion
			
			#region Methods
			public virtual object CreateInstance()
			{
				return new TThreadList();
			}
			#endregion
			
			#region Class Constructor
			static MetaTThreadList()
			{
				Instance = new MetaTThreadList();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TThreadList).TypeHandle);
			}
			#endregion
		}
		#region Fields
		internal TList FList;
		internal TDuplicates FDuplicates;
		#endregion
		#region Constructors
		public TThreadList()
		{
			FList = new TList();
			// By default a repeated item is skipped silently.
			FDuplicates = TDuplicates.dupIgnore;
		}
		#endregion
		#region Methods
		public void Add(object Item)
		{
			LockList();
			try {
				// Under dupAccept the item is added unconditionally; otherwise it is added only
				// when IndexOf finds no match. For example, adding one object twice under
				// dupIgnore leaves a single copy. Under dupError a duplicate goes to TList.Error
				// with the SDuplicateItem message, and if that throws, the finally block still
				// releases the lock.
				if (((Duplicates == TDuplicates.dupAccept) || (FList.IndexOf(Item) == -1)))
					FList.Add(Item);
				else
					if ((Duplicates == TDuplicates.dupError))
						TList.Error(Elrevia.Delphi.System.Unit.GetMetaFromObject(FList) as TList.MetaTList, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SDuplicateItem"), ((int)(Item)));
			}
			finally
			{
				UnlockList();
			}
		}
		#endregion
		#region Methods
		public void Clear()
		{
			LockList();
			try {
				FList.Clear();
			}
			finally
			{
				UnlockList();
			}
		}
		#endregion
		#region Methods
		public TList LockList()
		{
			// Monitor locks are reentrant, so a thread already inside its own LockList/UnlockList
			// pair can call Add or Clear. Each Enter needs a matching Exit.
			System.Threading.Monitor.Enter(this);
			return FList;
		}
		#endregion
		#region Methods
		public void Remove(object Item)
		{
			LockList();
			try {
				FList.Remove(Item);
			}
			finally
			{
				UnlockList();
			}
		}
		#endregion
		#region Methods
		public void UnlockList()
		{
			// Monitor.Exit throws SynchronizationLockException when the calling thread does not
			// hold the lock, so this must pair with an earlier LockList on the same thread.
			System.Threading.Monitor.Exit(this);
		}
		#endregion
		#region Properties
		/// <summary>
		/// The setter takes no lock, while Add reads the value under the lock.
		/// </summary>
		[BrowsableAttribute(false)]
		public TDuplicates Duplicates
		{
			get
			{
				return FDuplicates;
			}
			set
			{
				FDuplicates = value;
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
		public static string ClassName(TThreadList.MetaTThreadList Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		#endregion
		#region Methods
		public static bool ClassNameIs(TThreadList.MetaTThreadList Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		#endregion
		#region Methods
		[return: TAliasTypeAttribute(typeof(TClass))]
		public static TMetaClass ClassParent(TThreadList.MetaTThreadList Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		#endregion
		#region Methods
		public static Type ClassInfo(TThreadList.MetaTThreadList Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		#endregion
		#region Methods
		public static bool InheritsFrom(TThreadList.MetaTThreadList Self, TMetaClass AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		#endregion
		#region Methods
		public static MemberInfo MethodAddress(TThreadList.MetaTThreadList Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		#endregion
		#region Methods
		public static string MethodName(TThreadList.MetaTThreadList Self, MemberInfo ACode)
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
		static TThreadList()
		{
			// Runs Unit's class constructor before the list type is first used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		#endregion
	}
}
