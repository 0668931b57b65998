using System;
using System.Collections.Generic;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Http请求帮助器,不支持https请求。
    /// 就绪弹窗前的检查必须使用这个工具。
    /// </summary>
    public class HttpRequestHelper : IHttpRequestBase
    {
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
                    downHelper.Get(url, new Dictionary<string, string>
                        {
                            {"Accept","application/json,*/*"}
                        },
                        Convert.ToInt32(connectTimeout),
                        Convert.ToInt32(requestTimeout),
                        out downloadData);

                    return new HttpResponseInfo()
                    {
                        isSuccess = true,
                        Message = downloadData,
                        ResponseHeaders = new Dictionary<string, string>(),
                        HttpStatus = 200,
                    };
                }
            }
            catch (Exception ex)
            {
                return new HttpResponseInfo()
                {
                    isSuccess = false,
                    Message = ex.Message,
                    HttpStatus = 500,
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
                    downHelper.Post(url, new Dictionary<string, string>
                        {
                            {"Accept","application/json,*/*"}
                        },
                    postData, Convert.ToInt32(connectTimeout),
                    Convert.ToInt32(requestTimeout),
                    out downloadData);

                    return new HttpResponseInfo()
                    {
                        isSuccess = true,
                        Message = downloadData,
                        ResponseHeaders = new Dictionary<string, string>(),
                        HttpStatus = 200,
                    };
                }
            }
            catch (Exception ex)
            {
                return new HttpResponseInfo()
                {
                    isSuccess = false,
                    Message = ex.Message,
                    HttpStatus = 500,
                };
            }
        }
    }
}
