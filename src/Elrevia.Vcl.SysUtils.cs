/*
 * Declares two internal structs that each wrap one field, an interface that pairs BeginRead with
 * EndRead and BeginWrite with EndWrite, and byte enums for float formats and replace options.
 */
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.SysUtils
{
    [StructLayout(LayoutKind.Auto)]
    internal struct AnsiCPInfoRecord
    {
        public Elrevia.Vcl.Windows._cpinfo AnsiCPInfo;
    }

    [StructLayout(LayoutKind.Auto)]
    internal struct StringRecord
    {
        public string S;
    }

    public interface IReadWriteSync
    {
        void BeginRead();
        void EndRead();
        bool BeginWrite();
        void EndWrite();
    }

    public enum TFloatFormat : byte
    {
        ffGeneral = 0,
        ffExponent = 1,
        ffFixed = 2,
        ffNumber = 3,
        ffCurrency = 4
    }

    /// <summary>
    /// The flags are separate bits, so rfReplaceAll | rfIgnoreCase = 3 asks for both.
    /// </summary>
    [System.Serializable]
    [System.Flags]
    public enum TReplaceFlags : byte
    {
        rfReplaceAll = 1,
        rfIgnoreCase = 2
    }
}
