/*
 * Typed view of an application-activation message. Active reads and writes WParam as a LongBool,
 * and ThreadId is LParam taken as a plain int. The nested metaclass chains to TWMNoParams's
 * metaclass, and its two factories mirror the two constructors.
 */
namespace Elrevia.Vcl.Messages {

using System.Runtime.InteropServices;
using Elrevia.Delphi.System;

public class TWMActivateApp : TWMNoParams {

	// -- PUBLIC INSTANCE PROPERTIES --
	[System.ComponentModel.Browsable(false)]
	public Elrevia.Delphi.System.LongBool Active { get => GetWParamBool(); [param: In]set => SetWParamBool(value); }

	[System.ComponentModel.Browsable(false)]
	public int ThreadId { get => GetLParam(); [param: In]set => SetLParam(value); }



	// -- PRIVATE CLASS METHODS --

	//class constructor
	static TWMActivateApp() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);



	// -- PUBLIC INSTANCE CONSTRUCTORS/DESTRUCTORS --
	public TWMActivateApp() {
	}

	public TWMActivateApp(TMessage Message) : base(Message) {
	}



	// -- PUBLIC INSTANCE METAINFO FOR CLASS TWMACTIVATEAPP --
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.CLSCompliant(false)]
	public class MetaTWMActivateApp : TWMNoParams.MetaTWMNoParams {

		public static TWMActivateApp.MetaTWMActivateApp Instance;

		public MetaTWMActivateApp() {
			FInstanceTypeHandle = typeof(TWMActivateApp).TypeHandle;
			// Reading TWMNoParams.MetaTWMNoParams.Instance runs that singleton's static
			// constructor, so the parent is created before it is linked.
			FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
		}

		//class constructor - lazy loading
		static MetaTWMActivateApp() {
			Instance = new TWMActivateApp.MetaTWMActivateApp();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMActivateApp).TypeHandle);
		}

		/// <summary>
		/// These overrides make both creation paths through this metaclass yield a TWMActivateApp.
		/// </summary>
		public override object __n44d8890f883820620ec58307() => new TWMActivateApp();

		public override object __n44d8890f883820620ec58307(TMessage Message) => new TWMActivateApp(Message);
	}
}
}
