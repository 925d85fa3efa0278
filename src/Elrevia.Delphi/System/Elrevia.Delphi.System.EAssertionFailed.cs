/*
 * Defines an exception that holds an assertion's short message, file name and line number in
 * public fields beside the usual message. A nested singleton metaclass has virtual Create
 * overloads that mirror the three constructors, so instances can be built through the class
 * reference.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Delphi.System {
	public class EAssertionFailed : global::System.Exception
	{
		public string ShortMessage;
		public EAssertionFailed() : base() {
		}
		public EAssertionFailed(string message) : base(message) {
		}
		public EAssertionFailed(string message, global::System.Exception innerException) : base(message, innerException) {
		}
		public string Filename;

		public int LineNumber;

		#region methods from Elrevia.Delphi.RTL
		/// <summary>
		/// Forces Unit's static constructor to run before this type is first used, so that
		/// initialization comes before any assertion exception.
		/// </summary>
		static EAssertionFailed() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
		#endregion
		#region nested types
		[ComVisible(false)] [CLSCompliant(false)]
		public class MetaEAssertionFailed : Elrevia.Delphi.System.TMetaClass {
			///<summary> Singleton class instance </summary>
			public static EAssertionFailed.MetaEAssertionFailed Instance = new MetaEAssertionFailed();
			/// <summary>
			/// Runs EAssertionFailed's static constructor, which in turn runs Unit's, when this
			/// metaclass is first touched.
			/// </summary>
			static MetaEAssertionFailed() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EAssertionFailed).TypeHandle); }
			public MetaEAssertionFailed() : base() {
				FInstanceTypeHandle = typeof(EAssertionFailed).TypeHandle;
			}
			public virtual object Create() { return new EAssertionFailed(); }
			public virtual object Create(string message) { return new EAssertionFailed(message); }
			// constructor Create(const message: String; innerException: Exception);
			public virtual object Create(string message, global::System.Exception innerException) { return new EAssertionFailed(message, innerException); }
		}
		#endregion
	}
}
