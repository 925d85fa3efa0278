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
	public class mf : TWMNoParams.ja {

		public static TWMSettingChange.mf alg;

		public mf() {
			FInstanceTypeHandle = typeof(TWMSettingChange).TypeHandle;
			FClassParent = TWMNoParams.ja.aib;
		}

		//class constructor - lazy loading
		static mf() {
			alg = new TWMSettingChange.mf();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMSettingChange).TypeHandle);
		}

		public override object __n44d8890f883820620ec58307() => new TWMSettingChange();

		public override object __n44d8890f883820620ec58307(TMessage Message) => new TWMSettingChange(Message);
	}
}
}
