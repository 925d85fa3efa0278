/*
 * Declares seven message resource keys and a type initializer that initializes the core runtime
 * unit before calling an empty Initialize hook. Each constant is only a lookup key of the form
 * unit path, colon, identifier; the message text it names is not held here.
 */
using Elrevia.Delphi;
using Elrevia.Vcl.SysUtils;

namespace Elrevia.Vcl.ComStrs
{
	public class Unit
	{
		[Elrevia.Delphi.System.TResourceKeyString] public const string sInvalidLevel = "Elrevia.Vcl.ComStrs:sInvalidLevel";
		[Elrevia.Delphi.System.TResourceKeyString] public const string sInvalidLevelEx = "Elrevia.Vcl.ComStrs:sInvalidLevelEx";
		[Elrevia.Delphi.System.TResourceKeyString] public const string sInvalidIndex = "Elrevia.Vcl.ComStrs:sInvalidIndex";
		[Elrevia.Delphi.System.TResourceKeyString] public const string sInsertError = "Elrevia.Vcl.ComStrs:sInsertError";
		[Elrevia.Delphi.System.TResourceKeyString] public const string sInvalidOwner = "Elrevia.Vcl.ComStrs:sInvalidOwner";
		[Elrevia.Delphi.System.TResourceKeyString] public const string sUDAssociated = "Elrevia.Vcl.ComStrs:sUDAssociated";
		[Elrevia.Delphi.System.TResourceKeyString] public const string sInvalidComCtl32 = "Elrevia.Vcl.ComStrs:sInvalidComCtl32";
		/// <summary>
		/// RunClassConstructor runs the runtime unit's static constructor only if it has not run
		/// yet, so that unit is ready before Initialize runs.
		/// </summary>
		static Unit()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			Unit.Initialize();
		}
		public static void Initialize()
		{
		}
	}
}
