/*
 * Typed view of a dialog-initialisation message built on TWMNoParams. Focus reads and writes the
 * WParam as a window handle, and InitParam reads and writes the LParam, all through the base class
 * accessors. The metaclass can create an empty message or one that wraps an existing TMessage.
 */
using Elrevia.Delphi.System;
using Elrevia.Vcl.Windows;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Elrevia.Vcl.Messages
{
	#region Types
	public class TWMInitDialog : TWMNoParams
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTWMInitDialog : TWMNoParams.MetaTWMNoParams
		{
			/// <summary>
			/// Singleton metaclass whose parent is TWMNoParams' metaclass, set in the constructor.
			/// </summary>
			public new static Elrevia.Vcl.Messages.TWMInitDialog.MetaTWMInitDialog Instance;
			public MetaTWMInitDialog()
			{
				FInstanceTypeHandle = typeof (Elrevia.Vcl.Messages.TWMInitDialog).TypeHandle;
				FClassParent = Elrevia.Vcl.Messages.TWMNoParams.MetaTWMNoParams.Instance;
			}
			static MetaTWMInitDialog()
			{
				Instance = new Elrevia.Vcl.Messages.TWMInitDialog.MetaTWMInitDialog();
				RuntimeHelpers.RunClassConstructor(typeof (Elrevia.Vcl.Messages.TWMInitDialog).TypeHandle);
			}
			public override object __n44d8890f883820620ec58307()
			{
				return new Elrevia.Vcl.Messages.TWMInitDialog();
			}
			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new Elrevia.Vcl.Messages.TWMInitDialog(Message);
			}
		}
		#region Methods
		#region Overridden
		public TWMInitDialog() : base()
		{
		}
		/// <summary>
		/// Wraps an existing TMessage so its parameters can be read under these names.
		/// </summary>
		public TWMInitDialog(TMessage Message) : base(Message)
		{
		}
		#endregion
		#endregion
		#region Properties
		#region Overridden
		[Browsable( false)]
		public uint Focus
		{
			[return: Elrevia.Vcl.Windows.HWND]
			get
			{
				return GetWParamHWND();
			}
			[param: In]
			[param: Elrevia.Vcl.Windows.HWND]
			set
			{
				SetWParamHWND(value);
			}
		}
		[Browsable( false)]
		public int InitParam
		{
			get
			{
				return GetLParam();
			}
			[param: In]
			set
			{
				SetLParam(value);
			}
		}
		#endregion
		#endregion
		/// <summary>
		/// Ensures the Messages unit is initialised before this type is used.
		/// </summary>
		static TWMInitDialog()
		{
			RuntimeHelpers.RunClassConstructor(typeof (Elrevia.Vcl.Messages.Unit).TypeHandle);
		}
	}
	#endregion
}
