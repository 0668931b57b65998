// Stand-in for the program's cloud service (AI image tasks, PDF enhance tasks, the object store, the
// questionnaire, and the buy and feedback pages). Everything is kept in memory; each result is made from the uploaded file.
// Start: dotnet run --project stubs/CloudServer -- --urls http://127.0.0.1:5180
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using SkiaSharp;

var app = WebApplication.CreateBuilder(args).Build();
var store = new ConcurrentDictionary<string, byte[]>();
var tasks = new ConcurrentDictionary<long, CloudTask>();
var surveys = new ConcurrentDictionary<string, string>();
var themes = new[] { "Watercolor", "Oil painting", "Sketch", "Anime" };
long lastId = 0;

string Url(HttpRequest request, string key) => $"{request.Scheme}://{request.Host}/oss/{key}";
IResult Ok(object data) => Results.Json(new { code = "OK", message = "", data });
IResult Fail(string code, string message, int status = 200) => Results.Json(new { code, message }, statusCode: status);
string QuestionnaireConfig() => app.Configuration["Questionnaire:Config"] ?? Path.Combine(AppContext.BaseDirectory, "questionnaire.json");
IResult Page(string title, string text) => Results.Content($"<!DOCTYPE html><html><head><title>{title}</title></head><body><h1>{title}</h1><p>{System.Net.WebUtility.HtmlEncode(text)}</p></body></html>", "text/html");

async Task<byte[]> Body(HttpRequest request)
{
    using var memory = new MemoryStream();
    await request.Body.CopyToAsync(memory);
    return memory.ToArray();
}

CloudTask NewTask(string algCode, string key, TaskRequest body)
{
    var task = new CloudTask { Id = Interlocked.Increment(ref lastId), AlgCode = algCode, Key = key, Prompt = body?.UserPrompt ?? body?.Prompt, ThemeId = body?.ThemeId, Ar = body?.Ar ?? 0 };
    tasks[task.Id] = task;
    return task;
}

// Width and height of the AiRatio value ar for the given width; no ratio keeps the upload's.
(int, int) Size(int ar, int width, int height)
{
    var ratios = new[] { (0, 0), (1, 1), (3, 4), (4, 3), (16, 9), (9, 16) };
    return ar > 0 && ar < ratios.Length ? (width, width * ratios[ar].Item2 / ratios[ar].Item1) : (width, height);
}

byte[] Png(SKBitmap bitmap) => bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray();

// An expanded image is the upload resized to the asked ratio at twice its width; a generated one is a blank image of the ratio.
void RunImageTask(CloudTask task)
{
    byte[] result;
    if (task.Key != null)
    {
        using var input = store.TryGetValue(task.Key, out var bytes) ? SKBitmap.Decode(bytes) : null;
        if (input == null)
        {
            throw new InvalidDataException("the uploaded file is no image");
        }
        var (width, height) = Size(task.Ar, input.Width * 2, input.Height * 2);
        using var resized = input.Resize(new SKImageInfo(width, height), new SKSamplingOptions(SKFilterMode.Linear));
        result = Png(resized);
    }
    else if (!string.IsNullOrEmpty(task.Prompt) || !string.IsNullOrEmpty(task.ThemeId))
    {
        var (width, height) = Size(task.Ar, 1024, 1024);
        using var blank = new SKBitmap(width, height);
        blank.Erase(SKColors.White);
        result = Png(blank);
    }
    else
    {
        throw new InvalidDataException("neither a file nor a prompt was given");
    }
    store[task.ResultKey = $"results/{task.Id}.png"] = result;
}

// A PDF task hands back the uploaded PDF.
void RunPdfTask(CloudTask task)
{
    var bytes = store.TryGetValue(task.Key, out var data) ? data : Array.Empty<byte>();
    if (bytes.Length < 4 || System.Text.Encoding.ASCII.GetString(bytes, 0, 4) != "%PDF")
    {
        throw new InvalidDataException("the uploaded file is no PDF");
    }
    store[task.ResultKey = $"results/{task.Id}.pdf"] = bytes;
}

void Start(CloudTask task, Action<CloudTask> run)
{
    task.State = TaskState.Running;
    Task.Run(() =>
    {
        try
        {
            run(task);
            if (task.State == TaskState.Running)
            {
                task.State = TaskState.Done;
            }
        }
        catch (Exception ex)
        {
            task.Error = ex.Message;
            task.State = TaskState.Failed;
            app.Logger.LogWarning("task {Id} failed: {Error}", task.Id, ex.Message);
        }
    });
}

// Object store: a whole object by PUT.
app.MapPut("/oss/{**key}", async (string key, HttpRequest request) =>
{
    store[key] = await Body(request);
    return Results.Ok();
});
app.MapGet("/oss/{**key}", (string key) => store.TryGetValue(key, out var bytes) ? Results.Bytes(bytes, "application/octet-stream", enableRangeProcessing: true) : Results.NotFound());

// AI image tasks: create (with an upload address, or registering an uploaded PDF), confirm, completed.
app.MapPost("/ai/create-task", (TaskRequest body, HttpRequest request) =>
{
    if (body.AlgCode == "AOP109103")
    {
        var objectKey = body.OssPath?.Split('/').Last();
        if (objectKey == null || !store.ContainsKey(objectKey))
        {
            return Fail("A404", "file not uploaded: " + body.OssPath);
        }
        var pdf = NewTask(body.AlgCode, objectKey, body);
        pdf.State = TaskState.Done;
        return Ok(new { task_id = pdf.Id.ToString(), fileUniqueId = objectKey });
    }
    var task = NewTask(body.AlgCode, null, body);
    var key = task.Key = string.IsNullOrEmpty(body.FileName) ? null : $"uploads/{task.Id}{Path.GetExtension(body.FileName)}";
    return Ok(new { task_id = task.Id.ToString(), upload_url = key == null ? null : Url(request, key), original_file_key = key, status = task.State.ToString() });
});
app.MapPost("/ai/confirm", (TaskRequest body) =>
{
    if (!long.TryParse(body.TaskId, out var id) || !tasks.TryGetValue(id, out var task) || task.State != TaskState.Created)
    {
        return Fail("A404", "no task waiting for confirmation: " + body.TaskId);
    }
    Start(task, RunImageTask);
    return Ok(new { task_id = id, message = "", status = task.State.ToString() });
});
app.MapGet("/ai/completed/{id:long}", (long id, HttpRequest request) =>
{
    if (!tasks.TryGetValue(id, out var task))
    {
        return Fail("A404", "no such task", 404);
    }
    return task.State switch
    {
        TaskState.Done => Ok(new { status = (int)task.State, result = Url(request, task.ResultKey) }),
        TaskState.Failed => Fail("A500", task.Error),
        _ => Results.StatusCode(202)
    };
});
app.MapGet("/ai/themes", (HttpRequest request) => Ok(themes.Select((name, i) => new { theme_id = (i + 1).ToString(), theme_name = name, theme_image_url = $"{request.Scheme}://{request.Host}/ai/themes/{i + 1}.png" })));
app.MapGet("/ai/themes/{id}.png", (string id) =>
{
    using var blank = new SKBitmap(256, 256);
    blank.Erase(SKColors.White);
    return Results.Bytes(Png(blank), "image/png");
});
app.MapPost("/ai/tracking", async (HttpRequest request) =>
{
    app.Logger.LogInformation("tracking: {Body}", System.Text.Encoding.UTF8.GetString(await Body(request)));
    return Ok(null);
});

// PDF tasks: enhance (by file key) or compress (by the upload task), status, cancel.
app.MapPost("/pdf/create-task", (TaskRequest body) =>
{
    var key = body.AlgCode == "pdf_enhance" ? body.FileKey
        : body.AlgCode == "pdf_compress" && long.TryParse(body.TaskId, out var uploadTask) && tasks.TryGetValue(uploadTask, out var upload) ? upload.Key
        : null;
    if (key == null || !store.ContainsKey(key))
    {
        return Fail("A404", "no uploaded file for " + body.AlgCode);
    }
    var task = NewTask(body.AlgCode, key, body);
    Start(task, RunPdfTask);
    return Ok(new { task_id = task.Id.ToString() });
});
app.MapGet("/pdf/task-status/{id:long}", (long id, HttpRequest request) =>
{
    if (!tasks.TryGetValue(id, out var task))
    {
        return Fail("A404", "no such task", 404);
    }
    return task.State switch
    {
        TaskState.Done => Results.Json(new { code = "OK", message = "", fileResultExtUrl = Url(request, task.ResultKey) }),
        TaskState.Failed => Fail("A500", task.Error, 422),
        TaskState.Cancelled => Fail("A410", "task cancelled", 410),
        _ => Results.StatusCode(202)
    };
});
app.MapPost("/pdf/cancel", (TaskRequest body) =>
{
    if (!long.TryParse(body.TaskId, out var id) || !tasks.TryGetValue(id, out var task))
    {
        return Fail("A404", "no such task", 404);
    }
    task.State = TaskState.Cancelled;
    return Ok(null);
});

// Questionnaire: its settings, a survey per initialisation, the answers' package upload.
app.MapGet("/questionnaire/config", () => Results.File(QuestionnaireConfig(), "application/json"));
// The questionnaire page: the repairs and languages that its settings switch on.
app.MapGet("/questionnaire", () =>
{
    var config = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(QuestionnaireConfig()));
    var repairs = config["Switch"].AsObject().Where(s => s.Key != "Enable" && s.Value.GetValue<bool>()).Select(s => s.Key);
    var languages = config["International"].AsArray().Select(l => $"{l["Lang"]}-{l["Country"]}");
    return config["Switch"]["Enable"].GetValue<bool>()
        ? Page("Questionnaire", $"Tell us how the repair went. Asked after: {string.Join(", ", repairs)}; languages: {string.Join(", ", languages)}.")
        : Page("Questionnaire", "No questionnaire is open.");
});
app.MapPost("/questionnaire/init", (SurveyRequest body) =>
{
    var id = Guid.NewGuid().ToString("N");
    surveys[id] = body.BatchIdentifier;
    return Results.Json(new { survey_id = id, status = "draft", batch_id = body.BatchIdentifier, language = body.Language, success = true });
});
app.MapPost("/questionnaire/upload", async (HttpRequest request) =>
{
    var form = await request.ReadFormAsync();
    var file = form.Files["debug_package"];
    if (!surveys.ContainsKey(form["survey_id"].ToString()) || file == null || file.Length == 0)
    {
        return Fail("400", "unknown survey or empty package", 400);
    }
    using var memory = new MemoryStream();
    await file.CopyToAsync(memory);
    var key = $"questionnaire/{form["survey_id"]}/{form["repair_type"]}/{Path.GetFileName(file.FileName)}";
    store[key] = memory.ToArray();
    return Results.Json(new { code = 200, message = "ok", data = new { url = Url(request, key), appLanguageCode = form["language"].ToString() } });
});

// The buy and feedback pages that the program opens: the store sells nothing, feedback goes nowhere.
app.MapGet("/buy", () => Page("Buy", "No licence is sold here: the program stays in its free version."));
app.MapGet("/feedback", () => Page("Feedback", "Feedback is not collected here."));

app.Run();

enum TaskState
{
    Created,
    Running,
    Done,
    Failed,
    Cancelled
}

class CloudTask
{
    public long Id;
    public string AlgCode;
    public string Key;
    public string Prompt;
    public string ThemeId;
    public int Ar;
    public volatile TaskState State;
    public string ResultKey;
    public string Error;
}

record TaskRequest(
    [property: JsonPropertyName("file_name")] string FileName,
    [property: JsonPropertyName("user_prompt")] string UserPrompt,
    [property: JsonPropertyName("prompt")] string Prompt,
    [property: JsonPropertyName("theme_id")] string ThemeId,
    [property: JsonPropertyName("ar")] int Ar,
    [property: JsonPropertyName("algCode")] string AlgCode,
    [property: JsonPropertyName("ossPath")] string OssPath,
    [property: JsonPropertyName("fileKey")] string FileKey,
    [property: JsonPropertyName("taskId")] string PdfTaskId,
    [property: JsonPropertyName("task_id")] string AiTaskId)
{
    [JsonIgnore]
    public string TaskId => AiTaskId ?? PdfTaskId;
}

record SurveyRequest(string BatchIdentifier, string Language);
