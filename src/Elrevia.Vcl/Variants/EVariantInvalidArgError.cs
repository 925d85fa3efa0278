// Elrevia.Vcl.Variants.EVariantInvalidArgError
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
namespace Elrevia.Vcl.Variants {
/// <summary>
/// Direct subclass of EVariantError that adds only constructors and a metaclass. Callers can catch
/// it on its own, while a handler for EVariantError still receives it.
/// </summary>
public class EVariantInvalidArgError : EVariantError {
    /// <summary>
    /// Forces the Unit type's static constructor to run before this type is first used.
    /// </summary>
    static EVariantInvalidArgError()
    { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }

    public EVariantInvalidArgError() : base()
    {
    }

    public EVariantInvalidArgError(string message) : base(message)
    {
    }

    public EVariantInvalidArgError(string message, Exception innerException) : base(message, innerException)
    {
    }

    [CLSCompliant(false)]
    [ComVisible(false)]
    public class MetaEVariantInvalidArgError : EVariantError.MetaEVariantError {
        public static EVariantInvalidArgError.MetaEVariantInvalidArgError EVariantInvalidArgErrorClass;
        public MetaEVariantInvalidArgError() : base()
        {
            // Records the described type. Reading EVariantErrorClass runs MetaEVariantError's
            // static constructor first, so the parent field is already assigned at that point.
            FInstanceTypeHandle = typeof(EVariantInvalidArgError).TypeHandle;
            FClassParent = EVariantError.MetaEVariantError.EVariantErrorClass;
        }

        /// <summary>
        /// Because these are overrides, a reference typed as MetaEVariantError still creates this
        /// subclass.
        /// </summary>
        public override object CreateInstance()
        { return new EVariantInvalidArgError(); }

        public override object CreateInstance(string message)
        { return new EVariantInvalidArgError(message); }

        public override object CreateInstance(string message, Exception innerException)
        {
            return new EVariantInvalidArgError(message, innerException);
        }

        /// <summary>
        /// Creates the shared metaclass, then runs this exception type's static constructor.
        /// </summary>
        static MetaEVariantInvalidArgError()
        {
            EVariantInvalidArgErrorClass = new EVariantInvalidArgError.MetaEVariantInvalidArgError();
            RuntimeHelpers.RunClassConstructor(typeof(EVariantInvalidArgError).TypeHandle);
        }

    } /* EVariantInvalidArgError.MetaEVariantInvalidArgError */
} /* EVariantInvalidArgError */
} /* Elrevia.Vcl.Variants */
