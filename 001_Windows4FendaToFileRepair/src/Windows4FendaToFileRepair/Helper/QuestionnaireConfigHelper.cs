/*
 * Downloads a questionnaire configuration JSON file into a fixed ProgramData cache path, then
 * answers whether a questionnaire may be shown for a repair type and the current UI language.
 * DownloadService starts an asynchronous WebClient download. Only the completion handler parses
 * the file into QConfig, so every check returns false until a download has finished without error
 * or cancellation. CanShow and CanNewCollectShow first apply switches for each repair type and
 * then hand off to one of two language checks. Both language checks compare
 * Settings.Default.CurrentLanguage against the configured International entries.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.Properties;

namespace Windows4FendaToFileRepair.Helper
{
    public class QuestionnaireConfigHelper
    {
        /// <summary>
        /// Held as a field so the client stays reachable while the asynchronous download runs; each
        /// DownloadService call replaces it with a new client.
        /// </summary>
        private WebClient _downloadClient;
        /// <summary>
        /// Created eagerly; all state lives in this single instance, so a configuration loaded
        /// through one caller is seen by every caller.
        /// </summary>
        private static readonly QuestionnaireConfigHelper _instance = new QuestionnaireConfigHelper();
        /// <summary>
        /// Stays null until a successful download has been parsed, and null makes every public
        /// check return false.
        /// </summary>
        private QuestionnaireConfig _QConfig;


        /// <summary>
        /// The same absolute path is the download target and the file read back in the completion
        /// handler.
        /// </summary>
        private static readonly string CacheFilePath = @"C:/ProgramData/CacheFilePath/Content/questionnaire/questionnaire.json";

        public static QuestionnaireConfigHelper Instance
        {
            get { return _instance; }
        }
        private QuestionnaireConfig QConfig
        {
            get
            {
                return _QConfig;
            }
            set
            {
                _QConfig = value;
            }
        }

        // Fetches the questionnaire settings from the cloud service into the cache file.
        public void DownloadService()
        {
            // The download writes into CacheFilePath, whose folder may not exist yet;
            // CreateDirectory does nothing when it already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(CacheFilePath));
            _downloadClient = new WebClient();
            // The handler is attached before the download starts, so the completion event cannot
            // be missed.
            _downloadClient.DownloadFileCompleted += QuestoiannaireDreamore_Completed;
            // Trimming the trailing slash from the base address prevents a doubled slash when the
            // endpoint begins with one, e.g. "base/" plus "/cfg" gives "base/cfg".
            _downloadClient.DownloadFileAsync(new Uri(QuestionnaireUploadConfig.ServiceBaseAddress.TrimEnd('/') + QuestionnaireUploadConfig.ConfigEndpoint), CacheFilePath);
        }
        /// <summary>
        /// A missing Switch counts as enabled, and a null or empty International list gives false;
        /// otherwise the result is true when any entry matches the current language by Lang alone
        /// or by Lang-Country, ignoring case.
        /// </summary>
        public bool CheckLanguage()
        {
            var ret = false;

            if (null == QConfig)
            {
                return false;
            }

            if (null != QConfig.Switch && !QConfig.Switch.Enable)
            {
                return false;
            }

            if (null != QConfig.International && QConfig.International.Any())
            {


                // Example: an entry with Lang "en" and Country "US" matches a current language of
                // "en" or "EN-us", but not "en-GB".
                var filter = QConfig.International.Where(x =>
                  string.Equals(x.Lang, Settings.Default.CurrentLanguage, StringComparison.CurrentCultureIgnoreCase)
                  ||
                string.Equals((x.Lang + "-" + x.Country), Settings.Default.CurrentLanguage, StringComparison.CurrentCultureIgnoreCase)
                ).ToList();
                ret = filter.Any();
            }

            return ret;
        }

        /// <summary>
        /// Uses the same gating as CheckLanguage but matches on Lang only, so with current language
        /// "en-US" an entry with Lang "en" and Country "US" does not match here.
        /// </summary>
        public bool CheckCollectLanguage()
        {

            var ret = false;

            if (null == QConfig)
            {
                return false;
            }

            if (null != QConfig.Switch && !QConfig.Switch.Enable)
            {
                return false;
            }

            if (null != QConfig.International && QConfig.International.Any())
            {
                var filter = QConfig.International.Where(x => string.Equals(x.Lang, Settings.Default.CurrentLanguage, StringComparison.CurrentCultureIgnoreCase)).ToList();
                ret = filter.Any();
            }

            return ret;

        }

        /// <summary>
        /// Deserializes only when the download neither failed nor was cancelled; in either of those
        /// cases the previous QConfig, possibly null, is kept.
        /// </summary>
        private void QuestoiannaireDreamore_Completed(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error == null && !e.Cancelled)
            {
                QConfig = JsonConvert.DeserializeObject<QuestionnaireConfig>(File.ReadAllText(CacheFilePath));
            }
        }

        /// <summary>
        /// Each repair type shares one switch flag with its demo counterpart, and types with no
        /// rule here go straight to the language test. A null Switch skips every type rule.
        /// isHaveDemo selects the Lang-only match in place of the Lang-or-Lang-Country match.
        /// </summary>
        public bool CanShow(RepairType repairType, bool isHaveDemo)
        {
            var ret = false;
            if (null == QConfig)
            {
                return false;
            }

            if (null != QConfig.Switch)
            {
                if (repairType == RepairType.PhotoRepair && !QConfig.Switch.PhotoRepair)
                {
                    return false;
                }

                if (repairType == RepairType.DemoPhotoRepair && !QConfig.Switch.PhotoRepair)
                {
                    return false;
                }

                if (repairType == RepairType.VideoRepair && !QConfig.Switch.VideoRepair)
                {
                    return false;
                }

                if (repairType == RepairType.DemoVideoRepair && !QConfig.Switch.VideoRepair)
                {
                    return false;
                }



                if (repairType == RepairType.AudioRepair && !QConfig.Switch.AudioRepair)
                {
                    return false;
                }

                if (repairType == RepairType.DemoAudioRepair && !QConfig.Switch.AudioRepair)
                {
                    return false;
                }
            }

            if (isHaveDemo)
            {
                ret = CheckCollectLanguage();
            }
            else
            {
                ret = CheckLanguage();
            }
            return ret;

        }

        /// <summary>
        /// When Switch is present, a decodable Epub, Photo, Video, Audio, Word or Excel file always
        /// gives false; otherwise the matching flag must be on, and Word and Excel share
        /// DocumentRepair. When Switch is null, isDecodable has no effect.
        /// </summary>
        public bool CanNewCollectShow(RepairType repairType, bool isDecodable = false, bool isHaveDemo = false)
        {
            var ret = false;
            if (null == QConfig)
            {
                return false;
            }

            if (null != QConfig.Switch)
            {
                if (RepairType.EpubRepair == repairType)
                {
                    if (isDecodable)
                    {
                        return false;
                    }
                    if (!isDecodable && !QConfig.Switch.EpubRepair)
                    {
                        return false;
                    }
                }

                if (RepairType.PhotoRepair == repairType)
                {
                    if (isDecodable)
                    {
                        return false;
                    }

                    if (!isDecodable && !QConfig.Switch.PhotoRepair)
                    {
                        return false;
                    }
                }

                if (RepairType.VideoRepair == repairType)
                {
                    if (isDecodable)
                    {
                        return false;
                    }
                    if (!isDecodable && !QConfig.Switch.VideoRepair)
                    {
                        return false;
                    }
                }

                if (RepairType.AudioRepair == repairType)
                {
                    if (isDecodable)
                    {
                        return false;
                    }
                    if (!isDecodable && !QConfig.Switch.AudioRepair)
                    {
                        return false;
                    }
                }

                if (RepairType.WordRepair == repairType)
                {
                    if (isDecodable)
                    {
                        return false;
                    }

                    if (!isDecodable && !QConfig.Switch.DocumentRepair)
                    {
                        return false;
                    }
                }

                if (RepairType.ExcelRepair == repairType)
                {
                    if (isDecodable)
                    {
                        return false;
                    }

                    if (!isDecodable && !QConfig.Switch.DocumentRepair)
                    {
                        return false;
                    }
                }
            }

            // Reached only when no type rule rejected the request, so the language match alone
            // decides the result.
            ret = CheckLanguage();
            return ret;

        }
    }
}
