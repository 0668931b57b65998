using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Drawing;
using Windows4FendaToFileRepair.Helper;
using Newtonsoft.Json;
using Windows4FendaToFileRepair.ViewModels;
using Windows4FendaToFileRepair.Models.RepairAndPreview;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// 修复文件
    /// </summary>
    public class FileRepair : SelectedBindBase, IGaFileInfo
    {
        public event EventHandler<int> ProgressChanged;

        public FileRepair()
        {
        }

        private void OnProgressChanged(object sender, int e)
        {
            if (ProgressChanged != null) ProgressChanged(this, e);
        }

        /// <summary>
        /// 文件关联批处理Id
        /// </summary>
        public string BatchId { get; set; }

        /// <summary>
        /// 修复进度
        /// </summary>
        private RepairProgress _repairProgress;

        public RepairProgress RepairProgress
        {
            get { return _repairProgress; }
            set
            {
                _repairProgress = value;
                _repairProgress.ProgressTimeChanged += OnProgressChanged;
            }
        }


        private Guid _id;

        /// <summary>
        /// 文件唯一标识
        /// </summary>
        public Guid Id
        {
            get { return _id; }
            set
            {
                if (value != _id)
                {
                    _id = value;
                }
            }
        }


        public FileExtension FileExtension
        {
            get { return ConstantParameters.GetFileExtensionEnum(Extension); }
        }


        /// <summary>
        /// 该文件是否有密码验证
        /// </summary>
        public bool IsNeedPassword { get; set; } = true;

        public bool IsGetVideoInfo { get; set; } = true;



        /// <summary>
        /// 是否为jpg图片
        /// </summary>
        public bool IsJpg
        {
            get
            {
                return this.FileDecode == FileDecode.Success && this.FileExtension == FileExtension.Jpeg;
            }
        }

        /// <summary>
        /// 文件目录
        /// </summary>
        public string FileDir
        {
            get { return Path.GetDirectoryName(_filePath); }
        }

        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName
        {
            get { return Path.GetFileName(_filePath); }
        }


        public string FileWithOutFileName
        {
            get { return Path.GetFileNameWithoutExtension(FilePath); }
        }


        public string Extension
        {
            get { return Path.GetExtension(FilePath); }
        }

        private string _filePath;

        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        /// <summary>
        /// 修复前的文件的健康度分析报告
        /// </summary>
        public RepairHealthReport BeforeRepairHealthReport { get; set; }


        /// <summary>
        /// 修复后的文件的健康度分析报告
        /// </summary>
        public RepairHealthReport AfterRepairHealthReport { get; set; }


        public bool IsOriginalRepair { get; set; }


        /// <summary>
        /// 文件缩略图
        /// </summary>
        public string BeforeRepairThumbPath { get; internal set; }

        private string _afterRepairThumbPath;

        public string ThumbPath
        {
            get { return _afterRepairThumbPath; }
            set { _afterRepairThumbPath = value; }
        }


        /// <summary>
        /// 文件大小
        /// </summary>
        public long FileSize { get; set; }

        /// <summary>
        /// 持续时间
        /// </summary>
        public string Duration { get; set; }

        public int MillsecondsDuration { get; set; }


        /// <summary>
        /// 演示文件
        /// </summary>
        public bool IsDemoFile { get { return false; } }


        /// <summary>
        /// 上级文件(修复统计维度)
        /// </summary>
        public FileRepair Parent { get; set; }


        /// <summary>
        /// 所有文件(修复统计维度)
        /// </summary>
        public List<FileRepair> RepairFiles { get; set; }


        /// <summary>
        /// 非宽高比的分辨率(视频预览用)
        /// </summary>
        public Size ResolutionSize { get; set; }


        /// <summary>
        /// 是否已修复
        /// </summary>
        public bool HasRepaired { get { return false; } }

        /// <summary>
        /// 是否已经重复修复过
        /// </summary>
        public bool HasMultiRepaired { get { return false; } }

        /// <summary>
        /// 修复的次数
        /// </summary>
        public int RepairedCount { get { return 0; } }


        /// <summary>
        /// 修复操作阶段
        /// </summary>
        public RepairOperations RepairOperations { get; set; }

        public RepairProcessStage RepairProcessStage { get; set; }


        /// <summary>
        /// 修复状态
        /// </summary>
        public RepairStatus RepairStatus
        {
            get { return _repairStatus; }
            set { SetValue(ref _repairStatus, value); }
        }

        private RepairStatus _repairStatus;


        /// <summary>
        /// 文解码状态
        /// </summary>
        public FileDecode FileDecode { get; set; }

        /// <summary>
        /// What the video engine found of the repaired video
        /// </summary>
        public VideoState VideoState { get; set; }


        #region 文件修复界面展示

        private bool? _isChecked;

        /// <summary>
        /// 选中状态
        /// </summary>
        public bool? IsChecked
        {
            get { return _isChecked; }
            set { SetValue(ref _isChecked, value); }
        }

        private int _progress = 0;

        /// <summary>
        /// 修复进度
        /// </summary>
        public int Progress
        {
            get { return _progress; }
            set { SetValue(ref _progress, value); }
        }

        private int _repairedFileCount = 0;

        /// <summary>
        /// 已经修复的文件数量
        /// </summary>
        public int RepairedFileCount
        {
            get { return _repairedFileCount; }
            set { _repairedFileCount = value; }
        }

        private string _resolution;

        /// <summary>
        /// 文件分辨率
        /// </summary>
        public string Resolution
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(_resolution))
                    return _resolution;

                if (this.BeforeRepairHealthReport != null)
                    return BeforeRepairHealthReport.Resolution;

                return "NA";
            }
            set { _resolution = value; }
        }

        private string _camera;

        /// <summary>
        /// 摄像机
        /// </summary>
        public string Camera
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(_camera))
                    return _camera;

                if (this.BeforeRepairHealthReport != null)
                    return BeforeRepairHealthReport.Camera;

                return "NA";
            }
            set { _camera = value; }
        }

        private string _modelInfo;

        public string ModelInfo
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(_modelInfo))
                    return _modelInfo;

                if (this.BeforeRepairHealthReport != null)
                    return BeforeRepairHealthReport.ModelInfo;

                return "NA";
            }
            set { _modelInfo = value; }
        }


        private string _manufacture;

        /// <summary>
        /// 制造商
        /// </summary>
        public string Manufacture
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(_manufacture))
                    return _manufacture;

                if (this.BeforeRepairHealthReport != null)
                    return BeforeRepairHealthReport.Manufacture;

                return "NA";
            }
            set { _manufacture = value; }
        }

        private string _fileEncoding;

        /// <summary>
        /// 编码格式
        /// </summary>
        public string FileEncoding
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(_fileEncoding))
                    return _fileEncoding;

                if (this.BeforeRepairHealthReport != null)
                    return BeforeRepairHealthReport.FileEncoding;

                return "NA";
            }
            set { _fileEncoding = value; }
        }

        private string _fileBits;

        /// <summary>
        /// 频次
        /// </summary>
        public string FileBits
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(_fileBits))
                    return _fileBits;

                if (this.BeforeRepairHealthReport != null)
                    return BeforeRepairHealthReport.FileBits;

                return "NA";
            }
            set { _fileBits = value; }
        }

        private string _fileFrame;

        /// <summary>
        /// 帧速率
        /// </summary>
        public string FileFrame
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(_fileFrame))
                    return _fileFrame;

                if (this.BeforeRepairHealthReport != null)
                    return BeforeRepairHealthReport.FileFrame;

                return "NA";
            }
            set { _fileFrame = value; }
        }
        #endregion


        /// <summary>
        /// 是否为附件修复
        /// </summary>
        public bool IsAttachment { get { return false; } }

        public bool IsComplete { get; set; }

        public bool IsNewStep { get; set; } = true;

        /// <summary>
        /// 是否使用AI修复
        /// </summary>
        public bool? IsUseAi { get; set; }

        private List<ExportConvertFormatOption> _exportConvertFormats;

        /// <summary>
        /// 导出格式
        /// </summary>
        public List<ExportConvertFormatOption> ExportConvertFormats
        {
            get { return _exportConvertFormats; }
            set { _exportConvertFormats = value; }
        }

        /// <summary>
        /// 是否允许文件格式转换
        /// </summary>
        public bool IsAllowExportConvert
        {
            get
            {
                var fileRepair = this;
                var isAllow = fileRepair != null && fileRepair.ExportConvertFormats != null &&
                              fileRepair.ExportConvertFormats.Any(x => x.IsEnabled);
                return isAllow;
            }
        }

        /// <summary>
        /// 选中的导出类型
        /// </summary>
        public RepairExportConvertFormat SelectedExportConvertFormat
        {
            get =>
                this.IsAllowExportConvert
                    ? SelectedExportConvertOption?.Format ?? RepairExportConvertFormat.AVI
                    : RepairExportConvertFormat.AVI;
            set
            {
                this.SelectedExportConvertOption = ExportConvertFormats.FirstOrDefault(x => x.Format == value);
                OnPropertyChanged(nameof(SelectedExportConvertOption));
            }
        }

        private ExportConvertFormatOption _selectedExportConvertOption;

        public ExportConvertFormatOption SelectedExportConvertOption
        {
            get => _selectedExportConvertOption;
            set
            {
                _selectedExportConvertOption = value;
                OnPropertyChanged(nameof(SelectedExportConvertFormat));
            }
        }

        /// <summary>
        /// 被AI修复了？
        /// </summary>
        public bool IsAiResult { get; set; } = false;


        /// <summary>
        /// 是否为彩色文件
        /// </summary>
        public bool IsColor { get; set; } = false;


        private DateTime? gaStarTime = null;

        /// <summary>
        /// 开始修复的时间
        /// </summary>
        public DateTime? GaStarTime
        {
            get { return gaStarTime; }
            set { gaStarTime = value; }
        }

        private DateTime? gaEndTime = null;

        /// <summary>
        /// 修复结束的时间
        /// </summary>
        public DateTime? GaEndTime
        {
            get { return gaEndTime; }
            set { gaEndTime = value; }
        }


        public DateTime GetStarTime()
        {
            return GaStarTime ?? DateTime.Now;
        }

        public DateTime GetEndTime()
        {
            return GaEndTime ?? DateTime.Now;
        }

        /// <summary>
        /// 修复的文件类别
        /// </summary>
        public RepairType RepairType { get; set; } = RepairType.File;
        public int GaCode { get; set; } = 0;
        public string GaResult { get; set; } = "";
        public string GaFileDecodable { get; set; } = "";
        public string GaAfterRepairFileDecodable { get; set; } = "";
        /// <summary>
        /// 修复方案
        /// </summary>
        public string GaRepairScheme { get; set; } = "1";

        /// <summary>
        /// 修复的文件类别：视频Video/图片Photo/文档Application/音频Audio/压缩文件File
        /// </summary>
        public string GaRepairType { get; set; }

        /// <summary>
        /// 被重修"1"/第一次修复"0
        /// </summary>
        public string GaRepairOri { get; set; }

        /// <summary>
        ///记录GA信息
        /// </summary>
        private async Task ReportDataToGA()
        {
            await FileRepairAgentSupportManager.Instance.SendData(this);
        }

        /// <summary>
        /// 预览文件: the preview made from this file (audio as a wave file)
        /// </summary>
        public string TempPath { get; set; }

        public bool IsPreviewYet { get; set; }

        /// <summary>
        /// True while the file is being checked
        /// </summary>
        public bool Checking { get; set; }

        public FixType FixType { get; set; }

        public RepairPreviewState PreviewState { get; private set; }

        /// <summary>
        /// The preview file: a new wave file in the temp folder until one is set
        /// </summary>
        public string GetTempPath() => TempPath ??= Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".wav");

        /// <summary>
        /// Marks the preview as still to be made
        /// </summary>
        public FileRepair SetAsTemp()
        {
            IsPreviewYet = false;
            return this;
        }

        public void StatusUpdate(RepairPreviewState state)
        {
            PreviewState = state;
            OnPropertyChanged(nameof(PreviewState));
        }

        public void RefreshToUI(bool isPreviewYet)
        {
            IsPreviewYet = isPreviewYet;
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Tells the views and the history that keep this file that it changed
        /// </summary>
        public void UpdateToDB() => OnPropertyChanged(string.Empty);

        /// <summary>
        /// An image is its own preview, once extract has checked it
        /// </summary>
        public async Task ExtractImageAsync(Func<string, Task> extract)
        {
            await extract(FilePath);
            TempPath = FilePath;
        }

        /// <summary>
        /// The audio preview that extract makes from this file
        /// </summary>
        public Task ExtractVideoAsync(Func<string, string, Task> extract) => extract(FilePath, GetTempPath());

        /// <summary>
        /// The part of the audio between the two times as a wave file
        /// </summary>
        public Task ExtractVideoAsync(string path, double startSeconds, double endSeconds, string outfilePath)
        {
            return PreviewHelper.ReadAudio2Thumb(path, outfilePath, TimeSpan.FromSeconds(startSeconds), TimeSpan.FromSeconds(endSeconds - startSeconds));
        }

        #region Repair page, history and export

        public FileRepair(string filePath, RepairType repairType)
        {
            Id = Guid.NewGuid();
            BatchId = Guid.NewGuid().ToString("N");
            FilePath = filePath;
            RepairType = repairType;
            FileSize = File.Exists(filePath) ? new FileInfo(filePath).Length : 0;
        }

        /// <summary>
        /// Parse state of the file on the repair page
        /// </summary>
        public FileParseState JsonProcessStatus { get; set; }

        public int RecheckCounter { get; set; }

        /// <summary>
        /// Folder that the repair or the export writes the file to
        /// </summary>
        public string OutputRepairPath { get; set; }

        public bool IsUnauthorizedAccessOrFileInUse { get; set; }

        /// <summary>
        /// Repaired after a sample (template) file
        /// </summary>
        public bool IsTemplateRepair { get; set; }

        /// <summary>
        /// Where the file was exported to
        /// </summary>
        public string ExportAlbumPath { get; set; }

        public bool ExportFix { get; set; }

        /// <summary>
        /// The file came with a folder: its export goes beside it
        /// </summary>
        public bool RepairFileFolder { get; set; }

        /// <summary>
        /// When the file was repaired (history)
        /// </summary>
        public DateTime RepairDateTime { get; set; }

        /// <summary>
        /// Whether the file's header lets it be exported (null: not known)
        /// </summary>
        public bool? IsHeadershowExport { get; set; }

        public FilterResultType FilterResultType { get; set; }

        /// <summary>
        /// The repaired file
        /// </summary>
        public string AvailableFilePath => RepairFiles?.FirstOrDefault()?.FilePath;

        #endregion
    }
}
