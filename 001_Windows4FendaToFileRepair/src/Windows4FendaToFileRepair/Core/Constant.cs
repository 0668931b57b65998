namespace Windows4FendaToFileRepair.Core
{
    /// <summary>
    /// Limits and message ids of the AI image pages
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// Images one AI page takes at a time
        /// </summary>
        public const int FileCountLimit = 1;

        public const int NoImageError = 0xC8DDE8;
    }
}
