/*
 * Copies managed arrays and structs to and from unmanaged memory through Marshal, and creates
 * hidden utility windows whose messages go to a managed method. AllocateHWnd registers the shared
 * UtilWindowClass on first use and creates a window. If a method is given, it wraps it with
 * MakeObjectInstance, keeps the wrapper in Instances under the window handle and installs it on
 * the window. DeallocateHWnd clears that entry and destroys the window.
 */
using System;
using System.Collections;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.SysConst;
using Elrevia.Vcl;
namespace Elrevia.Vcl.WinUtils {
  public class Unit {
    internal static tagWNDCLASS UtilWindowClass;
    internal static System.Collections.Hashtable Instances;

    /// <summary>
    /// Reads element i from Buffer at byte offset i*n into Data[i+low], overwriting Data in place
    /// and returning it. For Int32 elements n is 4, so element 2 comes from Buffer+8.
    /// </summary>
    public static Array NativeBufToArray(IntPtr Buffer, Array Data) {
      var res = Data;
      var low = Data.GetLowerBound(0);
      var n = Marshal.SizeOf(Data.GetType().GetElementType());
      int i = 0;
      int last = Data.Length-1;

      // An empty array makes last -1, so this guard skips the do-while, which would otherwise run
      // once. Incrementing last lets i run from 0 through Length-1.
      if (last >= i) {
        last++;

        do {
          {
            res.SetValue(Marshal.PtrToStructure((IntPtr)((long)Buffer + i*n), Data.GetType().GetElementType()), i+low);
          }

          i++;
        } while (i != last);
      }

      return res;
    }

    /// <summary>
    /// Allocates n*Length bytes only when Buffer is zero; a caller-supplied buffer must already
    /// hold that many. The caller owns the returned memory.
    /// </summary>
    public static IntPtr ArrayToNativeBuf(Array Data, IntPtr Buffer = default(IntPtr)) {
      IntPtr Result;
      int n;
      object E = null;
      var low = Data.GetLowerBound(0);
      n = Marshal.SizeOf(Data.GetType().GetElementType());

      if (Buffer == IntPtr.Zero) {
        Result = Marshal.AllocHGlobal(n*Data.Length);
      } else  {
        Result = Buffer;
      }

      try {
        int i = 0;
        int last = Data.Length-1;

        if (last >= i) {
          last++;

          do {
            {
              Marshal.StructureToPtr(Data.GetValue(i+low), (IntPtr)((long)Result + i*n), false);
            }

            i++;
          } while (i != last);
        }
      } catch (System.Exception _exception) {
        // Records the wrapped object rather than the RuntimeWrappedException. Only memory
        // allocated here is freed before rethrowing, so a caller's buffer is never released.
        E = _exception is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)_exception).WrappedException : _exception;
        Elrevia.Delphi.System.Unit.SetLastException(E);

        if (Buffer == IntPtr.Zero) {
          Marshal.FreeHGlobal(Result);
        }

        throw;
      }

      return Result;
    }

    /// <summary>
    /// Returns a delegate to the WndProc of a new TObjectInstance bound to Method.
    /// </summary>
    public static TFNWndProc MakeObjectInstance(TWndMethod Method) {
      var res = new Elrevia.Vcl.WinUtils.TObjectInstance(Method);
      return new TFNWndProc(res.WndProc);
    }

    public static void FreeObjectInstance(TFNWndProc ObjectInstance) {
    }

    [return: Elrevia.Vcl.Windows.HWND]
    public static uint AllocateHWnd(TWndMethod Method) {
      uint Result;
      TFNWndProc ObjAddr;
      UtilWindowClass.hInstance = HInstance();
      TWndClassInfo temp;

      // Registers the class only when GetClassInfo returns zero, so later calls reuse the
      // registration.
      if ((uint)(int)Elrevia.Vcl.Windows.Unit.GetClassInfo(HInstance(), UtilWindowClass.lpszClassName, out temp) == (uint)0UL) {
        Elrevia.Vcl.Windows.Unit.RegisterClass(ref UtilWindowClass);
      }

      // Creates a window with zero position and size, no parent and no menu, under the utility
      // class.
      Result = Elrevia.Vcl.Windows.Unit.CreateWindowEx(128, UtilWindowClass.lpszClassName, "", 2147483648u, 0, 0, 0, 0, 0U, 0U, HInstance(), System.IntPtr.Zero);

      // Without a method, the window keeps the class procedure DefWindowProc.
      if (Method != default(TWndMethod)) {
        ObjAddr = Elrevia.Vcl.WinUtils.Unit.MakeObjectInstance(Method);

        if (Instances == default(System.Collections.Hashtable)) {
          Instances = new System.Collections.Hashtable();
        }

        // Storing the delegate keyed by handle keeps a managed reference to it while the window
        // exists.
        Instances[Result] = ObjAddr;
        Elrevia.Vcl.Windows.Unit.SetWindowLong(Result, -4, ObjAddr);
      }

      return Result;
    }

    public static void DeallocateHWnd([Elrevia.Vcl.Windows.HWND] uint Wnd) {
      // Drops the stored delegate before the window is destroyed.
      if (Instances != default(System.Collections.Hashtable)) Instances[Wnd] = null;
      Elrevia.Vcl.Windows.Unit.DestroyWindow(Wnd);
    }

    /// <summary>
    /// Packs X into the low 16 bits and Y into the high 16 bits: X=5, Y=3 gives 5 | 196608 =
    /// 196613.
    /// </summary>
    public static int PointToLParam(TPoint P) => (P.X & 65535) | ((P.Y) << 16);

    public static int GetCmdShow() {
      int Result = 10;
      _STARTUPINFO StartupInfo;
      Elrevia.Vcl.Windows.Unit.GetStartupInfo(out StartupInfo);
      // Uses wShowWindow only when bit 1 of dwFlags is set; otherwise the default 10 stands.
      if ((StartupInfo.dwFlags & 1) > 0) Result = StartupInfo.wShowWindow;
      return Result;
    }

    /// <summary>
    /// Copies only the first SizeOf(AType) bytes, so Bytes must be at least that long or
    /// Marshal.Copy throws. The temporary block is freed even on failure.
    /// </summary>
    public static object BytesToStructure([In] byte[] Bytes, Type AType) {
      int SizeofStruct = Marshal.SizeOf(AType);
      IntPtr Ptr = Marshal.AllocHGlobal(SizeofStruct);

      try  {
        Marshal.Copy(Bytes, 0, Ptr, SizeofStruct);
        return Marshal.PtrToStructure(Ptr, AType);
      } finally  {
        Marshal.FreeHGlobal(Ptr);
      }
    }

    /// <summary>
    /// The result length equals the marshaled size of the struct's runtime type, not its managed
    /// size.
    /// </summary>
    public static byte[] StructureToBytes([In] object Struct) {
      byte[] Result = default(byte[]);
      IntPtr Ptr = Marshal.AllocHGlobal(Marshal.SizeOf(Struct.GetType()));

      try {
        Marshal.StructureToPtr(Struct, Ptr, false);
        var Size = Marshal.SizeOf(Struct.GetType());
        Result = new byte[Size < 0 ? 0 : Size];
        Marshal.Copy(Ptr, Result, 0, Result.Length);
      } finally  {
        Marshal.FreeHGlobal(Ptr);
      }

      return Result;
    }

    [return: Elrevia.Vcl.Windows.HINST]
    public static int HInstance() => (Marshal.GetHINSTANCE(Assembly.GetCallingAssembly().GetModules()[0])).ToInt32();

    [return: Elrevia.Vcl.Windows.HINST]
    public static int MainInstance() {
      // Returns zero when running as a library, otherwise the entry assembly's module handle.
      if (!Elrevia.Delphi.System.Unit.IsLibrary()) return (Marshal.GetHINSTANCE(Assembly.GetEntryAssembly().GetModules()[0])).ToInt32(); else return 0;
    }
   
    /// <summary>
    /// Fills the utility class record and then forces the static constructors of the units this
    /// code calls before InitializeUnit runs.
    /// </summary>
    static Unit() {
      UtilWindowClass.style = 0;
      UtilWindowClass.lpfnWndProc = new Elrevia.Vcl.Windows.TFNWndProc(Elrevia.Vcl.Windows.Unit.DefWindowProc);
      UtilWindowClass.cbClsExtra = 0;
      UtilWindowClass.cbWndExtra = 0;
      UtilWindowClass.hInstance = 0;
      UtilWindowClass.hIcon = 0;
      UtilWindowClass.hCursor = 0;
      UtilWindowClass.hbrBackground = 0;
      UtilWindowClass.lpszMenuName = "";
      UtilWindowClass.lpszClassName = "TPUtilWindow";
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysConst.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Types.Unit).TypeHandle);
      InitializeUnit();
    }

    public static void InitializeUnit() {
    }
  }
}
