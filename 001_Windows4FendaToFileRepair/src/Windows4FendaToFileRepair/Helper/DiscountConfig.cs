using System.Collections.Generic;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// 促销活动配置模型：弹窗（打开/退出）的渠道、语言、标题与主支付渠道。
    /// </summary>
    public class DiscountConfig
    {
        /// <summary>
        /// 配置版本号。
        /// </summary>
        public string ConfigVersion { get; set; }

        /// <summary>
        /// 程序打开时显示的渠道列表。
        /// </summary>
        public List<string> OpenAppChannel { get; set; } = new List<string>();

        /// <summary>
        /// 程序退出时显示的渠道列表。
        /// </summary>
        public List<string> ExitAppChannel { get; set; } = new List<string>();

        /// <summary>
        /// 程序打开弹窗支持的语言列表。
        /// </summary>
        public List<string> OpenDialogLanguage { get; set; } = new List<string>();

        /// <summary>
        /// 程序退出弹窗支持的语言列表。
        /// </summary>
        public List<string> ExitDialogLanguage { get; set; } = new List<string>();

        /// <summary>
        /// 弹窗标题语言映射字典。Key 为语言码，Value 为对应标题。
        /// </summary>
        public Dictionary<string, string> TitleDialogLanguage { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// 首选支付渠道。
        /// </summary>
        public string MainLicense { get; set; }

        /// <summary>
        /// 标记配置是否已完成初始化。
        /// </summary>
        public bool IsInit { get; set; }
    }
}
