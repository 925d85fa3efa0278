using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.ComCtrls
{
	[StructLayout(LayoutKind.Auto)]
	internal struct TNodeCache
	{
		public TTreeNode CacheNode;
		public int CacheIndex;
		/// <summary>
		/// Forces the Unit class constructor to run before this struct is first used, so unit-level
		/// state is initialised by then.
		/// </summary>
		static TNodeCache()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}

	/// <summary>
	/// The fixed part of a node as TTreeNode.WriteNodeData streams it; the node's text follows it. Data goes through
	/// unmanaged memory as an interface pointer, which keeps the object (Mono's default for an object field does not).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct TNodeInfo
	{
		public int ImageIndex;
		public int SelectedIndex;
		public int StateIndex;
		public int OverlayIndex;
		[MarshalAs(UnmanagedType.IUnknown)]
		public object Data;
		public int Count;
		public byte TextLen;
		static TNodeInfo()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}

	/// <summary>
	/// Passed through a GCHandle as the sort lParam; CustomTreeViewSort reads the comparison
	/// delegate and its user data back out of it.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct TTVCompareWrapper
	{
		public TTVCompareProc SortProc;
		public object Data;
		static TTVCompareWrapper()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}

	public class TTreeNodeClass : Elrevia.Delphi.System.TAliasTypeBase
	{
		public TTreeNodeClass()
		{
		}

		public System.Type GetOriginalType()
		{
			return typeof(TTreeNode.MetaTTreeNode);
		}
	}
}
