/*
 * Aliases TListItemClass to the TListItem.MetaTListItem metaclass type.
 */
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.ComCtrls
{
	public class TListItemClass : TAliasTypeBase
	{
		public TListItemClass()
		{
		}

		public new System.Type GetOriginalType() => typeof(TListItem.MetaTListItem);
	}
}
