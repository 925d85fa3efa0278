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
	/// Delphi Class Name is TWMGetText
	/// </para>
	/// </summary>
	public class TWMGetText : TWMNoParams
	{
		// Properties
		[Browsable(false)]
		public int TextMax
		{
			// WParam is the size of the caller's buffer in characters, counting the terminator.
			get {return GetWParam();}
  			[param: In]
			set {SetWParam(value);}
		}

		[Browsable(false)]
		public string Text
		{
			// Reads the caller's buffer at LParam as a zero-terminated string.
			get {return GetLParamLPSTR();}
  			[param: In]
			set
			{
				// The answer to WM_GETTEXT goes into the caller's buffer at LParam: at most TextMax - 1 characters and the
				// terminator, in the charset the "Auto" marshaling uses (UTF-16, or UTF-8 where characters are bytes).
				byte[] Bytes = (Marshal.SystemDefaultCharSize == 2 ? global::System.Text.Encoding.Unicode : global::System.Text.Encoding.UTF8).GetBytes(value ?? "");
				// Leaves room for the terminator. For example, TextMax 5 with 2-byte characters
				// and "abcdefg" (14 bytes) copies 8 bytes, which is four characters, and the
				// terminator goes at byte 8.
				int Size = global::System.Math.Min(Bytes.Length, (TextMax - 1) * Marshal.SystemDefaultCharSize);
				// With TextMax 0 or less, Size is negative and the buffer has no room even for the
				// terminator, so nothing is written.
				if (TextMax > 0)
				{
					Marshal.Copy(Bytes, 0, (IntPtr)LParam, Size);
					// One zero character goes right after the copied bytes, so at most TextMax
					// characters are written in all.
					Marshal.Copy(new byte[Marshal.SystemDefaultCharSize], 0, (IntPtr)(LParam + Size), Marshal.SystemDefaultCharSize);
				}
			}
		}

        public TWMGetText()
            : base()
        {
        }

        public TWMGetText(TMessage Message)
            : base(Message)
        {
        }

        // Meta-data
        /// <summary>
		/// Represents a Delphi Class Desc.
		/// <para>
		/// A Class Descriptor Wrapper for TWMGetText.
		/// </para>
        /// </summary> 
        [System.CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
		public class MetaTWMGetText : TWMNoParams.MetaTWMNoParams
		{
    		/// <summary>
    		/// Global Instance of TWMGetText.MetaTWMGetText
    		/// </summary>
    		public static TWMGetText.MetaTWMGetText Instance;

            // Constructor
            public MetaTWMGetText() 
			    	:base()
			{
				FInstanceTypeHandle = typeof(TWMGetText).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			///<summary>
			/// A static constructor that is used if not already triggered.
			///</summary>
			static MetaTWMGetText() 
			{
				// Instance is assigned before TWMGetText's class constructor, and through it
				// Unit's, is forced to run.
				Instance = new TWMGetText.MetaTWMGetText();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMGetText).TypeHandle);
			}
			public override object __n44d8890f883820620ec58307()
			{
				return new TWMGetText();
			}
			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMGetText(Message);
			}

        } // end of class TWMGetText.MetaTWMGetText

        /// <summary>
        /// A Static Constructor used to trigger initialization of global data.
        /// </summary>
	    static TWMGetText()
	    {
			  System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }	
	}  // end of class TWMGetText
}  // end of namespace Elrevia.Vcl.Messages
