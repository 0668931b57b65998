using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Windows4FendaToFileRepair.Helper
{
    public class AsposeHelper
    {
        /// <summary>
        /// Resolved once, when the type is initialised from AppConfigHelper.
        /// </summary>
        static readonly string DownloadRootDir = Path.Combine(AppConfigHelper.Instance.RootDir, "aspose");
        static readonly object Lock = new object();
        static AsposeHelper _instance;
        /// <summary>
        /// Lazily created singleton. Every read takes the lock, including reads after creation.
        /// </summary>
        public static AsposeHelper Instance
        {
            get
            {
                lock (Lock)
                {
                    if (_instance == null)
                        _instance = new AsposeHelper();
                }
                return _instance;
            }
        }


        // "TsDocument <file>" exits with 0 when the document opens and has pages;
        // "TsDocument <file> <outDir>" writes its first page to <outDir>\<file name>.png.
        public bool CanFileBeOpened(string filePath, string secondParameter = null)
        {
            if (secondParameter == null)
            {
                return RunTsDocument(filePath) == 0;
            }
            // Here the exit code is ignored. Success depends only on the PNG existing.
            RunTsDocument(filePath, secondParameter);
            return File.Exists(Path.Combine(secondParameter, Path.GetFileName(filePath) + ".png"));
        }

        // The formats that TsDocument reads
        private static readonly string[] CheckedExtensions = { ".doc", ".docx", ".xls", ".xlsx", ".ppt", ".pptx", ".pdf" };

        public static bool CanCheck(string filePath)
        {
            // Case-insensitive match, so ".PDF" is accepted. A path with no extension yields ""
            // and never matches.
            return CheckedExtensions.Contains(Path.GetExtension(filePath), StringComparer.OrdinalIgnoreCase);
        }

        // TsDocument exits with the number of pages (sheets, slides), 0 when it can't tell within 10 seconds.
        public int GetFileCount(string filePath)
        {
            return RunTsDocument("--option=--pagecount", "--passwordEntry=10", "--filePath=" + filePath);
        }

        private static int RunTsDocument(params string[] arguments)
        {
            // Each array element becomes one argument, so a path containing spaces stays a single
            // argument.
            var startInfo = new ProcessStartInfo(Path.Combine(DownloadRootDir, "TsDocument"), arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using (var process = Process.Start(startInfo))
            {
                // No timeout, so the caller blocks until TsDocument exits.
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
