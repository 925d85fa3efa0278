/*
 * Wraps the settings-change broadcast and exposes the name carried behind LParam as a managed
 * string. Reading goes through the base class's LPSTR accessor on every get, so nothing is cached
 * here. The metaclass creates the wrapper, empty or around a TMessage.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.Messages
{
	/// <summary>WM_WININICHANGE: LParam points to the name of the changed section.</summary>
	public class TWMWinIniChange : TWMNoParams
	{
		public TWMWinIniChange()
			: base()
		{
		}

		public TWMWinIniChange(TMessage Message)
			: base(Message)
		{
		}

		[Browsable(false)]
		public string Section
		{
			// Converted from the pointer each time the getter runs; an LParam of 0 cannot be
			// turned into a section name.
			get { return GetLParamLPSTR(); }
			[param: In]
			set { SetLParamLPSTR(value); }
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTWMWinIniChange : TWMNoParams.MetaTWMNoParams
		{
			public static TWMWinIniChange.MetaTWMWinIniChange Instance;

			public MetaTWMWinIniChange()
				: base()
			{
				FInstanceTypeHandle = typeof(TWMWinIniChange).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			static MetaTWMWinIniChange()
			{
				Instance = new TWMWinIniChange.MetaTWMWinIniChange();
				RuntimeHelpers.RunClassConstructor(typeof(TWMWinIniChange).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new TWMWinIniChange();
			}

			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMWinIniChange(Message);
			}
		}

		static TWMWinIniChange()
		{
			// Runs the Unit class's static constructor before the first wrapper exists.
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
