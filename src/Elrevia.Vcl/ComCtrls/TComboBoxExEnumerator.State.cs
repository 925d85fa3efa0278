/*
 * Holds the enumeration state of `TComboBoxExEnumerator`, which is the item list and the current
 * position. The explicit `UCOMIEnumString` members pass `Next` and `Clone` on to the class's own
 * methods with the same name.
 */
namespace Elrevia.Vcl.ComCtrls
{
	using System.Runtime.InteropServices;

	internal partial class TComboBoxExEnumerator
	{
		internal TComboExItems FItems;
		internal int FCurrentIndex;

		int UCOMIEnumString.Next(int celt, [Out, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr, SizeParamIndex = 0)] string[] rgelt, out int pceltFetched)
		{
			return Next(celt, rgelt, out pceltFetched);
		}

		void UCOMIEnumString.Clone(out UCOMIEnumString ppenum)
		{
			Clone(out ppenum);
		}

		protected internal partial class MetaTComboBoxExEnumerator
		{
			public static MetaTComboBoxExEnumerator apd;
		}
	}
}
