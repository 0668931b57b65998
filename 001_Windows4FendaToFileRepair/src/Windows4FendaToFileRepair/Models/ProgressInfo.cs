using System.Threading;
using TS.MvvmLight;
using TS.MvvmLight.Command;
using Windows4FendaToFileRepair.Helper;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// 修复进度管理类
    /// </summary>
    public class ProgressInfo : BindBase
    {
        /// <summary>
        /// 停止修复命令
        /// </summary>
        public DelegateCommand ExecuteStop { get; } = new DelegateCommand();
        /// <summary>
        /// Reset to 0 in Execute_Window_Loaded.
        /// </summary>
        private long _fileCount = 0;

        /// <summary>
        /// Toggles rather than sets, so pressing stop a second time resumes. IsPause has a private
        /// setter, so this is its only writer here.
        /// </summary>
        private void Execute_Stop()
        {
            IsPause = !IsPause;
        }


        /// <summary>
        /// 修复过程是否暂停
        /// </summary>
        public bool IsPause { get; private set; } = false;

        /// <summary>
        /// 被修复文件名
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 修复进度
        /// </summary>
        public double Progress { get; set; }

        /// <summary>
        /// 已经修复或者当前修复的第几个文件 
        /// </summary>
        public long CurrentFileCount { get; set; }

        /// <summary>
        /// 文件总数量
        /// </summary>
        public long TotalFileCount { get; set; }

        /// <summary>
        /// 修复成功的文件数量
        /// </summary>
        public long SuccessFileCount { get; set; }

        /// <summary>
        /// 修复失败的文件数量
        /// </summary>
        public long FailFileCount { get; set; }

        /// <summary>
        /// 文件类型
        /// </summary>
        public RepairType RepairType { get; set; }

        /// <summary>
        /// 取消
        /// </summary>
        public CancellationTokenSource CancellationTokenSource { get; set; }

        /// <summary>
        /// 暂停
        /// </summary>
        public AutoResetEvent AutoResetEvent { get; set; }
        
        
        /// <summary>
        /// Clears the counter and the progress so that reopening the window starts from zero.
        /// </summary>
        private void Execute_Window_Loaded()
        {
            _fileCount = 0;
            Progress = 0;
        }

        /// <summary>
        /// 响应修复文件进度条更新 用于确保进度条以相同的速度显示
        /// </summary>
        private void Execute_FileRepair()
        {
        }

    }
}
