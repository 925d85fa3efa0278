/*
 * Pairs a list-view compare procedure with caller data so both travel together as one value.
 */
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.ComCtrls
{

[StructLayout(LayoutKind.Auto)]
internal struct TLVCompareWrapper
{
	public TLVCompareProc SortProc;
	public object Data;
	static TLVCompareWrapper()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
	}
}

}
