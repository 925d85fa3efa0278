/*
 * Holds the GDI handles behind bitmaps and metafiles in reference-counted objects. Reference and
 * Release change FRefCount atomically. The Release that brings the count to zero calls the
 * subclass's FreeHandle and then frees the object, so each Reference must be paired with one
 * Release. TBitmapImage and TMetafileImage each delete their own handles and palette in
 * FreeHandle. TResHandleWrapper ties a single GDI object to one object's lifetime and deletes it
 * on Dispose.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.Graphics
{
	/// <summary>
	/// An image that several graphics share by reference counting (a TBitmap.Assign shares its TBitmapImage);
	/// the last Release frees the GDI handles.
	/// </summary>
	public abstract class TSharedImage : IDisposable
	{
		/// <summary>
		/// The count starts at 0, so the first holder must call Reference for its own hold.
		/// </summary>
		internal int FRefCount;
		protected internal bool Disposed_;

		protected internal abstract void FreeHandle();

		internal void Reference()
		{
			Interlocked.Increment(ref FRefCount);
		}

		internal void Release()
		{
			// Interlocked.Decrement returns the new value, so only the one caller that reaches
			// exactly 0 frees the handles; every other caller sees a different count.
			if (Interlocked.Decrement(ref FRefCount) == 0)
			{
				FreeHandle();
				Free();
			}
		}

		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				// Dispose only marks the object disposed and suppresses finalization. GDI handles
				// are released by FreeHandle, which Release calls before Free.
				GC.SuppressFinalize(this);
				Disposed_ = true;
			}
		}

		[Browsable(false)]
		public int RefCount => FRefCount;

		public void Free() => TObjectHelper.Free(this);

		static TSharedImage() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTSharedImage : TMetaClass
		{
			public static TSharedImage.MetaTSharedImage Instance;

			public MetaTSharedImage()
			{
				FInstanceTypeHandle = typeof(TSharedImage).TypeHandle;
			}

			static MetaTSharedImage()
			{
				Instance = new TSharedImage.MetaTSharedImage();
				RuntimeHelpers.RunClassConstructor(typeof(TSharedImage).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307() => Activator.CreateInstance(typeof(TSharedImage));
		}
	}

	/// <summary>The shared part of a TBitmap: its DDB and/or DIB section, mask, palette and the stream it was loaded from.</summary>
	public class TBitmapImage : TSharedImage
	{
		internal uint FHandle;
		internal uint FMaskHandle;
		internal uint FPalette;
		internal uint FDIBHandle;
		internal tagDIBSECTION FDIB;
		internal bool FHalftone;
		internal global::System.Drawing.Imaging.ImageFormat FImageFormat;
		internal TMemoryStream FSaveStream;

		public TBitmapImage()
		{
			FDIB.__Initialize__();
		}

		protected internal override void FreeHandle()
		{
			// When FHandle is the DIB section itself, it is skipped here and deleted once below
			// through FDIBHandle, so the same handle is not passed to DeleteObject twice.
			if (FHandle != 0 && FHandle != FDIBHandle)
			{
				// Each bitmap is deselected before deletion, since GDI should not delete an object
				// that is still selected into a DC.
				Unit.DeselectBitmap(FHandle);
				Elrevia.Vcl.Windows.Unit.DeleteObject(FHandle);
			}
			if (FMaskHandle != 0)
			{
				Unit.DeselectBitmap(FMaskHandle);
				Elrevia.Vcl.Windows.Unit.DeleteObject(FMaskHandle);
			}
			if (FDIBHandle != 0)
			{
				Unit.DeselectBitmap(FDIBHandle);
				Elrevia.Vcl.Windows.Unit.DeleteObject(FDIBHandle);
			}
			// All handles are then zeroed, so a second call finds no bitmaps to delete.
			Unit.InternalDeletePalette(FPalette);
			FHandle = 0;
			FMaskHandle = 0;
			FDIBHandle = 0;
			FPalette = 0;
		}

		public override void Dispose()
		{
			if (!Disposed_)
			{
				// The saved load stream belongs to the image and is freed with it. The GDI handles
				// are left to FreeHandle.
				TObjectHelper.Free(FSaveStream);
				base.Dispose();
			}
		}

		static TBitmapImage() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTBitmapImage : TSharedImage.MetaTSharedImage
		{
			public static TBitmapImage.MetaTBitmapImage Instance;

			public MetaTBitmapImage()
			{
				FInstanceTypeHandle = typeof(TBitmapImage).TypeHandle;
				FClassParent = TSharedImage.MetaTSharedImage.Instance;
			}

			static MetaTBitmapImage()
			{
				Instance = new TBitmapImage.MetaTBitmapImage();
				RuntimeHelpers.RunClassConstructor(typeof(TBitmapImage).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307() => new TBitmapImage();
		}
	}

	/// <summary>The shared part of a TMetafile: the enhanced metafile handle, its size (0.01 mm) and palette.</summary>
	public class TMetafileImage : TSharedImage
	{
		internal int FHandle;
		internal int FWidth;
		internal int FHeight;
		internal uint FPalette;
		internal ushort FInch;
		internal int FTempWidth;
		internal int FTempHeight;

		protected internal override void FreeHandle()
		{
			// An enhanced metafile handle is released with DeleteEnhMetaFile, not DeleteObject.
			// FWidth, FHeight and FInch keep their values.
			if (FHandle != 0)
				Elrevia.Vcl.Windows.Unit.DeleteEnhMetaFile((uint)FHandle);
			Unit.InternalDeletePalette(FPalette);
			FHandle = 0;
			FPalette = 0;
		}

		static TMetafileImage() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTMetafileImage : TSharedImage.MetaTSharedImage
		{
			public static TMetafileImage.MetaTMetafileImage Instance;

			public MetaTMetafileImage()
			{
				FInstanceTypeHandle = typeof(TMetafileImage).TypeHandle;
				FClassParent = TSharedImage.MetaTSharedImage.Instance;
			}

			static MetaTMetafileImage()
			{
				Instance = new TMetafileImage.MetaTMetafileImage();
				RuntimeHelpers.RunClassConstructor(typeof(TMetafileImage).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307() => new TMetafileImage();
		}
	}

	/// <summary>Holds one GDI handle for the life of a managed object (the 16-colour system palette, an image list).</summary>
	public class TResHandleWrapper : IDisposable
	{
		internal int FHandle;
		protected internal bool Disposed_;

		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				if (FHandle != 0)
					Elrevia.Vcl.Windows.Unit.DeleteObject((uint)FHandle);
				FHandle = 0;
				Disposed_ = true;
			}
		}

		[Browsable(false)]
		public int Handle
		{
			get => FHandle;
			// The setter stores the handle without deleting the previous one. The wrapper then
			// deletes the new handle on Dispose.
			set => FHandle = value;
		}

		public void Free() => TObjectHelper.Free(this);

		static TResHandleWrapper() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTResHandleWrapper : TMetaClass
		{
			public static TResHandleWrapper.MetaTResHandleWrapper Instance;

			public MetaTResHandleWrapper()
			{
				FInstanceTypeHandle = typeof(TResHandleWrapper).TypeHandle;
			}

			static MetaTResHandleWrapper()
			{
				Instance = new TResHandleWrapper.MetaTResHandleWrapper();
				RuntimeHelpers.RunClassConstructor(typeof(TResHandleWrapper).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307() => new TResHandleWrapper();
		}
	}
}
