using System;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// Progress of a model package download
    /// </summary>
    public class DownloadProgressChangedEventArgs : EventArgs
    {
        public long TotalBytesToReceive { get; set; }

        public long BytesReceived { get; set; }

        public double ProgressPercentage { get; set; }

        public long BytesReceivedPerSecond { get; set; }

        public int RemainingTime { get; set; }
    }
}
