/*
 * Sets up the Registry unit and supplies helpers for registry values. It provides a thrower for an
 * invalid value type, a test for whether a key path is relative, and a two-way mapping between
 * TRegDataType and integer type codes. The static constructor fills a two-entry string table, then
 * starts six units, including IniFiles, whose own constructor starts several of the same ones.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Registry;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.IniFiles;
using Elrevia.Vcl.RTLConsts;
using Elrevia.Vcl;

namespace Elrevia.Vcl.Registry
{
    /// <summary>
    /// Provides static members required to initialize the Registry unit.
    /// </summary>
    public class Unit
    {
        internal static readonly string[] Values;

        static Unit()
        {
            Values = new string[] { "0", "1" };

            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IniFiles.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.RTLConsts.Unit).TypeHandle);

            Initialization();
        }

        /// <summary>
        /// Never returns normally: it throws ERegistryException with the SInvalidRegType text
        /// loaded from RTLConsts, formatted with Name as the only argument. Because the method is
        /// void, the compiler still expects code after a call to it.
        /// </summary>
        internal static void ReadError([In] string Name)
        {
            throw ERegistryException.CreateFmt(ERegistryException.MetaERegistryException.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SInvalidRegType"), new object[] { Name });
        }

        /// <summary>
        /// Returns false only for a non-empty path whose first character is a backslash. For
        /// example, "\Software" gives false, while "Software" and "" both give true. The empty
        /// check runs first, so Value[0] is never read on an empty string.
        /// </summary>
        internal static bool IsRelative([In] string Value)
        {
            int Result;
            if (Elrevia.Delphi.System.Unit.WStrCmp(Value, "") != 0 && Value[0] == '\\')
                Result = 0;
            else
                Result = 1;
            return Result != 0;
        }

        /// <summary>
        /// Maps the four known kinds to the codes 1, 2, 4 and 3; any other value, including
        /// rdUnknown, gives 0. DataTypeToRegData reverses this mapping, so rdInteger goes to 4 and
        /// back to rdInteger.
        /// </summary>
        internal static int RegDataToDataType(TRegDataType Value)
        {
            int Result;
            
            switch ( Value ) {
                case TRegDataType.rdString:
                    Result = 1;
                    return Result;

                case TRegDataType.rdExpandString:
                    Result = 2;
                    return Result;

                case TRegDataType.rdInteger:
                    Result = 4;
                    return Result;

                case TRegDataType.rdBinary:
                    Result = 3;
                    return Result;

                default:
                    Result = 0;
                    break;
            }
            
            return Result;
        }

        /// <summary>
        /// Every code other than 1 to 4 falls to rdUnknown. For example, 7 becomes rdUnknown and
        /// then 0 when mapped back, so the original code is lost on a round trip.
        /// </summary>
        internal static TRegDataType DataTypeToRegData(int Value)
        {
            TRegDataType Result;
            
            if ( Value == 1 )
                {
                    Result = TRegDataType.rdString;
                }
            else if ( Value == 2 )
                {
                    Result = TRegDataType.rdExpandString;
                }
            else if ( Value == 4 )
                {
                    Result = TRegDataType.rdInteger;
                }
            else if ( Value == 3 )
                {
                    Result = TRegDataType.rdBinary;
                }
            else
                {
                    Result = TRegDataType.rdUnknown;
                }
            
            return Result;
        }

        public static void Initialization()
        {
        }
    }
}
