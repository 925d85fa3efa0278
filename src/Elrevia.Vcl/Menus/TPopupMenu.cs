/*
 * Implements popup menus, plus a growable bit set and two exception types. Each TPopupMenu adds
 * itself to the shared Unit.PopupList when constructed and removes itself on Dispose. TPopupList
 * owns one hidden window, which exists only while the list has entries. Popup passes that window
 * to TrackPopupMenu, so the menu's command, init, select, help, draw, measure and menu-character
 * messages reach TPopupList.WndProc. WndProc offers each message to the registered menus in list
 * order and stops at the first menu that claims it; unclaimed messages go to DefWindowProc. TBits
 * packs bits 32 to an int word and grows when written past its size.
 */
#pragma warning disable 1591, 1573, 219, 168, 162

using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;

namespace Elrevia.Vcl.Windows
{
    #region TagMENUITEMINFO
    /// <summary>
    /// TagMENUITEMINFO
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
    public struct tagMENUITEMINFO
    {
        /// <summary>
        /// The struct uses sequential layout with one-byte packing and an automatic character set,
        /// so the order and width of these fields decide the marshalled layout. Reordering or
        /// retyping any field changes what native code receives.
        /// </summary>
        public uint cbSize;
        
        public uint fMask;
        
        public uint fType;
        
        public uint fState;
        
        public uint wID;
        
        public uint hSubMenu;
        
        public uint hbmpChecked;
        
        public uint hbmpUnchecked;
        
        public uint dwItemData;
        
        /// <summary>
        /// dwTypeData is declared as IntPtr, so it is pointer-sized on every platform; every other
        /// field is a 32-bit uint.
        /// </summary>
        public IntPtr dwTypeData;
        
        public uint cch;
        
        public uint hbmpItem;
        
        /// <summary>
        /// Forces the class constructor of the namespace's Unit to run, so unit-level
        /// initialization finishes before this struct is first used.
        /// </summary>
        static tagMENUITEMINFO()
        {
            #region Initialization
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
            #endregion
        }
    }
    #endregion
}

namespace Elrevia.Vcl.Classes
{
    #region EBitsError
    /// <summary>
    /// EBitsError
    /// </summary>
    public class EBitsError : Exception
    {
        #region Class methods
        /// <summary>
        /// Class-level constructors take the metaclass as Self, so the metaclass passed decides
        /// which exception type is built. Message formatting and help-context handling are done by
        /// ExceptionHelper.
        /// </summary>
        public static Exception CreateFmt(EBitsError.MetaEBitsError Self, [In]string Msg, [In]params object[] Args)
        {
            return ExceptionHelper.CreateFmt(Self, Msg, Args);
        }
        
        public static Exception CreateHelp(EBitsError.MetaEBitsError Self, [In]string Msg, int AHelpContext)
        {
            return ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
        }
        
        public static Exception CreateFmtHelp(EBitsError.MetaEBitsError Self, [In]string Msg, [In]object[] Args, int AHelpContext)
        {
            return ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);
        }
        #endregion
        
        #region Methods
        /// <summary>
        /// Reads the HResult through ExceptionHelper with this instance.
        /// </summary>
        public int HResult()
        {
            return ExceptionHelper.HResult(this);
        }
        #endregion
        
        #region Base methods
        /// <summary>
        /// This member and the TObject-style members after it forward to TObjectHelper, passing
        /// either this instance or the metaclass, so their behaviour comes from TObjectHelper.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }
        
        [return : TAliasType(typeof(TClass))]
        public Elrevia.Delphi.System.TMetaClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }
        
        public static string ClassName(EBitsError.MetaEBitsError Self)
        {
            return TObjectHelper.ClassName(Self);
        }
        
        public static bool ClassNameIs(EBitsError.MetaEBitsError Self, [In]string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        
        [return : TAliasType(typeof(TClass))]
        public static Elrevia.Delphi.System.TMetaClass ClassParent(EBitsError.MetaEBitsError Self)
        {
            return TObjectHelper.ClassParent(Self);
        }
        
        public static Type ClassInfo(EBitsError.MetaEBitsError Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }
        
        public static bool InheritsFrom(EBitsError.MetaEBitsError Self, Elrevia.Delphi.System.TMetaClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        public static MemberInfo MethodAddress(EBitsError.MetaEBitsError Self, [In]string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        
        public static string MethodName(EBitsError.MetaEBitsError Self, MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }
        
        public object FieldAddress([In]string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }
        
        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }
        #endregion

        #region EBitsError.MetaEBitsError
        /// <summary>
        /// EBitsError.MetaEBitsError, Class type
        /// </summary>
        [ComVisibleAttribute(false)]
        [CLSCompliantAttribute(false)]
        public class MetaEBitsError : Elrevia.Delphi.System.TMetaClass
        {
            /// <summary>
            /// Singleton metaclass, created by the static constructor below; pass Instance wherever
            /// the class itself is needed as a value.
            /// </summary>
            public static EBitsError.MetaEBitsError Instance;
            public MetaEBitsError()
            {
                #region Instance initializer
                // Binding FInstanceTypeHandle to EBitsError is what ties this metaclass to the
                // exception class.
                FInstanceTypeHandle = typeof(Elrevia.Vcl.Classes.EBitsError).TypeHandle;
                #endregion
            }
            
            static MetaEBitsError()
            {
                #region Static construction
                Instance = new Elrevia.Vcl.Classes.EBitsError.MetaEBitsError();
                // Instance is assigned before the EBitsError class constructor is forced to run,
                // so Instance is already set by the time that constructor runs.
                RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.EBitsError).TypeHandle);
                #endregion
            }
            
            #region Virtual methods
            /// <summary>
            /// These three factory overloads match the three EBitsError constructors one for one,
            /// so a metaclass value can create an exception without naming the class.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307()
            {
                return new EBitsError();
            }
            
            public virtual object __n44d8890f883820620ec58307(string message)
            {
                return new EBitsError(message);
            }
            
            public virtual object __n44d8890f883820620ec58307(string message, Exception innerException)
            {
                return new EBitsError(message, innerException);
            }
            #endregion
        }
        #endregion
        #region Constructors
        /// <summary>
        /// The constructors only pass message and inner exception to Exception.
        /// </summary>
        public EBitsError()
        {
        }
        
        public EBitsError(string message) : base (message)
        {
        }
        
        public EBitsError(string message, Exception innerException) : base (message, innerException)
        {
        }
        #endregion
        
        /// <summary>
        /// Runs the Classes unit's initialization before EBitsError is first used.
        /// </summary>
        static EBitsError()
        {
            #region Initialization
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
            #endregion
        }
    }
    #endregion

    #region TBits
    /// <summary>
    /// TBits
    /// </summary>
    public class TBits
    {
        /// <summary>
        /// Bit count reported by Size; indices 0 through FSize - 1 are in range, and GetBit reports
        /// false for anything at or beyond FSize.
        /// </summary>
        internal int FSize;
        
        /// <summary>
        /// Packed storage: bit Index lives in word Index / 32 at position Index % 32. It stays null
        /// until SetSize first allocates it.
        /// </summary>
        internal int[] FBits;
        
        #region Internal methods
        /// <summary>
        /// Throws an EBitsError whose text comes from the RTLConsts index-error resource string;
        /// SetSize calls it for a negative size.
        /// </summary>
        internal void Error()
        {
            throw new EBitsError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SBitsIndexError"));
        }
        
        internal void SetSize(int Value)
        {
            // Assigning the current size does nothing.
            if (Value != Size)
            {
                // Error throws, so a negative Value never reaches the allocation below.
                if (Value < 0)
                    Error();
                // NewBitsSize and OldBitsSize are compared to decide whether the array must be
                // reallocated. For example, growing from Size 0 to Value 40 gives (40 + 31) / 32 *
                // 4 = 8 against 0, so the array is reallocated. Growing from 33 to 40 gives 8 both
                // times, so only FSize changes.
                int NewBitsSize = (Value + 32 - 1) / 32 * 4;
                int OldBitsSize = (Size + 32 - 1) / 32 * 4;
                if (NewBitsSize != OldBitsSize)
                {
                    int[] Temp;
                    int[] OldBits;
                    int NewLength;
                    OldBits = FBits;
                    NewLength = NewBitsSize;
                    if (NewBitsSize < 0)
                    {
                        NewLength = 0;
                    }
                    // A fresh array is zero-filled, so any words added by growth start with every
                    // bit clear.
                    Temp = new int[NewLength];
                    // Existing words are kept by copying the shorter of the old length and the new
                    // size; words beyond the new length are dropped.
                    if ((NewBitsSize > 0) && (OldBits != null))
                    {
                        int CopyCount;
                        CopyCount = OldBits.Length;
                        // Example: shrinking from an 8-word array to NewBitsSize 4 copies only the
                        // first 4 words.
                        if (CopyCount > NewBitsSize)
                            CopyCount = NewBitsSize;
                        if (CopyCount > 0)
                            Array.Copy(OldBits, Temp, CopyCount);
                    }
                    FBits = Temp;
                }
                // FSize is updated even when the array length stays the same.
                FSize = Value;
            }
        }
        
        /// <summary>
        /// A write at or past Size first grows the set to Index + 1. For example, SetBit(37, true)
        /// on an empty set makes Size 38, then sets bit 5 of word 1.
        /// </summary>
        internal void SetBit(int Index, bool Value)
        {
            if (Index >= FSize)
                SetSize(Index + 1);
            int I;
            I = Index / 32;
            // Setting ORs the mask into the word and clearing ANDs with its complement, so the
            // other 31 bits of the word are left as they were.
            if (Value)
                FBits[I] = FBits[I] | (1 << Index % 32);
            else
                FBits[I] = FBits[I] & ~(1 << Index % 32);
        }
        
        /// <summary>
        /// Reads at or past Size return false and, unlike writes, do not grow the set.
        /// </summary>
        internal bool GetBit(int Index)
        {
            bool Result;
            if (Index >= FSize)
            {
                Result = false;
                return Result;
            }
            else
            {
                Result = (FBits[Index / 32] & (1 << Index % 32)) != 0;
                return Result;
            }
        }
        #endregion
        
        #region Methods
        /// <summary>
        /// Returns the lowest clear bit index below Size, or Size when every in-range bit is set,
        /// so the result can be used directly as the next index to fill.
        /// </summary>
        public int OpenBit()
        {
            int Result;
            int I;
            int Limit;
            // Limit is the index of the last word that holds in-range bits. For Size 0 it is -1,
            // the scan is skipped, and the method returns 0.
            Limit = (Size + 32 - 1) / 32 - 1;
            I = 0;
            if (I <= Limit)
            {
                // Limit becomes an exclusive bound, so the do-while visits words 0 through the
                // last in-range word.
                Limit = Limit + 1;
                do
                {
                    // A word equal to -1 has all 32 bits set and cannot contain a clear bit, so it
                    // is skipped without scanning.
                    if (FBits[I] != -1)
                    {
                        int b;
                        int C;
                        int J;
                        b = FBits[I];
                        C = 0;
                        do
                        {
                            if ((b & (1 << C)) == 0)
                            {
                                J = (I << 5) + C;
                                // A clear bit found at or past Size means every in-range bit is
                                // set. For example, with Size 40 and bits 0 to 39 set, word 0 is
                                // skipped, word 1's first clear bit is C = 8, J = 40, and the
                                // method returns 40.
                                if (J < Size)
                                {
                                    Result = J;
                                    return Result;
                                }
                                else
                                {
                                    Result = Size;
                                    return Result;
                                }
                            }
                            C = C + 1;
                        }
                        while (C != 32);
                    }
                    I = I + 1;
                }
                while (I != Limit);
            }
            Result = Size;
            return Result;
        }
        #endregion
        
        #region Properties
        /// <summary>
        /// Reading through the Bits indexer never grows the set; writing can grow it, as SetBit
        /// does.
        /// </summary>
        [IndexerName("Bits")]
        [Browsable(false)]
        public bool this[int Index]
        {
            get
            {
                return GetBit(Index);
            }
            set
            {
                SetBit(Index, value);
            }
        }
        
        /// <summary>
        /// The Size setter goes through SetSize, so it can reallocate storage or throw for a
        /// negative value.
        /// </summary>
        [Browsable(false)]
        public int Size
        {
            get
            {
                return FSize;
            }
            set
            {
                SetSize(value);
            }
        }
        #endregion
        
        #region Base methods
        public void Free()
        {
            TObjectHelper.Free(this);
        }
        
        [return : TAliasType(typeof(TClass))]
        public Elrevia.Delphi.System.TMetaClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }
        
        public static string ClassName(TBits.MetaTBits Self)
        {
            return TObjectHelper.ClassName(Self);
        }
        
        public static bool ClassNameIs(TBits.MetaTBits Self, [In]string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        
        [return : TAliasType(typeof(TClass))]
        public static Elrevia.Delphi.System.TMetaClass ClassParent(TBits.MetaTBits Self)
        {
            return TObjectHelper.ClassParent(Self);
        }
        
        public static Type ClassInfo(TBits.MetaTBits Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }
        
        public static bool InheritsFrom(TBits.MetaTBits Self, Elrevia.Delphi.System.TMetaClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        public static MemberInfo MethodAddress(TBits.MetaTBits Self, [In]string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        
        public static string MethodName(TBits.MetaTBits Self, MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }
        
        public object FieldAddress([In]string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }
        
        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }
        #endregion

        #region TBits.MetaTBits
        /// <summary>
        /// TBits.MetaTBits, Class type
        /// </summary>
        [ComVisibleAttribute(false)]
        [CLSCompliantAttribute(false)]
        public class MetaTBits : Elrevia.Delphi.System.TMetaClass
        {
            /// <summary>
            /// Singleton metaclass for TBits, created in the static constructor below.
            /// </summary>
            public static TBits.MetaTBits Instance;
            public MetaTBits()
            {
                #region Instance initializer
                FInstanceTypeHandle = typeof(Elrevia.Vcl.Classes.TBits).TypeHandle;
                #endregion
            }
            
            static MetaTBits()
            {
                #region Static construction
                Instance = new Elrevia.Vcl.Classes.TBits.MetaTBits();
                RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.TBits).TypeHandle);
                #endregion
            }
            
            #region Virtual methods
            /// <summary>
            /// Factory that creates a TBits through the parameterless constructor.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307()
            {
                return new TBits();
            }
            #endregion
        }
        #endregion

        #region Constructors
        public TBits()
        {
        }
        #endregion
        
        /// <summary>
        /// Runs the Classes unit's initialization before TBits is first used.
        /// </summary>
        static TBits()
        {
            #region Initialization
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
            #endregion
        }
    }
    #endregion
}

namespace Elrevia.Vcl.Menus
{
    #region EMenuError
    /// <summary>
    /// EMenuError
    /// </summary>
    public class EMenuError : Exception
    {
        #region Class methods
        /// <summary>
        /// Like the other exception class, these class-level constructors build the exception type
        /// chosen by the metaclass Self, with ExceptionHelper doing the formatting and help-context
        /// work.
        /// </summary>
        public static Exception CreateFmt(EMenuError.MetaEMenuError Self, [In]string Msg, [In]params object[] Args)
        {
            return ExceptionHelper.CreateFmt(Self, Msg, Args);
        }
        
        public static Exception CreateHelp(EMenuError.MetaEMenuError Self, [In]string Msg, int AHelpContext)
        {
            return ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
        }
        
        public static Exception CreateFmtHelp(EMenuError.MetaEMenuError Self, [In]string Msg, [In]object[] Args, int AHelpContext)
        {
            return ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);
        }
        #endregion
        
        #region Methods
        public int HResult()
        {
            return ExceptionHelper.HResult(this);
        }
        #endregion
        
        #region Base methods
        /// <summary>
        /// These TObject-style members forward to TObjectHelper with this instance or the
        /// metaclass.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }
        
        [return : TAliasType(typeof(TClass))]
        public Elrevia.Delphi.System.TMetaClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }
        
        public static string ClassName(EMenuError.MetaEMenuError Self)
        {
            return TObjectHelper.ClassName(Self);
        }
        
        public static bool ClassNameIs(EMenuError.MetaEMenuError Self, [In]string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        
        [return : TAliasType(typeof(TClass))]
        public static Elrevia.Delphi.System.TMetaClass ClassParent(EMenuError.MetaEMenuError Self)
        {
            return TObjectHelper.ClassParent(Self);
        }
        
        public static Type ClassInfo(EMenuError.MetaEMenuError Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }
        
        public static bool InheritsFrom(EMenuError.MetaEMenuError Self, Elrevia.Delphi.System.TMetaClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        public static MemberInfo MethodAddress(EMenuError.MetaEMenuError Self, [In]string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        
        public static string MethodName(EMenuError.MetaEMenuError Self, MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }
        
        public object FieldAddress([In]string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }
        
        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }
        #endregion

        #region EMenuError.MetaEMenuError
        /// <summary>
        /// EMenuError.MetaEMenuError, Class type
        /// </summary>
        [ComVisibleAttribute(false)]
        [CLSCompliantAttribute(false)]
        public class MetaEMenuError : Elrevia.Delphi.System.TMetaClass
        {
            /// <summary>
            /// Singleton metaclass for EMenuError, created before the EMenuError class constructor
            /// is forced to run.
            /// </summary>
            public static EMenuError.MetaEMenuError Instance;
            public MetaEMenuError()
            {
                #region Instance initializer
                FInstanceTypeHandle = typeof(Elrevia.Vcl.Menus.EMenuError).TypeHandle;
                #endregion
            }
            
            static MetaEMenuError()
            {
                #region Static construction
                Instance = new Elrevia.Vcl.Menus.EMenuError.MetaEMenuError();
                RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Menus.EMenuError).TypeHandle);
                #endregion
            }
            
            #region Virtual methods
            /// <summary>
            /// Factory overloads that match the three EMenuError constructors one for one.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307()
            {
                return new EMenuError();
            }
            
            public virtual object __n44d8890f883820620ec58307(string message)
            {
                return new EMenuError(message);
            }
            
            public virtual object __n44d8890f883820620ec58307(string message, Exception innerException)
            {
                return new EMenuError(message, innerException);
            }
            #endregion
        }
        #endregion

        #region Constructors
        public EMenuError()
        {
        }
        
        public EMenuError(string message) : base (message)
        {
        }
        
        public EMenuError(string message, Exception innerException) : base (message, innerException)
        {
        }
        #endregion
        
        /// <summary>
        /// Runs the Menus unit's initialization before EMenuError is first used.
        /// </summary>
        static EMenuError()
        {
            #region Initialization
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
            #endregion
        }
    }
    #endregion

    #region TPopupList
    /// <summary>
    /// TPopupList
    /// </summary>
    public class TPopupList : Elrevia.Vcl.Classes.TList
    {
        /// <summary>
        /// Handle of the hidden window created by AllocateHWnd. It is meaningful only while the
        /// list holds at least one popup, and Popup passes it to TrackPopupMenu as the owner
        /// window.
        /// </summary>
        protected internal uint FWindow;
        
        #region Internal methods
        /// <summary>
        /// Window procedure handed to AllocateHWnd. Exceptions from WndProc are caught here and
        /// passed to Application.HandleException, so they do not escape into the window procedure.
        /// </summary>
        protected internal void MainWndProc(ref Elrevia.Vcl.Messages.TMessage Message)
        {
            try
            {
                WndProc(ref Message);
            }
            #region Exception
            catch (Exception exception)
            {
                object tempExceptObject;
                // Objects thrown that do not derive from Exception arrive wrapped in
                // RuntimeWrappedException. They are unwrapped so the handler sees the object that
                // was actually thrown.
                tempExceptObject = (((exception) is RuntimeWrappedException)) ? ((RuntimeWrappedException)(exception)).WrappedException : exception;
                // FExceptObject is set only while HandleException runs and is cleared afterwards,
                // so no exception object is left behind once the message is handled.
                Elrevia.Delphi.System.Unit.FExceptObject = tempExceptObject;
                Forms.Unit.Application.HandleException(this);
                Elrevia.Delphi.System.Unit.FExceptObject = null;
            }
            #endregion
        }
        
        /// <summary>
        /// Each handled case walks the registered popups in list order and returns as soon as one
        /// claims the message. A return skips the DefWindowProc call at the end, so Message.Result
        /// keeps whatever the handler set. Unclaimed messages break out of the switch and fall
        /// through to DefWindowProc.
        /// </summary>
        protected internal virtual void WndProc(ref Elrevia.Vcl.Messages.TMessage Message)
        {
            int I;
            int Cnt;
            TMenuItem Item;
            Elrevia.Vcl.Graphics.TCanvas Canvas;
            TPopupMenu Popup;
            int ItemIndex;
            TFindItemKind FindKind;
            int W, H;
            int SavedDC;
            int HelpCtx;
            uint DC;
            Elrevia.Vcl.Messages.TWMMeasureItem MeasureItem;
            Elrevia.Vcl.Windows.tagMEASUREITEMSTRUCT MI;
            Elrevia.Vcl.Messages.TWMInitMenuPopup Msg;
            Elrevia.Vcl.Messages.TWMMenuSelect Sel;
            Elrevia.Vcl.Windows.tagHELPINFO HelpInfo;
            Elrevia.Vcl.Windows.tagDRAWITEMSTRUCT DIS;
            switch (Message.Msg)
            {
                case 273:
                    Cnt = Count;
                    for (I = 0; I < Cnt; I++)
                    {
                        // WParam is truncated to 16 bits before it is offered as a command id; the
                        // first popup whose DispatchCommand returns true ends the search.
                        if ((this[I] as TPopupMenu).DispatchCommand((ushort)(Message.WParam)))
                        {
                            return;
                        }
                    }
                    break;
                
                case 279:
                    // The TWMInitMenuPopup wrapper exposes the handle of the menu that is opening,
                    // and the popup that owns that handle handles it through DispatchPopup.
                    Msg = new Elrevia.Vcl.Messages.TWMInitMenuPopup(Message);
                    Cnt = Count;
                    for (I = 0; I < Cnt; I++)
                    {
                        if ((this[I] as TPopupMenu).DispatchPopup(Msg.MenuPopup))
                        {
                            return;
                        }
                    }
                    break;
                
                case 287:
                    Sel = new Elrevia.Vcl.Messages.TWMMenuSelect(Message);
                    FindKind = TFindItemKind.fkCommand;
                    // When bit 16 of MenuFlag is set, the selection is looked up by submenu
                    // handle, obtained through GetSubMenu from the parent menu and item position.
                    // Otherwise IDItem is searched as a command id. A zero Menu handle searches
                    // for -1.
                    if ((Sel.MenuFlag & 16) != 0)
                        FindKind = TFindItemKind.fkHandle;
                    Cnt = Count;
                    for (I = 0; I < Cnt; I++)
                    {
                        if (FindKind == TFindItemKind.fkHandle)
                            if (Sel.Menu != 0)
                                ItemIndex = (int)(Windows.Unit.GetSubMenu(Sel.Menu, Sel.IDItem));
                            else
                                ItemIndex = -1;
                        else
                            ItemIndex = Sel.IDItem;
                        // The first popup holding the selected item sets Application.Hint to that
                        // item's long hint and stops processing.
                        Item = (this[I] as TPopupMenu).FindItem(ItemIndex, FindKind);
                        if (Item != null)
                        {
                            Forms.Unit.Application.Hint = (Controls.Unit.GetLongHint(Item.Hint));
                            return;
                        }
                    }
                    // No popup owns the selection, so any previous hint is cleared before default
                    // processing.
                    Forms.Unit.Application.Hint = ("");
                    break;
                
                case 83:
                    HelpInfo = new Elrevia.Vcl.Messages.TWMHelp(Message).HelpInfo;
                    Cnt = Count;
                    for (I = 0; I < Cnt; I++)
                    {
                        // A help request on a popup's own handle uses its root Items. Otherwise
                        // the popup searches its submenus for an item with that handle.
                        if (HelpInfo.hItemHandle == (int)(this[I] as TMenu).Handle)
                            Item = (this[I] as TMenu).Items;
                        else
                            Item = (this[I] as TPopupMenu).FindItem(HelpInfo.hItemHandle, TFindItemKind.fkHandle);
                        if (Item != null)
                        {
                            // The help context comes first from the control id; if that gives 0 it
                            // comes from the item handle, and if that is also 0 the active form's
                            // HelpContext is used below.
                            HelpCtx = (int)((this[I] as TMenu).GetHelpContext(HelpInfo.iCtrlId, true));
                            if (HelpCtx == 0)
                                HelpCtx = (int)((this[I] as TMenu).GetHelpContext(HelpInfo.hItemHandle, false));
                            // With no active form the message is consumed: no help is shown and
                            // DefWindowProc is not called.
                            if (Forms.Unit.Screen.ActiveForm == null)
                            {
                                return;
                            }
                            if (HelpCtx == 0)
                                HelpCtx = (int)Forms.Unit.Screen.ActiveForm.HelpContext;
                            // Forms that show the help border icon get HelpCommand with command 8
                            // and the context; other forms use Application.HelpContext.
                            if ((Forms.Unit.Screen.ActiveForm.BorderIcons & Forms.TBorderIcons.biHelp) != 0)
                            {
                                Forms.Unit.Application.HelpCommand(8, HelpCtx);
                                return;
                            }
                            else
                            {
                                Forms.Unit.Application.HelpContext((Elrevia.Vcl.Classes.THelpContext)(HelpCtx));
                                return;
                            }
                        }
                    }
                    break;
                
                case 43:
                    DIS = new Elrevia.Vcl.Messages.TWMDrawItem(Message).DrawItemStruct;
                    Cnt = Count;
                    for (I = 0; I < Cnt; I++)
                    {
                        // Owner-draw requests are matched by command id against each popup's
                        // items.
                        Item = (this[I] as TPopupMenu).FindItem((int)(DIS.itemID), TFindItemKind.fkCommand);
                        if (Item != null)
                        {
                            // A temporary TControlCanvas is pointed at the DC supplied with the
                            // message and given the screen menu font before DrawMenuItem paints.
                            Canvas = new Elrevia.Vcl.Controls.TControlCanvas();
                            try
                            {
                                // SaveDC before drawing and RestoreDC in the finally block keep
                                // font and other selections made while painting from staying in
                                // the system's DC.
                                SavedDC = Windows.Unit.SaveDC(DIS.hDC);
                                try
                                {
                                    Canvas.Handle = DIS.hDC;
                                    Canvas.Font = Forms.Unit.Screen.MenuFont;
                                    // SetConvert converts the low 16 bits of itemState into the
                                    // TOwnerDrawState set that DrawMenuItem takes.
                                    Unit.DrawMenuItem(Item, Canvas, DIS.rcItem, (Elrevia.Vcl.Windows.TOwnerDrawState)(ushort)(Elrevia.Delphi.System.Unit.SetConvert(DIS.itemState & 65535u, 2, 0, 4, 0)));
                                }
                                #region Finally
                                finally
                                {
                                    // The canvas handle is cleared before the DC is restored and
                                    // before Free, so the canvas lets go of a DC it does not own.
                                    Canvas.Handle = 0;
                                    Windows.Unit.RestoreDC(DIS.hDC, SavedDC);
                                }
                                #endregion
                            }
                            #region Finally
                            finally
                            {
                                Canvas.Free();
                            }
                            #endregion
                            return;
                        }
                    }
                    break;
                
                case 44:
                    MeasureItem = new Elrevia.Vcl.Messages.TWMMeasureItem(Message);
                    MI = MeasureItem.MeasureItemStruct;
                    Cnt = Count;
                    for (I = 0; I < Cnt; I++)
                    {
                        // Measure requests are matched by command id like draw requests, but
                        // measuring uses the DC of the list's own hidden window, because the
                        // message carries no DC.
                        Item = (this[I] as TPopupMenu).FindItem((int)(MI.itemID), TFindItemKind.fkCommand);
                        if (Item != null)
                        {
                            DC = Windows.Unit.GetWindowDC(Window);
                            try
                            {
                                Canvas = new Elrevia.Vcl.Controls.TControlCanvas();
                                try
                                {
                                    SavedDC = Windows.Unit.SaveDC(DC);
                                    try
                                    {
                                        Canvas.Handle = DC;
                                        Canvas.Font = Forms.Unit.Screen.MenuFont;
                                        // The width and height already in the structure seed W and
                                        // H, and the item's MeasureItem may change either one.
                                        W = (int)(MI.itemWidth);
                                        H = (int)(MI.itemHeight);
                                        Item.MeasureItem(Canvas, ref W, ref H);
                                        MI.itemWidth = (uint)(W);
                                        MI.itemHeight = (uint)(H);
                                    }
                                    #region Finally
                                    finally
                                    {
                                        Canvas.Handle = 0;
                                        Windows.Unit.RestoreDC(DC, SavedDC);
                                    }
                                    #endregion
                                }
                                #region Finally
                                finally
                                {
                                    Canvas.Free();
                                }
                                #endregion
                            }
                            #region Finally
                            finally
                            {
                                // ReleaseDC sits in the outermost finally block, so the DC from
                                // GetWindowDC is returned even if measuring throws.
                                Windows.Unit.ReleaseDC(Window, DC);
                            }
                            #endregion
                            // The measured size reaches the message only through this assignment
                            // to the wrapper, made after the DC has been released.
                            MeasureItem.MeasureItemStruct = MI;
                            return;
                        }
                    }
                    break;
                
                case 288:
                    Cnt = Count;
                    for (I = 0; I < Cnt; I++)
                    {
                        Popup = this[I] as TPopupMenu;
                        // A popup claims a menu character if LParam is its own handle or the
                        // handle of one of its submenus; ProcessMenuChar then answers it.
                        if (((int)(Popup.Handle) == Message.LParam) || (Popup.FindItem(Message.LParam, TFindItemKind.fkHandle) != null))
                        {
                            Popup.ProcessMenuChar(new Elrevia.Vcl.Messages.TWMMenuChar(Message));
                            return;
                        }
                    }
                    break;
            }
            // Default processing for unclaimed messages and for message numbers not listed above.
            Message.Result = Unit.DefWindowProc(Window, (uint)Message.Msg, Message.WParam, Message.LParam);
        }
        #endregion
        
        #region Methods
        /// <summary>
        /// The hidden window is created before the first popup is added, so it exists as soon as
        /// any menu is registered. Later adds reuse it.
        /// </summary>
        public void Add(TPopupMenu Popup)
        {
            if (Count == 0)
                FWindow = WinUtils.Unit.AllocateHWnd(new Elrevia.Vcl.WinUtils.TWndMethod(MainWndProc));
            base.Add(Popup);
        }
        
        /// <summary>
        /// The window is released only after the removal leaves the list empty; removing a popup
        /// while others remain keeps it.
        /// </summary>
        public void Remove(TPopupMenu Popup)
        {
            base.Remove(Popup);
            if (Count == 0)
                WinUtils.Unit.DeallocateHWnd(FWindow);
        }
        #endregion
        
        #region Properties
        /// <summary>
        /// Owner window that Popup passes to TrackPopupMenu, so menu messages come back to WndProc.
        /// </summary>
        [Browsable(false)]
        public uint Window
        {
            [return : Elrevia.Vcl.Windows.HWND]
            get
            {
                return FWindow;
            }
        }
        #endregion

        #region TPopupList.MetaTPopupList
        /// <summary>
        /// TPopupList.MetaTPopupList, Class type
        /// </summary>
        [ComVisibleAttribute(false)]
        [CLSCompliantAttribute(false)]
        public class MetaTPopupList : Elrevia.Vcl.Classes.TList.MetaTList
        {
            public static TPopupList.MetaTPopupList Instance;
            public MetaTPopupList()
            {
                #region Instance initializer
                FInstanceTypeHandle = typeof(Elrevia.Vcl.Menus.TPopupList).TypeHandle;
                // FClassParent points at the TList metaclass, so the metaclass chain follows the
                // class hierarchy.
                FClassParent = Elrevia.Vcl.Classes.TList.MetaTList.Instance;
                #endregion
            }
            
            static MetaTPopupList()
            {
                #region Static construction
                Instance = new Elrevia.Vcl.Menus.TPopupList.MetaTPopupList();
                RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Menus.TPopupList).TypeHandle);
                #endregion
            }
            
            #region Virtual methods
            /// <summary>
            /// Factory used when a TPopupList is created through its metaclass.
            /// </summary>
            public override object CreateInstance()
            {
                return new TPopupList();
            }
            #endregion
        }
        #endregion

        #region Constructors
        public TPopupList()
        {
        }
        #endregion
        
        static TPopupList()
        {
            #region Initialization
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
            #endregion
        }
    }
    #endregion
}

namespace Elrevia.Vcl.Menus
{
    #region TPopupMenu
    /// <summary>
    /// TPopupMenu
    /// </summary>
    public class TPopupMenu : TMenu
    {
        /// <summary>
        /// Screen point of the most recent Popup call, or (-1, -1) before the first one. The bidi
        /// checks use it to find the control under the menu.
        /// </summary>
        internal Elrevia.Vcl.Types.TPoint FPopupPoint;
        
        /// <summary>
        /// Selects the column of Unit.Flags used to build the TrackPopupMenu flags.
        /// </summary>
        internal TPopupAlignment FAlignment;
        
        /// <summary>
        /// Stored and exposed through AutoPopup; nothing in this class reads it.
        /// </summary>
        internal bool FAutoPopup;
        
        /// <summary>
        /// Stored and exposed through PopupComponent; nothing in this class reads it.
        /// </summary>
        internal System.ComponentModel.Component FPopupComponent;
        
        /// <summary>
        /// Index into Unit.Buttons, whose value is ORed into the TrackPopupMenu flags.
        /// </summary>
        internal TTrackButton FTrackButton;
        
        /// <summary>
        /// Shifted left by 10 bits into the TrackPopupMenu flags; for example, a value of 2
        /// contributes 2048.
        /// </summary>
        internal TMenuAnimation FMenuAnimation;
        
        /// <summary>
        /// Single handler slot for OnPopup; DoPopup invokes it when it is set.
        /// </summary>
        internal Elrevia.Vcl.Classes.TNotifyEvent FOnPopup;
        
        #region Internal methods
        /// <summary>
        /// The menu's help context is stored on its root item, so reading and writing it here goes
        /// through FItems.
        /// </summary>
        internal Elrevia.Vcl.Classes.THelpContext GetHelpContext()
        {
            return FItems.HelpContext;
        }
        
        internal void SetHelpContext(Elrevia.Vcl.Classes.THelpContext Value)
        {
            FItems.HelpContext = Value;
        }
        
        internal void SetBiDiModeFromPopupControl()
        {
            Controls.TControl ControlFromPoint;
            // Applies only under a Middle East system locale and while the menu follows its
            // parent's bidi mode. Otherwise BiDiMode is left alone.
            if (SysUtils.Unit.SysLocale.MiddleEast)
                if (FParentBiDiMode)
                {
                    // Copies the bidi mode of the control found at the popup point, or the
                    // Application's mode when no control is found there.
                    ControlFromPoint = Unit.FindPopupControl(FPopupPoint);
                    if (ControlFromPoint != null)
                    {
                        BiDiMode = ControlFromPoint.BiDiMode;
                        // FParentBiDiMode is set back to true after the BiDiMode assignment, so
                        // the next popup again takes its mode from the control under the point.
                        FParentBiDiMode = true;
                    }
                    else
                    {
                        BiDiMode = Forms.Unit.Application.BiDiMode;
                        FParentBiDiMode = true;
                    }
                }
        }
        #endregion
        
        #region Protected internal methods
        /// <summary>
        /// Returns false outside a Middle East locale. Within one, a menu that follows its parent
        /// asks the control under the popup point, or the Application when there is none; otherwise
        /// the result is true only when its own mode is bdRightToLeft.
        /// </summary>
        protected internal bool UseRightToLeftAlignment()
        {
            bool Result;
            Controls.TControl ControlFromPoint;
            Result = false;
            if (SysUtils.Unit.SysLocale.MiddleEast)
                if (FParentBiDiMode)
                {
                    ControlFromPoint = Unit.FindPopupControl(FPopupPoint);
                    if (ControlFromPoint != null)
                        Result = ControlFromPoint.UseRightToLeftAlignment();
                    else
                        Result = Forms.Unit.Application.UseRightToLeftAlignment();
                }
                else
                    Result = FBiDiMode == Elrevia.Vcl.Classes.TBiDiMode.bdRightToLeft;
            return Result;
        }
        
        /// <summary>
        /// Raises OnPopup only when a handler is set. Popup calls it, and so does the root item's
        /// OnClick, which the constructor wires here.
        /// </summary>
        protected internal virtual void DoPopup(object Sender)
        {
            if (FOnPopup != null)
                FOnPopup(Sender);
        }
        
        /// <summary>
        /// Only records the point; the bidi lookups read it later.
        /// </summary>
        protected internal void SetPopupPoint(Elrevia.Vcl.Types.TPoint APopupPoint)
        {
            FPopupPoint = APopupPoint;
        }
        #endregion
        
        #region Constructors
        public TPopupMenu(System.ComponentModel.Component AOwner) : base (AOwner)
        {
            // (-1, -1) marks that the menu has not been shown yet.
            FPopupPoint.X = -1;
            FPopupPoint.Y = -1;
            // Clicking the root item runs DoPopup, so it also raises OnPopup.
            FItems.set_OnClick(new Elrevia.Vcl.Classes.TNotifyEvent(DoPopup));
            // Uses the Application window handle as the menu's window handle.
            FWindowHandle = Forms.Unit.Application.Handle;
            FAutoPopup = true;
            // Registering here puts the menu in the shared list; if it is the first menu, this
            // also creates the hidden window.
            Unit.PopupList.Add(this);
        }
        #endregion
        
        #region Methods
        public override void Dispose()
        {
            // The Disposed_ guard removes the menu from the list only once, even if Dispose is
            // called again; disposing the last registered menu releases the hidden window.
            if (!Disposed_)
            {
                Unit.PopupList.Remove(this);
                base.Dispose();
                Disposed_ = true;
            }
        }
        
        public virtual void Popup(int X, int Y)
        {
            int Flags;
            // The point is recorded first so that SetBiDiModeFromPopupControl and
            // UseRightToLeftAlignment look at this popup's position.
            SetPopupPoint(Elrevia.Vcl.Types.Unit.Point(X, Y));
            SetBiDiModeFromPopupControl();
            // OnPopup runs before hotkeys, separator lines and the handle are rebuilt, so changes
            // the handler makes to the items appear in this popup.
            DoPopup(this);
            FItems.InternalRethinkHotkeys(false);
            FItems.InternalRethinkLines(false);
            FItems.RebuildHandle();
            AdjustBiDiBehavior();
            // Flags combines the Unit.Flags entry for direction (row 1 when right-to-left) and
            // alignment, the Unit.Buttons entry for TrackButton, and MenuAnimation shifted left by
            // 10.
            Flags = (Unit.Flags[(UseRightToLeftAlignment()) ? 1 : 0, (int)FAlignment]) | (Unit.Buttons[(int)FTrackButton]) | ((int)FMenuAnimation << 10);
            // The popup list's window is the owner, so the commands and other menu messages this
            // call produces are handled by TPopupList.WndProc rather than by the menu itself. The
            // call's return value is not used.
            Windows.Unit.TrackPopupMenu(FItems.Handle, (uint)(Flags), X, Y, 0, Unit.PopupList.Window, IntPtr.Zero);
        }
        #endregion
        
        #region Properties
        /// <summary>
        /// Stored for callers; Popup does not read or set it.
        /// </summary>
        [Browsable(false)]
        public System.ComponentModel.Component PopupComponent
        {
            get
            {
                return FPopupComponent;
            }
            set
            {
                FPopupComponent = value;
            }
        }
        
        /// <summary>
        /// Read-only view of the point recorded by the last Popup call.
        /// </summary>
        [Browsable(false)]
        public Elrevia.Vcl.Types.TPoint PopupPoint
        {
            get
            {
                return FPopupPoint;
            }
        }
        
        [Browsable(true)]
        [DefaultValue((short)0)]
        public TPopupAlignment Alignment
        {
            get
            {
                return FAlignment;
            }
            set
            {
                FAlignment = value;
            }
        }
        
        /// <summary>
        /// AutoHotkeys, AutoLineReduction, Images, OwnerDraw and ParentBiDiMode re-expose the TMenu
        /// members with their own attributes and add no logic.
        /// </summary>
        [Browsable(true)]
        [DefaultValue((short)0)]
        public TMenuAutoFlag AutoHotkeys
        {
            get
            {
                return base.AutoHotkeys;
            }
            [param : In]
            set
            {
                base.AutoHotkeys = value;
            }
        }
        
        [Browsable(true)]
        [DefaultValue((short)0)]
        public TMenuAutoFlag AutoLineReduction
        {
            get
            {
                return base.AutoLineReduction;
            }
            [param : In]
            set
            {
                base.AutoLineReduction = value;
            }
        }
        
        /// <summary>
        /// Only stores the flag.
        /// </summary>
        [Browsable(true)]
        [DefaultValue((short)(-1))]
        public bool AutoPopup
        {
            get
            {
                return FAutoPopup;
            }
            set
            {
                FAutoPopup = value;
            }
        }
        
        /// <summary>
        /// Explicit accessor pair for BiDiMode that forwards to TMenu, together with its stored
        /// check.
        /// </summary>
        [SpecialName]
        public Elrevia.Vcl.Classes.TBiDiMode get_BiDiMode()
        {
            return base.BiDiMode;
        }
        
        [SpecialName]
        public void set_BiDiMode(Elrevia.Vcl.Classes.TBiDiMode Value)
        {
            base.BiDiMode = Value;
        }
        
        public bool stored_BiDiMode()
        {
            return base.stored_BiDiMode();
        }
        
        /// <summary>
        /// Routed through GetHelpContext and SetHelpContext, so the value lives on the root item.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(0)]
        public Elrevia.Vcl.Classes.THelpContext HelpContext
        {
            get
            {
                return GetHelpContext();
            }
            set
            {
                SetHelpContext(value);
            }
        }
        
        [Browsable(true)]
        public Elrevia.Vcl.ImgList.TCustomImageList Images
        {
            get
            {
                return base.Images;
            }
            set
            {
                base.Images = value;
            }
        }
        
        /// <summary>
        /// Read when Popup builds the TrackPopupMenu flags, so a change takes effect at the next
        /// Popup call.
        /// </summary>
        [Browsable(true)]
        [DefaultValue((short)0)]
        public TMenuAnimation MenuAnimation
        {
            get
            {
                return FMenuAnimation;
            }
            set
            {
                FMenuAnimation = value;
            }
        }
        
        [Browsable(true)]
        [DefaultValue((short)0)]
        public bool OwnerDraw
        {
            get
            {
                return base.OwnerDraw;
            }
            set
            {
                base.OwnerDraw = value;
            }
        }
        
        [Browsable(true)]
        [DefaultValue((short)(-1))]
        public bool ParentBiDiMode
        {
            get
            {
                return base.ParentBiDiMode;
            }
            set
            {
                base.ParentBiDiMode = value;
            }
        }
        
        /// <summary>
        /// Read when Popup builds the TrackPopupMenu flags, as an index into Unit.Buttons.
        /// </summary>
        [Browsable(true)]
        [DefaultValue((short)0)]
        public TTrackButton TrackButton
        {
            get
            {
                return FTrackButton;
            }
            set
            {
                FTrackButton = value;
            }
        }
        #endregion
        
        #region Events
        /// <summary>
        /// OnChange accessors and the event forward to TMenu; the accessors are synchronized on the
        /// instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TMenuChangeEvent get_OnChange()
        {
            return base.get_OnChange();
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnChange(TMenuChangeEvent Value)
        {
            base.set_OnChange(Value);
        }
        
        public event TMenuChangeEvent OnChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnChange += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnChange -= value;
            }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Classes.TNotifyEvent get_OnPopup()
        {
            return FOnPopup;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnPopup(Elrevia.Vcl.Classes.TNotifyEvent Value)
        {
            FOnPopup = Value;
        }
        
        /// <summary>
        /// OnPopup holds one handler: adding replaces any existing handler instead of combining
        /// with it.
        /// </summary>
        public event Elrevia.Vcl.Classes.TNotifyEvent OnPopup
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_OnPopup(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Removal clears the slot only when the stored handler is the same delegate
                // object; any other value leaves it in place.
                if ((object)get_OnPopup() == (object)value)
                    set_OnPopup(null);
            }
        }
        #endregion

        #region TPopupMenu.MetaTPopupMenu
        /// <summary>
        /// TPopupMenu.MetaTPopupMenu, Class type
        /// </summary>
        [ComVisibleAttribute(false)]
        [CLSCompliantAttribute(false)]
        public class MetaTPopupMenu : Elrevia.Vcl.Menus.TMenu.MetaTMenu
        {
            /// <summary>
            /// Singleton metaclass for TPopupMenu.
            /// </summary>
            public static TPopupMenu.MetaTPopupMenu Instance;
            public MetaTPopupMenu()
            {
                #region Instance initializer
                FInstanceTypeHandle = typeof(Elrevia.Vcl.Menus.TPopupMenu).TypeHandle;
                // Parent metaclass is the TMenu metaclass, so the metaclass chain follows the
                // class hierarchy.
                FClassParent = Elrevia.Vcl.Menus.TMenu.MetaTMenu.Instance;
                #endregion
            }
            
            static MetaTPopupMenu()
            {
                #region Static construction
                Instance = new Elrevia.Vcl.Menus.TPopupMenu.MetaTPopupMenu();
                RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Menus.TPopupMenu).TypeHandle);
                #endregion
            }
            
            #region Virtual methods
            /// <summary>
            /// Factory that creates an owned TPopupMenu, which registers itself in PopupList
            /// through its constructor.
            /// </summary>
            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
            {
                return new TPopupMenu(AOwner);
            }
            #endregion
        }
        #endregion
        
        /// <summary>
        /// Runs the Menus unit's initialization before TPopupMenu is first used.
        /// </summary>
        static TPopupMenu()
        {
            #region Initialization
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
            #endregion
        }
    }
    #endregion
}
