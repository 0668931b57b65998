/*
 * Request models for creating a task. CreateTaskRequest mixes snake_case keys set by JsonProperty
 * with camelCase properties such as algCode, taskId and fileKey, which serialize under their own
 * names. algCodeParam nests an AlgCodeParam, which holds one PdfImageSetting for JPEG images and
 * one for PNG images.
 */
using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models
{
    public class CreateTaskRequest
    {
        [JsonProperty("file_name")]
        public string FileName { get; set; }

        [JsonProperty("file_size")]
        public long FileSize { get; set; }

        [JsonProperty("platform")]
        public string Platform { get; set; }

        [JsonProperty("prompt")]
        public string Prompt { get; set; }

        [JsonProperty("pid")]
        public string Pid { get; set; }

        public string algCode { get; set; }

        public string taskId { get; set; }

        public string fileKey { get; set; }

        public AlgCodeParam algCodeParam { get; set; }
    }

    // Parameters of a PDF enhance or compress task.
    public class AlgCodeParam
    {
        public int support_fonts { get; set; }

        /// <summary>
        /// No attribute renames jpg_setting and png_setting, so they are written with these exact
        /// snake_case names.
        /// </summary>
        public PdfImageSetting jpg_setting { get; set; }

        public PdfImageSetting png_setting { get; set; }

        public double sharpness_level { get; set; }

        public int method { get; set; }
    }

    public class PdfImageSetting
    {
        public int apply { get; set; }

        public int quality { get; set; }

        public int quality_min { get; set; }

        public int quality_max { get; set; }

        public int max_colors { get; set; }
    }
}
