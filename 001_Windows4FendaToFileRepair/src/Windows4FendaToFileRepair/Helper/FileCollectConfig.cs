using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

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
                lock (LockObj)
                {
                    if (_instance == null)
                    {
                        _configFilePath ??= RegUtils.Get["FileCollectConfig.json"];
                        _instance = new FileCollectConfig();
                        if (File.Exists(_configFilePath))
                        {
                            _instance.LoadConfig(JsonConvert.DeserializeObject<FileCollectConfig>(File.ReadAllText(_configFilePath)));
                        }
                    }
                    return _instance;
                }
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

        bool NeedReportByEventType(CollectEvent collectEvent)
        {
            var events = _collectSettings?.CollectEvents;
            return events != null && (events.Contains(CollectEvent.All) || events.Contains(collectEvent));
        }
        bool NeedReportByEmail(FileSettings fileSettings, string userName, string email)
        {
            return true;
        }

        FileSettings GetFileSettingsByType(CollectType type)
        {
            var collectSettings = _collectSettings;
            if (collectSettings == null) return null;
            var typeStr = type.ToString();
            if (collectSettings.History.ContainsKey(typeStr))
                return collectSettings.History[typeStr];
            else
                return null;
        }

        /// <summary>
        /// Collects a damaged file (and its sample) when the settings ask for it: the switch is on, the event is
        /// collected, and the file's format and size (MB) are within the settings of its type.
        /// </summary>
        public bool UploadCollectFile(string badFile, string sampleFile, CollectType type, CollectEvent collectEvent)
        {
            if (_collectSettings == null || !_collectSettings.Switch || !NeedReportByEventType(collectEvent))
            {
                return false;
            }

            var fileSettings = GetFileSettingsByType(type);
            var file = new FileInfo(badFile);
            if (fileSettings == null || !file.Exists)
            {
                return false;
            }

            var format = file.Extension.TrimStart('.').ToLowerInvariant();
            var size = file.Length / 1024d / 1024d;
            if (fileSettings.Format == null || !fileSettings.Format.Keys.Any(k => k == All || k.ToLowerInvariant() == format)
                || size < fileSettings.MinSize || (fileSettings.MaxSize > 0 && size > fileSettings.MaxSize))
            {
                return false;
            }

            return SQLiteCollectHelper.Instance.Insert(new FileUploadInfo
            {
                Id = Guid.NewGuid().ToString(),
                Type = (int)type,
                BadFile = badFile,
                SampleFile = sampleFile,
                CollectEvent = (int)collectEvent
            });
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
            _configVersion = config?.ConfigVersion;
            _collectSettings = config?.CollectSettings;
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
