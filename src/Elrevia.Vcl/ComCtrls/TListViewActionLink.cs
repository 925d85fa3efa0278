/*
 * Lets a list action fill a `TCustomListView`. Each `AddItem` overload appends a row through the
 * view's `Items` and copies caption, image index and data onto it. `SetImages` sets the view's
 * small image list. Every override casts `FClient` to `TCustomListView`, so the client must be a
 * list view for these calls to succeed. The nested metaclass creates links from a client object
 * and chains to the parent link's metaclass.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.ComCtrls
{
	public class TListViewActionLink : Elrevia.Vcl.ListActns.TListActionLink
	{
		protected internal override void AddItem(Elrevia.Vcl.ListActns.TListControlItem AnItem)
		{
			// Appends at the end through `Items.Add`, then sets each property on the new row one
			// at a time.
			TListItem item = ((TCustomListView) FClient).Items.Add();
			item.Caption = AnItem.Caption;
			item.ImageIndex = AnItem.ImageIndex;
			item.Data = AnItem.Data;
		}

		protected internal override void AddItem(string ACaption, int AImageIndex, object DataPtr)
		{
			TListItem item = ((TCustomListView) FClient).Items.Add();
			item.Caption = ACaption;
			item.ImageIndex = AImageIndex;
			item.Data = DataPtr;
		}

		/// <summary>
		/// Action images go to `SmallImages`, not to any other image list of the view.
		/// </summary>
		protected internal override void SetImages(Elrevia.Vcl.ImgList.TCustomImageList Value)
		{
			((TCustomListView) FClient).SmallImages = Value;
		}

		static TListViewActionLink()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		public TListViewActionLink(object AClient) : base(AClient)
		{
		}

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTListViewActionLink : Elrevia.Vcl.ListActns.TListActionLink.MetaTListActionLink
		{
			public static TListViewActionLink.MetaTListViewActionLink Instance;
			public MetaTListViewActionLink()
			{
				FInstanceTypeHandle = typeof(TListViewActionLink).TypeHandle;
				FClassParent = Elrevia.Vcl.ListActns.TListActionLink.MetaTListActionLink.Instance;
			}
			static MetaTListViewActionLink()
			{
				// The shared instance is assigned before the link class's static constructor runs,
				// so `Instance` is already available once that class is initialized.
				Instance = new TListViewActionLink.MetaTListViewActionLink();
				RuntimeHelpers.RunClassConstructor(typeof(TListViewActionLink).TypeHandle);
			}
			public override object __n44d8890f883820620ec58307(object AClient)
			{
				return new TListViewActionLink(AClient);
			}
		}
	}
}
