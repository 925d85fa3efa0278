using System;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.ImgList
{
	/// <summary>Marker of Delphi's TImageIndex: an int that indexes an image list (-1 for none).</summary>
	public class TImageIndexAttribute : TUniqueTypeModifier
	{
		public TImageIndexAttribute()
		{
		}

		/// <summary>
		/// Hides the base GetImplType so this marker resolves to int, the type a TImageIndex value
		/// is stored as.
		/// </summary>
		public static new Type GetImplType()
		{
			return typeof(int);
		}
	}

	/// <summary>
	/// The marker parameter of the TCustomImageList constructor that takes a width and height (Delphi's
	/// TCreateSizeMarker), so that overload differs from the one taking an owner; its only value is the default.
	/// </summary>
	public enum TCreateSizeMarker : byte
	{
		MinValue = 0
	}
}
