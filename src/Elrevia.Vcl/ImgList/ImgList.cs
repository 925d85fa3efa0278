/*
 * Keeps small lookup tables and converts colors between the VCL color type and the 32-bit values
 * used by image-list calls, mapping the special "none" and "default" values in both directions.
 * The static constructor fills the tables first. It then forces the class constructors of the
 * dependent units to run, and finally calls an empty Initialization.
 */
namespace Elrevia.Vcl.ImgList
{
	using System.Runtime.CompilerServices;

	using Elrevia.Delphi;

	using Elrevia.Vcl;
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.SysUtils;
	using Elrevia.Vcl.Graphics;
	using Elrevia.Vcl.Windows;
	using Elrevia.Vcl.CommCtrl;
	using Elrevia.Vcl.Variants;
	using Elrevia.Vcl.Forms;
	using Elrevia.Vcl.ActiveX;
	using Elrevia.Vcl.WinUtils;
	using Elrevia.Vcl.Consts;
	using Elrevia.Vcl.Types;
	public class Unit
	{
		/// <summary>
		/// These lookup tables are filled once in the static constructor, before any dependent
		/// unit's class constructor is run from it.
		/// </summary>
		internal static readonly int[] DrawingStyles;
		internal static readonly int[] Images;
		internal static readonly int[] Mask;
		internal static readonly int[] ResMap;
		internal static uint CachedComCtrlVer = 0;
		internal static bool UseImageListWriteEx = false;
		static Unit()
		{
			int[] drawingStyles = new int[4];
			drawingStyles[0] = 2;
			drawingStyles[1] = 4;
			drawingStyles[2] = 0;
			drawingStyles[3] = 1;
			DrawingStyles = drawingStyles;
			int[] images = new int[2];
			images[0] = 0;
			images[1] = 16;
			Images = images;
			int[] masks = new int[2];
			masks[0] = 0;
			masks[1] = 1;
			Mask = masks;
			int[] resMap = new int[3];
			resMap[0] = 0;
			resMap[1] = 2;
			resMap[2] = 1;
			ResMap = resMap;
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Graphics.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.CommCtrl.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ActiveX.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.WinUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Consts.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Types.Unit).TypeHandle);
Initialization();
		}
		/// <summary>
		/// Value is first resolved through ColorToRGB. If the result is the clNone value it becomes
		/// CLR_NONE (all bits set), and if it is the clDefault value it becomes CLR_DEFAULT. Any
		/// other result is returned unchanged as its RGB value.
		/// </summary>
		internal static uint GetRGBColor(TColor Value)
		{
			uint Result;
			Result = (uint)Elrevia.Vcl.Graphics.Unit.ColorToRGB(Value);
			switch (Result)
			{
				case 0x1FFFFFFF: // clNone
					Result = uint.MaxValue; // CLR_NONE
				break;
				case 0x20000000: // clDefault
					Result = 0xFF000000; // CLR_DEFAULT
				break;
			}
			return Result;
		}
		/// <summary>
		/// This is the reverse mapping for the two special values only: CLR_DEFAULT becomes
		/// clDefault and CLR_NONE becomes clNone. Every other value is cast straight to TColor, so
		/// a color that ColorToRGB changed in GetRGBColor does not come back as its original value.
		/// </summary>
		internal static TColor GetColor(uint Value)
		{
			switch (Value)
			{
				case 0xFF000000: // CLR_DEFAULT
					return (TColor)0x20000000; // clDefault
				case uint.MaxValue: // CLR_NONE
					return (TColor)0x1FFFFFFF; // clNone
			}
			return (TColor)Value;
		}
		public static void Initialization()
		{
		}
	}
}
