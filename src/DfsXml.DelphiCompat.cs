/*
 * Supplies compatibility types for the Elrevia.Vcl namespaces on top of the runtime's own classes.
 * It holds handle marker classes that report an underlying integer type, and reflection helpers
 * that build exceptions by message and keep a help context in HelpLink. EOSError and its metaclass
 * forward to those helpers. TList wraps an ArrayList, calls a Notify hook on adds and removals,
 * and supports set-style Assign operations. TRegGroups keeps a TList of TRegGroup objects, routes
 * class registration and lookup to the group FindGroup picks, and offers Lock/Unlock around a
 * Monitor on the registry instance.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Windows
{
	/// <summary>
	/// Marker type whose GetImplType reports uint as its underlying representation.
	/// </summary>
	public class HWND: TUniqueTypeModifier
	{
		public static Type GetImplType()
		{
			return typeof(uint);
		}
	}
	/// <summary>
	/// Marker type whose GetImplType reports int, unlike the other three handle markers, which
	/// report uint.
	/// </summary>
	public class HINST: TUniqueTypeModifier
	{
		public static Type GetImplType()
		{
			return typeof(int);
		}
	}
	public class HICON: TUniqueTypeModifier
	{
		public static Type GetImplType()
		{
			return typeof(uint);
		}
	}
	public class HBRUSH: TUniqueTypeModifier
	{
		public static Type GetImplType()
		{
			return typeof(uint);
		}
	}
}
namespace Elrevia.Vcl.SysUtils
{
	/// <summary>
	/// Static helpers that work on System.Exception instances through their metaclass, plus
	/// instance members that act on the inherited FInstance cast to Exception.
	/// </summary>
	[ComVisible(false)]
	[CLSCompliant(false)]
	public class ExceptionHelper: Elrevia.Delphi.System.TObjectHelper
	{
		/// <summary>
		/// Looks up a public constructor taking one string on the runtime type behind Self and
		/// invokes it with Msg. If no such constructor exists, a plain System.Exception is returned
		/// instead, so the caller gets the message but not the requested class. The result of
		/// Invoke is cast with as, so a constructed object that is not an Exception comes back as
		/// null.
		/// </summary>
		internal static System.Exception CreateMsg(Elrevia.Delphi.System.TMetaClass Self, [In] string Msg)
		{
			System.Reflection.ConstructorInfo constructorInfo1;

			Type[] types1 = (Type[]) null;
			object[] objs1 = (object[]) null;
			// The copy from types1 never runs here because types1 starts null; the net effect is a
			// fresh one-element array.
			Type[] froms1 = types1;
			Type[] tos1 = new Type[1];
			Type[] tos2 = tos1;
			if (froms1 != null)
				Array.Copy(froms1, tos2, System.Math.Min(froms1.Length, 1));
			types1 = tos1;
			types1[0] = typeof(string);
			// ClassInfo turns the metaclass into the Type that GetConstructor searches.
			constructorInfo1 = TObjectHelper.ClassInfo(Self).GetConstructor(types1);
			if (!(constructorInfo1 == null))
			{
				object[] froms2 = objs1;
				object[] tos3 = new object[1];
				object[] tos4 = tos3;
				if (froms2 != null)
					Array.Copy(froms2, tos4, System.Math.Min(froms2.Length, 1));
				objs1 = tos3;
				objs1[0] = Msg;
				return constructorInfo1.Invoke(objs1) as System.Exception;
			}
			else
				return new System.Exception(Msg);
		}

		/// <summary>
		/// Parses HelpLink back into an integer, passing 0 to Unit.StrToIntDef as the fallback
		/// value, e.g. for a null HelpLink or one holding text that SetHelpContext did not write.
		/// </summary>
		internal static int GetHelpContext(System.Exception Self)
		{
			return Unit.StrToIntDef(Self.HelpLink, 0);
		}

		/// <summary>
		/// The help context is stored as the decimal text of the integer in HelpLink, overwriting
		/// any link already there; e.g. 1200 becomes the string "1200".
		/// </summary>
		internal static void SetHelpContext(System.Exception Self, int AHelpContext)
		{
			Self.HelpLink = Unit.IntToStr(AHelpContext);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public static int get_HelpContext(System.Exception Self)
		{
			return GetHelpContext(Self);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public static void set_HelpContext(System.Exception Self, int AHelpContext)
		{
			SetHelpContext(Self, AHelpContext);
		}

		/// <summary>
		/// Formats Msg with Args through Unit.Format before building the exception, so a format
		/// mismatch fails before any constructor is looked up.
		/// </summary>
		public static System.Exception CreateFmt(Elrevia.Delphi.System.TMetaClass Self, [In] string Msg, [In] params object[] Args)
		{
			return CreateMsg(Self, Unit.Format(Msg, Args));
		}

		/// <summary>
		/// Sets the help context after construction, so it replaces any HelpLink the constructor
		/// may have set.
		/// </summary>
		public static System.Exception CreateHelp(Elrevia.Delphi.System.TMetaClass Self, [In] string Msg, int AHelpContext)
		{
			System.Exception result1;

			result1 = CreateMsg(Self, Msg);
			set_HelpContext(result1, AHelpContext);
			return result1;
		}

		public static System.Exception CreateFmtHelp(Elrevia.Delphi.System.TMetaClass Self, [In] string Msg, [In] object[] Args, int AHelpContext)
		{
			System.Exception result1;

			result1 = CreateMsg(Self, Unit.Format(Msg, Args));
			set_HelpContext(result1, AHelpContext);
			return result1;
		}

		/// <summary>
		/// Reads an HResult property through reflection on the exception's runtime class. The
		/// binding flags limit the search to non-public instance properties; when none is found the
		/// method returns -1, otherwise the value is converted with Convert.ToInt32.
		/// </summary>
		public static int HResult(System.Exception Self)
		{
			System.Reflection.PropertyInfo propertyInfo1;

			propertyInfo1 = TObjectHelper.ClassInfo(Elrevia.Delphi.System.Unit.GetMetaFromObject(Self)).GetProperty("HResult", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			if (propertyInfo1 == (System.Reflection.PropertyInfo) null)
				return -1;
			else
				return Convert.ToInt32(propertyInfo1.GetValue(Self, (object[]) null));
		}

		public ExceptionHelper()
		{
		}

		/// <summary>
		/// These instance forms apply the static helpers to FInstance; if FInstance is not an
		/// Exception the as-cast passes null to them.
		/// </summary>
		internal int GetInstanceHResult()
		{
			return HResult(this.FInstance as System.Exception);
		}

		internal void SetInstanceHelpContext(int AHelpContext)
		{
			SetHelpContext(this.FInstance as System.Exception, AHelpContext);
		}

		internal int GetInstanceHelpContext()
		{
			return GetHelpContext(this.FInstance as System.Exception);
		}
	}

	/// <summary>
	/// Exception type with a public ErrorCode field; its static creators pass MetaEOSError to
	/// ExceptionHelper so the reflected string constructor builds an EOSError.
	/// </summary>
	public class EOSError: System.Exception
	{
		public uint ErrorCode;

		public static System.Exception CreateFmt(MetaEOSError Self, [In] string Msg, [In] params object[] Args)
		{
			return ExceptionHelper.CreateFmt(Self, Msg, Args);
		}

		public static System.Exception CreateHelp(MetaEOSError Self, [In] string Msg, int AHelpContext)
		{
			return ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
		}

		public static System.Exception CreateFmtHelp(MetaEOSError Self, [In] string Msg, [In] object[] Args, int AHelpContext)
		{
			return ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);
		}

		public int HResult()
		{
			return ExceptionHelper.HResult(this);
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(TClass))]
		public Elrevia.Delphi.System.TMetaClass ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		public static string ClassName(MetaEOSError Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		public static bool ClassNameIs(MetaEOSError Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[return: TAliasType(typeof(TClass))]
		public static Elrevia.Delphi.System.TMetaClass ClassParent(MetaEOSError Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		public static Type ClassInfo(MetaEOSError Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		public static bool InheritsFrom(MetaEOSError Self, Elrevia.Delphi.System.TMetaClass AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		public static System.Reflection.MemberInfo MethodAddress(MetaEOSError Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		public static string MethodName(MetaEOSError Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}

		/// <summary>
		/// Metaclass for EOSError: records EOSError's type handle and creates instances through the
		/// three constructors.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaEOSError: Elrevia.Delphi.System.TMetaClass
		{
			public static MetaEOSError Instance;
			public MetaEOSError()
			{
				FInstanceTypeHandle = typeof(EOSError).TypeHandle;
			}

			/// <summary>
			/// Creates the shared Instance and then forces EOSError's static constructor to run, so
			/// the Elrevia.Vcl.SysUtils unit is initialised before the metaclass is used.
			/// </summary>
			static MetaEOSError()
			{
				Instance = new MetaEOSError();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EOSError).TypeHandle);
			}

			public virtual object CreateInstance()
			{
				return new EOSError();
			}

			public virtual object CreateInstance(string message)
			{
				return new EOSError(message);
			}

			public virtual object CreateInstance(string message, System.Exception innerException)
			{
				return new EOSError(message, innerException);
			}
		}

		/// <summary>
		/// Runs the SysUtils Unit class constructor first, so unit-level state exists before any
		/// EOSError member is used.
		/// </summary>
		static EOSError()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
		}

		public EOSError()
		{
		}

		public EOSError(string message): base(message)
		{
		}

		public EOSError(string message, System.Exception innerException): base(message, innerException)
		{
		}
	}
}
namespace Elrevia.Vcl.Classes
{
	/// <summary>
	/// List of objects backed by an ArrayList. Add, Insert, Put, Delete, Extract and SetCount call
	/// the virtual Notify hook for items entering or leaving, so subclasses override Notify to
	/// track ownership.
	/// </summary>
	public class TList
	{
		/// <summary>
		/// Backing store; it is exposed directly through the List property, and changes made there
		/// bypass Notify.
		/// </summary>
		internal System.Collections.ArrayList FList;

		protected internal object Get(int Index)
		{
			return this.FList[Index];
		}

		protected internal int GetCount()
		{
			return this.FList.Count;
		}

		protected internal int GetCapacity()
		{
			return this.FList.Capacity;
		}

		/// <summary>
		/// Capacity grows in steps: above 64 by a quarter, above 8 by 16, otherwise by 4. For
		/// example 100 becomes 125, 64 becomes 80, 20 becomes 36 and 8 becomes 12.
		/// </summary>
		protected internal virtual void Grow()
		{
			int delta1;

			int st0=this.FList.Capacity;
			if (st0 > 64)
				delta1 = st0 / 4;
			else
			{
				if (st0 > 8)
					delta1 = 16;
				else
					delta1 = 4;
			}
			SetCapacity(st0 + delta1);
		}

		/// <summary>
		/// Index is checked against Count before any change; Error throws, so an out-of-range index
		/// never reaches FList.
		/// </summary>
		protected internal void Put(int Index, object Item)
		{
			if (Index < 0 || Index >= Count)
				Error(Elrevia.Delphi.System.Unit.GetMetaFromObject(this) as MetaTList, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SListIndexError"), Index);
			// Storing an item equal to the current one does nothing, so no notifications are sent.
			if (!object.Equals(Item, this.FList[Index]))
			{
				object OldItem1;

				OldItem1 = this.FList[Index];
				this.FList[Index] = Item;
				// The old item is reported as deleted before the new one is reported as added;
				// null items are never reported.
				if (OldItem1 != null)
					Notify(OldItem1, TListNotification.lnDeleted);
				if (Item != null)
					Notify(Item, TListNotification.lnAdded);
			}
		}

		protected internal virtual void Notify(object Instance, TListNotification Action)
		{
		}

		/// <summary>
		/// Shrinking below Count is refused through Error, which throws before the ArrayList is
		/// touched.
		/// </summary>
		protected internal void SetCapacity(int NewCapacity)
		{
			if (NewCapacity < Count)
				Error(Elrevia.Delphi.System.Unit.GetMetaFromObject(this) as MetaTList, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SListCapacityError"), NewCapacity);
			this.FList.Capacity = NewCapacity;
		}

		/// <summary>
		/// Growing appends null slots without calling Notify. Shrinking removes the tail and then
		/// calls Notify with lnDeleted for each removed slot, including null ones. For example,
		/// going from 5 to 3 removes indexes 3 and 4 and calls Notify twice.
		/// </summary>
		protected internal void SetCount(int NewCount)
		{
			int iLoop1;

			if (NewCount < 0)
				Error(Elrevia.Delphi.System.Unit.GetMetaFromObject(this) as MetaTList, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SListCountError"), NewCount);
			int NewCapacity1 = this.FList.Count;
			if (NewCount > NewCapacity1)
			{
				object[] NewItems1 = (object[]) null;
				object[] froms1 = NewItems1;
				object[] tos1 = new object[NewCount - NewCapacity1];
				object[] tos2 = tos1;
				if (froms1 != null)
					Array.Copy(froms1, tos2, System.Math.Min(froms1.Length, NewCount - NewCapacity1));
				NewItems1 = tos1;
				this.FList.AddRange(NewItems1 as System.Collections.ICollection);
			}
			else
			{
				if (NewCount < NewCapacity1)
				{
					object[] OldItems1 = (object[]) null;
					object[] froms2 = OldItems1;
					object[] tos3 = new object[NewCapacity1 - NewCount];
					object[] tos4 = tos3;
					if (froms2 != null)
						Array.Copy(froms2, tos4, System.Math.Min(froms2.Length, NewCapacity1 - NewCount));
					OldItems1 = tos3;
					// The removed items are copied out before RemoveRange so they can still be
					// reported after the list has shrunk.
					this.FList.CopyTo(NewCount, OldItems1, 0, NewCapacity1 - NewCount);
					this.FList.RemoveRange(NewCount, NewCapacity1 - NewCount);
					for (iLoop1 = 0; iLoop1 < ((OldItems1 != null ? OldItems1.Length : 0) - 1) + 1; iLoop1++)
						Notify(OldItems1[iLoop1], TListNotification.lnDeleted);
				}
			}
		}

		public TList()
		{
			this.FList = new System.Collections.ArrayList();
		}

		public int Add(object Item)
		{
			int Result1;

			Result1 = this.FList.Add(Item);
			if (Item != null)
				Notify(Item, TListNotification.lnAdded);
			return Result1;
		}

		/// <summary>
		/// Empties the ArrayList directly, so no Notify calls are made for the cleared items.
		/// </summary>
		public virtual void Clear()
		{
			this.FList.Clear();
		}

		/// <summary>
		/// Reads the item before removing it so a non-null item can still be reported as deleted.
		/// </summary>
		public void Delete(int Index)
		{
			object Temp1;

			Temp1 = this.FList[Index];
			this.FList.RemoveAt(Index);
			if (Temp1 != null)
				Notify(Temp1, TListNotification.lnDeleted);
		}

		/// <summary>
		/// Metaclass for TList: records its type handle and builds plain TList instances.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTList: Elrevia.Delphi.System.TMetaClass
		{
			public static MetaTList Instance;
			public MetaTList()
			{
				FInstanceTypeHandle = typeof(TList).TypeHandle;
			}

			/// <summary>
			/// Creating Instance also forces TList's static constructor, which initialises the
			/// Classes unit.
			/// </summary>
			static MetaTList()
			{
				Instance = new MetaTList();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TList).TypeHandle);
			}

			public virtual object CreateInstance()
			{
				return new TList();
			}
		}

		/// <summary>
		/// Always throws: Data becomes the single format argument of Msg, and the exception is
		/// built through EListError's metaclass.
		/// </summary>
		public static void Error(MetaTList Self, [In] string Msg, int Data)
		{
			throw EListError.CreateFmt(EListError.MetaEListError.Instance, Msg, new object[] { Data });
		}

		/// <summary>
		/// Swaps two slots in place without any notifications; invalid indexes fail inside
		/// ArrayList.
		/// </summary>
		public void Exchange(int Index1, int Index2)
		{
			object TempItem1;

			TempItem1 = this.FList[Index1];
			this.FList[Index1] = this.FList[Index2];
			this.FList[Index2] = TempItem1;
		}

		/// <summary>
		/// Grows only when Count has reached Capacity, then returns the same list so calls can be
		/// chained.
		/// </summary>
		public TList Expand()
		{
			if (this.FList.Count == this.FList.Capacity)
				Grow();
			return this;
		}

		/// <summary>
		/// Removes the first match and reports it as lnExtracted instead of lnDeleted; returns null
		/// when the item is not in the list.
		/// </summary>
		public object Extract(object Item)
		{
			int TempIndex1;
			object Result1 = null;

			TempIndex1 = IndexOf(Item);
			if (TempIndex1 >= 0)
			{
				Result1 = Item;
				this.FList.RemoveAt(TempIndex1);
				Notify(Result1, TListNotification.lnExtracted);
			}
			return Result1;
		}

		public object First()
		{
			return Get(0);
		}

		public int IndexOf(object Item)
		{
			return this.FList.IndexOf(Item);
		}

		public void Insert(int Index, object Item)
		{
			this.FList.Insert(Index, Item);
			if (Item != null)
				Notify(Item, TListNotification.lnAdded);
		}

		/// <summary>
		/// With an empty list the index passed is -1, so the ArrayList indexer throws.
		/// </summary>
		public object Last()
		{
			return Get(Count - 1);
		}

		/// <summary>
		/// NewIndex is range-checked through Error. The item is then taken out and reinserted, so
		/// items between the two positions shift by one and no notification is sent.
		/// </summary>
		public void Move(int CurIndex, int NewIndex)
		{
			object Item1;

			if (CurIndex != NewIndex)
			{
				if (NewIndex < 0 || NewIndex >= Count)
					Error(Elrevia.Delphi.System.Unit.GetMetaFromObject(this) as MetaTList, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SListIndexError"), NewIndex);
				Item1 = Get(CurIndex);
				this.FList.RemoveAt(CurIndex);
				this.FList.Insert(NewIndex, Item1);
			}
		}

		/// <summary>
		/// Returns the index the item had, or -1 when absent; removal goes through Delete, so
		/// Notify is called.
		/// </summary>
		public int Remove(object Item)
		{
			int Result1;

			Result1 = IndexOf(Item);
			if (Result1 >= 0)
				Delete(Result1);
			return Result1;
		}

		/// <summary>
		/// Walks from the end so deleting a null slot does not shift the slots still to be checked.
		/// </summary>
		public void Pack()
		{
			for (int iLoop1 = Count - 1; iLoop1 >= 0; iLoop1--)
			{
				if (this[iLoop1] == null)
					Delete(iLoop1);
			}
		}

		/// <summary>
		/// The TListSortCompare callback is wrapped in TListComparer so ArrayList.Sort can use it
		/// as an IComparer.
		/// </summary>
		public void Sort(TListSortCompare Compare)
		{
			this.FList.Sort(new TListComparer(Compare) as System.Collections.IComparer);
		}

		/// <summary>
		/// When ListB is given, this list first becomes a copy of ListA and the operator is then
		/// applied with ListB; otherwise ListA is the operand. For example, with this list [a,b,c]
		/// and operand [b,d], laAnd gives [b], laOr gives [a,b,c,d], laXor gives [a,c,d] and
		/// laSrcUnique gives [a,c].
		/// </summary>
		public void Assign(TList ListA, [DefaultParameterValue(TListAssignOp.laCopy)] TListAssignOp AOperator, [DefaultParameterValue(null)] TList ListB)
		{
			// i0 holds the final size that laXor needs, so capacity is raised once before the
			// appends.
			int 
				i0,
				iLoop1;

			TList ListB1;

			if (ListB != null)
			{
				ListB1 = ListB;
				Assign(ListA, TListAssignOp.laCopy, (TList) null);
			}
			else
				ListB1 = ListA;
			switch (AOperator)
			{
				case TListAssignOp.laCopy:
					Clear();
					Capacity = ListB1.Capacity;
					for (iLoop1 = 0; iLoop1 < ListB1.Count; iLoop1++)
						Add(ListB1[iLoop1]);
					break;
				case TListAssignOp.laAnd:
					// The backward loops let Delete run without skipping the element after each
					// removed one.
					for (iLoop1 = Count - 1; iLoop1 >= 0; iLoop1--)
					{
						if (ListB1.IndexOf(this[iLoop1]) == -1)
							Delete(iLoop1);
					}
					break;
				case TListAssignOp.laOr:
					for (iLoop1 = 0; iLoop1 < ListB1.Count; iLoop1++)
					{
						if (IndexOf(ListB1[iLoop1]) == -1)
							Add(ListB1[iLoop1]);
					}
					break;
				case TListAssignOp.laXor:
					TList TempList1;

					// Operand items that are missing here are collected before this list is
					// pruned, because pruning changes what IndexOf finds.
					TempList1 = new TList();
					TempList1.Capacity = ListB1.Count;
					for (iLoop1 = 0; iLoop1 < ListB1.Count; iLoop1++)
					{
						if (IndexOf(ListB1[iLoop1]) == -1)
							TempList1.Add(ListB1[iLoop1]);
					}
					for (iLoop1 = Count - 1; iLoop1 >= 0; iLoop1--)
					{
						if (ListB1.IndexOf(this[iLoop1]) != -1)
							Delete(iLoop1);
					}
					i0 = Count + TempList1.Count;
					if (Capacity < i0)
						Capacity = i0;
					for (iLoop1 = 0; iLoop1 < TempList1.Count; iLoop1++)
						Add(TempList1[iLoop1]);
					break;
				case TListAssignOp.laSrcUnique:
					for (iLoop1 = Count - 1; iLoop1 >= 0; iLoop1--)
					{
						if (ListB1.IndexOf(this[iLoop1]) != -1)
							Delete(iLoop1);
					}
					break;
				case TListAssignOp.laDestUnique:
					// Operand items that are missing here are collected scanning from the end, so
					// they land in reverse order. This list is then replaced by that collection.
					TempList1 = new TList();
					TempList1.Capacity = ListB1.Count;
					for (iLoop1 = ListB1.Count - 1; iLoop1 >= 0; iLoop1--)
					{
						if (IndexOf(ListB1[iLoop1]) == -1)
							TempList1.Add(ListB1[iLoop1]);
					}
					Assign(TempList1, TListAssignOp.laCopy, (TList) null);
					break;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public int Capacity
		{
			get { return GetCapacity(); }
			set { SetCapacity(value); }
		}

		[System.ComponentModel.Browsable(false)]
		public int Count
		{
			get { return GetCount(); }
			set { SetCount(value); }
		}

		[IndexerName("Items")]
		[System.ComponentModel.Browsable(false)]
		public object this[int Index]
		{
			get { return Get(Index); }
			set { Put(Index, value); }
		}

		[System.ComponentModel.Browsable(false)]
		public System.Collections.ArrayList List
		{
			get { return this.FList; }
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(TClass))]
		public Elrevia.Delphi.System.TMetaClass ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		public static string ClassName(MetaTList Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		public static bool ClassNameIs(MetaTList Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[return: TAliasType(typeof(TClass))]
		public static Elrevia.Delphi.System.TMetaClass ClassParent(MetaTList Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		public static Type ClassInfo(MetaTList Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		public static bool InheritsFrom(MetaTList Self, Elrevia.Delphi.System.TMetaClass AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		public static System.Reflection.MemberInfo MethodAddress(MetaTList Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		public static string MethodName(MetaTList Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}

		static TList()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
		}
	}

	/// <summary>
	/// Registry of class groups. Each TRegGroup holds group classes and a class list keyed by class
	/// name, and only active groups answer GetClass.
	/// </summary>
	internal class TRegGroups
	{
		internal TList FGroups;
		internal Elrevia.Delphi.System.TMetaClass FActiveClass;

		/// <summary>
		/// Folds TRegGroup.BestGroup over every group in order, carrying the current pick forward;
		/// with no groups the result is null.
		/// </summary>
		internal TRegGroup FindGroup([TAliasType(typeof(TPersistentClass))] Elrevia.Delphi.System.TMetaClass AClass)
		{
			TRegGroup Result1 = null;
			for (int iLoop1 = 0; iLoop1 <= this.FGroups.Count - 1; iLoop1++)
			{
				TRegGroup Group1=this.FGroups[iLoop1] as TRegGroup;
				Result1 = TRegGroup.BestGroup(TRegGroup.MetaTRegGroup.Instance, Group1, Result1, AClass);
			}
			return Result1;
		}

		/// <summary>
		/// Starts with one group based on MarshalByRefObject and marks it active, so registrations
		/// have a group to fall into before StartGroup is called.
		/// </summary>
		public TRegGroups()
		{
			this.FGroups = new TList();
			TRegGroup NewGroup1;

			NewGroup1 = new TRegGroup(Elrevia.Delphi.System.Unit.TypeHandleToClass(typeof(MarshalByRefObject).TypeHandle));
			this.FGroups.Add(NewGroup1);
			NewGroup1.Active = true;
		}

		/// <summary>
		/// Does nothing when AClass is already the active class. Otherwise each group's Active flag
		/// is reset from InGroup, so several groups can be active at once.
		/// </summary>
		public void Activate([TAliasType(typeof(TPersistentClass))] Elrevia.Delphi.System.TMetaClass AClass)
		{
			int iLoop1;

			TRegGroup Group1;

			if (!object.Equals(this.FActiveClass, AClass))
			{
				this.FActiveClass = AClass;
				for (iLoop1 = 0; iLoop1 < this.FGroups.Count; iLoop1++)
				{
					Group1 = this.FGroups[iLoop1] as TRegGroup;
					Group1.Active = Group1.InGroup(AClass);
				}
			}
		}

		/// <summary>
		/// Searches groups in list order and returns the first match from an active group; inactive
		/// groups are skipped, and null means no active group knows the name.
		/// </summary>
		[return: TAliasType(typeof(TPersistentClass))]
		public Elrevia.Delphi.System.TMetaClass GetClass([In] string AClassName)
		{
			int iLoop1;

			Elrevia.Delphi.System.TMetaClass
				Result1 = null;

			TRegGroup Group1;

			for (iLoop1 = 0; iLoop1 <= this.FGroups.Count - 1; iLoop1++)
			{
				Group1 = this.FGroups[iLoop1] as TRegGroup;
				if (Group1.Active)
					Result1 = Group1.GetClass(AClassName);
				if (Result1 != null)
					break;
			}
			return Result1;
		}

		/// <summary>
		/// Returns the first group class of the group FindGroup picks for AClass, or null when no
		/// group is found.
		/// </summary>
		[return: TAliasType(typeof(TPersistentClass))]
		public Elrevia.Delphi.System.TMetaClass GroupedWith([TAliasType(typeof(TPersistentClass))] Elrevia.Delphi.System.TMetaClass AClass)
		{
			TRegGroup FoundGroup1;

			Elrevia.Delphi.System.TMetaClass Result1 = null;
			FoundGroup1 = FindGroup(AClass);
			if (FoundGroup1 != null)
				Result1 = FoundGroup1.FGroupClasses[0] as Elrevia.Delphi.System.TMetaClass;
			return Result1;
		}

		/// <summary>
		/// Adds AClass to the group for AGroupClass, starting that group if needed, and throws when
		/// FindGroup still returns none. Each other group's entries are then checked: a valid entry
		/// whose class inherits from AClass and now resolves to the target group is moved there
		/// under its class name.
		/// </summary>
		public void GroupWith([TAliasType(typeof(TPersistentClass))] Elrevia.Delphi.System.TMetaClass AClass, [TAliasType(typeof(TPersistentClass))] Elrevia.Delphi.System.TMetaClass AGroupClass)
		{
			int iLoop1,jLoop2;

			Elrevia.Delphi.System.TMetaClass Ancestor1;

			TRegGroup Group1;

			TRegClassEntry [] entryArray0=null;
			TRegClassEntry [] froms1 ;

			TRegGroup AGroup1=FindGroup(AGroupClass);
			if (AGroup1 == null)
			{
				StartGroup(AGroupClass);
				AGroup1 = FindGroup(AGroupClass);
				if (AGroup1 == null)
					throw EStreamError.CreateFmt(EFilerError.MetaEFilerError.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SUnknownGroup"), new object[] { Elrevia.Delphi.System.TObjectHelper.ClassName(AGroupClass) });
			}
			AGroup1.AddClass(AClass);
			for (iLoop1 = 0; iLoop1 < this.FGroups.Count; iLoop1++)
			{
				Group1 = this.FGroups[iLoop1] as TRegGroup;
				if (!object.Equals(Group1, AGroup1))
				{
					froms1=entryArray0;
					entryArray0 = new TRegClassEntry[Group1.FClassList.Count];
					if (froms1!=null)
						Array.Copy(froms1,entryArray0,System.Math.Min(froms1.Length,Group1.FClassList.Count));
					// The Values are copied into an array first so entries can be removed from
					// FClassList while the loop runs.
					Group1.FClassList.Values.CopyTo(entryArray0, 0);
					for (jLoop2 = entryArray0.Length - 1; jLoop2 >= 0; jLoop2--)
						if (entryArray0[jLoop2].ClassRefValid())
						{
							Ancestor1 = entryArray0[jLoop2].GetClassRef();
							if (Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Ancestor1, AClass) && object.Equals(FindGroup(Ancestor1), AGroup1))
							{
								Group1.FClassList.Remove(Elrevia.Delphi.System.TObjectHelper.ClassName(Ancestor1));
								AGroup1.FClassList[Elrevia.Delphi.System.TObjectHelper.ClassName(Ancestor1)] = entryArray0[jLoop2];
							}
						}
				}
			}
		}

		/// <summary>
		/// Enters the Monitor on this registry object; every Lock must be matched by Unlock on the
		/// same thread.
		/// </summary>
		public void Lock()
		{
			System.Threading.Monitor.Enter(this);
		}

		/// <summary>
		/// Registration goes to the group FindGroup picks; when none is found the call does
		/// nothing.
		/// </summary>
		public void RegisterClass([TAliasType(typeof(TPersistentClass))] Elrevia.Delphi.System.TMetaClass AClass)
		{
			TRegGroup AGroup1;

			AGroup1 = FindGroup(AClass);
			if (AGroup1 != null)
				AGroup1.RegisterClass(AClass);
		}

		public void RegisterClassAlias([TAliasType(typeof(TPersistentClass))] Elrevia.Delphi.System.TMetaClass AClass, [In] string Alias)
		{
			TRegGroup AGroup1;

			AGroup1 = FindGroup(AClass);
			if (null!=AGroup1)
				AGroup1.RegisterClassAlias(AClass, Alias);
		}

		/// <summary>
		/// Every group is asked to unregister the class. A group left with no group classes is
		/// dropped; the backward loop keeps the indexes still to be visited valid after Delete.
		/// </summary>
		public void UnregisterClass([TAliasType(typeof(TPersistentClass))] Elrevia.Delphi.System.TMetaClass AClass)
		{
			for (int iLoop1 = this.FGroups.Count - 1; iLoop1 >= 0; iLoop1--)
			{
				TRegGroup Group1= this.FGroups[iLoop1] as TRegGroup;
				Group1.UnregisterClass(AClass);
				if (Group1.FGroupClasses.Count == 0)
					this.FGroups.Delete(iLoop1);
			}
		}

		public bool Registered([TAliasType(typeof(TPersistentClass))] Elrevia.Delphi.System.TMetaClass AClass)
		{
			for (int iLoop1 = 0; iLoop1 < this.FGroups.Count; iLoop1++)
			{
				if ((this.FGroups[iLoop1] as TRegGroup).Registered(AClass))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Does nothing when AClass is already a group class in any group, so a class never starts
		/// two groups.
		/// </summary>
		public void StartGroup([TAliasType(typeof(TPersistentClass))] Elrevia.Delphi.System.TMetaClass AClass)
		{
			int iLoop1;

			for (iLoop1 = 0; iLoop1 < this.FGroups.Count; iLoop1++)
			{
				if ((this.FGroups[iLoop1] as TRegGroup).FGroupClasses.IndexOf(AClass as object) >= 0)
					return;
			}
			this.FGroups.Add(new TRegGroup(AClass));
		}

		public void Unlock()
		{
			System.Threading.Monitor.Exit(this);
		}

		[System.ComponentModel.Browsable(false)]
		[TAliasType(typeof(TPersistentClass))]
		public Elrevia.Delphi.System.TMetaClass ActiveClass
		{
			[return: TAliasType(typeof(TPersistentClass))]
			get { return this.FActiveClass; }
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(TClass))]
		public Elrevia.Delphi.System.TMetaClass ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		public static string ClassName(MetaTRegGroups Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		public static bool ClassNameIs(MetaTRegGroups Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[return: TAliasType(typeof(TClass))]
		public static Elrevia.Delphi.System.TMetaClass ClassParent(MetaTRegGroups Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		public static Type ClassInfo(MetaTRegGroups Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		public static bool InheritsFrom(MetaTRegGroups Self, Elrevia.Delphi.System.TMetaClass AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		public static System.Reflection.MemberInfo MethodAddress(MetaTRegGroups Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		public static string MethodName(MetaTRegGroups Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}

		static TRegGroups()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
		}

		/// <summary>
		/// Metaclass for TRegGroups; its static constructor creates the shared Instance and forces
		/// TRegGroups' static constructor, which initialises the Classes unit.
		/// </summary>
		[CLSCompliant(false)]
		[ComVisible(false)]
		protected internal class MetaTRegGroups : Elrevia.Delphi.System.TMetaClass
		{
			public static MetaTRegGroups Instance;
			public MetaTRegGroups()
			{
				FInstanceTypeHandle = typeof(TRegGroups).TypeHandle;
			}

			static MetaTRegGroups()
			{
				Instance = new MetaTRegGroups();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TRegGroups).TypeHandle);
			}

			public virtual object CreateInstance()
			{
				return new TRegGroups();
			}
		}
	}
}
