using System;
using System.Collections.Generic;
using System.Linq;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Repairs in progress (batches, advanced repairs by sample file with their progress) and the reading of their results.
    /// </summary>
    public static class RepairManage
    {
        public static readonly HashSet<string> repairingSet = new HashSet<string>();

        public static readonly Dictionary<string, int> repairVideoSet = new Dictionary<string, int>();

        public static readonly Dictionary<string, int> repairImageSet = new Dictionary<string, int>();

        /// <summary>
        /// Duration (hh:mm:ss) of the longest video in the result.
        /// </summary>
        public static string GetVideoTimeResult(PipeVideoMetaResult result)
        {
            return TimeSpan.FromMilliseconds(result.videoDetails.Values.Select(v => v.duration).DefaultIfEmpty(result.duration).Max()).ToString(@"hh\:mm\:ss");
        }

        /// <summary>
        /// The video that plays longest, or null when none plays.
        /// </summary>
        public static PipeVideoMetaResult TotalDurationResult(IEnumerable<PipeVideoMetaResult> videos)
        {
            return videos.Where(v => v.duration > 0).OrderByDescending(v => v.duration).FirstOrDefault();
        }

        /// <summary>
        /// 0 for a repaired video that plays, -1 when its duration can't be read, -2 when it has none.
        /// </summary>
        public static int DurationFilter(long? duration)
        {
            return duration == null ? -1 : duration <= 0 ? -2 : 0;
        }

        /// <summary>
        /// The analytics name of the repair type's function; a video one for the other types.
        /// </summary>
        public static GAPageCoreFuncName GetAdvanceGAName(RepairType repairType)
        {
            var name = repairType.GetGAPageCoreFuncName();
            return name == GAPageCoreFuncName.None ? GAPageCoreFuncName.VideoRepair : name;
        }
    }
}
