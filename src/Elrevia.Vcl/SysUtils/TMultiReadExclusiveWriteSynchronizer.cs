// Elrevia.Vcl.SysUtils.TMultiReadExclusiveWriteSynchronizer
using System;
using System.ComponentModel;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Threading;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.SysUtils;
namespace Elrevia.Vcl.SysUtils {
/// <summary>
/// Provides the IReadWriteSync operations on top of one System.Threading.ReaderWriterLock. Any
/// number of threads may hold read access together, while write access shuts out every other reader
/// and writer.
/// </summary>
public class TMultiReadExclusiveWriteSynchronizer : IReadWriteSync {
    /// <summary>
    /// Created in the constructor and used by every Begin/End pair and by RevisionLevel. Nothing
    /// here replaces it, so all callers of one instance share a single lock.
    /// </summary>
    internal ReaderWriterLock FReaderWriterLock;
    /// <summary>
    /// WriterSeqNum grows each time any thread acquires the writer lock. Two readings that differ
    /// therefore show that a write began between them.
    /// </summary>
    internal int GetRevisionLevel()
    { return FReaderWriterLock.WriterSeqNum; }

    public TMultiReadExclusiveWriteSynchronizer() : base()
    { FReaderWriterLock = new ReaderWriterLock(); }

    /// <summary>
    /// Waits with no timeout. ReaderWriterLock counts reader locks per thread, so each BeginRead
    /// needs a matching EndRead on the same thread.
    /// </summary>
    public void BeginRead()
    {
        FReaderWriterLock.AcquireReaderLock(
            System.Threading.Timeout.Infinite);
    }

    public void EndRead()
    { FReaderWriterLock.ReleaseReaderLock(); }

    /// <summary>
    /// With an infinite timeout, AcquireWriterLock either returns holding the lock or throws, so
    /// the returned IsWriterLockHeld is true whenever the method returns normally. If the same
    /// thread already holds a reader lock, this call blocks on that thread's own reader lock.
    /// </summary>
    public bool BeginWrite()
    {
        bool _result_ = default;
        FReaderWriterLock.AcquireWriterLock(
            System.Threading.Timeout.Infinite);
        _result_ = FReaderWriterLock.IsWriterLockHeld;
        return _result_;
    }

    /// <summary>
    /// Writer acquisitions nest, so EndWrite must run once for each successful BeginWrite before
    /// any other thread can enter.
    /// </summary>
    public void EndWrite()
    { FReaderWriterLock.ReleaseWriterLock(); }

    [Browsable(false)]
    public int RevisionLevel {
        get => GetRevisionLevel();
    }

    /// <summary>
    /// Runtime class object for the synchronizer: CreateInstance builds a fresh instance, and the
    /// static field holds the one shared metaclass.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class MetaTMultiReadExclusiveWriteSynchronizer : Elrevia.Delphi.System.TMetaClass {
        public static TMultiReadExclusiveWriteSynchronizer.MetaTMultiReadExclusiveWriteSynchronizer SynchronizerClass;
        public MetaTMultiReadExclusiveWriteSynchronizer() : base()
        { FInstanceTypeHandle = typeof(TMultiReadExclusiveWriteSynchronizer).TypeHandle; }

        public virtual object CreateInstance()
        { return new TMultiReadExclusiveWriteSynchronizer(); }

        /// <summary>
        /// Builds the shared metaclass first, then forces the synchronizer's own static constructor
        /// to run, which in turn runs the Unit type's static constructor.
        /// </summary>
        static MetaTMultiReadExclusiveWriteSynchronizer()
        {
            SynchronizerClass = new TMultiReadExclusiveWriteSynchronizer.MetaTMultiReadExclusiveWriteSynchronizer();
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                typeof(TMultiReadExclusiveWriteSynchronizer).TypeHandle);
        }

    } /* TMultiReadExclusiveWriteSynchronizer.MetaTMultiReadExclusiveWriteSynchronizer */
/// <summary>
/// These members forward to TObjectHelper. The static ones take the metaclass as Self in place of
/// an instance.
/// </summary>
public void Free()
{ TObjectHelper.Free(this); }

[return: TAliasType(typeof(TClass))]
public Elrevia.Delphi.System.TMetaClass ClassType()
{ return TObjectHelper.ClassType(this); }

public static string ClassName(TMultiReadExclusiveWriteSynchronizer.MetaTMultiReadExclusiveWriteSynchronizer Self)
{ return TObjectHelper.ClassName(Self); }

public static bool ClassNameIs(TMultiReadExclusiveWriteSynchronizer.MetaTMultiReadExclusiveWriteSynchronizer Self, [In] string Name)
{ return TObjectHelper.ClassNameIs(Self, Name); }

[return: TAliasType(typeof(TClass))]
public static Elrevia.Delphi.System.TMetaClass ClassParent(TMultiReadExclusiveWriteSynchronizer.MetaTMultiReadExclusiveWriteSynchronizer Self)
{ return TObjectHelper.ClassParent(Self); }

public static Type ClassInfo(TMultiReadExclusiveWriteSynchronizer.MetaTMultiReadExclusiveWriteSynchronizer Self)
{ return TObjectHelper.ClassInfo(Self); }

public static bool InheritsFrom(TMultiReadExclusiveWriteSynchronizer.MetaTMultiReadExclusiveWriteSynchronizer Self, Elrevia.Delphi.System.TMetaClass AClass)
{ return TObjectHelper.InheritsFrom(Self, AClass); }

public static System.Reflection.MemberInfo MethodAddress(TMultiReadExclusiveWriteSynchronizer.MetaTMultiReadExclusiveWriteSynchronizer Self, [In] string AName)
{ return TObjectHelper.MethodAddress(Self, AName); }

public static string MethodName(TMultiReadExclusiveWriteSynchronizer.MetaTMultiReadExclusiveWriteSynchronizer Self, System.Reflection.MemberInfo ACode)
{ return TObjectHelper.MethodName(Self, ACode); }

public object FieldAddress([In] string AName)
{ return TObjectHelper.FieldAddress(this, AName); }

public void Dispatch(ref object Message)
{ TObjectHelper.Dispatch(this, ref Message); }

/// <summary>
/// Makes the Unit type's static constructor run before this class is first used.
/// </summary>
static TMultiReadExclusiveWriteSynchronizer()
{ System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }

} /* Elrevia.Vcl.SysUtils.TMultiReadExclusiveWriteSynchronizer */
} /* Elrevia.Vcl.SysUtils */
