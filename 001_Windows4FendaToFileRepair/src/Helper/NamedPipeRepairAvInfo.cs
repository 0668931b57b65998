/*
 * Names the core process and its read and write pipes for the NamedPipeSingleton base, and reads
 * video information in process. GetAVInfo opens the source with MediaSourceModel and reports its
 * duration in milliseconds.
 */
using Windows4FendaToFileRepair.Models;
using System;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// 封面及视频信息
    /// </summary>
    public class NamedPipeRepairAvInfo : NamedPipeSingleton
    {
        private static readonly object _lock = new object();
        private static NamedPipeRepairAvInfo _instance = null;

        public override string ProcessName
        {
            get
            {
                return @"Windows4FendaToFileRepairCore.exe";
            }
        }
        public override string WritePipeName
        {
            get => "WritePipe";
        }
        public override string ReadPipeName
        {
            get => "ReadPipe";
        }
        public static NamedPipeRepairAvInfo Instance
        {
            get
            {
                return _instance;
            }
        }
        // 私有构造函数
        private NamedPipeRepairAvInfo() : base()
        {
        }

        /// <summary>
        /// 获取视频封面
        /// type=0封面
        /// type=1小封面
        /// </summary>
        public int GetAVCover(string fileFullPath, string saveJpg, byte type = 0)
        {
            return 0;
        }

        
        /// <summary>
        /// 获取视频信息
        /// </summary>
        public bool GetAVInfo(string sourcePath, out ulong totalDuration)
        {

            MediaSourceModel sourceModel = new MediaSourceModel();
            // On a failed Init the duration is set to 1, not 0, and false is returned, so callers
            // must check the result before using the value.
            if (!sourceModel.Init(sourcePath))
            {
                totalDuration = 1;
                return false;
            }

            // Convert.ToUInt64 rounds to the nearest whole millisecond; a duration of 2.5 seconds
            // gives 2500.
            totalDuration = Convert.ToUInt64(sourceModel.Duration.TotalMilliseconds);
            return true;
        }
    }
}
