/*
 * Typed view of a setting-change message. Flag is the whole WParam as an int, and Section reads
 * and writes LParam as a string through the base class's LPSTR accessors. The nested metaclass
 * links to TWMNoParams's metaclass and overrides both factories to build a TWMSettingChange.
 */
namespace Elrevia.Vcl.Messages {

using System.Runtime.InteropServices;

public class TWMSettingChange : TWMNoParams {

	// -- PUBLIC INSTANCE PROPERTIES --
	[System.ComponentModel.Browsable(false)]
	public int Flag { get => GetWParam(); [param: In]set => SetWParam(value); }

	[System.ComponentModel.Browsable(false)]
	public string Section { get => GetLParamLPSTR(); [param: In]set => SetLParamLPSTR(value); }



	// -- PRIVATE CLASS METHODS --

	//class constructor
	static TWMSettingChange() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);



	// -- PUBLIC INSTANCE CONSTRUCTORS/DESTRUCTORS --
	public TWMSettingChange() {
	}

	public TWMSettingChange(TMessage Message) : base(Message) {
	}



	// -- PUBLIC INSTANCE METAINFO FOR CLASS TWMSETTINGCHANGE --
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.CLSCompliant(false)]
	public class MetaTWMSettingChange : TWMNoParams.MetaTWMNoParams {

		public static TWMSettingChange.MetaTWMSettingChange Instance;

		public MetaTWMSettingChange() {
			FInstanceTypeHandle = typeof(TWMSettingChange).TypeHandle;
			// The parent link reads TWMNoParams's metaclass singleton, initializing it first if
			// needed.
			FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
		}

		//class constructor - lazy loading
		static MetaTWMSettingChange() {
			Instance = new TWMSettingChange.MetaTWMSettingChange();
			// Forced after Instance is set, so Unit's static constructor has run before the
			// metaclass is first used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMSettingChange).TypeHandle);
		}

		public override object __n44d8890f883820620ec58307() => new TWMSettingChange();

		public override object __n44d8890f883820620ec58307(TMessage Message) => new TWMSettingChange(Message);
	}
}
}
