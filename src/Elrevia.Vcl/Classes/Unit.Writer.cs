/*
 * Helpers that let a TWriter leave out property values. IsDefaultPropertyValue asks the
 * OnGetLookupInfo callback for the ancestor and roots and checks them with AncestorIsValid. It
 * then compares the property, by its type kind, either with the ancestor's value or with a fixed
 * default. References to components are matched by owner and name. CollectionsEqual writes each
 * collection into its own memory stream and compares the bytes.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Elrevia.Delphi.System;
using Elrevia.Vcl.TypInfo;

namespace Elrevia.Vcl.Classes
{
	// What TWriter asks the Classes unit to decide which property values to write.
	public partial class Unit
	{
		/// <summary>True when Ancestor can be compared with the component being written: Root descends from RootAncestor's class.</summary>
		internal static bool AncestorIsValid(MarshalByRefObject Ancestor, Component Root, Component RootAncestor)
		{
			// Ancestor itself is only checked for null, not for its class.
			return Ancestor != null && RootAncestor != null && Root != null &&
				TObjectHelper.InheritsFrom(Root, TObjectHelper.ClassType(RootAncestor));
		}

		/// <summary>True when Component is Owner or is owned, directly or not, by Owner.</summary>
		internal static bool OwnedBy(Component Component, Component Owner)
		{
			// Stops once the top of the owner chain is passed. A null Owner is never matched, so
			// the result is then false.
			while (Component != null)
			{
				if (Component == Owner)
					return true;
				Component = TComponentHelper.get_Owner(Component);
			}
			return false;
		}

		/// <summary>True when both collections stream the same items (their properties written alike).</summary>
		internal static bool CollectionsEqual(TCollection C1, TCollection C2, Component Owner1, Component Owner2)
		{
			// Two nulls count as equal, one null as different.
			if (C1 == null || C2 == null)
				return C1 == C2;
			// The cheap checks come first, so the streams are only written for collections of the
			// same class and count.
			if (C1.GetType() != C2.GetType() || C1.Count != C2.Count)
				return false;
			TMemoryStream S1 = WriteCollectionToStream(C1, Owner1);
			TMemoryStream S2 = WriteCollectionToStream(C2, Owner2);
			// Both streams are freed in the finally block, also when a size or byte mismatch
			// returns early.
			try
			{
				if (S1.Size != S2.Size)
					return false;
				// Compares byte by byte; the sizes were checked equal above, so both indices stay
				// in range.
				for (long I = 0; I < S1.Size; I++)
					if (S1.Memory[I] != S2.Memory[I])
						return false;
				return true;
			}
			finally
			{
				S1.Free();
				S2.Free();
			}
		}

		private static TMemoryStream WriteCollectionToStream(TCollection Collection, Component Owner)
		{
			TMemoryStream Stream = new TMemoryStream();
			TWriter Writer = new TWriter(Stream, 1024);
			try
			{
				Writer.Root = Owner;
				Writer.WriteCollection(Collection);
			}
			finally
			{
				// Only the writer is freed here. The stream goes back to the caller, which must
				// free it; CollectionsEqual does so in its finally block.
				Writer.Free();
			}
			return Stream;
		}

		/// <summary>
		/// True when the property need not be written: it holds the ancestor's value (when there is a valid
		/// ancestor), else its default (the [DefaultValue] of an ordinal, zero, empty, nil).
		/// </summary>
		public static bool IsDefaultPropertyValue(object Instance, MemberInfo PropInfo, TGetLookupInfoEvent OnGetLookupInfo,
			TWriter Writer, TFindMethodNameEvent OnFindMethodName)
		{
			// These stay null unless the callback fills them. AncestorValid is then false, and
			// every kind falls back to its fixed default.
			MarshalByRefObject Ancestor = null;
			Component Root = null;
			Component LookupRoot = null;
			Component RootAncestor = null;
			if (OnGetLookupInfo != null)
				OnGetLookupInfo(ref Ancestor, ref Root, ref LookupRoot, ref RootAncestor);
			bool AncestorValid = AncestorIsValid(Ancestor, Root, RootAncestor);
			Type PropType = TPropInfoHelper.PropType(PropInfo);
			switch (TTypeInfoHelper.Kind(PropType))
			{
				case TTypeKind.tkInteger:
				case TTypeKind.tkChar:
				case TTypeKind.tkWChar:
				case TTypeKind.tkEnumeration:
				case TTypeKind.tkSet:
					{
						// Ordinal kinds are read as int. If GetOrdPropDefault gives int.MinValue
						// there is no default, so the value is always written. Example: a default
						// of 0 with a value of 0 gives true, and the value is skipped.
						int Value = TypInfo.Unit.GetOrdProp(Instance, PropInfo);
						if (AncestorValid)
							return Value == TypInfo.Unit.GetOrdProp(Ancestor, PropInfo);
						int Default = TypInfo.Unit.GetOrdPropDefault(PropInfo);
						return Default != int.MinValue && Value == Default;
					}
				case TTypeKind.tkFloat:
					{
						// Floats and Int64 have no declared default here: without a valid ancestor
						// only zero counts as the default.
						double Value = TypInfo.Unit.GetFloatProp(Instance, PropInfo);
						if (AncestorValid)
							return Value == TypInfo.Unit.GetFloatProp(Ancestor, PropInfo);
						return Value == 0;
					}
				case TTypeKind.tkInt64:
					{
						long Value = TypInfo.Unit.GetInt64Prop(Instance, PropInfo);
						if (AncestorValid)
							return Value == TypInfo.Unit.GetInt64Prop(Ancestor, PropInfo);
						return Value == 0;
					}
				case TTypeKind.tkString:
				case TTypeKind.tkLString:
				case TTypeKind.tkWString:
					{
						// Null is read as empty, so null and "" compare equal. The comparison with
						// the ancestor is ordinal and case-sensitive.
						string Value = TypInfo.Unit.GetWideStrProp(Instance, PropInfo) ?? "";
						if (AncestorValid)
							return string.CompareOrdinal(Value, TypInfo.Unit.GetWideStrProp(Ancestor, PropInfo) ?? "") == 0;
						return Value.Length == 0;
					}
				case TTypeKind.tkVariant:
					{
						// object.Equals counts two nulls as equal and compares boxed values by
						// value.
						object Value = TypInfo.Unit.GetVariantProp(Instance, PropInfo);
						if (AncestorValid)
							return object.Equals(Value, TypInfo.Unit.GetVariantProp(Ancestor, PropInfo));
						return Value == null;
					}
				case TTypeKind.tkClass:
					{
						object Value = TypInfo.Unit.GetObjectProp(Instance, PropInfo, null);
						// A non-null value that is not a component, or is a csSubComponent, is
						// always written. Only references to ordinary components go on to be
						// compared.
						if (Value != null && !(Value is Component && (TComponentHelper.get_ComponentStyle(Value as Component) & TComponentStyle.csSubComponent) == 0))
							return false;
						if (!AncestorValid)
							return Value == null;
						object AncestorValue = TypInfo.Unit.GetObjectProp(Ancestor, PropInfo, null);
						// One null and one non-null differ; two nulls are equal.
						if (Value == null || AncestorValue == null)
							return Value == AncestorValue;
						if (Value == AncestorValue)
							return true;
						// C1 cannot be null here. Two distinct components still match when each is
						// owned by its own root (LookupRoot, RootAncestor) and their names are
						// equal ignoring case.
						Component C1 = Value as Component;
						Component C2 = AncestorValue as Component;
						return C2 != null && TComponentHelper.get_Owner(C1) == LookupRoot && TComponentHelper.get_Owner(C2) == RootAncestor &&
							string.Compare(TComponentHelper.get_Name(C1), TComponentHelper.get_Name(C2), StringComparison.OrdinalIgnoreCase) == 0;
					}
				case TTypeKind.tkMethod:
					{
						// An unassigned handler (Code null) is the default. With an ancestor, two
						// assigned handlers match by method name ignoring case, not by code
						// pointer.
						TMethod Value = TypInfo.Unit.GetMethodProp(Instance, PropInfo);
						if (!AncestorValid)
							return Value.Code == null;
						TMethod AncestorValue = TypInfo.Unit.GetMethodProp(Ancestor, PropInfo);
						if (Value.Code == null || AncestorValue.Code == null)
							return Value.Code == AncestorValue.Code;
						return string.Compare(MethodNameOf(Writer, OnFindMethodName, Value), MethodNameOf(Writer, OnFindMethodName, AncestorValue), StringComparison.OrdinalIgnoreCase) == 0;
					}
				case TTypeKind.tkInterface:
					// An interface is skipped only when there is no valid ancestor and the
					// property is nil; with a valid ancestor it is always written.
					return !AncestorValid && TypInfo.Unit.GetObjectProp(Instance, PropInfo, null) == null;
			}
			// Any other type kind is always written.
			return false;
		}

		private static string MethodNameOf(TWriter Writer, TFindMethodNameEvent OnFindMethodName, TMethod Method)
		{
			string Result = "";
			// The callback is asked first. An empty or null answer falls back to looking the name
			// up from the method's instance and code.
			if (OnFindMethodName != null)
				OnFindMethodName(Writer, Method, ref Result);
			if (string.IsNullOrEmpty(Result))
				Result = TObjectHelper.MethodName(Method.Data, Method.Code);
			return Result;
		}
	}
}
