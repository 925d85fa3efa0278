/*
 * Lets an image list notify a single subscriber. A link holds a Sender image list and one OnChange
 * handler, and Change calls that handler with Sender. Dispose detaches the link from its Sender
 * through UnRegisterChanges, and does so only once, guarded by Disposed_. The handler field and
 * the event accessors are synchronized on the instance. The nested TChangeLinkClass is a metaclass
 * whose singleton Instance stands for the type, and its static constructor makes sure
 * TChangeLink's own static setup has run.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.ImgList
{
    public class TChangeLink : IDisposable
    {
        /// <summary>
        /// The image list this link belongs to. It is passed as the argument to OnChange and used
        /// by Dispose to unregister, and it is set from outside through the Sender property.
        /// </summary>
        internal TCustomImageList FSender;
        /// <summary>
        /// Holds at most one handler, because the event accessors below replace it rather than
        /// combine delegates.
        /// </summary>
        internal TNotifyEvent FOnChange;
        /// <summary>
        /// Set once Dispose has run, so a second call does nothing.
        /// </summary>
        protected internal bool Disposed_;

        static TChangeLink()
        {
            // Forces the unit's static constructor to run before this type is used.
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TChangeLink()
        {
        }

        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                // A link that was never given an image list has a null Sender, and unregistering
                // is skipped.
                if (Sender != null)
                    Sender.UnRegisterChanges(this);
                Disposed_ = true;
            }
        }

        public virtual void Change()
        {
            // With no handler, Change does nothing; the handler receives the image list, not the
            // link.
            if ((get_OnChange() != null))
                get_OnChange()(Sender);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnChange()
        {
            return FOnChange;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnChange(TNotifyEvent Value)
        {
            FOnChange = Value;
        }

        [System.ComponentModel.Browsable(false)]
        public event TNotifyEvent OnChange
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Adding replaces any earlier handler, so a second += drops the first subscriber.
                set_OnChange(value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                // Clears the handler only when the given delegate equals the stored one; removing
                // any other delegate leaves the stored one in place.
                if ((get_OnChange() == value))
                    set_OnChange(null);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public TCustomImageList Sender
        {
            get
            {
                return FSender;
            }
            set
            {
                FSender = value;
            }
        }

        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof(TClass))]
        public Elrevia.Delphi.System.TMetaClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        public static string ClassName(TChangeLink.TChangeLinkClass Self)
        {
            return TObjectHelper.ClassName(Self);
        }

        public static bool ClassNameIs(TChangeLink.TChangeLinkClass Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }

        [return: TAliasType(typeof(TClass))]
        public static Elrevia.Delphi.System.TMetaClass ClassParent(TChangeLink.TChangeLinkClass Self)
        {
            return TObjectHelper.ClassParent(Self);
        }

        public static Type ClassInfo(TChangeLink.TChangeLinkClass Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }

        public static bool InheritsFrom(TChangeLink.TChangeLinkClass Self, Elrevia.Delphi.System.TMetaClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }

        public static System.Reflection.MemberInfo MethodAddress(TChangeLink.TChangeLinkClass Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }

        public static string MethodName(TChangeLink.TChangeLinkClass Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        [CLSCompliant(false)]
        [ComVisible(false)]
        public class TChangeLinkClass : Elrevia.Delphi.System.TMetaClass
        {
            /// <summary>
            /// Singleton metaclass, created by the static constructor below.
            /// </summary>
            public static TChangeLink.TChangeLinkClass Instance;

            public TChangeLinkClass()
            {
                FInstanceTypeHandle = typeof(TChangeLink).TypeHandle;
            }

            static TChangeLinkClass()
            {
                // Instance is assigned before TChangeLink's static constructor is run.
                Instance = new TChangeLink.TChangeLinkClass();
                RuntimeHelpers.RunClassConstructor(typeof(TChangeLink).TypeHandle);
            }

            public virtual object __n44d8890f883820620ec58307()
            {
                // Builds a new link through the parameterless constructor.
                return new TChangeLink();
            }
        }
    }
}
