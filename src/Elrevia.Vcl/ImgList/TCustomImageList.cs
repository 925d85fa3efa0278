/*
 * Wraps a native image list handle as a component. Bitmaps, masks and icons of one fixed size go
 * in through the Add-style methods, which convert them to device-dependent bitmaps and pass them
 * to the CommCtrl image list calls, and they come out through Draw, GetBitmap and GetIcon. The
 * native list is created lazily by HandleNeeded, using the cached size, mask flag, growth step and
 * background colour. Each mutation ends in Change, which notifies registered TChangeLink clients
 * and OnChange unless a BeginUpdate/EndUpdate pair is open; in that case notification waits for
 * EndUpdate. Insert and Move rebuild the whole list through a temporary copy, and the list is
 * streamed as a binary "Bitmap" property in either of two formats, which ReadData tells apart.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Elrevia.Vcl.Types;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Graphics;

#endregion

namespace Elrevia.Vcl.ImgList
{
  #region Pad
  /// <summary>
  /// Component that holds one native image list plus the cached settings used to create it; clients
  /// that show its images register a TChangeLink to hear about changes.
  /// </summary>
  [System.ComponentModel.Design.Serialization.RootDesignerSerializerAttribute("", "", false)]
  public class TCustomImageList
    : Component, IDisposable, Elrevia.Vcl.Classes.IComponentVirtuals, Elrevia.Vcl.Classes.IPersistentVirtuals
  {
    #region Variables

    /// <summary>
    /// Image size in pixels; every stored image shares it, and changing either dimension clears the
    /// list.
    /// </summary>
    internal int FHeight;
    internal int FWidth;
    /// <summary>
    /// Growth step passed to ImageList_Create as both the initial and the grow count; Initialize
    /// sets it to 4, and it is read only when the native list is created or resources are loaded.
    /// </summary>
    internal int FAllocBy;
    /// <summary>
    /// Holder of the native list handle; a handle of 0 means none exists yet. Its ShareImages flag
    /// is kept equal to FShareImages.
    /// </summary>
    internal TImageListHandle FHandle;
    internal TDrawingStyle FDrawingStyle;
    /// <summary>
    /// Read only when the native list is created, where it chooses the Mask table entry, and by
    /// AddMasked.
    /// </summary>
    internal bool FMasked;
    internal bool FShareImages;
    internal TImageType FImageType;
    /// <summary>
    /// Background colour cached while no native list exists; CreateImageList applies it afterwards
    /// unless it is clNone.
    /// </summary>
    internal Elrevia.Vcl.Graphics.TColor FBkColor;
    internal Elrevia.Vcl.Graphics.TColor FBlendColor;
    internal TList FClients;
    /// <summary>
    /// Black bitmap of the current size, used as the image source whenever Add or Replace receives
    /// null.
    /// </summary>
    internal TBitmap FBitmap;
    /// <summary>
    /// Monochrome scratch bitmap for disabled drawing; DoDraw creates it lazily and InitBitmap
    /// drops it when the size changes.
    /// </summary>
    internal Elrevia.Vcl.Graphics.TBitmap FMonoBitmap;
    /// <summary>
    /// Set by Change; EndUpdate uses it to deliver a change that was held back during an update.
    /// </summary>
    internal bool FChanged;
    /// <summary>
    /// Nesting depth of BeginUpdate calls; Change notifies nobody while it is above zero.
    /// </summary>
    internal int FUpdateCount;
    internal TNotifyEvent FOnChange;
    protected internal bool Disposed_;

    /// <summary>
    /// Raster operation used by both BitBlt calls in the disabled branch of DoDraw.
    /// </summary>
    private const uint DSPDxax = 0x00E20746;

    #endregion

    #region Methods
    /// <summary>
    /// Pair every call with EndUpdate, usually in a finally block as the rebuild methods here do;
    /// otherwise notifications stay suppressed.
    /// </summary>
    internal void BeginUpdate()
    {
      ++FUpdateCount;
    }

    /// <summary>
    /// Delivers held-back notifications. With depth 2 and a change recorded, the first EndUpdate
    /// drops depth to 1 and calls Change, which records the change again but stays silent. The
    /// second drops depth to 0, and Change then notifies clients and OnChange.
    /// </summary>
    internal void EndUpdate()
    {
      if (FUpdateCount > 0)
      {
        --FUpdateCount;
      }
      if (FChanged)
      {
        FChanged = false;
        Change();
      }
    }
    /// <summary>
    /// Recreates FBitmap at the current Width and Height, compatible with the screen DC, and fills
    /// it black. The screen DC is released in finally even if bitmap creation throws. The
    /// disabled-draw bitmap is freed so that DoDraw rebuilds it at the new size.
    /// </summary>
    internal void InitBitmap()
    {
      uint DC = Elrevia.Vcl.Windows.Unit.GetDC(0);
      try
      {
        Elrevia.Vcl.Graphics.TBitmap tempbitmap = this.FBitmap;
        tempbitmap.Handle = Elrevia.Vcl.Windows.Unit.CreateCompatibleBitmap(DC, Width, Height);
        tempbitmap.Canvas.Brush.Color = Elrevia.Vcl.Graphics.Unit.clBlack;
        tempbitmap.Canvas.FillRect(Elrevia.Vcl.Types.Unit.Rect(0, 0, tempbitmap.Width, tempbitmap.Height));
      }
      finally
      {
        Elrevia.Vcl.Windows.Unit.ReleaseDC(0, DC);
      }
      if (FMonoBitmap != null)
      {
        FMonoBitmap?.Free();
        FMonoBitmap = null;
      }
    }
    /// <summary>
    /// Rejects an image smaller than the list's size in either dimension; larger images pass, and
    /// null is ignored so callers can fall back to FBitmap.
    /// </summary>
    internal void CheckImage(Elrevia.Vcl.Graphics.TGraphic Image)
    {
      if(Image != null)
      {
        if(Image.Height < this.FHeight  ||  Image.Width < this.FWidth) 
          throw new EInvalidOperation(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SInvalidImageSize"));
      }
    }
    /// <summary>
    /// Copies images out of the native list given by handle Value into this list through Add, one
    /// image plus mask at a time. Index -1 copies all images; any other value copies only that one,
    /// so an out-of-range index copies nothing. Notifications are batched by the update pair.
    /// </summary>
    internal void CopyImages(int Value, int Index = -1)
    {
      Elrevia.Vcl.Graphics.TBitmap mask;
      Elrevia.Vcl.Graphics.TBitmap image;
      TRect RC = Elrevia.Vcl.Types.Unit.Rect(0, 0, Width, Height);
      BeginUpdate();
      try
      {
        image = new Elrevia.Vcl.Graphics.TBitmap();
        try
        {
          image.Height = this.FHeight;
          image.Width = this.FWidth;
          mask = new Elrevia.Vcl.Graphics.TBitmap();
          try
          {
            mask.Monochrome = true;
            mask.Height = this.FHeight;
            mask.Width = this.FWidth;

            // The source's count is read once before the loop, so copying a list into itself stops
            // at the original count even though Add grows it.
            int LastIndex = Elrevia.Vcl.CommCtrl.Unit.ImageList_GetImageCount(Value) - 1;
            for(int i = 0; i <= LastIndex; i++)
            {
              if(Index == -1  ||  i == Index)
              {
                // Each image is drawn twice from the source: in colour onto the full-size bitmap,
                // and again with different draw flags onto the monochrome bitmap to produce its
                // mask.
                Elrevia.Vcl.Graphics.TCanvas tempcanvas = image.Canvas;
                tempcanvas.FillRect(RC);
                Elrevia.Vcl.CommCtrl.Unit.ImageList_Draw(Value, i, tempcanvas.Handle, 0, 0, 0);
                Elrevia.Vcl.Graphics.TCanvas tempcanvas2 = mask.Canvas;
                tempcanvas2.FillRect(RC);
                Elrevia.Vcl.CommCtrl.Unit.ImageList_Draw(Value, i, tempcanvas2.Handle, 0, 0, 16);
                Add(image, mask);
              }
            }
          }
          finally
          {
            mask.Free();
          }
        }
        finally
        {
          image.Free();
        }
      }
      finally
      {
        EndUpdate();
      }
    }
    /// <summary>
    /// Creates the native list from the cached Width, Height, AllocBy and masked flag, and throws
    /// if creation returns no handle. A background colour chosen earlier is pushed into the new
    /// list through the BkColor setter.
    /// </summary>
    internal void CreateImageList()
    {
      // FMasked picks entry 1 or 0 of the Mask table, which is ORed with ILC_COLORDDB to form the
      // creation flags.
      FHandle.Handle = Elrevia.Vcl.CommCtrl.Unit.ImageList_Create(Width, Height, System.Convert.ToUInt32(Elrevia.Vcl.CommCtrl.Unit.ILC_COLORDDB | Unit.Mask[System.Convert.ToInt32(  FMasked ? 1 : 0 )]), AllocBy, AllocBy);
      if(HandleAllocated() == false) 
        throw new EInvalidOperation(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SInvalidImageList"));
      if(FBkColor != Elrevia.Vcl.Graphics.Unit.clNone) 
        BkColor = FBkColor;
    }
    /// <summary>
    /// Compares two lists by content. A null list or a different Count gives false, and two empty
    /// lists give true. Otherwise both lists are written with WriteData into memory streams and
    /// compared byte for byte.
    /// </summary>
    internal bool Equal(TCustomImageList IL)
    {
      bool result;
      if(IL == null  ||  Count != IL.Count) result = false;
      else if(Count == 0  &&  IL.Count == 0) result = true;
      else
      {
        TMemoryStream S1 = new TMemoryStream();
        try
        {
          this.WriteData(S1);
          TMemoryStream S2 = new TMemoryStream();
          try
          {
            IL.WriteData(S2);
            result = StreamsEqual( S1,  S2);
          }
          finally
          {
            S2.Free();
          }
        }
        finally
        {
          S1.Free();
        }
      }
      return result;
    }
    /// <summary>
    /// The native list is destroyed only when this component does not share its images. In both
    /// cases the handle is zeroed and Change fires, so clients see the list as emptied.
    /// </summary>
    internal void FreeHandle()
    {
      if((HandleAllocated())  &&  (ShareImages == false)) 
        Elrevia.Vcl.CommCtrl.Unit.ImageList_Destroy(Handle);
      FHandle.Handle = 0;
      Change();
    }

    /// <summary>
    /// Does not create the native list; Count is 0 until one exists.
    /// </summary>
    internal int GetCount()
    {
      if (HandleAllocated()) return Elrevia.Vcl.CommCtrl.Unit.ImageList_GetImageCount(Handle);
      else return 0;
    }

    /// <summary>
    /// Falls back to FBitmap's handle when Bitmap is 0, as AddMasked relies on when a mask bitmap
    /// yields no handle.
    /// </summary>
    [return: Elrevia.Vcl.Windows.HBITMAP]
    internal uint GetBitmapHandle([Elrevia.Vcl.Windows.HBITMAP] uint Bitmap)
    {
      if(Bitmap != 0) return Bitmap;
      else return FBitmap.Handle;
    }

    /// <summary>
    /// Reads the colour from the native list when one exists, otherwise returns the cached value.
    /// </summary>
    internal Elrevia.Vcl.Graphics.TColor GetBkColor()
    {
      if(this.HandleAllocated()) return Unit.GetColor(Elrevia.Vcl.CommCtrl.Unit.ImageList_GetBkColor(this.Handle));
      else return this.FBkColor;
    }


    /// <summary>
    /// Reading Handle creates the native list on demand, so callers that must not create one check
    /// HandleAllocated first.
    /// </summary>
    internal int GetHandle()
    {
      HandleNeeded();
      return FHandle.Handle;
    }


    /// <summary>
    /// Returns a device-dependent bitmap handle for Image. A DDB image is passed through, any other
    /// image is copied into ImageDDB and converted, and null yields FBitmap's handle. The caller
    /// owns ImageDDB and frees it after the native call.
    /// </summary>
    [return: Elrevia.Vcl.Windows.HBITMAP]
    internal uint GetImageHandle(Elrevia.Vcl.Graphics.TBitmap Image, Elrevia.Vcl.Graphics.TBitmap ImageDDB)
    {
      CheckImage(Image);
      if(Image != null) 
       if(Image.HandleType == Elrevia.Vcl.Graphics.TBitmapHandleType.bmDDB)
       {
        return Image.Handle;
       }
       else
       {
         ImageDDB.Assign(Image);
         ImageDDB.HandleType = Elrevia.Vcl.Graphics.TBitmapHandleType.bmDDB;
         return ImageDDB.Handle;
       }
       else return FBitmap.Handle;
    }
    
    
    /// <summary>
    /// Inserts by rebuilding the list. The current images are copied into a temporary list, this
    /// list is cleared, and the images are re-added in order with the new one placed at Index. A
    /// MaskColor other than -1 builds the mask with AddMasked; otherwise Mask is used as given.
    /// </summary>
    internal void InsertImage(int Index, Elrevia.Vcl.Graphics.TBitmap Image, Elrevia.Vcl.Graphics.TBitmap Mask, Elrevia.Vcl.Graphics.TColor MaskColor)
    {
      BeginUpdate();
      try
      {
        Elrevia.Vcl.Graphics.TBitmap mask;
        Elrevia.Vcl.Graphics.TBitmap image = new Elrevia.Vcl.Graphics.TBitmap();
        try
        {
          image.Height = this.FHeight;
          image.Width = this.FWidth;
          mask = new Elrevia.Vcl.Graphics.TBitmap();
          try
          {
            mask.Monochrome = true;
            mask.Height = this.FHeight;
            mask.Width = this.FWidth;

            // The 5x5 size is replaced at once, because Assign takes the icon size from this
            // list's handle.
            TCustomImageList TempImageList = new TCustomImageList(5, 5, 0);
            try
            {
              TempImageList.Assign(this);
              Clear();
              // Index may equal Count to append. Example: with 3 images and Index 1, image 0 is
              // re-added, then the new image, then images 1 and 2, giving 4 images. The check
              // comes after Clear, so an out-of-range Index throws with this list already emptied.
              if(Index > TempImageList.Count) 
                throw new EInvalidOperation(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SImageIndexError"));
              for(int i = 0; i <= Index - 1; i++)
              {
                TempImageList.GetImages(i, image, mask);
                Add(image, mask);
              }
              if(MaskColor != (Elrevia.Vcl.Graphics.TColor)(-1))
              {
                AddMasked(Image, MaskColor);
              }
              else
              {
                Add(Image, Mask);
              }
              int LastIndex = TempImageList.Count - 1;
              for(int i = Index; i <= LastIndex; i++)
              {
                TempImageList.GetImages(i, image, mask);
                Add(image, mask);
              }
            }
            finally
            {
              TempImageList.Free();
            }
          }
          finally
          {
            mask.Free();
          }
        }
        finally
        {
          image.Free();
        }
      }
      finally
      {
        EndUpdate();
      }
    }


    /// <summary>
    /// Loads a resource through ImageList_LoadImage, which splits it into images of the given
    /// Width, and appends those images through CopyImages. Returns false and adds nothing when
    /// loading fails.
    /// </summary>
    internal bool InternalGetInstRes(int Instance, TResType ResType, String Name, uint ResID, int Width, TLoadResources LoadFlags, Elrevia.Vcl.Graphics.TColor MaskColor)
    {
      int i = 0;
      // Each TLoadResources flag maps to one load bit; lrDefaultColor contributes no bit, so it
      // leaves the value unchanged.
      if((LoadFlags & TLoadResources.lrDefaultColor) != 0) i = i | 0;
      if((LoadFlags & TLoadResources.lrDefaultSize) != 0) i = i | 0x40;
      if((LoadFlags & TLoadResources.lrFromFile) != 0) i = i | 0x10;
      if((LoadFlags & TLoadResources.lrMap3DColors) != 0) i = i | 0x1000;
      if((LoadFlags & TLoadResources.lrTransparent) != 0) i = i | 0x20;
      if((LoadFlags & TLoadResources.lrMonoChrome) != 0) i = i | 0x1;
      int ImageListHandle;
      // A non-empty Name selects loading by name; an empty or null name loads by the numeric
      // ResID. ResMap translates the resource type into the native type value.
      if(!string.IsNullOrEmpty(Name)) ImageListHandle = Elrevia.Vcl.CommCtrl.Unit.ImageList_LoadImage(Instance, Name, Width, AllocBy, (uint)MaskColor, (uint)Unit.ResMap[(int)ResType], (uint)i);
      else ImageListHandle = Elrevia.Vcl.CommCtrl.Unit.ImageList_LoadImage(Instance, ResID, Width, AllocBy, (uint)MaskColor, (uint)Unit.ResMap[(int)ResType], (uint)i);

      if(ImageListHandle != 0)
      {
        CopyImages(ImageListHandle, -1);
        // The loaded list is only a source for copying, so it is destroyed once its images are in
        // this list.
        Elrevia.Vcl.CommCtrl.Unit.ImageList_Destroy(ImageListHandle);
        return true;
      }
      else return false;
    }

    /// <summary>
    /// Without a native list the colour is only cached, to be applied when CreateImageList runs;
    /// Change fires either way.
    /// </summary>
    internal void SetBkColor(Elrevia.Vcl.Graphics.TColor Value)
    {
      if(HandleAllocated()) Elrevia.Vcl.CommCtrl.Unit.ImageList_SetBkColor(FHandle.Handle, Unit.GetRGBColor(Value));
      else FBkColor = Value;
      Change();
    }

    internal void SetDrawingStyle(TDrawingStyle Value)
    {
      if(Value != DrawingStyle)
      {
        FDrawingStyle = Value;
        Change();
      }
    }
    /// <summary>
    /// Adopts an existing native list. The current one is freed first, and destroyed unless shared;
    /// then the new handle's icon size becomes this list's size. Passing 0 leaves the component
    /// with no list.
    /// </summary>
    internal void SetHandle(int Value)
    {
      FreeHandle();
      if (Value != 0)
      {
          SetNewDimensions(Value);
          FHandle.Handle = Value;
          Change();
      }
    }
    /// <summary>
    /// A new height resizes the native list, which discards its images, so the list is cleared,
    /// FBitmap is rebuilt at the new size and Change fires. Setting the same value does nothing.
    /// </summary>
    internal void SetHeight(int Value)
    {
      if(Value != Height)
      {
        FHeight = Value;
        if(HandleAllocated()) 
          Elrevia.Vcl.CommCtrl.Unit.ImageList_SetIconSize(FHandle.Handle, this.Width, this.Height);
        Clear();
        InitBitmap();
        Change();
      }
    }
    /// <summary>
    /// Copies the icon size of the native list Value into FWidth and FHeight and rebuilds FBitmap;
    /// the existing values serve only as initial values for the out parameters.
    /// </summary>
    internal void SetNewDimensions(int Value)
    {
      int W = this.Width;
      int H = this.Height;
      Elrevia.Vcl.CommCtrl.Unit.ImageList_GetIconSize(Value, out W, out H);
      FWidth = W;
      FHeight = H;
      InitBitmap();
    }


    /// <summary>
    /// Keeps the flag on the handle holder in step with this component's field.
    /// </summary>
    internal void SetShareImages(bool Value)
    {
      if(Value != FShareImages)
      {
        FShareImages = Value;
        FHandle.ShareImages = Value;
      }
    }

    internal void SetWidth(int Value)
    {
      if(Value != Width)
      {
        FWidth = Value;
        if(HandleAllocated()) 
          Elrevia.Vcl.CommCtrl.Unit.ImageList_SetIconSize(FHandle.Handle, this.Width, this.Height);
        Clear();
        InitBitmap();
        Change();
      }
    }

    /// <summary>
    /// Reads the older stream format: a byte length and an image count, then a bitmap with the
    /// images laid out in a grid of cells, then a mask bitmap. Cells are taken left to right and
    /// top to bottom until ImageCount is used up.
    /// </summary>
    internal void ReadD2Stream(TStream Stream)
    {
      Elrevia.Vcl.Graphics.TBitmap Temp, mask, image, original;
      int OriginalCount = 0;
      Stream.ReadBuffer(ref OriginalCount, 4);

      int ImageCount = 0;
      Stream.ReadBuffer(ref ImageCount, 4);
      image = new Elrevia.Vcl.Graphics.TBitmap();
      try
      {
        // The stored byte length of the image bitmap is used to seek to the mask, regardless of
        // how many bytes LoadFromStream consumed.
        int TempPos = (int)Stream.Position;
        image.LoadFromStream(Stream);
        Stream.Position = TempPos + OriginalCount;
        mask = new Elrevia.Vcl.Graphics.TBitmap();
        try
        {
          mask.LoadFromStream(Stream);
          Temp = new Elrevia.Vcl.Graphics.TBitmap();
          Temp.Width = this.Width;
          Temp.Height = this.Height;
          original = new Elrevia.Vcl.Graphics.TBitmap();
          original.Monochrome = true;
          original.Width = this.Width;
          original.Height = this.Height;
          TRect rec = Elrevia.Vcl.Types.Unit.Rect(0, 0, Width, Height);
          BeginUpdate();
          try
          {
            // Grid dimensions come from integer division by the cell size. Example: a 64x32 bitmap
            // with 16x16 cells gives rows 0..1 and columns 0..3; with ImageCount 5, the four cells
            // of row 0 and the first cell of row 1 are added.
            int LastRow = image.Height / Height - 1;
            for(int row = 0; row <= LastRow; row++)
            {
              if(ImageCount == 0)
              {
                break;
              }
              int LastColumn = image.Width / Width - 1;
              for(int column = 0; column <= LastColumn; column++)
              {
                if(ImageCount == 0)
                  break;
                Temp.Canvas.CopyRect(rec, image.Canvas, TRect.Bounds(column * Width, row * Height, Width, Height));
                original.Canvas.CopyRect(rec, mask.Canvas, TRect.Bounds(column * Width, row * Height, Width, Height));         
                Add(Temp, original);
                --ImageCount;
              }
            }
          }
          finally
          {
            Temp.Free();
            original.Free();
            EndUpdate();
          }
        }
        finally
        {
          mask.Free();
        }
      }
      finally
      {
        image.Free();
      }
    }
    

    /// <summary>
    /// Reads the format written by WriteData through ImageList_Read, via a stream adapter over
    /// Stream. If no list results, the whole stream is copied to memory, patched and read once
    /// more; EReadError is thrown if that also yields no list.
    /// </summary>
    internal void ReadD3Stream(TStream Stream)
    {
      TMemoryStream MStream;
      TStreamAdapter SA = new TStreamAdapter(Stream, TStreamOwnership.soReference);
      try
      {

        Handle = Elrevia.Vcl.CommCtrl.Unit.ImageList_Read(SA as UCOMIStream);
      }
      finally
      {
        SA.Free();
      }

      bool result;
      byte tcVersion = 0, check = 0;
      if(!HandleAllocated())
      {
        result = false;
        MStream = new TMemoryStream();
        try
        {
          // The retry copies the source stream starting from position 0.
          Stream.Position = 0;
          MStream.LoadFromStream(Stream);
          MStream.Position = 18;
          // The patch needs the byte at offset 18 to be 1. The byte at offset 56 is ORed into it
          // and written back, and only when that write succeeds is the patched copy read again.
          if(MStream.Read(ref tcVersion, 1) == 1  &&  tcVersion == 1)
          {
            MStream.Position = 56;
            if(MStream.Read(ref check, 1) == 1)
            {
              tcVersion = (byte)(tcVersion | check);
              MStream.Position = 18;
              result = MStream.Write((int)tcVersion, 1) == 1;
            }
          }

          if(result)
          {
            MStream.Position = 0;
            SA = new TStreamAdapter(MStream, TStreamOwnership.soReference);
            try
            {
              Handle = Elrevia.Vcl.CommCtrl.Unit.ImageList_Read(SA as UCOMIStream);
            }
            finally
            {
              SA.Free();
            }
          }
        }
        finally
        {
          MStream.Free();
        }
        if(!HandleAllocated())
          throw new EReadError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SImageReadFail"));
      }
    }
    #endregion

    #region Events
    /// <summary>
    /// The get/set pair backing the OnChange event; both are synchronized on the instance.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnChange()
    {
      return FOnChange;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnChange(TNotifyEvent Value)
    {
      FOnChange = Value;
    }

    /// <summary>
    /// Holds a single handler: adding replaces any previous one, and removing clears it only when
    /// the given handler is the one stored.
    /// </summary>
    [Browsable(false)]
    public event TNotifyEvent OnChange
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
      {
        set_OnChange(value);
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
      {
        if(get_OnChange() == value) set_OnChange(null);
      }
    }
    #endregion

    #region virtual
    /// <summary>
    /// Copies this list into Dest when Dest is an image list: the settings, the icon size taken
    /// from this list's handle, the background colour and all images, so Dest ends as a copy.
    /// Reading Handle here creates this list's native list if it has none. Other destinations go to
    /// the persistent helper.
    /// </summary>
    protected internal virtual void AssignTo(MarshalByRefObject Dest)
    {
      TCustomImageList NewImageList = null;
      if(Dest is TCustomImageList) NewImageList = Dest as TCustomImageList;
      if(NewImageList != null)
      {
        NewImageList.Masked = Masked;
        NewImageList.ImageType = ImageType;
        NewImageList.DrawingStyle = DrawingStyle;
        NewImageList.ShareImages = ShareImages;
        NewImageList.BlendColor = BlendColor;
        NewImageList.Clear();
        // Dest's native list is created at the new size if it is missing, or resized if present,
        // before the images are copied in.
        NewImageList.SetNewDimensions(Handle);
        if(NewImageList.HandleAllocated() == false) NewImageList.HandleNeeded();
        else Elrevia.Vcl.CommCtrl.Unit.ImageList_SetIconSize(NewImageList.Handle, NewImageList.Width, NewImageList.Height);
        NewImageList.BkColor = Unit.GetColor(Elrevia.Vcl.CommCtrl.Unit.ImageList_GetBkColor(Handle));
        NewImageList.AddImages(this);
      }
      else Elrevia.Vcl.Classes.TPersistentHelper.AssignTo(this, Dest);
    }
    void Elrevia.Vcl.Classes.IPersistentVirtuals.AssignTo(MarshalByRefObject Dest)
    {
      this.AssignTo(Dest);
    }
    /// <summary>
    /// Records a change and, outside an update, calls Change on each registered link in order and
    /// then OnChange with this list as sender.
    /// </summary>
    protected internal virtual void Change()
    {
      FChanged = true;
      if(FUpdateCount <= 0)
      {
        if(FClients != null)
        {
          int LastIndex = FClients.Count - 1;
          for(int i = 0; i <= LastIndex; i++)
          {
            (FClients[i] as TChangeLink).Change();
          }
        }
        if(FOnChange != null) FOnChange(this);
      }
    }
    /// <summary>
    /// Streams the images as a binary "Bitmap" property through ReadData and WriteData; DoWrite
    /// decides whether it is written.
    /// </summary>
    protected internal virtual void DefineProperties(TFiler Filer)
    {
      Elrevia.Vcl.Classes.TComponentHelper.DefineProperties(this, Filer);
      Filer.DefineBinaryProperty("Bitmap", new TStreamProc(ReadData), new TStreamProc(WriteData), DoWrite(this, Filer));
    }
    void Elrevia.Vcl.Classes.IPersistentVirtuals.DefineProperties(TFiler Filer)
    {
      this.DefineProperties(Filer);
    }
    /// <summary>
    /// Enabled images are drawn with the list's background and blend colours and the given Style
    /// flags. Disabled images are drawn as a two-tone silhouette: the image goes into the
    /// monochrome FMonoBitmap, which is then blitted twice onto Canvas.
    /// </summary>
    protected internal virtual void DoDraw(int Index, Elrevia.Vcl.Graphics.TCanvas Canvas, int X, int Y, uint Style, bool Enabled = true)
    {
      if(HandleAllocated())
      {
        if(Enabled == true) Elrevia.Vcl.CommCtrl.Unit.ImageList_DrawEx(Handle, Index, Canvas.Handle, X, Y, 0, 0, Unit.GetRGBColor(BkColor), Unit.GetRGBColor(BlendColor), Style);
        else
        {
          uint SaveIndex, MonoBmp;
          Elrevia.Vcl.Graphics.TBitmap tempbitmap;
          // Created once at the current size and reused; InitBitmap frees it on resize, so it is
          // rebuilt here.
          if(FMonoBitmap == null)
          {
            FMonoBitmap = new Elrevia.Vcl.Graphics.TBitmap();
            tempbitmap = FMonoBitmap;
            tempbitmap.Monochrome = true;
            tempbitmap.Width = Width;
            tempbitmap.Height = Height;
          }
          // The white fill before each draw means that areas the image leaves untouched stay white
          // in the monochrome result.
          FMonoBitmap.Canvas.Brush.Color = Elrevia.Vcl.Graphics.Unit.clWhite;
          FMonoBitmap.Canvas.FillRect(Elrevia.Vcl.Types.Unit.Rect(0, 0, Width, Height));
          Elrevia.Vcl.CommCtrl.Unit.ImageList_DrawEx(Handle, Index, 
            FMonoBitmap.Canvas.Handle, 0, 0, 0, 0, 
            uint.MaxValue, 0, 0);
          // The first blit uses the button highlight brush, offset one pixel right and down; the
          // second uses the button shadow brush at X, Y, so the shadow lies over the highlight.
          // Text and background colours are set on the DC before each blit because they control
          // how the monochrome source is combined.
          TRect RC = Elrevia.Vcl.Types.Unit.Rect(X, Y, X + Width, Y + Height);
          MonoBmp = FMonoBitmap.Canvas.Handle;
          Canvas.Brush.Color = Elrevia.Vcl.Graphics.Unit.clBtnHighlight;
          SaveIndex = Canvas.Handle;
          Elrevia.Vcl.Windows.Unit.SetTextColor(SaveIndex, 16777215);
          Elrevia.Vcl.Windows.Unit.SetBkColor(SaveIndex, 0);
          Elrevia.Vcl.Windows.Unit.BitBlt(SaveIndex, X + 1, Y + 1, Width, Height, MonoBmp, 0, 0, DSPDxax);
          Canvas.Brush.Color = Elrevia.Vcl.Graphics.Unit.clBtnShadow;
          SaveIndex = Canvas.Handle;
          Elrevia.Vcl.Windows.Unit.SetTextColor(SaveIndex, 16777215);
          Elrevia.Vcl.Windows.Unit.SetBkColor(SaveIndex, 0);
          Elrevia.Vcl.Windows.Unit.BitBlt(SaveIndex, X, Y, Width, Height, MonoBmp, 0, 0, DSPDxax);
        }
      }
    }
    /// <summary>
    /// Extracts image Index into two bitmaps that the caller supplies and sizes. Both are cleared
    /// to white; then the colour image is drawn into Image and the mask into Mask, using different
    /// draw flags. Index is not checked, and Handle creates a native list if none exists.
    /// </summary>
    protected internal void GetImages(int Index, Elrevia.Vcl.Graphics.TBitmap Image, Elrevia.Vcl.Graphics.TBitmap Mask)
    {
      Elrevia.Vcl.Graphics.TCanvas T;
      
      TRect RC = Elrevia.Vcl.Types.Unit.Rect(0, 0, Width, Height);
      T = Image.Canvas;
      T.Brush.Color = Elrevia.Vcl.Graphics.Unit.clWhite;

      T.FillRect(RC);
      Elrevia.Vcl.CommCtrl.Unit.ImageList_Draw(Handle, Index, T.Handle, 0, 0, 0);
      
      T = Mask.Canvas;
      T.Brush.Color = Elrevia.Vcl.Graphics.Unit.clWhite;

      T.FillRect(RC);
      Elrevia.Vcl.CommCtrl.Unit.ImageList_Draw(Handle, Index, T.Handle, 0, 0, 16);
    }
    /// <summary>
    /// Idempotent; creates the native list only when none is held.
    /// </summary>
    protected internal void HandleNeeded()
    {
      if(FHandle.Handle == 0) CreateImageList();
    }
    /// <summary>
    /// Shared by both constructors after they set the size. Height must lie in 1..32768 and Width
    /// must be at least 1, or EInvalidOperation is thrown; the other settings then get their
    /// defaults and FBitmap is built.
    /// </summary>
    protected internal virtual void Initialize()
    {
      FClients = new TList();
      if(Height < 1  ||  Height > 32768  ||  Width < 1 ) throw new EInvalidOperation(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SInvalidImageSize"));
      AllocBy = 4;
      Masked = true;
      DrawingStyle = TDrawingStyle.dsNormal;
      ImageType = TImageType.itImage;
      FBkColor = Elrevia.Vcl.Graphics.Unit.clNone;
      FBlendColor = Elrevia.Vcl.Graphics.Unit.clNone;
      FBitmap = new Elrevia.Vcl.Graphics.TBitmap();
      InitBitmap();
    }
    /// <summary>
    /// Chooses the stream format by peeking at the first two 32-bit values and then rewinding to
    /// where they started. When they differ and the low two bytes of the first are 'I' then 'L',
    /// ReadD3Stream reads the native format; otherwise ReadD2Stream reads the older layout. The
    /// existing list is freed first, so the read replaces it.
    /// </summary>
    protected internal virtual void ReadData(TStream Stream)
    {
      byte Temp1;
      byte Temp2;

      FreeHandle();
      int TempPos = (int)Stream.Position;
      int i = 0;
      Stream.Read(ref i, 4);
      int Size;
      Size = 0;
      Stream.Read(ref Size, 4);
      Temp1 = (byte)(i & 0xff);
      Temp2 = (byte)((i & 0xffff) >> 8);
      Stream.Position = TempPos;
      if((i != Size) && (Temp1 == (byte)('I')) 
        && (Temp2 == (byte)('L')))
        ReadD3Stream(Stream);
      else ReadD2Stream(Stream);
    }
    /// <summary>
    /// Writes the list in native format through a stream adapter and throws EWriteError on failure.
    /// Reading Handle creates an empty list if none exists.
    /// </summary>
    protected internal virtual void WriteData(TStream Stream)
    {
      TStreamAdapter TempAdap;
      // Probed once per process: the comctl32 file version is cached, and only a version at or
      // above 0x00060000 that also exports ImageList_WriteEx switches writing to
      // ImageList_WriteEx.
      if(Unit.CachedComCtrlVer == 0)
      {
        Unit.CachedComCtrlVer = Elrevia.Vcl.SysUtils.Unit.GetFileVersion("comctl32.dll");
        if(Unit.CachedComCtrlVer >= 0x00060000)
        {
          int hComCtl32 = Elrevia.Vcl.Windows.Unit.GetModuleHandle("comctl32.dll");
          if(hComCtl32 != 0)  
            Unit.UseImageListWriteEx = Elrevia.Vcl.Windows.Unit.GetProcAddress(hComCtl32, "ImageList_WriteEx") != IntPtr.Zero;
        }
      }
      TempAdap = new TStreamAdapter(Stream, TStreamOwnership.soReference);
      try
      {
        if(Unit.UseImageListWriteEx == true)
        {
          // ImageList_WriteEx reports success as 0, while ImageList_Write below reports failure as
          // 0.
          if(Elrevia.Vcl.CommCtrl.Unit.ImageList_WriteEx(Handle, 
            1, 
            TempAdap as UCOMIStream) == 0) 
          {
            return;
          }
          else throw new EWriteError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SImageWriteFail"));
        }
        if((int)Elrevia.Vcl.CommCtrl.Unit.ImageList_Write(Handle, 
          TempAdap as UCOMIStream) == 0) 
          throw new EWriteError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SImageWriteFail"));
      }
      finally
      {
        TempAdap.Free();
      }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Creates a 16x16 list owned by AOwner.
    /// </summary>
    public TCustomImageList(Component AOwner)
    {
      Elrevia.Vcl.Classes.TComponentHelper.Create(this, AOwner);
      FHandle = new TImageListHandle();
      FWidth = 16;
      FHeight = 16;
      Initialize();
    }
    /// <summary>
    /// Creates an unowned list of the given size; Initialize throws if the size is out of range.
    /// Dummy is not used in the body.
    /// </summary>
    public TCustomImageList(int AWidth, int AHeight, TCreateSizeMarker Dummy = 0)
    {
      Elrevia.Vcl.Classes.TComponentHelper.Create(this, null);
      FHandle = new TImageListHandle();
      FWidth = AWidth;
      FHeight = AHeight;
      Initialize();
    }

    /// <summary>
    /// Runs Unit's static initializer so that the lookup tables used here (Mask, ResMap,
    /// DrawingStyles, Images) are ready before any instance uses them.
    /// </summary>
    static TCustomImageList()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }

    /// <summary>
    /// Makes this list a copy of Source. Null frees the native list; an image list has its
    /// settings, size, colours and images copied; anything else goes to the persistent helper.
    /// Reading SourceList.Handle creates the source's native list if it has none.
    /// </summary>
    public virtual void Assign(MarshalByRefObject Source)
    {
      if(Source == null) FreeHandle();
      else if(Source is TCustomImageList)
      {
        Clear();
        TCustomImageList SourceList = Source as TCustomImageList;
        Masked = SourceList.Masked;
        ImageType = SourceList.ImageType;
        DrawingStyle = SourceList.DrawingStyle;
        ShareImages = SourceList.ShareImages;
        SetNewDimensions(SourceList.Handle);
        if(!HandleAllocated()) HandleNeeded();
        else Elrevia.Vcl.CommCtrl.Unit.ImageList_SetIconSize(Handle, Width, Height);
        BkColor = Unit.GetColor(Elrevia.Vcl.CommCtrl.Unit.ImageList_GetBkColor(SourceList.Handle));
        BlendColor = SourceList.BlendColor;
        AddImages(SourceList);
      }
      else Elrevia.Vcl.Classes.TPersistentHelper.Assign(this, Source);
    }

    /// <summary>
    /// Appends one image with its mask, creating the native list if needed, and returns the index
    /// that the native call reports. A null Image or Mask falls back to FBitmap through
    /// GetImageHandle. The temporary DDB copies are freed before Change fires.
    /// </summary>
    public int Add(Elrevia.Vcl.Graphics.TBitmap Image, Elrevia.Vcl.Graphics.TBitmap Mask)
    {
      Elrevia.Vcl.Graphics.TBitmap ImageDDB = new Elrevia.Vcl.Graphics.TBitmap();
      Elrevia.Vcl.Graphics.TBitmap MaskDDB;
      int result;
      try
      {
        MaskDDB = new Elrevia.Vcl.Graphics.TBitmap();
        try
        {
          HandleNeeded();
          result = Elrevia.Vcl.CommCtrl.Unit.ImageList_Add(FHandle.Handle, GetImageHandle(Image, ImageDDB), GetImageHandle(Mask, MaskDDB));
        }
        finally
        {
          MaskDDB.Free();
        }
      }
      finally
      {
        ImageDDB.Free();
      }
      Change();
      return result;
    }

    /// <summary>
    /// A null icon adds the black FBitmap through Add; otherwise the icon's size is checked and it
    /// is appended through ImageList_AddIcon. Change fires in both cases.
    /// </summary>
    public int AddIcon(Elrevia.Vcl.Graphics.TIcon Image)
    {
      int result;
      if(Image == null) result = Add(null, null);
      else
      {
        CheckImage(Image);
        result = Elrevia.Vcl.CommCtrl.Unit.ImageList_AddIcon(Handle, Image.Handle);
      }
      Change();
      return result;
    }

    /// <summary>
    /// Copies image Index of Value, or all of them when Index is -1, and returns this list's Count
    /// before the copy, which is the index of the first added image. A null Value returns -1 and
    /// adds nothing.
    /// </summary>
    public int AddImage(TCustomImageList Value, int Index)
    {
      int result;
      if(Value != null)
      {
        result = Count;
        CopyImages(Value.Handle, Index);
      }
      else result = -1;
      return result;
    }

    public void AddImages(TCustomImageList Value)
    {
      if(Value != null) CopyImages(Value.Handle, -1);
    }

    /// <summary>
    /// When the list is masked and MaskColor is not -1, the mask is derived from a copy of Image
    /// with MaskColor as its transparent colour; otherwise the image is added with no mask.
    /// GetBitmapHandle falls back to FBitmap if the copy yields no mask handle.
    /// </summary>
    public int AddMasked(Elrevia.Vcl.Graphics.TBitmap Image, Elrevia.Vcl.Graphics.TColor MaskColor)
    {
      Elrevia.Vcl.Graphics.TBitmap ImageDDB = new Elrevia.Vcl.Graphics.TBitmap();
      Elrevia.Vcl.Graphics.TBitmap MaskBitmap;
      int result;
      try
      {
        if(Masked  &&  MaskColor != (Elrevia.Vcl.Graphics.TColor)(-1))
        {
          MaskBitmap = new Elrevia.Vcl.Graphics.TBitmap();
          try
          {
            MaskBitmap.Assign(Image);
            MaskBitmap.set_TransparentColor(MaskColor);
            HandleNeeded();
            result = Elrevia.Vcl.CommCtrl.Unit.ImageList_Add(FHandle.Handle, GetImageHandle(Image, ImageDDB), GetBitmapHandle(MaskBitmap.MaskHandle));
          }
          finally
          {
            MaskBitmap.Free();
          }
        }
        else result = Elrevia.Vcl.CommCtrl.Unit.ImageList_Add(Handle, GetImageHandle(Image, ImageDDB), 0);
      }
      finally
      {
        ImageDDB.Free();
      }
      Change();
      return result;
    }

    /// <summary>
    /// Index -1 passes Delete's bound check for any Count and is passed to ImageList_Remove, which
    /// removes every image.
    /// </summary>
    public void Clear()
    {
      Delete(-1);
    }

    /// <summary>
    /// Throws for an Index at or above Count, so with no native list (Count 0) only negative
    /// indexes pass. Without a list the removal is skipped, but Change still fires.
    /// </summary>
    public void Delete(int Index)
    {
      if(Index >= Count) throw new EInvalidOperation(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SImageIndexError"));
      if(HandleAllocated()) Elrevia.Vcl.CommCtrl.Unit.ImageList_Remove(Handle, Index);
      Change();
    }

    public void Draw(Elrevia.Vcl.Graphics.TCanvas Canvas, int X, int Y, int Index, bool Enabled = true)
    {
      Draw(Canvas, X, Y, Index, DrawingStyle, ImageType, Enabled);
    }

    /// <summary>
    /// Draws nothing when no native list exists. The style and image type select entries of the
    /// DrawingStyles and Images tables, which are ORed into the draw flags.
    /// </summary>
    public void Draw(Elrevia.Vcl.Graphics.TCanvas Canvas, int X, int Y, int Index, TDrawingStyle ADrawingStyle, TImageType AImageType, bool Enabled = true)
    {
      if(HandleAllocated()) DoDraw(Index, Canvas, X, Y, (uint)(Unit.DrawingStyles[(int)ADrawingStyle] | Unit.Images[(int)AImageType]), Enabled);
    }

    public void DrawOverlay(Elrevia.Vcl.Graphics.TCanvas Canvas, int X, int Y, int ImageIndex, TOverlay Overlay, bool Enabled = true)
    {
      DrawOverlay(Canvas, X, Y, ImageIndex, Overlay, TDrawingStyle.dsNormal, TImageType.itImage, Enabled);
    }

    /// <summary>
    /// The overlay enum value plus one is turned into an overlay mask, which is cut to its 0x0F00
    /// bits before being ORed with the style flags. Example: the first overlay value, 0, becomes
    /// overlay index 1. Overlay must have registered the overlay image first.
    /// </summary>
    public void DrawOverlay(Elrevia.Vcl.Graphics.TCanvas Canvas, int X, int Y, int ImageIndex, TOverlay Overlay, TDrawingStyle ADrawingStyle, TImageType AImageType, bool Enabled = true)
    {
      if(HandleAllocated())
      {
        int OverlayMask = Elrevia.Vcl.CommCtrl.Unit.IndexToOverlayMask((byte)Overlay + 1);
        DoDraw(ImageIndex, Canvas, X, Y, (uint)(Unit.DrawingStyles[(int)ADrawingStyle] | Unit.Images[(int)AImageType] | (0x0F00 & OverlayMask)), Enabled);
      }
    }

    /// <summary>
    /// Loads from a file path through the lrFromFile flag, using this list's Width as the image
    /// width.
    /// </summary>
    public bool FileLoad(TResType ResType, string Name, Elrevia.Vcl.Graphics.TColor MaskColor)
    {
      return GetResource(ResType, Name, Width, TLoadResources.lrFromFile, MaskColor);
    }

    /// <summary>
    /// Returns false and leaves Image untouched unless Image is non-null, a native list exists and
    /// Index lies in 0..Count-1. Otherwise Image is resized and the image is drawn onto it with the
    /// current style, so the result is composited and carries no separate mask.
    /// </summary>
    public bool GetBitmap(int Index, Elrevia.Vcl.Graphics.TBitmap Image)
    {
      bool result = Image != null  &&  HandleAllocated()  &&  Index > -1  &&  Index < Count;
      if(result)
      {
        Image.Height = FHeight;
        Image.Width = FWidth;
        Draw(Image.Canvas, 0, 0, Index, true);
      }
      return result;
    }

    /// <summary>
    /// Base image lists report an empty hot spot point.
    /// </summary>
    public virtual TPoint GetHotSpot()
    {
      return TPoint.Empty();
    }

    public void GetIcon(int Index, Elrevia.Vcl.Graphics.TIcon Image)
    {
      GetIcon(Index, Image, DrawingStyle, ImageType);
    }

    /// <summary>
    /// Assigns the icon handle built by ImageList_GetIcon to Image; does nothing when Image is null
    /// or no native list exists.
    /// </summary>
    public void GetIcon(int Index, Elrevia.Vcl.Graphics.TIcon Image, TDrawingStyle ADrawingStyle, TImageType AImageType)
    {
      if(Image != null  &&  HandleAllocated()) 
        Image.Handle = Elrevia.Vcl.CommCtrl.Unit.ImageList_GetIcon(Handle, Index, (uint)(Unit.DrawingStyles[(int)ADrawingStyle] | Unit.Images[(int)AImageType]));
    }

    /// <summary>
    /// Returns the image bitmap handle from image 0's info and deletes the mask handle from that
    /// same info; returns 0 when the list is empty or the query fails.
    /// </summary>
    [return: Elrevia.Vcl.Windows.HBITMAP]
    public uint GetImageBitmap()
    {
      uint result;
      Elrevia.Vcl.CommCtrl._IMAGEINFO Info;
      if(Count > 0  &&  (int)Elrevia.Vcl.CommCtrl.Unit.ImageList_GetImageInfo(Handle, 0, out Info) != 0)
      {
        result = Info.hbmImage;
        Elrevia.Vcl.Windows.Unit.DeleteObject(Info.hbmMask);
      }
      else result = 0;
      return result;
    }

    /// <summary>
    /// Counterpart of GetImageBitmap: returns the mask handle and deletes the image handle.
    /// </summary>
    [return: Elrevia.Vcl.Windows.HBITMAP]
    public uint GetMaskBitmap()
    {
      uint result;
      Elrevia.Vcl.CommCtrl._IMAGEINFO Info;
      if(Count > 0  &&  (int)Elrevia.Vcl.CommCtrl.Unit.ImageList_GetImageInfo(Handle, 0, out Info) != 0)
      {
        result = Info.hbmMask;
        Elrevia.Vcl.Windows.Unit.DeleteObject(Info.hbmImage);
      }
      else result = 0;
      return result;
    }

    /// <summary>
    /// Loads from the main instance's resources.
    /// </summary>
    public bool GetResource(TResType ResType, string Name, int Width, TLoadResources LoadFlags, Elrevia.Vcl.Graphics.TColor MaskColor)
    {
      return GetInstRes(Elrevia.Vcl.WinUtils.Unit.MainInstance(), ResType, Name, Width, LoadFlags, MaskColor);
    }

    public bool GetInstRes(int Instance, TResType ResType, string Name, int Width, TLoadResources LoadFlags, Elrevia.Vcl.Graphics.TColor MaskColor)
    {
      return InternalGetInstRes(Instance, ResType, Name, 0, Width, LoadFlags, MaskColor);
    }

    /// <summary>
    /// Numeric-resource overload; the empty name makes InternalGetInstRes load by ResID.
    /// </summary>
    public bool GetInstRes(int Instance, TResType ResType, uint ResID, int Width, TLoadResources LoadFlags, Elrevia.Vcl.Graphics.TColor MaskColor)
    {
      return InternalGetInstRes(Instance, ResType, "", ResID, Width, LoadFlags, MaskColor);
    }

    /// <summary>
    /// Checks only whether a handle is held; unlike the Handle property, it never creates one.
    /// </summary>
    public bool HandleAllocated()
    {
      return FHandle.Handle != 0;
    }

    public void Insert(int Index, Elrevia.Vcl.Graphics.TBitmap Image, Elrevia.Vcl.Graphics.TBitmap Mask)
    {
      InsertImage(Index, Image, Mask, (Elrevia.Vcl.Graphics.TColor)(-1));
    }

    /// <summary>
    /// Same rebuild as InsertImage, but every image passes through an icon via GetIcon and AddIcon,
    /// reusing one TIcon for all copies. Index may equal Count to append; a larger value throws
    /// after the list has been cleared. Cleanup runs in finally after EndUpdate.
    /// </summary>
    public void InsertIcon(int Index, Elrevia.Vcl.Graphics.TIcon Image)
    {
      Elrevia.Vcl.Graphics.TIcon Icon = null;
      TCustomImageList TempImageList = null;
      BeginUpdate();
      try
      {
        TempImageList = new TCustomImageList(5, 5, 0);
        TempImageList.Assign(this);
        Clear();
        if(Index > TempImageList.Count) 
          throw new EInvalidOperation(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SImageIndexError"));
        Icon = new Elrevia.Vcl.Graphics.TIcon();
        for(int i = 0; i <= Index - 1; i++)
        {
          TempImageList.GetIcon(i, Icon);
          AddIcon(Icon);
        }
        AddIcon(Image);
        int LastIndex = TempImageList.Count - 1;
        for(int i = Index; i <= LastIndex; i++)
        {
          TempImageList.GetIcon(i, Icon);
          AddIcon(Icon);
        }
      }
      finally
      {
        EndUpdate();
        if(Icon != null) Icon.Free();
        if(TempImageList != null) TempImageList.Free();
      }
    }

    public void InsertMasked(int Index, Elrevia.Vcl.Graphics.TBitmap Image, Elrevia.Vcl.Graphics.TColor MaskColor)
    {
      InsertImage(Index, Image, null, MaskColor);
    }

    /// <summary>
    /// Moves an image by copying it out, deleting it and inserting it again. NewIndex applies to
    /// the list after the deletion. Example: with 4 images, Move(0, 3) deletes image 0, leaving 3,
    /// then inserts at 3, which appends the image at the end.
    /// </summary>
    public void Move(int CurIndex, int NewIndex)
    {
      if(CurIndex != NewIndex)
      {
        Elrevia.Vcl.Graphics.TBitmap image = new Elrevia.Vcl.Graphics.TBitmap();
        try
        {
          image.Height = FHeight;
          image.Width = FWidth;
          Elrevia.Vcl.Graphics.TBitmap mask = new Elrevia.Vcl.Graphics.TBitmap();
          try
          {
            mask.Height = FHeight;
            mask.Width = FWidth;
            GetImages(CurIndex, image, mask);
            Delete(CurIndex);
            Insert(NewIndex, image, mask);
          }
          finally
          {
            mask.Free();
          }
        }
        finally
        {
          image.Free();
        }
      }
    }

    /// <summary>
    /// Registers image ImageIndex as overlay number Overlay+1, the numbering DrawOverlay uses.
    /// Returns false when no native list exists or the call fails.
    /// </summary>
    public bool Overlay(int ImageIndex, TOverlay Overlay)
    {
      if(HandleAllocated()) return (int)Elrevia.Vcl.CommCtrl.Unit.ImageList_SetOverlayImage(Handle, ImageIndex, (byte)Overlay + 1) != 0;
      else return false;
    }

    /// <summary>
    /// Points the link's Sender at this list and adds it to the clients that Change notifies;
    /// nothing stops the same link from being added more than once.
    /// </summary>
    public void RegisterChanges(TChangeLink Value)
    {
      Value.Sender = this;
      if(FClients != null) FClients.Add(Value);
    }

    /// <summary>
    /// When HInstance equals MainInstance, resources come from the main instance. Otherwise each
    /// loaded assembly's first module instance is tried in turn until one load succeeds; false
    /// means none had the resource. No load flags are passed.
    /// </summary>
    public bool ResourceLoad(TResType ResType, string Name, Elrevia.Vcl.Graphics.TColor MaskColor)
    {
      bool result = false;
      if(Elrevia.Vcl.WinUtils.Unit.HInstance() == Elrevia.Vcl.WinUtils.Unit.MainInstance()) 
        result = GetInstRes(Elrevia.Vcl.WinUtils.Unit.MainInstance(), ResType, Name, Width, 0, MaskColor);
      else
      {
        System.Reflection.Assembly[] Assemblies = AppDomain.CurrentDomain.GetAssemblies();
        int LastIndex = (Assemblies != null ? Assemblies.Length : 0) - 1;
        for(int i = 0; i <= LastIndex; i++)
        {
          int Instance = Marshal.GetHINSTANCE(Assemblies[i].GetModules()[0]).ToInt32();
          result = GetInstRes(Instance, ResType, Name, Width, 0, MaskColor);
          if(result)
          {
            break;
          }
        }
      }
      return result;
    }

    public bool ResInstLoad(int Instance, TResType ResType, string Name, Elrevia.Vcl.Graphics.TColor MaskColor)
    {
      return GetInstRes(Instance, ResType, Name, Width, 0, MaskColor);
    }

    /// <summary>
    /// Replaces image Index in place, using FBitmap for null arguments; a failed native replace
    /// throws EInvalidOperation. With no native list nothing is replaced, yet Change still fires.
    /// </summary>
    public void Replace(int Index, Elrevia.Vcl.Graphics.TBitmap Image, Elrevia.Vcl.Graphics.TBitmap Mask)
    {
      Elrevia.Vcl.Graphics.TBitmap ImageDDB = new Elrevia.Vcl.Graphics.TBitmap();
      try
      {
        Elrevia.Vcl.Graphics.TBitmap MaskDDB = new Elrevia.Vcl.Graphics.TBitmap();
        try
        {
          if(HandleAllocated()  &&  (int)Elrevia.Vcl.CommCtrl.Unit.ImageList_Replace(Handle, Index, GetImageHandle(Image, ImageDDB), GetImageHandle(Mask, MaskDDB)) == 0) 
            throw new EInvalidOperation(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SReplaceImage"));
        }
        finally
        {
          MaskDDB.Free();
        }
      }
      finally
      {
        ImageDDB.Free();
      }
      Change();
    }

    /// <summary>
    /// A null icon is replaced with the black FBitmap through Replace; otherwise the icon's size is
    /// checked, and a -1 result from ImageList_ReplaceIcon is turned into an exception.
    /// </summary>
    public void ReplaceIcon(int Index, Elrevia.Vcl.Graphics.TIcon Image)
    {
      if(HandleAllocated())
      {
        if(Image == null) Replace(Index, null, null);
        else
        {
          CheckImage(Image);
          if(Elrevia.Vcl.CommCtrl.Unit.ImageList_ReplaceIcon(Handle, Index, Image.Handle) == -1) 
            throw new EInvalidOperation(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SReplaceImage"));
        }
      }
      Change();
    }

    /// <summary>
    /// Builds a masked image by appending NewImage through AddMasked as a temporary last entry,
    /// drawing that entry back out as an image and a mask, and replacing image Index with them. The
    /// temporary entry is deleted in finally, so it is removed even if the replace throws.
    /// </summary>
    public void ReplaceMasked(int Index, Elrevia.Vcl.Graphics.TBitmap NewImage, Elrevia.Vcl.Graphics.TColor MaskColor)
    {
      if(HandleAllocated())
      {
        CheckImage(NewImage);
        Elrevia.Vcl.Graphics.TBitmap mask;
        int TempIndex = AddMasked(NewImage, MaskColor);
        if(TempIndex != -1)
        {
          try
          {
            Elrevia.Vcl.Graphics.TBitmap image = new Elrevia.Vcl.Graphics.TBitmap();
            try
            {
              image.Height = FHeight;
              image.Width = FWidth;
              mask = new Elrevia.Vcl.Graphics.TBitmap();
              try
              {
                mask.Monochrome = true;
                mask.Height = FHeight;
                mask.Width = FWidth;
                Elrevia.Vcl.CommCtrl.Unit.ImageList_Draw(Handle, TempIndex, image.Canvas.Handle, 0, 0, 0);
                Elrevia.Vcl.CommCtrl.Unit.ImageList_Draw(Handle, TempIndex, mask.Canvas.Handle, 0, 0, 16);
                if((int)Elrevia.Vcl.CommCtrl.Unit.ImageList_Replace(Handle, Index, image.Handle, mask.Handle) == 0) 
                  throw new EInvalidOperation(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SReplaceImage"));
              }
              finally
              {
                mask.Free();
              }
            }
            finally
            {
              image.Free();
            }
          }
          finally
          {
            Delete(TempIndex);
          }
        }
        else throw new EInvalidOperation(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Consts.Unit), "Elrevia.Vcl.Consts:SReplaceImage"));
      }
      Change();
    }

    /// <summary>
    /// Removes the first stored occurrence of Value and clears its Sender; a link that is not
    /// registered is ignored.
    /// </summary>
    public void UnRegisterChanges(TChangeLink Value)
    {
      if(FClients != null)
      {
        int LastIndex = FClients.Count - 1;
        for(int i = 0; i <= LastIndex; i++)
        {
          if(object.Equals(FClients[i], Value))
          {
            Value.Sender = null;
            FClients.Delete(i);
            break;
          }
        }
      }
    }

    /// <summary>
    /// Sizes are compared first, so the byte loop runs only on streams of equal length.
    /// </summary>
    private static bool StreamsEqual(TMemoryStream S1, TMemoryStream S2)
    {
      if(S1.Size != S2.Size) return false;
      for(long i = 0; i < S1.Size; i++)
        if(S1.Memory[i] != S2.Memory[i]) return false;
      return true;
    }

    /// <summary>
    /// When the filer has an ancestor, the data is written unless that ancestor is an image list
    /// with equal content. Without an ancestor, it is written only when there are images.
    /// </summary>
    private static bool DoWrite(TCustomImageList Self, TFiler Filer)
    {
      if(Filer.Ancestor != null)
      {
        if(Filer.Ancestor is TCustomImageList  &&  Self.Equal(Filer.Ancestor as TCustomImageList)) return false;
        else return true;
      }
      else return Self.Count > 0;
    }

    #endregion

    #region Properties
    /// <summary>
    /// Never creates the native list; reads 0 until one exists.
    /// </summary>
    [Browsable(false)]
    public int Count
    {
      get { return GetCount(); }
    }

    /// <summary>
    /// The getter creates the native list on demand; the setter adopts an existing list through
    /// SetHandle.
    /// </summary>
    [Browsable(false)]
    public int Handle
    {
      get { return GetHandle(); }
      set { SetHandle(value); }
    }

    /// <summary>
    /// Takes effect only when the native list is created or a resource is loaded.
    /// </summary>
    [Browsable(false)]
    public int AllocBy
    {
      get { return FAllocBy; }
      set { FAllocBy = value; }
    }

    /// <summary>
    /// Stored only; DoDraw passes it as the blend colour.
    /// </summary>
    [Browsable(false)]
    public Elrevia.Vcl.Graphics.TColor BlendColor
    {
      get { return FBlendColor; }
      set { FBlendColor = value; }
    }

    [Browsable(false)]
    public Elrevia.Vcl.Graphics.TColor BkColor
    {
      get { return GetBkColor(); }
      set { SetBkColor(value); }
    }

    [Browsable(false)]
    public TDrawingStyle DrawingStyle
    {
      get { return FDrawingStyle; }
      set { SetDrawingStyle(value); }
    }

    [Browsable(false)]
    public int Height
    {
      get { return FHeight; }
      set { SetHeight(value); }
    }

    /// <summary>
    /// Stored without firing Change; selects an entry of the Images table when drawing.
    /// </summary>
    [Browsable(false)]
    public TImageType ImageType
    {
      get { return FImageType; }
      set { FImageType = value; }
    }

    /// <summary>
    /// Stored without firing Change; read when the native list is created and by AddMasked.
    /// </summary>
    [Browsable(false)]
    public bool Masked
    {
      get { return FMasked; }
      set { FMasked = value; }
    }

    [Browsable(false)]
    public bool ShareImages
    {
      get { return FShareImages; }
      set { SetShareImages(value); }
    }

    [Browsable(false)]
    public int Width
    {
      get { return FWidth; }
      set { SetWidth(value); }
    }
    #endregion

    #region Component helpers
    /// <summary>
    /// The component helper members from here on forward to TComponentHelper. The explicit
    /// interface implementations call the virtual members, so overrides in derived classes are
    /// reached.
    /// </summary>
    [return: Elrevia.Vcl.Classes.TComponentName]
    protected internal string GetName()
    {
      return Elrevia.Vcl.Classes.TComponentHelper.GetName(this);
    }

    [System.Runtime.CompilerServices.SpecialName]
    [return: Elrevia.Vcl.Classes.TComponentName]
    public string get_Name()
    {
      return GetName();
    }

    protected internal virtual void SetName([Elrevia.Vcl.Classes.TComponentName] string NewName)
    {
      Elrevia.Vcl.Classes.TComponentHelper.SetName(this, NewName);
    }
    void Elrevia.Vcl.Classes.IComponentVirtuals.SetName(string NewName)
    {
      this.SetName(NewName);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void set_Name([Elrevia.Vcl.Classes.TComponentName] string NewName)
    {
      SetName(NewName);
    }

    public bool stored_Name()
    {
      return Elrevia.Vcl.Classes.TComponentHelper.stored_Name(this);
    }

    [return: Elrevia.Vcl.Variants.Variant]
    protected internal object GetTag()
    {
      return Elrevia.Vcl.Classes.TComponentHelper.GetTag(this);
    }

    [Browsable(true)]
    [Elrevia.Vcl.Variants.Variant]
    public object Tag
    {
      [return: Elrevia.Vcl.Variants.Variant]
      get { return GetTag(); }
      [param: Elrevia.Vcl.Variants.Variant]
      set { SetTag(value); }
    }

    protected internal void SetTag([Elrevia.Vcl.Variants.Variant] object Value)
    {
      Elrevia.Vcl.Classes.TComponentHelper.SetTag(this, Value);
    }

    protected internal void ChangeName([Elrevia.Vcl.Classes.TComponentName] string NewName)
    {
      Elrevia.Vcl.Classes.TComponentHelper.ChangeName(this, NewName);
    }

    protected internal virtual void GetChildren(TGetChildProc Proc, Component Root)
    {
      Elrevia.Vcl.Classes.TComponentHelper.GetChildren(this, Proc, Root);
    }
    void Elrevia.Vcl.Classes.IComponentVirtuals.GetChildren(TGetChildProc Proc, Component Root)
    {
      this.GetChildren(Proc, Root);
    }

    protected internal virtual Component GetChildOwner()
    {
      return Elrevia.Vcl.Classes.TComponentHelper.GetChildOwner(this);
    }
    Component Elrevia.Vcl.Classes.IComponentVirtuals.GetChildOwner()
    {
      return this.GetChildOwner();
    }

    protected internal virtual Component GetChildParent()
    {
      return Elrevia.Vcl.Classes.TComponentHelper.GetChildParent(this);
    }
    Component Elrevia.Vcl.Classes.IComponentVirtuals.GetChildParent()
    {
      return this.GetChildParent();
    }

    protected internal virtual MarshalByRefObject GetOwner()
    {
      return Elrevia.Vcl.Classes.TComponentHelper.GetOwner(this);
    }
    MarshalByRefObject Elrevia.Vcl.Classes.IPersistentVirtuals.GetOwner()
    {
      return this.GetOwner();
    }

    protected internal TComponentSite GetSiteObject()
    {
      return Elrevia.Vcl.Classes.TComponentHelper.GetSiteObject(this);
    }

    protected internal void HandleDisposed(object Sender, EventArgs Args)
    {
      Elrevia.Vcl.Classes.TComponentHelper.HandleDisposed(this, Sender, Args);
    }

    protected internal virtual void Loaded()
    {
      Elrevia.Vcl.Classes.TComponentHelper.Loaded(this);
    }
    void Elrevia.Vcl.Classes.IComponentVirtuals.Loaded()
    {
      this.Loaded();
    }

    protected internal virtual void Notification(Component AComponent, TOperation Operation)
    {
      Elrevia.Vcl.Classes.TComponentHelper.Notification(this, AComponent, Operation);
    }
    void Elrevia.Vcl.Classes.IComponentVirtuals.Notification(Component AComponent, TOperation Operation)
    {
      this.Notification(AComponent, Operation);
    }

    protected internal virtual void PaletteCreated()
    {
      Elrevia.Vcl.Classes.TComponentHelper.PaletteCreated(this);
    }
    void Elrevia.Vcl.Classes.IComponentVirtuals.PaletteCreated()
    {
      this.PaletteCreated();
    }

    protected internal virtual void ReadState(TReader Reader)
    {
      Elrevia.Vcl.Classes.TComponentHelper.ReadState(this, Reader);
    }
    void Elrevia.Vcl.Classes.IComponentVirtuals.ReadState(TReader Reader)
    {
      this.ReadState(Reader);
    }

    protected internal void SetAncestor(bool Value)
    {
      Elrevia.Vcl.Classes.TComponentHelper.SetAncestor(this, Value);
    }

    protected internal void SetDesigning(bool Value, bool SetChildren = true)
    {
      Elrevia.Vcl.Classes.TComponentHelper.SetDesigning(this, Value, SetChildren);
    }

    protected internal void SetInline(bool Value)
    {
      Elrevia.Vcl.Classes.TComponentHelper.SetInline(this, Value);
    }

    protected internal void SetDesignInstance(bool Value)
    {
      Elrevia.Vcl.Classes.TComponentHelper.SetDesignInstance(this, Value);
    }

    protected internal virtual void SetChildOrder(Component Child, int Order)
    {
      Elrevia.Vcl.Classes.TComponentHelper.SetChildOrder(this, Child, Order);
    }
    void Elrevia.Vcl.Classes.IComponentVirtuals.SetChildOrder(Component Child, int Order)
    {
      this.SetChildOrder(Child, Order);
    }

    protected internal virtual void Updating()
    {
      Elrevia.Vcl.Classes.TComponentHelper.Updating(this);
    }
    void Elrevia.Vcl.Classes.IComponentVirtuals.Updating()
    {
      this.Updating();
    }

    protected internal virtual void Updated()
    {
      Elrevia.Vcl.Classes.TComponentHelper.Updated(this);
    }
    void Elrevia.Vcl.Classes.IComponentVirtuals.Updated()
    {
      this.Updated();
    }

    protected internal virtual void ValidateRename(Component AComponent, string CurName, string NewName)
    {
      Elrevia.Vcl.Classes.TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
    }
    void Elrevia.Vcl.Classes.IComponentVirtuals.ValidateRename(Component AComponent, string CurName, string NewName)
    {
      this.ValidateRename(AComponent, CurName, NewName);
    }

    protected internal virtual void ValidateContainer(Component AComponent)
    {
      Elrevia.Vcl.Classes.TComponentHelper.ValidateContainer(this, AComponent);
    }
    void Elrevia.Vcl.Classes.IComponentVirtuals.ValidateContainer(Component AComponent)
    {
      this.ValidateContainer(AComponent);
    }

    protected internal virtual void ValidateInsert(Component AComponent)
    {
      Elrevia.Vcl.Classes.TComponentHelper.ValidateInsert(this, AComponent);
    }
    void Elrevia.Vcl.Classes.IComponentVirtuals.ValidateInsert(Component AComponent)
    {
      this.ValidateInsert(AComponent);
    }

    protected internal virtual void WriteState(TWriter Writer)
    {
      Elrevia.Vcl.Classes.TComponentHelper.WriteState(this, Writer);
    }
    void Elrevia.Vcl.Classes.IComponentVirtuals.WriteState(TWriter Writer)
    {
      this.WriteState(Writer);
    }

    public void DestroyComponents()
    {
      Elrevia.Vcl.Classes.TComponentHelper.DestroyComponents(this);
    }

    public void Destroying()
    {
      Elrevia.Vcl.Classes.TComponentHelper.Destroying(this);
    }

    public virtual bool ExecuteAction(TBasicAction Action)
    {
      return Elrevia.Vcl.Classes.TComponentHelper.ExecuteAction(this, Action);
    }

    public Component FindComponent(string AName)
    {
      return Elrevia.Vcl.Classes.TComponentHelper.FindComponent(this, AName);
    }

    public void FreeNotification(Component AComponent)
    {
      Elrevia.Vcl.Classes.TComponentHelper.FreeNotification(this, AComponent);
    }

    public void RemoveFreeNotification(Component AComponent)
    {
      Elrevia.Vcl.Classes.TComponentHelper.RemoveFreeNotification(this, AComponent);
    }

    public virtual Component GetParentComponent()
    {
      return Elrevia.Vcl.Classes.TComponentHelper.GetParentComponent(this);
    }

    public virtual string GetNamePath()
    {
      return Elrevia.Vcl.Classes.TComponentHelper.GetNamePath(this);
    }

    public virtual bool HasParent()
    {
      return Elrevia.Vcl.Classes.TComponentHelper.HasParent(this);
    }

    public void InsertComponent(Component AComponent)
    {
      Elrevia.Vcl.Classes.TComponentHelper.InsertComponent(this, AComponent);
    }

    public void RemoveComponent(Component AComponent)
    {
      Elrevia.Vcl.Classes.TComponentHelper.RemoveComponent(this, AComponent);
    }

    public virtual void SetParentComponent(Component Value)
    {
      Elrevia.Vcl.Classes.TComponentHelper.SetParentComponent(this, Value);
    }

    public void SetSubComponent(bool IsSubComponent)
    {
      Elrevia.Vcl.Classes.TComponentHelper.SetSubComponent(this, IsSubComponent);
    }

    public virtual bool UpdateAction(TBasicAction Action)
    {
      return Elrevia.Vcl.Classes.TComponentHelper.UpdateAction(this, Action);
    }

    public bool IsImplementorOf(object I)
    {
      return Elrevia.Vcl.Classes.TComponentHelper.IsImplementorOf(this, I);
    }

    public bool ReferenceInterface(object I, TOperation Operation)
    {
      return Elrevia.Vcl.Classes.TComponentHelper.ReferenceInterface(this, I, Operation);
    }

    public static void ChangeComponentName(Component Instance, string NewName)
    {
      Elrevia.Vcl.Classes.TComponentHelper.ChangeComponentName(Instance, NewName);
    }

    public static void SetComponentParent(Component Instance, Component Parent)
    {
      Elrevia.Vcl.Classes.TComponentHelper.SetComponentParent(Instance, Parent);
    }

    public virtual IDesignerNotify GetRootDesigner()
    {
      return Elrevia.Vcl.Classes.TPersistentHelper.GetRootDesigner(this);
    }
    #endregion

    #region Object helpers
    /// <summary>
    /// The object helper members forward to TObjectHelper; the static ones take the metaclass
    /// instance in place of a class reference.
    /// </summary>
    public void Free()
    {
      Elrevia.Delphi.System.TObjectHelper.Free(this);
    }

    [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
    public Elrevia.Delphi.System.TMetaClass ClassType()
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
    }

    public static string ClassName(TCustomImageListClass Self)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
    }

    public static bool ClassNameIs(TCustomImageListClass Self, string Name)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
    }

    [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
    public static Elrevia.Delphi.System.TMetaClass ClassParent(TCustomImageListClass Self)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
    }

    public static Type ClassInfo(TCustomImageListClass Self)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
    }

    public static bool InheritsFrom(TCustomImageListClass Self, Elrevia.Delphi.System.TMetaClass AClass)
    {
      return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
    }

    public static System.Reflection.MemberInfo MethodAddress(TCustomImageListClass Self, string AName)
    {
      return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
    }

    public static string MethodName(TCustomImageListClass Self, System.Reflection.MemberInfo ACode)
    {
      return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
    }

    public object FieldAddress(string AName)
    {
      return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
    }

    public void Dispatch(ref object Message)
    {
      Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
    }
    #endregion

    #region Disposing
    /// <summary>
    /// Runs once. Links are unregistered from last to first, each having its Sender cleared,
    /// FBitmap is freed, and the native list is released through FreeHandle, which keeps it when
    /// shared. Then the client list and the disabled-draw bitmap are freed and the base component
    /// is disposed.
    /// </summary>
    public new virtual void Dispose()
    {
      if(Disposed_ == false)
      {
        while(FClients.Count > 0) UnRegisterChanges(FClients.Last() as TChangeLink);
        FBitmap?.Free();
        FreeHandle();
        GC.SuppressFinalize(FHandle);
        FClients?.Free();
        FClients = null;
        if(FMonoBitmap != null)FMonoBitmap?.Free();
        base.Dispose();
        Disposed_ = true;
      }
    }
    #endregion

    #region Interface
    /// <summary>
    /// Metaclass for TCustomImageList: Static is its single shared instance, and its virtual
    /// creator methods build new lists.
    /// </summary>
    [System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]
    public class TCustomImageListClass
      : Elrevia.Delphi.System.TMetaClass
    {
      public static TCustomImageListClass Static;

      public TCustomImageListClass()
      {
        FInstanceTypeHandle = typeof(TCustomImageList).TypeHandle;
      }

      /// <summary>
      /// Creating Static also runs TCustomImageList's static constructor, so Unit's tables are
      /// initialised as well.
      /// </summary>
      static TCustomImageListClass()
      {
        Static = new TCustomImageListClass();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCustomImageList).TypeHandle);
      }

      /// <summary>
      /// Creates an owned 16x16 list through the owner constructor.
      /// </summary>
      public virtual object __n44d8890f883820620ec58307(Component AOwner)
      {
        return new TCustomImageList(AOwner);
      }
      /// <summary>
      /// Creates an unowned list of the given size.
      /// </summary>
      public virtual object CreateSize(int AWidth, int AHeight, TCreateSizeMarker Dummy = 0)
      {
        return new TCustomImageList(AWidth, AHeight, Dummy);
      }
      protected internal virtual void UpdateRegistry(bool Register, string ClassID, string ProgID)
      {
        Elrevia.Vcl.Classes.TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
      }
    }
    #endregion

  }
  #endregion

}
