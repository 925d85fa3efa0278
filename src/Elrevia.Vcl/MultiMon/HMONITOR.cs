using System;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.MultiMon
{
	/// <summary>Handle to a display monitor: marks an int as an HMONITOR.</summary>
	public class HMONITOR : TUniqueTypeModifier
	{
		public new static Type GetImplType()
		{
			return typeof(int);
		}
	}
}
