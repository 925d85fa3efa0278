using System;
using System.Runtime.InteropServices;
using System.Security;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Types;

namespace Elrevia.Vcl.Windows
{
  public partial class Unit
  {
    [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [SuppressUnmanagedCodeSecurity]
    public static extern IntPtr LocalAlloc(uint uFlags, int uBytes);

    [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    [SuppressUnmanagedCodeSecurity]
    public static extern IntPtr LocalFree(IntPtr hMem);

    /// <summary>
    /// A copy of S, zero-terminated in the charset StringToHGlobalAuto writes (the one the "Auto"
    /// P/Invokes marshal), in LocalAlloc memory: a pointer that fits the 32-bit LParam of a
    /// TMessage. IntPtr.Zero for a null S. The caller frees it with LocalFree.
    /// </summary>
    public static IntPtr LocalStringAuto(string S)
    {
      if (S == null)
        return IntPtr.Zero;
      IntPtr Temp = Marshal.StringToHGlobalAuto(S);
      try
      {
        int Size = 0;
        if (Marshal.SystemDefaultCharSize == 1)
          while (Marshal.ReadByte(Temp, Size) != 0)
            Size++;
        else
          while (Marshal.ReadInt16(Temp, Size) != 0)
            Size += 2;
        Size += Marshal.SystemDefaultCharSize;
        IntPtr Result = LocalAlloc(0, Size);
        if (Result == IntPtr.Zero)
          throw new OutOfMemoryException();
        byte[] Bytes = new byte[Size];
        Marshal.Copy(Temp, Bytes, 0, Size);
        Marshal.Copy(Bytes, 0, Result, Size);
        return Result;
      }
      finally
      {
        Marshal.FreeHGlobal(Temp);
      }
    }

    // SendMessage with a pointer-sized lParam: for buffers managed code allocates and hands over.
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = false)]
    public static extern int SendMessage([HWND] uint hWnd, uint Msg, int wParam, IntPtr lParam);

    // InvalidateRect with the erase flag as a bool (BOOL).
    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool InvalidateRect([HWND] uint hWnd, [In] ref TRect lpRect, bool bErase);

    [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = false)]
    public static extern LongBool InvalidateRect([HWND] uint hWnd, IntPtr lpRect, bool bErase);
  }
}
