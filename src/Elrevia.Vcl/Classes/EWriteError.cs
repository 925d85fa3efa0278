/*
 * Declares the write-failure counterpart of the read error, with the same metaclass pattern. The
 * nested singleton stores EWriteError's type handle and the base metaclass as its parent. Its
 * static constructor builds that singleton and then runs EWriteError's class constructor, which
 * first forces Unit's class constructor.
 */
namespace Elrevia.Vcl.Classes {
    public class EWriteError : EFilerError {
        static EWriteError() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        public EWriteError() {
        }
        public EWriteError(string message) : base(message) {
        }
        public EWriteError(string message, System.Exception innerException) : base(message, innerException) {
        }
        [System.CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        public class EWriteErrorMeta : EFilerError.MetaEFilerError {
            /// <summary>
            /// Assigned only by the static constructor below, so callers reading it get the single
            /// shared metaclass.
            /// </summary>
            public static EWriteError.EWriteErrorMeta Instance;
            public EWriteErrorMeta() {
                FInstanceTypeHandle = typeof(EWriteError).TypeHandle;
                FClassParent = EFilerError.MetaEFilerError.Instance;
            }
            static EWriteErrorMeta() {
                EWriteError.EWriteErrorMeta.Instance = new EWriteErrorMeta();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EWriteError).TypeHandle);
            }
            /// <summary>
            /// Each overload calls the matching EWriteError constructor and returns the result
            /// typed as object.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307() => new EWriteError();
            public virtual object __n44d8890f883820620ec58307(string message) => new EWriteError(message);
            public virtual object __n44d8890f883820620ec58307(string message, System.Exception innerException) => new EWriteError(message, innerException);
        }
    }
}
