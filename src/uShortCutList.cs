/*
 * String list of shortcut texts that keeps each entry's parsed shortcut as that entry's object.
 * Add stores the text, converts it with TextToShortCut and attaches the result at the index where
 * the text landed. The read-only indexer returns shortcuts through GetShortCuts.
 */
namespace Elrevia.Vcl.ActnList
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Menus;

    public partial class TShortCutList : TStringList
    {
        /// <summary>
        /// Uses the index returned by base Add rather than Count - 1, so the shortcut attaches to
        /// wherever the string was placed.
        /// </summary>
        public override int Add([In] string S)
        {
            int index = base.Add(S);
            this.set_Objects(index, Elrevia.Vcl.Menus.Unit.TextToShortCut(S));
            return index;
        }

        [ComVisible(false), CLSCompliant(false)]
        public class MetaTShortCutList : TStringList.MetaTStringList
        {
            public static TShortCutList.MetaTShortCutList Instance;

            public MetaTShortCutList()
            {
                this.FInstanceTypeHandle = typeof(TShortCutList).TypeHandle;
                this.FClassParent = TStringList.MetaTStringList.Instance;
            }

            /// <summary>
            /// Creates the shared Instance, then runs TShortCutList's static constructor.
            /// </summary>
            static MetaTShortCutList()
            {
                TShortCutList.MetaTShortCutList.Instance = new TShortCutList.MetaTShortCutList();
                RuntimeHelpers.RunClassConstructor(typeof(TShortCutList).TypeHandle);
            }

            #region Virtual Methods
            public override object __n44d8890f883820620ec58307()
            {
                return new TShortCutList();
            }
            #endregion Virtual Methods
        }

        /// <summary>
        /// IndexerName publishes the indexer under the name ShortCuts for other .NET languages;
        /// there is no setter.
        /// </summary>
        [Browsable(false), IndexerName("ShortCuts")]
        public TShortCut this[int Index]
        {
            get
            {
                return this.GetShortCuts(Index);
            }
        }

        static TShortCutList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TShortCutList()
        {
        }
    }
}
