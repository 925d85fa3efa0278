/*
 * Declares three byte enums for ellipsis placement, scroll bar choice and vertical text layout;
 * ssBoth = 3 equals ssHorizontal | ssVertical in value, though TScrollStyle has no Flags
 * attribute.
 */
namespace Elrevia.Vcl.StdCtrls
{
    public enum TEllipsisPosition : byte
    {
        epNone = 0,
        epPathEllipsis = 1,
        epEndEllipsis = 2,
        epWordEllipsis = 3
    }

    public enum TScrollStyle : byte
    {
        ssNone = 0,
        ssHorizontal = 1,
        ssVertical = 2,
        ssBoth = 3
    }

    public enum TTextLayout : byte
    {
        tlTop = 0,
        tlCenter = 1,
        tlBottom = 2
    }
}
