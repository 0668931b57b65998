
/*
 * Selectable model for one cloud enhancement resolution. It holds a CloudResolutionType and a
 * source resolution string. The type is turned into width and height through EnhacneHelper, which
 * the static GetWidth and GetHeight also forward to. The localisation key is fixed, and the option
 * always reports itself as enabled.
 */
namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// 云分辨率模型
    /// </summary>
    public class CloudResolutionModel : SelectedBindBase
    {
        /// <summary>
        /// 分辨率类型
        /// </summary>
        private CloudResolutionType resolutionType;

        /// <summary>
        /// 分辨率类型
        /// </summary>
        public CloudResolutionType ResolutionType
        {
            get { return resolutionType; }
            set { resolutionType = value; }
        }

        /// <summary>
        /// 源分辨率
        /// </summary>
        private string originalResolution;

        /// <summary>
        /// 源分辨率
        /// </summary>
        public string OriginalResolution
        {
            get { return originalResolution; }
            set { originalResolution = value; }
        }

        /// <summary>
        /// 是否可用
        /// </summary>
        public bool IsEnable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 语言KEY值
        /// </summary>
        public string LanguageKey
        {
            get { return "lang_common_Enhance_Resolution"; }
        }

        /// <summary>
        /// 分辨率文本
        /// </summary>
        public string ResolutionText
        {
            get
            {
                // Builds the label as width, the letter x, then height. Both are looked up from
                // the type on every read, so the label follows any later change to ResolutionType
                // and is never cached.
                return $"{EnhacneHelper.GetWidth(this.ResolutionType)}x{EnhacneHelper.GetHeight(this.ResolutionType)}";
            }
        }

        /// <summary>
        /// 获取宽度
        /// </summary>
        public static int GetWidth(CloudResolutionType resolutionType)
        {
            return EnhacneHelper.GetWidth(resolutionType);
        }

        /// <summary>
        /// 获取高度
        /// </summary>
        public static int GetHeight(CloudResolutionType resolutionType)
        {
            return EnhacneHelper.GetHeight(resolutionType);
        }
    }
}
