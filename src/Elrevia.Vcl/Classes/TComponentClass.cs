/*
 * Alias marker whose GetOriginalType reports TMetaClass as the type it stands for.
 */
using System;

namespace Elrevia.Vcl.Classes {
	public class TComponentClass : Elrevia.Delphi.System.TAliasTypeBase
	{
		public TComponentClass() {
		}

		public Type GetOriginalType() {
			return typeof(Elrevia.Delphi.System.TMetaClass);
		}
	}
}
