/*
 * Builds a table that pairs 47 integer color values with display names, and initializes this
 * unit's dependencies before running its own setup. The static constructor forces sixteen other
 * units to initialize in a fixed order, then calls Initialize. Initialize registers class
 * grouping: a group is started for the TControl class reference, then the TTimer metaclass is
 * grouped with it. The display names are resolved through LoadResString from the key constants
 * when the type initializes, so the table holds those strings from then on.
 */
using Elrevia.Delphi;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Variants;

namespace Elrevia.Vcl.ExtCtrls
{
	public class Unit
	{
		/// <summary>
		/// Internal flag that starts false; nothing in this file reads or sets it after that.
		/// </summary>
		internal static bool Registered = false;
		/// <summary>
		/// Shared internal rectangle with Left 11 and Top, Right and Bottom each 2. It is a static
		/// field, not readonly, so any code in the assembly can replace it, and the change is seen
		/// by every later reader.
		/// </summary>
		internal static TRect DefaultInsets = new TRect { Left = 11, Top = 2, Right = 2, Bottom = 2 };
		/// <summary>
		/// Each clName constant is a resource key, not display text: ColorToPrettyName passes it
		/// with typeof(Unit) to LoadResString to get the name. Being const, the key string is
		/// compiled into any code that uses it, so renaming a key means rebuilding those users too.
		/// </summary>
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameBlack = "Elrevia.Vcl.ExtCtrls:clNameBlack";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameMaroon = "Elrevia.Vcl.ExtCtrls:clNameMaroon";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameGreen = "Elrevia.Vcl.ExtCtrls:clNameGreen";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameOlive = "Elrevia.Vcl.ExtCtrls:clNameOlive";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameNavy = "Elrevia.Vcl.ExtCtrls:clNameNavy";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNamePurple = "Elrevia.Vcl.ExtCtrls:clNamePurple";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameTeal = "Elrevia.Vcl.ExtCtrls:clNameTeal";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameGray = "Elrevia.Vcl.ExtCtrls:clNameGray";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameSilver = "Elrevia.Vcl.ExtCtrls:clNameSilver";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameRed = "Elrevia.Vcl.ExtCtrls:clNameRed";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameLime = "Elrevia.Vcl.ExtCtrls:clNameLime";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameYellow = "Elrevia.Vcl.ExtCtrls:clNameYellow";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameBlue = "Elrevia.Vcl.ExtCtrls:clNameBlue";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameFuchsia = "Elrevia.Vcl.ExtCtrls:clNameFuchsia";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameAqua = "Elrevia.Vcl.ExtCtrls:clNameAqua";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameWhite = "Elrevia.Vcl.ExtCtrls:clNameWhite";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameMoneyGreen = "Elrevia.Vcl.ExtCtrls:clNameMoneyGreen";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameSkyBlue = "Elrevia.Vcl.ExtCtrls:clNameSkyBlue";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameCream = "Elrevia.Vcl.ExtCtrls:clNameCream";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameMedGray = "Elrevia.Vcl.ExtCtrls:clNameMedGray";
		/// <summary>
		/// From here to the end of the list the keys pair with negative values or with the two
		/// large values in ColorToPrettyName, not with values in the 0 to 16777215 range.
		/// </summary>
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameActiveBorder = "Elrevia.Vcl.ExtCtrls:clNameActiveBorder";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameActiveCaption = "Elrevia.Vcl.ExtCtrls:clNameActiveCaption";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameAppWorkSpace = "Elrevia.Vcl.ExtCtrls:clNameAppWorkSpace";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameBackground = "Elrevia.Vcl.ExtCtrls:clNameBackground";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameBtnFace = "Elrevia.Vcl.ExtCtrls:clNameBtnFace";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameBtnHighlight = "Elrevia.Vcl.ExtCtrls:clNameBtnHighlight";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameBtnShadow = "Elrevia.Vcl.ExtCtrls:clNameBtnShadow";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameBtnText = "Elrevia.Vcl.ExtCtrls:clNameBtnText";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameCaptionText = "Elrevia.Vcl.ExtCtrls:clNameCaptionText";
		/// <summary>
		/// Pairs with 536870912, one more than the value paired with clNameNone below.
		/// </summary>
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameDefault = "Elrevia.Vcl.ExtCtrls:clNameDefault";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameGrayText = "Elrevia.Vcl.ExtCtrls:clNameGrayText";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameHighlight = "Elrevia.Vcl.ExtCtrls:clNameHighlight";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameHighlightText = "Elrevia.Vcl.ExtCtrls:clNameHighlightText";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameInactiveBorder = "Elrevia.Vcl.ExtCtrls:clNameInactiveBorder";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameInactiveCaption = "Elrevia.Vcl.ExtCtrls:clNameInactiveCaption";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameInactiveCaptionText = "Elrevia.Vcl.ExtCtrls:clNameInactiveCaptionText";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameInfoBk = "Elrevia.Vcl.ExtCtrls:clNameInfoBk";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameInfoText = "Elrevia.Vcl.ExtCtrls:clNameInfoText";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameMenu = "Elrevia.Vcl.ExtCtrls:clNameMenu";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameMenuText = "Elrevia.Vcl.ExtCtrls:clNameMenuText";
		/// <summary>
		/// Pairs with 536870911, one less than the value paired with clNameDefault.
		/// </summary>
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameNone = "Elrevia.Vcl.ExtCtrls:clNameNone";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameScrollBar = "Elrevia.Vcl.ExtCtrls:clNameScrollBar";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clName3DDkShadow = "Elrevia.Vcl.ExtCtrls:clName3DDkShadow";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clName3DLight = "Elrevia.Vcl.ExtCtrls:clName3DLight";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameWindow = "Elrevia.Vcl.ExtCtrls:clNameWindow";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameWindowFrame = "Elrevia.Vcl.ExtCtrls:clNameWindowFrame";
		[Elrevia.Delphi.System.TResourceKeyString] public const string clNameWindowText = "Elrevia.Vcl.ExtCtrls:clNameWindowText";
		/// <summary>
		/// Maps every one of the 47 clName keys, in declaration order, to a distinct integer value.
		/// The first 20 values lie in 0 to 16777215, for example 255 with Red and 16777215 with
		/// White. The 25 negative values cover -16777216 to -16777192 exactly once each, for
		/// example -16777216 with ScrollBar. The remaining two are 536870912 and 536870911. Static
		/// field initializers run before the static constructor body, so LoadResString is called
		/// here before the RunClassConstructor calls below.
		/// </summary>
		internal static readonly TIdentMapEntry[] ColorToPrettyName = new TIdentMapEntry[]
		{
			new TIdentMapEntry { Value = 0, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameBlack) },
			new TIdentMapEntry { Value = 128, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameMaroon) },
			new TIdentMapEntry { Value = 32768, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameGreen) },
			new TIdentMapEntry { Value = 32896, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameOlive) },
			new TIdentMapEntry { Value = 8388608, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameNavy) },
			new TIdentMapEntry { Value = 8388736, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNamePurple) },
			new TIdentMapEntry { Value = 8421376, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameTeal) },
			new TIdentMapEntry { Value = 8421504, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameGray) },
			new TIdentMapEntry { Value = 12632256, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameSilver) },
			new TIdentMapEntry { Value = 255, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameRed) },
			new TIdentMapEntry { Value = 65280, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameLime) },
			new TIdentMapEntry { Value = 65535, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameYellow) },
			new TIdentMapEntry { Value = 16711680, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameBlue) },
			new TIdentMapEntry { Value = 16711935, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameFuchsia) },
			new TIdentMapEntry { Value = 16776960, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameAqua) },
			new TIdentMapEntry { Value = 16777215, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameWhite) },
			new TIdentMapEntry { Value = 12639424, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameMoneyGreen) },
			new TIdentMapEntry { Value = 15780518, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameSkyBlue) },
			new TIdentMapEntry { Value = 15793151, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameCream) },
			new TIdentMapEntry { Value = 10789024, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameMedGray) },
			new TIdentMapEntry { Value = -16777206, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameActiveBorder) },
			new TIdentMapEntry { Value = -16777214, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameActiveCaption) },
			new TIdentMapEntry { Value = -16777204, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameAppWorkSpace) },
			new TIdentMapEntry { Value = -16777215, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameBackground) },
			new TIdentMapEntry { Value = -16777201, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameBtnFace) },
			new TIdentMapEntry { Value = -16777196, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameBtnHighlight) },
			new TIdentMapEntry { Value = -16777200, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameBtnShadow) },
			new TIdentMapEntry { Value = -16777198, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameBtnText) },
			new TIdentMapEntry { Value = -16777207, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameCaptionText) },
			new TIdentMapEntry { Value = 536870912, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameDefault) },
			new TIdentMapEntry { Value = -16777199, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameGrayText) },
			new TIdentMapEntry { Value = -16777203, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameHighlight) },
			new TIdentMapEntry { Value = -16777202, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameHighlightText) },
			new TIdentMapEntry { Value = -16777205, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameInactiveBorder) },
			new TIdentMapEntry { Value = -16777213, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameInactiveCaption) },
			new TIdentMapEntry { Value = -16777197, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameInactiveCaptionText) },
			new TIdentMapEntry { Value = -16777192, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameInfoBk) },
			new TIdentMapEntry { Value = -16777193, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameInfoText) },
			new TIdentMapEntry { Value = -16777212, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameMenu) },
			new TIdentMapEntry { Value = -16777209, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameMenuText) },
			new TIdentMapEntry { Value = 536870911, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameNone) },
			new TIdentMapEntry { Value = -16777216, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameScrollBar) },
			new TIdentMapEntry { Value = -16777195, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clName3DDkShadow) },
			new TIdentMapEntry { Value = -16777194, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clName3DLight) },
			new TIdentMapEntry { Value = -16777211, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameWindow) },
			new TIdentMapEntry { Value = -16777210, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameWindowFrame) },
			new TIdentMapEntry { Value = -16777208, Name = Elrevia.Delphi.System.Unit.LoadResString(typeof(Unit), clNameWindowText) }
		};
		/// <summary>
		/// Forces each listed unit's type initializer to run, in this order, before Initialize, so
		/// any state those units set up exists when this unit's setup uses it. A unit that has
		/// already initialized is not run again.
		/// </summary>
		static Unit()
		{
			// The core runtime unit comes first, ahead of messaging, windowing and the other VCL
			// units listed after it.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Menus.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Graphics.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Types.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Dialogs.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Themes.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.WinUtils.Unit).TypeHandle);
			// The last dependency; only after all sixteen are initialized does this unit's own
			// Initialize run.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Consts.Unit).TypeHandle);
			// Runs once per type initialization; because Initialize is public it can also be
			// called directly later.
			Unit.Initialize();
		}
		/// <summary>
		/// Performs the class grouping registration. A direct call after type initialization
		/// repeats both calls below, so the group is started and TTimer is grouped a second time.
		/// </summary>
		public static void Initialize()
		{
			// Starts a class group for the TControl class reference; this must come before the
			// next line, which attaches TTimer to that class.
			Elrevia.Vcl.Classes.Unit.StartClassGroup(TControl.TControlClass.Instance);
			// Groups descendants of the TTimer metaclass with the TControl class, which was
			// started as a group on the line above.
			Elrevia.Vcl.Classes.Unit.GroupDescendentsWith(TTimer.MetaTTimer.Instance, TControl.TControlClass.Instance);
		}
	}
}
