// Stand-in for TSMonitorCLR's config state: the strings that the monitor's remote settings carry.
// This program receives no such settings, so a lookup gives the caller's default.
namespace TSMonitorCLR
{
    public static class TSMonitorConfigState
    {
        public static string TryLoadStringOrReturnDefaultValue(string key, string defaultValue)
        {
            return defaultValue;
        }
    }
}
