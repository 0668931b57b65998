using System.Diagnostics;

namespace Windows4FendaToFileRepair.Helper
{
    public static class Utils
    {
        /// <summary>
        /// Opens a web address in the default browser; an empty address opens nothing.
        /// </summary>
        public static void LoadTxFormSafeUrl(string url)
        {
            if (!string.IsNullOrWhiteSpace(url))
            {
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
        }
    }
}
