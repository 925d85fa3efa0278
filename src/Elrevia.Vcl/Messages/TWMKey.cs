/*
 * Gives a typed view of a key message through accessors inherited from TWMNoParams: CharCode reads
 * and writes the low word of WParam, and KeyData reads and writes the whole LParam. An instance
 * can be built empty or from a TMessage handed to the base constructor. Its MetaClass names the
 * TWMNoParams metaclass as its parent.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.ComCtrls;
using Elrevia.Vcl.ExtCtrls;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Types;
namespace Elrevia.Vcl.Messages
{
	public class TWMKey : TWMNoParams
	{
		[Browsable(false)]
		public ushort CharCode
		{
			get => GetWParamLo();
			[param: In]
			set => SetWParamLo(value);
		}

		[Browsable(false)]
		public int KeyData
		{
			get => GetLParam();
			[param: In]
			set => SetLParam(value);
		}

		static TWMKey() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		public TWMKey()
		{
		}

		public TWMKey(TMessage Message):base(Message)
		{
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaClass : TWMNoParams.MetaTWMNoParams
		{
			public static TWMKey.MetaClass Instance;
			public MetaClass()
			{
				FInstanceTypeHandle = typeof(TWMKey).TypeHandle;
				// Records the TWMNoParams metaclass as the parent of this metaclass.
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			static MetaClass()
			{
				Instance = new TWMKey.MetaClass();
				RuntimeHelpers.RunClassConstructor(typeof(TWMKey).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307() => new TWMKey();
			/// <summary>
			/// Both factory overloads are overridden, so creating through the metaclass yields a
			/// TWMKey, either empty or from a TMessage.
			/// </summary>
			public override object __n44d8890f883820620ec58307(TMessage Message) => new TWMKey(Message);
		}
	}
}
