/*
 * Performs the arithmetic, bitwise and logical operators for variant values held as boxed objects.
 * Each operation is tried at one numeric representation and moves to a wider or different one when
 * it fails. Every non-final method converts both operands with the matching To* helper. Any
 * exception is caught and stored in Elrevia.Delphi.System.Unit.FExceptObject while the next
 * representation is tried, then FExceptObject is set to null. The arithmetic chains run Int32 to
 * Int64 to Decimal to Double, and UInt32 to UInt64 to Decimal to Double, while the bitwise chains
 * end at a Boolean form. The Double and Boolean methods are the last step: they report through
 * UnhandledOperationException and return Unassigned() if that call returns.
 */
#pragma warning disable 0108 // Disable the 'x' hides inherited member 'y'. Use new keyword if hiding was intended.
#pragma warning disable 0169 // Disable the 'Field/Method/Event<x> is never used' warning.
#pragma warning disable 0649 // Disable the 'x' Field is never assigned to, and will always have its' default value of y compiler warning.
#pragma warning disable 1574 // Disable unable to find 'codeBase' or 'cref' warnings.
#pragma warning disable 1584 // Disable the 'XML comment has syntactically incorrect cref attribute' warning.
#pragma warning disable 1591 // Disable Missing XML code comments warnings
#pragma warning disable 1998 // Disable warnings caused by async methods without await expression

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Variants
{
	public partial class VariantHelper : Elrevia.Delphi.System.TClassHelperBase
	{
		/// <summary>
		/// Adds as UInt64 with overflow checking; on any failure, including an operand that
		/// ToUInt64 cannot convert, the sum is retried through AddAsDecimal. Example:
		/// UInt64.MaxValue + 1 overflows here and continues as a decimal addition.
		/// </summary>
		[return: Variant]
		private static object AddUInt64([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				// checked makes wraparound raise OverflowException instead of silently producing a
				// small value, and that exception is what triggers the wider retry below.
				result = (object)checked(VariantHelper.ToUInt64(ALeft) + VariantHelper.ToUInt64(ARight));
			}
			catch (Exception ex)
			{
				// A thrown object that is not an Exception reaches this catch wrapped in
				// RuntimeWrappedException; it is unwrapped so FExceptObject holds what was
				// actually thrown.
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				// FExceptObject holds the failure only while the fallback runs; a fallback that
				// fails in turn overwrites it with its own exception and then sets it to null, so
				// after the call it is null rather than this exception.
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.AddAsDecimal(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Adds as Int32 with overflow checking and hands any failure to AddAsInt64. Example:
		/// Int32.MaxValue + 1 = 2147483648 does not fit, so the checked add throws and the Int64
		/// path produces the result.
		/// </summary>
		[return: Variant]
		private static object AddInt32([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)checked(VariantHelper.ToInt32(ALeft) + VariantHelper.ToInt32(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.AddAsInt64(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Unsigned 32-bit addition that moves to AddUInt64, which in turn moves to AddAsDecimal.
		/// Example: 4000000000 + 400000000 exceeds UInt32.MaxValue (4294967295) and comes back as
		/// the UInt64 4400000000.
		/// </summary>
		[return: Variant]
		private static object AddUInt32([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)checked(VariantHelper.ToUInt32(ALeft) + VariantHelper.ToUInt32(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.AddUInt64(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Final step of the subtraction chain. A Double result that is infinite or NaN is turned
		/// into an OverflowException so it is reported rather than returned.
		/// </summary>
		[return: Variant]
		private static object SubtractDouble([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			Double LResult;
			;
			try
			{
				LResult = VariantHelper.ToDouble(ALeft) - VariantHelper.ToDouble(ARight);
				// Example: 1e308 - (-1e308) is positive infinity and is rejected here; two finite
				// operands never give NaN, but infinite or NaN operands can.
				if (Double.IsInfinity(LResult) || Double.IsNaN(LResult))
				{
					throw new OverflowException();
				}
				result = (object)LResult;
			}
			catch (Exception E)
			{
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				// The operation name and both operands are passed for the report. If this call
				// throws, the lines below do not run and FExceptObject keeps E; if it returns, the
				// result is Unassigned().
				VariantHelper.UnhandledOperationException(E, "Subtract", ALeft, ARight);
				result = VariantHelper.Unassigned();
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Decimal subtraction. Decimal arithmetic throws OverflowException when the result leaves
		/// the decimal range of about ±7.9e28, and that case drops to SubtractDouble. A failure
		/// converting an operand with ToDecimal lands there too.
		/// </summary>
		[return: Variant]
		private static object SubtractDecimal([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)(VariantHelper.ToDecimal(ALeft) - VariantHelper.ToDecimal(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.SubtractDouble(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Signed 64-bit subtraction with overflow checking, falling back to SubtractDecimal.
		/// Example: Int64.MinValue - 1 throws here and is retried as a decimal subtraction.
		/// </summary>
		[return: Variant]
		private static object SubtractInt64([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)checked(VariantHelper.ToInt64(ALeft) - VariantHelper.ToInt64(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.SubtractDecimal(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Unsigned 64-bit subtraction also falls to SubtractDecimal, which is how a negative
		/// difference is produced.
		/// </summary>
		[return: Variant]
		private static object SubtractUInt64([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				// Example: 3 - 5 as UInt64 underflows, checked throws, and SubtractDecimal returns
				// -2 as a decimal.
				result = (object)checked(VariantHelper.ToUInt64(ALeft) - VariantHelper.ToUInt64(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.SubtractDecimal(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Entry of the signed chain: Int32, then SubtractInt64, then SubtractDecimal, then
		/// SubtractDouble.
		/// </summary>
		[return: Variant]
		private static object SubtractInt32([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)checked(VariantHelper.ToInt32(ALeft) - VariantHelper.ToInt32(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.SubtractInt64(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Entry of the unsigned chain, with SubtractUInt64 as the next step. Example: 3 - 5 fails
		/// here, fails again as UInt64 and ends as decimal -2, so a negative difference is not
		/// typed as unsigned.
		/// </summary>
		[return: Variant]
		private static object SubtractUInt32([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)checked(VariantHelper.ToUInt32(ALeft) - VariantHelper.ToUInt32(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.SubtractUInt64(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Final step of multiplication, with the same infinity and NaN rule as SubtractDouble.
		/// Example: 1e200 * 1e200 overflows to infinity and is reported, and 0 * infinity gives NaN
		/// and is reported too.
		/// </summary>
		[return: Variant]
		private static object MultiplyDouble([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			Double LResult;
			;
			try
			{
				LResult = VariantHelper.ToDouble(ALeft) * VariantHelper.ToDouble(ARight);
				if (Double.IsInfinity(LResult) || Double.IsNaN(LResult))
				{
					throw new OverflowException();
				}
				result = (object)LResult;
			}
			catch (Exception E)
			{
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				VariantHelper.UnhandledOperationException(E, "Multiply", ALeft, ARight);
				result = VariantHelper.Unassigned();
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Decimal multiplication. A product beyond the decimal range throws and is retried as
		/// Double, where it may still be finite. Example: 1e20 * 1e20 = 1e40 fails as decimal but
		/// returns 1e40 as Double.
		/// </summary>
		[return: Variant]
		private static object MultiplyDecimal([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)(VariantHelper.ToDecimal(ALeft) * VariantHelper.ToDecimal(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.MultiplyDouble(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Signed 64-bit product with overflow checking, retried as decimal on failure.
		/// </summary>
		[return: Variant]
		private static object MultiplyInt64([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)checked(VariantHelper.ToInt64(ALeft) * VariantHelper.ToInt64(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.MultiplyDecimal(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Unsigned 64-bit product; overflow, or an operand that ToUInt64 cannot convert, sends the
		/// pair to MultiplyDecimal.
		/// </summary>
		[return: Variant]
		private static object MultiplyUInt64([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)checked(VariantHelper.ToUInt64(ALeft) * VariantHelper.ToUInt64(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.MultiplyDecimal(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Int32 product that moves to MultiplyInt64 on failure. Example: 50000 * 50000 =
		/// 2500000000 exceeds Int32.MaxValue, so the Int64 step returns it.
		/// </summary>
		[return: Variant]
		private static object MultiplyInt32([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)checked(VariantHelper.ToInt32(ALeft) * VariantHelper.ToInt32(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.MultiplyInt64(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// UInt32 product that moves to MultiplyUInt64 on failure. Example: 70000 * 70000 =
		/// 4900000000 exceeds UInt32.MaxValue and is returned as UInt64.
		/// </summary>
		[return: Variant]
		private static object MultiplyUInt32([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)checked(VariantHelper.ToUInt32(ALeft) * VariantHelper.ToUInt32(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.MultiplyUInt64(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Final step of real division. A zero divisor is sent to VarDivideByZeroError before
		/// dividing, and anything that call throws is caught below and reported as a Divide
		/// failure.
		/// </summary>
		[return: Variant]
		private static object DivideDouble([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			Double LR;
			Double LResult;
			;
			try
			{
				LR = VariantHelper.ToDouble(ARight);
				// Checked before dividing so that a zero divisor reaches VarDivideByZeroError. If
				// that call returns, x / 0 gives infinity or NaN, which the check below turns into
				// OverflowException.
				if (LR == 0)
				{
					VariantHelper.VarDivideByZeroError();
				}
				LResult = VariantHelper.ToDouble(ALeft) / LR;
				if (Double.IsInfinity(LResult) || Double.IsNaN(LResult))
				{
					throw new OverflowException();
				}
				result = (object)LResult;
			}
			catch (Exception E)
			{
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				VariantHelper.UnhandledOperationException(E, "Divide", ALeft, ARight);
				result = VariantHelper.Unassigned();
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Decimal division. A zero divisor throws DivideByZeroException and an out-of-range
		/// quotient throws OverflowException. Both go on to DivideDouble, where the zero divisor
		/// meets VarDivideByZeroError.
		/// </summary>
		[return: Variant]
		private static object DivideDecimal([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)(VariantHelper.ToDecimal(ALeft) / VariantHelper.ToDecimal(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.DivideDouble(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Divides two Int64 values as Double, so the quotient is fractional rather than truncated:
		/// 7 / 2 gives 3.5. Failures, including a zero divisor, go to DivideDecimal and from there
		/// to DivideDouble.
		/// </summary>
		[return: Variant]
		private static object DivideInt64([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			Double L1;
			Double L2;
			Double LResult;
			;
			try
			{
				// The Int64 is converted implicitly to Double on assignment; values beyond 2^53 in
				// magnitude are rounded to the nearest Double.
				L1 = unchecked((Int64)VariantHelper.ToInt64(ALeft));
				if (Double.IsInfinity(L1) || Double.IsNaN(L1))
				{
					throw new OverflowException();
				}
				L2 = unchecked((Int64)VariantHelper.ToInt64(ARight));
				if (Double.IsInfinity(L2) || Double.IsNaN(L2))
				{
					throw new OverflowException();
				}
				// A zero L2 gives infinity, or NaN when L1 is also zero, and the check below turns
				// either into OverflowException. Example: 5 / 0 is infinite, so the work passes to
				// DivideDecimal, which throws DivideByZeroException and hands on to DivideDouble.
				LResult = L1 / L2;
				if (Double.IsInfinity(LResult) || Double.IsNaN(LResult))
				{
					throw new OverflowException();
				}
				result = (object)LResult;
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.DivideDecimal(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Unsigned counterpart of DivideInt64. Both operands become Double and the quotient is a
		/// Double. Zero divisors and conversion failures continue at DivideDecimal.
		/// </summary>
		[return: Variant]
		private static object DivideUInt64([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			Double L1;
			Double L2;
			Double LResult;
			;
			try
			{
				L1 = unchecked((UInt64)VariantHelper.ToUInt64(ALeft));
				if (Double.IsInfinity(L1) || Double.IsNaN(L1))
				{
					throw new OverflowException();
				}
				L2 = unchecked((UInt64)VariantHelper.ToUInt64(ARight));
				if (Double.IsInfinity(L2) || Double.IsNaN(L2))
				{
					throw new OverflowException();
				}
				LResult = L1 / L2;
				if (Double.IsInfinity(LResult) || Double.IsNaN(LResult))
				{
					throw new OverflowException();
				}
				result = (object)LResult;
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.DivideDecimal(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Int32 operands are widened to Double before dividing, so no integer division happens
		/// here: -7 / 2 gives -3.5. An infinite or NaN quotient, or a failed conversion, moves on
		/// to DivideInt64.
		/// </summary>
		[return: Variant]
		private static object DivideInt32([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			Double LResult;
			;
			try
			{
				LResult = (Double)VariantHelper.ToInt32(ALeft) / (Double)VariantHelper.ToInt32(ARight);
				if (Double.IsInfinity(LResult) || Double.IsNaN(LResult))
				{
					throw new OverflowException();
				}
				result = (object)LResult;
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.DivideInt64(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Unsigned counterpart of DivideInt32, falling back to DivideUInt64.
		/// </summary>
		[return: Variant]
		private static object DivideUInt32([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			Double LResult;
			;
			try
			{
				LResult = (Double)VariantHelper.ToUInt32(ALeft) / (Double)VariantHelper.ToUInt32(ARight);
				if (Double.IsInfinity(LResult) || Double.IsNaN(LResult))
				{
					throw new OverflowException();
				}
				result = (object)LResult;
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.DivideUInt64(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Final step of integer division. The zero check sends a zero divisor to
		/// VarDivideByZeroError, and the Double quotient is passed through Unit.Int before boxing.
		/// </summary>
		[return: Variant]
		private static object IntDivideDouble([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			Double LR;
			;
			try
			{
				LR = VariantHelper.ToDouble(ARight);
				if (LR == 0)
				{
					VariantHelper.VarDivideByZeroError();
				}
				result = (object)Elrevia.Delphi.System.Unit.Int(VariantHelper.ToDouble(ALeft) / LR);
			}
			catch (Exception E)
			{
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				VariantHelper.UnhandledOperationException(E, "IntDivide", ALeft, ARight);
				result = VariantHelper.Unassigned();
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Decimal integer division: the exact decimal quotient is cut toward zero by
		/// Decimal.Truncate. Example: -7 / 2 = -3.5 truncates to -3. Division by zero or overflow
		/// moves to IntDivideDouble.
		/// </summary>
		[return: Variant]
		private static object IntDivideDecimal([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)Decimal.Truncate(VariantHelper.ToDecimal(ALeft) / VariantHelper.ToDecimal(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.IntDivideDouble(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Int64 integer division uses C# integer /, which truncates toward zero. A zero divisor
		/// throws DivideByZeroException and is retried through IntDivideDecimal.
		/// </summary>
		[return: Variant]
		private static object IntDivideInt64([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)(VariantHelper.ToInt64(ALeft) / VariantHelper.ToInt64(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.IntDivideDecimal(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Unsigned 64-bit integer division, continuing at IntDivideDecimal when it fails.
		/// </summary>
		[return: Variant]
		private static object IntDivideUInt64([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)(VariantHelper.ToUInt64(ALeft) / VariantHelper.ToUInt64(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.IntDivideDecimal(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Int32 integer division that moves to IntDivideInt64 on failure. Example: 7 / 2 gives 3
		/// and -7 / 2 gives -3. 7 / 0 throws DivideByZeroException and passes through Int64,
		/// Decimal and Double before reaching VarDivideByZeroError.
		/// </summary>
		[return: Variant]
		private static object IntDivideInt32([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)(VariantHelper.ToInt32(ALeft) / VariantHelper.ToInt32(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.IntDivideInt64(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Unsigned 32-bit integer division that moves to IntDivideUInt64 on failure.
		/// </summary>
		[return: Variant]
		private static object IntDivideUInt32([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)(VariantHelper.ToUInt32(ALeft) / VariantHelper.ToUInt32(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.IntDivideUInt64(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Final step of the modulus chain. A zero divisor goes to VarDivideByZeroError, and the
		/// remainder comes from Elrevia.Vcl.Math.Unit.IEEERemainder.
		/// </summary>
		[return: Variant]
		private static object ModulusDouble([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			Double LR;
			;
			try
			{
				LR = VariantHelper.ToDouble(ARight);
				if (LR == 0)
				{
					VariantHelper.VarDivideByZeroError();
				}
				result = (object)Elrevia.Vcl.Math.Unit.IEEERemainder(VariantHelper.ToDouble(ALeft), LR);
			}
			catch (Exception E)
			{
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				VariantHelper.UnhandledOperationException(E, "IntDivide", ALeft, ARight);
				result = VariantHelper.Unassigned();
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Decimal remainder with C# %, whose sign follows the dividend: -7 % 3 gives -1 and 7 % -3
		/// gives 1. A zero divisor throws and moves on to ModulusDouble.
		/// </summary>
		[return: Variant]
		private static object ModulusDecimal([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)(VariantHelper.ToDecimal(ALeft) % VariantHelper.ToDecimal(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.ModulusDouble(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Int64 remainder, retried as decimal on failure such as a zero divisor.
		/// </summary>
		[return: Variant]
		private static object ModulusInt64([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)(VariantHelper.ToInt64(ALeft) % VariantHelper.ToInt64(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.ModulusDecimal(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Unsigned 64-bit remainder, retried as decimal on failure.
		/// </summary>
		[return: Variant]
		private static object ModulusUInt64([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)(VariantHelper.ToUInt64(ALeft) % VariantHelper.ToUInt64(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.ModulusDecimal(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Int32 remainder that passes through ModulusInt64, ModulusDecimal and ModulusDouble on
		/// failure. Example: 10 % 3 gives 1, while 10 % 0 throws DivideByZeroException at each
		/// integer and decimal step.
		/// </summary>
		[return: Variant]
		private static object ModulusInt32([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)(VariantHelper.ToInt32(ALeft) % VariantHelper.ToInt32(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.ModulusInt64(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Unsigned 32-bit remainder that moves to ModulusUInt64 on failure.
		/// </summary>
		[return: Variant]
		private static object ModulusUInt32([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)(VariantHelper.ToUInt32(ALeft) % VariantHelper.ToUInt32(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.ModulusUInt64(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Final step of the not chain. The conditional yields the same value as
		/// !ToBoolean(AValue), boxed as a bool. A value that does not convert is reported as
		/// "LogicalNot".
		/// </summary>
		[return: Variant]
		private static object LogicalNotBoolean([In] [Variant] object AValue)
		{
			object result;
			;
			try
			{
				result = (object)(!VariantHelper.ToBoolean(AValue) ? true : false);
			}
			catch (Exception E)
			{
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				VariantHelper.UnhandledOperationException(E, "LogicalNot", AValue);
				result = VariantHelper.Unassigned();
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Bitwise complement as Int64, so ~0 gives -1 and ~5 gives -6. A value that ToInt64
		/// rejects is tried as a Boolean instead.
		/// </summary>
		[return: Variant]
		private static object NotInt64([In] [Variant] object AValue)
		{
			object result;
			;
			try
			{
				result = (object)(~VariantHelper.ToInt64(AValue));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.LogicalNotBoolean(AValue);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Bitwise complement for signed values. AValueVarType chooses the width so the result
		/// keeps the operand's size. Codes not listed go to NotInt64, and a failure in a listed
		/// case also ends in NotInt64.
		/// </summary>
		[return: Variant]
		private static object NotSigned([In] [Variant] object AValue, Int32 AValueVarType)
		{
			object result;
			;
			try
			{
				switch (AValueVarType)
				{
					case 2:
					{
						// ~ on a short yields an int, so the result is cast back to Int16, and
						// unchecked lets the cast keep the low 16 bits. Example: ~(Int16)5 is int
						// -6 and stays -6 as Int16.
						result = (object)unchecked((Int16)(~VariantHelper.ToInt16(AValue)));
						break;
					}
					case 3:
					{
						result = (object)(~VariantHelper.ToInt32(AValue));
						break;
					}
					case 16:
					{
						// Same widening rule for SByte: ~(SByte)0 is int -1 and is stored as SByte
						// -1.
						result = (object)unchecked((SByte)(~VariantHelper.ToSByte(AValue)));
						break;
					}
					default:
					{
						result = VariantHelper.NotInt64(AValue);
						break;
					}
				}
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.NotInt64(AValue);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Unsigned 64-bit complement: ~0 gives UInt64.MaxValue. A failure, such as a value that
		/// ToUInt64 does not accept, is retried through the signed NotInt64.
		/// </summary>
		[return: Variant]
		private static object NotUInt64([In] [Variant] object AValue)
		{
			object result;
			;
			try
			{
				result = (object)(~VariantHelper.ToUInt64(AValue));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.NotInt64(AValue);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Bitwise complement for unsigned values, with the width chosen by AValueVarType as in
		/// NotSigned. Other codes and any failure go to NotUInt64.
		/// </summary>
		[return: Variant]
		private static object NotUnsigned([In] [Variant] object AValue, Int32 AValueVarType)
		{
			object result;
			;
			try
			{
				switch (AValueVarType)
				{
					case 17:
					{
						// ~ on a byte yields a negative int, so the unchecked cast keeps the low 8
						// bits. Example: ~(Byte)5 is int -6, which becomes 250 as Byte.
						result = (object)unchecked((Byte)(~VariantHelper.ToByte(AValue)));
						break;
					}
					case 18:
					{
						// Same for UInt16: ~(UInt16)0 is int -1 and becomes 65535.
						result = (object)unchecked((UInt16)(~VariantHelper.ToUInt16(AValue)));
						break;
					}
					case 19:
					{
						// ~ on UInt32 already stays UInt32, so no cast is needed: ~0u gives
						// 4294967295.
						result = (object)(~VariantHelper.ToUInt32(AValue));
						break;
					}
					default:
					{
						result = VariantHelper.NotUInt64(AValue);
						break;
					}
				}
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.NotUInt64(AValue);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Final step of the and chain. &amp;&amp; short-circuits, so when ALeft converts to false,
		/// ARight is never converted and cannot raise an error here.
		/// </summary>
		[return: Variant]
		private static object AndBoolean([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)(VariantHelper.ToBoolean(ALeft) && VariantHelper.ToBoolean(ARight) ? true : false);
			}
			catch (Exception E)
			{
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				VariantHelper.UnhandledOperationException(E, "LogicalAnd", ALeft, ARight);
				result = VariantHelper.Unassigned();
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Bitwise and of two Int64 values; for example, -1 &amp; 255 gives 255. On failure the
		/// operands are retried as Booleans.
		/// </summary>
		[return: Variant]
		private static object AndInt64([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)(VariantHelper.ToInt64(ALeft) & VariantHelper.ToInt64(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.AndBoolean(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Int32 bitwise and that moves to AndInt64 on failure.
		/// </summary>
		[return: Variant]
		private static object AndInt32([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)(VariantHelper.ToInt32(ALeft) & VariantHelper.ToInt32(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.AndInt64(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// UInt64 bitwise and. On failure the chain continues at the signed AndInt32, then
		/// AndInt64, then AndBoolean.
		/// </summary>
		[return: Variant]
		private static object AndUInt64([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)(VariantHelper.ToUInt64(ALeft) & VariantHelper.ToUInt64(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.AndInt32(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Entry of the unsigned and chain, which moves to AndUInt64 on failure. Example: 12 &amp;
		/// 10 gives 8 as UInt32.
		/// </summary>
		[return: Variant]
		private static object AndUInt32([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)(VariantHelper.ToUInt32(ALeft) & VariantHelper.ToUInt32(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.AndUInt64(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Final step of the or chain. || short-circuits, so ARight is not converted when ALeft
		/// converts to true.
		/// </summary>
		[return: Variant]
		private static object OrBoolean([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)(VariantHelper.ToBoolean(ALeft) || VariantHelper.ToBoolean(ARight) ? true : false);
			}
			catch (Exception E)
			{
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				VariantHelper.UnhandledOperationException(E, "LogicalOr", ALeft, ARight);
				result = VariantHelper.Unassigned();
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Bitwise or of two Int64 values. On failure they are retried as Booleans through
		/// OrBoolean.
		/// </summary>
		[return: Variant]
		private static object OrInt64([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)(VariantHelper.ToInt64(ALeft) | VariantHelper.ToInt64(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.OrBoolean(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// Int32 bitwise or that moves to OrInt64 on failure. Example: 12 | 3 gives 15.
		/// </summary>
		[return: Variant]
		private static object OrInt32([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)(VariantHelper.ToInt32(ALeft) | VariantHelper.ToInt32(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.OrInt64(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}

		/// <summary>
		/// UInt64 bitwise or. On failure the chain goes to OrInt32, OrInt64 and OrBoolean in turn.
		/// </summary>
		[return: Variant]
		private static object OrUInt64([In] [Variant] object ALeft, [In] [Variant] object ARight)
		{
			object result;
			;
			try
			{
				result = (object)(VariantHelper.ToUInt64(ALeft) | VariantHelper.ToUInt64(ARight));
			}
			catch (Exception ex)
			{
				System.Object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.FExceptObject = E;
				result = VariantHelper.OrInt32(ALeft, ARight);
				Elrevia.Delphi.System.Unit.FExceptObject = null;
			}
			return result;
		}
	}
}

#pragma warning restore 0108
#pragma warning restore 0169
#pragma warning restore 0649
#pragma warning restore 1574
#pragma warning restore 1584
#pragma warning restore 1591
#pragma warning restore 1998
