/*
 * Declares resource key constants for runtime messages, each marked TResourceKeyString and holding
 * the unit's namespace, a colon and the constant's own name. The static constructor forces the
 * System unit's static constructor to run and then calls the empty Initialization hook.
 */
#pragma warning disable CS0626
namespace Elrevia.Vcl.SysConst
{
    using System.Runtime.CompilerServices;
    using Elrevia.Delphi;
    using Elrevia.Vcl;

    using Elrevia.Delphi.System;

        public class Unit
        {
            /// <summary>
            /// Each value repeats its constant's name after the namespace prefix, so a new key must
            /// follow the same pattern to stay in step with its name.
            /// </summary>
            [TResourceKeyString] public const string SInvalidBoolean = "Elrevia.Vcl.SysConst:SInvalidBoolean";
            /// <summary>
            /// These are const, so C# copies their values into every assembly that uses them at
            /// compile time; changing a key string requires those assemblies to be rebuilt.
            /// </summary>
            [TResourceKeyString] public const string SDivByZero = "Elrevia.Vcl.SysConst:SDivByZero";
            [TResourceKeyString] public const string SException = "Elrevia.Vcl.SysConst:SException";
            [TResourceKeyString] public const string SExceptTitle = "Elrevia.Vcl.SysConst:SExceptTitle";
            /// <summary>
            /// The variant keys cover invalid operations, invocation, type casts, conversion
            /// overflow and array creation, one constant per message; each numbered variant is a
            /// separate key.
            /// </summary>
            [TResourceKeyString] public const string SVariantInvalidOpOn1 = "Elrevia.Vcl.SysConst:SVariantInvalidOpOn1";
            [TResourceKeyString] public const string SVariantInvalidOpOn2 = "Elrevia.Vcl.SysConst:SVariantInvalidOpOn2";
            [TResourceKeyString] public const string SVariantInvalidOpXOn1 = "Elrevia.Vcl.SysConst:SVariantInvalidOpXOn1";
            [TResourceKeyString] public const string SVariantInvalidOpXOn2 = "Elrevia.Vcl.SysConst:SVariantInvalidOpXOn2";
            [TResourceKeyString] public const string SVariantInvalidInvoke = "Elrevia.Vcl.SysConst:SVariantInvalidInvoke";
            [TResourceKeyString] public const string SVariantInvalidVarType = "Elrevia.Vcl.SysConst:SVariantInvalidVarType";
            [TResourceKeyString] public const string SVariantTypeCastOn = "Elrevia.Vcl.SysConst:SVariantTypeCastOn";
            [TResourceKeyString] public const string SVariantTypeCastTo = "Elrevia.Vcl.SysConst:SVariantTypeCastTo";
            [TResourceKeyString] public const string SVariantArrayCreateErrorIllegalBounds = "Elrevia.Vcl.SysConst:SVariantArrayCreateErrorIllegalBounds";
            [TResourceKeyString] public const string SVariantArrayInvalidDim = "Elrevia.Vcl.SysConst:SVariantArrayInvalidDim";
            [TResourceKeyString] public const string SInvalidVarCast = "Elrevia.Vcl.SysConst:SInvalidVarCast";
            [TResourceKeyString] public const string SInvalidVarOp = "Elrevia.Vcl.SysConst:SInvalidVarOp";
            [TResourceKeyString] public const string SInvalidVarNullOp = "Elrevia.Vcl.SysConst:SInvalidVarNullOp";
            [TResourceKeyString] public const string SVarTypeTooManyCustomTypes = "Elrevia.Vcl.SysConst:SVarTypeTooManyCustomTypes";
            [TResourceKeyString] public const string SVarTypeConvertOverflow1 = "Elrevia.Vcl.SysConst:SVarTypeConvertOverflow1";
            [TResourceKeyString] public const string SVarTypeConvertOverflow2 = "Elrevia.Vcl.SysConst:SVarTypeConvertOverflow2";
            [TResourceKeyString] public const string SVarInvalid = "Elrevia.Vcl.SysConst:SVarInvalid";
            [TResourceKeyString] public const string SVarIsEmpty = "Elrevia.Vcl.SysConst:SVarIsEmpty";
            [TResourceKeyString] public const string SOSError = "Elrevia.Vcl.SysConst:SOSError";
            [TResourceKeyString] public const string SUnkOSError = "Elrevia.Vcl.SysConst:SUnkOSError";
            [TResourceKeyString] public const string SThreadingModel = "Elrevia.Vcl.SysConst:SThreadingModel";
            [TResourceKeyString] public const string SNonstandardException = "Elrevia.Vcl.SysConst:SNonstandardException";
            [TResourceKeyString] public const string SInvalidTypeConversion = "Elrevia.Vcl.SysConst:SInvalidTypeConversion";
            [TResourceKeyString] public const string SInvalidFormat = "Elrevia.Vcl.SysConst:SInvalidFormat";
            [TResourceKeyString] public const string SArgumentMissing = "Elrevia.Vcl.SysConst:SArgumentMissing";

            static Unit()
            {
                // Math and Messages force this constructor from theirs, and it forces only
                // System's, so no cycle arises among these units.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);

                Initialization();
            }

            /// <summary>
            /// Empty hook that the static constructor calls last, after the System unit has been
            /// initialised.
            /// </summary>
            public static void Initialization()
            {
            }
        }
}
#pragma warning restore CS0626
