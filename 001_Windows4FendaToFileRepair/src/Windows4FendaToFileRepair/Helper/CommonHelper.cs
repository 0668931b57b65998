using System.Collections.Generic;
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
    }
}
