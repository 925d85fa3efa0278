namespace Elrevia.Vcl.Controls {
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.Controls;
    using Elrevia.Vcl.Graphics;
    using Elrevia.Vcl.Messages;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System;
    
    /// <summary>
    /// Ancestor class for all nonfocusable controls that need to paint themselves.
    /// </summary>
    public class TGraphicControl : TControl {
        
        internal TCanvas FCanvas;

        /// <summary>
        /// Message handler method for WM_PAINT.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Messages.Unit.WM_PAINT)]
        internal virtual void WMPaint(ref TWMPaint Message) {
            // A zero DC leaves nothing to paint on, so the message is ignored. PaintControls sends
            // this message with the parent's DC already moved and clipped.
            if ((Message.DC != ((UInt32)(0)))) {
                // The canvas stays locked the whole time it holds the borrowed DC. The nested
                // finally blocks clear the handle before unlocking, even when Paint throws.
                Canvas.Lock();
                try {
                    {
                        Canvas.Handle = Message.DC;
                        try {
                            Paint();
                        }
                        finally {
                            // The DC belongs to the sender, which restores and keeps using it, so
                            // the canvas must not keep it after Paint.
                            Canvas.Handle = ((UInt32)(0));
                        }
                    }
                }
                finally {
                    Canvas.Unlock();
                }
            }
        }
        
        /// <summary>
        /// Override Paint to draw the control's caption and graphic image, if any.
        /// </summary>
        protected internal virtual void Paint() {
        }
        
        /// <summary>
        /// Provides access to the control's drawing tool, which encapsulates the pen, brush, font,
        /// and other attributes used to draw the control.
        /// </summary>
        protected internal TCanvas Canvas {
            get {
                return FCanvas;
            }
        }
        
        public TGraphicControl(global::System.ComponentModel.Component AOwner) : 
                base(AOwner) {
            // The canvas is created with the control and tied to it. Dispose frees it.
            FCanvas = new TControlCanvas();
            ((TControlCanvas)(FCanvas)).Control = this;
        }
        
        /// <summary>
        /// Releases all resources used by this object.
        /// </summary>
        public override void Dispose() {
            if ( ! Disposed_) {
                // A disposed control gives up mouse capture first, so CaptureControl is not left
                // pointing at it.
                if (object.Equals(Unit.CaptureControl, this)) {
                    Unit.SetCaptureControl(null);
                }
                FCanvas?.Free();
                base.Dispose();
                Disposed_ = true;
            }
        }
        
        static TGraphicControl() {
            // Unit's class constructor runs first, so its globals are set before any
            // TGraphicControl code reads them.
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
        
        /// <summary>
        /// Provides creation functions for TGraphicControl.
        /// </summary>
        [ComVisible(false), CLSCompliantAttribute(false)]
        public class MetaTGraphicControl : TControl.TControlClass {
            
            public static TGraphicControl.MetaTGraphicControl Instance = new TGraphicControl.MetaTGraphicControl();
            
            public MetaTGraphicControl() : 
                    base() {
                this.FInstanceTypeHandle = typeof(TGraphicControl).TypeHandle;
                // Links this metaclass to TControl's, so class-parent lookups climb the control
                // hierarchy.
                this.FClassParent = TControl.TControlClass.Instance;
            }
            
            static MetaTGraphicControl() {
                RuntimeHelpers.RunClassConstructor(typeof(TGraphicControl).TypeHandle);
            }
            
            public override object __n44d8890f883820620ec58307(global::System.ComponentModel.Component AOwner) {
                return new TGraphicControl(AOwner);
            }
        }
    }
}
