namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// Check results of an image on the AI pages
    /// </summary>
    public static class AICommon
    {
        public const int AiImageSupport = 0;
    }

    /// <summary>
    /// What a file's AI task costs
    /// </summary>
    public enum CostType
    {
        None,
        AiCount
    }

    public enum FileErrorType
    {
        None,
        ZeroSystem,
        MaxSystem
    }

    /// <summary>
    /// Messages about opening files
    /// </summary>
    public enum OpenType
    {
        FileDebordment
    }
}
