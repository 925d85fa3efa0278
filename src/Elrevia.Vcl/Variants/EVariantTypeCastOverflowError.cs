// Elrevia.Vcl.Variants.EVariantTypeCastOverflowError
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
namespace Elrevia.Vcl.Variants {
/// <summary>
/// Subclass of EVariantTypeCastError, so handlers for EVariantTypeCastError or EVariantError catch
/// it too. It adds only constructors and a metaclass.
/// </summary>
public class EVariantTypeCastOverflowError : EVariantTypeCastError {
    /// <summary>
    /// Runs the Unit type's static constructor before first use.
    /// </summary>
    static EVariantTypeCastOverflowError()
    { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }

    public EVariantTypeCastOverflowError() : base()
    {
    }

    public EVariantTypeCastOverflowError(string message) : base(message)
    {
    }

    public EVariantTypeCastOverflowError(string message, Exception innerException) : base(message,
        innerException)
    {
    }

    [ComVisible(false)]
    [CLSCompliant(false)]
    public class MetaEVariantTypeCastOverflowError : EVariantTypeCastError.MetaEVariantTypeCastError {
        public static EVariantTypeCastOverflowError.MetaEVariantTypeCastOverflowError EVariantTypeCastOverflowErrorClass;
        public MetaEVariantTypeCastOverflowError() : base()
        {
            FInstanceTypeHandle = typeof(EVariantTypeCastOverflowError).TypeHandle;
            // Reading EVariantTypeCastErrorClass initializes that metaclass first, and through it
            // the EVariantError metaclass, so the chain reaches the root.
            FClassParent = EVariantTypeCastError.MetaEVariantTypeCastError.EVariantTypeCastErrorClass;
        }

        /// <summary>
        /// Overrides keep creation through any ancestor metaclass returning
        /// EVariantTypeCastOverflowError.
        /// </summary>
        public override object CreateInstance()
        { return new EVariantTypeCastOverflowError(); }

        public override object CreateInstance(string message)
        { return new EVariantTypeCastOverflowError(message); }

        public override object CreateInstance(string message, Exception innerException)
        {
            return new EVariantTypeCastOverflowError(message, innerException);
        }

        /// <summary>
        /// Stores the shared metaclass, then runs EVariantTypeCastOverflowError's static
        /// constructor.
        /// </summary>
        static MetaEVariantTypeCastOverflowError()
        {
            EVariantTypeCastOverflowErrorClass = new EVariantTypeCastOverflowError.MetaEVariantTypeCastOverflowError();
            RuntimeHelpers.RunClassConstructor(typeof(EVariantTypeCastOverflowError).TypeHandle);
        }

    } /* EVariantTypeCastOverflowError.MetaEVariantTypeCastOverflowError */
} /* EVariantTypeCastOverflowError */
} /* Elrevia.Vcl.Variants */
