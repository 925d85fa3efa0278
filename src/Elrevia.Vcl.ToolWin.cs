/*
 * Declares byte enums for edges, edge styles and sizing orientation.
 */
namespace Elrevia.Vcl.ToolWin
{
    public enum TEdgeBorder : byte
    {
        ebLeft = 0,
        ebTop = 1,
        ebRight = 2,
        ebBottom = 3
    }

    /// <summary>
    /// Each edge here is the bit 1 &lt;&lt; its TEdgeBorder ordinal, so ebRight is 2 there and 4
    /// here, and all four edges together make 15.
    /// </summary>
    [System.Serializable]
    [System.Flags]
    public enum TEdgeBorders : byte
    {
        ebLeft = 1,
        ebTop = 2,
        ebRight = 4,
        ebBottom = 8
    }

    public enum TEdgeStyle : byte
    {
        esNone = 0,
        esRaised = 1,
        esLowered = 2
    }

    public enum TSizingOrientation : byte
    {
        soNone = 0,
        soHorizontal = 1,
        soVertical = 2
    }
}
