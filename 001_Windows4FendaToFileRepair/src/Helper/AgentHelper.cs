using System;
using System.IO;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Folders and files that the repair engines work in.
    /// </summary>
    public static class AgentHelper
    {
        private static readonly string WorkDirectory = Path.Combine(Path.GetTempPath(), "Windows4FendaToFileRepair");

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
