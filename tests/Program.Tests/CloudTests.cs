using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Xunit;

namespace Program.Tests
{
    // The cloud client's error paths (AiCollectFileHelper) against the started stand-in; the pages' runs are in AiTests.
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

        private async Task<CreateTaskResponse> CreateAndUploadAsync(string file, AiRatio ratio)
        {
            var task = await _ai.AiCreateTaskAsync(new AiCreateTaskRequest { FileName = Path.GetFileName(file), FileSize = new FileInfo(file).Length, Ar = (int)ratio }, CancellationToken.None);
            Assert.True(await _ai.UploadFileToOssAsync(task.data.UploadUrl, file, CancellationToken.None));
            await _ai.AiConfirmAsync(task.data.taskId, CancellationToken.None, task.data.OriginalFileKey, Poll);
            return task;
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
    }
}
