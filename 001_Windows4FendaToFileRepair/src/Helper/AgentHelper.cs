using System;
using System.IO;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Folders and files that the repair engines work in.
    /// </summary>
    public static class AgentHelper
    {
        private static readonly string WorkDirectory = Path.Combine(Path.GetTempPath(), "Windows4FendaToFileRepair");

        /// <summary>
        /// Frames that the engine repairs of a video for its preview.
        /// </summary>
        public const int DemoFrameNumber = 300;

        /// <summary>
        /// Output folder of one repair of a file; older repairs of the file stand beside it.
        /// </summary>
        public static string CreatDictory(FileRepairType type, FileRepair file)
        {
            return Path.Combine(WorkDirectory, type.ToString(), file.Id.ToString("N"), string.IsNullOrEmpty(file.BatchId) ? "0" : file.BatchId);
        }

        public static string CreatSavePath()
        {
            return Directory.CreateDirectory(Path.Combine(WorkDirectory, "Save")).FullName;
        }

        public static Tuple<string> GetVideoFramesDirectory(string videoFile, string extension, bool isPreView)
        {
            return Tuple.Create(Path.Combine(WorkDirectory, isPreView ? "Preview" : "Frames", Path.GetFileNameWithoutExtension(videoFile) + extension.Replace('.', '_')));
        }

        /// <summary>
        /// Records what a general repair left in its output folder.
        /// </summary>
        public static void managementTranscodingDrity(string directory, string fileCount, int function, int errorCode, int progress)
        {
            LogHelper.LogInstance.WriteLog($"function {function}: {fileCount} files in {directory}, error {errorCode}, progress {progress}");
        }

        public static GetMediaInfos GetMediaTypeInformation(string file)
        {
            var info = new FileInfo(file);
            return new GetMediaInfos { VidoFileName = info.Name, VidoFileType = info.Extension, VidoFileSize = info.Exists ? info.Length : 0 };
        }

        public static MediaInfo GetMediaDurationAndResolution(string file)
        {
            var meta = NamedPipeRepairVideo.Instance.GetVideoMetaInfo(file);
            return new MediaInfo { Duration = meta.duration, Width = meta.width, Height = meta.height };
        }

        /// <summary>
        /// How far (in percent) the sample's resolution matches the file's; 0 when either is unknown.
        /// </summary>
        public static int compareResolution(MediaInfo mediaInfo, FileRepair file)
        {
            long sample = (long)mediaInfo.Width * mediaInfo.Height, damaged = (long)file.ResolutionSize.Width * file.ResolutionSize.Height;
            return sample <= 0 || damaged <= 0 ? 0 : (int)(100 * Math.Min(sample, damaged) / Math.Max(sample, damaged));
        }

        /// <summary>
        /// Folder for the engine's result and log files.
        /// </summary>
        public static string CreateResultPath()
        {
            return Directory.CreateDirectory(Path.Combine(WorkDirectory, "Result")).FullName;
        }

        /// <summary>
        /// Output folder of one file's general repair.
        /// </summary>
        public static string GeneralDirectory(string source, Guid id, string format, string batchId)
        {
            return Path.Combine(WorkDirectory, "General", format, batchId ?? string.Empty, id.ToString("N"));
        }

        public static string ExtensionMapFormat(string extension)
        {
            return extension.TrimStart('.').ToLowerInvariant();
        }

        public static void CreateOutputFolder(string path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Tells the engine which file is the sample and which the damaged one, one path a line.
        /// </summary>
        public static string CreateSampleMarkTxt(string sampleFile, string corruptedFile)
        {
            return sampleFile + Environment.NewLine + corruptedFile;
        }
    }
}

namespace Windows4FendaToFileRepair.Helper
{
    public enum FileRepairType
    {
        General
    }

    public class GetMediaInfos
    {
        public string VidoFileName { get; set; }

        public string VidoFileType { get; set; }

        public long VidoFileSize { get; set; }
    }

    public class MediaInfo
    {
        public long Duration { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }
    }
}
