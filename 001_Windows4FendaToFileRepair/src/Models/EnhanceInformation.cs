/*
 * Bindable progress record for a batch job. Start resets the counters and runs a one-second timer
 * that raises Time until CurrentCount reaches TotalCount. UpdateProgress either advances the count
 * or sets a separate fractional Progress, and Stop cancels the timer. The timer loop reads its
 * token from one shared CancellationTokenSource field on each pass.
 */
using System;
using System.Threading.Tasks;
using TS.MvvmLight;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// 加速进度实体
    /// </summary>
    public class EnhanceInformation : BindBase
    {
        /// <summary>
        /// 总数
        /// </summary>
        private int totalCount;

        /// <summary>
        /// 总数
        /// </summary>
        public int TotalCount
        {
            get { return totalCount; }
            set { SetValue(ref totalCount, value); }
        }

        /// <summary>
        /// 当前进度索引
        /// </summary>
        private int currentCount;

        /// <summary>
        /// 当前进度索引
        /// </summary>
        public int CurrentCount
        {
            get { return currentCount; }
            set { SetValue(ref currentCount, value); }
        }

        /// <summary>
        /// 当前进度文件名
        /// </summary>
        private string currentFileName;

        /// <summary>
        /// 当前进度文件名
        /// </summary>
        public string CurrentFileName
        {
            get { return currentFileName; }
            set { SetValue(ref currentFileName, value); }
        }

        /// <summary>
        /// 进度
        /// </summary>
        private double progress;

        /// <summary>
        /// 进度
        /// </summary>
        public double Progress
        {
            get { return progress; }
            set { SetValue(ref progress, value); }
        }

        /// <summary>
        /// 经过时间
        /// </summary>
        private int time;

        /// <summary>
        /// 经过时间
        /// </summary>
        public int Time
        {
            get { return time; }
            set { SetValue(ref time, value); }
        }

        /// <summary>
        /// 取消源
        /// </summary>
        private System.Threading.CancellationTokenSource tokenSource;

        /// <summary>
        /// 启动计时
        /// </summary>
        public async void Start(int totalCount)
        {
            this.TotalCount = totalCount;
            this.CurrentCount = 0;
            this.Time = 0;
            this.CurrentFileName = null;

            // Without this cancel, an earlier loop would keep ticking beside the new one, because
            // both read the same field. Time would then rise twice per second.
            if (tokenSource != null)
            {
                tokenSource.Cancel();
            }
            tokenSource = new System.Threading.CancellationTokenSource();
            try
            {
                // Ends once UpdateProgress has been called TotalCount times; with a total of zero
                // the loop never runs and Time stays 0. For example, a total of 3 with three calls
                // spread over about five seconds leaves Time near 5.
                while (TotalCount > CurrentCount)
                {
                    if (tokenSource.Token.IsCancellationRequested)
                    {
                        break;
                    }
                    // Cancelling the token during this wait throws, and the empty catch swallows
                    // it, so Stop ends the loop at once instead of after the next tick.
                    await Task.Delay(TimeSpan.FromSeconds(1), tokenSource.Token);

                    this.Time += 1;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 更新进度，自动增加1
        /// </summary>
        public void UpdateProgress()
        {
            this.CurrentCount += 1;
        }

        /// <summary>
        /// 更新进度
        /// </summary>
        public void UpdateProgress(double value)
        {
            this.Progress = value;
        }

        /// <summary>
        /// 结束计时
        /// </summary>
        public void Stop()
        {
            if (tokenSource != null)
            {
                tokenSource.Cancel();
                // Nulling the field makes a second Stop do nothing and leaves nothing for the next
                // Start to cancel.
                tokenSource = null;
            }
        }
    }
}
