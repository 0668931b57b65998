/*
 * Maps RepairType values to category tests, analytics labels, page names, file-dialog filter text,
 * completion message types and named-pipe cleanup. Each method is a stateless switch or
 * comparison. A new RepairType member therefore needs a case in each method, or it falls to that
 * method's default: an empty string, "HomePage", MsgType.WaitingDone, or no action. The category
 * tests and filters group demo and normal variants together, while the label method maps them
 * separately.
 */
using System.Windows;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    public static class RepairTypeHelper
        {
            /// <summary>
            /// Treats the demo and normal photo-repair variants as one category; the video,
            /// colorizer and file-enhance tests below follow the same pattern.
            /// </summary>
            public static bool IsPhotoFileEnhance(RepairType repairType)
            {
                if (repairType == RepairType.PhotoRepair || repairType == RepairType.DemoPhotoRepair)
                {
                    return true;
                }
                return false;
            }
    
            public static bool IsVideoFileEnhance(RepairType repairType)
            {
                if (repairType == RepairType.DemoVideoRepair || repairType == RepairType.VideoRepair)
                {
                    return true;
                }
                return false;
            }
    
            public static bool IsColorizerEnhance(RepairType repairType)
            {
                if (repairType == RepairType.DemoColorizerRepair || repairType == RepairType.ColorizerRepair)
                {
                    return true;
                }
                return false;
            }
    
            public static bool IsFileEnhance(RepairType repairType)
            {
                if (repairType == RepairType.DemoFileEnhance || repairType == RepairType.FileEnhance)
                {
                    return true;
                }
                return false;
            }
    
    
            /// <summary>
            /// Returns true for NotRepair and for the photo, video, colorizer and enhance families,
            /// demo or not. Audio, Word, Excel, Epub and None give false.
            /// </summary>
            public static bool IsNotRepair(RepairType repairType)
            {
                return repairType == RepairType.NotRepair || repairType == RepairType.DemoNotRepair || repairType == RepairType.DemoFileEnhance
                       || repairType == RepairType.FileEnhance || repairType == RepairType.DemoVideoRepair || repairType == RepairType.VideoRepair
                       || repairType == RepairType.VideoEnhance || repairType == RepairType.DemoColorizerRepair || repairType == RepairType.ColorizerRepair
                       || repairType == RepairType.ColorizeEnhance || repairType == RepairType.DemoPhotoEnhance || repairType == RepairType.PhotoEnhance
                       || repairType == RepairType.DemoPhotoRepair || repairType == RepairType.PhotoRepair;
            }
    
    
            /// <summary>
            /// Demo types, as well as VideoEnhance and ColorizeEnhance, map to labels starting with
            /// "Query_Repair_". Unlisted types such as None, NotRepair, DemoEpubRepair and
            /// PhotoEnhance produce an empty label.
            /// </summary>
            public static string GaRepairType(RepairType repairType)
            {
                switch (repairType)
                {
                    case RepairType.EpubRepair:
                        return "Epub_Repair";
    
                    case RepairType.AudioRepair:
                        return "Audio_Repair";
    
                    case RepairType.PhotoRepair:
                        return "Picture_Repair";
    
                    case RepairType.VideoRepair:
                        return "Video_Repair";
    
                    case RepairType.WordRepair:
                        return "Word_Repair";
    
                    case RepairType.ExcelRepair:
                        return "Excel_Repair";
    
                    case RepairType.DemoAudioRepair:
                        return "Query_Repair_Audio_Repair";
    
                    case RepairType.DemoPhotoEnhance:
                        return "Query_Repair_photo_Enhance";
    
                    case RepairType.DemoPhotoRepair:
                        return "Query_Repair_Picture_Repair";
    
                    case RepairType.DemoVideoRepair:
                        return "Query_Repair_Video_Repair";
    
                    case RepairType.DemoExcelRepair:
                        return "Query_Repair_Excel_Repair";
    
                    case RepairType.DemoWordRepair:
                        return "Query_Repair_Word_Repair";
    
                    case RepairType.DemoFileEnhance:
                        return "Query_Repair_File_Enhance";
    
                    case RepairType.VideoEnhance:
                        return "Query_Repair_video_Enhance";
    
                    case RepairType.ColorizeEnhance:
                        return "Query_Repair_Colorize";
    
                    case RepairType.FileEnhance:
                        return "Repair_File_Enhance";
    
                    case RepairType.ColorizerRepair:
                        return "Colorize_Repair";
                    
                    case RepairType.DemoColorizerRepair:
                        return "Query_Repair_Colorize_Enhance";
    
                    default:
                        return string.Empty;
                }
            }
    
            /// <summary>
            /// Epub maps to "DocRepair"; FileEnhance, every demo type and all other unlisted types
            /// fall back to "HomePage".
            /// </summary>
            public static string GaPage(RepairType repairType)
            {
                switch (repairType)
                {
                    case RepairType.EpubRepair:
                        return "DocRepair";
    
                    case RepairType.AudioRepair:
                        return "AudioRepair";
    
                    case RepairType.PhotoRepair:
                        return "PhotoRepair";
    
                    case RepairType.VideoRepair:
                        return "VideoRepair";
    
                    case RepairType.WordRepair:
                        return "WordRepair";
    
                    case RepairType.ExcelRepair:
                        return "ExcelRepair";
    
                    case RepairType.ColorizerRepair:
                        return "ColorizerRepair";
    
                    case RepairType.FileEnhance:
                        return "HomePage";
                        
                    default:
                        return "HomePage";
                }
            }
    
            /// <summary>
            /// Fetches filter text from XMText, and each demo variant shares the entry of its
            /// normal type. None has its own entry, while unlisted types such as the enhance values
            /// give an empty string.
            /// </summary>
            public static string RepairFilterFormat(RepairType repairType)
            {
                switch (repairType)
                {
                    case RepairType.None:
                        return XMText.Instance.GetValue(29704);
    
                    case RepairType.EpubRepair:
                    case RepairType.DemoEpubRepair:
                        return XMText.Instance.GetValue(29382);
    
                    case RepairType.AudioRepair:
                    case RepairType.DemoAudioRepair:
                        return XMText.Instance.GetValue(29708);
    
                    case RepairType.ExcelRepair:
                    case RepairType.DemoExcelRepair:
                        return XMText.Instance.GetValue(29412);
    
                    case RepairType.WordRepair:
                    case RepairType.DemoWordRepair:
                        return XMText.Instance.GetValue(29482);
    
                    case RepairType.PhotoRepair:
                    case RepairType.DemoPhotoRepair:
                        return XMText.Instance.GetValue(29712);
    
                    case RepairType.VideoRepair:
                    case RepairType.DemoVideoRepair:
                        return XMText.Instance.GetValue(29716);

                    case RepairType.ColorizerRepair:
                    case RepairType.DemoColorizerRepair:
                        return XMText.Instance.GetValue(29386);
                }
                return string.Empty;
            }
    
            /// <summary>
            /// ColorizerRepair reuses PhotoRepairDone; demo types and every other unlisted type get
            /// WaitingDone.
            /// </summary>
            public static MsgType MsgTypePreview(RepairType repairType)
            {
                switch (repairType)
                {
                    case RepairType.EpubRepair:
                        return MsgType.EpubDone;
    
                    case RepairType.AudioRepair:
                        return MsgType.AudioRepairDone;
    
                    case RepairType.PhotoRepair:
                        return MsgType.PhotoRepairDone;
    
                    case RepairType.VideoRepair:
                        return MsgType.VideoRepairDone;
    
                    case RepairType.WordRepair:
                        return MsgType.WordRepairDone;
    
                    case RepairType.ExcelRepair:
                        return MsgType.ExcelRepairDone;
    
                    case RepairType.ColorizerRepair:
                        return MsgType.PhotoRepairDone;
                }
    
                return MsgType.WaitingDone;
            }
    
            /// <summary>
            /// Releases the named-pipe connection only for Epub, Audio, Video, Word and Excel;
            /// Photo, Colorizer, demo and other types do nothing here.
            /// </summary>
            public static void NamePipeDispose(RepairType repairType)
            {
                switch (repairType)
                {
                    case RepairType.EpubRepair:
                        NamedPipeClient.Instance.DisposeEpub();
                        break;
                    case RepairType.AudioRepair:
                        NamedPipeClient.Instance.DisposeAudio();
                        break;
                    case RepairType.VideoRepair:
                        NamedPipeClient.Instance.DisposeVideo();
                        break;
                    case RepairType.WordRepair:
                        NamedPipeClient.Instance.DisposeWord();
                        break;
                    case RepairType.ExcelRepair:
                        NamedPipeClient.Instance.DisposeExcel();
                        break;
                }
            }
        }
}
