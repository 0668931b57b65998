using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper;

/// <summary>
/// The repair of one file through the engine of the page's type
/// </summary>
public partial class RepairViewModelController
{
    // Track-log names of the extensions
    private static readonly Dictionary<string, string> LogDic = new(StringComparer.OrdinalIgnoreCase)
    {
        { ".mp4", "MP4" }, { ".avi", "AVI" }, { ".mkv", "MKV" }, { ".mov", "MOV" }
    };

    /// <summary>
    /// Raised when the repair of a file starts and when it ends
    /// </summary>
    public event EventHandler<FileRepair> VmEvent;

    /// <summary>
    /// A file waiting for the user may go on unless it is being repaired
    /// </summary>
    public bool CanAutomateInterFileDecision(FileRepair file, bool isSingle)
    {
        return !FileRepairHelper.GetRepairing(file);
    }

    /// <summary>
    /// Repairs the file through the engine, keeps its outputs and health reports and records it in the history.
    /// Gives whether the AI repair was used.
    /// </summary>
    public async Task<bool?> StartSingleRepairWithOptions(FileRepair file)
    {
        file.RepairStatus = RepairStatus.Repairing;
        file.GaStarTime = DateTime.Now;
        VmEvent?.Invoke(this, file);
        (List<string> outputs, int errorCode, RepairHealthReport after) = await Task.Run(() =>
        {
            file.BeforeRepairHealthReport ??= NamedPipeRepair.QueryRepairHealthReport(_repairType, file.FilePath);
            var files = RepairGeneral(file, out int code);
            var output = FileRepairHelper.GetRepairFile(files, file);
            file.BeforeRepairThumbPath ??= GetThumbPath(file.FilePath);
            file.ThumbPath = GetThumbPath(output);
            if (_repairType == RepairType.DocRepair && AsposeHelper.CanCheck(file.FilePath))
            {
                // A repaired document counts once TsDocument opens it
                file.FileDecode = output != null && AsposeHelper.Instance.CanFileBeOpened(output) ? FileDecode.Success : FileDecode.Failed;
                code = file.FileDecode == FileDecode.Success ? code : -1;
            }
            return (files, code, output == null ? null : NamedPipeRepair.QueryRepairHealthReport(_repairType, output));
        });
        if (file.RepairStatus == RepairStatus.None)
        {
            // Stopped meanwhile
            return file.IsUseAi;
        }
        bool success = errorCode == 0 && outputs.Count > 0;
        file.RepairFiles = outputs.Select(path => new FileRepair(path, _repairType) { Parent = file, RepairStatus = RepairStatus.Success }).ToList();
        file.RepairStatus = success ? RepairStatus.Success : RepairStatus.Failed;
        file.AfterRepairHealthReport = RepairHealthIssueMapper.EnsureAfterFallback(after, success, success, file.BeforeRepairHealthReport);
        RepairHealthIssueMapper.CopyBeforeIssuesWhenAfterIsAvailable(file.BeforeRepairHealthReport, file.AfterRepairHealthReport);
        file.GaEndTime = file.RepairDateTime = DateTime.Now;
        CommonData.GetAddLogInfo()[file.FilePath] = (byte)(success ? 1 : 0);
        FileRepairMgr.AddOrUpdate(file);
        VmEvent?.Invoke(this, file);
        return file.IsUseAi;
    }

    /// <summary>
    /// The file needs no repair: it is its own result
    /// </summary>
    public async Task HandleFileAlreadyIntact(FileRepair file)
    {
        // The report shows the file itself before and after, a video's frame taken off the UI thread
        file.ThumbPath = file.BeforeRepairThumbPath ??= await Task.Run(() => GetThumbPath(file.FilePath));
        file.RepairFiles = new List<FileRepair> { new FileRepair(file.FilePath, _repairType) { Parent = file, RepairStatus = RepairStatus.Success } };
        file.RepairStatus = RepairStatus.Success;
        file.AfterRepairHealthReport = file.BeforeRepairHealthReport;
        file.RepairDateTime = DateTime.Now;
        FileRepairMgr.AddOrUpdate(file);
        VmEvent?.Invoke(this, file);
    }

    // The report's picture of a file: a photo is its own, a video its first frame
    private string GetThumbPath(string path)
    {
        if (path == null)
            return null;
        return _repairType == RepairType.PhotoRepair ? path : _repairType == RepairType.VideoRepair ? FileRepairHelper.GetFirstFrame(path) : null;
    }

    private List<string> RepairGeneral(FileRepair file, out int errorCode)
    {
        string extension = file.Extension.TrimStart('.');
        switch (_repairType)
        {
            case RepairType.PhotoRepair:
                return NamedPipeRepairImage.Instance.RepairGeneralImage(file.FilePath, extension, file.BatchId, file.Id, out errorCode);
            case RepairType.DocRepair:
                return NamedPipeRepairDoc.Instance.RepairGeneralDoc(file.FilePath, extension, file.BatchId, file.Id, out errorCode);
            default:
                // Video, and audio, which the video engine repairs
                return NamedPipeRepairVideo.Instance.RepairGeneralVideo(file, out errorCode);
        }
    }

    /// <summary>
    /// Reads whether the files hold LC video (.lcvideo)
    /// </summary>
    private static class LcFileUtils
    {
        public static Task<LcFileClassifyResult> GetFilesType(List<string> files)
        {
            var lcFiles = files.Where(file => file.EndsWith(".lcvideo", StringComparison.OrdinalIgnoreCase)).ToList();
            return Task.FromResult(new LcFileClassifyResult { HasLC = lcFiles.Count > 0, LCFiles = lcFiles });
        }
    }

    public class LcFileClassifyResult
    {
        public bool HasLC { get; set; }

        public List<string> LCFiles { get; set; }
    }

    // The engines keep the frame size: no repaired file is cropped
    private bool IsFileBeenCropped(List<string> repairFiles)
    {
        return false;
    }
}
