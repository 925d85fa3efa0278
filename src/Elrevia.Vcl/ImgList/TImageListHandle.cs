/*
 * Subclasses TResHandleWrapper and adds only a ShareImages flag stored in FShareImages, with no
 * logic of its own. The nested metaclass keeps a singleton Instance and sets its FClassParent to
 * the TResHandleWrapper metaclass Instance. Its parameterless factory override returns a new
 * TImageListHandle. The static constructors force initialisation of the ImgList Unit and of
 * TImageListHandle before use.
 */
using RTS = Elrevia.Delphi.System;
using TObject = System.MarshalByRefObject;
using System;
using Elrevia.Vcl.Graphics;

namespace Elrevia.Vcl.ImgList {
  public class TImageListHandle : TResHandleWrapper {
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [CLSCompliant(false)]
    public new class MetaTImageListHandle : TResHandleWrapper.MetaTResHandleWrapper {
      public new static MetaTImageListHandle Instance;  // VMT for TImageListHandle 

      public MetaTImageListHandle() {
        FInstanceTypeHandle = typeof(TImageListHandle).TypeHandle;
        FClassParent = TResHandleWrapper.MetaTResHandleWrapper.Instance;
      }

      static MetaTImageListHandle() {
        Instance = new TImageListHandle.MetaTImageListHandle();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TImageListHandle).TypeHandle);
      }

      public override Object __n44d8890f883820620ec58307() { return new TImageListHandle(); }
    }
    internal bool FShareImages;

    [System.ComponentModel.BrowsableAttribute(false)]
    public bool ShareImages {
      get { return FShareImages; }
      set { FShareImages = value; }
    }

    static TImageListHandle() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ImgList.Unit).TypeHandle);
    }

    public TImageListHandle() {
    }
  }
}
