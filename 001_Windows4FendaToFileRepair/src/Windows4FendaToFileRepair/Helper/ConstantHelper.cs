/*
 * Collects the program's shared constants: resolution and size limits, extension strings, video
 * extension lists, numeric result codes, result and resource name strings, and a table mapping
 * extension text to FileExtension values. The only logic is GetFileExtensionEnum, which strips
 * leading dots from its argument and then scans that table, ignoring case. The static lists and
 * the table are built once, when the class is first used, and nothing else changes them inside
 * this class.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Windows4FendaToFileRepair.Helper;

/// <summary>
/// Static, so it is never instantiated; every member is reached through the class name.
/// </summary>
public static class ConstantParameters
{
    
    /// <summary>
    /// The photo and video ceilings differ (30000 and 8000), while both share the single lower
    /// bound MinResolution of 400.
    /// </summary>
    public const int MaxPhotoResolution = 30000;
    public const int MaxVideoResolution = 8000;
    public const int MinResolution = 400;
    /// <summary>
    /// Declared long, unlike the int bounds above, so code comparing against it should widen its
    /// operands to long before multiplying width by height.
    /// </summary>
    public const long MaxLimitResolution = 178956970;
    /// <summary>
    /// Declared ulong, so a comparison with a signed long size needs an explicit cast.
    /// </summary>
    public const ulong MaxLimitSize = 314572800; //300M
    
    
    /// <summary>
    /// These extension strings keep their leading dot, so they can be passed straight to
    /// GetFileExtensionEnum, which removes the dot before matching.
    /// </summary>
    public const string VideoMkvExtension = ".mkv";
    public const string VideoMp4Extension = ".mp4";
    public const string VideoUnsupported = ".rmvb";
    
    public const string ImagePng = ".png";
    public const string ImageWebp = ".webp";
    public const int ImageWebpLimitSize = 13383;
    
    /// <summary>
    /// Declared readonly, which fixes only the reference: callers can still add or remove items,
    /// and such a change would be seen everywhere.
    /// </summary>
    public static readonly List<string> VideoUnsuppoortedMkvList = new List<string>
    {
        ExtensionParameters.Mov, ExtensionParameters.M4v, ExtensionParameters.M4a, ExtensionParameters.Video3g2,
        ExtensionParameters.Video3gp,
        ExtensionParameters.M2ts, ExtensionParameters.Rm
    };
    
    public static readonly List<string> VideoUnsuppoortedMp4List = new List<string>
    {
        ExtensionParameters.Wmv, ExtensionParameters.Avi
    };
    /// <summary>
    /// Holds exactly the seven items of VideoUnsuppoortedMkvList followed by the two of
    /// VideoUnsuppoortedMp4List, in the same order. It is a separate literal, so an edit to either
    /// list must be repeated here.
    /// </summary>
    public static readonly List<string> VideoUnsuppoortedList = new List<string>
    {
        ExtensionParameters.Mov, ExtensionParameters.M4v, ExtensionParameters.M4a,
        ExtensionParameters.Video3g2, ExtensionParameters.Video3gp, ExtensionParameters.M2ts, ExtensionParameters.Rm, ExtensionParameters.Wmv, ExtensionParameters.Avi
    };
    
    /// <summary>
    /// Success is 0 and every failure code is negative. All codes in this class are distinct, so
    /// callers can switch on them without ambiguity; a new code must not reuse an existing value.
    /// </summary>
    public const int WsSuccessCode = 0;
    public const int WsStopCode = -99;
    public const int VideoEnhanceHavePngFailedCode = -100;
    public const int WsExeErrorCode = -101;
    public const int WsEnhanceConfigErrorCode = -102;
    public const int WsNotFoundFileCode = -103;
    public const int WsPreAndExportCode = -104;
    
    /// <summary>
    /// The cloud codes continue the worker codes without a gap, running from -105 to -111.
    /// </summary>
    public const int CloudUploadUrlErrorCode = -105;
    public const int CloudUploadFileErrorCode = -106;
    public const int CloudJobTaskErrorCode = -107;
    public const int CloudEnhanceListErrorCode = -108;
    public const int CloudNetErrorCode = -109;
    public const int CloudEnhanceProcessErrorCode = -110;
    public const int CloudStartupNetworkErrorCode = -111;
    
    /// <summary>
    /// Sits outside the -99 to -111 run, so range checks over that run do not catch it.
    /// </summary>
    public const int WsMemoryErrorCode = -90;

    /// <summary>
    /// These two codes stand apart from the small negative codes and are compared as plain ints
    /// like the rest.
    /// </summary>
    public const int HasPasswordCode = -3081;
    public const int HasPasswordError = -3087;
    
    public const string DatabaseName = "telrirel_File_Repair_Win";
    /// <summary>
    /// The result strings are compared as exact text, so changing a value changes what any stored
    /// or compared result must contain.
    /// </summary>
    public const string VideoOtherResult = "VideoOther";
    public const string FinishResult = "Finish";
    public const string StopResult = "Stop";
    public const string OtherResult = "Other";
    
    /// <summary>
    /// These strings are used as names, so any other component that opens the same resource must
    /// use identical text.
    /// </summary>
    public const string VideoServiceShareMemory = "video_service_share_memory";
    public const string AiEnhanceServiceSharedMem = "ai_enhance_service_shared_mem";
    public const string VideoServiceShareMemoryEvent = "video_service_share_memory_event";
    public const string TempRepair = "tempRepair";
    
    /// <summary>
    /// GetFileExtensionEnum does not use this dictionary's hashing. It walks the entries linearly
    /// and compares each key with OrdinalIgnoreCase, so the case of the keys does not matter. For
    /// example, ".Mp4" is trimmed to "Mp4" and matches the Mp4 key. A null argument throws
    /// NullReferenceException at TrimStart. An unmatched string yields a default KeyValuePair,
    /// whose Value is default(FileExtension). Adding a duplicate key makes the initializer throw,
    /// which surfaces as a TypeInitializationException the first time the class is touched.
    /// </summary>
    private static readonly Dictionary<string, FileExtension> ExtensionEnumDictionary = new Dictionary<string, FileExtension>()
    {   
        //image
        {ExtensionParameters.Jpg, FileExtension.Jpg},
        {ExtensionParameters.Jpeg, FileExtension.Jpeg},
        {ExtensionParameters.Arw, FileExtension.Arw},
        {ExtensionParameters.Crw, FileExtension.Crw},
        {ExtensionParameters.Cr2, FileExtension.Cr2},
        {ExtensionParameters.Erf, FileExtension.Erf},
        {ExtensionParameters.Nef, FileExtension.Nef},
        {ExtensionParameters.Pef, FileExtension.Pef},
        {ExtensionParameters.Orf, FileExtension.Orf},
        {ExtensionParameters.Raw, FileExtension.Raw},
        {ExtensionParameters.Raf, FileExtension.Raf},
        {ExtensionParameters.Srw, FileExtension.Srw},
        {ExtensionParameters.Svg, FileExtension.Svg},
        {ExtensionParameters.Tiff, FileExtension.Tiff},
        {ExtensionParameters.Tif, FileExtension.Tif},
        {ExtensionParameters.Gif, FileExtension.Gif},
        {ExtensionParameters.Png, FileExtension.Png},
        {ExtensionParameters.Gpr, FileExtension.Gpr},
        {ExtensionParameters.Nrf, FileExtension.Nrf},
        {ExtensionParameters.Sr2, FileExtension.Sr2},
        {ExtensionParameters.Nrw, FileExtension.Nrw},
        {ExtensionParameters.Cr3, FileExtension.Cr3},
        {ExtensionParameters.Dng, FileExtension.Dng},
        {ExtensionParameters.Heic, FileExtension.Heic},
        {ExtensionParameters.Webp, FileExtension.Webp},
        {ExtensionParameters.Jfif, FileExtension.Jfif},
        {ExtensionParameters.Ico, FileExtension.Ico},
        {ExtensionParameters.Bmp, FileExtension.Bmp},
        {ExtensionParameters.Emf, FileExtension.Emf},
        {ExtensionParameters.Exif, FileExtension.Exif},
        {ExtensionParameters.Jxl, FileExtension.Jxl},
        {ExtensionParameters.Avif, FileExtension.Avif},
        //video
        {ExtensionParameters.Mp4, FileExtension.Mp4},
        {ExtensionParameters.Mov, FileExtension.Mov},
        {ExtensionParameters.M4v, FileExtension.M4v},
        {ExtensionParameters.Video3g2, FileExtension.Video3g2},
        {ExtensionParameters.Video3gp, FileExtension.Video3gp},
        
        {ExtensionParameters.Wmv, FileExtension.Wmv},
        {ExtensionParameters.Avi, FileExtension.Avi},
        {ExtensionParameters.Mkv, FileExtension.Mkv},
        {ExtensionParameters.Mpeg, FileExtension.Mpeg},
        {ExtensionParameters.Mxf, FileExtension.Mxf},
        {ExtensionParameters.Rmvb, FileExtension.Rmvb},
        {ExtensionParameters.Mts, FileExtension.Mts},
        {ExtensionParameters.Flv, FileExtension.Flv},
        {ExtensionParameters.Ts, FileExtension.Ts},
        {ExtensionParameters.M2ts, FileExtension.M2ts},
        {ExtensionParameters.Rm, FileExtension.Rm},
        {ExtensionParameters.Insv, FileExtension.Insv},
        {ExtensionParameters.Rsv, FileExtension.Rsv},
        {ExtensionParameters.Klv, FileExtension.Klv},
        {ExtensionParameters.Mpg, FileExtension.Mpg},
        {ExtensionParameters.Aep, FileExtension.Aep},
        {ExtensionParameters.Swf, FileExtension.Swf},
        {ExtensionParameters.Dat, FileExtension.Dat},
        {ExtensionParameters.Webm, FileExtension.Webm},
        
        //audio
        {ExtensionParameters.Mp3, FileExtension.Mp3},
        {ExtensionParameters.Aac, FileExtension.Aac},
        {ExtensionParameters.M4a, FileExtension.M4a},
        {ExtensionParameters.Wav, FileExtension.Wav},
        {ExtensionParameters.Flac, FileExtension.Flac},
        

        {ExtensionParameters.Ape, FileExtension.Ape},
        {ExtensionParameters.Ogg, FileExtension.Ogg},
        {ExtensionParameters.Wma, FileExtension.Wma},
        {ExtensionParameters.Oga, FileExtension.Oga},
        //file
        {ExtensionParameters.Docx, FileExtension.Docx},
        {ExtensionParameters.Pptx, FileExtension.Pptx},
        {ExtensionParameters.Xlsx, FileExtension.Xlsx},
        {ExtensionParameters.Doc, FileExtension.Doc},
        {ExtensionParameters.Ppt, FileExtension.Ppt},
        {ExtensionParameters.Xls, FileExtension.Xls},
        {ExtensionParameters.Epub, FileExtension.Epub},
        
        {ExtensionParameters.Pdf, FileExtension.Pdf},
        {ExtensionParameters.Ai, FileExtension.Ai},
        {ExtensionParameters.Psd, FileExtension.Psd},
        {ExtensionParameters.Psb, FileExtension.Psb},
        {ExtensionParameters.Docm, FileExtension.Docm},
        {ExtensionParameters.Pptm, FileExtension.Pptm},
        {ExtensionParameters.Xlsm, FileExtension.Xlsm},
        {ExtensionParameters.Dotm, FileExtension.Dotm},
        {ExtensionParameters.Potm, FileExtension.Potm},
        {ExtensionParameters.Xltm, FileExtension.Xltm},
        {ExtensionParameters.Key, FileExtension.Key},
        {ExtensionParameters.Numbers, FileExtension.Numbers},
        {ExtensionParameters.Csv, FileExtension.Csv},
        {ExtensionParameters.Papes, FileExtension.Papes},
        {ExtensionParameters.Rtf, FileExtension.Rtf},
        {ExtensionParameters.Txt, FileExtension.Txt},
        {ExtensionParameters.Vcf, FileExtension.Vcf},
        {ExtensionParameters.Mobi, FileExtension.Mobi},
        {ExtensionParameters.Azw3, FileExtension.Azw3},
        //compress
        {ExtensionParameters.Zip, FileExtension.Zip},
        {ExtensionParameters.Hwp, FileExtension.Hwp},
        {ExtensionParameters.Hwpx, FileExtension.Hwpx},
        {ExtensionParameters.Rar, FileExtension.Rar},
        {ExtensionParameters.Win7z, FileExtension.Win7z}
    };
    
    /// <summary>
    /// 根据后缀名获取后缀枚举类型
    /// </summary>
    public static FileExtension GetFileExtensionEnum(string extension)
    {
        // ".JPG" -> Jpg; an extension not in the map gives None
        return ExtensionEnumDictionary.FirstOrDefault(x => string.Equals(x.Key, extension.TrimStart('.'), StringComparison.OrdinalIgnoreCase)).Value;
    }
}
