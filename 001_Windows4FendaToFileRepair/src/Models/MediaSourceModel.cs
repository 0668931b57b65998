using System;
using Windows4FendaToFileRepair.Helper;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// A media file as the preview engine reads it.
    /// </summary>
    public class MediaSourceModel
    {
        public TimeSpan Duration { get; private set; }

        public bool Init(string sourcePath)
        {
            if (!NamedPipeRepairAvPreview.Instance.GetMediaFileInfo(sourcePath, 0, out ulong duration, out _, out _))
            {
                return false;
            }
            Duration = TimeSpan.FromMilliseconds(duration);
            return true;
        }
    }
}
