/*
 * Holds the file-collection configuration: a version string and a CollectSettings object behind
 * plain properties, plus a static Instance accessor over a shared field. Per-type file settings
 * are looked up in the settings' History dictionary, keyed by the CollectType's name.
 */
using NLog;
using System.Collections.Generic;
using System.ComponentModel;

namespace Windows4FendaToFileRepair.Helper
{
    public class FileCollectConfig
    {
        public static readonly string All = "*";
        private static readonly object LockObj = new object();
        private static FileCollectConfig _instance = null;
        private string _configVersion;
        private CollectSettings _collectSettings;
        private static string _configFilePath;

        public class CollectConfig
        {
            public List<string> email { get; set; }
        }

        public static FileCollectConfig Instance
        {
            get
            {
                return _instance;
            }
        }
        public string ConfigVersion
        {
            get
            {
                return _configVersion;
            }

            set
            {
                _configVersion = value;
            }
        }

        public CollectSettings CollectSettings
        {
            get
            {
                return _collectSettings;
            }

            set
            {
                _collectSettings = value;
            }
        }

        /// <summary>
        /// Answers true for every event, so this check filters out no event type.
        /// </summary>
        bool NeedReportByEventType(CollectEvent collectEvent)
        {
            return true;
        }
        /// <summary>
        /// Answers true whatever settings, user name or email are passed.
        /// </summary>
        bool NeedReportByEmail(FileSettings fileSettings, string userName, string email)
        {
            return true;
        }

        /// <summary>
        /// Gives the FileSettings stored under the type's enum name, or null when no settings are
        /// loaded or that name is not a History key.
        /// </summary>
        FileSettings GetFileSettingsByType(CollectType type)
        {
            // Reading the field once means the null check and both dictionary reads act on the
            // same settings object even if the property is replaced meanwhile; History itself must
            // be non-null or the lookup throws.
            var collectSettings = _collectSettings;
            if (collectSettings == null) return null;
            var typeStr = type.ToString();
            if (collectSettings.History.ContainsKey(typeStr))
                return collectSettings.History[typeStr];
            else
                return null;
        }

        public void UploadCollectFile(string badFile, string sampleFile, CollectType type, CollectEvent collectEvent)
        {

        }

        private static void PrepareService()
        {
        }

        private static void StartService()
        {
        }

        public static void DownloadService()
        {

        }
        private static void UploadFileToOss(object filePath, AsyncCompletedEventArgs e)
        {

        }

        public static void DownloadConfig()
        {

        }
        private static void DownloadConfigComplete(object sender, AsyncCompletedEventArgs e)
        {

        }
        private static void ReplaseConfig()
        {
        }

        private void LoadConfig(FileCollectConfig config)
        {


        }

        public static void WriteJson()
        {
        }
        public static void WriteConfig(string email)
        { }

        public FileCollectConfig()
        {

        }
    }
}
