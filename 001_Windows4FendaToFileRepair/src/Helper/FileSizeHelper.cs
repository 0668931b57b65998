namespace Windows4FendaToFileRepair.Helper
{
    public static class FileSizeHelper
    {
        private static readonly string[] Units = { "B", "KB", "MB", "GB", "TB" };

        /// <summary>
        /// Size in bytes as text in the largest unit below 1024 (1536 gives "1.5 KB")
        /// </summary>
        public static string FormatFileSizeReal(this long size)
        {
            double value = size;
            int unit = 0;
            while (value >= 1024 && unit < Units.Length - 1)
            {
                value /= 1024;
                unit++;
            }
            return $"{value:0.##} {Units[unit]}";
        }
    }
}
