using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Graphics
{
	/// <summary>
	/// A colour: $00BBGGRR for an RGB value, $FF0000nn for the system colour nn (GetSysColor index, see
	/// Unit.ColorToRGB and the Colors identifier table), plus the special values clNone and clDefault.
	/// </summary>
	[TSubrange()]
	[TSignedSubrange(-2147483648, 2147483647, typeof(TColor))]
	public enum TColor : int
	{
		clBlack = 0x000000,
		clMaroon = 0x000080,
		clGreen = 0x008000,
		clOlive = 0x008080,
		clNavy = 0x800000,
		clPurple = 0x800080,
		clTeal = 0x808000,
		clGray = 0x808080,
		clSilver = 0xC0C0C0,
		/// <summary>
		/// Byte order is $00BBGGRR, so red sits in the low byte: clRed is $0000FF and clBlue is
		/// $FF0000.
		/// </summary>
		clRed = 0x0000FF,
		clLime = 0x00FF00,
		clYellow = 0x00FFFF,
		clBlue = 0xFF0000,
		clFuchsia = 0xFF00FF,
		clAqua = 0xFFFF00,
		clWhite = 0xFFFFFF,
		clMoneyGreen = 0xC0DCC0,
		clSkyBlue = 0xF0CAA6,
		clCream = 0xF0FBFF,
		clMedGray = 0xA4A0A0,
		/// <summary>
		/// clNone and clDefault use high bytes $1F and $20, so neither can equal an RGB value (high
		/// byte $00) or a system colour (high byte $FF).
		/// </summary>
		clNone = 0x1FFFFFFF,
		clDefault = 0x20000000,

		/// <summary>
		/// System colours set the high byte to $FF and keep the GetSysColor index in the low byte.
		/// unchecked is needed because 0xFF000000 exceeds int.MaxValue, so every system colour is
		/// negative: clWindowText is $FF000008 = -16777208.
		/// </summary>
		clScrollBar = unchecked((int)0xFF000000) | 0,
		clBackground = unchecked((int)0xFF000000) | 1,
		clActiveCaption = unchecked((int)0xFF000000) | 2,
		clInactiveCaption = unchecked((int)0xFF000000) | 3,
		clMenu = unchecked((int)0xFF000000) | 4,
		clWindow = unchecked((int)0xFF000000) | 5,
		clWindowFrame = unchecked((int)0xFF000000) | 6,
		clMenuText = unchecked((int)0xFF000000) | 7,
		clWindowText = unchecked((int)0xFF000000) | 8,
		clCaptionText = unchecked((int)0xFF000000) | 9,
		clActiveBorder = unchecked((int)0xFF000000) | 10,
		clInactiveBorder = unchecked((int)0xFF000000) | 11,
		clAppWorkSpace = unchecked((int)0xFF000000) | 12,
		clHighlight = unchecked((int)0xFF000000) | 13,
		clHighlightText = unchecked((int)0xFF000000) | 14,
		clBtnFace = unchecked((int)0xFF000000) | 15,
		clBtnShadow = unchecked((int)0xFF000000) | 16,
		clGrayText = unchecked((int)0xFF000000) | 17,
		clBtnText = unchecked((int)0xFF000000) | 18,
		clInactiveCaptionText = unchecked((int)0xFF000000) | 19,
		clBtnHighlight = unchecked((int)0xFF000000) | 20,
		cl3DDkShadow = unchecked((int)0xFF000000) | 21,
		cl3DLight = unchecked((int)0xFF000000) | 22,
		clInfoText = unchecked((int)0xFF000000) | 23,
		clInfoBk = unchecked((int)0xFF000000) | 24,
		/// <summary>
		/// Index 25 has no name here; clHotLight is 26.
		/// </summary>
		clHotLight = unchecked((int)0xFF000000) | 26,
		clGradientActiveCaption = unchecked((int)0xFF000000) | 27,
		clGradientInactiveCaption = unchecked((int)0xFF000000) | 28,
		clMenuHighlight = unchecked((int)0xFF000000) | 29,
		clMenuBar = unchecked((int)0xFF000000) | 30,
	}

	/// <summary>A font character set (LOGFONT.lfCharSet); its identifiers are in Unit.FontCharsets.</summary>
	[TSubrange()]
	[TUnsignedSubrange(0u, 255u, typeof(TFontCharset))]
	public enum TFontCharset : byte { MinValue = 0, MaxValue = 255 };

	/// <summary>Alias marker of the TGraphic metaclass (Delphi's TGraphicClass = class of TGraphic).</summary>
	public class TGraphicClass : TAliasTypeBase
	{
		public TGraphicClass()
		{
		}

		public Type GetOriginalType()
		{
			// The metaclass is the nested TGraphic.MetaTGraphic, not TGraphic itself.
			return typeof(TGraphic.MetaTGraphic);
		}
	}

	public class EInvalidGraphic : Exception
	{
		public EInvalidGraphic([In] string Msg) : base(Msg)
		{
		}

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaEInvalidGraphic : TMetaClass
		{
			public static EInvalidGraphic.MetaEInvalidGraphic Instance = new EInvalidGraphic.MetaEInvalidGraphic();

			public MetaEInvalidGraphic()
			{
				FInstanceTypeHandle = typeof(EInvalidGraphic).TypeHandle;
			}
		}
	}

	public class EInvalidGraphicOperation : Exception
	{
		public EInvalidGraphicOperation([In] string Msg) : base(Msg)
		{
		}

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaEInvalidGraphicOperation : TMetaClass
		{
			public static EInvalidGraphicOperation.MetaEInvalidGraphicOperation Instance = new EInvalidGraphicOperation.MetaEInvalidGraphicOperation();

			public MetaEInvalidGraphicOperation()
			{
				FInstanceTypeHandle = typeof(EInvalidGraphicOperation).TypeHandle;
			}
		}
	}

	/// <summary>
	/// Free for the Graphics unit's lists that the unit creates only on demand (the clipboard and file formats):
	/// like Delphi's Free it does nothing on nil, so the unit finalization may free lists never created.
	/// </summary>
	internal static class TGraphicsListHelper
	{
		public static void Free(this TClipboardFormats Self)
		{
			TObjectHelper.Free(Self);
		}

		public static void Free(this TFileFormatsList Self)
		{
			TObjectHelper.Free(Self);
		}
	}

	/// <summary>The registered graphic file formats; nothing registers one yet, so it only needs freeing.</summary>
	internal class TFileFormatsList : IDisposable
	{
		protected internal bool Disposed_;

		/// <summary>
		/// Only marks the list disposed; it holds nothing else to release.
		/// </summary>
		public virtual void Dispose()
		{
			Disposed_ = true;
		}
	}
}
