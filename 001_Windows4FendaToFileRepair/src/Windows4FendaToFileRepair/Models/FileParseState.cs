namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// Parse state of one file on a repair page
    /// </summary>
    public enum FileParseState
    {
        PendingPreview,
        MediaAnalysisSuccessful,
        WaitingForUserSelection
    }

    /// <summary>
    /// Parse state of the files of a page, by file name
    /// </summary>
    public enum OverallFileParseState
    {
        Continue,
        WaitingForUserSelection
    }
}
