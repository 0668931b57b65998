using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Http请求帮助器,不支持https请求。
    /// 就绪弹窗前的检查必须使用这个工具。
    /// </summary>
    public class HttpRequestHelper : IDisposable
    {
        private readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
        private readonly string[] _hosts;

        // A relative url is sent to the hosts in this order until one answers.
        public HttpRequestHelper(string host, string backupHost, string httpHost)
        {
            _hosts = new[] { host, backupHost, httpHost };
        }

        public Task<HttpResponseInfo> WebRequestGet(string url, Dictionary<string, string> parameters = null, Dictionary<string, string> requestHeaders = null)
        {
            if (parameters != null && parameters.Count > 0)
            {
                url += (url.Contains('?') ? "&" : "?") + string.Join("&", parameters.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value)));
            }
            return SendAsync(HttpMethod.Get, url, requestHeaders, null);
        }

        public Task<HttpResponseInfo> JsonPost(string url, Dictionary<string, string> requestHeaders, string json)
        {
            return SendAsync(HttpMethod.Post, url, requestHeaders, json);
        }

        private async Task<HttpResponseInfo> SendAsync(HttpMethod method, string url, Dictionary<string, string> requestHeaders, string json)
        {
            var hosts = Uri.IsWellFormedUriString(url, UriKind.Absolute) ? new[] { string.Empty } : _hosts;
            for (var i = 0; ; i++)
            {
                try
                {
                    using var request = new HttpRequestMessage(method, hosts[i].TrimEnd('/') + url);
                    if (json != null)
                    {
                        request.Content = new StringContent(json, Encoding.UTF8, "application/json");
                    }
                    foreach (var header in requestHeaders ?? new Dictionary<string, string>())
                    {
                        request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                    using var response = await _client.SendAsync(request).ConfigureAwait(false);
                    return new HttpResponseInfo()
                    {
                        Message = await response.Content.ReadAsStringAsync().ConfigureAwait(false),
                        HttpStatusCode = (int)response.StatusCode,
                    };
                }
                catch (Exception ex) when (i == hosts.Length - 1)
                {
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
