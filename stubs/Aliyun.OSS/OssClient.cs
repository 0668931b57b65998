// Stand-in for the Aliyun OSS SDK: only the multipart upload members that AliyunOssMultipartUploadHelper names, so that
// it compiles. Nothing in the program calls that helper and no object store here takes multipart uploads: each call is refused.
using System;
using System.Collections.Generic;
using System.IO;

namespace Aliyun.OSS
{
    public class OssClient
    {
        public OssClient(string endpoint, string accessKeyId, string accessKeySecret, string securityToken)
        {
        }

        public InitiateMultipartUploadResult InitiateMultipartUpload(InitiateMultipartUploadRequest request) => throw new NotSupportedException();

        public UploadPartResult UploadPart(UploadPartRequest request) => throw new NotSupportedException();

        public void CompleteMultipartUpload(CompleteMultipartUploadRequest request) => throw new NotSupportedException();

        public void AbortMultipartUpload(AbortMultipartUploadRequest request) => throw new NotSupportedException();
    }

    public record InitiateMultipartUploadRequest(string BucketName, string Key);

    public record UploadPartRequest(string BucketName, string Key, string UploadId)
    {
        public Stream InputStream { get; set; }

        public long? PartSize { get; set; }

        public int? PartNumber { get; set; }
    }

    public record CompleteMultipartUploadRequest(string BucketName, string Key, string UploadId)
    {
        public IList<PartETag> PartETags { get; } = new List<PartETag>();
    }

    public record AbortMultipartUploadRequest(string BucketName, string Key, string UploadId);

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
        public int PartNumber { get; set; }
    }
}
