using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper;

/// <summary>
/// 获取临时文件路径
/// </summary>
public static class TempFolderSelector
{
    /// <summary>
    /// 获取临时文件路径
    /// </summary>
    /// <param name="file"></param>
    /// <returns></returns>
    public static string GetTempFile(FileRepair file)
    {
        // When file.BatchId is empty this assigns it and sets file.RepairedPath as a side effect.
        return TempFolderHelper.GetTempFile(file);
    }

    /// <param name="file"></param>
    /// <param name="isRepaired"> 为true时表示修复后文件，false请求修复文件</param>
    /// <returns></returns>
    public static string GetTempFile(FileRepair file, bool isRepaired)
    {
        return TempFolderHelper.GetTempFile(file, isRepaired);
    }

    /// <summary>
    /// This may recursively delete an existing folder under the repair temp directory before
    /// returning the path.
    /// </summary>
    public static string FindNewTempFilePath(FileRepair file)
    {
        return TempFolderHelper.GetTempFileToSize(file);
    }
}
