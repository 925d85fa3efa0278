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
	/// Delphi Class Name is TWMSysCommand
	/// </para>
	/// </summary>
	public class TWMSysCommand : TWMNoParams
	{
		// Properties
		[Browsable(false)]
		public int CmdType
		{
			// CmdType is the whole WParam.
			get {return GetWParam();}
  			[param: In]
			set {SetWParam(value);}
		}

		/// <summary>
		/// Viewer, Key, XPos and YPos are all views of the same LParam. Viewer takes all of it, Key
		/// the low word unsigned, XPos the low word signed and YPos the high word signed. Setting
		/// one changes the others; for example, XPos = -1 makes Key read 65535.
		/// </summary>
		[Browsable(false)]
		public uint Viewer
		{
			[return: HWND]
			get {return GetLParamHWND();}
  			[param: In]
			[param: HWND]
			set {SetLParamHWND(value);}
		}

		[Browsable(false)]
		public ushort Key
		{
			get {return GetLParamLo();}
  			[param: In]
			set {SetLParamLo(value);}
		}

		[Browsable(false)]
		public short XPos
		{
			get {return GetLParamLoSmall();}
  			[param: In]
			set {SetLParamLoSmall(value);}
		}

		[Browsable(false)]
		public short YPos
		{
			get {return GetLParamHiSmall();}
  			[param: In]
			set {SetLParamHiSmall(value);}
		}

        public TWMSysCommand()
            : base()
        {
        }

        public TWMSysCommand(TMessage Message)
            : base(Message)
        {
        }

        // Meta-data
        /// <summary>
		/// Represents a Delphi Class Desc.
		/// <para>
		/// A Class Descriptor Wrapper for TWMSysCommand.
		/// </para>
        /// </summary> 
        [System.CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
		public class MetaTWMSysCommand : TWMNoParams.MetaTWMNoParams
		{
    		/// <summary>
    		/// Global Instance of TWMSysCommand.MetaTWMSysCommand
    		/// </summary>
    		public static TWMSysCommand.MetaTWMSysCommand Instance;

            // Constructor
            public MetaTWMSysCommand() 
			    	:base()
			{
				// Links this metaclass to the TWMNoParams one, so inheritance queries follow the
				// type chain.
				FInstanceTypeHandle = typeof(TWMSysCommand).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			///<summary>
			/// A static constructor that is used if not already triggered.
			///</summary>
			static MetaTWMSysCommand() 
			{
				// Instance is set before the outer static constructor is forced, so that
				// constructor's chain sees it non-null.
				Instance = new TWMSysCommand.MetaTWMSysCommand();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMSysCommand).TypeHandle);
			}
			/// <summary>
			/// Factory overloads match the two public constructors.
			/// </summary>
			public override object __n44d8890f883820620ec58307()
			{
				return new TWMSysCommand();
			}
			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMSysCommand(Message);
			}

        } // end of class TWMSysCommand.MetaTWMSysCommand

        /// <summary>
        /// A Static Constructor used to trigger initialization of global data.
        /// </summary>
	    static TWMSysCommand()
	    {
			  // Forces unit initialization before any instance is used.
			  System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }	
	}  // end of class TWMSysCommand
}  // end of namespace Elrevia.Vcl.Messages
