/*
 * Wraps a TStream as a COM UCOMIStream. Read, Write, Seek, SetSize, CopyTo and Stat forward to the
 * wrapped stream and write their counts or positions through caller-supplied unmanaged pointers
 * when those are non-null. Each of their catch handlers stores the caught exception, unwrapped
 * from RuntimeWrappedException, in RTS.Unit.FExceptObject and then calls ThrowExceptionForHR with
 * an HRESULT. Commit does nothing, while Revert, LockRegion, UnlockRegion and Clone always raise.
 * The ownership given at construction, or set later, decides whether Dispose frees the stream.
 */
using RTS = Elrevia.Delphi.System;
using System;

namespace Elrevia.Vcl.Classes {
  public class TStreamAdapter : System.Runtime.InteropServices.UCOMIStream, IDisposable {
    [System.ComponentModel.BrowsableAttribute(false)]
    public TStream Stream {
      get { return FStream; }
    }

    [System.ComponentModel.BrowsableAttribute(false)]
    public TStreamOwnership StreamOwnership {
      get { return FOwnership; }
      // This can be changed after construction, since only the value at Dispose time decides
      // whether the stream is freed.
      set { FOwnership = value; }
    }

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [CLSCompliant(false)]
    public new class MetaTStreamAdapter : RTS.TMetaClass {
      public new static MetaTStreamAdapter Instance;  // VMT for TStreamAdapter 

      public MetaTStreamAdapter() { FInstanceTypeHandle = typeof(TStreamAdapter).TypeHandle; }

      /// <summary>
      /// This creates the singleton Instance and then forces TStreamAdapter's static constructor to
      /// run before the metaclass is used.
      /// </summary>
      static MetaTStreamAdapter() {
        Instance = new TStreamAdapter.MetaTStreamAdapter();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TStreamAdapter).TypeHandle);
      }

      /// <summary>
      /// The factory builds an adapter over Stream; Ownership defaults to soReference, which leaves
      /// the stream alive on Dispose.
      /// </summary>
      public virtual Object __n44d8890f883820620ec58307(TStream Stream, [System.Runtime.InteropServices.DefaultParameterValue(TStreamOwnership.soReference)]
TStreamOwnership Ownership) { return new TStreamAdapter(Stream, Ownership); }
    }
    internal TStream FStream;
    internal TStreamOwnership FOwnership;
    /// <summary>
    /// Dispose sets this once, so a second call does nothing and an owned stream is not freed
    /// twice.
    /// </summary>
    protected internal bool Disposed_;

    public TStreamAdapter(TStream Stream, [System.Runtime.InteropServices.DefaultParameterValue(TStreamOwnership.soReference)]
TStreamOwnership Ownership) {
      FStream = Stream;
      FOwnership = Ownership;
    }
    /// <summary>
    /// Only soOwned frees and clears the stream; with soReference the caller keeps it and FStream
    /// stays set.
    /// </summary>
    public virtual void Dispose() {
      if (!Disposed_) {
        if (FOwnership == TStreamOwnership.soOwned) {
          FStream?.Free();
          FStream = null;
        }
        Disposed_ = true;
      }
    }
    public virtual void Read(byte[] pv, int cb, IntPtr pcbRead) {
      try {
        if (pv == null) {
          System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(unchecked((int)0x80030009));
          RTS.Unit.FExceptObject = null;
          return;
        }
        // The count the stream reports, not cb, goes back through pcbRead, so a short read near
        // the end gives a smaller number.
        int CountRead = FStream.Read(ref pv, cb);
        if (pcbRead != IntPtr.Zero) System.Runtime.InteropServices.Marshal.WriteInt32(pcbRead, CountRead);
      } catch (Exception E) {
        // Objects that are not Exceptions arrive wrapped; unwrapping keeps the original object in
        // FExceptObject.
        Object E_ = ((E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E);
        RTS.Unit.FExceptObject = E_;
        System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(1);
        RTS.Unit.FExceptObject = null;
      };
    }
    public virtual void Write(byte[] pv, int cb, IntPtr pcbWritten) {
      try {
        // A null buffer raises here but is caught below, so the caller gets the handler's code
        // rather than this one.
        if (pv == null) {
          System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(unchecked((int)0x80030009));
          RTS.Unit.FExceptObject = null;
          return;
        }
        int CountWritten = FStream.Write(pv, cb);
        if (pcbWritten != IntPtr.Zero) System.Runtime.InteropServices.Marshal.WriteInt32(pcbWritten, CountWritten);
      } catch (Exception E) {
        Object E_ = ((E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E);
        RTS.Unit.FExceptObject = E_;
        System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(unchecked((int)0x80030103));
        RTS.Unit.FExceptObject = null;
      };
    }
    public virtual void Seek(long dlibMove, int dwOrigin, IntPtr libNewPosition) {
      try {
        // Only origins from soBeginning through soEnd pass; anything else raises, and the catch
        // below replaces that code with its own.
        if ((dwOrigin < ((int)TSeekOrigin.soBeginning)) || (dwOrigin > ((int)TSeekOrigin.soEnd))) {
          System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(unchecked((int)0x80030001));
          RTS.Unit.FExceptObject = null;
          return;
        }
        long NewPos = FStream.Seek(dlibMove, (TSeekOrigin)((byte)dwOrigin));
        if (libNewPosition != IntPtr.Zero) System.Runtime.InteropServices.Marshal.WriteInt64(libNewPosition, NewPos);
      } catch (Exception E) {
        Object E_ = ((E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E);
        RTS.Unit.FExceptObject = E_;
        System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(unchecked((int)0x80030009));
        RTS.Unit.FExceptObject = null;
      };
    }
    public virtual void SetSize(long libNewSize) {
      try {
        // The size is set and then read back, so a stream that clamps or ignores the new size
        // fails the check, and the handler rethrows with its own code.
        FStream.Size = libNewSize;
        if (libNewSize != FStream.Size) System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(unchecked((int)0x80004005));
      } catch (Exception E) {
        Object E_ = ((E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E);
        RTS.Unit.FExceptObject = E_;
        System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(unchecked((int)0x8000FFFF));
        RTS.Unit.FExceptObject = null;
      };
    }
    public virtual void CopyTo(System.Runtime.InteropServices.UCOMIStream stm, long cb, IntPtr cbRead, IntPtr cbWritten) {
      long i1 = 0;
      long i2 = 0L;
      long HowMuch = 0L;
      long v = 0L;
      int res = 0;
      byte[] Buffer = null;
      try {
        // The buffer holds cb bytes up to a 1 MiB cap. With cb = 3,000,000 and full reads, it has
        // 1,048,576 bytes and takes passes of 1,048,576, 1,048,576 and 902,848. A zero or negative
        // cb gives an empty buffer, skips the loop and reports 0 read and 0 written.
        int MaxBufSize = (cb > 1048576L) ? 1048576 : (int)cb;
        Buffer = new byte[(MaxBufSize >= 0) ? MaxBufSize : 0];
        // Eight unmanaged bytes receive the target's written count on each pass, and the finally
        // frees them on every exit path.
        IntPtr P = System.Runtime.InteropServices.Marshal.AllocHGlobal(8);
        try {
          for (
; cb > 0; ) {
            // Each outer pass covers at most int.MaxValue bytes so the int-sized Iter arithmetic
            // cannot overflow.
            int Iter = (cb > 0x7FFFFFFF) ? 0x7FFFFFFF : (int)cb;
            if (Iter > 0) {
              do {
                int ToRead = (Iter > MaxBufSize) ? MaxBufSize : Iter;
                i1 = FStream.Read(ref Buffer, ToRead);
                // When the source runs out, the copy ends early without error, and the finally
                // still reports the bytes moved so far.
                if (i1 == 0) {
                  RTS.Unit.FExceptObject = null;
                  return;
                }
                HowMuch = HowMuch + i1;
                // The slot is cleared first so that a target which never writes its count leaves 0
                // and fails the comparison below.
                System.Runtime.InteropServices.Marshal.WriteInt64(P, 0);
                stm.Write(Buffer, (int)i1, P);
                v = System.Runtime.InteropServices.Marshal.ReadInt64(P);
                i2 = i2 + v;
                if (v != i1) {
                  // res is recorded before raising so the catch handler reports this code instead
                  // of its generic one.
                  res = unchecked((int)0x80004005);
                  System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(unchecked((int)0x80004005));
                }
                Iter = Iter - (int)i1;
                cb = cb - i1;
              } while (!(Iter <= 0));
            }
          }
        } finally {
          System.Runtime.InteropServices.Marshal.FreeHGlobal(P);
          // The totals are written in the finally, so callers see partial counts even when a pass
          // fails.
          if (cbWritten != IntPtr.Zero) System.Runtime.InteropServices.Marshal.WriteInt64(cbWritten, i2);
          if (cbRead != IntPtr.Zero) System.Runtime.InteropServices.Marshal.WriteInt64(cbRead, HowMuch);
        }
      } catch (Exception E) {
        Object E_ = ((E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E);
        RTS.Unit.FExceptObject = E_;
        System.Runtime.InteropServices.Marshal.ThrowExceptionForHR((res != 0) ? res : unchecked((int)0x8000FFFF));
        RTS.Unit.FExceptObject = null;
      };
    }
    /// <summary>
    /// Write already forwards straight to FStream, so there is nothing to commit.
    /// </summary>
    public virtual void Commit(int grfCommitFlags) {}
    public virtual void Revert() {
      System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(unchecked((int)0x80030102));
    }
    /// <summary>
    /// LockRegion and UnlockRegion both always raise the same failure code.
    /// </summary>
    public virtual void LockRegion(long libOffset, long cb, int dwLockType) {
      System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(unchecked((int)0x80030001));
    }
    public virtual void UnlockRegion(long libOffset, long cb, int dwLockType) {
      System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(unchecked((int)0x80030001));
    }
    public virtual void Stat(out System.Runtime.InteropServices.STATSTG statstg, int grfStatFlag) {
      // The struct is assigned before the try so the out parameter holds a value even if reading
      // Size throws.
      statstg = new System.Runtime.InteropServices.STATSTG();
      try {
        statstg.type = 2;
        // Only the size comes from the stream, and all three timestamps are zero.
        statstg.cbSize = FStream.Size;
        statstg.mtime.dwLowDateTime = 0;
        statstg.mtime.dwHighDateTime = 0;
        statstg.ctime.dwLowDateTime = 0;
        statstg.ctime.dwHighDateTime = 0;
        statstg.atime.dwLowDateTime = 0;
        statstg.atime.dwHighDateTime = 0;
        statstg.grfLocksSupported = 1;
      } catch (Exception E) {
        Object E_ = ((E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E);
        RTS.Unit.FExceptObject = E_;
        System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(unchecked((int)0x8000FFFF));
        RTS.Unit.FExceptObject = null;
      };
    }
    /// <summary>
    /// stm is set to null first to satisfy the out parameter, and then the call always raises.
    /// </summary>
    public virtual void Clone(out System.Runtime.InteropServices.UCOMIStream stm) {
      stm = null;
      System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(unchecked((int)0x80004001));
    }
    /// <summary>
    /// This forces Elrevia.Vcl.Classes.Unit's static constructor to run before TStreamAdapter is
    /// used.
    /// </summary>
    static TStreamAdapter() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
    }

    /// <summary>
    /// The object-model methods from here on delegate to RTS.TObjectHelper, passing this instance
    /// or the metaclass Self.
    /// </summary>
    public void Free() { RTS.TObjectHelper.Free(this); }
    [return: RTS.TAliasType(typeof(RTS.TMetaClass))]
    public RTS.TMetaClass ClassType() { return RTS.TObjectHelper.ClassType(this); }
    public static String ClassName(MetaTStreamAdapter Self) { return RTS.TObjectHelper.ClassName(Self); }
    public static bool ClassNameIs(MetaTStreamAdapter Self, [System.Runtime.InteropServices.In] String Name) { return RTS.TObjectHelper.ClassNameIs(Self, Name); }
    [return: RTS.TAliasType(typeof(RTS.TMetaClass))]
    public static RTS.TMetaClass ClassParent(MetaTStreamAdapter Self) { return RTS.TObjectHelper.ClassParent(Self); }
    public static Type ClassInfo(MetaTStreamAdapter Self) { return RTS.TObjectHelper.ClassInfo(Self); }
    public static bool InheritsFrom(MetaTStreamAdapter Self, RTS.TMetaClass AClass) { return RTS.TObjectHelper.InheritsFrom(Self, AClass); }
    public static System.Reflection.MemberInfo MethodAddress(MetaTStreamAdapter Self, [System.Runtime.InteropServices.In] String AName) { return RTS.TObjectHelper.MethodAddress(Self, AName); }
    public static String MethodName(MetaTStreamAdapter Self, System.Reflection.MemberInfo ACode) { return RTS.TObjectHelper.MethodName(Self, ACode); }
    public Object FieldAddress([System.Runtime.InteropServices.In] String AName) { return RTS.TObjectHelper.FieldAddress(this, AName); }
    public void Dispatch(ref Object Message) { RTS.TObjectHelper.Dispatch(this, ref Message); }
  }
}
