using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Helper
{
    public static partial class CommonHelper
    {
        /// <summary>
        /// Headers that tell the cloud service which program asks.
        /// </summary>
        public static Dictionary<string, string> GetDiGHeaders()
        {
            return new Dictionary<string, string>
            {
                { "X-App-Name", "Windows4FendaToFileRepair" },
                { "X-App-Version", QuestionnaireUploadConfig.CurrentApplicationVersion }
            };
        }

        public static string ToJsonString(this object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// Whether the server refused the user (HTTP 401); message is the error's text
        /// </summary>
        public static bool GetUnauthorizedDetail(Exception ex, out string message)
        {
            message = ex.Message;
            return ex is HttpRequestException http && http.StatusCode == HttpStatusCode.Unauthorized;
        }

        /// <summary>
        /// The physical address of the first network card that is up
        /// </summary>
        public static string GetMAC()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                ?.GetPhysicalAddress().ToString() ?? string.Empty;
        }
    }
}
