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

namespace Elrevia.Vcl.CommCtrl
{
	/// <summary>
	/// Native Class Type
	/// <para>
	/// Delphi Class Name is TWMNotifyTLB
	/// </para>
	/// </summary>
	public class TWMNotifyTLB : TWMNotify
	{
		// Methods
		protected internal _NMTBCUSTOMDRAW GetNMTBCustomDraw()
		{
			// Returns a copy, so changing a field of the result leaves the message untouched until
			// it is assigned back through the setter. LParam must point to a _NMTBCUSTOMDRAW.
			return (_NMTBCUSTOMDRAW)Marshal.PtrToStructure((IntPtr)LParam, typeof(_NMTBCUSTOMDRAW));
		}

		protected internal void SetNMTBCustomDraw(_NMTBCUSTOMDRAW Value)
		{
			// Copies Value over the buffer OriginalMessage.LParam points to; false means the old
			// contents are not freed first.
			Marshal.StructureToPtr(Value, (IntPtr)(OriginalMessage.LParam), false);
		}

		protected internal tagNMTOOLBAR GetNMToolBar()
		{
			// Same copy semantics as GetNMTBCustomDraw, here reading a tagNMTOOLBAR.
			return (tagNMTOOLBAR)Marshal.PtrToStructure((IntPtr)LParam, typeof(tagNMTOOLBAR));
		}

		protected internal void SetNMToolBar(tagNMTOOLBAR Value)
		{
			Marshal.StructureToPtr(Value, (IntPtr)(OriginalMessage.LParam), false);
		}

        public TWMNotifyTLB()
            : base()
        {
        }

        public TWMNotifyTLB(TMessage Message)
            : base(Message)
        {
        }

		// Properties
		[Browsable(false)]
		public _NMTBCUSTOMDRAW NMTBCustomDraw
		{
			get {return GetNMTBCustomDraw();}
  			set {SetNMTBCustomDraw(value);}
		}

		[Browsable(false)]
		public tagNMTOOLBAR NMToolBar
		{
			get {return GetNMToolBar();}
  			set {SetNMToolBar(value);}
		}

        // Meta-data
        /// <summary>
		/// Represents a Delphi Class Desc.
		/// <para>
		/// A Class Descriptor Wrapper for TWMNotifyTLB.
		/// </para>
        /// </summary> 
        [System.CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
		public class MetaTWMNotifyTLB : TWMNotify.MetaTWMNotify
		{
    		/// <summary>
    		/// Global Instance of TWMNotifyTLB.MetaTWMNotifyTLB
    		/// </summary>
    		public static new TWMNotifyTLB.MetaTWMNotifyTLB Instance;

            // Constructor
            public MetaTWMNotifyTLB() 
			    	:base()
			{
				FInstanceTypeHandle = typeof(TWMNotifyTLB).TypeHandle;
				// Reading the parent's Instance runs its static constructor, so the parent
				// descriptor exists before this one links to it.
				FClassParent = TWMNotify.MetaTWMNotify.Instance;
			}

			///<summary>
			/// A static constructor that is used if not already triggered.
			///</summary>
			static MetaTWMNotifyTLB() 
			{
				// Instance is assigned before TWMNotifyTLB's class constructor runs, so code
				// reached from there already sees it.
				Instance = new TWMNotifyTLB.MetaTWMNotifyTLB();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMNotifyTLB).TypeHandle);
			}
			/// <summary>
			/// These overloads create an empty TWMNotifyTLB or one wrapping the given message.
			/// </summary>
			public override object __n44d8890f883820620ec58307()
			{
				return new TWMNotifyTLB();
			}
			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMNotifyTLB(Message);
			}

        } // end of class TWMNotifyTLB.MetaTWMNotifyTLB

        /// <summary>
        /// A Static Constructor used to trigger initialization of global data.
        /// </summary>
	    static TWMNotifyTLB()
	    {
			  System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }	
	}  // end of class TWMNotifyTLB
}  // end of namespace Elrevia.Vcl.CommCtrl
