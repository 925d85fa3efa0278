using Elrevia.Vcl.Graphics;
using System;
using System.ComponentModel;

namespace Elrevia.Vcl.Graphics {
    public class TBrush : TGraphicsObject {
        /// <summary>
        /// Returns a clone so callers can edit the copy without touching the brush's current
        /// resource data.
        /// </summary>
        internal TBrushData GetBrushData() => ((TBrushData)(object)FResource).Clone();
        internal void SetBrushData(TBrushData BrushData) {
            // Unlock sits in finally, so the brush is unlocked even if the brush manager throws.
            Lock();
            try {
                TResData resource = Unit.BrushManager.EnterResource(BrushData);
                // The manager turns the data into a resource; Changed fires only when that
                // resource differs from the current one, so assigning equal data raises no
                // notification.
                if (!object.Equals((object)resource, (object)FResource)) {
                    FResource = resource;
                    Changed();
                }
            } finally {
                Unlock();
            }
        }
        protected internal TBitmap GetBitmap() => ((TBrushData)(object)FResource).Bitmap;
        protected internal void SetBitmap(TBitmap Value) {
            // Starts from the default data rather than the current data, so setting a bitmap
            // resets color, style and handle to their defaults.
            TBrushData data = Unit.DefBrushData();
            data.Bitmap = Value;
            SetBrushData(data);
        }
        protected internal TColor GetColor() => ((TBrushData)(object)FResource).Color;
        protected internal void SetColor(TColor Value) {
            TBrushData data = GetBrushData();
            data.Color = Value;
            // A clear brush given a color becomes solid, so the new color is actually painted.
            if (data.Style == TBrushStyle.bsClear)
                data.Style = TBrushStyle.bsSolid;
            SetBrushData(data);
        }
        [return: Elrevia.Vcl.Windows.HBRUSH()]
        protected internal uint GetHandle() {
            // Works on the current resource data without cloning, so a created handle is stored
            // there and later calls return it without creating another.
            TBrushData data = (TBrushData)(object)FResource;
            if (data.Handle == 0) {
                Unit.BrushManager.Lock();
                try {
                    // Rechecked after taking the manager lock so that two threads racing past the
                    // first check create only one handle.
                    if (data.Handle == 0) {
                        Elrevia.Vcl.Windows.tagLOGBRUSH logBrush;
                        if ((object)data.Bitmap != null) {
                            logBrush.lbStyle = 3U;
                            // The bitmap is switched to a bmDDB handle before its handle is used
                            // as the brush pattern.
                            data.Bitmap.HandleType = TBitmapHandleType.bmDDB;
                            logBrush.lbHatch = (int)data.Bitmap.Handle;
                        } else {
                            logBrush.lbHatch = 0;
                            switch (data.Style) {
                                case TBrushStyle.bsSolid:
                                    logBrush.lbStyle = 0U;
                                    break;
                                case TBrushStyle.bsClear:
                                    logBrush.lbStyle = 1U;
                                    break;
                                default:
                                    logBrush.lbStyle = 2U;
                                    // Hatch index is the style's byte value minus 2; for example a
                                    // style with byte value 3 yields hatch index 1.
                                    logBrush.lbHatch = (byte)data.Style - 2;
                                    break;
                            }
                        }
                        logBrush.lbColor = (uint)Unit.ColorToRGB(data.Color);
                        data.BrushHandle = Elrevia.Vcl.Windows.Unit.CreateBrushIndirect(ref logBrush);
                    }
                } finally {
                    Unit.BrushManager.Unlock();
                }
            }
            return (uint)data.Handle;
        }
        protected internal void SetHandle([Elrevia.Vcl.Windows.HBRUSH()] uint Value) {
            // Like SetBitmap, this starts from default data, so only the given handle is kept.
            TBrushData data = Unit.DefBrushData();
            data.BrushHandle = Value;
            SetBrushData(data);
        }
        protected internal TBrushStyle GetStyle() => ((TBrushData)(object)FResource).Style;
        protected internal void SetStyle(TBrushStyle Value) {
            TBrushData data = GetBrushData();
            data.Style = Value;
            // Choosing the clear style resets the color to 16777215, the same value the Color
            // property declares as its default.
            if (data.Style == TBrushStyle.bsClear)
                data.Color = (TColor)16777215;
            SetBrushData(data);
        }
        public TBrush() {
            // Each new brush starts with the manager's resource for the default data.
            FResource = Unit.BrushManager.EnterResource(Unit.DefBrushData());
        }
        public override void Assign(System.MarshalByRefObject Source) {
            if ((object)Source is TBrush) {
                // Both brushes stay locked while the data is copied; the return inside the inner
                // try still runs both finally blocks, so each lock is released.
                Lock();
                try {
                    TBrush brush = (TBrush)(object)Source;
                    brush.Lock();
                    try {
                        SetBrushData((TBrushData)(object)brush.FResource);
                        return;
                    } finally {
                        brush.Unlock();
                    }
                    
                } finally {
                    Unlock();
                }
            }
            // Sources that are not a TBrush are handed to the base class.
            base.Assign(Source);
        }
        [BrowsableAttribute(false)]
        public TBitmap Bitmap {
            get => GetBitmap();
            set => SetBitmap(value);
        }
        [BrowsableAttribute(false)]
        public uint Handle {
            [return: Elrevia.Vcl.Windows.HBRUSH()]
            get => GetHandle();
            [param: Elrevia.Vcl.Windows.HBRUSH()]
            set => SetHandle(value);
        }
        [DefaultValueAttribute(16777215)]
        [BrowsableAttribute(true)]
        public TColor Color {
            get => GetColor();
            set => SetColor(value);
        }
        [DefaultValueAttribute((short)0)]
        [BrowsableAttribute(true)]
        public TBrushStyle Style {
            get => GetStyle();
            set => SetStyle(value);
        }

        /// <summary>
        /// Runs Unit's static constructor first, so the brush manager and default data exist before
        /// any brush is built.
        /// </summary>
        static TBrush() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public class MetaTBrush : TGraphicsObject.MetaTGraphicsObject {

            // Fields
            public static TBrush.MetaTBrush Singleton;

            // Methods
            public MetaTBrush() {
                // Records TBrush as the instance type and the graphics-object metaclass as the
                // parent.
                this.FInstanceTypeHandle = typeof(TBrush).TypeHandle;
                this.FClassParent = TGraphicsObject.MetaTGraphicsObject.Instance;
            }

            static MetaTBrush() {
                // The singleton is created before TBrush's static constructor runs, so Unit is
                // initialized through that chain.
                TBrush.MetaTBrush.Singleton = new TBrush.MetaTBrush();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBrush).TypeHandle);
            }

            /// <summary>
            /// Produces a new TBrush with the default data.
            /// </summary>
            public override object __n44d8890f883820620ec58307() => new TBrush();
        }
    }
}
