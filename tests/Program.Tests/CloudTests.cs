using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Xunit;

namespace Program.Tests
{
    // The cloud client (AiCollectFileHelper, HttpRequestHelper, the download and upload helpers) against the started stand-in.
    [Collection("CloudServer")]
    public class CloudTests
    {
        private static readonly TimeSpan Poll = TimeSpan.FromMilliseconds(50);
        private readonly CloudServerFixture _server;
        private readonly AiCollectFileHelper _ai = AiCollectFileHelper.Instance;

        public CloudTests(CloudServerFixture server)
        {
            _server = server;
        }

        private string PathOf(string name) => Path.Combine(_server.Folder, Guid.NewGuid().ToString("N") + name);

        private async Task<string> ThemeImageAsync()
        {
            var themes = await _ai.AiThemesAsync("en-US", CancellationToken.None);
            var image = PathOf(".png");
            Assert.True((await CloudResumableDownloader.RunAsync(themes.data.First().ThemeImageUrl, image, null)).Success);
            return image;
        }

        private async Task<CreateTaskResponse> CreateAndUploadAsync(string file, AiRatio ratio)
        {
            var task = await _ai.AiCreateTaskAsync(new AiCreateTaskRequest { FileName = Path.GetFileName(file), FileSize = new FileInfo(file).Length, Ar = (int)ratio }, CancellationToken.None);
            Assert.True(await _ai.UploadFileToOssAsync(task.data.UploadUrl, file, CancellationToken.None));
            await _ai.AiConfirmAsync(task.data.taskId, CancellationToken.None, task.data.OriginalFileKey, Poll);
            return task;
        }

        [Fact]
        public async Task AiImageTask_ExpandsTheUploadToTheAskedRatio()
        {
            var task = await CreateAndUploadAsync(await ThemeImageAsync(), AiRatio.SixteenByNine);
            var completed = await _ai.AiCompletedAsync(long.Parse(task.data.taskId), CancellationToken.None, Poll);

            var result = PathOf(".png");
            var encrypted = PathOf(".bin");
            Assert.True(await _ai.DownloadFileAsync(completed.downloadUrl, result, encrypted, CancellationToken.None));
            var png = File.ReadAllBytes(result);
            Assert.Equal((512, 288), (BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))));
            Assert.NotEqual(png, File.ReadAllBytes(encrypted));
        }

        [Fact]
        public async Task PdfEnhanceTask_DownloadsTheResultAndCancelStopsATask()
        {
            var pdf = PathOf(".pdf");
            File.WriteAllText(pdf, "%PDF-1.4\n%%EOF\n");
            var upload = await _ai.UploadPdfUrlAsync(pdf, CancellationToken.None);
            var uploaded = (CreateTaskResponseData)upload.data;

            var enhance = await _ai.EnhancePdfAsync(uploaded.fileUniqueId, Path.GetFileName(pdf), new FileInfo(pdf).Length, CancellationToken.None);
            var done = await _ai.PollTaskStatusAsync(enhance.data.taskId, CancellationToken.None, Poll);
            var result = PathOf(".pdf");
            Assert.True((await CloudResumableDownloader.RunAsync(done.fileResultExtUrl, result, null)).Success);
            Assert.Equal(File.ReadAllBytes(pdf), File.ReadAllBytes(result));

            var compress = await _ai.CompressPdfAsync(uploaded.taskId, 80, 60, 80, 256, CancellationToken.None);
            _ai.PdfEnhanceTaskCancelAsync(compress.data.taskId);
            await WaitForAsync(() => _ai.PollTaskStatusAsync(compress.data.taskId, CancellationToken.None, Poll, 1));
        }

        [Fact]
        public async Task FailedTasks_ReportTheirError()
        {
            var text = PathOf(".png");
            File.WriteAllText(text, "not an image");
            var task = await CreateAndUploadAsync(text, AiRatio.None);
            var error = await Assert.ThrowsAsync<HttpRequestException>(() => _ai.AiCompletedAsync(long.Parse(task.data.taskId), CancellationToken.None, Poll, 3));
            Assert.Contains("A500", error.Message);

            var notPdf = PathOf(".pdf");
            File.WriteAllText(notPdf, "plain text");
            var upload = (CreateTaskResponseData)(await _ai.UploadPdfUrlAsync(notPdf, CancellationToken.None)).data;
            var enhance = await _ai.EnhancePdfAsync(upload.fileUniqueId, "x.pdf", 10, CancellationToken.None);
            await Assert.ThrowsAsync<HttpRequestException>(() => _ai.PollTaskStatusAsync(enhance.data.taskId, CancellationToken.None, Poll));

            Assert.Equal("A00014", (await _ai.UploadPdfUrlAsync(PathOf(".pdf"), CancellationToken.None)).code);
        }

        // Waits until the status call answers 410, as a cancelled task's does.
        private static async Task WaitForAsync(Func<Task> call)
        {
            for (var i = 0; i < 50; i++)
            {
                try
                {
                    await call();
                }
                catch (HttpRequestException e) when (e.Message.Contains("410"))
                {
                    return;
                }
                catch (HttpRequestException)
                {
                }
                await Task.Delay(Poll);
            }
            Assert.Fail("the task was not cancelled");
        }
    }
}
