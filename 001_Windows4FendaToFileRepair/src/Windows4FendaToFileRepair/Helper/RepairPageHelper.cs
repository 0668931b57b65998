using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CYSAREX.Language;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    // Small helpers that the repair pages call

    public static class ValueConvert<TTo, TFrom>
    {
        public static TTo Convert(ref TFrom value) => (TTo)System.Convert.ChangeType(value, typeof(TTo));
    }

    public static class CommonFlag
    {
        public const string OnHistoryRepairEntryForceExpand = "ForceExpand";
    }

    public static class CommonlanguageKey
    {
        public const string ExportConvertSaved = "ExportConvertSaved";
    }

    /// <summary>
    /// Texts and the pop-up window size that the repair pages read
    /// </summary>
    public class SdkManager
    {
        public static SdkManager Instance { get; } = new SdkManager();

        public SdkLanguage Language { get; } = new SdkLanguage();

        public PopWindowInfo PopWindowGuid { get; } = new PopWindowInfo();

        public class SdkLanguage
        {
            public bool TryGetValue(string key, out string value)
            {
                value = LanguageManager.Instance[key];
                return value != key;
            }
        }

        public class PopWindowInfo
        {
            // Width, height
            public double[] Size { get; } = { 900, 600 };
        }
    }

    /// <summary>
    /// The export format chosen for all files in the export box
    /// </summary>
    public class RepairExportBoxHelper
    {
        public static RepairExportBoxHelper Instance { get; } = new RepairExportBoxHelper();

        public static bool IsShowConvertFormatBox { get; set; }

        public string FormatDisplayNameKey { get; set; }

        public RepairExportConvertFormat FormatValueKey { get; set; }

        public void RecordGaSetting() => NLog.LogManager.GetLogger("GA").Info($"ExportFormat {FormatValueKey}");
    }

    public class DangerousFileChecker
    {
        public static DangerousFileChecker Instance { get; } = new DangerousFileChecker();

        /// <summary>
        /// The path with the characters that a file name can't hold replaced
        /// </summary>
        public string RenamePathForSpecialChars(string path)
        {
            string name = string.Concat(Path.GetFileName(path).Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c));
            return Path.Combine(Path.GetDirectoryName(path) ?? string.Empty, name);
        }
    }

    public static class FileFuncHelper
    {
        /// <summary>
        /// Whether the file is there and can be opened for writing
        /// </summary>
        public static bool CanWriteFileStream(string path)
        {
            try
            {
                using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    return true;
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }
    }

    public class RepairMode
    {
        public static RepairMode Instance { get; } = new RepairMode();

        /// <summary>
        /// Whether the folder is on the drive of the repair's temporary folder
        /// </summary>
        public bool IsSameStorage(string dir)
        {
            return string.Equals(Path.GetPathRoot(Path.GetFullPath(dir)), Path.GetPathRoot(Path.GetTempPath()), StringComparison.OrdinalIgnoreCase);
        }
    }

    public enum FileResult
    {
        None,
        Success,
        Failed,
        Ok = Success
    }

    /// <summary>
    /// The OCR tool of the PDF enhance, looked for beside the program
    /// </summary>
    public class PreloadAndDownLoader : IDisposable
    {
        public static PreloadAndDownLoader Instance { get; } = new PreloadAndDownLoader();

        public string PreLoadAndDownPath => Path.Combine(AppConfigHelper.Instance.RootDir, "ocr");

        public FileResult FileResult { get; private set; }

        public void Restart()
        {
            FileResult = Directory.Exists(PreLoadAndDownPath) ? FileResult.Success : FileResult.Failed;
        }

        public void Dispose()
        {
            FileResult = FileResult.None;
        }
    }

    public static class PdfEnhancer
    {
        public static FileVersionInfo GetOcrExeInfo(string path)
        {
            string exe = Directory.EnumerateFiles(path, "*.exe").FirstOrDefault();
            return exe == null ? null : FileVersionInfo.GetVersionInfo(exe);
        }
    }

    public static class FileFolderExtensions
    {
        /// <summary>
        /// Opens the folder of a file (a FileRepair or a path) in the file manager
        /// </summary>
        public static void TryOpenFileFolder(this object obj)
        {
            string path = obj is FileRepair file ? file.FilePath : obj as string;
            string dir = Path.GetDirectoryName(path ?? string.Empty);
            if (Directory.Exists(dir))
            {
                FileHelper.OpenInExplorer(dir);
            }
        }
    }
}
