using System;
using System.IO;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Enhance settings of the running session
    /// </summary>
    public class AdvanceConfigure
    {
        private static readonly AdvanceConfigure _instance = new AdvanceConfigure();

        public static AdvanceConfigure Instance()
        {
            return _instance;
        }

        public ImageSettingItem ImageSettingItem { get; } = new ImageSettingItem();
    }

    public class ImageSettingItem
    {
        public bool IsDeCompress { get; set; }

        public bool DownLoadModel { get; set; }

        /// <summary>
        /// The settings of the selected file apply to all files
        /// </summary>
        public bool ConfigAll { get; set; }

        public bool IsExportEnhanceCriticalError { get; set; }

        public bool IsExportEnhanceApplyError { get; set; }

        public bool IsEnhanceDownloadCancel { get; set; }

        /// <summary>
        /// Enhance with the cloud's AI resolution (a cloud credit); this program has none
        /// </summary>
        public bool IsByAIResolution { get; set; }

        /// <summary>
        /// Export beside the original or into ExportRepairFilePath
        /// </summary>
        public ChoicePath ExportRepairFileLocation { get; set; } = ChoicePath.OriginalPath;

        public string ExportRepairFilePath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), "Enhanced");
    }

    public enum ChoicePath
    {
        OriginalPath,
        CustomPath
    }
}
