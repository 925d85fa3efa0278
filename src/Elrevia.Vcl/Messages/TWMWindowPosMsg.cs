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
	/// Delphi Class Name is TWMWindowPosMsg
	/// </para>
	/// </summary>
	public class TWMWindowPosMsg : TWMNoParams
	{
		// Methods
		protected internal bool GetWindowPosIsNil()
		{
			// A zero LParam means there is no structure to read. Check this before using
			// WindowPos, because both of its accessors dereference the pointer.
			return (OriginalMessage.LParam) == 0;
		}

		protected internal tagWINDOWPOS GetWindowPos()
		{
			// Returns a copy. Changing fields of the result does not reach the native structure
			// until the whole value is assigned back through the setter.
			return (tagWINDOWPOS)Marshal.PtrToStructure((IntPtr)LParam, typeof(tagWINDOWPOS));
		}

		protected internal void SetWindowPos(tagWINDOWPOS Value)
		{
			// false: the existing native contents are overwritten in place without releasing
			// anything they refer to.
			Marshal.StructureToPtr(Value, (IntPtr)(OriginalMessage.LParam), false);
		}

        public TWMWindowPosMsg()
            : base()
        {
        }

        public TWMWindowPosMsg(TMessage Message)
            : base(Message)
        {
        }

		// Properties
		[Browsable(false)]
		public bool WindowPosIsNil
		{
			get {return GetWindowPosIsNil();}
		}

		[Browsable(false)]
		public tagWINDOWPOS WindowPos
		{
			get {return GetWindowPos();}
  			set {SetWindowPos(value);}
		}

        // Meta-data
        /// <summary>
		/// Represents a Delphi Class Desc.
		/// <para>
		/// A Class Descriptor Wrapper for TWMWindowPosMsg.
		/// </para>
        /// </summary> 
        [System.CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
		public class MetaTWMWindowPosMsg : TWMNoParams.MetaTWMNoParams
		{
    		/// <summary>
    		/// Global Instance of TWMWindowPosMsg.MetaTWMWindowPosMsg
    		/// </summary>
    		public static TWMWindowPosMsg.MetaTWMWindowPosMsg Instance;

            // Constructor
            public MetaTWMWindowPosMsg() 
			    	:base()
			{
				// Links this metaclass to the TWMNoParams one for parent and inheritance queries.
				FInstanceTypeHandle = typeof(TWMWindowPosMsg).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			///<summary>
			/// A static constructor that is used if not already triggered.
			///</summary>
			static MetaTWMWindowPosMsg() 
			{
				// Instance is set before the outer static constructor is forced, so that chain
				// sees it non-null.
				Instance = new TWMWindowPosMsg.MetaTWMWindowPosMsg();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMWindowPosMsg).TypeHandle);
			}
			public override object __n44d8890f883820620ec58307()
			{
				return new TWMWindowPosMsg();
			}
			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMWindowPosMsg(Message);
			}

        } // end of class TWMWindowPosMsg.MetaTWMWindowPosMsg

        /// <summary>
        /// A Static Constructor used to trigger initialization of global data.
        /// </summary>
	    static TWMWindowPosMsg()
	    {
			  // Forces unit initialization before any instance is used.
			  System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }	
	}  // end of class TWMWindowPosMsg
}  // end of namespace Elrevia.Vcl.Messages
