/*
 * Typed view of an end-of-session message in which EndSession exposes WParam as a LongBool and no
 * other parameter is named. The nested metaclass singleton links to TWMNoParams's metaclass and
 * overrides both factories to create TWMEndSession objects.
 */
namespace Elrevia.Vcl.Messages {

using System.Runtime.InteropServices;
using Elrevia.Delphi.System;

public class TWMEndSession : TWMNoParams {

	// -- PUBLIC INSTANCE PROPERTIES --
	[System.ComponentModel.Browsable(false)]
	public Elrevia.Delphi.System.LongBool EndSession { get => GetWParamBool(); [param: In]set => SetWParamBool(value); }



	// -- PRIVATE CLASS METHODS --

	//class constructor
	static TWMEndSession() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);



	// -- PUBLIC INSTANCE CONSTRUCTORS/DESTRUCTORS --
	public TWMEndSession() {
	}

	public TWMEndSession(TMessage Message) : base(Message) {
	}



	// -- PUBLIC INSTANCE METAINFO FOR CLASS TWMENDSESSION --
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.CLSCompliant(false)]
	public class MetaTWMEndSession : TWMNoParams.MetaTWMNoParams {

		public static TWMEndSession.MetaTWMEndSession Instance;

		public MetaTWMEndSession() {
			FInstanceTypeHandle = typeof(TWMEndSession).TypeHandle;
			FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
		}

		//class constructor - lazy loading
		static MetaTWMEndSession() {
			Instance = new TWMEndSession.MetaTWMEndSession();
			// Instance is assigned first, and only then is TWMEndSession's static constructor
			// forced, so Unit is initialized before the metaclass is used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMEndSession).TypeHandle);
		}

		public override object __n44d8890f883820620ec58307() => new TWMEndSession();

		/// <summary>
		/// Lets code that holds only the metaclass wrap a TMessage as a TWMEndSession.
		/// </summary>
		public override object __n44d8890f883820620ec58307(TMessage Message) => new TWMEndSession(Message);
	}
}
}
