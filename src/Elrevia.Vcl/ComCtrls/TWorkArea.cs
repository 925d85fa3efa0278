/*
 * Describes one work area of a list view as a collection item that holds a rectangle, a display
 * name and a colour. Each setter stores its value and then calls Changed(true) without comparing
 * it to the old value, so every assignment reports a change. New items start with the colour
 * clWindowText.
 */
using Elrevia.Vcl.CommCtrl;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Resources;
using Elrevia.Vcl.Types;

namespace Elrevia.Vcl.ComCtrls
{
	public class TWorkArea : Elrevia.Vcl.Classes.TCollectionItem
	{
		internal TRect FRect;
		internal string FDisplayName;
		internal Elrevia.Vcl.Graphics.TColor FColor;

		internal void SetRect([In] TRect Value)
		{
			FRect = Value;
			Changed(true);
		}

		internal void SetColor([In] Elrevia.Vcl.Graphics.TColor Value)
		{
			FColor = Value;
			Changed(true);
		}

		public TWorkArea(Elrevia.Vcl.Classes.TCollection Collection) : base(Collection)
		{
			FColor = Elrevia.Vcl.Graphics.TColor.clWindowText;
			FDisplayName = "";
		}

		/// <summary>
		/// Display name changes go through the same Changed(true) path as the rectangle and the
		/// colour.
		/// </summary>
		protected internal override void SetDisplayName([In] string Value)
		{
			FDisplayName = Value;
			Changed(true);
		}

		protected internal override string GetDisplayName() => FDisplayName;

		[Browsable(false)]
		public TRect Rect
		{
			get => FRect;
			[param:In] set => SetRect(value);
		}

		[Browsable(false)]
		public Elrevia.Vcl.Graphics.TColor Color
		{
			get => FColor;
			[param:In] set => SetColor(value);
		}

		static TWorkArea() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTWorkArea : Elrevia.Vcl.Classes.TCollectionItem.MetaTCollectionItem
		{
			public static TWorkArea.MetaTWorkArea Instance = new MetaTWorkArea();

			/// <summary>
			/// FClassParent links this metaclass to the TCollectionItem metaclass, which forms the
			/// parent chain.
			/// </summary>
			public MetaTWorkArea()
			{
				FInstanceTypeHandle = typeof(TWorkArea).TypeHandle;
				FClassParent = Elrevia.Vcl.Classes.TCollectionItem.MetaTCollectionItem.Instance;
			}

			static MetaTWorkArea() => RuntimeHelpers.RunClassConstructor(typeof(TWorkArea).TypeHandle);

			public override object __n44d8890f883820620ec58307(Elrevia.Vcl.Classes.TCollection Collection) => new TWorkArea(Collection);
		}
	}
}
