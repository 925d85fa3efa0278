using System;
using System.Globalization;

namespace Elrevia.Delphi.System
{
	/// <summary>
	/// Delphi's Currency: a fixed-point number with four decimal places, held as a 64-bit integer
	/// scaled by 10000 (the layout of the OLE Automation currency).
	/// </summary>
	[Serializable]
	public struct Currency : IComparable, IFormattable
	{
		/// <summary>
		/// Values are stored times 10000, so 1.5 is held as 15000.
		/// </summary>
		private const long Scale = 10000;
		private long FValue;

		private Currency(long AScaledValue)
		{
			FValue = AScaledValue;
		}

		/// <summary>A Currency from its 64-bit scaled value.</summary>
		public static Currency FromOACurrency(long AValue)
		{
			return new Currency(AValue);
		}

		/// <summary>The 64-bit scaled value.</summary>
		public long ToOACurrency()
		{
			return FValue;
		}

		/// <summary>A Currency from the 8 bytes of its scaled value (little endian).</summary>
		public static Currency FromBytes(byte[] ABytes)
		{
			// Reads the first 8 bytes; a shorter array throws ArgumentException.
			return new Currency(BitConverter.ToInt64(ABytes, 0));
		}

		/// <summary>The 8 bytes of the scaled value (little endian).</summary>
		public static byte[] ToBytes(Currency AValue)
		{
			return BitConverter.GetBytes(AValue.FValue);
		}

		/// <summary>The nearest whole number, halves to even (Delphi's Round on a Currency).</summary>
		public static long op_Round(Currency AValue)
		{
			// Halves go to the even neighbour: 2.5 gives 2 and 3.5 gives 4.
			return decimal.ToInt64(Math.Round((decimal)AValue, 0, MidpointRounding.ToEven));
		}

		/// <summary>The format string of the general format: no trailing zeros, at most four decimals.</summary>
		public string GeneralFormatString()
		{
			return "0.####";
		}

		public static bool TryParse(string S, NumberStyles AStyle, IFormatProvider AProvider, out Currency AValue)
		{
			decimal D;
			// AValue is zero whenever false is returned.
			AValue = default(Currency);
			if (!decimal.TryParse(S, AStyle, AProvider, out D))
				return false;
			try
			{
				// Values outside the currency range throw OverflowException here.
				AValue = (Currency)D;
			}
			catch (OverflowException)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// The int is widened to long first. int.MaxValue * 10000 is about 2.1e13, so this cannot
		/// overflow.
		/// </summary>
		public static explicit operator Currency(int AValue)
		{
			return new Currency(AValue * Scale);
		}

		public static explicit operator Currency(long AValue)
		{
			// Throws OverflowException beyond about ±922,337,203,685,477.
			return new Currency(checked(AValue * Scale));
		}

		public static explicit operator Currency(double AValue)
		{
			// Scales, then rounds halves to even: 0.00005 becomes 0.5, which rounds to 0. NaN and
			// out-of-range values throw OverflowException.
			return new Currency(checked((long)Math.Round(AValue * Scale, MidpointRounding.ToEven)));
		}

		public static explicit operator Currency(decimal AValue)
		{
			// Rounds to four decimals and throws OverflowException out of range.
			return new Currency(decimal.ToOACurrency(AValue));
		}

		public static explicit operator double(Currency AValue)
		{
			return (double)AValue.FValue / Scale;
		}

		public static explicit operator decimal(Currency AValue)
		{
			return decimal.FromOACurrency(AValue.FValue);
		}

		public static Currency operator -(Currency AValue)
		{
			// Negating long.MinValue throws OverflowException.
			return new Currency(checked(-AValue.FValue));
		}

		public static bool operator ==(Currency ALeft, Currency ARight)
		{
			return ALeft.FValue == ARight.FValue;
		}

		public static bool operator !=(Currency ALeft, Currency ARight)
		{
			return ALeft.FValue != ARight.FValue;
		}

		public static bool operator <(Currency ALeft, Currency ARight)
		{
			return ALeft.FValue < ARight.FValue;
		}

		public static bool operator >(Currency ALeft, Currency ARight)
		{
			return ALeft.FValue > ARight.FValue;
		}

		public static bool operator <=(Currency ALeft, Currency ARight)
		{
			return ALeft.FValue <= ARight.FValue;
		}

		public static bool operator >=(Currency ALeft, Currency ARight)
		{
			return ALeft.FValue >= ARight.FValue;
		}

		public override bool Equals(object AObject)
		{
			return AObject is Currency && ((Currency)AObject).FValue == FValue;
		}

		public override int GetHashCode()
		{
			return FValue.GetHashCode();
		}

		public int CompareTo(object AObject)
		{
			// Null sorts before every Currency.
			if (AObject == null)
				return 1;
			if (!(AObject is Currency))
				throw new ArgumentException();
			return FValue.CompareTo(((Currency)AObject).FValue);
		}

		public string ToString(string AFormat, IFormatProvider AProvider)
		{
			return ((decimal)this).ToString(AFormat, AProvider);
		}

		public override string ToString()
		{
			// With "0.####", 1.5 prints as "1.5" and 2 prints as "2".
			return ToString(GeneralFormatString(), CultureInfo.CurrentCulture);
		}
	}
}
