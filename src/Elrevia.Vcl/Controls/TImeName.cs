using System;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Controls
{
	// Marks a string that names an input method editor (TWinControl.ImeName).
	public class TImeName : TUniqueTypeModifier
	{
		public TImeName()
			: base()
		{
		}

		public static new Type GetImplType()
		{
			return typeof(string);
		}
	}
}
