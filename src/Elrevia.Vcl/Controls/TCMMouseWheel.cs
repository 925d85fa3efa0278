/*
 * Mouse-wheel message built on TWMPosition, where the low half of WParam carries the shift state
 * and the high half carries the wheel delta. ShiftState reads the low half through Unit.SetConvert
 * and narrows the result to a byte before casting it to TShiftState. Writing stores the set's byte
 * value straight back. WheelDelta is typed short, so negative wheel motion keeps its sign.
 */
namespace Elrevia.Vcl.Controls {

using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;

public class TCMMouseWheel : Elrevia.Vcl.Messages.TWMPosition {

	// -- PROTECTED INTERNAL PROPERTY READERS --
	protected internal TShiftState GetShiftState() => (TShiftState)(byte)Elrevia.Delphi.System.Unit.SetConvert(GetWParamLo(), 1, 0, 2, 0);



	// -- PROTECTED INTERNAL PROPERTY WRITERS --
	protected internal void SetShiftState([In] TShiftState Value) => SetWParamLo((byte)Value);

	// -- PUBLIC INSTANCE PROPERTIES --
	[System.ComponentModel.Browsable(false)]
	public TShiftState ShiftState { get => GetShiftState(); [param: In]set => SetShiftState(value); }

	[System.ComponentModel.Browsable(false)]
	public short WheelDelta { get => GetWParamHiSmall(); [param: In]set => SetWParamHiSmall(value); }



	// -- PRIVATE CLASS METHODS --

	//class constructor
	static TCMMouseWheel() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);



	// -- PUBLIC INSTANCE CONSTRUCTORS/DESTRUCTORS --
	public TCMMouseWheel() {
	}

	public TCMMouseWheel(Elrevia.Vcl.Messages.TMessage Message) : base(Message) {
	}



	// -- PUBLIC INSTANCE METAINFO FOR CLASS TCMMOUSEWHEEL --
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.CLSCompliant(false)]
	public class MetaTCMMouseWheel : Elrevia.Vcl.Messages.TWMPosition.TMetaclass {

		public static TCMMouseWheel.MetaTCMMouseWheel Instance;

		public MetaTCMMouseWheel() {
			FInstanceTypeHandle = typeof(TCMMouseWheel).TypeHandle;
			// The parent is TWMPosition's metaclass singleton, which that class exposes as
			// __o__TWMPosition rather than as Instance.
			FClassParent = Elrevia.Vcl.Messages.TWMPosition.TMetaclass.__o__TWMPosition;
		}

		//class constructor - lazy loading
		static MetaTCMMouseWheel() {
			Instance = new TCMMouseWheel.MetaTCMMouseWheel();
			// Runs after Instance is assigned, so TCMMouseWheel's static initialization, and
			// through it Unit's, completes before the metaclass is used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCMMouseWheel).TypeHandle);
		}

		public override object __n44d8890f883820620ec58307() => new TCMMouseWheel();

		public override object __n44d8890f883820620ec58307(Elrevia.Vcl.Messages.TMessage Message) => new TCMMouseWheel(Message);
	}
}
}
