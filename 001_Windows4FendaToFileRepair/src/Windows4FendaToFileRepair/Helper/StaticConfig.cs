namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// State shared by the pages for the running session
    /// </summary>
    public static class StaticConfig
    {
        public static bool IsAiExpand { get; set; }

        public static string LastUserChoseFileType { get; set; }
    }
}
