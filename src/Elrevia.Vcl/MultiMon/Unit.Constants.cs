/*
 * These decide what the MonitorFrom* calls return when no monitor matches: null, the primary
 * monitor or the nearest one.
 */
namespace Elrevia.Vcl.MultiMon
{
    // MonitorFromWindow / MonitorFromRect / MonitorFromPoint flags.
    public partial class Unit
    {
        public const uint MONITOR_DEFAULTTONULL = 0x00000000;
        public const uint MONITOR_DEFAULTTOPRIMARY = 0x00000001;
        public const uint MONITOR_DEFAULTTONEAREST = 0x00000002;
    }
}
