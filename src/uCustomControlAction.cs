/*
 * Extends a custom action with a dropdown menu, a popup menu and a dropdown flag, and keeps them
 * in step with the action's client links. Each setter does nothing when the value is unchanged.
 * Otherwise it pushes the new value to every client that is a TControlActionLink before storing
 * it, then calls Change. The two menu setters also move free notification from the old menu to the
 * new one, so the action is told when a menu is destroyed. The public properties route through
 * these setters.
 */
namespace Elrevia.Vcl.Controls
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Elrevia.Vcl.ActnList;
    using Elrevia.Vcl.Menus;

    public class TCustomControlAction : TCustomAction
    {
        /// <summary>
        /// Write these only through the setters, so that clients and free notification stay
        /// consistent with them.
        /// </summary>
        internal TPopupMenu FDropdownMenu;
        internal TPopupMenu FPopupMenu;
        internal bool FEnableDropdown;

        /// <summary>
        /// Clients are updated before the field changes, so a link's check still sees the old menu.
        /// For example, with action menu A changed to B, a tool button showing A gets B, while one
        /// set to C keeps C, because TToolButtonActionLink.IsDropdownMenuLinked compares against A.
        /// </summary>
        internal void SetDropdownMenu(TPopupMenu Value)
        {
            // object.Equals treats two nulls as equal, so setting null when already null does
            // nothing.
            if (!object.Equals(this.FDropdownMenu, Value))
            {
                if (this.FDropdownMenu != null)
                {
                    this.FDropdownMenu.RemoveFreeNotification(this);
                }
                // Count - 1 is -1 for an empty client list, so the loop then runs zero times.
                int num2 = this.FClients.Count - 1;
                for (int i = 0; i <= num2; i++)
                {
                    // Only TControlActionLink clients take menus; other kinds of link are skipped.
                    if (this.FClients[i] is TControlActionLink)
                    {
                        TControlActionLink link = this.FClients[i] as TControlActionLink;
                        if (link != null)
                        {
                            link.SetDropdownMenu(Value);
                        }
                    }
                }
                this.FDropdownMenu = Value;
                if (this.FDropdownMenu != null)
                {
                    // Registers with the new menu so that this action is notified when it is
                    // freed.
                    this.FDropdownMenu.FreeNotification(this);
                }
                ((TContainedAction)this).Change();
            }
        }

        /// <summary>
        /// Same order as SetDropdownMenu: clients compare against the old flag before it is stored.
        /// A bool needs no free notification.
        /// </summary>
        internal void SetEnableDropdown(bool Value)
        {
            if (this.FEnableDropdown != Value)
            {
                int num2 = this.FClients.Count - 1;
                for (int i = 0; i <= num2; i++)
                {
                    if (this.FClients[i] is TControlActionLink)
                    {
                        TControlActionLink link = this.FClients[i] as TControlActionLink;
                        if (link != null)
                        {
                            link.SetEnableDropdown(Value);
                        }
                    }
                }
                this.FEnableDropdown = Value;
                ((TContainedAction)this).Change();
            }
        }

        /// <summary>
        /// Mirrors SetDropdownMenu for the popup menu: same old-value check for clients and the
        /// same free-notification handover.
        /// </summary>
        internal void SetPopupMenu(TPopupMenu Value)
        {
            if (!object.Equals(this.FPopupMenu, Value))
            {
                if (this.FPopupMenu != null)
                {
                    this.FPopupMenu.RemoveFreeNotification(this);
                }
                int num2 = this.FClients.Count - 1;
                for (int i = 0; i <= num2; i++)
                {
                    if (this.FClients[i] is TControlActionLink)
                    {
                        TControlActionLink link = this.FClients[i] as TControlActionLink;
                        if (link != null)
                        {
                            link.SetPopupMenu(Value);
                        }
                    }
                }
                this.FPopupMenu = Value;
                if (this.FPopupMenu != null)
                {
                    this.FPopupMenu.FreeNotification(this);
                }
                ((TContainedAction)this).Change();
            }
        }

        /// <summary>
        /// Hidden from the designer here; TControlAction republishes it as browsable.
        /// </summary>
        [Browsable(false)]
        public TPopupMenu DropdownMenu
        {
            get
            {
                return this.FDropdownMenu;
            }
            set
            {
                this.SetDropdownMenu(value);
            }
        }

        [Browsable(false)]
        public bool EnableDropdown
        {
            get
            {
                return this.FEnableDropdown;
            }
            set
            {
                this.SetEnableDropdown(value);
            }
        }

        [Browsable(false)]
        public TPopupMenu PopupMenu
        {
            get
            {
                return this.FPopupMenu;
            }
            set
            {
                this.SetPopupMenu(value);
            }
        }

        /// <summary>
        /// Runs the Unit class's static constructor before this class is first used.
        /// </summary>
        static TCustomControlAction()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TCustomControlAction(Component AOwner) : base(AOwner)
        {
        }

        /// <summary>
        /// Descriptor whose parent link points at TCustomAction's descriptor.
        /// </summary>
        [CLSCompliant(false), ComVisible(false)]
        public class MetaTCustomControlAction : TCustomAction.MetaTCustomAction
        {
            public static TCustomControlAction.MetaTCustomControlAction Instance;

            public MetaTCustomControlAction()
            {
                this.FInstanceTypeHandle = typeof(TCustomControlAction).TypeHandle;
                this.FClassParent = TCustomAction.MetaTCustomAction.Instance;
            }

            static MetaTCustomControlAction()
            {
                TCustomControlAction.MetaTCustomControlAction.Instance = new TCustomControlAction.MetaTCustomControlAction();
                RuntimeHelpers.RunClassConstructor(typeof(TCustomControlAction).TypeHandle);
            }

            #region Virtual Methods
            /// <summary>
            /// Factory override: builds a TCustomControlAction for the given owner.
            /// </summary>
            public override object __n44d8890f883820620ec58307(Component AOwner)
            {
                return new TCustomControlAction(AOwner);
            }
            #endregion Virtual Methods
        }
    }
}
