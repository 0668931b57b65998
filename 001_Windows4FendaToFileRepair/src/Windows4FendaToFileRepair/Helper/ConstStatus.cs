namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Names of the program's enhance cache: the program and the batch of files being worked on
    /// </summary>
    public static class ConstStatus
    {
        public static string AppName => nameof(Windows4FendaToFileRepair);

        public static string BatchId { get; set; } = string.Empty;
    }
}
