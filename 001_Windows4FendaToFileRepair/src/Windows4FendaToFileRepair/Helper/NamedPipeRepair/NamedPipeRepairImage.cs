/*
 * Wraps image operations in request and reply exchanges over a pair of named pipes. Each public
 * method first hands its inputs to NamedPipeWriteSingleFile or NamedPipeWriteMultipleFile from the
 * base NamedPipeRepair, then calls NamedPipeRead with a supplier lambda built from the returned
 * string. A single shared instance is reached through Instance. RepairGeneralImage reuses an
 * existing output directory instead of sending the request again. RepairAdvancedImage checks the
 * locked RepairManage.repairImageSet dictionary before asking for a sample-based repair, and
 * afterwards rewrites the corrupted file with CopySampleMeta.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    public class NamedPipeRepairImage : NamedPipeRepair
    {
        private static readonly object LockObj = new object();
        private static NamedPipeRepairImage _instance;
        /// <summary>
        /// Orders paths by file name without extension and with spaces removed, compared ordinally.
        /// For example, "frame 10.jpg" becomes "frame10" and "frame2.jpg" becomes "frame2"; '1'
        /// sorts before '2', so frame10 comes first.
        /// </summary>
        private readonly Comparison<string> _comparison = (x, y) =>
            string.CompareOrdinal(Path.GetFileNameWithoutExtension(x).Replace(" ", string.Empty),
                Path.GetFileNameWithoutExtension(y).Replace(" ", string.Empty));

        public override string ProcessType => "NamedPipeRepairSlice";

        public override string ProcessName => Process.GetCurrentProcess().ProcessName;

        public override string WritePipeName => LogHelper.namedPipeInImageRepairWrite;
        public override string ReadPipeName => LogHelper.namedPipeInImageRepairRead;

        /// <summary>
        /// Yields the "image" keyword followed by the write pipe name and the read pipe name,
        /// separated by single spaces.
        /// </summary>
        public override string Arguments => $"image {WritePipeName} {ReadPipeName}";

        public static NamedPipeRepairImage Instance
        {
            get
            {
                // Double-checked locking: the unlocked null test skips the lock once the instance
                // exists. The ??= inside the lock stops two threads that both saw null from each
                // creating an instance.
                if (_instance == null)
                {
                    lock (LockObj)
                        _instance ??= new NamedPipeRepairImage();
                }
                return _instance;
            }
        }

        private NamedPipeRepairImage()
        {
        }


        /// <summary>
        /// 是否完整的jpg文件[JFIF]
        /// </summary>
        /// <param name="jpgFile"></param>
        /// <returns></returns>
        public bool IsInCompleteJpg(string jpgFile)
        {
            // Starts as true. The reason callback and the swallowed exception path both leave it
            // true, so any failure reads as true.
            bool result = true;
            try
            {
                string argument = NamedPipeWriteSingleFile(jpgFile);
                NamedPipeRead(ref result, (reason) => result = true, supplier: () => Convert.ToBoolean(argument));
                return result;
            }
            catch (Exception e)
            {
            }
            return result;
        }

        public string GetJpegInfoString(string jpgFile)
        {
            try
            {
                // Failures are logged with the file path and turned into an empty string.
                string argument = NamedPipeWriteSingleFile(jpgFile);
                string result = null;
                NamedPipeRead(ref result, defaultValue: string.Empty, supplier: () => argument);
                return result;
            }
            catch (Exception e)
            {
                LogHelper.LogInstance.WriteLog($"{nameof(GetJpegInfoString)} fail jpgFile:{jpgFile} --msg:{e.Message}");
                return string.Empty;
            }
        }

        public string GetJpegInfo(string jpgFile)
        {
            // Has no try block, unlike GetJpegInfoString, so exceptions from the write or read
            // reach the caller.
            string argument = NamedPipeWriteSingleFile(jpgFile);
            string result = string.Empty;
            NamedPipeRead(ref result, supplier: () => Convert.ToString(argument));
            return result;
        }

        public bool GetJpegIsThumbInfo(string jpgFile)
        {
            bool result = false;
            string argument = NamedPipeWriteSingleFile(jpgFile);
            // bool.Parse accepts only "true" or "false", ignoring case and surrounding whitespace,
            // and throws on any other text inside the supplier. The reason callback forces the
            // result to true.
            NamedPipeRead(ref result, reason: (_) => result = true,
                supplier: () => bool.Parse(argument));
            return result;
        }

        public bool GetPictureProcessIsColor(string jpgFile)
        {
            bool result = true;
            string argument = NamedPipeWriteSingleFile(jpgFile);
            NamedPipeRead(ref result, supplier: () => Convert.ToBoolean(argument));
            return result;
        }

        public PipePictureMetaResult GetPictureMetaResult(string file)
        {
            PipePictureMetaResult pictureMeta = null;
            string argument = NamedPipeWriteSingleFile(file);
            // The supplier hands back the raw reply string rather than a typed value.
            NamedPipeRead(ref pictureMeta, defaultValue: new PipePictureMetaResult(), supplier: () => argument);
            return pictureMeta;
        }

        public PipePictureMetaResult GetPictureBlackResult(string file)
        {
            // Same body as GetPictureMetaResult.
            PipePictureMetaResult pictureMeta = null;
            string argument = NamedPipeWriteSingleFile(file);
            NamedPipeRead(ref pictureMeta, defaultValue: new PipePictureMetaResult(), supplier: () => argument);
            return pictureMeta;
        }

        public PipePictureMetaResult GetArw2JpegResult(string inputFile, string outPutFile)
        {
            PipePictureMetaResult pictureMeta = null;
            // The paths are not sent directly. Each one is written into a GUID-named text file
            // next to its own file, and the paths of those message files are sent instead.
            var inputMsg = Path.Combine(Path.GetDirectoryName(inputFile), Guid.NewGuid().ToString());
            File.WriteAllText(inputMsg, inputFile);
            var outMsg = Path.Combine(Path.GetDirectoryName(outPutFile), Guid.NewGuid().ToString());
            File.WriteAllText(outMsg, outPutFile);
            string argument = NamedPipeWriteMultipleFile(inputMsg, outMsg);
            // Passes defaultValue null, so callers must expect a null result.
            NamedPipeRead(ref pictureMeta, defaultValue: null, supplier: () => argument);
            return pictureMeta;
        }

        public MediaConvertResult ConvertImage(string sourcePath, string outputPath, string targetFormat)
        {
            // Argument order is source, a fresh result path from AgentHelper.CreateResultPath,
            // output path, then target format.
            string argument = NamedPipeWriteMultipleFile(sourcePath, AgentHelper.CreateResultPath(), outputPath, targetFormat);
            MediaConvertResult result = null;
            NamedPipeRead(ref result, supplier: () => argument);
            return result;
        }


        public List<string> RepairGeneralImage(string source, string extension, string batchId, Guid id, out int errorCode)
        {
            errorCode = 0;
            string targetPath = AgentHelper.GeneralDirectory(source, id, AgentHelper.ExtensionMapFormat(extension), batchId);
            // An existing target directory counts as finished output: its files are returned
            // without a pipe request, and errorCode stays 0.
            if (Directory.Exists(targetPath))
            {
                // Only top-level files with the given extension are returned, sorted with
                // _comparison.
                return Directory.GetFiles(targetPath, "*." + extension, SearchOption.TopDirectoryOnly)
                .OrderBy(item => item, Comparer<string>.Create(_comparison)).ToList();
            }
            else
            {
                Directory.CreateDirectory(targetPath);
            }

            LogHelper.LogInstance.WriteLog($"{nameof(RepairGeneralImage)} targetPath: {targetPath}");
            var argument = NamedPipeWriteMultipleFile(source, AgentHelper.CreateResultPath(), targetPath, extension.ToLower());
            List<string> result = null;
            NamedPipeRead(ref result, defaultValue: null, supplier: () => argument);
            // A null reply becomes an empty list, so callers never get null from this path.
            if (result == null)
                result = new List<string>();
            // errorCode is the number of zero-length files in the target directory, not a status
            // from the pipe.
            errorCode = GetEmptyFileCount(targetPath);
            LogHelper.LogInstance.WriteLog($"{nameof(RepairGeneralImage)} result: {result?.Count}");
            return result;
        }


        public int RepairAdvancedImage(string sampleFile, string corruptedFile, string saveFile)
        {
            int result = 0;
            // ARW files are skipped, and the method returns 0 without any request.
            if (!Path.GetExtension(corruptedFile).Equals(".arw", StringComparison.OrdinalIgnoreCase))
            {
                Dictionary<string, int> inProcessHashSets;
                // Marks this sample with 10, then copies every entry valued 1 to 99 under the
                // lock. The check below can then run on the copy without racing other threads.
                lock (RepairManage.repairImageSet)
                {
                    RepairManage.repairImageSet[sampleFile] = 10;
                    inProcessHashSets = RepairManage.repairImageSet.Where(k => k.Value > 0 && k.Value < 100)
                        .ToDictionary(k => k.Key, v => v.Value);
                }

                // This entry holds 10, so only another entry set to 1 makes the method return 0
                // here.
                if (inProcessHashSets.ContainsValue(1))
                {
                    return result;
                }
                // Input and output paths go in GUID-named files beside their targets. The mark
                // text from AgentHelper.CreateSampleMarkTxt goes in the temp directory. All three
                // file paths are then sent together.
                var inputMsg = Path.Combine(Path.GetDirectoryName(sampleFile), Guid.NewGuid().ToString());
                File.WriteAllText(inputMsg, sampleFile);
                var outMsg = Path.Combine(Path.GetDirectoryName(saveFile), Guid.NewGuid().ToString());
                File.WriteAllText(outMsg, saveFile);
                var markMsg = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                File.WriteAllText(markMsg, AgentHelper.CreateSampleMarkTxt(sampleFile, corruptedFile));

                string argument = NamedPipeWriteMultipleFile(inputMsg, outMsg, markMsg);
                NamedPipeRead(ref result, defaultValue: 0, supplier: () => argument);
                // The sample's entry is removed only after the reply has been read, and only then
                // is the corrupted file rewritten.
                lock (RepairManage.repairImageSet)
                {
                    RepairManage.repairImageSet.Remove(sampleFile);
                }

                CopySampleMeta(sampleFile, corruptedFile);
            }
            return result;
        }

        /// <summary>
        /// Counts zero-length top-level files. For example, sizes 0, 120 and 0 give 2. Any
        /// exception is logged and counted as 0.
        /// </summary>
        private int GetEmptyFileCount(string directory)
        {
            int count = 0;
            try
            {
                string[] files = Directory.GetFiles(directory);
                foreach (string file in files)
                {
                    if (new FileInfo(file).Length != 0)
                    {
                        continue;
                    }
                    count++;
                }
                return count;
            }
            catch (Exception ex)
            {
                Exception e = ex;
                LogHelper.LogInstance.WriteLog("get empty file num fail msg:" + e.Message);
                return 0;
            }
        }

        /// <summary>
        /// Always returns 0. It does nothing if the corrupted file's directory is missing or either
        /// file is absent. Otherwise it reads the corrupted file, widens each run of 16 zero bytes
        /// to the largest byte value found in the sample, and writes the file back.
        /// </summary>
        internal static int CopySampleMeta(string sampleFile, string corruptedFile)
        {
            int result = 0;
            try
            {
                string directoryName = Path.GetDirectoryName(corruptedFile);
                if (!Directory.Exists(directoryName))
                {
                    LogHelper.LogInstance.WriteLog(nameof(CopySampleMeta) + " " + directoryName + " not exist");
                    return result;
                }

                if (File.Exists(sampleFile) && File.Exists(corruptedFile))
                {
                    // Takes the highest byte value in the sample, from 0 to 255. An empty sample
                    // makes First throw, which the catch logs.
                    int maxByte = (from item in File.ReadAllBytes(sampleFile)
                               orderby item descending
                               select item).First();
                    byte[] array = File.ReadAllBytes(corruptedFile);
                    // Runs only while i is below Length minus 16. A file of 16 bytes or fewer is
                    // written back unchanged.
                    int limit = array.Length - 16;
                    for (int i = 0; i < limit; i++)
                    {
                        int zeroCount = 0;
                        for (int j = i; j < i + 16; j++)
                        {
                            if (array[j] != 0)
                            {
                                break;
                            }

                            zeroCount++;
                            if (zeroCount == 16)
                            {
                                // Zeroes indices i through i+maxByte-1, stopping at the array end.
                                // With maxByte 200 and a zero run at 1000, bytes 1000 to 1199
                                // become 0.
                                for (int k = i - 16; k < maxByte + i - 16; k++)
                                {
                                    if (k + 16 < array.Length)
                                    {
                                        array[k + 16] = 0;
                                    }
                                }

                                // Adding max(maxByte,16)-1 plus the loop's own step resumes the
                                // scan just past the zeroed span. With maxByte 200 and i at 1000,
                                // scanning resumes at 1200; with maxByte 5, it resumes at 1016.
                                i += Math.Max(maxByte, 16) - 1;
                                break;
                            }
                        }
                    }

                    // Reached whenever both files exist, so the file is rewritten even when no run
                    // was found.
                    File.WriteAllBytes(corruptedFile, array);
                }

                return result;
            }
            catch (Exception ex)
            {
                Exception e = ex;
                LogHelper.LogInstance.WriteLog($"{nameof(CopySampleMeta)} " + e.Message);
                return result;
            }
        }
    }
}
