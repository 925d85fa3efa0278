/*
 * Caches two-color checkerboard bitmaps keyed by background and foreground color, so the same pair
 * is drawn only once. AllocPattern walks the linked list of TPattern nodes while holding this
 * object's monitor. If no node matches, it draws the bitmap with CreateBitmap and pushes a new
 * node onto the front. The TObjectHelper forwarding members mirror those of TPattern.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Elrevia.Delphi.System;
using System.Runtime.CompilerServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Types;
namespace Elrevia.Vcl.Graphics
{
  internal class TPatternManager
  {
    /// <summary>
    /// Head of the cache, newest node first, or null while empty; AllocPattern reads and changes it
    /// only between Lock and Unlock.
    /// </summary>
    internal TPattern List;
    /// <summary>
    /// Fills an 8 by 8 bitmap with BkColor, then paints FgColor where the column and row have the
    /// same parity. For example, (0,0), (1,1) and (2,0) take the foreground color, while (1,0)
    /// keeps the background. The bitmap is made dormant before it is returned, and it is freed if
    /// any step throws.
    /// </summary>
    internal TBitmap CreateBitmap(TColor BkColor, TColor FgColor)
    {
      int I;
      int J;

      TBitmap Result;

      TCanvas TempCanvas;

      Result = new TBitmap();
      try
      {
        Result.Width = 8;
        Result.Height = 8;
        TempCanvas = Result.Canvas;
        TempCanvas.Brush.Style = TBrushStyle.bsSolid;
        TempCanvas.Brush.Color = BkColor;
        TempCanvas.FillRect(Types.Unit.Rect(0, 0, Result.Width, Result.Height));
        for (J = 0; J <= 8; J++)
        {
          for (I = 0; I <= 8; I++)
          {
            if (J % 2 == I % 2)
            {
              TempCanvas[I, J] = FgColor;
            }
          }
        }
        Result.Dormant();
      }
      catch (Exception E)
      {
        Elrevia.Delphi.System.Unit.FExceptObject = E is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
        Result.Free();
        throw;
      }
      return Result;
    }
    /// <summary>
    /// Returns the cached node for the exact color pair, creating it on the first request. The node
    /// stays in the list, so callers share its bitmap.
    /// </summary>
    public TPattern AllocPattern(uint BkColor, uint FgColor)
    {
      TPattern Result;

      Lock();
      try
      {
        Result = List;
        // A linear search that stops at the first node whose two color references both equal the
        // arguments.
        while (Result != null && (Result.BkColorRef != BkColor || Result.FgColorRef != FgColor))
        {
          Result = Result.Next;
        }
        if (Result == null)
        {
          Result = new TPattern();
          Result.Next = List;
          // List is updated only after the bitmap is built, so a throwing CreateBitmap leaves the
          // cache unchanged; finally still releases the monitor.
          Result.Bitmap = CreateBitmap((TColor)BkColor, (TColor)FgColor);
          Result.BkColorRef = BkColor;
          Result.FgColorRef = FgColor;
          List = Result;
        }
      }
      finally
      {
        Unlock();
      }
      return Result;
    }
    /// <summary>
    /// Enters this object's monitor, which the same thread may enter again; each call must be
    /// paired with Unlock on that thread.
    /// </summary>
    public void Lock()
    {
      Monitor.Enter((object)this);
    }
    public void Unlock()
    {
      Monitor.Exit((object)this);
    }
    public void Free()
    {
      TObjectHelper.Free(this);
    }
    [return: TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
    public Elrevia.Delphi.System.TMetaClass ClassType()
    {
      return TObjectHelper.ClassType(this);
    }
    public static string ClassName(TPatternManager.MetaTPatternManager Self)
    {
      return TObjectHelper.ClassName(Self);
    }
    public static bool ClassNameIs(TPatternManager.MetaTPatternManager Self, [In] string Name)
    {
      return TObjectHelper.ClassNameIs(Self, Name);
    }
    [return: TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
    public static Elrevia.Delphi.System.TMetaClass ClassParent(TPatternManager.MetaTPatternManager Self)
    {
      return TObjectHelper.ClassParent(Self);
    }
    public static System.Type ClassInfo(TPatternManager.MetaTPatternManager Self)
    {
      return TObjectHelper.ClassInfo(Self);
    }
    public static bool InheritsFrom(TPatternManager.MetaTPatternManager Self, Elrevia.Delphi.System.TMetaClass AClass)
    {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }
    public static System.Reflection.MemberInfo MethodAddress(TPatternManager.MetaTPatternManager Self, [In] string AName)
    {
      return TObjectHelper.MethodAddress(Self, AName);
    }
    public static string MethodName(TPatternManager.MetaTPatternManager Self, System.Reflection.MemberInfo ACode)
    {
      return TObjectHelper.MethodName(Self, ACode);
    }
    public object FieldAddress([In] string AName)
    {
      return TObjectHelper.FieldAddress(this, AName);
    }
    public void Dispatch(ref object Message)
    {
      TObjectHelper.Dispatch(this, ref Message);
    }
    /// <summary>
    /// Runs the static constructor of Unit before TPatternManager is used.
    /// </summary>
    static TPatternManager()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }
    public TPatternManager()
    {
    }
    /// <summary>
    /// Metaclass object for TPatternManager. Its static constructor fills Instance and runs
    /// TPatternManager's static constructor.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    internal protected class MetaTPatternManager : Elrevia.Delphi.System.TMetaClass
    {
      public static TPatternManager.MetaTPatternManager Instance;
      public MetaTPatternManager()
      {
        FInstanceTypeHandle = typeof(TPatternManager).TypeHandle;
      }
      static MetaTPatternManager()
      {
        Instance = new TPatternManager.MetaTPatternManager();
        RuntimeHelpers.RunClassConstructor(typeof(TPatternManager).TypeHandle);
      }
      public virtual object __n44d8890f883820620ec58307()
      {
        return new TPatternManager();
      }
    }
  }
}
