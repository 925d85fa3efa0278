/*
 * Declares a conversion class whose virtual stream hooks pass buffers straight through to a
 * TStream, plus a record pairing a conversion metaclass with an extension string. Object-style
 * operations such as ClassName and InheritsFrom forward to TObjectHelper, and the static ones take
 * a TConversionMeta in place of an instance. Static constructors force the Unit type's class
 * constructor to run first. TConversionMeta keeps one shared Instance, and its CreateInstance
 * builds a plain TConversion.
 */
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using System;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.ComCtrls {

[StructLayout(LayoutKind.Auto)]
public struct TConversionFormat
{
  /// <summary>
  /// Metaclass of the conversion to use; it stays null in a default-initialized struct because
  /// nothing here assigns it.
  /// </summary>
  public TConversion.TConversionMeta ConversionClass;
  public string Extension;
  static TConversionFormat() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
}

public class TConversion
{
  /// <summary>
  /// Subclasses can override this; the base version returns the count that Stream.Read reports for
  /// up to BufSize bytes read into Buffer.
  /// </summary>
  public virtual int ConvertReadStream(TStream Stream, byte[] Buffer, int BufSize)
  {
    return Stream.Read(ref Buffer, BufSize);
  }
  /// <summary>
  /// The base version hands back the count that Stream.Write reports for the first BufSize bytes of
  /// Buffer.
  /// </summary>
  public virtual int ConvertWriteStream(TStream Stream, byte[] Buffer, int BufSize)
  {
    return Stream.Write(Buffer, BufSize);
  }
  public void Free() { TObjectHelper.Free(this); }
  [return: TAliasType(typeof(TClass))]
  public Elrevia.Delphi.System.TMetaClass ClassType() { return TObjectHelper.ClassType(this); }
  public static string ClassName(TConversionMeta Self) { return TObjectHelper.ClassName(Self); }
  public static bool ClassNameIs(TConversionMeta Self, [In]string Name) { return TObjectHelper.ClassNameIs(Self, Name); }
  [return: TAliasType(typeof(TClass))]
  public static Elrevia.Delphi.System.TMetaClass ClassParent(TConversionMeta Self) { return TObjectHelper.ClassParent(Self); }
  public static System.Type ClassInfo(TConversionMeta Self) { return TObjectHelper.ClassInfo(Self); }
  public static bool InheritsFrom(TConversionMeta Self, Elrevia.Delphi.System.TMetaClass AClass) { return TObjectHelper.InheritsFrom(Self, AClass); }
  public static System.Reflection.MemberInfo MethodAddress(TConversionMeta Self, [In]string AName) { return TObjectHelper.MethodAddress(Self, AName); }
  public static string MethodName(TConversionMeta Self, System.Reflection.MemberInfo ACode) { return TObjectHelper.MethodName(Self, ACode); }
  public object FieldAddress([In]string AName) { return TObjectHelper.FieldAddress(this, AName); }
  public void Dispatch(ref object Message) { TObjectHelper.Dispatch(this, ref Message); }
  static TConversion() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
  [System.Runtime.InteropServices.ComVisible(false)]
  [CLSCompliant(false)]
  public class TConversionMeta : Elrevia.Delphi.System.TMetaClass
  {
    /// <summary>
    /// Ties this metaclass to TConversion's type handle, so it describes that class.
    /// </summary>
    public TConversionMeta() { FInstanceTypeHandle = typeof(TConversion).TypeHandle; }
    public static TConversionMeta Instance;
    
    static TConversionMeta()
    {
      // Instance is assigned before TConversion's class constructor is forced, so it is already
      // non-null when that constructor runs.
      Instance = new TConversionMeta();
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TConversion).TypeHandle);
    }
    public virtual object CreateInstance() { return new TConversion(); }
  }
}

public class TConversionClass : TAliasTypeBase
{
  /// <summary>
  /// Resolves the alias to the metaclass type, not to TConversion itself.
  /// </summary>
  public System.Type GetOriginalType() { return typeof(TConversion.TConversionMeta); }
}

}
