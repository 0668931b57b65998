/*
 * View model base for a page where the user picks images by dialog or drag and drop and sends one
 * at a time to a cloud AI task that expands it using a text prompt. Picked images are kept in the
 * shared FileEnhance list, and the add and start buttons plus a status message are switched after
 * every change to that list. A start runs a fixed chain: create the task, upload, confirm, poll
 * for completion, then download the result into OutputFolder. After each run the login state and
 * the per-type AI usage counts are recomputed and copied to the login singleton. The short page
 * model at the end shows its first-run tip when a setting is still 0.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using TS.MvvmLight.Command;
using TS.MvvmLight.Common.Messenger;
using Windows4FendaToFileRepair.Helper;
using System.Threading;
using Windows4FendaToFileRepair.Models;
using System.Runtime.ExceptionServices;
using System.Net.Http;
using System.Threading.Tasks;
using static Windows4FendaToFileRepair.Models.AICommon;
using TSMonitorCLR;

namespace Windows4FendaToFileRepair.ViewModels
{
    public class CommonAiImageVMBase : CommonVMBase<FileEnhance>
    {
        bool _IsShowDialog = true;
        protected bool IsShowDialog
        {
            get { return _IsShowDialog; }
            set { _IsShowDialog = value; }
        }

        FileEnhance _selectFileEnhance;
        /// <summary>
        /// Replaced with a new source at the start of every RunAiTaskAsync call, and its token goes
        /// to each cloud call, so code holding this property can cancel the running task.
        /// </summary>
        System.Threading.CancellationTokenSource _cancellationTokenSource;
        public System.Threading.CancellationTokenSource CancellationTokenSource
        {
            get { return this._cancellationTokenSource; }
            set { this._cancellationTokenSource = value; }
        }

        public DelegateCommand LeftButtonCommand { get; }
        public DelegateCommand RightButtonCommand { get; }
        public DelegateCommand ExecuteTipCommand { get; }
        public DelegateCommand<FileEnhance> ExecuteRemoveFiles { get; }
        public FileEnhance SelectFileEnhance
        {
            get { return this._selectFileEnhance; }
            set { this._selectFileEnhance = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// True only while RunAiTaskAsync runs; the finally block there resets it even when the
        /// task fails.
        /// </summary>
        bool _aiExpanding;
        public bool AiExpanding
        {
            get { return this._aiExpanding; }
            set { this._aiExpanding = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The text prompt sent as UserPrompt when ExpandAsync builds the task request.
        /// </summary>
        string _key;
        public string Key
        {
            get { return this._key; }
            set { this._key = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Number of AI-cost images not yet expanded (UseCount 0), set by UpdateAiCount.
        /// </summary>
        int _totalAiCount;
        public int TotalAiCount
        {
            get { return this._totalAiCount; }
            set { this._totalAiCount = value; OnPropertyChanged(); }
        }


        /// <summary>
        /// Number of AI-cost images already expanded (UseCount 1), set by UpdateAiCount.
        /// </summary>
        int _userAiCount;
        public int UserAiCount
        {
            get { return this._userAiCount; }
            set { this._userAiCount = value; OnPropertyChanged(); }
        }

        bool _isUserAiExpand;
        public bool IsUserAiExpand
        {
            get { return this._isUserAiExpand; }
            set { this._isUserAiExpand = value; }
        }

        bool _isShowTip;
        public bool IsShowTip
        {
            get { return this._isShowTip; }
            set { this._isShowTip = value; OnPropertyChanged(); }
        }

        bool _isAiPage;
        public bool IsAiPage
        {
            get { return this._isAiPage; }
            set { this._isAiPage = value; }
        }

        bool _isShowMainTip;
        public bool IsShowMainTip
        {
            get { return this._isShowMainTip; }
            set { this._isShowMainTip = value; OnPropertyChanged(); }
        }



        bool _autoExport = true;
        public bool AutoExport
        {
            get { return this._autoExport; }
            set { this._autoExport = value; }
        }

        /// <summary>
        /// Fills the given model in place and returns it. FileInfo.Length throws for a file that no
        /// longer exists, and in AddFiles that ends in its catch block. Each call gives a fresh
        /// Guid, so the same path added twice would get two ids.
        /// </summary>
        protected FileEnhance InitFileEnhance(FileEnhance model, ProgressInfo progress, string file)
        {
            var fileInfo = new FileInfo(file);
            model.ProgressInfo = progress;
            model.FilePath = file;
            model.FileSize = fileInfo.Length;
            model.Id = Guid.NewGuid();
            model.ResolutionSize = ImgHelper.GetImageWidthAndHeight(model.FilePath);
            model.Format = BufferHelp.GetFileMagicBuff(model.FilePath);

            return model;
        }

        /// <summary>
        /// Re-enables both buttons and hides the message. If every listed image is gone from disk,
        /// it also sets the no-image error. Example: 3 listed and 3 missing sets the error; 0
        /// listed and 0 missing does not, because of the non-zero check. It returns null on both
        /// paths.
        /// </summary>
        protected string ImportAllCompleted(int unExistsCnt)
        {
            LeftButtonCommand.IsEnabled = true;
            RightButtonCommand.IsEnabled = true;
            IsShowMessage = false;

            if (unExistsCnt == FileEnhance.Count && unExistsCnt != 0)
            {

                Message = Core.Constant.NoImageError.ToLang();
                MessageBrush = MessageError16Brush;

                return null;
            }

            return null;
        }

        protected void UpdateUserInfo()
        {
            IsLogin = Core.LoginHelp.Instance.IsLogin;

            // Uses the entry for the Large product size. With an empty dictionary it falls back to
            // key -1 and an empty strategy model.
            var userStrategyType = Core.LoginHelp.Instance.AIResourceDic.Count > 0
                ? Core.LoginHelp.Instance.AIResourceDic.FirstOrDefault(x => x.Key == (int)Core.AIProductSize.Large)
                : new KeyValuePair<int, UserSourceStrategyModel>(-1, new UserSourceStrategyModel { });

            // The && short-circuits, so StrategyType is read only when logged in. The thresholds
            // overlap: a StrategyType of 2 sets both SVIP and VIP, and ordinary becomes false.
            IsSvipUser = IsLogin && userStrategyType.Value.StrategyType.Value >= 2;
            IsVipUser = IsLogin && userStrategyType.Value.StrategyType.Value >= 1;
            IsOrdinaryUser = !(IsSvipUser || IsVipUser);

            UpdateAiCount();
        }

        /// <summary>
        /// Any exception here is swallowed, so the counts keep their old values.
        /// </summary>
        protected void UpdateAiCount()
        {
            try
            {
                // UseCount 1 marks an image already expanded, since ExpandAsync sets it only after
                // a successful task.
                var ai = FileEnhance.Where(a => a.Cost == CostType.AiCount).ToList();
                var userAi = ai.Where(a => a.UseCount == 1).Count();
                var totalAi = ai.Where(a => a.UseCount == 0).Count();

                UserAiCount = userAi;
                TotalAiCount = totalAi;


                // The image and video counts are copied to the login singleton so that other code
                // reading it sees the page's current usage.
                var aiImage = FileEnhance.Where(a => a.Cost == CostType.AiCount && a.RepairType== RepairType.AiImage && a.UseCount==1).Count();
                var aiVideo = FileEnhance.Where(a => a.Cost == CostType.AiCount && a.RepairType == RepairType.AiVideo && a.UseCount == 1).Count();

                Core.LoginHelp.Instance.AiImageUserCount = aiImage;
                Core.LoginHelp.Instance.AiVideoUserCount = aiVideo;
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Broadcasts the update event through the messenger so that subscribers can refresh user
        /// data.
        /// </summary>
        protected void NoticeUpdateUserInfo()
        {
            MessengerInstance.Send(Core.Event.UpdateUserInfoEvent);
        }

        /// <summary>
        /// On .NET Framework this attribute lets the catch block below also receive corrupted-state
        /// exceptions, which would otherwise end the process.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected string[] AddFiles(string supportFormat)
        {
            try
            {
                // Both buttons stay disabled while the import runs; they come back on cancel, on
                // error, or by the limit check after the loop.
                this.LeftButtonCommand.IsEnabled = false;
                this.RightButtonCommand.IsEnabled = false;

                // Paths already in the list, used to skip duplicates. The default string comparer
                // is case-sensitive, so paths that differ only in letter case count as different
                // files.
                var existFiles = new Dictionary<string, Windows4FendaToFileRepair.Models.FileEnhance>();
                foreach (var item in this.FileEnhance)
                {
                    if (existFiles.ContainsKey(item.FilePath))
                    {
                        continue;
                    }
                    existFiles.Add(item.FilePath, item);
                }

                // If the list is already over the limit, the method alerts and returns null before
                // the dialog opens.
                var supportFiles = this.FileEnhance.Where(x => x.CheckType == AICommon.AiImageSupport).ToList();
                if (supportFiles.Count > Core.Constant.FileCountLimit)
                {
                    Core.AlertHelp.Instance.ShowSimpleAlert(OpenType.FileDebordment.ToLang());
                   return null;
                }


                var dialog = new Microsoft.Win32.OpenFileDialog { Filter = supportFormat, Multiselect = true };
                // A cancelled dialog gives an empty array, which takes the early return below.
                var files = dialog.ShowDialog() == true ? dialog.FileNames : new String[] { };
                if (!files.Any())
                {
                    // Cancelled: Add and Start come back
                    LeftButtonCommand.IsEnabled = true;
                    RightButtonCommand.IsEnabled = true;
                    return null;
                }


                if (files.Any())
                {
                    // Duplicates are skipped first. The limit is then rechecked against the
                    // growing list, so once the supported count reaches the limit, the alert shows
                    // and the remaining picked files are not added.
                    for (int i = 0; i < files.Length; i++)
                    {
                        if (existFiles.ContainsKey(files[i]))
                        {
                            continue;
                        }

                        var currentFiles = FileEnhance.Where(x => x.CheckType == AICommon.AiImageSupport).ToList();
                        if (currentFiles.Count >= Core.Constant.FileCountLimit)
                        {
                            Core.AlertHelp.Instance.ShowSimpleAlert(OpenType.FileDebordment.ToLang());
                            break;
                        }

                        var fileEnhance = new Windows4FendaToFileRepair.Models.FileEnhance();
                        fileEnhance = InitFileEnhance(fileEnhance, new Windows4FendaToFileRepair.Models.ProgressInfo() { }, files[i]);
                        // A zero-length file is still listed but marked ZeroSystem, which keeps it
                        // out of the valid count below.
                        if (fileEnhance.FileSize == 0)
                        {
                            fileEnhance.ErrorType = FileErrorType.ZeroSystem;
                        }

                        this.FileEnhance.Add(fileEnhance);
                        existFiles.Add(files[i], fileEnhance);
                    }

                    var hasFiles = this.FileEnhance.Where(x => x.CheckType == AICommon.AiImageSupport).ToList().Count > 0;
                    var inLimit = this.FileEnhance.Where(x => x.CheckType == AICommon.AiImageSupport).ToList().Count <= Core.Constant.FileCountLimit;



                    // The two buttons are set opposite: while supported files exist within the
                    // limit, add is off and start is on; otherwise add is on and start is off.
                    LeftButtonCommand.IsEnabled = !(hasFiles && inLimit);
                    RightButtonCommand.IsEnabled = (hasFiles && inLimit);

                    if (hasFiles && inLimit)
                    {
                        // The valid count leaves out MaxSystem and ZeroSystem entries. Example: 4
                        // listed with one zero-length gives "3 files selected."; if none is valid,
                        // the no-image error replaces the count.
                        var validFiles = this.FileEnhance.Where(x => x.ErrorType != FileErrorType.MaxSystem && x.ErrorType != FileErrorType.ZeroSystem);
                        // The suffix is looked up by the key FilesSelected, and the English text
                        // is the fallback.
                        Message = string.Format("{0} " + TSMonitorConfigState.TryLoadStringOrReturnDefaultValue("FilesSelected", "files selected."), validFiles.Count());              
                        if (validFiles.Count() == 0)
                        {
                            Message = Core.Constant.NoImageError.ToLang();
                        }
                    }
                }

                IsShowMessage = true;

                // Returns every picked path, including skipped duplicates; any non-null result
                // tells OnLeftButton that the import went through.
                return files;
            }
            catch (Exception ex)
            {
                // On any failure both buttons are re-enabled and the exception text is shown with
                // the error brush.
                LeftButtonCommand.IsEnabled = true;
                RightButtonCommand.IsEnabled = true;
                Message = ex.Message;
                MessageBrush = MessageError16Brush;
                IsShowMessage = true;
                return null;
            }

        }


        /// <summary>
        /// Drag-and-drop counterpart of AddFiles. The keys of dic are lowercase extensions without
        /// the dot, so "Photo.JPG" matches the key "jpg". Paths that do not exist are dropped
        /// before anything is added.
        /// </summary>
        protected string[] Dragger(List<string> fileList, Dictionary<string, byte> dic)
        {
            try
            {
                var existFiles = new Dictionary<string, Windows4FendaToFileRepair.Models.FileEnhance>();
                foreach (var item in this.FileEnhance)
                {
                    if (existFiles.ContainsKey(item.FilePath))
                    {
                        continue;
                    }
                    existFiles.Add(item.FilePath, item);
                }

                var supportFiles = this.FileEnhance.Where(x => x.CheckType == AICommon.AiImageSupport).ToList();
                if (supportFiles.Count > Core.Constant.FileCountLimit)
                {
                    Core.AlertHelp.Instance.ShowSimpleAlert(OpenType.FileDebordment.ToLang());
                    return null;
                }

                var files = fileList.Where(x => File.Exists(x) && dic.Keys.Contains(Path.GetExtension(x).TrimStart('.').ToLower().Trim())).ToArray();
                if (!files.Any())
                {
                    // Nothing usable was dropped; null is returned and the buttons and message are
                    // left as they were.
                    return null;
                }

                for (int i = 0; i < files.Length; i++)
                {
                    if (existFiles.ContainsKey(files[i]))
                    {
                        continue;
                    }

                    var currentFiles = FileEnhance.Where(x => x.CheckType == AICommon.AiImageSupport).ToList();
                    if (currentFiles.Count >= Core.Constant.FileCountLimit)
                    {
                        Core.AlertHelp.Instance.ShowSimpleAlert(OpenType.FileDebordment.ToLang());
                        break;
                    }

                    var fileEnhance = new Windows4FendaToFileRepair.Models.FileEnhance();
                    fileEnhance = InitFileEnhance(fileEnhance, new Windows4FendaToFileRepair.Models.ProgressInfo() { }, files[i]);

                    if (fileEnhance.FileSize == 0)
                    {
                        fileEnhance.ErrorType = FileErrorType.ZeroSystem;
                    }

                    this.FileEnhance.Add(fileEnhance);
                    existFiles.Add(files[i], fileEnhance);
                }

                var hasFiles = this.FileEnhance.Where(x => x.CheckType == AICommon.AiImageSupport).ToList().Count > 0;
                var inLimit = this.FileEnhance.Where(x => x.CheckType == AICommon.AiImageSupport).ToList().Count <= Core.Constant.FileCountLimit;

                LeftButtonCommand.IsEnabled = !(hasFiles && inLimit);
                RightButtonCommand.IsEnabled = (hasFiles && inLimit);

                if (hasFiles && inLimit)
                {
                    var validFiles = this.FileEnhance.Where(x => x.ErrorType != FileErrorType.MaxSystem && x.ErrorType != FileErrorType.ZeroSystem);
                    Message = string.Format("{0} " + TSMonitorConfigState.TryLoadStringOrReturnDefaultValue("FilesSelected", "files selected."), validFiles.Count());
                    if (validFiles.Count() == 0)
                    {
                        Message = Core.Constant.NoImageError.ToLang();
                    }
                }

                IsShowMessage = true;

                return files;

            }
            catch (Exception ex)
            {
                // Unlike AddFiles, a failure here returns null without showing a message or
                // touching the buttons.
                return null;
            }
        }

        protected void OnRemoveFiles(FileEnhance obj)
        {
            this.FileEnhance.Remove(obj);

            // IsExistFiles returns true when some listed image is missing from disk. In that case
            // both buttons are disabled and the error is shown, even though the list still has
            // entries.
            if (IsExistFiles(out string[] files))
            {
                LeftButtonCommand.IsEnabled = false;
                RightButtonCommand.IsEnabled = false;


                Message = Core.Constant.NoImageError.ToLang();
                MessageBrush = MessageError16Brush;

            }
        }

        /// <summary>
        /// Recomputes the button and message state from the list alone. An empty list enables both
        /// buttons and hides the message. A list over the limit disables both. Otherwise both are
        /// enabled and the valid-file count is shown.
        /// </summary>
        void RefreshFileState()
        {
            if (this.FileEnhance.Where(x => x.CheckType == AICommon.AiImageSupport).ToList().Count <= 0)
            {
                LeftButtonCommand.IsEnabled = true;
                RightButtonCommand.IsEnabled = true;
                IsShowMessage = false;
                return;
            }


            if (this.FileEnhance.Where(x => x.CheckType == AICommon.AiImageSupport).ToList().Count > Core.Constant.FileCountLimit)
            {
                LeftButtonCommand.IsEnabled = false;
                RightButtonCommand.IsEnabled = false;
                return;
            }


            LeftButtonCommand.IsEnabled = true;
            RightButtonCommand.IsEnabled = true;
            IsShowMessage = true;

            var validFiles = this.FileEnhance.Where(x => x.ErrorType != FileErrorType.MaxSystem && x.ErrorType != FileErrorType.ZeroSystem);
            Message = string.Format("{0} " + TSMonitorConfigState.TryLoadStringOrReturnDefaultValue("FilesSelected", "files selected."), validFiles.Count());
            if (validFiles.Count() == 0)
            {
                Message = Core.Constant.NoImageError.ToLang();
            }
        }

        /// <summary>
        /// UpdateUserInfo runs at construction, so the counts are computed over whatever the
        /// inherited list holds at that point.
        /// </summary>
        public CommonAiImageVMBase()
        {
            LeftButtonCommand = new DelegateCommand(OnLeftButton);
            RightButtonCommand = new DelegateCommand(OnRightButton);
            ExecuteTipCommand = new DelegateCommand(OnTip);
            ExecuteRemoveFiles = new DelegateCommand<FileEnhance>(OnRemoveFiles);
            UpdateUserInfo();
        }

        /// <summary>
        /// The checks run in order: a non-empty list (message box), a network connection (alert),
        /// then both buttons enabled. ImportAllCompleted re-enables both buttons after an add, and
        /// that is what lets the last check pass.
        /// </summary>
        private bool CanStart(string text)
        {
            if (!this.FileEnhance.Any())
            {
                MessageBox.Show(Core.Constant.NoImageError.ToLang());
                return false;
            }

            if (!Core.Network.Instance.IsOnLine)
            {
                Core.AlertHelp.Instance.ShowNetworkException();
                return false;
            }

            if (!LeftButtonCommand.IsEnabled || !RightButtonCommand.IsEnabled)
            {
                return false;
            }
            return true;
        }

        void TryOpenAdvertisement()
        {
            // The page is opened only when display type is 2, the user is logged in, and the query
            // returns a list with no entries whose UserList lacks the user name. A null result
            // compares unequal to false, so it does not open the page.
            if (AppSetting.AdvertisementConfig.DisplayType == 2 && Core.LoginHelp.Instance.IsLogin
                && new BaseRepository().FindEntityList<AsBubble4Top>(a => !a.UserList.Contains(Core.LoginHelp.Instance.UserName))?.Any() == false)
            {
                MessengerInstance.Send(Core.Event.OpenAdMainPageType);
            }
        }

        #region Members the page reads, the handlers and the cloud task

        private string _message;
        private string _messageBrush;
        private bool _isShowMessage;
        private bool _isLogin;
        private bool _isSvipUser;
        private bool _isVipUser;
        private bool _isOrdinaryUser;

        /// <summary>
        /// The page's images
        /// </summary>
        public ObservableCollection<FileEnhance> FileEnhance => UnrepairedFiles;

        public string Message { get => _message; set => Set(nameof(Message), ref _message, value); }

        public string MessageBrush { get => _messageBrush; set => Set(nameof(MessageBrush), ref _messageBrush, value); }

        /// <summary>
        /// ARGB hex color string assigned to MessageBrush whenever an error message is shown.
        /// </summary>
        public string MessageError16Brush => "#FFF04438";

        public bool IsShowMessage { get => _isShowMessage; set => Set(nameof(IsShowMessage), ref _isShowMessage, value); }

        public bool IsLogin { get => _isLogin; set => Set(nameof(IsLogin), ref _isLogin, value); }

        public bool IsSvipUser { get => _isSvipUser; set => Set(nameof(IsSvipUser), ref _isSvipUser, value); }

        public bool IsVipUser { get => _isVipUser; set => Set(nameof(IsVipUser), ref _isVipUser, value); }

        public bool IsOrdinaryUser { get => _isOrdinaryUser; set => Set(nameof(IsOrdinaryUser), ref _isOrdinaryUser, value); }

        /// <summary>
        /// Where the results are saved
        /// </summary>
        public string OutputFolder { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), "AI");

        /// <summary>
        /// Wait between two status reads of a cloud task (null: the client's own)
        /// </summary>
        internal TimeSpan? PollingInterval { get; set; }

        /// <summary>
        /// Whether an added image is gone from the disk; files are the gone ones
        /// </summary>
        protected bool IsExistFiles(out string[] files)
        {
            files = FileEnhance.Where(x => !File.Exists(x.FilePath)).Select(x => x.FilePath).ToArray();
            return files.Any();
        }

        /// <summary>
        /// After a successful add, the missing files are counted so that ImportAllCompleted can
        /// restore the buttons and flag a list in which every file is gone. The first entry is then
        /// selected.
        /// </summary>
        private void OnLeftButton()
        {
            if (AddFiles(SupportFormat) != null)
            {
                IsExistFiles(out string[] lost);
                ImportAllCompleted(lost.Length);
                SelectFileEnhance = FileEnhance.FirstOrDefault();
            }
        }

        /// <summary>
        /// First() cannot throw here, because CanStart has already rejected an empty list.
        /// </summary>
        protected virtual async void OnRightButton()
        {
            if (CanStart(Key))
            {
                await ExpandAsync(SelectFileEnhance ?? FileEnhance.First());
            }
        }

        private void OnTip()
        {
            IsShowTip = true;
        }

        /// <summary>
        /// AI expand of one image with the prompt; the result stands beside the original
        /// </summary>
        internal async Task ExpandAsync(FileEnhance file)
        {
            // The cost is marked before the task runs, so a failed task still counts in
            // TotalAiCount with UseCount 0, and a successful one moves to UserAiCount.
            file.Cost = CostType.AiCount;
            var request = new AiCreateTaskRequest { FileName = file.FileName, FileSize = file.FileSize, UserPrompt = Key };
            var result = await RunAiTaskAsync(request, file.FilePath);
            if (result != null)
            {
                file.OutPutPath = result;
                file.UseCount = 1;
                SelectFileEnhance = file;
            }
            // Runs after both success and failure, so the counts always reflect the final
            // UseCount.
            UpdateUserInfo();
        }

        /// <summary>
        /// One cloud AI task: create, upload the image (if any), confirm, wait for the result and download it; null on an error
        /// </summary>
        protected async Task<string> RunAiTaskAsync(AiCreateTaskRequest request, string file)
        {
            var ai = AiCollectFileHelper.Instance;
            AiExpanding = true;
            CancellationTokenSource = new CancellationTokenSource();
            var token = CancellationTokenSource.Token;
            try
            {
                var task = await ai.AiCreateTaskAsync(request, token);
                // A null file skips the upload, and the output name then falls back to "AI".
                if (file != null && !await ai.UploadFileToOssAsync(task.data.UploadUrl, file, token))
                {
                    throw new HttpRequestException("upload failed: " + file);
                }
                await ai.AiConfirmAsync(task.data.taskId, token, task.data.OriginalFileKey, PollingInterval);
                // The task id is parsed as a long here. A non-numeric id throws and ends in the
                // catch block, which returns null.
                var completed = await ai.AiCompletedAsync(long.Parse(task.data.taskId), token, PollingInterval);
                Directory.CreateDirectory(OutputFolder);
                // Example: input "cat.png", task id "123", and a download URL path ending in
                // ".jpg" give "cat_123.jpg" in OutputFolder. The download is staged in a temp file
                // named "cat_123.jpg.dat".
                var name = Path.GetFileNameWithoutExtension(file ?? "AI") + "_" + task.data.taskId + Path.GetExtension(new Uri(completed.downloadUrl).AbsolutePath);
                var result = Path.Combine(OutputFolder, name);
                if (!await ai.DownloadFileAsync(completed.downloadUrl, result, Path.Combine(Path.GetTempPath(), name + ".dat"), token))
                {
                    throw new HttpRequestException("download failed: " + completed.downloadUrl);
                }
                // Success hides any earlier error message.
                IsShowMessage = false;
                return result;
            }
            catch (Exception ex)
            {
                // Errors are logged and shown to the user rather than rethrown, and the caller
                // receives null.
                NLog.LogManager.GetCurrentClassLogger().Error(ex, "AI task failed");
                Message = ex.Message;
                MessageBrush = MessageError16Brush;
                IsShowMessage = true;
                return null;
            }
            finally
            {
                AiExpanding = false;
            }
        }

        #endregion
    }

    /// <summary>
    /// Page model on the PDF-enhance base; beyond the load hook below it only forwards to the base
    /// constructor.
    /// </summary>
    public class PdfEnhancePageVM : PdfEnhanceVMBase
    {
        public PdfEnhancePageVM() : base()
        {
        }

        protected override void OnPageLoaded()
        {

            // The main tip is shown only while the PageEnhancePdf tip setting is still 0.
            if (AppSetting.TipInfo.PageEnhancePdf == 0)
            {
                IsShowMainTip = true;
            }
          
        }

    
    }
}
