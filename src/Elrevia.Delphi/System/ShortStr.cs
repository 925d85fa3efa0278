/*
 * Declares a byte-array string value whose text and formatting come from Unit.ShortStrToStr and
 * Unit.ShortStrFormat. It also declares an attribute that records a byte size on a struct;
 * TTypeData.MaxLength reads that size and uses 255 when the attribute is absent. The nested
 * metaclass exposes one shared Instance whose __n44d8890f883820620ec58307 method builds a
 * TShortStringAttribute from a size.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.RTLConsts;

namespace Elrevia.Delphi.System {
  [StructLayout(LayoutKind.Auto)]
  public struct ShortString : IFormattable{
    /// <summary>
    /// The byte[] constructor and both implicit conversions share this array rather than copying
    /// it.
    /// </summary>
    public byte[] Data;
    public ShortString(byte[] Value) { Data = Value; }
 
    public static implicit operator ShortString(byte[] Value)
    {
      ShortString return_value_ ;
      return_value_.Data = Value;
      return return_value_ ;
    }
    public static implicit operator byte[] (ShortString Value) { return Value.Data; }
    public override string ToString() { return Elrevia.Delphi.System.Unit.ShortStrToStr(Data); }
    public string ToString(global::System.String AFormat, IFormatProvider AProvider){ return Elrevia.Delphi.System.Unit.ShortStrFormat(Data, AFormat, AProvider);}
  }

  [AttributeUsage(AttributeTargets.Struct)]
  public class TShortStringAttribute : Attribute {
    /// <summary>
    /// Byte-sized, so a declared size runs from 0 to 255.
    /// </summary>
    private  byte FSize;
    public TShortStringAttribute(byte Size) 
    {
      FSize = Size;
    }
    [Browsable(false)]
    public byte Size
    { get { return FSize; }}

    static TShortStringAttribute()
    {
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }
    
    [ComVisible(false), CLSCompliant(false)]
    public new class MetaTShortStringAttribute : TMetaClass { 
      public static new MetaTShortStringAttribute Instance; 
      public MetaTShortStringAttribute() : base() { FInstanceTypeHandle = typeof(TShortStringAttribute).TypeHandle; }
      static MetaTShortStringAttribute() 
      { 
        Instance=new MetaTShortStringAttribute(); 
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (TShortStringAttribute).TypeHandle); 
      }
      public new virtual object __n44d8890f883820620ec58307(byte Size) { return new TShortStringAttribute(Size); }
    } 
  }
}
