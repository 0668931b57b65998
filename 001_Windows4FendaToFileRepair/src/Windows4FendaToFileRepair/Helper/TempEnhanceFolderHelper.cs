/*
 * Lays out a per-application working tree under the system temp folder:
 * {temp}{AppName}\EnhanceCache\{batch}\{file Id}. File copies sit directly in that folder, with
 * subfolders enhance\{RepairType}, cloud_preview, ori and pre beside them. Path getters build
 * these strings from ConstStatus.AppName, a batch id (ConstStatus.BatchId for the active batch, or
 * FileEnhance.BatchId), and the file's Id and FileName. Several getters create the folder on
 * demand, while the two properties, GetTempCacheFile and GetPreFolder only build the path. Cleanup
 * either clears one batch folder through FileHelper.ClearCaches or empties the whole cache through
 * DeleteCallBack. DeleteCallBack falls back to deleting files one by one, with retries, and to
 * scheduling deletion at next boot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.ViewModels;
using Windows4FendaToFileRepair.Views;
using Windows4FendaToFileRepair.Controls;

namespace Windows4FendaToFileRepair.Helper
{
    public static class TempEnhanceFolderHelper
    {
        /// <summary>
        /// Recomputed on every read. Path.GetTempPath ends in a separator, so the app name is
        /// appended with no backslash in between. The folder is not created here.
        /// </summary>
        public static string TempEnhancerCacheDir
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return $@"{TempEnhanceFolder}{ConstStatus.AppName}\EnhanceCache";
            }
        }

        public static string TempEnhanceUpdateDir
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return $@"{TempEnhanceFolder}{ConstStatus.AppName}\EnhanceCache\update";
            }
        }

        /// <summary>
        /// Read once at type initialization, so later changes to the temp environment variables
        /// during the run do not move the cache.
        /// </summary>
        private static string TempEnhanceFolder = Path.GetTempPath();
        /// <summary>
        /// Creates the cache root if it is missing, then assigns Hidden as the directory's whole
        /// attribute set, which also clears flags such as ReadOnly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CreateFrcache()
        {
            var softCaChe = $@"{TempEnhanceFolder}{ConstStatus.AppName}\EnhanceCache";

            if (!Directory.Exists(softCaChe))
            {
                Directory.CreateDirectory(softCaChe);
            }
            if (Directory.Exists(softCaChe))
            {
                var directoryInfo = new DirectoryInfo(softCaChe);
                directoryInfo.Attributes = FileAttributes.Hidden;
            }
        }
        /// <summary>
        /// Clears the given batch's folder only if it exists. An empty batchId makes the path the
        /// cache root itself, so the whole cache is cleared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DeleteTempDir(string batchId)
        {
            var batchFile = $@"{TempEnhanceFolderHelper.TempEnhanceFolder}{ConstStatus.AppName}\EnhanceCache\{batchId}";
            if (Directory.Exists(batchFile))
            {
                FileHelper.ClearCaches($@"{TempEnhanceFolderHelper.TempEnhanceFolder}{ConstStatus.AppName}\EnhanceCache\{batchId}");
            }
        }
        /// <summary>
        /// Keys on the active ConstStatus.BatchId rather than file.BatchId. It creates {batch}\{Id}
        /// and returns the FileName path inside it without creating the file. For example, Id 7 and
        /// a.jpg give ...\EnhanceCache\{BatchId}\7\a.jpg.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetTempFile(FileEnhance file)
        {
            var tempPath = $@"{TempEnhanceFolder}{ConstStatus.AppName}\EnhanceCache\{ConstStatus.BatchId}\{file.Id}";
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }
            return Path.Combine(tempPath, file.FileName);
        }
        /// <summary>
        /// Same layout keyed by file.BatchId, but only builds the path, so the folder may not exist
        /// yet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetTempCacheFile(FileEnhance file)
        {
            var tempPath = $@"{TempEnhanceFolder}{ConstStatus.AppName}\EnhanceCache\{file.BatchId}\{file.Id}";
            return Path.Combine(tempPath, file.FileName);
        }
        /// <summary>
        /// Returns the same path as GetTempCacheFile, but creates the folder first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetPhotoCacheOutPath(FileEnhance file)
        {
            var tempPath = $@"{TempEnhanceFolder}{ConstStatus.AppName}\EnhanceCache\{file.BatchId}\{file.Id}";
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }
            return Path.Combine(tempPath, file.FileName);
        }
        /// <summary>
        /// One folder per repair type under enhance, so outputs of different repair types for the
        /// same file stay in separate folders.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetEnhanceFolder(FileEnhance file)
        {
            var folder = $@"{TempEnhanceFolder}{ConstStatus.AppName}\EnhanceCache\{file.BatchId}\{file.Id}\enhance\{file.RepairType}";
            if (!System.IO.Directory.Exists(folder))
                System.IO.Directory.CreateDirectory(folder);
            return folder;
        }
        /// <summary>
        /// The returned path ends with a backslash, unlike the other folder getters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCloudPreviewFolder(FileEnhance file)
        {
            var folder = $@"{TempEnhanceFolder}{ConstStatus.AppName}\EnhanceCache\{file.BatchId}\{file.Id}\cloud_preview\";
            if (!System.IO.Directory.Exists(folder))
                System.IO.Directory.CreateDirectory(folder);
            return folder;
        }
        /// <summary>
        /// When SplitPathToParts() contains no '.', the folder moves from temp to the export
        /// location. For example, exportPath "D:\Out" and parts "Album\Trip" give
        /// "D:\Out\DDiG-Unblurry\Album\Trip". Otherwise the temp enhance folder is used. Either one
        /// is created if missing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetEnhanceFolder(FileEnhance file, string exportPath)
        {
            var folder = $@"{TempEnhanceFolder}{ConstStatus.AppName}\EnhanceCache\{file.BatchId}\{file.Id}\enhance\{file.RepairType}";
            if (!file.SplitPathToParts().Contains("."))
            {
                folder = $@"{exportPath}\DDiG-Unblurry\{file.SplitPathToParts()}";
            }
            if (!System.IO.Directory.Exists(folder))
                System.IO.Directory.CreateDirectory(folder);
            return folder;
        }
        /// <summary>
        /// Path.Combine adds the separators itself and throws on a null BatchId, whereas the
        /// interpolated getters render null as empty text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetOriFolder(FileEnhance file)
        {
            var folder = Path.Combine(TempEnhanceFolder, ConstStatus.AppName, "EnhanceCache", file.BatchId, file.Id.ToString(), "ori");
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);
            return folder;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetPreFolder(FileEnhance file)
        {
            return $@"{TempEnhanceFolder}{ConstStatus.AppName}\EnhanceCache\{file.BatchId}\{file.Id}\pre";
        }
        /// <summary>
        /// The redirect is chosen by file.SplitPath containing no '.'. With the export example
        /// above, the result is "D:\Out\DDiG-Unblurry\Album\Trip\Original".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetOriFolder(FileEnhance file, string exportPath)
        {
            var folder = Path.Combine(TempEnhanceFolder, ConstStatus.AppName, "EnhanceCache", file.BatchId, file.Id.ToString(), "ori");
            if (!file.SplitPath.Contains("."))
            {
                folder = $@"{exportPath}\DDiG-Unblurry\{file.SplitPathToParts()}\Original";
            }
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);
            return folder;
        }
        /// <summary>
        /// Clears the active batch folder only if it exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DeleteTempDir()
        {
            if (Directory.Exists(Path.Combine(TempEnhanceFolder, ConstStatus.AppName, "EnhanceCache", ConstStatus.BatchId)))
                FileHelper.ClearCaches(Path.Combine(TempEnhanceFolder, ConstStatus.AppName, "EnhanceCache", ConstStatus.BatchId));
        }

        /// <summary>
        /// The FileEnhance only carries the cache-root path into DeleteCallBack, which first
        /// empties the whole EnhanceCache root. If the active batch folder still holds task.json
        /// afterwards, the task list read from it decides which nested folders are cleared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DeleteOldTempFile()
        {
            FileEnhance file = new FileEnhance();
            file.FilePath = Path.Combine(TempEnhanceFolder, ConstStatus.AppName, "EnhanceCache");
            var folder = new DirectoryInfo(file.FilePath);
            LoggerHelper.DebugWriteLineInfo("Main Page Before deleted getFileInfo" + file.FilePath);
            DeleteCallBack(file);
            if (Directory.Exists(Path.Combine(folder.FullName, ConstStatus.BatchId)))
            {
                var dir1 = new DirectoryInfo(Path.Combine(folder.FullName, ConstStatus.BatchId));

                string markFolderPath = Path.Combine(TempEnhanceFolderHelper.TempEnhancerCacheDir, ConstStatus.BatchId);
                if (System.IO.File.Exists(Path.Combine(markFolderPath, "task.json")))
                {
                    var taskList = JsonHelper.ReadJsonFile<List<FileEnhance>>(Path.Combine(markFolderPath, "task.json"));
                    foreach (var markFolder in dir1.GetDirectories())
                    {
                        // A task.json that deserializes to null leaves every folder untouched.
                        if (taskList == null)
                            continue;
                        // A subfolder is examined only if its name matches some task's BatchId
                        // ignoring case. Inside it, each child whose name equals no task BatchId
                        // exactly (case-sensitive) is cleared. For example, with a task "b1",
                        // folder "B1" qualifies; its child "b1" is kept and child "x" is cleared.
                        if (taskList.FirstOrDefault(c => markFolder.Name.ToLower() == c.BatchId.ToLower()) == null)
                        {
                            continue;
                        }
                        foreach (var taskFolder in markFolder.GetDirectories())
                        {
                            if (taskList.FirstOrDefault(c => taskFolder.Name == c.BatchId) == null)
                            {
                                FileHelper.ClearCaches(taskFolder.FullName);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empties file.FilePath but keeps the folder itself, and does nothing if the folder is
        /// already empty. The folder must exist, because GetFiles runs before any try. The first
        /// attempt moves the folder to a path built from its own path, its name and a new GUID. It
        /// then recreates the original path empty and clears the moved copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DeleteCallBack(FileEnhance file)
        {
            var folder = new DirectoryInfo(file.FilePath);
            if (folder.GetFiles().Length > 0 || folder.GetDirectories().Length > 0)
            {
                try
                {
                    var filename = file.FilePath + "\\" + Path.GetFileName(file.FilePath) + Guid.NewGuid().ToString();
                    System.IO.Directory.Move(file.FilePath, filename);
                    System.IO.Directory.CreateDirectory(file.FilePath);
                    FileHelper.ClearCaches(filename);
                }
                catch
                {
                    // Runs if the move, recreate or clear throws. Files whose names contain ".ini"
                    // anywhere are skipped, subfolders are handled recursively by this same
                    // method, and the remaining files are deleted one at a time.
                    List<FileEnhance> paths = new List<FileEnhance>();
                    var files = folder.GetFiles();
                    var folders = folder.GetDirectories();
                    for (int i = 0; i < files.Length; i++)
                    {
                        if (files[i].Name.Contains(".ini"))
                            continue;
                        FileEnhance newfile = new FileEnhance();
                        newfile.FilePath = files[i].FullName;
                        newfile.Id = file.Id;
                        paths.Add(newfile);
                    }

                    // Each recursive call keeps its own subfolder in place, so after this fallback
                    // the subfolders remain, emptied except for skipped ".ini" files.
                    for (int i = 0; i < folders.Length; i++)
                    {
                        FileEnhance newfile = new FileEnhance();
                        newfile.FilePath = folders[i].FullName;
                        DeleteCallBack(newfile);
                    }
                    foreach (var item in paths)
                    {
                        var src = item.FilePath;
                        try
                        {
                            LoggerHelper.DebugWriteLineInfo("[Main page]before delete src=" + src);
                            try
                            {
                                // If DeleteTempFile throws, the code waits half a second and
                                // schedules the file for deletion at next boot. A failure there is
                                // logged, and the loop moves on to the next file.
                                DeleteTempFile(src);
                            }
                            catch
                            {
                                Thread.Sleep(500);
                                FileHelper.DeleteOnNextBoot(src);
                            }
                            LoggerHelper.DebugWriteLineInfo("[Main page]end delete src=" + src);
                        }
                        catch (Exception ex)
                        {
                            LoggerHelper.Error(ex);

                        }
                    }
                }
                finally
                {
                    // 确保文件夹被重建
                    if (!System.IO.Directory.Exists(file.FilePath))
                    {
                        System.IO.Directory.CreateDirectory(file.FilePath);
                    }
                }
            }
        }
        /// <summary>
        /// Resets attributes to Normal so read-only files can be deleted, then refreshes the
        /// FileInfo to check the file is gone. An exception from this first attempt skips the
        /// retries and is only logged by the outer catch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DeleteTempFile(string path)
        {
            try
            {
                var file = new FileInfo(path);
                var taskPath = file.DirectoryName;
                file.Attributes = FileAttributes.Normal;
                file.Delete();
                file.Refresh();
                // Debug here means System.Diagnostics.Debug, so this trace appears only in DEBUG
                // builds.
                Debug.WriteLine(file.Exists);
                var tryNum = 0;
                // Retries up to four times while the file is still there, sleeping 500 ms after
                // each failure. Exists is not refreshed inside the loop, so only a successful
                // Delete ends it early. Four failing retries take about 2 s and leave tryNum at 4.
                while (file.Exists && tryNum < 4)
                {
                    try
                    {
                        file.Attributes = FileAttributes.Normal;
                        file.Delete();
                        break;
                    }
                    catch (Exception ex)
                    {
                        LoggerHelper.Error(ex, "allpage deletfilage");
                        Thread.Sleep(500);
                        tryNum++;
                    }
                }
                // Reached only when every retry threw. The file is scheduled for deletion at next
                // boot, and if that throws, the whole containing folder is cleared instead.
                if (tryNum == 4)
                {
                    try
                    {
                        FileHelper.DeleteOnNextBoot(path);
                    }
                    catch
                    {
                        FileHelper.ClearCaches(taskPath);
                    }
                }
            }
            catch (Exception e)
            {
                LoggerHelper.Error(e);
            }
        }
    }
}
