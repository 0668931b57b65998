using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    public static class FileSizeHelper
    {
        /// <summary>
        /// Size in bytes as text in the largest unit below 1024 (1536 gives "1.5 KB")
        /// </summary>
        public static string FormatFileSizeReal(this long size)
        {
            return ByteSizeHelper.SizeSuffix(size);
        }
    }
}
