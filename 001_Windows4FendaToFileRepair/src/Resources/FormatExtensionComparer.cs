using System;
using System.Collections.Generic;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Compares file extensions ignoring case and the leading dot: ".MP3" equals "Mp3"
    /// </summary>
    public class FormatExtensionComparer : IEqualityComparer<string>
    {
        public static readonly FormatExtensionComparer Instance = new FormatExtensionComparer();

        public bool Equals(string x, string y)
        {
            return StringComparer.OrdinalIgnoreCase.Equals(x.TrimStart('.'), y.TrimStart('.'));
        }

        public int GetHashCode(string obj)
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(obj.TrimStart('.'));
        }
    }
}
