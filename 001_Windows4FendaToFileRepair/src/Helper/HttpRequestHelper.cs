/*
 * Sends HTTP requests two ways. Get and Post call Downloader synchronously and map the outcome to
 * 200 with the body or 500 with the exception message, adding a default Accept header through
 * WithAccept. WebRequestGet, WebRequestForm and JsonPost go through SendAsync on one shared
 * HttpClient, which tries the three configured hosts in order for a relative url. Dispose releases
 * that client.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using TS.Downloader;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Http请求帮助器,不支持https请求。
    /// 就绪弹窗前的检查必须使用这个工具。
    /// </summary>
    public class HttpRequestHelper : IDisposable
    {
        /// <summary>
        /// One client serves every async call; its 60-second timeout bounds each single host
        /// attempt, not the whole fallback sequence.
        /// </summary>
        private readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
        private readonly string[] _hosts;

        // A relative url is sent to the hosts in this order until one answers.
        public HttpRequestHelper(string host, string backupHost, string httpHost)
        {
            _hosts = new[] { host, backupHost, httpHost };
        }

        /// <summary>
        /// These attributes let the catch below also receive corrupted-state exceptions on runtimes
        /// that honor them, so even those come back as a 500 result.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        [System.Security.SecurityCritical]
        public HttpResponseInfo Get(string url, Dictionary<string, string> requestHeaders, uint connectTimeout = 60 * 1000, uint requestTimeout = 60 * 1000)
        {
            try
            {
                using (Downloader downHelper = new Downloader())
                {
                    string downloadData;
                    // Convert.ToInt32 throws OverflowException for a uint above int.MaxValue, such
                    // as 3000000000 ms, which lands in the catch and yields 500; the default 60 *
                    // 1000 is 60000 ms.
                    downHelper.Get(url, WithAccept(requestHeaders),
                        Convert.ToInt32(connectTimeout),
                        Convert.ToInt32(requestTimeout),
                        out downloadData);

                    return new HttpResponseInfo()
                    {
                        isSuccess = true,
                        Message = downloadData,
                        ResponseHeaders = new Dictionary<string, string>(),
                        HttpStatusCode = 200,
                    };
                }
            }
            catch (Exception ex)
            {
                return new HttpResponseInfo()
                {
                    isSuccess = false,
                    Message = ex.Message,
                    HttpStatusCode = 500,
                };
            }
        }


        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        [System.Security.SecurityCritical]
        public HttpResponseInfo Post(
            string url,
            string postData,
            Dictionary<string, string> requestHeaders,
            uint connectTimeout = 60 * 1000,
            uint requestTimeout = 60 * 1000)
        {
            try
            {
                using (Downloader downHelper = new Downloader())
                {
                    string downloadData;
                    // Same mapping as Get: the post body goes to Downloader unchanged, and any
                    // throw, including a timeout conversion overflow, becomes a 500 result.
                    downHelper.Post(url, WithAccept(requestHeaders),
                    postData, Convert.ToInt32(connectTimeout),
                    Convert.ToInt32(requestTimeout),
                    out downloadData);

                    return new HttpResponseInfo()
                    {
                        isSuccess = true,
                        Message = downloadData,
                        ResponseHeaders = new Dictionary<string, string>(),
                        HttpStatusCode = 200,
                    };
                }
            }
            catch (Exception ex)
            {
                return new HttpResponseInfo()
                {
                    isSuccess = false,
                    Message = ex.Message,
                    HttpStatusCode = 500,
                };
            }
        }

        private static Dictionary<string, string> WithAccept(Dictionary<string, string> requestHeaders)
        {
            // Copies the headers so the caller's dictionary is never modified; a null argument
            // yields a fresh dictionary.
            var headers = requestHeaders == null ? new Dictionary<string, string>() : new Dictionary<string, string>(requestHeaders);
            if (!headers.ContainsKey("Accept"))
            {
                headers["Accept"] = "application/json,*/*";
            }
            return headers;
        }

        public Task<HttpResponseInfo> WebRequestGet(string url, Dictionary<string, string> parameters = null, Dictionary<string, string> requestHeaders = null)
        {
            if (parameters != null && parameters.Count > 0)
            {
                // Values are percent-escaped but keys are not; with url "/list?x=1" and {page: "a
                // b"} the result is "/list?x=1&page=a%20b".
                url += (url.Contains('?') ? "&" : "?") + string.Join("&", parameters.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value)));
            }
            return SendAsync(HttpMethod.Get, url, requestHeaders, null);
        }

        /// <summary>
        /// Posts a form: the fields, and each stream as a file part under its key with its content type
        /// </summary>
        public Task<HttpResponseInfo> WebRequestForm(string url, Dictionary<string, string> parameters, Dictionary<string, Stream> files, Dictionary<string, string> contentTypes, Dictionary<string, string> requestHeaders)
        {
            // Streams are read into byte arrays once, up front, because SendAsync may build the
            // form again for each host it tries and a stream can be read only once.
            var buffers = files.ToDictionary(f => f.Key, f => { var ms = new MemoryStream(); f.Value.CopyTo(ms); return ms.ToArray(); });
            return SendAsync(HttpMethod.Post, url, requestHeaders, () =>
            {
                var form = new MultipartFormDataContent();
                foreach (var parameter in parameters)
                {
                    form.Add(new StringContent(parameter.Value), parameter.Key);
                }
                foreach (var file in files)
                {
                    var part = new ByteArrayContent(buffers[file.Key]);
                    if (contentTypes.TryGetValue(file.Key, out var contentType))
                    {
                        part.Headers.ContentType = new MediaTypeHeaderValue(contentType);
                    }
                    form.Add(part, file.Key, file.Key);
                }
                return form;
            });
        }

        public Task<HttpResponseInfo> JsonPost(string url, Dictionary<string, string> requestHeaders, string json)
        {
            return SendAsync(HttpMethod.Post, url, requestHeaders, () => new StringContent(json, Encoding.UTF8, "application/json"));
        }

        private async Task<HttpResponseInfo> SendAsync(HttpMethod method, string url, Dictionary<string, string> requestHeaders, Func<HttpContent> content)
        {
            // An absolute url gets a single empty prefix, so it is requested once as given; a
            // relative one gets the three hosts and up to three attempts.
            var hosts = Uri.IsWellFormedUriString(url, UriKind.Absolute) ? new[] { string.Empty } : _hosts;
            for (var i = 0; ; i++)
            {
                try
                {
                    using var request = new HttpRequestMessage(method, hosts[i].TrimEnd('/') + url);
                    // The content factory runs on every attempt because disposing the request also
                    // disposes its content.
                    request.Content = content?.Invoke();
                    foreach (var header in requestHeaders ?? new Dictionary<string, string>())
                    {
                        request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                    using var response = await _client.SendAsync(request).ConfigureAwait(false);
                    // Any response, including 4xx or 5xx, ends the loop with its real status; only
                    // a thrown exception moves on to the next host. isSuccess is not set here.
                    return new HttpResponseInfo()
                    {
                        Message = await response.Content.ReadAsStringAsync().ConfigureAwait(false),
                        HttpStatusCode = (int)response.StatusCode,
                    };
                }
                catch (Exception ex) when (i == hosts.Length - 1)
                {
                    // The filter matches only on the last host, so the final failure's message is
                    // returned as 500; earlier failures fall to the empty catch below and the loop
                    // continues.
                    return new HttpResponseInfo()
                    {
                        Message = ex.Message,
                        HttpStatusCode = 500,
                    };
                }
                catch (Exception)
                {
                }
            }
        }

        public void Dispose()
        {
            _client.Dispose();
        }
    }
}
