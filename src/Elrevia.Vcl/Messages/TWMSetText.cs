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
	/// Delphi Class Name is TWMSetText
	/// </para>
	/// </summary>
	public class TWMSetText : TWMNoParams
	{
		// Properties
		[Browsable(false)]
		public string Text
		{
			// Every get re-reads LParam as a string pointer and every set goes through LParam. The
			// property keeps no text of its own.
			get {return GetLParamLPSTR();}
  			[param: In]
			set {SetLParamLPSTR(value);}
		}

        public TWMSetText()
            : base()
        {
        }

        public TWMSetText(TMessage Message)
            : base(Message)
        {
        }

        // Meta-data
        /// <summary>
		/// Represents a Delphi Class Desc.
		/// <para>
		/// A Class Descriptor Wrapper for TWMSetText.
		/// </para>
        /// </summary> 
        [System.CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
		public class MetaTWMSetText : TWMNoParams.MetaTWMNoParams
		{
    		/// <summary>
    		/// Global Instance of TWMSetText.MetaTWMSetText
    		/// </summary>
    		public static TWMSetText.MetaTWMSetText Instance;

            // Constructor
            public MetaTWMSetText() 
			    	:base()
			{
				// Links this metaclass to the TWMNoParams one, so class-parent and inheritance
				// queries follow the same chain as the types.
				FInstanceTypeHandle = typeof(TWMSetText).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			///<summary>
			/// A static constructor that is used if not already triggered.
			///</summary>
			static MetaTWMSetText() 
			{
				// Instance is assigned before the outer static constructor is forced, so code
				// reached from that constructor sees a non-null Instance.
				Instance = new TWMSetText.MetaTWMSetText();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMSetText).TypeHandle);
			}
			/// <summary>
			/// Factory overloads mirror the two public constructors and let the metaclass create
			/// instances without naming the type.
			/// </summary>
			public override object __n44d8890f883820620ec58307()
			{
				return new TWMSetText();
			}
			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMSetText(Message);
			}

        } // end of class TWMSetText.MetaTWMSetText

        /// <summary>
        /// A Static Constructor used to trigger initialization of global data.
        /// </summary>
	    static TWMSetText()
	    {
			  // Forces the unit's static constructor so unit-level data is ready before the first
			  // instance is used.
			  System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }	
	}  // end of class TWMSetText
}  // end of namespace Elrevia.Vcl.Messages
