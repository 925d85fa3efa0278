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
	/// Delphi Class Name is TWMNCCalcSize
	/// </para>
	/// </summary>
	public class TWMNCCalcSize : TWMNoParams
	{
		// Methods
		protected internal tagNCCALCSIZE_PARAMS GetNCCalcSizeParams()
		{
			// PtrToStructure builds a new object from the memory at LParam. Changing that object
			// has no effect on the memory until it is passed back through CalcSize_Params.
			return (tagNCCALCSIZE_PARAMS)Marshal.PtrToStructure((IntPtr)LParam, typeof(tagNCCALCSIZE_PARAMS));
		}

		protected internal void SetNCCalcSizeParams(tagNCCALCSIZE_PARAMS Value)
		{
			// Writes over the structure at the original message's LParam. Passing false means the
			// old contents are not freed first.
			Marshal.StructureToPtr(Value, (IntPtr)(OriginalMessage.LParam), false);
		}

        public TWMNCCalcSize()
            : base()
        {
        }

        public TWMNCCalcSize(TMessage Message)
            : base(Message)
        {
        }

		// Properties
		[Browsable(false)]
		public LongBool CalcValidRects
		{
			// True means LParam points to an NCCALCSIZE_PARAMS structure and the handler may
			// report valid areas. False means LParam points to a single RECT.
			get {return GetWParamBool();}
  			[param: In]
			set {SetWParamBool(value);}
		}

		/// <summary>
		/// Only meaningful when CalcValidRects is true. Otherwise the memory at LParam holds just
		/// one RECT, which is smaller than this structure.
		/// </summary>
		[Browsable(false)]
		public tagNCCALCSIZE_PARAMS CalcSize_Params
		{
			get {return GetNCCalcSizeParams();}
  			set {SetNCCalcSizeParams(value);}
		}

        // Meta-data
        /// <summary>
		/// Represents a Delphi Class Desc.
		/// <para>
		/// A Class Descriptor Wrapper for TWMNCCalcSize.
		/// </para>
        /// </summary> 
        [System.CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
		public class MetaTWMNCCalcSize : TWMNoParams.MetaTWMNoParams
		{
    		/// <summary>
    		/// Global Instance of TWMNCCalcSize.MetaTWMNCCalcSize
    		/// </summary>
    		public static TWMNCCalcSize.MetaTWMNCCalcSize Instance;

            // Constructor
            public MetaTWMNCCalcSize() 
			    	:base()
			{
				FInstanceTypeHandle = typeof(TWMNCCalcSize).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			///<summary>
			/// A static constructor that is used if not already triggered.
			///</summary>
			static MetaTWMNCCalcSize() 
			{
				Instance = new TWMNCCalcSize.MetaTWMNCCalcSize();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMNCCalcSize).TypeHandle);
			}
			public override object __n44d8890f883820620ec58307()
			{
				return new TWMNCCalcSize();
			}
			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMNCCalcSize(Message);
			}

        } // end of class TWMNCCalcSize.MetaTWMNCCalcSize

        /// <summary>
        /// A Static Constructor used to trigger initialization of global data.
        /// </summary>
	    static TWMNCCalcSize()
	    {
			  System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }	
	}  // end of class TWMNCCalcSize
}  // end of namespace Elrevia.Vcl.Messages
