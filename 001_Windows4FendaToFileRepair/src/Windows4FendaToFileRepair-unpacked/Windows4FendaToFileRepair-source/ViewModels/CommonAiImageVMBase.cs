using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using TS.MvvmLight.Command;
using Windows4FendaToFileRepair.Helper;
using System.Threading;
using System.Windows.Media.Animation;
using System.Data;
using Windows4FendaToFileRepair.Properties;
using Windows4FendaToFileRepair.Models;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Windows.Controls;
using System.Net.Http;
using static Windows4FendaToFileRepair.Models.AICommon;
using Windows4FendaToFileRepair.Views;
using System.Threading.Tasks.Dataflow;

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
        System.Threading.CancellationTokenSource _cancellationTokenSource;
        public System.Threading.CancellationTokenSource CancellationTokenSource
        {
            get { return this._cancellationTokenSource; }
            set { this._cancellationTokenSource = value; }
        }

        public DelegateCommand LeftButtonCommand { get; } = new DelegateCommand();
        public DelegateCommand RightButtonCommand { get; } = new DelegateCommand();
        public DelegateCommand ExecuteTipCommand { get; } = new DelegateCommand();
        public DelegateCommand<FileEnhance> ExecuteRemoveFiles { get; } = new DelegateCommand<FileEnhance>();
        public FileEnhance SelectFileEnhance
        {
            get { return this._selectFileEnhance; }
            set { this._selectFileEnhance = value; }
        }

        bool _aiExpanding;
        public bool AiExpanding
        {
            get { return this._aiExpanding; }
            set { this._aiExpanding = value; }
        }

        string _key;
        public string Key
        {
            get { return this._key; }
            set { this._key = value; }
        }

        int _totalAiCount;
        public int TotalAiCount
        {
            get { return this._totalAiCount; }
            set { this._totalAiCount = value; }
        }


        int _userAiCount;
        public int UserAiCount
        {
            get { return this._userAiCount; }
            set { this._userAiCount = value; }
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
            set { this._isShowTip = value; }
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
            set { this._isShowMainTip = value; }
        }



        bool _autoExport = true;
        public bool AutoExport
        {
            get { return this._autoExport; }
            set { this._autoExport = value; }
        }

        protected FileEnhance InitFileEnhance(FileEnhance model, ProgressInfo progress, string file)
        {
            var fileInfo = new FileInfo(file);
            model.ProgressInfo = progress;
            model.FilePath = file;
            model.FileName = fileInfo.Name;
            model.OrignFileSize = fileInfo.Length;
            model.Id = Guid.NewGuid().ToString();
            model.OriginPixel = ImgHelper.GetImageWidthAndHeight(model.FilePath);
            model.Format = BufferHelp.GetFileMagicBuff(model.FilePath);

            return model;
        }

        protected string ImportAllCompleted(int unExistsCnt)
        {
            LeftButtonCommand.IsEnabled = true;
            RightButtonCommand.IsEnabled = true;
            IsShowMessage = false;

            if (unExistsCnt == FileEnhance.Count && unExistsCnt != 0)
            {

                Message = 0xC8DDE8.ToLang();
                MessageBrush = MessageError16Brush;

                return null;
            }

            return null;
        }

        protected void UpdateUserInfo()
        {
            IsLogin = Core.LoginHelp.Instance.IsLogin;

            UserSourceStrategyModel userStrategyType = Core.LoginHelp.Instance.AIResourceDic.Count > 0
                ? Core.LoginHelp.Instance.AIResourceDic.FirstOrDefault(x => x.Key == (int)Core.AIProductSize.Large)
                : new KeyValuePair<int, UserSourceStrategyModel>(-1, new UserSourceStrategyModel { });

            IsSvipUser = IsLogin && userStrategyType.Value.StrategyType.Value >= 2;
            IsVipUser = IsLogin && userStrategyType.Value.StrategyType.Value >= 1;
            IsOrdinaryUser = !(IsSvipUser || IsVipUser);

            UpdateAiCount();
        }

        protected void UpdateAiCount()
        {
            try
            {
                var ai = FileEnhance.Where(a => a.Cost == CostType.AiCount).ToList();
                var userAi = ai.Where(a => a.UseCount == 1).Count();
                var totalAi = ai.Where(a => a.UseCount == 0).Count();

                UserAiCount = userAi;
                TotalAiCount = totalAi;


                var aiImage = FileEnhance.Where(a => a.Cost == CostType.AiCount && a.RepairType== RepairType.AiImage && a.UseCount==1).Count();
                var aiVideo = FileEnhance.Where(a => a.Cost == CostType.AiCount && a.RepairType == RepairType.AiVideo && a.UseCount == 1).Count();

                Core.LoginHelp.Instance.AiImageUserCount = aiImage;
                Core.LoginHelp.Instance.AiVideoUserCount = aiVideo;
            }
            catch (Exception)
            {
            }

        }

        protected void NoticeUpdateUserInfo()
        {
            Messenger.Default.Send<bool>(true, Core.Event.UpdateUserInfoEvent);
        }

        [HandleProcessCorruptedStateExceptions]
        protected string[] AddFiles(string supportFormat)
        {
            try
            {
                this.LeftButtonCommand.IsEnabled = false;
                this.RightButtonCommand.IsEnabled = false;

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


                var files = new String[] { };
                if (!files.Any())
                {
                    return null;
                }


                if (files.Any())
                {
                    for (int i = 0; i < files.Length; i++)
                    {
                        if (existFiles.ContainsKey(files[i]))
                        {
                            continue;
                        }

                        var currentFiles = FileEnhance.Where(x => x.CheckType == AICommon.AiImageSupport).ToList();
                        if ((i + currentFiles.Count) >= Core.Constant.FileCountLimit)
                        {
                            Core.AlertHelp.Instance.ShowSimpleAlert(OpenType.FileDebordment.ToLang());
                            break;
                        }

                        var fileEnhance = new Windows4FendaToFileRepair.Models.FileEnhance();
                        fileEnhance = InitFileEnhance(fileEnhance, new Windows4FendaToFileRepair.Models.ProgressInfo() { }, files[i]);
                        if (fileEnhance.OrignFileSize == 0)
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
                        Message = "{0} " + TSMonitorConfigState.TryLoadStringOrReturnDefaultValue("FilesSelected", "files selected.");              
                        if (validFiles.Count() == 0)
                        {
                            Message = 0xC8DDE8.ToLang();
                        }
                    }
                }

                IsShowMessage = true;

                return files;
            }
            catch (Exception ex)
            {
                return null;
            }

        }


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

                var files = fileList.Where(x => File.Exists(x) && dic.Keys.Contains(Path.GetExtension(x).ToLower().Trim())).ToArray();
                if (!files.Any())
                {
                    return null;
                }

                for (int i = 0; i < files.Length; i++)
                {
                    if (existFiles.ContainsKey(files[i]))
                    {
                        continue;
                    }

                    var currentFiles = FileEnhance.Where(x => x.CheckType == AICommon.AiImageSupport).ToList();
                    if ((i + currentFiles.Count) >= Core.Constant.FileCountLimit)
                    {
                        Core.AlertHelp.Instance.ShowSimpleAlert(OpenType.FileDebordment.ToLang());
                        break;
                    }

                    var fileEnhance = new Windows4FendaToFileRepair.Models.FileEnhance();
                    fileEnhance = InitFileEnhance(fileEnhance, new Windows4FendaToFileRepair.Models.ProgressInfo() { }, files[i]);

                    if (fileEnhance.OrignFileSize == 0)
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
                    Message = "{0} " + TSMonitorConfigState.TryLoadStringOrReturnDefaultValue("FilesSelected", "files selected.");
                    if (validFiles.Count() == 0)
                    {
                        Message = 0xC8DDE8.ToLang();
                    }
                }

                IsShowMessage = true;

                return files;

            }
            catch (Exception ex)
            {
                return null;
            }
        }

        protected void OnRemoveFiles(FileEnhance obj)
        {
            this.FileEnhance.Remove(obj);

            if (IsExistFiles(out string[] files))
            {
                LeftButtonCommand.IsEnabled = false;
                RightButtonCommand.IsEnabled = false;


                Message = 0xC8DDE8.ToLang();
                MessageBrush = MessageError16Brush;

            }
        }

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
            Message = "{0} " + TSMonitorConfigState.TryLoadStringOrReturnDefaultValue("FilesSelected", "files selected.");
            if (validFiles.Count() == 0)
            {
                Message = 0xC8DDE8.ToLang();
            }
        }

        public CommonAiImageVMBase()
        {

        }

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
            if (AppSetting.AdvertisementConfig.DisplayType == 2 && Core.LoginHelp.Instance.IsLogin
                && new BaseRepository().FindEntityList<AsBubble4Top>(a => !a.UserList.Contains(Core.LoginHelp.Instance.UserName))?.Any() == false)
            {
                Messenger.Default.Send(default(AdvertisementInfoModel), Core.Event.OpenAdMainPageType);
            }
        }
    }

    public class PdfEnhancePageVM : PdfEnhanceVMBase
    {
        public PdfEnhancePageVM() : base()
        {
        }

        protected override void OnPageLoaded()
        {

            if (AppSetting.TipInfo.PageEnhancePdf == 0)
            {
                IsShowMainTip = true;
            }
          
        }

    
    }
}
