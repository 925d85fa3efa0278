/*
 * Holds two helpers for a tree view. The first is a timer that carries the node whose selection
 * change waits for the tree view's ChangeDelay. The second holds the window procedure placed on
 * the label editor. Both types run the unit's class constructor before first use, and the nested
 * metaclass creates change timers for a given owner.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.ComCtrls
{
	/// <summary>The timer of a tree view's ChangeDelay: it remembers the node whose selection change waits.</summary>
	internal class TTVChangeTimer : Elrevia.Vcl.ExtCtrls.TTimer
	{
		/// <summary>
		/// Only stored here; the Node property reads and writes it unchanged.
		/// </summary>
		internal TTreeNode FNode;

		static TTVChangeTimer()
		{
			// Forces the unit's class constructor to run first, so unit-level setup is done before
			// any change timer exists.
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		public TTVChangeTimer(Component AOwner) : base(AOwner)
		{
		}

		[Browsable(false)]
		public TTreeNode Node
		{
			get {
				return FNode;
			}
			set {
				FNode = value;
			}
		}

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTTVChangeTimer : Elrevia.Vcl.ExtCtrls.TTimer.MetaTTimer
		{
			public static MetaTTVChangeTimer Instance;
			public MetaTTVChangeTimer()
			{
				FInstanceTypeHandle = typeof(TTVChangeTimer).TypeHandle;
				FClassParent = Elrevia.Vcl.ExtCtrls.TTimer.MetaTTimer.Instance;
			}
			static MetaTTVChangeTimer()
			{
				Instance = new MetaTTVChangeTimer();
				// Instance is created first, then TTVChangeTimer's class constructor runs, so the
				// metaclass singleton is ready before the class it describes is initialised.
				RuntimeHelpers.RunClassConstructor(typeof(TTVChangeTimer).TypeHandle);
			}
			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TTVChangeTimer(AOwner);
			}
		}
	}

	/// <summary>The window procedure instance that a tree view puts on its label editor.</summary>
	internal class TTVEditInstance
	{
		internal Elrevia.Vcl.Windows.TFNWndProc FHandle;

		static TTVEditInstance()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		public TTVEditInstance()
		{
		}

		[Browsable(false)]
		public Elrevia.Vcl.Windows.TFNWndProc Handle
		{
			get {
				return FHandle;
			}
			set {
				FHandle = value;
			}
		}

		public void Free()
		{
			Elrevia.Delphi.System.TObjectHelper.Free(this);
		}
	}
}
