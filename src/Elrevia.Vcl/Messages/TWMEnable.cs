/*
 * Typed view of an enable-state message whose only named parameter is WParam, read and written as
 * a LongBool through Enabled. Its singleton metaclass links to TWMNoParams's metaclass as parent
 * and overrides both factories to build a TWMEnable.
 */
namespace Elrevia.Vcl.Messages {

using System.Runtime.InteropServices;
using Elrevia.Delphi.System;

public class TWMEnable : TWMNoParams {

	// -- PUBLIC INSTANCE PROPERTIES --
	[System.ComponentModel.Browsable(false)]
	public Elrevia.Delphi.System.LongBool Enabled { get => GetWParamBool(); [param: In]set => SetWParamBool(value); }



	// -- PRIVATE CLASS METHODS --

	//class constructor
	static TWMEnable() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);



	// -- PUBLIC INSTANCE CONSTRUCTORS/DESTRUCTORS --
	public TWMEnable() {
	}

	public TWMEnable(TMessage Message) : base(Message) {
	}



	// -- PUBLIC INSTANCE METAINFO FOR CLASS TWMENABLE --
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.CLSCompliant(false)]
	public class MetaTWMEnable : TWMNoParams.MetaTWMNoParams {

		public static TWMEnable.MetaTWMEnable Instance;

		public MetaTWMEnable() {
			FInstanceTypeHandle = typeof(TWMEnable).TypeHandle;
			// Reading the parent singleton here runs its static constructor first if it has not
			// yet run.
			FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
		}

		//class constructor - lazy loading
		static MetaTWMEnable() {
			Instance = new TWMEnable.MetaTWMEnable();
			// Runs TWMEnable's static constructor, which in turn runs Unit's, after Instance
			// exists.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMEnable).TypeHandle);
		}

		public override object __n44d8890f883820620ec58307() => new TWMEnable();

		public override object __n44d8890f883820620ec58307(TMessage Message) => new TWMEnable(Message);
	}
}
}
