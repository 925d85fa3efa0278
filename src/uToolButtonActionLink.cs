/*
 * Links a tool button to an action and relays the action's checked state, dropdown menu, dropdown
 * flag and image index to the button. Each Is...Linked check needs the base condition and also
 * that the button's current value still equals the action's. Each setter writes the button only
 * when its check passes. Because the action calls these setters before storing a new value, a
 * button whose value was changed away from the action's keeps its own value.
 */
namespace Elrevia.Vcl.ComCtrls
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Elrevia.Vcl.ActnList;
    using Elrevia.Vcl.Controls;
    using Elrevia.Vcl.Menus;

    public class TToolButtonActionLink : TControlActionLink
    {
        /// <summary>
        /// Typed view of the client, set in AssignClient; every Is...Linked check dereferences it.
        /// </summary>
        protected internal TToolButton FClient;

        /// <summary>
        /// The cast throws InvalidCastException if AClient is not a TToolButton; null passes the
        /// cast and leaves FClient null.
        /// </summary>
        protected internal override void AssignClient(object AClient)
        {
            base.AssignClient(AClient);
            this.FClient = (TToolButton)AClient;
        }

        /// <summary>
        /// Example: base linked, action Checked true, button Down true, so this returns true and
        /// SetChecked(false) clears Down. If Down were already false it returns false and nothing
        /// changes.
        /// </summary>
        protected internal override bool IsCheckedLinked()
        {
            int num;
            if (!base.IsCheckedLinked() || (this.FClient.Down != ((TCustomAction)base.Action).Checked))
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            return (num != 0);
        }

        /// <summary>
        /// object.Equals treats two null menus as equal. The cast requires the action to be a
        /// TCustomControlAction, or it throws.
        /// </summary>
        protected internal override bool IsDropdownMenuLinked()
        {
            int num;
            if (!base.IsDropdownMenuLinked() || !object.Equals(this.FClient.DropdownMenu, ((TCustomControlAction)base.Action).DropdownMenu))
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            return (num != 0);
        }

        /// <summary>
        /// Compares the button's flag with the action's current EnableDropdown.
        /// </summary>
        protected internal override bool IsEnableDropdownLinked()
        {
            int num;
            if (!base.IsEnableDropdownLinked() || (this.FClient.EnableDropdown != ((TCustomControlAction)base.Action).EnableDropdown))
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            return (num != 0);
        }

        /// <summary>
        /// Compares the button's image index with the action's; a button with a different index is
        /// left alone by SetImageIndex.
        /// </summary>
        protected internal override bool IsImageIndexLinked()
        {
            int num;
            if (!base.IsImageIndexLinked() || (this.FClient.ImageIndex != ((TCustomAction)base.Action).ImageIndex))
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            return (num != 0);
        }

        /// <summary>
        /// Relies on the action's Checked still holding the old value when this is called.
        /// </summary>
        protected internal override void SetChecked(bool Value)
        {
            if (this.IsCheckedLinked())
            {
                this.FClient.Down = Value;
            }
        }

        /// <summary>
        /// Only a button still showing the action's current menu takes the new one.
        /// </summary>
        protected internal override void SetDropdownMenu(TPopupMenu Value)
        {
            if (this.IsDropdownMenuLinked())
            {
                this.FClient.DropdownMenu = Value;
            }
        }

        protected internal override void SetEnableDropdown(bool Value)
        {
            if (this.IsEnableDropdownLinked())
            {
                this.FClient.EnableDropdown = Value;
            }
        }

        protected internal override void SetImageIndex(int Value)
        {
            if (this.IsImageIndexLinked())
            {
                this.FClient.ImageIndex = Value;
            }
        }

        static TToolButtonActionLink()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// The client is passed to the base constructor.
        /// </summary>
        public TToolButtonActionLink(object AClient) : base(AClient)
        {
        }

        [CLSCompliant(false), ComVisible(false)]
        public class MetaTToolButtonActionLink : TControlActionLink.MetaTControlActionLink
        {
            public static TToolButtonActionLink.MetaTToolButtonActionLink Instance;

            public MetaTToolButtonActionLink()
            {
                this.FInstanceTypeHandle = typeof(TToolButtonActionLink).TypeHandle;
                this.FClassParent = TControlActionLink.MetaTControlActionLink.Instance;
            }

            static MetaTToolButtonActionLink()
            {
                TToolButtonActionLink.MetaTToolButtonActionLink.Instance = new TToolButtonActionLink.MetaTToolButtonActionLink();
                RuntimeHelpers.RunClassConstructor(typeof(TToolButtonActionLink).TypeHandle);
            }

            #region Virtual Methods
            /// <summary>
            /// Factory override: builds a link for the given client.
            /// </summary>
            public override object __n44d8890f883820620ec58307(object AClient)
            {
                return new TToolButtonActionLink(AClient);
            }
            #endregion Virtual Methods
        }
    }
}
