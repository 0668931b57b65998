using TS.MvvmLight;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// 数据下载器
    /// </summary>
    public class EnhanceComponent : BindBase
    {
        /// <summary>
        /// A model package by its name; it is downloaded to ZipPath and unpacked to DefaultPath
        /// </summary>
        public EnhanceComponent(string name)
        {
            // Fixed at construction: a name "abc" gives TempEnhanceUpdateDir\abc, and a later
            // change to TempEnhanceUpdateDir does not move it.
            DefaultPath = System.IO.Path.Combine(Helper.TempEnhanceFolderHelper.TempEnhanceUpdateDir, name);
        }

        public string DefaultPath { get; }

        /// <summary>
        /// Appends ".zip" rather than replacing an extension, so a name "m.bin" gives "m.bin.zip"
        /// beside the unpacked "m.bin".
        /// </summary>
        public string ZipPath => DefaultPath + ".zip";

        /// <summary>
        /// The last progress of a stopped download, to resume from
        /// </summary>
        public DownloadProgressChangedEventArgs DownloadProgressPackage { get; set; }

        /// <summary>
        /// 进度状态
        /// </summary>
        private Helper.EnhanceUpdateStatus status;

        /// <summary>
        /// 进度状态
        /// </summary>
        public Helper.EnhanceUpdateStatus EnhanceUpdateStatus
        {
            get { return status; }
            set { SetValue(ref status, value); }
        }
        /// <summary>
        /// 总字节数
        /// </summary>
        private string totalBytes;

        /// <summary>
        /// 总字节数
        /// </summary>
        public string TotalBytes
        {
            get { return totalBytes; }
            set { SetValue(ref totalBytes, value); }
        }

        /// <summary>
        /// 已下载的字节数
        /// </summary>
        private string bytesReceived;

        /// <summary>
        /// 已下载的字节数
        /// </summary>
        public string BytesReceived
        {
            get { return bytesReceived; }
            set { SetValue(ref bytesReceived, value); }
        }

        /// <summary>
        /// 进度值
        /// </summary>
        private double progressPercentage;

        /// <summary>
        /// 进度值
        /// </summary>
        public double ProgressPercentage
        {
            get { return progressPercentage; }
            set { SetValue(ref progressPercentage, value); }
        }

        /// <summary>
        /// 下载速度
        /// </summary>
        private string speed;

        /// <summary>
        /// 下载速度
        /// </summary>
        public string Speed
        {
            get { return speed; }
            set { SetValue(ref speed, value); }
        }

        /// <summary>
        /// 剩余时间
        /// </summary>
        private int remainingTime;

        /// <summary>
        /// 剩余时间
        /// </summary>
        public int RemainingTime
        {
            get { return remainingTime; }
            set { SetValue(ref remainingTime, value); }
        }

        /// <summary>
        /// 更新下载进度
        /// </summary>
        public void UpdateProgress(DownloadProgressChangedEventArgs e)
        {
            // Sizes are kept only as formatted text for display; the raw byte counts are not
            // retained here.
            this.TotalBytes = ByteSizeHelper.SizeSuffix(e.TotalBytesToReceive);
            this.BytesReceived = ByteSizeHelper.SizeSuffix(e.BytesReceived);
            this.ProgressPercentage = e.ProgressPercentage;
            // "/S" is appended after whatever unit text SizeSuffix returns.
            this.Speed = ByteSizeHelper.SizeSuffix(e.BytesReceivedPerSecond) + "/S";
            this.RemainingTime = e.RemainingTime;
        }
    }
}
