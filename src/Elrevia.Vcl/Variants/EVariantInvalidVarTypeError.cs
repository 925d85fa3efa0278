// Elrevia.Vcl.Variants.EVariantInvalidVarTypeError
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
namespace Elrevia.Vcl.Variants {
/// <summary>
/// Direct subclass of EVariantError with only constructors and a metaclass. A handler for
/// EVariantError also catches it.
/// </summary>
public class EVariantInvalidVarTypeError : EVariantError {
    /// <summary>
    /// Runs the Unit type's static constructor before first use.
    /// </summary>
    static EVariantInvalidVarTypeError()
    { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }

    public EVariantInvalidVarTypeError() : base()
    {
    }

    public EVariantInvalidVarTypeError(string message) : base(message)
    {
    }

    public EVariantInvalidVarTypeError(string message, Exception innerException) : base(message, 
        innerException)
    {
    }

    [ComVisible(false)]
    [CLSCompliant(false)]
    public class MetaEVariantInvalidVarTypeError : EVariantError.MetaEVariantError {
        public static EVariantInvalidVarTypeError.MetaEVariantInvalidVarTypeError EVariantInvalidVarTypeErrorClass;
        public MetaEVariantInvalidVarTypeError() : base()
        {
            // Records the described type. The read of EVariantErrorClass triggers
            // MetaEVariantError's static constructor, so the stored parent is already assigned.
            FInstanceTypeHandle = typeof(EVariantInvalidVarTypeError).TypeHandle;
            FClassParent = EVariantError.MetaEVariantError.EVariantErrorClass;
        }

        /// <summary>
        /// Overrides let a MetaEVariantError reference create this subclass with the same message
        /// and inner exception arguments.
        /// </summary>
        public override object CreateInstance()
        { return new EVariantInvalidVarTypeError(); }

        public override object CreateInstance(string message)
        { return new EVariantInvalidVarTypeError(message); }

        public override object CreateInstance(string message, Exception innerException)
        {
            return new EVariantInvalidVarTypeError(message, innerException);
        }

        /// <summary>
        /// Creates the shared metaclass before running EVariantInvalidVarTypeError's static
        /// constructor.
        /// </summary>
        static MetaEVariantInvalidVarTypeError()
        {
            EVariantInvalidVarTypeErrorClass = new EVariantInvalidVarTypeError.MetaEVariantInvalidVarTypeError();
            RuntimeHelpers.RunClassConstructor(typeof(EVariantInvalidVarTypeError).TypeHandle);
        }

    } /* EVariantInvalidVarTypeError.MetaEVariantInvalidVarTypeError */
} /* EVariantInvalidVarTypeError */
} /* Elrevia.Vcl.Variants */
