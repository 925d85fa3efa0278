// Elrevia.Vcl.Variants.EVariantInvalidOpError
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
namespace Elrevia.Vcl.Variants {
/// <summary>
/// Middle level of the hierarchy. EVariantInvalidInvokeError and EVariantInvalidNullOpError derive
/// from it, and it derives from EVariantError.
/// </summary>
public class EVariantInvalidOpError : EVariantError {
    /// <summary>
    /// Runs the Unit type's static constructor before first use.
    /// </summary>
    static EVariantInvalidOpError()
    { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }

    public EVariantInvalidOpError() : base()
    {
    }

    public EVariantInvalidOpError(string message) : base(message)
    {
    }

    public EVariantInvalidOpError(string message, Exception innerException) : base(message, innerException)
    {
    }

    [CLSCompliant(false)]
    [ComVisible(false)]
    public class MetaEVariantInvalidOpError : EVariantError.MetaEVariantError {
        public static EVariantInvalidOpError.MetaEVariantInvalidOpError EVariantInvalidOpErrorClass;
        public MetaEVariantInvalidOpError() : base()
        {
            // Records the described type. Reading EVariantErrorClass runs MetaEVariantError's
            // static constructor first, so the parent is assigned.
            FInstanceTypeHandle = typeof(EVariantInvalidOpError).TypeHandle;
            FClassParent = EVariantError.MetaEVariantError.EVariantErrorClass;
        }

        /// <summary>
        /// Overrides return EVariantInvalidOpError for callers that hold a MetaEVariantError
        /// reference.
        /// </summary>
        public override object CreateInstance()
        { return new EVariantInvalidOpError(); }

        public override object CreateInstance(string message)
        { return new EVariantInvalidOpError(message); }

        public override object CreateInstance(string message, Exception innerException)
        { return new EVariantInvalidOpError(message, innerException); }

        /// <summary>
        /// Assigns the shared instance that the two derived metaclasses use as FClassParent, then
        /// runs this type's static constructor.
        /// </summary>
        static MetaEVariantInvalidOpError()
        {
            EVariantInvalidOpErrorClass = new EVariantInvalidOpError.MetaEVariantInvalidOpError();
            RuntimeHelpers.RunClassConstructor(typeof(EVariantInvalidOpError).TypeHandle);
        }

    } /* EVariantInvalidOpError.MetaEVariantInvalidOpError */
} /* EVariantInvalidOpError */
} /* Elrevia.Vcl.Variants */
