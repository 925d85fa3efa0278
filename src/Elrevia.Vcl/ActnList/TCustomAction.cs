/*
 * Holds actions, their place in an action list, and the links that carry action properties to
 * client controls. TContainedAction keeps an action's list, category and position, and routes
 * Execute and Update through the list before the action's own handlers. TCustomAction stores the
 * properties clients show. Each of its setters passes a changed value to every TActionLink among
 * FClients, stores it, then calls Change. TActionLink is the base link, and all of its setters do
 * nothing. The nested Meta classes give each type a class-reference object, chained to its
 * parent's through FClassParent.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Component = System.ComponentModel.Component;

namespace Elrevia.Vcl.ActnList
{
	/// <summary>Alias marker of the action metaclass (Delphi's TBasicActionClass = class of TBasicAction).</summary>
	public class TBasicActionClass : TAliasTypeBase
	{
		public TBasicActionClass()
		{
		}

		/// <summary>
		/// Returns the metaclass type that this alias stands for.
		/// </summary>
		public Type GetOriginalType()
		{
			return typeof(TBasicAction.MetaTBasicAction);
		}
	}

	/// <summary>An action that can belong to an action list (its ActionList, Category and Index in the list).</summary>
	public class TContainedAction : TBasicAction
	{
		/// <summary>
		/// The list this action is in, or null. Execute, Update, SetCategory and the index methods
		/// all read it.
		/// </summary>
		internal TCustomActionList FActionList;
		internal string FCategory;

		/// <summary>
		/// Moves the action from its current list to Value: the old list removes it and the new
		/// list adds it, so null only removes it. Setting the same list again does nothing. This
		/// method never stores Value in FActionList itself.
		/// </summary>
		internal void SetActionList(TCustomActionList Value)
		{
			if (!object.Equals(Value, FActionList))
			{
				if (FActionList != null)
					FActionList.RemoveAction(this);
				if (Value != null)
					Value.AddAction(this);
			}
		}

		internal void SetCategory([In] string Value)
		{
			// The list is told of a change only when WStrCmp finds the new category really
			// differs.
			if (Elrevia.Delphi.System.Unit.WStrCmp(Value, FCategory) != 0)
			{
				FCategory = Value;
				if (FActionList != null)
					FActionList.Change();
			}
		}

		/// <summary>
		/// Finds the position in the list's FActions by searching; an action in no list gives -1.
		/// </summary>
		internal int GetIndex()
		{
			if (FActionList != null)
				return FActionList.FActions.IndexOf(this);
			return -1;
		}

		internal void SetIndex(int Value)
		{
			if (FActionList != null)
			{
				// Value is clamped to 0..Count-1 before the move. With 3 actions, 7 becomes 2 and
				// -4 becomes 0.
				int Count = FActionList.FActions.Count;
				if (Value < 0)
					Value = 0;
				if (Value >= Count)
					Value = Count - 1;
				int CurIndex = GetIndex();
				if (Value != CurIndex)
				{
					// The delete comes before the insert, so Value counts positions in the list
					// without this action. For example, moving index 0 to 2 in [A,B,C] gives
					// [B,C,A].
					FActionList.FActions.Delete(CurIndex);
					FActionList.FActions.Insert(Value, this);
				}
			}
		}

		protected internal override void ReadState(TReader Reader)
		{
			base.ReadState(Reader);
			// When the reader's parent is an action list, the loaded action joins it through the
			// ActionList setter.
			if (Reader.Parent is TCustomActionList)
				ActionList = (TCustomActionList)Reader.Parent;
		}

		public override void SetParentComponent(Component AParent)
		{
			// While loading, only an action-list parent is accepted. Otherwise any parent is
			// passed on, and a non-list parent becomes null through the as cast, which takes the
			// action out of its list.
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 || AParent is TCustomActionList)
				ActionList = AParent as TCustomActionList;
		}

		public TContainedAction(Component AOwner) : base(AOwner)
		{
			FCategory = "";
		}

		public override void Dispose()
		{
			if (!Disposed_)
			{
				// The action leaves its list before base disposal, so the list is not left holding
				// a disposed action.
				if (FActionList != null)
					FActionList.RemoveAction(this);
				base.Dispose();
			}
		}

		/// <summary>Executes through the action list's OnExecute first, then the action's own OnExecute.</summary>
		public override bool Execute()
		{
			// The || short-circuits. When the list's ExecuteAction reports the action handled, the
			// base Execute and its OnExecute do not run.
			return (FActionList != null && FActionList.ExecuteAction(this)) || base.Execute();
		}

		/// <summary>Updates through the action list's OnUpdate first, then the action's own OnUpdate.</summary>
		public override bool Update()
		{
			// This uses the same order as Execute: a true result from the list's UpdateAction
			// skips the base Update.
			return (FActionList != null && FActionList.UpdateAction(this)) || base.Update();
		}

		public override Component GetParentComponent()
		{
			// An action in a list reports that list as its parent, which matches HasParent.
			if (FActionList != null)
				return FActionList;
			return base.GetParentComponent();
		}

		public override bool HasParent()
		{
			if (FActionList != null)
				return true;
			return base.HasParent();
		}

		[Browsable(false)]
		public TCustomActionList ActionList
		{
			get { return FActionList; }
			set { SetActionList(value); }
		}

		[Browsable(false)]
		public int Index
		{
			get { return GetIndex(); }
			set { SetIndex(value); }
		}

		[Browsable(true)]
		public string Category
		{
			get { return FCategory; }
			[param: In]
			set { SetCategory(value); }
		}

		static TContainedAction()
		{
			// Runs Unit's class constructor so that unit is initialized before this class is used.
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		[CLSCompliant(false), ComVisible(false)]
		public class Meta : TBasicAction.MetaTBasicAction
		{
			/// <summary>
			/// A single shared metaclass instance; new hides the Instance inherited from
			/// TBasicAction.MetaTBasicAction.
			/// </summary>
			public static new TContainedAction.Meta Instance = new TContainedAction.Meta();

			public Meta()
			{
				FInstanceTypeHandle = typeof(TContainedAction).TypeHandle;
				// Links this metaclass to its parent's metaclass, forming the class-reference
				// chain.
				FClassParent = TBasicAction.MetaTBasicAction.Instance;
			}

			static Meta()
			{
				// Forces TContainedAction's static constructor to run, and with it Unit's.
				RuntimeHelpers.RunClassConstructor(typeof(TContainedAction).TypeHandle);
			}

			public override object Create(Component AOwner)
			{
				return new TContainedAction(AOwner);
			}
		}
	}

	/// <summary>
	/// An action with the properties its clients show (Caption, Checked, Enabled, Hint, ImageIndex, ShortCut ...):
	/// setting one passes it to every client link, which shows it while the client is linked to it.
	/// </summary>
	public class TCustomAction : TContainedAction
	{
		internal bool FAutoCheck;
		internal string FCaption;
		/// <summary>
		/// True while SetChecked runs, so a nested SetChecked on the same action returns at once.
		/// </summary>
		internal bool FChecking;
		internal bool FChecked;
		internal bool FDisableIfNoHandler;
		internal bool FEnabled;
		internal int FGroupIndex;
		internal THelpContext FHelpContext;
		internal string FHelpKeyword;
		internal THelpType FHelpType;
		internal string FHint;
		internal int FImageIndex;
		internal TShortCut FShortCut;
		internal TShortCutList FSecondaryShortCuts;
		internal bool FVisible;
		internal bool FSavedEnabledState;
		internal THintEvent FOnHint;

		/// <summary>
		/// The property setters below mostly share one order. First every TActionLink in FClients
		/// gets the new value, then the field is stored, then Change is called. While the links
		/// run, the getter still returns the old value. Clients that are not links are skipped.
		/// </summary>
		internal void SetAutoCheck(bool Value)
		{
			if (Value != FAutoCheck)
			{
				for (int I = 0; I <= FClients.Count - 1; I++)
					if (FClients[I] is TActionLink)
						((TActionLink)FClients[I]).SetAutoCheck(Value);
				FAutoCheck = Value;
				Change();
			}
		}

		internal void SetCaption([In] string Value)
		{
			if (Elrevia.Delphi.System.Unit.WStrCmp(Value, FCaption) != 0)
			{
				for (int I = 0; I <= FClients.Count - 1; I++)
					if (FClients[I] is TActionLink)
						((TActionLink)FClients[I]).SetCaption(Value);
				FCaption = Value;
				Change();
			}
		}

		/// <summary>Checks or unchecks the action; checking one of a group (GroupIndex > 0) unchecks the others of its list.</summary>
		internal void SetChecked(bool Value)
		{
			// This guard stops re-entrant calls. Unlike the other setters there is no equality
			// test, so setting the current value still reaches every client and calls Change.
			if (FChecking)
				return;
			FChecking = true;
			try
			{
				for (int I = 0; I <= FClients.Count - 1; I++)
					if (FClients[I] is TActionLink)
						((TActionLink)FClients[I]).SetChecked(Value);
				FChecked = Value;
				// This is the radio-group rule. Only when checking, and only with GroupIndex above
				// 0, every other TCustomAction in the same list and group is unchecked through its
				// Checked setter. With GroupIndex 0, actions check independently.
				if (FGroupIndex > 0 && FChecked && FActionList != null)
				{
					for (int I = 0; I <= FActionList.ActionCount - 1; I++)
					{
						TCustomAction Action = FActionList[I] as TCustomAction;
						if (Action != null && !object.ReferenceEquals(Action, this) && Action.FGroupIndex == FGroupIndex)
							Action.Checked = false;
					}
				}
				Change();
			}
			finally
			{
				// Cleared in finally, so an exception thrown by a client does not leave the action
				// refusing every later SetChecked.
				FChecking = false;
			}
		}

		internal void SetEnabled(bool Value)
		{
			if (Value != FEnabled)
			{
				if (FActionList != null)
				{
					// While the list is asSuspended, the value is only stored: clients are not
					// told and Change is not called.
					if (FActionList.State == TActionListState.asSuspended)
					{
						FEnabled = Value;
						return;
					}
					// With asSuspendedEnabled, the requested value is saved and clients are shown
					// enabled. For example, Enabled=false sets SavedEnabledState to false, while
					// FEnabled and the clients become true.
					if (FActionList.State == TActionListState.asSuspendedEnabled)
					{
						FSavedEnabledState = Value;
						Value = true;
					}
				}
				for (int I = 0; I <= FClients.Count - 1; I++)
					if (FClients[I] is TActionLink)
						((TActionLink)FClients[I]).SetEnabled(Value);
				FEnabled = Value;
				Change();
			}
		}

		internal void SetGroupIndex(int Value)
		{
			if (Value != FGroupIndex)
			{
				// Here the field is set before the links are told, unlike the other setters.
				FGroupIndex = Value;
				for (int I = 0; I <= FClients.Count - 1; I++)
					if (FClients[I] is TActionLink)
						((TActionLink)FClients[I]).SetGroupIndex(Value);
				Change();
			}
		}

		internal void SetHelpContext(THelpContext Value)
		{
			if (Value != FHelpContext)
			{
				for (int I = 0; I <= FClients.Count - 1; I++)
					if (FClients[I] is TActionLink)
						((TActionLink)FClients[I]).SetHelpContext(Value);
				FHelpContext = Value;
				Change();
			}
		}

		internal void SetHelpKeyword([In] string Value)
		{
			if (Elrevia.Delphi.System.Unit.WStrCmp(Value, FHelpKeyword) != 0)
			{
				for (int I = 0; I <= FClients.Count - 1; I++)
					if (FClients[I] is TActionLink)
						((TActionLink)FClients[I]).SetHelpKeyword(Value);
				FHelpKeyword = Value;
				Change();
			}
		}

		internal void SetHelpType(THelpType Value)
		{
			if (Value != FHelpType)
			{
				for (int I = 0; I <= FClients.Count - 1; I++)
					if (FClients[I] is TActionLink)
						((TActionLink)FClients[I]).SetHelpType(Value);
				FHelpType = Value;
				Change();
			}
		}

		internal void SetHint([In] string Value)
		{
			if (Elrevia.Delphi.System.Unit.WStrCmp(Value, FHint) != 0)
			{
				for (int I = 0; I <= FClients.Count - 1; I++)
					if (FClients[I] is TActionLink)
						((TActionLink)FClients[I]).SetHint(Value);
				FHint = Value;
				Change();
			}
		}

		internal void SetImageIndex([Elrevia.Vcl.ImgList.TImageIndexAttribute] int Value)
		{
			if (Value != FImageIndex)
			{
				for (int I = 0; I <= FClients.Count - 1; I++)
					if (FClients[I] is TActionLink)
						((TActionLink)FClients[I]).SetImageIndex(Value);
				FImageIndex = Value;
				Change();
			}
		}

		internal void SetShortCut(TShortCut Value)
		{
			if (Value != FShortCut)
			{
				for (int I = 0; I <= FClients.Count - 1; I++)
					if (FClients[I] is TActionLink)
						((TActionLink)FClients[I]).SetShortCut(Value);
				FShortCut = Value;
				Change();
			}
		}

		internal void SetVisible(bool Value)
		{
			if (Value != FVisible)
			{
				for (int I = 0; I <= FClients.Count - 1; I++)
					if (FClients[I] is TActionLink)
						((TActionLink)FClients[I]).SetVisible(Value);
				FVisible = Value;
				Change();
			}
		}

		internal TShortCutList GetSecondaryShortCuts()
		{
			// The list is created on first read, so this getter never returns null.
			if (FSecondaryShortCuts == null)
				FSecondaryShortCuts = new TShortCutList();
			return FSecondaryShortCuts;
		}

		internal void SetSecondaryShortCuts(TShortCutList Value)
		{
			if (FSecondaryShortCuts == null)
				FSecondaryShortCuts = new TShortCutList();
			// Assign copies Value's items into the list the action owns; Value itself is not kept.
			FSecondaryShortCuts.Assign(Value);
		}

		internal bool IsSecondaryShortCutsStored()
		{
			// The shortcuts are streamed only when the list is non-empty. Unlike reading
			// SecondaryShortCuts, this test never creates the list.
			return FSecondaryShortCuts != null && FSecondaryShortCuts.Count > 0;
		}

		/// <summary>Copies the action's properties to another TCustomAction.</summary>
		protected internal override void AssignTo(MarshalByRefObject Dest)
		{
			if (Dest is TCustomAction)
			{
				TCustomAction Action = (TCustomAction)Dest;
				// Values go through Dest's public setters, so Dest's own clients and list see each
				// change. Checked is set before GroupIndex, so any group unchecking in Dest's list
				// uses Dest's earlier GroupIndex.
				Action.AutoCheck = AutoCheck;
				Action.Caption = Caption;
				Action.Checked = Checked;
				Action.Enabled = Enabled;
				Action.GroupIndex = GroupIndex;
				Action.HelpContext = HelpContext;
				Action.HelpKeyword = HelpKeyword;
				Action.HelpType = HelpType;
				Action.Hint = Hint;
				Action.ImageIndex = ImageIndex;
				Action.ShortCut = ShortCut;
				Action.Visible = Visible;
				Action.set_OnExecute(get_OnExecute());
				Action.set_OnHint(get_OnHint());
				Action.set_OnUpdate(get_OnUpdate());
			}
			else
				base.AssignTo(Dest);
		}

		/// <summary>Lets OnHint change the hint text or forbid the hint; true when the hint may show.</summary>
		public virtual bool DoHint(ref string HintStr)
		{
			bool Result = true;
			// The handler may rewrite HintStr, or set Result to false to block the hint. Without a
			// handler, the hint shows unchanged.
			if (FOnHint != null)
				FOnHint(ref HintStr, ref Result);
			return Result;
		}

		/// <summary>Toggles Checked for AutoCheck actions, then executes when enabled.</summary>
		public override bool Execute()
		{
			bool Result = false;
			// While the list is asSuspended, execution is refused and false is returned.
			if (FActionList != null && FActionList.State == TActionListState.asSuspended)
				return Result;
			// Update runs first, so Enabled reflects the current state, including
			// DisableIfNoHandler, before the checks below.
			Update();
			// A checked action in a group stays checked, like a radio item. For example, with
			// GroupIndex 2 a checked action stays true, while with GroupIndex 0 it becomes false.
			if (FEnabled && FAutoCheck && !(FChecked && FGroupIndex > 0))
				Checked = !FChecked;
			if (FEnabled)
				Result = base.Execute();
			return Result;
		}

		/// <summary>A shortcut of the action was pressed: it executes the action when enabled.</summary>
		public virtual bool HandleShortCut()
		{
			return Execute();
		}

		/// <summary>Updates the action; without any OnExecute handler it disables itself when DisableIfNoHandler.</summary>
		public override bool Update()
		{
			// base.Update is false when neither the list nor OnUpdate handled the update. In that
			// case, outside design time and with DisableIfNoHandler set, Enabled follows whether
			// OnExecute is assigned.
			bool Result = base.Update();
			if (!Result && FDisableIfNoHandler && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
				Enabled = get_OnExecute() != null;
			return Result;
		}

		public TCustomAction(Component AOwner) : base(AOwner)
		{
			FCaption = "";
			FHint = "";
			FHelpKeyword = "";
			FDisableIfNoHandler = true;
			FEnabled = true;
			// -1 means the action shows no image.
			FImageIndex = -1;
			FVisible = true;
			FHelpType = THelpType.htContext;
		}

		public override void Dispose()
		{
			if (!Disposed_)
			{
				// The secondary shortcut list belongs to the action and is freed with it.
				TObjectHelper.Free(FSecondaryShortCuts);
				FSecondaryShortCuts = null;
				base.Dispose();
			}
		}

		[Browsable(false)]
		public bool AutoCheck
		{
			get { return FAutoCheck; }
			set { SetAutoCheck(value); }
		}

		[Browsable(false)]
		public string Caption
		{
			get { return FCaption; }
			[param: In]
			set { SetCaption(value); }
		}

		[Browsable(false)]
		public bool Checked
		{
			get { return FChecked; }
			set { SetChecked(value); }
		}

		[Browsable(false)]
		public bool DisableIfNoHandler
		{
			get { return FDisableIfNoHandler; }
			set { FDisableIfNoHandler = value; }
		}

		[Browsable(false)]
		public bool Enabled
		{
			get { return FEnabled; }
			set { SetEnabled(value); }
		}

		[Browsable(false)]
		public int GroupIndex
		{
			get { return FGroupIndex; }
			set { SetGroupIndex(value); }
		}

		[Browsable(false)]
		public THelpContext HelpContext
		{
			get { return FHelpContext; }
			set { SetHelpContext(value); }
		}

		[Browsable(false)]
		public string HelpKeyword
		{
			get { return FHelpKeyword; }
			[param: In]
			set { SetHelpKeyword(value); }
		}

		[Browsable(false)]
		public THelpType HelpType
		{
			get { return FHelpType; }
			set { SetHelpType(value); }
		}

		[Browsable(false)]
		public string Hint
		{
			get { return FHint; }
			[param: In]
			set { SetHint(value); }
		}

		[Browsable(false)]
		[Elrevia.Vcl.ImgList.TImageIndexAttribute]
		public int ImageIndex
		{
			get { return FImageIndex; }
			set { SetImageIndex(value); }
		}

		[Browsable(false)]
		public TShortCut ShortCut
		{
			get { return FShortCut; }
			set { SetShortCut(value); }
		}

		[Browsable(false)]
		public TShortCutList SecondaryShortCuts
		{
			get { return GetSecondaryShortCuts(); }
			set { SetSecondaryShortCuts(value); }
		}

		/// <summary>
		/// Tells streaming whether to write SecondaryShortCuts.
		/// </summary>
		public bool stored_SecondaryShortCuts()
		{
			return IsSecondaryShortCutsStored();
		}

		[Browsable(false)]
		public bool Visible
		{
			get { return FVisible; }
			set { SetVisible(value); }
		}

		/// <summary>Enabled as it was when the action list was suspended with asSuspendedEnabled.</summary>
		[Browsable(false)]
		public bool SavedEnabledState
		{
			get { return FSavedEnabledState; }
			set { FSavedEnabledState = value; }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public THintEvent get_OnHint()
		{
			return FOnHint;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnHint(THintEvent Value)
		{
			FOnHint = Value;
		}

		[Browsable(false)]
		public event THintEvent OnHint
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnHint(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (get_OnHint() == value) set_OnHint(null); }
		}

		static TCustomAction()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTCustomAction : TContainedAction.Meta
		{
			public static TCustomAction.MetaTCustomAction Instance = new TCustomAction.MetaTCustomAction();

			public MetaTCustomAction()
			{
				FInstanceTypeHandle = typeof(TCustomAction).TypeHandle;
				FClassParent = TContainedAction.Meta.Instance;
			}

			static MetaTCustomAction()
			{
				RuntimeHelpers.RunClassConstructor(typeof(TCustomAction).TypeHandle);
			}

			public override object Create(Component AOwner)
			{
				// Create hands off to the virtual method below, so a derived metaclass can
				// override construction there.
				return __n44d8890f883820620ec58307(AOwner);
			}

			public virtual object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TCustomAction(AOwner);
			}
		}
	}

	/// <summary>
	/// The link between an action and one client (menu item, control ...): the action passes each changed property
	/// to its links, and a link shows it on its client while the client is linked to that property.
	/// </summary>
	public class TActionLink : TBasicActionLink
	{
		/// <summary>
		/// AutoCheck counts as linked for any action; the other properties are linked only when the
		/// action is a TCustomAction.
		/// </summary>
		protected internal virtual bool IsAutoCheckLinked() => true;
		protected internal virtual bool IsCaptionLinked() => FAction is TCustomAction;
		protected internal virtual bool IsCheckedLinked() => FAction is TCustomAction;
		protected internal virtual bool IsEnabledLinked() => FAction is TCustomAction;
		protected internal virtual bool IsGroupIndexLinked() => FAction is TCustomAction;
		protected internal virtual bool IsHelpContextLinked() => FAction is TCustomAction;
		protected internal virtual bool IsHelpLinked() => FAction is TCustomAction;
		protected internal virtual bool IsHintLinked() => FAction is TCustomAction;
		protected internal virtual bool IsImageIndexLinked() => FAction is TCustomAction;
		protected internal virtual bool IsShortCutLinked() => FAction is TCustomAction;
		protected internal virtual bool IsVisibleLinked() => FAction is TCustomAction;
		/// <summary>
		/// These setters do nothing here. A link for a particular kind of client overrides the ones
		/// it shows.
		/// </summary>
		protected internal virtual void SetAutoCheck(bool Value) { }
		protected internal virtual void SetCaption([In] string Value) { }
		protected internal virtual void SetChecked(bool Value) { }
		protected internal virtual void SetEnabled(bool Value) { }
		protected internal virtual void SetGroupIndex(int Value) { }
		protected internal virtual void SetHelpContext(THelpContext Value) { }
		protected internal virtual void SetHelpKeyword([In] string Value) { }
		protected internal virtual void SetHelpType(THelpType Value) { }
		protected internal virtual void SetHint([In] string Value) { }
		protected internal virtual void SetImageIndex(int Value) { }
		protected internal virtual void SetShortCut(TShortCut Value) { }
		protected internal virtual void SetVisible(bool Value) { }

		public TActionLink(object AClient) : base(AClient)
		{
		}

		static TActionLink()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTActionLink : TBasicActionLink.MetaTBasicActionLink
		{
			public static TActionLink.MetaTActionLink Instance = new TActionLink.MetaTActionLink();

			public MetaTActionLink()
			{
				FInstanceTypeHandle = typeof(TActionLink).TypeHandle;
				FClassParent = TBasicActionLink.MetaTBasicActionLink.Instance;
			}

			static MetaTActionLink()
			{
				RuntimeHelpers.RunClassConstructor(typeof(TActionLink).TypeHandle);
			}

			public override object Create(object AClient)
			{
				return __n44d8890f883820620ec58307(AClient);
			}

			public virtual object __n44d8890f883820620ec58307(object AClient)
			{
				return new TActionLink(AClient);
			}
		}
	}

	public partial class TShortCutList
	{
		/// <summary>The shortcut of line Index (kept in its Objects slot by Add).</summary>
		internal TShortCut GetShortCuts(int Index)
		{
			// The cast requires the Objects slot at Index to hold a TShortCut.
			return (TShortCut)get_Objects(Index);
		}

		/// <summary>The index of a shortcut in the list, -1 when it is not there.</summary>
		public int IndexOfShortCut(TShortCut ShortCut)
		{
			// Linear search: when a shortcut is listed twice, the first matching line wins.
			for (int I = 0; I <= Count - 1; I++)
				if (GetShortCuts(I) == ShortCut)
					return I;
			return -1;
		}
	}
}
