using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.Models.QuestionnaireUpload;
using Xunit;

namespace Program.Tests
{
    // The questionnaire's server calls and show rules against the started stand-in.
    [Collection("CloudServer")]
    public class QuestionnaireTests
    {
        private readonly CloudServerFixture _server;

        public QuestionnaireTests(CloudServerFixture server)
        {
            _server = server;
        }

        private QuestionnaireResourceTask NewTask(string name)
        {
            var package = Path.Combine(_server.Folder, name + ".zip");
            using (var zip = ZipFile.Open(package, ZipArchiveMode.Create))
            {
                using var writer = new StreamWriter(zip.CreateEntry("answers.txt").Open());
                writer.Write("1:yes");
            }
            return new QuestionnaireResourceTask { UploadPath = package, BatchId = name, RepairType = RepairType.PhotoRepair, Language = "en_us" };
        }

        [Fact]
        public async Task Upload_ReachesTheServerWithTheTasksRepairType()
        {
            var client = new QuestionnaireSurveyClient();
            var task = NewTask("batch3");
            Assert.True(await client.EnsureInitializedAsync(task, CancellationToken.None));
            Assert.True(await client.EnsureAnswersSubmittedAsync(task, CancellationToken.None));
            using var http = new HttpClient();
            var stored = await http.GetAsync($"{_server.Url}/oss/questionnaire/{task.ResourceId}/{(int)RepairType.PhotoRepair}/batch3.zip");
            Assert.Equal(HttpStatusCode.OK, stored.StatusCode);
        }

        [Fact]
        public async Task Upload_IsRefusedWithoutAKnownSurvey()
        {
            var client = new QuestionnaireSurveyClient();
            var task = NewTask("batch2");
            Assert.False(await client.UploadAsync(task, CancellationToken.None));
            task.ResourceId = "unknown";
            Assert.False(await client.UploadAsync(task, CancellationToken.None));
            File.Delete(task.UploadPath);
            Assert.False(await client.EnsureInitializedAsync(task, CancellationToken.None));
        }

        [Fact]
        public void CanShow_FollowsTheServerSwitchesAndLanguages()
        {
            var culture = CultureInfo.CurrentUICulture;
            try
            {
                CultureInfo.CurrentUICulture = new CultureInfo("en-US");
                var helper = QuestionnaireConfigHelper.Instance;
                Assert.False(helper.CanShow(RepairType.PhotoRepair, false));

                helper.DownloadService();
                for (var i = 0; i < 100 && !helper.CanShow(RepairType.PhotoRepair, false); i++)
                {
                    Thread.Sleep(50);
                }
                Assert.True(helper.CanShow(RepairType.PhotoRepair, false));
                Assert.False(helper.CanShow(RepairType.VideoRepair, false));
                Assert.False(helper.CanShow(RepairType.DemoVideoRepair, false));

                CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
                Assert.False(helper.CanShow(RepairType.PhotoRepair, false));
            }
            finally
            {
                CultureInfo.CurrentUICulture = culture;
            }
        }
    }
}
