/*
 * Declares shared contracts for a Delphi-style runtime: a hook that finds a method on a metaclass
 * by name, a text-device factory whose open and close return an int, a two-value line-break style,
 * callback delegate shapes and a 16-bit boolean enum.
 */
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using System.Reflection;
using Microsoft.Win32;
using System;

namespace Elrevia.Delphi.System
{
    public interface IProxySystemSupport
    {
        bool GetMethodAddress([TAliasType(typeof(TClass))] TMetaClass AClass, string AName, out MemberInfo ACode);
    }

    public interface ITextDeviceFactory
    {
        int Open(Text t, ushort Mode);
        int Close(Text t);
    }

    public enum TTextLineBreakStyle : byte 
    {
        tlbsLF = 0,
        tlbsCRLF = 1
    }
    public delegate void TVCLFreeNotify(object AInstance);

    public delegate string TVCLGetClassName(Type AType,
        string ASuggestedName);
    public delegate void TVCLInitLocaleOverride();

    [TSubrange()]
    [TSignedSubrange(-2147483648, 2147483647, typeof(WordBool))]
    public enum WordBool : short
    {
        MinValue = 0,
        MaxValue = -1
    }
    public delegate void _FinalizeHandler();
}
