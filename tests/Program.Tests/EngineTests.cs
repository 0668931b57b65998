using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using SkiaSharp;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The engine clients' error paths and advanced repairs against the repair worker (served here as the program serves
    /// it in worker mode) and against the document engine stand-in, which the client starts from beside the program.
    /// </summary>
    public class EngineTests : IDisposable
    {
        private readonly string _dir = Directory.CreateTempSubdirectory("engines").FullName;

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public async Task ImageRepair_ThroughWorker_FailsOnAnEmptyOrMissingFile_AdvancedRepairWritesTheSavePath()
        {
            var client = NamedPipeRepairImage.Instance;
            await using var worker = new EngineWorker(client);
            // An empty input gives an empty output, which the client counts as the error.
            var empty = Write("empty.jpg", Array.Empty<byte>());
            client.RepairGeneralImage(empty, "jpg", "batch", Guid.NewGuid(), out int errorCode);
            Assert.Equal(1, errorCode);
            Assert.Empty(client.RepairGeneralImage(Path.Combine(_dir, "missing.jpg"), "jpg", "batch", Guid.NewGuid(), out errorCode));

            var saved = Path.Combine(_dir, "saved.jpg");
            Assert.Equal(100, client.RepairAdvancedImage(Jpeg("sample.jpg", 8, 6), Jpeg("photo.jpg", 8, 6), saved));
            Assert.True(File.Exists(saved));
            Assert.Equal(0, client.RepairAdvancedImage(Jpeg("sample2.jpg", 8, 6), Path.Combine(_dir, "missing.jpg"), saved));
        }

        [Fact]
        public async Task VideoRepair_ThroughWorker_AnOutputWithoutDurationIsDamaged_AMissingFileGivesNone()
        {
            var client = NamedPipeRepairVideo.Instance;
            await using var worker = new EngineWorker(client);
            // A repaired video without a duration is damaged; a missing one gives no output.
            var noDuration = new FileRepair { FilePath = Write("broken.mp4", Encoding.ASCII.GetBytes("not a movie")), Id = Guid.NewGuid() };
            client.RepairGeneralVideo(noDuration, out int errorCode);
            Assert.Equal(-2, errorCode);
            Assert.Equal(VideoState.FileDamage, noDuration.VideoState);
            var missing = new FileRepair { FilePath = Path.Combine(_dir, "missing.mp4"), Id = Guid.NewGuid() };
            Assert.Empty(client.RepairGeneralVideo(missing, out errorCode));
            Assert.Equal(-1, errorCode);
        }

        [Fact]
        public async Task HealthReport_ThroughWorker_ReadsTheFile()
        {
            await using var worker = new EngineWorker(NamedPipeRepairImage.Instance);
            var photo = Jpeg("photo.jpg", 8, 6);
            Assert.Empty(NamedPipeRepair.QueryRepairHealthReport(RepairType.PhotoRepair, photo).DisplayIssues);
            var cut = Write("cut.jpg", File.ReadAllBytes(photo)[..^2]);
            Assert.Equal(new[] { RepairHealthIssueType.ImageDataIncomplete }, NamedPipeRepair.QueryRepairHealthReport(RepairType.PhotoRepair, cut).DisplayIssues);
            Assert.Equal("jpg", NamedPipeRepair.DetectFileType(RepairType.PhotoRepair, cut).detectedType);
            Assert.Null(NamedPipeRepair.QueryRepairHealthReport(RepairType.PhotoRepair, Path.Combine(_dir, "missing.jpg")));
        }

        [Fact]
        public void NoEngine_GivesTheDefault()
        {
            Assert.Equal(-999, NamedPipeRepairVideo.Instance.GetFirstFrame(Write("clip.mp4", new byte[] { 1 }), Path.Combine(_dir, "frame.jpg"), 320));
        }

        [Fact]
        public void DocumentRepair_ThroughDocEngine_AMissingFileGivesNone_AdvancedRepairsWriteTheSavePath()
        {
            var client = NamedPipeRepairDoc.Instance;
            try
            {
                var document = Write("report.docx", Encoding.ASCII.GetBytes("PK\x03\x04 document"));
                Assert.Empty(client.RepairGeneralDoc(Path.Combine(_dir, "missing.docx"), "docx", "batch", Guid.NewGuid(), out int errorCode));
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
    }
}
