/*
 * Sets a sub-item's image index through the TSubItems indexer, and reads it back from the
 * FImageIndices list of TSubItems, cast to int.
 */
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.ComCtrls
{
	public partial class TListItem
	{
		internal void SetSubItemImage(int Index, [In] [Elrevia.Vcl.ImgList.TImageIndex] int Value)
		{
			((TSubItems) FSubItems)[Index] = Value;
		}
	}

	internal partial class TSubItems
	{
		[return: Elrevia.Vcl.ImgList.TImageIndex]
		internal int GetImageIndex(int Index)
		{
			return (int) FImageIndices[Index];
		}
	}
}
