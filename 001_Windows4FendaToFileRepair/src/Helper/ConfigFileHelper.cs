using System;
using System.IO;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Reads config.cfg beside the program (ini format: [section] lines, then key=value lines).
    /// </summary>
    public static class ConfigFileHelper
    {
        /// <summary>
        /// The value of the key in the section, or null; throws when the file can't be read.
        /// </summary>
        public static string GetValueByKeyFromCfgFilenew(string section, string key)
        {
            string current = null;
            foreach (var line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.cfg")))
            {
                var text = line.Trim();
                var pair = text.Split('=', 2);
                if (text.StartsWith("[") && text.EndsWith("]"))
                {
                    current = text.Substring(1, text.Length - 2).Trim();
                }
                else if (current == section && pair.Length == 2 && pair[0].Trim() == key)
                {
                    return pair[1].Trim();
                }
            }
            return null;
        }
    }
}
