/*
 * Holds the state objects that Win32 enumeration callbacks write into, plus interop record
 * layouts, a message wrapper and an event owner used by the forms code. Each enumerator exposes an
 * instance method shaped like a native callback. The caller hands that method, or the delegate
 * cached in FEnumProc, to an enumeration call, and afterwards reads the list or fields that the
 * callback filled. A nonzero or true result lets the enumeration continue, and zero stops it
 * early. TCMObjectMsg and TCMHintInfo carry managed objects through a message's integer WParam and
 * LParam by way of GCHandle. Most classes pair a static constructor, which first runs Unit's class
 * constructor, with a nested metaclass singleton whose factory method creates instances.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Math;
using Elrevia.Vcl.MultiMon;

namespace Elrevia.Vcl.Forms
{
    /// <summary>
    /// Builds one TMonitor per display into a caller-supplied list. Construct it with the list,
    /// give FEnumProc to the monitor enumeration call, then read the list once the call returns.
    /// </summary>
    internal class TMonitorEnumerator
    {
        /// <summary>
        /// EnumMonitorsProc only appends to this list. Entries already present therefore shift the
        /// numbers it assigns: if the list holds 2 items, the first monitor reported gets
        /// FMonitorNum 2.
        /// </summary>
        public TList FList;
        
        /// <summary>
        /// Holding the delegate in a field keeps it reachable as long as this object is. Native
        /// code can then call back into it without the delegate being collected during enumeration.
        /// </summary>
        public TMonitorEnumProc FEnumProc;
        public TMonitorEnumerator(TList List)
        {
            FList = List;
            FEnumProc = new TMonitorEnumProc(EnumMonitorsProc);
        }
        
        /// <summary>
        /// Numbers monitors in the order they are reported, because Count is read before Add: with
        /// an empty list the callbacks produce monitors 0, 1, 2 and so on. Returning true asks for
        /// the next monitor.
        /// </summary>
        public bool EnumMonitorsProc([HMONITOR] int hm, [HDC] uint dc, [In] TRect r, int Data)
        {
            bool Result = true;
            TMonitor M = new TMonitor();
            M.FHandle = hm;
            M.FMonitorNum = FList.Count;
            FList.Add(M);
            return Result;
        }
        
        /// <summary>
        /// Forces the namespace's Unit class constructor to run before any member of this type is
        /// used, so unit-level initialization such as the Application object is in place first. The
        /// other static constructors in this file follow the same rule.
        /// </summary>
        static TMonitorEnumerator()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
        
        #region Supporting routines
        
        /// <summary>
        /// Free and the routines below give this plain class the members of the framework's root
        /// object by forwarding to TObjectHelper.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }
        
        [return: TAliasType(typeof(TClass))]
        public TMetaClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }
        
        /// <summary>
        /// Class reference for TMonitorEnumerator. FInstanceTypeHandle ties it to the instance
        /// type, and the singleton in Instance is what callers pass as Self to the static
        /// class-level helpers.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        protected internal class TMonitorEnumeratorClass : TMetaClass
        {
            public static TMonitorEnumerator.TMonitorEnumeratorClass Instance;
            public TMonitorEnumeratorClass()
            {
                this.FInstanceTypeHandle = typeof(TMonitorEnumerator).TypeHandle;
            }
            
            /// <summary>
            /// Instance is created first, and then the outer class constructor is forced. Touching
            /// only the metaclass still triggers the full initialization chain through Unit.
            /// </summary>
            static TMonitorEnumeratorClass()
            {
                Instance = new TMonitorEnumeratorClass();
                RuntimeHelpers.RunClassConstructor(typeof(TMonitorEnumerator).TypeHandle);
            }
            
            /// <summary>
            /// Factory reached through the class reference. It creates an enumerator over the given
            /// list exactly as the public constructor does.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(TList List)
            {
                return new TMonitorEnumerator(List);
            }
        }
        
        /// <summary>
        /// Class-level queries take the metaclass as an explicit Self argument and forward it
        /// unchanged to TObjectHelper.
        /// </summary>
        public static string ClassName(TMonitorEnumerator.TMonitorEnumeratorClass Self)
        {
            return TObjectHelper.ClassName(Self);
        }
        
        
        public static bool ClassNameIs(TMonitorEnumerator.TMonitorEnumeratorClass Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        
        
        [return: TAliasType(typeof(TClass))]
        public static TMetaClass ClassParent(TMonitorEnumerator.TMonitorEnumeratorClass Self)
        {
            return TObjectHelper.ClassParent(Self);
        }
        
        
        public static Type ClassInfo(TMonitorEnumerator.TMonitorEnumeratorClass Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }
        
        
        public static bool InheritsFrom(TMonitorEnumerator.TMonitorEnumeratorClass Self, TMetaClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        
        public static System.Reflection.MemberInfo MethodAddress(TMonitorEnumerator.TMonitorEnumeratorClass Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        
        
        public static string MethodName(TMonitorEnumerator.TMonitorEnumeratorClass Self, System.Reflection.MemberInfo ACode)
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
        
        #endregion Supporting routines
        
    }
    
    /// <summary>
    /// Fills a TStrings with face names reported by the older font enumeration callback. It skips a
    /// name only when that name repeats the entry immediately before it.
    /// </summary>
    internal class TFontEnumerator
    {
        public TStrings FStrings;
        
        /// <summary>
        /// Cached so the callback delegate stays alive for as long as this enumerator does while
        /// native code may call it.
        /// </summary>
        public TFNOldFontEnumProc FEnumProc;
        public TFontEnumerator(TStrings Strings)
        {
            FStrings = Strings;
            FEnumProc = new TFNOldFontEnumProc(EnumFontsProc);
        }
        
        /// <summary>
        /// Reads the face name from LogFont and appends it unless it equals the list's current last
        /// entry. TextMetric, FontType and Data do not affect the result.
        /// </summary>
        public int EnumFontsProc([In] ref tagLOGFONT LogFont, [In] ref tagTEXTMETRIC TextMetric, uint FontType, int Data)
        {
            int Result = 0;
            string FaceName = LogFont.lfFaceName;
            // Count == 0 is tested first so FStrings[Count - 1] is never read on an empty list.
            // Only the last entry is compared, so for the callback sequence Arial, Arial, Courier,
            // Arial the list gets Arial, Courier, Arial. Non-adjacent repeats are kept, and
            // WStrCmp returning 0 marks a repeat.
            if (FStrings.Count == 0 || Elrevia.Delphi.System.Unit.WStrCmp(FStrings[FStrings.Count - 1], FaceName) != 0)
            {
                FStrings.Add(FaceName);
            }
            // The result is 1 whether or not a name was added, so the enumeration runs through
            // every font.
            Result = 1;
            return Result;
        }
        
        static TFontEnumerator()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
        
        #region Supporting routines
        
        public void Free()
        {
            TObjectHelper.Free(this);
        }
        
        [return: TAliasType(typeof(TClass))]
        public TMetaClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }
        
        /// <summary>
        /// Class reference for TFontEnumerator. Its factory takes the target TStrings, mirroring
        /// the instance constructor.
        /// </summary>
        [CLSCompliant(false)]
        [ComVisible(false)]
        protected internal class TFontEnumeratorClass : TMetaClass
        {
            public static TFontEnumerator.TFontEnumeratorClass Instance;
            public TFontEnumeratorClass()
            {
                this.FInstanceTypeHandle = typeof(TFontEnumerator).TypeHandle;
            }
            
            static TFontEnumeratorClass()
            {
                Instance = new TFontEnumeratorClass();
                RuntimeHelpers.RunClassConstructor(typeof(TFontEnumerator).TypeHandle);
            }
            
            public virtual object __n44d8890f883820620ec58307(TStrings Strings)
            {
                return new TFontEnumerator(Strings);
            }
        }
        
        public static string ClassName(TFontEnumerator.TFontEnumeratorClass Self)
        {
            return TObjectHelper.ClassName(Self);
        }
        
        
        public static bool ClassNameIs(TFontEnumerator.TFontEnumeratorClass Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        
        
        [return: TAliasType(typeof(TClass))]
        public static TMetaClass ClassParent(TFontEnumerator.TFontEnumeratorClass Self)
        {
            return TObjectHelper.ClassParent(Self);
        }
        
        
        public static Type ClassInfo(TFontEnumerator.TFontEnumeratorClass Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }
        
        
        public static bool InheritsFrom(TFontEnumerator.TFontEnumeratorClass Self, TMetaClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        
        public static System.Reflection.MemberInfo MethodAddress(TFontEnumerator.TFontEnumeratorClass Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        
        
        public static string MethodName(TFontEnumerator.TFontEnumeratorClass Self, System.Reflection.MemberInfo ACode)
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
        
        #endregion Supporting routines
        
    }
}namespace Elrevia.Vcl.Windows
{
    /// <summary>
    /// Fields are laid out in declaration order with Pack = 1, so native code reads them at exactly
    /// these offsets with no padding. Reordering or retyping a field changes the marshalled layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 1)]
    public struct tagTEXTMETRIC
    {
        public int tmHeight;
        public int tmAscent;
        public int tmDescent;
        public int tmInternalLeading;
        public int tmExternalLeading;
        public int tmAveCharWidth;
        public int tmMaxCharWidth;
        public int tmWeight;
        public int tmOverhang;
        public int tmDigitizedAspectX;
        public int tmDigitizedAspectY;
        /// <summary>
        /// These four char fields marshal according to CharSet.Auto, so their native width follows
        /// the platform default character set rather than being fixed.
        /// </summary>
        public char tmFirstChar;
        public char tmLastChar;
        public char tmDefaultChar;
        public char tmBreakChar;
        /// <summary>
        /// The one-byte flags and character set close the record. With Pack = 1 they sit directly
        /// after the char fields.
        /// </summary>
        public byte tmItalic;
        public byte tmUnderlined;
        public byte tmStruckOut;
        public byte tmPitchAndFamily;
        public byte tmCharSet;
        
        static tagTEXTMETRIC()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
    
    /// <summary>
    /// Non-client metrics record in sequential layout with 1-byte packing. The font members are
    /// whole tagLOGFONT values embedded inline, not references.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 1)]
    public struct tagNONCLIENTMETRICS
    {
        /// <summary>
        /// Win32 reads cbSize to learn how large a record the caller passed, so callers set it to
        /// the marshalled size of this struct before handing it to native code.
        /// </summary>
        public uint cbSize;
        public int iBorderWidth;
        public int iScrollWidth;
        public int iScrollHeight;
        public int iCaptionWidth;
        public int iCaptionHeight;
        /// <summary>
        /// Each embedded tagLOGFONT contributes its full marshalled size. The offsets of every
        /// later field depend on that size.
        /// </summary>
        public tagLOGFONT lfCaptionFont;
        public int iSmCaptionWidth;
        public int iSmCaptionHeight;
        public tagLOGFONT lfSmCaptionFont;
        public int iMenuWidth;
        public int iMenuHeight;
        public tagLOGFONT lfMenuFont;
        public tagLOGFONT lfStatusFont;
        public tagLOGFONT lfMessageFont;
        
        static tagNONCLIENTMETRICS()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}namespace Elrevia.Vcl.Forms
{
    /// <summary>
    /// State for a window enumeration that collects the top-most windows owned by Application's
    /// handle into Application.FTopMostList. It stops at the first owned window that does not
    /// qualify.
    /// </summary>
    internal class TTopMostEnumInfo
    {
        /// <summary>
        /// Set to the owned window at which GetTopMostWindows stopped. It keeps its prior value, 0
        /// on a new instance, when no such window was reached.
        /// </summary>
        public uint TopWindow;
        
        /// <summary>
        /// When false, the main form counts as a stopping window even if it is top-most, so it
        /// never enters FTopMostList. When true, a top-most main form is collected like any other.
        /// </summary>
        public bool IncludeMain;
        
        /// <summary>
        /// Returns -1 (continue) for unrelated windows and for collected ones, and 0 to stop. The
        /// caller should reset TopWindow and clear FTopMostList before reusing an instance, since
        /// this only adds and overwrites.
        /// </summary>
        public LongBool GetTopMostWindows([HWND] uint Handle, int Info)
        {
            LongBool Result = (LongBool)(-1);
            // Only windows whose owner is Application.Handle are examined; all others fall through
            // with -1 and the enumeration moves on.
            if (Elrevia.Vcl.Windows.Unit.GetWindow(Handle, Elrevia.Vcl.Windows.Unit.GW_OWNER) == Unit.Application.Handle)
            {
                // MainForm == null is tested first so MainForm.Handle is never read without a main
                // form. Example: with IncludeMain false and a top-most main form, the third test
                // fails, so control reaches the else branch and the main form becomes TopWindow.
                if ((Elrevia.Vcl.Windows.Unit.GetWindowLong(Handle, Elrevia.Vcl.Windows.Unit.GWL_EXSTYLE) & Elrevia.Vcl.Windows.Unit.WS_EX_TOPMOST) != 0 &&
                    (Unit.Application.MainForm == null || IncludeMain || Handle != Unit.Application.MainForm.Handle))
                {
                    Unit.Application.FTopMostList.Add(Handle);
                }
                else
                {
                    // The first owned window that is not collected ends the search. Any owned
                    // windows after it are not examined.
                    TopWindow = Handle;
                    Result = (LongBool)0;
                }
            }
            return Result;
        }
        
        static TTopMostEnumInfo()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
        
        #region Supporting routines
        
        public void Free()
        {
            TObjectHelper.Free(this);
        }
        
        [return: TAliasType(typeof(TClass))]
        public TMetaClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }
        
        [CLSCompliant(false)]
        [ComVisible(false)]
        protected internal class TTopMostEnumInfoClass : TMetaClass
        {
            public static TTopMostEnumInfo.TTopMostEnumInfoClass Instance;
            public TTopMostEnumInfoClass()
            {
                this.FInstanceTypeHandle = typeof(TTopMostEnumInfo).TypeHandle;
            }
            
            static TTopMostEnumInfoClass()
            {
                Instance = new TTopMostEnumInfoClass();
                RuntimeHelpers.RunClassConstructor(typeof(TTopMostEnumInfo).TypeHandle);
            }
            
            public virtual object __n44d8890f883820620ec58307()
            {
                return new TTopMostEnumInfo();
            }
        }
        
        public static string ClassName(TTopMostEnumInfo.TTopMostEnumInfoClass Self)
        {
            return TObjectHelper.ClassName(Self);
        }
        
        
        public static bool ClassNameIs(TTopMostEnumInfo.TTopMostEnumInfoClass Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        
        
        [return: TAliasType(typeof(TClass))]
        public static TMetaClass ClassParent(TTopMostEnumInfo.TTopMostEnumInfoClass Self)
        {
            return TObjectHelper.ClassParent(Self);
        }
        
        
        public static Type ClassInfo(TTopMostEnumInfo.TTopMostEnumInfoClass Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }
        
        
        public static bool InheritsFrom(TTopMostEnumInfo.TTopMostEnumInfoClass Self, TMetaClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        
        public static System.Reflection.MemberInfo MethodAddress(TTopMostEnumInfo.TTopMostEnumInfoClass Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        
        
        public static string MethodName(TTopMostEnumInfo.TTopMostEnumInfoClass Self, System.Reflection.MemberInfo ACode)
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
        
        #endregion Supporting routines
        
    }
    
    /// <summary>
    /// Window enumeration state that records, in Application.FPopupOwners, each distinct owner
    /// window belonging to this process other than Application's own handle.
    /// </summary>
    internal class TPopupOwnerEnumInfo
    {
        public LongBool GetPopupOwnerWindows([HWND] uint Handle, int Info)
        {
            LongBool Result = (LongBool)(-1);
            // A zero owner means the window is unowned. Both that case and an owner equal to
            // Application.Handle skip the process lookup below.
            uint OwnerWnd = Elrevia.Vcl.Windows.Unit.GetWindow(Handle, Elrevia.Vcl.Windows.Unit.GW_OWNER);
            uint Process;
            if (OwnerWnd != 0 && OwnerWnd != Unit.Application.Handle)
            {
                Elrevia.Vcl.Windows.Unit.GetWindowThreadProcessId(OwnerWnd, out Process);
            }
            else
            {
                // Forcing 0 makes the process comparison below fail for those cases, since the
                // current process id is not 0.
                Process = 0;
            }
            // IndexOf keeps the list free of duplicates. If two popups share one owner form, that
            // form is added on the first callback and skipped on the second.
            if (Process == Elrevia.Vcl.Windows.Unit.GetCurrentProcessId() && Unit.Application.FPopupOwners.IndexOf(OwnerWnd) < 0)
            {
                Unit.Application.FPopupOwners.Add(OwnerWnd);
            }
            // Always -1, so every top-level window is visited; the enumeration is never cut short.
            return Result;
        }
        
        static TPopupOwnerEnumInfo()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
        
        #region Supporting routines
        
        public void Free()
        {
            TObjectHelper.Free(this);
        }
        
        [return: TAliasType(typeof(TClass))]
        public TMetaClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }
        
        [ComVisible(false)]
        [CLSCompliant(false)]
        protected internal class TPopupOwnerEnumInfoClass : TMetaClass
        {
            public static TPopupOwnerEnumInfo.TPopupOwnerEnumInfoClass Instance;
            public TPopupOwnerEnumInfoClass()
            {
                this.FInstanceTypeHandle = typeof(TPopupOwnerEnumInfo).TypeHandle;
            }
            
            static TPopupOwnerEnumInfoClass()
            {
                Instance = new TPopupOwnerEnumInfoClass();
                RuntimeHelpers.RunClassConstructor(typeof(TPopupOwnerEnumInfo).TypeHandle);
            }
            
            public virtual object __n44d8890f883820620ec58307()
            {
                return new TPopupOwnerEnumInfo();
            }
        }
        
        public static string ClassName(TPopupOwnerEnumInfo.TPopupOwnerEnumInfoClass Self)
        {
            return TObjectHelper.ClassName(Self);
        }
        
        
        public static bool ClassNameIs(TPopupOwnerEnumInfo.TPopupOwnerEnumInfoClass Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        
        
        [return: TAliasType(typeof(TClass))]
        public static TMetaClass ClassParent(TPopupOwnerEnumInfo.TPopupOwnerEnumInfoClass Self)
        {
            return TObjectHelper.ClassParent(Self);
        }
        
        
        public static Type ClassInfo(TPopupOwnerEnumInfo.TPopupOwnerEnumInfoClass Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }
        
        
        public static bool InheritsFrom(TPopupOwnerEnumInfo.TPopupOwnerEnumInfoClass Self, TMetaClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        
        public static System.Reflection.MemberInfo MethodAddress(TPopupOwnerEnumInfo.TPopupOwnerEnumInfoClass Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        
        
        public static string MethodName(TPopupOwnerEnumInfo.TPopupOwnerEnumInfoClass Self, System.Reflection.MemberInfo ACode)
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
        
        #endregion Supporting routines
        
    }
}namespace Elrevia.Vcl.Controls
{
    /// <summary>
    /// Typed view of a message whose LParam carries a THintInfo object by GCHandle. HintInfo reads
    /// and writes through the LParam helpers of TCMObjectMsg.
    /// </summary>
    public class TCMHintInfo : TCMObjectMsg
    {
        internal THintInfo GetHintInfo()
        {
            // GetLObject yields null when LParam is 0; otherwise the cast needs the stored target
            // to be a THintInfo.
            return ((THintInfo)GetLObject());
        }
        
        
        /// <summary>
        /// Replacing the hint info frees the previously allocated LParam handle before allocating
        /// one for Value.
        /// </summary>
        internal void SetHintInfo(THintInfo Value)
        {
            SetLObject(Value);
        }
        
        [BrowsableAttribute(true)]
        public THintInfo HintInfo
        {
            get
            {
                return GetHintInfo();
            }
            set
            {
                SetHintInfo(value);
            }
        }
        
        static TCMHintInfo()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
        
        public TCMHintInfo() : base()
        {
        }
        
        public TCMHintInfo(TMessage Message) : base(Message)
        {
        }
        
        /// <summary>
        /// Class reference for TCMHintInfo, chained under TCMObjectMsg's class reference.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class TCMHintInfoClass : TCMObjectMsg.TCMObjectMsgClass
        {
            /// <summary>
            /// Declared with new so TCMHintInfoClass.Instance is typed as this class, hiding the
            /// Instance of the base metaclass.
            /// </summary>
            public new static TCMHintInfo.TCMHintInfoClass Instance;
            public TCMHintInfoClass()
            {
                this.FInstanceTypeHandle = typeof(TCMHintInfo).TypeHandle;
                // Reading TCMObjectMsgClass.Instance here runs that metaclass's static
                // constructor, so the parent singleton exists before it is stored.
                this.FClassParent = TCMObjectMsg.TCMObjectMsgClass.Instance;
            }
            
            static TCMHintInfoClass()
            {
                Instance = new TCMHintInfoClass();
                RuntimeHelpers.RunClassConstructor(typeof(TCMHintInfo).TypeHandle);
            }
            
            /// <summary>
            /// Both factory overloads are overridden. A caller holding this reference as a
            /// TCMObjectMsgClass therefore receives TCMHintInfo instances, with or without a source
            /// message.
            /// </summary>
            public override object __n44d8890f883820620ec58307()
            {
                return new TCMHintInfo();
            }
            
            public override object __n44d8890f883820620ec58307(TMessage Message)
            {
                return new TCMHintInfo(Message);
            }
        }
        
    }
    
    /// <summary>
    /// Message wrapper that stores managed objects in the integer WParam and LParam. It turns each
    /// object into a GCHandle and writes the handle's integer value. The getters turn the integer
    /// back into the handle and read its Target.
    /// </summary>
    public class TCMObjectMsg : TWMNoParams
    {
        /// <summary>
        /// Handle allocated by SetWObject, kept so the next SetWObject can free it. It stays at its
        /// zero default until this instance allocates one, for example when WParam came from a
        /// wrapped message.
        /// </summary>
        internal GCHandle FWHandle;
        internal GCHandle FLHandle;
        
        /// <summary>
        /// A WParam of 0 means no object and yields null. A nonzero WParam must be the integer form
        /// of a live GCHandle for the conversion back to work.
        /// </summary>
        protected object GetWObject()
        {
            object Result;
            if (GetWParam() != 0)
            {
                GCHandle Handle = (GCHandle)(System.IntPtr)GetWParam();
                Result = Handle.Target;
            }
            else
            {
                Result = null;
            }
            return Result;
        }
        
        protected void SetWObject([In] object Value)
        {
            // Both tests must pass before freeing. A nonzero WParam alone may come from elsewhere,
            // and FWHandle is nonzero only once this instance allocated it. Setting A then B frees
            // A's handle before B's is allocated.
            if (GetWParam() != 0) if (((System.IntPtr)FWHandle).ToInt32() != 0) FWHandle.Free();
            // GCHandle.Alloc with the default Normal type keeps Value reachable until the handle
            // is freed. That lets the object survive while only an integer refers to it.
            FWHandle = GCHandle.Alloc(Value);
            SetWParam((int)(System.IntPtr)FWHandle);
        }
        
        static TCMObjectMsg()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
        
        /// <summary>
        /// LParam counterpart of GetWObject: 0 yields null, and a nonzero value is read back as a
        /// GCHandle's Target.
        /// </summary>
        protected object GetLObject()
        {
            object Result;
            if (GetLParam() != 0)
            {
                GCHandle Handle = (GCHandle)(System.IntPtr)GetLParam();
                Result = Handle.Target;
            }
            else
            {
                Result = null;
            }
            return Result;
        }
        
        protected void SetLObject([In] object Value)
        {
            // Same free-then-allocate rule as SetWObject, tracked through FLHandle instead of
            // FWHandle.
            if (GetLParam() != 0) if (((System.IntPtr)FLHandle).ToInt32() != 0) FLHandle.Free();
            FLHandle = GCHandle.Alloc(Value);
            SetLParam(((System.IntPtr)FLHandle).ToInt32());
        }
        
        public TCMObjectMsg() : base()
        {
        }
        
        public TCMObjectMsg(TMessage Message) : base(Message)
        {
        }
        
        /// <summary>
        /// Class reference for TCMObjectMsg. Its constructor records the no-parameter message
        /// metaclass as parent, and its factories build a blank wrapper or one over a given
        /// TMessage.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class TCMObjectMsgClass : TWMNoParams.MetaTWMNoParams
        {
            public static TCMObjectMsg.TCMObjectMsgClass Instance;
            public TCMObjectMsgClass()
            {
                this.FInstanceTypeHandle = typeof(TCMObjectMsg).TypeHandle;
                this.FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
            }
            
            static TCMObjectMsgClass()
            {
                Instance = new TCMObjectMsgClass();
                RuntimeHelpers.RunClassConstructor(typeof(TCMObjectMsg).TypeHandle);
            }
            
            public override object __n44d8890f883820620ec58307()
            {
                return new TCMObjectMsg();
            }
            
            public override object __n44d8890f883820620ec58307(TMessage Message)
            {
                return new TCMObjectMsg(Message);
            }
        }
        
    }
}namespace Elrevia.Vcl.Forms
{
    /// <summary>
    /// State for a window enumeration that checks whether FocusWnd is among the windows being
    /// enumerated.
    /// </summary>
    internal class TCheckTaskInfo
    {
        /// <summary>
        /// The window to look for. Set it before starting the enumeration.
        /// </summary>
        public uint FocusWnd;
        
        /// <summary>
        /// False on a new instance and set to true only by a match. Read it after the enumeration
        /// returns.
        /// </summary>
        public bool Found;
        
        /// <summary>
        /// Returns -1 to keep going until a window equals FocusWnd, then returns 0 to stop early
        /// and marks Found.
        /// </summary>
        public LongBool CheckTaskWindow([HWND] uint Window, int Data)
        {
            LongBool Result = (LongBool)(-1);
            if (FocusWnd == Window)
            {
                Result = (LongBool)0;
                Found = true;
            }
            return Result;
        }
        
        static TCheckTaskInfo()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
        
        #region Supporting routines
        
        public void Free()
        {
            TObjectHelper.Free(this);
        }
        
        [return: TAliasType(typeof(TClass))]
        public TMetaClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }
        
        [ComVisible(false)]
        [CLSCompliant(false)]
        protected internal class TCheckTaskInfoClass : TMetaClass
        {
            public static TCheckTaskInfo.TCheckTaskInfoClass Instance;
            public TCheckTaskInfoClass()
            {
                this.FInstanceTypeHandle = typeof(TCheckTaskInfo).TypeHandle;
            }
            
            static TCheckTaskInfoClass()
            {
                Instance = new TCheckTaskInfoClass();
                RuntimeHelpers.RunClassConstructor(typeof(TCheckTaskInfo).TypeHandle);
            }
            
            public virtual object __n44d8890f883820620ec58307()
            {
                return new TCheckTaskInfo();
            }
        }
        
        public static string ClassName(TCheckTaskInfo.TCheckTaskInfoClass Self)
        {
            return TObjectHelper.ClassName(Self);
        }
        
        
        public static bool ClassNameIs(TCheckTaskInfo.TCheckTaskInfoClass Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        
        
        [return: TAliasType(typeof(TClass))]
        public static TMetaClass ClassParent(TCheckTaskInfo.TCheckTaskInfoClass Self)
        {
            return TObjectHelper.ClassParent(Self);
        }
        
        
        public static Type ClassInfo(TCheckTaskInfo.TCheckTaskInfoClass Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }
        
        
        public static bool InheritsFrom(TCheckTaskInfo.TCheckTaskInfoClass Self, TMetaClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        
        public static System.Reflection.MemberInfo MethodAddress(TCheckTaskInfo.TCheckTaskInfoClass Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        
        
        public static string MethodName(TCheckTaskInfo.TCheckTaskInfoClass Self, System.Reflection.MemberInfo ACode)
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
        
        #endregion Supporting routines
        
    }
}namespace Elrevia.Vcl.Windows
{
    /// <summary>
    /// Handle type marker whose GetImplType reports uint as the underlying representation, so hook
    /// handles share uint's shape while being named separately.
    /// </summary>
    public class HHOOK : TUniqueTypeModifier
    {
        public static Type GetImplType()
        {
            return typeof(uint);
        }
        
        public HHOOK()
        {
        }
    }
}namespace Elrevia.Vcl.Forms
{
    /// <summary>
    /// Owns a Win32 event object whose handle is created in the constructor and exposed read-only
    /// through Handle.
    /// </summary>
    internal class THintDoneEvent
    {
        internal int FHandle;
        public THintDoneEvent() : base()
        {
            // The two LongBool arguments are 0, which in Win32 CreateEvent's order means an
            // auto-reset event that starts non-signalled. The resulting handle is stored as an int
            // in FHandle.
            FHandle = Elrevia.Vcl.Windows.Unit.CreateEvent(System.IntPtr.Zero, (LongBool)0, (LongBool)0, "");
        }
        
        /// <summary>
        /// Read-only view of the handle created at construction. Nothing in this class replaces it.
        /// </summary>
        [BrowsableAttribute(false)]
        public int Handle
        {
            get
            {
                return FHandle;
            }
        }
        
        static THintDoneEvent()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
        
        #region Supporting routines
        
        public void Free()
        {
            TObjectHelper.Free(this);
        }
        
        [return: TAliasType(typeof(TClass))]
        public TMetaClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }
        
        [CLSCompliant(false)]
        [ComVisible(false)]
        protected internal class THintDoneEventClass : TMetaClass
        {
            public static THintDoneEvent.THintDoneEventClass Instance;
            public THintDoneEventClass()
            {
                this.FInstanceTypeHandle = typeof(THintDoneEvent).TypeHandle;
            }
            
            static THintDoneEventClass()
            {
                Instance = new THintDoneEventClass();
                RuntimeHelpers.RunClassConstructor(typeof(THintDoneEvent).TypeHandle);
            }
            
            public virtual object __n44d8890f883820620ec58307()
            {
                return new THintDoneEvent();
            }
        }
        
        public static string ClassName(THintDoneEvent.THintDoneEventClass Self)
        {
            return TObjectHelper.ClassName(Self);
        }
        
        
        public static bool ClassNameIs(THintDoneEvent.THintDoneEventClass Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        
        
        [return: TAliasType(typeof(TClass))]
        public static TMetaClass ClassParent(THintDoneEvent.THintDoneEventClass Self)
        {
            return TObjectHelper.ClassParent(Self);
        }
        
        
        public static Type ClassInfo(THintDoneEvent.THintDoneEventClass Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }
        
        
        public static bool InheritsFrom(THintDoneEvent.THintDoneEventClass Self, TMetaClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        
        public static System.Reflection.MemberInfo MethodAddress(THintDoneEvent.THintDoneEventClass Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        
        
        public static string MethodName(THintDoneEvent.THintDoneEventClass Self, System.Reflection.MemberInfo ACode)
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
        
        #endregion Supporting routines
        
    }
}
