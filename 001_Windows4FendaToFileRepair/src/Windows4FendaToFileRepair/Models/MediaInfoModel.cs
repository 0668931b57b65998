/*
 * Holds the JSON-mapped request and result shapes for file-type detection and health-report calls,
 * plus an in-memory health report model. RepairHealthReport derives its displayed damage,
 * completeness and issue list from private state rather than storing them directly. A healthy
 * report overrides everything else: damage reads 0, completeness 100, and both issue views come
 * back empty. When the typed issue list yields nothing, comma-, semicolon- or pipe-separated issue
 * names assigned through GaIssues are parsed as a fallback.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// 判断文件类型 result格式
    /// </summary>
    public class DetectFileTypeResult
    {
        /// <summary>
        /// Error code as named in the JSON payload; its values are not interpreted anywhere in
        /// these classes.
        /// </summary>
        [JsonProperty("err_code")]
        public int err_code { get; set; } = 0;

        [JsonProperty("function")]
        public int function { get; set; } = 0;

        [JsonProperty("detectedType")]
        public string detectedType { get; set; } = "";

        [JsonProperty("msg")]
        public string msg { get; set; } = "";
    }
    /// <summary>
    /// 判断文件类型参数
    /// </summary>
    public class DetectFileTypeMethod
    {
        /// <summary>
        /// 转换方法 ：998检测（必填）
        /// </summary>
        [JsonProperty("Method")]
        public int Method { get; set; } = 998;

        /// <summary>
        /// 文件路径【必填】
        /// </summary>
        [JsonProperty("FilePath")]
        public string FilePath { get; set; } = "";
    }

    public class GetRepairHealthReportResult
    {
        [JsonProperty("err_code")]
        public int err_code { get; set; } = 0;

        [JsonProperty("function")]
        public int function { get; set; } = 0;

        [JsonProperty("healthReport")]
        public RepairHealthReportResponse healthReport { get; set; } = null;
    }

    public class GetRepairHealthReportMethod
    {
        /// <summary>
        /// 方法标识：999图片检测，1000音频/视频/MP4检测（必填）
        /// </summary>
        [JsonProperty("Method")]
        public int Method { get; set; } = 999;

        /// <summary>
        /// 文件路径（必填）
        /// </summary>
        [JsonProperty("FilePath")]
        public string FilePath { get; set; } = "";
    }

    public class RepairHealthReportResponse
    {
        /// <summary>
        /// New responses default to the schema version constant declared on RepairHealthReport, so
        /// both types stay in step when it changes.
        /// </summary>
        [JsonProperty("schemaVersion")]
        public int SchemaVersion { get; set; } = RepairHealthReport.CurrentSchemaVersion;

        [JsonProperty("fileType")]
        public string FileType { get; set; } = "";

        /// <summary>
        /// Nullable so the damage figure can be absent from the JSON rather than reported as zero.
        /// </summary>
        [JsonProperty("damagePercent")]
        public int? DamagePercent { get; set; } = null;

        [JsonProperty("issues")]
        public List<RepairHealthIssue> Issues { get; set; } = new List<RepairHealthIssue>();
    }

    public class RepairHealthReport
    {
        public const int CurrentSchemaVersion = 3;

        /// <summary>
        /// -1 marks "not set"; the DamagePercent getter reports it as 0.
        /// </summary>
        private int _damagePercent = -1;

        /// <summary>
        /// Starts true and can only be changed from within this assembly.
        /// </summary>
        private bool _hasSdkData = true;

        private bool _isHealthy;

        private List<RepairHealthIssueType> _issues = new List<RepairHealthIssueType>();

        private string _legacyIssueTexts = "";

        public int DamagePercent
        {
            // Negative stored values, including the -1 default, read as 0; values above 100 pass
            // through unchanged.
            get => IsHealthy ? 0 : (_damagePercent < 0 ? 0 : _damagePercent);
            set => _damagePercent = value;
        }

        /// <summary>
        /// Clamped to 0..100: damage 30 gives 70, damage 130 gives 100-130=-30 and then 0, and an
        /// unset damage of -1 reads as 0 and so gives 100.
        /// </summary>
        public int CompletenessPercent => IsHealthy ? 100 : Math.Max(0, Math.Min(100, 100 - DamagePercent));

        public bool HasSdkData
        {
            get => _hasSdkData;
            internal set => _hasSdkData = value;
        }

        internal bool IsHealthy
        {
            get => _isHealthy;
            set => _isHealthy = value;
        }

        public List<RepairHealthIssueType> Issues
        {
            get => _issues;
            set => _issues = value;
        }

        public IEnumerable<RepairHealthIssueType> DisplayIssues
        {
            get
            {
                // Precedence groups this as IsHealthy || (_issues == null && legacy text blank),
                // so a null list alone does not return early when legacy text exists.
                if (IsHealthy || _issues == null && string.IsNullOrWhiteSpace(_legacyIssueTexts))
                {
                    return new List<RepairHealthIssueType>();
                }
                // Drops None and keeps one entry per issue, in order of first appearance.
                var result = (_issues ?? new List<RepairHealthIssueType>())
                    .Where(issue => issue != RepairHealthIssueType.None)
                    .GroupBy(issue => issue)
                    .Select(group => group.First())
                    .ToList();
                // The legacy text is consulted only when the typed list produced nothing.
                if (result.Count > 0 || string.IsNullOrWhiteSpace(_legacyIssueTexts))
                {
                    return result;
                }

                foreach (var text in _legacyIssueTexts.Split(new[] { ',', ';', '|' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    RepairHealthIssueType issue;
                    // Names are trimmed and matched case-insensitively; unparsable entries, None
                    // and repeats are skipped.
                    if (!Enum.TryParse(text.Trim(), true, out issue) || issue == RepairHealthIssueType.None || result.Contains(issue))
                    {
                        continue;
                    }

                    result.Add(issue);
                }

                return result;
            }
        }

        public string Resolution { get; set; }

        public string Camera { get; set; }

        public string ModelInfo { get; set; }

        public string Manufacture { get; set; }

        public string FileEncoding { get; set; }

        public string FileBits { get; set; }

        public string FileFrame { get; set; }

        public string GaIssues
        {
            // Builds a comma-joined list of distinct non-None issue names from the typed list; the
            // setter instead stores raw text that only DisplayIssues reads, so a value assigned
            // here is not what this getter returns.
            get => IsHealthy || _issues == null ? "" : string.Join(",", _issues
                .Where(issue => issue != RepairHealthIssueType.None)
                .Distinct());
            set => _legacyIssueTexts = value ?? "";
        }
    }

    public class RepairHealthIssue
    {
        private string _code;

        private string _severity;

        private string _dimension;

        private string _confidence;

        private List<RepairHealthReason> _reasons = new List<RepairHealthReason>();

        public string Code
        {
            get => _code;
            set => _code = value;
        }

        public string Dimension
        {
            get => _dimension;
            set => _dimension = value;
        }

        public string Confidence
        {
            get => _confidence;
            set => _confidence = value;
        }

        public string Severity
        {
            get => _severity;
            set => _severity = value;
        }

        public List<RepairHealthReason> Reasons
        {
            get => _reasons;
            set => _reasons = value;
        }
    }
}
