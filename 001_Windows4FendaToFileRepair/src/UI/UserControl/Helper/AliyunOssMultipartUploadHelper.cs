/*
 * Uploads one local file to an Aliyun OSS object through the SDK's multipart API and can report
 * progress after each part. Upload first validates the request and builds an OssClient. It then
 * starts a multipart session to get an upload id and sends the file part by part in file order,
 * reading each part through a SegmentStream that exposes only that byte range. The collected
 * PartETags go to the completion call, and any exception from the parts or the completion aborts
 * the session before it is rethrown. The request object supplies credentials, target, file path,
 * part size, retry limit and progress sink, and it is read again at each step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aliyun.OSS;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// 大文件分片直传 OSS 工具（非 ZIP）：
    /// - 使用 OSS SDK 的 UploadPart(SDK 内部处理签名/鉴权/超时)；
    /// - 不一次性把整个分片读入内存(只按固定长度顺序读取流)，适合 30GB+ 文件；
    /// - 支持重试与取消(CancellationToken)。
    /// </summary>
    public static class AliyunOssMultipartUploadHelper
    {
        /// <summary>
        /// 默认分片大小(10MB)。单次使用 UploadPart 上传时，一片通常建议控制在较小范围，避免瞬时占用大量内存或带宽。
        /// </summary>
        public const long DefaultPartSize = 10L * 1024L * 1024L;

        /// <summary>
        /// Runs the blocking Upload on the thread pool. Because the token is also passed to
        /// Task.Run, an already-cancelled token yields a cancelled task without starting the
        /// upload, while later cancellation is seen inside the part loop.
        /// </summary>
        public static Task<AliyunOssMultipartUploadResult> UploadAsync(AliyunOssMultipartUploadRequest request,
            CancellationToken cancellationToken)
        {
            return Task.Run(() => Upload(request, cancellationToken), cancellationToken);
        }

        public static AliyunOssMultipartUploadResult Upload(AliyunOssMultipartUploadRequest request,
            CancellationToken cancellationToken)
        {
            // 业务逻辑：
            // 1) 校验参数并初始化 OssClient（使用 endpoint + accessKeyId + accessKeySecret）；
            // 2) 通过 SDK 发起分片初始化并获取 uploadId；
            // 3) 按 partSize 把文件切片，串行读取每一片并调用 UploadPart 上传；
            // 4) 汇总所有 PartETag 调用 CompleteMultipartUpload 完成合并，失败时取消本次分片上传；
            // 5) 返回总字节数，供调用方继续处理。
            ValidateRequest(request);

            var ossClient = CreateClient(request);

            // The upload id returned here ties together every later part, complete and abort call.
            // Initiation sits outside the try, so a failure here throws without any abort.
            var uploadId = InitiateUpload(ossClient, request);

            try
            {
                var partETags = UploadParts(ossClient, request, uploadId, cancellationToken);

                CompleteUpload(ossClient, request, uploadId, partETags);
            }
            catch (Exception)
            {
                // Abort runs before the rethrow so that parts already stored under this upload id
                // are discarded, including when the cause was cancellation.
                AbortUpload(ossClient, request, uploadId);
                throw;
            }

            // The total is taken from the file size again after completion rather than counted
            // from the bytes sent.
            var totalBytes = GetTotalBytes(request);

            // Message is empty on success; failures leave by exception instead of through a
            // result.
            return new AliyunOssMultipartUploadResult
            (
                string.Empty,
                totalBytes
            );
        }

        private static OssClient CreateClient(AliyunOssMultipartUploadRequest request)
        {
            return new OssClient(request.Endpoint, request.AccessKeyId, request.AccessKeySecret, request.SecurityToken);
        }

        private static string InitiateUpload(OssClient ossClient, AliyunOssMultipartUploadRequest request)
        {
            var initiateRequest = new InitiateMultipartUploadRequest(request.BucketName, request.ObjectKey);
            return ossClient.InitiateMultipartUpload(initiateRequest).UploadId;
        }

        /// <summary>
        /// Sends parts strictly one after another in file order, stepping offsets by PartSize so
        /// that the last part takes whatever is left. For a 25 MB file with 10 MB parts, part 1
        /// starts at 0 (10 MB), part 2 at 10 MB (10 MB) and part 3 at 20 MB (5 MB). A zero-length
        /// file never enters the loop and returns an empty list.
        /// </summary>
        private static List<PartETag> UploadParts(OssClient ossClient, AliyunOssMultipartUploadRequest request, string uploadId, CancellationToken cancellationToken)
        {
            var totalLength = GetTotalBytes(request);
            var partsTotal = GetPartCount(totalLength, request.PartSize);

            var partETags = new List<PartETag>();
            for (var offset = 0L; offset < totalLength; offset += request.PartSize)
            {
                cancellationToken.ThrowIfCancellationRequested();

                var partNumber = (int)(offset / request.PartSize) + 1;
                var partSize = Math.Min(request.PartSize, totalLength - offset);

                var retryCount = 0;
                // Each attempt builds a new SegmentStream inside UploadPart, so a retried part is
                // reread from its first byte, not from where a failed attempt stopped.
                while (true)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    try
                    {
                        var partETag = UploadPart(ossClient, request, uploadId, offset, partSize, partNumber, cancellationToken);

                        partETags.Add(partETag);
                        break;
                    }
                    catch (Exception ex) when (!(ex is OperationCanceledException))
                    {
                        retryCount++;
                        // MaxRetryCount counts retries, not attempts: with 3 a part is tried up to
                        // four times, and with 0 the first failure is rethrown.
                        if (retryCount > request.MaxRetryCount)
                            throw;

                        // The wait doubles each time, starting at one second: retry 1 waits 1000
                        // ms, retry 2 waits 2000 ms, retry 3 waits 4000 ms. The sleep blocks the
                        // thread and does not watch the token, so cancellation is noticed only
                        // after it ends.
                        Thread.Sleep(TimeSpan.FromMilliseconds(500 * Math.Pow(2, retryCount)));
                    }
                }

                // Progress is reported only after a part succeeds, with the end offset of that
                // part as the bytes uploaded, e.g. 20 MB after part 2 in the example above.
                ReportProgress(request, offset + partSize, partNumber, partsTotal);
            }

            return partETags;
        }

        private static PartETag UploadPart(OssClient ossClient, AliyunOssMultipartUploadRequest request, string uploadId, long offset, long partSize, int partNumber, CancellationToken cancellationToken)
        {
            // Create a stream segment for this part so OssClient won't attempt to manage the overall file stream.
            using (var stream = new SegmentStream(request.FilePath, offset, partSize, cancellationToken))
            {
                var uploadPartRequest = new UploadPartRequest(request.BucketName, request.ObjectKey, uploadId)
                {
                    InputStream = stream,
                    PartSize = partSize,
                    PartNumber = partNumber
                };
                return ossClient.UploadPart(uploadPartRequest).PartETag;
            }
        }

        private static void CompleteUpload(OssClient ossClient, AliyunOssMultipartUploadRequest request, string uploadId, IEnumerable<PartETag> partETags)
        {
            var completeRequest = new CompleteMultipartUploadRequest(request.BucketName, request.ObjectKey, uploadId);
            // Sorting by part number makes the list sent ascending regardless of the order it was
            // built in.
            foreach (var part in partETags.OrderBy(x => x.PartNumber))
            {
                completeRequest.PartETags.Add(part);
            }
            ossClient.CompleteMultipartUpload(completeRequest);
        }

        private static long GetTotalBytes(AliyunOssMultipartUploadRequest request)
        {
            return new FileInfo(request.FilePath).Length;
        }

        private static void AbortUpload(OssClient ossClient, AliyunOssMultipartUploadRequest request, string uploadId)
        {
            try
            {
                var abortRequest = new AbortMultipartUploadRequest(request.BucketName, request.ObjectKey, uploadId);
                ossClient.AbortMultipartUpload(abortRequest);
            }
            catch (Exception)
            {
                // 取消失败时保留原始异常向上抛出。
            }
        }

        /// <summary>
        /// If PartSize was never assigned it is still 0 and fails here, because the setter turns
        /// any non-positive value into the default. SecurityToken is not checked and may be null.
        /// </summary>
        private static void ValidateRequest(AliyunOssMultipartUploadRequest request)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));

            if (string.IsNullOrWhiteSpace(request.Endpoint)) throw new ArgumentNullException(nameof(request.Endpoint));
            if (string.IsNullOrWhiteSpace(request.BucketName)) throw new ArgumentNullException(nameof(request.BucketName));
            if (string.IsNullOrWhiteSpace(request.ObjectKey)) throw new ArgumentNullException(nameof(request.ObjectKey));
            if (string.IsNullOrWhiteSpace(request.FilePath)) throw new ArgumentNullException(nameof(request.FilePath));
            if (string.IsNullOrWhiteSpace(request.AccessKeyId)) throw new ArgumentNullException(nameof(request.AccessKeyId));
            if (string.IsNullOrWhiteSpace(request.AccessKeySecret)) throw new ArgumentNullException(nameof(request.AccessKeySecret));
            if (request.PartSize <= 0) throw new ArgumentOutOfRangeException(nameof(request.PartSize));
            if (request.MaxRetryCount < 0) throw new ArgumentOutOfRangeException(nameof(request.MaxRetryCount));
        }

        /// <summary>
        /// Ceiling division: 25 MB with 10 MB parts gives (25 + 10 - 1) / 10 = 3 parts, and an
        /// exact multiple such as 20 MB gives 2.
        /// </summary>
        private static int GetPartCount(long totalLength, long partSize)
        {
            return (int)((totalLength + partSize - 1L) / partSize);
        }

        private static void ReportProgress(AliyunOssMultipartUploadRequest request, long bytesUploaded, int partNumber, int partsTotal)
        {
            if (request.Progress == null) return;
            request.Progress.Report(new AliyunOssMultipartUploadProgress(request.ObjectKey, partNumber, partsTotal)
            {
                BytesUploaded = bytesUploaded
            });
        }

        /// <summary>
        /// Read-only, seekable view over one byte range of the file, opened with FileShare.Read.
        /// Its Position 0 maps to _startOffset in the file and its Length is the part size. It owns
        /// its FileStream and closes it on dispose.
        /// </summary>
        private sealed class SegmentStream : Stream
        {
            private readonly FileStream _fs;
            private readonly long _startOffset;
            private readonly long _length;
            private readonly CancellationToken _ct;
            private long _position;

            public SegmentStream(string filePath, long startOffset, long length, CancellationToken ct)
            {
                _fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                _startOffset = startOffset;
                _length = length;
                _ct = ct;
                _fs.Seek(startOffset, SeekOrigin.Begin);
                _position = 0;
            }

            public override bool CanRead
            {
                get
                {
                    return true;
                }
            }

            public override bool CanSeek
            {
                get
                {
                    return true;
                }
            }

            public override bool CanWrite
            {
                get
                {
                    return false;
                }
            }

            // Expose segment length so the SDK can set Content-Length correctly.
            public override long Length { get => _length; }
            public override long Position
            {
                get => _position;
                // Setting Position goes through Seek, so the value is clamped and the file
                // position moves with it.
                set => Seek(value, SeekOrigin.Begin);
            }

            public override void Flush()
            {
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                // Checking the token on every read lets cancellation interrupt a part partway
                // through its transfer.
                _ct.ThrowIfCancellationRequested();

                // Reads are capped at the bytes left in the segment, so a caller asking for more
                // never gets data from the next part, and 0 is returned once the segment is used
                // up. For example, with 4 bytes left and a count of 8192, toRead is 4.
                var remaining = _length - _position;
                if (remaining <= 0) return 0;
                var toRead = (int)Math.Min(count, remaining);
                var read = _fs.Read(buffer, offset, toRead);
                if (read > 0)
                {
                    _position += read;
                }
                return read;
            }

            public override long Seek(long offset, SeekOrigin origin)
            {
                long target;
                switch (origin)
                {
                    case SeekOrigin.Begin:
                        target = offset;
                        break;
                    case SeekOrigin.Current:
                        target = _position + offset;
                        break;
                    case SeekOrigin.End:
                        target = _length + offset;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(origin));
                }
                // Targets are clamped to 0.._length, so seeking past either end lands on the
                // segment boundary instead of throwing. Seek(-100, End) on a 10 MB segment lands
                // 100 bytes before its end, and the file moves to the matching absolute offset.
                target = Math.Max(0, Math.Min(target, _length));
                _fs.Seek(_startOffset + target, SeekOrigin.Begin);
                _position = target;
                return _position;
            }

            public override void SetLength(long value)
            {
                throw new NotSupportedException();
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                throw new NotSupportedException();
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    _fs.Dispose();
                }
                base.Dispose(disposing);
            }
        }
    }

    /// <summary>
    /// 阿里 OSS 分片上传请求参数（非 ZIP）：
    /// - 上传需要鉴权：主要需要 accessKeyId、accessKeySecret（securityToken 可选）；
    /// - endpoint：OSS 服务地址(例：oss-cn-beijing.aliyuncs.com或oss-cn-hangzhou.aliyuncs.com)；
    /// - bucketName：要上传到的 OSS bucket 名称；
    /// - objectKey：最终在 OSS 里的 key(相当于“目录 + 文件名”)；
    /// - filePath：本地要上传的文件路径。
    /// </summary>
    public sealed class AliyunOssMultipartUploadRequest
    {
        private string _endpoint;
        public string Endpoint
        {
            get => _endpoint;
            set => _endpoint = value;
        }

        private string _bucketName;
        public string BucketName
        {
            get => _bucketName;
            set => _bucketName = value;
        }

        private string _objectKey;
        public string ObjectKey
        {
            get => _objectKey;
            set => _objectKey = value;
        }

        private string _filePath;
        public string FilePath
        {
            get => _filePath;
            set => _filePath = value;
        }

        private string _accessKeyId;
        public string AccessKeyId
        {
            get => _accessKeyId;
            set => _accessKeyId = value;
        }

        private string _accessKeySecret;
        public string AccessKeySecret
        {
            get => _accessKeySecret;
            set => _accessKeySecret = value;
        }

        /// <summary>
        /// Passed to the OssClient together with the key pair; nothing requires it to be set.
        /// </summary>
        private string _securityToken;
        public string SecurityToken
        {
            get => _securityToken;
            set => _securityToken = value;
        }

        /// <summary>
        /// Assigning zero or a negative value stores DefaultPartSize instead. An instance whose
        /// PartSize is never assigned keeps 0 and is rejected by ValidateRequest.
        /// </summary>
        private long _partSize;
        public long PartSize
        {
            get => _partSize;
            set => _partSize = value <= 0 ? AliyunOssMultipartUploadHelper.DefaultPartSize : value;
        }

        /// <summary>
        /// Extra attempts allowed per part after its first failure. Negative values are rejected by
        /// validation, and the unassigned default of 0 means no retries.
        /// </summary>
        private int _maxRetryCount;
        public int MaxRetryCount
        {
            get => _maxRetryCount;
            set => _maxRetryCount = value;
        }

        /// <summary>
        /// Optional; when null, nothing is reported. Report is called once per completed part from
        /// the thread running the upload.
        /// </summary>
        private IProgress<AliyunOssMultipartUploadProgress> _progress;
        public IProgress<AliyunOssMultipartUploadProgress> Progress
        {
            get => _progress;
            set => _progress = value;
        }
    }

    // The result and progress that the helper above hands back.
    public sealed record AliyunOssMultipartUploadResult(string Message, long TotalBytes);

    /// <summary>
    /// Snapshot sent after each part. PartNumber is the part just completed, PartsTotal is the
    /// ceiling count for the file, and BytesUploaded is the file offset reached so far.
    /// </summary>
    public sealed record AliyunOssMultipartUploadProgress(string ObjectKey, int PartNumber, int PartsTotal)
    {
        public long BytesUploaded { get; set; }
    }
}
