// Elrevia.Vcl.Variants.EVariantTypeNullCastError
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
namespace Elrevia.Vcl.Variants {
/// <summary>
/// Second subclass of EVariantTypeCastError, next to the overflow error. It is caught by handlers
/// for either ancestor and adds no members beyond constructors and metaclass.
/// </summary>
public class EVariantTypeNullCastError : EVariantTypeCastError {
    /// <summary>
    /// Runs the Unit type's static constructor before first use.
    /// </summary>
    static EVariantTypeNullCastError()
    { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }

    public EVariantTypeNullCastError() : base()
    {
    }

    public EVariantTypeNullCastError(string message) : base(message)
    {
    }

    public EVariantTypeNullCastError(string message, Exception innerException) : base(message, 
        innerException)
    {
    }

    [ComVisible(false)]
    [CLSCompliant(false)]
    public class MetaEVariantTypeNullCastError : EVariantTypeCastError.MetaEVariantTypeCastError {
        public static EVariantTypeNullCastError.MetaEVariantTypeNullCastError EVariantTypeNullCastErrorClass;
        public MetaEVariantTypeNullCastError() : base()
        {
            FInstanceTypeHandle = typeof(EVariantTypeNullCastError).TypeHandle;
            // Accessing the parent's static field forces its static constructor, and
            // EVariantError's, before the link is stored.
            FClassParent = EVariantTypeCastError.MetaEVariantTypeCastError.EVariantTypeCastErrorClass;
        }

        /// <summary>
        /// Overrides return EVariantTypeNullCastError even when called through a
        /// MetaEVariantTypeCastError or MetaEVariantError reference.
        /// </summary>
        public override object CreateInstance()
        { return new EVariantTypeNullCastError(); }

        public override object CreateInstance(string message)
        { return new EVariantTypeNullCastError(message); }

        public override object CreateInstance(string message, Exception innerException)
        {
            return new EVariantTypeNullCastError(message, innerException);
        }

        /// <summary>
        /// Creates the shared metaclass before running EVariantTypeNullCastError's static
        /// constructor.
        /// </summary>
        static MetaEVariantTypeNullCastError()
        {
            EVariantTypeNullCastErrorClass = new EVariantTypeNullCastError.MetaEVariantTypeNullCastError();
            RuntimeHelpers.RunClassConstructor(typeof(EVariantTypeNullCastError).TypeHandle);
        }

    } /* EVariantTypeNullCastError.MetaEVariantTypeNullCastError */
} /* EVariantTypeNullCastError */
} /* Elrevia.Vcl.Variants */
