/*
 * Abstract base for images in a Delphi-style VCL layer. Subclasses supply drawing, size,
 * emptiness, and stream and clipboard formats. The base builds file loading and saving, change
 * notification, equality and the streamed "Data" property on top of those members. Changed sets
 * FModified and raises the single OnChange handler, and the Modified and Transparent setters reach
 * it. Both equality and the DefineProperties decision serialise graphics through WriteData into
 * memory streams and compare the bytes. Generic persistence and object services are delegated to
 * TPersistentHelper and TObjectHelper.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.Graphics {
    public abstract class TGraphic : MarshalByRefObject, IStreamPersist, IPersistentVirtuals {
        internal TNotifyEvent FOnChange;
        internal TProgressEvent FOnProgress;
        internal bool FModified;
        internal bool FTransparent;
        internal bool FPaletteModified;

        static TGraphic() {
            // Runs Unit's static constructor before any TGraphic is used, because Equals relies on
            // Unit.CompareBuffer.
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TGraphic() {
            TPersistentHelper.Create(this);
        }

        protected internal abstract void Draw(TCanvas ACanvas, [In] TRect Rect);
        protected internal abstract bool GetEmpty();
        protected internal abstract int GetHeight();
        protected internal abstract int GetWidth();
        protected internal abstract void SetHeight(int Value);
        protected internal abstract void SetWidth(int Value);
        public abstract void LoadFromStream(TStream Stream);
        public abstract void SaveToStream(TStream Stream);
        public abstract void LoadFromClipboardFormat(ushort AFormat, int AData, [HPALETTE] uint APalette);
        public abstract void SaveToClipboardFormat(ref ushort AFormat, ref int AData, [HPALETTE] ref uint APalette);

        /// <summary>
        /// The stream is freed in the finally block even when LoadFromStream throws, so a failed
        /// load does not leave the file open.
        /// </summary>
        public virtual void LoadFromFile([In] string Filename) {
            TStream Stream = new TFileStream(Filename, 32);
            try {
                LoadFromStream(Stream);
            } finally {
                Stream.Free();
            }
        }

        /// <summary>
        /// Mirrors LoadFromFile: SaveToStream writes into a new file stream, and that stream is
        /// freed whether or not the save throws.
        /// </summary>
        public virtual void SaveToFile([In] string Filename) {
            TStream Stream = new TFileStream(Filename, 65535);
            try {
                SaveToStream(Stream);
            } finally {
                Stream.Free();
            }
        }

        [Browsable(false)]
        public bool Empty => GetEmpty();

        [Browsable(false)]
        public int Height {
            get => GetHeight();
            set => SetHeight(value);
        }

        [Browsable(false)]
        public bool Modified {
            get => FModified;
            set => SetModified(value);
        }

        [Browsable(false)]
        public uint Palette {
            [return: HPALETTE]
            get => GetPalette();
            [param: HPALETTE]
            set => SetPalette(value);
        }

        [Browsable(false)]
        public bool PaletteModified {
            get => FPaletteModified;
            set => FPaletteModified = value;
        }

        [Browsable(false)]
        public bool Transparent {
            get => GetTransparent();
            set => SetTransparent(value);
        }

        [Browsable(false)]
        public int Width {
            get => GetWidth();
            set => SetWidth(value);
        }

        /// <summary>
        /// Setting true goes through Changed, so OnChange fires even if the flag was already true.
        /// Setting false only clears the flag and raises no notification.
        /// </summary>
        internal void SetModified(bool Value) {
            if (Value) {
                Changed(this);
            } else {
                FModified = false;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnChange() => FOnChange;

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnChange(TNotifyEvent Value) => FOnChange = Value;

        /// <summary>
        /// Holds at most one handler. Add replaces the stored handler instead of combining with it.
        /// Remove clears it only when the same delegate reference is stored: after adding A then B,
        /// only B remains, and removing A leaves B in place.
        /// </summary>
        [Browsable(false)]
        public event TNotifyEvent OnChange {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnChange(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if (ReferenceEquals(get_OnChange(), value)) set_OnChange(null);
            }
        }

        /// <summary>
        /// FModified is set before the handler runs, so the handler already sees Modified as true.
        /// The handler receives this graphic, not the Sender argument.
        /// </summary>
        protected internal virtual void Changed(object Sender) {
            FModified = true;
            if (FOnChange != null) FOnChange(this);
        }

        /// <summary>
        /// With an ancestor, Data is written only when this graphic differs from it. A non-TGraphic
        /// ancestor becomes null through "as", Equals returns false, and Data is written. Without
        /// an ancestor, Data is written whenever the graphic is not empty.
        /// </summary>
        protected internal virtual void DefineProperties(TFiler Filer) {
            Filer.DefineBinaryProperty("Data", ReadData, WriteData,
                Filer.Ancestor != null ? !Equals(Filer.Ancestor as TGraphic) : !Empty);
        }

        /// <summary>
        /// Graphics of different runtime classes are never equal. If either one is empty, they are
        /// equal only when both are. Otherwise each is fully serialised through WriteData and
        /// compared byte for byte, so the cost grows with image size.
        /// </summary>
        protected internal virtual bool Equals(TGraphic Graphic) {
            if (Graphic == null || !Equals(ClassType(), Graphic.ClassType())) return false;
            bool result = true;
            if (Empty || Graphic.Empty) {
                result = Empty && Graphic.Empty;
            } else if (result) {
                TMemoryStream MyStream = new TMemoryStream();
                try {
                    WriteData(MyStream);
                    TMemoryStream TheirStream = new TMemoryStream();
                    try {
                        Graphic.WriteData(TheirStream);
                        // Sizes are checked first so that CompareBuffer only runs when both
                        // buffers are MyStream.Size bytes long. For example, sizes of 120 and 118
                        // give false without reading any bytes.
                        result = MyStream.Size == TheirStream.Size && Unit.CompareBuffer(MyStream.Memory, TheirStream.Memory,
                            (int) MyStream.Size);
                    } finally {
                        TheirStream.Free();
                    }
                } finally {
                    MyStream.Free();
                }
            }

            return result;
        }

        /// <summary>
        /// The base has no palette and returns 0; SetPalette below ignores its value. Palette
        /// therefore reads 0 unless a subclass overrides both members.
        /// </summary>
        [return: HPALETTE]
        protected internal virtual uint GetPalette() => 0;

        protected internal virtual bool GetTransparent() => FTransparent;

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TProgressEvent get_OnProgress() => FOnProgress;

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnProgress(TProgressEvent Value) => FOnProgress = Value;

        /// <summary>
        /// Same single-handler rules as OnChange: add replaces the stored handler, and remove
        /// clears it only on a reference match.
        /// </summary>
        [Browsable(false)]
        public event TProgressEvent OnProgress {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnProgress(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if (ReferenceEquals(get_OnProgress(), value)) set_OnProgress(null);
            }
        }

        /// <summary>
        /// Unlike Changed, the caller's Sender is passed through unchanged. With no handler the
        /// call does nothing.
        /// </summary>
        protected internal virtual void Progress(object Sender, TProgressStage Stage, byte PercentDone, bool RedrawNow,
            [In] TRect R, [In] string Msg) {
            if (FOnProgress != null) FOnProgress(Sender, Stage, PercentDone, RedrawNow, R, Msg);
        }

        protected internal virtual void ReadData(TStream Stream) {
            LoadFromStream(Stream);
        }

        protected internal virtual void SetPalette([HPALETTE] uint Value) { }

        /// <summary>
        /// Changed runs only when the value actually differs, so assigning the current value
        /// neither sets Modified nor raises OnChange.
        /// </summary>
        protected internal virtual void SetTransparent(bool Value) {
            if (Value != FTransparent) {
                FTransparent = Value;
                Changed(this);
            }
        }

        protected internal virtual void WriteData(TStream Stream) {
            SaveToStream(Stream);
        }

        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaTGraphic : TMetaClass {
            public static MetaTGraphic Instance;

            static MetaTGraphic() {
                Instance = new MetaTGraphic();
                RuntimeHelpers.RunClassConstructor(typeof(TGraphic).TypeHandle);
            }

            public virtual object __n44d8890f883820620ec58307() {
                return Activator.CreateInstance(typeof(TGraphic));
            }

            /// <summary>
            /// Records TGraphic's type handle, which identifies the class this metaclass describes.
            /// </summary>
            public MetaTGraphic() {
                FInstanceTypeHandle = typeof(TGraphic).TypeHandle;
            }
        }

        protected internal virtual void AssignTo(MarshalByRefObject Dest) => TPersistentHelper.AssignTo(this, Dest);

        /// <summary>
        /// Explicit interface members forward to the protected virtuals, so subclass overrides are
        /// reached when callers go through IPersistentVirtuals.
        /// </summary>
        void IPersistentVirtuals.AssignTo(MarshalByRefObject Dest) {
            AssignTo(Dest);
        }

        protected internal virtual MarshalByRefObject GetOwner() => TPersistentHelper.GetOwner(this);

        MarshalByRefObject IPersistentVirtuals.GetOwner() {
            return GetOwner();
        }

        void IPersistentVirtuals.DefineProperties(TFiler Filer) {
            DefineProperties(Filer);
        }

        /// <summary>
        /// Assign, GetNamePath and GetRootDesigner are handed to TPersistentHelper with this
        /// graphic as the target.
        /// </summary>
        public virtual void Assign(MarshalByRefObject Source) => TPersistentHelper.Assign(this, Source);

        public virtual string GetNamePath() => TPersistentHelper.GetNamePath(this);

        public virtual IDesignerNotify GetRootDesigner() => TPersistentHelper.GetRootDesigner(this);

        public void Free() => TObjectHelper.Free(this);

        [return: TAliasType(typeof(TClass))]
        public TMetaClass ClassType() => TObjectHelper.ClassType(this);

        /// <summary>
        /// Class-level queries are static and take the metaclass as Self, so they work without a
        /// TGraphic instance.
        /// </summary>
        public static string ClassName(MetaTGraphic Self) => TObjectHelper.ClassName(Self);

        public static bool ClassNameIs(MetaTGraphic Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);

        [return: TAliasType(typeof(TClass))]
        public static TMetaClass ClassParent(MetaTGraphic Self) => TObjectHelper.ClassParent(Self);

        public static Type ClassInfo(MetaTGraphic Self) => TObjectHelper.ClassInfo(Self);

        public static bool InheritsFrom(MetaTGraphic Self, TMetaClass AClass) => TObjectHelper.InheritsFrom(Self, AClass);

        public static MemberInfo MethodAddress(MetaTGraphic Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);

        public static string MethodName(MetaTGraphic Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);

        /// <summary>
        /// Instance-level services such as FieldAddress and Dispatch pass this graphic to
        /// TObjectHelper.
        /// </summary>
        public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);

        public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);
    }
}
