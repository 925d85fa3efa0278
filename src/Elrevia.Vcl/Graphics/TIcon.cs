/*
 * Wraps one icon image that several TIcon objects can share through a reference-counted
 * TIconImage. That image holds a System.Drawing.Icon, the icon's stored bytes in a memory stream,
 * or both, and each form is built from the other only when it is needed. HandleNeeded turns the
 * bytes into an Icon for GetHandle, Handle and Draw, and ImageNeeded turns an Icon into bytes for
 * SaveToStream. Loading new content replaces the shared image through NewImage. Assign lets two
 * icons point at the same image, and ReleaseHandle clones the image first when it is shared.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Consts;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;
namespace Elrevia.Vcl.Graphics
{
  public class TIcon : TGraphic, IDisposable
  {
    /// <summary>
    /// Metric indices passed to GetSystemMetrics by GetWidth and GetHeight when the image has no
    /// stored size.
    /// </summary>
    private const int SM_CXICON = 11;
    private const int SM_CYICON = 12;
    /// <summary>
    /// Image shared with every TIcon assigned from this one; it is non-null from the constructor
    /// on, and its count is kept with Reference and Release.
    /// </summary>
    internal TIconImage FImage;
    /// <summary>
    /// Receives the size set through SetWidth and SetHeight while no Icon is loaded; GetWidth and
    /// GetHeight do not read it.
    /// </summary>
    internal Elrevia.Vcl.Types.TPoint FRequestedSize;
    /// <summary>
    /// Makes Dispose release FImage only once, even if it is called repeatedly.
    /// </summary>
    protected internal bool Disposed_;
    /// <summary>
    /// Builds the Icon from stored bytes first if needed, then narrows its native handle to uint;
    /// returns 0 when the image holds neither an Icon nor bytes.
    /// </summary>
    [return: HICON]
    internal uint GetHandle()
    {
      HandleNeeded();
      if (FImage.FIcon != null)
      {
        return (uint)(Int64)FImage.FIcon.Handle;
      }
      else
      {
        return 0;
      }
    }
    /// <summary>
    /// Acts only when the shared image has bytes but no Icon; the Icon it creates is stored in the
    /// shared image, so every TIcon sharing it sees the result.
    /// </summary>
    internal void HandleNeeded()
    {
      TIconImage VarIconObj;

      System.Drawing.Icon WinIconObj = null;
      VarIconObj = FImage;
      if (VarIconObj.FIcon == null && VarIconObj.FMemoryImage != null)
      {
        // Rewinds so the type check and the Icon constructor both read the stream from its first
        // byte.
        VarIconObj.FMemoryImage.Position = 0;
        switch (Unit.GetStoredIconType(VarIconObj.FMemoryImage))
        {
          // Type 0 is the header ImageNeeded writes for the stock icon, so it maps back to the
          // stock handle instead of being parsed.
          case 0:
            WinIconObj = System.Drawing.Icon.FromHandle((IntPtr)(int)Elrevia.Vcl.Graphics.Unit.StockIcon);
            break;
          case 1:
            WinIconObj = new System.Drawing.Icon(TStreamToCLRStream.GetStream(VarIconObj.FMemoryImage));
            break;
          default:
            Elrevia.Vcl.Graphics.Unit.InvalidIcon();
            break;
        }
        VarIconObj.FIcon = WinIconObj;
      }
    }
    /// <summary>
    /// Inverse of HandleNeeded: when only an Icon exists, serializes it into a new memory stream
    /// and stores that stream in the shared image; an image with neither form raises InvalidIcon.
    /// </summary>
    internal void ImageNeeded()
    {
      TIconImage VarIconObj;

      TMemoryStream VarStream;
      VarIconObj = FImage;
      if (VarIconObj.FMemoryImage == null)
      {
        if (VarIconObj.FIcon == null || (VarIconObj.FIcon != null && VarIconObj.FIcon.Handle == IntPtr.Zero))
        {
          Unit.InvalidIcon();
        }
        VarStream = new TMemoryStream();
        try
        {
          // GetHandle's HandleNeeded call does nothing here because no bytes exist yet; it only
          // reads the current handle.
          if (GetHandle() == Unit.StockIcon)
          {
            // All three 16-bit words are zero, so the type GetStoredIconType later reads back is 0
            // and HandleNeeded restores the stock icon.
            VarStream.WriteBuffer((sbyte)0, 2);
            VarStream.WriteBuffer((sbyte)0, 2);
            VarStream.WriteBuffer((sbyte)0, 2);
          }
          else
          {
            VarIconObj.FIcon.Save(TStreamToCLRStream.GetStream(VarStream));
          }
        }
        catch (Exception E)
        {
          // Records the exception, frees the partly written stream and rethrows, so the image is
          // left with no bytes.
          Elrevia.Delphi.System.Unit.FExceptObject = E is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
          VarStream.Free();
          throw;
        }
        VarIconObj.FMemoryImage = VarStream;
      }
    }
    /// <summary>
    /// Builds a fresh TIconImage from the given Icon and stream, either of which may be null (both
    /// null gives an empty icon), and makes it the current image; FSize is not set, so width and
    /// height fall back to system metrics.
    /// </summary>
    internal void NewImage(System.Drawing.Icon NewIcon, TMemoryStream NewImage)
    {
      TIconImage NewImageObj;

      NewImageObj = new TIconImage();
      try
      {
        NewImageObj.FIcon = NewIcon;
        NewImageObj.FMemoryImage = NewImage;
      }
      catch (Exception E2)
      {
        Elrevia.Delphi.System.Unit.FExceptObject = E2 is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E2).WrappedException : E2;
        NewImageObj.Free();
        throw;
      }
      // The new image is referenced before the old one is released, so FImage always points at an
      // image this object holds a count on.
      NewImageObj.Reference();
      FImage.Release();
      FImage = NewImageObj;
    }
    /// <summary>
    /// A zero handle clears the icon to an empty image; any other handle is wrapped with
    /// Icon.FromHandle and has no stored bytes until ImageNeeded runs. Either path raises Changed.
    /// </summary>
    internal void SetHandle([HICON] uint Value)
    {
      if (Value == 0)
      {
        NewImage(null, null);
      }
      else
      {
        NewImage(System.Drawing.Icon.FromHandle((IntPtr)(int)Value), null);
      }
      Changed(this);
    }
    /// <summary>
    /// Needs a valid canvas handle; reading Handle builds the Icon from bytes if necessary. Only
    /// the rectangle's Left and Top are passed, while the size arguments are zero and the flags are
    /// 3.
    /// </summary>
    protected internal override void Draw(TCanvas ACanvas, [In] Elrevia.Vcl.Types.TRect Rect)
    {
      ACanvas.RequiredState(TCanvasState.csHandleValid);
      Elrevia.Vcl.Windows.Unit.DrawIconEx(ACanvas.FHandle, Rect.Left, Rect.Top, Handle, 0, 0, 0, 0, 3);
    }
    /// <summary>
    /// Empty only when the image holds neither an Icon nor stored bytes; an image with bytes alone
    /// counts as not empty.
    /// </summary>
    protected internal override bool GetEmpty()
    {
      TIconImage IconObj;

      bool Result;
      IconObj = FImage;
      if (IconObj.FIcon == null && IconObj.FMemoryImage == null)
      {
        Result = true;
      }
      else
      {
        Result = false;
      }
      return Result;
    }
    /// <summary>
    /// Returns the image's stored height, or the system icon height when that is zero. For example,
    /// an image made by NewImage has FSize (0,0), so the result is GetSystemMetrics(SM_CYICON).
    /// </summary>
    protected internal override int GetHeight()
    {
      int Result;

      Result = FImage.FSize.Y;
      if (Result == 0)
      {
        Result = Elrevia.Vcl.Windows.Unit.GetSystemMetrics(SM_CYICON);
      }
      return Result;
    }
    protected internal override int GetWidth()
    {
      int Result;

      Result = FImage.FSize.X;
      if (Result == 0)
      {
        Result = Elrevia.Vcl.Windows.Unit.GetSystemMetrics(SM_CXICON);
      }
      return Result;
    }
    /// <summary>
    /// Only records the request while no Icon exists, which includes an image holding only bytes;
    /// once an Icon is loaded, this raises InvalidOperation with SChangeIconSize.
    /// </summary>
    protected internal override void SetHeight(int Value)
    {
      if (FImage.FIcon == null)
      {
        FRequestedSize.Y = Value;
      }
      else
      {
        Unit.InvalidOperation(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SChangeIconSize"));
      }
    }
    /// <summary>
    /// The value is ignored; the constructor sets FTransparent to true, and it stays true.
    /// </summary>
    protected internal override void SetTransparent(bool Value)
    {
    }
    protected internal override void SetWidth(int Value)
    {
      if (FImage.FIcon == null)
      {
        FRequestedSize.X = Value;
      }
      else
      {
        Unit.InvalidOperation(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SChangeIconSize"));
      }
    }
    /// <summary>
    /// Starts with an empty image that this object holds one reference on.
    /// </summary>
    public TIcon()
    {
      FTransparent = true;
      FImage = new TIconImage();
      FImage.Reference();
    }
    /// <summary>
    /// Drops this object's reference on the shared image; the image itself is freed only according
    /// to its own reference count.
    /// </summary>
    public virtual void Dispose()
    {
      if (!Disposed_)
      {
        FImage.Release();
        Disposed_ = true;
      }
    }
    /// <summary>
    /// A TIcon source is shared rather than copied. The source's image is referenced before this
    /// object's image is released, so assigning an icon to itself cannot free the image in between.
    /// A null source clears the icon, and any other type goes to the base class.
    /// </summary>
    public override void Assign(System.MarshalByRefObject Source)
    {
      if (Source == null || Source is TIcon)
      {
        if (Source != null)
        {
          (Source as TIcon).FImage.Reference();
          FImage.Release();
          FImage = (Source as TIcon).FImage;
        }
        else
        {
          NewImage(null, null);
        }
        Changed(this);
      }
      else
      {
        base.Assign(Source);
      }
    }
    /// <summary>
    /// Does not call HandleNeeded, so it returns false for an icon that holds only stored bytes.
    /// </summary>
    public bool HandleAllocated()
    {
      bool Result;

      if (FImage == null || FImage.FIcon == null || FImage.FIcon.Handle == IntPtr.Zero)
      {
        Result = false;
      }
      else
      {
        Result = true;
      }
      return Result;
    }
    /// <summary>
    /// Icons cannot be read from the clipboard; this always raises InvalidOperation.
    /// </summary>
    public override void LoadFromClipboardFormat(ushort AFormat, int AData, [HPALETTE] uint APalette)
    {
      Unit.InvalidOperation(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SIconToClipboard"));
    }
    /// <summary>
    /// Looks up ResName in managed resources; if the object is missing or is not an Icon, the cast
    /// gives null and the icon becomes empty.
    /// </summary>
    public void LoadFromResourceName([In] string ResName, [In] string BaseName, System.Reflection.Assembly ResourceAssembly, [DefaultParameterValue(null)] System.Globalization.CultureInfo Culture)
    {
      System.Resources.ResourceManager ResManager;

      ResManager = new System.Resources.ResourceManager(BaseName, ResourceAssembly);
      NewImage(ResManager.GetObject(ResName, Culture) as System.Drawing.Icon, null);
    }
    public void LoadFromResourceName([In] string ResName, [In] string BaseName, System.Reflection.Assembly ResourceAssembly, System.Type ResourceSet, [DefaultParameterValue(null)] System.Globalization.CultureInfo Culture)
    {
      System.Resources.ResourceManager ResManager;

      ResManager = new System.Resources.ResourceManager(BaseName, ResourceAssembly, ResourceSet);
      NewImage(ResManager.GetObject(ResName, Culture) as System.Drawing.Icon, null);
    }
    public void LoadFromResourceName([In] string ResName, System.Type AType, [DefaultParameterValue(null)] System.Globalization.CultureInfo Culture)
    {
      System.Resources.ResourceManager ResManager;

      ResManager = new System.Resources.ResourceManager(AType);
      NewImage(ResManager.GetObject(ResName, Culture) as System.Drawing.Icon, null);
    }
    /// <summary>
    /// Loads a native resource with LoadIcon; a zero result from LoadIcon leaves the icon empty
    /// through SetHandle.
    /// </summary>
    public void LoadFromResourceName(int Instance, [In] string ResName)
    {
      SetHandle(Elrevia.Vcl.Windows.Unit.LoadIcon(Instance, ResName));
    }
    public void LoadFromResourceID(int Instance, int ResID)
    {
      SetHandle(Elrevia.Vcl.Windows.Unit.LoadIcon(Instance, ResID));
    }
    /// <summary>
    /// Copies everything from the stream's current position to its end. For example, a 100-byte
    /// stream at position 20 gives 80 bytes. Only the bytes are kept, and the Icon is built later
    /// by HandleNeeded.
    /// </summary>
    public override void LoadFromStream(Elrevia.Vcl.Classes.TStream Stream)
    {
      TMemoryStream NewImageObj;

      ushort IconType;
      NewImageObj = new TMemoryStream();
      try
      {
        NewImageObj.SetSize(Stream.Size - Stream.Position);
        Stream.ReadBuffer(NewImageObj.Memory, (int)NewImageObj.Size);
        IconType = Unit.GetStoredIconType(NewImageObj);
        // Only stored types 0 and 1 are accepted, matching the cases HandleNeeded can turn into an
        // Icon.
        if (IconType >= 2)
        {
          Unit.InvalidIcon();
        }
        NewImage(null, NewImageObj);
      }
      catch (Exception E2)
      {
        Elrevia.Delphi.System.Unit.FExceptObject = E2 is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E2).WrappedException : E2;
        NewImageObj.Free();
        throw;
      }
      Changed(this);
    }
    /// <summary>
    /// Gives the caller a new handle made by CopyIcon and frees this image's Icon. The icon must
    /// not be empty, because FIcon is used without a check after HandleNeeded.
    /// </summary>
    [return: HICON]
    public uint ReleaseHandle()
    {
      uint Result;

      TIconImage IconObj;

      HandleNeeded();
      IconObj = FImage;
      // While the image is shared, a clone is moved into a private image, so other TIcon objects
      // keep their Icon. That clone has no bytes, so this icon is empty afterwards.
      if (IconObj.FRefCount > 1)
      {
        NewImage(IconObj.FIcon.Clone() as System.Drawing.Icon, null);
        IconObj = FImage;
      }
      Result = Elrevia.Vcl.Windows.Unit.CopyIcon((uint)(Int64)IconObj.FIcon.Handle);
      TObjectHelper.Free(IconObj.FIcon);
      IconObj.FIcon = null;
      Changed(this);
      return Result;
    }
    /// <summary>
    /// Icons cannot be written to the clipboard; this always raises InvalidOperation.
    /// </summary>
    public override void SaveToClipboardFormat(ref ushort AFormat, ref int AData, [HPALETTE] ref uint APalette)
    {
      Unit.InvalidOperation(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SIconToClipboard"));
    }
    /// <summary>
    /// Serializes the Icon first if only it exists, then writes the whole stored image regardless
    /// of that stream's current position.
    /// </summary>
    public override void SaveToStream(Elrevia.Vcl.Classes.TStream Stream)
    {
      TCustomMemoryStream VarImage;

      ImageNeeded();
      VarImage = FImage.FMemoryImage;
      Stream.WriteBuffer(VarImage.Memory, (int)VarImage.Size);
    }
    [Browsable(false)]
    public uint Handle
    {
      [return: HICON]
      get
      {
        return GetHandle();
      }
      [param: HICON]
      set
      {
        SetHandle(value);
      }
    }
    /// <summary>
    /// Runs the static constructor of Unit before TIcon is used.
    /// </summary>
    static TIcon()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }
    /// <summary>
    /// Metaclass object for TIcon, linked to TGraphic's metaclass as its parent. Its
    /// __n44d8890f883820620ec58307 override returns a new TIcon.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class MetaTIcon : TGraphic.MetaTGraphic
    {
      public static TIcon.MetaTIcon Instance;
      public MetaTIcon()
      {
        FInstanceTypeHandle = typeof(TIcon).TypeHandle;
        FClassParent = TGraphic.MetaTGraphic.Instance;
      }
      /// <summary>
      /// Creates the singleton Instance and then makes sure TIcon's static constructor has run.
      /// </summary>
      static MetaTIcon()
      {
        Instance = new TIcon.MetaTIcon();
        RuntimeHelpers.RunClassConstructor(typeof(TIcon).TypeHandle);
      }
      public override object __n44d8890f883820620ec58307()
      {
        return new TIcon();
      }
    }
  }
}
