/*
 * Keeps the ownership tree, state flags, name, tag and packed design position of .NET Component
 * objects in a TComponentSite attached to each component's Site, and GetSiteObject creates that
 * site on first use. Static methods take the component as Self and hold the logic. The instance
 * members at the end bind those statics to the wrapped FInstance, and the explicit
 * IComponentVirtuals members defer to FInstance when it implements that interface itself. Create
 * links a component to its owner through InsertComponent and hooks Disposed to HandleDisposed,
 * which marks the subtree as destroying, clears free-notification links and frees owned
 * components. Notifications travel down through each owner's list, while rename validation travels
 * up through owners that are in design state.
 */
namespace Elrevia.Vcl.Classes
{
	using System;
	using System.ComponentModel;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using Elrevia.Delphi.System;
	using Elrevia.Vcl;
	using Elrevia.Vcl.RTLConsts;
	using Elrevia.Vcl.SysUtils;
	using Elrevia.Vcl.Types;
	using Elrevia.Vcl.Variants;

	/// <summary>
	/// # Description
	/// Implements a helper class for TComponent.  
	/// # See Also
	/// TComponentSite  
	///       
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(false)]
	public class TComponentHelper : TPersistentHelper, IVclComponent, IVclPersistent
	{
		#region Internal site access

		/// <summary>
		/// Returns the owned component at Index. A component that has never owned anything has a
		/// null list, and that case is reported as a list index error instead of being
		/// dereferenced.
		/// </summary>
		internal static Component GetComponents(
			[In] Component Self, [In] int Index) 
		{
			TComponentSite site = GetSiteObject(Self);

			if (site.FComponents == null)
				TList.Error(TList.MetaTList.Instance, 
					Elrevia.Delphi.System.Unit.LoadResString(
						typeof(Elrevia.Vcl.RTLConsts.Unit), 
						"Elrevia.Vcl.RTLConsts:SListIndexError"), 
					Index);

			return site.FComponents[Index] as Component;
		}

		/// <summary>
		/// A null list means there are no owned components, so the count is zero rather than an
		/// error.
		/// </summary>
		internal static int GetComponentCount(
			[In] Component Self)
		{
			TComponentSite site = GetSiteObject(Self);

			if (site.FComponents != null)
				return site.FComponents.Count;
			else
				return 0;
		}

		/// <summary>
		/// Gives this component's position in its owner's list, or -1 when it has no owner or the
		/// owner's list is null.
		/// </summary>
		internal static int GetComponentIndex([In] Component Self)
		{
			TComponentSite site;

			int Result = -1;
			if (get_Owner(Self) != null)
			{
				site = GetSiteObject(get_Owner(Self));
				if (site.FComponents != null) 
				  Result = site.FComponents.IndexOf(Self);
			}
			return Result;
		}

		internal static TComponentState GetComponentState(
			[In] Component Self) => GetSiteObject(Self).FComponentState;

		internal static TComponentStyle GetComponentStyle(
			[In] Component Self) => GetSiteObject(Self).FComponentStyle;

		internal static int GetDesignInfo(
			[In] Component Self) => GetSiteObject(Self).FDesignInfo;

		internal static TList GetFFreeNotifies(
			[In] Component Self) => GetSiteObject(Self).FFreeNotifies;

		internal static Component GetSelfOwner(
			[In] Component Self) => GetSiteObject(Self).FOwner;

		/// <summary>
		/// Appends AComponent to Self's list, creating the list lazily, and records Self as its
		/// owner. InsertComponent validates before calling this, so a rejected component leaves
		/// both sites untouched.
		/// </summary>
		internal static void Insert([In] 
			Component Self, [In] Component AComponent) 
		{
			TComponentSite site = GetSiteObject(Self);
			if (site.FComponents == null)
				site.FComponents = new TList();

			site.FComponents.Add(AComponent);

			TComponentSite component_site = GetSiteObject(AComponent);
			component_site.FOwner = Self;
		}

		/// <summary>
		/// Read Left property from stream.
		/// </summary>
		internal static void ReadLeft([In] Component Self, [In] TReader Reader) 
		{
			// FDesignInfo packs Left in the high 16 bits and Top in the low 16 bits, and this
			// keeps Top while replacing the high half. With FDesignInfo 0x000A0014 (Left 10, Top
			// 20) and a stream value of 30, the result is 0x001E0014.
			TComponentSite site = GetSiteObject(Self);
			site.FDesignInfo = 
				(site.FDesignInfo & 0xFFFF) | (Reader.ReadInteger() << 16);
		}

		/// <summary>
		/// Read Top property from stream.
		/// </summary>
		internal static void ReadTop([In] Component Self, [In] TReader Reader) 
		{
			TComponentSite site = GetSiteObject(Self);
			// Keeps the high half (Left) and stores only the low 16 bits of the read value, so an
			// oversized value cannot spill into Left. Reading 30 into 0x000A0014 gives 0x000A001E.
			site.FDesignInfo = 
				(site.FDesignInfo & unchecked((int) 0xFFFF0000) ) | 
				(Reader.ReadInteger() & 0xFFFF);
		}

		/// <summary>
		/// Unlinks AComponent from Self and clears its owner, with no rename validation and no
		/// notification; RemoveComponent adds those steps around this call.
		/// </summary>
		internal static void Remove([In] Component Self, [In] Component AComponent) 
		{
			TComponentSite AComponentSite = GetSiteObject(AComponent);
			AComponentSite.FOwner = null;
			TComponentSite ASelfSite = GetSiteObject(Self);
			ASelfSite.FComponents.Remove(AComponent);
			// An emptied list is freed and set to null, because the rest of the class treats a
			// null list as owning nothing. DestroyComponents also loops until the list becomes
			// null.
			if (ASelfSite.FComponents.Count == 0) 
			{
				ASelfSite.FComponents?.Free();
				ASelfSite.FComponents = null;
			}
		}

		/// <summary>
		/// Drops AComponent from Self's free-notification list in one direction only. The list is
		/// released and nulled once it is empty, which HandleDisposed's loop depends on.
		/// </summary>
		internal static void RemoveNotification([In] Component Self, [In] Component AComponent) 
		{
			TComponentSite ASelfSite = GetSiteObject(Self);
			if (ASelfSite.FFreeNotifies != null) 
			{
				ASelfSite.FFreeNotifies.Remove(AComponent);
				if (ASelfSite.FFreeNotifies.Count == 0) 
				{
					ASelfSite.FFreeNotifies?.Free();
					ASelfSite.FFreeNotifies = null;
				}
			}
		}

		internal static void SetComponentStyle(
			[In] Component Self, TComponentStyle Value) => 
		   GetSiteObject(Self).FComponentStyle = Value;

		internal static void SetComponentState(
			[In] Component Self, TComponentState Value) => 
		   GetSiteObject(Self).FComponentState = Value;

		/// <summary>
		/// Moves the component to the given position in its owner's list.
		/// </summary>
		internal static void SetComponentIndex(
			[In] Component Self, int Value)
		{
			TList list;
			int CurIndex, Count;
			GetSiteObject(Self);
			// A component without an owner has no list to reorder, so the call does nothing.
			if (get_Owner(Self) == null)
				return;
			list = GetSiteObject(get_Owner(Self)).FComponents;
			CurIndex = list.IndexOf(Self);
			if (CurIndex >= 0)
			{
				Count = list.Count;
				// Clamps the target into the list's range before moving. With three owned
				// components, a Value of 7 becomes 2 and -1 becomes 0.
				if (Value < 0)
					Value = 0;
				if (Value >= Count)
					Value = Count - 1;
				if (Value != CurIndex)
				{
					// Deleting first shifts the later entries down, and the insert then places the
					// component so that Value is its final index.
					list.Delete(CurIndex);
					list.Insert(Value, Self);
				}
			}
		}

		internal static void SetFFreeNotifies(
			[In] Component Self, TList Value) => 
		   GetSiteObject(Self).FFreeNotifies = Value;

		internal static void SetDesignInfo(
			[In] Component Self, int Value) => 
		   GetSiteObject(Self).FDesignInfo = Value;

		/// <summary>
		/// Looks up a field on the owner whose name matches this component's current name, and
		/// points it at the component, or clears it when Enable is false. Nothing happens when
		/// there is no owner or the owner has no such field.
		/// </summary>
		internal static void SetReference([In] Component Self, [In] bool Enable) 
		{ 
			if (get_Owner(Self) != null) 
			{ 
				FieldInfo info = TObjectHelper.FieldAddress(
					get_Owner(Self), get_Name(Self)) as FieldInfo;
				if (info != null)
					if (Enable)
						info.SetValue(get_Owner(Self), Self);
					else
						info.SetValue(get_Owner(Self), null);
			} 
		} 

		/// <summary>
		/// Write Left property to stream.
		/// </summary>
		internal static void WriteLeft([In] Component Self, [In] TWriter Writer) 
		{
			TComponentSite site = GetSiteObject(Self);
			// Shifts as unsigned so the high half comes out without sign extension: 0xFFFF0005
			// yields 65535, not -1.
			Writer.WriteInteger((int)((uint)site.FDesignInfo >> 16));
		}

		/// <summary>
		/// Write Top property to stream.
		/// </summary>
		internal static void WriteTop([In] Component Self, [In] TWriter Writer) 
		{
			TComponentSite site = GetSiteObject(Self);
			// Writes only the low 16 bits, which hold Top.
			Writer.WriteInteger(site.FDesignInfo & 0xFFFF);
		}

		#endregion ////////////////////////////////////////////////// class

		#region Properties expanded

		/// <summary>
		/// These accessor pairs give field-style access to the state and free-notification list,
		/// and all of them read and write through the site object.
		/// </summary>
		[SpecialName]
		internal static TComponentState get_FComponentState(
			[In] Component Self)
			 => GetComponentState(Self);

		[SpecialName]
		internal static void set_FComponentState(
			[In] Component Self, TComponentState Value)
			 => SetComponentState(Self, Value);

		[SpecialName]
		internal static TList get_FFreeNotifies(
			[In] Component Self)
			 => GetFFreeNotifies(Self);

		[SpecialName]
		internal static void set_FFreeNotifies(
			[In] Component Self, TList Value)
			 => SetFFreeNotifies(Self, Value);

		[SpecialName]
		public static TComponentStyle get_FComponentStyle(
			[In] Component Self)
			 => GetComponentStyle(Self);

		[SpecialName]
		public static void set_FComponentStyle(
			[In] Component Self, TComponentStyle Value)
			 => SetComponentStyle(Self, Value);

		#endregion //////////////////////////////////////////////

		#region Helper Methods

		/// <summary>
		/// Stores the name directly. It skips the identifier check, the rename validation and the
		/// owner field update that SetName performs.
		/// </summary>
		public static void ChangeName([In] 
			Component Self, [In, TComponentName] string NewName) => 
		   GetSiteObject(Self).FName = NewName;

		/// <summary>
		/// Left and Top are packed and stored in FDesignInfo. 
		/// They are defined as properties of the filer so that 
		/// they are read from and written to the stream.
		/// </summary>
		public static void DefineProperties(
			[In] Component Self, [In] TFiler Filer) 
		{
			// With no ancestor the comparison base is zero, so any nonzero Left or Top half is
			// written.
			int DesignInfoAncestor = 0;
			int DesignInfo = GetSiteObject(Self).FDesignInfo; 
			Component Ancestor = Filer.Ancestor as Component; 
			if (Ancestor != null)
				DesignInfoAncestor = GetSiteObject(Ancestor).FDesignInfo;  

			// Each half is streamed only when it differs from the ancestor's. For example,
			// DesignInfo 0x000A0014 against an ancestor's 0x000A0000 writes Top (20 against 0) but
			// not Left (10 against 10).
			Filer.DefineProperty("Left", 
				new TReaderProc(((TComponentHelper)Elrevia.Delphi.System.Unit.GetClassHelper(
					Self, typeof(TComponentHelper))).ReadLeft), 
				new TWriterProc(((TComponentHelper)Elrevia.Delphi.System.Unit.GetClassHelper(
					Self, typeof(TComponentHelper))).WriteLeft), 
				(int)((uint)DesignInfo >> 16) != (int)((uint)DesignInfoAncestor >> 16) );  
			Filer.DefineProperty("Top", 
				new TReaderProc(((TComponentHelper)Elrevia.Delphi.System.Unit.GetClassHelper(
					Self, typeof(TComponentHelper))).ReadTop), 
				new TWriterProc(((TComponentHelper)Elrevia.Delphi.System.Unit.GetClassHelper(
					Self, typeof(TComponentHelper))).WriteTop), 
				(DesignInfo & 0xFFFF) != (DesignInfoAncestor & 0xFFFF) );
		}

		public static void GetChildren([In] 
			Component Self, [In] TGetChildProc Proc, [In] Component Root) 
		{
		}

		/// <summary>
		/// By default a component gives no separate owner for its children and acts as their parent
		/// itself.
		/// </summary>
		public static Component GetChildOwner([In] Component Self) => null;

		public static Component GetChildParent([In] Component Self) => Self;

		/// <summary>
		/// Returns name of the component. Component names may contain uppercase 
		/// and lowercase chars and are case insensitive.
		/// </summary>
		[return: TComponentName]
		public static string GetName([In] Component Self) => GetSiteObject(Self).FName;

		public static MarshalByRefObject GetOwner([In] Component Self) => 
			get_Owner(Self);

		/// <summary>
		/// Attaches a new TComponentSite the first time a component is accessed, so every caller
		/// receives a site object to read or write.
		/// </summary>
		public static TComponentSite GetSiteObject([In] Component Self)
		{
			if (Self.Site == null)
				Self.Site = new TComponentSite(Self, null);
			if (Self.Site as TComponentSite != null)
				return Self.Site as TComponentSite;
			else
				return new TComponentSite(Self, null);
		}

		/// <summary>
		/// Return User Defined Parameter Value.
		/// </summary>
		[return: Variant]
		public static object GetTag([In] Component Self) => GetSiteObject(Self).FTag;

		/// <summary>
		/// Handles the Disposed event and frees all sub components 
		/// from this object.
		/// </summary>
		public static void HandleDisposed([In] 
			Component Self, [In] object Sender, [In] EventArgs Args)
		{
			// Marks the whole owned subtree csDestroying before any notification goes out, so
			// notified components can see the flag.
			Destroying(Self);
			// Each pass notifies the most recently added linked component with opRemove. The
			// default Notification then calls RemoveFreeNotification, which removes the link from
			// both lists and nulls this list once it is empty, and that is how the loop advances
			// and ends.
			if (get_FFreeNotifies(Self) != null)
			  while(get_FFreeNotifies(Self) != null && 
				get_FFreeNotifies(Self).Count > 0)
				(Elrevia.Delphi.System.Unit.GetClassHelper(
					get_FFreeNotifies(Self)[get_FFreeNotifies(Self).Count - 1] as 
					Component, typeof(TComponentHelper)) as IVclComponent).Notification(
						Self, TOperation.opRemove);
			// After the notifications, owned components are freed. This component then leaves its
			// owner's list through RemoveComponent, so the owner is notified and its field is
			// cleared.
			DestroyComponents(Self);
			if (get_Owner(Self) != null)
				RemoveComponent(get_Owner(Self), Self);
		}

		/// <summary>
		/// Call to notify that streaming has finished and that the 
		/// application has freshly loaded the component.
		/// </summary>
		public static void Loaded([In] Component Self) => set_FComponentState(Self, 
			get_FComponentState(Self) & ~TComponentState.csLoading);

		/// <summary>
		/// Handle component notification events.
		/// </summary>
		public static void Notification([In] 
			Component Self, [In] Component AComponent, TOperation Operation) 
		{
			// A removal first drops any two-way free-notification link to AComponent, and then the
			// broadcast follows.
			if (Operation == TOperation.opRemove && AComponent != null) 
				RemoveFreeNotification(Self, AComponent);

			TComponentSite site = GetSiteObject(Self);

			if (site.FComponents != null) 
			{ 
				// Broadcasts to owned components from the last to the first. A callback may remove
				// components, so after each step the index is pulled back within the current
				// count. With five components, the index becomes 3 after notifying index 4; if
				// that callback removed two components, the count is 3 and the index is clamped to
				// 2.
				int AIndex = site.FComponents.Count - 1; 
				if (AIndex >= 0) 
				{ 
					do 
					{ 
						(Elrevia.Delphi.System.Unit.GetClassHelper(
							site.FComponents[AIndex] as Component, 
							typeof(TComponentHelper)) as IVclComponent).Notification(
								AComponent, Operation); 
						AIndex--; 
						if (AIndex >= site.FComponents.Count) 
							AIndex = site.FComponents.Count - 1; 
					} 
					while(AIndex >= 0); 
				} 
			} 
		}

		public static void PaletteCreated([In] Component Self)
		{
		}

		/// <summary>
		/// Reads persistent data from a stream.
		/// </summary>
		public static void ReadState([In] 
			Component Self, [In] TReader Reader) =>
		   Reader.ReadData(Self);

		/// <summary>
		/// Set an owned component to an inherited state.
		/// </summary>
		public static void SetAncestor([In] Component Self, [In] bool Value)
		{
			// Sets or clears csAncestor on this component and then, depth first, on every
			// component in its owned subtree.
			if (Value) 
				set_FComponentState(Self, 
					get_FComponentState(Self) | TComponentState.csAncestor); 
			else
				set_FComponentState(Self, 
					get_FComponentState(Self) & ~TComponentState.csAncestor); 
			int I = 0;
			// The last index is read once, before the loop starts.
			int Last = get_ComponentCount(Self) - 1;
			while(I <= Last) 
			{
				SetAncestor(get_Components(Self, I), Value); 
				I++; 
			};
		}

		/// <summary>
		/// Set Flag that the component is being edited by the IDE.
		/// </summary>
		public static void SetDesigning([In] Component Self,
			[In] bool Value, 
				[DefaultParameterValue(true)] bool SetChildren)
		{
			// Sets or clears csDesigning. The recursion into owned components happens only when
			// SetChildren is true, and every nested level passes true.
			if (Value) 
				set_FComponentState(Self, 
					get_FComponentState(Self) | TComponentState.csDesigning); 
			else
				set_FComponentState(Self, 
					get_FComponentState(Self) & ~TComponentState.csDesigning);

			if (SetChildren) 
			{ 
				int I = 0;
				int Last = get_ComponentCount(Self) - 1;
				while(I <= Last) 
				{
					SetDesigning(get_Components(Self, I), Value, true); 
					I++; 
				};
			}
		}

		/// <summary>
		/// Sets an owned component to the embedded state. 
		/// </summary>
		public static void SetInline([In] Component Self, [In] bool Value)
		{
			if (Value) 
				set_FComponentState(Self, 
					get_FComponentState(Self) | TComponentState.csInline); 
			else
				set_FComponentState(Self, 
					get_FComponentState(Self) & ~TComponentState.csInline); 
		}

		/// <summary>
		/// Sets or clears the design instance state.
		/// </summary>
		public static void SetDesignInstance([In] 
			Component Self, [In] bool Value)
		{
			if (Value) 
				set_FComponentState(Self, 
					get_FComponentState(Self) | TComponentState.csDesignInstance);
			else
				set_FComponentState(Self, 
					get_FComponentState(Self) & ~TComponentState.csDesignInstance);
		}

		/// <summary>
		/// Set the Name property to the given value.
		/// </summary>
		public static void SetName([In] 
			Component Self, [In, TComponentName] string NewName) 
		{
			// Nothing happens when the name is unchanged under WStrCmp.
			if (Elrevia.Delphi.System.Unit.WStrCmp(get_Name(Self), NewName) != 0) 
			{ 
				// The empty string is accepted as a name. Any other name must pass IsValidIdent,
				// or EComponentError with SInvalidName is raised before anything changes.
				if (Elrevia.Delphi.System.Unit.WStrCmp(NewName, "") != 0 && 
					!Elrevia.Vcl.SysUtils.Unit.IsValidIdent(NewName, false)) 
				throw EComponentError.CreateFmt( 
					EComponentError.ClassOf.Instance, 
					Elrevia.Delphi.System.Unit.LoadResString(
						typeof(Elrevia.Vcl.RTLConsts.Unit), 
						"Elrevia.Vcl.RTLConsts:SInvalidName"), 
					new object[] { NewName });
				// An owned component asks its owner to validate the name. An unowned one validates
				// against itself with a null component, which skips the duplicate check.
				if (get_Owner(Self) != null)
					(Elrevia.Delphi.System.Unit.GetClassHelper(
						get_Owner(Self), typeof(TComponentHelper)) as IVclComponent).ValidateRename(
						Self, get_Name(Self), NewName); 
				else
					(Elrevia.Delphi.System.Unit.GetClassHelper(
						Self, typeof(TComponentHelper)) as IVclComponent).ValidateRename(
						null, get_Name(Self), NewName); 
				// The owner's field for the old name is cleared before the rename, and the field
				// for the new name is set afterward. Reversing this order would leave the old
				// field pointing at the component.
				SetReference(Self, false); 
				ChangeName(Self, NewName); 
				SetReference(Self, true); 
			}
		}

		/// <summary>
		/// Position a component within its owner's component sub collection.
		/// </summary>
		public static void SetChildOrder(
			[In] Component Self,
			[In] Component Child, [In] int Order)
		{
		}

		/// <summary>
		/// Sets user defined value.
		/// </summary>
		public static void SetTag([In] 
			Component Self, [In, Variant] object Value) => 
		   GetSiteObject(Self).FTag = Value;

		/// <summary>
		/// Marks the component as being updated.
		/// </summary>
		public static void Updating([In] Component Self) => set_FComponentState(Self,
			get_FComponentState(Self) | TComponentState.csUpdating);

		/// <summary>
		/// Clears the updating mark of the component.
		/// </summary>
		public static void Updated([In] Component Self) => set_FComponentState(Self,
			get_FComponentState(Self) & ~TComponentState.csUpdating);

		public static void UpdateRegistry([In] 
			TMetaClass Self,
			[In] bool Register, 
			[In] string ClassID, [In] string ProgID) 
		{
		}

		/// <summary>
		/// Validates a component name. If a rename just occured the container 
		/// also receives a call to validate rename.
		/// Notifications flow DOWN the owning tree and validations UP the tree.
		/// </summary>
		public static void ValidateRename([In] Component Self, [In] 
			Component AComponent, [In] string CurName, [In] string NewName) 
		{
			// The duplicate check applies only when AComponent is owned by Self and the new name
			// differs from the old one by more than letter case. This lets a component change only
			// the case of its own name, because FindComponent compares names ignoring case.
			if (AComponent != null && 
				!Elrevia.Vcl.SysUtils.Unit.SameText(CurName, NewName) && 
				object.Equals(get_Owner(AComponent), Self) && 
				FindComponent(Self, NewName) != null) 
			{
				throw EComponentError.CreateFmt( 
					EComponentError.ClassOf.Instance, 
					Elrevia.Delphi.System.Unit.LoadResString(
						typeof(Elrevia.Vcl.RTLConsts.Unit), 
						"Elrevia.Vcl.RTLConsts:SDuplicateName"), 
					new object[] { NewName });
			}

			// In design state the request also passes to the owner, and it continues upward while
			// each owner is designing, so those owners can reject the name too.
			if ((get_ComponentState(Self) & 
				TComponentState.csDesigning) != 0 &&
				get_Owner(Self) != null) 
				(Elrevia.Delphi.System.Unit.GetClassHelper(
					get_Owner(Self), typeof(TComponentHelper)) as IVclComponent).ValidateRename(
					AComponent, CurName, NewName);
		}

		/// <summary>
		/// Ask container to validate acceptance of the given component into 
		/// its list of owned members.
		/// </summary>
		public static void ValidateContainer(
			[In] Component Self, [In] Component AComponent) => 
		   (Elrevia.Delphi.System.Unit.GetClassHelper(
			   AComponent, typeof(TComponentHelper)) as IVclComponent).ValidateInsert(Self);

		/// <summary>
		/// Called to notify the container that a component is being inserted. 
		/// Can be implemented to raise an exception if a component is 
		/// received that cannot be owned. 
		/// </summary>
		public static void ValidateInsert(
			[In] Component Self, [In] Component AComponent)
		{
		}

		/// <summary>
		/// Write persistent data to a stream.
		/// </summary>
		public static void WriteState([In] 
			Component Self, [In] TWriter Writer) =>
		   Writer.WriteData(Self);

		#endregion ///////////////////////////////////////////////////////////

		#region Expanded VCL Methods

		// Contructor Create(AOwner: TComponent) 
		public static Component Create([In] 
			Component Self, [In] Component AOwner) 
		{
			// csInheritable replaces any style bits that were set before.
			set_FComponentStyle(Self, TComponentStyle.csInheritable); 

			// Insertion runs container and name validation, so a rejected or duplicate component
			// raises here, before the Disposed hook is attached.
			if (AOwner != null) 
				InsertComponent(AOwner, Self); 

			// Disposing the component later runs HandleDisposed through the helper instance.
			Self.Disposed += ((TComponentHelper)Elrevia.Delphi.System.Unit.GetClassHelper(
				Self, typeof(TComponentHelper))).HandleDisposed; 

			return Self;
		}

		/// <summary>
		/// Frees all components owned by this component.
		/// </summary>
		public static void DestroyComponents([In] Component Self)
		{ 
			Component LComp; 
			TComponentSite site = GetSiteObject(Self);

			// Takes the last owned component on each pass, until Remove or RemoveComponent empties
			// the list and sets it to null.
			while(site.FComponents != null) 
			{ 
				LComp = site.FComponents.Last() as Component; 
				// The full RemoveComponent path (rename validation, opRemove broadcast, owner
				// field cleared) is used when the child has free-notification links, or when Self
				// is both designing and inline. Otherwise the child is only unlinked.
				if ((get_FComponentState(LComp) & TComponentState.csFreeNotification) != 0 ||
					(site.FComponentState & (TComponentState.csDesigning | TComponentState.csInline)) == 
					(TComponentState.csDesigning | TComponentState.csInline))
				{ 
					RemoveComponent(Self, LComp); 
				} 
				else 
				{ 
					Remove(Self, LComp); 
				} 
				// The child is freed only after it has been unlinked from this component.
				TObjectHelper.Free(LComp); 
			}
		}

		public static void Destroying([In] Component Self)
		{
			// The csDestroying flag makes repeated calls return at once, so each subtree is marked
			// only once.
			if ((get_FComponentState(Self) & 
				TComponentState.csDestroying) == 0) 
			{
				set_FComponentState(Self, get_FComponentState(Self) | 
					TComponentState.csDestroying); 
				TComponentSite site = GetSiteObject(Self);

				if (site.FComponents != null) 
				{ 
					int I = 0; 
					int Count = site.FComponents.Count - 1; 
					// Recursion marks every descendant as well.
					for(int J = I; J <= Count; J++)
					{ 
						Destroying(site.FComponents[J] as Component); 
					} 
				}
			}
		}

		public static bool ExecuteAction([In] Component Self, [In] TBasicAction Action)
		{
			bool Result;
			// The action runs only when HandlesTarget accepts this component, and the result tells
			// the caller whether it ran.
			Result = Action.HandlesTarget(Self); 
			if (Result)
				Action.ExecuteTarget(Self); 
			return Result;
		}

		public static Component FindComponent([In] 
			Component Self, [In] string AName)
		{
			Component LResult;
			// An empty name never matches. Otherwise the search returns the first direct child
			// whose name matches ignoring case, or null; grandchildren are not searched.
			if (Elrevia.Delphi.System.Unit.WStrCmp(AName, "") != 0) 
			{ 
				int Count, I;
				TComponentSite LSite = GetSiteObject(Self);
				if (LSite.FComponents != null) 
				{ 
					I = 0; 
					Count = LSite.FComponents.Count - 1; 
					for(int J1 = I; J1 <= Count; J1++)
					{ 
					   LResult = LSite.FComponents[J1] as Component; 
					   if (Elrevia.Vcl.SysUtils.Unit.SameText(get_Name(LResult), AName)) 
						   return LResult; 
					}
				}
			}  
			return null;
		}

		public static void FreeNotification([In] 
			Component Self, [In] Component AComponent) 
		{
			// A link is made only when Self has no owner, or when the two components have
			// different owners. Components that share an owner already hear of each other's
			// removal through the owner's Notification broadcast.
			if (get_Owner(Self) == null || 
				!object.Equals(get_Owner(AComponent), get_Owner(Self))) 
			{
				// Reports an assertion failure when either component is already being destroyed.
				if (((get_ComponentState(Self) | 
					get_ComponentState(AComponent)) & 
					TComponentState.csDestroying) != 0) 
					Elrevia.Delphi.System.Unit.AssertFailure("Assertion failure",
						"C:\\Builds\\TP\\clr\\rtl\\Elrevia.Vcl.Classes.pas",
						11861);
				if (get_FFreeNotifies(Self) == null) 
					set_FFreeNotifies(Self, new TList()); 
				// The IndexOf check ends the mutual recursion. A.FreeNotification(B) adds B to A's
				// list and calls B.FreeNotification(A), which adds A and calls back, and that
				// third call finds B already listed.
				if (get_FFreeNotifies(Self).IndexOf(AComponent ) < 0 ) 
				{ 
					get_FFreeNotifies(Self).Add(AComponent);
					FreeNotification(AComponent, Self); 
				} 
			}
			// csFreeNotification is set even when no link is made, and DestroyComponents uses this
			// flag to choose the full removal path.
			set_FComponentState(Self, 
				get_FComponentState(Self) | TComponentState.csFreeNotification);
		}

		public static void RemoveFreeNotification(
			[In] Component Self, [In] Component AComponent)
		{
			// Clears the link in both directions, so neither component keeps a reference to the
			// other in its list.
			RemoveNotification(Self, AComponent); 
			RemoveNotification(AComponent, Self);
		}
		#endregion ////////////////////////////////////////////////// Expanded

		#region VCL Methods 

		public static Component GetParentComponent([In] Component Self) => null;

		public static string GetNamePath([In] Component Self) => Self.Site.Name;

		public static bool HasParent([In] Component Self) => false;

		/// <summary>
		/// Validation runs before any change. The owner's ValidateInsert is reached through the
		/// child's ValidateContainer, and ValidateRename with an empty current name catches a
		/// duplicate name among the owner's components.
		/// </summary>
		public static void InsertComponent([In] 
			Component Self, [In] Component AComponent)
		{
			(Elrevia.Delphi.System.Unit.GetClassHelper(
				AComponent, typeof(TComponentHelper)) as IVclComponent).ValidateContainer(Self);
			(Elrevia.Delphi.System.Unit.GetClassHelper(
				Self, typeof(TComponentHelper)) as IVclComponent).ValidateRename(
				AComponent, "", get_Name(AComponent));
			// After linking, the owner's field named after the child points at it. Design state is
			// then copied down the child's subtree, and opInsert is broadcast to the owner's
			// components, including the new one.
			Insert(Self, AComponent); 
			SetReference(AComponent, true);

			if ((get_ComponentState(Self) & TComponentState.csDesigning) != 0)
				SetDesigning(AComponent, true, true);

			(Elrevia.Delphi.System.Unit.GetClassHelper(
				Self, typeof(TComponentHelper)) as IVclComponent).Notification( 
				AComponent, TOperation.opInsert ); 
		}

		/// <summary>
		/// Mirrors InsertComponent in reverse: validation with an empty new name comes first, then
		/// the opRemove broadcast while the child is still listed so it is notified too, and
		/// finally the owner's field is cleared and the child is unlinked.
		/// </summary>
		public static void RemoveComponent([In] Component Self, [In] Component AComponent)
		{
			(Elrevia.Delphi.System.Unit.GetClassHelper(
				Self, typeof(TComponentHelper)) as IVclComponent).ValidateRename( 
				AComponent, get_Name(AComponent), "" ); 
			(Elrevia.Delphi.System.Unit.GetClassHelper(
				Self, typeof(TComponentHelper)) as IVclComponent).Notification( 
				AComponent, TOperation.opRemove ); 
			SetReference(AComponent, false ); 
			Remove(Self, AComponent );
		}

		public static void SetParentComponent(
			[In] Component Self, [In] Component Value) 
		{
		}

		public static void SetSubComponent([In] 
			Component Self, [In] bool IsSubComponent)
		{
			// Toggles only csSubComponent and keeps the other style bits.
			if (IsSubComponent) 
				set_FComponentStyle(Self, get_FComponentStyle(Self) | 
					TComponentStyle.csSubComponent); 
			else
				set_FComponentStyle(Self, get_FComponentStyle(Self) & 
					~TComponentStyle.csSubComponent);
		}

		public static bool UpdateAction([In] Component Self, [In] TBasicAction Action)
		{
			bool Result;
			// Uses the same HandlesTarget gate as ExecuteAction, but calls UpdateTarget instead.
			Result = Action.HandlesTarget(Self); 
			if (Result)
				Action.UpdateTarget(Self); 
			return Result;
		}

		public static bool IsImplementorOf(
			[In] Component Self, [In] object I) => object.Equals(I, Self);

		public static bool ReferenceInterface([In] 
			Component Self, 
			[In] object I, TOperation Operation)
		{
			bool Result = I is Component; 
			if (Result) 
				if (Operation == TOperation.opInsert) 
					FreeNotification(I as Component, Self); 
				else
					RemoveFreeNotification(I as Component, Self);
			return Result;
		}
		#endregion

		#region Private Access
		public static void ChangeComponentName([In] 
			Component Instance, [In] string NewName) => 
		   ChangeName(Instance, NewName);

		/// <summary>
		/// Goes through the helper so that an instance implementing IComponentVirtuals can supply
		/// its own SetParentComponent.
		/// </summary>
		public static void SetComponentParent([In] 
			Component Instance, [In] Component Parent) => 
		   (Elrevia.Delphi.System.Unit.GetClassHelper(
			   Instance, typeof(TComponentHelper)) as IVclComponent).SetParentComponent( Parent );
		#endregion

		#region Property Accessors

		[SpecialName]
		public static Component get_Components(
			[In] Component Self, int Index)
			 => GetComponents(Self, Index);

		[SpecialName]
		public static int get_ComponentCount(
			[In] Component Self)
			 => GetComponentCount(Self);

		[SpecialName]
		public static int get_ComponentIndex(
			[In] Component Self)
			 => GetComponentIndex(Self);

		[SpecialName]
		public static void set_ComponentIndex(
			[In] Component Self, int Value)
			 => SetComponentIndex(Self, Value);

		[SpecialName]
		public static TComponentState get_ComponentState(
			[In] Component Self)
			 => GetComponentState(Self);

		[SpecialName]
		public static TComponentStyle get_ComponentStyle(
			[In] Component Self)
			 => GetComponentStyle(Self);

		[SpecialName]
		public static int get_DesignInfo(
			[In] Component Self)
			 => GetDesignInfo(Self);

		[SpecialName]
		public static void set_DesignInfo(
			[In] Component Self, int Value)
			 => SetDesignInfo(Self, Value);

		/// <summary>
		/// The owner comes from the site's FOwner, which Insert sets and Remove clears.
		/// </summary>
		[SpecialName]
		public static Component get_Owner(
			[In] Component Self)
			 => GetSelfOwner(Self);

		[SpecialName]
		[return: TComponentName]
		public static string get_Name(
			[In] Component Self)
			 => GetName(Self);

		[SpecialName]
		public static void set_Name(
			[In] Component Self, [In, TComponentName] string NewName)
			 => SetName(Self, NewName);

		/// <summary>
		/// Name is never written as an ordinary stored property.
		/// </summary>
		public static bool stored_Name([In] Component Self) => false;

		[SpecialName]
		[return: Variant]
		public static object get_Tag(
			[In] Component Self)
			 => GetTag(Self);

		[SpecialName]
		public static void set_Tag(
			[In] Component Self, [Variant] object Value)
			 => SetTag(Self, Value);

		#endregion

		#region Factory members

		public static Component CreateComponent([In] TMetaClass Self, [In] Component AOwner) {

			// The plain Component class is built directly and run through Create. Any other class
			// is created through a constructor that takes the owner as its only argument, so such
			// a class needs that constructor.
			if (object.Equals(Self, Elrevia.Delphi.System.Unit.TypeHandleToClass(
				typeof(Component).TypeHandle))) 
				return Create(new Component(), AOwner);
			else
				// Get type of object and call its constructor with 
				// the given arguments...
				return Activator.CreateInstance(
					Self.InstanceType(), 
					new object[] { AOwner}) as Component; 
		} 

		#endregion

		#region Interface Members

		/// <summary>
		/// The Name setter goes through IComponentVirtuals.SetName, so an instance's own SetName
		/// takes precedence.
		/// </summary>
		void IVclComponent.set_Name([In, TComponentName] string NewName) => 
			((IComponentVirtuals)this).SetName(NewName);

		/// <summary>
		/// The internal instance members bind the static methods to FInstance, so they can serve as
		/// delegates or instance calls, as DefineProperties and Create use them.
		/// </summary>
		internal bool ReferenceInterface([In] object I, TOperation Operation) => 
			ReferenceInterface(FInstance as Component, I, Operation);

		internal bool IsImplementorOf([In] object I) => 
			IsImplementorOf(FInstance as Component, I);

		/// <summary>
		/// Each explicit IComponentVirtuals member defers to FInstance when it implements
		/// IComponentVirtuals itself, and otherwise runs the static default on FInstance as a
		/// Component.
		/// </summary>
		bool IComponentVirtuals.UpdateAction(TBasicAction Action) => FInstance is IComponentVirtuals ? ((IComponentVirtuals)FInstance).UpdateAction(Action) : 
			UpdateAction(FInstance as Component, Action);

		internal void SetSubComponent(bool IsSubComponent) => 
			SetSubComponent(FInstance as Component, IsSubComponent);

		void IComponentVirtuals.SetParentComponent(Component Value) { if (FInstance is IComponentVirtuals) ((IComponentVirtuals)FInstance).SetParentComponent(Value); else 
			SetParentComponent(FInstance as Component, Value); }

		internal void RemoveComponent(Component AComponent) => 
			RemoveComponent(FInstance as Component, AComponent);

		internal void InsertComponent(Component AComponent) => 
			InsertComponent(FInstance as Component, AComponent);

		bool IComponentVirtuals.HasParent() => FInstance is IComponentVirtuals ? ((IComponentVirtuals)FInstance).HasParent() : 
			HasParent(FInstance as Component);

		/// <summary>
		/// Name path lookup is routed through IPersistentHelper instead of the static GetNamePath.
		/// </summary>
		string IVclPersistent.GetNamePath() => 
			((IPersistentHelper)this).GetNamePath();

		Component IComponentVirtuals.GetParentComponent() => FInstance is IComponentVirtuals ? ((IComponentVirtuals)FInstance).GetParentComponent() : 
			GetParentComponent(FInstance as Component);

		internal void RemoveFreeNotification(Component AComponent) => 
			RemoveFreeNotification(FInstance as Component, AComponent);

		internal void FreeNotification(Component AComponent) => 
			FreeNotification(FInstance as Component, AComponent);

		internal Component FindComponent([In] string AName) => 
			FindComponent(FInstance as Component, AName);

		bool IComponentVirtuals.ExecuteAction(TBasicAction Action) => FInstance is IComponentVirtuals ? ((IComponentVirtuals)FInstance).ExecuteAction(Action) : 
			ExecuteAction(FInstance as Component, Action);

		internal void Destroying() => 
			Destroying(FInstance as Component);

		internal void DestroyComponents() => 
			DestroyComponents(FInstance as Component);

		void IComponentVirtuals.WriteState(TWriter Writer) { if (FInstance is IComponentVirtuals) ((IComponentVirtuals)FInstance).WriteState(Writer); else 
			WriteState(FInstance as Component, Writer); }

		void IComponentVirtuals.ValidateInsert(Component AComponent) { if (FInstance is IComponentVirtuals) ((IComponentVirtuals)FInstance).ValidateInsert(AComponent); else 
			ValidateInsert(FInstance as Component, AComponent); }

		void IComponentVirtuals.ValidateContainer(Component AComponent) { if (FInstance is IComponentVirtuals) ((IComponentVirtuals)FInstance).ValidateContainer(AComponent); else 
			ValidateContainer(FInstance as Component, AComponent); }

		void IComponentVirtuals.ValidateRename(Component AComponent, 
			[In] string CurName, [In] string NewName) { if (FInstance is IComponentVirtuals) ((IComponentVirtuals)FInstance).ValidateRename(AComponent, CurName, NewName); else 
			ValidateRename(FInstance as Component, AComponent, CurName, NewName); }

		void IComponentVirtuals.Updated() { if (FInstance is IComponentVirtuals) ((IComponentVirtuals)FInstance).Updated(); else 
			Updated(FInstance as Component); }

		void IComponentVirtuals.Updating() { if (FInstance is IComponentVirtuals) ((IComponentVirtuals)FInstance).Updating(); else 
			Updating(FInstance as Component); }

		internal void SetTag([Variant] object Value) => 
			SetTag(FInstance as Component, Value);

		void IComponentVirtuals.SetChildOrder(Component Child, int Order) { if (FInstance is IComponentVirtuals) ((IComponentVirtuals)FInstance).SetChildOrder(Child, Order); else 
			SetChildOrder(FInstance as Component, Child, Order); }

		void IComponentVirtuals.SetName([In, TComponentName] string NewName) { if (FInstance is IComponentVirtuals) ((IComponentVirtuals)FInstance).SetName(NewName); else 
			SetName(FInstance as Component, NewName); }

		internal void SetDesignInstance(bool Value) => 
			SetDesignInstance(FInstance as Component, Value);

		internal void SetInline(bool Value) => 
			SetInline(FInstance as Component, Value);

		internal void SetDesigning(bool Value, 
			[DefaultParameterValue(true)] bool SetChildren) => 
			SetDesigning(FInstance as Component, Value, SetChildren);

		internal void SetAncestor(bool Value) => 
			SetAncestor(FInstance as Component, Value);

		void IComponentVirtuals.ReadState(TReader Reader) { if (FInstance is IComponentVirtuals) ((IComponentVirtuals)FInstance).ReadState(Reader); else 
			ReadState(FInstance as Component, Reader); }

		void IComponentVirtuals.PaletteCreated() { if (FInstance is IComponentVirtuals) ((IComponentVirtuals)FInstance).PaletteCreated(); else 
			PaletteCreated(FInstance as Component); }

		void IComponentVirtuals.Notification(Component AComponent, TOperation Operation) { if (FInstance is IComponentVirtuals) ((IComponentVirtuals)FInstance).Notification(AComponent, Operation); else 
			Notification(FInstance as Component, AComponent, Operation); }

		void IComponentVirtuals.Loaded() { if (FInstance is IComponentVirtuals) ((IComponentVirtuals)FInstance).Loaded(); else 
			Loaded(FInstance as Component); }

		/// <summary>
		/// Matches the Disposed event's signature, and Create subscribes it.
		/// </summary>
		internal void HandleDisposed(object Sender, EventArgs Args) => 
			HandleDisposed(FInstance as Component, Sender, Args);

		[return: Variant]
		internal object GetTag() => 
			GetTag(FInstance as Component);

		internal TComponentSite GetSiteObject() => 
			GetSiteObject(FInstance as Component);

		/// <summary>
		/// The owner is routed through IPersistentVirtuals instead of calling the static GetOwner
		/// directly.
		/// </summary>
		MarshalByRefObject IVclPersistent.GetOwner() => 
			((IPersistentVirtuals)this).GetOwner();

		[return: TComponentName]
		internal string GetName() => 
			GetName(FInstance as Component);

		Component IComponentVirtuals.GetChildParent() => FInstance is IComponentVirtuals ? ((IComponentVirtuals)FInstance).GetChildParent() : 
			GetChildParent(FInstance as Component);

		Component IComponentVirtuals.GetChildOwner() => FInstance is IComponentVirtuals ? ((IComponentVirtuals)FInstance).GetChildOwner() : 
			GetChildOwner(FInstance as Component);

		void IComponentVirtuals.GetChildren(TGetChildProc Proc, Component Root) { if (FInstance is IComponentVirtuals) ((IComponentVirtuals)FInstance).GetChildren(Proc, Root); else 
			GetChildren(FInstance as Component, Proc, Root); }

		/// <summary>
		/// Filing is routed through IPersistentVirtuals so that the overridable DefineProperties
		/// runs.
		/// </summary>
		void IVclPersistent.DefineProperties(TFiler Filer) => 
			((IPersistentVirtuals)this).DefineProperties(Filer);

		internal void ChangeName([In, TComponentName] string NewName) => 
			ChangeName(FInstance as Component, NewName);

		/// <summary>
		/// WriteTop and WriteLeft serve as the TWriterProc delegates that DefineProperties
		/// registers for Top and Left.
		/// </summary>
		internal void WriteTop(TWriter Writer) => 
			WriteTop(FInstance as Component, Writer);

		internal void WriteLeft(TWriter Writer) => 
			WriteLeft(FInstance as Component, Writer);

		internal void SetReference(bool Enable) => 
			SetReference(FInstance as Component, Enable);

		internal void SetDesignInfo(int Value) => 
			SetDesignInfo(FInstance as Component, Value);

		internal void SetFFreeNotifies(TList Value) => 
			SetFFreeNotifies(FInstance as Component, Value);

		/// <summary>
		/// Repositioning follows the clamping rules of the static SetComponentIndex.
		/// </summary>
		internal void SetComponentIndex(int Value) => 
			SetComponentIndex(FInstance as Component, Value);

		internal void SetComponentState(TComponentState Value) => 
			SetComponentState(FInstance as Component, Value);

		internal void SetComponentStyle(TComponentStyle Value) => 
			SetComponentStyle(FInstance as Component, Value);

		internal void RemoveNotification(Component AComponent) => 
			RemoveNotification(FInstance as Component, AComponent);

		internal void Remove(Component AComponent) => 
			Remove(FInstance as Component, AComponent);

		/// <summary>
		/// ReadTop and ReadLeft serve as the TReaderProc delegates that DefineProperties registers.
		/// </summary>
		internal void ReadTop(TReader Reader) => 
			ReadTop(FInstance as Component, Reader);

		internal void ReadLeft(TReader Reader) => 
			ReadLeft(FInstance as Component, Reader);

		/// <summary>
		/// Performs the raw link with no validation; InsertComponent is the validated path.
		/// </summary>
		internal void Insert(Component AComponent) => 
			Insert(FInstance as Component, AComponent);

		internal Component GetSelfOwner() => 
			GetSelfOwner(FInstance as Component);

		internal TList GetFFreeNotifies() => 
			GetFFreeNotifies(FInstance as Component);

		internal int GetDesignInfo() => 
			GetDesignInfo(FInstance as Component);

		internal TComponentStyle GetComponentStyle() => 
			GetComponentStyle(FInstance as Component);

		internal TComponentState GetComponentState() => 
			GetComponentState(FInstance as Component);

		internal int GetComponentIndex() => 
			GetComponentIndex(FInstance as Component);

		internal int GetComponentCount() => 
			GetComponentCount(FInstance as Component);

		internal Component GetComponents(int Index) => 
			GetComponents(FInstance as Component, Index);

		#endregion
	}
}
