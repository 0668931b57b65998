using System.Collections.Generic;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// The reply of a HttpRequestHelper call.
    /// </summary>
    public class HttpResponseInfo
    {
        public string Message { get; set; }

        public int HttpStatusCode { get; set; }

        public bool isSuccess { get; set; }

        public Dictionary<string, string> ResponseHeaders { get; set; }

        public HttpStatus GetStatusCode()
        {
            return (HttpStatus)HttpStatusCode;
        }

        public string GetResponseText()
        {
            return Message;
        }
    }

    /// <summary>
    /// HTTP codes the cloud service answers with: Waiting while a task is still running.
    /// </summary>
    public enum HttpStatus
    {
        OK = 200,
        Waiting = 202
    }
}
