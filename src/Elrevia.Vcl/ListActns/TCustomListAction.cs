/*
 * Implements an action that drives list-style clients through their TListActionLink links. Active,
 * Images and ItemIndex are pushed to every client link that is a TListActionLink. While the
 * component is loading, turning Active on or assigning images is only recorded, and Loaded replays
 * those values afterwards. ExecuteTarget copies a list control's selected index to the other links
 * and raises OnItemSelected, with FInUpdate guarding against re-entry. Count comes from the
 * OnGetItemCount handler, and the string indexer uses GetString and SetString, which here return
 * an empty string and do nothing.
 */
using Elrevia.Vcl.ActnList;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Resources;

namespace Elrevia.Vcl.ListActns
{
	public class TCustomListAction : TCustomAction
	{
		internal bool FActive;
		internal bool FActivated;
		internal Elrevia.Vcl.ImgList.TCustomImageList FImages;
		internal bool FInUpdate;
		internal Elrevia.Vcl.ImgList.TCustomImageList FLoadedImages;
		internal bool FLoading;
		internal TGetItemCountEvent FOnGetItemCount;
		internal TItemSelectedEvent FOnItemSelected;
		internal int FItemIndex;

		internal void SetActive([In] bool Value)
		{
			// Only turning the action on is deferred during loading: FActivated holds it until
			// Loaded, while a false value falls through and is applied at once.
			if (Value && (Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csLoading) != 0)
			{
				FActivated = Value;
			}
			else if (FActive != Value)
			{
				FActive = Value;
				int num = FClients.Count - 1;
				for (int num2 = 0; num2 <= num; num2++)
				{
					if (FClients[num2] as Elrevia.Vcl.Classes.TBasicActionLink is TListActionLink)
					{
						// Loading reports true only while a link's SetActive runs, and the finally
						// block resets it even if that call throws.
						FLoading = true;
						try
						{
							(FClients[num2] as TListActionLink).SetActive(Value);
						}
						finally
						{
							FLoading = false;
						}
					}
				}
				Change();
				// Re-applies the stored index; SetItemIndex acts only when Active, so after
				// deactivation this call does nothing.
				if (FItemIndex != -1)
					SetItemIndex(FItemIndex);
			}
		}

		internal void SetImages([In] Elrevia.Vcl.ImgList.TCustomImageList Value)
		{
			// As with SetActive, a non-null image list assigned while loading is held in
			// FLoadedImages and applied by Loaded.
			if (Value != null && (Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csLoading) != 0)
			{
				FLoadedImages = Value;
			}
			else if (!object.Equals(FImages, Value))
			{
				FImages = Value;
				int num = FClients.Count - 1;
				for (int num2 = 0; num2 <= num; num2++)
				{
					if (FClients[num2] as Elrevia.Vcl.Classes.TBasicActionLink is TListActionLink)
						(FClients[num2] as TListActionLink).SetImages(Value);
				}
			}
		}

		/// <summary>
		/// When the action is inactive the whole call is skipped and FItemIndex keeps its old
		/// value; for example, setting ItemIndex = 3 on an inactive action leaves ItemIndex
		/// unchanged.
		/// </summary>
		internal void SetItemIndex([In] int Value)
		{
			int num;
			int num2;
			if (Active)
			{
				int num3 = 0;
				num = FClients.Count - 1;
				num2 = num3;
				if (num >= num2)
				{
					num++;
					do
					{
						if (FClients[num2] as Elrevia.Vcl.Classes.TBasicActionLink is TListActionLink)
							(FClients[num2] as TListActionLink).SetItemIndex(Value);
						num2++;
					} while (num2 != num);
				}

				FItemIndex = Value;
			}
		}

		protected internal virtual int GetCount()
		{
			// Without a handler the count is -1; the handler receives i by reference and can
			// replace it.
			int i = -1;
			if (FOnGetItemCount != null)
				FOnGetItemCount(this, ref i);
			return i;
		}

		protected internal virtual string GetString(int Index) => "";

		protected internal override void Loaded()
		{
			base.Loaded();
			// Replays the values recorded while loading, after the base class has finished its own
			// Loaded step.
			if (FActivated)
				SetActive(FActivated);
			if (FLoadedImages != null)
				SetImages(FLoadedImages);
		}

		protected internal virtual void SetString(int Index, [In] string Value)
		{
		}

		protected internal Elrevia.Vcl.ImgList.TCustomImageList Images
		{
			get => FImages;
			[param:In] set => SetImages(value);
		}

		protected internal bool Loading
		{
			get => FLoading;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TGetItemCountEvent get_OnGetItemCount() => FOnGetItemCount;

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnGetItemCount(TGetItemCountEvent Value) => FOnGetItemCount = Value;

		[Browsable(false)]
		protected internal event TGetItemCountEvent OnGetItemCount
		{
			// This is a single-handler event: add replaces the stored handler, and remove clears
			// it only for the same delegate instance.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnGetItemCount(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_OnGetItemCount() == (object)value)
					set_OnGetItemCount(null);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TItemSelectedEvent get_OnItemSelected() => FOnItemSelected;

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnItemSelected(TItemSelectedEvent Value) => FOnItemSelected = Value;

		[Browsable(false)]
		protected internal event TItemSelectedEvent OnItemSelected
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnItemSelected(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_OnItemSelected() == (object)value)
					set_OnItemSelected(null);
			}
		}

		public TCustomListAction(System.ComponentModel.Component AOwner) : base(AOwner)
		{
			// FItemIndex must be -1 before Active is set, since SetActive re-applies FItemIndex
			// only when it is not -1.
			FItemIndex = -1;
			DisableIfNoHandler = false;
			Enabled = true;
			Active = true;
		}

		public override void ExecuteTarget(object Target)
		{
			// Re-entrant calls return at once while FInUpdate is set.
			if (FInUpdate)
				return;

			FInUpdate = true;
			try
			{
				if (Target is Elrevia.Vcl.Controls.TCustomListControl)
				{
					FItemIndex = (Target as Elrevia.Vcl.Controls.TCustomListControl).ItemIndex;
					int num2 = FClients.Count - 1;
					for (int num3 = 0; num3 <= num2; num3++)
					{
						// The link whose client is Target is skipped, since that control is the
						// source of the index; every other list link receives it.
						if (FClients[num3] as Elrevia.Vcl.Classes.TBasicActionLink is TListActionLink && !object.Equals((FClients[num3] as TListActionLink).FClient, Target))
						{
							Elrevia.Vcl.Controls.TCustomListControl tCustomListControl = (Elrevia.Vcl.Controls.TCustomListControl)Target;
							(FClients[num3] as TListActionLink).SetItemIndex(tCustomListControl.ItemIndex);
						}
					}
				}

				if (FOnItemSelected != null)
					FOnItemSelected(this, (Elrevia.Vcl.Controls.TControl)Target);
			}
			finally
			{
				FInUpdate = false;
			}
		}

		/// <summary>
		/// Accepts any target, including ones that are not list controls.
		/// </summary>
		public override bool HandlesTarget(object Target) => true;

		[Browsable(false)]
		public bool Active
		{
			get => FActive;
			[param:In] set => SetActive(value);
		}

		[Browsable(false)]
		public int Count
		{
			get => GetCount();
		}

		[Browsable(false)]
		public int ItemIndex
		{
			get => FItemIndex;
			[param:In] set => SetItemIndex(value);
		}

		[IndexerName("Strings")]
		[Browsable(false)]
		public string this[int Index]
		{
			get => GetString(Index);
			[param:In] set => SetString(Index, value);
		}

		static TCustomListAction() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTCustomListAction : TCustomAction.MetaTCustomAction
		{
			public static TCustomListAction.MetaTCustomListAction Instance = new MetaTCustomListAction();

			public MetaTCustomListAction()
			{
				FInstanceTypeHandle = typeof(TCustomListAction).TypeHandle;
				FClassParent = TCustomAction.MetaTCustomAction.Instance;
			}

			static MetaTCustomListAction() => RuntimeHelpers.RunClassConstructor(typeof(TCustomListAction).TypeHandle);

			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) => new TCustomListAction(AOwner);
		}
	}
}
