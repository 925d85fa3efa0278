/*
 * Wraps a byte array as a Delphi-style ansi string value and sends decoding, length,
 * concatenation, character writes and comparisons to helpers on Elrevia.Delphi.System.Unit.
 * Conversions to and from string, char, AnsiChar and byte[] are implicit, so the struct mixes
 * freely with .NET strings. Every comparison operator reduces to the sign of one AnsiStrCmp call
 * on the two arrays. The IConvertible members first decode the bytes to text and then parse that
 * text with System.Convert.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.RTLConsts;

namespace Elrevia.Delphi.System {
  [StructLayout(LayoutKind.Auto)]
  public struct AnsiString : IFormattable, IComparable, IConvertible {
    /// <summary>
    /// Backing bytes. The byte[] constructor and the byte[] conversions hand over this same array,
    /// not a copy.
    /// </summary>
    public byte[] Data;
    public AnsiString(byte[] AData) 
    {
      Data = AData;
    }

    public override string ToString() { return Elrevia.Delphi.System.Unit.StringOf(Data); }
    /// <summary>
    /// The index is 1-based: At = 1 reads Data[0]. Writes pass Data by ref, so AnsiStrSetChar can
    /// put a new array in its place.
    /// </summary>
    [Browsable(false), IndexerName("Chars")]
    public AnsiChar this[int At]
    {
      get { return (AnsiChar) Data[At-1]; }
      set { Elrevia.Delphi.System.Unit.AnsiStrSetChar(ref Data, At, value); }
    }
    public int Length() { return Elrevia.Delphi.System.Unit.AnsiStrLength(Data);}
    /// <summary>
    /// Both operands arrive as copies of the struct, and the result gets its own Data from
    /// AnsiStrCat.
    /// </summary>
    public static AnsiString operator +([In()] AnsiString Left, [In()] AnsiString Right)
    {
      AnsiString return_value_ ;
      return_value_.Data = Elrevia.Delphi.System.Unit.AnsiStrCat(Left.Data, Right.Data);
      return return_value_ ;
    }
    /// <summary>
    /// Each comparison operator casts both sides to byte[] through the implicit operator below and
    /// tests the sign of AnsiStrCmp, so ==, &lt; and the rest all follow one ordering.
    /// </summary>
    public static bool operator ==([In()] AnsiString Left, [In()] AnsiString Right) { return Elrevia.Delphi.System.Unit.AnsiStrCmp((byte[])Left, (byte[])Right)==0; }
    public static bool operator !=([In()] AnsiString Left, [In()] AnsiString Right) { return Elrevia.Delphi.System.Unit.AnsiStrCmp((byte[])Left, (byte[])Right)!=0; }
    public static bool operator <([In()] AnsiString Left, [In()] AnsiString Right) { return Elrevia.Delphi.System.Unit.AnsiStrCmp((byte[])Left, (byte[])Right)<0; }
    public static bool operator <=([In()] AnsiString Left, [In()] AnsiString Right) { return Elrevia.Delphi.System.Unit.AnsiStrCmp((byte[])Left, (byte[])Right)<=0; }
    public static bool operator >([In()] AnsiString Left, [In()] AnsiString Right) { return Elrevia.Delphi.System.Unit.AnsiStrCmp((byte[])Left, (byte[])Right)>0; }
    public static bool operator >=([In()] AnsiString Left, [In()] AnsiString Right) { return Elrevia.Delphi.System.Unit.AnsiStrCmp((byte[])Left, (byte[])Right)>=0; }
    public static implicit operator AnsiString(string Value)
    {
      AnsiString return_value_ ;
      return_value_.Data = Elrevia.Delphi.System.Unit.BytesOf(Value);
      return return_value_ ;
    }
    public static implicit operator AnsiString(char Value)
    {
      AnsiString return_value_ ;
      return_value_.Data = Elrevia.Delphi.System.Unit.AnsiStrFromWChar(Value);
      return return_value_ ;
    }
    public static implicit operator AnsiString(AnsiChar Value)
    {
      AnsiString return_value_ ;
      return_value_.Data = Elrevia.Delphi.System.Unit.AnsiStrFromChar(Value);
      return return_value_ ;
    }
    /// <summary>
    /// Wraps the caller's array itself, so later writes to that array show through the AnsiString.
    /// </summary>
    public static implicit operator AnsiString(byte[] Value)
    {
      AnsiString return_value_ ;
      return_value_.Data = Value;
      return return_value_ ;
    }
    public static implicit operator string(AnsiString Value) { return Elrevia.Delphi.System.Unit.StringOf(Value.Data);}
    public static implicit operator byte[](AnsiString Value) { return Value.Data;}
    /// <summary>
    /// Decodes the bytes first. If AFormat is given, it is used as a composite format with the text
    /// as argument 0, so AFormat "[{0}]" turns abc into [abc]. A null AFormat returns the plain
    /// text.
    /// </summary>
    public string ToString(global::System.String AFormat, IFormatProvider AProvider)
    {
      string aString=this.ToString();
      if (AFormat != null)
        aString = string.Format(AProvider, AFormat, new object[] { aString });
      return aString;
    }
    /// <summary>
    /// Orders against another AnsiString by AnsiStrCmp. Any other argument goes to InvalidCastError
    /// with the SInvalidCastString resource, and 0 is returned if that call comes back.
    /// </summary>
    public int CompareTo(object AValue)
    {
      if (AValue is AnsiString)
        return Elrevia.Delphi.System.Unit.AnsiStrCmp(Data, ((AnsiString)AValue).Data);
      else
        {
        Elrevia.Delphi.System.Unit.InvalidCastError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Delphi.System.Unit), "Elrevia.Delphi.System:SInvalidCastString"));
        return 0;
        }
    }
    public TypeCode GetTypeCode() {return TypeCode.Object;}
    /// <summary>
    /// Each To* member parses the decoded text with the one-argument Convert overload. AProvider
    /// only reaches ToString(IFormatProvider), which returns the text unchanged. ToType alone
    /// passes AProvider on to ChangeType.
    /// </summary>
    public short ToInt16(IFormatProvider AProvider) { return Convert.ToInt16(ToString(AProvider)); }
    public int ToInt32(IFormatProvider AProvider) { return Convert.ToInt32(ToString(AProvider)); }
    public Single ToSingle(IFormatProvider AProvider) { return Convert.ToSingle(ToString(AProvider)); }
    public double ToDouble(IFormatProvider AProvider) { return Convert.ToDouble(ToString(AProvider)); }
    public DateTime ToDateTime(IFormatProvider AProvider) { return Convert.ToDateTime(ToString(AProvider)); }
    public bool ToBoolean(IFormatProvider AProvider) { return Convert.ToBoolean(ToString(AProvider)); }
    public decimal ToDecimal(IFormatProvider AProvider) { return Convert.ToDecimal(ToString(AProvider)); }
    public SByte ToSByte(IFormatProvider AProvider) { return Convert.ToSByte(ToString(AProvider));}
    public Byte ToByte(IFormatProvider AProvider) { return Convert.ToByte(ToString(AProvider)); }
    public UInt16 ToUInt16(IFormatProvider AProvider) { return Convert.ToUInt16(ToString(AProvider)); }
    public UInt32 ToUInt32(IFormatProvider AProvider) { return Convert.ToUInt32(ToString(AProvider)); }
    public Int64 ToInt64(IFormatProvider AProvider) { return Convert.ToInt64(ToString(AProvider)); }
    public UInt64 ToUInt64(IFormatProvider AProvider) { return Convert.ToUInt64(ToString(AProvider)); }
    public string ToString(IFormatProvider AProvider) { return ToString().ToString(AProvider); }
    public char ToChar(IFormatProvider AProvider) { return Convert.ToChar(ToString(AProvider)); }
    public object ToType(Type AType, IFormatProvider AProvider) { return global::System.Convert.ChangeType(ToString(AProvider), AType, AProvider); }

    /// <summary>
    /// Forces Unit's class constructor to run before this struct is first used.
    /// </summary>
    static AnsiString()
    {
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
    }
  }
}
