using System;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// The media file that NamedPipeRepairAvInfo.GetAVInfo opens; nothing calls that, and no engine reads it here.
    /// </summary>
    public class MediaSourceModel
    {
        public TimeSpan Duration { get; }

        public bool Init(string sourcePath)
        {
            return false;
        }
    }
}
