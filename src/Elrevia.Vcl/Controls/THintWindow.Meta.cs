using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Controls
{
	public partial class THintWindow
	{
		static THintWindow()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		// THintWindowClass: Application.HintWindowClass creates the hint window through it.
		[ComVisible(false), CLSCompliant(false)]
		public class ol : TCustomControl.TCustomControlClass
		{
			public static THintWindow.ol anl;

			public ol()
			{
				FInstanceTypeHandle = typeof(THintWindow).TypeHandle;
				FClassParent = TCustomControl.TCustomControlClass.ahi;
			}

			static ol()
			{
				anl = new THintWindow.ol();
				RuntimeHelpers.RunClassConstructor(typeof(THintWindow).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new THintWindow(AOwner);
			}
		}
	}
}
