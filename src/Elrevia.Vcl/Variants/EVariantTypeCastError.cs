// Elrevia.Vcl.Variants.EVariantTypeCastError
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
namespace Elrevia.Vcl.Variants {
/// <summary>
/// Direct subclass of EVariantError and parent of EVariantTypeCastOverflowError and
/// EVariantTypeNullCastError, so catching it also catches both.
/// </summary>
public class EVariantTypeCastError : EVariantError {
    /// <summary>
    /// Runs the Unit type's static constructor before first use.
    /// </summary>
    static EVariantTypeCastError()
    { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }

    public EVariantTypeCastError() : base()
    {
    }

    public EVariantTypeCastError(string message) : base(message)
    {
    }

    public EVariantTypeCastError(string message, Exception innerException) : base(message, innerException)
    {
    }

    [CLSCompliant(false)]
    [ComVisible(false)]
    public class MetaEVariantTypeCastError : EVariantError.MetaEVariantError {
        public static EVariantTypeCastError.MetaEVariantTypeCastError EVariantTypeCastErrorClass;
        public MetaEVariantTypeCastError() : base()
        {
            // Records the described type and links to the EVariantError metaclass, whose static
            // constructor runs on this read.
            FInstanceTypeHandle = typeof(EVariantTypeCastError).TypeHandle;
            FClassParent = EVariantError.MetaEVariantError.EVariantErrorClass;
        }

        /// <summary>
        /// Overrides return EVariantTypeCastError when called through a MetaEVariantError
        /// reference.
        /// </summary>
        public override object CreateInstance()
        { return new EVariantTypeCastError(); }

        public override object CreateInstance(string message)
        { return new EVariantTypeCastError(message); }

        public override object CreateInstance(string message, Exception innerException)
        { return new EVariantTypeCastError(message, innerException); }

        /// <summary>
        /// Assigns the shared instance used as FClassParent by the two derived metaclasses, then
        /// runs this type's static constructor.
        /// </summary>
        static MetaEVariantTypeCastError()
        {
            EVariantTypeCastErrorClass = new EVariantTypeCastError.MetaEVariantTypeCastError();
            RuntimeHelpers.RunClassConstructor(typeof(EVariantTypeCastError).TypeHandle);
        }

    } /* EVariantTypeCastError.MetaEVariantTypeCastError */
} /* EVariantTypeCastError */
} /* Elrevia.Vcl.Variants */
