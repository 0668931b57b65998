/*
 * Formats the current UTC time as a fixed millisecond string and checks whether a submitted
 * timestamp falls within the last 2592000 seconds, treating blank or unparsable input as within
 * the window.
 */
using System;
using System.Globalization;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// 提供 UTC 时间字符串与提交时间有效期判定。
    /// </summary>
    public static class ContextHelper
    {
        /// <summary>
        /// 返回 ISO 8601 格式的当前 UTC 时间字符串（精确到毫秒，保留尾部 Z 标识符）。
        /// 例如: 2026-08-10T05:00:00.000Z
        /// </summary>
        public static string GetCurrentUtcTimeString()
        {
            // Invariant culture keeps digits and separators fixed; Z is copied literally, which is
            // accurate because UtcNow is used.
            return DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 判断提交时间距当前时间是否在有效窗口内（2592000 秒 = 30 天）。
        /// 无法解析时返回 true。
        /// </summary>
        public static bool IsSubmittedWithin30Days(string submittedTime)
        {
            if (string.IsNullOrWhiteSpace(submittedTime))
            {
                return true;
            }

            // 容忍多种常见时间格式
            DateTime parsedTime;
            // AssumeUniversal reads strings without an offset as UTC, and AdjustToUniversal
            // converts offset strings to UTC, so the subtraction compares like with like.
            if (DateTime.TryParse(submittedTime, null,
                    System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal,
                    out parsedTime))
            {
                var span = DateTime.UtcNow - parsedTime;

                // span.TotalSeconds < 0 表示提交时间在未来 — 视为无效
                if (span.TotalSeconds < 0)
                {
                    return false;
                }

                // Example: a submission 31 days ago gives 2678400 seconds, which returns false.
                return span.TotalSeconds <= 2592000.0;  // 30 * 24 * 3600
            }

            return true;
        }
    }
}
