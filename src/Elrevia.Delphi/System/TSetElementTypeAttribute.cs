/*
 * Attribute, allowed on structs only, that records which Type a set type's elements belong to and
 * exposes it read-only through ElementType. Its static constructor forces Unit's class constructor
 * first. The nested metaclass holds one shared Instance, set in its static constructor, whose
 * __n44d8890f883820620ec58307 method builds a new attribute from a given element type.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.RTLConsts;
using Elrevia.Vcl.TypInfo;

namespace Elrevia.Delphi.System 
{
  [AttributeUsage(AttributeTargets.Struct)]
  public class TSetElementTypeAttribute : Attribute {
    private  Type FElementType;
    public TSetElementTypeAttribute(Type AElementType) 
    {
      FElementType = AElementType;
    }
    [Browsable(false)]
    public Type ElementType
    { get { return FElementType; }}

    static TSetElementTypeAttribute()
    {
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }
    
    [ComVisible(false), CLSCompliant(false)]
    public new class MetaTSetElementTypeAttribute : TMetaClass { 
      public static new MetaTSetElementTypeAttribute Instance; 
      public MetaTSetElementTypeAttribute() : base() { FInstanceTypeHandle = typeof(TSetElementTypeAttribute).TypeHandle; }
      static MetaTSetElementTypeAttribute() 
      { 
        Instance=new MetaTSetElementTypeAttribute(); 
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (TSetElementTypeAttribute).TypeHandle); 
      }
      public new virtual object __n44d8890f883820620ec58307(Type AElementType) { return new TSetElementTypeAttribute(AElementType); }
    } 
  }
}
