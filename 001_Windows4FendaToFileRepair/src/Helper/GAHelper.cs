using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Windows4FendaToFileRepair.Database;

namespace Windows4FendaToFileRepair.Helper
{
    public enum GAEventProperty
    {
        file_type_id,
        repair_id,
        repair_duration,
        app_version
    }

    /// <summary>
    /// Stand-in for the analytics service: each event and record goes to the program's log, nothing is sent.
    /// </summary>
    public partial class GAHelper
    {
        public static GAHelper Instance { get; } = new GAHelper();

        public void GASend(GAPageCoreFuncName name, params (GAEventProperty Property, object Value)[] properties)
        {
            LogHelper.LogInstance.WriteLog($"GA {name}: {string.Join(", ", properties.Select(p => $"{p.Property}={JsonConvert.SerializeObject(p.Value)}"))}");
        }

        public void SaveData(GAndLog record)
        {
            LogHelper.LogInstance.WriteLog($"GA record: {JsonConvert.SerializeObject(record)}");
        }

        public string GetAppVersion()
        {
            return typeof(GAHelper).Assembly.GetName().Version?.ToString();
        }
    }

    public static class ConvertHelper
    {
        /// <summary>
        /// The values of an event property, as text by position.
        /// </summary>
        public static Dictionary<string, string> ConvertToDictionary(params object[] values)
        {
            return values.Select((value, index) => (value, index)).ToDictionary(v => $"value{v.index}", v => v.value?.ToString());
        }
    }
}
