/*
 * Implements the comparison operators, implicit conversions and several private arithmetic helpers
 * for the Variant type, which holds its values as plain objects. Each comparison asks
 * FindSimpleType for a shared category for both operands and dispatches to a comparer for that
 * category. The object category tries FindUnifiedCompare first, then an operator method found by
 * name, then a numeric comparison. Implicit conversions box primitives into variants and use the
 * To* helpers to read them back. The Cast* and Add* helpers retry a failed operation in a wider or
 * different representation. During each retry, Unit.FExceptObject holds the caught exception and
 * is reset to null afterwards.
 */
namespace Elrevia.Vcl.Variants {
	public partial class VariantHelper : Elrevia.Delphi.System.TClassHelperBase {
		
		/// <summary>
		/// Returns true when the two variants differ. The category chosen by FindSimpleType decides
		/// the method of comparison: type-code checks for empty and null values, numeric comparers
		/// for the numeric kinds, and a chain of fallbacks for objects.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public static bool op_Inequality([System.Runtime.InteropServices.In, Variant] object ALeft, [System.Runtime.InteropServices.In, Variant] object ARight) {
			bool result = default;
			int left;
			int right;
			// FindSimpleType returns the category that both operands are compared in, and writes
			// an integer code for each side into left and right; the empty, null and error
			// branches read only these codes.
			switch (VariantHelper.FindSimpleType(ALeft, ARight, out left, out right)) {
				case TSimpleType.stErr: {
					// The error routine receives both codes; if it returns instead of throwing,
					// the comparison yields false.
					VariantHelper.VarInvalidOpError("NotEqual", left, right);
					result = false;
				}
				break;
				case TSimpleType.stEmp: {
					// For empty operands the result is true unless both codes are 0, so left=0,
					// right=0 gives false and left=0, right=5 gives true.
					result = left != 0 || right != 0;
				}
				break;
				case TSimpleType.stNul: {
					result = false;
					// Under the error rule, comparing a null raises VarInvalidNullOpError. Under
					// the loose rule the codes decide. Any other rule leaves the result false, so
					// a null is then neither equal nor unequal to anything.
					switch (VariantHelper.NullEqualityRule) {
						case TNullCompareRule.ncrError: {
							VariantHelper.VarInvalidNullOpError("NotEqual");
						}
						break;
						case TNullCompareRule.ncrLoose: {
							// True unless both codes are 1, so left=1, right=1 gives false and
							// left=1, right=3 gives true.
							result = left != 1 || right != 1;
						}
						break;
					}
				}
				break;
				case TSimpleType.stBoo: {
					try {
						// The negation binds to the left operand, so this computes (!a) == b,
						// which is true exactly when a and b differ.
						result = !VariantHelper.ToBoolean(ALeft) == VariantHelper.ToBoolean(ARight);
					} catch (System.Exception ex) {
						// Non-CLS exceptions arrive wrapped in RuntimeWrappedException; the inner
						// object is stored so that FExceptObject always holds what was actually
						// thrown.
						object exc = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
						Elrevia.Delphi.System.Unit.FExceptObject = exc;
						// When either side cannot be read as a Boolean, the values are compared as
						// 32-bit integers instead.
						result = !VariantHelper.EqualAsInt32(ALeft, ARight);
						Elrevia.Delphi.System.Unit.FExceptObject = null;
					}
				}
				break;
				case TSimpleType.stI32: {
					result = !VariantHelper.EqualAsInt32(ALeft, ARight);
				}
				break;
				case TSimpleType.stU32: {
					result = !VariantHelper.EqualAsUInt32(ALeft, ARight);
				}
				break;
				case TSimpleType.stI64: {
					result = !VariantHelper.EqualAsInt64(ALeft, ARight);
				}
				break;
				case TSimpleType.stU64: {
					result = !VariantHelper.EqualAsUInt64(ALeft, ARight);
				}
				break;
				case TSimpleType.stDec: {
					result = !VariantHelper.EqualAsDecimal(ALeft, ARight);
				}
				break;
				case TSimpleType.stDtm: {
					try {
						// Date-times are compared as DateTime first; if either conversion throws,
						// they are compared as doubles.
						result = VariantHelper.ToDateTime(ALeft) != VariantHelper.ToDateTime(ARight);
					} catch (System.Exception ex) {
						object exc = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
						Elrevia.Delphi.System.Unit.FExceptObject = exc;
						result = !VariantHelper.EqualAsDouble(ALeft, ARight);
						Elrevia.Delphi.System.Unit.FExceptObject = null;
					}
				}
				break;
				case TSimpleType.stDbl:
				// Strings share the double path, so two strings are compared through EqualAsDouble
				// and not as text.
				case TSimpleType.stStr: {
					result = !VariantHelper.EqualAsDouble(ALeft, ARight);
				}
				break;
				case TSimpleType.stObj: {
					TVariantRelationship relationship;
					// Object operands go through up to four tiers: a unified comparer, a
					// user-defined op_Inequality found by name, equality as doubles, and finally
					// the negation of op_Equality. Each tier runs only when the one before it
					// failed.
					if (VariantHelper.FindUnifiedCompare(ALeft, ARight, out relationship)) {
						result = relationship != TVariantRelationship.vrEqual;
					} else if (VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[]{"op_Inequality"}, out result) == false) {
						try {
							result = !VariantHelper.EqualAsDouble(ALeft, ARight);
						} catch (System.Exception ex) {
							object exc = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
							Elrevia.Delphi.System.Unit.FExceptObject = exc;
							try {
								// This is the last resort. If op_Equality also throws,
								// UnhandledOperationException receives the operation name
								// "NotEqual" and the result stays false.
								result = VariantHelper.op_Equality(ALeft, ARight) == false;
							} catch (System.Exception e) {
								Elrevia.Delphi.System.Unit.FExceptObject = e;
								VariantHelper.UnhandledOperationException(e, "NotEqual", ALeft, ARight);
								result = false;
								Elrevia.Delphi.System.Unit.FExceptObject = null;
							}
							Elrevia.Delphi.System.Unit.FExceptObject = null;
						}
					}
				}
				break;
			}
			return result;
		}
		
		/// <summary>
		/// Returns true when the left variant is strictly less than the right. The dispatch on
		/// FindSimpleType matches op_Inequality, with the ordering comparers of each category in
		/// place of the equality checks.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public static bool op_LessThan([System.Runtime.InteropServices.In, Variant] object ALeft, [System.Runtime.InteropServices.In, Variant] object ARight) {
			bool result = default;
			int left;
			int right;
			switch (VariantHelper.FindSimpleType(ALeft, ARight, out left, out right)) {
				case TSimpleType.stErr: {
					VariantHelper.VarInvalidOpError("LessThan", left, right);
					result = false;
				}
				break;
				case TSimpleType.stEmp: {
					// For empty operands the left is less only when its code is 0 and the right's
					// is not, so left=0, right=2 gives true and both 0 gives false.
					result = left == 0 && right != 0;
				}
				break;
				case TSimpleType.stNul: {
					result = false;
					switch (VariantHelper.NullEqualityRule) {
						case TNullCompareRule.ncrError: {
							VariantHelper.VarInvalidNullOpError("LessThan");
						}
						break;
						case TNullCompareRule.ncrLoose: {
							// Under the loose rule a side with code 1 sorts below any side with a
							// different code: left=1, right=4 gives true, and left=1, right=1
							// gives false.
							result = left == 1 && right != 1;
						}
						break;
					}
				}
				break;
				case TSimpleType.stBoo: {
					try {
						// Booleans are ordered as 0 for false and 1 for true, so false < true and
						// no other pair is less.
						result = (VariantHelper.ToBoolean(ALeft) ? 1 : 0) < (VariantHelper.ToBoolean(ARight) ? 1 : 0);
					} catch (System.Exception ex) {
						object exc = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
						Elrevia.Delphi.System.Unit.FExceptObject = exc;
						result = VariantHelper.op_Int32LessThan(ALeft, ARight);
						Elrevia.Delphi.System.Unit.FExceptObject = null;
					}
				}
				break;
				case TSimpleType.stI32: {
					result = VariantHelper.op_Int32LessThan(ALeft, ARight);
				}
				break;
				case TSimpleType.stU32: {
					result = VariantHelper.op_UInt32LessThan(ALeft, ARight);
				}
				break;
				case TSimpleType.stI64: {
					result = VariantHelper.op_Int64LessThan(ALeft, ARight);
				}
				break;
				case TSimpleType.stU64: {
					result = VariantHelper.op_UInt64LessThan(ALeft, ARight);
				}
				break;
				case TSimpleType.stDec: {
					result = VariantHelper.op_DecimalLessThan(ALeft, ARight);
				}
				break;
				case TSimpleType.stDtm: {
					try {
						result = VariantHelper.ToDateTime(ALeft) < VariantHelper.ToDateTime(ARight);
					} catch (System.Exception ex) {
						object exc = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
						Elrevia.Delphi.System.Unit.FExceptObject = exc;
						result = VariantHelper.op_DoubleLessThan(ALeft, ARight);
						Elrevia.Delphi.System.Unit.FExceptObject = null;
					}
				}
				break;
				case TSimpleType.stDbl:
				case TSimpleType.stStr: {
					result = VariantHelper.op_DoubleLessThan(ALeft, ARight);
				}
				break;
				case TSimpleType.stObj: {
					TVariantRelationship relationship;
					if (VariantHelper.FindUnifiedCompare(ALeft, ARight, out relationship)) {
						result = relationship == TVariantRelationship.vrLessThan;
					} else if (VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[]{"op_LessThan"}, out result) == false) {
						// Unlike op_LessThanOrEqual, this fallback has no further tier, so an
						// exception from op_DoubleLessThan propagates to the caller.
						result = VariantHelper.op_DoubleLessThan(ALeft, ARight);
					}
				}
				break;
			}
			return result;
		}
		
		/// <summary>
		/// Returns true when the left variant is less than or equal to the right. For objects, a
		/// failed double comparison is retried as op_LessThan or op_Equality.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public static bool op_LessThanOrEqual([System.Runtime.InteropServices.In, Variant] object ALeft, [System.Runtime.InteropServices.In, Variant] object ARight) {
			bool result = default;
			int left;
			int right;
			switch (VariantHelper.FindSimpleType(ALeft, ARight, out left, out right)) {
				case TSimpleType.stErr: {
					VariantHelper.VarInvalidOpError("LessThanOrEqual", left, right);
					result = false;
				}
				break;
				case TSimpleType.stEmp: {
					// Depends only on the left code: left=0 gives true whatever the right is,
					// because an empty left is either equal to or below the right.
					result = left == 0;
				}
				break;
				case TSimpleType.stNul: {
					result = false;
					switch (VariantHelper.NullEqualityRule) {
						case TNullCompareRule.ncrError: {
							VariantHelper.VarInvalidNullOpError("LessThanOrEqual");
						}
						break;
						case TNullCompareRule.ncrLoose: {
							// Under the loose rule, a left code of 1 makes the result true
							// regardless of the right code.
							result = left == 1;
						}
						break;
					}
				}
				break;
				case TSimpleType.stBoo: {
					try {
						// With false as 0 and true as 1, only true <= false comes out false.
						result = (VariantHelper.ToBoolean(ALeft) ? 1 : 0) <= (VariantHelper.ToBoolean(ARight) ? 1 : 0);
					} catch (System.Exception ex) {
						object exc = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
						Elrevia.Delphi.System.Unit.FExceptObject = exc;
						result = VariantHelper.op_Int32LessThanOrEqual(ALeft, ARight);
						Elrevia.Delphi.System.Unit.FExceptObject = null;
					}
				}
				break;
				case TSimpleType.stI32: {
					result = VariantHelper.op_Int32LessThanOrEqual(ALeft, ARight);
				}
				break;
				case TSimpleType.stU32: {
					result = VariantHelper.op_UInt32LessThanOrEqual(ALeft, ARight);
				}
				break;
				case TSimpleType.stI64: {
					result = VariantHelper.op_Int64LessThanOrEqual(ALeft, ARight);
				}
				break;
				case TSimpleType.stU64: {
					result = VariantHelper.op_UInt64LessThanOrEqual(ALeft, ARight);
				}
				break;
				case TSimpleType.stDec: {
					result = VariantHelper.op_DecimalLessThanOrEqual(ALeft, ARight);
				}
				break;
				case TSimpleType.stDtm: {
					try {
						result = VariantHelper.ToDateTime(ALeft) <= VariantHelper.ToDateTime(ARight);
					} catch (System.Exception ex) {
						object exc = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
						Elrevia.Delphi.System.Unit.FExceptObject = exc;
						result = VariantHelper.op_DoubleLessThanOrEqual(ALeft, ARight);
						Elrevia.Delphi.System.Unit.FExceptObject = null;
					}
				}
				break;
				case TSimpleType.stDbl:
				case TSimpleType.stStr: {
					result = VariantHelper.op_DoubleLessThanOrEqual(ALeft, ARight);
				}
				break;
				case TSimpleType.stObj: {
					TVariantRelationship relationship;
					if (VariantHelper.FindUnifiedCompare(ALeft, ARight, out relationship)) {
						// A unified comparer's answer counts as less-or-equal only for vrEqual or
						// vrLessThan; any other relationship gives false.
						result = relationship == TVariantRelationship.vrEqual || relationship == TVariantRelationship.vrLessThan;
					} else if (VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[]{"op_LessThanOrEqual"}, out result) == false) {
						try {
							result = VariantHelper.op_DoubleLessThanOrEqual(ALeft, ARight);
						} catch (System.Exception ex) {
							object exc = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
							Elrevia.Delphi.System.Unit.FExceptObject = exc;
							try {
								// The composed fallback calls the public operators again, so it
								// can itself reach the object branch of op_LessThan and
								// op_Equality. If it throws, the failure is reported under
								// "LessThanOrEqual".
								result = VariantHelper.op_LessThan(ALeft, ARight) || VariantHelper.op_Equality(ALeft, ARight);
							} catch (System.Exception e) {
								Elrevia.Delphi.System.Unit.FExceptObject = e;
								VariantHelper.UnhandledOperationException(e, "LessThanOrEqual", ALeft, ARight);
								result = false;
								Elrevia.Delphi.System.Unit.FExceptObject = null;
							}
							Elrevia.Delphi.System.Unit.FExceptObject = null;
						}
					}
				}
				break;
			}
			return result;
		}
		
		/// <summary>
		/// Returns true when the left variant is strictly greater than the right. It mirrors
		/// op_LessThan with the operands' roles swapped in the empty and null branches.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public static bool op_GreaterThan([System.Runtime.InteropServices.In, Variant] object ALeft, [System.Runtime.InteropServices.In, Variant] object ARight) {
			bool result = default;
			int left;
			int right;
			switch (VariantHelper.FindSimpleType(ALeft, ARight, out left, out right)) {
				case TSimpleType.stErr: {
					VariantHelper.VarInvalidOpError("GreaterThan", left, right);
					result = false;
				}
				break;
				case TSimpleType.stEmp: {
					// The left is greater only when its code is nonzero and the right's is 0, so
					// left=3, right=0 gives true.
					result = left != 0 && right == 0;
				}
				break;
				case TSimpleType.stNul: {
					result = false;
					switch (VariantHelper.NullEqualityRule) {
						case TNullCompareRule.ncrError: {
							VariantHelper.VarInvalidNullOpError("GreaterThan");
						}
						break;
						case TNullCompareRule.ncrLoose: {
							// Under the loose rule, left=2, right=1 gives true, and both 1 gives
							// false.
							result = left != 1 && right == 1;
						}
						break;
					}
				}
				break;
				case TSimpleType.stBoo: {
					try {
						result = (VariantHelper.ToBoolean(ALeft) ? 1 : 0) > (VariantHelper.ToBoolean(ARight) ? 1 : 0);
					} catch (System.Exception ex) {
						object exc = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
						Elrevia.Delphi.System.Unit.FExceptObject = exc;
						result = VariantHelper.op_Int32GreaterThan(ALeft, ARight);
						Elrevia.Delphi.System.Unit.FExceptObject = null;
					}
				}
				break;
				case TSimpleType.stI32: {
					result = VariantHelper.op_Int32GreaterThan(ALeft, ARight);
				}
				break;
				case TSimpleType.stU32: {
					result = VariantHelper.op_UInt32GreaterThan(ALeft, ARight);
				}
				break;
				case TSimpleType.stI64: {
					result = VariantHelper.op_Int64GreaterThan(ALeft, ARight);
				}
				break;
				case TSimpleType.stU64: {
					result = VariantHelper.op_UInt64GreaterThan(ALeft, ARight);
				}
				break;
				case TSimpleType.stDec: {
					result = VariantHelper.op_DecimalGreaterThan(ALeft, ARight);
				}
				break;
				case TSimpleType.stDtm: {
					try {
						result = VariantHelper.ToDateTime(ALeft) > VariantHelper.ToDateTime(ARight);
					} catch (System.Exception ex) {
						object exc = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
						Elrevia.Delphi.System.Unit.FExceptObject = exc;
						result = VariantHelper.op_DoubleGreaterThan(ALeft, ARight);
						Elrevia.Delphi.System.Unit.FExceptObject = null;
					}
				}
				break;
				case TSimpleType.stDbl:
				case TSimpleType.stStr: {
					result = VariantHelper.op_DoubleGreaterThan(ALeft, ARight);
				}
				break;
				case TSimpleType.stObj: {
					TVariantRelationship relationship;
					if (VariantHelper.FindUnifiedCompare(ALeft, ARight, out relationship)) {
						result = relationship == TVariantRelationship.vrGreaterThan;
					} else if (VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[]{"op_GreaterThan"}, out result) == false) {
						// As in op_LessThan, this fallback is not wrapped, so an exception from
						// op_DoubleGreaterThan reaches the caller.
						result = VariantHelper.op_DoubleGreaterThan(ALeft, ARight);
					}
				}
				break;
			}
			return result;
		}
		
		/// <summary>
		/// Returns true when the left variant is greater than or equal to the right. The comparers
		/// are the GreaterOrEqualAs* helpers, and objects retry as op_GreaterThan or op_Equality.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public static bool op_GreaterThanOrEqual([System.Runtime.InteropServices.In, Variant] object ALeft, [System.Runtime.InteropServices.In, Variant] object ARight) {
			bool result = default;
			int left;
			int right;
			switch (VariantHelper.FindSimpleType(ALeft, ARight, out left, out right)) {
				case TSimpleType.stErr: {
					VariantHelper.VarInvalidOpError("GreaterThanOrEqual", left, right);
					result = false;
				}
				break;
				case TSimpleType.stEmp: {
					// Depends only on the right code: an empty right (code 0) makes the result
					// true whatever the left is.
					result = right == 0;
				}
				break;
				case TSimpleType.stNul: {
					result = false;
					switch (VariantHelper.NullEqualityRule) {
						case TNullCompareRule.ncrError: {
							VariantHelper.VarInvalidNullOpError("GreaterThanOrEqual");
						}
						break;
						case TNullCompareRule.ncrLoose: {
							// Under the loose rule, a right code of 1 makes the result true
							// regardless of the left code.
							result = right == 1;
						}
						break;
					}
				}
				break;
				case TSimpleType.stBoo: {
					try {
						// With false as 0 and true as 1, only false >= true comes out false.
						result = (VariantHelper.ToBoolean(ALeft) ? 1 : 0) >= (VariantHelper.ToBoolean(ARight) ? 1 : 0);
					} catch (System.Exception ex) {
						object exc = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
						Elrevia.Delphi.System.Unit.FExceptObject = exc;
						result = VariantHelper.GreaterOrEqualAsInt32(ALeft, ARight);
						Elrevia.Delphi.System.Unit.FExceptObject = null;
					}
				}
				break;
				case TSimpleType.stI32: {
					result = VariantHelper.GreaterOrEqualAsInt32(ALeft, ARight);
				}
				break;
				case TSimpleType.stU32: {
					result = VariantHelper.GreaterOrEqualAsUInt32(ALeft, ARight);
				}
				break;
				case TSimpleType.stI64: {
					result = VariantHelper.GreaterOrEqualAsInt64(ALeft, ARight);
				}
				break;
				case TSimpleType.stU64: {
					result = VariantHelper.GreaterOrEqualAsUInt64(ALeft, ARight);
				}
				break;
				case TSimpleType.stDec: {
					result = VariantHelper.GreaterOrEqualAsDecimal(ALeft, ARight);
				}
				break;
				case TSimpleType.stDtm: {
					try {
						result = VariantHelper.ToDateTime(ALeft) >= VariantHelper.ToDateTime(ARight);
					} catch (System.Exception ex) {
						object exc = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
						Elrevia.Delphi.System.Unit.FExceptObject = exc;
						result = VariantHelper.GreaterOrEqualAsDouble(ALeft, ARight);
						Elrevia.Delphi.System.Unit.FExceptObject = null;
					}
				}
				break;
				case TSimpleType.stDbl:
				case TSimpleType.stStr: {
					result = VariantHelper.GreaterOrEqualAsDouble(ALeft, ARight);
				}
				break;
				case TSimpleType.stObj: {
					TVariantRelationship relationship;
					if (VariantHelper.FindUnifiedCompare(ALeft, ARight, out relationship)) {
						// vrEqual and vrGreaterThan map to true; every other relationship,
						// including vrLessThan, maps to false.
						switch (relationship) {
							case TVariantRelationship.vrEqual: case TVariantRelationship.vrGreaterThan:
							result = true;
							break;
							default:
							result = false;
							break;
						}
					} else if (VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[]{"op_GreaterThanOrEqual"}, out result) == false) {
						try {
							result = VariantHelper.GreaterOrEqualAsDouble(ALeft, ARight);
						} catch (System.Exception ex) {
							object exc = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
							Elrevia.Delphi.System.Unit.FExceptObject = exc;
							try {
								// If either composed operator throws, the failure is reported
								// under "GreaterThanOrEqual" and the result stays false.
								result = VariantHelper.op_GreaterThan(ALeft, ARight) || VariantHelper.op_Equality(ALeft, ARight);
							} catch (System.Exception e) {
								Elrevia.Delphi.System.Unit.FExceptObject = e;
								VariantHelper.UnhandledOperationException(e, "GreaterThanOrEqual", ALeft, ARight);
								result = false;
								Elrevia.Delphi.System.Unit.FExceptObject = null;
							}
							Elrevia.Delphi.System.Unit.FExceptObject = null;
						}
					}
				}
				break;
			}
			return result;
		}
		
		/// <summary>
		/// The op_Implicit overloads below make a variant from each supported type by boxing the
		/// value unchanged, so the variant's runtime type is the source type. For example, a short
		/// 7 becomes a boxed Int16 and not an Int32.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		[return: Variant]
		public static object op_Implicit([System.Runtime.InteropServices.In] System.DBNull AValue) {
			object result = AValue as object;
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		[return: Variant]
		public static object op_Implicit([System.Runtime.InteropServices.In] short AValue) {
			object result = AValue;
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		[return: Variant]
		public static object op_Implicit([System.Runtime.InteropServices.In] int AValue) {
			object result = AValue;
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		[return: Variant]
		public static object op_Implicit([System.Runtime.InteropServices.In] float AValue) {
			object result = AValue;
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		[return: Variant]
		public static object op_Implicit([System.Runtime.InteropServices.In] double AValue) {
			object result = AValue;
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		[return: Variant]
		public static object op_Implicit([System.Runtime.InteropServices.In] System.DateTime AValue) {
			object result = AValue;
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		[return: Variant]
		public static object op_Implicit([System.Runtime.InteropServices.In] string AValue) {
			object result = AValue as object;
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		[return: Variant]
		public static object op_Implicit([System.Runtime.InteropServices.In] bool AValue) {
			object result = AValue;
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		[return: Variant]
		public static object op_Implicit([System.Runtime.InteropServices.In] decimal AValue) {
			object result = AValue;
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		[return: Variant]
		public static object op_Implicit([System.Runtime.InteropServices.In] sbyte AValue) {
			object result = AValue;
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		[return: Variant]
		public static object op_Implicit([System.Runtime.InteropServices.In] byte AValue) {
			object result = AValue;
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		[return: Variant]
		public static object op_Implicit([System.Runtime.InteropServices.In] ushort AValue) {
			object result = AValue;
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		[return: Variant]
		public static object op_Implicit([System.Runtime.InteropServices.In] uint AValue) {
			object result = AValue;
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		[return: Variant]
		public static object op_Implicit([System.Runtime.InteropServices.In] long AValue) {
			object result = AValue;
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		[return: Variant]
		public static object op_Implicit([System.Runtime.InteropServices.In] ulong AValue) {
			object result = AValue;
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		[return: Variant]
		public static object op_Implicit([System.Runtime.InteropServices.In] char AValue) {
			object result = AValue;
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		[return: Variant]
		public static object op_Implicit([System.Runtime.InteropServices.In] Elrevia.Delphi.System.Currency AValue) {
			object result = AValue;
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		[return: Variant]
		public static object op_Implicit([System.Runtime.InteropServices.In] Elrevia.Delphi.System.TDateTime AValue) {
			object result = AValue;
			return result;
		}
		
		/// <summary>
		/// Takes a separate name because the Extended value is a double in this code, and a second
		/// op_Implicit(double) would clash with the overload above.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		[return: Variant]
		public static object op_ImplicitFromExtended([System.Runtime.InteropServices.In, Elrevia.Delphi.System.Extended] double AValue) {
			object result = AValue;
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		[return: Variant]
		public static object op_Implicit([System.Runtime.InteropServices.In] byte[] AValue) {
			object result = AValue as object;
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		[return: Variant]
		public static object op_Implicit([System.Runtime.InteropServices.In] Elrevia.Delphi.System.AnsiString AValue) {
			// An AnsiString does not stay as itself: its byte data is converted with StringOf and
			// stored as an ordinary string variant.
			object result = VariantHelper.op_Implicit(Elrevia.Delphi.System.Unit.StringOf(AValue.Data));
			return result;
		}
		
		/// <summary>
		/// The op_ImplicitTo* methods below convert a variant back to a concrete type by delegating
		/// to the matching To* helper. Range and format failures come from that helper.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public static System.DBNull op_ImplicitToDBNull([System.Runtime.InteropServices.In, Variant] object AValue) {
			System.DBNull result = VariantHelper.ToDBNull(AValue);
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static short op_ImplicitToInt16([System.Runtime.InteropServices.In, Variant] object AValue) {
			short result = VariantHelper.ToInt16(AValue);
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static int op_ImplicitToInt32([System.Runtime.InteropServices.In, Variant] object AValue) {
			int result = VariantHelper.ToInt32(AValue);
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static float op_ImplicitToSingle([System.Runtime.InteropServices.In, Variant] object AValue) {
			float result = VariantHelper.ToSingle(AValue);
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static double op_ImplicitToDouble([System.Runtime.InteropServices.In, Variant] object AValue) {
			double result = VariantHelper.ToDouble(AValue);
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static System.DateTime op_ImplicitToDateTime([System.Runtime.InteropServices.In, Variant] object AValue) {
			System.DateTime result = VariantHelper.ToDateTime(AValue);
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static string op_ImplicitToString([System.Runtime.InteropServices.In, Variant] object AValue) {
			string result = VariantHelper.ToString(AValue);
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static bool op_ImplicitToBoolean([System.Runtime.InteropServices.In, Variant] object AValue) {
			bool result = VariantHelper.ToBoolean(AValue);
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static decimal op_ImplicitToDecimal([System.Runtime.InteropServices.In, Variant] object AValue) {
			decimal result = VariantHelper.ToDecimal(AValue);
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static sbyte op_ImplicitToSByte([System.Runtime.InteropServices.In, Variant] object AValue) {
			sbyte result = VariantHelper.ToSByte(AValue);
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static byte op_ImplicitToByte([System.Runtime.InteropServices.In, Variant] object AValue) {
			byte result = VariantHelper.ToByte(AValue);
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static ushort op_ImplicitToUInt16([System.Runtime.InteropServices.In, Variant] object AValue) {
			ushort result = VariantHelper.ToUInt16(AValue);
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static uint op_ImplicitToUInt32([System.Runtime.InteropServices.In, Variant] object AValue) {
			uint result = VariantHelper.ToUInt32(AValue);
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static long op_ImplicitToInt64([System.Runtime.InteropServices.In, Variant] object AValue) {
			long result = VariantHelper.ToInt64(AValue);
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static ulong op_ImplicitToUInt64([System.Runtime.InteropServices.In, Variant] object AValue) {
			ulong result = VariantHelper.ToUInt64(AValue);
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static char op_ImplicitToChar([System.Runtime.InteropServices.In, Variant] object AValue) {
			char result = VariantHelper.ToChar(AValue);
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static Elrevia.Delphi.System.Currency op_ImplicitToCurrency([System.Runtime.InteropServices.In, Variant] object AValue) {
			Elrevia.Delphi.System.Currency result = VariantHelper.ToCurrency(AValue);
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static Elrevia.Delphi.System.TDateTime op_ImplicitToTDateTime([System.Runtime.InteropServices.In, Variant] object AValue) {
			Elrevia.Delphi.System.TDateTime result = VariantHelper.ToTDateTime(AValue);
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		[return: Elrevia.Delphi.System.Extended]
		public static double op_ImplicitToExtended([System.Runtime.InteropServices.In, Variant] object AValue) {
			double result = VariantHelper.ToDouble(AValue);
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static byte[] op_ImplicitToBytes([System.Runtime.InteropServices.In, Variant] object AValue) {
			byte[] result = VariantHelper.ToBytes(AValue);
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static Elrevia.Delphi.System.AnsiString op_ImplicitToAnsiString([System.Runtime.InteropServices.In, Variant] object AValue) {
			// Builds the AnsiString by converting the variant to a string and storing the bytes
			// returned by BytesOf as its data.
			Elrevia.Delphi.System.AnsiString result;
			(result.Data) = Elrevia.Delphi.System.Unit.BytesOf(VariantHelper.ToString(AValue));
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static Elrevia.Delphi.System.WordBool op_ImplicitToWordBool([System.Runtime.InteropServices.In, Variant] object AValue) {
			// Encodes true as -1 and false as 0 in a 16-bit value: ToBoolean true gives 1, which
			// is negated to -1 and then cast.
			Elrevia.Delphi.System.WordBool result = (Elrevia.Delphi.System.WordBool) (short) (-(VariantHelper.ToBoolean(AValue) == false ? 0 : 1));
			return result;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static Elrevia.Delphi.System.LongBool op_ImplicitToLongBool([System.Runtime.InteropServices.In, Variant] object AValue) {
			// Uses the same encoding at 32 bits: true becomes -1 and false becomes 0.
			Elrevia.Delphi.System.LongBool result = (Elrevia.Delphi.System.LongBool) (-(VariantHelper.ToBoolean(AValue) == false ? 0 : 1));
			return result;
		}
		
		public VariantHelper() {
		}
		
		/// <summary>
		/// Writes AValue into the element at AIndices of the wrapped instance by passing FInstance
		/// to the static set_Items accessor.
		/// </summary>
		internal void SetItemValue(int[] AIndices, [System.Runtime.InteropServices.In, Variant] object AValue) {
			VariantHelper.set_Items(this.FInstance, AIndices, AValue);
		}
		
		/// <summary>
		/// Reads the element at AIndices from the wrapped instance through the static get_Items
		/// accessor; the indices can be passed as separate arguments.
		/// </summary>
		[return: Variant]
		internal object GetItemValue(params int[] AIndices) {
			object result = VariantHelper.get_Items(this.FInstance, AIndices);
			return result;
		}
		
		/// <summary>
		/// Converts AValue to ASystemType in two steps, first to string and then from that string,
		/// each through CopyAsSystemType.
		/// </summary>
		[return: Variant]
		private static object CastViaString([System.Runtime.InteropServices.In, Variant] object AValue, [System.Runtime.InteropServices.In] System.Type ASystemType) {
			object result;
			// A value that is already a string has no intermediate step left to try, so the cast
			// error is raised. If that routine returns, the result is Unassigned.
			if (AValue is string) {
				VariantHelper.VarTypeCastError(VariantHelper.VarType(AValue), VariantHelper.VarType(ASystemType));
				result = VariantHelper.Unassigned();
			} else {
				result = VariantHelper.CopyAsSystemType(AValue, typeof(string), false);
				result = VariantHelper.CopyAsSystemType(result, ASystemType, false);
			}
			return result;
		}
		
		/// <summary>
		/// Converts AValue to ASystemType through double when possible. If that fails, it hands
		/// over to CastViaString, so a value unusable as a number can still succeed through its
		/// text form.
		/// </summary>
		[return: Variant]
		private static object CastViaDouble([System.Runtime.InteropServices.In, Variant] object AValue, [System.Runtime.InteropServices.In] System.Type ASystemType) {
			object result;
			// A value that is already a double would gain nothing from the double step, so it goes
			// straight to the string route.
			if (AValue is double) {
				result = VariantHelper.CastViaString(AValue, ASystemType);
			} else {
				try {
					result = VariantHelper.CopyAsSystemType(AValue, typeof(double), false);
					result = VariantHelper.CopyAsSystemType(result, ASystemType, false);
				} catch (System.Exception ex) {
					object exc = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
					Elrevia.Delphi.System.Unit.FExceptObject = exc;
					// Any failure in either double step, whether reading the value as double or
					// converting the double to the target type, causes a retry through string.
					result = VariantHelper.CastViaString(AValue, ASystemType);
					Elrevia.Delphi.System.Unit.FExceptObject = null;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Negates the value as a double. A NaN or infinite result is turned into an
		/// OverflowException so that it reaches the Boolean fallback below.
		/// </summary>
		[return: Variant]
		private static object NegateAsDouble([System.Runtime.InteropServices.In, Variant] object AValue) {
			object result;
			double temp;
			try {
				// The assignment inside the condition stores the negated value in temp, so each
				// check and the returned value use the same number, for example 2.5 becoming -2.5.
				result = VariantHelper.op_Implicit(!double.IsNaN(temp = -VariantHelper.ToDouble(AValue)) && !double.IsInfinity(temp) ? temp : throw new System.OverflowException());
			} catch (System.Exception ex) {
				object exc = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = exc;
				try {
					// The fallback reads the value as a Boolean, converts it with
					// BooleanAsInteger, negates that in a checked context and narrows it to a
					// byte. If this also fails, the error is reported as "Negative" and the result
					// is Unassigned.
					result = VariantHelper.op_Implicit((byte) checked(-VariantHelper.BooleanAsInteger(VariantHelper.ToBoolean(AValue))));
				} catch (System.Exception e) {
					Elrevia.Delphi.System.Unit.FExceptObject = e;
					VariantHelper.UnhandledOperationException(e, "Negative", AValue);
					result = VariantHelper.Unassigned();
					Elrevia.Delphi.System.Unit.FExceptObject = null;
				}
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}
		
		/// <summary>
		/// Negates the value as a 64-bit integer unless it lies above long.MaxValue, in which case
		/// the result is a double.
		/// </summary>
		[return: Variant]
		private static object NegateAsInt64([System.Runtime.InteropServices.In, Variant] object AValue) {
			object result;
			var temp = default(double);
			// A value above long.MaxValue has no Int64 negation: for example 9223372036854775808
			// becomes -9.223372036854776E18 as a double.
			if (VariantHelper.op_GreaterThan(AValue, VariantHelper.op_Implicit(long.MaxValue))) {
				result = VariantHelper.op_Implicit(!double.IsNaN(temp = -VariantHelper.ToDouble(AValue)) && !double.IsInfinity(temp) ? temp : throw new System.OverflowException());
			} else {
				// In a checked context, negating long.MinValue throws OverflowException, and this
				// method does not catch it.
				result = VariantHelper.op_Implicit(checked(-VariantHelper.ToInt64(AValue)));
			}
			return result;
		}
		
		/// <summary>
		/// Concatenates the string forms of both operands. If either conversion throws, the error
		/// is reported as "Add" and the result is Unassigned.
		/// </summary>
		[return: Variant]
		private static object AddAsString([System.Runtime.InteropServices.In, Variant] object ALeft, [System.Runtime.InteropServices.In, Variant] object ARight) {
			object result;
			try {
				result = VariantHelper.op_Implicit(VariantHelper.ToString(ALeft) + VariantHelper.ToString(ARight));
			} catch (System.Exception ex) {
				Elrevia.Delphi.System.Unit.FExceptObject = ex;
				System.Exception e = ex;
				VariantHelper.UnhandledOperationException(e, "Add", ALeft, ARight);
				result = VariantHelper.Unassigned();
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}
		
		/// <summary>
		/// Adds the operands as doubles and treats a NaN or infinite sum as overflow. For example,
		/// 1e308 + 1e308 gives infinity, which raises OverflowException and enters the catch block.
		/// </summary>
		[return: Variant]
		private static object AddAsDouble([System.Runtime.InteropServices.In, Variant] object ALeft, [System.Runtime.InteropServices.In, Variant] object ARight) {
			var temp = default(double);
			object result;
			try {
				result = VariantHelper.op_Implicit(!double.IsNaN(temp = VariantHelper.ToDouble(ALeft) + VariantHelper.ToDouble(ARight)) && !double.IsInfinity(temp) ? temp : throw new System.OverflowException());
			} catch (System.Exception ex) {
				Elrevia.Delphi.System.Unit.FExceptObject = ex;
				System.Exception e = ex;
				bool isString;
				// After any failure, a VarType of 8 or 22 on either side turns the operation into
				// string concatenation; otherwise the failure is reported as "Add" and the result
				// is Unassigned.
				switch (VariantHelper.VarType(ALeft)) {
					case 8: case 22: {
						isString = true;
					}
					break;
					default: {
						int rightType = VariantHelper.VarType(ARight);
						isString = rightType == 8 || rightType == 22;
					}
					break;
				}
				if (isString) {
					result = VariantHelper.AddAsString(ALeft, ARight);
				} else {
					VariantHelper.UnhandledOperationException(e, "Add", ALeft, ARight);
					result = VariantHelper.Unassigned();
				}
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}
		
		/// <summary>
		/// Adds the operands as decimals and falls back to AddAsDouble when a conversion fails or
		/// the decimal sum overflows.
		/// </summary>
		[return: Variant]
		private static object AddAsDecimal([System.Runtime.InteropServices.In, Variant] object ALeft, [System.Runtime.InteropServices.In, Variant] object ARight) {
			object result;
			try {
				result = VariantHelper.op_Implicit(VariantHelper.ToDecimal(ALeft) + VariantHelper.ToDecimal(ARight));
			} catch (System.Exception ex) {
				object exc = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = exc;
				result = VariantHelper.AddAsDouble(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}
		
		/// <summary>
		/// Begins the addition chain: Int64 first, then decimal, then double, and then string when
		/// a string-typed operand is present. Each step runs only when the one before it throws.
		/// </summary>
		[return: Variant]
		private static object AddAsInt64([System.Runtime.InteropServices.In, Variant] object ALeft, [System.Runtime.InteropServices.In, Variant] object ARight) {
			object result;
			try {
				// The checked addition turns overflow into an exception. For example,
				// long.MaxValue + 1 throws here, and AddAsDecimal returns 9223372036854775808 as a
				// decimal.
				result = VariantHelper.op_Implicit(checked(VariantHelper.ToInt64(ALeft) + VariantHelper.ToInt64(ARight)));
			} catch (System.Exception ex) {
				object exc = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = exc;
				result = VariantHelper.AddAsDecimal(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}
	}
}
