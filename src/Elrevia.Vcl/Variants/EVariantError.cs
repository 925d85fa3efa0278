// Elrevia.Vcl.Variants.EVariantError
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;
namespace Elrevia.Vcl.Variants {
/// <summary>
/// Base of the variant exception types here. Each subclass repeats its three constructors and adds
/// a nested metaclass that derives from MetaEVariantError.
/// </summary>
public class EVariantError : Exception {
    /// <summary>
    /// Forces the Unit type's static constructor to run before the exception type is first used.
    /// </summary>
    static EVariantError()
    { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }

    public EVariantError() : base()
    {
    }

    public EVariantError(string message) : base(message)
    {
    }

    public EVariantError(string message, Exception innerException) : base(message, innerException)
    {
    }

    /// <summary>
    /// The Self metaclass chooses which exception type ExceptionHelper builds from Msg and Args.
    /// The built exception is returned to the caller.
    /// </summary>
    public static Exception CreateFmt(EVariantError.MetaEVariantError Self, [In] string Msg, 
        [In] params object[] Args)
    { return ExceptionHelper.CreateFmt(Self, Msg, Args); }

    /// <summary>
    /// Same pattern as CreateFmt, but it carries a help context number instead of format arguments.
    /// </summary>
    public static Exception CreateHelp(EVariantError.MetaEVariantError Self, [In] string Msg, int
        AHelpContext)
    { return ExceptionHelper.CreateHelp(Self, Msg, AHelpContext); }

    public static Exception CreateFmtHelp(EVariantError.MetaEVariantError Self, [In] string Msg, 
        [In] object[] Args, int AHelpContext)
    { return ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext); }

    public int HResult()
    { return ExceptionHelper.HResult(this); }

    /// <summary>
    /// Metaclass for EVariantError. Derived metaclasses override the three CreateInstance
    /// overloads, so code that holds only a metaclass reference still creates the matching
    /// exception type.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class MetaEVariantError : Elrevia.Delphi.System.TMetaClass {
        /// <summary>
        /// Shared instance assigned by the static constructor. Derived metaclass constructors read
        /// it to set their FClassParent.
        /// </summary>
        public static EVariantError.MetaEVariantError EVariantErrorClass;
        /// <summary>
        /// Records only the instance type. No FClassParent is assigned at this level.
        /// </summary>
        public MetaEVariantError() : base()
        { FInstanceTypeHandle = typeof(EVariantError).TypeHandle; }

        /// <summary>
        /// Virtual so each derived metaclass can return its own exception type. The message
        /// overloads pass through to the matching EVariantError constructors.
        /// </summary>
        public virtual object CreateInstance()
        { return new EVariantError(); }

        public virtual object CreateInstance(string message)
        { return new EVariantError(message); }

        public virtual object CreateInstance(string message, Exception innerException)
        { return new EVariantError(message, innerException); }

        /// <summary>
        /// Creates the shared metaclass first, then runs EVariantError's static constructor so the
        /// Unit initialization happens as well.
        /// </summary>
        static MetaEVariantError()
        {
            EVariantErrorClass = new EVariantError.MetaEVariantError();
            RuntimeHelpers.RunClassConstructor(typeof(EVariantError).TypeHandle);
        }

    } /* EVariantError.MetaEVariantError */
/// <summary>
/// Instance and static members from here on forward to TObjectHelper. The static forms take the
/// metaclass as Self.
/// </summary>
public void Free()
{ TObjectHelper.Free(this); }

[return: TAliasType(typeof(TClass))]
public Elrevia.Delphi.System.TMetaClass ClassType()
{ return TObjectHelper.ClassType(this); }

public static string ClassName(EVariantError.MetaEVariantError Self)
{ return TObjectHelper.ClassName(Self); }

public static bool ClassNameIs(EVariantError.MetaEVariantError Self, [In] string Name)
{ return TObjectHelper.ClassNameIs(Self, Name); }

[return: TAliasType(typeof(TClass))]
public static Elrevia.Delphi.System.TMetaClass ClassParent(EVariantError.MetaEVariantError Self)
{ return TObjectHelper.ClassParent(Self); }

public static Type ClassInfo(EVariantError.MetaEVariantError Self)
{ return TObjectHelper.ClassInfo(Self); }

public static bool InheritsFrom(EVariantError.MetaEVariantError Self, Elrevia.Delphi.System.TMetaClass AClass)
{ return TObjectHelper.InheritsFrom(Self, AClass); }

public static MemberInfo MethodAddress(EVariantError.MetaEVariantError Self, [In] string AName)
{ return TObjectHelper.MethodAddress(Self, AName); }

public static string MethodName(EVariantError.MetaEVariantError Self, MemberInfo ACode)
{ return TObjectHelper.MethodName(Self, ACode); }

public object FieldAddress([In] string AName)
{ return TObjectHelper.FieldAddress(this, AName); }

public void Dispatch(ref object Message)
{ TObjectHelper.Dispatch(this, ref Message); }

} /* EVariantError */
} /* Elrevia.Vcl.Variants */
