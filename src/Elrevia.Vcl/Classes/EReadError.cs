/*
 * Declares the read-failure filer exception, plus a nested metaclass object that records its type
 * handle and parent metaclass and builds instances through overloads mirroring each constructor.
 * The metaclass static constructor creates the singleton, then forces the exception's class
 * constructor, which forces Unit's.
 */
namespace Elrevia.Vcl.Classes {
    public class EReadError : EFilerError {
        static EReadError() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        public EReadError() {
        }
        public EReadError(string message) : base(message) {
        }
        public EReadError(string message, System.Exception innerException) : base(message, innerException) {
        }
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public class EReadErrorMeta : EFilerError.MetaEFilerError {
            /// <summary>
            /// Assigned only by the static constructor, so it is set before any static member of
            /// this metaclass is first used.
            /// </summary>
            public static EReadError.EReadErrorMeta Instance;
            public EReadErrorMeta() {
                FInstanceTypeHandle = typeof(EReadError).TypeHandle;
                // Links to the base metaclass singleton to form the parent chain.
                FClassParent = EFilerError.MetaEFilerError.Instance;
            }
            static EReadErrorMeta() {
                EReadError.EReadErrorMeta.Instance = new EReadErrorMeta();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EReadError).TypeHandle);
            }
            /// <summary>
            /// Factory overloads, one per EReadError constructor, each returning the new exception
            /// typed as object.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307() => new EReadError();
            public virtual object __n44d8890f883820620ec58307(string message) => new EReadError(message);
            public virtual object __n44d8890f883820620ec58307(string message, System.Exception innerException) => new EReadError(message, innerException);
        }
    }
}
