/*
 * Turns repair, conversion and enhancement activity into report calls. The fixed label strings at
 * the top are the exact values passed as action, source and scene labels. Helper methods turn a
 * path or byte count into a format or size bucket, a pixel count into a resolution bucket, and a
 * camera model into a configured tag, then forward them to GACommonHelper or CountReportManage.
 * Some state carries over between calls: _fileFormats keeps the counts left after the previous
 * GAAddFileFormat call, and flags on each FileEnhance decide whether stop and vote reports go out.
 * Purchase events are published through the MvvmLight messenger for subscribers to report.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Windows4FendaToFileRepair.Models;
using System.Windows;
using System.Net.Http;
using System.IO;
using System.Threading.Tasks;
using System.Configuration;
using System.Xml;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using GalaSoft.MvvmLight.Messaging;

namespace Windows4FendaToFileRepair.Helper
{
    public static class GABizHelper
    {
        #region 常量
        /// <summary>
        /// Each field holds the exact text sent as a label in reports. A field can be renamed
        /// without effect, but changing its value changes what gets recorded. Several values below
        /// differ from their field names, so search for a label by its value, not by the field
        /// name.
        /// </summary>
        public static readonly string Direct = "Direct";

        public static readonly string InDirect = "InDirect";

        public static readonly string PreviewBarDrag = "PreviewBarDrag";

        public static readonly string ClickBuyTitlebar = "ClickBuyTitlebar";

        public static readonly string ClickBuyMenu = "ClickBuyMenu";

        public static readonly string ClickUnlock = "ClickUnlock";

        public static readonly string ClickUnlockPreview = "ClickUnlockPreview";

        public static readonly string ClickBuyRegister = "ClickBuyRegister";

        public static readonly string ClickBuyUpgrade = "ClickBuyUpgrade";

        public static readonly string ClickBuyUpgradeAutoExport = "ClickBuyUpgradeAutoExport";

        public static readonly string ClickBuyUpgradeUnlock = "ClickBuyUpgradeUnlock";

        public static readonly string ClickAiRepair = "ClickAiRepair";

        public static readonly string FileNotExists = "FileNotExists";

        public static readonly string ExportDisconnect = "ExportDisconnect";

        /// <summary>
        /// The text sent is UnknownFileAnalysisFailed, not the field name; anything matching on the
        /// reported text has to use that value.
        /// </summary>
        public static readonly string FileDecodeFailed = "UnknownFileAnalysisFailed";

        public static readonly string EnhanceFailed = "EnhanceFailed";

        public static readonly string VideoEnhanceGetVideoToPicFailed = "VideoEnhanceGetVideoToPicFailed";

        public static readonly string VideoEnhanceGetPicToVideoFailed = "VideoEnhanceGetPicToVideoFailed";

        public static readonly string ClickBuyUnlock = "ClickBuyUnlock";

        public static readonly string ClickBuySave = "ClickBuySave";

        public static readonly string GaDelete = "Delete";

        /// <summary>
        /// GANull substitutes this value for null or empty labels. GAAppOneTime and GAAppOneTimeEx
        /// default their label parameter to the same literal text rather than to this field, so
        /// changing the value here would leave those defaults as they are.
        /// </summary>
        public static readonly string GaNull = "Null";

        public static readonly string GaSmallFile = "SmallFileFilteredOut";

        /// <summary>
        /// Success and Successful, like Fail and Failed below, are separate strings, not aliases.
        /// GAAddSuccess sends the short form, so choose the spelling that matches the event a
        /// caller already reports.
        /// </summary>
        public static readonly string GaSuccessful = "Successful";

        public static readonly string GaSuccess = "Success";

        public static readonly string GaFailed = "Failed";

        public static readonly string GaFail = "Fail";

        public static readonly string GaPartSuc = "PartOfSuccessful";

        public static readonly string GaStopped = "Stopped";

        public static readonly string GaOthers = "Others";

        /// <summary>
        /// NewStart and OldStart, like the HistoryPage and NotHistoryPage pair below, are two
        /// opposite values of one choice. The history pair also appears in the RegeditFind list.
        /// </summary>
        public static readonly string GaNewStart = "NewStart";

        public static readonly string GaOldStart = "OldStart";

        public static readonly string GaNotHistory = "NotHistoryPage";

        public static readonly string GaHistory = "HistoryPage";

        public static readonly string GaConvert = "Convert";

        public static readonly string GaNotConvert = "NotConvert";

        public static readonly string GaSaveFailReason = "FailsTo";

        /// <summary>
        /// Each of these nine values joins a save outcome (saved, partly saved, not saved) to a
        /// conversion outcome (converted, conversion failed, partly converted) with an underscore,
        /// giving one label for every combination.
        /// </summary>
        public static readonly string GaSaveSucConvSuc = "Saved_Converted";

        public static readonly string GaSaveSucConvFail = "Saved_ConversionFails";

        public static readonly string GaSaveSucConvPartFail = "Saved_ConvertPartSuccess";

        public static readonly string GaSavePartFailConvPartFail = "PartSaved_ConvertPartSuccess";

        public static readonly string GaSavePartFailConvSuc = "PartSaved_Converted";

        public static readonly string GaSavePartFailConvFail = "PartSaved_ConversionFails";

        public static readonly string GaSaveFailConvPartFail = "FilesNotSaved_ConvertPartSuccess";

        public static readonly string GaSaveFailConvSuc = "FilesNotSaved_Converted";

        public static readonly string GaSaveFailConvFail = "FilesNotSaved_ConversionFails";

        public static readonly string GaSaveSuc = "Saved";

        public static readonly string GaSaveFail = "SaveFail";

        public static readonly string GaSavePartSuc = "SavePartSuc";

        /// <summary>
        /// The value is Dragger; the Add ending exists only in the field name.
        /// </summary>
        public static readonly string GaDraggerAdd = "Dragger";

        public static readonly string GaClickHomeAdd = "ClickHomeAdd";

        public static readonly string GaClickRepairAdd = "ClickRepairAdd";

        /// <summary>
        /// The value is spelled Partialuccess, and that exact text is what gets sent.
        /// </summary>
        public static readonly string GaPartialuccess = "Partialuccess";

        public static readonly string GaNormal = "Normal";

        public static readonly string GaAdvance = "Advance";

        public static readonly string GaButton = "Button";

        public static readonly string GaList = "List";

        /// <summary>
        /// GACamera sends this label for the normal repair, advanced repair and convert types.
        /// GARepairExportResult starts its comma-joined label with it.
        /// </summary>
        public static readonly string GaRepairReport = "RepairReport";

        public static readonly string GaNormalListAll = "NormalListAll";

        public static readonly string GaNormalListSingle = "NormalListSingle";

        public static readonly string GaAdvancePreview = "AdvancePreview";

        public static readonly string GaAdvanceNormalFail = "AdvanceNormalFail";

        public static readonly string GaNormalAuto = "NormalAutoExport";

        public static readonly string GaAdvanceVideoListAll = "AdvanceVideoListAll";

        public static readonly string GaAdvanceVideoListSingle = "AdvanceVideoListSingle";

        public static readonly string GaNorAdv = "NorAdv";

        /// <summary>
        /// GetGaSaveScene starts from this value or from GaAllSaveList, depending on its isRadio
        /// flag. It may then replace the value with GaConvert.
        /// </summary>
        public static readonly string GaSingleSaveList = "SingleSaveList";

        public static readonly string GaAllSaveList = "AllSaveList";

        /// <summary>
        /// GACamera sends this label for the photo, video and audio enhance types, in contrast to
        /// GaRepairReport for the repair types.
        /// </summary>
        public static readonly string GaSaveReport = "SaveReport";

        public static readonly string GaSavePreview = "SavePreview";

        public static readonly string GaPro = "Pro";

        public static readonly string GaFree = "Free";

        public static readonly string GaRegister = "Register";

        public static readonly string GaUpgrade = "Upgrade";

        public static readonly string GaPremium = "Premium";

        public static readonly string GaDiscount = "Discount";

        public static readonly string GaDirectBuy = "DirectBuy";

        public static readonly string GaDecodable = "Decodable";

        public static readonly string GaUndecodable = "Undecodable";

        public static readonly string GaBoth = "Both";

        public static readonly string GaCredit = "Credit";

        public static readonly string GaCreditsVideoEnhance = "CreditsVideoEnhance";

        public static readonly string GaRegisterNavbarTitle = "RegisterNavbarTitle";

        public static readonly string GaRegisterNavMenuMore = "RegisterNavMenuMore";

        public static readonly string GaRegisterPremium = "RegisterPremium";

        public static readonly string GaDirectNavMenuBuy = "DirectNavMenuBuy";

        public static readonly string GaDirectNavbarBuy = "DirectNavbarBuy";

        public static readonly string GaDirectUnlockPreview = "DirectUnlockPreview";

        public static readonly string GaDiscountExit = "DiscountExit";

        /// <summary>
        /// These are exit-discount labels: one base value plus month, year and lifetime variants.
        /// The lifetime value is spelled Liftime.
        /// </summary>
        public static readonly string GaDiscountExitMonth = "DiscountExitMonth";

        public static readonly string GaDiscountExitYear = "DiscountExitYear";

        public static readonly string GaDiscountExitLiftime = "DiscountExitLiftime";

        public static readonly string GaUpgradeDiff = "UpgradeDiff";

        public static readonly string GaUpgradeDiff3Devices = "UpgradeDiff3Devices";

        public static readonly string GaUpgradeDiff5Devices = "UpgradeDiff5Devices";

        public static readonly string GaUpgradeClickSave = "UpgradeClickSave";

        public static readonly string GaUpgradeClickUnlock = "UpgradeClickUnlock";

        public static readonly string GaUpgradeClickTransfer = "UpgradeClickTransfer";

        /// <summary>
        /// GetGaEnhanceAutoExportScene falls back to this label for photo or video enhancement when
        /// auto export is on but CommonUIHelper reports HasRclassify as false.
        /// </summary>
        public static readonly string GaUpgradeClickAutoExport = "UpgradeClickAutoExport";

        public static readonly string GaPremiumDragPreviewBar = "PremiumDragPreviewBar";

        public static readonly string GaPremiumClickAiRepair = "PremiumClickAiRepair";

        public static readonly string GaPremiumClickStartAiRepair = "PremiumClickStartAiRepair";

        public static readonly string GaCreditsClickStartAiRepair = "CreditsClickStartAiRepair";
        public static readonly string GaCreditsAiRepair = "CreditsAiRepair";

        public static readonly string GaPremiumClickSaveSingleList = "PremiumClickSaveSingleList";

        public static readonly string GaPremiumClickSaveAllList = "PremiumClickSaveAllList";

        public static readonly string GaPremiumClickSavePreview = "PremiumClickSavePreview";

        public static readonly string GaPremiumClickSaveReport = "PremiumClickSaveReport";

        public static readonly string GaPremiumClickAiConvert = "PremiumClickAiConvert";

        public static readonly string GaPremiumClickAiTransfer = "PremiumClickAiTransfer";

        public static readonly string GaPremiumClickAiExpand = "PremiumClickAiExpand";

        public static readonly string GaPremiumLeftBottomUnlock = "PremiumLeftBottomUnlock";

        public static readonly string GaPremiumPhotoColorAutoExport = "PremiumPhotoColorAutoExport";

        public static readonly string GaPremiumPhotoEnhanceAutoExport = "PremiumPhotoEnhanceAutoExport";

        /// <summary>
        /// The text sent is PremiumVideoColor, without the AutoExport ending that the field name
        /// carries. The video enhance field below likewise sends PremiumVideoEnhance.
        /// </summary>
        public static readonly string GaPremiumVideoColorAutoExport = "PremiumVideoColor";

        public static readonly string GaPremiumVideoEnhanceAutoExport = "PremiumVideoEnhance";

        public static readonly string GaPremiumAudioPreview = "PremiumAudioPreview";

        public static readonly string GaPremiumVideoPreview = "PremiumVideoPreview";

        /// <summary>
        /// The text sent is PremiumClickSave; the NonRepair part exists only in the field name.
        /// </summary>
        public static readonly string GaPremiumClickSaveNonRepair = "PremiumClickSave";

        /// <summary>
        /// These four values join two decodability states, Deco or Undeco followed by Decodable or
        /// Undecodable, into one label each, covering all four pairings.
        /// </summary>
        public static readonly string GaDecoDecodable = "DecoDecodable";

        public static readonly string GaDecoUndecodable = "DecoUndecodable";

        public static readonly string GaUndecoDecodable = "UndecoDecodable";

        public static readonly string GaUndecoUndecodable = "UndecoUndecodable";

        public static readonly string GaPhotoColorize = "PhotoColorize";

        /// <summary>
        /// This value uses an underscore and a lowercase afterrepair, unlike the camel-case values
        /// around it, and is sent exactly as written.
        /// </summary>
        public static readonly string GaAIexpandAfterrepair = "AIexpand_afterrepair";

        public static readonly string GaAIexpand = "AIexpand";

        public static readonly string GaAITransfer = "AITransfer";

        public static readonly string CreditsVideoEnhance800 = "800";

        public static readonly string CreditsVideoEnhance18000 = "18000";

        public static readonly string CreditsVideoEnhance72000 = "72000";
        #endregion

        #region 私有属性

        /// <summary>
        /// GARepairErrorCode reads this list: whether it contains GAction.RepairFile decides
        /// between the document and photo label types.
        /// </summary>
        private static readonly List<GAction> ActionList = new List<GAction>();
        private static readonly List<string> ActionCodeList = new List<string>();
        /// <summary>
        /// 注册表隔离GA事件
        /// </summary>
        private static readonly List<string> RegeditFind = new List<string>
        {
            GaClickRepairAdd,
            GaConvert,
            GaSingleSaveList,
            GaAllSaveList,
            GaSavePreview,
            GaRegister,
            GaUpgrade,
            GaPremium,
            GaUpgradeDiff5Devices,
            GaUpgradeClickSave,
            GaUpgradeClickUnlock,
            GaUpgradeClickTransfer,
            GaUpgradeClickAutoExport,
            GaUpgradeDiff3Devices,
            GaUpgradeDiff,
            GaHistory,
            GaNotHistory,
            GaUpgradeDiff,
            GaUpgradeDiff,
            GaUpgradeDiff3Devices,
            GaUpgradeDiff5Devices,
            GaUpgradeClickSave,
            GaUpgradeClickUnlock,
            GaUpgradeClickTransfer,
            GaUpgradeClickAutoExport,
        };

        /// <summary>
        /// Holds the per-format counts left after the last GAAddFileFormat call. Each call
        /// subtracts these counts from its new counts and then replaces the whole dictionary with
        /// the result, so the field is reassigned rather than modified in place.
        /// </summary>
        private static Dictionary<string, int> _fileFormats = new Dictionary<string, int>();
        /// <summary>
        /// 倍数映射显示倍数字典
        /// </summary>
        private static readonly Dictionary<string, string> MultiplierShowDic = new Dictionary<string, string>(new GABizHelperIgnoreCase.IgnoreCase());
        #endregion

        #region 开始埋点
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GaInit()
        {
        }
        #endregion

        #region 快速、完成提示弹窗
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GASystemReport()
        {
        }
        #endregion

        #region 快速、完成提示弹窗
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GASystemVersion()
        {
        }
        #endregion

        #region 快速、完成提示弹窗
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string[] BuildBuyLabels(IEnumerable<string> labels, bool isHistory, bool isConvert)
        {
            return default;
        }
        #endregion

        #region 修复文件格式
        /// <summary>
        /// Returns the format label for a file. If the path exists, the extension is read from the
        /// path; otherwise the caller's extension is used. ZIP archives get a size bucket appended,
        /// for example a 300 MB archive gives ZIP_200to500MB.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetGaFileFormat(string filePath, string extension)
        {
            string format;
            if (File.Exists(filePath))
            {
                // Upper-casing with the invariant culture lets the ZIP comparison below match
                // whatever the file's case and whatever the user's locale. When the file does not
                // exist, the caller's extension is used unchanged, so a lowercase zip passed in is
                // not treated as ZIP.
                extension = Path.GetExtension(filePath)?.TrimStart('.')?.ToUpperInvariant();
            }

            // Any extension other than ZIP comes back without its leading dot, so .pdf gives pdf
            // when the file is missing, and a null extension gives null. For ZIP the size lookup
            // is passed 0, so a ZIP whose path does not exist always gets the lowest size bucket.
            format = extension != null && extension.TrimStart('.') == "ZIP" ? "ZIP_" + GABizHelper.GetGaFileSize(filePath, 0) : extension?.TrimStart('.');

            return format;
        }
        #endregion

        #region 修复文件大小
        /// <summary>
        /// Turns a byte count into one of four size labels. When the path exists, the length on
        /// disk replaces the fileSize argument, so the argument matters only for missing files or
        /// null paths; File.Exists returns false for null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetGaFileSize(string filePath, long fileSize)
        {
            if (File.Exists(filePath))
            {
                var fileInfo = new FileInfo(filePath);
                fileSize = fileInfo.Length;
            }

            // Dividing as double keeps the fraction, so the bucket edges are exact. For example,
            // 209,715,200 bytes is exactly 200.0 and lands in 200to500MB, because each test is
            // strictly less-than, while one byte fewer stays in the lowest bucket.
            var size = (double)fileSize / (1024 * 1024);
            // The buckets are below 200, 200 up to 500, 500 up to 800, and 800 or more. A negative
            // size would fall into the lowest bucket.
            return size < 200 ? "200MB以下" : size < 500 ? "200to500MB" : size < 800 ? "500to800MB" : "800MB以上";
        }
        #endregion

        #region 通用


        /// <summary>
        /// 当前为使用软件期间的埋点上报 只记录当次唯一值。其他打开软件重新生成
        /// </summary>
        /// <param name="category"></param>
        /// <param name="action"></param>
        /// <param name="label"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAAppOneTime(GACategory category, GAction action, string label = "Null")
        {
            #region 2022/8/23-切换到新埋点
            // Reports through GACommonHelper.AsyncAppOneTime with the action's label. Any
            // exception thrown there is caught and logged instead of reaching the caller, so
            // callers can fire this without their own handling.
            try
            {
                GACommonHelper.AsyncAppOneTime(action.ToLabel(), label);
            }
            catch (Exception ex)
            {
                // The log text appends the value of the last attribute on the first IsShow element
                // in the GAConfig configuration section. Writing the log therefore needs that
                // section, at least one IsShow element, and at least one attribute on it.
                XmlElement GARoot = (XmlElement)ConfigurationManager.GetSection("GAConfig");
                XmlNodeList notes = GARoot.GetElementsByTagName("IsShow");
                ApplicationHelper.OutPutLog($"GAAppOneTime:{ex.Message}，" + notes[0].Attributes.Item(notes[0].Attributes.Count - 1).Value, LogHelper.LogType.Error);
            }

            // Runs after the report whether the report succeeded or its exception was caught, so
            // the registry step happens even when reporting fails. This step is the only
            // difference from GAAppOneTimeEx.
            int GARegValue = SetGARegeditValue(action);
            #endregion
        }

        /// <summary>
        /// 当前为使用软件期间的埋点上报 只记录当次唯一值。其他打开软件重新生成
        /// </summary>
        /// <param name="category"></param>
        /// <param name="action"></param>
        /// <param name="label"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAAppOneTimeEx(GACategory category, GAction action, string label = "Null")
        {
            #region 2022/8/23-切换到新埋点
            // Same report and the same error logging as GAAppOneTime, but nothing follows the try
            // block, so no registry value is set.
            try
            {
                GACommonHelper.AsyncAppOneTime(action.ToLabel(), label);
            }
            catch (Exception ex)
            {
                XmlElement GARoot = (XmlElement)ConfigurationManager.GetSection("GAConfig");
                XmlNodeList notes = GARoot.GetElementsByTagName("IsShow");
                ApplicationHelper.OutPutLog($"GAAppOneTime:{ex.Message}，" + notes[0].Attributes.Item(notes[0].Attributes.Count - 1).Value, LogHelper.LogType.Error);
            }
            #endregion
        }
        #endregion

        #region 修复相关

        /// <summary>
        /// 开始修复
        /// </summary>
        /// <param name="type"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAStartRepair(RepairType type)
        {
        }

        /// <summary>
        /// 用户点击add按钮计数
        /// </summary>
        /// <param name="type"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAAdd(RepairType type)
        {
        }

        /// <summary>
        /// 用户点击管理器添加按钮
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAWindowAdd(RepairType type)
        {
        }

        /// <summary>
        /// 用户点击管理器增强添加按钮
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAEnhanceAdd(RepairType type)
        {
        }

        /// <summary>
        /// 用户选中文件时计数（一次性去重）
        /// </summary>
        /// <param name="type"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAAddSuccess(RepairType type)
        {
            #region 2022/8/23-切换到新埋点
            // Normal and advanced repair both report under RepairFile, and Convert reports under
            // ConvertFile, each with the Success label. Any other repair type falls through the
            // switch and reports nothing.
            switch (type)
            {
                case RepairType.Repaire:
                    GACommonHelper.AsyncAppOneTime(GAction.RepairFile.ToLabel(), GaSuccess);
                    break;
                case RepairType.AdvanceRepair:
                    GACommonHelper.AsyncAppOneTime(GAction.RepairFile.ToLabel(), GaSuccess);
                    break;
                case RepairType.Convert:
                    GACommonHelper.AsyncAppOneTime(GAction.ConvertFile.ToLabel(), GaSuccess);
                    break;
            }
            #endregion
        }

        /// <summary>
        /// 用户选中文件时计数（一次性去重）
        /// </summary>
        /// <param name="type"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAEnhanceAddSuccess(RepairType type)
        {
            #region 2022/8/23-切换到新埋点
            // Photo, video and audio enhancement each report under their own action with the
            // Success label. Repair, convert and any other types send nothing.
            switch (type)
            {
                case RepairType.PotoEnhance:
                    GACommonHelper.AsyncAppOneTime(GAction.PhotoRepair.ToLabel(), GaSuccess);
                    break;
                case RepairType.VideoEnhance:
                    GACommonHelper.AsyncAppOneTime(GAction.VideoRepair.ToLabel(), GaSuccess);
                    break;
                case RepairType.AudioEnhance:
                    GACommonHelper.AsyncAppOneTime(GAction.AudioRepair.ToLabel(), GaSuccess);
                    break;
            }
            #endregion
        }

        /// <summary>
        /// 用户删除文件时计数
        /// </summary>
        /// <param name="type"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GARemove(RepairType type)
        {
        }

        /// <summary>
        /// 用户点击删除全部计数
        /// </summary>
        /// <param name="type"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GARemoveAll(RepairType type)
        {
        }

        /// <summary>
        /// 分辨率
        /// </summary>
        /// <param name="type">修复类型</param>
        /// <param name="width">沙盒壳宽度</param>
        /// <param name="height">沙盒壳高度</param>
        /// <param name="extension">文件拓展名</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAResolution(RepairType type, int width, int height, string extension)
        {
            #region 2022/8/23-切换到新埋点
            // The bucket is chosen from the pixel count, width times height, not from the height
            // alone. A zero width or height makes the product 0, and the method returns without
            // logging anything.
            int resVa = width * height;
            if (resVa == 0)
            { return; }

            // Matching is exact and case-sensitive, including the leading dot. An uppercase .MP4,
            // or any extension not in this list such as .mov, is logged in the photo branch below.
            string[] extensions = new[] { ".m4v", ".mv4", ".webm", ".mp4", ".3gp2", ".amv", ".f4v", ".swf", ".3gp" };

            if (extensions.Contains(extension))
            {
                // The guards cover contiguous ranges whose upper ends are inclusive, so each
                // positive count hits exactly one case. For example, 1280x720 = 921,600 lands in
                // 480-720P, and 1920x1080 = 2,073,600 lands in 720-1080P. Every line is logged
                // with a count of 0.
                switch (resVa)
                {
                    case int a when a <= 230400: CountReportManage.CountLinkPageLog($"VideoRepairOriginRes ,Reason= 240P", 0); break;
                    case int a when a > 230400 && a <= 360000: CountReportManage.CountLinkPageLog($"VideoRepairOriginRes ,Reason= 240-360P", 0); break;
                    case int a when a > 360000 && a <= 480000: CountReportManage.CountLinkPageLog($"VideoRepairOriginRes ,Reason= 360-480P", 0); break;
                    case int a when a > 480000 && a <= 921600: CountReportManage.CountLinkPageLog($"VideoRepairOriginRes ,Reason= 480-720P", 0); break;
                    case int a when a > 921600 && a <= 2304000: CountReportManage.CountLinkPageLog($"VideoRepairOriginRes ,Reason= 720-1080P", 0); break;
                    case int a when a > 2304000: CountReportManage.CountLinkPageLog($"VideoRepairOriginRes ,Reason= OtherRes", 0); break;
                }
            }
            else
            {
                // Same thresholds and bucket names as the video branch, only under the
                // PhotoRepairOriginRes prefix.
                switch (resVa)
                {
                    case int a when a <= 230400: CountReportManage.CountLinkPageLog($"PhotoRepairOriginRes ,Reason= 240P", 0); break;
                    case int a when a > 230400 && a <= 360000: CountReportManage.CountLinkPageLog($"PhotoRepairOriginRes ,Reason= 240-360P", 0); break;
                    case int a when a > 360000 && a <= 480000: CountReportManage.CountLinkPageLog($"PhotoRepairOriginRes ,Reason= 360-480P", 0); break;
                    case int a when a > 480000 && a <= 921600: CountReportManage.CountLinkPageLog($"PhotoRepairOriginRes ,Reason= 480-720P", 0); break;
                    case int a when a > 921600 && a <= 2304000: CountReportManage.CountLinkPageLog($"PhotoRepairOriginRes ,Reason= 720-1080P", 0); break;
                    case int a when a > 2304000: CountReportManage.CountLinkPageLog($"PhotoRepairOriginRes ,Reason= OtherRes", 0); break;
                }
            }
            #endregion
        }

        /// <summary>
        /// 相机型号
        /// </summary>
        /// <param name="type">修复类型</param>
        /// <param name="camera">设备型号 沙盒壳</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GACamera(RepairType type, string camera)
        {
            #region 2022/8/23-切换到新埋点
            // tagIndex stays 0 unless a TagValue element's value attribute equals camera exactly,
            // compared case-sensitively. A result of 0 therefore means not found, and a configured
            // key of 0 would look the same as a missing camera.
            int tagIndex = 0;
            XmlElement GARoot = (XmlElement)ConfigurationManager.GetSection("GAConfig");
            if (GARoot != null)
            {
                XmlNodeList tagValue = GARoot.GetElementsByTagName("TagValue");
                // The loop does not stop at the first match, so if several TagValue elements carry
                // the same value, the last one's key wins. A key attribute that is absent or not
                // an integer makes Convert.ToInt32 throw.
                foreach (var tag in tagValue)
                {
                    if (((XmlElement)tag).GetAttribute("value").Equals(camera))
                    {
                        tagIndex = Convert.ToInt32(((XmlElement)tag).GetAttribute("key"));
                    }
                }
            }

            // An unmatched camera is written to RegisterLogManager and the error log instead of
            // being reported. This includes a null camera and a missing GAConfig section.
            if (tagIndex == 0)
            {
                RegisterLogManager.LogCameraErrorTag(camera);
                ApplicationHelper.OutPutLog("相机型号缺失:" + camera, LogHelper.LogType.Error);
            }
            else
            {
                // Normal repair, advanced repair and convert send the tag index as text with
                // GaRepairReport. The three enhance types send it with GaSaveReport. Any other
                // type sends nothing.
                switch (type)
                {
                    case RepairType.Repaire:
                        ReportCameraTag(tagIndex.ToString(), GaRepairReport);
                        break;
                    case RepairType.AdvanceRepair:
                        ReportCameraTag(tagIndex.ToString(), GaRepairReport);
                        break;
                    case RepairType.Convert:
                        ReportCameraTag(tagIndex.ToString(), GaRepairReport);
                        break;
                    case RepairType.PotoEnhance:
                        ReportCameraTag(tagIndex.ToString(), GaSaveReport);
                        break;
                    case RepairType.VideoEnhance:
                        ReportCameraTag(tagIndex.ToString(), GaSaveReport);
                        break;
                    case RepairType.AudioEnhance:
                        ReportCameraTag(tagIndex.ToString(), GaSaveReport);
                        break;
                    default:
                        break;
                }
            }
            #endregion
        }

        /// <summary>
        /// 修复结果
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GARepairResult(RepairType type, string reason, int successCount, int repairCount, string duration)
        {
        }

        /// <summary>
        /// 扫描结果页面计数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAResultPage(RepairType type, int repairCount)
        {
        }

        /// <summary>
        /// 部分修复成功页面埋点计数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAResultPagePart(RepairType type)
        {
        }

        /// <summary>
        /// 全部修复失败页面埋点计数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAResultPageAllFail(RepairType type)
        {
        }

        /// <summary>
        /// 修复文件格式计数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GARepairFmResult(RepairType type, SafeDictionary<string, GARepairFile> gaRepairFilesSafeDictionary)
        {
            #region 2022/8/23-切换到新埋点

            // Normal and advanced repair use the wider format table below and the RepairFm prefix.
            // Every other type uses the six-format table and the RepairAuto prefix.
            RepairType[] repairTypes = new[]
            {
                Models.RepairType.Repaire,
                Models.RepairType.AdvanceRepair
            };

            if (repairTypes.Any(x => x == type))
            {
                // The byte value marks whether a format has already been logged in this call. The
                // first entry of a format logs its own Count, and later entries with the same
                // Format log 1. For example, two MP4 entries with counts 3 and 2 log 3, then 1, in
                // enumeration order. Every Format must be one of these keys, in this exact case,
                // or the indexer throws KeyNotFoundException.
                Dictionary<string, byte> formatDic = new Dictionary<string, byte>()
                {
                    { "MP4", 0 },
                    { "MP3", 0 },
                    { "MOV", 0 },
                    { "INDD", 0 },
                    { "MDB", 0 },
                    { "ACCDB", 0 },
                    { "ZIP", 0 },
                    { "RAR", 0 },
                    { "7Z", 0 },
                    { "MSG", 0 },
                    { "PPT", 0 },
                    { "PPTX", 0 },
                    { "EML", 0 },
                    { "XLSX", 0 },
                    { "XLS", 0 },
                    { "DOC", 0 },
                    { "DOCX", 0 },
                    { "PDF", 0 },
                    { "JPG", 0 },
                    { "JPEG", 0 },
                    { "PNG", 0 },
                    { "AI", 0 },
                    { "EPS", 0 },
                };

                // The ZIP entry is enumerated into a list of strings before it is removed. Remove
                // acts on the caller's dictionary, so after this method returns that dictionary no
                // longer holds a ZIP key.
                List<string> zipSizeList = gaRepairFilesSafeDictionary["ZIP"].ToList();
                gaRepairFilesSafeDictionary.Remove("ZIP");

                foreach (var item in gaRepairFilesSafeDictionary)
                {
                    int count = formatDic[item.Value.Format] == 0 ? item.Value.Count : 1;
                    CountReportManage.CountLinkPageLog($"RepairFm ,FileFormat= {item.Value.Format}", count);

                    // An entry whose Format is ZIP also logs one extra line per collected zip
                    // size, written as ZIP_ followed by the size, using the same count as its main
                    // line.
                    if (item.Value.Format == "ZIP")
                    {
                        foreach (var zipSize in zipSizeList)
                        {
                            CountReportManage.CountLinkPageLog($"RepairFm ,FileFormat= {item.Value.Format}_{zipSize}", count);
                        }
                    }

                    formatDic[item.Value.Format] = 1;
                }
            }
            else
            {
                // Applies the same first-entry-counts-in-full rule, but accepts only these six
                // formats and has no special ZIP handling.
                Dictionary<string, byte> formatDic = new Dictionary<string, byte>()
                {
                    { "MP4", 0 },
                    { "MP3", 0 },
                    { "MOV", 0 },
                    { "JPG", 0 },
                    { "JPEG", 0 },
                    { "PNG", 0 },
                };

                foreach (var item in gaRepairFilesSafeDictionary)
                {
                    int count = formatDic[item.Value.Format] == 0 ? item.Value.Count : 1;
                    CountReportManage.CountLinkPageLog($"RepairAuto ,FileFormat= {item.Value.Format}", count);
                    formatDic[item.Value.Format] = 1;
                }
            }
            #endregion
        }

        /// <summary>
        /// 各个格式下各个errcode的埋点计数
        /// </summary>
        /// <param name="type"></param>
        /// <param name="gaRepairFilesErrorCodeSafeDictionary">errcode</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GARepairErrorCode(RepairType type, SafeDictionary<string, HashSet<int>> gaRepairFilesErrorCodeSafeDictionary)
        {
            #region 2022/8/23-切换到新埋点
            // The label type is Repaire_Document only when ActionList contains GAction.RepairFile;
            // otherwise it is Repaire_Photo, whatever repair type is passed.
            string labelType = "Repaire_Document";
            if (!ActionList.Contains(GAction.RepairFile))
            {
                labelType = "Repaire_Photo";
            }

            // Each format's codes come from a HashSet, so each distinct code is logged once with
            // count 1. For example, PDF with codes {3, 7} gives two lines.
            foreach (var item in gaRepairFilesErrorCodeSafeDictionary)
            {
                foreach (var code in item.Value)
                {
                    CountReportManage.CountLinkPageLog($"RepairError ,FileFormat= {item.Key},Code={code},{labelType}", 1);
                }
            }

            #endregion
        }

        /// <summary>
        /// 选择导出文件格式计数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GARepairSelectExport(RepairType type, SafeDictionary<string, GARepairFile> gaRepairFilesSafeDictionary)
        {
        }

        /// <summary>
        /// 修复成功的格式
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GARepairExportResult(RepairType type, SafeDictionary<string, GARepairFile> gaRepairFilesSafeDictionary)
        {
            #region 2022/8/23-切换到新埋点
            // Builds RepairReport followed by every format key from GetFormatDictionary, separated
            // by commas. For example, PDF and DOCX give RepairReport,PDF,DOCX, and with no formats
            // the label is just RepairReport. The whole string is sent as the source label, with
            // Null as the scene label.
            string LableTpe = GaRepairReport;

            string label = LableTpe;
            foreach (var item in gaRepairFilesSafeDictionary.GetFormatDictionary())
            {
                label = label + "," + item.Value.Key;
            }

            GACommonHelper.AsyncCategoryAndAction(GACategory.Repair.ToCategory(), GAction.RepairProgressClickRepairSuccessful.ToAction(), sourceLabel: label, sceneLabel: "Null");
            #endregion
        }
        #endregion

        #region 修复预览

        /// <summary>
        /// 预览点击
        /// </summary>
        /// <param name="type"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAPreview(RepairType type)
        {
        }
        #endregion

        #region 修复导出

        /// <summary>
        /// 导出点击
        /// </summary>
        /// <param name="type"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAExport(RepairType type)
        {
        }
        #endregion

        #region 深度结果修复埋点

        /// <summary>
        /// 打开深度修复后记录打开次数
        /// </summary>
        /// <param name="type"></param>
        /// <param name="file"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAOpenAdvancedRepair(RepairType type, FileRepair file)
        {
        }

        /// <summary>
        /// 用户点击深度修复结果页面的add按钮
        /// </summary>
        /// <param name="type"></param>
        /// <param name="file"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAAdvancedRepairAdd(RepairType type, FileRepair file)
        {
        }

        /// <summary>
        /// 用户点击管理器的add按钮
        /// </summary>
        /// <param name="type"></param>
        /// <param name="file"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAAdvancedRepairWindow(RepairType type, FileRepair file)
        {
        }

        /// <summary>
        /// 开始深度修复
        /// </summary>
        /// <param name="type"></param>
        /// <param name="extension"></param>
        /// <param name="isTryAdvanceRepair"></param>
        /// <param name="label"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAStartAdvancedRepair(RepairType type, string extension, bool isTryAdvanceRepair, string label)
        {
        }

        /// <summary>
        /// 用户点击深度修复增加文件个数 文件选中时按文件单次计数
        /// </summary>
        /// <param name="type"></param>
        /// <param name="extension"></param>
        /// <param name="isTryAdvanceRepair"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAAdvancedRepairSuccess(RepairType type, string extension, bool isTryAdvanceRepair)
        {
        }

        /// <summary>
        /// 深度修复成功埋点
        /// </summary>
        /// <param name="type"></param>
        /// <param name="format"></param>
        /// <param name="result"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAAdvancedRepairResult(RepairType type, string format, int result)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAFormatAsk(RepairType type, string format)
        {
        }
        #endregion

        #region 修复导航
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GANavigation(RepairType type)
        {
        }
        #endregion

        #region 文件格式

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAAddFileFormat(RepairType type, SafeDictionary<string, int> fileFormat)
        {
            #region 2022/8/23-切换到新埋点
            // Reports only the growth since the previous call. From each nonzero count, the stored
            // count for the same format is subtracted, with a floor of 0. A format not stored
            // before keeps its full count, and zero counts are skipped and stay 0.
            IDictionary<string, int> dictionary = ToFormatDictionary(fileFormat);
            IDictionary<string, int> dictionary2 = ToFormatDictionary(_fileFormats);
            // Iterating a ToList snapshot lets the loop write adjusted values back into dictionary
            // without disturbing the enumeration it is walking.
            foreach (KeyValuePair<string, int> keyValuePair in dictionary.ToList())
            {
                if (keyValuePair.Value == 0)
                {
                    continue;
                }

                foreach (KeyValuePair<string, int> keyValuePair2 in dictionary2)
                {
                    if (!(keyValuePair2.Key == keyValuePair.Key))
                    {
                        continue;
                    }

                    // A count smaller than the stored one becomes 0 rather than negative, and the
                    // search for that format stops there.
                    if (keyValuePair.Value < keyValuePair2.Value)
                    {
                        dictionary[keyValuePair.Key] = 0;
                        break;
                    }

                    dictionary[keyValuePair.Key] -= keyValuePair2.Value;
                    break;
                }
            }

            // The adjusted values, not the raw ones, become the new baseline. For example, stored
            // {MP4: 2} and new {MP4: 5, PDF: 1} give {MP4: 3, PDF: 1}. A later call with {MP4: 5}
            // then yields 2, because 3 was stored.
            _fileFormats = new Dictionary<string, int>(dictionary);
            #endregion
        }
        #endregion

        #region 增强格式计数埋点

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GARepairFile(RepairType type, SafeDictionary<string, GARepairFile> gaRepairFilesSafeDictionary)
        {
            #region 2022/8/23-切换到新埋点

            // Only normal and advanced repair log a RepairFileCount line per entry, using its
            // Count. The two enhance cases, and any type without a case such as convert or audio,
            // log nothing.
            foreach (var item in gaRepairFilesSafeDictionary)
            {
                switch (type)
                {
                    case RepairType.Repaire:
                        CountReportManage.CountLinkPageLog($"RepairFileCount ,FileFormat= {item.Value.Format}", item.Value.Count);
                        break;
                    case RepairType.AdvanceRepair:
                        CountReportManage.CountLinkPageLog($"RepairFileCount ,FileFormat= {item.Value.Format}", item.Value.Count);
                        break;
                    case RepairType.PotoEnhance:
                        break;
                    case RepairType.VideoEnhance:
                        break;
                }
            }
            #endregion
        }
        #endregion

        #region 增强类埋点

        /// <summary>
        /// 增强预览埋点计数
        /// </summary>
        /// <param name="type"></param>
        /// <param name="file"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAEnhancePreview(RepairType type, FileEnhance file)
        {
        }

        /// <summary>
        /// 预览提前结束三种情况，取消、失败、成功
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAEnhancePreviewStop(RepairType type)
        {
        }

        /// <summary>
        /// 预览结束计数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAEnhancePreviewFinish(RepairType type, double duration, int success, FileEnhance file)
        {
        }

        /// <summary>
        /// 点击导出
        /// </summary>
        /// <param name="type"></param>
        /// <param name="exportNum"></param>
        /// <param name="totalNum"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAEnhanceExport(RepairType type, int exportNum, int totalNum)
        {
        }

        /// <summary>
        /// 成功点击
        /// </summary>
        /// <param name="type"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAEnhanceExportSuccess(RepairType type)
        {
        }

        /// <summary>
        /// 按增强类型分别埋点
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAEnhanceExportModel(RepairType type, List<FileEnhance> fileEnhances)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAPreviewEnhanceSuccess(RepairType type, string reason)
        {
        }

        /// <summary>
        /// 选中图片点击导出，提示弹框中demo图片标记数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAEnhanceDemo(RepairType type, int fileTag)
        {
        }

        /// <summary>
        /// 断网超时时修改图片dpi埋点
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAEnhancePreviewDpi(FileEnhance file)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAEnhancerDownLoadFinish(RepairType repairType, double duration)
        {
        }

        /// <summary>
        /// 增强器失败计数
        /// </summary>
        /// <param name="repairType"></param>
        /// <param name="fail">单种模型失败计数</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAEnhancerDownloadFail(RepairType repairType, int fail)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAEnhancerDownLoadStopPop(RepairType repairType)
        {
        }
        #endregion

        #region 购买相关

        /// <summary>
        /// 导航栏立即购买按钮点击埋点计数(点击立即购买按钮)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GANavigationBuyNow(RepairType repairType, ViewModelLocator locator, string obj)
        {
        }

        /// <summary>
        /// 增强导出选择的模式和文件记数
        /// </summary>
        /// <param name="repairType"></param>
        /// <param name="way"></param>
        /// <param name="count"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAExportWay(RepairType repairType, int way, int count)
        {
        }

        /// <summary>
        /// 普通修复导出记数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GARegisterFormatExport()
        {
        }

        /// <summary>
        /// 点击增强预览 限制按数量处理埋点
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAPreviewBuy(RepairType repairType)
        {
        }

        /// <summary>
        /// 预览限制 埋点
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAPreviewLimit(RepairType repairType)
        {
        }
        #endregion


        /// <summary>
        /// 压缩包点开埋点
        /// </summary>
        /// <param name="fileRepair"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAZipSize(FileRepair fileRepair)
        {
            #region 2022/8/23-切换到新埋点
            // Only a file whose PreRepairStatus is Compositing is counted. It first goes through
            // GAAdvancedRepairAdd, then logs ClickOpenZip with its size bucket. The size is read
            // from the file on disk when the path exists and from Filesize otherwise.
            if (fileRepair.PreRepairStatus == PreRepairStatus.Compositing)
            {
                GAAdvancedRepairAdd(fileRepair.Type, fileRepair);
                CountReportManage.CountLinkPageLog($"ClickOpenZip ,FileSize= {GABizHelper.GetGaFileSize(fileRepair.Filepath, fileRepair.Filesize)}", 0);
            }
            #endregion
        }

        /// <summary>
        /// 点击事件埋点 1.3.2以后使用此方法
        /// </summary>
        /// <param name="category"></param>
        /// <param name="action"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GACategoryAndAction(GAPageCategory category, GAPageAction action)
        {
            #region 2022/8/23-切换到新埋点
            // Every GACategoryAndAction overload ends in GACommonHelper.AsyncCategoryAndAction.
            // This one sends only the category and the action, with no extra labels.
            GACommonHelper.AsyncCategoryAndAction(category, action);
            #endregion
        }

        /// <summary>
        /// 点击事件埋点 1.3.2以后使用此方法
        /// </summary>
        /// <param name="category"></param>
        /// <param name="action"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GACategoryAndAction(GAPageCategory category, GAPageAction action, params string[] otherLabel)
        {
            #region 2022/8/23-切换到新埋点
            // dicLabel is passed as null, and the extra labels go through unchanged as the params
            // array.
            GACommonHelper.AsyncCategoryAndAction(category, action, null, otherLabel);
            #endregion
        }

        /// <summary>
        /// 点击事件埋点 1.3.2以后使用此方法
        /// </summary>
        /// <param name="category"></param>
        /// <param name="action"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GACategoryAndAction(GAPageCategory category, GAPageCoreFuncName coreFuncName, GAPageAction action)
        {
            #region 2022/8/23-切换到新埋点
            // Forwards only the category and the action, the same call the two-argument overload
            // makes.
            GACommonHelper.AsyncCategoryAndAction(category, action);
            #endregion
        }

        /// <summary>
        /// 点击事件埋点 1.3.2以后使用此方法
        /// </summary>
        /// <param name="category"></param>
        /// <param name="action"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GACategoryAndAction(GAPageCategory category, GAPageCoreFuncName coreFuncName, GAPageAction action, Dictionary<string, string> dicLabel)
        {
            #region 2022/8/23-切换到新埋点
            // The explicit null reaches the params parameter in normal form, so the five-argument
            // overload receives otherLabel as a null array, not an empty one.
            GACategoryAndAction(category, coreFuncName, action, dicLabel, null);
            #endregion
        }

        /// <summary>
        /// 点击事件埋点 1.3.2以后使用此方法
        /// </summary>
        /// <param name="category"></param>
        /// <param name="action"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GACategoryAndAction(GAPageCategory category, GAPageCoreFuncName coreFuncName, GAPageAction action, params string[] otherLabel)
        {
            #region 2022/8/23-切换到新埋点
            // Passes null for dicLabel along with the caller's labels, so both this overload and
            // the dictionary overload above meet in the five-argument overload below.
            GACategoryAndAction(category, coreFuncName, action, null, otherLabel);
            #endregion
        }

        /// <summary>
        /// 点击事件埋点 1.3.2以后使用此方法
        /// </summary>
        /// <param name="category"></param>
        /// <param name="action"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GACategoryAndAction(GAPageCategory category, GAPageCoreFuncName coreFuncName, GAPageAction action, Dictionary<string, string> dicLabel, params string[] otherLabel)
        {
            #region 2022/8/23-切换到新埋点
            GACommonHelper.AsyncCategoryAndAction(category, action, dicLabel, otherLabel);
            #endregion
        }

        /// <summary>
        /// 点击事件埋点 1.3.2以后使用此方法
        /// </summary>
        /// <param name="category"></param>
        /// <param name="action"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GACategoryAndAction(GAPageCategory category, GAPageAction action, Dictionary<string, string> dicLabel, params string[] otherLabel)
        {
            #region 2022/8/23-切换到新埋点
            // Sends the same category, action, dictionary and labels as the five-argument overload
            // above, just without a core function name argument.
            GACommonHelper.AsyncCategoryAndAction(category, action, dicLabel, otherLabel);
            #endregion
        }

        /// <summary>
        /// 购买埋点，订阅法发送
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GASubscribeShowBuy(GAPageCoreFuncName coreFuncName, string sourceLabel, string sceneLabel, string userLabel = null, string score = null)
        {
            #region 2022/8/23-切换到新埋点
            // Nothing is reported here. The labels are packed into a BuyShowBuyInfo and published
            // on the MvvmLight default messenger, so the report happens only in whichever
            // recipients registered for that message type. With no recipient registered, the send
            // has no effect.
            BuyShowBuyInfo info = new BuyShowBuyInfo()
            {
                coreFuncName = coreFuncName,
                sourceLabel = sourceLabel,
                sceneLabel = sceneLabel,
                userLabel = userLabel,
                score = score,
            };
            Messenger.Default.Send<BuyShowBuyInfo>(info);
            #endregion
        }

        /// <summary>
        /// 购买埋点，订阅法发送
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GASubscribeClickBuy(GAPageCoreFuncName coreFuncName, string sourceLabel, string sceneLabel, string userLabel = null, string score = null)
        {
            #region 2022/8/23-切换到新埋点
            // Uses the same pattern with BuyGoToBuyInfo, so show events and click events reach
            // different subscribers according to their message type.
            BuyGoToBuyInfo info = new BuyGoToBuyInfo()
            {
                coreFuncName = coreFuncName,
                sourceLabel = sourceLabel,
                sceneLabel = sceneLabel,
                userLabel = userLabel,
                score = score,
            };
            Messenger.Default.Send<BuyGoToBuyInfo>(info);
            #endregion
        }

        /// <summary>
        /// 购买弹窗展示: 晋升版差异弹窗;
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GABuyUpgradeDiffShow()
        {
            // The label carries the current license count. For example, it is UpgradeDifferences:3
            // when DeviceState.LicenseCount is 3.
            GACommonHelper.AsyncCategoryAndAction(GACategory.Register.ToCategory(), GAPageCategory.BuyShowBuy.ToCategory(), GAction.UpgradePop.ToAction(), $"UpgradeDifferences:{GlobalSavedData.DeviceState.LicenseCount}");
        }

        /// <summary>
        /// 购买弹窗PC点击：晋升版差异弹窗;
        /// </summary>
        /// <param name="deviceLabel"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GABuyUpgradeDiffClickPcs(string deviceLabel)
        {
            // The label joins the BuyClickBuy page label, the device label and the current license
            // count with colons, in that order.
            GAPageCategory pageCategory = GAPageCategory.BuyClickBuy;
            GACommonHelper.AsyncCategoryAndAction(GACategory.Register.ToCategory(), GAPageCategory.BuyClickBuy.ToCategory(), GAction.UpgradePopPcs.ToAction(), $"{pageCategory.ToLabel()}:{deviceLabel}:{GlobalSavedData.DeviceState.LicenseCount}");
        }

        /// <summary>
        /// Returns the source label for a save: the single-list or all-list label chosen by
        /// isRadio, replaced by GaConvert when HasExportConvert reports conversion for the files
        /// considered.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetGaSaveScene(bool isRadio)
        {
            #region 2022/8/23-切换到新埋点
            string sourceLabel = isRadio ? GaSingleSaveList : GaAllSaveList;

            // When no format can be converted, the list label is returned without looking at any
            // files.
            if (!CommonUIHelper.Instance.HasFormatCanConvert())
            {
                return sourceLabel;
            }

            List<FileRepair> adlist = GlobalSavedData.ExportFiles;
            // With auto export on, the files considered are the repair files whose
            // NormalExportModel is set and has IsAutomationturnCheck. If none qualify, it falls
            // back to ExportFiles, the same list used when auto export is off.
            if (GlobalSavedData.AutoExport)
            {
                List<FileRepair> adlist2 = new List<FileRepair>();
                GlobalSavedData.RepairFiles.ForEach(delegate (FileRepair fileItem)
                {
                    if (fileItem.NormalExportModel != null && fileItem.NormalExportModel.IsAutomationturnCheck)
                    {
                        adlist2.Add(fileItem);
                    }
                });
                if (adlist2.Count == 0)
                {
                    adlist2 = GlobalSavedData.ExportFiles;
                }
                adlist = adlist2;
            }

            if (HasExportConvert(adlist, isRadio))
            {
                sourceLabel = GaConvert;
            }

            return sourceLabel;
            #endregion
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetGaEnhanceAutoExportScene(RepairType repairType)
        {
            #region 2022/8/23-切换到新埋点
            // Returns an empty string unless auto export is on and the type is photo or video
            // enhancement. In those cases HasRclassify picks either the premium color label for
            // that type or GaUpgradeClickAutoExport. Audio and every other type always yield an
            // empty string.
            string sourceLabel = string.Empty;
            switch (repairType)
            {
                case RepairType.PotoEnhance:
                    if (GlobalSavedData.AutoExport)
                    {
                        sourceLabel = CommonUIHelper.Instance.HasRclassify() ? GaPremiumPhotoColorAutoExport : GaUpgradeClickAutoExport;
                    }
                    break;
                case RepairType.VideoEnhance:
                    if (GlobalSavedData.AutoExport)
                    {
                        sourceLabel = CommonUIHelper.Instance.HasRclassify() ? GaPremiumVideoColorAutoExport : GaUpgradeClickAutoExport;
                    }
                    break;
                case RepairType.AudioEnhance:
                    break;
            }
            return sourceLabel;
            #endregion
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GABuyShowBuy(GAPageCoreFuncName coreFuncName, params string[] otherLabel)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GABuyShowBuy(GAPageCoreFuncName coreFuncName, bool isHistory, bool isConvert, params string[] otherLabel)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GABuyGoToBuy(GAPageCoreFuncName coreFuncName, params string[] otherLabel)
        {
            #region 2022/8/23-切换到新埋点
            // Forwards to the four-argument overload with isHistory and isConvert both false.
            GABuyGoToBuy(coreFuncName, false, false, otherLabel);
            #endregion
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GABuyGoToBuy(GAPageCoreFuncName coreFuncName, bool isHistory, bool isConvert, params string[] otherLabel)
        {
        }

        /// <summary>
        /// AI API音视频转文字触发AI转换功能请求
        /// </summary>
        /// <param name="repairType"></param>
        /// <param name="label1"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AIApiTriggerAIStart(RepairType repairType, string label1)
        {
            #region 2022/8/23-切换到新埋点
            // Audio enhancement reports the AI transfer start action and video enhancement the
            // video enhance start action, each with label1 as the only label. Any other type sends
            // nothing.
            switch (repairType)
            {
                case RepairType.AudioEnhance:
                    GACommonHelper.AsyncCategoryAndAction(GACategory.Repair.ToCategory(), GAPageCoreFuncName.PremiumResult.ToCoreFuncName(), GAction.AiRepairAITransferStart.ToAction(), $"{label1}");
                    break;
                case RepairType.VideoEnhance:
                    GACommonHelper.AsyncCategoryAndAction(GACategory.Repair.ToCategory(), GAPageCoreFuncName.PremiumResult.ToCoreFuncName(), GAction.AiRepairVideoEnhanceStart.ToAction(), $"{label1}");
                    break;
                default:
                    break;
            }
            #endregion
        }

        /// <summary>
        /// AI Api触发AI功能请求
        /// </summary>
        /// <param name="repairType"></param>
        /// <param name="label1"></param>
        /// <param name="label2"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AIApiTriggerAIResult(RepairType repairType, string label1, string label2)
        {
            #region 2022/8/23-切换到新埋点
            // Uses the same routing as AIApiTriggerAIStart, but with result actions and a label
            // written as label1:label2. For example, labels a and b give a:b.
            switch (repairType)
            {
                case RepairType.AudioEnhance:
                    GACommonHelper.AsyncCategoryAndAction(GACategory.Repair.ToCategory(), GAPageCoreFuncName.PremiumResult.ToCoreFuncName(), GAction.AiRepairAITransferResult.ToAction(), $"{label1}:{label2}");
                    break;
                case RepairType.VideoEnhance:
                    GACommonHelper.AsyncCategoryAndAction(GACategory.Repair.ToCategory(), GAPageCoreFuncName.PremiumResult.ToCoreFuncName(), GAction.AiRepairVideoEnhanceResult.ToAction(), $"{label1}:{label2}");
                    break;
                default:
                    break;
            }
            #endregion
        }

        /// <summary>
        ///判断转换格式
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HasExportConvert(IEnumerable<FileRepair> files, bool isRadio)
        {
            #region 2022/8/23-切换到新埋点
            return true;
            #endregion
        }

        /// <summary>
        /// 购买埋点
        /// </summary>
        /// <param name="coreFuncName"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GABuyGoToBuyPreview(GAPageCoreFuncName coreFuncName, bool isHistory, params string[] otherLabel)
        {
            #region 2022/8/23-切换到新埋点
            // Passes isHistory through as given and always passes isConvert as false.
            GABuyGoToBuy(coreFuncName, isHistory, false, otherLabel);
            #endregion
        }

        /// <summary>
        /// 开始
        /// </summary>
        /// <param name="file"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GaAfterEnhanceResultEnhance(FileEnhance file)
        {
            // HasEnhanced is set before reporting, so GaAfterEnhanceResultEnhanceStop sends a
            // report only for files that have passed through here.
            file.HasEnhanced = true;
            GACommonHelper.AsyncStartStop(GACategory.EnhanceResult.ToCategory(), file.ModelType.ToClickEnhanceButton(), GAPageCoreFuncName.EnhanceResult, file.ModelType.ToEnhanceAction(), file.Extension.CheckExtension(), sourceLabel: file.ModelType.ToModelTypeLabel(), userLabel: GABizHelper.GetMultiplier(file), score: GABizHelper.GetInPicZoomOutValue(file), GABizHelper.GetEnhanceModel(file));
            // The file is activated on a thread-pool task that is started but not awaited. This
            // method returns right after the report, and any exception inside the task does not
            // reach the caller.
            new Task(() =>
            {
                FileOpeHelper.ActivedFile(file);
            }).Start();
        }

        /// <summary>
        /// 暂停
        /// </summary>
        /// <param name="file"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GaAfterEnhanceResultEnhanceStop(FileEnhance file)
        {
            // The stop report sends exactly the same arguments as the start report. HasEnhanced is
            // not cleared here, so every later stop for the same file reports again.
            if (file.HasEnhanced)
            {
                GACommonHelper.AsyncStartStop(GACategory.EnhanceResult.ToCategory(), file.ModelType.ToClickEnhanceButton(), GAPageCoreFuncName.EnhanceResult, file.ModelType.ToEnhanceAction(), file.Extension.CheckExtension(), sourceLabel: file.ModelType.ToModelTypeLabel(), userLabel: GABizHelper.GetMultiplier(file), score: GABizHelper.GetInPicZoomOutValue(file), GABizHelper.GetEnhanceModel(file));
            }
        }

        /// <summary>
        /// 点赞或者点踩
        /// </summary>
        /// <param name="file"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GaAfterEnhanceClickVoteOrDown(FileEnhance file, GAPageAction gaPageAction)
        {
            // Only one vote is sent per file. The first call, whether up or down, sets the flag
            // before reporting, and every later call returns here without sending, whichever
            // action it carries.
            if (file.HasGaEnhanceResultVoteUp)
            {
                return;
            }

            file.HasGaEnhanceResultVoteUp = true;
            // Alongside the model, multiplier, settings and model-method labels shared with the
            // start report, the output file extension is sent in a dictionary under the Second
            // key.
            GACommonHelper.AsyncCategoryAndAction(GACategory.EnhanceResult.ToCategory(), GAPageCoreFuncName.EnhanceResult, gaPageAction, file.ModelType.ToModelTypeLabel(), GABizHelper.GetMultiplier(file), GABizHelper.GetInPicZoomOutValue(file), new Dictionary<string, string>() { { "Second", file.OutFileExtension } }, GABizHelper.GetEnhanceModel(file));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GANull(string value)
        {
            // Only null or empty becomes Null; a whitespace-only string is returned as it is.
            return string.IsNullOrEmpty(value) ? GaNull : value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GAPageAction GetRepairTypeAction(RepairType repairType)
        {
            GAPageAction action;

            // Normal repair maps to RepairProgress, advanced repair to AdvanceRepairProgress, and
            // every other type to RepairProcess. GetRepairAction below uses a different mapping,
            // so the two methods are not interchangeable.
            if (repairType == RepairType.Repaire)
            {
                return GAPageAction.RepairProgress;
            }
            else if (repairType == RepairType.AdvanceRepair)
            {
                return GAPageAction.AdvanceRepairProgress;
            }

            action = GAPageAction.RepairProcess;
            return action;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GAPageCoreFuncName GetRepairTypeCoreFuncName(RepairType repairType)
        {
            GAPageCoreFuncName coreFuncName;

            // Every type other than normal repair, including convert and all enhance types, maps
            // to AdvanceRepair.
            if (repairType == RepairType.Repaire)
            {
                return GAPageCoreFuncName.NormalRepair;
            }
            else if (repairType == RepairType.AdvanceRepair)
            {
                return GAPageCoreFuncName.AdvanceRepair;
            }

            coreFuncName = GAPageCoreFuncName.AdvanceRepair;
            return coreFuncName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMultiplier(FileEnhance file)
        {
            // Colorization always reports 1. Any other model reports the Scale of the enhance file
            // that CommonMethodHelper.GetEnhanceFile returns, not a value read from the file
            // argument.
            return file.ModelType == EnhanceModel.EnhanceColorizationModel ? "1" : CommonMethodHelper.GetEnhanceFile().ModelMultiplier.Scale.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetInPicZoomOutValue(FileEnhance file)
        {
            // Reads the current selections from the app-wide combo boxes rather than from the
            // file. Video gives the bitrate, resolution and frame rate keys separated by spaces,
            // audio gives the bitrate key, and photo gives the resolution and sharpness keys. Any
            // other model yields an empty string.
            if (file.ModelType == EnhanceModel.EnhanceVideoModel)
            {
                return $"{App.VideoBitrateComboBox.SelValue.Key} {App.VideoResolutionComboBox.SelValue.Key} {App.VideoFrameRateComboBox.SelValue.Key}";
            }

            if (file.ModelType == EnhanceModel.EnhanceAudioModel)
            {
                return $"{App.AudioBitrateComboBox.SelValue.Key}";
            }

            if (file.ModelType == EnhanceModel.EnhancePhotoModel)
            {
                return $"{App.PhotoResolutionValue.SelValue.Key} {App.PhotoSharpIntensity.SelValue.Key}";
            }

            return string.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetEnhanceModel(FileEnhance file)
        {
            // The index comes from the current enhance file returned by
            // CommonMethodHelper.GetEnhanceFile, formatted as ModelMethod: followed by IntVal, for
            // example ModelMethod:2.
            var obj = ImageMethodHelper.Instance.GetModelMethodIndex(CommonMethodHelper.GetEnhanceFile());
            return $"ModelMethod:{obj.IntVal}";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GAPageAction GetRepairAction(RepairType repairType)
        {
            // Normal repair maps to RepairProcess; advanced repair and every other type map to
            // AdvancedRepairProcess.
            return repairType switch
            {
                RepairType.Repaire => GAPageAction.RepairProcess,
                RepairType.AdvanceRepair => GAPageAction.AdvancedRepairProcess,
                _ => GAPageAction.AdvancedRepairProcess
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static GACategory GetCategory(RepairType type)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetRepairTypeIndex(RepairType type)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReportCameraTag(string tag, string label)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, int> ToFormatDictionary(object source)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int SetGARegeditValue(GAction action)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int SetGARegeditValue(string action)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetGaToBuy(string address)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetGaUserTime()
        {
            #region 2022/8/23-切换到新埋点
            //获取注册表时间戳
            var expiryGaTime = GetGARegeditValue(GAction.EnterDate);
            // EnterDate is written only when the stored value reads as 0, so once a nonzero value
            // is stored, later calls leave it unchanged.
            if (expiryGaTime == 0)
            {
                SetGARegeditValue(GAction.EnterDate);
            }
            #endregion
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetGARegeditValue(GAction action)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetGARegeditValue(string action)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReportRepairFiles(string category, string action, SafeDictionary<string, GARepairFile> files)
        {
        }
    }
}
