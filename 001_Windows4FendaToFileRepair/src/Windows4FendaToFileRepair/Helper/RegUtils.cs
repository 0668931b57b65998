using System;
using System.IO;
using System.Text;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// The files that keep the program's small records (first purchase dialog, last sign-in, ...).
    /// </summary>
    public static class RegUtils
    {
        public static RecordFiles Get { get; } = new RecordFiles();

        public class RecordFiles
        {
            public string this[string key]
            {
                get
                {
                    var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Windows4FendaToFileRepair");
                    Directory.CreateDirectory(folder);
                    return Path.Combine(folder, key);
                }
            }
        }
    }

    public static class SimpleAES
    {
        public static string MD5(string text)
        {
            return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
        }
    }
}
