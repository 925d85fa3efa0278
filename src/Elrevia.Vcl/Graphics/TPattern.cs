/*
 * Node of the singly linked pattern cache kept by TPatternManager. Each node pairs a background
 * and a foreground color reference with the bitmap built for them, and Next points to the node
 * that was the list head when this one was added. The remaining members forward to TObjectHelper;
 * the static ones take the MetaTPattern singleton as Self.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using System.Runtime.CompilerServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Types;
namespace Elrevia.Vcl.Graphics
{
  internal class TPattern
  {
    /// <summary>
    /// Next node in the cache, or null at the end of the list.
    /// </summary>
    public TPattern Next;
    public TBitmap Bitmap;
    /// <summary>
    /// Both color references are matched exactly by AllocPattern when it looks for an existing
    /// bitmap.
    /// </summary>
    public uint BkColorRef;
    public uint FgColorRef;
    public void Free()
    {
      TObjectHelper.Free(this);
    }
    [return: TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
    public Elrevia.Delphi.System.TMetaClass ClassType()
    {
      return TObjectHelper.ClassType(this);
    }
    public static string ClassName(TPattern.MetaTPattern Self)
    {
      return TObjectHelper.ClassName(Self);
    }
    public static bool ClassNameIs(TPattern.MetaTPattern Self, [In] string Name)
    {
      return TObjectHelper.ClassNameIs(Self, Name);
    }
    [return: TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
    public static Elrevia.Delphi.System.TMetaClass ClassParent(TPattern.MetaTPattern Self)
    {
      return TObjectHelper.ClassParent(Self);
    }
    public static System.Type ClassInfo(TPattern.MetaTPattern Self)
    {
      return TObjectHelper.ClassInfo(Self);
    }
    public static bool InheritsFrom(TPattern.MetaTPattern Self, Elrevia.Delphi.System.TMetaClass AClass)
    {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }
    public static System.Reflection.MemberInfo MethodAddress(TPattern.MetaTPattern Self, [In] string AName)
    {
      return TObjectHelper.MethodAddress(Self, AName);
    }
    public static string MethodName(TPattern.MetaTPattern Self, System.Reflection.MemberInfo ACode)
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
    /// Runs the static constructor of Unit before TPattern is used.
    /// </summary>
    static TPattern()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }
    public TPattern()
    {
    }
    /// <summary>
    /// Metaclass object for TPattern, with no parent set. Its static constructor fills Instance and
    /// runs TPattern's static constructor.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    internal protected class MetaTPattern : Elrevia.Delphi.System.TMetaClass
    {
      public static TPattern.MetaTPattern Instance;
      public MetaTPattern()
      {
        FInstanceTypeHandle = typeof(TPattern).TypeHandle;
      }
      static MetaTPattern()
      {
        Instance = new TPattern.MetaTPattern();
        RuntimeHelpers.RunClassConstructor(typeof(TPattern).TypeHandle);
      }
      public virtual object __n44d8890f883820620ec58307()
      {
        return new TPattern();
      }
    }
  }
}
