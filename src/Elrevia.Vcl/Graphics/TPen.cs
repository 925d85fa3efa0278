/*
 * Keeps pen and brush settings in resource records. TPenData and TBrushData compare and hash by
 * their settings, so equal settings can be matched to one shared record and therefore one GDI
 * handle. TPen's Color, Style and Width setters never change the shared record: each one clones
 * it, changes one field and passes the copy through SetPenData. SetPenData asks Unit.PenManager
 * for the record to use and swaps only when that record differs. The GDI pen itself is created on
 * the first Handle read, from the record's style, width and colour, under the pen manager's lock.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Types;

namespace Elrevia.Vcl.Graphics
{
	/// <summary>Resource data whose GDI object depends on a colour (pens, brushes): recreated when the palette changes.</summary>
	public abstract class TPaletteColoredData : TResData
	{
		public TColor Color;

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTPaletteColoredData : TResData.MetaTResData
		{
			public static TPaletteColoredData.MetaTPaletteColoredData Instance;

			public MetaTPaletteColoredData()
			{
				FInstanceTypeHandle = typeof(TPaletteColoredData).TypeHandle;
				FClassParent = TResData.MetaTResData.Instance;
			}

			static MetaTPaletteColoredData()
			{
				Instance = new TPaletteColoredData.MetaTPaletteColoredData();
				RuntimeHelpers.RunClassConstructor(typeof(TPaletteColoredData).TypeHandle);
			}
		}

		static TPaletteColoredData()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}

	/// <summary>A pen as the pen manager shares it: equal pens share one GDI pen.</summary>
	public class TPenData : TPaletteColoredData
	{
		public uint PenHandle;
		public int Width;
		public TPenStyle Style;

		protected internal override void ClearHandle()
		{
			PenHandle = 0;
		}

		protected internal override int GetHandle()
		{
			return unchecked((int)PenHandle);
		}

		public new TPenData Clone()
		{
			return (TPenData)(((TResData)this).Clone());
		}

		public override int GetHashCode()
		{
			// The hash is Color XOR (Width shifted 8) XOR (Style shifted 16). For example, clRed
			// (255), width 1 and style value 0 give 255 ^ 256 ^ 0 = 511. The fields can overlap,
			// so Equals settles records with equal hashes.
			return (int)Color ^ Width << 8 ^ (byte)Style << 16;
		}

		public override bool Equals(object Value)
		{
			TPenData Other = Value as TPenData;
			// Equality ignores PenHandle, so a record whose pen already exists still matches a
			// fresh request with the same settings.
			return Other != null && Color == Other.Color && Width == Other.Width && Style == Other.Style;
		}

		static TPenData()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}

	/// <summary>A brush as the brush manager shares it: equal brushes share one GDI brush.</summary>
	public class TBrushData : TPaletteColoredData
	{
		public uint BrushHandle;
		public TBrushStyle Style;
		public TBitmap Bitmap;

		protected internal override void ClearHandle()
		{
			BrushHandle = 0;
		}

		protected internal override int GetHandle()
		{
			return unchecked((int)BrushHandle);
		}

		public new TBrushData Clone()
		{
			return (TBrushData)(((TResData)this).Clone());
		}

		public override int GetHashCode()
		{
			// Bitmap is hashed by identity, matching the reference comparison in Equals. Two
			// brushes holding distinct TBitmap objects are therefore different records even if the
			// images look alike.
			return (int)Color ^ (byte)Style << 16 ^ (Bitmap == null ? 0 : RuntimeHelpers.GetHashCode(Bitmap));
		}

		public override bool Equals(object Value)
		{
			TBrushData Other = Value as TBrushData;
			return Other != null && Color == Other.Color && Style == Other.Style && object.ReferenceEquals(Bitmap, Other.Bitmap);
		}

		static TBrushData()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}

	/// <summary>TPen: the line style a canvas draws with (a shared GDI pen plus the raster mode).</summary>
	public class TPen : TGraphicsObject
	{
		internal TPenMode FMode;

		internal TPenData GetPenData()
		{
			// The record is cloned so the caller can edit the copy without touching the record
			// other pens share.
			return ((TPenData)FResource).Clone();
		}

		internal void SetPenData(TPenData PenData)
		{
			Lock();
			try
			{
				// EnterResource receives the edited copy and returns the record to use. The pen
				// switches and fires Changed only when that record is not equal to the current
				// one, so setting an unchanged value raises no change.
				TResData Resource = Unit.PenManager.EnterResource(PenData);
				if (!object.Equals(Resource, FResource))
				{
					FResource = Resource;
					Changed();
				}
			}
			finally
			{
				Unlock();
			}
		}

		protected internal TColor GetColor() => ((TPenData)FResource).Color;

		protected internal void SetColor(TColor Value)
		{
			TPenData Data = GetPenData();
			Data.Color = Value;
			SetPenData(Data);
		}

		[return: Elrevia.Vcl.Windows.HPEN()]
		protected internal uint GetHandle()
		{
			TPenData Data = (TPenData)FResource;
			// The handle is tested again after taking the manager lock, so two threads that both
			// saw 0 create only one pen for the shared record.
			if (Data.Handle == 0)
			{
				Unit.PenManager.Lock();
				try
				{
					if (Data.Handle == 0)
					{
						Elrevia.Vcl.Windows.tagLOGPEN LogPen = default(Elrevia.Vcl.Windows.tagLOGPEN);
						// Style indexes the PenStyles table, and the width goes in lopnWidth.X
						// only. ColorToRGB turns the TColor, which may be a system colour, into
						// the RGB value the pen needs.
						LogPen.lopnStyle = Unit.PenStyles[(int)Data.Style];
						LogPen.lopnWidth.X = Data.Width;
						LogPen.lopnColor = (uint)Unit.ColorToRGB(Data.Color);
						Data.PenHandle = Elrevia.Vcl.Windows.Unit.CreatePenIndirect(ref LogPen);
					}
				}
				finally
				{
					Unit.PenManager.Unlock();
				}
			}
			return (uint)Data.Handle;
		}

		protected internal void SetHandle([Elrevia.Vcl.Windows.HPEN()] uint Value)
		{
			// This starts from DefPenData rather than the current settings, so assigning a handle
			// replaces colour, width and style with that record's values.
			TPenData Data = Unit.DefPenData();
			Data.PenHandle = Value;
			SetPenData(Data);
		}

		protected internal void SetMode(TPenMode Value)
		{
			if (FMode != Value)
			{
				FMode = Value;
				Changed();
			}
		}

		protected internal TPenStyle GetStyle() => ((TPenData)FResource).Style;

		protected internal void SetStyle(TPenStyle Value)
		{
			TPenData Data = GetPenData();
			Data.Style = Value;
			SetPenData(Data);
		}

		protected internal int GetWidth() => ((TPenData)FResource).Width;

		protected internal void SetWidth(int Value)
		{
			if (Value >= 0)
			{
				TPenData Data = GetPenData();
				Data.Width = Value;
				SetPenData(Data);
			}
		}

		public TPen()
		{
			// A new pen starts on the managed record for DefPenData, in pmCopy mode.
			FResource = Unit.PenManager.EnterResource(Unit.DefPenData());
			FMode = TPenMode.pmCopy;
		}

		public override void Assign(System.MarshalByRefObject Source)
		{
			if (Source is TPen)
			{
				// This pen is locked first, then the source, while the source's record and mode
				// are read. The source's own record is passed to SetPenData, which hands it to the
				// manager.
				Lock();
				try
				{
					TPen Pen = (TPen)Source;
					Pen.Lock();
					try
					{
						SetPenData((TPenData)Pen.FResource);
						SetMode(Pen.FMode);
					}
					finally
					{
						Pen.Unlock();
					}
				}
				finally
				{
					Unlock();
				}
			}
			else
			{
				base.Assign(Source);
			}
		}

		[Browsable(false)]
		public uint Handle
		{
			[return: Elrevia.Vcl.Windows.HPEN()]
			get => GetHandle();
			[param: Elrevia.Vcl.Windows.HPEN()]
			set => SetHandle(value);
		}

		[DefaultValue(0)]
		[Browsable(true)]
		public TColor Color
		{
			get => GetColor();
			set => SetColor(value);
		}

		[DefaultValue((short)4)]
		[Browsable(true)]
		public TPenMode Mode
		{
			get => FMode;
			set => SetMode(value);
		}

		[DefaultValue((short)0)]
		[Browsable(true)]
		public TPenStyle Style
		{
			get => GetStyle();
			set => SetStyle(value);
		}

		[DefaultValue(1)]
		[Browsable(true)]
		public int Width
		{
			get => GetWidth();
			set => SetWidth(value);
		}

		static TPen() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTPen : TGraphicsObject.MetaTGraphicsObject
		{
			public static TPen.MetaTPen Singleton;

			public MetaTPen()
			{
				FInstanceTypeHandle = typeof(TPen).TypeHandle;
				FClassParent = TGraphicsObject.MetaTGraphicsObject.Instance;
			}

			static MetaTPen()
			{
				Singleton = new TPen.MetaTPen();
				RuntimeHelpers.RunClassConstructor(typeof(TPen).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307() => new TPen();
		}
	}
}
