/*
 * Wraps the application's HTTP calls to a remote AI task service and to file upload URLs, behind
 * one lazily created shared instance. For photo repair, image work and colorization there are
 * near-identical sets of create, confirm and completed methods. The create and confirm methods
 * post JSON through RequestAiResponseAsync, and the completed methods poll every five seconds
 * until the answer carries a non-empty result URL. PDF work checks the file, creates a task that
 * points at an uploaded object, and polls PollTaskStatusAsync for fileResultExtUrl. The IsAllow
 * and IsCollect flags decide when CheckPermission, CollectInput and GetCollect start the
 * DataCollectionManager collection routines. Failures are written to the WriteAliLog log, while
 * create and confirm turn a non-"OK" answer into HttpRequestException.
 */
using System.Diagnostics;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.IO;
using System.Net;
using Windows4FendaToFileRepair.Models;
using Newtonsoft.Json;
using System.Threading;

namespace Windows4FendaToFileRepair.Helper
{
    public class AiCollectFileHelper
    {
        private static readonly object _lock = new object();
        /// <summary>
        /// Created on first access to Instance and then shared by every caller; the private
        /// constructor leaves all fields at their initializers.
        /// </summary>
        private static AiCollectFileHelper _instance;
        private static readonly AutoResetEvent sendEvent = new AutoResetEvent(false);
        private string basePath = "SyromexRepairit";
        static readonly SafeDictionary<string, string> contentTypes = new SafeDictionary<string, string>();
        private bool _isAllow = false;
        private bool _isCollect = false;

        /// <summary>
        /// Reads the number of the last version known to VersionHelper; the null-conditional makes
        /// it null when GetLastVersion returns null.
        /// </summary>
        private string version
        {
            get => VersionHelper.Instance.GetLastVersion()?.VersionNumber;
        }

        public static AiCollectFileHelper Instance
        {
            get
            {
                // Double-checked creation: the outer test skips the lock once the instance exists,
                // and the inner test under _lock stops two threads that both passed the outer test
                // from each building an instance.
                if (_instance == null)
                {
                    lock (_lock)
                    {
                        if (_instance == null)
                        {
                            _instance = new AiCollectFileHelper();
                        }
                    }
                }
                return _instance;
            }
        }
    
        
        private AiCollectFileHelper()
        {
            
        }
        
        /// <summary>
        /// Set from the permission answer in CheckPermission; while it is false, CheckPermission
        /// runs the DataCollectionManager collections itself.
        /// </summary>
        public bool IsAllow
        {
            get => _isAllow;
            set => _isAllow = value;
        }

        /// <summary>
        /// Guards CollectInput so that GetCollect is started only once; nothing in this class sets
        /// it back to false, but the public setter allows a caller to do so.
        /// </summary>
        public bool IsCollect
        {
            get => _isCollect;
            set => _isCollect = value;
        }
        
        #region  如果无权限查询则走旧的数据上传
        
        /// <summary>
        /// Asks the service whether the app named by ConstStatus.AppName, formatted into
        /// API.CHECK_PERMISSION, is enabled, and stores the answer in IsAllow. Nothing here catches
        /// errors, so a failed request or an unreadable body reaches the caller.
        /// </summary>
        public async Task CheckPermission()
        {
            var client = new HttpRequestHelper(API.HOST_AI, API.HOST_AI, Constants.YOU_HTTP_HOST);
            var url = String.Format(API.CHECK_PERMISSION, ConstStatus.AppName);
            var response = await client.WebRequestGet(url);
            var res = JsonConvert.DeserializeObject<ApiResponse>(response.GetResponseText());
            // IsAllow changes only when the code is "OK" and data yields a value; any other answer
            // keeps the previous value, which starts as false.
            if (res.code == "OK")
            {
                // The cast and the null-conditional give a bool?, so a null data object produces
                // null here instead of an exception.
                var data = ((Newtonsoft.Json.Linq.JObject)res.data)?.Value<bool>("enabled");
                if (data is not null)
                {
                    IsAllow = (bool)data;
                }
            }
            
            // Without permission, the three collection routines run immediately, each on a newly
            // constructed DataCollectionManager rather than the DataCollectionManager.Instance
            // that GetCollect uses.
            if (!IsAllow)
            {
                new DataCollectionManager().TryCollectModels();
                new DataCollectionManager().TryCollectColorModels();
                new DataCollectionManager().TryCollectPdfModels();
                
            }
        }
        
        #endregion

        #region OSS数据上传

        /// <summary>
        /// Returns true when the file is at most 2147483648 bytes (2^31, the "2G" in AuthorCode's
        /// log message); a file of exactly 2147483648 bytes passes and one byte more is rejected.
        /// </summary>
        private bool ValidUrl(string filePath)
        {
            var fileInfo = new FileInfo(filePath);
            return fileInfo.Length <= 2147483648;
        }
        
        /// <summary>
        /// Pre-flight check for a PDF upload: returns an ApiResponse with code "succeed", or logs
        /// and returns code A00014 for a missing file or A00015 for a file over the size limit.
        /// </summary>
        private ApiResponse AuthorCode(string filePath)
        {
            var apiCheck = new ApiResponse();
            // The existence test must come before ValidUrl, because FileInfo.Length throws for a
            // file that does not exist.
            if (!File.Exists(filePath))
            {
                WriteAliLog.Instance.DataToFileInfo("3DCloud:" + filePath + "open file failed",
                    "AssessPicture", 25);
                apiCheck.code = "A00014";
                apiCheck.message = "FileNotFindError";
            }
            else if (!ValidUrl(filePath))
            {
                WriteAliLog.Instance.DataToFileInfo("3DCloud:" + filePath + "size greater than 2G",
                    "AssessPicture", 25);
                apiCheck.code = "A00015";
                apiCheck.message = "FileTooLargeError";
            }
            else
            {
                // "succeed" is the only code that lets UploadPdfUrlAsync go on to create a task.
                apiCheck.code = "succeed";
            }

            return apiCheck;
        }
        
        /// <summary>
        /// PUTs the file to url with the given content type and reports whether the server answered
        /// with a 2xx status. Every exception, including cancellation through cancellationToken, is
        /// logged and becomes false, so callers only ever receive a bool.
        /// </summary>
        public async Task<bool> UploadFileToOssAsync(string url, string file,  CancellationToken cancellationToken, string contentType = "application/octet-stream")
        {
            try
            {
                // Each call creates its own HttpClient and disposes it when the method returns.
                using var httpClient = new HttpClient();
                using var request = new HttpRequestMessage(HttpMethod.Put, url);
                // The whole file is read into memory before the request is sent.
                using var content = new ByteArrayContent(File.ReadAllBytes(file));
                content.Headers.ContentType = new MediaTypeHeaderValue(contentType);
                request.Content = content;

                var response = await httpClient.SendAsync(request, cancellationToken);
                var upResult = response.IsSuccessStatusCode;
                if(!upResult)
                {
                    WriteAliLog.Instance.DataToFileInfo("upload update data error","AssessPicture",25);
                }
                return upResult;
            }
            catch (Exception ex)
            {
                // Exceptions are logged under a different category from the failed-status message
                // above, then the method falls through to return false.
                WriteAliLog.Instance.DataToFileInfo(ex.ToString(),"PostAssessment",25);
            }
            return false;
        }
        #endregion

        #region Photo Repair AI 开始

        /// <summary>
        /// create-task
        /// </summary>
        /// <param name="request"></param>
        /// <param name="pollingInterval"></param>
        /// <param name="maxRetries"></param>
        /// <returns></returns>
        public async Task<CreateTaskResponse> CreateTaskAsync(
            CreateTaskRequest request,
            CancellationToken cancellationToken,
            TimeSpan? pollingInterval = null , 
            int maxRetries = 3)
        {
            // Posts the serialized request to API.AI_CREATE_TASK. RequestAiResponseAsync returns a
            // non-OK HTTP status as a result whose code is the status name, and after exhausted
            // errors it returns code "A00000". The check below therefore turns transport failures
            // and service refusals alike into HttpRequestException.
            var response = await RequestAiResponseAsync<CreateTaskResponse>(API.AI_CREATE_TASK, request.ToJsonString(), cancellationToken, pollingInterval, maxRetries);
            if (response.code != "OK")
                throw new HttpRequestException($"AI (create task) Failed to create task: {response.code} - {response.message} - {response.message_cn}");
            return response;
        }
        
        /// <summary>
        /// confirm
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns></returns>
        public async Task<ConfirmResponse> ConfirmAsync(
            string taskId,  
            CancellationToken cancellationToken,
            string originalFileKey,
            TimeSpan? pollingInterval = null , 
            int maxRetries = 3)
        {
            var request = new ConfirmRequest(taskId);
            // Confirm adds the headers from CommonHelper.GetDiGHeaders, which the create call does
            // not send.
            var response = await RequestAiResponseAsync<ConfirmResponse>(API.AI_CONFIRM, request.ToJsonString(), cancellationToken, pollingInterval, maxRetries, Helper.CommonHelper.GetDiGHeaders());

            // A response fails here when its code is not "OK", and also when the code is "OK" but
            // data is null.
            if (response.code != "OK" || response.data == null)
                throw new HttpRequestException($"AI (confirm) Failed to confirm: {response.code} - {response.message} - {response.message_cn}");

            return response;
        }
        
         
        /// <summary>
        /// completed
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="pollingInterval"></param>
        /// <param name="maxRetries"></param>
        /// <returns></returns>
        /// <exception cref="HttpRequestException"></exception> 
        public async Task<CompletedResponse> CompletedAsync(long taskId,
            CancellationToken cancellationToken,
            TimeSpan? pollingInterval = null , 
            int maxRetries = 24)
        {
            // Polls API.AI_VIDEO_COMPLETED for taskId until data carries a non-empty "result".
            // With the defaults, 24 attempts spaced 5 seconds apart give roughly two minutes of
            // waiting, plus request time, before giving up.
            pollingInterval ??= TimeSpan.FromSeconds(5);
            // Each pass uses up one of maxRetries, whether it was a waiting answer, an empty
            // result or an error. A task still pending after the last pass falls through to the
            // Max retries exception at the end.
            for (int attempt = 0; attempt < maxRetries; attempt++)
            {
                try
                {
                    var requestHeaders = CommonHelper.GetDiGHeaders();

                    var client = new HttpRequestHelper(API.HOST_AI_NO_OVERSEA, API.HOST_AI, Constants.YOU_HTTP_HOST);
                    var response = await client.WebRequestGet(String.Format(API.AI_VIDEO_COMPLETED, taskId), null, requestHeaders);

                    // HttpStatus.Waiting counts as not finished rather than as an error. A
                    // cancelled token makes Task.Delay throw a cancellation exception, and the
                    // catch filter lets that exception through to the caller.
                    if (response.GetStatusCode() == HttpStatus.Waiting)
                    {
                        await Task.Delay(pollingInterval.Value, cancellationToken);
                        continue;
                    }
                    // This throw, and the one for a non-"OK" code, land in the catch below. They
                    // are retried after a delay like any other error and escape only on the last
                    // attempt.
                    if (response.GetStatusCode() != HttpStatus.OK)
                        throw new HttpRequestException($"AI (completed) Failed to complete task: {response.GetStatusCode()}");
                    var res =  JsonConvert.DeserializeObject<ApiResponse>(response.GetResponseText());
                    if (res.code != "OK")
                    {
                        throw new HttpRequestException($"AI (completed) Failed to complete task: {res.code}");
                    }
                    
                    // An empty or missing "result" means no output exists yet, so the loop waits
                    // and polls again instead of failing.
                    var downloadUrl = ((Newtonsoft.Json.Linq.JObject)res.data)?.Value<string>("result");
                    if (string.IsNullOrEmpty(downloadUrl))
                    {
                        await Task.Delay(pollingInterval.Value, cancellationToken);
                        continue;
                    }

                    // Only status and downloadUrl come from the server; message, price and plans
                    // are filled with fixed empty values.
                    var dataStatus = ((Newtonsoft.Json.Linq.JObject)res.data)?.Value<int>("status");
                    return new CompletedResponse
                    {
                        status = dataStatus ?? 0,
                        message = String.Empty,
                        downloadUrl = downloadUrl,
                        price = 0,
                        plans = new List<CompletedResponsePlan>(),
                    };
                }
                catch (Exception ex) when (!( ex is TaskCanceledException || ex is OperationCanceledException))
                {
                    // On the final attempt the error is thrown again with the full text of the
                    // original exception. For example, with maxRetries 24, failures at attempts 0
                    // to 22 each wait 5 seconds and retry, and a failure at attempt 23 throws.
                    if (attempt == maxRetries - 1)
                    {
                        
                        throw new HttpRequestException($"AI (completed) Failed to complete task{ex.ToString()}");
                    }
                    await Task.Delay(pollingInterval.Value, cancellationToken);
                }
            }

            throw new HttpRequestException("AI (completed) Max retries reached");
        }

        #endregion

        #region pdf 功能

        /// <summary>
        /// PDF1 上传文件到oss
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task<ApiResponse> UploadPdfUrlAsync(string path , CancellationToken cancellationToken)
        {
            
            // Prepares a PDF for the AI service: it validates the file, takes size and object key
            // from PdfFileConversionManager, and creates a task that points at that object. A
            // failed file check comes back as the AuthorCode response, while a failed task
            // creation throws from AiCreateTaskAsync.
            WriteAliLog.Instance.DataToFileInfo("---------------------upload_url正在执行", "Pdf1", 25);
            var authorInfo = AuthorCode(path);
            if (authorInfo.code != "succeed")
            {
                WriteAliLog.Instance.DataToFileInfo("---------------------文件检查出错", "Pdf1",25);
                return authorInfo;
            }

            // The dictionary from GetPostUrlResult supplies the "size" and "objkey" entries used
            // below; Convert.ToInt64 turns "size" into the byte count sent as FileSize.
            var upUrlResDictQual = PdfFileConversionManager.Instance.GetPostUrlResult(path, out var resultPath);
            var fileSize = Convert.ToInt64(upUrlResDictQual["size"]);


            // ossPath is a fixed prefix followed by the object key, API.OSS_REGION gives the
            // region, and algCode is a fixed literal for this task type.
            var response =  await AiCreateTaskAsync(new AiCreateTaskRequest
            {
                FileName = Path.GetFileName(path),
                FileSize = fileSize,
                algCode = "AOP109103" ,
                ossPath = "YOUR_OSS_APP_ID/file-repair-manage/upload/" + upUrlResDictQual["objkey"],
                ossRegion = API.OSS_REGION,
            } ,cancellationToken );

            // Only code, message, fileUniqueId and taskId are copied into the returned
            // ApiResponse, whose data is typed as CreateTaskResponseData.
            return new ApiResponse
            {
                code = response.code,
                message = response.message,
                data = new CreateTaskResponseData()
                {
                    fileUniqueId = response.data.fileUniqueId,
                    taskId = response.data.taskId
                }
            };
        }

        /// <summary>
        /// Submits a compression task for an existing taskId, with both the JPEG and the PNG
        /// settings applied from the arguments. The response is returned as received, with no code
        /// check as in the create methods, so callers must inspect code before using it.
        /// </summary>
        public async Task<CreateTaskResponse> CompressPdfAsync(
            string taskId,
            int jpegQuality,
            int pngQualityMin,
            int pngQualityMax,
            int pngMaxColors,
            CancellationToken cancellationToken,
            TimeSpan? pollingInterval = null,
            int maxRetries = 3)
        {
            var request = new CreateTaskRequest()
            {
                algCode = API.PDF_COMPRESS_ALG_CODE,
                taskId = taskId,
                algCodeParam = new()
                {
                    // 是否支持压缩带字体的 PDF，0：不支持，1：支持
                    support_fonts = 1 ,
                    jpg_setting = new()
                    {
                        apply = 1 ,
                        quality = jpegQuality ,
                    } ,
                    png_setting = new()
                    {
                        apply = 1 ,
                        quality_min = pngQualityMin ,
                        quality_max = pngQualityMax ,
                        max_colors = pngMaxColors ,
                    }
                },
            };
            // Posts to API.CREATE_TASK, which is a different constant from the API.AI_CREATE_TASK
            // used by the other create methods.
            return await RequestAiResponseAsync<CreateTaskResponse>(API.CREATE_TASK, request.ToJsonString(), cancellationToken, pollingInterval, maxRetries);
        }

        /// <summary>
        /// Creates a PDF enhancement task from an uploaded file key, name and size, with fixed
        /// sharpness_level 0.0 and method 1. Like CompressPdfAsync, it returns the response without
        /// checking code.
        /// </summary>
        public async Task<CreateTaskResponse> EnhancePdfAsync(
            string fileKey,
            string fileName,
            long fileSize,
            CancellationToken cancellationToken,
            TimeSpan? pollingInterval = null,
            int maxRetries = 3)
        {
            var request = new CreateTaskRequest()
            {
                algCode = API.PDF_ENHANCE_ALG_CODE,
                fileKey = fileKey,
                FileName = fileName,
                FileSize = fileSize,
                algCodeParam = new ()
                {
                    sharpness_level = 0.0 ,
                    method = 1 ,
                },
            };
            return await RequestAiResponseAsync<CreateTaskResponse>(API.CREATE_TASK, request.ToJsonString(), cancellationToken, pollingInterval, maxRetries);
        }

        /// <summary>
        /// 通过 PDF 的异步 task_id 轮询 task 结果
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="cancellationToken"></param>
        /// <param name="pollingInterval"></param>
        /// <param name="maxRetries"></param>
        /// <returns></returns>
        /// <exception cref="HttpRequestException"></exception>
        public async Task<PdfCompletedResponse> PollTaskStatusAsync(
            string taskId,
            CancellationToken cancellationToken,
            TimeSpan? pollingInterval = null,
            int maxRetries = 30)
        {
            // Polls API.TASK_STATUS until fileResultExtUrl is non-empty; with the defaults that is
            // up to 30 attempts 5 seconds apart, about two and a half minutes. There is no
            // try/catch, so a request error or a non-OK status ends polling at once instead of
            // being retried.
            pollingInterval ??= TimeSpan.FromSeconds(5);
            for (int attempt = 0; attempt < maxRetries; attempt++)
            {
                // The request carries no extra headers, unlike the completed polls, which pass
                // GetDiGHeaders.
                var client = new HttpRequestHelper(API.HOST_AI_NO_OVERSEA, API.HOST_AI, Constants.YOU_HTTP_HOST);
                var response = await client.WebRequestGet(String.Format(API.TASK_STATUS, taskId));

                if (response.GetStatusCode() == HttpStatus.Waiting)
                {
                    await Task.Delay(pollingInterval.Value, cancellationToken);
                    continue;
                }
                if (response.GetStatusCode() != HttpStatus.OK)
                    throw new HttpRequestException($"(poll task status) Failed to complete task: {response.GetStatusCode()}");
                // The body is read straight into PdfCompletedResponse rather than through the
                // ApiResponse wrapper, and JSON members with no matching property are ignored.
                var res = JsonConvert.DeserializeObject<PdfCompletedResponse>(response.GetResponseText(), new JsonSerializerSettings()
                {
                    MissingMemberHandling = MissingMemberHandling.Ignore ,
                 });
                if (string.IsNullOrEmpty(res.fileResultExtUrl))
                {
                    await Task.Delay(pollingInterval.Value, cancellationToken);
                    continue;
                }
                
                return res;
            }

            // Reached when every attempt answered Waiting or returned an empty fileResultExtUrl.
            throw new HttpRequestException("AI (completed) Max retries reached");
        }
        /// <summary>
        /// pdf 取消任务
        /// </summary>
        /// <param name="taskId"></param>
        public async void PdfEnhanceTaskCancelAsync(string taskId)
        {
            // Sends a cancel request for a PDF task without waiting for the result. Because the
            // method is async void, callers cannot await it or see its failures; a non-OK status
            // is logged with the response text, and exceptions are logged as well.
            try
            {
                var request = new PdfEnhanceTaskCancelRequest()
                {
                    taskId = taskId,
                };
                var client = new HttpRequestHelper(API.HOST_AI_NO_OVERSEA, API.HOST_AI_NO_OVERSEA, Constants.YOU_HTTP_HOST);
                var requestHeaders = CommonHelper.GetDiGHeaders();
                var response = await client.JsonPost(API.PDF_ENHANCE_TASK_CANCEL, requestHeaders, request.ToJsonString());
                if (response.GetStatusCode() is not HttpStatus.OK)
                {
                    WriteAliLog.Instance.DataToFileInfo(
                        "PdfEnhanceTaskCancelAsync," + response.GetResponseText(), "PdfRepair", 25);
                }
            }
            catch (Exception e)
            {
                WriteAliLog.Instance.DataToFileInfo(
                    "PdfEnhanceTaskCancelAsync," + e, "PdfRepair", 25);
            }
        }

        #endregion
        
        /// <summary>
        /// 上传 PDF ，每次文件名不一样
        /// </summary>
        /// <param name="fileNameBatchId"></param>
        /// <returns></returns>
        public async Task OperationImagesAsync(string fileNameBatchId)
        {
            // Uploads the PDF at PdfFileConversionManager.Instance.pdfModel.FilePath and records
            // the upload in the task's result file. The steps run in order: a form post with neId
            // "2", fetching upload details, writing the result JSON, then a PUT of the file to the
            // "host" URL. Any exception, including a response body that is not a JSON boolean,
            // stops the sequence and is only logged.
            try
            {
                WriteAliLog.Instance.DataToFileInfo("PdfReport正在执行PUT", "PdfReport", 25);

                var parms = new Dictionary<string, string>();
                parms.Add("neId", "2");


                var requestHeaders = CommonHelper.GetDiGHeaders(); 

                var client = new HttpRequestHelper(API.HOST_AI, API.HOST_AI, Constants.YOU_HTTP_HOST);
                var tokenInfo = AiFileTokenManager.TokenInfo;
                var response = await client.WebRequestForm("/upobj/upPdf2Url", parms,  new Dictionary<string, Stream>(), new Dictionary<string, string>(), requestHeaders);

                var dataBool = JsonConvert.DeserializeObject<bool>(response.GetResponseText());

                var upUrlResDictQual = PdfFileConversionManager.Instance.GetPostUrlResult(PdfFileConversionManager.Instance.pdfModel.FilePath, out _);

                var fileSize = Convert.ToInt64(upUrlResDictQual["size"]);
                var writeResultDict = PdfFileConversionManager.Instance.GetWriteResult();
                // The result file is written with "uploading" before the PUT starts, so the file
                // shows that status while the upload runs.
                writeResultDict["originFileUploadStatus"] = "uploading";
                WriteAliLog.Instance.DataToFileInfo(
                    $"PdfReport start writing resultFile.json, block#aiTransaction, alg:{writeResultDict["aiAlg"]}, conversionType:{writeResultDict["conversionType"]}, filename:{writeResultDict["filename"]}, interactionID:{writeResultDict["interactionID"]}, coefficient:{writeResultDict["coefficient"]}, command:{writeResultDict["command"]}",
                    "PdfReport", 25);
                var fileJson = writeResultDict.ToJsonString();
                File.WriteAllText(PdfFileConversionManager.Instance.GetTaskWritePath(), fileJson);
                WriteAliLog.Instance.DataToFileInfo("PdfReport end writing resultFile.json", "PdfReport", 25);


                //source pdf
                var upResult = await UploadFileToOssAsync(upUrlResDictQual["host"], PdfFileConversionManager.Instance.pdfModel.FilePath, CancellationToken.None);
                // The upload above uses CancellationToken.None, so it cannot be cancelled; a false
                // result is logged and ends the method.
                if (!upResult)
                {
                    WriteAliLog.Instance.DataToFileInfo("PdfReport 上传oss失败" , "PdfReport", 25);
                    return;
                }
            }
            catch (Exception ex)
            {
                WriteAliLog.Instance.DataToFileInfo(ex.ToString(), "PdfToWord", 25);
            }
        }
        #region 智能图片主题
        
        /// <summary>
        /// Fetches image themes for language in a single request. A Waiting status, any other
        /// non-OK status, a non-"OK" code or an exception each produce a newly constructed
        /// AiThemesResponse instead of a throw; only cancellation reaches the caller.
        /// </summary>
        public async Task<AiThemesResponse> AiThemesAsync(string language,
            CancellationToken cancellationToken,
            TimeSpan? pollingInterval = null , 
            int maxRetries = 10)
        {
            try
            {
                var client = new HttpRequestHelper(API.HOST_AI, API.HOST_AI, Constants.YOU_HTTP_HOST);
                var response = await client.WebRequestGet(API.HOST_AI + API.SMART_IMAGE_TOPIC_URL + $"?language={language}");

                if (response.GetStatusCode() == HttpStatus.Waiting)
                {
                    // A Waiting answer is not retried; the method waits 2 seconds and then returns
                    // the empty response.
                    await Task.Delay(TimeSpan.FromSeconds(2) , cancellationToken);
                    return new AiThemesResponse() ;
                }
                if (response.GetStatusCode() != HttpStatus.OK)
                {
                    return new AiThemesResponse();
                }
                    
                var res =  JsonConvert.DeserializeObject<ApiResponse>(response.GetResponseText());
                if (res.code != "OK")
                {
                    return new AiThemesResponse();
                }

                // res.data is converted back to JSON text and parsed as a list of AiTheme.
                var data = JsonConvert.DeserializeObject<List<AiTheme>>(res.data.ToString());
                return new AiThemesResponse
                {
                    code =  res.code ,
                    message = res.message ,
                    data = data ,
                };
            }
            catch (Exception ex) when (!( ex is TaskCanceledException || ex is OperationCanceledException))
            {
                WriteAliLog.Instance.DataToFileInfo( "ai theme exception:"+ex.Message, "AiColorization", 25);
                return new AiThemesResponse();
            }
        }
        #endregion

        #region 智能图片模倍增
        
        // 任务提交
        public async Task<CreateTaskResponse> AiCreateTaskAsync(AiCreateTaskRequest request ,
            CancellationToken cancellationToken,
            TimeSpan? pollingInterval = null , 
            int maxRetries = 3)
        {
            // Same flow as CreateTaskAsync but takes an AiCreateTaskRequest; UploadPdfUrlAsync
            // depends on this throw for a non-"OK" code.
            var response = await RequestAiResponseAsync<CreateTaskResponse>(API.AI_CREATE_TASK, request.ToJsonString(), cancellationToken, pollingInterval, maxRetries);
            if (response.code != "OK")
                throw new HttpRequestException($"AI (create task) Failed to create task: {response.code} - {response.message} - {response.message_cn}");
            return response;
        }

        public async Task<ConfirmResponse> AiConfirmAsync(string taskId,
            CancellationToken cancellationToken,
            string originalFileKey,
            TimeSpan? pollingInterval = null,
            int maxRetries = 3)
        {
            var request = new ConfirmRequest(taskId);
            // Matches ConfirmAsync: sends the DiG headers and fails unless code is "OK" and data
            // is present.
            var response = await RequestAiResponseAsync<ConfirmResponse>(API.AI_CONFIRM, request.ToJsonString(), cancellationToken, pollingInterval, maxRetries, Helper.CommonHelper.GetDiGHeaders());

            if (response.code != "OK" || response.data == null)
                throw new HttpRequestException($"AI (confirm) Failed to confirm: {response.code} - {response.message} - {response.message_cn}");

            return response;
        }
        
        public async Task<CompletedResponse> AiCompletedAsync(long taskId,
            CancellationToken cancellationToken,
            TimeSpan? pollingInterval = null , 
            int maxRetries = 24)
        {
            // Same polling loop as CompletedAsync, except that HttpRequestHelper gets API.HOST_AI
            // as its first host where CompletedAsync passes API.HOST_AI_NO_OVERSEA.
            pollingInterval ??= TimeSpan.FromSeconds(5);
            for (int attempt = 0; attempt < maxRetries; attempt++)
            {
                try
                {
                    var requestHeaders = CommonHelper.GetDiGHeaders();

                    var client = new HttpRequestHelper(API.HOST_AI, API.HOST_AI, Constants.YOU_HTTP_HOST);
                    var response = await client.WebRequestGet(String.Format(API.AI_VIDEO_COMPLETED, taskId), null, requestHeaders);

                    if (response.GetStatusCode() == HttpStatus.Waiting)
                    {
                        await Task.Delay(pollingInterval.Value, cancellationToken);
                        continue;
                    }
                    if (response.GetStatusCode() != HttpStatus.OK)
                        throw new HttpRequestException($"AI (completed) Failed to complete task: {response.GetStatusCode()}");
                    var res =  JsonConvert.DeserializeObject<ApiResponse>(response.GetResponseText());
                    if (res.code != "OK")
                    {
                        throw new HttpRequestException($"AI (completed) Failed to complete task: {res.code}");
                    }
                    
                    var downloadUrl = ((Newtonsoft.Json.Linq.JObject)res.data)?.Value <string>("result");
                    if (string.IsNullOrEmpty(downloadUrl))
                    {
                        await Task.Delay(pollingInterval.Value, cancellationToken);
                        continue;
                    }

                    var dataStatus = ((Newtonsoft.Json.Linq.JObject)res.data)?.Value<int>("status");
                    return new CompletedResponse
                    {
                        status = dataStatus ?? 0,
                        message = String.Empty,
                        downloadUrl = downloadUrl,
                        price = 0,
                        plans = new List<CompletedResponsePlan>(),
                    };
                }
                catch (Exception ex) when (!( ex is TaskCanceledException || ex is OperationCanceledException))
                {
                    if (attempt == maxRetries - 1)
                    {
                        
                        throw new HttpRequestException($"AI (completed) Failed to complete task{ex.ToString()}");
                    }
                    await Task.Delay(pollingInterval.Value, cancellationToken);
                }
            }

            throw new HttpRequestException("AI (completed) Max retries reached");
        }
        #endregion
        #region 智能图片上色
        
        // 任务提交
        public async Task<CreateTaskResponse> AiColorizationCreateTaskAsync(CreateTaskRequest request ,
            CancellationToken cancellationToken,
            TimeSpan? pollingInterval = null , 
            int maxRetries = 3)
        {
            // Colorization repeats the create and confirm flow above, taking a CreateTaskRequest
            // and throwing on any code other than "OK".
            var response = await RequestAiResponseAsync<CreateTaskResponse>(API.AI_CREATE_TASK, request.ToJsonString(), cancellationToken, pollingInterval, maxRetries);
            if (response.code != "OK")
                throw new HttpRequestException($"AI (create task) Failed to create task: {response.code} - {response.message} - {response.message_cn}");
            return response;
        }
        
        public async Task<ConfirmResponse> AiColorizationConfirmAsync(string taskId,
            CancellationToken cancellationToken,
            string originalFileKey,
            TimeSpan? pollingInterval = null,
            int maxRetries = 3)
        {
            var request = new ConfirmRequest(taskId);
            var response = await RequestAiResponseAsync<ConfirmResponse>(API.AI_CONFIRM, request.ToJsonString(), cancellationToken, pollingInterval, maxRetries, Helper.CommonHelper.GetDiGHeaders());

            if (response.code != "OK" || response.data == null)
                throw new HttpRequestException($"AI (confirm) Failed to confirm: {response.code} - {response.message} - {response.message_cn}");

            return response;
        }
        
        public async Task<CompletedResponse> AiColorizationCompletedAsync(long taskId,
            CancellationToken cancellationToken,
            TimeSpan? pollingInterval = null , 
            int maxRetries = 24)
        {
            // Polling matches AiCompletedAsync, including API.HOST_AI as first host and the
            // AI_VIDEO_COMPLETED endpoint, with 5 second spacing by default.
            pollingInterval ??= TimeSpan.FromSeconds(5);
            for (int attempt = 0; attempt < maxRetries; attempt++)
            {
                try
                {
                    var requestHeaders = CommonHelper.GetDiGHeaders();

                    var client = new HttpRequestHelper(API.HOST_AI, API.HOST_AI, Constants.YOU_HTTP_HOST);
                    var response = await client.WebRequestGet(String.Format(API.AI_VIDEO_COMPLETED, taskId), null, requestHeaders);

                    if (response.GetStatusCode() == HttpStatus.Waiting)
                    {
                        await Task.Delay(pollingInterval.Value, cancellationToken);
                        continue;
                    }
                    if (response.GetStatusCode() != HttpStatus.OK)
                        throw new HttpRequestException($"AI (completed) Failed to complete task: {response.GetStatusCode()}");
                    var res =  JsonConvert.DeserializeObject<ApiResponse>(response.GetResponseText());
                    if (res.code != "OK")
                    {
                        throw new HttpRequestException($"AI (completed) Failed to complete task: {res.code}");
                    }
                    
                    var downloadUrl = ((Newtonsoft.Json.Linq.JObject)res.data)?.Value <string>("result");
                    if (string.IsNullOrEmpty(downloadUrl))
                    {
                        await Task.Delay(pollingInterval.Value, cancellationToken);
                        continue;
                    }

                    var dataStatus = ((Newtonsoft.Json.Linq.JObject)res.data)?.Value<int>("status");
                    return new CompletedResponse
                    {
                        status = dataStatus ?? 0,
                        message = String.Empty,
                        downloadUrl = downloadUrl,
                        price = 0,
                        plans = new List<CompletedResponsePlan>(),
                    };
                }
                catch (Exception ex) when (!( ex is TaskCanceledException || ex is OperationCanceledException))
                {
                    if (attempt == maxRetries - 1)
                    {
                        
                        throw new HttpRequestException($"AI (completed) Failed to complete task{ex.ToString()}");
                    }
                    await Task.Delay(pollingInterval.Value, cancellationToken);
                }
            }

            throw new HttpRequestException("AI (completed) Max retries reached");
        }
        #endregion
        

        /// <summary>
        /// Posts a JSON tracking payload built by the caller to API.AI_TRACKING, with three
        /// attempts and no cancellation, then writes the returned code and message to the console.
        /// If every attempt answers Waiting, RequestAiResponseAsync throws and the exception
        /// reaches the caller.
        /// </summary>
        public async Task TrackVideoAsync(string json)
        {
            var response = await RequestAiResponseAsync<AiResponse>(
                API.AI_TRACKING, 
                json, 
                CancellationToken.None,
                requestHeaders: Helper.CommonHelper.GetDiGHeaders());

            Console.WriteLine($"Track video {response.code}:{response.message}");
        }
        /// <summary>
        /// Downloads url into memory, writes the bytes to savePath, then has AesFileHelper encrypt
        /// that file to encryptPath. Any failure returns false; Debug.Assert shows the failure only
        /// in debug builds, because the call is left out of release builds.
        /// </summary>
        public async Task<bool> DownloadFileAsync(string url , string savePath, string encryptPath , CancellationToken cancellationToken)
        {
            try
            {
                using var httpClient = new HttpClient();
                var result = await httpClient.GetByteArrayAsync(new Uri(url)).ConfigureAwait(false);
                // The write runs on the thread pool, and ConfigureAwait(false) lets the rest of
                // the method continue off the caller's synchronization context.
                await Task.Run(() => File.WriteAllBytes(savePath, result)).ConfigureAwait(false);
                
                AesFileHelper.EncryptFile(savePath, encryptPath);
            
                return true;
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Download File Debug: download fail" + ex.Message);
                return false;
            }
        }


        /// <summary>
        /// Central POST helper for the AI service. A Waiting status waits pollingInterval, or one
        /// second when none is given, and tries again. Any other non-OK status returns a new T1
        /// whose code and message are the status name and whose errorMessage is the body. An OK
        /// status deserializes the body into T1. Non-cancellation exceptions wait two seconds and
        /// retry, and on the last attempt return a T1 with code "A00000".
        /// </summary>
        private async Task<T1> RequestAiResponseAsync<T1>(
            string url,
            string jsonBody,
            CancellationToken cancellationToken,
            TimeSpan? pollingInterval = null,
            int maxRetries = 3,
            Dictionary<string,string> ? requestHeaders = null)
            where T1 : AiResponse, new()
        {
            // maxRetries counts every attempt, waiting or failed. With maxRetries 3 and three
            // Waiting answers the loop ends and the exception after it is thrown; a maxRetries of
            // zero or less throws at once.
            for (int attempt = 0; attempt < maxRetries; attempt++)
            {
                // Checked before each attempt so that a cancelled token stops the loop between
                // retries; the catch filter lets this exception reach the caller.
                cancellationToken.ThrowIfCancellationRequested();
                try
                {
                    // A new HttpRequestHelper is built for every attempt, with
                    // API.HOST_AI_NO_OVERSEA first and API.HOST_AI second.
                    var client = new HttpRequestHelper(API.HOST_AI_NO_OVERSEA, API.HOST_AI, Constants.YOU_HTTP_HOST);
                    var response = await client.JsonPost(url , requestHeaders , jsonBody);
                    var statusCode = response.GetStatusCode();
                    Debug.Print("RequestAiResponseAsync: " + url + "-" + statusCode);
                    if (statusCode == HttpStatus.Waiting)
                    {
                        await Task.Delay(pollingInterval ?? TimeSpan.FromSeconds(1) , cancellationToken);
                        continue;
                    }
                    if (statusCode != HttpStatus.OK)
                    {
                        var result = new T1();
                        result.httpCode = response.HttpStatusCode;
                        result.errorMessage = response.GetResponseText();
                        // Failed statuses are returned rather than thrown, so callers such as
                        // CreateTaskAsync see code set to the HttpStatus name and decide for
                        // themselves.
                        result.code = response.GetStatusCode().ToString() ;
                        result.message = response.GetStatusCode().ToString() ;
                        return result;
                    }
                    var data = JsonConvert.DeserializeObject<T1>(response.GetResponseText());
                    // Overwrites any httpCode that came from the body with the actual HTTP status
                    // of the response.
                    data.httpCode = response.HttpStatusCode;
                    return data;
                }
                catch (Exception ex) when (!( ex is TaskCanceledException || ex is OperationCanceledException))
                {
                    WriteAliLog.Instance.DataToFileInfo("Helper/AiCollectFileHelper:self fecth task status error, attempt:" + attempt + ", error" + ex.ToString(), "AiCompletedAsync", 25);
                    // last try
                    if (attempt == maxRetries - 1)
                    {
                        // The last failure is reported as a result with code "A00000" and message
                        // "AiError" rather than thrown, and the exception text is kept in
                        // errorMessage.
                        var result = new T1();
                        result.errorMessage = ex.ToString();
                        result.code = "A00000" ;
                        result.message = "AiError" ;
                        return result;
                    }
                    // Errors back off a fixed 2000 ms; pollingInterval only spaces Waiting
                    // answers.
                    await Task.Delay(2000, cancellationToken);
                }
            }
            throw new HttpRequestException($"AI {url} Max retries reached");
        }

        /// <summary>
        /// Starts GetCollect on the thread pool the first time it is called; later calls return at
        /// once while IsCollect stays true. The task is not awaited, so its failures only reach the
        /// log inside GetCollect.
        /// </summary>
        public void CollectInput(string path)
        {
            if (IsCollect) return;
            IsCollect = true;
            Task.Run(GetCollect);
        }


        /// <summary>
        /// Sends a GET to /photo/putModelFilePath with the DiG headers and logs the status. Model
        /// collection runs only on an OK answer, while colour and PDF collection run whatever the
        /// status was; exceptions are logged and not rethrown.
        /// </summary>
        private async Task GetCollect()
        {
            try
            {
                using var client = new HttpRequestHelper(API.HOST_AI_NO_OVERSEA, API.HOST_AI, Constants.YOU_HTTP_HOST);
                var requestHeaders = CommonHelper.GetDiGHeaders();
                var response = await client.WebRequestGet("/photo/putModelFilePath", requestHeaders: requestHeaders);
                WriteAliLog.Instance.DataToFileInfo($"putModelFilePath: {response.GetStatusCode()}", "AiCollectFileHelper", 25);
                if (response.GetStatusCode()==HttpStatus.OK)
                {
                    DataCollectionManager.Instance.TryCollectModels();
                }
                DataCollectionManager.Instance.TryCollectColorModels();
                DataCollectionManager.Instance.TryCollectPdfModels();
            }
            catch (Exception ex)
            {
                WriteAliLog.Instance.DataToFileInfo(
                    "AiCollectFileHelper" + ex.ToString(), "AiCollectFileHelper", 25);
            }
        }

        /// <summary>
        /// 随意一次不保证成功
        /// </summary>
        public async void GetVersion()
        {
            // Makes a single attempt to fetch the latest product version for ConstStatus.AppName
            // and store it in VersionHelper.Instance.LatestVersion. As async void it cannot be
            // awaited, so callers cannot tell when or whether LatestVersion changed; a failed
            // status or an exception leaves it as it was.
            try
            {
                using var client = new HttpRequestHelper(API.HOST_AI_NO_OVERSEA, API.HOST_AI_NO_OVERSEA, Constants.YOU_HTTP_HOST);
                var currentResponse = await client.WebRequestGet(API.HOST_AI + API.GET_PRODUCT_VERSION + ConstStatus.AppName);
                if (currentResponse is not null && currentResponse.GetStatusCode() == HttpStatus.OK)
                {
                    var dataBool = JsonConvert.DeserializeObject<ApiResponse>(currentResponse.GetResponseText());
                    // A null body or a code other than "OK" stops here; the assertion reports it
                    // only in debug builds.
                    if (dataBool is null || dataBool.code != "OK")
                    {
                        Debug.Assert(false, "0010V2.1.0 1029 require latest version failed: " + dataBool?.code);
                        return;
                    }
                    // data is converted back to JSON text and read as a VersionModel before it
                    // replaces LatestVersion.
                    var latestPkg = JsonConvert.DeserializeObject<VersionModel>(dataBool.data.ToString());
                    VersionHelper.Instance.LatestVersion = latestPkg;
                }
            }
            catch (Exception ex)
            {
                WriteAliLog.Instance.DataToFileInfo(
                    "GetVersion," + ex, "AiCollectFileHelper", 25);
            }
        }


    }
}
