/*
 * Starts a background download of a promotion XML file from a fixed URL into the app config
 * directory and relays the download client's completion to this class's own DownloadFileCompleted
 * event. The shared Instance is the entry point, and DownloadService must be called to start the
 * work.
 */
using System;
using System.ComponentModel;
using ILog = CYSAREX.Language.ILog;
using LanguageManager = CYSAREX.Language.LanguageManager;

namespace Windows4FendaToFileRepair.Helper
{
    public class DiscountConfigHelper
    {
        private static readonly DiscountConfigHelper _instance = new DiscountConfigHelper();

        public static DiscountConfigHelper Instance => _instance;

        private DiscountConfig _config;
        public DiscountConfig Config
        {
            get => _config;
            set => _config = value;
        }

        MultiDownloadClient client_;

        public event EventHandler DownloadFileCompleted;

        
        public void DownloadService()
        {
            // Each call builds a fresh client, so calling DownloadService again starts another
            // download with its own completion subscription.
            client_ = new MultiDownloadClient();

            ILog log = LanguageManager.GetInstance().GetLog();
            string url = UrlConstants.BASE_DEFAULT_VALUE + UrlConstants.DISCOUNT_CONFIG_URL;
            var filename = Windows4FendaToFileRepair.ProductConfig.AppConfigDirectoryDefault + FileUtils.SEPARATOR_URL_CHAR + "8gDmvPromotion.xml";
            var useTask = new DownloadTask(url, filename, SourceCodeReader.ZEALTOW_GET_FILE_URL, 1000);
            client_.AddDownloadTask(useTask);
            client_.DownloadFileComleted += OnDownloadFileCompleted;
        }

        private void OnDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Completion is passed on only when Config holds a value; while Config is null, a
            // finished download raises nothing for subscribers.
            if (Config != null)
            {
                DownloadFileCompleted?.Invoke(this, EventArgs.Empty);
            }
        }
       
    }
}
