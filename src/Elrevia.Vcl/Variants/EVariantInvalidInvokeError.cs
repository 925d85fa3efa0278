// Elrevia.Vcl.Variants.EVariantInvalidInvokeError
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
namespace Elrevia.Vcl.Variants {
/// <summary>
/// Sits one level below EVariantInvalidOpError, so handlers for EVariantInvalidOpError or
/// EVariantError also catch it. It adds only constructors and a metaclass.
/// </summary>
public class EVariantInvalidInvokeError : EVariantInvalidOpError {
    /// <summary>
    /// Runs the Unit type's static constructor before first use.
    /// </summary>
    static EVariantInvalidInvokeError()
    { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }

    public EVariantInvalidInvokeError() : base()
    {
    }

    public EVariantInvalidInvokeError(string message) : base(message)
    {
    }

    public EVariantInvalidInvokeError(string message, Exception innerException) : base(message, 
        innerException)
    {
    }

    [CLSCompliant(false)]
    [ComVisible(false)]
    public class MetaEVariantInvalidInvokeError : EVariantInvalidOpError.MetaEVariantInvalidOpError {
        public static EVariantInvalidInvokeError.MetaEVariantInvalidInvokeError EVariantInvalidInvokeErrorClass;
        public MetaEVariantInvalidInvokeError() : base()
        {
            FInstanceTypeHandle = typeof(EVariantInvalidInvokeError).TypeHandle;
            // Reading EVariantInvalidOpErrorClass runs MetaEVariantInvalidOpError's static
            // constructor first. That constructor in turn reads the EVariantError metaclass, so
            // the parent chain is built up to the root.
            FClassParent = EVariantInvalidOpError.MetaEVariantInvalidOpError.EVariantInvalidOpErrorClass;
        }

        /// <summary>
        /// Each override returns this type, so callers holding a MetaEVariantInvalidOpError or
        /// MetaEVariantError reference still get the subclass.
        /// </summary>
        public override object CreateInstance()
        { return new EVariantInvalidInvokeError(); }

        public override object CreateInstance(string message)
        { return new EVariantInvalidInvokeError(message); }

        public override object CreateInstance(string message, Exception innerException)
        {
            return new EVariantInvalidInvokeError(message, innerException);
        }

        /// <summary>
        /// Assigns the shared metaclass before running EVariantInvalidInvokeError's static
        /// constructor.
        /// </summary>
        static MetaEVariantInvalidInvokeError()
        {
            EVariantInvalidInvokeErrorClass = new EVariantInvalidInvokeError.MetaEVariantInvalidInvokeError();
            RuntimeHelpers.RunClassConstructor(typeof(EVariantInvalidInvokeError).TypeHandle);
        }

    } /* EVariantInvalidInvokeError.MetaEVariantInvalidInvokeError */
} /* EVariantInvalidInvokeError */
} /* Elrevia.Vcl.Variants */
