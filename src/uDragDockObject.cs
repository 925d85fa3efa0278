/*
 * Drag object for docking. It carries the proposed dock rectangle, drop alignment, target control,
 * floating flag and a brush for drawing the dock outline. Drawing, erasing and ending the drag are
 * handed back to the dragged control, so the control decides how the dock image looks and what a
 * drop means. AdjustDockRect shifts the dock rectangle by the gap between a given rectangle and
 * the drag position. The brush is owned by this object: created in the constructor and freed once
 * by Dispose.
 */
namespace Elrevia.Vcl.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Elrevia.Vcl.Graphics;
    using Elrevia.Vcl.Types;

    public class TDragDockObject : TBaseDragControlObject, IDisposable
    {
        /// <summary>
        /// Owned brush: Assign and SetBrush copy into it rather than replacing it, and Dispose
        /// frees it.
        /// </summary>
        internal TBrush FBrush;
        internal TRect FDockRect;
        /// <summary>
        /// DropAlign and DropOnControl are exposed read-only; within this class only Assign writes
        /// them.
        /// </summary>
        internal TAlign FDropAlign;
        internal TControl FDropOnControl;
        /// <summary>
        /// No public accessor; Assign copies it along with the other docking fields.
        /// </summary>
        internal TRect FEraseDockRect;
        internal bool FFloating;
        /// <summary>
        /// Guards Dispose so that the brush is freed at most once.
        /// </summary>
        protected internal bool Disposed_;

        /// <summary>
        /// On each axis, if the drag position lies outside ARect, takes the edge gap of smaller
        /// size and shifts FDockRect by its negative; inside gives 0. Example: ARect 100..200 with
        /// drag x 50 gives min(50, 150) = 50, so FDockRect moves 50 left. With drag x 250 the gaps
        /// are -150 and -50, so it moves 50 right.
        /// </summary>
        protected internal virtual void AdjustDockRect(TRect ARect)
        {
            int num;
            int num2;
            if ((ARect.Left > base.FDragPos.X) || (ARect.Right < base.FDragPos.X))
            {
                num = CloserToZero(ARect.Left - base.FDragPos.X, ARect.Right - base.FDragPos.X);
            }
            else
            {
                num = 0;
            }
            if ((ARect.Top > base.FDragPos.Y) || (ARect.Bottom < base.FDragPos.Y))
            {
                num2 = CloserToZero(ARect.Top - base.FDragPos.Y, ARect.Bottom - base.FDragPos.Y);
            }
            else
            {
                num2 = 0;
            }
            // Skips the offset call when the position already lies inside on both axes.
            if ((num != 0) || (num2 != 0))
            {
                Elrevia.Vcl.Types.Unit.OffsetRect(ref this.FDockRect, -num, -num2);
            }
        }

        /// <summary>
        /// Right-click cancels a dock drag. The brush gets a pattern bitmap built from the two
        /// given colors for drawing the dock frame.
        /// </summary>
        public TDragDockObject(TControl AControl) : base(AControl)
        {
            this.RightClickCancels = true;
            this.FBrush = new TBrush();
            this.FBrush.Bitmap = Elrevia.Vcl.Graphics.Unit.AllocPatternBitmap((TColor)0, (TColor)16777215);
        }

        /// <summary>
        /// The control paints the dock image, so subclasses of the control decide its look.
        /// </summary>
        protected internal virtual void DrawDragDockImage()
        {
            base.FControl.DrawDragDockImage(this);
        }

        /// <summary>
        /// Sends the end of a dock drag to DoEndDock instead of DoEndDrag; unlike the base it does
        /// not test FControl for null, so a control is required.
        /// </summary>
        protected internal override void EndDrag(object Target, int X, int Y)
        {
            base.FControl.DoEndDock(Target, X, Y);
        }

        protected internal virtual void EraseDragDockImage()
        {
            base.FControl.EraseDragDockImage(this);
        }

        /// <summary>
        /// Frees the brush once and marks the object disposed; later calls do nothing.
        /// </summary>
        public virtual void Dispose()
        {
            if (!this.Disposed_)
            {
                this.FBrush?.Free();
                this.Disposed_ = true;
            }
        }

        /// <summary>
        /// Docking fields are copied only from another TDragDockObject. The brush is copied by
        /// Assign, so each object keeps and frees its own brush.
        /// </summary>
        public override void Assign(TDragObject Source)
        {
            base.Assign(Source);
            if (Source is TDragDockObject)
            {
                this.FDropAlign = ((TDragDockObject)Source).FDropAlign;
                this.FDropOnControl = ((TDragDockObject)Source).FDropOnControl;
                this.FFloating = ((TDragDockObject)Source).FFloating;
                this.FDockRect = ((TDragDockObject)Source).FDockRect;
                this.FEraseDockRect = ((TDragDockObject)Source).FEraseDockRect;
                this.FBrush.Assign((System.MarshalByRefObject)((TDragDockObject)Source).FBrush);
            }
        }

        /// <summary>
        /// Returns the same fixed cursor whatever Accepted and the position are.
        /// </summary>
        protected internal override TCursor GetDragCursor(bool Accepted, int X, int Y)
        {
            return ((TCursor)0);
        }

        /// <summary>
        /// Fixed frame width of 4; FrameWidth reads through this virtual, so subclasses can change
        /// it.
        /// </summary>
        protected internal virtual int GetFrameWidth()
        {
            return 4;
        }

        /// <summary>
        /// Copies Value into the owned brush instead of keeping the reference, so the caller keeps
        /// ownership of its own brush.
        /// </summary>
        internal void SetBrush(TBrush Value)
        {
            this.FBrush.Assign((System.MarshalByRefObject)Value);
        }

        [Browsable(false)]
        public TBrush Brush
        {
            get
            {
                return this.FBrush;
            }
            set
            {
                this.SetBrush(value);
            }
        }

        [Browsable(false)]
        public TRect DockRect
        {
            get
            {
                return this.FDockRect;
            }
            set
            {
                this.FDockRect = value;
            }
        }

        [Browsable(false)]
        public TAlign DropAlign
        {
            get
            {
                return this.FDropAlign;
            }
        }

        [Browsable(false)]
        public TControl DropOnControl
        {
            get
            {
                return this.FDropOnControl;
            }
        }

        [Browsable(false)]
        public bool Floating
        {
            get
            {
                return this.FFloating;
            }
            set
            {
                this.FFloating = value;
            }
        }

        [Browsable(false)]
        public int FrameWidth
        {
            get
            {
                return this.GetFrameWidth();
            }
        }

        static TDragDockObject()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// Returns whichever argument has the smaller magnitude, and Value2 on a tie; for example
        /// (-3, 3) gives 3.
        /// </summary>
        private static int CloserToZero(int Value1, int Value2)
        {
            if (Math.Abs(Value1) < Math.Abs(Value2))
            {
                return Value1;
            }
            return Value2;
        }

        [CLSCompliant(false), ComVisible(false)]
        public class MetaTDragDockObject : TBaseDragControlObject.MetaTBaseDragControlObject
        {
            public static TDragDockObject.MetaTDragDockObject Instance;

            public MetaTDragDockObject()
            {
                this.FInstanceTypeHandle = typeof(TDragDockObject).TypeHandle;
                this.FClassParent = TBaseDragControlObject.MetaTBaseDragControlObject.Instance;
            }

            static MetaTDragDockObject()
            {
                TDragDockObject.MetaTDragDockObject.Instance = new TDragDockObject.MetaTDragDockObject();
                RuntimeHelpers.RunClassConstructor(typeof(TDragDockObject).TypeHandle);
            }

            #region Virtual Methods
            /// <summary>
            /// Factory override: builds a TDragDockObject for the given control.
            /// </summary>
            public override object __n44d8890f883820620ec58307(TControl AControl)
            {
                return new TDragDockObject(AControl);
            }
            #endregion Virtual Methods
        }
    }
}
