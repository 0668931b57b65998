using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SkiaSharp;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.ViewModels;
using Xunit;

namespace Program.Tests
{
    // The AI image, AI generation, photo transition and PDF enhance pages' view models against the started cloud stand-in.
    [Collection("CloudServer")]
    public class AiTests
    {
        private static readonly TimeSpan Poll = TimeSpan.FromMilliseconds(50);
        private readonly CloudServerFixture _server;

        public AiTests(CloudServerFixture server)
        {
            _server = server;
        }

        private string PathOf(string name) => Path.Combine(_server.Folder, Guid.NewGuid().ToString("N") + name);

        private string Image(string extension, int width, int height)
        {
            var path = PathOf(extension);
            using var bitmap = new SKBitmap(width, height);
            using var data = bitmap.Encode(extension == ".jpg" ? SKEncodedImageFormat.Jpeg : SKEncodedImageFormat.Png, 90);
            File.WriteAllBytes(path, data.ToArray());
            return path;
        }

        [Fact]
        public async Task AiExpand_PutsTheCloudResultBesideTheOriginal()
        {
            var vm = new ExpandPage { OutputFolder = PathOf("out"), PollingInterval = Poll, Key = "a beach" };
            vm.Drop(Image(".jpg", 64, 48));
            var file = vm.FileEnhance.Single();
            Assert.Equal(new System.Drawing.Size(64, 48), file.ResolutionSize);

            await vm.ExpandAsync(file);

            Assert.Equal(new System.Drawing.Size(128, 96), ImgHelper.GetImageWidthAndHeight(file.OutPutPath));
            Assert.Equal(1, vm.UserAiCount);
        }

        [Fact]
        public async Task AiGeneration_MakesAnImageOfTheThemeAndRatio()
        {
            var vm = new AiGenerationPageVM { OutputFolder = PathOf("out"), PollingInterval = Poll, Key = "a cat", Ratio = AiRatio.SixteenByNine };
            await vm.ThemesLoading;
            vm.Themes[1].IsSelected = true;

            await vm.GenerateAsync();

            Assert.Equal(new System.Drawing.Size(1024, 576), ImgHelper.GetImageWidthAndHeight(vm.FileEnhance.Single().FilePath));
        }

        [Fact]
        public void PhotoTransition_TakesOnlyTheTransitionFormats()
        {
            var gif = PathOf(".gif");
            File.Copy(Image(".png", 8, 8), gif);
            var vm = new TransitionPage();
            vm.Drop(gif, Image(".png", 8, 8));
            Assert.Equal(".png", vm.FileEnhance.Single().Extension);
        }

        [Fact]
        public async Task PhotoTransition_ShowsTheServersResultOfAPngInTheCompareView()
        {
            var vm = new TransitionPage { OutputFolder = PathOf("out"), PollingInterval = Poll };
            vm.Drop(Image(".png", 40, 30));
            var file = vm.FileEnhance.Single();

            // Start (RightButtonCommand) runs this after CanStart, whose MessageBox needs WPF
            await vm.ExpandAsync(file);

            Assert.Same(file, vm.SelectFileEnhance);
            Assert.Equal(new System.Drawing.Size(80, 60), ImgHelper.GetImageWidthAndHeight(vm.SelectFileEnhance.OutPutPath));
        }

        [Fact]
        public void AddDialogs_OfTheAiTransitionAndPdfPages_GetAFilterThatTheDialogTakes()
        {
            // A dialog filter is pairs of text and patterns: an odd number of parts is refused
            foreach (var (filter, patterns) in new[]
            {
                (new AiExpandPageVM().SupportFormat, "*.jpg;*.jpeg"),
                (new PhotoTransitionVM().SupportFormat, "*.jpg;*.jpeg;*.png;*.webp;*.tif;*.tga;*.bmp;*.jfif"),
                (new PdfEnhancePageVM().SupportFormat, "*.pdf")
            })
            {
                var parts = filter.Split('|');
                Assert.Equal(4, parts.Length);
                Assert.Equal(patterns, parts[1]);
                Assert.Equal("*.*", parts[3]);
            }
        }

        [Fact]
        public void FreeLimit_AnUnpaidUserAddsOneImageAtATime()
        {
            var vm = new ExpandPage();
            vm.Drop(Image(".jpg", 8, 8), Image(".jpg", 8, 8));
            Assert.Single(vm.FileEnhance);
            Assert.True(vm.IsOrdinaryUser && !vm.IsLogin);
        }

        [Fact]
        public async Task PdfEnhance_DownloadsTheResultAndAStopAbortsTheRun()
        {
            var vm = new PdfEnhancePageVM { OutputFolder = PathOf("out"), PollingInterval = Poll };
            var pdf = PathOf(".pdf");
            File.WriteAllText(pdf, "%PDF-1.4\n%%EOF\n");
            vm.AddFiles(new[] { pdf });
            await vm.StartAsync();
            Assert.Equal(File.ReadAllBytes(pdf), File.ReadAllBytes(Path.Combine(vm.OutputFolder, Path.GetFileName(pdf))));

            var second = PathOf(".pdf");
            File.Copy(pdf, second);
            vm.AddFiles(new[] { second });
            vm.PdfEnhanceType = PdfEnhanceType.HighMild;
            var run = vm.StartAsync();
            vm.ForceStop();
            await run;
            Assert.Equal(new[] { RepairStatus.Success, RepairStatus.Abort }, vm.UnrepairedFiles.Select(x => x.ReStatusType));
            Assert.False(File.Exists(Path.Combine(vm.OutputFolder, Path.GetFileName(second))));
        }

        private sealed class ExpandPage : AiExpandPageVM
        {
            public void Drop(params string[] files) => Dragger(files.ToList(), BitmapDic.GetAiImageDic());
        }

        private sealed class TransitionPage : PhotoTransitionVM
        {
            public void Drop(params string[] files) => Dragger(files.ToList(), BitmapDic.GetTranImageDic());
        }
    }
}
