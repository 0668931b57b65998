using System;
using System.Collections.Generic;
using TS.MvvmLight.Command;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.ViewModels
{
    /// <summary>
    /// Progress of a batch of files (export, enhance export): counts, texts and the end of the run
    /// </summary>
    public abstract class ProgressVMBase : TS.MvvmLight.ViewModelBase
    {
        private string _status;
        private int _totalNum;
        private int _nowNum;
        private int _errorNum;
        private int _doneNum;
        private bool _cancelInfosVisible = true;
        private bool _retryInfosVisible;
        private bool _taskModeVisible = true;
        private bool _isFinish;
        private string _bottomTip;
        private string _progressTip;

        /// <summary>
        /// Raised with the files of the run when it ends
        /// </summary>
        public Action<object, List<FileRepair>> RepairFinished;

        public DelegateCommand ExecuteLoaded { get; }

        public DelegateCommand ExecuteUnLoaded { get; }

        protected ProgressVMBase()
        {
            ExecuteLoaded = new DelegateCommand(OnLoaded);
            ExecuteUnLoaded = new DelegateCommand(OnUnLoaded);
        }

        public string Status
        {
            get => _status;
            set => SetValue(ref _status, value);
        }

        public int TotalNum
        {
            get => _totalNum;
            set => SetValue(ref _totalNum, value);
        }

        public int NowNum
        {
            get => _nowNum;
            set => SetValue(ref _nowNum, value);
        }

        public int ErrorNum
        {
            get => _errorNum;
            set => SetValue(ref _errorNum, value);
        }

        public int DoneNum
        {
            get => _doneNum;
            set => SetValue(ref _doneNum, value);
        }

        public bool CancelInfosVisible
        {
            get => _cancelInfosVisible;
            set => SetValue(ref _cancelInfosVisible, value);
        }

        public bool RetryInfosVisible
        {
            get => _retryInfosVisible;
            set => SetValue(ref _retryInfosVisible, value);
        }

        public bool TaskModeVisible
        {
            get => _taskModeVisible;
            set => SetValue(ref _taskModeVisible, value);
        }

        public bool IsFinish
        {
            get => _isFinish;
            set => SetValue(ref _isFinish, value);
        }

        public string BottomTip
        {
            get => _bottomTip;
            set => SetValue(ref _bottomTip, value);
        }

        public string ProgressTip
        {
            get => _progressTip;
            set => SetValue(ref _progressTip, value);
        }

        protected virtual void OnLoaded()
        {
        }

        protected virtual void OnUnLoaded()
        {
        }
    }
}
