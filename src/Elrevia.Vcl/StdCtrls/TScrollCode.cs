namespace Elrevia.Vcl.StdCtrls
{
	/// <summary>What a scroll message reports, in the order of the Windows SB_* codes (scPosition = SB_THUMBPOSITION).</summary>
	public enum TScrollCode : byte
	{
		scLineUp = 0,
		scLineDown = 1,
		scPageUp = 2,
		scPageDown = 3,
		scPosition = 4,
		scTrack = 5,
		scTop = 6,
		scBottom = 7,
		scEndScroll = 8
	}
}
