/*
 * A windowed control that paints its own non-client border. Three fields choose which sides get an
 * edge and the inner and outer edge styles, and each setter rebuilds the window handle when the
 * value changes. On WM_NCPAINT it takes a window DC, lets NCPaint draw the edge and fill the
 * frame, then releases the DC. Border and Ctl3D change messages also rebuild the window, and the
 * nested descriptor creates instances from an owner.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.ActnList;
using Elrevia.Vcl.ComCtrls;
using Elrevia.Vcl.CommCtrl;
using Elrevia.Vcl.Consts;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.ExtCtrls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Themes;
using Elrevia.Vcl.ToolWin;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.ToolWin
{
	/// <summary>
	/// Native Window Type
	/// <para>
	/// Delphi Class Name is TToolWindow
	/// </para>
	/// </summary>
	public class TToolWindow : TWinControl
	{
		// Fields
		internal TEdgeBorders FEdgeBorders;
		internal TEdgeStyle FEdgeInner;
		internal TEdgeStyle FEdgeOuter;

		// Methods
		internal void SetEdgeBorders(TEdgeBorders Value)
		{
			// Equal values are ignored, so assigning the current setting does not rebuild the
			// window handle.
			if (FEdgeBorders != Value)
			{
				FEdgeBorders = Value;
				RecreateWnd();
			}
		}

		internal void SetEdgeInner(TEdgeStyle Value)
		{
			if (FEdgeInner != Value)
			{
				FEdgeInner = Value;
				RecreateWnd();
			}
		}

		internal void SetEdgeOuter(TEdgeStyle Value)
		{
			if (FEdgeOuter != Value)
			{
				FEdgeOuter = Value;
				RecreateWnd();
			}
		}

		/// <summary>
		/// Paints only the non-client frame, in window-DC coordinates, leaving the client area
		/// untouched.
		/// </summary>
		protected internal virtual void NCPaint([HDC] uint DC)
		{
			uint			   DrawFlags;
			uint			   EdgeFlags;
			TRect			   R;
			TRect			   R1;

			Elrevia.Vcl.Windows.Unit.GetClientRect(Handle, out R1);
			Elrevia.Vcl.Windows.Unit.GetWindowRect(Handle, out R);
			// Maps the screen rectangle into client coordinates (2 points = one rectangle).
			// Example: window at screen (100,100) and client origin at (102,102) give R.Left =
			// R.Top = -2.
			Elrevia.Vcl.Windows.Unit.MapWindowPoints(0, Handle, ref R, 2);
			// Shifts the client rectangle into window coordinates; in the example it moves by +2
			// and starts at (2,2).
			Elrevia.Vcl.Windows.Unit.OffsetRect(ref R1, -R.Left, -R.Top);
			// Keeps the client area out of the clip region so the drawing below cannot overwrite
			// it.
			Elrevia.Vcl.Windows.Unit.ExcludeClipRect(DC, R1.Left, R1.Top, R1.Right, R1.Bottom);
			// Moves R to start at (0,0), so it covers the whole window in window-DC coordinates.
			Elrevia.Vcl.Windows.Unit.OffsetRect(ref R, -R.Left, -R.Top);
			// Both tables are indexed by the enum's ordinal, and their entries are OR-ed into one
			// style value.
			DrawFlags = ((uint)Unit.InnerStyles[((int)(System.Byte)FEdgeInner)] | (uint)Unit.OuterStyles[((int)(System.Byte)FEdgeOuter)]);
			// The selected sides are OR-ed with the Ctl3DStyles entry for the current Ctl3D state
			// and with the constant flag.
			EdgeFlags = (uint)((byte)FEdgeBorders | Unit.Ctl3DStyles[Ctl3D ? 1 : 0] | 8192);
			Elrevia.Vcl.Windows.Unit.DrawEdge(DC, ref R, DrawFlags, EdgeFlags);
			// Clips to R as it stands after DrawEdge, then fills it with the control's brush,
			// painting the frame between the edge and the client area.
			Elrevia.Vcl.Windows.Unit.IntersectClipRect(DC, R.Left, R.Top, R.Right, R.Bottom);
			Elrevia.Vcl.Windows.Unit.FillRect(DC, ref R, Brush.Handle);
		}

		[MessageMethod(Elrevia.Vcl.Messages.Unit.WM_NCPAINT)]
		protected internal virtual void WMNCPaint(ref TWMNCPaint Message)
		{
			uint DC;

			DC = Elrevia.Vcl.Windows.Unit.GetWindowDC(Handle);
			try
			{
				NCPaint(DC);
			}
			finally
			{
				// In a finally block, so the window DC is released even if NCPaint throws.
				Elrevia.Vcl.Windows.Unit.ReleaseDC(Handle, DC);
			}
		}

		[MessageMethod(Elrevia.Vcl.Controls.Unit.CM_BORDERCHANGED)]
		protected internal virtual void CMBorderChanged(ref TMessage Message)
		{
    		// Rebuilds the window so the frame is recalculated, then lets the base class handle
    		// the message.
    		RecreateWnd(); base.CMBorderChanged(ref Message);
		}

		[MessageMethod(Elrevia.Vcl.Controls.Unit.CM_CTL3DCHANGED)]
		protected internal virtual void CMCtl3DChanged(ref TMessage Message)
		{
			base.CMCtl3DChanged(ref Message);
			// Ctl3D only feeds EdgeFlags in NCPaint; with no sides selected, nothing changes and
			// no rebuild is needed.
			if (FEdgeBorders != 0)
			{
				RecreateWnd();
			}
		}

        public TToolWindow(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
		    // By default all four sides get an edge, with a raised inner and a lowered outer
		    // style.
		    FEdgeBorders = TEdgeBorders.ebLeft | TEdgeBorders.ebTop | TEdgeBorders.ebRight | TEdgeBorders.ebBottom;
		    FEdgeInner = TEdgeStyle.esRaised;
		    FEdgeOuter = TEdgeStyle.esLowered;
        }

		// Properties
		[Browsable(false)]
		public TEdgeBorders EdgeBorders
		{
			get {return FEdgeBorders;}
  			set {SetEdgeBorders(value);}
		}

		[Browsable(false)]
		public TEdgeStyle EdgeInner
		{
			get {return FEdgeInner;}
  			set {SetEdgeInner(value);}
		}

		[Browsable(false)]
		public TEdgeStyle EdgeOuter
		{
			get {return FEdgeOuter;}
  			set {SetEdgeOuter(value);}
		}

        // Meta-data
        /// <summary>
		/// Represents a Delphi Class Desc.
		/// <para>
		/// A Class Descriptor Wrapper for TToolWindow.
		/// </para>
        /// </summary> 
        [System.CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
		public class MetaTToolWindow : TWinControl.MetaClass
		{
    		/// <summary>
    		/// Global Instance of TToolWindow.MetaTToolWindow
    		/// </summary>
    		public static TToolWindow.MetaTToolWindow Instance;

            // Constructor
            public MetaTToolWindow() 
			    	:base()
			{
				FInstanceTypeHandle = typeof(TToolWindow).TypeHandle;
				FClassParent = TWinControl.MetaClass.Instance;
			}

			///<summary>
			/// A static constructor that is used if not already triggered.
			///</summary>
			static MetaTToolWindow() 
			{
				Instance = new TToolWindow.MetaTToolWindow();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TToolWindow).TypeHandle);
			}

			///<summary>
			/// A virtual method to Create TObject objects from a class descriptor.
			///</summary>
			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
				// Lets code that holds only the descriptor create a TToolWindow for a given owner.
				return new TToolWindow(AOwner);
			}

        } // end of class TToolWindow.MetaTToolWindow

        /// <summary>
        /// A Static Constructor used to trigger initialization of global data.
        /// </summary>
	    static TToolWindow()
	    {
			  // Runs Unit's class constructor before this class is first used.
			  System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }	
	}  // end of class TToolWindow
}  // end of namespace Elrevia.Vcl.ToolWin
