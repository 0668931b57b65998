using System.Diagnostics;

namespace Windows4FendaToFileRepair.Helper
{
    public static class Utils
    {
        /// <summary>
        /// Opens a web address in the default browser
        /// </summary>
        public static void LoadTxFormSafeUrl(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
                return;
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }
    }
}
