/*
 * Initializes a questionnaire survey over HTTP, then uploads a zip debug package with form fields
 * describing the repair. EnsureInitializedAsync posts a JSON payload through
 * RequestInitializationAsync, caches the reply and copies the survey id, batch id and language
 * back onto the task; later calls reuse that cache without a request. UploadAsync, called directly
 * or through EnsureAnswersSubmittedAsync, builds a multipart form from the task, falling back to
 * the cached survey id, and streams the file. The two HttpClients are static and shared by every
 * instance, while cache flags live per instance, so initialization should run first on the same
 * instance.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using NLog;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.Models.QuestionnaireUpload;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// 问卷调查服务封装：负责初始化、上传以及结果判定
    /// </summary>
    public sealed class QuestionnaireSurveyClient
    {
        /// <summary>
        /// Shared by all instances; initialization requests time out after 30 seconds and uploads
        /// after 60.
        /// </summary>
        private static readonly HttpClient initializationHttpClient;
        private static readonly HttpClient uploadHttpClient;

        /// <summary>
        /// Sent as the customer description field, as an empty string when null or empty.
        /// </summary>
        private string cachedCustomDescription;
        private RepairType cachedRepairType;
        /// <summary>
        /// Set only after a successful initialization with a non-empty survey id; together with the
        /// cached data it makes repeat EnsureInitializedAsync calls skip the request.
        /// </summary>
        private bool hasInitializationSuccess;
        private bool hasUploadSuccess;
        /// <summary>
        /// Assigned as soon as the server reports success, before the survey id check, so it can
        /// hold data even when the flag above stays false.
        /// </summary>
        private QuestionnaireInitializationData cachedInitializationData;

        /// <summary>
        /// 服务基础地址，供其他调用方复用
        /// </summary>
        public static string ServiceBaseAddress => QuestionnaireUploadConfig.ServiceBaseAddress;

        static QuestionnaireSurveyClient()
        {
            const double requestTimeoutSeconds = 30;
            const double uploadRequestTimeoutSeconds = 60;

            initializationHttpClient = new HttpClient
            {
                Timeout = TimeSpan.FromSeconds(requestTimeoutSeconds)
            };

            uploadHttpClient = new HttpClient
            {
                Timeout = TimeSpan.FromSeconds(uploadRequestTimeoutSeconds)
            };
        }

        /// <summary>
        /// 确保问卷已初始化并返回初始化数据
        /// </summary>
        public async Task<bool> EnsureInitializedAsync(QuestionnaireResourceTask resourceTask, CancellationToken cancellationToken)
        {
            // A null or invalid task returns false without any request.
            if (resourceTask == null || !resourceTask.IsValid)
            {
                return false;
            }

            // Cached path: server values replace task values only where the server value is
            // non-null, and the end timestamp is refreshed on every call.
            if (hasInitializationSuccess && cachedInitializationData != null)
            {
                resourceTask.ResourceId = cachedInitializationData.SurveyIdentifier ?? resourceTask.ResourceId;
                resourceTask.BatchId = cachedInitializationData.BatchIdentifier ?? resourceTask.BatchId;
                resourceTask.Language = cachedInitializationData.Language ?? resourceTask.Language;
                // Milliseconds since the Unix epoch, with the fraction cut off by the cast; 1.5
                // seconds after the epoch gives 1500.
                resourceTask.EndedTimeMs = (long)(DateTimeOffset.UtcNow - new DateTimeOffset(1970, 1, 1, 0, 0, 0, TimeSpan.Zero)).TotalMilliseconds;
                return true;
            }

            var language = resourceTask.Language;
            var normalizedVersion = QuestionnaireUploadConfig.CurrentApplicationVersion;

            // Written onto the task so UploadAsync later sends the same version.
            resourceTask.ApplicationVersion = normalizedVersion;

            // No try/catch here, so network errors, timeouts and JSON errors from the request
            // propagate to the caller.
            var initializationData = await RequestInitializationAsync(
                resourceTask.BatchId,
                resourceTask.RepairType,
                language,
                normalizedVersion,
                cancellationToken).ConfigureAwait(false);

            // A null result from an HTTP failure, or Success not true, both end in the false
            // branch.
            if (initializationData?.Success == true)
            {
                cachedInitializationData = initializationData;
                resourceTask.ResourceId = initializationData.SurveyIdentifier ?? resourceTask.ResourceId;
                resourceTask.BatchId = initializationData.BatchIdentifier ?? resourceTask.BatchId;
                resourceTask.Language = initializationData.Language ?? resourceTask.Language;
                resourceTask.EndedTimeMs = (long)(DateTimeOffset.UtcNow - new DateTimeOffset(1970, 1, 1, 0, 0, 0, TimeSpan.Zero)).TotalMilliseconds;

                // Can be empty when neither the server nor the task supplied a survey id; the data
                // stays cached but the flag is not set, so the next call requests again.
                if (string.IsNullOrEmpty(resourceTask.ResourceId))
                {
                    LogManager.GetCurrentClassLogger().Warn("问卷初始化成功但返回的调查ID为空");
                    return false;
                }

                hasInitializationSuccess = true;
                return true;
            }

            // Failure clears the flag but leaves any earlier cached data in place.
            hasInitializationSuccess = false;
            return false;
        }

        /// <summary>
        /// 确保问卷已提交，位于上传之前
        /// </summary>
        public async Task<bool> EnsureAnswersSubmittedAsync(QuestionnaireResourceTask resourceTask, CancellationToken cancellationToken)
        {
            if (resourceTask == null || !resourceTask.IsValid)
            {
                return false;
            }

            // Submitting answers is the same upload; no separate answer request is made.
            var submissionSucceeded = await UploadAsync(resourceTask, cancellationToken).ConfigureAwait(false);
            return submissionSucceeded;
        }

        /// <summary>
        /// 请求问卷初始化信息
        /// </summary>
        private async Task<QuestionnaireInitializationData> RequestInitializationAsync(
            string batchIdentifier,
            RepairType repairType,
            string language,
            string applicationVersion,
            CancellationToken cancellationToken)
        {
            // Serialized with these property names as written; a null batch id becomes an empty
            // string and a null language becomes "en_us".
            var payload = new
            {
                repairType = GetRepairTypeString(repairType),
                batchIdentifier = batchIdentifier ?? string.Empty,
                language = language ?? "en_us",
                userVersionNumber = applicationVersion ?? QuestionnaireUploadConfig.CurrentApplicationVersion
            };

            var serializedPayload = JsonConvert.SerializeObject(payload);
            // Trailing slashes are trimmed from the base address before the endpoint is appended
            // unchanged.
            var endpoint = QuestionnaireSurveyClient.ServiceBaseAddress.TrimEnd('/') + QuestionnaireUploadConfig.InitializationEndpoint;

            using (var requestMessage = new HttpRequestMessage(HttpMethod.Post, endpoint))
            {
                requestMessage.Content = new StringContent(serializedPayload, Encoding.UTF8, "application/json");

                var response = await initializationHttpClient.SendAsync(requestMessage, cancellationToken).ConfigureAwait(false);
                // A non-success status is logged and yields null, which the caller treats as
                // failure.
                if (!response.IsSuccessStatusCode)
                {
                    LogManager.GetCurrentClassLogger().Warn($"问卷初始化失败: {response.StatusCode}");
                    return null;
                }

                var responseContent = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                // The body is not checked for emptiness; whatever the deserializer returns, null
                // included, goes to the caller.
                return JsonConvert.DeserializeObject<QuestionnaireInitializationData>(responseContent);
            }
        }

        /// <summary>
        /// 执行问卷上传
        /// </summary>
        public async Task<bool> UploadAsync(QuestionnaireResourceTask resourceTask, CancellationToken cancellationToken)
        {
            if (resourceTask == null || !resourceTask.IsValid)
            {
                return false;
            }

            // The task's own id wins; the cached id is used only when the task id is null, so an
            // empty or blank task id is not replaced and fails the check below.
            var identifierSource = resourceTask.ResourceId ?? cachedInitializationData?.SurveyIdentifier;
            if (string.IsNullOrWhiteSpace(identifierSource))
            {
                LogManager.GetCurrentClassLogger().Warn("问卷尚未初始化，缺少调查ID");
                return false;
            }

            // Covers form building, opening the file and the request, so a missing file, timeout
            // or cancellation is logged and reported as false instead of thrown.
            try
            {
                using (var form = new MultipartFormDataContent())
                {
                    form.Add(new StringContent(identifierSource), QuestionnaireUploadConfig.FormDataFieldNames.SurveyIdentifier);
                    form.Add(new StringContent(resourceTask.Language ?? "en_us"), QuestionnaireUploadConfig.FormDataFieldNames.SelectedLanguage);

                    // An empty version on the task falls back to the configured current version.
                    var userVersion = string.IsNullOrEmpty(resourceTask.ApplicationVersion)
                        ? QuestionnaireUploadConfig.CurrentApplicationVersion
                        : resourceTask.ApplicationVersion;
                    form.Add(new StringContent(userVersion), QuestionnaireUploadConfig.FormDataFieldNames.UserVersionNumber);

                    form.Add(new StringContent(
                        string.IsNullOrEmpty(cachedCustomDescription)
                            ? string.Empty
                            : cachedCustomDescription),
                        QuestionnaireUploadConfig.FormDataFieldNames.CustomerDescription);

                    // Sent as the enum's integer value, unlike initialization, which sends the
                    // name string from GetRepairTypeString.
                    form.Add(new StringContent(((int)resourceTask.RepairType).ToString()), QuestionnaireUploadConfig.FormDataFieldNames.RepairType);

                    form.Add(new StringContent(resourceTask.BatchId ?? string.Empty), QuestionnaireUploadConfig.FormDataFieldNames.BatchIdentifier);

                    // Refreshed just before sending, so the task records the upload time.
                    resourceTask.EndedTimeMs = (long)(DateTimeOffset.UtcNow - new DateTimeOffset(1970, 1, 1, 0, 0, 0, TimeSpan.Zero)).TotalMilliseconds;

                    // FileShare.Read lets other readers open the file while it uploads; the stream
                    // stays open until the response has been read.
                    using (var fileStream = new FileStream(resourceTask.UploadPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        var fileContent = new StreamContent(fileStream);
                        fileContent.Headers.ContentType = new MediaTypeHeaderValue("application/zip");
                        // Uploaded with the zip content type and the path's file name, whatever
                        // the file actually contains.
                        form.Add(fileContent, QuestionnaireUploadConfig.FormDataFieldNames.DebugPackage, Path.GetFileName(resourceTask.UploadPath));

                        var responseMessage = await uploadHttpClient.PostAsync(QuestionnaireUploadConfig.UploadEndpointAbsoluteUrl, form, cancellationToken)
                            .ConfigureAwait(false);

                        if (!responseMessage.IsSuccessStatusCode)
                        {
                            LogManager.GetCurrentClassLogger().Warn($"HTTP异常：{responseMessage.StatusCode}");
                            hasUploadSuccess = false;
                            return false;
                        }

                        var responseContent = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);
                        // Success needs a 2xx status and a non-blank body; the body itself is not
                        // parsed.
                        if (string.IsNullOrWhiteSpace(responseContent))
                        {
                            LogManager.GetCurrentClassLogger().Warn("服务器返回空响应");
                            hasUploadSuccess = false;
                            return false;
                        }

                        hasUploadSuccess = true;
                        return true;
                    }
                }
            }
            catch (Exception exception)
            {
                LogManager.GetCurrentClassLogger().Error(exception, "问卷上传发生异常");
            }

            hasUploadSuccess = false;
            return false;
        }

        private bool IsValidResource(QuestionnaireResourceTask resourceTask, long now)
        {
            return resourceTask != null && resourceTask.IsValid;
        }

        /// <summary>
        /// Maps the enum to the name the initialization endpoint expects; any value not listed
        /// falls back to "video", the same as VideoRepair.
        /// </summary>
        private static string GetRepairTypeString(RepairType repairType)
        {
            switch (repairType)
            {
                case RepairType.DocRepair:
                    return "document";
                case RepairType.PhotoRepair:
                    return "photo";
                case RepairType.VideoRepair:
                    return "video";
                case RepairType.AudioRepair:
                    return "audio";
                default:
                    return "video";
            }
        }
    }
}
