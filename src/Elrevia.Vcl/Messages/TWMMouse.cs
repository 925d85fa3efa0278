/*
 * Mouse message view that adds Keys, the whole WParam as an int, to the position accessors
 * inherited from TWMPosition; its metaclass chains to TWMPosition's metaclass.
 */
namespace Elrevia.Vcl.Messages {

using System.Runtime.InteropServices;

public class TWMMouse : TWMPosition {

	// -- PUBLIC INSTANCE PROPERTIES --
	[System.ComponentModel.Browsable(false)]
	public int Keys { get => GetWParam(); [param: In]set => SetWParam(value); }



	// -- PRIVATE CLASS METHODS --

	//class constructor
	static TWMMouse() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);



	// -- PUBLIC INSTANCE CONSTRUCTORS/DESTRUCTORS --
	public TWMMouse() {
	}

	public TWMMouse(TMessage Message) : base(Message) {
	}



	// -- PUBLIC INSTANCE METAINFO FOR CLASS TWMMOUSE --
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.CLSCompliant(false)]
	public class MetaTWMMouse : TWMPosition.TMetaclass {

		public static TWMMouse.MetaTWMMouse Instance;

		public MetaTWMMouse() {
			FInstanceTypeHandle = typeof(TWMMouse).TypeHandle;
			// TWMPosition exposes its metaclass singleton as __o__TWMPosition, so that field, not
			// an Instance field, is the parent.
			FClassParent = TWMPosition.TMetaclass.__o__TWMPosition;
		}

		//class constructor - lazy loading
		static MetaTWMMouse() {
			Instance = new TWMMouse.MetaTWMMouse();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMMouse).TypeHandle);
		}

		/// <summary>
		/// Overrides the TWMPosition metaclass factories so creation yields a TWMMouse.
		/// </summary>
		public override object __n44d8890f883820620ec58307() => new TWMMouse();

		public override object __n44d8890f883820620ec58307(TMessage Message) => new TWMMouse(Message);
	}
}
}
