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

namespace Elrevia.Vcl.Controls
{
	/// <summary>
	/// Native Class Type
	/// <para>
	/// Delphi Class Name is TCMCancelMode
	/// </para>
	/// </summary>
	public class TCMCancelMode : TCMControlMsg
	{
		// Properties
		[Browsable(false)]
		public TControl Sender
		{
			// Sender is kept in TCMControlMsg's control slot, so the getter and setter touch
			// nothing else.
			get {return GetControl();}
  			[param: In]
			set {SetControl(value);}
		}

        public TCMCancelMode()
            : base()
        {
        }

        public TCMCancelMode(TMessage Message)
            : base(Message)
        {
        }

        // Meta-data
        /// <summary>
		/// Represents a Delphi Class Desc.
		/// <para>
		/// A Class Descriptor Wrapper for TCMCancelMode.
		/// </para>
        /// </summary> 
        [System.CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
		public class MetaTCMCancelMode : TCMControlMsg.MetaTCMControlMsg
		{
    		/// <summary>
    		/// Global Instance of TCMCancelMode.MetaTCMCancelMode
    		/// </summary>
    		public static TCMCancelMode.MetaTCMCancelMode Instance;

            // Constructor
            public MetaTCMCancelMode() 
			    	:base()
			{
				FInstanceTypeHandle = typeof(TCMCancelMode).TypeHandle;
				// Links to the parent message's descriptor. Reading its Instance triggers that
				// class's static constructor if it has not run yet.
				FClassParent = TCMControlMsg.MetaTCMControlMsg.Instance;
			}

			///<summary>
			/// A static constructor that is used if not already triggered.
			///</summary>
			static MetaTCMCancelMode() 
			{
				// Instance is assigned first. Forcing the class constructor of TCMCancelMode then
				// also runs Unit's initialisation, before any TCMCancelMode is built through this
				// descriptor.
				Instance = new TCMCancelMode.MetaTCMCancelMode();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCMCancelMode).TypeHandle);
			}
			/// <summary>
			/// Both overloads return a new TCMCancelMode. The second wraps the given TMessage
			/// instead of starting from an empty one.
			/// </summary>
			public override object __n44d8890f883820620ec58307()
			{
				return new TCMCancelMode();
			}
			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TCMCancelMode(Message);
			}

        } // end of class TCMCancelMode.MetaTCMCancelMode

        /// <summary>
        /// A Static Constructor used to trigger initialization of global data.
        /// </summary>
	    static TCMCancelMode()
	    {
			  // Unit's static data must be initialised before the first instance of this message
			  // exists.
			  System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }	
	}  // end of class TCMCancelMode
}  // end of namespace Elrevia.Vcl.Controls
