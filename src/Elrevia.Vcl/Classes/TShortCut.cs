namespace Elrevia.Vcl.Classes
{
	/// <summary>A keyboard shortcut: the virtual key in the low byte, scShift $2000, scCtrl $4000, scAlt $8000.</summary>
	[Elrevia.Delphi.System.TSubrange]
	[Elrevia.Delphi.System.TUnsignedSubrange(0, 65535, typeof(TShortCut))]
	public enum TShortCut : ushort
	{
		MinValue = 0,
		MaxValue = 65535,
	}
}
