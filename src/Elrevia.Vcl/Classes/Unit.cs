using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Classes
{
	/// <summary>A name for an integer constant, as the streaming system reads and writes it (clRed, crArrow ...).</summary>
	[StructLayout(LayoutKind.Auto)]
	public struct TIdentMapEntry
	{
		public int Value;
		public string Name;
	}

	/// <summary>
	/// The Classes unit: class registration and groups, integer constant names, the global name space lock,
	/// the global fixups of component references, the global component lookup, form resources and the
	/// synchronisation of other threads with the main thread.
	/// </summary>
	public partial class Unit
	{
		/// <summary>Mode of TFileStream's constructor that creates (or empties) the file.</summary>
		public const int fmCreate = 0xFFFF;

		/// <summary>Taken for writing while components are created, named, read or freed.</summary>
		public static TGlobalNameSpace GlobalNameSpace;

		/// <summary>The groups of registered classes.</summary>
		internal static TRegGroups RegGroups;

		/// <summary>References to components of roots not yet loaded (TPropFixup).</summary>
		public static TList GlobalFixupList;

		/// <summary>When set, the readers add the components they load here instead of calling their Loaded.</summary>
		public static TList GlobalLoaded;

		/// <summary>Handles an exception raised in a component event; the application sets it.</summary>
		public static TNotifyEvent ApplicationHandleException;

		/// <summary>Shows an exception to the user; the application sets it.</summary>
		public static TShowExceptionProc ApplicationShowException;

		/// <summary>Called for every data module created and freed; the screen sets them.</summary>
		public static TDataModuleProc AddDataModule;
		public static TDataModuleProc RemoveDataModule;

		/// <summary>Called when a thread queues a method for the main thread; the application sets it.</summary>
		public static TNotifyEvent WakeMainThread;

		private static TList IntConstList;
		private static TList FindGlobalComponentProcs;
		private static TList SyncList;
		private static ManualResetEvent SyncEvent;

		static Unit()
		{
			GlobalNameSpace = new TGlobalNameSpace();
			RegGroups = new TRegGroups();
			GlobalFixupList = new TList();
			IntConstList = new TList();
			FindGlobalComponentProcs = new TList();
			SyncList = new TList();
			SyncEvent = new ManualResetEvent(false);
			// Makes sure the System unit's static state, such as MainThread, is set up before this
			// unit uses it.
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
		}

		// -- errors --

		internal static void ReadError([In] string Ident)
		{
			throw new EReadError(Ident);
		}

		internal static void PropValueError()
		{
			ReadError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SInvalidPropertyValue"));
		}

		internal static void PropertyNotFound([In] string Name)
		{
			throw EStreamError.CreateFmt(EReadError.EReadErrorMeta.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SUnknownProperty"), new object[] { Name });
		}

		internal static void ClassNotFound([In] string ClassName)
		{
			throw EClassNotFound.CreateFmt(EClassNotFound.MetaEClassNotFound.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SClassNotFound"), new object[] { ClassName });
		}

		// -- class registration --

		public static void RegisterClass([TAliasType(typeof(TPersistentClass))] TMetaClass AClass)
		{
			RegGroups.Lock();
			try
			{
				// Registers AClass and then its ancestors, stopping at the first one already
				// registered. MarshalByRefObject is the last class registered, and the walk ends
				// at a parent that does not descend from it.
				while (!RegGroups.Registered(AClass))
				{
					RegGroups.RegisterClass(AClass);
					if (AClass.InstanceType() == typeof(MarshalByRefObject))
						break;
					AClass = TObjectHelper.ClassParent(AClass);
					if ((object)AClass == null || !typeof(MarshalByRefObject).IsAssignableFrom(AClass.InstanceType()))
						break;
				}
			}
			finally
			{
				RegGroups.Unlock();
			}
		}

		public static void RegisterClasses([TAliasType(typeof(TPersistentClass))] TMetaClass[] AClasses)
		{
			for (int I = 0; I < AClasses.Length; I++)
				RegisterClass(AClasses[I]);
		}

		public static void RegisterClassAlias([TAliasType(typeof(TPersistentClass))] TMetaClass AClass, [In] string Alias)
		{
			RegGroups.Lock();
			try
			{
				RegGroups.RegisterClassAlias(AClass, Alias);
			}
			finally
			{
				RegGroups.Unlock();
			}
		}

		public static void UnRegisterClass([TAliasType(typeof(TPersistentClass))] TMetaClass AClass)
		{
			RegGroups.Lock();
			try
			{
				RegGroups.UnregisterClass(AClass);
			}
			finally
			{
				RegGroups.Unlock();
			}
		}

		public static void UnRegisterClasses([TAliasType(typeof(TPersistentClass))] TMetaClass[] AClasses)
		{
			for (int I = 0; I < AClasses.Length; I++)
				UnRegisterClass(AClasses[I]);
		}

		/// <summary>The registered class of that name in the active groups, or nil.</summary>
		[return: TAliasType(typeof(TPersistentClass))]
		public static TMetaClass GetClass([In] string AClassName)
		{
			RegGroups.Lock();
			try
			{
				return RegGroups.GetClass(AClassName);
			}
			finally
			{
				RegGroups.Unlock();
			}
		}

		/// <summary>The registered class of that name; raises EClassNotFound when there is none.</summary>
		[return: TAliasType(typeof(TPersistentClass))]
		public static TMetaClass FindClass([In] string ClassName)
		{
			TMetaClass Result = GetClass(ClassName);
			// ClassNotFound always throws, so a non-null class is the only result returned.
			if ((object)Result == null)
				ClassNotFound(ClassName);
			return Result;
		}

		/// <summary>Starts a group of classes whose root is AClass.</summary>
		public static void StartClassGroup([TAliasType(typeof(TPersistentClass))] TMetaClass AClass)
		{
			RegGroups.Lock();
			try
			{
				RegGroups.StartGroup(AClass);
			}
			finally
			{
				RegGroups.Unlock();
			}
		}

		/// <summary>Makes the group of AClass the active one for GetClass and FindClass.</summary>
		public static void ActivateClassGroup([TAliasType(typeof(TPersistentClass))] TMetaClass AClass)
		{
			RegGroups.Lock();
			try
			{
				RegGroups.Activate(AClass);
			}
			finally
			{
				RegGroups.Unlock();
			}
		}

		/// <summary>Puts AClass and its descendants into the group of AClassGroup.</summary>
		public static void GroupDescendentsWith([TAliasType(typeof(TPersistentClass))] TMetaClass AClass, [TAliasType(typeof(TPersistentClass))] TMetaClass AClassGroup)
		{
			RegGroups.Lock();
			try
			{
				RegGroups.GroupWith(AClass, AClassGroup);
			}
			finally
			{
				RegGroups.Unlock();
			}
		}

		/// <summary>The root class of the group AClass belongs to.</summary>
		[return: TAliasType(typeof(TPersistentClass))]
		public static TMetaClass ClassGroupOf([TAliasType(typeof(TPersistentClass))] TMetaClass AClass)
		{
			RegGroups.Lock();
			try
			{
				return RegGroups.GroupedWith(AClass);
			}
			finally
			{
				RegGroups.Unlock();
			}
		}

		// -- integer constant names --

		private class TIntConst
		{
			internal Type IntegerType;
			internal TIdentToInt IdentToInt;
			internal TIntToIdent IntToIdent;
		}

		public static bool IdentToInt([In] string Ident, ref int Int, TIdentMapEntry[] Map)
		{
			// The first name matching without regard to case wins. On false, Int is left
			// unchanged.
			for (int I = 0; I < Map.Length; I++)
				if (string.Compare(Map[I].Name, Ident, StringComparison.OrdinalIgnoreCase) == 0)
				{
					Int = Map[I].Value;
					return true;
				}
			return false;
		}

		public static bool IntToIdent(int Int, ref string Ident, TIdentMapEntry[] Map)
		{
			// When several names share a value, the first in the map is returned.
			for (int I = 0; I < Map.Length; I++)
				if (Map[I].Value == Int)
				{
					Ident = Map[I].Name;
					return true;
				}
			return false;
		}

		/// <summary>Registers the name conversions of an integer type, used when its values are read or written by name.</summary>
		public static void RegisterIntegerConsts(Type AIntegerType, TIdentToInt AIdentToInt, TIntToIdent AIntToIdent)
		{
			TIntConst Entry = new TIntConst();
			Entry.IntegerType = AIntegerType;
			Entry.IdentToInt = AIdentToInt;
			Entry.IntToIdent = AIntToIdent;
			lock (IntConstList)
				IntConstList.Insert(0, Entry);
		}

		public static void UnregisterIntegerConsts(Type AIntegerType, TIdentToInt AIdentToInt, TIntToIdent AIntToIdent)
		{
			lock (IntConstList)
				for (int I = IntConstList.Count - 1; I >= 0; I--)
				{
					TIntConst Entry = IntConstList[I] as TIntConst;
					if (Entry.IntegerType == AIntegerType && DelegatesEqual(Entry.IdentToInt, AIdentToInt) && DelegatesEqual(Entry.IntToIdent, AIntToIdent))
						IntConstList.Delete(I);
				}
		}

		public static TIdentToInt FindIdentToInt(Type AIntegerType)
		{
			lock (IntConstList)
				for (int I = 0; I < IntConstList.Count; I++)
				{
					TIntConst Entry = IntConstList[I] as TIntConst;
					if (Entry.IntegerType == AIntegerType)
						return Entry.IdentToInt;
				}
			return null;
		}

		public static TIntToIdent FindIntToIdent(Type AIntegerType)
		{
			lock (IntConstList)
				for (int I = 0; I < IntConstList.Count; I++)
				{
					TIntConst Entry = IntConstList[I] as TIntConst;
					if (Entry.IntegerType == AIntegerType)
						return Entry.IntToIdent;
				}
			return null;
		}

		// -- method pointers --

		/// <summary>Tells whether two method pointers call the same method of the same object, whatever their delegate types.</summary>
		public static bool DelegatesEqual(Delegate A, Delegate B)
		{
			if ((object)A == null || (object)B == null)
				return (object)A == (object)B;
			// Compares method and target instead of the delegates, so that delegates of different
			// types wrapping the same method of the same object count as equal.
			return A.Method == B.Method && object.ReferenceEquals(A.Target, B.Target);
		}

		// -- global components --

		public static void RegisterFindGlobalComponentProc(TFindGlobalComponent AFindGlobalComponent)
		{
			lock (FindGlobalComponentProcs)
				if (IndexOfFindGlobalComponentProc(AFindGlobalComponent) < 0)
					FindGlobalComponentProcs.Add(AFindGlobalComponent);
		}

		public static void UnregisterFindGlobalComponentProc(TFindGlobalComponent AFindGlobalComponent)
		{
			lock (FindGlobalComponentProcs)
			{
				int I = IndexOfFindGlobalComponentProc(AFindGlobalComponent);
				if (I >= 0)
					FindGlobalComponentProcs.Delete(I);
			}
		}

		private static int IndexOfFindGlobalComponentProc(TFindGlobalComponent AFindGlobalComponent)
		{
			for (int I = 0; I < FindGlobalComponentProcs.Count; I++)
				if (DelegatesEqual(FindGlobalComponentProcs[I] as Delegate, AFindGlobalComponent))
					return I;
			return -1;
		}

		/// <summary>A top-level component (form, data module) of that name, asked of every registered lookup.</summary>
		public static Component FindGlobalComponent([In] string Name)
		{
			TFindGlobalComponent[] Procs;
			// The lookups are copied under the lock and called outside it, so a lookup that
			// registers or unregisters lookups does not alter the list being walked.
			lock (FindGlobalComponentProcs)
			{
				Procs = new TFindGlobalComponent[FindGlobalComponentProcs.Count];
				for (int I = 0; I < Procs.Length; I++)
					Procs[I] = FindGlobalComponentProcs[I] as TFindGlobalComponent;
			}
			// The lookup registered last is asked first.
			for (int I = Procs.Length - 1; I >= 0; I--)
			{
				Component Result = Procs[I](Name);
				if (Result != null)
					return Result;
			}
			return null;
		}

		public static bool IsUniqueGlobalComponentName([In] string Name)
		{
			return FindGlobalComponent(Name) == null;
		}

		/// <summary>
		/// Follows a dotted path of component names from Root ("Panel1.Button1"); a first name Root does not
		/// own is looked up among the global components.
		/// </summary>
		public static Component FindNestedComponent(Component Root, [In] string NamePath)
		{
			if (string.IsNullOrEmpty(NamePath))
				return null;
			Component Result = Root;
			string Path = NamePath;
			bool First = true;
			while (Path.Length > 0)
			{
				int Dot = Path.IndexOf('.');
				string Name;
				if (Dot >= 0)
				{
					Name = Path.Substring(0, Dot);
					Path = Path.Substring(Dot + 1);
				}
				else
				{
					Name = Path;
					Path = "";
				}
				Component Next = null;
				if (Result != null)
				{
					// "Owner", in any case, steps up to the owner instead of down to an owned
					// component.
					if (string.Compare(Name, "Owner", StringComparison.OrdinalIgnoreCase) == 0)
						Next = TComponentHelper.get_Owner(Result);
					else
						Next = TComponentHelper.FindComponent(Result, Name);
				}
				// Only the first name may be a global component; later names must be owned by the
				// component before them.
				if (Next == null && First)
					Next = FindGlobalComponent(Name);
				if (Next == null)
					return null;
				Result = Next;
				First = false;
			}
			return Result;
		}

		// -- fixups --

		/// <summary>Drops the global fixups of the same property as Fixup; a newer value replaces them.</summary>
		public static void RemoveGlobalFixup(TPropFixup Fixup)
		{
			lock (GlobalFixupList)
				for (int I = GlobalFixupList.Count - 1; I >= 0; I--)
				{
					TPropFixup Old = GlobalFixupList[I] as TPropFixup;
					if (Old != null && Old.FInstance == Fixup.FInstance && Old.FPropInfo == Fixup.FPropInfo)
						GlobalFixupList.Delete(I);
				}
		}

		/// <summary>Resolves the global fixups whose root component has been loaded.</summary>
		public static void GlobalFixupReferences()
		{
			// Checked without the lock as a quick exit; the loop below rechecks under the lock.
			if (GlobalFixupList.Count == 0)
				return;
			// Holds the name space lock so that components are not created, renamed or freed while
			// references are resolved. That lock is the same exclusive lock that writers take.
			GlobalNameSpace.AcquireReaderLock(int.MaxValue);
			try
			{
				TList Finished = new TList();
				lock (GlobalFixupList)
					for (int I = GlobalFixupList.Count - 1; I >= 0; I--)
					{
						TPropFixup Fixup = GlobalFixupList[I] as TPropFixup;
						Component Root = FindGlobalComponent(Fixup.FRootName);
						// Fixups whose root is missing or still loading stay in the list for a
						// later call.
						if (Root == null || (TComponentHelper.get_ComponentState(Root) & TComponentState.csLoading) != 0)
							continue;
						Component Reference = FindNestedComponent(Root, Fixup.FName);
						if (Reference == null)
							continue;
						GlobalFixupList.Delete(I);
						Fixup.ResolveReference(Reference);
						// csFixups is cleared only when no fixup of that instance root is left.
						// Other fixups of the same root may still wait for roots not yet loaded.
						if (Fixup.FInstanceRoot != null && Finished.IndexOf(Fixup.FInstanceRoot) < 0)
							Finished.Add(Fixup.FInstanceRoot);
					}
				for (int I = 0; I < Finished.Count; I++)
				{
					Component InstanceRoot = Finished[I] as Component;
					if (!HasGlobalFixups(InstanceRoot))
						TComponentHelper.set_FComponentState(InstanceRoot, TComponentHelper.get_FComponentState(InstanceRoot) & ~TComponentState.csFixups);
				}
			}
			finally
			{
				GlobalNameSpace.ReleaseReaderLock();
			}
		}

		private static bool HasGlobalFixups(Component InstanceRoot)
		{
			lock (GlobalFixupList)
				for (int I = 0; I < GlobalFixupList.Count; I++)
					if ((GlobalFixupList[I] as TPropFixup).FInstanceRoot == InstanceRoot)
						return true;
			return false;
		}

		/// <summary>Drops the global fixups made while reading Root, or that refer to the root named RootName.</summary>
		public static void RemoveFixupReferences(Component Root, [In] string RootName)
		{
			if (GlobalFixupList == null)
				return;
			lock (GlobalFixupList)
				for (int I = GlobalFixupList.Count - 1; I >= 0; I--)
				{
					TPropFixup Fixup = GlobalFixupList[I] as TPropFixup;
					// A null Root matches every instance root, and an empty RootName matches every
					// root name. With both, the list is cleared.
					if ((Root == null || Fixup.FInstanceRoot == Root) &&
						(string.IsNullOrEmpty(RootName) || string.Compare(Fixup.FRootName, RootName, StringComparison.OrdinalIgnoreCase) == 0))
						GlobalFixupList.Delete(I);
				}
		}

		// -- form resources --

		/// <summary>
		/// Reads the form resources of the class of Instance and of each class between it and RootAncestor,
		/// the most basic first; the resource of class X is the manifest resource "X.nfm" of X's assembly.
		/// Returns false when none of those classes has a resource.
		/// </summary>
		public static bool InitInheritedComponent(Component Instance, [TAliasType(typeof(TClass))] TMetaClass RootAncestor)
		{
			bool Result;
			TList SaveLoaded = GlobalLoaded;
			GlobalNameSpace.AcquireWriterLock(int.MaxValue);
			try
			{
				// Only the outermost call creates GlobalLoaded. It calls Loaded once, after every
				// resource has been read. Nested calls add to the outer list and leave it to the
				// outer call.
				if (SaveLoaded == null)
					GlobalLoaded = new TList();
				try
				{
					Result = InitComponent(Instance, Instance.GetType(), RootAncestor.InstanceType());
					if (SaveLoaded == null)
					{
						for (int I = 0; I < GlobalLoaded.Count; I++)
							(Elrevia.Delphi.System.Unit.GetClassHelper(GlobalLoaded[I] as Component, typeof(TComponentHelper)) as IComponentVirtuals).Loaded();
					}
				}
				catch
				{
					// Fixups made while reading Instance would refer to a component that failed to
					// load.
					RemoveFixupReferences(Instance, "");
					throw;
				}
				finally
				{
					if (SaveLoaded == null)
						GlobalLoaded = null;
				}
			}
			finally
			{
				GlobalNameSpace.ReleaseWriterLock();
			}
			return Result;
		}

		private static bool InitComponent(Component Instance, Type ClassType, Type RootAncestor)
		{
			// RootAncestor itself, Component and object are never read. If a chain reaches none of
			// them, it ends at null.
			if (ClassType == null || ClassType == RootAncestor || ClassType == typeof(Component) || ClassType == typeof(object))
				return false;
			// Recurses into the base class first, so ancestor resources are read before the
			// descendant's and the descendant's values are applied last.
			bool Result = InitComponent(Instance, ClassType.BaseType, RootAncestor);
			// The read comes before "|| Result" so that it always runs; in the other order,
			// short-circuit evaluation would skip it once an ancestor had a resource.
			return InternalReadComponentRes(ClassType, Instance) || Result;
		}

		private static bool InternalReadComponentRes(Type ClassType, Component Instance)
		{
			Stream Resource = ClassType.Assembly.GetManifestResourceStream(ClassType.Name + ".nfm");
			if (Resource == null)
				return false;
			TStream Stream = new TCLRStreamWrapper(Resource);
			try
			{
				Stream.ReadComponent(Instance);
			}
			finally
			{
				Stream.Free();
			}
			return true;
		}

		// -- threads --

		/// <summary>Queues a method of another thread for the main thread and, unless Queued, waits until it ran.</summary>
		internal static void Synchronize(ref TSynchronizeRecord ASyncRec, bool Queued)
		{
			// On the main thread the method runs at once. Queuing it would make the thread wait
			// for itself, since only the main thread may run CheckSynchronize.
			if (Thread.CurrentThread == Elrevia.Delphi.System.Unit.MainThread())
			{
				ASyncRec.FMethod();
				return;
			}
			// The box gives the calling thread and the main thread one shared copy of the record,
			// so the exception the main thread stores in it can be seen here after the wait.
			StrongBox<TSyncProc> SyncProc = new StrongBox<TSyncProc>();
			SyncProc.Value.SyncRec = ASyncRec;
			SyncProc.Value.Queued = Queued;
			if (!Queued)
				SyncProc.Value.Signal = new ManualResetEvent(false);
			lock (SyncList)
			{
				// The event is set under the same lock that CheckSynchronize holds while it resets
				// the event and takes its snapshot. An entry added after the snapshot therefore
				// always leaves the event set.
				SyncList.Add(SyncProc);
				SyncEvent.Set();
			}
			if (WakeMainThread != null)
				WakeMainThread(ASyncRec.FThread);
			if (!Queued)
			{
				SyncProc.Value.Signal.WaitOne();
				SyncProc.Value.Signal.Close();
				// Copies the record back from the box, because the main thread wrote
				// FSynchronizeException into the box and not into ASyncRec.
				ASyncRec = SyncProc.Value.SyncRec;
				if (ASyncRec.FSynchronizeException != null)
					throw (Exception)ASyncRec.FSynchronizeException;
			}
		}

		/// <summary>Runs the methods other threads queued for the main thread; waits up to Timeout ms for one. True when one ran.</summary>
		public static bool CheckSynchronize(int Timeout)
		{
			if (Thread.CurrentThread != Elrevia.Delphi.System.Unit.MainThread())
				throw EThread.CreateFmt(EThread.MetaEThread.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SCheckSynchronizeError"), new object[] { Thread.CurrentThread.ManagedThreadId });
			// A Timeout of zero or less does not wait; only what is already queued runs.
			if (Timeout > 0)
				SyncEvent.WaitOne(Timeout, false);
			StrongBox<TSyncProc>[] Procs;
			lock (SyncList)
			{
				SyncEvent.Reset();
				Procs = new StrongBox<TSyncProc>[SyncList.Count];
				for (int I = 0; I < Procs.Length; I++)
					Procs[I] = SyncList[I] as StrongBox<TSyncProc>;
				SyncList.Clear();
			}
			for (int I = 0; I < Procs.Length; I++)
			{
				StrongBox<TSyncProc> SyncProc = Procs[I];
				try
				{
					SyncProc.Value.SyncRec.FMethod();
				}
				catch (Exception E)
				{
					// A queued method has no thread waiting for it, so its exception goes to the
					// caller on the main thread. First the rest of the snapshot is put back at the
					// front of SyncList in its original order, and the main thread is woken so
					// that a later call runs those methods.
					if (SyncProc.Value.Queued)
					{
						lock (SyncList)
						{
							for (int J = Procs.Length - 1; J > I; J--)
								SyncList.Insert(0, Procs[J]);
							if (Procs.Length - 1 > I)
								SyncEvent.Set();
						}
						if (Procs.Length - 1 > I && WakeMainThread != null)
							WakeMainThread(SyncProc.Value.SyncRec.FThread);
						throw;
					}
					// A waiting thread gets the exception of its own method, raised again in
					// Synchronize; the remaining methods still run.
					SyncProc.Value.SyncRec.FSynchronizeException = E;
				}
				// Signalled after the method ran or failed. Without it the waiting thread would
				// never resume.
				if (!SyncProc.Value.Queued)
					SyncProc.Value.Signal.Set();
			}
			return Procs.Length > 0;
		}
	}

	/// <summary>
	/// The lock of Unit.GlobalNameSpace, with the calls of a reader/writer lock its users make. It is one
	/// re-entrant exclusive lock: readers and writers alike hold it alone, and a thread holding it may take
	/// it again in any of the ways (an "upgrade" inside a writer, a reader inside a writer).
	/// </summary>
	public sealed class TGlobalNameSpace
	{
		private readonly object FLock = new object();

		private void Enter(int Timeout)
		{
			// int.MaxValue is treated as infinite, as the callers in this unit pass it. Any other
			// finite timeout raises when it expires.
			if (Timeout == Timeout_Infinite || Timeout == int.MaxValue)
				Monitor.Enter(FLock);
			else if (!Monitor.TryEnter(FLock, Timeout))
				throw new ApplicationException("Timeout waiting for the global name space lock");
		}

		private const int Timeout_Infinite = -1;

		public void AcquireReaderLock(int MillisecondsTimeout)
		{
			Enter(MillisecondsTimeout);
		}

		public void ReleaseReaderLock()
		{
			Monitor.Exit(FLock);
		}

		public void AcquireWriterLock(int MillisecondsTimeout)
		{
			Enter(MillisecondsTimeout);
		}

		public void ReleaseWriterLock()
		{
			Monitor.Exit(FLock);
		}

		public LockCookie UpgradeToWriterLock(int MillisecondsTimeout)
		{
			Enter(MillisecondsTimeout);
			return new LockCookie();
		}

		public void DowngradeFromWriterLock(ref LockCookie LockCookie)
		{
			Monitor.Exit(FLock);
		}
	}

	/// <summary>Shows an exception (the type of Unit.ApplicationShowException).</summary>
	public delegate void TShowExceptionProc(Exception E);
}
