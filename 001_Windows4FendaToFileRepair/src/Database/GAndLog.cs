using System;

namespace Windows4FendaToFileRepair.Database
{
    /// <summary>
    /// One repair as the analytics record keeps it.
    /// </summary>
    public class GAndLog
    {
        public Guid ID { get; set; }

        public long FileSize { get; set; }

        public string FileExtension { get; set; }

        public string FileName { get; set; }

        public DateTime RepairID { get; set; }

        public long RepairDuration { get; set; }

        public string AppVersion { get; set; }
    }
}
