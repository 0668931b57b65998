/*
 * Turns a batch of repair files into log and report strings, and answers which export formats and
 * repair page apply to a file. Per-file results come from CommonData.GetAddLogInfo(), which pairs
 * each file path with a byte status; LogDic, keyed by extension, supplies display names. AddLog
 * groups successful files by type and sends one line through HttpLogSingleton. The two Decodable
 * methods build a compact JSON summary in the same way and differ only in what they return when
 * the batch is not finished. The page type passed to the constructor chooses the section text, the
 * failure text and the remapping in GetRepairType.
 */
#region
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.ViewModels;
using Windows4FendaToFileRepair.Views;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
#endregion

namespace Windows4FendaToFileRepair.Helper;

public partial class RepairViewModelController
{
    /// <summary>
    /// Fixed for the lifetime of the controller; every page-dependent branch below reads this
    /// value.
    /// </summary>
    private readonly RepairType _repairType;

    public RepairViewModelController(RepairType repairType)
    {
        _repairType = repairType;
    }

    public string GetGaRepairDecodableResult(FileRepair file)
    {
        string obj = "Undefined";
        string result = obj switch
        {
            "Restored" => GetTrackLogConstant.Restored,
            "FilterNone" => GetTrackLogConstant.FilterNone,
            "Filter4K" => GetTrackLogConstant.Filter4K,
            "FilterNone4K" => GetTrackLogConstant.FilterNone4K,
            "FilterInvalid" => GetTrackLogConstant.FilterInvalid,
            "FilterValid" => GetTrackLogConstant.FilterValid,
            "FilterPhotoInvalid" => GetTrackLogConstant.FilterPhotoInvalid,
            _ => GetTrackLogConstant.Undefined,
        };
        return result;
    }

    /// <summary>
    /// Reports only files whose status byte is 1. If nothing qualifies, or
    /// LogicController.IsAddLog() is false, nothing is sent.
    /// </summary>
    public void AddLog(List<string> repairFiles, int errorCode)
    {
        string text = "";
        List<string> list = new List<string>();
        // Local copy of the status entries for the given paths, so the shared CommonData source is
        // left untouched.
        Dictionary<string, byte> dictionary = new Dictionary<string, byte>();
        (from v in CommonData.GetAddLogInfo()
            where repairFiles.Contains(v.Key)
            select v).ToList().ForEach(delegate(KeyValuePair<string, byte> entry)
        {
            dictionary.Add(entry.Key, entry.Value);
        });
        // Iterating over a ToList snapshot is what allows entries to be removed from the
        // dictionary inside the loop.
        foreach (var item in dictionary.ToList())
        {
            // Status 1 counts toward the logged types. An extension found in LogDic is logged
            // under its mapped name, and any other extension is logged as the raw extension.
            if (item.Value == 1)
            {
                string extension = Path.GetExtension(item.Key);
                if (LogDic.ContainsKey(extension))
                {
                    list.Add(LogDic[extension]);
                }
                else
                {
                    list.Add(extension);
                }
            }
            // Every visited entry is removed, whatever its status, so the local dictionary is
            // empty after the loop.
            dictionary.Remove(item.Key);
        }
        // Counts each name. For example, the names MP4, MP4 and MOV give "MP4(2),MOV(1)", with
        // groups in order of first appearance.
        string fileTypes = string.Join(",", list.GroupBy((string v) => v).Select((IGrouping<string, string> v) => $"{v.Key}({v.Count()})"));
        if (!string.IsNullOrEmpty(fileTypes) && LogicController.IsAddLog())
        {
            string sectionScheme = "";
            // Page types not listed here leave sectionScheme empty, so the log line then starts
            // directly with "Detail:".
            switch (_repairType)
            {
                case RepairType.RepairVideoPage:
                    sectionScheme = VideoTrackLogSegmentText.GetSectionScheme(text);
                    break;
                case RepairType.RepairAudioPage:
                    sectionScheme = AudioTrackLogSegmentText.GetSectionScheme(text);
                    break;
                case RepairType.RepairPhotoPage:
                    sectionScheme = PhotoTrackLogSegmentText.GetSectionScheme(text);
                    break;
                case RepairType.RepairFilePage:
                    sectionScheme = FileTrackLogSegmentText.GetSectionScheme(text);
                    break;
                case RepairType.GAFileRepairPage:
                    sectionScheme = GetGaRepairDecodableResult(repairFiles.Select(v => new FileRepair(v, _repairType)).FirstOrDefault() ?? new FileRepair("", RepairType.GAFileRepairPage));
                    break;
                case RepairType.ZipPage:
                    sectionScheme = ZipTrackLogSegmentText.GetSectionScheme(text);
                    break;
                case RepairType.RepairAppPage:
                    sectionScheme = AppTrackLogSegmentText.GetSectionScheme(text);
                    break;
                case RepairType.RepairTraceFilePage:
                    sectionScheme = TraceTrackLogSegmentText.GetSectionScheme(text);
                    break;
            }
            // The payload serializes as {"fileType":"...","errorCode":n}, using the anonymous
            // type's property names.
            HttpLogSingleton.GetInstance().AddLog(sectionScheme + "Detail:" + JsonConvert.SerializeObject(new { fileType = fileTypes, errorCode }));
        }
    }

    public List<RepairExportConvertFormat> GetAllExportConvertFormats()
    {
        return ExportConvertFormats.ExportFormats;
    }

    /// <summary>
    /// Uses the position of the currently selected option in this file's option list as the number
    /// of leading ExportFormats entries to drop. If the option is missing, IndexOf returns -1 and
    /// Skip(-1) returns the whole list.
    /// </summary>
    public List<RepairExportConvertFormat> GetSupportedExportConvertFormats(FileRepair file)
    {
        // Example: for a video file with AVI selected, the index is 2, so the first two
        // ExportFormats entries are skipped.
        int index = GetExportConvertFormatOptions(file).IndexOf(LogicController.GetExportConvertFormatOption());
        return ExportConvertFormats.ExportFormats.Skip(index).ToList();
    }

    /// <summary>
    /// The enum name is lower-cased and prefixed with a dot, so AVI becomes ".avi" and matches the
    /// ".av" prefix.
    /// </summary>
    public bool IsVideoExportConvertFormat(FileExtension fileExtension)
    {
        string extension = "." + fileExtension.ToString().ToLower();
        return extension != null && extension.StartsWith(".av");
    }

    /// <summary>
    /// Matches any enum name that starts with J, such as JPG and JPEG.
    /// </summary>
    public bool IsPhotoExportConvertFormat(FileExtension fileExtension)
    {
        string extension = "." + fileExtension.ToString().ToLower();
        return extension != null && extension.StartsWith(".j");
    }

    /// <summary>
    /// Only enum names that start with "wav" count as audio.
    /// </summary>
    public bool IsAudioExportConvertFormat(FileExtension fileExtension)
    {
        string extension = "." + fileExtension.ToString().ToLower();
        return extension != null && extension.StartsWith(".wav");
    }

    /// <summary>
    /// The checks run in order video, photo, audio, so the first matching family decides the list.
    /// KeepOriginalFormat is always at index 0, which GetSupportedExportConvertFormats relies on
    /// when turning the selected option into a skip count.
    /// </summary>
    public List<ExportConvertFormatOption> GetExportConvertFormatOptions(FileRepair file)
    {
        if (IsVideoExportConvertFormat(file.FileExtension))
        {
            return new List<ExportConvertFormatOption>
            {
                ExportConvertFormatOption.KeepOriginalFormat,
                ExportConvertFormatOption.MP4,
                ExportConvertFormatOption.AVI,
                ExportConvertFormatOption.W4V,
                ExportConvertFormatOption.WMV,
                ExportConvertFormatOption.MKV,
                ExportConvertFormatOption.MP4H265,
                ExportConvertFormatOption.MP4AV1
            };
        }
        if (IsPhotoExportConvertFormat(file.FileExtension))
        {
            return new List<ExportConvertFormatOption>
            {
                ExportConvertFormatOption.KeepOriginalFormat,
                ExportConvertFormatOption.JPG,
                ExportConvertFormatOption.JPEG,
                ExportConvertFormatOption.PNG,
                ExportConvertFormatOption.BMP
            };
        }
        if (IsAudioExportConvertFormat(file.FileExtension))
        {
            return new List<ExportConvertFormatOption>
            {
                ExportConvertFormatOption.KeepOriginalFormat,
                ExportConvertFormatOption.WAV,
                ExportConvertFormatOption.MP3
            };
        }
        // Fallback for any other extension: the options of all families in one list. It contains
        // MOV, which the video list does not.
        return new List<ExportConvertFormatOption>
        {
            ExportConvertFormatOption.KeepOriginalFormat,
            ExportConvertFormatOption.MP4,
            ExportConvertFormatOption.AVI,
            ExportConvertFormatOption.W4V,
            ExportConvertFormatOption.MOV,
            ExportConvertFormatOption.JPG,
            ExportConvertFormatOption.JPEG,
            ExportConvertFormatOption.PNG,
            ExportConvertFormatOption.BMP,
            ExportConvertFormatOption.WAV,
            ExportConvertFormatOption.MP3
        };
    }

    /// <summary>
    /// Every page other than video, audio and photo is always an export target.
    /// </summary>
    public bool IsExportConvertTargetFile(FileRepair file)
    {
        if (!(_repairType is RepairType.RepairVideoPage or RepairType.RepairAudioPage or RepairType.RepairPhotoPage))
        {
            return true;
        }
        // On those three pages a file qualifies only if it has a positive size, IsHeadershowExport
        // is not false, and the file was not filtered as 三星防伪视频.
        if (file is { FileSize: > 0L, IsHeadershowExport: not false })
        {
            return file.FilterResultType != FilterResultType.三星防伪视频;
        }
        return false;
    }

    /// <summary>
    /// Counts paths ending in .lcvideo or .mov, ignoring case. Example: ["a.MOV", "b.lcvideo",
    /// "c.txt"] gives 2.
    /// </summary>
    public int GetRepairFileNum(List<string> repairFiles)
    {
        List<string> list = repairFiles.Where((string v) => v.ToLower().EndsWith(".lcvideo")).ToList();
        List<string> list2 = repairFiles.Where((string v) => v.ToLower().EndsWith(".mov") && !v.ToLower().EndsWith(".lcvideo")).ToList();
        return list.Count + list2.Count;
    }

    /// <summary>
    /// Keeps the page's own type unless LcFileUtils reports at least one LC file; then the type is
    /// remapped by the switch below.
    /// </summary>
    public RepairType GetRepairType(List<string> repairFiles)
    {
        // Task.Result blocks the caller until classification finishes; later reads of .Result
        // reuse the finished task.
        Task<LcFileClassifyResult> filesType = LcFileUtils.GetFilesType(repairFiles);
        if (!filesType.Result.HasLC)
        {
            return _repairType;
        }
        if (!filesType.Result.HasLC || filesType.Result.LCFiles.Count <= 0)
        {
            return _repairType;
        }
        // With LC files present, video and GA pages go to FreeLRPreView and the file page goes to
        // PhotoListPage. Every other page falls to RepairVideoPage.
        return _repairType switch
        {
            RepairType.RepairVideoPage => RepairType.FreeLRPreView,
            RepairType.GAFileRepairPage => RepairType.FreeLRPreView,
            RepairType.RepairFilePage => RepairType.PhotoListPage,
            _ => RepairType.RepairVideoPage,
        };
    }

    /// <summary>
    /// Moves a file's displayed stage to Repairing only if it is still repairing after three
    /// seconds, so quick repairs never show that stage.
    /// </summary>
    public async Task DelayUpdateRepairProcessStageAsync(FileRepair file, CancellationToken cancellationToken)
    {
        // If the token is cancelled during the wait, Task.Delay throws and the stage is not
        // touched.
        await Task.Delay(3000, cancellationToken);
        if (file.RepairStatus == RepairStatus.Repairing)
        {
            file.RepairProcessStage = RepairProcessStage.Repairing;
        }
    }

    public void DebugRepairState(FileRepair file, string action)
    {
        Console.WriteLine();
    }

    /// <summary>
    /// Builds the summary only for a finished batch: non-empty, every file Completed and none
    /// Cancelled. Otherwise it returns an empty string.
    /// </summary>
    public string GetUnrepairedFilesDecodable(ObservableCollection<FileRepair> tryRepairedFiles)
    {
        if (tryRepairedFiles.Count == 0)
        {
            return string.Empty;
        }
        if (!tryRepairedFiles.All((FileRepair v) => v.RepairStatus == RepairStatus.Completed))
        {
            return string.Empty;
        }
        if (tryRepairedFiles.Any((FileRepair v) => v.RepairProcessStage == RepairProcessStage.Cancelled))
        {
            return string.Empty;
        }
        // Keeps only the status entries whose path belongs to this batch. Files with no entry do
        // not appear in the JSON.
        List<KeyValuePair<string, byte>> list = CommonData.GetAddLogInfo().Where((KeyValuePair<string, byte> v) => tryRepairedFiles.Any((FileRepair f) => f.FilePath == v.Key))
            .ToList();
        JObject jObject = new JObject();
        // Status 0 entries are split by whether LogDic knows the extension: known ones fill
        // "Failed" and unknown ones fill "FailedCode2". When export conversion is enabled, both
        // lists use the 乱序切片 description followed by " MP4" instead.
        List<string> source = (from v in list
            where v.Value == 0
            select v.Key).ToList();
        List<string> list2 = source.Where((string v) => LogDic.ContainsKey(Path.GetExtension(v))).Select(delegate(string v)
        {
            string extension = Path.GetExtension(v);
            if (!LogicController.IsExportConvertEnabled())
            {
                return extension;
            }
            return AppTrackLogSupportedPaidExtension.乱序切片.GetDescription() + " MP4";
        }).ToList();
        // Status 3 entries are only tested for presence. However many there are, "FailedCode1"
        // holds the single constant text once.
        List<string> list3 = (from v in list
            where v.Value == 3
            select v.Key).Select((string v) => FileTrackLogSegmentText.长宽或帧率为0失败).ToList();
        // For an unknown extension, the failure text comes from the page type; any page other than
        // video, audio or photo uses the FileTrackLogSegmentText text.
        List<string> list4 = source.Where((string v) => !LogDic.ContainsKey(Path.GetExtension(v))).Select(delegate(string v)
        {
            string result = ((_repairType == RepairType.RepairVideoPage) ? VideoTrackLogSegmentText.常规修复失败 : ((_repairType == RepairType.RepairAudioPage) ? AudioTrackLogSegmentText.常规修复失败 : ((_repairType != RepairType.RepairPhotoPage) ? FileTrackLogSegmentText.常规修复失败 : PhotoTrackLogSegmentText.常规修复失败)));
            if (LogicController.IsExportConvertEnabled())
            {
                result = AppTrackLogSupportedPaidExtension.乱序切片.GetDescription() + " MP4";
            }
            return result;
        }).ToList();
        if (list2.Any())
        {
            jObject["Failed"] = string.Join(",", list2);
        }
        if (list3.Any())
        {
            jObject["FailedCode1"] = FileTrackLogSegmentText.长宽或帧率为0失败;
        }
        if (list4.Any())
        {
            jObject["FailedCode2"] = string.Join(",", list4);
        }
        // Status 1 entries, keyed by display name with the file extension as value. Because the
        // key is the name, several files of one type collapse into one entry.
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        foreach (KeyValuePair<string, byte> item in list.Where((KeyValuePair<string, byte> v) => v.Value == 1))
        {
            string extension2 = Path.GetExtension(item.Key);
            string name = extension2;
            if (LogDic.ContainsKey(extension2))
            {
                name = LogDic[extension2];
            }
            // A name of MP4, AVI or MKV reached from an extension other than those three
            // descriptions is prefixed with the 乱序切片 description and a dash, which keeps it apart
            // from a plain container of that name.
            if ((name == "MP4" || name == "AVI" || name == "MKV") && extension2 != AppTrackLogSupportedPaidExtension.MP4.GetDescription() && extension2 != AppTrackLogSupportedPaidExtension.AVI.GetDescription() && extension2 != AppTrackLogSupportedPaidExtension.MKV.GetDescription())
            {
                name = AppTrackLogSupportedPaidExtension.乱序切片.GetDescription() + "-" + name;
            }
            // This check and the cropping check below depend only on the batch's paths, so every
            // successful entry receives the same suffixes. More than one .mov/.lcvideo file in the
            // batch adds the 分组修复 suffix.
            if (GetRepairFileNum(tryRepairedFiles.Select((FileRepair v) => v.FilePath).ToList()) > 1)
            {
                name += AppTrackLogSupportedPaidExtension.分组修复.GetDescription();
            }
            if (IsFileBeenCropped(tryRepairedFiles.Select((FileRepair v) => v.FilePath).ToList()))
            {
                name += AppTrackLogSupportedPaidExtension.画幅条框裁切.GetDescription();
            }
            // On a repeated name, the first extension stored is kept unless it is empty.
            if (!dictionary.ContainsKey(name))
            {
                dictionary[name] = extension2;
            }
            else
            {
                string existing = (string)dictionary[name];
                dictionary[name] = !string.IsNullOrEmpty(existing) ? existing : extension2;
            }
        }
        // Always written, even when empty ({}), whereas the failure keys appear only when they
        // have entries.
        jObject["SingleRepairSuccessed"] = JObject.FromObject(dictionary);
        // Status 2 entries are grouped by LogDic name only, with no prefix or suffix, and use the
        // same keep-first rule for repeated names.
        Dictionary<string, string> dictionary2 = new Dictionary<string, string>();
        foreach (KeyValuePair<string, byte> item in list.Where((KeyValuePair<string, byte> v) => v.Value == 2))
        {
            string extension3 = Path.GetExtension(item.Key);
            string value = extension3;
            if (LogDic.ContainsKey(extension3))
            {
                value = LogDic[extension3];
            }
            if (!dictionary2.ContainsKey(value))
            {
                dictionary2[value] = extension3;
            }
            else
            {
                string existing = dictionary2[value];
                dictionary2[value] = !string.IsNullOrEmpty(existing) ? existing : extension3;
            }
        }
        jObject["BatchRepairSuccessed"] = JObject.FromObject(dictionary2);
        // Formatting.None produces single-line JSON with no whitespace.
        return jObject.ToString(Newtonsoft.Json.Formatting.None);
    }

    /// <summary>
    /// Builds the same JSON as GetUnrepairedFilesDecodable from the same status entries. The only
    /// difference is that an unfinished, empty or cancelled batch returns "-1" instead of an empty
    /// string.
    /// </summary>
    public string GetSaveFilesDecodable(ObservableCollection<FileRepair> tryRepairedFiles)
    {
        // "-1" marks that no summary was produced; callers can tell it apart from a real JSON
        // object.
        if (tryRepairedFiles.Count == 0)
        {
            return "-1";
        }
        if (!tryRepairedFiles.All((FileRepair v) => v.RepairStatus == RepairStatus.Completed))
        {
            return "-1";
        }
        if (tryRepairedFiles.Any((FileRepair v) => v.RepairProcessStage == RepairProcessStage.Cancelled))
        {
            return "-1";
        }
        // From here on the steps match GetUnrepairedFilesDecodable one for one, so a change to the
        // JSON layout must be made in both methods.
        List<KeyValuePair<string, byte>> list = CommonData.GetAddLogInfo().Where((KeyValuePair<string, byte> v) => tryRepairedFiles.Any((FileRepair f) => f.FilePath == v.Key))
            .ToList();
        JObject jObject = new JObject();
        List<string> source = (from v in list
            where v.Value == 0
            select v.Key).ToList();
        List<string> list2 = source.Where((string v) => LogDic.ContainsKey(Path.GetExtension(v))).Select(delegate(string v)
        {
            string extension = Path.GetExtension(v);
            if (!LogicController.IsExportConvertEnabled())
            {
                return extension;
            }
            return AppTrackLogSupportedPaidExtension.乱序切片.GetDescription() + " MP4";
        }).ToList();
        List<string> list3 = (from v in list
            where v.Value == 3
            select v.Key).Select((string v) => FileTrackLogSegmentText.长宽或帧率为0失败).ToList();
        List<string> list4 = source.Where((string v) => !LogDic.ContainsKey(Path.GetExtension(v))).Select(delegate(string v)
        {
            string result = ((_repairType == RepairType.RepairVideoPage) ? VideoTrackLogSegmentText.常规修复失败 : ((_repairType == RepairType.RepairAudioPage) ? AudioTrackLogSegmentText.常规修复失败 : ((_repairType != RepairType.RepairPhotoPage) ? FileTrackLogSegmentText.常规修复失败 : PhotoTrackLogSegmentText.常规修复失败)));
            if (LogicController.IsExportConvertEnabled())
            {
                result = AppTrackLogSupportedPaidExtension.乱序切片.GetDescription() + " MP4";
            }
            return result;
        }).ToList();
        if (list2.Any())
        {
            jObject["Failed"] = string.Join(",", list2);
        }
        if (list3.Any())
        {
            jObject["FailedCode1"] = FileTrackLogSegmentText.长宽或帧率为0失败;
        }
        if (list4.Any())
        {
            jObject["FailedCode2"] = string.Join(",", list4);
        }
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        foreach (KeyValuePair<string, byte> item in list.Where((KeyValuePair<string, byte> v) => v.Value == 1))
        {
            string extension2 = Path.GetExtension(item.Key);
            string name = extension2;
            if (LogDic.ContainsKey(extension2))
            {
                name = LogDic[extension2];
            }
            if ((name == "MP4" || name == "AVI" || name == "MKV") && extension2 != AppTrackLogSupportedPaidExtension.MP4.GetDescription() && extension2 != AppTrackLogSupportedPaidExtension.AVI.GetDescription() && extension2 != AppTrackLogSupportedPaidExtension.MKV.GetDescription())
            {
                name = AppTrackLogSupportedPaidExtension.乱序切片.GetDescription() + "-" + name;
            }
            if (GetRepairFileNum(tryRepairedFiles.Select((FileRepair v) => v.FilePath).ToList()) > 1)
            {
                name += AppTrackLogSupportedPaidExtension.分组修复.GetDescription();
            }
            if (IsFileBeenCropped(tryRepairedFiles.Select((FileRepair v) => v.FilePath).ToList()))
            {
                name += AppTrackLogSupportedPaidExtension.画幅条框裁切.GetDescription();
            }
            if (!dictionary.ContainsKey(name))
            {
                dictionary[name] = extension2;
            }
            else
            {
                string existing = (string)dictionary[name];
                dictionary[name] = !string.IsNullOrEmpty(existing) ? existing : extension2;
            }
        }
        jObject["SingleRepairSuccessed"] = JObject.FromObject(dictionary);
        Dictionary<string, string> dictionary2 = new Dictionary<string, string>();
        foreach (KeyValuePair<string, byte> item in list.Where((KeyValuePair<string, byte> v) => v.Value == 2))
        {
            string extension3 = Path.GetExtension(item.Key);
            string value = extension3;
            if (LogDic.ContainsKey(extension3))
            {
                value = LogDic[extension3];
            }
            if (!dictionary2.ContainsKey(value))
            {
                dictionary2[value] = extension3;
            }
            else
            {
                string existing = dictionary2[value];
                dictionary2[value] = !string.IsNullOrEmpty(existing) ? existing : extension3;
            }
        }
        jObject["BatchRepairSuccessed"] = JObject.FromObject(dictionary2);
        return jObject.ToString(Newtonsoft.Json.Formatting.None);
    }
}
