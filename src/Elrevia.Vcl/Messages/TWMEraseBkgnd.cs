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
	/// Delphi Class Name is TWMEraseBkgnd
	/// </para>
	/// </summary>
	public class TWMEraseBkgnd : TWMNoParams
	{
		// Properties
		[Browsable(false)]
		public uint DC
		{
			// The device context to erase on comes from the whole WParam, reinterpreted bit for
			// bit as a handle.
			[return: HDC]
			get {return GetWParamHDC();}
  			// Setting DC rewrites all of WParam.
  			[param: In]
			[param: HDC]
			set {SetWParamHDC(value);}
		}

        public TWMEraseBkgnd()
            : base()
        {
        }

        public TWMEraseBkgnd(TMessage Message)
            : base(Message)
        {
        }

        // Meta-data
        /// <summary>
		/// Represents a Delphi Class Desc.
		/// <para>
		/// A Class Descriptor Wrapper for TWMEraseBkgnd.
		/// </para>
        /// </summary> 
        [System.CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
		public class MetaTWMEraseBkgnd : TWMNoParams.MetaTWMNoParams
		{
    		/// <summary>
    		/// Global Instance of TWMEraseBkgnd.MetaTWMEraseBkgnd
    		/// </summary>
    		public static TWMEraseBkgnd.MetaTWMEraseBkgnd Instance;

            // Constructor
            public MetaTWMEraseBkgnd() 
			    	:base()
			{
				FInstanceTypeHandle = typeof(TWMEraseBkgnd).TypeHandle;
				// The parent descriptor is TWMNoParams's, so the descriptor chain follows the
				// record's base class.
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			///<summary>
			/// A static constructor that is used if not already triggered.
			///</summary>
			static MetaTWMEraseBkgnd() 
			{
				// Instance is set before the record's class constructor is forced, so anything
				// that constructor reaches sees it assigned.
				Instance = new TWMEraseBkgnd.MetaTWMEraseBkgnd();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMEraseBkgnd).TypeHandle);
			}
			/// <summary>
			/// Creates a record over a fresh, empty TMessage.
			/// </summary>
			public override object __n44d8890f883820620ec58307()
			{
				return new TWMEraseBkgnd();
			}
			/// <summary>
			/// Builds the record around the given message.
			/// </summary>
			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMEraseBkgnd(Message);
			}

        } // end of class TWMEraseBkgnd.MetaTWMEraseBkgnd

        /// <summary>
        /// A Static Constructor used to trigger initialization of global data.
        /// </summary>
	    static TWMEraseBkgnd()
	    {
			  // The unit's global data must be initialized before any record is built.
			  System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }	
	}  // end of class TWMEraseBkgnd
}  // end of namespace Elrevia.Vcl.Messages
