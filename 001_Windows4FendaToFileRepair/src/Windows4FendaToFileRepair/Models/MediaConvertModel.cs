using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// 图片转换——转换接口主要传的参数
    /// </summary>
    public class ImageConvertMethod
    {
        /// <summary>
        /// 转换方法 -图片转换，填写999【必填】
        /// </summary>
        [JsonProperty("Method")]
        public int Method { get; set; } = 999;

        /// <summary>
        /// 源文件路径【必填】
        /// </summary>
        [JsonProperty("SrcPath")]
        public string SrcPath { get; set; } = "";

        /// <summary>
        /// 转换后文件路径【必填】
        /// </summary>
        [JsonProperty("DstPath")]
        public string DstPath { get; set; } = "";

        /// <summary>
        /// 转换目标格式【选填】
        /// </summary>
        [JsonProperty("TargetFormat")]
        public string TargetFormat { get; set; } = "";

        /// <summary>
        /// 文件已存在处理 - true覆盖【选填】
        /// </summary>
        [JsonProperty("Overwrite")]
        public bool Overwrite { get; set; } = true;

        /// <summary>
        /// 转换选项【选填】
        /// </summary>
        [JsonProperty("Options")]
        public MediaConvertOptions Options { get; set; } = null;
    }

    /// <summary>
    /// 音频转换——转换接口主要传的参数
    /// </summary>
    public class AudioConvertMethod
    {
        /// <summary>
        /// 转换方法 -音频转换，填写1000【必填】
        /// </summary>
        [JsonProperty("Method")]
        public int Method { get; set; } = 1000;

        /// <summary>
        /// 源文件路径【必填】
        /// </summary>
        [JsonProperty("SrcPath")]
        public string SrcPath { get; set; } = "";

        /// <summary>
        /// 转换后文件路径【必填】
        /// </summary>
        [JsonProperty("DstPath")]
        public string DstPath { get; set; } = "";

        /// <summary>
        /// 转换目标格式【选填】
        /// </summary>
        [JsonProperty("TargetFormat")]
        public string TargetFormat { get; set; } = "";

        /// <summary>
        /// 文件已存在处理 - true覆盖【选填】
        /// </summary>
        [JsonProperty("Overwrite")]
        public bool Overwrite { get; set; } = true;

        /// <summary>
        /// 转换选项【选填】
        /// </summary>
        [JsonProperty("Options")]
        public MediaConvertOptions Options { get; set; } = null;
    }
}
