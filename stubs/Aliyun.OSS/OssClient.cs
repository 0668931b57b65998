// Stand-in for the Aliyun OSS SDK's OssClient: the multipart upload calls, sent over HTTP to the
// object store of the cloud stand-in server (stubs/CloudServer) at <endpoint>/oss/<bucket>/<key>.
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Json;

namespace Aliyun.OSS
{
    public class OssClient
    {
        private static readonly HttpClient _http = new HttpClient();
        private readonly string _endpoint;

        public OssClient(string endpoint, string accessKeyId, string accessKeySecret, string securityToken)
        {
            _endpoint = (endpoint.Contains("://") ? endpoint : "http://" + endpoint).TrimEnd('/');
        }

        public InitiateMultipartUploadResult InitiateMultipartUpload(InitiateMultipartUploadRequest request)
        {
            return new InitiateMultipartUploadResult { UploadId = Send(HttpMethod.Post, request, "?uploads", null) };
        }

        public UploadPartResult UploadPart(UploadPartRequest request)
        {
            var content = new StreamContent(request.InputStream);
            var eTag = Send(HttpMethod.Put, request, $"?partNumber={request.PartNumber}&uploadId={request.UploadId}", content);
            return new UploadPartResult { PartETag = new PartETag(request.PartNumber.Value, eTag) };
        }

        public void CompleteMultipartUpload(CompleteMultipartUploadRequest request)
        {
            Send(HttpMethod.Post, request, "?uploadId=" + request.UploadId, JsonContent.Create(request.PartETags));
        }

        public void AbortMultipartUpload(AbortMultipartUploadRequest request)
        {
            Send(HttpMethod.Delete, request, "?uploadId=" + request.UploadId, null);
        }

        private string Send(HttpMethod method, OssRequest request, string query, HttpContent content)
        {
            using var message = new HttpRequestMessage(method, $"{_endpoint}/oss/{request.BucketName}/{request.Key}{query}") { Content = content };
            using var response = _http.Send(message);
            response.EnsureSuccessStatusCode();
            using var reader = new StreamReader(response.Content.ReadAsStream());
            return reader.ReadToEnd();
        }
    }

    public abstract class OssRequest
    {
        protected OssRequest(string bucketName, string key, string uploadId)
        {
            BucketName = bucketName;
            Key = key;
            UploadId = uploadId;
        }

        public string BucketName { get; }

        public string Key { get; }

        public string UploadId { get; }
    }

    public class InitiateMultipartUploadRequest : OssRequest
    {
        public InitiateMultipartUploadRequest(string bucketName, string key) : base(bucketName, key, null)
        {
        }
    }

    public class UploadPartRequest : OssRequest
    {
        public UploadPartRequest(string bucketName, string key, string uploadId) : base(bucketName, key, uploadId)
        {
        }

        public Stream InputStream { get; set; }

        public long? PartSize { get; set; }

        public int? PartNumber { get; set; }
    }

    public class CompleteMultipartUploadRequest : OssRequest
    {
        public CompleteMultipartUploadRequest(string bucketName, string key, string uploadId) : base(bucketName, key, uploadId)
        {
        }

        public IList<PartETag> PartETags { get; } = new List<PartETag>();
    }

    public class AbortMultipartUploadRequest : OssRequest
    {
        public AbortMultipartUploadRequest(string bucketName, string key, string uploadId) : base(bucketName, key, uploadId)
        {
        }
    }

    public class InitiateMultipartUploadResult
    {
        public string UploadId { get; set; }
    }

    public class UploadPartResult
    {
        public PartETag PartETag { get; set; }
    }

    public class PartETag
    {
        public PartETag(int partNumber, string eTag)
        {
            PartNumber = partNumber;
            ETag = eTag;
        }

        public int PartNumber { get; }

        public string ETag { get; }
    }
}
