/*
 * Dock notification message. The client control lives in the inherited LObject slot, and a
 * TDockNotifyRec is boxed into the WObject slot. NotifyRec unboxes the WObject slot with a direct
 * cast. An empty slot therefore throws NullReferenceException, and a value of any other type
 * throws InvalidCastException. The nested metaclass chains to TCMControlMsg's metaclass.
 */
namespace Elrevia.Vcl.Controls {

using System.Runtime.InteropServices;
using Elrevia.Vcl.Messages;

public class TCMDockNotification : TCMControlMsg {

	// -- INTERNAL INSTANCE PROPERTY READERS --
	internal TDockNotifyRec GetNotifyRect() => (TDockNotifyRec)GetWObject();


	// -- INTERNAL INSTANCE PROPERTY WRITERS --
	internal void SetNotifyRec(TDockNotifyRec Value) => SetWObject(Value);

	// -- PUBLIC INSTANCE PROPERTIES --
	[System.ComponentModel.Browsable(false)]
	public TDockNotifyRec NotifyRec { get => GetNotifyRect(); set => SetNotifyRec(value); }

	/// <summary>
	/// Uses the same slot as Control, so assigning either one changes both.
	/// </summary>
	[System.ComponentModel.Browsable(false)]
	public TControl Client { get => GetControl(); [param: In]set => SetControl(value); }



	// -- PRIVATE CLASS METHODS --

	//class constructor
	static TCMDockNotification() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);



	// -- PUBLIC INSTANCE CONSTRUCTORS/DESTRUCTORS --
	public TCMDockNotification() {
	}

	public TCMDockNotification(Elrevia.Vcl.Messages.TMessage Message) : base(Message) {
	}



	// -- PUBLIC INSTANCE METAINFO FOR CLASS TCMDOCKNOTIFICATION --
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.CLSCompliant(false)]
	public class MetaTCMDockNotification : TCMControlMsg.MetaTCMControlMsg {

		public static TCMDockNotification.MetaTCMDockNotification Instance;

		public MetaTCMDockNotification() {
			FInstanceTypeHandle = typeof(TCMDockNotification).TypeHandle;
			// The parent link reads TCMControlMsg's metaclass singleton, initializing it first if
			// needed.
			FClassParent = TCMControlMsg.MetaTCMControlMsg.Instance;
		}

		//class constructor - lazy loading
		static MetaTCMDockNotification() {
			Instance = new TCMDockNotification.MetaTCMDockNotification();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCMDockNotification).TypeHandle);
		}

		/// <summary>
		/// Both factory overloads are overridden to construct a TCMDockNotification.
		/// </summary>
		public override object __n44d8890f883820620ec58307() => new TCMDockNotification();

		public override object __n44d8890f883820620ec58307(Elrevia.Vcl.Messages.TMessage Message) => new TCMDockNotification(Message);
	}
}
}
