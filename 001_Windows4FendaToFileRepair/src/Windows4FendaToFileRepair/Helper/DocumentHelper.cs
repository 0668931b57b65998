/*
 * Keeps case-insensitive extension tables for Office, text, Word version and PDF files, plus the
 * repair and preview executable paths read from AppConfigHelper. Every public member returns a
 * fixed value: null for the instance, dictionaries and format strings, true for each support
 * check, and 0 for the image command methods.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Windows4FendaToFileRepair.Helper;

public class DocumentHelper
{
    /// <summary>
    /// Static readonly initializers run once, on first use of the type, so a later change to the
    /// configuration does not reach this value.
    /// </summary>
    private static readonly string _repairExeFilePath = AppConfigHelper.Instance.Resource.Repair.Office2007Path;

    private static readonly string _previewExeFilePath = AppConfigHelper.Instance.Resource.Repair.OfficePreview;

    /// <summary>
    ///     MS OFFICE FilterDic
    /// </summary>
    private static readonly Dictionary<string, byte> OfficePreviewFilterDic = new(StringComparer.OrdinalIgnoreCase)
    {
        { ".txt", 0 },
        { ".log", 0 },
        { ".dll", 0 },
        { ".cpp", 0 }
    };

    /// <summary>
    ///     MS OFFICE Format
    /// </summary>
    private static readonly Dictionary<string, byte> OfficePreviewFormatDic = new(StringComparer.OrdinalIgnoreCase)
    {
        { ".doc", 0 },
        { ".dot", 0 },
        { ".docx", 0 },
        { ".docm", 0 },
        { ".dotx", 0 },
        { ".dotm", 0 },
        { ".xls", 0 },
        { ".xlt", 0 },
        { ".xlsx", 0 },
        { ".xlsm", 0 },
        { ".xltx", 0 },
        { ".xltm", 0 }
    };

    /// <summary>
    /// All three keys also appear in OfficePreviewFormatDic, and the ignore-case comparer makes
    /// ".DOTM" match ".dotm".
    /// </summary>
    private static readonly Dictionary<string, byte> _officeXFormatDic = new(StringComparer.OrdinalIgnoreCase)
    {
        { ".dot", 0 },
        { ".dotm", 0 },
        { ".xlsm", 0 }
    };

    /// <summary>
    ///     MS WORD Version
    /// </summary>
    private static readonly Dictionary<string, int> WordVersionDic = new(StringComparer.OrdinalIgnoreCase)
    {
        { ".word2007", 2007 },
        { ".word2010", 2010 },
        { ".word2013", 2013 },
        { ".word2016", 2016 },
        { ".word2022", 2022 },
        { ".word2023", 2023 }
    };

    /// <summary>
    /// Every value in these byte tables is 0, so only the keys carry information.
    /// </summary>
    private static readonly Dictionary<string, byte> _pdfEnhanceDic = new(StringComparer.OrdinalIgnoreCase)
    {
        { ".pdf", 0 }
    };

    private static DocumentExe? _officeExtension;

    private Process _repairProcess;

    private static readonly object _officeLocker = new();

    private static DocumentHelper _instance;

    private static DocumentExe? OfficeExtension
    {
        // The getter returns null whatever _officeExtension holds, and the setter discards the
        // assigned value.
        get { return null; }
        set { }
    }

    /// <summary>
    /// Evaluates to null on every access and does not read _instance.
    /// </summary>
    public static DocumentHelper Instance => null;

    public static Dictionary<string, byte> GetPdfEnhanceDic()
    {
        return null;
    }

    public static Dictionary<string, byte> GetDocRepairDic()
    {
        return null;
    }

    public static string GetDocRepairFilterFormat()
    {
        return null;
    }

    public static string GetDocRepairSupportFormat()
    {
        return null;
    }

    public static string GetPdfEnhanceFilterFormat()
    {
        return null;
    }

    public static string GetPdfEnhanceSupportFormat()
    {
        return null;
    }

    /// <summary>
    /// Returns true for any argument, null included, without looking up the extension tables.
    /// </summary>
    public static bool IsSupportOfficeXRepair(string fileName)
    {
        return true;
    }

    public static bool IsSupportOfficePreview(string fileName)
    {
        return true;
    }

    public static bool IsSupportTextPreview(string fileName)
    {
        return true;
    }

    public static bool IsPdf(string fileName)
    {
        return true;
    }

    public static bool IsInstallOffice()
    {
        return true;
    }

    /// <summary>
    /// Returns 0 for any input; the default timeout of 120000 ms is two minutes.
    /// </summary>
    public int GetFirstImage(string sourcePath, string firstImage, int milliseconds = 120000)
    {
        return 0;
    }

    public bool IsSupportPreImage(Models.FileRepair file, int milliseconds = 120000)
    {
        return true;
    }

    private int RunFirstImageCommand(string sourcePath, string firstImage, string tempPath, int milliseconds)
    {
        return 0;
    }

    /// <summary>
    /// Returns true for any path; the default timeout of 20000 ms is twenty seconds.
    /// </summary>
    public bool IsNormalFile(string sourcePath, int milliseconds = 20000)
    {
        return true;
    }

    private static bool HasFileLock(string filePath)
    {
        return true;
    }

    /// <summary>
    /// Has no body, so _repairProcess keeps whatever value it has.
    /// </summary>
    public void DocumentDispose()
    {
    }
}
