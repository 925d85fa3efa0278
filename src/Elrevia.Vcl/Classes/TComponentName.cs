/*
 * Type modifier for component-name strings; its static GetImplType hides the base one and returns
 * string.
 */
using System;
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Classes {
	public class TComponentName : Elrevia.Delphi.System.TUniqueTypeModifier
	{
		public new static Type GetImplType() { return typeof(string); }

		public TComponentName() : base() {
		}
	}
}
