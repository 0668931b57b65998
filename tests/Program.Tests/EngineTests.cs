using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SkiaSharp;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The engine clients against the repair worker (served here as the program serves it in worker mode) and
    /// against the engine stand-in programs, which the clients start from beside the program.
    /// </summary>
    public class EngineTests : IDisposable
    {
        private readonly string _dir = Directory.CreateTempSubdirectory("engines").FullName;

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public async Task ImageRepair_ThroughWorker_ReturnsOutputFilesAndStatus()
        {
            var client = NamedPipeRepairImage.Instance;
            var worker = Task.Run(() => RepairWorker.Serve(client.WritePipeName, client.ReadPipeName));
            try
            {
                var photo = Jpeg("photo.jpg", 8, 6);
                var files = client.RepairGeneralImage(photo, "jpg", "batch", Guid.NewGuid(), out int errorCode);
                Assert.Equal(0, errorCode);
                Assert.Equal(File.ReadAllBytes(photo), File.ReadAllBytes(Assert.Single(files)));

                // An empty input gives an empty output, which the client counts as the error.
                var empty = Write("empty.jpg", Array.Empty<byte>());
                client.RepairGeneralImage(empty, "jpg", "batch", Guid.NewGuid(), out errorCode);
                Assert.Equal(1, errorCode);
                Assert.Empty(client.RepairGeneralImage(Path.Combine(_dir, "missing.jpg"), "jpg", "batch", Guid.NewGuid(), out errorCode));

                var saved = Path.Combine(_dir, "saved.jpg");
                Assert.Equal(100, client.RepairAdvancedImage(Jpeg("sample.jpg", 8, 6), photo, saved));
                Assert.True(File.Exists(saved));
                Assert.Equal(0, client.RepairAdvancedImage(Jpeg("sample2.jpg", 8, 6), Path.Combine(_dir, "missing.jpg"), saved));
            }
            finally
            {
                client.NamePipeDispose();
                await worker.WaitAsync(TimeSpan.FromSeconds(5));
            }
        }

        [Fact]
        public async Task VideoRepair_ThroughWorker_ReturnsOutputFilesAndErrorCode()
        {
            var client = NamedPipeRepairVideo.Instance;
            var worker = Task.Run(() => RepairWorker.Serve(client.WritePipeName, client.ReadPipeName));
            try
            {
                var video = new FileRepair { FilePath = Write("clip.mp4", Mp4(2000)), BatchId = "batch", Id = Guid.NewGuid() };
                var files = client.RepairGeneralVideo(video, out int errorCode);
                Assert.Equal(0, errorCode);
                Assert.EndsWith("clip_repaired.mp4", Assert.Single(files));
                Assert.Equal(VideoState.FixSucceed, video.VideoState);
                Assert.Equal("00:00:02", video.Duration);

                // A repaired video without a duration is damaged; a missing one gives no output.
                var noDuration = new FileRepair { FilePath = Write("broken.mp4", Encoding.ASCII.GetBytes("not a movie")), Id = Guid.NewGuid() };
                client.RepairGeneralVideo(noDuration, out errorCode);
                Assert.Equal(-2, errorCode);
                Assert.Equal(VideoState.FileDamage, noDuration.VideoState);
                var missing = new FileRepair { FilePath = Path.Combine(_dir, "missing.mp4"), Id = Guid.NewGuid() };
                Assert.Empty(client.RepairGeneralVideo(missing, out errorCode));
                Assert.Equal(-1, errorCode);
            }
            finally
            {
                client.NamePipeDispose();
                await worker.WaitAsync(TimeSpan.FromSeconds(5));
            }
        }

        [Fact]
        public async Task HealthReport_ThroughWorker_ReadsTheFile()
        {
            var client = NamedPipeRepairImage.Instance;
            var worker = Task.Run(() => RepairWorker.Serve(client.WritePipeName, client.ReadPipeName));
            try
            {
                var photo = Jpeg("photo.jpg", 8, 6);
                Assert.Empty(NamedPipeRepair.QueryRepairHealthReport(RepairType.PhotoRepair, photo).DisplayIssues);
                var cut = Write("cut.jpg", File.ReadAllBytes(photo)[..^2]);
                Assert.Equal(new[] { RepairHealthIssueType.ImageDataIncomplete }, NamedPipeRepair.QueryRepairHealthReport(RepairType.PhotoRepair, cut).DisplayIssues);
                Assert.Equal("jpg", NamedPipeRepair.DetectFileType(RepairType.PhotoRepair, cut).detectedType);
                Assert.Null(NamedPipeRepair.QueryRepairHealthReport(RepairType.PhotoRepair, Path.Combine(_dir, "missing.jpg")));
            }
            finally
            {
                client.NamePipeDispose();
                await worker.WaitAsync(TimeSpan.FromSeconds(5));
            }
        }

        [Fact]
        public void NoEngine_GivesTheDefault()
        {
            Assert.Equal(-999, NamedPipeRepairVideo.Instance.GetFirstFrame(Write("clip.mp4", Mp4(1000)), Path.Combine(_dir, "frame.jpg"), 320));
        }

        [Fact]
        public void DocumentRepair_ThroughDocEngine()
        {
            var client = NamedPipeRepairDoc.Instance;
            try
            {
                var document = Write("report.docx", Encoding.ASCII.GetBytes("PK\x03\x04 document"));
                var files = client.RepairGeneralDoc(document, "docx", "batch", Guid.NewGuid(), out int errorCode);
                Assert.Equal(0, errorCode);
                Assert.Equal(File.ReadAllBytes(document), File.ReadAllBytes(Assert.Single(files)));
                Assert.Empty(client.RepairGeneralDoc(Path.Combine(_dir, "missing.docx"), "docx", "batch", Guid.NewGuid(), out errorCode));
                Assert.Equal(-1, errorCode);

                var saved = Path.Combine(_dir, "saved.zip");
                Assert.Equal(100, client.RepairAdvancedZip(document, document, saved));
                Assert.True(File.Exists(saved));
                Assert.Equal(0, client.RepairAdvancedDoc(document, Path.Combine(_dir, "missing.docx"), saved));
            }
            finally
            {
                client.NamePipeDispose();
            }
        }

        [Fact]
        public async Task Enhance_ThroughCoreEngine()
        {
            try
            {
                var enhanced = Path.Combine(_dir, "enhanced.png");
                await NamedPipeEnhance.Instance.SendMsgAsync(1, JsonConvert.SerializeObject(new EnhancerPhotoStar { Sid = 1, Type = "start", OpData = new EnhancerPhotoStartData { Scale = 2 } }));
                var reply = await NamedPipeEnhance.Instance.SendMsgAsync(1, JsonConvert.SerializeObject(
                    new EnhancerPhoto { Sid = 1, Type = "photo", OpData = new EnhancerPhotoData { Inpath = Png("small.png", 4, 3), Outpath = enhanced } }));
                Assert.Contains("enhanced.png", reply.Msg);
                using (var image = SKBitmap.Decode(enhanced))
                {
                    Assert.Equal((8, 6), (image.Width, image.Height));
                }
            }
            finally
            {
                NamedPipeEnhance.Instance.NamePipeDispose();
            }
        }

        private string Write(string name, byte[] data)
        {
            var path = Path.Combine(_dir, name);
            File.WriteAllBytes(path, data);
            return path;
        }

        private string Jpeg(string name, int width, int height)
        {
            using var bitmap = new SKBitmap(width, height);
            bitmap.Erase(SKColors.Coral);
            return Write(name, bitmap.Encode(SKEncodedImageFormat.Jpeg, 90).ToArray());
        }

        private string Png(string name, int width, int height)
        {
            using var bitmap = new SKBitmap(width, height, SKColorType.Bgra8888, SKAlphaType.Unpremul);
            bitmap.Erase(new SKColor(10, 20, 30, 128));
            return Write(name, bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray());
        }

        /// <summary>
        /// A minimal MP4: ftyp, then moov holding the movie header with the duration (timescale 1000).
        /// </summary>
        private static byte[] Mp4(int durationMs)
        {
            var data = new byte[16 + 8 + 108];
            Encoding.ASCII.GetBytes("\0\0\0\u0010ftypisom\0\0\u0002\0\0\0\0\u0074moov\0\0\0\u006cmvhd").CopyTo(data, 0);
            BinaryPrimitives.WriteUInt32BigEndian(data.AsSpan(24 + 20), 1000);
            BinaryPrimitives.WriteUInt32BigEndian(data.AsSpan(24 + 24), (uint)durationMs);
            return data;
        }
    }
}
