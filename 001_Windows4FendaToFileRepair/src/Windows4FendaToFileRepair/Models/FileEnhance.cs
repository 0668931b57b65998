/*
 * Holds one video file's enhancement state on top of FileRepair: the chosen algorithm and
 * multiplier, the target resolution, cloud job identifiers, preview and export paths, and
 * progress. The target size is worked out on demand from Multiplier and CloudResolution, or from
 * the custom width and height. IsCloudEnhance compares that target with
 * ResolutionWidth/ResolutionHeight. The option collections and the default algorithm are created
 * lazily on first read, so bindings never see null. Progress reaches the UI only through
 * UpdateProgress, which raises the property change that the plain setter does not raise, and
 * SaveCloudEnhanceHistory hands the whole object to the shared history store.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using Windows4FendaToFileRepair.ViewModels;
using Newtonsoft.Json;
using NLog;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// Most properties here are plain field wrappers with no change notification. Only
    /// UpdateProgress and IsStartPreviewRepair notify, through the inherited OnPropertyChanged and
    /// SetValue.
    /// </summary>
    public class FileEnhance: FileRepair
    {

        public event EventHandler<double> ProgressChanged;
        private Multiplier _multiplier;
        private CloudResolutionType _cloudResolution;
        private ObservableCollection<MultiplierModel> _enhanceMultiplierModels;
        private ObservableCollection<CloudResolutionModel> _cloudResolutionModels;
        private ObservableCollection<EnhanceMdsModel> _enhanceMdsModels;
        private VideoFileEnhancePreviewVM _videoFileEnhancePreviewVm;
        /// <summary>
        /// Nullable, so there are three states: null until the user answers, then true or false.
        /// </summary>
        private bool? _satisfied;

        public bool? Satisfied
        {
            get => _satisfied;
            set => _satisfied = value;
        }

        private bool _isDemoFile;
        public VideoFileEnhancePreviewVM VideoFileEnhancePreviewVm
        {
            get => _videoFileEnhancePreviewVm;
            set => _videoFileEnhancePreviewVm = value;
        }
        public bool IsDemoFile => _isDemoFile;
        private EnhanceMdsModel _selectMdsModel;
        private ObservableCollection<string> _originalVideoPictures;
        private ObservableCollection<string> _previewVideoPictures;
        private string _enhanceFileName;
        private long _enhanceFileSize;
        private bool _isFaceDetected;
        private List<FileEnhance> _enhanceFiles;
        // 预修复状态
        private PreRepairStatus _preRepairStatus;
        // 缩放宽(2K分辨率宽)
        private int _resolutionWidth;
        // 缩放高(2K分辨率高)
        private int _resolutionHeight;
        private int _sid;
        private int _inPicZoomOutValue;
        // 修复状态
        private RepairType _repairType;
        /// <summary>
        /// Written by the Progress setter and by UpdateProgress. UpdateProgress is the path that
        /// also notifies listeners.
        /// </summary>
        private double _progress;
        // 单个文件预览的状态
        private PreViewType _preViewType;
        private ExportPathType _exportPathType;
        /// <summary>
        /// 进度
        /// </summary>
        public double Progress
        {
            get => _progress;
            set
            {
                // The equality check only skips a redundant write. No change event is raised here
                // either way, so callers that need the UI to refresh must go through
                // UpdateProgress.
                if (_progress != value)
                {
                    _progress = value;
                }
            }
        }
        /// <summary>
        /// 原始文件分辨率
        /// </summary>
        public string Resolution
        {
            get => _resolution;
            set => _resolution = value;
        }
        /// <summary>
        /// 增强文件分辨率
        /// </summary>
        public string EnhanceResolution
        {
            get => _enhanceResolution;
            set => _enhanceResolution = value;
        }
        /// <summary>
        /// 修复后的分辨率
        /// </summary>
        public string EnhanceMultiplierAndResolution
        {
            get => _enhanceMultiplierAndResolution;
            set => _enhanceMultiplierAndResolution = value;
        }

        private EnhanceModel _enhanceModel;
        /// <summary>
        /// 视频增强模型
        /// </summary>
        public EnhanceModel EnhanceModel
        {
            get => _enhanceModel;
            set => _enhanceModel = value;
        }

        /// <summary>
        /// 视频增倍
        /// </summary>
        public Multiplier Multiplier
        {
            get => _multiplier;
            set => _multiplier = value;
        }

        private string _exportPath;
        private string _cacheOriginalPath;
        private string _cacheEnhancerPath;
        private string _cacheFilePath;
        private string _durationTime;
        private FileEnhance _lastTimeFileEnhance;
        /// <summary>
        /// A System.Drawing.Size, kept apart from ResolutionWidth/ResolutionHeight, which drive the
        /// target-size math below.
        /// </summary>
        private Size _cacheResolutionSize;
        private PreViewResult _previewResult;

        /// <summary>
        /// 导出路径
        /// </summary>
        public string ExportPath
        {
            get => _exportPath;
            set => _exportPath = value;
        }

        /// <summary>
        /// 原视频桢存储路径
        /// </summary>
        public string CacheOriginalPath
        {
            get => _cacheOriginalPath;
            set => _cacheOriginalPath = value;
        }

        /// <summary>
        /// 预览视频桢存储路径
        /// </summary>
        public string CacheEnhancerPath
        {
            get => _cacheEnhancerPath;
            set => _cacheEnhancerPath = value;
        }

        /// <summary>
        ///  复本存储文件
        /// </summary>
        public string CacheFilePath
        {
            get => _cacheFilePath;
            set => _cacheFilePath = value;
        }

        /// <summary>
        /// 图片视频层级: 根据宽高比
        /// </summary>
        public int InPicZoomOutValue
        {
            get => _inPicZoomOutValue;
            set => _inPicZoomOutValue = value;
        }

        /// <summary>
        /// 缓存算法获取的分辨率大小
        /// </summary>
        public Size CacheResolutionSize
        {
            get => _cacheResolutionSize;
            set => _cacheResolutionSize = value;
        }

        /// <summary>
        /// 增强算法类型
        /// </summary>
        public EnhanceMdsModel SelectMdsModel
        {
            get
            {
                // The chosen model is computed once and cached. Later changes to EnhanceModel or
                // EnhanceMdsModels do not reselect it unless the property is first set back to
                // null.
                if (_selectMdsModel is null)
                {
                    // 如果为空,则次增强过后仅视频编码一样的进行复制
                    if (EnhanceModel == EnhanceModel.compatible)
                    {
                        var model = new EnhanceMdsModel()
                        {
                            EnhanceModel = EnhanceModel.None
                        };
                        _selectMdsModel = model;
                    }
                    else
                    {
                        // Takes the first entry of the lazily created list. If nothing has been
                        // added yet, the list is empty and the indexer throws
                        // ArgumentOutOfRangeException, so the algorithm list must be filled before
                        // this getter is read.
                        _selectMdsModel = EnhanceMdsModels[0];
                    }
                }
                return _selectMdsModel;
            }
            set => _selectMdsModel = value;
        }

        /// <summary>
        /// 增强算法类型
        /// </summary>
        public MultiplierModel SelectMultiplierModel
        {
            get => _selectMultiplierModel;
            set => _selectMultiplierModel = value;
        }
        /// <summary>
        /// 算法数据源
        /// </summary>
        public ObservableCollection<EnhanceMdsModel> EnhanceMdsModels
        {
            get
            {
                // Creating the collection on first read means a null assigned through the setter
                // becomes a new empty collection on the next get. The two collections below follow
                // the same pattern.
                if (_enhanceMdsModels is null)
                {
                    _enhanceMdsModels = new ObservableCollection<EnhanceMdsModel>();
                }
                return _enhanceMdsModels;
            }

            set => _enhanceMdsModels = value;
        }

        /// <summary>
        /// 倍数数据源
        /// </summary>
        public ObservableCollection<MultiplierModel> EnhanceMultiplierModels
        {
            get
            {
                if (_enhanceMultiplierModels is null)
                {
                    _enhanceMultiplierModels = new ObservableCollection<MultiplierModel>();
                }
                return _enhanceMultiplierModels;
            }
            set => _enhanceMultiplierModels = value;
        }

        /// <summary>
        /// 云端数据倍数增强(目标分辨率)
        /// </summary>
        public CloudResolutionType CloudResolution
        {
            get => _cloudResolution;
            set => _cloudResolution = value;
        }

        /// <summary>
        /// 云端数据倍数增强(目标分辨率)数据源
        /// </summary>
        public ObservableCollection<CloudResolutionModel> CloudResolutionModels
        {
            get
            {
                if (_cloudResolutionModels is null)
                {
                    _cloudResolutionModels = new ObservableCollection<CloudResolutionModel>();
                }
                return _cloudResolutionModels;
            }
            set => _cloudResolutionModels = value;
        }

        /// <summary>
        /// Target width for the cloud job. Customization wins over the preset, and any preset not
        /// listed falls back to the source width, so the target then equals the source and
        /// IsCloudEnhance stays false. Example: CloudResolution FourK with a non-custom multiplier
        /// gives 3840.
        /// </summary>
        public int CloudResolutionWidth
        {
            get
            {
                if (Multiplier == Multiplier.Customization)
                {
                    // The custom value is returned as stored, with no check against zero or the
                    // source size.
                    return _customizationResolutionWidth; 
                }
                
                switch (CloudResolution)
                {
                    case CloudResolutionType.TwoK:
                        return 2560;
                    case CloudResolutionType.FourK:
                        return 3840;
                    case CloudResolutionType.EightK:
                        return 7680;
                    default:
                        return ResolutionWidth;
                }
            }
        }
        
        /// <summary>
        /// Height counterpart of CloudResolutionWidth with the matching presets 1440, 2160 and
        /// 4320. The two must be changed together, or PreviewEnhancedResolution shows a mixed pair.
        /// </summary>
        public int CloudResolutionHeight
        {
            get
            {
                if (Multiplier == Multiplier.Customization)
                {
                    return _customizationResolutionHeight; 
                }
                switch (CloudResolution)
                {
                    case CloudResolutionType.TwoK:
                        return 1440;
                    case CloudResolutionType.FourK:
                        return 2160;
                    case CloudResolutionType.EightK:
                        return 4320;
                    default:
                        return ResolutionHeight;
                }
            }
           
        }

        /// <summary>
        /// 预览原始分辨率
        /// </summary>
        public string PreviewOriginalResolution => $"{ResolutionWidth}×{ResolutionHeight}";

        /// <summary>
        /// 预览目标分辨率
        /// </summary>
        public string PreviewEnhancedResolution => $"{CloudResolutionWidth}×{CloudResolutionHeight}";

        /// <summary>
        /// 当前修复的是否进行云端增强
        /// </summary>
        public bool IsCloudEnhance
        {
            get
            {
                bool isCloudEnhance = false;
                    // True when either target dimension exceeds the source. Example: 1920×1080 to
                    // FourK 3840×2160 gives true. A 3840×2160 source with TwoK 2560×1440 gives
                    // false, since both source dimensions are already large enough. A portrait
                    // 1080×1920 with TwoK gives true, because 1080 < 2560. A custom target left at
                    // 0×0 gives false.
                    isCloudEnhance = !(ResolutionWidth >= CloudResolutionWidth && ResolutionHeight >= CloudResolutionHeight);
               
                return isCloudEnhance;
            }
        }
        
        /// <summary>
        /// Read by the CloudResolution getters only while Multiplier is Customization. Otherwise
        /// these values are ignored.
        /// </summary>
        private int _customizationResolutionWidth;
        private int _customizationResolutionHeight;
        /// <summary>
        /// Backing field of Key, the identifier under which the history entry for this file is
        /// stored.
        /// </summary>
        private string key;
        private string _resolution;
        private string _enhanceResolution;
        private string _enhanceMultiplierAndResolution;
        private MultiplierModel _selectMultiplierModel;
        private string _cloudObjectKey;
        private string _cloudJobId;
        private string _cloudPreId;
        private string _cloudTryId;
        private string _cloudExportUrl;
        private long _cloudOutputFileSize;
        /// <summary>
        /// Set when the result came from local enhancement instead of the cloud job. Cloud
        /// identifiers may still be filled from the earlier attempt.
        /// </summary>
        private bool _isCloudFallbackLocalResult;

        /// <summary>
        /// 自定义分辨率-宽
        /// </summary>
        public int CustomizationResolutionWidth
        {
            get => _customizationResolutionWidth;
            set => _customizationResolutionWidth = value;
        }

        /// <summary>
        /// 自定义分辨率-高
        /// </summary>
        public int CustomizationResolutionHeight
        {
            get => _customizationResolutionHeight;
            set => _customizationResolutionHeight = value;
        }

        /// <summary>
        /// 预览状态
        /// </summary>
        public PreViewType PreViewType
        {
            get => _preViewType;
            set => _preViewType = value;
        }

        public PreViewResult PreViewResult
        {
            get => _previewResult;
            set => _previewResult = value;
        }

        /// <summary>
        /// 保存进度历史记录的关键字
        /// </summary>
        public string Key
        {
            get => key;
            set => key = value;
        }
        

        /// <summary>
        /// 导出路径类型
        /// </summary>
        public ExportPathType ExportPathType
        {
            get => _exportPathType;
            set => _exportPathType = value;
        }

        /// <summary>
        /// 云端增强左右对比的图片
        /// </summary>
        public ObservableCollection<string> OriVideoPictures
        {
            get => _originalVideoPictures;
            set => _originalVideoPictures = value;
        }

        public ObservableCollection<string> PreviewVideoPictures
        {
            get => _previewVideoPictures;
            set => _previewVideoPictures = value;
        }

        public string EnhanceFileName
        {
            get => _enhanceFileName;
            set => _enhanceFileName = value;
        }
        public long EnhanceFileSize
        {
            get => _enhanceFileSize;
            set => _enhanceFileSize = value;
        }

        /// <summary>
        /// 是否检测到非过滤类型
        /// </summary>
        public bool IsFaceDetected
        {
            get=>_isFaceDetected;
            set=>_isFaceDetected=value;
        }

        public string ExportDir { get; set; }

        public List<FileEnhance> EnhanceFiles
        {
            get => _enhanceFiles;
            set => _enhanceFiles = value;
        }

        /// <summary>
        /// 视频预修复状态
        /// </summary>
        public PreRepairStatus PreRepairStatus
        {
            get => _preRepairStatus;
            set => _preRepairStatus = value;
        } 
        
        /// <summary>
        /// 缩放分辨率,宽(2K分辨率宽)
        /// </summary>
        public int ResolutionWidth
        {
            get => _resolutionWidth;
            set => _resolutionWidth = value;
        }

        /// <summary>
        /// 缩放分辨率,高(2K分辨率高)
        /// </summary>
        public int ResolutionHeight
        {
            get => _resolutionHeight;
            set => _resolutionHeight = value;
        }

        /// <summary>
        /// 修复状态
        /// </summary>
        public RepairType RepairType
        {
            get => _repairType;
            set => _repairType = value;
        }

        
        public int Sid
        {
            get => _sid;
            set => _sid = value;
        }

        public FileEnhance LastTimeFileEnhance
        {
            get => _lastTimeFileEnhance;
            set => _lastTimeFileEnhance = value;
        }

        /// <summary>
        /// 持续时间
        /// </summary>
        public string DurationTime
        {
            get => _durationTime;
            set => _durationTime = value;
        }

        public event EventHandler Drop;

        public event EventHandler HistoryChanged;

        /// <summary>
        /// 云端预检对象 Key
        /// </summary>
        public string CloudObjectKey
        {
            get => _cloudObjectKey;
            set => _cloudObjectKey = value;
        }

        /// <summary>
        /// 云端增强任务ID
        /// </summary>
        public string CloudJobId
        {
            get => _cloudJobId;
            set => _cloudJobId = value;
        }

        /// <summary>
        /// 云端预增ID
        /// </summary>
        public string CloudPreId
        {
            get => _cloudPreId;
            set => _cloudPreId = value;
        }

        /// <summary>
        /// 云端试增ID
        /// </summary>
        public string CloudTryId
        {
            get => _cloudTryId;
            set => _cloudTryId = value;
        }

        /// <summary>
        /// 云端导出文件URL
        /// </summary>
        public string CloudExportUrl
        {
            get => _cloudExportUrl;
            set => _cloudExportUrl = value;
        }

        /// <summary>
        /// 云端输出文件大小
        /// </summary>
        public long CloudOutputFileSize
        {
            get => _cloudOutputFileSize;
            set => _cloudOutputFileSize = value;
        }

        /// <summary>
        /// 是否已降级到本地增强
        /// </summary>
        public bool IsCloudFallbackLocalResult
        {
            get => _isCloudFallbackLocalResult;
            set => _isCloudFallbackLocalResult = value;
        }

        /// <summary>
        /// 进度是否有变更
        /// </summary>
        /// <param name="progress"></param>
        public virtual void UpdateProgress(double progress)
        {
            // Any value at or above 100 counts as finished and clears IsRepairFileItemRepairing.
            // Values below 100 leave that flag as it is, so a caller must set it to true itself
            // when work starts.
            this.Progress = progress;
            if (this.Progress>=100)
            {
                this.IsRepairFileItemRepairing = false;
            }
            // Raised on every call, even if the value did not change. This is the only place
            // Progress notifies, so overrides should keep the call.
            this.OnPropertyChanged("Progress");
        }

        /// <summary>
        /// 视频增强-保存或更新历史记录
        /// </summary>
        public void SaveCloudEnhanceHistory()
        {
            // Passes this whole object, not a copy of selected fields, to the singleton history
            // store. Key and the cloud identifiers should be set before calling.
            Helper.RepairHistoryStore.Instance.AddOrUpdate(this);
        }

        public void InitVideoEnhanceVm()
        {
            // Each call builds a new view model bound to this file and replaces any earlier one.
            // State held by the old view model is not carried over.
            VideoFileEnhancePreviewVm = new VideoFileEnhancePreviewVM(this);
        }

        private bool _isStartPreviewRepair;

        /// <summary>
        /// The progress is running
        /// </summary>
        public bool IsRepairFileItemRepairing { get; set; }

        /// <summary>
        /// How many times larger the result is: the multiplier, at least 1
        /// </summary>
        public int Scale => Math.Max((int)Multiplier, 1);

        /// <summary>
        /// The enhanced result shown in the preview
        /// </summary>
        public string PreviewLocalPath { get; set; }

        /// <summary>
        /// Where the engine wrote the exported result
        /// </summary>
        public string OutPutPath { get; set; }

        public string FailedReason { get; set; }

        /// <summary>
        /// The file is the one being previewed
        /// </summary>
        public bool IsStartPreviewRepair
        {
            get => _isStartPreviewRepair;
            // Unlike most properties here it goes through the inherited SetValue, so bound views
            // can react when the previewed file changes.
            set => SetValue(ref _isStartPreviewRepair, value);
        }

        public bool IsEmptyPreview { get; set; }

        /// <summary>
        /// Defaults to true, so the preview edit box is available until something turns it off.
        /// </summary>
        public bool CanPreViewRepairEditBox { get; set; } = true;

        /// <summary>
        /// The demo file can't be chosen
        /// </summary>
        public bool IsDisabled { get; set; }

        /// <summary>
        /// Both success (ComlpeteToPreView) and Fail count as finished. IsSuccess below accepts
        /// only the first, and neither reads EnhanceStatus.
        /// </summary>
        public bool IsProcessCompleted => PreRepairStatus == PreRepairStatus.ComlpeteToPreView || PreRepairStatus == PreRepairStatus.Fail;

        public bool IsSuccess => PreRepairStatus == PreRepairStatus.ComlpeteToPreView;

        /// <summary>
        /// Checks the disk on every read, so the result can change without any notification.
        /// File.Exists returns false rather than throwing for a null or empty path.
        /// </summary>
        public bool CanPreView => System.IO.File.Exists(PreviewLocalPath);

        /// <summary>
        /// Exports beside the original: the name gets "-fixed"
        /// </summary>
        public void TryToFixFileName()
        {
            // Extension is appended as is, so it has to carry its leading dot. Example: ExportDir
            // "D:\out", FileWithOutFileName "clip" and Extension ".mp4" give
            // "D:\out\clip-fixed.mp4". Path.Combine throws if ExportDir is null.
            ExportPath = System.IO.Path.Combine(ExportDir, $"{FileWithOutFileName}-fixed{Extension}");
        }

        /// <summary>
        /// The AI pages' file state: its progress, first bytes, error, check result and what its task costs
        /// </summary>
        public ProgressInfo ProgressInfo { get; set; }

        public string Format { get; set; }

        public FileErrorType ErrorType { get; set; }

        /// <summary>
        /// Stored as a raw int, with no enum to say which values are valid.
        /// </summary>
        public int CheckType { get; set; }

        public CostType Cost { get; set; }

        /// <summary>
        /// Counter kept alongside Cost for the AI pages. Nothing in this class changes it.
        /// </summary>
        public int UseCount { get; set; }

        /// <summary>
        /// The kind of picture (portrait, anime or other) that picks the cloud model
        /// </summary>
        public ThumbnailType ThumbnailType { get; set; }

        /// <summary>
        /// The downloaded slices of the cloud model, by name
        /// </summary>
        public Dictionary<string, List<ModelSlice>> CacheSliceDic { get; set; }

        /// <summary>
        /// 1 when the inner model made the result after the cloud refused
        /// </summary>
        public int CloudOrInnerModuelNum { get; set; }

        public bool IsShow { get; set; }

        /// <summary>
        /// Tracked apart from PreRepairStatus, and none of the computed flags here read it, so both
        /// must be updated where each one matters.
        /// </summary>
        public PreRepairStatus EnhanceStatus { get; set; }

        /// <summary>
        /// The file's path below the folder it was added with
        /// </summary>
        public string SplitPath { get; set; } = string.Empty;

        /// <summary>
        /// SplitPath with the separators of this system
        /// </summary>
        public string SplitPathToParts()
        {
            // Splits on both slash kinds and lets Path.Combine rejoin the parts with this system's
            // separator. Example: "a/b\c" becomes "a\b\c" on Windows. Empty segments from leading
            // or doubled separators are dropped by Combine, so "/a//b" gives "a\b". An empty
            // SplitPath gives "", and a null one throws.
            return System.IO.Path.Combine(SplitPath.Split('/', '\\'));
        }
    }

    /// <summary>
    /// Normal is the first member and so the default for a file whose picture type was never set.
    /// </summary>
    public enum ThumbnailType
    {
        Normal,
        Portrait,
        Anime
    }

    /// <summary>
    /// A part of a cloud model file: its address and byte range
    /// </summary>
    public class ModelSlice
    {
        /// <summary>
        /// Where this slice is fetched from. Start and End give its byte range within the model
        /// file, and the slices are grouped per model name in CacheSliceDic.
        /// </summary>
        public string FilePath { get; set; }

        public long Start { get; set; }

        public long End { get; set; }
    }
}
