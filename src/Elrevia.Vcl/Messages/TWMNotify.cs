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
	/// Delphi Class Name is TWMNotify
	/// </para>
	/// </summary>
	public class TWMNotify : TWMNoParams
	{
		// Methods
		protected internal tagNMHDR GetNMHdr()
		{
			// Marshals only the NMHDR header at the front of the notification. Controls that send
			// larger structures beginning with it need their own read of LParam.
			return (tagNMHDR)Marshal.PtrToStructure((IntPtr)LParam, typeof(tagNMHDR));
		}

		protected internal void SetNMHdr(tagNMHDR Value)
		{
			// Writes only the header back to the original message's LParam and leaves the bytes
			// after it as they are. Passing false means the old contents are not freed first.
			Marshal.StructureToPtr(Value, (IntPtr)(OriginalMessage.LParam), false);
		}

        public TWMNotify()
            : base()
        {
        }

        public TWMNotify(TMessage Message)
            : base(Message)
        {
        }

		// Properties
		[Browsable(false)]
		public int IDCtrl
		{
			// Identifier of the sending control, as the sender reports it.
			get {return GetWParam();}
  			[param: In]
			set {SetWParam(value);}
		}

		[Browsable(false)]
		public tagNMHDR NMHdr
		{
			// Each read marshals a new object. Changes reach the message only when assigned back
			// through this property.
			get {return GetNMHdr();}
  			set {SetNMHdr(value);}
		}

        // Meta-data
        /// <summary>
		/// Represents a Delphi Class Desc.
		/// <para>
		/// A Class Descriptor Wrapper for TWMNotify.
		/// </para>
        /// </summary> 
        [System.CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
		public class MetaTWMNotify : TWMNoParams.MetaTWMNoParams
		{
    		/// <summary>
    		/// Global Instance of TWMNotify.MetaTWMNotify
    		/// </summary>
    		public static TWMNotify.MetaTWMNotify Instance;

            // Constructor
            public MetaTWMNotify() 
			    	:base()
			{
				FInstanceTypeHandle = typeof(TWMNotify).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			///<summary>
			/// A static constructor that is used if not already triggered.
			///</summary>
			static MetaTWMNotify() 
			{
				// Instance is assigned before TWMNotify's class constructor, and through it
				// Unit's, is forced to run.
				Instance = new TWMNotify.MetaTWMNotify();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMNotify).TypeHandle);
			}
			public override object __n44d8890f883820620ec58307()
			{
				return new TWMNotify();
			}
			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMNotify(Message);
			}

        } // end of class TWMNotify.MetaTWMNotify

        /// <summary>
        /// A Static Constructor used to trigger initialization of global data.
        /// </summary>
	    static TWMNotify()
	    {
			  System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }	
	}  // end of class TWMNotify
}  // end of namespace Elrevia.Vcl.Messages
