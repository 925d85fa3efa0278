namespace Elrevia.Vcl.Classes {

    using System;
    using System.ComponentModel;

    /// <summary>
    /// The site of a component: it holds what Delphi's TComponent keeps in its own fields (owner, owned
    /// components, name, state, style, free notifications, tag and design info).
    /// </summary>
    public partial class TComponentSite {
        internal Component FComponent;
        internal Component FOwner;
        internal TList FComponents;
        internal TList FFreeNotifies;
        /// <summary>
        /// Starts empty rather than null, so the name getter never returns null before a name is
        /// set.
        /// </summary>
        internal string FName = "";
        internal int FDesignInfo;
        internal object FTag;
        internal TComponentState FComponentState;
        internal TComponentStyle FComponentStyle;
        internal bool FDesignMode;

        /// <summary>
        /// Only the instance and the owner are set. FComponents and FFreeNotifies start null.
        /// </summary>
        public TComponentSite(Component AInstance, Component AOwner) {
            FComponent = AInstance;
            FOwner = AOwner;
        }

        IComponent ISite.Component {
            get { return get_Component(); }
        }

        IContainer ISite.Container {
            get { return get_Container(); }
        }

        bool ISite.DesignMode {
            get { return get_DesignMode(); }
        }

        string ISite.Name {
            get { return get_Name(); }
            set { set_Name(value); }
        }

        public partial class MetaTComponentSite {
            /// <summary>
            /// Set by the MetaTComponentSite class constructor.
            /// </summary>
            public static MetaTComponentSite adb;
        }
    }
}
