/*
 * Shared view-model base for the file repair pages. It holds the bound state for the file lists,
 * counters, theme, licence and questionnaire panels, plus the analytics hooks. Added files are
 * tracked in several places that RemoveFile keeps in step: the FileNotices collection, the
 * _fileDic and _outfileDic maps looked up by a notice's FullName, and the three T lists matched by
 * FilePath. OnShowQuestionnaire stores a resource batch; QuestionnaireOpen uploads that batch
 * before QuestionnaireClose clears it. Each Ga helper picks an event from RepairType and ends in
 * GALogger.PingRepairEvent, some on the caller's thread and others on a thread-pool task.
 */
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using TS.MvvmLight;
using TS.MvvmLight.Command;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.Models.QuestionnaireUpload;
using MessageBox = System.Windows.MessageBox;
using RepairType = Windows4FendaToFileRepair.Models.RepairType;
using TaskExtensions = System.Threading.Tasks.TaskExtensions;

namespace Windows4FendaToFileRepair.ViewModels
{
    public abstract partial class CommonVMBase<T> : ViewModelBase where T : FileRepair
    {
        /// <summary>
        /// Removes every notice whose FullName equals the command parameter, so duplicate entries
        /// for one path all go. The parameter is cast to string: a non-string parameter throws
        /// InvalidCastException, and null matches only notices with a null FullName.
        /// </summary>
        private void ExecuteRemoveFile_Handler(object obj)
        {
            // Iterates a ToList snapshot because RemoveFile takes items out of FileNotices, and
            // changing an ObservableCollection while enumerating it directly throws.
            foreach (var item in FileNotices.ToList())
            {
                if (item.FullName == (string)obj)
                    RemoveFile(item);
            }

            // Resynchronises the waiting count with the path map after removal; if nothing
            // matched, the count is re-read and stays the same.
            WaitRepairedFileCount = _fileDic.Count;
        }

        /// <summary>
        /// Enabled only while IsCanOpenAddFile is true. The expression body builds a new
        /// DelegateCommand each time the property is read.
        /// </summary>
        public DelegateCommand<object> ExecuteRemoveFile => new DelegateCommand<object>(ExecuteRemoveFile_Handler,
            (a) => IsCanOpenAddFile);

        /// <summary>
        /// Clears everything the page tracks, but only when IsCanGobackAction allows it; otherwise
        /// the call returns without doing anything.
        /// </summary>
        private void ExecuteRemoveAllFiles_Handler()
        {
            if (!IsCanGobackAction)
                return;
            foreach (var item in FileNotices.ToList())
                RemoveFile(item);
            // After the per-notice removal, both maps are cleared outright, so entries with no
            // matching notice also go, and the waiting count then becomes 0.
            _fileDic.Clear();
            _outfileDic.Clear();
            WaitRepairedFileCount = _fileDic.Count;
        }

        public DelegateCommand ExecuteRemoveAllFiles => new DelegateCommand(ExecuteRemoveAllFiles_Handler,
            () => IsCanOpenAddFile);

        /// <summary>
        /// Backing flags for the three questionnaire panels; QuestionnaireClose resets all three
        /// together with _questionnaireResources.
        /// </summary>
        private bool _oldQuestionnaireIsShow;
        private bool _newQuestionnaireIsShow;

        private bool _questionnaireIsShow;

        /// <summary>
        /// Hides every questionnaire panel, then logs a single (not all) history removal, which is
        /// skipped when IsCanGobackAction is false, and drops the stored resource batch.
        /// </summary>
        private void QuestionnaireClose()
        {
            IsShowQuestionnaire = false;
            IsShowOldQuestionnaire = false;
            IsShowNewQuestionnaire = false;
            
            GAAfterHistoryRemove(false);
            // Clearing the batch last means an upload must already hold its own reference to it;
            // QuestionnaireOpen relies on this order.
            MoveWaitFileQuestionnaire();
        }

        public DelegateCommand ExecuteQuestionnaireClose => new DelegateCommand(QuestionnaireClose, CanExecute);

        /// <summary>
        /// Opens the product document page and logs the add click and the expand entry. It then
        /// starts the upload of the stored batch, closes the panels, and marks the AI expand as
        /// used in StaticConfig.
        /// </summary>
        private void QuestionnaireOpen()
        {
            Utils.LoadTxFormSafeUrl($"{AppTools.PRODUCT_AI_DOC}");

            // GoogleDrive pages log a folder click on the calling thread; every other type logs an
            // add-file click with the "top" label on a background task.
            switch (RepairType)
            {
                case RepairType.GoogleDrive:
                    GaAddClickAdd();
                    break;
                default:
                    GaAddFileClickAdd("top");
                    break;
            }

            GaShowQuestionEntry(RepairType);
            // Must come before QuestionnaireClose, which nulls _questionnaireResources; the upload
            // method copies the field at call time, so the later clearing does not stop it.
            OnLoadQuestionnaireResource();
            QuestionnaireClose();
            // Global flag, seen by anything that reads StaticConfig, not only this view model.
            StaticConfig.IsAiExpand = true;
            GAAfterExpandAiClick();
        }

        public DelegateCommand ExecuteQuestionnaireOpen => new DelegateCommand(QuestionnaireOpen, CanExecute);

        /// <summary>
        /// This and the other notifying properties raise PropertyChanged on every assignment, even
        /// when the new value equals the old one.
        /// </summary>
        public bool IsShowOldQuestionnaire
        {
            get { return _oldQuestionnaireIsShow; }
            set
            {
                _oldQuestionnaireIsShow = value;
                OnPropertyChanged();
            }
        }

        public bool IsShowNewQuestionnaire
        {
            get { return _newQuestionnaireIsShow; }
            set
            {
                _newQuestionnaireIsShow = value;
                OnPropertyChanged();
            }
        }

        public bool IsShowQuestionnaire
        {
            get
            {
                return _questionnaireIsShow;
            }
            set
            {
                _questionnaireIsShow = value;
                OnPropertyChanged();
            }
        }

        private bool _isLightTheme;
        public bool IsLightTheme
        {
            get { return _isLightTheme; }
            set
            {
                _isLightTheme = value;
                OnPropertyChanged();
            }
        }

        private string _batchId;

        public string BatchId
        {
            get { return _batchId; }
            set
            {
                _batchId = value;
                OnPropertyChanged();
            }
        }

        private bool _isShowBuyToast;

        public bool IsShowBuyToast
        {
            get { return _isShowBuyToast; }
            set
            {
                _isShowBuyToast = value;
                OnPropertyChanged();
            }
        }

        private bool _isRegistered;
        public bool IsRegistered
        {
            get { return _isRegistered; }
            set
            {
                _isRegistered = value;
                OnPropertyChanged();
            }
        }

        private string _supportFormat;
        public string SupportFormat
        {
            get { return _supportFormat; }
            set
            {
                _supportFormat = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The switches in QuestionnaireOpen and the Ga helpers branch on this value. The field is
        /// protected, so subclasses can also write it directly without a change notification.
        /// </summary>
        protected RepairType _repairType;
        public RepairType RepairType
        {
            get => _repairType;
            set
            {
                _repairType = value;
                OnPropertyChanged();
            }
        }

        private bool _isStop = false;

        public bool IsStop
        {
            get => _isStop;
            set
            {
                _isStop = value;
                OnPropertyChanged();
            }
        }

        private bool _isStartRepaired;

        public bool IsStartRepaired
        {
            get { return _isStartRepaired; }
            set
            {
                _isStartRepaired = value;
                OnPropertyChanged();
            }
        }

        private bool _isSelectedRepairResult;
        public bool IsSelectedRepairResult
        {
            get { return _isSelectedRepairResult; }
            set
            {
                _isSelectedRepairResult = value;
                OnPropertyChanged();
            }
        }



        private bool _isUnread;
        public bool IsUnread
        {
            get { return _isUnread; }
            set
            {
                _isUnread = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Lazily created on first read. Assigning null through the setter just makes the next read
        /// create a fresh empty collection; the same holds for RepairedFiles, TryRepairedFiles and
        /// FileNotices.
        /// </summary>
        private ObservableCollection<T> _unrepairedFiles;

        public ObservableCollection<T> UnrepairedFiles
        {
            get
            {
                if (_unrepairedFiles == null)
                    _unrepairedFiles = new ObservableCollection<T>();
                return _unrepairedFiles;
            }
            set
            {
                _unrepairedFiles = value;
                OnPropertyChanged();
            }
        }

        private ObservableCollection<T> _repairedFiles;

        public ObservableCollection<T> RepairedFiles
        {
            get
            {
                if (_repairedFiles == null)
                    _repairedFiles = new ObservableCollection<T>();
                return _repairedFiles;
            }
            set
            {
                _repairedFiles = value;
                OnPropertyChanged();
            }
        }

        private ObservableCollection<T> _tryRepairedFiles;

        public ObservableCollection<T> TryRepairedFiles
        {
            get
            {
                if (_tryRepairedFiles == null)
                    _tryRepairedFiles = new ObservableCollection<T>();
                return _tryRepairedFiles;
            }
            set
            {
                _tryRepairedFiles = value;
                OnPropertyChanged();
            }
        }


        private int _totalRepairedFileCount;

        public int TotalRepairedFileCount
        {
            get { return _totalRepairedFileCount; }
            set
            {
                _totalRepairedFileCount = value;
                OnPropertyChanged();
            }
        }


        private int _unRepairedFileCount;

        public int UnRepairedFileCount
        {
            get { return _unRepairedFileCount; }
            set
            {
                _unRepairedFileCount = value;
                OnPropertyChanged();
            }
        }

        private int _failRepairedFileCount;

        public int FailRepairedFileCount
        {
            get { return _failRepairedFileCount; }
            set
            {
                _failRepairedFileCount = value;
                OnPropertyChanged();
            }
        }

        private int _repairedFileCount;

        public int RepairedFileCount
        {
            get { return _repairedFileCount; }
            set
            {
                _repairedFileCount = value;
                OnPropertyChanged();
            }
        }


        private int _repairedSumFileCount;

        public int RepairedSumFileCount
        {
            get { return _repairedSumFileCount; }
            set
            {
                _repairedSumFileCount = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The remove handlers set this from _fileDic.Count, not from FileNotices, so it follows
        /// the path map.
        /// </summary>
        private int _waitRepairedFileCount;

        public int WaitRepairedFileCount
        {
            get { return _waitRepairedFileCount; }
            set
            {
                _waitRepairedFileCount = value;
                OnPropertyChanged();
            }
        }


        private ObservableCollection<FileNotice> _fileNotices;

        /// <summary>
        /// Time values for batch timing. GAAfterBatchRepair reports _sumCompletedFileTime minus
        /// _addFileTime; all three start at 0, so until they are set the reported value is 0.
        /// </summary>
        private long _addFileTime = 0;
        private long _completedFileTime = 0;
        private long _sumCompletedFileTime = 0;

        private bool _isAllowExport;

        public bool IsAllowExport
        {
            get { return _isAllowExport; }
            set
            {
                _isAllowExport = value;
                OnPropertyChanged();
            }
        }

        private bool _isImportDemoEnable;

        public bool IsImportDemoEnable
        {
            get { return _isImportDemoEnable; }
            set
            {
                _isImportDemoEnable = value;
                OnPropertyChanged();
            }
        }

        private bool _isDefaultPage;

        public bool IsDefaultPage
        {
            get { return _isDefaultPage; }
            set
            {
                _isDefaultPage = value;
                OnPropertyChanged();
            }
        }

        private bool _isImportFile;

        protected bool IsImportFile
        {
            get { return _isImportFile; }
            set
            {
                _isImportFile = value;
                OnPropertyChanged();
            }
        }

        protected ObservableCollection<FileNotice> FileNotices
        {
            get
            {
                if (_fileNotices == null)
                    _fileNotices = new ObservableCollection<FileNotice>();
                return _fileNotices;
            }
            set
            {
                _fileNotices = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Path map shared with subclasses. RemoveFile looks entries up by a notice's FullName, and
        /// its Count drives WaitRepairedFileCount.
        /// </summary>
        protected readonly SafeDictionary<string, string> _fileDic = new SafeDictionary<string, string>();

        protected SafeDictionary<string, string> FileDic => _fileDic;

        /// <summary>
        /// Batch counters without change notification. GAAfterBatchRepair reports them as success
        /// over start, so 3 successes of 5 starts becomes "3/5", along with RecordCurrentCount.
        /// </summary>
        private int _recordStartCount = 0;

        protected int RecordStartCount
        {
            get => _recordStartCount;
            set => _recordStartCount = value;
        }


        private int _recordSuccessStartCount = 0;

        protected int RecordSuccessStartCount
        {
            get => _recordSuccessStartCount;
            set => _recordSuccessStartCount = value;
        }

        private int _recordCurrentCount = 0;

        protected int RecordCurrentCount
        {
            get => _recordCurrentCount;
            set => _recordCurrentCount = value;
        }

        /// <summary>
        /// Fixed at true, with no setter.
        /// </summary>
        protected bool IsGaHomeRepair { get; } = true;

        /// <summary>
        /// Defaults to true, so IsGaBefore yields the "before" position until IsBefore is set to
        /// false.
        /// </summary>
        private bool _isBefore = true;

        protected bool IsBefore
        {
            get { return _isBefore; }
            set
            {
                _isBefore = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Created signalled, so the first WaitOne returns at once, and the event then resets
        /// itself for the next waiter.
        /// </summary>
        protected readonly AutoResetEvent AutoResetEvent = new AutoResetEvent(true);

        protected bool IsGaBefore => IsBefore;

        /// <summary>
        /// Private gate for the remove commands' can-execute; it starts true.
        /// </summary>
        private bool _isCanOpenAddFile = true;

        private bool IsCanOpenAddFile
        {
            get => _isCanOpenAddFile;
            set
            {
                _isCanOpenAddFile = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Batch set by OnShowQuestionnaire and read by OnLoadQuestionnaireResource; null means
        /// there is nothing to upload.
        /// </summary>
        private QuestionnaireResourceBatch _questionnaireResources;

        /// <summary>
        /// Shared can-execute for the questionnaire commands, so they are always enabled.
        /// </summary>
        protected bool CanExecute()
        {
            return true;
        }

        /// <summary>
        /// Only the batch and the visibility flag are used here. A null batch still shows the
        /// panel, but opening it later uploads nothing.
        /// </summary>
        protected void OnShowQuestionnaire(bool isDemo, bool isHaveDecode = false, QuestionnaireResourceBatch resources = null)
        {
            _questionnaireResources = resources;
            IsShowQuestionnaire = true;
        }

        /// <summary>
        /// 整体修复
        /// </summary>
        /// <param name="repairNum">修复视频的数量</param>
        private void GAAfterBatchRepair(object repairNum)
        {
            // Runs on a thread-pool task, so IsStop is reset and its PropertyChanged raised off
            // the UI thread.
            Task.Run(() =>
            {
                if (IsStop)
                    IsStop = false;
                // Elapsed value from the two stored times, e.g. add time 1000 and completed sum
                // 4500 give 3500.
                long totalRepairedTime = _sumCompletedFileTime - _addFileTime;
                // The result slot carries success count over start count; "--" goes in as the code
                // and "-_-" as format, size and decodable.
                GaResultSingleAdd($"{RecordSuccessStartCount}/{RecordStartCount}", "--", "-_-",
                    "-_-", "-_-");
                // IsGaBefore selects the "before" or "after" position label. The batch counters
                // and the elapsed value from above are sent in one event.
                GarefinedHomeOperateAdd(IsGaBefore ? "before" : "after", GaFunnelAreaPageView.page_vidcom_result, GaFunnelAreaPageView.page_vidcom_folder,
                    "batchrepair", RepairType,
                    RecordStartCount, RecordSuccessStartCount, RecordCurrentCount, totalRepairedTime);
            });
        }

        /// <summary>
        /// 问卷弹出时点击移除按钮统计（视频、音频、文档、图片）
        /// </summary>
        protected void GAPopupRemoveClickRemove(bool isAll)
        {
            // The logging task is not awaited, so the caller continues at once;
            // GAPopupRemoveClickClose and GAAutoRemove below work the same way.
            Task.Run(() => { GaAddAdditionalClickRemove(isAll); });
        }

        /// <summary>
        /// 问卷弹出时点击关闭按钮统计（视频、音频、文档、图片）
        /// </summary>
        protected void GAPopupRemoveClickClose(bool isAll)
        {
            Task.Run(() => { GaAddAdditionalClickClose(isAll); });
        }

        /// <summary>
        /// 问卷弹出时的自动移除按钮
        /// </summary>
        private void GAAutoRemove(bool isAll)
        {
            Task.Run(() => { GaAddAdditionalClickAutoRemove(isAll); });
        }

        /// <summary>
        /// 修复历史区移除单个元素按钮或清空按钮统计（视频、音频、文档、图片）
        /// </summary>
        protected void GAAfterHistoryRemove(bool isAll)
        {
            // No log is sent while IsCanGobackAction is false, the same guard that blocks
            // remove-all.
            if (!IsCanGobackAction)
                return;
            Task.Run(() => { GaAddHomeClickArrange(isAll); });
        }

        /// <summary>
        /// 添加文件夹打开按钮点击统计（视频、音频、文档、图片）
        /// </summary>
        protected void GaAddClickAdd()
        {
            // Unlike the drag and add-file helpers, this logs on the caller's thread.
            GarefinedHomeFolderPageViewAdd("clickFolder");

        }

        /// <summary>
        /// 添加文件拖拽统计（视频、音频、文档、图片）
        /// </summary>
        protected  void GaAddDraggerAdd()
        {
            Task.Run(() =>
            {
                // The action is "DragFile" with the fixed label "drag", while GaAddFileClickAdd
                // uses "AddFile" with a caller-chosen label.
                GarefinedHomeAdClickAdd("DragFile", "drag");

            });
        }

        /// <summary>
        /// 添加文件按钮点击统计（视频、音频、文档、图片）
        /// </summary>
        protected void GaAddFileClickAdd(string label)
        {
            Task.Run(() =>
            {
                GarefinedHomeAdClickAdd("AddFile", label);

            });
        }

        /// <summary>
        /// 全部文件开始修复按钮点击统计（视频、音频、文档、图片）
        /// </summary>
        protected void GaTriggerAllStartAdd()
        {
            Task.Run(() =>
            {
                // GoPro and drone videos go through the video event with "goprostart" and
                // "dronestart"; a RepairType not listed here logs nothing.
                switch (RepairType)
                {
                    case RepairType.Video:
                        GaResultVideoAllAdd("start");
                        break;
                    case RepairType.Audio:
                        GaResultAudioAllAdd("start");
                        break;
                    case RepairType.Doc:
                        GaResultDocAllAdd("start");
                        break;
                    case RepairType.Image:
                        GaResultPictureAllAdd("start");
                        break;
                    case RepairType.GoProVideo:
                        GaResultVideoAllAdd("goprostart");
                        break;
                    case RepairType.DroneVideo:
                        GaResultVideoAllAdd("dronestart");
                        break;
                   
                    case RepairType.GoogleDrive:
                        GaDrivingResultAllAdd("start");
                        break;
                }
            });
        }

        /// <summary>
        /// 修复结果页统计全部文件（视频、音频、文档、图片）
        /// </summary>
        /// <param name="label"></param>
        protected void GaResultAllAdd(string label, string count)
        {
            // Runs on the caller's thread. GoPro and drone reuse the video event with the label
            // unchanged, and unlisted types log nothing.
            switch (RepairType)
            {
                case RepairType.Video:
                    GaResultVideoAllAdd(label, count);
                    break;
                case RepairType.Audio:
                    GaResultAudioAllAdd(label, count);
                    break;
                case RepairType.Doc:
                    GaResultDocAllAdd(label, count);
                    break;
                case RepairType.Image:
                    GaResultPictureAllAdd(label, count);
                    break;

                case RepairType.GoProVideo:
                    GaResultVideoAllAdd(label, count);
                    break;
                case RepairType.DroneVideo:
                    GaResultVideoAllAdd(label, count);
                    break;
                

                case RepairType.GoogleDrive:
                    GaDrivingResultAllAdd(label, count);
                    break;
            }
        }

        /// <summary>
        /// 单个文件开始修复按钮点击统计（视频、音频、文档、图片）
        /// </summary>
        protected void GaTriggerSingleStartAdd()
        {
            Task.Run(() =>
            {
                // Same type-to-event mapping as GaTriggerAllStartAdd, but through the single-file
                // events.
                switch (RepairType)
                {
                    case RepairType.Video:
                        GaResultVideoSingleAdd("start");
                        break;
                    case RepairType.Audio:
                        GaResultAudioSingleAdd("start");
                        break;
                    case RepairType.Doc:
                        GaResultDocSingleAdd("start");
                        break;
                    case RepairType.Image:
                        GaResultPictureSingleAdd("start");
                        break;
                    case RepairType.GoProVideo:
                        GaResultVideoSingleAdd("goprostart");
                        break;
                    case RepairType.DroneVideo:
                        GaResultVideoSingleAdd("dronestart");
                        break;

                    case RepairType.GoogleDrive:
                        GaDrivingResultSingleAdd("start");
                        break;
                }
            });
        }

        protected void GaResultSingleAdd(string result, string code, string format, string size, string decodable)
        {
            // The parameter order differs from the callees': code moves to the last argument, and
            // decodable is forwarded only for GoogleDrive.
            switch (RepairType)
            {
                case RepairType.Video:
                    GaResultVideoSingleAdd(result, format, size, code);
                    break;
                case RepairType.Audio:
                    GaResultAudioSingleAdd(result, format, size, code);
                    break;
                case RepairType.Doc:
                    GaResultDocSingleAdd(result, format, size, code);
                    break;
                case RepairType.Image:
                    GaResultPictureSingleAdd(result, format, size, code);
                    break;

                case  RepairType.GoProVideo:
                    GaResultVideoSingleAdd(result, format, size, code);
                    break;
                case  RepairType.DroneVideo:
                    GaResultVideoSingleAdd(result, format, size, code);
                    break;

                case RepairType.GoogleDrive:
                    GaDrivingResultSingleAdd(result, format, size, decodable, code);
                    break;
            }
        }

        /// <summary>
        /// 点击来进行展示
        /// </summary>
        /// <param name="repairType"></param>
        public void GaShowQuestionEntry(RepairType repairType, bool isNew = false)
        {
            // Writes the global StaticConfig.LastUserChoseFileType and the "top" location, then
            // logs the expand with isExpand true and the caller's isNew flag.
            StaticConfig.LastUserChoseFileType = repairType.ToString();
            _fileLocationExpand = "top";
            GarefinedCommonHomeExpandAdd($"{StaticConfig.LastUserChoseFileType}", $"{_fileLocationExpand}", AppTools.ProductType.ProductEnName,
                AppTools.ProductType.ProductVersion, true, isNew);
        }

        /// <summary>
        /// Logs a click in the ad basket area together with the product name and version.
        /// </summary>
        private void GaFunnelAreaClickAdd(string clickLabel)
        {
            GaFunnelAreaClick(clickLabel, GaClickArea.ad_basket, AppTools.ProductType.ProductEnName,
                AppTools.ProductType.ProductVersion);
        }

        /// <summary>
        /// Makes the same state writes as GaShowQuestionEntry but logs the show event instead of
        /// the add event.
        /// </summary>
        private void GaExpandShow(RepairType repairType)
        {
            StaticConfig.LastUserChoseFileType = repairType.ToString();
            _fileLocationExpand = "top";
            GarefinedCommonHomeExpandShow($"{StaticConfig.LastUserChoseFileType}", $"{_fileLocationExpand}", AppTools.ProductType.ProductEnName,
                AppTools.ProductType.ProductVersion, true);
        }

        /// <summary>
        /// 点击来进行展示
        /// </summary>
        /// <param name="repairType"></param>
        public void GaShowQuestionnare(RepairType repairType)
        {
        }

        /// <summary>
        /// The page starts with the paid state of the licence
        /// </summary>
        protected CommonVMBase()
        {
            // Read once here; a later licence change reaches IsRegistered only if something
            // assigns it again.
            IsRegistered = UserHelper.IsProLicense;
        }

        /// <summary>
        /// Second path map, cleared alongside _fileDic by RemoveFile and by remove-all.
        /// </summary>
        private readonly SafeDictionary<string, string> _outfileDic = new SafeDictionary<string, string>();

        private string _fileLocationExpand;

        private bool _isCanGobackAction = true;

        /// <summary>
        /// Whether the page may clear its list or go back (not while files are being worked on)
        /// </summary>
        protected bool IsCanGobackAction
        {
            get => _isCanGobackAction;
            set
            {
                _isCanGobackAction = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Removes an added file from the notices, the file maps and the lists
        /// </summary>
        protected virtual void RemoveFile(FileNotice item)
        {
            FileNotices.Remove(item);
            _fileDic.TryRemove(item.FullName, out _);
            _outfileDic.TryRemove(item.FullName, out _);
            // Each list is filtered into a ToList copy, so removing entries does not disturb the
            // enumeration; every entry with a matching FilePath is removed.
            foreach (var list in new[] { UnrepairedFiles, RepairedFiles, TryRepairedFiles })
            {
                foreach (var file in list.Where(f => f.FilePath == item.FullName).ToList())
                    list.Remove(file);
            }
        }

        /// <summary>
        /// Uploads the files of the batch that the questionnaire was shown for
        /// </summary>
        private void OnLoadQuestionnaireResource()
        {
            // Copies the field first, so clearing it right after this call does not affect the
            // upload.
            var resources = _questionnaireResources;
            if (resources == null)
                return;
            // Uploads run one after another on a background task that is not awaited; an empty
            // FilePaths list uploads nothing.
            Task.Run(async () =>
            {
                var client = new QuestionnaireSurveyClient();
                foreach (var path in resources.FilePaths)
                {
                    // Each task uses the same path as both original and upload path, and the batch
                    // size as the expected count; three paths give ExpectedFileCount 3 on each
                    // task.
                    var task = new QuestionnaireResourceTask
                    {
                        BatchId = resources.BatchId,
                        RepairType = resources.RepairType,
                        OriginalPath = path,
                        UploadPath = path,
                        ExpectedFileCount = resources.FilePaths.Count
                    };
                    // A path whose initialisation returns false is skipped, and the loop moves on
                    // to the next one.
                    if (await client.EnsureInitializedAsync(task, CancellationToken.None))
                        await client.UploadAsync(task, CancellationToken.None);
                }
            });
        }

        /// <summary>
        /// The questionnaire closed: its files no longer wait for it
        /// </summary>
        private void MoveWaitFileQuestionnaire()
        {
            _questionnaireResources = null;
        }

        /// <summary>
        /// Each wrapper from here on sends its own method name as the event name via nameof, so
        /// renaming a wrapper changes the event that is logged.
        /// </summary>
        private void GAAfterExpandAiClick() => GALogger.PingRepairEvent(nameof(GAAfterExpandAiClick));

        private void GarefinedHomeOperateAdd(string position, GaFunnelAreaPageView page, GaFunnelAreaPageView source, string label, RepairType repairType,
            int startCount, int successCount, int currentCount, long elapsed) =>
            GALogger.PingRepairEvent(nameof(GarefinedHomeOperateAdd), position, page, source, label, repairType, startCount, successCount, currentCount, elapsed);

        private void GaAddAdditionalClickRemove(bool isAll) => GALogger.PingRepairEvent(nameof(GaAddAdditionalClickRemove), isAll);

        private void GaAddAdditionalClickClose(bool isAll) => GALogger.PingRepairEvent(nameof(GaAddAdditionalClickClose), isAll);

        private void GaAddAdditionalClickAutoRemove(bool isAll) => GALogger.PingRepairEvent(nameof(GaAddAdditionalClickAutoRemove), isAll);

        private void GaAddHomeClickArrange(bool isAll) => GALogger.PingRepairEvent(nameof(GaAddHomeClickArrange), isAll);

        private void GarefinedHomeFolderPageViewAdd(string label) => GALogger.PingRepairEvent(nameof(GarefinedHomeFolderPageViewAdd), label);

        private void GarefinedHomeAdClickAdd(string action, string label) => GALogger.PingRepairEvent(nameof(GarefinedHomeAdClickAdd), action, label);

        private void GaResultVideoAllAdd(string label, string count = null) => GALogger.PingRepairEvent(nameof(GaResultVideoAllAdd), label, count);

        private void GaResultAudioAllAdd(string label, string count = null) => GALogger.PingRepairEvent(nameof(GaResultAudioAllAdd), label, count);

        private void GaResultDocAllAdd(string label, string count = null) => GALogger.PingRepairEvent(nameof(GaResultDocAllAdd), label, count);

        private void GaResultPictureAllAdd(string label, string count = null) => GALogger.PingRepairEvent(nameof(GaResultPictureAllAdd), label, count);

        private void GaDrivingResultAllAdd(string label, string count = null) => GALogger.PingRepairEvent(nameof(GaDrivingResultAllAdd), label, count);

        private void GaResultVideoSingleAdd(string result, string format = null, string size = null, string code = null) =>
            GALogger.PingRepairEvent(nameof(GaResultVideoSingleAdd), result, format, size, code);

        private void GaResultAudioSingleAdd(string result, string format = null, string size = null, string code = null) =>
            GALogger.PingRepairEvent(nameof(GaResultAudioSingleAdd), result, format, size, code);

        private void GaResultDocSingleAdd(string result, string format = null, string size = null, string code = null) =>
            GALogger.PingRepairEvent(nameof(GaResultDocSingleAdd), result, format, size, code);

        private void GaResultPictureSingleAdd(string result, string format = null, string size = null, string code = null) =>
            GALogger.PingRepairEvent(nameof(GaResultPictureSingleAdd), result, format, size, code);

        private void GaDrivingResultSingleAdd(string result, string format = null, string size = null, string decodable = null, string code = null) =>
            GALogger.PingRepairEvent(nameof(GaDrivingResultSingleAdd), result, format, size, decodable, code);

        private void GarefinedCommonHomeExpandAdd(string fileType, string location, string product, string version, bool isExpand, bool isNew) =>
            GALogger.PingRepairEvent(nameof(GarefinedCommonHomeExpandAdd), fileType, location, product, version, isExpand, isNew);

        private void GarefinedCommonHomeExpandShow(string fileType, string location, string product, string version, bool isExpand) =>
            GALogger.PingRepairEvent(nameof(GarefinedCommonHomeExpandShow), fileType, location, product, version, isExpand);

        private void GaFunnelAreaClick(string label, GaClickArea area, string product, string version) =>
            GALogger.PingRepairEvent(nameof(GaFunnelAreaClick), label, area, product, version);
    }
}
