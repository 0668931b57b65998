using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using ICSharpCode.SharpZipLib.Zip;
using SkiaSharp;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.ViewModels;
using Xunit;

// The repair pages' tests serve the engines' pipes of this process: no other test may use them meanwhile.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    /// <summary>
    /// The repair pages as the program joins them: add, repair through the engine, save.
    /// </summary>
    public class RepairTests : IDisposable
    {
        private readonly string _dir = Directory.CreateTempSubdirectory("repair").FullName;

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public async Task PhotoRepair_AddRepairAndSaveConverted_ThroughTheImageEngine()
        {
            await using var worker = new EngineWorker(NamedPipeRepairImage.Instance);
            var vm = new PhotoRepairPageVM();
            // A JPEG without its end
            using var bitmap = new SKBitmap(8, 6);
            bitmap.Erase(SKColors.Coral);
            vm.OnAutoAddFile(new List<string> { Write("cut.jpg", bitmap.Encode(SKEncodedImageFormat.Jpeg, 90).ToArray()[..^2]) });
            var file = Assert.Single(vm.FullList);

            await Repair(vm, file);
            Assert.Equal(RepairStatus.Success, file.RepairStatus);
            Assert.Contains(RepairHealthIssueType.ImageDataIncomplete, file.BeforeRepairHealthReport.DisplayIssues);
            Assert.True(File.Exists(file.AvailableFilePath));
            Assert.Contains(file, FileRepairMgr.GetAll());
            Assert.Equal((file.FilePath, file.AvailableFilePath), (file.BeforeRepairThumbPath, file.ThumbPath));

            var saved = await Save(file, RepairExportConvertFormat.PNG);
            Assert.Equal(".png", Path.GetExtension(saved));
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(saved)[..4]);
        }

        [Fact]
        public async Task VideoRepair_AddRepairAndSave_ThroughTheVideoEngine()
        {
            await using var worker = new EngineWorker(NamedPipeRepairVideo.Instance);
            var vm = new VideoRepairPageVM();
            vm.OnAutoAddFile(new List<string> { Write("clip.mp4", Mp4WithoutHeader(2000)) });
            var file = Assert.Single(vm.FullList);

            await Repair(vm, file);
            Assert.Equal(RepairStatus.Success, file.RepairStatus);
            Assert.Contains(RepairHealthIssueType.VideoHeaderCorrupt, file.BeforeRepairHealthReport.DisplayIssues);
            Assert.EndsWith("clip_repaired.mp4", file.AvailableFilePath);

            var saved = await Save(file, RepairExportConvertFormat.None);
            Assert.Equal(File.ReadAllBytes(file.FilePath), File.ReadAllBytes(saved));
        }

        [Fact]
        public async Task DocRepair_TheEngineRepairs_AndTsDocumentChecksOnlyTheFormatsItReads()
        {
            var vm = new DocRepairPageVM();
            try
            {
                // Both lost their header (PK); the engine stand-in gives them back unchanged
                vm.OnAutoAddFile(new List<string> { Write("report.docx", Encoding.ASCII.GetBytes("XX\x03\x04 document")), Write("photos.zip", Encoding.ASCII.GetBytes("XX\x03\x04 archive")) });
                var (document, archive) = (vm.FullList[0], vm.FullList[1]);

                await Repair(vm, document);
                await Finished(archive);
                Assert.Contains(RepairHealthIssueType.DocumentHeaderCorrupt, document.BeforeRepairHealthReport.DisplayIssues);
                // TsDocument can't open the document, and doesn't read archives
                Assert.Equal((RepairStatus.Failed, FileDecode.Failed), (document.RepairStatus, document.FileDecode));
                Assert.Equal(RepairStatus.Success, archive.RepairStatus);
                Assert.EndsWith("photos_repaired.zip", archive.AvailableFilePath);
            }
            finally
            {
                NamedPipeRepairDoc.Instance.NamePipeDispose();
            }
        }

        [Fact]
        public void LockedZip_ThePasswordDialogsCheck_TakesOnlyThePasswordThatOpensIt()
        {
            var zip = Path.Combine(_dir, "locked.zip");
            using (var stream = new ZipOutputStream(File.Create(zip)) { Password = "secret", UseZip64 = UseZip64.Off })
            {
                stream.PutNextEntry(new ZipEntry("notes.txt") { CompressionMethod = CompressionMethod.Stored });
                stream.Write(Encoding.ASCII.GetBytes("the locked notes"));
            }
            // Stored and locked as Info-ZIP locks it: version 1.0 needed to extract, in the local and the central header
            var bytes = File.ReadAllBytes(zip);
            bytes[4] = bytes[bytes.AsSpan().IndexOf(new byte[] { 0x50, 0x4B, 1, 2 }) + 6] = 10;
            File.WriteAllBytes(zip, bytes);

            // As the password dialog asks the repair library
            var library = DiGFileRepairWrapper.getInstance();
            Assert.Equal(1, library.GetEncryptedFileInpackParam("locked", zip, "wrong"));
            Assert.Equal(0, library.GetEncryptedFileInpackParam("locked", zip, "secret"));
        }

        [Fact]
        public async Task WorkerMode_OtherArgumentsOpenTheWindow_AndItsPipesHandTheFrameRequestToTheLibrary()
        {
            Assert.False(RepairWorker.Run(new string[0]));
            Assert.False(RepairWorker.Run(new[] { "audio", "write", "read" }));

            // Served here directly: Run also ends with the standard input of the program that starts it
            await using var worker = new EngineWorker(NamedPipeRepairVideo.Instance);
            // The first frame that the video preview and the report show
            using var frame = SKBitmap.Decode(FileRepairHelper.GetFirstFrame(Write("clip.mp4", Mp4WithoutHeader(1000))));
            Assert.Equal((640, 360), (frame.Width, frame.Height));
        }

        [Fact]
        public async Task AudioRepair_AnMp3WithoutItsTag_RepairsThroughTheVideoEngine()
        {
            await using var worker = new EngineWorker(NamedPipeRepairVideo.Instance);
            var vm = new AudioRepairPageVM();
            vm.OnAutoAddFile(new List<string> { Write("song.mp3", Mp3WithoutTag(100)) });
            var file = Assert.Single(vm.FullList);

            await Repair(vm, file);
            Assert.Contains(RepairHealthIssueType.VideoHeaderCorrupt, file.BeforeRepairHealthReport.DisplayIssues);
            Assert.Equal(RepairStatus.Success, file.RepairStatus);
            Assert.EndsWith("song_repaired.mp3", file.AvailableFilePath);
        }

        [Fact]
        public async Task VideoRepair_StopDuringTheRepair_LeavesTheFileUnrepairedAndOutOfTheHistory()
        {
            var vm = new VideoRepairPageVM();
            vm.OnAutoAddFile(new List<string> { Write("stopped.mp4", Mp4WithoutHeader(2000)), Write("next.mp4", Mp4WithoutHeader(2000)) });
            var (stopped, next) = (vm.FullList[0], vm.FullList[1]);
            stopped.BeforeRepairHealthReport = new RepairHealthReport();

            // The engine starts serving only after the stop, so the stopped repair can't end before it
            ((ICommand)vm.ExecuteStartRepair).Execute(null);
            Assert.Equal(RepairStatus.Repairing, stopped.RepairStatus);
            ((ICommand)vm.ExecuteStopSingleRepair).Execute(stopped);
            await using var worker = new EngineWorker(NamedPipeRepairVideo.Instance);
            await Finished(next);
            Assert.Equal(RepairStatus.Success, next.RepairStatus);
            Assert.Equal(RepairStatus.None, stopped.RepairStatus);
            Assert.Null(stopped.AvailableFilePath);
            Assert.DoesNotContain(stopped, FileRepairMgr.GetAll());

            // Remove all empties the page, and the files can be added again
            ((ICommand)vm.ExecuteRemoveAllFiles).Execute(null);
            Assert.Empty(vm.FullList);
            vm.OnAutoAddFile(new List<string> { stopped.FilePath });
            Assert.Single(vm.FullList);
        }

        [Fact]
        public async Task VideoAdvancedRepair_WithASampleFile_ThreeInARowEachEndInAResult()
        {
            await using var worker = new EngineWorker(NamedPipeRepairVideo.Instance);
            var vm = new VideoRepairPageVM();
            // the movie box ends in a run of zeros; the media data after it must outlast the sample's zeroing
            var damaged = Mp4WithoutHeader(2000).Concat(Enumerable.Repeat((byte)1, 400)).ToArray();
            vm.OnAutoAddFile(Enumerable.Range(1, 3).Select(i => Write($"damaged{i}.mp4", damaged)).ToList());
            string sample = Write("sample.mp4", Mp4WithoutHeader(3000));
            foreach (var file in vm.FullList)
            {
                // As the advanced repair dialog starts it
                file.OutputRepairPath = Path.Combine(_dir, "advanced");
                Assert.Equal(100, FileRepairHelper.RepairAdvanced(file, sample));
                Assert.Equal(RepairStatus.AdvanceSuccess, file.RepairStatus);
                Assert.Equal(Path.Combine(_dir, "advanced", file.FileName), file.AvailableFilePath);
                Assert.All(File.ReadAllBytes(file.AvailableFilePath)[^200..], b => Assert.Equal(1, b));
            }
        }

        [Fact]
        public void EachPage_TakesItsFormatsAndRefusesOthersWithItsSupportedTypes()
        {
            var pages = new (RepairVMBase Page, string Taken, string Refused)[]
            {
                (new VideoRepairPageVM(), "a.mov", "b.jpg"),
                (new PhotoRepairPageVM(), "a.JPG", "b.mp4"),
                (new DocRepairPageVM(), "a.docx", "b.mp3"),
                (new AudioRepairPageVM(), "a.mp3", "b.docx")
            };
            var commands = new List<CommandKey>();
            Action<CommandKey> onCommand = commands.Add;
            GlobalEvent.Command += onCommand;
            try
            {
                foreach (var (page, taken, refused) in pages)
                {
                    commands.Clear();
                    page.OnAutoAddFile(new List<string> { Write(taken, new byte[] { 1 }), Write(refused, new byte[] { 1 }) });
                    Assert.Equal(Path.Combine(_dir, taken), Assert.Single(page.FullList).FilePath);
                    Assert.Equal(CommandKey.OnShowRepairTypeTip, Assert.Single(commands));
                    Assert.Contains(Path.GetExtension(taken), page.SupportFormat, StringComparison.OrdinalIgnoreCase);

                    // The same file again, or a missing one, adds nothing
                    page.OnAutoAddFile(new List<string> { Path.Combine(_dir, taken), Path.Combine(_dir, "missing" + Path.GetExtension(taken)) });
                    Assert.Single(page.FullList);
                }
            }
            finally
            {
                GlobalEvent.Command -= onCommand;
            }
        }

        [Fact]
        public void Save_NeedsARepairedFile_AndTheFreeVersionMeetsTheBuyPrompt()
        {
            var vm = new PhotoRepairPageVM();
            vm.OnAutoAddFile(new List<string> { Write("photo.jpg", new byte[] { 1 }) });
            ICommand exportAll = vm.ExecuteExportAll;

            exportAll.Execute(null);
            Assert.False(vm.IsShowBuyToast);

            var file = vm.FullList[0];
            file.RepairStatus = RepairStatus.Success;
            file.RepairFiles = new List<FileRepair> { new FileRepair(file.FilePath, RepairType.PhotoRepair) };
            exportAll.Execute(null);
            Assert.True(vm.IsShowBuyToast);
            Assert.False(vm.IsRegistered);
            Assert.Null(vm.ExportProgressVM);
        }

        /// <summary>
        /// Repair all, as the page's button does, until the file's repair ends
        /// </summary>
        private static async Task Repair(RepairVMBase vm, FileRepair file)
        {
            ((ICommand)vm.ExecuteStartRepair).Execute(null);
            await Finished(file);
        }

        private static async Task Finished(FileRepair file)
        {
            for (int i = 0; i < 200 && (file.RepairStatus == RepairStatus.None || file.RepairStatus == RepairStatus.Repairing); i++)
                await Task.Delay(50);
        }

        /// <summary>
        /// The save after the folder is chosen: the export in the format, as the page starts it
        /// </summary>
        private async Task<string> Save(FileRepair file, RepairExportConvertFormat format)
        {
            string folder = Directory.CreateDirectory(Path.Combine(_dir, "saved")).FullName;
            FileRepairHelper.PrepareExport(new[] { file }, folder, format);
            var export = new ExportProgressVM { Files = new List<FileRepair> { file }, IsRadio = true };
            var finished = new TaskCompletionSource();
            export.RepairFinished = (s, files) => finished.TrySetResult();
            ((ICommand)export.ExecuteLoaded).Execute(null);
            await finished.Task.WaitAsync(TimeSpan.FromSeconds(10));
            var saved = file.RepairFiles[0].ExportAlbumPath;
            Assert.Equal(folder, Path.GetDirectoryName(saved));
            return saved;
        }

        private string Write(string name, byte[] data)
        {
            var path = Path.Combine(_dir, name);
            File.WriteAllBytes(path, data);
            return path;
        }

        /// <summary>
        /// MPEG audio frames (MPEG-1 layer III, 128 kbit/s, 44.1 kHz, 417 bytes each) without the ID3 tag
        /// </summary>
        private static byte[] Mp3WithoutTag(int frames)
        {
            var data = new byte[417 * frames];
            for (int i = 0; i < frames; i++)
                new byte[] { 0xFF, 0xFB, 0x90, 0x64 }.CopyTo(data, i * 417);
            return data;
        }

        /// <summary>
        /// An MP4 whose header (ftyp) is lost: the movie box with its duration (timescale 1000) only
        /// </summary>
        private static byte[] Mp4WithoutHeader(int durationMs)
        {
            var data = new byte[8 + 108];
            Encoding.ASCII.GetBytes("\0\0\0\u0074moov\0\0\0\u006cmvhd").CopyTo(data, 0);
            BinaryPrimitives.WriteUInt32BigEndian(data.AsSpan(8 + 20), 1000);
            BinaryPrimitives.WriteUInt32BigEndian(data.AsSpan(8 + 24), (uint)durationMs);
            return data;
        }
    }
}
