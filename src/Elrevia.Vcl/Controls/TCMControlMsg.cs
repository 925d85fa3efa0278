/*
 * Narrows the object message's LObject slot to a TControl. Control reads the slot with an as-cast,
 * so a slot that holds anything else reads back as null, and writing stores the control unchanged.
 * The nested metaclass supplies the factory overloads and links to TCMObjectMsg's metaclass as its
 * parent.
 */
namespace Elrevia.Vcl.Controls {

using System.Runtime.InteropServices;
using Elrevia.Vcl.Messages;

public class TCMControlMsg : TCMObjectMsg {

	// -- PROTECTED INTERNAL PROPERTY READERS --
	protected internal TControl GetControl() => GetLObject() as TControl;

	// -- PROTECTED INTERNAL PROPERTY WRITERS --
	protected internal void SetControl([In] TControl Value) => SetLObject(Value);

	// -- PUBLIC INSTANCE PROPERTIES --
	[System.ComponentModel.Browsable(false)]
	public TControl Control { get => GetControl(); [param: In]set => SetControl(value); }



	// -- PRIVATE CLASS METHODS --

	//class constructor
	static TCMControlMsg() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);



	// -- PUBLIC INSTANCE CONSTRUCTORS/DESTRUCTORS --
	public TCMControlMsg() {
	}

	public TCMControlMsg(Elrevia.Vcl.Messages.TMessage Message) : base(Message) {
	}



	// -- PUBLIC INSTANCE METAINFO FOR CLASS TCMCONTROLMSG --
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.CLSCompliant(false)]
	public class MetaTCMControlMsg : TCMObjectMsg.TCMObjectMsgClass {

		public static TCMControlMsg.MetaTCMControlMsg Instance;

		public MetaTCMControlMsg() {
			FInstanceTypeHandle = typeof(TCMControlMsg).TypeHandle;
			// Reading TCMObjectMsgClass.Instance forces that metaclass's static constructor, so
			// the parent singleton exists before it is linked.
			FClassParent = TCMObjectMsg.TCMObjectMsgClass.Instance;
		}

		//class constructor - lazy loading
		static MetaTCMControlMsg() {
			Instance = new TCMControlMsg.MetaTCMControlMsg();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCMControlMsg).TypeHandle);
		}

		/// <summary>
		/// Overrides the parent factory, so creating through this metaclass yields a TCMControlMsg.
		/// </summary>
		public override object __n44d8890f883820620ec58307() => new TCMControlMsg();

		public override object __n44d8890f883820620ec58307(Elrevia.Vcl.Messages.TMessage Message) => new TCMControlMsg(Message);
	}
}
}
