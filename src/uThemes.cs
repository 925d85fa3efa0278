/*
 * Groups a themed element with its part and state numbers as one value; the static constructor
 * runs the unit's initialization first.
 */
namespace Elrevia.Vcl.Themes
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Elrevia.Vcl.Graphics;
    using Elrevia.Vcl.Types;

    /// <summary>
    /// LayoutKind.Auto lets the runtime order the fields.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    public struct TThemedElementDetails
    {
        public TThemedElement Element;
        public int Part;
        public int State;

        static TThemedElementDetails()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
