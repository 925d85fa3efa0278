/*
 * Keeps lookup tables that turn a control setting, taken by its position, into numeric style bits,
 * along with a helper that walks up a control's parent chain looking for a popup menu. Each table
 * is a readonly array filled once in the static constructor and read by index from 0. Some tables
 * are inverted, so index 0 gives the nonzero value, and some repeat a value at several indexes.
 * After the tables are filled, the static constructor sets up the dependent units and calls the
 * empty Initialization. SendMessage is a direct import from user32.
 */
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.ActiveX;
using Elrevia.Vcl.ActnList;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Consts;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.ImgList;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.RTLConsts;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Themes;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.WinUtils;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.StdCtrls
{
	public class Unit
	{
		
		/// <summary>
		/// Index 0 gives 0, so choosing it adds no bits; index 1 gives 8388608.
		/// </summary>
		internal static readonly uint[] BorderStyles;
		
		/// <summary>
		/// Four entries: index 0 adds nothing, and indexes 1 to 3 each give a different single bit.
		/// </summary>
		internal static readonly int[] Ellipsis;
		
		/// <summary>
		/// This is not an identity map: index 1 gives 2 and index 2 gives 1. Swapping the two
		/// entries would swap the results.
		/// </summary>
		internal static readonly ushort[] LabelAlignments;
		
		internal static readonly ushort[] LabelWordWraps;
		
		internal static readonly uint[] Passwords;
		
		internal static readonly uint[] ReadOnlys;
		
		internal static readonly uint[] EditCharCases;
		
		/// <summary>
		/// Inverted: index 0 gives 256 and index 1 gives 0.
		/// </summary>
		internal static readonly uint[] HideSelections;
		
		internal static readonly uint[] OEMConverts;
		
		/// <summary>
		/// Two rows of three. The first index picks the row and the second picks the column. Row 0
		/// is 0,2,1 and row 1 is 2,0,1, so columns 0 and 1 trade values between the rows while
		/// column 2 stays 1. For example, [1,0] yields 2 and [0,0] yields 0.
		/// </summary>
		internal static readonly uint[,] MemoAlignments;
		
		internal static readonly uint[] ScrollBar;
		
		internal static readonly uint[] MemoWordWraps;
		
		/// <summary>
		/// The last two entries combine the value at index 2 with one extra bit: 19 is 16 plus 3,
		/// and 35 is 32 plus 3. Index 0 gives 2 and index 1 gives 1.
		/// </summary>
		internal static readonly uint[] ComboBoxStyles;
		
		internal static readonly uint[] ComboCharCases;
		
		internal static readonly uint[] Sorts;
		
		/// <summary>
		/// Indexes 0 and 3 both give 0, so those two settings produce the same bits.
		/// </summary>
		internal static readonly int[] InnerStyles;
		
		internal static readonly int[] OuterStyles;
		
		/// <summary>
		/// Indexes 0 and 1 both give 0. Only indexes 2 and 3 add a bit.
		/// </summary>
		internal static readonly int[] EdgeStyles;
		
		/// <summary>
		/// Inverted: index 0 gives 32768 and index 1 gives 0.
		/// </summary>
		internal static readonly int[] Ctl3DStyles;
		
		internal static readonly uint[] ButtonStyles;
		
		/// <summary>
		/// The value 32 sits on the main diagonal: [0,0] and [1,1] give 32, and the crossed pairs
		/// give 0. Flipping either index alone therefore flips the result.
		/// </summary>
		internal static readonly uint[,] CheckBoxAlignments;
		
		/// <summary>
		/// Holds the same values as CheckBoxAlignments but is a separate array, so editing one
		/// table leaves the other unchanged.
		/// </summary>
		internal static readonly uint[,] RadioAlignments;
		
		/// <summary>
		/// Indexes 1, 3 and 4 all give 16, index 2 gives 32 and index 0 gives 0. Several settings
		/// share one bit value.
		/// </summary>
		internal static readonly uint[] LBStyles;
		
		internal static readonly uint[] Sorteds;
		
		internal static readonly uint[] MultiSelects;
		
		internal static readonly uint[] ExtendSelects;
		
		/// <summary>
		/// Inverted: index 0 gives 256 and index 1 gives 0.
		/// </summary>
		internal static readonly uint[] IntegralHeights;
		
		internal static readonly uint[] MultiColumns;
		
		internal static readonly uint[] TabStops;
		
		/// <summary>
		/// Inverted: index 0 gives 2 and index 1 gives 0.
		/// </summary>
		internal static readonly uint[] CSHREDRAW;

		/// <summary>
		/// Neither entry is 0, so any lookup sets a bit: 64 at index 0 and 8192 at index 1.
		/// </summary>
		internal static readonly uint[] Data;
		
		internal static readonly uint[] SBKinds;
		
		/// <summary>
		/// Holds the same values as MemoAlignments, stored separately; the same row and column
		/// rules apply.
		/// </summary>
		internal static readonly uint[,] STextAlignments;

		/// <summary>
		/// Three entries: 0, then the same 8388608 as BorderStyles[1], then 4096.
		/// </summary>
		internal static readonly uint[] Borders;

		/// <summary>
		/// With CharSet.Auto the runtime chooses the ANSI or wide entry point. The window handle is
		/// passed as a uint tagged with HWND, and wParam and lParam are 32-bit ints.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="SendMessage", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		[System.Security.SuppressUnmanagedCodeSecurity()]
		internal static extern int SendMessage([HWND] uint hWnd, uint Msg, int wParam, int lParam);
		
		static Unit()
		{

			// Each table is built in a local and then stored in its field. A static readonly field
			// may only be assigned here in the static constructor.
			uint[] tmp0 = new uint[2];
			tmp0[0] = 0;
			tmp0[1] = 8388608;
			BorderStyles = tmp0;
			
			int[] tmp1 = new int[4];
			tmp1[0] = 0;
			tmp1[1] = 16384;
			tmp1[2] = 32768;
			tmp1[3] = 262144;
			Ellipsis = tmp1;
			
			ushort[] tmp2 = new ushort[3];
			tmp2[0] = 0;
			tmp2[1] = 2;
			tmp2[2] = 1;
			LabelAlignments = tmp2;
			
			ushort[] tmp3 = new ushort[2];
			tmp3[0] = 0;
			tmp3[1] = 16;
			LabelWordWraps = tmp3;
			
			uint[] tmp4 = new uint[2];
			tmp4[0] = 0;
			tmp4[1] = 32;
			Passwords = tmp4;
			
			uint[] tmp5 = new uint[2];
			tmp5[0] = 0;
			tmp5[1] = 2048;
			ReadOnlys = tmp5;
			
			uint[] tmp6 = new uint[3];
			tmp6[0] = 0;
			tmp6[1] = 8;
			tmp6[2] = 16;
			EditCharCases = tmp6;
			
			uint[] tmp7 = new uint[2];
			tmp7[0] = 256;
			tmp7[1] = 0;
			HideSelections = tmp7;
			
			uint[] tmp8 = new uint[2];
			tmp8[0] = 0;
			tmp8[1] = 1024;
			OEMConverts = tmp8;
			
			uint[,] tmp9 = new uint[2, 3];
			tmp9[0, 0] = 0;
			tmp9[0, 1] = 2;
			tmp9[0, 2] = 1;
			tmp9[1, 0] = 2;
			tmp9[1, 1] = 0;
			tmp9[1, 2] = 1;
			MemoAlignments = tmp9;
			
			uint[] tmp10 = new uint[4];
			tmp10[0] = 0;
			tmp10[1] = 1048576;
			tmp10[2] = 2097152;
			tmp10[3] = 3145728;
			ScrollBar = tmp10;
			
			uint[] tmp11 = new uint[2];
			tmp11[0] = 0;
			tmp11[1] = 128;
			MemoWordWraps = tmp11;
			
			uint[] tmp12 = new uint[5];
			tmp12[0] = 2;
			tmp12[1] = 1;
			tmp12[2] = 3;
			tmp12[3] = 19;
			tmp12[4] = 35;
			ComboBoxStyles = tmp12;
			
			uint[] tmp13 = new uint[3];
			tmp13[0] = 0;
			tmp13[1] = 8192;
			tmp13[2] = 16384;
			ComboCharCases = tmp13;
			
			uint[] tmp14 = new uint[2];
			tmp14[0] = 0;
			tmp14[1] = 256;
			Sorts = tmp14;
			
			int[] tmp15 = new int[4];
			tmp15[0] = 0;
			tmp15[1] = 8;
			tmp15[2] = 4;
			tmp15[3] = 0;
			InnerStyles = tmp15;
			
			int[] tmp16 = new int[4];
			tmp16[0] = 0;
			tmp16[1] = 2;
			tmp16[2] = 1;
			tmp16[3] = 0;
			OuterStyles = tmp16;
			
			int[] tmp17 = new int[4];
			tmp17[0] = 0;
			tmp17[1] = 0;
			tmp17[2] = 4096;
			tmp17[3] = 16384;
			EdgeStyles = tmp17;
			
			int[] tmp18 = new int[2];
			tmp18[0] = 32768;
			tmp18[1] = 0;
			Ctl3DStyles = tmp18;
			
			uint[] tmp19 = new uint[2];
			tmp19[0] = 0;
			tmp19[1] = 1;
			ButtonStyles = tmp19;
			
			uint[,] tmp20 = new uint[2, 2];
			tmp20[0, 0] = 32;
			tmp20[0, 1] = 0;
			tmp20[1, 0] = 0;
			tmp20[1, 1] = 32;
			CheckBoxAlignments = tmp20;
			
			uint[,] tmp21 = new uint[2, 2];
			tmp21[0, 0] = 32;
			tmp21[0, 1] = 0;
			tmp21[1, 0] = 0;
			tmp21[1, 1] = 32;
			RadioAlignments = tmp21;
			
			uint[] tmp22 = new uint[5];
			tmp22[0] = 0;
			tmp22[1] = 16;
			tmp22[2] = 32;
			tmp22[3] = 16;
			tmp22[4] = 16;
			LBStyles = tmp22;
			
			uint[] tmp23 = new uint[2];
			tmp23[0] = 0;
			tmp23[1] = 2;
			Sorteds = tmp23;
			
			uint[] tmp24 = new uint[2];
			tmp24[0] = 0;
			tmp24[1] = 8;
			MultiSelects = tmp24;
			
			uint[] tmp25 = new uint[2];
			tmp25[0] = 0;
			tmp25[1] = 2048;
			ExtendSelects = tmp25;
			
			uint[] tmp26 = new uint[2];
			tmp26[0] = 256;
			tmp26[1] = 0;
			IntegralHeights = tmp26;
			
			uint[] tmp27 = new uint[2];
			tmp27[0] = 0;
			tmp27[1] = 512;
			MultiColumns = tmp27;
			
			uint[] tmp28 = new uint[2];
			tmp28[0] = 0;
			tmp28[1] = 128;
			TabStops = tmp28;
			
			uint[] tmp29 = new uint[2];
			tmp29[0] = 2;
			tmp29[1] = 0;
			CSHREDRAW = tmp29;
			
			uint[] tmp30 = new uint[2];
			tmp30[0] = 64;
			tmp30[1] = 8192;
			Data = tmp30;
			
			uint[] tmp31 = new uint[2];
			tmp31[0] = 0;
			tmp31[1] = 1;
			SBKinds = tmp31;
			
			uint[,] tmp32 = new uint[2, 3];
			tmp32[0, 0] = 0;
			tmp32[0, 1] = 2;
			tmp32[0, 2] = 1;
			tmp32[1, 0] = 2;
			tmp32[1, 1] = 0;
			tmp32[1, 2] = 1;
			STextAlignments = tmp32;
			
			uint[] tmp33 = new uint[3];
			tmp33[0] = 0;
			tmp33[1] = 8388608;
			tmp33[2] = 4096;
			Borders = tmp33;
			
			// The tables are assigned before these calls. If one of these units' static
			// constructors reaches back into this class during setup, it sees filled tables rather
			// than null fields.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Messages.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.WinUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Windows.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Classes.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Controls.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Forms.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Menus.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Graphics.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Types.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.ActnList.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Themes.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Consts.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.RTLConsts.Unit).TypeHandle);
			
			// Runs after all the units listed above are set up.
			Initialization();
		}
		
		/// <summary>
		/// Checks if the @Control or one of its parents has a popup menu.
		/// Internal usage only.
		/// </summary>
		internal static bool HasPopup(TControl Control)
		{
			// Starts as true and only becomes false when the walk passes the top of the chain. A
			// null Control returns false without entering the loop.
			bool HasPopup;
			HasPopup = true;
			if (Control != null)
				while (Control.PopupMenu == null)
				{
					// Moves one level up, for example from a control with no menu to its parent.
					// If that parent has a PopupMenu, the loop ends and the result stays true.
					Control = Control.Parent;
					if (Control == null)
					{
						HasPopup = false;
						break;
					}
				}
			else
				HasPopup = false;
			
			return HasPopup;
		}
		
		public static void Initialization()
		{
		}
	}
}
