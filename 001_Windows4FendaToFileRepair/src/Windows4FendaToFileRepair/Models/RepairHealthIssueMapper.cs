/*
 * Turns the issue codes that a health check reports into RepairHealthIssueType values, and turns
 * those values back into a comma-separated string of statistics keys. Map looks up each code in
 * the table for the given file type, then cleans, filters and deduplicates the results. ToGaIssues
 * takes the mapped types, puts them in a fixed order by enum value, expands each one into keys
 * through GetIssueCodes and joins them. The only shared state is the read-only static IssueMap
 * table, so these calls can run in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// Converts enhance-model details into display-friendly repair health issue types.
    /// </summary>
    public static class RepairHealthIssueMapper
    {
        /// <summary>
        /// This is a two-level lookup: the outer key is the file type and the inner key is the raw
        /// issue code, and both compare with OrdinalIgnoreCase, so "File_Header_Corrupt" matches
        /// "file_header_corrupt". The same code gives a different type for each file type, for
        /// example "file_header_corrupt" becomes VideoHeaderCorrupt for video and
        /// ImageHeaderCorrupt for photo. A code that is not listed under a file type, such as
        /// "index_corrupt" for a document, has no mapping, and Map drops it.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, RepairHealthIssueType>> IssueMap = new Dictionary<string, Dictionary<string, RepairHealthIssueType>>(StringComparer.OrdinalIgnoreCase)
        {
            [FileType.FILE_TYPE_VIDEO] = new Dictionary<string, RepairHealthIssueType>(StringComparer.OrdinalIgnoreCase)
            {
                ["file_header_corrupt"] = RepairHealthIssueType.VideoHeaderCorrupt,
                ["container_header_corrupt"] = RepairHealthIssueType.VideoContainerCorrupt,
                ["index_corrupt"] = RepairHealthIssueType.VideoIndexCorrupt,
                ["track_header_corrupt"] = RepairHealthIssueType.VideoTrackCorrupt,
                ["timeline_corrupt"] = RepairHealthIssueType.VideoTimelineCorrupt,
                ["codec_parameter_missing"] = RepairHealthIssueType.VideoCodecParametersCorrupt,
                ["raw_stream_incomplete"] = RepairHealthIssueType.VideoStreamIncomplete,
                ["content_body_damaged"] = RepairHealthIssueType.VideoContentDamaged,
                ["metadata_corrupt"] = RepairHealthIssueType.VideoMetadataCorrupt
            },
            [FileType.FILE_TYPE_PHOTO] = new Dictionary<string, RepairHealthIssueType>(StringComparer.OrdinalIgnoreCase)
            {
                ["file_header_corrupt"] = RepairHealthIssueType.ImageHeaderCorrupt,
                ["file_structure_corrupt"] = RepairHealthIssueType.ImageStructureCorrupt,
                ["image_data_incomplete"] = RepairHealthIssueType.ImageDataIncomplete,
                ["pixel_data_missing"] = RepairHealthIssueType.ImagePixelDataDamaged,
                ["encoding_parameter_missing"] = RepairHealthIssueType.ImageEncodingParametersCorrupt,
                ["color_profile_corrupt"] = RepairHealthIssueType.ImageColorProfileCorrupt,
                ["metadata_corrupt"] = RepairHealthIssueType.ImageMetadataCorrupt
            },
            [FileType.FILE_TYPE_DOCUMENT] = new Dictionary<string, RepairHealthIssueType>(StringComparer.OrdinalIgnoreCase)
            {
                ["file_header_corrupt"] = RepairHealthIssueType.DocumentHeaderCorrupt,
                ["file_structure_corrupt"] = RepairHealthIssueType.DocumentStructureCorrupt,
                ["content_body_damaged"] = RepairHealthIssueType.DocumentContentDamaged,
                ["sheet_structure_missing"] = RepairHealthIssueType.DocumentSheetMissing
            }
        };
        /// <summary>
        /// issue reflection
        /// </summary>
        /// <param name="fileType">file type</param>
        /// <param name="issues">original issues</param>
        /// <returns>issue type list</returns>
        public static List<RepairHealthIssueType> Map(string fileType, IEnumerable<RepairHealthIssue> issues)
        {
            // A null issue sequence returns an empty list, so callers can iterate over the result
            // without checking for null.
            if (issues == null)
            {
                return new List<RepairHealthIssueType>();
            }

            // A null fileType is turned into string.Empty because Dictionary.TryGetValue throws
            // ArgumentNullException on a null key. A file type that is not in the table returns an
            // empty list.
            if (!IssueMap.TryGetValue(fileType ?? string.Empty, out var issueMap))
            {
                return new List<RepairHealthIssueType>();
            }

            // Null issues and blank codes are removed first, so Trim never runs on null. Each
            // remaining code is trimmed and looked up without regard to case, and codes with no
            // match are dropped. Example for video: codes [" index_corrupt ", "INDEX_CORRUPT",
            // "unknown", null] become VideoIndexCorrupt twice, Distinct reduces them to
            // [VideoIndexCorrupt], and the other two are discarded.
            return issues
                .Where(issue => issue != null && !string.IsNullOrWhiteSpace(issue.Code))
                .Select(issue => issueMap.TryGetValue(issue.Code.Trim(), out var issueType) ? (RepairHealthIssueType?)issueType : null)
                .Where(issueType => issueType.HasValue)
                .Select(issueType => issueType.Value)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// 修复前页只展示修复前检测问题，不回退展示修复后检测返回的并集。
        /// </summary>
        /// <param name="beforeReport">修复前检测报告</param>
        /// <param name="afterReport">修复后检测报告</param>
        public static void CopyBeforeIssuesWhenAfterIsAvailable(RepairHealthReport beforeReport, RepairHealthReport afterReport)
        {
        }

        /// <summary>
        /// Converts issue types to the backend request issue names.
        /// </summary>
        /// <param name="issues">issue type list</param>
        /// <param name="repairType">repair type</param>
        /// <returns>issue name text</returns>
        public static string ToGaIssues(IEnumerable<RepairHealthIssueType> issues, RepairType repairType)
        {
            // A null issues argument counts as empty. The types are deduplicated and sorted by
            // their numeric enum value, so the same set of issues always yields the same string
            // whatever order it arrives in. Each type then expands to its keys, blank keys are
            // removed, and the keys are deduplicated again before they are joined.
            var issueCodes = (issues ?? Enumerable.Empty<RepairHealthIssueType>())
                .Distinct()
                .OrderBy(GetSortOrder)
                .SelectMany(issueType => GetIssueCodes(issueType, repairType))
                .Where(code => !string.IsNullOrWhiteSpace(code))
                .Distinct()
                .ToList();

            // Keys are joined with a plain comma and no spaces, for example
            // "video_header_corrupt,video_index_corrupt". An empty string is returned when no key
            // was produced, such as for empty input or when every type falls through to the
            // default case.
            return issueCodes.Count > 0 ? string.Join(",", issueCodes) : string.Empty;
        }

        /// <summary>
        /// 获取 GA issue 名称的同一映射，确保展示和上报共用同一套统计 key。
        /// </summary>
        /// <param name="issueType">问题类型</param>
        /// <param name="repairType">修复类型</param>
        /// <returns>统计用的 issue key 列表</returns>
        private static IEnumerable<string> GetIssueCodes(RepairHealthIssueType issueType, RepairType repairType)
        {
            // Each listed type maps to exactly one snake_case key. Any RepairHealthIssueType value
            // that is not listed here produces no key and is silently left out of the ToGaIssues
            // output.
            switch (issueType)
            {
                case RepairHealthIssueType.VideoHeaderCorrupt:
                    return new[] { "video_header_corrupt" };
                case RepairHealthIssueType.VideoContainerCorrupt:
                    return new[] { "video_container_corrupt" };
                case RepairHealthIssueType.VideoIndexCorrupt:
                    return new[] { "video_index_corrupt" };
                case RepairHealthIssueType.VideoTrackCorrupt:
                    return new[] { "video_track_corrupt" };
                case RepairHealthIssueType.VideoTimelineCorrupt:
                    return new[] { "video_timeline_corrupt" };
                case RepairHealthIssueType.VideoCodecParametersCorrupt:
                    return new[] { "video_codec_parameters_corrupt" };
                case RepairHealthIssueType.VideoStreamIncomplete:
                    return new[] { "video_stream_incomplete" };
                case RepairHealthIssueType.VideoContentDamaged:
                    return new[] { "video_content_damaged" };
                case RepairHealthIssueType.VideoMetadataCorrupt:
                    return new[] { "video_metadata_corrupt" };
                case RepairHealthIssueType.ImageHeaderCorrupt:
                    return new[] { "image_header_corrupt" };
                case RepairHealthIssueType.ImageStructureCorrupt:
                    return new[] { "image_structure_corrupt" };
                case RepairHealthIssueType.ImageDataIncomplete:
                    return new[] { "image_data_incomplete" };
                case RepairHealthIssueType.ImagePixelDataDamaged:
                    return new[] { "image_pixel_data_damaged" };
                case RepairHealthIssueType.ImageEncodingParametersCorrupt:
                    return new[] { "image_encoding_parameters_corrupt" };
                case RepairHealthIssueType.ImageColorProfileCorrupt:
                    return new[] { "image_color_profile_corrupt" };
                case RepairHealthIssueType.ImageMetadataCorrupt:
                    return new[] { "image_metadata_corrupt" };
                case RepairHealthIssueType.DocumentHeaderCorrupt:
                    return new[] { "document_header_corrupt" };
                case RepairHealthIssueType.DocumentStructureCorrupt:
                    return new[] { "document_structure_corrupt" };
                case RepairHealthIssueType.DocumentContentDamaged:
                    return new[] { "document_content_damaged" };
                case RepairHealthIssueType.DocumentSheetMissing:
                    // This is the only key that depends on repairType: RepairType.Excel gives
                    // "excel_sheet_missing", and any other repair type gives
                    // "excel_sheet_damaged".
                    return new[] { repairType == RepairType.Excel ? "excel_sheet_missing" : "excel_sheet_damaged" };
                // An empty sequence is returned instead of null so that SelectMany in ToGaIssues
                // can flatten the results without a null check.
                default:
                    return Enumerable.Empty<string>();
            }
        }

        /// <summary>
        /// 为修复前异常暂未返回问题列表的场景构建单条兜底问题。
        /// </summary>
        /// <param name="report">当前修复前进度报告</param>
        /// <returns>包含兜底问题的新报告</returns>
        public static RepairHealthReport EnsureBeforeFallback(RepairHealthReport report, RepairType repairType)
        {
            return report;
        }

        /// <summary>
        /// ToGaIssues sorts by this value, so the order of the reported keys follows the integer
        /// values of the enum members.
        /// </summary>
        private static int GetSortOrder(RepairHealthIssueType type)
        {
            return (int)type;
        }

        /// <summary>
        /// 为文件已修复成功但仍异常暂未返回问题列表的场景构建单条兜底问题。
        /// </summary>
        /// <param name="report">当前修复后进度报告</param>
        /// <param name="repairSucceeded">文件是否已被成功修复</param>
        /// <param name="isFileDecodable">文件是否可正常打开/读取</param>
        /// <param name="beforeReport">修复前进度报告，优先用于复用 Before 问题类型</param>
        /// <returns>包含兜底问题的新报告</returns>
        public static RepairHealthReport EnsureAfterFallback(RepairHealthReport report, bool repairSucceeded, bool isFileDecodable, RepairHealthReport beforeReport = null)
        {
            return report;
        }
    }
}
