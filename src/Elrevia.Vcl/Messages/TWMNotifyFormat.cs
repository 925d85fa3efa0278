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
	/// Delphi Class Name is TWMNotifyFormat
	/// </para>
	/// </summary>
	public class TWMNotifyFormat : TWMNoParams
	{
		// Properties
		[Browsable(false)]
		public uint From
		{
			// The window sending the message: either a control asking its parent, or a parent
			// asking a control.
			[return: HWND]
			get {return GetWParamHWND();}
  			[param: In]
			[param: HWND]
			set {SetWParamHWND(value);}
		}

		[Browsable(false)]
		public int Command
		{
			// NF_QUERY when a control asks which format to use, NF_REQUERY when the parent asks
			// the control to query again. The answer, NFR_ANSI or NFR_UNICODE, goes in the message
			// result.
			get {return GetLParam();}
  			[param: In]
			set {SetLParam(value);}
		}

        public TWMNotifyFormat()
            : base()
        {
        }

        public TWMNotifyFormat(TMessage Message)
            : base(Message)
        {
        }

        // Meta-data
        /// <summary>
		/// Represents a Delphi Class Desc.
		/// <para>
		/// A Class Descriptor Wrapper for TWMNotifyFormat.
		/// </para>
        /// </summary> 
        [System.CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
		public class MetaTWMNotifyFormat : TWMNoParams.MetaTWMNoParams
		{
    		/// <summary>
    		/// Global Instance of TWMNotifyFormat.MetaTWMNotifyFormat
    		/// </summary>
    		public static TWMNotifyFormat.MetaTWMNotifyFormat Instance;

            // Constructor
            public MetaTWMNotifyFormat() 
			    	:base()
			{
				FInstanceTypeHandle = typeof(TWMNotifyFormat).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			///<summary>
			/// A static constructor that is used if not already triggered.
			///</summary>
			static MetaTWMNotifyFormat() 
			{
				// Instance is assigned before TWMNotifyFormat's class constructor, and through it
				// Unit's, is forced to run.
				Instance = new TWMNotifyFormat.MetaTWMNotifyFormat();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMNotifyFormat).TypeHandle);
			}
			public override object __n44d8890f883820620ec58307()
			{
				return new TWMNotifyFormat();
			}
			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMNotifyFormat(Message);
			}

        } // end of class TWMNotifyFormat.MetaTWMNotifyFormat

        /// <summary>
        /// A Static Constructor used to trigger initialization of global data.
        /// </summary>
	    static TWMNotifyFormat()
	    {
			  System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }	
	}  // end of class TWMNotifyFormat
}  // end of namespace Elrevia.Vcl.Messages
