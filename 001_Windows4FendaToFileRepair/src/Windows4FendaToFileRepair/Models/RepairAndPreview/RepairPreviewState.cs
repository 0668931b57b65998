namespace Windows4FendaToFileRepair.Models.RepairAndPreview
{
    /// <summary>
    /// State of a file's preview.
    /// </summary>
    public enum RepairPreviewState
    {
        PreviewStarting,
        PreviewFinish,
        PreviewDeny
    }

    /// <summary>
    /// What a file is opened for.
    /// </summary>
    public enum FixType
    {
        FileRepair
    }
}
