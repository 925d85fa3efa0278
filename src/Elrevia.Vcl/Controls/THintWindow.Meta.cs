/*
 * Connects THintWindow to its metaclass. MetaTHintWindow holds one shared Instance that records
 * THintWindow's type handle with TCustomControl's metaclass as its parent, and its override builds
 * a THintWindow for an owner. THintWindow's static constructor runs Unit's first, and the
 * metaclass's static constructor runs THintWindow's once Instance is set.
 */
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
		public class MetaTHintWindow : TCustomControl.TCustomControlClass
		{
			public static THintWindow.MetaTHintWindow Instance;

			public MetaTHintWindow()
			{
				FInstanceTypeHandle = typeof(THintWindow).TypeHandle;
				FClassParent = TCustomControl.TCustomControlClass.Instance;
			}

			static MetaTHintWindow()
			{
				Instance = new THintWindow.MetaTHintWindow();
				RuntimeHelpers.RunClassConstructor(typeof(THintWindow).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new THintWindow(AOwner);
			}
		}
	}
}
