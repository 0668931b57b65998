using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    public static class FileRepairHelper
    {
        public static string GetResolutionMax(RepairType repairType, List<string> repairFiles, FileRepair file)
        {
            return null;
        }
       

        public static long GetFileSize(FileRepair file, string tempFile)
        {
            return 0;
           
        }

       
        public static bool GetRepairing(FileRepair file)
        {
            // Both plain and advanced repair count as in progress.
            return file.RepairStatus == RepairStatus.Repairing || file.RepairStatus == RepairStatus.AdvanceRepairing;



        }

        // The repaired file among the engine's outputs: the one with the file's extension, else the first
        public static string GetRepairFile(List<string> repairFiles, FileRepair file)
        {
            // The extension match ignores case, so ".MP4" matches ".mp4". An empty list gives
            // null.
            return repairFiles.FirstOrDefault(item => Path.GetExtension(item).Equals(file.Extension, StringComparison.OrdinalIgnoreCase)) ?? repairFiles.FirstOrDefault();
        }


        /// <summary>
        /// The first frame of the video as a JPEG from the video engine; null when it gives none
        /// </summary>
        public static string GetFirstFrame(string video)
        {
            // A fresh GUID name keeps concurrent calls from writing over each other's frame.
            string frame = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".jpg");
            // The engine signals success with 0.
            return NamedPipeRepairVideo.Instance.GetFirstFrame(video, frame, 640) == 0 ? frame : null;
        }

        public static bool IsTryRepair(FileRepair file)
        {
            // RepairStatus is tested as flags, so either success bit is enough.
            return file.RepairStatus.HasFlag(RepairStatus.Success) || file.RepairStatus.HasFlag(RepairStatus.AdvanceSuccess);
        }

        /// <summary>
        /// The repaired files go to the folder, in the format chosen for all where the file offers it
        /// </summary>
        public static void PrepareExport(IEnumerable<FileRepair> files, string folder, RepairExportConvertFormat format)
        {
            foreach (var file in files.Where(IsTryRepair))
            {
                // None leaves each file's own choice. A null format list counts as not offering
                // the format.
                if (format != RepairExportConvertFormat.None && file.ExportConvertFormats?.Any(x => x.Format == format) == true)
                    file.SelectedExportConvertFormat = format;
                // Files with no outputs are skipped. Every output of the other files goes to the
                // one folder.
                file.RepairFiles?.ForEach(item => item.OutputRepairPath = folder);
            }
        }

        /// <summary>
        /// Advanced repair of the file after a good sample file of its kind, into the file's output folder.
        /// Gives the engine's answer; the repaired file becomes the file's result.
        /// </summary>
        public static int RepairAdvanced(FileRepair file, string sampleFile)
        {
            // Set before the engine call so GetRepairing reports this file while the call runs.
            file.RepairStatus = RepairStatus.AdvanceRepairing;
            file.IsTemplateRepair = true;
            // With no output folder yet, a temp folder is stored on the file and kept for later
            // repairs.
            Directory.CreateDirectory(file.OutputRepairPath ??= Path.Combine(Path.GetTempPath(), "Windows4FendaToFileRepair", "Repaired"));
            string saveFile = Path.Combine(file.OutputRepairPath, file.FileName);
            // The zip arm must stay above the plain DocRepair arm, since the first matching arm
            // wins.
            int result = file.RepairType switch
            {
                RepairType.PhotoRepair => NamedPipeRepairImage.Instance.RepairAdvancedImage(sampleFile, file.FilePath, saveFile),
                RepairType.DocRepair when file.Extension.Equals(".zip", StringComparison.OrdinalIgnoreCase) => NamedPipeRepairDoc.Instance.RepairAdvancedZip(sampleFile, file.FilePath, saveFile),
                RepairType.DocRepair => NamedPipeRepairDoc.Instance.RepairAdvancedDoc(sampleFile, file.FilePath, saveFile),
                _ => NamedPipeRepairVideo.Instance.RepairAdvancedVideo(sampleFile, file, saveFile)
            };
            // Success is judged by a non-empty output file, not by the engine's result, which is
            // returned as is.
            bool success = File.Exists(saveFile) && new FileInfo(saveFile).Length > 0;
            file.RepairStatus = success ? RepairStatus.AdvanceSuccess : RepairStatus.AdvanceFailed;
            if (success)
            {
                // This replaces any earlier outputs with the single repaired file.
                file.RepairFiles = new List<FileRepair> { new FileRepair(saveFile, file.RepairType) { Parent = file, RepairStatus = RepairStatus.AdvanceSuccess } };
                FileRepairMgr.AddOrUpdate(file);
            }
            return result;
        }
    }
}
