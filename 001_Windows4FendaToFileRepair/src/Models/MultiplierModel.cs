/*
 * Selectable upscale option that stores a Multiplier and derives the output resolution from a
 * reference resolution string. Setting EnhanceResolution recomputes Resolution, so Multiplier must
 * be set first, or Resolution is left stale.
 */
using System;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// 放大倍数
    /// </summary>
    public class MultiplierModel : SelectedBindBase
    {
        /// <summary>
        /// 放大倍数
        /// </summary>
        private Multiplier multiplier;

        /// <summary>
        /// 放大倍数
        /// </summary>
        public Multiplier Multiplier
        {
            get { return multiplier; }
            set { multiplier = value; }
        }

        /// <summary>
        /// 参考分辨率
        /// </summary>
        private string enhanceResolution;

        /// <summary>
        /// 参考分辨率
        /// </summary>
        public string EnhanceResolution
        {
            get { return enhanceResolution; }
            set { enhanceResolution = value; FormatResolution(); }
        }

        /// <summary>
        /// 分辨率
        /// </summary>
        private string resolution;

        /// <summary>
        /// 分辨率
        /// </summary>
        public string Resolution
        {
            get { return resolution; }
            set { resolution = value; }
        }

        /// <summary>
        /// 是否可用
        /// </summary>
        private bool isEnable = true;

        /// <summary>
        /// 是否可用
        /// </summary>
        public bool IsEnable
        {
            get { return isEnable; }
            set { isEnable = value; }
        }

        /// <summary>
        /// 语言KEY值
        /// </summary>
        public string LanguageKey
        {
            // Uses the enum's integer value, so a value of 2 gives the key suffix _2.
            get { return $"lang_enhance_Multiplier_{(int)Multiplier}"; }
        }

        /// <summary>
        /// 格式化分辨率
        /// </summary>
        private void FormatResolution()
        {
            // Expects text such as 1920x1080, which a value of 2 turns into 3840x2160. Text
            // without a lowercase x or with non-numeric parts throws, and so does null.
            string[] spreaded = EnhanceResolution.Split('x');
            Resolution = $"{int.Parse(spreaded[0]) * (int)Multiplier}x{int.Parse(spreaded[1]) * (int)Multiplier}";
        }
    }
}
