// Elrevia.Vcl.Variants.EVariantInvalidNullOpError
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
namespace Elrevia.Vcl.Variants {
/// <summary>
/// Second subclass of EVariantInvalidOpError, alongside the invoke error. It is caught by handlers
/// for either ancestor and adds no members of its own beyond constructors and metaclass.
/// </summary>
public class EVariantInvalidNullOpError : EVariantInvalidOpError {
    /// <summary>
    /// Runs the Unit type's static constructor before first use.
    /// </summary>
    static EVariantInvalidNullOpError()
    { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }

    public EVariantInvalidNullOpError() : base()
    {
    }

    public EVariantInvalidNullOpError(string message) : base(message)
    {
    }

    public EVariantInvalidNullOpError(string message, Exception innerException) : base(message, 
        innerException)
    {
    }

    [CLSCompliant(false)]
    [ComVisible(false)]
    public class MetaEVariantInvalidNullOpError : EVariantInvalidOpError.MetaEVariantInvalidOpError {
        public static EVariantInvalidNullOpError.MetaEVariantInvalidNullOpError EVariantInvalidNullOpErrorClass;
        public MetaEVariantInvalidNullOpError() : base()
        {
            FInstanceTypeHandle = typeof(EVariantInvalidNullOpError).TypeHandle;
            // Accessing the parent's static field forces its initialization, and through it
            // EVariantError's, before the link is stored.
            FClassParent = EVariantInvalidOpError.MetaEVariantInvalidOpError.EVariantInvalidOpErrorClass;
        }

        /// <summary>
        /// Overrides keep creation through any ancestor metaclass reference returning
        /// EVariantInvalidNullOpError.
        /// </summary>
        public override object CreateInstance()
        { return new EVariantInvalidNullOpError(); }

        public override object CreateInstance(string message)
        { return new EVariantInvalidNullOpError(message); }

        public override object CreateInstance(string message, Exception innerException)
        {
            return new EVariantInvalidNullOpError(message, innerException);
        }

        /// <summary>
        /// Stores the shared metaclass, then triggers EVariantInvalidNullOpError's static
        /// constructor.
        /// </summary>
        static MetaEVariantInvalidNullOpError()
        {
            EVariantInvalidNullOpErrorClass = new EVariantInvalidNullOpError.MetaEVariantInvalidNullOpError();
            RuntimeHelpers.RunClassConstructor(typeof(EVariantInvalidNullOpError).TypeHandle);
        }

    } /* EVariantInvalidNullOpError.MetaEVariantInvalidNullOpError */
} /* EVariantInvalidNullOpError */
} /* Elrevia.Vcl.Variants */
