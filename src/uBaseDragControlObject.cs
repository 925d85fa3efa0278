/*
 * Wraps a dragged control in a drag object so that the end of a drag is reported back to that
 * control. When the drag ends, Finished runs. On a refused drop it first lets the control cancel
 * and clears the target, then calls the overridable EndDrag, which forwards to the control's
 * DoEndDrag. A nested metaclass provides a class-level factory that builds an instance for a given
 * control.
 */
namespace Elrevia.Vcl.Controls
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class TBaseDragControlObject : TDragObject
    {
        /// <summary>
        /// The dragged control, set by the constructor, Assign or the Control property; EndDrag
        /// skips forwarding when it is null.
        /// </summary>
        internal TControl FControl;

        protected internal virtual void EndDrag(object Target, int X, int Y)
        {
            if (this.FControl != null)
            {
                this.FControl.DoEndDrag(Target, X, Y);
            }
        }

        /// <summary>
        /// A refused drop cancels on the control first, then reaches EndDrag with a null target, so
        /// end-of-drag handlers see no drop site.
        /// </summary>
        protected internal override void Finished(object Target, int X, int Y, bool Accepted)
        {
            if (!Accepted)
            {
                this.FControl.DragCanceled();
                Target = null;
            }
            this.EndDrag(Target, X, Y);
        }

        /// <summary>
        /// Runs the Unit class's static constructor before this class is first used.
        /// </summary>
        static TBaseDragControlObject()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TBaseDragControlObject(TControl AControl)
        {
            this.FControl = AControl;
        }

        /// <summary>
        /// Copies the base drag state, and the control only when Source is this class or a
        /// subclass; any other source leaves FControl as it was.
        /// </summary>
        public override void Assign(TDragObject Source)
        {
            base.Assign(Source);
            if (Source is TBaseDragControlObject)
            {
                this.FControl = ((TBaseDragControlObject)Source).FControl;
            }
        }

        [Browsable(false)]
        public TControl Control
        {
            get
            {
                return this.FControl;
            }
            set
            {
                this.FControl = value;
            }
        }

        [CLSCompliant(false), ComVisible(false)]
        public class MetaTBaseDragControlObject : TDragObject.MetaClass
        {
            public static TBaseDragControlObject.MetaTBaseDragControlObject Instance;

            public MetaTBaseDragControlObject()
            {
                this.FInstanceTypeHandle = typeof(TBaseDragControlObject).TypeHandle;
                this.FClassParent = TDragObject.MetaClass.Singleton;
            }

            /// <summary>
            /// Creates the shared Instance, then runs the described class's static constructor so
            /// both are initialized together.
            /// </summary>
            static MetaTBaseDragControlObject()
            {
                TBaseDragControlObject.MetaTBaseDragControlObject.Instance = new TBaseDragControlObject.MetaTBaseDragControlObject();
                RuntimeHelpers.RunClassConstructor(typeof(TBaseDragControlObject).TypeHandle);
            }

            #region Virtual Methods
            /// <summary>
            /// Class-level factory: builds a drag object for the given control.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(TControl AControl)
            {
                return new TBaseDragControlObject(AControl);
            }
            #endregion Virtual Methods
        }
    }
}
