using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security.AccessControl;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.ViewModels;
using NLog;

namespace Windows4FendaToFileRepair.ViewModels
{
    public abstract partial class RepairVMBase : CommonVMBase<FileRepair>, IRepairModuleStrategy
    {
        #region properties

        private bool _isTextRepairing;
        private AiExpandPageVM _aiExpandPageVm;
        private long _isAiImage;
        private bool _isCollapsedAdvanceBtn;
        private int _progress;
        private bool _isPreview;
        private RepairContentType _currentFileType;
        private long _isAdvanceRepairing;
        private bool _isNeedAdvanceRepair;
        private bool _isAuto;
        private bool _isDemoFiles;
        private bool _isShowAiDialog;
        private bool _isShowHistoryRepairList;
        private RepairHistoryVM _repairHistoryVm;
        protected RepairViewModelController _repairViewModelController;
        private bool _isRepairListInitialized;
        private List<ExportConvertFormatOption> _allExportConvertFormats;
        private RepairExportConvertFormat _selectedAllExportConvertFormat;
        private string _exportConvertSaveTip;
        private FileRepair _currentSelectedFileRepair;
        private DateTime? _lastSignTime;
        private bool _isPdfEnhance;
        private bool? _isAuthorized;
        private CancellationTokenSource _tokenSource;
        private CancellationTokenSource _repairTokenSource;
        private FileRepair _currentRepairFile;
        private RepairStatus? _currentRepairStatus;
        private bool _isRepairing;
        private int _repairedCount;

        /// <summary>
        /// When entering the AI content repair type.
        /// </summary>
        public TS.MvvmLight.Command.DelegateCommand<object> ExecuteClickAi { get; }

        /// <summary>
        /// Page load
        /// </summary>
        public TS.MvvmLight.Command.DelegateCommand ExecutePageLoaded { get; }

        /// <summary>
        /// Page exit
        /// </summary>
        public TS.MvvmLight.Command.DelegateCommand ExecutePageUnLoaded { get; }

        /// <summary>
        /// Add file button operation
        /// </summary>
        public TS.MvvmLight.Command.DelegateCommand ExecuteAddFiles { get; }


        /// <summary>
        /// Preview file operation
        /// </summary>
        public TS.MvvmLight.Command.DelegateCommand<object> ExecutePreviewChanged { get; }

        public TS.MvvmLight.Command.DelegateCommand<object> ExecutePreviewChangedByMouse
        {
            get;
        }

        /// <summary>
        /// Operation triggered by the preview command in the file repair report
        /// </summary>
        public TS.MvvmLight.Command.DelegateCommand<object> ExecutePreviewChangedFromRepairReport { get; }

        /// <summary>
        /// Open the original path of the file
        /// </summary>
        public TS.MvvmLight.Command.DelegateCommand<object> ExecuteOpenOriPath { get; }

        /// <summary>
        /// One-click repair
        /// </summary>
        public DebounceCommand ExecuteStartRepair { get; }


        /// <summary>
        /// Advanced repair
        /// </summary>
        public TS.MvvmLight.Command.DelegateCommand<object> ExecuteAdvancedRepair { get; }

        /// <summary>
        /// Export file
        /// </summary>
        public TS.MvvmLight.Command.DelegateCommand<object> ExecuteExport { get; }

        /// <summary>
        /// Export all files
        /// </summary>
        public TS.MvvmLight.Command.DelegateCommand ExecuteExportAll { get; }

        /// <summary>
        /// Set all export formats at once
        /// </summary>
        public TS.MvvmLight.Command.DelegateCommand ExecuteChangeAllExportFormat { get; }


        /// <summary>
        /// Return to homepage
        /// </summary>
        public TS.MvvmLight.Command.DelegateCommand ExecuteGoHomePage { get; }

        /// <summary>
        /// Repair a single file
        /// </summary>
        public DebounceCommand<object> ExecuteStartSingleRepair { get; }
        
        /// <summary>
        /// Stop repairing a single file
        /// </summary>
        public DebounceCommand<object> ExecuteStopSingleRepair { get; }

        /// <summary>
        /// existing repair
        /// </summary>
        public TS.MvvmLight.Command.DelegateCommand<object> ExecuteTryOurDemo { get; }

        /// <summary>
        /// perform advanced repair
        /// </summary>
        public TS.MvvmLight.Command.DelegateCommand ExecuteAdvanceTip { get; }

        /// <summary>
        /// Trigger displaying the history repair list
        /// </summary>
        public TS.MvvmLight.Command.DelegateCommand ExecuteShowHistoryRepairList { get; }

        /// <summary>
        /// History fix entrance
        /// </summary>
        public TS.MvvmLight.Command.DelegateCommand ExecuteHistoryRepairEntry { get; }

        /// <summary>
        /// Hide the history repair list
        /// </summary>
        public TS.MvvmLight.Command.DelegateCommand ExecuteHideHistoryRepairList { get; }

        /// <summary>
        /// History of clicking on the mask layer of the repair list
        /// </summary>
        public TS.MvvmLight.Command.DelegateCommand<object> ExecuteHistoryRepairListOverlayClick { get; }

        /// <summary>
        /// Feedback 
        /// </summary>
        public TS.MvvmLight.Command.DelegateCommand ExecuteFeedback { get; }

        /// <summary>
        /// Export from the repair report
        /// </summary>
        public TS.MvvmLight.Command.DelegateCommand<object> ExecuteReportExport { get; }

        /// <summary>
        /// Whether a text repair is running
        /// </summary>
        private bool IsTextRepairing
        {
            get => _isTextRepairing;
            set => Set(nameof(IsTextRepairing), ref _isTextRepairing, value);
        }

        /// <summary>
        /// AI expand page
        /// </summary>
        public AiExpandPageVM AiExpandPageVM
        {
            get => _aiExpandPageVm;
            set => Set(nameof(AiExpandPageVM), ref _aiExpandPageVm, value);
        }

        /// <summary>
        /// Whether it is an AI image
        /// </summary>
        public bool IsAiImage
        {
            // The flag lives in a long field and is converted on every read and write. Code that
            // touches _isAiImage directly sees the long value.
            get => ValueConvert<bool, long>.Convert(ref _isAiImage);

            set => Set(nameof(IsAiImage), ref _isAiImage, ValueConvert<long, bool>.Convert(ref value));
        }
        
        /// <summary>
        /// Whether the advanced repair button is collapsed
        /// </summary>
        public bool IsCollapsedAdvanceBtn
        {
            get => _isCollapsedAdvanceBtn;

            set => Set(nameof(IsCollapsedAdvanceBtn), ref _isCollapsedAdvanceBtn, value);
        }

        /// <summary>
        /// repair progress
        /// </summary>
        public int Progress
        {
            get => _progress;

            set => Set(nameof(Progress), ref _progress, value);
        }

        /// <summary>
        /// Whether the current one is in preview state
        /// </summary>
        public bool IsPreview
        {
            get => _isPreview;

            set => Set(nameof(IsPreview), ref _isPreview, value);
        }

        /// <summary>
        /// Current file type
        /// </summary>
        public RepairContentType CurrentContentType
        {
            get => _currentFileType;

            set => Set(nameof(CurrentContentType), ref _currentFileType, value );
        }

        /// <summary>
        /// Whether in advanced repair state
        /// </summary>
        public bool IsAdvanceRepairing
        {
            // Same long-backed storage as IsAiImage; _isAdvanceRepairing holds the converted
            // value.
            get => ValueConvert<bool, long>.Convert(ref _isAdvanceRepairing);

            set => Set(nameof(IsAdvanceRepairing), ref _isAdvanceRepairing, ValueConvert<long, bool>.Convert(ref value));
        }

        /// <summary>
        /// Need advanced repair
        /// </summary>
        public bool IsNeedAdvanceRepair { 
            get => _isNeedAdvanceRepair;

            set => Set(nameof(IsNeedAdvanceRepair), ref _isNeedAdvanceRepair, value);
        }
        /// <summary>
        /// - If the withoutUi parameter in the command line opening mode is true, it is automatic and silent repair  
        /// - Another judgment criterion is that silent is true, but preview is false  
        /// </summary>
        public bool IsAuto
        {
            get => _isAuto;

            set => Set(nameof(IsAuto), ref _isAuto, value);
        }
        /// <summary>
        /// Whether to use sample files  
        /// </summary>
        public bool IsDemoFiles
        {
            get => _isDemoFiles;
            set => Set(nameof(IsDemoFiles), ref _isDemoFiles, value);
        }

        /// <summary>
        /// Whether to display the AI mode dialog box  
        /// </summary>
        public bool IsShowAiDialog { 
            get => _isShowAiDialog;
            set => Set(nameof(IsShowAiDialog), ref _isShowAiDialog, value);
        }
        /// <summary>
        /// Whether to display the history fix list  
        /// </summary>
        public bool IsShowHistoryRepairList { 
            get => _isShowHistoryRepairList;
            set => Set(nameof(IsShowHistoryRepairList), ref _isShowHistoryRepairList, value);
        }
        
        /// <summary>
        /// History fix entrance  
        /// </summary>
        public Visibility HistoryRepairEntryVisibility => RepairHistoryVm.Visibility;
        /// <summary>
        /// History fix entrance  
        /// </summary>
        public string HistoryRepairEntryText => RepairHistoryVm.EntryText;


        /// <summary>
        /// A collection of all export formats
        /// </summary>
        public List<ExportConvertFormatOption> AllExportConvertFormats
        {
            get => _allExportConvertFormats;
            set => Set(nameof(AllExportConvertFormats),ref _allExportConvertFormats, value);
        }
        /// <summary>
        /// The selected export format of all
        /// </summary>
        public RepairExportConvertFormat SelectedAllExportConvertFormat {
            get => _selectedAllExportConvertFormat;
            set => Set(nameof(SelectedAllExportConvertFormat),ref _selectedAllExportConvertFormat, value);
        }
        /// <summary>
        /// Pop-up prompt text for the saved export format file
        /// </summary>
        public string ExportConvertSaveTip
        {
            get => _exportConvertSaveTip;
            set => Set(nameof(ExportConvertSaveTip),ref _exportConvertSaveTip, value);
        }
        
        /// <summary>
        /// The currently selected file  
        /// </summary>
        private FileRepair CurrentSelectedFileRepair
        {
            get { return _currentSelectedFileRepair;}
            set { Set(nameof(CurrentSelectedFileRepair), ref _currentSelectedFileRepair , value); }
        }


        /// <summary>
        /// Selected file  
        /// </summary>
        public SafeDictionary<string, string> RepairFilesSelectFmExportSafeDictionary { get; set; } = new SafeDictionary<string, string>();
        
        /// <summary>
        /// GA repair file record
        /// </summary>
        private SafeDictionary<string, GARepairFile> RepairFileSafeGADict = new SafeDictionary<string, GARepairFile>();
        /// <summary>
        /// GA repair file record
        /// </summary>
        private SafeDictionary<string, GARepairFile> RepairFileMirrorFirstSafeGADict = new SafeDictionary<string, GARepairFile>();
        /// <summary>
        /// Oversized page indices per file path
        /// </summary>
        private SafeDictionary<string, HashSet<int>> FilePathToOversizedPageIndicesDir = new SafeDictionary<string, HashSet<int>>();

        /// <summary>
        /// GA repair file record
        /// </summary>
        private SafeDictionary<string, GARepairFile> RepairFileGADict = new SafeDictionary<string, GARepairFile>();
        /// <summary>
        /// Cached pre-repair file signature, used to generate foreign key for RepairFile
        /// </summary>
        private DateTime? _noRepairFileLastSignTime
        {
            get => _lastSignTime;
            set => Set(nameof(_noRepairFileLastSignTime),ref _lastSignTime, value);
        }

        protected bool IsPdfEnhance
        {
            get => _isPdfEnhance;

            set => Set(nameof(IsPdfEnhance), ref _isPdfEnhance, value);
        }
        /// <summary>
        /// Whether the user owns AI repair qualification
        /// </summary>
        public bool? IsUserAi
        {
            get => _isAuthorized;
            set => Set(nameof(IsUserAi),ref _isAuthorized, value);
        }
        
        /// <summary>
        /// 用于取消预览任务的取消令牌
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource
        {
            get => _tokenSource;
            set => Set(nameof(_cancellationTokenSource), ref _tokenSource, value);
        }

        #endregion

        protected RepairVMBase()
        {
            ExecuteClickAi = new TS.MvvmLight.Command.DelegateCommand<object>(OnClickAi);
            ExecutePageLoaded = new TS.MvvmLight.Command.DelegateCommand(OnPageLoaded);
            ExecutePageUnLoaded = new TS.MvvmLight.Command.DelegateCommand(OnPageUnLoaded);

            ExecuteAddFiles = new TS.MvvmLight.Command.DelegateCommand(OnAddFiles);
            ExecuteStartRepair = new DebounceCommand(OnRepairFile, false);
            ExecuteStartSingleRepair = new DebounceCommand<object>(OnStartSingleRepair);
            ExecuteStopSingleRepair = new DebounceCommand<object>(OnStopSingleRepair);

            ExecutePreviewChanged = new TS.MvvmLight.Command.DelegateCommand<object>(OnPreviewFileChanged);
            ExecutePreviewChangedByMouse = new TS.MvvmLight.Command.DelegateCommand<object>(OnPreviewFileChangedByMouse);

            ExecutePreviewChangedFromRepairReport = new TS.MvvmLight.Command.DelegateCommand<object>(OnPreviewFileFromRepairReport);

            ExecuteOpenOriPath = new TS.MvvmLight.Command.DelegateCommand<object>(OnOpenOriFilePath);
            

            ExecuteAdvancedRepair = new TS.MvvmLight.Command.DelegateCommand<object>(OnSelectedAdvancedRepair);
            ExecuteExport = new TS.MvvmLight.Command.DelegateCommand<object>(OnExport);
            // Runs the same OnExport handler as ExecuteExport.
            ExecuteReportExport = new TS.MvvmLight.Command.DelegateCommand<object>(OnExport);

            ExecuteExportAll = new TS.MvvmLight.Command.DelegateCommand(OnExportAll);
            
            ExecuteChangeAllExportFormat = new TS.MvvmLight.Command.DelegateCommand(OnChangeAllExportFormat);
            

            ExecuteGoHomePage = new TS.MvvmLight.Command.DelegateCommand(OnGoHomePage);

            ExecuteTryOurDemo = new TS.MvvmLight.Command.DelegateCommand<object>(OnTryOurDemo);

            ExecuteAdvanceTip = new TS.MvvmLight.Command.DelegateCommand(() =>
            {
                GlobalEvent.RaiseShowAdvanceTip();
            });

            ExecuteShowHistoryRepairList = new TS.MvvmLight.Command.DelegateCommand(OnShowHistoryRepairList);
            ExecuteHistoryRepairEntry = new TS.MvvmLight.Command.DelegateCommand(OnHistoryRepairEntry);
            ExecuteHideHistoryRepairList = new TS.MvvmLight.Command.DelegateCommand(OnHideHistoryRepairList);
            ExecuteHistoryRepairListOverlayClick = new TS.MvvmLight.Command.DelegateCommand<object>(OnHistoryRepairListOverlayClick);
            
            ExecuteFeedback = new TS.MvvmLight.Command.DelegateCommand(OnFeedback);
        }

        /// <summary>
        /// History repair view model
        /// </summary>
        public RepairHistoryVM RepairHistoryVm => _repairHistoryVm ??= ((ViewModelLocator)Application.Current.Resources["Locator"]).GetRepairHistory(RepairType);

        /// <summary>
        /// The two HistoryRepairEntry properties only forward to the history VM. Their change
        /// notifications are relayed here so that bindings on this VM refresh.
        /// </summary>
        private void RepairHistoryVmOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(RepairHistoryVm.Visibility):
                    RaisePropertyChanged(nameof(HistoryRepairEntryVisibility));
                    break;
                case nameof(RepairHistoryVm.EntryText):
                    RaisePropertyChanged(nameof(HistoryRepairEntryText));
                    break;
            }
        }

        /// <summary>
        /// Triggered to add files
        /// </summary>
        /// <param name="fileList"></param>
        public void OnAutoAddFile(List<string> fileList)
        {
            //Parse and verify the incoming file list
            var files = ValidateAndParseDropFiles(fileList);
            // A null result means no usable file was passed, so nothing is added.
            if (files == null) return;
            AddFiles(files);
        }

        /// <summary>
        /// On page load
        /// </summary>
        protected virtual void OnPageLoaded()
        {
            // Each handler is removed before it is added, so loading the page again never attaches
            // it twice. A duplicate would fire every handler twice per event.
            FullList.CollectionChanged -= FullListOnCollectionChanged;
            FullList.CollectionChanged += FullListOnCollectionChanged;
            _repairViewModelController.VmEvent -= RepairViewModelControllerOnVmEvent;
            _repairViewModelController.VmEvent += RepairViewModelControllerOnVmEvent;
            RepairHistoryVm.PropertyChanged -= RepairHistoryVmOnPropertyChanged;
            RepairHistoryVm.PropertyChanged += RepairHistoryVmOnPropertyChanged;
            RepairHistoryVm.SetRepairPage(this);

            //1.Trigger a request to directly get the status from the preloaded component
            PreloadAndDownLoader preLoader = PreloadAndDownLoader.Instance;
            // OCR info is read only if the preloader has already succeeded at this point. A
            // success reached through the restarts below does not trigger this call.
            if (preLoader != null && preLoader.FileResult == FileResult.Success)
            {
                PdfEnhancer.GetOcrExeInfo(preLoader.PreLoadAndDownPath);
            }
            
            //2.Restart the preload program again
            int tryCount = 0;
            // Restart is called at most four times. On the fifth pass tryCount is 5 and the loop
            // stops whether or not the preload succeeded.
            while (preLoader.FileResult != FileResult.Success)
            {
                if (++tryCount > 4) break;
                preLoader.Restart();
            }
        }

        protected void OnPageUnLoaded()
        {
            FullList.CollectionChanged -= FullListOnCollectionChanged;
            _repairViewModelController.VmEvent -= RepairViewModelControllerOnVmEvent;
            PreloadAndDownLoader.Instance.Dispose();
        }

        /// <summary>
        /// Handling list changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FullListOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                // History results are restored before availability is recalculated, so the
                // availability state takes the restored statuses into account.
                case NotifyCollectionChangedAction.Add:
                    //Restore the repair status of files repaired in history
                    RestoreHistoryRepairResult();
                    RepairAvailableStateController();
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // The counters are reset only when a Remove empties the list. Reset, Replace
                    // and Move actions are not handled by this switch.
                    if (FullList.Count == 0)
                    {
                        NoRepairExportGAFile.TryCount = 0;
                        RepairExportSelectedGAFile.SuccessSelectedCount = 0;
                    }
                    break;
            }
        }

        private void OnGoHomePage()
        {
            GlobalEvent.RaiseGoHome();
        }
        
        /// <summary>
        /// Save all repair results
        /// </summary>
        private void OnExportAll()
        {
            var validateRes = SafeExport(FullList);
            // SafeExport is tri-state: null aborts silently, false skips the export, and only true
            // exports the whole list.
            if (validateRes == null)  return;
            if (validateRes.Value) 
            {
                ExportFile(FullList.ToList(), false, "export_all");
            }
        }

        /// <summary>
        /// Batch set all export formats
        /// </summary>
        private void OnChangeAllExportFormat()
        {
            RepairGAController.NoRepairGAItem?.RecordExportAllFactor(AllExportConvertFormats.Count);
            // The convert-format popup is raised only when it is not already showing.
            if (!RepairExportBoxHelper.IsShowConvertFormatBox)
            {
                GlobalEvent.RaiseCommand(CommandKey.OnShowExportConvertPop);
            }
            RepairExportBoxHelper.Instance.FormatDisplayNameKey = SelectedAllExportConvertFormat.GetRepairEnumDescribe();
            RepairExportBoxHelper.Instance.FormatValueKey = SelectedAllExportConvertFormat;
            RepairExportBoxHelper.Instance.RecordGaSetting();
            
            SdkManager.Instance.Language.TryGetValue(CommonlanguageKey.ExportConvertSaved, out var localizeStr);
            // The localized text receives the format's display name as its {0} argument.
            ExportConvertSaveTip = string.Format(localizeStr, SelectedAllExportConvertFormat.GetRepairEnumDescribe());
            GlobalEvent.RaiseCommand(CommandKey.OnShowConvertExportHpop);
        }

        /// <summary>
        /// Select an advanced repair file
        /// </summary>
        /// <param name="file"></param>
        private void OnSelectedAdvancedRepair(object file)
        {
            // Nothing happens unless the parameter is a FileRepair whose file still exists on
            // disk.
            if (file is FileRepair fileRepair && File.Exists(fileRepair.FilePath))
            {
                fileRepair = PrepareElementRepairFile(fileRepair, fileRepair.FilePath);
                // A null result means preparation aborted, so the dialog is not shown.
                if (fileRepair == null) return;
                // PopWindowGuid.Size holds the width at index 0 and the height at index 1.
                var window = new WindowOverlayDialog
                {
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Height = Convert.ToSingle(SdkManager.Instance.PopWindowGuid?.Size[1]),
                    Width = Convert.ToSingle(SdkManager.Instance.PopWindowGuid?.Size[0]),
                    Topmost = true,
                    ShowInTaskbar = false,
                    WindowStyle = WindowStyle.None,
                    ResizeMode = ResizeMode.CanResizeWithGrip,
                };
                // Owning the dialog to the main window keeps it tied to that window. ShowDialog
                // below blocks until the user closes it.
                window.Owner = MainWindow.GetInstance();
                window.mainAreaContent.Children.Add(new UCAdvanceRepairResult()
                {
                    CurrentFile = fileRepair,
                    CurrentFileRepairResult = GetFileRepairResult(fileRepair),
                    CurrentFileManualRepairResult = GetFileManualRepairResult(fileRepair),
                    CurrentFileManualRepairState = GetFileManualRepairState(fileRepair),
                    WindowContent = window,
                    
                });
                window.ShowDialog();
            }
        }

        /// <summary>
        /// Start the export repair flow
        /// </summary>
        /// <param name="obj">Export content range</param>
        private async void OnStartSingleRepair(object obj)
        {
            if (!(obj is FileRepair file))
                return;
            // Set the overall status of the parsed files to: pending ongoing or waiting for external
            foreach (var fileState in FileParseStateUpdateHelper.Instance.OverallFileParseStatusList)
            {
                // Entries in Continue are moved back to WaitingForUserSelection. Entries already
                // waiting are rewritten unchanged, and all other states are left alone.
                if (fileState.Value == OverallFileParseState.WaitingForUserSelection || fileState.Value == OverallFileParseState.Continue)
                {
                    FileParseStateUpdateHelper.Instance.OverallFileParseStatusList[fileState.Key] = OverallFileParseState.WaitingForUserSelection;
                }
            }
            // Determine if the file qualifies for automatic processing
            if (file.JsonProcessStatus == FileParseState.WaitingForUserSelection)
            {
                // Only files still waiting for user selection go through the automation check. If
                // it refuses, no repair starts, but the overall states reset above stay reset.
                if (!_repairViewModelController.CanAutomateInterFileDecision(file,true))
                    return;
            }
            // Set the file overall status
            var fileName = Path.GetFileName(file.FilePath);
            // The overall status list is keyed by file name, not full path. Two files with the
            // same name in different folders share one entry. Only an existing entry is updated
            // here.
            if (FileParseStateUpdateHelper.Instance.OverallFileParseStatusList.TryGetValue(fileName, out var status))
            {
                FileParseStateUpdateHelper.Instance.OverallFileParseStatusList[fileName] = OverallFileParseState.WaitingForUserSelection;
            }
            // Update file JSON status
            if (RepairJsonFileParser.FullUpdateFileParseStates != null)
            {
                // The JSON parse states are updated only when the full state table exists.
                RepairJsonFileParser.UpdateFileParseStates(new[] { file }, FileParseState.WaitingForUserSelection);
                CarryFileParsesStates();
            }
            
            //Trigger a single repair
            if (!IsNotRecommended(file))
            {
                //Buffer AI repair
                IsUserAi = false;
                // IsUserAi was forced to false just above. While the repair is awaited it reads
                // false, not the previous file's result, and afterwards it takes the value
                // returned for this file.
                IsUserAi = await _repairViewModelController.StartSingleRepairWithOptions(file);
            }
            else
            {
                // No fix required
                await _repairViewModelController.HandleFileAlreadyIntact(file);
            }

            // Checked after the await, so it sees the final status. Only a failed repair records
            // the chosen export format.
            if (file.RepairStatus == RepairStatus.Failed)
            {
                RepairGAController.NoRepairGAItem?.RecordFixFormatId(file.SelectedExportConvertFormat);
            }
        }

        private void OnStopSingleRepair(object noUse)
        {
            if (noUse is FileRepair file)
            {
                // Puts the file back to its pre-repair state: no recheck count, no repair status,
                // and a JSON status that allows it to be detected again.
                file.RecheckCounter = 0;
                file.RepairStatus = RepairStatus.None;
                //intact File that can be seen as having been parsed, but can be re-detected
                file.JsonProcessStatus = FileParseState.PendingPreview;
                
                // Keyed by file name as in OnStartSingleRepair. This write has no TryGetValue
                // guard around it.
                var fileName = Path.GetFileName(file.FilePath);
                //The match is then updated to the decision of the parsed file in the UI
                FileParseStateUpdateHelper.Instance.OverallFileParseStatusList[fileName] = OverallFileParseState.WaitingForUserSelection;
                //Update to be re-recognizable again, stop should be the last gesture
                RepairJsonFileParser.UpdateFileParseStates(new []{file}, FileParseState.MediaAnalysisSuccessful);
            }
        }
        private void OnOpenOriFilePath(object obj)
        {
            obj.TryOpenFileFolder();
        }

        /// <summary>
        /// History fix entrance
        /// </summary>
        private void OnHistoryRepairEntry()
        {
            RepairGAController.NoRepairGAItem?.RecordRepair2XCount();
            // The force-expand flag is passed only when every list is closed and history files
            // exist. The returned task is discarded, so its exceptions are not observed here.
            if (RepairHistoryVm.IsListAllClosed && RepairHistoryVm.HistoryFiles != null)
                _ = OnShowHistoryRepairList(CommonFlag.OnHistoryRepairEntryForceExpand);
            else
                OnShowHistoryRepairList();
        }
        
        private void OnShowHistoryRepairList()
        {
            _ = OnShowHistoryRepairList(string.Empty);
        }

        private void OnHideHistoryRepairList()
        {
            IsShowHistoryRepairList = false;
            // Clearing IsListAllClosed means the next entry click opens the list without the
            // force-expand flag.
            RepairHistoryVm.IsListAllClosed = false;
        }

        /// <summary>
        /// Handle clicks on the mask layer of the repair list
        /// </summary>
        /// <param name="obj"></param>
        private void OnHistoryRepairListOverlayClick(object obj)
        {
            if (obj is RoutedEventArgs e)
            {
                // Marking the event handled stops it from bubbling to ancestor handlers.
                // Parameters other than RoutedEventArgs are ignored.
                e.Handled = true;
            }
        }

        private void OnFeedback()
        {
            FeedbackHelper.ShowFeedback((long)FeedbackProduct.FendaToFileRepair);
        }

        /// <summary>
        /// 手动修复元素x模块
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private FileRepair PrepareElementRepairFile(FileRepair file, string filePath)
        {

            // Returns null when validation fails. That is the same null the caller checks for
            // every abort path.
            if (!ValidateRepairFile(file)) return null;

            file.OutputRepairPath = RepairElementSavePath;

            if (IsOfflineManualRepairFile(file))
            {
                string mediaLabFilesDir = Path.GetDirectoryName(file.FilePath);
                string mediaLabFilesDirNew = DangerousFileChecker.Instance.RenamePathForSpecialChars(mediaLabFilesDir);

                // The temp copy is made only when no file of that name is already in the temp
                // folder, so an earlier copy with the same file name is reused as is.
                var tempPath = Path.Combine(GetRepairTempDir(false),Path.GetFileName(file.FilePath));
                if(!File.Exists(tempPath))
                    DirectoryHelper.CopyFile(file.FilePath, tempPath);
                var tempDirInfos = new DirectoryInfo(tempPath);
                // Clears ReadOnly on the temp copy, so a copy taken from a read-only source can
                // still be written by the offline repair.
                tempDirInfos.Attributes &= ~FileAttributes.ReadOnly;
                // On a different storage the file is copied into the special-character-free
                // folder, and FilePath and OutputRepairPath are repointed there. This branch
                // returns early, so the access check and the template handling further down never
                // run for it.
                if (!RepairMode.Instance.IsSameStorage(mediaLabFilesDir))
                {
                    string newPath = Path.Combine(mediaLabFilesDirNew, Path.GetFileName(file.FilePath));
                    if (!FileFuncHelper.CanWriteFileStream(newPath))
                        DirectoryHelper.CopyFile(file.FilePath, newPath);
                    newPath = DangerousFileChecker.Instance.RenamePathForSpecialChars(newPath);//去掉不可用字符
                    file.FilePath = newPath;
                    file.OutputRepairPath = RepairElementSavePath;
                    OfflineManualRepairFile(file, tempPath);
                    return file;
                }
                // In the same-storage case the original path is kept. The filePath parameter is
                // overwritten here only to pass it to fileReferencingHandle.
                filePath = file.FilePath;
                fileReferencingHandle(filePath);
                OfflineManualRepairFile(file, tempPath);
            }
            if (File.Exists(file.FilePath))
            {
                // A locked or unauthorized file is flagged and sent to ReviewItem. The method then
                // returns null, so the caller must treat null as "do not open the repair dialog".
                if (FileUnauthorizedAccessCheck(file.FilePath) || !FileFuncHelper.CanWriteFileStream(file.FilePath))
                {
                    file.IsUnauthorizedAccessOrFileInUse = true;
                    ReviewItem(GetFileParseResult(file, null));
                    return null;
                }
            }
            // Template repair hands back a new FileRepair built only from path and type. Anything
            // set above, such as OutputRepairPath, stays on the original object and is not carried
            // over.
            if (file.IsTemplateRepair)
            {
                return new FileRepair(file.FilePath, file.RepairType);
            }
            return file;
        }

    }
}
