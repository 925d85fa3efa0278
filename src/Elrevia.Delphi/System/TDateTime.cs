/*
 * Wraps one OLE Automation date double, so the struct and the double convert both ways with no
 * loss. Conversions to and from DateTime go through DateTime.ToOADate and DateTime.FromOADate.
 * Parsing and formatting are handed to DateTime. Equality, ordering and hashing all compare the
 * raw double.
 */
using System;
using System.Globalization;

namespace Elrevia.Delphi.System
{
	/// <summary>
	/// Delphi's TDateTime: a real whose integral part counts the days since 1899-12-30 and whose
	/// fraction is the time of day (the OLE Automation date).
	/// </summary>
	[Serializable]
	public struct TDateTime : IComparable, IFormattable
	{
		/// <summary>
		/// The whole state of the value; default(TDateTime) holds 0.0, the epoch day at midnight.
		/// </summary>
		private double FValue;

		public TDateTime(double AValue)
		{
			FValue = AValue;
		}

		public static TDateTime FromOADate(double AValue)
		{
			return new TDateTime(AValue);
		}

		public double ToOADate()
		{
			return FValue;
		}

		/// <summary>Reads a date and/or time written in the current culture.</summary>
		public static TDateTime Parse(string S)
		{
			return (TDateTime)DateTime.Parse(S, CultureInfo.CurrentCulture);
		}

		/// <summary>The nearest whole day number (Delphi's Round on a TDateTime).</summary>
		public static long op_Round(TDateTime AValue)
		{
			// Math.Round rounds halves to even here, so 2.5 gives 2 and 3.5 gives 4. The checked
			// cast throws OverflowException for NaN or for values outside the long range.
			return checked((long)Math.Round(AValue.FValue));
		}

		/// <summary>The time part alone: the fraction of the day.</summary>
		public TDateTime Time()
		{
			// For a date before the epoch the fraction is negative, so Abs makes it positive:
			// -1.25 truncates to -1, leaving -0.25, which becomes 0.25 (6 in the morning).
			return new TDateTime(Math.Abs(FValue - Math.Truncate(FValue)));
		}

		public static explicit operator TDateTime(double AValue)
		{
			return new TDateTime(AValue);
		}

		public static explicit operator TDateTime(int AValue)
		{
			return new TDateTime(AValue);
		}

		public static explicit operator TDateTime(long AValue)
		{
			return new TDateTime(AValue);
		}

		public static explicit operator TDateTime(DateTime AValue)
		{
			return new TDateTime(AValue.ToOADate());
		}

		public static explicit operator double(TDateTime AValue)
		{
			return AValue.FValue;
		}

		public static explicit operator DateTime(TDateTime AValue)
		{
			// DateTime.FromOADate throws ArgumentException when the value is outside the dates
			// DateTime can hold, and so do both ToString overloads, which convert through here.
			return DateTime.FromOADate(AValue.FValue);
		}

		public static bool operator ==(TDateTime ALeft, TDateTime ARight)
		{
			// This is exact double equality, so a NaN value is not equal to itself here or in
			// Equals.
			return ALeft.FValue == ARight.FValue;
		}

		public static bool operator !=(TDateTime ALeft, TDateTime ARight)
		{
			return ALeft.FValue != ARight.FValue;
		}

		public static bool operator <(TDateTime ALeft, TDateTime ARight)
		{
			return ALeft.FValue < ARight.FValue;
		}

		public static bool operator >(TDateTime ALeft, TDateTime ARight)
		{
			return ALeft.FValue > ARight.FValue;
		}

		public static bool operator <=(TDateTime ALeft, TDateTime ARight)
		{
			return ALeft.FValue <= ARight.FValue;
		}

		public static bool operator >=(TDateTime ALeft, TDateTime ARight)
		{
			return ALeft.FValue >= ARight.FValue;
		}

		public override bool Equals(object AObject)
		{
			return AObject is TDateTime && ((TDateTime)AObject).FValue == FValue;
		}

		public override int GetHashCode()
		{
			return FValue.GetHashCode();
		}

		public int CompareTo(object AObject)
		{
			if (AObject == null)
				return 1;
			if (!(AObject is TDateTime))
				throw new ArgumentException();
			// double.CompareTo sorts NaN below every other value, unlike the < and > operators,
			// which are false for NaN.
			return FValue.CompareTo(((TDateTime)AObject).FValue);
		}

		public string ToString(string AFormat, IFormatProvider AProvider)
		{
			return ((DateTime)this).ToString(AFormat, AProvider);
		}

		public override string ToString()
		{
			return ((DateTime)this).ToString();
		}
	}
}
