/*
 * Gives the non-client create message a CreateStruct property that treats LParam as a pointer to a
 * native tagCREATESTRUCT. Reading marshals a fresh copy out with Marshal.PtrToStructure, so edits
 * to the returned struct have no effect until it is assigned back. Writing marshals the struct
 * into the memory at the original message's LParam with fDeleteOld false, so nothing already
 * stored there is freed first. The metaclass chains to TWMNoParams's metaclass.
 */
namespace Elrevia.Vcl.Messages {

using System.Runtime.InteropServices;
using Elrevia.Vcl.Windows;

public class TWMNCCreate : TWMNoParams {

	// -- PROTECTED INTERNAL PROPERTY READERS --
	protected internal tagCREATESTRUCT GetCreateStruct() => (tagCREATESTRUCT)System.Runtime.InteropServices.Marshal.PtrToStructure(new System.IntPtr(LParam), typeof(tagCREATESTRUCT));

	// -- PROTECTED INTERNAL PROPERTY WRITERS --
	protected internal void SetCreateStruct([In] tagCREATESTRUCT Value) => System.Runtime.InteropServices.Marshal.StructureToPtr(Value, new System.IntPtr(OriginalMessage.LParam), false);

	// -- PUBLIC INSTANCE PROPERTIES --
	[System.ComponentModel.Browsable(false)]
	public tagCREATESTRUCT CreateStruct { get => GetCreateStruct(); [param: In]set => SetCreateStruct(value); }



	// -- PRIVATE CLASS METHODS --

	//class constructor
	static TWMNCCreate() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);



	// -- PUBLIC INSTANCE CONSTRUCTORS/DESTRUCTORS --
	public TWMNCCreate() {
	}

	/// <summary>
	/// CreateStruct dereferences LParam directly, so the wrapped message must carry a valid
	/// structure pointer before the property is touched.
	/// </summary>
	public TWMNCCreate(TMessage Message) : base(Message) {
	}



	// -- PUBLIC INSTANCE METAINFO FOR CLASS TWMNCCREATE --
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.CLSCompliant(false)]
	public class MetaTWMNCCreate : TWMNoParams.MetaTWMNoParams {

		public static TWMNCCreate.MetaTWMNCCreate Instance;

		public MetaTWMNCCreate() {
			FInstanceTypeHandle = typeof(TWMNCCreate).TypeHandle;
			FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
		}

		//class constructor - lazy loading
		static MetaTWMNCCreate() {
			Instance = new TWMNCCreate.MetaTWMNCCreate();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMNCCreate).TypeHandle);
		}

		public override object __n44d8890f883820620ec58307() => new TWMNCCreate();

		public override object __n44d8890f883820620ec58307(TMessage Message) => new TWMNCCreate(Message);
	}
}
}
