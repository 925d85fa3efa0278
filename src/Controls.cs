/*
 * Wraps the Win32 image-list drag API in TDragImageList, which tracks drag state and swaps the
 * screen cursor while a drag image is shown. TDragRec and TCMDrag carry drag data through
 * messages: the drag code sits in the low word of WParam and the record travels as the LParam
 * object. TSiteList keeps dock sites grouped by top-level window and picks the one highest in
 * z-order. TCheckTargetInfo tests windows one by one against a mouse position and a target window.
 * The rest are thin message wrappers over WParam/LParam halves and plain records for popups and
 * process startup.
 */
using Elrevia.Delphi.System;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using Elrevia.Vcl;
using Elrevia.Vcl.CommCtrl;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.ImgList;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.ActnList;

namespace Elrevia.Vcl.Controls {
  #region TAlignInfo

  /// <summary>
  /// Auto layout lets the runtime reorder these fields, so this record cannot be marshalled to
  /// native code and is only for managed use.
  /// </summary>
  [StructLayout(LayoutKind.Auto)]
  public struct TAlignInfo
  {
    public TList AlignList;
    public int ControlIndex;
    public TAlign Align;
    public int Scratch;
  }

  #endregion TAlignInfo

  #region TDragImageList

  /// <summary>
  /// A drag session runs SetDragImage (directly or through BeginDrag), then
  /// DragLock/DragMove/DragUnlock while over windows, then EndDrag. Every entry point first checks
  /// HandleAllocated() and otherwise does nothing and returns false.
  /// </summary>
  public class TDragImageList : TCustomImageList
  {
    #region Metaclass

    /// <summary>
    /// Metaclass object for TDragImageList: it records the instance type and the parent metaclass,
    /// and builds instances through virtual factory methods.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class MetaTDragImageList : TCustomImageList.TCustomImageListClass
    {
      /// <summary>
      /// Shared singleton metaclass; code that works with class references reaches TDragImageList
      /// through this instance.
      /// </summary>
      public static TDragImageList.MetaTDragImageList Instance = new TDragImageList.MetaTDragImageList();

      public MetaTDragImageList()
      {
        FInstanceTypeHandle = typeof(TDragImageList).TypeHandle;
        // Links this metaclass to TCustomImageList's, so inheritance queries on class references
        // can walk upward.
        FClassParent = ImgList.TCustomImageList.TCustomImageListClass.Static;
      }

      /// <summary>
      /// Factory used through the metaclass: it builds an owned list, matching the one-argument
      /// constructor.
      /// </summary>
      public override object __n44d8890f883820620ec58307(Component AOwner) {
        return new TDragImageList(AOwner);
      }

      /// <summary>
      /// Factory for the sized constructor; the marker argument is only passed through to the base.
      /// </summary>
      public override object CreateSize(Int32 AWidth, Int32 AHeight, [In, DefaultParameterValue(default(ImgList.TCreateSizeMarker))] ImgList.TCreateSizeMarker a) {
        return new TDragImageList(AWidth, AHeight, a);
      }
    }

    #endregion

    #region Fields

    /// <summary>
    /// Cursor put on the screen while a drag is active; Initialize sets it to crNone.
    /// </summary>
    internal TCursor FDragCursor;

    /// <summary>
    /// True from a successful SetDragImage until EndDrag; SetDragCursor, GetHotSpot and EndDrag
    /// read it.
    /// </summary>
    internal Boolean FDragging;

    /// <summary>
    /// Window currently locked for drag drawing; zero means none. DragLock sets it and DragUnlock
    /// clears it.
    /// </summary>
    internal uint FDragHandle;

    /// <summary>
    /// Last hotspot given to SetDragImage; BeginDrag reuses it when it has to start the image
    /// itself.
    /// </summary>
    internal TPoint FDragHotspot;

    /// <summary>
    /// Last image index given to SetDragImage, reused by BeginDrag together with FDragHotspot.
    /// </summary>
    internal Int32 FDragIndex;

    /// <summary>
    /// Screen cursor saved by BeginDrag and put back by EndDrag.
    /// </summary>
    internal TCursor FOldCursor;

    #endregion

    #region Methods

    /// <summary>
    /// Setting the same value does nothing. A new value reaches Screen.Cursor only during a drag;
    /// otherwise it is only stored and applied at the next BeginDrag.
    /// </summary>
    internal void SetDragCursor(TCursor Value)
    { 
      if (Value != DragCursor) {
        this.FDragCursor = Value;
        if (Dragging) {
          Forms.Unit.Screen.Cursor = DragCursor;
        }
      }
    }

    /// <summary>
    /// Returns true only when the window lock succeeds. The cursor is saved and swapped only in
    /// that case, so a failed call leaves the screen cursor alone.
    /// </summary>
    public Boolean BeginDrag([Windows.HWND] uint Window, Int32 X, Int32 Y)
    {
      Boolean a = false;
      if (HandleAllocated()) {
        if (!Dragging) {
          // When no drag has started yet, it restarts from the stored index and hotspot, which
          // sets FDragging as a side effect.
          SetDragImage(FDragIndex, FDragHotspot.X, FDragHotspot.Y);
        }
        // DragLock returns false when Window is already the locked window. A second BeginDrag on
        // the same window therefore returns false and does not save the cursor again, which would
        // have overwritten FOldCursor with the drag cursor.
        a = DragLock(Window, X, Y);
        if (a) {
          FOldCursor = Forms.Unit.Screen.Cursor;
          Forms.Unit.Screen.Cursor = DragCursor;
        }
      } 
      return a;
    }

    /// <summary>
    /// Moves the drag lock to Window. Any earlier lock is released first, so at most one window
    /// holds it, and the client point is converted against the new handle.
    /// </summary>
    public Boolean DragLock([Windows.HWND] uint Window, Int32 XPos, Int32 YPos)
    {
      Boolean a = false;
      if (HandleAllocated() && Window != FDragHandle) {
        DragUnlock();
        FDragHandle = Window;
        // ImageList_DragEnter takes a position relative to the window, not its client area. The
        // client point is converted first, so a client point (10,10) ends up offset by the
        // window's border and caption.
        TPoint b = Unit.ClientToWindow(FDragHandle, XPos, YPos);
        a = (int)CommCtrl.Unit.ImageList_DragEnter(FDragHandle, b.X, b.Y) != 0;
      } 
      return a;
    }

    /// <summary>
    /// Moves the drag image to a client point of the locked window, converted the same way as in
    /// DragLock. The API's nonzero result becomes the bool returned.
    /// </summary>
    public Boolean DragMove(Int32 X, Int32 Y)
    {
      TPoint a;
      if (HandleAllocated()) {
        a = Unit.ClientToWindow(FDragHandle, X, Y);
        return (int)CommCtrl.Unit.ImageList_DragMove(a.X, a.Y) != 0;
      } 
      else {
        return false;
      }
    }

    /// <summary>
    /// Releases the current window lock through ImageList_DragLeave and zeroes FDragHandle. It does
    /// nothing when no window is locked, so it can be called more than once.
    /// </summary>
    public void DragUnlock()
    {
      if (HandleAllocated() && FDragHandle != 0) {
        CommCtrl.Unit.ImageList_DragLeave(FDragHandle);
        FDragHandle = 0;
      }
    }

    /// <summary>
    /// Returns false without any side effects unless a drag is active. Otherwise the result is
    /// ImageList_EndDrag's.
    /// </summary>
    public Boolean EndDrag()
    {
      Boolean a;
      if (HandleAllocated() && Dragging) {
        // The window lock is released before the drag is ended.
        DragUnlock();
        a = (int)CommCtrl.Unit.ImageList_EndDrag() != 0;
        // FDragging is cleared before DragCursor is reset, so SetDragCursor stores crNone without
        // pushing it to Screen.Cursor. The restore on the next line then sets the final cursor.
        FDragging = false;
        DragCursor = TCursor.crNone;
        Forms.Unit.Screen.Cursor = FOldCursor;
      } 
      else
        a = false;
      return a;
    }

    /// <summary>
    /// Outside a drag it returns the base hotspot. During a drag it returns the hotspot reported by
    /// ImageList_GetDragImage; the first out value, the drag position, is discarded.
    /// </summary>
    public override TPoint GetHotSpot()
    {
      TPoint Result = base.GetHotSpot();
      if (HandleAllocated() && Dragging) {
        CommCtrl.Unit.ImageList_GetDragImage(out var dc, out Result);
      }
      return Result;
    }

    /// <summary>
    /// Hides the drag image through the no-lock API, so it can be shown again without releasing the
    /// window lock.
    /// </summary>
    public void HideDragImage()
    {
      if (HandleAllocated()) CommCtrl.Unit.ImageList_DragShowNolock((LongBool)0);
    }

    /// <summary>
    /// Stores the index and hotspot for later reuse by BeginDrag, then starts the image-list drag.
    /// The result is true whenever the handle exists; the API's own return value is not checked.
    /// </summary>
    public Boolean SetDragImage(Int32 Index, Int32 HotSpotX, Int32 HotSpotY) {
      Boolean a;
      if (HandleAllocated()) {
        FDragIndex = Index;
        FDragHotspot.X = HotSpotX;
        FDragHotspot.Y = HotSpotY;
        CommCtrl.Unit.ImageList_BeginDrag(this.Handle, Index, HotSpotX, HotSpotY);
        a = true;
        // Marks the drag as active, which SetDragCursor, GetHotSpot and EndDrag rely on.
        FDragging = a;
      } 
      else
        a = false;
      return a;
    }

    /// <summary>
    /// Shows the drag image again; -1 is used as the true LongBool value.
    /// </summary>
    public void ShowDragImage()
    {
      if (HandleAllocated()) CommCtrl.Unit.ImageList_DragShowNolock((LongBool)(-1));
    } 

    #endregion

    #region Properties

    [Browsable(false)]
    public TCursor DragCursor
    {
      get
      {
        return this.FDragCursor;
      }
      set
      {
        SetDragCursor(value);
      }
    }

    [Browsable(false)]
    public TPoint DragHotspot
    {
      get
      {
        return this.FDragHotspot;
      }
      set
      {
        {this.FDragHotspot = value; }
      }
    }

    [Browsable(false)]
    public Boolean Dragging
    {
      get
      {
        return this.FDragging;
      }
    }

    #endregion

    #region Constructors

    public TDragImageList(Component AOwner) : base(AOwner) { }

    public TDragImageList(Int32 AWidth, Int32 AHeight, [In, DefaultParameterValue(default(ImgList.TCreateSizeMarker))] ImgList.TCreateSizeMarker a) : base(AWidth, AHeight, a) { }

    #endregion Constructors

    #region TCustomImageList

    /// <summary>
    /// DragCursor is assigned after base initialisation. FDragging is still false here, so only the
    /// field changes and the screen cursor stays as it is.
    /// </summary>
    protected internal override void Initialize() {
      base.Initialize();
      DragCursor = TCursor.crNone;
    }

    #endregion

  }

  #endregion

  #region TDragRec

  /// <summary>
  /// Carries the position, source object, target and docking flag of a drag operation; TCMDrag
  /// passes it as its LParam object.
  /// </summary>
  public class TDragRec
  {
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class MetaTDragRec : TMetaClass
    {
      /// <summary>
      /// Shared singleton metaclass for TDragRec; it sets only the instance type and no parent
      /// metaclass.
      /// </summary>
      public static TDragRec.MetaTDragRec Instance = new TDragRec.MetaTDragRec();

      public MetaTDragRec()
      {
        FInstanceTypeHandle = typeof(TDragRec).TypeHandle;
      }

      public virtual object __n44d8890f883820620ec58307() {
        return new TDragRec();
      }
    }

    /// <summary>
    /// Public fields with no validation; Source and Target are null until the caller fills them.
    /// </summary>
    public TPoint Pos;
    public TDragObject Source;
    public object Target;
    public Boolean Docking;

    public TDragRec() {
    }
    public void Free() => TObjectHelper.Free(this);
    [return: TAliasType(typeof(TClass))]
    public TMetaClass ClassType() => TObjectHelper.ClassType(this);
    public static string ClassName(MetaTDragRec Self) => TObjectHelper.ClassName(Self);
    public static Boolean ClassNameIs(MetaTDragRec Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);
    [return: TAliasType(typeof(TClass))]
    public static TMetaClass ClassParent(MetaTDragRec Self) => TObjectHelper.ClassParent(Self);
    public static Type ClassInfo(MetaTDragRec Self) => TObjectHelper.ClassInfo(Self);
    public static Boolean InheritsFrom(MetaTDragRec Self, TMetaClass AClass) => TObjectHelper.InheritsFrom(Self, AClass);
    public static MemberInfo MethodAddress(MetaTDragRec Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);
    public static string MethodName(MetaTDragRec Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);
    public Object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);
    public void Dispatch(ref Object Message) => TObjectHelper.Dispatch(this, ref Message);
  } 
  #endregion TDragRec

  #region TCMDrag

  /// <summary>
  /// Drag message view: the drag code is kept in the low word of WParam and the TDragRec as the
  /// LParam object.
  /// </summary>
  public class TCMDrag : TCMObjectMsg
  {
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class MetaTCMDrag : TCMObjectMsg.TCMObjectMsgClass
    {
      public static TCMDrag.MetaTCMDrag Instance = new TCMDrag.MetaTCMDrag();

      public MetaTCMDrag()
      {
        FInstanceTypeHandle = typeof(TCMDrag).TypeHandle;
        FClassParent = TCMObjectMsg.TCMObjectMsgClass.Instance;
      }

      public override object __n44d8890f883820620ec58307() {
        return new TCMDrag();
      }

      public override object __n44d8890f883820620ec58307(TMessage Message) {
        return new TCMDrag(Message);
      }
    }

    /// <summary>
    /// Only the low byte of WParam's low word survives the cast. For example, a low word of 0x0103
    /// gives drag message value 3.
    /// </summary>
    internal Controls.TDragMessage GetDragMessage() {
      return (Controls.TDragMessage)(byte)this.GetWParamLo();
    }

    /// <summary>
    /// Uses an 'as' cast, so the result is null when the LParam object is missing or is not a
    /// TDragRec.
    /// </summary>
    internal TDragRec GetLParamDragRec() {
      return GetLObject() as TDragRec;
    }

    /// <summary>
    /// Writes the code through a byte, so the stored low word is never above 255.
    /// </summary>
    internal void SetDragMessage(Controls.TDragMessage Value) {
      this.SetWParamLo((byte)Value);
    }

    internal void SetLParamDragRec(TDragRec Value)
    {
      this.SetLObject(Value);
    }

    [Browsable(false)]
    public Controls.TDragMessage DragMessage
    {
      get
      {
        return GetDragMessage();
      }
      set
      {
        SetDragMessage(value);
      }
    }

    [Browsable(false)]
    public TDragRec DragRec
    {
      get
      {
        return GetLParamDragRec();
      }
      set
      {
        {SetLParamDragRec(value); }
      }
    }

    public TCMDrag()
    {
    }
    public TCMDrag(TMessage Message) : base(Message) { }
  } 
  #endregion TCMDrag

  #region TSiteInfoRec

  /// <summary>
  /// Pairs a dock site with the handle of its top-level ancestor window, which TSiteList groups and
  /// searches by.
  /// </summary>
  [StructLayout(LayoutKind.Auto)]
  internal struct TSiteInfoRec
  {
    public TWinControl Site;
    public uint TopParent;
  }

  #endregion

  #region TSiteList

  /// <summary>
  /// Entries are boxed TSiteInfoRec values. Each cast makes a copy, so changing a record read from
  /// the list does not update the entry.
  /// </summary>
  internal class TSiteList : TList
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    protected internal class MetaTSiteList : TList.MetaTList
    {
      public static TSiteList.MetaTSiteList Instance = new TSiteList.MetaTSiteList();

      public MetaTSiteList()
      {
        FInstanceTypeHandle = typeof(TSiteList).TypeHandle;
        FClassParent = TList.MetaTList.Instance;
      }

      public virtual object __n44d8890f883820620ec58307() {
        return new TSiteList();
      }
    }

    public TSiteList() {
    }
    /// <summary>
    /// Sites with the same top-level window are kept together. The new site goes before the first
    /// matching entry, unless that entry's window lies inside the new site, in which case it goes
    /// right after it.
    /// </summary>
    public void AddSite(TWinControl ASite)
    {
      var ThisProcVars = new GetTopParentLocals();
      ThisProcVars.ASite = ASite;
      TSiteInfoRec NewSite = new TSiteInfoRec();
      NewSite.Site = ThisProcVars.ASite;
      NewSite.TopParent = GetTopParent(ref ThisProcVars);
      TSiteInfoRec Info;
      Int32 i = default;
      if (Find(NewSite.TopParent, ref i))
      {
        Info = (TSiteInfoRec)this[i];
        // IsChild(new, existing) is nonzero when the existing site's window descends from the new
        // site's window. Increasing i then puts the containing site after the contained one.
        if ((int)Windows.Unit.IsChild(NewSite.Site.Handle, Info.Site.Handle) != 0) i++;
        Insert(i, NewSite);
      }
      else
        Add(NewSite);
    }
    /// <summary>
    /// Linear scan from the start. On a match, Index is left at the first matching entry; otherwise
    /// it ends at Count. For example, 3 entries and no match give Index 3 and false.
    /// </summary>
    public Boolean Find([Windows.HWND] uint ParentWnd, ref Int32 Index)
    {
      Index = 0;
      var result = false;
      while (Index < this.Count) {
        result = ((TSiteInfoRec)this[Index]).TopParent == ParentWnd;
		if (result)
        {
          break; 
        }
        Index++;
      }
      return result;
    }
    /// <summary>
    /// Returns null for an empty list. With one entry it returns that site without looking at the
    /// z-order. With more, it returns the site whose top parent comes first in the window list.
    /// </summary>
    public TWinControl GetTopSite()
    {
      uint Wnd;
      TWinControl result;
      result = null;
      Int32 tmpResult = default;
      if (this.Count != 0) {
        if (this.Count == 1) {
          result = ((TSiteInfoRec)this[0]).Site;
        }
        else {
          // Starts at the topmost child of the desktop and moves down window by window with
          // GetNextWindow until a listed top parent is found or the handle becomes zero.
          Wnd = Windows.Unit.GetDesktopWindow();
          Wnd = Windows.Unit.GetTopWindow(Wnd);
          // A match ends the loop because result becomes non-null. If no listed top parent is
          // among the windows, the result stays null.
          while (result == null && Wnd != 0) {
            if (Find(Wnd, ref tmpResult)) {
              result = ((TSiteInfoRec)this.List[tmpResult]).Site;
            }
            else
            {
              Wnd = Windows.Unit.GetNextWindow(Wnd, 2);
            }
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Holds the site so that GetTopParent can take it by reference.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    struct GetTopParentLocals
    {
      public TWinControl ASite;
    }

    /// <summary>
    /// Climbs GetParent until it returns zero and returns the last non-zero handle. A site whose
    /// handle is zero gives zero.
    /// </summary>
    [return: Windows.HWND]
    private static uint GetTopParent([In] ref GetTopParentLocals parameterFrame)
    {
      uint Handle;
      Handle = parameterFrame.ASite.Handle;
      uint Result = Handle;
      if (Handle != 0) {
        do {
          Result = Handle;
          Handle = Windows.Unit.GetParent(Handle);
        } while (Handle != 0);
      }
      return Result;
    }
  } 
  #endregion TSiteList

  #region TCheckTargetInfo

  /// <summary>
  /// Holds the state for testing windows in turn against a target window and a mouse position;
  /// Found reports whether a window under the mouse was reached before the target.
  /// </summary>
  internal class TCheckTargetInfo
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    protected internal class MetaTCheckTargetInfo : TMetaClass
    {
      public static TCheckTargetInfo.MetaTCheckTargetInfo Instance = new TCheckTargetInfo.MetaTCheckTargetInfo();

      public MetaTCheckTargetInfo()
      {
        FInstanceTypeHandle = typeof(TCheckTargetInfo).TypeHandle;
      }

      public virtual object __n44d8890f883820620ec58307() {
        return new TCheckTargetInfo();
      }
    }

    /// <summary>
    /// Returns false to stop going through windows and true to continue. It stops on the target
    /// itself or on the first window whose rectangle contains MousePos, and in the second case it
    /// sets Found.
    /// </summary>
    public LongBool IsBeforeTargetWindow([Windows.HWND] uint Window, Int32 Data)
    {
      LongBool result;
      if (Window == TargetWnd) result = (LongBool)0;
      else {
        // The window under the mouse is chosen only while none is recorded. The window that sets
        // CurrentWnd also matches it on this same call, so the scan stops there.
        if (CurrentWnd == 0) {
          TRect R = default;
          Windows.Unit.GetWindowRect(Window, out R);
          if (Types.Unit.PtInRect(R, MousePos)) CurrentWnd = Window;
        }
        if (Window == CurrentWnd) {
          result = (LongBool)0;
          Found = true;
        }
        else if (Window == ClientWnd) {
          result = (LongBool)(-1);
          CurrentWnd = 0;
        }
        else
          result = (LongBool)(-1);
      }
      return result;
    }
    public void Free() => TObjectHelper.Free(this);
    [return: TAliasType(typeof(TClass))]
    public TMetaClass ClassType() => TObjectHelper.ClassType(this);
    public static string ClassName(MetaTCheckTargetInfo Self) => TObjectHelper.ClassName(Self);
    public static Boolean ClassNameIs(MetaTCheckTargetInfo Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);
    [return: TAliasType(typeof(TClass))]
    public static TMetaClass ClassParent(MetaTCheckTargetInfo Self) => TObjectHelper.ClassParent(Self);
    public static Type ClassInfo(MetaTCheckTargetInfo Self) => TObjectHelper.ClassInfo(Self);
    public static Boolean InheritsFrom(MetaTCheckTargetInfo Self, TMetaClass AClass) => TObjectHelper.InheritsFrom(Self, AClass);
    public static MemberInfo MethodAddress(MetaTCheckTargetInfo Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);
    public static string MethodName(MetaTCheckTargetInfo Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);
    public Object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);
    public void Dispatch(ref Object Message) => TObjectHelper.Dispatch(this, ref Message);

    /// <summary>
    /// Window handles compared by IsBeforeTargetWindow; zero in CurrentWnd means no window under
    /// the mouse has been recorded yet.
    /// </summary>
    public uint ClientWnd;
    public uint TargetWnd;
    public uint CurrentWnd;
    public TPoint MousePos;
    public Boolean Found;
    public TCheckTargetInfo() {
    }
  } 
  #endregion TCheckTargetInfo

  #region TDragControlObject

  /// <summary>
  /// Drag object for a plain control: the cursor and image list come from the dragged control
  /// itself.
  /// </summary>
  public class TDragControlObject : TBaseDragControlObject
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class MetaTDragControlObject : TBaseDragControlObject.MetaTBaseDragControlObject
    {
      public static TDragControlObject.MetaTDragControlObject Instance = new TDragControlObject.MetaTDragControlObject();

      public MetaTDragControlObject()
      {
        FInstanceTypeHandle = typeof(TDragControlObject).TypeHandle;
        FClassParent = TBaseDragControlObject.MetaTBaseDragControlObject.Instance;
      }

      public override object __n44d8890f883820620ec58307(TControl AControl)
      {
        return new TDragControlObject(AControl);
      }
    }

    /// <summary>
    /// A drop that would be accepted shows the control's own DragCursor; any other shows crNoDrop.
    /// The position is ignored.
    /// </summary>
    protected internal override TCursor GetDragCursor(Boolean Accepted, Int32 X, Int32 Y) {
      if (Accepted) return Control.DragCursor;
      else return TCursor.crNoDrop;
    }
    protected internal override TDragImageList GetDragImages()
    {
      return Control.GetDragImages();
    }
    public override void HideDragImage()
    {
      // Does nothing when the control has no drag image list; GetDragImages is called once for the
      // check and again for the call.
      if (Control.GetDragImages() != null) Control.GetDragImages().HideDragImage();
    }
    public override void ShowDragImage()
    {
      if (Control.GetDragImages() != null) Control.GetDragImages().ShowDragImage();
    }

    public TDragControlObject(TControl AControl) : base(AControl) { }
  } 
  #endregion TDragControlObject
}

namespace Elrevia.Vcl.Forms {
  #region TPopupWnd

  /// <summary>
  /// Pairs a numeric popup ID with a control window handle.
  /// </summary>
  [StructLayout(LayoutKind.Auto)]
  public struct TPopupWnd
  {
    public Int32 ID;
    public uint ControlWnd;
  }

  #endregion TPopupWnd
  #region bs

  /// <summary>
  /// The struct has no instance fields and only holds the static table of three show-command
  /// values.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack=1, Size=1)]
  internal struct TShowCommandsConst
  {
    internal static Int32[] ShowCommands = new Int32[] { 4, 7, 3 };
  }
  #endregion bs
}

namespace Elrevia.Vcl.Controls {
  #region TPopupFormInfo

  /// <summary>
  /// Popup data for a form: an ID, the popup window handle and a flag for whether the form is a
  /// popup.
  /// </summary>
  public struct TPopupFormInfo
  {
    public Int32 PopupID;
    public uint PopupWnd;
    public Boolean IsPopup;
  }

  #endregion TPopupFormInfo
}

namespace Elrevia.Vcl.Messages {
  #region MessageHandlers

  #region TWMCommand

  /// <summary>
  /// WM_COMMAND view: the low word of WParam is the item ID, the high word the notification code,
  /// and LParam the control's window handle.
  /// </summary>
  public class TWMCommand : TWMNoParams
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class MetaTWMCommand : TWMNoParams.MetaTWMNoParams
    {
      public static TWMCommand.MetaTWMCommand Instance = new TWMCommand.MetaTWMCommand();

      public MetaTWMCommand()
      {
        FInstanceTypeHandle = typeof(TWMCommand).TypeHandle;
        FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
      }

      public override object __n44d8890f883820620ec58307() {
        return new TWMCommand();
      }

      public override object __n44d8890f883820620ec58307(TMessage Message) {
        return new TWMCommand(Message);
      }
    }

    /// <summary>
    /// Reading and writing change only the low 16 bits of WParam, so NotifyCode is kept.
    /// </summary>
    [Browsable(false)]
    public UInt16 ItemID
    {
      get
      {
        return GetWParamLo();
      }
      [param: In]
      set
      {
        {SetWParamLo(value); }
      }
    }

    [Browsable(false)]
    public UInt16 NotifyCode
    {
      get
      {
        return GetWParamHi();
      }
      [param: In]
      set
      {
        {SetWParamHi(value); }
      }
    }

    [Browsable(false)]
    public uint Ctl
    {
      [return: Windows.HWND]
      get
      {
        return GetLParamHWND();
      }
      [param: In]
      [param: Windows.HWND]
      set
      {
        {SetLParamHWND(value); }
      }
    }
    public TWMCommand()
    {
    }
    public TWMCommand(TMessage Message) : base(Message) { }
  }

  #endregion TWMCommand

  #region TWMActivate

  /// <summary>
  /// Activation message view: the low word of WParam is the activation state, the high word the
  /// minimised flag, and LParam the other window's handle.
  /// </summary>
  public class TWMActivate : TWMNoParams
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class MetaTWMActivate : TWMNoParams.MetaTWMNoParams
    {
      public static TWMActivate.MetaTWMActivate Instance = new TWMActivate.MetaTWMActivate();

      public MetaTWMActivate()
      {
        FInstanceTypeHandle = typeof(TWMActivate).TypeHandle;
        FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
      }

      public override object __n44d8890f883820620ec58307() {
        return new TWMActivate();
      }

      public override object __n44d8890f883820620ec58307(TMessage Message) {
        return new TWMActivate(Message);
      }
    }

    [Browsable(false)]
    public UInt16 Active
    {
      get
      {
        return GetWParamLo();
      }
      [param: In]
      set
      {
        {SetWParamLo(value); }
      }
    }

    /// <summary>
    /// Reads the high word of WParam as a WordBool, so any non-zero word counts as true.
    /// </summary>
    [Browsable(false)]
    public WordBool Minimized
    {
      get
      {
        return GetWParamHiWordBool();
      }
      [param: In]
      set
      {
        {SetWParamHiWordBool(value); }
      }
    }

    [Browsable(false)]
    public uint ActiveWindow
    {
      [return: Windows.HWND]
      get
      {
        return GetLParamHWND();
      }
      [param: In]
      [param: Windows.HWND]
      set
      {
        {SetLParamHWND(value); }
      }
    }
    public TWMActivate()
    {
    }
    public TWMActivate(TMessage Message) : base(Message) { }
  }

  #endregion TWMActivate

  #region TWMQueryEndSession

  /// <summary>
  /// Exposes the whole WParam as Source, with no splitting into halves.
  /// </summary>
  public class TWMQueryEndSession : TWMNoParams
  {
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class MetaTWMQueryEndSession : TWMNoParams.MetaTWMNoParams
    {
      public static TWMQueryEndSession.MetaTWMQueryEndSession Instance = new TWMQueryEndSession.MetaTWMQueryEndSession();

      public MetaTWMQueryEndSession()
      {
        FInstanceTypeHandle = typeof(TWMQueryEndSession).TypeHandle;
        FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
      }

      public override object __n44d8890f883820620ec58307() {
        return new TWMQueryEndSession();
      }

      public override object __n44d8890f883820620ec58307(TMessage Message) {
        return new TWMQueryEndSession(Message);
      }
    }

    [Browsable(false)]
    public Int32 Source
    {
      get
      {
        return GetWParam();
      }
      [param: In]
      set
      {
        {SetWParam(value); }
      }
    }
    public TWMQueryEndSession()
    {
    }
    public TWMQueryEndSession(TMessage Message) : base(Message) { }
  }

  #endregion TWMQueryEndSession

  #region TWMShowWindow

  /// <summary>
  /// WParam is read as a LongBool show flag and LParam as a plain integer status.
  /// </summary>
  public class TWMShowWindow : TWMNoParams
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class MetaTWMShowWindow : TWMNoParams.MetaTWMNoParams
    {
      public static TWMShowWindow.MetaTWMShowWindow Instance = new TWMShowWindow.MetaTWMShowWindow();

      public MetaTWMShowWindow()
      {
        FInstanceTypeHandle = typeof(TWMShowWindow).TypeHandle;
        FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
      }

      public override object __n44d8890f883820620ec58307() {
        return new TWMShowWindow();
      }

      public override object __n44d8890f883820620ec58307(TMessage Message) {
        return new TWMShowWindow(Message);
      }
    }

    [Browsable(false)]
    public LongBool Show
    {
      get
      {
        return GetWParamBool();
      }
      [param: In]
      set
      {
        {SetWParamBool(value); }
      }
    }

    [Browsable(false)]
    public Int32 Status
    {
      get
      {
        return GetLParam();
      }
      [param: In]
      set
      {
        {SetLParam(value); }
      }
    }
    public TWMShowWindow() { }
    public TWMShowWindow(TMessage Message) : base(Message) { }
  }

  #endregion TWMShowWindow

  #region TWMMDIActivate

  /// <summary>
  /// ChildWnd and DeactiveWnd both read and write the whole WParam, so setting one changes the
  /// other; ActiveWnd is LParam.
  /// </summary>
  public class TWMMDIActivate : TWMNoParams
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class MetaTWMMDIActivate : TWMNoParams.MetaTWMNoParams
    {
      public static TWMMDIActivate.MetaTWMMDIActivate Instance = new TWMMDIActivate.MetaTWMMDIActivate();

      public MetaTWMMDIActivate()
      {
        FInstanceTypeHandle = typeof(TWMMDIActivate).TypeHandle;
        FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
      }

      public override object __n44d8890f883820620ec58307() {
        return new TWMMDIActivate();
      }

      public override object __n44d8890f883820620ec58307(TMessage Message) {
        return new TWMMDIActivate(Message);
      }
    }

    [Browsable(false)]
    public uint ChildWnd
    {
      [return: Windows.HWND]
      get
      {
        return GetWParamHWND();
      }
      [param: In]
      [param: Windows.HWND]
      set
      {
        {SetWParamHWND(value); }
      }
    }

    [Browsable(false)]
    public uint DeactiveWnd
    {
      [return: Windows.HWND]
      get
      {
        return GetWParamHWND();
      }
      [param: In]
      [param: Windows.HWND]
      set
      {
        {SetWParamHWND(value); }
      }
    }

    [Browsable(false)]
    public uint ActiveWnd
    {
      [return: Windows.HWND]
      get
      {
        return GetLParamHWND();
      }
      [param: In]
      [param: Windows.HWND]
      set
      {
        {SetLParamHWND(value); }
      }
    }
    public TWMMDIActivate()
    {
    }
    public TWMMDIActivate(TMessage Message) : base(Message){ }
  }

  #endregion TWMMDIActivate

  #region TWMNextDlgCtl

  /// <summary>
  /// CtlFocus is the whole WParam; Handle is the low word of LParam read as a WordBool.
  /// </summary>
  public class TWMNextDlgCtl : TWMNoParams
  {
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class MetaTWMNextDlgCtl : TWMNoParams.MetaTWMNoParams
    {
      public static TWMNextDlgCtl.MetaTWMNextDlgCtl Instance = new TWMNextDlgCtl.MetaTWMNextDlgCtl();

      public MetaTWMNextDlgCtl()
      {
        FInstanceTypeHandle = typeof(TWMNextDlgCtl).TypeHandle;
        FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
      }

      public override object __n44d8890f883820620ec58307() {
        return new TWMNextDlgCtl();
      }

      public override object __n44d8890f883820620ec58307(TMessage Message) {
        return new TWMNextDlgCtl(Message);
      }
    }

    [Browsable(false)]
    public Int32 CtlFocus
    {
      get
      {
        return GetWParam();
      }
      [param: In]
      set
      {
        {SetWParam(value); }
      }
    }

    /// <summary>
    /// Only the low word of LParam is used; the high word is left unchanged on write.
    /// </summary>
    [Browsable(false)]
    public WordBool Handle
    {
      get
      {
        return GetLParamLoWordBool();
      }
      [param: In]
      set
      {
        {SetLParamLoWordBool(value); }
      }
    }
    public TWMNextDlgCtl()
    {
    }
    public TWMNextDlgCtl(TMessage Message) : base(Message) { }
  }

  #endregion TWMNextDlgCtl
  #endregion MessageHandlers
}

namespace Elrevia.Vcl.Windows {
  #region _STARTUPINFO

  /// <summary>
  /// Sequential layout with Pack=1 keeps the fields in declaration order without padding;
  /// CharSet.Auto chooses the string encoding for lpTitle on marshalling.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack=1, CharSet=CharSet.Auto)]
  public struct _STARTUPINFO
  {
    /// <summary>
    /// For the Win32 process-start calls, callers set this to the marshalled size of the structure.
    /// </summary>
    public UInt32 cb;
    public IntPtr lpReserved;
    public IntPtr lpDesktop;
    /// <summary>
    /// Marshalled as a pointer to a platform-width string, following the struct's CharSet.
    /// </summary>
    [MarshalAs(UnmanagedType.LPTStr)]
    public string lpTitle;
    public UInt32 dwX;
    public UInt32 dwY;
    public UInt32 dwXSize;
    public UInt32 dwYSize;
    public UInt32 dwXCountChars;
    public UInt32 dwYCountChars;
    public UInt32 dwFillAttribute;
    public UInt32 dwFlags;
    public UInt16 wShowWindow;
    public UInt16 cbReserved2;
    public IntPtr lpReserved2;
    public Int32 hStdInput;
    public Int32 hStdOutput;
    public Int32 hStdError;
  }

  #endregion _STARTUPINFO
}
