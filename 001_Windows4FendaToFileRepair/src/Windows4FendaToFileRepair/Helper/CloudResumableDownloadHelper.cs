/*
 * Downloads a URL over HTTP GET into a file on disk, streaming the body in chunks and reporting
 * progress as a percentage from 0 to 100. RunAsync is the entry point that swallows failures: it
 * calls the public DownloadAsync overload, which passes allowResume false to the private worker,
 * so every download starts with a new file. With resume allowed, the worker asks for the bytes
 * after the existing file length and appends them, but falls back to a full download when the
 * server's Content-Range doesn't start where the file ends. Helper methods work out the total
 * length from the headers and turn byte counts into percentages.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Windows4FendaToFileRepair.Helper
{
    public static class CloudResumableDownloader
    {
        /// <summary>
        /// Downloads url to downloadPath; a failure comes back as a result without Success.
        /// </summary>
        public static async Task<CloudResumableDownloadResult> RunAsync(string url, string downloadPath, IProgress<double> beginStart)
        {
            try
            {
                // The IProgress's Report method becomes the callback, and a null IProgress gives a
                // null callback, which OnProgress skips.
                CloudResumableDownloadResult result = await DownloadAsync(url, downloadPath, beginStart == null ? null : beginStart.Report, CancellationToken.None);
                result.LocalFilePath = downloadPath;
                return result;
            }
            catch (Exception ex)
            {
                LogService.Debug("PendingRepairDownload", "download failed, error=" + ex.Message + ", url=" + url);
                DeleteFileQuietly(downloadPath, "download failed");
                // Any exception, including a 403 or an empty URL, becomes a result with both
                // counts zero after the partial file at downloadPath is deleted.
                return new CloudResumableDownloadResult(0L, 0L);
            }
        }

        public static Task<CloudResumableDownloadResult> DownloadAsync(string url, string destinationPath, Action<double> progressChanged, CancellationToken cancellationToken)
        {
            // allowResume false keeps resumedFrom at 0, so no Range header is sent and the file is
            // truncated.
            return DownloadAsync(url, destinationPath, progressChanged, cancellationToken, allowResume: false);
        }

        public static void DeleteTempFile(string destinationPath)
        {
            try
            {
                // This targets destinationPath plus ".download", not the file the download writes
                // to, and any error is only logged.
                string text = GetTempFilePath(destinationPath);
                if (File.Exists(text))
                {
                    File.Delete(text);
                }
            }
            catch (Exception ex)
            {
                LogService.Debug("PendingRepairDownload", "删除临时文件失败，error=" + ex.Message + ", destinationPath=" + destinationPath + ", stack=" + ex.StackTrace);
            }
        }

        private static async Task<CloudResumableDownloadResult> DownloadAsync(string url, string destinationPath, Action<double> progressChanged, CancellationToken cancellationToken, bool allowResume)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                throw new InvalidOperationException("下载链接为空");
            }

            string directoryName = Path.GetDirectoryName(destinationPath);
            // A bare file name has no folder part, so nothing is created and the file goes to the
            // current directory.
            if (!string.IsNullOrWhiteSpace(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }

            long resumedFrom = 0L;
            if (allowResume && File.Exists(destinationPath))
            {
                // The existing length is the first byte to ask for: a 1000-byte file resumes at
                // offset 1000.
                resumedFrom = new FileInfo(destinationPath).Length;
            }

            using (HttpClient httpClient = new HttpClient())
            {
                httpClient.Timeout = TimeSpan.FromMinutes(10.0);
                // Cancelling the token aborts the in-flight request on this client, and the
                // registration is disposed in finally so the callback can't run after the client
                // is gone.
                CancellationTokenRegistration registration = cancellationToken.Register(delegate
                {
                    CancelPendingRequests(httpClient);
                });
                try
                {
                    using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url))
                    {
                        if (resumedFrom > 0)
                        {
                            // This sends "bytes=N-", which asks for everything from offset N to
                            // the end.
                            request.Headers.Range = new RangeHeaderValue(resumedFrom, null);
                        }

                        // ResponseHeadersRead returns once the headers arrive, so the body is
                        // streamed instead of buffered in memory.
                        using (HttpResponseMessage response = await httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken))
                        {
                            // A 403 is checked before EnsureSuccessStatusCode so it gets its own
                            // message; other non-2xx codes throw HttpRequestException there.
                            if (response.StatusCode == HttpStatusCode.Forbidden)
                            {
                                throw new InvalidOperationException("CDN链接无权下载：" + url);
                            }

                            response.EnsureSuccessStatusCode();

                            // A 200 reply to a Range request carries the whole file, so resetting
                            // to 0 makes the file mode Create and overwrites the old bytes.
                            if (response.StatusCode != HttpStatusCode.PartialContent && resumedFrom > 0)
                            {
                                resumedFrom = 0L;
                            }

                            // A 206 that starts at a different offset can't be appended safely, so
                            // the download restarts from zero through a new request.
                            if (response.StatusCode == HttpStatusCode.PartialContent && !IsExpectedContentRange(response, resumedFrom))
                            {
                                CloudResumableDownloadResult result = await DownloadAsync(url, destinationPath, progressChanged, cancellationToken, allowResume: false);
                                return result;
                            }

                            bool isPartial = response.StatusCode == HttpStatusCode.PartialContent;
                            long? totalBytes = GetTotalLength(response, isPartial, resumedFrom);
                            // Create truncates any existing file, while Append adds after the
                            // bytes already kept.
                            FileMode fileMode = resumedFrom > 0 ? FileMode.Append : FileMode.Create;
                            long downloadedBytes = resumedFrom;
                            using (Stream responseStream = await response.Content.ReadAsStreamAsync())
                            using (FileStream destinationStream = new FileStream(destinationPath, fileMode, FileAccess.Write, FileShare.Read))
                            {
                                byte[] buffer = new byte[262144];
                                int read;
                                // ReadAsync returns 0 at end of stream, and progress is reported
                                // after each chunk is written.
                                while ((read = await responseStream.ReadAsync(buffer, 0, buffer.Length, cancellationToken)) > 0)
                                {
                                    await destinationStream.WriteAsync(buffer, 0, read, cancellationToken);
                                    downloadedBytes += read;
                                    OnProgress(progressChanged, downloadedBytes, totalBytes);
                                }
                            }

                            // The pair is the start offset and the final byte count: resuming at
                            // 1000 and receiving 500 more gives (1000, 1500).
                            return new CloudResumableDownloadResult(resumedFrom, downloadedBytes);
                        }
                    }
                }
                finally
                {
                    registration.Dispose();
                }
            }
        }

        private static string GetTempFilePath(string destinationPath)
        {
            // For example, "a.mp4" becomes "a.mp4.download".
            return destinationPath + ".download";
        }

        private static void CancelPendingRequests(HttpClient httpClient)
        {
            httpClient.CancelPendingRequests();
        }

        /// <summary>
        /// Sends a blocking HEAD request and returns 0 when neither header gives a length.
        /// </summary>
        private static long GetContentLength(string url)
        {
            using (HttpClient httpClient = new HttpClient())
            {
                httpClient.Timeout = TimeSpan.FromSeconds(30.0);
                using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Head, url))
                using (HttpResponseMessage response = httpClient.SendAsync(request).GetAwaiter().GetResult())
                {
                    return GetOriginalContentLength(response) ?? 0L;
                }
            }
        }

        /// <summary>
        /// Content-Length is preferred, and the Content-Range total is the fallback only when its
        /// unit is bytes.
        /// </summary>
        private static long? GetOriginalContentLength(HttpResponseMessage response)
        {
            if (response.Content.Headers.ContentLength.HasValue)
            {
                return response.Content.Headers.ContentLength.Value;
            }

            ContentRangeHeaderValue contentRange = response.Content.Headers.ContentRange;
            if (contentRange != null && "bytes".Equals(contentRange.Unit, StringComparison.OrdinalIgnoreCase) && contentRange.Length.HasValue)
            {
                return contentRange.Length.Value;
            }

            return null;
        }

        private static bool IsExpectedContentRange(HttpResponseMessage response, long expectedStart)
        {
            ContentRangeHeaderValue contentRange = response.Content.Headers.ContentRange;
            if (contentRange == null || !"bytes".Equals(contentRange.Unit, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // With expectedStart 1000, "bytes 1000-4999/5000" passes and "bytes 0-4999/5000"
            // fails.
            if (!contentRange.From.HasValue || contentRange.From.Value != expectedStart)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the full file size, not the size of this response, so resumed progress counts
        /// the bytes already on disk.
        /// </summary>
        private static long? GetTotalLength(HttpResponseMessage response, bool isPartial, long existingLength)
        {
            if (!isPartial)
            {
                return GetOriginalContentLength(response);
            }

            ContentRangeHeaderValue contentRange = response.Content.Headers.ContentRange;
            if (contentRange != null && contentRange.Length.HasValue)
            {
                return contentRange.Length.Value;
            }

            if (response.Content.Headers.ContentLength.HasValue)
            {
                // Without a Content-Range total, a body of 4000 bytes after 1000 existing bytes
                // gives 5000.
                return existingLength + response.Content.Headers.ContentLength.Value;
            }

            return null;
        }

        private static void OnProgress(Action<double> progressChanged, long currentBytes, long? totalBytes)
        {
            // With an unknown or non-positive total, no percentage can be computed, so nothing is
            // reported.
            if (progressChanged == null || !totalBytes.HasValue || totalBytes.Value <= 0)
            {
                return;
            }

            // 1500 of 5000 bytes gives 30.0, and the result is clamped to 0–100 in case the
            // server's total is smaller than the bytes written.
            double obj = (double)currentBytes / (double)totalBytes.Value * 100.0;
            if (obj < 0.0)
            {
                obj = 0.0;
            }

            if (obj > 100.0)
            {
                obj = 100.0;
            }

            progressChanged(obj);
        }

        /// <summary>
        /// Used when cleaning up after a failure, so an error here is logged and swallowed and the
        /// original failure result still comes back.
        /// </summary>
        private static void DeleteFileQuietly(string filePath, string reason)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch (Exception ex)
            {
                LogService.Debug("PendingRepairDownload", "删除临时文件失败，reason=" + reason + ", error=" + ex.Message + ", filePath=" + filePath + ", stack=" + ex.StackTrace);
            }
        }
    }
}
