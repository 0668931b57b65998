/*
 * Works out the folders used to stage files for repair. One cached base folder holds a hidden
 * request subfolder, and each file gets a batch folder named by a GUID stored in
 * FileRepair.BatchId. Every path builder also writes its result into FileRepair.RepairedPath. The
 * base folder is set by whichever runs first: TempCacheDir, which uses a folder under My
 * Documents, or Create4DFixTemp, which uses the desktop. Get4DFixTemp and both DeleteTempDir
 * overloads build on the request subfolder under that base.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper;

public static class TempFolderHelper
{
    /// <summary>
    /// Empty means no base folder has been chosen yet; once set, it is reused for the life of the
    /// process.
    /// </summary>
    private static string _tempCacheFolderLocation = string.Empty;

    /// <summary>
    /// 获取文档修复文件暂存文件夹 我的文档/Syromex data recovery
    /// </summary>
    public static string TempCacheDir
    {
        get
        {
            if (string.IsNullOrEmpty(_tempCacheFolderLocation))
            {
                if (string.IsNullOrEmpty(_tempCacheFolderLocation))// 此时为用户未指定暂存位置，那么默认放在 我的文档/Syromex data recovery/自动生成的名称
                {
                    var myDocument = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                    // The folder is created if it is missing, then cached, so later reads skip the
                    // existence check.
                    var path = Path.Combine(myDocument, FolderLitKey.DocumentDataRecovery);
                    if (!Directory.Exists(path))
                        Directory.CreateDirectory(path);

                    _tempCacheFolderLocation = path;
                }
            }

            return _tempCacheFolderLocation;
        }
    }

    /// <summary>
    /// 生成文档修复暂存目录
    /// </summary>
    /// <param name="isForced">指定是否强制创建暂存目录</param>
    public static void Create4DFixTemp(bool isForced = false)
    {
        // Logged before the default is applied, so the log line may show an empty location.
        GlobalLogger.Log4DFixError(Owner.VC, $"Local pos:{_tempCacheFolderLocation}");

        if (string.IsNullOrEmpty(_tempCacheFolderLocation))
        {
            // Expands to the user's home drive and path plus Desktop.
            _tempCacheFolderLocation = Environment.ExpandEnvironmentVariables("%HOMEDRIVE%%HOMEPATH%\\Desktop");// 桌面
        }

        // An existing request folder returns early unless isForced is set.
        if (Directory.Exists(System.IO.Path.Combine(_tempCacheFolderLocation, FolderLitKey.DocumentRepairRequest)) && !isForced)
            return;

        var path = Path.Combine(_tempCacheFolderLocation, FolderLitKey.DocumentRepairRequest);
        Debug.WriteLine($"Create 4Fix temp floder path {path}");
        if (!Directory.Exists(path)) // 创建4dfix 修复暂存文件夹
        {
            Directory.CreateDirectory(path);
            // The hidden attribute is only added when the folder is created here; a folder that
            // already existed keeps its attributes.
            FileAttributes attribute = File.GetAttributes(path);
            File.SetAttributes(path, attribute | FileAttributes.Hidden);
            GlobalLogger.Log4DFixError(Owner.VC, $"Create floder:{path}");
        }
    }

    /// <summary>
    /// 获取文档修复缓存目录
    /// </summary>
    /// <returns></returns>
    public static string Get4DFixTemp()
    {
        Create4DFixTemp();
        string path = Path.Combine(_tempCacheFolderLocation, FolderLitKey.DocumentRepairRequest);
        // An empty string tells callers the request folder does not exist; DeleteTempDir checks
        // for it.
        if (!Directory.Exists(path))
            return string.Empty;

        return path;
    }


    /// <summary>
    /// 得到临时文件存储的路径
    /// </summary>
    /// <param name="file"></param>
    /// <returns></returns>
    public static string GetTempFile(FileRepair file)
    {
        // The first call picks a new BatchId, and later calls for the same file reuse it.
        if (string.IsNullOrEmpty(file.BatchId))
        {
            var guid = Guid.NewGuid();
            file.BatchId = guid.ToString("N");
            string dir = string.Empty;
            // For these four extensions the batch folder sits beside the source file, for example
            // C:\in\a.eml gives C:\in\<guid>\a.eml. Other extensions leave dir empty, giving the
            // relative path <guid>\a.eml.
            if (file.FileExtension == FileExtension.Eml || file.FileExtension == FileExtension.Vmdk
                  || file.FileExtension == FileExtension.Xlsm || file.FileExtension == FileExtension.Docm)
            {
                dir = Path.GetDirectoryName(file.Path);

            }
            else
            {
                GlobalLogger.Log4DFixError(Owner.VC, $"extention:{file.FileExtension} new guid:{guid}");
            }
            string tempFile = Path.Combine(dir, file.BatchId, Path.GetFileName(file.Path));
            file.RepairedPath = tempFile;
            return tempFile;
        }
        else
        {
            // With a BatchId already set, the result is always the relative <BatchId>\name,
            // whatever the extension.
            string tempFile = Path.Combine(file.BatchId, Path.GetFileName(file.Path));
            file.RepairedPath = tempFile;
            return tempFile;
        }

    }

    public static string GetTempFile(FileRepair file, bool isRepaired)
    {
        return GetTempFile(file);
    }

    /// <summary>
    /// 得到临时文件存储的路径，仅包含路径没有文件名称
    /// </summary>
    /// <param name="file"></param>
    /// <returns></returns>
    public static string GetTempFileOnlyPath(FileRepair file, int count = 1)
    {
        // count is the caller's attempt number; after 50 attempts the method logs and returns an
        // empty string.
        if (count > 50)
        {
            GlobalLogger.Log4DFixError(Owner.VC, $"Get temp file only count max, extension:{file.FileExtension} output path {file.OutputPath}");
            return string.Empty;
        }

        string tempFile = string.Empty;

        // Any count above 1 forces a new GUID, so each retry gets a new batch folder name.
        if (string.IsNullOrEmpty(file.BatchId) || count > 1)
        {
            file.BatchId = Guid.NewGuid().ToString("N");

            string dir = string.Empty;

            if (file.FileExtension == FileExtension.Eml || file.FileExtension == FileExtension.Vmdk
                || file.FileExtension == FileExtension.Xlsm || file.FileExtension == FileExtension.Docm)
            {
                // Only these extensions are placed under OutputPath; for others the combined path
                // is relative.
                dir = file.OutputPath;
            }

            tempFile = Path.Combine(dir, file.BatchId, Path.GetFileName(file.Path));
        }
        else
        {
            // Unlike the branch above, this returns OutputPath\BatchId with no file name.
            tempFile = Path.Combine(file.OutputPath, file.BatchId);
        }

        file.RepairedPath = tempFile;
        return tempFile;
    }


    /// <summary>
    /// 重新获取，一直到文件名若是存在文件夹中 我的文档/Syromex data recovery/自动生成的名称/文件名/文件名
    /// </summary>
    /// <param name="file"></param>
    /// <returns></returns>
    public static string GetTempFileToSize(FileRepair file)
    {
        // When the marker is found, the text from 26 characters past its start is split on
        // backslashes, and the third segment (index 2) becomes the folder name.
        int index = file.Path.IndexOf("Syromex_data_recovery");
        //判断请求的文件是否存在/4FendaTo_rsuqxtu5zim/文件
        if (index != -1)
        {
            var newpath = file.Path.Substring(index + 26);
            var firstPath = Regex.Split(newpath, @"[\\]", RegexOptions.IgnoreCase);
            GlobalLogger.Log4DFixError(Owner.VC, $"enter111");
            if (firstPath.Length > 2)
            {
                GlobalLogger.Log4DFixError(Owner.VC, $"enter");
                var secondPath = firstPath[2];
                //获取文件的存储路径
                var tempPath = Get4DFixTemp();
                var dirtempPath = Path.Combine(tempPath, secondPath);
                GlobalLogger.Log4DFixError(Owner.VC, $"firstPath111:{secondPath}");
                // Any folder with that name under the request folder is deleted with its contents,
                // so the file lands in an empty folder. The returned path is the relative
                // <segment>\<name>.
                if (Directory.Exists(dirtempPath))
                {
                    //存在文件夹则删除
                    Directory.Delete(dirtempPath, true);
                    GlobalLogger.Log4DFixError(Owner.VC, $"deltete:{dirtempPath}");
                }

                //然后再重新对文件进行创建一个文件夹，将其存放在文件夹中
                return Path.Combine(secondPath, Path.GetFileName(file.Path));
            }


        }

        // With no marker, or fewer than three segments, the path comes from GetTempFile.
        return GetTempFile(file);

    }

    public static void DeleteOldTempFile()
    {
    }

    /// <summary>
    /// 删除缓存目录
    /// </summary>
    public static void DeleteTempDir()
    {
        var request = Get4DFixTemp();
        if (!string.IsNullOrEmpty(request))
        {
            // Only top-level subfolders are removed, and files directly in the request folder
            // stay. A failure on one folder is swallowed so the rest are still tried.
            var childs = Directory.GetDirectories(request, "*", SearchOption.TopDirectoryOnly);
            foreach (string dir in childs)
            {
                try
                {
                    GlobalLogger.Log4DFixError(Core.Current.EMPTY_VC, $"---------Temp Folder delete:{dir}--------------");                     
                    Directory.Delete(dir, true);
                    GlobalLogger.Log4DFixError(Core.Current.EMPTY_VC, $"---------Temp Folder delete:Done--------------");
                }
                catch (Exception)
                {
                }
            }
        }
    }

    /// <summary>
    /// 删除缓存目录
    /// </summary>
    public static void DeleteTempDir(string batchId)
    {
        var request = Get4DFixTemp();
        if (!string.IsNullOrEmpty(request))
        {
            // batchId is taken relative to the request folder. A missing folder is only logged,
            // but an error from the delete itself reaches the caller.
            var path = Path.Combine(request, batchId);
            if (Directory.Exists(path) == false)
            {
                GlobalLogger.Log4DFixError(Owner.VC, $"KIRA::: repair single file delete temp, Not Exist:{path}");
                return;
            }
            Directory.Delete(path, true);
            GlobalLogger.Log4DFixError(Owner.VC, $"KIRA::: repair single file delete temp, do delete:{path}");
        }
    }
}
