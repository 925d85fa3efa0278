/*
 * Holds the data that one or more TIcon objects share: an optional System.Drawing.Icon, an
 * optional stream of the icon's stored bytes, and a size, with reference counting inherited from
 * TSharedImage.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Types;
namespace Elrevia.Vcl.Graphics
{
  public class TIconImage : TSharedImage
  {
    internal System.Drawing.Icon FIcon;
    internal TCustomMemoryStream FMemoryImage;
    /// <summary>
    /// When a field is zero, TIcon reports the matching system icon metric.
    /// </summary>
    internal Elrevia.Vcl.Types.TPoint FSize;
    /// <summary>
    /// Frees only the Icon and keeps the bytes, so TIcon.HandleNeeded can rebuild it from them.
    /// </summary>
    protected internal override void FreeHandle()
    {
      object Temp_Ref;

      if (FIcon != null)
      {
        Temp_Ref = FIcon as object;
        SysUtils.Unit.FreeAndNil(ref Temp_Ref);
        FIcon = Temp_Ref as System.Drawing.Icon;
      }
    }
    /// <summary>
    /// Frees the stream and the Icon once, before the base cleanup runs.
    /// </summary>
    public override void Dispose()
    {
      if (!Disposed_)
      {
        FMemoryImage?.Free();
        if (FIcon != null)
        {
          TObjectHelper.Free(FIcon);
        }
        base.Dispose();
        Disposed_ = true;
      }
    }
    static TIconImage()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }
    public TIconImage()
    {
    }
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class MetaTIconImage : TSharedImage.MetaTSharedImage
    {
      public static TIconImage.MetaTIconImage Instance;
      public MetaTIconImage()
      {
        FInstanceTypeHandle = typeof(TIconImage).TypeHandle;
        FClassParent = TSharedImage.MetaTSharedImage.Instance;
      }
      static MetaTIconImage()
      {
        Instance = new TIconImage.MetaTIconImage();
        RuntimeHelpers.RunClassConstructor(typeof(TIconImage).TypeHandle);
      }
      public override object __n44d8890f883820620ec58307()
      {
        return new TIconImage();
      }
    }
  }
}
