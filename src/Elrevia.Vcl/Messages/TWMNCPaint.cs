using System;
using System.ComponentModel;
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

namespace Elrevia.Vcl.Messages
{
	/// <summary>
	/// Native Class Type
	/// <para>
	/// Delphi Class Name is TWMNCPaint
	/// </para>
	/// </summary>
	public class TWMNCPaint : TWMNoParams
	{
		// Properties
		[Browsable(false)]
		public uint RGN
		{
			// Handle of the update region. The value 1 stands for the whole frame rather than a
			// real region, so check for it before handing the value to region functions.
			[return: HRGN]
			get {return GetWParamHRGN();}
  			[param: In]
			[param: HRGN]
			set {SetWParamHRGN(value);}
		}

        public TWMNCPaint()
            : base()
        {
        }

        public TWMNCPaint(TMessage Message)
            : base(Message)
        {
        }

        // Meta-data
        /// <summary>
		/// Represents a Delphi Class Desc.
		/// <para>
		/// A Class Descriptor Wrapper for TWMNCPaint.
		/// </para>
        /// </summary> 
        [System.CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
		public class MetaTWMNCPaint : TWMNoParams.MetaTWMNoParams
		{
    		/// <summary>
    		/// Global Instance of TWMNCPaint.MetaTWMNCPaint
    		/// </summary>
    		public static TWMNCPaint.MetaTWMNCPaint Instance;

            // Constructor
            public MetaTWMNCPaint() 
			    	:base()
			{
				FInstanceTypeHandle = typeof(TWMNCPaint).TypeHandle;
				// The parent descriptor's Instance is initialized before this read, so the chain
				// of class parents is built from the root down.
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			///<summary>
			/// A static constructor that is used if not already triggered.
			///</summary>
			static MetaTWMNCPaint() 
			{
				// Instance is assigned before TWMNCPaint's class constructor, and through it
				// Unit's, is forced to run.
				Instance = new TWMNCPaint.MetaTWMNCPaint();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMNCPaint).TypeHandle);
			}
			public override object __n44d8890f883820620ec58307()
			{
				return new TWMNCPaint();
			}
			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMNCPaint(Message);
			}

        } // end of class TWMNCPaint.MetaTWMNCPaint

        /// <summary>
        /// A Static Constructor used to trigger initialization of global data.
        /// </summary>
	    static TWMNCPaint()
	    {
			  System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }	
	}  // end of class TWMNCPaint
}  // end of namespace Elrevia.Vcl.Messages
