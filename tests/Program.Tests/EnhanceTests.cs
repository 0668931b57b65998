using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using LicenseService;
using SkiaSharp;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.ViewModels;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Photo and video enhance and colorize: the files a page takes, the request to the Core engine stand-in and its
    /// reply, the export of the results, and the size and scale rules of the settings.
    /// </summary>
    public class EnhanceTests : IDisposable
    {
        private readonly string _dir = Directory.CreateTempSubdirectory("enhance").FullName;

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public async Task AddFiles_TakesThePageFormatsOnceWithThePageSettings()
        {
            // the video's size comes from the video engine (the program's worker mode, served here)
            await using var worker = new EngineWorker(NamedPipeRepairVideo.Instance);
            var clip = Mp4("clip.mp4", 640, 360);
            var enhance = new VideoEnhancePageVM();
            enhance.OnAutoAddFile(new List<string> { clip, Write("notes.txt", new byte[1]), clip });

            var file = Assert.Single(enhance.UnrepairedFiles);
            Assert.Equal((RepairType.VideoEnhance, Multiplier.Double, EnhanceModel.HP_GENERAL), (file.RepairType, file.Multiplier, file.EnhanceModel));
            Assert.Equal(new[] { "1280x720", "1920x1080", "2560x1440" }, file.EnhanceMultiplierModels.Select(m => m.Resolution));

            var colorize = new VideoColorizerPageVM();
            colorize.OnAutoAddFile(new List<string> { clip });
            Assert.Equal((Multiplier.NoChange, EnhanceModel.HP_DEOLDIFY), (colorize.UnrepairedFiles[0].Multiplier, colorize.UnrepairedFiles[0].EnhanceModel));
            var photo = new PhotoEnhancePageVM();
            photo.OnAutoAddFile(new List<string> { clip });
            Assert.Empty(photo.UnrepairedFiles);
        }

        [Fact]
        public async Task Enhance_ThroughCoreEngine_WritesTheScaledOrCustomSize()
        {
            var photo = new FileEnhance { FilePath = Png("photo.png", 4, 3), RepairType = RepairType.PhotoEnhance, Multiplier = Multiplier.Triple, Sid = 1 };
            await AssertEnhanced(photo, (12, 9));

            photo.Multiplier = Multiplier.Customization;
            photo.CustomizationResolutionWidth = 10;
            photo.CustomizationResolutionHeight = 5;
            await AssertEnhanced(photo, (10, 5));

            var colorize = new FileEnhance { FilePath = Png("grey.png", 4, 3), RepairType = RepairType.PhotoColorizer, Multiplier = Multiplier.NoChange, EnhanceModel = EnhanceModel.HP_DEOLDIFY, Sid = 2 };
            await AssertEnhanced(colorize, (4, 3));
        }

        [Fact]
        public async Task Enhance_FailsWhenTheEngineWritesNothing()
        {
            // A file that is gone comes back with its error and no result.
            var video = new FileEnhance { FilePath = Path.Combine(_dir, "gone.mp4"), RepairType = RepairType.VideoEnhance, Multiplier = Multiplier.Double, Sid = 3 };
            var output = Path.Combine(_dir, "out", "clip.mp4");

            var result = await Enhance(video, output);

            Assert.NotEqual(0, result.error);
            Assert.Equal((int)AIEnhancementCmdType.AI_CMD_VIDEO, result.cmd);
            Assert.False(File.Exists(output));
        }

        [Fact]
        public async Task FreeLimit_AnUnpaidEnhanceCarriesTheMark_ThroughThePageAndTheEngine()
        {
            var page = new PhotoEnhancePageVM();
            page.OnAutoAddFile(new List<string> { Png("photo.png", 40, 30) });
            var file = Assert.Single(page.UnrepairedFiles);
            var unpaid = Path.Combine(_dir, "out", "unpaid.png");
            var paid = Path.Combine(_dir, "out", "paid.png");

            Assert.Equal(0, (await Enhance(file, unpaid)).error);
            License.SetForTest(true, true);
            try
            {
                Assert.Equal(0, (await Enhance(file, paid)).error);
            }
            finally
            {
                License.SetForTest(false, false);
            }

            // both at the page's x2; only the unpaid one carries the mark
            Assert.Equal((80, 60), Size(unpaid));
            Assert.Equal((80, 60), Size(paid));
            using var marked = SKBitmap.Decode(unpaid);
            using var clean = SKBitmap.Decode(paid);
            Assert.Equal(clean.GetPixel(10, 10), marked.GetPixel(10, 10));
            Assert.NotEqual(clean.GetPixel(70, 50), marked.GetPixel(70, 50));
        }

        [Fact]
        public async Task Export_CopiesThePreviewEnhancesTheRestAndSkipsFailures()
        {
            var previewed = new FileEnhance { FilePath = Png("a.png", 4, 3), RepairType = RepairType.PhotoEnhance, Multiplier = Multiplier.Double, Sid = 4 };
            previewed.PreviewLocalPath = Png("a_preview.png", 8, 6);
            previewed.PreRepairStatus = PreRepairStatus.ComlpeteToPreView;
            var fresh = new FileEnhance { FilePath = Png("b.png", 4, 3), RepairType = RepairType.PhotoEnhance, Multiplier = Multiplier.Quadruple, Sid = 5 };
            var broken = new FileEnhance { FilePath = Write("c.png", new byte[3]), RepairType = RepairType.PhotoEnhance, Multiplier = Multiplier.Double, Sid = 6 };
            // a preview that is gone fails its file, and the export goes on
            var lost = new FileEnhance { FilePath = Png("d.png", 4, 3), RepairType = RepairType.PhotoEnhance, Multiplier = Multiplier.Double, Sid = 7 };
            lost.PreviewLocalPath = Path.Combine(_dir, "gone.png");
            lost.PreRepairStatus = PreRepairStatus.ComlpeteToPreView;
            var export = Directory.CreateDirectory(Path.Combine(_dir, "export")).FullName;
            foreach (var file in new[] { lost, previewed, fresh, broken })
            {
                file.ExportPath = Path.Combine(export, file.FileName);
            }
            var vm = new EnhanceExportProgressVM { Files = new List<FileEnhance> { lost, previewed, fresh, broken } };

            ((ICommand)vm.ExecuteLoaded).Execute(null);
            await vm.CompletionTask.WaitAsync(TimeSpan.FromSeconds(30));

            Assert.Equal(2, vm.SuccessFileCount);
            Assert.Equal(File.ReadAllBytes(previewed.PreviewLocalPath), File.ReadAllBytes(Path.Combine(export, "a.png")));
            // a file enhanced on the way is handed over under the export name the code gives it
            Assert.Equal((16, 12), Size(Path.Combine(export, "b_dfr.png")));
            Assert.Equal((RepairStatus.Failed, RepairStatus.Success, RepairStatus.Success, RepairStatus.Failed), (lost.RepairStatus, previewed.RepairStatus, fresh.RepairStatus, broken.RepairStatus));
            Assert.Equal(new[] { "a.png", "b_dfr.png" }, Directory.GetFiles(export).Select(Path.GetFileName).OrderBy(n => n));

            // Stop after the first file: the next one is not exported
            var first = new FileEnhance { FilePath = previewed.FilePath, PreviewLocalPath = previewed.PreviewLocalPath, PreRepairStatus = PreRepairStatus.ComlpeteToPreView, ExportPath = Path.Combine(_dir, "first.png") };
            var next = new FileEnhance { FilePath = fresh.FilePath, RepairType = RepairType.PhotoEnhance, Multiplier = Multiplier.Double, Sid = 8, ExportPath = Path.Combine(_dir, "next.png") };
            var stopped = new EnhanceExportProgressVM { Files = new List<FileEnhance> { first, next } };
            stopped.PropertyChanged += (s, e) =>
            {
                if (first.RepairStatus == RepairStatus.Success)
                    ((ICommand)stopped.ExecuteStop).Execute(null);
            };
            ((ICommand)stopped.ExecuteLoaded).Execute(null);
            await stopped.CompletionTask.WaitAsync(TimeSpan.FromSeconds(30));
            Assert.Equal(1, stopped.SuccessFileCount);
            Assert.NotEqual(RepairStatus.Success, next.RepairStatus);
        }

        [Fact]
        public void SettingsRules_SizeAndScaleOfTheTarget()
        {
            var file = new FileEnhance { ResolutionWidth = 400, ResolutionHeight = 300, Multiplier = Multiplier.None };
            Assert.Equal(1, file.Scale);
            file.Multiplier = Multiplier.Quadruple;
            Assert.Equal(4, file.Scale);

            // a fixed cloud resolution, the source itself, or the custom size
            file.CloudResolution = CloudResolutionType.FourK;
            Assert.Equal("3840×2160", file.PreviewEnhancedResolution);
            Assert.True(file.IsCloudEnhance);
            file.CloudResolution = CloudResolutionType.X2;
            Assert.Equal("400×300", file.PreviewEnhancedResolution);
            Assert.False(file.IsCloudEnhance);
            file.Multiplier = Multiplier.Customization;
            file.CustomizationResolutionWidth = 800;
            file.CustomizationResolutionHeight = 200;
            Assert.True(file.IsCloudEnhance);

            Assert.Equal("2560x1440", new CloudResolutionModel { ResolutionType = CloudResolutionType.TwoK }.ResolutionText);
            Assert.Equal("1200x900", new MultiplierModel { Multiplier = Multiplier.Triple, EnhanceResolution = "400x300" }.Resolution);
        }

        private async Task AssertEnhanced(FileEnhance file, (int, int) size)
        {
            var output = Path.Combine(_dir, "out", $"{file.Multiplier}_{file.FileName}");
            var result = await Enhance(file, output);
            Assert.Equal(0, result.error);
            Assert.Equal(size, Size(output));
        }

        private static Task<EnhanceResult> Enhance(FileEnhance file, string output)
        {
            return ProcessAiHelper.Instance.ExecuteImageEnhance(file, null, output);
        }

        private static (int, int) Size(string path)
        {
            using var image = SKBitmap.Decode(path);
            return (image.Width, image.Height);
        }

        private string Png(string name, int width, int height)
        {
            using var bitmap = new SKBitmap(width, height);
            bitmap.Erase(SKColors.Gray);
            return Write(name, bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray());
        }

        /// <summary>
        /// A minimal MP4: the movie box with one track whose header holds the picture size (16.16 fixed point)
        /// </summary>
        private string Mp4(string name, int width, int height)
        {
            var data = new byte[8 + 8 + 92];
            Encoding.ASCII.GetBytes("\0\0\0\u006cmoov\0\0\0\u0064trak\0\0\0\u005ctkhd").CopyTo(data, 0);
            BinaryPrimitives.WriteUInt32BigEndian(data.AsSpan(24 + 76), (uint)width << 16);
            BinaryPrimitives.WriteUInt32BigEndian(data.AsSpan(24 + 80), (uint)height << 16);
            return Write(name, data);
        }

        private string Write(string name, byte[] data)
        {
            var path = Path.Combine(_dir, name);
            File.WriteAllBytes(path, data);
            return path;
        }
    }
}
