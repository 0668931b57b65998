namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// Byte counts as text with their unit
    /// </summary>
    public static class ByteSizeHelper
    {
        private static readonly string[] _units = { "B", "KB", "MB", "GB", "TB" };

        public static string SizeSuffix(long value)
        {
            double size = value;
            var unit = 0;
            while (size >= 1024 && unit < _units.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            return $"{size:0.##} {_units[unit]}";
        }
    }
}
