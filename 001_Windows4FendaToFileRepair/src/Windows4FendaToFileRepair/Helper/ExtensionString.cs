using System.Collections.Generic;
using System.Linq;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Parts of the open-file dialog filters
    /// </summary>
    public static class ExtensionString
    {
        public static string VideoFilter()
        {
            return Filter("Video files", VideoHelper.GetVideoRepairDic().Keys);
        }

        public static string AllFileFilter()
        {
            return "All files";
        }

        // "Name(*.a;*.b)|*.a;*.b|"
        public static string Filter(string name, IEnumerable<string> extensions)
        {
            string patterns = string.Join(";", extensions.Select(item => "*." + item.ToLower()));
            return $"{name}({patterns})|{patterns}|";
        }
    }
}
