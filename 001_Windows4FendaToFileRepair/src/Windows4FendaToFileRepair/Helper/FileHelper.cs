using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using NLog;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Cache clean-up and showing results in Explorer
    /// </summary>
    public static class FileHelper
    {
        private const int MOVEFILE_DELAY_UNTIL_REBOOT = 4;

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool MoveFileEx(string existingFileName, string newFileName, int flags);

        /// <summary>
        /// Deletes a cache folder and what it holds, leaving what is in use
        /// </summary>
        public static void ClearCaches(string folder)
        {
            try
            {
                Directory.Delete(folder, true);
            }
            catch (IOException)
            {
            }
            catch (System.UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// Has Windows delete a file that is in use when it next starts
        /// </summary>
        public static void DeleteOnNextBoot(string path)
        {
            MoveFileEx(path, null, MOVEFILE_DELAY_UNTIL_REBOOT);
        }

        /// <summary>
        /// Opens Explorer on a folder, or on the folder of a file with the file selected; the export stands if it can't
        /// </summary>
        public static void OpenInExplorer(string path)
        {
            var arguments = File.Exists(path) ? $"/select,\"{path}\"" : $"\"{path}\"";
            try
            {
                Process.Start(new ProcessStartInfo("explorer.exe", arguments) { UseShellExecute = true });
            }
            catch (Win32Exception ex)
            {
                LogManager.GetCurrentClassLogger().Warn($"Explorer did not open {path}: {ex.Message}");
            }
        }
    }
}
