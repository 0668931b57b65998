// Stand-in for the maker's TS.Downloader library: its Downloader's plain GET and POST, sent with HttpClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;

namespace TS.Downloader
{
    public class Downloader : IDisposable
    {
        public void Get(string url, Dictionary<string, string> headers, int connectTimeout, int requestTimeout, out string downloadData)
        {
            downloadData = Send(HttpMethod.Get, url, headers, null, connectTimeout, requestTimeout);
        }

        public void Post(string url, Dictionary<string, string> headers, string postData, int connectTimeout, int requestTimeout, out string downloadData)
        {
            downloadData = Send(HttpMethod.Post, url, headers, postData, connectTimeout, requestTimeout);
        }

        /// <summary>
        /// Sends the request and gives the reply's text; a failed request or an error status throws.
        /// </summary>
        private static string Send(HttpMethod method, string url, Dictionary<string, string> headers, string postData, int connectTimeout, int requestTimeout)
        {
            using var client = new HttpClient(new SocketsHttpHandler { ConnectTimeout = TimeSpan.FromMilliseconds(connectTimeout) });
            using var request = new HttpRequestMessage(method, url);
            if (postData != null)
            {
                request.Content = new StringContent(postData);
            }
            foreach (var header in headers)
            {
                request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            using var cts = new CancellationTokenSource(requestTimeout);
            using var response = client.Send(request, cts.Token);
            response.EnsureSuccessStatusCode();
            using var reader = new StreamReader(response.Content.ReadAsStream(cts.Token));
            return reader.ReadToEnd();
        }

        // Each request has its own client: nothing is held between calls.
        public void Dispose()
        {
        }
    }
}
