/*
 * Publishes action properties to the designer: each is marked Browsable(true), mostly with a
 * DefaultValue, and only forwards to the inherited member. Storage, change handling and client
 * updates stay in TCustomControlAction and its bases. The three events and their accessor pairs
 * are redeclared with new and marked Synchronized. Calls that get, set, add or remove handlers on
 * one action therefore run under a lock on that action.
 */
namespace Elrevia.Vcl.Controls
{
    using System;
    using System.ComponentModel;
    using Elrevia.Vcl.ActnList;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Menus;

    /// <summary>
    /// Adds no state of its own, so reading or writing a property here has the same effect as using
    /// the base member directly.
    /// </summary>
    public class TControlAction : TCustomControlAction
    {
        /// <summary>
        /// DefaultValue tells the designer which value counts as unchanged, so it need not be
        /// stored or shown as modified.
        /// </summary>
        [Browsable(true), DefaultValue((short)0)]
        public bool AutoCheck
        {
            get
            {
                return base.AutoCheck;
            }
            set
            {
                base.AutoCheck = value;
            }
        }

        /// <summary>
        /// Caption has no DefaultValue, so the designer has no preset value against which to judge
        /// it unchanged.
        /// </summary>
        [Browsable(true)]
        public string Caption
        {
            get
            {
                return base.Caption;
            }
            // [param: In] only marks the value parameter as input for marshalling; the string is
            // forwarded as is.
            [param: In]
            set
            {
                base.Caption = value;
            }
        }

        [Browsable(true), DefaultValue((short)0)]
        public bool Checked
        {
            get
            {
                return base.Checked;
            }
            set
            {
                base.Checked = value;
            }
        }

        /// <summary>
        /// Setting this goes through TCustomControlAction.SetDropdownMenu, which updates linked
        /// clients, moves free notification to the new menu and calls Change.
        /// </summary>
        [Browsable(true)]
        public TPopupMenu DropdownMenu
        {
            get
            {
                return base.DropdownMenu;
            }
            set
            {
                base.DropdownMenu = value;
            }
        }

        /// <summary>
        /// The default is given as a short, the same way as the other flag properties here, rather
        /// than as a bool.
        /// </summary>
        [DefaultValue((short)-1), Browsable(true)]
        public bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        /// <summary>
        /// Goes through SetEnableDropdown, which pushes the new flag to linked clients before
        /// storing it.
        /// </summary>
        [Browsable(true), DefaultValue((short)0)]
        public bool EnableDropdown
        {
            get
            {
                return base.EnableDropdown;
            }
            set
            {
                base.EnableDropdown = value;
            }
        }

        [DefaultValue(0), Browsable(true)]
        public int GroupIndex
        {
            get
            {
                return base.GroupIndex;
            }
            [param: In]
            set
            {
                base.GroupIndex = value;
            }
        }

        /// <summary>
        /// The default for HelpContext is given as an int 0.
        /// </summary>
        [DefaultValue(0), Browsable(true)]
        public THelpContext HelpContext
        {
            get
            {
                return base.HelpContext;
            }
            set
            {
                base.HelpContext = value;
            }
        }

        /// <summary>
        /// Forwards to the base member; the setter's [param: In] only affects marshalling.
        /// </summary>
        [Browsable(true)]
        public string HelpKeyword
        {
            get
            {
                return base.HelpKeyword;
            }
            [param: In]
            set
            {
                base.HelpKeyword = value;
            }
        }

        [Browsable(true), DefaultValue((short)0)]
        public THelpType HelpType
        {
            get
            {
                return base.HelpType;
            }
            set
            {
                base.HelpType = value;
            }
        }

        [Browsable(true)]
        public string Hint
        {
            get
            {
                return base.Hint;
            }
            [param: In]
            set
            {
                base.Hint = value;
            }
        }

        /// <summary>
        /// The TImageIndex attribute tags the property, the getter's return and the setter's
        /// parameter; the value itself is a plain int passed to the base.
        /// </summary>
        [DefaultValue(-1), Browsable(true), Elrevia.Vcl.ImgList.TImageIndex]
        public int ImageIndex
        {
            [return: Elrevia.Vcl.ImgList.TImageIndex]
            get
            {
                return base.ImageIndex;
            }
            [param: Elrevia.Vcl.ImgList.TImageIndex]
            set
            {
                base.ImageIndex = value;
            }
        }

        /// <summary>
        /// Goes through SetPopupMenu, which updates linked clients and free notification like
        /// DropdownMenu.
        /// </summary>
        [Browsable(true)]
        public TPopupMenu PopupMenu
        {
            get
            {
                return base.PopupMenu;
            }
            set
            {
                base.PopupMenu = value;
            }
        }

        /// <summary>
        /// The default for ShortCut is given as a short 0.
        /// </summary>
        [Browsable(true), DefaultValue((short)0)]
        public TShortCut ShortCut
        {
            get
            {
                return base.ShortCut;
            }
            set
            {
                base.ShortCut = value;
            }
        }

        /// <summary>
        /// SecondaryShortCuts is exposed as a pair of accessor methods marked SpecialName rather
        /// than as a property declaration, so callers use get_SecondaryShortCuts and
        /// set_SecondaryShortCuts.
        /// </summary>
        [SpecialName]
        public TShortCutList get_SecondaryShortCuts()
        {
            return base.SecondaryShortCuts;
        }

        [SpecialName]
        public void set_SecondaryShortCuts([In] TShortCutList Value)
        {
            base.SecondaryShortCuts = Value;
        }

        /// <summary>
        /// Returns the base's decision on whether SecondaryShortCuts needs storing, keeping the
        /// stored_ pairing with the accessor methods.
        /// </summary>
        public bool stored_SecondaryShortCuts()
        {
            return base.stored_SecondaryShortCuts();
        }

        [Browsable(true), DefaultValue((short)-1)]
        public bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }

        /// <summary>
        /// Synchronized locks on this action for the call, so the accessors and the event's add and
        /// remove below serialize against each other.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnExecute()
        {
            return base.get_OnExecute();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnExecute(TNotifyEvent Value)
        {
            base.set_OnExecute(Value);
        }

        /// <summary>
        /// Redeclared with new to add the lock; handlers are still kept in the base event, so this
        /// class and its base see the same handler list.
        /// </summary>
        new public event TNotifyEvent OnExecute
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnExecute += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnExecute -= value;
            }
        }

        /// <summary>
        /// Same locking pattern as OnExecute, for the hint event.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new THintEvent get_OnHint()
        {
            return base.get_OnHint();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnHint(THintEvent Value)
        {
            base.set_OnHint(Value);
        }

        /// <summary>
        /// add and remove share the action's lock with get_OnHint and set_OnHint.
        /// </summary>
        new public event THintEvent OnHint
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnHint += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnHint -= value;
            }
        }

        /// <summary>
        /// Same locking pattern, for the update event.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnUpdate()
        {
            return base.get_OnUpdate();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnUpdate(TNotifyEvent Value)
        {
            base.set_OnUpdate(Value);
        }

        /// <summary>
        /// Handlers added here land in the base OnUpdate.
        /// </summary>
        new public event TNotifyEvent OnUpdate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnUpdate -= value;
            }
        }

        /// <summary>
        /// Runs the Unit class's static constructor before this class is first used.
        /// </summary>
        static TControlAction()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// The owner is passed straight to the base constructor.
        /// </summary>
        public TControlAction(Component AOwner) : base(AOwner)
        {
        }

        /// <summary>
        /// Class-level descriptor: records the instance type and links to the parent class's
        /// descriptor, so the descriptors form a chain that follows inheritance.
        /// </summary>
        [CLSCompliant(false), ComVisible(false)]
        public class MetaTControlAction : TCustomControlAction.MetaTCustomControlAction
        {
            public static TControlAction.MetaTControlAction Instance;

            public MetaTControlAction()
            {
                this.FInstanceTypeHandle = typeof(TControlAction).TypeHandle;
                this.FClassParent = TCustomControlAction.MetaTCustomControlAction.Instance;
            }

            /// <summary>
            /// Creates the shared Instance, then runs TControlAction's static constructor.
            /// </summary>
            static MetaTControlAction()
            {
                TControlAction.MetaTControlAction.Instance = new TControlAction.MetaTControlAction();
                RuntimeHelpers.RunClassConstructor(typeof(TControlAction).TypeHandle);
            }

            #region Virtual Methods
            /// <summary>
            /// Factory override: builds a TControlAction for the given owner.
            /// </summary>
            public override object __n44d8890f883820620ec58307(Component AOwner)
            {
                return new TControlAction(AOwner);
            }
            #endregion Virtual Methods
        }
    }
}
