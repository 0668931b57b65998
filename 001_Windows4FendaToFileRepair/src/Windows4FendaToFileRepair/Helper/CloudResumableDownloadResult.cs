namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// A finished download: where it resumed, how many bytes the file holds, and where it is.
    /// </summary>
    public class CloudResumableDownloadResult
    {
        public CloudResumableDownloadResult(long resumedFrom, long totalBytes)
        {
            ResumedFrom = resumedFrom;
            TotalBytes = totalBytes;
        }

        public long ResumedFrom { get; }

        public long TotalBytes { get; }

        public string LocalFilePath { get; set; }

        public bool Success => LocalFilePath != null;
    }
}
